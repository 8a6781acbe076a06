using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Xunit;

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

		public static readonly object[] RefusedAmounts = { 1m, 13m, 2m, 3m };
		public static readonly object[] RefusedNames = { "Shelf", "Refused", "Box", "Drawer" };

		/// <summary>Three rows added to a list's table or a list's entries' table, the second with a value (values[1]) of
		/// the column the user database refuses (by a rule put on the table for the test): the Save reports false, the
		/// first is stored and not sent again, the second and the one after it keep their adds; with the value put
		/// right (values[3]) the next Save stores both. A stored row set to its own value then saves with nothing
		/// written. The rows are told apart by the id column, TABLEID unless another is given.</summary>
		public void EntryRefusedAtSave(string table, string column, object[] values, Func<DataTable> load, Func<DataTable, object, bool> add, Func<DataTable, bool> save, string id = null)
		{
			column = table + column;
			id = id ?? table + "ID";
			string refused = values[1] is string ? "'" + values[1] + "'" : values[1].ToString();
			RunOnUserDatabase("CREATE TRIGGER TESTS_REFUSED BEFORE INSERT ON " + table + " WHEN NEW." + column + " = " + refused + " BEGIN SELECT RAISE(ABORT, 'refused'); END");
			DataRow[] added = null;
			try
			{
				DataTable entries = load();
				Assert.True(add(entries, values[0]) && add(entries, values[1]) && add(entries, values[2]));
				added = entries.Rows.Cast<DataRow>().Skip(entries.Rows.Count - 3).ToArray();
				Assert.False(save(entries));
				Assert.Equal(new[] { DataRowState.Unchanged, DataRowState.Added, DataRowState.Added }, added.Select(r => r.RowState).ToArray());
				added[1][column] = values[3];
				Assert.True(save(entries));
				Assert.All(added, r => Assert.Equal(DataRowState.Unchanged, r.RowState));
				DataTable stored = load();
				Assert.Equal(new[] { values[0], values[3], values[2] }.Select(v => v.ToString()), added.Select(r => stored.Select(id + " = " + r[id]).Single()[column].ToString()));
				// A stored row set to the value it holds (an edit put back) has nothing to write: the Save counts it saved.
				DataRow same = stored.Select(id + " = " + added[0][id]).Single();
				same[column] = same[column];
				Assert.True(save(stored));
				Assert.Equal(DataRowState.Unchanged, same.RowState);
			}
			finally
			{
				RunOnUserDatabase("DROP TRIGGER TESTS_REFUSED");
				// The rows go again, for the other jobs (an export writes every entry and list there is).
				if (added != null)
				{
					RunOnUserDatabase("DELETE FROM " + table + " WHERE " + id + " IN (" + string.Join(", ", added.Select(r => r[id])) + ")");
				}
			}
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
