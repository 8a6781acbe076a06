/*
 * Turns name/value pairs into one encrypted text and back. ToString joins the pairs into a UTF-8,
 * URL-encoded query string, encrypts it with Rijndael and base-64 encodes the bytes. The string
 * constructor reverses those steps and parses the pairs back. Both directions build the algorithm
 * from the same static key and vector, so text from ToString reads back through the constructor.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace QuanoLix.easySuite.IOFunctions.EncryptDecrypt
{
	/// <summary>
	/// Name/value pairs kept as one encrypted text: ToString() gives the pairs as a query string,
	/// encrypted and base-64 encoded; the constructor taking that text reads the pairs back and
	/// throws InvalidQueryStringException when the text is not such a string.
	/// </summary>
	public class SecureFileText : NameValueCollection
	{
		private static readonly byte[] key = Encoding.ASCII.GetBytes("EasyOrganizerSuiteSecureFileTxt");
		private static readonly byte[] vector = Encoding.ASCII.GetBytes("QuanoLixSuiteIV.");

		// ---------------------------------------------------------------------------
		#region "Constructor"
		public SecureFileText()
		{}

		/// <summary>
		/// An empty text holds no pairs.
		/// </summary>
		public SecureFileText(string encodedText)
		{
			if (String.IsNullOrEmpty(encodedText))
			{
				return;
			}
			string queryString;
			try
			{
				queryString = decrypt(encodedText);
			}
			catch (Exception ex)
			{
				// Any failure in base-64 decoding or decryption surfaces as this one exception
				// type, with the cause kept as the inner exception.
				throw new InvalidQueryStringException("The text is not a valid secure text.", ex);
			}
			// Names and values are URL-decoded as UTF-8, matching how ToString encoded them.
			Add(HttpUtility.ParseQueryString(queryString, Encoding.UTF8));
		}
		#endregion
		// ---------------------------------------------------------------------------
		#region "class methods"
		public override string ToString()
		{
			StringBuilder queryString = new StringBuilder();
			foreach (string name in AllKeys)
			{
				// Separators go only between pairs, so pairs a=1 and b=2 give a=1&b=2 before
				// encryption.
				if (queryString.Length > 0)
				{
					queryString.Append('&');
				}
				// A name holding several values is written once, with the values joined by commas
				// as the indexer returns them.
				queryString.Append(HttpUtility.UrlEncode(name, Encoding.UTF8)).Append('=').Append(HttpUtility.UrlEncode(this[name], Encoding.UTF8));
			}
			return encrypt(queryString.ToString());
		}
		#endregion
		// ---------------------------------------------------------------------------
		#region "private methods"
		private static SymmetricAlgorithm createAlgorithm()
		{
			Rijndael rijndael = Rijndael.Create();
			// The 32-byte key comes from PBKDF2 over the key bytes, salted with the vector, 1000
			// iterations. The vector is also the IV.
			rijndael.Key = new Rfc2898DeriveBytes(key, vector, 1000).GetBytes(32);
			rijndael.IV = vector;
			return rijndael;
		}

		private static string encrypt(string text)
		{
			using (SymmetricAlgorithm algorithm = createAlgorithm())
			using (ICryptoTransform transform = algorithm.CreateEncryptor())
			{
				byte[] plain = Encoding.UTF8.GetBytes(text);
				return Convert.ToBase64String(transform.TransformFinalBlock(plain, 0, plain.Length));
			}
		}

		private static string decrypt(string encodedText)
		{
			using (SymmetricAlgorithm algorithm = createAlgorithm())
			using (ICryptoTransform transform = algorithm.CreateDecryptor())
			{
				// Surrounding whitespace, such as a trailing newline read from a file, is trimmed
				// before base-64 decoding.
				byte[] cipher = Convert.FromBase64String(encodedText.Trim());
				return Encoding.UTF8.GetString(transform.TransformFinalBlock(cipher, 0, cipher.Length));
			}
		}
		#endregion
	}
}
