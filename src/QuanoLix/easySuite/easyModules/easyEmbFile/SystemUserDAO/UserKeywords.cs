/*
 * Keeps keyword records in a caller's DataTable in step with a user database through stored
 * procedures. The Load overloads fetch rows with the handler's GetUserDataTable and merge them
 * into the caller's table with LoadUserData. The Save overloads pick rows that are not Unchanged
 * and pass each to SaveData, which routes it by RowState to Create, Update or Delete. Each of
 * those asks Exists, a fresh database query, before choosing the insert, update or delete
 * procedure, so Create and Update hand rows to each other when the database disagrees with the row
 * state. GetNextID keeps its last result in a field between calls.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.IOFunctions;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO
{
	public class UserKeywords
	{
		//GLOBAL VARIABLES
		public DataTable currentDataTable;

		//DATABASE TABLE AND FIELD NAMES
		public readonly string TABLE_NAME = "KEYWORD";
		public readonly string PLURAL_TABLE_NAME = "KEYWORDS";
		public readonly string MODULEKEYWORD_TABLE_NAME = "MODULEKEYWORD";

		public readonly string FIELD_KEYWORDID = "KEYWORDID";
		public readonly string FIELD_KEYWORDNAME = "KEYWORDNAME";
		public readonly string FIELD_KEYWORDLASTUPDATED = "KEYWORDLASTUPDATED";
		public readonly string FIELD_KEYWORDISDELETED = "KEYWORDISDELETED";
		public readonly string FIELD_CHANGECODE = "CHANGECODE";

		public readonly string FIELD_MODULEKEYWORDMODULEID = "MODULEKEYWORDMODULEID";
		public readonly string FIELD_MODULEKEYWORDKEYWORDID = "MODULEKEYWORDKEYWORDID";

		//STORED PROCEDURE NAMES
		public readonly string SP_SELECT = "KEYWORD_SELECT";
		public readonly string SP_SELECT_ALL = "KEYWORD_SELECT_ALL";
		public readonly string SP_SELECT_BYNAME = "KEYWORD_SELECT_BYNAME";
		public readonly string SP_SELECT_BYMODULE = "KEYWORD_SELECT_BYMODULE";
		public readonly string SP_SELECT_MAXID = "KEYWORD_SELECT_MAXID";
		public readonly string SP_INSERT = "KEYWORD_INSERT";
		public readonly string SP_UPDATE = "KEYWORD_UPDATE";
		public readonly string SP_DELETE = "KEYWORD_DELETE";

		//ARRAY POSITIONS
		public readonly int KEYWORDID_INDEX = 0;
		/// <summary>
		/// These are slot positions in OleDbParameter arrays; the single-parameter calls put their
		/// one parameter in KEYWORDID_INDEX (0) whatever that parameter is.
		/// </summary>
		public readonly int KEYWORDNAME_INDEX = 1;
		public readonly int KEYWORDLASTUPDATED_INDEX = 2;
		public readonly int KEYWORDISDELETED_INDEX = 3;
		public readonly int KEYWORDCHANGECODE_INDEX = 4;

		//SPROC PARAMETER NAMES
		public readonly string KEYWORDID_PARAMETERNAME = "@KeywordID";
		public readonly string KEYWORDNAME_PARAMETERNAME = "@KeywordName";
		public readonly string KEYWORDLASTUPDATED_PARAMETERNAME = "@KeywordLastUpdated";
		public readonly string KEYWORDISDELETED_PARAMETERNAME = "@KeywordIsDeleted";
		public readonly string KEYWORDCHANGECODE_PARAMETERNAME = "@KeywordChangeCode";

		public readonly string MODULEKEYWORDMODULEID_PARAMETERNAME = "@ModuleKeywordModuleID";

		//VARIABLES
		private int nextID = 0;

		//METHODS
		//CONSTRUCTOR METHODS
		public UserKeywords()
		{

		}

		//LOADING METHODS
		public DataTable Load(DataTable systemDataTable)
		{
			// The whole KEYWORD table is fetched without parameters, and LoadUserData merges it
			// into systemDataTable keyed on KEYWORDID with the KEYWORDISDELETED column passed
			// along; the caller gets back whatever table LoadUserData returns.
			easyEmbFileSystemUserDAO_Handler dataAccessLayerHandler = new easyEmbFileSystemUserDAO_Handler();

			DataTable allDataTable = dataAccessLayerHandler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
			systemDataTable = dataAccessLayerHandler.LoadUserData(systemDataTable, allDataTable, FIELD_KEYWORDID, FIELD_KEYWORDISDELETED);

			dataAccessLayerHandler = null;
			allDataTable = null;

			return systemDataTable;
		}

		public DataTable Load(DataTable systemDataTable, int id)
		{
			easyEmbFileSystemUserDAO_Handler dataAccessLayerHandler = new easyEmbFileSystemUserDAO_Handler();

			OleDbParameter[] prmArray = new OleDbParameter[1];
			OleDbParameter prm = new OleDbParameter(KEYWORDID_PARAMETERNAME, id);
			// The array has one element, so index 0 from KEYWORDID_INDEX is its only slot.
			prmArray[KEYWORDID_INDEX] = prm;

			DataTable allDataTable = dataAccessLayerHandler.GetUserDataTable(SP_SELECT, prmArray, TABLE_NAME);
			// The id goes both to the KEYWORD_SELECT procedure and on to LoadUserData.
			systemDataTable = dataAccessLayerHandler.LoadUserData(systemDataTable, allDataTable, FIELD_KEYWORDID, FIELD_KEYWORDISDELETED, id);

			dataAccessLayerHandler = null;
			allDataTable = null;

			return systemDataTable;
		}

		public DataTable Load(DataTable systemDataTable, string name)
		{
			easyEmbFileSystemUserDAO_Handler dataAccessLayerHandler = new easyEmbFileSystemUserDAO_Handler();
			CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

			OleDbParameter[] prmArray = new OleDbParameter[1];
			// The query parameter gets the name after FormatStringForSave, while LoadUserData
			// below is given the name as passed in.
			OleDbParameter prm = new OleDbParameter(KEYWORDNAME_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(name));

			// KEYWORDID_INDEX serves only as position 0 here, even though the parameter holds the
			// name.
			prmArray[KEYWORDID_INDEX] = prm;

			DataTable allDataTable = dataAccessLayerHandler.GetUserDataTable(SP_SELECT_BYNAME, prmArray, TABLE_NAME);
			systemDataTable = dataAccessLayerHandler.LoadUserData(systemDataTable, allDataTable, FIELD_KEYWORDID, FIELD_KEYWORDNAME, FIELD_KEYWORDISDELETED, name);

			dataAccessLayerHandler = null;
			allDataTable = null;
			commonFormatFunctions = null;

			return systemDataTable;
		}

		public DataTable LoadByModule(DataTable systemDataTable, int moduleid)
		{
			easyEmbFileSystemUserDAO_Handler dataAccessLayerHandler = new easyEmbFileSystemUserDAO_Handler();
			OleDbParameter[] prmArray = new OleDbParameter[1];
			// The module ID is sent as @ModuleKeywordModuleID to KEYWORD_SELECT_BYMODULE, and
			// LoadUserData is given the module-ID field name and the same value.
			OleDbParameter prm = new OleDbParameter(MODULEKEYWORDMODULEID_PARAMETERNAME, moduleid);
			prmArray[KEYWORDID_INDEX] = prm;

			DataTable allDataTable = dataAccessLayerHandler.GetUserDataTable(SP_SELECT_BYMODULE, prmArray, TABLE_NAME);
			systemDataTable = dataAccessLayerHandler.LoadUserData(systemDataTable, allDataTable, FIELD_KEYWORDID, FIELD_KEYWORDISDELETED, FIELD_MODULEKEYWORDMODULEID, moduleid);

			dataAccessLayerHandler = null;
			allDataTable = null;

			return systemDataTable;
		}

		//SAVING METHODS
		public bool Save(DataTable systemDataTable)
		{
			easyEmbFileSystemUserDAO_Handler dataAccessLayerHandler = new easyEmbFileSystemUserDAO_Handler();

			// The user table is fetched once and threaded through every SaveData call, so rows
			// inserted during this save are not in it.
			DataTable usercDataTable = dataAccessLayerHandler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

			// With a null table the loop is skipped and the method still returns true.
			if (systemDataTable != null)
			{
				foreach (DataRow systemDataRow in systemDataTable.Rows)
				{
					// Unchanged rows are skipped; Added, Modified and Deleted rows go to SaveData.
					if (systemDataRow.RowState != DataRowState.Unchanged)
					{
						usercDataTable = SaveData(usercDataTable, systemDataRow);
					}
				}
			}

			// AcceptChanges marks every row Unchanged and drops rows in the Deleted state, so a
			// second Save with the same table sends nothing.
			usercDataTable.AcceptChanges();

			if (systemDataTable != null)
			{
				systemDataTable.AcceptChanges();
			}

			dataAccessLayerHandler = null;
			usercDataTable = null;

			// The result is true whatever the stored procedures returned.
			return true;
		}

		public DataTable Save(DataTable systemDataTable, int id)
		{
			easyEmbFileSystemUserDAO_Handler dataAccessLayerHandler = new easyEmbFileSystemUserDAO_Handler();
			OleDbParameter[] prmArray = new OleDbParameter[1];
			OleDbParameter prm = new OleDbParameter(KEYWORDID_PARAMETERNAME, id);
			prmArray[KEYWORDID_INDEX] = prm;

			DataTable userDataTable = dataAccessLayerHandler.GetUserDataTable(SP_SELECT, prmArray, TABLE_NAME);
			DataRow[] systemDataRows;

			// Without a KEYWORDID column nothing is saved, yet both tables are still accepted
			// below, so pending changes in other rows of systemDataTable are accepted without
			// being sent.
			if (systemDataTable.Columns.Contains(FIELD_KEYWORDID))
			{
				// For id 5 the filter is "KEYWORDID = 5"; Select with a filter returns only
				// current rows, so a row in the Deleted state is not found here, and only the
				// first match is saved.
				systemDataRows = systemDataTable.Select(FIELD_KEYWORDID + " = " + id);

				if (systemDataRows != null)
				{
					if (systemDataRows.Length > 0)
					{
						if (systemDataRows[0].RowState != DataRowState.Unchanged)
						{
							userDataTable = SaveData(userDataTable, systemDataRows[0]);
						}
					}
				}
			}

			userDataTable.AcceptChanges();
			systemDataTable.AcceptChanges();

			dataAccessLayerHandler = null;
			userDataTable = null;

			return systemDataTable;
		}

		public DataTable Save(DataTable systemDataTable, string name)
		{
			easyEmbFileSystemUserDAO_Handler dataAccessLayerHandler = new easyEmbFileSystemUserDAO_Handler();
			CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
			OleDbParameter[] prmArray = new OleDbParameter[1];
			OleDbParameter prm = new OleDbParameter(KEYWORDNAME_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(name));
			prmArray[KEYWORDID_INDEX] = prm;

			DataTable userDataTable = dataAccessLayerHandler.GetUserDataTable(SP_SELECT_BYNAME, prmArray, TABLE_NAME);
			DataRow[] systemDataRows;

			if (systemDataTable.Columns.Contains(FIELD_KEYWORDNAME))
			{
				// The filter compares KEYWORDNAME with the name after FormatStringForSave, inside
				// single quotes; only the first matching row is saved.
				systemDataRows = systemDataTable.Select(FIELD_KEYWORDNAME + " = '" + commonFormatFunctions.FormatStringForSave(name) + "'");

				if (systemDataRows != null)
				{
					if (systemDataRows.Length > 0)
					{
						if (systemDataRows[0].RowState != DataRowState.Unchanged)
						{
							userDataTable = SaveData(userDataTable, systemDataRows[0]);
						}
					}
				}
			}

			userDataTable.AcceptChanges();
			systemDataTable.AcceptChanges();

			dataAccessLayerHandler = null;
			userDataTable = null;

			return systemDataTable;
		}
		
		//SAVE METHODS
		private DataTable SaveData(DataTable userDataTable, DataRow systemDataRow)
		{
			// Unchanged and Detached rows match no case and the table comes back as passed.
			switch (systemDataRow.RowState)
			{
				case DataRowState.Added:
					userDataTable = Create(userDataTable, systemDataRow);
					break;
				case DataRowState.Modified:
					userDataTable = Update(userDataTable, systemDataRow);
					break;
				case DataRowState.Deleted:
					userDataTable = Delete(userDataTable, systemDataRow);
					break;
			}

			return userDataTable;
		}

		private DataTable Create(DataTable userDataTable, DataRow systemDataRow)
		{
			// Enum.GetName returns the name of the ADD member, which is upper-cased and forwarded
			// to the three-argument Create.
			string changeCodeText = Enum.GetName(typeof(easyEmbFileSystemUserDAO_Handler.ChangeCode), easyEmbFileSystemUserDAO_Handler.ChangeCode.ADD).ToString().ToUpper();
			userDataTable = Create(userDataTable, systemDataRow, changeCodeText);
			return userDataTable;
		}

		private DataTable Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
		{
			//SET VARIABLES
			int id = Convert.ToInt32(systemDataRow[FIELD_KEYWORDID].ToString());

			//CREATE CLASSES
			easyEmbFileSystemUserDAO_Handler dataAccessLayerHandler = new easyEmbFileSystemUserDAO_Handler();
			CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

			//QUERY FOR EXISTING DATA
			bool exists = Exists(id);

			// An added row whose ID is already in the database becomes an update; Update's own
			// Exists check then finds it, so the two methods don't call each other again.
			if (exists == true)
			{
				userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
			}
			else
			{
				//INSERT NEW RECORD
				OleDbParameter[] prmArray = new OleDbParameter[2];
				// The insert sends only the ID and the formatted name, in slots 0 and 1; the
				// last-updated value, deleted flag and change code are not passed.
				OleDbParameter prm = new OleDbParameter(KEYWORDID_PARAMETERNAME, systemDataRow[FIELD_KEYWORDID]);
				prmArray[KEYWORDID_INDEX] = prm;
				prm = new OleDbParameter(KEYWORDNAME_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_KEYWORDNAME].ToString()));
				prmArray[KEYWORDNAME_INDEX] = prm;

				bool recordSuccess = dataAccessLayerHandler.ExecuteSproc(SP_INSERT, prmArray, dataAccessLayerHandler.UserConnectionString);
			}

			dataAccessLayerHandler = null;
			commonFormatFunctions = null;

			return userDataTable;
		}

		private DataTable Update(DataTable userDataTable, DataRow systemDataRow)
		{
			string changeCodeText = Enum.GetName(typeof(easyEmbFileSystemUserDAO_Handler.ChangeCode), easyEmbFileSystemUserDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();
			userDataTable = Update(userDataTable, systemDataRow, changeCodeText);
			return userDataTable;
		}

		private DataTable Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
		{
			//SET VARIABLES
			int id = Convert.ToInt32(systemDataRow[FIELD_KEYWORDID].ToString());

			//CREATE CLASSES
			easyEmbFileSystemUserDAO_Handler dataAccessLayerHandler = new easyEmbFileSystemUserDAO_Handler();
			CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
			CommonConvertFunctions commonConvertFunctions = new CommonConvertFunctions();

			//QUERY FOR EXISTING DATA
			bool exists = Exists(id);

			// A modified row whose ID is missing from the database is inserted through Create
			// instead.
			if (exists == false)
			{
				userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
			}
			else
			{
				//CHECK IF THIS IS A DELETE
				bool isDelete = dataAccessLayerHandler.ConvertStringToBoolean(systemDataRow[FIELD_KEYWORDISDELETED].ToString());

				// A row whose KEYWORDISDELETED reads as true goes to Delete instead of being
				// updated, so setting the flag in the local table results in a KEYWORD_DELETE
				// call.
				if (isDelete == true)
				{
					userDataTable = Delete(userDataTable, systemDataRow);
				}
				else
				{
					//GET THE DATABASE RECORD
					DataRow userDataRow = Find(userDataTable, id);

					//COMPARE
					bool isChanged = false;
					// If the fetched snapshot has no row for this ID, the row counts as changed
					// and the update is sent without comparing.
					if (userDataRow != null)
					{
						isChanged = IsChanged(userDataRow, systemDataRow);
					}
					else
					{
						isChanged = true;
					}

					// When every compared column matches, no procedure runs.
					if (isChanged == true)
					{
						//UPDATE
						OleDbParameter[] prmArray = new OleDbParameter[3];
						OleDbParameter prm = new OleDbParameter(KEYWORDID_PARAMETERNAME, systemDataRow[FIELD_KEYWORDID]);
						prmArray[KEYWORDLASTUPDATED_INDEX] = prm;
						prm = new OleDbParameter(KEYWORDNAME_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_KEYWORDNAME].ToString()));
						prmArray[KEYWORDID_INDEX] = prm;
						// The deleted flag goes from text to bool to integer and is typed
						// OleDbType.Integer for the procedure.
						prm = new OleDbParameter(KEYWORDISDELETED_PARAMETERNAME, dataAccessLayerHandler.ConvertBooleanToInt(dataAccessLayerHandler.ConvertStringToBoolean(systemDataRow[FIELD_KEYWORDISDELETED].ToString())));
						prm.OleDbType = OleDbType.Integer;
						prmArray[KEYWORDNAME_INDEX] = prm;

						bool recordSuccess = dataAccessLayerHandler.ExecuteSproc(SP_UPDATE, prmArray, dataAccessLayerHandler.UserConnectionString);
					}
				}
			}


			dataAccessLayerHandler = null;
			commonFormatFunctions = null;

			return userDataTable;
		}

		private DataTable Delete(DataTable userDataTable, DataRow systemDataRow)
		{
			easyEmbFileSystemUserDAO_Handler dataAccessLayerHandler = new easyEmbFileSystemUserDAO_Handler();

			string currentChangeCodeText = Enum.GetName(typeof(easyEmbFileSystemUserDAO_Handler.ChangeCode), easyEmbFileSystemUserDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();
			int id = Convert.ToInt32(systemDataRow[FIELD_KEYWORDID].ToString());

			// The local row is marked deleted before the existence check, so a row inserted by
			// Create below carries the flag as well.
			systemDataRow[FIELD_KEYWORDISDELETED] = true;

			bool exists = Exists(id);

			// A record missing from the database is inserted first, so KEYWORD_DELETE then runs
			// against a stored row.
			if (exists == false)
			{
				userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
			}

			OleDbParameter[] prmArray = new OleDbParameter[1];
			OleDbParameter prm = new OleDbParameter(KEYWORDID_PARAMETERNAME, systemDataRow[FIELD_KEYWORDID]);
			prmArray[KEYWORDID_INDEX] = prm;

			bool recordSuccess = dataAccessLayerHandler.ExecuteSproc(SP_DELETE, prmArray, dataAccessLayerHandler.UserConnectionString);

			return userDataTable;
		}

		//FIND METHODS
		public DataRow[] Find(int id)
		{
			easyEmbFileSystemUserDAO_Handler dataAccessLayerHandler = new easyEmbFileSystemUserDAO_Handler();
			OleDbParameter[] prmArray = new OleDbParameter[1];
			OleDbParameter prm = new OleDbParameter(KEYWORDID_PARAMETERNAME, id);
			prmArray[KEYWORDID_INDEX] = prm;

			// The table comes from KEYWORD_SELECT for this ID and is filtered again locally; when
			// nothing matches, the array is empty, not null, which Exists relies on.
			DataTable userDataTable = dataAccessLayerHandler.GetUserDataTable(SP_SELECT, prmArray, TABLE_NAME);
			DataRow[] userDataRows = userDataTable.Select(FIELD_KEYWORDID + " = " + id);

			dataAccessLayerHandler = null;
			userDataTable = null;

			return userDataRows;
		}

		public DataRow Find(DataTable userDataTable, int id)
		{
			DataRow userDataRow = null;

			// For id 7 the filter is "KEYWORDID = 7"; the first match is returned, or null when
			// there is none.
			DataRow[] userDataRows = userDataTable.Select(FIELD_KEYWORDID + " = " + id);

			if (userDataRows != null)
			{
				if (userDataRows.Length > 0)
				{
					userDataRow = userDataRows[0];
				}
			}

			return userDataRow;
		}


		//QUERY METHODS
		public bool Exists(int id)
		{
			bool exists = false;
			// Each call is a database round trip, and Create, Update and Delete each make one.
			DataRow[] userDataRows = Find(id);
			if (userDataRows.Length > 0)
			{
				exists = true;
			}
			return exists;
		}

		public bool IsChanged(DataRow userDataRow, DataRow systemDataRow)
		{
			bool isChanged = false;

			if (userDataRow != null && systemDataRow != null)
			{
				// All five columns are compared as strings, so both rows must have CHANGECODE and
				// KEYWORDLASTUPDATED columns or the indexer throws; if either row is null the
				// result is false, meaning no change.
				if (userDataRow[FIELD_KEYWORDID].ToString() != systemDataRow[FIELD_KEYWORDID].ToString() ||
						userDataRow[FIELD_KEYWORDNAME].ToString() != systemDataRow[FIELD_KEYWORDNAME].ToString() ||
						userDataRow[FIELD_KEYWORDLASTUPDATED].ToString() != systemDataRow[FIELD_KEYWORDLASTUPDATED].ToString() ||
						userDataRow[FIELD_KEYWORDISDELETED].ToString() != systemDataRow[FIELD_KEYWORDISDELETED].ToString() ||
						userDataRow[FIELD_CHANGECODE].ToString() != systemDataRow[FIELD_CHANGECODE].ToString())
				{
					isChanged = true;
				}
			}
			return isChanged;
		}

		//OTHER METHODS
		public int GetNextID()
		{
			easyEmbFileSystemUserDAO_Handler dataAccessLayerHandler = new easyEmbFileSystemUserDAO_Handler();
			// The last value held in nextID is passed to the handler together with the MAXID
			// procedure, table and key field, and the result is stored so the next call starts
			// from it.
			nextID = dataAccessLayerHandler.GetNextID(nextID, this.SP_SELECT_MAXID, this.TABLE_NAME, this.FIELD_KEYWORDID);
			dataAccessLayerHandler = null;
			return nextID;
		}

		public int GetNextID(int nextid)
		{
			// The caller's value seeds the field before the normal lookup runs.
			nextID = nextid;
			nextID = GetNextID();
			return nextID;
		}
	}
}
