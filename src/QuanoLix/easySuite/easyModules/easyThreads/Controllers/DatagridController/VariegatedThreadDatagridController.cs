using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.DatagridController
{
	/// <summary>
	/// This class abstracts all IDatagridController methods for the Variegated Threads table on the Datagrid.
	/// </summary>
	public class VariegatedThreadDatagridController : IDatagridController
	{
		private const String MODULENAME = "VariegatedThreadDatagridController.cs"; 
				
		/// <summary>
		/// Constructor must take two arguments:  
		///		<br>tableName - the name of the corresponding SQL table</br> 
		///		<br>suitestatusbar - the SuiteStatusBar to be controlled.</br>
		/// </summary>
		public VariegatedThreadDatagridController(String tableName, 
													 SuiteStatusBar suitestatusbar, 
													 easyModule currentmodule)
		{
			//Define the SQL tables, unless overridden by the subclassing method.
			Threads  parentdao     = new Threads();
			Variegateds dao        = new Variegateds();
			
			TableName              = dao.TABLE_NAME;
			ParentTableName        = parentdao.TABLE_NAME;

			// Set the private variables
			suiteStatusBar         = suitestatusbar;
			currentModule          = currentmodule;
			
			// The chart type is set before SetChartTypeID, which needs it.
			this.CurrentChartType  = IDatagridController.ChartTypes.Variegated;
			SetChartTypeID();

			parentdao              = null;
			dao                    = null;
		}

		/// <summary>
		///Load the SQL table column config into the CurrentDataView and the dataTable is set to its default sort property.
		/// </summary>
		/// <return>
		/// DataView - the CurrentDataView.
		/// </return>
		public override DataView Load()
		{
			// Column names and field names must be set before the view is built, because
			// GetDataView filters on COLUMNNAME_PARENTID and COLUMNNAME_ISDELETED.
			InitializeVariables();

			// Set the dataTable
			dataTable               = GetDataTable();
			// The parent table is loaded for CurrentParentID, so that ID has to be set before Load
			// is called.
			parentDataTable			= GetParentDataTable();
			
			// Set up the CurrentDataView.  
			CurrentDataView         = GetDataView();

			return CurrentDataView;
		}

		/// <summary>
		/// Sets up the dataTable variable.
		/// </summary>
		/// <return>
		/// DataTable - the dataTable.
		/// </return>
		public override DataTable GetDataTable()
		{
			Variegateds dao               = new Variegateds();
			dataTable                     = dao.Load();
			dataTable.TableName           = dao.TABLE_NAME;
			TableName                     = dao.TABLE_NAME;
			
			return dataTable;
		}
				
		/// <summary>
		/// Sets up the parentDataTable variable based on the CurrentParentID.
		/// </summary>
		/// <return>
		/// DataTable - the dataTable.
		/// </return>
		public override DataTable GetParentDataTable()
		{
			Threads parentdao           = new Threads();
			parentDataTable             = parentdao.Load(CurrentParentID);
			parentDataTable.TableName   = parentdao.TABLE_NAME;
			
			return parentDataTable;
		}

		/// <summary>
		/// Sets up the CurrentDataView by filtering the table on the CurrentParentID and removing any deleted rows.
		/// </summary>
		/// <return>
		/// DataView - the CurrentDataView.
		/// </return>
		public override DataView GetDataView()
		{
			// Sort is cleared on every rebuild, so rows appear in table order and ApplyFilter
			// later reuses this empty sort.
			sort      = "";
			if(dataTable != null)
			{
				if(dataTable.Columns.Contains(COLUMNNAME_PARENTID)){
					// The parent ID is written straight into the filter text, so a CurrentParentID
					// of 12 gives "Convert(<parent column>, 'System.Int32') = 12".
					rowFilter = "Convert(" + COLUMNNAME_PARENTID + ", 'System.Int32') = " + CurrentParentID;
				} 
				if(dataTable.Columns.Contains(COLUMNNAME_ISDELETED))
				{
					// Appended after the parent clause, so the view shows only rows of the current
					// parent that are not flagged as deleted.
					rowFilter += " and Convert(" + COLUMNNAME_ISDELETED + ", 'System.Boolean') = false";
				}
				// CurrentRows keeps added and modified rows in the view but drops rows removed
				// from the table, which is separate from the deleted-flag filter.
				CurrentDataView = new DataView(dataTable, rowFilter, sort, DataViewRowState.CurrentRows);
			}
			return CurrentDataView;
		}

		/// <summary>
		/// Initializes all variables for the datagrid based on the SQL column config.
		/// </summary>
		public override void InitializeVariables()
		{
			// Set various Module variables	
			SetProgramDirectory();
	
			// DetermineWhether this is Basic or Professional
			SetCurrentEditionType();

			//Initialise  variables
			Variegateds dao                       = new Variegateds();
			
			InitializeCategoryInfo();
			
			this.COLUMNNAME_PARENTID              = dao.FIELD_COLORTHREADID;
			this.COLUMNNAME_ID                    = dao.FIELD_COLORID;
			// The row ID and the record ID are both the colour ID field, so each row is identified
			// by its own key.
			this.COLUMNNAME_ROWID                 = dao.FIELD_COLORID;
			this.COLUMNNAME_COLORSWATCH           = dao.FIELD_COLORSWATCH;
			this.COLUMNNAME_COLORCOLORFAMILYID    = dao.FIELD_COLORCOLORFAMILYID;
			this.COLUMNNAME_COLORCOLORFAMILYDISPLAYNAME = dao.FIELD_COLORFAMILYNAME;
			this.COLUMNNAME_COLORRED              = dao.FIELD_COLORRED; 
			this.COLUMNNAME_COLORGREEN            = dao.FIELD_COLORGREEN;
			this.COLUMNNAME_COLORBLUE             = dao.FIELD_COLORBLUE;
			this.COLUMNNAME_ISDELETED             = dao.FIELD_COLORISDELETED;
			CurrentIDFieldName                    = dao.FIELD_COLORID;
			CurrentParentIDFieldName              = dao.FIELD_COLORTHREADID;
			// This table has no grandparent level, so the field name is left empty.
			CurrentGrandparentIDFieldName         = "";
			InitializeColumnWidths();
			dao                                   = null;
		}
		
		/// <summary>
		/// The Add method for this object.
		/// </summary>
		public override void AddRow(int threadid, int colorfamilyid, int red, int green, int blue, String swatch)
		{
			Variegateds vdao	 = new Variegateds();
			
			bool ok;
			// Add new row and record the result in the CurrentDataView
			if(CurrentDataView != null) 
				CurrentDataView.AllowNew = true;

			// AllowNew is switched on only around the add so the grid cannot start its own new
			// rows while the controller adds one directly to the table.
			ok                   = vdao.Add(dataTable, threadid, colorfamilyid, red, green, blue, swatch );

			if(CurrentDataView != null) 
				CurrentDataView.AllowNew = false;
				
			//Since this has been changed, set the IsDirty variable to true.
			IsDirty              = true;
			
			// Update the menu
			EnableMenuItems();
			// The options panel buttons are refreshed only after add and delete, because those
			// change the row count; UpdateRow leaves them alone.
			if(currentModule != null)
			{
				currentModule.EnableOptionsPanelButtons();
			}
			vdao 				= null;
		}

		/// <summary>
		/// The Update method for this object.
		/// </summary>
		public override void UpdateRow(int variegatedid, int threadid, 
																	int colorfamilyid, int red, int green, int blue,
																	String swatch)
		{
			Variegateds	vdao 		= new Variegateds();

			// Update the row
			bool ok                 = vdao.Change(dataTable, variegatedid, threadid, colorfamilyid, red, green, blue, swatch);

			// Set up the menu and IsDirty variable  
			IsDirty                 = true;
			EnableMenuItems();
			vdao 				   = null;
		}

		/// <summary>
		/// The Remove method for this object.
		/// </summary>
		public override void DeleteRow(int currentThreadID, int currentVariegatedID)
		{
			Variegateds vdao 			= new Variegateds();

			// Both IDs are passed along, so the row is removed within the given thread.
			vdao.Remove(dataTable, currentThreadID, currentVariegatedID);
			
			// Set up the menu and IsDirty variable  
			IsDirty                 = true;
			EnableMenuItems();
			if(currentModule != null)
			{
				currentModule.EnableOptionsPanelButtons();
			}
			vdao 						= null;
		}
		
		/// <summary>
		/// Sets up the header rows for the datagrid so that it prints correctly.
		/// </summary>
		public override void SetHeaderInfo()
		{
			//Initialise blank.
			String blankval   = "";
			
			//  Various column codes
			String bar              = "_";
			char spacechar          = System.Convert.ToChar(bar);
			int textcol             = 0;
			int fontnamecol         = 1;
			int fontsizecol         = 2;
			int fontstylecol        = 3;
			
			//Structure for the header.
			int rows                = 4;
	
			String fontname         = GetDefaultFontName();
			decimal fontsize        = GetDefaultFontSize();
			
			// Set up the default structure
			pageHeaderRowsCount     = rows;
			// Each header row has four columns: text, font name, font size and font style, in the
			// index order declared above.
			pageHeaderRows          = new String[pageHeaderRowsCount, 4];
						
			for(int i = 0; i < pageHeaderRowsCount; i++)
			{
				pageHeaderRows[i, textcol]      = blankval;
				pageHeaderRows[i, fontnamecol]  = fontname;
				pageHeaderRows[i, fontsizecol]  = System.Convert.ToString(fontsize);
				pageHeaderRows[i, fontstylecol] = System.Convert.ToString(FontStyle.Regular);
			}
			
			// Customise the header
			int row               = 0;
			// With a default size of 10 and a largeMultiplier of 1.5, the title row is set to
			// "15.0".
			String largesize      = System.Convert.ToString(fontsize * (decimal)largeMultiplier);
			pageHeaderRows[row, textcol]  = blankval;
			row++;
			
			pageHeaderRows[row, textcol]      = CurrentParentDisplayName;
			pageHeaderRows[row, fontsizecol]  = largesize;
			pageHeaderRows[row, fontstylecol] = System.Convert.ToString(FontStyle.Bold);
			row++;
			
			// Both rule rows are made of the underscore character, 100 wide for the first and 150
			// wide for the second.
			pageHeaderRows[row, textcol] = spacechar.ToString().PadRight(100, spacechar);
			row++;
			
			pageHeaderRows[row, textcol] = spacechar.ToString().PadRight(150, spacechar);
			row++;
		}
		
		/// <summary>
		/// Filters the table with the string id as the filter.
		/// </summary>
		public override void ApplyFilter(int id, bool showDeleted)
		{
			// Set the dataTable
			Variegateds dao             = new Variegateds();
			dataTable                   = ( DataTable )( dao.LoadByThread(id) );
			dataTable.TableName         = dao.TABLE_NAME;

			CurrentParentID = id;
			// This checks the columns of the newly loaded table, which is swapped into the view below.
			if(dataTable.Columns.Contains(dao.FIELD_COLORTHREADID))
			{
				rowFilter = "Convert(" + dao.FIELD_COLORTHREADID + ", 'System.Int32') = " + id; 
			}
			
			// Get the parent name
			CurrentParentDisplayName    =  GetThreadName(id);
			
			// Check if the show deleted setting is there
			if(showDeleted == true) 
			{
				// Only null is guarded here, so with deleted rows shown the filter stays limited
				// to the chosen thread and the deleted flag is left out of it.
				rowFilter 				 = rowFilter ?? "";

				DataGridColumnStyle dgcs 		= GetColumnStyle(COLUMNNAME_ISDELETED);
				if(dgcs != null) 
				{
					dgcs.HeaderText         = "Deleted?";
					dgcs.Width              = 75;
				}
			} else 
			{
				if(dataTable.Columns.Contains(dao.FIELD_COLORISDELETED))
				{
					// This clause starts with " and ", so it relies on the thread clause above
					// having been set; if the table lacks the thread column the filter would begin
					// with "and".
					rowFilter += " and Convert(" + dao.FIELD_COLORISDELETED + ", 'System.Boolean') = false";
				}
				
				DataGridColumnStyle dgcs 		= GetColumnStyle(COLUMNNAME_ISDELETED);
				if(dgcs != null) 
				{
					dgcs.HeaderText         = "";
					dgcs.Width              = 0;
				}  
			}
			// Set up the CurrentDataView
			if(CurrentDataView != null)
			{
				// Reusing the existing view keeps the same DataView object bound to the grid
				// rather than creating a new one.
				CurrentDataView.Table      = dataTable;
				CurrentDataView.RowFilter  = rowFilter;
				CurrentDataView.Sort       = sort;
			}
			else
			{
				CurrentDataView = new DataView(dataTable, rowFilter, sort, DataViewRowState.CurrentRows);
			}
			dao   = null;
		}

		/// <summary>
		/// Sets the File menu based on the following variables:
		///		<br>bool isDirty - indicates whether or not to make certain menu items appear active.</br> 
		/// </summary>
		public override void EnableMenuItems_File(bool isDirty)
		{	
			//  For file
			bool printm    = true;
			// Save-all follows the dirty flag, and plain Save is always enabled whatever the flag.
			bool saveda    = isDirty;
			bool savem     = true;
			bool saveasm   = false;
			bool abandonm  = true;
			bool exitm     = true;
		    
			bool editopen  = false;
			bool editsave  = true;
			bool editabandon = false;
			
			if(currentModule != null)
			{
				if(currentModule.fileMenuUtility != null)
				{
					currentModule.fileMenuUtility.EnableMenuItems(printm, 
																  saveda, 
																  savem, 
																  saveasm, 
																  abandonm, 
																  exitm, 
																  editopen, 
																  editsave, 
																  editabandon);
				 }
			}
		}

		/// <summary>
		/// Sets the Tools menu based on the contents of the CurrentDataView.
		/// </summary>
		public override void EnableMenuItems_Tools()
		{
			// For tools
			EnableMenuItems_Tools_SystemTables();

			// For subtools
			bool gototopm       = false;
			bool chartm         = true;
			bool labelsm        = true;
			bool gotoendm       = false;
			bool findm          = false;
			bool quickfilterm   = true;
			bool showdelm       = true;
			bool editm          = false;
			bool delm           = true;
			bool undelm         = true;
			bool reloadm        = true;
			
			if(CurrentDataView != null)
			{
				// With an empty view, charting, labels, quick filter, show deleted and reload are
				// turned off, while delete and undelete are left on.
				if(CurrentDataView.Count == 0)
				{
					chartm      = false;
					labelsm     = false;
					quickfilterm= false;
					showdelm    = false;
					reloadm     = false;
				}
			}
			
			if(currentModule != null)
			{
				if(currentModule.toolsMenuUtility != null)
				{
					currentModule.toolsMenuUtility.EnableMenuItems(gototopm, 
																   chartm, 
																   labelsm, 
																   gotoendm, 
																   findm, 
																   quickfilterm, 
																   showdelm, 
																   editm, 
																   delm, 
																   undelm, 
																   reloadm);
				}
			}
		}

		/// <summary>
		/// Saves the current DataView variables to the table.
		/// <br>This method returns true if successful, false otherwise.</br> 
		/// </summary>
		public override bool Save()
		{
				bool ret      = false;
				
				// Save as normal  
				Variegateds dao     = new Variegateds();
				// The column layout is saved only after the table itself has saved, so a failed
				// save returns false without touching the column data.
				ret                 = dao.Save(dataTable);
					
				// Save the column data if the above was successful
				if(ret == true)
				{
					ret             = this.SaveColumnData();
				}
				dao   = null;
				return ret;
		}

		public override String GetDeleteMessage()
		{
			Variegateds dao   = new Variegateds();
			
			String andString            = " and ";
			String thesestrings         = " the ";
			String thisstring           = " Variegated Thread";
			
			if(CurrentSelectedRowIndexes != null)
			{
				int count                 = CurrentSelectedRowIndexes.Length;
				// More than two selected rows are reported as a count only; one or two rows are
				// named one by one below.
				if(count > 2)
				{
					thesestrings          = " these " + count;
					thisstring            = " Variegated Threads";
				} else {
					// Check that the last object is at the end.  If not, it might be the same key as another deleted object,
					// which would cause a misreport, leading users to think the wrong object was deleted.
					int lastrow         = 0;
					if(CurrentSelectedRowIndexes.Length > 0)
					{
						lastrow             = CurrentSelectedRowIndexes[CurrentSelectedRowIndexes.Length - 1];
					}

					// Walks backwards from the last selected row, so the last selection is named
					// first and " and " goes before each later name whose index differs from it.
					for(int i = count - 1; i >= 0; i--)
					{
						int thisrow       = System.Convert.ToInt32(CurrentSelectedRowIndexes[i]);
						if(thisrow != lastrow){
								thesestrings = thesestrings + andString; 
								thisstring = " Variegated Threads";
						}
						if(CurrentDataView != null)
						{
							// The grid index is used as a row position in CurrentDataView, so it
							// must still be within the view's current Count.
							thesestrings        = thesestrings + CurrentDataView[thisrow][dao.FIELD_THREADNAME].ToString();
						}
					}
				}
			}
			String msg                 = "Are you sure you want to delete" + thesestrings + thisstring + "?";
			// Gets rid of the double spaces left where the pieces meet, such as " and " followed
			// by a name that begins with a space.
			msg                        = msg.Replace("  ", " ");
			
			dao   = null;
			return msg;
		}
	}
}
