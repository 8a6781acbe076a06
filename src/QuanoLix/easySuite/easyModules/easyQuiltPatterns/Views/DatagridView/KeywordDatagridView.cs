/*
 * Lets the module's keywords be edited in a grid built on IDatagridView. InitializeVariables tells
 * the base class which keyword fields serve as id, row id, name and deleted flag.
 * AddDefaultColumns lays out the ID, keyword and deleted-flag columns. LoadTable fills the grid
 * with the current module's keywords, and SaveTable writes them back. New rows come through
 * AddRowToChart and AddRow, which pass the insert to the base class's addToView and then select
 * the added row.
 */
using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.DatagridView
{
    /// <summary>
    /// Grid of the module's keywords (KEYWORD linked to the module).
    /// </summary>
    public class KeywordDatagridView : IDatagridView
    {
        private const string MODULENAME = "KeywordDatagridView.cs";

        public KeywordDatagridView(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule, Form mdiparent, int chartTypeID)
            : base(tableName, suitestatusbar, currentmodule, mdiparent, chartTypeID)
        {
        }

        public override void InitializeVariables()
        {
            // The base setup runs first, so the keyword field names assigned below come after
            // anything it sets.
            base.InitializeVariables();

            Keywords keywords = new Keywords();

            // ID and row id both point at the keyword id field, so a row is identified by its
            // keyword id.
            COLUMNNAME_ID = keywords.FIELD_KEYWORDID;
            COLUMNNAME_ROWID = keywords.FIELD_KEYWORDID;
            COLUMNNAME_NAME = keywords.FIELD_KEYWORDNAME;
            COLUMNNAME_ISDELETED = keywords.FIELD_KEYWORDISDELETED;
            COLUMNNAME_PARENTID = "";

            CurrentIDFieldName = keywords.FIELD_KEYWORDID;
            CurrentParentIDFieldName = "";

            keywords = null;
        }

        public override DataTable LoadTable()
        {
            Keywords keywords = new Keywords();
            DataTable table = null;

            // Without a current module there is no module id to load by, so null is returned
            // instead of a table.
            if (currentModule != null)
            {
                table = keywords.LoadByModule(currentModule.currentModuleID);
            }

            keywords = null;

            return table;
        }

        public override bool SaveTable(DataTable dataTable)
        {
            Keywords keywords = new Keywords();
            bool saved = keywords.Save(dataTable);
            keywords = null;

            return saved;
        }

        public override void AddDefaultColumns()
        {
            Keywords keywords = new Keywords();

            AddColumn(Type.GetType("System.Int32"), false, keywords.FIELD_KEYWORDID, "ID", "0", 5, true, false, 40, HorizontalAlignment.Right);
            AddColumn(Type.GetType("System.String"), false, keywords.FIELD_KEYWORDNAME, "Keyword", "", 255, false, false, 220, HorizontalAlignment.Left);
            // The deleted-flag column defaults to false and is given a width of 0.
            AddColumn(Type.GetType("System.Boolean"), true, keywords.FIELD_KEYWORDISDELETED, "", "false", 1, false, false, 0, HorizontalAlignment.Center);
            AddTableStyle();

            keywords = null;
        }

        /// <summary>
        /// Adds a new keyword of the module, named "New Keyword", and selects it for editing.
        /// </summary>
        public override void AddRowToChart()
        {
            // A new keyword needs the module id, so nothing is added while no module is set.
            if (currentModule != null)
            {
                AddRow(-1, currentModule.currentModuleID, "New Keyword");
            }
        }

        /// <summary>
        /// Adds a keyword of the module and selects it.
        /// </summary>
        public override void AddRow(int rowIndex, int moduleid, string name)
        {
            Keywords keywords = new Keywords();

            // Both the add and the selection are skipped until a table has been loaded.
            if (this.dataTable != null)
            {
                addToView(() => keywords.Add(this.dataTable, moduleid, name));
                selectAddedRow(rowIndex);
            }

            keywords = null;
        }
    }
}
