// Stand-in for System.Data.OleDb.OleDbParameter: a value handed to a statement or a saved query of the Access
// engine's stand-in (stubs/OleDb/OleDbConnection.cs). As with the real provider, the name is not used to bind:
// parameters are taken by their position.
using System.Data.Common;

namespace System.Data.OleDb
{
	public sealed class OleDbParameter : DbParameter
	{
		private string parameterName = "";
		private string sourceColumn = "";
		private object value;
		private OleDbType oleDbType = OleDbType.Char;
		private bool isTypeSet;
		private DbType dbType = DbType.String;
		private ParameterDirection direction = ParameterDirection.Input;
		private DataRowVersion sourceVersion = DataRowVersion.Current;

		public OleDbParameter()
		{
		}

		public OleDbParameter(string name, object value)
		{
			parameterName = name;
			this.value = value;
		}

		public OleDbParameter(string name, OleDbType dataType, int size, string srcColumn)
		{
			parameterName = name;
			OleDbType = dataType;
			Size = size;
			sourceColumn = srcColumn;
		}

		public OleDbType OleDbType
		{
			get { return oleDbType; }
			set
			{
				oleDbType = value;
				isTypeSet = true;
				switch (value)
				{
					case OleDbType.Integer: dbType = DbType.Int32; break;
					case OleDbType.Decimal: dbType = DbType.Decimal; break;
					default: dbType = DbType.AnsiStringFixedLength; break;
				}
			}
		}

		public override DbType DbType
		{
			get { return dbType; }
			set { dbType = value; }
		}

		public override ParameterDirection Direction
		{
			get { return direction; }
			set { direction = value; }
		}

		public override bool IsNullable { get; set; }

		public override string ParameterName
		{
			get { return parameterName; }
			set { parameterName = value; }
		}

		public override int Size { get; set; }

		public override string SourceColumn
		{
			get { return sourceColumn; }
			set { sourceColumn = value ?? ""; }
		}

		public override bool SourceColumnNullMapping { get; set; }

		public override DataRowVersion SourceVersion
		{
			get { return sourceVersion; }
			set { sourceVersion = value; }
		}

		public override object Value
		{
			get { return value; }
			set { this.value = value; }
		}

		/// <summary>
		/// The collection holding this parameter; a parameter belongs to one collection at a time.
		/// </summary>
		internal OleDbParameterCollection Parent { get; set; }

		public override void ResetDbType()
		{
			isTypeSet = false;
			oleDbType = OleDbType.Char;
			dbType = DbType.String;
		}

		/// <summary>
		/// The value as the engine stores it: converted to the type set on the parameter, if one was
		/// set, with Yes/No values as Access keeps them (True = -1, False = 0). A parameter whose
		/// value was never given fails as it does with the provider.
		/// </summary>
		internal object GetEngineValue()
		{
			object engineValue = value;
			if (engineValue == null)
			{
				throw new OleDbException("Parameter " + parameterName + " has no default value.");
			}
			if (engineValue is DBNull)
			{
				return DBNull.Value;
			}
			if (isTypeSet)
			{
				try
				{
					switch (oleDbType)
					{
						case OleDbType.Integer: engineValue = Convert.ToInt32(engineValue); break;
						case OleDbType.Decimal: engineValue = Convert.ToDecimal(engineValue); break;
						case OleDbType.Char: engineValue = Convert.ToString(engineValue); break;
					}
				}
				catch (Exception ex)
				{
					throw new InvalidCastException("Failed to convert parameter value from a " + value.GetType().Name
						+ " to a " + oleDbType + ".", ex);
				}
			}
			if (engineValue is bool)
			{
				return (bool)engineValue ? -1 : 0;
			}
			if (engineValue is decimal)
			{
				return Convert.ToDouble(engineValue);
			}
			if (engineValue is Enum)
			{
				return Convert.ToInt64(engineValue);
			}
			if (engineValue is char || engineValue is Guid)
			{
				return engineValue.ToString();
			}
			if (engineValue is DateTime)
			{
				return ((DateTime)engineValue).ToString("yyyy-MM-dd HH:mm:ss", Globalization.CultureInfo.InvariantCulture);
			}
			return engineValue;
		}
	}
}
