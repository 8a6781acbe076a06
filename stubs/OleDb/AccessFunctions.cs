// Part of the stand-in for the Access database engine (see stubs/OleDb/OleDbConnection.cs): the engine's functions
// that the suite's SQL calls and SQLite lacks, added to each connection: CDbl(x), Now() and the First(x) aggregate.
using System.Data.SQLite;
using System.Globalization;

namespace System.Data.OleDb
{
	internal static class AccessFunctions
	{
		public static void Bind(SQLiteConnection connection)
		{
			connection.BindFunction(new SQLiteFunctionAttribute("CDBL", 1, FunctionType.Scalar), new CDbl());
			connection.BindFunction(new SQLiteFunctionAttribute("FIRST", 1, FunctionType.Aggregate), new First());
			connection.BindFunction(new SQLiteFunctionAttribute("NOW", 0, FunctionType.Scalar), new NowFunction());
		}

		/// <summary>
		/// Now(): the current date and time.
		/// </summary>
		private sealed class NowFunction : SQLiteFunction
		{
			public override object Invoke(object[] args)
			{
				return DateTime.Now;
			}
		}

		/// <summary>
		/// CDbl(x): the value as a floating-point number. Null, or text that is no number, is an
		/// error, as in Access.
		/// </summary>
		private sealed class CDbl : SQLiteFunction
		{
			public override object Invoke(object[] args)
			{
				object value = args[0];
				if (value == null || value is DBNull)
				{
					throw new InvalidOperationException("Invalid use of Null");
				}
				if (value is string)
				{
					double number;
					if (!double.TryParse((string)value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
					{
						throw new InvalidOperationException("Data type mismatch in criteria expression.");
					}
					return number;
				}
				return Convert.ToDouble(value, CultureInfo.InvariantCulture);
			}
		}

		/// <summary>
		/// First(x): the value of x in the first row of each group.
		/// </summary>
		private sealed class First : SQLiteFunction
		{
			private sealed class Holder
			{
				public object Value;
			}

			public override void Step(object[] args, int stepNumber, ref object contextData)
			{
				if (contextData == null)
				{
					contextData = new Holder { Value = args[0] };
				}
			}

			public override object Final(object contextData)
			{
				Holder holder = contextData as Holder;
				return holder == null ? null : holder.Value;
			}
		}
	}
}
