/*
 * Builds the Tools menu, the matching right-click context menu and two toolbar buttons for the
 * zalteRex module, and turns their clicks into actions on the open charts, the project tree and
 * the module's dialogs. A constructor stores the parent menu, toolbar, charts manager, project
 * panel and MDI parent, then builds moduleHandler from whatever currentModule it has by then.
 * CreateMenuItems must run before CreateToolBarButtons and CreateContextMenuItems, because it is
 * what creates every control and wires the click handlers. Menu, context and toolbar clicks all
 * reach the same handlers, and each handler follows one order: refresh the MDI parent, test
 * isMenuItemAvailable, act on the current chart or tree selection, then hand back to the module's
 * EnableMenuItems. The EnableMenuItems overloads push enable flags through moduleHandler to all
 * three surfaces, overriding the System Tables flags by module mode and always hiding the Columns
 * item.
 */
using System;
using Microsoft.Win32;
using System.Windows.Forms;

using System.Data;
using System.ComponentModel;
using System.Drawing;

using QuanoLix.easySuite;
using QuanoLix.easySuite.Controllers;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.Controllers.MenuUtility;
using QuanoLix.easySuite.Controllers.MenuUtility.MenuImageLib;
using QuanoLix.easySuite.easyModules.zalteRex;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;
using QuanoLix.easySuite.easyModules.zalteRex.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.zalteRex.Views.ChartView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.PanelView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.DatagridView;
  //<AddReferenceNamespaces>
  using QuanoLix.easySuite.easyModules.zalteRex.Views.AddEditFormView;
  using QuanoLix.easySuite.Views.StatusBarView;
  using QuanoLix.easySuite.easyModules.zalteRex.Views.InfoPanelView;
  using QuanoLix.easySuite.easyModules.zalteRex.Views.TreeViewView;
  using QuanoLix.easySuite.easyModules.zalteRex.Views.LinksView;
  using QuanoLix.easySuite.Views.SendEmailView;
  using QuanoLix.easySuite.Views.ActivationWizard;
  using QuanoLix.easySuite.Views.CheckForUpdatesWizard;
  using QuanoLix.easySuite.Views.AboutView;
  //</AddReferenceNamespaces>


namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.MenuUtility
{
  /// <summary>
  /// Overrides the base menu hooks for the zalteRex Tools menu. It keeps one field per menu item,
  /// context item and toolbar button so that the enable, check and click logic can reach each
  /// control directly, without searching the menu tree.
  /// </summary>
  public class ToolsMenu : IToolsMenu
  {
    #region Member Variables
      // The size of the Tools toolbar's buttons: a 16 pixel image with 3 pixels around it.
      public const int ToolbarButtonDefaultHeight = 22;
      public const int ToolbarButtonDefaultWidth = 23;
      /// <summary>
      /// Image library for the owner-drawn items. It is created in InitializeComponent on the
      /// components container, and each item is then registered with an image key, or with null for
      /// items drawn without an image.
      /// </summary>
      public MenuImage _moduleMenuImages;
      /// <summary>
      /// Every enable, disable and toolbar-size call goes through this handler, and each of those
      /// methods does nothing while it is null. It is built from currentModule as that field stands
      /// when the constructor calls InitializeHandler.
      /// </summary>
      public MenuUtility_Handler moduleHandler;
      //control variables
      public easyModule currentModule;

      //variables regarding the chart views
      public OpenChartsManager openChartsManager;

      //variables regarding the dialogs that are loaded as a result of a menu items being clicked on
      public QuanoLix.easySuite.easyModules.zalteRex.Views.CustomizeColumnsView.CustomizeColumnsForm customizeColumns;
      /// <summary>
      /// Holds the last Sort dialog. That dialog is created inside a using block, so once
      /// ShowDialog returns, this field points to a disposed form.
      /// </summary>
      public QuanoLix.easySuite.easyModules.zalteRex.Views.SortView.SortForm sortForm;
      /// <summary>
      /// Unlike the other dialogs, the Move Rows form can be modeless. menuItemToolsMoveRow_Click
      /// reads this field to decide whether to reuse, focus or recreate it.
      /// </summary>
      public QuanoLix.easySuite.easyModules.zalteRex.Views.MoveRowView.MoveRowForm moveRow;
      /// <summary>
      /// Like the Sort dialog, this one is created in a using block and shown modally, so the field
      /// ends up holding a disposed form.
      /// </summary>
      public QuanoLix.easySuite.easyModules.zalteRex.Views.BackupRecoveryView.BackupRecoveryForm backupRecoverForm;
      /// <summary>
      /// Supplies the tree selection used by the project handlers and the info panel used by the
      /// category handlers. The Add, Edit and Delete Category handlers do nothing while this field
      /// is null.
      /// </summary>
      public QuanoLix.easySuite.easyModules.zalteRex.Views.PanelView.AvailableProjectsPanelView availableProjectsPanelView;


      //tools menu
      public MenuItem menuItemToolsAddCategory;
      public MenuItem menuItemToolsEditCategory;
      public MenuItem menuItemToolsDeleteCategory;
      public MenuItem menuItemToolsSeparator1;
      public MenuItem menuItemToolsAddProject;
      public MenuItem menuItemToolsEditProject;
      public MenuItem menuItemToolsDeleteProject;
      public MenuItem menuItemToolsSeparator2;
      public MenuItem menuItemToolsMoveRow;
      public MenuItem menuItemToolsDeleteRow;
      public MenuItem menuItemToolsSeparator4;
      public MenuItem menuItemToolsReorderColorStops;
      public MenuItem menuItemToolsSeparator5;
      public MenuItem menuItemToolsBackupRecover;
      public MenuItem menuItemToolsSeparator6;
      public MenuItem menuItemToolsCustomizeColumns;
      public MenuItem menuItemToolsHideColumn;
      public MenuItem menuItemToolsSort;
      public MenuItem menuItemToolsSeparator8;
	   /// <summary>
	   /// Parent of the six System Tables entries. The text given to it in InitializeComponent is
	   /// also what SetCheckedStatus searches for, so the two must stay identical.
	   /// </summary>
	   public MenuItem menuItemToolsSystemTables;
		public MenuItem menuItemToolsSystemTablesCategoryItems;
		public MenuItem menuItemToolsSystemTablesRatings;
		public MenuItem menuItemToolsSystemTablesKeywords;
		/// <summary>
		/// Gets a click handler, but every EnableMenuItems overload except the 14-flag one hides
		/// and disables this item.
		/// </summary>
		public MenuItem menuItemToolsSystemTablesColumns;
		public MenuItem menuItemToolsSystemTablesProjects;
		public MenuItem menuItemToolsSystemTablesSeparator1;
      
      /// <summary>
      /// Their Tag strings are the keys that toolBar_ButtonClick switches on. The buttons have no
      /// handlers of their own.
      /// </summary>
      public ToolBarButton toolBarButtonToolsDeleteRow;
      public ToolBarButton toolBarButtonToolsMoveRow;

		//context menu
		public MenuItem contextMenuItemToolsAddCategory;
		/// <summary>
		/// Context items mirror the Tools items and are wired to the same click methods. Enabling
		/// and disabling them goes through EnableContextMenuItem rather than EnableMenuItem.
		/// </summary>
		public MenuItem contextMenuItemToolsEditCategory;
		public MenuItem contextMenuItemToolsDeleteCategory;
		public MenuItem contextMenuItemToolsSeparator1;
		public MenuItem contextMenuItemToolsAddProject;
		public MenuItem contextMenuItemToolsEditProject;
		public MenuItem contextMenuItemToolsDeleteProject;
		public MenuItem contextMenuItemToolsViewCategoryItemProjects;
		public MenuItem contextMenuItemToolsViewKeywordProjects;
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
    #endregion

    #region Constructors
      /// <summary>
      /// Here currentModule is still null when InitializeHandler and SetDefaultWindowSettings run.
      /// moduleHandler is therefore built without a module, and the default window location, size
      /// and state stay unset.
      /// </summary>
      public ToolsMenu()
      {
        InitializeHandler();
        SetDefaultWindowSettings();
        methodsPreviouslyAppended = false;
      }

      /// <summary>
      /// Records the parent menu and toolbar but, as in the parameterless constructor, builds the
      /// handler before any module is known. Clicks then find no charts manager and no panel view.
      /// </summary>
      public ToolsMenu(MenuItem parentMenuItem, ToolBar parenttoolbar)
      {
        InitializeHandler();
        SetDefaultWindowSettings();
        this.parentMenuItem = parentMenuItem;
        this.parentToolBar = parenttoolbar;
        methodsPreviouslyAppended = false;
      }

      /// <summary>
      /// When openchartsmanager is null, currentModule stays null and the handler and window
      /// defaults are built without a module. Every handler then skips its chart work and only
      /// refreshes the enable states.
      /// </summary>
      public ToolsMenu(MenuItem parentMenuItem, ToolBar parenttoolbar, OpenChartsManager openchartsmanager)
      {
        // InitializeHandler and SetDefaultWindowSettings run after currentModule is copied from
        // the charts manager, so they see the real module.
        this.parentMenuItem = parentMenuItem;
        this.parentToolBar = parenttoolbar;
        this.openChartsManager = openchartsmanager;
        if(this.openChartsManager != null)
        {
          this.currentModule = this.openChartsManager.currentModule;
        }
        InitializeHandler();
        SetDefaultWindowSettings();
        methodsPreviouslyAppended = false;
      }

      /// <summary>
      /// The only constructor that sets availableProjectsPanelView, mdiParent and suiteStatusBar.
      /// isMenuItemAvailable needs mdiParent, and it returns false while mdiParent is null, so this
      /// constructor is the one under which clicks do anything.
      /// </summary>
      public ToolsMenu(MenuItem parentMenuItem, ToolBar parenttoolbar, OpenChartsManager openchartsmanager,
        AvailableProjectsPanelView availableprojectspanelview, Form mdiparent, SuiteStatusBar suitestatusbar)
      {
        this.parentMenuItem = parentMenuItem;
        this.parentToolBar = parenttoolbar;
        this.openChartsManager = openchartsmanager;
        if (this.openChartsManager != null)
        {
          this.currentModule = this.openChartsManager.currentModule;
        }
        this.availableProjectsPanelView = availableprojectspanelview;
        this.mdiParent = mdiparent;
        this.suiteStatusBar = suitestatusbar;
        InitializeHandler();
        SetDefaultWindowSettings();
        methodsPreviouslyAppended = false;
      }
    #endregion

    #region Methods
      /// <summary>
      /// Creates every Tools item, System Tables sub-item, toolbar button and context item, and
      /// sets each one as owner-drawn with its accelerator text and image key. Separators are items
      /// whose text is "-". The System Tables submenu gets its six children through AddRange, with
      /// Projects first, then a separator, then Categories, Ratings, Keywords and Columns. The
      /// toolbar buttons get the Tag strings that toolBar_ButtonClick matches, so renaming a tag
      /// there breaks routing. Calling this a second time replaces every field with new controls
      /// and leaves the old ones orphaned.
      /// </summary>
      private void InitializeComponent()
      {      
        //create components
        this.components = new System.ComponentModel.Container();  //the components are set in this namespace
        System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ToolsMenu));

        this.menuItemToolsAddCategory = new MenuItem();
        this.menuItemToolsEditCategory = new MenuItem();
        this.menuItemToolsDeleteCategory = new MenuItem();
        this.menuItemToolsSeparator1 = new MenuItem();
        this.menuItemToolsAddProject = new MenuItem();
        this.menuItemToolsEditProject = new MenuItem();
        this.menuItemToolsDeleteProject = new MenuItem();
        this.menuItemToolsSeparator2 = new MenuItem();
        this.menuItemToolsMoveRow = new MenuItem();
        this.menuItemToolsDeleteRow = new MenuItem();
        this.menuItemToolsSeparator4 = new MenuItem();
        this.menuItemToolsReorderColorStops = new MenuItem();
        this.menuItemToolsSeparator5 = new MenuItem();
        this.menuItemToolsBackupRecover = new MenuItem();
        this.menuItemToolsSeparator6 = new MenuItem();
        this.menuItemToolsCustomizeColumns = new MenuItem();
        this.menuItemToolsHideColumn = new MenuItem();
        this.menuItemToolsSort = new MenuItem();
        this.menuItemToolsSeparator8 = new MenuItem();
		  this.menuItemToolsSystemTables = new MenuItem();
		  this.menuItemToolsSystemTablesCategoryItems = new MenuItem();
		  this.menuItemToolsSystemTablesRatings = new MenuItem();
		  this.menuItemToolsSystemTablesKeywords = new MenuItem();
		  this.menuItemToolsSystemTablesColumns = new MenuItem();
		  this.menuItemToolsSystemTablesProjects = new MenuItem();
		  this.menuItemToolsSystemTablesSeparator1 = new MenuItem();
        this.toolBarButtonToolsDeleteRow = new ToolBarButton();
        this.toolBarButtonToolsMoveRow = new ToolBarButton();

	 //context menu (items previously defined in the tools menu)
		this.contextMenuItemToolsAddCategory = new MenuItem();
		this.contextMenuItemToolsEditCategory = new MenuItem();
		this.contextMenuItemToolsDeleteCategory = new MenuItem();
		this.contextMenuItemToolsSeparator1 = new MenuItem();
		this.contextMenuItemToolsAddProject = new MenuItem();
		this.contextMenuItemToolsEditProject = new MenuItem();
		this.contextMenuItemToolsDeleteProject = new MenuItem();
		this.contextMenuItemToolsViewCategoryItemProjects = new MenuItem();
		this.contextMenuItemToolsViewKeywordProjects = new MenuItem();
		this.contextMenuItemToolsSeparator2 = new MenuItem();
		this.contextMenuItemToolsDeleteRow = new MenuItem();
		this.contextMenuItemToolsSeparator3 = new MenuItem();
		this.contextMenuItemToolsReorderColorStops = new MenuItem();
		this.contextMenuItemToolsCustomizeColumns = new MenuItem();
		this.contextMenuItemToolsHideColumn = new MenuItem();
		this.contextMenuItemToolsSort = new MenuItem();
		this.contextMenuItemToolsSeparator4 = new MenuItem();
		this.contextMenuItemToolsMoveRow = new MenuItem();
	   this.contextMenuItemToolsSeparator5 = new MenuItem();	
	   this.contextMenuItemToolsSeparator6 = new MenuItem();


      //menu images
      this._moduleMenuImages = new MenuImage(components);
      this._moduleMenuImages.SetImages();
      
      //Add Category
      this.menuItemToolsAddCategory.Index = 7;
      this._moduleMenuImages.SetMenuImage(this.menuItemToolsAddCategory, "66");
      this.menuItemToolsAddCategory.OwnerDraw = true;
      this.menuItemToolsAddCategory.Text = "&Add Category";
      
      //Edit Category
      this.menuItemToolsEditCategory.Index = 7;
      this._moduleMenuImages.SetMenuImage(this.menuItemToolsEditCategory, "67");
      this.menuItemToolsEditCategory.OwnerDraw = true;
      this.menuItemToolsEditCategory.Text = "&Edit Category";

      //Delete Category
      this.menuItemToolsDeleteCategory.Index = 7;
      this._moduleMenuImages.SetMenuImage(this.menuItemToolsDeleteCategory, "15");
      this.menuItemToolsDeleteCategory.OwnerDraw = true;
      this.menuItemToolsDeleteCategory.Text = "&Delete Category";
      
      //Separator 1
      this.menuItemToolsSeparator1.Index = 10;
      this._moduleMenuImages.SetMenuImage(this.menuItemToolsSeparator1, null);
      this.menuItemToolsSeparator1.OwnerDraw = true;
      this.menuItemToolsSeparator1.Text = "-";

      //Add Project
      this.menuItemToolsAddProject.Index = 7;
      this._moduleMenuImages.SetMenuImage(this.menuItemToolsAddProject, "66");
      this.menuItemToolsAddProject.OwnerDraw = true;
      this.menuItemToolsAddProject.Text = "&Add Project";

      //Edit Project
      this.menuItemToolsEditProject.Index = 7;
      this._moduleMenuImages.SetMenuImage(this.menuItemToolsEditProject, "67");
      this.menuItemToolsEditProject.OwnerDraw = true;
      this.menuItemToolsEditProject.Text = "&Edit Project";

      //Delete Project
      this.menuItemToolsDeleteProject.Index = 7;
      this._moduleMenuImages.SetMenuImage(this.menuItemToolsDeleteProject, "15");
      this.menuItemToolsDeleteProject.OwnerDraw = true;
      this.menuItemToolsDeleteProject.Text = "&Delete Project";

      //Separator 2
      this.menuItemToolsSeparator2.Index = 10;
      this._moduleMenuImages.SetMenuImage(this.menuItemToolsSeparator2, null);
      this.menuItemToolsSeparator2.OwnerDraw = true;
      this.menuItemToolsSeparator2.Text = "-";

      //Delete Row
      this.menuItemToolsDeleteRow.Index = 7;
      this._moduleMenuImages.SetMenuImage(this.menuItemToolsDeleteRow, "15");
      this.menuItemToolsDeleteRow.OwnerDraw = true;
      this.menuItemToolsDeleteRow.Text = "&Delete Row";

      //Reorder Color Stops
      this.menuItemToolsReorderColorStops.Index = 9;
      this._moduleMenuImages.SetMenuImage(this.menuItemToolsReorderColorStops, null);
      this.menuItemToolsReorderColorStops.OwnerDraw = true;
      this.menuItemToolsReorderColorStops.Text = "Re&order Rows";

      //Separator 4
      this.menuItemToolsSeparator4.Index = 10;
      this._moduleMenuImages.SetMenuImage(this.menuItemToolsSeparator4, null);
      this.menuItemToolsSeparator4.OwnerDraw = true;
      this.menuItemToolsSeparator4.Text = "-";

      //Move Rows
      this.menuItemToolsMoveRow.Index = 11;
      this._moduleMenuImages.SetMenuImage(this.menuItemToolsMoveRow, "65");
      this.menuItemToolsMoveRow.OwnerDraw = true;
      this.menuItemToolsMoveRow.Text = "Move Rows";

      //Separator 8
      this.menuItemToolsSeparator8.Index = 12;
      this._moduleMenuImages.SetMenuImage(this.menuItemToolsSeparator8, null);
      this.menuItemToolsSeparator8.OwnerDraw = true;
      this.menuItemToolsSeparator8.Text = "-";

      //Customize Columns
      this.menuItemToolsCustomizeColumns.Index = 13;
      this._moduleMenuImages.SetMenuImage(this.menuItemToolsCustomizeColumns, null);
      this.menuItemToolsCustomizeColumns.OwnerDraw = true;
      this.menuItemToolsCustomizeColumns.Text = "C&ustomize Columns...";
    
      //Hide Column
      this.menuItemToolsHideColumn.Index = 13;
      this._moduleMenuImages.SetMenuImage(this.menuItemToolsHideColumn, null);
      this.menuItemToolsHideColumn.OwnerDraw = true;
      this.menuItemToolsHideColumn.Text = "&Hide Column...";
    
      //Sort
      this.menuItemToolsSort.Index = 13;
      this._moduleMenuImages.SetMenuImage(this.menuItemToolsSort, null);
      this.menuItemToolsSort.OwnerDraw = true;
      this.menuItemToolsSort.Text = "Sort...";

      //Separator 5
      this.menuItemToolsSeparator5.Index = 14;
      this._moduleMenuImages.SetMenuImage(this.menuItemToolsSeparator5, null);
      this.menuItemToolsSeparator5.OwnerDraw = true;
      this.menuItemToolsSeparator5.Text = "-";

      //Separator 6
      this.menuItemToolsSeparator6.Index = 17;
      this._moduleMenuImages.SetMenuImage(this.menuItemToolsSeparator6, null);
      this.menuItemToolsSeparator6.OwnerDraw = true;
      this.menuItemToolsSeparator6.Text = "-";

      //Backup/Recover
      this.menuItemToolsBackupRecover.Index = 18;
      this._moduleMenuImages.SetMenuImage(this.menuItemToolsBackupRecover, null);
      this.menuItemToolsBackupRecover.OwnerDraw = true;
      this.menuItemToolsBackupRecover.Text = "&Backup/Recover...";

	   //System Tables
		this.menuItemToolsSystemTables.Index = 20;
      this._moduleMenuImages.SetMenuImage(this.menuItemToolsSystemTables, null);
		this.menuItemToolsSystemTables.MenuItems.AddRange (new MenuItem[] 
			{
			this.menuItemToolsSystemTablesProjects,
			this.menuItemToolsSystemTablesSeparator1,
			this.menuItemToolsSystemTablesCategoryItems,
			this.menuItemToolsSystemTablesRatings,
			this.menuItemToolsSystemTablesKeywords,
			this.menuItemToolsSystemTablesColumns});
		this.menuItemToolsSystemTables.OwnerDraw = true;
		this.menuItemToolsSystemTables.Text = "System &Tables";
		//System Tables -> Projects
		this.menuItemToolsSystemTablesProjects.Index = 0;
		this._moduleMenuImages.SetMenuImage(this.menuItemToolsSystemTablesProjects, null);
		this.menuItemToolsSystemTablesProjects.OwnerDraw = true;
		this.menuItemToolsSystemTablesProjects.Text = "&Projects";
		//System Tables -> Separator
		this.menuItemToolsSystemTablesSeparator1.Index = 1;
		this._moduleMenuImages.SetMenuImage(this.menuItemToolsSystemTablesSeparator1, null);
		this.menuItemToolsSystemTablesSeparator1.OwnerDraw = true;
		this.menuItemToolsSystemTablesSeparator1.Text = "-";
		//System Tables -> Category Items
		this.menuItemToolsSystemTablesCategoryItems.Index = 2;
		this._moduleMenuImages.SetMenuImage(this.menuItemToolsSystemTablesCategoryItems, null);
		this.menuItemToolsSystemTablesCategoryItems.OwnerDraw = true;
		this.menuItemToolsSystemTablesCategoryItems.Text = "&Categories";
		//System Tables -> Ratings
		this.menuItemToolsSystemTablesRatings.Index = 3;
		this._moduleMenuImages.SetMenuImage(this.menuItemToolsSystemTablesRatings, null);
		this.menuItemToolsSystemTablesRatings.OwnerDraw = true;
		this.menuItemToolsSystemTablesRatings.Text = "&Ratings";
		//System Tables -> Keywords
		this.menuItemToolsSystemTablesKeywords.Index = 4;
		this._moduleMenuImages.SetMenuImage(this.menuItemToolsSystemTablesKeywords, null);
		this.menuItemToolsSystemTablesKeywords.OwnerDraw = true;
		this.menuItemToolsSystemTablesKeywords.Text = "&Keywords";
		//System Tables -> Columns
		this.menuItemToolsSystemTablesColumns.Index = 5;
		this._moduleMenuImages.SetMenuImage(this.menuItemToolsSystemTablesColumns, null);
		this.menuItemToolsSystemTablesColumns.OwnerDraw = true;
		this.menuItemToolsSystemTablesColumns.Text = "Columns";

      //Delete Row
      this.toolBarButtonToolsDeleteRow.ImageIndex = 15;
      this.toolBarButtonToolsDeleteRow.Tag = "ToolsDeleteRow";
      this.toolBarButtonToolsDeleteRow.ToolTipText = "Delete Row";

      //Move Rows
      this.toolBarButtonToolsMoveRow.ImageIndex = 65;
      this.toolBarButtonToolsMoveRow.Tag = "ToolsMoveRow";
      this.toolBarButtonToolsMoveRow.ToolTipText = "Move Thread";

	   //context menu items (previously defined with the tools menus) 
      //Add Category		
		this.contextMenuItemToolsAddCategory.Index = 7;
		this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsAddCategory, "66");
		this.contextMenuItemToolsAddCategory.OwnerDraw = true;
		this.contextMenuItemToolsAddCategory.Text = "&Add Category";

      //Edit Category
		this.contextMenuItemToolsEditCategory.Index = 7;
		this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsEditCategory, "67");
		this.contextMenuItemToolsEditCategory.OwnerDraw = true;
		this.contextMenuItemToolsEditCategory.Text = "&Edit Category";

		//Delete Category
		this.contextMenuItemToolsDeleteCategory.Index = 7;
		this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsDeleteCategory, "15");
		this.contextMenuItemToolsDeleteCategory.OwnerDraw = true;
		this.contextMenuItemToolsDeleteCategory.Text = "&Delete Category";

      //Separator 1
		this.contextMenuItemToolsSeparator1.Index = 10;
		this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsSeparator1, null);
		this.contextMenuItemToolsSeparator1.OwnerDraw = true;
		this.contextMenuItemToolsSeparator1.Text = "-";

		//Add Project
		this.contextMenuItemToolsAddProject.Index = 7;
		this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsAddProject, "66");
		this.contextMenuItemToolsAddProject.OwnerDraw = true;
		this.contextMenuItemToolsAddProject.Text = "&Add Project";

      //Edit Project
		this.contextMenuItemToolsEditProject.Index = 7;
		this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsEditProject, "67");
		this.contextMenuItemToolsEditProject.OwnerDraw = true;
		this.contextMenuItemToolsEditProject.Text = "&Edit Project";

		//Delete Project
		this.contextMenuItemToolsDeleteProject.Index = 7;
		this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsDeleteProject, "15");
		this.contextMenuItemToolsDeleteProject.OwnerDraw = true;
		this.contextMenuItemToolsDeleteProject.Text = "&Delete Project";

      //Separator 2
		this.contextMenuItemToolsSeparator2.Index = 10;
		this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsSeparator2, null);
		this.contextMenuItemToolsSeparator2.OwnerDraw = true;
		this.contextMenuItemToolsSeparator2.Text = "-";

		//View Projects By Category
      this.contextMenuItemToolsViewCategoryItemProjects.Index = 7;
      this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsViewCategoryItemProjects, null);
      this.contextMenuItemToolsViewCategoryItemProjects.OwnerDraw = true;
      this.contextMenuItemToolsViewCategoryItemProjects.Text = "&View Projects By Category";

      //View Projects By Keyword
      this.contextMenuItemToolsViewKeywordProjects.Index = 7;
      this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsViewKeywordProjects, null);
      this.contextMenuItemToolsViewKeywordProjects.OwnerDraw = true;
      this.contextMenuItemToolsViewKeywordProjects.Text = "&View Projects By Keyword";

      //Separator 3
		this.contextMenuItemToolsSeparator3.Index = 10;
		this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsSeparator3, null);
		this.contextMenuItemToolsSeparator3.OwnerDraw = true;
		this.contextMenuItemToolsSeparator3.Text = "-";

		//Delete Row
		this.contextMenuItemToolsDeleteRow.Index = 7;
		this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsDeleteRow, "15");
		this.contextMenuItemToolsDeleteRow.OwnerDraw = true;
		this.contextMenuItemToolsDeleteRow.Text = "Delete Row";

      //Separator 4
		this.contextMenuItemToolsSeparator4.Index = 8;
		this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsSeparator4, null);
		this.contextMenuItemToolsSeparator4.OwnerDraw = true;
		this.contextMenuItemToolsSeparator4.Text = "-";

		//reorder rows
		this.contextMenuItemToolsReorderColorStops.Index = 9;
		this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsReorderColorStops, null);
		this.contextMenuItemToolsReorderColorStops.OwnerDraw = true;
		this.contextMenuItemToolsReorderColorStops.Text = "Reorder Rows";

      //Customize Columns
		this.contextMenuItemToolsCustomizeColumns.Index = 13;
		this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsCustomizeColumns, null);
		this.contextMenuItemToolsCustomizeColumns.OwnerDraw = true;
		this.contextMenuItemToolsCustomizeColumns.Text = "Customize Columns...";
    
      //Hide Column
      this.contextMenuItemToolsHideColumn.Index = 13;
      this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsHideColumn, null);
      this.contextMenuItemToolsHideColumn.OwnerDraw = true;
      this.contextMenuItemToolsHideColumn.Text = "Hide Columns...";

		//Sort
      this.contextMenuItemToolsSort.Index = 13;
      this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsSort, null);
      this.contextMenuItemToolsSort.OwnerDraw = true;
      this.contextMenuItemToolsSort.Text = "Sort...";

      //Separator 5
		this.contextMenuItemToolsSeparator5.Index = 10;
		this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsSeparator5, null);
		this.contextMenuItemToolsSeparator5.OwnerDraw = true;
		this.contextMenuItemToolsSeparator5.Text = "-";

		//Move Rows
		this.contextMenuItemToolsMoveRow.Index = 11;
		this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsMoveRow, "65");
		this.contextMenuItemToolsMoveRow.OwnerDraw = true;
		this.contextMenuItemToolsMoveRow.Text = "Move Rows";

      //Separator 6
		this.contextMenuItemToolsSeparator6.Index = 3;
		this._moduleMenuImages.SetMenuImage(this.contextMenuItemToolsSeparator6, null);
		this.contextMenuItemToolsSeparator6.OwnerDraw = true;
		this.contextMenuItemToolsSeparator6.Text = "-";
      }

      /// <summary>
      /// Builds a fresh handler from currentModule each time it is called. The constructors call it
      /// after copying the module from the charts manager, so that the handler sees that module.
      /// </summary>
      public override void InitializeHandler()
      {
        this.moduleHandler = new MenuUtility_Handler(this.currentModule);
      }
      
      /// <summary>
      /// Copies the new-chart window location, size and state from the module preferences. These
      /// defaults are passed to every OpenChart call that takes a window geometry. With no module
      /// or no preference object, the fields keep whatever values they already had.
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
          }
        }
      }
      
      /// <summary>
      /// Builds the Tools menu array from the freshly created items and wires their click events.
      /// It must be called before CreateToolBarButtons and CreateContextMenuItems, because only
      /// InitializeComponent creates the controls those two methods read.
      /// </summary>
      public override void CreateMenuItems()
      {
        // Runs first, so that the array below and SetClickEvents see real MenuItem objects rather
        // than nulls.
        InitializeComponent();

        //tools menu
			this.menuItems = new MenuItem[] 
			{
			this.menuItemToolsAddCategory,
			this.menuItemToolsEditCategory,
			this.menuItemToolsDeleteCategory,
			this.menuItemToolsSeparator1,
			this.menuItemToolsAddProject,
			this.menuItemToolsEditProject,
			this.menuItemToolsDeleteProject,
			this.menuItemToolsSeparator2,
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
			this.menuItemToolsSystemTables};

        //create menu item events
        this.SetClickEvents();
      }

      /// <summary>
      /// Packs the two toolbar buttons into an array, sizes the parent toolbar and subscribes to
      /// its ButtonClick. Each call adds one more subscription, so a toolbar click would then run
      /// the handler once per call.
      /// </summary>
      public override void CreateToolBarButtons()
      {
        this.toolBarButtons = new ToolBarButton[] 
			  {
			  this.toolBarButtonToolsDeleteRow,
			  this.toolBarButtonToolsMoveRow};

        //Set ToolBarButton size.
        int ButtonHeight = ToolbarButtonDefaultHeight;
        int ButtonWidth = ToolbarButtonDefaultWidth;
        // The 22 by 23 size is applied to the whole parent toolbar through the handler, not to
        // each button, and only when a handler exists.
        if (this.moduleHandler != null)
        {
          this.moduleHandler.SetToolBarSize(ButtonHeight, ButtonWidth, this.parentToolBar);
        }

        if (this.parentToolBar != null)
        {
          // This is the single entry point for both buttons. A parent toolbar that also holds
          // other buttons sends their clicks here too, and toolBar_ButtonClick ignores any tag it
          // does not know.
          this.parentToolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
        }
      }

		/// <summary>
		/// Sets the order in which the context items appear in the context menu array. This array
		/// has no Add Category separator pair for View Projects By Category, and the Tools menu
		/// lays its items out differently.
		/// </summary>
		public override void CreateContextMenuItems()
		{
			this.contextMenuItems = new MenuItem[] 
			{
			this.contextMenuItemToolsAddCategory,
			this.contextMenuItemToolsEditCategory,
			this.contextMenuItemToolsDeleteCategory,
			this.contextMenuItemToolsSeparator1,
			this.contextMenuItemToolsAddProject,
			this.contextMenuItemToolsEditProject,
			this.contextMenuItemToolsDeleteProject,
			this.contextMenuItemToolsViewKeywordProjects,
			this.contextMenuItemToolsSeparator2,
			this.contextMenuItemToolsDeleteRow,
			this.contextMenuItemToolsSeparator4,
			this.contextMenuItemToolsReorderColorStops,
			this.contextMenuItemToolsSeparator5,
			this.contextMenuItemToolsMoveRow,
			this.contextMenuItemToolsSeparator6,
			this.contextMenuItemToolsCustomizeColumns, 
			this.contextMenuItemToolsHideColumn,
			this.contextMenuItemToolsSort
			};
		}

      /// <summary>
      /// Attaches click handlers to the Tools items, the System Tables sub-items and the context
      /// items. Each attach is guarded against a null field, so the method runs without error even
      /// before InitializeComponent has created the controls.
      /// </summary>
      public override void SetClickEvents()
      {
        // Attachments happen only while methodsPreviouslyAppended is false. Every constructor sets
        // it false, so a second call on the same instance attaches every handler again.
        if (!(this.methodsPreviouslyAppended))
        {
          //tools menu
          if (this.menuItemToolsAddCategory != null)
          {
            this.menuItemToolsAddCategory.Click += new System.EventHandler(this.menuItemToolsAddCategory_Click);
          }
          if (this.menuItemToolsEditCategory != null)
          {
            this.menuItemToolsEditCategory.Click += new System.EventHandler(this.menuItemToolsEditCategory_Click);
          }
          if (this.menuItemToolsDeleteCategory != null)
          {
            this.menuItemToolsDeleteCategory.Click += new System.EventHandler(this.menuItemToolsDeleteCategory_Click);
          }
          if (this.menuItemToolsAddProject != null)
          {
            this.menuItemToolsAddProject.Click += new System.EventHandler(this.menuItemToolsAddProject_Click);
          }
          if (this.menuItemToolsEditProject != null)
          {
            this.menuItemToolsEditProject.Click += new System.EventHandler(this.menuItemToolsEditProject_Click);
          }
          if (this.menuItemToolsDeleteProject != null)
          {
            this.menuItemToolsDeleteProject.Click += new System.EventHandler(this.menuItemToolsDeleteProject_Click);
          }
          if (this.menuItemToolsDeleteRow != null)
          {
            this.menuItemToolsDeleteRow.Click += new System.EventHandler(this.menuItemToolsDeleteRow_Click);
          }
          if (this.menuItemToolsReorderColorStops != null)
          {
            this.menuItemToolsReorderColorStops.Click += new System.EventHandler(this.menuItemToolsReorderColorStops_Click);
          }
          if (this.menuItemToolsMoveRow != null)
          {
            this.menuItemToolsMoveRow.Click += new System.EventHandler(this.menuItemToolsMoveRow_Click);
          }
          if (this.menuItemToolsCustomizeColumns != null)
          {
            this.menuItemToolsCustomizeColumns.Click += new System.EventHandler(this.menuItemToolsCustomizeColumns_Click);
          }
          if (this.menuItemToolsHideColumn != null)
          {
            this.menuItemToolsHideColumn.Click += new System.EventHandler(this.menuItemToolsHideColumn_Click);
          }
          if (this.menuItemToolsSort != null)
          {
            this.menuItemToolsSort.Click += new System.EventHandler(this.menuItemToolsSort_Click);
          }
          if (this.menuItemToolsBackupRecover != null)
          {
            this.menuItemToolsBackupRecover.Click += new System.EventHandler(this.menuItemToolsBackupRecover_Click);
          }
          if (this.menuItemToolsSystemTablesCategoryItems != null)
          {
            this.menuItemToolsSystemTablesCategoryItems.Click += new System.EventHandler(this.menuItemToolsSystemTablesCategoryItems_Click);
          }
          if (this.menuItemToolsSystemTablesRatings != null)
          {
            this.menuItemToolsSystemTablesRatings.Click += new System.EventHandler(this.menuItemToolsSystemTablesRatings_Click);
          }
          if (this.menuItemToolsSystemTablesKeywords != null)
          {
            this.menuItemToolsSystemTablesKeywords.Click += new System.EventHandler(this.menuItemToolsSystemTablesKeywords_Click);
          }
          if (this.menuItemToolsSystemTablesColumns != null)
          {
            this.menuItemToolsSystemTablesColumns.Click += new System.EventHandler(this.menuItemToolsSystemTablesColumns_Click);
          }
          if (this.menuItemToolsSystemTablesProjects != null)
          {
            this.menuItemToolsSystemTablesProjects.Click += new System.EventHandler(this.menuItemToolsSystemTablesProjects_Click);
          }

			//context menu items
			if (this.contextMenuItemToolsAddCategory != null)
			{
				// Context items reuse the Tools click methods. Those methods test availability
				// against the Tools menu field rather than the clicked context item, so a context
				// click works only while the matching Tools item is enabled and visible.
				this.contextMenuItemToolsAddCategory.Click += new System.EventHandler(this.menuItemToolsAddCategory_Click);
			}
			if (this.contextMenuItemToolsEditCategory != null)
			{
				this.contextMenuItemToolsEditCategory.Click += new System.EventHandler(this.menuItemToolsEditCategory_Click);
			}
			if (this.contextMenuItemToolsDeleteCategory != null)
			{
				this.contextMenuItemToolsDeleteCategory.Click += new System.EventHandler(this.menuItemToolsDeleteCategory_Click);
			}
			if (this.contextMenuItemToolsAddProject != null)
			{
				this.contextMenuItemToolsAddProject.Click += new System.EventHandler(this.menuItemToolsAddProject_Click);
			}
			if (this.contextMenuItemToolsEditProject != null)
			{
				this.contextMenuItemToolsEditProject.Click += new System.EventHandler(this.menuItemToolsEditProject_Click);
			}
			if (this.contextMenuItemToolsDeleteProject != null)
			{
				this.contextMenuItemToolsDeleteProject.Click += new System.EventHandler(this.menuItemToolsDeleteProject_Click);
			}
			if (this.contextMenuItemToolsViewKeywordProjects != null)
			{
				this.contextMenuItemToolsViewKeywordProjects.Click += new System.EventHandler(this.menuItemToolsViewKeywordProjects_Click);
			}
			if (this.contextMenuItemToolsDeleteRow != null)
			{
				this.contextMenuItemToolsDeleteRow.Click += new System.EventHandler(this.menuItemToolsDeleteRow_Click);
			}
			if (this.contextMenuItemToolsReorderColorStops != null)
			{
				this.contextMenuItemToolsReorderColorStops.Click += new System.EventHandler(this.menuItemToolsReorderColorStops_Click);
			}
			if (this.contextMenuItemToolsMoveRow != null)
			{
				this.contextMenuItemToolsMoveRow.Click += new System.EventHandler(this.menuItemToolsMoveRow_Click);
			}
			if (this.contextMenuItemToolsCustomizeColumns != null)
			{
				this.contextMenuItemToolsCustomizeColumns.Click += new System.EventHandler(this.menuItemToolsCustomizeColumns_Click);
			}
			if (this.contextMenuItemToolsHideColumn != null)
			{
				this.contextMenuItemToolsHideColumn.Click += new System.EventHandler(this.menuItemToolsHideColumn_Click);
			}
			if (this.contextMenuItemToolsSort != null)
			{
				this.contextMenuItemToolsSort.Click += new System.EventHandler(this.menuItemToolsSort_Click);
			}
        }     
      }      

      //////////////////////////////
      //Event Handlers

      //Tools Menu Event Methods
      public void menuItemToolsAddCategory_Click(object sender, System.EventArgs e)
      {
        // Each handler refreshes the current chart's MDI parent before testing availability, so
        // the window is repainted even when the click is then ignored.
        this.mdiParentRefresh();
        if (this.isMenuItemAvailable(this.menuItemToolsAddCategory))
        {
          if (this.availableProjectsPanelView != null)
          {
            if(this.availableProjectsPanelView.currentInfoPanelView != null)
            {
              // The category add, edit and delete actions are delegated to the info panel's own
              // button handlers, with the menu click's sender and event arguments passed through
              // unchanged.
              this.availableProjectsPanelView.currentInfoPanelView.buttonAdd_Click(sender, e);
            }
          }
          
          this.moduleEnableMenuItems();
        }
      }

      /// <summary>
      /// Same flow as Add Category, but forwards to the info panel's Edit button. Nothing happens
      /// beyond the enable refresh when the panel view or its info panel is null.
      /// </summary>
      public void menuItemToolsEditCategory_Click(object sender, System.EventArgs e)
      {
        this.mdiParentRefresh();
        if (this.isMenuItemAvailable(this.menuItemToolsEditCategory))
        {
          if (this.availableProjectsPanelView != null)
          {
            if (this.availableProjectsPanelView.currentInfoPanelView != null)
            {
              this.availableProjectsPanelView.currentInfoPanelView.buttonEdit_Click(sender, e);
            }
          }
          this.moduleEnableMenuItems();
        }
      }

      /// <summary>
      /// Forwards to the info panel's Delete button. Any confirmation or removal logic belongs to
      /// that panel method, not to this menu.
      /// </summary>
      public void menuItemToolsDeleteCategory_Click(object sender, System.EventArgs e)
      {
        this.mdiParentRefresh();
        if (this.isMenuItemAvailable(this.menuItemToolsDeleteCategory))
        {
          if (this.availableProjectsPanelView != null)
          {
            if (this.availableProjectsPanelView.currentInfoPanelView != null)
            {
              this.availableProjectsPanelView.currentInfoPanelView.buttonDelete_Click(sender, e);
            }
          }
          this.moduleEnableMenuItems();
        }
      }
      
		/// <summary>
		/// Adding a project either goes to the links view of a category or keyword dual chart, or
		/// opens the project detail links view, linked to the category selected in the tree when
		/// there is one.
		/// </summary>
		public void menuItemToolsAddProject_Click(object sender, System.EventArgs e)
      {
        this.mdiParentRefresh();
        if (this.isMenuItemAvailable(this.menuItemToolsAddProject))
        {
			  if (this.openChartsManager != null)
			  {  
				  bool hasProjectDetailLinksView = false;
				  // Parsing the enum member's own name back gives the same integer as casting
				  // ProjectDetailLinksView directly.
				  int projectDetailLinksViewID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.ProjectDetailLinksView.ToString());
				  
				  // These two chart types carry a project-detail links view, so add, edit and
				  // delete go to that links view instead of the tree selection; any other chart
				  // type, the Projects table among them, falls through to the tree-based path.
				  switch (this.openChartsManager.currentChart?.CurrentChartTypeID)
				  {
					  //dual charts
					  case (int)IChartView.ChartTypes.CategoryProjectsTopDownView:
						  hasProjectDetailLinksView = true;
						  break;
					  case (int)IChartView.ChartTypes.KeywordProjectsTopDownView:
						  hasProjectDetailLinksView = true;
						  break;
				  }

				  //the only places where adding a project is appropriate
				  //1. the project details linksview 
				  //2. and the Projects table itself (via the tools menu)
				  if(!hasProjectDetailLinksView)  
				  {
					  // 0 means that no category item is selected, and it selects the OpenChart
					  // overload that takes no linked id.
					  int linkedID = 0;
                        
					  CategoryItems categoryitem = new CategoryItems();
                        if (this.availableProjectsPanelView != null)
                        {
                            if (this.availableProjectsPanelView.currentTreeViewView != null)
                            {
                                //check the linkedID
                                System.Windows.Forms.TreeNode currentTreeNode = this.availableProjectsPanelView.currentTreeViewView.GetCurrentTreeNode();
                                if (currentTreeNode != null)
                                {
                                    // Tree nodes carry their DataRow in Tag, and the row's table
                                    // name tells which kind of node is selected.
                                    DataRow row = (DataRow)currentTreeNode.Tag;
                                    if (row != null)
                                    {
                                        string tablename = row.Table.TableName;
                                        // The comparison is case-insensitive through ToUpper. A
                                        // row from the table "CategoryItem" with CATEGORYITEMID 12
                                        // gives linkedID 12, while a project or keyword node
                                        // leaves linkedID at 0.
                                        if (tablename.ToUpper() == "CATEGORYITEM")
                                        {
                                            // The id goes through ToString and Convert.ToInt32, so
                                            // a DBNull value in that column becomes an empty
                                            // string and Convert throws.
                                            linkedID = Convert.ToInt32(row[categoryitem.FIELD_CATEGORYITEMID].ToString());
                                        }
                                    }//if (row != null)
                                }//if (TreeNode != null)

                                // When a tree view exists but nothing usable is selected, a
                                // project detail links view still opens, unlinked. When the tree
                                // view itself is null, nothing opens at all.
                                if (linkedID == 0)
                                {
                                    this.openChartsManager.OpenChart(projectDetailLinksViewID, "",
                                        this.defaultWindowLocation, this.defaultWindowSize, this.defaultWindowState);
                                }
                                else
                                {
                                    //open the chart linked to the selected category
                                    this.openChartsManager.OpenChart(projectDetailLinksViewID, "", linkedID,
                                        this.defaultWindowLocation, this.defaultWindowSize, this.defaultWindowState);
                                }
                            }//if (this.availableProjectsPanelView.currentTreeViewView != null)
                        }//if (this.availableProjectsPanelView != null)
                    }//if(!hasProjectsDetailsLinksView   
                    else
                    {
				      //the only way to get to the ProjectsDetailsLinksView is by cetegory item and keyword
					  this.openChartsManager.currentChart.currentLinksView.OpenAddEditItem("Add");
				  }
			  }
			  // Runs whenever the item is available, whether or not a chart was opened, so the
			  // enable states are always recomputed after the click.
			  this.moduleEnableMenuItems();
        }
      }

      /// <summary>
      /// Editing a project either forwards "Edit" to the links view of a dual chart, or opens (or
      /// switches to) the project detail links view of the project selected in the tree.
      /// </summary>
      public void menuItemToolsEditProject_Click(object sender, System.EventArgs e)
      {
        this.mdiParentRefresh();
        if (this.isMenuItemAvailable(this.menuItemToolsEditProject))
        {
            if (this.openChartsManager != null)
            {
                bool hasProjectDetailLinksView = false;
					 int projectDetailLinksViewID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.ProjectDetailLinksView.ToString());
				  
					 switch (this.openChartsManager.currentChart?.CurrentChartTypeID)
					 {
						  //dual charts
						  case (int)IChartView.ChartTypes.CategoryProjectsTopDownView:
							  hasProjectDetailLinksView = true;
							  break;
						  case (int)IChartView.ChartTypes.KeywordProjectsTopDownView:
							  hasProjectDetailLinksView = true;
							  break;
					 }
					 
					  //not in a project details links view
					  if(!hasProjectDetailLinksView)  
					  {
						  if (this.availableProjectsPanelView != null && this.availableProjectsPanelView.currentTreeViewView != null)
						  {
							  if (this.availableProjectsPanelView.currentTreeViewView.CurrentTreeNode != null)
							  {
								  DataRow selectedrow = (DataRow)this.availableProjectsPanelView.currentTreeViewView.CurrentTreeNode.Tag;

								  if (selectedrow != null)
								  {
									  if (selectedrow.Table != null)
									  {
										  //if it is a project
										  if (selectedrow.Table.TableName.ToUpper() == "PROJECT")
										  {
												// The DAO is used here only for its field-name
												// constants, which give the column holding the
												// project id.
												Projects projectsdao = new Projects();

											  // Computed again here with the same value as
											  // projectDetailLinksViewID. This is the chart type
											  // searched for among the open charts and opened when
											  // it is not found.
											  int chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.ProjectDetailLinksView.ToString());
											  int id = Convert.ToInt32(selectedrow[projectsdao.FIELD_PROJECTID].ToString());
											  // isOpenChart returns 0 when it finds no match. For
											  // example, project 7 with an open links view at
											  // index 3 returns 3, and SwitchToChart(3) brings
											  // that window forward instead of opening a
											  // duplicate.
											  int openchartIndex = this.isOpenChart(chartTypeID, id);

											  if (openchartIndex != 0)
											  {
												  if (this.openChartsManager != null)
												  {
													  this.openChartsManager.SwitchToChart(openchartIndex);
												  }
											  }
											  else
											  {
												  if (this.availableProjectsPanelView != null)
												  {
													  if (this.availableProjectsPanelView.currentModule != null)
													  {
														  // This branch opens the chart through the panel's
														  // module rather than through openChartsManager,
														  // passing the same project id that was converted
														  // above.
														  this.availableProjectsPanelView.currentModule.OpenChart(chartTypeID, Convert.ToInt32(selectedrow[projectsdao.FIELD_PROJECTID].ToString()));
													  }
												  }
											  }
												projectsdao = null;
										  }
									  }
								  }
							  }
						  }
					 }//if(hasProjectsDetailsLinksView)
					 else  //in a project details links view
					 {
						// Only reachable when the current chart is one of the two dual types.
						// Because the switch matched, currentChart is not null here.
						this.openChartsManager.currentChart.currentLinksView.OpenAddEditItem("Edit");
					 }
            }
            this.moduleEnableMenuItems();
        }
      }

      /// <summary>
      /// Deleting a project goes to the links view's Delete for four chart types. Otherwise it asks
      /// for confirmation and removes the project selected in the tree through the DAO, then
      /// reloads the panel.
      /// </summary>
      public void menuItemToolsDeleteProject_Click(object sender, System.EventArgs e)
      {
        this.mdiParentRefresh();
        if (this.isMenuItemAvailable(this.menuItemToolsDeleteProject))
        {
            //are we on the correct chart?
            if (this.openChartsManager != null)
            {
                bool hasProjectDetailLinksView = false;
					 int projectDetailLinksViewID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.ProjectDetailLinksView.ToString());
					 // With no current chart, the null-conditional gives null, no case matches,
					 // and the tree-based path below is taken.
					 switch (this.openChartsManager.currentChart?.CurrentChartTypeID)
					 {
						  case (int)IChartView.ChartTypes.CategoryProjectsTopDownView:
							  hasProjectDetailLinksView = true;
							  break;
						  case (int)IChartView.ChartTypes.KeywordProjectsTopDownView:
							  hasProjectDetailLinksView = true;
							  break;
						  // the inventory and wish-list tiles: the entry selected in the links view is deleted
						  case (int)IChartView.ChartTypes.MyInventoryProject:
						  case (int)IChartView.ChartTypes.MyWishListProject:
							  hasProjectDetailLinksView = true;
							  break;
					 }
					 //not in a projects details links view
					 if(!hasProjectDetailLinksView)  
					 {
						 // All three references are checked in one condition. Short-circuit
						 // evaluation stops at the first null, so CurrentTreeNode is never read on
						 // a null tree view.
						 if (this.availableProjectsPanelView != null && this.availableProjectsPanelView.currentTreeViewView != null && this.availableProjectsPanelView.currentTreeViewView.CurrentTreeNode != null)
						 {
							  DataRow selectedrow = (DataRow)this.availableProjectsPanelView.currentTreeViewView.CurrentTreeNode.Tag;
							  if (selectedrow != null && selectedrow.Table != null && selectedrow.Table.TableName.ToUpper() == "PROJECT")
							  {                          
									Projects projectsdao = new Projects();
									// The project name goes into the prompt, so selecting "Garden"
									// shows "Are you sure you want to delete the Garden project?".
									string projectname = selectedrow[projectsdao.FIELD_PROJECTNAME].ToString();

									//user feedback
									CommonFormFunctions commonformfunctions = new CommonFormFunctions();
									string msgText = "Are you sure you want to delete the " + projectname + " project?";
									string caption = "Confirm Delete";
									// A null owner is passed to the shared message box helper. Any
									// answer other than Yes leaves the data and the open charts
									// untouched.
									DialogResult result = commonformfunctions.MsgBox(null, msgText, caption, MessageBoxButtons.YesNo);

									if(result == DialogResult.Yes)
									{
										int projectid = Convert.ToInt32(selectedrow[projectsdao.FIELD_PROJECTID].ToString());
										// The order matters here: the project's table is loaded
										// before Remove, so the loaded rows still hold the project
										// when they are handed to Save afterwards.
										DataTable projdatatable = projectsdao.Load(projectid);  //grab it so we can pass it along with the finalversion
										projectsdao.Remove(projectid);
										projectsdao.Save(projdatatable);

										if (this.currentModule != null)
										{
											// The panel is reloaded first and then any charts
											// opened for this project id are closed. This runs
											// only when currentModule is set, so without it the
											// tree and windows keep showing the deleted project.
											this.currentModule.ReloadAvailablePanel();
											this.currentModule.CloseDeletedCharts(projectid);
										}
									}
									projectsdao = null;
							  }
						  }
					 }//if(hasProjectDetailLinksView)
					 else //in projects details links view
					 {
						// For the dual charts and for the inventory and wish-list charts, the
						// links view deletes its own selected entry, and the tree selection is
						// ignored.
						this.openChartsManager.currentChart.currentLinksView.Delete();
					 }
            }//if(openChartsManager...)
            this.moduleEnableMenuItems();
        }
      }

      /// <summary>
      /// Opens the chart of the projects given a keyword.
      /// </summary>
      public void menuItemToolsViewKeywordProjects_Click(object sender, System.EventArgs e)
      {
        // Unlike the other handlers, this one does not call isMenuItemAvailable, so it acts
        // whenever a charts manager exists.
        this.mdiParentRefresh();
        if (this.openChartsManager != null)
        {
          // The keyword chart is opened by id (the file-name variant does not build it); 0 is
          // no keyword chosen yet, as easyQuiltPatterns' does.
          this.openChartsManager.OpenChart((int)IChartView.ChartTypes.KeywordProjectsChart, 0);
        }
        // Runs even when no charts manager exists, so the enable states are refreshed after every
        // click on this item.
        this.moduleEnableMenuItems();
      }

      public void menuItemToolsDeleteRow_Click(object sender, System.EventArgs e)
      {
        this.mdiParentRefresh();
        if (this.isMenuItemAvailable(this.menuItemToolsDeleteRow))
        {
            //verify we have a current chart
            if (this.openChartsManager != null)
            {
                if (this.openChartsManager.currentChart != null)
                {
                    if (this.openChartsManager.currentChart.currentGrid != null)
                    {
                        //get the delete message
                        CommonFormFunctions commonformfunctions = new CommonFormFunctions();
                        // The confirmation text comes from the grid, so a combined grid can ask
                        // about the specific row type it holds.
                        string msgText = this.openChartsManager.currentChart.currentGrid.GetDeleteMessage(); //combined grids can have different delete messages
                        string caption = "Confirm Delete";
                        DialogResult result = commonformfunctions.MsgBox(null, msgText, caption, MessageBoxButtons.YesNo);

                        if (result == DialogResult.Yes)
                        {
                            // Runs only on Yes. With no chart or no grid the method shows nothing
                            // at all and goes straight to the enable refresh.
                            this.openChartsManager.currentChart.currentGrid.DeleteRow();
                        }
                    }
                }
            }
            this.moduleEnableMenuItems();
        }
      }

      /// <summary>
      /// Renumbers the current grid's row ids and marks the whole chart dirty. It warns only when
      /// no chart is open, and does nothing silently when the chart has no grid.
      /// </summary>
      public void menuItemToolsReorderColorStops_Click(object sender, System.EventArgs e)
      {
        this.mdiParentRefresh();
        if (this.isMenuItemAvailable(this.menuItemToolsReorderColorStops))
        {
            if (this.openChartsManager != null)
            {
                if (this.openChartsManager.currentChart == null)
                {
                    string msgtext = "You must have a chart opened to use Reorder Rows.";
                    string caption = "Reorder Rows";
                    this.msgBox(msgtext, caption, MessageBoxButtons.OK);
                }
                else
                {
                    if (this.openChartsManager.currentChart.currentGrid != null)
                    {
                        // ResetRowIDs rewrites the order values held in the grid.
                        this.openChartsManager.currentChart.currentGrid.ResetRowIDs();
                        // Marks every part of the chart as changed, so the renumbered ids are
                        // treated as unsaved edits rather than being lost.
                        this.openChartsManager.currentChart.setAllDirtyFlag(true);
                    }
                }
            }
            this.moduleEnableMenuItems();
        }
      }

      /// <summary>
      /// Manages a single Move Rows window. On the first use it is shown modeless and kept. Later,
      /// a closed or hidden one is replaced by a new modal dialog, and a visible one is brought
      /// forward.
      /// </summary>
      public void menuItemToolsMoveRow_Click(object sender, System.EventArgs e)
      {
        this.mdiParentRefresh();
        if (this.isMenuItemAvailable(this.menuItemToolsMoveRow))
        {
            if (this.openChartsManager != null)
            {
                if (this.openChartsManager.currentChart == null)
                {
                    string msgtext = "You must have a chart opened to use Move Rows.";
                    string caption = "Move Rows";
                    this.msgBox(msgtext, caption, MessageBoxButtons.OK);
                }
                else
                {
                    // The first instance is shown modeless with the MDI parent as owner, so the
                    // user can keep working while it stays open.
                    if (this.moveRow == null)
                    {
                        this.moveRow = new QuanoLix.easySuite.easyModules.zalteRex.Views.MoveRowView.MoveRowForm(this.openChartsManager, this.mdiParent);
                        this.moveRow.Show(this.mdiParent);
                    }
                    else
                    {
                        // A closed form is disposed, so a new one is created. This time it is
                        // modal, and the using block disposes it when the dialog returns.
                        if (this.moveRow.IsDisposed)
                        {
                            using (this.moveRow = new QuanoLix.easySuite.easyModules.zalteRex.Views.MoveRowView.MoveRowForm(this.openChartsManager, this.mdiParent))
                            {
                                this.moveRow.ShowDialog(this.mdiParent);
                            }
                        }
                        else
                        {
                            // A hidden form that is still alive is replaced rather than shown
                            // again. The old instance is no longer referenced by this field.
                            if (this.moveRow.Visible == false)
                            {
                                using (this.moveRow = new QuanoLix.easySuite.easyModules.zalteRex.Views.MoveRowView.MoveRowForm(this.openChartsManager, this.mdiParent))
                                {
                                    this.moveRow.ShowDialog(this.mdiParent);
                                }
                            }
                            else
                            {
                                // Reached only when the form is alive and visible, so the click
                                // just activates the existing window.
                                this.moveRow.Focus();
                                this.moveRow.BringToFront();
                            }
                        }
                    }
                }            
            }
           this.moduleEnableMenuItems();
        }
      }

      /// <summary>
      /// Opens a modal Customize Columns dialog bound to the current chart, or warns when no chart
      /// is open.
      /// </summary>
      public void menuItemToolsCustomizeColumns_Click(object sender, System.EventArgs e)
      {
        this.mdiParentRefresh();
        if (this.isMenuItemAvailable(this.menuItemToolsCustomizeColumns))
        {
            if (this.openChartsManager != null)
            {
                if (this.openChartsManager.currentChart == null)
                {
                    string msgtext = "You must have a chart opened to use Customize Columns.";
                    string caption = "Customize Columns";
                    this.msgBox(msgtext, caption, MessageBoxButtons.OK);
                }
                else
                {
                    // The using block disposes the dialog as soon as ShowDialog returns, and a
                    // fresh dialog is built on every click.
                    using (this.customizeColumns = new QuanoLix.easySuite.easyModules.zalteRex.Views.CustomizeColumnsView.CustomizeColumnsForm(this.openChartsManager.currentChart, this.mdiParent))
                    {
                        this.customizeColumns.ShowDialog();
                    }
                }
            }
            this.moduleEnableMenuItems();
        }
      }

      /// <summary>
      /// Hides the grid column the cursor is in by setting its style width to 0. The column stays
      /// in GridColumnStyles and its data stays in the table.
      /// </summary>
      public void menuItemToolsHideColumn_Click(object sender, System.EventArgs e)
      {
        this.mdiParentRefresh();
        if (this.isMenuItemAvailable(this.menuItemToolsHideColumn))
        {
            if (this.openChartsManager != null)
            {
                if (this.openChartsManager.currentChart == null)
                {
                    string msgtext = "You must have a chart opened to use the Hide Column feature.";
                    string caption = "Hide Column";
                    this.msgBox(msgtext, caption, MessageBoxButtons.OK);
                }
                else
                {
                    if (this.openChartsManager.currentChart.currentGrid != null)
                    {
                        // currentColumnIndex is checked against the bounds below before it is
                        // used.
                        int currentIndex = this.openChartsManager.currentChart.currentGrid.currentColumnIndex;
                        if (this.openChartsManager.currentChart.currentGrid.dgTableStyle != null)
                        {
                            if (this.openChartsManager.currentChart.currentGrid.dgTableStyle.GridColumnStyles != null)
                            {
                                // For example, with 4 column styles, index 3 hides the fourth
                                // column. An index of 4, or -1 when no column is current, does
                                // nothing.
                                if ((currentIndex >= 0) && (this.openChartsManager.currentChart.currentGrid.dgTableStyle.GridColumnStyles.Count > currentIndex))
                                {
                                    DataGridColumnStyle columnstyle = this.openChartsManager.currentChart.currentGrid.dgTableStyle.GridColumnStyles[currentIndex];
                                    // A width of 0 leaves the column in the style collection, so
                                    // Customize Columns can still find it and give it a width
                                    // again.
                                    columnstyle.Width = 0;
                                }
                            }
                        }
                    }
                }
            }
            this.moduleEnableMenuItems();
        }
      }

      /// <summary>
      /// Opens a modal Sort dialog for the current chart, passing the module as well as the chart
      /// and MDI parent, or warns when no chart is open.
      /// </summary>
      public void menuItemToolsSort_Click(object sender, System.EventArgs e)
      {
        this.mdiParentRefresh();
        if (this.isMenuItemAvailable(this.menuItemToolsSort))
        {
            if (this.openChartsManager != null)
            {
                if (this.openChartsManager.currentChart == null)
                {
                    string msgtext = "You must have a chart opened to use Sort.";
                    string caption = "Sort";
                    this.msgBox(msgtext, caption, MessageBoxButtons.OK);
                }
                else
                {
                    // Disposed when the dialog closes. The sortForm field keeps only the disposed
                    // instance afterwards.
                    using (this.sortForm = new QuanoLix.easySuite.easyModules.zalteRex.Views.SortView.SortForm(this.openChartsManager.currentChart, this.mdiParent, this.currentModule))
                    {
                        this.sortForm.ShowDialog();
                    }
                }
            }
            this.moduleEnableMenuItems();
        }
      }

      /// <summary>
      /// Needs no open chart. The backup and recovery dialog gets only the MDI parent and the
      /// module.
      /// </summary>
      public void menuItemToolsBackupRecover_Click(object sender, System.EventArgs e)
      {
            this.mdiParentRefresh();
        if (this.isMenuItemAvailable(this.menuItemToolsBackupRecover))
        {
            // Modal and disposed on return, so each click builds a new dialog.
            using (this.backupRecoverForm = new QuanoLix.easySuite.easyModules.zalteRex.Views.BackupRecoveryView.BackupRecoveryForm(this.mdiParent, this.currentModule))
            {
                this.backupRecoverForm.ShowDialog();
            }
            this.moduleEnableMenuItems();
        }
      }

		/// <summary>
		/// The System Tables items act as toggles. An unchecked item opens its chart and becomes
		/// checked, while a checked item closes every chart of that type and becomes unchecked.
		/// </summary>
		public void menuItemToolsSystemTablesCategoryItems_Click(object sender, EventArgs e)
		{
            this.mdiParentRefresh();
			 if (this.isMenuItemAvailable(this.menuItemToolsSystemTablesCategoryItems))
			 {
				 // The toggle reads only the menu's Checked flag. If the chart is closed some
				 // other way, the next click tries to close it again unless SetCheckedStatus has
				 // cleared the check.
				 if (this.menuItemToolsSystemTablesCategoryItems.Checked == false)
				 {
					 //menu item toggling
					 int chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.CategoryItemChartView.ToString());
					 if (this.openChartsManager != null)
					 {
                    this.openChartsManager.OpenChart(chartTypeID, "", this.defaultWindowLocation, this.defaultWindowSize, this.defaultWindowState);
					 }
					 if (this.menuItemToolsSystemTablesCategoryItems != null)
					 {
						 this.menuItemToolsSystemTablesCategoryItems.Checked = true;
					 }
				 }
				 else
				 {
					 if (this.openChartsManager != null)
					 {
						 // Closing is by chart type, not by index, so every open Categories chart
						 // is affected.
						 this.openChartsManager.CloseChart(IChartView.ChartTypes.CategoryItemChartView);  
					 }
					 if (this.menuItemToolsSystemTablesCategoryItems != null)
					 {
						 this.menuItemToolsSystemTablesCategoryItems.Checked = false;
					 }
				 }

				 // The module's MDI parent is refreshed in both directions of the toggle, so the
				 // window repaints after a chart opens or closes.
				 if (this.currentModule != null)
				 {
					 if (this.currentModule.mdiParent != null)
					 {
						 this.currentModule.mdiParent.Refresh();
					 }
				}
			this.moduleEnableMenuItems();
			 }
		}

		/// <summary>
		/// Same toggle as Categories, applied to the Ratings chart type.
		/// </summary>
		public void menuItemToolsSystemTablesRatings_Click(object sender, EventArgs e)
		{
            this.mdiParentRefresh();
			 if (this.isMenuItemAvailable(this.menuItemToolsSystemTablesRatings))
			 {
				 if (this.menuItemToolsSystemTablesRatings.Checked == false)
				 {
					 //menu item toggling
					 int chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.RatingChartView.ToString());
					 if (this.openChartsManager != null)
					 {
						 this.openChartsManager.OpenChart(chartTypeID, "", this.defaultWindowLocation, this.defaultWindowSize, this.defaultWindowState);
					 }
					 if (this.menuItemToolsSystemTablesRatings != null)
					 {
						 this.menuItemToolsSystemTablesRatings.Checked = true;
					 }
				 }
				 else
				 {
					 if (this.openChartsManager != null)
					 {
						 this.openChartsManager.CloseChart(IChartView.ChartTypes.RatingChartView);
					 }
					 if (this.menuItemToolsSystemTablesRatings != null)
					 {
						 this.menuItemToolsSystemTablesRatings.Checked = false;
					 }
				 }

				 if (this.currentModule != null)
				 {
					 if (this.currentModule.mdiParent != null)
					 {
						 this.currentModule.mdiParent.Refresh();
					 }
				}
			this.moduleEnableMenuItems();
			 }
		}

		/// <summary>
		/// Same toggle as Categories, applied to the Keywords chart type.
		/// </summary>
		public void menuItemToolsSystemTablesKeywords_Click(object sender, EventArgs e)
		{
            this.mdiParentRefresh();
			 if (this.isMenuItemAvailable(this.menuItemToolsSystemTablesKeywords))
			 {
				 if (this.menuItemToolsSystemTablesKeywords.Checked == false)
				 {
					 //menu item toggling
					 int chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.KeywordChartView.ToString());
					 if (this.openChartsManager != null)
					 {
						 this.openChartsManager.OpenChart(chartTypeID, "", this.defaultWindowLocation, this.defaultWindowSize, this.defaultWindowState);
					 }
					 if (this.menuItemToolsSystemTablesKeywords != null)
					 {
						 this.menuItemToolsSystemTablesKeywords.Checked = true;
					 }
				 }
				 else
				 {
					 if (this.openChartsManager != null)
					 {
						 this.openChartsManager.CloseChart(IChartView.ChartTypes.KeywordChartView);
					 }
					 if (this.menuItemToolsSystemTablesKeywords != null)
					 {
						 this.menuItemToolsSystemTablesKeywords.Checked = false;
					 }
				 }

				 if (this.currentModule != null)
				 {
					 if (this.currentModule.mdiParent != null)
					 {
						 this.currentModule.mdiParent.Refresh();
					 }
                }
			    this.moduleEnableMenuItems();
			 }
		}

		/// <summary>
		/// Same toggle as Categories, applied to the Columns chart type. The EnableMenuItems
		/// overloads normally keep this item hidden, so its click is normally refused by
		/// isMenuItemAvailable.
		/// </summary>
		public void menuItemToolsSystemTablesColumns_Click(object sender, EventArgs e)
		{
            this.mdiParentRefresh();
			 if (this.isMenuItemAvailable(this.menuItemToolsSystemTablesColumns))
			 {
				 if (this.menuItemToolsSystemTablesColumns.Checked == false)
				 {
					 //menu item toggling
					 int chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.ColumnChartView.ToString());
					 if (this.openChartsManager != null)
					 {
						 this.openChartsManager.OpenChart(chartTypeID, "", this.defaultWindowLocation, this.defaultWindowSize, this.defaultWindowState);
					 }
					 if (this.menuItemToolsSystemTablesColumns != null)
					 {
						 this.menuItemToolsSystemTablesColumns.Checked = true;
					 }
				 }
				 else
				 {
					 if (this.openChartsManager != null)
					 {
						 this.openChartsManager.CloseChart(IChartView.ChartTypes.ColumnChartView);
					 }
					 if (this.menuItemToolsSystemTablesColumns != null)
					 {
						 this.menuItemToolsSystemTablesColumns.Checked = false;
					 }
				 }

				 if (this.currentModule != null)
				 {
					 if (this.currentModule.mdiParent != null)
					 {
						 this.currentModule.mdiParent.Refresh();
					 }
                }
			    this.moduleEnableMenuItems();
			 }
		}

		/// <summary>
		/// Same toggle as Categories, applied to the project detail view.
		/// </summary>
		public void menuItemToolsSystemTablesProjects_Click(object sender, EventArgs e)
		{
            this.mdiParentRefresh();
			 if (this.isMenuItemAvailable(this.menuItemToolsSystemTablesProjects))
			 {
				 if (this.menuItemToolsSystemTablesProjects.Checked == false)
				 {
					 //menu item toggling
					 int chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.ProjectDetailView.ToString());
					 if (this.openChartsManager != null)
					 {
						 // Opens the Projects table with id 0 rather than the empty string the
						 // other System Tables items pass, so it goes through the id overload of
						 // OpenChart.
						 this.openChartsManager.OpenChart(chartTypeID, 0, this.defaultWindowLocation, this.defaultWindowSize, this.defaultWindowState);
					 }
					 if (this.menuItemToolsSystemTablesProjects != null)
					 {
						 this.menuItemToolsSystemTablesProjects.Checked = true;
					 }
				 }
				 else
				 {
					 if (this.openChartsManager != null)
					 {
						 this.openChartsManager.CloseChart(IChartView.ChartTypes.ProjectDetailView);
					 }
					 if (this.menuItemToolsSystemTablesProjects != null)
					 {
						 this.menuItemToolsSystemTablesProjects.Checked = false;
					 }
				 }

				 if (this.currentModule != null)
				 {
					 if (this.currentModule.mdiParent != null)
					 {
						 this.currentModule.mdiParent.Refresh();
					 }
				}
			this.moduleEnableMenuItems();
			 }		
		}
		
		/// <summary>
		/// Each null level of the event is checked in turn. Only the two Tools button tags cause an
		/// action, and every other tag is ignored.
		/// </summary>
		public override void toolBar_ButtonClick(Object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			 if (e != null)
			 {
				 if (e.Button != null)
				 {
					 if (e.Button.Tag != null)
					 {
						 // The Move Rows and Delete Row buttons are routed by their tags.
						 switch (e.Button.Tag.ToString())
						 {
                        // Toolbar buttons reuse the menu handlers, so a button works only while
                        // its Tools menu item is enabled and visible.
                        case "ToolsMoveRow":
                            this.menuItemToolsMoveRow_Click(sender, new System.EventArgs());
                            break;
                        case "ToolsDeleteRow":
                            this.menuItemToolsDeleteRow_Click(sender, new System.EventArgs());
                            break;
						 }
					 }
				 }
			 }
		}

      /// <summary>
      /// This full overload also drives the context menu and toolbar buttons, so one enable flag
      /// keeps all three in step; of the two View Projects flags only the keyword one is applied, to its context item.
      /// </summary>
      public override void EnableMenuItems(
					  bool enableToolsAddCategory,
					  bool enableToolsEditCategory,
					  bool enableToolsDeleteCategory,
					  bool enableToolsAddProject,
					  bool enableToolsEditProject,
					  bool enableToolsDeleteProject,
					  bool enableToolsViewCategoryItemProjects,
					  bool enableToolsViewKeywordProjects,
					  bool enableToolsDeleteRow,
					  bool enableToolsReorderColorStops,
					  bool enableToolsMoveRow,
					  bool enableToolsCustomizeColumns,
					  bool enableToolsHideColumn,
					  bool enableToolsSort,
					  bool enableToolsSystemTablesCategoryItems,
					  bool enableToolsSystemTablesRatings,
					  bool enableToolsSystemTablesKeywords,
					  bool enableToolsSystemTablesColumns,
					  bool enableToolsSystemTablesProjects)
      {
        // Nothing is enabled or disabled when the handler is null. The context items and toolbar
        // buttons then keep their previous state as well.
        if (this.moduleHandler != null)
        {
            this.moduleHandler.EnableMenuItem(this.menuItemToolsAddCategory, enableToolsAddCategory);
            this.moduleHandler.EnableMenuItem(this.menuItemToolsEditCategory, enableToolsEditCategory);
            this.moduleHandler.EnableMenuItem(this.menuItemToolsDeleteCategory, enableToolsDeleteCategory);
            this.moduleHandler.EnableMenuItem(this.menuItemToolsAddProject, enableToolsAddProject);
            this.moduleHandler.EnableMenuItem(this.menuItemToolsEditProject, enableToolsEditProject);
            this.moduleHandler.EnableMenuItem(this.menuItemToolsDeleteProject, enableToolsDeleteProject);
            this.moduleHandler.EnableMenuItem(this.menuItemToolsDeleteRow, enableToolsDeleteRow);
            this.moduleHandler.EnableMenuItem(this.menuItemToolsReorderColorStops, enableToolsReorderColorStops);

            this.moduleHandler.EnableMenuItem(this.menuItemToolsMoveRow, enableToolsMoveRow);
            this.moduleHandler.EnableMenuItem(this.menuItemToolsCustomizeColumns, enableToolsCustomizeColumns);
            this.moduleHandler.EnableMenuItem(this.menuItemToolsHideColumn, enableToolsHideColumn);
            this.moduleHandler.EnableMenuItem(this.menuItemToolsSort, enableToolsSort);

            this.moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesProjects, enableToolsSystemTablesProjects);
            this.moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesCategoryItems, enableToolsSystemTablesCategoryItems);
            this.moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesRatings, enableToolsSystemTablesRatings);
            this.moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesKeywords, enableToolsSystemTablesKeywords);
            this.moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesColumns, enableToolsSystemTablesColumns);

            // The toolbar buttons take the same flags as Delete Row and Move Row, so a button and
            // its menu item can never disagree after this call.
            this.moduleHandler.EnableToolbarButton(this.toolBarButtonToolsDeleteRow, enableToolsDeleteRow);
            this.moduleHandler.EnableToolbarButton(this.toolBarButtonToolsMoveRow, enableToolsMoveRow);

				//context menu items
				this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsAddCategory, enableToolsAddCategory);
				this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsEditCategory, enableToolsEditCategory);
				this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsDeleteCategory, enableToolsDeleteCategory);
				this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsAddProject, enableToolsAddProject);
				this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsEditProject, enableToolsEditProject);
				this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsDeleteProject, enableToolsDeleteProject);
				this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsViewKeywordProjects, enableToolsViewKeywordProjects);
				this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsDeleteRow, enableToolsDeleteRow);
				// Of the context items, only Reorder Rows is null-checked before the handler call.
				if (this.contextMenuItemToolsReorderColorStops != null)
				{
					this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsReorderColorStops, enableToolsReorderColorStops);
				}
				
				this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsMoveRow, enableToolsMoveRow);
				this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsCustomizeColumns, enableToolsCustomizeColumns);
				this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsHideColumn, enableToolsHideColumn);
				this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsSort, enableToolsSort);

				//no longer needed as a visible menu item -- handled from the General menu;
				//hide it  so it is not visible on any chart
				if (this.menuItemToolsSystemTablesColumns != null)
				{
					// Runs after Columns was set from the caller's flag above, so the final state
					// of that item is always hidden and disabled, whatever was passed.
					this.menuItemToolsSystemTablesColumns.Visible = false;
					enableToolsSystemTablesColumns = false;
					this.moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesColumns, enableToolsSystemTablesColumns);
				}
        }//end if (this.moduleHandler != null)
      }

      /// <summary>
      /// Handles grid actions and System Tables. The category and project items keep their current
      /// state.
      /// </summary>
      public override void EnableMenuItems(bool enableToolsDeleteRow, bool enableToolsReorderColorStops,
        bool enableToolsMoveRow, bool enableToolsCustomizeColumns, bool enableToolsHideColumn, bool enableToolsSort,
        bool enableToolsSystemTablesCategoryItems, bool enableToolsSystemTablesRatings, bool enableToolsSystemTablesKeywords,
        bool enableToolsSystemTablesColumns, bool enableToolsSystemTablesProjects)
      {
        if (this.moduleHandler != null)
        {
            // The mode override applies only when a module is known. With a null currentModule,
            // the caller's four System Tables flags pass through unchanged.
            if (this.currentModule != null)
            {
                // For example, with a module in any mode other than Demo, a call passing true for
                // Ratings still disables Ratings. In Demo mode a false for Ratings is turned into
                // true.
                if (this.currentModule.currentMode == easyModule.Mode.Demo)
                {
                    //in demo mode, they can't have anything disabled
                    enableToolsSystemTablesProjects = true;
                    enableToolsSystemTablesCategoryItems = true;
                    enableToolsSystemTablesRatings = true;
                    enableToolsSystemTablesKeywords = true;
                }
                else
                {
                    //these charts are available through the Category/Keyword/Rating/Project detail links
                    enableToolsSystemTablesProjects = false;
                    enableToolsSystemTablesCategoryItems = false;
                    enableToolsSystemTablesRatings = false;
                    enableToolsSystemTablesKeywords = false;
                }
            }

            // These six grid actions are never overridden by mode. They take the caller's flags as
            // passed.
            this.moduleHandler.EnableMenuItem(this.menuItemToolsDeleteRow, enableToolsDeleteRow);
            this.moduleHandler.EnableMenuItem(this.menuItemToolsReorderColorStops, enableToolsReorderColorStops);
            this.moduleHandler.EnableMenuItem(this.menuItemToolsMoveRow, enableToolsMoveRow);
            this.moduleHandler.EnableMenuItem(this.menuItemToolsCustomizeColumns, enableToolsCustomizeColumns);
            this.moduleHandler.EnableMenuItem(this.menuItemToolsHideColumn, enableToolsHideColumn);
            this.moduleHandler.EnableMenuItem(this.menuItemToolsSort, enableToolsSort);

            this.moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesProjects, enableToolsSystemTablesProjects);
            this.moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesCategoryItems, enableToolsSystemTablesCategoryItems);
            this.moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesRatings, enableToolsSystemTablesRatings);
            this.moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesKeywords, enableToolsSystemTablesKeywords);
            // Columns is not part of the mode override and gets the caller's flag here, but it is
            // hidden and disabled again further down.
            this.moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesColumns, enableToolsSystemTablesColumns);

            this.moduleHandler.EnableToolbarButton(this.toolBarButtonToolsDeleteRow, enableToolsDeleteRow);
            this.moduleHandler.EnableToolbarButton(this.toolBarButtonToolsMoveRow, enableToolsMoveRow);

				//context menu items
				this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsDeleteRow, enableToolsDeleteRow);
				if (this.contextMenuItemToolsReorderColorStops != null)
				{
					this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsReorderColorStops, enableToolsReorderColorStops);
				}
				
				this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsMoveRow, enableToolsMoveRow);
				this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsCustomizeColumns, enableToolsCustomizeColumns);
				this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsHideColumn, enableToolsHideColumn);
				this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsSort, enableToolsSort);
				
				//no longer needed as a visible menu item -- handled from the General menu;
				//hide it so it is not visible on any chart
				if (this.menuItemToolsSystemTablesColumns != null)
				{
					// Same final override as in the full overload: the Columns item ends hidden
					// and disabled on every call that gets this far.
					this.menuItemToolsSystemTablesColumns.Visible = false;
					enableToolsSystemTablesColumns = false;
					this.moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesColumns, enableToolsSystemTablesColumns);
				}
        }//end if (this.moduleHandler != null)
      }

      /// <summary>
      /// Touches only the four System Tables items plus the hidden Columns item. Their flags go
      /// through the same mode override as in the 11-flag overload.
      /// </summary>
      public override void EnableMenuItems(bool enableToolsSystemTablesCategoryItems, bool enableToolsSystemTablesRatings,
        bool enableToolsSystemTablesKeywords, bool enableToolsSystemTablesProjects)
      {
        if (this.moduleHandler != null)
        {
            if (this.currentModule != null)
            {
                if (this.currentModule.currentMode == easyModule.Mode.Demo)
                {
                    //in demo mode, they can't have anything disabled
                    enableToolsSystemTablesProjects = true;
                    enableToolsSystemTablesCategoryItems = true;
                    enableToolsSystemTablesRatings = true;
                    enableToolsSystemTablesKeywords = true;
                }
                else
                {
                    //these charts are available through the Category/Keyword/Rating/Project detail links
                    enableToolsSystemTablesProjects = false;
                    enableToolsSystemTablesCategoryItems = false;
                    enableToolsSystemTablesRatings = false;
                    enableToolsSystemTablesKeywords = false;
                }
            }

            this.moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesProjects, enableToolsSystemTablesProjects);
            this.moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesCategoryItems, enableToolsSystemTablesCategoryItems);
            this.moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesRatings, enableToolsSystemTablesRatings);
            this.moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesKeywords, enableToolsSystemTablesKeywords);
            // No flag for Columns is taken here, so it is disabled through a local variable. Like
            // the other overloads, it is also set invisible.
            if (this.menuItemToolsSystemTablesColumns != null)
            {
                this.menuItemToolsSystemTablesColumns.Visible = false;
               // A local holds the false value because this overload has no Columns parameter to
               // overwrite.
               bool enableToolsSystemTablesColumns  = false;
                this.moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesColumns, enableToolsSystemTablesColumns);
            }
        }//end if (this.moduleHandler != null)
    }
      
      /// <summary>
      /// Identical in effect to the 4-flag overload. The Columns parameter is accepted but always
      /// replaced with false before use.
      /// </summary>
      public override void EnableMenuItems(bool enableToolsSystemTablesCategoryItems, bool enableToolsSystemTablesRatings,
        bool enableToolsSystemTablesKeywords, bool enableToolsSystemTablesColumns, bool enableToolsSystemTablesProjects)
      {
        if (this.moduleHandler != null)
        {
            if (this.currentModule != null)
            {
                if (this.currentModule.currentMode == easyModule.Mode.Demo)
                {
                    //in demo mode, they can't have anything disabled
                    enableToolsSystemTablesProjects = true;
                    enableToolsSystemTablesCategoryItems = true;
                    enableToolsSystemTablesRatings = true;
                    enableToolsSystemTablesKeywords = true;
                }
                else
                {
                    //these charts are available through the Category/Keyword/Rating/Project detail links
                    enableToolsSystemTablesProjects = false;
                    enableToolsSystemTablesCategoryItems = false;
                    enableToolsSystemTablesRatings = false;
                    enableToolsSystemTablesKeywords = false;
                }
            }

            this.moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesProjects, enableToolsSystemTablesProjects);
            this.moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesCategoryItems, enableToolsSystemTablesCategoryItems);
            this.moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesRatings, enableToolsSystemTablesRatings);
            this.moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesKeywords, enableToolsSystemTablesKeywords);

				//no longer needed as a visible menu item -- handled from the General menu;
				//hide it so it is not visible on any chart
				if (this.menuItemToolsSystemTablesColumns != null)
				{
					this.menuItemToolsSystemTablesColumns.Visible = false;
					// The caller's Columns flag is discarded here, so passing true has no visible
					// effect.
					enableToolsSystemTablesColumns = false;
					this.moduleHandler.EnableMenuItem(this.menuItemToolsSystemTablesColumns, enableToolsSystemTablesColumns);
				}
        }//end if (this.moduleHandler != null)
    }

      /// <summary>
      /// Covers the category, project and grid items on the menu, toolbar and context menu, and
      /// leaves every System Tables item untouched. Unlike the other overloads, it applies no mode
      /// override and does not hide Columns.
      /// </summary>
      public override void EnableMenuItems(bool enableToolsAddCategory, bool enableToolsEditCategory,
        bool enableToolsDeleteCategory, bool enableToolsAddProject, bool enableToolsEditProject,
        bool enableToolsDeleteProject, bool enableToolsViewCategoryItemProjects, bool enableToolsViewKeywordProjects,
        bool enableToolsDeleteRow, bool enableToolsReorderColorStops, bool enableToolsMoveRow, bool enableToolsCustomizeColumns,
        bool enableToolsHideColumn, bool enableToolsSort)
      {
        // With a null handler the call changes nothing.
        if (this.moduleHandler != null)
        {
            this.moduleHandler.EnableMenuItem(this.menuItemToolsAddCategory, enableToolsAddCategory);
            this.moduleHandler.EnableMenuItem(this.menuItemToolsEditCategory, enableToolsEditCategory);
            this.moduleHandler.EnableMenuItem(this.menuItemToolsDeleteCategory, enableToolsDeleteCategory);
            this.moduleHandler.EnableMenuItem(this.menuItemToolsAddProject, enableToolsAddProject);
            this.moduleHandler.EnableMenuItem(this.menuItemToolsEditProject, enableToolsEditProject);
            this.moduleHandler.EnableMenuItem(this.menuItemToolsDeleteProject, enableToolsDeleteProject);
            this.moduleHandler.EnableMenuItem(this.menuItemToolsDeleteRow, enableToolsDeleteRow);
            this.moduleHandler.EnableMenuItem(this.menuItemToolsReorderColorStops, enableToolsReorderColorStops);

            this.moduleHandler.EnableMenuItem(this.menuItemToolsMoveRow, enableToolsMoveRow);
            this.moduleHandler.EnableMenuItem(this.menuItemToolsCustomizeColumns, enableToolsCustomizeColumns);
            this.moduleHandler.EnableMenuItem(this.menuItemToolsHideColumn, enableToolsHideColumn);
            this.moduleHandler.EnableMenuItem(this.menuItemToolsSort, enableToolsSort);

            // Keeps the two toolbar buttons in step with their Delete Row and Move Row menu flags,
            // as the other full overloads do.
            this.moduleHandler.EnableToolbarButton(this.toolBarButtonToolsDeleteRow, enableToolsDeleteRow);
            this.moduleHandler.EnableToolbarButton(this.toolBarButtonToolsMoveRow, enableToolsMoveRow);

				//context menu items
				this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsAddCategory, enableToolsAddCategory);
				this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsEditCategory, enableToolsEditCategory);
				this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsDeleteCategory, enableToolsDeleteCategory);
				this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsAddProject, enableToolsAddProject);
				this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsEditProject, enableToolsEditProject);
				this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsDeleteProject, enableToolsDeleteProject);
				this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsViewKeywordProjects, enableToolsViewKeywordProjects);
				this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsDeleteRow, enableToolsDeleteRow);
				this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsReorderColorStops, enableToolsReorderColorStops);
				this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsMoveRow, enableToolsMoveRow);
				this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsCustomizeColumns, enableToolsCustomizeColumns);
				this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsHideColumn, enableToolsHideColumn);
				this.moduleHandler.EnableContextMenuItem(this.contextMenuItemToolsSort, enableToolsSort);
        }//end if (this.moduleHandler != null)
      }

      /// <summary>
      /// Sets the check mark on a Tools item found by its text. It looks first among the direct
      /// children of the parent menu item, and then inside the System Tables submenu.
      /// </summary>
      public override void SetCheckedStatus(string menuItemText, bool isChecked)
      {
        if (this.moduleHandler != null)
        {
            MenuItem menuItem = moduleHandler.FindMenuItem(this.parentMenuItem, menuItemText);
            if (menuItem == null)
            {
                // The submenu is found by the exact Text given to it in InitializeComponent,
                // including the ampersand, so changing one of the two strings breaks this
                // fallback.
                MenuItem systemtablesItem = moduleHandler.FindMenuItem(this.parentMenuItem, "System &Tables");
                if (systemtablesItem != null)
                {
                    menuItem = moduleHandler.FindMenuItem(systemtablesItem, menuItemText);
                }
            }
            if (menuItem != null)
            {
                // Nothing changes when neither search finds the text. An unknown text is silently
                // ignored.
                menuItem.Checked = isChecked;
            }
        }
      }
      
      ////////////////////
      //Private Methods
      private System.Windows.Forms.DialogResult msgBox(string message, string caption, System.Windows.Forms.MessageBoxButtons messageBoxButtons)
      {
        // This handler is created lazily and separately from moduleHandler, because it needs the
        // MDI parent and status bar for message boxes, and it is reused on later calls.
        if (this.handler == null)
        {
          this.handler = new MenuUtility_Handler(this.mdiParent, this.suiteStatusBar, this.currentModule);
        }
 
        DialogResult result = handler.MsgBox(this.mdiParent, message, caption, messageBoxButtons);
        return result;
      }

      /// <summary>
      /// Returns the current chart's grid when a chart with a grid is open, and otherwise the
      /// project panel's grid. It returns null when neither source exists.
      /// </summary>
      private IDatagridView getCurrentGrid()
      {
        IDatagridView currentgrid = null;
        bool currentChartOK = false;
        if (this.openChartsManager != null)
        {
            if (this.openChartsManager.currentChart != null)
            {
                if (this.openChartsManager.currentChart.currentGrid != null)
                {
                    currentChartOK = true;
                }
            }
        }

        if (currentChartOK)
        {
            currentgrid = this.openChartsManager.currentChart.currentGrid;
        }
        else
        {
            if (this.availableProjectsPanelView != null)
            {
                currentgrid = this.availableProjectsPanelView.currentGrid;
            }
        }
        return currentgrid;
      }

      /// <summary>
      /// Repaints the window that owns the current chart. With no chart it does nothing, so
      /// handlers can call it unconditionally.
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
                }
            }
        }
      }

      /// <summary>
      /// Called at the end of each available action to hand control back to the module's
      /// parameterless EnableMenuItems, so the item states can change after the action. It does
      /// nothing without a charts manager or its module.
      /// </summary>
      private void moduleEnableMenuItems()
      {
        if (this.openChartsManager != null)
        {
            if (this.openChartsManager.currentModule != null)
            {
                this.openChartsManager.currentModule.EnableMenuItems();
            }
        }
      }

      /// <summary>
      /// A click is honoured only when the item is enabled, visible, and the MDI parent's Tag
      /// matches the zalteRex module ID; every handler checks this first, so shared menu items
      /// do nothing while another module owns the parent window.
      /// </summary>
      private bool isMenuItemAvailable(System.Windows.Forms.MenuItem menuItem)
      {
        bool retVal = false;
        if (menuItem != null)
        {
            // Disabled or hidden items refuse clicks. This includes the Columns item, which the
            // EnableMenuItems overloads keep hidden.
            if (menuItem.Enabled && menuItem.Visible)
            {
                if (this.mdiParent != null)
                {
                    // The Tag must hold a numeric string. A Tag of "3" passes when
                    // zalteRexModuleID is 3, while a non-numeric Tag makes Convert.ToInt32 throw.
                    if (this.mdiParent.Tag.ToString() != null && this.mdiParent.Tag.ToString() != "")
                    {
                        // Matching the parent window's Tag against this module's id is what keeps
                        // shared menu clicks from acting while another module owns the window.
                        if (Convert.ToInt32(this.mdiParent.Tag.ToString()) == this.zalteRexModuleID)
                        {
                            retVal = true;
                        }
                    }
                }
            }
        }
        return retVal;
      }

      //returns the chart index to the currentchart if it is already open...returns 0 if the chart is not already opened
      private int isOpenChart(int chartTypeID, int id)
      {
        int retVal = 0;
        if (this.openChartsManager != null)
        {
            // Scans the open charts in order and stops at the first match, so when two charts
            // match, the earlier one's index is returned.
            foreach (IChartView currentchart in this.openChartsManager.openedCharts)
            {
                if (currentchart != null)
                {
                    // All three must hold. For example, an undisposed ProjectDetailLinksView with
                    // currentID 7 matches a call for that type and id 7, but not a call for id 8.
                    if ((currentchart.CurrentChartTypeID == chartTypeID) && (currentchart.currentID == id) 
                        && (currentchart.IsDisposed == false))
                    {
                        // The chart's own index is returned, and SwitchToChart uses it. A chart
                        // whose index is 0 cannot be told apart from the not-found result.
                        retVal = currentchart.currentChartIndex;
                        break;
                    }                
                }            
            }
        }
        return retVal;
      }

    #endregion
  }
}
