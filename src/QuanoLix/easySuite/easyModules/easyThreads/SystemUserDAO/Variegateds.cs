/*
 * Data access for variegated thread colour rows held in an ADO.NET DataTable. Stored procedures
 * are run through easyThreadsSystemUserDAO_Handler, the result passes through UserVariegateds, and
 * the table is kept in currentDataTable. The Find, Add, Change and Remove methods all work on that
 * table and load it on demand when it is null or has neither columns nor rows; overloads taking a
 * DataTable put that table in its place first. Remove sets the deleted flag instead of dropping
 * the row, and nothing reaches storage until Save hands the table to UserVariegateds.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
	public class Variegateds
	{
		/// <summary>
		/// Table that every parameterless overload acts on; each Load result and each DataTable
		/// passed to an overload replaces it.
		/// </summary>
		public DataTable currentDataTable;
		public readonly string TABLE_NAME = "VARIEGATED";
		public readonly string PLURAL_TABLE_NAME = "VARIEGATEDS";
		public readonly string THREAD_TABLE_NAME = "THREAD";
		public readonly string COLORFAMILY_TABLE_NAME = "CATEGORYITEM";

		public readonly string FIELD_COLORID = "COLORID";
		public readonly string FIELD_COLORTHREADID = "COLORTHREADID";
		public readonly string FIELD_THREADNAME = "THREADNAME";
		public readonly string FIELD_COLORCOLORFAMILYID = "COLORFAMILYID";
		public readonly string FIELD_COLORFAMILYNAME = "COLORFAMILYNAME";
		public readonly string FIELD_COLORRED = "COLORRED";
		public readonly string FIELD_COLORGREEN = "COLORGREEN";
		public readonly string FIELD_COLORBLUE = "COLORBLUE";
		public readonly string FIELD_COLORSWATCH = "COLORSWATCH";
		public readonly string FIELD_COLORISDELETED = "COLORISDELETED";
		public readonly string FIELD_THREADID = "THREADID";
		public readonly string FIELD_CATEGORYITEMID = "CATEGORYITEMID";
		public readonly string FIELD_CATEGORYITEMNAME = "CATEGORYITEMNAME";
		
		public readonly int COLORID_INDEX = 0;
		public readonly int COLORTHREADID_INDEX = 1;
		public readonly int COLORCOLORFAMILYID_INDEX = 2;
		public readonly int COLORRED_INDEX = 3;
		public readonly int COLORGREEN_INDEX = 4;
		public readonly int COLORBLUE_INDEX = 5;
		public readonly int COLORSWATCH_INDEX = 6;
		public readonly int COLORISDELETED_INDEX = 7;

		public readonly string COLORID_PARAMETERNAME = "@ColorID";
		public readonly string COLORTHREADID_PARAMETERNAME = "@ColorThreadID";
		public readonly string COLORCOLORFAMILYID_PARAMETERNAME = "@ColorFamilyID";
		public readonly string COLORRED_PARAMETERNAME = "@ColorRed";
		public readonly string COLORGREEN_PARAMETERNAME = "@ColorGreen";
		public readonly string COLORBLUE_PARAMETERNAME = "@ColorBlue";
		public readonly string COLORSWATCH_PARAMETERNAME = "@ColorSwatch";
		public readonly string COLORISDELETED_PARAMETERNAME = "@ColorIsDeleted";
		
		public readonly string SP_SELECT_ALL = "VARIEGATED_SELECT_ALL";
		public readonly string SP_SELECT_BYIDANDTHREAD = "VARIEGATED_SELECT_BYIDANDTHREAD";
		public readonly string SP_SELECT_BYTHREAD = "VARIEGATED_SELECT_BYTHREAD";

		/// <summary>
		/// Last ID handed out by GetNextID; 0 means it has not yet been seeded from the table.
		/// </summary>
		private int nextID = 0;

		public Variegateds()
		{
		}

		/// <summary>
		/// Runs SP_SELECT_ALL with no parameters and makes the post-processed result the current
		/// table.
		/// </summary>
		public DataTable Load()
		{
			easyThreadsSystemUserDAO_Handler edh = new easyThreadsSystemUserDAO_Handler();
			DataTable retval = edh.GetSystemDataTable(this.SP_SELECT_ALL, null, TABLE_NAME);

			// On a null result, currentDataTable keeps its previous value and null is returned.
			if (retval != null)
			{
                UserVariegateds userVariegateds = new UserVariegateds();
                retval = userVariegateds.Load(retval);

				// The name is set after post-processing, so the returned table always carries
				// TABLE_NAME.
				retval.TableName = this.TABLE_NAME;
				this.currentDataTable = retval;
				// AcceptChanges marks the loaded rows Unchanged, so only edits made after loading
				// show as Added or Modified.
				this.currentDataTable.AcceptChanges();

				userVariegateds = null;
			}
			edh = null;

			return retval;
		}

		/// <summary>
		/// Takes threadid first, but the parameter array lists the colour ID first, then the thread
		/// ID.
		/// </summary>
		public DataTable Load(int threadid, int id)
		{
			easyThreadsSystemUserDAO_Handler edh = new easyThreadsSystemUserDAO_Handler();
			OleDbParameter[] p = { new OleDbParameter(this.COLORID_PARAMETERNAME, id),
								   new OleDbParameter(this.COLORTHREADID_PARAMETERNAME, threadid)};
			DataTable retval = edh.GetSystemDataTable(this.SP_SELECT_BYIDANDTHREAD, p, TABLE_NAME);

			if (retval != null)
			{
                UserVariegateds userVariegateds = new UserVariegateds();
                retval = userVariegateds.Load(retval, threadid, id);

				retval.TableName = this.TABLE_NAME;
				this.currentDataTable = retval;
				this.currentDataTable.AcceptChanges();

				userVariegateds = null;
			}
			edh = null;

			return retval;
		}

		/// <summary>
		/// Same flow as Load, limited to one thread through the ColorThreadID parameter.
		/// </summary>
		public DataTable LoadByThread(int threadid)
		{
			easyThreadsSystemUserDAO_Handler edh = new easyThreadsSystemUserDAO_Handler();
			OleDbParameter[] p = { new OleDbParameter(this.COLORTHREADID_PARAMETERNAME, threadid) };
			DataTable retval = edh.GetSystemDataTable(this.SP_SELECT_BYTHREAD, p, TABLE_NAME);

			if (retval != null)
			{
                UserVariegateds userVariegateds = new UserVariegateds();
                retval = userVariegateds.LoadByThread(retval, threadid);

				retval.TableName = this.TABLE_NAME;
				this.currentDataTable = retval;
				this.currentDataTable.AcceptChanges();

				userVariegateds = null;
			}
			edh = null;

			return retval;
		}

		/// <summary>
		/// Passes currentDataTable as it stands, which is null if nothing has been loaded or
		/// assigned.
		/// </summary>
		public bool Save()
		{
			bool retval = false;
            UserVariegateds userVariegateds = new UserVariegateds();
			retval = userVariegateds.Save(this.currentDataTable);

			return retval;
		}
		public bool Save(DataTable dataTable)
		{
			bool retval = false;
			this.currentDataTable = dataTable;
			retval = this.Save();

			return retval;
		}

		public DataRow Find(DataTable dataTable, int threadid, int id)
		{
			this.currentDataTable = dataTable;
			DataRow retval = Find(threadid, id);

			return retval;
		}
		public DataRow Find(int threadid, int id)
		{
			DataRow retval = null;

			// A table with columns but zero rows is not reloaded. When reloading, only the
			// requested row is fetched, which replaces any wider table held before.
			if (this.currentDataTable == null || (this.currentDataTable.Columns.Count == 0 && this.currentDataTable.Rows.Count == 0))
			{
				this.currentDataTable = Load(threadid, id);
			}
			// If either key column is missing, the method returns null rather than throwing.
			if (this.currentDataTable.Columns.Contains(this.FIELD_COLORTHREADID) && this.currentDataTable.Columns.Contains(this.FIELD_COLORID)) 
			{
				// For threadid 5 and id 12 the filter reads "Convert(COLORTHREADID,
				// 'System.Int32') = 5 and Convert(COLORID, 'System.Int32') = 12"; Convert lets the
				// match work whatever type the columns hold, and only the first match is returned.
				DataRow[] found = this.currentDataTable.Select("Convert(" + this.FIELD_COLORTHREADID + ", 'System.Int32') = " + threadid + " and Convert(" + this.FIELD_COLORID + ", 'System.Int32') = " + id.ToString());
				if (found.Length > 0)
				{
					retval = found[0];
				}
			}

			return retval;
		}

		public DataRow[] Find(DataTable dataTable, bool isDeleted)
		{
			this.currentDataTable = dataTable;
			DataRow[] retval = Find(isDeleted);

			return retval;
		}
		public DataRow[] Find(bool isDeleted)
		{
			DataRow[] retval = null;

			if (this.currentDataTable == null || (this.currentDataTable.Columns.Count == 0 && this.currentDataTable.Rows.Count == 0))
			{
				// Unlike the keyed Find, this loads every row.
				this.currentDataTable = Load();
			}
			string criteria = "";
			// Without the flag column the result is null, not an empty array.
			if (this.currentDataTable.Columns.Contains(this.FIELD_COLORISDELETED)) 
			{
				// The bool formats as True or False, giving for example "Convert(COLORISDELETED,
				// 'System.Boolean') = False".
				criteria = "Convert(" + this.FIELD_COLORISDELETED + ", 'System.Boolean') = " + isDeleted;
				retval = this.currentDataTable.Select(criteria);
			}

			return retval;
		}

		public DataRow[] FindByThread(DataTable dataTable, int threadid)
		{
			this.currentDataTable = dataTable;
			DataRow[] retval = FindByThread(threadid);

			return retval;
		}
		public DataRow[] FindByThread(int threadid)
		{
			DataRow[] retval = null;

			if (this.currentDataTable == null || (this.currentDataTable.Columns.Count == 0 && this.currentDataTable.Rows.Count == 0))
			{
				// Reloading fetches only this thread's rows and replaces the current table with
				// them.
				this.currentDataTable = LoadByThread(threadid);
			}
			if (this.currentDataTable.Columns.Contains(this.FIELD_COLORTHREADID)) 
			{
				retval = this.currentDataTable.Select("Convert(" + this.FIELD_COLORTHREADID + ", 'System.Int32') = " + threadid);
			}

			return retval;
		}

		public bool Add(DataTable dataTable, int threadid, int colorfamilyid, int colorred, int colorgreen, int colorblue, string colorswatch)
		{
			bool retval = false;

			this.currentDataTable = dataTable;
			retval = Add(threadid, colorfamilyid, colorred, colorgreen, colorblue, colorswatch);

			return retval;
		}
		/// <summary>
		/// The new row exists only in the table until Save is called. COLORISDELETED is not set, so
		/// it takes the column default.
		/// </summary>
		public bool Add(int threadid, int colorfamilyid, int colorred, int colorgreen, int colorblue, string colorswatch)
		{
			bool retval = false;

			if (this.currentDataTable == null || (this.currentDataTable.Columns.Count == 0 && this.currentDataTable.Rows.Count == 0))
			{
				this.currentDataTable = Load();
			}
			// These assignments sit outside the try, so an unknown column name or a failing load
			// throws to the caller instead of returning false.
			DataRow newRow = this.currentDataTable.NewRow();
			newRow[this.FIELD_COLORID] = this.GetNextID();
			newRow[this.FIELD_COLORTHREADID] = threadid;
			newRow[this.FIELD_COLORCOLORFAMILYID] = colorfamilyid;
			newRow[this.FIELD_COLORRED] = colorred;
			newRow[this.FIELD_COLORGREEN] = colorgreen;
			newRow[this.FIELD_COLORBLUE] = colorblue;
			newRow[this.FIELD_COLORSWATCH] = colorswatch;

			try
			{
				this.currentDataTable.Rows.Add(newRow);
				retval = true;
			}
			catch(Exception e)
			{
				string strUn = e.Message;
				string st = e.StackTrace;
				retval = false;
			}

			return retval;
		}

		public bool Change(DataTable dataTable, int id, int threadid, int colorfamilyid, int colorred, int colorgreen, int colorblue, string colorswatch)
		{
			bool retval = false;

			this.currentDataTable = dataTable;
			retval = Change(id, threadid, colorfamilyid, colorred, colorgreen, colorblue, colorswatch);

			return retval;
		}
		/// <summary>
		/// The row is located by (threadid, id), so the threadid written back is always the one it
		/// already has; this cannot move a colour to another thread.
		/// </summary>
		public bool Change(int id, int threadid, int colorfamilyid, int colorred, int colorgreen, int colorblue, string colorswatch)
		{
			bool retval = false;
			DataRow dr = Find(threadid, id);

			if(dr != null)
			{
				easyThreadsSystemUserDAO_Handler edh = new easyThreadsSystemUserDAO_Handler();
				retval = edh.SetField(this.currentDataTable, dr, this.FIELD_COLORTHREADID, threadid);
				// Each SetField runs only if the one before it succeeded. On a failure, the fields
				// set so far stay changed in the table.
				if (retval)
				{
					retval = edh.SetField(this.currentDataTable, dr, this.FIELD_COLORCOLORFAMILYID, colorfamilyid);
				}
				if (retval)
				{
					retval = edh.SetField(this.currentDataTable, dr, this.FIELD_COLORRED, colorred);
				}
				if (retval)
				{
					retval = edh.SetField(this.currentDataTable, dr, this.FIELD_COLORGREEN, colorgreen);
				}
				if (retval)
				{
					retval = edh.SetField(this.currentDataTable, dr, this.FIELD_COLORBLUE, colorblue);
				}
				if (retval)
				{
					retval = edh.SetField(this.currentDataTable, dr, this.FIELD_COLORSWATCH, colorswatch);
				}
				edh = null;
			}

			return retval;
		}

		public bool Remove(DataTable dataTable, int threadid, int id)
		{
			bool retval = false;

			this.currentDataTable = dataTable;
			retval = Remove(threadid, id);

			return retval;
		}
		/// <summary>
		/// This is a soft delete: the row stays in the table with COLORISDELETED set to true, so
		/// Find(false) no longer returns it.
		/// </summary>
		public bool Remove(int threadid, int id)
		{
			bool retval = false;
			DataRow dr = Find(threadid, id);

			if(dr != null)
			{
				easyThreadsSystemUserDAO_Handler edh = new easyThreadsSystemUserDAO_Handler();
				retval = edh.SetField(this.currentDataTable, dr, this.FIELD_COLORISDELETED, true);
				edh = null;
			}

			return retval;
		}

		public bool RemoveByThread(DataTable dataTable, int threadid)
		{
			bool retval = false;

			this.currentDataTable = dataTable;
			retval = RemoveByThread(threadid);

			return retval;
		}
		public bool RemoveByThread(int threadid)
		{
			bool retval = false;

			// FindByThread returns null only when the thread column is absent; an empty array
			// skips the loop and leaves the result false.
			DataRow[] dr = FindByThread(threadid);
			if(dr != null)
			{
				easyThreadsSystemUserDAO_Handler edh = new easyThreadsSystemUserDAO_Handler();
				foreach(DataRow drVar in dr)
				{
					// Only the outcome for the last row is kept, so an earlier failure is hidden
					// if the last SetField succeeds.
					retval = edh.SetField(this.currentDataTable, drVar, this.FIELD_COLORISDELETED, true);
				}
				edh = null;
			}

			return retval;
		}

		/// <summary>
		/// The counter is seeded once from the highest COLORID in currentDataTable and then
		/// advanced through UserVariegateds.GetNextID. Because the value is stored, successive Add
		/// calls get successive IDs without rescanning the table. If the highest ID is 0, for
		/// example in an empty table, seeding runs again on each call.
		/// </summary>
		public int GetNextID()
		{
			if (this.nextID == 0)
			{
				easyThreadsSystemUserDAO_Handler edh = new easyThreadsSystemUserDAO_Handler();
				this.nextID = edh.GetCurrentHighestID(this.currentDataTable, this.FIELD_COLORID);
				edh = null;
			}

			UserVariegateds userVariegateds = new UserVariegateds();
			this.nextID = userVariegateds.GetNextID(this.nextID);
			userVariegateds = null;

			return this.nextID;
		}
	}
}
