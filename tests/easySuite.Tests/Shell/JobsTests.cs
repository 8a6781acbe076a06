using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QuanoLix.easySuite.Tests.Database;
using QuanoLix.easySuite.Views.AboutView;
using QuanoLix.easySuite.Views.ActivationWizard;
using QuanoLix.easySuite.Views.CheckForUpdatesWizard;
using QuanoLix.easySuite.Views.SendEmailView;
using QuanoLix.easySuite.Views.UnhandledExceptionView;
using Xunit;

namespace QuanoLix.easySuite.Tests.Shell
{
	/// <summary>
	/// The shell's own jobs as a user starts them from the suite's menus with a module open (easyFabrics), through
	/// FormeasySuite, the module's menu classes and the shell's dialogs, with the server stand-ins started by the
	/// test: the about box, check for updates by hand and at start, the edition upgrade, e-mail to support and the
	/// error report through the SMTP stand-in, and their failure paths.
	/// </summary>
	[Collection("Database")]
	public class JobsTests
	{
		/// <summary>
		/// Module IDs as SetCurrentModule and CurrentModuleID use them; EMBFILE is the same 2 that
		/// CoreRulesTests uses.
		/// </summary>
		private const int THREADS = 1;
		private const int EMBFILE = 2;
		private const int FABRICS = 5;
		private const int QUILTPATTERNS = 6;
		private readonly DatabaseFixture fixture;

		public JobsTests(DatabaseFixture fixture)
		{
			this.fixture = fixture;
		}

		[Fact]
		public void AboutShowsTheProgramVersionAndBuild()
		{
			using (new ServerStandIns(fixture))
			using (DialogDriver driver = new DialogDriver())
			using (FormeasySuite suite = StartWithModule(driver, FABRICS))
			{
				string labels = null;
				driver.On<AboutForm>(about =>
				{
					// The label texts are joined with "|" so each Contains check below can find
					// its line anywhere in the about box.
					labels = string.Join("|", StartTests.Find<Label>(about).Select(l => l.Text).ToArray());
					about.Close();
				});
				ClickMenu(suite, "&Help", "About");
				// No pending handler means the about box appeared and was closed by the handler.
				Assert.Equal(0, driver.Pending);
				Assert.Contains("easyFabrics™", labels);
				Assert.Contains("Version 5.0", labels);
				Assert.Contains("Build 5000", labels);
				suite.Close();
			}
		}

		[Fact]
		public void CheckForUpdatesByHandFindsNoUpdateWhenTheServerHasNoNewerBuild()
		{
			using (new ServerStandIns(fixture))
			using (DialogDriver driver = new DialogDriver())
			using (FormeasySuite suite = StartWithModule(driver, FABRICS))
			{
				string result = null;
				driver.On<CheckForUpdatesWizardForm>(wizard =>
				{
					Assert.Contains("Easy Organizer Suite", wizard.labelCurrentProcess.Text);
					wizard.buttonNext.PerformClick();
					result = wizard.labelCurrentProcess.Text;
					wizard.Close();
				});
				ClickMenu(suite, "&Help", "Check For Updates...");
				Assert.Equal(0, driver.Pending);
				Assert.StartsWith("You have the most current version of Easy Organizer Suite", result);
				suite.Close();
			}
		}

