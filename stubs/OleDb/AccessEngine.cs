// Part of the stand-in for the Access database engine (see stubs/OleDb/OleDbConnection.cs): runs the statements of
// an open connection on its SQLite file.
//  - Saved queries live in the database, as in Access: one row each in MSysObjects (Type = 5), with the query's
//    SQL in the column SQL ("PARAMETERS ...;" first where the query declares its parameters). They are made with
//    CREATE PROCEDURE name [(@a LONG, @b TEXT(255))] AS <statement>, run by name (CommandType.StoredProcedure or
//    "EXEC name") with the command's parameters bound by position, and dropped with DROP PROCEDURE/TABLE name.
//  - A linked table, as Access keeps one: a row of MSysObjects (Type = 6) naming another database file ([Database]) and
//    its table ([ForeignName]); the connection reads it under the row's [Name].
//  - Tables are made and changed with Access's own DDL (CREATE TABLE, ALTER TABLE ADD/ALTER/DROP COLUMN, DROP TABLE).
//    A Yes/No column keeps only -1 (True) and 0 (False), as in Access (which also reads the texts True/False,
//    Yes/No, On/Off), through two triggers named MSysYesNo_*.
//  - Rows come back with the .NET types Access gives the column types (LONG/INTEGER/COUNTER Int32, YESNO Boolean,
//    TEXT/MEMO String, DATETIME DateTime, CURRENCY Decimal, DOUBLE Double ...).
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.IO;

namespace System.Data.OleDb
{
	internal sealed class AccessEngine : IDisposable
	{
		private const string QUERY_TABLE = "MSysObjects";
		private const int QUERY_TYPE = 5;

		private SQLiteConnection connection;

		private AccessEngine(SQLiteConnection connection)
		{
			this.connection = connection;
		}

		/// <summary>
		/// Opens the database file; a file that does not exist is an error, as in Access.
		/// </summary>
		public static AccessEngine Open(string path)
		{
			if (string.IsNullOrEmpty(path) || !File.Exists(path))
			{
				throw new OleDbException("Could not find file '" + path + "'.");
			}
			SQLiteConnectionStringBuilder builder = new SQLiteConnectionStringBuilder();
			builder.DataSource = path;
			builder.FailIfMissing = true;
			SQLiteConnection connection = new SQLiteConnection(builder.ConnectionString);
			connection.Flags |= SQLiteConnectionFlags.NoVerifyTypeAffinity | SQLiteConnectionFlags.NoVerifyTextAffinity;
			try
			{
				connection.Open();
				AccessFunctions.Bind(connection);
				using (SQLiteCommand check = new SQLiteCommand("SELECT COUNT(*) FROM sqlite_master", connection))
				{
					check.ExecuteScalar();
				}
			}
			catch (SQLiteException ex)
			{
				connection.Dispose();
				throw new OleDbException("Unrecognized database format '" + path + "'.", ex);
			}
			AccessEngine engine = new AccessEngine(connection);
			engine.AttachLinkedTables();
			return engine;
		}

		/// <summary>
		/// Linked tables, as in Access: a row of MSysObjects with Type = 6 names a table of another database file
		/// ([Database], [ForeignName]) that this database's queries read under the row's [Name]. Where that file
		/// is not there, the table is left out and a query that reads it fails.
		/// </summary>
		private void AttachLinkedTables()
		{
			// A file without MSysObjects, or one made before linked tables, has none.
			if (!HasColumn(QUERY_TABLE, "Database"))
			{
				return;
			}
			DataTable links = new DataTable();
			using (SQLiteDataAdapter adapter = new SQLiteDataAdapter("SELECT [Name], [Database], [ForeignName] FROM [" + QUERY_TABLE + "] WHERE [Type] = 6", connection))
			{
				adapter.Fill(links);
			}
			Dictionary<string, string> attached = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			foreach (DataRow link in links.Rows)
			{
				string path = link[1].ToString();
				string schema;
				if (!File.Exists(path))
				{
					continue;
				}
				if (!attached.TryGetValue(path, out schema))
				{
					schema = "linked" + attached.Count;
					using (SQLiteCommand command = new SQLiteCommand("ATTACH DATABASE @path AS " + schema, connection))
					{
						command.Parameters.Add(new SQLiteParameter("@path", path));
						command.ExecuteNonQuery();
					}
					attached[path] = schema;
				}
				Run("CREATE TEMP VIEW " + AccessSql.Quote(link[0].ToString()) + " AS SELECT * FROM " + schema + "." + AccessSql.Quote(link[2].ToString()));
			}
		}

