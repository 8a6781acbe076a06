// Stand-in for System.Data.OleDb.OleDbException: the error the Access engine's stand-in (stubs/OleDb/OleDbConnection.cs)
// raises when a statement fails, carrying the engine's message.
using System.Data.Common;

namespace System.Data.OleDb
{
	[Serializable]
	public sealed class OleDbException : DbException
	{
		// E_FAIL, the code the provider gives a failed statement.
		private const int E_FAIL = unchecked((int)0x80004005);

		internal OleDbException(string message)
			: base(message, E_FAIL)
		{
		}

		internal OleDbException(string message, Exception innerException)
			: base(message, innerException)
		{
			HResult = E_FAIL;
		}
	}
}
