/*
 * Keeps, per module, the chart windows that were open, as rows of the user database's OPENEDCHART
 * table. Load and LoadByModule read rows into currentDataTable and accept them. Add appends rows
 * to a table the caller passes in, and that table becomes the current one. Save then walks the
 * current table, inserting Added rows and deleting Deleted ones, and accepts the changes. Clear is
 * LoadByModule, then every row marked deleted, then Save. New ids come from GetNextID, which reads
 * the stored maximum once per instance and counts on from there.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.ConfigDAO
{
	/// <summary>
	/// The charts that were open when the module closed (OPENEDCHART in the user database), kept
	/// per module so they can be opened again at the next start.
	/// </summary>
	public class OpenedCharts
	{
		/// <summary>
		/// The table Save writes. Load, LoadByModule, Add and Clear each replace it, so a Save
		/// after Add writes the table that was passed to Add.
		/// </summary>
		public DataTable currentDataTable;

		public readonly string TABLE_NAME = "OPENEDCHART";

		public readonly string FIELD_OPENEDCHARTID = "OPENEDCHARTID";
		public readonly string FIELD_OPENEDCHARTMODULEID = "MODULEID";
		public readonly string FIELD_OPENEDCHARTCHARTTYPEID = "CHARTTYPEID";
		public readonly string FIELD_OPENEDCHARTFILEPATH = "FILEPATH";
		public readonly string FIELD_OPENEDCHARTLOCATION = "LOCATION";
		public readonly string FIELD_OPENEDCHARTSIZE = "SIZE";
		public readonly string FIELD_OPENEDCHARTWINDOWSTATE = "WINDOWSTATE";
		public readonly string FIELD_OPENEDCHARTSESSIONID = "SESSIONID";
		public readonly string FIELD_OPENEDCHARTISDELETED = "ISDELETED";

		public readonly string SP_SELECT_ALL = "OPENEDCHART_SELECT_ALL";
		public readonly string SP_SELECT_BYMODULE = "OPENEDCHART_SELECT_BYMODULE";
		public readonly string SP_SELECT_MAXID = "OPENEDCHART_SELECT_MAXID";
		public readonly string SP_INSERT = "OPENEDCHART_INSERT";
		public readonly string SP_DELETE = "OPENEDCHART_DELETE";

		/// <summary>
		/// Slots in the insert parameter array. OleDb matches parameters by position rather than by
		/// name, so this order is the order the procedure receives them in.
		/// </summary>
		public readonly int OPENEDCHARTID_INDEX = 0;
		public readonly int OPENEDCHARTMODULEID_INDEX = 1;
		public readonly int OPENEDCHARTCHARTTYPEID_INDEX = 2;
		public readonly int OPENEDCHARTFILEPATH_INDEX = 3;
		public readonly int OPENEDCHARTLOCATION_INDEX = 4;
		public readonly int OPENEDCHARTSIZE_INDEX = 5;
		public readonly int OPENEDCHARTWINDOWSTATE_INDEX = 6;
		public readonly int OPENEDCHARTSESSIONID_INDEX = 7;

		public readonly string OPENEDCHARTID_PARAMETERNAME = "@OpenedChartID";
		public readonly string OPENEDCHARTMODULEID_PARAMETERNAME = "@OpenedChartModuleID";
		public readonly string OPENEDCHARTCHARTTYPEID_PARAMETERNAME = "@OpenedChartChartTypeID";
		public readonly string OPENEDCHARTFILEPATH_PARAMETERNAME = "@OpenedChartFilePath";
		public readonly string OPENEDCHARTLOCATION_PARAMETERNAME = "@OpenedChartLocation";
		public readonly string OPENEDCHARTSIZE_PARAMETERNAME = "@OpenedChartSize";
		public readonly string OPENEDCHARTWINDOWSTATE_PARAMETERNAME = "@OpenedChartWindowState";
		public readonly string OPENEDCHARTSESSIONID_PARAMETERNAME = "@OpenedChartSessionID";

		/// <summary>
		/// The last id handed out; 0 until the first new row asks for one.
		/// </summary>
		private int nextID = 0;

		public OpenedCharts()
		{
		}

		/// <summary>
		/// Loads every opened chart of every module.
		/// </summary>
		public DataTable Load()
		{
			easyEmbFileConfigDAO_Handler dbHandler = new easyEmbFileConfigDAO_Handler();

			DataTable dataTable = dbHandler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
			if (dataTable != null)
			{
				dataTable.TableName = TABLE_NAME;
				currentDataTable = dataTable;
				// Marks the loaded rows Unchanged, so Save skips them until they are deleted.
				currentDataTable.AcceptChanges();
			}

			dbHandler = null;
			return dataTable;
		}

		/// <summary>
		/// Loads the opened charts of one module.
		/// </summary>
		public DataTable LoadByModule(int moduleid)
		{
			easyEmbFileConfigDAO_Handler dbHandler = new easyEmbFileConfigDAO_Handler();

			OleDbParameter[] queryParameters = new OleDbParameter[1];
			// The module id is the only parameter, so it goes in slot 0.
			queryParameters[0] = new OleDbParameter(OPENEDCHARTMODULEID_PARAMETERNAME, moduleid);

			DataTable dataTable = dbHandler.GetUserDataTable(SP_SELECT_BYMODULE, queryParameters, TABLE_NAME);
			if (dataTable != null)
			{
				dataTable.TableName = TABLE_NAME;
				currentDataTable = dataTable;
				currentDataTable.AcceptChanges();
			}

			dbHandler = null;
			return dataTable;
		}

		/// <summary>
		/// Adds an opened chart to the given table; Save writes it.
		/// </summary>
		public bool Add(DataTable dataTable, int moduleid, int charttypeid, string filepath, string location, string size, string windowstate, int sessionid)
		{
			bool isSuccess = false;

			currentDataTable = dataTable;
			if (currentDataTable != null)
			{
				DataRow dataRow = currentDataTable.NewRow();
				// The id is assigned here rather than in Save, so the row already holds its final
				// id before it is inserted.
				dataRow[FIELD_OPENEDCHARTID] = GetNextID();
				dataRow[FIELD_OPENEDCHARTMODULEID] = moduleid;
				dataRow[FIELD_OPENEDCHARTCHARTTYPEID] = charttypeid;
				dataRow[FIELD_OPENEDCHARTFILEPATH] = filepath;
				dataRow[FIELD_OPENEDCHARTLOCATION] = location;
				dataRow[FIELD_OPENEDCHARTSIZE] = size;
				dataRow[FIELD_OPENEDCHARTWINDOWSTATE] = windowstate;
				dataRow[FIELD_OPENEDCHARTSESSIONID] = sessionid;
				// ISDELETED is set in the table only; Save does not pass it to the insert.
				dataRow[FIELD_OPENEDCHARTISDELETED] = false;
				currentDataTable.Rows.Add(dataRow);
				isSuccess = true;
			}

			return isSuccess;
		}

		/// <summary>
		/// Removes every opened chart of the module from the user database.
		/// </summary>
		public bool Clear(int moduleid)
		{
			DataTable dataTable = LoadByModule(moduleid);
			if (dataTable != null)
			{
				foreach (DataRow dataRow in dataTable.Rows)
				{
					// Deleting a row that was just loaded and accepted only marks it Deleted and
					// leaves it in the collection, so this loop is not disturbed. Save sends the
					// delete and AcceptChanges then removes it.
					dataRow.Delete();
				}
			}

			return Save();
		}

		/// <summary>
		/// Writes the current table's changes: new rows are inserted, deleted ones removed.
		/// </summary>
		public bool Save()
		{
			// Starts true, so a null table, or one with no added or deleted rows, reports success.
			bool isSuccess = true;

			if (currentDataTable != null)
			{
				easyEmbFileConfigDAO_Handler dbHandler = new easyEmbFileConfigDAO_Handler();
				string connectionString = dbHandler.UserConnectionString;

				foreach (DataRow dataRow in currentDataTable.Rows)
				{
					if (dataRow.RowState == DataRowState.Added)
					{
						OleDbParameter[] queryParameters = new OleDbParameter[8];
						queryParameters[OPENEDCHARTID_INDEX] = new OleDbParameter(OPENEDCHARTID_PARAMETERNAME, dataRow[FIELD_OPENEDCHARTID]);
						queryParameters[OPENEDCHARTMODULEID_INDEX] = new OleDbParameter(OPENEDCHARTMODULEID_PARAMETERNAME, dataRow[FIELD_OPENEDCHARTMODULEID]);
						queryParameters[OPENEDCHARTCHARTTYPEID_INDEX] = new OleDbParameter(OPENEDCHARTCHARTTYPEID_PARAMETERNAME, dataRow[FIELD_OPENEDCHARTCHARTTYPEID]);
						queryParameters[OPENEDCHARTFILEPATH_INDEX] = new OleDbParameter(OPENEDCHARTFILEPATH_PARAMETERNAME, dataRow[FIELD_OPENEDCHARTFILEPATH]);
						queryParameters[OPENEDCHARTLOCATION_INDEX] = new OleDbParameter(OPENEDCHARTLOCATION_PARAMETERNAME, dataRow[FIELD_OPENEDCHARTLOCATION]);
						queryParameters[OPENEDCHARTSIZE_INDEX] = new OleDbParameter(OPENEDCHARTSIZE_PARAMETERNAME, dataRow[FIELD_OPENEDCHARTSIZE]);
						queryParameters[OPENEDCHARTWINDOWSTATE_INDEX] = new OleDbParameter(OPENEDCHARTWINDOWSTATE_PARAMETERNAME, dataRow[FIELD_OPENEDCHARTWINDOWSTATE]);
						queryParameters[OPENEDCHARTSESSIONID_INDEX] = new OleDbParameter(OPENEDCHARTSESSIONID_PARAMETERNAME, dataRow[FIELD_OPENEDCHARTSESSIONID]);
						// The call comes before the &&, so every row is still sent after an
						// earlier failure; any one failure makes the whole result false.
						isSuccess = dbHandler.ExecuteSproc(SP_INSERT, queryParameters, connectionString) && isSuccess;
					}
					else if (dataRow.RowState == DataRowState.Deleted)
					{
						OleDbParameter[] queryParameters = new OleDbParameter[1];
						// A Deleted row's current values cannot be read, so the id comes from its
						// Original version.
						queryParameters[OPENEDCHARTID_INDEX] = new OleDbParameter(OPENEDCHARTID_PARAMETERNAME, dataRow[FIELD_OPENEDCHARTID, DataRowVersion.Original]);
						isSuccess = dbHandler.ExecuteSproc(SP_DELETE, queryParameters, connectionString) && isSuccess;
					}
				}

				// This runs whatever the results were. Added rows become Unchanged and deleted
				// ones leave the table, so a later Save does not send them again. Rows in other
				// states were not written above and are accepted as well.
				currentDataTable.AcceptChanges();
				dbHandler = null;
			}

			return isSuccess;
		}

		/// <summary>
		/// The next free id: one past the highest stored, then counting on from the last one given.
		/// </summary>
		private int GetNextID()
		{
			// A value of 0 means no id has been handed out yet, so the stored maximum is queried
			// only on the first call for this instance.
			if (nextID == 0)
			{
				easyEmbFileConfigDAO_Handler dbHandler = new easyEmbFileConfigDAO_Handler();
				DataTable dataTable = dbHandler.GetUserDataTable(SP_SELECT_MAXID, null, TABLE_NAME);
				// An empty table gives no row or a DBNull maximum, which leaves nextID at 0, so
				// the first id is 1.
				if (dataTable != null && dataTable.Rows.Count > 0 && !DBNull.Value.Equals(dataTable.Rows[0]["MAXID"]))
				{
					nextID = Convert.ToInt32(dataTable.Rows[0]["MAXID"]);
				}
				dbHandler = null;
			}

			// Example: a stored MAXID of 41 gives 42 on the first call and 43 on the next, with no
			// further query.
			nextID = nextID + 1;
			return nextID;
		}
	}
}
