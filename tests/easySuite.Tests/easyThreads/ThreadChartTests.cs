using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.Controllers.UndoRedoManager;
using QuanoLix.easySuite.easyModules.easyThreads;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.UndoRedoManager;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.CustomizeColumnsView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;
using QuanoLix.easySuite.Tests.Database;
using QuanoLix.easySuite.Tests.Shell;
using Xunit;

namespace QuanoLix.easySuite.Tests.easyThreads
{
	/// <summary>
	/// Thread charts through the grids the chart windows show (the DatagridView classes) and the chart file they save
	/// (DesignCharts): threads added to a new chart and saved are in its .etc file when it is opened again (T3, T4, T12,
	/// T22); a system table's grid shows the rows of the brand its info panel chose (T32, T34).
	/// </summary>
	[Collection("Database")]
	public class ThreadChartTests
	{
		private readonly DatabaseFixture fixture;
		// The module the chart windows belong to, as the module selector makes it (not shown).
		private readonly easyThread module = new easyThread(null, null, 0, null, null, null, null, null);
		private readonly List<Form> forms = new List<Form>();

		public ThreadChartTests(DatabaseFixture fixture)
		{
			this.fixture = fixture;
			// What the module manager hands the module: the grids paint their cells in the suite preference's fonts
			// and their check boxes with the pictures of the program's images/ folder.
			module.systemPreference = new QuanoLix.easySuite.ConfigDAO.Preference();
			module.systemPreference.LoadByModule(0, true);
			module.systemConfig_System = new QuanoLix.easySuite.UpdateDAO.Config_System();
			module.systemConfig_System.Load();
		}

		[Fact]
		public void ThreadsAddedToANewChartAreInItsFileWhenItIsOpenedAgain()
		{
			string path = Path.Combine(fixture.UserDirectory, "charts", "Roses.etc");

			// The chart's details (its info panel) and its rows (its grid), as a new chart window saves them.
			DesignCharts designCharts = new DesignCharts();
			DataTable details = designCharts.Load(0, 1, path);
			Assert.True(designCharts.Add(details, "Roses", "Spring", "Ann", "", "", "", "", DateTime.Now, "", "", path));
			Assert.True(designCharts.Save(details));

			DesignChartDatagridView grid = OpenGrid(path);
			grid.AddRow(1, 1);
			grid.AddRow(1, 3);
			grid.AddRow(2, 6);
			grid.AddMatch(0, 6);
			Assert.Equal(3, grid.CurrentDataView.Count);
			Assert.True(grid.Save());
			Assert.True(File.Exists(path));

			DesignChartDatagridView reopened = OpenGrid(path);
			Assert.Equal(3, reopened.CurrentDataView.Count);
			DataRowView first = reopened.CurrentDataView[0];
			Assert.Equal("Red", first[reopened.COLUMNNAME_THREADNAME].ToString());
			Assert.Equal(6, Convert.ToInt32(first[reopened.COLUMNNAME_MATCHTHREADID]));
			Assert.Equal("Roses", new DesignCharts().Load(0, 1, path).Rows[0][designCharts.FIELD_DESIGNCHARTNAME].ToString());

			// A row deleted and the chart saved again is gone from the file.
			reopened.CurrentRowIndex = 1;
			reopened.DeleteRow();
			Assert.True(reopened.Save());
			Assert.Equal(2, OpenGrid(path).CurrentDataView.Count);

			// Edit > Undo after Tools > Delete Row brings the row back with its own thread and match (T11): the
			// entry the grid records for the module's undo handler, which reads the row's values by position.
			DesignChartDatagridView chart = OpenGrid(path);
			chart.CurrentRowIndex = 0;
			object deletedID = chart.CurrentDataView[0][chart.COLUMNNAME_ROWID];
			string undoData = chart.getUndoMetaData() + chart.getUndoDataForSelectedRows();
			chart.DeleteRow();
			Assert.Single(chart.CurrentDataView);
			UndoRedoHandler undoRedo = new UndoRedoHandler(new OpenChartsManager { currentChartView = ChartOf(chart) });
			undoRedo.AddToUndoList((IUndoRedoHandler.ActionType)chart.undoRedo_ActionIndex_DeleteRow, undoData);
			undoRedo.Undo(null, EventArgs.Empty);
			Assert.Equal(2, chart.CurrentDataView.Count);
			DataRowView restored = null;
			foreach (DataRowView row in chart.CurrentDataView)
			{
				restored = row[chart.COLUMNNAME_ROWID].Equals(deletedID) ? row : restored;
			}
			Assert.Equal(1, Convert.ToInt32(restored[chart.COLUMNNAME_THREADID]));
			Assert.Equal(6, Convert.ToInt32(restored[chart.COLUMNNAME_MATCHTHREADID]));

			// Tools > Customize Columns: the user steps to the thread's Name column and renames it; the grid's Name
			// column takes the name, its Brand column keeps its own (T25).
			using (DialogDriver driver = new DialogDriver().On<CustomizeColumnsForm>(form =>
			{
				for (int i = 0; i < 10 && form.textBoxName.Text != "Name"; i++)
				{
					form.buttonNextColumn.PerformClick();
				}
				form.textBoxName.Text = "Thread Name";
				form.buttonOK.PerformClick();
			}))
			using (CustomizeColumnsForm customize = new CustomizeColumnsForm(ChartOf(chart), null))
			{
				customize.ShowDialog();
			}
			Assert.Equal("Thread Name", chart.dgTableStyle.GridColumnStyles[chart.COLUMNNAME_THREADNAME].HeaderText);
			Assert.Equal("Brand", chart.dgTableStyle.GridColumnStyles[chart.COLUMNNAME_THREADBRANDDISPLAYNAME].HeaderText);
		}

