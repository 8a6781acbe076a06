using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.IOFunctions;
using QuanoLix.easySuite.Tests.Database;
using QuanoLix.easySuite.Views.ActivationWizard;
using QuanoLix.easySuite.Views.ModuleSelecterView;
using Xunit;
using Preference = QuanoLix.easySuite.ConfigDAO.Preference;
using Trials = QuanoLix.easySuite.ConfigDAO.Trials;

namespace QuanoLix.easySuite.Tests.Shell
{
	/// <summary>
	/// The suite's start as a user starts it, in this process (on the test's display), through FormeasySuite and its
	/// ModuleManager on databases made from schema/*.sql, with the server stand-ins the start-up update check talks to:
	/// the main window comes up with the module selector; each module is chosen from the selector or the Modules
	/// menu, goes through the licence check as a trial and opens; the window layout saved at closing is restored at
	/// the next start; an expired trial keeps its module from opening.
	/// </summary>
	[Collection("Database")]
	public class StartTests
	{
		private static readonly int[] MODULES = { 1, 2, 3, 5, 6, 7, 19 };
		private static readonly string[] MODULETYPES = { "easyThread", "easyEmbFile", "easyProject", "easyFabric", "easyQuiltPattern", "easyWebsite", "easySewingPattern" };

		private readonly DatabaseFixture fixture;

		public StartTests(DatabaseFixture fixture)
		{
			this.fixture = fixture;
		}

		[Fact]
		public void StartShowsTheSelectorAndEachModuleOpensFromTheSelectorOrTheModulesMenu()
		{
			SetStartPreferences(0);
			using (new ServerStandIns(fixture))
			using (DialogDriver driver = new DialogDriver())
			using (FormeasySuite suite = new FormeasySuite())
			{
				suite.Show();
				Application.DoEvents();

				ModuleSelecterForm selecter = suite.MdiChildren.OfType<ModuleSelecterForm>().Single();
				Button[] buttons = Find<Button>(selecter).Where(b => b.Name.StartsWith("buttonModule")).ToArray();
				Assert.Equal(MODULES.Length, buttons.Length);
				Assert.Null(suite.CurrentModule);

				// Errors logged before (by earlier tests) don't count.
				NewErrors();
				for (int i = 0; i < MODULES.Length; i++)
				{
					driver.On<ActivationWizardForm>(ContinueTrial);
					if (i % 2 == 0)
					{
						buttons.Single(b => (int)b.Tag == MODULES[i]).PerformClick();
					}
					else
					{
						MenuItem modules = suite.Menu.MenuItems.Cast<MenuItem>().Single(m => m.Text == "&Modules");
						modules.MenuItems.Cast<MenuItem>().Single(m => m.Text == ModuleName(MODULES[i])).PerformClick();
					}
					Application.DoEvents();

					Assert.Equal(0, driver.Pending);
					NoNewErrors();
					Assert.NotNull(suite.CurrentModule);
					Assert.Equal(MODULETYPES[i], suite.CurrentModule.GetType().Name);
					Assert.Equal(MODULES[i], suite.CurrentModuleID);
					Assert.Equal(MODULES[i], suite.Tag);
					Assert.Equal(QuanoLix.easySuite.easyModules.easyModule.Mode.FreeTrial, suite.CurrentModule.currentMode);
					Assert.True(suite.panelOptions.Controls.Count > 0);
				}
				suite.Close();
			}
		}

		[Fact]
		public void ExpiredTrialKeepsTheModuleFromOpening()
		{
			const int QUILTPATTERNS = 6;
			// The module's trial began 40 days ago (its trial file, written as TrialManager writes it, under a name
			// of this test's own); the period is 30 days.
			string trialFile = "eos-tests-" + Guid.NewGuid().ToString("N") + ".trl";
			Trials trials = new Trials();
			trials.Load();
			Assert.True(trials.Change(QUILTPATTERNS, QUILTPATTERNS, 30, false, trialFile, false));
			Assert.True(trials.Save());
			string trialPath = new UpdateDAO.Config_System().Directory_TrialFile + "\\" + trialFile;
			new FileFunctions().SaveFile(trialPath, new CommonConvertFunctions().ConvertDateTimeToString(DateTime.Now.AddDays(-40)), true);

			SetStartPreferences(0);
			try
			{
				using (new ServerStandIns(fixture))
				using (DialogDriver driver = new DialogDriver())
				using (FormeasySuite suite = new FormeasySuite())
				{
					suite.Show();
					Application.DoEvents();
					bool trialOffered = true;
					string daysLeft = null;
					driver.On<ActivationWizardForm>(wizard =>
					{
						trialOffered = wizard.radioButtonUseTrialVersion.Enabled;
						daysLeft = StartTests.Find<Label>(wizard).Single(l => l.Text.Contains("days left")).Text;
						wizard.Close();
					});

					Assert.False(suite.OpenModule(QUILTPATTERNS));

					Assert.Equal(0, driver.Pending);
					Assert.False(trialOffered);
					Assert.Equal("There are 0 days left in the trial period.", daysLeft);
					Assert.Null(suite.CurrentModule);
					Assert.NotEqual(QUILTPATTERNS, suite.CurrentModuleID);
					Assert.Single(suite.MdiChildren.OfType<ModuleSelecterForm>());
					Assert.True(Convert.ToBoolean(new Trials().Find(QUILTPATTERNS)[trials.FIELD_TRIALISEXPIRED]));
					suite.Close();
				}
			}
			finally
			{
				new FileFunctions().DeleteFile(trialPath);
				trials = new Trials();
				trials.Load();
				trials.Change(QUILTPATTERNS, QUILTPATTERNS, 30, false, "easyQuiltPatterns.trl", false);
				trials.Save();
			}
		}

