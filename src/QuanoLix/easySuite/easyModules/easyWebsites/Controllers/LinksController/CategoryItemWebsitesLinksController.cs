/*
 * Keeps the links between category items and websites for the current module in one DataTable. Add
 * and Delete change that table in memory, and Save writes it through the ModuleItemCategoryItems
 * DAO. Add and Save first call InitializeDataTable, which merges the stored rows into the held
 * table with DALManager.TakeInStoredRows, so the table they work on holds both what is stored and
 * what is still pending. The module ID taken in the constructor is the one every duplicate check,
 * new row and pair delete uses. Deleting by link ID also flags the matching row in a cached
 * websites table. The two menu methods pass fixed flag sets, plus the dirty state, to the owning
 * module.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.DALController;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Controllers.LinksController
{
    /// <summary>
    /// Controller for category item to website links; currentDataTable, currentModuleID and
    /// websitesDataTable are inherited from ILinksController, whose abstract members it overrides.
    /// </summary>
    public class CategoryItemWebsitesLinksController : ILinksController
    {
        /// <summary>
        /// Name of module displayed in the Error Log or when a critical error occurs
        /// </summary>
        private const string MODULENAME = "CategoryItemWebsitesLinksController.cs";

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
        public CategoryItemWebsitesLinksController(SuiteStatusBar suitestatusbar, easyModule currentmodule)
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
            QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.ModuleItemCategoryItems moduleitemcategoryitems =
                new SystemUserDAO.ModuleItemCategoryItems();
            // The five field names passed are the link ID, module, website (module item), category
            // item and deleted-flag columns of the link table.
            this.currentDataTable = DALManager.TakeInStoredRows(this.currentDataTable, moduleitemcategoryitems.Load(), moduleitemcategoryitems.FIELD_MODULEITEMCATEGORYITEMID, moduleitemcategoryitems.FIELD_MODULEITEMCATEGORYITEMMODULEID,
                moduleitemcategoryitems.FIELD_MODULEITEMCATEGORYITEMMODULEITEMID, moduleitemcategoryitems.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID, moduleitemcategoryitems.FIELD_MODULEITEMCATEGORYITEMISDELETED);

            moduleitemcategoryitems = null;
        }

        public override void EnableMenuItems_File()
        {
            bool allowautomatingprocess = true;
            // Save as panel is enabled only while the controller reports unsaved changes; every
            // other File flag is fixed for this view.
            bool saveaspanel = this.IsDirty;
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

            // delete ends false, so the Delete item stays disabled for category item links
            // whatever the default above.
            delete = false;

            if (this.isAPanelSelected == true)
            {
                allowusersettings = true;
            }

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
        /// Writes the link table. The passed table holds the websites shown on the chart, which
        /// are only read here (a website added to the category is already stored). The links saved
        /// are accepted, as the DAO leaves that to its caller, so a later Save does not send them
        /// again.
        /// </summary>
        public override bool Save(DataTable datatable)
        {
            bool saved = false;

            QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.ModuleItemCategoryItems moduleitemcategoryitems =
                new SystemUserDAO.ModuleItemCategoryItems();
            this.InitializeDataTable();
            saved = moduleitemcategoryitems.Save(this.currentDataTable);
            this.currentDataTable.AcceptChanges();

            moduleitemcategoryitems = null;

            return saved;
        }

        /// <summary>
        /// Adds a category item link for the current module and the given website to the in-memory
        /// table; it is written only by Save. A website the category item has on a live link keeps
        /// that one: nothing is added.
        /// </summary>
        public override bool Add(int categoryItemID, int websiteID)
        {
            bool added = false;

            QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.ModuleItemCategoryItems moduleitemcategoryitems =
                new SystemUserDAO.ModuleItemCategoryItems();
            this.InitializeDataTable();
            // Each column is converted before comparing, so the match is numeric or boolean
            // whatever the column's stored type. For module 3, website 12 and category item 7, the
            // filter becomes module = 3 and website = 12 and category item = 7 and deleted =
            // false. A soft-deleted match with the flag true does not block the add, so a fresh
            // row is created. added stays false when a live match exists.
            if (this.currentDataTable.Select("Convert(" + moduleitemcategoryitems.FIELD_MODULEITEMCATEGORYITEMMODULEID + ", 'System.Int32') = " + this.currentModuleID + " and Convert(" + moduleitemcategoryitems.FIELD_MODULEITEMCATEGORYITEMMODULEITEMID + ", 'System.Int32') = " + websiteID
                + " and Convert(" + moduleitemcategoryitems.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID + ", 'System.Int32') = " + categoryItemID + " and Convert(" + moduleitemcategoryitems.FIELD_MODULEITEMCATEGORYITEMISDELETED + ", 'System.Boolean') = false").Length == 0)
            added = moduleitemcategoryitems.Add(
                this.currentDataTable,
                categoryItemID,
                this.currentModuleID,
                websiteID);

            moduleitemcategoryitems = null;

            return added;
        }

        /// <summary>
        /// Removes the link row through the DAO, then looks the link up in the same table to learn
        /// its website ID and sets the link-deleted flag on that website's row in the cached
        /// websites table.
        /// </summary>
        public override bool Delete(int moduleItemCategoryItemID)
        {
            bool deleted = false;

            QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.ModuleItemCategoryItems moduleitemcategoryitems =
                new SystemUserDAO.ModuleItemCategoryItems();
            QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.Websites websites =
                new SystemUserDAO.Websites();

            deleted = moduleitemcategoryitems.Remove(
                this.currentDataTable,
                moduleItemCategoryItemID);


            // The websites table is loaded only on the first call and reused from
            // websitesDataTable afterwards.
            if (this.websitesDataTable == null)
                this.websitesDataTable = websites.Load();
            if (this.websitesDataTable != null)
            {
                DataRow websitedatarow = null;
                // moduleitemid stays 0 when the link table is null or the link row is not found,
                // and Find is then called with 0.
                int moduleitemid = 0;
                if (this.currentDataTable != null)
                {
                    DataRow moduleitemcategoryitemdatarow = moduleitemcategoryitems.Find(this.currentDataTable, moduleItemCategoryItemID);
                    if (moduleitemcategoryitemdatarow != null)
                        moduleitemid = Convert.ToInt32(moduleitemcategoryitemdatarow[moduleitemcategoryitems.FIELD_MODULEITEMCATEGORYITEMMODULEITEMID].ToString());
                }
                // The website row is found by both the website ID and the link ID. When no row
                // matches, nothing is flagged.
                websitedatarow = websites.Find(this.websitesDataTable, moduleitemid, moduleItemCategoryItemID);
                if (websitedatarow != null)
                    websitedatarow[websites.FIELD_MODULEITEMCATEGORYITEMISDELETED] = true;
            }

            websites = null;
            moduleitemcategoryitems = null;

            return deleted;
        }

        /// <summary>
        /// Removes the live link for the current module, this website and this category item. The
        /// DAO takes module, website, category item, which is a different order from Add. The
        /// websites table is not touched here.
        /// </summary>
        public override bool Delete(int categoryItemID, int websiteID)
        {
            bool deleted = false;

            QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.ModuleItemCategoryItems moduleitemcategoryitems =
                new SystemUserDAO.ModuleItemCategoryItems();
            deleted = moduleitemcategoryitems.Remove(
                this.currentDataTable,
                this.currentModuleID,
                websiteID,
                categoryItemID);

            moduleitemcategoryitems = null;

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