		public void Dispose()
		{
			if (connection != null)
			{
				connection.Dispose();
				connection = null;
			}
		}

		#region Statements

		/// <summary>
		/// Runs the command and gives its rows (none for an action query or DDL, with the number of
		/// rows changed in RecordsAffected; -1 there for a query that returns rows).
		/// </summary>
		public OleDbDataReader Execute(string commandText, CommandType commandType, OleDbParameterCollection parameters)
		{
			try
			{
				if (commandType == CommandType.StoredProcedure)
				{
					return RunSavedQuery(UnBracket((commandText ?? "").Trim()), parameters);
				}
				// CommandType.TableDirect is refused here like every type other than Text and
				// StoredProcedure, whereas OleDbCommand takes it as the name of a table to read
				// whole.
				if (commandType != CommandType.Text)
				{
					throw new ArgumentOutOfRangeException("commandType", "The CommandType enumeration value, " + (int)commandType + ", is not supported.");
				}
				List<AccessToken> tokens = AccessSql.Tokenize(commandText ?? "");
				List<AccessToken> words = AccessSql.Significant(tokens);
				if (words.Count == 0)
				{
					throw new OleDbException("Invalid SQL statement; expected 'DELETE', 'INSERT', 'PROCEDURE', 'SELECT', or 'UPDATE'.");
				}
				AccessToken second = words.Count > 1 ? words[1] : new AccessToken(AccessTokenKind.Space, "");
				if (words[0].IsWord("EXEC") || words[0].IsWord("EXECUTE"))
				{
					AccessSql.EndStatement(tokens);
					return RunSavedQuery(second.Name, parameters);
				}
				if (words[0].IsWord("CREATE") && (second.IsWord("PROCEDURE") || second.IsWord("PROC") || second.IsWord("VIEW")))
				{
					return Done(CreateQuery(tokens));
				}
				tokens = words[0].IsWord("PARAMETERS") ? tokens : AccessSql.EndStatement(tokens);
				if (words[0].IsWord("CREATE") && second.IsWord("TABLE"))
				{
					return Done(CreateTable(tokens));
				}
				if (words[0].IsWord("ALTER") && second.IsWord("TABLE"))
				{
					return Done(AlterTable(tokens));
				}
				if (words[0].IsWord("DROP") && (second.IsWord("TABLE") || second.IsWord("PROCEDURE") || second.IsWord("PROC") || second.IsWord("VIEW")))
				{
					return Done(DropObject(AccessSql.Significant(tokens)));
				}
				if (words[0].IsWord("CREATE") && (second.IsWord("INDEX") || second.IsWord("UNIQUE")))
				{
					return Done(CreateIndex(tokens));
				}
				return RunStatement(tokens, new List<string>(), parameters);
			}
			catch (SQLiteException ex)
			{
				throw new OleDbException(ex.Message, ex);
			}
		}

		private static OleDbDataReader Done(int recordsAffected)
		{
			return new OleDbDataReader(new string[0], new Type[0], new List<object[]>(), recordsAffected);
		}

		private OleDbDataReader RunStatement(List<AccessToken> tokens, List<string> declared, OleDbParameterCollection parameters)
		{
			tokens = AccessSql.EndStatement(AccessSql.ReadParametersClause(tokens, declared));
			AccessStatement statement = AccessSql.Translate(tokens, declared);
			using (SQLiteCommand command = new SQLiteCommand(statement.Sql, connection))
			{
				for (int slot = 1; slot <= statement.ParameterCount; slot++)
				{
					if (parameters == null || slot > parameters.Count)
					{
						throw new OleDbException("No value given for one or more required parameters.");
					}
					command.Parameters.Add(new SQLiteParameter("@p" + slot.ToString(CultureInfo.InvariantCulture), parameters[slot - 1].GetEngineValue()));
				}
				return Read(command, statement);
			}
		}

