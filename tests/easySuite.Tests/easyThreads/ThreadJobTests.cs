using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easyThreads;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.MenuUtility;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.FindReplaceView;
using QuanoLix.easySuite.Tests.Database;
using QuanoLix.easySuite.Tests.Shell;
using Xunit;

namespace QuanoLix.easySuite.Tests.easyThreads
{
	/// <summary>
	/// easyThreads' jobs as a user runs them: the suite starts on the module (as a trial) and the module's own menu
	/// items and dialogs are used on its charts, on databases made from schema/*.sql.
	/// </summary>
	[Collection("Database")]
	public class ThreadJobTests
	{
		private readonly DatabaseFixture fixture;

		public ThreadJobTests(DatabaseFixture fixture)
		{
			this.fixture = fixture;
		}

		[Fact]
		public void FindNextGoesOnPastAMatchInAComboBoxColumn()
		{
			run((suite, module, driver) =>
			{
				// Edit > Find on the Threads table: "3" as a whole word is Green's ID, then Blue's colour family (a
				// combo box column); Find Next goes on from there (T13).
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesThreads.PerformClick();
				IDatagridView grid = module.openChartsManager.currentChartView.currentDatagridView;
				((EditMenu)module.editMenuUtility).menuItemEditFind.PerformClick();
				FindReplaceForm find = Application.OpenForms.OfType<FindReplaceForm>().Single();
				StartTests.Find<ComboBox>(find).First().Text = "3";
				StartTests.Find<CheckBox>(find).Single(c => c.Text.Replace("&", "") == "Match whole word").Checked = true;
				Func<string> found = () =>
				{
					DialogDriver.Press(find, "Find Next");
					return grid.CurrentDataView[Enumerable.Range(0, grid.CurrentDataView.Count).Single(grid.IsSelected)]["THREADNAME"].ToString();
				};
				Assert.Equal("Green", found());
				Assert.Equal("Blue", found());
				DialogDriver.Press(find, "Find Next");
				find.Close();
			});
		}

		/// <summary>
		/// Starts the suite on this module as a user does, answering the licence wizard with the trial, runs the job
		/// and closes the suite; a chart left with changes is not saved.
		/// </summary>
		private void run(Action<FormeasySuite, easyThread, DialogDriver> job)
		{
			ModuleJobs.Run<easyThread>(fixture, 1, (suite, module, driver) =>
			{
				job(suite, module, driver);
				for (int i = 0; i < 3; i++)
				{
					driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
				}
			});
		}
	}
}
