using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using QuanoLix.easySuite.easyModules.Controllers.MenuUtility;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.OpenChartsController;
using QuanoLix.easySuite.Controllers.MenuUtility.MenuImageLib;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.MenuUtility
{
	/// <summary>
	/// Window menu for the fabrics module. Each action runs only when its item is enabled and
	/// visible and the MDI parent's Tag holds this module's ID, so clicks made while another module
	/// is active do nothing here.
	/// </summary>
	public class WindowMenu: QuanoLix.easySuite.easyModules.Controllers.MenuUtility.IWindowMenu {
		public MenuImage _moduleMenuImages;
		public MenuUtility_Handler moduleHandler;
		public easyModule currentModule;
		public QuanoLix.easySuite.easyModules.easyFabrics.Controllers.OpenChartsController.OpenChartsManager openChartsManager;

		public WindowMenu() {
			#region Initialize Menu Utility Handler
			// currentModule is still null here, so this handler is built without a module.
			this.InitializeHandler();
			#endregion Initialize Menu Utility Handler

			this.methodsPreviouslyAppended = false;
		} 
		///<summary>Method used when Module is loaded.</summary>
		/// <param name="parentMenuItem">parent MenuItem of Window Menu</param>
		/// <param name="parenttoolbar">toolbar used to display buttons</param>
		/// <param name="filemenuutility">File Menu Utility used for File Menu in module</param>
		/// <param name="openchartsmanager">manager of the open charts</param>
		/// <param name="mdiparent">parent mdi form</param>
		public WindowMenu(MenuItem parentMenuItem, ToolBar parenttoolbar, FileMenu filemenuutility, OpenChartsManager openchartsmanager, Form mdiparent) {
			this.parentMenuItem = parentMenuItem;
			this.parentToolBar = parenttoolbar;
			this.fileMenuUtility = filemenuutility;
			this.openChartsManager = openchartsmanager;
			this.mdiParent = mdiparent;

			// With no manager, currentModule stays null and the handler is built with a null
			// module.
			if(openChartsManager!=null) {
				this.currentModule = openChartsManager.currentModule;
			} //end if( openChartsManager!=null)


			#region Initialize Menu Utility Handler
			// The handler is built from currentModule, so it must be created after currentModule
			// is copied from the manager above.
			this.InitializeHandler();
			#endregion Initialize Menu Utility Handler

			this.methodsPreviouslyAppended = false;
		} //end Constructor

		#region InitializeComponent
		///<summary>Required method for Designer support.</summary>
		public override void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WindowMenu));
			this.menuItemWindowNewWindow = moduleHandler.FindMenuItem(parentMenuItem, "&New Window");
			this.menuItemWindowSeparator1 = moduleHandler.FindMenuItem(parentMenuItem, "-");
			this.menuItemWindowTileHorizontal = moduleHandler.FindMenuItem(parentMenuItem, "Tile &Horizontal");
			this.menuItemWindowTileVertical = moduleHandler.FindMenuItem(parentMenuItem, "Tile &Vertical");
			this.menuItemWindowCascade = moduleHandler.FindMenuItem(parentMenuItem, "&Cascade");
			this.menuItemWindowArrangeIcons = moduleHandler.FindMenuItem(parentMenuItem, "Arrange &Icons");

			_moduleMenuImages = new QuanoLix.easySuite.Controllers.MenuUtility.MenuImageLib.MenuImage(this.components);
			_moduleMenuImages.SetImages();
		} //end InitializeComponent()
		#endregion InitializeComponent

		#region Initialize Method Region
		public override void InitializeHandler() {
			moduleHandler = new MenuUtility_Handler(currentModule);
		} //end InitializeHandler
		#endregion Initialize Method Region

		#region Create Menus Method Region
		public override void CreateMenuItems() {
			this.InitializeComponent();
			this.menuItems = new MenuItem[0];	//Not Used
			this.SetClickEvents();
		} //end CreateMenuItems()
		public override void CreateToolBarButtons() {
			this.toolBarButtons = new ToolBarButton[0];	//Not Used

			int toolBarButtonWidth = 0;
			int toolBarButtonHeight = 0;

			if(moduleHandler!=null) {
				moduleHandler.SetToolBarSize(toolBarButtonWidth, toolBarButtonHeight, this.parentToolBar);
			} //end if(moduleHandler!=null)
		} //end CreateToolBarButtons()
		public override void CreateContextMenuItems() {
			this.contextMenuItems = new MenuItem[0];	//Not Used
		} //end CreateContextMenuItems()
		#endregion Create Menus Method Region

		public override void SetClickEvents() {
			// Handlers are attached only while methodsPreviouslyAppended is false. A second pass
			// with it still false would attach each handler again, and one click would run its
			// action twice.
			if(!this.methodsPreviouslyAppended) {
				// An item that is null here is skipped and never gets a handler.
				if(this.menuItemWindowNewWindow!=null) {
					this.menuItemWindowNewWindow.Click += new System.EventHandler(this.menuItemWindowNewWindow_Click);
				} //if(this.menuItemWindowNewWindow!=null) {

				if(this.menuItemWindowTileHorizontal!=null) {
					this.menuItemWindowTileHorizontal.Click += new System.EventHandler(this.menuItemWindowTileHorizontal_Click);
				} //if(this.menuItemWindowTileHorizontal!=null) {

				if(this.menuItemWindowTileVertical!=null) {
					this.menuItemWindowTileVertical.Click += new System.EventHandler(this.menuItemWindowTileVertical_Click);
				} //if(this.menuItemWindowTileVertical!=null) {

				if(this.menuItemWindowCascade!=null) {
					this.menuItemWindowCascade.Click += new System.EventHandler(this.menuItemWindowCascade_Click);
				} //if(this.menuItemWindowCascade!=null) {
				if(this.menuItemWindowArrangeIcons!=null) {
					this.menuItemWindowArrangeIcons.Click += new System.EventHandler(this.menuItemWindowArrangeIcons_Click);
				} //if(this.menuItemWindowArrangeIcons!=null) {

			} //end if(!this.methodsPreviouslyAppended)
		} //end SetClickEvents()

		#region Methods Region

		public override void menuItemWindowNewWindow_Click(object sender, System.EventArgs e) {
			// The refresh runs before the availability check, so it happens even when the action
			// is then refused.
			this.mdiParentRefresh();
			if(this.isMenuItemAvailable(this.menuItemWindowNewWindow)) {
				if(this.fileMenuUtility!=null) {
					this.fileMenuUtility.menuItemFileNew_Click(sender, e);
				} //end if(this.fileMenuUtility!=null) {
				// Opening a chart changes the window layout, so every open chart, not just the new
				// one, is resized, moved and re-measured.
				this.resizeCurrentChart( sender,  e);
				// Enabled states are refreshed through the module after the layout changes.
				this.moduleEnableMenuItems();
			} //end if(this.isMenuItemAvailable(this.menuItemWindowNewWindow))
		} //end menuItemWindowNewWindow_Click( object sender, System.EventArgs e)

		public override void menuItemWindowTileHorizontal_Click(object sender, System.EventArgs e) {
			this.mdiParentRefresh();
			if(this.isMenuItemAvailable(this.menuItemWindowTileHorizontal)) {
				if(this.mdiParent!=null) {
					this.mdiParent.LayoutMdi(System.Windows.Forms.MdiLayout.TileHorizontal);
				} //end if(this.mdiParent!=null)
				this.resizeCurrentChart( sender,  e);
				this.moduleEnableMenuItems();
			} //end if(this.isMenuItemAvailable(this.menuItemWindowTileHorizontal))
		} //end menuItemWindowTileHorizontal_Click( object sender, System.EventArgs e)

		public override void menuItemWindowTileVertical_Click(object sender, System.EventArgs e) {
			this.mdiParentRefresh();
			if(this.isMenuItemAvailable(this.menuItemWindowTileVertical)) {
				if(this.mdiParent!=null) {
					this.mdiParent.LayoutMdi(System.Windows.Forms.MdiLayout.TileVertical);
				} //end if(this.mdiParent!=null)
				this.resizeCurrentChart( sender,  e);
				this.moduleEnableMenuItems();
			} //end if(this.isMenuItemAvailable(this.menuItemWindowTileVertical))
		} //end menuItemWindowTileVertical_Click( object sender, System.EventArgs e)

		public override void menuItemWindowCascade_Click(object sender, System.EventArgs e) {
			this.mdiParentRefresh();
			if(this.isMenuItemAvailable(this.menuItemWindowCascade)) {
				if(this.mdiParent!=null) {
					this.mdiParent.LayoutMdi(System.Windows.Forms.MdiLayout.Cascade);
				} //end if(this.mdiParent!=null)
				this.resizeCurrentChart( sender,  e);
				this.moduleEnableMenuItems();
			} //end if(this.isMenuItemAvailable(this.menuItemWindowCascade))
		} //end menuItemWindowCascade_Click( object sender, System.EventArgs e)

		public override void menuItemWindowArrangeIcons_Click(object sender, System.EventArgs e) {
			this.mdiParentRefresh();
			if(this.isMenuItemAvailable(this.menuItemWindowArrangeIcons)) {
				if(this.mdiParent!=null) {
					this.mdiParent.LayoutMdi(System.Windows.Forms.MdiLayout.ArrangeIcons);
				} //end if(this.mdiParent!=null)
				// Arrange Icons only moves minimized windows, so the open charts are not resized.
				this.moduleEnableMenuItems();
			} //end if(this.isMenuItemAvailable(this.menuItemWindowArrangeIcons))
		} //end menuItemWindowArrangeIcons_Click( object sender, System.EventArgs e)


		/// <summary>
		/// Arrange Icons is not covered here; its enabled state is left unchanged.
		/// </summary>
		public void EnableMenuItems(
			bool enableWindowNewWindow,
			bool enableWindowTileHorizontal,
			bool enableWindowTileVertical,
			bool enableWindowCascade
		) {
			if(moduleHandler!=null) {
				moduleHandler.EnableMenuItem(this.menuItemWindowNewWindow, enableWindowNewWindow);
				moduleHandler.EnableMenuItem(this.menuItemWindowTileHorizontal, enableWindowTileHorizontal);
				moduleHandler.EnableMenuItem(this.menuItemWindowTileVertical, enableWindowTileVertical);
				moduleHandler.EnableMenuItem(this.menuItemWindowCascade, enableWindowCascade);
			} //end if(moduleHandler!=null)
		} //end EnableMenuItems

		//Resize Scrollbars
		public void resizeCurrentChart( object sender, System.EventArgs e) {
			if(openChartsManager!=null && openChartsManager.openedCharts!=null) {
				QuanoLix.easySuite.easyModules.easyFabrics.Views.ChartView.IChartView chartview;
				// Null entries in openedCharts are skipped.
				foreach( QuanoLix.easySuite.easyModules.easyFabrics.Views.ChartView.IChartView tmp_chartview in openChartsManager.openedCharts ){
					chartview = tmp_chartview;
					if(chartview!=null) {
						chartview.Form_Resize(sender, e);
						chartview.Form_Move(sender, e);
						chartview.SetHeight();
					} //end if(chartview!=null) {
				} //end foreach( IChartView tmp_chartview in openChartsManager.openedCharts )
			} //if(openChartsManager!=null && openChartsManager.openedCharts!=null)
		} //end resizeCurrentChart


		private void mdiParentRefresh() {
			if(openChartsManager!=null) {
				if(openChartsManager.currentChart!=null) {
					if(openChartsManager.currentChart.mdiParent!=null) {
						openChartsManager.currentChart.mdiParent.Refresh();
					} //end if(openChartsManager.currentChart.mdiParent!=null) {
				} //end if(openChartsManager.currentChart!=null)
			} //end if(openChartsManager!=null)
		} //end mdiParentRefresh()

		private void moduleEnableMenuItems() {
			if(openChartsManager!=null) {
				if(openChartsManager.currentModule!=null) {
					openChartsManager.currentModule.EnableMenuItems();
				} //end if(openChartsManager.currentModule!=null)
			} //end if(openChartsManager!=null)
		} //end moduleEnableMenuItems()

		/// <summary>
		/// Returns false when the item is null, disabled or hidden, when there is no MDI parent, or
		/// when the parent's Tag does not hold this module's ID.
		/// </summary>
		private bool isMenuItemAvailable(MenuItem menuItem) {
			bool returnBool = false;

			if(menuItem!=null) {
				if(menuItem.Enabled && menuItem.Visible) {
					if(mdiParent!=null) {
						// A null or empty Tag means no module is marked active, so the item counts
						// as unavailable.
						if(mdiParent.Tag!=null && mdiParent.Tag.ToString()!="") {
							// Tag must hold a module ID in numeric form; only an exact match with
							// easyFabricsModuleID lets the action run.
							if(System.Convert.ToInt32(mdiParent.Tag)==this.easyFabricsModuleID){
								returnBool = true;
							} //end if(System.Convert.ToInt32(mdiParent.Tag)==this.easyFabricsModuleID){
						} //end if(mdiParent.Tag!=null && mdiParent.Tag!="")
					} //end if(mdiParent!=null) {
				} //end if(menuItem.Enabled && menuItem.Visible) {
			} //end if(menuItem!=null) {
			return returnBool;
		} //end isMenuItemAvailable(MenuItem menuItem)
		#endregion Methods Region
	} //end class WindowMenu : QuanoLix.easySuite.easyModules.Controllers.MenuUtility.IWindowMenu {
} //end namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.MenuUtility