		private OleDbDataReader RunSavedQuery(string name, OleDbParameterCollection parameters)
		{
			string sql = FindQuery(name);
			if (sql == null)
			{
				throw new OleDbException("The Microsoft Access database engine cannot find the input table or query '" + name
					+ "'. Make sure it exists and that its name is spelled correctly.");
			}
			return RunStatement(AccessSql.Tokenize(sql), new List<string>(), parameters);
		}

		#endregion

		#region Reading rows

		private OleDbDataReader Read(SQLiteCommand command, AccessStatement statement)
		{
			// Every row is read and converted before the reader is handed back. A large result is
			// therefore held in memory at once, and a data type mismatch surfaces from Execute
			// before any row is read. A real OleDbDataReader instead fetches rows from the
			// provider as Read is called.
			using (SQLiteDataReader reader = command.ExecuteReader())
			{
				int count = reader.FieldCount;
				if (count == 0)
				{
					while (reader.Read())
					{
					}
					reader.Close();
					return Done(reader.RecordsAffected);
				}

				string[] names = new string[count];
				string[] tables = new string[count];
				Type[] types = new Type[count];
				for (int i = 0; i < count; i++)
				{
					names[i] = reader.GetName(i);
					tables[i] = TableOf(reader, i);
					if (statement.BooleanColumns.Contains(names[i]))
					{
						types[i] = typeof(bool);
					}
					else if (statement.NumberColumns.ContainsKey(names[i]))
					{
						types[i] = statement.NumberColumns[names[i]];
					}
					else if (tables[i] != "")
					{
						types[i] = TypeOf(reader.GetDataTypeName(i));
					}
				}

				List<object[]> rows = new List<object[]>();
				while (reader.Read())
				{
					object[] row = new object[count];
					for (int i = 0; i < count; i++)
					{
						row[i] = RawValue(reader, i);
					}
					rows.Add(row);
				}

				for (int i = 0; i < count; i++)
				{
					if (types[i] == null)
					{
						types[i] = TypeOfValues(rows, i);
					}
					foreach (object[] row in rows)
					{
						row[i] = Convert(row[i], types[i], names[i]);
					}
				}
				NameColumns(names, tables);
				return new OleDbDataReader(names, types, rows, -1);
			}
		}

		private static string TableOf(SQLiteDataReader reader, int i)
		{
			try
			{
				return reader.GetTableName(i) ?? "";
			}
			catch (Exception)
			{
				return "";
			}
		}

		private static object RawValue(SQLiteDataReader reader, int i)
		{
			switch (reader.GetFieldAffinity(i))
			{
				case TypeAffinity.Int64: return reader.GetInt64(i);
				case TypeAffinity.Double: return reader.GetDouble(i);
				case TypeAffinity.Text: return reader.GetString(i);
				case TypeAffinity.Blob: return reader.GetValue(i);
				default: return DBNull.Value;
			}
		}

		/// <summary>
		/// The .NET type Access gives a column of this declared type; null where the type says
		/// nothing, so that the values decide.
		/// </summary>
		private static Type TypeOf(string declaredType)
		{
			switch (AccessSql.BaseTypeName(declaredType))
			{
				case "LONG": case "INTEGER": case "INT": case "INTEGER4": case "COUNTER": case "AUTOINCREMENT": case "IDENTITY":
					return typeof(int);
				case "SHORT": case "SMALLINT": case "INTEGER2":
					return typeof(short);
				case "BYTE": case "TINYINT": case "INTEGER1":
					return typeof(byte);
				case "YESNO": case "BIT": case "LOGICAL": case "LOGICAL1": case "BOOLEAN":
					return typeof(bool);
				case "DOUBLE": case "FLOAT": case "FLOAT8": case "NUMBER":
					return typeof(double);
				case "SINGLE": case "REAL": case "FLOAT4": case "IEEESINGLE":
					return typeof(float);
				case "CURRENCY": case "MONEY": case "DECIMAL": case "NUMERIC": case "DEC":
					return typeof(decimal);
				case "DATETIME": case "DATE": case "TIME": case "TIMESTAMP":
					return typeof(DateTime);
				case "GUID": case "UNIQUEIDENTIFIER":
					return typeof(Guid);
				case "BINARY": case "VARBINARY": case "LONGBINARY": case "OLEOBJECT": case "GENERAL": case "IMAGE": case "BLOB":
					return typeof(byte[]);
			}
			return AccessSql.IsTextType(declaredType) ? typeof(string) : null;
		}

