using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.DatagridController;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView {
	public class FavoritesDatagridView : QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView.IDatagridView {
		#region constants

		private const string MODULENAME = "FavoritesDatagridView.cs";

		#endregion

		#region public properties

		/// <summary>
		/// retrieve thread brand of selected row in datagrid
		/// </summary>
		public string CurrentThreadBrandDisplayName {
			get {
				string currentbranddisplayname = "";

				if (CurrentDataRow != null) {
					// A detached row has left its table; reading its columns would fail, so an
					// empty string is returned instead. The other Current properties below do the
					// same.
					if (CurrentDataRow.RowState != DataRowState.Detached) {
						QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions lcf = new CommonFormatFunctions();
						// Only the brand name goes through display formatting; the other columns
						// are returned as stored.
						currentbranddisplayname = lcf.FormatStringForDisplay(CurrentDataRow[COLUMNNAME_THREADBRANDDISPLAYNAME].ToString());
						lcf = null;
					}
				}
				return currentbranddisplayname;
			}
		}

		/// <summary>
		/// retrieve thread color of selected row in datagrid
		/// </summary>
		public string CurrentThreadColor {
			get {
				string currentthreadcolor = "";

				if (CurrentDataRow != null) {
					if (CurrentDataRow.RowState != DataRowState.Detached) {
						currentthreadcolor = CurrentDataRow[COLUMNNAME_THREADCOLOR].ToString();
					}
				}
				return currentthreadcolor;
			}
		}

		/// <summary>
		/// retrieve thread name of selected row in datagrid
		/// </summary>
		public string CurrentThreadName {
			get {
				string currentthreadname = "";

				if (CurrentDataRow != null) {
					if (CurrentDataRow.RowState != DataRowState.Detached) {
						currentthreadname = CurrentDataRow[COLUMNNAME_THREADNAME].ToString();
					}
				}
				return currentthreadname;
			}
		}

		/// <summary>
		/// retrieve match thread brand of selected row in datagrid
		/// </summary>
		public string CurrentMatchThreadBrandDisplayName {
			get {
				string currentmatchbranddisplayname = "";

				if (CurrentDataRow != null) {
					if (CurrentDataRow.RowState != DataRowState.Detached) {
						currentmatchbranddisplayname = CurrentDataRow[COLUMNNAME_MATCHTHREADBRANDDISPLAYNAME].ToString();
					}
				}
				return currentmatchbranddisplayname;
			}
		}

		/// <summary>
		/// retrieve match thread color of selected row in datagrid
		/// </summary>
		public string CurrentMatchThreadColor {
			get {
				string currentmatchthreadcolor = "";

				if (CurrentDataRow != null) {
					if (CurrentDataRow.RowState != DataRowState.Detached) {
						currentmatchthreadcolor = CurrentDataRow[COLUMNNAME_MATCHTHREADCOLOR].ToString();
					}
				}
				return currentmatchthreadcolor;
			}
		}

		/// <summary>
		/// retrieve match thread name of selected row in datagrid
		/// </summary>
		public string CurrentMatchThreadName {
			get {
				string currentmatchthreadname = "";

				if (CurrentDataRow != null) {
					if (CurrentDataRow.RowState != DataRowState.Detached) {
						currentmatchthreadname = CurrentDataRow[COLUMNNAME_MATCHTHREADNAME].ToString();
					}
				}
				return currentmatchthreadname;
			}
		}

		#endregion

		#region constructor

		/// <summary>
		/// constructor
		/// </summary>
		public FavoritesDatagridView(string tableName, QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar, easyModule currentmodule) : base() {
			InitializeComponent();

			TableName = tableName;
			suiteStatusBar = suitestatusbar;
			currentModule = currentmodule;
			CurrentChartType = ChartTypes.Favorites;

			InitializeDatagridView();
			InitializeToolTip();

			datagridController = new QuanoLix.easySuite.easyModules.easyThreads.Controllers.DatagridController.FavoritesDatagridController(tableName, suitestatusbar, currentmodule);
			// The chart type id comes from the controller and is copied back, so both sides use
			// one value.
			datagridController.SetChartTypeID();
			CurrentChartTypeID = datagridController.CurrentChartTypeID;
			// The controller shares this view's table style, so style changes are seen by both.
			datagridController.dgTableStyle = dgTableStyle;
		}

		#endregion

		#region inherited methods

		/// <summary>
		/// get the data table with the data to display
		/// original data source for the datagrid and used with the window title control box
		/// </summary>
		public override DataTable GetDataTable() {
			FavoriteThreads favoritethreadsDAO = new FavoriteThreads();
			dataTable = favoritethreadsDAO.Load();
			// Both names are taken from the data access object so the controller and the window
			// title refer to the same table.
			dataTable.TableName = favoritethreadsDAO.TABLE_NAME;
			TableName = favoritethreadsDAO.TABLE_NAME;

			// The controller must receive the freshly loaded table, or its edits would go to a
			// stale one.
			SetControllerDataTable();
			return dataTable;
		}

		/// <summary>
		/// get the parent data table with the parent data to display
		/// </summary>
		public override DataTable GetParentDataTable() {
			Favorites favoritesDAO = new Favorites();
			parentDataTable = favoritesDAO.Load();
			parentDataTable.TableName = favoritesDAO.TABLE_NAME;
			if (parentDataTable.Rows.Count > 0) {
				// Only the first favorites row is read; the filter and sort below also assume the
				// first row is the active list.
				currentEmbeddedImage = parentDataTable.Rows[0][favoritesDAO.FIELD_FAVORITEEMBEDDEDIMAGE].ToString();
			}
			favoritesDAO = null;
			return parentDataTable;
		}

		/// <summary>
		/// create datview from output of query using the data
		/// </summary>
		public override DataView GetDataView() {
			Favorites favoritesDAO = new Favorites();
			FavoriteThreads favoritethreadsDAO = new FavoriteThreads();

			sort = GetSort();
			rowFilter = GetRowFilter();
			if (dataTable != null) {
				// CurrentRows leaves out rows in Deleted state; soft deleted rows are removed by
				// the filter instead. If dataTable is null, the previous view is returned
				// unchanged.
				CurrentDataView = new DataView(dataTable, rowFilter, sort, DataViewRowState.CurrentRows);
			}
			return CurrentDataView;
		}

		/// <summary>
		/// set order by clause for data ie column name ASC
		/// </summary>
		public override string GetSort() {
			string mysort = "";
			Favorites favoritesDAO = new Favorites();
			FavoriteThreads favoritethreadsDAO = new FavoriteThreads();

			if (parentDataTable != null) {
				if (parentDataTable.Rows.Count > 0) {
					if (parentDataTable.Columns.Contains(favoritesDAO.FIELD_FAVORITESORT)) {
						// The sort text saved on the first parent row is used as given, for
						// example "<column> DESC", and must be a valid DataView sort expression.
						mysort = parentDataTable.Rows[0][favoritesDAO.FIELD_FAVORITESORT].ToString();
					}
					// With a parent row but no saved sort, rows fall back to row number order.
					// With no parent rows the sort stays empty and the view keeps table order.
					if (mysort == "") {
						mysort = favoritethreadsDAO.FIELD_FAVORITETHREADROWNUMBER + " ASC";
					}
				}
			}
			favoritesDAO = null;
			favoritethreadsDAO = null;
			return mysort;
		}

		/// <summary>
		/// set filter clause for data ie column name = value
		/// </summary>
		public override string GetRowFilter() {
			string filter = "";
			Favorites favoritesDAO = new Favorites();
			FavoriteThreads favoritethreadsDAO = new FavoriteThreads();

			if (dataTable != null) {
				if (dataTable.Columns.Contains(favoritethreadsDAO.FIELD_FAVORITETHREADFAVORITEID)) {
					if (parentDataTable != null) {
						if (parentDataTable.Columns.Contains(favoritesDAO.FIELD_FAVORITEID)) {
							if (parentDataTable.Rows.Count > 0) {
								// The id columns are converted inside the filter so rows match
								// whether the stored value is text or a number. Convert.ToInt32
								// throws here if the parent id is not numeric. With a parent id of
								// 7 the filter reads Convert(<field>, 'System.Int32') = 7.
								filter = "Convert(" + favoritethreadsDAO.FIELD_FAVORITETHREADFAVORITEID + ", 'System.Int32') = " + Convert.ToInt32(parentDataTable.Rows[0][favoritesDAO.FIELD_FAVORITEID].ToString());
							}
						}
					}
				}
				// Soft-deleted rows stay in the table but are hidden by this clause; it is added
				// even when no parent filter could be built, joined with " and " only when one
				// exists.
				if (dataTable.Columns.Contains(favoritethreadsDAO.FIELD_FAVORITETHREADISDELETED)) {
					if (filter != "") {
						filter = filter + " and ";
					}
					filter = filter + "Convert(" + favoritethreadsDAO.FIELD_FAVORITETHREADISDELETED + ", 'System.Boolean') = false";
				}
			}
			favoritesDAO = null;
			favoritethreadsDAO = null;

			return filter;
		}

		/// <summary>
		/// initialize variables
		/// </summary>
		public override void InitializeVariables() {
			InitializeCategoryInfo();
			SetProgramDirectory();
			SetCurrentEditionType();

			FavoriteThreads favoriteScentsDAO = new FavoriteThreads();
			COLUMNNAME_ID = favoriteScentsDAO.FIELD_FAVORITETHREADID;
			COLUMNNAME_ROWID = favoriteScentsDAO.FIELD_FAVORITETHREADID;
			COLUMNNAME_ROWNUMBER = favoriteScentsDAO.FIELD_FAVORITETHREADROWNUMBER;
			COLUMNNAME_PARENTID = favoriteScentsDAO.FIELD_FAVORITETHREADFAVORITEID;
			COLUMNNAME_THREADID = favoriteScentsDAO.FIELD_FAVORITETHREADTHREADID;
			// The type id and brand id columns both map to the brand field, and likewise for the
			// match columns below.
			COLUMNNAME_THREADTYPEID = favoriteScentsDAO.FIELD_FAVORITETHREADBRANDID;
			COLUMNNAME_BRANDID = favoriteScentsDAO.FIELD_FAVORITETHREADBRANDID;
			COLUMNNAME_THREADBRANDDISPLAYNAME = "BRANDDISPLAYNAME";
			COLUMNNAME_THREADSWATCH = "THREADSWATCH";
			COLUMNNAME_THREADCOLOR = "THREADCOLOR";
			COLUMNNAME_THREADNAME = "THREADNAME";
			COLUMNNAME_THREADCOLORFAMILYID = "COLORFAMILYID";
			COLUMNNAME_THREADCOLORFAMILYDISPLAYNAME = "COLORFAMILYDISPLAYNAME";
			COLUMNNAME_SPACERSWATCH = "SPACERSWATCH";
			COLUMNNAME_MATCHTHREADID = favoriteScentsDAO.FIELD_FAVORITETHREADMATCHTHREADID;
			COLUMNNAME_MATCHTHREADTYPEID = favoriteScentsDAO.FIELD_FAVORITETHREADMATCHBRANDID;
			COLUMNNAME_MATCHBRANDID = favoriteScentsDAO.FIELD_FAVORITETHREADMATCHBRANDID;
			COLUMNNAME_MATCHTHREADBRANDDISPLAYNAME = "MATCHBRANDDISPLAYNAME";
			COLUMNNAME_MATCHSWATCH = "MATCHTHREADSWATCH";
			COLUMNNAME_MATCHTHREADCOLOR = "MATCHTHREADCOLOR";
			COLUMNNAME_MATCHTHREADNAME = "MATCHTHREADNAME";
			COLUMNNAME_MATCHCOLORFAMILYID = "MATCHCOLORFAMILYID";
			COLUMNNAME_MATCHCOLORFAMILYDISPLAYNAME = "MATCHCOLORFAMILYDISPLAYNAME";
			COLUMNNAME_ISININVENTORY = "ISININVENTORY";
			COLUMNNAME_INVENTORYAMOUNT = "INVENTORYAMOUNT";
			COLUMNNAME_INVENTORYLOCATION = "INVENTORYLOCATION";
			COLUMNNAME_INVENTORYNOTES = "INVENTORYNOTES";
			COLUMNNAME_ISDELETED = favoriteScentsDAO.FIELD_FAVORITETHREADISDELETED;
			CurrentIDFieldName = favoriteScentsDAO.FIELD_FAVORITETHREADTHREADID;
			// Parent here means brand and grandparent means the favorites list; AddRow compares
			// against CurrentGrandparentID for that reason.
			CurrentParentIDFieldName = favoriteScentsDAO.FIELD_FAVORITETHREADBRANDID;
			CurrentGrandparentIDFieldName = favoriteScentsDAO.FIELD_FAVORITETHREADFAVORITEID;

			InitializeColumnWidths();

			favoriteScentsDAO = null;
		}

		/// <summary>
		/// perform certain actions when datagrid scrolls
		/// </summary>
		public override void dataGrid_Scroll(object sender, System.EventArgs e) {
			resizeHeadingColumn();
		}

		/// <summary>
		/// resize the heading column width when the form resizes
		/// </summary>
		public override void resizeHeadingColumn() {
			if (currentModule != null) {
				// A scroll is handled like a form resize so the heading column width is
				// recalculated.
				currentModule.Form_Resize(new Object(), new EventArgs());
			}
		}

		#endregion

		#region methods

		/// <summary>
		/// add empty row to the bottom of datagrid
		/// </summary>
		public override void AddRow(int threadid) {
			int brandid = 0;
			if (datagridController != null) {
				brandid = datagridController.GetBrandID(threadid);
			}
			int rowindex = 0;
			if (CurrentDataView != null) {
				// Table row count includes the rows of other lists and rows the filter hides as
				// deleted, so this index can exceed the visible row count; AddRow appends for any
				// index at or past CurrentDataView.Count - 1.
				rowindex = CurrentDataView.Table.Rows.Count;
			}
			AddRow(rowindex, brandid, threadid);
		}

		/// <summary>
		/// add empty row to the bottom of datagrid
		/// </summary>
		public override void AddRow(int brandid, int threadid) {
			int rowindex = 0;
			if (CurrentDataView != null) {
				rowindex = CurrentDataView.Table.Rows.Count;
			}
			AddRow(rowindex, brandid, threadid);
		}

		/// <summary>
		/// add empty row below the index in datagrid
		/// </summary>
		public override void AddRow(int rowIndex, int brandID, int threadid) {
			if (datagridController != null) {
				datagridController.AddRow(brandID, threadid);
			}

			if (CurrentDataView != null) {
				int lastrow = CurrentDataView.Count - 1;
				// Asking to insert at or past the last visible row is treated as appending, so no
				// move is needed and the selection goes to the final table row instead.
				if (rowIndex >= lastrow) {
					rowIndex = -1;
				}
				else {
					for (int i = 0; i < CurrentDataView.Count; i++) {
						DataRow aRow = CurrentDataView[i].Row;
						if (aRow.RowState == DataRowState.Added) {
							FavoriteThreads favoriteThreadsDAO = new FavoriteThreads();
							// An added row is recognised as the new one by its parent id, thread
							// id, brand id and a match thread id and match brand id of 0, the
							// values a row has before any match is assigned. The first such row in
							// view order wins, so two unsaved rows for the same thread would
							// resolve to the earlier one.
							if ((Convert.ToInt32(aRow[favoriteThreadsDAO.FIELD_FAVORITETHREADFAVORITEID]) == CurrentGrandparentID) && (Convert.ToInt32(aRow[favoriteThreadsDAO.FIELD_FAVORITETHREADTHREADID]) == threadid) && (Convert.ToInt32(aRow[favoriteThreadsDAO.FIELD_FAVORITETHREADBRANDID]) == brandID) && (Convert.ToInt32(aRow[favoriteThreadsDAO.FIELD_FAVORITETHREADMATCHTHREADID]) == 0) && (Convert.ToInt32(aRow[favoriteThreadsDAO.FIELD_FAVORITETHREADMATCHBRANDID]) == 0)) {
								lastrow = i;
								break;
							}
							favoriteThreadsDAO = null;
						}
					}
				}
				if (rowIndex == -1) {
					// Table row count is used here rather than view count, so hidden deleted rows
					// also shift the index; with 5 table rows of which 1 is deleted, the selection
					// goes to index 4 while the view shows 4 rows.
					rowIndex = CurrentDataView.Table.Rows.Count - 1;
				}
				else {
					// The new row sits at the end of the table, so it is moved from the index
					// found above to the requested position; if no matching added row was found,
					// lastrow keeps CurrentDataView.Count - 1 from above.
					MoveRow(lastrow, rowIndex);
				}
			}

			SetCurrentRow(rowIndex);
			setRowsToMinimumHeight();

			IsDirty = true;

			// Undo and redo get the same text because both describe the selected row after it was
			// added; the metadata prefix is prepended to the row data.
			string undodata = getUndoMetaData() + getUndoDataForSelectedRows();
			string redodata = undodata;
			AddToUndoRedoList(undoRedo_ActionIndex_AddRow, undodata, redodata);

			if (currentModule != null) {
				currentModule.EnableOptionsPanelButtons();
			}
		}

		/// <summary>
		/// add match that was selected in modal dialog to the selected row in datagrid
		/// </summary>
		public override void AddMatch(int threadid) {
			int rowindex = 0;
			if (CurrentDataView != null) {
				// Defaults to the last table row, which is where AddRow places a newly appended
				// row before any move.
				rowindex = CurrentDataView.Table.Rows.Count - 1;
			}
			AddMatch(rowindex, threadid);
		}

		/// <summary>
		/// add match that was selected in modal dialog to the selected row in datagrid
		/// </summary>
		public override void AddMatch(int rowIndex, int threadid) {
			int matchbrandid = 0;
			if (datagridController != null) {
				matchbrandid = datagridController.GetBrandID(threadid);
			}
			AddMatch(rowIndex, threadid, matchbrandid);
		}

		/// <summary>
		/// add match that was selected in modal dialog to the selected row in datagrid
		/// </summary>
		public override void AddMatch(int rowIndex, int matchthreadid, int matchbrandid) {
			// Selection is reset so the undo capture below covers only the target row.
			UnselectAllRows();
			SetCurrentRow(rowIndex);
			if (CurrentDataRow != null) {
				String undodata = getUndoDataForSelectedRows();

				FavoriteThreads favoriteThreadsDAO = new FavoriteThreads();
				int favoritethreadid = Convert.ToInt32(CurrentDataRow[favoriteThreadsDAO.FIELD_FAVORITETHREADID].ToString());
				int rownumber = Convert.ToInt32(CurrentDataRow[favoriteThreadsDAO.FIELD_FAVORITETHREADROWNUMBER].ToString());
				int threadid = Convert.ToInt32(CurrentDataRow[favoriteThreadsDAO.FIELD_FAVORITETHREADTHREADID].ToString());
				int brandid = Convert.ToInt32(CurrentDataRow[favoriteThreadsDAO.FIELD_FAVORITETHREADBRANDID].ToString());
				if (datagridController != null) {
					datagridController.SetMatch(favoritethreadid, rownumber, threadid, brandid, matchthreadid, matchbrandid);
				}

				// Undo keeps the row as captured before the controller changed it, while redo is
				// captured after, so the two strings differ by the match columns.
				undodata = getUndoMetaData() + undodata;
				string redodata = getUndoMetaData() + getUndoDataForSelectedRows();
				AddToUndoRedoList(undoRedo_ActionIndex_AddMatch, undodata, redodata);

				favoriteThreadsDAO = null;
			}
		}

		/// <summary>
		/// remove match from selected row in datagrid
		/// </summary>
		public override void RemoveMatch() {
			int rowindex = 0;
			// Captured before SetCurrentSelectedRows and before any match is cleared, so undo
			// holds the rows with their old matches.
			string undodata = getUndoDataForSelectedRows();

			// remove starting from the bottom and work your way up the column
			// so the indexes do not change while performing the loop
			SetCurrentSelectedRows();
			if (CurrentSelectedRowIndexes != null) {
				// Rows are cleared in reverse selection order, as the comment above says, so an
				// earlier index is not disturbed while later ones are handled.
				for (int i = CurrentSelectedRowIndexes.Length - 1; i >= 0; i--) {
					rowindex = Convert.ToInt32(CurrentSelectedRowIndexes[i]);
					// A match thread id of 0 clears the match; its brand id is looked up from 0 by
					// the controller.
					SetMatch(rowindex, 0);
				}
				// An empty capture means there was nothing to restore, so no undo entry is
				// recorded, but the grid is still marked dirty.
				if (undodata != "") {
					undodata = getUndoMetaData() + undodata;
					string redodata = undodata;
					AddToUndoRedoList(undoRedo_ActionIndex_RemoveMatch, undodata, redodata);
				}
				IsDirty = true;
				EnableMenuItems();
			}
		}

		/// <summary>
		/// remove match from selected row in datagrid
		/// </summary>
		public override void RemoveMatch(int rowIndex) {
			// Clearing other selections first makes RemoveMatch act on this one row only.
			UnselectAllRows();
			SetCurrentRow(rowIndex);
			RemoveMatch();
		}

		/// <summary>
		/// assign thread ID of match that was selected in modal dialog to datagrid
		/// </summary>
		public override void SetMatch(int rowIndex, int matchthreadid) {
			int matchbrandid = 0;
			if (datagridController != null) {
				matchbrandid = datagridController.GetBrandID(matchthreadid);
			}
			SetMatch(rowIndex, matchthreadid, matchbrandid);
		}

		/// <summary>
		/// assign thread ID of match that was selected in modal dialog to datagrid
		/// </summary>
		public override void SetMatch(int rowIndex, int matchthreadid, int matchbrandid) {
			// Unlike AddMatch, this records no undo entry and does not mark the grid dirty;
			// callers such as RemoveMatch handle both.
			SetCurrentRow(rowIndex);
			if (CurrentDataRow != null) {
				FavoriteThreads favoriteThreadsDAO = new FavoriteThreads();
				int favoritethreadid = Convert.ToInt32(CurrentDataRow[favoriteThreadsDAO.FIELD_FAVORITETHREADID].ToString());
				int rownumber = Convert.ToInt32(CurrentDataRow[favoriteThreadsDAO.FIELD_FAVORITETHREADROWNUMBER].ToString());
				int brandid = Convert.ToInt32(CurrentDataRow[favoriteThreadsDAO.FIELD_FAVORITETHREADBRANDID].ToString());
				int threadid = Convert.ToInt32(CurrentDataRow[favoriteThreadsDAO.FIELD_FAVORITETHREADTHREADID].ToString());
				if (datagridController != null) {
					datagridController.SetMatch(favoritethreadid, rownumber, threadid, brandid, matchthreadid, matchbrandid);
				}
				favoriteThreadsDAO = null;
			}
		}

		/// <summary>
		/// delete selected row in datagrid
		/// </summary>
		public override void DeleteRow() {
			if (CurrentDataRow != null) {
				// make a copy of current rows before they are removed
				String undodata = getUndoDataForSelectedRows();

				FavoriteThreads favoriteThreadsDAO = new FavoriteThreads();
				int favoritethreadid = Convert.ToInt32(CurrentDataRow[favoriteThreadsDAO.FIELD_FAVORITETHREADID].ToString());
				// A cell box left open (a click on an editable cell opens one) is ended in its own
				// row first, or the grid writes its text into the row that then stands at its place;
				// then the edit it holds the row in, or the deleted flag stays a proposed value,
				// which the view's filter does not see.
				if (DataSource != null) {
					EndEdit(dgTableStyle.GridColumnStyles[CurrentCell.ColumnNumber], CurrentCell.RowNumber, false);
					BindingContext[DataSource, DataMember].EndCurrentEdit();
				}
				if (datagridController != null) {
					// Only the current row is deleted, even when several rows are selected, though
					// undo data covers every selected row.
					datagridController.DeleteRow(favoritethreadid);
				}
				BindAgainAtLastRowIfPast();
				if (undodata != "") {
					undodata = getUndoMetaData() + undodata;
					string redodata = undodata;
					AddToUndoRedoList(undoRedo_ActionIndex_DeleteRow, undodata, redodata);
				}
				favoriteThreadsDAO = null;

				IsDirty = true;
			}
		}

		/// <summary>
		/// The table holds the rows of every list, so Clear flags deleted the rows of the list
		/// shown, as DeleteRow flags one, and Edit > Undo clears the flags again.
		/// </summary>
		public override void ClearRows() {
			SelectAllRows();
			string undodata = getUndoMetaData() + getUndoDataForSelectedRows();
			AddToUndoRedoList(undoRedo_ActionIndex_ClearRows, undodata, undodata);
			// A cell box left open and the edit it holds its row in are ended first, as in DeleteRow.
			if (DataSource != null) {
				EndEdit(dgTableStyle.GridColumnStyles[CurrentCell.ColumnNumber], CurrentCell.RowNumber, false);
				BindingContext[DataSource, DataMember].EndCurrentEdit();
			}
			DataRowView[] rows = new DataRowView[CurrentDataView.Count];
			CurrentDataView.CopyTo(rows, 0);
			foreach (DataRowView row in rows) {
				datagridController.DeleteRow(Convert.ToInt32(row[COLUMNNAME_ROWID].ToString()));
			}
			IsDirty = true;
			EnableMenuItems();
		}

		/// <summary>
		/// add the default datagrid columns
		/// </summary>
		public override void AddDefaultColumns() {
			AddColumn(System.Type.GetType("System.Int32"), false, COLUMNNAME_ROWID, "ID", "0", 5, true, true, 0, HorizontalAlignment.Right);
			AddColumn(System.Type.GetType("System.Int32"), false, COLUMNNAME_ROWNUMBER, "ID", "0", 5, false, true, 65, HorizontalAlignment.Right);
			// The two INTERNAL row number columns have width 0, so they take up no visible space
			// in the grid.
			AddColumn(System.Type.GetType("System.Int32"), true, "INTERNAL" + COLUMNNAME_ROWNUMBER + "1", "", "0", 5, false, true, 0, HorizontalAlignment.Right);
			AddColumn(System.Type.GetType("System.Int32"), true, "INTERNAL" + COLUMNNAME_ROWNUMBER + "2", "", "0", 5, false, true, 0, HorizontalAlignment.Right);
			AddColumn(System.Type.GetType("System.Int32"), false, COLUMNNAME_THREADID, "", "0", 5, true, false, 0, HorizontalAlignment.Right);
			AddColumn(System.Type.GetType("System.Int32"), false, COLUMNNAME_THREADTYPEID, "", "0", 5, true, false, 0, HorizontalAlignment.Right);
			AddColumn(System.Type.GetType("System.String"), true, COLUMNNAME_THREADSWATCH, "Swatch", "", 100, true, false, 50, HorizontalAlignment.Center);
			AddColumn(System.Type.GetType("System.String"), true, COLUMNNAME_THREADBRANDDISPLAYNAME, "Brand", "", 100, true, false, 100, HorizontalAlignment.Left);
			AddColumn(System.Type.GetType("System.String"), true, COLUMNNAME_THREADCOLOR, "Color", "", 50, true, false, 40, HorizontalAlignment.Left);
			AddColumn(System.Type.GetType("System.String"), true, COLUMNNAME_THREADNAME, "Name", "", 100, true, false, 90, HorizontalAlignment.Left);
			AddColumn(System.Type.GetType("System.Int32"), true, COLUMNNAME_THREADCOLORFAMILYID, "", "0", 10, true, false, 0, HorizontalAlignment.Left);
			AddColumn(System.Type.GetType("System.String"), true, COLUMNNAME_THREADCOLORFAMILYDISPLAYNAME, "Color Family", "", 100, true, false, 100, HorizontalAlignment.Left);
			// This uses the literal "SpacerSwatch", not COLUMNNAME_SPACERSWATCH, which is set to
			// "SPACERSWATCH".
			AddColumn(System.Type.GetType("System.String"), false, "SpacerSwatch", "", "", 11, true, false, 5, HorizontalAlignment.Center);
			// This index must match where the spacer column sits in the column order above; moving
			// columns means updating it.
			spacerSwatchColumnIndex = 12;
			AddColumn(System.Type.GetType("System.Int32"), false, COLUMNNAME_MATCHTHREADID, "", "0", 5, true, false, 0, HorizontalAlignment.Right);
			AddColumn(System.Type.GetType("System.Int32"), false, COLUMNNAME_MATCHTHREADTYPEID, "", "0", 5, true, false, 0, HorizontalAlignment.Right);
			AddColumn(System.Type.GetType("System.String"), true, COLUMNNAME_MATCHSWATCH, "Swatch", "", 50, true, false, 50, HorizontalAlignment.Center);
			AddColumn(System.Type.GetType("System.String"), true, COLUMNNAME_MATCHTHREADBRANDDISPLAYNAME, "Brand", "", 100, true, false, 100, HorizontalAlignment.Left);
			AddColumn(System.Type.GetType("System.String"), true, COLUMNNAME_MATCHTHREADCOLOR, "Color", "", 50, true, false, 40, HorizontalAlignment.Left);
			AddColumn(System.Type.GetType("System.String"), true, COLUMNNAME_MATCHTHREADNAME, "Name", "", 100, true, false, 90, HorizontalAlignment.Left);
			AddColumn(System.Type.GetType("System.Int32"), true, COLUMNNAME_MATCHCOLORFAMILYID, "", "0", 10, true, false, 0, HorizontalAlignment.Left);
			AddColumn(System.Type.GetType("System.String"), true, COLUMNNAME_MATCHCOLORFAMILYDISPLAYNAME, "Color Family", "", 100, true, false, 100, HorizontalAlignment.Left);

			AddColumn(System.Type.GetType("System.Boolean"), true, COLUMNNAME_ISININVENTORY, "In Inventory?", "false", 1, false, false, 70, HorizontalAlignment.Center);
			AddColumn(System.Type.GetType("System.String"), true, COLUMNNAME_INVENTORYAMOUNT, "Amount", "0", 4, false, false, 50, HorizontalAlignment.Left);
			AddColumn(System.Type.GetType("System.String"), true, COLUMNNAME_INVENTORYLOCATION, "Location", "", 50, false, false, 100, HorizontalAlignment.Left);
			AddColumn(System.Type.GetType("System.String"), true, COLUMNNAME_INVENTORYNOTES, "Notes", "", 50, false, false, 200, HorizontalAlignment.Left);

			AddTableStyle();
		}

		/// <summary>
		/// format the statusbar display depending on the current information
		/// </summary>
		public override void SetStatusBar() {
			// With no current row this shows " -  ", since every part is empty.
			SetStatusBar(CurrentThreadBrandDisplayName + " - " + CurrentThreadColor + " " + CurrentThreadName);
		}

		#endregion
	}
}
