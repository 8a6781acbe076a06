 /*
  * Shows the thread rows of one inventory in a grid. The whole inventory-threads table is loaded,
  * and the first row of the inventories table supplies the inventory id that the DataView filters
  * on, the stored sort order and the embedded image. Rows flagged deleted are hidden by the same
  * filter, so deletes and clears go through the InventoryDatagridController and the view then
  * rebinds or reselects. After each add, the view positions and selects the new row, passes it to
  * the controller for open charts, marks itself dirty and records an undo entry.
  * InitializeVariables maps the base class's generic column-name fields to the thread fields that
  * AddDefaultColumns and the row methods then use.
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
    public class InventoryDatagridView : IDatagridView
    {
        private const string MODULENAME = "InventoryDatagridView.cs";
        /// <summary>
        /// Gives the brand name of the current row after FormatStringForDisplay. It returns an
        /// empty string when no row is current or the row is detached from its table.
        /// </summary>
        public string CurrentThreadBrandDisplayName
        {
            get
            {
                string name = "";
                if (CurrentDataRow != null && CurrentDataRow.RowState != DataRowState.Detached)
                {
                    QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions f = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();
                    name = f.FormatStringForDisplay(CurrentDataRow[COLUMNNAME_THREADBRANDDISPLAYNAME].ToString());
                    f = null;
                }
                return name;
            }
        }
        /// <summary>
        /// Reads the raw column text with no formatting, using the same empty-string rule as the
        /// brand property.
        /// </summary>
        public string CurrentThreadColor
        {
            get
            {
                string color = "";
                if (CurrentDataRow != null && CurrentDataRow.RowState != DataRowState.Detached)
                {
                    color = CurrentDataRow[COLUMNNAME_THREADCOLOR].ToString();
                }
                return color;
            }
        }
        public string CurrentThreadName
        {
            get
            {
                string name = "";
                if (CurrentDataRow != null && CurrentDataRow.RowState != DataRowState.Detached)
                {
                    name = CurrentDataRow[COLUMNNAME_THREADNAME].ToString();
                }
                return name;
            }
        }
        /// <summary>
        /// The controller is created only after the grid and tooltip are initialized. It works out
        /// the chart type id, which the view copies, and it receives the view's dgTableStyle.
        /// </summary>
        public InventoryDatagridView(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            InitializeComponent();
            TableName = tableName;
            suiteStatusBar = suitestatusbar;

            currentModule = currentmodule;
            CurrentChartType = ChartTypes.Inventory;
            InitializeDatagridView();
            InitializeToolTip();
            datagridController = new InventoryDatagridController(tableName, suitestatusbar, currentmodule);
            datagridController.SetChartTypeID();
            CurrentChartTypeID = datagridController.CurrentChartTypeID;
            datagridController.dgTableStyle = dgTableStyle;
        }
        /// <summary>
        /// Loads the thread rows of every inventory, not just this one; the DataView filter narrows
        /// them later. TableName is taken from the DAO so it matches the loaded table. The
        /// controller is checked for null before it is given the table.
        /// </summary>
        public override DataTable GetDataTable()
        {
            InventoryThreads d = new InventoryThreads();
            dataTable = d.Load();
            dataTable.TableName = d.TABLE_NAME;
            TableName = d.TABLE_NAME;
            if (datagridController != null)
            {
                datagridController.dataTable = dataTable;
            }
            return dataTable;
        }
        /// <summary>
        /// Only the first inventory row is ever used in this class: here for its image, and for its
        /// id and sort in GetRowFilter, GetSort and Reload. With no inventory rows,
        /// currentEmbeddedImage keeps its earlier value.
        /// </summary>
        public override DataTable GetParentDataTable()
        {
            Inventories d = new Inventories();
            parentDataTable = d.Load();
            parentDataTable.TableName = d.TABLE_NAME;
            if (parentDataTable.Rows.Count > 0)
            {
                currentEmbeddedImage = parentDataTable.Rows[0][d.FIELD_INVENTORYEMBEDDEDIMAGE].ToString();
            }
            return parentDataTable;
        }
        /// <summary>
        /// GetSort and GetRowFilter read parentDataTable, so GetParentDataTable must run first for
        /// the view to be limited to one inventory. The results are kept in the sort and rowFilter
        /// fields. If dataTable is still null, the previous CurrentDataView is returned unchanged.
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
        /// Falls back to "&lt;row-number field&gt; ASC" when the stored sort is empty or its column
        /// is missing. With no parent table or no parent rows, the result stays empty and the
        /// DataView is unsorted.
        /// </summary>
        public override string GetSort()
        {
            string sort = "";
            Inventories i = new Inventories();
            InventoryThreads t = new InventoryThreads();
            if (parentDataTable != null)
            {
                if (parentDataTable.Rows.Count > 0)
                {
                    if (parentDataTable.Columns.Contains(i.FIELD_INVENTORYSORT))
                    {
                        sort = parentDataTable.Rows[0][i.FIELD_INVENTORYSORT].ToString();
                    }
                    if (sort == "")
                    {
                        sort = t.FIELD_INVENTORYTHREADROWNUMBER + " ASC";
                    }
                }
            }
            i = null;
            t = null;
            return sort;
        }
        /// <summary>
        /// Joins the parts with "and", adding each only if its columns exist. For an inventory id
        /// of 7 the result is Convert(&lt;inventory-id field&gt;, 'System.Int32') = 7 and
        /// Convert(&lt;deleted field&gt;, 'System.Boolean') = false. Convert makes the comparison
        /// numeric and boolean even if the columns hold text. With no inventory-id column or no
        /// parent row, only deleted rows are hidden, so threads of all inventories show.
        /// </summary>
        public override string GetRowFilter()
        {
            string filter = "";
            Inventories i = new Inventories();
            InventoryThreads t = new InventoryThreads();
            if (dataTable != null)
            {
                if (dataTable.Columns.Contains(t.FIELD_INVENTORYTHREADINVENTORYID))
                {
                    if (parentDataTable != null)
                    {
                        if (parentDataTable.Columns.Contains(i.FIELD_INVENTORYID))
                        {
                            if (parentDataTable.Rows.Count > 0)
                            {
                                // The parent id passes through its text, so it must read as a
                                // whole number; an empty or DBNull value makes Convert.ToInt32
                                // throw here.
                                filter = "Convert(" + t.FIELD_INVENTORYTHREADINVENTORYID + ", 'System.Int32') = " + Convert.ToInt32(parentDataTable.Rows[0][i.FIELD_INVENTORYID].ToString());
                            }
                        }
                    }
                }
                if (dataTable.Columns.Contains(t.FIELD_INVENTORYTHREADISDELETED))
                {
                    if (filter != "")
                    {
                        filter += " and ";
                    }
                    filter += "Convert(" + t.FIELD_INVENTORYTHREADISDELETED + ", 'System.Boolean') = false";
                }
            }
            i = null;
            t = null;
            return filter;
        }
        /// <summary>
        /// Reloads both tables and rebinds the grid. Unlike GetSort and GetRowFilter, it checks no
        /// columns and applies the stored sort as it is, so an empty stored sort leaves the view
        /// unsorted. With no inventory row, SetColumns is skipped and sort and rowFilter keep their
        /// earlier values.
        /// </summary>
        public override void Reload()
        {
            datagridController.InitializeVariables();
            InventoryThreads d = new InventoryThreads();
            dataTable = d.Load();
            dataTable.TableName = d.TABLE_NAME;
            TableName = d.TABLE_NAME;
            datagridController.dataTable = dataTable;
            Inventories i = new Inventories();
            parentDataTable = i.Load();
            parentDataTable.TableName = i.TABLE_NAME;
            if (parentDataTable.Rows.Count > 0)
            {
                currentEmbeddedImage = parentDataTable.Rows[0][i.FIELD_INVENTORYEMBEDDEDIMAGE].ToString();

                SetColumns();
                sort = parentDataTable.Rows[0][i.FIELD_INVENTORYSORT].ToString();
                rowFilter = "Convert(" + d.FIELD_INVENTORYTHREADINVENTORYID + ", 'System.Int32') = " + Convert.ToInt32(parentDataTable.Rows[0][i.FIELD_INVENTORYID].ToString())
                          + " and Convert(" +  d.FIELD_INVENTORYTHREADISDELETED + ", 'System.Boolean') = false";
            }
            // The controller is given this same DataView, and the grid is then bound to it.
            CurrentDataView = new DataView(dataTable, rowFilter, sort, DataViewRowState.CurrentRows);
            datagridController.CurrentDataView = CurrentDataView;
            SetDataBinding(CurrentDataView, "");
            // Setting AllowNew to false after binding stops the grid from offering an empty new
            // row, so rows arrive only through AddRow.
            CurrentDataView.AllowNew = false;
            AllowNavigation = false;
            this.Dock = System.Windows.Forms.DockStyle.None;
            this.HorizScrollBar.Visible = true;
            this.VertScrollBar.Visible = true;
            this.ScrollToRow(0);
            i = null;
            d = null;
        }
        /// <summary>
        /// ID and ROWID both name the inventory-thread record id, and THREADTYPEID and BRANDID both
        /// name the brand id. The display columns use literal names instead of DAO fields. The
        /// three Current…IDFieldName fields set thread, brand and inventory as the id, parent and
        /// grandparent levels.
        /// </summary>
        public override void InitializeVariables()
        {
            SetProgramDirectory();
            SetCurrentEditionType();

            InventoryThreads d = new InventoryThreads();
            COLUMNNAME_ID = d.FIELD_INVENTORYTHREADID;
            COLUMNNAME_ROWID = d.FIELD_INVENTORYTHREADID;
            COLUMNNAME_ROWNUMBER = d.FIELD_INVENTORYTHREADROWNUMBER;
            COLUMNNAME_PARENTID = d.FIELD_INVENTORYTHREADINVENTORYID;
            COLUMNNAME_THREADID = d.FIELD_INVENTORYTHREADTHREADID;
            COLUMNNAME_THREADTYPEID = d.FIELD_INVENTORYTHREADBRANDID;
            COLUMNNAME_BRANDID = d.FIELD_INVENTORYTHREADBRANDID;
            COLUMNNAME_THREADBRANDDISPLAYNAME = "BRANDDISPLAYNAME";
            COLUMNNAME_THREADSWATCH = "THREADSWATCH";
            COLUMNNAME_THREADCOLOR = "THREADCOLOR";
            COLUMNNAME_THREADNAME = "THREADNAME";
            COLUMNNAME_THREADCOLORFAMILYID = "COLORFAMILYID";
            COLUMNNAME_THREADCOLORFAMILYDISPLAYNAME = "COLORFAMILYDISPLAYNAME";
            COLUMNNAME_INVENTORYAMOUNT = "INVENTORYTHREADAMOUNT";
            COLUMNNAME_INVENTORYLOCATION = "INVENTORYTHREADLOCATION";
            COLUMNNAME_INVENTORYNOTES = "INVENTORYTHREADNOTES";
            COLUMNNAME_ISDELETED = d.FIELD_INVENTORYTHREADISDELETED;
            CurrentIDFieldName = d.FIELD_INVENTORYTHREADTHREADID;
            CurrentParentIDFieldName = d.FIELD_INVENTORYTHREADBRANDID;
            CurrentGrandparentIDFieldName = d.FIELD_INVENTORYTHREADINVENTORYID;

            InitializeColumnWidths();
            d = null;
        }
        /// <summary>
        /// Calls the module's Form_Resize with a placeholder sender and empty args. The AddRow
        /// overloads call this after each add.
        /// </summary>
        public override void resizeHeadingColumn()
        {
            if (currentModule != null)
            {
                currentModule.Form_Resize(new object(), new System.EventArgs());
            }
        }
        /// <summary>
        /// The brand comes from the controller's lookup for the thread, or 0 without a controller.
        /// The index is the table's row count, which includes rows of other inventories and rows
        /// filtered out, so it is not below the view's count. The three-argument overload therefore
        /// treats it as an append once it reaches the last shown position.
        /// </summary>
        public override void AddRow(int threadid)
        {
            int brandid = 0;
            if (datagridController != null)
            {
                brandid = datagridController.GetBrandID(threadid);
            }
            int rowIndex = 0;
            if (CurrentDataView != null)
            {
                rowIndex = CurrentDataView.Table.Rows.Count;
            }
            AddRow(rowIndex, brandid, threadid);
        }
        /// <summary>
        /// Uses the same append index as the one-argument overload, for callers that already know
        /// the brand.
        /// </summary>
        public override void AddRow(int brandid, int threadid)
        {
            int rowIndex = 0;
            if (CurrentDataView != null)
            {
                rowIndex = CurrentDataView.Table.Rows.Count;
            }
            AddRow(rowIndex, brandid, threadid);
        }
        /// <summary>
        /// The controller adds the row first. The new row is then found in the view and moved to
        /// rowIndex. A rowIndex at or past the last visible position means append.
        /// </summary>
        public override void AddRow(int rowIndex, int brandid, int threadid)
        {
            InventoryThreads i = new InventoryThreads();
            // A thread the list shows already gets no row of its own, so its undo entry names no
            // row, where its Undo took away the rows then highlighted.
            int rowsShown = CurrentDataView != null ? CurrentDataView.Count : 0;
            if (datagridController != null)
            {
                datagridController.AddRow(brandid, threadid);
            }
            if (CurrentDataView != null)
            {
               // This is counted after the controller's add. For example, with 5 rows shown and 6
               // after the add, last is 5: index 5 or 9 appends, while index 2 moves the new row
               // to position 2.
               int lastRowDisplayed = CurrentDataView.Count - 1;
                if (rowIndex >= lastRowDisplayed)
                {
                    rowIndex = -1;
                }
                else
                {
                    // The new row is the one still in Added state whose inventory, thread and
                    // brand match. If none matches, lastRowDisplayed stays at the last shown
                    // position and that row is moved instead.
                    for (int dvRow = 0; dvRow < CurrentDataView.Count; dvRow++)
                    {
                        DataRow r = CurrentDataView[dvRow].Row;
                        if (r.RowState == DataRowState.Added  &&
                            Convert.ToInt32(r[i.FIELD_INVENTORYTHREADINVENTORYID]) == CurrentGrandparentID &&
                            Convert.ToInt32(r[i.FIELD_INVENTORYTHREADTHREADID]) == threadid &&
                            Convert.ToInt32(r[i.FIELD_INVENTORYTHREADBRANDID]) == brandid)
                        {
                            lastRowDisplayed = dvRow;
                            break;
                        }

                    }
                }
                if (rowIndex == -1)
                {
                    // An append takes the table's last index, which the clamp below brings back
                    // into the view; for example, 39 becomes 5 when 6 rows show.
                    rowIndex = CurrentDataView.Table.Rows.Count - 1;
                }
                else
                {
                    MoveRow(lastRowDisplayed, rowIndex);
                }
                CurrentDataView.AllowNew = false;
                if (rowIndex >= CurrentDataView.Count)
                {
                    rowIndex = CurrentDataView.Count - 1;
                }
            }
            SetCurrentRow(rowIndex);
            // The row that is now current is passed to the controller with addToInventory true.
            bool updated = UpdateInventoryInOpenCharts(CurrentDataRow, true);
            IsDirty = true;
            resizeHeadingColumn();

            string undodata = getUndoMetaData() + (CurrentDataView == null || CurrentDataView.Count > rowsShown ? getUndoDataForSelectedRows() : "");
            string redodata = undodata;
            AddToUndoRedoList(undoRedo_ActionIndex_AddRow, undodata, redodata);
            i = null;
        }
        public override void AddRow(int rowIndex, int brandid, int threadid, string amount, string location, string notes)
        {

            // The returned string, placed after INTERNAL and the row-number column name, names the
            // column the search below reads. AddDefaultColumns creates such columns with the
            // suffixes 1 and 2.
            string identicalString = SetInternalRowNumbers();
            if (datagridController != null)
            {
                datagridController.AddRow(brandid, threadid, amount, location, notes);
            }
            if (CurrentDataView != null)
            {
                
                int lastRowDisplayed = CurrentDataView.Count - 1;
                // Here only an index exactly equal to the last shown position appends; any other
                // index, larger ones too, goes through the search and MoveRow.
                if (rowIndex == lastRowDisplayed)
                {
                    rowIndex = -1;
                }
                else
                {
                    // The new row is taken to be the one whose internal number equals the view's
                    // count after the add, for example 6 once a sixth row shows. If the column is
                    // missing or no row matches, the last shown position is moved.
                    for (int dvRow = 0; dvRow < CurrentDataView.Count; dvRow++)
                    {
                        if (CurrentDataView.Table.Columns.Contains("INTERNAL" + COLUMNNAME_ROWNUMBER + identicalString) &&
                            Convert.ToInt32(CurrentDataView[dvRow]["INTERNAL" + COLUMNNAME_ROWNUMBER + identicalString]) == CurrentDataView.Count)
                        {
                            lastRowDisplayed = dvRow;
                            break;
                        }
                    }
                }
                if (rowIndex == -1)
                {
                    rowIndex = CurrentDataView.Table.Rows.Count - 1;
                }
                else
                {
                    MoveRow(lastRowDisplayed, rowIndex);
                }
                CurrentDataView.AllowNew = false;
                if (rowIndex >= CurrentDataView.Count)
                {
                    rowIndex = CurrentDataView.Count - 1;
                }
            }
            SetCurrentRow(rowIndex);
            bool updated = UpdateInventoryInOpenCharts(CurrentDataRow, true);
            IsDirty = true;
            resizeHeadingColumn();

            // Unlike the three-argument overload, this undo entry always includes the selected
            // rows.
            string undodata = getUndoMetaData() + getUndoDataForSelectedRows();
            string redodata = undodata;
            AddToUndoRedoList(undoRedo_ActionIndex_AddRow, undodata, redodata);
        }
        public override void DeleteRow()
        {
            // Read while the row is still selected and shown, before the controller flags it and
            // the filter drops it from the view.
            string undodata = getUndoDataForSelectedRows();
            InventoryThreads t = new InventoryThreads();
            int id = 0;
            if (CurrentDataRow != null)
            {
                // Stays 0 when no row is current; the controller deletes by this record id.
                id = Convert.ToInt32(CurrentDataRow[t.FIELD_INVENTORYTHREADID].ToString());
            }
            // A cell box left open (a click on an editable cell opens one) is ended in its own
            // row first, or the grid writes its text into the row that then stands at its place;
            // then the edit it holds the row in, or the deleted flag stays a proposed value, which
            // the view's filter does not see.
            if (DataSource != null)
            {
                EndEdit(dgTableStyle.GridColumnStyles[CurrentCell.ColumnNumber], CurrentCell.RowNumber, false);
                BindingContext[DataSource, DataMember].EndCurrentEdit();
            }
            if (datagridController != null)
            {
                datagridController.DeleteRow(id);
            }
            BindAgainAtLastRowIfPast();
            // An empty undo string records no entry; otherwise the metadata goes in front of the
            // row data, as in the AddRow overloads.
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
        /// The table holds the rows of every list, so Clear flags deleted the rows of the list
        /// shown, as DeleteRow flags one, and Edit > Undo clears the flags again.
        /// </summary>
        public override void ClearRows()
        {
            // All rows are selected so that the undo entry, written before anything changes,
            // covers the whole list.
            SelectAllRows();
            string undodata = getUndoMetaData() + getUndoDataForSelectedRows();
            AddToUndoRedoList(undoRedo_ActionIndex_ClearRows, undodata, undodata);
            // A cell box left open and the edit it holds its row in are ended first, as in DeleteRow.
            if (DataSource != null)
            {
                EndEdit(dgTableStyle.GridColumnStyles[CurrentCell.ColumnNumber], CurrentCell.RowNumber, false);
                BindingContext[DataSource, DataMember].EndCurrentEdit();
            }
            // The rows are copied out first. Each controller delete flags a row deleted, which
            // removes it from the live filtered view and would shift the positions of a loop over
            // the view itself.
            DataRowView[] rows = new DataRowView[CurrentDataView.Count];
            CurrentDataView.CopyTo(rows, 0);
            foreach (DataRowView row in rows)
            {
                datagridController.DeleteRow(Convert.ToInt32(row[COLUMNNAME_ROWID].ToString()));
            }
            IsDirty = true;
            EnableMenuItems();
        }

        /// <summary>
        /// The INTERNAL row-number columns with suffixes 1 and 2 are the ones the six-argument
        /// AddRow reads. The column headed ID holds the row number, while ROWID, the record id, has
        /// no heading. AddTableStyle is called after every column is added.
        /// </summary>
        public override void AddDefaultColumns()
        {
            AddColumn(Type.GetType("System.Int32"), false, COLUMNNAME_ROWID, "", "0", 5, true, true, 0, System.Windows.Forms.HorizontalAlignment.Right);
            AddColumn(Type.GetType("System.Int32"), false, COLUMNNAME_ROWNUMBER, "ID", "0", 5, false, true, 65, System.Windows.Forms.HorizontalAlignment.Right);
            AddColumn(Type.GetType("System.Int32"), true, "INTERNAL" + COLUMNNAME_ROWNUMBER + "1", "", "0", 5, false, true, 0, System.Windows.Forms.HorizontalAlignment.Right);
            AddColumn(Type.GetType("System.Int32"), true, "INTERNAL" + COLUMNNAME_ROWNUMBER + "2", "", "0", 5, false, true, 0, System.Windows.Forms.HorizontalAlignment.Right);
            AddColumn(Type.GetType("System.Int32"), false, COLUMNNAME_THREADID, "", "0", 5, true, false, 0, System.Windows.Forms.HorizontalAlignment.Right);
            AddColumn(Type.GetType("System.Int32"), false, COLUMNNAME_THREADTYPEID, "", "0", 5, true, false, 0, System.Windows.Forms.HorizontalAlignment.Right);
            AddColumn(Type.GetType("System.String"), true, COLUMNNAME_THREADSWATCH, "Swatch", "", 100, true, false, 50, System.Windows.Forms.HorizontalAlignment.Center);
            AddColumn(Type.GetType("System.String"), true, COLUMNNAME_THREADBRANDDISPLAYNAME, "Brand", "", 100, true, false, 100, System.Windows.Forms.HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.String"), true, COLUMNNAME_THREADCOLOR, "Color", "", 50, true, false, 40, System.Windows.Forms.HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.String"), true, COLUMNNAME_THREADNAME, "Name", "", 100, true, false, 90, System.Windows.Forms.HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.Int32"), true, COLUMNNAME_THREADCOLORFAMILYID, "", "0", 10, true, false, 0, System.Windows.Forms.HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.String"), true, COLUMNNAME_THREADCOLORFAMILYDISPLAYNAME, "Color Family", "", 50, true, false, 100, System.Windows.Forms.HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.String"), true, COLUMNNAME_INVENTORYAMOUNT, "Amount", "0", 50, false, false, 50, System.Windows.Forms.HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.String"), true, COLUMNNAME_INVENTORYLOCATION, "Location", "", 100, false, false, 100, System.Windows.Forms.HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.String"), true, COLUMNNAME_INVENTORYNOTES, "Notes", "", 255, false, false, 200, System.Windows.Forms.HorizontalAlignment.Left);
            AddTableStyle();
        }
        /// <summary>
        /// Returns false without a controller; otherwise returns the controller's result.
        /// </summary>
        public bool UpdateInventoryInOpenCharts(DataRow dataRow, bool addToInventory)
        {
            bool updated = false;
            if (datagridController != null)
            {
                updated = datagridController.UpdateInventoryInOpenCharts(dataRow, addToInventory);
            }
            return updated;
        }
        /// <summary>
        /// For example, brand X, color 310 and name Black give "X - 310 Black". With no current
        /// row, only the separators remain.
        /// </summary>
        public override void SetStatusBar()
        {
            SetStatusBar(CurrentThreadBrandDisplayName + " - " + CurrentThreadColor + " " + CurrentThreadName);
        }
    }
}
