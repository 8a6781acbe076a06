// Stand-in for System.Data.OleDb.OleDbConnection with the Access database engine (ACE provider), which cannot be had
// on this machine. The suite's two Access databases (EOSSystem.accdb, EOSUser.accdb) are SQLite files here, reached
// through the System.Data.SQLite package; AccessEngine.cs runs the statements, AccessSql.cs reads the engine's SQL,
// AccessFunctions.cs adds the engine's functions. The files are made from schema/*.sql by install/.
// A connection string names the provider and the file ("Provider=Microsoft.ACE.OLEDB.12.0;Data Source=...");
// backslashes in the path are read as the folder separator. The files carry no password: a password given is
// accepted, as Access accepts one for a database that has none.
using System.Data.Common;
using System.IO;

namespace System.Data.OleDb
{
	public sealed class OleDbConnection : DbConnection, ICloneable
	{
		private string connectionString = "";
		private ConnectionState state = ConnectionState.Closed;
		private AccessEngine engine;

		public OleDbConnection()
		{
		}

		public OleDbConnection(string connectionString)
		{
			ConnectionString = connectionString;
		}

		public override string ConnectionString
		{
			get { return connectionString; }
			set
			{
				if (state != ConnectionState.Closed)
				{
					throw new InvalidOperationException("Not allowed to change the 'ConnectionString' property. The connection's current state is open.");
				}
				connectionString = value ?? "";
				new OleDbConnectionStringBuilder(connectionString);
			}
		}

		public override string Database
		{
			get { return ""; }
		}

		public override string DataSource
		{
			get { return FilePath(new OleDbConnectionStringBuilder(connectionString).DataSource); }
		}

		public string Provider
		{
			get { return new OleDbConnectionStringBuilder(connectionString).Provider; }
		}

		public override string ServerVersion
		{
			get { return "12.00.0000"; }
		}

		public override ConnectionState State
		{
			get { return state; }
		}

		internal AccessEngine Engine
		{
			get
			{
				if (state != ConnectionState.Open)
				{
					throw new InvalidOperationException("The connection's current state is closed.");
				}
				return engine;
			}
		}

		public override void Open()
		{
			if (state == ConnectionState.Open)
			{
				throw new InvalidOperationException("The connection was not closed. The connection's current state is open.");
			}
			string provider = Provider;
			if (provider == "")
			{
				throw new ArgumentException("An OLE DB Provider was not specified in the ConnectionString.  An example would be, 'Provider=SQLOLEDB;'.");
			}
			if (!provider.StartsWith("Microsoft.ACE.OLEDB.", StringComparison.OrdinalIgnoreCase)
				&& !provider.StartsWith("Microsoft.Jet.OLEDB.", StringComparison.OrdinalIgnoreCase))
			{
				throw new InvalidOperationException("The '" + provider + "' provider is not registered on the local machine.");
			}
			engine = AccessEngine.Open(DataSource);
			state = ConnectionState.Open;
			OnStateChange(new StateChangeEventArgs(ConnectionState.Closed, ConnectionState.Open));
		}

		public override void Close()
		{
			if (state == ConnectionState.Open)
			{
				engine.Dispose();
				engine = null;
				state = ConnectionState.Closed;
				OnStateChange(new StateChangeEventArgs(ConnectionState.Open, ConnectionState.Closed));
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				Close();
			}
			base.Dispose(disposing);
		}

		public new OleDbCommand CreateCommand()
		{
			return new OleDbCommand("", this);
		}

		protected override DbCommand CreateDbCommand()
		{
			return CreateCommand();
		}

		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
		{
			throw new NotSupportedException("Transactions are not used by this program.");
		}

		public override void ChangeDatabase(string databaseName)
		{
			throw new NotSupportedException("An Access database is a single file.");
		}

		object ICloneable.Clone()
		{
			return new OleDbConnection(connectionString);
		}

		/// <summary>
		/// The path as this machine writes it: a Windows path's backslashes become the folder
		/// separator.
		/// </summary>
		internal static string FilePath(string path)
		{
			if (Path.DirectorySeparatorChar == '/' && path != null)
			{
				path = path.Replace('\\', '/');
			}
			return path;
		}
	}
}
