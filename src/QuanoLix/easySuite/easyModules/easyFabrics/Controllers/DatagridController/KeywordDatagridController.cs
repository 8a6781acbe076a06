namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.DatagridController
{
    using System.Windows.Forms;
    using System;
    using System.Data;
    using QuanoLix.easySuite.Views.StatusBarView;
    using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;

    /// <summary>
    /// Controller for the keyword grid of a module. Every edit works on the in-memory dataTable,
    /// and nothing reaches storage until Save runs.
    /// </summary>
    public class KeywordDatagridController : IDatagridController
    {
        private const string MODULENAME = "KeywordDatagridController.cs";

        // This module's keyword links, read when a keyword is deleted and saved with the keywords.
        private DataTable moduleKeywordsDataTable;

        public KeywordDatagridController(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            this.TableName = tableName;
            this.suiteStatusBar = suitestatusbar;
            this.currentModule = currentmodule;
            // The chart type must be set before SetChartTypeID, which is called right after it.
            this.CurrentChartType = IDatagridController.ChartTypes.Keywords;
            this.SetChartTypeID();
        }

        public override void InitializeVariables()
        {
            Keywords keywords = new Keywords();
            this.COLUMNNAME_ID = keywords.FIELD_KEYWORDID;
            this.COLUMNNAME_ROWID = keywords.FIELD_KEYWORDID;
            this.COLUMNNAME_NAME = keywords.FIELD_KEYWORDNAME;
            this.COLUMNNAME_LASTUPDATED = keywords.FIELD_KEYWORDLASTUPDATED;
            this.COLUMNNAME_ISDELETED = keywords.FIELD_KEYWORDISDELETED;
            this.SetProgramDirectory();
            this.CurrentEditionType = (IDatagridController.EditionType)Enum.Parse(typeof(IDatagridController.EditionType), this.CurrentEditionTypeName);
            this.CurrentIDFieldName = keywords.FIELD_KEYWORDID;
            // Keywords belong to a module, so the module ID acts as the parent ID.
            this.CurrentParentIDFieldName = keywords.FIELD_KEYWORDMODULEID;
            this.CurrentGrandparentIDFieldName = "";
            this.initializeColumnWidths();
            keywords = null;
        }

        /// <summary>
        /// Adds a keyword of the module; the grid's table was loaded by module, so Save links it.
        /// </summary>
        public override void Add(int moduleid, string name)
        {
            Keywords keywords = new Keywords();
            bool flag = keywords.Add(this.dataTable, moduleid, name);
            this.EnableMenuItems(this.CurrentDataView);
            keywords = null;
        }

        public override DataTable Update(int keywordid, int moduleid, string name)
        {
            Keywords keywords = new Keywords();
            bool flag = keywords.Change(this.dataTable, keywordid, moduleid, name);
            this.EnableMenuItems(this.CurrentDataView);
            keywords = null;
            return this.dataTable;
        }

        /// <summary>
        /// Removes the keyword the grid deletes, its links to the module's fabrics and its link to the module.
        /// </summary>
        public override void DeleteRow(int keywordID)
        {
            Keywords keywords = new Keywords();
            ModuleItemKeywords moduleItemKeywords = new ModuleItemKeywords();

            bool flag = keywords.Remove(this.dataTable, keywordID);

            if (flag && currentModule != null)
            {
                if (this.moduleItemKeywordsDataTable == null)
                {
                    this.moduleItemKeywordsDataTable = moduleItemKeywords.LoadByModule(currentModule.currentModuleID);
                }
                foreach (DataRow dataRow in this.moduleItemKeywordsDataTable.Select("Convert(" + moduleItemKeywords.FIELD_MODULEITEMKEYWORDKEYWORDID + ", 'System.Int32') = " + keywordID))
                {
                    moduleItemKeywords.Remove(this.moduleItemKeywordsDataTable, Convert.ToInt32(dataRow[moduleItemKeywords.FIELD_MODULEITEMKEYWORDID].ToString()));
                }

                // The keyword's link to this module goes with it.
                ModuleKeywords moduleKeywords = new ModuleKeywords();
                if (this.moduleKeywordsDataTable == null)
                {
                    this.moduleKeywordsDataTable = moduleKeywords.Load();
                }
                // A keyword added since the links were read has its link written at once
                // (Keywords.AddModuleKeyword): the links the table lacks are taken in from the store first.
                foreach (DataRow link in moduleKeywords.Load().Select(moduleKeywords.FIELD_MODULEKEYWORDKEYWORDID + " = " + keywordID))
                {
                    if (this.moduleKeywordsDataTable.Select(moduleKeywords.FIELD_MODULEKEYWORDID + " = " + link[moduleKeywords.FIELD_MODULEKEYWORDID]).Length == 0)
                    {
                        this.moduleKeywordsDataTable.ImportRow(link);
                    }
                }
                moduleKeywords.Remove(this.moduleKeywordsDataTable, currentModule.currentModuleID, keywordID);
            }

            this.EnableMenuItems(this.CurrentDataView);
            keywords = null;
            moduleItemKeywords = null;
        }

        /// <summary>
        /// Saves the keywords, then the links removed with them, then the column data; each step
        /// runs only if the one before succeeded.
        /// </summary>
        public override bool Save()
        {
            bool retVal = false;
            Keywords keywords = new Keywords();
            ModuleItemKeywords moduleItemKeywords = new ModuleItemKeywords();
            ModuleKeywords moduleKeywords = new ModuleKeywords();

            // The links DeleteRow removed take their keyword's deleted flag, so those of a keyword whose
            // Delete was undone are stored live again (a link stored deleted before stays deleted).
            this.setLinksDeletedAsTheirKeywords(this.moduleItemKeywordsDataTable, moduleItemKeywords.FIELD_MODULEITEMKEYWORDKEYWORDID, moduleItemKeywords.FIELD_MODULEITEMKEYWORDISDELETED);
            this.setLinksDeletedAsTheirKeywords(this.moduleKeywordsDataTable, moduleKeywords.FIELD_MODULEKEYWORDKEYWORDID, moduleKeywords.FIELD_MODULEKEYWORDISDELETED);

            retVal = keywords.Save(this.dataTable);
            if (retVal && this.moduleItemKeywordsDataTable != null)
            {
                retVal = this.SaveModuleItemKeywordData();
            }
            if (retVal && this.moduleKeywordsDataTable != null)
            {
                retVal = new ModuleKeywords().Save(this.moduleKeywordsDataTable);
            }
            if (retVal)
            {
                retVal = this.SaveColumnData();
            }

            keywords = null;
            return retVal;
        }

        private void setLinksDeletedAsTheirKeywords(DataTable links, string keywordIDFieldName, string isDeletedFieldName)
        {
            Keywords keywords = new Keywords();
            if (links != null)
            {
                foreach (DataRow link in links.Select("", "", DataViewRowState.ModifiedCurrent))
                {
                    DataRow keyword = keywords.Find(this.dataTable, Convert.ToInt32(link[keywordIDFieldName].ToString()));
                    if (keyword != null && link[isDeletedFieldName, DataRowVersion.Original].ToString().ToLower() != "true")
                    {
                        link[isDeletedFieldName] = keyword[keywords.FIELD_KEYWORDISDELETED];
                    }
                }
            }
            keywords = null;
        }
    }
}
