/*
 * Builds the module's View menu: it makes the menu items, gives them images and merge positions,
 * hooks their click handlers, and opens or closes the matching charts through the open charts
 * manager. The expected order is the constructor (which makes the handler and reads the window
 * defaults), then CreateMenuItems, which runs InitializeComponent, SetMergeOrder and
 * SetClickEvents in that order. Each click handler first refreshes the current chart's parent
 * window, then acts only if isMenuItemAvailable passes. After acting, each handler asks the
 * manager's current module to re-enable its menus. A chart item's Checked state records whether
 * this menu opened that chart or closed it last.
 */
namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.MenuUtility {
	#region Using Directives
	using QuanoLix.easySuite;
	using QuanoLix.easySuite.easyModules.zalteRex.Controllers.OpenChartsController;
	using QuanoLix.easySuite.easyModules.zalteRex.Views.ChartView;
	using QuanoLix.easySuite.easyModules.zalteRex.Views.PanelView;
	using QuanoLix.easySuite.easyModules.Controllers.MenuUtility;
	using QuanoLix.easySuite.Controllers.MenuUtility.MenuImageLib;
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	#endregion
	/// <summary>
	/// Summary description for ViewMenu.
	/// </summary>
	public class ViewMenu : IViewMenu {

		#region Public Members
		/// <summary>
		/// Made in InitializeComponent over the components container; every item it builds gets its
		/// image from here and is drawn by its owner.
		/// </summary>
		public MenuImage _moduleMenuImages;
		/// <summary>
		/// Made by InitializeHandler from the module alone, so its own window and status bar fields
		/// stay null.
		/// </summary>
		public MenuUtility_Handler moduleHandler;
		/// <summary>
		/// Opens and closes charts for the click handlers and gives access to the current chart and
		/// module; every use is guarded against null.
		/// </summary>
		public OpenChartsManager openChartsManager;
		public EditMenu moduleEditMenuUtility;
		public ToolsMenu moduleToolsMenuUtility;
		public easyModule currentModule;
		public AvailableProjectsPanelView availableProjectsPanelView;

		// Error Log
		public MenuItem menuItemViewErrorLog;
		/// <summary>
		/// Created hidden; no shown code makes it visible.
		/// </summary>
		public MenuItem menuItemViewSeparator4;

		// Toolbars
		public MenuItem menuItemViewToolbars;
		/// <summary>
		/// The File, Edit and Tools items are added as children of menuItemViewToolbars, so they
		/// show only under it.
		/// </summary>
		public MenuItem menuItemViewToolbars_File;
		public MenuItem menuItemViewToolbars_Edit;
		public MenuItem menuItemViewToolbars_Tools;
		/// <summary>
		/// Created hidden, like the error log and toolbar items above it.
		/// </summary>
		public MenuItem menuItemViewSeparator5;

		/// <summary>
		/// These four items are created visible and make up the chart part of the menu; each of the
		/// three non-separator items opens or closes one chart type.
		/// </summary>
		public MenuItem menuItemViewMyInventoryProject;
		public MenuItem menuItemViewMyWishListProject;
		public MenuItem menuItemViewSeparator6;
		public MenuItem menuItemViewProjectsByCategory;
		#endregion

		#region Constructor(s)
		/// <summary>
		/// Constructor that will take the user defined values for
		/// the file menu utility, file toolbar, mdiparent, the open charts manager and the module
		/// </summary>
		/// <param name="parentMenuItem">MenuItem</param>
		/// <param name="parenttoolbar">ToolBar</param>
		/// <param name="mdiparent">Form</param>
		/// <param name="openchartsmanager">OpenChartsManager</param>
		/// <param name="currentmodule">easyModule</param>
		public ViewMenu(MenuItem parentMenuItem, ToolBar parenttoolbar, Form mdiparent, OpenChartsManager openchartsmanager, EditMenu editmenuutility, ToolsMenu toolsmenuutility, easyModule currentmodule) {
			// The fields must be set before the two calls below, which read currentModule.
			this.parentMenuItem = parentMenuItem;
			parentToolBar = parenttoolbar;
			mdiParent = mdiparent;
			openChartsManager = openchartsmanager;
			moduleEditMenuUtility = editmenuutility;
			moduleToolsMenuUtility = toolsmenuutility;
			currentModule = currentmodule;
			// The handler must exist before InitializeComponent, which creates the menu items only
			// when moduleHandler is not null.
			InitializeHandler();
			// Fills the window location, size and state later passed to every OpenChart call.
			SetDefaultWindowSettings();
			// SetClickEvents attaches its handlers only while this flag is false.
			methodsPreviouslyAppended = false;
		}	// public ViewMenu(MenuItem parentMenuItem, ToolBar parenttoolbar, Form mdiparent, OpenChartsManager openchartsmanager, EditMenu editmenuutility, ToolsMenu toolsmenuutility, easyModule currentmodule)

		#endregion

		#region Initialization Methods
		/// <summary>
		/// Initialize the components
		/// </summary>
		public override void InitializeComponent() {
			components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ViewMenu));

			if (moduleHandler != null) {
				// View Options Panel
				menuItemViewOptionsPanel = FindAvailablePanelMenuItem();
				if (menuItemViewOptionsPanel != null) {
					menuItemViewOptionsPanel.Text = "View &Available Projects Panel";
				}
				menuItemViewSeparator1 = moduleHandler.FindMenuItem(parentMenuItem, "-");
				// Error Log
				menuItemViewErrorLog = new MenuItem();
				menuItemViewSeparator4 = new MenuItem();

				// Toolbars
				menuItemViewToolbars = new MenuItem();
				menuItemViewToolbars_File = new MenuItem();
				menuItemViewToolbars_Edit = new MenuItem();
				menuItemViewToolbars_Tools = new MenuItem();
				menuItemViewSeparator5 = new MenuItem();

				menuItemViewMyInventoryProject = new MenuItem();
				menuItemViewMyWishListProject = new MenuItem();
				menuItemViewSeparator6 = new MenuItem();
				menuItemViewProjectsByCategory = new MenuItem();
			}

			_moduleMenuImages = new MenuImage(components);
			this._moduleMenuImages.SetImages();

			// 
			// menuItemViewErrorLog
			// 
			this.menuItemViewErrorLog.Checked = false;
			this.menuItemViewErrorLog.Index = 0;
			this._moduleMenuImages.SetMenuImage(this.menuItemViewErrorLog, null);
			this.menuItemViewErrorLog.OwnerDraw = true;
			this.menuItemViewErrorLog.Text = "&Error Log";
			this.menuItemViewErrorLog.Visible = false;
			// 
			// menuItemViewSeparator4
			// 
			this.menuItemViewSeparator4.Index = 0;
			this._moduleMenuImages.SetMenuImage(this.menuItemViewSeparator4, null);
			this.menuItemViewSeparator4.OwnerDraw = true;
			this.menuItemViewSeparator4.Text = "-";
			this.menuItemViewSeparator4.Visible = false;
			// 
			// menuItemViewToolbars
			// 
			this.menuItemViewToolbars.Checked = false;
			this.menuItemViewToolbars.Index = 0;
			this._moduleMenuImages.SetMenuImage(this.menuItemViewToolbars, null);
			this.menuItemViewToolbars.OwnerDraw = true;
			this.menuItemViewToolbars.Text = "&Toolbars";
			this.menuItemViewToolbars.MenuItems.AddRange(new MenuItem[] {
																			this.menuItemViewToolbars_File,
																			this.menuItemViewToolbars_Edit,
																			this.menuItemViewToolbars_Tools});
			this.menuItemViewToolbars.Visible = false;
			// 
			// menuItemViewToolbars_File
			// 
			this.menuItemViewToolbars_File.Checked = false;
			this.menuItemViewToolbars_File.Index = 0;
			this._moduleMenuImages.SetMenuImage(this.menuItemViewToolbars_File, null);
			this.menuItemViewToolbars_File.OwnerDraw = true;
			this.menuItemViewToolbars_File.Text = "&File";
			// 
			// menuItemViewToolbars_Edit
			// 
			this.menuItemViewToolbars_Edit.Checked = false;
			this.menuItemViewToolbars_Edit.Index = 0;
			this._moduleMenuImages.SetMenuImage(this.menuItemViewToolbars_Edit, null);
			this.menuItemViewToolbars_Edit.OwnerDraw = true;
			this.menuItemViewToolbars_Edit.Text = "&Edit";
			// 
			// menuItemViewToolbars_Tools
			// 
			this.menuItemViewToolbars_Tools.Checked = false;
			this.menuItemViewToolbars_Tools.Index = 0;
			this._moduleMenuImages.SetMenuImage(this.menuItemViewToolbars_Tools, null);
			this.menuItemViewToolbars_Tools.OwnerDraw = true;
			this.menuItemViewToolbars_Tools.Text = "&Tools";
			// 
			// menuItemViewSeparator5
			// 
			this.menuItemViewSeparator5.Index = 0;
			this._moduleMenuImages.SetMenuImage(this.menuItemViewSeparator5, null);
			this.menuItemViewSeparator5.OwnerDraw = true;
			this.menuItemViewSeparator5.Text = "-";
			this.menuItemViewSeparator5.Visible = false;
			// 
			// menuItemViewMyInventoryProject
			// 
			this.menuItemViewMyInventoryProject.Checked = false;
			this.menuItemViewMyInventoryProject.Index = 0;
			this._moduleMenuImages.SetMenuImage(this.menuItemViewMyInventoryProject, null);
			this.menuItemViewMyInventoryProject.OwnerDraw = true;
			this.menuItemViewMyInventoryProject.Text = "View My &Inventory Projects";
			this.menuItemViewMyInventoryProject.Visible = true;
			// 
			// menuItemViewMyWishListProject
			// 
			this.menuItemViewMyWishListProject.Checked = false;
			this.menuItemViewMyWishListProject.Index = 0;
			this._moduleMenuImages.SetMenuImage(this.menuItemViewMyWishListProject, null);
			this.menuItemViewMyWishListProject.OwnerDraw = true;
			this.menuItemViewMyWishListProject.Text = "View My &Wishlist Projects";
			this.menuItemViewMyWishListProject.Visible = true;
			// 
			// menuItemViewSeparator6
			// 
			this.menuItemViewSeparator6.Index = 0;
			this._moduleMenuImages.SetMenuImage(this.menuItemViewSeparator6, null);
			this.menuItemViewSeparator6.OwnerDraw = true;
			this.menuItemViewSeparator6.Text = "-";
			this.menuItemViewSeparator6.Visible = true;
			// 
			// menuItemViewProjectsByCategory
			// 
			this.menuItemViewProjectsByCategory.Checked = false;
			this.menuItemViewProjectsByCategory.Index = 0;
			this._moduleMenuImages.SetMenuImage(this.menuItemViewProjectsByCategory, null);
			this.menuItemViewProjectsByCategory.OwnerDraw = true;
			this.menuItemViewProjectsByCategory.Text = "View Projects By &Category";
			this.menuItemViewProjectsByCategory.Visible = true;
		}	// public override void InitializeComponent()

		/// <summary>
		/// Initialize the handler
		/// </summary>
		public override void InitializeHandler() {
			// Only the module is passed, so the handler's mdiParent and suiteStatusBar stay null.
			moduleHandler = new MenuUtility_Handler(currentModule);
		}	// public override void InitializeHandler()

		/// <summary>
		/// Sets the window defaults
		/// </summary>
		public override void SetDefaultWindowSettings() {
			// With no module or no preferences, the three defaults keep whatever values they
			// already hold.
			if (currentModule != null) {
				if (currentModule.modulePreference != null) {
					// These values are read once, here, so preference changes made afterwards do
					// not reach charts opened from this menu.
					defaultWindowLocation = currentModule.modulePreference.NewChart_Window_Location;
					defaultWindowSize = currentModule.modulePreference.NewChart_Window_Size;
					defaultWindowState = currentModule.modulePreference.NewChart_Window_WindowState;
				}
			}
		}	// public override void SetDefaultWindowSettings()

		#endregion

		#region Methods
		/// <summary>
		/// Creates the default menu items
		/// </summary>
		public override void CreateMenuItems() {
			// InitializeComponent must run first, since both SetMergeOrder and the array below
			// read the fields it fills.
			InitializeComponent();
			// Positions follow the array order below, 0 through 9.
			SetMergeOrder();
			// Tries the panel lookup again when InitializeComponent found nothing, so the first
			// array entry may still be null.
			if (menuItemViewOptionsPanel == null) {
				menuItemViewOptionsPanel = FindAvailablePanelMenuItem();
			}
			// The array order matches the merge order: options panel, separator, error log,
			// separator, toolbars, separator, inventory, wishlist, separator, projects by
			// category.
			menuItems = new MenuItem[] {
					menuItemViewOptionsPanel,
					menuItemViewSeparator1,
					menuItemViewErrorLog,
					menuItemViewSeparator4,
					menuItemViewToolbars,
					menuItemViewSeparator5,
					menuItemViewMyInventoryProject,
					menuItemViewMyWishListProject,
					menuItemViewSeparator6,
					menuItemViewProjectsByCategory};
			// Handlers are attached last, after every item exists; a null item gets no handler.
			SetClickEvents();
		}	// public override void CreateMenuItems()

		/// <summary>
		/// Create Toolbar Buttons
		/// </summary>
		public override void CreateToolBarButtons() {
			// The View menu adds no toolbar buttons.
			toolBarButtons = new ToolBarButton[] {};
			// Both sizes are 0, so SetToolBarSize sets the parent toolbar's ButtonSize to Size(0,
			// 0) unless it already has that size; with no toolbar it does nothing.
			int newWidth = 0;
			int newHeight = 0;
			if (moduleHandler != null) {
				moduleHandler.SetToolBarSize(newWidth, newHeight, parentToolBar);
			}
		}	// public override void CreateToolBarButtons()

		/// <summary>
		/// Create the right click context menu
		/// </summary>
		public override void CreateContextMenuItems() {
			// The View menu adds nothing to the right click menu.
			contextMenuItems = new MenuItem[] {};
		}	// public override void CreateContextMenuItems()

		/// <summary>
		/// Sets the merge order
		/// </summary>
		public override void SetMergeOrder() {
			// Each position is set only on an item that exists, so a missing item leaves a gap in
			// the numbering rather than shifting the others.
			if (menuItemViewOptionsPanel != null) {
				menuItemViewOptionsPanel.MergeOrder = 0;
			}
			if (menuItemViewSeparator1 != null) {
				menuItemViewSeparator1.MergeOrder = 1;
			}
			if (menuItemViewErrorLog != null) {
				menuItemViewErrorLog.MergeOrder = 2;
			}
			if (menuItemViewSeparator4 != null) {
				menuItemViewSeparator4.MergeOrder = 3;
			}
			if (menuItemViewToolbars != null) {
				menuItemViewToolbars.MergeOrder = 4;
			}
			if (menuItemViewSeparator5 != null) {
				menuItemViewSeparator5.MergeOrder = 5;
			}
			if (menuItemViewMyInventoryProject != null) {
				menuItemViewMyInventoryProject.MergeOrder = 6;
			}
			if (menuItemViewMyWishListProject != null) {
				menuItemViewMyWishListProject.MergeOrder = 7;				
			}
			if (menuItemViewSeparator6 != null) {
				menuItemViewSeparator6.MergeOrder = 8;
			}
			if (menuItemViewProjectsByCategory != null) {
				menuItemViewProjectsByCategory.MergeOrder = 9;
			}
		}	// public override void SetMergeOrder()

		/// <summary>
		/// Sets the click events for all menu items
		/// </summary>
		public override void SetClickEvents() {
			// The flag is only read here, so every call made while it is false attaches another
			// copy of each handler.
			if (!methodsPreviouslyAppended) {
				if (menuItemViewOptionsPanel != null) {
					// Only the items with their own action get a handler; the separators and the
					// Toolbars parent item get none.
					menuItemViewOptionsPanel.Click += new System.EventHandler(menuItemViewOptionsPanel_Click);
				}
				if (menuItemViewErrorLog != null) {
					menuItemViewErrorLog.Click += new System.EventHandler(menuItemViewErrorLog_Click);
				}
				if (menuItemViewToolbars_File != null) {
					menuItemViewToolbars_File.Click += new System.EventHandler(menuItemViewToolbars_File_Click);
				}
				if (menuItemViewToolbars_Edit != null) {
					menuItemViewToolbars_Edit.Click += new System.EventHandler(menuItemViewToolbars_Edit_Click);
				}
				if (menuItemViewToolbars_Tools != null) {
					menuItemViewToolbars_Tools.Click += new System.EventHandler(menuItemViewToolbars_Tools_Click);
				}
				if (menuItemViewMyInventoryProject != null) {
					menuItemViewMyInventoryProject.Click += new EventHandler(menuItemViewMyInventoryProject_Click);
				}
				if (menuItemViewMyWishListProject != null) {
					menuItemViewMyWishListProject.Click += new EventHandler(menuItemViewMyWishListProject_Click);
				}
				if (menuItemViewProjectsByCategory != null) {
					menuItemViewProjectsByCategory.Click += new System.EventHandler(menuItemViewProjectsByCategory_Click);
				}
			}
		}	// public override void SetClickEvents()

		/// <summary>
		/// Shows or hides the control named "panelOptions" found under the main window, and keeps
		/// the item's check mark equal to the panel's visibility.
		/// </summary>
		public override void menuItemViewOptionsPanel_Click(object sender, System.EventArgs e) {
			mdiParentRefresh();
			if (isMenuItemAvailable(menuItemViewOptionsPanel)) {
				if (moduleHandler != null) {
					// The search runs under this menu's own mdiParent, because the handler was
					// made without a window.
					System.Windows.Forms.Control control = moduleHandler.FindControl(mdiParent, "panelOptions");
					if (!menuItemViewOptionsPanel.Checked) {
						control.Visible = true;
						menuItemViewOptionsPanel.Checked = true;
					} else {
						control.Visible = false;
						menuItemViewOptionsPanel.Checked = false;
					}
				}
				// Passes the click's sender and arguments to the current chart's Form_Resize after
				// the panel changes.
				if (openChartsManager != null) {
					if (openChartsManager.currentChart != null) {
						openChartsManager.currentChart.Form_Resize(sender, e);
					}
				}
				// Repaints the module's main window after the panel and chart change.
				if (currentModule != null) {
					if (currentModule.mdiParent != null) {
						currentModule.mdiParent.Refresh();
					}
				}
				moduleEnableMenuItems();
			}	// if (isMenuItemAvailable(menuItemViewOptionsPanel))
		}	// public override void menuItemViewOptionsPanel_Click(object sender, System.EventArgs e)

		/// <summary>
		/// Apart from the refresh and the menu re-enable, the error log and toolbar handlers take
		/// no action.
		/// </summary>
		public void menuItemViewErrorLog_Click(object sender, System.EventArgs e) {
			mdiParentRefresh();
			// This item is created hidden, so the test fails and nothing more runs while it stays
			// hidden.
			if (isMenuItemAvailable(menuItemViewErrorLog)) {
				moduleEnableMenuItems();
			}	// if (isMenuItemAvailable(menuItemViewErrorLog))
		}	// public void menuItemViewErrorLog_Click(object sender, System.EventArgs e)

		public void menuItemViewToolbars_File_Click(object sender, System.EventArgs e) {
			mdiParentRefresh();
			if (isMenuItemAvailable(menuItemViewToolbars_File)) {
				moduleEnableMenuItems();
			}	// if (isMenuItemAvailable(menuItemViewToolbars_File))
		}	// public void menuItemViewToolbars_File_Click(object sender, System.EventArgs e)

		public void menuItemViewToolbars_Edit_Click(object sender, System.EventArgs e) {
			mdiParentRefresh();
			if (isMenuItemAvailable(menuItemViewToolbars_Edit)) {
				moduleEnableMenuItems();
			}	// if (isMenuItemAvailable(menuItemViewToolbars_Edit))
		}	// public void menuItemViewToolbars_Edit_Click(object sender, System.EventArgs e)

		public void menuItemViewToolbars_Tools_Click(object sender, System.EventArgs e) {
			mdiParentRefresh();
			if (isMenuItemAvailable(menuItemViewToolbars_Tools)) {
				moduleEnableMenuItems();
			}	// if (isMenuItemAvailable(menuItemViewToolbars_Tools))
		}	// public void menuItemViewToolbars_Tools_Click(object sender, System.EventArgs e)

		/// <summary>
		/// Toggles the inventory chart: an unchecked item opens the chart with an empty second
		/// argument and the default window settings, and a checked item closes that chart type.
		/// </summary>
		public void menuItemViewMyInventoryProject_Click(object sender, EventArgs e) {
			mdiParentRefresh();
			if (isMenuItemAvailable(menuItemViewMyInventoryProject)) {
				if (!menuItemViewMyInventoryProject.Checked) {
					// Parsing the enum's own name gives back the same member, so chartTypeID
					// equals (int)IChartView.ChartTypes.MyInventoryProject.
					int chartTypeID = (int) Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.MyInventoryProject.ToString());
					// With no manager the check mark is still set, so the mark can show a chart
					// that was never opened.
					if (openChartsManager != null) {
						openChartsManager.OpenChart(chartTypeID, "", defaultWindowLocation, defaultWindowSize, defaultWindowState);
					}
					if (menuItemViewMyInventoryProject != null) {
						menuItemViewMyInventoryProject.Checked = true;
					}
				} else {
					if (openChartsManager != null) {
						// Closing is by chart type, so the call is given no ID.
						openChartsManager.CloseChart(IChartView.ChartTypes.MyInventoryProject);
					}
					if (menuItemViewMyInventoryProject != null) {
						menuItemViewMyInventoryProject.Checked = false;
					}
				}
				if (currentModule != null) {
					if (currentModule.mdiParent != null) {
						currentModule.mdiParent.Refresh();
					}
				}
				moduleEnableMenuItems();
			}	// if (isMenuItemAvailable(menuItemViewMyInventoryProject))
		}	// public void menuItemViewMyInventoryProject_Click(object sender, EventArgs e)

		/// <summary>
		/// Same toggle as the inventory handler, for the wishlist chart type.
		/// </summary>
		public void menuItemViewMyWishListProject_Click(object sender, EventArgs e) {
			mdiParentRefresh();
			if (isMenuItemAvailable(menuItemViewMyWishListProject)) {
				// The refresh and availability test are repeated, so the item must still be
				// enabled and visible, and the window tag must still match, after the first
				// refresh.
				mdiParentRefresh();
				if (isMenuItemAvailable(menuItemViewMyWishListProject)) {
					if (!menuItemViewMyWishListProject.Checked) {
						int chartTypeID = (int) Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.MyWishListProject.ToString());
						if (openChartsManager != null) {
							openChartsManager.OpenChart(chartTypeID, "", defaultWindowLocation, defaultWindowSize, defaultWindowState);
						}
						if (menuItemViewMyWishListProject != null) {
							menuItemViewMyWishListProject.Checked = true;
						}
					} else {
						if (openChartsManager != null) {
							openChartsManager.CloseChart(IChartView.ChartTypes.MyWishListProject);
						}
						if (menuItemViewMyWishListProject != null) {
							menuItemViewMyWishListProject.Checked = false;
						}
					}
					if (currentModule != null) {
						if (currentModule.mdiParent != null) {
							currentModule.mdiParent.Refresh();
						}
					}
					moduleEnableMenuItems();
				}	// if (isMenuItemAvailable(menuItemViewMyWishListProject))
			}	// if (isMenuItemAvailable(menuItemViewMyWishListProject))
		}	// public void menuItemViewMyWishListProject_Click(object sender, EventArgs e)

		/// <summary>
		/// Same toggle, for CategoryItemProjectsChart.
		/// </summary>
		public void menuItemViewProjectsByCategory_Click(object sender, EventArgs e) {
			mdiParentRefresh();
			if (isMenuItemAvailable(menuItemViewProjectsByCategory)) {
				// A second refresh runs after the availability test passes and before the chart is
				// opened or closed.
				mdiParentRefresh();
				if (!menuItemViewProjectsByCategory.Checked) {
					int chartTypeID = (int) Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.CategoryItemProjectsChart.ToString());
					if (openChartsManager != null) {
						openChartsManager.OpenChart(chartTypeID, "", defaultWindowLocation, defaultWindowSize, defaultWindowState);
					}
					if (menuItemViewProjectsByCategory != null) {
						menuItemViewProjectsByCategory.Checked = true;
					}
				} else {
					if (openChartsManager != null) {
						openChartsManager.CloseChart(IChartView.ChartTypes.CategoryItemProjectsChart);
					}
					if (menuItemViewProjectsByCategory != null) {
						menuItemViewProjectsByCategory.Checked = false;
					}
				}
				if (currentModule != null) {
					if (currentModule.mdiParent != null) {
						currentModule.mdiParent.Refresh();
					}
				}
				moduleEnableMenuItems();
			}	// if (isMenuItemAvailable(menuItemViewProjectsByCategory))
		}	// public void menuItemViewProjectsByCategory_Click(object sender, EventArgs e)

		/// <summary>
		/// Enables certain menu items
		/// </summary>
		/// <param name="enableViewOptionsPanel">bool</param>
		/// <param name="enableViewErrorLog">bool</param>
		/// <param name="enableViewToolbars">bool</param>
		/// <param name="enableViewMyInventoryProjectsInventory">bool</param>
		/// <param name="enableViewMyInventoryProjectsWishList">bool</param>
		/// <param name="enableViewProjectsByCategory">bool</param>
		public override void EnableMenuItems(bool enableViewOptionsPanel, bool enableViewErrorLog, bool enableViewToolbars, bool enableViewMyInventoryProjectsInventory, bool enableViewMyInventoryProjectsWishList, bool enableViewProjectsByCategory) {
			// The options panel item is always enabled, whatever value the caller passes;
			// separators and the toolbar sub-items are left as they are.
			enableViewOptionsPanel = true;
			if (moduleHandler != null) {
				moduleHandler.EnableMenuItem(menuItemViewOptionsPanel, enableViewOptionsPanel);
				moduleHandler.EnableMenuItem(menuItemViewErrorLog, enableViewErrorLog);
				moduleHandler.EnableMenuItem(menuItemViewToolbars, enableViewToolbars);
				moduleHandler.EnableMenuItem(menuItemViewMyInventoryProject, enableViewMyInventoryProjectsInventory);
				moduleHandler.EnableMenuItem(menuItemViewMyWishListProject, enableViewMyInventoryProjectsWishList);
				moduleHandler.EnableMenuItem(menuItemViewProjectsByCategory, enableViewProjectsByCategory);
			}
		}	// public override void EnableMenuItems(bool enableViewOptionsPanel, bool enableViewErrorLog, bool enableViewToolbars, bool enableViewMyInventoryProjectsInventory, bool enableViewMyInventoryProjectsWishList, bool enableViewProjectsByCategory)

		/// <summary>
		/// Sets the check mark of the item that FindMenuItem returns for this text under the parent
		/// menu item; when no item is found, nothing changes.
		/// </summary>
		public override void SetCheckedStatus(string menuItemText, bool isChecked) {
			if (moduleHandler != null) {
				MenuItem menuItem = moduleHandler.FindMenuItem(parentMenuItem, menuItemText);
				if (menuItem != null) {
					menuItem.Checked = isChecked;
				}
			}
		}	// public override void SetCheckedStatus(string menuItemText, bool isChecked)

		#endregion

		#region Helper Methods
		/// <summary>
		/// Refreshes the current chart's parent window, not this menu's mdiParent; with no manager
		/// or no current chart it does nothing.
		/// </summary>
		private void mdiParentRefresh() {
			if (openChartsManager != null) {
				if (openChartsManager.currentChart != null) {
					if (openChartsManager.currentChart.mdiParent != null) {
						openChartsManager.currentChart.mdiParent.Refresh();
					}
				}
			}
		}	// private void mdiParentRefresh()

		/// <summary>
		/// Goes through the manager's current module rather than this menu's currentModule, so with
		/// no manager nothing is re-enabled.
		/// </summary>
		private void moduleEnableMenuItems() {
			if (openChartsManager != null) {
				if (openChartsManager.currentModule != null) {
					openChartsManager.currentModule.EnableMenuItems();
				}
			}
		}	// private void moduleEnableMenuItems()

		/// <summary>
		/// True only when the item exists, is enabled and visible, and the main window's Tag, read
		/// as an integer, equals zalteRexModuleID; for example, a Tag of "4" passes only when
		/// zalteRexModuleID is 4.
		/// </summary>
		private bool isMenuItemAvailable(MenuItem menuItem) {
			bool available = false;
			if (menuItem != null) {
				if (menuItem.Enabled && menuItem.Visible) {
					if (mdiParent != null) {
						// A null or empty Tag fails here, before the conversion.
						if (mdiParent.Tag != null && mdiParent.Tag.ToString() != "") {
							// A Tag that is not a whole number makes Convert.ToInt32 throw a
							// FormatException, which this method does not catch.
							if (Convert.ToInt32(mdiParent.Tag.ToString()) == zalteRexModuleID) {
								available = true;
							}
						}
					}
				}
			}
			return available;
		}	// private bool isMenuItemAvailable(MenuItem menuItem)

		/// <summary>
		/// Checks if a chart is opened curently
		/// </summary>
		/// <param name="chartTypeID">int</param>
		/// <param name="id">int</param>
		/// <returns>int</returns>
		private int isOpenChart(int chartTypeID, int id) {
			// Gives the index of the first open chart whose type and ID both match; 0 when none
			// matches or there is no manager, which is also what a match at index 0 returns.
			int index = 0;
			if (openChartsManager != null) {
				foreach (IChartView chart in openChartsManager.openedCharts) {
					// Null entries in the open chart list are skipped.
					if (chart != null) {
						if (chart.CurrentChartTypeID == chartTypeID && chart.currentID == id) {
							index = chart.currentChartIndex;
							break;
						}
					}
				}
			}
			return index;
		}	// private int isOpenChart(int chartTypeID, int id)
		#endregion
	}	// public class ViewMenu: IViewMenu
}	// namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.MenuUtility
