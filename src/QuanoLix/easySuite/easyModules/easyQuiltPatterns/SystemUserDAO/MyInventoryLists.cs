#region Class header
//**************************************************************************
// MyInventoryLists (TABLE NAME - MYINVENTORYLIST)
//
// Filename:  MyInventoryLists.cs
//
// Associated Files:
//   UserMyInventoryLists.cs
//**************************************************************************
#endregion

using System;
using System.Data;
using System.Data.OleDb;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO
{
	#region MyInventoryLists class
	/// <summary>
	/// Data access for the MYINVENTORYLIST table, built around one working DataTable: the Load
	/// methods fill currentDataTable through stored procedures, Find, Add, Change and Remove edit
	/// it in memory, and Save passes it to UserMyInventoryLists to write back.
	/// </summary>
	public class MyInventoryLists
	{
		/// <summary>
		/// Working table shared by every method. Each overload that takes a DataTable replaces it,
		/// and the parameterless forms load it when it is null or has neither columns nor rows.
		/// </summary>
		public DataTable currentDataTable;
        /// <summary>
        /// Table of patterns filed in lists, handed to MyInventoryQuiltPatterns during removal.
        /// Only the three-argument Remove sets it, so the other Remove calls pass whatever was set
        /// last, or null.
        /// </summary>
        public DataTable childDataTable;

		/// <summary>
		/// Assigned as TableName to each table the Load methods return.
		/// </summary>
		public readonly string TABLE_NAME = "MYINVENTORYLIST";
		public readonly string PLURAL_TABLE_NAME = "MYINVENTORYLISTS";
		/// <summary>
		/// Column names used to read and write rows of currentDataTable. Find builds its id filter
		/// on FIELD_MYINVENTORYLISTID and its name lookup on FIELD_MYINVENTORYLISTNAME.
		/// </summary>
		public readonly string FIELD_MYINVENTORYLISTID = "MYINVENTORYLISTID";
		public readonly string FIELD_MYINVENTORYLISTNAME = "MYINVENTORYLISTNAME";
		public readonly string FIELD_MYINVENTORYLISTMODULEID = "MYINVENTORYLISTMODULEID";
		public readonly string FIELD_MYINVENTORYLISTIMAGEFILENAME = "MYINVENTORYLISTIMAGEFILENAME";
        public readonly string FIELD_MYINVENTORYLISTEMBEDDEDIMAGE = "MYINVENTORYLISTEMBEDDEDIMAGE";
		public readonly string FIELD_MYINVENTORYLISTLASTUPDATED = "MYINVENTORYLISTLASTUPDATED";
		public readonly string FIELD_MYINVENTORYLISTNOTES = "MYINVENTORYLISTNOTES";
		public readonly string FIELD_MYINVENTORYLISTSORT = "MYINVENTORYLISTSORT";
		public readonly string FIELD_MYINVENTORYLISTISDELETED = "MYINVENTORYLISTISDELETED";

		/// <summary>
		/// Stored procedures passed to the handler. SP_SELECT takes an id, SP_SELECT_BYNAME a name,
		/// SP_SELECT_BYMODULE a module id, and SP_SELECT_ALL no parameters.
		/// </summary>
		public readonly string SP_SELECT = "MYINVENTORYLIST_SELECT";
		public readonly string SP_SELECT_ALL = "MYINVENTORYLIST_SELECT_ALL";
		public readonly string SP_SELECT_BYNAME = "MYINVENTORYLIST_SELECT_BYNAME";
		public readonly string SP_SELECT_BYMODULE = "MYINVENTORYLIST_SELECT_BYMODULE";

		/// <summary>
		/// Only MYINVENTORYLISTID_INDEX is used here, as slot 0 of each one-element parameter
		/// array, including the arrays that carry the name or module parameter.
		/// </summary>
		public readonly int MYINVENTORYLISTID_INDEX = 0;
		public readonly int MYINVENTORYLISTNAME_INDEX = 1;
		public readonly int MYINVENTORYLISTMODULEID_INDEX = 2;
		public readonly int MYINVENTORYLISTIMAGEFILENAME_INDEX = 3;
        public readonly int MYINVENTORYLISTEMBEDDEDIMAGE_INDEX = 4;
		public readonly int MYINVENTORYLISTLASTUPDATED_INDEX = 5;
		public readonly int MYINVENTORYLISTNOTES_INDEX = 6;
		public readonly int MYINVENTORYLISTSORT_INDEX = 7;
		public readonly int MYINVENTORYLISTISDELETED_INDEX = 8;

		/// <summary>
		/// OLE DB parameter names given to the single parameter of each filtered load.
		/// </summary>
		public readonly string MYINVENTORYLISTID_PARAMETERNAME = "@MyInventoryListID";
		public readonly string MYINVENTORYLISTNAME_PARAMETERNAME = "@MyInventoryListName";
		public readonly string MYINVENTORYLISTMODULEID_PARAMETERNAME = "@MyInventoryListModuleID";
		public readonly string MYINVENTORYLISTIMAGEFILENAME_PARAMETERNAME = "@MyInventoryListImageFileName";
        public readonly string MYINVENTORYLISTEMBEDDEDIMAGE_PARAMETERNAME = "@MyInventoryListEmbeddedImage";
		public readonly string MYINVENTORYLISTLASTUPDATED_PARAMETERNAME = "@MyInventoryListLastUpdated";
		public readonly string MYINVENTORYLISTNOTES_PARAMETERNAME = "@MyInventoryListNotes";
		public readonly string MYINVENTORYLISTSORT_PARAMETERNAME = "@MyInventoryListSort";
		public readonly string MYINVENTORYLISTISDELETED_PARAMETERNAME = "@MyInventoryListIsDeleted";

		/// <summary>
		/// Last id handed out by GetNextID. Zero means it has not yet been seeded from the table's
		/// highest id.
		/// </summary>
		private int nextID = 0;
		
		public MyInventoryLists()
		{
		}

		/// <summary>
		/// Loads every row through SP_SELECT_ALL. A non-null result becomes currentDataTable; a
		/// null result leaves the previous table in place and is returned as is.
		/// </summary>
		public DataTable Load()
		{
			easyQuiltPatternsSystemUserDAO_Handler handler;
			DataTable result;

			handler = new easyQuiltPatternsSystemUserDAO_Handler();
			result = handler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
			if (result != null)
			{
				result.TableName = TABLE_NAME;
				currentDataTable = result;
				// Marks the loaded rows Unchanged, so only edits made after the load appear as
				// added or modified rows.
				currentDataTable.AcceptChanges();
			}
			handler = null;

			return result;
		}

		/// <summary>
		/// Loads the rows for one id through SP_SELECT and makes them the working table, replacing
		/// any table held before.
		/// </summary>
		public DataTable Load(int id)
		{
			easyQuiltPatternsSystemUserDAO_Handler handler;
			DataTable result;

			handler = new easyQuiltPatternsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter param0 = new OleDbParameter(MYINVENTORYLISTID_PARAMETERNAME, id);
            parameters[MYINVENTORYLISTID_INDEX] = param0;
			result = handler.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);
			if (result != null)
			{
				result.TableName = TABLE_NAME;
				currentDataTable = result;
				currentDataTable.AcceptChanges();
			}
			handler = null;

			return result;
		}

		/// <summary>
		/// The name passes through FormatStringForSave before it becomes the SP_SELECT_BYNAME
		/// parameter. The result replaces currentDataTable in the same way as the other loads.
		/// </summary>
		public DataTable Load(string name)
		{
			easyQuiltPatternsSystemUserDAO_Handler handler;
			DataTable result;

			handler = new easyQuiltPatternsSystemUserDAO_Handler();
            CommonFormatFunctions format = new CommonFormatFunctions();
            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter param0 = new OleDbParameter(MYINVENTORYLISTNAME_PARAMETERNAME, format.FormatStringForSave(name));
            parameters[MYINVENTORYLISTID_INDEX] = param0;
			result = handler.GetUserDataTable(SP_SELECT_BYNAME, parameters, TABLE_NAME);
			if (result != null)
			{
				result.TableName = TABLE_NAME;
				currentDataTable = result;
				currentDataTable.AcceptChanges();
			}
			handler = null;

			return result;
		}

		/// <summary>
		/// Loads the lists of one module through SP_SELECT_BYMODULE. Any table held before is
		/// dropped when the result is not null.
		/// </summary>
		public DataTable LoadByModule(int moduleid)
		{
			easyQuiltPatternsSystemUserDAO_Handler handler;
			DataTable result;

			handler = new easyQuiltPatternsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter param0 = new OleDbParameter(MYINVENTORYLISTMODULEID_PARAMETERNAME, moduleid);
            parameters[MYINVENTORYLISTID_INDEX] = param0;
			result = handler.GetUserDataTable(SP_SELECT_BYMODULE, parameters, TABLE_NAME);
			if (result != null)
			{
				result.TableName = TABLE_NAME;
				currentDataTable = result;
				currentDataTable.AcceptChanges();
			}
			handler = null;

			return result;
		}

		/// <summary>
		/// Writes currentDataTable back through UserMyInventoryLists and returns that call's flag.
		/// The table written is whatever the last Load or table-taking overload left there.
		/// </summary>
		public bool Save()
		{
			bool result = false;

			UserMyInventoryLists uSaver = new UserMyInventoryLists();
			result = uSaver.Save(currentDataTable);
			uSaver = null;

			return result;
		}

		/// <summary>
		/// Makes the given table the working table before saving, so it stays current for later
		/// calls.
		/// </summary>
		public bool Save(DataTable dataTable) 
		{
			bool result = false;

			currentDataTable = dataTable;
			result = Save();

			return result;
		}

		/// <summary>
		/// Sets the given table as currentDataTable first, so both this search and any later
		/// parameterless call work on that table.
		/// </summary>
		public DataRow Find(DataTable dataTable, int id)
		{
			currentDataTable = dataTable;
			DataRow result = Find(id);

			return result;
		}

		/// <summary>
		/// Finds a row by id in the working table. When there is no table, or it is empty, only
		/// that id is loaded through Load(int). Returns null when the id column is missing or
		/// nothing matches.
		/// </summary>
		public DataRow Find(int id)
		{
			DataRow result = null;
			DataRow[] foundRows;

			if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
			{
				currentDataTable = Load(id);
			}

			if (currentDataTable.Columns.Contains(FIELD_MYINVENTORYLISTID))
			{
				// With id 7 the filter reads Convert(MYINVENTORYLISTID, 'System.Int32') = 7. The
				// Convert lets the comparison work when the column holds text or another numeric
				// type, and only the first matching row is returned.
				foundRows = currentDataTable.Select("Convert(" + FIELD_MYINVENTORYLISTID + ", 'System.Int32') = " + id);
				if (foundRows.Length > 0)
				{
					result = foundRows[0];
				}
			}
			
			return result;
		}

		public DataRow Find(DataTable dataTable, string name)
		{
			currentDataTable = dataTable;
			DataRow result = Find(name);

			return result;
		}

		/// <summary>
		/// A name lookup loads the whole table through Load() when needed, then leaves the match to
		/// the handler's Find on the name column.
		/// </summary>
		public DataRow Find(string name)
		{
			DataRow result = null;

			if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
			{
				currentDataTable = Load();
			}

			easyQuiltPatternsSystemUserDAO_Handler sHandler = new easyQuiltPatternsSystemUserDAO_Handler();
			result = sHandler.Find(currentDataTable, name, FIELD_MYINVENTORYLISTNAME);
			sHandler = null;

			return result;
		}

		public bool Add(DataTable dataTable, string name, int moduleid, string imagefilename, string embeddedimage, DateTime lastupdated, string notes, string sort)
		{
			bool result = false;

			currentDataTable = dataTable;
			result = Add(name, moduleid, imagefilename, embeddedimage, lastupdated, notes, sort);

			return result;
		}

		/// <summary>
		/// Appends a new row to the working table, loading all rows first if the table is missing
		/// or empty. name, imagefilename and notes must not be null, because Replace is called on
		/// each of them.
		/// </summary>
		public bool Add(string name, int moduleID, string imagefilename, string embeddedimage, DateTime lastupdated, string notes, string sort)
		{
			bool result = false;

			if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
			{
				currentDataTable = Load();
			}

			DataRow dr = currentDataTable.NewRow();
			// The id comes from GetNextID, which reads the highest id in currentDataTable, so the
			// table has to be loaded before this line.
			dr[FIELD_MYINVENTORYLISTID] = GetNextID();
			// Single quotes are doubled, so "Grandma's Star" is stored as "Grandma''s Star". The
			// embedded image and sort values are stored unchanged.
			dr[FIELD_MYINVENTORYLISTNAME] = name.Replace("'", "''");
			dr[FIELD_MYINVENTORYLISTMODULEID] = moduleID;
			dr[FIELD_MYINVENTORYLISTIMAGEFILENAME] = imagefilename.Replace("'", "''");
			dr[FIELD_MYINVENTORYLISTEMBEDDEDIMAGE] = embeddedimage;
			dr[FIELD_MYINVENTORYLISTLASTUPDATED] = lastupdated;
			dr[FIELD_MYINVENTORYLISTNOTES] = notes.Replace("'", "''");
			dr[FIELD_MYINVENTORYLISTSORT] = sort;
			// Only Rows.Add is guarded: an exception it raises, such as a constraint violation,
			// yields false, while an error in the field assignments above reaches the caller.
			try
			{
				currentDataTable.Rows.Add(dr);
				result = true;
			}
			catch (Exception ex)
			{
				string msg = ex.Message;
				string st = ex.StackTrace;

				result = false; 
			}

			return result;
		}

		public bool Change(DataTable dataTable, int id, string name, int moduleID, string imagefilename, string embeddedimage, DateTime lastupdated, string notes, string sort)
		{
			bool result = false;

			currentDataTable = dataTable;
			result = Change(id, name, moduleID, imagefilename, embeddedimage, lastupdated, notes, sort);

			return result;
		}

		/// <summary>
		/// Updates the row with the given id, or creates it when Find(id) returns none. Find may
		/// load the table for that id as a side effect.
		/// </summary>
		public bool Change(int id, string name, int moduleID, string imagefilename, string embeddedimage, DateTime lastupdated, string notes, string sort)
		{
			easyQuiltPatternsSystemUserDAO_Handler uHandler = new easyQuiltPatternsSystemUserDAO_Handler();
			DataRow dr;
			bool result = false;

			dr = Find(id);
			if (dr == null)
			{
				result = Add(name, moduleID, imagefilename, embeddedimage, lastupdated, notes, sort);
				// The new row is the last row added to the table, and it is given the id asked for.
				if (result)
				{
					dr = currentDataTable.Rows[currentDataTable.Rows.Count - 1];
					result = uHandler.SetField(currentDataTable, dr, FIELD_MYINVENTORYLISTID, id);
				}
			}
			else
			{
				// Each SetField runs only while the earlier ones succeeded. On the first failure
				// the remaining fields keep their old values, and the fields already set stay
				// changed.
				result = uHandler.SetField(currentDataTable, dr, FIELD_MYINVENTORYLISTNAME, name.Replace("'", "''"));
				if (result)
				{
					result = uHandler.SetField(currentDataTable, dr, FIELD_MYINVENTORYLISTMODULEID, moduleID);
				}
				if (result)
				{
					result = uHandler.SetField(currentDataTable, dr, FIELD_MYINVENTORYLISTIMAGEFILENAME, imagefilename.Replace("'", "''"));
				}
				if (result)
				{
					result = uHandler.SetField(currentDataTable, dr, FIELD_MYINVENTORYLISTEMBEDDEDIMAGE, embeddedimage);
				}
				if (result)
				{
					result = uHandler.SetField(currentDataTable, dr, FIELD_MYINVENTORYLISTLASTUPDATED, lastupdated);
				}
				if (result)
				{
					result = uHandler.SetField(currentDataTable, dr, FIELD_MYINVENTORYLISTNOTES, notes.Replace("'", "''"));
				}
				if (result)
				{
					result = uHandler.SetField(currentDataTable, dr, FIELD_MYINVENTORYLISTSORT, sort);
				}
			}
			uHandler = null;

			return result;
		}

		public bool Remove(DataTable dataTable, int id)
		{
			bool result = false;

			currentDataTable = dataTable;
			result = Remove(id);

			return result;
		}

        public bool Remove(DataTable dataTable, DataTable childDataTable, int id)
        {
            bool result = false;

            currentDataTable = dataTable;
            this.childDataTable = childDataTable;
            result = Remove(id);

            return result;
        }
		
		/// <summary>
		/// Soft delete: it sets the deleted flag instead of removing the row, then removes the
		/// patterns filed in this list. The result is false when setting the flag or the pattern
		/// removal fails.
		/// </summary>
		public bool Remove(int id)
		{
			bool result = false;

			// A missing row yields false without touching the child table. Find(id) may load the
			// table first.
			DataRow dr = Find(id);
			if (dr != null)
			{
				easyQuiltPatternsSystemUserDAO_Handler uHandler = new easyQuiltPatternsSystemUserDAO_Handler();
				// Reads the id back through its string form, so this works whether the column is
				// typed as a number or as text.
				int myinventorylistid = Convert.ToInt32(dr[FIELD_MYINVENTORYLISTID].ToString());
				result = uHandler.SetField(currentDataTable, dr, FIELD_MYINVENTORYLISTISDELETED, true);
                // The pattern removal sits on the left of &&, so it runs even when setting the
                // flag failed. The result is true only when both steps succeed.
                result = removeMyInventoryListQuiltPatterns(myinventorylistid) && result;

                uHandler = null;
			}

			return result;
		}

		public bool Remove(DataTable dataTable, string name)
		{
			bool result = false;

			currentDataTable = dataTable;
			result = Remove(name);

			return result;
		}

		/// <summary>
		/// Does the same soft delete as Remove(int), but the row is found by name, which may load
		/// the whole table.
		/// </summary>
		public bool Remove(string name)
		{
			bool result = false;
			int myinventorylistid = -1;

			DataRow dr = Find(name);
			if (dr != null)
			{
				easyQuiltPatternsSystemUserDAO_Handler uHandler = new easyQuiltPatternsSystemUserDAO_Handler();
				result = uHandler.SetField(currentDataTable, dr, FIELD_MYINVENTORYLISTISDELETED, true);

                // The id is read after the flag is set, and the same string conversion as in
                // Remove(int) is used.
                myinventorylistid = Convert.ToInt32(dr[FIELD_MYINVENTORYLISTID].ToString());
                result = removeMyInventoryListQuiltPatterns(myinventorylistid) && result;

				uHandler = null;
			}

			return result;
		}

		/// <summary>
		/// Delegates to MyInventoryQuiltPatterns.RemoveByMyInventoryList with childDataTable, which
		/// is null unless the three-argument Remove or a caller has set it.
		/// </summary>
		private bool removeMyInventoryListQuiltPatterns(int myInventoryListid)
		{
			MyInventoryQuiltPatterns quiltPatternsHandler = new MyInventoryQuiltPatterns();
            bool wasRemoved = quiltPatternsHandler.RemoveByMyInventoryList(childDataTable, myInventoryListid);
			quiltPatternsHandler = null;

            return wasRemoved;
		}

		/// <summary>
		/// The first call on an instance seeds nextID from the highest id in currentDataTable. Each
		/// call then passes the value to UserMyInventoryLists.GetNextID and caches what comes back,
		/// so later calls build on the last issued value rather than reading the table again,
		/// unless that value is zero.
		/// </summary>
		public int GetNextID()
		{
			if (nextID == 0)
			{
				easyQuiltPatternsSystemUserDAO_Handler handler;

				handler = new easyQuiltPatternsSystemUserDAO_Handler();
				nextID = handler.GetCurrentHighestID(currentDataTable, FIELD_MYINVENTORYLISTID);
				handler = null;
			}

			UserMyInventoryLists generator = new UserMyInventoryLists();
			nextID = generator.GetNextID(nextID);
			generator = null;

			return nextID;
		}
	}
	#endregion
}
