// Stand-in for the Windows Shell's automation objects (Shell32: Shell, Folder, FolderItems), the part that
// the unzip program uses: a zip file opened as a folder, and its items copied into another folder. The copy
// extracts the zip with the framework's System.IO.Compression.
using System;
using System.IO;
using System.IO.Compression;

namespace Shell32
{
	public class ShellClass
	{
		/// <summary>
		/// A folder of the file system, or a zip file seen as a folder.
		/// </summary>
		public Folder NameSpace(object path)
		{
			return new Folder(path.ToString());
		}
	}

	public class Folder
	{
		private readonly string path;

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
