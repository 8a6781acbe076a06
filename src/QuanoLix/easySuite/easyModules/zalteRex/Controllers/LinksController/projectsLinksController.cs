/*
 * Manages the project list itself: it loads the projects into a DataTable, adds and removes them
 * through the Projects DAO and writes the table back on Save. It also tells the module which File
 * and Tools menu items to enable while this controller is active. As in the other link
 * controllers, InitializeDataTable reads from the store only while no table is held. Add and the
 * two-argument Delete replace the held table with the caller's. Neither Add nor Delete saves, so
 * their changes reach the store only through Save.
 */
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.LinksController
    {
    public class ProjectsLinksController : ILinksController
        {
        private const string MODULENAME = "ProjectsLinksController.cs";
        //-- Construction
        public ProjectsLinksController(SuiteStatusBar suitestatusbar, easyModule currentmodule)
            {
            charDelimiter = delimiter.ToCharArray();
            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;
            // currentmodule must not be null, as its module ID is read here and kept.
            currentModuleID = currentmodule.currentModuleID;
            }
        //-- Properties
        public string CurrentAssociationName
            {
            get
                {
                string currentAssociationName = "";
                CommonFormatFunctions commonFormatFunctions;

                // Empty when no link panel is set; otherwise the panel's text as
                // FormatStringForDisplay formats it.
                if (CurrentLinkPanel != null)
                    {
                    commonFormatFunctions = new CommonFormatFunctions();
                    if (CurrentLinkPanel != null)
                        {
                        currentAssociationName = commonFormatFunctions.FormatStringForDisplay(CurrentLinkPanel.Text);
                        }
                    commonFormatFunctions = null;
                    }
                return currentAssociationName;
                }
            }
        //-- Methods
        public override void InitializeVariables()
            {
            // Only the program directory is set here; unlike the inventory and wish list
            // controllers, no ID column name is assigned.
            programDirectory = GetProgramDirectory();
            }
        public override void InitializeDataTable()
            {
            // Reads the projects once; a table set later by Add or Delete is kept and not reloaded
            // here.
            if (currentDataTable == null)
                {
                Projects projects = new Projects();
                currentDataTable = projects.Load();
                projects = null;
                }
            }
        public override void EnableMenuItems_File()
            {
            bool newDataEnabled = true;
            // Save stays disabled here whatever the table holds, while the keyword links
            // controller ties it to IsDirty.
            bool saveEnabled = false;
            bool approveEnabled = true;
            bool rejectEnabled = false;
            bool emailEnabled = true;
            bool printEnabled = true;
            bool initiateReportEnabled = false;
            bool initiateSwapEnabled = true;
            bool manageImagesEnabled = false;

            // Without a module, no menu item is changed. The flags are handed over in the order
            // the module's EnableMenuItems_File takes them.
            if (currentModule != null)
                {
                currentModule.EnableMenuItems_File(newDataEnabled,
                                                    saveEnabled,
                                                    approveEnabled,
                                                    rejectEnabled,
                                                    emailEnabled,
                                                    printEnabled,
                                                    initiateReportEnabled,
                                                    initiateSwapEnabled,
                                                    manageImagesEnabled);
                }
            }
        public override void EnableMenuItems_Tools()
            {
            // The system table items are set first, and then the fourteen flags below are passed
            // to the module. Calculator, notepad and change appearance are off, and the rest are
            // on.
            EnableMenuItems_Tools_SystemTables();
            bool fullScreenModeEnabled = true;
            bool goToFirstEnabled = true;
            bool goToPreviousEnabled = true;
            bool goToNextEnabled = true;
            bool goToLastEnabled = true;
            bool systemSettingsEnabled = true;
            bool manageProjectSizesEnabled = true;
            bool manageProjectRatingsEnabled = true;
            bool calendarEnabled = true;
            bool calculatorEnabled = false;
            bool notepadEnabled = false;
            bool newInstanceEnabled = true;
            bool changeAppearanceEnabled = false;
            bool moduleSettingsEnabled = true;

            if (currentModule != null)
                {
                currentModule.EnableMenuItems_Tools(fullScreenModeEnabled,
                                                    goToFirstEnabled,
                                                    goToPreviousEnabled,
                                                    goToNextEnabled,
                                                    goToLastEnabled,
                                                    systemSettingsEnabled,
                                                    manageProjectSizesEnabled,
                                                    manageProjectRatingsEnabled,
                                                    calendarEnabled,
                                                    calculatorEnabled,
                                                    notepadEnabled,
                                                    newInstanceEnabled,
                                                    changeAppearanceEnabled,
                                                    moduleSettingsEnabled);
                }
            }
        public override bool Save(DataTable datatable)
            {
            bool save = false;
            Projects projects = new Projects();

            // Writes the held table, with every Add and Delete made since the last save, and
            // returns the DAO's result.
            save = projects.Save(currentDataTable);
            projects = null;
            return save;
            }
        public override bool Add(DataTable dataTable, string name, string description, int ratingID, string imageFileName, string embeddedImage)
            {
            bool add = false;
            Projects projects = new Projects();

            currentDataTable = dataTable;
            // Only the caller's table gets the new project. Nothing is saved and CurrentID is not
            // set, unlike the inventory and wish list Add.
            add = projects.Add(currentDataTable,
                                name,
                                description,
                                ratingID,
                                imageFileName,
                                embeddedImage);
            projects = null;
            return add;
            }
        public override bool Delete(DataTable dataTable, int projectID)
            {
            bool delete = false;

            // Makes the caller's table the held one, so the one-argument Delete removes the
            // project from it.
            currentDataTable = dataTable;
            delete = Delete(projectID);
            return delete;
            }
        public override bool Delete(int projectID)
            {
            bool delete = false;
            Projects projects = new Projects();

            // The removal stays in the table until Save runs.
            delete = projects.Remove(currentDataTable, projectID);
            projects = null;
            return delete;
            }
        public override string GetDeleteMessage(string linkName)
            {
            // For linkName "Garden", this returns "Are you sure you want to delete the Garden
            // link?", which says link where the inventory and wish list messages say project.
            string message = "Are you sure you want to delete the " + linkName + " link?";
            return message;
            }
        }
    }
