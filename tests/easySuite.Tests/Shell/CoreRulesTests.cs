/*
 * Checks the core's configuration, licensing and design-chart rules by calling the core's classes
 * directly against the databases and user folders that DatabaseFixture provides. Most tests first
 * build their own state, such as a trial entry and file, licence rows or a design chart file under
 * a unique name. They then read that state back through the same classes the program uses. Tests
 * that change shared settings put them back in a finally block. The key test borrows
 * JobsTests.MessageText to read the message boxes that DialogDriver answers.
 */
using System;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.Controllers.ActivationController;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.IOFunctions;
using QuanoLix.easySuite.Tests.Database;
using QuanoLix.easySuite.UpdateDAO;
using Xunit;
using Trials = QuanoLix.easySuite.ConfigDAO.Trials;

namespace QuanoLix.easySuite.Tests.Shell
{
	/// <summary>
	/// The rules the core's jobs rest on, through the core's own classes on databases made from schema/*.sql: the
	/// config handler's conversions, the activation key check, the trial's days left and the service agreement's
	/// expiry by package.
	/// </summary>
	[Collection("Database")]
	public class CoreRulesTests
	{
		/// <summary>
		/// Shared with every class in the "Database" collection, whose tests xUnit runs one at a
		/// time, so a setting a test changes and restores before ending is not seen by another
		/// test.
		/// </summary>
		private readonly DatabaseFixture fixture;

		public CoreRulesTests(DatabaseFixture fixture)
		{
			this.fixture = fixture;
		}

		[Fact]
		public void ConfigHandlerConvertsStoredTextToValuesAndBack()
		{
			easySuiteConfigDAO_Handler handler = new easySuiteConfigDAO_Handler();
			// Upper-case "TRUE" and "1" both read as true, "yes" reads as false, and writing true
			// produces lower-case "true".
			Assert.True(handler.ConvertStringToBoolean("TRUE"));
			Assert.True(handler.ConvertStringToBoolean("1"));
			Assert.False(handler.ConvertStringToBoolean("yes"));
			Assert.Equal("true", handler.ConvertBooleanToString(true));
			Assert.Equal(12, handler.ConvertStringToInt("12"));
			// Text that is not a whole number, such as "12a", yields 0 instead of throwing, so a
			// caller cannot tell it from a stored 0.
			Assert.Equal(0, handler.ConvertStringToInt("12a"));
			// Empty text yields 1 January 1970 rather than an exception.
			Assert.Equal(new DateTime(1970, 1, 1), handler.ConvertStringToDateTime(""));
			// A shortcut written out and read back is the same value, and text naming no shortcut
			// falls back to Alt0.
			Assert.Equal(Shortcut.CtrlS, handler.ConvertStringToShortCut(handler.ConvertShortCutToString(Shortcut.CtrlS)));
			Assert.Equal(Shortcut.Alt0, handler.ConvertStringToShortCut("nothing"));
			// Passing true doubles each apostrophe, as SQL string literals need, and passing false
			// reverses it, turning O''Brien back into O'Brien.
			Assert.Equal("O''Brien", handler.ConvertSpecialCharacters("O'Brien", true));
			Assert.Equal("O'Brien", handler.ConvertSpecialCharacters("O''Brien", false));
			Assert.Equal(500043, handler.GetNextID(42, null, null, null));
		}

		[Fact]
		public void KeysOfTheWrongShapeAreRefusedWithTheInvalidKeyMessage()
		{
			ActivationKeyManager keys = new ActivationKeyManager(1);
			using (DialogDriver driver = new DialogDriver())
			{
				// One message slot and one queued handler per refused key, three in all; each
				// handler records the box's text and answers OK.
				string[] messages = new string[3];
				for (int i = 0; i < messages.Length; i++)
				{
					// n copies i because a C# for loop's variable is shared by every iteration;
					// the handlers run after the loop has ended with i at 3, and without the copy
					// they would all write past the end of messages.
					int n = i;
					driver.On<Form>(f => { messages[n] = JobsTests.MessageText(f); f.DialogResult = DialogResult.OK; }, DialogDriver.IsMessage);
				}
				// Too few fields for the module's format; a service agreement key of no package; a key whose fields
				// have the format's shape and count but numbers where the format has letters.
				Assert.False(keys.verifyActivationKey("ABCDE-12345", (int)ActivationManager.ActivationType.Product));
				Assert.False(keys.verifyActivationKey("AAAAA-AAAAA-AAAAA-AAAAA-69AAA-AAAAA", (int)ActivationManager.ActivationType.ServiceAgreement));
				Assert.False(keys.verifyActivationKey("11111-11111-11111-11111-64111-11111", (int)ActivationManager.ActivationType.Product));
				// With no handler left, three message boxes appeared for the three refusals, and
				// the next line checks that each one held the invalid-key text.
				Assert.Equal(0, driver.Pending);
				Assert.All(messages, m => Assert.Contains("This is not a valid", m));
			}
		}

