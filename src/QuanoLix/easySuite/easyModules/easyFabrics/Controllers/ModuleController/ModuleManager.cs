/*
 * Manages the fabrics module inside the suite's MDI window: it places the category tree panel,
 * owns the OpenChartsManager and restores the charts that were open last time. It sets every
 * menu's enabled state from the current chart and tree selection, saves window placement and the
 * list of open charts on close, and runs the auto save. It also keeps the tree, every open chart's
 * lists and grids, and the Fabrics table in step after edits. The shell builds it with the main
 * form, session and data tables. LoadOptionPanel has to run before LoadOpenChartsManager, because
 * the charts manager is handed the panel view as it stands at that moment. The menu utility fields
 * are read here but never assigned, and each use checks them for null.
 */
#region Imports
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.Resources;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.IOFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.Views.ThreadedSplashView;
using QuanoLix.easySuite.Views.ThreadedProgressView;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.Controllers.MenuUtility;
using QuanoLix.easySuite.easyModules.Controllers.UndoRedoManager;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.ModuleController;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.UndoRedoManager;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.MenuUtility;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.PanelView;
using QuanoLix.easySuite.easyModules.easyFabrics.ConfigDAO;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;
using Config_System = QuanoLix.easySuite.UpdateDAO.Config_System;
using Modules = QuanoLix.easySuite.UpdateDAO.Modules;
using Licenses = QuanoLix.easySuite.UpdateDAO.Licenses;
using QuanoLix.easySuite.Views.SAExpiredView;
#endregion

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.ModuleController
{
    public partial class ModuleManager
    {
        /// <summary>
        /// Passed to ErrorLogger.LogInfo as the source name when setDirectory logs a directory
        /// problem.
        /// </summary>
        private const string MODULENAME = "ModuleManager.cs";
        /// <summary>
        /// Used by setDirectory to record a missing or uncreatable directory, even when creating it
        /// succeeded.
        /// </summary>
        private ErrorLogger errorLogger = new ErrorLogger();

        // The parts that reach the suite's associations panel are in ModuleManager.Associations.cs,
        // which joins the build with the shell's top. Without it these calls do nothing.
        partial void checkAssociationsPanel();
        partial void enableAssociationsEditButtons();
        partial void updateAssociationsPanel(int moduleItemID);

        #region attributes
        /// <summary>
        /// Read here only by CheckServiceAgreement, which passes it to the Licenses data object.
        /// </summary>
        public Config_System config_System;
        public ThreadedSplashForm threadedSplashForm;
        /// <summary>
        /// Created together with the manager. No method here shows or uses it.
        /// </summary>
        public ThreadedProgressViewForm threadedProgressView = new ThreadedProgressViewForm();

        public SuiteStatusBar suiteStatusBar;
        public UndoRedoHandler undoRedoHandler;
        public OpenChartsManager openChartsManager;

        public AvailableFabricsPanelView availableFabricsPanelView;

        /// <summary>
        /// Marks when AutoSave last saved. AutoSave resets it after each save. While it still holds
        /// DateTime's default value, the first AutoSave with a positive interval finds a huge
        /// elapsed time and saves at once.
        /// </summary>
        private DateTime timer_AutoSave;
        /// <summary>
        /// Zero turns the auto save off. LoadModuleStartOptions copies the value from the system
        /// preferences.
        /// </summary>
        private int autoSaveMinutes = 0;

        /// <summary>
        /// The suite's main form. Panels are docked into its child controls, charts are its MDI
        /// children, and its cursor shows waits.
        /// </summary>
        public Form mdiParent;
        public int currentModuleID;
        public int currentSessionID;
        public easyModule currentModule;
        public int currentModeNumber = 0;
        private string commaDelimiter = ",";
        private char[] charCommaDelimiter;

        public DataTable modulesDataTable;
        public DataTable licensesDataTable;
        public DataTable usersDataTable;

        /// <summary>
        /// The six menu utilities are read by the EnableMenuItems methods and by the chart actions.
        /// Nothing here assigns them, so every use checks them for null first.
        /// </summary>
        public FileMenu fileMenuUtility;
        public EditMenu editMenuUtility;
        public ViewMenu viewMenuUtility;
        public ToolsMenu toolsMenuUtility;
        public WindowMenu windowMenuUtility;
        public HelpMenu helpMenuUtility;

        public Menu parentMenu = null;
        public ToolBar parentToolBar = null;
        /// <summary>
        /// The main window's "panelToolBar" control. It is found lazily by name, and its height is
        /// taken off the space given to docked panels.
        /// </summary>
        public Panel parentToolBarPanel = null;
        #endregion

        #region constructor
        //  Constructor
        public ModuleManager(SuiteStatusBar suitestatusbar
                            , Form mdiparent
                            , int currentsessionid
                            , easyModule currentModule
                            , DataTable modulesdatatable
                            , DataTable licensesdatatable
                            , DataTable usersdatatable
                            , ThreadedSplashForm threadedsplashform)
        {
            this.suiteStatusBar = suitestatusbar;

            this.mdiParent = mdiparent;
            // The constructor reads mdiparent.Menu, so mdiparent must not be null or construction
            // throws.
            this.parentMenu = this.mdiParent.Menu;

            this.currentSessionID = currentsessionid;
            // The module id is fixed at 5 and keys this module's preferences, licenses and saved
            // charts.
            this.currentModuleID = (int)ModuleEnum.easyFabrics;
            this.currentModule = currentModule;

            this.modulesDataTable = modulesdatatable;
            this.licensesDataTable = licensesdatatable;
            this.usersDataTable = usersdatatable;

            this.threadedSplashForm = threadedsplashform;
        }
        #endregion

        #region Load
        public bool LoadOpenChartsManager()
        {
            // The check is on parentToolBar, not on the panel. Whenever parentToolBar is null the
            // tool bar panel is looked up again from mdiParent.
            if (this.parentToolBar == null)
            {
                this.parentToolBarPanel = this.FindParentToolBarPanel(this.mdiParent);
            }

            // availableFabricsPanelView is passed as it is now. Call LoadOptionPanel first, or the
            // charts manager receives null for the panel.
            this.openChartsManager = new OpenChartsManager(this.parentToolBarPanel
                                                            , this.mdiParent
                                                            , this.suiteStatusBar
                                                            , this.availableFabricsPanelView
                                                            , this.currentModule);

            // Always reports success, because no step here can report a failure.
            return true;
        }

        /// <summary>
        /// Puts the available fabrics panel (the category tree) into the main window's options
        /// panel, under the tool bar panel, and keeps it sized to that panel.
        /// </summary>
        public bool LoadOptionPanel()
        {
            bool blnSuccess = false;

            if (this.parentToolBarPanel == null)
            {
                this.parentToolBarPanel = this.FindParentToolBarPanel(this.mdiParent);
            }

            this.availableFabricsPanelView = new AvailableFabricsPanelView(this.suiteStatusBar, this.mdiParent, this.currentModule, this.parentToolBarPanel);

            // GetControlIndex returns 0 when the name is missing. The name comparison on the next
            // line keeps the panel out of whatever control sits at index 0.
            int panelOptionsIndex = this.GetControlIndex("panelOptions");
            if ((this.mdiParent != null) && (panelOptionsIndex < this.mdiParent.Controls.Count) && (this.mdiParent.Controls[panelOptionsIndex].Name == "panelOptions"))
            {
                Control panelOptions = this.mdiParent.Controls[panelOptionsIndex];
                // No tool bar panel counts as zero height, so the fabrics panel then gets the full
                // height of the options panel.
                int toolBarHeight = (this.parentToolBarPanel != null) ? this.parentToolBarPanel.Height : 0;

                panelOptions.Controls.Add(this.availableFabricsPanelView);
                // The panel gets the options panel's height minus the tool bar, never below 0. For
                // example, 600 high with a 40-pixel tool bar gives 560, and 30 high gives 0.
                this.availableFabricsPanelView.LoadPanel(panelOptions.Width, Math.Max(panelOptions.Height - toolBarHeight, 0));
                if (this.currentModule != null)
                {
                    // The module's handler keeps the fabrics panel sized when the options panel is
                    // resized. Calling this method again subscribes it again.
                    panelOptions.Resize += new EventHandler(this.currentModule.panelOptions_Resize);
                }
                blnSuccess = true;
            }

            return blnSuccess;
        }

        /// <summary>
        /// Restores the module's previous session. It reads the auto save interval, loads the
        /// module's remembered charts and reopens each distinct one with its saved placement,
        /// checking the matching View or Tools menu item. It then decides whether File &gt; New
        /// should make a fresh chart. The result is the outcome of the last chart opened, and false
        /// when none was.
        /// </summary>
        public bool LoadModuleStartOptions()
        {
            CommonFormatFunctions commonformatfunctions = new CommonFormatFunctions();

            bool blnOpenedCharts = false;
            bool blnLoadNewChart = false;

            OpenedCharts openedCharts = new OpenedCharts();

            if (this.currentModule != null)
            {
                if (this.currentModule.systemPreference != null)
                {
                    // Copied so AutoSave can compare elapsed minutes without reaching into the
                    // preferences each time.
                    this.autoSaveMinutes = this.currentModule.systemPreference.AutoSaveMinutes;
                }
            }

            // Loaded before the preference checks, even though it is only used when charts are
            // remembered.
            DataTable dataTable = openedCharts.LoadByModule(this.currentModuleID);

            if (this.currentModule != null)
            {
                if (this.currentModule.modulePreference != null)
                {
                    // A fresh chart on startup is only the starting choice. Any remembered row
                    // below can cancel it.
                    if (this.currentModule.modulePreference.NewChartOnStartup == true)
                    {
                        blnLoadNewChart = true;
                    }
                }
            }

            bool blnRememberOpenedChartsAndWindowPlacement = false;
            if (this.currentModule != null)
            {
                if (this.currentModule.modulePreference != null)
                {
                    blnRememberOpenedChartsAndWindowPlacement = this.currentModule.modulePreference.RememberOpenedChartsAndWindowPlacement;
                }
            }

            if (blnRememberOpenedChartsAndWindowPlacement == true)
            {
                string openDocs = "";
                string delimiter = ",";

                if (dataTable != null)
                {
                    foreach (DataRow dataRow in dataTable.Rows)
                    {
                        // Each remembered row, including a duplicate, first cancels the fresh
                        // chart. The value left after the last row decides. A duplicate last row
                        // leaves it false even if an earlier opening failed.
                        blnLoadNewChart = false;

                        string openChartFilePath = commonformatfunctions.FormatStringForDisplay(dataRow[openedCharts.FIELD_OPENEDCHARTFILEPATH].ToString());
                        // The saved path holds the chart's record id as text, as written by
                        // SetOpenedCharts. Text that does not convert leaves id at 0.
                        bool blnIsNumber = this.isNumber(openChartFilePath);

                        int id = 0;

                        if (blnIsNumber == true)
                        {
                            id = Convert.ToInt32(openChartFilePath);
                        }

                        string openChartLocation = dataRow[openedCharts.FIELD_OPENEDCHARTLOCATION].ToString();
                        string openChartSize = dataRow[openedCharts.FIELD_OPENEDCHARTSIZE].ToString();
                        string openChartWindowState = dataRow[openedCharts.FIELD_OPENEDCHARTWINDOWSTATE].ToString();
                        // The chart type column must hold an integer. Convert.ToInt32 throws on
                        // anything else and stops the whole restore.
                        int chartTypeID = Convert.ToInt32(dataRow[openedCharts.FIELD_OPENEDCHARTCHARTTYPEID].ToString());

                        // Each opened chart is recorded as ",type-id," and the delimiters on both
                        // sides keep prefixes apart. For example, after type 3 with id 12,
                        // openDocs holds ",3-12,". A second 3/12 row is skipped, but 3/1 is not,
                        // because ",3-1," does not occur in ",3-12,".
                        if (!openDocs.Contains(delimiter + chartTypeID + @"-" + id + delimiter))
                        {
                            // Opening a table or inventory chart also ticks its menu item, so the
                            // menu shows that the chart is open. Other chart types tick nothing.
                            switch (chartTypeID)
                            {
                                case (int)IChartView.ChartTypes.CategoryItems:
                                    if (this.toolsMenuUtility != null)
                                    {
                                        this.toolsMenuUtility.menuItemToolsSystemTablesCategoryItems.Checked = true;
                                    }
                                    break;
                                case (int)IChartView.ChartTypes.Columns:
                                    if (this.toolsMenuUtility != null)
                                    {
                                        this.toolsMenuUtility.menuItemToolsSystemTablesColumns.Checked = true;
                                    }
                                    break;
                                case (int)IChartView.ChartTypes.Manufacturers:
                                    if (this.toolsMenuUtility != null)
                                    {
                                        this.toolsMenuUtility.menuItemToolsSystemTablesManufacturers.Checked = true;
                                    }
                                    break;
                                case (int)IChartView.ChartTypes.Ratings:
                                    if (this.toolsMenuUtility != null)
                                    {
                                        this.toolsMenuUtility.menuItemToolsSystemTablesRatings.Checked = true;
                                    }
                                    break;
                                case (int)IChartView.ChartTypes.Keywords:
                                    if (this.toolsMenuUtility != null)
                                    {
                                        this.toolsMenuUtility.menuItemToolsSystemTablesKeywords.Checked = true;
                                    }
                                    break;
                                case (int)IChartView.ChartTypes.MyInventoryFabric:
                                    if (this.viewMenuUtility != null)
                                    {
                                        this.viewMenuUtility.menuItemViewMyInventoryFabric.Checked = true;
                                    }
                                    break;
                                case (int)IChartView.ChartTypes.MyWishListFabric:
                                    if (this.viewMenuUtility != null)
                                    {
                                        this.viewMenuUtility.menuItemViewMyWishListFabric.Checked = true;
                                    }
                                    break;
                                default:
                                    break;
                            }

                            if (this.openChartsManager != null)
                            {
                                if (this.openChartsManager.currentModule != null)
                                {
                                    // The module gets the View menu utility before the chart
                                    // opens, so the chart can reach the items ticked above.
                                    this.openChartsManager.currentModule.viewMenuUtility = this.viewMenuUtility;
                                }

                                // The saved location, size and window state are the ToString texts
                                // of a Point, Size and FormWindowState that SetOpenedCharts
                                // stored. They are handed on as text for the charts manager to
                                // apply.
                                blnOpenedCharts = this.openChartsManager.OpenChart(chartTypeID, id, openChartLocation, openChartSize, openChartWindowState);

                                if (this.openChartsManager.currentChart != null)
                                {
                                    ((Control)this.openChartsManager.currentChart).Refresh();
                                }
                            }

                            openDocs = openDocs + delimiter + chartTypeID + @"-" + id + delimiter;

                            // A failed opening asks for a fresh chart, and a successful one
                            // withdraws that request. Only the last distinct row's result survives
                            // the loop.
                            if (blnOpenedCharts != true)
                            {
                                blnLoadNewChart = true;
                            }
                            else
                            {
                                blnLoadNewChart = false;
                            }
                        }
                    }
                }
            }

            if (blnLoadNewChart == true)
            {
                if (this.fileMenuUtility != null)
                {
                    // Runs the File > New handler directly, with a placeholder sender and empty
                    // event args, then resizes whatever chart became current.
                    this.fileMenuUtility.menuItemFileNew_Click(new object(), new EventArgs());
                }
                if (this.openChartsManager != null)
                {
                    if (this.openChartsManager.currentChart != null)
                    {
                        this.openChartsManager.currentChart.Form_Resize(new object(), new EventArgs()); 
                    }
                }
            }

            commonformatfunctions = null;
            dataTable = null;
            openedCharts = null;

            // False when charts are not remembered, when there are no rows, or when the last
            // distinct chart failed to open.
            return blnOpenedCharts;
        }

        /// <summary>
        /// Checks two folders in turn, Auto Backup and Default Fabric Charts. For each, a
        /// preference still equal to the configured default is replaced by a real path, saved, and
        /// the folder is created when it does not exist. The result is that of the last
        /// setDirectory call, which always returns true.
        /// </summary>
        public bool CheckUserDirectories()
        {
            bool blnCheckInstallLocation = false;

            string currentDirectory = "";
            if (this.currentModule != null)
            {
                if (this.currentModule.systemPreference != null)
                {
                    currentDirectory = this.currentModule.systemPreference.AutoBackup_Directory;
                }
            }

            string systemDirectory = "";
            string realDirectory = "";
            if (this.currentModule != null)
            {
                if (this.currentModule.systemConfig_System != null)
                {
                    // For the backup folder the default and the resolved path are the same
                    // configured text, so a default preference is saved back unchanged and only
                    // the folder creation matters.
                    systemDirectory = this.currentModule.systemConfig_System.Directory_Default_Backup;
                    realDirectory = this.currentModule.systemConfig_System.Directory_Default_Backup;
                }
            }

            string preferencesFieldName = "";
            if (this.currentModule != null)
            {
                if (this.currentModule.systemPreference != null)
                {
                    preferencesFieldName = this.currentModule.systemPreference.FIELD_AUTOBACKUP_DIRECTORY;
                }
            }

            string friendlyDirectoryName = "Auto Backup";

            blnCheckInstallLocation = this.checkDirectory(currentDirectory, systemDirectory, realDirectory, preferencesFieldName, friendlyDirectoryName);

            if (this.currentModule != null)
            {
                if (this.currentModule.modulePreference != null)
                {
                    // The charts folder preference is compared below against the same configured
                    // default used for the backup folder.
                    currentDirectory = this.currentModule.modulePreference.DefaultThreadChartsDirectory;
                }

                if (systemDirectory != null)
                {
                    // The configured text without "/My Documents/" is appended to the user's
                    // Personal folder and ended with a backslash. For example, "/My
                    // Documents/Charts" gives Personal\Charts\.
                    realDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\" + systemDirectory.Replace(@"/My Documents/", "") + "\\";
                }

                if (this.currentModule.modulePreference != null)
                {
                    preferencesFieldName = this.currentModule.modulePreference.FIELD_DEFAULTTHREADCHARTSDIRECTORY;
                }
            }

            friendlyDirectoryName = "Default Fabric Charts";

            // The earlier result is overwritten, and checkDirectory returns true whatever it did.
            blnCheckInstallLocation = this.checkDirectory(currentDirectory, systemDirectory, realDirectory, preferencesFieldName, friendlyDirectoryName);

            // The directory check here uses the resolved folder when the preference still holds the
            // default. Changes made inside checkDirectory affect only its own parameter copy.
            if (currentDirectory == systemDirectory || currentDirectory == systemDirectory.Replace("\\", "/"))
            {
                currentDirectory = realDirectory;
            }
            // Runs for the charts folder in every case, so the charts folder is created even when
            // the preference had been changed away from the default.
            blnCheckInstallLocation = this.setDirectory(currentDirectory, friendlyDirectoryName);

            return blnCheckInstallLocation;
        }
        /// <summary>
        /// When currentDirectory equals the configured default, either as written or with
        /// backslashes turned into slashes, it stores realDirectory in the preference named
        /// preferencesFieldName and makes sure that folder exists. For example, a preference
        /// "C:/Data/Backup" against a default "C:\Data\Backup" matches on the second test. All the
        /// string parameters are copies, so the caller sees none of the changes, and the result is
        /// always true.
        /// </summary>
        private bool checkDirectory(string currentDirectory, string systemDirectory, string realDirectory, string preferencesFieldName, string friendlyDirectoryName)
        {
            bool blnCheckInstallLocation = false;
            if (currentDirectory == systemDirectory)
            {
                currentDirectory = realDirectory;
                blnCheckInstallLocation = this.savePreferenceValue(preferencesFieldName, currentDirectory);
                blnCheckInstallLocation = this.setDirectory(currentDirectory, friendlyDirectoryName);
            }
            else
            {
                // A default held with backslashes is compared again in slash form, because the
                // preference may store either.
                systemDirectory = systemDirectory.Replace("\\", "/");

                if (currentDirectory == systemDirectory)
                {
                    currentDirectory = realDirectory;
                    blnCheckInstallLocation = this.savePreferenceValue(preferencesFieldName, currentDirectory);
                    blnCheckInstallLocation = this.setDirectory(currentDirectory, friendlyDirectoryName);
                }
            }

            blnCheckInstallLocation = true;

            return blnCheckInstallLocation;
        }
        private bool setDirectory(string currentDirectory, string friendlyDirectoryName)
        {
            bool returnValue = false;
            FolderFunctions ioFunctions = new FolderFunctions();

            string messageText = "";

            // Only a missing folder leads to any message or any attempt to create it.
            if (ioFunctions.IsExistingDirectory(currentDirectory) == false)
            {
                messageText = messageText + "The easyFabrics " + friendlyDirectoryName + " directory (" + currentDirectory + ") was missing.  The system added the missing directory." + Environment.NewLine;

                try
                {
                    ioFunctions.CreateDirectory(currentDirectory);
                }
                catch (Exception ex)
                {
                    // Replaces the earlier text rather than adding to it, so the log entry carries
                    // only the failure, its message and its stack trace.
                    messageText = "The easyFabrics " + friendlyDirectoryName + " directory (" + currentDirectory + ") was missing.  The system attempted to add the missing directory, however, it encountered a problem." +
                        Environment.NewLine + @"ERROR: " + ex.Message +
                        Environment.NewLine + @"STACK TRACE: " + ex.StackTrace +
                        Environment.NewLine;
                }
            }

            if (messageText != "")
            {
                // Logged as information in both outcomes, and the failure is not passed on. The
                // method still returns true.
                this.errorLogger.LogInfo(MODULENAME, "setDirectory()", friendlyDirectoryName + " Directory Issue Encountered", messageText);
            }

            ioFunctions = null;

            returnValue = true;

            return returnValue;
        }
        /// <summary>
        /// Writes newValue into the key-value column of the system preference row named
        /// preferencesFieldName and saves the preferences. Find must return a row: a null row
        /// throws here. Returns false only when the module or its system preferences are missing.
        /// </summary>
        private bool savePreferenceValue(string preferencesFieldName, string newValue)
        {
            bool blnCheckInstallLocation = false;
            DataRow dataRow;

            if (this.currentModule != null)
            {
                if (this.currentModule.systemPreference != null)
                {
                    dataRow = this.currentModule.systemPreference.Find(preferencesFieldName);

                    dataRow[this.currentModule.systemPreference.FIELD_KEYVALUE] = newValue;

                    this.currentModule.systemPreference.Save();

                    blnCheckInstallLocation = true;
                }
            }

            return blnCheckInstallLocation;
        }

        /// <summary>
        /// Checks whether this module's service agreement has expired and shows the expiry dialog
        /// when it has and the user has not turned the question off. Every path returns true, so
        /// callers cannot tell the cases apart from the result.
        /// </summary>
        public bool CheckServiceAgreement()
        {
            bool blnCheckInstallLocation = false;

            Licenses licenses = new Licenses(this.config_System);
            DataTable licenseDataTable = licenses.Load(this.currentModuleID);

            DataRow licenseDataRow = null;
            if (licenseDataTable.Rows.Count > 0)
            {
                // Only the first license row for the module is looked at.
                licenseDataRow = licenseDataTable.Rows[0];
            }

            if (licenseDataRow == null)
            {
                blnCheckInstallLocation = true;
            }
            else
            {
                // A license without an activation key is treated as having no agreement, and its
                // expiry is not checked.
                if (licenseDataRow[licenses.FIELD_LICENSESERVICEAGREEMENTACTIVATIONKEY].ToString() == "")
                {
                    blnCheckInstallLocation = true;
                }
                else
                {
                    if (string.IsNullOrEmpty(licenseDataRow[licenses.FIELD_LICENSEID].ToString()) == false)
                    {
                        bool renewal = licenses.IsExpired(Convert.ToInt32(licenseDataRow[licenses.FIELD_LICENSEID].ToString()));
                        if (renewal == true)
                        {
                            if (this.currentModule != null)
                            {
                                if (this.currentModule.modulePreference != null)
                                {
                                    // AskSAExpired set to true suppresses the dialog. False shows
                                    // it.
                                    if (this.currentModule.modulePreference.AskSAExpired == false)
                                    {
                                        SAExpiredForm saexpiredform = new SAExpiredForm(this.currentModuleID, this.mdiParent);
                                        try
                                        {
                                            // Shown modally over the main window, and disposed in
                                            // the finally block even if the dialog throws.
                                            saexpiredform.ShowDialog();
                                        }
                                        finally
                                        {
                                            if (saexpiredform != null) ((IDisposable)saexpiredform).Dispose();
                                        }
                                    }
                                }
                            }
                        }
                    }
                    blnCheckInstallLocation = true;
                }
            }

            licenses = null;
            licenseDataRow = null;
            licenseDataTable = null;

            return blnCheckInstallLocation;
        }

        public bool CheckPanels()
        {
            bool blnCheckPanels = false;
            if (this.availableFabricsPanelView != null)
            {
                // A panel collapsed to zero or negative width is given 20 pixels so it can still
                // be seen and widened. The associations panel gets the same treatment through the
                // hook.
                if (this.availableFabricsPanelView.Width <= 0)
                {
                    this.availableFabricsPanelView.Width = 20;
                }
            }
            checkAssociationsPanel();
            blnCheckPanels = true;

            return blnCheckPanels;
        }

        public void OpenModule(int moduleID, int moduleItemID)
        {
        }

        /// <summary>
        /// Saves preferences and the list of open charts before closing anything, because
        /// SetOpenedCharts reads the MDI children, which would be gone after the loop below. Then
        /// each chart form is closed, the fabrics panel is emptied, and the panel is taken out of
        /// the options panel.
        /// </summary>
        public void CloseModule()
        {
            //Close module and any open documents
            SetPreferences();

            if (this.openChartsManager != null)
            {
                // Closing a form may run handlers that change openedCharts while this loop walks
                // it.
                foreach (IChartView chartForm in this.openChartsManager.openedCharts)
                {
                    if (chartForm != null)
                    {
                        ((Form)chartForm).Close();
                    }
                }
            }

            if (this.availableFabricsPanelView != null)
            {
                if (this.availableFabricsPanelView.Controls != null)
                {
                    this.availableFabricsPanelView.Controls.Clear();
                }
            }

            int index = this.GetControlIndex("panelOptions");

            if (this.mdiParent != null)
            {
                if (index < this.mdiParent.Controls.Count)
                {
                    // Removes the last child of the options panel, which is the fabrics panel when
                    // nothing was added after LoadOptionPanel. If the name is missing, index 0 is
                    // used, so control 0 loses its last child. An empty child list throws here.
                    this.mdiParent.Controls[index].Controls.Remove(this.mdiParent.Controls[index].Controls[this.mdiParent.Controls[index].Controls.Count - 1]);
                }
            }
        }
        #endregion

        #region find
        /// <summary>
        /// Returns the first top-level item whose Text matches exactly, including any '&amp;'
        /// accelerator marks, or null.
        /// </summary>
        public MenuItem GetMainMenuItem(MainMenu mainMenu, string menuItemName)
        {
            MenuItem menuItem = null;
            if (mainMenu != null)
            {
                foreach (MenuItem currentMenuItem in mainMenu.MenuItems)
                {
                    if (currentMenuItem.Text == menuItemName)
                    {
                        menuItem = currentMenuItem;
                        break;
                    }
                }
            }

            return menuItem;
        }

        /// <summary>
        /// The same search as GetMainMenuItem, but for any Menu. Submenus are not searched.
        /// </summary>
        public MenuItem GetMenuItem(Menu menu, string menuItemName)
        {
            MenuItem menuItem = null;
            if (menu != null)
            {
                foreach (MenuItem currentMenuItem in menu.MenuItems)
                {
                    if (currentMenuItem.Text == menuItemName)
                    {
                        menuItem = currentMenuItem;
                        break;
                    }
                }
            }
            return menuItem;
        }

        /// <summary>
        /// Looks only inside top-level controls named "panelToolBar". A child with toolBarName that
        /// is not a ToolBar makes the cast throw.
        /// </summary>
        public ToolBar FindToolBar(Form form, string toolBarName)
        {
            ToolBar toolbar = null;
            if (form != null)
            {
                foreach (Control control in form.Controls)
                {
                    if (control.Name.ToString() == "panelToolBar")
                    {
                        foreach (Control controlEmbedded in control.Controls)
                        {
                            if (controlEmbedded.Name.ToString() == toolBarName)
                            {
                                toolbar = (ToolBar)controlEmbedded;
                                break;
                            }
                        }
                    }
                    if (toolbar != null)
                    {
                        break;
                    }
                }
            }
            return toolbar;
        }

        /// <summary>
        /// Returns the first top-level control named "panelToolBar", cast to Panel, or null when
        /// the form is null or has no such control.
        /// </summary>
        public Panel FindParentToolBarPanel(Form form)
        {
            Panel panel = null;
            if (form != null)
            {
                foreach (Control control in form.Controls)
                {
                    if (control.Name.ToString() == "panelToolBar")
                    {
                        panel = (Panel)control;
                        break;
                    }
                }
            }
            return panel;
        }
        #endregion

        #region set
        /// <summary>
        /// Moves every open chart to a new main form and looks up the tool bar panel again on that
        /// form.
        /// </summary>
        public void SetMdiParent(Form mdiparent)
        {
            this.mdiParent = mdiparent;
            this.parentToolBarPanel = this.FindParentToolBarPanel(this.mdiParent);
            if (this.openChartsManager != null)
            {
                if (this.openChartsManager.openedCharts != null)
                {
                    for (int i = 0; i < this.openChartsManager.openedCharts.Length; i++)
                    {
                        if (this.openChartsManager.openedCharts[i] != null)
                        {
                            ((System.Windows.Forms.Form)this.openChartsManager.openedCharts[i]).MdiParent = mdiparent;
                        }
                        else
                        {
                            // A null slot is skipped, so charts after a gap also move to the new
                            // parent.
                            if (i != 0)
                            {
                                continue;
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region get
        /// <summary>
        /// Returns the index of the first child control with this name. It returns 0 both when
        /// nothing matches and when mdiParent is null, so callers check the name at the returned
        /// index.
        /// </summary>
        public int GetControlIndex(string controlName)
        {
            int index = 0;
            if (this.mdiParent != null)
            {
                for (int i = 0; i < this.mdiParent.Controls.Count; i++)
                {
                    Control control = this.mdiParent.Controls[i];
                    if (control.Name == controlName)
                    {
                        index = i;
                        break;
                    }
                }
            }
            return index;
        }

        /// <summary>
        /// Searches the main menu and one level of submenus by Name, not by Text. A top-level match
        /// ends the search. A submenu match only ends that submenu, so a later match, at either
        /// level, replaces it. Returns null when mdiParent is null, even if a menu is set.
        /// </summary>
        public MenuItem GetMenuItem(string menuItemName)
        {
            Menu menu = this.parentMenu;
            MenuItem menuItem = null;
            if (this.mdiParent != null)
            {
                if (menu != null)
                {
                    for (int i = 0; i < menu.MenuItems.Count; i++)
                    {
                        MenuItem currentMenuItem = menu.MenuItems[i];
                        if (currentMenuItem.Name == menuItemName)
                        {
                            menuItem = currentMenuItem;
                            break;
                        }
                        else
                        {
                            if (currentMenuItem.MenuItems.Count > 0)
                            {
                                for (int j = 0; j < currentMenuItem.MenuItems.Count; j++)
                                {
                                    MenuItem subMenuItem = currentMenuItem.MenuItems[j];
                                    if (subMenuItem.Name == menuItemName)
                                    {
                                        menuItem = subMenuItem;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return menuItem;
        }
        #endregion

        #region Actions
        #region SetCurrentMdiChild
        public void SetCurrentMdiChild(int index)
        {
            if (this.openChartsManager != null)
            {
                // index must lie inside openedCharts or the array access throws. A chart that is
                // already current is not switched again.
                if (this.openChartsManager.currentChart != this.openChartsManager.openedCharts[index])
                {
                    this.openChartsManager.SwitchToChart(index);
                }
            }
        }
        #endregion

        #region CloseCurrentMdiChild
        /// <summary>
        /// Closes the chart in slot index, making it current first so CloseChart acts on it. The
        /// status bar is then refreshed from what remains: from the tree and info panels when no
        /// chart is left, otherwise from the new current chart's grid and info panel. An empty slot
        /// instead moves on to the next chart.
        /// </summary>
        public void CloseCurrentMdiChild(int index)
        {
            if (this.openChartsManager != null)
            {
                if (this.openChartsManager.openedCharts[index] != null)
                {
                    if (this.openChartsManager.currentChart != this.openChartsManager.openedCharts[index])
                    {
                        this.openChartsManager.SetCurrentChart(index);
                    }

                    // The chart may already be closing through the manager, and closing it again
                    // is skipped.
                    if (this.openChartsManager.isClosingCurrentChart == false)
                    {
                        this.openChartsManager.CloseChart();
                    }

                    if (this.openChartsManager.currentChart == null)
                    {
                        if (this.availableFabricsPanelView != null)
                        {
                            if (this.availableFabricsPanelView.currentInfoPanelView != null)
                            {
                                this.availableFabricsPanelView.currentInfoPanelView.SetStatusBar();
                            }

                            if (this.availableFabricsPanelView.currentTreeViewView != null)
                            {
                                this.availableFabricsPanelView.currentTreeViewView.SetStatusBar();
                            }
                        }
                    }
                    else
                    {
                        if (this.openChartsManager.currentChart.currentGrid != null)
                        {
                            this.openChartsManager.currentChart.currentGrid.SetStatusBar();
                        }

                        if (this.openChartsManager.currentChart.currentInfoPanelView != null)
                        {
                            this.openChartsManager.currentChart.currentInfoPanelView.SetStatusBar();
                        }
                    }
                }
                else
                {
                    this.openChartsManager.SetNextChart(index);
                }
            }
        }
        /// <summary>
        /// Closes the chart at index, then returns to the chart that was active before, at
        /// previousIndex.
        /// </summary>
        public void CloseCurrentMdiChild(int index, int previousIndex)
        {
            this.CloseCurrentMdiChild(index);

            if (this.openChartsManager != null)
            {
                this.openChartsManager.SwitchToChart(previousIndex);
            }
        }
        #endregion

        #region ClearOpenedChartsItem
        public void ClearOpenedChartsItem(int index)
        {
            if (this.openChartsManager != null)
            {
                if (this.openChartsManager.openedCharts != null)
                {
                    // Only an index past the end is rejected. A negative index throws.
                    if (this.openChartsManager.openedCharts.Length > index)
                    {
                        this.openChartsManager.openedCharts[index] = null;
                    }
                }
            }
        }
        #endregion

        #region EnableButtons
        /// <summary>
        /// The current chart's info panel, the fabrics panel's info panel and, through the hook,
        /// the associations panel each update their own edit buttons.
        /// </summary>
        public void EnableEditButtons()
        {
            if (this.openChartsManager != null)
            {
                if (this.openChartsManager.currentChart != null)
                {
                    if (this.openChartsManager.currentChart.currentInfoPanelView != null)
                    {
                        this.openChartsManager.currentChart.currentInfoPanelView.EnableEditButtons();
                    }
                }
            }

            if (this.availableFabricsPanelView != null)
            {
                if (this.availableFabricsPanelView.currentInfoPanelView != null)
                {
                    this.availableFabricsPanelView.currentInfoPanelView.EnableEditButtons();
                }
            }

            enableAssociationsEditButtons();
        }
        #endregion
        #endregion

        #region EnableMenuItems
        /// <summary>
        /// Each menu's states are worked out separately, and the order of the calls does not
        /// matter.
        /// </summary>
        public void EnableMenuItems()
        {
            this.EnableMenuItems_File();
            this.EnableMenuItems_Edit();
            this.EnableMenuItems_View();
            this.EnableMenuItems_Tools();
            this.EnableMenuItems_Window();
            this.EnableMenuItems_Help();
        }

        /// <summary>
        /// Chart items start enabled and Import and Export start disabled. An administrator gets
        /// Import, plus Export when the tree exists. With no current chart, the chart items are
        /// turned off. Save follows the dirty flags. When openChartsManager itself is null, the
        /// chart items keep their enabled defaults.
        /// </summary>
        public void EnableMenuItems_File()
        {
            bool blnEnableFileClose = true;
            bool blnEnableFileSave = true;
            bool blnEnableFileSaveAll = true;
            bool blnEnableFileSaveAs = true;
            bool blnEnableFilePrintPreview = true;
            bool blnEnableFilePrint = true;
            bool blnEnableFileInformation = true;
            bool blnEnableFileImport = false;
            bool blnEnableFileExport = false;

            if ((this.currentModule != null && this.currentModule.currentMode == easyModule.Mode.Admin))
            {
                blnEnableFileImport = true;

                if (this.availableFabricsPanelView != null)
                {
                    if (this.availableFabricsPanelView.currentTreeViewView != null)
                    {
                        if (this.availableFabricsPanelView.currentTreeViewView.Nodes != null)
                        {
                            blnEnableFileExport = true;
                        }
                    }
                }
            }

            if (this.openChartsManager != null)
            {
                if (this.openChartsManager.currentChart == null)
                {
                    blnEnableFileClose = false;
                    blnEnableFileSave = false;
                    blnEnableFileSaveAll = false;
                    blnEnableFileSaveAs = false;
                    blnEnableFilePrintPreview = false;
                    blnEnableFilePrint = false;
                    blnEnableFileInformation = false;
                }
                else
                {
                    if (this.openChartsManager.currentChart != null)
                    {
                        // Save follows the chart's form when the chart has one, and otherwise the
                        // chart's own dirty flag, its grid's (a table's Tools > Delete Row) or its
                        // links view's (an inventory or wish-list entry edited in the links view),
                        // as the suite's other modules do.
                        if (this.openChartsManager.currentChart.currentForm != null)
                        {
                            blnEnableFileSave = this.openChartsManager.currentChart.currentForm.IsDirty;
                        }
                        else
                        {
                            blnEnableFileSave = this.openChartsManager.currentChart.IsDirty;
                            if (blnEnableFileSave == false && this.openChartsManager.currentChart.currentGrid != null)
                            {
                                blnEnableFileSave = this.openChartsManager.currentChart.currentGrid.IsDirty;
                            }
                            if (blnEnableFileSave == false && this.openChartsManager.currentChart.currentLinksView != null)
                            {
                                blnEnableFileSave = this.openChartsManager.currentChart.currentLinksView.IsDirty;
                            }
                        }
                    }
                }
            }

            if (this.fileMenuUtility != null)
            {
                this.fileMenuUtility.EnableMenuItems(blnEnableFileClose, blnEnableFileSave, blnEnableFileSaveAll, blnEnableFileSaveAs, blnEnableFilePrintPreview, blnEnableFilePrint, blnEnableFileInformation, blnEnableFileImport, blnEnableFileExport);
            }
        }
        /// <summary>
        /// Starts from the caller's values but still applies the admin and no-chart rules. Save
        /// checks, in order, the chart, its info panel, grid, form and links view, and the first
        /// one that is dirty turns it on. This differs from the overload without parameters, which
        /// uses only the form when there is one.
        /// </summary>
        public void EnableMenuItems_File(bool blnEnableFileClose, bool blnEnableFileSave, bool blnEnableFileSaveAll, bool blnEnableFileSaveAs, bool blnEnableFilePrintPreview, bool blnEnableFilePrint, bool blnEnableFileInformation, bool blnEnableFileImport, bool blnEnableFileExport)
        {
            if ((this.currentModule != null && this.currentModule.currentMode == easyModule.Mode.Admin))
            {
                blnEnableFileImport = true;

                if (this.availableFabricsPanelView != null)
                {
                    if (this.availableFabricsPanelView.currentTreeViewView != null)
                    {
                        if (this.availableFabricsPanelView.currentTreeViewView.Nodes != null)
                        {
                            blnEnableFileExport = true;
                        }
                    }
                }
            }

            if (this.openChartsManager != null)
            {
                if (this.openChartsManager.currentChart == null)
                {
                    blnEnableFileClose = false;
                    blnEnableFileSave = false;
                    blnEnableFileSaveAll = false;
                    blnEnableFileSaveAs = false;
                    blnEnableFilePrintPreview = false;
                    blnEnableFilePrint = false;
                    blnEnableFileInformation = false;
                }
                else
                {
                    blnEnableFileSave = this.openChartsManager.currentChart.IsDirty;
                    if (blnEnableFileSave == false)
                    {
                        if (this.openChartsManager.currentChart.currentInfoPanelView != null)
                        {
                            blnEnableFileSave = this.openChartsManager.currentChart.currentInfoPanelView.IsDirty;
                        }
                        if (blnEnableFileSave == false)
                        {
                            if (this.openChartsManager.currentChart.currentGrid != null)
                            {
                                blnEnableFileSave = this.openChartsManager.currentChart.currentGrid.IsDirty;
                            }
                            if (blnEnableFileSave == false)
                            {
                                if (this.openChartsManager.currentChart.currentForm != null)
                                {
                                    blnEnableFileSave = this.openChartsManager.currentChart.currentForm.IsDirty;
                                }
                                if (blnEnableFileSave == false)
                                {
                                    if (this.openChartsManager.currentChart.currentLinksView != null)
                                    {
                                        blnEnableFileSave = this.openChartsManager.currentChart.currentLinksView.IsDirty;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (this.fileMenuUtility != null)
            {
                this.fileMenuUtility.EnableMenuItems(blnEnableFileClose, blnEnableFileSave, blnEnableFileSaveAll, blnEnableFileSaveAs, blnEnableFilePrintPreview, blnEnableFilePrint, blnEnableFileInformation, blnEnableFileImport, blnEnableFileExport);
            }
        }

        /// <summary>
        /// Every Edit item goes off while no chart is open. Refresh is also off for a fabric
        /// chart. Clear and the fourth separator are always off here.
        /// </summary>
        public void EnableMenuItems_Edit()
        {
            bool blnEnableEditSeparator1 = true;
            bool blnEnableEditCut = true;
            bool blnEnableEditCopy = true;
            bool blnEnableEditPaste = true;
            bool blnEnableEditPasteSpecial = true;
            bool blnEnableEditSeparator2 = true;
            bool blnEnableEditClear = false;
            bool blnEnableEditSelectAll = true;
            bool blnEnableEditSeparator3 = true;
            bool blnEnableEditFind = true;
            bool blnEnableEditReplace = true;
            bool blnEnableEditGoTo = true;
            bool blnEnableEditRefresh = true;
            bool blnEnableEditSeparator4 = false;

            // With no charts manager, every Edit item keeps its default, including Cut and Paste.
            if (this.openChartsManager != null)
            {
                if (this.openChartsManager.currentChart == null)
                {
                    blnEnableEditSeparator1 = false;
                    blnEnableEditCut = false;
                    blnEnableEditCopy = false;
                    blnEnableEditPaste = false;
                    blnEnableEditPasteSpecial = false;
                    blnEnableEditSeparator2 = false;
                    blnEnableEditClear = false;
                    blnEnableEditSelectAll = false;
                    blnEnableEditSeparator3 = false;
                    blnEnableEditFind = false;
                    blnEnableEditReplace = false;
                    blnEnableEditGoTo = false;
                    blnEnableEditRefresh = false;
                    blnEnableEditSeparator4 = false;
                }
                else
                {
                    // A single fabric chart is shown as a form, and Refresh stays off for it while
                    // every other Edit item stays on.
                    if (this.openChartsManager.currentChart.CurrentChartType == IChartView.ChartTypes.Fabric)
                    {
                        blnEnableEditRefresh = false;
                    }
                }
            }

            if (this.editMenuUtility != null)
            {
                this.editMenuUtility.EnableMenuItems(blnEnableEditSeparator1, blnEnableEditCut, blnEnableEditCopy, blnEnableEditPaste, blnEnableEditPasteSpecial, blnEnableEditSeparator2, blnEnableEditClear, blnEnableEditSelectAll, blnEnableEditSeparator3, blnEnableEditFind, blnEnableEditReplace, blnEnableEditGoTo, blnEnableEditRefresh, blnEnableEditSeparator4);
            }
        }

        public void EnableMenuItems_View()
        {
            bool blnEnableViewOptions = true;
            bool blnEnableViewErrorLog = true;
            bool blnEnableViewToolBars = true;
            bool blnEnableViewMyInventoryFabric = true;
            bool blnEnableViewMyWishListFabric = true;
            bool blnEnableViewFabricsByCategory = true;

            if (this.viewMenuUtility != null)
            {
                // Every View item is enabled whatever charts are open.
                this.viewMenuUtility.EnableMenuItems(blnEnableViewOptions, blnEnableViewErrorLog, blnEnableViewToolBars, blnEnableViewMyInventoryFabric, blnEnableViewMyWishListFabric, blnEnableViewFabricsByCategory);
            }
        }

        /// <summary>
        /// Row and column tools need an open chart that is not a single fabric or links chart. The
        /// system tables are offered only in multi-chart mode.
        /// </summary>
        public void EnableMenuItems_Tools()
        {
            bool blnEnableToolsAddCategory = true;
            bool blnEnableToolsEditCategory = true;
            bool blnEnableToolsDeleteCategory = true;
            bool blnEnableToolsAddFabric = true;
            bool blnEnableToolsEditFabric = true;
            bool blnEnableToolsDeleteFabric = true;
            bool blnEnableToolsViewCategoryItemFabrics = true;
            bool blnEnableToolsViewKeywordFabrics = true;
            bool blnEnableToolsDeleteRow = true;
            bool blnEnableToolsReorderColorStops = true;
            bool blnEnableToolsMoveThreads = true;
            bool blnEnableToolsCustomizeColumns = true;
            bool blnEnableToolsHideColumn = true;
            bool blnEnableToolsSort = true;

            bool blnEnableToolsSystemTablesCategoryItems = false;
            bool blnEnableToolsSystemTablesKeywords = false;
            bool blnEnableToolsSystemTablesRatings = false;
            bool blnEnableToolsSystemTablesColumns = false;
            bool enableToolsSystemTablesManufacturers = false;
            bool enableToolsSystemTablesLines = false;
            bool enableToolsSystemTablesFabrics = false;

            // The system tables are open to an administrator only.
            if ((this.currentModule != null && this.currentModule.currentMode == easyModule.Mode.Admin))
            {
                blnEnableToolsSystemTablesCategoryItems = true;
                blnEnableToolsSystemTablesRatings = true;
                blnEnableToolsSystemTablesKeywords = true;
                blnEnableToolsSystemTablesColumns = true;
                enableToolsSystemTablesManufacturers = true;
                enableToolsSystemTablesLines = true;
                enableToolsSystemTablesFabrics = true;
            }

            // Row and column tools need a current chart. With no charts manager they keep their
            // enabled defaults.
            if (this.openChartsManager != null)
            {
                if (this.openChartsManager.currentChart == null)
                {
                    blnEnableToolsDeleteRow = false;
                    blnEnableToolsReorderColorStops = false;
                    blnEnableToolsMoveThreads = false;
                    blnEnableToolsCustomizeColumns = false;
                    blnEnableToolsHideColumn = false;
                    blnEnableToolsSort = false;
                }
                else
                {
                    // A chart counts as a links chart when it has a links view, whatever its chart
                    // type.
                    if ((this.openChartsManager.currentChart.CurrentChartType == IChartView.ChartTypes.Fabric) || (this.openChartsManager.currentChart.currentLinksView != null))
                    {
                        blnEnableToolsDeleteRow = false;
                        blnEnableToolsReorderColorStops = false;
                        blnEnableToolsMoveThreads = false;
                        blnEnableToolsCustomizeColumns = false;
                        blnEnableToolsHideColumn = false;
                        blnEnableToolsSort = false;
                    }
                }
            }

            if (this.availableFabricsPanelView != null)
            {
                if (this.availableFabricsPanelView.currentTreeViewView != null)
                {
                    if (this.availableFabricsPanelView.currentTreeViewView.CurrentTreeNode != null)
                    {
                        // The node's Tag must hold a DataRow or null. Any other object makes the
                        // cast throw. Add Category and Add Fabric stay on whatever is selected.
                        DataRow dataRow = (DataRow)this.availableFabricsPanelView.currentTreeViewView.CurrentTreeNode.Tag;

                        if (dataRow != null)
                        {
                            if (dataRow.Table != null)
                            {
                                // The selected tree node's tag is the data row. A row from the
                                // "FABRIC" table, in any case, enables fabric editing; any
                                // other table enables category editing.
                                if (dataRow.Table.TableName.ToUpper() == "FABRIC")
                                {
                                    blnEnableToolsEditFabric = true;
                                    blnEnableToolsDeleteFabric = true;

                                    blnEnableToolsEditCategory = false;
                                    blnEnableToolsDeleteCategory = false;
                                }
                                else
                                {
                                    blnEnableToolsEditFabric = false;
                                    blnEnableToolsDeleteFabric = false;

                                    blnEnableToolsEditCategory = true;
                                    blnEnableToolsDeleteCategory = true;
                                    blnEnableToolsViewCategoryItemFabrics = true;
                                    blnEnableToolsViewKeywordFabrics = true;
                                }
                            }
                        }
                    }
                }
            }

            if (this.toolsMenuUtility != null)
            {
                // The seven system-table values are passed in the order the tools utility takes
                // them: category items, ratings, keywords, columns, manufacturers, lines, fabrics.
                this.toolsMenuUtility.EnableMenuItems(blnEnableToolsAddCategory, blnEnableToolsEditCategory, blnEnableToolsDeleteCategory
                                                        , blnEnableToolsAddFabric, blnEnableToolsEditFabric, blnEnableToolsDeleteFabric
                                                        , blnEnableToolsViewCategoryItemFabrics, blnEnableToolsViewKeywordFabrics
                                                        , blnEnableToolsDeleteRow, blnEnableToolsReorderColorStops, blnEnableToolsMoveThreads
                                                        , blnEnableToolsCustomizeColumns, blnEnableToolsHideColumn, blnEnableToolsSort
                                                        , blnEnableToolsSystemTablesCategoryItems, blnEnableToolsSystemTablesRatings, blnEnableToolsSystemTablesKeywords, blnEnableToolsSystemTablesColumns, enableToolsSystemTablesManufacturers, enableToolsSystemTablesLines, enableToolsSystemTablesFabrics);
            }
        }
        /// <summary>
        /// This overload also blocks row tools for category-item and keyword fabric charts, and
        /// takes its defaults from the caller.
        /// </summary>
        public void EnableMenuItems_Tools(bool enableToolsAddCategory, bool enableToolsEditCategory, bool enableToolsDeleteCategory, bool enableToolsAddFabric, bool enableToolsEditFabric, bool enableToolsDeleteFabric,
                                            bool blnEnableToolsViewCategoryItemFabrics, bool blnEnableToolsViewKeywordFabrics,
                                            bool blnEnableToolsDeleteRow, bool blnEnableToolsReorderColorStops, bool blnEnableToolsMoveThreads, bool blnEnableToolsCustomizeColumns, bool blnEnableToolsHideColumn, bool blnEnableToolsSort)
        {
            // The same no-chart and single-fabric/links rules as the overload without parameters
            // are applied to the caller's values.
            if (this.openChartsManager != null)
            {
                if (this.openChartsManager.currentChart == null)
                {
                    blnEnableToolsDeleteRow = false;
                    blnEnableToolsReorderColorStops = false;
                    blnEnableToolsMoveThreads = false;
                    blnEnableToolsCustomizeColumns = false;
                    blnEnableToolsHideColumn = false;
                    blnEnableToolsSort = false;
                }
                else
                {
                    if ((this.openChartsManager.currentChart.CurrentChartType == IChartView.ChartTypes.Fabric) || (this.openChartsManager.currentChart.currentLinksView != null))
                    {
                        blnEnableToolsDeleteRow = false;
                        blnEnableToolsReorderColorStops = false;
                        blnEnableToolsMoveThreads = false;
                        blnEnableToolsCustomizeColumns = false;
                        blnEnableToolsHideColumn = false;
                        blnEnableToolsSort = false;
                    }
                }
            }

            if (this.openChartsManager != null)
            {
                if (this.openChartsManager.currentChart != null)
                {
                    // In category-item, keyword, inventory and wish-list fabric charts, Edit and
                    // Delete fabric follow the selected link. A CurrentID of 0 means none is
                    // selected, and both stay off.
                    if ((this.openChartsManager.currentChart.CurrentChartType == IChartView.ChartTypes.CategoryItemFabricsChart) || (this.openChartsManager.currentChart.CurrentChartType == IChartView.ChartTypes.KeywordFabricsChart)
                        || (this.openChartsManager.currentChart.CurrentChartType == IChartView.ChartTypes.MyInventoryFabric) || (this.openChartsManager.currentChart.CurrentChartType == IChartView.ChartTypes.MyWishListFabric))
                    {
                        enableToolsEditFabric = false;
                        enableToolsDeleteFabric = false;

                        if (this.openChartsManager.currentChart.currentLinksView != null)
                        {
                            if (this.openChartsManager.currentChart.currentLinksView.CurrentID != 0)
                            {
                                enableToolsEditFabric = true;
                                enableToolsDeleteFabric = true;
                            }
                        }
                    }
                    else
                    {
                        // Other charts follow the tree selection. Unlike the overload without
                        // parameters, a fabric node also turns both view-by items off.
                        if (this.availableFabricsPanelView != null)
                        {
                            if (this.availableFabricsPanelView.currentTreeViewView != null)
                            {
                                if (this.availableFabricsPanelView.currentTreeViewView.CurrentTreeNode != null)
                                {
                                    DataRow dataRow = (DataRow)this.availableFabricsPanelView.currentTreeViewView.CurrentTreeNode.Tag;

                                    if (dataRow != null)
                                    {
                                        if (dataRow.Table != null)
                                        {
                                            if (dataRow.Table.TableName.ToUpper() == "FABRIC")
                                            {
                                                enableToolsEditFabric = true;
                                                enableToolsDeleteFabric = true;

                                                enableToolsEditCategory = false;
                                                enableToolsDeleteCategory = false;

                                                blnEnableToolsViewCategoryItemFabrics = false;
                                                blnEnableToolsViewKeywordFabrics = false;
                                            }
                                            else
                                            {
                                                enableToolsEditFabric = false;
                                                enableToolsDeleteFabric = false;

                                                enableToolsEditCategory = true;
                                                enableToolsDeleteCategory = true;

                                                blnEnableToolsViewCategoryItemFabrics = true;
                                                blnEnableToolsViewKeywordFabrics = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
            }

            if (this.toolsMenuUtility != null)
            {
                this.toolsMenuUtility.EnableMenuItems(enableToolsAddCategory, enableToolsEditCategory, enableToolsDeleteCategory
                                                        , enableToolsAddFabric, enableToolsEditFabric, enableToolsDeleteFabric
                                                        , blnEnableToolsViewCategoryItemFabrics, blnEnableToolsViewKeywordFabrics
                                                        , blnEnableToolsDeleteRow, blnEnableToolsReorderColorStops
                                                        , blnEnableToolsMoveThreads, blnEnableToolsCustomizeColumns
                                                        , blnEnableToolsHideColumn, blnEnableToolsSort);
            }
        }
        /// <summary>
        /// This is the full overload; it also sets the system-table items, which are forced on for
        /// an administrator.
        /// </summary>
        public void EnableMenuItems_Tools(bool enableToolsAddCategory, bool enableToolsEditCategory, bool enableToolsDeleteCategory, bool enableToolsAddFabric, bool enableToolsEditFabric, bool enableToolsDeleteFabric,
                                            bool blnEnableToolsViewCategoryItemFabrics, bool blnEnableToolsViewKeywordFabrics,
                                            bool blnEnableToolsDeleteRow, bool blnEnableToolsReorderColorStops, bool blnEnableToolsMoveThreads, bool blnEnableToolsCustomizeColumns, bool blnEnableToolsHideColumn, bool blnEnableToolsSort,
                                            bool blnEnableToolsSystemTablesCategoryItems, bool blnEnableToolsSystemTablesKeywords, bool blnEnableToolsSystemTablesRatings, bool blnEnableToolsSystemTablesColumns, bool enableToolsSystemTablesManufacturers, bool enableToolsSystemTablesLines, bool enableToolsSystemTablesFabrics)
        {
            // Applies the row-tool and tree rules of the overload without parameters to the
            // caller's values. An administrator always gets the system tables, and other users get
            // the caller's values.
            if (this.openChartsManager != null)
            {
                if (this.openChartsManager.currentChart == null)
                {
                    blnEnableToolsDeleteRow = false;
                    blnEnableToolsReorderColorStops = false;
                    blnEnableToolsMoveThreads = false;
                    blnEnableToolsCustomizeColumns = false;
                    blnEnableToolsHideColumn = false;
                    blnEnableToolsSort = false;
                }
                else
                {
                    if ((this.openChartsManager.currentChart.CurrentChartType == IChartView.ChartTypes.Fabric) || (this.openChartsManager.currentChart.currentLinksView != null))
                    {
                        blnEnableToolsDeleteRow = false;
                        blnEnableToolsReorderColorStops = false;
                        blnEnableToolsMoveThreads = false;
                        blnEnableToolsCustomizeColumns = false;
                        blnEnableToolsHideColumn = false;
                        blnEnableToolsSort = false;
                    }
                }
            }

            if ((this.currentModule != null && this.currentModule.currentMode == easyModule.Mode.Admin))
            {
                blnEnableToolsSystemTablesCategoryItems = true;
                blnEnableToolsSystemTablesRatings = true;
                blnEnableToolsSystemTablesKeywords = true;
                blnEnableToolsSystemTablesColumns = true;
                enableToolsSystemTablesManufacturers = true;
                enableToolsSystemTablesLines = true;
                enableToolsSystemTablesFabrics = true;
            }

            if (this.availableFabricsPanelView != null)
            {
                if (this.availableFabricsPanelView.currentTreeViewView != null)
                {
                    if (this.availableFabricsPanelView.currentTreeViewView.CurrentTreeNode != null)
                    {
                        DataRow dataRow = (DataRow)this.availableFabricsPanelView.currentTreeViewView.CurrentTreeNode.Tag;

                        if (dataRow != null)
                        {
                            if (dataRow.Table != null)
                            {
                                if (dataRow.Table.TableName.ToUpper() == "FABRIC")
                                {
                                    enableToolsEditFabric = true;
                                    enableToolsDeleteFabric = true;

                                    enableToolsEditCategory = false;
                                    enableToolsDeleteCategory = false;
                                }
                                else
                                {
                                    enableToolsEditFabric = false;
                                    enableToolsDeleteFabric = false;

                                    enableToolsEditCategory = true;
                                    enableToolsDeleteCategory = true;

                                    blnEnableToolsViewCategoryItemFabrics = true;
                                    blnEnableToolsViewKeywordFabrics = true;
                                }
                            }
                        }
                    }
                }
            }

            if (this.toolsMenuUtility != null)
            {
                this.toolsMenuUtility.EnableMenuItems(enableToolsAddCategory, enableToolsEditCategory, enableToolsDeleteCategory
                                                        , enableToolsAddFabric, enableToolsEditFabric, enableToolsDeleteFabric
                                                        , blnEnableToolsViewCategoryItemFabrics, blnEnableToolsViewKeywordFabrics
                                                        , blnEnableToolsDeleteRow, blnEnableToolsReorderColorStops
                                                        , blnEnableToolsMoveThreads, blnEnableToolsCustomizeColumns
                                                        , blnEnableToolsHideColumn, blnEnableToolsSort
                                                        , blnEnableToolsSystemTablesCategoryItems, blnEnableToolsSystemTablesRatings
                                                        , blnEnableToolsSystemTablesKeywords, blnEnableToolsSystemTablesColumns, enableToolsSystemTablesManufacturers, enableToolsSystemTablesLines, enableToolsSystemTablesFabrics);
            }
        }

        /// <summary>
        /// These two overloads change only the system-table items: they pass the caller's values,
        /// or true for an administrator. The first leaves the Columns item as it is.
        /// </summary>
        public void EnableMenuItems_Tools(bool blnEnableToolsSystemTablesCategoryItems, bool blnEnableToolsSystemTablesKeywords, bool blnEnableToolsSystemTablesRatings, bool enableToolsSystemTablesManufacturers, bool enableToolsSystemTablesLines, bool enableToolsSystemTablesFabrics)
        {
            if ((this.currentModule != null && this.currentModule.currentMode == easyModule.Mode.Admin))
            {
                blnEnableToolsSystemTablesCategoryItems = true;
                blnEnableToolsSystemTablesRatings = true;
                blnEnableToolsSystemTablesKeywords = true;
                enableToolsSystemTablesManufacturers = true;
                enableToolsSystemTablesLines = true;
                enableToolsSystemTablesFabrics = true;
            }

            if (this.toolsMenuUtility != null)
            {
                // Six values pick the tools utility's overload without the Columns item.
                this.toolsMenuUtility.EnableMenuItems(blnEnableToolsSystemTablesCategoryItems, blnEnableToolsSystemTablesRatings, blnEnableToolsSystemTablesKeywords, enableToolsSystemTablesManufacturers, enableToolsSystemTablesLines, enableToolsSystemTablesFabrics);
            }
        }
        public void EnableMenuItems_Tools(bool blnEnableToolsSystemTablesCategoryItems, bool blnEnableToolsSystemTablesKeywords, bool blnEnableToolsSystemTablesRatings, bool blnEnableToolsSystemTablesColumns, bool enableToolsSystemTablesManufacturers, bool enableToolsSystemTablesLines, bool enableToolsSystemTablesFabrics)
        {
            if ((this.currentModule != null && this.currentModule.currentMode == easyModule.Mode.Admin))
            {
                blnEnableToolsSystemTablesCategoryItems = true;
                blnEnableToolsSystemTablesRatings = true;
                blnEnableToolsSystemTablesKeywords = true;
                blnEnableToolsSystemTablesColumns = true;
                enableToolsSystemTablesManufacturers = true;
                enableToolsSystemTablesLines = true;
                enableToolsSystemTablesFabrics = true;
            }

            if (this.toolsMenuUtility != null)
            {
                this.toolsMenuUtility.EnableMenuItems(blnEnableToolsSystemTablesCategoryItems, blnEnableToolsSystemTablesRatings, blnEnableToolsSystemTablesKeywords, blnEnableToolsSystemTablesColumns, enableToolsSystemTablesManufacturers, enableToolsSystemTablesLines, enableToolsSystemTablesFabrics);
            }
        }

        public void EnableMenuItems_Window()
        {
            // Every Window item is enabled whether or not charts are open.
            bool blnEnableWindowSpinner = true;
            bool blnEnableWindowCascade = true;
            bool blnEnableWindowTileHorizontal = true;
            bool blnEnableWindowTileVertical = true;
            bool blnEnableWindowArrangeIcons = true;

            if (this.windowMenuUtility != null)
            {
                this.windowMenuUtility.EnableMenuItems(blnEnableWindowSpinner, blnEnableWindowCascade, blnEnableWindowTileHorizontal, blnEnableWindowTileVertical, blnEnableWindowArrangeIcons);
            }
        }

        public void EnableMenuItems_Help()
        {
            bool blnEnableHelpHelpTopics = true;
            bool blnEnableHelpUpdateToLatestVersion = true;
            bool blnEnableHelpSeparator1 = true;
            bool blnEnableHelpPrint = true;
            bool blnEnableHelpSeparator2 = true;
            bool blnEnableHelpSupport = true;
            bool blnEnableHelpSeparator3 = true;
            bool blnEnableHelpAbout = true;

            if (this.helpMenuUtility != null)
            {
                // Every Help item is enabled whatever state the module is in.
                this.helpMenuUtility.EnableMenuItems(blnEnableHelpHelpTopics, blnEnableHelpUpdateToLatestVersion, blnEnableHelpSeparator1, blnEnableHelpPrint, blnEnableHelpSeparator2, blnEnableHelpSupport, blnEnableHelpSeparator3, blnEnableHelpAbout);
            }
        }

        public bool EnableOptionsPanelButtons()
        {
            bool returnValue = false;
            if (this.openChartsManager != null)
            {
                // False when there is no charts manager. Otherwise the manager decides.
                returnValue = this.openChartsManager.EnableOptionsPanelButtons();
            }
            return returnValue;
        }

        public bool FindReplaceEligibleOpenCharts()
        {
            bool returnValue = false;
            if (this.openChartsManager != null)
            {
                returnValue = this.openChartsManager.findReplaceEligibleOpenCharts();
            }
            return returnValue;
        }
        #endregion

        #region SetPreferences
        /// <summary>
        /// Stores the current chart's size, location and window state as their ToString texts, for
        /// example "{Width=800, Height=600}" for a size, and rewrites the list of open charts. Both
        /// happen only when charts are remembered. The module preferences are saved whenever they
        /// exist, remembered or not.
        /// </summary>
        public void SetPreferences()
        {
            if (this.currentModule != null)
            {
                if (this.currentModule.modulePreference != null)
                {
                    if (this.currentModule.modulePreference.RememberOpenedChartsAndWindowPlacement == true)
                    {
                        if (this.openChartsManager != null)
                        {
                            if (this.openChartsManager.currentChart != null)
                            {
                                this.currentModule.modulePreference.NewChart_Window_Size = ((Form)this.openChartsManager.currentChart).Size.ToString();
                                this.currentModule.modulePreference.NewChart_Window_Location = ((Form)this.openChartsManager.currentChart).Location.ToString();
                                this.currentModule.modulePreference.NewChart_Window_WindowState = ((Form)this.openChartsManager.currentChart).WindowState.ToString();
                            }

                            // Runs even when no chart is current, so closing the last chart still
                            // clears the remembered list.
                            this.SetOpenedCharts();
                        }
                    }

                    this.currentModule.modulePreference.Save();
                }
            }
        }

        private void SetOpenedCharts()
        {
            CommonFormatFunctions commonformatfunctions = new CommonFormatFunctions();
            OpenedCharts openedCharts = new OpenedCharts();

            // Loaded into the table that Add fills below, after Clear marks this module's old
            // rows, so a single Save replaces the old list with the new one.
            DataTable dataTable = openedCharts.LoadByModule(this.currentModuleID);

            // The module's earlier rows are marked removed, and the charts open now are added to
            // the same table; Save deletes the one and inserts the other.
            bool blnReturnValue = openedCharts.Clear(this.currentModuleID);

            if (this.mdiParent != null)
            {
                // The chart in front is written last, so LoadModuleStartOptions, which opens each chart
                // over the one before, brings it back in front; the system tables open at one place and
                // size, and one restored behind another is hidden under it.
                foreach (Form form in this.mdiParent.MdiChildren.OrderBy(child => child == this.mdiParent.ActiveMdiChild))
                {
                    // The suite's module selector is the one MDI child that is not a chart. Every
                    // other child is cast to IChartView, and that cast throws for any other form
                    // type.
                    if (form.GetType().FullName != @"QuanoLix.easySuite.Views.ModuleSelecterView.ModuleSelecterForm")
                    {
                        IChartView chartView = (IChartView)form;

                        string defaultchartTitle = "";
                        if (this.currentModule != null)
                        {
                            if (this.currentModule.modulePreference != null)
                            {
                                // The default title is the preference title, a space and the chart
                                // number. For example, "Chart" and chart 2 give "Chart 2".
                                defaultchartTitle = this.currentModule.modulePreference.Title_DefaultChart + @" " + chartView.currentChartNumber;
                            }
                        }

                        int numberOfRows = chartView.getNumberOfRows();

                        // An empty chart is remembered only when it was renamed. For example, an
                        // empty chart still titled "Chart 2" is left out, while one with rows or a
                        // new title is saved.
                        if ((numberOfRows > 0) || ((numberOfRows <= 0) && (chartView.currentChartTitle != defaultchartTitle)))
                        {
                            if (this.openChartsManager != null)
                            {
                                int chartTypeID = this.openChartsManager.GetChartTypeID(chartView);

                                // The info panel's current id is stored as the path.
                                // LoadModuleStartOptions turns it back into the id to open, and
                                // uses 0 when it is not a number.
                                string chartFilePath = chartView.currentInfoPanelView.currentID.ToString();

                                blnReturnValue = openedCharts.Add(dataTable, this.currentModuleID, chartTypeID, chartFilePath, ((Form)chartView).Location.ToString(), ((Form)chartView).Size.ToString(), ((Form)chartView).WindowState.ToString(), this.currentSessionID);
                            }
                        }
                    }
                }
            }

            // One Save writes the deletes from Clear and the inserts from Add together.
            blnReturnValue = openedCharts.Save();

            commonformatfunctions = null;
            openedCharts = null;
        }
        #endregion

        #region AutoSave
        /// <summary>
        /// Saves all open charts once the whole minutes since the last auto save reach the
        /// interval. The cast drops the fraction: with 10 minutes set, 9.9 elapsed gives 9 and
        /// waits, while 10.2 gives 10 and saves. suiteStatusBar must be set, because the status
        /// panel is updated without a null check.
        /// </summary>
        public void AutoSave()
        {
            bool blnAutoSave = false;

            if (this.autoSaveMinutes > 0)
            {
                TimeSpan timeSpan = DateTime.Now.Subtract(this.timer_AutoSave);
                int timeInMinutes = (int)timeSpan.TotalMinutes;

                if (timeInMinutes >= this.autoSaveMinutes)
                {
                    blnAutoSave = true;
                }
            }

            if (blnAutoSave == true)
            {
                string currentProcess = "Auto saving all open charts ... ";
                this.suiteStatusBar.UpdateCurrentProcessPanel(currentProcess);

                if (this.fileMenuUtility != null)
                {
                    // The flag is set around Save All so the file menu can tell an auto save from
                    // a user's Save All. It is cleared again afterwards.
                    this.fileMenuUtility.isAutoSaving = true;
                    this.fileMenuUtility.menuItemFileSaveAll_Click(new object(), new EventArgs());
                    this.fileMenuUtility.isAutoSaving = false;
                }

                // The clock restarts only after a save, so a long gap leads to one save and not
                // several.
                this.timer_AutoSave = DateTime.Now;
                this.suiteStatusBar.UpdateCurrentProcessPanel("");
            }
        }
        #endregion
        #region Included Brands
        public bool CheckIncludedBrandsLimit()
        {
            // Always allows, because no brand limit is checked.
            bool returnValue = true;

            return returnValue;
        }
        #endregion

        #region MainWindow_PanelSize
        /// <summary>
        /// Reads the panel width from the MainWindow_PanelSize preference. The first piece of the
        /// split text must start with "{Width=", and the rest must convert to an integer. No value,
        /// a non-number or 0 gives 25.
        /// </summary>
        private int getMainWindow_PanelSize_Width()
        {
            int panelSize = 0;

            string widthText = "{Width=";

            if (this.currentModule != null)
            {
                if (this.currentModule.systemPreference != null)
                {
                    string preferenceValue = this.currentModule.systemPreference.MainWindow_PanelSize;
                    string[] array = preferenceValue.Split(this.charCommaDelimiter);
                    if (array.Length > 0)
                    {
                        if (array[0].StartsWith(widthText) == true)
                        {
                            string newPanelSize = array[0].Substring(widthText.Length);
                            bool blnIsNumber = this.isNumber(newPanelSize);
                            if (blnIsNumber == true)
                            {
                                panelSize = Convert.ToInt32(newPanelSize);
                            }
                        }
                    }
                }
            }

            // Zero also stands for 'not found', so a stored width of 0 becomes 25 as well.
            if (panelSize == 0)
            {
                panelSize = 25;
            }

            return panelSize;
        }

        /// <summary>
        /// Reads the panel height from the MainWindow_PanelSize preference. When the second piece
        /// does not start with "Height=", or the text taken is not a number or is 0, the result is
        /// 25.
        /// </summary>
        private int getMainWindow_PanelSize_Height()
        {
            int panelSize = 0;

            string heightText = "Height=";

            if (this.currentModule != null)
            {
                if (this.currentModule.systemPreference != null)
                {
                    string preferenceValue = this.currentModule.systemPreference.MainWindow_PanelSize;

                    string[] array = preferenceValue.Split(this.charCommaDelimiter);
                    if (array.Length > 1)
                    {
                        if (array[1].StartsWith(heightText) == true)
                        {
                            string newPanelSize = array[0].Substring(heightText.Length, (array[1]).Length - 1);
                            bool blnIsNumber = this.isNumber(newPanelSize);
                            if (blnIsNumber == true)
                            {
                                panelSize = Convert.ToInt32(newPanelSize);
                            }
                        }
                    }
                }
            }

            if (panelSize == 0)
            {
                panelSize = 25;
            }

            return panelSize;
        }
        #endregion

        #region UndoRedo
        /// <summary>
        /// Records one action as a matching undo and redo pair, creating the undo handler on first
        /// use with the current charts manager, and then enables the first two Edit items.
        /// </summary>
        public void AddToUndoRedoList(int actionTypeNumber, string undoData, string redoData)
        {
            

            if (this.undoRedoHandler == null)
            {
                this.undoRedoHandler = new UndoRedoHandler(this.openChartsManager);
            }
            // The grid's action number goes through as it is: moves (9) and row edits (10) have no
            // name in the suite's ActionType.
            this.undoRedoHandler.AddToUndoList(actionTypeNumber, undoData);
            this.undoRedoHandler.AddToRedoList(actionTypeNumber, redoData);

            if (this.editMenuUtility != null)
            {
                // The first two slots become true, and every other item passes back its own
                // current Enabled value, so only those two items change state.
                this.editMenuUtility.EnableMenuItems(true, true
                                                    , this.editMenuUtility.menuItemEditSeparator1.Enabled
                                                    , this.editMenuUtility.menuItemEditCut.Enabled
                                                    , this.editMenuUtility.menuItemEditCopy.Enabled
                                                    , this.editMenuUtility.menuItemEditPaste.Enabled
                                                    , this.editMenuUtility.menuItemEditPasteSpecial.Enabled
                                                    , this.editMenuUtility.menuItemEditSeparator2.Enabled
                                                    , this.editMenuUtility.menuItemEditClear.Enabled
                                                    , this.editMenuUtility.menuItemEditSelectAll.Enabled
                                                    , this.editMenuUtility.menuItemEditSeparator3.Enabled
                                                    , this.editMenuUtility.menuItemEditFind.Enabled
                                                    , this.editMenuUtility.menuItemEditReplace.Enabled
                                                    , this.editMenuUtility.menuItemEditGoTo.Enabled);
            }
        }
        #endregion

        #region MRU
        /// <summary>
        /// For category-item, rating and keyword charts, the given name is replaced by the data
        /// directory plus that table's file. A fabric chart keeps the name it was given.
        /// </summary>
        public void AddMRUMenuItem(string mruFileName, int mruChartTypeID)
        {
            // Empty when the module has no system config, and the table files below then become
            // bare file names.
            string dataDirectory = "";
            if (this.currentModule != null)
            {
                if (this.currentModule.systemConfig_System != null)
                {
                    dataDirectory = this.currentModule.systemConfig_System.Directory_UserData;
                }
            }

            // Enum.Parse accepts any number, including one that no chart type defines, and such a
            // value falls to default and keeps the given name.
            switch ((IChartView.ChartTypes)Enum.Parse(typeof(IChartView.ChartTypes), mruChartTypeID.ToString()))
            {
                case IChartView.ChartTypes.Fabric:
                    break;
                case IChartView.ChartTypes.CategoryItems:
                    if (this.currentModule != null)
                    {
                        if (this.currentModule.moduleConfig_Module != null)
                        {
                            mruFileName = dataDirectory + this.currentModule.moduleConfig_Module.File_UserCategoryItemsData;
                        }
                    }
                    break;
                case IChartView.ChartTypes.Ratings:
                    if (this.currentModule != null)
                    {
                        if (this.currentModule.moduleConfig_Module != null)
                        {
                            mruFileName = dataDirectory + this.currentModule.moduleConfig_Module.File_UserRatingsData;
                        }
                    }
                    break;
                case IChartView.ChartTypes.Keywords:
                    if (this.currentModule != null)
                    {
                        if (this.currentModule.moduleConfig_Module != null)
                        {
                            mruFileName = dataDirectory + this.currentModule.moduleConfig_Module.File_UserKeywordsData;
                        }
                    }
                    break;
                default:
                    break;
            }

            if (this.fileMenuUtility != null)
            {
                // The menu text comes from the file name after the table replacement above, so a
                // table chart is listed under its data file.
                this.fileMenuUtility.AddMRUMenuItem(mruFileName, this.fileMenuUtility.GetMRUMenuName(mruFileName), mruChartTypeID);
            }
        }

        /// <summary>
        /// Returns the charts folder preference, or an empty string when the module or its
        /// preferences are missing.
        /// </summary>
        public string GetDefaultDirectory()
        {
            string defaultChartDirectory = "";
            if (this.currentModule != null)
            {
                if (this.currentModule.modulePreference != null)
                {
                    defaultChartDirectory = this.currentModule.modulePreference.DefaultThreadChartsDirectory;
                }
            }
            return defaultChartDirectory;
        }
        /// <summary>
        /// Every open chart's grid gets both ids, and each links view gets only the dragged id, so
        /// a drop in any chart can find what is being dragged.
        /// </summary>
        public void SetDragIDs(int parentDragID, int dragID)
        {
            if (this.openChartsManager != null)
            {
                if (this.openChartsManager.openedCharts != null)
                {
                    foreach (IChartView openedChart in this.openChartsManager.openedCharts)
                    {
                        if (openedChart != null)
                        {
                            if (openedChart.currentGrid != null)
                            {
                                openedChart.currentGrid.currentDragID = dragID;
                                openedChart.currentGrid.currentParentDragID = parentDragID;
                            }
                            if (openedChart.currentLinksView != null)
                            {
                                openedChart.currentLinksView.currentDragID = dragID;
                            }
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// MsgBox is called with no owner form. Returns the button the user chose.
        /// </summary>
        public DialogResult DisplayMessage(string caption, string message, MessageBoxButtons buttons)
        {
            CommonFormFunctions commonformfunctions = new CommonFormFunctions();
            DialogResult returnAction = commonformfunctions.MsgBox(null, message, caption, buttons);
            commonformfunctions = null;
            return returnAction;
        }

        #region Panel Methods
        /// <summary>
        /// Fabric charts reload their category and keyword lists, links charts apply their filter
        /// again, and the Fabrics table takes in the fabrics stored. The result is true when at
        /// least one chart was refreshed.
        /// </summary>
        public bool UpdateOpenCharts()
        {
            bool blnReturnValue = false;
            if (this.openChartsManager != null)
            {
                foreach (IChartView chartView in this.openChartsManager.openedCharts)
                {
                    if (chartView != null)
                    {
                        if (chartView.CurrentChartType == IChartView.ChartTypes.Fabric)
                        {
                            // The Fabrics category id is looked up for each fabric chart and used
                            // to fill its category list below.
                            int CategoryItemID = this.openChartsManager.GetCategoryID("FABRICS");

                            // The form's ticks, saved or not, are set again after the reload (as ReloadCategoryItemsInOpenCharts
                            // and ReloadKeywordsInOpenCharts do), each tick the user has not changed takes the link as stored, and
                            // the form stays as changed as it was.
                            bool isDirty = chartView.currentForm.IsDirty;
                            // Every fabric chart is expected to have a form. A fabric chart
                            // without one throws at the IsDirty read above.
                            ReloadKeepingTicks(chartView.currentForm.checkedListBoxFabricCategoryItems, delegate
                            {
                                chartView.currentForm.categoryItemsDataTable = null;
                                chartView.currentForm.ClearListBox(chartView.currentForm.checkedListBoxFabricCategoryItems);
                                chartView.currentForm.LoadCategoryItemListBox(chartView.currentForm.checkedListBoxFabricCategoryItems, CategoryItemID);
                            });
                            ReloadKeepingTicks(chartView.currentForm.checkedListBoxFabricKeywords, delegate
                            {
                                chartView.currentForm.keywordsDataTable = null;
                                chartView.currentForm.ClearListBox(chartView.currentForm.checkedListBoxFabricKeywords);
                                chartView.currentForm.LoadKeywordListBox(chartView.currentForm.checkedListBoxFabricKeywords);
                            });
                            chartView.currentForm.TakeInSavedCategoryItems();
                            chartView.currentForm.TakeInSavedKeywords();
                            chartView.currentForm.IsDirty = isDirty;

                            blnReturnValue = true;
                        }

                        // Links charts drop their cached table and run their filter again on the
                        // parent they show.
                        if (chartView.currentLinksView != null)
                        {
                            if (chartView.currentLinksView != null)
                            {
                                chartView.currentLinksView.dataTable = null;

                                chartView.currentLinksView.ApplyFilter(chartView.currentLinksView.CurrentParentID);
                            }
                            blnReturnValue = true;
                        }
                    }
                }
                // Runs after the loop, and filters each links chart once more as part of that
                // reload.
                this.ReloadFabricsInOpenCharts();
            }
            return blnReturnValue;
        }

        /// <summary>
        /// Closes every fabric chart showing the deleted fabric, filters every links chart again
        /// and has the Fabrics table take in the delete. The result is always false.
        /// </summary>
        public bool CloseDeletedCharts(int fabricID)
        {
            bool blnReturnValue = false;
            if (this.openChartsManager != null)
            {
                foreach (IChartView chartView in this.openChartsManager.openedCharts)
                {
                    if (chartView != null)
                    {
                        if (chartView.CurrentChartType == IChartView.ChartTypes.Fabric)
                        {
                            if (chartView.currentForm != null)
                            {
                                if (chartView.currentForm.currentID == fabricID)
                                {
                                    // Closed without the save prompt, which would store the deleted fabric's form.
                                    chartView.isDeleting = true;
                                    ((Form)chartView).Close();
                                }
                            }
                        }

                        if (chartView.currentLinksView != null)
                        {
                            if (chartView.currentLinksView != null)
                            {
                                chartView.currentLinksView.dataTable = null;

                                chartView.currentLinksView.ApplyFilter(chartView.currentLinksView.CurrentParentID);
                            }
                        }
                    }
                }
                this.ReloadFabricsInOpenCharts();
            }
            return blnReturnValue;
        }

        /// <summary>
        /// Adds the item with this id to the tree, or updates it when the tree already has a node
        /// with that id. Only fabrics and category items can be added. Any other chart type loads
        /// no row and returns false.
        /// </summary>
        public bool AddToAvailablePanel(int chartTypeID, int id)
        {
            bool blnReturnValue = false;
            DataRow dataRow = null;
            string tableName = "";
            int[] categoryItems = new int[0];
            TreeNode treeNode = null;

            if (this.availableFabricsPanelView != null)
            {
                if (this.availableFabricsPanelView.currentTreeViewView != null)
                {
                    if (this.availableFabricsPanelView.currentTreeViewView.treeViewController != null)
                    {
                        // The search is by id alone, across all tables in the tree.
                        treeNode = this.availableFabricsPanelView.currentTreeViewView.treeViewController.FindTreeNode(this.availableFabricsPanelView.currentTreeViewView.Nodes, id);                        
                    }
                }
            }

            if (treeNode == null)
            {
                switch (chartTypeID)
                {
                    case (int)IChartView.ChartTypes.Fabric:
                        Fabrics fabrics = new Fabrics();
                        dataRow = fabrics.Find(id);
                        tableName = fabrics.TABLE_NAME;

                        // Worked out here but not passed on, because the DataRow overload looks up
                        // the categories again.
                        categoryItems = this.getCategoryItems(id);

                        fabrics = null;
                        break;
                    case (int)IChartView.ChartTypes.CategoryItems:
                        CategoryItems qpCategoryItems = new CategoryItems();
                        dataRow = qpCategoryItems.Find(id);
                        tableName = qpCategoryItems.TABLE_NAME;

                        categoryItems = new int[1];
                        // A category item's node goes under its parent category. Find must return
                        // a row, or this line throws.
                        categoryItems[0] = Convert.ToInt32(dataRow[qpCategoryItems.FIELD_CATEGORYITEMPARENTID].ToString());

                        qpCategoryItems = null;
                        break;
                }

                if (dataRow != null)
                {
                    blnReturnValue = this.AddToAvailablePanel(dataRow, chartTypeID, id);
                }
            }
            else
            {
                blnReturnValue = this.UpdateAvailablePanel(chartTypeID, id);
            }
            return blnReturnValue;
        }
        /// <summary>
        /// One node is added for each category the fabric belongs to. The result is true when at
        /// least one node was added.
        /// </summary>
        public bool AddToAvailablePanel(DataRow dataRow, int chartTypeID, int id)
        {
            bool blnReturnValue = false;
            string tableName = "";
            int[] categoryItems = new int[0];
            TreeNode treeNode = null;

            if (this.availableFabricsPanelView != null)
            {
                if (this.availableFabricsPanelView.currentTreeViewView != null)
                {
                    if (this.availableFabricsPanelView.currentTreeViewView.treeViewController != null)
                    {
                        if (dataRow != null)
                        {
                            if (dataRow.Table != null)
                            {
                                // This lookup matches table and id, so a fabric and a category
                                // with the same id are told apart.
                                treeNode = this.availableFabricsPanelView.currentTreeViewView.treeViewController.FindTreeNode(this.availableFabricsPanelView.currentTreeViewView.Nodes, dataRow.Table.TableName, id);
                            }
                        }
                    }
                }
            }

            if (treeNode == null)
            {
                switch (chartTypeID)
                {
                    // The Fabrics table and a single fabric chart both add fabric nodes.
                    case (int)IChartView.ChartTypes.Fabrics:
                        Fabrics fabrics = new Fabrics();
                        tableName = fabrics.TABLE_NAME;

                        categoryItems = this.getCategoryItems(id);

                        fabrics = null;
                        break;
                    case (int)IChartView.ChartTypes.Fabric:
                        fabrics = new Fabrics();
                        tableName = fabrics.TABLE_NAME;

                        categoryItems = this.getCategoryItems(id);

                        fabrics = null;
                        break;
                    case (int)IChartView.ChartTypes.CategoryItems:
                        CategoryItems qpCategoryItems = new CategoryItems();
                        tableName = qpCategoryItems.TABLE_NAME;

                        if (dataRow != null)
                        {
                            categoryItems = new int[1];
                            categoryItems[0] = Convert.ToInt32(dataRow[qpCategoryItems.FIELD_CATEGORYITEMPARENTID].ToString());
                        }

                        qpCategoryItems = null;
                        break;
                }

                if (dataRow != null)
                {
                    // One node is added per category id. For example, a fabric linked to
                    // categories 4 and 7 gets two AddTreeNode calls, one with 4 and one with 7. An
                    // empty list adds nothing and returns false.
                    foreach (int index in categoryItems)
                    {
                        treeNode = null;

                        if (this.availableFabricsPanelView != null)
                        {
                            if (this.availableFabricsPanelView.currentTreeViewView != null)
                            {
                                treeNode = this.availableFabricsPanelView.currentTreeViewView.AddTreeNode(dataRow, index);
                            }
                        }

                        if (treeNode != null)
                        {
                            blnReturnValue = true;
                        }
                    }
                }
            }
            else
            {
                blnReturnValue = this.UpdateAvailablePanel(chartTypeID, id);
            }
            return blnReturnValue;
        }

        /// <summary>
        /// Clears the tree's tables. Always returns true, even with no tree.
        /// </summary>
        public bool ClearAvailablePanelTables()
        {
            bool blnReturnValue = false;
            if (this.availableFabricsPanelView != null)
            {
                if (this.availableFabricsPanelView.currentTreeViewView != null)
                {
                    this.availableFabricsPanelView.currentTreeViewView.ClearTables();
                }
            }
            blnReturnValue = true;
            return blnReturnValue;
        }

        /// <summary>
        /// Reloads the whole tree. Always returns true, even when there was nothing to reload.
        /// </summary>
        public bool UpdateAvailablePanel()
        {
            bool blnReturnValue = false;
            if (this.availableFabricsPanelView != null)
            {
                if (this.availableFabricsPanelView.currentTreeViewView != null)
                {
                    this.availableFabricsPanelView.currentTreeViewView.Reload();
                }
            }
            blnReturnValue = true;
            return blnReturnValue;
        }

        /// <summary>
        /// Refreshes the tree nodes for this id. The row is loaded from storage again for each node
        /// found, and the DataRow overload runs once per node with the same arguments.
        /// </summary>
        public bool UpdateAvailablePanel(int chartTypeID, int id)
        {
            bool blnReturnValue = false;
            DataRow dataRow = null;
            TreeNode[] treeNodes = null;

            if (this.availableFabricsPanelView != null)
            {
                if (this.availableFabricsPanelView.currentTreeViewView != null)
                {
                    if (this.availableFabricsPanelView.currentTreeViewView.treeViewController != null)
                    {
                        treeNodes = this.availableFabricsPanelView.currentTreeViewView.treeViewController.FindTreeNodes(this.availableFabricsPanelView.currentTreeViewView.Nodes, id);
                    }
                }
            }

            // The category branch below runs only when the search returned null. An empty array of
            // nodes returns false without trying it.
            if (treeNodes != null)
            {
                if (treeNodes.Length > 0)
                {
                    foreach (TreeNode treeNode in treeNodes)
                    {
                        dataRow = this.getDataRow(chartTypeID, id);
                        if (dataRow != null)
                        {
                            blnReturnValue = this.UpdateAvailablePanel(dataRow, chartTypeID, id);
                        }
                    }
                }
            }
            else if (chartTypeID == (int)IChartView.ChartTypes.CategoryItems)
            {
                // FindTreeNodes finds fabric nodes only; a category's node is found by its table
                // in the overload.
                dataRow = this.getDataRow(chartTypeID, id);
                if (dataRow != null)
                {
                    blnReturnValue = this.UpdateAvailablePanel(dataRow, chartTypeID, id);
                }
            }
            return blnReturnValue;
        }
        /// <summary>
        /// Loads a fabric or category item row by id. Any other chart type gives null.
        /// </summary>
        private DataRow getDataRow(int chartTypeID, int id)
        {
            DataRow dataRow = null;
            switch (chartTypeID)
            {
                case (int)IChartView.ChartTypes.Fabric:
                    Fabrics fabrics = new Fabrics();
                    dataRow = fabrics.Find(id);

                    fabrics = null;
                    break;
                case (int)IChartView.ChartTypes.CategoryItems:
                    CategoryItems qpCategoryItems = new CategoryItems();
                    dataRow = qpCategoryItems.Find(id);

                    qpCategoryItems = null;
                    break;
            }
            return dataRow;
        }

        /// <summary>
        /// For a fabric, each category link either removes the matching node when the link is
        /// marked deleted, or rewrites the node at the first node's index.
        /// </summary>
        public bool UpdateAvailablePanel(DataRow dataRow, int chartTypeID, int id)
        {
            bool blnReturnValue = false;
            TreeNode treeNode = null;

            if (this.availableFabricsPanelView != null)
            {
                if (this.availableFabricsPanelView.currentTreeViewView != null)
                {
                    if (this.availableFabricsPanelView.currentTreeViewView.treeViewController != null)
                    {
                        if (dataRow != null)
                        {
                            if (dataRow.Table != null)
                            {
                                treeNode = this.availableFabricsPanelView.currentTreeViewView.treeViewController.FindTreeNode(this.availableFabricsPanelView.currentTreeViewView.Nodes, dataRow.Table.TableName, id);
                            }
                        }
                    }
                }
            }

            if (treeNode != null)
            {
                int categoryItemID;
                string name;
                string url;
                string imageFileName;
                string embeddedImage;
                string description;

                switch (chartTypeID)
                {
                    case (int)IChartView.ChartTypes.Fabric:
                        if (dataRow != null)
                        {
                            Fabrics fabrics = new Fabrics();

                            ModuleItemCategoryItems moduleItemCategoryItems = new ModuleItemCategoryItems();
                            // The fabric's category links are read from storage, and each one
                            // decides whether its node is removed or rewritten.
                            DataTable dataTable = moduleItemCategoryItems.LoadByModuleItem(this.currentModuleID, id);

                            foreach (DataRow dataRowX in dataTable.Rows)
                            {
                                // Always the index of the node found above, so every link that is
                                // not deleted rewrites that same position with its own category
                                // id.
                                int treeNodeIndex = treeNode.Index;
                                categoryItemID = Convert.ToInt32(dataRowX[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID].ToString());
                                name = dataRow[fabrics.FIELD_FABRICNAME].ToString();
                                url = dataRow[fabrics.FIELD_FABRICURL].ToString();
                                imageFileName = dataRow[fabrics.FIELD_FABRICIMAGEFILENAME].ToString();
                                embeddedImage = dataRow[fabrics.FIELD_FABRICEMBEDDEDIMAGE].ToString();
                                description = dataRow[fabrics.FIELD_FABRICDESCRIPTION].ToString();
                                // The deleted flag is stored as text that Convert.ToBoolean must
                                // read, such as "True" or "False".
                                bool isDeleted = Convert.ToBoolean(dataRowX[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMISDELETED].ToString());

                                if (this.availableFabricsPanelView != null)
                                {
                                    if (this.availableFabricsPanelView.currentTreeViewView != null)
                                    {
                                        if (isDeleted == true)
                                        {
                                            // The node to remove is found by table, fabric id and
                                            // category together, so only the node under that
                                            // category goes.
                                            TreeNode treeNodeX = this.availableFabricsPanelView.currentTreeViewView.treeViewController.FindTreeNode(this.availableFabricsPanelView.currentTreeViewView.Nodes, dataRow.Table.TableName, id, categoryItemID);
                                            this.availableFabricsPanelView.currentTreeViewView.DeleteTreeNode(treeNodeX);
                                        }
                                        else
                                        {
                                            this.availableFabricsPanelView.currentTreeViewView.UpdateTreeNode(treeNodeIndex, id, categoryItemID, name, url, imageFileName, embeddedImage, description);
                                        }
                                    }
                                }
                            }

                            fabrics = null;
                            moduleItemCategoryItems = null;
                        }
                        break;
                    case (int)IChartView.ChartTypes.CategoryItems:
                        if (dataRow != null)
                        {
                            CategoryItems qpCategoryItems = new CategoryItems();
                            name = dataRow[qpCategoryItems.FIELD_CATEGORYITEMNAME].ToString();
                            string description2 = dataRow[qpCategoryItems.FIELD_CATEGORYITEMNAME].ToString();
                            embeddedImage = dataRow[qpCategoryItems.FIELD_CATEGORYITEMEMBEDDEDIMAGE].ToString();
                            imageFileName = dataRow[qpCategoryItems.FIELD_CATEGORYITEMIMAGEFILENAME].ToString();

                            if (this.availableFabricsPanelView != null)
                            {
                                if (this.availableFabricsPanelView.currentTreeViewView != null)
                                {
                                    // The trailing true is passed to the tree view's
                                    // UpdateTreeNode together with the node, the row and its
                                    // values.
                                    this.availableFabricsPanelView.currentTreeViewView.UpdateTreeNode(treeNode, dataRow, name, description2, embeddedImage, imageFileName, true);
                                }
                            }

                            qpCategoryItems = null;
                        }
                        break;
                }
                // True once a node was found, even when no link rows changed anything.
                blnReturnValue = true;
            }
            return blnReturnValue;
        }
        /// <summary>
        /// Removes the first node matching table name and id. Returns false when none is found.
        /// </summary>
        public bool DeleteFromAvailablePanel(string tableName, int id)
        {
            bool blnReturnValue = false;
            TreeNode treeNode = null;

            if (this.availableFabricsPanelView != null)
            {
                if (this.availableFabricsPanelView.currentTreeViewView != null)
                {
                    if (this.availableFabricsPanelView.currentTreeViewView.treeViewController != null)
                    {
                        treeNode = this.availableFabricsPanelView.currentTreeViewView.treeViewController.FindTreeNode(this.availableFabricsPanelView.currentTreeViewView.Nodes, tableName, id);
                    }
                }
            }

            if (treeNode != null)
            {
                this.availableFabricsPanelView.currentTreeViewView.DeleteTreeNode(treeNode);
                blnReturnValue = true;
            }
            return blnReturnValue;
        }

        /// <summary>
        /// Always returns false, even after the tree has expanded the named nodes.
        /// </summary>
        public bool ExpandTreeNodes(string[] names)
        {
            bool blnReturnValue = false;
            if (this.availableFabricsPanelView != null)
            {
                if (this.availableFabricsPanelView.currentTreeViewView != null)
                {
                    this.availableFabricsPanelView.currentTreeViewView.SetExpandedTreeNodes(names);
                }
            }
            return blnReturnValue;
        }

        /// <summary>
        /// Always true, whether or not the associations hook has a body.
        /// </summary>
        public bool UpdateAssociationsPanel(int moduleItemID)
        {
            bool blnReturnValue = false;
            updateAssociationsPanel(moduleItemID);
            blnReturnValue = true;
            return blnReturnValue;
        }

        /// <summary>
        /// Renames the current chart. An empty title puts the default title on the info panel label
        /// but leaves the window caption as it was. Any change marks the info panel, and the form
        /// when present, dirty and updates the buttons. A title equal to the label changes nothing.
        /// </summary>
        public void UpdateTitles(string newTitle)
        {
            // Worked out before any checks, from the current chart's number. For example, "Chart"
            // and chart 3 give "Chart 3".
            string defaultchartTitle = this.GetDefaultChartTitle();

            if (this.openChartsManager != null)
            {
                if (this.openChartsManager.currentChart != null)
                {
                    if (this.openChartsManager.currentChart.currentInfoPanelView != null)
                    {
                        if (this.openChartsManager.currentChart.currentInfoPanelView.labelChartTitle != null)
                        {
                            if (this.openChartsManager.currentChart.currentInfoPanelView.labelChartTitle.Text != newTitle)
                            {
                                if (newTitle == "")
                                {
                                    this.openChartsManager.currentChart.currentInfoPanelView.labelChartTitle.Text = defaultchartTitle;
                                }
                                else
                                {
                                    this.openChartsManager.currentChart.currentInfoPanelView.labelChartTitle.Text = newTitle;
                                    ((Control)this.openChartsManager.currentChart).Text = newTitle;
                                }

                                this.openChartsManager.currentChart.currentInfoPanelView.IsDirty = true;
                                if (this.openChartsManager.currentChart.currentForm != null)
                                {
                                    this.openChartsManager.currentChart.currentForm.IsDirty = true;
                                }
                                this.openChartsManager.currentChart.currentInfoPanelView.EnableButtons();
                            }
                        }
                    }
                }
            }
        }
        public void AddBrandToAvailableThreads(string brandName)
        {
            if (this.availableFabricsPanelView != null)
            {
                if (this.availableFabricsPanelView.currentInfoPanelView != null)
                {
                    if (this.availableFabricsPanelView.currentInfoPanelView.comboBox != null)
                    {
                        // Items.Add does not check for duplicates, so adding the same name twice
                        // lists it twice.
                        this.availableFabricsPanelView.currentInfoPanelView.comboBox.Items.Add(brandName);
                    }
                }
            }
        }

        /// <summary>
        /// Opens the chart of one fabric.
        /// </summary>
        public void OpenChart(int id)
        {
            // Parsing the Fabric value's own number gives the same number back, so a single fabric
            // chart is always opened.
            int chartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), ((int)IChartView.ChartTypes.Fabric).ToString());

            this.OpenChart(chartTypeID, id);
        }
        public void OpenChart(int chartTypeID, int id)
        {
            if (this.openChartsManager != null)
            {
                this.openChartsManager.OpenChart(chartTypeID, id);
            }

            if (this.fileMenuUtility != null)
            {
                // The file menu is handed the charts manager after each opening, so its actions
                // reach the charts opened.
                this.fileMenuUtility.openChartsManager = this.openChartsManager;
            }
        }

        public void OpenChart(int chartTypeID, int id, int categoryItemID)
        {
            if (this.openChartsManager != null)
            {
                this.openChartsManager.OpenChart(chartTypeID, id, categoryItemID);
            }

            if (this.fileMenuUtility != null)
            {
                this.fileMenuUtility.openChartsManager = this.openChartsManager;
            }
        }

        public void CloseCurrentChart()
        {
            if (this.openChartsManager != null)
            {
                this.openChartsManager.CloseChart();
            }
        }
        public void CloseCurrentChart(bool closeChart)
        {
            if (this.openChartsManager != null)
            {
                this.openChartsManager.CloseChart(closeChart);
            }
        }
        /// <summary>
        /// The deleting flag is set on the current chart before closing, and it decides how
        /// CloseChart treats the chart.
        /// </summary>
        public void CloseCurrentChart(bool closeChart, bool isDeleting)
        {
            if (this.openChartsManager != null)
            {
                if (this.openChartsManager.currentChart != null)
                {
                    this.openChartsManager.currentChart.isDeleting = isDeleting;
                }
                this.openChartsManager.CloseChart(closeChart);
            }
        }

        public void CloseChart(int chartIndex)
        {
            this.CloseChart(chartIndex, false);
        }
        /// <summary>
        /// Each chart whose currentChartIndex equals chartIndex is closed. The manager is passed
        /// chartIndex, not the slot the chart sits in.
        /// </summary>
        public void CloseChart(int chartIndex, bool closeChart)
        {
            if (this.openChartsManager != null)
            {
                if (this.openChartsManager.openedCharts != null)
                {
                    for (int i = 0; i < this.openChartsManager.openedCharts.Length; i++)
                    {
                        IChartView chartView = this.openChartsManager.openedCharts[i];
                        if (chartView != null)
                        {
                            if (chartView.currentChartIndex == chartIndex)
                            {
                                this.openChartsManager.CloseChart(chartIndex, closeChart);
                            }
                        }
                    }
                }
            }
        }

        public void CloseChart(int chartTypeID, string chartTitle)
        {
            this.CloseChart(chartTypeID, chartTitle, false);
        }
        /// <summary>
        /// Closes every chart with this type id and exactly this title, passing the slot index to
        /// the manager.
        /// </summary>
        public void CloseChart(int chartTypeID, string chartTitle, bool closeChart)
        {
            if (this.openChartsManager != null)
            {
                if (this.openChartsManager.openedCharts != null)
                {
                    for (int i = 0; i < this.openChartsManager.openedCharts.Length; i++)
                    {
                        IChartView chartView = this.openChartsManager.openedCharts[i];
                        if (chartView != null)
                        {
                            if (chartView.CurrentChartTypeID == chartTypeID)
                            {
                                if (chartView.currentChartTitle == chartTitle)
                                {
                                    this.openChartsManager.CloseChart(i, closeChart);
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Like the previous overload, but each matching chart's deleting flag is set before it is
        /// closed.
        /// </summary>
        public void CloseChart(int chartTypeID, string chartTitle, bool closeChart, bool isDeleting)
        {
            if (this.openChartsManager != null)
            {
                if (this.openChartsManager.openedCharts != null)
                {
                    for (int i = 0; i < this.openChartsManager.openedCharts.Length; i++)
                    {
                        IChartView chartView = this.openChartsManager.openedCharts[i];
                        if (chartView != null)
                        {
                            if (chartView.CurrentChartTypeID == chartTypeID)
                            {
                                if (chartView.currentChartTitle == chartTitle)
                                {
                                    chartView.isDeleting = isDeleting;
                                    this.openChartsManager.CloseChart(i, closeChart);
                                }
                            }
                        }
                    }
                }
            }
        }

        public void ReloadAvailablePanel()
        {
            if (this.availableFabricsPanelView != null)
            {
                if (this.availableFabricsPanelView.currentTreeViewView != null)
                {
                    this.availableFabricsPanelView.currentTreeViewView.Reload();
                }
            }
        }

        /// <summary>
        /// Passing null makes every fabric chart reload its categories from storage.
        /// </summary>
        public void ReloadCategoryItemsInOpenCharts()
        {
            this.ReloadCategoryItemsInOpenCharts(null as DataView);
        }
        /// <summary>
        /// A null view makes each fabric chart reload its categories itself; otherwise all charts
        /// share the given view's table.
        /// </summary>
        public void ReloadCategoryItemsInOpenCharts(DataView currentDataView)
        {
            this.setCursor(Cursors.WaitCursor, "Reloading Categories ... ");

            if (this.openChartsManager != null)
            {
                if (this.openChartsManager.openedCharts != null)
                {
                    for (int i = 0; i < this.openChartsManager.openedCharts.Length; i++)
                    {
                        IChartView chartView = this.openChartsManager.openedCharts[i];
                        if (chartView != null)
                        {
                            if (chartView.CurrentChartType == IChartView.ChartTypes.Fabric)
                            {
                                // The form's ticks, saved or not, are set again after the reload (as its line is), and
                                // it stays as changed as it was.
                                bool isDirty = chartView.currentForm.IsDirty;
                                ReloadKeepingTicks(chartView.currentForm.checkedListBoxFabricCategoryItems, delegate
                                {
                                    chartView.currentForm.ClearListBox(chartView.currentForm.checkedListBoxFabricCategoryItems);
                                    // Looked up again for each chart from that chart's form.
                                    int categoryID = chartView.currentForm.GetCategoryID("Fabrics");
                                    if (currentDataView == null)
                                    {
                                        chartView.currentForm.categoryItemsDataTable = null;
                                    }
                                    else
                                    {
                                        chartView.currentForm.categoryItemsDataTable = currentDataView.Table;
                                    }
                                    chartView.currentForm.LoadCategoryItemListBox(chartView.currentForm.checkedListBoxFabricCategoryItems, categoryID);
                                });
                                // Then each tick the user has not changed takes the link as stored (another chart's Save).
                                chartView.currentForm.TakeInSavedCategoryItems();
                                chartView.currentForm.IsDirty = isDirty;
                                chartView.currentForm.Refresh();
                            }
                        }
                    }
                }
            }

            this.setCursor(Cursors.Default, "");
        }

        /// <summary>
        /// Reloads a fabric form's list and sets the form's ticks, saved or not, again after it.
        /// </summary>
        private void ReloadKeepingTicks(CheckedListBox listBox, MethodInvoker reload)
        {
            // The ticks are copied first, because the reload clears the list.
            object[] checkedItems = new object[listBox.CheckedItems.Count];
            listBox.CheckedItems.CopyTo(checkedItems, 0);
            reload();
            foreach (object checkedItem in checkedItems)
            {
                // Ticks come back by matching display text. For example, if "Cotton" and "Linen"
                // were ticked and the reloaded list no longer has "Linen", only "Cotton" is ticked
                // again. With duplicate texts, only the first is ticked.
                int checkedItemIndex = listBox.Items.IndexOf(checkedItem.ToString());
                if (checkedItemIndex >= 0)
                {
                    listBox.SetItemChecked(checkedItemIndex, true);
                }
            }
            listBox.Refresh();
        }

        public void ReloadKeywordsInOpenCharts()
        {
            this.ReloadKeywordsInOpenCharts(null as DataView);
        }
        /// <summary>
        /// Reloads the keyword list of every open fabric chart and the grid of every keyword table.
        /// A null view makes each fabric form reload its keywords itself, otherwise that view's
        /// table is shared.
        /// </summary>
        public void ReloadKeywordsInOpenCharts(DataView currentDataView)
        {
            this.setCursor(Cursors.WaitCursor, "Reloading Keywords ... ");

            Keywords keywordsDAO = new Keywords();
            string keywordFieldName = keywordsDAO.FIELD_KEYWORDNAME;

            if (this.openChartsManager != null)
            {
                if (this.openChartsManager.openedCharts != null)
                {
                    for (int i = 0; i < this.openChartsManager.openedCharts.Length; i++)
                    {
                        IChartView chartView = this.openChartsManager.openedCharts[i];
                        if (chartView != null)
                        {
                            if (chartView.CurrentChartType == IChartView.ChartTypes.Fabric)
                            {
                                // The form's ticks, saved or not, are set again after the reload, then each tick the user
                                // has not changed takes the link as stored (View Fabrics By Keyword's Save), and it stays as
                                // changed as it was.
                                bool isDirty = chartView.currentForm.IsDirty;
                                ReloadKeepingTicks(chartView.currentForm.checkedListBoxFabricKeywords, delegate
                                {
                                    chartView.currentForm.ClearListBox(chartView.currentForm.checkedListBoxFabricKeywords);
                                    if (currentDataView == null)
                                    {
                                        chartView.currentForm.keywordsDataTable = null;
                                    }
                                    else
                                    {
                                        chartView.currentForm.keywordsDataTable = currentDataView.Table;
                                    }
                                    chartView.currentForm.LoadKeywordListBox(chartView.currentForm.checkedListBoxFabricKeywords, chartView.currentForm.keywordsDataTable);
                                });
                                chartView.currentForm.TakeInSavedKeywords();
                                chartView.currentForm.IsDirty = isDirty;
                                chartView.currentForm.Refresh();
                            }
                            else if (chartView.CurrentChartType == IChartView.ChartTypes.Keywords)
                            {
                                // The current chart's grid is left as it is. Only the other
                                // keyword tables reload theirs.
                                if (chartView != this.openChartsManager.currentChart)
                                {
                                    chartView.currentGrid.Load();
                                }
                            }
                        }
                    }
                }
            }

            keywordsDAO = null;

            this.setCursor(Cursors.Default, "");
        }

        public void ReloadRatingsInOpenCharts()
        {
            this.ReloadRatingsInOpenCharts(null as DataView);
        }
        /// <summary>
        /// Refills the rating list of every open fabric chart. A null view makes each form read the
        /// ratings itself, otherwise that view's table is used.
        /// </summary>
        public void ReloadRatingsInOpenCharts(DataView currentDataView)
        {
            this.setCursor(Cursors.WaitCursor, "Reloading Ratings ... ");

            if (this.openChartsManager != null)
            {
                if (this.openChartsManager.openedCharts != null)
                {
                    for (int i = 0; i < this.openChartsManager.openedCharts.Length; i++)
                    {
                        IChartView chartView = this.openChartsManager.openedCharts[i];
                        if (chartView != null)
                        {
                            if (chartView.CurrentChartType == IChartView.ChartTypes.Fabric)
                            {
                                if (chartView.currentForm != null)
                                {
                                    // The rating the form shows, saved or not, is selected again, and the form stays as
                                    // changed as it was.
                                    string ratingShown = chartView.currentForm.comboBoxFabricRating.Text;
                                    bool isDirty = chartView.currentForm.IsDirty;
                                    chartView.currentForm.ClearComboBox(chartView.currentForm.comboBoxFabricRating);
                                    int ratingID = 0;
                                    // The rating id from the fabric's current row is kept so the
                                    // combo box can select it again after the reload; no current
                                    // row passes 0.
                                    if (chartView.currentForm.currentDataRow != null)
                                    {
                                        Fabrics qp = new Fabrics();
                                        ratingID = Convert.ToInt32(chartView.currentForm.currentDataRow[qp.FIELD_FABRICRATINGID].ToString());
                                        qp = null;
                                    }
                                    if (currentDataView == null)
                                    {
                                        chartView.currentForm.ratingsDataTable = null;
                                    }
                                    else
                                    {
                                        chartView.currentForm.ratingsDataTable = currentDataView.Table;
                                    }
                                    chartView.currentForm.LoadRatingsComboBox(chartView.currentForm.comboBoxFabricRating, ratingID);
                                    // FindStringExact gives -1 when the text shown before is no
                                    // longer in the list, for example after a rename, and index -1
                                    // leaves no rating selected.
                                    chartView.currentForm.comboBoxFabricRating.SelectedIndex = chartView.currentForm.comboBoxFabricRating.FindStringExact(ratingShown);
                                    chartView.currentForm.IsDirty = isDirty;
                                    chartView.currentForm.comboBoxFabricRating.Refresh();
                                    chartView.currentForm.Refresh();
                                }
                            }
                        }
                    }
                }
            }

            this.setCursor(Cursors.Default, "");
        }

        public void ReloadLinesInOpenCharts()
        {
            this.ReloadLinesInOpenCharts(null as DataView);
        }
        /// <summary>
        /// Every open fabric chart fills its Line list again, keeping the fabric's line selected.
        /// A null view makes each chart read the lines itself; otherwise the view's table is used.
        /// </summary>
        public void ReloadLinesInOpenCharts(DataView currentDataView)
        {
            this.setCursor(Cursors.WaitCursor, "Reloading Lines ... ");

            if (this.openChartsManager != null)
            {
                if (this.openChartsManager.openedCharts != null)
                {
                    for (int i = 0; i < this.openChartsManager.openedCharts.Length; i++)
                    {
                        IChartView chartView = this.openChartsManager.openedCharts[i];
                        if ((chartView != null) && (chartView.CurrentChartType == IChartView.ChartTypes.Fabric) && (chartView.currentForm != null))
                        {
                            // The line the fabric shows, saved or not, is selected again: LoadFabricLineComboBox
                            // selects the line of the row the form opened on, none for a fabric made with File > New.
                            object lineShown = chartView.currentForm.comboBoxFabricLine.SelectedItem;
                            bool isDirty = chartView.currentForm.IsDirty;
                            chartView.currentForm.linesDataTable = (currentDataView == null) ? null : currentDataView.Table;
                            chartView.currentForm.ClearComboBox(chartView.currentForm.comboBoxFabricLine);
                            chartView.currentForm.LoadFabricLineComboBox();
                            // The earlier selection is restored only when the reloaded list holds
                            // an item equal to it. Otherwise the selection LoadFabricLineComboBox
                            // made stays.
                            if (lineShown != null && chartView.currentForm.comboBoxFabricLine.Items.Contains(lineShown))
                            {
                                chartView.currentForm.comboBoxFabricLine.SelectedItem = lineShown;
                            }
                            chartView.currentForm.IsDirty = isDirty;
                            chartView.currentForm.comboBoxFabricLine.Refresh();
                        }
                    }
                }
            }

            this.setCursor(Cursors.Default, "");
        }

        public void ReloadFabricsInOpenCharts()
        {
            this.ReloadFabricsInOpenCharts(null as DataView);
        }
        /// <summary>
        /// The charts that show fabrics as linked panels (by category, by keyword, My Inventory,
        /// My Wish List) read them again, so an added or renamed fabric shows there too, and the
        /// Fabrics table takes in the fabrics stored.
        /// </summary>
        public void ReloadFabricsInOpenCharts(DataView currentDataView)
        {
            this.setCursor(Cursors.WaitCursor, "Reloading Fabrics ... ");

            if (this.openChartsManager != null)
            {
                if (this.openChartsManager.openedCharts != null)
                {
                    for (int i = 0; i < this.openChartsManager.openedCharts.Length; i++)
                    {
                        IChartView chartView = this.openChartsManager.openedCharts[i];

                        if ((chartView != null) && (chartView.currentLinksView != null))
                        {
                            chartView.currentLinksView.dataTable = null;
                            // The category or keyword the chart shows, picked in its list since it opened (the chart's
                            // own id is the one it opened on), as easyEmbFile's ModuleManager does.
                            chartView.currentLinksView.ApplyFilter(chartView.currentLinksView.CurrentParentID);
                        }

                        // An open fabric form takes in its fabric as stored (the Fabrics table's Save): the fields
                        // the user has not changed show the stored values, and its Save keeps them. A fabric stored
                        // deleted (the table's Delete Row saved) closes its form without the save question, as
                        // CloseDeletedCharts does for the panel's Delete.
                        if ((chartView != null) && (chartView.CurrentChartType == IChartView.ChartTypes.Fabric) && (chartView.currentForm != null))
                        {
                            // A fabric that is no longer found is not treated as deleted, and its
                            // form takes in the stored data as usual.
                            DataRow savedDataRow = new Fabrics().Find(chartView.currentForm.currentID);
                            if ((savedDataRow != null) && Convert.ToBoolean(savedDataRow[new Fabrics().FIELD_FABRICISDELETED].ToString()))
                            {
                                chartView.isDeleting = true;
                                ((Form)chartView).Close();
                            }
                            else
                            {
                                chartView.currentForm.TakeInSavedData();
                            }
                        }

                        // The Fabrics table, unless it sends this reload itself, takes in the fabrics as stored
                        // (a fabric form's Save, a delete): each row takes the stored values of the columns it has
                        // not changed itself, a row not changed stays so, and the table stays as changed as it
                        // was, so its Save does not write older values back.
                        if ((chartView != null) && (chartView.CurrentChartType == IChartView.ChartTypes.Fabrics) && (chartView.currentGrid != null)
                            && (chartView.currentGrid.CurrentDataView != currentDataView))
                        {
                            Fabrics fabricsDAO = new Fabrics();
                            DataTable savedDataTable = fabricsDAO.Load();
                            bool isDirty = chartView.currentGrid.IsDirty;
                            // Only rows that are unchanged or modified are visited. Rows added or
                            // deleted in the grid and not yet saved keep their own state.
                            foreach (DataRow dataRow in chartView.currentGrid.dataTable.Select("", "", DataViewRowState.Unchanged | DataViewRowState.ModifiedCurrent))
                            {
                                DataRow savedDataRow = fabricsDAO.Find(savedDataTable, Convert.ToInt32(dataRow[fabricsDAO.FIELD_FABRICID].ToString()));
                                bool isChanged = dataRow.RowState == DataRowState.Modified;
                                foreach (string fieldName in new string[] { fabricsDAO.FIELD_FABRICLINEID, fabricsDAO.FIELD_FABRICNAME, fabricsDAO.FIELD_FABRICURL,
                                    fabricsDAO.FIELD_FABRICDESCRIPTION, fabricsDAO.FIELD_FABRICCOLORFAMILYID, fabricsDAO.FIELD_FABRICRATINGID,
                                    fabricsDAO.FIELD_FABRICIMAGEFILENAME, fabricsDAO.FIELD_FABRICEMBEDDEDIMAGE, fabricsDAO.FIELD_FABRICISDELETED })
                                {
                                    // A column takes the stored value when the row is unchanged,
                                    // or when its current value still equals its original one. For
                                    // example, if the user changed the name from "A" to "B" and
                                    // the stored name is now "C", "B" is kept, while the untouched
                                    // URL takes the stored URL.
                                    if (savedDataRow != null && (!isChanged || dataRow[fieldName, DataRowVersion.Original].Equals(dataRow[fieldName])))
                                    {
                                        dataRow[fieldName] = savedDataRow[fieldName];
                                    }
                                }
                                if (!isChanged)
                                {
                                    // Accepting an unchanged row makes the stored values its
                                    // originals, so the row stays unchanged and its Save writes
                                    // nothing. Modified rows keep their first originals, so the
                                    // comparison above still finds the user's edits next time.
                                    dataRow.AcceptChanges();
                                }
                            }
                            chartView.currentGrid.IsDirty = isDirty;
                            fabricsDAO = null;
                        }
                    }
                }
            }

            this.setCursor(Cursors.Default, "");
        }

        /// <summary>
        /// Returns 0 unless the selected tree node is a fabric row.
        /// </summary>
        public int GetAvailablePanelSelectedID()
        {
            // Stays 0 for a category node, for no selection, or when no tree is loaded.
            int id = 0;

            if (this.availableFabricsPanelView != null)
            {
                if (this.availableFabricsPanelView.currentTreeViewView != null)
                {
                    if (this.availableFabricsPanelView.currentTreeViewView.CurrentTreeNode != null)
                    {
                        DataRow dataRow = (DataRow)this.availableFabricsPanelView.currentTreeViewView.CurrentTreeNode.Tag;

                        if (dataRow != null)
                        {
                            if (dataRow.Table != null)
                            {
                                if (dataRow.Table.TableName.ToUpper() == "FABRIC")
                                {
                                    Fabrics qp = new Fabrics();

                                    id = Convert.ToInt32(dataRow[qp.FIELD_FABRICID].ToString());

                                    qp = null;
                                }
                            }
                        }
                    }
                }
            }
            return id;
        }

        public string GetDefaultChartTitle()
        {
            string chartTitle = "";

            if (this.currentModule != null)
            {
                if (this.currentModule.modulePreference != null)
                {
                    chartTitle = this.currentModule.modulePreference.Title_DefaultChart;
                }
            }

            // The number is always appended. With no preference the title is only a space and the
            // number, for example " 1".
            chartTitle = chartTitle + @" " + this.GetChartNumber();

            return chartTitle;
        }

        public int GetChartNumber()
        {
            // 1 when no chart is current.
            int chartNumber = 1;

            if (this.openChartsManager != null)
            {
                if (this.openChartsManager.currentChart != null)
                {
                    chartNumber = this.openChartsManager.currentChart.currentChartNumber;
                }
            }

            return chartNumber;
        }
        public int GetChartTypeID(IChartView.ChartTypes chartType)
        {
            int chartTypeID = 0;

            if (this.openChartsManager != null)
            {
                chartTypeID = this.openChartsManager.GetChartTypeID(chartType);
            }
            return chartTypeID;
        }
        #endregion

        #region Common Methods

        public void setCursor(Cursor cursor, string currentProcessText)
        {
            // Does nothing without a main form. With one, suiteStatusBar must be set, because it
            // is used without a null check.
            if (this.mdiParent != null)
            {
                this.mdiParent.Cursor = cursor;
                this.suiteStatusBar.UpdateCurrentProcessPanel(currentProcessText);
            }
        }

        /// <summary>
        /// Uses Convert.ToInt32's rules. An empty string, letters or a value outside the int range
        /// give false. Surrounding spaces are accepted, and null gives true because Convert.ToInt32
        /// turns a null string into 0.
        /// </summary>
        public bool isNumber(string numberText)
        {
            try
            {
                int myInt = Convert.ToInt32(numberText);

                return true;
            }
            catch
            {
                return false;
            }
        }

        public string[] GetVersionAndBuild(int moduleID)
        {
            string[] array = new string[2];

            Modules modules = new Modules();
            // The row is looked up by currentModuleID. When no row is found, both entries of the
            // array stay null.
            DataTable dataTable = modules.Load(this.currentModuleID);

            if (dataTable != null)
            {
                if (dataTable.Rows.Count > 0)
                {
                    array[0] = dataTable.Rows[0][modules.FIELD_MODULEVERSION].ToString();
                    array[1] = dataTable.Rows[0][modules.FIELD_MODULEBUILD].ToString();
                }
            }

            return array;
        }

        /// <summary>
        /// Returns the category ids linked to this module item, one per row LoadByModuleItem
        /// returns, in that order. An item with no links gives an empty array.
        /// </summary>
        private int[] getCategoryItems(int mdouleItemID)
        {
            int[] returnValue = new int[0];

            ModuleItemCategoryItems moduleItemCategoryItems = new ModuleItemCategoryItems();
            DataTable dataTable = moduleItemCategoryItems.LoadByModuleItem(this.currentModuleID, mdouleItemID);

            returnValue = new int[dataTable.Rows.Count];

            int i = 0;
            foreach (DataRow dataRow in dataTable.Rows)
            {
                returnValue[i] = Convert.ToInt32(dataRow[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID].ToString());
                i++;
            }

            moduleItemCategoryItems = null;

            return returnValue;
        }

        public bool LoadModulePreferences(int moduleID)
        {
            bool blnReturnValue = false;
            if (this.currentModule != null)
            {
                // A new preference object replaces the module's old one before loading. The result
                // is false when there is no module.
                this.currentModule.modulePreference = new QuanoLix.easySuite.easyModules.easyFabrics.ConfigDAO.Preference();
                bool blnLoadByModule = true;
                blnReturnValue = this.currentModule.modulePreference.LoadByModule(blnLoadByModule);
            }
            return blnReturnValue;
        }
        public bool LoadModuleConfig(int moduleID)
        {
            bool blnReturnValue = false;
            if (this.currentModule != null)
            {
                // Replaces the module's config with a new easyFabrics config and returns what its
                // Load reports, or false without a module.
                this.currentModule.moduleConfig_Module = new Config_Module_easyFabrics();
                blnReturnValue = this.currentModule.moduleConfig_Module.Load();
            }
            return blnReturnValue;
        }
        #endregion

    }
}
