// Stand-in for System.Data.OleDb.OleDbDataReader: the rows a statement of the Access engine's stand-in gave
// (stubs/OleDb/AccessEngine.cs), read in full when the statement ran, with the column types Access gives them.
// The data adapter fills its tables from it and reads RecordsAffected from it when it saves rows.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;

namespace System.Data.OleDb
{
	public sealed class OleDbDataReader : DbDataReader
	{
		private readonly string[] names;
		private readonly Type[] types;
		private readonly List<object[]> rows;
		private readonly int recordsAffected;
		private int position = -1;
		private bool isClosed;

		internal OleDbDataReader(string[] names, Type[] types, List<object[]> rows, int recordsAffected)
		{
			this.names = names;
			this.types = types;
			this.rows = rows;
			this.recordsAffected = recordsAffected;
		}

		public override int Depth
		{
			get { return 0; }
		}

		public override int FieldCount
		{
			get { return names.Length; }
		}

		public override bool HasRows
		{
			get { return rows.Count > 0; }
		}

		public override bool IsClosed
		{
			get { return isClosed; }
		}

		public override int RecordsAffected
		{
			get { return recordsAffected; }
		}

		public override object this[int ordinal]
		{
			get { return GetValue(ordinal); }
		}

		public override object this[string name]
		{
			get { return GetValue(GetOrdinal(name)); }
		}

		public override void Close()
		{
			isClosed = true;
		}

		public override bool Read()
		{
			// A closed reader just gives false here, where the real reader throws
			// InvalidOperationException.
			if (isClosed || position + 1 >= rows.Count)
			{
				position = rows.Count;
				return false;
			}
			position++;
			return true;
		}

		public override bool NextResult()
		{
			position = rows.Count;
			return false;
		}

		public override string GetName(int ordinal)
		{
			return names[ordinal];
		}

		public override Type GetFieldType(int ordinal)
		{
			return types[ordinal];
		}

		public override string GetDataTypeName(int ordinal)
		{
			// Gives the .NET type name, such as Int32, where the real reader gives the OLE DB type
			// name, such as DBTYPE_I4.
			return types[ordinal].Name;
		}

		public override int GetOrdinal(string name)
		{
			for (int i = 0; i < names.Length; i++)
			{
				if (string.Equals(names[i], name, StringComparison.OrdinalIgnoreCase))
				{
					return i;
				}
			}
			throw new IndexOutOfRangeException(name);
		}

		public override object GetValue(int ordinal)
		{
			// Values can still be read after Close in this stub. The real reader throws once it is
			// closed.
			if (position < 0 || position >= rows.Count)
			{
				throw new InvalidOperationException("No data exists for the row/column.");
			}
			return rows[position][ordinal];
		}

		public override int GetValues(object[] values)
		{
			int count = Math.Min(values.Length, names.Length);
			for (int i = 0; i < count; i++)
			{
				values[i] = GetValue(i);
			}
			return count;
		}

		public override bool IsDBNull(int ordinal)
		{
			return GetValue(ordinal) is DBNull;
		}

		public override bool GetBoolean(int ordinal) { return (bool)GetValue(ordinal); }
		public override byte GetByte(int ordinal) { return (byte)GetValue(ordinal); }
		public override char GetChar(int ordinal) { return (char)GetValue(ordinal); }
		public override DateTime GetDateTime(int ordinal) { return (DateTime)GetValue(ordinal); }
		public override decimal GetDecimal(int ordinal) { return (decimal)GetValue(ordinal); }
		public override double GetDouble(int ordinal) { return (double)GetValue(ordinal); }
		public override float GetFloat(int ordinal) { return (float)GetValue(ordinal); }
		public override Guid GetGuid(int ordinal) { return (Guid)GetValue(ordinal); }
		public override short GetInt16(int ordinal) { return (short)GetValue(ordinal); }
		public override int GetInt32(int ordinal) { return (int)GetValue(ordinal); }
		public override long GetInt64(int ordinal) { return (long)GetValue(ordinal); }
		public override string GetString(int ordinal) { return (string)GetValue(ordinal); }

		public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
		{
			return Copy((byte[])GetValue(ordinal), dataOffset, buffer, bufferOffset, length);
		}

		public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
		{
			return Copy(((string)GetValue(ordinal)).ToCharArray(), dataOffset, buffer, bufferOffset, length);
		}

		private static long Copy<T>(T[] source, long dataOffset, T[] buffer, int bufferOffset, int length)
		{
			if (buffer == null)
			{
				return source.Length;
			}
			int count = (int)Math.Max(0, Math.Min(length, source.Length - dataOffset));
			Array.Copy(source, dataOffset, buffer, bufferOffset, count);
			return count;
		}

		public override IEnumerator GetEnumerator()
		{
			return new DbEnumerator(this);
		}

		public override DataTable GetSchemaTable()
		{
			DataTable schema = new DataTable("SchemaTable");
			schema.Columns.Add("ColumnName", typeof(string));
			schema.Columns.Add("ColumnOrdinal", typeof(int));
			schema.Columns.Add("ColumnSize", typeof(int));
			schema.Columns.Add("DataType", typeof(Type));
			schema.Columns.Add("AllowDBNull", typeof(bool));
			schema.Columns.Add("IsKey", typeof(bool));
			schema.Columns.Add("BaseColumnName", typeof(string));
			for (int i = 0; i < names.Length; i++)
			{
				// Every column is listed as nullable, not a key and of size -1, whatever the table
				// defines, unlike the real schema table.
				schema.Rows.Add(names[i], i, -1, types[i], true, false, names[i]);
			}
			return schema;
		}
	}
}
