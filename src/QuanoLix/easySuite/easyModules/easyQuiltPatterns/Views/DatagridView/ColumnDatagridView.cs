/*
 * Ties the module's grid base to the saved column layouts. InitializeVariables maps the base's id,
 * name, deleted and parent fields to the column fields, with the chart type as parent. LoadTable
 * reads every layout row, and the view filter then narrows them to one chart type.
 * AddDefaultColumns lays out the grid. There are no AddCopy or AddRow overrides, so the base's
 * empty versions apply and Paste adds nothing here.
 */
using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.DatagridView
{
    /// <summary>
    /// Grid of the saved column layouts (COLUMN): heading, width and alignment of each column of
    /// the module's charts. Its parent is the chart type, so ApplyFilter(id) shows one chart's
    /// columns.
    /// </summary>
    public class ColumnDatagridView : IDatagridView
    {
        private const string MODULENAME = "ColumnDatagridView.cs";

        public ColumnDatagridView(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule, Form mdiparent, int chartTypeID)
            : base(tableName, suitestatusbar, currentmodule, mdiparent, chartTypeID)
        {
        }

        public override void InitializeVariables()
        {
            base.InitializeVariables();

            Columns columns = new Columns();

            COLUMNNAME_ID = columns.FIELD_COLUMNID;
            COLUMNNAME_ROWID = columns.FIELD_COLUMNID;
            // COLUMNNAME_NAME is the heading, so GetSort orders the layout rows by heading and
            // GetDeleteMessage names the heading.
            COLUMNNAME_NAME = columns.FIELD_COLUMNNAME;
            COLUMNNAME_ISDELETED = columns.FIELD_COLUMNISDELETED;
            // With the chart type as parent, ApplyFilter(chartTypeID) shows only that chart's
            // column rows.
            COLUMNNAME_PARENTID = columns.FIELD_COLUMNCHARTTYPEID;

            CurrentIDFieldName = columns.FIELD_COLUMNID;
            CurrentParentIDFieldName = columns.FIELD_COLUMNCHARTTYPEID;

            columns = null;
        }

        public override DataTable LoadTable()
        {
            Columns columns = new Columns();
            // Rows of all chart types come in here, because the parent filter is applied to the
            // view and not to the load.
            DataTable table = columns.Load();
            columns = null;

            return table;
        }

        public override bool SaveTable(DataTable dataTable)
        {
            Columns columns = new Columns();
            bool saved = columns.Save(dataTable);
            columns = null;

            return saved;
        }

        public override void AddDefaultColumns()
        {
            Columns columns = new Columns();

            AddColumn(Type.GetType("System.Int32"), false, columns.FIELD_COLUMNID, "ID", "0", 5, true, false, 40, HorizontalAlignment.Right);
            AddColumn(Type.GetType("System.Int32"), false, columns.FIELD_COLUMNCHARTTYPEID, "Chart Type", "0", 5, true, false, 70, HorizontalAlignment.Right);
            // This column holds the name of the grid column that a layout row describes. The
            // heading, width and alignment that follow are that column's saved settings.
            AddColumn(Type.GetType("System.String"), false, columns.FIELD_COLUMNMAPPINGNAME, "Column", "", 255, true, false, 180, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.String"), true, columns.FIELD_COLUMNNAME, "Heading", "", 255, false, false, 160, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.Int32"), true, columns.FIELD_COLUMNWIDTH, "Width", "0", 5, false, false, 60, HorizontalAlignment.Right);
            AddColumn(Type.GetType("System.String"), true, columns.FIELD_COLUMNALIGNMENT, "Alignment", "", 50, false, false, 80, HorizontalAlignment.Left);
            // The deleted flag has an empty heading and width 0, as in the other grids, so it
            // stays hidden and is never listed for customizing.
            AddColumn(Type.GetType("System.Boolean"), true, columns.FIELD_COLUMNISDELETED, "", "false", 1, false, false, 0, HorizontalAlignment.Center);
            AddTableStyle();

            columns = null;
        }
    }
}
