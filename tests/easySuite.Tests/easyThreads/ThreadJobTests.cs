using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easyThreads;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.MenuUtility;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.FindReplaceView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.MasterChartView;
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

		[Fact]
		public void NewAndMasterChartOpenWhileTheInventoryIsOpen()
		{
			// A saved chart of Green, and Blue matched by Poppy.
			string path = Path.Combine(fixture.UserDirectory, "charts", "Daisies.etc");
			DesignCharts designCharts = new DesignCharts();
			DataTable details = designCharts.Load(0, 1, path);
			Assert.True(designCharts.Add(details, "Daisies", "", "", "", "", "", "", DateTime.Now, "", "", path));
			Assert.True(designCharts.Save(details));
			DesignChartThreads designChartThreads = new DesignChartThreads();
			DataTable rows = designChartThreads.Load(0, 1, path, false);
			Assert.True(designChartThreads.Add(rows, 0, 1, 3, 0, 0));
			Assert.True(designChartThreads.Add(rows, 0, 1, 4, 2, 6));
			Assert.True(designChartThreads.Save(rows));

			run((suite, module, driver) =>
			{
				// View > My Inventory, then File > New opens a new thread chart (T3, T15).
				((ViewMenu)module.viewMenuUtility).menuItemViewInventory.PerformClick();
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				Assert.Equal(IChartView.ChartTypes.DesignChart, module.openChartsManager.currentChartView.currentChartType);

				// Tools > Create Master Thread Chart of the saved chart: a new chart with its threads (T27).
				driver.On<MasterChart>(f =>
				{
					StartTests.Find<ListBox>(f).Single().Items.Add(path);
					DialogDriver.Press(f, "Create");
				});
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsCreateMasterThreadChart.PerformClick();
				IDatagridView master = module.openChartsManager.currentChartView.currentDatagridView;
				Assert.Equal(new[] { 3, 4 }, master.CurrentDataView.Cast<DataRowView>().Select(r => Convert.ToInt32(r[master.COLUMNNAME_THREADID])).ToArray());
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
