// Stand-in for System.Data.OleDb.OleDbType (the Access engine's OLE DB provider is not on this machine; see
// stubs/OleDb/OleDbConnection.cs). Only the values the suite sets, with the numbers the real enumeration gives them.
namespace System.Data.OleDb
{
	public enum OleDbType
	{
		Integer = 3,
		Decimal = 14,
		Char = 129
	}
}
