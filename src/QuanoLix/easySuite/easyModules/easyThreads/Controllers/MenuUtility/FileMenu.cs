using System;
using System.Windows.Forms;
using System.Data.OleDb;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Data;
using QuanoLix.easySuite.easyModules.Controllers.MenuUtility;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ImportWizard;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ExportWizard;
using QuanoLix.easySuite.easyModules.easyThreads.Views.PanelView;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.PreferencesView;
using QuanoLix.easySuite.Controllers.MenuUtility.MenuImageLib;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.MenuUtility
{
    /// <summary>
    /// Controls the setup and behavior of the File Menu.
    /// </summary>
    public class FileMenu : IFileMenu
    {
        #region CLASS LEVEL DECLARATIONS and PROPERTIES

        /// <summary>
        /// The name of this module. Needed for the exception logging.
        /// </summary>
        private const string MODULENAME = "FileMenu.cs";

        /// <summary>
        /// One generator for all temp file names, so names asked for in quick succession differ.
        /// </summary>
        private static Random tempFileRandom = new Random();

        /// <summary>
        /// A class containing all the menu images.
        /// </summary>
        public MenuImage _moduleMenuImages;

        /// <summary>
        /// The OpenFileDialog on the MainForm.
        /// </summary>
        public System.Windows.Forms.OpenFileDialog openFileDialog;

        /// <summary>
        /// A class that contains methods to help with manipulating the menu items.
        /// </summary>
        public MenuUtility_Handler moduleHandler;

        /// <summary>
        /// The easyModule to which this Menu belongs.
        /// </summary>
        public easyModule currentModule;
        
        /// <summary>
        /// A class containing method to help manage the open charts.
        /// </summary>
        public OpenChartsManager openChartsManager;

        /// <summary>
        /// The Available Threads Panel View.
        /// </summary>
        public AvailableThreadsPanelView availableThreadsPanelView;

        /// <summary>
        /// The User Preferences Form.
        /// </summary>
        public PreferencesForm preferencesForm;

        /// <summary>
        /// The Import Wizard form.
        /// </summary>
        public ImportWizardForm importWizard;

        /// <summary>
        /// The Export Wizard form.
        /// </summary>
        public ExportWizardForm exportWizard;

        /// <summary>
        /// Logs any errors that might occur during runtime.
        /// </summary>
        public ErrorLogger errorLogger = new ErrorLogger();

        #endregion

        #region CONSTRUCTOR -- FileMenu(MenuItem parentmenuitem, ToolBar parenttoolbar, Form mdiparent, QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar, QuanoLix.easySuite.easyModules.easyThreads.Views.PanelView.AvailableThreadsPanelView availablethreadspanelview, QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController.OpenChartsManager openchartsmanager, easyModule currentmodule, System.Windows.Forms.OpenFileDialog openfiledialog)
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parentmenuitem">The MenuItem that will be the parent of this FileMenu.</param>
        /// <param name="parenttoolbar">The Tool Bar of the MainForm.</param>
        /// <param name="mdiparent">The MainForm.</param>
        /// <param name="suitestatusbar">The SuiteStatusBar view.</param>
        /// <param name="availablethreadspanelview">The AvailableThreadsPanelView.</param>
        /// <param name="openchartsmanager">The OpenChartsManager.</param>
        /// <param name="currentmodule">The current easyModule.</param>
        /// <param name="openfiledialog">The OpenFileDialog from the MainForm.</param>
        public FileMenu(MenuItem parentmenuitem, ToolBar parenttoolbar, Form mdiparent, QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar, QuanoLix.easySuite.easyModules.easyThreads.Views.PanelView.AvailableThreadsPanelView availablethreadspanelview, QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController.OpenChartsManager openchartsmanager, easyModule currentmodule, System.Windows.Forms.OpenFileDialog openfiledialog)
        {
            //Set the class level properties.
            parentMenuItem = parentmenuitem;
            parentToolBar = parenttoolbar;
            mdiParent = mdiparent;
            suiteStatusBar = suitestatusbar;
            availableThreadsPanelView = availablethreadspanelview;
            openChartsManager = openchartsmanager;
            currentModule = currentmodule;
            openFileDialog = openfiledialog;

            // Order matters: the default window settings need currentModule, which was assigned
            // above, and InitializeComponent later calls into moduleHandler, so the handler must
            // exist before the menus are built.
            SetDefaultWindowSettings();     //Initialize the default settings for thread charts (when user creates a new charts, these are the settings it uses).
            InitializeHandler();            //Initialize the handler
            InitializeTempDirectory();      //Get the temporary directory for this easyModule
            // Cleared here so that the first SetClickEvents call attaches the Click handlers.
            methodsPreviouslyAppended = false;
        }
        #endregion

        #region METHOD -- InitializeComponent()
        /// <summary>
        /// Dynamically create this menu's components.
        /// </summary>
        public override void InitializeComponent()
        {
            //Create a components object that can be disposed (in the destructor) when we're finished.
            components = new System.ComponentModel.Container();

            //Create a resource manager that contains all the pictures in this module.
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FileMenu));

            //Only attempt to connect to the menu items if the MenuUtility_Handler was initialized.
            if (moduleHandler != null)
            {
                //Connect the Menu Items
                menuItemFileNew = moduleHandler.FindMenuItem(parentMenuItem, "&New");
                menuItemFileOpen = moduleHandler.FindMenuItem(parentMenuItem, "&Open");
                menuItemFileClose = moduleHandler.FindMenuItem(parentMenuItem, "&Close");
                menuItemFileSeparator1 = moduleHandler.FindMenuItem(parentMenuItem, "-");
                menuItemFileSave = moduleHandler.FindMenuItem(parentMenuItem, "&Save");
                menuItemFileSaveAll = moduleHandler.FindMenuItem(parentMenuItem, "Save All");
                menuItemFileSaveAs = moduleHandler.FindMenuItem(parentMenuItem, "Save &As...");

                if (menuItemFileSeparator1 != null)
                {
                    menuItemFileSeparator2 = moduleHandler.FindNextMenuItem(menuItemFileSeparator1.Index + 1, parentMenuItem, "-");
                }

                menuItemFileImport = moduleHandler.FindMenuItem(parentMenuItem, "&Import...");
                menuItemFileExport = moduleHandler.FindMenuItem(parentMenuItem, "&Export...");

                if (menuItemFileSeparator2 != null)
                {
                    menuItemFileSeparator3 = moduleHandler.FindNextMenuItem(menuItemFileSeparator2.Index + 1, parentMenuItem, "-");
                }

                menuItemFilePageSetup = moduleHandler.FindMenuItem(parentMenuItem, "Page Set&up...");
                menuItemFilePrintPreview = moduleHandler.FindMenuItem(parentMenuItem, "Print Preview");
                menuItemFilePrint = moduleHandler.FindMenuItem(parentMenuItem, "&Print");

                menuItemFilePreferences = moduleHandler.FindMenuItem(parentMenuItem, "Preferences...");

                if (menuItemFilePreferences != null)
                {
                    menuItemFileSeparator5 = moduleHandler.FindNextMenuItem(menuItemFilePreferences.Index + 1, parentMenuItem, "-");
                }

                menuItemFileExit = moduleHandler.FindMenuItem(parentMenuItem, "E&xit");

                //Connect the Tool Bar Buttons
                toolBarButtonFileNew = moduleHandler.FindToolBarButton(parentToolBar, "FileNew");
                toolBarButtonFileOpen = moduleHandler.FindToolBarButton(parentToolBar, "FileOpen");
                toolBarButtonFileClose = moduleHandler.FindToolBarButton(parentToolBar, "FileClose");
                toolBarButtonFileSeparator1 = moduleHandler.FindToolBarButton(parentToolBar, "-1");
                toolBarButtonFileSave = moduleHandler.FindToolBarButton(parentToolBar, "FileSave");
                toolBarButtonFileSeparator2 = moduleHandler.FindToolBarButton(parentToolBar, "-2");
                toolBarButtonFilePrintPreview = moduleHandler.FindToolBarButton(parentToolBar, "FilePrintPreview");
                toolBarButtonFilePrint = moduleHandler.FindToolBarButton(parentToolBar, "FilePrint");
            }

            //Create a class of images that contains this menu's images
            _moduleMenuImages = new MenuImage(components);
            _moduleMenuImages.SetImages();
        }
        #endregion

        #region METHOD -- InitializeHandler()
        /// <summary>
        /// Dynamically create the MenuUtilty_Handler.
        /// </summary>
        public override void InitializeHandler()
        {
            moduleHandler = new MenuUtility_Handler();
        }
        #endregion

        #region METHOD -- SetDefaultWindowSettings()
        /// <summary>
        /// Pull the thread chart default window settings from the module preferences.
        /// </summary>
        public override void SetDefaultWindowSettings()
        {
            //Only continue if currentModule and currentModule.modulePreference exists.
            if (currentModule != null)
            {
                if (currentModule.modulePreference != null)
                {
                    // These three values stay as read until a chart is closed, when
                    // menuItemFileClose_Click replaces them with that chart's own location, size
                    // and state.
                    defaultWindowLocation = currentModule.modulePreference.NewChart_Window_Location;
                    defaultWindowSize = currentModule.modulePreference.NewChart_Window_Size;
                    defaultWindowState = currentModule.modulePreference.NewChart_Window_WindowState;
                }
            }
        }

        #endregion

        #region METHOD -- CreateMenuItems()
        /// <summary>
        /// Dynamically create new menu items and add them to the MenuItems list.
        /// </summary>
        public override void CreateMenuItems()
        {
            //Set up the menu
            InitializeComponent();

            //Set their merge order
            SetMergeOrder();

            //Create the menu items for this menu.
            menuItems = new MenuItem[0];

            //Populate the most recently used files.
            InitializeMRUMenuItems();

            //Extend this menu, by adding the new menu items to the menuItems.
            extendMenuItems();

            //Set the Click event for each menu item
            SetClickEvents();

            //Remove any null menu items.
            if (moduleHandler != null)
            {
                // Items not found on the parent menu come back as null, so the array is compacted
                // before callers see it.
                menuItems = moduleHandler.ClearNullsFromArray_MenuItems(menuItems);
            }
        }
        #endregion

        #region METHOD -- CreateToolbarButtons()
        /// <summary>
        /// Dynamically create new toolbar buttons and add them to the ToolBarButtons list.
        /// </summary>
        public override void CreateToolBarButtons()
        {
            //Initialize the ToolBarButtons array.
            toolBarButtons = new ToolBarButton[0];

            // Both sizes are zero, so the toolbar is resized with no extra room for buttons from
            // this menu.
            int toolWidth = 0;
            int toolHeight = 0;

            //Resize the Main Form's tool bar.
            if (moduleHandler != null)
            {
                moduleHandler.SetToolBarSize(toolWidth, toolHeight, parentToolBar);
            }

            //Attach an event handler to the ToolBar so that clicking on a toolbarbutton will send an Event.
            if (parentToolBar != null)
            {
                // This adds a handler each time it runs; calling CreateToolBarButtons twice would
                // make every button click run twice.
                parentToolBar.ButtonClick += new ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
            }

            //Remove any null toolbar buttons.
            if (moduleHandler != null)
            {
                // The array is created empty above, so this compaction has nothing to remove
                // unless buttons are added between the two steps.
                toolBarButtons = moduleHandler.ClearNullsFromArray_ToolBarButtons(toolBarButtons);
            }
        }
        #endregion

        #region METHOD -- CreateContextMenuItems()
        /// <summary>
        /// Dynamically create new menu items and add them to the contextMenuItems list.
        /// </summary>
        public override void CreateContextMenuItems()
        {
            //Create the context menu items for this menu.
            contextMenuItems = new MenuItem[0];
        }
        #endregion

        #region METHOD -- extendMenuItems()
        /// <summary>
        /// Initialize and add the menu items to the menuItems list.
        /// </summary>
        ///
        public override void extendMenuItems()
        {
        }
        #endregion

        #region METHOD -- SetMergeOrder()
        /// <summary>
        /// Set the merge order of the menu Items
        /// </summary>
        public override void SetMergeOrder()
        {
            //Check for null (in case the menu item wasn't found in the parent form)
            if (menuItemFileNew != null)
            {
                // The merge orders follow the visual order of the File menu: 0 to 13 for the chart
                // commands, then 16 and 17 for Preferences and its separator. The numbers 14 and
                // 15 are left free, and MRU items take their order from the position of
                // Separator5.
                menuItemFileNew.MergeOrder = 0;
            }

            if (menuItemFileOpen != null)
            {
                menuItemFileOpen.MergeOrder = 1;
            }

            if (menuItemFileClose != null)
            {
                menuItemFileClose.MergeOrder = 2;
            }

            if (menuItemFileSeparator1 != null)
            {
                menuItemFileSeparator1.MergeOrder = 3;
            }

            if (menuItemFileSave != null)
            {
                menuItemFileSave.MergeOrder = 4;
            }

            if (menuItemFileSaveAll != null)
            {
                menuItemFileSaveAll.MergeOrder = 5;
            }

            if (menuItemFileSaveAs != null)
            {
                menuItemFileSaveAs.MergeOrder = 6;
            }

            if (menuItemFileSeparator2 != null)
            {
                menuItemFileSeparator2.MergeOrder = 7;
            }

            if (menuItemFileImport != null)
            {
                menuItemFileImport.MergeOrder = 8;
            }

            if (menuItemFileExport != null)
            {
                menuItemFileExport.MergeOrder = 9;
            }

            if (menuItemFileSeparator3 != null)
            {
                menuItemFileSeparator3.MergeOrder = 10;
            }

            if (menuItemFilePageSetup != null)
            {
                menuItemFilePageSetup.MergeOrder = 11;
            }

            if (menuItemFilePrintPreview != null)
            {
                menuItemFilePrintPreview.MergeOrder = 12;
            }

            if (menuItemFilePrint != null)
            {
                menuItemFilePrint.MergeOrder = 13;
            }

            if (menuItemFilePreferences != null)
            {
                // Preferences and Separator5 sit after the print commands; MRU menu items are
                // inserted just below Separator5.
                menuItemFilePreferences.MergeOrder = 16;
            }

            if (menuItemFileSeparator5 != null)
            {
                menuItemFileSeparator5.MergeOrder = 17;
            }
        }
        #endregion

        #region METHOD -- SetClickEvents()
        /// <summary>
        /// Connect the Click events to their respective methods.
        /// </summary>
        public override void SetClickEvents()
        {
            //Connect the Click event for the menu items. -- IF THEY HAVEN'T BEEN PREVIOUSLY ATTACHED.
            if (!methodsPreviouslyAppended)
            {
                // Every handler is guarded by methodsPreviouslyAppended, so rebuilding the menu
                // does not attach a second Click handler to the same item.
                if (menuItemFileNew != null)
                {
                    menuItemFileNew.Click += new EventHandler(this.menuItemFileNew_Click);
                }

                if (menuItemFileOpen != null)
                {
                    menuItemFileOpen.Click += new EventHandler(this.menuItemFileOpen_Click);
                }

                if (menuItemFileClose != null)
                {
                    menuItemFileClose.Click += new EventHandler(this.menuItemFileClose_Click);
                }

                if (menuItemFileSave != null)
                {
                    menuItemFileSave.Click += new EventHandler(this.menuItemFileSave_Click);
                }

                if (menuItemFileSaveAll != null)
                {
                    menuItemFileSaveAll.Click += new EventHandler(this.menuItemFileSaveAll_Click);
                }

                if (menuItemFileSaveAs != null)
                {
                    menuItemFileSaveAs.Click += new EventHandler(this.menuItemFileSaveAs_Click);
                }

                if (menuItemFileImport != null)
                {
                    menuItemFileImport.Click += new EventHandler(this.menuItemFileImport_Click);
                }

                if (menuItemFileExport != null)
                {
                    menuItemFileExport.Click += new EventHandler(this.menuItemFileExport_Click);
                }

                if (menuItemFilePageSetup != null)
                {
                    menuItemFilePageSetup.Click += new EventHandler(this.menuItemFilePageSetup_Click);
                }

                if (menuItemFilePrintPreview != null)
                {
                    menuItemFilePrintPreview.Click += new EventHandler(this.menuItemFilePrintPreview_Click);
                }

                if (menuItemFilePrint != null)
                {
                    menuItemFilePrint.Click += new EventHandler(this.menuItemFilePrint_Click);
                }

                if (menuItemFilePreferences != null)
                {
                    menuItemFilePreferences.Click += new EventHandler(this.menuItemFilePreferences_Click);
                }

                if (menuItemFileExit != null)
                {
                    menuItemFileExit.Click += new EventHandler(this.menuItemFileExit_Click);
                }
            }
        }
        #endregion

        #region METHOD -- menuItemFileNew_Click(object sender, System.EventArgs e)
        /// <summary>
        /// Click event for the File > New menu item.
        /// </summary>
        /// <param name="sender">A reference to the object that called this method.</param>
        /// <param name="e">The EventArgs sent by the object that called this method.</param>
        public override void menuItemFileNew_Click(System.Object sender, System.EventArgs e)
        {
            //Deselect all highlighted rows.
            mdiParentRefresh();

            // Every click handler first checks isMenuItemAvailable, so a click that arrives after
            // another module has taken over the main form does nothing.
            if (isMenuItemAvailable(menuItemFileNew))
            {
                // The enum is round-tripped through its name to get its integer value; the result
                // equals (int)IChartView.ChartTypes.DesignChart.
                int chartTypeThreadChart = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.DesignChart.ToString());

                //Tell the ChartsManager to open a new chart.
                if (openChartsManager != null)
                {
                    // An empty file path asks the manager for a new, unsaved chart, placed with
                    // the default window settings.
                    openChartsManager.OpenChart(chartTypeThreadChart, "", defaultWindowLocation, defaultWindowSize, defaultWindowState);
                }

                moduleEnableMenuItems();
            }
        }
        #endregion

        #region METHOD -- menuItemFileOpen_Click(object sender, System.EventArgs e)
        /// <summary>
        /// Click event for the File > Open menu item.
        /// </summary>
        /// <param name="sender">A reference to the object that called this method.</param>
        /// <param name="e">The EventArgs sent by the object that called this method.</param>
        public override void menuItemFileOpen_Click(System.Object sender, System.EventArgs e)
        {
            //Deselect all highlighted rows.
            mdiParentRefresh();

            if (isMenuItemAvailable(menuItemFileOpen))
            {
                if (moduleHandler != null)
                {
                    //Get the selected thread chart(s)
                    string selectedFile = moduleHandler.OpenAFileDialog();
                    // The dialog result can hold several file names joined by the handler's
                    // delimiter; an empty result yields one empty entry, which the loop skips.
                    string[] filenames = selectedFile.Split(moduleHandler.delimiter);

                    //Open each of the thread charts here.
                    foreach (string _fileName in filenames)
                    {
                        // Empty pieces come from a cancelled dialog or from trailing delimiters
                        // and are ignored.
                        if (_fileName != "")
                        {
                            //Make sure that we're looking for threadchart files
                            int chartTypeThreadChart = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.DesignChart.ToString());

                            if (openChartsManager != null)
                            {

                                //Open each chart, one at a time.  Each time we'll read in the new topic and threads selected.
                                openChartsManager.OpenChart(chartTypeThreadChart, _fileName, defaultWindowLocation, defaultWindowSize, defaultWindowState);
                            }
                        }
                    }

                    //Get the current directory and save it in the application settings so that the next time we use the Save As dialog
                    //we start in the same directory.
                    if (filenames.Length > 0)
                    {
                        // Only the folder of the first selected file is remembered, so the next
                        // dialog opens there.
                        if (filenames[0] != "")
                        {
                            //Save it.
                            string fileDirectory = moduleHandler.GetDirectoryFromFileName(filenames[0]);
                            moduleHandler.SetLastDirectory(fileDirectory);
                        }
                    }
                    moduleEnableMenuItems();
                }
            }
        }
        #endregion

        #region METHOD -- menuItemFileClose_Click(object sender, System.EventArgs e)
        /// <summary>
        /// Click event for the File > Close menu item.
        /// </summary>
        /// <param name="sender">A reference to the object that called this method.</param>
        /// <param name="e">The EventArgs sent by the object that called this method.</param>
        public override void menuItemFileClose_Click(System.Object sender, System.EventArgs e)
        {
            //Deselect all highlighted rows.
            mdiParentRefresh();

            if (isMenuItemAvailable(menuItemFileClose))
            {
                //If there is an open chart, close it.
                if (openChartsManager != null)
                {
                    // The window state is captured before Close so that the next new chart opens
                    // in the same place, size and state. The values are stored as strings, for
                    // example "{X=10,Y=20}" for a location.
                    if (openChartsManager.currentChartView != null)
                    {
                        //Save the state of the window so that when we open a new topic it will be set the same way.
                        defaultWindowLocation = ((Form)openChartsManager.currentChartView).Location.ToString();
                        defaultWindowSize = ((Form)openChartsManager.currentChartView).Size.ToString();
                        defaultWindowState = ((Form)openChartsManager.currentChartView).WindowState.ToString();

                        //Close the window
                        ((Form)openChartsManager.currentChartView).Close();
                    }
                }

                moduleEnableMenuItems();
            }
        }
        #endregion

        #region METHOD -- menuItemFileSave_Click(object sender, System.EventArgs e)
        /// <summary>
        /// Click event for the File > Save menu item.
        /// </summary>
        /// <param name="sender">A reference to the object that called this method.</param>
        /// <param name="e">The EventArgs sent by the object that called this method.</param>
        public override void menuItemFileSave_Click(System.Object sender, System.EventArgs e)
        {
            //Deselect all highlighted rows.
            mdiParentRefresh();

            // The checks below run in a fixed order: pick a file path, save, update the MRU,
            // refresh dependent views, then disable Save until the chart changes again.
            if (isMenuItemAvailable(menuItemFileSave))
            {
                //Refresh the MainForm.  Sometimes the status bar doesn't update.
                if (mdiParent != null)
                {
                    mdiParent.Refresh();
                }

                // Save runs only while the item is both enabled and visible, even when the click
                // comes from the toolbar.
                if (menuItemFileSave.Enabled && menuItemFileSave.Visible)
                {
                    //Make sure we have an open chart.
                    if (openChartsManager != null)
                    {
                        if (openChartsManager.currentChartView != null)
                        {
                            SaveChart(openChartsManager.currentChartView, sender, e);

                            // Save stays disabled until the chart is edited again;
                            // moduleEnableMenuItems below may recompute it.
                            menuItemFileSave.Enabled = false;
                            if (toolBarButtonFileSave != null)
                            {
                                toolBarButtonFileSave.Enabled = false;
                            }
                        }
                    }
                }

                // Runs whether or not anything was saved, so the menu always matches the current
                // state.
                moduleEnableMenuItems();
            }
        }

        /// <summary>
        /// Saves the chart given, as File > Save saves the chart in front: a thread chart with no name yet (or in the
        /// temporary folder) is given one in the Save dialog. The chart's save question on closing saves it this way.
        /// </summary>
        /// <returns>True when the chart was written.</returns>
        public bool SaveChart(IChartView chart, System.Object sender, System.EventArgs e)
        {
            bool wasSaved = false;
            bool wasNameAsked = false;

            string previousFilePath = chart.currentFilePath;

            //We will now only support Save As, except in the oddball case that we have don't have a name at all because we are saving
            //for the first time, or the chart was opened from the Recent Files menu and the file no longer exists.
            if (chart.currentFilePath == ""
                || chart.currentFilePath.IndexOf(tempDirectory + "\\") > -1
                )
            {
                // Only thread charts ask the user for a name; other chart types
                // get their fixed path from the manager.
                if (chart.currentChartType == IChartView.ChartTypes.DesignChart)
                {
                    if (chart.currentInfoPanelView != null)
                    {
                        chart.currentFilePath = moduleHandler.OpenSaveFileDialog(chart.currentInfoPanelView.labelChartTitle.Text);
                        // The user was asked for a name: the chart is added to the
                        // recent files list below only in that case.
                        wasNameAsked = true;
                    }
                }
                else
                {
                    // Other chart types keep their data in module files, so their
                    // path comes from the manager rather than from a dialog.
                    chart.currentFilePath = openChartsManager.GetChartCurrentFilePath(chart);
                }
            }

            if (mdiParent != null)
            {
                mdiParent.Cursor = Cursors.WaitCursor;
            }

            if (suiteStatusBar != null)
            {
                suiteStatusBar.UpdateCurrentProcessPanel("Saving Chart...");
            }

            //Save the chart to the _filePath.
            if (!string.IsNullOrEmpty(chart.currentFilePath))
            {
                // "CANCELLED_FILENAME" is the value returned when the user cancels
                // the save dialog; such a chart is not saved and keeps the path it
                // had, so the next Save asks for a name again.
                if (chart.currentFilePath != "CANCELLED_FILENAME")
                {
                    //Save the current chart.
                    wasSaved = chart.SaveChart();

                    //Only add thread charts (not temp files) to the MRU List.
                    if (!chart.currentFilePath.StartsWith(tempDirectory))
                    {
                        //Add this thread chart to the MRU.  Remove the oldest MRU.
                        if (wasNameAsked)
                        {
                            // The chart type is stored with the file so that
                            // opening it from the MRU list opens the right kind of
                            // chart.
                            int currentChartTypeID = openChartsManager.GetChartTypeID(chart);
                            this.AddToMRU(chart.currentFilePath, currentChartTypeID);
                            this.AddMRUMenuItem(chart.currentFilePath, this.GetMRUMenuName(chart.currentFilePath), currentChartTypeID);
                        }
                    }
                }
                else
                {
                    chart.currentFilePath = previousFilePath;
                }
            }

            //Reset the data for the Manufacturers, Brands and Store combo boxes.
            if (chart.currentChartType == IChartView.ChartTypes.Brands)
            {
                bool wasReset = openChartsManager.ResetBrandComboBoxes();
            }

            //Refresh the Available Threads panel and the Inventory chart.
            if (chart.currentChartType == IChartView.ChartTypes.AvailableThreads)
            {
                if (availableThreadsPanelView != null)
                {
                    if (((IPanelView)availableThreadsPanelView).currentInfoPanelView != null)
                    {
                        ((IPanelView)availableThreadsPanelView).currentInfoPanelView.comboBox_SelectedIndexChanged(sender, e);
                    }
                }
                foreach (IChartView chartView in openChartsManager.openedCharts)
                {
                    if (chartView != null)
                    {
                        if (chartView.currentChartType == IChartView.ChartTypes.Inventory)
                        {
                            if (chartView.currentDatagridView != null)
                            {
                                chartView.currentDatagridView.Reload();
                            }
                            if (chartView.currentInfoPanelView != null)
                            {
                                chartView.currentInfoPanelView.comboBox_SelectedIndexChanged(sender, e);
                            }
                            // Only the first inventory chart found is refreshed.
                            break;
                        }
                    }
                }
            }

            if (mdiParent != null)
            {
                mdiParent.Cursor = Cursors.Default;
            }

            if (suiteStatusBar != null)
            {
                suiteStatusBar.UpdateCurrentProcessPanel("");
            }

            return wasSaved;
        }

        #endregion

        #region METHOD -- menuItemFileSaveAll_Click(object sender, System.EventArgs e)
        /// <summary>
        /// Click event for the File > Save All menu item.
        /// </summary>
        /// <param name="sender">A reference to the object that called this method.</param>
        /// <param name="e">The EventArgs sent by the object that called this method.</param>
        public override void menuItemFileSaveAll_Click(System.Object sender, System.EventArgs e)
        {
            //Deselect all highlighted rows.
            mdiParentRefresh();

            if (isMenuItemAvailable(menuItemFileSaveAll))
            {
                IChartView _openedChart;
                // Saving each chart can change which chart is current, so the current index is
                // remembered and restored once the loop ends. The value 1 is used when no chart is
                // current.
                int currentChartIndex = 1;

                if (openChartsManager != null)
                {
                    if (mdiParent != null)
                    {
                        mdiParent.Cursor = Cursors.WaitCursor;
                    }

                    if (suiteStatusBar != null)
                    {
                        suiteStatusBar.UpdateCurrentProcessPanel("Saving All ...");
                    }

                    if (openChartsManager.currentChartView != null)
                    {
                        currentChartIndex = openChartsManager.currentChartView.currentChartIndex;
                    }

                    //Go through each Chart View one at a time.

                    if (openChartsManager.openedCharts != null)
                    {
                        for (int i = 0; i < openChartsManager.openedCharts.Length; i++)
                        {
                            if (openChartsManager.openedCharts[i] != null)
                            {
                                _openedChart = openChartsManager.openedCharts[i];
                                string previousFilePath = _openedChart.currentFilePath;

                                //Get the _filePath for this chart.
                                //Figure out what the _filepath would be given the module name, chart type and name of the current file.
                                if (_openedChart.currentFilePath == "")
                                {
                                    //Create a temp file.
                                    if (_openedChart.currentChartType == IChartView.ChartTypes.DesignChart)
                                    {
                                        // During auto save a never-saved thread chart is written
                                        // to a random temp file instead of prompting the user.
                                        if (isAutoSaving)
                                        {
                                            _openedChart.currentFilePath = GetTempFileName();
                                        }
                                        else
                                        {
                                            //Prompt the user for a _filePath.
                                            if (moduleHandler != null)
                                            {
                                                _openedChart.currentFilePath = moduleHandler.OpenSaveFileDialog(((Control)_openedChart).Text);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        _openedChart.currentFilePath = openChartsManager.GetChartCurrentFilePath(_openedChart);
                                    }
                                }
                                else
                                {
                                    //Check to see if this is a temp file -- do we need to re-save?
                                    if (!isAutoSaving)
                                    {
                                        // When the user saves, charts stored in the temp directory
                                        // are offered a real file name; auto save leaves them in
                                        // the temp file.
                                        if (_openedChart.currentFilePath.StartsWith(tempDirectory + "\\"))
                                        {
                                            //Prompt the user for a _filePath.
                                            if (moduleHandler != null)
                                            {
                                                _openedChart.currentFilePath = moduleHandler.OpenSaveFileDialog(((Control)_openedChart).Text);
                                            }
                                        }
                                    }
                                }

                                // A chart is saved only when it, its info panel or its grid has
                                // unsaved changes; charts without both an info panel and a grid
                                // are skipped.
                                if (_openedChart.currentInfoPanelView != null && _openedChart.currentDatagridView != null)
                                {
                                    //Save the chart to the _filePath.
                                    if (_openedChart.IsDirty
                                        || _openedChart.currentInfoPanelView.IsDirty
                                        || _openedChart.currentDatagridView.IsDirty)
                                    {

                                        //Save the current chart.
                                        if (_openedChart.currentFilePath != "CANCELLED_FILENAME")
                                        {
                                            // A cancelled dialog leaves the path as
                                            // "CANCELLED_FILENAME", and that chart is not saved.
                                            saveChart(_openedChart);
                                            // A chart written to the temp directory is marked
                                            // dirty again, so it still counts as unsaved and the
                                            // user is asked for a real name later.
                                            if (_openedChart.currentFilePath.StartsWith(tempDirectory + "\\"))
                                            {
                                                _openedChart.SetAllDirtyFlag(true);
                                            }
                                        }
                                    }
                                }

                                // A chart whose dialog was cancelled keeps the path it had, so the next Save
                                // asks for a name again.
                                if (_openedChart.currentFilePath == "CANCELLED_FILENAME")
                                {
                                    _openedChart.currentFilePath = previousFilePath;
                                }
                            }
                        }

                        if (openChartsManager != null)
                        {
                            // This puts back the chart that was current before Save All started.
                            openChartsManager.SetCurrentChart(currentChartIndex);
                        }

                        if (mdiParent != null)
                        {
                            mdiParent.Cursor = Cursors.Default;
                        }

                        if (suiteStatusBar != null)
                        {
                            suiteStatusBar.UpdateCurrentProcessPanel("");
                        }
                    }

                }
                moduleEnableMenuItems();
            }
        }

        #endregion

        #region METHOD -- menuItemFileSaveAs_Click(object sender, System.EventArgs e)
        /// <summary>
        /// Click event for the File > Save As menu item.
        /// </summary>
        /// <param name="sender">A reference to the object that called this method.</param>
        /// <param name="e">The EventArgs sent by the object that called this method.</param>
        public override void menuItemFileSaveAs_Click(System.Object sender, System.EventArgs e)
        {
            //Deselect all highlighted rows.
            mdiParentRefresh();

            if (isMenuItemAvailable(menuItemFileSaveAs))
            {
                if (openChartsManager != null)
                {
                    if (openChartsManager.currentChartView != null)
                    {
                        // Only thread charts can be saved under a new name; other charts show a
                        // message.
                        if (openChartsManager.currentChartView.currentChartType == IChartView.ChartTypes.DesignChart)
                        {
                            //We are saving Thread Charts only.
                            string previousFileName = getFileName(openChartsManager.currentChartView.currentFilePath);

                            if (moduleHandler != null)
                            {
                                string fileName = moduleHandler.OpenSaveFileDialog(previousFileName);

                                //Make sure a name was given for the file, and the dialog was not cancelled.
                                if (fileName != "" && fileName != "CANCELLED_FILENAME")
                                {
                                    //Save as can be used to "Save" or "Save As"
                                    openChartsManager.currentChartView.SaveChartAs(fileName);

                                    //Get the current directory and save it in the application settings so that the next time we use the Save As dialog
                                    //we start in the same directory.
                                    string fileDirectory = moduleHandler.GetDirectoryFromFileName(fileName);
                                    moduleHandler.SetLastDirectory(fileDirectory);
                                }
                            }
                        }
                        else
                        {
                            //We don't let you save other types of charts at this time
                            string msg = "Save As is only allowed for Thread Charts.";
                            msgBox(msg);
                        }
                    }
                }
                moduleEnableMenuItems();
            }
        }
        #endregion

        #region METHOD -- menuItemFileImport_Click(object sender, System.EventArgs e)
        /// <summary>
        /// Click event for the File > Import menu item.
        /// </summary>
        /// <param name="sender">A reference to the object that called this method.</param>
        /// <param name="e">The EventArgs sent by the object that called this method.</param>
        public override void menuItemFileImport_Click(System.Object sender, System.EventArgs e)
        {
            //Deselect all highlighted rows.
            mdiParentRefresh();

            if (isMenuItemAvailable(menuItemFileImport))
            {
                bool wasSuccessful = false;
                // The same message is shown for any failure while creating or showing the wizard.
                string errorMessage = "There was a problem opening the Import Wizard.\n\n";

                //Refresh the MainForm.  Sometimes the status bar doesn't update.
                if (mdiParent != null)
                {
                    mdiParent.Refresh();
                }

                if (menuItemFileImport.Enabled && menuItemFileImport.Visible)
                {
                    // Module ID 1 is used when no current module is set.
                    int fileParentModuleID = 1;

                    if (currentModule != null)
                    {
                        fileParentModuleID = currentModule.currentModuleID;
                    }

                    /***** Create the Import Wizard *****/
                    try
                    {
                        importWizard = new ImportWizardForm(openChartsManager, fileParentModuleID, mdiParent, currentModule);
                        wasSuccessful = true;
                    }
                    catch (System.Runtime.InteropServices.COMException)
                    {
                        //Probably a problem with one of the D7...* objects not registered.
                        registerOCXs();

                        //Try again.
                        try
                        {
                            importWizard = new ImportWizardForm(openChartsManager, fileParentModuleID, mdiParent, currentModule);
                            wasSuccessful = true;
                        }
                        catch (System.Runtime.InteropServices.COMException exCOM)
                        {
                            errorLogger.LogError(MODULENAME, "menuItemFileImport_Click()", exCOM.Message, exCOM.StackTrace, exCOM);
                            msgBox(errorMessage);
                        }
                        catch (System.Exception ex)
                        {
                            errorLogger.LogError(MODULENAME, "menuItemFileImport_Click()", ex.Message, ex.StackTrace, ex);
                            msgBox(errorMessage);
                        }

                    }
                    catch (System.Exception ex)
                    {
                        errorLogger.LogError(MODULENAME, "menuItemFileImport_Click()", ex.Message, ex.StackTrace, ex);
                        msgBox(errorMessage);
                    }

                    /***** Show the Import Wizard *****/
                    if (wasSuccessful)
                    {
                        DialogResult dgrImportWizardResult = DialogResult.None;

                        try
                        {
                            dgrImportWizardResult = importWizard.ShowDialog();
                        }
                        catch (System.Runtime.InteropServices.COMException)
                        {
                            //Probably a problem with one of the D7...* objects not registered.
                            registerOCXs();

                            //Try again.
                            try
                            {
                                dgrImportWizardResult = importWizard.ShowDialog();
                            }
                            catch (System.Runtime.InteropServices.COMException exCOM)
                            {
                                errorLogger.LogError(MODULENAME, "menuItemFileImport_Click()", exCOM.Message, exCOM.StackTrace, exCOM);
                                msgBox(errorMessage);
                            }
                            catch (System.Exception ex)
                            {
                                errorLogger.LogError(MODULENAME, "menuItemFileImport_Click()", ex.Message, ex.StackTrace, ex);
                                msgBox(errorMessage);
                            }

                        }
                        catch (System.Exception ex)
                        {
                            errorLogger.LogError(MODULENAME, "menuItemFileImport_Click()", ex.Message, ex.StackTrace, ex);
                            msgBox(errorMessage);
                        }

                        /***** Charts were imported successfully.  Mark the current chart as changed. *****/
                        if (dgrImportWizardResult == DialogResult.OK)
                        {
                            if (openChartsManager.currentChartView != null)
                            {
                                openChartsManager.currentChartView.IsDirty = true;
                            }
                        }

                        // The form is released after each use, so the next Import builds a new
                        // wizard.
                        importWizard = null;
                    }

                    if (openChartsManager != null)
                    {
                        if (openChartsManager.currentModule != null)
                        {
                            openChartsManager.currentModule.EnableMenuItems();
                        }
                    }
                }
                moduleEnableMenuItems();
            }
        }
        #endregion

        #region METHOD -- menuItemFileExport_Click(object sender, System.EventArgs e)
        /// <summary>
        /// Click event for the File > Export menu item.
        /// </summary>
        /// <param name="sender">A reference to the object that called this method.</param>
        /// <param name="e">The EventArgs sent by the object that called this method.</param>
        public override void menuItemFileExport_Click(System.Object sender, System.EventArgs e)
        {
            //Deselect all highlighted rows.
            mdiParentRefresh();

            if (isMenuItemAvailable(menuItemFileExport))
            {
                // A non-null field means an Export wizard is already open, and that wizard is
                // brought forward instead of opening a second one.
                if (exportWizard == null)
                {
                    // The module ID is always 1 here.
                    int fileParentModuleID = 1;

                    exportWizard = new ExportWizardForm(openChartsManager, fileParentModuleID, mdiParent, currentModule);

                    DialogResult dgrExportWizardResult = exportWizard.ShowDialog();
                    exportWizard.Dispose();

                    // The field is cleared only after the modal dialog closes, so it is non-null
                    // only while the wizard is showing.
                    exportWizard = null;            //Take the form out of memory
                }
                else
                {
                    exportWizard.Focus();
                    exportWizard.BringToFront();
                }

                if (openChartsManager != null)
                {
                    if (openChartsManager.currentModule != null)
                    {
                        openChartsManager.currentModule.EnableMenuItems();
                    }
                }
                moduleEnableMenuItems();
            }
        }
        #endregion

        #region METHOD -- menuItemFilePageSetup_Click(object sender, System.EventArgs e)
        /// <summary>
        /// Click event for the File > Page Setup menu item.
        /// </summary>
        /// <param name="sender">A reference to the object that called this method.</param>
        /// <param name="e">The EventArgs sent by the object that called this method.</param>
        public override void menuItemFilePageSetup_Click(System.Object sender, System.EventArgs e)
        {
            //Deselect all highlighted rows.
            mdiParentRefresh();

            if (isMenuItemAvailable(menuItemFilePageSetup))
            {
                try
                {
                    DialogResult dgrPageSetupResult = DialogResult.None;

                    //Create and show the PageSetupDialog and dispose it when done.
                    using (pageSetupDialog = new PageSetupDialog())
                    {
                        //Initialize the printer settings with the current chart data's print document.
                        InitializePageSetupDialog();

                        if (openChartsManager != null)
                        {
                            if (openChartsManager.currentChartView != null)
                            {
                                pageSetupDialog.Document = openChartsManager.currentChartView.printDocument;
                            }
                        }

                        //Set the margins for the current thread chart.
                        SetMargins();

                        //Show the PageSetupDialog
                        dgrPageSetupResult = pageSetupDialog.ShowDialog(mdiParent);
                    }

                    //If the user clicked OK, then update the page settings with the new settings.
                    if (dgrPageSetupResult == DialogResult.OK)
                    {
                        if (currentModule != null)
                        {
                            if (currentModule.systemPreference != null)
                            {
                                bool applyChanges = false;
                                // Margins and orientation are compared as strings, and the
                                // preferences are saved only when one of them actually changed.
                                if (currentModule.systemPreference.Margins != System.Convert.ToString(pageSetupDialog.PageSettings.Margins))
                                {
                                    applyChanges = true;
                                    // The margins are stored as their string form, such as
                                    // "[Margins Left=100 Right=100 Top=100 Bottom=100]", which
                                    // SetMargins parses again.
                                    currentModule.systemPreference.Margins = System.Convert.ToString(pageSetupDialog.PageSettings.Margins);
                                }
                                if (currentModule.systemPreference.Landscape.ToString() != System.Convert.ToString(pageSetupDialog.PageSettings.Landscape))
                                {
                                    applyChanges = true;
                                    currentModule.systemPreference.Landscape = System.Convert.ToBoolean(pageSetupDialog.PageSettings.Landscape);
                                }

                                if (applyChanges == true)
                                {
                                    //Save the changes to the system preferences.
                                    currentModule.systemPreference.Save();
                                }
                            }
                        }
                    }
                    moduleEnableMenuItems();

                }
                catch (Exception ex)
                {
                    // A failure here is only logged; the user sees no message, and the menu state
                    // is not refreshed.
                    errorLogger.LogError(MODULENAME, "menuItemFilePageSetup_Click(object sender, System.EventArgs e)", ex.Message, ex.StackTrace, ex);
                }
            }
        }
        #endregion

        #region METHOD -- menuItemFilePrintPreview_Click(object sender, System.EventArgs e)
        /// <summary>
        /// Click event for the File > Print Preview menu item.
        /// </summary>
        /// <param name="sender">A reference to the object that called this method.</param>
        /// <param name="e">The EventArgs sent by the object that called this method.</param>
        public override void menuItemFilePrintPreview_Click(System.Object sender, System.EventArgs e)
        {
            //Deselect all highlighted rows.
            mdiParentRefresh();

            if (isMenuItemAvailable(menuItemFilePrintPreview))
            {
                if (openChartsManager != null)
                {
                    if (openChartsManager.currentChartView != null)
                    {
                        //Create and show the PrintPreviewDialog and dispose it when done.
                        using (printPreviewDialog = new PrintPreviewDialog())
                        {
                            //Initialize the printer settings with the Print Document.
                            SetPrinterSettings();

                            //Change the document to the current chart's print document.
                            printPreviewDialog.Document = openChartsManager.currentChartView.printDocument;

                            //Set the margins for the current thread chart.
                            SetMargins();

                            DialogResult dgrPageSetupResult = PrintFunctions.ShowPreview(printPreviewDialog);
                        }
                    }
                }
                moduleEnableMenuItems();

            }
        }
        #endregion

        #region METHOD -- menuItemFilePrint_Click(object sender, System.EventArgs e)
        /// <summary>
        /// Click event for the File > Print menu item.
        /// </summary>
        /// <param name="sender">A reference to the object that called this method.</param>
        /// <param name="e">The EventArgs sent by the object that called this method.</param>
        public override void menuItemFilePrint_Click(System.Object sender, System.EventArgs e)
        {
            //Deselect all highlighted rows.
            mdiParentRefresh();

            if (isMenuItemAvailable(menuItemFilePrint))
            {
                DialogResult dgrPrintDialogResult;

                using (printDialog = new PrintDialog())
                {
                    InitializePrintDialog();

                    if (printDialog != null)
                    {
                        if (openChartsManager != null)
                        {
                            if (openChartsManager.currentChartView != null)
                            {
                                if (openChartsManager.currentChartView.printDocument != null)
                                {
                                    printDialog.Document = openChartsManager.currentChartView.printDocument;
                                    // The print range starts at page 1 to page 1 each time the
                                    // dialog opens.
                                    printDialog.PrinterSettings.FromPage = 1;
                                    printDialog.PrinterSettings.ToPage = 1;

                                    //Set the margins for the current thread chart.
                                    SetMargins();

                                    dgrPrintDialogResult = printDialog.ShowDialog();

                                    if (dgrPrintDialogResult == DialogResult.OK)
                                    {
                                        // The chart's dialogs and settings are refreshed only
                                        // after the user confirms, and just before printing.
                                        SetPrinterSettings();
                                        PrintFunctions.Print(openChartsManager.currentChartView.printDocument);
                                    }
                                }
                            }
                        }
                    }
                }
                moduleEnableMenuItems();
            }
        }
        #endregion

        #region METHOD -- menuItemFilePreferences_Click(object sender, System.EventArgs e)
        /// <summary>
        /// Click event for the File > Preferences menu item.
        /// </summary>
        /// <param name="sender">A reference to the object that called this method.</param>
        /// <param name="e">The EventArgs sent by the object that called this method.</param>
        public override void menuItemFilePreferences_Click(System.Object sender, System.EventArgs e)
        {
            //Deselect all highlighted rows.
            mdiParentRefresh();

            if (isMenuItemAvailable(menuItemFilePreferences))
            {
                // A non-null field means Preferences is already open; it is brought forward
                // instead of opening a second copy.
                if (preferencesForm == null)
                {
                    //pass variable into form from module
                    if (currentModule != null)
                    {
                    
                        //Create the Preferences Form
                        preferencesForm = new PreferencesForm(base.SelectedTabName, mdiParent, currentModule.currentModuleID, currentModule);
                        // The form reports which groups of settings changed through its
                        // applyChanges flags, and only those parts of the display are refreshed.
                        DialogResult dgrPreferencesResult = preferencesForm.ShowDialog();

                        //If the user clicked OK, then update the display of the module based on the new preferences.
                        if (dgrPreferencesResult == DialogResult.OK)
                        {
                            //Update tables with new available brands
                            if (preferencesForm.applyChanges_AvailableBrands)
                            {
                                if (openChartsManager != null)
                                {
                                    bool wasReset = openChartsManager.ResetBrandComboBoxes();
                                }
                            }

                            //Update Table fonts.
                            if (preferencesForm.applyChanges_Fonts)
                            {
                                if (openChartsManager != null)
                                {
                                    foreach (IChartView chartView in openChartsManager.openedCharts)
                                    {
                                        if (chartView != null)
                                        {
                                            if (chartView.currentDatagridView != null)
                                            {
                                                // The grid reloads its font preferences before it
                                                // repaints.
                                                chartView.currentDatagridView.InitializePreferences();

                                                ((Control)chartView.currentDatagridView).Refresh();
                                            }
                                        }
                                    }

                                    if (openChartsManager.availableThreadsPanelView != null)
                                    {
                                        if (((IPanelView)openChartsManager.availableThreadsPanelView).currentDatagridView != null)
                                        {
                                            ((Control)((IPanelView)openChartsManager.availableThreadsPanelView).currentDatagridView).Refresh();
                                        }
                                    }
                                }
                            }

                            //Update the autosave interval after returning from the Preferences form.
                            if (preferencesForm.applyChanges_File)
                            {
                                if (currentModule != null)
                                {
                                    if (currentModule.systemPreference != null)
                                    {
                                        if (openChartsManager != null)
                                        {
                                            if (openChartsManager.currentModule != null)
                                            {
                                                // The new auto save interval is copied from the
                                                // system preferences to the module that runs the
                                                // auto save.
                                                openChartsManager.currentModule.autoSaveMinutes = currentModule.systemPreference.AutoSaveMinutes;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    //Take the form out of memory
                    preferencesForm = null;
                }
                else
                {
                    preferencesForm.Focus();
                    preferencesForm.BringToFront();
                }

                moduleEnableMenuItems();
            }
        }
        #endregion

        #region METHOD -- menuItemFileMRUOpenFile_Click(object sender, System.EventArgs e)
        /// <summary>
        /// Click event for the File > (most recently used files) > file menu item.
        /// </summary>
        /// <param name="sender">A reference to the object that called this method.</param>
        /// <param name="e">The EventArgs sent by the object that called this method.</param>
        public override void menuItemFileMRUOpenFile_Click(System.Object sender, System.EventArgs e)
        {
            //Deselect all highlighted rows.
            mdiParentRefresh();

            //Get the name that was clicked on.  
            //Then search all the files in the database with this name.
            //Save the first one it finds for the open file dialog.
            MRUs mruDAO = new MRUs();
            // The MRU table is loaded fresh on every click, so the lookup always uses the stored
            // list.
            DataTable MRUTable = mruDAO.Load();
            MenuItem mruMenuItem = null;

            //Get the long filename of the file they clicked on.
            if (sender is MenuItem)
            {
                mruMenuItem = (MenuItem)sender;
            }

            //Get the shorter title filename
            string _fileName = "";
            int _chartTypeID = 0;

            if (mruMenuItem != null)
            {
                string menuName = mruMenuItem.Text;

                foreach (System.Data.DataRow row in MRUTable.Rows)
                {
                    // The clicked item is matched by its displayed text. If two files share a menu
                    // name, the first matching row wins.
                    if (row[mruDAO.FIELD_MRUMENUNAME].ToString() == menuName)
                    {
                        _fileName = row[mruDAO.FIELD_MRUFILENAME].ToString();
                        // The stored chart type decides which kind of chart is opened. The value
                        // must be numeric, or the conversion throws.
                        _chartTypeID = System.Convert.ToInt32(row[mruDAO.FIELD_MRUCHARTTYPEID].ToString());
                        break;
                    }
                }
            }

            // A menu name with no matching row opens nothing.
            if (_fileName != "")
            {

                if (openChartsManager != null)
                {
                    openChartsManager.OpenChart(_chartTypeID, _fileName, defaultWindowLocation, defaultWindowSize, defaultWindowState);
                }
            }

            mruDAO = null;

            moduleEnableMenuItems();
        }
        #endregion

        #region METHOD -- menuItemFileExit_Click(object sender, System.EventArgs e)
        /// <summary>
        /// Click event for the File > Exit menu item.
        /// </summary>
        /// <param name="sender">A reference to the object that called this method.</param>
        /// <param name="e">The EventArgs sent by the object that called this method.</param>
        public override void menuItemFileExit_Click(System.Object sender, System.EventArgs e)
        {
            //Deselect all highlighted rows.
            mdiParentRefresh();

            if (isMenuItemAvailable(menuItemFileExit))
            {
                if (currentModule != null)
                {
                    if (currentModule.mdiParent != null)
                    {
                        currentModule.mdiParent.Close();
                    }
                }

                moduleEnableMenuItems();
            }
        }
        #endregion

        #region METHOD -- EnableMenuItems(bool enableFileSave, bool enableFileSaveAs, bool enableFilePageSetup, (...remainder of args))
        /// <summary>
        /// Dynamically enable or disable this menu's items.
        /// </summary>
        /// <param name="enableFileClose">Indicates whether File > Close should be enabled.</param>
        /// <param name="enableFileSave">Indicates whether File > Save should be enabled.</param>
        /// <param name="enableFileSaveAll">Indicates whether File > Save All should be enabled.</param>
        /// <param name="enableFileSaveAs">Indicates whether File > Save As should be enabled.</param>
        /// <param name="enableFilePrintPreview">Indicates whether File > Print Preview should be enabled.</param>
        /// <param name="enableFilePrint">Indicates whether File > Print should be enabled.</param>
        /// <param name="enableFileInformation">Indicates whether File > Information should be enabled.</param>
        /// <param name="enableFileImport">Indicates whether File > Import should be enabled.</param>
        /// <param name="enableFileExport">Indicates whether File > Export should be enabled.</param>
        public override void EnableMenuItems(bool enableFileClose, bool enableFileSave, bool enableFileSaveAll, bool enableFileSaveAs, bool enableFilePrintPreview, bool enableFilePrint, bool enableFileInformation, bool enableFileImport, bool enableFileExport)
        {
            //Set the default values.
            bool enablePageSetup = true;
            bool enablePreferences = true;

            if (currentModule != null)
            {
                //Import and Export menu items are only available in this module when we are
                //in the working mode, the one the trial runs in.

                if (currentModule.currentMode != easyModule.Mode.Trial)
                {
                    // Import and Export are turned off outside the working mode, whatever the caller
                    // passed in.
                    enableFileImport = false;
                    enableFileExport = false;
                }
            }

            //Page Setup, Print Preview and Print menu items are never available for the
            //Available Threads tab..
            if (openChartsManager.currentChartView != null)
            {
                if (openChartsManager.currentChartView.currentChartType == IChartView.ChartTypes.AvailableThreads)
                {
                    enablePageSetup = false;
                    enableFilePrint = false;
                    enableFilePrintPreview = false;
                }
            }

            if (moduleHandler != null)
            {
                //Enable the menu items
                moduleHandler.EnableMenuItem(menuItemFileNew, true);
                // New and Open are always enabled, since they need no open chart.
                moduleHandler.EnableMenuItem(menuItemFileOpen, true);
                moduleHandler.EnableMenuItem(menuItemFileClose, enableFileClose);
                moduleHandler.EnableMenuItem(menuItemFileSave, enableFileSave);
                moduleHandler.EnableMenuItem(menuItemFileSaveAll, enableFileSaveAll);
                moduleHandler.EnableMenuItem(menuItemFileSaveAs, enableFileSaveAs);
                moduleHandler.EnableMenuItem(menuItemFilePageSetup, enablePageSetup);
                moduleHandler.EnableMenuItem(menuItemFilePrintPreview, enableFilePrintPreview);
                moduleHandler.EnableMenuItem(menuItemFilePrint, enableFilePrint);
                moduleHandler.EnableMenuItem(menuItemFileImport, enableFileImport);
                moduleHandler.EnableMenuItem(menuItemFileExport, enableFileExport);
                moduleHandler.EnableMenuItem(menuItemFilePreferences, enablePreferences);

                //Enable the tool bar buttons
                moduleHandler.EnableToolbarButton(toolBarButtonFileNew, true);
                moduleHandler.EnableToolbarButton(toolBarButtonFileOpen, true);
                moduleHandler.EnableToolbarButton(toolBarButtonFileClose, enableFileClose);
                moduleHandler.EnableToolbarButton(toolBarButtonFileSave, enableFileSave);
                moduleHandler.EnableToolbarButton(toolBarButtonFilePrintPreview, enableFilePrintPreview);
                moduleHandler.EnableToolbarButton(toolBarButtonFilePrint, enableFilePrint);
            }
        }
        #endregion

        #region METHOD -- InitializeMRUMenuItems()
        /// <summary>
        /// Populate the MRU List with the most recently used thread chart files.
        /// </summary>
        public override void InitializeMRUMenuItems()
        {
            //Load the most recently used thread chart files and populate the MRU list with them.
            MRUs mruDAO = new MRUs();
            DataTable mruTable = mruDAO.Load();

            int MRUnumber = 1;

            //Populate the MRU list from the list of most recent files.
            for (int i = mruTable.Rows.Count - 1; i >= 0; i--)
            {
                if (MRUnumber > maxMRUMenuItems)
                {
                    break;
                }

                DataRow dr = mruTable.Rows[i];
                // Rows whose number is 0 are not shown.
                if (System.Convert.ToInt32(dr[mruDAO.FIELD_MRUNUMBER].ToString()) != 0)
                {
                    // Menu names already on the menu are skipped, so a name is shown at most once
                    // and does not count toward the limit.
                    if (FindMRUMenuItem(dr[mruDAO.FIELD_MRUMENUNAME].ToString()) == null)
                    {
                        AddMRUMenuItem(dr[mruDAO.FIELD_MRUFILENAME].ToString(), dr[mruDAO.FIELD_MRUMENUNAME].ToString(), System.Convert.ToInt32(dr[mruDAO.FIELD_MRUCHARTTYPEID].ToString()));
                        MRUnumber = MRUnumber + 1;
                    }
                }
            }

            mruDAO = null;
        }
        #endregion

        #region METHOD -- AddToMRU(string newFileName, int chartTypeID)
        /// <summary>
        /// Add an entry to the MRU List.
        /// </summary>
        /// <param name="newFileName">The full file name of a thread chart to add to the MRU List.</param>
        /// <param name="chartTypeID">The ChartTyp ID of the thread chart.</param>
        public override void AddToMRU(string newFileName, int chartTypeID)
        {
            MRUs mruDAO = new MRUs();
            // The lookup passes the file name to FindMRU, whose parameter is a menu name.
            DataRow mruRow = FindMRU(newFileName.Trim());

            if (mruRow == null)
            {
                // A new entry is saved to storage right away.
                bool wasAdded = mruDAO.Add(chartTypeID, GetMRUMenuName(newFileName), newFileName);

                //Save it.
                mruDAO.Save(mruDAO.currentDataTable);
            }
            else
            {
                mruRow[mruDAO.FIELD_MRUFILENAME] = newFileName;
                mruRow[mruDAO.FIELD_MRUMENUNAME] = GetMRUMenuName(newFileName);
                // An existing entry moves to the newest position by taking the highest number plus
                // one. This change is made only to the row in memory; no Save call follows.
                mruRow[mruDAO.FIELD_MRUNUMBER] = GetNextMRUNumber();
                mruRow[mruDAO.FIELD_MRUCHARTTYPEID] = chartTypeID;
            }

            mruDAO = null;
        }
        #endregion

        #region METHOD -- AddMRUMenuItem(string mruFileName)
        /// <summary>
        /// Add a file name to the MRU list and create a corresponding menu item on the File menu.
        /// </summary>
        /// <param name="mruFileName">The full file name of a thread chart.</param>
        public override void AddMRUMenuItem(string mruFileName)
        {
            MRUs mruDAO = new MRUs();
            DataRow mruRow = FindMRU(mruFileName.Trim());

            //Make sure the MRU has been successfully added to the database.
            if (mruRow != null)
            {
                // mruDAO.Add is called before the menu item is added, and the overload below calls
                // AddToMRU as well.
                bool wasAdded = mruDAO.Add(System.Convert.ToInt32(mruRow[mruDAO.FIELD_MRUCHARTTYPEID].ToString()), mruRow[mruDAO.FIELD_MRUMENUNAME].ToString(), mruFileName);

                AddMRUMenuItem(mruFileName, mruRow[mruDAO.FIELD_MRUMENUNAME].ToString(), System.Convert.ToInt32(mruRow[mruDAO.FIELD_MRUCHARTTYPEID].ToString()));
            }
            mruDAO = null;
        }
        #endregion

        #region METHOD -- AddMRUMenuItem(string mruFileName, string mruMenuName, int mruChartTypeID)
        /// <summary>
        /// Add a file name to the MRU list and create a corresponding menu item on the File menu.
        /// </summary>
        /// <param name="mruFileName">The full file name of a thread chart.</param>
        /// <param name="mruMenuName">The short file name of a thread chart represented in the MRU menu item.</param>
        /// <param name="mruChartTypeID">The ChartType ID of the thread chart.</param>
        public override void AddMRUMenuItem(string mruFileName, string mruMenuName, int mruChartTypeID)
        {
            //Remove the menu name if it exists.
            if (MRUExists(mruMenuName))
            {
                // An entry with the same menu name is removed first, so the file moves to the top
                // instead of showing twice.
                RemoveMRUMenuItem(mruMenuName);
            }

            //Remove the last MRU menuitem if we've reached the maximum.
            int numberOfMRUItems = getNumberOfMRUItems();
            // When the menu is full, the last MRU item on the menu is dropped before the new one
            // is added.
            if (numberOfMRUItems >= maxMRUMenuItems)
            {
                RemoveMRUMenuItem(this.getLastMRUMenuName());
            }

            //Add this MRU Menu item to the File Menu -- Above the Separator5 menu.
            MenuItem mruMenuItem = CreateMRUMenuItem(mruMenuName);
            int menuItemIndex = 0;

            if (menuItemFileSeparator5 != null)
            {
                // The new item goes just below Separator5, so the most recent file is always the
                // first one in the list.
                menuItemIndex = menuItemFileSeparator5.Index + 1;

                //This must mean that the Separator5 was inserted at the very beginning of the menu.
                //We need to push it down again.
                if (menuItemIndex <= 0)
                {
                    if (parentMenuItem != null)
                    {
                        if (parentMenuItem.MenuItems != null)
                        {
                            //Get the current location of the Preferences menu item.
                            menuItemIndex = parentMenuItem.MenuItems.Count - 2;

                            //Set the MergeOrder to the end of the list.
                            if (menuItemIndex <= 0)
                            {
                                //Oops -- we are at the beginning and should be at the end.
                                //This shouldn't happen.
                                if (parentMenuItem.MenuItems.Count == 0)
                                {
                                    menuItemIndex = 0;
                                }
                                else
                                {
                                    menuItemIndex = parentMenuItem.MenuItems.Count - 1;
                                }
                            }
                        }
                    }
                }
            }
            if (parentMenuItem != null)
            {
                if (parentMenuItem.MenuItems != null)
                {
                    parentMenuItem.MenuItems.Add(menuItemIndex, mruMenuItem);
                }
            }

            if (menuItemFileSeparator5 != null)
            {
                // The separator is shown once there is at least one MRU item.
                menuItemFileSeparator5.Visible = true;
            }

            // Storing the entry happens after the menu item is inserted; SetMRUMenuItems then
            // trims the stored list back to the maximum.
            AddToMRU(mruFileName, mruChartTypeID);          //Add the mruFileName to the MRUs data table.
            SetMRUMenuItems();                              //Remove the oldest MRU menu items beyond the maximum.
        }
        #endregion

        #region METHOD -- CreateMRUMenuItem(string mrumenuname)
        /// <summary>
        /// Create a new MRU MenuItem (that goes on the File Menu) by transferring the values of 
        /// another menu item.
        /// </summary>
        /// <param name="mrumenuname">The menu name.</param>
        /// <returns>A MenuItem</returns>
        public override MenuItem CreateMRUMenuItem(string mrumenuname)
        {
            MenuItem newMenuItem = new MenuItem();

            int itemIndex;
            // Without Separator5 the item is returned bare: no text, no Click handler and no tag,
            // so it does not count as an MRU item.
            if (menuItemFileSeparator5 != null)
            {
                itemIndex = menuItemFileSeparator5.Index;
                if (itemIndex <= 0)
                {
                    // The same fallback as in AddMRUMenuItem: a separator at the top means
                    // counting from the end of the menu.
                    itemIndex = parentMenuItem.MenuItems.Count - 2;
                }

                newMenuItem.Index = itemIndex + 1;
                newMenuItem.Shortcut = Shortcut.None;
                newMenuItem.Text = mrumenuname;
                newMenuItem.Click += new System.EventHandler(this.menuItemFileMRUOpenFile_Click);
                // The item is owner drawn so that the menu image class can paint it.
                newMenuItem.OwnerDraw = true;

                //Mark this menu item with a Tag so that we can tell what it is later.
                newMenuItem.Tag = "mruMenuItem";
                newMenuItem.MergeOrder = itemIndex + 1;

                //Attach the image to the menu item.
                if (_moduleMenuImages != null)
                {
                    _moduleMenuImages.SetMenuImage(newMenuItem, null);
                }
            }

            return newMenuItem;
        }
        #endregion

        #region METHOD -- RemoveFromMRU(string mruMenuName)
        /// <summary>
        /// Remove an MRU entry from the MRU List.
        /// </summary>
        /// <param name="mruMenuName">The MRU Menu Name of an MRU.</param>
        public override void RemoveFromMRU(string mruMenuName)
        {
            MRUs mruDAO = new MRUs();
            DataRow mruRow = FindMRU(mruMenuName.Trim());

            if (mruRow != null)
            {
                //Remove the mru item
                bool wasRemoved = mruDAO.Remove(System.Convert.ToInt32(mruRow[mruDAO.FIELD_MRUNUMBER]));

                //Save it.
                mruDAO.Save(mruDAO.currentDataTable);
            }

            mruDAO = null;
        }
        #endregion

        #region METHOD -- RemoveMRUMenuItem(string mruMenuName)
        /// <summary>
        /// Remove the Menu Item for an MRU from the File menu.
        /// </summary>
        /// <param name="mruMenuName">The MRU Menu Name of an MRU.</param>
        public override void RemoveMRUMenuItem(string mruMenuName)
        {
            MRUs mruDAO = new MRUs();
            DataRow mruRow = FindMRU(mruMenuName.Trim());

            if (mruRow != null)
            {
                //Get the MenuItem
                MenuItem mruMenuItem = this.FindMRUMenuItem(mruRow[mruDAO.FIELD_MRUMENUNAME].ToString().Trim());

                if (mruMenuItem != null)
                {
                    if (parentMenuItem != null)
                    {
                        if (parentMenuItem.MenuItems != null)
                        {
                            // The menu item and the stored row are both removed, so the menu and
                            // storage stay in step.
                            parentMenuItem.MenuItems.Remove(mruMenuItem);
                        }
                    }
                }

                //Remove the record from the database.
                RemoveFromMRU(mruMenuName);
            }

            mruDAO = null;
        }
        #endregion

        #region METHOD -- FindMRU(string mruMenuName)
        /// <summary>
        /// Find an MRU entry within the MRUs DataTable.
        /// We don't save recently used files to the registry anymore.
        /// </summary>
        /// <param name="mruMenuName">The unique ID of an MRU.</param>
        /// <returns>A DataRow</returns>
        public DataRow FindMRU(string mruMenuName)
        {
            MRUs mruDAO = new MRUs();
            // A new DAO is created for each lookup, so the row comes from the DAO's current data.
            DataRow mruRow = mruDAO.Find(mruMenuName);
            mruDAO = null;

            return mruRow;
        }
        #endregion

        #region METHOD -- FindMRUMenuItem(string mruMenuName)
        /// <summary>
        /// Find an MRU menu item on the File menu.
        /// </summary>
        /// <param name="mruMenuName">The MRU Menu Name of an MRU.</param>
        /// <returns>A MenuItem object.</returns>
        public override MenuItem FindMRUMenuItem(string mruMenuName)
        {
            MenuItem mruMenuItem = null;

            if (parentMenuItem != null)
            {
                if (parentMenuItem.MenuItems != null)
                {
                    for (int i = 0; i < parentMenuItem.MenuItems.Count; i++)
                    {
                        // The match is on exact, case-sensitive text after the name is trimmed.
                        if (parentMenuItem.MenuItems[i].Text == mruMenuName.Trim())
                        {
                            mruMenuItem = parentMenuItem.MenuItems[i];
                            break;
                        }
                    }
                }
            }

            return mruMenuItem;
        }
        #endregion

        #region METHOD -- MRUExists(string mruMenuName)
        /// <summary>
        /// Determines whether a MRU exists or not based on the MRU Menu Name.
        /// We don't save recently used files to the registry anymore.
        /// </summary>
        /// <param name="mruMenuName">The Menu Name of the MRU entry.</param>
        /// <returns>True if the entry exists, otherwise False.</returns>
        public override bool MRUExists(string mruMenuName)
        {
            bool mruFilenameExists = false;

            MRUs mruDAO = new MRUs();
            // Each check goes through storage, not the menu, so a stored entry counts as existing
            // even if its menu item was removed.
            DataRow mruRow = FindMRU(mruMenuName.Trim());

            if (mruRow != null)
            {
                mruFilenameExists = true;
            }

            return mruFilenameExists;
        }
        #endregion

        #region METHOD -- GetNextMRUNumber()
        /// <summary>
        /// Get the next number to save in the MRU's "Number" field.  This number should
        /// be the largest of the Numbers read by the DAO.
        /// </summary>
        /// <returns>A number.</returns>
        public override int GetNextMRUNumber()
        {
            int nextNumber = 0;

            MRUs mruDAO = new MRUs();
            DataTable MRUTable = mruDAO.Load();

            foreach (System.Data.DataRow row in MRUTable.Rows)
            {
                // The numbers only grow. For example, rows numbered 3, 7 and 5 give 8, so the most
                // recent file always has the largest number. An empty table gives 1.
                nextNumber = Math.Max(nextNumber, System.Convert.ToInt32(row[mruDAO.FIELD_MRUNUMBER].ToString()));
            }

            mruDAO = null;
            MRUTable = null;

            return nextNumber + 1;
        }
        #endregion

        #region METHOD -- getLowestMRUNumber()
        /// <summary>
        /// Get the smallest number saved in the MRU's "Number" field (the oldest MRU).
        /// </summary>
        /// <returns>A number.</returns>
        private int getLowestMRUNumber()
        {
            // 999 is the starting value, so an empty table returns 999, and numbers above 999 are
            // never reported as the lowest.
            int lowestNumber = 999;

            MRUs mruDAO = new MRUs();
            DataTable MRUTable = mruDAO.Load();

            foreach (System.Data.DataRow row in MRUTable.Rows)
            {
                lowestNumber = Math.Min(lowestNumber, System.Convert.ToInt32(row[mruDAO.FIELD_MRUNUMBER].ToString()));
            }

            mruDAO = null;
            MRUTable = null;

            return lowestNumber;
        }
        #endregion

        #region METHOD -- GetMRUMenuName(string mruFileName)
        /// <summary>
        /// Get the shortened name that is shown for a file in the MRU menu.
        /// </summary>
        /// <param name="mruFileName">The full file name of a thread chart.</param>
        /// <returns>The MRU Menu Name.</returns>
        public override string GetMRUMenuName(string mruFileName)
        {
            string newMenuName = "";

            try
            {
                // For an empty path the result is the empty string.
                if (mruFileName != "")
                {
                    //Start with the beginning of the path.
                    if (mruFileName.Length > 3)
                    {
                        newMenuName = mruFileName.Substring(0, 3) + "...";
                    }

                    // Paths shorter than 20 characters replace the prefix and are shown in full.
                    if (mruFileName.Length < 20)
                    {
                        //Short names are shown as they are.
                        newMenuName = mruFileName;
                    }
                    else
                    {
                        int lastSlashIndex = mruFileName.LastIndexOf("\\");

                        // When the file name alone is over 20 characters from the last slash, only
                        // the drive prefix and the file name are shown.
                        if (mruFileName.Length - lastSlashIndex > 20)
                        {
                            if (lastSlashIndex != -1)
                            {
                                newMenuName += mruFileName.Substring(lastSlashIndex);
                            }
                            else
                            {
                                newMenuName = mruFileName;
                            }
                        }
                        else
                        {
                            //Include the parent folder as well.
                            if (lastSlashIndex != -1)
                            {
                                // The search starts just before the last slash, to find the slash
                                // in front of the parent folder.
                                int previousSlashIndex = mruFileName.LastIndexOf("\\", lastSlashIndex - 1);

                                if (previousSlashIndex != -1)
                                {
                                    newMenuName += mruFileName.Substring(previousSlashIndex);
                                }
                            }
                        }
                    }

                    //The module's own data files get friendly names.
                    if (currentModule != null)
                    {
                        if (currentModule.moduleConfig_Module != null)
                        {
                            if (mruFileName.IndexOf(currentModule.moduleConfig_Module.File_Inventory) != -1)
                            {
                                newMenuName = "My Inventory";
                            }
                            else if (mruFileName.IndexOf(currentModule.moduleConfig_Module.File_Favorites) != -1)
                            {
                                newMenuName = "My Favorites";
                            }
                            else if (mruFileName.IndexOf(currentModule.moduleConfig_Module.File_UserManufacturersData) != -1)
                            {
                                newMenuName = "System Manufacturers";
                            }
                            else if (mruFileName.IndexOf(currentModule.moduleConfig_Module.File_UserBrandsData) != -1)
                            {
                                newMenuName = "System Thread Brands";
                            }
                            else if (mruFileName.IndexOf(currentModule.moduleConfig_Module.File_UserThreadSetThreadsData) != -1)
                            {
                                newMenuName = "System Thread Set Threads";
                            }
                            else if (mruFileName.IndexOf(currentModule.moduleConfig_Module.File_UserThreadsData) != -1)
                            {
                                newMenuName = "System Threads";
                            }
                            else if (mruFileName.IndexOf(currentModule.moduleConfig_Module.File_UserThreadSetsData) != -1)
                            {
                                newMenuName = "System Thread Sets";
                            }
                            else if (mruFileName.IndexOf(currentModule.moduleConfig_Module.File_UserCategoriesData) != -1)
                            {
                                newMenuName = "System Categories";
                            }
                            else if (mruFileName.IndexOf(currentModule.moduleConfig_Module.File_UserCategoryItemsData) != -1)
                            {
                                newMenuName = "System Category Items";
                            }
                        }
                    }
                }

                return newMenuName;
            }
            catch (Exception ex)
            {
                string details = "mruFileName = " + mruFileName + Environment.NewLine;
                details = details + "newMenuName = " + newMenuName + Environment.NewLine;
                errorLogger.LogError(MODULENAME, "GetMRUMenuName()", ex.Message + Environment.NewLine + details, ex.StackTrace, ex);
                // On any error the empty string is returned, and it is then used as the menu name.
                return "";
            }
        }
        #endregion

        #region METHOD -- SetMRUMenuItems()
        /// <summary>
        /// Remove the oldest MRU Menu Items on the file menu beyond the maximum.
        /// </summary>
        public override void SetMRUMenuItems()
        {
            //Keeps the most recently used charts in the dropdown menu (removes the oldest one).
            MRUs mruDAO = new MRUs();
            DataTable MRUTable = mruDAO.Load();

            // Trimming starts only when more than maxMRUMenuItems rows are stored, and removes the
            // rows that carry the lowest (oldest) number.
            if (MRUTable.Rows.Count > maxMRUMenuItems)
            {
                int nextNumber = getLowestMRUNumber();
                for (int i = MRUTable.Rows.Count - 1; i >= 0; i--)
                {
                    if (System.Convert.ToInt32(MRUTable.Rows[i][mruDAO.FIELD_MRUNUMBER].ToString()) == nextNumber)
                    {
                        // The stored file name is passed here as the menu name to look up.
                        this.RemoveMRUMenuItem(MRUTable.Rows[i][mruDAO.FIELD_MRUFILENAME].ToString());
                    }

                    // MRUTable was loaded once before the loop, so its row count does not change
                    // when entries are removed.
                    if (MRUTable.Rows.Count <= maxMRUMenuItems)
                    {
                        break;
                    }
                }
            }

            mruDAO = null;
            MRUTable = null;
        }
        #endregion

        #region METHOD -- getNumberOfMRUItems()
        /// <summary>
        /// Get the number of MRU Menu Items
        /// </summary>
        /// <returns>An integer.</returns>
        private int getNumberOfMRUItems()
        {
            int numberOfMRUItems = 0;

            MenuItem menuItem;
            if (parentMenuItem != null)
            {
                // MRU items are recognised only by their "mruMenuItem" tag; other items on the
                // File menu are not counted.
                foreach (object item in parentMenuItem.MenuItems)
                {
                    if (item != null)
                    {
                        menuItem = (MenuItem)item;
                        if (menuItem != null)
                        {
                            if (menuItem.Tag != null)
                            {
                                if (menuItem.Tag.ToString() == "mruMenuItem")
                                {
                                    numberOfMRUItems++;
                                }
                            }
                        }
                    }
                }
            }
            return numberOfMRUItems;
        }
        #endregion

        #region METHOD -- getFirstMRUMenuName()
        /// <summary>
        /// Get the MRU Menu Name of the first (top most recently used) MRU.
        /// </summary>
        /// <returns>A string.</returns>
        private string getFirstMRUMenuName()
        {
            string firstMRUMenuName = "";

            MenuItem menuItem;
            if (parentMenuItem != null)
            {
                // The first tagged item is the most recent, because new items are always inserted
                // at the top of the list.
                foreach (object item in parentMenuItem.MenuItems)
                {
                    if (item != null)
                    {
                        menuItem = (MenuItem)item;
                        if (menuItem != null)
                        {
                            if (menuItem.Tag != null)
                            {
                                if (menuItem.Tag.ToString() == "mruMenuItem")
                                {
                                    firstMRUMenuName = menuItem.Text;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return firstMRUMenuName;
        }
        #endregion

        #region METHOD -- getLastMRUMenuName()
        /// <summary>
        /// Get the MRU Menu Name of the last (oldest) MRU.
        /// </summary>
        /// <returns>A string.</returns>
        private string getLastMRUMenuName()
        {
            string lastMRUMenuName = "";

            MenuItem menuItem;
            if (parentMenuItem != null)
            {
                // The loop runs to the end, so the last tagged item found, which is the oldest, is
                // returned.
                foreach (object item in parentMenuItem.MenuItems)
                {
                    if (item != null)
                    {
                        menuItem = (MenuItem)item;
                        if (menuItem != null)
                        {
                            if (menuItem.Tag != null)
                            {
                                if (menuItem.Tag.ToString() == "mruMenuItem")
                                {
                                    lastMRUMenuName = menuItem.Text;
                                }
                            }
                        }
                    }
                }
            }
            return lastMRUMenuName;
        }
        #endregion

        #region METHOD -- SetPrinterSettings()
        /// <summary>
        /// Set the options for the print preview and print dialogs, and associate
        /// them with the current thread chart's printDocument.
        /// </summary>
        public override void SetPrinterSettings()
        {
            //Create reference to the current chart view.
            if (openChartsManager != null)
            {
                if (openChartsManager.currentChartView != null)
                {
                    // Each dialog or settings object is created only if it is missing, and is then
                    // shared with the current chart for its printing.
                    if (pageSetupDialog == null)
                    {
                        InitializePageSetupDialog();
                    }
                    openChartsManager.currentChartView.pageSetupDialog = pageSetupDialog;

                    if (printPreviewDialog == null)
                    {
                        InitializePrintPreviewDialog();
                    }
                    openChartsManager.currentChartView.printPreviewDialog = printPreviewDialog;

                    if (printDialog == null)
                    {
                        InitializePrintDialog();
                    }
                    openChartsManager.currentChartView.printDialog = printDialog;

                    if (printerSettings == null)
                    {
                        InitializePrinterSettings();
                    }
                    openChartsManager.currentChartView.printerSettings = printerSettings;
                    // The page itself takes the page setup's orientation and margins (the stored ones), which the layout reads.
                    openChartsManager.currentChartView.printDocument.DefaultPageSettings = pageSetupDialog.PageSettings;
                }
            }

        }
        #endregion

        #region METHOD -- InitializePageSetupDialog()
        /// <summary>
        /// Initialize the options for the PageSetupDialog.
        /// </summary>
        public override void InitializePageSetupDialog()
        {
            bool tempLandscape;

            //Don't create a new PageSetupDialog in this method.  Reinitialize the variable
            //if it already exists.
            if (pageSetupDialog == null)
            {
                // An existing dialog is reused, but its page and printer settings are always
                // replaced with new ones.
                pageSetupDialog = new PageSetupDialog();
            }

            pageSetupDialog.PageSettings = new PageSettings();
            pageSetupDialog.PrinterSettings = new PrinterSettings();
            pageSetupDialog.ShowNetwork = false;
            pageSetupDialog.AllowMargins = true;
            pageSetupDialog.AllowOrientation = true;
            pageSetupDialog.AllowPaper = true;
            pageSetupDialog.AllowPrinter = true;

            //Get the Margins for the PageSetupDialog from the system preferences.
            SetMargins();

            //Setup the default page orientation to the last [remembered] position (Landscape or Portrait)
            pageSetupDialog.PageSettings.Landscape = false;

            if (currentModule != null)
            {
                if (currentModule.systemPreference != null)
                {
                    tempLandscape = currentModule.systemPreference.Landscape;
                    pageSetupDialog.PageSettings.Landscape = System.Convert.ToBoolean(tempLandscape);
                }
            }

        }
        #endregion

        #region METHOD -- InitializePrinterSettings()
        /// <summary>
        /// Initialize the options for the PageSetupDialog.
        /// </summary>
        public override void InitializePrinterSettings()
        {
            //Don't create a new PageSetupDialog in this method.  Reinitialize the variable
            //if it already exists.
            if (pageSetupDialog == null)
            {
                // An existing dialog keeps its page and printer settings, and the printerSettings
                // field takes the dialog's.
                pageSetupDialog = new PageSetupDialog();
                pageSetupDialog.PageSettings = new PageSettings();
                pageSetupDialog.PrinterSettings = new PrinterSettings();
            }
            pageSetupDialog.ShowNetwork = false;
            pageSetupDialog.AllowMargins = true;
            pageSetupDialog.AllowOrientation = true;
            pageSetupDialog.AllowPaper = true;
            pageSetupDialog.AllowPrinter = true;

            //Get the Margins for the PageSetupDialog from the system preferences.
            SetMargins();

            //Setup the default page orientation to the last [remembered] position (Landscape or Portrait)
            if (currentModule != null)
            {
                if (currentModule.systemPreference != null)
                {
                    pageSetupDialog.PageSettings.Landscape = currentModule.systemPreference.Landscape;
                }
            }
            printerSettings = pageSetupDialog.PrinterSettings;

        }
        #endregion       

        #region METHOD -- SetMargins()
        /// <summary>
        /// Get the Margins for the PageSetupDialog from the system preferences.
        /// </summary>
        public override void SetMargins()
        {
            //Split the Margin values.
            string delimiter = " ";
            char[] charDelimiter = delimiter.ToCharArray();

            if (pageSetupDialog == null)
            {
                InitializePageSetupDialog();
            }

            if (currentModule != null)
            {
                if (currentModule.systemPreference != null)
                {
                    string tempMargins = currentModule.systemPreference.Margins;
                    // The saved string must split on spaces into at least five parts, "[Margins",
                    // "Left=..", "Right=..", "Top=..", "Bottom=..]", or the indexing throws.
                    string[] margins = tempMargins.Split(charDelimiter);

                    //The saved margins look like: [Margins Left=0 Right=0 Top=0 Bottom=1]

                    int left = System.Convert.ToInt32(margins[1].Replace("Left=", "").Trim());
                    int right = System.Convert.ToInt32(margins[2].Replace("Right=", "").Trim());
                    int top = System.Convert.ToInt32(margins[3].Replace("Top=", "").Trim());
                    int bottom = System.Convert.ToInt32(margins[4].Replace("Bottom=", "").Replace("]", "").Trim());

                    Margins m = new Margins(left, right, top, bottom);

                    if (pageSetupDialog != null)
                    {
                        pageSetupDialog.PageSettings.Margins = m;
                    }

                    m = null;
                }
            }
        }
        #endregion

        #region METHOD -- saveChart(IChartView chart)
        /// <summary>
        /// Save the given chart.
        /// </summary>
        private void saveChart(IChartView chart)
        {
            if (chart != null)
            {
                chart.SaveChart();
            }
        }
        #endregion

        #region METHOD -- GetTempFileName()
        /// <summary>
        /// Get a random file name for a thread chart in the temporary directory.
        /// </summary>
        public override string GetTempFileName()
        {
            Random rand = tempFileRandom;
            // The number is between 0 and 9,999,999. No check is made for an existing file with
            // the same name.
            int tempNumber = rand.Next(10000000);
            rand = null;

            string extension = getThreadChartExtension();

            return tempDirectory + "\\" + tempNumber.ToString() + extension;
        }
        #endregion

        #region METHOD -- getFileName(string filePath)
        /// <summary>
        /// Get the file name (without the directory) to suggest for a chart.
        /// </summary>
        private string getFileName(string filePath)
        {
            string fileName = "";

            // Charts that are new or in the temp directory are suggested the chart title plus the
            // extension, for example "Roses" becomes "Roses.tch" when the configured extension is
            // "tch".
            if (filePath.StartsWith(tempDirectory) || filePath == "")
            {
                string extension = getThreadChartExtension();

                if (openChartsManager != null)
                {
                    if (openChartsManager.currentChartView != null)
                    {
                        if (openChartsManager.currentChartView.currentInfoPanelView != null)
                        {
                            fileName = openChartsManager.currentChartView.currentInfoPanelView.labelChartTitle.Text + extension;
                        }
                    }
                }
            }
            else
            {
                // Forward slashes are tried first, then backslashes. A path with neither gives an
                // empty name.
                int slashIndex = filePath.LastIndexOf("/");

                if (slashIndex >= 0)
                {
                    fileName = filePath.Substring(slashIndex + 1);
                }
                else
                {
                    slashIndex = filePath.LastIndexOf("\\");

                    if (slashIndex >= 0)
                    {
                        fileName = filePath.Substring(slashIndex + 1);
                    }
                }
            }

            return fileName;
        }
        #endregion

        #region METHOD -- getThreadChartExtension()
        /// <summary>
        /// Get the thread charts extension.
        /// </summary>
        /// <returns>A string containing the thread chart file extension.</returns>
        private string getThreadChartExtension()
        {
            string extension = "";

            Config_Module_easyThreads config = new Config_Module_easyThreads();
            bool configWasOpened = config.Load();
            // The extension comes from the module config on every call, with a leading dot added.
            extension = "." + config.Extension_ThreadCharts;
            config = null;

            return extension;
        }
        #endregion

        #region METHOD -- registerOCXs()
        /// <summary>
        /// This method will register any OCX's that are needed by the application and that are in the application folder.
        /// </summary>
        private void registerOCXs()
        {
            string ocxName = "";

            // Each file is registered in its own try block, so one failure is logged and shown
            // without stopping the others.
            try
            {
                ocxName = "AxData7EmbThumbnailOCXLib.dll";
                registerOCX(ocxName);

            }
            catch (Exception ex)
            {
                //There was a problem registering the ocx.
                string msgLines = ex.Message;
                string msgStackTrace = ex.StackTrace;
                string message = "There was a problem registering " + ocxName + ".\n\n" + "ERROR:  " + ex.Message + "\n" + "STACKTRACE: " + ex.StackTrace;
                errorLogger.LogError(MODULENAME, "registerOCXs()", ex.Message, ex.StackTrace, ex);
                msgBox(message);
            }

            try
            {
                ocxName = "AxInterop.Data7EmbThumbnailOCXLib.dll";
                registerOCX(ocxName);
            }
            catch (Exception ex)
            {
                //There was a problem registering the ocx.
                string msgLines = ex.Message;
                string msgStackTrace = ex.StackTrace;
                string message = "There was a problem registering " + ocxName + ".\n\n" + "ERROR:  " + ex.Message + "\n" + "STACKTRACE: " + ex.StackTrace;
                errorLogger.LogError(MODULENAME, "registerOCXs()", ex.Message, ex.StackTrace, ex);
                msgBox(message);
            }

            try
            {
                ocxName = "D7Thumbnail.ocx";
                registerOCX(ocxName);
            }
            catch (Exception ex)
            {
                //There was a problem registering the ocx.
                string msgLines = ex.Message;
                string msgStackTrace = ex.StackTrace;
                string message = "There was a problem registering " + ocxName + ".\n\n" + "ERROR:  " + ex.Message + "\n" + "STACKTRACE: " + ex.StackTrace;
                errorLogger.LogError(MODULENAME, "registerOCXs()", ex.Message, ex.StackTrace, ex);
                msgBox(message);
            }

            try
            {
                ocxName = "D7DiscIO.dll";
                registerOCX(ocxName);
            }
            catch (Exception ex)
            {
                //There was a problem registering the ocx.
                string msgLines = ex.Message;
                string msgStackTrace = ex.StackTrace;
                string message = "There was a problem registering " + ocxName + ".\n\n" + "ERROR:  " + ex.Message + "\n" + "STACKTRACE: " + ex.StackTrace;
                errorLogger.LogError(MODULENAME, "registerOCXs()", ex.Message, ex.StackTrace, ex);
                msgBox(message);
            }

            try
            {
                ocxName = "Data7EmbThumbnailOCXLib.dll";
                registerOCX(ocxName);
            }
            catch (Exception ex)
            {
                //There was a problem registering the ocx.
                string msgLines = ex.Message;
                string msgStackTrace = ex.StackTrace;
                string message = "There was a problem registering " + ocxName + ".\n\n" + "ERROR:  " + ex.Message + "\n" + "STACKTRACE: " + ex.StackTrace;
                errorLogger.LogError(MODULENAME, "registerOCXs()", ex.Message, ex.StackTrace, ex);
                msgBox(message);
            }

            try
            {
                ocxName = "Interop.D7DiscIO.dll";
                registerOCX(ocxName);
            }
            catch (Exception ex)
            {
                //There was a problem registering the ocx.
                string msgLines = ex.Message;
                string msgStackTrace = ex.StackTrace;
                string message = "There was a problem registering " + ocxName + ".\n\n" + "ERROR:  " + ex.Message + "\n" + "STACKTRACE: " + ex.StackTrace;
                errorLogger.LogError(MODULENAME, "registerOCXs()", ex.Message, ex.StackTrace, ex);
                msgBox(message);
            }

            try
            {
                ocxName = "Interop.Data7EmbThumbnailOCXLib.dll";
                registerOCX(ocxName);
            }
            catch (Exception ex)
            {
                //There was a problem registering the ocx.
                string msgLines = ex.Message;
                string msgStackTrace = ex.StackTrace;
                string message = "There was a problem registering " + ocxName + ".\n\n" + "ERROR:  " + ex.Message + "\n" + "STACKTRACE: " + ex.StackTrace;
                errorLogger.LogError(MODULENAME, "registerOCXs()", ex.Message, ex.StackTrace, ex);
                msgBox(message);
            }
        }
        #endregion

        #region METHOD -- registerOCX(string fileName)
        /// <summary>
        /// Run the regsvr32.exe file to register an OCX.
        /// </summary>
        private void registerOCX(string fileName)
        {
            //Register an OCX that is shipped with the application.
            string regSvr32 = @"C:\WINDOWS\System32\regsvr32.exe";

            System.Diagnostics.Process p = new System.Diagnostics.Process();
            p.StartInfo.FileName = regSvr32;
            // /s runs regsvr32 silently. The path is quoted so that an application folder with
            // spaces still works.
            p.StartInfo.Arguments = "/s \"" + AppDomain.CurrentDomain.BaseDirectory + fileName + "\"";
            p.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
            // The "runas" verb asks Windows for elevation, which may show a consent prompt.
            p.StartInfo.Verb = "runas";
            p.Start();
            // Waits so that registration is finished before the caller tries again. The exit code
            // is not checked, so the info log is written even when registration fails.
            p.WaitForExit();

            errorLogger.LogInfo(MODULENAME, "registerOCX()", "Successfully registered " + fileName, "");
        }
        #endregion

        #region METHOD -- msgBox(string message)
        /// <summary>
        /// Display an information message box with an OK button.
        /// </summary>
        /// <param name="message">The information to display.</param>
        private void msgBox(string message)
        {
            CommonFormFunctions cff = new CommonFormFunctions();
            cff.MsgBox(mdiParent, message, "", MessageBoxButtons.OK);
            cff = null;
        }
        #endregion

        #region METHOD -- mdiParentRefresh()
        /// <summary>
        /// Refresh the mdiParent (when menu items are being clicked and sometimes 
        /// the highlighted has to be erased).
        /// </summary>
        private void mdiParentRefresh()
        {
            if (openChartsManager != null)
            {
                if (openChartsManager.currentChartView != null)
                {
                    if (openChartsManager.currentChartView.mdiParent != null)
                    {
                        // Repainting the main form clears any highlighted rows before the menu
                        // command runs.
                        openChartsManager.currentChartView.mdiParent.Refresh();
                    }
                }
            }
        }
        #endregion

        #region METHOD -- moduleEnableMenuItems()
        /// <summary>
        /// Ask the current module to enable or disable its menu items.
        /// </summary>
        private void moduleEnableMenuItems()
        {
            if (openChartsManager != null)
            {
                if (openChartsManager.currentModule != null)
                {
                    // Each handler ends here so that the module recomputes which items are enabled
                    // after the command.
                    openChartsManager.currentModule.EnableMenuItems();
                }
            }
        }
        #endregion

        #region METHOD -- isMenuItemAvailable(MenuItem menuItem)
        /// <summary>
        /// Determine if the MenuItem should still be active.  This prevents
        /// the user from entering a new chart for a module that is no longer
        /// selected (due to a slow registered event handler).
        /// </summary>
        /// <param name="menuItem"></param>
        /// <returns>True if the MenuItem is available, otherwise False.</returns>
        private bool isMenuItemAvailable(MenuItem menuItem)
        {
            bool isMenuAvailable = false;

            if (menuItem != null)
            {
                if (menuItem.Enabled && menuItem.Visible)
                {
                    if (mdiParent != null)
                    {
                        // The main form's Tag holds the ID of the module that is active. The menu
                        // counts as available only while it matches this module's ID. A Tag that
                        // is not a number makes the conversion throw.
                        if (mdiParent.Tag != null)
                        {
                            if (!string.IsNullOrEmpty(mdiParent.Tag.ToString()))
                            {
                                if (System.Convert.ToInt32(mdiParent.Tag.ToString()) == easyThreadsModuleID)
                                {
                                    isMenuAvailable = true;
                                }
                            }
                        }
                    }
                }
            }

            return isMenuAvailable;
        }
        #endregion
    }
}