		[Fact]
		public void UpgradeOpensTheOpenModulesWizardOnceAndContinuingTheTrialKeepsTheTrial()
		{
			using (new ServerStandIns(fixture))
			using (DialogDriver driver = new DialogDriver())
			using (FormeasySuite suite = StartWithModule(driver, EMBFILE))
			{
				// This handler answers the wizard opened by switching to THREADS, and DoEvents
				// lets that switch finish before the upgrade click.
				driver.On<ActivationWizardForm>(StartTests.ContinueTrial);
				suite.SetCurrentModule(THREADS);
				Application.DoEvents();
				System.Collections.Generic.List<int> wizards = new System.Collections.Generic.List<int>();
				Action<ActivationWizardForm> continueTrial = wizard =>
				{
					wizards.Add(wizard.currentModuleID);
					StartTests.ContinueTrial(wizard);
				};
				// Two handlers are queued although one wizard is expected: a second wizard would
				// also be recorded in wizards, so the equality check fails if the upgrade opens it
				// twice or for another module.
				driver.On(continueTrial).On(continueTrial);
				ClickMenu(suite, "&Help", "Upgrade To Standard Edition...");
				Assert.Equal(new[] { THREADS }, wizards);
				// Continuing the trial leaves the module in FreeTrial mode.
				Assert.Equal(QuanoLix.easySuite.easyModules.easyModule.Mode.FreeTrial, suite.CurrentModule.currentMode);
				suite.Close();
			}
		}

		[Fact]
		public void StartUpCheckDownloadsTheNewerBuildDatesTheCheckAndTheUpdateClosesTheSuite()
		{
			SetPreference("AUTOUPDATEDAYS", "7");
			SetPreference("AUTOUPDATELASTCHECKED", "1/1/2020");
			using (new ServerStandIns(fixture, "5001"))
			using (DialogDriver driver = new DialogDriver())
			{
				string offer = null;
				string downloaded = null;
				driver.On<CheckForUpdatesWizardForm>(wizard =>
				{
					offer = wizard.labelTitle.Text + "|" + wizard.labelDescription.Text + "|" + wizard.labelCurrentProcess.Text;
					wizard.buttonNext.PerformClick();
					// The download folder is read after Next has run the download, and the zip is
					// looked for there below.
					downloaded = wizard.defaultDownloadFolderName;
					// As the unzip page does once it has started the update (its unzip waits a minute).
					wizard.Close();
					// CloseOwner closes the suite as the update does, so it is already disposed
					// when DoEvents returns.
					wizard.CloseOwner();
				});
				using (FormeasySuite suite = new FormeasySuite())
				{
					suite.Show();
					Application.DoEvents();
					Assert.True(suite.IsDisposed);
				}
				Assert.Contains("5001", offer);
				Assert.True(new Controllers.IOFunctions.FileFunctions().IsExistingFile(downloaded + "EOSUpdate.zip"), offer);
				// The last-checked date is stored as today in month/day/year form without leading
				// zeros, in the invariant culture.
				Assert.Equal(DateTime.Today.ToString("M/d/yyyy", System.Globalization.CultureInfo.InvariantCulture), GetPreference("AUTOUPDATELASTCHECKED"));
			}
		}

		[Fact]
		public void EmailToSupportReachesTheMailServerAndAFailedSendIsReported()
		{
			using (ServerStandIns servers = new ServerStandIns(fixture))
			using (DialogDriver driver = new DialogDriver())
			using (FormeasySuite suite = StartWithModule(driver, FABRICS))
			{
				driver.On<SendEmailForm>(form =>
				{
					form.textBoxFrom.Text = "quilter@example.org";
					form.textBoxMessage.Text = "The chart does not print.";
					form.textBoxDescription.Text = "Printing a fabric chart shows nothing.";
					form.textBoxSteps.Text = "Open a chart, File > Print.";
					form.textBoxErrorMessage.Text = "None.";
					form.checkBoxAttachLogFiles.Checked = true;
					form.buttonSend.PerformClick();
				});
				ClickMenu(suite, "&Help", "Send Email To Support...");
				Assert.Equal(0, driver.Pending);
				// Single fails unless exactly one mail has arrived.
				string mail = servers.Mail().Single();
				Assert.Contains("X-Recipients: <support@easyorganizersuite.zz>", mail);
				Assert.Contains("From: quilter@example.org", mail);
				Assert.Contains("Printing a fabric chart shows nothing.", mail);
				Assert.Contains("filename=EasyOrganizerSuite.log", mail);

				// With the mail server gone the send fails, and the user is told so.
				ServerStandIns.PointConfigAt(fixture.SystemDatabase, "http://127.0.0.1:" + servers.WebPort + "/", ServerStandIns.FreePort().ToString());
				string shown = null;
				driver.On<SendEmailForm>(form =>
				{
					form.textBoxFrom.Text = "quilter@example.org";
					form.textBoxMessage.Text = "Again.";
					form.textBoxDescription.Text = "Again.";
					form.buttonSend.PerformClick();
				}).On<Form>(box =>
				{
					shown = MessageText(box);
					box.Close();
				}, DialogDriver.IsMessage);
				ClickMenu(suite, "&Help", "Send Email To Support...");
				Assert.Equal(0, driver.Pending);
				Assert.StartsWith("There was a problem sending your email to Support.", shown);
				// Still one mail: the failed send added none.
				Assert.Single(servers.Mail());
				suite.Close();
			}
		}

