using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using Xunit;

namespace QuanoLix.easySuite.Tests.Programs
{
	/// <summary>
	/// unzip.exe (Unzipper): the zip named first on its command line is extracted into the folder named second, through
	/// the Shell's folder objects (stubs/Shell32), as the update wizard runs it: paths written the Windows way, files
	/// already there replaced, and the Unix mode the zip records kept.
	/// </summary>
	public class UnzipTests : IDisposable
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), "easySuiteUnzip" + Guid.NewGuid().ToString("N"));

		public UnzipTests()
		{
			Directory.CreateDirectory(folder);
		}

		public void Dispose()
		{
			Directory.Delete(folder, true);
		}

		[Fact]
		public void ZipIsExtractedIntoTheFolder()
		{
			string zip = Path.Combine(folder, "package.zip");
			using (ZipArchive archive = ZipFile.Open(zip, ZipArchiveMode.Create))
			{
				ZipArchiveEntry setup = archive.CreateEntry("Setup.sh");
				setup.ExternalAttributes = Convert.ToInt32("755", 8) << 16;
				using (StreamWriter writer = new StreamWriter(setup.Open())) writer.Write("#!/bin/sh\necho installed\n");
				using (StreamWriter writer = new StreamWriter(archive.CreateEntry("update/ReadMe.txt").Open())) writer.Write("new");
			}
			string target = Path.Combine(folder, "out");
			Directory.CreateDirectory(Path.Combine(target, "update"));
			File.WriteAllText(Path.Combine(target, "update", "ReadMe.txt"), "old");

			MethodInfo main = Assembly.Load("unzip").GetType("unzip.Unzipper").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
			main.Invoke(null, new object[] { new[] { zip.Replace('/', '\\'), target.Replace('/', '\\') + "\\" } });

			Assert.Equal("#!/bin/sh\necho installed\n", File.ReadAllText(Path.Combine(target, "Setup.sh")));
			Assert.Equal("new", File.ReadAllText(Path.Combine(target, "update", "ReadMe.txt")));
			if (Path.DirectorySeparatorChar == '/')
			{
				// The setup program runs as extracted, as the wizard starts it.
				ProcessStartInfo start = new ProcessStartInfo(Path.Combine(target, "Setup.sh"));
				start.UseShellExecute = false;
				start.RedirectStandardOutput = true;
				using (Process setupProcess = Process.Start(start))
				{
					Assert.Equal("installed", setupProcess.StandardOutput.ReadToEnd().Trim());
					setupProcess.WaitForExit();
				}
			}
		}
	}
}
