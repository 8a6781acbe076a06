using System;
using System.IO;
using System.Text;
using QuanoLix.easySuite.IOFunctions.EncryptDecrypt;

namespace QuanoLix.easySuite.Controllers.IOFunctions
{
	/// <summary>
	/// File reads and writes for the suite's chart, data and log files. Encrypted files hold their
	/// text as the "Text" entry of a SecureFileText.
	/// </summary>
	public class FileFunctions
	{
		// ---------------------------------------------------------------------------
		#region "Constructor"
		public FileFunctions()
		{}
		#endregion
		// ---------------------------------------------------------------------------
		#region "class methods"
		public bool IsExistingFile(string filePath)
		{
			if (String.IsNullOrEmpty(filePath))
			{
				return false;
			}
			return File.Exists(FolderFunctions.LocalPath(filePath));
		}

		public string OpenFile(string filePath, bool isEncrypted)
		{
			return OpenFile(filePath, isEncrypted, true);
		}

		/// <summary>
		/// Returns the text of the file, or "" when there is no such file. An encrypted file whose
		/// text can't be decoded throws InvalidQueryStringException when alertOfBadQueryString is
		/// set, and gives "" otherwise.
		/// </summary>
		public string OpenFile(string filePath, bool isEncrypted, bool alertOfBadQueryString)
		{
			if (!IsExistingFile(filePath))
			{
				return "";
			}
			string fileText = File.ReadAllText(FolderFunctions.LocalPath(filePath), Encoding.UTF8);
			if (isEncrypted)
			{
				try
				{
					SecureFileText secureFileText = new SecureFileText(fileText);
					fileText = secureFileText["Text"];
				}
				catch (InvalidQueryStringException)
				{
					if (alertOfBadQueryString)
					{
						throw;
					}
					fileText = "";
				}
			}
			return fileText;
		}

		/// <summary>
		/// Writes the text to the file, replacing it, and makes its folder when missing. A chart that
		/// has no file yet (an empty path) is not written, and false is returned.
		/// </summary>
		public bool SaveFile(string filePath, string fileText, bool encrypt)
		{
			if (String.IsNullOrEmpty(filePath))
			{
				return false;
			}
			filePath = FolderFunctions.LocalPath(filePath);
			createFolderOf(filePath);
			File.WriteAllText(filePath, encode(fileText, encrypt), Encoding.UTF8);
			return true;
		}

		public bool AppendToFile(string filePath, string fileText, bool encrypt)
		{
			filePath = FolderFunctions.LocalPath(filePath);
			createFolderOf(filePath);
			File.AppendAllText(filePath, encode(fileText, encrypt), Encoding.UTF8);
			return true;
		}

		public bool CopyTo(string sourceDirectory, string targetDirectory, string fileName)
		{
			return CopyTo(sourceDirectory, targetDirectory, fileName, true);
		}

		/// <summary>
		/// Copies sourceDirectory + fileName to targetDirectory + fileName; both folders end with
		/// their separator, as the callers build them.
		/// </summary>
		public bool CopyTo(string sourceDirectory, string targetDirectory, string fileName, bool deleteExistingTargetFile)
		{
			string targetPath = FolderFunctions.LocalPath(targetDirectory + fileName);
			createFolderOf(targetPath);
			if (File.Exists(targetPath) && !deleteExistingTargetFile)
			{
				return false;
			}
			File.Copy(FolderFunctions.LocalPath(sourceDirectory + fileName), targetPath, true);
			return true;
		}

		public bool DeleteFile(string filePath)
		{
			return DeleteFile(filePath, false);
		}

		/// <summary>
		/// Deletes the file; removeReadOnly clears a read-only flag first.
		/// </summary>
		public bool DeleteFile(string filePath, bool removeReadOnly)
		{
			if (!IsExistingFile(filePath))
			{
				return false;
			}
			filePath = FolderFunctions.LocalPath(filePath);
			if (removeReadOnly)
			{
				File.SetAttributes(filePath, FileAttributes.Normal);
			}
			File.Delete(filePath);
			return true;
		}
		#endregion
		// ---------------------------------------------------------------------------
		#region "private methods"
		private string encode(string fileText, bool encrypt)
		{
			if (!encrypt)
			{
				return fileText;
			}
			SecureFileText secureFileText = new SecureFileText();
			secureFileText["Text"] = fileText;
			return secureFileText.ToString();
		}

		private void createFolderOf(string filePath)
		{
			string folder = Path.GetDirectoryName(filePath);
			if (!String.IsNullOrEmpty(folder) && !Directory.Exists(folder))
			{
				Directory.CreateDirectory(folder);
			}
		}
		#endregion
	}
}
