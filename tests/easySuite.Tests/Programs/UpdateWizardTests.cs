/*
 * Tests of the update wizard and its data classes, run against a local web server process and the
 * shared database fixture. The constructor copies easySuite.exe into the fixture's program folder
 * and points the backup directory preference at a folder for this test. Dispose stops the server,
 * puts back every CONFIG website value held in savedConfig, and restores the backup directory.
 * StartServer launches the script on a free port, waits for it to accept connections, then calls
 * PointConfigAt, which rewrites the website settings to that port. Tests that need no server call
 * PointConfigAt with a free port where nothing listens. The UpdateDAO tests work directly on the
 * user and system SQLite databases and undo their rows in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.Tests.Database;
using QuanoLix.easySuite.Views.UpdateWizard;
using Xunit;

namespace QuanoLix.easySuite.Tests.Programs
{
	/// <summary>
	/// The update wizard (Update.exe, UpdateWizardForm) against the web server's stand-in (stubs/servers/webserver.py)
	/// that the test starts on a port of its own, the website settings in the test's CONFIG pointed at it: a newer
	/// version takes the wizard to its download step, which fetches the upgrade package; the backup step copies the user
	/// database into the backup folder; without a server the wizard shows its problem page.
	/// </summary>
	[Collection("Database")]
	public class UpdateWizardTests : IDisposable
	{
		private readonly DatabaseFixture fixture;
		private readonly string folder;
		/// <summary>
		/// Original website values keyed by KEYNAME. A key is stored only the first time it is
		/// seen, so a second PointConfigAt call in one test does not record an already rewritten
		/// local address as the original.
		/// </summary>
		private readonly Dictionary<string, string> savedConfig = new Dictionary<string, string>();
		/// <summary>
		/// Backup directory read in the constructor and written back in Dispose.
		/// </summary>
		private readonly string savedBackupDirectory;
		/// <summary>
		/// Stays null unless StartServer ran, which is why Dispose checks it.
		/// </summary>
		private Process server;

		public UpdateWizardTests(DatabaseFixture fixture)
		{
			this.fixture = fixture;
			// The trailing slash matters because names are appended directly, as in folder +
			// "backups" and folder + "downloadupgrade".
			folder = Path.Combine(fixture.Root, "update-" + Guid.NewGuid().ToString("N")) + "/";
			Directory.CreateDirectory(folder);
			// The wizard updates an installed program: easySuite.exe in the program folder.
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "easySuite.exe"), fixture.ProgramDirectory + "easySuite.exe", true);
			Preference preference = new Preference();
			preference.Load();
			savedBackupDirectory = preference.AutoBackup_Directory;
			// The backup step now writes under this test's folder instead of the configured
			// location.
			preference.AutoBackup_Directory = folder + "backups";
			preference.Save();
		}

		public void Dispose()
		{
			if (server != null)
			{
				server.Kill();
				// Waits at most 5000 ms for the killed process to exit.
				server.WaitForExit(5000);
			}
			// Empty when the test never called PointConfigAt, so nothing is written then.
			foreach (KeyValuePair<string, string> setting in savedConfig)
			{
				SetConfig(setting.Key, setting.Value);
			}
			Preference preference = new Preference();
			preference.Load();
			preference.AutoBackup_Directory = savedBackupDirectory;
			preference.Save();
		}

		[Fact]
		public void NewerVersionIsDownloadedAndTheUserDatabaseBackedUp()
		{
			// The server reports 6.0 as the latest version. The test expects that to count as
			// newer, so the wizard opens on its download step.
			StartServer("6.0");
			using (UpdateWizardForm form = new UpdateWizardForm(1))
			{
				form.Show();
				UpdateWizard_Download download = Assert.IsType<UpdateWizard_Download>(form.updateWizard);
				// The upgrade package is saved here and later read as folder + "downloadupgrade".
				download.defaultDownloadFolderName = folder;
				download.buttonNext_Click(form, EventArgs.Empty);

				// After Next the wizard is on its unzip step, and the downloaded file must open as
				// a zip holding Setup.sh.
				Assert.IsType<UpdateWizard_UnzipFile>(form.updateWizard);
				using (ZipArchive package = ZipFile.OpenRead(folder + "downloadupgrade"))
				{
					Assert.NotNull(package.GetEntry("Setup.sh"));
				}

				// Opens the backup page directly; the second form type is the page Next leads to,
				// which the type check below confirms.
				form.updateWizard.OpenBackupUserDataFiles(IUpdateWizard.UpdateWizardFormType.Welcome, IUpdateWizard.UpdateWizardFormType.UpdateSystemFiles);
				Assert.Contains(folder + "backups", form.labelCurrentProcess.Text);
				form.updateWizard.buttonNext_Click(form, EventArgs.Empty);

				Assert.IsType<UpdateWizard_UpdateSystemFiles>(form.updateWizard);
				// The backup is judged by size: EOSUser.accdb in the backup folder must be exactly
				// as long as the fixture's user database.
				Assert.Equal(new FileInfo(fixture.UserDatabase).Length, new FileInfo(folder + "backups/EOSUser.accdb").Length);
			}
		}

		[Fact]
		public void UnreachableServerShowsTheProblemPage()
		{
			// Nothing listens on this port, so the update check cannot connect.
			PointConfigAt(FreePort());
			using (UpdateWizardForm form = new UpdateWizardForm(1))
			{
				form.Show();
				Assert.IsType<UpdateWizard_Problem>(form.updateWizard);
				Assert.Contains("There was a problem checking whether there is an update available", form.labelCurrentProcess.Text);
			}
		}

		private void StartServer(string latestVersion)
		{
			int port = FreePort();
			DirectoryInfo directory = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
			// Walks up from the test output folder until a directory holding
			// stubs/servers/webserver.py is found.
			while (!File.Exists(Path.Combine(directory.FullName, "stubs", "servers", "webserver.py")))
			{
				directory = directory.Parent;
			}
			string script = Path.Combine(directory.FullName, "stubs", "servers", "webserver.py");
			// The script path is quoted so a path with spaces stays one argument.
			ProcessStartInfo start = new ProcessStartInfo(Shell.ServerStandIns.Python(), "\"" + script + "\" --port " + port + " --latest-version " + latestVersion);
			start.UseShellExecute = false;
			// Output and error are redirected and read asynchronously, so the server never stalls
			// writing to a full pipe.
			start.RedirectStandardOutput = true;
			start.RedirectStandardError = true;
			server = Process.Start(start);
			server.BeginOutputReadLine();
			server.BeginErrorReadLine();
			// Polls up to 100 times, 100 ms apart (about 10 s), and goes on after that even if the
			// server never answered.
			for (int i = 0; i < 100 && !IsListening(port); i++)
			{
				System.Threading.Thread.Sleep(100);
			}
			// The settings change only after the wait, so the wizard is not sent to a port before
			// the server is ready.
			PointConfigAt(port);
		}

		/// <summary>The website settings (CONFIG WEBSITE_*) on 127.0.0.1 at the port given; put back on Dispose.</summary>
		private void PointConfigAt(int port)
		{
			using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + fixture.SystemDatabase))
			{
				connection.Open();
				SQLiteCommand command = new SQLiteCommand("SELECT KEYNAME, KEYVALUE FROM CONFIG WHERE MODULEID = 0 AND KEYNAME LIKE 'WEBSITE_%' AND KEYVALUE LIKE 'http://%'", connection);
				using (SQLiteDataReader reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						string name = reader.GetString(0), value = reader.GetString(1);
						if (!savedConfig.ContainsKey(name)) savedConfig[name] = value;
					}
				}
			}
			foreach (KeyValuePair<string, string> setting in savedConfig)
			{
				Uri address = new Uri(setting.Value);
				SetConfig(setting.Key, "http://127.0.0.1:" + port + address.PathAndQuery);
			}
		}

		private void SetConfig(string name, string value)
		{
			using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + fixture.SystemDatabase))
			{
				connection.Open();
				// Parameters carry the values. A name with no row changes nothing and raises no
				// error.
				SQLiteCommand command = new SQLiteCommand("UPDATE CONFIG SET KEYVALUE = @value WHERE MODULEID = 0 AND KEYNAME = @name", connection);
				command.Parameters.AddWithValue("@value", value);
				command.Parameters.AddWithValue("@name", name);
				command.ExecuteNonQuery();
			}
		}

		private static bool IsListening(int port)
		{
			try
			{
				// A successful connection means the port is listening; the client is closed at
				// once.
				using (new TcpClient("127.0.0.1", port)) return true;
			}
			catch (SocketException)
			{
				// A refused connection throws SocketException, which is reported as not listening.
				return false;
			}
		}

		private static int FreePort()
		{
			// Port 0 lets the system choose an unused loopback port. The listener is stopped so
			// the port can be given to the server, or left with nothing listening.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		[Fact]
		public void RemovedPreferenceIsDeletedFromTheUserDatabase()
		{
			// The update step's data classes (UpdateDAO): a preference removed from the loaded table is deleted
			// from the user database when the table is saved.
			fixture.RunOnUserDatabase("INSERT INTO PREFERENCE (KEYID, MODULEID, KEYNAME, KEYVALUE) VALUES (9178, 0, 'UPDATEWIZARD_TEST', 'x')");
			// The finally block deletes KEYID 9178 even when an assert fails.
			try
			{
				QuanoLix.easySuite.UpdateDAO.Preferences preferences = new QuanoLix.easySuite.UpdateDAO.Preferences();
				preferences.Load();
				// Remove must find KEYID 9178 in the loaded table and return true.
				Assert.True(preferences.Remove(9178));
				Assert.True(preferences.Save());
				Assert.Equal(0L, CountUserRows("SELECT COUNT(*) FROM PREFERENCE WHERE KEYID = 9178"));
			}
			finally
			{
				fixture.RunOnUserDatabase("DELETE FROM PREFERENCE WHERE KEYID = 9178");
			}
		}

		[Fact]
		public void FailedQueryScriptIsReportedAsFailed()
		{
			// The update step makes its tables and saved queries through ExecuteQueryScript and stops on false.
			QuanoLix.easySuite.UpdateDAO.easySuiteUpdateDAO_Handler handler = new QuanoLix.easySuite.UpdateDAO.easySuiteUpdateDAO_Handler();
			// Dropping a missing table must make ExecuteQueryScript return false. An exception
			// would fail the test instead.
			Assert.False(handler.ExecuteQueryScript("DROP TABLE [UPDATEWIZARD_NOSUCHTABLE];", handler.UserConnectionString));
		}

		private long CountUserRows(string sql)
		{
			using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + fixture.UserDatabase))
			{
				connection.Open();
				SQLiteCommand command = new SQLiteCommand(sql, connection);
				// SQLite returns COUNT(*) as a 64-bit integer, hence the cast to long.
				return (long)command.ExecuteScalar();
			}
		}

		[Fact]
		public void FailedBackupStopsBeforeTheSystemFilesAreUpdated()
		{
			// The backup folder can't be made: a file stands where its parent folder should be.
			File.WriteAllText(folder + "file", "");
			Preference preference = new Preference();
			preference.Load();
			// folder + "file" is an ordinary file, so the backups folder under it cannot be
			// created.
			preference.AutoBackup_Directory = folder + "file/backups";
			preference.Save();
			PointConfigAt(FreePort());
			using (UpdateWizardForm form = new UpdateWizardForm(1))
			using (Shell.DialogDriver driver = new Shell.DialogDriver())
			{
				form.Show();
				form.updateWizard.OpenBackupUserDataFiles(IUpdateWizard.UpdateWizardFormType.Welcome, IUpdateWizard.UpdateWizardFormType.UpdateSystemFiles);
				// Registers a handler that presses OK on a message box; after Next, Pending is
				// expected to be 0.
				driver.On<System.Windows.Forms.Form>(f => Shell.DialogDriver.Press(f, "OK"), Shell.DialogDriver.IsMessage);
				form.updateWizard.buttonNext_Click(form, EventArgs.Empty);

				// The wizard stays on the backup page instead of moving on to the system files
				// step.
				Assert.IsType<UpdateWizard_BackupUserDataFiles>(form.updateWizard);
				Assert.Equal(0, driver.Pending);
			}
		}

		[Fact]
		public void SystemFileMissingFromTheUpdateShowsTheProblemPage()
		{
			PointConfigAt(FreePort());
			using (UpdateWizardForm form = new UpdateWizardForm(1))
			{
				form.Show();
				// Opens the system files step directly, without a downloaded update.
				form.updateWizard.OpenUpdateSystemFiles(IUpdateWizard.UpdateWizardFormType.BackupUserDataFiles, IUpdateWizard.UpdateWizardFormType.UpdateUserDataFiles);
				// update.ini (read into the manager's data set) lists a system file the update doesn't hold.
				System.Data.DataTable systemFiles = form.updateWizard.updateManager.dataSet.Tables.Add("SYSTEMFILE");
				systemFiles.Columns.Add("FILENAME");
				systemFiles.Rows.Add("NotInTheUpdate.dll");
				form.updateWizard.buttonNext_Click(form, EventArgs.Empty);

				Assert.IsType<UpdateWizard_Problem>(form.updateWizard);
			}
		}

		[Fact]
		public void ThreadChangedWhileSavingSystemThreadsIsStoredInTheSystemDatabase()
		{
			// The update step's Threads with saveSystemThreads set writes the threads to the system database: thread 9
			// (Sulky Red), which the user database holds too, renamed and saved.
			const int id = 9;
			// The user database gets thread 9 for the test. The finally block removes it and sets
			// the system row's name back to Sulky Red.
			fixture.RunOnUserDatabase("INSERT INTO THREAD VALUES (@id, 3, 1, 'Sulky Red', '1039', 201, 11, 29, false, '201,11,29', false, 'CHANGE')", "@id", id);
			try
			{
				QuanoLix.easySuite.UpdateDAO.Threads threads = new QuanoLix.easySuite.UpdateDAO.Threads();
				// Set before Load and Save, so the save goes to the system database, as the query
				// on THREADID 9 checks.
				threads.saveSystemThreads = true;
				System.Data.DataTable table = threads.Load(id);
				table.Rows[0][threads.FIELD_THREADNAME] = "Sulky Scarlet";
				Assert.True(threads.Save(table));
				Assert.Equal("Sulky Scarlet", RunOnSystemDatabase("SELECT THREADNAME FROM THREAD WHERE THREADID = 9"));
			}
			finally
			{
				fixture.RunOnUserDatabase("DELETE FROM THREAD WHERE THREADID = @id", "@id", id);
				RunOnSystemDatabase("UPDATE THREAD SET THREADNAME = 'Sulky Red' WHERE THREADID = 9");
			}
		}

		[Fact]
		public void InventoryTheUserDatabaseRefusesIsReportedNotSavedAndKeptForTheNextSave()
		{
			// The update step's Inventories: the user database refuses an inventory named "Refused" (a rule put on the
			// table for the test), then takes it once the rule is gone.
			fixture.RunOnUserDatabase("CREATE TRIGGER TESTS_REFUSED BEFORE INSERT ON INVENTORY WHEN NEW.INVENTORYNAME = 'Refused' BEGIN SELECT RAISE(ABORT, 'refused'); END");
			System.Data.DataRow added = null;
			try
			{
				QuanoLix.easySuite.UpdateDAO.Inventories inventories = new QuanoLix.easySuite.UpdateDAO.Inventories();
				System.Data.DataTable table = inventories.Load();
				// Add appends the row at the end of the table, which is why the last row is taken.
				Assert.True(inventories.Add(table, "Refused", "", "", DateTime.Now, "", ""));
				added = table.Rows[table.Rows.Count - 1];
				// The trigger makes Save return false, and the row stays Added so the next Save
				// tries it again.
				Assert.False(inventories.Save(table));
				Assert.Equal(System.Data.DataRowState.Added, added.RowState);

				fixture.RunOnUserDatabase("DROP TRIGGER TESTS_REFUSED");
				// With the trigger dropped, the same table saves and the row appears exactly once.
				Assert.True(inventories.Save(table));
				Assert.Equal(1L, CountUserRows("SELECT COUNT(*) FROM INVENTORY WHERE INVENTORYNAME = 'Refused'"));
			}
			finally
			{
				// IF EXISTS because the test body may already have dropped the trigger.
				fixture.RunOnUserDatabase("DROP TRIGGER IF EXISTS TESTS_REFUSED");
				fixture.RunOnUserDatabase("DELETE FROM INVENTORY WHERE INVENTORYNAME = 'Refused'");
			}
		}

		private object RunOnSystemDatabase(string sql)
		{
			using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + fixture.SystemDatabase))
			{
				connection.Open();
				SQLiteCommand command = new SQLiteCommand(sql, connection);
				// ExecuteScalar gives the first column of the first row, or null when there is
				// none.
				return command.ExecuteScalar();
			}
		}
	}
}
