/*
 * Shows the current module's ratings in a grid. The constructor creates a rating grid controller
 * and then sets up the grid. Load runs InitializeVariables, which takes the column names from a
 * Ratings object, and then loads the module's ratings through GetDataTable. It then lays out the
 * columns and binds a view of the table to the grid. GetRowFilter gives a filter that hides rows
 * flagged as deleted when the table has that column, and SetStatusBar reports how many rows the
 * view holds.
 */
using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.zalteRex.Controllers.DatagridController;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.DatagridView
{
    /// <summary>
    /// The grid of the Ratings table chart: the module's ratings.
    /// </summary>
    public class RatingDatagridView : IDatagridView
    {
        private const string MODULENAME = "RatingDatagridView.cs";

        /// <summary>
        /// Stores the table name, status bar and module, then creates the controller with the same
        /// three values, and only after that sets up the grid and its tool tip.
        /// </summary>
        public RatingDatagridView(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            InitializeComponent();

            TableName = tableName;
            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;

            datagridController = new RatingDatagridController(tableName, suitestatusbar, currentmodule);

            InitializeDataGrid();
            InitializeToolTip();
        }

        /// <summary>
        /// Takes the column names from the Ratings data class.
        /// </summary>
        public override void InitializeVariables()
        {
            Ratings ratings = new Ratings();

            // The ID and row id columns both map to the rating id field, and the name column maps
            // to the rating name, so the generic column names point at the same fields as the
            // rating-specific ones.
            COLUMNNAME_ID = ratings.FIELD_RATINGID;
            COLUMNNAME_ROWID = ratings.FIELD_RATINGID;
            COLUMNNAME_NAME = ratings.FIELD_RATINGNAME;
            COLUMNNAME_RATINGID = ratings.FIELD_RATINGID;
            COLUMNNAME_RATINGNAME = ratings.FIELD_RATINGNAME;
            COLUMNNAME_IMAGEFILENAME = ratings.FIELD_RATINGIMAGEFILENAME;
            COLUMNNAME_EMBEDDEDIMAGE = ratings.FIELD_RATINGEMBEDDEDIMAGE;
            COLUMNNAME_LASTUPDATED = ratings.FIELD_RATINGLASTUPDATED;
            COLUMNNAME_ISDELETED = ratings.FIELD_RATINGISDELETED;

            CurrentIDFieldName = ratings.FIELD_RATINGID;
            CurrentParentIDFieldName = "";
            CurrentGrandparentIDFieldName = "";
            // Enum.Parse throws if CurrentEditionTypeName is not a member name of EditionType.
            CurrentEditionType = (IDatagridView.EditionType)Enum.Parse(typeof(IDatagridView.EditionType), CurrentEditionTypeName);
            CurrentChartTypeID = (int)IDatagridView.ChartTypes.Ratings;

            ratings = null;
        }

        /// <summary>
        /// Loads the table, sets its columns and binds a view of it to the grid.
        /// </summary>
        public override void Load()
        {
            // The column names are set first, because SetColumns and GetRowFilter read them.
            InitializeVariables();

            if (datagridController != null)
            {
                datagridController.InitializeVariables();
            }

            dataTable = GetDataTable();

            SetColumns();

            CurrentDataView = GetDataView();
            SetDataBinding(CurrentDataView, "");
            SetAllowNew(false);

            AllowNavigation = false;
            this.AllowDrop = false;
            this.Dock = DockStyle.None;

            EnableMenuItems();
            ScrollToRow(0);
        }

        public override DataTable GetDataTable()
        {
            Ratings ratings = new Ratings();

            // Without a module, the ratings are loaded for module id 0.
            dataTable = ratings.LoadByModule(currentModule != null ? currentModule.currentModuleID : 0);
            // The table name is set only when a table came back; SetControllerDataTable runs
            // either way.
            if (dataTable != null)
            {
                dataTable.TableName = ratings.TABLE_NAME;
                TableName = ratings.TABLE_NAME;
            }
            SetControllerDataTable();

            ratings = null;

            return dataTable;
        }

        public override string GetSort()
        {
            return COLUMNNAME_NAME;
        }

        public override string GetRowFilter()
        {
            string filter = "";
            // If the table is null or has no deleted flag column, the filter stays empty and every
            // row is shown; otherwise rows whose flag converts to true are left out.
            if (dataTable != null && dataTable.Columns.Contains(COLUMNNAME_ISDELETED))
            {
                filter = "Convert(" + COLUMNNAME_ISDELETED + ", 'System.Boolean') = false";
            }
            return filter;
        }

        /// <summary>
        /// The columns shown, with the id column kept hidden.
        /// </summary>
        public override void SetColumns()
        {
            // The old style is dropped and the styles cleared before the columns are added again,
            // so repeated Load calls do not stack styles.
            dgTableStyle = null;
            TableStyles.Clear();

            Ratings ratings = new Ratings();
            AddColumn(Type.GetType("System.Int32"), false, COLUMNNAME_ID, "ID", "0", 5, true, false, 0, HorizontalAlignment.Right);
            AddColumn(Type.GetType("System.String"), false, COLUMNNAME_NAME, "Rating", "", 255, false, false, 200, HorizontalAlignment.Left);
            // The Value column takes its field straight from Ratings and has no COLUMNNAME_ name
            // of its own.
            AddColumn(Type.GetType("System.String"), true, ratings.FIELD_RATINGVALUE, "Value", "", 50, false, false, 80, HorizontalAlignment.Right);
            ratings = null;

            AddTableStyle();
        }

        public override void SetStatusBar()
        {
            if (suiteStatusBar != null && CurrentDataView != null)
            {
                // DataView.Count counts only the rows that pass the view's filter, so 12 visible
                // ratings out of 15 give "12 Ratings".
                suiteStatusBar.UpdateCurrentChildPanel(CurrentDataView.Count + " Ratings");
            }
        }

        public override string GetDeleteMessage()
        {
            return "Are you sure you want to delete the selected ratings?";
        }
    }
}
