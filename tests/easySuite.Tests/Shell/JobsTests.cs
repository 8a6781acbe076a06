using System;
using System.Linq;
using System.Windows.Forms;
using QuanoLix.easySuite.Tests.Database;
using QuanoLix.easySuite.Views.AboutView;
using QuanoLix.easySuite.Views.ActivationWizard;
using Xunit;

namespace QuanoLix.easySuite.Tests.Shell
{
	/// <summary>
	/// The shell's own jobs as a user starts them from the suite's menus with a module open, through FormeasySuite,
	/// the module's menu classes and the shell's dialogs, with the server stand-ins started by the test.
	/// </summary>
	[Collection("Database")]
	public class JobsTests
	{
		private readonly DatabaseFixture fixture;

		public JobsTests(DatabaseFixture fixture)
		{
			this.fixture = fixture;
		}

		[Fact]
		public void AboutShowsTheModulesVersionAndTheTrialUser()
		{
			using (ServerStandIns servers = new ServerStandIns(fixture))
			using (DialogDriver driver = new DialogDriver())
			using (FormeasySuite suite = StartWithModule(driver, 5))
			{
				string product = null;
				driver.On<AboutForm>(about =>
				{
					product = string.Join("|", StartTests.Find<Label>(about).Select(l => l.Text).ToArray());
					about.Close();
				});
				ClickMenu(suite, "&Help", "About");
				Assert.Equal(0, driver.Pending);
				Assert.Contains("easyFabrics", product);
				Assert.Contains("Version 5.0", product);
				Assert.Contains("Build 5000", product);
				suite.Close();
			}
		}

		/// <summary>Starts the suite with the module selector and opens the module as a trial.</summary>
		internal static FormeasySuite StartWithModule(DialogDriver driver, int moduleID)
		{
			ConfigDAO.Preference preference = new ConfigDAO.Preference();
			preference.LoadByModule(0, true);
			preference.DefaultModuleID = 0;
			preference.Save();

			FormeasySuite suite = new FormeasySuite();
			suite.Show();
			Application.DoEvents();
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

		internal static void ClickMenu(Form form, string menu, string item)
		{
			MenuItem top = form.Menu.MenuItems.Cast<MenuItem>().Single(m => m.Text == menu);
			MenuItem entry = top.MenuItems.Cast<MenuItem>().First(m => m.Text == item);
			Assert.True(entry.Enabled && entry.Visible, menu + " > " + item + " is not available");
			entry.PerformClick();
			Application.DoEvents();
		}
	}
}
