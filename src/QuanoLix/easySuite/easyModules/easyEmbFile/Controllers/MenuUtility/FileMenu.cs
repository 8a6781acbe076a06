using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Data;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.MenuUtility.MenuImageLib;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.ImportWizard;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.ExportWizard;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.PanelView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.OpenChartsController;
using MRUs = QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO.MRUs;
using PreferencesForm = QuanoLix.easySuite.easyModules.easyWebsites.Views.PreferencesView.PreferencesForm;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.MenuUtility
{
    #region Class FileMenu
    /// <summary>
    /// The File menu of the easyEmbFile module: it takes over the items of the suite's File menu
    /// (New, Close, Save, Save All, Import, Export, Page Setup, Print Preview, Print, Exit) and the
    /// recently used charts listed under them.
    /// </summary>
    public class FileMenu : QuanoLix.easySuite.easyModules.Controllers.MenuUtility.IFileMenu
    {
        private const string MODULENAME = "FileMenu.cs";
        public ErrorLogger errorLogger = new ErrorLogger();

        #region Public data fields
        public MenuImage _moduleMenuImages = null;
        /// <summary>
        /// Finds, enables and sizes the items. It is built from currentModule, so it is made after
        /// that field is set.
        /// </summary>
        public MenuUtility_Handler moduleHandler = null;
        public easyModule currentModule = null;
        public OpenChartsManager openChartsManager = null;
        public AvailableDesignsPanelView availableDesignsPanelView = null;
        public ImportWizardForm importWizard = null;
        public ExportWizardForm exportWizard = null;
        #endregion //Public data fields

        #region (Constructors)
        /// <summary>
        /// Constructs the File menu of the module.
        /// </summary>
        public FileMenu(MenuItem parentmenuitem, ToolBar parenttoolbar, Form mdiparent, SuiteStatusBar suitestatusbar, AvailableDesignsPanelView availabledesignspanelview, OpenChartsManager openchartsmanager, easyModule currentmodule)
        {
            // All fields are assigned before the Initialize calls, because SetDefaultWindowSettings
            // and InitializeHandler both read currentModule.
            this.parentMenuItem = parentmenuitem;
            this.parentToolBar = parenttoolbar;
            this.mdiParent = mdiparent;
            this.suiteStatusBar = suitestatusbar;
            this.availableDesignsPanelView = availabledesignspanelview;
            this.openChartsManager = openchartsmanager;
            this.currentModule = currentmodule;
            this.SetDefaultWindowSettings();
            this.InitializeHandler();
            this.methodsPreviouslyAppended = false;
        }//End constructor
        #endregion //Constructors

        #region (InitializeComponent)
        /// <summary>
        /// Finds the items of the suite's File menu and toolbar that this menu takes over.
        /// </summary>
        public override void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            if (this.moduleHandler != null)
            {
                this.menuItemFileNew = this.moduleHandler.FindMenuItem(this.parentMenuItem, "&New");
                this.menuItemFileOpen = this.moduleHandler.FindMenuItem(this.parentMenuItem, "&Open");
                this.menuItemFileClose = this.moduleHandler.FindMenuItem(this.parentMenuItem, "&Close");
                this.menuItemFileSeparator1 = this.moduleHandler.FindMenuItem(this.parentMenuItem, "-");
                this.menuItemFileSave = this.moduleHandler.FindMenuItem(this.parentMenuItem, "&Save");
                this.menuItemFileSaveAll = this.moduleHandler.FindMenuItem(this.parentMenuItem, "Save All");
                this.menuItemFileSaveAs = this.moduleHandler.FindMenuItem(this.parentMenuItem, "Save &As...");
                if (this.parentMenuItem != null && this.menuItemFileSeparator1 != null)
                {
                    this.menuItemFileSeparator2 = this.moduleHandler.FindNextMenuItem(this.menuItemFileSeparator1.Index + 1, this.parentMenuItem, "-");
                }
                this.menuItemFileImport = this.moduleHandler.FindMenuItem(this.parentMenuItem, "&Import...");
                this.menuItemFileExport = this.moduleHandler.FindMenuItem(this.parentMenuItem, "&Export...");
                if (this.parentMenuItem != null && this.menuItemFileSeparator2 != null)
                {
                    this.menuItemFileSeparator3 = this.moduleHandler.FindNextMenuItem(this.menuItemFileSeparator2.Index + 1, this.parentMenuItem, "-");
                }
                this.menuItemFilePageSetup = this.moduleHandler.FindMenuItem(this.parentMenuItem, "Page Set&up...");
                this.menuItemFilePrintPreview = this.moduleHandler.FindMenuItem(this.parentMenuItem, "Print Preview");
                this.menuItemFilePrint = this.moduleHandler.FindMenuItem(this.parentMenuItem, "&Print");
                this.menuItemFilePreferences = this.moduleHandler.FindMenuItem(this.parentMenuItem, "Preferences...");
                if (this.menuItemFilePreferences != null)
                {
                    // The recently used charts are listed under the separator that follows
                    // Preferences.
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
        }//End InitializeComponent
        #endregion //InitializeComponent

        #region (InitializeHandler)
        /// <summary>
        /// Instantiates the menu handler of the module.
        /// </summary>
        public override void InitializeHandler()
        {
            this.moduleHandler = new MenuUtility_Handler(this.mdiParent, this.suiteStatusBar, this.currentModule);
        }//End InitializeHandler
        #endregion //InitializeHandler

        #region (SetDefaultWindowSettings)
        /// <summary>
        /// The place, size and state a new chart opens in, from the module's preferences.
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
        }//End SetDefaultWindowSettings
        #endregion //SetDefaultWindowSettings

        #region (Create methods)
        /// <summary>
        /// Finds the items, sets their merge order, lists the recently used charts and wires the
        /// clicks. This menu adds no top-level items of its own.
        /// </summary>
        public override void CreateMenuItems()
        {
            this.InitializeComponent();
            this.SetMergeOrder();
            this.menuItems = new MenuItem[0];

            // The recently used charts go under the fifth separator, so they are added after
            // InitializeComponent has found it.
            this.InitializeMRUMenuItems();

            this.extendMenuItems();
            this.SetClickEvents();
        }//End CreateMenuItems

        /// <summary>
        /// Adds no buttons of its own; the suite's File toolbar buttons are dispatched through
        /// toolBar_ButtonClick.
        /// </summary>
        public override void CreateToolBarButtons()
        {
            this.toolBarButtons = new ToolBarButton[0];

            if (this.moduleHandler != null)
            {
                this.moduleHandler.SetToolBarSize(0, 0, this.parentToolBar);
            }

            if (this.parentToolBar != null && !this.methodsPreviouslyAppended)
            {
                this.parentToolBar.ButtonClick += new ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
            }
        }//End CreateToolBarButtons

        public override void CreateContextMenuItems()
        {
            this.contextMenuItems = new MenuItem[0];
        }//End CreateContextMenuItems
        #endregion //Create methods

        #region (SetMergeOrder)
        public override void SetMergeOrder()
        {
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
        }//End SetMergeOrder
        #endregion //SetMergeOrder

        #region (SetClickEvents)
        /// <summary>
        /// Wires the clicks once: a module opened again keeps the handlers it attached the first
        /// time, so a click never runs twice.
        /// </summary>
        public override void SetClickEvents()
        {
            if (!this.methodsPreviouslyAppended)
            {
                if (this.menuItemFileNew != null)
                    this.menuItemFileNew.Click += new EventHandler(this.menuItemFileNew_Click);
                if (this.menuItemFileClose != null)
                    this.menuItemFileClose.Click += new EventHandler(this.menuItemFileClose_Click);
                if (this.menuItemFileSave != null)
                    this.menuItemFileSave.Click += new EventHandler(this.menuItemFileSave_Click);
                if (this.menuItemFileSaveAll != null)
                    this.menuItemFileSaveAll.Click += new EventHandler(this.menuItemFileSaveAll_Click);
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
                if (this.menuItemFilePreferences != null)
                    this.menuItemFilePreferences.Click += new EventHandler(this.menuItemFilePreferences_Click);
                if (this.menuItemFileExit != null)
                    this.menuItemFileExit.Click += new EventHandler(this.menuItemFileExit_Click);
            }
        }//End SetClickEvents
        #endregion //SetClickEvents

        #region (Event handlers)
        /// <summary>
        /// File -> New opens an empty embroidery design chart.
        /// </summary>
        public override void menuItemFileNew_Click(object sender, System.EventArgs e)
        {
            this.mdiParentRefresh();
            // The module manager calls this directly at start-up, before the module's ID is on
            // the parent's Tag; only the enabled state is checked then.
            if (this.isMenuItemAvailable(this.menuItemFileNew, sender is MenuItem || sender is ToolBar))
            {
                int chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.EmbroideryDesignChart.ToString());

                if (this.openChartsManager != null)
                {
                    // Record ID 0 opens a design that is not stored yet.
                    this.openChartsManager.OpenChart(chartTypeID, 0, this.defaultWindowLocation, this.defaultWindowSize, this.defaultWindowState);
                }

                this.moduleEnableMenuItems();
            }
        }//End menuItemFileNew_Click

        /// <summary>
        /// File -> Close keeps the closed chart's window as the place of the next new chart.
        /// </summary>
        public override void menuItemFileClose_Click(object sender, System.EventArgs e)
        {
            this.mdiParentRefresh();
            if (this.isMenuItemAvailable(this.menuItemFileClose))
            {
                if (this.openChartsManager != null)
                {
                    if (this.openChartsManager.currentChart != null)
                    {
                        this.defaultWindowLocation = this.openChartsManager.currentChart.Location.ToString();
                        this.defaultWindowSize = this.openChartsManager.currentChart.Size.ToString();
                        this.defaultWindowState = this.openChartsManager.currentChart.WindowState.ToString();
                        this.openChartsManager.currentChart.Close();
                    }
                }

                this.moduleEnableMenuItems();
            }
        }//End menuItemFileClose_Click

        /// <summary>
        /// File -> Save saves the current chart; a design is saved only when its required fields
        /// are filled in. A chart saved for the first time goes on the recent list.
        /// </summary>
        public override void menuItemFileSave_Click(object sender, System.EventArgs e)
        {
            this.mdiParentRefresh();
            if (this.isMenuItemAvailable(this.menuItemFileSave))
            {
                if (this.openChartsManager != null && this.openChartsManager.currentChart != null)
                {
                    IChartView chart = this.openChartsManager.currentChart;

                    if (this.canSave(chart))
                    {
                        bool isNewRecord = false;

                        if (this.moduleHandler != null)
                        {
                            this.moduleHandler.setCursor(Cursors.WaitCursor, "Saving Chart...");
                        }

                        // An ID of 0 marks a record that was never stored.
                        if (chart.currentForm != null && chart.currentForm.currentID == 0)
                        {
                            isNewRecord = true;
                        }
                        if (chart.currentGrid != null && chart.currentGrid.CurrentID == 0)
                        {
                            isNewRecord = true;
                        }

                        this.saveChart(chart);

                        if (isNewRecord && this.currentModule != null)
                        {
                            this.currentModule.addMRUMenuItem(chart.currentFilePath, this.openChartsManager.GetChartTypeID(chart));
                        }

                        if (this.moduleHandler != null)
                        {
                            this.moduleHandler.setCursor(Cursors.Default, "");
                        }
                    }
                }

                this.moduleEnableMenuItems();
            }
        }//End menuItemFileSave_Click

        /// <summary>
        /// File -> Save All saves every open chart with unsaved changes, then makes the chart that
        /// was current current again. The module manager calls it for the auto save.
        /// </summary>
        public override void menuItemFileSaveAll_Click(object sender, System.EventArgs e)
        {
            this.mdiParentRefresh();
            if (this.isAutoSaving || this.isMenuItemAvailable(this.menuItemFileSaveAll))
            {
                if (this.openChartsManager != null)
                {
                    int currentChartIndex = 0;

                    if (this.mdiParent != null)
                    {
                        this.mdiParent.Cursor = Cursors.WaitCursor;
                    }
                    if (this.suiteStatusBar != null && !this.isAutoSaving)
                    {
                        this.suiteStatusBar.UpdateCurrentProcessPanel("Saving All ...");
                    }

                    if (this.openChartsManager.currentChart != null)
                    {
                        currentChartIndex = this.openChartsManager.currentChart.currentChartIndex;
                    }

                    if (this.openChartsManager.openedCharts != null)
                    {
                        for (int i = 0; i < this.openChartsManager.openedCharts.Length; i++)
                        {
                            IChartView chart = this.openChartsManager.openedCharts[i];
                            if (chart != null && !chart.IsDisposed)
                            {
                                if (chart.isSaveNeeded() && this.canSave(chart))
                                {
                                    this.saveChart(chart);
                                }
                            }
                        }
                    }

                    if (this.openChartsManager.currentChart != null)
                    {
                        this.openChartsManager.SetCurrentChart(currentChartIndex);
                    }

                    if (this.mdiParent != null)
                    {
                        this.mdiParent.Cursor = Cursors.Default;
                    }
                    if (this.suiteStatusBar != null && !this.isAutoSaving)
                    {
                        this.suiteStatusBar.UpdateCurrentProcessPanel("");
                    }
                }

                this.moduleEnableMenuItems();
            }
        }//End menuItemFileSaveAll_Click

        /// <summary>
        /// File -> Import runs the import wizard, then rebuilds the available designs panel.
        /// </summary>
        public override void menuItemFileImport_Click(object sender, System.EventArgs e)
        {
            this.mdiParentRefresh();
            if (this.isMenuItemAvailable(this.menuItemFileImport))
            {
                int moduleID = 0;
                if (this.currentModule != null)
                {
                    moduleID = this.currentModule.currentModuleID;
                }

                using (this.importWizard = new ImportWizardForm(moduleID, this.mdiParent, this.currentModule))
                {
                    this.importWizard.ShowDialog();

                    if (this.currentModule != null)
                    {
                        this.currentModule.UpdateAvailablePanel();
                    }
                }
                this.importWizard = null;

                this.moduleEnableMenuItems();
            }
        }//End menuItemFileImport_Click

        /// <summary>
        /// File -> Export runs the export wizard on the nodes of the available designs tree.
        /// </summary>
        public override void menuItemFileExport_Click(object sender, System.EventArgs e)
        {
            this.mdiParentRefresh();
            if (this.isMenuItemAvailable(this.menuItemFileExport))
            {
                int moduleID = 0;
                if (this.currentModule != null)
                {
                    moduleID = this.currentModule.currentModuleID;
                }

                if (this.availableDesignsPanelView != null && this.availableDesignsPanelView.currentTreeViewView != null)
                {
                    using (this.exportWizard = new ExportWizardForm(this.availableDesignsPanelView.currentTreeViewView.Nodes, moduleID, this.mdiParent, this.currentModule))
                    {
                        this.exportWizard.ShowDialog(this.mdiParent);
                    }
                    this.exportWizard = null;
                }

                this.moduleEnableMenuItems();
            }
        }//End menuItemFileExport_Click

        /// <summary>
        /// File -> Page Setup; changed margins or orientation are kept in the system preferences.
        /// </summary>
        public override void menuItemFilePageSetup_Click(object sender, System.EventArgs e)
        {
            this.mdiParentRefresh();
            if (this.isMenuItemAvailable(this.menuItemFilePageSetup))
            {
                using (this.pageSetupDialog = new PageSetupDialog())
                {
                    this.InitializePageSetupDialog();

                    if (this.openChartsManager != null && this.openChartsManager.currentChart != null)
                    {
                        this.pageSetupDialog.Document = this.openChartsManager.currentChart.printDocument;
                    }

                    this.SetMargins();
                    DialogResult result = this.pageSetupDialog.ShowDialog();
                    if (result == DialogResult.OK && this.pageSetupDialog.PageSettings != null)
                    {
                        if (this.currentModule != null && this.currentModule.systemPreference != null)
                        {
                            bool needSavePrefs = false;

                            if (this.currentModule.systemPreference.Margins != Convert.ToString(this.pageSetupDialog.PageSettings.Margins))
                            {
                                needSavePrefs = true;
                                this.currentModule.systemPreference.Margins = Convert.ToString(this.pageSetupDialog.PageSettings.Margins);
                            }
                            if (this.currentModule.systemPreference.Landscape != this.pageSetupDialog.PageSettings.Landscape)
                            {
                                needSavePrefs = true;
                                this.currentModule.systemPreference.Landscape = this.pageSetupDialog.PageSettings.Landscape;
                            }

                            if (needSavePrefs)
                            {
                                this.currentModule.systemPreference.Save();
                            }
                        }
                    }
                }
                this.pageSetupDialog = null;

                this.moduleEnableMenuItems();
            }
        }//End menuItemFilePageSetup_Click

        /// <summary>
        /// File -> Print Preview shows the current chart's print document.
        /// </summary>
        public override void menuItemFilePrintPreview_Click(object sender, System.EventArgs e)
        {
            this.mdiParentRefresh();
            if (this.isMenuItemAvailable(this.menuItemFilePrintPreview))
            {
                if (this.openChartsManager != null && this.openChartsManager.currentChart != null)
                {
                    using (this.printPreviewDialog = new PrintPreviewDialog())
                    {
                        this.SetPrinterSettings();
                        this.printPreviewDialog.Document = this.openChartsManager.currentChart.printDocument;
                        this.SetMargins();
                        PrintFunctions.ShowPreview(this.printPreviewDialog);
                    }
                    this.printPreviewDialog = null;
                }

                this.moduleEnableMenuItems();
            }
        }//End menuItemFilePrintPreview_Click

        /// <summary>
        /// File -> Print prints the current chart's print document, page 1 by default.
        /// </summary>
        public override void menuItemFilePrint_Click(object sender, System.EventArgs e)
        {
            this.mdiParentRefresh();
            if (this.isMenuItemAvailable(this.menuItemFilePrint))
            {
                if (this.openChartsManager != null && this.openChartsManager.currentChart != null)
                {
                    this.InitializePrintDialog();
                    if (this.printDialog != null)
                    {
                        this.printDialog.Document = this.openChartsManager.currentChart.printDocument;
                        this.printDialog.PrinterSettings.FromPage = 1;
                        this.printDialog.PrinterSettings.ToPage = 1;
                        this.SetMargins();

                        if (this.printDialog.ShowDialog() == DialogResult.OK)
                        {
                            this.SetPrinterSettings();
                            PrintFunctions.Print(this.openChartsManager.currentChart.printDocument);
                        }
                        this.printDialog = null;
                    }
                }

                this.moduleEnableMenuItems();
            }
        }//End menuItemFilePrint_Click

        /// <summary>
        /// File -> Preferences: the suite's preferences dialog for this module; fonts, auto save
        /// and image sizes that were changed are put to use at once.
        /// </summary>
        public override void menuItemFilePreferences_Click(object sender, System.EventArgs e)
        {
            this.mdiParentRefresh();
            if (this.isMenuItemAvailable(this.menuItemFilePreferences) == true && this.currentModule != null)
            {
                using (PreferencesForm preferencesForm = new PreferencesForm(this.SelectedTabName, this.mdiParent, this.currentModule.currentModuleID, this.currentModule))
                {
                    if (preferencesForm.ShowDialog() == DialogResult.OK)
                    {
                        if (preferencesForm.applyChanges_Fonts == true && this.openChartsManager != null)
                        {
                            foreach (IChartView chart in this.openChartsManager.openedCharts)
                            {
                                if (chart != null && chart.currentLinksView != null)
                                {
                                    chart.currentLinksView.Refresh();
                                }
                            }
                        }

                        if (preferencesForm.applyChanges_File == true && this.currentModule.systemPreference != null)
                        {
                            this.currentModule.autoSaveMinutes = this.currentModule.systemPreference.AutoSaveMinutes;
                        }

                        if (preferencesForm.applyChanges_ImageSizes == true)
                        {
                            this.currentModule.UpdateAvailablePanel();
                        }
                    }
                }
            }
            this.moduleEnableMenuItems();
        }//End menuItemFilePreferences_Click

        /// <summary>
        /// A recently used chart: the clicked item's text is looked up in the stored list, and its
        /// chart is opened.
        /// </summary>
        public override void menuItemFileMRUOpenFile_Click(object sender, System.EventArgs e)
        {
            this.mdiParentRefresh();

            MenuItem menuItem = sender as MenuItem;
            if (menuItem != null)
            {
                MRUs mrus = new MRUs();
                DataTable mruDataTable = mrus.Load();
                string recordName = "";
                int recordType = 0;

                if (mruDataTable != null)
                {
                    foreach (DataRow aRow in mruDataTable.Rows)
                    {
                        if (aRow[mrus.FIELD_MRUMENUNAME].ToString() == menuItem.Text)
                        {
                            recordName = aRow[mrus.FIELD_MRUFILENAME].ToString();
                            recordType = Convert.ToInt32(aRow[mrus.FIELD_MRUCHARTTYPEID].ToString());
                            break;
                        }
                    }
                }

                if (recordType != 0 && this.openChartsManager != null)
                {
                    this.openChartsManager.OpenChart(recordType, recordName, this.defaultWindowLocation, this.defaultWindowSize, this.defaultWindowState);
                }
                mrus = null;
            }

            this.moduleEnableMenuItems();
        }//End menuItemFileMRUOpenFile_Click

        /// <summary>
        /// File -> Exit closes the suite's main window.
        /// </summary>
        public override void menuItemFileExit_Click(object sender, System.EventArgs e)
        {
            this.mdiParentRefresh();
            if (this.isMenuItemAvailable(this.menuItemFileExit))
            {
                if (this.currentModule != null && this.currentModule.mdiParent != null)
                {
                    this.currentModule.mdiParent.Close();
                }
            }
        }//End menuItemFileExit_Click
        #endregion //Event handlers

        #region (EnableMenuItems)
        /// <summary>
        /// Sets the File items from the module manager's values. New, Page Setup, Preferences and
        /// Exit are always on; Open and Save As have nothing to do in this module (its charts are records,
        /// not files) and stay off.
        /// </summary>
        public override void EnableMenuItems(bool enableFileClose, bool enableFileSave, bool enableFileSaveAll, bool enableFileSaveAs, bool enableFilePrintPreview, bool enableFilePrint, bool enableFileInformation, bool enableFileImport, bool enableFileExport)
        {
            if (this.moduleHandler != null)
            {
                this.moduleHandler.EnableMenuItem(this.menuItemFileNew, true);
                this.moduleHandler.EnableMenuItem(this.menuItemFileOpen, false);
                this.moduleHandler.EnableMenuItem(this.menuItemFileClose, enableFileClose);
                this.moduleHandler.EnableMenuItem(this.menuItemFileSave, enableFileSave);
                this.moduleHandler.EnableMenuItem(this.menuItemFileSaveAll, enableFileSaveAll);
                this.moduleHandler.EnableMenuItem(this.menuItemFileSaveAs, false);
                this.moduleHandler.EnableMenuItem(this.menuItemFilePageSetup, true);
                this.moduleHandler.EnableMenuItem(this.menuItemFilePrintPreview, enableFilePrintPreview);
                this.moduleHandler.EnableMenuItem(this.menuItemFilePrint, enableFilePrint);
                this.moduleHandler.EnableMenuItem(this.menuItemFileImport, enableFileImport);
                this.moduleHandler.EnableMenuItem(this.menuItemFileExport, enableFileExport);
                this.moduleHandler.EnableMenuItem(this.menuItemFilePreferences, true);
                this.moduleHandler.EnableMenuItem(this.menuItemFileExit, true);

                this.moduleHandler.EnableToolbarButton(this.toolBarButtonFileNew, true);
                this.moduleHandler.EnableToolbarButton(this.toolBarButtonFileOpen, false);
                this.moduleHandler.EnableToolbarButton(this.toolBarButtonFileClose, enableFileClose);
                this.moduleHandler.EnableToolbarButton(this.toolBarButtonFileSave, enableFileSave);
                this.moduleHandler.EnableToolbarButton(this.toolBarButtonFilePrintPreview, enableFilePrintPreview);
                this.moduleHandler.EnableToolbarButton(this.toolBarButtonFilePrint, enableFilePrint);
            }
        }//End EnableMenuItems
        #endregion //EnableMenuItems

        #region (MRU methods)
        /// <summary>
        /// Lists the stored recently used charts, newest first, at most maxMRUMenuItems of them.
        /// </summary>
        public override void InitializeMRUMenuItems()
        {
            MRUs mrus = new MRUs();
            DataTable mruDataTable = mrus.Load();

            if (mruDataTable != null)
            {
                int added = 0;
                for (int i = mruDataTable.Rows.Count - 1; i >= 0 && added < this.maxMRUMenuItems; i--)
                {
                    DataRow aRow = mruDataTable.Rows[i];
                    string menuName = aRow[mrus.FIELD_MRUMENUNAME].ToString();
                    if (menuName != "" && this.FindMRUMenuItem(menuName) == null)
                    {
                        this.insertMRUMenuItem(menuName);
                        added++;
                    }
                }
            }
            mrus = null;
        }//End InitializeMRUMenuItems

        /// <summary>
        /// Puts the chart on the stored recent list: a chart already listed becomes the newest
        /// entry, and the oldest entries beyond maxMRUMenuItems are dropped.
        /// </summary>
        public override void AddToMRU(string newFileName, int chartTypeID)
        {
            MRUs mrus = new MRUs();
            if (mrus.Load() == null)
            {
                return;
            }
            string menuName = this.GetMRUMenuName(newFileName);

            DataRow aRow = mrus.Find(menuName);
            if (aRow != null)
            {
                mrus.Remove(Convert.ToInt32(aRow[mrus.FIELD_MRUNUMBER].ToString()));
            }
            mrus.Add(chartTypeID, menuName, newFileName);

            // The oldest entries are the lowest numbers.
            DataRow[] rows = mrus.currentDataTable.Select("", mrus.FIELD_MRUNUMBER);
            for (int i = 0; i < rows.Length - this.maxMRUMenuItems; i++)
            {
                mrus.Remove(Convert.ToInt32(rows[i][mrus.FIELD_MRUNUMBER].ToString()));
            }

            mrus.Save(mrus.currentDataTable);
            mrus = null;
        }//End AddToMRU

        /// <summary>
        /// Puts the chart at the top of the recently used items on the File menu and in the
        /// stored list.
        /// </summary>
        public override void AddMRUMenuItem(string mruFileName, string mruMenuName, int mruChartTypeID)
        {
            if (mruMenuName == null || mruMenuName == "")
            {
                return;
            }

            MenuItem existingMenuItem = this.FindMRUMenuItem(mruMenuName);
            if (existingMenuItem != null && this.parentMenuItem != null)
            {
                this.parentMenuItem.MenuItems.Remove(existingMenuItem);
            }

            if (this.insertMRUMenuItem(mruMenuName))
            {
                this.AddToMRU(mruFileName, mruChartTypeID);
            }

            this.SetMRUMenuItems();
        }//End AddMRUMenuItem

        /// <summary>
        /// An item for the recent list, tagged so that it can be told apart from the File menu's
        /// own items.
        /// </summary>
        public override MenuItem CreateMRUMenuItem(string mrumenuname)
        {
            MenuItem retMenu = new MenuItem();
            retMenu.Text = mrumenuname;
            retMenu.Shortcut = System.Windows.Forms.Shortcut.None;
            retMenu.Tag = "mruMenuItem";
            retMenu.Click += new EventHandler(this.menuItemFileMRUOpenFile_Click);
            if (this.menuItemFileSeparator5 != null)
            {
                retMenu.MergeOrder = this.menuItemFileSeparator5.MergeOrder + 1;
            }
            if (this._moduleMenuImages != null)
            {
                this._moduleMenuImages.SetMenuImage(retMenu, null);
            }
            return retMenu;
        }//End CreateMRUMenuItem

        /// <summary>
        /// The recent item on the File menu with the given text.
        /// </summary>
        public override MenuItem FindMRUMenuItem(string mruMenuName)
        {
            MenuItem findMenuItem = null;
            if (this.parentMenuItem != null && mruMenuName != null)
            {
                foreach (MenuItem menuItem in this.parentMenuItem.MenuItems)
                {
                    if (menuItem.Tag != null && menuItem.Tag.ToString() == "mruMenuItem" && menuItem.Text == mruMenuName.Trim())
                    {
                        findMenuItem = menuItem;
                        break;
                    }
                }
            }
            return findMenuItem;
        }//End FindMRUMenuItem

        /// <summary>
        /// Drops the recent items beyond maxMRUMenuItems from the bottom of the File menu.
        /// </summary>
        public override void SetMRUMenuItems()
        {
            if (this.parentMenuItem == null)
            {
                return;
            }

            int count = 0;
            for (int i = 0; i < this.parentMenuItem.MenuItems.Count; i++)
            {
                MenuItem menuItem = this.parentMenuItem.MenuItems[i];
                if (menuItem.Tag != null && menuItem.Tag.ToString() == "mruMenuItem")
                {
                    count++;
                    if (count > this.maxMRUMenuItems)
                    {
                        this.parentMenuItem.MenuItems.RemoveAt(i);
                        i--;
                    }
                }
            }
        }//End SetMRUMenuItems

        /// <summary>
        /// The short name of a chart on the recent list: a long path keeps its drive and its last
        /// folder and file ("C:\...\Designs\Rose.pes"); the module's system data files get a fixed
        /// name.
        /// </summary>
        public override string GetMRUMenuName(string mruFileName)
        {
            string newMenuName = "";

            try
            {
                if (mruFileName != null && mruFileName != "")
                {
                    if (mruFileName.Length < 20)
                    {
                        newMenuName = mruFileName;
                    }
                    else
                    {
                        newMenuName = mruFileName.Substring(0, 3) + "...";
                        int dirSpot = mruFileName.LastIndexOf("\\");
                        if (dirSpot == -1)
                        {
                            newMenuName = mruFileName;
                        }
                        else if (mruFileName.Length - dirSpot > 20)
                        {
                            newMenuName = newMenuName + mruFileName.Substring(dirSpot);
                        }
                        else
                        {
                            int dirSpace = mruFileName.LastIndexOf("\\", dirSpot - 1);
                            if (dirSpace != -1)
                            {
                                newMenuName = newMenuName + mruFileName.Substring(dirSpace);
                            }
                        }
                    }

                    if (this.currentModule != null && this.currentModule.moduleConfig_Module != null)
                    {
                        string categoryItemsFile = this.currentModule.moduleConfig_Module.File_UserCategoryItemsData;
                        string ratingsFile = this.currentModule.moduleConfig_Module.File_UserRatingsData;
                        string keywordsFile = this.currentModule.moduleConfig_Module.File_UserKeywordsData;

                        if (!string.IsNullOrEmpty(categoryItemsFile) && mruFileName.IndexOf(categoryItemsFile) != -1)
                        {
                            newMenuName = "System Categories";
                        }
                        else if (!string.IsNullOrEmpty(ratingsFile) && mruFileName.IndexOf(ratingsFile) != -1)
                        {
                            newMenuName = "System Ratings";
                        }
                        else if (!string.IsNullOrEmpty(keywordsFile) && mruFileName.IndexOf(keywordsFile) != -1)
                        {
                            newMenuName = "System Keywords";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.errorLogger.LogError(MODULENAME, "GetMRUMenuName()", ex.Message + System.Environment.NewLine + "mruFileName = " + mruFileName, ex.StackTrace, ex);
                newMenuName = "";
            }

            return newMenuName;
        }//End GetMRUMenuName

        /// <summary>
        /// Inserts a recent item right under the fifth separator, so the newest is on top; without
        /// that separator there is no recent list.
        /// </summary>
        private bool insertMRUMenuItem(string mruMenuName)
        {
            bool inserted = false;

            if (this.parentMenuItem != null && this.menuItemFileSeparator5 != null)
            {
                MenuItem newMenu = this.CreateMRUMenuItem(mruMenuName);
                this.parentMenuItem.MenuItems.Add(this.menuItemFileSeparator5.Index + 1, newMenu);
                this.menuItemFileSeparator5.Visible = true;
                inserted = true;
            }

            return inserted;
        }//End insertMRUMenuItem
        #endregion //MRU methods

        #region (Printing)
        /// <summary>
        /// Hands the print dialogs and settings to the current chart, making those still missing.
        /// </summary>
        public override void SetPrinterSettings()
        {
            if (this.openChartsManager != null && this.openChartsManager.currentChart != null)
            {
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
        }//End SetPrinterSettings
        #endregion //Printing

        #region (Private methods)
        /// <summary>
        /// A design is saved only when its form's required fields are filled in; the other charts
        /// always.
        /// </summary>
        private bool canSave(IChartView chart)
        {
            bool canSave = true;

            if (chart.CurrentChartType == IChartView.ChartTypes.EmbroideryDesignChart)
            {
                canSave = false;
                if (chart.currentForm != null)
                {
                    canSave = chart.currentForm.ValidateRequiredFields();
                }
            }

            return canSave;
        }//End canSave

        private void saveChart(IChartView chart)
        {
            if (chart != null)
            {
                chart.SaveChart();
            }
        }//End saveChart

        /// <summary>
        /// Repaints the current chart's MDI parent before a dialog or a save.
        /// </summary>
        private void mdiParentRefresh()
        {
            if (this.openChartsManager != null && this.openChartsManager.currentChart != null)
            {
                if (this.openChartsManager.currentChart.mdiParent != null)
                {
                    this.openChartsManager.currentChart.mdiParent.Refresh();
                }
            }
        }//End mdiParentRefresh

        /// <summary>
        /// Lets the module set every item for its new state.
        /// </summary>
        private void moduleEnableMenuItems()
        {
            if (this.openChartsManager != null && this.openChartsManager.currentModule != null)
            {
                this.openChartsManager.currentModule.EnableMenuItems();
            }
        }//End moduleEnableMenuItems

        private bool isMenuItemAvailable(MenuItem menuItem)
        {
            return this.isMenuItemAvailable(menuItem, true);
        }

        /// <summary>
        /// An item acts only while it is enabled and visible and the suite's window shows this
        /// module (its Tag holds the module's ID); checkModule false skips the Tag test.
        /// </summary>
        private bool isMenuItemAvailable(MenuItem menuItem, bool checkModule)
        {
            bool isAvailable = false;

            if (menuItem != null && menuItem.Enabled && menuItem.Visible)
            {
                if (!checkModule)
                {
                    isAvailable = true;
                }
                else if (this.mdiParent != null && this.mdiParent.Tag != null && this.mdiParent.Tag.ToString() != "")
                {
                    if (Convert.ToInt32(this.mdiParent.Tag.ToString()) == this.easyEmbFileModuleID)
                    {
                        isAvailable = true;
                    }
                }
            }

            return isAvailable;
        }//End isMenuItemAvailable
        #endregion //Private methods
    }
    #endregion //Class FileMenu
}
