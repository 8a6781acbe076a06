using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Data;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules.Controllers.MenuUtility;
using QuanoLix.easySuite.Controllers.MenuUtility.MenuImageLib;
using QuanoLix.easySuite.easyModules.zalteRex.ConfigDAO;
using QuanoLix.easySuite.easyModules.zalteRex.Views.ChartView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.CustomizeColumnsView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.SortView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.MoveRowView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.BackupRecoveryView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.PanelView;
using QuanoLix.easySuite.easyModules.zalteRex.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.zalteRex.Controllers.ImportController;
using QuanoLix.easySuite.easyModules.zalteRex.Controllers.ExportController;

namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.MenuUtility
{
    /// <summary>This controller file defines the File Menu.
    /// </summary>
    public class FileMenu : IFileMenu
    {
        //For logging error use the following.
        private const string MODULENAME = "FileMenu.cs";
        public ErrorLogger errorLogger = new ErrorLogger();

        //Other general variables declared here.
        public MenuImage _moduleMenuImages = null;
        public MenuUtility_Handler moduleHandler = null;
        public easyModule currentModule = null;
        public OpenChartsManager openChartsManager = null;
        public AvailableProjectsPanelView availableProjectsPanelView = null;
        public char[] delimiter;
        public string delimStr = ",";

        //This is the constructor for the Main Menu.
        public FileMenu(MenuItem parentmenuitem, ToolBar parenttoolbar, Form mdiparent, SuiteStatusBar suitestatusbar, AvailableProjectsPanelView availableprojectspanelview, OpenChartsManager openchartsmanager, easyModule currentmodule)
        {
            // All fields are assigned before the Initialize calls, because
            // SetDefaultWindowSettings and InitializeHandler both read currentModule.
            this.parentMenuItem = parentmenuitem;
            this.parentToolBar = parenttoolbar;
            this.mdiParent = mdiparent;
            this.suiteStatusBar = suitestatusbar;
            this.availableProjectsPanelView = availableprojectspanelview;
            this.openChartsManager = openchartsmanager;
            this.currentModule = currentmodule;
            this.SetDefaultWindowSettings();
            this.InitializeHandler();
            // The temp directory must exist before GetTempFileName and getFileName use it.
            this.InitializeTempDirectory();
            // Starts false so the first SetClickEvents call attaches the handlers.
            this.methodsPreviouslyAppended = false;
        }

        //Gets the items that were initialized in the constructor.
        public override void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FileMenu));

            if (this.moduleHandler != null)
            {
                this.menuItemFileNew = this.moduleHandler.FindMenuItem(this.parentMenuItem, "&New");
                this.menuItemFileOpen = this.moduleHandler.FindMenuItem(this.parentMenuItem, "&Open");
                this.menuItemFileClose = this.moduleHandler.FindMenuItem(this.parentMenuItem, "&Close");
                this.menuItemFileSeparator1 = this.moduleHandler.FindMenuItem(this.parentMenuItem, "-");
                this.menuItemFileSave = this.moduleHandler.FindMenuItem(this.parentMenuItem, "&Save");
                this.menuItemFileSaveAll = this.moduleHandler.FindMenuItem(this.parentMenuItem, "Save All");
                this.menuItemFileSaveAs = this.moduleHandler.FindMenuItem(this.parentMenuItem, "Save &As...");
                if (this.parentMenuItem != null)
                {
                    if (this.menuItemFileSeparator1 != null)
                    {
                        this.menuItemFileSeparator2 = this.moduleHandler.FindNextMenuItem(this.menuItemFileSeparator1.Index + 1, this.parentMenuItem, "-");
                    }
                }
                this.menuItemFileImport = this.moduleHandler.FindMenuItem(this.parentMenuItem, "&Import...");
                this.menuItemFileExport = this.moduleHandler.FindMenuItem(this.parentMenuItem, "&Export...");
                if (this.parentMenuItem != null)
                {
                    if (this.menuItemFileSeparator2 != null)
                    {
                        this.menuItemFileSeparator3 = this.moduleHandler.FindNextMenuItem(this.menuItemFileSeparator2.Index + 1, this.parentMenuItem, "-");
                    }
                }
                this.menuItemFilePageSetup = this.moduleHandler.FindMenuItem(this.parentMenuItem, "Page Set&up...");
                this.menuItemFilePrintPreview = this.moduleHandler.FindMenuItem(this.parentMenuItem, "Print Preview");
                this.menuItemFilePrint = this.moduleHandler.FindMenuItem(this.parentMenuItem, "&Print");
                this.menuItemFileExit = this.moduleHandler.FindMenuItem(this.parentMenuItem, "E&xit");
                this.toolBarButtonFileNew = this.moduleHandler.FindToolBarButton(this.parentToolBar, "FileNew");
                this.toolBarButtonFileOpen = this.moduleHandler.FindToolBarButton(this.parentToolBar, "FileOpen");
                this.toolBarButtonFileClose = this.moduleHandler.FindToolBarButton(this.parentToolBar, "FileClose");
                this.toolBarButtonFileSeparator1 = this.moduleHandler.FindToolBarButton(this.parentToolBar, "-1");
                this.toolBarButtonFileSave = this.moduleHandler.FindToolBarButton(this.parentToolBar, "FileSave");
                this.toolBarButtonFileSeparator2 = this.moduleHandler.FindToolBarButton(this.parentToolBar, "-2");
                this.toolBarButtonFilePrintPreview = this.moduleHandler.FindToolBarButton(this.parentToolBar, "FilePrintPreview");
                this.toolBarButtonFilePrint = this.moduleHandler.FindToolBarButton(this.parentToolBar, "FilePrint");
            }
            this._moduleMenuImages = new MenuImage(this.components);
            this._moduleMenuImages.SetImages();
        }

        //Initializes the module handler.
        public override void InitializeHandler()
        {
            // Every later menu lookup and enable call goes through this handler, and each is
            // skipped when it is null.
            this.moduleHandler = new MenuUtility_Handler(this.currentModule);
        }

        //This sets the window settings to default values
        /// <summary>This sets the default window settings for width and height of the forms.
        /// </summary>
        public override void SetDefaultWindowSettings()
        {
            if (this.currentModule != null)
            {
                if (this.currentModule.modulePreference != null)
                {
                    // These defaults are used for New, Open and recent-file opens. Close
                    // overwrites them with the closed chart's geometry.
                    this.defaultWindowLocation = this.currentModule.modulePreference.NewChart_Window_Location;
                    this.defaultWindowSize = this.currentModule.modulePreference.NewChart_Window_Size;
                    this.defaultWindowState = this.currentModule.modulePreference.NewChart_Window_WindowState;
                }
            }
        }

        //This creates the Main Menu Items.
        /// <summary>This creates all the menu items associated with the parent menu item.
        /// </summary>
        public override void CreateMenuItems()
        {
            // The existing items must be found first, because merge orders and
            // click wiring all depend on them.
            this.InitializeComponent();
            this.SetMergeOrder();
            // An empty array means this class adds no new top-level items. It only wires items
            // already on the parent menu.
            this.menuItems = new MenuItem[0];

            // The projects module keeps no list of recently used charts (its charts are records,
            // not files), so no MRU items are added here.

            // Subclasses add their items here, before the click handlers are attached.
            this.extendMenuItems();
            this.SetClickEvents();
        }

        //This creates the toolbar buttons for the related menus and submenus if there are any.
        /// <summary>This creates the toolbarbuttons for all the related menu items.
        /// </summary>
        public override void CreateToolBarButtons()
        {
            this.toolBarButtons = new ToolBarButton[0];
            int total_toolbutton_height = 0;
            int total_toolbutton_width = 0;

            if (this.moduleHandler != null)
            {
                // The totals are zero because this class creates no toolbar buttons of its own.
                this.moduleHandler.SetToolBarSize(total_toolbutton_height, total_toolbutton_width, this.parentToolBar);
            }

            if (this.parentToolBar != null)
            {
                // Each call adds one more subscription to ButtonClick.
                this.parentToolBar.ButtonClick += new ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
            }
        }

        //This creates the Context Menu Items for the page in the main window.
        /// <summary>This method creates the context menu items for the file menu object.
        /// </summary>
        public override void CreateContextMenuItems()
        {
            this.contextMenuItems = new MenuItem[0];
        }

        //Used by the subclasses to extend the main menu items by adding another level of menu items
        /// <summary>This is a method used by the subclasses to extend the main menu items by adding a level of menu items to this menu.
        /// </summary>
        public override void extendMenuItems()
        {
            //This is a method to extend the main menu items which can be overridden
        }

       //This sets the merge order of the menu items and submenu items.
       /// <summary>This method sets the merge order of the related menu items and submenu items.
       /// </summary>
       public override void SetMergeOrder()
       {
            // Merge orders fix each item's place when menus merge. Exit gets none here.
            if (this.menuItemFileNew != null)
                this.menuItemFileNew.MergeOrder = 0;
            if (this.menuItemFileOpen != null)
                this.menuItemFileOpen.MergeOrder = 1;
            if (this.menuItemFileClose != null)
                this.menuItemFileClose.MergeOrder = 2;
            if (this.menuItemFileSeparator1 != null)
                this.menuItemFileSeparator1.MergeOrder = 3;

            if (this.menuItemFileSave != null)
                this.menuItemFileSave.MergeOrder = 4;
            if (this.menuItemFileSaveAll != null)
                this.menuItemFileSaveAll.MergeOrder = 5;
            if (this.menuItemFileSaveAs != null)
                this.menuItemFileSaveAs.MergeOrder = 6;
            if (this.menuItemFileSeparator2 != null)
                this.menuItemFileSeparator2.MergeOrder = 7;

            if (this.menuItemFileImport != null)
                this.menuItemFileImport.MergeOrder = 8;
            if (this.menuItemFileExport != null)
                this.menuItemFileExport.MergeOrder = 9;
            if (this.menuItemFileSeparator3 != null)
                this.menuItemFileSeparator3.MergeOrder = 10;

            if (this.menuItemFilePageSetup != null)
                this.menuItemFilePageSetup.MergeOrder = 11;
            if (this.menuItemFilePrintPreview != null)
                this.menuItemFilePrintPreview.MergeOrder = 12;
            if (this.menuItemFilePrint != null)
                this.menuItemFilePrint.MergeOrder = 13;

        }

        //This sets the click events for the File Menu Main Menu items.
        /// <summary>This method sets the click events for each of the main menu items associated with the File Menu.
        /// </summary>
        public override void SetClickEvents()
        {
            // The flag keeps handlers from being attached twice, which would make each click run
            // twice.
            if (!this.methodsPreviouslyAppended)
            {
                if (this.menuItemFileNew != null)
                    this.menuItemFileNew.Click += new EventHandler(this.menuItemFileNew_Click);
                if (this.menuItemFileOpen != null)
                    this.menuItemFileOpen.Click += new EventHandler(this.menuItemFileOpen_Click);
                if (this.menuItemFileClose != null)
                    this.menuItemFileClose.Click += new EventHandler(this.menuItemFileClose_Click);
                if (this.menuItemFileSave != null)
                    this.menuItemFileSave.Click += new EventHandler(this.menuItemFileSave_Click);
                if (this.menuItemFileSaveAll != null)
                    this.menuItemFileSaveAll.Click += new EventHandler(this.menuItemFileSaveAll_Click);
                if (this.menuItemFileSaveAs != null)
                    this.menuItemFileSaveAs.Click += new EventHandler(this.menuItemFileSaveAs_Click);
                if (this.menuItemFileImport != null)
                    this.menuItemFileImport.Click += new EventHandler(this.menuItemFileImport_Click);
                if (this.menuItemFileExport != null)
                    this.menuItemFileExport.Click += new EventHandler(this.menuItemFileExport_Click);
                if (this.menuItemFilePageSetup != null)
                    this.menuItemFilePageSetup.Click += new EventHandler(this.menuItemFilePageSetup_Click);
                if (this.menuItemFilePrintPreview != null)
                    this.menuItemFilePrintPreview.Click += new EventHandler(this.menuItemFilePrintPreview_Click);
                if (this.menuItemFilePrint != null)
                    this.menuItemFilePrint.Click += new EventHandler(this.menuItemFilePrint_Click);
                if (this.menuItemFileExit != null)
                    this.menuItemFileExit.Click += new EventHandler(this.menuItemFileExit_Click);

            }
        }

        //Handler for the event of clicking on the File -> New
        /// <summary>This is the click event method for the File -> New menu.
        /// </summary>
        public override void menuItemFileNew_Click(object sender, System.EventArgs e)
        {
            // The current chart's parent form is refreshed before the availability check.
            this.mdiParentRefresh();
            if (this.isMenuItemAvailable(this.menuItemFileNew) == true)
            {
                // Parsing the numeric string gives back the same enum value, so chartTypeID is
                // simply the integer value of ProjectChart.
                int chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), ((int)IChartView.ChartTypes.ProjectChart).ToString());

                if (this.openChartsManager != null)
                {
                    // Record ID 0 opens an unsaved chart. Save later treats an ID of 0 as a new
                    // record and adds it to the recent-file list.
                    this.openChartsManager.OpenChart(chartTypeID, 0, this.defaultWindowLocation, this.defaultWindowSize, this.defaultWindowState);
                }

                // After every action the module recomputes which items are enabled.
                this.moduleEnableMenuItems();
            }
        }

        //Handler for the event of clicking on File -> Open    
        /// <summary>This is the click event method for the menu File -> Open.
        /// </summary>
        public override void menuItemFileOpen_Click(object sender, System.EventArgs e)
        {
            this.mdiParentRefresh();
            if (this.isMenuItemAvailable(this.menuItemFileOpen) == true)
            {
                // currentModule must be set here. Its selected record in the available panel
                // decides which chart opens.
                int initialiRecordID = this.currentModule.GetAvailablePanelSelectedID();
                int chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), ((int)IChartView.ChartTypes.ProjectChart).ToString());

                if (this.openChartsManager != null)
                {
                    this.openChartsManager.OpenChart(chartTypeID, initialiRecordID, this.defaultWindowLocation, this.defaultWindowSize, this.defaultWindowState);
                }

                this.moduleEnableMenuItems();
            }
        }

        //Handler for the event of clicking on File -> Close
        /// <summary>This is the click event method for the menu File -> Close.
        /// </summary>
        public override void menuItemFileClose_Click(object sender, System.EventArgs e)
        {
            this.mdiParentRefresh();
            if (this.isMenuItemAvailable(this.menuItemFileClose) == true)
            {
                if (this.openChartsManager != null)
                {
		            if (this.openChartsManager.currentChart != null)
		            {
                        // The geometry is read before Close, while the form is still open. It is
                        // stored as text, e.g. "{X=10,Y=20}", "{Width=800, Height=600}" and
                        // "Maximized". The next New, Open or recent-file open reuses it.
                        this.defaultWindowLocation = this.openChartsManager.currentChart.Location.ToString();
                        this.defaultWindowSize = this.openChartsManager.currentChart.Size.ToString();
                        this.defaultWindowState = this.openChartsManager.currentChart.WindowState.ToString();
                        this.openChartsManager.currentChart.Close();
		            }
                }

                this.moduleEnableMenuItems();
            }

        }

        //Handler for the event of clicking on File -> Save
        /// <summary>This is the click event method for the menu File -> Save.
        /// </summary>
        public override void menuItemFileSave_Click(object sender, System.EventArgs e)
        {
            this.mdiParentRefresh();
            if (this.isMenuItemAvailable(this.menuItemFileSave) == true)
            {
                bool isNewRecord = false;


                if (this.openChartsManager != null)
                {
		            if (this.openChartsManager.currentChart != null)
		            {
                        bool canSave = false;
			            // The chart type is matched by its full type-name string. If that class is
			            // renamed or moved, its charts take the branch that skips validation.
			            if (this.openChartsManager.currentChart.GetType().FullName == "QuanoLix.easySuite.easyModules.zalteRex.Views.ChartView.ProjectChartView")
			            {
				            if (this.openChartsManager.currentChart.currentForm != null)
				            {
					            if (this.openChartsManager.currentChart.currentForm.ValidateRequiredFields() == true)
					            {
						            canSave = true;
					            }
				            }
			            }
			            else
			            {
				            // Charts of other types are saved without the required-field check.
				            canSave = true;
			            }
			            if (canSave == true)
			            {
			                if (this.moduleHandler != null)
			                {
			                    this.moduleHandler.setCursor(Cursors.WaitCursor, "Saving Chart...");
			                }
			                    if (this.openChartsManager.currentChart.currentForm != null)
				                {
					                // This is checked before saving, while an ID of 0 still marks
					                // a record that was never stored. A zero ID on either the form
					                // or the grid counts.
					                if (this.openChartsManager.currentChart.currentForm.currentID == 0)
					                {
						                isNewRecord = true;
					                }
				                }

                                if (this.openChartsManager.currentChart.currentGrid != null)
				                {
					                if (this.openChartsManager.currentChart.currentGrid.CurrentID == 0)
					                {
						                isNewRecord = true;
					                }
				                }

                                this.saveChart(this.openChartsManager.currentChart);
                                
                                // Save stays disabled until the chart changes again.
                                // toolBarButtonFileSave must have been found at start-up for this
                                // line to run.
                                this.menuItemFileSave.Enabled = false;
                                this.toolBarButtonFileSave.Enabled = false;
                                if (this.moduleHandler != null)
                                {
                                        // The wait cursor is reset only on this path. When
                                        // validation fails, no wait cursor was ever set.
                                        this.moduleHandler.setCursor(Cursors.Default, "");
                                }
		                    }
                    }

                } 

                this.moduleEnableMenuItems();
            }
        }

        //Handler for the event of clicking on File -> Save All
        /// <summary>This is the click event method for the menu File -> Save All.
        /// </summary>
        public override void menuItemFileSaveAll_Click(object sender, System.EventArgs e)
        {
            this.mdiParentRefresh();
            if (this.isMenuItemAvailable(this.menuItemFileSaveAll) == true)
            {
                // Falls back to 1 when no chart is current.
                int currentChartID = 1;

                if (this.openChartsManager != null)
                {
    		        if (this.mdiParent != null)
		            {
			            this.mdiParent.Cursor = Cursors.WaitCursor;
		            }
		            if (this.suiteStatusBar != null)
		            {
			            this.suiteStatusBar.UpdateCurrentProcessPanel("Saving All ...");
		            }

                    if (this.openChartsManager.currentChart != null)
                    {
                        currentChartID = this.openChartsManager.currentChart.currentChartIndex;

                    }

                    if (this.openChartsManager.openedCharts != null)
                    {

                        //Iterate thru the open charts and save ones those marked IsDirty = true
                        for (int i = 0; i < this.openChartsManager.openedCharts.Length; i++)
                        {
                            if (this.openChartsManager.openedCharts[i] != null)
                            {
                                IChartView chart = this.openChartsManager.openedCharts[i];
                                // As its Close asks, a chart with an info panel is saved when it, its
                                // panel, grid, links view (a category chart's links) or form has changes.
                                if (chart.currentInfoPanelView != null && chart.isSaveNeeded() == true)
                                {
                                    this.saveChart(chart);
                                }
                            }
                        }
                    }

                    // Makes the chart that was current before the loop current again, unless the loop closed it
                    // (a deleted project's form at the Projects table's Save): the window in front then becomes current.
                    if (this.openChartsManager.openedCharts == null || this.openChartsManager.openedCharts[currentChartID] != null)
                        this.openChartsManager.SetCurrentChart(currentChartID);
                    else if (this.mdiParent != null && this.mdiParent.ActiveMdiChild is IChartView && Array.IndexOf(this.openChartsManager.openedCharts, (IChartView)this.mdiParent.ActiveMdiChild) >= 0)
                        this.openChartsManager.SetCurrentChart(Array.IndexOf(this.openChartsManager.openedCharts, (IChartView)this.mdiParent.ActiveMdiChild));

                    if (this.mdiParent != null)
                    {
                        this.mdiParent.Cursor = Cursors.Default;
                    }
                    if (this.suiteStatusBar != null)
                    {
                        this.suiteStatusBar.UpdateCurrentProcessPanel("");
                    }
                }

                this.moduleEnableMenuItems();
            }
        }

        //Handler for the event of clicking on File -> Save As        
        /// <summary>This is the click event method for the menu File -> Save As.
        /// </summary>
        public override void menuItemFileSaveAs_Click(object sender, System.EventArgs e)
        {
            this.mdiParentRefresh();
            if (this.isMenuItemAvailable(this.menuItemFileSaveAs) == true)
            {
                if (this.openChartsManager != null)
                {
                    if (this.openChartsManager.currentChart != null)
                    {
                        // Only project charts offer Save As. Other chart types get a message
                        // instead.
                        if (this.openChartsManager.currentChart.CurrentChartType == IChartView.ChartTypes.ProjectChart)
                        {
                            string initialFileName = this.getFileName(this.openChartsManager.currentChart.currentFilePath);
                            if (this.moduleHandler != null)
                            {
                                string fileName = this.moduleHandler.OpenSaveFileDialog(initialFileName);
                                // An empty string means the dialog was cancelled, so nothing is
                                // saved and the last directory stays as it was.
                                if (fileName != "")
                                {
                                    this.openChartsManager.currentChart.SaveChartAs(fileName);

                                    string directory = this.moduleHandler.GetDirectoryFromFileName(fileName);
                                    // The next save dialog starts in the folder just used.
                                    this.moduleHandler.SetLastDirectory(directory);
                                }
                            }
                        }
                        else
                        {
                            string message = "Save As is only allowed for Thread Charts.";
                            this.msgBox(message);
                        }
                    }
                }

                this.moduleEnableMenuItems();
            }
        }

        //Handler for the event of clicking on File -> Import
        /// <summary>This is the click event methd for the menu File -> Import.
        /// The module has no import wizard: the file is picked here and handed to the module's
        /// ImportManager. A .zip file is a project data pack; any other file holds My Inventory
        /// projects, or My Wish List projects when the current chart is a wish list.
        /// </summary>
        public override void menuItemFileImport_Click(object sender, System.EventArgs e)
        {
            this.mdiParentRefresh();
            if (this.isMenuItemAvailable(this.menuItemFileImport) == true)
            {
                string filePath = "";

                using (OpenFileDialog openFileDialog = new OpenFileDialog())
                {
                    openFileDialog.Title = "Import Projects";
                    openFileDialog.Filter = "Project files (*.csv;*.txt;*.zip)|*.csv;*.txt;*.zip|All files (*.*)|*.*";

                    if (openFileDialog.ShowDialog(this.mdiParent) == DialogResult.OK)
                    {
                        filePath = openFileDialog.FileName;
                    }
                }

                if (filePath != "")
                {
                    ImportManager importManager = new ImportManager(this.currentModule);
                    // The rows are filed under this module's categories, ratings and lists.
                    importManager.currentModuleID = this.currentModule.currentModuleID;
                    string extension = importManager.GetExtension(filePath);

                    ImportManager.SourceType sourceType = ImportManager.SourceType.MyInventoryProjects;
                    ImportManager.FileType fileType;

                    if (extension == "zip")
                    {
                        sourceType = ImportManager.SourceType.ProjectDataPack;
                        fileType = ImportManager.FileType.ZIP;
                    }
                    else
                    {
                        if (this.isWishListChart())
                        {
                            sourceType = ImportManager.SourceType.MyWishlistProjects;
                        }
                        fileType = importManager.GetFileType(filePath, extension);
                    }

                    bool success = importManager.Import(filePath, fileType, sourceType);

                    if (success == false)
                    {
                        string message = "The file could not be imported.";
                        if (importManager.errorMessage != "")
                        {
                            message = message + System.Environment.NewLine + importManager.errorMessage;
                        }
                        this.msgBox(message);
                    }

                    if (this.currentModule != null)
                    {
                        // The available panel is cleared and rebuilt whatever the import
                        // returned.
                        this.currentModule.ClearAvailablePanelTables();
                        this.currentModule.UpdateAvailablePanel();
                        this.currentModule.UpdateOpenCharts();
                    }
                }

                this.moduleEnableMenuItems();
            }
        }

        //Handler for the event of clicking on File -> Export
        /// <summary>This is the click event method for the menu File -> Export.
        /// The module has no export wizard: the file is named here and the module's ExportManager
        /// writes the My Wish List projects when the current chart is a wish list, else the My
        /// Inventory projects, as comma separated (.csv) or tab delimited (.txt) text.
        /// </summary>
        public override void menuItemFileExport_Click(object sender, System.EventArgs e)
        {
            this.mdiParentRefresh();
            if (this.isMenuItemAvailable(this.menuItemFileExport) == true)
            {
                ExportManager exportManager = new ExportManager(this.currentModule);

                ExportManager.SourceType sourceType = ExportManager.SourceType.MyInventoryProjects;
                string fileName = "MyInventoryProjects";

                if (this.isWishListChart())
                {
                    sourceType = ExportManager.SourceType.MyWishListProjects;
                    fileName = "MyWishListProjects";
                }

                string filePath = exportManager.OpenSaveFileDialog("Export Projects", "Comma separated (*.csv)|*.csv|Tab delimited (*.txt)|*.txt", fileName);

                if (filePath != null && filePath != "")
                {
                    bool success = exportManager.ExportFile(filePath, exportManager.GetFileType(filePath), sourceType);

                    if (success == false)
                    {
                        this.msgBox("The projects could not be exported.");
                    }
                    else
                    {
                        exportManager.SetLastDirectory(filePath);
                    }
                }

                this.moduleEnableMenuItems();
            }
        }

        /// <summary>
        /// True when the current chart shows My Wish List projects.
        /// </summary>
        private bool isWishListChart()
        {
            bool isWishList = false;

            if (this.openChartsManager != null)
            {
                if (this.openChartsManager.currentChart != null)
                {
                    isWishList = (this.openChartsManager.currentChart.currentChartType == IChartView.ChartTypes.MyWishListProject);
                }
            }

            return isWishList;
        }

        //File Page Set Up Window
        //File -> Page Setup
        /// <summary>This is the click event method for the menu File -> Page Setup.
        /// </summary>
        public override void menuItemFilePageSetup_Click(object sender, System.EventArgs e)
        {
            this.mdiParentRefresh();
            if (this.isMenuItemAvailable(this.menuItemFilePageSetup) == true)
            {
                // InitializePageSetupDialog keeps this new instance because the field is no longer
                // null, and it replaces its page and printer settings.
                using (this.pageSetupDialog = new PageSetupDialog())
                {
                    this.InitializePageSetupDialog();

                    if (this.openChartsManager != null)
                    {
                        if (this.openChartsManager.currentChart != null)
                        {
                            if (this.pageSetupDialog != null)
                            {
                                // Setting Document makes the dialog take its page and printer
                                // settings from the chart's print document.
                                this.pageSetupDialog.Document = this.openChartsManager.currentChart.printDocument;
                            }
                        }
                    }

                    // The stored margins are written after Document is assigned, so they land on
                    // the settings the dialog shows.
                    this.SetMargins();
                    DialogResult result = this.pageSetupDialog.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        if (this.pageSetupDialog != null)
                        {
                            if (this.pageSetupDialog.PageSettings != null)
                            {
                                if (this.currentModule != null)
                                {
                                    if (this.currentModule.systemPreference != null)
                                    {
                                        // Preferences are written back only when the margins or
                                        // the orientation changed.
                                        bool needSavePrefs = false;

                                        //Check the Margins
                                        if (this.currentModule.systemPreference.Margins != Convert.ToString(this.pageSetupDialog.PageSettings.Margins))
                                        {
                                            needSavePrefs = true;
                                            // Stored as Margins.ToString text, the same form
                                            // SetMargins parses back.
                                            this.currentModule.systemPreference.Margins = Convert.ToString(this.pageSetupDialog.PageSettings.Margins);

                                        }
                                        //Check the Landscape
                                        if (this.currentModule.systemPreference.Landscape.ToString() != Convert.ToString(this.pageSetupDialog.PageSettings.Landscape))
                                        {
                                            needSavePrefs = true;
                                            this.currentModule.systemPreference.Landscape = this.pageSetupDialog.PageSettings.Landscape;
                                        }

                                        if (needSavePrefs == true)
                                        {
                                            this.currentModule.systemPreference.Save();
                                        }
                                    }
                                }
                            }
                        }

                    }

                    this.moduleEnableMenuItems();
                }
            }
        }

        //File Print Preview Window
        //File ->Print Preview
        /// <summary>This is the click event method for the menu File -> Print Preview.
        /// </summary>
        public override void menuItemFilePrintPreview_Click(object sender, System.EventArgs e)
        {
            this.mdiParentRefresh();
            if (this.isMenuItemAvailable(this.menuItemFilePrintPreview) == true)
            {
                if (this.openChartsManager != null)
                {
                    if (this.openChartsManager.currentChart != null)
                    {
                        // SetPrinterSettings hands this new dialog, and the other print objects,
                        // to the current chart.
                        using (this.printPreviewDialog = new PrintPreviewDialog())
                        {
                            this.SetPrinterSettings();

                            if (this.printPreviewDialog != null)
                            {
                                this.printPreviewDialog.Document = this.openChartsManager.currentChart.printDocument;
                                // Margins are applied after the document is attached, as in Page
                                // Setup.
                                this.SetMargins();
                                PrintFunctions.ShowPreview(this.printPreviewDialog);
                            }

                        }
                    }
                }

                this.moduleEnableMenuItems();
            }
        }

        //File -> Print Dialog
        /// <summary>This is the click event method for the menu File -> Print.
        /// </summary>
        public override void menuItemFilePrint_Click(object sender, System.EventArgs e)
        {
            this.mdiParentRefresh();
            if (this.isMenuItemAvailable(this.menuItemFilePrint) == true)
            {
                using (this.printPreviewDialog = new PrintPreviewDialog())
                {
                    this.InitializePrintDialog();
                    if (this.printDialog != null)
                    {
                        if (this.openChartsManager != null)
                        {
                            if (this.openChartsManager.currentChart != null)
                            {
                                this.printDialog.Document = this.openChartsManager.currentChart.printDocument;
                                // The print range defaults to page 1 only.
                                this.printDialog.PrinterSettings.FromPage = 1;
                                this.printDialog.PrinterSettings.ToPage = 1;
                                this.SetMargins();

                                DialogResult result = this.printDialog.ShowDialog();

                                if (result == DialogResult.OK)
                                {
                                    // The chart receives the print objects after the user confirms
                                    // and before printing starts.
                                    this.SetPrinterSettings();
                                    PrintFunctions.Print(this.openChartsManager.currentChart.printDocument);
                                }
                                // The field is cleared so the next print creates and initializes a
                                // new dialog.
                                this.printDialog = null;
                            }
                        }
                    }

                    this.moduleEnableMenuItems();
                }
            }
        }

        //Handler for the event of clicking File -> Exit
        /// <summary>This is the click event method for the selecting the File -> Exit.
        /// </summary>
        public override void menuItemFileExit_Click(object sender, System.EventArgs e)
        {
            this.mdiParentRefresh();
            if (this.isMenuItemAvailable(this.menuItemFileExit) == true)
            {
                if (this.currentModule != null)
                {
                    if (this.currentModule.mdiParent != null)
                    {
                        // Exit closes the main form. Any close work runs in that form's own
                        // closing handlers.
                        this.currentModule.mdiParent.Close();
                    }
                }

                this.moduleEnableMenuItems();
            }
        }

        //Enables and Disables the File Menu Menu Items
        /// <summary>This is the method that handles enabling or disabling the show on menu items associated with the File menu.
        /// </summary>
        public override void EnableMenuItems(bool enableFileClose, bool enableFileSave, bool enableFileSaveAll, bool enableFileSaveAs, bool enableFilePrintPreview, bool enableFilePrint, bool enableFileInformation, bool enableFileImport, bool enableFileExport)
        {
            // Page Setup is always enabled.
            bool enableFilePageSetup = true;

            if (this.currentModule != null)
            {
                // In the demo and once the trial has expired, import and export are turned off
                // whatever the caller passed.
                if (this.currentModule.currentMode == easyModule.Mode.Demo || this.currentModule.currentMode == easyModule.Mode.TrialExpired)
                {
                    enableFileImport = false;
                    enableFileExport = false;
                }
                else
                {
                    //The currentmnode is null if there is no data currently displayed on the tree menu.
                    enableFileImport = true;
                    // Otherwise export is turned on when the tree view has a node
                    // collection. Otherwise the caller's value is kept.
                    if (this.availableProjectsPanelView != null)
                    {
                        if (this.availableProjectsPanelView.currentTreeViewView != null)
                        {
                            if (this.availableProjectsPanelView.currentTreeViewView.Nodes != null)
                            {
                                enableFileExport = true;
                            }
                        }
                    }
                }
            }

            if (this.moduleHandler != null)
            {
                // New is always enabled here, while Open and Save As are always disabled. Because
                // the handlers check Enabled, their clicks then do nothing.
                this.moduleHandler.EnableMenuItem(this.menuItemFileNew, true);
                this.moduleHandler.EnableMenuItem(this.menuItemFileOpen, false);
                this.moduleHandler.EnableMenuItem(this.menuItemFileClose, enableFileClose);
                this.moduleHandler.EnableMenuItem(this.menuItemFileSave, enableFileSave);
                this.moduleHandler.EnableMenuItem(this.menuItemFileSaveAll, enableFileSaveAll);
                this.moduleHandler.EnableMenuItem(this.menuItemFileSaveAs, false);
                this.moduleHandler.EnableMenuItem(this.menuItemFilePageSetup, enableFilePageSetup);
                this.moduleHandler.EnableMenuItem(this.menuItemFilePrintPreview, enableFilePrintPreview);
                this.moduleHandler.EnableMenuItem(this.menuItemFilePrint, enableFilePrint);
                this.moduleHandler.EnableMenuItem(this.menuItemFileImport, enableFileImport);
                this.moduleHandler.EnableMenuItem(this.menuItemFileExport, enableFileExport);

                // Toolbar buttons follow the same values. There are no toolbar buttons for Save
                // All, Save As, Import, Export or Page Setup.
                this.moduleHandler.EnableToolbarButton(this.toolBarButtonFileNew, true);
                this.moduleHandler.EnableToolbarButton(this.toolBarButtonFileOpen, false);
                this.moduleHandler.EnableToolbarButton(this.toolBarButtonFileClose, enableFileClose);
                this.moduleHandler.EnableToolbarButton(this.toolBarButtonFileSave, enableFileSave);
                this.moduleHandler.EnableToolbarButton(this.toolBarButtonFilePrintPreview, enableFilePrintPreview);
                this.moduleHandler.EnableToolbarButton(this.toolBarButtonFilePrint, enableFilePrint);
            }
        }


        /// <summary>Sets the printer settings for the associated modules current chart
        /// </summary>
        public override void SetPrinterSettings()
        {
            if (this.openChartsManager != null)
            {
		        if (this.openChartsManager.currentChart != null)
		        {
			        // Each print object is created only when missing, and the same instances are
			        // handed to the current chart. The chart's printing then goes through these
			        // objects.
			        if (this.pageSetupDialog == null)
			        {
                        this.InitializePageSetupDialog();
			        }
			        this.openChartsManager.currentChart.pageSetupDialog = this.pageSetupDialog;

			        if (this.printPreviewDialog == null)
			        {
                        this.InitializePrintPreviewDialog();
			        }
			        this.openChartsManager.currentChart.printPreviewDialog = this.printPreviewDialog;

			        if (this.printDialog == null)
			        {
                        this.InitializePrintDialog();
            	    }
			        this.openChartsManager.currentChart.printDialog = this.printDialog;

			        if (this.printerSettings == null)
			        {
                        this.InitializePrinterSettings();
            	    }
			        this.openChartsManager.currentChart.printerSettings = this.printerSettings;
			        // The page itself takes the page setup's orientation and margins (the stored ones), which the layout reads.
			        this.openChartsManager.currentChart.printDocument.DefaultPageSettings = this.pageSetupDialog.PageSettings;
		        }
            }
        }

        //Initializes the PageSetupDialog object
        /// <summary>This method initializes the PageSetupDialog object
        /// </summary>
        public override void InitializePageSetupDialog()
        {
            // The field must be set before SetMargins runs further down. SetMargins calls back
            // into this method whenever the field is still null.
            if (this.pageSetupDialog == null)
            {
                this.pageSetupDialog = new PageSetupDialog();
            }
            // The page and printer settings are replaced on every call, so earlier changes made on
            // this dialog are dropped.
            this.pageSetupDialog.PageSettings = new PageSettings();
            this.pageSetupDialog.PrinterSettings = new PrinterSettings();
            this.pageSetupDialog.ShowNetwork = false;
            this.pageSetupDialog.AllowMargins = true;
            this.pageSetupDialog.AllowOrientation = true;
            this.pageSetupDialog.AllowPaper = true;
            this.pageSetupDialog.AllowPrinter = true;

            // Margins come from the stored text, and orientation comes from the saved Landscape
            // preference.
            this.SetMargins();

            if (this.currentModule != null)
            {
                if (this.currentModule.systemPreference != null)
                {
                    this.pageSetupDialog.PageSettings.Landscape = this.currentModule.systemPreference.Landscape;
                }
            }
        }

        //Initializes the PrinterSettings Object
        /// <summary>This method initializes the PageSetupDialog object
        /// </summary>
        public override void InitializePrinterSettings()
        {
            if (this.pageSetupDialog == null)
            {
                this.pageSetupDialog = new PageSetupDialog();
                this.pageSetupDialog.PageSettings = new PageSettings();
                this.pageSetupDialog.PrinterSettings = new PrinterSettings();
            }
            this.pageSetupDialog.ShowNetwork = false;
            this.pageSetupDialog.AllowMargins = true;
            this.pageSetupDialog.AllowOrientation = true;
            this.pageSetupDialog.AllowPaper = true;
            this.pageSetupDialog.AllowPrinter = true;

            this.SetMargins();

            if (this.currentModule != null)
            {
                if (this.currentModule.systemPreference != null)
                {
                    this.pageSetupDialog.PageSettings.Landscape = this.currentModule.systemPreference.Landscape;
                }
            }
            this.printerSettings = this.pageSetupDialog.PrinterSettings;
        }

        //Sets the margins of the system preference object...
        /// <summary>This method sets the margins for the system preference object of the associated module.
        /// </summary>
        public override void SetMargins()
        {
            string separator = " ";
            char[] delimitertoUse = separator.ToCharArray();

            // InitializePageSetupDialog calls SetMargins, and SetMargins calls back only while the
            // field is null. Because the field is assigned before that call, the two methods do
            // not recurse.
            if (this.pageSetupDialog == null)
            {
                this.InitializePageSetupDialog();
            }

            if (this.currentModule != null)
            {
                if (this.currentModule.systemPreference != null)
                {
                    // The stored text must keep the form Margins.ToString writes in the Page Setup
                    // handler, e.g. "[Margins Left=100 Right=100 Top=100 Bottom=100]". Split on
                    // spaces this gives five parts: "[Margins", "Left=100", "Right=100", "Top=100"
                    // and "Bottom=100]". Parts 1 to 4 are read after the labels and the closing
                    // bracket are stripped. Fewer than five parts throw IndexOutOfRangeException,
                    // a non-number throws FormatException, and a null string throws before the
                    // split. The values are hundredths of an inch.
                    string marginsStr = this.currentModule.systemPreference.Margins;
                    string[] splitStr = marginsStr.Split(delimitertoUse);

                    int marginleft = Convert.ToInt32(splitStr[1].Replace("Left=", "").Trim());
                    int marginright = Convert.ToInt32(splitStr[2].Replace("Right=", "").Trim());
                    int margintop = Convert.ToInt32(splitStr[3].Replace("Top=", "").Trim());
                    int marginbottom = Convert.ToInt32(splitStr[4].Replace("Bottom=", "").Replace("]","").Trim());

                    Margins margins = new Margins(marginleft, marginright, margintop, marginbottom);
                    this.pageSetupDialog.PageSettings.Margins = margins;
                    margins = null;
                }
            }
        }

        /// <summary>This method saves a given chart to disk.
        /// </summary>
        private void saveChart(IChartView chart)
        {
            if (chart != null)
            {
                chart.SaveChart();
            }
        }

        /// <summary>This determines the temporary filename to save the chart with that is not currently being used.
        /// </summary>
        public override string GetTempFileName()
        {
            Random random = new Random();
            // Yields a name from 0 to 9,999,999 in the temp directory, e.g.
            // "<tempDirectory>\4821937.etc".
            int tempFileName = random.Next(10000000);
            random = null;

            string extension = this.getThreadChartExtension();
            return (this.tempDirectory + "\\" + tempFileName.ToString() + extension);
        }

        /// <summary>This method uses the filePath parameter to find the filename and return it.
        /// </summary>
        private string getFileName(string filePath)
        {
            string retFileName = "";
            if (filePath != "")
            {
                // For a chart still in the temp directory, the suggested name is its title plus
                // ".etc", e.g. "Log Cabin.etc".
                if (filePath.StartsWith(this.tempDirectory) || filePath == "")
                {
                    string extension = this.getThreadChartExtension();
                    if (this.openChartsManager != null)
                    {
                        if (this.openChartsManager.currentChart != null)
                        {
                            if (this.openChartsManager.currentChart.currentInfoPanelView != null)
                            {
                                if (this.openChartsManager.currentChart.currentInfoPanelView.labelChartTitle != null)
                                {
                                    retFileName = this.openChartsManager.currentChart.currentInfoPanelView.labelChartTitle.Text + extension;
                                }
                            }
                        }
                    }

                }
                else
                {
                    // A forward slash is checked before a backslash. "C:\Quilts\Star.etc" gives
                    // "Star.etc", and a path with neither separator gives "".
                    int lastSlashLocation = filePath.LastIndexOf("/");
                    if (lastSlashLocation >= 0)
                    {
                        retFileName = filePath.Substring(lastSlashLocation + 1);
                    }
                    else
                    {
                        lastSlashLocation = filePath.LastIndexOf("\\");
                        if (lastSlashLocation >= 0)
                        {
                            retFileName = filePath.Substring(lastSlashLocation + 1);
                        }
                    }
                }
            }

            return retFileName;
        }

        /// <summary>This method returns the extension used for the saving of the Thread Chart.
        /// </summary>
        private string getThreadChartExtension()
        {
            string extension = "";

            extension = ".etc";

            return extension;
        }

        /// <summary>A common method containing the message box functionality.
        /// </summary>
        private void msgBox(string message)
        {
            CommonFormFunctions cff = new CommonFormFunctions();
            // Shown with an empty caption and an OK button only.
            cff.MsgBox(this.mdiParent, message, "", MessageBoxButtons.OK);
            cff = null;
        }

        /// <summary>This determines the current module's toolbars and menu items refresh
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

        /// <summary>Forces the module to determine if the module's menu items should be enabled or visible.
        /// </summary>
        private void moduleEnableMenuItems()
        {
            if (this.openChartsManager != null)
            {
                if (this.openChartsManager.currentModule != null)
                {
                    // Recomputes enabled states from the module's current condition after each
                    // action.
                    this.openChartsManager.currentModule.EnableMenuItems();
                }
            }
        }

        //Use this method to determine if the menuItem is valid
        private bool isMenuItemAvailable(MenuItem menuItem)
        {
            bool isAvailable = false;
            isAvailable = this.isMenuItemAvailable(menuItem, true);
            return isAvailable;
        }
        private bool isMenuItemAvailable(MenuItem menuItem, bool checkIsEnabled)
        {
            bool isAvailable = false;
            bool checkItem = false;

            if (checkIsEnabled == true)
            {
                if (menuItem != null)
                {
                    // Because every click handler checks this first, the states set in
                    // EnableMenuItems also decide whether a click does anything.
                    if (menuItem.Enabled == true && menuItem.Visible == true)
                    {
                        checkItem = true;
                    }
                }
            }
            else
            {
                // With checkIsEnabled false, Enabled and Visible are ignored, but the module ID on
                // the parent form is still required.
                checkItem = true;
            }

            if (checkItem == true)
            {
                if (this.mdiParent != null)
                {
                    if (this.mdiParent.Tag != null && this.mdiParent.Tag.ToString() != "")
                    {
                        // A non-empty Tag must be numeric, or Convert.ToInt32 throws
                        // FormatException. The handlers act only while the parent form's Tag
                        // equals this module's ID.
                        if (Convert.ToInt32(this.mdiParent.Tag.ToString()) == this.zalteRexModuleID)
                        {
                            isAvailable = true;
                        }
                    }
                }
            }
            return isAvailable;
        }
    }
}
