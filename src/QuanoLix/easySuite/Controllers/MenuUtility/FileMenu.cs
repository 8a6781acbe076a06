/*
 * Builds the File menu entries and matching toolbar buttons for a WinForms ToolBar, and switches
 * them on or off as a group. CreateMenuItems must run first because it calls InitializeComponent.
 * That method creates every MenuItem and ToolBarButton, plus the MenuImage helper that supplies
 * both the menu icons and the toolbar ImageList. CreateToolBarButtons then attaches that ImageList
 * to parentToolBar when one is set. EnableMenuItems later toggles the same item and button fields
 * through MenuUtility_Handler, and the module given to one constructor decides whether the
 * module-dependent entries can be enabled.
 */
namespace QuanoLix.easySuite.Controllers.MenuUtility
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class FileMenu
	{
		#region Private Variables
		
		/// <summary>
		/// Read only by EnableMenuItems; it stays null under the parameterless and ToolBar
		/// constructors, which keeps New, Open, Import, Export, Page Setup and Preferences
		/// disabled.
		/// </summary>
		private QuanoLix.easySuite.easyModules.easyModule currentModule;
		/// <summary>
		/// Created in InitializeComponent and owned by components, so it is null until
		/// CreateMenuItems has run; CreateToolBarButtons with a toolbar set would throw on it
		/// before then.
		/// </summary>
		private QuanoLix.easySuite.Controllers.MenuUtility.MenuImageLib.MenuImage _menuImages;
		
		#endregion
		
		public System.Windows.Forms.ToolBar parentToolBar;
		public System.Windows.Forms.MenuItem[] menuItems;
		public System.Windows.Forms.MenuItem[] contextMenuItems;
		public System.Windows.Forms.ToolBarButton[] toolBarButtons;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MenuItem menuItemFileNew;
		private System.Windows.Forms.MenuItem menuItemFileOpen;
		private System.Windows.Forms.MenuItem menuItemFileClose;
		private System.Windows.Forms.MenuItem menuItemFileSeparator1;
		private System.Windows.Forms.MenuItem menuItemFileSave;
		private System.Windows.Forms.MenuItem menuItemFileSaveAll;
		private System.Windows.Forms.MenuItem menuItemFileSaveAs;
		private System.Windows.Forms.MenuItem menuItemFileSeparator2;
		private System.Windows.Forms.MenuItem menuItemFileImport;
		private System.Windows.Forms.MenuItem menuItemFileExport;
		private System.Windows.Forms.MenuItem menuItemFileSeparator3;
		private System.Windows.Forms.MenuItem menuItemFilePageSetup;
		private System.Windows.Forms.MenuItem menuItemFilePrintPreview;
		private System.Windows.Forms.MenuItem menuItemFilePrint;
		private System.Windows.Forms.MenuItem menuItemFileSeparator4;
		private System.Windows.Forms.MenuItem menuItemFilePreferences;
		private System.Windows.Forms.MenuItem menuItemFileSeparator5;
		private System.Windows.Forms.MenuItem menuItemFileSeparator6;
		private System.Windows.Forms.MenuItem menuItemFileExit;

		#region Toolbar Buttons

		private System.Windows.Forms.ToolBarButton toolBarButtonFileNew;
		private System.Windows.Forms.ToolBarButton toolBarButtonFileOpen;
		/// <summary>
		/// Configured hidden and never placed in toolBarButtons, yet EnableMenuItems still changes
		/// its enabled state.
		/// </summary>
		private System.Windows.Forms.ToolBarButton toolBarButtonFileClose;
		private System.Windows.Forms.ToolBarButton toolBarButtonFileSeparator1;
		private System.Windows.Forms.ToolBarButton toolBarButtonFileSave;
		private System.Windows.Forms.ToolBarButton toolBarButtonFileSeparator2;
		private System.Windows.Forms.ToolBarButton toolBarButtonFilePrintPreview;
		private System.Windows.Forms.ToolBarButton toolBarButtonFilePrint;

		#endregion

		public FileMenu()
		{
		}

		/// <summary>
		/// Only this constructor sets currentModule; passing null behaves like the parameterless
		/// constructor.
		/// </summary>
		public FileMenu(QuanoLix.easySuite.easyModules.easyModule currentmodule)
		{
			currentModule = currentmodule;
		}

		/// <summary>
		/// Leaves currentModule null, so EnableMenuItems disables every module-dependent entry for
		/// this instance.
		/// </summary>
		public FileMenu(ToolBar parenttoolbar)
		{
			parentToolBar = parenttoolbar;
		}

		/// <summary>
		/// Creates every item and button and sets their text, shortcuts, icon keys and Index; a
		/// null key is passed for entries without a picture. OwnerDraw on each item makes WinForms
		/// raise MeasureItem and DrawItem instead of drawing natively. Import and Export start
		/// disabled. A second call replaces all fields with new objects.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FileMenu));
			this.menuItemFileNew = new System.Windows.Forms.MenuItem();
			this.menuItemFileOpen = new System.Windows.Forms.MenuItem();
			this.menuItemFileClose = new System.Windows.Forms.MenuItem();
			this.menuItemFileSeparator1 = new System.Windows.Forms.MenuItem();
			this.menuItemFileSave = new System.Windows.Forms.MenuItem();
			this.menuItemFileSaveAll = new System.Windows.Forms.MenuItem();
			this.menuItemFileSaveAs = new System.Windows.Forms.MenuItem();
			this.menuItemFileSeparator2 = new System.Windows.Forms.MenuItem();
			this.menuItemFileImport = new System.Windows.Forms.MenuItem();
			this.menuItemFileExport = new System.Windows.Forms.MenuItem();
			this.menuItemFileSeparator3 = new System.Windows.Forms.MenuItem();
			this.menuItemFilePageSetup = new System.Windows.Forms.MenuItem();
			this.menuItemFilePrintPreview = new System.Windows.Forms.MenuItem();
			this.menuItemFilePrint = new System.Windows.Forms.MenuItem();
			this.menuItemFileSeparator4 = new System.Windows.Forms.MenuItem();
			this.menuItemFilePreferences = new System.Windows.Forms.MenuItem();
			this.menuItemFileSeparator5 = new System.Windows.Forms.MenuItem();
			this.menuItemFileSeparator6 = new System.Windows.Forms.MenuItem();
			this.menuItemFileExit = new System.Windows.Forms.MenuItem();
			this.toolBarButtonFileNew = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonFileOpen = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonFileClose = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonFileSeparator1 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonFileSave = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonFileSeparator2 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonFilePrintPreview = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonFilePrint = new System.Windows.Forms.ToolBarButton();

			this._menuImages = new QuanoLix.easySuite.Controllers.MenuUtility.MenuImageLib.MenuImage(this.components);
			this._menuImages.SetImages();

			// menuItemFileNew
			this.menuItemFileNew.Index = 0;
			this._menuImages.SetMenuImage(this.menuItemFileNew,"0");
			this.menuItemFileNew.OwnerDraw = true;
			this.menuItemFileNew.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
			this.menuItemFileNew.Text = "&New";

			// menuItemFileOpen
			this.menuItemFileOpen.Index = 1;
			this._menuImages.SetMenuImage(this.menuItemFileOpen,"1");
			this.menuItemFileOpen.OwnerDraw = true;
			this.menuItemFileOpen.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
			this.menuItemFileOpen.Text = "&Open";

			// menuItemFileClose
			this.menuItemFileClose.Index = 2;
			this._menuImages.SetMenuImage(this.menuItemFileClose,"2");
			this.menuItemFileClose.OwnerDraw = true;
			this.menuItemFileClose.Text = "&Close";
			
			// menuItemFileSeparator1
			this.menuItemFileSeparator1.Index = 3;
			this._menuImages.SetMenuImage(this.menuItemFileSeparator1,null);
			this.menuItemFileSeparator1.OwnerDraw = true;
			this.menuItemFileSeparator1.Text = "-";

			// menuItemFileSave
			this.menuItemFileSave.Index = 4;
			this._menuImages.SetMenuImage(this.menuItemFileSave,"3");
			this.menuItemFileSave.OwnerDraw = true;
			this.menuItemFileSave.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			this.menuItemFileSave.Text = "&Save";

			// menuItemFileSaveAll
			this.menuItemFileSaveAll.Index = 5;
			this._menuImages.SetMenuImage(this.menuItemFileSaveAll,"37");
			this.menuItemFileSaveAll.OwnerDraw = true;
			this.menuItemFileSaveAll.Text = "Save All";

			// menuItemFileSaveAs
			this.menuItemFileSaveAs.Index = 6;
			this._menuImages.SetMenuImage(this.menuItemFileSaveAs,null);
			this.menuItemFileSaveAs.OwnerDraw = true;
			this.menuItemFileSaveAs.Text = "Save &As...";

			// menuItemFileSeparator2
			this.menuItemFileSeparator2.Index = 7;
			this._menuImages.SetMenuImage(this.menuItemFileSeparator2,null);
			this.menuItemFileSeparator2.OwnerDraw = true;
			this.menuItemFileSeparator2.Text = "-";

			// menuItemFileImport
			this.menuItemFileImport.Index = 8;
			this._menuImages.SetMenuImage(this.menuItemFileImport,null);
			this.menuItemFileImport.Enabled = false;
			this.menuItemFileImport.OwnerDraw = true;
			this.menuItemFileImport.Text = "&Import...";

			// menuItemFileExport
			this.menuItemFileExport.Index = 9;
			this._menuImages.SetMenuImage(this.menuItemFileExport,null);
			this.menuItemFileExport.OwnerDraw = true;
			this.menuItemFileExport.Text = "&Export...";
			this.menuItemFileExport.Enabled = false;

			// menuItemFileSeparator3
			this.menuItemFileSeparator3.Index = 10;
			this._menuImages.SetMenuImage(this.menuItemFileSeparator3,null);
			this.menuItemFileSeparator3.OwnerDraw = true;
			this.menuItemFileSeparator3.Text = "-";

			// menuItemFilePageSetup
			this.menuItemFilePageSetup.Index = 11;
			this._menuImages.SetMenuImage(this.menuItemFilePageSetup,null);
			this.menuItemFilePageSetup.OwnerDraw = true;
			this.menuItemFilePageSetup.Text = "Page Set&up...";

			// menuItemFilePrintPreview
			this.menuItemFilePrintPreview.Index = 12;
			this._menuImages.SetMenuImage(this.menuItemFilePrintPreview,"4");
			this.menuItemFilePrintPreview.OwnerDraw = true;
			this.menuItemFilePrintPreview.Text = "Print Preview";

			// menuItemFilePrint
			this.menuItemFilePrint.Index = 13;
			this._menuImages.SetMenuImage(this.menuItemFilePrint,"5");
			this.menuItemFilePrint.OwnerDraw = true;
			this.menuItemFilePrint.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
			this.menuItemFilePrint.Text = "&Print";

			// menuItemFileSeparator4
			this.menuItemFileSeparator4.Index = 14;
			this._menuImages.SetMenuImage(this.menuItemFileSeparator4,null);
			this.menuItemFileSeparator4.OwnerDraw = true;
			this.menuItemFileSeparator4.Text = "-";

			// menuItemFilePreferences
			this.menuItemFilePreferences.Index = 16;
			this._menuImages.SetMenuImage(this.menuItemFilePreferences,null);
			this.menuItemFilePreferences.OwnerDraw = true;
			this.menuItemFilePreferences.Text = "Preferences...";

			// menuItemFileSeparator5
			this.menuItemFileSeparator5.Index = 17;
			this._menuImages.SetMenuImage(this.menuItemFileSeparator5,null);
			this.menuItemFileSeparator5.OwnerDraw = true;
			this.menuItemFileSeparator5.Text = "-";
			this.menuItemFileSeparator5.Visible = false;
			
			// menuItemFileSeparator6
			this.menuItemFileSeparator6.Index = 18;
			this._menuImages.SetMenuImage(this.menuItemFileSeparator6,null);
			this.menuItemFileSeparator6.OwnerDraw = true;
			this.menuItemFileSeparator6.Text = "-";

			// menuItemFileExit
			this.menuItemFileExit.Index = 18;
			this._menuImages.SetMenuImage(this.menuItemFileExit,null);
			this.menuItemFileExit.OwnerDraw = true;
			this.menuItemFileExit.Text = "E&xit";
						
			// toolBarButtonFileNew
			this.toolBarButtonFileNew.ImageIndex = 0;
			this.toolBarButtonFileNew.Tag = "FileNew";
			this.toolBarButtonFileNew.ToolTipText = "New";
			
			// toolBarButtonFileOpen
			this.toolBarButtonFileOpen.ImageIndex = 1;
			this.toolBarButtonFileOpen.Tag = "FileOpen";
			this.toolBarButtonFileOpen.ToolTipText = "Open";
			
			// toolBarButtonFileClose
			this.toolBarButtonFileClose.ImageIndex = 2;
			this.toolBarButtonFileClose.Tag = "FileClose";
			this.toolBarButtonFileClose.ToolTipText = "Close";
			this.toolBarButtonFileClose.Visible = false;
		
			// toolBarButtonFileSeparator1
			this.toolBarButtonFileSeparator1.ImageIndex = 20;
			this.toolBarButtonFileSeparator1.Tag = "-1";
			this.toolBarButtonFileSeparator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			
			// toolBarButtonFileSave
			this.toolBarButtonFileSave.ImageIndex = 3;
			this.toolBarButtonFileSave.Tag = "FileSave";
			this.toolBarButtonFileSave.ToolTipText = "Save";
			
			// toolBarButtonFileSeparator2
			this.toolBarButtonFileSeparator2.ImageIndex = 20;
			this.toolBarButtonFileSeparator2.Tag = "-2";
			this.toolBarButtonFileSeparator2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			
			// toolBarButtonFilePrintPreview
			this.toolBarButtonFilePrintPreview.ImageIndex = 4;
			this.toolBarButtonFilePrintPreview.Tag = "FilePrintPreview";
			this.toolBarButtonFilePrintPreview.ToolTipText = "Preview";
			
			// toolBarButtonFilePrint
			this.toolBarButtonFilePrint.ImageIndex = 5;
			this.toolBarButtonFilePrint.Tag = "FilePrint";
			this.toolBarButtonFilePrint.ToolTipText = "Print";
		}

		#region Spawn Items

		public virtual void CreateMenuItems()
		{
			this.InitializeComponent();

			// Lists all nineteen items in display order, including Separator5, which
			// InitializeComponent hid.
			this.menuItems = new System.Windows.Forms.MenuItem[]
								{
									this.menuItemFileNew,
									this.menuItemFileOpen,
									this.menuItemFileClose,
									this.menuItemFileSeparator1,
									this.menuItemFileSave,
									this.menuItemFileSaveAll,
									this.menuItemFileSaveAs,
									this.menuItemFileSeparator2,
									this.menuItemFileImport,
									this.menuItemFileExport,
									this.menuItemFileSeparator3,
									this.menuItemFilePageSetup,
									this.menuItemFilePrintPreview,
									this.menuItemFilePrint,
									this.menuItemFileSeparator4,
									this.menuItemFilePreferences,
									this.menuItemFileSeparator5,
									this.menuItemFileSeparator6,
									this.menuItemFileExit
								};

			MenuUtility_Handler menuUtilityHandler = new MenuUtility_Handler();
			// The field is reassigned to the handler's result, so callers should read menuItems
			// only after this returns.
			this.menuItems = menuUtilityHandler.ClearNullsFromArray_MenuItems(this.menuItems);
			menuUtilityHandler = null;
		}

		public virtual void CreateToolBarButtons()
		{
			// Without a toolbar the ImageList step is skipped, but the button array is still built
			// and SetToolBarSize still receives null.
			if (this.parentToolBar != null)
			{
				this.parentToolBar.ImageList = this._menuImages.ImageListToolbars;
			}


			// Close is left out, giving seven entries with both separators; the ImageIndex values
			// set earlier index into the ImageList assigned above.
			this.toolBarButtons = new ToolBarButton[] 
			{
				this.toolBarButtonFileNew,
				this.toolBarButtonFileOpen,
				this.toolBarButtonFileSeparator1,
				this.toolBarButtonFileSave,
				this.toolBarButtonFileSeparator2,
				this.toolBarButtonFilePrintPreview,
				this.toolBarButtonFilePrint
			};


			// Seven equals the length of the array above, separators counted, so change both
			// together.
			int buttonWidth = 7; //Including the separator buttons
			int buttonHeight = 2;
			
			MenuUtility_Handler menuUtilityHandler = new MenuUtility_Handler();
			menuUtilityHandler.SetToolBarSize(buttonWidth, buttonHeight, this.parentToolBar);
			this.toolBarButtons = menuUtilityHandler.ClearNullsFromArray_ToolBarButtons(this.toolBarButtons);
			menuUtilityHandler = null;
		}
		
		/// <summary>
		/// Always leaves an empty, non-null array, so callers can enumerate it without a null
		/// check.
		/// </summary>
		public virtual void CreateContextMenuItems()
		{
			this.contextMenuItems = new MenuItem[]
								{
								};
		}

		#endregion

		public void SetClickEvents()
		{
		}

		#region FileMenu Click Events
		
		public void menuItemFileNew_Click(Object sender, System.EventArgs e)
		{

		}
		
		public void menuItemFileOpen_Click(Object sender, System.EventArgs e)
		{
			
		}
		
		public void menuItemFileClose_Click(Object sender, System.EventArgs e)
		{
		}

		public void menuItemFileSave_Click(Object sender, System.EventArgs e)
		{
			
		}
		
		public void menuItemFileSaveAll_Click(Object sender, System.EventArgs e)
		{
			
		}
		
		public void menuItemFileSaveAs_Click(Object sender, System.EventArgs e)
		{
		}

		public void menuItemFileImport_Click(Object sender, System.EventArgs e)
		{

		}
		
		public void menuItemFileImportImportIntoInventory_Click(Object sender, System.EventArgs e)
		{

		}
		
		public void menuItemFileExport_Click(Object sender, System.EventArgs e)
		{

		}
				
		public void menuItemFilePageSetup_Click(Object sender, System.EventArgs e)
		{
			
		}
		
		public void menuItemFilePrintPreview_Click(Object sender, System.EventArgs e)
		{
			
		}
		
		public void menuItemFilePrint_Click(Object sender, System.EventArgs e)
		{
			
		}

		public void menuItemFileInformation_Click(Object sender, System.EventArgs e)
		{
		}
		
		public void menuItemFilePreferences_Click(Object sender, System.EventArgs e)
		{
		}
		
		public void menuItemFileMRUOpenFile_Click(Object sender, System.EventArgs e)
		{
		}

		public void menuItemFileExit_Click(Object sender, System.EventArgs e)
		{
		}
		
		#endregion

		/// <summary>
		/// Requires CreateMenuItems to have run, or the handler receives null fields. New, Open,
		/// Page Setup, Preferences, Import and Export are not parameters: they are enabled exactly
		/// when currentModule is non-null. Example: built with FileMenu(toolBar) and called with
		/// all true, Close, Save, Save All, Save As, Print Preview and Print turn on while those
		/// six turn off.
		/// </summary>
		public void EnableMenuItems(bool enableFileClose, bool enableFileSave, bool enableFileSaveAll, bool enableFileSaveAs, bool enableFilePrintPreview, bool enableFilePrint)
		{
			MenuUtility_Handler menuUtilityHandler = new MenuUtility_Handler();
			
				bool enableFileNew = true;
				bool enableFileOpen = true;
				bool enableFilePageSetup = true;
				bool enableFilePreferences = true;
				// Once a module exists this overrides the disabled state InitializeComponent gave
				// Import and Export.
				bool enableFileImport = true;
				bool enableFileExport = true;

				
				if (this.currentModule == null)
				{
					
					enableFileNew = false;
					enableFileOpen = false;
					enableFilePageSetup = false;
					enableFilePreferences = false;
					enableFileImport = false;
					enableFileExport = false;

				}

				menuUtilityHandler.EnableMenuItem(this.menuItemFileNew, enableFileNew);
				menuUtilityHandler.EnableMenuItem(this.menuItemFileOpen, enableFileOpen);
				menuUtilityHandler.EnableMenuItem(this.menuItemFileClose, enableFileClose);
				menuUtilityHandler.EnableMenuItem(this.menuItemFileSave, enableFileSave);
				menuUtilityHandler.EnableMenuItem(this.menuItemFileSaveAll, enableFileSaveAll);
				menuUtilityHandler.EnableMenuItem(this.menuItemFileSaveAs, enableFileSaveAs);
				
				menuUtilityHandler.EnableMenuItem(this.menuItemFileImport, enableFileImport);
				menuUtilityHandler.EnableMenuItem(this.menuItemFileExport, enableFileExport);
				
				menuUtilityHandler.EnableMenuItem(this.menuItemFilePageSetup, enableFilePageSetup);
				menuUtilityHandler.EnableMenuItem(this.menuItemFilePrintPreview, enableFilePrintPreview);
				menuUtilityHandler.EnableMenuItem(this.menuItemFilePrint, enableFilePrint);
				
				menuUtilityHandler.EnableMenuItem(this.menuItemFilePreferences, enableFilePreferences);

				// Save All and Save As have no button here, and the separator buttons are left
				// unchanged.
				menuUtilityHandler.EnableToolbarButton(this.toolBarButtonFileNew, enableFileNew);
				menuUtilityHandler.EnableToolbarButton(this.toolBarButtonFileOpen, enableFileOpen);
				menuUtilityHandler.EnableToolbarButton(this.toolBarButtonFileClose, enableFileClose);
				menuUtilityHandler.EnableToolbarButton(this.toolBarButtonFileSave, enableFileSave);
				menuUtilityHandler.EnableToolbarButton(this.toolBarButtonFilePrintPreview, enableFilePrintPreview);
				menuUtilityHandler.EnableToolbarButton(this.toolBarButtonFilePrint, enableFilePrint);

			menuUtilityHandler = null;
		
		}

	}
}
