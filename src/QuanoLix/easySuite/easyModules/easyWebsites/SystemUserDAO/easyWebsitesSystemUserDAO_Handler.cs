/*
 * Merges per-user edits into system reference tables and wraps data-access, file, registry and
 * message-box helpers for a websites module. Each LoadUserData overload first widens the system
 * table with any columns only the user table has. It then passes the selected user rows to
 * SetUserData, which reads each row's CHANGECODE and adds, updates, deletes or flags the matching
 * system row. SetUserData retries as ADD or CHANGE when the row's presence disagrees with the
 * code. Both tables are changed in place. Connection strings, directories and queries come from a
 * fresh DALManager per call, and SaveTable writes row states back through an OLE DB adapter.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Data.OleDb;

using QuanoLix.easySuite;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.IOFunctions;

using QuanoLix.easySuite.DALController;

using QuanoLix.easySuite.IOFunctions.EncryptDecrypt;

namespace QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO
{
	/// <summary>
	/// Instances keep only four cached strings, and every data, file and registry call builds its
	/// own helper object, so one handler can be reused with no setup or required call order.
	/// </summary>
	public class easyWebsitesSystemUserDAO_Handler
	{
		#region Web Site Reference Table Constant Declarations
		//easyWebsites-specific Global Constants
		public enum ChangeCode { ADD, CHANGE, DELETE, UNKNOWN }

		//SQL Scripting Constant Declarations
		public readonly string SQLSCRIPT_SELECT = "SELECT ";
		/// <summary>
		/// Fragments carry their own padding so they can be joined directly: SQLSCRIPT_SELECT + "*"
		/// + SQLSCRIPT_FROM + "T" + SQLSCRIPT_WHERE + "ID" + SQLSCRIPT_EQUALS + "5" yields "SELECT
		/// * FROM T WHERE ID = 5".
		/// </summary>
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

		/// <summary>
		/// Column in user tables whose text tells SetUserData whether a row is an addition, a
		/// change or a deletion.
		/// </summary>
		public readonly string FIELD_CHANGECODE = "CHANGECODE";
		#endregion

		#region Private Variable Declarations
		/// <summary>
		/// The getters overwrite these from a new DALManager before returning, so a value stored
		/// through a setter is never what a later get returns.
		/// </summary>
		private string systemConnectionString;
		private string userConnectionString;

		/// <summary>
		/// An empty string marks a path not yet loaded for ProgramDirectory, while
		/// userDataDirectory is refreshed on every get regardless.
		/// </summary>
		private string programDirectory = "";
		private string userDataDirectory = "";
		#endregion

		#region easyWebsitesSystemUserDAO_Handler Constructor
		public easyWebsitesSystemUserDAO_Handler()
		{
		}
		#endregion

		#region Connection String Accessor Methods
		public string SystemConnectionString
		{
			get
			{
				DALManager dalManager = new DALManager();
				this.systemConnectionString = dalManager.SystemConnectionString;
				dalManager = null;
				return this.systemConnectionString;
			}
			set
			{
				this.systemConnectionString = value;
			}
		}

		public string UserConnectionString
		{
			get
			{
				DALManager dalManager = new DALManager();
				this.userConnectionString = dalManager.UserConnectionString;
				dalManager = null;
				return this.userConnectionString;
			}
			set
			{
				this.userConnectionString = value;
			}
		}
		#endregion

		#region Accessor Methods
		public string ProgramDirectory
		{
			get
			{
				// Only a read while the cache is empty asks DALManager, and later reads return the
				// cached path. Setting any non-empty value overrides the lookup from then on.
				if(programDirectory == "")
				{
					DALManager dalManager = new DALManager();
					programDirectory = dalManager.Directory_Program;
					dalManager = null;
					return programDirectory;
				}
				else
				{
					return programDirectory;
				}
			}
			set
			{
				programDirectory = value;
			}
		}

		public string UserDataDirectory
		{
			get
			{
				// Unlike ProgramDirectory, this is fetched on every read, so a set value is
				// replaced at the next get.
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
		#endregion

		#region Boolean Acquisition Methods
		/// <summary>
		/// The match ignores case: "True", "TRUE" and "1" give true, while "false", "0", null and
		/// any other text, such as "yes" or " true" with a space, give false.
		/// </summary>
		public bool ConvertStringToBoolean(string booleanString)
		{
			bool boolean = false;
			if(booleanString != null)
			{
				if(booleanString.ToLower() == "true")
				{
					boolean = true;
				}
				else if(booleanString.ToLower() == "false")
				{
					boolean = false;
				}
				else if(booleanString.ToLower() == "1")
				{
					boolean = true;
				}
				else if(booleanString.ToLower() == "0")
				{
					boolean = false;
				}
			}
			return boolean;
		}

		/// <summary>
		/// Returns lower-case "true" or "false", the forms ConvertStringToBoolean accepts and the
		/// special-character methods skip.
		/// </summary>
		public string ConvertBooleanToString(bool boolean)
		{
			string booleanString = "false";
			if(boolean == true)
			{
				booleanString = "true";
			}
			else if(boolean == false)
			{
				booleanString = "false";
			}
			return booleanString;
		}

		/// <summary>
		/// Gives 1 or 0, numeric forms that ConvertStringToBoolean also reads back.
		/// </summary>
		public int ConvertBooleanToInt(bool boolean)
		{
			int booleanInt = 0;
			if(boolean == true)
			{
				booleanInt = 1;
			}
			else if(boolean == false)
			{
				booleanInt = 0;
			}
			return booleanInt;
		}
		#endregion

		#region DataTable Acquisition Methods
		/*SYSTEM DATATABLE*/
		public DataTable GetSystemDataTable(string sqlScript, string tableName)
		{
			// Each data-table method here creates a DALManager, forwards its arguments unchanged
			// and returns that table, so null and failure results are whatever DALManager
			// produces.
			DataTable dataTable = null;
			DALManager dalManager = new DALManager();
			dataTable = dalManager.GetSystemDataTable(sqlScript, tableName);
			dalManager = null;
			return dataTable;
		}

		public DataTable GetSystemDataTable(string sprocName, OleDbParameter[] parameters, string tableName)
		{
			DataTable dataTable = null;
			DALManager dalManager = new DALManager();
			dataTable = dalManager.GetSystemDataTable(sprocName, parameters, tableName);
			dalManager = null;
			return dataTable;
		}

		/*USER DATATABLE*/
		public DataTable GetUserDataTable(string sqlScript, string tableName)
		{
			DataTable dataTable = null;
			DALManager dalManager = new DALManager();
			dataTable = dalManager.GetUserDataTable(sqlScript, tableName);
			dalManager = null;
			return dataTable;
		}

		/// <summary>
		/// GetNextID calls this overload with a null parameter array.
		/// </summary>
		public DataTable GetUserDataTable(string sprocName, OleDbParameter[] parameters, string tableName)
		{
			DataTable dataTable = null;
			DALManager dalManager = new DALManager();
			dataTable = dalManager.GetUserDataTable(sprocName, parameters, tableName);
			dalManager = null;
			return dataTable;
		}
		#endregion

		#region Data Loading/Setting Methods
		/// <summary>
		/// Merges every user row. A row whose CHANGECODE is empty is passed over by the
		/// four-argument SetUserData, because its code stays UNKNOWN.
		/// </summary>
		public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName)
		{
			// Columns must exist first, because SetUserData copies only fields present in both
			// tables. SetColumns adds the user-only columns to the system table in place.
			systemDataTable = SetColumns(systemDataTable, userDataTable);
			foreach(DataRow userRow in userDataTable.Rows)
			{
				systemDataTable = SetUserData(systemDataTable, userRow, idFieldName, isDeletedFieldName);
			}
			return systemDataTable;
		}
		
		/// <summary>
		/// Uses the two-key SetUserData, which matches system rows by both the id and the matching
		/// field and treats an empty CHANGECODE as ADD.
		/// </summary>
		public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string matchingFieldName, string isDeletedFieldName)
		{
			systemDataTable = SetColumns(systemDataTable, userDataTable);
			foreach(DataRow userRow in userDataTable.Rows)
			{
				systemDataTable = SetUserData(systemDataTable, userRow, idFieldName, matchingFieldName, isDeletedFieldName);
			}
			return systemDataTable;
		}

		/// <summary>
		/// Only user rows whose id equals the given id are merged. The id column must hold integer
		/// text: a DBNull value prints as an empty string, which Convert.ToInt32 rejects with
		/// FormatException.
		/// </summary>
		public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, int id)
		{
			systemDataTable = SetColumns(systemDataTable, userDataTable);
			foreach(DataRow userRow in userDataTable.Rows)
			{
				int currentID = Convert.ToInt32(userRow[idFieldName].ToString());
				if(currentID == id)
				{
					systemDataTable = SetUserData(systemDataTable, userRow, idFieldName, isDeletedFieldName);
				}
			}
			return systemDataTable;
		}

		/// <summary>
		/// The filter compares matchingFieldName, not idFieldName, against id, and also requires
		/// the deleted flag to equal isDeleted. The merge then finds system rows by idFieldName
		/// alone.
		/// </summary>
		public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, string matchingFieldName, int id, bool isDeleted)
		{
			systemDataTable = SetColumns(systemDataTable, userDataTable);
			foreach(DataRow userRow in userDataTable.Rows)
			{
				int currentID = Convert.ToInt32(userRow[matchingFieldName].ToString());
				if(currentID == id)
				{
					// Convert.ToBoolean accepts "True" or "False" in any case, which is how a
					// boolean column prints. "1", "0" or an empty value throw FormatException.
					bool currentIsDeleted = Convert.ToBoolean(userRow[isDeletedFieldName].ToString());
					if(currentIsDeleted == isDeleted)
					{
						systemDataTable = SetUserData(systemDataTable, userRow, idFieldName, isDeletedFieldName);
					}
				}
			}
			return systemDataTable;
		}

		/// <summary>
		/// Both the id column and the thread-id column must match before a row is merged.
		/// </summary>
		public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, string threadIDFieldName, int id, int threadid)
		{
			systemDataTable = SetColumns(systemDataTable, userDataTable);
			foreach(DataRow userRow in userDataTable.Rows)
			{
				int currentID = Convert.ToInt32(userRow[idFieldName].ToString());
				if(currentID == id)
				{
					int currentthreadid = Convert.ToInt32(userRow[threadIDFieldName].ToString());
					if(currentthreadid == threadid)
					{
						systemDataTable = SetUserData(systemDataTable, userRow, idFieldName, isDeletedFieldName);
					}
				}
			}
			return systemDataTable;
		}

		/// <summary>
		/// Rows are chosen by the pair of module id and module item id. idFieldName plays no part
		/// in the filter and only lets SetUserData find the system row.
		/// </summary>
		public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, string moduleIDFieldName, string moduleItemIDFieldName, int moduleid, int moduleitemid)
		{
			systemDataTable = SetColumns(systemDataTable, userDataTable);
			foreach(DataRow userRow in userDataTable.Rows)
			{
				int currentModuleID = Convert.ToInt32(userRow[moduleIDFieldName].ToString());
				if(currentModuleID == moduleid)
				{
					int currentModuleItemID = Convert.ToInt32(userRow[moduleItemIDFieldName].ToString());
					if(currentModuleItemID == moduleitemid)
					{
						systemDataTable = SetUserData(systemDataTable, userRow, idFieldName, isDeletedFieldName);
					}
				}
			}
			return systemDataTable;
		}

		/// <summary>
		/// Merges the rows of one category, matched as integers on categoryIDFieldName.
		/// </summary>
		public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, string categoryIDFieldName, int categoryid)
		{
			systemDataTable = SetColumns(systemDataTable, userDataTable);
			foreach(DataRow userRow in userDataTable.Rows)
			{
				int currentCategoryID = Convert.ToInt32(userRow[categoryIDFieldName].ToString());
				if(currentCategoryID == categoryid)
				{
					systemDataTable = SetUserData(systemDataTable, userRow, idFieldName, isDeletedFieldName);
				}
			}
			return systemDataTable;
		}

		/// <summary>
		/// Uses an exact, case-sensitive string match on the name column.
		/// </summary>
		public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, string nameFieldName, string name)
		{
			systemDataTable = SetColumns(systemDataTable, userDataTable);
			foreach(DataRow userRow in userDataTable.Rows)
			{
				string currentName = userRow[nameFieldName].ToString();
				if(currentName == name)
				{
					systemDataTable = SetUserData(systemDataTable, userRow, idFieldName, isDeletedFieldName);
				}
			}
			return systemDataTable;
		}

		/// <summary>
		/// Merges only user rows whose deleted flag equals isDeleted, so passing false leaves out
		/// rows flagged as deleted.
		/// </summary>
		public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, bool isDeleted)
		{
			systemDataTable = SetColumns(systemDataTable, userDataTable);
			foreach(DataRow userRow in userDataTable.Rows)
			{
				bool currentIsDeleted = Convert.ToBoolean(userRow[isDeletedFieldName].ToString());
				if(currentIsDeleted == isDeleted)
				{
					systemDataTable = SetUserData(systemDataTable, userRow, idFieldName, isDeletedFieldName);
				}
			}
			return systemDataTable;
		}

		/// <summary>
		/// Merges the user rows whose deleted flag is false, through the isDeleted overload.
		/// </summary>
		public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, string isIncludedFieldName, bool isIncluded)
		{
			systemDataTable = LoadUserData(systemDataTable, userDataTable, idFieldName, isDeletedFieldName, false);
			return systemDataTable;
		}

		/// <summary>
		/// Splits brandIDList on any character of delimiter. With "3,7,12" and ",", a row whose
		/// brand id is 7 matches the second piece and is merged once, because the inner loop breaks
		/// at the first hit. An empty piece from "3,,7" or a trailing delimiter throws
		/// FormatException once a row reaches it without an earlier match.
		/// </summary>
		public DataTable LoadUserData(DataTable systemDataTable, DataTable userDataTable, string idFieldName, string isDeletedFieldName, string brandIDFieldName, string brandIDList, string delimiter)
		{
			char[] charDelimiter = delimiter.ToCharArray();
			string[] brandIDArray = brandIDList.Split(charDelimiter);

			systemDataTable = SetColumns(systemDataTable, userDataTable);
			foreach(DataRow userRow in userDataTable.Rows)
			{
				int brandid = Convert.ToInt32(userRow[brandIDFieldName].ToString());
				foreach(string brandIDString in brandIDArray)
				{
					if(brandid == Convert.ToInt32(brandIDString))
					{
						systemDataTable = SetUserData(systemDataTable, userRow, idFieldName, isDeletedFieldName);
						break;
					}
				}
			}
			return systemDataTable;
		}

		/// <summary>
		/// Applies one user row to the system table by its CHANGECODE, repairing mismatches by
		/// recursion: an ADD whose id exists is retried as CHANGE, and a CHANGE or DELETE whose id
		/// is missing is retried as ADD. The user row is modified along the way, since its code and
		/// its text fields are rewritten. A null table or row does nothing.
		/// </summary>
		public DataTable SetUserData(DataTable systemDataTable, DataRow userDataRow, string idFieldName, string isDeletedFieldName)
		{
			DataRow dataRow;
			string fieldName = "";
			if(systemDataTable != null && userDataRow != null)
			{
				ChangeCode changeCode = ChangeCode.UNKNOWN;
				if(userDataRow[FIELD_CHANGECODE].ToString() != "")
				{
					// Enum.Parse is case-sensitive, so the text must be exactly ADD, CHANGE or
					// DELETE. Text that names no member throws ArgumentException, which is not
					// caught here, and an empty code leaves UNKNOWN, which matches no case.
					changeCode = (ChangeCode)Enum.Parse(typeof(ChangeCode), userDataRow[FIELD_CHANGECODE].ToString());
				}
				switch(changeCode)
				{
					case ChangeCode.ADD :
						// exists compares the id as quoted text, for example ID = '7', so the user
						// row must have the id column.
						bool exist = exists(systemDataTable, userDataRow, idFieldName);
						if(exist == true)
						{
							userDataRow[FIELD_CHANGECODE] = "CHANGE";
							systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
						}
						else
						{
							// Columns missing from the user row keep the new row's defaults. Each
							// copied value first passes through changeSpecialCharactersForDisplay,
							// which also writes the converted text back into the user row.
							dataRow = systemDataTable.NewRow();
							for(int i = 0; i < systemDataTable.Columns.Count; i++)
							{
								fieldName = systemDataTable.Columns[i].ColumnName;
								if(userDataRow.Table.Columns.Contains(fieldName))
								{
									userDataRow = changeSpecialCharactersForDisplay(userDataRow, fieldName);
									dataRow[fieldName] = userDataRow[fieldName];
								}
							}
							systemDataTable.Rows.Add(dataRow);
						}

						break;
					case ChangeCode.CHANGE :
						// The id column must hold integer text here. getDataRow returns the first
						// system row with that id, or null.
						dataRow = getDataRow(systemDataTable, idFieldName, Convert.ToInt32(userDataRow[idFieldName].ToString()));
						if(dataRow != null)
						{
							for(int i = 0; i < dataRow.Table.Columns.Count; i++)
							{
								fieldName = systemDataTable.Columns[i].ColumnName;
								if(userDataRow.Table.Columns.Contains(fieldName))
								{
									userDataRow = changeSpecialCharactersForDisplay(userDataRow, fieldName);
									bool doUpdate = false;
									// Image columns are updated only by a non-empty value, so a
									// change that carries no image keeps the stored one, while
									// every other shared column is overwritten even with blanks.
									// The test is a substring of the lower-cased name, so it
									// catches names such as "EmbeddedImage1" or
									// "LogoImageFileName".
									if(fieldName.ToLower().Contains("embeddedimage") || fieldName.ToLower().Contains("imagefilename"))
									{
										if(!String.IsNullOrEmpty(userDataRow[fieldName].ToString()))
										{
											doUpdate = true;
										}
									}
									else
									{
										doUpdate = true;
									}
									if(doUpdate)
									{
										dataRow[fieldName] = userDataRow[fieldName];
									}
								}
							}
						}
						else
						{
							// The stored enum reads back as "ADD" through ToString, so the
							// recursive call can parse it. That call changes the same table object
							// in place, so its return value is not needed.
							userDataRow[FIELD_CHANGECODE] = ChangeCode.ADD;
							SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
						}
						break;
					case ChangeCode.DELETE :
						dataRow = getDataRow(systemDataTable, idFieldName, Convert.ToInt32(userDataRow[idFieldName].ToString()));
						if(dataRow != null)
						{
							// With no deleted-flag column, DataRow.Delete removes a newly added
							// row outright, or marks a loaded row Deleted so that SaveTable's
							// adapter issues the delete. Otherwise the row stays and only its flag
							// becomes true.
							if(isDeletedFieldName == "")
							{
								dataRow.Delete();
							}
							else
							{
								dataRow[isDeletedFieldName] = true;
							}
						}
						else
						{
							// A delete for a row the system table lacks becomes an ADD, so the row
							// is inserted with its user values.
							userDataRow[FIELD_CHANGECODE] = ChangeCode.ADD;
							SetUserData(systemDataTable, userDataRow, idFieldName, isDeletedFieldName);
						}
						break;
				}

			}
			return systemDataTable;
		}

		/// <summary>
		/// In this two-key variant, rows are identified by both idFieldName and matchingFieldName,
		/// and an empty CHANGECODE counts as ADD instead of being ignored.
		/// </summary>
		public DataTable SetUserData(DataTable systemDataTable, DataRow userDataRow, string idFieldName, string matchingFieldName, string isDeletedFieldName)
		{
			DataRow dataRow;
			string fieldName = "";
			if(systemDataTable != null && userDataRow != null)
			{
				ChangeCode changeCode = ChangeCode.UNKNOWN;
				if(userDataRow[FIELD_CHANGECODE].ToString() != "")
				{
					changeCode = (ChangeCode)Enum.Parse(typeof(ChangeCode), userDataRow[FIELD_CHANGECODE].ToString());
				}
				else
				{
					changeCode = ChangeCode.ADD;
				}
				switch(changeCode)
				{
					case ChangeCode.ADD :
						// If the id or the matching value is empty, exists uses only the other
						// one. If both are empty nothing matches and a new row is added.
						bool exist = exists(systemDataTable, userDataRow, idFieldName, matchingFieldName);
						if(exist == true)
						{
							userDataRow[FIELD_CHANGECODE] = "CHANGE";
							systemDataTable = SetUserData(systemDataTable, userDataRow, idFieldName, matchingFieldName, isDeletedFieldName);
						}
						else
						{
							dataRow = systemDataTable.NewRow();
							for(int i = 0; i < systemDataTable.Columns.Count; i++)
							{
								fieldName = systemDataTable.Columns[i].ColumnName;
								if(userDataRow.Table.Columns.Contains(fieldName))
								{
									userDataRow = changeSpecialCharactersForDisplay(userDataRow, fieldName);
									dataRow[fieldName] = userDataRow[fieldName];
								}
							}
							systemDataTable.Rows.Add(dataRow);
						}

						break;
					case ChangeCode.CHANGE :
						// Both key columns must hold integer text, because an empty value makes
						// Convert.ToInt32 throw FormatException before the lookup.
						dataRow = getDataRow(systemDataTable, idFieldName, Convert.ToInt32(userDataRow[idFieldName].ToString()), matchingFieldName, Convert.ToInt32(userDataRow[matchingFieldName].ToString()));
						if(dataRow != null)
						{
							for(int i = 0; i < dataRow.Table.Columns.Count; i++)
							{
								fieldName = systemDataTable.Columns[i].ColumnName;
								if(userDataRow.Table.Columns.Contains(fieldName))
								{
									userDataRow = changeSpecialCharactersForDisplay(userDataRow, fieldName);
									bool doUpdate = false;
									// The matching key is overwritten only with a non-empty value,
									// so a user row without it keeps the system row's key.
									if(fieldName == matchingFieldName)
									{
										if(!String.IsNullOrEmpty(userDataRow[fieldName].ToString()))
										{
											doUpdate = true;
										}
									}
									else if(fieldName.ToLower().Contains("embeddedimage") || fieldName.ToLower().Contains("imagefilename"))
									{
										if(!String.IsNullOrEmpty(userDataRow[fieldName].ToString()))
										{
											doUpdate = true;
										}
									}
									else
									{
										doUpdate = true;
									}
									if(doUpdate)
									{
										dataRow[fieldName] = userDataRow[fieldName];
									}
								}
							}
						}
						else
						{
							userDataRow[FIELD_CHANGECODE] = ChangeCode.ADD;
							SetUserData(systemDataTable, userDataRow, idFieldName, matchingFieldName, isDeletedFieldName);
						}
						break;
					case ChangeCode.DELETE :
						dataRow = getDataRow(systemDataTable, idFieldName, Convert.ToInt32(userDataRow[idFieldName].ToString()), matchingFieldName, Convert.ToInt32(userDataRow[matchingFieldName].ToString()));
						if(dataRow != null)
						{
							if(isDeletedFieldName == "")
							{
								dataRow.Delete();
							}
							else
							{
								dataRow[isDeletedFieldName] = true;
							}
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
		/// Returns true when any system row's id equals the user row's id as a quoted literal.
		/// </summary>
		private bool exists(DataTable systemDataTable, DataRow userDataRow, string idFieldName)
		{
			bool exist = false;
			DataRow[] dataRows = systemDataTable.Select(idFieldName + " = '" + userDataRow[idFieldName].ToString() + "'");
			if(dataRows.Length > 0)
			{
				exist = true;
			}
			return exist;
		}

		/// <summary>
		/// The filter is built only from the key values the user row actually has. With only a
		/// matching value, the clause holds just that comparison. With neither value, the clause
		/// is empty and no row counts as a match.
		/// </summary>
		private bool exists(DataTable systemDataTable, DataRow userDataRow, string idFieldName, string matchingFieldName)
		{
			bool exist = false;
			string idFieldValue = "";
			if(userDataRow.Table.Columns.Contains(idFieldName))
			{
				if(!String.IsNullOrEmpty(userDataRow[idFieldName].ToString()))
					idFieldValue = userDataRow[idFieldName].ToString();
			}
			string matchingFieldValue = "";
			if(userDataRow.Table.Columns.Contains(matchingFieldName))
			{
				if(!String.IsNullOrEmpty(userDataRow[matchingFieldName].ToString()))
					matchingFieldValue = userDataRow[matchingFieldName].ToString();
			}
			string whereClause = "";
			// Values go into the filter unquoted and are read as numbers, so id 7 and matching
			// value 3 give "ID = 7 AND M = 3".
			if(!String.IsNullOrEmpty(idFieldValue))
				whereClause = idFieldName + " = " + idFieldValue;
			if(!String.IsNullOrEmpty(matchingFieldValue))
				whereClause = (whereClause == "" ? "" : whereClause + " AND ") + matchingFieldName + " = " + matchingFieldValue;
			DataRow[] dataRows = whereClause == "" ? new DataRow[0] : systemDataTable.Select(whereClause);
			if(dataRows.Length > 0)
			{
				exist = true;
			}
			return exist;
		}
		
		/// <summary>
		/// Shows the corrupted-file alert by default.
		/// </summary>
		public string GetChartXML(string filePath)
		{
			string chartXML = GetChartXML(filePath, true);
			return chartXML;
		}

		/// <summary>
		/// Reads a chart file through FileFunctions, passing true for both its encrypted and zipped
		/// flags. A blank path returns an empty string at once, and a missing file gives an empty
		/// string. A read failure also gives an empty string: InvalidQueryStringException is
		/// reported only when alertOfCorruptedFile is true, while any other exception is always
		/// reported through displayMessage.
		/// </summary>
		public string GetChartXML(string filePath, bool alertOfCorruptedFile)
		{
			string chartXML = "";
			string messageString = "";
			string captionString = "";
			if(filePath != "")
			{
				FileFunctions fileFunctions = new FileFunctions();
				if(fileFunctions.IsExistingFile(filePath))
				{
					bool isEncrypted = true;
					bool isZipped = true;
					try
					{
						chartXML = fileFunctions.OpenFile(filePath, isEncrypted, isZipped);
					}
					catch(InvalidQueryStringException corruptedFileException)
					{
						if(alertOfCorruptedFile)
						{
							messageString = "The file (" + filePath + ") has been corrupted and cannot be opened.";
							captionString = "Corrupted File";
							displayMessage(messageString, captionString, MessageBoxButtons.OK);
						}
						string exceptionMessage = corruptedFileException.Message;
						chartXML = "";
					}
					catch(Exception exceptionString)
					{
						messageString = "The file (" + filePath + ") cannot be opened.";
						captionString = "Unable to Open File";
						displayMessage(messageString, captionString, MessageBoxButtons.OK);
						string exceptionMessage = exceptionString.Message;
						chartXML = "";
					}
				}
				// Runs for every non-blank path, including the empty text left after a missing
				// file or a failed read.
				chartXML = UpdateChartXML(chartXML);
				fileFunctions = null;
			}
			return chartXML;
		}

		/// <summary>
		/// Renames every THREADTYPEDISPLAYNAME token to BRANDDISPLAYNAME, and returns text without
		/// that token unchanged.
		/// </summary>
		public string UpdateChartXML(string chartXML)
		{
			string returnChartXML = chartXML;
			returnChartXML = returnChartXML.Replace("THREADTYPEDISPLAYNAME", "BRANDDISPLAYNAME");
			return returnChartXML;
		}

		/// <summary>
		/// Returns the first row whose id matches, or null. The id is placed in quotes, for example
		/// ID = '7'.
		/// </summary>
		private DataRow getDataRow(DataTable dataTable, string idFieldName, int id)
		{
			DataRow matchingDataRow = null;
			DataRow[] dataRows = dataTable.Select(idFieldName + " = '" + id + "'");
			if(dataRows.Length > 0)
			{
				matchingDataRow = dataRows[0];
			}
			return matchingDataRow;
		}

		/// <summary>
		/// Wrapping both columns in Convert(..., 'System.Int32') makes the comparison numeric even
		/// for text columns, for example Convert(ID, 'System.Int32') = 7 AND Convert(M,
		/// 'System.Int32') = 3. Only the first match is returned.
		/// </summary>
		private DataRow getDataRow(DataTable dataTable, string idFieldName, int id, string matchingFieldName, int matchingid)
		{
			DataRow matchingDataRow = null;
			DataRow[] dataRows = dataTable.Select("Convert(" + idFieldName + ", 'System.Int32') = " + id + " AND Convert("+matchingFieldName+", 'System.Int32') = " + matchingid);

			if(dataRows.Length > 0)
			{
				matchingDataRow = dataRows[0];
			}
			return matchingDataRow;
		}

		#endregion

		#region Data Execution and Saving Methods
		/// <summary>
		/// Both execute methods forward to a new DALManager with the caller's connection string and
		/// return its success flag unchanged.
		/// </summary>
		public bool ExecuteScript(string sqlScript, string connectionString)
		{
			bool success = false;
			DALManager dalManager = new DALManager();
			success = dalManager.ExecuteScript(sqlScript, connectionString);
			dalManager = null;
			return success;
		}

		public bool ExecuteSproc(string sprocName, OleDbParameter[] parameters, string connectionString)
		{
			bool success = false;
			DALManager dalManager = new DALManager();
			success = dalManager.ExecuteSproc(sprocName, parameters, connectionString);
			dalManager = null;
			return success;
		}

		/// <summary>
		/// Writes one field even when its column is read-only, by clearing the flag, writing, then
		/// restoring the earlier setting. A null table or an absent column means no write, yet the
		/// result is true in every case. dataRow should belong to dataTable, because only
		/// dataTable's column is checked and unlocked.
		/// </summary>
		public bool SetField(DataTable dataTable, DataRow dataRow, string fieldName, object value)
		{
			if(dataTable != null)
			{
				if(dataTable.Columns.Contains(fieldName))
				{
					bool readOnly = dataTable.Columns[fieldName].ReadOnly;
					dataTable.Columns[fieldName].ReadOnly = false;
					dataRow[fieldName] = value;
					dataTable.Columns[fieldName].ReadOnly = readOnly;
				}
			}
			return true;
		}

		/// <summary>
		/// The adapter sends Added rows through insertCommand, Modified rows through updateCommand
		/// and Deleted rows through deleteCommand, all bound to one connection, so none of the
		/// three may be null. An exception from Update is caught and only read into locals, as is
		/// an ArgumentException from building the connection, so the table is returned either way.
		/// Other exceptions, such as those from conn.Open, reach the caller.
		/// </summary>
		public DataTable SaveTable(DataTable dataTable, string connectionString, OleDbCommand insertCommand, OleDbCommand updateCommand, OleDbCommand deleteCommand)
		{
			try
			{
				using(OleDbConnection conn = new OleDbConnection(connectionString))
				{
					OleDbDataAdapter adapter = new OleDbDataAdapter();
					insertCommand.Connection = conn;
					adapter.InsertCommand = insertCommand;
					updateCommand.Connection = conn;
					adapter.UpdateCommand = updateCommand;
					deleteCommand.Connection = conn;
					adapter.DeleteCommand = deleteCommand;

					conn.Open();
					try
					{
						adapter.Update(dataTable);
					}
					catch(Exception exceptionString)
					{
						string exceptionMessage = exceptionString.Message;
						string exceptionInnerMessage = exceptionString.StackTrace;
					}
					adapter = null;
					conn.Close();
				}
			}
			catch(ArgumentException exceptionString)
			{
				string exceptionMessage = exceptionString.Message;
				string exceptionInnerMessage = exceptionString.StackTrace;
			}

			return dataTable;
		}
		
		/// <summary>
		/// Writes chartXML to filePath through FileFunctions and returns its success flag.
		/// </summary>
		public bool SaveFile(string filePath, string chartXML)
		{
			bool saved = false;
			FileFunctions fileFunctions = new FileFunctions();
			saved = fileFunctions.SaveFile(filePath, chartXML, true);
			fileFunctions = null;
			return saved;
		}

		/// <summary>
		/// Shows a message box with no owner form through CommonFormFunctions. GetChartXML uses it
		/// for its read-failure alerts.
		/// </summary>
		public void displayMessage(string message, string caption, MessageBoxButtons buttons)
		{
			CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
			commonFormFunctions.MsgBox(null, message, caption, buttons);
			commonFormFunctions = null;
		}

		/// <summary>
		/// Forwards the value name to a new RegistryManager and returns its result.
		/// </summary>
		public string GetRegistryKeyValue(string valuename)
		{
			string keyvalue = "";
			RegistryManager registryManager = new RegistryManager();
			keyvalue = registryManager.GetRegistryKeyValue(valuename);
			registryManager = null;
			return keyvalue;
		}

		#endregion

		#region Special Character Handling Methods
		/// <summary>
		/// Each "apos;" becomes an apostrophe and each "amp;" becomes an ampersand. Values "true",
		/// "false" and empty are left alone, so boolean columns and blanks are not rewritten. The
		/// result is written into the given row, and SetUserData copies the value from that row
		/// right after.
		/// </summary>
		public DataRow changeSpecialCharactersForDisplay(DataRow dataRow, string columnName)
		{
			DataRow processedDataRow = dataRow;
			if(processedDataRow != null)
			{
				if(processedDataRow.Table.Columns.Contains(columnName))
				{
					string stringText = processedDataRow[columnName].ToString();
					if(stringText != "true" && stringText != "false" && stringText != "")
					{
						stringText = stringText.Replace("apos;", "'");
						stringText = stringText.Replace("amp;", "&");
						processedDataRow[columnName] = stringText;
					}
				}
			}
			return processedDataRow;
		}

		/// <summary>
		/// Replaces each apostrophe with "&amp;apos;", unlocking a read-only column only for the
		/// write and locking it again. "true" and "false" are skipped, and an empty value is
		/// written back as empty.
		/// </summary>
		public DataRow ChangeSpecialCharactersForSaving(DataRow dataRow, string columnName)
		{
			DataRow processedDataRow = dataRow;
			if(processedDataRow != null)
			{
				if(processedDataRow.Table.Columns.Contains(columnName))
				{
					bool readOnly = processedDataRow.Table.Columns[columnName].ReadOnly;
					if(readOnly)
					{
						processedDataRow.Table.Columns[columnName].ReadOnly = false;
					}

					string stringText = dataRow[columnName].ToString();
					if(stringText != "true" && stringText != "false")
					{
						stringText = stringText.Replace("'", "&apos;");
						processedDataRow[columnName] = stringText;
					}
					
					if(readOnly)
					{
						processedDataRow.Table.Columns[columnName].ReadOnly = true;
					}
				}
			}
			return processedDataRow;
		}

		/// <summary>
		/// For saving, apostrophes are doubled, so O'Neil becomes O''Neil, and on reading back the
		/// doubled ones are collapsed. "true" and "false" pass through unchanged.
		/// </summary>
		public string ConvertSpecialCharacters(string stringText, bool forSaving)
		{
			string processedStringText = stringText;
			if(processedStringText != "true" && processedStringText != "false")
			{
				if(forSaving)
				{
					processedStringText = processedStringText.Replace("'", "''");
				}
				else
				{
					processedStringText = processedStringText.Replace("''", "'");
				}
			}
			return processedStringText;
		}
		#endregion

		#region Column/Row Acquisition and Manipulation Methods
		/// <summary>
		/// Finds the largest integer id, returning 0 for a null or empty table and, since the scan
		/// starts at 0, for all-negative ids too. Deleted rows are skipped because reading their
		/// current values throws, and ids that fail to parse are ignored, so ids 3, "x" and 9 give
		/// 9.
		/// </summary>
		public int GetCurrentHighestID(DataTable dataTable, string idFieldName)
		{
			int highestid = 0;
			if(dataTable != null)
			{
				foreach(DataRow dataRow in dataTable.Rows)
				{
					if(dataRow.RowState != DataRowState.Deleted)
					{
						if(isNumber(dataRow[idFieldName].ToString()))
						{
							highestid = Math.Max(highestid, Convert.ToInt32(dataRow[idFieldName].ToString()));
						}
					}
				}
			}
			return highestid;
		}

		/// <summary>
		/// Takes the larger of nextID and the MAXID column from the stored procedure, lifts values
		/// below 500000 by 500000, then adds one. With nextID 12 and MAXID 40 this goes 40, then
		/// 500040, then 500041. With nextID 500100 and MAXID 40 it gives 500101. A missing table,
		/// no rows or a DBNull MAXID count as 0.
		/// </summary>
		public int GetNextID(int nextID, string maxIDSprocName, string tableName, string idFieldName)
		{
			string maxIDField = "MAXID";
			int maxID = 0;
			DataTable maxTable = GetUserDataTable(maxIDSprocName, null, tableName);
			if(maxTable != null)
			{
				if(maxTable.Rows.Count > 0)
				{
					if(!System.DBNull.Value.Equals(maxTable.Rows[0][maxIDField]))
					{
						maxID = Convert.ToInt32(maxTable.Rows[0][maxIDField]);
					}
				}
			}
			if(nextID < maxID)
			{
				nextID = maxID;
			}
			maxTable = null;
			
			if(nextID < 500000)
			{
				nextID = nextID + 500000;
			}

			nextID = nextID + 1;

			return nextID;
		}

		/// <summary>
		/// Tests whether Convert.ToInt32 accepts the text. A null string counts as a number,
		/// because Convert.ToInt32 returns 0 for null, while empty text, decimals such as "2.5" and
		/// values beyond Int32 give false.
		/// </summary>
		public bool isNumber(string numberText)
		{
			try 
			{ 
				int i = Convert.ToInt32(numberText);
				return true; 
			} 
			catch
			{ 
				return false; 
			}
		}

		/// <summary>
		/// Adds to the system table, in place, a copy of each user column it lacks. Columns already
		/// present keep their own type and settings even when the user column differs.
		/// </summary>
		public DataTable SetColumns(DataTable systemDataTable, DataTable userDataTable)
		{
			foreach(DataColumn userDataColumn in userDataTable.Columns)
			{
				if(!systemDataTable.Columns.Contains(userDataColumn.ColumnName))
				{
					DataColumn systemDataColumn = CloneColumn(userDataColumn);
					systemDataTable.Columns.Add(systemDataColumn);
				}
			}
			return systemDataTable;
		}

		/// <summary>
		/// A DataColumn can belong to only one table, so a fresh column is built and the listed
		/// properties are copied. Other settings, such as AllowDBNull, MaxLength and Unique, keep
		/// their defaults.
		/// </summary>
		public DataColumn CloneColumn(DataColumn originalDataColumn)
		{
			DataColumn copyDataColumn = new DataColumn();
			copyDataColumn.Caption = originalDataColumn.Caption;
			copyDataColumn.ColumnMapping = originalDataColumn.ColumnMapping;
			copyDataColumn.ColumnName = originalDataColumn.ColumnName;
			copyDataColumn.DataType = originalDataColumn.DataType;
			copyDataColumn.DefaultValue = originalDataColumn.DefaultValue;
			copyDataColumn.Expression = originalDataColumn.Expression;
			copyDataColumn.ReadOnly = originalDataColumn.ReadOnly;
			return copyDataColumn;
		}

		/// <summary>
		/// Returns the first row whose fieldName equals name, or null when none does or the column
		/// is absent. The first try passes name through FormatStringForSave. If that finds nothing,
		/// name is retried with each apostrophe doubled, which escapes a quote inside a Select
		/// literal: O'Neil becomes fieldName = 'O''Neil'.
		/// </summary>
		public DataRow Find(DataTable dataTable, string name, string fieldName)
		{
			DataRow dataRow = null;
			CommonFormatFunctions formatFunctions = new CommonFormatFunctions();
			if(dataTable.Columns.Contains(fieldName))
			{
				DataRow[] dataRows = dataTable.Select(fieldName + " = '" + formatFunctions.FormatStringForSave(name) + "'");
				if(dataRows.Length > 0)
				{
					dataRow = dataRows[0];
				}
				else
				{
					string apostropheMark = "'";
					if(name.Contains(apostropheMark))
					{
						name = name.Replace(apostropheMark, apostropheMark + apostropheMark);
					}
					dataRows = dataTable.Select(fieldName + " = '" + name + "'");
					if(dataRows.Length > 0)
					{
						dataRow = dataRows[0];
					}
				}
			}
			formatFunctions = null;
			return dataRow;
		}
		#endregion

	}
}
