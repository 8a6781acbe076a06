/*
 * Drives the grid of thread sets that belong to one brand. It loads thread-set rows and the brand
 * table through their DAO objects, builds a DataView limited to the current brand and to rows not
 * marked deleted, and sends add, update, delete and save through the thread-set DAO. Load must run
 * first, because InitializeVariables sets the column names that GetDataView and ApplyFilter put
 * into their filter strings. Each edit sets IsDirty and refreshes the menus so Save becomes
 * available, and Save writes the table before the column settings. SetHeaderInfo and
 * GetDeleteMessage build the printed page header and the delete prompt from the current brand and
 * selection.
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
	public class ThreadSetDatagridController : IDatagridController
	{
		#region Member Variables

		private const string MODULENAME = "ThreadSetDatagridController.cs";

		#endregion

		/// <summary>
		/// Takes the grid and parent table names from a new thread-set DAO and a new brand DAO,
		/// then sets the chart type and derives its ID through SetChartTypeID.
		/// </summary>
		public ThreadSetDatagridController(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule)
		{
			Brands _brandDAO = new Brands();
			ThreadSets _threadSetDAO = new ThreadSets();

			this.TableName = _threadSetDAO.TABLE_NAME;
			this.ParentTableName = _brandDAO.TABLE_NAME;
			this.suiteStatusBar = suitestatusbar;
			this.currentModule = currentmodule;
			this.CurrentChartType = ChartTypes.ThreadSets;
			this.SetChartTypeID();


			_brandDAO = null;
			_threadSetDAO = null;
		}

		/// <summary>
		/// Order matters here. Column names are set first, then both tables are loaded, then the
		/// module is told about unsaved data for this chart ID, and only then is the filtered view
		/// built from dataTable.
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
		/// Reloads every thread-set row through the DAO, replacing dataTable. Both the table and
		/// TableName are given the DAO's table name.
		/// </summary>
		public override System.Data.DataTable GetDataTable()
		{
			ThreadSets _threadSetDAO = new ThreadSets();

			this.dataTable = _threadSetDAO.Load();
			this.dataTable.TableName = _threadSetDAO.TABLE_NAME;

			this.TableName = _threadSetDAO.TABLE_NAME;

			return this.dataTable;
		}

		/// <summary>
		/// Brand rows come from Brands.Load(true) and become the parent table.
		/// </summary>
		public override DataTable GetParentDataTable()
		{
			Brands _brandDAO = new Brands();

			this.parentDataTable = _brandDAO.Load(true);
			this.parentDataTable.TableName = _brandDAO.TABLE_NAME;

			return this.parentDataTable;
		}

		/// <summary>
		/// Keeps only rows whose parent-ID column equals CurrentParentID and whose deleted flag is
		/// false, with both columns cast inside the filter expression. For CurrentParentID 5 the
		/// filter reads Convert(&lt;brand ID column&gt;, 'System.Int32') = 5 and
		/// Convert(&lt;deleted column&gt;, 'System.Boolean') = false. If dataTable is null, the
		/// previous CurrentDataView is returned unchanged.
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
		/// Maps the generic column-name fields to the thread-set DAO's fields. The ID and the row
		/// ID share one field, and no grandparent field is used. Column widths are initialized
		/// last, after the names exist.
		/// </summary>
		public override void InitializeVariables()
		{
			this.InitializeCategoryInfo();
			this.SetProgramDirectory();
			this.SetCurrentEditionType();

			ThreadSets _threadSetDAO = new ThreadSets();

			this.COLUMNNAME_PARENTID = _threadSetDAO.FIELD_THREADSETBRANDID;
			this.COLUMNNAME_ID = _threadSetDAO.FIELD_THREADSETID;
			this.COLUMNNAME_ROWID = _threadSetDAO.FIELD_THREADSETID;
			this.COLUMNNAME_NAME = _threadSetDAO.FIELD_THREADSETNAME;
			this.COLUMNNAME_DISPLAYNAME = _threadSetDAO.FIELD_THREADSETDISPLAYNAME;
			this.COLUMNNAME_DESCRIPTION = _threadSetDAO.FIELD_THREADSETDESCRIPTION;
			this.COLUMNNAME_ISDELETED = _threadSetDAO.FIELD_THREADSETISDELETED;

			this.CurrentIDFieldName = _threadSetDAO.FIELD_THREADSETID;
			this.CurrentParentIDFieldName = _threadSetDAO.FIELD_THREADSETBRANDID;
			this.CurrentGrandparentIDFieldName = "";

			this.InitializeColumnWidths();

			_threadSetDAO = null;
		}

		/// <summary>
		/// AllowNew is opened only for the length of the DAO's Add call and is closed again
		/// afterwards. IsDirty is set and the menus are refreshed whatever Add returns.
		/// </summary>
		public override void AddRow(int rowIndex, int brandid, string name, string displayname, string description)
		{
			ThreadSets _threadSetDAO;
			bool success;

			if (this.CurrentDataView != null)
				this.CurrentDataView.AllowNew = true;

			_threadSetDAO = new ThreadSets();
			success = _threadSetDAO.Add(brandid, name, displayname, description);

			if (this.CurrentDataView != null)
				this.CurrentDataView.AllowNew = false;
			this.IsDirty = true;

			this.EnableMenuItems();

			if (this.currentModule != null)
				this.currentModule.EnableOptionsPanelButtons();

			_threadSetDAO = null;
		}

		/// <summary>
		/// Changes the row with the given ID inside dataTable through the DAO. IsDirty is set
		/// regardless of the returned result, which enables Save.
		/// </summary>
		public override void UpdateRow(int threadsetid, int brandid, string name, string displayname, string description)
		{
			ThreadSets _threadSetDAO = new ThreadSets();
			bool success = _threadSetDAO.Change(this.dataTable, threadsetid, brandid, name, displayname, description);

			this.IsDirty = true;

			this.EnableMenuItems();

			_threadSetDAO = null;

			return;
		}

		/// <summary>
		/// Hands dataTable and the ID to the DAO for removal. It then marks the grid dirty and
		/// refreshes the menus and, when a module is attached, its options panel buttons.
		/// </summary>
		public override void DeleteRow(int id)
		{
			ThreadSets _threadSetDAO = new ThreadSets();
			_threadSetDAO.Remove(this.dataTable, id);

			this.IsDirty = true;

			this.EnableMenuItems();

			if (this.currentModule != null)
				this.currentModule.EnableOptionsPanelButtons();


			_threadSetDAO = null;
		}

		/// <summary>
		/// Builds a 7x4 table of header lines: column 0 holds the text, 1 the font name, 2 the size
		/// as a string and 3 the style name. Every row first gets the default font, size and
		/// regular style before the individual rows are overwritten. Row 1 becomes the bold title
		/// and row 3 the bold brand line, rows 2 and 4 are rules, and rows 0, 5 and 6 stay blank.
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
			// Enlarged sizes are the decimal default size times each multiplier, stored as strings
			// like the other cells.
			string hugeFontSize = Convert.ToString(fontSize * (decimal)this.largeMultiplier);
			string mediumFontSize = Convert.ToString(fontSize * (decimal)this.mediumLargeMultiplier);

			this.pageHeaderRows[rownumber, colKey] = blankString; rownumber++;
			this.pageHeaderRows[rownumber, colKey] = "Thread Sets";
			this.pageHeaderRows[rownumber, colFontSize] = hugeFontSize;
			this.pageHeaderRows[rownumber, colFontStyle] = Convert.ToString(FontStyle.Bold);
			rownumber++;
			// PadRight on the one-character separator yields a rule of exactly 150 underscores.
			this.pageHeaderRows[rownumber, colKey] = separator.PadRight(150, padChar); rownumber++;
			this.pageHeaderRows[rownumber, colKey] = "Brand:  " + this.CurrentParentDisplayName;
			this.pageHeaderRows[rownumber, colFontSize] = mediumFontSize;
			this.pageHeaderRows[rownumber, colFontStyle] = Convert.ToString(FontStyle.Bold);
			rownumber++;
			this.pageHeaderRows[rownumber, colKey] = separator.PadRight(150, padChar); rownumber++;
			this.pageHeaderRows[rownumber, colKey] = blankString; rownumber++;
			this.pageHeaderRows[rownumber, colKey] = blankString; rownumber++;
		}

		/// <summary>
		/// Switches the grid to brand id and stores the brand's display name for the header. With
		/// id 3 and showDeleted false, the final filter is Convert(&lt;brand ID column&gt;,
		/// 'System.Int32') = 3 and Convert(&lt;deleted column&gt;, 'System.Boolean') = false.
		/// </summary>
		public override void ApplyFilter(int id, bool showDeleted)
		{
			ThreadSets _threadSetDAO = new ThreadSets();
			this.CurrentParentID = id;

			// The brand clause is rebuilt only if the view has the brand-ID column; otherwise the
			// previous rowFilter string is kept.
			if (this.CurrentDataView.Table.Columns.Contains(_threadSetDAO.FIELD_THREADSETBRANDID))
				this.rowFilter = "Convert(" + _threadSetDAO.FIELD_THREADSETBRANDID + ", 'System.Int32') = " + id;

			this.CurrentParentDisplayName = this.GetBrandDisplayName(id);
			// Showing deleted rows leaves the filter at the brand clause and reveals the deleted
			// column as 'Deleted?', 75 wide. Otherwise a not-deleted clause is appended and the
			// column is hidden by a width of 0.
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
				if (this.CurrentDataView.Table.Columns.Contains(_threadSetDAO.FIELD_THREADSETISDELETED))
					this.rowFilter = this.rowFilter + " and Convert(" + _threadSetDAO.FIELD_THREADSETISDELETED + ", 'System.Boolean') = false";

				DataGridColumnStyle column = this.GetColumnStyle(this.COLUMNNAME_ISDELETED);
				if (column != null)
				{
					column.HeaderText = "";
					column.Width = 0;
				}
			}

			// The rebuilt filter takes effect only here, when it is assigned to the view.
			if (this.CurrentDataView != null)
				this.CurrentDataView.RowFilter = this.rowFilter;


			_threadSetDAO = null;
		}

		/// <summary>
		/// Save follows the dirty flag. Close, filter and the sorter are never offered for this
		/// grid; the remaining file items always are.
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
		/// Only filter, trim, find and replace can be enabled, and filter and replace are turned
		/// off when the current view has no rows.
		/// </summary>
		public override void EnableMenuItems_Tools()
		{
			this.EnableMenuItems_Tools_SystemTables();

			bool addItem = false;
			bool copyItem = false;
			bool swapItem = false;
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
		/// Column data is saved only after the table saves, and false from either step is returned.
		/// </summary>
		public override bool Save()
		{
			bool success = false;

			ThreadSets _threadSetDAO = new ThreadSets();
			success = _threadSetDAO.Save(this.dataTable);
			if (success)
				success = this.SaveColumnData();

			_threadSetDAO = null;

			return success;
		}

		/// <summary>
		/// Builds the confirmation prompt from the selected view rows. More than two selections
		/// give a count, as in 'delete these 4 Thread Sets?'. With no selection the prompt reads
		/// 'delete the Thread Set?'.
		/// </summary>
		public override string GetDeleteMessage()
		{
			ThreadSets _threadSetDAO = new ThreadSets();

			string strand = " and ";
			string whatToDelete = " the ";
			string whatIsBeingDeleted = " Thread Set";

			if (this.CurrentSelectedRowIndexes != null)
			{
				int selectedRowsCount = this.CurrentSelectedRowIndexes.Length;
				if (selectedRowsCount > 2)
				{
					whatToDelete = " these " + selectedRowsCount;
					whatIsBeingDeleted = " Thread Sets";
				}
				else
				{
					// For one or two rows, names are read from the last selection backwards. Any
					// row other than the last adds ' and ' and makes the noun plural, so indexes
					// [2, 7] give 'delete the <name of 7> and <name of 2> Thread Sets?'.
					int lastSelectedRow = 0;
					if (this.CurrentSelectedRowIndexes.Length > 0)
						lastSelectedRow = this.CurrentSelectedRowIndexes[this.CurrentSelectedRowIndexes.Length - 1];
					for (int whatToDeleteRow = selectedRowsCount - 1; whatToDeleteRow >= 0; whatToDeleteRow--)
					{
						int rownum = Convert.ToInt32(this.CurrentSelectedRowIndexes[whatToDeleteRow]);

						if (rownum != lastSelectedRow)
						{
							whatToDelete = whatToDelete + strand;
							whatIsBeingDeleted = " Thread Sets";
						}

						if (this.CurrentDataView != null)
							whatToDelete = whatToDelete + this.CurrentDataView[rownum][_threadSetDAO.FIELD_THREADSETDISPLAYNAME].ToString();
					}
				}
			}

			string deleteMessage = "Are you sure you want to delete" + whatToDelete + whatIsBeingDeleted + "?";
			// Collapses the double spaces left where pieces meet, as when ' the ' is followed
			// directly by ' Thread Set' because no name was appended.
			deleteMessage = deleteMessage.Replace("  ", " ");

			_threadSetDAO = null;

			return deleteMessage;
		}
	}
}
