using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.DatagridView
{
    /// <summary>
    /// Base of the module's chart grids. easyThreads' grid does the binding, column styles,
    /// selection, row moves, printing and undo bookkeeping; this class adds what the quilt
    /// pattern charts need on top: reading and saving its table through the module's data class
    /// (LoadTable and SaveTable, given by each grid), hiding deleted rows, marking rows deleted
    /// rather than removing them, and the quilt pattern add used by the info panel.
    /// </summary>
    public class IDatagridView : QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView.IDatagridView
    {
        private const string MODULENAME = "IDatagridView.cs";
        // The parent whose rows ApplyFilter shows (0: all); CurrentParentID follows the current row's (SetCurrentIDs).
        public int shownParentID = 0;

        public IDatagridView()
            : base()
        {
        }

        /// <summary>
        /// chartTypeID is the chart's id in the module's IChartView.ChartTypes.
        /// </summary>
        public IDatagridView(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule, Form mdiparent, int chartTypeID)
            : base(tableName, suitestatusbar, currentmodule)
        {
            this.mdiParent = mdiparent;
            this.CurrentChartTypeID = chartTypeID;
        }

        #region data
        /// <summary>
        /// Reads the grid's rows; each grid gives its own table.
        /// </summary>
        public virtual DataTable LoadTable()
        {
            return null;
        }

        /// <summary>
        /// Writes the grid's rows back; each grid saves through its own data class.
        /// </summary>
        public virtual bool SaveTable(DataTable dataTable)
        {
            return true;
        }

        public override DataTable GetDataTable()
        {
            DataTable loaded = LoadTable();

            if (loaded != null)
            {
                this.dataTable = loaded;
                this.TableName = loaded.TableName;
                // The module's tables keep no row order: the two row-number columns easyThreads'
                // MoveRow numbers and sorts the rows shown by are added here.
                foreach (string columnName in new string[] { "INTERNAL" + COLUMNNAME_ROWNUMBER + "1", "INTERNAL" + COLUMNNAME_ROWNUMBER + "2" })
                {
                    if (!loaded.Columns.Contains(columnName))
                    {
                        loaded.Columns.Add(columnName, typeof(int));
                    }
                }
            }
            SetControllerDataTable();

            return this.dataTable;
        }

        /// <summary>
        /// The module's tables have no parent level in the grid, so the parent table is the table
        /// itself.
        /// </summary>
        public override DataTable GetParentDataTable()
        {
            this.parentDataTable = this.dataTable;
            return this.parentDataTable;
        }

        public override DataView GetDataView()
        {
            this.sort = GetSort();
            this.rowFilter = GetRowFilter();

            if (this.dataTable != null)
            {
                this.CurrentDataView = new DataView(this.dataTable, this.rowFilter, this.sort, DataViewRowState.CurrentRows);
            }

            return this.CurrentDataView;
        }

        public override string GetSort()
        {
            string sortText = "";

            if ((this.dataTable != null) && this.dataTable.Columns.Contains(COLUMNNAME_NAME))
            {
                sortText = COLUMNNAME_NAME;
            }

            return sortText;
        }

        /// <summary>
        /// Hides the rows marked deleted, and those of id 0, for example
        /// "Convert(RATINGID, 'System.Int32') &lt;&gt; 0 and Convert(RATINGISDELETED, 'System.Boolean') = false".
        /// </summary>
        public override string GetRowFilter()
        {
            return GetRowFilter(0, false);
        }

        /// <summary>
        /// As GetRowFilter, with the rows of one parent only when parentID is not 0, and the
        /// deleted rows too when showDeleted is set.
        /// </summary>
        public virtual string GetRowFilter(int parentID, bool showDeleted)
        {
            string filter = "";

            if (this.dataTable != null)
            {
                if (this.dataTable.Columns.Contains(COLUMNNAME_ID))
                {
                    filter = "Convert(" + COLUMNNAME_ID + ", 'System.Int32') <> 0";
                }
                if ((parentID != 0) && (COLUMNNAME_PARENTID != "") && this.dataTable.Columns.Contains(COLUMNNAME_PARENTID))
                {
                    filter += ((filter != "") ? " and " : "") + "Convert(" + COLUMNNAME_PARENTID + ", 'System.Int32') = " + parentID;
                }
                if (!showDeleted && this.dataTable.Columns.Contains(COLUMNNAME_ISDELETED))
                {
                    filter += ((filter != "") ? " and " : "") + "Convert(" + COLUMNNAME_ISDELETED + ", 'System.Boolean') = false";
                }
            }

            return filter;
        }

        public override void ApplyFilter(bool showDeleted)
        {
            ApplyFilter(0, showDeleted);
        }

        public override void ApplyFilter(int id)
        {
            ApplyFilter(id, false);
        }

        /// <summary>
        /// Shows the rows of the given parent (all rows for 0), with or without the deleted ones,
        /// and moves to the first row.
        /// </summary>
        public override void ApplyFilter(int id, bool showDeleted)
        {
            this.CurrentParentID = id;
            this.shownParentID = id;
            this.rowFilter = GetRowFilter(id, showDeleted);

            if (this.CurrentDataView != null)
            {
                // Bound again, as easyThreads' grid does after a filter, so the grid lays out the
                // rows now shown and holds no edit on a row that went (the grid keeps its old rows
                // when bound to the same view it has, so it lets go of it first, before the filter
                // changes: a grid still bound to an empty view that fills moves to a row it has not
                // laid out and can no longer change its current row).
                this.SetDataBinding(null, "");
                this.CurrentDataView.RowFilter = this.rowFilter;
                this.SetDataBinding(this.CurrentDataView, "");
                if (this.CurrentDataView.Count > 0)
                {
                    // The grid bound again draws its first row as current, while the binding keeps
                    // the place it had, which moved with a row shown or hidden above it.
                    this.BindingContext[this.DataSource, this.DataMember].Position = 0;
                    SetCurrentRow(0);
                    ScrollToRow(0);
                }
                SetStatusBar();
                setRowsToMinimumHeight();
            }
        }

        /// <summary>
        /// Saves the table through the grid's data class; a good save leaves the grid clean.
        /// </summary>
        public override bool Save()
        {
            // A cell still being typed in and the row's edit are ended first, as easyThreads' Save ends them:
            // the typed text stays in the grid's text box until then, and the row went without it.
            // A grid laying out no rows (Mono's, for rows a filter brought into a view that showed none) has no
            // cell to end, and its EndEdit throws.
            if (this.VisibleRowCount > 0)
            {
                EndCellEditInItsRow();
            }
            // A row added and marked deleted again before any save was never stored; the data
            // classes add rows without their deleted flag, so it goes here rather than be stored
            // as a live row.
            if ((this.dataTable != null) && this.dataTable.Columns.Contains(COLUMNNAME_ISDELETED))
            {
                foreach (DataRow dataRow in this.dataTable.Select("", "", DataViewRowState.Added))
                {
                    if (dataRow[COLUMNNAME_ISDELETED].ToString().ToLower() == "true")
                    {
                        dataRow.Delete();
                    }
                }
            }

            bool isSaved = SaveTable(this.dataTable);

            if (isSaved)
            {
                // The data classes leave the table's rows as they were: the rows stored are taken
                // as stored, so a row deleted after this save is flagged deleted, not dropped.
                if (this.dataTable != null)
                {
                    this.dataTable.AcceptChanges();
                }
                this.IsDirty = false;
            }

            return isSaved;
        }

        /// <summary>
        /// Marks the current row deleted (or removes it where the table has no deleted flag) and
        /// records the change for undo; the row goes from the database on the next save.
        /// </summary>
        public override void DeleteRow()
        {
            DataRow dataRow = this.CurrentDataRow;

            if (dataRow != null)
            {
                string undoData = this.getDataFromRow(dataRow) + this.Delimiter + this.getRowIndex(dataRow) + this.undoRedoDelimiter;

                if (dataRow.Table.Columns.Contains(COLUMNNAME_ISDELETED))
                {
                    dataRow[COLUMNNAME_ISDELETED] = true;
                }
                else
                {
                    dataRow.Delete();
                }

                if (undoData != "")
                {
                    undoData = this.getUndoMetaData() + undoData;
                    this.AddToUndoRedoList(this.undoRedo_ActionIndex_DeleteRow, undoData, undoData);
                }

                // The grid is bound again to the rows still shown.
                this.ApplyFilter(this.shownParentID, this.CurrentShowDeleted);

                this.IsDirty = true;
                SetStatusBar();
            }
        }

        /// <summary>
        /// Renumbers the rows shown where the table keeps a row number. The module's tables keep
        /// none (their rows show in the order of their names), so their rows stay as they are.
        /// </summary>
        public override void ResetRowIDs()
        {
            if ((this.CurrentDataView != null) && this.CurrentDataView.Table.Columns.Contains(this.COLUMNNAME_ROWNUMBER))
            {
                base.ResetRowIDs();
            }
        }

        public override string GetDeleteMessage()
        {
            string message = "Are you sure you want to delete the selected row?";

            DataRow dataRow = this.CurrentDataRow;
            if ((dataRow != null) && dataRow.Table.Columns.Contains(COLUMNNAME_NAME))
            {
                message = "Are you sure you want to delete " + dataRow[COLUMNNAME_NAME].ToString() + "?";
            }

            return message;
        }

        public override void SetStatusBar()
        {
            string description = "";

            DataRow dataRow = this.CurrentDataRow;
            if ((dataRow != null) && (dataRow.RowState != DataRowState.Detached) && (dataRow.RowState != DataRowState.Deleted) && dataRow.Table.Columns.Contains(COLUMNNAME_NAME))
            {
                description = dataRow[COLUMNNAME_NAME].ToString();
            }

            SetStatusBar(description);
        }

        /// <summary>
        /// The index of the named column among the grid's column styles, or -1.
        /// </summary>
        public int getColumnIndexByName(string columnName)
        {
            int index = -1;

            if ((this.dgTableStyle != null) && (this.dgTableStyle.GridColumnStyles != null))
            {
                for (int i = 0; i < this.dgTableStyle.GridColumnStyles.Count; i++)
                {
                    if (this.dgTableStyle.GridColumnStyles[i].MappingName == columnName)
                    {
                        index = i;
                        break;
                    }
                }
            }

            return index;
        }

        /// <summary>
        /// Adds a quilt pattern row at rowIndex (-1 for the end); the quilt patterns grid does the
        /// adding, the other grids have no quilt pattern rows.
        /// </summary>
        public virtual void AddRow(int rowIndex, int manufacturerid, string name, string url, string description, int ratingid, string imagefilename, string embeddedimage)
        {
        }
        /// <summary>
        /// Prints the grid page by page, with the page headings the grid has set up.
        /// </summary>
        public void Print(object sender, System.Drawing.Printing.PrintPageEventArgs e, PageSetupDialog pageSetupDialog, PrintPreviewDialog printPreviewDialog,
            PrintDialog printDialog, System.Drawing.Printing.PrinterSettings printerSettings, bool printSourceMatchHeading)
        {
            Print(sender, e, pageSetupDialog, printPreviewDialog, printDialog, printerSettings, printSourceMatchHeading, this.pageHeaderRows);
        }

        /// <summary>
        /// The row's values as the grid records them for copying and undoing.
        /// </summary>
        public string getDataFromRow(DataRow dataRow)
        {
            string data = "";

            if ((this.datagridController != null) && (dataRow != null))
            {
                data = this.datagridController.GetDataFromRow(dataRow);
            }

            return data;
        }

        /// <summary>
        /// Clears the selection of every row.
        /// </summary>
        public void unselectAllRows()
        {
            if (this.CurrentDataView != null)
            {
                for (int i = 0; i < this.CurrentDataView.Count; i++)
                {
                    this.UnSelect(i);
                }
            }
        }

        /// <summary>
        /// Adds a keyword row of the module (pasted rows); the keywords grid does the adding.
        /// </summary>
        public virtual void AddRow(int rowIndex, int moduleid, string name)
        {
        }

        /// <summary>
        /// Adds a rating row of the module (pasted rows); the ratings grid does the adding.
        /// </summary>
        public virtual void AddRow(int rowIndex, int moduleid, string name, string value, string imagefilename, string embeddedimage)
        {
        }

        /// <summary>
        /// Adds a copy of a row cut or copied (Edit, Paste): the grid's data class gives it a new
        /// id (AddCopy), the names shown beside the ids are taken from the row copied, and the add
        /// is selected and recorded for undo.
        /// </summary>
        public override void AddRow(DataRow dataRowNew)
        {
            if ((dataRowNew != null) && (this.dataTable != null) && AddCopy(dataRowNew))
            {
                DataRow addedRow = this.dataTable.Rows[this.dataTable.Rows.Count - 1];
                foreach (DataColumn column in this.dataTable.Columns)
                {
                    if (!column.ReadOnly && (addedRow[column] == DBNull.Value) && dataRowNew.Table.Columns.Contains(column.ColumnName))
                    {
                        addedRow[column] = dataRowNew[column.ColumnName];
                    }
                }

                ApplyFilter(CurrentParentID, CurrentShowDeleted);
                int rowIndex = -1;
                if (CurrentDataView != null)
                {
                    for (int i = 0; i < CurrentDataView.Count; i++)
                    {
                        if (CurrentDataView[i].Row == addedRow)
                        {
                            rowIndex = i;
                        }
                    }
                }
                selectAddedRow(rowIndex);
            }
        }

        /// <summary>
        /// Adds to the grid's table a row with the values of the one given, under a new id; each
        /// grid adds through its own data class. False where the grid takes no pasted rows.
        /// </summary>
        public virtual bool AddCopy(DataRow dataRow)
        {
            return false;
        }

        /// <summary>
        /// Runs add, which puts a row into the grid's table. A grid on an empty view lets go of it
        /// while the first row comes in and is bound to it again after, as ApplyFilter binds it:
        /// Mono's grid, bound to an empty view that gets a row, fails to make that row current and
        /// then moves its current row no more (a click, Edit and Delete stayed on that row).
        /// </summary>
        protected void addToView(Action add)
        {
            if (CurrentDataView.Count == 0)
            {
                SetDataBinding(null, "");
            }
            add();
            if (DataSource == null)
            {
                SetDataBinding(CurrentDataView, "");
            }
        }

        /// <summary>
        /// Selects the row just added (the table's last row) at rowIndex (where the view shows it
        /// for -1), marks the grid changed and records the add of that row for undo.
        /// </summary>
        public void selectAddedRow(int rowIndex)
        {
            DataRow addedRow = ((this.dataTable != null) && (this.dataTable.Rows.Count > 0)) ? this.dataTable.Rows[this.dataTable.Rows.Count - 1] : null;

            if ((CurrentDataView != null) && (CurrentDataView.Count > 0))
            {
                if ((rowIndex < 0) || (rowIndex >= CurrentDataView.Count))
                {
                    rowIndex = getRowIndex(addedRow);
                }
                // Mono's grid lays out no row for the first row to come into an empty view, and a
                // click into the grid then ended the program in IndexOutOfRange: bound to the view
                // again, as BindAgainAtLastRowIfPast binds it, it lays the row out.
                if (this.VisibleRowCount == 0)
                {
                    this.SetDataBinding(null, "");
                    this.SetDataBinding(this.CurrentDataView, "");
                }
                SetCurrentRow(rowIndex);
                // The binding's place goes to the row added too.
                this.BindingContext[this.DataSource, this.DataMember].Position = rowIndex;
            }

            IsDirty = true;

            string undoData = getUndoMetaData() + getDataFromRow(addedRow) + this.Delimiter + getRowIndex(addedRow) + this.undoRedoDelimiter;
            AddToUndoRedoList(undoRedo_ActionIndex_AddRow, undoData, undoData);
            setRowsToMinimumHeight();
        }
        #endregion
    }
}
