using System;
using System.IO;
using System.Windows.Forms;

namespace QuanoLix.easySuite.Controllers.IOFunctions
{
	/// <summary>
	/// Folder checks, creation and removal for the suite's data, backup and download folders.
	/// </summary>
	public class FolderFunctions
	{
		// ---------------------------------------------------------------------------
		#region "Constructor"
		public FolderFunctions()
		{}
		#endregion
		// ---------------------------------------------------------------------------
		#region "class methods"
		public bool IsExistingDirectory(string folderPath)
		{
			folderPath = LocalPath(folderPath);
			if (String.IsNullOrEmpty(folderPath))
			{
				return false;
			}
			return Directory.Exists(folderPath);
		}

		/// <summary>
		/// Makes the folder and its parents; an existing folder is returned as it is.
		/// </summary>
		public DirectoryInfo CreateDirectory(string folderPath)
		{
			return Directory.CreateDirectory(LocalPath(folderPath));
		}

		public DirectoryInfo GetFolder(string folderPath)
		{
			return new DirectoryInfo(LocalPath(folderPath));
		}

		/// <summary>
		/// Lets the user pick a folder, starting at folderPath; returns the folder chosen, or ""
		/// when the dialog is cancelled.
		/// </summary>
		public string GetFolder(string folderPath, string title)
		{
			using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
			{
				folderBrowserDialog.Description = title;
				folderBrowserDialog.SelectedPath = LocalPath(folderPath);
				if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
				{
					return folderBrowserDialog.SelectedPath;
				}
			}
			return "";
		}

		public bool DeleteFolder(string folderPath)
		{
			if (!IsExistingDirectory(folderPath))
			{
				return false;
			}
			Directory.Delete(LocalPath(folderPath), true);
			return true;
		}
		#endregion
		// ---------------------------------------------------------------------------
		#region "static methods"
		/// <summary>
		/// The path with the separators of the system it runs on: the callers build their paths
		/// with Windows backslashes.
		/// </summary>
		public static string LocalPath(string path)
		{
			if (path == null || Path.DirectorySeparatorChar == '\\')
			{
				return path;
			}
			return path.Replace('\\', Path.DirectorySeparatorChar);
		}
		#endregion
	}
}