		/// <summary>
		/// The type of a computed column, from its values: whole numbers give Int32 (Int64 where one
		/// does not fit), other numbers Double, anything else String.
		/// </summary>
		private static Type TypeOfValues(List<object[]> rows, int i)
		{
			bool whole = false, real = false, text = false, blob = false, wide = false;
			foreach (object[] row in rows)
			{
				object value = row[i];
				if (value is long)
				{
					whole = true;
					wide |= (long)value > int.MaxValue || (long)value < int.MinValue;
				}
				else if (value is double) real = true;
				else if (value is string) text = true;
				else if (value is byte[]) blob = true;
			}
			if (text || (blob && (whole || real))) return typeof(string);
			if (blob) return typeof(byte[]);
			if (real) return typeof(double);
			if (whole) return wide ? typeof(long) : typeof(int);
			return typeof(string);
		}

		private static object Convert(object value, Type type, string column)
		{
			if (value is DBNull || value.GetType() == type)
			{
				return value;
			}
			// An empty text bound to a number or a date (a Null value saved as its text) reads as Null.
			if (value is string && ((string)value).Length == 0 && type != typeof(byte[]))
			{
				return DBNull.Value;
			}
			try
			{
				if (type == typeof(bool))
				{
					if (value is string)
					{
						return bool.Parse((string)value);
					}
					return System.Convert.ToDouble(value, CultureInfo.InvariantCulture) != 0;
				}
				if (type == typeof(DateTime))
				{
					if (value is string)
					{
						return DateTime.Parse((string)value, CultureInfo.InvariantCulture);
					}
					return DateTime.FromOADate(System.Convert.ToDouble(value, CultureInfo.InvariantCulture));
				}
				if (type == typeof(Guid))
				{
					return new Guid(value.ToString());
				}
				if (type == typeof(byte[]))
				{
					return value is string ? Text.Encoding.UTF8.GetBytes((string)value) : value;
				}
				if (type == typeof(string) && value is double)
				{
					return ((double)value).ToString("R", CultureInfo.InvariantCulture);
				}
				return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
			}
			catch (Exception ex)
			{
				throw new OleDbException("Data type mismatch: the value '" + value + "' in column '" + column + "' is no " + type.Name + ".", ex);
			}
		}

		/// <summary>
		/// As Access names them: a column whose name repeats is named table.column, and a computed
		/// column without a name of its own Expr1000, Expr1001 ...
		/// </summary>
		private static void NameColumns(string[] names, string[] tables)
		{
			int expression = 1000;
			for (int i = 0; i < names.Length; i++)
			{
				if (tables[i] == "" && !IsPlainName(names[i]))
				{
					names[i] = "Expr" + (expression++).ToString(CultureInfo.InvariantCulture);
				}
			}
			for (int i = 0; i < names.Length; i++)
			{
				for (int j = i + 1; j < names.Length; j++)
				{
					if (string.Equals(names[i], names[j], StringComparison.OrdinalIgnoreCase))
					{
						string name = names[i];
						for (int k = i; k < names.Length; k++)
						{
							if (string.Equals(names[k], name, StringComparison.OrdinalIgnoreCase))
							{
								names[k] = (tables[k] != "" ? tables[k] : "Expr" + k.ToString(CultureInfo.InvariantCulture)) + "." + names[k];
							}
						}
						break;
					}
				}
			}
		}

		private static bool IsPlainName(string name)
		{
			foreach (char c in name)
			{
				if (!char.IsLetterOrDigit(c) && c != '_' && c != ' ' && c != '#' && c != '-')
				{
					return false;
				}
			}
			return name.Length > 0;
		}

