/*
 * Shows the manufacturer list in a grid built on one flat table, which also serves as the parent
 * table, so no second table is loaded. The view hides the row with id 0 and rows flagged deleted.
 * Adds and deletes go to the ManufacturerDatagridController; the view then places and selects the
 * new row or rebinds, marks itself dirty and records an undo entry. InitializeVariables maps the
 * generic column-name fields to the manufacturer fields and leaves the parent and grandparent id
 * names empty.
 */
using System;
using System.Data;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Controllers;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.DatagridController;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView
{
	public class ManufacturerDatagridView : IDatagridView
	{
		#region Class Variables
		private const string MODULENAME = "ManufacturerDatagridView.cs";
		#endregion
		#region Class Properties
		/// <summary>
		/// Reads COLUMNNAME_NAME, which InitializeVariables sets to the manufacturer name, and
		/// formats it for display. It is empty when no row is current or the row is detached.
		/// </summary>
		public string CurrentThreadBrandDisplayName
		{
			get
			{
				string name = "";
				if (CurrentDataRow != null && CurrentDataRow.RowState != DataRowState.Detached)
				{
                    QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions f = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();
                    name = f.FormatStringForDisplay(CurrentDataRow[COLUMNNAME_NAME].ToString());
                    f = null;
				}
				return name;
			}
		}    
		#endregion
        #region Constructors
        /// <summary>
        /// ParentTableName is set to the same table, matching GetParentDataTable. The MDI parent
        /// form is kept and also passed to the controller.
        /// </summary>
        public ManufacturerDatagridView(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule, System.Windows.Forms.Form mdiparent)
        {
            InitializeComponent();
            TableName = tableName;
            ParentTableName = tableName;
            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;
            mdiParent = mdiparent;
            CurrentChartType = ChartTypes.Manufacturers;
            InitializeDatagridView();
            InitializeToolTip();
            datagridController = new ManufacturerDatagridController(tableName, suitestatusbar, currentmodule, mdiparent);
            datagridController.SetChartTypeID();
            CurrentChartTypeID = datagridController.CurrentChartTypeID;
            datagridController.dgTableStyle = dgTableStyle;
        }
        #endregion

        /// <summary>
        /// Loads every manufacturer row; the filter in GetRowFilter narrows them.
        /// </summary>
        public override DataTable GetDataTable()
        {
            Manufacturers d = new Manufacturers();
            dataTable = d.Load();
            dataTable.TableName = d.TABLE_NAME;
            TableName = d.TABLE_NAME;
            SetControllerDataTable();
            return dataTable;
        }
        /// <summary>
        /// Returns dataTable itself, so it must be called after GetDataTable or it returns null.
        /// </summary>
        public override DataTable GetParentDataTable()
        {
            parentDataTable = dataTable;
            return parentDataTable;
        }
        /// <summary>
        /// The sort comes from GetSort, which this class does not override.
        /// </summary>
        public override DataView GetDataView()
        {
            sort = GetSort();
            rowFilter = GetRowFilter();
            if (dataTable != null)
            {
                CurrentDataView = new DataView(dataTable, rowFilter, sort, DataViewRowState.CurrentRows);
            }
            return CurrentDataView;
        }
		/// <summary>
		/// For example, Convert(&lt;id field&gt;, 'System.Int32') &lt;&gt; 0 and
		/// Convert(&lt;deleted field&gt;, 'System.Boolean') = false. The row with id 0 is excluded,
		/// as are deleted rows; each part is added only if its column exists.
		/// </summary>
		public override string GetRowFilter()
		{
			string filter = "";
			if (dataTable != null)
			{
				if (dataTable.Columns.Contains(COLUMNNAME_ID))
				{
					filter = "Convert(" + COLUMNNAME_ID + ", 'System.Int32') <> 0";
				}
				if (dataTable.Columns.Contains(COLUMNNAME_ISDELETED))
				{
					if (filter != "")
					{
						filter += " and ";
					}
					filter += "Convert(" + COLUMNNAME_ISDELETED + ", 'System.Boolean') = false";
				}
			}
			return filter;
		}
		/// <summary>
		/// ID and ROWID both name the manufacturer id. The parent and grandparent id names stay
		/// empty because the list uses one table.
		/// </summary>
		public override void InitializeVariables()
		{
			SetProgramDirectory();
			SetCurrentEditionType();

            Manufacturers d = new Manufacturers();
            COLUMNNAME_ID = d.FIELD_MANUFACTURERID;
            COLUMNNAME_ROWID = d.FIELD_MANUFACTURERID;
            COLUMNNAME_NAME = d.FIELD_MANUFACTURERNAME;
            COLUMNNAME_DESCRIPTION = d.FIELD_MANUFACTURERDESCRIPTION;
            COLUMNNAME_WEBSITEURL = d.FIELD_MANUFACTURERWEBSITEURL;
            COLUMNNAME_ISDELETED = d.FIELD_MANUFACTURERISDELETED;
            CurrentIDFieldName = d.FIELD_MANUFACTURERID;
            CurrentParentIDFieldName = "";
            CurrentGrandparentIDFieldName = "";

			InitializeColumnWidths();
            d = null;
		}
        /// <summary>
        /// An index of -1 selects the table's last row; any other index moves the table's last row,
        /// taken as the one just added, to that position. For example, 8 table rows after the add
        /// and index 2 give MoveRow(7, 2). The undo entry always includes the selected rows.
        /// </summary>
        public override void AddRow(int rowIndex, string name, string websiteurl, string description)
        {
            if (datagridController != null)
            {
                datagridController.AddRow(name, websiteurl, description);
            }
            if (CurrentDataView != null)
            {
                if (rowIndex == -1)
                {
                    rowIndex = CurrentDataView.Table.Rows.Count - 1;
                }
                else
                {
                    MoveRow(CurrentDataView.Table.Rows.Count - 1, rowIndex);
                }
            }
            SetCurrentRow(rowIndex);
            IsDirty = true;
            resizeHeadingColumn();

            string undodata = getUndoMetaData() + getUndoDataForSelectedRows();
            string redodata = undodata;
            AddToUndoRedoList(undoRedo_ActionIndex_AddRow, undodata, redodata);
        }
        public override void DeleteRow()
        {
            // Read before the delete, while the row is still shown; an empty result records no
            // undo entry.
            string undodata = getUndoDataForSelectedRows();
            Manufacturers t = new Manufacturers();
            int id = 0;
            if (CurrentDataRow != null)
            {
                // Stays 0 when no row is current; the controller deletes by this id.
                id = Convert.ToInt32(CurrentDataRow[t.FIELD_MANUFACTURERID].ToString());
            }
            EndCellEditInItsRow();
            if (datagridController != null)
            {
                datagridController.DeleteRow(id);
            }
            BindAgainAtLastRowIfPast();
            if (undodata != "")
            {
                undodata = getUndoMetaData() + undodata;
                string redodata = undodata;
                AddToUndoRedoList(undoRedo_ActionIndex_DeleteRow, undodata, redodata);
            }
            t = null;
            IsDirty = true;
        }

        /// <summary>
        /// Only the name column has no false in its second argument, as does ROWID. The deleted
        /// flag column has an empty header and the default text "false". AddTableStyle runs after
        /// the last column is added.
        /// </summary>
        public override void AddDefaultColumns()
        {
            AddColumn(Type.GetType("System.Int32"), false, COLUMNNAME_ROWID, "ID", "0", 5, true, true, 30, System.Windows.Forms.HorizontalAlignment.Right);
            AddColumn(Type.GetType("System.String"), false, COLUMNNAME_NAME, "Name", "", 50, false, false, 100, System.Windows.Forms.HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.String"), true, COLUMNNAME_WEBSITEURL, "Website URL", "", 125, false, false, 125, System.Windows.Forms.HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.String"), true, COLUMNNAME_DESCRIPTION, "Description", "", 200, false, false, 200, System.Windows.Forms.HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.Boolean"), true, COLUMNNAME_ISDELETED, "", "false", 1, false, false, 0, System.Windows.Forms.HorizontalAlignment.Center);
            AddTableStyle();
        }
        /// <summary>
        /// Shows only the formatted manufacturer name, which is empty when no row is current.
        /// </summary>
        public override void SetStatusBar()
        {
            SetStatusBar(CurrentThreadBrandDisplayName);
        }
	}
}
