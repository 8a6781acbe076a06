/*
 * Serves as the base Tools-menu controller: it keeps references to the parent menu item and
 * toolbar, holds an IMenuUtility_Handler for lookups and sizing, and exposes virtual hooks that do
 * nothing in this class. CreateMenuItems loads the menu images and then calls SetClickEvents.
 * CreateToolBarButtons widens the parent toolbar and subscribes toolBar_ButtonClick. A subclass
 * can override any hook or any EnableMenuItems overload. Methods that guard on handler skip their
 * work while it is null, which is the state Dispose leaves.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Controllers.MenuUtility.MenuImageLib;

namespace QuanoLix.easySuite.easyModules.Controllers.MenuUtility
{
	public class IToolsMenu
    {
         /// <summary>
         /// Image set created by InitializeComponent and tied to its components container; null
         /// until CreateMenuItems runs.
         /// </summary>
         public MenuImage _menuImages;

		/// <summary>
		/// These window-setting strings start empty and nothing in this class changes them;
		/// SetDefaultWindowSettings is an empty hook.
		/// </summary>
		public string defaultWindowLocation				= "";
        public string defaultWindowSize					= "";
        public string defaultWindowState				= "";

        /// <summary>
        /// Set by each constructor and by InitializeHandler, cleared by Dispose;
        /// CreateToolBarButtons checks it for null before use.
        /// </summary>
        public IMenuUtility_Handler handler;
        

        /// <summary>
        /// The parent menu item and toolbar come from the two-argument constructor. The
        /// parameterless constructor leaves them null, and CreateToolBarButtons then neither
        /// resizes nor subscribes.
        /// </summary>
        public MenuItem parentMenuItem;
        public ToolBar parentToolBar;
        /// <summary>
        /// Holds the items this menu contributes; the Create methods in this class replace them
        /// with empty arrays.
        /// </summary>
        public MenuItem[] menuItems;
        public MenuItem[] contextMenuItems;
        public ToolBarButton[] toolBarButtons;
        /// <summary>
        /// No constructor here assigns these, so a caller or subclass has to set them before using
        /// them.
        /// </summary>
        public Form mdiParent;
        public SuiteStatusBar suiteStatusBar;

        #region Module IDs
        
        /// <summary>
        /// Module identifiers kept as public, writable instance fields with fixed starting values,
        /// so each instance carries its own copy.
        /// </summary>
        public int easyThreadsModuleID				= 1;
        public int easyWebsitesModuleID				= 7;
        public int easyEmbFileModuleID				= 2;
        public int zalteRexModuleID				= 3;
        public int easyPeopleModuleID				= 4;
        public int easyFabricsModuleID				= 5;
        public int easyQuiltPatternsModuleID		= 6;
        public int easyNotionsModuleID				= 7;
        public int easyBooksModuleID				= 8;
        public int easyMagazinesModuleID			= 9;
        public int easyNotesModuleID				= 10;
        public int easyListsModuleID				= 11;
        public int easyTasksModuleID				= 12;
        public int easyPasswordsModuleID            = 14;
        public int easyRecipesModuleID              = 15;
        public int easyMealsModuleID                = 16;
        public int easyGroceryListsModuleID         = 17;
        public int easySewingPatternsModuleID       = 19;

        #endregion

		/// <summary>
		/// Owns components such as the menu images; created by InitializeComponent and disposed by
		/// Dispose(true).
		/// </summary>
		public System.ComponentModel.IContainer components = null;
        public bool methodsPreviouslyAppended = false;

		#region Constructors and Destructors

		/// <summary>
		/// Creates only the handler; the parent menu and toolbar stay null until they are assigned.
		/// </summary>
		public IToolsMenu()
        {
            handler = new IMenuUtility_Handler();
        }

        public IToolsMenu(MenuItem parentMenuItem, ToolBar parenttoolbar)
        {
            handler = new IMenuUtility_Handler();
            this.parentMenuItem = parentMenuItem;
            parentToolBar = parenttoolbar;
        }

        /// <summary>
        /// Disposes the component container only when disposing is true, but drops the handler in
        /// both cases. After that, calls that guard on handler do nothing until InitializeHandler
        /// runs.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            handler = null;
        }

        #endregion

        /// <summary>
        /// Each call builds a new container and a new image set and replaces the previous
        /// references.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IToolsMenu));

            _menuImages = new MenuImage(this.components);
            _menuImages.SetImages();

         }

        #region Initializations

        /// <summary>
        /// Puts a fresh handler back, for example after Dispose has cleared it.
        /// </summary>
        public virtual void InitializeHandler()
        {
            this.handler = new IMenuUtility_Handler();
        }

        public virtual void SetDefaultWindowSettings()
        {

        }

        #endregion

        #region Create and Initialize Controls on the Menubar

        /// <summary>
        /// InitializeComponent runs first so the images exist before click events are wired;
        /// menuItems stays empty in this class.
        /// </summary>
        public virtual void CreateMenuItems()
        {
            InitializeComponent();

            menuItems = new MenuItem[0];

            //Sets all of the click events for all the menu items that are used
            SetClickEvents();
        }

        /// <summary>
        /// Sizes the toolbar for 7 buttons and 2 separators, which adds 228 pixels with the
        /// handler's default widths, even though this class adds no buttons.
        /// </summary>
        public virtual void CreateToolBarButtons()
        {
            toolBarButtons = new ToolBarButton[0];

            int buttonCount = 7;
            int separatorCount = 2;

            //set the ToolBar float
            if (handler != null)
            {
                handler.SetToolBarSize(buttonCount, separatorCount, parentToolBar);
            }

            if (parentToolBar != null)
            {
                // Each call adds another subscription and another width increase, so calling this
                // once per toolbar keeps a click from reaching toolBar_ButtonClick more than once.
                parentToolBar.ButtonClick += new ToolBarButtonClickEventHandler(toolBar_ButtonClick);
            }
        }

        /// <summary>
        /// The base menu adds no context items, so the array is left empty.
        /// </summary>
        public virtual void CreateContextMenuItems()
        {
            contextMenuItems = new MenuItem[0];
        }

        #endregion

        #region Set Click Events

        /// <summary>
        /// Empty in this class; CreateMenuItems calls it, so an override is where item Click
        /// handlers get attached.
        /// </summary>
        public virtual void SetClickEvents()
        {
        }

        //set onclick event to for the tool bar 
        public virtual void toolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            
        }
        #endregion
        
        #region Enable and Disable Tool Bar Buttons and MenuItems

        /// <summary>
        /// Every EnableMenuItems overload takes only bool parameters and each has a different
        /// count, ranging from 1 to 21, so the number of arguments alone picks which one runs. All
        /// of them are empty here, and only an overridden one has any effect. A new overload needs
        /// a count not already taken, or its signature clashes with an existing one.
        /// </summary>
        public virtual void EnableMenuItems(bool enableToolsConvert, bool enableToolsAddCategory, bool enableToolsEditCategory, bool enableToolsDeleteCategory, bool enableToolsAddWebsite, bool enableToolsEditWebsite, bool enableToolsDeleteWebsite, bool enableToolsViewCategoryItemWebsites, bool enableToolsDeleteRow, bool enableToolsReorderColorStops, bool enableToolsMoveRow, bool enableToolsCustomizeColumns, bool enableToolsHideColumn, bool enableToolsSort, bool enableToolsSystemTablesCategoryItems, bool enableToolsSystemTablesRatings, bool enableToolsSystemTablesKeywords, bool enableToolsSystemTablesColumns)
        {
        
        }

        /// <summary>
        /// The nineteen-flag form has embroidery-design entries where the eighteen-flag form has
        /// website entries.
        /// </summary>
        public virtual void EnableMenuItems(bool enableToolsConvert, bool enableToolsAddCategory, bool enableToolsEditCategory, bool enableToolsDeleteCategory, bool enableToolsAddEmbroideryDesign, bool enableToolsEditEmbroideryDesign, bool enableToolsDeleteEmbroideryDesign, bool enableToolsViewCategoryItemDesigns, bool enableToolsViewKeywordDesigns, bool enableToolsDeleteRow, bool enableToolsReorderColorStops, bool enableToolsMoveRow, bool enableToolsCustomizeColumns, bool enableToolsHideColumn, bool enableToolsSort, bool enableToolsSystemTablesCategoryItems, bool enableToolsSystemTablesRatings, bool enableToolsSystemTablesKeywords, bool enableToolsSystemTablesColumns)
        {
      
        }

        /// <summary>
        /// The seventeen-flag form covers match, swatch and thread-set entries.
        /// </summary>
        public virtual void EnableMenuItems(bool enableToolsShowMatches, bool enableToolsViewSwatches, bool enableToolsAccept, bool enableToolsRemoveMatch, bool enableToolsDeleteRow, bool enableToolsReorderColorStops, bool enableToolsMoveThreads, bool enableToolsCustomizeColumns, bool enableToolsHideColumn, bool enableToolsSort, bool enableToolsSystemTablesManufacturers, bool enableToolsSystemTablesThreadBrands, bool enableToolsSystemTablesThreadSets, bool enableToolsSystemTablesThreadSetThreads, bool enableToolsSystemTablesCategories, bool enableToolsSystemTablesCategoryItems, bool enableToolsSystemTablesColumns)
        {
         
        }

        /// <summary>
        /// The eleven-flag form keeps the convert and match entries without the system tables.
        /// </summary>
        public virtual void EnableMenuItems(bool enableToolsConvert, bool enableToolsShowMatches, bool enableToolsViewSwatches, bool enableToolsAccept, bool enableToolsRemoveMatch, bool enableToolsDeleteRow, bool enableToolsReorderColorStops, bool enableToolsMoveThreads, bool enableToolsCustomizeColumns, bool enableToolsHideColumn, bool enableToolsSort)
        {
            
        }

        public virtual void EnableMenuItems(bool enableToolsDeleteRow, bool enableToolsReorderColorStops, bool enableToolsMoveThreads, bool enableToolsCustomizeColumns, bool enableToolsHideColumn, bool enableToolsSort)
        {
           
        }

        /// <summary>
        /// The four-flag form covers only row deletion, column customising, hiding and sorting.
        /// </summary>
        public virtual void EnableMenuItems(bool enableToolsDeleteRow, bool enableToolsCustomizeColumns, bool enableToolsHideColumn, bool enableToolsSort)
        {
           
        }

        public virtual void EnableMenuItems(bool enableToolsDeleteRow, bool enableToolsMoveThreads, bool enableToolsCustomizeColumns, bool enableToolsHideColumn, bool enableToolsSort)
        {
           
        }

        public virtual void EnableMenuItems(bool enableToolsDeleteRow, bool enableToolsReorderColorStops, bool enableToolsMoveRow, bool enableToolsCustomizeColumns, bool enableToolsHideColumn, bool enableToolsSort, bool enableToolsSystemTablesCategoryItems, bool enableToolsSystemTablesRatings, bool enableToolsSystemTablesKeywords, bool enableToolsSystemTablesColumns)
        {

        }

        public virtual void EnableMenuItems(bool enableToolsDeleteRow, bool enableToolsReorderColorStops, bool enableToolsMoveThreads, bool enableToolsCustomizeColumns, bool enableToolsHideColumn, bool enableToolsSort, bool enableToolsSystemTablesCategoryItems, bool enableToolsSystemTablesColumns)
        {

        }

        /// <summary>
        /// The three-flag form covers the category-item, ratings and keywords system tables.
        /// </summary>
        public virtual void EnableMenuItems(bool enableToolsSystemTablesCategoryItems, bool enableToolsSystemTablesRatings, bool enableToolsSystemTablesKeywords)
        {

        }

        public virtual void EnableMenuItems(bool enableToolsSystemTablesCategoryItems, bool enableToolsSystemTablesColumns)
        {

        }

        /// <summary>
        /// The single-flag form covers only the category-items system table.
        /// </summary>
        public virtual void EnableMenuItems(bool enableToolsSystemTablesCategoryItems)
        {

        }

        public virtual void EnableMenuItems(bool enableToolsAddCategory, bool enableToolsEditCategory, bool enableToolsDeleteCategory, bool enableToolsAddWebsite, bool enableToolsEditWebsite, bool enableToolsDeleteWebsite, bool enableToolsViewCategoryItemWebsites, bool enableToolsDeleteRow, bool enableToolsReorderColorStops, bool enableToolsMoveRow, bool enableToolsCustomizeColumns, bool enableToolsHideColumn, bool enableToolsSort)
        {

        }

        public virtual void EnableMenuItems(bool enableToolsAddCategory, bool enableToolsEditCategory, bool enableToolsDeleteCategory, bool enableToolsAddEmbroideryDesign, bool enableToolsEditEmbroideryDesign, bool enableToolsDeleteEmbroideryDesign, bool enableToolsViewCategoryItemDesigns, bool enableToolsViewKeywordDesigns, bool enableToolsDeleteRow, bool enableToolsReorderColorStops, bool enableToolsMoveRow, bool enableToolsCustomizeColumns, bool enableToolsHideColumn, bool enableToolsSort)
        {
           
        }


        public virtual void EnableMenuItems(bool enableToolsConvert, bool enableToolsAddCategory, bool enableToolsEditCategory, bool enableToolsDeleteCategory, bool enableToolsAddEmbroideryDesign, bool enableToolsEditEmbroideryDesign, bool enableToolsDeleteEmbroideryDesign, bool enableToolsViewCategoryItemDesigns, bool enableToolsViewKeywordsDesigns, bool enableToolsDeleteRow, bool enableToolsReorderColorStops, bool enableToolsMoveRow, bool enableToolsCustomizeColumns, bool enableToolsHideColumn, bool enableToolsSort)
        {
         
        }

        /// <summary>
        /// The seven-flag form covers the manufacturer, brand, thread-set, category and column
        /// system tables.
        /// </summary>
        public virtual void EnableMenuItems(bool enableToolsSystemTablesManufacturers, bool enableToolsSystemTablesThreadBrands, bool enableToolsSystemTablesThreadSets, bool enableToolsSystemTablesThreadSetThreads, bool enableToolsSystemTablesCategories, bool enableToolsSystemTablesCategoryItems, bool enableToolsSystemTablesColumns)
        {
            
        }

        /// <summary>
        /// A parameterless hook separate from the EnableMenuItems overloads; it is empty here.
        /// </summary>
        public virtual void EnableMenuItems_SystemTables()
        {

        }

        /// <summary>
        /// The widest overload, at 21 flags, adds the fabric, manufacturer and line tables to the
        /// category and row flags.
        /// </summary>
        public virtual void EnableMenuItems(bool enableToolsAddCategory, bool enableToolsEditCategory, bool enableToolsDeleteCategory, bool enableToolsAddFabric, bool enableToolsEditFabric, bool enableToolsDeleteFabric, bool enableToolsViewCategoryItemFabrics, bool enableToolsViewKeywordFabrics, bool enableToolsDeleteRow, bool enableToolsReorderColorStops, bool enableToolsMoveRow, bool enableToolsCustomizeColumns, bool enableToolsHideColumn, bool enableToolsSort, bool enableToolsSystemTablesCategoryItems, bool enableToolsSystemTablesRatings, bool enableToolsSystemTablesKeywords, bool enableToolsSystemTablesColumns, bool enableToolsSystemTablesManufacturers, bool enableToolsSystemTablesLines, bool enableToolsSystemTablesFabrics)
        {

        }

        /// <summary>
        /// The 20-flag quilt-pattern form is told apart from the 21-flag fabric form only by its
        /// count.
        /// </summary>
        public virtual void EnableMenuItems(bool enableToolsAddCategory, bool enableToolsEditCategory, bool enableToolsDeleteCategory, bool enableToolsAddQuiltPattern, bool enableToolsEditQuiltPattern, bool enableToolsDeleteQuiltPattern, bool enableToolsViewCategoryItemQuiltPatterns, bool enableToolsViewKeywordQuiltPatterns, bool enableToolsDeleteRow, bool enableToolsReorderColorStops, bool enableToolsMoveRow, bool enableToolsCustomizeColumns, bool enableToolsHideColumn, bool enableToolsSort, bool enableToolsSystemTablesCategoryItems, bool enableToolsSystemTablesRatings, bool enableToolsSystemTablesKeywords, bool enableToolsSystemTablesColumns, bool enableToolsSystemTablesManufacturers, bool enableToolsSystemTablesQuiltPatterns)
        {

        }

        /// <summary>
        /// The 12-flag form holds only the row, column and system-table flags of the quilt-pattern
        /// set.
        /// </summary>
        public virtual void EnableMenuItems(bool enableToolsDeleteRow, bool enableToolsReorderColorStops, bool enableToolsMoveRow, bool enableToolsCustomizeColumns, bool enableToolsHideColumn, bool enableToolsSort, bool enableToolsSystemTablesCategoryItems, bool enableToolsSystemTablesRatings, bool enableToolsSystemTablesKeywords, bool enableToolsSystemTablesColumns, bool enableToolsSystemTablesManufacturers, bool enableToolsSystemTablesQuiltPatterns)
        {

        }
        #endregion

        /// <summary>
        /// Empty here; a subclass can override it to set Checked on the item whose text matches
        /// menuItemText.
        /// </summary>
        public virtual void SetCheckedStatus(string menuItemText, bool isChecked)
        {

        }

	}
}