		[Fact]
		public void ClosingSavesTheWindowLayoutAndTheNextStartRestoresIt()
		{
			SetStartPreferences(0);
			using (new ServerStandIns(fixture))
			{
				using (FormeasySuite suite = new FormeasySuite())
				{
					suite.Show();
					Application.DoEvents();
					suite.WindowState = FormWindowState.Normal;
					suite.Location = new System.Drawing.Point(40, 30);
					suite.Size = new System.Drawing.Size(900, 700);
					suite.panelOptions.Width = 250;
					Application.DoEvents();
					suite.Close();
				}

				Preference saved = new Preference();
				saved.LoadByModule(0, true);
				Assert.Equal("{X=40,Y=30}", saved.MainWindow_Location);
				Assert.Equal("{Width=900, Height=700}", saved.MainWindow_Size);
				Assert.Equal("normal", saved.MainWindow_WindowState.ToLower());
				Assert.StartsWith("{Width=250,", saved.MainWindow_PanelSize);

				using (FormeasySuite suite = new FormeasySuite())
				{
					suite.Show();
					Application.DoEvents();
					Assert.Equal(new System.Drawing.Point(40, 30), suite.Location);
					Assert.Equal(new System.Drawing.Size(900, 700), suite.Size);
					Assert.Equal(250, suite.panelOptions.Width);
					suite.Close();
				}
			}
		}

		/// <summary>Fails with the errors the suite has logged since the last call, if any.</summary>
		private void NoNewErrors()
		{
			string errors = NewErrors();
			Assert.True(errors.Length == 0, errors);
		}

		private string NewErrors()
		{
			string log = fixture.UserDirectory + "Logs/EasyOrganizerSuite.log";
			string text = File.Exists(log) ? File.ReadAllText(log) : "";
			string errors = string.Join("\n", text.Substring(Math.Min(logLength, text.Length)).Split('\n')
				.Where(line => line.Contains("ERROR - ") || line.Contains("DESCRIPTION:") || line.Contains(" at QuanoLix")).ToArray());
			logLength = text.Length;
			// A module's first trial start hands its welcome page to the desktop, which Mono refuses (README, Under
			// Mono): that one error is expected, and no other.
			List<string> entries = Regex.Split(errors, "(?=ERROR - )").Where(entry => entry.Contains("ERROR - ")).ToList();
			int welcome = entries.FindIndex(entry => entry.Contains("Cannot find the specified file")
				&& entry.Split('\n').First(line => line.Contains(" at ")).Contains("TrialManager.openWelcomeWebsitePage"));
			if (welcome >= 0 && Type.GetType("Mono.Runtime") != null)
			{
				entries.RemoveAt(welcome);
			}
			return string.Join("\n", entries);
		}

		private int logLength;

		internal static void ContinueTrial(ActivationWizardForm wizard)
		{
			Assert.True(wizard.radioButtonUseTrialVersion.Enabled);
			wizard.radioButtonUseTrialVersion.Checked = true;
			wizard.buttonNext.PerformClick();
		}

		private static string ModuleName(int moduleID)
		{
			return new ConfigDAO.Modules().Find(moduleID)["MODULENAME"].ToString();
		}

		/// <summary>The start's own preferences: the default module, and no backup or update check due.</summary>
		internal static void SetStartPreferences(int defaultModuleID)
		{
			Preference preference = new Preference();
			preference.LoadByModule(0, true);
			preference.DefaultModuleID = defaultModuleID;
			preference.Save();
		}

		internal static T[] Find<T>(Control parent) where T : Control
		{
			return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Find<Control>(c))).OfType<T>().ToArray();
		}
	}
}
