/*
 * Loads the category table, shows it through a filtered DataView and keeps edits in memory until
 * Save writes them back. Load has to run first: InitializeVariables fills the shared column-name
 * fields that GetDataView and ApplyFilter build their filter strings from. AddRow and DeleteRow
 * change only the loaded table, set IsDirty and refresh the menus and options-panel buttons.
 * ApplyFilter rewrites the filter to show or hide deleted rows and resizes the deleted column to
 * match. SetHeaderInfo and GetDeleteMessage build the print header and the delete prompt from the
 * current view and selection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using QuanoLixEntities = QuanoLix.easySuite.easyModules.easyThreads;
using QuanoLixControllers = QuanoLix.easySuite.Controllers;
using QuanoLixViews=QuanoLix.easySuite.Views;


using logger=QuanoLix.easySuite.Controllers.Logger;
using CommonFunctions=QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.DatagridController
{
	/// <summary>
	/// Grid controller for thread categories; categories have no parent table.
	/// </summary>
	public class CategoryDatagridController : Controllers.DatagridController.IDatagridController
	{

		#region Variable Declarations

		private const string MODULENAME = "CategoryDatagridController.cs";
		

		#endregion

		#region Constructors

		/// <summary>
		/// Stores the shared collaborators and fixes the chart type to Categories; SetChartTypeID
		/// then derives the id that Load later passes to UpdateUnsavedDataInChart.
		/// </summary>
		public CategoryDatagridController(string tableName, QuanoLixViews.StatusBarView.SuiteStatusBar suitestatusbar, easyModule currentmodule)
		{
			TableName = tableName;
			suiteStatusBar = suitestatusbar;		
			currentModule = currentmodule;
			CurrentChartType = IDatagridController.ChartTypes.Categories;
			SetChartTypeID();
		}

		#endregion
	

		#region General Methods

		/// <summary>
		/// InitializeVariables must come before GetDataView, because the filter string is built
		/// from COLUMNNAME_ID and COLUMNNAME_ISDELETED, and those are set there.
		/// </summary>
		public override DataView Load()
		{
			InitializeVariables();

			dataTable = GetDataTable();
			parentDataTable = GetParentDataTable();
			if (currentModule != null)
			{
				currentModule.UpdateUnsavedDataInChart(CurrentChartTypeID);
			}
			CurrentDataView = GetDataView();
			return CurrentDataView;
		}

		/// <summary>
		/// The DAO's table name overwrites both the DataTable's name and the controller's
		/// TableName, so the name passed to the constructor does not survive a load.
		/// </summary>
		public override DataTable GetDataTable()
		{
			QuanoLixEntities.SystemUserDAO.Categories categories = new QuanoLixEntities.SystemUserDAO.Categories();
			dataTable = categories.Load();
			dataTable.TableName = categories.TABLE_NAME;
			TableName = categories.TABLE_NAME;
			return dataTable;
		}

		/// <summary>
		/// Categories have no parent lookup, so this clears parentDataTable and always returns
		/// null.
		/// </summary>
		public override DataTable GetParentDataTable()
		{
			parentDataTable = null;
			return parentDataTable;
		}

		public override DataView GetDataView()
		{
			sort = "";
			// Category id 0 is always left out, and so are rows marked deleted.
			rowFilter = "Convert(" + COLUMNNAME_ID + ", 'System.Int32') <> 0 and Convert(" + COLUMNNAME_ISDELETED + ", 'System.Boolean') = false";
			if (dataTable != null)
			{
				CurrentDataView = new DataView(dataTable, rowFilter, sort, DataViewRowState.CurrentRows);
			}

			return CurrentDataView;
		}

		/// <summary>
		/// COLUMNNAME_PARENTID is mapped to the category parent field, but CurrentParentIDFieldName
		/// stays empty, so no parent id is used to select categories. InitializeColumnWidths runs
		/// after the names are set.
		/// </summary>
		public override void InitializeVariables()
		{
			SetProgramDirectory();
			SetCurrentEditionType();
			QuanoLixEntities.SystemUserDAO.Categories categories = new QuanoLixEntities.SystemUserDAO.Categories();
			COLUMNNAME_ID = categories.FIELD_CATEGORYID;
			COLUMNNAME_ROWID = categories.FIELD_CATEGORYID;
			COLUMNNAME_NAME = categories.FIELD_CATEGORYNAME ; 
			COLUMNNAME_DESCRIPTION = categories.FIELD_CATEGORYDESCRIPTION ; 
			COLUMNNAME_PARENTID = categories.FIELD_CATEGORYPARENTID;
			COLUMNNAME_ISDELETED = categories.FIELD_CATEGORYISDELETED;

			CurrentIDFieldName = categories.FIELD_CATEGORYID;
			CurrentParentIDFieldName = "";
			CurrentGrandparentIDFieldName = "";

			InitializeColumnWidths();

			categories = null;
		}



		/// <summary>
		/// The arguments are passed to Categories.Add in the order name, description, parentid,
		/// which differs from this method's own order. The row lives only in the loaded table until
		/// Save runs.
		/// </summary>
		public override void AddRow(string name, int parentid, string description)
		{
			QuanoLixEntities.SystemUserDAO.Categories categories = new QuanoLixEntities.SystemUserDAO.Categories();

			if (CurrentDataView != null)
			{
				CurrentDataView.AllowNew = true;
			}
				
			bool retvalue = categories.Add(dataTable, name, description, parentid);
			
			if (CurrentDataView != null)
			{
				CurrentDataView.AllowNew = false;
			}

			IsDirty = true;

			EnableMenuItems();

			if (currentModule != null)
			{
				currentModule.EnableOptionsPanelButtons();
			}

			categories = null;
		}

		/// <summary>
		/// Categories.Remove works on the in-memory table; IsDirty then makes the change count as
		/// unsaved until Save.
		/// </summary>
		public override void DeleteRow(int id)
		{
			QuanoLixEntities.SystemUserDAO.Categories categories = new QuanoLixEntities.SystemUserDAO.Categories();
			bool retval = categories.Remove(dataTable, id);

			IsDirty = true;

			EnableMenuItems();
			
			if (currentModule != null)
			{
				currentModule.EnableOptionsPanelButtons();
			}

			categories = null;
		}

		/// <summary>
		/// Builds five header rows: a blank line, the title, a rule of 150 underscores and two
		/// blank lines. Unlike the brand header, it has no parent line.
		/// </summary>
		public override void SetHeaderInfo()
		{
			string nonebreakingspace = " ";
			string breakingspace = "_";
			char breakingspacechar = Convert.ToChar(breakingspace);

			int nameindex = 0;
			int fontnameindex = 1;
			int fontsizeindex = 2;
			int fontstyleindex = 3;

			string currentfontname = GetDefaultFontName();
			decimal currentfontsizevalue = GetDefaultFontSize();

			pageHeaderRowsCount = 5;
			pageHeaderRows = new string[pageHeaderRowsCount, 4];

			for (int x = 0; x < pageHeaderRowsCount; x++)
			{
				pageHeaderRows[x, nameindex] = nonebreakingspace;
				pageHeaderRows[x, fontnameindex] = currentfontname;
				pageHeaderRows[x, fontsizeindex] = Convert.ToString(currentfontsizevalue);
				pageHeaderRows[x, fontstyleindex] = Convert.ToString(FontStyle.Regular);
			}

			int rowindex = 0;

			// The title size is the default size times largeMultiplier; with a default of 10 and a
			// multiplier of 2 the title is printed at 20.
			string largefontsize = Convert.ToString(currentfontsizevalue * Convert.ToDecimal(largeMultiplier));

			pageHeaderRows[rowindex, nameindex] =  nonebreakingspace;
			rowindex++;
			pageHeaderRows[rowindex, nameindex] = "Categories";
			pageHeaderRows[rowindex, fontsizeindex] = largefontsize;
			pageHeaderRows[rowindex, fontstyleindex] = Convert.ToString(FontStyle.Bold);
			rowindex++;
			pageHeaderRows[rowindex, nameindex] = breakingspace.PadRight(150, breakingspacechar);
			rowindex++;

			pageHeaderRows[rowindex, nameindex] =  nonebreakingspace;
			rowindex++;
			pageHeaderRows[rowindex, nameindex] =  nonebreakingspace;
			rowindex++;
			
		}

		/// <summary>
		/// The filter is rebuilt only when the view has an id column; without one the previous
		/// rowFilter is applied again.
		/// </summary>
		public override void ApplyFilter(bool showDeleted)
		{

			// When the id column is missing, the filter left from GetDataView is applied again,
			// and that filter already hides deleted rows whatever showDeleted says.
			if (CurrentDataView != null && CurrentDataView.Table.Columns.Contains(COLUMNNAME_ID) == true)
			{
				rowFilter = "Convert(" + COLUMNNAME_ID + ", 'System.Int32') <> 0";
				if ( showDeleted == true )
				{
					rowFilter = rowFilter ?? "";
					DataGridColumnStyle temp = GetColumnStyle(COLUMNNAME_ISDELETED);
					if (temp != null )
					{
						temp.HeaderText = "Deleted?";
						// A width of 75 makes the deleted column visible under the header
						// "Deleted?".
						temp.Width = 75;
					}
				}
				else
				{
					// The deleted clause is added only when the column exists, so a table without
					// it still filters by id alone.
					if (CurrentDataView.Table.Columns.Contains(COLUMNNAME_ISDELETED) == true)
					{
						rowFilter = rowFilter + " and Convert(" + COLUMNNAME_ISDELETED + ", 'System.Boolean') = false";
					}
					DataGridColumnStyle temp = GetColumnStyle(COLUMNNAME_ISDELETED);
					if (temp != null )
					{
						temp.HeaderText = "";
						// A width of 0 hides the deleted column while its data stays in the table.
						temp.Width = 0;
					}			
				}
			}
			
			if (CurrentDataView != null)
			{
				CurrentDataView.RowFilter = rowFilter;
			}
			// The status bar is refreshed so the shown count matches the new filter.
			SetStatusBar();
		}


		public override void EnableMenuItems_File(bool isDirty)
		{
			bool cutvisible = true;
			// Cut is enabled only while there are unsaved changes; paste is enabled but not
			// visible, and print is visible but disabled.
			bool cutenabled = isDirty;
			bool copyvisible = true;
			bool pastevisible = false;
			bool pasteenabled = true;
			bool deletevisible = true;
			bool deleteenabled = false;
			bool printvisible = true;
			bool printenabled = false;

			if (currentModule != null)
			{
				if (currentModule.fileMenuUtility != null)
				{
					currentModule.fileMenuUtility.EnableMenuItems(cutvisible, cutenabled, copyvisible, pastevisible, pasteenabled, deletevisible, deleteenabled, printvisible, printenabled);
				}
			}
		}

		public override void EnableMenuItems_Tools()
		{
			// The system-table items are set first by the shared helper. Of the common tools items
			// here, only convert threads is enabled, and only while the view holds rows.
			EnableMenuItems_Tools_SystemTables();

			bool convertcolorsvisible = false;
			bool convertcolorsenabled = false;
			bool removebrandstripvisible = false;
			bool removebrandstripenabled = false;
			bool convertthreadsvisible = false;
			bool convertthreadsenabled = true;
			bool replacemissingwithdashesvisible = false;
			bool replacemissingwithdashesenabled = false;
			bool emptydividingbandvisible = true;
			bool duplicatesvisible = true;
			bool errorsvisible = true;

			if (CurrentDataView != null)
			{
				if (CurrentDataView.Count == 0)
				{
					// An empty view also hides the errors item.
					convertthreadsenabled = false;
					errorsvisible = false;
				}
			}

			if (currentModule != null)
			{
				if (currentModule.toolsMenuUtility != null)
				{
					currentModule.toolsMenuUtility.EnableMenuItems(convertcolorsvisible, convertcolorsenabled, removebrandstripvisible, removebrandstripenabled, convertthreadsvisible, convertthreadsenabled, replacemissingwithdashesvisible, replacemissingwithdashesenabled, emptydividingbandvisible, duplicatesvisible, errorsvisible);
				}
			}
		}
		
		/// <summary>
		/// Column layout is saved only after the category data saves without error.
		/// </summary>
		public override bool Save()
		{
			bool retval = false;

			QuanoLixEntities.SystemUserDAO.Categories categories = new QuanoLixEntities.SystemUserDAO.Categories();

			retval = categories.Save(dataTable);

			if (retval == true)
			{
				retval = SaveColumnData();
			}

			categories = null;

			return retval;
		}

		#endregion

		#region DataGrid Messages

		/// <summary>
		/// Same prompt rules as for brands, using category names; three or more rows give a count.
		/// </summary>
		public override string GetDeleteMessage()
		{
			QuanoLixEntities.SystemUserDAO.Categories categories = new QuanoLixEntities.SystemUserDAO.Categories();

			string retval;
			string deletemessagestart = " and " ;
			string deletemessagetype = " the " ;
			string deletemessageending = " Category" ;

			if (CurrentSelectedRowIndexes != null)
			{
				int selectedrowscount = CurrentSelectedRowIndexes.Length;

				// Three or more selected rows give a count prompt, for example "Are you sure you
				// want to delete these 3 Categories?".
				if (selectedrowscount > 2)
				{
					deletemessagetype = " these " + selectedrowscount;
					deletemessageending = " Categories" ;
				}
				else
				{
					int lastrowselectedindex = 0;

					if (CurrentSelectedRowIndexes.Length > 0)
					{
						lastrowselectedindex = CurrentSelectedRowIndexes[CurrentSelectedRowIndexes.Length - 1];
					}

					// The loop walks the selection backwards, so names appear with the
					// last-selected row first. With indexes [4, 7], index 7 adds its name B, then
					// index 4 adds " and " and its name A, giving "delete the B and A
					// Categories?".
					for (int x = (selectedrowscount - 1); x >= 0; x--)
					{
						int selectedindex = Convert.ToInt32(CurrentSelectedRowIndexes[x]);

						if (selectedindex != lastrowselectedindex)
						{
							deletemessagetype += deletemessagestart;
							deletemessageending = " Categories";
						}

						if (CurrentDataView != null)
						{
							// Selected indexes are positions in the filtered view, so they name
							// rows in the view's order, not in the table's order.
							deletemessagetype += CurrentDataView[selectedindex][categories.FIELD_CATEGORYNAME].ToString();
						}
					}
				}
			}

			// With no selection, the text is "delete the  Category?", and the Replace below turns
			// it into "delete the Category?".
			retval = "Are you sure you want to delete" + deletemessagetype + deletemessageending + "?";
			// Collapses the double space that forms when the name pieces are joined.
			retval = retval.Replace("  ", " ");
			categories = null;
			return retval;
		}
		
	
		
		#endregion

	}
}