		[Fact]
		public void MatchPickedInTheMatchesChartIsAcceptedIntoTheRow()
		{
			// Tools > Show Matches on a chart's Red row: the matches of the other brands, the closest first (T20).
			DesignChartDatagridView grid = OpenGrid(Path.Combine(fixture.UserDirectory, "charts", "Poppies.etc"));
			grid.AddRow(1, 1);
			Application.DoEvents();
			// The Red row just added (the grid also lists the rows of chart 0 already in the user database).
			int red = grid.CurrentDataView.Count - 1;
			grid.CurrentRowIndex = red;
			((CurrencyManager)grid.BindingContext[grid.DataSource, grid.DataMember]).Position = red;
			MatchingThreadChartView matches = new MatchingThreadChartView(0, null, null, module, grid);
			forms.Add(matches);
			Assert.True(matches.LoadChart(0));
			Application.DoEvents();
			IDatagridView matchGrid = matches.currentDatagridView;
			Assert.Equal(6, Convert.ToInt32(matchGrid.CurrentDataView[0][matchGrid.COLUMNNAME_THREADID]));

			// The user picks Cherry and accepts it: the row's match is Cherry.
			int cherry = -1;
			for (int i = 0; i < matchGrid.CurrentDataView.Count; i++)
			{
				if (Convert.ToInt32(matchGrid.CurrentDataView[i][matchGrid.COLUMNNAME_THREADID]) == 5)
				{
					cherry = i;
				}
			}
			Assert.True(cherry > 0);
			// As the user's click on the row does: the grid's current cell and its binding's position.
			matchGrid.CurrentRowIndex = cherry;
			((CurrencyManager)matchGrid.BindingContext[matchGrid.DataSource, matchGrid.DataMember]).Position = cherry;
			matches.buttonAcceptMatch.PerformClick();
			Application.DoEvents();
			Assert.Equal(5, Convert.ToInt32(grid.CurrentDataView[red][grid.COLUMNNAME_MATCHTHREADID]));
		}

		[Fact]
		public void SystemTableGridShowsTheRowsOfTheChosenParent()
		{
			ThreadDatagridView threads = new ThreadDatagridView("THREAD", null, module);
			threads.Load();
			Show(threads);
			threads.ApplyFilter(2, false);
			Assert.Equal(4, threads.CurrentDataView.Count);
			// The shown grid draws the filtered rows (its binding is refreshed after the filter changes).
			Assert.True(threads.GetCellBounds(3, 0).Height > 0);

			CategoryItemDatagridView colourFamilies = new CategoryItemDatagridView("CATEGORYITEM", null, module);
			colourFamilies.Load();
			Show(colourFamilies);
			colourFamilies.ApplyFilter(1, false);
			Assert.Equal(4, colourFamilies.CurrentDataView.Count);
		}