		#endregion

		#region Saved queries

		private string FindQuery(string name)
		{
			if (!TableExists(QUERY_TABLE))
			{
				return null;
			}
			using (SQLiteCommand command = new SQLiteCommand("SELECT [SQL] FROM [" + QUERY_TABLE + "] WHERE [Type] = @type AND [Name] = @name", connection))
			{
				command.Parameters.Add(new SQLiteParameter("@type", QUERY_TYPE));
				command.Parameters.Add(new SQLiteParameter("@name", name));
				object sql = command.ExecuteScalar();
				return sql == null || sql is DBNull ? null : sql.ToString();
			}
		}

		/// <summary>
		/// CREATE PROCEDURE name [(parameter type, ...)] AS statement: stores the query in
		/// MSysObjects. The statement is read first, so a query that cannot run is not stored.
		/// </summary>
		private int CreateQuery(List<AccessToken> tokens)
		{
			List<int> at = SignificantIndexes(tokens);
			if (at.Count < 4)
			{
				throw new OleDbException("Syntax error in CREATE PROCEDURE statement.");
			}
			string name = tokens[at[2]].Name;
			int next = 3;
			string declarations = "";
			if (tokens[at[next]].IsSymbol("("))
			{
				int close = next;
				int depth = 0;
				for (; close < at.Count; close++)
				{
					if (tokens[at[close]].IsSymbol("(")) depth++;
					if (tokens[at[close]].IsSymbol(")") && --depth == 0) break;
				}
				if (close >= at.Count)
				{
					throw new OleDbException("Syntax error in CREATE PROCEDURE statement.");
				}
				declarations = AccessSql.Join(tokens, at[next] + 1, at[close]);
				next = close + 1;
			}
			if (next >= at.Count || !tokens[at[next]].IsWord("AS"))
			{
				throw new OleDbException("Syntax error in CREATE PROCEDURE statement.");
			}
			string body = AccessSql.Join(tokens, at[next] + 1, tokens.Count);
			string sql = declarations == "" ? body : "PARAMETERS " + declarations + ";\r\n" + body;

			List<string> declared = new List<string>();
			AccessSql.Translate(AccessSql.EndStatement(AccessSql.ReadParametersClause(AccessSql.Tokenize(sql), declared)), declared);

			if (FindQuery(name) != null || TableExists(name))
			{
				throw new OleDbException("Object '" + name + "' already exists.");
			}
			EnsureQueryTable();
			string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
			using (SQLiteCommand command = new SQLiteCommand("INSERT INTO [" + QUERY_TABLE + "] ([ParentId], [Name], [Type], [Flags], [DateCreate], [DateUpdate], [SQL]) VALUES (0, @name, @type, 0, @now, @now, @sql)", connection))
			{
				command.Parameters.Add(new SQLiteParameter("@name", name));
				command.Parameters.Add(new SQLiteParameter("@type", QUERY_TYPE));
				command.Parameters.Add(new SQLiteParameter("@now", now));
				command.Parameters.Add(new SQLiteParameter("@sql", sql));
				command.ExecuteNonQuery();
			}
			return 0;
		}

		/// <summary>
		/// MSysObjects, with the columns of a linked table's row ([Database], [ForeignName]; added to a file made before).
		/// </summary>
		private void EnsureQueryTable()
		{
			if (!TableExists(QUERY_TABLE))
			{
				Run("CREATE TABLE [" + QUERY_TABLE + "] ([Id] INTEGER PRIMARY KEY AUTOINCREMENT, [ParentId] LONG, [Name] TEXT(255) COLLATE NOCASE NOT NULL UNIQUE, "
					+ "[Type] SHORT NOT NULL, [Flags] LONG, [DateCreate] DATETIME, [DateUpdate] DATETIME, [SQL] LONGTEXT, [Database] LONGTEXT, [ForeignName] TEXT(255))");
			}
			else if (!HasColumn(QUERY_TABLE, "Database"))
			{
				Run("ALTER TABLE [" + QUERY_TABLE + "] ADD COLUMN [Database] LONGTEXT");
				Run("ALTER TABLE [" + QUERY_TABLE + "] ADD COLUMN [ForeignName] TEXT(255)");
			}
		}

