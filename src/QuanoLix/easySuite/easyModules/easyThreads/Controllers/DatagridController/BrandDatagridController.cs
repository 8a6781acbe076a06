/*
 * Manages the brand grid, which is filtered by manufacturer. Load runs InitializeVariables to map
 * the generic COLUMNNAME_* fields to the brand table's fields, loads the brands and manufacturers
 * tables, notifies the module, and then builds the filtered view. ApplyFilter switches the
 * manufacturer on the existing view and shows or hides deleted rows together with their column.
 * AddRow and DeleteRow edit the in-memory table, mark it dirty and refresh the menus. Save writes
 * the table and then the column data. The class also builds the printed page header and the text
 * of the delete confirmation.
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
	public class BrandDatagridController : Controllers.DatagridController.IDatagridController
	{

		#region Variable Declarations

		private const string MODULENAME = "BrandDatagridController.cs";
		

		#endregion

		#region Constructors

		/// <summary>
		/// CurrentChartType is set before SetChartTypeID, and CurrentChartTypeID is later passed to
		/// the module in Load.
		/// </summary>
		public BrandDatagridController(string tableName, QuanoLixViews.StatusBarView.SuiteStatusBar suitestatusbar, easyModule currentmodule)
		{
			TableName = tableName;
			suiteStatusBar = suitestatusbar;		
			currentModule = currentmodule;
			CurrentChartType = IDatagridController.ChartTypes.Brands;
			SetChartTypeID();
		}

		#endregion
	

		#region General Methods

		/// <summary>
		/// The order of steps matters here. InitializeVariables assigns COLUMNNAME_PARENTID and
		/// COLUMNNAME_ISDELETED, which GetDataView's filter needs, and both tables are loaded
		/// before the view is built over dataTable.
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
		/// The loaded table is renamed to the brand table name, and TableName is kept in step with
		/// it. This assumes brands.Load returns a table.
		/// </summary>
		public override DataTable GetDataTable()
		{
			QuanoLixEntities.SystemUserDAO.Brands brands = new QuanoLixEntities.SystemUserDAO.Brands();
			dataTable = brands.Load();
			dataTable.TableName = brands.TABLE_NAME;
			TableName = brands.TABLE_NAME;
			return dataTable;
		}

		public override DataTable GetParentDataTable()
		{
			QuanoLixEntities.SystemUserDAO.Manufacturers manufacturers = new QuanoLixEntities.SystemUserDAO.Manufacturers();

			parentDataTable = manufacturers.Load();
			parentDataTable.TableName = manufacturers.TABLE_NAME;

			return parentDataTable;
		}

		public override DataView GetDataView()
		{
			sort = "";
			// For example, with CurrentParentID 5 the filter becomes "Convert(<parent field>,
			// 'System.Int32') = 5 and Convert(<deleted field>, 'System.Boolean') = false". The
			// empty sort keeps the rows in table order.
			rowFilter = "Convert(" + COLUMNNAME_PARENTID + ", 'System.Int32') = " + CurrentParentID + " and Convert(" + COLUMNNAME_ISDELETED + ", 'System.Boolean') = false";
			if (dataTable != null)
			{
				CurrentDataView = new DataView(dataTable, rowFilter, sort, DataViewRowState.CurrentRows);
			}

			return CurrentDataView;
		}

		public override void InitializeVariables()
		{
			// The id, row id and brand id column names all map to the same brand id field. The
			// grandparent name is cleared because only a manufacturer parent is used. Column
			// widths are initialised after all the names are assigned.
			InitializeCategoryInfo();
			
			SetProgramDirectory();
			SetCurrentEditionType();
			QuanoLixEntities.SystemUserDAO.Brands brands = new QuanoLixEntities.SystemUserDAO.Brands();
			COLUMNNAME_BRANDID = brands.FIELD_BRANDID;
			COLUMNNAME_PARENTID = brands.FIELD_BRANDMANUFACTURERID;
			COLUMNNAME_ID = brands.FIELD_BRANDID;
			COLUMNNAME_ROWID = brands.FIELD_BRANDID;
			COLUMNNAME_NAME = brands.FIELD_BRANDNAME ;
			COLUMNNAME_DISPLAYNAME = brands.FIELD_BRANDDISPLAYNAME;
			COLUMNNAME_TYPEID = brands.FIELD_BRANDTYPEID; 
			COLUMNNAME_WEIGHTID = brands.FIELD_BRANDWEIGHTID;
			COLUMNNAME_SPOOLSIZEID = brands.FIELD_BRANDSPOOLID;
			COLUMNNAME_DESCRIPTION = brands.FIELD_BRANDDESCRIPTION;
			COLUMNNAME_ISINCLUDED = brands.FIELD_BRANDISINCLUDED;
			COLUMNNAME_ISDELETED = brands.FIELD_BRANDISDELETED;

			CurrentIDFieldName = brands.FIELD_BRANDID;
			CurrentParentIDFieldName = brands.FIELD_BRANDMANUFACTURERID;
			CurrentGrandparentIDFieldName = "";

			InitializeColumnWidths();

			brands = null;
		}

		/// <summary>
		/// IsDirty is set and the menus and option buttons are refreshed whatever brands.Add
		/// returns.
		/// </summary>
		public override void AddRow(int manufacturerid, string name, string displayname, int typeid, int weightid, int spoolsizeid, string description)
		{
			QuanoLixEntities.SystemUserDAO.Brands brands = new QuanoLixEntities.SystemUserDAO.Brands();

			if (CurrentDataView != null)
			{
				CurrentDataView.AllowNew = true;
			}

			bool retvalue = brands.Add(dataTable, manufacturerid, name, displayname, typeid, weightid, spoolsizeid, description, true);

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

			brands = null;
		}

		/// <summary>
		/// The row is removed from the in-memory table by id. As with AddRow, the table is marked
		/// dirty so that Save later writes the change.
		/// </summary>
		public override void DeleteRow(int id)
		{
			QuanoLixEntities.SystemUserDAO.Brands brands = new QuanoLixEntities.SystemUserDAO.Brands();
			bool retval = brands.Remove(dataTable, id);

			IsDirty = true;

			EnableMenuItems();
			
			if (currentModule != null)
			{
				currentModule.EnableOptionsPanelButtons();
			}

			brands = null;
		}

		/// <summary>
		/// The header is a 7×4 string grid holding text, font name, font size and style. Every row
		/// starts as a blank regular row in the default font, and then the title, rules and
		/// manufacturer rows are overwritten.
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

			pageHeaderRowsCount = 7;
			pageHeaderRows = new string[pageHeaderRowsCount, 4];

			for (int x = 0; x < pageHeaderRowsCount; x++)
			{
				pageHeaderRows[x, nameindex] = nonebreakingspace;
				pageHeaderRows[x, fontnameindex] = currentfontname;
				pageHeaderRows[x, fontsizeindex] = Convert.ToString(currentfontsizevalue);
				pageHeaderRows[x, fontstyleindex] = Convert.ToString(FontStyle.Regular);
			}

			int rowindex = 0;

			// The sizes are the default size times a multiplier, stored as text. For example, a
			// default of 10 and a multiplier of 1.5 give "15.0".
			string largefontsize = Convert.ToString(currentfontsizevalue * Convert.ToDecimal(largeMultiplier));
			string mediumlargefontsize = Convert.ToString(currentfontsizevalue * Convert.ToDecimal(mediumLargeMultiplier));

			pageHeaderRows[rowindex, nameindex] =  nonebreakingspace;
			rowindex++;
			pageHeaderRows[rowindex, nameindex] = "Brands";
			pageHeaderRows[rowindex, fontsizeindex] = largefontsize;
			pageHeaderRows[rowindex, fontstyleindex] = Convert.ToString(FontStyle.Bold);
			rowindex++;
			// "_" padded to 150 characters yields a rule of 150 underscores.
			pageHeaderRows[rowindex, nameindex] = breakingspace.PadRight(150, breakingspacechar);
			rowindex++;
			pageHeaderRows[rowindex, nameindex] = "Manufacturer:  " + CurrentParentDisplayName;
			pageHeaderRows[rowindex, fontsizeindex] = mediumlargefontsize;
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
		/// CurrentParentID changes even when no manufacturer row matches, and in that case the
		/// display name is left empty.
		/// </summary>
		public override void ApplyFilter(int id, bool showDeleted)
		{
			QuanoLixEntities.SystemUserDAO.Manufacturers manufacturers = new QuanoLixEntities.SystemUserDAO.Manufacturers();
			QuanoLixEntities.SystemUserDAO.Brands brands = new QuanoLixEntities.SystemUserDAO.Brands();

			CurrentParentID =  id;
			CurrentParentDisplayName = "" ;

			DataRow manufacturerrow = manufacturers.Find(parentDataTable, CurrentParentID);
			if (manufacturerrow != null)
			{
				CurrentParentDisplayName = commonFormatFunctions.FormatStringForDisplay(manufacturerrow[manufacturers.FIELD_MANUFACTURERNAME].ToString());
			}

			manufacturerrow = null;
			
			// The manufacturer filter is rebuilt only when a view exists and has the manufacturer
			// column. Otherwise the earlier rowFilter is kept and extended below.
			if (CurrentDataView != null && CurrentDataView.Table.Columns.Contains(brands.FIELD_BRANDMANUFACTURERID) == true)
			{
				rowFilter = "Convert(" + brands.FIELD_BRANDMANUFACTURERID + ", 'System.Int32') = " + id;
			}

			// Showing deleted rows keeps only the manufacturer condition and widens the deleted
			// column to 75 with the header "Deleted?". Hiding them appends the deleted condition
			// and collapses the column to width 0. For example, with id 3 the result is
			// "Convert(<manufacturer field>, 'System.Int32') = 3 and Convert(<deleted field>,
			// 'System.Boolean') = false".
			if ( showDeleted == true )
			{
				rowFilter = rowFilter ?? "";
				DataGridColumnStyle temp = GetColumnStyle(COLUMNNAME_ISDELETED);
				if (temp != null )
				{
					temp.HeaderText = "Deleted?";
					temp.Width = 75;
				}
			}
			else
			{
				rowFilter = rowFilter+ " and Convert(" + brands.FIELD_BRANDISDELETED + ", 'System.Boolean') = false";
				DataGridColumnStyle temp = GetColumnStyle(COLUMNNAME_ISDELETED);
				if (temp != null )
				{
					temp.HeaderText = "";
					temp.Width = 0;
				}			
			}
			
			if (CurrentDataView != null)
			{
				CurrentDataView.RowFilter = rowFilter;
			}

			manufacturers = null;
			brands = null;

		}

		/// <summary>
		/// Cut is enabled only when there are unsaved changes. Delete is shown but disabled, and
		/// print is shown but disabled.
		/// </summary>
		public override void EnableMenuItems_File(bool isDirty)
		{
			bool cutvisible = true;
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

		/// <summary>
		/// Convert threads is enabled unless the view is empty, and an empty view also hides the
		/// errors item.
		/// </summary>
		public override void EnableMenuItems_Tools()
		{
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
		/// Column data is saved only when brands.Save succeeds, so a failed save returns false
		/// without touching the columns.
		/// </summary>
		public override bool Save()
		{
			bool retval = false;

			QuanoLixEntities.SystemUserDAO.Brands brands = new QuanoLixEntities.SystemUserDAO.Brands();

			retval = brands.Save(dataTable);

			if (retval == true)
			{
				retval = SaveColumnData();
			}

			brands = null;

			return retval;
		}

		#endregion

		#region DataGrid Messages

		/// <summary>
		/// With more than two rows selected the message becomes "delete these 3 Brands?". With one
		/// or two, the names are read from the view, last selected first. For example, selection
		/// [4,7] gives "delete the &lt;row 7&gt; and &lt;row 4&gt; Brands?".
		/// </summary>
		public override string GetDeleteMessage()
		{
			QuanoLixEntities.SystemUserDAO.Brands brands = new QuanoLixEntities.SystemUserDAO.Brands();

			string retval;
			string deletemessagestart = " and " ;
			string deletemessagetype = " the " ;
			string deletemessageending = " Brand" ;

			if (CurrentSelectedRowIndexes != null)
			{
				int selectedrowscount = CurrentSelectedRowIndexes.Length;

				if (selectedrowscount > 2)
				{
					deletemessagetype = " these " + selectedrowscount;
					deletemessageending = " Brands" ;
				}
				else
				{
					int lastrowselectedindex = 0;

					if (CurrentSelectedRowIndexes.Length > 0)
					{
						lastrowselectedindex = CurrentSelectedRowIndexes[CurrentSelectedRowIndexes.Length - 1];
					}

					for (int x = (selectedrowscount - 1); x >= 0; x--)
					{
						int selectedindex = Convert.ToInt32(CurrentSelectedRowIndexes[x]);

						// " and " is added before every row except the last one selected, which is
						// the first row visited.
						if (selectedindex != lastrowselectedindex)
						{
							deletemessagetype += deletemessagestart;
							deletemessageending = " Brands";
						}

						if (CurrentDataView != null)
						{
							deletemessagetype += CurrentDataView[selectedindex][brands.FIELD_BRANDDISPLAYNAME].ToString();
						}
					}
				}
			}

			retval = "Are you sure you want to delete" + deletemessagetype + deletemessageending + "?";
			// When nothing is selected, " the " plus " Brand" leaves a double space, and this
			// Replace collapses it to "delete the Brand?".
			retval = retval.Replace("  ", " ");
			brands = null;
			return retval;
		}
		
	
		
		#endregion

	}
}