		private DesignChartDatagridView OpenGrid(string path)
		{
			DesignChartDatagridView grid = new DesignChartDatagridView("DESIGNCHARTTHREAD", null, module);
			grid.currentFilePath = path;
			grid.Load(0, 1);
			Show(grid);
			return grid;
		}

		// The thread chart window the menus act on (the module's current chart).
		private IChartView ChartOf(IDatagridView grid)
		{
			IChartView chart = new IChartView();
			forms.Add(chart);
			chart.currentDatagridView = grid;
			chart.currentChartTypeID = grid.CurrentChartTypeID;
			chart.currentChartIndex = grid.CurrentChartIndex;
			chart.currentChartType = IChartView.ChartTypes.DesignChart;
			return chart;
		}

		private void Show(Control grid)
		{
			Form form = new Form();
			forms.Add(form);
			form.Controls.Add(grid);
			form.Show();
			Application.DoEvents();
		}

		[Fact]
		public void CustomizeColumnsShowsAColumnWiderThanItsSpinnerAtTheSpinnersLimit()
		{
			// The user has dragged the chart's Name column wider than the dialog's width box goes (500), then steps to
			// it in Tools > Customize Columns and renames it: the box shows its limit and the new name reaches the grid.
			DesignChartDatagridView chart = OpenGrid(Path.Combine(fixture.UserDirectory, "charts", "Irises.etc"));
			chart.AddRow(1, 1);
			chart.dgTableStyle.GridColumnStyles[chart.COLUMNNAME_THREADNAME].Width = 600;
			decimal shownWidth = -1;
			using (DialogDriver driver = new DialogDriver().On<CustomizeColumnsForm>(form =>
			{
				for (int i = 0; i < 10 && form.textBoxName.Text != "Name"; i++)
				{
					form.buttonNextColumn.PerformClick();
				}
				shownWidth = form.numericUpDownWidth.Value;
				form.textBoxName.Text = "Thread Name";
				form.buttonOK.PerformClick();
			}))
			using (CustomizeColumnsForm customize = new CustomizeColumnsForm(ChartOf(chart), null))
			{
				customize.ShowDialog();
			}
			Assert.Equal(500m, shownWidth);
			Assert.Equal("Thread Name", chart.dgTableStyle.GridColumnStyles[chart.COLUMNNAME_THREADNAME].HeaderText);
		}

		[Fact]
		public void AChartThatDoesNotLoadGivesBackItsSlotAndTheChartBeforeItStaysCurrent()
		{
			// File > New, then a thread chart window that cannot load (one without the controller that reads its data;
			// an unnamed type opens the window it is given): the open fails, the new chart stays current and the failed
			// window holds no slot, so a later open of its type builds a new window instead of switching to it.
			ModuleJobs.Run<easyThread>(fixture, 1, (suite, module, driver) =>
			{
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				OpenChartsManager charts = module.openChartsManager;
				IChartView opened = charts.currentChartView;
				IChartView failed = new DesignChartChartView(0, null, suite, module) { chartController = null };
				charts.currentChartView = failed;
				Assert.False(charts.OpenChart((int)IChartView.ChartTypes.Unknown, "", "", "", ""));
				Assert.Same(opened, charts.currentChartView);
				Assert.DoesNotContain(failed, charts.openedCharts);
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
			});
		}

		[Fact]
		public void PrintOfPagesFromTwoOrThreeHoldsTheRowThePrintOfAllPagesStartsThatPageWith()
		{
			// File > Print, All, OK (three pages of rows, the columns that do not fit on pages after them); then File >
			// Print, Pages from 2 to 2, OK, and from 3 to 3.
			string[] printed = PrintedThreadsTable("Zz Rows 150", null, "2", "3");
			Func<string, string> firstRow = page => System.Text.RegularExpressions.Regex.Match(page, @"Zz Row \d{3}").Value;
			string[] all = printed[0].Split('\f');
			Assert.Contains(firstRow(all[1]), printed[1]);
			Assert.Contains(firstRow(all[2]), printed[2]);
		}

