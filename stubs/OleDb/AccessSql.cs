// Part of the stand-in for the Access database engine (see stubs/OleDb/OleDbConnection.cs): reads the engine's own
// SQL (Jet/ACE dialect) and writes it out as SQLite runs it, changing only what SQLite lacks or reads otherwise:
//   TOP n                       -> LIMIT n at the end of that SELECT
//   ISNULL(x) (one argument)    -> (CASE WHEN (x) IS NULL THEN -1 ELSE 0 END)
//   true / false                -> -1 / 0, as Access stores Yes/No values ("false AS X" gives a Yes/No column X)
//   a number given as a column ("0 AS X") or CDbl(...) AS X types the column as Access does (Long, or Double),
//     rows or none
//   a / b                       -> a * 1.0 / b (Access always divides as floating point)
//   a & b                       -> a || b (Access joins text with &)
//   "text"                      -> 'text'
//   DISTINCTROW                 -> DISTINCT
//   ?, @name, [@name] and the names a PARAMETERS clause declares -> numbered parameters, bound by position:
//     each ? is a parameter of its own, a name used twice is one parameter, declared names come first in the
//     order declared, the others in the order they first appear.
// IIF and [bracketed] names are SQLite's own; CDbl and First are functions the engine adds (AccessFunctions.cs).
// Table definitions (CREATE TABLE, ALTER TABLE ... ADD/ALTER COLUMN) get their Access types read here:
// text types compare without regard to case as in Access, MEMO becomes LONGTEXT, COUNTER an INTEGER key that
// numbers itself, and WITH COMPRESSION is dropped; Yes/No columns are listed for the engine, which keeps them -1/0.
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace System.Data.OleDb
{
	internal enum AccessTokenKind
	{
		Space,
		Word,
		Bracketed,
		String,
		QuotedString,
		Number,
		Parameter,
		Symbol
	}

	internal sealed class AccessToken
	{
		public AccessTokenKind Kind;
		public string Text;

		public AccessToken(AccessTokenKind kind, string text)
		{
			Kind = kind;
			Text = text;
		}

		/// <summary>
		/// The name a word or a [bracketed] name stands for.
		/// </summary>
		public string Name
		{
			get
			{
				if (Kind == AccessTokenKind.Bracketed)
				{
					return Text.Substring(1, Text.Length - 2);
				}
				return Text;
			}
		}

		public bool IsWord(string word)
		{
			return Kind == AccessTokenKind.Word && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);
		}

		public bool IsSymbol(string symbol)
		{
			return Kind == AccessTokenKind.Symbol && Text == symbol;
		}

		public bool IsName
		{
			get { return Kind == AccessTokenKind.Word || Kind == AccessTokenKind.Bracketed; }
		}
	}

	/// <summary>
	/// A statement as SQLite runs it, with the number of positional parameters it takes.
	/// </summary>
	internal sealed class AccessStatement
	{
		public string Sql;
		public int ParameterCount;
		public HashSet<string> BooleanColumns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		public Dictionary<string, Type> NumberColumns = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
	}

	/// <summary>
	/// A column of a table definition, with its type read from the Access type name.
	/// </summary>
	internal sealed class AccessColumn
	{
		public string Name;
		public string Definition;
		public bool IsYesNo;
	}

	internal static class AccessSql
	{
		private static readonly string[] TextTypes = { "TEXT", "CHAR", "VARCHAR", "CHARACTER", "NCHAR", "NVARCHAR", "STRING", "ALPHANUMERIC", "NATIONAL" };
		private static readonly string[] MemoTypes = { "MEMO", "LONGTEXT", "LONGCHAR", "NOTE", "NTEXT" };
		private static readonly string[] CounterTypes = { "COUNTER", "AUTOINCREMENT", "IDENTITY" };
		private static readonly string[] YesNoTypes = { "YESNO", "BIT", "LOGICAL", "LOGICAL1", "BOOLEAN" };

		#region Tokens

		public static List<AccessToken> Tokenize(string sql)
		{
			List<AccessToken> tokens = new List<AccessToken>();
			int i = 0;
			while (i < sql.Length)
			{
				char c = sql[i];
				int start = i;
				if (char.IsWhiteSpace(c))
				{
					while (i < sql.Length && char.IsWhiteSpace(sql[i])) i++;
					tokens.Add(new AccessToken(AccessTokenKind.Space, sql.Substring(start, i - start)));
				}
				else if (c == '\'' || c == '"')
				{
					i = EndOfQuoted(sql, i, c);
					tokens.Add(new AccessToken(c == '\'' ? AccessTokenKind.String : AccessTokenKind.QuotedString, sql.Substring(start, i - start)));
				}
				else if (c == '[')
				{
					int close = sql.IndexOf(']', i);
					if (close < 0)
					{
						throw new OleDbException("Syntax error in query expression '" + sql.Substring(i) + "'.");
					}
					i = close + 1;
					tokens.Add(new AccessToken(AccessTokenKind.Bracketed, sql.Substring(start, i - start)));
				}
				else if (char.IsDigit(c) || (c == '.' && i + 1 < sql.Length && char.IsDigit(sql[i + 1])))
				{
					while (i < sql.Length && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
					if (i < sql.Length && (sql[i] == 'e' || sql[i] == 'E') && i + 1 < sql.Length
						&& (char.IsDigit(sql[i + 1]) || ((sql[i + 1] == '-' || sql[i + 1] == '+') && i + 2 < sql.Length && char.IsDigit(sql[i + 2]))))
					{
						i += 2;
						while (i < sql.Length && char.IsDigit(sql[i])) i++;
					}
					tokens.Add(new AccessToken(AccessTokenKind.Number, sql.Substring(start, i - start)));
				}
				else if (char.IsLetter(c) || c == '_')
				{
					while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_')) i++;
					tokens.Add(new AccessToken(AccessTokenKind.Word, sql.Substring(start, i - start)));
				}
				else if (c == '?')
				{
					i++;
					tokens.Add(new AccessToken(AccessTokenKind.Parameter, "?"));
				}
				else if (c == '@' && i + 1 < sql.Length && (char.IsLetterOrDigit(sql[i + 1]) || sql[i + 1] == '_'))
				{
					i++;
					while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_')) i++;
					tokens.Add(new AccessToken(AccessTokenKind.Parameter, sql.Substring(start, i - start)));
				}
				else
				{
					string two = i + 1 < sql.Length ? sql.Substring(i, 2) : "";
					if (two == "<>" || two == "<=" || two == ">=" || two == "!=" || two == "||")
					{
						i += 2;
					}
					else
					{
						i++;
					}
					tokens.Add(new AccessToken(AccessTokenKind.Symbol, sql.Substring(start, i - start)));
				}
			}
			return tokens;
		}

		private static int EndOfQuoted(string sql, int i, char quote)
		{
			i++;
			while (i < sql.Length)
			{
				if (sql[i] == quote)
				{
					if (i + 1 < sql.Length && sql[i + 1] == quote)
					{
						i += 2;
						continue;
					}
					return i + 1;
				}
				i++;
			}
			throw new OleDbException("Syntax error in string in query expression '" + sql + "'.");
		}

		/// <summary>
		/// The tokens that are not white space.
		/// </summary>
		public static List<AccessToken> Significant(List<AccessToken> tokens)
		{
			return tokens.FindAll(t => t.Kind != AccessTokenKind.Space);
		}

		/// <summary>
		/// Removes the ";" that may end a statement. Access takes one statement at a time, so
		/// anything after the ";" is refused.
		/// </summary>
		public static List<AccessToken> EndStatement(List<AccessToken> tokens)
		{
			int end = tokens.FindIndex(t => t.IsSymbol(";"));
			if (end < 0)
			{
				return tokens;
			}
			for (int i = end + 1; i < tokens.Count; i++)
			{
				if (tokens[i].Kind != AccessTokenKind.Space)
				{
					throw new OleDbException("Characters found after end of SQL statement.");
				}
			}
			return tokens.GetRange(0, end);
		}

		public static string Join(List<AccessToken> tokens, int start, int end)
		{
			StringBuilder text = new StringBuilder();
			for (int i = start; i < end; i++)
			{
				text.Append(tokens[i].Text);
			}
			return text.ToString().Trim();
		}

		/// <summary>
		/// For each "(" the index of its ")" (and the other way round); -1 where there is none.
		/// </summary>
		private static int[] MatchParentheses(List<AccessToken> tokens)
		{
			int[] match = new int[tokens.Count];
			Stack<int> open = new Stack<int>();
			for (int i = 0; i < tokens.Count; i++)
			{
				match[i] = -1;
				if (tokens[i].IsSymbol("("))
				{
					open.Push(i);
				}
				else if (tokens[i].IsSymbol(")") && open.Count > 0)
				{
					int start = open.Pop();
					match[start] = i;
					match[i] = start;
				}
			}
			if (open.Count > 0)
			{
				throw new OleDbException("Syntax error (missing operator) in query expression.");
			}
			return match;
		}

		#endregion

		#region Queries

		/// <summary>
		/// Splits "PARAMETERS a Long, [b] Text (255); SELECT ..." into the declared names and the
		/// statement. A statement without the clause gives no names.
		/// </summary>
		public static List<AccessToken> ReadParametersClause(List<AccessToken> tokens, List<string> declared)
		{
			int first = tokens.FindIndex(t => t.Kind != AccessTokenKind.Space);
			if (first < 0 || !tokens[first].IsWord("PARAMETERS"))
			{
				return tokens;
			}
			int end = tokens.FindIndex(first, t => t.IsSymbol(";"));
			if (end < 0)
			{
				throw new OleDbException("Syntax error in PARAMETER clause.");
			}
			ReadDeclarations(tokens.GetRange(first + 1, end - first - 1), declared);
			return tokens.GetRange(end + 1, tokens.Count - end - 1);
		}

		/// <summary>
		/// Reads "name type, name type ..." and adds the names in their order.
		/// </summary>
		public static void ReadDeclarations(List<AccessToken> tokens, List<string> declared)
		{
			int depth = 0;
			bool expectName = true;
			foreach (AccessToken token in tokens)
			{
				if (token.Kind == AccessTokenKind.Space) continue;
				if (token.IsSymbol("(")) depth++;
				else if (token.IsSymbol(")")) depth--;
				else if (token.IsSymbol(",") && depth == 0) expectName = true;
				else if (expectName)
				{
					declared.Add(ParameterName(token));
					expectName = false;
				}
			}
		}

		private static string ParameterName(AccessToken token)
		{
			return token.Kind == AccessTokenKind.Bracketed ? token.Name : token.Text;
		}

		/// <summary>
		/// Writes a query or an action query out as SQLite runs it (see the top of this file).
		/// </summary>
		public static AccessStatement Translate(List<AccessToken> tokens, List<string> declared)
		{
			AccessStatement statement = new AccessStatement();
			int[] match = MatchParentheses(tokens);
			Dictionary<int, string> before = new Dictionary<int, string>();
			Dictionary<int, string> replace = new Dictionary<int, string>();
			string limitAtEnd = null;

			Dictionary<string, int> slots = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
			foreach (string name in declared)
			{
				if (!slots.ContainsKey(name))
				{
					slots[name] = slots.Count + 1;
				}
			}
			int positional = slots.Count;
			List<int> order = new List<int>();

			for (int i = 0; i < tokens.Count; i++)
			{
				AccessToken token = tokens[i];
				switch (token.Kind)
				{
					case AccessTokenKind.QuotedString:
						replace[i] = "'" + token.Text.Substring(1, token.Text.Length - 2).Replace("\"\"", "\"").Replace("'", "''") + "'";
						break;

					case AccessTokenKind.Parameter:
						if (token.Text == "?")
						{
							replace[i] = "@p" + (++positional).ToString(CultureInfo.InvariantCulture);
						}
						else
						{
							replace[i] = "@p" + Slot(slots, ref positional, token.Text);
						}
						break;

					case AccessTokenKind.Bracketed:
						if (token.Name.StartsWith("@") || (declared.Count > 0 && slots.ContainsKey(token.Name) && !IsQualified(tokens, i)))
						{
							replace[i] = "@p" + Slot(slots, ref positional, token.Name);
						}
						break;

					case AccessTokenKind.Number:
						int numberAs = NextSignificant(tokens, i);
						int numberBefore = PreviousSignificant(tokens, i);
						if (numberAs >= 0 && tokens[numberAs].IsWord("AS") && numberBefore >= 0
							&& (tokens[numberBefore].IsSymbol(",") || tokens[numberBefore].IsWord("SELECT")))
						{
							int alias = NextSignificant(tokens, numberAs);
							if (alias >= 0 && tokens[alias].IsName)
							{
								statement.NumberColumns[tokens[alias].Name] = token.Text.Contains(".") ? typeof(double) : typeof(int);
							}
						}
						break;

					case AccessTokenKind.Symbol:
						if (token.Text == "/")
						{
							replace[i] = "* 1.0 /";
						}
						else if (token.Text == "&")
						{
							replace[i] = "||";
						}
						break;

					case AccessTokenKind.Word:
						if (declared.Count > 0 && slots.ContainsKey(token.Text) && !IsQualified(tokens, i) && !IsFunction(tokens, i))
						{
							replace[i] = "@p" + Slot(slots, ref positional, token.Text);
						}
						else if (token.IsWord("true") || token.IsWord("false"))
						{
							replace[i] = token.IsWord("true") ? "-1" : "0";
							int asWord = NextSignificant(tokens, i);
							if (asWord >= 0 && tokens[asWord].IsWord("AS"))
							{
								int alias = NextSignificant(tokens, asWord);
								if (alias >= 0 && tokens[alias].IsName)
								{
									statement.BooleanColumns.Add(tokens[alias].Name);
								}
							}
						}
						else if (token.IsWord("DISTINCTROW"))
						{
							replace[i] = "DISTINCT";
						}
						else if (token.IsWord("CDBL"))
						{
							int open = NextSignificant(tokens, i);
							if (open >= 0 && tokens[open].IsSymbol("(") && match[open] > 0)
							{
								int convertedAs = NextSignificant(tokens, match[open]);
								if (convertedAs >= 0 && tokens[convertedAs].IsWord("AS"))
								{
									int alias = NextSignificant(tokens, convertedAs);
									if (alias >= 0 && tokens[alias].IsName)
									{
										statement.NumberColumns[tokens[alias].Name] = typeof(double);
									}
								}
							}
						}
						else if (token.IsWord("ISNULL"))
						{
							int open = NextSignificant(tokens, i);
							if (open >= 0 && tokens[open].IsSymbol("(") && match[open] > 0)
							{
								replace[i] = "(CASE WHEN";
								before[match[open] + 1] = " IS NULL THEN -1 ELSE 0 END)" + (before.ContainsKey(match[open] + 1) ? before[match[open] + 1] : "");
							}
						}
						else if (token.IsWord("SELECT"))
						{
							int top = NextSignificant(tokens, i);
							while (top >= 0 && (tokens[top].IsWord("DISTINCT") || tokens[top].IsWord("DISTINCTROW") || tokens[top].IsWord("ALL")))
							{
								top = NextSignificant(tokens, top);
							}
							if (top >= 0 && tokens[top].IsWord("TOP"))
							{
								int count = NextSignificant(tokens, top);
								if (count < 0 || tokens[count].Kind != AccessTokenKind.Number)
								{
									throw new OleDbException("The SELECT statement includes a reserved word or an argument name that is misspelled or missing, or the punctuation is incorrect.");
								}
								string limit = " LIMIT " + tokens[count].Text;
								replace[top] = "";
								replace[count] = "";
								int enclosing = EnclosingParenthesis(tokens, match, i);
								if (enclosing < 0)
								{
									limitAtEnd = limit;
								}
								else
								{
									int close = match[enclosing];
									before[close] = limit + (before.ContainsKey(close) ? before[close] : "");
								}
							}
						}
						break;
				}
			}

			StringBuilder sql = new StringBuilder();
			for (int i = 0; i < tokens.Count; i++)
			{
				string text;
				if (before.TryGetValue(i, out text))
				{
					sql.Append(text);
				}
				sql.Append(replace.TryGetValue(i, out text) ? text : tokens[i].Text);
			}
			string end;
			if (before.TryGetValue(tokens.Count, out end))
			{
				sql.Append(end);
			}
			if (limitAtEnd != null)
			{
				sql.Append(limitAtEnd);
			}
			statement.Sql = sql.ToString().Trim();
			statement.ParameterCount = positional;
			return statement;
		}

		private static int Slot(Dictionary<string, int> slots, ref int positional, string name)
		{
			int slot;
			if (!slots.TryGetValue(name, out slot))
			{
				slot = ++positional;
				slots[name] = slot;
			}
			return slot;
		}

		private static bool IsQualified(List<AccessToken> tokens, int i)
		{
			int previous = PreviousSignificant(tokens, i);
			return previous >= 0 && tokens[previous].IsSymbol(".");
		}

		private static bool IsFunction(List<AccessToken> tokens, int i)
		{
			int next = NextSignificant(tokens, i);
			return next >= 0 && tokens[next].IsSymbol("(");
		}

		private static int EnclosingParenthesis(List<AccessToken> tokens, int[] match, int i)
		{
			int depth = 0;
			for (int j = i - 1; j >= 0; j--)
			{
				if (tokens[j].IsSymbol(")")) depth++;
				else if (tokens[j].IsSymbol("("))
				{
					if (depth == 0) return j;
					depth--;
				}
			}
			return -1;
		}

		public static int NextSignificant(List<AccessToken> tokens, int i)
		{
			for (int j = i + 1; j < tokens.Count; j++)
			{
				if (tokens[j].Kind != AccessTokenKind.Space) return j;
			}
			return -1;
		}

		private static int PreviousSignificant(List<AccessToken> tokens, int i)
		{
			for (int j = i - 1; j >= 0; j--)
			{
				if (tokens[j].Kind != AccessTokenKind.Space) return j;
			}
			return -1;
		}

		#endregion

		#region Table definitions

		/// <summary>
		/// Reads one column definition, "NAME TYPE [(size)] [constraints]", into SQLite's form.
		/// A table constraint (CONSTRAINT, PRIMARY KEY ...) is kept as it is, with no name.
		/// </summary>
		public static AccessColumn ReadColumn(List<AccessToken> definition)
		{
			List<AccessToken> parts = Significant(definition);
			AccessColumn column = new AccessColumn();
			if (parts.Count == 0)
			{
				throw new OleDbException("Syntax error in field definition.");
			}
			if (parts[0].IsWord("CONSTRAINT") || parts[0].IsWord("PRIMARY") || parts[0].IsWord("UNIQUE") || parts[0].IsWord("FOREIGN"))
			{
				column.Definition = Join(definition, 0, definition.Count);
				return column;
			}
			column.Name = parts[0].Name;
			if (parts.Count < 2)
			{
				throw new OleDbException("Syntax error in field definition.");
			}

			string typeName = parts[1].Text.ToUpperInvariant();
			int next = 2;
			string size = "";
			if (next < parts.Count && parts[next].IsSymbol("("))
			{
				int close = parts.FindIndex(next, t => t.IsSymbol(")"));
				if (close < 0)
				{
					throw new OleDbException("Syntax error in field definition.");
				}
				StringBuilder sizeText = new StringBuilder();
				for (int i = next; i <= close; i++) sizeText.Append(parts[i].Text);
				size = sizeText.ToString();
				next = close + 1;
			}

			List<string> constraints = new List<string>();
			bool primaryKey = false;
			bool hasDefault = false;
			for (int i = next; i < parts.Count; i++)
			{
				if (parts[i].IsWord("WITH") && i + 1 < parts.Count && (parts[i + 1].IsWord("COMPRESSION") || parts[i + 1].IsWord("COMP")))
				{
					i++;
					continue;
				}
				if (parts[i].IsWord("PRIMARY") && i + 1 < parts.Count && parts[i + 1].IsWord("KEY"))
				{
					primaryKey = true;
				}
				if (parts[i].IsWord("DEFAULT"))
				{
					hasDefault = true;
				}
				constraints.Add(parts[i].Text);
			}
			string rest = string.Join(" ", constraints.ToArray());

			string type;
			if (Array.IndexOf(TextTypes, typeName) >= 0)
			{
				type = "TEXT" + size + " COLLATE NOCASE";
			}
			else if (Array.IndexOf(MemoTypes, typeName) >= 0)
			{
				type = "LONGTEXT COLLATE NOCASE";
			}
			else if (Array.IndexOf(CounterTypes, typeName) >= 0)
			{
				if (primaryKey)
				{
					type = "INTEGER PRIMARY KEY AUTOINCREMENT";
					rest = RemovePrimaryKey(rest);
				}
				else
				{
					type = "INTEGER";
				}
			}
			else if (Array.IndexOf(YesNoTypes, typeName) >= 0)
			{
				type = "YESNO";
				column.IsYesNo = true;
				if (!hasDefault)
				{
					rest = ("DEFAULT 0 " + rest).Trim();
				}
			}
			else
			{
				type = parts[1].Text + size;
			}
			column.Definition = (Quote(column.Name) + " " + type + " " + rest).Trim();
			return column;
		}

		private static string RemovePrimaryKey(string constraints)
		{
			int at = constraints.IndexOf("PRIMARY", StringComparison.OrdinalIgnoreCase);
			int key = constraints.IndexOf("KEY", at, StringComparison.OrdinalIgnoreCase);
			return (constraints.Substring(0, at) + constraints.Substring(key + 3)).Trim();
		}

		/// <summary>
		/// Splits the column list of CREATE TABLE name ( ... ) at its top-level commas.
		/// </summary>
		public static List<List<AccessToken>> SplitList(List<AccessToken> tokens, int open, int close)
		{
			List<List<AccessToken>> items = new List<List<AccessToken>>();
			List<AccessToken> current = new List<AccessToken>();
			int depth = 0;
			for (int i = open + 1; i < close; i++)
			{
				if (tokens[i].IsSymbol("(")) depth++;
				if (tokens[i].IsSymbol(")")) depth--;
				if (tokens[i].IsSymbol(",") && depth == 0)
				{
					items.Add(current);
					current = new List<AccessToken>();
					continue;
				}
				current.Add(tokens[i]);
			}
			items.Add(current);
			return items;
		}

		/// <summary>
		/// Whether a declared column type is one of the Access text types (which compare without
		/// regard to case).
		/// </summary>
		public static bool IsTextType(string declaredType)
		{
			string name = BaseTypeName(declaredType);
			return Array.IndexOf(TextTypes, name) >= 0 || Array.IndexOf(MemoTypes, name) >= 0;
		}

		public static bool IsYesNoType(string declaredType)
		{
			return Array.IndexOf(YesNoTypes, BaseTypeName(declaredType)) >= 0;
		}

		public static string BaseTypeName(string declaredType)
		{
			string name = (declaredType ?? "").Trim().ToUpperInvariant();
			int end = 0;
			while (end < name.Length && (char.IsLetterOrDigit(name[end]) || name[end] == '_')) end++;
			return name.Substring(0, end);
		}

		public static string Quote(string name)
		{
			return "[" + name + "]";
		}

		#endregion
	}
}
