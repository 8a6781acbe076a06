using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.DALController;

namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.LinksController
    {
    /// <summary>
    /// Controller for keyword links; each link is identified by the keyword, the current module and
    /// the project.
    /// </summary>
    public class KeywordProjectsLinksController : ILinksController
        {
        private const string MODULENAME = "KeywordProjectsLinksController.cs";
        //-- Construction
        public KeywordProjectsLinksController(SuiteStatusBar suitestatusbar, easyModule currentmodule)
            {
            // delimiter must already be set when this constructor runs.
            charDelimiter = delimiter.ToCharArray();
            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;
            currentModuleID = currentmodule.currentModuleID;
            }
        //-- Properties
        public string CurrentAssociationName
            {
            get
                {
                string currentAssociationName = "";
                CommonFormatFunctions commonFormatFunctions;

                // Gives an empty string when no link panel is set.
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
            programDirectory = GetProgramDirectory();
            }
        /// <summary>
        /// Reads the keyword links anew, keeping the table's unsaved changes, so a link a project's
        /// form stored since is the one Add and Delete find.
        /// </summary>
        public override void InitializeDataTable()
            {
            ModuleItemKeywords moduleItemKeywords = new ModuleItemKeywords();
            currentDataTable = DALManager.TakeInStoredRows(currentDataTable, moduleItemKeywords.Load(), moduleItemKeywords.FIELD_MODULEITEMKEYWORDID, moduleItemKeywords.FIELD_MODULEITEMKEYWORDMODULEID,
                moduleItemKeywords.FIELD_MODULEITEMKEYWORDMODULEITEMID, moduleItemKeywords.FIELD_MODULEITEMKEYWORDKEYWORDID, moduleItemKeywords.FIELD_MODULEITEMKEYWORDISDELETED);
            moduleItemKeywords = null;
            }
        public override void EnableMenuItems_File()
            {
            bool newDataEnabled = true;
            // Unlike ProjectsLinksController, Save is enabled only while there are unsaved
            // changes.
            bool saveEnabled = IsDirty;
            bool approveEnabled = true;
            bool rejectEnabled = false;
            bool emailEnabled = true;
            bool printEnabled = true;
            bool initiateReportEnabled = false;
            bool initiateSwapEnabled = true;
            bool manageImagesEnabled = false;

            // Without a module the menu state stays unchanged.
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
        /// <summary>
        /// The datatable argument is ignored; currentDataTable is saved.
        /// </summary>
        public override bool Save(DataTable datatable)
            {
            bool save = false;
            ModuleItemKeywords moduleItemKeywords = new ModuleItemKeywords();

            InitializeDataTable();
            save = moduleItemKeywords.Save(currentDataTable);
            // The links saved are accepted, as the DAO leaves that to its caller, so a later Save
            // does not send them again and the links are read anew.
            currentDataTable.AcceptChanges();
            moduleItemKeywords = null;
            return save;
            }
        /// <summary>
        /// Reads the links anew first, keeping the unsaved changes; the module ID comes from the
        /// constructor. A project the keyword has on a live link keeps that one: nothing is added.
        /// </summary>
        public override bool Add(int keywordID, int projectID)
            {
            bool add = false;
            ModuleItemKeywords moduleItemKeywords = new ModuleItemKeywords();

            InitializeDataTable();
            if (currentDataTable.Select("Convert(" + moduleItemKeywords.FIELD_MODULEITEMKEYWORDMODULEID + ", 'System.Int32') = " + currentModuleID + " and Convert(" + moduleItemKeywords.FIELD_MODULEITEMKEYWORDMODULEITEMID + ", 'System.Int32') = " + projectID
                + " and Convert(" + moduleItemKeywords.FIELD_MODULEITEMKEYWORDKEYWORDID + ", 'System.Int32') = " + keywordID + " and Convert(" + moduleItemKeywords.FIELD_MODULEITEMKEYWORDISDELETED + ", 'System.Boolean') = false").Length == 0)
                {
                add = moduleItemKeywords.Add(currentDataTable, keywordID, currentModuleID, projectID);
                }

            moduleItemKeywords = null;
            return add;
            }
        public override bool Delete(int keywordID, int projectID)
            {
            bool delete = false;
            ModuleItemKeywords moduleItemKeywords = new ModuleItemKeywords();

            // The Remove argument order is module, project, keyword, which is not the same as the
            // order in Add. The links are read anew first, so one a project's form stored since is
            // the one taken away.
            InitializeDataTable();
            delete = moduleItemKeywords.Remove(currentDataTable, currentModuleID, projectID,keywordID);
            moduleItemKeywords = null;
            return delete;
            }
        public override string GetDeleteMessage(string linkName)
            {
            string message = "Are you sure you want to delete the " + linkName + " link?";
            return message;
            }
        }
    }
