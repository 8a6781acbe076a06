/*
 * Keeps the links between keywords and websites for the current module in one DataTable. Add and
 * Delete edit that table in memory, and Save writes it through the ModuleItemKeywords DAO. Add and
 * Save first call InitializeDataTable, which merges the stored rows into the held table with
 * DALManager.TakeInStoredRows, so pending edits survive the reload. The module ID taken in the
 * constructor scopes every duplicate check, new row and delete. The menu methods send fixed flag
 * sets to the owning module.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.DALController;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Controllers.LinksController
{
    /// <summary>
    /// Controller for keyword to website links; currentDataTable and currentModuleID are inherited
    /// from ILinksController, whose abstract members it overrides.
    /// </summary>
    public class KeywordWebsitesLinksController : ILinksController
    {
        /// <summary>
        /// Name of module displayed in the Error Log or when a critical error occurs
        /// </summary>
        private const string MODULENAME = "KeywordWebsitesLinksController.cs";

        #region Properties
        /// <summary>
        /// Returns the current link panel's text formatted by FormatStringForDisplay, or an empty
        /// string when no panel is current.
        /// </summary>
        public string CurrentAssociationName
        {
            get
            {
                string associationname = "";
                if (CurrentLinkPanel != null)
                {
                    QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions commonformatfunctions = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();
                    if (CurrentLinkPanel != null)
                        associationname = commonformatfunctions.FormatStringForDisplay(CurrentLinkPanel.Text);

                    commonformatfunctions = null;
                }

                return associationname;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// currentmodule must not be null, because its currentModuleID is read directly and a null
        /// would throw a NullReferenceException.
        /// </summary>
        public KeywordWebsitesLinksController(SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            // charDelimiter holds the inherited delimiter string split into its characters.
            this.charDelimiter = this.delimiter.ToCharArray();
            this.suiteStatusBar = suitestatusbar;
            this.currentModule = currentmodule;

            this.currentModuleID = currentmodule.currentModuleID;
        }
        #endregion

        #region Controllers
        public override void InitializeVariables()
        {
            this.programDirectory = this.GetProgramDirectory();
        }

        /// <summary>
        /// Reads the link table anew, keeping its unsaved changes, so a link a website's form
        /// stored since is the one Add finds.
        /// </summary>
        public override void InitializeDataTable()
        {
            QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.ModuleItemKeywords moduleitemkeywords =
                new SystemUserDAO.ModuleItemKeywords();
            // The five field names passed are the link ID, module, website (module item), keyword
            // and deleted-flag columns of the keyword link table.
            this.currentDataTable = DALManager.TakeInStoredRows(this.currentDataTable, moduleitemkeywords.Load(), moduleitemkeywords.FIELD_MODULEITEMKEYWORDID, moduleitemkeywords.FIELD_MODULEITEMKEYWORDMODULEID,
                moduleitemkeywords.FIELD_MODULEITEMKEYWORDMODULEITEMID, moduleitemkeywords.FIELD_MODULEITEMKEYWORDKEYWORDID, moduleitemkeywords.FIELD_MODULEITEMKEYWORDISDELETED);

            moduleitemkeywords = null;
        }

        public override void EnableMenuItems_File()
        {
            bool allowautomatingprocess = true;
            // Save as panel stays disabled here even when there are unsaved changes; all File
            // flags are fixed for this view.
            bool saveaspanel = false;
            bool saveassummary = true;
            bool allowexport = false;
            bool closelinkspanel = true;
            bool gotowebsites = true;
            bool gotoeditwebsite = false;
            bool closesummary = true;
            bool print = false;

            if (this.currentModule != null)
            {
                this.currentModule.EnableMenuItems_File(
                    allowautomatingprocess,
                    saveaspanel, 
                    saveassummary,
                    allowexport,
                    closelinkspanel,
                    gotowebsites,
                    gotoeditwebsite,
                    closesummary,
                    print
                    );
            }
        }

        public override void EnableMenuItems_Tools()
        {
            // The system table items are set first, then the linkage items below.
            this.EnableMenuItems_Tools_SystemTables();

            //Linkage
            bool add = true;
            bool openlinkage = true;
            bool edit = true;
            bool copy = true;
            bool delete = true;
            bool allowusersettings = true;
            bool filter = true;
            bool allowautomatingprocess = true;
            bool showlinkinformation = true;
            bool export = false;
            bool showsummarytopanel = false;
            bool showsummarytable = true;
            bool upproject = false;
            bool downproject = true;

            // Unlike the category item controller, Delete stays enabled, so links can be removed
            // from the Tools menu.
            if (this.currentModule != null)
            {
                this.currentModule.EnableMenuItems_Tools(
                    add,
                    openlinkage,
                    edit,
                    copy,
                    delete,
                    allowusersettings,
                    filter,
                    allowautomatingprocess,
                    showlinkinformation,
                    export,
                    showsummarytopanel,
                    showsummarytable,
                    upproject,
                    downproject
                );
            }
        }
        #endregion

        #region Execution functions
        /// <summary>
        /// The datatable argument is not used; only the keyword link table held by this controller
        /// is saved. The links saved are accepted, as the DAO leaves that to its caller, so a later
        /// Save does not send them again.
        /// </summary>
        public override bool Save(DataTable datatable)
        {
            bool saved = false;

            QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.ModuleItemKeywords moduleitemkeywords =
                new SystemUserDAO.ModuleItemKeywords();
            // The table is refreshed before the DAO writes it, so rows stored since the last load
            // are in the table together with the pending edits.
            this.InitializeDataTable();
            saved = moduleitemkeywords.Save(this.currentDataTable);
            this.currentDataTable.AcceptChanges();

            moduleitemkeywords = null;

            return saved;
        }

        /// <summary>
        /// Adds a keyword link for the current module and the given website to the in-memory table;
        /// it is written only by Save. A website the keyword has on a live link keeps that one:
        /// nothing is added.
        /// </summary>
        public override bool Add(int keywordID, int websiteID)
        {
            bool added = false;

            QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.ModuleItemKeywords moduleitemkeywords =
                new SystemUserDAO.ModuleItemKeywords();
            this.InitializeDataTable();
            // Each column is converted before comparing, so the match holds whatever the column's
            // stored type. For module 3, website 12 and keyword 5, the filter becomes module = 3
            // and website = 12 and keyword = 5 and deleted = false. A soft-deleted match with the
            // flag true does not block a new row. added stays false when a live match exists.
            if (this.currentDataTable.Select("Convert(" + moduleitemkeywords.FIELD_MODULEITEMKEYWORDMODULEID + ", 'System.Int32') = " + this.currentModuleID + " and Convert(" + moduleitemkeywords.FIELD_MODULEITEMKEYWORDMODULEITEMID + ", 'System.Int32') = " + websiteID
                + " and Convert(" + moduleitemkeywords.FIELD_MODULEITEMKEYWORDKEYWORDID + ", 'System.Int32') = " + keywordID + " and Convert(" + moduleitemkeywords.FIELD_MODULEITEMKEYWORDISDELETED + ", 'System.Boolean') = false").Length == 0)
            added = moduleitemkeywords.Add(
                this.currentDataTable,
                keywordID,
                this.currentModuleID,
                websiteID);

            moduleitemkeywords = null;

            return added;
        }

        /// <summary>
        /// Removes the live link for the current module, this website and this keyword from the
        /// in-memory table. The DAO takes module, website, keyword, which is a different order from
        /// Add. The change is stored only when Save runs.
        /// </summary>
        public override bool Delete(int keywordID, int websiteID)
        {
            bool deleted = false;

            QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.ModuleItemKeywords moduleitemkeywords =
                new SystemUserDAO.ModuleItemKeywords();
            deleted = moduleitemkeywords.Remove(
                this.currentDataTable,
                this.currentModuleID,
                websiteID,
                keywordID);

            moduleitemkeywords = null;

            return deleted;
        }

        /// <summary>
        /// The link name is inserted verbatim into the confirmation text.
        /// </summary>
        public override string GetDeleteMessage(string linkName)
        {
            string message = "Are you sure you want to delete the " + linkName + " link?";
            return message;
        }
        #endregion
    }
}