		[Fact]
		public void PrintOfAllPagesOfATableTwoPagesWidePrintsTheColumnsThatDoNotFitForEveryRow()
		{
			// File > Print, All, OK: three pages of rows, then three of the same rows with the columns that do not fit,
			// where the second strip began at the third page's first row.
			string[] all = PrintedThreadsTable("Zz Strips 150", new string[] { null })[0].Split('\f');
			Assert.Equal(7, all.Length);
			Assert.Equal(new[] { "Variegated", "Variegated", "Variegated" }, all.Skip(3).Take(3).Select(page => page.Contains("Variegated") ? "Variegated" : page));
		}

		/// <summary>
		/// A brand of 150 threads Zz Row 001 to Zz Row 150 (more than three pages), shown by Tools > System Tables >
		/// Threads and printed by File > Print with the pages given (from and to; null for All): the text of each print.
		/// </summary>
		private string[] PrintedThreadsTable(string brand, params string[] pages)
		{
			Brands brandsData = new Brands();
			DataTable brands = brandsData.Load();
			Assert.True(brandsData.Add(brands, 2, brand, brand, 6, 7, 8, "", true));
			Assert.True(brandsData.Save(brands));
			int brandID = Convert.ToInt32(brands.Rows[brands.Rows.Count - 1][brandsData.FIELD_BRANDID]);
			Threads threadsData = new Threads();
			DataTable threads = threadsData.LoadByBrand(brandID);
			for (int n = 1; n <= 150; n++)
			{
				Assert.True(threadsData.Add(threads, brandID, 1, "Zz Row " + n.ToString("000"), "1", 1, 2, 3, false, "1,2,3"));
			}
			Assert.True(threadsData.Save(threads));
			List<string> texts = new List<string>();
			ModuleJobs.Run<easyThread>(fixture, 1, (suite, module, driver) =>
			{
				((QuanoLix.easySuite.easyModules.easyThreads.Controllers.MenuUtility.ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesThreads.PerformClick();
				module.openChartsManager.currentChartView.currentInfoPanelView.comboBox.SelectedItem = brand;
				foreach (string page in pages)
				{
					// (A second apart from the PDF before, which the printer's folder is searched past.)
					System.Threading.Thread.Sleep(1500);
					DateTime printed = DateTime.Now;
					driver.On<Form>(f =>
					{
						StartTests.Find<RadioButton>(f).Single(r => r.Text.Replace("&", "") == (page == null ? "All" : "Pages")).Checked = true;
						foreach (TextBox box in StartTests.Find<TextBox>(f).Where(b => page != null && b.Parent.Text == "Print range"))
						{
							box.Text = page;
						}
						DialogDriver.Press(f, "OK");
					}, f => f.Text == "Print");
					module.fileMenuUtility.menuItemFilePrint.PerformClick();
					texts.Add(QuanoLix.easySuite.Tests.easyEmbFile.EmbFileJobTests.PrintedPage(printed, "Zz Row"));
				}
			});
			return texts.ToArray();
		}

		[Fact]
		public void MoveThreadsToolbarButtonOpensTheMoveThreadsWindow()
		{
			// The toolbar's Move Threads button on a chart's row opens the Move Threads window, as Tools > Move
			// Threads does (T24).
			ModuleJobs.Run<easyThread>(fixture, 1, (suite, module, driver) =>
			{
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IDatagridView grid = module.openChartsManager.currentChartView.currentDatagridView;
				grid.AddRow(1, 1);
				grid.UnselectAllRows();
				grid.SetCurrentRow(0);
				QuanoLix.easySuite.easyModules.easyThreads.Controllers.MenuUtility.ToolsMenu tools =
					(QuanoLix.easySuite.easyModules.easyThreads.Controllers.MenuUtility.ToolsMenu)module.toolsMenuUtility;
				tools.toolBar_ButtonClick(tools.parentToolBar, new ToolBarButtonClickEventArgs(tools.toolBarButtonToolsMoveThreads));
				Form move = null;
				foreach (Form form in Application.OpenForms)
				{
					move = form is QuanoLix.easySuite.easyModules.easyThreads.Views.MoveRowView.MoveRowForm ? form : move;
				}
				Assert.NotNull(move);
				move.Close();
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
			});
		}
	}
}
