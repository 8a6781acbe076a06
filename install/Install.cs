// The install step: does what the suite's installer did on Windows.
//  1. Makes the folders: <program>/Data/ (system database), <user>/Data/ (user database), <user>/Logs/, and the
//     automatic backup's "My Easy Organizer Suite Backups" in the user's documents folder.
//  2. Makes the databases from schema/*.sql (core.sql first, then the others by name; format at the top of
//     schema/core.sql), running each statement through the Access engine's stand-in (stubs/OleDb):
//       system: <program>/Data/EOSSystem.accdb, made anew every time (it holds only what the program ships);
//       user:   <user>/Data/EOSUser.accdb, made if missing; if it is there (or with --fresh, made anew) its rows are
//               kept: tables it lacks are added with their rows, and every saved query and linked table is written anew.
//  3. Writes the values the suite reads under SOFTWARE\Easy Organizer Suite\ (Mono keeps the registry in files):
//     InstallDirectory, UserDataDirectory, DataSubDirectory, LogsSubDirectory, in LocalMachine (the key read first),
//     or in CurrentUser where LocalMachine cannot be written. No database password is written (value tgbtg).
// Usage: EOSInstall.exe --program-dir DIR --user-dir DIR [--schema DIR] [--fresh] [--no-registry]
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SQLite;
using System.IO;
using System.Text;
using Microsoft.Win32;

namespace QuanoLix.easySuite.Install
{
	public static class Install
	{
		public const string REGISTRY_KEY = "SOFTWARE\\Easy Organizer Suite\\";
		public const string DATA_SUBDIRECTORY = "Data/";
		public const string LOGS_SUBDIRECTORY = "Logs/";
		// The automatic backup's folder (AUTOBACKUP_DIRECTORY), in the user's documents folder.
		public const string BACKUP_DIRECTORY = "My Easy Organizer Suite Backups";
		public const string SYSTEM_DATABASE_FILENAME = "EOSSystem.accdb";
		public const string USER_DATABASE_FILENAME = "EOSUser.accdb";

		public static int Main(string[] args)
		{
			string programDirectory = null;
			string userDirectory = null;
			string schemaDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../schema");
			bool fresh = false;
			bool registry = true;
			for (int i = 0; i < args.Length; i++)
			{
				switch (args[i])
				{
					case "--program-dir": programDirectory = args[++i]; break;
					case "--user-dir": userDirectory = args[++i]; break;
					case "--schema": schemaDirectory = args[++i]; break;
					case "--fresh": fresh = true; break;
					case "--no-registry": registry = false; break;
					default:
						Console.Error.WriteLine("unknown argument " + args[i]);
						return Usage();
				}
			}
			if (programDirectory == null || userDirectory == null)
			{
				return Usage();
			}
			try
			{
				Run(Folder(programDirectory), Folder(userDirectory), schemaDirectory, fresh, registry);
				return 0;
			}
			catch (Exception ex)
			{
				Console.Error.WriteLine("install failed: " + ex.Message);
				return 1;
			}
		}

		private static int Usage()
		{
			Console.Error.WriteLine("usage: EOSInstall.exe --program-dir DIR --user-dir DIR [--schema DIR] [--fresh] [--no-registry]");
			return 2;
		}

		/// <summary>
		/// A folder as the suite joins it: absolute, ending with its separator.
		/// </summary>
		private static string Folder(string path)
		{
			path = Path.GetFullPath(path);
			return path.EndsWith("/") ? path : path + "/";
		}

