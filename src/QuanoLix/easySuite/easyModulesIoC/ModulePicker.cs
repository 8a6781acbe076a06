using System.Data;
using System.Linq;

using System.Windows.Forms;

using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Views.ThreadedSplashView;

namespace QuanoLix.easySuite.easyModulesIoC
{
    /// <summary>
    /// The class contains methods to router requests for modules of each type to easyModules section
    /// </summary>
    public class ModulePicker
    {
        #region Constructors
        // Constructor to pass what we need to inherit to the easyModulePicker class   
        public ModulePicker(DataTable modulesdatatable, DataTable licensesdatatable, DataTable usersdatatable, DataTable charttypesdatatable)
        {
            // The tables are stored by reference, so every module built by this picker shares the
            // same DataTable objects and sees changes any of them makes.
            modulesDataTable = modulesdatatable;
            licensesDataTable = licensesdatatable;
            usersDataTable = usersdatatable;

            chartTypesDataTable = charttypesdatatable;
        } // Constructor to pass what we need to inherit to the easyModulePicker class

        #endregion // Constructors

        // fields passed on to the modules
        public DataTable modulesDataTable;   // Internal easyModulesDatatable
        public DataTable licensesDataTable;  // Internal easyModulesLicensesDatatable, retrieved from db
        public DataTable usersDataTable;     // Internal easyUsersDatatable, retrieved from db
        public DataTable chartTypesDataTable;     // Internal chart types datatable

        /// <summary>
        /// Method to create instances of easyModules on the fly given their moduleID
        /// </summary>
        /// <param name="moduleID"></param>
        /// <param name="mdiparent">Parent upon which the module will be docked</param>
        /// <returns></returns>
        public easyModule GetCurrentModule(int moduleID, SuiteStatusBar suitestatusbar, Form mdiparent, int currentsessionid, OpenFileDialog openFileDialog, ThreadedSplashForm threadedSplashForm)
        {
            // The value stays null unless a case assigns it, which is what makes cases 4 and 8 to
            // 17 return null while every other number yields a module.
            easyModule currentModule = null; // needed so we can return the main form with its menus, toolbars and all

            // retrieve the current module inheriting from easyModule and assign to internal currentModule, with:
            // name of form
            // mdi parent to take control of
            // current user's role to limit menus, buttons and functionality based on the role's privileges

            switch (moduleID)
            {
                case 1: // easyThreads
                    // easyThreads is the only module that receives the shared OpenFileDialog, and
                    // the only one that is not given the chart types table.
                    currentModule = new easyModules.easyThreads.easyThread(suitestatusbar, mdiparent, currentsessionid, openFileDialog, modulesDataTable, licensesDataTable, usersDataTable, threadedSplashForm);
                    break;

                case 2: // easyEmb
                    // easyEmb is the only module that receives the chart types table, so it has to
                    // be set before this number is requested.
                    currentModule = new easyModules.easyEmbFile.easyEmbFile(suitestatusbar, mdiparent, currentsessionid, modulesDataTable, licensesDataTable, usersDataTable, chartTypesDataTable, threadedSplashForm);
                    break;

                case 3: // zalteRex
                    currentModule = new easyModules.zalteRex.easyProject(suitestatusbar, mdiparent, currentsessionid, modulesDataTable, licensesDataTable, usersDataTable, threadedSplashForm);
                    break;

                // Number 4 is matched but builds no module, so it also returns null just like the
                // reserved range.
                case 4: // easyThreadChannels
                    break;

                case 5: // easyFabrics
                    currentModule = new easyModules.easyFabrics.easyFabric(suitestatusbar, mdiparent, currentsessionid, modulesDataTable, licensesDataTable, usersDataTable, threadedSplashForm);
                    break;

                case 6: // easyQuilt
                    currentModule = new easyModules.easyQuiltPatterns.easyQuiltPattern(suitestatusbar, mdiparent, currentsessionid, modulesDataTable, licensesDataTable, usersDataTable, threadedSplashForm);
                    break;

                case 7: // easyWebsite
                    currentModule = new easyModules.easyWebsites.easyWebsite(suitestatusbar, mdiparent, currentsessionid, modulesDataTable, licensesDataTable, usersDataTable, threadedSplashForm);
                    break;

                // Reserved numbers 8 to 17 open nothing, so the caller gets null back and must
                // check for it before using the module.
                case 8: //Reserved
                case 9: //Reserved
                case 10: //Reserved
                case 11: //Reserved
                case 12: //Reserved
                case 13: //Reserved
                case 14: //Reserved
                case 15: //Reserved
                case 16: //Reserved
                case 17: //Reserved
                    break;

                case 19: //easySewingPatterns
                    currentModule = new easyModules.easySewingPatterns.easySewingPattern(suitestatusbar, mdiparent, currentsessionid, modulesDataTable, licensesDataTable, usersDataTable, threadedSplashForm);
                    break;
                // Any number not listed here, including 0, negative values and 18, falls through
                // to this default and opens easyThreads rather than returning null.
                default:
                    currentModule = new easyModules.easyThreads.easyThread(suitestatusbar, mdiparent, currentsessionid, openFileDialog, modulesDataTable, licensesDataTable, usersDataTable, threadedSplashForm);
                    break;
            }

            // A new module instance is built on each call; nothing is cached, so two requests for
            // the same number give two separate windows.
            return currentModule;

        }

    }
}
