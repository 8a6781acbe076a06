// Stand-in for System.Data.OleDb.OleDbConnectionStringBuilder: builds the connection strings that
// stubs/OleDb/OleDbConnection.cs reads (Provider, Data Source, Jet OLEDB:Database Password ...).
using System.Data.Common;

namespace System.Data.OleDb
{
	public sealed class OleDbConnectionStringBuilder : DbConnectionStringBuilder
	{
		public OleDbConnectionStringBuilder()
		{
		}

		public OleDbConnectionStringBuilder(string connectionString)
		{
			ConnectionString = connectionString;
		}

		public string Provider
		{
			get { return GetText("Provider"); }
			set { this["Provider"] = value; }
		}

		public string DataSource
		{
			get { return GetText("Data Source"); }
			set { this["Data Source"] = value; }
		}

		internal string GetText(string keyword)
		{
			object value;
			if (TryGetValue(keyword, out value) && value != null)
			{
				return value.ToString();
			}
			return "";
		}
	}
}