		[Fact]
		public void ErrorReportShowsItsDetailsAndContentsAndIsSentWithTheLog()
		{
			using (ServerStandIns servers = new ServerStandIns(fixture))
			using (DialogDriver driver = new DialogDriver())
			{
				// An error is logged first, so the report's contents and the attached log hold its
				// text.
				new Controllers.Logger.ErrorLogger().LogError("JobsTests", "ErrorReport", "A failure to report", "");
				string details = null;
				string contents = null;
				// Handlers are queued in the order the forms are expected: the report opens its
				// details, the details open the technical contents, that view closes, and the
				// report is met again to send it.
				driver.On<UnhandledException>(report => Click(report, "linkLabelDetails"))
					.On<ViewReportDetails>(view =>
					{
						details = string.Join("|", StartTests.Find<Label>(view).Select(l => l.Text).ToArray());
						Click(view, "linkLabelTechnicalInfo");
					})
					.On<ViewReportContents>(view =>
					{
						contents = StartTests.Find<TextBox>(view).Single().Text;
						view.Close();
					})
					.On<UnhandledException>(report => StartTests.Find<Button>(report).Single(b => b.Text == "Send Error Report").PerformClick());
				using (UnhandledException report = new UnhandledException())
				{
					// ShowDialog blocks while the queued handlers act on the forms it opens.
					report.ShowDialog();
				}
				Assert.Equal(0, driver.Pending);
				Assert.Contains("Easy Organizer Suite", details);
				Assert.Contains("A failure to report", contents);
				string mail = servers.Mail().Single();
				Assert.Contains("Subject: Fatal Error - Report Attached", mail);
				// The trial mode and the log in the mail come from the program's own state, not
				// from anything entered here.
				Assert.Contains("My Version Mode is: Trial", mail);
				Assert.Contains("filename=EasyOrganizerSuite.log", mail);
			}
		}

		[Fact]
		public void ViewAndWindowMenusHideTheLeftPanelAndTileTheCharts()
		{
			using (new ServerStandIns(fixture))
			using (DialogDriver driver = new DialogDriver())
			using (FormeasySuite suite = StartWithModule(driver, THREADS))
			{
				ClickMenu(suite, "&Window", "&New Window");
				ClickMenu(suite, "&Window", "&New Window");
				ClickMenu(suite, "&Window", "Tile &Vertical");
				// The module's own form is left out, so only the two new chart windows are
				// compared; vertical tiling puts them side by side, with the same top and
				// different lefts.
				Form[] charts = suite.MdiChildren.Where(f => f.Visible && f != suite.CurrentModule).ToArray();
				Assert.Equal(2, charts.Length);
				Assert.Equal(charts[0].Top, charts[1].Top);
				Assert.NotEqual(charts[0].Left, charts[1].Left);

				// The same item toggles the panel: the first click hides it and the second shows
				// it again.
				ClickMenu(suite, "&View", "View &Available Threads Panel");
				Assert.False(suite.panelOptions.Visible);
				ClickMenu(suite, "&View", "View &Available Threads Panel");
				Assert.True(suite.panelOptions.Visible);
				suite.Close();
			}
		}