		[Fact]
		public void TrialDaysLeftCountDownFromTheTrialFilesDateAndEndTheTrialAtZero()
		{
			// Module ID whose trial entry is changed; TrialManager below must be given the same
			// number.
			const int EMBFILE = 2;
			string trialFile = "eos-tests-" + Guid.NewGuid().ToString("N") + ".trl";
			Trials trials = new Trials();
			trials.Load();
			// Points the module's trial entry at a uniquely named file so the dates written here
			// cannot clash with the default file; with the 30 here, ten days used leaves the 20
			// asserted below.
			Assert.True(trials.Change(EMBFILE, EMBFILE, 30, false, trialFile, false));
			Assert.True(trials.Save());
			string trialPath = new Config_System().Directory_TrialFile + "\\" + trialFile;
			try
			{
				// The file holds the trial's start date as text: dated ten days back, the trial
				// has 30 - 10 = 20 days left and has not expired.
				new FileFunctions().SaveFile(trialPath, new CommonConvertFunctions().ConvertDateTimeToString(DateTime.Today.AddDays(-10)), true);
				Assert.Equal(20, new TrialManager(EMBFILE).TrialDaysLeft);
				Assert.False(new TrialManager(EMBFILE).TrialExpired);

				// Thirty days back leaves 30 - 30 = 0, and at zero the manager reports the trial
				// expired.
				new FileFunctions().SaveFile(trialPath, new CommonConvertFunctions().ConvertDateTimeToString(DateTime.Today.AddDays(-30)), true);
				Assert.Equal(0, new TrialManager(EMBFILE).TrialDaysLeft);
				Assert.True(new TrialManager(EMBFILE).TrialExpired);
			}
			finally
			{
				new FileFunctions().DeleteFile(trialPath);
				// A fresh Trials object reloads the stored entries before the module's default
				// file name is put back, so later tests find the trial as it was.
				trials = new Trials();
				trials.Load();
				trials.Change(EMBFILE, EMBFILE, 30, false, "easyEmbFile.trl", false);
				trials.Save();
			}
		}

		[Fact]
		public void ServiceAgreementExpiresByItsPackagesDays()
		{
			Licenses licenses = new Licenses();
			DataTable table = licenses.Load();
			DateTime never = new DateTime(2000, 1, 1);
			// All three agreements are activated 400 days ago: Gold never lapses, Silver's 720
			// days have not run out (400 < 720), and package 3's 365 days have (400 > 365).
			DateTime activated = DateTime.Now.AddDays(-400);
			// Gold (1) never expires, Silver (2) runs 720 days, any other package 365 days.
			for (int package = 1; package <= 3; package++)
			{
				Assert.True(licenses.Add(table, package, "", never, "", 0, "", never, "", package, "", activated, "", 0, "", never, ""));
			}
			Assert.False(licenses.IsExpired(1));
			Assert.False(licenses.IsExpired(2));
			Assert.True(licenses.IsExpired(3));
			// An ID with no agreement is reported as not expired.
			Assert.False(licenses.IsExpired(99));
		}

		[Fact]
		public void CompactingTheUserDatabaseWhileAnotherProgramLocksItLeavesTheDatabaseInPlace()
		{
			QuanoLix.easySuite.ConfigDAO.UserPreferences preferences = new QuanoLix.easySuite.ConfigDAO.UserPreferences();
			// The count is checked to be non-zero so the final comparison shows the rows survived,
			// rather than comparing two empty tables.
			int before = preferences.Load(null).Rows.Count;
			Assert.True(before > 0);

			// Another program holds the database locked, so the compaction fails.
			using (System.Data.SQLite.SQLiteConnection connection = new System.Data.SQLite.SQLiteConnection("Data Source=" + fixture.UserDatabase))
			{
				connection.Open();
				// BEGIN EXCLUSIVE takes SQLite's exclusive lock for this connection, so the
				// compaction cannot use the file while it runs.
				using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand("BEGIN EXCLUSIVE", connection))
				{
					command.ExecuteNonQuery();
				}
				new QuanoLix.easySuite.DALController.DALManager().CompactDatabase();
				// The rollback comes only after the compaction, so the lock is held throughout it,
				// and the rollback releases the lock without changing any data.
				using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand("ROLLBACK", connection))
				{
					command.ExecuteNonQuery();
				}
			}

