using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Controllers.MenuUtility.MenuImageLib;
using QuanoLix.easySuite.easyModules.Controllers.MenuUtility;
using QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyWebsites.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.PanelView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.MoveRowView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.SortView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.CustomizeColumnsView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.BackupRecoveryView;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Controllers.MenuUtility
{
    /// <summary>
    /// Fills the menu-utility hooks for creating, wiring, enabling and checking the Tools entries;
    /// the public fields are the controls it builds and the dialogs and views it reuses between
    /// clicks.
    /// </summary>
    public class ToolsMenu : IToolsMenu
    {
        /// <summary>
        /// Built in InitializeComponent on the components container; SetMenuImage links each
        /// owner-drawn item to an image key, or to no image when null is passed, as it is for
        /// separators and text-only entries.
        /// </summary>
        public MenuImage _moduleMenuImages;
        /// <summary>
        /// Created by InitializeHandler for currentModule; every enable, toolbar-size and
        /// find-by-text call goes through it, and each of those methods skips its work while it is
        /// null.
        /// </summary>
        public MenuUtility_Handler moduleHandler;

        /// <summary>
        /// The handler (IMenuUtility_Handler.SetToolBarSize)
        /// reads the pair passed with it as (buttons, separators) and widens the shared toolbar by
        /// them; the two tools buttons sit on the toolbar the other menus have already sized, so
        /// 0 leaves its width as it is.
        /// </summary>
        private const int TOOLBARHEIGHT = 0;
        
        #region Constructors
        /// <summary>
        /// Sets no parent menu, toolbar, charts manager, panel view or mdiParent, so the handler is
        /// built for a null module, no window defaults are read, and isMenuItemAvailable returns
        /// false for every click because mdiParent is unset.
        /// </summary>
        public ToolsMenu()
        {
            // currentModule is still null at this point, so the handler is created without a
            // module.
            InitializeHandler(); 
            
            // With currentModule null this call leaves the default window location, size and state
            // untouched.
            this.SetDefaultWindowSettings();

            // Cleared so the first SetClickEvents call attaches the click handlers.
            this.methodsPreviouslyAppended = false;
        } //End Constructor
        /// <summary>
        /// Stores the menu and toolbar but, like the default constructor, builds the handler before
        /// any module is known and assigns no mdiParent.
        /// </summary>
        public ToolsMenu(MenuItem parentMenuItem, ToolBar parenttoolbar)
        {
            InitializeHandler();

            this.SetDefaultWindowSettings();

            // SetCheckedStatus searches beneath this item when it looks an entry up by its text.
            this.parentMenuItem = parentMenuItem;
            // CreateToolBarButtons subscribes to this toolbar's ButtonClick and passes it to the
            // handler when sizing.
            this.parentToolBar = parenttoolbar;
            
            this.methodsPreviouslyAppended = false;
        } //End Constructor
        /// <summary>
        /// InitializeHandler and SetDefaultWindowSettings run after currentModule is taken from
        /// the charts manager, so both see that module.
        /// </summary>
        public ToolsMenu(MenuItem parentMenuItem, ToolBar parenttoolbar, OpenChartsManager openchartsmanager)
        {
            // References are stored first so the module lookup below can read the charts manager.
            this.parentMenuItem = parentMenuItem;
            this.parentToolBar = parenttoolbar;
            this.openChartsManager = openchartsmanager;
            
            // Without a charts manager currentModule stays null and the handler and window
            // defaults are built as in the shorter constructors.
            if (this.openChartsManager != null)
            { this.currentModule = this.openChartsManager.currentModule; }

            InitializeHandler();

            this.SetDefaultWindowSettings();

            this.methodsPreviouslyAppended = false;
        } //End Constructor
        /// <summary>
        /// The only constructor that also sets the panel view, mdiParent and status bar; click
        /// handlers need mdiParent to pass isMenuItemAvailable, and msgBox hands mdiParent and the
        /// status bar to its own handler.
        /// </summary>
        public ToolsMenu(MenuItem parentMenuItem, ToolBar parenttoolbar, OpenChartsManager openchartsmanager, AvailableWebsitesPanelView availablewebsitespanelview, Form mdiparent, SuiteStatusBar suitestatusbar)
        {
            this.parentMenuItem = parentMenuItem;
            this.parentToolBar = parenttoolbar;
            this.openChartsManager = openchartsmanager;
            
            // The module is read before InitializeHandler and SetDefaultWindowSettings so that
            // both see it.
            if (this.openChartsManager != null)
            { this.currentModule = this.openChartsManager.currentModule; }
            
            // The panel view supplies the selected tree node and info panel that the category and
            // website handlers act on.
            this.availableWebsitesPanelView = availablewebsitespanelview;
            // isMenuItemAvailable reads this form's Tag to decide whether a click belongs to the
            // websites module; the move-row and customize-column dialogs are also opened with it.
            this.mdiParent = mdiparent;
            this.suiteStatusBar = suitestatusbar;

            // Runs after every reference is stored, so the handler is bound to the module just
            // taken from the charts manager.
            InitializeHandler();            
            this.SetDefaultWindowSettings();

            // Lets the first SetClickEvents call attach handlers.
            this.methodsPreviouslyAppended = false;
        } //End Constructor
        #endregion Constructors

        #region MenuItem Variable Declarations
        /// <summary>
        /// Main Tools menu entries, created in InitializeComponent and listed in CreateMenuItems;
        /// category entries forward to the info panel and website entries work from the selected
        /// tree row.
        /// </summary>
        public MenuItem menuItemToolsAddCategory;
        public MenuItem menuItemToolsEditCategory;
        public MenuItem menuItemToolsDeleteCategory;
        /// <summary>
        /// Separators are items whose Text is "-"; SetClickEvents attaches no handler to any of
        /// them.
        /// </summary>
        public MenuItem menuItemToolsSeparator1;
        public MenuItem menuItemToolsAddWebsite;
        public MenuItem menuItemToolsEditWebsite;
        public MenuItem menuItemToolsDeleteWebsite;
        public MenuItem menuItemToolsSeparator2;
        /// <summary>
        /// Opens or focuses a chart of websites for the category item selected in the tree.
        /// </summary>
        public MenuItem menuItemToolsViewCategoryItemWebsites;
        public MenuItem menuItemToolsViewKeywordWebsites;
        public MenuItem menuItemToolsSeparator3;
        /// <summary>
        /// Shares its handler with the Move Rows toolbar button and context item.
        /// </summary>
        public MenuItem menuItemToolsMoveRow;
        public MenuItem menuItemToolsDeleteRow;
        public MenuItem menuItemToolsSeparator4;
        /// <summary>
        /// Labelled "Reorder Rows"; its handler renumbers the current grid's row IDs rather than
        /// moving rows.
        /// </summary>
        public MenuItem menuItemToolsReorderColorStops;
        public MenuItem menuItemToolsSeparator5;
        public MenuItem menuItemToolsBackupRecover;
        public MenuItem menuItemToolsSeparator6;
        public MenuItem menuItemToolsCustomizeColumns;
        /// <summary>
        /// Its handler sets the width of the grid's current column style to zero instead of
        /// removing the column.
        /// </summary>
        public MenuItem menuItemToolsHideColumn;
        public MenuItem menuItemToolsSort;
        public MenuItem menuItemToolsSeparator8;
        /// <summary>
        /// Parent of the four System Tables entries, which AddRange in InitializeComponent attaches
        /// as its children rather than as top-level items.
        /// </summary>
        public MenuItem menuItemToolsSystemTables;
        public MenuItem menuItemToolsSystemTablesCategoryItems;
        public MenuItem menuItemToolsSystemTablesRatings;
        public MenuItem menuItemToolsSystemTablesKeywords;
        /// <summary>
        /// Three EnableMenuItems overloads hide and disable this entry whatever flag they are
        /// given.
        /// </summary>
        public MenuItem menuItemToolsSystemTablesColumns;
        #endregion MenuItem Variable Declarations

        #region ToolBarButton Variable Declarations
        /// <summary>
        /// Clicks are routed by the Tag strings set in InitializeComponent, not by position; enable
        /// state follows the delete-row and move-row flags.
        /// </summary>
        public ToolBarButton toolBarButtonToolsDeleteRow;
        public ToolBarButton toolBarButtonToolsMoveRow;
        #endregion ToolBarButton Variable Declarations

        #region ContextMenu MenuItem Variable Declarations
        /// <summary>
        /// Context copies of the main entries, wired in SetClickEvents to the same handlers; no
        /// context copies exist for Backup/Recover or System Tables.
        /// </summary>
        public MenuItem contextMenuItemToolsAddCategory;
        public MenuItem contextMenuItemToolsEditCategory;
        public MenuItem contextMenuItemToolsDeleteCategory;
        public MenuItem contextMenuItemToolsSeparator1;
        public MenuItem contextMenuItemToolsAddWebsite;
        public MenuItem contextMenuItemToolsEditWebsite;
        public MenuItem contextMenuItemToolsDeleteWebsite;
        public MenuItem contextMenuItemToolsViewCategoryItemWebsites;
        public MenuItem contextMenuItemToolsViewKeywordWebsites;
        public MenuItem contextMenuItemToolsSeparator2;
        public MenuItem contextMenuItemToolsDeleteRow;
        public MenuItem contextMenuItemToolsSeparator3;
        public MenuItem contextMenuItemToolsReorderColorStops;
        public MenuItem contextMenuItemToolsCustomizeColumns;
        public MenuItem contextMenuItemToolsHideColumn;
        public MenuItem contextMenuItemToolsSort;
        public MenuItem contextMenuItemToolsSeparator4;
        /// <summary>
        /// Placed after the reorder item in the context menu, whereas the main menu lists Move Rows
        /// after its own separator below Reorder Rows.
        /// </summary>
        public MenuItem contextMenuItemToolsMoveRow;
        public MenuItem contextMenuItemToolsSeparator5;
        public MenuItem contextMenuItemToolsSeparator6;
        #endregion ContextMenu MenuItem Variable Declarations

        #region Easy Modules Window Declarations
        /// <summary>
        /// Read from the charts manager by the last two constructors; used to build the handlers,
        /// read window defaults, open the sort and backup dialogs and reload the panel after a
        /// website is deleted.
        /// </summary>
        public easyModule currentModule;
        /// <summary>
        /// Gives the current chart and the openedCharts list that isOpenChart searches; most
        /// handlers do nothing without it.
        /// </summary>
        public OpenChartsManager openChartsManager;
        /// <summary>
        /// Created inside a using block on each click, so it is disposed once its modal dialog
        /// closes.
        /// </summary>
        public CustomizeColumnsForm customizeColumns;
        public SortForm sortForm;
        /// <summary>
        /// Kept between clicks so a visible window can be focused instead of reopened; see
        /// menuItemToolsMoveRow_Click.
        /// </summary>
        public MoveRowForm moveRow;
        /// <summary>
        /// Like customizeColumns and sortForm, rebuilt and disposed on each click.
        /// </summary>
        public BackupRecoveryForm backupRecoverForm;        
        /// <summary>
        /// Also the fallback source of a grid in getCurrentGrid and of the module used to open
        /// website and keyword charts.
        /// </summary>
        public AvailableWebsitesPanelView availableWebsitesPanelView;
        #endregion Easy Modules Window Declarations

        #region Initialize Components
        /// <summary>
        /// Builds fresh controls on every call and overwrites the fields, so CreateMenuItems called
        /// twice leaves the earlier objects in place wherever they were already added; each item is
        /// owner-drawn with text, an image key or null, the toolbar buttons get an ImageIndex, Tag
        /// and tooltip, and the four System Tables children are attached to their parent here while
        /// every other item is gathered later by CreateMenuItems or CreateContextMenuItems. No
        /// click handlers are attached in this method.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ToolsMenu));
            this.menuItemToolsAddCategory = new System.Windows.Forms.MenuItem();
            this.menuItemToolsEditCategory = new System.Windows.Forms.MenuItem();
            this.menuItemToolsDeleteCategory = new System.Windows.Forms.MenuItem();
            this.menuItemToolsSeparator1 = new System.Windows.Forms.MenuItem();
            this.menuItemToolsAddWebsite = new System.Windows.Forms.MenuItem();
            this.menuItemToolsEditWebsite = new System.Windows.Forms.MenuItem();
            this.menuItemToolsDeleteWebsite = new System.Windows.Forms.MenuItem();
            this.menuItemToolsSeparator2 = new System.Windows.Forms.MenuItem();
            this.menuItemToolsViewCategoryItemWebsites = new System.Windows.Forms.MenuItem();
            this.menuItemToolsViewKeywordWebsites = new System.Windows.Forms.MenuItem();
            this.menuItemToolsSeparator3 = new System.Windows.Forms.MenuItem();
            this.menuItemToolsMoveRow = new System.Windows.Forms.MenuItem();
            this.menuItemToolsDeleteRow = new System.Windows.Forms.MenuItem();
            this.menuItemToolsSeparator4 = new System.Windows.Forms.MenuItem();
            this.menuItemToolsReorderColorStops = new System.Windows.Forms.MenuItem();
            this.menuItemToolsSeparator5 = new System.Windows.Forms.MenuItem();
            this.menuItemToolsBackupRecover = new System.Windows.Forms.MenuItem();
            this.menuItemToolsSeparator6 = new System.Windows.Forms.MenuItem();
            this.menuItemToolsCustomizeColumns = new System.Windows.Forms.MenuItem();
            this.menuItemToolsHideColumn = new System.Windows.Forms.MenuItem();
            this.menuItemToolsSort = new System.Windows.Forms.MenuItem();
            this.menuItemToolsSeparator8 = new System.Windows.Forms.MenuItem();
            this.menuItemToolsSystemTables = new System.Windows.Forms.MenuItem();
            this.menuItemToolsSystemTablesCategoryItems = new System.Windows.Forms.MenuItem();
            this.menuItemToolsSystemTablesRatings = new System.Windows.Forms.MenuItem();
            this.menuItemToolsSystemTablesKeywords = new System.Windows.Forms.MenuItem();
            this.menuItemToolsSystemTablesColumns = new System.Windows.Forms.MenuItem();
            this.toolBarButtonToolsDeleteRow = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonToolsMoveRow = new System.Windows.Forms.ToolBarButton();
            this.contextMenuItemToolsAddCategory = new System.Windows.Forms.MenuItem();
            this.contextMenuItemToolsEditCategory = new System.Windows.Forms.MenuItem();
            this.contextMenuItemToolsDeleteCategory = new System.Windows.Forms.MenuItem();
            this.contextMenuItemToolsSeparator1 = new System.Windows.Forms.MenuItem();
            this.contextMenuItemToolsAddWebsite = new System.Windows.Forms.MenuItem();
            this.contextMenuItemToolsEditWebsite = new System.Windows.Forms.MenuItem();
            this.contextMenuItemToolsDeleteWebsite = new System.Windows.Forms.MenuItem();
            this.contextMenuItemToolsSeparator2 = new System.Windows.Forms.MenuItem();
            this.contextMenuItemToolsViewCategoryItemWebsites = new System.Windows.Forms.MenuItem();
            this.contextMenuItemToolsViewKeywordWebsites = new System.Windows.Forms.MenuItem();
            this.contextMenuItemToolsSeparator3 = new System.Windows.Forms.MenuItem();
            this.contextMenuItemToolsDeleteRow = new System.Windows.Forms.MenuItem();
            this.contextMenuItemToolsSeparator4 = new System.Windows.Forms.MenuItem();
            this.contextMenuItemToolsReorderColorStops = new System.Windows.Forms.MenuItem();
            this.contextMenuItemToolsSeparator5 = new System.Windows.Forms.MenuItem();
            this.contextMenuItemToolsMoveRow = new System.Windows.Forms.MenuItem();
            this.contextMenuItemToolsSeparator6 = new System.Windows.Forms.MenuItem();
            this.contextMenuItemToolsCustomizeColumns = new System.Windows.Forms.MenuItem();
            this.contextMenuItemToolsHideColumn = new System.Windows.Forms.MenuItem();
            this.contextMenuItemToolsSort = new System.Windows.Forms.MenuItem();
            this._moduleMenuImages = new MenuImage(this.components);
            this._moduleMenuImages.SetImages();
            // 
            // menuItemToolsAddCategory
            // 
            this.menuItemToolsAddCategory.Index = 7;
            this._moduleMenuImages.SetMenuImage(this.menuItemToolsAddCategory, "66");
            this.menuItemToolsAddCategory.OwnerDraw = true;
            this.menuItemToolsAddCategory.Text = "&Add Category";
            // 
            // menuItemToolsEditCategory
            // 
            this.menuItemToolsEditCategory.Index = 7;
            this._moduleMenuImages.SetMenuImage(this.menuItemToolsEditCategory, "67");
            this.menuItemToolsEditCategory.OwnerDraw = true;
            this.menuItemToolsEditCategory.Text = "&Edit Category";
            // 
            // menuItemToolsDeleteCategory
            // 
            this.menuItemToolsDeleteCategory.Index = 7;
            this._moduleMenuImages.SetMenuImage(this.menuItemToolsDeleteCategory, "15");
            this.menuItemToolsDeleteCategory.OwnerDraw = true;
            this.menuItemToolsDeleteCategory.Text = "&Delete Category";
            // 
            // menuItemToolsSeparator1
            // 
            this.menuItemToolsSeparator1.Index = 10;
            this._moduleMenuImages.SetMenuImage(this.menuItemToolsSeparator1, null);
            this.menuItemToolsSeparator1.OwnerDraw = true;
            this.menuItemToolsSeparator1.Text = "-";
            // 
            // menuItemToolsAddWebsite
            // 
            this.menuItemToolsAddWebsite.Index = 7;
            this._moduleMenuImages.SetMenuImage(this.menuItemToolsAddWebsite, "66");
            this.menuItemToolsAddWebsite.OwnerDraw = true;
            this.menuItemToolsAddWebsite.Text = "&Add Website";
            // 
            // menuItemToolsEditWebsite
            // 
            this.menuItemToolsEditWebsite.Index = 7;
            this._moduleMenuImages.SetMenuImage(this.menuItemToolsEditWebsite, "67");
            this.menuItemToolsEditWebsite.OwnerDraw = true;
            this.menuItemToolsEditWebsite.Text = "&Edit Website";
            // 
            // menuItemToolsDeleteWebsite
            // 
            this.menuItemToolsDeleteWebsite.Index = 7;
            this._moduleMenuImages.SetMenuImage(this.menuItemToolsDeleteWebsite, "15");
            this.menuItemToolsDeleteWebsite.OwnerDraw = true;
            this.menuItemToolsDeleteWebsite.Text = "&Delete Website";
            // 
            // menuItemToolsSeparator2
            // 
            this.menuItemToolsSeparator2.Index = 10;
            this._moduleMenuImages.SetMenuImage(this.menuItemToolsSeparator2, null);
            this.menuItemToolsSeparator2.OwnerDraw = true;
            this.menuItemToolsSeparator2.Text = "-";
            // 
            // menuItemToolsViewCategoryItemWebsites
            // 
            this.menuItemToolsViewCategoryItemWebsites.Index = 7;
            this._moduleMenuImages.SetMenuImage(this.menuItemToolsViewCategoryItemWebsites, null);
            this.menuItemToolsViewCategoryItemWebsites.OwnerDraw = true;
            this.menuItemToolsViewCategoryItemWebsites.Text = "View Websites By &Category";
            // 
            // menuItemToolsViewKeywordWebsites
            // 
            this.menuItemToolsViewKeywordWebsites.Index = 8;
            this._moduleMenuImages.SetMenuImage(this.menuItemToolsViewKeywordWebsites, null);
            this.menuItemToolsViewKeywordWebsites.OwnerDraw = true;
            this.menuItemToolsViewKeywordWebsites.Text = "View Websites By &Keyword";
            // 
            // menuItemToolsSeparator3
            // 
            this.menuItemToolsSeparator3.Index = 10;
            this._moduleMenuImages.SetMenuImage(this.menuItemToolsSeparator3, null);
            this.menuItemToolsSeparator3.OwnerDraw = true;
            this.menuItemToolsSeparator3.Text = "-";
            // 
            // menuItemToolsDeleteRow
            // 
            this.menuItemToolsDeleteRow.Index = 7;
            this._moduleMenuImages.SetMenuImage(this.menuItemToolsDeleteRow, "15");
            this.menuItemToolsDeleteRow.OwnerDraw = true;
            this.menuItemToolsDeleteRow.Text = "&Delete Row";
            // 
            // menuItemToolsReorderColorStops
            // 
            this.menuItemToolsReorderColorStops.Index = 9;
            this._moduleMenuImages.SetMenuImage(this.menuItemToolsReorderColorStops, null);
            this.menuItemToolsReorderColorStops.OwnerDraw = true;
            this.menuItemToolsReorderColorStops.Text = "Re&order Rows";
            // 
            // menuItemToolsSeparator4
            // 
            this.menuItemToolsSeparator4.Index = 10;
            this._moduleMenuImages.SetMenuImage(this.menuItemToolsSeparator4, null);
            this.menuItemToolsSeparator4.OwnerDraw = true;
            this.menuItemToolsSeparator4.Text = "-";
            // 
            // menuItemToolsMoveRow
            // 
            this.menuItemToolsMoveRow.Index = 11;
            this._moduleMenuImages.SetMenuImage(this.menuItemToolsMoveRow, "65");
            this.menuItemToolsMoveRow.OwnerDraw = true;
            this.menuItemToolsMoveRow.Text = "Move Rows";
            // 
            // menuItemToolsSeparator8
            // 
            this.menuItemToolsSeparator8.Index = 12;
            this._moduleMenuImages.SetMenuImage(this.menuItemToolsSeparator8, null);
            this.menuItemToolsSeparator8.OwnerDraw = true;
            this.menuItemToolsSeparator8.Text = "-";
            // 
            // menuItemToolsCustomizeColumns
            // 
            this.menuItemToolsCustomizeColumns.Index = 13;
            this._moduleMenuImages.SetMenuImage(this.menuItemToolsCustomizeColumns, null);
            this.menuItemToolsCustomizeColumns.OwnerDraw = true;
            this.menuItemToolsCustomizeColumns.Text = "C&ustomize Columns...";
            // 
            // menuItemToolsHideColumn
            // 
            this.menuItemToolsHideColumn.Index = 13;
            this._moduleMenuImages.SetMenuImage(this.menuItemToolsHideColumn, null);
            this.menuItemToolsHideColumn.OwnerDraw = true;
            this.menuItemToolsHideColumn.Text = "&Hide Column...";
            // 
            // menuItemToolsSort
            // 
            this.menuItemToolsSort.Index = 13;
            this._moduleMenuImages.SetMenuImage(this.menuItemToolsSort, null);
            this.menuItemToolsSort.OwnerDraw = true;
            this.menuItemToolsSort.Text = "Sort...";
            // 
            // menuItemToolsSeparator5
            // 
            this.menuItemToolsSeparator5.Index = 14;
            this._moduleMenuImages.SetMenuImage(this.menuItemToolsSeparator5, null);
            this.menuItemToolsSeparator5.OwnerDraw = true;
            this.menuItemToolsSeparator5.Text = "-";
            // 
            // menuItemToolsSeparator6
            // 
            this.menuItemToolsSeparator6.Index = 17;
            this._moduleMenuImages.SetMenuImage(this.menuItemToolsSeparator6, null);
            this.menuItemToolsSeparator6.OwnerDraw = true;
            this.menuItemToolsSeparator6.Text = "-";
            // 
            // menuItemToolsBackupRecover
            // 
            this.menuItemToolsBackupRecover.Index = 18;
            this._moduleMenuImages.SetMenuImage(this.menuItemToolsBackupRecover, null);
            this.menuItemToolsBackupRecover.OwnerDraw = true;
            this.menuItemToolsBackupRecover.Text = "&Backup/Recover...";
            // 
            // menuItemToolsSystemTables
            // 
            this.menuItemToolsSystemTables.Index = 20;
            this._moduleMenuImages.SetMenuImage(this.menuItemToolsSystemTables, null);
            this.menuItemToolsSystemTables.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemToolsSystemTablesCategoryItems,
            this.menuItemToolsSystemTablesRatings,
            this.menuItemToolsSystemTablesKeywords,
            this.menuItemToolsSystemTablesColumns});
            this.menuItemToolsSystemTables.OwnerDraw = true;
            this.menuItemToolsSystemTables.Text = "System &Tables";
            // 
            // menuItemToolsSystemTablesCategoryItems
            // 
            this.menuItemToolsSystemTablesCategoryItems.Index = 0;
            this._moduleMenuImages.SetMenuImage(this.menuItemToolsSystemTablesCategoryItems, null);
            this.menuItemToolsSystemTablesCategoryItems.OwnerDraw = true;
            this.menuItemToolsSystemTablesCategoryItems.Text = "&Categories";
            // 
            // menuItemToolsSystemTablesRatings
            // 
            this.menuItemToolsSystemTablesRatings.Index = 0;
            this._moduleMenuImages.SetMenuImage(this.menuItemToolsSystemTablesRatings, null);
            this.menuItemToolsSystemTablesRatings.OwnerDraw = true;
            this.menuItemToolsSystemTablesRatings.Text = "&Ratings";
            // 
            // menuItemToolsSystemTablesKeywords
            // 
            this.menuItemToolsSystemTablesKeywords.Index = 0;
            this._moduleMenuImages.SetMenuImage(this.menuItemToolsSystemTablesKeywords, null);
            this.menuItemToolsSystemTablesKeywords.OwnerDraw = true;
            this.menuItemToolsSystemTablesKeywords.Text = "&Keywords";
            // 
            // menuItemToolsSystemTablesColumns
            // 
            this.menuItemToolsSystemTablesColumns.Index = 1;
            this._moduleMenuImages.SetMenuImage(this.menuItemToolsSystemTablesColumns, null);
            this.menuItemToolsSystemTablesColumns.OwnerDraw = true;
            this.menuItemToolsSystemTablesColumns.Text = "Columns";
            // 
            // toolBarButtonToolsDeleteRow
            // 
            this.toolBarButtonToolsDeleteRow.ImageIndex = 15;
            this.toolBarButtonToolsDeleteRow.Tag = "ToolsDeleteRow";
            this.toolBarButtonToolsDeleteRow.ToolTipText = "Delete Row";
            // 
            // toolBarButtonToolsMoveRow
            // 
            this.toolBarButtonToolsMoveRow.ImageIndex = 65;
            this.toolBarButtonToolsMoveRow.Tag = "ToolsMoveRow";
            this.toolBarButtonToolsMoveRow.ToolTipText = "Move Thread";
            // 
            // contextMenuItemToolsAddCategory
            // 
            this.contextMenuItemToolsAddCategory.Index = 7;
            this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsAddCategory, "66");
            this.contextMenuItemToolsAddCategory.OwnerDraw = true;
            this.contextMenuItemToolsAddCategory.Text = "&Add Category";
            // 
            // contextMenuItemToolsEditCategory
            // 
            this.contextMenuItemToolsEditCategory.Index = 7;
            this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsEditCategory, "67");
            this.contextMenuItemToolsEditCategory.OwnerDraw = true;
            this.contextMenuItemToolsEditCategory.Text = "&Edit Category";
            // 
            // contextMenuItemToolsDeleteCategory
            // 
            this.contextMenuItemToolsDeleteCategory.Index = 7;
            this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsDeleteCategory, "15");
            this.contextMenuItemToolsDeleteCategory.OwnerDraw = true;
            this.contextMenuItemToolsDeleteCategory.Text = "&Delete Category";
            // 
            // contextMenuItemToolsSeparator1
            // 
            this.contextMenuItemToolsSeparator1.Index = 10;
            this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsSeparator1, null);
            this.contextMenuItemToolsSeparator1.OwnerDraw = true;
            this.contextMenuItemToolsSeparator1.Text = "-";
            // 
            // contextMenuItemToolsAddWebsite
            // 
            this.contextMenuItemToolsAddWebsite.Index = 7;
            this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsAddWebsite, "66");
            this.contextMenuItemToolsAddWebsite.OwnerDraw = true;
            this.contextMenuItemToolsAddWebsite.Text = "&Add Website";
            // 
            // contextMenuItemToolsEditWebsite
            // 
            this.contextMenuItemToolsEditWebsite.Index = 7;
            this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsEditWebsite, "67");
            this.contextMenuItemToolsEditWebsite.OwnerDraw = true;
            this.contextMenuItemToolsEditWebsite.Text = "&Edit Website";
            // 
            // contextMenuItemToolsDeleteWebsite
            // 
            this.contextMenuItemToolsDeleteWebsite.Index = 7;
            this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsDeleteWebsite, "15");
            this.contextMenuItemToolsDeleteWebsite.OwnerDraw = true;
            this.contextMenuItemToolsDeleteWebsite.Text = "&Delete Website";
            // 
            // contextMenuItemToolsSeparator2
            // 
            this.contextMenuItemToolsSeparator2.Index = 10;
            this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsSeparator2, null);
            this.contextMenuItemToolsSeparator2.OwnerDraw = true;
            this.contextMenuItemToolsSeparator2.Text = "-";
            // 
            // contextMenuItemToolsViewCategoryItemWebsites
            // 
            this.contextMenuItemToolsViewCategoryItemWebsites.Index = 7;
            this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsViewCategoryItemWebsites, null);
            this.contextMenuItemToolsViewCategoryItemWebsites.OwnerDraw = true;
            this.contextMenuItemToolsViewCategoryItemWebsites.Text = "&View Category Item Websites";
            // 
            // contextMenuItemToolsViewKeywordWebsites
            // 
            this.contextMenuItemToolsViewKeywordWebsites.Index = 8;
            this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsViewKeywordWebsites, null);
            this.contextMenuItemToolsViewKeywordWebsites.OwnerDraw = true;
            this.contextMenuItemToolsViewKeywordWebsites.Text = "&View Keyword Websites";
            // 
            // contextMenuItemToolsSeparator3
            // 
            this.contextMenuItemToolsSeparator3.Index = 10;
            this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsSeparator3, null);
            this.contextMenuItemToolsSeparator3.OwnerDraw = true;
            this.contextMenuItemToolsSeparator3.Text = "-";
            // 
            // contextMenuItemToolsDeleteRow
            // 
            this.contextMenuItemToolsDeleteRow.Index = 7;
            this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsDeleteRow, "15");
            this.contextMenuItemToolsDeleteRow.OwnerDraw = true;
            this.contextMenuItemToolsDeleteRow.Text = "Delete Row";
            // 
            // contextMenuItemToolsSeparator4
            // 
            this.contextMenuItemToolsSeparator4.Index = 8;
            this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsSeparator4, null);
            this.contextMenuItemToolsSeparator4.OwnerDraw = true;
            this.contextMenuItemToolsSeparator4.Text = "-";
            // 
            // contextMenuItemToolsReorderColorStops
            // 
            this.contextMenuItemToolsReorderColorStops.Index = 9;
            this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsReorderColorStops, null);
            this.contextMenuItemToolsReorderColorStops.OwnerDraw = true;
            this.contextMenuItemToolsReorderColorStops.Text = "Reorder Rows";
            // 
            // contextMenuItemToolsCustomizeColumns
            // 
            this.contextMenuItemToolsCustomizeColumns.Index = 13;
            this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsCustomizeColumns, null);
            this.contextMenuItemToolsCustomizeColumns.OwnerDraw = true;
            this.contextMenuItemToolsCustomizeColumns.Text = "Customize Columns...";
            // 
            // contextMenuItemToolsHideColumn
            // 
            this.contextMenuItemToolsHideColumn.Index = 13;
            this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsHideColumn, null);
            this.contextMenuItemToolsHideColumn.OwnerDraw = true;
            this.contextMenuItemToolsHideColumn.Text = "Hide Columns...";
            // 
            // contextMenuItemToolsSort
            // 
            this.contextMenuItemToolsSort.Index = 13;
            this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsSort, null);
            this.contextMenuItemToolsSort.OwnerDraw = true;
            this.contextMenuItemToolsSort.Text = "Sort...";
            // 
            // contextMenuItemToolsSeparator5
            // 
            this.contextMenuItemToolsSeparator5.Index = 10;
            this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsSeparator5, null);
            this.contextMenuItemToolsSeparator5.OwnerDraw = true;
            this.contextMenuItemToolsSeparator5.Text = "-";
            // 
            // contextMenuItemToolsMoveRow
            // 
            this.contextMenuItemToolsMoveRow.Index = 11;
            this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsMoveRow, "65");
            this.contextMenuItemToolsMoveRow.OwnerDraw = true;
            this.contextMenuItemToolsMoveRow.Text = "Move Rows";
            // 
            // contextMenuItemToolsSeparator6
            // 
            this.contextMenuItemToolsSeparator6.Index = 3;
            this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsSeparator6, null);
            this.contextMenuItemToolsSeparator6.OwnerDraw = true;
            this.contextMenuItemToolsSeparator6.Text = "-";
        }
        #endregion Initialize Components

        #region InitializeHandler
        /// <summary>
        /// Binds the handler to the value currentModule has now; assigning currentModule later does
        /// not rebind it unless this runs again.
        /// </summary>
        public override void InitializeHandler()
        {
            // A new handler replaces any earlier one, so enable and find calls afterwards go
            // through this instance.
            this.moduleHandler = new MenuUtility_Handler(this.currentModule);
        } //End Sub
        #endregion InitializeHandler

        #region Set Default Window Settings
        /// <summary>
        /// Copies the new-chart window location, size and state from the module preferences; with
        /// no module or no preferences the three defaults keep their earlier values. The Add
        /// Website and System Tables handlers pass these to OpenChart.
        /// </summary>
        public override void SetDefaultWindowSettings()
        {
            if (this.currentModule != null)
            {
                if (this.currentModule.modulePreference != null)
                {
                    this.defaultWindowLocation = this.currentModule.modulePreference.NewChart_Window_Location;
                    this.defaultWindowSize = this.currentModule.modulePreference.NewChart_Window_Size;
                    this.defaultWindowState = this.currentModule.modulePreference.NewChart_Window_WindowState;
                } //End If
            } //End If
        } //End Sub
        #endregion Set Default Window Settings

        #region CreateMenuItems
        /// <summary>
        /// InitializeComponent has to run first, because both the array below and SetClickEvents
        /// read the fields it fills.
        /// </summary>
        public override void CreateMenuItems()
        {
            InitializeComponent();

            // Top-level entries only; the four System Tables children are reached through
            // menuItemToolsSystemTables.
            this.menuItems = new MenuItem[] 
				{
                    this.menuItemToolsAddCategory,
                    this.menuItemToolsEditCategory,
                    this.menuItemToolsDeleteCategory,                    
                    this.menuItemToolsSeparator1,
                    this.menuItemToolsAddWebsite,
                    this.menuItemToolsEditWebsite,
                    this.menuItemToolsDeleteWebsite,
                    this.menuItemToolsSeparator2,
                    this.menuItemToolsViewCategoryItemWebsites,
                    this.menuItemToolsViewKeywordWebsites,
                    this.menuItemToolsSeparator3,
                    this.menuItemToolsDeleteRow,
                    this.menuItemToolsReorderColorStops,
                    this.menuItemToolsSeparator4,
                    this.menuItemToolsMoveRow,
                    this.menuItemToolsSeparator8,
                    this.menuItemToolsCustomizeColumns,
                    this.menuItemToolsHideColumn,
                    this.menuItemToolsSort,
                    this.menuItemToolsSeparator5,
                    this.menuItemToolsBackupRecover,
                    this.menuItemToolsSystemTables
				}; //End MenuItems

            // Wiring comes after InitializeComponent so every field checked for null in
            // SetClickEvents already holds its control.
            this.SetClickEvents();
        } //End Sub
        #endregion CreateMenuItems

        #region CreateToolBarButtons
        /// <summary>
        /// Reads buttons created by InitializeComponent, so CreateMenuItems must have run or the
        /// array holds nulls.
        /// </summary>
        public override void CreateToolBarButtons() 
        {            
            this.toolBarButtons = new ToolBarButton[] 
				{
                    this.toolBarButtonToolsDeleteRow,
                    this.toolBarButtonToolsMoveRow
				}; //End ToolBarButtons

            // A zero width, like the zero in TOOLBARHEIGHT, adds nothing to the shared toolbar.
            int toolBarSizeWidth = 0;
            int toolBarSizeHeight = TOOLBARHEIGHT;

            // The handler is given the toolbar itself so it can apply the size; without a handler
            // the toolbar size is left alone.
            if (this.moduleHandler != null)
            { this.moduleHandler.SetToolBarSize(toolBarSizeWidth, toolBarSizeHeight, this.parentToolBar); } //End If

            // Each call adds one more ButtonClick subscription; the toolbar raises the event for
            // every button on it, and toolBar_ButtonClick ignores tags it does not know, so
            // buttons owned by other menus pass through.
            if (this.parentToolBar != null)
            {
                //Register the toolBarButtons_Click event
                this.parentToolBar.ButtonClick += new ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
            } //End If
        } //End Sub
        #endregion CreateToolBarButtons

        #region CreateContextMenuItems
        /// <summary>
        /// Only gathers context items that InitializeComponent already created; their click
        /// handlers are attached in SetClickEvents, which CreateMenuItems calls.
        /// </summary>
        public override void CreateContextMenuItems() 
        {
            this.contextMenuItems = new MenuItem[]
				{
                    this.contextMenuItemToolsAddCategory,
                    this.contextMenuItemToolsEditCategory,
                    this.contextMenuItemToolsDeleteCategory,                    
                    this.contextMenuItemToolsSeparator1,
                    this.contextMenuItemToolsAddWebsite,
                    this.contextMenuItemToolsEditWebsite,
                    this.contextMenuItemToolsDeleteWebsite,
                    this.contextMenuItemToolsSeparator2,
                    this.contextMenuItemToolsViewCategoryItemWebsites,
                    this.contextMenuItemToolsViewKeywordWebsites,
                    this.contextMenuItemToolsSeparator3,
                    this.contextMenuItemToolsDeleteRow,
                    this.contextMenuItemToolsSeparator4,
                    this.contextMenuItemToolsReorderColorStops,
                    this.contextMenuItemToolsSeparator5,
                    this.contextMenuItemToolsMoveRow,
                    this.contextMenuItemToolsSeparator6,
                    this.contextMenuItemToolsCustomizeColumns,
                    this.contextMenuItemToolsHideColumn,
                    this.contextMenuItemToolsSort
				}; //End contextMenuItems
        } //End Sub
        #endregion CreateContextMenuItems

        #region SetClickEvents
        /// <summary>
        /// Each context item is wired to the same method as its main-menu twin, and those methods
        /// check availability on the main-menu item, so a context click runs only when the main
        /// entry is enabled and visible.
        /// </summary>
        public override void SetClickEvents()
        {
            // The flag keeps a second call from adding each handler again, which would make one
            // click run its action twice.
            if (this.methodsPreviouslyAppended == false)
            {
            // Null checks let this run even if a field has not been created; an item left null
            // simply gets no handler.
            if (this.menuItemToolsAddCategory != null) 
            { this.menuItemToolsAddCategory.Click += new EventHandler(this.menuItemToolsAddCategory_Click); } //End If
            if (this.menuItemToolsEditCategory != null) 
            { this.menuItemToolsEditCategory.Click += new EventHandler(this.menuItemToolsEditCategory_Click); } //End If
            if (this.menuItemToolsDeleteCategory != null) 
            { this.menuItemToolsDeleteCategory.Click += new EventHandler(this.menuItemToolsDeleteCategory_Click); } //End If
            if (this.menuItemToolsAddWebsite != null) 
            { this.menuItemToolsAddWebsite.Click += new EventHandler(this.menuItemToolsAddWebsite_Click); } //End If
            if (this.menuItemToolsEditWebsite != null) 
            { this.menuItemToolsEditWebsite.Click += new EventHandler(this.menuItemToolsEditWebsite_Click); } //End If
            if (this.menuItemToolsDeleteWebsite != null) 
            { this.menuItemToolsDeleteWebsite.Click += new EventHandler(this.menuItemToolsDeleteWebsite_Click); } //End If
            if (this.menuItemToolsViewCategoryItemWebsites != null) 
            { this.menuItemToolsViewCategoryItemWebsites.Click += new EventHandler(this.menuItemToolsViewCategoryItemWebsites_Click); } //End If
            if (this.menuItemToolsViewKeywordWebsites != null) 
            { this.menuItemToolsViewKeywordWebsites.Click += new EventHandler(this.menuItemToolsViewKeywordWebsites_Click); } //End If
            if (this.menuItemToolsDeleteRow != null) 
            { this.menuItemToolsDeleteRow.Click += new EventHandler(this.menuItemToolsDeleteRow_Click); } //End If
            if (this.menuItemToolsReorderColorStops != null) 
            { this.menuItemToolsReorderColorStops.Click += new EventHandler(this.menuItemToolsReorderColorStops_Click); } //End If
            if (this.menuItemToolsMoveRow != null) 
            { this.menuItemToolsMoveRow.Click += new EventHandler(this.menuItemToolsMoveRow_Click); } //End If
            if (this.menuItemToolsCustomizeColumns != null) 
            { this.menuItemToolsCustomizeColumns.Click += new EventHandler(this.menuItemToolsCustomizeColumns_Click); } //End If
            if (this.menuItemToolsHideColumn != null) 
            { this.menuItemToolsHideColumn.Click += new EventHandler(this.menuItemToolsHideColumn_Click); } //End If
            if (this.menuItemToolsSort != null) 
            { this.menuItemToolsSort.Click += new EventHandler(this.menuItemToolsSort_Click); } //End If
            if (this.menuItemToolsBackupRecover != null) 
            { this.menuItemToolsBackupRecover.Click += new EventHandler(this.menuItemToolsBackupRecover_Click); } //End If
            // The System Tables children each get their own handler; their parent item has none
            // because it only opens the submenu.
            if (this.menuItemToolsSystemTablesCategoryItems != null) 
            { this.menuItemToolsSystemTablesCategoryItems.Click += new EventHandler(this.menuItemToolsSystemTablesCategoryItems_Click); } //End If
            if (this.menuItemToolsSystemTablesRatings != null) 
            { this.menuItemToolsSystemTablesRatings.Click += new EventHandler(this.menuItemToolsSystemTablesRatings_Click); } //End If
            if (this.menuItemToolsSystemTablesKeywords != null) 
            { this.menuItemToolsSystemTablesKeywords.Click += new EventHandler(this.menuItemToolsSystemTablesKeywords_Click); } //End If
            if (this.menuItemToolsSystemTablesColumns != null)
            { this.menuItemToolsSystemTablesColumns.Click += new EventHandler(this.menuItemToolsSystemTablesColumns_Click); } //End If

            // Context items from here on reuse the main-menu handlers.
            if (this.contextMenuItemToolsAddCategory != null) 
            { this.contextMenuItemToolsAddCategory.Click += new EventHandler(this.menuItemToolsAddCategory_Click); } //End If
            if (this.contextMenuItemToolsEditCategory != null) 
            { this.contextMenuItemToolsEditCategory.Click += new EventHandler(this.menuItemToolsEditCategory_Click); } //End If
            if (this.contextMenuItemToolsDeleteCategory != null) 
            { this.contextMenuItemToolsDeleteCategory.Click += new EventHandler(this.menuItemToolsDeleteCategory_Click); } //End If
            if (this.contextMenuItemToolsAddWebsite != null) 
            { this.contextMenuItemToolsAddWebsite.Click += new EventHandler(this.menuItemToolsAddWebsite_Click); } //End If
            if (this.contextMenuItemToolsEditWebsite != null) 
            { this.contextMenuItemToolsEditWebsite.Click += new EventHandler(this.menuItemToolsEditWebsite_Click); } //End If
            if (this.contextMenuItemToolsDeleteWebsite != null) 
            { this.contextMenuItemToolsDeleteWebsite.Click += new EventHandler(this.menuItemToolsDeleteWebsite_Click); } //End If
            if (this.contextMenuItemToolsViewCategoryItemWebsites != null) 
            { this.contextMenuItemToolsViewCategoryItemWebsites.Click += new EventHandler(this.menuItemToolsViewCategoryItemWebsites_Click); } //End If
            if (this.contextMenuItemToolsViewKeywordWebsites != null) 
            { this.contextMenuItemToolsViewKeywordWebsites.Click += new EventHandler(this.menuItemToolsViewKeywordWebsites_Click); } //End If
            if (this.contextMenuItemToolsDeleteRow != null) 
            { this.contextMenuItemToolsDeleteRow.Click += new EventHandler(this.menuItemToolsDeleteRow_Click); } //End If
            if (this.contextMenuItemToolsReorderColorStops != null) 
            { this.contextMenuItemToolsReorderColorStops.Click += new EventHandler(this.menuItemToolsReorderColorStops_Click); } //End If
            if (this.contextMenuItemToolsMoveRow != null) 
            { this.contextMenuItemToolsMoveRow.Click += new EventHandler(this.menuItemToolsMoveRow_Click); } //End If
            if (this.contextMenuItemToolsCustomizeColumns != null) 
            { this.contextMenuItemToolsCustomizeColumns.Click += new EventHandler(this.menuItemToolsCustomizeColumns_Click); } //End If
            if (this.contextMenuItemToolsHideColumn != null) 
            { this.contextMenuItemToolsHideColumn.Click += new EventHandler(this.menuItemToolsHideColumn_Click); } //End If
            if (this.contextMenuItemToolsSort != null)            
            { this.contextMenuItemToolsSort.Click += new EventHandler(this.menuItemToolsSort_Click); } //End If
            } //End If
        } //End Sub
        #endregion SetClickEvents

        #region menuItems_Click
        //ToolsMenu Events
        public void menuItemToolsAddCategory_Click(object sender, EventArgs e)
        {
            // Every handler starts by repainting the current chart's MDI parent before checking
            // availability.
            this.mdiParentRefresh();

            // Availability is checked on the main-menu item even when the click came from the
            // context menu.
            if (this.isMenuItemAvailable(this.menuItemToolsAddCategory))
            {
                if (this.availableWebsitesPanelView != null)
                {
                    if (this.availableWebsitesPanelView.currentInfoPanelView != null)
                    {
                        // Forwards the original sender and arguments to the info panel's Add
                        // button handler, so the add works exactly as if that button were pressed.
                        this.availableWebsitesPanelView.currentInfoPanelView.buttonAdd_Click(sender, e);
                    } //End If
                } //End If

                // Called whether or not the panel handled the click, so the enabled states are
                // recomputed after every accepted click.
                this.moduleEnableMenuItems();
            } //End If
        } //End Sub
        /// <summary>
        /// Same flow as Add Category, forwarding to the info panel's Edit button handler.
        /// </summary>
        public void menuItemToolsEditCategory_Click(object sender, EventArgs e)
        {
            this.mdiParentRefresh();

            if (this.isMenuItemAvailable(this.menuItemToolsEditCategory))
            {
                if (this.availableWebsitesPanelView != null)
                {
                    if (this.availableWebsitesPanelView.currentInfoPanelView != null)
                    {
                        this.availableWebsitesPanelView.currentInfoPanelView.buttonEdit_Click(sender, e);
                    } //End If
                } //End If

                this.moduleEnableMenuItems();
            } //End If
        } //End Sub
        /// <summary>
        /// Same flow as Add Category, forwarding to the info panel's Delete button handler.
        /// </summary>
        public void menuItemToolsDeleteCategory_Click(object sender, EventArgs e)
        {
            this.mdiParentRefresh();

            if (this.isMenuItemAvailable(this.menuItemToolsDeleteCategory))
            {
                if (this.availableWebsitesPanelView != null)
                {
                    if (this.availableWebsitesPanelView.currentInfoPanelView != null)
                    {
                        this.availableWebsitesPanelView.currentInfoPanelView.buttonDelete_Click(sender, e);
                    } //End If
                } //End If

                this.moduleEnableMenuItems();
            } //End If
        } //End Sub
        /// <summary>
        /// Either opens a new website chart, optionally tied to the selected category item, or,
        /// when a category-item chart is current, adds a rating through that chart's links view.
        /// </summary>
        public void menuItemToolsAddWebsite_Click(object sender, EventArgs e)
        {
            this.mdiParentRefresh();

            if (this.isMenuItemAvailable(this.menuItemToolsAddWebsite))
            {
                if (this.openChartsManager != null)
                {
                    // Parsing the enum's own numeric value as a string yields the same member, so
                    // chartTypeID equals (int)ChartTypes.Websites; if that value were 3, the text
                    // "3" would parse back to Websites and cast to 3.
                    int chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), ((int)IChartView.ChartTypes.Websites).ToString());
                    bool isRatingsTableToBeOpen = false;

                    // With no chart open a new website window is opened.
                    int chartTypesRatings = 0;
                    // The current chart's type decides the branch; any type other than
                    // Websites_CategoryItem falls to the website path.
                    if (this.openChartsManager.currentChart != null)
                    { chartTypesRatings = this.openChartsManager.currentChart.CurrentChartTypeID; } //End If
                    switch (chartTypesRatings)
                    {
                        case (int)IChartView.ChartTypes.Websites_CategoryItem:
                            // A category-item chart is current, so Add means adding a rating row
                            // in that chart rather than a new website.
                            isRatingsTableToBeOpen = true;
                            break;
                        default:
                            break;
                    } //End Switch

                    if (isRatingsTableToBeOpen == false)
                    {
                        #region Website Open
                        // Zero means no category was selected and picks the OpenChart overload
                        // without a category ID.
                        int currentCategoryItemID = 0;
                        CategoryItems categoryItems = new CategoryItems();
                        
                        if (this.availableWebsitesPanelView != null)
                        {
                            if (this.availableWebsitesPanelView.currentTreeViewView != null)
                            {
                                // Reads the node through GetCurrentTreeNode, while the edit,
                                // delete and view handlers use the CurrentTreeNode property.
                                TreeNode newTreeNode = this.availableWebsitesPanelView.currentTreeViewView.GetCurrentTreeNode();
                                if (newTreeNode != null)
                                {
                                    DataRow dataRow;
                                    // Tree node tags are read as DataRow; a tag of any other type
                                    // would make this cast throw.
                                    dataRow = (DataRow)newTreeNode.Tag;

                                    if (dataRow != null)
                                    {
                                        string tableName = dataRow.Table.TableName;
                                        // The table name is compared in upper case, so only rows
                                        // from a CATEGORYITEM table supply a category ID; a
                                        // selected website row leaves the ID at zero.
                                        if (tableName.ToUpper() == "CATEGORYITEM")
                                        {
                                            // The field is converted through its string form, so a
                                            // DBNull value would make Convert.ToInt32 throw.
                                            currentCategoryItemID = Convert.ToInt32(dataRow[categoryItems.FIELD_CATEGORYITEMID].ToString());
                                        } //End If
                                    } //End If
                                } //End If

                                if (this.openChartsManager != null)
                                {
                                    // With a category ID of zero the window opens with no
                                    // category; otherwise the ID is passed, so selecting category
                                    // item 12 opens the new website window with 12.
                                    if (currentCategoryItemID == 0)
                                    {
                                        // Open New Website Window - Not using Category
                                        this.openChartsManager.OpenChart(chartTypeID, "", this.defaultWindowLocation, this.defaultWindowSize, this.defaultWindowState);
                                    }
                                    else
                                    {
                                        // Open New Website Window - Using Category ID
                                        this.openChartsManager.OpenChart(chartTypeID, "", currentCategoryItemID, this.defaultWindowLocation, this.defaultWindowSize, this.defaultWindowState);
                                    } //End If
                                } //End If
                            } //End If
                        } //End If
                        #endregion Website Open
                    }
                    else
                    {
                        #region Rating Add
                        // Reached only when the current chart is a category-item chart, so
                        // currentChart is set; its links view opens its editor in Add mode.
                        this.openChartsManager.currentChart.currentLinksView.OpenAddEditItem("Add");                        
                        #endregion Rating Add
                    }//End If
                } //End If
                
                this.moduleEnableMenuItems();
            } //End If
        } //End Sub
        /// <summary>
        /// Opens or brings forward the chart for the website selected in the tree; nothing happens
        /// unless the selected row comes from a WEBSITE table.
        /// </summary>
        public void menuItemToolsEditWebsite_Click(object sender, EventArgs e)
        {
            this.mdiParentRefresh();

            if (this.isMenuItemAvailable(this.menuItemToolsEditWebsite))
            {
                if (this.availableWebsitesPanelView != null)
                {
                    if (this.availableWebsitesPanelView.currentTreeViewView != null)
                    {
                        if (this.availableWebsitesPanelView.currentTreeViewView.CurrentTreeNode != null)
                        {
                            // The tag must be a DataRow or null, as in the Add handler.
                            DataRow dataRow = (DataRow)this.availableWebsitesPanelView.currentTreeViewView.CurrentTreeNode.Tag;
                            if (dataRow != null)
                            {
                                if (dataRow.Table != null)
                                {
                                    if (dataRow.Table.TableName.ToUpper() == "WEBSITE")
                                    {
                                        Websites websites = new Websites();

                                        int chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), ((int)IChartView.ChartTypes.Websites).ToString());                                        
                                        // The website ID from the row is the ID an open website
                                        // chart is matched on.
                                        int selectedChartID = Convert.ToInt32(dataRow[websites.FIELD_WEBSITEID].ToString());
                                        // isOpenChart returns the chart index of the first open
                                        // chart with this type and ID, or 0 when none matches.
                                        int existingOpenChartID = this.isOpenChart(chartTypeID, selectedChartID);

                                        // A nonzero index means the website is already open, so
                                        // its window is switched to instead of opening a second
                                        // copy.
                                        if (existingOpenChartID != 0)
                                        {
                                            if (this.openChartsManager != null)
                                            {
                                                this.openChartsManager.SwitchToChart(existingOpenChartID);
                                            } //End If
                                        }
                                        else
                                        {
                                            if (this.availableWebsitesPanelView != null)
                                            {
                                                if (this.availableWebsitesPanelView.currentModule != null)
                                                {
                                                    // A new chart is opened through the panel view's
                                                    // module rather than the charts manager, keyed by
                                                    // the website ID.
                                                    this.availableWebsitesPanelView.currentModule.OpenChart(chartTypeID, Convert.ToInt32(dataRow[websites.FIELD_WEBSITEID].ToString()));
                                                } //End If
                                            } //End If
                                        } //End If

                                        websites = null;                                        
                                    } //End If
                                } //End If
                            } //End If
                        } //End If
                    } //End If
                } //End If

                this.moduleEnableMenuItems();
            } //End If
        } //End Sub
        /// <summary>
        /// Deletes the website selected in the tree after a Yes/No confirmation, or, when a
        /// category-item chart is current, deletes through that chart's links view.
        /// </summary>
        public void menuItemToolsDeleteWebsite_Click(object sender, EventArgs e)
        {
            this.mdiParentRefresh();

            if (this.isMenuItemAvailable(this.menuItemToolsDeleteWebsite))
            {
                if (this.openChartsManager != null)
                {
                    // With no chart open the website picked in the tree is deleted.
                    {
                        #region Delete
                        bool isRatingsTableToBeDeleted = false;

                        int chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), ((int)IChartView.ChartTypes.Websites).ToString());
                        int chartTypesRatings = 0;
                        if (this.openChartsManager.currentChart != null)
                        { chartTypesRatings = this.openChartsManager.currentChart.CurrentChartTypeID; } //End If
                        // Same branch test as Add Website: only a current Websites_CategoryItem
                        // chart takes the rating path.
                        switch (chartTypesRatings)
                        {
                            case (int)IChartView.ChartTypes.Websites_CategoryItem:
                                isRatingsTableToBeDeleted = true;
                                break;
                            default:                                
                                break;
                        } //End Switch

                        if (isRatingsTableToBeDeleted == false)
                        {
                            #region Website Delete
                            if (this.availableWebsitesPanelView != null)
                            {
                                if (this.availableWebsitesPanelView.currentTreeViewView != null)
                                {
                                    if (this.availableWebsitesPanelView.currentTreeViewView.CurrentTreeNode != null)
                                    {
                                        DataRow dataRow = (DataRow)this.availableWebsitesPanelView.currentTreeViewView.CurrentTreeNode.Tag;
                                        if (dataRow != null)
                                        {
                                            if (dataRow.Table != null)
                                            {
                                                // Only rows from a WEBSITE table can be deleted
                                                // here; a category row selected in the tree does
                                                // nothing.
                                                if (dataRow.Table.TableName.ToUpper() == "WEBSITE")
                                                {
                                                    Websites websites = new Websites();
                                                    //Confirm deletion of the item
                                                    string websiteName = dataRow[websites.FIELD_WEBSITENAME].ToString();

                                                    CommonFormFunctions commonFormFunction = new CommonFormFunctions();
                                                    string message = "Are you sure you want to delete the " + websiteName + " website?";
                                                    string caption = "Confirm Delete";

                                                    // No owner window is passed, and only a Yes answer
                                                    // goes on to delete.
                                                    DialogResult mrResult = commonFormFunction.MsgBox(null, message, caption, MessageBoxButtons.YesNo);
                                                    if (mrResult == DialogResult.Yes)
                                                    {
                                                        //Delete the item            
                                                        int websiteID = Convert.ToInt32(dataRow[websites.FIELD_WEBSITEID].ToString());
                                                        // Load, Remove and Save run on the same Websites
                                                        // object, and the table returned by Load is the one
                                                        // handed to Save.
                                                        DataTable sqlDataTable = websites.Load(websiteID);
                                                        websites.Remove(websiteID);
                                                        websites.Save(sqlDataTable);

                                                        if (this.currentModule != null)
                                                        {
                                                            // The panel is reloaded first so the tree no longer
                                                            // shows the site, then any open charts for that
                                                            // website ID are closed.
                                                            this.currentModule.ReloadAvailablePanel();
                                                            this.currentModule.CloseDeletedCharts(websiteID);
                                                        } //End If

                                                        // Reached only after a Yes answer; a No leaves the
                                                        // object for the collector.
                                                        websites = null;                                                        
                                                    } //End If
                                                } //End If
                                            } //End If
                                        } //End If
                                    } //End If
                                } //End If
                            } //End If                            
                            #endregion Website Delete
                        }
                        else
                        {
                            #region Rating Delete
                            // The category-item chart's links view handles the delete, including
                            // any confirmation it asks for.
                            this.openChartsManager.currentChart.currentLinksView.Delete();                            
                            #endregion Rating Delete
                        } //End If
                        #endregion Delete
                    } //End If
                } //End If

                this.moduleEnableMenuItems();
            } //End If
        } //End Sub
        /// <summary>
        /// Opens or focuses the websites-by-category chart for the category item selected in the
        /// tree; rows from other tables do nothing.
        /// </summary>
        public void menuItemToolsViewCategoryItemWebsites_Click(object sender, EventArgs e)
        {
            this.mdiParentRefresh();

            if (this.isMenuItemAvailable(this.menuItemToolsViewCategoryItemWebsites))
            {
                if (this.availableWebsitesPanelView != null)
                {
                    if (this.availableWebsitesPanelView.currentTreeViewView != null)
                    {
                        if (this.availableWebsitesPanelView.currentTreeViewView.CurrentTreeNode != null)
                        {
                            DataRow dataRow = (DataRow)this.availableWebsitesPanelView.currentTreeViewView.CurrentTreeNode.Tag;
                            if (dataRow != null)
                            {
                                if (dataRow.Table != null)
                                {
                                    // Only CATEGORYITEM rows qualify, compared in upper case as in
                                    // the Add Website handler.
                                    if (dataRow.Table.TableName.ToUpper() == "CATEGORYITEM")
                                    {
                                        CategoryItems categoryItems = new CategoryItems();

                                        // Uses the Websites_CategoryItem chart type, so a
                                        // category-item chart is matched by both this type and the
                                        // category item ID.
                                        int chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), ((int)IChartView.ChartTypes.Websites_CategoryItem).ToString());
                                        int selectedChartID = Convert.ToInt32(dataRow[categoryItems.FIELD_CATEGORYITEMID].ToString());
                                        int existingOpenChartID = this.isOpenChart(chartTypeID, selectedChartID);

                                        if (existingOpenChartID != 0)
                                        {
                                            if (this.openChartsManager != null)
                                            {
                                                // An already open chart for this category is brought
                                                // forward instead of opening a duplicate.
                                                this.openChartsManager.SwitchToChart(existingOpenChartID);
                                            } //End If
                                        }
                                        else
                                        {
                                            if (this.availableWebsitesPanelView != null)
                                            {
                                                if (this.availableWebsitesPanelView.currentModule != null)
                                                {
                                                    // The category item ID becomes the chart's ID, which
                                                    // later lets isOpenChart find this same window.
                                                    this.availableWebsitesPanelView.currentModule.OpenChart(chartTypeID, Convert.ToInt32(dataRow[categoryItems.FIELD_CATEGORYITEMID].ToString()));
                                                } //End If
                                            } //End If
                                        } //End If

                                        categoryItems = null;                                        
                                    } //End If
                                } //End If
                            } //End If
                        } //End If
                    } //End If
                } //End If

                this.moduleEnableMenuItems();
            } //End If
        } //End Sub
        /// <summary>
        /// Opens or focuses the single websites-by-keyword chart; unlike the other view handler it
        /// does not depend on the tree selection.
        /// </summary>
        public void menuItemToolsViewKeywordWebsites_Click(object sender, EventArgs e)
        {
            this.mdiParentRefresh();

            if (this.isMenuItemAvailable(this.menuItemToolsViewKeywordWebsites))
            {
                Keywords keywords = new Keywords();

                int chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), ((int)IChartView.ChartTypes.Websites_Keyword).ToString());
                // Keyword charts are opened and looked up under ID 0, so there is at most one to
                // find.
                int tempID = 0;
                int existingOpenChartID = this.isOpenChart(chartTypeID, tempID);

                // When a keyword chart is already open it is switched to.
                if (existingOpenChartID != 0)
                {
                    if (this.openChartsManager != null)
                    {
                        this.openChartsManager.SwitchToChart(existingOpenChartID);
                    } //End If
                }
                else
                {
                    if (this.currentModule != null)
                    {
                        // Opens the chart through the panel view's module, passing ID 0 to match
                        // the lookup above.
                        this.availableWebsitesPanelView.currentModule.OpenChart(chartTypeID, tempID);
                    } //End If
                } //End If

                keywords = null;
                
                this.moduleEnableMenuItems();
            } //End If
        } //End Sub
        /// <summary>
        /// Deletes the current grid row of the current chart after a Yes/No prompt whose text comes
        /// from the grid.
        /// </summary>
        public void menuItemToolsDeleteRow_Click(object sender, EventArgs e)
        {
            this.mdiParentRefresh();

            if (this.isMenuItemAvailable(this.menuItemToolsDeleteRow))
            {
                if (this.openChartsManager != null)
                {
                    if (this.openChartsManager.currentChart != null)
                    {
                        if (this.openChartsManager.currentChart.currentGrid != null)
                        {
                            CommonFormFunctions commonFormFunction = new CommonFormFunctions();
                            // The grid builds the prompt text, so the wording can describe the row
                            // about to go.
                            string message = this.openChartsManager.currentChart.currentGrid.GetDeleteMessage();
                            string caption = "Confirm Delete";

                            DialogResult mrResult = commonFormFunction.MsgBox(null, message, caption, MessageBoxButtons.YesNo);
                            if (mrResult == DialogResult.Yes)
                            {
                                // Only a Yes answer reaches DeleteRow; the grid decides which row
                                // is removed.
                                this.openChartsManager.currentChart.currentGrid.DeleteRow();
                            } //End If

                            commonFormFunction = null;
                        } //End If
                    } //End If
                } //End If

                this.moduleEnableMenuItems();
            } //End If
        } //End Sub
        /// <summary>
        /// Renumbers the current grid's row IDs, then flags the chart as changed; without an open
        /// chart it shows a message instead.
        /// </summary>
        public void menuItemToolsReorderColorStops_Click(object sender, EventArgs e)
        {
            this.mdiParentRefresh();

            if (this.isMenuItemAvailable(this.menuItemToolsReorderColorStops))
            {
                if (this.openChartsManager != null)
                {
                    // With no chart open the user is told why nothing happened.
                    if (this.openChartsManager.currentChart == null)
                    {
                        string message = "You must have a chart opened to use Reorder Rows.";
                        string caption = "Reorder Rows";
                        this.msgBox(message, caption, MessageBoxButtons.OK);
                    }
                    else
                    {
                        if (this.openChartsManager.currentChart.currentGrid != null)
                        {
                            // Row IDs are reset before the dirty flag is set, so the flag covers
                            // the renumbered rows.
                            this.openChartsManager.currentChart.currentGrid.ResetRowIDs();                            
                            // Marks the whole chart as changed so the new row order is treated as
                            // unsaved.
                            this.openChartsManager.currentChart.setAllDirtyFlag(true);
                        } //End If
                    } //End If
                } //End If
                
                this.moduleEnableMenuItems();
            } //End If
        } //End Sub
        /// <summary>
        /// Shows the move-row window for the current chart, choosing between a first modeless open,
        /// a modal reopen and focusing a window that is already visible.
        /// </summary>
        public void menuItemToolsMoveRow_Click(object sender, EventArgs e)
        {
            this.mdiParentRefresh();

            if (this.isMenuItemAvailable(this.menuItemToolsMoveRow))
            {
                if (this.openChartsManager != null)
                {
                    if (this.openChartsManager.currentChart == null)
                    {
                        string message = "You must have a chart opened to use Move Rows.";
                        string caption = "Move Rows";
                        this.msgBox(message, caption, MessageBoxButtons.OK);
                    }
                    else
                    {
                        // The first open is modeless and keeps the form in moveRow, so a later
                        // click can find it visible and focus it.
                        if (this.moveRow == null)
                        {
                            this.moveRow = new MoveRowForm(this.openChartsManager, this.mdiParent);
                            this.moveRow.Show(this.mdiParent);
                        }
                        else
                        {
                            //window is already opened once      
                            if (this.moveRow.IsDisposed == true)
                            {
                                //But window is closed, so reinstantiate and show the window.
                                using (this.moveRow = new MoveRowForm(this.openChartsManager, this.mdiParent))
                                {
                                    // Reopened windows are modal and disposed when the using block
                                    // ends, so every later click finds IsDisposed true and comes
                                    // back to this branch.
                                    this.moveRow.ShowDialog(this.mdiParent);
                                } //End using
                            }
                            else
                            {
                                //And window isn't closed
                                if (this.moveRow.Visible == false)
                                {
                                    //If window isn't visible or hidden from sight (minimized), then reload, reinitialize and show                                    
                                    using (this.moveRow = new MoveRowForm(this.openChartsManager, this.mdiParent))
                                    {
                                        // A form that is not disposed but not visible is replaced
                                        // by a new modal instance, disposed in the same way.
                                        this.moveRow.ShowDialog(this.mdiParent);
                                    } //End using
                                }
                                else
                                {
                                    //Else it must already be opened, so bring window to focus
                                    this.moveRow.Focus();
                                    // A visible window is focused and raised rather than opened
                                    // again.
                                    this.moveRow.BringToFront();
                                } //End If
                            } //End If
                        } //End If
                    } //End If
                } //End If
                
                this.moduleEnableMenuItems();
            } //End If
        } //End Sub
        /// <summary>
        /// Opens a modal column customizer for the current chart and disposes it when closed;
        /// without a chart it shows a message.
        /// </summary>
        public void menuItemToolsCustomizeColumns_Click(object sender, EventArgs e)
        {
            this.mdiParentRefresh();

            if (this.isMenuItemAvailable(this.menuItemToolsCustomizeColumns))
            {
                if (this.openChartsManager != null)
                {
                    if (this.openChartsManager.currentChart == null)
                    {
                        string message = "You must have a chart opened to use Customize Columns.";
                        string caption = "Customize Columns";
                        this.msgBox(message, caption, MessageBoxButtons.OK);
                    }
                    else
                    {
                        // The MDI parent is passed to the form's constructor, while ShowDialog is
                        // called with no owner.
                        using (this.customizeColumns = new CustomizeColumnsForm(this.openChartsManager.currentChart, mdiParent))
                        {
                            this.customizeColumns.ShowDialog();
                        } //End using
                    } //End If
                } //End If
                
                this.moduleEnableMenuItems();
            } //End If
        } //End Sub
        /// <summary>
        /// Hides the grid's current column by setting its column style width to zero; without a
        /// chart it shows a message.
        /// </summary>
        public void menuItemToolsHideColumn_Click(object sender, EventArgs e)
        {
            this.mdiParentRefresh();

            if (this.isMenuItemAvailable(this.menuItemToolsHideColumn))
            {
                if (this.openChartsManager != null)
                {
                    if (this.openChartsManager.currentChart == null)
                    {
                        string message = "You must have a chart opened to use the Hide Column feature.";
                        string caption = "Hide Column";
                        this.msgBox(message, caption, MessageBoxButtons.OK);
                    }
                    else
                    {
                        if (this.openChartsManager.currentChart.currentGrid != null)
                        {
                            // The grid's current column index picks the style; with five column
                            // styles and index 2, style 2 gets width 0, while index -1 or 5 fails
                            // the range test below and nothing changes.
                            int currentColumn = this.openChartsManager.currentChart.currentGrid.currentColumnIndex;
                            if (this.openChartsManager.currentChart.currentGrid.dgTableStyle != null)
                            {
                                if (this.openChartsManager.currentChart.currentGrid.dgTableStyle.GridColumnStyles != null)
                                {
                                    if (currentColumn >= 0 && this.openChartsManager.currentChart.currentGrid.dgTableStyle.GridColumnStyles.Count > currentColumn)
                                    {
                                        DataGridColumnStyle hideColumn = this.openChartsManager.currentChart.currentGrid.dgTableStyle.GridColumnStyles[currentColumn];
                                        // Width 0 keeps the column in the style collection, so it
                                        // still exists but takes no space.
                                        hideColumn.Width = 0;
                                    } //End If
                                } //End If
                            } //End If
                        } //End If
                    } //End If
                } //End If
                
                this.moduleEnableMenuItems();
            } //End If
        } //End Sub
        /// <summary>
        /// Opens a modal sort dialog for the current chart with the module, disposed when closed;
        /// without a chart it shows a message.
        /// </summary>
        public void menuItemToolsSort_Click(object sender, EventArgs e)
        {
            this.mdiParentRefresh();

            if (this.isMenuItemAvailable(this.menuItemToolsSort))
            {
                if (this.openChartsManager != null)
                {
                    if (this.openChartsManager.currentChart == null)
                    {
                        string message = "You must have a chart opened to use Sort.";
                        string caption = "Sort";
                        this.msgBox(message, caption, MessageBoxButtons.OK);
                    }
                    else
                    {
                        using (this.sortForm = new SortForm(this.openChartsManager.currentChart, this.mdiParent, this.currentModule))
                        {
                            this.sortForm.ShowDialog();
                        } //End using
                    } //End If
                } //End If
                
                this.moduleEnableMenuItems();
            } //End If
        } //End Sub
        /// <summary>
        /// Needs no open chart: it opens the backup and recovery dialog modally with the MDI parent
        /// and module, then disposes it.
        /// </summary>
        public void menuItemToolsBackupRecover_Click(object sender, EventArgs e)
        {
            this.mdiParentRefresh();

            if (this.isMenuItemAvailable(this.menuItemToolsBackupRecover))
            {
                using (this.backupRecoverForm = new BackupRecoveryForm(this.mdiParent, this.currentModule))
                {
                    this.backupRecoverForm.ShowDialog();
                } //End using
                
                this.moduleEnableMenuItems();
            } //End If
        } //End Sub
        /// <summary>
        /// Opens the category items table as a chart through the charts manager with the default
        /// window placement; no search for an already open chart is made first.
        /// </summary>
        public void menuItemToolsSystemTablesCategoryItems_Click(object sender, EventArgs e)
        {
            this.mdiParentRefresh();

            if (this.isMenuItemAvailable(this.menuItemToolsSystemTablesCategoryItems))
            {

                // Same enum round trip as elsewhere, giving (int)ChartTypes.CategoryItems.
                int chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), ((int)IChartView.ChartTypes.CategoryItems).ToString());
                if (this.openChartsManager != null)
                {
                    this.openChartsManager.OpenChart(chartTypeID, "", this.defaultWindowLocation, this.defaultWindowSize, this.defaultWindowState);
                } //End If
                
                this.moduleEnableMenuItems();
            } //End If
        } //End Sub
        /// <summary>
        /// Same as the category items entry, opening the Ratings chart type.
        /// </summary>
        public void menuItemToolsSystemTablesRatings_Click(object sender, EventArgs e)
        {
            this.mdiParentRefresh();

            if (this.isMenuItemAvailable(this.menuItemToolsSystemTablesRatings))
            {

                int chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), ((int)IChartView.ChartTypes.Ratings).ToString());
                if (this.openChartsManager != null)
                {
                    this.openChartsManager.OpenChart(chartTypeID, "", this.defaultWindowLocation, this.defaultWindowSize, this.defaultWindowState);
                } //End If
                
                this.moduleEnableMenuItems();
            } //End If
        } //End Sub
        /// <summary>
        /// Same as the category items entry, opening the Keywords chart type.
        /// </summary>
        public void menuItemToolsSystemTablesKeywords_Click(object sender, EventArgs e)
        {
            this.mdiParentRefresh();

            if (this.isMenuItemAvailable(this.menuItemToolsSystemTablesKeywords))
            {

                int chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), ((int)IChartView.ChartTypes.Keywords).ToString());
                if (this.openChartsManager != null)
                {
                    this.openChartsManager.OpenChart(chartTypeID, "", this.defaultWindowLocation, this.defaultWindowSize, this.defaultWindowState);
                } //End If
                
                this.moduleEnableMenuItems();
            } //End If
        } //End Sub
        /// <summary>
        /// Same as the category items entry, opening the Columns chart type; the entry itself is
        /// hidden by several EnableMenuItems overloads.
        /// </summary>
        public void menuItemToolsSystemTablesColumns_Click(object sender, EventArgs e)
        {
            this.mdiParentRefresh();

            if (this.isMenuItemAvailable(this.menuItemToolsSystemTablesColumns))
            {

                int chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), ((int)IChartView.ChartTypes.Columns).ToString());
                if (this.openChartsManager != null)
                {
                    this.openChartsManager.OpenChart(chartTypeID, "", this.defaultWindowLocation, this.defaultWindowSize, this.defaultWindowState);
                } //End If
                
                this.moduleEnableMenuItems();
            } //End If
        } //End Sub
        #endregion menuItems_Click

        #region ToolBarButtons_Click
        /// <summary>
        /// Subscribed to the shared toolbar, so it sees clicks on buttons from every menu and acts
        /// only on its own two tags.
        /// </summary>
        public override void toolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            // Null event data, a null button or a button without a Tag is ignored.
            if (e != null)
            {
                if (e.Button != null)
                {
                    if (e.Button.Tag != null)
                    {
                        string buttonTag = e.Button.Tag.ToString();
                        // Dispatch uses the button Tag, not its position. ToolsMoveRow and
                        // ToolsDeleteRow are handled, and every other tag falls through with no action.
                        switch (buttonTag)
                        {
                            case "ToolsMoveRow":
                                // A fresh EventArgs is passed; the handler still checks the main
                                // Move Rows item, so a click on this button does nothing while
                                // that item is disabled or hidden.
                                this.menuItemToolsMoveRow_Click(sender,new EventArgs());
                                break;
                            case "ToolsDeleteRow":
                                // Runs the same confirm-and-delete flow as the Delete Row menu
                                // item.
                                this.menuItemToolsDeleteRow_Click(sender,new EventArgs());
                                break;
                            default:
                                break;
                        } //Switch
                    } //End If
                } //End If
            } //End If
        } //End Sub
        #endregion ToolBarButtons_Click

        #region EnableMenuItems
        /// <summary>
        /// Sets every Tools control from the flags, but forces four of them on and always hides the
        /// Columns entry.
        /// </summary>
        public override void EnableMenuItems(bool enableToolsAddCategory, bool enableToolsEditCategory, bool enableToolsDeleteCategory,
            bool enableToolsAddWebsite, bool enableToolsEditWebsite, bool enableToolsDeleteWebsite, bool enableToolsViewCategoryItemWebsites, 
            bool enableToolsViewKeywordWebsites, bool enableToolsDeleteRow, bool enableToolsReorderColorStops, bool enableToolsMoveRow,
            bool enableToolsCustomizeColumns, bool enableToolsHideColumn, bool enableToolsSort, bool enableToolsSystemTablesCategoryItems,
            bool enableToolsSystemTablesRatings, bool enableToolsSystemTablesKeywords, bool enableToolsSystemTablesColumns)
        {
            // These four parameters are overwritten, so Add Category, Add Website and both view
            // entries stay enabled whatever the caller passes.
            enableToolsAddCategory = true;
            enableToolsAddWebsite = true;
            enableToolsViewCategoryItemWebsites = true;
            enableToolsViewKeywordWebsites = true;

            if (this.moduleHandler != null)
            {
                // Each flag is applied to the main item here and to its context twin further down.
                this.moduleHandler.EnableMenuItem(this.menuItemToolsAddCategory, enableToolsAddCategory);
                this.moduleHandler.EnableMenuItem(this.menuItemToolsEditCategory, enableToolsEditCategory);
                this.moduleHandler.EnableMenuItem(this.menuItemToolsDeleteCategory, enableToolsDeleteCategory);

                this.moduleHandler.EnableMenuItem(this.menuItemToolsAddWebsite, enableToolsAddWebsite);
                this.moduleHandler.EnableMenuItem(this.menuItemToolsEditWebsite, enableToolsEditWebsite);
                this.moduleHandler.EnableMenuItem(this.menuItemToolsDeleteWebsite, enableToolsDeleteWebsite);
                this.moduleHandler.EnableMenuItem(this.menuItemToolsViewCategoryItemWebsites, enableToolsViewCategoryItemWebsites);
                this.moduleHandler.EnableMenuItem(this.menuItemToolsViewKeywordWebsites, enableToolsViewKeywordWebsites);

                this.moduleHandler.EnableMenuItem(this.menuItemToolsDeleteRow, enableToolsDeleteRow);
                this.moduleHandler.EnableMenuItem(this.menuItemToolsReorderColorStops, enableToolsReorderColorStops);
                this.moduleHandler.EnableMenuItem(this.menuItemToolsMoveRow, enableToolsMoveRow);
                this.moduleHandler.EnableMenuItem(this.menuItemToolsCustomizeColumns, enableToolsCustomizeColumns);
                this.moduleHandler.EnableMenuItem(this.menuItemToolsHideColumn, enableToolsHideColumn);
                this.moduleHandler.EnableMenuItem(this.menuItemToolsSort, enableToolsSort);
                
                this.moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesCategoryItems, enableToolsSystemTablesCategoryItems);
                this.moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesRatings, enableToolsSystemTablesRatings);
                this.moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesKeywords, enableToolsSystemTablesKeywords);
                this.moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesColumns, enableToolsSystemTablesColumns);

                // The toolbar buttons share the delete-row and move-row flags with their menu
                // items.
                this.moduleHandler.EnableToolbarButton(this.toolBarButtonToolsDeleteRow, enableToolsDeleteRow);
                this.moduleHandler.EnableToolbarButton(this.toolBarButtonToolsMoveRow, enableToolsMoveRow); 

                this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsAddCategory, enableToolsAddCategory);
                this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsEditCategory, enableToolsEditCategory);
                this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsDeleteCategory, enableToolsDeleteCategory);

                this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsAddWebsite, enableToolsAddWebsite);
                this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsEditWebsite, enableToolsEditWebsite);
                this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsDeleteWebsite, enableToolsDeleteWebsite);
                this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsViewCategoryItemWebsites, enableToolsViewCategoryItemWebsites);
                this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsViewKeywordWebsites, enableToolsViewKeywordWebsites);

                this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsDeleteRow, enableToolsDeleteRow);
                // Only the reorder context item is checked for null before the call in this
                // overload.
                if (this.contextMenuItemToolsReorderColorStops != null)
                { this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsReorderColorStops, enableToolsReorderColorStops); } //End If
                this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsMoveRow, enableToolsMoveRow);
                this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsCustomizeColumns, enableToolsCustomizeColumns);
                this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsHideColumn, enableToolsHideColumn);
                this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsSort, enableToolsSort);
                
                // Whatever enableToolsSystemTablesColumns held, the Columns entry ends hidden and
                // disabled.
                if (this.menuItemToolsSystemTablesColumns != null)
                {
                    this.menuItemToolsSystemTablesColumns.Visible = false;
                    enableToolsSystemTablesColumns = false;
                    this.moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesColumns, enableToolsSystemTablesColumns);
                } //End If
            } //End If
        } //End Sub
        /// <summary>
        /// Row, column and System Tables tools only; category and website entries keep their
        /// current state.
        /// </summary>
        public override void EnableMenuItems(bool enableToolsDeleteRow, bool enableToolsReorderColorStops, bool enableToolsMoveRow, 
            bool enableToolsCustomizeColumns, bool enableToolsHideColumn, bool enableToolsSort, bool enableToolsSystemTablesCategoryItems, 
            bool enableToolsSystemTablesRatings, bool enableToolsSystemTablesKeywords , bool enableToolsSystemTablesColumns)
        {
            if (this.moduleHandler != null)
            {
                this.moduleHandler.EnableMenuItem(this.menuItemToolsDeleteRow, enableToolsDeleteRow);
                this.moduleHandler.EnableMenuItem(this.menuItemToolsReorderColorStops, enableToolsReorderColorStops);
                this.moduleHandler.EnableMenuItem(this.menuItemToolsMoveRow, enableToolsMoveRow);
                this.moduleHandler.EnableMenuItem(this.menuItemToolsCustomizeColumns, enableToolsCustomizeColumns);
                this.moduleHandler.EnableMenuItem(this.menuItemToolsHideColumn, enableToolsHideColumn);
                this.moduleHandler.EnableMenuItem(this.menuItemToolsSort, enableToolsSort);
                
                this.moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesCategoryItems, enableToolsSystemTablesCategoryItems);
                this.moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesRatings, enableToolsSystemTablesRatings);
                this.moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesKeywords, enableToolsSystemTablesKeywords);
                this.moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesColumns, enableToolsSystemTablesColumns);
                
                this.moduleHandler.EnableToolbarButton(this.toolBarButtonToolsDeleteRow, enableToolsDeleteRow);
                this.moduleHandler.EnableToolbarButton(this.toolBarButtonToolsMoveRow, enableToolsMoveRow); 

                this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsDeleteRow, enableToolsDeleteRow);
                if (this.contextMenuItemToolsReorderColorStops != null)
                { this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsReorderColorStops, enableToolsReorderColorStops); } //End If
                this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsMoveRow, enableToolsMoveRow);
                this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsCustomizeColumns, enableToolsCustomizeColumns);
                this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsHideColumn, enableToolsHideColumn);
                this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsSort, enableToolsSort);
                
                // As in the longest overload, the Columns entry is hidden and disabled after its
                // flag was applied above.
                if (this.menuItemToolsSystemTablesColumns != null)
                {
                    this.menuItemToolsSystemTablesColumns.Visible = false;
                    enableToolsSystemTablesColumns = false;
                    this.moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesColumns, enableToolsSystemTablesColumns);
                } //End If
            } //End If
        } //End Sub
        /// <summary>
        /// Row and column tools only, on menu, toolbar and context menu; System Tables and category
        /// or website entries are left as they are.
        /// </summary>
        public override void EnableMenuItems(bool enableToolsDeleteRow, bool enableToolsReorderColorStops, bool enableToolsMoveRow, 
            bool enableToolsCustomizeColumns, bool enableToolsHideColumn, bool enableToolsSort)
        {
            if (this.moduleHandler != null)
            {
                this.moduleHandler.EnableMenuItem(this.menuItemToolsDeleteRow, enableToolsDeleteRow);
                this.moduleHandler.EnableMenuItem(this.menuItemToolsReorderColorStops, enableToolsReorderColorStops);
                this.moduleHandler.EnableMenuItem(this.menuItemToolsMoveRow, enableToolsMoveRow);
                this.moduleHandler.EnableMenuItem(this.menuItemToolsCustomizeColumns, enableToolsCustomizeColumns);
                this.moduleHandler.EnableMenuItem(this.menuItemToolsHideColumn, enableToolsHideColumn);
                this.moduleHandler.EnableMenuItem(this.menuItemToolsSort, enableToolsSort);
                
                this.moduleHandler.EnableToolbarButton(this.toolBarButtonToolsDeleteRow, enableToolsDeleteRow);
                this.moduleHandler.EnableToolbarButton(this.toolBarButtonToolsMoveRow, enableToolsMoveRow); 

                this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsDeleteRow, enableToolsDeleteRow);
                this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsReorderColorStops, enableToolsReorderColorStops);
                this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsMoveRow, enableToolsMoveRow);
                this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsCustomizeColumns, enableToolsCustomizeColumns);
                this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsHideColumn, enableToolsHideColumn);
                this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsSort, enableToolsSort);
            } //End If
        } //End Sub
        /// <summary>
        /// Sets the three visible System Tables entries and leaves Columns untouched.
        /// </summary>
        public override void EnableMenuItems(bool enableToolsSystemTablesCategoryItems, bool enableToolsSystemTablesRatings, bool enableToolsSystemTablesKeywords)
        {
            if (this.moduleHandler != null)
            {
                this.moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesCategoryItems, enableToolsSystemTablesCategoryItems);
                this.moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesRatings, enableToolsSystemTablesRatings);
                this.moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesKeywords, enableToolsSystemTablesKeywords);
            } //End If
        } //End Sub
        /// <summary>
        /// Sets three System Tables entries and then hides and disables Columns whatever its flag
        /// says.
        /// </summary>
        public override void EnableMenuItems(bool enableToolsSystemTablesCategoryItems, bool enableToolsSystemTablesRatings, bool enableToolsSystemTablesKeywords, bool enableToolsSystemTablesColumns)
        {
            if (this.moduleHandler != null)
            {
                this.moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesCategoryItems, enableToolsSystemTablesCategoryItems);
                this.moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesRatings, enableToolsSystemTablesRatings);
                this.moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesKeywords, enableToolsSystemTablesKeywords);
                
                if (this.menuItemToolsSystemTablesColumns != null)
                {
                    this.menuItemToolsSystemTablesColumns.Visible = false;
                    enableToolsSystemTablesColumns = false;
                    this.moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesColumns, enableToolsSystemTablesColumns);
                } //End If
            } //End If
        } //End Sub
        /// <summary>
        /// Same forcing of four entries as the longest overload, then System Tables are set by
        /// EnableMenuItems_SystemTables instead of by parameters.
        /// </summary>
        public override void EnableMenuItems(bool enableToolsAddCategory, bool enableToolsEditCategory, bool enableToolsDeleteCategory,
            bool enableToolsAddWebsite, bool enableToolsEditWebsite, bool enableToolsDeleteWebsite, bool enableToolsViewCategoryItemWebsites,
            bool enableToolsViewKeywordWebsites, bool enableToolsDeleteRow, bool enableToolsReorderColorStops, bool enableToolsMoveRow,
            bool enableToolsCustomizeColumns, bool enableToolsHideColumn, bool enableToolsSort)  
        {
            // The four incoming values are replaced with true before any control is set.
            enableToolsAddCategory = true;
            enableToolsAddWebsite = true;
            enableToolsViewCategoryItemWebsites = true;
            enableToolsViewKeywordWebsites = true;

            if (this.moduleHandler != null)
            {
                this.moduleHandler.EnableMenuItem(this.menuItemToolsAddCategory, enableToolsAddCategory);
                this.moduleHandler.EnableMenuItem(this.menuItemToolsEditCategory, enableToolsEditCategory);
                this.moduleHandler.EnableMenuItem(this.menuItemToolsDeleteCategory, enableToolsDeleteCategory);

                this.moduleHandler.EnableMenuItem(this.menuItemToolsAddWebsite, enableToolsAddWebsite);
                this.moduleHandler.EnableMenuItem(this.menuItemToolsEditWebsite, enableToolsEditWebsite);
                this.moduleHandler.EnableMenuItem(this.menuItemToolsDeleteWebsite, enableToolsDeleteWebsite);
                this.moduleHandler.EnableMenuItem(this.menuItemToolsViewCategoryItemWebsites, enableToolsViewCategoryItemWebsites);
                this.moduleHandler.EnableMenuItem(this.menuItemToolsViewKeywordWebsites, enableToolsViewKeywordWebsites);

                this.moduleHandler.EnableMenuItem(this.menuItemToolsDeleteRow, enableToolsDeleteRow);
                this.moduleHandler.EnableMenuItem(this.menuItemToolsReorderColorStops, enableToolsReorderColorStops);
                this.moduleHandler.EnableMenuItem(this.menuItemToolsMoveRow, enableToolsMoveRow);
                this.moduleHandler.EnableMenuItem(this.menuItemToolsCustomizeColumns, enableToolsCustomizeColumns);
                this.moduleHandler.EnableMenuItem(this.menuItemToolsHideColumn, enableToolsHideColumn);
                this.moduleHandler.EnableMenuItem(this.menuItemToolsSort, enableToolsSort);
                
                this.moduleHandler.EnableToolbarButton(this.toolBarButtonToolsDeleteRow, enableToolsDeleteRow);
                this.moduleHandler.EnableToolbarButton(this.toolBarButtonToolsMoveRow, enableToolsMoveRow); 

                this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsAddCategory, enableToolsAddCategory);
                this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsEditCategory, enableToolsEditCategory);
                this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsDeleteCategory, enableToolsDeleteCategory);

                this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsAddWebsite, enableToolsAddWebsite);
                this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsEditWebsite, enableToolsEditWebsite);
                this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsDeleteWebsite, enableToolsDeleteWebsite);
                this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsViewCategoryItemWebsites, enableToolsViewCategoryItemWebsites);
                this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsViewKeywordWebsites, enableToolsViewKeywordWebsites);

                this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsDeleteRow, enableToolsDeleteRow);
                this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsReorderColorStops, enableToolsReorderColorStops);
                this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsMoveRow, enableToolsMoveRow);
                this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsCustomizeColumns, enableToolsCustomizeColumns);
                this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsHideColumn, enableToolsHideColumn);
                this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsSort, enableToolsSort);
            } //End If
            
            // Called even when moduleHandler is null; the overload it reaches checks for a handler
            // itself.
            this.EnableMenuItems_SystemTables();
        } //End Sub
        /// <summary>
        /// Enables Categories, Ratings and Keywords unconditionally and does not touch Columns.
        /// </summary>
        public override void EnableMenuItems_SystemTables()
        {            
            bool enableToolsSystemTablesCategoryItems = true;
            bool enableToolsSystemTablesRatings = true;
            bool enableToolsSystemTablesKeywords = true;

            // Three bools resolve to the three-flag overload, which leaves the Columns entry
            // alone.
            this.EnableMenuItems(enableToolsSystemTablesCategoryItems, enableToolsSystemTablesRatings, enableToolsSystemTablesKeywords);
        } //End Sub        
        #endregion EnableMenuItems

        #region SetCheckedStatus
        /// <summary>
        /// Logic to check a menu item in the mdiParent menubar.  
        /// This menu item should be part of ToolsMenu
        /// </summary>
        /// <param name="menuItemText"></param>
        /// <param name="isChecked"></param>
        public override void SetCheckedStatus(string menuItemText, bool isChecked)
        {
            // Without a handler no search is made and nothing is checked.
            if (this.moduleHandler != null)
            {
                MenuItem tempMenuItem;

                // The handler looks for the item by its text beneath parentMenuItem; when nothing
                // matches, no item's Checked value changes.
                tempMenuItem = this.moduleHandler.FindMenuItem(this.parentMenuItem, menuItemText);

                if (tempMenuItem != null)
                {
                    tempMenuItem.Checked = isChecked;
                } //End If
            } //End If
        } //End Sub
        #endregion SetCheckedStatus

        #region Internal
        /// <summary>
        /// Creates a second handler on first use, holding the MDI parent, status bar and module,
        /// and reuses it for later messages; the message is shown with mdiParent as owner.
        /// </summary>
        private DialogResult msgBox(string message, string caption, MessageBoxButtons messageBoxButtons)
        {
            // Built only once, so later changes to mdiParent or the status bar do not reach this
            // handler.
            if (this.handler == null)
            {
                this.handler = new MenuUtility_Handler(this.mdiParent, this.suiteStatusBar, this.currentModule);
            } //End If

            DialogResult result = handler.MsgBox(this.mdiParent, message, caption, messageBoxButtons);            
            return result;
        } //End Sub
        /// <summary>
        /// Prefers the current chart's grid and falls back to the panel view's grid; returns null
        /// when neither is available.
        /// </summary>
        private IDatagridView getCurrentGrid()
        {
            IDatagridView currentGrid = null;
            
            bool isGridFound = false;
            if (this.openChartsManager != null)
            {
                if (this.openChartsManager.currentChart != null)
                {
                    if (this.openChartsManager.currentChart.currentGrid != null)
                    {
                        isGridFound = true;                        
                    } //End If
                } //End If
            } //End If

            // The chart grid wins whenever one exists, even if the panel also has a grid.
            if (isGridFound == true)
            {
                currentGrid = this.openChartsManager.currentChart.currentGrid;
            }
            else
            {
                if (this.availableWebsitesPanelView != null)
                {
                    currentGrid = this.availableWebsitesPanelView.currentGrid;
                } //End If
            } //End If            

            return currentGrid;
        } //End Sub
        /// <summary>
        /// Repaints the current chart's own MDI parent reference, not this class's mdiParent; with
        /// no chart nothing is refreshed.
        /// </summary>
        private void mdiParentRefresh()
        {
            if (this.openChartsManager != null)
            {
                if (this.openChartsManager.currentChart != null)
                {
                    if (this.openChartsManager.currentChart.mdiParent != null)
                    {
                        this.openChartsManager.currentChart.mdiParent.Refresh();                        
                    } //End If
                } //End If
            } //End If            
        } //End Sub
        /// <summary>
        /// Asks the charts manager's current module, not this class's currentModule, to recompute
        /// enabled states; nothing happens when either is missing.
        /// </summary>
        private void moduleEnableMenuItems()
        {
            if (this.openChartsManager != null)
            {
                if (this.openChartsManager.currentModule != null)
                {
                    this.openChartsManager.currentModule.EnableMenuItems();
                } //End If
            } //End If
        } //End Sub
        /// <summary>
        /// Returns true only when the item exists, is enabled and visible, mdiParent is set, and
        /// mdiParent's Tag text is a number equal to easyWebsitesModuleID; for Tag "12" and an ID
        /// of 12 the click proceeds, while an empty Tag or another number stops it.
        /// </summary>
        private bool isMenuItemAvailable(MenuItem menuItem)
        {
            /*
             * When a form is being used from multiple modules, such as Toolbox or EntryPanel,
             * it calls a process, like FormatChart, and whatever module that was opened/ran possibly
             * utilized those routines and the FormatChart, so even if we close that window, the shared
             * routines will be tied back to the last reference.  That's why we need this function in 
             * every Menu.cs class to check to see if we are on the correct Window before we continue
             * to reference it.
             */
            bool result = false;
            if (menuItem != null)
            {
                // A disabled or hidden main item blocks both its menu and context clicks, since
                // both handlers pass the main item here.
                if (menuItem.Enabled == true && menuItem.Visible == true)
                {
                    if (this.mdiParent != null)
                    {
                        if (this.mdiParent.Tag.ToString() != null)
                        {
                            if (this.mdiParent.Tag.ToString() != "")
                            {
                                // The Tag text has to be an integer, because Convert.ToInt32
                                // throws on other text.
                                if (Convert.ToInt32(this.mdiParent.Tag.ToString()) == easyWebsitesModuleID)
                                {
                                    result = true;
                                } //End If
                            } //End If
                        } //End If
                    } //End If
                } //End If
            } //End If

            return result;
        }
        /// <summary>
        /// Returns the chart index of the first open chart with the given type and ID, or 0 when
        /// there is no charts manager or no match.
        /// </summary>
        private int isOpenChart(int chartTypeID, int id)
        {
            int result = 0;

            if (this.openChartsManager != null)
            {
                // Null entries in openedCharts are skipped; with two matching charts the one
                // listed first wins.
                foreach (IChartView bt in this.openChartsManager.openedCharts)
                {
                    if (bt != null)
                    {
                        if (bt.CurrentChartTypeID == chartTypeID && bt.currentID == id)
                        {
                            // Stops at the first match, so for a website chart with ID 12 at index
                            // 3 the result is 3.
                            result = bt.currentChartIndex;
                            break;
                        } //End If
                    } //End If
                } //End foreach
            } //End If

            return result;
        }
        #endregion        
    } //End Class
} //End Namespace