		[Fact]
		public void AModuleOpenedAgainActsOnceOnItsOwnChartsFromTheSuitesMenus()
		{
			using (new ServerStandIns(fixture))
			using (DialogDriver driver = new DialogDriver())
			using (FormeasySuite suite = StartWithModule(driver, QUILTPATTERNS))
			{
				// One continue-trial handler for each of the two module switches that follow.
				driver.On<ActivationWizardForm>(StartTests.ContinueTrial).On<ActivationWizardForm>(StartTests.ContinueTrial);
				// The suite's one "on the Web" item, which each module names anew (easyEmbFile leaves it the suite's).
				Func<string> onTheWeb = () => suite.Menu.MenuItems.Cast<MenuItem>().Single(m => m.Text == "&Help")
					.MenuItems.Cast<MenuItem>().Single(m => m.Text.EndsWith("on the Web")).Text;
				suite.SetCurrentModule(THREADS);
				Assert.Equal("easyThreads™ on the Web", onTheWeb());
				// Opening QUILTPATTERNS again after THREADS is the reopening under test, and
				// DoEvents lets it settle before the type check.
				suite.SetCurrentModule(QUILTPATTERNS);
				Application.DoEvents();
				var module = Assert.IsType<QuanoLix.easySuite.easyModules.easyQuiltPatterns.easyQuiltPattern>(suite.CurrentModule);

				ClickMenu(suite, "&File", "&New");
				var chart = module.openChartsManager.currentChart;
				string name = "Reopened " + Guid.NewGuid().ToString("N").Substring(0, 6);
				chart.currentForm.textBoxName.Text = name;
				CheckedListBox categories = chart.currentForm.checkedListBoxQuiltPatternCategoryItems;
				categories.SetItemChecked(categories.Items.IndexOf("My Quilt Patterns"), true);
				ClickMenu(suite, "&File", "&Save");
				var patterns = new QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO.QuiltPatterns();
				// The pattern is found by its unique name and must carry the open chart's ID,
				// showing the save acted on this chart.
				Assert.Equal(chart.currentID, Convert.ToInt32(patterns.Find(patterns.Load(), name)[patterns.FIELD_QUILTPATTERNID]));

				// One backup form, the open module's: a second (a closed copy's handler) would be left unanswered.
				driver.On<QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.BackupRecoveryView.BackupRecoveryForm>(f => f.Close());
				ClickMenu(suite, "&Tools", "&Backup/Recover...");
				Assert.Equal(0, driver.Pending);
				driver.On<ActivationWizardForm>(StartTests.ContinueTrial);
				suite.SetCurrentModule(EMBFILE);
				// easyEmbFile leaves the item with the suite's own text, so the name that
				// easyQuiltPatterns set must not remain.
				Assert.Equal("on the Web", onTheWeb());
				suite.Close();
			}
		}

