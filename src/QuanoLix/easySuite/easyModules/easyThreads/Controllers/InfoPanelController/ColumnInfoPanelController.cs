/*
 * Backs an info panel that lists chart types while grid column definitions are added and edited.
 * The chart-type table is loaded once into parentDataTable and currentDataTable, keyed by
 * chart-type ID with no sort column. The current row is a chart type found by name, or the first
 * row. Add and Edit pass column settings such as mapping name, width and alignment through Columns
 * into the attached grid view's table.
 */
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite;
using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;
using QuanoLix.easySuite.Views.StatusBarView;

namespace  QuanoLix.easySuite.easyModules.easyThreads.Controllers.InfoPanelController
{
    public class ColumnInfoPanelController : IInfoPanelController
    {
        private const string MODULENAME = "ColumnInfoPanelController.cs";

        public ColumnInfoPanelController(SuiteStatusBar suitestatusbar, IDatagridView currentdatagrid, easyModule currentmodule)
        {
            suiteStatusBar = suitestatusbar;
            currentDatagridView = currentdatagrid;
            currentModule = currentmodule;
            InitializeVariables();
            InitializeData();
        }

        /// <summary>
        /// A non-empty name sets the current row to the result of ChartTypes.Find. An empty name
        /// takes the first row, or keeps the old row when the table is null or empty. The field is
        /// returned.
        /// </summary>
        public override DataRow SetCurrentDataRow(string name)
        {
            DataRow datarow = null;
            if (name != "")
            {
                ChartTypes chartTypes = new ChartTypes();
                datarow = chartTypes.Find(currentDataTable, name);
                chartTypes = null;
                currentDataRow = datarow;
            }
            else
            {
                if (currentDataTable != null)
                {
                    if (currentDataTable.Rows.Count > 0)
                    {
                        currentDataRow = currentDataTable.Rows[0];
                    }
                }
            }

            return currentDataRow;
        }

        public override void InitializeVariables()
        {
            ChartTypes chartTypes = new ChartTypes();
            COLUMNNAME_SORT = "";
            COLUMNNAME_ID = chartTypes.FIELD_CHARTTYPEID;
            chartTypes = null;
        }

        public override void InitializeData()
        {
            // Skipped when a parent table already exists, and in that case currentDataTable is not
            // reassigned.
            if (parentDataTable == null)
            {
                ChartTypes chartTypes = new ChartTypes();
                parentDataTable =chartTypes.Load();
                currentDataTable = parentDataTable;
                chartTypes = null;
            }

            InitializeCurrentDataRow();
        }

        public override bool Add(int chartTypeID, string mappingName, string columnName, int width, string alignment)
        {
            bool isadded = false;

            Columns columns = new Columns();
            // With no grid view attached, both Add and Edit return false without changing
            // anything.
            if (currentDatagridView != null)
            {
                isadded = columns.Add(currentDatagridView.dataTable, chartTypeID, mappingName, columnName, width, alignment);
            }

            columns = null;

            return isadded;
        }

        public override bool Edit(int columnID, int chartTypeID, string mappingName, string columnName, int width, string alignment)
        {
            bool isediteded = false;

            Columns columns = new Columns();
            if (currentDatagridView != null)
            {
                isediteded = columns.Change(currentDatagridView.dataTable, columnID, chartTypeID, mappingName, columnName, width, alignment);
            }

            columns = null;

            return isediteded;
        }
    }
}