			Assert.True(System.IO.File.Exists(fixture.UserDatabase));
			Assert.Equal(before, preferences.Load(null).Rows.Count);
		}

		[Fact]
		public void ABoldItalicFontStyleIsReadBackBoldAndItalic()
		{
			CommonConvertFunctions convert = new CommonConvertFunctions();
			System.Drawing.FontStyle boldItalic = System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic;
			// A flags enum's ToString writes this value as "Bold, Italic", so the converter must
			// read the comma-separated list to get both flags back.
			Assert.Equal(boldItalic, convert.ConvertFontStyle(boldItalic.ToString()));
		}

		[Fact]
		public void ADesignChartsColumnLayoutSavedAgainStaysOneColumnsBlock()
		{
			// A saved design chart whose grid column layout (the easyThreads defaults) is saved, loaded and saved again,
			// as closing the chart after a column resize does each time.
			string path = System.IO.Path.Combine(fixture.UserDirectory, "charts", "Layout-" + Guid.NewGuid().ToString("N") + ".etc");
			QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.DesignCharts designCharts = new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.DesignCharts();
			DataTable details = designCharts.Load(0, 1, path);
			Assert.True(designCharts.Add(details, "Layout", "", "", "", "", "", "", DateTime.Now, "", "", path));
			Assert.True(designCharts.Save(details));
			// Two rounds, each with a fresh DesignChartColumns loading the file written by the
			// round before, saving widths 120 and then 121 so each save has a change to write.
			for (int save = 0; save < 2; save++)
			{
				QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.DesignChartColumns columns = new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.DesignChartColumns();
				DataTable layout = columns.Load(0, 1, path);
				Assert.True(layout.Rows.Count > 0);
				layout.Rows[0][columns.FIELD_COLUMNWIDTH] = 120 + save;
				Assert.True(columns.Save(layout));
			}

			System.Xml.XmlDocument design = new System.Xml.XmlDocument();
			design.LoadXml(new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.easyThreadsSystemUserDAO_Handler().GetChartXML(path, false));
			// Exactly one COLUMNS element and none nested inside another means each save replaced
			// the block instead of wrapping or repeating it.
			Assert.Equal(1, design.SelectNodes("//COLUMNS").Count);
			Assert.Equal(0, design.SelectNodes("//COLUMNS/COLUMNS").Count);
		}

		[Fact]
		public void ADesignChartsColumnNamedWithAnApostropheAndAnAmpersandIsSavedAndReadBack()
		{
			// A design chart's column renamed "Maker's Shade & Name", then the layout saved.
			string path = System.IO.Path.Combine(fixture.UserDirectory, "charts", "Names-" + Guid.NewGuid().ToString("N") + ".etc");
			QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.DesignCharts designCharts = new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.DesignCharts();
			DataTable details = designCharts.Load(0, 1, path);
			Assert.True(designCharts.Add(details, "Names", "", "", "", "", "", "", DateTime.Now, "", "", path));
			Assert.True(designCharts.Save(details));
			QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.DesignChartColumns columns = new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.DesignChartColumns();
			DataTable layout = columns.Load(0, 1, path);
			Assert.True(layout.Rows.Count > 0);
			// The mapping name is read before the rename; it stays the same and is used to find
			// the column in the saved XML, while the display name is what changes.
			string mappingName = layout.Rows[0][columns.FIELD_COLUMNMAPPINGNAME].ToString();
			layout.Rows[0][columns.FIELD_COLUMNNAME] = "Maker's Shade & Name";
			Assert.True(columns.Save(layout));

			System.Xml.XmlDocument design = new System.Xml.XmlDocument();
			design.LoadXml(new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.easyThreadsSystemUserDAO_Handler().GetChartXML(path, false));
			System.Xml.XmlNode column = design.SelectSingleNode("//COLUMN[@COLUMNMAPPINGNAME='" + mappingName + "']");
			Assert.NotNull(column);
			// XmlDocument unescapes attribute values, so getting the exact original text back
			// shows the apostrophe and ampersand survived being written to the file.
			Assert.Equal("Maker's Shade & Name", column.Attributes["COLUMNNAME"].Value);
		}

		[Fact]
		public void ADesignChartWhoseTitleHoldsABareApostropheOpensWithItsTitle()
		{
			// A saved design chart "Tom's Roses" whose file holds the apostrophe as typed, as a file written by hand or
			// by an older version does.
			string path = System.IO.Path.Combine(fixture.UserDirectory, "charts", "Roses-" + Guid.NewGuid().ToString("N") + ".etc");
			QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.DesignCharts designCharts = new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.DesignCharts();
			DataTable details = designCharts.Load(0, 1, path);
			Assert.True(designCharts.Add(details, "Tom's Roses", "", "", "", "", "", "", DateTime.Now, "", "", path));
			Assert.True(designCharts.Save(details));
			QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.easyThreadsSystemUserDAO_Handler handler = new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.easyThreadsSystemUserDAO_Handler();
			string design = handler.GetChartXML(path, false);
			// This is the stored form the handler's own save gives the title; the file is then
			// rewritten with a plain apostrophe in its place.
			Assert.Contains("Tomapos;s Roses", design);
			Assert.True(handler.SaveFile(path, design.Replace("Tomapos;s Roses", "Tom's Roses")));

			QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.DesignCharts opened = new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.DesignCharts();
			// A new DesignCharts opens the rewritten file; one row carrying the plain title shows
			// the bare apostrophe neither stops loading nor gets altered.
			DataTable chart = opened.Load(0, 1, path);
			Assert.Equal(1, chart.Rows.Count);
			Assert.Equal("Tom's Roses", chart.Rows[0][opened.FIELD_DESIGNCHARTNAME].ToString());
		}
	}
}
