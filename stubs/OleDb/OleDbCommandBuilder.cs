// Stand-in for System.Data.OleDb.OleDbCommandBuilder. The suite makes one for its data adapters but never asks it
// for a command (each save sets its own INSERT, UPDATE and DELETE commands), so it only holds its adapter.
namespace System.Data.OleDb
{
	public sealed class OleDbCommandBuilder
	{
		public OleDbCommandBuilder(OleDbDataAdapter adapter)
		{
			DataAdapter = adapter;
		}

		public OleDbDataAdapter DataAdapter { get; set; }
	}
}
