// Stand-in for System.Data.OleDb.OleDbDataAdapter: fills tables from, and saves rows through, the commands of the
// Access engine's stand-in (stubs/OleDb/OleDbCommand.cs); the filling and saving is the framework's DbDataAdapter.
using System.Data.Common;

namespace System.Data.OleDb
{
	public sealed class OleDbDataAdapter : DbDataAdapter
	{
		public OleDbDataAdapter()
		{
		}

		public OleDbDataAdapter(OleDbCommand selectCommand)
		{
			SelectCommand = selectCommand;
		}

		public new OleDbCommand SelectCommand
		{
			get { return (OleDbCommand)base.SelectCommand; }
			set { base.SelectCommand = value; }
		}

		public new OleDbCommand InsertCommand
		{
			get { return (OleDbCommand)base.InsertCommand; }
			set { base.InsertCommand = value; }
		}

		public new OleDbCommand UpdateCommand
		{
			get { return (OleDbCommand)base.UpdateCommand; }
			set { base.UpdateCommand = value; }
		}

		public new OleDbCommand DeleteCommand
		{
			get { return (OleDbCommand)base.DeleteCommand; }
			set { base.DeleteCommand = value; }
		}
	}
}
