// Stand-in for the Windows Shell's automation objects (Shell32: Shell, Folder, FolderItems), the part that
// the unzip program uses: a zip file opened as a folder, and its items copied into another folder. The copy
// extracts the zip with the framework's System.IO.Compression. Paths come as Windows writes them; where the
// separator is '/', backslashes are read as separators, and the files keep the Unix modes the zip records.
using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;

namespace Shell32
{
	public class ShellClass
	{
		/// <summary>
		/// A folder of the file system, or a zip file seen as a folder.
		/// </summary>
		public Folder NameSpace(object path)
		{
			string folderPath = path.ToString();
			if (System.IO.Path.DirectorySeparatorChar != '\\')
			{
				folderPath = folderPath.Replace('\\', System.IO.Path.DirectorySeparatorChar);
			}
			return new Folder(folderPath);
		}
	}

	public class Folder
	{
		private readonly string path;

		[DllImport("libc", SetLastError = true)]
		private static extern int chmod(string path, int mode);

		public Folder(string path)
		{
			this.path = path;
		}

		public FolderItems Items()
		{
			return new FolderItems(path);
		}

		/// <summary>
		/// Copies the items into this folder: a zip file's entries are extracted, replacing files of
		/// the same name (the options the program passes answer yes to every prompt).
		/// </summary>
		public void CopyHere(object items, object options)
		{
			FolderItems folderItems = (FolderItems)items;
			Directory.CreateDirectory(path);
			if (File.Exists(folderItems.Path))
			{
				using (ZipArchive archive = ZipFile.OpenRead(folderItems.Path))
				{
					foreach (ZipArchiveEntry entry in archive.Entries)
					{
						string target = System.IO.Path.Combine(path, entry.FullName);
						if (entry.Name == "")
						{
							Directory.CreateDirectory(target);
							continue;
						}
						Directory.CreateDirectory(System.IO.Path.GetDirectoryName(target));
						entry.ExtractToFile(target, true);
						int mode = (entry.ExternalAttributes >> 16) & 0xFFF;
						if (mode != 0 && System.IO.Path.DirectorySeparatorChar == '/')
						{
							chmod(target, mode);
						}
					}
				}
			}
			else
			{
				foreach (string file in Directory.GetFiles(folderItems.Path))
				{
					File.Copy(file, System.IO.Path.Combine(path, System.IO.Path.GetFileName(file)), true);
				}
			}
		}
	}

	public class FolderItems
	{
		public readonly string Path;

		public FolderItems(string path)
		{
			Path = path;
		}
	}
}
