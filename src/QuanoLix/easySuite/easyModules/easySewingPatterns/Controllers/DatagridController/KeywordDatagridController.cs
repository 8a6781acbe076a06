namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.DatagridController
{
    using System.Windows.Forms;
    using System;
    using System.Data;
    using QuanoLix.easySuite.Views.StatusBarView;
    using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;

    /// <summary>
    /// Controller for the keyword grid of a module. Every edit works on the in-memory dataTable,
    /// and nothing reaches storage until Save runs.
    /// </summary>
    public class KeywordDatagridController : IDatagridController
    {
        private const string MODULENAME = "KeywordDatagridController.cs";

        // The live links Delete removed: each Save gives them their keyword's deleted flag, so those of a
        // keyword whose Delete was undone are stored live again (a Save in between accepts the changes).
        private System.Collections.Generic.List<DataRow> removedLinks = new System.Collections.Generic.List<DataRow>();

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
            bool flag = keywords.Change(this.dataTable, keywordid, name);
            this.EnableMenuItems(this.CurrentDataView);
            keywords = null;
            return this.dataTable;
        }

        /// <summary>
        /// Removes the keyword, and its links to the module's sewing patterns.
        /// </summary>
        public override void Delete(int keywordID)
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
                    if (dataRow[moduleItemKeywords.FIELD_MODULEITEMKEYWORDISDELETED].ToString().ToLower() != "true")
                    {
                        this.removedLinks.Add(dataRow);
                    }
                    moduleItemKeywords.Remove(this.moduleItemKeywordsDataTable, Convert.ToInt32(dataRow[moduleItemKeywords.FIELD_MODULEITEMKEYWORDID].ToString()));
                }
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

            foreach (DataRow link in this.removedLinks)
            {
                DataRow keyword = keywords.Find(this.dataTable, Convert.ToInt32(link[moduleItemKeywords.FIELD_MODULEITEMKEYWORDKEYWORDID].ToString()));
                if (keyword != null)
                {
                    link[moduleItemKeywords.FIELD_MODULEITEMKEYWORDISDELETED] = keyword[keywords.FIELD_KEYWORDISDELETED];
                }
            }

            retVal = keywords.Save(this.dataTable);
            if (retVal && this.moduleItemKeywordsDataTable != null)
            {
                retVal = this.SaveModuleItemKeywordData();
            }
            if (retVal)
            {
                retVal = this.SaveColumnData();
            }

            keywords = null;
            return retVal;
        }
    }
}
