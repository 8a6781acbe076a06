using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Data;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules.Controllers.MenuUtility;
using QuanoLix.easySuite.Controllers.MenuUtility.MenuImageLib;
using QuanoLix.easySuite.easyModules.easySewingPatterns.ConfigDAO;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.ChartView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.SortView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.MoveRowView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.ImportWizard;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.ExportWizard;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.PanelView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.OpenChartsController;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.MenuUtility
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
        public AvailableSewingPatternsPanelView availableSewingPatternsPanelView = null;
        public ImportWizardForm importWizard = null;
        public ExportWizardForm exportWizard = null;
        public char[] delimiter;
        public string delimStr = ",";

        //This is the constructor for the Main Menu.
        public FileMenu(MenuItem parentmenuitem, ToolBar parenttoolbar, Form mdiparent, SuiteStatusBar suitestatusbar, AvailableSewingPatternsPanelView availablesewingPatternspanelview, OpenChartsManager openchartsmanager, easyModule currentmodule)
        {
            // All fields are assigned before the Initialize calls, because
            // SetDefaultWindowSettings and InitializeHandler both read currentModule.
            this.parentMenuItem = parentmenuitem;
            this.parentToolBar = parenttoolbar;
            this.mdiParent = mdiparent;
            this.suiteStatusBar = suitestatusbar;
            this.availableSewingPatternsPanelView = availablesewingPatternspanelview;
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
                this.menuItemFilePreferences = this.moduleHandler.FindMenuItem(this.parentMenuItem, "Preferences...");
                if (this.menuItemFilePreferences != null)
                {
                    this.menuItemFileSeparator5 = this.moduleHandler.FindNextMenuItem(this.menuItemFilePreferences.Index + 1, this.parentMenuItem, "-");
                }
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
            // The existing items must be found first, because merge orders, MRU placement and
            // click wiring all depend on them.
            this.InitializeComponent();
            this.SetMergeOrder();
            // An empty array means this class adds no new top-level items. It only wires items
            // already on the parent menu.
            this.menuItems = new MenuItem[0];

            // MRU items are placed under the fifth separator, so they can only be added after
            // InitializeComponent has found it.
            this.InitializeMRUMenuItems(); //This is def. not the best way but does work.

            // Subclasses add their items here, after the MRU items exist and before the click
            // handlers are attached.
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
            // Merge orders fix each item's place when menus merge. Exit gets none here, and MRU
            // items get theirs in CreateMRUMenuItem.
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
            
            if (this.menuItemFilePreferences != null)
                this.menuItemFilePreferences.MergeOrder = 16;
            if (this.menuItemFileSeparator5 != null)
                this.menuItemFileSeparator5.MergeOrder = 17;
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
                // simply the integer value of SewingPatternChart.
                int chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), ((int)IChartView.ChartTypes.SewingPatternChart).ToString());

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
                int initialRecordID = this.currentModule.GetAvailablePanelSelectedID();
                int chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), ((int)IChartView.ChartTypes.SewingPatternChart).ToString());

                if (this.openChartsManager != null)
                {
                    this.openChartsManager.OpenChart(chartTypeID, initialRecordID, this.defaultWindowLocation, this.defaultWindowSize, this.defaultWindowState);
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
			            if (this.openChartsManager.currentChart.GetType().FullName == "QuanoLix.easySuite.easyModules.easySewingPatterns.Views.ChartView.SewingPatternChartView")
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
                                
                                // Only the first save of a record adds it to the recent-file list.
                                // Later saves of the same chart leave the list alone.
                                if (isNewRecord == true)
                                {
                                    int chartTypeID = this.openChartsManager.GetChartTypeID(this.openChartsManager.currentChart);
                                    this.AddToMRU(this.openChartsManager.currentChart.currentFilePath, chartTypeID); 
                                    this.AddMRUMenuItem(this.openChartsManager.currentChart.currentFilePath, this.GetMRUMenuName(this.openChartsManager.currentChart.currentFilePath), chartTypeID);
                                }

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
                    // (a deleted pattern's form at the SewingPatterns table's Save): the window in front then becomes current.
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
                        // Only sewing pattern charts offer Save As. Other chart types get a message
                        // instead.
                        if (this.openChartsManager.currentChart.CurrentChartType == IChartView.ChartTypes.SewingPatternChart)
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
        /// </summary>
        public override void menuItemFileImport_Click(object sender, System.EventArgs e)
        {
            this.mdiParentRefresh();
            if (this.isMenuItemAvailable(this.menuItemFileImport) == true)
            {
                int _moduleID = 0;
                if (this.currentModule != null)
                {
                    _moduleID = this.currentModule.currentModuleID;
                }

                // The using block disposes the wizard when it closes. The field still refers to
                // that disposed form afterwards.
                using (this.importWizard = new ImportWizardForm(_moduleID, this.mdiParent, this.currentModule))
                {
                    DialogResult result = DialogResult.None;
                    result = this.importWizard.ShowDialog();

                    if (this.currentModule != null)
                    {
                        // The available panel is cleared and rebuilt whatever result the wizard
                        // returned, and open pattern forms take in the category and keyword links it stored.
                        this.currentModule.ClearAvailablePanelTables();
                        this.currentModule.UpdateAvailablePanel();
                        this.currentModule.ReloadCategoryItemsInOpenCharts();
                        this.currentModule.ReloadKeywordsInOpenCharts();
                    }
                }

                this.moduleEnableMenuItems();
            }
        }

        //Handler for the event of clicking on File -> Export
        /// <summary>This is the click event method for the menu File -> Export.
        /// </summary>
        public override void menuItemFileExport_Click(object sender, System.EventArgs e)
        {
            this.mdiParentRefresh();
            if (this.isMenuItemAvailable(this.menuItemFileExport) == true)
            {
                int _moduleID = 0;
                if (this.currentModule != null)
                {
                    _moduleID = this.currentModule.currentModuleID;
                }

                if (this.openChartsManager != null)
               {
                   if (this.openChartsManager.availableSewingPatternsPanelView != null)
                   {
                       if (this.openChartsManager.availableSewingPatternsPanelView.currentTreeViewView != null)
                       {
                           this.exportWizard = new ExportWizardForm(this.mdiParent, this.currentModule);
                       }

                   }
               }

                DialogResult result = this.exportWizard.ShowDialog(this.mdiParent);
                // The panel is reloaded only when the export wizard returns OK.
                if (result == DialogResult.OK)
                {
                    if (this.currentModule != null)
                    {
                        this.currentModule.UpdateAvailablePanel();
                    }
                }
                this.exportWizard.Dispose();
                // The field is cleared so the next click builds a new wizard.
                this.exportWizard = null;

                this.moduleEnableMenuItems();
            }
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
                                            this.currentModule.systemPreference.Landscape = Convert.ToBoolean(this.pageSetupDialog.PageSettings.Landscape);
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

        //Handler for the event of clicking on one of the Most Recently Used Files
        /// <summary>This is the click event method for the selecting a previous opened chart.
        /// </summary>
        public override void menuItemFileMRUOpenFile_Click(object sender, System.EventArgs e)
        {
            this.mdiParentRefresh();
            // The list is reloaded from disk on every click, so it reflects saves made by the
            // other MRU methods.
            MRUs mrus = new MRUs();
            DataTable mruDataTable = mrus.Load();
            // This is an exact type comparison, so a sender of a MenuItem subclass does not match
            // and nothing opens.
            if (sender.GetType() == System.Type.GetType("System.Windows.Forms.MenuItem"))
            {
                MenuItem menuItem = (System.Windows.Forms.MenuItem)sender;
                if (menuItem != null)
                {
                    string mruMenuName = menuItem.Text;
                    int recordType = 0;
                    string recordname = "";

                    foreach (DataRow aRow in mruDataTable.Rows)
                    {
                        // The first row whose stored menu name equals the clicked item's text is
                        // used. The menu name, not the file path, is the key that links a menu
                        // item to its stored entry.
                        if (aRow[mrus.FIELD_MRUMENUNAME].ToString() == mruMenuName)
                        {
                            recordname = aRow[mrus.FIELD_MRUFILENAME].ToString();
                            recordType = Convert.ToInt32(aRow[mrus.FIELD_MRUCHARTTYPEID].ToString());
                            break;
                        }
                    }

                    // When no row matches, nothing is opened, but menu states are still recomputed
                    // below.
                    if (recordname != "")
                    {
                        if (this.openChartsManager != null)
                        {
                            // A recent file is opened by its stored path and chart type, and uses
                            // the window geometry last captured by Close.
                            this.openChartsManager.OpenChart(recordType, recordname, this.defaultWindowLocation, this.defaultWindowSize, this.defaultWindowState);
                        }
                    }
                }
            }

            mrus = null;

            this.moduleEnableMenuItems();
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
            // Page Setup and Preferences are always enabled.
            bool enableFilePageSetup = true;
            bool enableFilePreferences = true;

            if (this.currentModule != null)
            {
                // Outside Normal mode, import and export are turned off whatever the caller
                // passed.
                if (this.currentModule.currentMode != easyModule.Mode.Normal)
                {
                    enableFileImport = false;
                    enableFileExport = false;
                }
                else
                {
                    //The currentmnode is null if there is no data currently displayed on the tree menu.
                    enableFileImport = true;
                    // In Normal mode, export is turned on when the tree view has a node
                    // collection. Otherwise the caller's value is kept.
                    if (this.availableSewingPatternsPanelView != null)
                    {
                        if (this.availableSewingPatternsPanelView.currentTreeViewView != null)
                        {
                            if (this.availableSewingPatternsPanelView.currentTreeViewView.Nodes != null)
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
                this.moduleHandler.EnableMenuItem(this.menuItemFilePreferences, enableFilePreferences);

                // Toolbar buttons follow the same values. There are no toolbar buttons for Save
                // All, Save As, Import, Export, Page Setup or Preferences.
                this.moduleHandler.EnableToolbarButton(this.toolBarButtonFileNew, true);
                this.moduleHandler.EnableToolbarButton(this.toolBarButtonFileOpen, false);
                this.moduleHandler.EnableToolbarButton(this.toolBarButtonFileClose, enableFileClose);
                this.moduleHandler.EnableToolbarButton(this.toolBarButtonFileSave, enableFileSave);
                this.moduleHandler.EnableToolbarButton(this.toolBarButtonFilePrintPreview, enableFilePrintPreview);
                this.moduleHandler.EnableToolbarButton(this.toolBarButtonFilePrint, enableFilePrint);
            }
        }

        //Applies to the File -> Most Recently Used Files
        /// <summary>Sets up the Most Recently Used items on the File menu
        /// </summary>
        public override void InitializeMRUMenuItems()
        {
            // Rows are walked from last to first, and at most maxMRUMenuItems new items are added.
            MRUs _mrus = new MRUs();
            DataTable mruDataTable = _mrus.Load();

            int mnitemnumber = 1;

            //Add the menu items from bottom to top.
            for (int i = mruDataTable.Rows.Count - 1; i >= 0 && mnitemnumber <= this.maxMRUMenuItems; i--)
            {
                DataRow aRow = mruDataTable.Rows[i];
                if (aRow != null)
                {
                    // Rows whose MRU number is 0 never get a menu item.
                    if (Convert.ToInt32(aRow[_mrus.FIELD_MRUNUMBER].ToString()) != 0)
                    {
                        // A row is skipped when an item with the same text is already on the menu, except a
                        // pattern's: the item there was put on the suite's File menu by another module
                        // (easyThreads at start, or this module opened before), whose click handler opens
                        // nothing here, so AddMRUMenuItem replaces it with this module's own.
                        if (this.FindMRUMenuItem(aRow[_mrus.FIELD_MRUMENUNAME].ToString()) == null || Convert.ToInt32(aRow[_mrus.FIELD_MRUCHARTTYPEID].ToString()) == (int)IChartView.ChartTypes.SewingPattern)
                        {
                            this.AddMRUMenuItem(aRow[_mrus.FIELD_MRUFILENAME].ToString(), aRow[_mrus.FIELD_MRUMENUNAME].ToString(), Convert.ToInt32(aRow[_mrus.FIELD_MRUCHARTTYPEID].ToString()));
                            mnitemnumber = mnitemnumber + 1;
                        }
                    }
                }
            }

            _mrus = null;
        }

        //Adds a new Most Recently Used File
        /// <summary>This method will take a file name and a character type and add it to the MRU files collection.
        /// </summary>
        public override void AddToMRU(string newFileName, int chartTypeID)
        {
            MRUs _mrus = new MRUs();
            // The lookup uses the trimmed file name.
            DataRow aRow = this.FindMRU(newFileName.Trim());
            if (aRow == null)
            {
                // A new entry is added and the table is saved to disk straight away.
                bool wasAdded = _mrus.Add(chartTypeID, this.GetMRUMenuName(newFileName), newFileName);
                _mrus.Save(_mrus.currentDataTable);
            }
            else
            { 
                //This MRU Menu Item does exist already...so we update the item and menu items.
                //Update the menu number to the next number.
                aRow[_mrus.FIELD_MRUFILENAME] = newFileName;
                aRow[_mrus.FIELD_MRUMENUNAME] = this.GetMRUMenuName(newFileName);
                // An existing entry becomes the newest by taking one more than the highest stored
                // number.
                aRow[_mrus.FIELD_MRUNUMBER] = this.GetNextMRUNumber();
                aRow[_mrus.FIELD_MRUCHARTTYPEID] = chartTypeID;
                
            }
            _mrus = null;
        }

        //Adds a MRU File menu file item based on the MRU file name.
        /// <summary>This method adds a Most Recently Used file item to the File menu using the mruFilename to determine what the menu name will be.
        /// </summary>
        public override void AddMRUMenuItem(string mruFileName)
        {
            MRUs _mrus = new MRUs();
            DataRow aRow = this.FindMRU(mruFileName.Trim());

            // If no stored row matches the file name, nothing is added. Otherwise the stored menu
            // name and chart type are reused.
            if (aRow != null)
            {
                bool wasAdded = _mrus.Add(Convert.ToInt32(aRow[_mrus.FIELD_MRUCHARTTYPEID].ToString()), aRow[_mrus.FIELD_MRUMENUNAME].ToString(), mruFileName);
                this.AddMRUMenuItem(mruFileName, aRow[_mrus.FIELD_MRUMENUNAME].ToString(), Convert.ToInt32(aRow[_mrus.FIELD_MRUCHARTTYPEID].ToString()));
            }

            _mrus = null;
        }

        //Add a new Menu item to the File Menu based on the file and menu names provided.
        /// <summary>This method will add a menu item to the File menu using the MRU file name and also the menu name parameters provided.
        /// </summary>
        public override void AddMRUMenuItem(string mruFileName, string mruMenuName, int mruChartTypeID)
        {

            // An existing item with this name is removed first so the menu never shows it twice.
            // This also removes the stored row, which AddToMRU recreates at the end.
            if (this.MRUExists(mruMenuName) == true)
            {
                this.RemoveMRUMenuItem(mruMenuName);
            }

            int numberOfMRUMenuItems = this.getNumberOfMRUItems();
            // At the cap, the last MRU item in menu order and its stored row are removed before
            // the new one is inserted.
            if (numberOfMRUMenuItems >= this.maxMRUMenuItems)
            {
                this.RemoveMRUMenuItem(this.getLastMRUMenuName());
            }

            MenuItem newMenu = this.CreateMRUMenuItem(mruMenuName);
            if (newMenu != null)
            {
                int insertIndex = 0;
                // Without the fifth separator, no item is inserted and nothing is stored.
                if (this.menuItemFileSeparator5 != null)
                {
                    // Each new item goes directly under the fifth separator, so the newest entry
                    // sits at the top of the list.
                    insertIndex = this.menuItemFileSeparator5.Index + 1;
                    // Index + 1 is 0 or less only when the separator's Index is -1 or lower. The
                    // fallback is two above the end: 10 items gives 8, no items gives 0, and 1 or
                    // 2 items give Count - 1.
                    if (insertIndex <= 0)
                    {
                        if (this.parentMenuItem != null)
                        {
                            if (this.parentMenuItem.MenuItems != null)
                            {
                                insertIndex = this.parentMenuItem.MenuItems.Count - 2;
                                if (insertIndex <= 0)
                                {
                                    if (this.parentMenuItem.MenuItems.Count == 0)
                                    {
                                        insertIndex = 0;
                                    }
                                    else
                                    {
                                        insertIndex = this.parentMenuItem.MenuItems.Count - 1;
                                    }
                                }
                            }
                        }
                    }
                    if (this.parentMenuItem != null)
                    {
                        if (this.parentMenuItem.MenuItems != null)
                        {
                            this.parentMenuItem.MenuItems.Add(insertIndex, newMenu);
                        }
                    }
                    // The separator is shown once at least one MRU item has been inserted.
                    this.menuItemFileSeparator5.Visible = true;

                    // The entry is written to the stored list only after its menu item is
                    // inserted.
                    this.AddToMRU(mruFileName, mruChartTypeID);
                }
            }

            // Trims the stored list back to maxMRUMenuItems after every add.
            this.SetMRUMenuItems();
        }

        //Creates an MRU Menu Item without associating it to the File menu.
        /// <summary>This method returns a MRU item menu without attaching it to the File menu object.
        /// </summary>
        public override MenuItem CreateMRUMenuItem(string mrumenuname)
        {
            // An item is always returned. Without the fifth separator it has no text and no click
            // handler.
            MenuItem retMenu = new MenuItem();
            if (this.menuItemFileSeparator5 != null)
            {
                int insertIndex = this.menuItemFileSeparator5.Index;
                if (insertIndex <= 0)
                {
                    if (this.parentMenuItem != null)
                    {
                        if (this.parentMenuItem.MenuItems != null)
                        {
                            insertIndex = this.parentMenuItem.MenuItems.Count - 2;
                        }
                    }
                }
                // Example: with the separator at Index 18, both Index and MergeOrder become 19.
                retMenu.Index = insertIndex + 1;
                retMenu.Shortcut = System.Windows.Forms.Shortcut.None;
                retMenu.Text = mrumenuname;
                retMenu.Click += new System.EventHandler(this.menuItemFileMRUOpenFile_Click); //Allows the When Clicked Event to work.
                retMenu.OwnerDraw = true;  //Fix for some weird error with the menu item drawing.
                // This tag must match the string that getNumberOfMRUItems and getLastMRUMenuName
                // look for. Those two methods tell MRU items apart from other items only by this
                // tag.
                retMenu.Tag = "mruMenuItem";
                retMenu.MergeOrder = insertIndex + 1;
                if (this._moduleMenuImages != null)
                {
                    this._moduleMenuImages.SetMenuImage(retMenu, null);
                }
            }
            return retMenu;
        }

        //Removes the MRU file from the MRU system and saves the chanes back to the DataTable on disk.
        /// <summary>This method removes the Most Recently Used files tracking in the system.
        /// </summary>
        public override void RemoveFromMRU(string mruMenuName)
        {
            MRUs _mrus = new MRUs();
            DataRow aRow = this.FindMRU(mruMenuName.Trim());
            if (aRow != null)
            {
                // The row is removed by its stored MRU number and the table is written back at
                // once.
                bool wasRemoved = _mrus.Remove(Convert.ToInt32(aRow[_mrus.FIELD_MRUNUMBER]));
                _mrus.Save(_mrus.currentDataTable);
            }
            _mrus = null;
        }

        //Removes the MRU File menu from the File menu...
        /// <summary>This method removes the Most Recently Used file from the system.
        /// </summary>
        public override void RemoveMRUMenuItem(string mruMenuName)
        {
            MRUs _mrus = new MRUs();
            DataRow aRow = this.FindMRU(mruMenuName.Trim());
            if (aRow != null)
            {

                // The menu item is looked up by the stored menu name. The stored row is removed
                // even when no menu item matches.
                MenuItem menuItem = this.FindMRUMenuItem(aRow[_mrus.FIELD_MRUMENUNAME].ToString().Trim());

                if (menuItem != null)
                {
                    if (this.parentMenuItem != null)
                    {
                        if (this.parentMenuItem.MenuItems != null)
                        {
                            this.parentMenuItem.MenuItems.Remove(menuItem);
                        }
                    }
                }

                this.RemoveFromMRU(mruMenuName);
            }

            _mrus = null;
        }

        //This method should search for the MRU in the DataTable
        /// <summary>This method uses the Find method on the MRU DataTable compoonent to find the MRU item based on the mruMenuName.
        /// </summary>
        public DataRow FindMRU(string mruMenuName)
        {
            MRUs _mrus = new MRUs();
            DataRow aRow = _mrus.Find(mruMenuName);
            _mrus = null;

            return aRow;
        }

        //This method searches out the menu item based on the MRI Menu Name provided.
        /// <summary>This method searches out the MRU Menu Item associated with the File menu.
        /// </summary>
        public override MenuItem FindMRUMenuItem(string mruMenuName)
        {
            MenuItem findMenuItem = null;
            if (this.parentMenuItem != null)
            {
                if (this.parentMenuItem.MenuItems != null)
                {
                    for (int i = 0; i < this.parentMenuItem.MenuItems.Count; i++)
                    {
                        // This matches any item on the File menu by text, not only tagged MRU
                        // items.
                        if (this.parentMenuItem.MenuItems[i].Text == mruMenuName.Trim())
                        {
                            findMenuItem = this.parentMenuItem.MenuItems[i];
                            break;
                        }
                    }
                }
            }
            return findMenuItem;
        }

        //This method takes a MRU menu name and looks for it in the MRU data file.
        /// <summary>This method determines if a Most Recently Used file by mruMenuItem exists in the file.
        /// </summary>
        public override bool MRUExists(string mruMenuName)
        {
            bool mruExists = false;
            MRUs _mrus = new MRUs();
            DataRow aRow = this.FindMRU(mruMenuName.Trim());
            if (aRow != null)
            {
                mruExists = true;
            }
            return mruExists;
        }

        //This method takes a MRU File Name and uses it to determine what the menu name should be.  
        //It then will search the data table to get the next MRU number from the data table.
        /// <summary>This method uses the MRU DataTable and retrieves the next number in sequence to be asssociated with the Most Recently Used tracking file.
        /// </summary>
        public override int GetNextMRUNumber()
        {
            int mruNumber = 0;
            MRUs _mrus = new MRUs();
            DataTable mruDataTable = _mrus.Load();

            //Get the MRU Number
            foreach (DataRow aRow in mruDataTable.Rows)
            {
                // Example: stored numbers 3, 7 and 5 give 8. An empty table gives 1. A non-numeric
                // entry throws FormatException.
                mruNumber = Math.Max(mruNumber, Convert.ToInt32(aRow[_mrus.FIELD_MRUNUMBER].ToString()));
            }

            _mrus = null;
            mruDataTable = null;

            return (mruNumber + 1);
        }

        //Returns the number that is the lowest number in the MRU list
        /// <summary>This method returns the lowest number from the collection of numbers associated with the Most Recently Used File numbers.
        /// </summary>
        private int getLowestMRUNumber()
        {
            //Initialize only...then return it at the end.
            int lowestMRUNumber = 999;
            MRUs _mrus = new MRUs();
            DataTable mruDataTable = _mrus.Load();

            foreach (DataRow aRow in mruDataTable.Rows)
            {
                // An empty table returns the starting value 999.
                lowestMRUNumber = Math.Min(lowestMRUNumber, Convert.ToInt32(aRow[_mrus.FIELD_MRUNUMBER].ToString()));
            }

            _mrus = null;
            mruDataTable = null;

            return lowestMRUNumber;
        }

        //Returns the MRU menu item name based on the filename of a chart
        //Applies to the File -> Most Recently Used Files
        /// <summary>This method receives the complete MRU file name of a chart and returns the shortened name for the MRU menu item associated with the File -> Most Recently Used file.
        /// </summary>
        public override string GetMRUMenuName(string mruFileName)
        {
            // Worked example for "C:\Patterns\Winter\Star.etc" (25 chars). The prefix is "C:\...".
            // The last backslash is at 16, and 25 - 16 = 9 is not over 20, so the text from the
            // backslash before it (index 9) is appended. The result is "C:\...\Winter\Star.etc".
            // Paths under 20 chars are used whole.
            string newMenuName = "";
            
            try
            {
                if (mruFileName != "")
                {
                    if (mruFileName.Length > 3)
                    {
                        newMenuName = mruFileName.Substring(0, 3) + "...";
                    }

                    if (mruFileName.Length < 20)
                    {
                        newMenuName = mruFileName;
                    }
                    else
                    {
                        int dirSpot = mruFileName.LastIndexOf("\\");
                        // A final segment longer than 20 characters is kept alone after the
                        // three-character prefix. A long path with no backslash is used whole.
                        if (mruFileName.Length - dirSpot > 20)
                        {
                            if (dirSpot != -1)
                            {
                                newMenuName = newMenuName + mruFileName.Substring(dirSpot);
                            }
                            else
                            {
                                newMenuName = mruFileName;
                            }
                        }
                        else
                        {
                            if (dirSpot != -1)
                            {
                                int dirSpace = mruFileName.LastIndexOf("\\", dirSpot - 1);
                                if (dirSpace != -1)
                                {
                                    newMenuName = newMenuName + mruFileName.Substring(dirSpace);
                                }
                            }
                        }
                    }

                    //Set the MRU FileName based on whether the mruFilename path leads to a Program Data Category or Keyword File.
                    string easySewingPatternsDataDirectory = "";
                    if (this.currentModule != null)
                    {
                        if (this.currentModule.systemConfig_System != null)
                        {
                            easySewingPatternsDataDirectory = this.currentModule.systemConfig_System.Directory_Program;
                        }
                    }

                    if (string.IsNullOrEmpty(mruFileName) == false)
                    {
                        if (this.currentModule != null)
                        {
                            if (this.currentModule.moduleConfig_Module != null)
                            {

                                // All three configured data file names must be set before any path
                                // is relabelled. A path containing one of them gets a fixed label
                                // instead of its shortened name, checked in the order categories,
                                // ratings, keywords.
                                if ((string.IsNullOrEmpty(this.currentModule.moduleConfig_Module.File_UserCategoryItemsData) == false) && (string.IsNullOrEmpty(this.currentModule.moduleConfig_Module.File_UserRatingsData) == false) && (string.IsNullOrEmpty(this.currentModule.moduleConfig_Module.File_UserKeywordsData) == false))
                                {
                                    if (mruFileName.IndexOf(this.currentModule.moduleConfig_Module.File_UserCategoryItemsData) != -1)
                                    {
                                        newMenuName = "System Categories";
                                    }
                                    else if (mruFileName.IndexOf(this.currentModule.moduleConfig_Module.File_UserRatingsData) != -1)
                                    {
                                        newMenuName = "System Ratings";
                                    }
                                    else if (mruFileName.IndexOf(this.currentModule.moduleConfig_Module.File_UserKeywordsData) != -1)
                                    {
                                        newMenuName = "System Keywords";
                                    }

                                }
                            }
                        }
                    }
                    
                }
            }
            catch (Exception ex)
            {
                string error_Message = "mruFileName = " + mruFileName + System.Environment.NewLine;
                error_Message = error_Message + "newMenuName = " + newMenuName + System.Environment.NewLine;

                this.errorLogger.LogError(MODULENAME, "GetMRUMenuName()", ex.Message + System.Environment.NewLine + error_Message, ex.StackTrace, ex);
                // On any exception the details are logged and the caller gets an empty menu name.
                return "";
            }

            return newMenuName;
        }

        //This method removes any extra menu items from the File -> Most Recently Used menu.  
        //Extra files consist of any MRU File Menu Items greater then the maxMRUMenuItems.  
        //The MRU items that need to be removed start with the lowest MRU Number.
        /// <summary>This method removes any menu items greater than the maximum MRU menu items that are on the File menu from the File menu.
        /// </summary>
        public override void SetMRUMenuItems()
        {
            //Remove any extra MRU Menu items.
            MRUs _mrus = new MRUs();
            DataTable mruDataTable = _mrus.Load();

            // Trimming starts only once stored rows exceed the cap. Rows holding the lowest
            // (oldest) MRU number are removed, walking from the end, and each removal passes that
            // row's file name.
            if (mruDataTable.Rows.Count > this.maxMRUMenuItems)
            {
                int lowestMRUNumber = this.getLowestMRUNumber();
                for (int i = mruDataTable.Rows.Count - 1; i >= 0; i--)
                {
                    if (Convert.ToInt32(mruDataTable.Rows[i][_mrus.FIELD_MRUNUMBER].ToString()) == lowestMRUNumber)
                    {
                        this.RemoveMRUMenuItem(mruDataTable.Rows[i][_mrus.FIELD_MRUFILENAME].ToString());
                    }
                    if (mruDataTable.Rows.Count <= this.maxMRUMenuItems)
                    {
                        break;
                    }
                }
            }

            _mrus = null;
            mruDataTable = null;
        }

        //Returns a count of the MRU menu items currently in the File -> Most Recently Used Menu.
        /// <summary>This method returns a count of the number of Most Recently Used menu items are on the File menu list.
        /// </summary>
        private int getNumberOfMRUItems()
        {
            int mruItems = 0;
            if (this.parentMenuItem != null)
            {
                foreach (MenuItem menuItem in this.parentMenuItem.MenuItems)
                {
                    //MRUItem was defined as part of the tag...
                    if (menuItem.Tag != null)
                    {
                        // Only items tagged as MRU entries are counted toward maxMRUMenuItems.
                        if (menuItem.Tag.ToString() == "mruMenuItem")
                        {
                            mruItems = mruItems + 1;
                        }
                    }
                } 
            }

            return mruItems;
        }

        //Retrieves the last MRU menu item name in the File -> Most Recently Used Menu.
        /// <summary>This method retrieves the last MRU item from the File -> MRU menu.
        /// </summary>
        private string getLastMRUMenuName()
        {
            string lastMenuName = "";

            if (this.parentMenuItem != null)
            {
                foreach (MenuItem menuItem in this.parentMenuItem.MenuItems)
                {
                    if (menuItem.Tag != null)
                    {
                        if (menuItem.Tag.ToString() == "mruMenuItem")
                        {
                            // This keeps overwriting while it walks, so it returns the bottom-most
                            // tagged item. Because inserts go to the top, that is the oldest entry
                            // on the menu.
                            lastMenuName = menuItem.Text.ToString();
                        }
                    }
                }
            }

            return lastMenuName;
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
                    // A forward slash is checked before a backslash. "C:\Patterns\Star.etc" gives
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
                        if (Convert.ToInt32(this.mdiParent.Tag.ToString()) == this.easySewingPatternsModuleID)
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
