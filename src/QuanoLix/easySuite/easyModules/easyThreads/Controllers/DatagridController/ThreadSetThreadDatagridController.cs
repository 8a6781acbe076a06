/*
 * Drives the grid of threads inside one thread set. It loads thread-set-thread rows as the grid
 * table and the thread sets as the parent table, limits the view to the current set and to rows
 * not marked deleted, and sends add, delete and save through the ThreadSetThreads DAO. Load must
 * come first, because InitializeVariables sets the column names that GetDataView and ApplyFilter
 * build into filter strings. ApplyFilter sets the CurrentParentID that AddRow stamps on new rows.
 * Edits mark the grid dirty and refresh the menus, and Save writes the table and then the column
 * settings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;


namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.DatagridController
{
	public class ThreadSetThreadDatagridController : IDatagridController
	{
		#region Member Variables

		private const string MODULENAME = "ThreadSetThreadDatagridController.cs";

		#endregion

		/// <summary>
		/// Both table names start as tableName; GetDataTable later replaces TableName with the
		/// DAO's table name.
		/// </summary>
		public ThreadSetThreadDatagridController(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule)
		{
			this.TableName = tableName;
			this.ParentTableName = tableName;
			this.suiteStatusBar = suitestatusbar;
			this.currentModule = currentmodule;
			this.CurrentChartType = ChartTypes.ThreadSetThreads;
			this.SetChartTypeID();
		}

		/// <summary>
		/// Column names must be set before GetDataView builds its filter, so InitializeVariables
		/// runs first. The module's unsaved-data state for this chart ID is updated before the view
		/// is built.
		/// </summary>
		public override DataView Load()
		{
			this.InitializeVariables();

			this.dataTable = this.GetDataTable();
			this.parentDataTable = this.GetParentDataTable();
			if (this.currentModule != null)
				this.currentModule.UpdateUnsavedDataInChart(this.CurrentChartTypeID);

			this.CurrentDataView = this.GetDataView();

			return this.CurrentDataView;
		}

		/// <summary>
		/// Replaces dataTable with a fresh load of all thread-set-thread rows and names it after
		/// the DAO's table.
		/// </summary>
		public override System.Data.DataTable GetDataTable()
		{
			ThreadSetThreads _threadSetThreadDAO = new ThreadSetThreads();

			this.dataTable = _threadSetThreadDAO.Load();
			this.dataTable.TableName = _threadSetThreadDAO.TABLE_NAME;

			this.TableName = _threadSetThreadDAO.TABLE_NAME;

			return this.dataTable;
		}

		/// <summary>
		/// The thread sets themselves form the parent table.
		/// </summary>
		public override DataTable GetParentDataTable()
		{
			ThreadSets _threadSetDAO = new ThreadSets();

			this.parentDataTable = _threadSetDAO.Load();
			this.parentDataTable.TableName = _threadSetDAO.TABLE_NAME;

			return this.parentDataTable;
		}

		/// <summary>
		/// Keeps the rows of the current thread set that are not deleted. For example,
		/// CurrentParentID 12 gives Convert(&lt;thread set ID column&gt;, 'System.Int32') = 12 and
		/// Convert(&lt;deleted column&gt;, 'System.Boolean') = false. If dataTable is null, the
		/// previous view is returned.
		/// </summary>
		public override System.Data.DataView GetDataView()
		{
			this.sort = "";
			this.rowFilter = "Convert(" + this.COLUMNNAME_PARENTID + ", 'System.Int32') = " + this.CurrentParentID
				+ " and Convert(" + this.COLUMNNAME_ISDELETED + ", 'System.Boolean') = false";

			if (this.dataTable != null)
				this.CurrentDataView = new DataView(this.dataTable, this.rowFilter, this.sort, DataViewRowState.CurrentRows);

			return this.CurrentDataView;
		}

		/// <summary>
		/// Besides the ID, parent and deleted columns, this grid maps thread, brand, amount and
		/// location columns. The ID and the row ID share one field, and no grandparent field is
		/// used.
		/// </summary>
		public override void InitializeVariables()
		{
			this.InitializeCategoryInfo();
			this.SetProgramDirectory();
			this.SetCurrentEditionType();


			ThreadSetThreads _threadSetThreadDAO = new ThreadSetThreads();

			this.COLUMNNAME_PARENTID = _threadSetThreadDAO.FIELD_THREADSETTHREADTHREADSETID;
			this.COLUMNNAME_ID = _threadSetThreadDAO.FIELD_THREADSETTHREADID;
			this.COLUMNNAME_ROWID = _threadSetThreadDAO.FIELD_THREADSETTHREADID;
			this.COLUMNNAME_THREADID = _threadSetThreadDAO.FIELD_THREADSETTHREADTHREADID;
			this.COLUMNNAME_BRANDID = _threadSetThreadDAO.FIELD_THREADSETTHREADBRANDID;
			this.COLUMNNAME_THREADSETTHREADAMOUNT = _threadSetThreadDAO.FIELD_THREADSETTHREADAMOUNT;
			this.COLUMNNAME_THREADSETTHREADLOCATION = _threadSetThreadDAO.FIELD_THREADSETTHREADLOCATION;
			this.COLUMNNAME_ISDELETED = _threadSetThreadDAO.FIELD_THREADSETTHREADISDELETED;

			this.CurrentIDFieldName = _threadSetThreadDAO.FIELD_THREADSETTHREADID;
			this.CurrentParentIDFieldName = _threadSetThreadDAO.FIELD_THREADSETTHREADTHREADSETID;
			this.CurrentGrandparentIDFieldName = "";

			this.InitializeColumnWidths();

			_threadSetThreadDAO = null;
		}

		/// <summary>
		/// Resolves the thread's brand through GetBrandID and passes both values to the
		/// two-argument overload.
		/// </summary>
		public override void AddRow(int threadid)
		{
			int brandid = 0;
			brandid = GetBrandID(threadid);

			AddRow(brandid, threadid);
		}

		/// <summary>
		/// Adds one row to dataTable under CurrentParentID, with amount "1" and an empty location,
		/// so ApplyFilter must already have chosen the thread set. AllowNew is opened only around
		/// the DAO call.
		/// </summary>
		public override void AddRow(int brandid, int threadid)
		{
			ThreadSetThreads _threadSetThreadDAO = new ThreadSetThreads();

			if (this.CurrentDataView != null)
				this.CurrentDataView.AllowNew = true;

			string amount = "1";
			string location = "";
			bool success = _threadSetThreadDAO.Add(dataTable, CurrentParentID, brandid, threadid, amount, location);

			if (this.CurrentDataView != null)
				this.CurrentDataView.AllowNew = false;
			// IsDirty is set whatever Add returns. The module's unsaved-data state for this chart
			// is refreshed along with its panel buttons.
			this.IsDirty = true;

			this.EnableMenuItems();

			if (this.currentModule != null)
			{
				this.currentModule.UpdateUnsavedDataInChart(this.CurrentChartTypeID);
				this.currentModule.EnableOptionsPanelButtons();
			}

			_threadSetThreadDAO = null;
		}

		/// <summary>
		/// Hands dataTable and the row ID to the DAO for removal, then marks the grid dirty and
		/// refreshes the menus and panel buttons.
		/// </summary>
		public override void DeleteRow(int id)
		{
			ThreadSetThreads _threadSetThreadDAO = new ThreadSetThreads();
			_threadSetThreadDAO.Remove(this.dataTable, id);

			this.IsDirty = true;

			this.EnableMenuItems();

			if (this.currentModule != null)
				this.currentModule.EnableOptionsPanelButtons();


			_threadSetThreadDAO = null;
		}

		/// <summary>
		/// Builds a 7x4 header table: column 0 holds the text, 1 the font name, 2 the size and 3
		/// the style. Row 1 is the bold title at size times largeMultiplier, and row 3 names the
		/// current thread set at size times mediumLargeMultiplier. Rows 2 and 4 are 150-underscore
		/// rules, and rows 0, 5 and 6 stay blank.
		/// </summary>
		public override void SetHeaderInfo()
		{
			string blankString = "";
			string separator = "_";
			char padChar = Convert.ToChar(separator);

			int colKey = 0;
			int colFontName = 1;
			int colFontSize = 2;
			int colFontStyle = 3;

			string fontName = this.GetDefaultFontName();
			decimal fontSize = this.GetDefaultFontSize();

			this.pageHeaderRowsCount = 7;
			this.pageHeaderRows = new string[this.pageHeaderRowsCount, 4];
			for (int rownum = 0; rownum < this.pageHeaderRowsCount; rownum++)
			{
				this.pageHeaderRows[rownum, colKey] = blankString;
				this.pageHeaderRows[rownum, colFontName] = fontName;
				this.pageHeaderRows[rownum, colFontSize] = Convert.ToString(fontSize);
				this.pageHeaderRows[rownum, colFontStyle] = Convert.ToString(FontStyle.Regular);
			}

			int rownumber = 0;
			string hugeFontSize = Convert.ToString(fontSize * (decimal)this.largeMultiplier);
			string mediumFontSize = Convert.ToString(fontSize * (decimal)this.mediumLargeMultiplier);

			this.pageHeaderRows[rownumber, colKey] = blankString; rownumber++;
			this.pageHeaderRows[rownumber, colKey] = "Thread Set Threads";
			this.pageHeaderRows[rownumber, colFontSize] = hugeFontSize;
			this.pageHeaderRows[rownumber, colFontStyle] = Convert.ToString(FontStyle.Bold);
			rownumber++;
			this.pageHeaderRows[rownumber, colKey] = separator.PadRight(150, padChar); rownumber++;
			this.pageHeaderRows[rownumber, colKey] = "Thread Set:  " + this.CurrentParentDisplayName;
			this.pageHeaderRows[rownumber, colFontSize] = mediumFontSize;
			this.pageHeaderRows[rownumber, colFontStyle] = Convert.ToString(FontStyle.Bold);
			rownumber++;
			this.pageHeaderRows[rownumber, colKey] = separator.PadRight(150, padChar); rownumber++;
			this.pageHeaderRows[rownumber, colKey] = blankString; rownumber++;
			this.pageHeaderRows[rownumber, colKey] = blankString; rownumber++;
		}

		/// <summary>
		/// Sets the current thread set to id. For id 8 with showDeleted false, the result is
		/// Convert(&lt;parent column&gt;, 'System.Int32') = 8 and Convert(&lt;deleted column&gt;,
		/// 'System.Boolean') = false.
		/// </summary>
		public override void ApplyFilter(int id, bool showDeleted)
		{
			ThreadSets _threadSetDAO = new ThreadSets();
			ThreadSetThreads _threadSetThreadDAO = new ThreadSetThreads();

			this.CurrentParentID = id;

			// The parent clause is rebuilt only if the view has the parent column; otherwise the
			// old rowFilter string stays.
			if (this.CurrentDataView.Table.Columns.Contains(COLUMNNAME_PARENTID))
				this.rowFilter = "Convert(" + COLUMNNAME_PARENTID + ", 'System.Int32') = " + this.CurrentParentID;

			// The display name is looked up through the thread-set DAO and formatted. When no row
			// matches, the previous name is kept for the header.
			DataRow row = _threadSetDAO.Find(this.CurrentParentID);
			if (row != null)
				this.CurrentParentDisplayName = commonFormatFunctions.FormatStringForDisplay(row[_threadSetDAO.FIELD_THREADSETDISPLAYNAME].ToString());

			// Showing deleted rows leaves the filter at the parent clause and reveals the deleted
			// column as 'Deleted?', 75 wide. Otherwise a not-deleted clause is appended and the
			// column is hidden by a width of zero.
			if (showDeleted)
			{
				if (this.rowFilter == null)
					this.rowFilter = "";

				DataGridColumnStyle column = this.GetColumnStyle(this.COLUMNNAME_ISDELETED);
				if (column != null)
				{
					column.HeaderText = "Deleted?";
					column.Width = 75;
				}
			}
			else
			{
				if (this.CurrentDataView.Table.Columns.Contains(_threadSetThreadDAO.FIELD_THREADSETTHREADISDELETED))
					this.rowFilter = this.rowFilter + " and Convert(" + _threadSetThreadDAO.FIELD_THREADSETTHREADISDELETED + ", 'System.Boolean') = false";

				DataGridColumnStyle column = this.GetColumnStyle(COLUMNNAME_ISDELETED);
				if (column != null)
				{
					column.HeaderText = "";
					column.Width = 0;
				}
			}

			// The rebuilt filter applies only once it is assigned to the view here.
			if (this.CurrentDataView != null)
				this.CurrentDataView.RowFilter = this.rowFilter;


			_threadSetDAO = null;
			_threadSetThreadDAO = null;
		}

		/// <summary>
		/// Save is offered only while isDirty is true. Close, filter and the sorter are always off.
		/// </summary>
		public override void EnableMenuItems_File(bool isDirty)
		{
			bool printItem = true;
			bool saveItem = isDirty;
			bool saveAsItem = true;
			bool closeItem = false;
			bool colorItem = true;
			bool clearItem = true;
			bool filterItem = false;
			bool exportItem = true;
			bool turboSorterItem = false;

			if (this.currentModule != null)
			{
				if (this.currentModule.fileMenuUtility != null)
				{
					currentModule.fileMenuUtility.EnableMenuItems(printItem, saveItem, saveAsItem, closeItem, colorItem, clearItem, filterItem, exportItem, turboSorterItem);
				}
			}
		}

		/// <summary>
		/// Copy and swap are offered here alongside filter, trim, find and replace. With an empty
		/// view, copy, swap, filter and replace are turned off.
		/// </summary>
		public override void EnableMenuItems_Tools()
		{
			EnableMenuItems_Tools_SystemTables();

			bool addItem = false;
			bool copyItem = true;
			bool swapItem = true;
			bool insertItem = false;
			bool deleteItem = false;
			bool filterItem = true;
			bool sortItem = false;
			bool caseItem = false;
			bool trimItem = true;
			bool findItem = true;
			bool replaceItem = true;

			if (this.CurrentDataView != null)
				if (this.CurrentDataView.Count == 0)
				{
					copyItem = false;
					swapItem = false;
					filterItem = false;
					replaceItem = false;
				}

			if (this.currentModule != null)
			{
				if (this.currentModule.toolsMenuUtility != null)
				{
					currentModule.toolsMenuUtility.EnableMenuItems(addItem, copyItem, swapItem, insertItem, deleteItem, filterItem, sortItem, caseItem, trimItem, findItem, replaceItem);
				}
			}
		}

		/// <summary>
		/// The table is saved first, and column data only if that succeeds; the combined result is
		/// returned.
		/// </summary>
		public override bool Save()
		{
			bool success = false;

			ThreadSetThreads _threadSetThreadDAO = new ThreadSetThreads();
			success = _threadSetThreadDAO.Save(this.dataTable);
			if (success)
				success = this.SaveColumnData();

			_threadSetThreadDAO = null;

			return success;
		}

		/// <summary>
		/// Builds the confirmation from the FIELD_THREADNAME column of the selected view rows. More
		/// than two selections give a count, as in 'delete these 3 Thread Set Threads?'. No
		/// selection gives 'delete the Thread Set Thread?'.
		/// </summary>
		public override string GetDeleteMessage()
		{
			ThreadSetThreads _threadSetThreadDAO = new ThreadSetThreads();

			string strand = " and ";
			string whatToDelete = " the ";
			string whatIsBeingDeleted = " Thread Set Thread";

			if (this.CurrentSelectedRowIndexes != null)
			{
				int selectedRowsCount = this.CurrentSelectedRowIndexes.Length;
				if (selectedRowsCount > 2)
				{
					whatToDelete = " these " + selectedRowsCount;
					whatIsBeingDeleted = " Thread Set Threads";
				}
				else
				{
					// For one or two rows, names are added from the last selection backwards, with
					// ' and ' before each row other than the last. Indexes [0, 4] give 'delete the
					// <name of 4> and <name of 0> Thread Set Thread?'.
					int lastSelectedRow = 0;
					if (this.CurrentSelectedRowIndexes.Length > 0)
						lastSelectedRow = this.CurrentSelectedRowIndexes[this.CurrentSelectedRowIndexes.Length - 1];
					for (int whatToDeleteRow = selectedRowsCount - 1; whatToDeleteRow >= 0; whatToDeleteRow--)
					{
						int rownum = Convert.ToInt32(this.CurrentSelectedRowIndexes[whatToDeleteRow]);

						if (rownum != lastSelectedRow)
						{
							whatToDelete = whatToDelete + strand;
							whatIsBeingDeleted = " Thread Set Thread";
						}

						if (this.CurrentDataView != null)
							whatToDelete = whatToDelete + this.CurrentDataView[rownum][_threadSetThreadDAO.FIELD_THREADNAME].ToString();
					}
				}
			}

			string deleteMessage = "Are you sure you want to delete" + whatToDelete + whatIsBeingDeleted + "?";
			// Removes the double spaces where pieces meet, as between ' the ' and ' Thread Set
			// Thread' when no name was added.
			deleteMessage = deleteMessage.Replace("  ", " ");

			_threadSetThreadDAO = null;

			return deleteMessage;
		}
	}
}