		private bool HasColumn(string table, string column)
		{
			using (SQLiteCommand command = new SQLiteCommand("SELECT COUNT(*) FROM pragma_table_info(@table) WHERE name = @column COLLATE NOCASE", connection))
			{
				command.Parameters.Add(new SQLiteParameter("@table", table));
				command.Parameters.Add(new SQLiteParameter("@column", column));
				return System.Convert.ToInt64(command.ExecuteScalar()) > 0;
			}
		}

		/// <summary>
		/// DROP TABLE/PROCEDURE/VIEW name: a saved query of that name is removed; otherwise DROP
		/// TABLE drops the table.
		/// </summary>
		private int DropObject(List<AccessToken> words)
		{
			if (words.Count != 3)
			{
				throw new OleDbException("Syntax error in DROP TABLE or DROP INDEX.");
			}
			string name = words[2].Name;
			if (FindQuery(name) != null)
			{
				using (SQLiteCommand command = new SQLiteCommand("DELETE FROM [" + QUERY_TABLE + "] WHERE [Type] = @type AND [Name] = @name", connection))
				{
					command.Parameters.Add(new SQLiteParameter("@type", QUERY_TYPE));
					command.Parameters.Add(new SQLiteParameter("@name", name));
					command.ExecuteNonQuery();
				}
				return 0;
			}
			// A linked table is a temporary view here, and TableExists looks only at tables in
			// sqlite_master. DROP TABLE with a linked table's name therefore ends in "does not
			// exist", where Access removes the link.
			if (!words[1].IsWord("TABLE") || !TableExists(name))
			{
				throw new OleDbException("Table '" + name + "' does not exist.");
			}
			Run("DROP TABLE " + AccessSql.Quote(name));
			return 0;
		}

		#endregion

		#region Tables

		private int CreateTable(List<AccessToken> tokens)
		{
			List<int> at = SignificantIndexes(tokens);
			if (at.Count < 4 || !tokens[at[3]].IsSymbol("("))
			{
				throw new OleDbException("Syntax error in CREATE TABLE statement.");
			}
			string table = tokens[at[2]].Name;
			int close = FindClose(tokens, at[3]);
			List<string> definitions = new List<string>();
			List<string> yesNo = new List<string>();
			foreach (List<AccessToken> item in AccessSql.SplitList(tokens, at[3], close))
			{
				AccessColumn column = AccessSql.ReadColumn(item);
				definitions.Add(column.Definition);
				if (column.IsYesNo)
				{
					yesNo.Add(column.Name);
				}
			}
			if (TableExists(table))
			{
				throw new OleDbException("Table '" + table + "' already exists.");
			}
			using (SQLiteTransaction transaction = connection.BeginTransaction())
			{
				Run("CREATE TABLE " + AccessSql.Quote(table) + " (" + string.Join(", ", definitions.ToArray()) + ")");
				foreach (string column in yesNo)
				{
					AddYesNoTriggers(table, column);
				}
				transaction.Commit();
			}
			return 0;
		}

		/// <summary>
		/// ALTER TABLE name ADD [COLUMN] definition | ALTER [COLUMN] definition | DROP [COLUMN] name.
		/// SQLite cannot change a column's type, so ALTER COLUMN makes the table anew with the data.
		/// </summary>
		private int AlterTable(List<AccessToken> tokens)
		{
			List<int> at = SignificantIndexes(tokens);
			if (at.Count < 5)
			{
				throw new OleDbException("Syntax error in ALTER TABLE statement.");
			}
			string table = tokens[at[2]].Name;
			AccessToken action = tokens[at[3]];
			int first = tokens[at[4]].IsWord("COLUMN") ? 5 : 4;
			if (first >= at.Count)
			{
				throw new OleDbException("Syntax error in ALTER TABLE statement.");
			}
			if (!TableExists(table))
			{
				throw new OleDbException("Table '" + table + "' does not exist.");
			}
			List<AccessToken> definition = tokens.GetRange(at[first], tokens.Count - at[first]);
			using (SQLiteTransaction transaction = connection.BeginTransaction())
			{
				if (action.IsWord("ADD"))
				{
					AccessColumn column = AccessSql.ReadColumn(definition);
					Run("ALTER TABLE " + AccessSql.Quote(table) + " ADD COLUMN " + column.Definition);
					if (column.IsYesNo)
					{
						AddYesNoTriggers(table, column.Name);
					}
				}
				else if (action.IsWord("DROP"))
				{
					string column = tokens[at[first]].Name;
					DropYesNoTriggers(table, column);
					Run("ALTER TABLE " + AccessSql.Quote(table) + " DROP COLUMN " + AccessSql.Quote(column));
				}
				else if (action.IsWord("ALTER"))
				{
					RebuildTable(table, AccessSql.ReadColumn(definition));
				}
				else
				{
					throw new OleDbException("Syntax error in ALTER TABLE statement.");
				}
				transaction.Commit();
			}
			return 0;
		}

