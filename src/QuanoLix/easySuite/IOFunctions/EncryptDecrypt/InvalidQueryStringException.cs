using System;

namespace QuanoLix.easySuite.IOFunctions.EncryptDecrypt
{
	/// <summary>
	/// Thrown when a secure text can't be read back into its name/value pairs.
	/// </summary>
	public class InvalidQueryStringException : Exception
	{
		public InvalidQueryStringException(string message, Exception innerException) : base(message, innerException)
		{}
	}
}
