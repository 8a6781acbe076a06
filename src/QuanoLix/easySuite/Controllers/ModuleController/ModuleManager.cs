/*
 * Acts as the controller for the main MDI window. The constructor loads the module, opened-chart,
 * preference, system, user, licence and chart-type data into public fields, and the other methods
 * read those fields to decide what to show and how each module is licensed. The host form creates
 * it with a status bar and MDI parent, then uses it to open the module selector, run the
 * activation wizard, close, hide or show the current module, and run periodic backup and update
 * checks. Those checks compare stored month/day/year strings with today. Results travel through
 * public fields rather than return values, such as the update-check details that IsUpdateAvailable
 * fills for the caller to read afterwards. Smaller helpers convert text to and from its stored
 * form, map window states to strings, build print dialogs once, and run a database engine
 * installer, after which the data load is retried once.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Imaging;


using QuanoLix.easySuite.Views;
using QuanoLix.easySuite.Views.ActivationWizard;
using QuanoLix.easySuite.Views.ModuleSelecterView;
using QuanoLix.easySuite.Views.CheckForUpdatesWizard;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Views.ThreadedSplashView;
using QuanoLix.easySuite.Controllers;
using QuanoLix.easySuite.Controllers.MenuUtility;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.IOFunctions;

using QuanoLix.easySuite.ConfigDAO;
using configDAO = QuanoLix.easySuite.ConfigDAO;

using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.ConfigDAO;
using moduleConfigDAO = QuanoLix.easySuite.easyModules.ConfigDAO;
using easyOpenedCharts = QuanoLix.easySuite.easyModules.easyWebsites.ConfigDAO.OpenedCharts;
using easyChartTypes = QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO.ChartTypes;

using ActivationWizardForm = QuanoLix.easySuite.Views.ActivationWizard.ActivationWizardForm;
using IActivationWizard = QuanoLix.easySuite.Views.ActivationWizard.IActivationWizard;
using FileMenu = QuanoLix.easySuite.Controllers.MenuUtility.FileMenu;
using EditMenu = QuanoLix.easySuite.Controllers.MenuUtility.EditMenu;
using ViewMenu = QuanoLix.easySuite.Controllers.MenuUtility.ViewMenu;
using ToolsMenu = QuanoLix.easySuite.Controllers.MenuUtility.ToolsMenu;
using ModulesMenu = QuanoLix.easySuite.Controllers.MenuUtility.ModulesMenu;
using WindowMenu = QuanoLix.easySuite.Controllers.MenuUtility.WindowMenu;
using HelpMenu = QuanoLix.easySuite.Controllers.MenuUtility.HelpMenu;

namespace QuanoLix.easySuite.Controllers.ModuleController
{
    public class ModuleManager
    {
        /// <summary>
        /// Passed as the first argument to every errorLogger.LogError call in this class, so each
        /// logged error names this source as its origin.
        /// </summary>
        private const string MODULENAME = "ModuleManager.cs";

        /// <summary>
        /// These hold the Win32 ShowWindow command values for a normal window (1) and a maximized
        /// window (3).
        /// </summary>
        public const int SW_SHOWNORMAL = 1;
        public const int SW_SHOWMAXIMIZED = 3;

        public OpenFileDialog openFileDialog;

        /// <summary>
        /// Holds the activation wizard only while OpenActivationWizard runs. That method sets it
        /// back to null before returning, so each call builds a new wizard.
        /// </summary>
        public ActivationWizardForm activationWizard_Welcome;

        /// <summary>
        /// Kept between calls so OpenModuleSelecter can reuse a live selector form. A new selector
        /// is built only when there is none or the old one has been disposed.
        /// </summary>
        public ModuleSelecterForm moduleSelecter;

        /// <summary>
        /// These menu helpers are assigned from outside this class. DisableMenuItems skips any that
        /// are still null, so they can be wired up in any order or left out.
        /// </summary>
        public FileMenu fileMenuUtility;
        public EditMenu editMenuUtility;
        public ViewMenu viewMenuUtility;
        public ToolsMenu toolsMenuUtility;
        public ModulesMenu modulesMenuUtility;
        public WindowMenu windowMenuUtility;
        public HelpMenu helpMenuUtility;

        /// <summary>
        /// Status bar given to the constructor. InitializeStatusBar and UpdateCurrentProcessPanel
        /// do nothing and return false while it is null.
        /// </summary>
        public SuiteStatusBar suiteStatusBar;

        /// <summary>
        /// Filled by InitializeData. GetNumberOfActiveModules and GetModuleID read it, and it is
        /// passed to the module selector, the activation wizard and the update check.
        /// </summary>
        public DataTable modulesDataTable;
        /// <summary>
        /// Opened-chart rows, each tagged with a session ID. SetOpenedCharts prunes them against
        /// sessionID and saves the table back.
        /// </summary>
        public DataTable openedChartsDataTable;

        /// <summary>
        /// System preferences, loaded for module ID 0. They supply the backup and update intervals,
        /// their last-checked date strings, the backup directory and the default module ID.
        /// </summary>
        public configDAO.Preference systemPreference;
        public moduleConfigDAO.Preference modulePreference;
        /// <summary>
        /// System configuration. It supplies the program, data and user-data directories, the user
        /// database file name and the program name used across this class.
        /// </summary>
        public UpdateDAO.Config_System config_System;
        /// <summary>
        /// Licence rows, built from config_System and usersDataTable. GetCurrentMode reads a
        /// module's keys from this table to pick its mode.
        /// </summary>
        public DataTable licensesDataTable;
        public DataTable usersDataTable;
        public DataTable chartTypesDataTable;

        // Currently opened module
        public easyModule currentModule;
        /// <summary>
        /// Passed to the module selector and to the update check. CloseModule resets it to 0 when
        /// it closes the current module.
        /// </summary>
        private int currentModuleID;

        /// <summary>
        /// Mode of the module last passed through OpenActivationWizard. The final value there comes
        /// from the licence table through GetCurrentMode.
        /// </summary>
        public easyModule.Mode currentModuleMode;
        private easyModule mainModule;

        /// <summary>
        /// Seven-digit number set by InitializeSessionID. SetOpenedCharts keeps only the chart rows
        /// tagged with this value when charts are remembered.
        /// </summary>
        private int sessionID;

        /// <summary>
        /// MDI container window. The module selector is parented to it, and OpenActivationWizard
        /// builds no wizard while it is null.
        /// </summary>
        public Form mdiParent;

        public PageSetupDialog pageSetupDialog;
        private PrintPreviewDialog printPreviewDialog;
        private PrintDialog printDialog;

        public easyModule CurrentModule
        {
            get { return currentModule; }
            set { currentModule = value; }
        }

        public int CurrentModuleID
        {
            get { return currentModuleID; }
            set { currentModuleID = value; }
        }

        public easyModule MainModule
        {
            get { return mainModule; }
            set { mainModule = value; }
        }

        public int SessionID
        {
            get { return sessionID; }
            set { sessionID = value; }
        }

        // Utility Objects
        private ErrorLogger errorLogger = new ErrorLogger();

        /// <summary>
        /// Created together with the manager and handed to each new ModuleSelecterForm.
        /// </summary>
        public ThreadedSplashForm threadedSplashForm = new ThreadedSplashForm();

        /******************************************************************************/
        /* Class parameters                                                           */
        /******************************************************************************/
        public bool hasRunInitializeData = false;

        public string previousOpenedModuleIDsList = "";
        public string delimiter = ",";

        /// <summary>
        /// When true, OpenModuleSelecter still disables the menus but does not create or show the
        /// selector.
        /// </summary>
        public bool isForceClosing = false;

        // check for updates parameters
        public int errorCode = 0;
        /// <summary>
        /// These update-result fields, and errorCode above, are overwritten on every
        /// IsUpdateAvailable call. Read them right after that call.
        /// </summary>
        public string errorMessage = "";
        public bool isUpdateNeeded = false;
        public bool isUpdateAllowed = false;

        public string latestBuildDate = "";
        public string latestVersion = "";
        public string latestBuild = "";

        /******************************************************************************/
        /* ModuleManager Class Contructor                                             */
        /******************************************************************************/
        public ModuleManager(SuiteStatusBar suitestatusbar, Form mdiparent)
        {
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            // InitializeData runs inside the constructor. Every table and config object is
            // therefore loaded, or the engine install prompt has been shown, before the caller
            // gets the manager.
            InitializeData();
        }
        /******************************************************************************/
        /* ModuleManager Class Operations                                             */
        /******************************************************************************/
        public bool InitializeSessionID()
        {
            bool blnResult = false;
            Random random = new Random();

            // Random.Next excludes its upper bound, so the ID falls between 1000000 and 9999998
            // and always has seven digits. Each call replaces the old ID, which changes which
            // chart rows SetOpenedCharts keeps.
            sessionID = random.Next(1000000, 9999999);

            random = null;

            // This method has no failure path and always reports true.
            blnResult = true;

            return blnResult;
        }
        /******************************************************************************/
        /* Checks to make sure the System Components (such as .NET library files)     */
        /* are present in the program directory.  If a System Component file is       */
        /* missing, the operation attempts to copy it from the .NET Framework v2.0    */
        /* directory to the program directory.  Copy failures are ignored.  This      */
        /* operation returns True when it completes.                                  */
        /******************************************************************************/
        public bool CheckSystemComponents()
        {
            bool blnResult = false;

            FileFunctions fileFunctions = new FileFunctions();

            string easySuiteDirectory = "";

            // Without config_System the program directory stays empty. The step below then turns
            // it into a lone backslash, so the file checks use a path that starts at a single
            // separator.
            if (config_System != null)
            {
                easySuiteDirectory = config_System.Directory_Program;
            }

            // A trailing separator is added so file names can be appended directly. For example,
            // C:\App becomes C:\App\ and the first check looks for
            // C:\App\System.EnterpriseServices.dll.
            if (!easySuiteDirectory.EndsWith(@"\"))
            {
                easySuiteDirectory += @"\";
            }

            // Fixed framework folder used as the copy source. It gets the same trailing-separator
            // step as the program directory.
            string systemComponentsDirectory = @"C:\WINDOWS\Microsoft.NET\Framework\v2.0.50727";

            if (!systemComponentsDirectory.EndsWith(@"\"))
            {
                systemComponentsDirectory += @"\";
            }

            string enterpriseServicesDLL = @"System.EnterpriseServices.dll";
            string enterpriseServicesWrapperDLL = @"System.EnterpriseServices.Wrapper.dll";

            // System.EnterpriseServices.dll
            bool blnFileExists = fileFunctions.IsExistingFile(easySuiteDirectory + enterpriseServicesDLL);

            // A copy is tried only when the DLL is missing from the program directory and present
            // in the framework folder. Any exception from the copy is swallowed, so a failed copy
            // leaves the file missing with no log or message.
            if (blnFileExists == false)
            {
                bool blnSystemFileExists = fileFunctions.IsExistingFile(systemComponentsDirectory + enterpriseServicesDLL);

                if (blnSystemFileExists == true)
                {
                    try
                    {
                        fileFunctions.CopyTo(systemComponentsDirectory, easySuiteDirectory, enterpriseServicesDLL);
                    }
                    catch (Exception e)
                    {
                        
                    }
                }
            }

            // System.EnterpriseServices.Wrapper.dll
            blnFileExists = fileFunctions.IsExistingFile(easySuiteDirectory + enterpriseServicesWrapperDLL);

            // Same check-and-copy steps for the wrapper DLL. They run whatever happened with the
            // first DLL.
            if (blnFileExists == false)
            {
                bool blnSystemFileExists = fileFunctions.IsExistingFile(systemComponentsDirectory + enterpriseServicesWrapperDLL);

                if (blnSystemFileExists == true)
                {
                    try
                    {
                        fileFunctions.CopyTo(systemComponentsDirectory, easySuiteDirectory, enterpriseServicesWrapperDLL);
                    }
                    catch (Exception e)
                    {
                        
                    }
                }
            }

            // The result is true in every case. Callers cannot use it to learn whether the
            // components are now present.
            blnResult = true;

            return blnResult;
        }
        /******************************************************************************/
        /* Loads configuration data for the easySuite: modules, opened charts,        */
        /* preferences, system configuration, users, licenses and chart types.        */
        /******************************************************************************/
        public void InitializeData()
        {
            try
            {
                // Each DAO object is used only for its Load call and then dropped. The loaded
                // tables live on in the public fields.
                configDAO.Modules modules = new configDAO.Modules();
                modulesDataTable = modules.Load();
                modules = null;

                easyOpenedCharts openedCharts = new easyOpenedCharts();
                openedChartsDataTable = openedCharts.Load();
                openedCharts = null;

                systemPreference = new configDAO.Preference();
                bool blnSpecifyModuleIDIsZero = true;
                // System-wide preferences are loaded as the entry for module ID 0, with the flag
                // argument set to true.
                bool blnResult = systemPreference.LoadByModule(0, blnSpecifyModuleIDIsZero);

                modulePreference = new moduleConfigDAO.Preference();
                blnResult = modulePreference.Load();

                config_System = new UpdateDAO.Config_System();
                blnResult = config_System.Load();

                configDAO.Users users = new configDAO.Users();
                usersDataTable = users.Load();
                users = null;

                // Licences are built from config_System and usersDataTable, so both loads above
                // must come first. Moving this line earlier would hand the licence loader an
                // unloaded config or a null user table.
                UpdateDAO.Licenses licenses = new UpdateDAO.Licenses(config_System, usersDataTable);
                licensesDataTable = licenses.Load();
                licenses = null;

                easyChartTypes chartTypes = new easyChartTypes();
                chartTypesDataTable = chartTypes.Load();
                chartTypes = null;
            }
            catch (Exception e)
            {
                // Any exception in the loads above lands here. Tables loaded before the failure
                // keep their new values, and the rest keep whatever they held before.
                errorLogger.LogError(MODULENAME, "InitializeData()", e.Message, e.StackTrace, e);

                // The user is offered the database engine install. The result is true only if they
                // accept and the installer exits with code 0.
                bool blnAlerted = openAccessDBEngineAlert();

                if (blnAlerted == true)
                {
                    // hasRunInitializeData limits the reload to one per manager. For example: the
                    // first load fails, the user installs, the flag is set and the load runs
                    // again. If that fails too, the prompt appears again, but the flag is already
                    // true, so no third load runs.
                    if (hasRunInitializeData == false)
                    {
                        hasRunInitializeData = true;

                        InitializeData();
                    }
                }
            }
        }
        /******************************************************************************/
        /* Checks system requirements, including data access engine.                  */
        /******************************************************************************/
        public bool openAccessDBEngineAlert()
        {
            bool blnResult = false;

            DialogResult result = DialogResult.No;

            string message = "The Microsoft Office Access database engine 2007 (English) \r\n";
            message += "was not automatically installed when Easy Organizer Suite was installed.  \r\n";
            message += "Would you like to install it now?";

            string caption = "Installation Error";

            // Yes runs the installer and then reports the outcome in a second message box. Any
            // other answer returns false without installing anything.
            result = DisplayMessage(message, caption, MessageBoxButtons.YesNo);

            if (result == System.Windows.Forms.DialogResult.Yes)
            {
                // InstallDBEngine waits for the installer process to exit. This prompt, and
                // InitializeData behind it, stay blocked until then.
                blnResult = InstallDBEngine();

                caption = "DB Engine Installation";

                if (blnResult == true)
                {
                    message = "The Microsoft Office Access database engine 2007 (English) was installed correctly.";
                }
                else
                {
                    message = "There was a problem installing the Access DB Engine.  Please install the Microsoft Office Access database engine 2007 (English) program manually.  You can find more information on our website at http://www.product-site.example/freetrial.";
                }

                DisplayMessage(message, caption, MessageBoxButtons.OK);
            }
            else
            {
                blnResult = false;
            }

            return blnResult;
        }
        /******************************************************************************/
        /* Disables most of the menu items at the top of the form.                    */
        /******************************************************************************/
        public void DisableMenuItems()
        {
            // Each helper is skipped when it is not assigned. File, Edit, View and Window items
            // are passed false. Modules and Help items are passed true, so the user can still pick
            // a module or get help. Tools is called with no arguments.
            if (fileMenuUtility != null)
            {
                fileMenuUtility.EnableMenuItems(false, false, false, false, false, false);
            }

            if (editMenuUtility != null)
            {
                editMenuUtility.EnableMenuItems(false, false, false, false, false, false, false, false, false, false, false);
            }

            if (viewMenuUtility != null)
            {
                viewMenuUtility.EnableMenuItems(false);
            }

            if (toolsMenuUtility != null)
            {
                toolsMenuUtility.EnableMenuItems();
            }

            if (modulesMenuUtility != null)
            {
                modulesMenuUtility.EnableMenuItems(true);
            }

            if (windowMenuUtility != null)
            {
                windowMenuUtility.EnableMenuItems(false, false, false, false, false);
            }

            if (helpMenuUtility != null)
            {
                helpMenuUtility.EnableMenuItems(true, true, true, true, true, true, true);
            }
        }
        /******************************************************************************/
        /* Open up the ModuleSelecterForm so user can choose which modules            */
        /* the user wants to add on the easySuite workspace                           */
        /******************************************************************************/
        public void OpenModuleSelecter()
        {
            try
            {
                // Menu disabling has its own try block. A failure there is logged and the selector
                // still opens.
                DisableMenuItems();
            }
            catch (Exception e)
            {
                errorLogger.LogError(MODULENAME, "OpenModuleSelecter()", e.Message, e.StackTrace, e);
            }

            if (this.isForceClosing == false)
            {
                try
                {
                    // A disposed form cannot be shown again, so its reference is dropped. A new
                    // ModuleSelecterForm is then built from the current module, the MDI parent,
                    // modulesDataTable and the splash form. A live form is reused unchanged.
                    if ((moduleSelecter == null) || (((System.Windows.Forms.Control)moduleSelecter).IsDisposed == true))
                    {
                        moduleSelecter = null;
                    }

                    // Opens up default module selecter window
                    if ((moduleSelecter == null) || (((System.Windows.Forms.Control)moduleSelecter).IsDisposed == true))
                    {

                        moduleSelecter = new ModuleSelecterForm(currentModuleID, currentModule, mdiParent, modulesDataTable, threadedSplashForm);
                    }

                    if (moduleSelecter != null)
                    {
                        // The selector becomes an MDI child only when the parent is an MDI
                        // container. The form's own mdiParent field is set alongside the standard
                        // MdiParent property.
                        if (mdiParent.IsMdiContainer == true)
                        {
                            moduleSelecter.MdiParent = mdiParent;
                            moduleSelecter.mdiParent = mdiParent;
                        }

                        // Showing, then maximizing, then bringing to front also restores a reused
                        // selector that was minimized or behind other child windows.
                        moduleSelecter.Show();
                        moduleSelecter.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                        moduleSelecter.BringToFront();
                    }
                }
                catch (Exception e)
                {
                    errorLogger.LogError(MODULENAME, "OpenModuleSelecter()", e.Message, e.StackTrace, e);
                }
            }
        }
        /******************************************************************************/
        /* Open Activation wizard dialog using user's moduleID as input parameter     */
        /******************************************************************************/
        public DialogResult OpenActivationWizard(int moduleID)
        {
            DialogResult result = System.Windows.Forms.DialogResult.None;

            // Without an MDI parent no wizard is built. The field is normally null at that point,
            // so the method then returns None and leaves the mode unchanged.
            if (mdiParent != null)
            {
                activationWizard_Welcome = new ActivationWizardForm(moduleID, mdiParent, IActivationWizard.ActivationWizardFormType.ActivationWizardForm, modulesDataTable, licensesDataTable, usersDataTable);
            }

            if (activationWizard_Welcome != null)
            {
                // The wizard gets the system configuration before ShouldOpenActivationWizard
                // decides whether it needs to be shown.
                activationWizard_Welcome.config_System = config_System;

                bool blnShow = false;

                // If the wizard says it is not needed, the dialog is skipped and the call counts
                // as OK. If it is shown, only an OK result applies the modes; any other result is
                // returned with the mode unchanged.
                if (activationWizard_Welcome.ShouldOpenActivationWizard() == true)
                {
                    result = activationWizard_Welcome.ShowDialog();

                    if (result == System.Windows.Forms.DialogResult.OK)
                    {
                        blnShow = true;
                    }
                }
                else
                {
                    blnShow = true;
                    result = System.Windows.Forms.DialogResult.OK;
                }

                if (blnShow == true)
                {
                    activationWizard_Welcome.SetModes();
                    // SetModuleMode first maps the wizard's mode. GetCurrentMode then recomputes
                    // currentModuleMode from the licence rows, so the licence table decides the
                    // final value.
                    SetModuleMode(activationWizard_Welcome.currentMode);
                    currentModuleMode = GetCurrentMode(moduleID);
                }
            }

            // Cleared so no wizard outlives the call and the next call starts from a new form.
            activationWizard_Welcome = null;

            return result;
        }
        /******************************************************************************/
        /* Sets the current module mode                                               */
        /******************************************************************************/
        public bool SetModuleMode(IActivationWizard.Mode currentmode)
        {
            bool blnResult = false;

            // Each wizard mode maps to the module mode of the same name. Any other value falls
            // back to FreeTrial, and every branch returns true.
            switch (currentmode)
            {
                case IActivationWizard.Mode.FreeTrial:
                    currentModuleMode = easyModule.Mode.FreeTrial;

                    blnResult = true;
                    break;

                case IActivationWizard.Mode.Personal:
                    currentModuleMode = easyModule.Mode.Personal;

                    blnResult = true;
                    break;

                case IActivationWizard.Mode.Professional:
                    currentModuleMode = easyModule.Mode.Professional;

                    blnResult = true;
                    break;

                case IActivationWizard.Mode.TrialExpired:
                    currentModuleMode = easyModule.Mode.TrialExpired;

                    blnResult = true;
                    break;

                case IActivationWizard.Mode.SpecialEdition:
                    currentModuleMode = easyModule.Mode.SpecialEdition;

                    blnResult = true;
                    break;

                default:
                    currentModuleMode = easyModule.Mode.FreeTrial;

                    blnResult = true;
                    break;
            }

            return blnResult;
        }
        /******************************************************************************/
        /* Gets the current mode for the user                                         */
        /******************************************************************************/
        public easyModule.Mode GetCurrentMode(int moduleID)
        {
            // FreeTrial is kept when the module has no licence row or all checked fields are
            // empty. This method never yields TrialExpired.
            easyModule.Mode currentMode = easyModule.Mode.FreeTrial;
            UpdateDAO.Licenses licenses = new UpdateDAO.Licenses();
            DataRow row = licenses.FindByModule(licensesDataTable, moduleID);

            // The checks run in a fixed order, and each later match overwrites the earlier one. A
            // row with a special edition name and a product key gives Personal. Any edition key or
            // edition-upgrade key gives Professional, whatever the other fields hold.
            if (row != null)
            {
                if (row[licenses.FIELD_LICENSESPECIALEDITIONNAME].ToString() != "")
                {
                    currentMode = easyModule.Mode.SpecialEdition;
                }

                if (row[licenses.FIELD_LICENSEPRODUCTACTIVATIONKEY].ToString() != "")
                {
                    currentMode = easyModule.Mode.Personal;
                }

                if (row[licenses.FIELD_LICENSEEDITIONACTIVATIONKEY].ToString() != "")
                {
                    currentMode = easyModule.Mode.Professional;
                }

                if (row[licenses.FIELD_LICENSEEDITIONUPGRADEACTIVATIONKEY].ToString() != "")
                {
                    currentMode = easyModule.Mode.Professional;
                }
            }

            licenses = null;

            return currentMode;
        }
        /******************************************************************************/
        /* Close the module when user switch modules or when user closes the          */
        /* application.                                                               */
        /******************************************************************************/
        public void CloseModule(easyModule previousModule, int moduleID)
        {
            // Nothing happens without a current module. If the current module's ID matches
            // moduleID, it is closed and forgotten, with the ID reset to 0. Otherwise
            // previousModule is closed, if given, and the current module stays set.
            if (currentModule != null)
            {
                if (currentModule.currentModuleID == moduleID)
                {
                    currentModule.CloseModule();

                    currentModuleID = 0;
                    currentModule = null;
                }
                else
                {
                    if (previousModule != null)
                    {
                        previousModule.CloseModule();
                    }
                }
            }
        }
        /******************************************************************************/
        /* Hides the module (this is not CloseModule())                               */
        /******************************************************************************/
        public void HideModule(int moduleID)
        {
            if (currentModule != null)
            {
                // Only the module's direct child controls are set invisible. The module itself is
                // not closed, so ShowModule can make the same controls visible again.
                foreach (Control control in currentModule.Controls)
                {
                    control.Visible = false;
                }
            }
        }
        /******************************************************************************/
        /* Shows the module (if it has previously been hidden, i.e. HideModule() )    */
        /******************************************************************************/
        public void ShowModule(int moduleID)
        {
            if (currentModule != null)
            {
                // Every direct child is set visible, including any that were already hidden before
                // HideModule ran.
                foreach (Control control in currentModule.Controls)
                {
                    control.Visible = true;
                }
            }
        }
        /******************************************************************************/
        /* Returns the number of active modules.                                      */
        /******************************************************************************/
        public int GetNumberOfActiveModules()
        {
            int intNumButtons = 0;

            configDAO.Modules modules = new configDAO.Modules();

            if (modulesDataTable != null)
            {
                foreach (DataRow row in modulesDataTable.Rows)
                {
                    // Counts rows whose active field converts to true. Convert.ToBoolean accepts
                    // only True or False text, in any letter case, so any other text throws to the
                    // caller. The count is 0 when no table is loaded.
                    if (Convert.ToBoolean(row[modules.FIELD_MODULEISACTIVE].ToString()) == true)
                    {
                        intNumButtons++;
                    }
                }
            }

            modules = null;

            return intNumButtons;
        }
        /******************************************************************************/
        /* Calls IsAutoBackupNeeded() to determine if an automatic backup is due and  */
        /* BackupUserDataFiles() to back the user data up if so.  Returns True when   */
        /* no backup is needed, otherwise the result of BackupUserDataFiles().        */
        /******************************************************************************/
        public bool AutoBackup()
        {
            bool blnResult = false;
            bool blnIsAutoBackupNeeded = false;

            // When no backup is needed, the method reports success. Otherwise it returns the
            // result of the backup attempt.
            blnIsAutoBackupNeeded = IsAutoBackupNeeded();

            if (blnIsAutoBackupNeeded == true)
            {
                blnResult = BackupUserDataFiles();
            }
            else
            {
                blnResult = true;
            }

            return blnResult;
        }
        /******************************************************************************/
        /* Determines if an automatic backup must be performed, comparing the days    */
        /* since the last backup check with the user selected backup frequency.      */
        /* Returns True if a backup is needed, False if not or if an exception        */
        /* occurred.                                                                  */
        /******************************************************************************/
        public bool IsAutoBackupNeeded()
        {
            DateTime dateTime;
            bool blnResult = false;

            // In the preference, 99999 means back up on every check and 0 means never. Any other
            // value is an interval in days.
            const int ALWAYS = 99999;
            const string strSplit = "/";

            char[] charDelimiter = strSplit.ToCharArray();

            // Without systemPreference the method returns false. This 7-day default is replaced as
            // soon as the preference is read.
            int intNumDays = 7;

            string[] splitLastBackupDate;
            int intMonth = 0;
            int intDay = 0;
            int intYear = 0;

            try
            {
                if (systemPreference != null)
                {
                    intNumDays = systemPreference.AutoBackupDays;

                    if (intNumDays == 0)
                    {
                        blnResult = false;
                    }
                    else
                    {
                        if (intNumDays == ALWAYS)
                        {
                            blnResult = true;
                        }
                        else
                        {
                            // The last-checked string is read as month/day/year, the same order
                            // GetDateInCorrectFormat writes. Missing parts or non-numeric text
                            // throw here and reach the general catch, which logs the error and
                            // returns false.
                            splitLastBackupDate = systemPreference.AutoBackupLastChecked.Split(charDelimiter);
                            intMonth = Convert.ToInt32(splitLastBackupDate[0]);
                            intDay = Convert.ToInt32(splitLastBackupDate[1]);
                            intYear = Convert.ToInt32(splitLastBackupDate[2]);

                            // Numbers that form no real date, such as month 13, reset
                            // AutoBackupLastChecked to today in memory and force a backup.
                            try
                            {
                                dateTime = new DateTime(intYear, intMonth, intDay);
                            }
                            catch
                            {
                                systemPreference.AutoBackupLastChecked = this.GetDateInCorrectFormat(System.DateTime.Today);

                                return true;
                            }

                            // TimeSpan.Days counts whole days, and the stored date is at midnight.
                            // With a 7-day interval, a check made 6 calendar days later gives 6 at
                            // any hour and no backup. On the 7th calendar day it gives 7 and the
                            // backup runs.
                            TimeSpan timeSpan = System.DateTime.Now.Subtract(dateTime);
                            int intDifference = timeSpan.Days;

                            if (intDifference >= intNumDays)
                            {
                                blnResult = true;
                            }
                        }
                    }
                }

                return blnResult;
            }
            catch (InvalidOperationException e)
            {
                // An InvalidOperationException shows a message asking the user to install the
                // database engine manually, then returns false. All other exceptions are only
                // logged.
                errorLogger.LogError(MODULENAME, "IsAutoBackupNeeded()", e.Message, e.StackTrace, e);

                string strMessage = "The Access DB Engine is not setup correctly.  Please install the Microsoft Office Access database engine 2007 (English) program manually.  You can find more information on our website at http://www.product-site.example/freetrial.";

                DisplayMessage(strMessage, "Installation Error", System.Windows.Forms.MessageBoxButtons.OK);

                return false;
            }
            catch (Exception e)
            {
                errorLogger.LogError(MODULENAME, "IsAutoBackupNeeded()", e.Message, e.StackTrace, e);

                return false;
            }
        }
        /******************************************************************************/
        /* Backs up the user database file named in the system configuration by       */
        /* calling BackupUserDataFile().  Returns False if there is no system         */
        /* configuration, otherwise the result of BackupUserDataFile().               */
        /******************************************************************************/
        public bool BackupUserDataFiles()
        {
            bool blnResult = false;

            // Only the configured user database file is backed up. Without config_System nothing
            // is copied and false is returned.
            if (config_System != null)
            {
                blnResult = BackupUserDataFile(config_System.File_UserDB);
            }

            return blnResult;
        }
        /******************************************************************************/
        /* Operation copies the specified user data file to the user specified        */
        /* directory (Configuration module, Backup/Restore tab).  Returns False if    */
        /* the source or destination directory does not exist, otherwise True.       */
        /* Copy errors are logged.                                                    */
        /******************************************************************************/
        public bool BackupUserDataFile(string fileName)
        {
            bool blnResult = false;

            FolderFunctions folderFunctions = new FolderFunctions();

            string srcDirectory = "";

            if (this.config_System != null)
            {
                // The source path joins Directory_UserData and Directory_Data with nothing between
                // them. Without config_System it stays empty.
                srcDirectory = this.config_System.Directory_UserData + this.config_System.Directory_Data;
            }

            //check src directory existence, and if it doesn't exist then return false
            bool blnSourceDirectoryExists = folderFunctions.IsExistingDirectory(srcDirectory);

            // A missing source or destination directory ends the method with false before any copy
            // is tried.
            if (blnSourceDirectoryExists == false)
            {
                folderFunctions = null;

                return false;
            }

            string destDirectory = "";

            if (systemPreference != null)
            {
                // A forward slash is appended to the backup directory. Windows file APIs accept it
                // as a path separator.
                destDirectory = systemPreference.AutoBackup_Directory + @"/";
            }

            //check dest directory existence, and if it doesn't exist then return false
            bool blnDestinationDirectoryExists = folderFunctions.IsExistingDirectory(destDirectory);

            if (blnDestinationDirectoryExists == false)
            {
                folderFunctions = null;

                return false;
            }

            FileFunctions fileFunctions = new FileFunctions();

            // Copy failures are logged only, and the method still returns true. True therefore
            // means both directories existed, not that the file was copied.
            try
            {
                fileFunctions.CopyTo(srcDirectory, destDirectory, fileName);
            }
            catch (Exception e)
            {
                errorLogger.LogError(MODULENAME, "BackupUserDataFile()", e.Message, e.StackTrace, e);
            }

            fileFunctions = null;

            folderFunctions = null;

            blnResult = true;

            return blnResult;
        }
        /******************************************************************************/
        /* Determines if a check for updates is due, comparing the days since the     */
        /* last check with the user selected update frequency.                        */
        /******************************************************************************/
        public bool IsCheckForUpdatesNeeded()
        {
            DateTime dateTime;
            bool blnResult = false;

            // Same scheme as IsAutoBackupNeeded, using AutoUpdateDays and AutoUpdateLastChecked: 0
            // means never, 99999 means always, and other values are intervals in days.
            // DEFAULT_DAYS is replaced as soon as the preference is read.
            const int ALWAYS = 99999;
            const string strSplit = "/";
            const int DEFAULT_DAYS = 14;

            char[] charDelimiter = strSplit.ToCharArray();

            int intNumDays = DEFAULT_DAYS;

            string[] splitLastUpdateDate;
            int intMonth = 0;
            int intDay = 0;
            int intYear = 0;

            // Without a loaded preference, no update check is reported as due.
            if (systemPreference != null)
            {
                intNumDays = systemPreference.AutoUpdateDays;

                if (intNumDays == 0)
                {
                    blnResult = false;
                }
                else
                {
                    if (intNumDays == ALWAYS)
                    {
                        blnResult = true;
                    }
                    else
                    {
                        // There is no outer try here. A last-checked string with too few parts or
                        // non-numeric text throws to the caller instead of returning false.
                        splitLastUpdateDate = systemPreference.AutoUpdateLastChecked.Split(charDelimiter);
                        intMonth = Convert.ToInt32(splitLastUpdateDate[0]);
                        intDay = Convert.ToInt32(splitLastUpdateDate[1]);
                        intYear = Convert.ToInt32(splitLastUpdateDate[2]);

                        // An impossible date resets AutoUpdateLastChecked to today in memory and
                        // reports an update check as due.
                        try
                        {
                            dateTime = new DateTime(intYear, intMonth, intDay);
                        }
                        catch
                        {
                            systemPreference.AutoUpdateLastChecked = this.GetDateInCorrectFormat(System.DateTime.Today);

                            return true;
                        }

                        TimeSpan timeSpan = System.DateTime.Now.Subtract(dateTime);
                        int intDifference = timeSpan.Days;

                        // With a 14-day interval, a check 13 calendar days later gives Days 13 and
                        // returns false. The next day gives 14 and returns true.
                        if (intDifference >= intNumDays)
                        {
                            blnResult = true;
                        }
                    }
                }
            }

            return blnResult;
        }
        /******************************************************************************/
        /* Check for updates app                                                      */
        /******************************************************************************/
        public bool IsUpdateAvailable()
        {
            bool blnResult = false;

            // The update-check object is built from the current module ID, the MDI parent and the
            // loaded configuration, preference, licence and user data. It also gets
            // modulesDataTable through its manager before the check runs.
            ICheckForUpdatesWizard checkForUpdatesWizard = new ICheckForUpdatesWizard(currentModuleID, mdiParent, config_System, systemPreference, licensesDataTable, usersDataTable);
            checkForUpdatesWizard.checkForUpdatesManager.modulesDataTable = modulesDataTable;

            blnResult = checkForUpdatesWizard.IsUpdateAvailable();

            // Get the object's operation results
            this.errorCode = checkForUpdatesWizard.errorCode;
            this.errorMessage = checkForUpdatesWizard.errorMessage;
            this.isUpdateNeeded = checkForUpdatesWizard.isUpdateNeeded;
            this.isUpdateAllowed = checkForUpdatesWizard.isUpdateAllowed;
            this.latestBuildDate = checkForUpdatesWizard.latestBuildDate;
            this.latestVersion = checkForUpdatesWizard.latestVersion;
            this.latestBuild = checkForUpdatesWizard.latestBuild;

            return blnResult;
        }
        /******************************************************************************/
        /* Updates the opened charts data file.  If the user has chosen to remember   */
        /* opened charts, charts of other sessions are removed, otherwise all charts  */
        /* are removed.  Returns the result of saving the opened charts.              */
        /******************************************************************************/
        public bool SetOpenedCharts(moduleConfigDAO.Preference modulePreference)
        {
            bool blnResult = false;

            // The parameter hides the modulePreference field, so the preference passed by the
            // caller decides which branch runs.
            easyOpenedCharts openedCharts = new easyOpenedCharts();

            // With remembering on, only rows of the current sessionID survive. Otherwise every row
            // is removed. In both cases the table is then saved, and the save result is returned.
            if (modulePreference.RememberOpenedChartsAndWindowPlacement == true)
            {
                //Remove all open charts that are not in the current session id
                if (openedChartsDataTable != null)
                {
                    foreach (DataRow row in openedChartsDataTable.Rows)
                    {
                        int intOpenedChartSessionID = Convert.ToInt32(row[openedCharts.FIELD_OPENEDCHARTSESSIONID].ToString());

                        // A row tagged with any other session is removed. For example, with
                        // sessionID 1234567 a row tagged 7654321 is dropped and a row tagged
                        // 1234567 is kept.
                        if (intOpenedChartSessionID != sessionID)
                        {
                            openedCharts.Remove(openedChartsDataTable, Convert.ToInt32(row[openedCharts.FIELD_OPENEDCHARTID].ToString()));
                        }
                    }
                }
            }
            else
            {
                //Remove all open charts
                if (openedChartsDataTable != null)
                {
                    foreach (DataRow row in openedChartsDataTable.Rows)
                    {
                        openedCharts.Remove(openedChartsDataTable, Convert.ToInt32(row[openedCharts.FIELD_OPENEDCHARTID].ToString()));
                    }
                }
            }

            blnResult = openedCharts.Save(openedChartsDataTable);

            return blnResult;
        }
        /******************************************************************************/
        /* Sets the Form's window state based on what the user had the module set     */
        /* at the last program session.                                               */
        /******************************************************************************/
        public FormWindowState SetWindowStateString(string strWindowState)
        {
            FormWindowState windowState = FormWindowState.Normal;

            // Matching is exact and case-sensitive. Any text other than the three lower-case
            // names, including null or "Maximized", gives Normal. GetWindowState writes the same
            // three names, so the two methods round-trip.
            if (strWindowState == "normal")
            {
                windowState = FormWindowState.Normal;
            }

            if (strWindowState == "minimized")
            {
                windowState = FormWindowState.Minimized;
            }

            if (strWindowState == "maximized")
            {
                windowState = FormWindowState.Maximized;
            }

            return windowState;
        }
        /******************************************************************************/
        /* Gets the Form's window state from the window's state property.             */
        /******************************************************************************/
        public string GetWindowState(FormWindowState windowState)
        {
            string strWindowState = "normal";

            // Any value outside the three enum members keeps the default, normal.
            switch (windowState)
            {
                case FormWindowState.Normal:
                    strWindowState = "normal";
                    break;

                case FormWindowState.Minimized:
                    strWindowState = "minimized";
                    break;

                case FormWindowState.Maximized:
                    strWindowState = "maximized";
                    break;
            }

            return strWindowState;
        }
        /******************************************************************************/
        /* This operation initializes the print preview dialog window's settings.     */
        /******************************************************************************/
        public void InitializePrintPreviewDialog()
        {
            // The dialog is created once per manager. Later calls keep the existing dialog and any
            // settings changed on it since.
            if (printPreviewDialog == null)
            {
                printPreviewDialog = new PrintPreviewDialog();

                printPreviewDialog.ClientSize = new System.Drawing.Size(800, 600);
                printPreviewDialog.Location = new System.Drawing.Point(29, 29);
                printPreviewDialog.Name = "printPreviewDialog";
                printPreviewDialog.MinimumSize = new System.Drawing.Size(375, 250);
                printPreviewDialog.MinimumSize = new System.Drawing.Size(375, 250);
                printPreviewDialog.UseAntiAlias = true;
            }
        }
        /******************************************************************************/
        /* This operation initializes the print dialog window's settings.             */
        /******************************************************************************/
        public void InitializePrintDialog()
        {
            // Built once with new printer settings and the network option hidden. Later calls
            // reuse the same dialog.
            if (printDialog == null)
            {
                printDialog = new PrintDialog();

                printDialog.PrinterSettings = new System.Drawing.Printing.PrinterSettings();
                printDialog.ShowNetwork = false;
            }
        }
        /******************************************************************************/
        /* This operation returns the full name of the product with punctuation       */
        /* and formatting.                                                            */
        /******************************************************************************/
        public string GetFriendlyFullProgramName()
        {
            string strResult = "";

            if (config_System != null)
            {
                // The stored program name is decoded with FormatStringForDisplay, so encoded
                // apostrophes, ampersands and (TM)-style text show as characters. The result is
                // empty when no config is loaded.
                strResult = FormatStringForDisplay(config_System.ProgramName);
            }

            return strResult;
        }
        /******************************************************************************/
        /* This operation formats a given string to FormatGenerateXMLString           */
        /* format.   Ruturn the formatted string.                                     */
        /******************************************************************************/
        public string FormatStringForSave(string strText)
        {
            string strResult = strText;

            // Null or empty input is returned unchanged.
            if (string.IsNullOrEmpty(strResult) == false)
            {
                // Ampersands are encoded first, so the & in the &#10; written on the next line is
                // not encoded again. For example, Tom's 50% is saved as Tomapos;s 50#37;, and
                // FormatStringForDisplay turns that back into Tom's 50%.
                strResult = strResult.Replace("&", "amp;");
                strResult = strResult.Replace("\r\n", "&#10;");
                strResult = strResult.Replace("'", "apos;");
                // Symbol characters are stored as plain-text markers. FormatStringForDisplay turns
                // the markers back into the symbols.
                strResult = strResult.Replace("®", "(R)");
                strResult = strResult.Replace("©", "(C)");
                strResult = strResult.Replace("™", "(TM)");
                strResult = strResult.Replace("%", "#37;");

                //correct tag addition problem
                strResult = strResult.Replace("><", ">" + Environment.NewLine + "<");

                strResult = strResult.Replace("&amp;amp;", "amp;");
                strResult = strResult.Replace("&amp;amp;amp;", "amp;");
                strResult = strResult.Replace("&amp;amp;amp;amp;", "amp;");
                strResult = strResult.Replace("&amp;amp;amp;amp;amp;", "amp;");
            }

            return strResult;
        }
        /******************************************************************************/
        /* This operation formats a given string for FormatGenerateXMLString          */
        /* format for display.   Ruturn the formatted string.                         */
        /******************************************************************************/
        public string FormatStringForDisplay(string strText)
        {
            string strResult = strText;

            // Null or empty input is returned unchanged.
            if (string.IsNullOrEmpty(strResult) == false)
            {
                // Undoes FormatStringForSave. The line-break entity is restored before amp;
                // becomes & again. The markers (R), (C) and (TM) then become symbols, so a literal
                // (R) typed by a user also shows as a symbol.
                strResult = strResult.Replace("&#10;", "\r\n");
                strResult = strResult.Replace("apos;", "'");
                strResult = strResult.Replace("amp;", "&");
                strResult = strResult.Replace("(R)", "®");
                strResult = strResult.Replace("(C)", "©");
                strResult = strResult.Replace("(TM)", "™");
                strResult = strResult.Replace("#37;", "%");
                strResult = strResult.Replace("amp;trade;", "™");
                strResult = strResult.Replace("amp;amp;trade;", "™");
                // The last step changes the leading capital of one module name to lower case.
                strResult = strResult.Replace("EasyThreads", "easyThreads");
            }

            return strResult;
        }
        /******************************************************************************/
        /* Returns the date in month/day/year format                                  */
        /******************************************************************************/
        public string GetDateInCorrectFormat(System.DateTime dateTime)
        {
            string strMonth = dateTime.Month.ToString();
            string strDay = dateTime.Day.ToString();
            string strYear = dateTime.Year.ToString();

            // Parts are not zero-padded, so month 3 and day 7 give 3/7/ followed by the year.
            // IsAutoBackupNeeded and IsCheckForUpdatesNeeded split on / in the same month, day,
            // year order, so a date written here reads back correctly.
            string strLastOpenedDate = strMonth + @"/" + strDay + @"/" + strYear;

            return strLastOpenedDate;
        }
        /******************************************************************************/
        /* With a given text message, caption, and message box button, dispays the    */
        /* message box and returns the results of the display.                        */
        /******************************************************************************/
        public DialogResult DisplayMessage(string message, string caption, MessageBoxButtons messageBoxButtons)
        {
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();

            // No owner form is passed to MsgBox. The box's result is handed straight back to the
            // caller.
            DialogResult messageBoxResult = commonFormFunctions.MsgBox(null, message, caption, messageBoxButtons);

            commonFormFunctions = null;

            return messageBoxResult;
        }
        /******************************************************************************/
        /* Return the default module id from the system preferences.                  */
        /******************************************************************************/
        public int GetDefaultModuleID()
        {
            int intResult = 0;

            if (systemPreference != null)
            {
                // 0 is returned when preferences are not loaded.
                intResult = systemPreference.DefaultModuleID;
            }

            return intResult;
        }
        /******************************************************************************/
        /* Return the full program directory that easySuite has been installed to.    */
        /******************************************************************************/
        public string GetProgramDirectory()
        {
            string strResult = "";

            // A missing config is replaced by a new Config_System without calling Load. The new
            // object stays in config_System for later calls.
            if (config_System == null)
            {
                config_System = new UpdateDAO.Config_System();
            }

            if (config_System != null)
            {
                strResult = config_System.Directory_Program;
            }

            return strResult;
        }
        /******************************************************************************/
        /* Initializes the status bar with the given widths.                          */
        /******************************************************************************/
        public bool InitializeStatusBar(int width, int panelOptionsWidth)
        {
            bool blnResult = false;

            if (suiteStatusBar != null)
            {
                // The widths go straight to the status bar. False only means no status bar was
                // given to the constructor.
                suiteStatusBar.InitializeStatusBar(width, panelOptionsWidth);

                blnResult = true;
            }

            return blnResult;
        }
        /******************************************************************************/
        /*  Update the CurrentProcessPanel description                                */
        /******************************************************************************/
        public bool UpdateCurrentProcessPanel(string description)
        {
            bool blnResult = false;

            if (suiteStatusBar != null)
            {
                // False only means no status bar was given to the constructor. The description is
                // not checked here.
                suiteStatusBar.UpdateCurrentProcessPanel(description);

                blnResult = true;
            }

            return blnResult;
        }


        /******************************************************************************/
        /* Given the moduleName, get the moduleID of the given module.                */
        /******************************************************************************/
        public int GetModuleID(string moduleName)
        {
            int intResult = 0;

            configDAO.Modules modules = new configDAO.Modules();
            // The name is looked up in the loaded modules table. An unknown name returns 0.
            DataRow row = modules.Find(modulesDataTable, moduleName);
            if (row != null)
            {
                intResult = Convert.ToInt32(row[modules.FIELD_MODULEID].ToString());
            }

            modules = null;

            row = null;

            return intResult;
        }
        /******************************************************************************/
        /* Installs the DB Engine.                                                    */
        /******************************************************************************/
        public bool InstallDBEngine()
        {
            bool blnResult = false;

            string path = GetProgramDirectory();
            string filename = @"AccessDatabaseEngine.exe";

            Process p = new System.Diagnostics.Process();
            // The installer is expected in the program directory. Its path is the directory string
            // and the file name joined with nothing between them.
            p.StartInfo.FileName = path + filename;
            p.StartInfo.Arguments = "";
            p.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
            p.Start();

            // WaitForExit blocks the calling thread until the installer finishes. Exit code 0 is
            // the only result treated as success.
            p.WaitForExit();

            if (p.ExitCode == 0)
            {
                blnResult = true;
            }

            p.Dispose();

            return blnResult;
        }
        /******************************************************************************/
        /* Operation determines if the specified file exists or not.  It returns True *
         if the file does exist, and False if it does not exist or the file name is *
         empty.  The caller must specify the entire path of the file, including     *
         the drive letter (if any), the directories and the file name itself.       */
        /******************************************************************************/
        public bool IsExistingFile(string fileName)
        {
            bool blnResult = false;

            // Null or empty names return false without touching the file system. Otherwise the
            // result comes from FileFunctions.IsExistingFile.
            if (!string.IsNullOrEmpty(fileName))
            {
                FileFunctions fileFunctions = new FileFunctions();

                if (fileFunctions.IsExistingFile(fileName))
                {
                    blnResult = true;
                }

                fileFunctions = null;
            }

            return blnResult;
        }
    }
}