		private void RebuildTable(string table, AccessColumn changed)
		{
			List<string> definitions = new List<string>();
			List<string> columns = new List<string>();
			List<string> keys = new List<string>();
			List<string> yesNo = new List<string>();
			bool found = false;
			using (SQLiteCommand command = new SQLiteCommand("PRAGMA table_info(" + AccessSql.Quote(table) + ")", connection))
			using (SQLiteDataReader reader = command.ExecuteReader())
			{
				SortedDictionary<long, string> keyOrder = new SortedDictionary<long, string>();
				while (reader.Read())
				{
					string name = reader["name"].ToString();
					string type = reader["type"].ToString();
					columns.Add(AccessSql.Quote(name));
					if (System.Convert.ToInt64(reader["pk"]) > 0)
					{
						keyOrder[System.Convert.ToInt64(reader["pk"])] = AccessSql.Quote(name);
					}
					if (string.Equals(name, changed.Name, StringComparison.OrdinalIgnoreCase))
					{
						found = true;
						definitions.Add(changed.Definition.Replace(" PRIMARY KEY AUTOINCREMENT", "").Replace(" PRIMARY KEY", ""));
						if (changed.IsYesNo) yesNo.Add(name);
						continue;
					}
					string definition = AccessSql.Quote(name) + " " + type;
					if (AccessSql.IsTextType(type)) definition += " COLLATE NOCASE";
					if (System.Convert.ToInt64(reader["notnull"]) != 0) definition += " NOT NULL";
					if (!(reader["dflt_value"] is DBNull)) definition += " DEFAULT " + reader["dflt_value"];
					if (AccessSql.IsYesNoType(type)) yesNo.Add(name);
					definitions.Add(definition);
				}
				keys.AddRange(keyOrder.Values);
			}
			if (!found)
			{
				throw new OleDbException("Field '" + changed.Name + "' does not exist in table '" + table + "'.");
			}
			if (keys.Count > 0)
			{
				definitions.Add("PRIMARY KEY (" + string.Join(", ", keys.ToArray()) + ")");
			}

			List<string> indexes = new List<string>();
			using (SQLiteCommand command = new SQLiteCommand("SELECT sql FROM sqlite_master WHERE type = 'index' AND tbl_name = @table AND sql IS NOT NULL", connection))
			{
				command.Parameters.Add(new SQLiteParameter("@table", table));
				using (SQLiteDataReader reader = command.ExecuteReader())
				{
					while (reader.Read()) indexes.Add(reader.GetString(0));
				}
			}

			string copy = AccessSql.Quote(table + "_MSysAlter");
			string list = string.Join(", ", columns.ToArray());
			Run("CREATE TABLE " + copy + " (" + string.Join(", ", definitions.ToArray()) + ")");
			Run("INSERT INTO " + copy + " (" + list + ") SELECT " + list + " FROM " + AccessSql.Quote(table));
			Run("DROP TABLE " + AccessSql.Quote(table));
			Run("ALTER TABLE " + copy + " RENAME TO " + AccessSql.Quote(table));
			foreach (string index in indexes)
			{
				Run(index);
			}
			foreach (string column in yesNo)
			{
				AddYesNoTriggers(table, column);
				Run("UPDATE " + AccessSql.Quote(table) + " SET " + AccessSql.Quote(column) + " = " + AccessSql.Quote(column));
			}
		}

