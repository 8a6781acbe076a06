/*
 * Builds OLE DB connection strings for two Access database files, one under the install directory
 * and one under the user data directory, and runs queries, commands and table saves against them.
 * The directories and an encrypted database password are read from the registry through
 * RegistryManager each time they are used. The password is decrypted with SecureFileText, and each
 * public GetSystemDataTable and GetUserDataTable overload refreshes it before building its
 * connection string. Many database failures are logged through ErrorLogger and turned into an
 * empty table or a false result instead of being thrown. The class also compacts the user database
 * with DAO while keeping a backup copy, and merges freshly stored rows into a table held in
 * memory.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using QuanoLix.easySuite.Controllers.IOFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.IOFunctions.EncryptDecrypt;
using Microsoft.Office.Interop.Access.Dao;

namespace QuanoLix.easySuite.DALController
{
	public class DALManager
	{
		/// <summary>
		/// Module name passed with each error this class logs, so log entries show where they came
		/// from.
		/// </summary>
		private const string MODULENAME = "DALController.cs";
		private static readonly string SUBKEY_QUANOLIXSUITE = "SOFTWARE\\Easy Organizer Suite\\";
		private static readonly string SUBKEY_QUANOLIX = "SOFTWARE\\Bluebell Software\\Easy Organizer Suite\\";
		/// <summary>
		/// Registry value name under which the encrypted database password is stored; getKey reads
		/// it and SetPassword decrypts it.
		/// </summary>
		private static readonly string SUBKEY_VALUE_AUTHORIZATIONKEY = "tgbtg";
		private static readonly string SYSTEM_DATABASE_FILENAME = "EOSSystem.accdb";
		private static readonly string USER_DATABASE_FILENAME = "EOSUser.accdb";
		/// <summary>
		/// Workgroup information file in the program's data subdirectory; both connection strings
		/// name it as the Jet system database when a password is set.
		/// </summary>
		private static readonly string USER_SYSTEM_DATABASE_FILENAME = "EOS.mdw";

		/// <summary>
		/// Registry value names for the three directory parts. Their values are concatenated
		/// without separators, so each stored path must end with a backslash (or a slash for the
		/// data subdirectory).
		/// </summary>
		private readonly string SUBKEY_VALUE_INSTALLDIRECTORY = "InstallDirectory";
		private readonly string SUBKEY_VALUE_USERDATADIRECTORY = "UserDataDirectory";
		private readonly string SUBKEY_VALUE_DATASUBDIRECTORY = "DataSubDirectory";

		private string directory_Program;
		private string directory_UserData;
		private string directory_Data;

		private string systemConnectionString;
		private string userConnectionString;
		/// <summary>
		/// Decrypted password, refreshed from the registry by SetPassword; an empty string makes
		/// the connection strings carry only provider and data source.
		/// </summary>
		private string dataBasePassword;

		private ErrorLogger errorLogger = new ErrorLogger();

		/// <summary>
		/// Loads the password at once so the connection string properties work before any query
		/// method has run.
		/// </summary>
		public DALManager()
		{
			SetPassword();
		}

		public string Directory_Program
		{
			get
			{
				// Every read goes back to the registry and overwrites the field, so a value given
				// through the setter lasts only until the next read; a missing registry value
				// yields an empty string.
				directory_Program = GetRegistryKeyValue(SUBKEY_VALUE_INSTALLDIRECTORY);
				return directory_Program;
			}
			set { directory_Program = value; }
		}

		public string Directory_UserData
		{
			get
			{
				directory_UserData = GetRegistryKeyValue(SUBKEY_VALUE_USERDATADIRECTORY);
				return directory_UserData;
			}
			set { directory_UserData = value; }
		}

		public string Directory_Data
		{
			get
			{
				// Forward slashes become backslashes, e.g. a stored Data/ is used as Data\ in the
				// paths below.
				directory_Data = GetRegistryKeyValue(SUBKEY_VALUE_DATASUBDIRECTORY).Replace("/", @"\");
				return directory_Data;
			}
			set { directory_Data = value; }
		}

		public string SystemConnectionString
		{
			get
			{
				OleDbConnectionStringBuilder connectionString = new OleDbConnectionStringBuilder();
				connectionString["Provider"] = "Microsoft.ACE.OLEDB.12.0";
				// Example: install directory C:\App\ and data subdirectory Data\ give
				// C:\App\Data\EOSSystem.accdb.
				connectionString["Data Source"] = Directory_Program + Directory_Data + SYSTEM_DATABASE_FILENAME;

				// A non-empty password adds the Admin user, the password, the workgroup file and
				// the encryption flag.
				if (dataBasePassword != "")
				{
					connectionString["User Id"] = "Admin";
					connectionString["Jet OLEDB:Database Password"] = dataBasePassword;
					connectionString["Jet OLEDB:System Database"] = Directory_Program + Directory_Data + USER_SYSTEM_DATABASE_FILENAME;
					connectionString["Jet OLEDB:Encrypt Database"] = "True";
				}
				systemConnectionString = connectionString.ConnectionString;
				connectionString = null;
				return systemConnectionString;
			}
		}

		public string UserConnectionString
		{
			get
			{
				OleDbConnectionStringBuilder connectionString = new OleDbConnectionStringBuilder();
				connectionString["Provider"] = "Microsoft.ACE.OLEDB.12.0";
				// The user database lives under the user data directory, but its workgroup file
				// below is still taken from the program directory, the same file the system
				// connection uses.
				connectionString["Data Source"] = Directory_UserData + Directory_Data + USER_DATABASE_FILENAME;

				if (dataBasePassword != "")
				{
					connectionString["User Id"] = "Admin";
					connectionString["Jet OLEDB:Database Password"] = dataBasePassword;
					connectionString["Jet OLEDB:System Database"] = Directory_Program + Directory_Data + USER_SYSTEM_DATABASE_FILENAME;
					connectionString["Jet OLEDB:Encrypt Database"] = "True";
				}
				userConnectionString = connectionString.ConnectionString;
				connectionString = null;
				return userConnectionString;
			}
		}

		private string DataBasePassword
		{
			get { return dataBasePassword; }
			set { dataBasePassword = value; }
		}

		public System.Data.DataTable GetSystemDataTable(string sqlScript, string tableName)
		{
			// Refreshing first means a password changed in the registry takes effect on the next
			// query.
			SetPassword();
			System.Data.DataTable returnTable = GetDataTable(sqlScript, tableName, SystemConnectionString);
			return returnTable;
		}

		public System.Data.DataTable GetSystemDataTable(string sprocName, OleDbParameter[] parameters, string tableName)
		{
			SetPassword();
			System.Data.DataTable returnTable = GetDataTable(sprocName, parameters, SystemConnectionString);
			// The stored procedure overload of GetDataTable takes no table name, so the name is
			// set here; unlike the SQL path, this path lets connection errors reach the caller.
			returnTable.TableName = tableName;
			return returnTable;
		}

		public System.Data.DataTable GetUserDataTable(string sqlScript, string tableName)
		{
			SetPassword();
			System.Data.DataTable returnTable = GetDataTable(sqlScript, tableName, UserConnectionString);
			return returnTable;
		}

		public System.Data.DataTable GetUserDataTable(string sprocName, OleDbParameter[] parameters, string tableName)
		{
			SetPassword();
			System.Data.DataTable returnTable = GetDataTable(sprocName, parameters, UserConnectionString);
			returnTable.TableName = tableName;
			return returnTable;
		}

		/// <summary>
		/// Runs SQL text and returns the first result table. After a failed Fill the DataSet holds
		/// no table, so reading Tables[0] throws and the outer catch logs it; the caller then gets
		/// an empty table that still carries tableName.
		/// </summary>
		private System.Data.DataTable GetDataTable(string sqlScript, string tableName, string connectionString)
		{
			System.Data.DataTable returnDataTable = new System.Data.DataTable();
			System.Data.DataSet returnDataSet = new System.Data.DataSet();

			using (OleDbConnection connection = new OleDbConnection(connectionString))
			{
				OleDbDataAdapter adapter = new OleDbDataAdapter();
				adapter.SelectCommand = new OleDbCommand(sqlScript, connection);
				OleDbCommandBuilder commandbuilder = new OleDbCommandBuilder(adapter);

				try
				{
					connection.Open();

					try
					{
						adapter.Fill(returnDataSet);
					}
					catch (System.InvalidOperationException invalidOperationException)
					{
						string msg = invalidOperationException.Message;
						displayAccessError(msg);
						errorLogger.LogError(MODULENAME, "GetDataTable(string sqlScript, string tableName, string connectionString)", msg + Environment.NewLine + "SQL Script: " + sqlScript, invalidOperationException.StackTrace, invalidOperationException);
					}
					catch (Exception ex)
					{
						errorLogger.LogError(MODULENAME, "GetDataTable(string sqlScript, string tableName, string connectionString)", ex.Message + Environment.NewLine + "SQL Script: " + sqlScript, ex.StackTrace, ex);
					}
					returnDataTable = returnDataSet.Tables[0];
					adapter = null;
					commandbuilder = null;
					connection.Close();
					connection.Dispose();
				}
				catch (System.InvalidOperationException invalidOperationException)
				{
					// An InvalidOperationException from Open goes only to displayAccessError,
					// which reacts solely to the provider-not-registered message; any other such
					// error is neither shown nor logged.
					string msg = invalidOperationException.Message;
					displayAccessError(msg);
				}
				catch (Exception ex)
				{
					errorLogger.LogError(MODULENAME, "GetDataTable(string sqlScript, string tableName, string connectionString)", ex.Message + Environment.NewLine + "SQL Script: " + sqlScript, ex.StackTrace, ex);
				}
				finally
				{
					connection.Close();
				}
			}
			// Reached after success and after each handled failure, so even an empty result
			// carries the requested name.
			returnDataTable.TableName = tableName;
			return returnDataTable;
		}

		/// <summary>
		/// Runs a stored procedure and returns its first result table, or an empty table when none
		/// came back. Fill errors are logged and swallowed; errors from opening the connection are
		/// rethrown unchanged by the catches below.
		/// </summary>
		private System.Data.DataTable GetDataTable(string sprocName, OleDbParameter[] parameters, string connectionString)
		{
			System.Data.DataTable returnDataTable = new System.Data.DataTable();
			System.Data.DataSet returnDataSet = new DataSet();
			try
			{
				using (OleDbConnection connection = new OleDbConnection(connectionString))
				{
					OleDbCommand command = new OleDbCommand(sprocName, connection);
					command.CommandType = CommandType.StoredProcedure;

					// A null parameters array runs the procedure with no parameters.
					if (parameters != null)
					{
						for (int counter = 0; counter < parameters.Length; counter++)
						{
							command.Parameters.Add(parameters[counter]);
						}
					}

					OleDbDataAdapter adapter = new OleDbDataAdapter(command);
					connection.Open();

					try
					{
						adapter.Fill(returnDataSet);
					}
					catch (Exception ex)
					{
						string msg = ex.Message;
						string stackTrace = ex.StackTrace;
						errorLogger.LogError(MODULENAME, "GetDataTable(string sprocName, OleDbParameter[] parameters, string connectionString)", msg + Environment.NewLine + "Sproc Name: " + sprocName, stackTrace, ex);
					}

					if (returnDataSet.Tables.Count > 0)
						returnDataTable = returnDataSet.Tables[0];

					adapter = null;

					connection.Close();
					connection.Dispose();
				}
			}
			catch (AccessViolationException ex)
			{
				string msg = ex.Message;
				string stackTrace = ex.StackTrace;
				throw;
			}
			catch (System.Data.OleDb.OleDbException ex)
			{
				string msg = ex.Message;
				string stackTrace = ex.StackTrace;
				throw;
			}
			catch (Exception ex)
			{
				string msg = ex.Message;
				string stackTrace = ex.StackTrace;
				throw;
			}
			return returnDataTable;
		}

		/// <summary>
		/// Runs non-query SQL and returns true only when exactly one row was affected; e.g. an
		/// UPDATE touching 3 rows or none returns false. Execution errors are logged and give
		/// false. An ArgumentException from building or opening the connection is logged and
		/// rethrown, and other opening failures propagate unlogged.
		/// </summary>
		public bool ExecuteScript(string sqlScript, string connectionString)
		{
			int result = 0;
			bool success = false;

			try
			{
				using (OleDbConnection connection = new OleDbConnection(connectionString))
				{
					OleDbCommand command = new OleDbCommand(sqlScript, connection);

					connection.Open();

					try
					{
						result = command.ExecuteNonQuery();
					}
					catch (Exception ex)
					{
						errorLogger.LogError(MODULENAME, "ExecuteScript(string sqlScript, string connectionString)", ex.Message + Environment.NewLine + "SQL Script: " + sqlScript, ex.StackTrace, ex);
					}
					command = null;

					connection.Close();
				}

				if (result == 1)
				{
					success = true;
				}
			}
			catch (ArgumentException ex)
			{
				string msg = ex.Message;
				string stackTrace = ex.StackTrace;
				errorLogger.LogError(MODULENAME, "ExecuteScript(string sqlScript, string connectionString)", ex.Message + Environment.NewLine + "SQL Script: " + sqlScript, ex.StackTrace, ex);
				throw;
			}
			return success;
		}

		public bool ExecuteSproc(string sprocName, OleDbParameter[] parameters, string connectionString)
		{
			int result = 0;
			bool success = false;
			try
			{
				using (OleDbConnection connection = new OleDbConnection(connectionString))
				{
					// Sent as text with an EXEC prefix, with the parameters bound by position.
					OleDbCommand command = new OleDbCommand("EXEC " + sprocName, connection);
					command.CommandType = CommandType.Text;

					if (parameters != null)
					{
						for (int counter = 0; counter < parameters.Length; counter++)
						{
							command.Parameters.Add(parameters[counter]);
						}
					}

					connection.Open();

					try
					{
						result = command.ExecuteNonQuery();
					}
					catch (System.Data.OleDb.OleDbException oleDbException)
					{
						string msg = oleDbException.Message;
						string stackTrace = oleDbException.StackTrace;
						// On an OleDbException the first parameter's value is raised by 1 and the
						// command is rerun, up to three retries. For example, a first value of 10
						// is tried as 10, 11, 12 and 13, and the caller's parameter keeps the last
						// value tried. With null or empty parameters this line throws, and the
						// outer catch logs the error and returns false.
						parameters[0].Value = Convert.ToInt32(parameters[0].Value) + 1;
						try
						{
							result = command.ExecuteNonQuery();
						}
						catch (System.Data.OleDb.OleDbException oleDbException1)
						{
							string msg1 = oleDbException1.Message;
							string stackTrace1 = oleDbException1.StackTrace;
							parameters[0].Value = Convert.ToInt32(parameters[0].Value) + 1;
							try
							{
								result = command.ExecuteNonQuery();
							}
							catch (System.Data.OleDb.OleDbException oleDbException2)
							{
								string msg2 = oleDbException2.Message;
								string stackTrace2 = oleDbException2.StackTrace;
								parameters[0].Value = Convert.ToInt32(parameters[0].Value) + 1;
								// A failure on this last try leaves the nested catches and is
								// logged by the outer catch; non-OleDb failures on earlier tries
								// are dropped silently with result still 0.
								result = command.ExecuteNonQuery();
							}
							catch (Exception ex)
							{
								String msg3 = ex.Message;
								String stackTrace3 = ex.StackTrace;
							}
						}
						catch (Exception ex)
						{
							String msg4 = ex.Message;
							String stackTrace4 = ex.StackTrace;
						}
					}
					catch (Exception ex)
					{
						String msg = ex.Message;
						String stackTrace = ex.StackTrace;
					}
					command = null;

					connection.Close();
					connection.Dispose();
				}

				// Any positive row count is success; 0 or a failed execution gives false.
				if (result > 0)
				{
					success = true;
				}
			}
			catch (ArgumentException ex)
			{
				String msg = ex.Message;
				String stackTrace = ex.StackTrace;
				errorLogger.LogError(MODULENAME, "ExecuteSproc(string sprocName, OleDbParameter[] parameters, string connectionString)", ex.Message + Environment.NewLine + "Sproc Name: " + sprocName, ex.StackTrace, ex);
				throw;
			}
			catch (Exception ex)
			{
				// Other failures, including one escaping the final retry, are logged and give
				// false instead of propagating.
				string msg = ex.Message;
				string stackTrace = ex.StackTrace;
				errorLogger.LogError(MODULENAME, "ExecuteSproc(string sprocName, OleDbParameter[] parameters, string connectionString)", ex.Message + Environment.NewLine + "Sproc Name: " + sprocName, ex.StackTrace, ex);
			}
			return success;
		}

		/// <summary>
		/// All three commands must be non-null because each one is given the connection. An error
		/// during Update is logged but not thrown, and rows not yet written keep their pending row state in
		/// the returned table.
		/// </summary>
		public System.Data.DataTable SaveTable(System.Data.DataTable dataTable, string connectionString, OleDbCommand insertCommand, OleDbCommand updateCommand,
			OleDbCommand deleteCommand)
		{
			try
			{
				using (OleDbConnection connection = new OleDbConnection(connectionString))
				{
					OleDbDataAdapter adapter = new OleDbDataAdapter();

					// Each command is moved onto this method's connection, so afterwards the
					// caller's command objects reference a disposed connection.
					insertCommand.Connection = connection;
					adapter.InsertCommand = insertCommand;
					updateCommand.Connection = connection;
					adapter.UpdateCommand = updateCommand;
					deleteCommand.Connection = connection;
					adapter.DeleteCommand = deleteCommand;

					connection.Open();

					try
					{
						// Update picks the insert, update or delete command by each row's state,
						// and rows written successfully are accepted, so they return as Unchanged.
						adapter.Update(dataTable);
					}
					catch (Exception ex)
					{
						string msg = ex.Message;
						string stackTrace = ex.StackTrace;
						errorLogger.LogError(MODULENAME, "SaveTable(DataTable dataTable, string connectionString, OleDbCommand insertCommand, OleDbCommand updateCommand, OleDbCommand deleteCommand)", msg, stackTrace, ex);
					}
					adapter = null;

					connection.Close();
					connection.Dispose();
				}
				return dataTable;
			}
			catch (Exception ex)
			{
				// Failures outside Update, such as a null command or a connection that will not
				// open, are logged and rethrown.
				errorLogger.LogError(MODULENAME, "SaveTable(DataTable dataTable, string connectionString, OleDbCommand insertCommand, OleDbCommand updateCommand, OleDbCommand deleteCommand)", ex.Message, ex.StackTrace, ex);
				throw;
			}
		}

		/// <summary>
		/// Reads the encrypted value from the registry and keeps its decrypted text for the
		/// connection strings and CompactDatabase.
		/// </summary>
		private void SetPassword()
		{
			string encodedKey = getKey();
			encodedKey = Decrypt(encodedKey);
			dataBasePassword = encodedKey;
		}

		private string Decrypt(string strEncodedText)
		{
			// SecureFileText decodes the text, and its "Text" entry is taken as the plain
			// password.
			SecureFileText decodedText = new SecureFileText(strEncodedText);
			string returnText = decodedText["Text"];
			decodedText = null;
			return returnText;
		}

		private string getKey()
		{
			string registrationKey = GetRegistryKeyValue(SUBKEY_VALUE_AUTHORIZATIONKEY);
			// RegistryManager returns an empty string both for a missing value and for a logged
			// read error, so an empty first result triggers exactly one more read.
			if (registrationKey == "")
			{
				registrationKey = GetRegistryKeyValue(SUBKEY_VALUE_AUTHORIZATIONKEY);
			}
			return registrationKey;
		}

		private string GetRegistryKeyValue(string valuename)
		{
			string returnValue = "";

			// A new RegistryManager is used for each call; it searches four registry locations in
			// order and returns an empty string when none holds the value.
			RegistryManager registryManager = new RegistryManager();
			returnValue = registryManager.GetRegistryKeyValue(valuename);
			registryManager = null;

			return returnValue;
		}

		private DialogResult MsgBox(IWin32Window window, string message, string caption, MessageBoxButtons buttons)
		{
			DialogResult promptResult = MessageBox.Show(window, message, caption, buttons);
			return promptResult;
		}

		private void displayAccessError(string message)
		{
			// Acts only on this exact message by opening a web page and showing an explanatory
			// message box; any other message is ignored.
			if (message == "The 'Microsoft.ACE.OLEDB.12.0' provider is not registered on the local machine.")
			{
				System.Diagnostics.Process.Start("http://www.easyorganizersuite.example/freetrial#MSDOWNLOADFILES");
				string Message =
					"A file that is necessary for the program to run was not installed automatically." +
					"  Please manually install Microsoft Office Access database engine 2007 (English)." +
					"  You can find a link to get this file on the Easy Organizer Suite website.  Just click " +
					"on the Free Trial Version and scroll down the page about half way to the * SPECIAL MICROSOFT " +
					"DOWNLOAD FILES section.";
				string Caption = "Missing Installation File";
				MsgBox(null, Message, Caption, MessageBoxButtons.OK);
			}
		}

		/// <summary>
		/// Compacts the user database into a temporary folder with DAO, backs up the original to a
		/// folder under the user's documents, deletes it, then copies the compacted file into its
		/// place. If compacting fails, the error is logged and the method returns with the original
		/// untouched.
		/// </summary>
		public void CompactDatabase()
		{
			FolderFunctions folderFunctions = new FolderFunctions();
			FileFunctions fileFunctions = new FileFunctions();
			string source;
			source = Directory_UserData + Directory_Data + USER_DATABASE_FILENAME;
			string destination = "C:\\temp\\EOS\\";
			if (!folderFunctions.IsExistingDirectory(destination))
			{
				folderFunctions.CreateDirectory(destination);
			}
			string tempFile = destination + USER_DATABASE_FILENAME;

			// A leftover copy from an earlier run is removed so the compact step writes a fresh
			// destination file.
			if (fileFunctions.IsExistingFile(tempFile))
			{
				fileFunctions.DeleteFile(tempFile);
			}
			SetPassword();
			string password = "";
			password = dataBasePassword;

			try
			{
				DBEngine dbengine = new DBEngineClass();

				// The ";pwd=" string goes into both locale arguments, so DAO opens the source with
				// the password and gives the compacted copy the same one.
				dbengine.CompactDatabase(source, tempFile,
					";pwd=" + password, null,

					";pwd=" + password);
				dbengine = null;
			}
			catch (Exception ex)
			{
				errorLogger.LogError(MODULENAME, "CompactDatabase()", ex.Message, ex.StackTrace, ex);
				return;
			}

			String backupDestination = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\/My Easy Organizer Suite Backups\\";
			if (!folderFunctions.IsExistingDirectory(backupDestination))
			{
				folderFunctions.CreateDirectory(backupDestination);
			}
			// Removing the file name from the path gives its folder, e.g. C:\Data\EOSUser.accdb
			// becomes C:\Data\. The original is backed up before it is deleted, and it is deleted
			// before the compacted file is copied to its name.
			fileFunctions.CopyTo(source.Replace(USER_DATABASE_FILENAME, ""), backupDestination, USER_DATABASE_FILENAME);

			fileFunctions.DeleteFile(source);

			fileFunctions.CopyTo(tempFile.Replace(USER_DATABASE_FILENAME, ""), source.Replace(USER_DATABASE_FILENAME, ""), USER_DATABASE_FILENAME);
			fileFunctions = null;
			folderFunctions = null;
		}

		/// <summary>
		/// Takes stored rows into a table a chart holds: while it holds no unsaved change the stored table
		/// replaces it; otherwise a row stored since (by an item's form) joins it and a row not changed here
		/// takes its stored values, the rows changed here keeping their change; a row added here that agrees in
		/// every one of linkFields with a row stored since (under another id or its own) gives way to it, so a
		/// link stays stored once. Returns the table to hold.
		/// </summary>
		public static DataTable TakeInStoredRows(DataTable currentTable, DataTable storedTable, string idField, params string[] linkFields)
		{
			// A missing current table, or one with no added, modified or deleted rows, is simply
			// replaced by the stored one.
			if (currentTable == null || currentTable.GetChanges() == null)
			{
				return storedTable;
			}
			System.Collections.Generic.Dictionary<string, DataRow> rows = new System.Collections.Generic.Dictionary<string, DataRow>();
			foreach (DataRow row in currentTable.Rows)
			{
				// Deleted rows are skipped because their current values cannot be read. Ids are
				// compared as strings, and a later row with the same id replaces the earlier
				// entry.
				if (row.RowState != DataRowState.Deleted) rows[row[idField].ToString()] = row;
			}
			foreach (DataRow storedRow in storedTable.Rows)
			{
				DataRow row;
				// A stored row is imported when its id is absent here or belongs to a row added
				// here. Rows modified here stay as they are, and rows present only here are kept.
				if (!rows.TryGetValue(storedRow[idField].ToString(), out row) || row.RowState == DataRowState.Added)
				{
					foreach (DataRow addedRow in currentTable.Select("", "", DataViewRowState.Added))
					{
						// Without the length check, TrueForAll over an empty array is true and
						// every added row would go. Example: an added row (id 7, A=1, B=2) and a
						// stored row (id 12, A=1, B=2) match, so row 7 is removed and row 12
						// imported. Select returns an array, so deleting inside the loop is
						// allowed.
						if (linkFields.Length > 0 && Array.TrueForAll(linkFields, field => addedRow[field].ToString() == storedRow[field].ToString())) addedRow.Delete();
					}
					// ImportRow copies the stored row together with its row state, so rows from a
					// freshly loaded stored table arrive Unchanged.
					currentTable.ImportRow(storedRow);
				}
				else if (row.RowState == DataRowState.Unchanged)
				{
					// Stored values overwrite an unchanged row, and AcceptChanges keeps that
					// refresh from counting as an unsaved change.
					row.ItemArray = storedRow.ItemArray;
					row.AcceptChanges();
				}
			}
			return currentTable;
		}
	}
}
