using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

namespace QuanoLix.easySuite.Tests.Database
{
	/// <summary>
	/// Makes the system and the user database from schema/*.sql with the install step (install/install.sh) in a
	/// folder of its own, and points the registry values the suite reads at that folder while the tests run. The
	/// values found before are put back afterwards.
	/// </summary>
	public sealed class DatabaseFixture : IDisposable
	{
		private const string REGISTRY_KEY = "SOFTWARE\\Easy Organizer Suite\\";
		private static readonly string[] REGISTRY_VALUES = { "InstallDirectory", "UserDataDirectory", "DataSubDirectory", "LogsSubDirectory" };

		private readonly Dictionary<string, object> savedValues = new Dictionary<string, object>();

		public string Root { get; private set; }
		public string ProgramDirectory { get; private set; }
		public string UserDirectory { get; private set; }

		public DatabaseFixture()
		{
			Root = Path.Combine(Path.GetTempPath(), "eos-database-tests-" + Guid.NewGuid().ToString("N"));
			ProgramDirectory = Path.Combine(Root, "program") + "/";
			UserDirectory = Path.Combine(Root, "user") + "/";

			string install = Path.Combine(RepositoryRoot(), "install", "install.sh");
			RunInstall(install, "--program-dir", ProgramDirectory, "--user-dir", UserDirectory, "--fresh", "--no-registry");

			// The pictures the program loads from its images/ folder, as beside easySuite.exe.
			string images = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "images");
			if (Directory.Exists(images))
			{
				Directory.CreateDirectory(ProgramDirectory + "images");
				foreach (string image in Directory.GetFiles(images))
				{
					File.Copy(image, ProgramDirectory + "images/" + Path.GetFileName(image), true);
				}
			}

			// The values are written from this process, so the registry this process reads holds them.
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(REGISTRY_KEY))
			{
				foreach (string name in REGISTRY_VALUES)
				{
					savedValues[name] = key.GetValue(name);
				}
				key.SetValue("InstallDirectory", ProgramDirectory);
				key.SetValue("UserDataDirectory", UserDirectory);
				key.SetValue("DataSubDirectory", "Data/");
				key.SetValue("LogsSubDirectory", "Logs/");
			}
		}

		public string SystemDatabase
		{
			get { return ProgramDirectory + "Data/EOSSystem.accdb"; }
		}

		public string UserDatabase
		{
			get { return UserDirectory + "Data/EOSUser.accdb"; }
		}

		/// <summary>Runs statements on the user database, with one parameter where a name is given (a job putting back
		/// what it changed there, for the other jobs).</summary>
		public void RunOnUserDatabase(string sql, string parameterName = null, object value = null)
		{
			using (System.Data.SQLite.SQLiteConnection connection = new System.Data.SQLite.SQLiteConnection("Data Source=" + UserDatabase))
			{
				connection.Open();
				using (System.Data.SQLite.SQLiteCommand command = connection.CreateCommand())
				{
					command.CommandText = sql;
					if (parameterName != null)
					{
						command.Parameters.AddWithValue(parameterName, value);
					}
					command.ExecuteNonQuery();
				}
			}
		}

		public void Dispose()
		{
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(REGISTRY_KEY))
			{
				foreach (KeyValuePair<string, object> saved in savedValues)
				{
					if (saved.Value == null)
					{
						key.DeleteValue(saved.Key, false);
					}
					else
					{
						key.SetValue(saved.Key, saved.Value);
					}
				}
			}
			try
			{
				Directory.Delete(Root, true);
			}
			catch (IOException)
			{
			}
		}

		private static void RunInstall(string script, params string[] arguments)
		{
			ProcessStartInfo start = new ProcessStartInfo("bash");
			start.Arguments = "\"" + script + "\" " + string.Join(" ", Array.ConvertAll(arguments, a => "\"" + a + "\""));
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			start.RedirectStandardError = true;
			using (Process process = Process.Start(start))
			{
				string output = process.StandardOutput.ReadToEnd();
				string errors = process.StandardError.ReadToEnd();
				process.WaitForExit();
				if (process.ExitCode != 0)
				{
					throw new InvalidOperationException("install/install.sh failed (" + process.ExitCode + "):\n" + output + errors);
				}
			}
		}

		private static string RepositoryRoot()
		{
			DirectoryInfo directory = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
			while (directory != null && !File.Exists(Path.Combine(directory.FullName, "install", "install.sh")))
			{
				directory = directory.Parent;
			}
			if (directory == null)
			{
				throw new DirectoryNotFoundException("install/install.sh not found above " + AppDomain.CurrentDomain.BaseDirectory);
			}
			return directory.FullName;
		}
	}

	[Xunit.CollectionDefinition("Database")]
	public sealed class DatabaseCollection : Xunit.ICollectionFixture<DatabaseFixture>
	{
	}
}