		public static void Run(string programDirectory, string userDirectory, string schemaDirectory, bool fresh, bool registry)
		{
			Directory.CreateDirectory(programDirectory + DATA_SUBDIRECTORY);
			Directory.CreateDirectory(userDirectory + DATA_SUBDIRECTORY);
			Directory.CreateDirectory(userDirectory + LOGS_SUBDIRECTORY);
			Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), BACKUP_DIRECTORY));

			List<SchemaStatement> statements = ReadSchema(schemaDirectory);
			string systemDatabase = programDirectory + DATA_SUBDIRECTORY + SYSTEM_DATABASE_FILENAME;
			string userDatabase = userDirectory + DATA_SUBDIRECTORY + USER_DATABASE_FILENAME;

			MakeDatabase(systemDatabase, "system", statements, true, systemDatabase);
			MakeDatabase(userDatabase, "user", statements, fresh || !File.Exists(userDatabase), systemDatabase);

			if (registry)
			{
				WriteRegistry(programDirectory, userDirectory);
			}
		}

		#region Registry

		private static void WriteRegistry(string programDirectory, string userDirectory)
		{
			RegistryKey key = null;
			string hive = "LocalMachine";
			try
			{
				key = Registry.LocalMachine.CreateSubKey(REGISTRY_KEY);
			}
			catch (Exception)
			{
				key = null;
			}
			if (key == null)
			{
				hive = "CurrentUser";
				key = Registry.CurrentUser.CreateSubKey(REGISTRY_KEY);
			}
			using (key)
			{
				key.SetValue("InstallDirectory", programDirectory);
				key.SetValue("UserDataDirectory", userDirectory);
				key.SetValue("DataSubDirectory", DATA_SUBDIRECTORY);
				key.SetValue("LogsSubDirectory", LOGS_SUBDIRECTORY);
			}
			Console.WriteLine("registry: " + hive + "\\" + REGISTRY_KEY + " InstallDirectory=" + programDirectory
				+ " UserDataDirectory=" + userDirectory + " DataSubDirectory=" + DATA_SUBDIRECTORY + " LogsSubDirectory=" + LOGS_SUBDIRECTORY);
		}

		#endregion

		#region Schema

		public sealed class SchemaStatement
		{
			public string File;
			public int Line;
			public string Database;
			public string Sql;
		}

		/// <summary>
		/// Reads schema/core.sql, then the other schema/*.sql files by name, into statements: each
		/// ends with ";" at the end of a line; "-- @database system|user|both" says where the
		/// statements after it go; other lines starting with "--" are comments.
		/// </summary>
		public static List<SchemaStatement> ReadSchema(string schemaDirectory)
		{
			List<string> files = new List<string>(Directory.GetFiles(schemaDirectory, "*.sql"));
			files.Sort(StringComparer.Ordinal);
			string core = files.Find(f => Path.GetFileName(f) == "core.sql");
			if (core == null)
			{
				throw new FileNotFoundException("schema/core.sql not found in " + schemaDirectory);
			}
			files.Remove(core);
			files.Insert(0, core);

			List<SchemaStatement> statements = new List<SchemaStatement>();
			foreach (string file in files)
			{
				string database = null;
				StringBuilder sql = new StringBuilder();
				int start = 0;
				string[] lines = File.ReadAllLines(file);
				for (int i = 0; i < lines.Length; i++)
				{
					string line = lines[i].Trim();
					if (sql.Length == 0 && line.StartsWith("--"))
					{
						if (line.StartsWith("-- @link "))
						{
							// "-- @link NAME TABLE": this database reads the system database's TABLE as its linked table NAME.
							statements.Add(new SchemaStatement { File = Path.GetFileName(file), Line = i + 1, Database = database, Sql = "LINK " + line.Substring("-- @link ".Length).Trim() });
						}
						if (line.StartsWith("-- @database "))
						{
							database = line.Substring("-- @database ".Length).Trim().ToLowerInvariant();
							if (database != "system" && database != "user" && database != "both")
							{
								throw new InvalidDataException(Path.GetFileName(file) + ":" + (i + 1) + ": unknown database '" + database + "'");
							}
						}
						continue;
					}
					if (line == "")
					{
						continue;
					}
					if (sql.Length == 0)
					{
						start = i + 1;
					}
					sql.Append(lines[i]).Append("\n");
					if (line.EndsWith(";"))
					{
						if (database == null)
						{
							throw new InvalidDataException(Path.GetFileName(file) + ":" + start + ": no '-- @database' line before this statement");
						}
						statements.Add(new SchemaStatement { File = Path.GetFileName(file), Line = start, Database = database, Sql = sql.ToString().Trim() });
						sql.Clear();
					}
				}
				if (sql.Length > 0)
				{
					throw new InvalidDataException(Path.GetFileName(file) + ":" + start + ": statement without a closing ';'");
				}
			}
			return statements;
		}

		#endregion

		#region Databases

		/// <summary>
		/// Runs the statements meant for this database. A database made anew gets them all; one that
		/// is kept gets the tables it lacks (with their rows) and every saved query anew.
		/// </summary>
		private static void MakeDatabase(string path, string database, List<SchemaStatement> statements, bool makeNew, string systemDatabase)
		{
			// SQLite writes each statement to disk on its own; the file is made in the temp folder and
			// moved into place when it is whole.
			string work = Path.Combine(Path.GetTempPath(), "EOSInstall-" + Guid.NewGuid().ToString("N") + ".accdb");
			if (makeNew)
			{
				SQLiteConnection.CreateFile(work);
			}
			else
			{
				File.Copy(path, work);
			}
			int tables = 0, queries = 0, rows = 0;
			HashSet<string> madeTables = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			try
			{
				using (OleDbConnection connection = new OleDbConnection("Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + work))
				{
					connection.Open();
					HashSet<string> existing = ExistingObjects(connection);
					// The tables of every file are made first, so a file's rows can go into a table that a later file makes.
					List<SchemaStatement> ordered = statements.FindAll(s => s.Sql.TrimStart().StartsWith("CREATE TABLE", StringComparison.OrdinalIgnoreCase));
					ordered.AddRange(statements.FindAll(s => !s.Sql.TrimStart().StartsWith("CREATE TABLE", StringComparison.OrdinalIgnoreCase)));
					foreach (SchemaStatement statement in ordered)
					{
						if (statement.Database != database && statement.Database != "both")
						{
							continue;
						}
						string[] words = statement.Sql.Split(new[] { ' ', '\t', '\n', '\r', '(' }, 4, StringSplitOptions.RemoveEmptyEntries);
						string verb = (words[0] + " " + (words.Length > 1 ? words[1] : "")).ToUpperInvariant();
						string name = words.Length > 2 ? words[2].Trim('[', ']') : "";
						if (verb == "CREATE TABLE")
						{
							if (existing.Contains(name)) continue;
							madeTables.Add(name);
							tables++;
						}
						else if (verb == "CREATE PROCEDURE")
						{
							if (existing.Contains(name))
							{
								Execute(connection, "DROP PROCEDURE [" + name + "]", statement);
							}
							queries++;
						}
						else if (verb == "INSERT INTO")
						{
							if (!madeTables.Contains(name)) continue;
							rows++;
						}
						else if (words[0] == "LINK")
						{
							Link(connection, words[1], systemDatabase, words[2], statement);
							continue;
						}
						else if (!makeNew)
						{
							continue;
						}
						Execute(connection, statement.Sql, statement);
					}
				}
				File.Copy(work, path, true);
			}
			finally
			{
				File.Delete(work);
			}
			Console.WriteLine(database + " database: " + path + (makeNew ? " (made anew)" : " (kept)") + ": " + tables + " tables added, "
				+ queries + " saved queries written, " + rows + " rows added");
		}

		/// <summary>
		/// Writes the linked table anew: the row of MSysObjects (Type 6) the Access engine reads it by.
		/// </summary>
		private static void Link(OleDbConnection connection, string name, string database, string foreignName, SchemaStatement statement)
		{
			Execute(connection, "DELETE FROM [MSysObjects] WHERE [Type] = 6 AND [Name] = ?", statement, name);
			Execute(connection, "INSERT INTO [MSysObjects] ([ParentId], [Name], [Type], [Flags], [Database], [ForeignName]) VALUES (0, ?, 6, 0, ?, ?)", statement,
				name, database, foreignName);
		}

		/// <summary>
		/// Runs one statement, its values bound by position; a failure names the schema line.
		/// </summary>
		private static void Execute(OleDbConnection connection, string sql, SchemaStatement statement, params object[] values)
		{
			try
			{
				using (OleDbCommand command = new OleDbCommand(sql, connection))
				{
					foreach (object value in values)
					{
						command.Parameters.Add(new OleDbParameter("@p" + command.Parameters.Count, value));
					}
					command.ExecuteNonQuery();
				}
			}
			catch (Exception ex)
			{
				throw new InvalidDataException(statement.File + ":" + statement.Line + ": " + ex.Message, ex);
			}
		}

		/// <summary>
		/// The tables and saved queries the database already has.
		/// </summary>
		private static HashSet<string> ExistingObjects(OleDbConnection connection)
		{
			HashSet<string> names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			OleDbDataAdapter adapter = new OleDbDataAdapter(new OleDbCommand("SELECT name FROM sqlite_master WHERE type = 'table'", connection));
			DataTable tables = new DataTable();
			adapter.Fill(tables);
			foreach (DataRow row in tables.Rows)
			{
				names.Add(row[0].ToString());
			}
			if (names.Contains("MSysObjects"))
			{
				DataTable queries = new DataTable();
				new OleDbDataAdapter(new OleDbCommand("SELECT [Name] FROM [MSysObjects] WHERE [Type] = 5", connection)).Fill(queries);
				foreach (DataRow row in queries.Rows)
				{
					names.Add(row[0].ToString());
				}
			}
			return names;
		}

		#endregion
	}
}
