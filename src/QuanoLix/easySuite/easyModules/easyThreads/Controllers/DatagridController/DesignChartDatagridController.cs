/*
 * Loads the thread rows of one design chart into a DataTable through DesignChartThreads, and the
 * chart's header record through DesignCharts. It then serves a view that hides deleted rows,
 * sorted by the chart's own sort setting. It also handles adding and deleting rows, setting and
 * clearing thread matches, the print page header, menu enabling, and saving rows and grid column
 * layout. LoadData must run before Load or GetDataView, because those only read the dataTable and
 * parentDataTable fields that LoadData fills. CurrentID, CurrentDataView and IsDirty are shared
 * state: the match methods and menu methods read them after the grid sets them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;

using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.DatagridController {
	public class DesignChartDatagridController : IDatagridController  {
		#region Constructor, Destructor
		private const string MODULENAME = "DesignChartDatagridController.cs";

		/// <summary>
		/// CurrentChartType is assigned before SetChartTypeID runs. CurrentChartTypeID is later
		/// used to filter stored column settings and is passed to UpdateUnsavedDataInChart.
		/// </summary>
		public DesignChartDatagridController(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule) {
			TableName = tableName;
			suiteStatusBar = suitestatusbar;
			currentModule = currentmodule;

			CurrentChartType = ChartTypes.DesignChart;
			SetChartTypeID();
		}
		#endregion

		#region "#0 Load Methods"
		/// <summary>
		/// Delegates with chart ID 0, so CurrentChartID becomes 0. That value is then passed to
		/// Add, Change and the column-setting queries.
		/// </summary>
		public override bool LoadData(int chartindex) {
			bool returnValue = false;

			int chartid = 0;
			returnValue = LoadData(chartid, chartindex);

			return returnValue;
		}
		/// <summary>
		/// InitializeVariables runs first so the column-name fields exist, and the chart index is
		/// set before GetDataTable reads it. Returns true whenever no exception is thrown.
		/// </summary>
		public override bool LoadData(int chartid, int chartindex) {
			bool returnValue = false;

			InitializeVariables();

			CurrentChartID = chartid;
			CurrentChartIndex = chartindex;
			// The grandparent ID receives the chart index, the same value as CurrentChartIndex.
			CurrentGrandparentID = chartindex;

			dataTable = GetDataTable();
			parentDataTable = GetParentDataTable();


			if (currentModule != null) {
				currentModule.UpdateUnsavedDataInChart(CurrentChartTypeID);
			}

			returnValue = true;
			return returnValue;
		}
		/// <summary>
		/// Both overloads ignore their ID arguments and only rebuild the view from the tables
		/// already loaded by LoadData.
		/// </summary>
		public override DataView Load(int chartindex) {
			int chartid = 0;
			CurrentDataView = Load(chartid, chartindex);
			return CurrentDataView;
		}
		public override DataView Load(int chartid, int chartindex) {

			CurrentDataView = GetDataView();

			return CurrentDataView;
		}
		#endregion

		#region "#1 Data Methods"
		/// <summary>
		/// The sort string comes from the first parent row. The filter keeps only rows whose
		/// deleted flag converts to false. If dataTable is null, CurrentDataView is left as it was
		/// and that old value is returned.
		/// </summary>
		public override DataView GetDataView() {
			DesignCharts designCharts = new DesignCharts();
			DesignChartThreads designChartThreads = new DesignChartThreads();

			sort = "";

			if (parentDataTable != null) {
				if (parentDataTable.Rows.Count > 0) {
					sort = parentDataTable.Rows[0][designCharts.FIELD_DESIGNCHARTSORT].ToString();
				}
			}

			// Converting to Boolean inside the filter expression lets the flag column hold text
			// such as "True" or "False". DataViewRowState.CurrentRows additionally drops rows
			// removed with DataRow.Delete.
			rowFilter = "Convert(" + designChartThreads.FIELD_DESIGNCHARTTHREADISDELETED + ", 'System.Boolean') = false";

			if (dataTable != null) {
				CurrentDataView = new DataView(dataTable, rowFilter, sort, DataViewRowState.CurrentRows);
			}
			designCharts = null;
			designChartThreads = null;

			return CurrentDataView;
		}
		/// <summary>
		/// Loads only when a module is attached, and otherwise returns the existing dataTable field
		/// unchanged. When the module supplies an inventory table, the overload that takes it is
		/// used.
		/// </summary>
		public override DataTable GetDataTable() {
			DesignChartThreads designChartThreads = new DesignChartThreads();

			DataTable inventoryDataTable;

			if (currentModule != null) {
				inventoryDataTable = currentModule.GetInventoryDataTable();
				if (inventoryDataTable == null) {
					dataTable = designChartThreads.Load(CurrentChartIndex, currentFilePath, false);
				} else {
					dataTable = designChartThreads.Load(inventoryDataTable, CurrentChartIndex, currentFilePath, false);
				}
				// The table name is set both on the loaded table and on the controller's
				// TableName.
				dataTable.TableName = designChartThreads.TABLE_NAME;
				TableName = designChartThreads.TABLE_NAME;
			}

			
			return dataTable;
		}
		/// <summary>
		/// The first row of the loaded table is treated as this chart's record, here and in
		/// GetDataView and SetHeaderInfo. Its embedded-image text is cached in
		/// currentEmbeddedImage.
		/// </summary>
		public override DataTable GetParentDataTable() {
			DesignCharts designCharts = new DesignCharts();

			parentDataTable = designCharts.Load();
			parentDataTable.TableName = designCharts.TABLE_NAME;


			if (parentDataTable.Rows.Count > 0) {
				currentEmbeddedImage = parentDataTable.Rows[0][designCharts.FIELD_DESIGNCHARTEMBEDDEDIMAGE].ToString();
			}

			return parentDataTable;
		}
		#endregion

		#region "#2 Set Initial Variables"
		/// <summary>
		/// Points the generic column-name fields at the design chart thread columns, so that shared
		/// grid code can address this table. The row-number column uses a fixed literal name.
		/// </summary>
		public override void InitializeVariables() {
			SetProgramDirectory();
			SetCurrentEditionType();


			DesignChartThreads designChartThreads = new DesignChartThreads();

			COLUMNNAME_ROWID = designChartThreads.FIELD_DESIGNCHARTTHREADID;
			COLUMNNAME_ROWNUMBER = "DESIGNCHARTTHREADROWNUMBER";
			COLUMNNAME_BRANDID = designChartThreads.FIELD_DESIGNCHARTTHREADBRANDID;
			COLUMNNAME_MATCHTHREADBRANDDISPLAYNAME = designChartThreads.FIELD_MATCHBRANDNAME;
			COLUMNNAME_MATCHSWATCH = designChartThreads.FIELD_MATCHTHREADSWATCH;
			COLUMNNAME_MATCHTHREADCOLOR = designChartThreads.FIELD_MATCHTHREADCOLOR;
			COLUMNNAME_MATCHTHREADNAME = designChartThreads.FIELD_MATCHTHREADNAME;
			COLUMNNAME_MATCHCOLORFAMILYID = designChartThreads.FIELD_MATCHTHREADCOLORFAMILYID;
			COLUMNNAME_MATCHCOLORFAMILYDISPLAYNAME = designChartThreads.FIELD_MATCHTHREADCOLORFAMILYNAME;
			COLUMNNAME_ISDELETED = designChartThreads.FIELD_DESIGNCHARTTHREADISDELETED;

			CurrentIDFieldName = designChartThreads.FIELD_DESIGNCHARTTHREADID;
			CurrentParentIDFieldName = designChartThreads.FIELD_DESIGNCHARTTHREADDESIGNCHARTID;

			InitializeColumnWidths();
			// A fresh Columns helper is created on every load; SaveColumnData uses it to find and
			// read stored column records.
			columns = new Columns();

			designChartThreads = null;
		}
		#endregion


  		#region "#3a Adding/Removing Rows"
		/// <summary>
		/// Looks up the thread's brand and then uses the two-argument overload.
		/// </summary>
		public override void AddRow(int threadid) {
			int brandid = GetBrandID(threadid);
			AddRow(brandid, threadid);
		}
		/// <summary>
		/// A row is added only when AddRowPermitted accepts the row limit. The new row starts with
		/// match brand and match thread 0, meaning no match.
		/// </summary>
		public override void AddRow(int brandid, int threadid) {
			int rowLimit = SetRowLimit();
			if (AddRowPermitted(rowLimit)) {
				DesignChartThreads designChartThreads = new DesignChartThreads();

				string tempRowNumber = SetInternalRowNumbers();

				// AllowNew is switched on only around the Add call, so the view accepts the new
				// row only at this point.
				if (CurrentDataView != null) {
					CurrentDataView.AllowNew = true;
				}
				bool result = designChartThreads.Add(dataTable, CurrentChartID, brandid, threadid, 0, 0);
				if (CurrentDataView != null) {
					CurrentDataView.AllowNew = false;
				}

				// Rows added while isLoading is set do not mark the chart as changed.
				if (!isLoading) {
					IsDirty = true;
				}

				EnableMenuItems();

				if (currentModule != null) {
					currentModule.EnableEditButtons();
				}

				designChartThreads = null;
			}

			// Options panel buttons are refreshed even when the row limit refused the add.
			if (currentModule != null) {
				currentModule.EnableOptionsPanelButtons();
			}
		}

		/// <summary>
		/// Applies the match to the row selected in CurrentID, then reports unsaved data for this
		/// chart type to the module.
		/// </summary>
		public override void AddMatch(int matchthreadid) {
			SetMatch(matchthreadid);
			if (currentModule != null) {
				currentModule.UpdateUnsavedDataInChart(CurrentChartTypeID);
			}
		}

		public override void AddMatch(int matchthreadid, int matchbrandid) {
			SetMatch(matchthreadid, matchbrandid);
			if (currentModule != null) {
				currentModule.UpdateUnsavedDataInChart(CurrentChartTypeID);
			}
		}

		/// <summary>
		/// Walks the selected indexes from last to first. For each one it reads the row's ID into
		/// CurrentID and calls SetMatch with match thread 0 and brand 0, which clears the match.
		/// </summary>
		public override void RemoveMatch() {

			if (CurrentSelectedRowIndexes != null) {
				for (int i = CurrentSelectedRowIndexes.Length - 1; i >= 0; i--) {
					int rowindex = Convert.ToInt32(CurrentSelectedRowIndexes[i]);
					DataRow dr = GetDataFromRow(rowindex);

					if (dr != null) {
						if (dr.RowState != DataRowState.Deleted) {
							DesignChartThreads designChartThreads = new DesignChartThreads();

							CurrentID = Convert.ToInt32(dr[designChartThreads.FIELD_DESIGNCHARTTHREADID].ToString());

							designChartThreads = null;
						}
					}
					SetMatch(CurrentID, 0, 0);
				}

				// Unlike AddRow, this marks the chart as changed regardless of isLoading.
				IsDirty = true;
				EnableMenuItems();
			}
		}

	   #endregion

		#region "#3b Updates"
		/// <summary>
		/// Looks up the brand of the match thread and then uses the two-argument overload.
		/// </summary>
		public override void SetMatch(int matchthreadid) {
			int matchbrandid = GetBrandID(matchthreadid);
			SetMatch(matchthreadid, matchbrandid);
		}
		/// <summary>
		/// Does nothing while CurrentID is 0. The row is searched in the view's underlying table,
		/// so rows hidden by the deleted filter can also be found.
		/// </summary>
		public override void SetMatch(int matchthreadid, int matchbrandid) {
			if (CurrentID != 0) {

				DesignChartThreads designChartThreads = new DesignChartThreads();
				// CurrentID is compared with the row ID column here. Only the first row that
				// matches is changed.
				DataRow[] drow = CurrentDataView.Table.Select("Convert(" + designChartThreads.FIELD_DESIGNCHARTTHREADID + ", 'System.Int32') = " + CurrentID);

				if (drow != null) {
					if (drow.Length > 0) {
						DataRow dr = drow[0];

						if (dr != null) {
							int designChartThreadID = Convert.ToInt32(dr[designChartThreads.FIELD_DESIGNCHARTTHREADID].ToString());
							int threadID = Convert.ToInt32(dr[designChartThreads.FIELD_DESIGNCHARTTHREADTHREADID].ToString());
							int brandID = Convert.ToInt32(dr[designChartThreads.FIELD_DESIGNCHARTTHREADBRANDID].ToString());
							int previousMatchThreadID = Convert.ToInt32(dr[designChartThreads.FIELD_DESIGNCHARTTHREADMATCHTHREADID].ToString());

							// Forwards the row's base thread, brand and current match so the
							// six-argument overload can work out which colour to replace in the
							// image.
							SetMatch(designChartThreadID, threadID, brandID, matchthreadid, matchbrandid, previousMatchThreadID);
						}
					}
				}
				designChartThreads = null;
			}
		}
		/// <summary>
		/// Same lookup as above, but for an explicit row ID instead of CurrentID. RemoveMatch uses
		/// it with 0 and 0 to clear a match.
		/// </summary>
		public override void SetMatch(int designChartThreadID, int matchthreadid, int matchbrandid) {

			if (designChartThreadID != 0) {
				DesignChartThreads designChartThreads = new DesignChartThreads();
				DataRow[] drow = CurrentDataView.Table.Select("Convert(" + designChartThreads.FIELD_DESIGNCHARTTHREADID + ", 'System.Int32') = " + designChartThreadID);

				if (drow != null) {
					if (drow.Length > 0) {
						DataRow dr = drow[0];

						if (dr != null) {
							int threadID = Convert.ToInt32(dr[designChartThreads.FIELD_DESIGNCHARTTHREADTHREADID].ToString());
							int brandID = Convert.ToInt32(dr[designChartThreads.FIELD_DESIGNCHARTTHREADBRANDID].ToString());
							int previousMatchThreadID = Convert.ToInt32(dr[designChartThreads.FIELD_DESIGNCHARTTHREADMATCHTHREADID].ToString());

							SetMatch(designChartThreadID, threadID, brandID, matchthreadid, matchbrandid, previousMatchThreadID);
						}
					}
				}
				designChartThreads = null;
			}
		}
		/// <summary>
		/// The match is written only if isBrandEligible accepts the match brand; otherwise a
		/// message names the special edition and the row is unchanged.
		/// </summary>
		public override void SetMatch(int designChartThreadID, int threadID, int brandID, int matchthreadid, int matchbrandid, int previousMatchThreadID) {

			bool isEligible = isBrandEligible(matchbrandid);
			if (isEligible) {
				DesignChartThreads designChartThreads = new DesignChartThreads();
				bool result = designChartThreads.Change(dataTable, designChartThreadID, CurrentChartID, brandID, threadID, matchbrandid, matchthreadid);


				// With no earlier match, the colour being replaced is the base thread's own
				// colour. Example: thread 12 with no match, matched to 40, gives
				// ChangeImageColor(12, 40). A later match to 55 gives ChangeImageColor(40, 55).
				// Clearing then passes 0 as the new thread.
				if (previousMatchThreadID == 0) {
					previousMatchThreadID = threadID;
				}

				ChangeImageColor(previousMatchThreadID, matchthreadid);

				if (!isLoading) {
					IsDirty = true;
				}

				EnableMenuItems();

				designChartThreads = null;
			} else {
				string specialEdition = getSpecialEditionName();
				string logMessage = "This is the " + specialEdition + " Special Edition.  You cannot add a match that is not an " + specialEdition + " thread.";
				MsgBox(logMessage, "", MessageBoxButtons.OK);
			}
		}
		#endregion

		#region "#3c Set Integer Count f/Load"
		/// <summary>
		/// Renumbers the row ID column 1 to n in table order; with three rows the IDs become 1, 2
		/// and 3. InitializeVariables maps this column to the thread-row ID field, so those IDs are
		/// overwritten. ReadOnly is lifted only while writing.
		/// </summary>
		public override  void SetRowIDs() {

			if (dataTable != null) {
				dataTable.Columns[COLUMNNAME_ROWID].ReadOnly = false;
				for (int i = 0; i < dataTable.Rows.Count; i++) {
					DataRow dr = dataTable.Rows[i];

					dr[COLUMNNAME_ROWID] = i + 1;
				}
				dataTable.Columns[COLUMNNAME_ROWID].ReadOnly = true;
			}
		}
		#endregion

		

		#region "#4 Delete Row"
		/// <summary>
		/// Removes the row through DesignChartThreads.Remove and always marks the chart as changed.
		/// </summary>
		public override void DeleteRow(int id) {
			DesignChartThreads designChartThreads = new DesignChartThreads();
			designChartThreads.Remove(dataTable, id);

			IsDirty = true;
			EnableMenuItems();

			if (currentModule != null) {
				currentModule.EnableOptionsPanelButtons();
			}

			designChartThreads = null;
		}
		#endregion

		#region User Columns: Retrieve, Set, Save
		#region Retrieve, Set
		/// <summary>
		/// Loads the stored column settings and keeps only the records for this chart type and
		/// chart index. The base overload then applies those records to the grid column styles.
		/// </summary>
		public override bool SetUserColumns(GridColumnStylesCollection gridColumnStyles) {
			bool returnValue = false;

			DesignChartColumns designChartColumns = new DesignChartColumns();
			DataTable dtableColumnData = designChartColumns.Load(CurrentChartID, CurrentChartIndex, currentFilePath);

			DataRow[] drows = dtableColumnData.Select("Convert(" + designChartColumns.FIELD_COLUMNCHARTTYPEID + ", 'System.Int32') = " + CurrentChartTypeID + " and Convert(" + designChartColumns.FIELD_COLUMNCHARTINDEX + ", 'System.Int32') = " + CurrentChartIndex);

			returnValue = SetUserColumns(drows, gridColumnStyles);

			designChartColumns = null;
			
			return returnValue;
		}
		#endregion

		#region Save
		/// <summary>
		/// For each grid column, finds its stored record by mapping name and copies over any header
		/// text, width or alignment that differs. The store is saved only if something changed;
		/// otherwise the method returns true without saving.
		/// </summary>
		public override bool SaveColumnData() {
			bool returnValue = false;

			DesignChartColumns designChartColumns = new DesignChartColumns();
			DataTable dtableColumnData = designChartColumns.Load(CurrentChartID, CurrentChartIndex, currentFilePath);

			DataRow[] drows = dtableColumnData.Select("Convert(" + designChartColumns.FIELD_COLUMNCHARTTYPEID + ", 'System.Int32') = " + CurrentChartTypeID + " and Convert(" + designChartColumns.FIELD_COLUMNCHARTINDEX + ", 'System.Int32') = " + CurrentChartID);

			bool recordChanged = false;
			if (dgTableStyle != null) {
				if (dgTableStyle.GridColumnStyles != null) {
					for (int j = 0; j < dgTableStyle.GridColumnStyles.Count; j++) {
						DataRow drow = columns.Find(dtableColumnData, dgTableStyle.GridColumnStyles[j].MappingName);

						if (drow != null) {
							if (drow[columns.FIELD_COLUMNNAME].ToString() != dgTableStyle.GridColumnStyles[j].HeaderText) {
								drow[columns.FIELD_COLUMNNAME] = dgTableStyle.GridColumnStyles[j].HeaderText;
								recordChanged = true;
							}
							// Values are compared as strings. Example: a stored width of "80"
							// against a grid width of 95 differs, so 95 is written and the record
							// is marked changed.
							if (drow[columns.FIELD_COLUMNWIDTH].ToString() != dgTableStyle.GridColumnStyles[j].Width.ToString()) {
								drow[columns.FIELD_COLUMNWIDTH] = dgTableStyle.GridColumnStyles[j].Width;
								recordChanged = true;
							}
							if (drow[columns.FIELD_COLUMNALIGNMENT].ToString() != dgTableStyle.GridColumnStyles[j].Alignment.ToString()) {
								drow[columns.FIELD_COLUMNALIGNMENT] = dgTableStyle.GridColumnStyles[j].Alignment;
								recordChanged = true;
							}
						}
					}
				}
			}

			if (recordChanged) {
				returnValue = designChartColumns.Save(dtableColumnData);
			} else {
				returnValue = true;
			}

			designChartColumns = null;
			return returnValue;
		}
		#endregion
		#endregion

		#region "#5 Set Page Headers"
		/// <summary>
		/// Fills a 12-row by 4-column table with text, font name, font size and font style for each
		/// printed header line. Every row defaults to empty text, the default font and size, and
		/// Regular style.
		/// </summary>
		public override void SetHeaderInfo() {

			string emptystring = "";
			string tab = "\t";
			string separator = "_";

			char separatorchar = Convert.ToChar(separator);

			int colheader_index = 0;
			int colfontname_index = 1;
			int colfontsize_index = 2;
			int colfontstyle_index = 3;

			string defaultname = GetDefaultFontName();
			decimal defaultsize = GetDefaultFontSize();

			pageHeaderRowsCount = 12;
			pageHeaderRows = new string[pageHeaderRowsCount, 4];

			for (int ix = 0; ix < pageHeaderRowsCount; ix++) {
				pageHeaderRows[ix, colheader_index] = emptystring;
				pageHeaderRows[ix, colfontname_index] = defaultname;
				pageHeaderRows[ix, colfontsize_index] = System.Convert.ToString(defaultsize);
				pageHeaderRows[ix, colfontstyle_index] = System.Convert.ToString(FontStyle.Regular);
			}

			int index = 0;

			// Title and field sizes are the default size times the large or medium multiplier.
			// Example: default 10 with a multiplier of 1.5 gives the string "15.0".
			string large_font_size = System.Convert.ToString(defaultsize * (decimal)largeMultiplier);
			string med_font_size = System.Convert.ToString(defaultsize * (decimal)mediumMultiplier);
			
			DesignCharts designChartsHeader = new DesignCharts();
			designChartsHeader.currentDataTable = parentDataTable;
			DataRow drow = null;
			// Uses the first parent row when there is one. Otherwise it searches the same empty
			// table for CurrentChartID. If parentDataTable is null, the placeholder branch with
			// blank values is used.
			if (parentDataTable != null) {
				if (parentDataTable.Rows.Count > 0) {
					drow = parentDataTable.Rows[0];
				} else {
					drow = designChartsHeader.Find(CurrentChartID);
				}
			}
			if (drow != null) {

				// Both branches write exactly 12 rows, indexes 0 to 11, matching
				// pageHeaderRowsCount. Any added line needs a larger count or the index runs past
				// the array.
				pageHeaderRows[index, colheader_index] = emptystring;
				index++;
				pageHeaderRows[index, colheader_index] = drow[designChartsHeader.FIELD_DESIGNCHARTNAME].ToString();
				pageHeaderRows[index, colfontsize_index] = large_font_size;
				pageHeaderRows[index, colfontstyle_index] = System.Convert.ToString(FontStyle.Bold);

				index++;
				// PadRight pads the single underscore to a total width of 100, giving a line of
				// 100 underscores; the closing rule uses 200.
				pageHeaderRows[index, colheader_index] = separator.PadRight(100, separatorchar);
				index++;

				pageHeaderRows[index, colheader_index] = emptystring; 
				pageHeaderRows[index, colheader_index] = "Design Name:" + tab + drow[designChartsHeader.FIELD_DESIGNCHARTNAME].ToString();
				pageHeaderRows[index, colfontsize_index] = med_font_size;
				index++;
				pageHeaderRows[index, colheader_index] = "Design Set Name:" + tab + drow[designChartsHeader.FIELD_DESIGNCHARTPATTERNNAME].ToString();
				pageHeaderRows[index, colfontsize_index] = med_font_size;
				index++;
				pageHeaderRows[index, colheader_index] = "Designed by:" + tab + drow[designChartsHeader.FIELD_DESIGNCHARTDESIGNEDBY].ToString();
				pageHeaderRows[index, colfontsize_index] = med_font_size;
				index++;
				pageHeaderRows[index, colheader_index] = "Company:" + tab + drow[designChartsHeader.FIELD_DESIGNCHARTCOMPANY].ToString();
				pageHeaderRows[index, colfontsize_index] = med_font_size;
				index++;
				pageHeaderRows[index, colheader_index] = "Copyright:" + tab + drow[designChartsHeader.FIELD_DESIGNCHARTCOPYRIGHT].ToString();
				pageHeaderRows[index, colfontsize_index] = med_font_size;
				index++;
				pageHeaderRows[index, colheader_index] = emptystring;
				index++;
				pageHeaderRows[index, colheader_index] = "Notes:" + tab + tab + drow[designChartsHeader.FIELD_DESIGNCHARTNOTES].ToString();
				pageHeaderRows[index, colfontsize_index] = med_font_size;
				index++;
				pageHeaderRows[index, colheader_index] = separator.PadRight(200, separatorchar);
				index++;
				pageHeaderRows[index, colheader_index] = emptystring;
				index++;
			} else {
				pageHeaderRows[index, colheader_index] = emptystring;
				index++;
				// Without a chart record, the title is "Design Chart" followed by the chart index,
				// and each label is printed with no value.
				pageHeaderRows[index, colheader_index] = "Design Chart " + CurrentChartIndex;
				pageHeaderRows[index, colfontsize_index] = large_font_size;
				pageHeaderRows[index, colfontstyle_index] = System.Convert.ToString(FontStyle.Bold);

				index++;
				pageHeaderRows[index, colheader_index] = separator.PadRight(100, separatorchar);
				index++;

				pageHeaderRows[index, colheader_index] = emptystring;
				pageHeaderRows[index, colheader_index] = "Design Name:" + tab;
				pageHeaderRows[index, colfontsize_index] = med_font_size;
				index++;
				pageHeaderRows[index, colheader_index] = "Design Set Name:" + tab;
				pageHeaderRows[index, colfontsize_index] = med_font_size;
				index++;
				pageHeaderRows[index, colheader_index] = "Designed by:" + tab;
				pageHeaderRows[index, colfontsize_index] = med_font_size;
				index++;
				pageHeaderRows[index, colheader_index] = "Company:" + tab;
				pageHeaderRows[index, colfontsize_index] = med_font_size;
				index++;
				pageHeaderRows[index, colheader_index] = "Copyright:" + tab;
				pageHeaderRows[index, colfontsize_index] = med_font_size;
				index++;
				pageHeaderRows[index, colheader_index] = emptystring;
				index++;
				pageHeaderRows[index, colheader_index] = "Notes:" + tab + tab;
				pageHeaderRows[index, colfontsize_index] = med_font_size;
				index++;
				pageHeaderRows[index, colheader_index] = separator.PadRight(200, separatorchar);
				index++;
				pageHeaderRows[index, colheader_index] = emptystring;
				index++;
			}
			designChartsHeader = null;
		}
		#endregion

		#region "#6 Menu Items"
		#region "#6a File Tab" 
		/// <summary>
		/// Save is enabled only while there are unsaved changes, and close-after is always
		/// disabled. Merge-after-find is turned off when the view has no rows. Nothing is sent if
		/// the module or its file menu helper is absent.
		/// </summary>
		public override void EnableMenuItems_File(bool isDirty) {
			bool enablenew = true;
			bool enablesave = isDirty;
			bool enableprintpreview = true;
			bool enableprint = true;
			bool enablepagesetup = true;
			bool enabledelete = true;
			bool enablecloseafter = false;
			bool enablefind = true;
			bool enablemergeafterfind = true;

			if (CurrentDataView != null) {
				if (CurrentDataView.Count == 0) {
					enablemergeafterfind = false;
				}
			}

			if (currentModule != null) {
				if (currentModule.fileMenuUtility != null) {
					currentModule.fileMenuUtility.EnableMenuItems(enablenew, enablesave, enableprintpreview, enableprint, enablepagesetup, enabledelete, enablecloseafter, enablefind, enablemergeafterfind);
				}
			}

		}
		#endregion

		#region "#6b Tools Tab" 
		/// <summary>
		/// System-table items are handled first. Options is always disabled. An empty view disables
		/// the row-based items, but sort-by and reset-sort stay enabled.
		/// </summary>
		public override void EnableMenuItems_Tools() {
			EnableMenuItems_Tools_SystemTables();

			bool enablecolors = true;
			bool enableorganize = true;
			bool enablecolumns = true;
			bool enableoptions = false;
			bool enablehidechart = true;
			bool enablepullstream = true;
			bool enablepullthread = true;
			bool enableputmatch = true;
			bool enablesortby = true;
			bool enableresetsort = true;
			bool enablefindmatch = true;

			if (CurrentDataView != null) {
				if (CurrentDataView.Count == 0) {
					enablecolors = false;
					enableorganize = false;
					enablecolumns = false;
					enablehidechart = false;
					enablepullthread = false;
					enablepullstream = false;
					enableputmatch = false;
					enablefindmatch = false;
				}
			}
			
			if (currentModule != null) {
				if (currentModule.toolsMenuUtility != null) {
					currentModule.toolsMenuUtility.EnableMenuItems(enablecolors, enableorganize, enablecolumns, enableoptions, enablehidechart, enablepullthread, enablepullstream, enableputmatch, enablesortby, enableresetsort, enablefindmatch);
				}
			}
		}
		#endregion
		#endregion

		#region "#7 Save Changes"
		/// <summary>
		/// Thread rows are saved to currentFilePath first. The column layout is saved only if that
		/// succeeds, so the method returns false if either step fails.
		/// </summary>
		public override bool Save() {
			bool returnValue = false;
			DesignChartThreads designChartThreads = new DesignChartThreads();

			designChartThreads.currentFilePath = currentFilePath;

			returnValue = designChartThreads.Save(dataTable);
			if (returnValue) {
				returnValue = SaveColumnData();
			}
			designChartThreads = null;
			
			return returnValue;
		}
		#endregion

		#region "#8 Delete Prompt"
		/// <summary>
		/// With more than two rows selected, the message reads "these N Threads". With one or two,
		/// the thread names are read from the view from last to first and joined with " and ".
		/// Example: selection [3, 5] naming Blue and Red gives "Are you sure you want to delete the
		/// Blue and Red Threads?"
		/// </summary>
		public override string GetDeleteMessage() {
			Threads threads = new Threads();

			string and = " and ";
			string root = " the ";
			string type = " Thread";

			if (CurrentSelectedRowIndexes != null) {
				int len = CurrentSelectedRowIndexes.Length;
				if (len > 2) {
					root = " these " + len;
					type = " Threads";
				} else {
					int last = 0;
					if (CurrentSelectedRowIndexes.Length > 0) {
						last = CurrentSelectedRowIndexes[CurrentSelectedRowIndexes.Length - 1];
					}

					for (int i = len - 1; i >= 0; i--) {
						int rowindex = Convert.ToInt32(CurrentSelectedRowIndexes[i]);
						if (rowindex != last) {
							root = root + and;
							type = " Threads";
						}
						if (CurrentDataView != null) {
							root = root + CurrentDataView[rowindex][threads.FIELD_THREADNAME].ToString();
						}
					}
				}
			}

			string returnValue = "Are you sure you want to delete" + root + type + "?";
			// Collapses the double spaces left by the padded fragments. With nothing selected,
			// "delete the  Thread?" becomes "delete the Thread?".
			returnValue = returnValue.Replace("  ", " ");
			threads = null;
			return returnValue;


		}
		#endregion
	}
}