		/// <summary>
		/// CREATE [UNIQUE] INDEX name ON table (columns) [WITH PRIMARY | DISALLOW NULL | IGNORE NULL]:
		/// the WITH options are Access's own; an index WITH PRIMARY is made unique.
		/// </summary>
		private int CreateIndex(List<AccessToken> tokens)
		{
			// Access's WITH options are cut off before the statement reaches SQLite. WITH PRIMARY
			// only makes the index unique and does not make it the table's primary key as in
			// Access. DISALLOW NULL and IGNORE NULL have no effect, so Null values are still
			// stored and indexed.
			int with = tokens.FindIndex(t => t.IsWord("WITH"));
			string sql = AccessSql.Join(tokens, 0, with < 0 ? tokens.Count : with);
			if (with >= 0 && tokens.FindIndex(with, t => t.IsWord("PRIMARY")) >= 0 && !AccessSql.Significant(tokens)[1].IsWord("UNIQUE"))
			{
				sql = "CREATE UNIQUE" + sql.Substring("CREATE".Length);
			}
			// SQLite keeps index names in one namespace for the whole database, so a name already
			// used by an index on another table fails here. Access keeps each table's index names
			// apart.
			Run(sql);
			return 0;
		}

		private void AddYesNoTriggers(string table, string column)
		{
			string t = AccessSql.Quote(table);
			string c = AccessSql.Quote(column);
			string when = " FOR EACH ROW WHEN NEW." + c + " IS NULL OR NEW." + c + " NOT IN (0, -1) BEGIN UPDATE " + t + " SET " + c
				+ " = CASE WHEN NEW." + c + " IS NULL OR NEW." + c + " = 0 OR lower(NEW." + c + ") IN ('false', 'no', 'off') THEN 0 ELSE -1 END"
				+ " WHERE rowid = NEW.rowid; END";
			Run("CREATE TRIGGER " + AccessSql.Quote(TriggerName(table, column, "Insert")) + " AFTER INSERT ON " + t + when);
			Run("CREATE TRIGGER " + AccessSql.Quote(TriggerName(table, column, "Update")) + " AFTER UPDATE OF " + c + " ON " + t + when);
		}

		private void DropYesNoTriggers(string table, string column)
		{
			Run("DROP TRIGGER IF EXISTS " + AccessSql.Quote(TriggerName(table, column, "Insert")));
			Run("DROP TRIGGER IF EXISTS " + AccessSql.Quote(TriggerName(table, column, "Update")));
		}

		private static string TriggerName(string table, string column, string change)
		{
			return "MSysYesNo_" + table + "_" + column + "_" + change;
		}

		#endregion

		#region Helpers

		private bool TableExists(string name)
		{
			using (SQLiteCommand command = new SQLiteCommand("SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name = @name COLLATE NOCASE", connection))
			{
				command.Parameters.Add(new SQLiteParameter("@name", name));
				return System.Convert.ToInt64(command.ExecuteScalar()) > 0;
			}
		}

		private void Run(string sql)
		{
			using (SQLiteCommand command = new SQLiteCommand(sql, connection))
			{
				command.ExecuteNonQuery();
			}
		}

		private static List<int> SignificantIndexes(List<AccessToken> tokens)
		{
			List<int> indexes = new List<int>();
			for (int i = 0; i < tokens.Count; i++)
			{
				if (tokens[i].Kind != AccessTokenKind.Space) indexes.Add(i);
			}
			return indexes;
		}

		private static int FindClose(List<AccessToken> tokens, int open)
		{
			int depth = 0;
			for (int i = open; i < tokens.Count; i++)
			{
				if (tokens[i].IsSymbol("(")) depth++;
				if (tokens[i].IsSymbol(")") && --depth == 0) return i;
			}
			throw new OleDbException("Syntax error in CREATE TABLE statement.");
		}

		private static string UnBracket(string name)
		{
			return name.StartsWith("[") && name.EndsWith("]") ? name.Substring(1, name.Length - 2) : name;
		}

		#endregion
	}
}