		[Fact]
		public void StartBacksTheUserDatabaseUpWhenTheBackupIsDue()
		{
			// A folder unique to this run, so the check below sees only the backup this start
			// wrote.
			string backups = Path.Combine(fixture.Root, "backups-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(backups);
			// The old values are kept so the finally block can put both back for later tests.
			string days = GetPreference("AUTOBACKUPDAYS"), directory = GetPreference("AUTOBACKUP_DIRECTORY");
			SetPreference("AUTOBACKUPDAYS", "99999");
			SetPreference("AUTOBACKUP_DIRECTORY", backups);
			try
			{
				using (new ServerStandIns(fixture))
				using (FormeasySuite suite = new FormeasySuite())
				{
					suite.Show();
					Application.DoEvents();
					suite.Close();
				}
				// The backup keeps the user database's file name.
				Assert.True(File.Exists(Path.Combine(backups, "EOSUser.accdb")));
			}
			finally
			{
				SetPreference("AUTOBACKUPDAYS", days);
				SetPreference("AUTOBACKUP_DIRECTORY", directory);
			}
		}

		/// <summary>Starts the suite with the module selector and opens the module as a trial.</summary>
		internal static FormeasySuite StartWithModule(DialogDriver driver, int moduleID)
		{
			// With DEFAULTMODULEID 0 no module opens at start, so the module is opened through
			// SetCurrentModule below.
			SetPreference("DEFAULTMODULEID", "0");
			FormeasySuite suite = new FormeasySuite();
			suite.Show();
			Application.DoEvents();
			// Queued before SetCurrentModule because that call opens the activation wizard;
			// choosing the trial and Next opens the module.
			driver.On<ActivationWizardForm>(wizard =>
			{
				wizard.radioButtonUseTrialVersion.Checked = true;
				wizard.buttonNext.PerformClick();
			});
			suite.SetCurrentModule(moduleID);
			Application.DoEvents();
			Assert.Equal(moduleID, suite.CurrentModuleID);
			return suite;
		}

		/// <summary>Sets one of the suite's own preferences (module 0) in the user database.</summary>
		internal static void SetPreference(string name, string value)
		{
			ConfigDAO.Preference preference = new ConfigDAO.Preference();
			preference.LoadByModule(0, true);
			// Single throws unless exactly one of the suite's preference rows has this key, so a
			// misspelt name fails at once.
			System.Data.DataRow row = preference.currentDataTable.Select(preference.FIELD_KEYNAME + " = '" + name + "'").Single();
			row[preference.FIELD_KEYVALUE] = value;
			preference.Save();
		}

		internal static string GetPreference(string name)
		{
			ConfigDAO.Preference preference = new ConfigDAO.Preference();
			preference.LoadByModule(0, true);
			return preference.currentDataTable.Select(preference.FIELD_KEYNAME + " = '" + name + "'").Single()[preference.FIELD_KEYVALUE].ToString();
		}

		internal static void ClickMenu(Form form, string menu, string item)
		{
			// Menu texts are compared exactly, ampersand accelerators included.
			MenuItem top = form.Menu.MenuItems.Cast<MenuItem>().Single(m => m.Text == menu);
			MenuItem entry = top.MenuItems.Cast<MenuItem>().FirstOrDefault(m => m.Text == item);
			// The failure message lists the menu's items, so a renamed item shows what is there
			// instead.
			Assert.True(entry != null, menu + " holds no " + item + ": " + string.Join("|", top.MenuItems.Cast<MenuItem>().Select(m => m.Text).ToArray()));
			// A disabled or hidden item fails here, since PerformClick would not act as a user
			// can.
			Assert.True(entry.Enabled && entry.Visible, menu + " > " + item + " is not available");
			entry.PerformClick();
			// DoEvents runs the work the click queued, dialogs included, before the caller
			// asserts.
			Application.DoEvents();
		}

		/// <summary>Clicks a link label of the form, as the user does.</summary>
		internal static void Click(Form form, string linkLabelName)
		{
			LinkLabel link = StartTests.Find<LinkLabel>(form).Single(l => l.Name == linkLabelName);
			// OnLinkClicked is not public, so it is called through reflection with the label's
			// first link, raising LinkClicked as a user's click would.
			typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
		}

		/// <summary>The text of a message box (Mono's MessageBoxForm keeps it in a field).</summary>
		internal static string MessageText(Form box)
		{
			FieldInfo field = box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
			// Falls back to the form's title where the type has no such field.
			return field == null ? box.Text : (string)field.GetValue(box);
		}

		[Fact]
		public void RefusingTheModuleChosenAndThenTheOneBeforeItShowsTheSelectorInsteadOfAskingAgain()
		{
			using (new ServerStandIns(fixture))
			using (DialogDriver driver = new DialogDriver())
			using (FormeasySuite suite = StartWithModule(driver, THREADS))
			{
				// The user closes the wizard of the module chosen and then that of the module open before; a third
				// wizard would ask again for the module before.
				driver.On<ActivationWizardForm>(wizard => wizard.Close()).On<ActivationWizardForm>(wizard => wizard.Close())
					.On<ActivationWizardForm>(StartTests.ContinueTrial);
				suite.SetCurrentModule(QUILTPATTERNS);
				Application.DoEvents();
				// One handler left shows that no third wizard was asked for.
				Assert.Equal(1, driver.Pending);
				// No module is open, and exactly one selector is among the MDI children.
				Assert.Null(suite.CurrentModule);
				Assert.Single(suite.MdiChildren.OfType<QuanoLix.easySuite.Views.ModuleSelecterView.ModuleSelecterForm>());
				suite.Close();
			}
		}

		[Fact]
		public void ChoosingAModuleFromTheModulesMenuKeepsTheWindowWhereTheUserPutIt()
		{
			using (new ServerStandIns(fixture))
			using (DialogDriver driver = new DialogDriver())
			using (FormeasySuite suite = StartWithModule(driver, THREADS))
			{
				// Normal state lets the location and size set here take effect, and they must be
				// unchanged after the module switch.
				suite.WindowState = FormWindowState.Normal;
				suite.Location = new System.Drawing.Point(70, 50);
				suite.Size = new System.Drawing.Size(880, 660);
				Application.DoEvents();
				driver.On<ActivationWizardForm>(StartTests.ContinueTrial);
				// The menu item is found by the module's stored MODULENAME.
				ClickMenu(suite, "&Modules", new ConfigDAO.Modules().Find(QUILTPATTERNS)["MODULENAME"].ToString());
				Assert.Equal(QUILTPATTERNS, suite.CurrentModuleID);
				Assert.Equal(new System.Drawing.Point(70, 50), suite.Location);
				Assert.Equal(new System.Drawing.Size(880, 660), suite.Size);
				suite.Close();
			}
		}

		[Fact]
		public void AHusDesignWithMoreThan127ColoursListsEveryColour()
		{
			// A HUS file: its magic 5B AF C8 00, 9 stitches, 130 colours (0x82), the colour table at 42 to 302,
			// then one two-byte entry per colour (palette index 1 to 30, in turn).
			byte[] header = new byte[42];
			new byte[] { 0x5B, 0xAF, 0xC8, 0x00, 9, 0, 0, 0, 130, 0, 0, 0, 42, 0, 0x2E, 0x01 }.CopyTo(header, 0);
			MemoryStream hus = new MemoryStream();
			hus.Write(header, 0, header.Length);
			for (int i = 0; i < 130; i++)
			{
				// Palette index i % 30 + 1 repeats every 30 entries: entry 0 and entry 30 both get
				// 1 and entry 1 gets 2, so threads[0] must equal threads[30] while threads[1]
				// differs.
				hus.WriteByte((byte)(i % 30 + 1));
				hus.WriteByte(0);
			}
			string folder = Path.Combine(fixture.Root, "hus-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			string path = Path.Combine(folder, "wreath.hus");
			File.WriteAllBytes(path, hus.ToArray());

			// The viewer as the modules make it, with the converter the shell creates.
			using (QuanoLix.easySuite.Views.EmbroideryDesignView.EmbroideryDesignForm viewer = new QuanoLix.easySuite.Views.EmbroideryDesignView.EmbroideryDesignForm((QuanoLix.easySuite.easyModules.easyModule)null, new D7DiscIO.clsDiscIOClass()))
			{
				ConfigDAO.EmbroideryDesignModel design = viewer.GetEmbroideryDesignFromFile(path);
				Assert.NotNull(design);
				object[] threads = design.EmbroideryDesignThreads.ToArray();
				// All 130 colours must be listed, more than the 127 of the test's name.
				Assert.Equal(130, threads.Length);
				Assert.Equal("0,0,0", threads[0]);
				Assert.Equal("0,0,255", threads[1]);
				Assert.Equal("0,0,0", threads[30]);
			}
		}
	}
}
