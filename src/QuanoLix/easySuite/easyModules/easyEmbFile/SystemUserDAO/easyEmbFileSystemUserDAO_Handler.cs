using System;
using System.Data;
using System.Data.OleDb;
using System.IO;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.IOFunctions;
using QuanoLix.easySuite.DALController;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO
{
	/// <summary>
	/// Summary description for easyEmbFileSystemUserDAO_Handler.
	/// </summary>
	public class easyEmbFileSystemUserDAO_Handler
	{
		private string systemConnectionString;
		private string userConnectionString;

		public readonly string SQLSCRIPT_SELECT = "SELECT ";
		public readonly string SQLSCRIPT_CREATE = "INSERT INTO ";
		public readonly string SQLSCRIPT_UPDATE = "UPDATE ";
		public readonly string SQLSCRIPT_DELETE = "DELETE FROM ";
		public readonly string SQLSCRIPT_SET = "SET ";
		public readonly string SQLSCRIPT_VALUES = "VALUES ";
		public readonly string SQLSCRIPT_FROM = " FROM ";
		public readonly string SQLSCRIPT_WHERE = " WHERE ";
		public readonly string SQLSCRIPT_INNERJOIN = " INNER JOIN ";
		public readonly string SQLSCRIPT_LEFTOUTERJOIN = " LEFT OUTER JOIN ";
		public readonly string SQLSCRIPT_ON = " ON ";
		public readonly string SQLSCRIPT_IN = " IN ";
		public readonly string SQLSCRIPT_AS = " AS ";
		public readonly string SQLSCRIPT_TABLEDELIMITER = ".";
		public readonly string SQLSCRIPT_FIELDDELIMITER = ", ";
		public readonly string SQLSCRIPT_LEFT_BRACKET = "[";
		public readonly string SQLSCRIPT_RIGHT_BRACKET = "]";
		public readonly string SQLSCRIPT_LEFT_PARENTHESIS = "(";
		public readonly string SQLSCRIPT_RIGHT_PARENTHESIS = ")";
		public readonly string SQLSCRIPT_LESSTHANOREQUALTO = " <= ";
		public readonly string SQLSCRIPT_GREATERTHANOREQUALTO = " >= ";
		public readonly string SQLSCRIPT_EQUALS = " = ";
		public readonly string SQLSCRIPT_ISNOTEQUALTO = " <> ";
		public readonly string SQLSCRIPT_END = ";";
		public readonly string SQLSCRIPT_MAX = "MAX";
		public readonly string SQLSCRIPT_AND = " AND ";
		public readonly string SQLSCRIPT_OR = " OR ";
		public readonly string FIELD_CHANGECODE = "CHANGECODE";

		private string programDirectory = "";
		private string userDataDirectory = "";

		/// <summary>
		/// SystemDB connection used to access the datasource.
		/// </summary>
		public string SystemConnectionString
		{
			// Each get re-reads the value from DALManager, so a value assigned through the setter
			// is overwritten on the next read.
			get
			{
				DALManager dalManager = new DALManager();
				systemConnectionString = dalManager.SystemConnectionString;
				dalManager = null;

				return systemConnectionString;
			}
			set
			{
				systemConnectionString = value;
			}
		}

		/// <summary>
		/// UserDB connection used to access the datasource.
		/// </summary>
		public string UserConnectionString
		{
			get
			{
				DALManager dalManager = new DALManager();
				userConnectionString = dalManager.UserConnectionString;
				dalManager = null;

				return userConnectionString;
			}
			set
			{
				userConnectionString = value;
			}
		}

		/// <summary>
		/// The directory where the program files are kept.
		/// </summary>
		public string ProgramDirectory
		{
			get
			{
				// This is cached once non-empty. The setter's value sticks unless it is an empty
				// string.
				if (programDirectory == "")
				{
					DALManager dalManager = new DALManager();
					programDirectory = dalManager.Directory_Program;
					dalManager = null;

					return programDirectory;
				}
				else
					return programDirectory;
			}
			set
			{
				programDirectory = value;
			}
		}

		/// <summary>
		/// The directory where the user files are kept.
		/// </summary>
		public string UserDataDirectory
		{
			// Like the connection strings, each read replaces any value that was set.
			get
			{
				DALManager dalManager = new DALManager();
				userDataDirectory = dalManager.Directory_UserData;
				dalManager = null;

				return userDataDirectory;
			}
			set
			{
				userDataDirectory = value;
			}
		}

		/// <summary>
		/// Returns the string value as a boolean.
		/// </summary>
		/// <param name="booleanString"></param>
		/// <returns></returns>
		public bool ConvertStringToBoolean(string booleanString)
		{
			bool boolean = false;
			if (booleanString != null)
			{
				// Only "true", "false", "1" and "0", in any case, are recognised. Anything else,
				// including null, returns false.
				if (booleanString.ToLower() == "true")
				{
					boolean = true;
				}
				else
					if (booleanString.ToLower() == "false")
				{
					boolean = false;
				}
				else
					if (booleanString.ToLower() == "1")
				{
					boolean = true;
				}
				else
					if (booleanString.ToLower() == "0")
				{
					boolean = false;
				}
			}
			return boolean;
		}

		/// <summary>
		/// Converts the boolean value to a string.
		/// </summary>
		/// <param name="boolean"></param>
		/// <returns></returns>
		public string ConvertBooleanToString(bool boolean)
		{
			string booleanString = "false";
			if (boolean == true)
			{
				booleanString = "true";
			}
			else if (boolean == false)
			{
				booleanString = "false";
			}
			return booleanString;
		}

		/// <summary>
		/// Converts the boolean value to an int.
		/// </summary>
		/// <param name="boolean"></param>
		/// <returns></returns>
		public int ConvertBooleanToInt(bool boolean)
		{
			int integer = 0;
			if (boolean == true)
			{
				integer = 1;
			}
			else if (boolean == false)
			{
				integer = 0;
			}
			return integer;
		}

		/// <summary>
		/// Returns the system datatable associated with the sqlScript.
		/// </summary>
		/// <param name="sqlScript"></param>
		/// <returns></returns>
		public DataTable GetSystemDataTable(string sqlScript, string tableName)
		{
			DataTable dataTable = null;

			DALManager dalManager = new DALManager();
			dataTable = dalManager.GetSystemDataTable(sqlScript, tableName);
			dalManager = null;

			return dataTable;
		}

		/// <summary>
		/// Returns the system datatable associated with the SystemDB.
		/// </summary>
		/// <param name="tableName"></param>
		/// <returns></returns>
		public DataTable GetSystemDataTable(string sprocName, OleDbParameter[] parameters, string tableName)
		{
			DataTable dataTable = null;

			DALManager dalManager = new DALManager();
			dataTable = dalManager.GetSystemDataTable(sprocName, parameters, tableName);
			dalManager = null;

			return dataTable;
		}

		/// <summary>
		/// Returns the data table associated with the sql script.
		/// </summary>
		/// <param name="sqlScript"></param>
		/// <returns></returns>
		public DataTable GetUserDataTable(string sqlScript, string tableName)
		{
			DataTable dataTable = null;

			DALManager dalManager = new DALManager();
			dataTable = dalManager.GetUserDataTable(sqlScript, tableName);
			dalManager = null;

			return dataTable;
		}

		/// <summary>
		/// Returns the user datatable associated with the UserDB.
		/// </summary>
		/// <param name="tableName"></param>
		/// <returns></returns>
		public DataTable GetUserDataTable(string sprocName, OleDbParameter[] parameters, string tableName)
		{
			DataTable dataTable = null;

			DALManager dalManager = new DALManager();
			dataTable = dalManager.GetUserDataTable(sprocName, parameters, tableName);
			dalManager = null;

			return dataTable;
		}

		/// <summary>
		/// Loads the user data into the system data table according to the DataRows in the user data table.
		/// </summary>
		/// <param name="systemDataTable"></param>
		/// <param name="userDataTable"></param>
		/// <returns></returns>
		public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName)
		{
			// Any columns that exist only in the user table are added to the system table first,
			// so copied rows never hit a missing column.
			systemDataTable = SetColumns(systemDataTable, userDataTable);

			foreach (DataRow userDataRow in userDataTable.Rows)
			{
				systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
			}
			return systemDataTable;
		}

		/// <summary>
		/// Loads the user data into the system data table according to the DataRows in the user data table.
		/// </summary>
		/// <param name="systemDataTable"></param>
		/// <param name="userDataTable"></param>
		/// <returns></returns>
		public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string matchingFieldName, string isDeletedFieldName)
		{
			systemDataTable = SetColumns(systemDataTable, userDataTable);

			foreach (DataRow userDataRow in userDataTable.Rows)
			{
				systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, matchingFieldName, isDeletedFieldName);
			}
			return systemDataTable;
		}

		/// <summary>
		/// Loads the user data into the system data table according to the DataRows in the user data table.
		/// </summary>
		/// <param name="systemDataTable"></param>
		/// <param name="userDataTable"></param>
		/// <param name="id"></param>
		/// <returns></returns>
		public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, int id)
		{
			systemDataTable = SetColumns(systemDataTable, userDataTable);

			DataRow userDataRow = null;
			int userDataTableId = 0;
			foreach (DataRow userDataRow2 in userDataTable.Rows)
			{
				userDataRow = userDataRow2;
				// Every user row's ID must parse as an int, or Convert.ToInt32 throws before any
				// filtering takes place.
				userDataTableId = Convert.ToInt32(userDataRow[idFieldName].ToString());
				if (userDataTableId == id)
				{
					systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
				}
			}
			return systemDataTable;
		}

		/// <summary>
		/// Loads the user data into the system data table according to the DataRows in the user data table.
		/// </summary>
		/// <param name="systemDataTable"></param>
		/// <param name="userDataTable"></param>
		/// <param name="id"></param>
		/// <returns></returns>
		public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, string matchingFieldName, int id, bool isDeleted)
		{
			systemDataTable = SetColumns(systemDataTable, userDataTable);

			DataRow userDataRow = null;
			int userDataTableId = 0;
			bool userDataTableIsDeleted = false;
			foreach (DataRow userDataRow2 in userDataTable.Rows)
			{
				userDataRow = userDataRow2;
				userDataTableId = Convert.ToInt32(userDataRow[matchingFieldName].ToString());
				if (userDataTableId == id)
				{
					// Convert.ToBoolean accepts only "True" or "False" text, in any case. A "1",
					// "0" or blank value throws.
					userDataTableIsDeleted = Convert.ToBoolean(userDataRow[isDeletedFieldName].ToString());
					if (userDataTableIsDeleted == isDeleted)
					{
						systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
					}
				}
			}
			return systemDataTable;
		}

		/// <summary>
		/// Loads the user data into the system data table according to the DataRows in the user data table.
		/// </summary>
		/// <param name="systemDataTable"></param>
		/// <param name="userDataTable"></param>
		/// <param name="isDeletedFieldName"></param>
		/// <param name="idFieldName"></param>
		/// <param name="threadIDFieldName"></param>
		/// <param name="id"></param>
		/// <param name="threadid"></param>
		/// <returns></returns>
		public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, string threadIDFieldName, int id, int threadid)
		{
			systemDataTable = SetColumns(systemDataTable, userDataTable);

			DataRow userDataRow = null;
			int userDataTableId = 0;
			int userDataTableThreadId = 0;
			foreach (DataRow userDataRow2 in userDataTable.Rows)
			{
				userDataRow = userDataRow2;
				userDataTableId = Convert.ToInt32(userDataRow[idFieldName].ToString());
				if (userDataTableId == id)
				{
					userDataTableThreadId = Convert.ToInt32(userDataRow[threadIDFieldName].ToString());
					if (userDataTableThreadId == threadid)
					{
						// The thread ID field is passed as the key for the merge, so matching
						// inside SetUserData uses thread IDs rather than idFieldName.
						systemDataTable = SetUserData(systemDataTable, userDataRow, threadIDFieldName, isDeletedFieldName);
					}
				}
			}
			return systemDataTable;
		}

		public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string tableIdFieldName, string isDeletedFieldName, string idFieldName, string threadIDFieldName, int id, int threadid)
		{
			systemDataTable = SetColumns(systemDataTable, userDataTable);

			DataRow userDataRow = null;
			int userDataTableId = 0;
			int userDataTableThreadId = 0;
			foreach (DataRow userDataRow2 in userDataTable.Rows)
			{
				userDataRow = userDataRow2;
				userDataTableId = Convert.ToInt32(userDataRow[idFieldName].ToString());
				if (userDataTableId == id)
				{
					userDataTableThreadId = Convert.ToInt32(userDataRow[threadIDFieldName].ToString());
					if (userDataTableThreadId == threadid)
					{
						systemDataTable = SetUserData(systemDataTable, userDataRow, tableIdFieldName, isDeletedFieldName);
					}
				}
			}
			return systemDataTable;
		}

		/// <summary>
		/// Loads the user data into the system data table according to the DataRows in the user data table.
		/// </summary>
		/// <param name="systemDataTable"></param>
		/// <param name="userDataTable"></param>
		/// <param name="categoryid"></param>
		/// <returns></returns>
		public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, string categoryIDFieldName, int categoryid)
		{
			systemDataTable = SetColumns(systemDataTable, userDataTable);

			DataRow userDataRow = null;
			int userDataTableCategoryId = 0;
			foreach (DataRow userDataRow2 in userDataTable.Rows)
			{
				userDataRow = userDataRow2;
				userDataTableCategoryId = Convert.ToInt32(userDataRow[categoryIDFieldName].ToString());
				if (userDataTableCategoryId == categoryid)
				{
					systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
				}
			}
			return systemDataTable;
		}

		/// <summary>
		/// Loads the user data into the system data table according to the DataRows in the user data table.
		/// </summary>
		/// <param name="systemDataTable"></param>
		/// <param name="userDataTable"></param>
		/// <param name="name"></param>
		/// <returns></returns>
		public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, string nameFieldName, string name)
		{
			systemDataTable = SetColumns(systemDataTable, userDataTable);

			DataRow userDataRow = null;
			string userDataTableName = "";
			foreach (DataRow userDataRow2 in userDataTable.Rows)
			{
				userDataRow = userDataRow2;
				userDataTableName = userDataRow[nameFieldName].ToString();
				if (userDataTableName == name)
				{
					systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
				}
			}
			return systemDataTable;
		}

		/// <summary>
		/// Loads the user data into the system data table according to the DataRows in the user data table.
		/// </summary>
		/// <param name="systemDataTable"></param>
		/// <param name="userDataTable"></param>
		/// <param name="isDeleted"></param>
		/// <returns></returns>
		public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, bool isDeleted)
		{
			systemDataTable = SetColumns(systemDataTable, userDataTable);

			DataRow userDataRow = null;
			bool userDataTableIsDeleted = false;
			foreach (DataRow userDataRow2 in userDataTable.Rows)
			{
				userDataRow = userDataRow2;
				userDataTableIsDeleted = Convert.ToBoolean(userDataRow[isDeletedFieldName].ToString());
				if (userDataTableIsDeleted == isDeleted)
				{
					systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
				}
			}
			return systemDataTable;
		}

		/// <summary>
		/// Loads the user data into the system data table according to the DataRows in the user data table.
		/// </summary>
		/// <param name="systemDataTable"></param>
		/// <param name="userDataTable"></param>
		/// <param name="isIncluded"></param>
		/// <returns></returns>
		public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, string isIncludedFieldName, bool isIncluded)
		{
			// This loads only the user rows whose is-deleted flag is false and whose included
			// flag equals isIncluded.
			systemDataTable = SetColumns(systemDataTable, userDataTable);

			foreach (DataRow userDataRow in userDataTable.Rows)
			{
				if (Convert.ToBoolean(userDataRow[isDeletedFieldName].ToString()) == false && Convert.ToBoolean(userDataRow[isIncludedFieldName].ToString()) == isIncluded)
				{
					systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
				}
			}
			return systemDataTable;
		}

		/// <summary>
		/// Loads the user data into the system data table according to the DataRows in the user data table.
		/// </summary>
		/// <param name="systemDataTable"></param>
		/// <param name="userDataTable"></param>
		/// <param name="brandIDList"></param>
		/// <param name="delimiter"></param>
		/// <returns></returns>
		public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, string brandIDFieldName, string brandIDList, string delimiter)
		{
			// Each character of delimiter separates IDs. Every piece must parse as an int, because
			// an empty piece from a doubled delimiter makes Convert.ToInt32 throw.
			char[] delimiterChars = delimiter.ToCharArray();
			string[] brandIDs = brandIDList.Split(delimiterChars);

			systemDataTable = SetColumns(systemDataTable, userDataTable);

			DataRow userDataRow = null;
			int userBrandID = 0;
			string brandID = "";
			foreach (DataRow userDataRow2 in userDataTable.Rows)
			{
				userDataRow = userDataRow2;
				userBrandID = Convert.ToInt32(userDataRow[brandIDFieldName].ToString());
				foreach (string brandID2 in brandIDs)
				{
					brandID = brandID2;
					if (userBrandID == Convert.ToInt32(brandID))
					{
						systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
						// Stop at the first brand match so that a row listed twice is merged only
						// once.
						break;
					}
				}
			}
			return systemDataTable;
		}

		/// <summary>
		/// Sets the data in the user data row into the system data table.
		/// </summary>
		/// <param name="systemDataTable"></param>
		/// <param name="userDataRow"></param>
		/// <returns></returns>
		public DataTable SetUserData(DataTable systemDataTable, DataRow userDataRow, string idFieldName, string isDeletedFieldName)
		{
			if (systemDataTable != null && userDataRow != null)
			{
				DataRow systemDataRow = null;
				// UNKNOWN falls through every case, so the row is ignored.
				switch (getChangeCode(userDataRow))
				{
					case ChangeCode.ADD:
						// If the key already exists, the ADD is turned into a CHANGE and
						// re-dispatched, so an ADD never duplicates an ID.
						if (dataRowExists(systemDataTable, userDataRow, idFieldName))
						{
							userDataRow[FIELD_CHANGECODE] = "CHANGE";
							systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
						}
						else
						{
							systemDataTable = addDataRow(systemDataTable, userDataRow);
						}
						break;
					case ChangeCode.CHANGE:
						systemDataRow = getDataRow(systemDataTable, idFieldName, Convert.ToInt32(userDataRow[idFieldName].ToString()));
						if (systemDataRow != null)
						{
							systemDataTable = updateDataRow(systemDataTable, userDataRow, systemDataRow);
						}
						else
						{
							// A CHANGE with no target row falls back to ADD. The recursive result
							// is not assigned, but the same table instance is mutated.
							userDataRow[FIELD_CHANGECODE] = ChangeCode.ADD;
							SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
						}
						break;
					case ChangeCode.DELETE:
						systemDataRow = getDataRow(systemDataTable, idFieldName, Convert.ToInt32(userDataRow[idFieldName].ToString()));
						if (systemDataRow != null)
						{
							systemDataTable = deleteDataRow(systemDataTable, systemDataRow, isDeletedFieldName);
						}
						else
						{
							// A DELETE with no target row is added instead of ignored. This means
							// a user-side delete of a row absent from system data still appears in
							// the merged table.
							userDataRow[FIELD_CHANGECODE] = ChangeCode.ADD;
							SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
						}
						break;
				}
			}
			return systemDataTable;
		}

		/// <summary>
		/// Sets the data in the user data row into the system data table.
		/// </summary>
		/// <param name="systemDataTable"></param>
		/// <param name="userDataRow"></param>
		/// <returns></returns>
		public DataTable SetUserData(DataTable systemDataTable, DataRow userDataRow, string idFieldName, string matchingFieldName, string isDeletedFieldName)
		{
			if (systemDataTable != null && userDataRow != null)
			{
				DataRow systemDataRow = null;
				switch (getChangeCode(userDataRow))
				{
					case ChangeCode.ADD:
						// An existing match is checked on both the ID and the matching field
						// before the ADD is downgraded to CHANGE.
						if (dataRowExists(systemDataTable, userDataRow, idFieldName, matchingFieldName))
						{
							userDataRow[FIELD_CHANGECODE] = "CHANGE";
							systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, matchingFieldName, isDeletedFieldName);
						}
						else
						{
							systemDataTable = addDataRow(systemDataTable, userDataRow);
						}
						break;
					case ChangeCode.CHANGE:
						// The lookup falls back to ID-only when the matching field is not an
						// integer, for example when it is blank.
						if (isNumber(userDataRow[matchingFieldName].ToString()))
						{
							systemDataRow = getDataRow(systemDataTable, idFieldName, Convert.ToInt32(userDataRow[idFieldName].ToString()), matchingFieldName, Convert.ToInt32(userDataRow[matchingFieldName].ToString()));
						}
						else
						{
							systemDataRow = getDataRow(systemDataTable, idFieldName, Convert.ToInt32(userDataRow[idFieldName].ToString()));
						}

						if (systemDataRow != null)
						{
							systemDataTable = updateDataRow(systemDataTable, userDataRow, systemDataRow, matchingFieldName);
						}
						else
						{
							userDataRow[FIELD_CHANGECODE] = ChangeCode.ADD;
							SetUserData(systemDataTable, userDataRow, idFieldName, matchingFieldName, isDeletedFieldName);
						}
						break;
					case ChangeCode.DELETE:
						if (isNumber(userDataRow[matchingFieldName].ToString()))
						{
							systemDataRow = getDataRow(systemDataTable, idFieldName, Convert.ToInt32(userDataRow[idFieldName].ToString()), matchingFieldName, Convert.ToInt32(userDataRow[matchingFieldName].ToString()));
						}
						else
						{
							systemDataRow = getDataRow(systemDataTable, idFieldName, Convert.ToInt32(userDataRow[idFieldName].ToString()));
						}

						if (systemDataRow != null)
						{
							systemDataTable = deleteDataRow(systemDataTable, systemDataRow, isDeletedFieldName);
						}
						else
						{
							userDataRow[FIELD_CHANGECODE] = ChangeCode.ADD;
							SetUserData(systemDataTable, userDataRow, idFieldName, matchingFieldName, isDeletedFieldName);
						}
						break;
				}
			}
			return systemDataTable;
		}

		/// <summary>
		/// Loads the system data into the user data table according to the DataRows in the system data table.
		/// </summary>
		/// <param name="userDataTable"></param>
		/// <param name="systemDataTable"></param>
		/// <returns></returns>
		public DataTable LoadSystemData(DataTable userDataTable, DataTable systemDataTable, string idFieldName, string isDeletedFieldName)
		{
			userDataTable = SetColumns(userDataTable, systemDataTable);

			foreach (DataRow systemDataRow in systemDataTable.Rows)
			{
				userDataTable = SetSystemData(userDataTable, systemDataRow, idFieldName, isDeletedFieldName);
			}
			return userDataTable;
		}

		/// <summary>
		/// Loads the system data into the user data table according to the DataRows in the system data table.
		/// </summary>
		/// <param name="userDataTable"></param>
		/// <param name="systemDataTable"></param>
		/// <returns></returns>
		public DataTable LoadSystemData(DataTable userDataTable, DataTable systemDataTable, string idFieldName, string matchingFieldName, string isDeletedFieldName)
		{
			userDataTable = SetColumns(userDataTable, systemDataTable);

			foreach (DataRow systemDataRow in systemDataTable.Rows)
			{
				userDataTable = SetSystemData(userDataTable, systemDataRow, idFieldName, matchingFieldName, isDeletedFieldName);
			}
			return userDataTable;
		}

		/// <summary>
		/// Loads the system data into the user data table according to the DataRows in the system data table.
		/// </summary>
		/// <param name="systemDataTable"></param>
		/// <param name="userDataTable"></param>
		/// <param name="id"></param>
		/// <returns></returns>
		public DataTable LoadSystemData(DataTable userDataTable, DataTable systemDataTable, string idFieldName, string isDeletedFieldName, int id)
		{
			userDataTable = SetColumns(userDataTable, systemDataTable);

			foreach (DataRow systemDataRow in systemDataTable.Rows)
			{
				userDataTable = SetSystemData(userDataTable, systemDataRow, idFieldName, isDeletedFieldName, id);
			}
			return userDataTable;
		}

		/// <summary>
		/// Loads the system data into the user data table according to the DataRows in the system data table.
		/// </summary>
		/// <param name="systemDataTable"></param>
		/// <param name="userDataTable"></param>
		/// <param name="id"></param>
		/// <returns></returns>
		public DataTable LoadSystemData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, string matchingFieldName, int id, bool isDeleted)
		{
			systemDataTable = SetColumns(systemDataTable, userDataTable);

			DataRow systemDataRow = null;
			int systemDataTableId = 0;
			bool systemDataTableIsDeleted = false;

			foreach (DataRow systemDataRow2 in systemDataTable.Rows)
			{
				systemDataRow = systemDataRow2;
				systemDataTableId = Convert.ToInt32(systemDataRow[matchingFieldName].ToString());
				if (systemDataTableId == id)
				{
					systemDataTableIsDeleted = Convert.ToBoolean(systemDataRow[isDeletedFieldName].ToString());
					if (systemDataTableIsDeleted == isDeleted)
					{
						// SetSystemData merges into the user table in place. This method returns
						// the system table.
						SetSystemData(userDataTable, systemDataRow, idFieldName, isDeletedFieldName);
					}
				}
			}
			return systemDataTable;
		}

		public DataTable LoadSystemData(DataTable systemDataTable, DataTable userDataTable, string tableIdFieldName, string isDeletedFieldName, string idFieldName, string threadIDFieldName, int id, int threadid)
		{
			systemDataTable = SetColumns(systemDataTable, userDataTable);

			DataRow systemDataRow = null;
			int systemDataTableId = 0;
			int systemDataTableThreadId = 0;

			foreach (DataRow systemDataRow2 in systemDataTable.Rows)
			{
				systemDataRow = systemDataRow2;
				systemDataTableId = Convert.ToInt32(systemDataRow[idFieldName].ToString());
				if (systemDataTableId == id)
				{
					systemDataTableThreadId = Convert.ToInt32(systemDataRow[threadIDFieldName].ToString());
					if (systemDataTableThreadId == threadid)
					{
						SetSystemData(userDataTable, systemDataRow, tableIdFieldName, isDeletedFieldName);
					}
				}
			}
			return systemDataTable;
		}

		public DataTable LoadSystemData(DataTable systemDataTable, DataTable userDataTable, string tableIdFieldName, string isDeletedFieldName, string idFieldName, string categoryItemIDFieldName, string keywordIDFieldName, int id, int categoryItemID, int keywordID)
		{
			systemDataTable = SetColumns(systemDataTable, userDataTable);

			DataRow systemDataRow = null;
			int systemDataTableId = 0;
			int systemDataTableCategoryItemId = 0;
			int systemDataTableKeywordId = 0;

			foreach (DataRow systemDataRow2 in systemDataTable.Rows)
			{
				systemDataRow = systemDataRow2;
				systemDataTableId = Convert.ToInt32(systemDataRow[idFieldName].ToString());
				systemDataTableCategoryItemId = Convert.ToInt32(systemDataRow[categoryItemIDFieldName].ToString());
				systemDataTableKeywordId = Convert.ToInt32(systemDataRow[keywordIDFieldName].ToString());
				// Only system rows matching all three keys are merged, and the matched values are
				// forwarded as the key arguments.
				if ((systemDataTableId == id && systemDataTableCategoryItemId == categoryItemID) && (systemDataTableKeywordId == keywordID))
				{
					SetSystemData(userDataTable, systemDataRow, tableIdFieldName, isDeletedFieldName, categoryItemIDFieldName, keywordIDFieldName, systemDataTableId, systemDataTableCategoryItemId, systemDataTableKeywordId);
				}
			}
			return systemDataTable;
		}

		public DataTable LoadSystemData(DataTable systemDataTable, DataTable userDataTable, string tableIdFieldName, string isDeletedFieldName, string idFieldName, string categoryItemIDFieldName, string keywordIDFieldName)
		{
			systemDataTable = SetColumns(systemDataTable, userDataTable);

			DataRow systemDataRow = null;
			int systemDataTableId = 0;
			int systemDataTableCategoryItemId = 0;
			int systemDataTableKeywordId = 0;
			bool systemDataRowExistsInUserData = false;

			foreach (DataRow systemDataRow2 in systemDataTable.Rows)
			{
				systemDataRow = systemDataRow2;
				systemDataTableId = Convert.ToInt32(systemDataRow[idFieldName].ToString());
				systemDataTableCategoryItemId = Convert.ToInt32(systemDataRow[categoryItemIDFieldName].ToString());
				systemDataTableKeywordId = Convert.ToInt32(systemDataRow[keywordIDFieldName].ToString());

				// The system row is merged into the user table only when the user table already
				// has a row with the same ID, category item and keyword. The user table is merged
				// in place and the system table is returned.
				systemDataRowExistsInUserData = exists(userDataTable, systemDataRow, idFieldName, categoryItemIDFieldName, keywordIDFieldName);
				if (systemDataRowExistsInUserData)
				{
					SetSystemData(userDataTable, systemDataRow, tableIdFieldName, isDeletedFieldName, categoryItemIDFieldName, keywordIDFieldName, systemDataTableId, systemDataTableCategoryItemId, systemDataTableKeywordId);
				}
			}
			return systemDataTable;
		}
		
		/// <summary>
		/// Sets the data in the system data row into the user data table.
		/// </summary>
		/// <param name="userDataTable"></param>
		/// <param name="systemDataRow"></param>
		/// <returns></returns>
		public DataTable SetSystemData(DataTable userDataTable, DataRow systemDataRow, string idFieldName, string isDeletedFieldName)
		{
			if (userDataTable != null && systemDataRow != null)
			{
				DataRow userDataRow = null;
				switch (getChangeCode(systemDataRow))
				{
					case ChangeCode.ADD:
						if (dataRowExists(userDataTable, systemDataRow, idFieldName))
						{
							systemDataRow[FIELD_CHANGECODE] = "CHANGE";
							userDataTable = SetSystemData(userDataTable, systemDataRow, idFieldName, isDeletedFieldName);
						}
						else
						{
							userDataTable = addDataRow(userDataTable, systemDataRow);
						}
						break;
					case ChangeCode.CHANGE:
						userDataRow = getDataRow(userDataTable, idFieldName, Convert.ToInt32(systemDataRow[idFieldName].ToString()));
						if (userDataRow != null)
						{
							updateDataRow(userDataTable, systemDataRow, userDataRow);
						}
						else
						{
							systemDataRow[FIELD_CHANGECODE] = ChangeCode.ADD;
							SetSystemData(userDataTable, systemDataRow, idFieldName, isDeletedFieldName);
						}
						break;
					case ChangeCode.DELETE:
						userDataRow = getDataRow(userDataTable, idFieldName, Convert.ToInt32(systemDataRow[idFieldName].ToString()));
						if (userDataRow != null)
						{
							deleteDataRow(userDataTable, userDataRow, isDeletedFieldName);
						}
						else
						{
							systemDataRow[FIELD_CHANGECODE] = ChangeCode.ADD;
							SetSystemData(userDataTable, systemDataRow, idFieldName, isDeletedFieldName);
						}
						break;
				}
			}
			return userDataTable;
		}

		/// <summary>
		/// Sets the data in the system data row into the user data table.
		/// </summary>
		/// <param name="userDataTable"></param>
		/// <param name="systemDataRow"></param>
		/// <returns></returns>
		public DataTable SetSystemData(DataTable userDataTable, DataRow systemDataRow, string idFieldName, string matchingFieldName, string isDeletedFieldName)
		{
			if (userDataTable != null && systemDataRow != null)
			{
				DataRow userDataRow = null;
				switch (getChangeCode(systemDataRow))
				{
					case ChangeCode.ADD:
						if (dataRowExists(userDataTable, systemDataRow, idFieldName, matchingFieldName))
						{
							systemDataRow[FIELD_CHANGECODE] = "CHANGE";
							userDataTable = SetSystemData(userDataTable, systemDataRow, idFieldName, matchingFieldName, isDeletedFieldName);
						}
						else
						{
							userDataTable = addDataRow(userDataTable, systemDataRow);
						}
						break;
					case ChangeCode.CHANGE:
						userDataRow = getDataRow(userDataTable, idFieldName, Convert.ToInt32(systemDataRow[idFieldName].ToString()), matchingFieldName, Convert.ToInt32(systemDataRow[matchingFieldName].ToString()));
						if (userDataRow != null)
						{
							userDataTable = updateDataRow(userDataTable, systemDataRow, userDataRow);
						}
						else
						{
							systemDataRow[FIELD_CHANGECODE] = ChangeCode.ADD;
							SetSystemData(userDataTable, systemDataRow, idFieldName, matchingFieldName, isDeletedFieldName);
						}
						break;
					case ChangeCode.DELETE:
						userDataRow = getDataRow(userDataTable, idFieldName, Convert.ToInt32(systemDataRow[idFieldName].ToString()), matchingFieldName, Convert.ToInt32(systemDataRow[matchingFieldName].ToString()));
						if (userDataRow != null)
						{
							userDataTable = deleteDataRow(userDataTable, userDataRow, isDeletedFieldName);
						}
						else
						{
							systemDataRow[FIELD_CHANGECODE] = ChangeCode.ADD;
							SetSystemData(userDataTable, systemDataRow, idFieldName, matchingFieldName, isDeletedFieldName);
						}
						break;
				}
			}
			return userDataTable;
		}

		/// <summary>
		/// Sets the data in the system data row into the user data table.
		/// </summary>
		/// <param name="userDataTable"></param>
		/// <param name="systemDataRow"></param>
		/// <returns></returns>
		public DataTable SetSystemData(DataTable userDataTable, DataRow systemDataRow, string idFieldName, string isDeletedFieldName, int id)
		{
			if (userDataTable != null && systemDataRow != null)
			{
				DataRow userDataRow = null;
				switch (getChangeCode(systemDataRow))
				{
					case ChangeCode.ADD:
						if (dataRowExists(userDataTable, systemDataRow, idFieldName))
						{
							systemDataRow[FIELD_CHANGECODE] = "CHANGE";
							userDataTable = SetSystemData(userDataTable, systemDataRow, idFieldName, isDeletedFieldName, id);
						}
						else
						{
							userDataTable = addDataRow(userDataTable, systemDataRow);
						}
						break;
					case ChangeCode.CHANGE:
						userDataRow = getDataRow(userDataTable, idFieldName, Convert.ToInt32(systemDataRow[idFieldName].ToString()));
						if (userDataRow != null)
						{
							updateDataRow(userDataTable, systemDataRow, userDataRow);
						}
						else
						{
							systemDataRow[FIELD_CHANGECODE] = ChangeCode.ADD;
							SetSystemData(userDataTable, systemDataRow, idFieldName, isDeletedFieldName, id);
						}
						break;
					case ChangeCode.DELETE:
						userDataRow = getDataRow(userDataTable, idFieldName, Convert.ToInt32(systemDataRow[idFieldName].ToString()));
						if (userDataRow != null)
						{
							deleteDataRow(userDataTable, userDataRow, isDeletedFieldName);
						}
						else
						{
							systemDataRow[FIELD_CHANGECODE] = ChangeCode.ADD;
							SetSystemData(userDataTable, systemDataRow, idFieldName, isDeletedFieldName, id);
						}
						break;
				}
			}
			return userDataTable;
		}

		public DataTable SetSystemData(DataTable userDataTable, DataRow systemDataRow, string idFieldName, string isDeletedFieldName, string categoryItemIDFieldName, string keywordIDFieldName, int id, int categoryItemID, int keywordID)
		{
			if (userDataTable != null && systemDataRow != null)
			{
				DataRow userDataRow = null;
				switch (getChangeCode(systemDataRow))
				{
					case ChangeCode.ADD:
						if (dataRowExists(userDataTable, systemDataRow, idFieldName, categoryItemIDFieldName, keywordIDFieldName))
						{
							systemDataRow[FIELD_CHANGECODE] = "CHANGE";
							userDataTable = SetSystemData(userDataTable, systemDataRow, idFieldName, isDeletedFieldName, categoryItemIDFieldName, keywordIDFieldName, id, categoryItemID, keywordID);
						}
						else
						{
							userDataTable = addDataRow(userDataTable, systemDataRow);
						}
						break;
					case ChangeCode.CHANGE:
						userDataRow = getDataRow(userDataTable, idFieldName, Convert.ToInt32(systemDataRow[idFieldName].ToString()), categoryItemIDFieldName, Convert.ToInt32(systemDataRow[categoryItemIDFieldName].ToString()), keywordIDFieldName, Convert.ToInt32(systemDataRow[keywordIDFieldName].ToString()));
						if (userDataRow != null)
						{
							updateDataRow(userDataTable, systemDataRow, userDataRow);
						}
						else
						{
							systemDataRow[FIELD_CHANGECODE] = ChangeCode.ADD;
							SetSystemData(userDataTable, systemDataRow, idFieldName, isDeletedFieldName, categoryItemIDFieldName, keywordIDFieldName, id, categoryItemID, keywordID);
						}
						break;
					case ChangeCode.DELETE:
						userDataRow = getDataRow(userDataTable, idFieldName, Convert.ToInt32(systemDataRow[idFieldName].ToString()), categoryItemIDFieldName, Convert.ToInt32(systemDataRow[categoryItemIDFieldName].ToString()), keywordIDFieldName, Convert.ToInt32(systemDataRow[keywordIDFieldName].ToString()));
						if (userDataRow != null)
						{
							deleteDataRow(userDataTable, userDataRow, isDeletedFieldName);
						}
						else
						{
							systemDataRow[FIELD_CHANGECODE] = ChangeCode.ADD;
							SetSystemData(userDataTable, systemDataRow, idFieldName, isDeletedFieldName, categoryItemIDFieldName, keywordIDFieldName, id, categoryItemID, keywordID);
						}
						break;
				}
			}
			return userDataTable;
		}

		/// <summary>
		/// Returns whether the datarow exists in the other datatable.
		/// </summary>
		/// <param name="systemDataTable"></param>
		/// <param name="userDataRow"></param>
		/// <param name="idFieldName"></param>
		/// <returns></returns>
		private bool exists(DataTable systemDataTable, DataRow userDataRow, string idFieldName)
		{
			bool exists = false;
			// The value is quoted as a string literal. A value containing an apostrophe would
			// break the filter expression.
			DataRow[] rows = systemDataTable.Select(idFieldName + " = '" + userDataRow[idFieldName].ToString() + "'");
			if (rows.Length > 0)
			{
				exists = true;
			}
			return exists;
		}

		/// <summary>
		/// Returns whether the datarow exists in the other datatable.
		/// </summary>
		/// <param name="systemDataTable"></param>
		/// <param name="userDataRow"></param>
		/// <param name="idFieldName"></param>
		/// <param name="matchingFieldName"></param>
		/// <returns></returns>
		private bool exists(DataTable systemDataTable, DataRow userDataRow, string idFieldName, string matchingFieldName)
		{
			bool exists = false;
			string id = "";
			if (userDataRow.Table.Columns.Contains(idFieldName))
			{
				if (!string.IsNullOrEmpty(userDataRow[idFieldName].ToString()))
					id = userDataRow[idFieldName].ToString();
			}

			string matchingid = "";
			if (userDataRow.Table.Columns.Contains(matchingFieldName))
			{
				if (!string.IsNullOrEmpty(userDataRow[matchingFieldName].ToString()))
					matchingid = userDataRow[matchingFieldName].ToString();
			}

			string selectStatement = "";
			// If the ID is empty, the filter starts with " AND ", which is not a valid expression.
			// If both the ID and the matching value are empty, Select gets an empty filter and
			// returns every row.
			if (!string.IsNullOrEmpty(id))
				selectStatement = idFieldName + " = " + id;

			if (!string.IsNullOrEmpty(matchingid))
				selectStatement = selectStatement + SQLSCRIPT_AND + matchingFieldName + SQLSCRIPT_EQUALS + matchingid;

			DataRow[] rows = systemDataTable.Select(selectStatement);
			if (rows.Length > 0)
			{
				exists = true;
			}
			return exists;
		}

		/// <summary>
		/// Returns whether the datarow exists in the other datatable.
		/// </summary>
		/// <param name="systemDataTable"></param>
		/// <param name="userDataRow"></param>
		/// <param name="idFieldName"></param>
		/// <param name="matchingFieldName"></param>
		/// <returns></returns>
		private bool exists(DataTable systemDataTable, DataRow userDataRow, string idFieldName, string matchingFieldName, string secondmatchingFieldName)
		{
			bool exists = false;
			DataRow[] rows = null;
			// Filters are built only from the matching fields that are non-empty. If all of them
			// are empty, rows stays null and the method returns false.
			if (!string.IsNullOrEmpty(userDataRow[matchingFieldName].ToString()) && !string.IsNullOrEmpty(userDataRow[secondmatchingFieldName].ToString()))
			{
				rows = systemDataTable.Select(idFieldName + " = '" + userDataRow[idFieldName].ToString() + "'"
					+ " AND " + matchingFieldName + " = '" + userDataRow[matchingFieldName].ToString() + "'"
					+ " AND " + secondmatchingFieldName + " = '" + userDataRow[secondmatchingFieldName].ToString() + "'");
			}
			else if (!string.IsNullOrEmpty(userDataRow[matchingFieldName].ToString()))
			{
				rows = systemDataTable.Select(idFieldName + " = '" + userDataRow[idFieldName].ToString() + "'"
					+ " AND " + matchingFieldName + " = '" + userDataRow[matchingFieldName].ToString() + "'");
			}
			else if (!string.IsNullOrEmpty(userDataRow[secondmatchingFieldName].ToString()))
			{
				rows = systemDataTable.Select(idFieldName + " = '" + userDataRow[idFieldName].ToString() + "'"
					+ " AND " + secondmatchingFieldName + " = '" + userDataRow[secondmatchingFieldName].ToString() + "'");
			}

			if (rows != null && rows.Length > 0)
			{
				exists = true;
			}
			return exists;
		}

		/// <summary>
		/// Returns whether the datarow exists in the other datatable.
		/// </summary>
		/// <param name="systemDataTable"></param>
		/// <param name="userDataRow"></param>
		/// <param name="idFieldName"></param>
		/// <param name="matchingFieldName"></param>
		/// <returns></returns>
		private bool exists(DataTable systemDataTable, DataRow userDataRow, string idFieldName, string matchingFieldName, string secondmatchingFieldName, string thirdmatchingFieldName)
		{
			bool exists = false;
			DataRow[] rows = null;
			if (!string.IsNullOrEmpty(userDataRow[matchingFieldName].ToString()) && !string.IsNullOrEmpty(userDataRow[secondmatchingFieldName].ToString())
				&& !string.IsNullOrEmpty(userDataRow[thirdmatchingFieldName].ToString()))
			{
				rows = systemDataTable.Select(idFieldName + " = '" + userDataRow[idFieldName].ToString() + "'"
					+ " AND " + matchingFieldName + " = '" + userDataRow[matchingFieldName].ToString() + "'"
					+ " AND " + secondmatchingFieldName + " = '" + userDataRow[secondmatchingFieldName].ToString() + "'"
					+ " AND " + thirdmatchingFieldName + " = '" + userDataRow[thirdmatchingFieldName].ToString() + "'");
			}
			else if (!string.IsNullOrEmpty(userDataRow[matchingFieldName].ToString()) && !string.IsNullOrEmpty(userDataRow[secondmatchingFieldName].ToString()))
			{
				rows = systemDataTable.Select(idFieldName + " = '" + userDataRow[idFieldName].ToString() + "'"
					+ " AND " + matchingFieldName + " = '" + userDataRow[matchingFieldName].ToString() + "'"
					+ " AND " + secondmatchingFieldName + " = '" + userDataRow[secondmatchingFieldName].ToString() + "'");
			}
			else if (!string.IsNullOrEmpty(userDataRow[matchingFieldName].ToString()))
			{
				rows = systemDataTable.Select(idFieldName + " = '" + userDataRow[idFieldName].ToString() + "'"
					+ " AND " + matchingFieldName + " = '" + userDataRow[matchingFieldName].ToString() + "'");
			}
			else if (!string.IsNullOrEmpty(userDataRow[secondmatchingFieldName].ToString()))
			{
				rows = systemDataTable.Select(idFieldName + " = '" + userDataRow[idFieldName].ToString() + "'"
					+ " AND " + secondmatchingFieldName + " = '" + userDataRow[secondmatchingFieldName].ToString() + "'");
			}

			if (rows != null && rows.Length > 0)
			{
				exists = true;
			}
			return exists;
		}

		/// <summary>
		/// Adds the datarow to the datatable.
		/// </summary>
		/// <param name="dataTable"></param>
		/// <param name="dataRow"></param>
		/// <returns></returns>
		private DataTable addDataRow(DataTable dataTable, DataRow dataRow)
		{
			// The new row takes only the columns this table has. Columns missing from the source
			// keep their defaults. Each copied value is first decoded for display in the source
			// row itself.
			DataRow cloneDataRow = dataTable.NewRow();
			for (int i = 0; i < dataTable.Columns.Count; i++)
			{
				string fieldName = dataTable.Columns[i].ColumnName;
				if (dataRow.Table.Columns.Contains(fieldName))
				{
					// This writes the decoded text back into the source row, so the source row is
					// altered as a side effect.
					dataRow = changeSpecialCharactersForDisplay(dataRow, fieldName);

					cloneDataRow[fieldName] = dataRow[fieldName];
				}
			}

			dataTable.Rows.Add(cloneDataRow);
			return dataTable;
		}

		/// <summary>
		/// Updates the datarow to the datatable.
		/// </summary>
		/// <param name="dataTable"></param>
		/// <param name="dataRow"></param>
		/// <param name="existingDataRow"></param>
		/// <returns></returns>
		private DataTable updateDataRow(DataTable dataTable, DataRow dataRow, DataRow existingDataRow)
		{
			if (existingDataRow != null)
			{
				for (int i = 0; i < existingDataRow.Table.Columns.Count; i++)
				{
					// The column name comes from dataTable but the count comes from
					// existingDataRow.Table. These are assumed to be the same table, or at least
					// to share column order and count.
					string fieldName = dataTable.Columns[i].ColumnName;
					if (dataRow.Table.Columns.Contains(fieldName))
					{
						dataRow = changeSpecialCharactersForDisplay(dataRow, fieldName);

						bool writeData = false;
						// Image columns are only overwritten by non-empty values, so an empty
						// incoming image never clears an existing one.
						if (fieldName.ToLower().Contains("embeddedimage") || fieldName.ToLower().Contains("imagefilename"))
						{
							if (!string.IsNullOrEmpty(dataRow[fieldName].ToString()))
							{
								writeData = true;
							}
						}
						else
						{
							writeData = true;
						}

						if (writeData)
						{
							existingDataRow[fieldName] = dataRow[fieldName];
						}
					}
				}
			}
			return dataTable;
		}

		/// <summary>
		/// Updates the datarow to the datatable.
		/// </summary>
		/// <param name="dataTable"></param>
		/// <param name="dataRow"></param>
		/// <param name="existingDataRow"></param>
		/// <param name="matchingFieldName"></param>
		/// <returns></returns>
		private DataTable updateDataRow(DataTable dataTable, DataRow dataRow, DataRow existingDataRow, string matchingFieldName)
		{
			if (existingDataRow != null)
			{
				for (int i = 0; i < existingDataRow.Table.Columns.Count; i++)
				{
					string fieldName = dataTable.Columns[i].ColumnName;
					if (dataRow.Table.Columns.Contains(fieldName))
					{
						dataRow = changeSpecialCharactersForDisplay(dataRow, fieldName);

						bool writeData = false;
						// An empty matching-field value does not overwrite the existing key value.
						if (fieldName == matchingFieldName)
						{
							if (!string.IsNullOrEmpty(dataRow[fieldName].ToString()))
							{
								writeData = true;
							}
						}
						else if (fieldName.ToLower().Contains("embeddedimage") || fieldName.ToLower().Contains("imagefilename"))
						{
							if (!string.IsNullOrEmpty(dataRow[fieldName].ToString()))
							{
								writeData = true;
							}
						}
						else
						{
							writeData = true;
						}

						if (writeData)
						{
							existingDataRow[fieldName] = dataRow[fieldName];
						}
					}
				}
			}
			return dataTable;
		}

		/// <summary>
		/// Deletes the datarow in the datatable.
		/// </summary>
		/// <param name="dataTable"></param>
		/// <param name="dataRow"></param>
		/// <param name="isDeletedFieldName"></param>
		/// <returns></returns>
		private DataTable deleteDataRow(DataTable dataTable, DataRow dataRow, string isDeletedFieldName)
		{
			if (dataRow != null)
			{
				// If the table has an is-deleted column, the delete is soft and the row stays in
				// the table. Only tables without that column get DataRow.Delete.
				if (dataTable.Columns.Contains(isDeletedFieldName))
				{
					dataRow[isDeletedFieldName] = true;
				}
				else
				{
					dataRow.Delete();
				}
			}
			return dataTable;
		}

		/// <summary>
		/// Gets the change code related to the data row.
		/// </summary>
		/// <param name="dataRow"></param>
		/// <returns></returns>
		private ChangeCode getChangeCode(DataRow dataRow)
		{
			ChangeCode changeCode = ChangeCode.UNKNOWN;
			if (dataRow[FIELD_CHANGECODE].ToString() != "")
			{
				// Enum.Parse is case-sensitive here and throws on any text that is not an enum
				// name. The ChangeCode value written back elsewhere is stored through its ToString
				// form, such as "ADD", so it parses back.
				changeCode = (ChangeCode)Enum.Parse(typeof(ChangeCode), dataRow[FIELD_CHANGECODE].ToString());
			}
			else
			{
				// A blank change code is treated as ADD, so rows with no code are inserted, or
				// become updates when the key already exists.
				changeCode = ChangeCode.ADD;
			}
			return changeCode;
		}

		/// <summary>
		/// Returns whether the datarow exists in the other datatable.
		/// </summary>
		/// <param name="dataTable"></param>
		/// <param name="dataRow"></param>
		/// <param name="idFieldName"></param>
		/// <returns></returns>
		private bool dataRowExists(DataTable dataTable, DataRow dataRow, string idFieldName)
		{
			bool exists = false;
			DataRow[] rows = dataTable.Select(idFieldName + " = '" + dataRow[idFieldName].ToString() + "'");
			if (!(rows == null || rows.Length <= 0))
			{
				exists = true;
			}
			return exists;
		}

		/// <summary>
		/// Returns whether the datarow exists in the other datatable.
		/// </summary>
		/// <param name="dataTable"></param>
		/// <param name="dataRow"></param>
		/// <param name="idFieldName"></param>
		/// <param name="matchingFieldName"></param>
		/// <returns></returns>
		private bool dataRowExists(DataTable dataTable, DataRow dataRow, string idFieldName, string matchingFieldName)
		{
			bool exists = false;
			DataRow[] rows = dataTable.Select(idFieldName + " = '" + dataRow[idFieldName].ToString() + "'"
				+ " AND " + matchingFieldName + " = '" + dataRow[matchingFieldName].ToString() + "'");
			if (!(rows == null || rows.Length <= 0))
			{
				exists = true;
			}
			return exists;
		}

		/// <summary>
		/// Returns whether the datarow exists in the other datatable.
		/// </summary>
		/// <param name="dataTable"></param>
		/// <param name="dataRow"></param>
		/// <param name="idFieldName"></param>
		/// <param name="categoryItemIDFieldName"></param>
		/// <param name="keywordIDFieldName"></param>
		/// <returns></returns>
		private bool dataRowExists(DataTable dataTable, DataRow dataRow, string idFieldName, string categoryItemIDFieldName, string keywordIDFieldName)
		{
			bool exists = false;
			DataRow[] rows = dataTable.Select(idFieldName + " = '" + dataRow[idFieldName].ToString() + "'"
				+ " AND " + categoryItemIDFieldName + " = '" + dataRow[categoryItemIDFieldName].ToString() + "'"
				+ " AND " + keywordIDFieldName + " = '" + dataRow[keywordIDFieldName].ToString() + "'");
			if (!(rows == null || rows.Length <= 0))
			{
				exists = true;
			}
			return exists;
		}

		public string GetChartXML(string filePath)
		{
			string chartXML = GetChartXML(filePath, true);
			return chartXML;
		}

		public string GetChartXML(string filePath, bool alertOfCorruptedFile)
		{
			string chartXML = "";
			string errMsg = "";
			string errCaption = "";

			if (filePath != "")
			{
				FileFunctions fileFunctions = new FileFunctions();
				if (fileFunctions.IsExistingFile(filePath))
				{
					bool useCompression = true;
					bool useEncryption = true;
					try
					{
						// Chart files are always read as compressed and encrypted. A file saved
						// without both settings fails to open here.
						chartXML = fileFunctions.OpenFile(filePath, useCompression, useEncryption);
					}
					catch (QuanoLix.easySuite.IOFunctions.EncryptDecrypt.InvalidQueryStringException invalidQueryStringEx)
					{
						// Only the corrupted-data error can be silenced. Any other failure always
						// shows a message box.
						if (alertOfCorruptedFile == true)
						{
							errMsg = "The file (" + filePath + ") has been corrupted and cannot be opened.";
							errCaption = "Corrupted File";
							displayMessage(errMsg, errCaption, System.Windows.Forms.MessageBoxButtons.OK);
						}

						string message = invalidQueryStringEx.Message;
						chartXML = "";
					}
					catch (Exception ex)
					{
						errMsg = "The file (" + filePath + ") cannot be opened.";
						errCaption = "Unable to Open File";
						displayMessage(errMsg, errCaption, System.Windows.Forms.MessageBoxButtons.OK);

						string message = ex.Message;
						chartXML = "";
					}
				}

				// This runs even when the file is missing or failed to load, so it then returns an
				// empty string.
				chartXML = UpdateChartXML(chartXML);

				fileFunctions = null;
			}
			return chartXML;
		}

		public string UpdateChartXML(string chartXML)
		{
			string newChartXML = chartXML;
			// Older chart XML uses THREADTYPEDISPLAYNAME, and it is renamed on every load so
			// callers only see BRANDDISPLAYNAME.
			newChartXML = newChartXML.Replace("THREADTYPEDISPLAYNAME", "BRANDDISPLAYNAME");
			return newChartXML;
		}
	
		#region Reusable Functions
		/// <summary>
		/// Gets the datarow for the associated matchingEntityID.
		/// </summary>
		/// <param name="dataTable"></param>
		/// <param name="idFieldName"></param>
		/// <param name="id"></param>
		/// <returns></returns>
		private DataRow getDataRow(DataTable dataTable, string idFieldName, int id)
		{
			DataRow row = null;

			// The ID is quoted, so it relies on DataTable expression type coercion against the
			// column type.
			DataRow[] rows = dataTable.Select(idFieldName + " = '" + id + "'");
			if (rows.Length > 0)
			{
				row = rows[0];
			}

			return row;
		}

		/// <summary>
		/// Gets the matching datarow for the associated matchingEntityID.
		/// </summary>
		/// <param name="dataTable"></param>
		/// <param name="idFieldName"></param>
		/// <param name="id"></param>
		/// <returns></returns>
		private DataRow getDataRow(DataTable dataTable, string idFieldName, int id, string matchingFieldName, int matchingid)
		{
			DataRow row = null;

			// Both sides are converted to Int32 so that string-typed and numeric ID columns
			// compare alike.
			DataRow[] rows = dataTable.Select("Convert(" + idFieldName + ", 'System.Int32') = " + id + " AND Convert(" + matchingFieldName + ", 'System.Int32') = " + matchingid);
			if (rows.Length > 0)
			{
				row = rows[0];
			}
			return row;
		}

		/// <summary>
		/// Gets the matching datarow for the associated matchingEntityID.
		/// </summary>
		/// <param name="dataTable"></param>
		/// <param name="idFieldName"></param>
		/// <param name="id"></param>
		/// <returns></returns>
		private DataRow getDataRow(DataTable dataTable, string idFieldName, int id, string categoryItemIDFieldName, int categoryItemID, string keywordIDFieldName, int keywordID)
		{
			DataRow row = null;

			DataRow[] rows = dataTable.Select("Convert(" + idFieldName + ", 'System.Int32') = " + id + " AND Convert(" + categoryItemIDFieldName + ", 'System.Int32') = " + categoryItemID + " AND Convert(" + keywordIDFieldName + ", 'System.Int32') = " + keywordID);
			if (rows.Length > 0)
			{
				row = rows[0];
			}
			return row;
		}

		public bool ExecuteScript(string sqlScript, string connectionString)
		{
			bool executedScript = false;

			DALManager dalManager = new DALManager();
			executedScript = dalManager.ExecuteScript(sqlScript, connectionString);
			dalManager = null;

			return executedScript;
		}

		/// <summary>
		/// Executes the input procedure name in the database of the connection string & terminates the method once the value is returned.
		/// </summary>
		/// <param name="sprocName"></param>
		/// <param name="parameters"></param>
		/// <returns></returns>
		public bool ExecuteSproc(string sprocName, OleDbParameter[] parameters, string connectionString)
		{
			bool storedProcExecuted = false;

			DALManager dalManager = new DALManager();
			storedProcExecuted = dalManager.ExecuteSproc(sprocName, parameters, connectionString);
			dalManager = null;

			return storedProcExecuted;
		}

		public bool SetField(DataTable dataTable, DataRow dataRow, string fieldName, object value)
		{
			if (dataTable != null)
			{
				if (dataTable.Columns.Contains(fieldName))
				{
					bool isReadOnly = dataTable.Columns[fieldName].ReadOnly;
					// Read-only is lifted just for this write and then restored, so even read-only
					// columns can be set. The method always returns true, including when the
					// column is missing.
					dataTable.Columns[fieldName].ReadOnly = false;

					dataRow[fieldName] = value;

					dataTable.Columns[fieldName].ReadOnly = isReadOnly;
				}
			}
			return true;
		}

		public DataTable SaveTable(DataTable dataTable, string connectionString, OleDbCommand insertCommand, OleDbCommand updateCommand, OleDbCommand deleteCommand)
		{
			try
			{
				using (OleDbConnection conn = new OleDbConnection(connectionString))
				{
					OleDbDataAdapter dataAdapter = new OleDbDataAdapter();

					insertCommand.Connection = conn;
					dataAdapter.InsertCommand = insertCommand;

					updateCommand.Connection = conn;
					dataAdapter.UpdateCommand = updateCommand;

					deleteCommand.Connection = conn;
					dataAdapter.DeleteCommand = deleteCommand;

					conn.Open();
					try
					{
						// Update failures are passed on to the caller.
						dataAdapter.Update(dataTable);
					}
					catch (Exception ex)
					{
						string errMsg = ex.Message;
						string trace = ex.StackTrace;
						throw;
					}
					dataAdapter = null;
					conn.Close();
				}
			}
			catch (System.ArgumentException argEx)
			{
				string errMsg = argEx.Message;
				string trace = argEx.StackTrace;
				throw;
			}
			return dataTable;
		}

		public bool SaveFile(string filePath, string chartXML)
		{
			bool fileSaved = false;

			FileFunctions fileFunctions = new FileFunctions();
			// The third argument is passed as true. It is not confirmed here whether this matches
			// the compression and encryption that GetChartXML expects.
			fileSaved = fileFunctions.SaveFile(filePath, chartXML, true);
			fileFunctions = null;

			return fileSaved;
		}

		#region CommonFormFunctions

		public void displayMessage(string message)
		{
			string caption = "";
			System.Windows.Forms.MessageBoxButtons buttons = System.Windows.Forms.MessageBoxButtons.OK;

			displayMessage(message, caption, buttons);
		}

		public void displayMessage(string message, string caption)
		{
			System.Windows.Forms.MessageBoxButtons buttons = System.Windows.Forms.MessageBoxButtons.OK;

			displayMessage(message, caption, buttons);
		}

		public void displayMessage(string message, string caption, System.Windows.Forms.MessageBoxButtons buttons)
		{
			CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
			// A null owner is passed, so the box is not parented to any specific form.
			commonFormFunctions.MsgBox(null, message, caption, buttons);
			commonFormFunctions = null;
		}
		#endregion

		#region CommonRegistryFunctions

		public string GetRegistryKeyValue(string valuename)
		{
			string value = "";
			RegistryManager registryManager = new RegistryManager();
			value = registryManager.GetRegistryKeyValue(valuename);
			registryManager = null;

			return value;
		}
		#endregion

		#region CommonTextFunctions
		public enum ChangeCode { ADD, CHANGE, DELETE, UNKNOWN };
		/// <summary>
		/// Changes the special characters within the string (i.e. whenever displaying the name)..
		/// </summary>
		/// <param name="dataRow"></param>
		/// <param name="columnName"></param>
		/// <returns></returns>
		public DataRow changeSpecialCharactersForDisplay(DataRow dataRow, string columnName)
		{
			DataRow returnDataRow = dataRow;
			if (returnDataRow != null)
			{
				if (returnDataRow.Table.Columns.Contains(columnName))
				{
					string text = returnDataRow[columnName].ToString();
					// The literals "true" and "false" and empty text are left alone. The full
					// entities are decoded first, so "&apos;" decodes to "'", and then the forms
					// without the ampersand that FormatStringForSave stores, so "apos;" does too.
					if ((text != "true" && text != "false") && text != "")
					{
						text = text.Replace("&apos;", "'");
						text = text.Replace("&#37;", "%");
						text = text.Replace("&#91;", "[");
						text = text.Replace("&#93;", "]");
						text = text.Replace("apos;", "'");
						text = text.Replace("#37;", "%");
						text = text.Replace("#91;", "[");
						text = text.Replace("#93;", "]");

						returnDataRow[columnName] = text;
					}
				}
			}

			return returnDataRow;
		}

		public DataRow ChangeSpecialCharactersForSaving(DataRow dataRow, string columnName)
		{
			DataRow returnDataRow = dataRow;
			if (returnDataRow != null)
			{
				if (returnDataRow.Table.Columns.Contains(columnName))
				{
					bool isReadOnly = returnDataRow.Table.Columns[columnName].ReadOnly;
					if (isReadOnly)
					{
						returnDataRow.Table.Columns[columnName].ReadOnly = false;
					}

					// Lowercase "true" and "false" are skipped so boolean text is never encoded.
					// An empty value passes through unchanged.
					string text = dataRow[columnName].ToString();
					// The apostrophe, percent sign and square brackets are escaped because they
					// are special in DataTable filter literals and LIKE patterns. Example: "50%
					// [new]" becomes "50&#37; &#91;new&#93;".
					if ((text != "true" && text != "false"))
					{
						text = text.Replace("'", "&apos;");
						text = text.Replace("%", "&#37;");
						text = text.Replace("[", "&#91;");
						text = text.Replace("]", "&#93;");

						returnDataRow[columnName] = text;
					}

					if (isReadOnly)
					{
						returnDataRow.Table.Columns[columnName].ReadOnly = true;
					}
				}
			}

			return returnDataRow;
		}

		/// <summary>
		/// Changes special characters within the string
		/// </summary>
		/// <param name="stringText"></param>
		/// <param name="forSaving"></param>
		/// <returns></returns>
		public string ConvertSpecialCharacters(string stringText, bool forSaving)
		{
			string text = stringText;
			if (string.IsNullOrEmpty(text) == false)
			{
				if ((text != "true" && text != "false"))
				{
					if (forSaving == true)
					{
						text = text.Replace("'", "&apos;");
						text = text.Replace("%", "&#37;");
						text = text.Replace("[", "&#91;");
						text = text.Replace("]", "&#93;");
					}
					else
					{
						// Decoding here uses the full entity, unlike
						// changeSpecialCharactersForDisplay, so "&apos;" becomes "'" with nothing
						// left over.
						text = text.Replace("&apos;", "'");
						text = text.Replace("&#37;", "%");
						text = text.Replace("&#91;", "[");
						text = text.Replace("&#93;", "]");
					}
				}
			}

			return text;
		}

		#endregion

		public int GetCurrentHighestID(DataTable dataTable, string idFieldName)
		{
			int nextID = 0;
			int deletedcount = 0;

			DataRow dataRow = null;
			if (dataTable != null)
			{
				if (dataTable.Columns.Contains(idFieldName))
				{
					foreach (DataRow dataRow2 in dataTable.Rows)
					{
						dataRow = dataRow2;

						if (dataRow.RowState != DataRowState.Deleted)
						{
							if (isNumber(dataRow[idFieldName].ToString()))
							{
								nextID = Math.Max(nextID, Convert.ToInt32(dataRow[idFieldName].ToString()));
							}
						}
						else
						{
							deletedcount++;
						}
					}
				}
			}
			// The count of rows in Deleted state is added to the highest live ID. Example: live
			// IDs 3, 7 and 9 plus two deleted rows return 9 + 2 = 11.
			return (nextID + deletedcount);
		}

		public int GetCurrentHighestID(DataTable dataTable, string idFieldName, string isDeletedFieldName)
		{
			int nextID = 0;
			if (dataTable != null)
			{
				if (dataTable.Columns.Contains(idFieldName))
				{
					// Compute returns DBNull on an empty table, in which case nextID stays 0.
					object maxValue = dataTable.Compute("max(" + idFieldName + ")", String.Empty);
					if (!DBNull.Value.Equals(maxValue))
						nextID = Convert.ToInt32(maxValue);
				}
			}
			return nextID;
		}

		/// <summary>
		/// Returns the next id value for the table associated with the subject id value.
		/// </summary>
		/// <param name="nextID"></param>
		/// <returns></returns>
		public int GetNextID(int nextID, string maxIDSprocName, string tableName, string idFieldName)
		{
			string maxid = "MAXID";
			int maxID = 0;
			// The stored procedure runs with no parameters and must return a MAXID column. If the
			// table is null, empty, lacks that column or holds DBNull, maxID stays 0.
			DataTable dataTable = GetUserDataTable(maxIDSprocName, null, tableName);

			if (dataTable != null)
			{
				if (dataTable.Rows.Count > 0)
				{
					if (dataTable.Columns.Contains(maxid))
					{
						if (!DBNull.Value.Equals(dataTable.Rows[0][maxid]))
						{
							maxID = Convert.ToInt32(dataTable.Rows[0][maxid]);
						}
					}
				}
			}

			if (nextID < maxID)
			{
				nextID = maxID;
			}

			// IDs below 500000 are lifted into the range from 500000 up, then incremented.
			// Example: nextID 12 with MAXID 40 becomes 40, then 500040, then 500041. With nextID
			// 500100 and MAXID 20, the result is 500101.
			if (nextID < 500000)
			{
				nextID = nextID + 500000;
			}

			nextID = nextID + 1;

			dataTable = null;

			return nextID;
		}

		/// <summary>
		/// Returns the next id value for the table associated with the subject id value.
		/// </summary>
		/// <param name="nextID"></param>
		/// <returns></returns>
		public int GetNextID(DataTable dataTable, int nextID, string idFieldName)
		{
			int maxID = 0;
			if (dataTable != null && dataTable.Rows.Count > 0)
			{
				// Compute returns DBNull when every ID is null, and Convert.ToInt32 then throws.
				// Only the empty-table case is guarded.
				maxID = Convert.ToInt32(dataTable.Compute("max(" + idFieldName + ")", String.Empty));
			}

			if (nextID < maxID)
			{
				nextID = maxID;
			}

			// This uses the same 500000 floor and +1 step as the stored-procedure overload.
			// Example: maxID 7 with nextID 3 gives 7, then 500007, then 500008.
			if (nextID < 500000)
			{
				nextID = nextID + 500000;
			}

			nextID = nextID + 1;

			return nextID;
		}

		#region Tree Functions
		/// <summary>
		/// Determines whether the subject text is a number.
		/// </summary>
		/// <param name="numberText"></param>
		/// <returns></returns>
		public bool isNumber(string numberText)
		{
			try
			{
				// This accepts anything Convert.ToInt32 parses, and null counts as a number
				// because it converts to 0. Overflow or bad format returns false.
				int numberValue = Convert.ToInt32(numberText);

				return true;
			}
			catch
			{
				return false;
			}
		}
		#endregion 

		#region Tree Functions
		/// <summary>
		/// Determines whether the subject text is a decimal.
		/// </summary>
		/// <param name="numberText"></param>
		/// <returns></returns>
		public bool isDecimal(string numberText)
		{
			try
			{
				// Parsing uses the current culture. Null converts to 0 and counts as a decimal.
				decimal decValue = Convert.ToDecimal(numberText);

				return true;
			}
			catch
			{
				return false;
			}
		}
		#endregion 
		#region DataTable Functions
		/// <summary>
		/// Adds the column and datarow from the userDataTable to the dataTable.
		/// </summary>
		/// <param name="systemDataTable"></param>
		/// <param name="userDataTable"></param>
		/// <returns></returns>
		public DataTable SetColumns(DataTable systemDataTable, DataTable userDataTable)
		{
			// Only missing columns are added. Existing columns keep their own type even if the
			// user table's type differs.
			foreach (DataColumn userDataColumn in userDataTable.Columns)
			{
				if (!systemDataTable.Columns.Contains(userDataColumn.ColumnName))
				{
					DataColumn cloneDataColumn = CloneColumn(userDataColumn);
					systemDataTable.Columns.Add(cloneDataColumn);
				}
			}
			return systemDataTable;
		}

		/// <summary>
		/// Returns the cloned data column.
		/// </summary>
		/// <param name="originalDataColumn"></param>
		/// <returns></returns>
		public DataColumn CloneColumn(DataColumn originalDataColumn)
		{
			// Constraints, AllowDBNull, MaxLength and AutoIncrement are not copied. Only the
			// listed properties carry over.
			DataColumn cloneDataColumn = new DataColumn();

			cloneDataColumn.Caption = originalDataColumn.Caption;
			cloneDataColumn.ColumnMapping = originalDataColumn.ColumnMapping;
			cloneDataColumn.ColumnName = originalDataColumn.ColumnName;
			cloneDataColumn.DataType = originalDataColumn.DataType;
			cloneDataColumn.DefaultValue = originalDataColumn.DefaultValue;
			cloneDataColumn.Expression = originalDataColumn.Expression;
			cloneDataColumn.ReadOnly = originalDataColumn.ReadOnly;

			return cloneDataColumn;
		}

		public DataRow Find(DataTable dataTable, string name, string fieldName)
		{
			DataRow entityDataRow = null;

			CommonFormatFunctions cff = new CommonFormatFunctions();
			DataRow[] dataRows;
			if (dataTable.Columns.Contains(fieldName))
			{
				// The first attempt matches the stored, escaped form of the name. If that finds
				// nothing, the raw name is retried with apostrophes doubled so that it forms a
				// valid filter literal.
				dataRows = dataTable.Select(fieldName + " = '" + cff.FormatStringForSave(name) + "'");
				if (dataRows.Length > 0)
				{
					entityDataRow = dataRows[0];
				}
				else
				{
					string quote = "'";
					if (name.Contains(quote))
					{
						name = name.Replace(quote, quote + quote);
					}
					dataRows = dataTable.Select(fieldName + " = '" + name + "'");
					if (dataRows.Length > 0)
					{
						entityDataRow = dataRows[0];
					}
				}
			}
			cff = null;

			return entityDataRow;
		}

		public DataRow Find(DataTable dataTable, string name, string fieldName, bool isDeleted, string isDeletedFieldName)
		{
			DataRow entityDataRow = null;

			CommonFormatFunctions cff = new CommonFormatFunctions();
			DataRow[] dataRows;
			if (dataTable.Columns.Contains(fieldName))
			{
				// The deleted flag is compared as text, in both the first and the fallback query.
				dataRows = dataTable.Select(fieldName + " = '" + cff.FormatStringForSave(name) + "'" + " AND " + isDeletedFieldName + " = '" + isDeleted + "'");
				if (dataRows.Length > 0)
				{
					entityDataRow = dataRows[0];
				}
				else
				{
					string quote = "'";
					if (name.Contains(quote))
					{
						name = name.Replace(quote, quote + quote);
					}
					dataRows = dataTable.Select(fieldName + " = '" + name + "'" + " AND " + isDeletedFieldName + " = '" + isDeleted + "'");
					if (dataRows.Length > 0)
					{
						entityDataRow = dataRows[0];
					}
				}
			}
			cff = null;

			return entityDataRow;
		}
		#endregion 

		#endregion

	}
}
