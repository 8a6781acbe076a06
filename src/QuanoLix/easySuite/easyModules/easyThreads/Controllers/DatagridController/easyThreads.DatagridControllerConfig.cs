using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.Views.StatusBarView;


namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.DatagridController
{
    /// <summary>
    /// Controller class for the Columns table, whose parent is the Chart Types table.
    /// </summary>
    public class ColumnDatagridController : IDatagridController
	{
		#region variable declarations

		private const string MODULENAME = "ColumnDatagridController.cs";

		#endregion

		/// <summary>
		/// Constructor, initializes everything needed.
		/// </summary>
		public ColumnDatagridController(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule)
		{
			// Sets the table name passed in, but GetDataTable later overwrites it with the DAO's
			// own table name.
			TableName = tableName;
			suiteStatusBar = suitestatusbar;
			currentModule = currentmodule;
			// Fix the chart type before SetChartTypeID, since the ID is derived for this chart
			// type.
			CurrentChartType = IDatagridController.ChartTypes.Columns;
			SetChartTypeID();
		}

		#region GetData and initialization methods

		/// <summary>
		/// Load all the data for the datagrid.
		/// </summary>
		public override DataView Load()
		{
			// Must run first: the column-name fields used by the filter in GetDataView are set
			// here, and the filter would be built with empty names without them.
			InitializeVariables();

			dataTable = GetDataTable();
			// The parent table is needed later by ApplyFilter to find the chart type's display
			// name; without it that lookup has nothing to search.
			parentDataTable = GetParentDataTable();

			// if you have made some unsaved changes in a chart,
			// then something interrupts those changes to load a different chart, go
			// ahead and save the data set back into the threads object so that
			// those changes are not forgotten (client wanted it that way)
			if (currentModule != null)
			{
				// Runs after both tables are reloaded and before the view is built, so the grid
				// shows unsaved changes kept for this chart type and not only what came from the
				// database.
				currentModule.UpdateUnsavedDataInChart(CurrentChartTypeID);
			}

			// Stores the new view as well as returning it, because ApplyFilter,
			// EnableMenuItems_Tools and GetDeleteMessage all read CurrentDataView.
			CurrentDataView = GetDataView();
			return CurrentDataView;
		}


		/// <summary>
		/// Retrieve the data table from the database.
		/// </summary>
		/// <returns></returns>
		public override DataTable GetDataTable()
		{
			SystemUserDAO.Columns dao = new SystemUserDAO.Columns();
			// Replaces the whole table each call; any view built on the previous table no longer
			// tracks it until GetDataView runs again.
			dataTable = dao.Load();
			dataTable.TableName = dao.TABLE_NAME;
			// The table name comes from the DAO, so whatever name the constructor received is not
			// kept after the first load.
			TableName = dao.TABLE_NAME;
			return dataTable;
		}


		/// <summary>
		/// Retrieve the parent data table from the database.
		/// </summary>
		/// <returns></returns>
		public override DataTable GetParentDataTable()
		{
			ConfigDAO.ChartTypes dao = new ConfigDAO.ChartTypes();
			parentDataTable = dao.Load();
			parentDataTable.TableName = dao.TABLE_NAME;
			return parentDataTable;
		}


		/// <summary>
		/// Sets the dataview, based on filter and sort conditions that are kind of standard for columns.
		/// </summary>
		/// <returns></returns>
		public override DataView GetDataView()
		{
			// An empty sort keeps the rows in the order the table holds them.
			sort = "";

			// exclude the column "New" row by filtering on RowID != 0, then filter only those whose 
			// parent ID matches the selected category ID
			rowFilter = "Convert(" + COLUMNNAME_ID + ", 'System.Int32') <> 0 " +
						"and Convert(" + COLUMNNAME_PARENTID + ", 'System.Int32') = " + CurrentParentID;

			// If the table is null the previous view, or null, is returned unchanged.
			if (dataTable != null)
			{
				// CurrentRows keeps rows that are added or modified and leaves out rows marked
				// deleted, so removed columns disappear before Save.
				CurrentDataView = new DataView(dataTable, rowFilter, sort, DataViewRowState.CurrentRows);
			}

			return CurrentDataView;
		}

		/// <summary>
		/// This is used in the Load method at the beginning.
		/// 
		/// This method sets variables for the class.
		/// 
		/// ChartTypes.COLUMNNAME_ID is the actual name of the id column in the database.  The datagrid
		/// always displays column names as the name of the fields, not what they display for, so we need
		/// this type of data that identifies what the actual names are in the database.
		/// ChartTypes.FIELD_CHARTCATEGORYID refers to the field in the table that tells which chart type
		/// the record belong to and is used in filtering the data.
		/// </summary>
		public override void InitializeVariables()
		{
			// initialize for use in Options Panel code and button availability (Previous, New, Add, Remove, Apply)
			InitializeCategoryInfo(); // needed to be initialized before the table

			// Directory and edition type are set here, after the category info and before the
			// column names are read.
			SetProgramDirectory();
			SetCurrentEditionType();

			SystemUserDAO.Columns columnsDAO = new SystemUserDAO.Columns();

			// the ID of this table refers to the ChartTypeID field it's linked with
			COLUMNNAME_PARENTID = columnsDAO.FIELD_COLUMNCHARTTYPEID;
			COLUMNNAME_ID = columnsDAO.FIELD_COLUMNID;
			// Row ID and ID both map to the ColumnID field, so the number shown for a row is the
			// unique ColumnID.
			COLUMNNAME_ROWID = columnsDAO.FIELD_COLUMNID;
			// (used for ROW ID to show on datagrid is actually the value of ColumnID, which is unique
			// for all rows, in the Chart Types table.  The column category ID is not)

			COLUMNNAME_NAME = columnsDAO.FIELD_COLUMNNAME;
			COLUMNNAME_MAPPINGNAME = columnsDAO.FIELD_COLUMNMAPPINGNAME;
			COLUMNNAME_WIDTH = columnsDAO.FIELD_COLUMNWIDTH;
			COLUMNNAME_ALIGNMENT = columnsDAO.FIELD_COLUMNALIGNMENT;
			COLUMNNAME_ISDELETED = columnsDAO.FIELD_COLUMNISDELETED;

			// The generic ID fields feed shared base-class code; columns have no grandparent
			// level, so its name stays empty.
			CurrentIDFieldName = columnsDAO.FIELD_COLUMNID;
			CurrentParentIDFieldName = columnsDAO.FIELD_COLUMNCHARTTYPEID;
			CurrentGrandparentIDFieldName = "";

			// Runs last because the widths may depend on the column names set just above.
			InitializeColumnWidths();

			columnsDAO = null;
		}


		#endregion



		#region Add/remove methods

		/// <summary>
		/// Add a row to the data table and make necessary updates afterwards.
		/// </summary>
		/// <param name="charttypeid"></param>
		/// <param name="mappingname"></param>
		/// <param name="name"></param>
		/// <param name="width"></param>
		/// <param name="alignment"></param>
		public override void AddRow(int charttypeid, string mappingname, string name, int width, string alignment)
		{
			SystemUserDAO.Columns dao = new SystemUserDAO.Columns();
			bool result;

			if (CurrentDataView != null)
			{
				// The DAO adds the row through the table, but a view with AllowNew false refuses
				// new rows, so it is opened just for the add and then closed again.
				CurrentDataView.AllowNew = true; // this is needed to allow a row to be added (it will be set to false again after)
			}
			// The result is not checked: the grid is marked dirty and menus refreshed even if the
			// add failed.
			result = dao.Add(dataTable, charttypeid, mappingname, name, width, alignment);
			if (CurrentDataView != null)
			{
				CurrentDataView.AllowNew = false;
			}

			// Marked dirty before the menus are refreshed so that Save becomes available.
			IsDirty = true;

			EnableMenuItems();
			if (currentModule != null)
			{
				currentModule.EnableOptionsPanelButtons();
			}

			dao = null;
		}


		/// <summary>
		/// Remove a row from the data table and make necessary updates afterwards.
		/// </summary>
		/// <param name="id"></param>
		public override void DeleteRow(int id)
		{
			SystemUserDAO.Columns dao = new SystemUserDAO.Columns();

			// Marks the row in the table; it only disappears from the grid because the view shows
			// current rows, and the database changes only on Save.
			dao.Remove(dataTable, id);

			IsDirty = true;

			EnableMenuItems();
			if (currentModule != null)
			{
				currentModule.EnableOptionsPanelButtons();
			}

			dao = null;
		}
		#endregion

		#region print methods

		/// <summary>
		/// Set the information that will display before the data in the chart.
		/// </summary>
		public override void SetHeaderInfo()
		{
			string emptyString = "";
			string repeatString = "_";
			char tmpChar = System.Convert.ToChar(repeatString);
			int labelPart = 0; // array position of Column Name
			int fontNamePart = 1; // array position of Column Name's font name
			int fontSizePart = 2; // array position of Column Name's font size
			int fontStylePart = 3; // array position of Column Name's font style
			string defaultFontName = GetDefaultFontName(); // changed depending on user's prefs
			decimal defaultFontSize = GetDefaultFontSize(); // changed depending on user's prefs

			// Must equal the number of rows filled below (blank, title, rule, chart type, rule,
			// two blanks = 7); a higher count leaves extra default blank lines, a lower one makes
			// the index run past the array.
			pageHeaderRowsCount = 7;
			pageHeaderRows = new string[pageHeaderRowsCount, 4];  // always parts: label, font name, font size, font style

			// begin by setting some default values for everything.
			for (int i = 0; i < pageHeaderRowsCount; i++)
			{
				// Every row gets defaults first so the printer never finds a null part, even in
				// rows that are not overridden below.
				pageHeaderRows[i, labelPart] = emptyString;
				pageHeaderRows[i, fontNamePart] = defaultFontName;
				pageHeaderRows[i, fontSizePart] = System.Convert.ToString(defaultFontSize);
				pageHeaderRows[i, fontStylePart] = System.Convert.ToString(FontStyle.Regular);
			}

			int l = 0;
			// Font sizes are stored as strings; for example a default of 10 with a multiplier of
			// 1.5 gives "15.0".
			string largeFontSize = System.Convert.ToString(defaultFontSize * (decimal)largeMultiplier);
			string mediumFontSize = System.Convert.ToString(defaultFontSize * (decimal)mediumLargeMultiplier);

			// now that there are defaults for every line, we can override some
			// some values if we want to indent or whatever, and we can be sure
			// that all lines have values for all array positions

			// blank line at top of chart
			pageHeaderRows[l, labelPart] = emptyString;
			l++;

			// show the title in a larger font
			pageHeaderRows[l, labelPart] = "Columns";
			pageHeaderRows[l, fontSizePart] = largeFontSize;
			pageHeaderRows[l, fontStylePart] = System.Convert.ToString(FontStyle.Bold);
			l++;

			// another line
			pageHeaderRows[l, labelPart] = repeatString.PadRight(150, tmpChar);
			l++;

			// show the chart type
			pageHeaderRows[l, labelPart] = "Chart Type:  " + CurrentParentDisplayName;
			// Uses the name set by ApplyFilter, so the filter has to be applied before printing or
			// this line shows the previous or empty chart type.
			pageHeaderRows[l, fontSizePart] = mediumFontSize;
			pageHeaderRows[l, fontStylePart] = System.Convert.ToString(FontStyle.Bold);
			l++;

			// another line
			pageHeaderRows[l, labelPart] = repeatString.PadRight(150, tmpChar);
			l++;

			// force 2 blank lines (with defaults set above)
			pageHeaderRows[l, labelPart] = emptyString;
			l++;

			pageHeaderRows[l, labelPart] = emptyString;
			l++;

			columns = null;
		}



		/// <summary>
		/// Override default to apply additional filters, depending on which radio button in the toolbar
		/// is selected (that is, which parent is selected).
		/// </summary>
		/// <param name="id"></param>
		/// <param name="showDeleted"></param>
		public override void ApplyFilter(int id, bool showDeleted)
		{
			ConfigDAO.ChartTypes parentDAO = new ConfigDAO.ChartTypes();
			SystemUserDAO.Columns columnsDAO = new SystemUserDAO.Columns();

			// The parent ID is stored before the lookup so GetDataView uses the same chart type
			// the next time the view is rebuilt.
			CurrentParentID = id;

			DataRow selectedParentRow = parentDAO.Find(parentDataTable, CurrentParentID);
			if (selectedParentRow != null)
			{
				// If the chart type is not found the display name stays as before and is not
				// cleared.
				CurrentParentDisplayName = commonFormatFunctions.FormatStringForDisplay(selectedParentRow[parentDAO.FIELD_CHARTTYPENAME].ToString());
			}
			selectedParentRow = null;

			// filter on the chart type ID, because all the columns have the id of the chart type
			// they belong to as one of their fields.
			if (CurrentDataView != null && CurrentDataView.Table.Columns.Contains(columnsDAO.FIELD_COLUMNCHARTTYPEID))
			{
				// Replaces the whole filter, so the ColumnID <> 0 condition from GetDataView is
				// dropped once a chart type is picked from here.
				rowFilter = "Convert(" + columnsDAO.FIELD_COLUMNCHARTTYPEID + ", 'System.Int32') = " + id;
			}

			DataGridColumnStyle columnStyle;
			// handle deleted records display
			if (showDeleted)
			{
				// if the filter is not yet set (ie this is the first time through, 
				// set it to a blank string)
				if (rowFilter == null)
				{
					rowFilter = "";
				}

				// make sure the Deleted? column displays
				columnStyle = GetColumnStyle(COLUMNNAME_ISDELETED);
				if (columnStyle != null)
				{
					columnStyle.HeaderText = "Deleted?";
					columnStyle.Width = 75;
				}

			}
			else
			{
				// if we don't want to see the records that are marked as deleted,
				// make sure the deleted column is hidden
				columnStyle = GetColumnStyle(COLUMNNAME_ISDELETED);
				if (columnStyle != null)
				{
					columnStyle.HeaderText = "";
					// Hiding is done with zero width and an empty header; the column stays in the
					// style, and the filter never drops deleted rows.
					columnStyle.Width = 0;
				}
			}


			// set the dataview to reflect the filter that is defined at this point
			if (CurrentDataView != null)
			{
				CurrentDataView.RowFilter = rowFilter;
			}

			categories = null;
			parentDAO = null;
		}


		/// <summary>
		/// Do specific enabling of menu items that are appropriate for this datagrid.
		/// </summary>
		/// <param name="isDirty"></param>
		public override void EnableMenuItems_File(bool isDirty)
		{
			// DEFINITIONS
			#region bool newMenuItem = true;  // always!!
			bool newMenuItem = true;
			#endregion
			#region bool saveMenuItem = false; // do you have unsaved changes?
			// Save is enabled only while there are unsaved changes.
			bool saveMenuItem = isDirty;
			#endregion
			#region bool closeMenuItem = true;  // well, you always can close this panel
			bool closeMenuItem = true;
			#endregion
			#region bool importMenuItem = false; // don't allow blanket imports
			bool importMenuItem = false;
			#endregion
			#region bool exportMenuItem = true;  // allow backups/restores of each filtered grid
			bool exportMenuItem = true;
			#endregion
			#region bool exportPriceListMenuItem = true;
			bool exportPriceListMenuItem = true;
			#endregion
			#region bool printMenuItem = false;
			bool printMenuItem = false;
			#endregion
			#region bool printPriceListMenuItem = true;
			bool printPriceListMenuItem = true;
			#endregion
			#region bool propertiesMenuItem = false;  // no properties to be seen
			bool propertiesMenuItem = false;
			#endregion


			if (currentModule != null)
			{
				if (currentModule.fileMenuUtility != null)
				{
					currentModule.fileMenuUtility.EnableMenuItems(
															newMenuItem,
															saveMenuItem,
															closeMenuItem,
															importMenuItem,
															exportMenuItem,
															exportPriceListMenuItem,
															printMenuItem,
															printPriceListMenuItem,
															propertiesMenuItem
															);
				}
			}
		}

		/// <summary>
		/// Do specific enabling of menu items that are appropriate for this datagrid.
		/// </summary>
		public override void EnableMenuItems_Tools()
		{
			// need things at the bottom (system tables names)
			EnableMenuItems_Tools_SystemTables();

			// DEFINITIONS
			#region bool addCategoryToolsMenuItem = false; // never allow new types from here
			bool addCategoryToolsMenuItem = false;
			#endregion
			#region bool removeCategoryToolsMenuItem = false; // this can remove a chart type!
			bool removeCategoryToolsMenuItem = false;
			#endregion
			#region bool renameCategoryToolsMenuItem = false;  // direct rename not allowed from here
			bool renameCategoryToolsMenuItem = false;
			#endregion
			#region bool assignColorsToolsMenuItem = false; // certainly not allow this
			bool assignColorsToolsMenuItem = false;
			#endregion
			#region bool assignColorsForAllToolsMenuItem = false; // no god mode from here
			bool assignColorsForAllToolsMenuItem = false;
			#endregion
			#region bool yarnMenuEntryToolsMenuItem = true; // available as long as this grid isn't empty
			bool yarnMenuEntryToolsMenuItem = true;
			#endregion
			#region bool pasteNewThreadsToolsMenuItem = false; // not in a chart type I can allow this
			bool pasteNewThreadsToolsMenuItem = false;
			#endregion
			#region bool pasteIntoChartTypeToolsMenuItem = false; // not in a chart type I can allow this
			bool pasteIntoChartTypeToolsMenuItem = false;
			#endregion
			#region bool backupCurrentScreenToolsMenuItem = true;  // true they want to back up individual grids
			bool backupCurrentScreenToolsMenuItem = true;
			#endregion
			#region bool createDesignListsToolsMenuItem = true;
			bool createDesignListsToolsMenuItem = true;
			#endregion
			#region bool undoRowDelete_CurrentScreenToolsMenuItem = true;  // available as long as this grid isn't empty
			bool undoRowDelete_CurrentScreenToolsMenuItem = true;
			#endregion

			// A null view leaves both grid-dependent items on; they are turned off only for a view
			// known to be empty.
			if (CurrentDataView != null)
			{
				if (CurrentDataView.Count == 0)
				{
					yarnMenuEntryToolsMenuItem = false;
					undoRowDelete_CurrentScreenToolsMenuItem = false;
				}
			}

			if (currentModule != null)
			{
				if (currentModule.toolsMenuUtility != null)
				{
					currentModule.toolsMenuUtility.EnableMenuItems(
											   addCategoryToolsMenuItem,
											   removeCategoryToolsMenuItem,
											   renameCategoryToolsMenuItem,
											   assignColorsToolsMenuItem,
											   assignColorsForAllToolsMenuItem,
											   yarnMenuEntryToolsMenuItem,
											   pasteNewThreadsToolsMenuItem,
											   pasteIntoChartTypeToolsMenuItem,
											   backupCurrentScreenToolsMenuItem,
											   createDesignListsToolsMenuItem,
											   undoRowDelete_CurrentScreenToolsMenuItem
											   );
				}
			}
		}

		/// <summary>
		/// Save the column-setting data (specific controller/datagrid combination).
		/// </summary>
		public override bool Save()
		{
			bool result = false;

			SystemUserDAO.Columns dao = new SystemUserDAO.Columns();
			// Column settings are saved only if the table save worked; a false result from either
			// step is returned as false.
			result = dao.Save(dataTable);

			if (result)
			{
				result = SaveColumnData();
			}

			dao = null;

			return result;
		}

		/// <summary>
		/// Retrieve the appropriate system methods to delete records.
		/// </summary>
		/// <returns></returns>
		public override string GetDeleteMessage()
		{
			SystemUserDAO.Columns columnsDAO = new SystemUserDAO.Columns();

			// default to deleting one column

			string separator = " and ";
			string what = " the ";  // article
			string threads = " Column";  // "Column" or "Columns" -- only variable


			int totalSelected = 0;
			int selectedRowIndex = 0;

			if (CurrentSelectedRowIndexes != null)
			{
				// if there are big selections (over the limit that would clutter the display)
				// just say that they are going to delete the selected columns, how many
				// is that folks
				totalSelected = CurrentSelectedRowIndexes.Length;
				// With three or more rows selected the message gives only the count, for example
				// "these 5 Columns", so the dialog stays short.
				if (totalSelected > 2)
				{
					what = " these " + totalSelected;
					threads = " Columns";
				}
				else
				{
					// select one - the last index in the list
					if (CurrentSelectedRowIndexes != null)
					{
						if (CurrentSelectedRowIndexes.Length > 0)
						{
							// The last selected index is the one shown without a separator before
							// it; every other name gets " and " in front.
							selectedRowIndex = CurrentSelectedRowIndexes[CurrentSelectedRowIndexes.Length - 1];
						}
					}


					// go through in reverse order, since the last entry is most likely to hide the selection highlight
					for (int i = totalSelected - 1; i >= 0; i--)
					{
						int thisIndex = System.Convert.ToInt32(CurrentSelectedRowIndexes[i]);
						if (thisIndex != selectedRowIndex)
						{
							what = what + separator;
							threads = " Columns";
						}

						// display the name
						if (CurrentDataView != null)
						{
							// Indexes are positions in the filtered view, not in the table, so
							// they must come from the same view that is shown.
							what = what + CurrentDataView[thisIndex][columnsDAO.FIELD_COLUMNNAME].ToString();
						}
					}
				}
			}

			string message = "Are you sure you want to delete" + what + threads + "?";
			// Collapses the double spaces caused by the padded pieces, e.g. "delete the  Column"
			// becomes "delete the Column".
			message = message.Replace("  ", " ");
			columnsDAO = null;
			return message;
		}





		#endregion


	}
}
