/*
 * Reads and writes opened-chart records in the OPENEDCHART table through stored procedures run by
 * easyModulesConfigDAO_Handler on the user connection. The Load overloads fetch rows by id, file
 * path, module or chart type, and they keep any non-null result in currentDataTable, which the
 * Find and Exists overloads by id or path then search. Save walks a caller's in-memory table and
 * hands each row whose RowState is not Unchanged to SaveData. SaveData picks insert, update or
 * delete from the row state and the ISDELETED flag. Update compares the caller's row with the row
 * read from the database and falls back to insert when the id is not found. GetNextID keeps its
 * last result in nextID between calls.
 */
using System;
using System.Data;
using System.Data.OleDb;


using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.zalteRex.ConfigDAO
{
	public class UserOpenedCharts
	{
		/// <summary>
		/// Holds the last table returned by Load(id), Load(filepath), LoadByModule or
		/// LoadByChartType, and stays null until one of them gets a non-null result. Find(int) and
		/// Find(string), and through them both Exists overloads and Update, take the row they
		/// return only from this table.
		/// </summary>
		public DataTable currentDataTable = null;
		//TABLE NAME
		public readonly string TABLE_NAME = "OPENEDCHART";
		public readonly string PLURAL_TABLE_NAME = "OPENEDCHARTS";

		// COLUMN NAMES
		/// <summary>
		/// FIELD_OPENEDCHARTID is the ID field for the table
		/// </summary>
		public readonly string FIELD_OPENEDCHARTID = "OPENEDCHARTID";
		/// <summary>
		/// These are the column names in the rows handled here. IsChanged reads all of them plus
		/// CHANGECODE, so any row passed to it must carry every one of them.
		/// </summary>
		public readonly string FIELD_OPENEDCHARTMODULEID = "MODULEID";
		public readonly string FIELD_OPENEDCHARTCHARTTYPEID = "CHARTTYPEID";
		public readonly string FIELD_OPENEDCHARTFILEPATH = "FILEPATH";
		public readonly string FIELD_OPENEDCHARTLOCATION = "LOCATION";
		public readonly string FIELD_OPENEDCHARTSIZE = "SIZE";
		public readonly string FIELD_OPENEDCHARTWINDOWSTATE = "WINDOWSTATE";
		public readonly string FIELD_OPENEDCHARTSESSIONID = "SESSIONID";
		public readonly string FIELD_OPENEDCHARTISDELETED = "ISDELETED"; //0 = active, 1 = inactive
		public readonly string FIELD_CHANGECODE = "CHANGECODE";

		/// <summary>
		/// These are the stored procedure names. Every read goes through GetUserDataTable and every
		/// write through ExecuteSproc with UserConnectionString. SP_SELECT_BYFILEPATH serves
		/// Load(filepath), Save(filepath) and Find(filepath).
		/// </summary>
		public readonly string SP_SELECT = "OPENEDCHART_SELECT";
		public readonly string SP_SELECT_ALL = "OPENEDCHART_SELECT_ALL";
		public readonly string SP_SELECT_BYFILEPATH = "OPENEDCHART_SELECT_BYNAME";
		public readonly string SP_SELECT_BYMODULE = "OPENEDCHART_SELECT_BYMODULE";
		public readonly string SP_SELECT_BYCHARTTYPE = "OPENEDCHART_SELECT_BYCHARTTYPE";
		public readonly string SP_SELECT_MAXID = "OPENEDCHART_SELECT_MAXID";
		public readonly string SP_INSERT = "OPENEDCHART_INSERT";
		public readonly string SP_UPDATE = "OPENEDCHART_UPDATE";
		public readonly string SP_DELETE = "OPENEDCHART_DELETE"; //user deleted

		//Parameter indexes
		public readonly int OPENEDCHARTID_INDEX = 0;
		/// <summary>
		/// These are the slots in the parameter arrays. Create and Update size their arrays as
		/// OPENEDCHARTISDELETED_INDEX + 1, giving nine entries in this order. The single-parameter
		/// lookups build a one-slot array and fill slot 0 through OPENEDCHARTID_INDEX, whichever
		/// parameter it is.
		/// </summary>
		public readonly int OPENEDCHARTMODULEID_INDEX = 1;
		public readonly int OPENEDCHARTCHARTTYPEID_INDEX = 2;
		public readonly int OPENEDCHARTFILEPATH_INDEX = 3;
		public readonly int OPENEDCHARTLOCATION_INDEX = 4;
		public readonly int OPENEDCHARTSIZE_INDEX = 5;
		public readonly int OPENEDCHARTWINDOWSTATE_INDEX = 6;
		public readonly int OPENEDCHARTSESSIONID_INDEX = 7;
		public readonly int OPENEDCHARTISDELETED_INDEX = 8;

		//Parameter names
		public readonly string OPENEDCHARTID_PARAMETERNAME = "@OpenedChartID";
		/// <summary>
		/// Each name pairs with the array slot of the same column above when the parameters are
		/// built.
		/// </summary>
		public readonly string OPENEDCHARTMODULEID_PARAMETERNAME = "@OpenedChartModuleID";
		public readonly string OPENEDCHARTCHARTTYPEID_PARAMETERNAME = "@OpenedChartChartTypeID";
		public readonly string OPENEDCHARTFILEPATH_PARAMETERNAME = "@OpenedChartFilePath";
		public readonly string OPENEDCHARTLOCATION_PARAMETERNAME = "@OpenedChartLocation";
		public readonly string OPENEDCHARTSIZE_PARAMETERNAME = "@OpenedChartSize";
		public readonly string OPENEDCHARTWINDOWSTATE_PARAMETERNAME = "@OpenedChartWindowState";
		public readonly string OPENEDCHARTSESSIONID_PARAMETERNAME = "@OpenedChartSessionID";
		public readonly string OPENEDCHARTISDELETED_PARAMETERNAME = "@OpenedChartIsDeleted";


		//get next ID in sequence (do not use identity field)
		private int nextID = 0;

		public UserOpenedCharts()
		{
		}

		public DataTable Load(DataTable systemDataTable)
		{
			//get data table with all opened charts
			QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler handler = new QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler();
			DataTable userOpenedCharts = handler.GetUserDataTable(SP_SELECT_ALL, null, this.TABLE_NAME);
			handler = null;

			userOpenedCharts = null;

			return systemDataTable;
		}

		/// <summary>
		/// Reads the rows for one id with SP_SELECT. A non-null result is renamed to TABLE_NAME,
		/// stored as currentDataTable and returned; a null result leaves currentDataTable as it
		/// was.
		/// </summary>
		public DataTable Load(DataTable systemDataTable, int id)
		{
			QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler handler = new QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler();
			OleDbParameter[] parameters = new OleDbParameter[1];
			OleDbParameter parameter = new OleDbParameter(this.OPENEDCHARTID_PARAMETERNAME, id);
			parameters[this.OPENEDCHARTID_INDEX] = parameter;

			DataTable userOpenedChart = handler.GetUserDataTable(this.SP_SELECT, parameters, this.TABLE_NAME);
			handler = null;

			if(userOpenedChart != null)
			{
				userOpenedChart.TableName = this.TABLE_NAME;
				this.currentDataTable = userOpenedChart;  //overwrite any previous system 'copy' that exists...
				// Accepting marks every loaded row Unchanged, so if this table is later passed to
				// Save, none of its rows are sent until they are edited.
				this.currentDataTable.AcceptChanges();
			}

			return userOpenedChart;
		}

		/// <summary>
		/// Follows the same flow as Load by id, but the path goes through FormatStringForSave
		/// before it reaches SP_SELECT_BYFILEPATH, so the database match uses the formatted text.
		/// </summary>
		public DataTable Load(DataTable systemDataTable, string filepath)
		{
			QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler handler = new QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler();
			easySuite.Controllers.CommonFunctions.CommonFormatFunctions formatter = new easySuite.Controllers.CommonFunctions.CommonFormatFunctions();

			OleDbParameter[] parameters = new OleDbParameter[1];
			OleDbParameter parameter = new OleDbParameter(this.OPENEDCHARTFILEPATH_PARAMETERNAME, formatter.FormatStringForSave(filepath));
			parameters[this.OPENEDCHARTID_INDEX] = parameter;

			DataTable userOpenedChart = handler.GetUserDataTable(this.SP_SELECT_BYFILEPATH, parameters, this.TABLE_NAME);

			if(userOpenedChart != null)
			{
				userOpenedChart.TableName = this.TABLE_NAME;
				this.currentDataTable = userOpenedChart;  //overwrite any previous system 'copy' that exists...
				this.currentDataTable.AcceptChanges();
			}

			handler = null;
			formatter = null;

			return userOpenedChart;
		}

		/// <summary>
		/// Loads by module id with SP_SELECT_BYMODULE, with the one parameter in slot 0. A non-null
		/// result replaces currentDataTable and a null one leaves it alone.
		/// </summary>
		public DataTable LoadByModule(DataTable systemDataTable, int moduleid)
		{
			QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler handler = new QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler();
			OleDbParameter[] parameters = new OleDbParameter[1];
			OleDbParameter parameter = new OleDbParameter(this.OPENEDCHARTMODULEID_PARAMETERNAME, moduleid);
			parameters[this.OPENEDCHARTID_INDEX] = parameter;

			DataTable userOpenedChart = handler.GetUserDataTable(this.SP_SELECT_BYMODULE, parameters, this.TABLE_NAME);

			if(userOpenedChart != null)
			{
				userOpenedChart.TableName = this.TABLE_NAME;
				this.currentDataTable = userOpenedChart;  //overwrite any previous system 'copy' that exists...
				this.currentDataTable.AcceptChanges();
			}

			handler = null;

			return userOpenedChart;
		}

		/// <summary>
		/// Loads by chart type with SP_SELECT_BYCHARTTYPE and caches a non-null result the same way
		/// as the other loads.
		/// </summary>
		public DataTable LoadByChartType(DataTable systemDataTable, int charttypeid)
		{
			QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler handler = new QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler();
			OleDbParameter[] parameters = new OleDbParameter[1];
			OleDbParameter parameter = new OleDbParameter(this.OPENEDCHARTCHARTTYPEID_PARAMETERNAME, charttypeid);
			parameters[this.OPENEDCHARTID_INDEX] = parameter;

			DataTable userOpenedChart = handler.GetUserDataTable(this.SP_SELECT_BYCHARTTYPE, parameters, this.TABLE_NAME);

			if(userOpenedChart != null)
			{
				userOpenedChart.TableName = this.TABLE_NAME;
				this.currentDataTable = userOpenedChart;  //overwrite any previous system 'copy' that exists...
				this.currentDataTable.AcceptChanges();
			}
			handler = null;

			return userOpenedChart;
		}


		/// <summary>
		/// Pushes every changed row of systemDataTable to the database, passing the rows read by
		/// SP_SELECT_ALL along to SaveData so Update can compare against them. Only the table of
		/// database rows is accepted at the end. The caller's rows keep their states, so a second
		/// call sends them again unless the caller accepts its own table. A null systemDataTable
		/// sends nothing, and the method returns true whenever it finishes.
		/// </summary>
		public bool Save(DataTable systemDataTable)
		{
			QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler handler = new QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler();

			//get all saved rows in db
			DataTable userDataTable = handler.GetUserDataTable(this.SP_SELECT_ALL, null, this.TABLE_NAME);

			if(systemDataTable != null)
			{
				// Deleted rows stay in Rows until AcceptChanges, so rows the caller removed are
				// still visited here and routed to Delete.
				foreach (DataRow row in systemDataTable.Rows)
				{
					//only if the system data row has changed
					if(row.RowState != DataRowState.Unchanged)
					{
						userDataTable = this.SaveData(userDataTable, row);       //merges 'local' copy
						//pass individual rows for updates
					}
				}

				userDataTable.AcceptChanges();
			}

			handler = null;
			userDataTable = null;

			return true;
		}

		/// <summary>
		/// Saves only the first row of systemDataTable whose FILEPATH matches filepath. Nothing is
		/// sent when the table is null, lacks the FILEPATH column or has no match. The method
		/// returns the rows read by SP_SELECT_BYFILEPATH.
		/// </summary>
		public DataTable Save(DataTable systemDataTable, string filepath)
		{
			QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler handler = new QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler();
			easySuite.Controllers.CommonFunctions.CommonFormatFunctions formatter = new easySuite.Controllers.CommonFunctions.CommonFormatFunctions();

			OleDbParameter[] parameters = new OleDbParameter[1];
			OleDbParameter parameter = new OleDbParameter(this.OPENEDCHARTFILEPATH_PARAMETERNAME, 
				formatter.FormatStringForSave(filepath));
			parameters[this.OPENEDCHARTID_INDEX] = parameter;

			//get saved rows in db for the file path
			DataTable userDataTable = handler.GetUserDataTable(this.SP_SELECT_BYFILEPATH, parameters, this.TABLE_NAME);

			if(systemDataTable != null)
			{
				if(systemDataTable.Columns.Contains(this.FIELD_OPENEDCHARTFILEPATH))
				{
					// The in-memory filter uses the raw path with single quotes doubled for the
					// filter syntax, so it's.cht becomes FILEPATH = 'it''s.cht' and a null path
					// becomes FILEPATH = ''. DataTable.Select skips rows in the Deleted state, so
					// only Added or Modified rows reach SaveData here.
					DataRow[] dataRows = systemDataTable.Select(
						this.FIELD_OPENEDCHARTFILEPATH + " = '" + (filepath ?? string.Empty).Replace("'", "''") + "'");
					if(dataRows != null)
					{
						if(dataRows.Length > 0)
						{
						//only if the system data row has changed
						if(dataRows[0].RowState != DataRowState.Unchanged)
						{
							userDataTable = this.SaveData(userDataTable, dataRows[0]);
						}
						}
					}
				}
			}

			handler = null;
			formatter = null;

			return userDataTable;
		}

		/// <summary>
		/// Chooses the write from the row state. Added inserts, Modified deletes when ISDELETED
		/// converts to true and updates otherwise, and Deleted deletes. Unchanged or Detached rows
		/// match no case and nothing is sent. It returns the table given back by the branch taken.
		/// </summary>
		private DataTable SaveData(DataTable userDataTable, DataRow systemDataRow)
		{
			QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler handler = new QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler();
			switch(systemDataRow.RowState)
			{
				case DataRowState.Added:
				{
					userDataTable = this.Create(userDataTable, systemDataRow);
					break;
				}
				case DataRowState.Modified:
				{
					// The flag is read from the row's current value and turned into a bool by the
					// handler, so a row flagged this way is removed with SP_DELETE rather than
					// updated.
					bool delete = handler.ConvertStringToBoolean(systemDataRow[this.FIELD_OPENEDCHARTISDELETED].ToString());
					if(delete)
					{
						userDataTable = this.Delete(userDataTable, systemDataRow);
					}
					else
					{
						userDataTable = this.Update(userDataTable, systemDataRow);
					}
					break;
				}
				case DataRowState.Deleted:
				{
					userDataTable = this.Delete(userDataTable, systemDataRow);
					break;
				}
			}

			handler = null;

			return userDataTable;
		}

		/// <summary>
		/// Enum.GetName returns the member name, so ChangeCode.ADD upper-cased gives ADD, which is
		/// handed to the three-argument Create.
		/// </summary>
		private DataTable Create(DataTable userDataTable, DataRow systemDataRow)
		{
			//convert number to correct text field
			string currentChangeCodeText = Enum.GetName(
				typeof(QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler.ChangeCode), 
				QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler.ChangeCode.ADD).ToString().ToUpper();

			userDataTable = this.Create(userDataTable, systemDataRow, currentChangeCodeText);

			return userDataTable;
		}

		/// <summary>
		/// Inserts the row with SP_INSERT on the user connection. The id, module, chart type,
		/// session and ISDELETED parameters are typed as OleDbType.Integer, and the four text
		/// columns go through FormatStringForSave first. The table passed in is returned as it
		/// came, without the new row added to it.
		/// </summary>
		private DataTable Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
		{
			//get all works regardless of row state
			QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler handler = new QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler();
			easySuite.Controllers.CommonFunctions.CommonFormatFunctions formatter = new easySuite.Controllers.CommonFunctions.CommonFormatFunctions();

			// There are nine slots (8 + 1), one per column in index order, and CHANGECODE is not
			// among the values sent.
			OleDbParameter[] parameters = new OleDbParameter[this.OPENEDCHARTISDELETED_INDEX + 1];
			OleDbParameter parameter = new OleDbParameter(
				this.OPENEDCHARTID_PARAMETERNAME, systemDataRow[this.FIELD_OPENEDCHARTID]);
			parameter.OleDbType = OleDbType.Integer;
			parameters[this.OPENEDCHARTID_INDEX] = parameter;
			parameter = new OleDbParameter(
				this.OPENEDCHARTMODULEID_PARAMETERNAME, systemDataRow[this.FIELD_OPENEDCHARTMODULEID]);
			parameter.OleDbType = OleDbType.Integer;
			parameters[this.OPENEDCHARTMODULEID_INDEX] = parameter;
			parameter = new OleDbParameter(
				this.OPENEDCHARTCHARTTYPEID_PARAMETERNAME, systemDataRow[this.FIELD_OPENEDCHARTCHARTTYPEID]);
			parameter.OleDbType = OleDbType.Integer;
			parameters[this.OPENEDCHARTCHARTTYPEID_INDEX] = parameter;
			parameter = new OleDbParameter(
				this.OPENEDCHARTFILEPATH_PARAMETERNAME, formatter.FormatStringForSave(systemDataRow[this.FIELD_OPENEDCHARTFILEPATH].ToString()));
			parameters[this.OPENEDCHARTFILEPATH_INDEX] = parameter;
			parameter = new OleDbParameter(
				this.OPENEDCHARTLOCATION_PARAMETERNAME, formatter.FormatStringForSave(systemDataRow[this.FIELD_OPENEDCHARTLOCATION].ToString()));
			parameters[this.OPENEDCHARTLOCATION_INDEX] = parameter;
			parameter = new OleDbParameter(
				this.OPENEDCHARTSIZE_PARAMETERNAME, formatter.FormatStringForSave(systemDataRow[this.FIELD_OPENEDCHARTSIZE].ToString()));
			parameters[this.OPENEDCHARTSIZE_INDEX] = parameter;
			parameter = new OleDbParameter(
				this.OPENEDCHARTWINDOWSTATE_PARAMETERNAME, formatter.FormatStringForSave(systemDataRow[this.FIELD_OPENEDCHARTWINDOWSTATE].ToString()));
			parameters[this.OPENEDCHARTWINDOWSTATE_INDEX] = parameter;
			parameter = new OleDbParameter(
				this.OPENEDCHARTSESSIONID_PARAMETERNAME, systemDataRow[this.FIELD_OPENEDCHARTSESSIONID].ToString());
			parameter.OleDbType = OleDbType.Integer;
			parameters[this.OPENEDCHARTSESSIONID_INDEX] = parameter;
			parameter = new OleDbParameter(
				this.OPENEDCHARTISDELETED_PARAMETERNAME, systemDataRow[this.FIELD_OPENEDCHARTISDELETED]);
			parameter.OleDbType = OleDbType.Integer;
			parameters[this.OPENEDCHARTISDELETED_INDEX] = parameter;

			bool insert = handler.ExecuteSproc(this.SP_INSERT, parameters, handler.UserConnectionString);

			handler = null;
			formatter = null;

			return userDataTable;

		}

		/// <summary>
		/// Upper-cases ChangeCode.CHANGE to CHANGE and passes it to the three-argument Update,
		/// which hands it on to Create when the id is not found.
		/// </summary>
		private DataTable Update(DataTable userDataTable, DataRow systemDataRow)
		{
			string currentChangeCodeText = Enum.GetName(typeof(QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler.ChangeCode), QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();
			userDataTable = this.Update(userDataTable, systemDataRow, currentChangeCodeText);
			return userDataTable;
		}

		/// <summary>
		/// Writes a Modified row. The id is read as text and parsed, so an ID that is DBNull or not
		/// numeric makes Convert.ToInt32 throw before any database call. For example, id 7 found
		/// only in currentDataTable is updated without comparing. Id 7 found in userDataTable with
		/// all ten compared columns equal sends nothing.
		/// </summary>
		private DataTable Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
		{
			//use this one to change from 1 to another
			int id = Convert.ToInt32(systemDataRow[this.FIELD_OPENEDCHARTID].ToString());
			QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler handler = new QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler();
			// Exists goes through Find(id), which only searches currentDataTable, so the freshly
			// read userDataTable is searched too; when neither holds a row with this id, the
			// record is sent through Create instead of the update procedure.
			bool exists = this.Exists(id) || this.Find(userDataTable, id) != null;
			if(!exists)
			{
				userDataTable = this.Create(userDataTable, systemDataRow, currentChangeCodeText);
			}
			else
			{
				DataRow userDataRow = this.Find(userDataTable, id);
				bool changed = false;
				// userDataRow is null when the id was found only through Exists, that is, only in
				// currentDataTable, so there is no database row to compare against.
				if(userDataRow != null)
				{
					changed = this.IsChanged(userDataRow, systemDataRow);
				}
				else
				{
					changed = true; //do update anyway - used to special upgrade flag...
				}
				if(changed)
				{
					easySuite.Controllers.CommonFunctions.CommonFormatFunctions formatter = new easySuite.Controllers.CommonFunctions.CommonFormatFunctions();
					//save row
					OleDbParameter[] parameters = new OleDbParameter[this.OPENEDCHARTISDELETED_INDEX + 1];
					// Unlike Create, no OleDbType is set on these parameters, so each type is
					// inferred from its value. Every value except the ID is passed as a string.
					OleDbParameter parameter = new OleDbParameter(
						this.OPENEDCHARTID_PARAMETERNAME, systemDataRow[this.FIELD_OPENEDCHARTID]);
					parameters[this.OPENEDCHARTID_INDEX] = parameter;
					parameter = new OleDbParameter(
						this.OPENEDCHARTMODULEID_PARAMETERNAME, systemDataRow[this.FIELD_OPENEDCHARTMODULEID].ToString());
					parameters[this.OPENEDCHARTMODULEID_INDEX] = parameter;
					parameter = new OleDbParameter(
						this.OPENEDCHARTCHARTTYPEID_PARAMETERNAME, systemDataRow[this.FIELD_OPENEDCHARTCHARTTYPEID].ToString());
					parameters[this.OPENEDCHARTCHARTTYPEID_INDEX] = parameter;
					parameter = new OleDbParameter(
						this.OPENEDCHARTFILEPATH_PARAMETERNAME, formatter.FormatStringForSave(systemDataRow[this.FIELD_OPENEDCHARTFILEPATH].ToString()));
					parameters[this.OPENEDCHARTFILEPATH_INDEX] = parameter;
					parameter = new OleDbParameter(
						this.OPENEDCHARTLOCATION_PARAMETERNAME, formatter.FormatStringForSave(systemDataRow[this.FIELD_OPENEDCHARTLOCATION].ToString()));
					parameters[this.OPENEDCHARTLOCATION_INDEX] = parameter;
					parameter = new OleDbParameter(
						this.OPENEDCHARTSIZE_PARAMETERNAME, formatter.FormatStringForSave(systemDataRow[this.FIELD_OPENEDCHARTSIZE].ToString()));
					parameters[this.OPENEDCHARTSIZE_INDEX] = parameter;
					parameter = new OleDbParameter(
						this.OPENEDCHARTWINDOWSTATE_PARAMETERNAME, formatter.FormatStringForSave(systemDataRow[this.FIELD_OPENEDCHARTWINDOWSTATE].ToString()));
					parameters[this.OPENEDCHARTWINDOWSTATE_INDEX] = parameter;
					parameter = new OleDbParameter(
						this.OPENEDCHARTSESSIONID_PARAMETERNAME, systemDataRow[this.FIELD_OPENEDCHARTSESSIONID].ToString());
					parameters[this.OPENEDCHARTSESSIONID_INDEX] = parameter;
					parameter = new OleDbParameter(
						this.OPENEDCHARTISDELETED_PARAMETERNAME, systemDataRow[this.FIELD_OPENEDCHARTISDELETED].ToString());
					parameters[this.OPENEDCHARTISDELETED_INDEX] = parameter;

					bool update = handler.ExecuteSproc(this.SP_UPDATE, parameters, handler.UserConnectionString);
				}
			}

			handler = null;
			return userDataTable;
		}

		/// <summary>
		/// Deletes by id with SP_DELETE, reading the id from the row version chosen below. When the
		/// row is null or lacks that version, nothing is sent. The table passed in is returned
		/// unchanged.
		/// </summary>
		private DataTable Delete(DataTable userDataTable, DataRow systemDataRow)
		{
			string currentChangeCodeText = Enum.GetName(typeof(QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler.ChangeCode), QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();
			if(systemDataRow != null)
			{
				// A DataRow in the Deleted state throws when its current values are read, so its
				// original values are read instead; rows flagged through ISDELETED while still
				// present use their current values.
				DataRowVersion version = (systemDataRow.RowState == DataRowState.Deleted) ? DataRowVersion.Original : DataRowVersion.Default;
				if(systemDataRow.HasVersion(version))  //system data row state
				{
					int id = Convert.ToInt32(systemDataRow[this.FIELD_OPENEDCHARTID, version].ToString());
					QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler handler = new QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler();
					// This array has one slot (0 + 1), for the id alone.
					OleDbParameter[] parameters = new OleDbParameter[this.OPENEDCHARTID_INDEX + 1];
					OleDbParameter parameter = new OleDbParameter(
						this.OPENEDCHARTID_PARAMETERNAME, systemDataRow[this.FIELD_OPENEDCHARTID, version]);
					parameters[this.OPENEDCHARTID_INDEX] = parameter;

					bool delete = handler.ExecuteSproc(this.SP_DELETE, parameters, handler.UserConnectionString);
					handler = null;

				}
			}
			return userDataTable;
		}

		/// <summary>
		/// Runs SP_SELECT for the id, but the row returned comes from currentDataTable. The
		/// database result only has to have the OPENEDCHARTID column for the cached table to be
		/// searched. The result is null when currentDataTable is null or holds no row with that id,
		/// even if the database has one.
		/// </summary>
		public DataRow Find(int id)
		{
			DataRow userOpenedChart = null;
			//check in cached table or get single row back from db...or from master table
			//test against user table
			QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler handler = new QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler();
			OleDbParameter[] parameters = new OleDbParameter[this.OPENEDCHARTID_INDEX +1];
			OleDbParameter parameter = new OleDbParameter(this.OPENEDCHARTID_PARAMETERNAME, id);
			parameters[this.OPENEDCHARTID_INDEX] = parameter;

			DataTable userOpenedCharts = handler.GetUserDataTable(this.SP_SELECT, parameters, this.TABLE_NAME);
			//get row from table
			if(userOpenedCharts.Columns.Contains(this.FIELD_OPENEDCHARTID))
			{
				if(this.currentDataTable != null)
				{
				// The filter text is the column and the number, for example OPENEDCHARTID = 7, and
				// only the first match is returned.
				DataRow[] dataRows = this.currentDataTable.Select(this.FIELD_OPENEDCHARTID + " = " + id);
					if(dataRows != null)
					{
						if(dataRows.Length > 0)
						{
							userOpenedChart = dataRows[0];
						}
					}
				}
			}

			handler = null;

			return userOpenedChart;
		}

		/// <summary>
		/// Searches only the given table, with no database call. DataTable.Select leaves out rows
		/// in the Deleted state, a null table makes the Select call throw, and on several matches
		/// the first one is returned.
		/// </summary>
		public DataRow Find(DataTable userDataTable, int id)
		{
			DataRow userOpenedChart = null;
			//check in cached table or get single row back from db...or from master table
			DataRow[] dataRows = userDataTable.Select(this.FIELD_OPENEDCHARTID + " = " + id);
			if(dataRows != null)
			{
				if(dataRows.Length > 0)
				{
					userOpenedChart = dataRows[0];
				}
			}

			return userOpenedChart;
		}

		/// <summary>
		/// Works like Find(int) but by path. The database lookup uses the FormatStringForSave text,
		/// while the search of currentDataTable uses the raw path with quotes doubled, so the row
		/// returned is the cached one whose FILEPATH matches the raw path.
		/// </summary>
		public DataRow Find(string filepath)
		{
			DataRow userOpenedChart = null;
			//check in cached table or get single row back from db...or from master table
			//test against user table
			QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler handler = new QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler();
			easySuite.Controllers.CommonFunctions.CommonFormatFunctions formatter = new easySuite.Controllers.CommonFunctions.CommonFormatFunctions();

			OleDbParameter[] parameters = new OleDbParameter[this.OPENEDCHARTID_INDEX +1];
			OleDbParameter parameter = new OleDbParameter(this.OPENEDCHARTFILEPATH_PARAMETERNAME, formatter.FormatStringForSave(filepath));
			parameters[this.OPENEDCHARTID_INDEX] = parameter;

			DataTable userOpenedCharts = handler.GetUserDataTable(this.SP_SELECT_BYFILEPATH, parameters, this.TABLE_NAME);
			//get row from table
			if(userOpenedCharts.Columns.Contains(this.FIELD_OPENEDCHARTFILEPATH))
			{
				if(this.currentDataTable != null)
				{
				DataRow[] dataRows = this.currentDataTable.Select(this.FIELD_OPENEDCHARTFILEPATH + " = '" + (filepath ?? string.Empty).Replace("'", "''") + "'");
					if(dataRows != null)
					{
						if(dataRows.Length > 0)
						{
							userOpenedChart = dataRows[0];
						}
					}
				}
			}

			handler = null;
			formatter = null;

			return userOpenedChart;
		}


		/// <summary>
		/// Returns true only when Find(int) returns a row, so the result depends on
		/// currentDataTable having been loaded. Each call also runs SP_SELECT.
		/// </summary>
		public bool Exists(int id)
		{
			bool exists = false;
			DataRow userOpenedChartRow = this.Find(id);
			if(userOpenedChartRow != null)
			{
				exists = true;
			}
			return exists;
		}
 
		/// <summary>
		/// Follows the same rule by path: true only when Find(string) finds the row in
		/// currentDataTable.
		/// </summary>
		public bool Exists(string filepath)
		{
			bool exists = false;
			DataRow userOpenedChartRow = this.Find(filepath);
			if(userOpenedChartRow != null)
			{
				exists = true;
			}
			return exists;
		}

		/// <summary>
		/// Compares the string forms of ten columns (the id, module, chart type, path, location,
		/// size, window state, session, ISDELETED and CHANGECODE) and returns true on any
		/// difference. Because ToString values are compared, an int 3 and a string "3" count as
		/// equal. It returns false when either row is null, and a row missing one of these columns
		/// makes the indexer throw.
		/// </summary>
		public bool IsChanged(DataRow userDataRow, DataRow systemDataRow)
		{
			bool isChanged = false;
			//only if the 'userDataRow' exists
			if((userDataRow != null) && (systemDataRow != null))
			{
				if((userDataRow[this.FIELD_OPENEDCHARTID].ToString() != systemDataRow[this.FIELD_OPENEDCHARTID].ToString()) ||
					(userDataRow[this.FIELD_OPENEDCHARTMODULEID].ToString() != systemDataRow[this.FIELD_OPENEDCHARTMODULEID].ToString()) ||
					(userDataRow[this.FIELD_OPENEDCHARTCHARTTYPEID].ToString() != systemDataRow[this.FIELD_OPENEDCHARTCHARTTYPEID].ToString()) ||
					(userDataRow[this.FIELD_OPENEDCHARTFILEPATH].ToString() != systemDataRow[this.FIELD_OPENEDCHARTFILEPATH].ToString()) ||
					(userDataRow[this.FIELD_OPENEDCHARTLOCATION].ToString() != systemDataRow[this.FIELD_OPENEDCHARTLOCATION].ToString()) ||
					(userDataRow[this.FIELD_OPENEDCHARTSIZE].ToString() != systemDataRow[this.FIELD_OPENEDCHARTSIZE].ToString()) ||
					(userDataRow[this.FIELD_OPENEDCHARTWINDOWSTATE].ToString() != systemDataRow[this.FIELD_OPENEDCHARTWINDOWSTATE].ToString()) ||
					(userDataRow[this.FIELD_OPENEDCHARTSESSIONID].ToString() != systemDataRow[this.FIELD_OPENEDCHARTSESSIONID].ToString()) ||
					(userDataRow[this.FIELD_OPENEDCHARTISDELETED].ToString() != systemDataRow[this.FIELD_OPENEDCHARTISDELETED].ToString()) ||
					(userDataRow[this.FIELD_CHANGECODE].ToString() != systemDataRow[this.FIELD_CHANGECODE].ToString()))
				{
					isChanged = true;
				}
			}
			return isChanged;
		}


		/// <summary>
		/// Passes the last result back to the handler with SP_SELECT_MAXID, the table name and the
		/// id column, then keeps the returned value in nextID for the next call. nextID starts at
		/// 0.
		/// </summary>
		public int GetNextID()
		{
			QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler handler = new QuanoLix.easySuite.easyModules.ConfigDAO.easyModulesConfigDAO_Handler();
			this.nextID = handler.GetNextID(this.nextID, this.SP_SELECT_MAXID, this.TABLE_NAME, this.FIELD_OPENEDCHARTID);
			handler = null;
			return this.nextID;
		}

		/// <summary>
		/// Seeds nextID with the caller's value, then runs the parameterless overload, which passes
		/// that value on to the handler.
		/// </summary>
		public int GetNextID(int nextid)
		{
			this.nextID = nextid;
			this.nextID = this.GetNextID();
			return this.nextID;
		}
	}
}
