/*
 * Builds the Tools menu, a matching context menu and two toolbar buttons for the embroidery-file
 * module, and routes their clicks to the design panel, the open charts and several dialogs. A host
 * constructs a ToolsMenu, at best with the OpenChartsManager, the panel view, the MDI parent and
 * the status bar, and then calls CreateMenuItems. That call builds every control and attaches the
 * click handlers. Only after it do CreateToolBarButtons and CreateContextMenuItems have real
 * controls to collect. Each click handler repaints the MDI parent, checks that the matching
 * main-menu item is available to this module, does its work and then asks the module to recompute
 * enabled states. The EnableMenuItems overloads push those states to the main items, the toolbar
 * buttons and the context items through moduleHandler, with Pro mode deciding Convert and, in
 * several overloads, the system-table items.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Resources;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.IOFunctions;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.ConvertWizard;
using QuanoLix.easySuite.easyModules.Controllers.UndoRedoManager;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.UndoRedoManager;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.CustomizeColumnsView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.SortView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.MoveRowView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.AddEditFormView;
using QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.TreeViewView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.PanelView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.BackupRecoveryView;
using QuanoLix.easySuite.Controllers.MenuUtility.MenuImageLib;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.MenuUtility
{
    #region Class ToolsMenu
    /// <summary>
    /// An instance of Tools Menu
    /// </summary>
    public class ToolsMenu: QuanoLix.easySuite.easyModules.Controllers.MenuUtility.IToolsMenu
    {
        /// <summary>
        /// Name passed as the first argument to errorLogger.LogError, so the errors logged by the
        /// Convert handler carry this source name next to the method signature.
        /// </summary>
        private const string MODULENAME = "ToolsMenu.cs";
        /// <summary>
        /// Created in InitializeComponent on the components container. SetImages runs once, and
        /// SetMenuImage then gives each owner-drawn main and context item its image key, or null
        /// for separators and for items shown without an image.
        /// </summary>
        public MenuImage _moduleMenuImages;

        #region Public data fields
        /// <summary>
        /// Rebuilt by each InitializeHandler call from whatever currentModule holds at that moment.
        /// Every EnableMenuItems overload and SetCheckedStatus change nothing while it is null, and
        /// CreateToolBarButtons skips the toolbar sizing. The Convert handler also uses it to show
        /// the wait cursor.
        /// </summary>
        public MenuUtility_Handler moduleHandler;
        /// <summary>
        /// The two shorter constructors leave it null, and the two longer ones copy it from
        /// openChartsManager. It decides Pro-mode gating and the default window settings, and it is
        /// the target of chart opening, panel reloads and chart closing after deletes.
        /// </summary>
        public easyModule currentModule = null;
        /// <summary>
        /// Supplies the current chart, the list of opened charts and the OpenChart and
        /// SwitchToChart calls. When it is null, the grid, sort, column, Convert and system-table
        /// handlers skip their work and only re-enable the menu items.
        /// </summary>
        public OpenChartsManager openChartsManager = null;
        /// <summary>
        /// Holds the wizard only while its dialog is open. The finally block in
        /// menuItemToolsConvert_Click sets it back to null whether or not ShowDialog threw.
        /// </summary>
        public ConvertWizardForm convertWizardForm;
        /// <summary>
        /// Points at the last Customize Columns dialog. The using block in its handler disposes
        /// that dialog when ShowDialog returns, and the field still refers to the disposed form
        /// afterwards.
        /// </summary>
        public CustomizeColumnsForm customizeColumns = null;
        /// <summary>
        /// Same pattern as customizeColumns: it refers to the last Sort dialog, which its using
        /// block has already disposed once the dialog closes.
        /// </summary>
        public SortForm sortForm;
        /// <summary>
        /// The only form field here that is kept across clicks. menuItemToolsMoveRow_Click reuses
        /// it while it is visible and replaces it when it has been disposed or hidden.
        /// </summary>
        public MoveRowForm moveRow;
        /// <summary>
        /// Set to each Backup/Recover dialog as it opens. Like the Sort and Customize Columns
        /// fields, it refers to a disposed form once the using block ends.
        /// </summary>
        public BackupRecoveryForm backupRecoverForm;
        /// <summary>
        /// Design panel whose tree selection drives Add, Edit and Delete Embroidery File and View
        /// Designs By Category, and whose info panel supplies the category Add, Edit and Delete
        /// buttons. Among the constructors, only the six-argument one sets it.
        /// </summary>
        public AvailableDesignsPanelView availableDesignsPanelView = null;
        /// <summary>
        /// Main Tools menu items, all created in InitializeComponent. Their display order comes
        /// from the menuItems array built in CreateMenuItems, not from the order of these
        /// declarations.
        /// </summary>
        public MenuItem menuItemToolsConvert;
        public MenuItem menuItemToolsSeparator7;
        public MenuItem menuItemToolsAddCategory;
        public MenuItem menuItemToolsEditCategory;
        public MenuItem menuItemToolsDeleteCategory;
        public MenuItem menuItemToolsSeparator1;
        public MenuItem menuItemToolsAddEmbroideryDesign;
        public MenuItem menuItemToolsEditEmbroideryDesign;
        public MenuItem menuItemToolsDeleteEmbroideryDesign;
        public MenuItem menuItemToolsSeparator2;
        public MenuItem menuItemToolsViewCategoryItemDesigns;
        public MenuItem menuItemToolsViewKeywordDesigns;
        public MenuItem menuItemToolsSeparator3;
        public MenuItem menuItemToolsMoveRow;
        public MenuItem menuItemToolsDeleteRow;
        public MenuItem menuItemToolsSeparator4;
        /// <summary>
        /// Shown to the user as Re&amp;order Rows. Its click resets the row IDs of the current
        /// chart's grid.
        /// </summary>
        public MenuItem menuItemToolsReorderColorStops;
        public MenuItem menuItemToolsSeparator5;
        public MenuItem menuItemToolsBackupRecover;
        public MenuItem menuItemToolsSeparator6;
        public MenuItem menuItemToolsCustomizeColumns;
        public MenuItem menuItemToolsHideColumn;
        public MenuItem menuItemToolsSort;
        public MenuItem menuItemToolsSeparator8;
        /// <summary>
        /// Parent of the four System Tables items. InitializeComponent attaches the children with
        /// MenuItems.AddRange, so menuItems lists only this parent.
        /// </summary>
        public MenuItem menuItemToolsSystemTables;
        public MenuItem menuItemToolsSystemTablesCategoryItems;
        public MenuItem menuItemToolsSystemTablesRatings;
        public MenuItem menuItemToolsSystemTablesKeywords;
        /// <summary>
        /// Attached under System Tables, but every EnableMenuItems overload hides and disables it
        /// whenever moduleHandler and this item exist.
        /// </summary>
        public MenuItem menuItemToolsSystemTablesColumns;
        /// <summary>
        /// The Tag strings ToolsDeleteRow and ToolsMoveRow are the keys that toolBar_ButtonClick
        /// switches on. The enabled state of these buttons follows the Delete Row and Move Row
        /// flags of the EnableMenuItems overloads.
        /// </summary>
        public ToolBarButton toolBarButtonToolsDeleteRow;
        public ToolBarButton toolBarButtonToolsMoveRow;
        /// <summary>
        /// Context-menu versions of the main items. They share the main items' click handlers, and
        /// those handlers test the availability of the main item, not of the context item that was
        /// clicked.
        /// </summary>
        public MenuItem contextMenuItemToolsAddCategory;
        public MenuItem contextMenuItemToolsEditCategory;
        public MenuItem contextMenuItemToolsDeleteCategory;
        public MenuItem contextMenuItemToolsSeparator1;
        public MenuItem contextMenuItemToolsAddEmbroideryDesign;
        public MenuItem contextMenuItemToolsEditEmbroideryDesign;
        public MenuItem contextMenuItemToolsDeleteEmbroideryDesign;
        public MenuItem contextMenuItemToolsViewCategoryItemDesigns;
        public MenuItem contextMenuItemToolsViewKeywordDesigns;
        public MenuItem contextMenuItemToolsSeparator2;
        public MenuItem contextMenuItemToolsDeleteRow;
        public MenuItem contextMenuItemToolsSeparator3;
        public MenuItem contextMenuItemToolsReorderColorStops;
        public MenuItem contextMenuItemToolsCustomizeColumns;
        public MenuItem contextMenuItemToolsHideColumn;
        public MenuItem contextMenuItemToolsSort;
        public MenuItem contextMenuItemToolsSeparator4;
        public MenuItem contextMenuItemToolsMoveRow;
        public MenuItem contextMenuItemToolsSeparator5;
        public MenuItem contextMenuItemToolsSeparator6;
        /// <summary>
        /// Receives the exceptions caught while the Convert wizard is built or shown, with their
        /// message and stack trace.
        /// </summary>
        public ErrorLogger errorLogger = new ErrorLogger();
        #endregion //Public data fields

        #region (Constructors)
        /// <summary>
        /// Constructs default ToolsMenu instance
        /// </summary>
        public ToolsMenu()
        {
            // currentModule is still null in this constructor, so the handler gets a null module
            // and SetDefaultWindowSettings leaves the default window fields as they were.
            InitializeHandler();
            SetDefaultWindowSettings();
            // Starting the flag at false lets the first SetClickEvents call attach all click
            // handlers.
            methodsPreviouslyAppended = false;

        }//End constructor
        /// <summary>
        /// Constructs a ToolsMenu
        /// </summary>
        /// <param name="parentMenuItem"></param>
        public ToolsMenu(MenuItem parentMenuItem, ToolBar parenttoolbar)
        {
            // As in the parameterless constructor, the handler is built while currentModule is
            // null, and no window defaults are loaded.
            InitializeHandler();
            SetDefaultWindowSettings();
            // parentMenuItem is the menu that SetCheckedStatus searches, and parentToolBar later
            // receives the ButtonClick subscription and sizing in CreateToolBarButtons.
            this.parentMenuItem = parentMenuItem;
            this.parentToolBar = parenttoolbar;
            methodsPreviouslyAppended = false;

        }//End constructor
        /// <summary>
        /// Constructs a ToolsMenu
        /// </summary>
        /// <param name="parentMenuItem"></param>
        public ToolsMenu(MenuItem parentMenuItem, ToolBar parenttoolbar, OpenChartsManager openchartsmanager)
        {
            // The handler and the window settings are built after currentModule is taken from the
            // manager, so they see the real module.
            this.parentMenuItem = parentMenuItem;
            this.parentToolBar = parenttoolbar;
            this.openChartsManager = openchartsmanager;
            // A null manager leaves currentModule null, which then reaches InitializeHandler and
            // SetDefaultWindowSettings the same way as in the shorter constructors.
            if (this.openChartsManager != null)
            {
                this.currentModule = openChartsManager.currentModule;
            }
            InitializeHandler();
            SetDefaultWindowSettings();
            methodsPreviouslyAppended = false;

        }//End constructor
        /// <summary>
        /// Constructs a ToolsMenu
        /// </summary>
        /// <param name="parentMenuItem"></param>
        public ToolsMenu(MenuItem parentMenuItem, ToolBar parenttoolbar, OpenChartsManager openchartsmanager, AvailableDesignsPanelView availabledesignspanelview, Form mdiparent, QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar)
        {
            // Among these constructors, only this one assigns mdiParent. IsMenuItemAvailable
            // returns false while mdiParent is null, so without it no click handler does its work.
            this.parentMenuItem = parentMenuItem;
            this.parentToolBar = parenttoolbar;
            this.openChartsManager = openchartsmanager;
            if (this.openChartsManager != null)
            {
                this.currentModule = openChartsManager.currentModule;
            }
            // The panel gives the tree selection and the info-panel buttons that the category and
            // design handlers act on.
            this.availableDesignsPanelView = availabledesignspanelview;
            this.mdiParent = mdiparent;
            // suiteStatusBar is used only when msgBox creates its own handler on first use.
            this.suiteStatusBar = suitestatusbar;
            // Like the three-argument constructor, it builds the handler and window defaults after
            // currentModule has been copied from the manager.
            InitializeHandler();
            SetDefaultWindowSettings();
            methodsPreviouslyAppended = false;
        }//End constructor
        #endregion //Constructors
        #region (InitializeComponent)
        /// <summary>
        /// Creates every main item, the four System Tables children, both toolbar buttons and the
        /// context items, then sets their text, image key and owner-draw flag. A Text of "-" makes
        /// WinForms draw a separator, and "&amp;" marks the access key. The only caller is
        /// CreateMenuItems, so CreateToolBarButtons and CreateContextMenuItems collect null fields
        /// until CreateMenuItems has run. Each call replaces all controls with new instances that
        /// carry no handlers until SetClickEvents attaches them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ToolsMenu));
            this.menuItemToolsConvert = new System.Windows.Forms.MenuItem();
            this.menuItemToolsSeparator7 = new System.Windows.Forms.MenuItem();
            this.menuItemToolsAddCategory = new System.Windows.Forms.MenuItem();
            this.menuItemToolsEditCategory = new System.Windows.Forms.MenuItem();
            this.menuItemToolsDeleteCategory = new System.Windows.Forms.MenuItem();
            this.menuItemToolsSeparator1 = new System.Windows.Forms.MenuItem();
            this.menuItemToolsAddEmbroideryDesign = new System.Windows.Forms.MenuItem();
            this.menuItemToolsEditEmbroideryDesign = new System.Windows.Forms.MenuItem();
            this.menuItemToolsDeleteEmbroideryDesign = new System.Windows.Forms.MenuItem();
            this.menuItemToolsSeparator2 = new System.Windows.Forms.MenuItem();
            this.menuItemToolsViewCategoryItemDesigns = new System.Windows.Forms.MenuItem();
            this.menuItemToolsViewKeywordDesigns = new System.Windows.Forms.MenuItem();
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
            this.contextMenuItemToolsAddEmbroideryDesign = new System.Windows.Forms.MenuItem();
            this.contextMenuItemToolsEditEmbroideryDesign = new System.Windows.Forms.MenuItem();
            this.contextMenuItemToolsDeleteEmbroideryDesign = new System.Windows.Forms.MenuItem();
            this.contextMenuItemToolsSeparator2 = new System.Windows.Forms.MenuItem();
            this.contextMenuItemToolsViewCategoryItemDesigns = new System.Windows.Forms.MenuItem();
            this.contextMenuItemToolsViewKeywordDesigns = new System.Windows.Forms.MenuItem();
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
            // menuItemToolsConvert
            // 
            this.menuItemToolsConvert.Index = 0;
            this._moduleMenuImages.SetMenuImage(this.menuItemToolsConvert, "16");
            this.menuItemToolsConvert.OwnerDraw = true;
            this.menuItemToolsConvert.Text = "&Convert...";
            // 
            // menuItemToolsSeparator7
            // 
            this.menuItemToolsSeparator7.Index = 10;
            this._moduleMenuImages.SetMenuImage(this.menuItemToolsSeparator7, null);
            this.menuItemToolsSeparator7.OwnerDraw = true;
            this.menuItemToolsSeparator7.Text = "-";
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
            // menuItemToolsAddEmbroideryDesign
            // 
            this.menuItemToolsAddEmbroideryDesign.Index = 7;
            this._moduleMenuImages.SetMenuImage(this.menuItemToolsAddEmbroideryDesign, "66");
            this.menuItemToolsAddEmbroideryDesign.OwnerDraw = true;
            this.menuItemToolsAddEmbroideryDesign.Text = "&Add Embroidery File";
            // 
            // menuItemToolsEditEmbroideryDesign
            // 
            this.menuItemToolsEditEmbroideryDesign.Index = 7;
            this._moduleMenuImages.SetMenuImage(this.menuItemToolsEditEmbroideryDesign, "67");
            this.menuItemToolsEditEmbroideryDesign.OwnerDraw = true;
            this.menuItemToolsEditEmbroideryDesign.Text = "&Edit Embroidery File";
            // 
            // menuItemToolsDeleteEmbroideryDesign
            // 
            this.menuItemToolsDeleteEmbroideryDesign.Index = 7;
            this._moduleMenuImages.SetMenuImage(this.menuItemToolsDeleteEmbroideryDesign, "15");
            this.menuItemToolsDeleteEmbroideryDesign.OwnerDraw = true;
            this.menuItemToolsDeleteEmbroideryDesign.Text = "&Delete Embroidery File";
            // 
            // menuItemToolsSeparator2
            // 
            this.menuItemToolsSeparator2.Index = 10;
            this._moduleMenuImages.SetMenuImage(this.menuItemToolsSeparator2, null);
            this.menuItemToolsSeparator2.OwnerDraw = true;
            this.menuItemToolsSeparator2.Text = "-";
            // 
            // menuItemToolsViewCategoryItemDesigns
            // 
            this.menuItemToolsViewCategoryItemDesigns.Index = 7;
            this._moduleMenuImages.SetMenuImage(this.menuItemToolsViewCategoryItemDesigns, null);
            this.menuItemToolsViewCategoryItemDesigns.OwnerDraw = true;
            this.menuItemToolsViewCategoryItemDesigns.Text = "&View Designs By Category";
            // 
            // menuItemToolsViewKeywordDesigns
            // 
            this.menuItemToolsViewKeywordDesigns.Index = 8;
            this._moduleMenuImages.SetMenuImage(this.menuItemToolsViewKeywordDesigns, null);            
            this.menuItemToolsViewKeywordDesigns.OwnerDraw = true;
            this.menuItemToolsViewKeywordDesigns.Text = "&View Designs by Keyword";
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
            // contextMenuItemToolsAddEmbroideryDesign
            // 
            this.contextMenuItemToolsAddEmbroideryDesign.Index = 7;
            this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsAddEmbroideryDesign, "66");
            this.contextMenuItemToolsAddEmbroideryDesign.OwnerDraw = true;
            this.contextMenuItemToolsAddEmbroideryDesign.Text = "&Add EmbroideryDesign";
            // 
            // contextMenuItemToolsEditEmbroideryDesign
            // 
            this.contextMenuItemToolsEditEmbroideryDesign.Index = 7;
            this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsEditEmbroideryDesign, "67");
            this.contextMenuItemToolsEditEmbroideryDesign.OwnerDraw = true;
            this.contextMenuItemToolsEditEmbroideryDesign.Text = "&Edit EmbroideryDesign";
            // 
            // contextMenuItemToolsDeleteEmbroideryDesign
            // 
            this.contextMenuItemToolsDeleteEmbroideryDesign.Index = 7;
            this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsDeleteEmbroideryDesign, "15");
            this.contextMenuItemToolsDeleteEmbroideryDesign.OwnerDraw = true;
            this.contextMenuItemToolsDeleteEmbroideryDesign.Text = "&Delete EmbroideryDesign";
            // 
            // contextMenuItemToolsSeparator2
            // 
            this.contextMenuItemToolsSeparator2.Index = 10;
            this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsSeparator2, null);
            this.contextMenuItemToolsSeparator2.OwnerDraw = true;
            this.contextMenuItemToolsSeparator2.Text = "-";
            // 
            // contextMenuItemToolsViewCategoryItemDesigns
            // 
            this.contextMenuItemToolsViewCategoryItemDesigns.Index = 7;
            this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsViewCategoryItemDesigns, null);
            this.contextMenuItemToolsViewCategoryItemDesigns.OwnerDraw = true;
            this.contextMenuItemToolsViewCategoryItemDesigns.Text = "&View Embroidery Designs By Category";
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
        #endregion //InitializeComponent
        #region (InitializeHandler)
        /// <summary> 
        /// Instantiate the menuhandler
        /// </summary>
        public override void InitializeHandler()
        {
            // A new handler is created on every call, built from currentModule as it is at that
            // moment. A module assigned later reaches a handler only if this method runs again.
            moduleHandler = new MenuUtility_Handler(currentModule);

        }//End InitializeHandler
        #endregion //InitializeHandler
        #region (SetDefaultWindowSettings)
        /// <summary>
        /// Sets the default chart settings
        /// </summary>
        public override void SetDefaultWindowSettings()
        {
            // With no module, or a module without preferences, the three default window fields
            // keep whatever values they already had.
            if (currentModule != null)
            {
                if (currentModule.modulePreference != null)
                {
                    // These three values are what Add Embroidery File and the System Tables items
                    // pass to OpenChart as the new chart's location, size and window state.
                    defaultWindowLocation = currentModule.modulePreference.NewChart_Window_Location;
                    defaultWindowSize = currentModule.modulePreference.NewChart_Window_Size;
                    defaultWindowState = currentModule.modulePreference.NewChart_Window_WindowState;
                }
            }

        }//End SetDefaultWindowSettings
        #endregion //SetDefaultWindowSettings
        #region (CreateMenuItems)
        /// <summary>
        /// Creates the menu items for the the MenuItem_Utilities
        /// </summary>
        public override void CreateMenuItems()
        {
            // Builds the controls first, because both the array below and SetClickEvents read the
            // fields that InitializeComponent fills.
            InitializeComponent();
            // The order of this array is the order in which the items are handed on as menuItems.
            // System Tables is listed once and carries its four children with it.
            menuItems = new MenuItem[] {
                                         this.menuItemToolsConvert, 
                                         this.menuItemToolsSeparator7,
                                         this.menuItemToolsAddCategory, 
                                         this.menuItemToolsEditCategory, 
                                         this.menuItemToolsDeleteCategory, 
                                         this.menuItemToolsSeparator1, 
                                         this.menuItemToolsAddEmbroideryDesign, 
                                         this.menuItemToolsEditEmbroideryDesign, 
                                         this.menuItemToolsDeleteEmbroideryDesign, 
                                         this.menuItemToolsSeparator2, 
                                         this.menuItemToolsViewCategoryItemDesigns,
                                         this.menuItemToolsViewKeywordDesigns,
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
                                         this.menuItemToolsSystemTables,
            };

            // Attaches the handlers right after the controls exist, so the context items already
            // have their handlers before CreateContextMenuItems collects them.
            SetClickEvents();

        }//End CreateMenuItems
        #endregion //CreateMenuItems
        #region (CreateToolBarButtons)
        /// <summary>
        /// Creates the toolbar buttons for the suite's menu utility
        /// </summary>
        public override void CreateToolBarButtons()
        {
            // numberOfButtons must match the two entries of toolBarButtons. Both values go to
            // SetToolBarSize together with the parent toolbar.
            int numberOfButtons, defaultIndex;

            // Reads the buttons that InitializeComponent created. Before CreateMenuItems has run,
            // both entries are null.
            toolBarButtons = new ToolBarButton[] {
                                                   toolBarButtonToolsDeleteRow,
                                                   toolBarButtonToolsMoveRow,
            };

            //Set the size of the buttons
            numberOfButtons = 2;
            defaultIndex = 0;
            if (moduleHandler != null)
            {
                // Sizing is skipped when no handler exists, but the click subscription below still
                // happens.
                moduleHandler.SetToolBarSize(numberOfButtons, defaultIndex, parentToolBar);
            }

            //Associate the button_clicks to the toolbarbuttons
            if (parentToolBar != null)
            {
                // Subscribes to the shared parent toolbar, so toolBar_ButtonClick also receives
                // clicks on buttons of other menus and filters them by Tag. Each call adds another
                // subscription, and two calls would dispatch each click twice.
                parentToolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
            }
        }//End CreateToolBarButtons
        #endregion //CreateToolBarButtons
        #region (CreateContextMenuItems)
        /// <summary>
        /// Creates the context menu items
        /// </summary>
        public override void CreateContextMenuItems()
        {
            // Collects the context items built in InitializeComponent in their menu order. Like
            // CreateToolBarButtons, it gathers nulls if CreateMenuItems has not run first.
            this.contextMenuItems = new System.Windows.Forms.MenuItem[] {
                                        this.contextMenuItemToolsAddCategory,
                                        this.contextMenuItemToolsEditCategory,
                                        this.contextMenuItemToolsDeleteCategory,
                                        this.contextMenuItemToolsSeparator1,
                                        this.contextMenuItemToolsAddEmbroideryDesign,
                                        this.contextMenuItemToolsEditEmbroideryDesign,
                                        this.contextMenuItemToolsDeleteEmbroideryDesign,
                                        this.contextMenuItemToolsSeparator2,
                                        this.contextMenuItemToolsViewCategoryItemDesigns,
                                        this.contextMenuItemToolsSeparator3,
                                        this.contextMenuItemToolsDeleteRow,
                                        this.contextMenuItemToolsSeparator4,
                                        this.contextMenuItemToolsReorderColorStops,
                                        this.contextMenuItemToolsSeparator5,
                                        this.contextMenuItemToolsMoveRow,
                                        this.contextMenuItemToolsSeparator6,
                                        this.contextMenuItemToolsCustomizeColumns,
                                        this.contextMenuItemToolsHideColumn,
                                        this.contextMenuItemToolsSort,
            };

        }//End CreateContextMenuItems
        #endregion //CreateContextMenuItems
        #region (SetClickEvents)        
        /// <summary>
        /// Sets the click event handlers for the following controls: 
        /// (Main Menu)
        ///     menuItemToolsAddCategory
        ///     menuItemToolsEditCategory
        ///     menuItemToolsDeleteCategory
        ///     menuItemToolsAddEmbroideryDesign
        ///     menuItemToolsEditEmbroideryDesign
        ///     menuItemToolsDeleteEmbroideryDesign
        ///     menuItemToolsViewCategoryItemDesigns
        ///     menuItemToolsViewKeywordDesigns
        ///     menuItemToolsDeleteRow
        ///     menuItemToolsReordercColorStops
        ///     menuItemToolsConvert
        ///     menuItemToolsBackupRecover
        ///     menuItemToolsSystemTablesCategoryItems
        ///     menuItemToolsSystemTablesRatings
        ///     menuItemToolsSystemTablesKeywords
        ///     menuItemToolsSystemTablesColumns
        /// (Context Menu)
        ///     contextMenuItemToolsAddCategory
        ///     contextMenuItemToolsEditCategory
        ///     contextMenuItemToolsDeleteCategory
        ///     contextMenuItemToolsAddEmbroideryDesign
        ///     contextMenuItemToolsEditEmbroideryDesign
        ///     contextMenuItemToolsDeleteEmbroideryDesign
        ///     contextMenuItemToolsViewCategoryItemDesigns
        ///     contextMenuItemToolsViewKeywordDesigns
        ///     contextMenuItemToolsDeleteRow
        ///     contextMenuItemToolsReorderColorStops
        /// </summary>
        public override void SetClickEvents()
        {
            // Every block below uses +=, so attaching a second time would run each handler twice
            // per click. This class only ever sets the flag to false, in its constructors.
            if (!methodsPreviouslyAppended)
            {
                //Main Menu
                if (menuItemToolsConvert != null)
                {
                    // Each subscription is skipped when its item is null.
                    menuItemToolsConvert.Click += new System.EventHandler(this.menuItemToolsConvert_Click);
                }
                if (menuItemToolsAddCategory != null)
                {
                    menuItemToolsAddCategory.Click += new System.EventHandler(this.menuItemToolsAddCategory_Click);
                }
                if (menuItemToolsEditCategory != null)
                {
                    menuItemToolsEditCategory.Click += new System.EventHandler(this.menuItemToolsEditCategory_Click);
                }
                if (menuItemToolsDeleteCategory != null)
                {
                    menuItemToolsDeleteCategory.Click += new System.EventHandler(this.menuItemToolsDeleteCategory_Click);
                }
                if (menuItemToolsAddEmbroideryDesign != null)
                {
                    menuItemToolsAddEmbroideryDesign.Click += new System.EventHandler(this.menuItemToolsAddEmbroideryDesign_Click);
                }
                if (menuItemToolsEditEmbroideryDesign != null)
                {
                    menuItemToolsEditEmbroideryDesign.Click += new System.EventHandler(this.menuItemToolsEditEmbroideryDesign_Click);
                }
                if (menuItemToolsDeleteEmbroideryDesign != null)
                {
                    menuItemToolsDeleteEmbroideryDesign.Click += new System.EventHandler(this.menuItemToolsDeleteEmbroideryDesign_Click);
                }                
                if (menuItemToolsViewCategoryItemDesigns != null)
                {
                    menuItemToolsViewCategoryItemDesigns.Click += new System.EventHandler(this.menuItemToolsViewCategoryItemDesigns_Click);
                }
                if (menuItemToolsViewKeywordDesigns != null)
                {
                    menuItemToolsViewKeywordDesigns.Click += new System.EventHandler(this.menuItemToolsViewKeywordDesigns_Click);
                }
                if (menuItemToolsDeleteRow != null)
                {
                    menuItemToolsDeleteRow.Click += new System.EventHandler(this.menuItemToolsDeleteRow_Click);
                }
                if (menuItemToolsReorderColorStops != null)
                {
                    menuItemToolsReorderColorStops.Click += new System.EventHandler(this.menuItemToolsReorderColorStops_Click);
                }
                if (menuItemToolsMoveRow != null)
                {
                    menuItemToolsMoveRow.Click += new System.EventHandler(this.menuItemToolsMoveRow_Click);
                }
                if (menuItemToolsCustomizeColumns != null)
                {
                    menuItemToolsCustomizeColumns.Click += new System.EventHandler(this.menuItemToolsCustomizeColumns_Click);
                }
                if (menuItemToolsHideColumn != null)
                {
                    menuItemToolsHideColumn.Click += new System.EventHandler(this.menuItemToolsHideColumn_Click);
                }
                if (menuItemToolsSort != null)
                {
                    menuItemToolsSort.Click += new System.EventHandler(this.menuItemToolsSort_Click);
                }                
                if (menuItemToolsBackupRecover != null)
                {
                    menuItemToolsBackupRecover.Click += new System.EventHandler(this.menuItemToolsBackupRecover_Click);
                }
                if (menuItemToolsSystemTablesCategoryItems != null)
                {
                    // The four System Tables children get their own handlers, and the parent
                    // System Tables item gets no Click handler here.
                    menuItemToolsSystemTablesCategoryItems.Click += new System.EventHandler(this.menuItemToolsSystemTablesCategoryItems_Click);
                }
                if (menuItemToolsSystemTablesRatings != null)
                {
                    menuItemToolsSystemTablesRatings.Click += new System.EventHandler(this.menuItemToolsSystemTablesRatings_Click);
                }
                if (menuItemToolsSystemTablesKeywords != null)
                {
                    menuItemToolsSystemTablesKeywords.Click += new System.EventHandler(this.menuItemToolsSystemTablesKeywords_Click);
                }
                if (menuItemToolsSystemTablesColumns != null)
                {
                    menuItemToolsSystemTablesColumns.Click += new System.EventHandler(this.menuItemToolsSystemTablesColumns_Click);
                }
                
                //Context Menu
                if (contextMenuItemToolsAddCategory != null)
                {
                    // The context items reuse the main-menu handlers, so both menus run the same
                    // code, including the availability check on the main-menu item.
                    contextMenuItemToolsAddCategory.Click += new System.EventHandler(this.menuItemToolsAddCategory_Click);
                }
                if (contextMenuItemToolsEditCategory != null)
                {
                    contextMenuItemToolsEditCategory.Click += new System.EventHandler(this.menuItemToolsEditCategory_Click);
                }
                if (contextMenuItemToolsDeleteCategory != null)
                {
                    contextMenuItemToolsDeleteCategory.Click += new System.EventHandler(this.menuItemToolsDeleteCategory_Click);
                }
                if (contextMenuItemToolsAddEmbroideryDesign != null)
                {
                    contextMenuItemToolsAddEmbroideryDesign.Click += new System.EventHandler(this.menuItemToolsAddEmbroideryDesign_Click);
                }
                if (contextMenuItemToolsEditEmbroideryDesign != null)
                {
                    contextMenuItemToolsEditEmbroideryDesign.Click += new System.EventHandler(this.menuItemToolsEditEmbroideryDesign_Click);
                }
                if (contextMenuItemToolsDeleteEmbroideryDesign != null)
                {
                    contextMenuItemToolsDeleteEmbroideryDesign.Click += new System.EventHandler(this.menuItemToolsDeleteEmbroideryDesign_Click);
                }
                
                if (contextMenuItemToolsViewCategoryItemDesigns != null)
                {
                    contextMenuItemToolsViewCategoryItemDesigns.Click += new System.EventHandler(this.menuItemToolsViewCategoryItemDesigns_Click);
                }
                if (contextMenuItemToolsViewKeywordDesigns != null)
                {
                    contextMenuItemToolsViewKeywordDesigns.Click += new System.EventHandler(this.menuItemToolsViewKeywordDesigns_Click);
                }
                if (contextMenuItemToolsDeleteRow != null)
                {
                    contextMenuItemToolsDeleteRow.Click += new System.EventHandler(this.menuItemToolsDeleteRow_Click);
                }
                if (contextMenuItemToolsReorderColorStops != null)
                {
                    contextMenuItemToolsReorderColorStops.Click += new System.EventHandler(this.menuItemToolsReorderColorStops_Click);
                }
                // Move Rows from the context menu also goes through menuItemToolsMoveRow_Click, so
                // it shares the single kept MoveRowForm with the main menu and the toolbar button.
                if (contextMenuItemToolsMoveRow != null)
                {
                    contextMenuItemToolsMoveRow.Click += new System.EventHandler(this.menuItemToolsMoveRow_Click);
                }
                if (contextMenuItemToolsCustomizeColumns != null)
                {
                    contextMenuItemToolsCustomizeColumns.Click += new System.EventHandler(this.menuItemToolsCustomizeColumns_Click);
                }
                if (contextMenuItemToolsHideColumn != null)
                {
                    contextMenuItemToolsHideColumn.Click += new System.EventHandler(this.menuItemToolsHideColumn_Click);
                }
                if (contextMenuItemToolsSort != null)
                {
                    contextMenuItemToolsSort.Click += new System.EventHandler(this.menuItemToolsSort_Click);
                }
            }

        }//End SetClickEvents
        #endregion //SetClickEvents

        #region Event Handlers For dynamically created components
        /// <summary>
        /// Handles the Convert MenuItem click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemToolsConvert_Click(object sender, System.EventArgs e)
        {
            // The current chart's MDI parent is repainted before anything else. Every click
            // handler below starts the same way, through mdiParentRefresh.
            mdiParentRefresh();
            DialogResult dlgResult;
            Exception exc;

            // The whole action, including the final re-enable step, is skipped when the Convert
            // item is disabled or hidden, or when the MDI parent does not belong to this module.
            if (IsMenuItemAvailable(this.menuItemToolsConvert) == true)
            {
                if (this.openChartsManager != null)
                {
                    try
                    {
                        if (this.moduleHandler != null)
                        {
                            // Shows a wait cursor with a status text while the wizard is built.
                            this.moduleHandler.setCursor(Cursors.WaitCursor, "Opening Convert Wizard ...");
                        }
                        // A null currentModule throws here and lands in the outer catch. The
                        // wizard is then never shown and the error is logged.
                        this.convertWizardForm = new ConvertWizardForm(this.currentModule.currentModuleID, this.mdiParent, this.currentModule);
                    dlgResult = DialogResult.None;
                    try
                    {
                        // Modal: the handler waits here until the wizard closes.
                        dlgResult = this.convertWizardForm.ShowDialog();
                    }catch(Exception ex1)
                    {
                        exc = (Exception)ex1;
                        // A failure while the wizard is open is logged under this method's
                        // signature, and the outer try then ends normally.
                        errorLogger.LogError( MODULENAME,"menuItemToolsConvert_Click(object sender, System.EventArgs e)",exc.Message,exc.StackTrace,exc);
                    }
                    finally
                    {
                        // Runs whether or not ShowDialog threw, so no reference to the finished
                        // wizard is kept.
                        this.convertWizardForm = null;
                    }
                    }catch(Exception ex2)
                    {
                        exc = (Exception)ex2;
                        errorLogger.LogError( MODULENAME,"menuItemToolsConvert_Click(object sender, System.EventArgs e)",exc.Message,exc.StackTrace,exc);
                    } 
	            }
                // Runs whenever the item was available, even if openChartsManager was null, so
                // enabled states are refreshed after the wizard closes.
                this.moduleEnableMenuItems();
            }//End if IsMenuItemAvailable(this.menuItemToolsConvert)

        }//End menuItemToolsConvert_Click(object sender, System.EventArgs e)
        /// <summary>
        /// Handles the Add Category mouse down event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemToolsAddCategory_Click(object sender, System.EventArgs e)
        {
            this.mdiParentRefresh();

            // Delegates to the Add button handler of the panel's current info view and passes on
            // the menu's sender and args, so the menu command and the panel button share one path.
            // With no panel or no info view, nothing is added.
            if (IsMenuItemAvailable(this.menuItemToolsAddCategory) == true)
            {
                if (this.availableDesignsPanelView != null)
                {
                    if (this.availableDesignsPanelView.currentInfoPanelView != null)
                    {
                        this.availableDesignsPanelView.currentInfoPanelView.buttonAdd_Click(sender, e);

                    }
                }
                // Recomputes enabled states, since adding a category changes what the panel holds.
                this.moduleEnableMenuItems();
            }//End if IsMenuItemAvailable(this.menuItemToolsAddCategory) == true           
        }//End menuItemToolsAddCategory_Click(object sender, System.EventArgs e)
        /// <summary>
        /// Handles the Edit Category mouse down event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemToolsEditCategory_Click(object sender, System.EventArgs e)
        {
            mdiParentRefresh();

            // Same delegation as Add Category, to the info view's Edit button handler.
            if (IsMenuItemAvailable(this.menuItemToolsEditCategory) == true)
            {
                if (this.availableDesignsPanelView != null)
                {
                    if (this.availableDesignsPanelView.currentInfoPanelView != null)
                    {
                        availableDesignsPanelView.currentInfoPanelView.buttonEdit_Click(sender, e);

                    }
                }
                this.moduleEnableMenuItems();
            }//End if IsMenuItemAvailable(this.menuItemToolsEditCategory) == true
            
        }//End menuItemToolsEditCategory_Click(object sender, System.EventArgs e)
        /// <summary>
        /// Handles the Delete Category mouse down event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemToolsDeleteCategory_Click(object sender, System.EventArgs e)
        {
            mdiParentRefresh();
            // Same delegation, to the info view's Delete button handler. This handler asks no
            // confirmation itself.
            if (IsMenuItemAvailable(this.menuItemToolsDeleteCategory) == true)
            {
                if (this.availableDesignsPanelView != null)
                {
                    if (this.availableDesignsPanelView.currentInfoPanelView != null)
                    {
                        availableDesignsPanelView.currentInfoPanelView.buttonDelete_Click(sender, e);
                    }
                }
                this.moduleEnableMenuItems();
            }//End  if IsMenuItemAvailable(this.menuItemToolsDeleteCategory) == true
            
        }//End menuItemToolsDeleteCategory_Click(object sender, System.EventArgs e)
        /// <summary>
        /// Handles the Add Design mouse down event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemToolsAddEmbroideryDesign_Click(object sender, System.EventArgs e)
        {
            mdiParentRefresh();
            if (IsMenuItemAvailable(this.menuItemToolsAddEmbroideryDesign) == true)
            {
                if (this.openChartsManager != null)
                {
                    // Parsing the enum member's own name gives the same number as casting
                    // EmbroideryDesignChart to int. The chart type is passed on as that int.
                    int chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.EmbroideryDesignChart.ToString());
                    // 0 means no category. It stays 0 unless the selected tree node holds a
                    // CategoryItem row.
                    int categoryItemID = 0;

                    // The instance is created only to read the name of the category ID column.
                    CategoryItems categoryItems = new CategoryItems();
                    if (this.availableDesignsPanelView != null)
                    {
                        if (this.availableDesignsPanelView.currentTreeViewView != null)
                        {
                            TreeNode treeNode;

                            // The selected node's Tag is read as a DataRow, and that row's table
                            // name tells a category node apart from a design node.
                            treeNode = this.availableDesignsPanelView.currentTreeViewView.GetCurrentTreeNode();
                            if (treeNode != null)
                            {
                                DataRow row;
                                string tableName;

                                row = (DataRow)treeNode.Tag;
                                if (row != null)
                                {
                                    tableName = row.Table.TableName;
                                    // ToUpper makes the comparison ignore case, so a table named
                                    // CategoryItem matches.
                                    if (tableName.ToUpper() == "CATEGORYITEM")
                                    {
                                        // Going through ToString lets the ID column hold any value
                                        // whose text is an integer.
                                        categoryItemID = System.Convert.ToInt32(row[categoryItems.FIELD_CATEGORYITEMID].ToString());
                                    }
                                }
                            }

                            // Reached only when both the panel and its tree view exist. Otherwise
                            // the click opens nothing.
                            if (this.openChartsManager != null)
                            {
                                // Example: a selected category node with ID 12 opens a new design
                                // chart with 12 passed through. A design node, or no selection,
                                // keeps 0 and takes the overload without a category.
                                if (categoryItemID == 0)
                                {
                                    this.openChartsManager.OpenChart(chartTypeID, "", this.defaultWindowLocation, this.defaultWindowSize, this.defaultWindowState);
                                }
                                else
                                {
                                    this.openChartsManager.OpenChart(chartTypeID, "", categoryItemID, this.defaultWindowLocation, this.defaultWindowSize, this.defaultWindowState);
                                }
                            }
                        }
                    }
                }
                this.moduleEnableMenuItems();
            }
        }//End menuItemToolsAddEmbroideryDesign_Click(object sender, System.EventArgs e)
        /// <summary>
        /// Handles the Edit Design mouse down event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemToolsEditEmbroideryDesign_Click(object sender, System.EventArgs e)
        {
            mdiParentRefresh();
            if (IsMenuItemAvailable(this.menuItemToolsEditEmbroideryDesign) == true)
            {
                if (this.availableDesignsPanelView != null)
                {
                    if (this.availableDesignsPanelView.currentTreeViewView != null)
                    {
                        // Only a node whose row comes from the Design table goes on. Category
                        // nodes and an empty selection do nothing except the final re-enable.
                        if (this.availableDesignsPanelView.currentTreeViewView.CurrentTreeNode != null)
                        {
                            DataRow row = (DataRow)this.availableDesignsPanelView.currentTreeViewView.CurrentTreeNode.Tag;
                            if (row != null)
                            {
                                if (row.Table != null)
                                {
                                    if (row.Table.TableName.ToUpper() == "DESIGN")
                                    {
                                        Designs designs = new Designs();

                                        int chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.EmbroideryDesignChart.ToString());
                                        // Design ID from the selected row, used both for the
                                        // open-chart lookup and for opening.
                                        int designID = System.Convert.ToInt32(row[designs.FIELD_DESIGNID].ToString());

                                        //if the chart is opened, then bring it to front instead of opening another one
                                        int openChartIndex = this.isOpenChart(chartTypeID, designID);
                                        // Example: design 42 already open with chart index 3 is
                                        // brought forward by SwitchToChart(3) rather than opened
                                        // again. A result of 0 from isOpenChart is read as not
                                        // open and takes the else branch.
                                        if (openChartIndex != 0)
                                        {
                                            if (this.openChartsManager != null)
                                            {
                                                this.openChartsManager.SwitchToChart(openChartIndex);
                                            }
                                        }
                                        else
                                        {
                                            if (this.availableDesignsPanelView != null)
                                            {
                                                if (this.availableDesignsPanelView.currentModule != null)
                                                {
                                                    // Opens through the panel's module rather than
                                                    // through openChartsManager, and reads the design ID
                                                    // from the row again.
                                                    this.availableDesignsPanelView.currentModule.OpenChart(chartTypeID, System.Convert.ToInt32(row[designs.FIELD_DESIGNID].ToString()));
                                                }
                                            }
                                        }
                                        // The Designs instance served only for the column names.
                                        designs = null;
                                    }
                                }
                            }
                        }
                    }
                }

                this.moduleEnableMenuItems();
            }
        }//End menuItemToolsEditEmbroideryDesign_Click(object sender, System.EventArgs e)
        /// <summary>
        /// Handles the Delete Design mouse down event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemToolsDeleteEmbroideryDesign_Click(object sender, System.EventArgs e)
        {
            mdiParentRefresh();
            if (IsMenuItemAvailable(this.menuItemToolsDeleteEmbroideryDesign) == true)
            {
                // Both keep their initial values unless the tree branch finds a Design row.
                int embroideryDesignID = 0;
                string embroideryDesignName = "";
                // Decides which selection is deleted: the selected link of a View Designs By
                // Category chart in front when the click did not come from the panel, else the
                // design selected in the tree.
                if (currentModule.IsPanelOptionsClick() == true || this.openChartsManager == null || this.openChartsManager.currentChart == null || this.openChartsManager.currentChart.CurrentChartType != IChartView.ChartTypes.CategoryItemDesignsChart)
                {
                    if (this.availableDesignsPanelView != null)
                    {
                        if (this.availableDesignsPanelView.currentTreeViewView != null)
                        {
                            if (this.availableDesignsPanelView.currentTreeViewView.CurrentTreeNode != null)
                            {
                                DataRow row = (DataRow)this.availableDesignsPanelView.currentTreeViewView.CurrentTreeNode.Tag;
                                if (row != null)
                                {
                                    if (row.Table != null)
                                    {
                                        // Only Design rows are deleted. The ID and the name shown
                                        // in the prompt come from the same row.
                                        if (row.Table.TableName.ToUpper() == "DESIGN")
                                        {
                                            Designs designs = new Designs();

                                            embroideryDesignID = System.Convert.ToInt32(row[designs.FIELD_DESIGNID].ToString());
                                            embroideryDesignName = row[designs.FIELD_DESIGNNAME].ToString();
                                            // DeleteEmbroideryDesign does the prompt, the delete,
                                            // the panel reload and the chart closing itself.
                                            this.DeleteEmbroideryDesign(embroideryDesignID, embroideryDesignName);
                                            designs = null;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else //a View Designs By Category chart in front, then delete it in the chart
                {
                    if (this.openChartsManager != null)
                    {
                        if (this.openChartsManager.currentChart != null)
                        {
                            if (this.openChartsManager.currentChart.CurrentChartType == IChartView.ChartTypes.CategoryItemDesignsChart)
                            {
                                int parentID = 0;
                                if (this.openChartsManager.currentChart.currentLinksView != null)
                                {
                                    // parentID is the category that the links view currently
                                    // shows. It is passed on as the category of the link to
                                    // remove, and it is 0 when there is no links view.
                                    parentID = this.openChartsManager.currentChart.currentLinksView.CurrentParentID;
                                }
                                int moduleItemID = 0;
                                if (this.openChartsManager.currentChart.currentLinksView != null)
                                {
                                    if (this.openChartsManager.currentChart.currentLinksView.CurrentSelectedLinkPanel != null)
                                    {
                                        // The selected link panel's Tag holds the design's ID. An
                                        // unboxing cast to int succeeds only when the Tag holds
                                        // exactly a boxed int.
                                        moduleItemID = (int)this.openChartsManager.currentChart.currentLinksView.CurrentSelectedLinkPanel.Tag;
                                    }
                                }
                                // True only when the user confirmed. On No, neither the links view
                                // nor the charts are touched.
                                bool result = this.DeleteModuleItemCategoryItem(parentID, moduleItemID);
                                if (result == true)
                                {
                                    // Reloads the links view so the removed design disappears from
                                    // the open chart.
                                    this.openChartsManager.currentChart.currentLinksView.Reload(true);
                                    this.currentModule.CloseDeletedCharts(embroideryDesignID);
                                }
                            }
                        }
                    }
                }
                this.moduleEnableMenuItems();
            }
        }//End menuItemToolsDeleteEmbroideryDesign_Click(object sender, System.EventArgs e)
        /// <summary>
        /// Deletes the embroideryDesign
        /// </summary>
        /// <param name="embroideryDesignID"></param>
        /// <param name="embroideryDesignName"></param>
        /// <returns></returns>
        private bool DeleteEmbroideryDesign(int embroideryDesignID, string embroideryDesignName)
        {
            // Stays false unless the user answers Yes, so callers learn whether anything was
            // deleted.
            bool result = false;

            Designs designs = new Designs();

            CommonFormFunctions functionsForms = new CommonFormFunctions();
            // Example: a design named Rose produces "Are you sure you want to delete the Rose
            // embroideryDesign?".
            string msg = "Are you sure you want to delete the " + embroideryDesignName + " embroideryDesign?";
            string title = "Confirm Delete";
            DialogResult dlgResult = functionsForms.MsgBox(null, msg, title, MessageBoxButtons.YesNo);

            // Any answer other than Yes returns false and leaves the data untouched.
            if (dlgResult == DialogResult.Yes)
            {                
                // Load, Remove and Save run in this order on one Designs instance, and the table
                // returned by Load is the one handed to Save after Remove.
                DataTable tempDetailTable = designs.Load(embroideryDesignID);

                designs.Remove(embroideryDesignID);
                designs.Save(tempDetailTable);

                // With no module, the panel reload and chart closing are skipped, although the
                // delete has already been saved.
                if (this.currentModule != null)
                {
                    // The panel is reloaded first so the tree no longer lists the design, then the
                    // design ID is handed to CloseDeletedCharts.
                    this.currentModule.ReloadAvailablePanel();
                    this.currentModule.CloseDeletedCharts(embroideryDesignID);
                }
                designs = null;
                result = true;
            }
            return result;
        }//End DeleteEmbroideryDesign(int embroideryDesignID, string embroideryDesignName)
        /// <summary>
        /// Deletes the Design
        /// </summary>
        /// <param name="categoryItemID"></param>
        /// <param name="moduleItemID"></param>
        /// <returns></returns>
        private bool DeleteModuleItemCategoryItem(int categoryItemID, int moduleItemID)
        {
            // Stays false unless the user confirms. The delete branch of the click handler uses it
            // to decide whether to reload the links view.
            bool result = false;

            Designs designs = new Designs();
            ModuleItemCategoryItems moduleItemCategoryItems = new ModuleItemCategoryItems();
            CommonFormFunctions formFunctions = new CommonFormFunctions();
            CommonFormatFunctions formatFunctions = new CommonFormatFunctions();
            
            string embroideryNameStr = "";
            // The design is looked up only to name it in the prompt. When Find returns null, the
            // name stays empty and the prompt is still shown.
            DataRow embroideryDesignRow = designs.Find(moduleItemID);
            if (embroideryDesignRow != null)
            {
                embroideryNameStr = formatFunctions.FormatStringForDisplay(embroideryDesignRow[designs.FIELD_DESIGNNAME].ToString());
            }
            
            string msg = "Are you sure you want to delete the " + embroideryNameStr + " embroideryDesign?";
            string title = "Confirm Delete";
            DialogResult dlgResult = formFunctions.MsgBox(null, msg, title, MessageBoxButtons.YesNo);
            if (dlgResult == DialogResult.Yes)
            {
                // Reads currentModule without a null check, ahead of the null check below. The
                // design's links are read first, with the user's, as the design's form reads them.
                moduleItemCategoryItems.LoadByModuleItem(currentModule.currentModuleID, moduleItemID);
                // Removes, from the loaded table, the link identified by module, design and
                // category. Save then writes that currentDataTable with null as its second
                // argument.
                moduleItemCategoryItems.Remove(currentModule.currentModuleID, moduleItemID, categoryItemID);
                moduleItemCategoryItems.Save(moduleItemCategoryItems.currentDataTable, null);
                // Panel reload and chart closing follow only when a module is set, and
                // CloseDeletedCharts receives the design ID.
                if (this.currentModule != null)
                {
                    this.currentModule.ReloadAvailablePanel();
                    this.currentModule.CloseDeletedCharts(moduleItemID);
                }
                formatFunctions = null;
                formFunctions= null;
                moduleItemCategoryItems = null;
                designs = null;
                // True only after a confirmed removal and save.
                result = true;
            }
            return result;
        }//End DeleteModuleItemCategoryItem(int categoryItemID, int moduleItemID)
        /// <summary>
        /// Handles the View Design Categories mouse down event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemToolsViewCategoryItemDesigns_Click(object sender, System.EventArgs e)
        {
            mdiParentRefresh();
            if (IsMenuItemAvailable(this.menuItemToolsViewCategoryItemDesigns) == true)
            {
                int categoryItemID = 0;
                // Chart type as an int, obtained the same way as in Add Embroidery File.
                int chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.CategoryItemDesignsChart.ToString());

                // Without a selected tree node, nothing opens, not even a chart without a
                // category.
                if (this.availableDesignsPanelView != null && this.availableDesignsPanelView.currentTreeViewView != null &&
                    this.availableDesignsPanelView.currentTreeViewView.CurrentTreeNode != null)
                {
                    DataRow row = (DataRow)this.availableDesignsPanelView.currentTreeViewView.CurrentTreeNode.Tag;
                    // A node that is not a CategoryItem row, such as a design node, leaves
                    // categoryItemID at 0. The chart is then looked up and opened with ID 0.
                    if (row != null && row.Table != null && row.Table.TableName.ToUpper() == "CATEGORYITEM")
                    {
                        CategoryItems categoryItems = new CategoryItems();
                        categoryItemID = System.Convert.ToInt32(row[categoryItems.FIELD_CATEGORYITEMID].ToString());
                        categoryItems = null;
                    }

                    //if the chart is opened, then bring it to front instead of opening another one
                    int openChartIndex = this.isOpenChart(chartTypeID, categoryItemID);
                    if (openChartIndex != 0)
                    {
                        if (this.openChartsManager != null)
                        {
                            this.openChartsManager.SwitchToChart(openChartIndex);
                        }
                    }
                    else
                    {
                        if (this.availableDesignsPanelView != null && this.availableDesignsPanelView.currentModule != null)
                        {
                            // Opens through the panel's module, unlike Add Embroidery File, which
                            // opens through openChartsManager.
                            this.availableDesignsPanelView.currentModule.OpenChart(chartTypeID, categoryItemID);
                            // Sizes the info panel of the chart that openChartsManager now reports
                            // as current, to that chart's width and the toolbar panel's height.
                            this.openChartsManager.currentChart.currentInfoPanelView.ResizePanel(this.openChartsManager.currentChart.Width, this.openChartsManager.parentToolBarPanel.Height);
                        }
                    }
                }

                this.moduleEnableMenuItems();
            }//End if IsMenuItemAvailable(this.menuItemToolsViewCategoryItemDesigns)
        }//End menuItemToolsViewCategoryItemDesigns_Click(object sender, System.EventArgs e)
        /// <summary>
        /// Handles the View Keyword Designs mouse down event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemToolsViewKeywordDesigns_Click(object sender, System.EventArgs e)
        {
            mdiParentRefresh();

            if (IsMenuItemAvailable(this.menuItemToolsViewKeywordDesigns) == true)
            {
                // Chart type as an int for the keyword-designs chart.
                int chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.KeywordDesignsChart.ToString());

                //if the chart is opened, then bring it to front instead of opening another one
                int openChartIndex = this.isOpenChart(chartTypeID, 0);
                if (openChartIndex != 0)
                {
                    if (this.openChartsManager != null)
                    {
                        this.openChartsManager.SwitchToChart(openChartIndex);
                    }
                }
                else
                {
                    if (this.currentModule != null)
                    {
                        // Opens through this.currentModule, unlike View Designs By Category, which
                        // uses the panel's module, and then resizes the current chart's info panel
                        // the same way.
                        this.currentModule.OpenChart(chartTypeID, 0);
                        this.openChartsManager.currentChart.currentInfoPanelView.ResizePanel(this.openChartsManager.currentChart.Width, this.openChartsManager.parentToolBarPanel.Height);
                    }
                }

                this.moduleEnableMenuItems();
            }//End if IsMenuItemAvailable(this.menuItemToolsViewKeywordDesigns)
        }//End menuItemToolsViewKeywordDesigns_Click(object sender, System.EventArgs e)
        /// <summary>
        /// Handles the Delete Row mouse down event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemToolsDeleteRow_Click(object sender, System.EventArgs e)
        {
            mdiParentRefresh();
            if (IsMenuItemAvailable(this.menuItemToolsDeleteRow) == true)
            {
                if (openChartsManager != null)
                {
                    if (openChartsManager.currentChart != null)
                    {
                        if (openChartsManager.currentChart.currentGrid != null)
                        {
                            CommonFormFunctions functionsForms = new CommonFormFunctions();
                            // The prompt text comes from the grid itself through GetDeleteMessage.
                            string msg = openChartsManager.currentChart.currentGrid.GetDeleteMessage();
                            string title = "Confirm Delete";
                            DialogResult dlgResult = functionsForms.MsgBox(null, msg, title, MessageBoxButtons.YesNo);
                            if (dlgResult == DialogResult.Yes)
                            {
                                // Deletes only on Yes. Which row goes is decided inside the grid's
                                // DeleteRow.
                                openChartsManager.currentChart.currentGrid.DeleteRow();
                            }
                            functionsForms = null;
                        }
                    }
                }
                // The Delete Row toolbar button also reaches this handler, so its result follows
                // the same availability check and re-enable step.
                this.moduleEnableMenuItems();
            }
        }//End menuItemToolsDeleteRow_Click(object sender, System.EventArgs e)
        /// <summary>
        /// Handles the Reorder Rows mouse down event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemToolsReorderColorStops_Click(object sender, System.EventArgs e)
        {
            mdiParentRefresh();
            if (IsMenuItemAvailable(this.menuItemToolsReorderColorStops) == true)
            {
                if (this.openChartsManager != null)
                {
                    // Without a current chart, the user gets an OK message. When openChartsManager
                    // is null, no message is shown at all.
                    if (this.openChartsManager.currentChart == null)
                    {
                        string msg = "You must have a chart opened to use Reorder Rows.";
                        string caption = "Reorder Rows";
                        this.msgBox(msg, caption, System.Windows.Forms.MessageBoxButtons.OK);
                    }
                    else
                    {
                        if (this.openChartsManager.currentChart.currentGrid != null)
                        {
                            // ResetRowIDs runs first, then setAllDirtyFlag(true) marks the chart's
                            // data dirty. A grid-less chart gets neither call.
                            this.openChartsManager.currentChart.currentGrid.ResetRowIDs();
                            this.openChartsManager.currentChart.setAllDirtyFlag(true);
                        }
                    }
                }
                this.moduleEnableMenuItems();
            }
        }//End menuItemToolsReorderColorStops_Click(object sender, System.EventArgs e)
        /// <summary>
        /// Handles the Move Row mouse down event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemToolsMoveRow_Click(object sender, System.EventArgs e)
        {
            mdiParentRefresh();
            if (IsMenuItemAvailable(this.menuItemToolsMoveRow) == true)
            {
                if (this.openChartsManager != null)
                {
                    if (this.openChartsManager.currentChart == null)
                    {
                        string msg = "You must have a chart opened to use Move Rows.";
                        string caption = "Move Rows";
                        this.msgBox(msg, caption, System.Windows.Forms.MessageBoxButtons.OK);
                    }
                    else
                    {
                        // Cases: never created shows a modeless form owned by mdiParent and keeps
                        // it. Disposed or hidden creates a fresh form, shown modally and disposed
                        // by using when it closes. Visible focuses the existing form and brings it
                        // forward.
                        if (this.moveRow == null)
                        {
                            this.moveRow = new MoveRowForm(openChartsManager, this.mdiParent);
                            // Show with an owner returns at once and leaves the form open beside
                            // the charts, unlike the ShowDialog calls below.
                            this.moveRow.Show(this.mdiParent);

                        }
                        else
                        {
                            if (this.moveRow.IsDisposed == true)
                            {
                                // After this using block ends, the field refers to a disposed
                                // form, so the next click takes this branch again and shows
                                // another modal form.
                                using (MoveRowForm newMoveRowForm = new MoveRowForm(openChartsManager, this.mdiParent))
                                {
                                    this.moveRow = newMoveRowForm;
                                    this.moveRow.ShowDialog(this.mdiParent);                                    
                                }
                            }
                            else
                            {
                                if (this.moveRow.Visible == false)
                                {
                                    using (MoveRowForm newMoveRowForm = new MoveRowForm(openChartsManager, this.mdiParent))
                                    {
                                        this.moveRow = newMoveRowForm;
                                        this.moveRow.ShowDialog(this.mdiParent);
                                    }
                                }
                                else
                                {
                                    // Focus and BringToFront stop a second click from creating a
                                    // duplicate modeless window.
                                    this.moveRow.Focus();
                                    this.moveRow.BringToFront();
                                }
                            }
                        }
                    }
                }
                this.moduleEnableMenuItems();
            }
        }//End menuItemToolsMoveRow_Click(object sender, System.EventArgs e)
        /// <summary>
        /// Handles the Customize Columns mouse down event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemToolsCustomizeColumns_Click(object sender, System.EventArgs e)
        {
            mdiParentRefresh();
            if (IsMenuItemAvailable(this.menuItemToolsCustomizeColumns) == true)
            {
                if (this.openChartsManager != null)
                {
                    if (this.openChartsManager.currentChart == null)
                    {
                        string msg = "You must have a chart opened to use Customize Columns.";
                        string caption = "Customize Columns";
                        this.msgBox(msg, caption, System.Windows.Forms.MessageBoxButtons.OK);
                    }
                    else
                    {
                        // Modal dialog built on the current chart and owned by mdiParent. It is
                        // disposed when the using block ends, while the field keeps pointing at
                        // it.
                        using (CustomizeColumnsForm newCustomizeColumns = new CustomizeColumnsForm(openChartsManager.currentChart, this.mdiParent))
                        {
                            this.customizeColumns = newCustomizeColumns;
                            this.customizeColumns.ShowDialog();
                        }
                    }
                }
                this.moduleEnableMenuItems();
            }
        }//End menuItemToolsCustomizeColumns_Click(object sender, System.EventArgs e)
        /// <summary>
        /// Handles the Hide Column mouse down event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemToolsHideColumn_Click(object sender, System.EventArgs e)
        {
            mdiParentRefresh();
            if (IsMenuItemAvailable(this.menuItemToolsHideColumn) == true)
            {
                if (this.openChartsManager != null)
                {
                    if (this.openChartsManager.currentChart == null)
                    {
                        string msg = "You must have a chart opened to use the Hide Column feature.";
                        string caption = "Hide Column";
                        this.msgBox(msg, caption, System.Windows.Forms.MessageBoxButtons.OK);
                    }
                    else
                    {
                        if (this.openChartsManager.currentChart.currentGrid != null)
                        {
                            // Index of the grid's current column, checked against the column-style
                            // count before use.
                            int currentColumnIndex = this.openChartsManager.currentChart.currentGrid.currentColumnIndex;
                            if (this.openChartsManager.currentChart.currentGrid.dgTableStyle != null)
                            {
                                if (this.openChartsManager.currentChart.currentGrid.dgTableStyle.GridColumnStyles != null)
                                {
                                    // Example: with 5 column styles, index 4 hides the last
                                    // column, while index 5 or -1 is skipped without any message.
                                    if (currentColumnIndex >= 0 && this.openChartsManager.currentChart.currentGrid.dgTableStyle.GridColumnStyles.Count > currentColumnIndex)
                                    {
                                        DataGridColumnStyle dgColumnStyle = this.openChartsManager.currentChart.currentGrid.dgTableStyle.GridColumnStyles[currentColumnIndex];
                                        if (dgColumnStyle != null)
                                        {
                                            // A width of 0 hides the column on screen. The column
                                            // style itself stays in the table style, only its
                                            // width changes.
                                            dgColumnStyle.Width = 0;
                                        }
                                    }
                                }//End this.openChartsManager.currentChart.currentGrid.dgTableStyle.GridColumnStyles != null)
                            }
                        }//End if this.openChartsManager.currentChart.currentGrid != null)
                    }
                }
                this.moduleEnableMenuItems();
            }
        }//End menuItemToolsHideColumn_Click(object sender, System.EventArgs e)
        /// <summary>
        /// Handles the Sort click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemToolsSort_Click(object sender, System.EventArgs e)
        {
            mdiParentRefresh();
            if (IsMenuItemAvailable(this.menuItemToolsSort) == true)
            {
                if (this.openChartsManager != null)
                {
                    if (this.openChartsManager.currentChart == null)
                    {
                        string msg = "You must have a chart opened to use Sort.";
                        string caption = "Sort";
                        this.msgBox(msg, caption, System.Windows.Forms.MessageBoxButtons.OK);
                    }
                    else
                    {
                        // Unlike Customize Columns, the Sort dialog also receives the module.
                        using (SortForm newSortForm = new SortForm(openChartsManager.currentChart, this.mdiParent, this.currentModule))
                        {
                            this.sortForm = newSortForm;
                            this.sortForm.ShowDialog();
                        }
                    }
                }
                this.moduleEnableMenuItems();
            }
        }//End menuItemToolsSort_Click(object sender, System.EventArgs e)
        /// <summary>
        /// Handles the Backup/Recover mouse down event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemToolsBackupRecover_Click(object sender, System.EventArgs e)
        {
            mdiParentRefresh();
            if (IsMenuItemAvailable(this.menuItemToolsBackupRecover) == true)
            {
                // Not tied to any chart, so it opens even when openChartsManager is null.
                using (BackupRecoveryForm newBackupRecoverForm = new BackupRecoveryForm(this.mdiParent, this.currentModule))
                {
                    this.backupRecoverForm = newBackupRecoverForm;
                    this.backupRecoverForm.ShowDialog();
                }
                this.moduleEnableMenuItems();
            }
        }//End menuItemToolsBackupRecover_Click(object sender, System.EventArgs e)
        /// <summary>
        /// Handles the System Tables - Category Items mouse down event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemToolsSystemTablesCategoryItems_Click(object sender, System.EventArgs e)
        {
            mdiParentRefresh();
            if (IsMenuItemAvailable(this.menuItemToolsSystemTablesCategoryItems) == true)
            {
                // Each System Tables item opens its table's chart type through OpenChart with the
                // default window settings. Unlike the View items, there is no isOpenChart lookup
                // first.
                int chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.CategoryItems.ToString());
                if (this.openChartsManager != null)
                {
                    this.openChartsManager.OpenChart(chartTypeID,"", this.defaultWindowLocation, this.defaultWindowSize,this.defaultWindowState);
			    }                
                this.moduleEnableMenuItems();
            }
        }//End menuItemToolsSystemTablesCategoryItems_Click(object sender, System.EventArgs e)
        /// <summary>
        /// Handles the System Tables - Ratings mouse down event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemToolsSystemTablesRatings_Click(object sender, System.EventArgs e)
        {
            mdiParentRefresh();
            if (this.IsMenuItemAvailable(this.menuItemToolsSystemTablesRatings) == true)
            {
                // Same pattern as Categories, for the ratings table chart.
                int chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.Ratings.ToString());

                if (this.openChartsManager != null)
                {
                    this.openChartsManager.OpenChart(chartTypeID,"", this.defaultWindowLocation, this.defaultWindowSize, this.defaultWindowState);
	            }
                    
                this.moduleEnableMenuItems();
            }
        }//End menuItemToolsSystemTablesRatings_Click(object sender, System.EventArgs e)
        /// <summary>
        /// Handles the System Tables - Keywords mouse down event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemToolsSystemTablesKeywords_Click(object sender, System.EventArgs e)
        {
            mdiParentRefresh();
            if (IsMenuItemAvailable(this.menuItemToolsSystemTablesKeywords) == true)
            {
                // Same pattern as Categories, for the keywords table chart.
                int chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.Keywords.ToString());
                if (this.openChartsManager != null)
                {
                    this.openChartsManager.OpenChart(chartTypeID, "", this.defaultWindowLocation, this.defaultWindowSize, this.defaultWindowState);
			    }                    
                this.moduleEnableMenuItems();
            }
        }//End menuItemToolsSystemTablesKeywords_Click(object sender, System.EventArgs e)
        /// <summary>
        /// Handles the System Tables - Columns mouse down event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void menuItemToolsSystemTablesColumns_Click(object sender, System.EventArgs e)
        {
            mdiParentRefresh();
            if (IsMenuItemAvailable(this.menuItemToolsSystemTablesColumns) == true)
            {
                // Same pattern for the columns chart. The EnableMenuItems overloads keep this item
                // hidden and disabled, so the availability check stops the click whenever they
                // have run.
                int chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.Columns.ToString());
                if (this.openChartsManager != null)
                {
                    this.openChartsManager.OpenChart(chartTypeID, "", this.defaultWindowLocation, this.defaultWindowSize, this.defaultWindowState);
			    }
                    
                this.moduleEnableMenuItems();
            }
        }//End menuItemToolsSystemTablesColumns_Click(object sender, System.EventArgs e)
        /// <summary>
        /// Handles the ToolsDeleteRow toolbar button click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void toolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // A null event, button or tag ends the method without any action.
            if (e != null)
            {
                if (e.Button != null)
                {
                    if (e.Button.Tag != null)
                    {
                        // The Tag is the key because this handler receives clicks for every button
                        // on the shared toolbar.
                        string toolBarClickedButtonName = e.Button.Tag.ToString();

                        // Tags of other menus' buttons match no case and are ignored.
                        switch (toolBarClickedButtonName)
                        {
                            // Delete Row and Move Row are dispatched by their tags.
                            case "ToolsMoveRow":
                                // Goes through the menu handler, so the main Move Rows item must
                                // be enabled and visible for the button to act.
                                this.menuItemToolsMoveRow_Click(sender, new System.EventArgs());
                                break;
                            case "ToolsDeleteRow":
                                this.menuItemToolsDeleteRow_Click(sender, new System.EventArgs());
                                break;
                        }
                    }
                }
            }
        }//End toolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        #endregion //Event Handlers dynamically created components

        /// <summary>
        /// Sets the enable properties for the menu items
        /// </summary>
        /// <param name="enableToolsConvert"></param>
        /// <param name="enableToolsAddCategory"></param>
        /// <param name="enableToolsEditCategory"></param>
        /// <param name="enableToolsDeleteCategory"></param>
        /// <param name="enableToolsAddEmbroideryDesign"></param>
        /// <param name="enableToolsEditEmbroideryDesign"></param>
        /// <param name="enableToolsDeleteEmbroideryDesign"></param>
        /// <param name="enableToolsViewCategoryItemDesigns"></param>
        /// <param name="enableToolsViewKeywordDesigns"></param>
        /// <param name="enableToolsDeleteRow"></param>
        /// <param name="enableToolsReorderColorStops"></param>
        /// <param name="enableToolsMoveRow"></param>
        /// <param name="enableToolsCustomizeColumns"></param>
        /// <param name="enableToolsHideColumn"></param>
        /// <param name="enableToolsSort"></param>
        /// <param name="enableToolsSystemTablesCategoryItems"></param>
        /// <param name="enableToolsSystemTablesRatings"></param>
        /// <param name="enableToolsSystemTablesKeywords"></param>
        /// <param name="enableToolsSystemTablesColumns"></param>        
        public override void EnableMenuItems(bool enableToolsConvert, bool enableToolsAddCategory, bool enableToolsEditCategory, bool enableToolsDeleteCategory,
            bool enableToolsAddEmbroideryDesign,
            bool enableToolsEditEmbroideryDesign, bool enableToolsDeleteEmbroideryDesign,
            bool enableToolsViewCategoryItemDesigns, bool enableToolsViewKeywordDesigns,
            bool enableToolsDeleteRow, bool enableToolsReorderColorStops, bool enableToolsMoveRow,
            bool enableToolsCustomizeColumns, bool enableToolsHideColumn, bool enableToolsSort,
            bool enableToolsSystemTablesCategoryItems, bool enableToolsSystemTablesRatings, bool enableToolsSystemTablesKeywords, bool enableToolsSystemTablesColumns)
        {
            // With no moduleHandler, nothing changes, not even the Columns item.
            if (moduleHandler != null)
            {
                if (this.currentModule != null)
                {
                    // The caller's Convert value is ignored whenever a module is set. Convert is
                    // enabled only in Pro mode.
                    if (this.currentModule.currentMode == easyModule.Mode.Pro)
                    {
                        enableToolsConvert = true;
                    }
                    else
                    {
                        enableToolsConvert = false;
                    }
                }
                // Main items first, then the toolbar buttons, then the context items, each through
                // its own moduleHandler method.
                moduleHandler.EnableMenuItem(this.menuItemToolsConvert, enableToolsConvert);
                moduleHandler.EnableMenuItem(this.menuItemToolsAddCategory, enableToolsAddCategory);
                moduleHandler.EnableMenuItem(this.menuItemToolsEditCategory, enableToolsEditCategory);
                moduleHandler.EnableMenuItem(this.menuItemToolsDeleteCategory, enableToolsDeleteCategory);

                moduleHandler.EnableMenuItem(this.menuItemToolsAddEmbroideryDesign, enableToolsAddEmbroideryDesign);
                moduleHandler.EnableMenuItem(this.menuItemToolsEditEmbroideryDesign, enableToolsEditEmbroideryDesign);
                moduleHandler.EnableMenuItem(this.menuItemToolsDeleteEmbroideryDesign, enableToolsDeleteEmbroideryDesign);
                moduleHandler.EnableMenuItem(this.menuItemToolsViewCategoryItemDesigns, enableToolsViewCategoryItemDesigns);
                moduleHandler.EnableMenuItem(this.menuItemToolsViewKeywordDesigns, enableToolsViewKeywordDesigns);

                moduleHandler.EnableMenuItem(this.menuItemToolsDeleteRow, enableToolsDeleteRow);
                moduleHandler.EnableMenuItem(this.menuItemToolsReorderColorStops, enableToolsReorderColorStops);
                moduleHandler.EnableMenuItem(this.menuItemToolsMoveRow, enableToolsMoveRow);
                moduleHandler.EnableMenuItem(this.menuItemToolsCustomizeColumns, enableToolsCustomizeColumns);
                moduleHandler.EnableMenuItem(this.menuItemToolsHideColumn, enableToolsHideColumn);
                moduleHandler.EnableMenuItem(this.menuItemToolsSort, enableToolsSort);
                // The system-table flags are applied as passed here. This overload does not call
                // EnableMenuItems_SystemTables, so no Pro-mode check applies to them.
                moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesCategoryItems, enableToolsSystemTablesCategoryItems);
                moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesRatings, enableToolsSystemTablesRatings);
                moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesKeywords, enableToolsSystemTablesKeywords);
                moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesColumns, enableToolsSystemTablesColumns);

                // Only two toolbar buttons exist, and they are tied to the Delete Row and Move Row
                // flags.
                moduleHandler.EnableToolbarButton(this.toolBarButtonToolsDeleteRow, enableToolsDeleteRow);
                moduleHandler.EnableToolbarButton(this.toolBarButtonToolsMoveRow, enableToolsMoveRow);

                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsAddCategory, enableToolsAddCategory);
                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsEditCategory, enableToolsEditCategory);
                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsDeleteCategory, enableToolsDeleteCategory);
                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsAddEmbroideryDesign, enableToolsAddEmbroideryDesign);
                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsEditEmbroideryDesign, enableToolsEditEmbroideryDesign);
                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsDeleteEmbroideryDesign, enableToolsDeleteEmbroideryDesign);
                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsViewCategoryItemDesigns, enableToolsViewCategoryItemDesigns);                
                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsDeleteRow, enableToolsDeleteRow);
                // Only the Reorder Rows context item is null-checked before its call.
                if (this.contextMenuItemToolsReorderColorStops != null)
                {
                    moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsReorderColorStops, enableToolsReorderColorStops);
                }
                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsMoveRow, enableToolsMoveRow);
                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsCustomizeColumns, enableToolsCustomizeColumns);
                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsHideColumn, enableToolsHideColumn);
                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsSort, enableToolsSort);
                

                // Whatever the caller passed, Columns ends hidden and disabled. The try swallows a
                // NullReferenceException raised while setting Visible.
                if (menuItemToolsSystemTablesColumns != null)
                {
                    try
                    {
                        menuItemToolsSystemTablesColumns.Visible = false;
                    }
                    catch (System.NullReferenceException)
                    {
                    }
                    enableToolsSystemTablesColumns = false;
                    moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesColumns, enableToolsSystemTablesColumns);
                }
            }

        }//End EnableMenuItems(bool enableToolsConvert, bool enableToolsAddCategory, bool enableToolsEditCategory, bool enableToolsDeleteCategory,....
        /// <summary>
        /// Sets the enable properties for the menu items
        /// </summary>
        /// <param name="enableToolsDeleteRow"></param>
        /// <param name="enableToolsReorderColorStops"></param>
        /// <param name="enableToolsMoveRow"></param>
        /// <param name="enableToolsCustomizeColumns"></param>
        /// <param name="enableToolsHideColumn"></param>
        /// <param name="enableToolsSort"></param>
        /// <param name="enableToolsSystemTablesCategoryItems"></param>
        /// <param name="enableToolsSystemTablesRatings"></param>
        /// <param name="enableToolsSystemTablesKeywords"></param>
        /// <param name="enableToolsSystemTablesColumns"></param>
        public override void EnableMenuItems(bool enableToolsDeleteRow, bool enableToolsReorderColorStops, bool enableToolsMoveRow,
            bool enableToolsCustomizeColumns, bool enableToolsHideColumn, bool enableToolsSort,
            bool enableToolsSystemTablesCategoryItems, bool enableToolsSystemTablesRatings, bool enableToolsSystemTablesKeywords, bool enableToolsSystemTablesColumns)
        {
            // Applies the row, column and system-table flags. Convert, category and design items
            // keep whatever state they had.
            if (moduleHandler != null)
            {
                moduleHandler.EnableMenuItem(this.menuItemToolsDeleteRow, enableToolsDeleteRow);
                moduleHandler.EnableMenuItem(this.menuItemToolsReorderColorStops, enableToolsReorderColorStops);
                moduleHandler.EnableMenuItem(this.menuItemToolsMoveRow, enableToolsMoveRow);
                moduleHandler.EnableMenuItem(this.menuItemToolsCustomizeColumns, enableToolsCustomizeColumns);
                moduleHandler.EnableMenuItem(this.menuItemToolsHideColumn, enableToolsHideColumn);
                moduleHandler.EnableMenuItem(this.menuItemToolsSort, enableToolsSort);
                moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesCategoryItems, enableToolsSystemTablesCategoryItems);
                moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesRatings, enableToolsSystemTablesRatings);
                moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesKeywords, enableToolsSystemTablesKeywords);
                moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesColumns, enableToolsSystemTablesColumns);

                moduleHandler.EnableToolbarButton(this.toolBarButtonToolsDeleteRow, enableToolsDeleteRow);
                moduleHandler.EnableToolbarButton(this.toolBarButtonToolsMoveRow, enableToolsMoveRow);

                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsDeleteRow, enableToolsDeleteRow);
                if (this.contextMenuItemToolsReorderColorStops != null)
                {
                    moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsReorderColorStops, enableToolsReorderColorStops);
                }
                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsMoveRow, enableToolsMoveRow);
                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsCustomizeColumns, enableToolsCustomizeColumns);
                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsHideColumn, enableToolsHideColumn);
                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsSort, enableToolsSort);

                // Same Columns rule as the 19-flag overload, here without the try around Visible.
                if (menuItemToolsSystemTablesColumns != null)
                {
                    this.menuItemToolsSystemTablesColumns.Visible = false;
                    enableToolsSystemTablesColumns = false;
                    moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesColumns, enableToolsSystemTablesColumns);
                }
            }
        }//End EnableMenuItems(bool enableToolsDeleteRow, bool enableToolsReorderColorStops, bool enableToolsMoveRow,...
        /// <summary>
        /// Sets the enable properties for the menu items
        /// </summary>
        /// <param name="enableToolsDeleteRow"></param>
        /// <param name="enableToolsReorderColorStops"></param>
        /// <param name="enableToolsMoveRow"></param>
        /// <param name="enableToolsCustomizeColumns"></param>
        /// <param name="enableToolsHideColumn"></param>
        /// <param name="enableToolsSort"></param>
        public override void EnableMenuItems(bool enableToolsDeleteRow, bool enableToolsReorderColorStops, bool enableToolsMoveRow,
            bool enableToolsCustomizeColumns, bool enableToolsHideColumn, bool enableToolsSort)
        {
            // Row and column tools only, on all three surfaces. The system tables are handled
            // afterwards.
            if (moduleHandler != null)
            {
                moduleHandler.EnableMenuItem(this.menuItemToolsDeleteRow, enableToolsDeleteRow);
                moduleHandler.EnableMenuItem(this.menuItemToolsReorderColorStops, enableToolsReorderColorStops);
                moduleHandler.EnableMenuItem(this.menuItemToolsMoveRow, enableToolsMoveRow);
                moduleHandler.EnableMenuItem(this.menuItemToolsCustomizeColumns, enableToolsCustomizeColumns);
                moduleHandler.EnableMenuItem(this.menuItemToolsHideColumn, enableToolsHideColumn);
                moduleHandler.EnableMenuItem(this.menuItemToolsSort, enableToolsSort);               
                moduleHandler.EnableToolbarButton(this.toolBarButtonToolsDeleteRow, enableToolsDeleteRow);
                moduleHandler.EnableToolbarButton(this.toolBarButtonToolsMoveRow, enableToolsMoveRow);
                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsDeleteRow, enableToolsDeleteRow);
                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsReorderColorStops, enableToolsReorderColorStops);
                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsMoveRow, enableToolsMoveRow);
                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsCustomizeColumns, enableToolsCustomizeColumns);
                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsHideColumn, enableToolsHideColumn);
                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsSort, enableToolsSort);
            }
            // Runs even when moduleHandler is null. The system-table items are then requested
            // enabled, subject to Pro mode, whatever the row flags were.
            EnableMenuItems_SystemTables();
        }//End EnableMenuItems(bool enableToolsDeleteRow, bool enableToolsReorderColorStops, bool enableToolsMoveRow,...
        /// <summary>
        /// Sets the enable properties for the menu items - just the system tables
        /// </summary>
        /// <param name="enableToolsSystemTablesCategoryItems"></param>
        /// <param name="enableToolsSystemTablesRatings"></param>
        /// <param name="enableToolsSystemTablesKeywords"></param>
        public override void EnableMenuItems(bool enableToolsSystemTablesCategoryItems, bool enableToolsSystemTablesRatings, bool enableToolsSystemTablesKeywords)
        {
            // Columns is passed false, and the four-flag overload hides and disables it anyway.
            bool enableToolsSystemTablesColumns = false;
            EnableMenuItems(enableToolsSystemTablesCategoryItems, enableToolsSystemTablesRatings, enableToolsSystemTablesKeywords, enableToolsSystemTablesColumns);
        }//End EnableMenuItems(bool enableToolsSystemTablesCategoryItems, bool enableToolsSystemTablesRatings, bool enableToolsSystemTablesKeywords)
        /// <summary>
        /// Sets the enable properties for the menu items - just the system tables
        /// </summary>
        /// <param name="enableToolsSystemTablesCategoryItems"></param>
        /// <param name="enableToolsSystemTablesRatings"></param>
        /// <param name="enableToolsSystemTablesKeywords"></param>
        /// <param name="enableToolsSystemTablesColumns"></param>
        public override void EnableMenuItems(bool enableToolsSystemTablesCategoryItems, bool enableToolsSystemTablesRatings, bool enableToolsSystemTablesKeywords, bool enableToolsSystemTablesColumns)
        {
            // Outside Pro mode, every system-table item is disabled, whatever the caller
            // passed.
            if (this.currentModule != null)
            {
                if (this.currentModule.currentMode != easyModule.Mode.Pro)
                {
                    enableToolsSystemTablesCategoryItems = false;
                    enableToolsSystemTablesRatings = false;
                    enableToolsSystemTablesKeywords = false;
                    enableToolsSystemTablesColumns = false;
                }
            }
            // The first three items take the flags as gated above, and Columns is hidden and
            // disabled regardless.
            if (moduleHandler != null)
            {
                moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesCategoryItems, enableToolsSystemTablesCategoryItems);
                moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesRatings, enableToolsSystemTablesRatings);
                moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesKeywords, enableToolsSystemTablesKeywords);
                if (menuItemToolsSystemTablesColumns != null)
                {
                    this.menuItemToolsSystemTablesColumns.Visible = false;
                    enableToolsSystemTablesColumns = false;
                    moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesColumns, enableToolsSystemTablesColumns);
                }
            }
        }//End EnableMenuItems(bool enableToolsSystemTablesCategoryItems, bool enableToolsSystemTablesRatings, bool enableToolsSystemTablesKeywords, bool enableToolsSystemTablesColumns)

        /// <summary>
        /// Sets the enable properties for the menu items
        /// </summary>
        /// <param name="enableToolsConvert"></param>
        /// <param name="enableToolsAddCategory"></param>
        /// <param name="enableToolsEditCategory"></param>
        /// <param name="enableToolsDeleteCategory"></param>
        /// <param name="enableToolsAddEmbroideryDesign"></param>
        /// <param name="enableToolsEditEmbroideryDesign"></param>
        /// <param name="enableToolsDeleteEmbroideryDesign"></param>
        /// <param name="enableToolsViewCategoryItemDesigns"></param>
        /// <param name="enableToolsViewKeywordDesigns"></param>
        /// <param name="enableToolsDeleteRow"></param>
        /// <param name="enableToolsReorderColorStops"></param>
        /// <param name="enableToolsMoveRow"></param>
        /// <param name="enableToolsCustomizeColumns"></param>
        /// <param name="enableToolsHideColumn"></param>
        /// <param name="enableToolsSort"></param>       
        public override void EnableMenuItems(bool enableToolsConvert, bool enableToolsAddCategory, bool enableToolsEditCategory, bool enableToolsDeleteCategory,
            bool enableToolsAddEmbroideryDesign,
            bool enableToolsEditEmbroideryDesign, bool enableToolsDeleteEmbroideryDesign,
            bool enableToolsViewCategoryItemDesigns, bool enableToolsViewKeywordDesigns,
            bool enableToolsDeleteRow, bool enableToolsReorderColorStops, bool enableToolsMoveRow,
            bool enableToolsCustomizeColumns, bool enableToolsHideColumn, bool enableToolsSort)
        {
            // Same as the 19-flag overload without the system-table flags, which
            // EnableMenuItems_SystemTables sets afterwards.
            if (moduleHandler != null)
            {
                if (this.currentModule != null)
                {
                    // Example: a caller passing false for Convert still gets it enabled in Pro
                    // mode, and passing true outside Pro mode gives disabled. With no module, the
                    // caller's value stands.
                    if (this.currentModule.currentMode == easyModule.Mode.Pro)
                    {
                        enableToolsConvert = true;
                    }
                    else
                    {
                        enableToolsConvert = false;
                    }
                }
                moduleHandler.EnableMenuItem(this.menuItemToolsConvert, enableToolsConvert);
                moduleHandler.EnableMenuItem(this.menuItemToolsAddCategory, enableToolsAddCategory);
                moduleHandler.EnableMenuItem(this.menuItemToolsEditCategory, enableToolsEditCategory);
                moduleHandler.EnableMenuItem(this.menuItemToolsDeleteCategory, enableToolsDeleteCategory);

                moduleHandler.EnableMenuItem(this.menuItemToolsAddEmbroideryDesign, enableToolsAddEmbroideryDesign);
                moduleHandler.EnableMenuItem(this.menuItemToolsEditEmbroideryDesign, enableToolsEditEmbroideryDesign);
                moduleHandler.EnableMenuItem(this.menuItemToolsDeleteEmbroideryDesign, enableToolsDeleteEmbroideryDesign);
                moduleHandler.EnableMenuItem(this.menuItemToolsViewCategoryItemDesigns, enableToolsViewCategoryItemDesigns);
                moduleHandler.EnableMenuItem(this.menuItemToolsViewKeywordDesigns, enableToolsViewKeywordDesigns);

                moduleHandler.EnableMenuItem(this.menuItemToolsDeleteRow, enableToolsDeleteRow);
                moduleHandler.EnableMenuItem(this.menuItemToolsReorderColorStops, enableToolsReorderColorStops);
                moduleHandler.EnableMenuItem(this.menuItemToolsMoveRow, enableToolsMoveRow);
                moduleHandler.EnableMenuItem(this.menuItemToolsCustomizeColumns, enableToolsCustomizeColumns);
                moduleHandler.EnableMenuItem(this.menuItemToolsHideColumn, enableToolsHideColumn);
                moduleHandler.EnableMenuItem(this.menuItemToolsSort, enableToolsSort);

                moduleHandler.EnableToolbarButton(this.toolBarButtonToolsDeleteRow, enableToolsDeleteRow);
                moduleHandler.EnableToolbarButton(this.toolBarButtonToolsMoveRow, enableToolsMoveRow);

                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsAddCategory, enableToolsAddCategory);
                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsEditCategory, enableToolsEditCategory);
                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsDeleteCategory, enableToolsDeleteCategory);
                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsAddEmbroideryDesign, enableToolsAddEmbroideryDesign);
                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsEditEmbroideryDesign, enableToolsEditEmbroideryDesign);
                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsDeleteEmbroideryDesign, enableToolsDeleteEmbroideryDesign);
                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsViewCategoryItemDesigns, enableToolsViewCategoryItemDesigns);
                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsDeleteRow, enableToolsDeleteRow);
                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsReorderColorStops, enableToolsReorderColorStops);
                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsMoveRow, enableToolsMoveRow);
                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsCustomizeColumns, enableToolsCustomizeColumns);
                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsHideColumn, enableToolsHideColumn);
                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsSort, enableToolsSort);
            }

            // Runs even when moduleHandler is null, and it applies the Pro-mode rule to the system
            // tables.
            EnableMenuItems_SystemTables();
        }//End EnableMenuItems(bool enableToolsConvert, bool enableToolsAddCategory, bool enableToolsEditCategory, bool enableToolsDeleteCategory,...
        /// <summary>
        /// Sets the enable properties for the menu items
        /// </summary>
        /// <param name="enableToolsAddCategory"></param>
        /// <param name="enableToolsEditCategory"></param>
        /// <param name="enableToolsDeleteCategory"></param>
        /// <param name="enableToolsAddEmbroideryDesign"></param>
        /// <param name="enableToolsEditEmbroideryDesign"></param>
        /// <param name="enableToolsDeleteEmbroideryDesign"></param>
        /// <param name="enableToolsViewCategoryItemDesigns"></param>
        /// <param name="enableToolsViewKeywordDesigns"></param>
        /// <param name="enableToolsDeleteRow"></param>
        /// <param name="enableToolsReorderColorStops"></param>
        /// <param name="enableToolsMoveRow"></param>
        /// <param name="enableToolsCustomizeColumns"></param>
        /// <param name="enableToolsHideColumn"></param>
        /// <param name="enableToolsSort"></param>
        public override void EnableMenuItems(bool enableToolsAddCategory, bool enableToolsEditCategory, bool enableToolsDeleteCategory,
            bool enableToolsAddEmbroideryDesign,
            bool enableToolsEditEmbroideryDesign, bool enableToolsDeleteEmbroideryDesign,
            bool enableToolsViewCategoryItemDesigns, bool enableToolsViewKeywordDesigns,
            bool enableToolsDeleteRow, bool enableToolsReorderColorStops, bool enableToolsMoveRow,
            bool enableToolsCustomizeColumns, bool enableToolsHideColumn, bool enableToolsSort)
        {
            // Convert is not touched by this overload, so it keeps its last state.
            if (moduleHandler != null)
            {
                moduleHandler.EnableMenuItem(this.menuItemToolsAddCategory, enableToolsAddCategory);
                moduleHandler.EnableMenuItem(this.menuItemToolsEditCategory, enableToolsEditCategory);
                moduleHandler.EnableMenuItem(this.menuItemToolsDeleteCategory, enableToolsDeleteCategory);

                moduleHandler.EnableMenuItem(this.menuItemToolsAddEmbroideryDesign, enableToolsAddEmbroideryDesign);
                moduleHandler.EnableMenuItem(this.menuItemToolsEditEmbroideryDesign, enableToolsEditEmbroideryDesign);
                moduleHandler.EnableMenuItem(this.menuItemToolsDeleteEmbroideryDesign, enableToolsDeleteEmbroideryDesign);
                moduleHandler.EnableMenuItem(this.menuItemToolsViewCategoryItemDesigns, enableToolsViewCategoryItemDesigns);
                moduleHandler.EnableMenuItem(this.menuItemToolsViewKeywordDesigns, enableToolsViewKeywordDesigns);

                moduleHandler.EnableMenuItem(this.menuItemToolsDeleteRow, enableToolsDeleteRow);
                moduleHandler.EnableMenuItem(this.menuItemToolsReorderColorStops, enableToolsReorderColorStops);
                moduleHandler.EnableMenuItem(this.menuItemToolsMoveRow, enableToolsMoveRow);
                moduleHandler.EnableMenuItem(this.menuItemToolsCustomizeColumns, enableToolsCustomizeColumns);
                moduleHandler.EnableMenuItem(this.menuItemToolsHideColumn, enableToolsHideColumn);
                moduleHandler.EnableMenuItem(this.menuItemToolsSort, enableToolsSort);

                moduleHandler.EnableToolbarButton(this.toolBarButtonToolsDeleteRow, enableToolsDeleteRow);
                moduleHandler.EnableToolbarButton(this.toolBarButtonToolsMoveRow, enableToolsMoveRow);

                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsAddCategory, enableToolsAddCategory);
                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsEditCategory, enableToolsEditCategory);
                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsDeleteCategory, enableToolsDeleteCategory);
                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsAddEmbroideryDesign, enableToolsAddEmbroideryDesign);
                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsEditEmbroideryDesign, enableToolsEditEmbroideryDesign);
                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsDeleteEmbroideryDesign, enableToolsDeleteEmbroideryDesign);
                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsViewCategoryItemDesigns, enableToolsViewCategoryItemDesigns);
                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsDeleteRow, enableToolsDeleteRow);
                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsReorderColorStops, enableToolsReorderColorStops);
                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsMoveRow, enableToolsMoveRow);
                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsCustomizeColumns, enableToolsCustomizeColumns);
                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsHideColumn, enableToolsHideColumn);
                moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsSort, enableToolsSort);

            }

            // System tables are requested enabled, subject to Pro mode, as in the other overloads
            // that end this way.
            EnableMenuItems_SystemTables();
        }//End EnableMenuItems(bool enableToolsAddCategory, bool enableToolsEditCategory, bool enableToolsDeleteCategory,...
        /// <summary>
        /// Sets the enable properties for the system tables menu items
        /// </summary>
        public override void EnableMenuItems_SystemTables()
        {
            // Asks for all three to be enabled. The four-flag overload still disables them outside
            // Pro mode, and Columns is always off.
            bool enableToolsSystemTablesCategoryItems = true;
            bool enableToolsSystemTablesRatings = true;
            bool enableToolsSystemTablesKeywords = true;

            // Resolves to the three-flag overload, which adds Columns as false and calls the
            // four-flag one.
            EnableMenuItems(enableToolsSystemTablesCategoryItems, enableToolsSystemTablesRatings, enableToolsSystemTablesKeywords);
        }//End EnableMenuItems_SystemTables()
        #region (SetCheckedStatus)
        /// <summary>
        /// Sets the check status of the given menuItem
        /// </summary>
        /// <param name="menuItemText"></param>
        /// <param name="isChecked"></param>
        public override void SetCheckedStatus(string menuItemText, bool isChecked)
        {
            MenuItem thisMenuItem;
            if (moduleHandler != null)
            {
                // Looks the item up by text under parentMenuItem, so the text must match what
                // FindMenuItem compares. No match leaves every item unchanged.
                thisMenuItem = moduleHandler.FindMenuItem(this.parentMenuItem, menuItemText);
                if (thisMenuItem != null)
                {
                    thisMenuItem.Checked = isChecked;
                }
            }
        }//End SetCheckedStatus(string menuItemText, bool isChecked)
        #endregion //SetCheckedStatus
        #region (msgBox)
        /// <summary>
        /// Opens up a message box using the passed-in parameters
        /// </summary>
        /// <param name="message"></param>
        /// <param name="caption"></param>
        /// <param name="messageBoxButtons"></param>
        /// <returns></returns>
        private DialogResult msgBox(string message, string caption, MessageBoxButtons messageBoxButtons)
        {
            // Built on first use and kept in handler, separate from moduleHandler. It is given
            // mdiParent, suiteStatusBar and the module as they are at that first call.
            if (this.handler == null)
            {
                this.handler = new MenuUtility_Handler(this.mdiParent, this.suiteStatusBar, this.currentModule);
            }
            // The box is shown through that handler with mdiParent as owner.
            DialogResult dlgResult = this.handler.MsgBox(this.mdiParent, message, caption, messageBoxButtons);

            return dlgResult;
        }//End msgBox(string message, string caption, MessageBoxButtons messageBoxButtons) - WithStatusBar
        #endregion //msgBox
        #region (getCurrentGrid)
        /// <summary>
        /// Gets the current grid
        /// </summary>
        /// <returns></returns>
        private IDatagridView getCurrentGrid()
        {
            // Prefers the current chart's grid, falls back to the design panel's grid, and returns
            // null when neither exists.
            IDatagridView currentGrid = null;
            bool grid = false;

            if (this.openChartsManager != null)
            {
                if (this.openChartsManager.currentChart != null)
                {
                    if (this.openChartsManager.currentChart.currentGrid != null)
                    {
                        grid = true;
                    }
                }
            }
            // The flag is true only when the manager, its current chart and that chart's grid all
            // exist.
            if (grid == true)
            {
                currentGrid = this.openChartsManager.currentChart.currentGrid;
            }
            else if (this.availableDesignsPanelView != null)
            {
                currentGrid = this.availableDesignsPanelView.currentGrid;
            }

            return currentGrid;
        }//End getCurrentGrid()
        #endregion //getCurrentGrid
        #region (mdiParentRefresh)
        /// <summary>
        /// Refreshes the mdi parent of the current chart
        /// </summary>
        private void mdiParentRefresh()
        {
            // Each link in the chain may be null, and a missing chart or parent skips the repaint.
            if (this.openChartsManager != null)
            {
                if (this.openChartsManager.currentChart != null)
                {
                    if (this.openChartsManager.currentChart.mdiParent != null)
                    {
                        this.openChartsManager.currentChart.mdiParent.Refresh();
                    }
                }
            }
        }//End mdiParentRefresh()
        #endregion //mdiParentRefresh

        #region (moduleEnableMenuItems)
        /// <summary>
        /// Enables/Disables the appropriate menu items
        /// </summary>
        private void moduleEnableMenuItems()
        {
            // Goes through the manager's module rather than this.currentModule. With no manager,
            // nothing is recomputed.
            if (this.openChartsManager != null)
            {
                if (this.openChartsManager.currentModule != null)
                {
                    this.openChartsManager.currentModule.EnableMenuItems();
                }
            }
        }//End moduleEnableMenuItems()
        #endregion //(moduleEnableMenuItems)
        #region (IsMenuItemAvailable)
        /// <summary>
        /// Checks to see if the passed in menuitem is enabled, visible and belongs to this module
        /// </summary>
        /// <param name="menuItem"></param>
        private bool IsMenuItemAvailable(MenuItem menuItem)
        {
            // Starts false and turns true only when every check below passes.
            bool isMenuItemAvailable = false;

            if (menuItem != null)
            {
                // Enabled and Visible are those of the main-menu item passed in, so disabling it
                // also blocks its context item and toolbar button.
                if ((menuItem.Enabled == true) && (menuItem.Visible == true))
                {
                    //make sure it's an embrFile menuitem and not something that's on the mdiparent 
                    if (this.mdiParent != null)
                    {
                        if (this.mdiParent.Tag != null && this.mdiParent.Tag.ToString() != null)
                        {
                            if (this.mdiParent.Tag.ToString() != "")
                            {
                                // Example: a Tag of "5" with easyEmbFileModuleID 5 gives true, and
                                // "7" gives false. A non-numeric tag makes Convert.ToInt32 throw a
                                // FormatException.
                                if (System.Convert.ToInt32(this.mdiParent.Tag.ToString()) == easyEmbFileModuleID)
                                {
                                    isMenuItemAvailable = true;
                                }
                            }
                        }
                    }
                }
            }
            return isMenuItemAvailable;
        }//End IsMenuItemAvailable(MenuItem menuItem)
        #endregion //IsMenuItemAvailable(MenuItem menuItem)
        #region (isOpenChart)
        /// <summary>
        /// checks to see if the chart is already opened or not, if it does, then return the index if not, then it returns
        /// 0.
        /// </summary>
        /// <param name="chartTypeID"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        private int isOpenChart(int chartTypeID, int id)
        {
            int result = 0;

            if (this.openChartsManager != null)
            {
                // Linear scan of openedCharts. Null slots are skipped, and the first chart
                // matching both the type and the ID wins.
                IChartView[] openedCharts = this.openChartsManager.openedCharts;
                IChartView chartTemp;
                for (int i = 0; i < openedCharts.Length; i++)
                {
                    chartTemp = openedCharts[i];
                    if (chartTemp != null)
                    {
                        if (chartTemp.CurrentChartTypeID == chartTypeID && chartTemp.currentID == id)
                        {
                            // Returns the chart's own currentChartIndex, not the array position i.
                            // Callers read 0 as not open.
                            result = (int)chartTemp.currentChartIndex;
                            break;
                        }
                    }
                }
            } 

            return result;

        }//End isOpenChart(int chartTypeID, int id)
        #endregion //isOpenChart

    }//End class ToolsMenu
    #endregion //Class ToolsMenu
}//End -> namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.MenuUtility
