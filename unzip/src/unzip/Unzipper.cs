using System;
using Shell32;
namespace unzip
{
	/// <summary>
	/// Provides the ability to Unzip / Zip a file or folder
	/// </summary>
	class Unzipper
	{
		/// <summary>
		/// Shell COM objects require a single-threaded apartment.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			Shell32.ShellClass objShell = new Shell32.ShellClass();

			Folder srcFile = objShell.NameSpace(args[0]);
			System.IO.Directory.CreateDirectory(args[1]);
			Folder destFile = objShell.NameSpace(args[1]);
			FolderItems items = srcFile.Items();
			// Flags 20 combine 4 (no progress window) and 16 (answer yes to all prompts).
			destFile.CopyHere(items, 20);
		}
	}
}
