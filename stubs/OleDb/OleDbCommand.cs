// Stand-in for System.Data.OleDb.OleDbCommand: a statement, or a saved query called by name, run by the Access
// engine's stand-in (stubs/OleDb/AccessEngine.cs) on the command's open connection, with its parameters bound
// by position.
using System.Data.Common;

namespace System.Data.OleDb
{
	public sealed class OleDbCommand : DbCommand, ICloneable
	{
		private string commandText = "";
		private CommandType commandType = CommandType.Text;
		private OleDbConnection connection;
		private readonly OleDbParameterCollection parameters = new OleDbParameterCollection();
		private UpdateRowSource updatedRowSource = UpdateRowSource.Both;

		public OleDbCommand()
		{
		}

		public OleDbCommand(string cmdText)
		{
			CommandText = cmdText;
		}

		public OleDbCommand(string cmdText, OleDbConnection connection)
		{
			CommandText = cmdText;
			this.connection = connection;
		}

		public override string CommandText
		{
			get { return commandText; }
			set { commandText = value ?? ""; }
		}

		public override int CommandTimeout { get; set; } = 30;

		public override CommandType CommandType
		{
			get { return commandType; }
			set { commandType = value; }
		}

		public new OleDbConnection Connection
		{
			get { return connection; }
			set { connection = value; }
		}

		protected override DbConnection DbConnection
		{
			get { return connection; }
			set { connection = (OleDbConnection)value; }
		}

		public new OleDbParameterCollection Parameters
		{
			get { return parameters; }
		}

		protected override DbParameterCollection DbParameterCollection
		{
			get { return parameters; }
		}

		protected override DbTransaction DbTransaction { get; set; }

		public override bool DesignTimeVisible { get; set; } = true;

		public override UpdateRowSource UpdatedRowSource
		{
			get { return updatedRowSource; }
			set { updatedRowSource = value; }
		}

		/// <summary>
		/// Does nothing in this stub. The real command asks the provider to stop a running
		/// statement.
		/// </summary>
		public override void Cancel()
		{
		}

		/// <summary>
		/// Does nothing in this stub, even with no open connection. The real command throws unless
		/// its connection is open.
		/// </summary>
		public override void Prepare()
		{
		}

		protected override DbParameter CreateDbParameter()
		{
			return new OleDbParameter();
		}

		public override int ExecuteNonQuery()
		{
			return Run("ExecuteNonQuery").RecordsAffected;
		}

		public override object ExecuteScalar()
		{
			OleDbDataReader reader = Run("ExecuteScalar");
			return reader.FieldCount > 0 && reader.Read() ? reader.GetValue(0) : null;
		}

		public new OleDbDataReader ExecuteReader()
		{
			return ExecuteReader(CommandBehavior.Default);
		}

		public new OleDbDataReader ExecuteReader(CommandBehavior behavior)
		{
			OleDbDataReader reader = Run("ExecuteReader");
			// Closes the connection at once, where the real command closes it only when the reader
			// is closed. Here the rows are already read in full.
			if ((behavior & CommandBehavior.CloseConnection) != 0)
			{
				connection.Close();
			}
			return reader;
		}

		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
		{
			return ExecuteReader(behavior);
		}

		object ICloneable.Clone()
		{
			OleDbCommand clone = new OleDbCommand(commandText, connection);
			clone.commandType = commandType;
			clone.updatedRowSource = updatedRowSource;
			foreach (OleDbParameter parameter in parameters)
			{
				OleDbParameter copy = new OleDbParameter(parameter.ParameterName, parameter.Value);
				copy.SourceColumn = parameter.SourceColumn;
				copy.Size = parameter.Size;
				copy.IsNullable = parameter.IsNullable;
				clone.parameters.Add(copy);
			}
			return clone;
		}

		private OleDbDataReader Run(string method)
		{
			if (connection == null)
			{
				throw new InvalidOperationException(method + ": Connection property has not been initialized.");
			}
			if (connection.State != ConnectionState.Open)
			{
				throw new InvalidOperationException(method + " requires an open and available Connection. The connection's current state is closed.");
			}
			if (commandText.Trim() == "")
			{
				throw new InvalidOperationException(method + ": CommandText property has not been initialized");
			}
			return connection.Engine.Execute(commandText, commandType, parameters);
		}
	}
}
