using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easyThreads;
using QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.ImportController;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.MenuUtility;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.ModuleController;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.FindReplaceView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ImportThreadSetView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.MasterChartView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.MoveRowView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ShoppingListView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.SortView;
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
				driver.On<Form>(f => DialogDriver.Press(f, "OK"), DialogDriver.IsMessage);
				DialogDriver.Press(find, "Find Next");
				find.Close();
			});
		}

		[Fact]
		public void FindNextOfAMissingTextSaysSoAndTheGridGoesOn()
		{
			run((suite, module, driver) =>
			{
				// Edit > Find on the Threads table: Find Next of "Purple", in no row, says it was not found, and the grid still
				// shows its four rows (T13).
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesThreads.PerformClick();
				DataGrid grid = (DataGrid)module.openChartsManager.currentChartView.currentDatagridView;
				((EditMenu)module.editMenuUtility).menuItemEditFind.PerformClick();
				FindReplaceForm find = Application.OpenForms.OfType<FindReplaceForm>().Single();
				StartTests.Find<ComboBox>(find).First().Text = "Purple";
				driver.On<Form>(f => DialogDriver.Press(f, "OK"), DialogDriver.IsMessage);
				DialogDriver.Press(find, "Find Next");
				Assert.Equal(0, driver.Pending);
				Assert.Equal(4, grid.VisibleRowCount);
				find.Close();
			});
		}

		[Fact]
		public void ReplaceAndReplaceAllInTheThreadsTableWriteEveryMatchToTheEndOfTheSearchAndSaveStoresThem()
		{
			// A brand Zz Cotona 30 of Robison-Anton, its first, a middle and its last thread Cotona Sky, Cotona Lemon and
			// Cotona Mint, more than the grid shows at once.
			int brandID = brandOfThreads("Zz Cotona 30", "Cotona Sky", "Zz 1", "Zz 2", "Zz 3", "Cotona Lemon", "Zz 4", "Zz 5", "Zz 6", "Cotona Mint");
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Threads, Zz Cotona 30; Edit > Replace, Cotona by Kotona: Replace twice, then
				// Replace All to the end of the search, its two messages' OK; Close; File > Save (T13, T32).
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesThreads.PerformClick();
				IChartView chart = module.openChartsManager.currentChartView;
				chart.currentInfoPanelView.comboBox.SelectedItem = "Zz Cotona 30";
				driver.On<FindReplaceForm>(f =>
				{
					ComboBox[] boxes = StartTests.Find<ComboBox>(f).OrderBy(c => c.Top).ToArray();
					boxes[0].Text = "Cotona";
					boxes[1].Text = "Kotona";
					DialogDriver.Press(f, "Replace");
					DialogDriver.Press(f, "Replace");
					DialogDriver.Press(f, "Replace All");
				});
				driver.On<Form>(f => DialogDriver.Press(f, "OK"), DialogDriver.IsMessage);
				driver.On<Form>(f => DialogDriver.Press(f, "OK"), DialogDriver.IsMessage);
				driver.On<FindReplaceForm>(f => DialogDriver.Press(f, "Close"), f => !Application.OpenForms.Cast<Form>().Any(DialogDriver.IsMessage));
				module.editMenuUtility.menuItemEditReplace.PerformClick();
				Assert.Equal(0, driver.Pending);
				string replaced = "Kotona Sky,Zz 1,Zz 2,Zz 3,Kotona Lemon,Zz 4,Zz 5,Zz 6,Kotona Mint";
				Assert.Equal(replaced, names(chart.currentDatagridView));
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(replaced, string.Join(",", new Threads().LoadByBrand(brandID).Rows.Cast<DataRow>().Select(r => r["THREADNAME"].ToString())));
			});
		}
		[Fact]
		public void PrintOfASelectionPrintsEachRowSelectedWhereTheRowsBetweenFillMoreThanAPage()
		{
			brandOfThreads("Zz Print 80", new[] { "Pick First" }.Concat(Enumerable.Range(1, 80).Select(n => "Zz " + n)).Concat(new[] { "Pick Last" }).ToArray());
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Threads, Zz Print 80; the first and the last row highlighted, File > Print, Selection, OK.
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesThreads.PerformClick();
				IChartView chart = module.openChartsManager.currentChartView;
				chart.currentInfoPanelView.comboBox.SelectedItem = "Zz Print 80";
				DataGrid grid = (DataGrid)chart.currentDatagridView;
				grid.Select(0);
				grid.Select(chart.currentDatagridView.CurrentDataView.Count - 1);
				DateTime printed = DateTime.Now;
				driver.On<Form>(f =>
				{
					StartTests.Find<RadioButton>(f).Single(r => r.Text.Replace("&", "") == "Selection").Checked = true;
					DialogDriver.Press(f, "OK");
				}, f => f.Text == "Print");
				module.fileMenuUtility.menuItemFilePrint.PerformClick();
				// Both rows on one page, where the 80 rows between pushed the last onto a page of its own.
				string pages = QuanoLix.easySuite.Tests.easyEmbFile.EmbFileJobTests.PrintedPage(printed, "Pick First");
				Assert.Contains("Pick Last", pages.Split('\f')[0]);
			});
		}

		[Fact]
		public void ReplaceAllInTheThreadsTableCountsWhatItReplacedHandsItToThePanelAndTheTablesCloseOffersToStoreIt()
		{
			int brandID = brandOfThreads("Zz Rayon 41", "Red", "Dark Red", "Green", "Blue");
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Threads, Zz Rayon 41, the Available Threads panel on it too; a click on Blue's Color
				// Family cell, which the grid edits; Edit > Replace, Blue by Blau: Replace All, its messages' OK, Close; File >
				// Close, Yes to the save question (T13, T32).
				module.availableThreadsPanelView.currentInfoPanelView.comboBox.SelectedItem = "Zz Rayon 41";
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesThreads.PerformClick();
				IDatagridView grid = module.openChartsManager.currentChartView.currentDatagridView;
				module.openChartsManager.currentChartView.currentInfoPanelView.comboBox.SelectedItem = "Zz Rayon 41";
				((DataGrid)grid).BeginEdit(grid.TableStyles[0].GridColumnStyles.OfType<DatagridComboBoxColumnView>().Single(), 3);
				string replaced = null, asked = null;
				driver.On<FindReplaceForm>(f =>
				{
					ComboBox[] boxes = StartTests.Find<ComboBox>(f).OrderBy(c => c.Top).ToArray();
					boxes[0].Text = "Blue";
					boxes[1].Text = "Blau";
					DialogDriver.Press(f, "Replace All");
				});
				driver.On<Form>(f => DialogDriver.Press(f, "OK"), DialogDriver.IsMessage);
				driver.On<Form>(f => { replaced = JobsTests.MessageText(f); DialogDriver.Press(f, "OK"); }, DialogDriver.IsMessage);
				driver.On<FindReplaceForm>(f => DialogDriver.Press(f, "Close"), f => !Application.OpenForms.Cast<Form>().Any(DialogDriver.IsMessage));
				module.editMenuUtility.menuItemEditReplace.PerformClick();
				Assert.Equal("1 occurrence(s) replaced.", replaced);
				Assert.Equal("Red,Dark Red,Green,Blau", names(module.availableThreadsPanelView.currentDatagridView));
				driver.On<Form>(f => { asked = JobsTests.MessageText(f); DialogDriver.Press(f, "Yes"); }, DialogDriver.IsMessage);
				module.fileMenuUtility.menuItemFileClose.PerformClick();
				Assert.Contains("save changes", asked);
				Assert.Equal("Red,Dark Red,Green,Blau", string.Join(",", new Threads().LoadByBrand(brandID).Rows.Cast<DataRow>().Select(r => r["THREADNAME"].ToString())));
			});
		}

		[Fact]
		public void ReplaceAndReplaceAllWithAnEmptyFindWhatOrTextOfACheckBoxInTheThreadsTableChangeNoNameAndTheProgramGoesOn()
		{
			brandOfThreads("Zz Nilo 8", "Nilo Sky");
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Threads, Zz Nilo 8; Edit > Replace, Find what left empty, Replace with X: Replace,
				// Replace All, their messages' OK, Close.
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesThreads.PerformClick();
				IChartView chart = module.openChartsManager.currentChartView;
				chart.currentInfoPanelView.comboBox.SelectedItem = "Zz Nilo 8";
				driver.On<FindReplaceForm>(f =>
				{
					StartTests.Find<ComboBox>(f).OrderBy(c => c.Top).Last().Text = "X";
					DialogDriver.Press(f, "Replace");
					DialogDriver.Press(f, "Replace All");
				});
				string replaced = null;
				driver.On<Form>(f => DialogDriver.Press(f, "OK"), DialogDriver.IsMessage);
				driver.On<Form>(f => DialogDriver.Press(f, "OK"), DialogDriver.IsMessage);
				driver.On<Form>(f => { replaced = JobsTests.MessageText(f); DialogDriver.Press(f, "OK"); }, DialogDriver.IsMessage);
				// Then Find what "als", which the check-box columns' False holds: Replace All.
				driver.On<FindReplaceForm>(f =>
				{
					StartTests.Find<ComboBox>(f).OrderBy(c => c.Top).First().Text = "als";
					DialogDriver.Press(f, "Replace All");
				}, f => !Application.OpenForms.Cast<Form>().Any(DialogDriver.IsMessage));
				string replacedAls = null;
				driver.On<Form>(f => DialogDriver.Press(f, "OK"), DialogDriver.IsMessage);
				driver.On<Form>(f => { replacedAls = JobsTests.MessageText(f); DialogDriver.Press(f, "OK"); }, DialogDriver.IsMessage);
				driver.On<FindReplaceForm>(f => DialogDriver.Press(f, "Close"), f => !Application.OpenForms.Cast<Form>().Any(DialogDriver.IsMessage));
				module.editMenuUtility.menuItemEditReplace.PerformClick();
				Assert.Equal(0, driver.Pending);
				Assert.Equal("0 occurrence(s) replaced.", replaced);
				Assert.Equal("0 occurrence(s) replaced.", replacedAls);
				Assert.Equal("Nilo Sky", names(chart.currentDatagridView));
			});
		}

		[Fact]
		public void AddInTheThreadsTableOfABrandWhoseThreadsAllFitTheGridShowsThemAll()
		{
			// A brand Zz Sulka 12 of Robison-Anton, with the thread Sulka Sky.
			brandOfThreads("Zz Sulka 12", "Sulka Sky");
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Threads, Zz Sulka 12; the panel's Add, Color 1002, Name Sulka Mint, OK (T32).
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesThreads.PerformClick();
				IChartView chart = module.openChartsManager.currentChartView;
				chart.currentInfoPanelView.comboBox.SelectedItem = "Zz Sulka 12";
				driver.On<ThreadAddEditItemView>(v =>
				{
					v.textBoxDisplayName.Text = "1002";
					v.textBoxName.Text = "Sulka Mint";
					v.comboBoxColorFamily.SelectedIndex = 0;
					DialogDriver.Press(v, "OK");
				});
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				Assert.Equal("Sulka Sky,Sulka Mint", names(chart.currentDatagridView));
				Assert.Equal(2, ((DataGrid)chart.currentDatagridView).VisibleRowCount);
			});
		}

		[Fact]
		public void AThreadAddedInTheThreadsTableAndNotStoredAtItsCloseLeavesTheAvailableThreadsAndTheOpenLists()
		{
			// A brand Zz Mira 5 of Robison-Anton with the thread Mira Sky; a saved inventory list and favourites list of Cherry.
			int brandID = brandOfThreads("Zz Mira 5", "Mira Sky");
			Assert.True(new ImportManager(1, null).ImportIntoInventory("Drawer M", new List<int[]> { new[] { 5, 0 } }));
			Assert.True(new ImportManager(1, null).ImportIntoFavorites("Fav M", new List<int[]> { new[] { 5, 0 } }));
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Threads, Zz Mira 5; the panel's Add, Color 1002, Name Mira Mint, OK (T32): the
				// Available Threads panel lists it.
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesThreads.PerformClick();
				IChartView threadsChart = module.openChartsManager.currentChartView;
				threadsChart.currentInfoPanelView.comboBox.SelectedItem = "Zz Mira 5";
				driver.On<ThreadAddEditItemView>(v =>
				{
					v.textBoxDisplayName.Text = "1002";
					v.textBoxName.Text = "Mira Mint";
					v.comboBoxColorFamily.SelectedIndex = 0;
					DialogDriver.Press(v, "OK");
				});
				threadsChart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				IDatagridView panel = module.availableThreadsPanelView.currentDatagridView;
				Assert.Contains("Mira Mint", names(panel).Split(','));

				// View > My Inventory, Drawer M, Mira Mint in the panel, Add Thread; File > Save (T15).
				((ViewMenu)module.viewMenuUtility).menuItemViewInventory.PerformClick();
				IChartView inventoryChart = module.openChartsManager.currentChartView;
				inventoryChart.currentInfoPanelView.comboBox.SelectedItem = "Drawer M";
				panel.SetCurrentRow(Array.IndexOf(names(panel).Split(','), "Mira Mint"));
				module.availableThreadsPanelView.currentInfoPanelView.buttonAddThreadToChart_Click(this, EventArgs.Empty);
				IDatagridView inventory = inventoryChart.currentDatagridView;
				Func<string> ids = () => string.Join(",", inventory.CurrentDataView.Cast<DataRowView>().Select(r => r[inventory.COLUMNNAME_THREADID]));
				string mint = threadsChart.currentDatagridView.CurrentDataView.Cast<DataRowView>().Single(r => r["THREADNAME"].ToString() == "Mira Mint")["THREADID"].ToString();
				Assert.Equal("5," + mint, ids());
				rightClick(inventory);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// View > My Favorites, Fav M, Add Thread of Mira Mint; File > Save.
				((ViewMenu)module.viewMenuUtility).menuItemViewFavorites.PerformClick();
				IChartView favoritesChart = module.openChartsManager.currentChartView;
				favoritesChart.currentInfoPanelView.comboBox.SelectedItem = "Fav M";
				module.availableThreadsPanelView.currentInfoPanelView.buttonAddThreadToChart_Click(this, EventArgs.Empty);
				IDatagridView favorites = favoritesChart.currentDatagridView;
				Func<string> favoriteIDs = () => string.Join(",", favorites.CurrentDataView.Cast<DataRowView>().Select(r => r[favorites.COLUMNNAME_THREADID]));
				Assert.Equal("5," + mint, favoriteIDs());
				rightClick(favorites);
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				// The Threads table's File > Close, No: Mira Mint leaves the panel, Drawer M and Fav M, whose File > Save
				// then leaves their stored rows with Cherry only.
				rightClick(threadsChart.currentDatagridView);
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
				module.fileMenuUtility.menuItemFileClose.PerformClick();
				Assert.True(threadsChart.IsDisposed);
				Assert.DoesNotContain("Mira Mint", names(panel).Split(','));
				Assert.Equal("5", ids());
				Assert.Equal("5", favoriteIDs());
				inventoryChart.Activate();
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				favoritesChart.Activate();
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(new[] { 5 }, new UserInventoryThreads().FindByInventory(Convert.ToInt32(inventoryChart.currentInfoPanelView.currentID)).Select(r => Convert.ToInt32(r["INVENTORYTHREADTHREADID"])));
				Assert.Equal(new[] { 5 }, new UserFavoriteThreads().FindByFavorite(Convert.ToInt32(favoritesChart.currentInfoPanelView.currentID)).Select(r => Convert.ToInt32(r["FAVORITETHREADTHREADID"])));
				Assert.Equal(new[] { "Mira Sky" }, new Threads().LoadByBrand(brandID).Rows.Cast<DataRow>().Select(r => r["THREADNAME"].ToString()));
			});
		}

		[Fact]
		public void NewMasterChartAndShoppingListOpenWhileTheInventoryIsOpen()
		{
			// A saved chart of Green, Blue matched by Poppy, and Red.
			string path = Path.Combine(fixture.UserDirectory, "charts", "Daisies.etc");
			DesignCharts designCharts = new DesignCharts();
			DataTable details = designCharts.Load(0, 1, path);
			Assert.True(designCharts.Add(details, "Daisies", "", "", "", "", "", "", DateTime.Now, "", "", path));
			Assert.True(designCharts.Save(details));
			DesignChartThreads designChartThreads = new DesignChartThreads();
			DataTable rows = designChartThreads.Load(0, 1, path, false);
			Assert.True(designChartThreads.Add(rows, 0, 1, 3, 0, 0));
			Assert.True(designChartThreads.Add(rows, 0, 1, 4, 2, 6));
			Assert.True(designChartThreads.Add(rows, 0, 1, 1, 0, 0));
			Assert.True(designChartThreads.Save(rows));
			// Red held in an inventory.
			Assert.True(new ImportManager(1, null).ImportIntoInventory("Studio Box", new List<int[]> { new[] { 1, 0 } }));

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
				Assert.Equal(new[] { 3, 4, 1 }, master.CurrentDataView.Cast<DataRowView>().Select(r => Convert.ToInt32(r[master.COLUMNNAME_THREADID])).ToArray());

				// Tools > Create Shopping List of the same chart leaves out Red, held in the inventory (T27).
				driver.On<ShoppingListChart>(f =>
				{
					StartTests.Find<ListBox>(f).Single().Items.Add(path);
					DialogDriver.Press(f, "Create");
				});
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsCreateShoppingList.PerformClick();
				string[] list = names(module.openChartsManager.currentChartView.currentDatagridView).Split(',');
				Assert.Contains("Blue", list);
				Assert.DoesNotContain("Red", list);
			});
		}

		[Fact]
		public void UndoAndRedoActOnTheChartOfTheirRow()
		{
			run((suite, module, driver) =>
			{
				OpenChartsManager charts = module.openChartsManager;
				EditMenu edit = (EditMenu)module.editMenuUtility;
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IDatagridView first = charts.currentChartView.currentDatagridView;
				first.AddRow(1, 1);
				first.AddRow(1, 3);
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IDatagridView second = charts.currentChartView.currentDatagridView;
				second.AddRow(1, 4);
				second.AddRow(1, 2);

				// Tools > Delete Row on the second chart's Blue: Edit > Undo brings it back there, at its row with its stop,
				// and Edit > Redo deletes Blue again, whichever row is selected (T11, T22).
				second.UnselectAllRows();
				second.SetCurrentRow(0);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsDeleteRow.PerformClick();
				Assert.Equal("Dark Red", names(second));
				edit.menuItemEditUndo.PerformClick();
				Assert.Equal("Red,Green", names(first));
				Assert.Equal("Blue,Dark Red", names(second));
				Assert.Equal(1, Convert.ToInt32(second.CurrentDataView[0][second.COLUMNNAME_ROWNUMBER]));
				second.UnselectAllRows();
				second.SetCurrentRow(1);
				edit.menuItemEditRedo.PerformClick();
				Assert.Equal("Dark Red", names(second));

				// Blue added to the first chart and undone: Edit > Redo on the second chart adds it back to the first,
				// of its own brand.
				rightClick(first);
				first.AddRow(1, 4);
				edit.menuItemEditUndo.PerformClick();
				Assert.Equal("Red,Green", names(first));
				rightClick(second);
				edit.menuItemEditRedo.PerformClick();
				Assert.Equal("Red,Green,Blue", names(first));
				Assert.Equal(1, Convert.ToInt32(first.CurrentDataView[2][first.COLUMNNAME_BRANDID]));
				Assert.Equal(1, second.CurrentDataView.Count);
			});
		}

		[Fact]
		public void ChartChosenFromTheWindowMenuIsTheOneTheMenusActOn()
		{
			run((suite, module, driver) =>
			{
				OpenChartsManager charts = module.openChartsManager;
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView first = charts.currentChartView;
				first.currentDatagridView.AddRow(1, 1);
				first.currentDatagridView.AddRow(1, 3);
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IDatagridView second = charts.currentChartView.currentDatagridView;
				second.AddRow(1, 4);

				// Window > the first chart (the window list activates it), a click on its Red row, Tools > Delete Row
				// (T17, T22).
				first.Activate();
				first.currentDatagridView.UnselectAllRows();
				first.currentDatagridView.CurrentCell = new DataGridCell(0, 1);
				Assert.Same(first, charts.currentChartView);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsDeleteRow.PerformClick();
				Assert.Equal("Green", names(first.currentDatagridView));
				Assert.Equal("Blue", names(second));
				Assert.Same(first, suite.ActiveMdiChild);
			});
		}

		[Fact]
		public void ThreadsAreCopiedAndMovedIntoTheChosenChart()
		{
			run((suite, module, driver) =>
			{
				OpenChartsManager charts = module.openChartsManager;
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IDatagridView target = charts.currentChartView.currentDatagridView;
				string title = charts.currentChartView.currentChartViewTitle;
				target.AddRow(1, 4);
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IDatagridView source = charts.currentChartView.currentDatagridView;
				source.AddRow(1, 1);
				source.AddRow(1, 3);

				// Tools > Move Threads: Red copied before the other chart's first row, then Green moved before its second; the
				// stops there are numbered anew and its grid shows every row (T24).
				source.UnselectAllRows();
				source.SetCurrentRow(0);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsMoveThreads.PerformClick();
				MoveRowForm move = Application.OpenForms.OfType<MoveRowForm>().Single();
				StartTests.Find<ComboBox>(move).Single().SelectedItem = title;
				StartTests.Find<NumericUpDown>(move).Single().Value = 1;
				StartTests.Find<RadioButton>(move).Single(r => r.Text == "&Copy").Checked = true;
				DialogDriver.Press(move, "OK");
				Assert.Equal("Red,Blue", names(target));
				Assert.Equal("Red,Green", names(source));

				source.UnselectAllRows();
				source.SetCurrentRow(1);
				StartTests.Find<RadioButton>(move).Single(r => r.Text == "&Move").Checked = true;
				StartTests.Find<NumericUpDown>(move).Single().Value = 2;
				DialogDriver.Press(move, "OK");
				Assert.Equal("Red,Green,Blue", names(target));
				Assert.Equal(new[] { 1, 2, 3 }, target.CurrentDataView.Cast<DataRowView>().Select(r => Convert.ToInt32(r[target.COLUMNNAME_ROWNUMBER])));
				Assert.Equal(3, ((DataGrid)target).VisibleRowCount);
				Assert.Equal("Red", names(source));
				move.Close();
			});
		}

		[Fact]
		public void ChartWhoseLastRowWasMovedOpensAgain()
		{
			run((suite, module, driver) =>
			{
				OpenChartsManager charts = module.openChartsManager;
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView first = charts.currentChartView;
				IDatagridView source = first.currentDatagridView;
				source.AddRow(1, 1);
				source.AddRow(1, 3);
				source.AddRow(1, 4);
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView second = charts.currentChartView;
				second.currentDatagridView.AddRow(1, 2);

				// Window > Thread Chart 1, Tools > Move Threads of Blue, its last row, into Thread Chart 2; then Window > Thread
				// Chart 2 and back to Thread Chart 1 (T17, T24).
				first.Activate();
				rightClick(source);
				source.UnselectAllRows();
				source.SetCurrentRow(2);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsMoveThreads.PerformClick();
				MoveRowForm move = Application.OpenForms.OfType<MoveRowForm>().Single();
				StartTests.Find<ComboBox>(move).Single().SelectedItem = second.currentChartViewTitle;
				DialogDriver.Press(move, "OK");
				move.Close();
				second.Activate();
				first.Activate();
				Application.DoEvents();
				Assert.Equal("Red,Green", names(source));
			});
		}

		[Fact]
		public void ThreadMovedIntoAnEmptyChartShowsThere()
		{
			run((suite, module, driver) =>
			{
				OpenChartsManager charts = module.openChartsManager;
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView first = charts.currentChartView;
				IDatagridView source = first.currentDatagridView;
				source.AddRow(1, 1);
				source.AddRow(1, 3);
				source.AddRow(1, 4);
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView second = charts.currentChartView;

				// Window > Thread Chart 1, Tools > Move Threads of Green into the empty Thread Chart 2; then Window > Thread
				// Chart 2 (T17, T24).
				first.Activate();
				rightClick(source);
				source.UnselectAllRows();
				source.SetCurrentRow(1);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsMoveThreads.PerformClick();
				MoveRowForm move = Application.OpenForms.OfType<MoveRowForm>().Single();
				StartTests.Find<ComboBox>(move).Single().SelectedItem = second.currentChartViewTitle;
				DialogDriver.Press(move, "OK");
				move.Close();
				second.Activate();
				Application.DoEvents();
				Assert.Equal("Green", names(second.currentDatagridView));
				Assert.Equal(1, ((DataGrid)second.currentDatagridView).VisibleRowCount);
			});
		}

		[Fact]
		public void ChartShowingOnlyItsLastRowOpensAgainAfterThatRowWasMoved()
		{
			run((suite, module, driver) =>
			{
				OpenChartsManager charts = module.openChartsManager;
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView second = charts.currentChartView;
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView first = charts.currentChartView;
				IDatagridView source = first.currentDatagridView;

				// The chart made lower than a row of its grid, Tools > Add Thread of Red, Green, Blue and Dark Red, and the
				// chart made as high again: its grid shows only its last row, Dark Red.
				int height = ((Form)first).Height;
				((Form)first).Height = 120;
				source.AddRow(1, 1);
				source.AddRow(1, 3);
				source.AddRow(1, 4);
				source.AddRow(1, 2);
				((Form)first).Height = height;
				Assert.Equal(1, ((DataGrid)source).VisibleRowCount);

				// Tools > Move Threads of Dark Red into the other chart, then Window > that chart and back (T17, T24).
				source.UnselectAllRows();
				source.SetCurrentRow(3);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsMoveThreads.PerformClick();
				MoveRowForm move = Application.OpenForms.OfType<MoveRowForm>().Single();
				StartTests.Find<ComboBox>(move).Single().SelectedItem = second.currentChartViewTitle;
				DialogDriver.Press(move, "OK");
				move.Close();
				second.Activate();
				first.Activate();
				Application.DoEvents();
				Assert.Equal("Red,Green,Blue", names(source));
				Assert.Equal(3, ((DataGrid)source).VisibleRowCount);
			});
		}

		[Fact]
		public void SaveShownOnAChartMaximizedAfterAnotherClosedSavesIt()
		{
			run((suite, module, driver) =>
			{
				OpenChartsManager charts = module.openChartsManager;
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView first = charts.currentChartView;
				first.currentDatagridView.AddRow(1, 1);
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView second = charts.currentChartView;
				second.currentDatagridView.AddRow(1, 3);

				// Window > Thread Chart 1, maximized, File > Close without saving: Thread Chart 2 shows maximized, under Mono
				// with copies of the suite's menus made while no chart was current (T3).
				first.Activate();
				rightClick(first.currentDatagridView);
				((Form)first).WindowState = FormWindowState.Maximized;
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
				module.fileMenuUtility.menuItemFileClose.PerformClick();

				// Tools > Add Thread, then the File menu shown, opened as a click opens it, offers Save, and Save writes the
				// chart (T4).
				second.currentDatagridView.AddRow(1, 4);
				Func<string, MenuItem> shown = text => ((Menu)typeof(Form).GetProperty("ActiveMenu", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(suite, null))
					.MenuItems.Cast<MenuItem>().Single(m => m.Text == text);
				typeof(MenuItem).GetMethod("PerformPopup", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(shown("&File"), null);
				MenuItem save = shown("&File").MenuItems.Cast<MenuItem>().Single(m => m.Text == "&Save");
				Assert.True(save.Enabled);
				string path = Path.Combine(fixture.UserDirectory, "charts", "Maximized");
				driver.On<Form>(f =>
				{
					StartTests.Find<ComboBox>(f).Single(c => c.Text == second.currentChartViewTitle).Text = path;
					DialogDriver.Press(f, "Save");
				});
				save.PerformClick();
				Assert.Equal(0, driver.Pending);
				Assert.True(File.Exists(path + ".etc"));
			});
		}

		[Fact]
		public void WindowMenuOnAMaximizedChartBringsTheChartChosenThereForward()
		{
			run((suite, module, driver) =>
			{
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				Form first = (Form)module.openChartsManager.currentChartView;
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				Form second = (Form)module.openChartsManager.currentChartView;

				// Window > Thread Chart 1, maximized; the Window menu shown (under Mono a copy, which lists the charts as it is
				// drawn), opened as a click opens it, and Thread Chart 2 chosen there (T17).
				first.Activate();
				first.WindowState = FormWindowState.Maximized;
				Application.DoEvents();
				MenuItem window = ((Menu)typeof(Form).GetProperty("ActiveMenu", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(suite, null))
					.MenuItems.Cast<MenuItem>().Single(m => m.Text == "&Window");
				typeof(MenuItem).GetMethod("PopulateWindowMenu", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, null);
				typeof(MenuItem).GetMethod("PerformPopup", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, null);
				window.MenuItems.Cast<MenuItem>().Single(m => m.Text == "&2 Thread Chart 2").PerformClick();
				Assert.Same(second, suite.ActiveMdiChild);
			});
		}

		[Fact]
		public void SaveAfterACancelledSaveAsAndSaveAsksForANameAgain()
		{
			run((suite, module, driver) =>
			{
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView chart = module.openChartsManager.currentChartView;
				chart.currentDatagridView.AddRow(1, 1);

				// File > Save As, File > Save and File > Save All, each cancelled in its dialog; then File > Save asks for a
				// name again and writes the chart there (T4).
				driver.On<Form>(f => DialogDriver.Press(f, "Cancel"));
				module.fileMenuUtility.menuItemFileSaveAs.PerformClick();
				driver.On<Form>(f => DialogDriver.Press(f, "Cancel"));
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				driver.On<Form>(f => DialogDriver.Press(f, "Cancel"));
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				string path = Path.Combine(fixture.UserDirectory, "charts", "Cancelled");
				driver.On<Form>(f =>
				{
					StartTests.Find<ComboBox>(f).Single(c => c.Text == chart.currentChartViewTitle).Text = path;
					DialogDriver.Press(f, "Save");
				});
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);
				Assert.True(File.Exists(path + ".etc"));
			});
		}

		[Fact]
		public void MoveThreadsOfTwoHighlightedRowsMovesJustThoseAndCopyThreadsAfterItCopiesTheRowsHighlighted()
		{
			run((suite, module, driver) =>
			{
				OpenChartsManager charts = module.openChartsManager;
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView target = charts.currentChartView;
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IDatagridView source = charts.currentChartView.currentDatagridView;
				source.AddRow(1, 1);
				source.AddRow(1, 3);
				source.AddRow(1, 4);
				source.AddRow(1, 2);

				// A click on Dark Red's row header, a Ctrl+click on Green's, Tools > Move Threads into the other chart; then
				// Edit > Select All and Copy Threads of the rows left before its first row (T12, T24).
				source.UnselectAllRows();
				source.SetCurrentRow(1);
				((DataGrid)source).Select(3);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsMoveThreads.PerformClick();
				MoveRowForm move = Application.OpenForms.OfType<MoveRowForm>().Single();
				StartTests.Find<ComboBox>(move).Single().SelectedItem = target.currentChartViewTitle;
				DialogDriver.Press(move, "OK");
				Assert.Equal("Red,Blue", names(source));
				Assert.Equal("Green,Dark Red", names(target.currentDatagridView));
				((EditMenu)module.editMenuUtility).menuItemEditSelectAll.PerformClick();
				StartTests.Find<RadioButton>(move).Single(r => r.Text == "&Copy").Checked = true;
				StartTests.Find<NumericUpDown>(move).Single().Value = 1;
				DialogDriver.Press(move, "OK");
				move.Close();
				Assert.Equal("Red,Blue,Green,Dark Red", names(target.currentDatagridView));
			});
		}

		[Fact]
		public void ChartSavedAfterCopyThreadsOpensAgainInTheOrderShown()
		{
			run((suite, module, driver) =>
			{
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView chart = module.openChartsManager.currentChartView;
				string title = chart.currentChartViewTitle;
				chart.currentDatagridView.AddRow(1, 1);
				chart.currentDatagridView.AddRow(1, 3);
				chart.currentDatagridView.AddRow(1, 4);

				// Tools > Move Threads: Blue copied before row 1 of its own chart; File > Save, File > Close, File > Open of the
				// chart (T24, T4, T3).
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsMoveThreads.PerformClick();
				MoveRowForm move = Application.OpenForms.OfType<MoveRowForm>().Single();
				StartTests.Find<ComboBox>(move).Single().SelectedItem = title;
				StartTests.Find<NumericUpDown>(move).Single().Value = 1;
				StartTests.Find<RadioButton>(move).Single(r => r.Text == "&Copy").Checked = true;
				DialogDriver.Press(move, "OK");
				move.Close();
				Assert.Equal("Blue,Red,Green,Blue", names(chart.currentDatagridView));
				string path = Path.Combine(fixture.UserDirectory, "charts", "Copied") + ".etc";
				driver.On<Form>(f =>
				{
					StartTests.Find<ComboBox>(f).Single(c => c.Text == title).Text = path;
					DialogDriver.Press(f, "Save");
				});
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				module.fileMenuUtility.menuItemFileClose.PerformClick();
				driver.On<Form>(f =>
				{
					StartTests.Find<ComboBox>(f).Single(c => c.Text == "").Text = path;
					DialogDriver.Press(f, "Open");
				});
				module.fileMenuUtility.menuItemFileOpen.PerformClick();
				Assert.Equal(0, driver.Pending);
				Assert.Equal("Blue,Red,Green,Blue", names(module.openChartsManager.currentChartView.currentDatagridView));
			});
		}

		[Fact]
		public void MoveThreadsPutsTheRowBeforeTheRowNumberShown()
		{
			run((suite, module, driver) =>
			{
				OpenChartsManager charts = module.openChartsManager;
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IDatagridView target = charts.currentChartView.currentDatagridView;
				string title = charts.currentChartView.currentChartViewTitle;
				target.AddRow(1, 1);
				target.AddRow(1, 3);
				target.AddRow(1, 4);
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				charts.currentChartView.currentDatagridView.AddRow(1, 2);

				// Tools > Move Threads of Dark Red: 9 typed in Before row (the box shows 4, the rows + 1), then 2 (T24).
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsMoveThreads.PerformClick();
				MoveRowForm move = Application.OpenForms.OfType<MoveRowForm>().Single();
				StartTests.Find<ComboBox>(move).Single().SelectedItem = title;
				NumericUpDown row = StartTests.Find<NumericUpDown>(move).Single();
				row.Text = "9";
				Assert.Equal("4", row.Text);
				row.Text = "2";
				DialogDriver.Press(move, "OK");
				move.Close();
				Assert.Equal("Red,Dark Red,Green,Blue", names(target));
			});
		}

		[Fact]
		public void ImportIntoInventoryAddsTheThreadsOfTheChosenBrand()
		{
			run((suite, module, driver) =>
			{
				// Tools > Import Into Inventory: another brand chosen lists its thread sets; OK adds all its threads (T29).
				driver.On<ImportThreadSetForm>(f =>
				{
					StartTests.Find<ComboBox>(f).OrderBy(c => c.Parent.Top).First().SelectedItem = "R-A Polyester 40";
					DialogDriver.Press(f, "OK");
				});
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsImportIntoInventory.PerformClick();
				((ViewMenu)module.viewMenuUtility).menuItemViewInventory.PerformClick();
				Assert.Subset(names(module.openChartsManager.currentChartView.currentDatagridView).Split(',').ToHashSet(),
					new[] { "Cherry", "Poppy", "Red Multi", "White" }.ToHashSet());
			});
		}

		[Fact]
		public void AutoSaveWritesNewChartsToTheTempFolderOfTheUser()
		{
			run((suite, module, driver) =>
			{
				// Two new charts, and the auto-save's ten minutes gone by: the module's activation saves both without asking
				// for a name, into the temp folder in the user's documents folder; a closed one stays off File's recent list (T4).
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				module.openChartsManager.currentChartView.currentDatagridView.AddRow(1, 1);
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView chart = module.openChartsManager.currentChartView;
				chart.currentDatagridView.AddRow(1, 3);
				typeof(ModuleManager).GetField("timer_AutoSave", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(module.moduleManager, DateTime.Now.AddMinutes(-11));
				module.Form_Activate(module, EventArgs.Empty);
				Assert.StartsWith(Environment.GetFolderPath(Environment.SpecialFolder.Personal), chart.currentFilePath);
				Assert.True(File.Exists(chart.currentFilePath));
				int recent = new MRUs().Load().Rows.Count;
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
				module.fileMenuUtility.menuItemFileClose.PerformClick();
				Assert.Equal(recent, new MRUs().Load().Rows.Count);
			});
		}

		[Fact]
		public void RemoveMatchAfterASortClearsTheSelectedRow()
		{
			run((suite, module, driver) =>
			{
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IDatagridView grid = module.openChartsManager.currentChartView.currentDatagridView;
				grid.AddRow(1, 1);
				grid.AddMatch(0, 6);
				grid.AddRow(1, 3);
				grid.AddRow(1, 4);
				grid.AddMatch(2, 5);

				// Tools > Sort by name (Blue, Green, Red), then Tools > Remove Match on Red (T20, T26).
				driver.On<SortForm>(f =>
				{
					StartTests.Find<ComboBox>(f).OrderBy(c => c.Top).First().SelectedItem = "Name";
					DialogDriver.Press(f, "OK");
				});
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSort.PerformClick();
				Assert.Equal("Blue,Green,Red", names(grid));
				grid.UnselectAllRows();
				grid.SetCurrentRow(2);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsRemoveMatch.PerformClick();
				Assert.Equal(0, Convert.ToInt32(grid.CurrentDataView[2][grid.COLUMNNAME_MATCHTHREADID]));
				Assert.Equal(5, Convert.ToInt32(grid.CurrentDataView[0][grid.COLUMNNAME_MATCHTHREADID]));
			});
		}

		[Fact]
		public void YesToTheSaveQuestionsOfAClosingModuleSavesEachChangedChart()
		{
			run((suite, module, driver) =>
			{
				// Two charts saved, then a thread added to each; the module closed (as Modules > another module and File >
				// Exit close it) and Yes to each question (T4).
				string[] paths = new string[2];
				string[] saved = new string[2];
				for (int i = 0; i < 2; i++)
				{
					module.fileMenuUtility.menuItemFileNew.PerformClick();
					IChartView chart = module.openChartsManager.currentChartView;
					chart.currentDatagridView.AddRow(1, 1);
					paths[i] = Path.Combine(fixture.UserDirectory, "charts", "Closing" + i) + ".etc";
					driver.On<Form>(f =>
					{
						StartTests.Find<ComboBox>(f).Single(c => c.Text == chart.currentChartViewTitle).Text = paths[i];
						DialogDriver.Press(f, "Save");
					});
					module.fileMenuUtility.menuItemFileSave.PerformClick();
					saved[i] = File.ReadAllText(paths[i]);
				}
				foreach (IChartView chart in module.openChartsManager.openedCharts.Where(c => c != null))
				{
					chart.currentDatagridView.AddRow(1, 3);
					driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				}
				module.CloseModule();
				Assert.Equal(0, driver.Pending);
				Assert.NotEqual(saved[0], File.ReadAllText(paths[0]));
				Assert.NotEqual(saved[1], File.ReadAllText(paths[1]));
			});
		}

		[Fact]
		public void CloseYesWithTheSaveDialogCancelledKeepsTheChartOpenAndChanged()
		{
			run((suite, module, driver) =>
			{
				// File > New, Tools > Add Thread, File > Close, Yes, and Cancel in the Save dialog (T3, T4).
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView chart = module.openChartsManager.currentChartView;
				chart.currentDatagridView.AddRow(1, 3);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				driver.On<Form>(f => DialogDriver.Press(f, "Cancel"));
				module.fileMenuUtility.menuItemFileClose.PerformClick();
				Assert.Equal(0, driver.Pending);
				Assert.False(chart.IsDisposed);
				Assert.Contains(chart, module.openChartsManager.openedCharts);
				Assert.True(chart.IsSaveNeeded());
				// A module change closes the module whatever the chart's question gets: a cancelled save closes the chart.
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				driver.On<Form>(f => DialogDriver.Press(f, "Cancel"));
				module.CloseModule();
				Assert.True(chart.IsDisposed);
			});
		}

		[Fact]
		public void FileExitCancelledInTheSaveDialogOfTheSecondChartKeepsTheFirstOneOfTheModulesCharts()
		{
			run((suite, module, driver) =>
			{
				// Two new charts with a thread each; File > Exit, No for the first, Yes and Cancel in the Save dialog for the second.
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView first = module.openChartsManager.currentChartView;
				first.currentDatagridView.AddRow(1, 1);
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				module.openChartsManager.currentChartView.currentDatagridView.AddRow(1, 1);
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				driver.On<Form>(f => DialogDriver.Press(f, "Cancel"));
				module.fileMenuUtility.menuItemFileExit.PerformClick();
				Assert.Equal(0, driver.Pending);
				Assert.False(first.IsDisposed);
				Assert.Contains(first, module.openChartsManager.openedCharts);
			});
		}

		[Fact]
		public void FileExitCancelledInTheSaveDialogOfTheSecondChartLeavesTheFirstChartsEditsShownAndSaved()
		{
			run((suite, module, driver) =>
			{
				// A saved chart of Red and Green, then Dark Red added; a new chart with Red; File > Exit, No for the first,
				// Yes and Cancel in the Save dialog for the second (T3, T4).
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView first = module.openChartsManager.currentChartView;
				first.currentDatagridView.AddRow(1, 1);
				first.currentDatagridView.AddRow(1, 3);
				string path = Path.Combine(fixture.UserDirectory, "charts", "Declined") + ".etc";
				driver.On<Form>(f =>
				{
					StartTests.Find<ComboBox>(f).Single(c => c.Text == first.currentChartViewTitle).Text = path;
					DialogDriver.Press(f, "Save");
				});
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				first.currentDatagridView.AddRow(1, 2);
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				module.openChartsManager.currentChartView.currentDatagridView.AddRow(1, 1);
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				driver.On<Form>(f => DialogDriver.Press(f, "Cancel"));
				module.fileMenuUtility.menuItemFileExit.PerformClick();
				Assert.Equal(0, driver.Pending);

				// The first chart keeps its edits for a later question; Tools > Add Thread of Blue and File > Save store
				// the rows shown.
				Assert.True(first.IsSaveNeeded());
				first.currentDatagridView.AddRow(1, 4);
				Assert.Equal("Red,Green,Dark Red,Blue", names(first.currentDatagridView));
				((FileMenu)module.fileMenuUtility).SaveChart(first, null, EventArgs.Empty);
				((Form)first).Close();
				driver.On<Form>(f =>
				{
					StartTests.Find<ComboBox>(f).Single(c => c.Text == "").Text = path;
					DialogDriver.Press(f, "Open");
				});
				module.fileMenuUtility.menuItemFileOpen.PerformClick();
				Assert.Equal("Red,Green,Dark Red,Blue", names(module.openChartsManager.currentChartView.currentDatagridView));
			});
		}

		[Fact]
		public void UndoOfDeleteRowBringsBackTheRowsDeletedEachInItsRowWhereTheChartsOrderDiffersFromItsTable()
		{
			run((suite, module, driver) =>
			{
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IDatagridView grid = module.openChartsManager.currentChartView.currentDatagridView;
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				EditMenu edit = (EditMenu)module.editMenuUtility;
				grid.AddRow(1, 1);
				grid.AddRow(1, 2);
				grid.AddRow(1, 3);
				grid.AddRow(1, 4);

				// Tools > Delete Row of Green, Edit > Undo, Redo and Undo: the Green deleted stays in the table, hidden,
				// and the one brought back is the table's last row (T11, T22).
				grid.UnselectAllRows();
				grid.SetCurrentRow(2);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				tools.menuItemToolsDeleteRow.PerformClick();
				edit.menuItemEditUndo.PerformClick();
				edit.menuItemEditRedo.PerformClick();
				edit.menuItemEditUndo.PerformClick();
				Assert.Equal("Red,Dark Red,Green,Blue", names(grid));

				// Tools > Delete Row of Blue, the last row; then Red and Green highlighted, Tools > Delete Row; then
				// Edit > Undo for each row deleted.
				grid.UnselectAllRows();
				grid.SetCurrentRow(3);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				tools.menuItemToolsDeleteRow.PerformClick();
				grid.UnselectAllRows();
				grid.SetCurrentRow(0);
				((DataGrid)grid).Select(2);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				tools.menuItemToolsDeleteRow.PerformClick();
				Assert.Equal("Dark Red", names(grid));
				edit.menuItemEditUndo.PerformClick();
				edit.menuItemEditUndo.PerformClick();
				edit.menuItemEditUndo.PerformClick();
				Assert.Equal("Red,Dark Red,Green,Blue", names(grid));
			});
		}

		[Fact]
		public void MoveThreadsAfterAnUndoOfDeleteRowPutsTheRowBeforeTheRowChosen()
		{
			run((suite, module, driver) =>
			{
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IDatagridView grid = module.openChartsManager.currentChartView.currentDatagridView;
				grid.AddRow(1, 1);
				grid.AddRow(1, 2);
				grid.AddRow(1, 3);
				grid.AddRow(1, 4);

				// Tools > Delete Row of Green and Edit > Undo (T11, T22); a click on Blue's Color Stop, editable since the
				// Undo, whose box the grid then ends into Blue's row, as Mono's grid does at the next click.
				grid.UnselectAllRows();
				grid.SetCurrentRow(2);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsDeleteRow.PerformClick();
				((EditMenu)module.editMenuUtility).menuItemEditUndo.PerformClick();
				grid.UnselectAllRows();
				DataGrid dataGrid = (DataGrid)grid;
				dataGrid.CurrentCell = new DataGridCell(3, 1);
				dataGrid.EndEdit(dataGrid.TableStyles[0].GridColumnStyles[grid.COLUMNNAME_ROWNUMBER], 3, false);

				// Tools > Move Threads of Blue before row 1 (T24).
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsMoveThreads.PerformClick();
				MoveRowForm move = Application.OpenForms.OfType<MoveRowForm>().Single();
				StartTests.Find<NumericUpDown>(move).Single().Value = 1;
				DialogDriver.Press(move, "OK");
				move.Close();
				Assert.Equal("Blue,Red,Dark Red,Green", names(grid));
			});
		}

		[Fact]
		public void ChartSavedAfterUndosOfDeleteRowOpensAgainInTheOrderShownWithItsStopsInOrder()
		{
			run((suite, module, driver) =>
			{
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView chart = module.openChartsManager.currentChartView;
				IDatagridView grid = chart.currentDatagridView;
				grid.AddRow(1, 1);
				grid.AddRow(1, 2);
				grid.AddRow(1, 3);
				grid.AddRow(1, 4);

				// Tools > Delete Row of Dark Red, then of Green, and Edit > Undo, the mouse on the menu bar; Red picked (T11, T22).
				Cursor.Position = new System.Drawing.Point(0, 0);
				Func<string> stops = () => string.Join(",", grid.CurrentDataView.Cast<DataRowView>().Select(r => r[grid.COLUMNNAME_ROWNUMBER]));
				for (int i = 0; i < 2; i++)
				{
					grid.UnselectAllRows();
					grid.SetCurrentRow(1);
					driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
					((ToolsMenu)module.toolsMenuUtility).menuItemToolsDeleteRow.PerformClick();
				}
				((EditMenu)module.editMenuUtility).menuItemEditUndo.PerformClick();
				grid.SetCurrentRow(0);
				Assert.Equal("1,2,3", stops());

				// Edit > Undo of the delete of Dark Red.
				((EditMenu)module.editMenuUtility).menuItemEditUndo.PerformClick();
				Assert.Equal("Red,Dark Red,Green,Blue", names(grid));
				Assert.Equal("1,2,3,4", stops());

				// File > Save, File > Close, File > Open of the chart (T4, T3).
				string path = Path.Combine(fixture.UserDirectory, "charts", "Undone") + ".etc";
				driver.On<Form>(f =>
				{
					StartTests.Find<ComboBox>(f).Single(c => c.Text == chart.currentChartViewTitle).Text = path;
					DialogDriver.Press(f, "Save");
				});
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				module.fileMenuUtility.menuItemFileClose.PerformClick();
				driver.On<Form>(f =>
				{
					StartTests.Find<ComboBox>(f).Single(c => c.Text == "").Text = path;
					DialogDriver.Press(f, "Open");
				});
				module.fileMenuUtility.menuItemFileOpen.PerformClick();
				Assert.Equal("Red,Dark Red,Green,Blue", names(module.openChartsManager.currentChartView.currentDatagridView));
			});
		}

		[Fact]
		public void RedoOfADeleteRowOfTwoRowsTakesAwayEachRowAgain()
		{
			run((suite, module, driver) =>
			{
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IDatagridView grid = module.openChartsManager.currentChartView.currentDatagridView;
				EditMenu edit = (EditMenu)module.editMenuUtility;
				grid.AddRow(1, 4);
				grid.AddRow(1, 2);
				grid.AddRow(1, 3);
				grid.AddRow(1, 1);

				// Blue and Green highlighted, Tools > Delete Row; Edit > Undo twice and Edit > Redo twice, the mouse on the
				// menu bar (T11, T22).
				Cursor.Position = new System.Drawing.Point(0, 0);
				grid.UnselectAllRows();
				grid.SetCurrentRow(0);
				((DataGrid)grid).Select(2);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsDeleteRow.PerformClick();
				edit.menuItemEditUndo.PerformClick();
				edit.menuItemEditUndo.PerformClick();
				edit.menuItemEditRedo.PerformClick();
				Assert.Equal("Blue,Dark Red,Red", names(grid));
				edit.menuItemEditRedo.PerformClick();
				Assert.Equal("Dark Red,Red", names(grid));
			});
		}

		[Fact]
		public void EditCutOfTwoHighlightedRowsTakesJustThoseAndUndoBringsEachBackOnce()
		{
			run((suite, module, driver) =>
			{
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IDatagridView grid = module.openChartsManager.currentChartView.currentDatagridView;
				EditMenu edit = (EditMenu)module.editMenuUtility;
				grid.AddRow(1, 1);
				grid.AddRow(1, 2);
				grid.AddRow(1, 3);
				grid.AddRow(1, 4);

				// Red's and Green's row headers highlighted, Edit > Cut; Edit > Undo twice, the mouse on the menu bar (T11).
				Cursor.Position = new System.Drawing.Point(0, 0);
				grid.UnselectAllRows();
				grid.SetCurrentRow(0);
				((DataGrid)grid).Select(2);
				edit.menuItemEditCut.PerformClick();
				Assert.Equal("Dark Red,Blue", names(grid));
				edit.menuItemEditUndo.PerformClick();
				edit.menuItemEditUndo.PerformClick();
				Assert.Equal("Red,Dark Red,Green,Blue", names(grid));
			});
		}

		[Fact]
		public void FileExitCancelledInTheSaveDialogOfAThreadChartLeavesTheBrandsChartAnsweredNoWithItsEdits()
		{
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Brands, a brand of Sulky deleted; a new chart with Red; File > Exit, No for Brands, Yes
				// and Cancel in the Save dialog for the chart (T31, T22, T3, T10).
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesThreadTypes.PerformClick();
				IChartView brands = module.openChartsManager.currentChartView;
				brands.currentInfoPanelView.comboBox.SelectedItem = "Sulky";
				DataTable table = brands.currentDatagridView.dataTable;
				// Sulky's first brand picked, as a click on its row does.
				((DataGrid)brands.currentDatagridView).BindingContext[brands.currentDatagridView.CurrentDataView].Position = 0;
				int shown = brands.currentDatagridView.CurrentDataView.Count;
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsDeleteRow.PerformClick();
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				module.openChartsManager.currentChartView.currentDatagridView.AddRow(1, 1);
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				driver.On<Form>(f => DialogDriver.Press(f, "Cancel"));
				module.fileMenuUtility.menuItemFileExit.PerformClick();
				Assert.Equal(0, driver.Pending);

				// Brands keeps its edit, for a later question and a File > Save of the rows shown.
				Assert.True(brands.IsSaveNeeded());
				Assert.Same(table, brands.currentDatagridView.dataTable);
				Assert.Equal(shown - 1, brands.currentDatagridView.CurrentDataView.Count);
			});
		}

		[Fact]
		public void FirstDeleteRowAfterTheFirstManufacturerPickInBrandsDeletesTheBrandNamed()
		{
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Brands opens on Independent Designer, which has no brands; Manufacturer Madeira,
				// Tools > Delete Row of Madeira Rayon 40, Yes (T31, T22).
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesThreadTypes.PerformClick();
				IChartView brands = module.openChartsManager.currentChartView;
				Assert.Equal(0, brands.currentDatagridView.CurrentDataView.Count);
				brands.currentInfoPanelView.comboBox.SelectedItem = "Madeira";
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsDeleteRow.PerformClick();
				Assert.Equal(0, brands.currentDatagridView.CurrentDataView.Count);
			});
		}

		[Fact]
		public void DeleteRowOfTheLastAndThenTheFirstBrandWithItsNameCellOpenTakesEachAndLeavesTheOtherBrandAsItWas()
		{
			// Two more brands of Robison-Anton.
			Brands brandsData = new Brands();
			DataTable table = brandsData.Load();
			Assert.True(brandsData.Add(table, 2, "R-A Zz One", "R-A Zz One", 6, 7, 8, "", false));
			Assert.True(brandsData.Add(table, 2, "R-A Zz Two", "R-A Zz Two", 6, 7, 8, "", false));
			Assert.True(brandsData.Save(table));
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Brands, Manufacturer Robison-Anton (T31).
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesThreadTypes.PerformClick();
				IChartView brands = module.openChartsManager.currentChartView;
				brands.currentInfoPanelView.comboBox.SelectedItem = "Robison-Anton";
				IDatagridView grid = brands.currentDatagridView;
				Func<string[]> names = () => grid.CurrentDataView.Cast<DataRowView>().Select(r => r[grid.COLUMNNAME_NAME].ToString()).ToArray();
				string[] before = names();

				// A click on the last brand's name cell, Tools > Delete Row, Yes; the same on the first brand (T22).
				foreach (int row in new[] { before.Length - 1, 0 })
				{
					grid.UnselectAllRows();
					((DataGrid)grid).CurrentCell = new DataGridCell(row, 1);
					((DataGrid)grid).BeginEdit(grid.dgTableStyle.GridColumnStyles[1], row);
					driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
					((ToolsMenu)module.toolsMenuUtility).menuItemToolsDeleteRow.PerformClick();
					Application.DoEvents();
				}
				((DataGrid)grid).CurrentCell = new DataGridCell(0, 2);
				Assert.Equal(before.Skip(1).Take(before.Length - 2), names());
			});
		}

		[Fact]
		public void DeleteRowOfTheLastAndThenOfAnotherManufacturerWithItsNameCellOpenTakesEachAndRenamesNone()
		{
			// Three more manufacturers, listed last.
			Manufacturers makers = new Manufacturers();
			DataTable table = makers.Load();
			foreach (string name in new[] { "Zz Spools One", "Zz Spools Two", "Zz Spools Three" })
			{
				Assert.True(makers.Add(table, name, "", ""));
			}
			Assert.True(makers.Save(table));
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Manufacturers; a click on the last manufacturer's name cell, Tools > Delete Row,
				// Yes, File > Save All; the same on Zz Spools One (T30, T22).
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesManufacturers.PerformClick();
				IDatagridView grid = module.openChartsManager.currentChartView.currentDatagridView;
				Func<string> stored = () => string.Join(",", new Manufacturers().Load().Select("MANUFACTURERNAME LIKE 'Zz Spools*'", "MANUFACTURERID").Select(r => r["MANUFACTURERNAME"].ToString()));
				foreach (string name in new[] { "Zz Spools Three", "Zz Spools One" })
				{
					int row = grid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["MANUFACTURERNAME"].ToString() == name);
					grid.UnselectAllRows();
					((DataGrid)grid).CurrentCell = new DataGridCell(row, 1);
					((DataGrid)grid).BeginEdit(grid.dgTableStyle.GridColumnStyles[1], row);
					driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
					((ToolsMenu)module.toolsMenuUtility).menuItemToolsDeleteRow.PerformClick();
					Application.DoEvents();
					module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				}
				Assert.Equal("Zz Spools Two", stored());
			});
		}

		[Fact]
		public void UndoOfDeleteRowInMyInventoryAndMyFavoritesBringsTheRowBackInItsOwnList()
		{
			// Saved lists of Cherry, Poppy, Red Multi and White.
			List<int[]> threads = new List<int[]> { new[] { 5, 0 }, new[] { 6, 0 }, new[] { 7, 0 }, new[] { 8, 0 } };
			Assert.True(new ImportManager(1, null).ImportIntoInventory("Drawer U", threads));
			Assert.True(new ImportManager(1, null).ImportIntoFavorites("Fav U", threads));
			run((suite, module, driver) =>
			{
				// A thread chart open first; View > My Inventory, Drawer U, Tools > Delete Row of Poppy; View > My
				// Favorites, Fav U, Tools > Delete Row of Cherry (T3, T15, T16, T22).
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				Func<MenuItem, string, int, IDatagridView> deleteRow = (item, list, row) =>
				{
					item.PerformClick();
					IChartView chart = module.openChartsManager.currentChartView;
					chart.currentInfoPanelView.comboBox.SelectedItem = list;
					chart.currentDatagridView.UnselectAllRows();
					chart.currentDatagridView.SetCurrentRow(row);
					driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
					((ToolsMenu)module.toolsMenuUtility).menuItemToolsDeleteRow.PerformClick();
					return chart.currentDatagridView;
				};
				IDatagridView inventory = deleteRow(((ViewMenu)module.viewMenuUtility).menuItemViewInventory, "Drawer U", 1);
				IDatagridView favorites = deleteRow(((ViewMenu)module.viewMenuUtility).menuItemViewFavorites, "Fav U", 0);

				// Edit > Undo twice brings back each row in its own list, as it was (T11).
				((EditMenu)module.editMenuUtility).menuItemEditUndo.PerformClick();
				((EditMenu)module.editMenuUtility).menuItemEditUndo.PerformClick();
				Assert.Equal("Cherry,Poppy,Red Multi,White", names(favorites));
				Assert.Equal("Cherry,Poppy,Red Multi,White", names(inventory));
				Assert.Equal("1,1,1,1", string.Join(",", inventory.CurrentDataView.Cast<DataRowView>().Select(r => r[inventory.COLUMNNAME_INVENTORYAMOUNT])));
			});
		}

		[Fact]
		public void AddThreadInASecondMyInventoryOrMyFavoritesListAppendsTheThreadThereWithAmountOneAndChangesNoOtherRow()
		{
			// Two saved inventory lists of Cherry (no thread of Madeira is stored, so the threads' inventory amounts other
			// jobs read stay as they are), a saved favourites list of Red, Dark Red, Green and Blue and a second one, empty.
			Assert.True(new ImportManager(1, null).ImportIntoInventory("Drawer A1", new List<int[]> { new[] { 5, 0 } }));
			Assert.True(new ImportManager(1, null).ImportIntoInventory("Drawer B1", new List<int[]> { new[] { 5, 0 } }));
			Assert.True(new ImportManager(1, null).ImportIntoFavorites("Fav A1", new List<int[]> { new[] { 1, 0 }, new[] { 2, 0 }, new[] { 3, 0 }, new[] { 4, 0 } }));
			Assert.True(new ImportManager(1, null).ImportIntoFavorites("Fav B1", new List<int[]>()));
			run((suite, module, driver) =>
			{
				// View > My Inventory, Drawer B1, Add Thread of Red, Dark Red, Green and Blue; Drawer A1, Add Thread of
				// Red, Green and Blue; View > My Favorites, Fav B1, the same; the mouse on the menu bar (T15, T16).
				Cursor.Position = new System.Drawing.Point(0, 0);
				Func<string, int[], IDatagridView> addThreads = (list, threads) =>
				{
					IChartView chart = module.openChartsManager.currentChartView;
					chart.currentInfoPanelView.comboBox.SelectedItem = list;
					foreach (int thread in threads)
					{
						chart.currentDatagridView.AddRow(1, thread);
					}
					return chart.currentDatagridView;
				};
				((ViewMenu)module.viewMenuUtility).menuItemViewInventory.PerformClick();
				addThreads("Drawer B1", new[] { 1, 2, 3, 4 });
				IDatagridView inventory = addThreads("Drawer A1", new[] { 1, 3, 4 });
				((ViewMenu)module.viewMenuUtility).menuItemViewFavorites.PerformClick();
				IDatagridView favorites = addThreads("Fav B1", new[] { 1, 3, 4 });
				Func<IDatagridView, string, string> column = (grid, name) => string.Join(",", grid.CurrentDataView.Cast<DataRowView>().Select(r => r[name]));
				Assert.Equal("Cherry,Red,Green,Blue", names(inventory));
				Assert.Equal("1,2,3,4", column(inventory, inventory.COLUMNNAME_ROWNUMBER));
				Assert.Equal("1,1,1,1", column(inventory, inventory.COLUMNNAME_INVENTORYAMOUNT));
				Assert.Equal("Red,Green,Blue", names(favorites));
				Assert.Equal("1,2,3", column(favorites, favorites.COLUMNNAME_ROWNUMBER));
			});
		}

		[Fact]
		public void AddThreadInTheMyInventoryOrMyFavoritesListShownAtOpenAppendsTheThreadThere()
		{
			// A saved list of each, so both open on a list.
			Assert.True(new ImportManager(1, null).ImportIntoInventory("Drawer O", new List<int[]> { new[] { 5, 0 } }));
			Assert.True(new ImportManager(1, null).ImportIntoFavorites("Fav O", new List<int[]> { new[] { 5, 0 } }));
			run((suite, module, driver) =>
			{
				// View > My Inventory, Add Thread of Sulky Red to the list it opens on; View > My Favorites, the same (T15,
				// T16).
				foreach (MenuItem item in new[] { ((ViewMenu)module.viewMenuUtility).menuItemViewInventory, ((ViewMenu)module.viewMenuUtility).menuItemViewFavorites })
				{
					item.PerformClick();
					IDatagridView grid = module.openChartsManager.currentChartView.currentDatagridView;
					grid.AddRow(3, 9);
					Assert.Equal("Sulky Red", names(grid).Split(',').Last());
				}
			});
		}

		[Fact]
		public void RedoOfADeleteRowOfTheLastRowInMyInventoryOrMyFavoritesTakesThatRowAgain()
		{
			// Saved lists of Cherry, Poppy and Red Multi.
			List<int[]> threads = new List<int[]> { new[] { 5, 0 }, new[] { 6, 0 }, new[] { 7, 0 } };
			Assert.True(new ImportManager(1, null).ImportIntoInventory("Drawer R", threads));
			Assert.True(new ImportManager(1, null).ImportIntoFavorites("Fav R", threads));
			run((suite, module, driver) =>
			{
				// View > My Inventory, Drawer R, a click on Red Multi's ID, Tools > Delete Row, Edit > Undo, Edit > Redo;
				// View > My Favorites, Fav R, the same (T15, T16, T22, T11).
				Func<MenuItem, string, IDatagridView> deleteUndoRedo = (item, list) =>
				{
					item.PerformClick();
					IChartView chart = module.openChartsManager.currentChartView;
					chart.currentInfoPanelView.comboBox.SelectedItem = list;
					chart.currentDatagridView.UnselectAllRows();
					((DataGrid)chart.currentDatagridView).CurrentCell = new DataGridCell(2, 1);
					driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
					((ToolsMenu)module.toolsMenuUtility).menuItemToolsDeleteRow.PerformClick();
					((EditMenu)module.editMenuUtility).menuItemEditUndo.PerformClick();
					((EditMenu)module.editMenuUtility).menuItemEditRedo.PerformClick();
					return chart.currentDatagridView;
				};
				Assert.Equal("Cherry,Poppy", names(deleteUndoRedo(((ViewMenu)module.viewMenuUtility).menuItemViewInventory, "Drawer R")));
				Assert.Equal("Cherry,Poppy", names(deleteUndoRedo(((ViewMenu)module.viewMenuUtility).menuItemViewFavorites, "Fav R")));
			});
		}

		[Fact]
		public void DeleteRowAfterAClickOnTheIDOfARowInMyInventoryOrMyFavoritesLeavesTheNextRowsID()
		{
			// Saved lists of Cherry, Poppy, Red Multi and White.
			List<int[]> threads = new List<int[]> { new[] { 5, 0 }, new[] { 6, 0 }, new[] { 7, 0 }, new[] { 8, 0 } };
			Assert.True(new ImportManager(1, null).ImportIntoInventory("Drawer T", threads));
			Assert.True(new ImportManager(1, null).ImportIntoFavorites("Fav T", threads));
			run((suite, module, driver) =>
			{
				// View > My Inventory, Drawer T, a click on Red Multi's ID, Tools > Delete Row; View > My Favorites, Fav T,
				// the same (T15, T16, T22).
				Func<MenuItem, string, IDatagridView> deleteRow = (item, list) =>
				{
					item.PerformClick();
					IChartView chart = module.openChartsManager.currentChartView;
					chart.currentInfoPanelView.comboBox.SelectedItem = list;
					chart.currentDatagridView.UnselectAllRows();
					((DataGrid)chart.currentDatagridView).CurrentCell = new DataGridCell(2, 1);
					driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
					((ToolsMenu)module.toolsMenuUtility).menuItemToolsDeleteRow.PerformClick();
					return chart.currentDatagridView;
				};
				foreach (IDatagridView grid in new[] { deleteRow(((ViewMenu)module.viewMenuUtility).menuItemViewInventory, "Drawer T"),
					deleteRow(((ViewMenu)module.viewMenuUtility).menuItemViewFavorites, "Fav T") })
				{
					Assert.Equal("Cherry,Poppy,White", names(grid));
					Assert.Equal("1,2,4", string.Join(",", grid.CurrentDataView.Cast<DataRowView>().Select(r => r[grid.COLUMNNAME_ROWNUMBER])));
				}
			});
		}

		[Fact]
		public void AddThreadOfAThreadJustDeletedFromMyInventoryBringsItBackWithAmountOneAndChangesNoOtherRow()
		{
			// A saved list of Cherry and Red Multi.
			Assert.True(new ImportManager(1, null).ImportIntoInventory("Drawer G", new List<int[]> { new[] { 5, 0 }, new[] { 7, 0 } }));
			run((suite, module, driver) =>
			{
				// View > My Inventory, Drawer G, Tools > Delete Row of Red Multi, then Add Thread of Red Multi (T15, T22).
				((ViewMenu)module.viewMenuUtility).menuItemViewInventory.PerformClick();
				IChartView chart = module.openChartsManager.currentChartView;
				chart.currentInfoPanelView.comboBox.SelectedItem = "Drawer G";
				IDatagridView grid = chart.currentDatagridView;
				grid.UnselectAllRows();
				grid.SetCurrentRow(1);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsDeleteRow.PerformClick();
				grid.AddRow(2, 7);
				Assert.Equal("Cherry,Red Multi", names(grid));
				Assert.Equal("1,1", string.Join(",", grid.CurrentDataView.Cast<DataRowView>().Select(r => r[grid.COLUMNNAME_INVENTORYAMOUNT])));
			});
		}

		[Fact]
		public void UndoOfClearInMyInventoryOrMyFavoritesBringsBackEachRowOnceAsItWasInItsOwnList()
		{
			// Saved lists of Cherry, Poppy and Red Multi, and another list of Cherry each.
			List<int[]> threads = new List<int[]> { new[] { 5, 0 }, new[] { 6, 0 }, new[] { 7, 0 } };
			Assert.True(new ImportManager(1, null).ImportIntoInventory("Drawer C", threads));
			Assert.True(new ImportManager(1, null).ImportIntoInventory("Drawer D", new List<int[]> { new[] { 5, 0 } }));
			Assert.True(new ImportManager(1, null).ImportIntoFavorites("Fav C", threads));
			Assert.True(new ImportManager(1, null).ImportIntoFavorites("Fav D", new List<int[]> { new[] { 5, 0 } }));
			run((suite, module, driver) =>
			{
				// View > My Inventory, Drawer C, a click on the second row's ID, Edit > Clear, Edit > Undo, a click on the
				// second row; View > My Favorites, Fav C, the same; a new thread chart of Red and Dark Red, the same (T15,
				// T16, T3, T12, T11): each shows its rows again, the click picks its row, and the table, for the lists the
				// rows of all lists, holds as many rows as before.
				Func<string, string> clearUndo = list =>
				{
					IChartView chart = module.openChartsManager.currentChartView;
					if (list != null)
					{
						chart.currentInfoPanelView.comboBox.SelectedItem = list;
					}
					IDatagridView grid = chart.currentDatagridView;
					int rows = grid.dataTable.Rows.Count;
					((DataGrid)grid).CurrentCell = new DataGridCell(1, 1);
					driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
					((EditMenu)module.editMenuUtility).menuItemEditClear.PerformClick();
					((EditMenu)module.editMenuUtility).menuItemEditUndo.PerformClick();
					Assert.Equal(rows, grid.dataTable.Rows.Count);
					grid.UnselectAllRows();
					grid.SetCurrentRow(1);
					return names(grid) + "/" + grid.CurrentDataRow[grid.COLUMNNAME_THREADNAME];
				};
				((ViewMenu)module.viewMenuUtility).menuItemViewInventory.PerformClick();
				Assert.Equal("Cherry,Poppy,Red Multi/Poppy", clearUndo("Drawer C"));
				((ViewMenu)module.viewMenuUtility).menuItemViewFavorites.PerformClick();
				Assert.Equal("Cherry,Poppy,Red Multi/Poppy", clearUndo("Fav C"));
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				module.openChartsManager.currentChartView.currentDatagridView.AddRow(1, 1);
				module.openChartsManager.currentChartView.currentDatagridView.AddRow(1, 2);
				Assert.Equal("Red,Dark Red/Dark Red", clearUndo(null));
			});
		}

		[Fact]
		public void UndoOfDeleteRowOfTheOnlyRowOfAMyInventoryListLeavesTheRowsAddedAfterItToTheirOwnUndo()
		{
			// A saved list of Poppy.
			Assert.True(new ImportManager(1, null).ImportIntoInventory("Drawer S", new List<int[]> { new[] { 6, 0 } }));
			run((suite, module, driver) =>
			{
				// View > My Inventory, Drawer S, Tools > Delete Row of Poppy, Edit > Undo; Add Thread of Red Multi, Edit >
				// Undo (T15, T22, T11).
				((ViewMenu)module.viewMenuUtility).menuItemViewInventory.PerformClick();
				IChartView chart = module.openChartsManager.currentChartView;
				chart.currentInfoPanelView.comboBox.SelectedItem = "Drawer S";
				IDatagridView grid = chart.currentDatagridView;
				grid.UnselectAllRows();
				grid.SetCurrentRow(0);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsDeleteRow.PerformClick();
				((EditMenu)module.editMenuUtility).menuItemEditUndo.PerformClick();
				grid.AddRow(2, 7);
				((EditMenu)module.editMenuUtility).menuItemEditUndo.PerformClick();
				Assert.Equal("Poppy", names(grid));
			});
		}

		[Fact]
		public void UndoOfDeleteRowOfABrandOrAManufacturerBringsItBackAndRedoTakesItAgain()
		{
			run((suite, module, driver) =>
			{
				// A thread chart open first; Tools > System Tables > Brands, Manufacturer Sulky, Tools > Delete Row of Sulky
				// Rayon 40, Yes, Edit > Undo, Edit > Redo; Tools > System Tables > Manufacturers, the same of the first
				// manufacturer (T3, T31, T30, T22, T11).
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				Func<MenuItem, string, string[]> deleteUndoRedo = (item, manufacturer) =>
				{
					item.PerformClick();
					IChartView chart = module.openChartsManager.currentChartView;
					if (manufacturer != null)
					{
						chart.currentInfoPanelView.comboBox.SelectedItem = manufacturer;
					}
					IDatagridView grid = chart.currentDatagridView;
					Func<string> shown = () => string.Join(",", grid.CurrentDataView.Cast<DataRowView>().Select(r => r[grid.COLUMNNAME_NAME]));
					string before = shown();
					grid.UnselectAllRows();
					grid.SetCurrentRow(0);
					driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
					((ToolsMenu)module.toolsMenuUtility).menuItemToolsDeleteRow.PerformClick();
					string deleted = shown();
					((EditMenu)module.editMenuUtility).menuItemEditUndo.PerformClick();
					Assert.Equal(before, shown());
					((EditMenu)module.editMenuUtility).menuItemEditRedo.PerformClick();
					Assert.Equal(deleted, shown());
					return before.Split(',');
				};
				Assert.Contains("Sulky Rayon 40", deleteUndoRedo(((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesThreadTypes, "Sulky"));
				Assert.Equal("Independent Designer", deleteUndoRedo(((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesManufacturers, null)[0]);
			});
		}

		[Fact]
		public void RedoOfAClearWithAnotherChartInFrontClearsTheChartTheClearWasDoneIn()
		{
			run((suite, module, driver) =>
			{
				// Two thread charts, of Red and Green and of Blue and Dark Red; Edit > Clear of the first, Yes, Edit > Undo; a
				// click on the second, Edit > Redo (T3, T12, T11).
				EditMenu edit = (EditMenu)module.editMenuUtility;
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IDatagridView first = module.openChartsManager.currentChartView.currentDatagridView;
				first.AddRow(1, 1);
				first.AddRow(1, 3);
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IDatagridView second = module.openChartsManager.currentChartView.currentDatagridView;
				second.AddRow(1, 4);
				second.AddRow(1, 2);
				rightClick(first);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				edit.menuItemEditClear.PerformClick();
				edit.menuItemEditUndo.PerformClick();
				Assert.Equal("Red,Green", names(first));
				rightClick(second);
				edit.menuItemEditRedo.PerformClick();
				Assert.Equal("", names(first));
				Assert.Equal("Blue,Dark Red", names(second));
			});
		}

		[Fact]
		public void UndoOfAddThreadOfAThreadDeletedAndBroughtBackInMyInventoryTakesAwayNoOtherRow()
		{
			// A saved list of Cherry, Poppy and Red Multi.
			Assert.True(new ImportManager(1, null).ImportIntoInventory("Drawer V", new List<int[]> { new[] { 5, 0 }, new[] { 6, 0 }, new[] { 7, 0 } }));
			run((suite, module, driver) =>
			{
				// View > My Inventory, Drawer V, Add Thread of White; Tools > Delete Row of Poppy, Edit > Undo; Add Thread
				// of Poppy, Edit > Undo (T15, T22, T11).
				((ViewMenu)module.viewMenuUtility).menuItemViewInventory.PerformClick();
				IChartView chart = module.openChartsManager.currentChartView;
				chart.currentInfoPanelView.comboBox.SelectedItem = "Drawer V";
				IDatagridView grid = chart.currentDatagridView;
				grid.AddRow(2, 8);
				grid.UnselectAllRows();
				grid.SetCurrentRow(1);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsDeleteRow.PerformClick();
				((EditMenu)module.editMenuUtility).menuItemEditUndo.PerformClick();
				grid.AddRow(2, 6);
				((EditMenu)module.editMenuUtility).menuItemEditUndo.PerformClick();
				Assert.Equal("Cherry,Poppy,Red Multi,White", names(grid));
			});
		}

		[Fact]
		public void UndoOfDeleteRowInTheOtherSystemTablesBringsTheRowBackAndRedoTakesItAgain()
		{
			run((suite, module, driver) =>
			{
				// A thread chart open first; Tools > System Tables > Threads, Tools > Delete Row of the first row, Yes,
				// Edit > Undo, Edit > Redo, File > Close, No; the same in Thread Set Threads, Thread Sets and Category Items.
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				foreach (MenuItem item in new[] { tools.menuItemToolsSystemTablesThreads, tools.menuItemToolsSystemTablesThreadSetThreads,
					tools.menuItemToolsSystemTablesThreadSets, tools.menuItemToolsSystemTablesCategoryItems })
				{
					item.PerformClick();
					IDatagridView grid = module.openChartsManager.currentChartView.currentDatagridView;
					Func<string> shown = () => string.Join(",", grid.CurrentDataView.Cast<DataRowView>().Select(r => r[grid.COLUMNNAME_ROWID]));
					string before = shown();
					grid.UnselectAllRows();
					grid.SetCurrentRow(0);
					driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
					tools.menuItemToolsDeleteRow.PerformClick();
					string deleted = shown();
					Assert.NotEqual(before, deleted);
					((EditMenu)module.editMenuUtility).menuItemEditUndo.PerformClick();
					Assert.Equal(before, shown());
					((EditMenu)module.editMenuUtility).menuItemEditRedo.PerformClick();
					Assert.Equal(deleted, shown());
					driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
					module.fileMenuUtility.menuItemFileClose.PerformClick();
				}
			});
		}

		[Fact]
		public void RedoOfADeleteRowOfTheLastRowOfASystemTableTakesThatRowAgain()
		{
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Threads, Tools > Delete Row of the last row, Yes, Edit > Undo, Edit > Redo,
				// File > Close, No; the same in Thread Set Threads, Category Items and Manufacturers.
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				foreach (MenuItem item in new[] { tools.menuItemToolsSystemTablesThreads, tools.menuItemToolsSystemTablesThreadSetThreads,
					tools.menuItemToolsSystemTablesCategoryItems, tools.menuItemToolsSystemTablesManufacturers })
				{
					item.PerformClick();
					IDatagridView grid = module.openChartsManager.currentChartView.currentDatagridView;
					Func<string> shown = () => string.Join(",", grid.CurrentDataView.Cast<DataRowView>().Select(r => r[grid.COLUMNNAME_ROWID]));
					grid.UnselectAllRows();
					grid.SetCurrentRow(grid.CurrentDataView.Count - 1);
					driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
					tools.menuItemToolsDeleteRow.PerformClick();
					string deleted = shown();
					((EditMenu)module.editMenuUtility).menuItemEditUndo.PerformClick();
					((EditMenu)module.editMenuUtility).menuItemEditRedo.PerformClick();
					Assert.Equal(deleted, shown());
					driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
					module.fileMenuUtility.menuItemFileClose.PerformClick();
				}
			});
		}

		[Fact]
		public void ClosingTheThreadsTableWithAThreadSetDeletedInTheOpenThreadSetsTableClosesIt()
		{
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Threads, then Thread Sets, Tools > Delete Row of Madeira Reds, Yes; the Threads
				// table made current and File > Close.
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				tools.menuItemToolsSystemTablesThreads.PerformClick();
				IChartView threads = module.openChartsManager.currentChartView;
				tools.menuItemToolsSystemTablesThreadSets.PerformClick();
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				tools.menuItemToolsDeleteRow.PerformClick();
				rightClick(threads.currentDatagridView);
				module.fileMenuUtility.menuItemFileClose.PerformClick();
				Assert.DoesNotContain(threads, module.openChartsManager.openedCharts);
			});
		}

		[Fact]
		public void ThreadSetThreadsOpensWithEveryThreadSetDeletedInTheOpenThreadSetsTable()
		{
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Thread Sets, Tools > Delete Row of each thread set (Madeira Reds and any another
				// job added), Yes; Tools > System Tables > Thread Set Threads.
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				tools.menuItemToolsSystemTablesThreadSets.PerformClick();
				IDatagridView sets = module.openChartsManager.currentChartView.currentDatagridView;
				for (int left = sets.CurrentDataView.Count; left > 0; left--)
				{
					driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
					tools.menuItemToolsDeleteRow.PerformClick();
				}
				Assert.Equal(0, sets.CurrentDataView.Count);
				tools.menuItemToolsSystemTablesThreadSetThreads.PerformClick();
				IChartView chart = module.openChartsManager.currentChartView;
				Assert.Equal(IChartView.ChartTypes.ThreadSetThreads, chart.currentChartType);
				Assert.Empty(chart.currentInfoPanelView.comboBox.Items);
			});
		}

		[Fact]
		public void ABrandsEditAndTheUndoOfItsSavedDeleteRowAreStored()
		{
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Brands, Manufacturer Madeira: Edit of Madeira Rayon 40, a new Description, OK, File >
				// Save, twice; Tools > Delete Row, Yes, File > Save, Edit > Undo, File > Save; File > Close and Brands opened
				// again (T31, T22, T11).
				Func<IChartView> open = () =>
				{
					((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesThreadTypes.PerformClick();
					IChartView chart = module.openChartsManager.currentChartView;
					chart.currentInfoPanelView.comboBox.SelectedItem = "Madeira";
					chart.currentDatagridView.SetCurrentRow(0);
					return chart;
				};
				IChartView brands = open();
				foreach (string description in new[] { "Rayon, first edit", "Rayon, second edit" })
				{
					driver.On<BrandAddEditItemView>(v => { v.textBoxDescription.Text = description; DialogDriver.Press(v, "OK"); });
					brands.currentInfoPanelView.buttonEdit_Click(this, EventArgs.Empty);
					module.fileMenuUtility.menuItemFileSave.PerformClick();
				}
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsDeleteRow.PerformClick();
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				((EditMenu)module.editMenuUtility).menuItemEditUndo.PerformClick();
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				module.fileMenuUtility.menuItemFileClose.PerformClick();
				IDatagridView grid = open().currentDatagridView;
				Assert.Equal(new[] { "Rayon, second edit" }, grid.CurrentDataView.Cast<DataRowView>()
					.Where(r => r["BRANDNAME"].ToString() == "Madeira Rayon 40").Select(r => r["BRANDDESCRIPTION"].ToString()));
			});
		}

		[Fact]
		public void AddIntoAnEmptyThreadSetsBrandsCategoryItemsOrManufacturersTableListsTheRowAdded()
		{
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Thread Sets, Tools > Delete Row of each thread set, Yes; the panel's Add, a name,
				// OK; File > Close, No; the same in Brands (Independent Designer, no brands), Category Items and
				// Manufacturers (T33, T22, T31, T34, T30).
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				foreach (MenuItem item in new[] { tools.menuItemToolsSystemTablesThreadSets, tools.menuItemToolsSystemTablesThreadTypes,
					tools.menuItemToolsSystemTablesCategoryItems, tools.menuItemToolsSystemTablesManufacturers })
				{
					item.PerformClick();
					IChartView chart = module.openChartsManager.currentChartView;
					IDatagridView grid = chart.currentDatagridView;
					for (int left = grid.CurrentDataView.Count; left > 0; left--)
					{
						driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
						tools.menuItemToolsDeleteRow.PerformClick();
					}
					driver.On<IAddEditItemView>(v =>
					{
						v.textBoxName.Text = "Zz Spare";
						if (v.textBoxDisplayName != null) v.textBoxDisplayName.Text = "Zz Spare";
						if (v is BrandAddEditItemView) StartTests.Find<ComboBox>(v).ToList().ForEach(box => box.SelectedIndex = 0);
						DialogDriver.Press(v, "OK");
					});
					chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
					Assert.Equal(new[] { "Zz Spare" }, grid.CurrentDataView.Cast<DataRowView>().Select(r => r[grid.COLUMNNAME_NAME].ToString()));
					driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
					module.fileMenuUtility.menuItemFileClose.PerformClick();
				}
			});
		}

		[Fact]
		public void AddInTheThreadsTableOfABrandWithNoThreadsListsTheThreadAndSaveStoresIt()
		{
			// A brand Zz Mara 100 of Robison-Anton, with no threads.
			Brands brandsData = new Brands();
			DataTable table = brandsData.Load();
			Assert.True(brandsData.Add(table, 2, "Zz Mara 100", "Zz Mara 100", 6, 7, 8, "", true));
			Assert.True(brandsData.Save(table));
			int brandID = Convert.ToInt32(table.Rows[table.Rows.Count - 1][brandsData.FIELD_BRANDID]);
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Threads, Brand Zz Mara 100; the panel's Add, Color 5001, Name Mara Red, a Color
				// Family, OK; File > Save (T32).
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesThreads.PerformClick();
				IChartView chart = module.openChartsManager.currentChartView;
				chart.currentInfoPanelView.comboBox.SelectedItem = "Zz Mara 100";
				driver.On<ThreadAddEditItemView>(v =>
				{
					v.textBoxDisplayName.Text = "5001";
					v.textBoxName.Text = "Mara Red";
					v.comboBoxColorFamily.SelectedIndex = 0;
					DialogDriver.Press(v, "OK");
				});
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				Assert.Equal("Mara Red", names(chart.currentDatagridView));
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(new[] { "Mara Red" }, new Threads().LoadByBrand(brandID).Rows.Cast<DataRow>().Select(r => r["THREADNAME"].ToString()));
			});
		}

		[Fact]
		public void ThreadsAndThreadSetsOpenWithTheirBrandListEmptyWhenNoBrandIsListed()
		{
			// Included? unticked on every brand, as Brands' Edit stores it (T31); ticked again after the job.
			Brands brandsData = new Brands();
			int[] included = brandsData.Load().Rows.Cast<DataRow>().Where(r => Convert.ToBoolean(r["BRANDISINCLUDED"].ToString()))
				.Select(r => Convert.ToInt32(r["BRANDID"])).ToArray();
			Action<bool> include = isIncluded =>
			{
				DataTable table = brandsData.Load();
				foreach (DataRow r in included.Select(id => brandsData.Find(table, id)))
				{
					Assert.True(brandsData.Change(table, Convert.ToInt32(r["BRANDID"]), Convert.ToInt32(r["BRANDMANUFACTURERID"]), r["BRANDNAME"].ToString(),
						r["BRANDDISPLAYNAME"].ToString(), Convert.ToInt32(r["BRANDTYPEID"]), Convert.ToInt32(r["BRANDWEIGHTID"]),
						Convert.ToInt32(r["BRANDSPOOLID"]), r["BRANDDESCRIPTION"].ToString(), isIncluded));
				}
				Assert.True(brandsData.Save(table));
			};
			include(false);
			try
			{
				run((suite, module, driver) =>
				{
					// Tools > System Tables > Threads, then Thread Sets (T32, T33).
					ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
					foreach (MenuItem item in new[] { tools.menuItemToolsSystemTablesThreads, tools.menuItemToolsSystemTablesThreadSets })
					{
						item.PerformClick();
						IChartView chart = module.openChartsManager.currentChartView;
						Assert.Empty(chart.currentInfoPanelView.comboBox.Items);
						Assert.Equal(0, chart.currentDatagridView.CurrentDataView.Count);
					}
				});
			}
			finally
			{
				include(true);
			}
		}

		[Fact]
		public void TheRecentEntryOfTheManufacturersTableOpensItAfterBrandsWasOpened()
		{
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Manufacturers, File > Close; the same in Brands; File > System Manufacturers (T30).
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				foreach (MenuItem item in new[] { tools.menuItemToolsSystemTablesManufacturers, tools.menuItemToolsSystemTablesThreadTypes })
				{
					item.PerformClick();
					module.fileMenuUtility.menuItemFileClose.PerformClick();
				}
				module.fileMenuUtility.FindMRUMenuItem("System Manufacturers").PerformClick();
				Assert.Equal(IChartView.ChartTypes.Manufacturers, module.openChartsManager.currentChartView.currentChartType);
			});
		}

		[Fact]
		public void TheRecentEntryOfTheThreadsTableOpensItAfterThreadSetThreadsWasOpened()
		{
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Threads, File > Close; the same in Thread Set Threads; File > System Threads (T32).
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				foreach (MenuItem item in new[] { tools.menuItemToolsSystemTablesThreads, tools.menuItemToolsSystemTablesThreadSetThreads })
				{
					item.PerformClick();
					module.fileMenuUtility.menuItemFileClose.PerformClick();
				}
				module.fileMenuUtility.FindMRUMenuItem("System Threads").PerformClick();
				Assert.Equal(IChartView.ChartTypes.Threads, module.openChartsManager.currentChartView.currentChartType);
			});
		}

		[Fact]
		public void DeleteRowOfTheFirstRowWithItsCellOpenInTheOtherSystemTablesTakesItAndChangesNoOtherRow()
		{
			// A thread set Madeira Zz of Red in Drawer Zz1 and Dark Red in Drawer Zz2.
			ThreadSets sets = new ThreadSets();
			DataTable table = sets.LoadByBrand(1);
			Assert.True(sets.Add(table, 1, "Madeira Zz", "Madeira Zz", ""));
			int setID = Convert.ToInt32(table.Rows[table.Rows.Count - 1][sets.FIELD_THREADSETID]);
			Assert.True(sets.Save(table));
			ThreadSetThreads setThreads = new ThreadSetThreads();
			DataTable rows = setThreads.LoadByThreadSet(setID);
			Assert.True(setThreads.Add(rows, setID, 1, 1, "1", "Drawer Zz1"));
			Assert.True(setThreads.Add(rows, setID, 1, 2, "1", "Drawer Zz2"));
			Assert.True(setThreads.Save(rows));
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Threads, a click into the first row's name cell, Tools > Delete Row, Yes; File >
				// Close, No; the same in Thread Sets, Category Items and, Thread Set Madeira Zz, the location cell of Thread
				// Set Threads (T32, T33, T34, T22).
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				foreach (MenuItem item in new[] { tools.menuItemToolsSystemTablesThreads, tools.menuItemToolsSystemTablesThreadSets,
					tools.menuItemToolsSystemTablesCategoryItems, tools.menuItemToolsSystemTablesThreadSetThreads })
				{
					item.PerformClick();
					IChartView chart = module.openChartsManager.currentChartView;
					string column = chart.currentDatagridView.COLUMNNAME_NAME;
					if (item == tools.menuItemToolsSystemTablesThreadSetThreads)
					{
						chart.currentInfoPanelView.comboBox.SelectedItem = "Madeira Zz";
						column = chart.currentDatagridView.COLUMNNAME_THREADSETTHREADLOCATION;
					}
					DataGrid grid = (DataGrid)chart.currentDatagridView;
					Func<string[]> cells = () => chart.currentDatagridView.CurrentDataView.Cast<DataRowView>().Select(r => r[column].ToString()).ToArray();
					string[] before = cells();
					DataGridColumnStyle style = chart.currentDatagridView.dgTableStyle.GridColumnStyles[column];
					chart.currentDatagridView.UnselectAllRows();
					grid.CurrentCell = new DataGridCell(0, chart.currentDatagridView.dgTableStyle.GridColumnStyles.IndexOf(style));
					grid.BeginEdit(style, 0);
					driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
					tools.menuItemToolsDeleteRow.PerformClick();
					Application.DoEvents();
					grid.CurrentCell = new DataGridCell(0, 0);
					Assert.Equal(before.Skip(1), cells());
					driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
					module.fileMenuUtility.menuItemFileClose.PerformClick();
				}
			});
		}

		[Fact]
		public void AClickIntoASystemTableAfterDeleteRowOfTheRowAddedLastGoesOn()
		{
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Manufacturers, the panel's Add, a name, OK (the grid scrolls to the row), Tools >
				// Delete Row, Yes, a click into the grid; File > Close, No; the same in Category Items, Threads and Thread Sets
				// (T30, T34, T32, T33, T22).
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				foreach (MenuItem item in new[] { tools.menuItemToolsSystemTablesManufacturers, tools.menuItemToolsSystemTablesCategoryItems,
					tools.menuItemToolsSystemTablesThreads, tools.menuItemToolsSystemTablesThreadSets })
				{
					item.PerformClick();
					IChartView chart = module.openChartsManager.currentChartView;
					IDatagridView grid = chart.currentDatagridView;
					int rows = grid.CurrentDataView.Count;
					driver.On<IAddEditItemView>(v =>
					{
						v.textBoxName.Text = "Zz Spare";
						if (v.textBoxDisplayName != null) v.textBoxDisplayName.Text = "Zz Spare";
						StartTests.Find<ComboBox>(v).Where(box => box.Items.Count > 0).ToList().ForEach(box => box.SelectedIndex = 0);
						DialogDriver.Press(v, "OK");
					});
					chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
					Assert.Equal(rows + 1, grid.CurrentDataView.Count);
					driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
					tools.menuItemToolsDeleteRow.PerformClick();
					((Control)grid).Select();
					Assert.Equal(rows, grid.CurrentDataView.Count);
					driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
					module.fileMenuUtility.menuItemFileClose.PerformClick();
				}
			});
		}

		[Fact]
		public void MoveThreadsOfTwoRowsWithinTheChartMovesThemDownAndUp()
		{
			run((suite, module, driver) =>
			{
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView chart = module.openChartsManager.currentChartView;
				IDatagridView grid = chart.currentDatagridView;
				grid.AddRow(1, 2);
				grid.AddRow(1, 3);
				grid.AddRow(1, 1);
				grid.AddRow(1, 4);

				// Two rows highlighted, Tools > Move Threads within the chart before row 4, then the last two before row 1,
				// then the first two before row 4 again (T24).
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsMoveThreads.PerformClick();
				MoveRowForm move = Application.OpenForms.OfType<MoveRowForm>().Single();
				Action<int, int> moveTwo = (first, before) =>
				{
					grid.UnselectAllRows();
					grid.SetCurrentRow(first);
					((DataGrid)grid).Select(first + 1);
					StartTests.Find<NumericUpDown>(move).Single().Value = before;
					DialogDriver.Press(move, "OK");
				};
				moveTwo(0, 4);
				Assert.Equal("Red,Dark Red,Green,Blue", names(grid));
				moveTwo(2, 1);
				Assert.Equal("Green,Blue,Red,Dark Red", names(grid));
				moveTwo(0, 4);
				move.Close();
				Assert.Equal("Red,Green,Blue,Dark Red", names(grid));
			});
		}

		[Fact]
		public void CopyThreadsAfterAMoveWithinTheChartPutsTheCopyBeforeTheRowChosen()
		{
			run((suite, module, driver) =>
			{
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IDatagridView grid = module.openChartsManager.currentChartView.currentDatagridView;
				grid.AddRow(1, 1);
				grid.AddRow(1, 3);
				grid.AddRow(1, 4);

				// Tools > Move Threads of Blue before row 1, then Copy Threads of Green before row 1 (T24).
				grid.UnselectAllRows();
				grid.SetCurrentRow(2);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsMoveThreads.PerformClick();
				MoveRowForm move = Application.OpenForms.OfType<MoveRowForm>().Single();
				StartTests.Find<NumericUpDown>(move).Single().Value = 1;
				DialogDriver.Press(move, "OK");
				grid.UnselectAllRows();
				grid.SetCurrentRow(2);
				StartTests.Find<RadioButton>(move).Single(r => r.Text == "&Copy").Checked = true;
				DialogDriver.Press(move, "OK");
				move.Close();
				Assert.Equal("Green,Blue,Red,Green", names(grid));
			});
		}

		[Fact]
		public void UndoOfMoveThreadsPutsTheRowBackAndRedoMovesItAgain()
		{
			run((suite, module, driver) =>
			{
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IDatagridView grid = module.openChartsManager.currentChartView.currentDatagridView;
				EditMenu edit = (EditMenu)module.editMenuUtility;
				grid.AddRow(1, 1);
				grid.AddRow(1, 3);
				grid.AddRow(1, 4);

				// Tools > Move Threads of Blue before row 1, Edit > Undo, Edit > Redo (T24, T22).
				grid.UnselectAllRows();
				grid.SetCurrentRow(2);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsMoveThreads.PerformClick();
				MoveRowForm move = Application.OpenForms.OfType<MoveRowForm>().Single();
				StartTests.Find<NumericUpDown>(move).Single().Value = 1;
				DialogDriver.Press(move, "OK");
				move.Close();
				Assert.Equal("Blue,Red,Green", names(grid));
				edit.menuItemEditUndo.PerformClick();
				Assert.Equal("Red,Green,Blue", names(grid));
				Assert.Equal(new[] { 1, 2, 3 }, grid.CurrentDataView.Cast<DataRowView>().Select(r => Convert.ToInt32(r[grid.COLUMNNAME_ROWNUMBER])));
				edit.menuItemEditRedo.PerformClick();
				Assert.Equal("Blue,Red,Green", names(grid));
			});
		}

		[Fact]
		public void RedoAfterTwoUndosOfMoveThreadsReplaysEachUndoneMoveOnceAndThenNothing()
		{
			run((suite, module, driver) =>
			{
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IDatagridView grid = module.openChartsManager.currentChartView.currentDatagridView;
				EditMenu edit = (EditMenu)module.editMenuUtility;
				grid.AddRow(1, 1);
				grid.AddRow(1, 2);
				grid.AddRow(1, 3);
				grid.AddRow(1, 4);

				// Tools > Move Threads of Dark Red and Green before row 1, Edit > Undo twice, Edit > Redo three times.
				grid.UnselectAllRows();
				grid.SetCurrentRow(1);
				((DataGrid)grid).Select(2);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsMoveThreads.PerformClick();
				MoveRowForm move = Application.OpenForms.OfType<MoveRowForm>().Single();
				StartTests.Find<NumericUpDown>(move).Single().Value = 1;
				DialogDriver.Press(move, "OK");
				move.Close();
				Assert.Equal("Dark Red,Green,Red,Blue", names(grid));
				edit.menuItemEditUndo.PerformClick();
				edit.menuItemEditUndo.PerformClick();
				Assert.Equal("Red,Dark Red,Green,Blue", names(grid));
				edit.menuItemEditRedo.PerformClick();
				edit.menuItemEditRedo.PerformClick();
				Assert.Equal("Dark Red,Green,Red,Blue", names(grid));
				edit.menuItemEditRedo.PerformClick();
				Assert.Equal("Dark Red,Green,Red,Blue", names(grid));
			});
		}

		[Fact]
		public void MoveThreadsWithinAChartWhoseTitleAnotherChartHasMovesTheRowsThere()
		{
			run((suite, module, driver) =>
			{
				// Two open charts of one title (as a saved Thread Chart 4 reopened and File > New give), Red and Green in
				// the second; Tools > Move Threads of Green before row 1, the chart offered kept (T24).
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView first = module.openChartsManager.currentChartView;
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView second = module.openChartsManager.currentChartView;
				((Form)second).Text = first.currentChartViewTitle;
				second.currentDatagridView.AddRow(1, 1);
				second.currentDatagridView.AddRow(1, 3);
				second.currentDatagridView.UnselectAllRows();
				second.currentDatagridView.SetCurrentRow(1);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsMoveThreads.PerformClick();
				MoveRowForm move = Application.OpenForms.OfType<MoveRowForm>().Single();
				DialogDriver.Press(move, "OK");
				move.Close();
				Assert.Equal("Green,Red", names(second.currentDatagridView));
				Assert.Equal("", names(first.currentDatagridView));
			});
		}

		/// <summary>
		/// Starts the suite on this module as a user does, answering the licence wizard with the trial, runs the job
		/// and closes the suite; a chart left with changes is not saved.
		/// </summary>
		[Fact]
		public void FileCloseAfterWindowMenuPicksTheEarlierChartClosesIt()
		{
			run((suite, module, driver) =>
			{
				// File > New twice: Mono opens Thread Chart 2 behind Thread Chart 1, and it becomes the current chart.
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				Application.DoEvents();
				IChartView first = module.openChartsManager.currentChartView;
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				Application.DoEvents();
				IChartView second = module.openChartsManager.currentChartView;
				// Window > Thread Chart 1, chosen in the Window menu as a click opens it.
				BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
				MenuItem window = ((Menu)typeof(Form).GetProperty("ActiveMenu", flags).GetValue(suite, null))
					.MenuItems.Cast<MenuItem>().Single(m => m.Text == "&Window");
				typeof(MenuItem).GetMethod("PopulateWindowMenu", flags).Invoke(window, null);
				typeof(MenuItem).GetMethod("PerformPopup", flags).Invoke(window, null);
				window.MenuItems.Cast<MenuItem>().Single(m => m.Text.EndsWith(" " + first.Text)).PerformClick();
				// File > Close closes Thread Chart 1, the chart picked, and leaves Thread Chart 2 open.
				module.fileMenuUtility.menuItemFileClose.PerformClick();
				Assert.True(first.IsDisposed);
				Assert.False(second.IsDisposed);
			});
		}

		private void run(Action<FormeasySuite, easyThread, DialogDriver> job)
		{
			// New charts open in the shipped placement, whatever chart an earlier job left current at File > Exit.
			Preference placement = new Preference();
			placement.Load();
			placement.NewChart_Window_Size = "{Width=640, Height=480}";
			placement.NewChart_Window_Location = "{X=0,Y=0}";
			placement.NewChart_Window_WindowState = "Normal";
			placement.Save();
			ModuleJobs.Run<easyThread>(fixture, 1, (suite, module, driver) =>
			{
				job(suite, module, driver);
				for (int i = 0; i < 3; i++)
				{
					driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
				}
			});
		}

		/// <summary>A stored brand of Robison-Anton with the threads named, in that order; its id.</summary>
		private static int brandOfThreads(string brand, params string[] threadNames)
		{
			Brands brandsData = new Brands();
			DataTable brands = brandsData.Load();
			Assert.True(brandsData.Add(brands, 2, brand, brand, 6, 7, 8, "", true));
			Assert.True(brandsData.Save(brands));
			int brandID = Convert.ToInt32(brands.Rows[brands.Rows.Count - 1][brandsData.FIELD_BRANDID]);
			Threads threadsData = new Threads();
			DataTable threads = threadsData.LoadByBrand(brandID);
			foreach (string name in threadNames)
			{
				Assert.True(threadsData.Add(threads, brandID, 1, name, "1", 1, 2, 3, false, "1,2,3"));
			}
			Assert.True(threadsData.Save(threads));
			return brandID;
		}

		private static string names(IDatagridView grid)
		{
			return string.Join(",", grid.CurrentDataView.Cast<DataRowView>().Select(r => r[grid.COLUMNNAME_THREADNAME].ToString()));
		}

		/// <summary>A right-click on a chart's grid, which makes its chart the current one.</summary>
		private static void rightClick(IDatagridView grid)
		{
			grid.dataGrid_MouseDown(grid, new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
		}

		[Fact]
		public void AThreadDeletedInTheThreadsTableAndBroughtBackByUndoStaysInTheOpenMyInventoryAndMyFavoritesListsAndTheirSaveKeepsIt()
		{
			// A brand Zz Mira 7 of Robison-Anton with the thread Mira Sky, held in a saved inventory list and favourites list.
			int brandID = brandOfThreads("Zz Mira 7", "Mira Sky");
			int sky = Convert.ToInt32(new Threads().LoadByBrand(brandID).Rows[0]["THREADID"]);
			Assert.True(new ImportManager(1, null).ImportIntoInventory("Drawer Sky", new List<int[]> { new[] { sky, 0 } }));
			Assert.True(new ImportManager(1, null).ImportIntoFavorites("Fav Sky", new List<int[]> { new[] { sky, 0 } }));
			run((suite, module, driver) =>
			{
				// View > My Inventory, Drawer Sky, and View > My Favorites, Fav Sky; Tools > System Tables > Threads, Zz Mira 7,
				// Tools > Delete Row of Mira Sky, Yes, Edit > Undo; File > Save of each list (T15, T16, T32, T22, T11).
				((ViewMenu)module.viewMenuUtility).menuItemViewInventory.PerformClick();
				IChartView inventoryChart = module.openChartsManager.currentChartView;
				inventoryChart.currentInfoPanelView.comboBox.SelectedItem = "Drawer Sky";
				((ViewMenu)module.viewMenuUtility).menuItemViewFavorites.PerformClick();
				IChartView favoritesChart = module.openChartsManager.currentChartView;
				favoritesChart.currentInfoPanelView.comboBox.SelectedItem = "Fav Sky";
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesThreads.PerformClick();
				module.openChartsManager.currentChartView.currentInfoPanelView.comboBox.SelectedItem = "Zz Mira 7";
				module.openChartsManager.currentChartView.currentDatagridView.SetCurrentRow(0);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsDeleteRow.PerformClick();
				((EditMenu)module.editMenuUtility).menuItemEditUndo.PerformClick();
				foreach (IChartView list in new[] { inventoryChart, favoritesChart })
				{
					list.Activate();
					module.fileMenuUtility.menuItemFileSave.PerformClick();
				}
				Assert.Equal(new[] { sky }, new UserInventoryThreads().FindByInventory(Convert.ToInt32(inventoryChart.currentInfoPanelView.currentID)).Select(r => Convert.ToInt32(r["INVENTORYTHREADTHREADID"])));
				Assert.Equal(new[] { sky }, new UserFavoriteThreads().FindByFavorite(Convert.ToInt32(favoritesChart.currentInfoPanelView.currentID)).Select(r => Convert.ToInt32(r["FAVORITETHREADTHREADID"])));
			});
		}

		[Fact]
		public void UndoOfAThreadsDeleteAfterSaveAllBringsBackOnlyTheListEntriesItTookOutAndTheNextSaveAllStoresThem()
		{
			// A brand Zz Mira 8 of Robison-Anton with the thread Mira Dew, in a saved inventory list and two favourites lists.
			int brandID = brandOfThreads("Zz Mira 8", "Mira Dew");
			int dew = Convert.ToInt32(new Threads().LoadByBrand(brandID).Rows[0]["THREADID"]);
			Assert.True(new ImportManager(1, null).ImportIntoInventory("Drawer Dew", new List<int[]> { new[] { dew, 0 } }));
			Assert.True(new ImportManager(1, null).ImportIntoFavorites("Fav Dew", new List<int[]> { new[] { dew, 0 } }));
			Assert.True(new ImportManager(1, null).ImportIntoFavorites("Fav Dew Gone", new List<int[]> { new[] { dew, 0 } }));
			run((suite, module, driver) =>
			{
				// View > My Inventory, Drawer Dew; View > My Favorites, Fav Dew Gone, Tools > Delete Row of Mira Dew, Yes,
				// File > Save, then Fav Dew (T15, T16, T11).
				((ViewMenu)module.viewMenuUtility).menuItemViewInventory.PerformClick();
				IChartView inventoryChart = module.openChartsManager.currentChartView;
				inventoryChart.currentInfoPanelView.comboBox.SelectedItem = "Drawer Dew";
				((ViewMenu)module.viewMenuUtility).menuItemViewFavorites.PerformClick();
				IChartView favoritesChart = module.openChartsManager.currentChartView;
				favoritesChart.currentInfoPanelView.comboBox.SelectedItem = "Fav Dew Gone";
				int gone = Convert.ToInt32(favoritesChart.currentInfoPanelView.currentID);
				favoritesChart.currentDatagridView.SetCurrentRow(0);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsDeleteRow.PerformClick();
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				favoritesChart.currentInfoPanelView.comboBox.SelectedItem = "Fav Dew";
				// Tools > System Tables > Threads, Zz Mira 8, Tools > Delete Row of Mira Dew, Yes; File > Save All; Edit > Undo;
				// File > Save All (T32, T22, T11).
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesThreads.PerformClick();
				module.openChartsManager.currentChartView.currentInfoPanelView.comboBox.SelectedItem = "Zz Mira 8";
				module.openChartsManager.currentChartView.currentDatagridView.SetCurrentRow(0);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsDeleteRow.PerformClick();
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				((EditMenu)module.editMenuUtility).menuItemEditUndo.PerformClick();
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				Assert.Equal(new[] { dew }, new UserInventoryThreads().FindByInventory(Convert.ToInt32(inventoryChart.currentInfoPanelView.currentID)).Select(r => Convert.ToInt32(r["INVENTORYTHREADTHREADID"])));
				Assert.Equal(new[] { dew }, new UserFavoriteThreads().FindByFavorite(Convert.ToInt32(favoritesChart.currentInfoPanelView.currentID)).Select(r => Convert.ToInt32(r["FAVORITETHREADTHREADID"])));
				Assert.Empty(new UserFavoriteThreads().FindByFavorite(gone));
			});
		}

		[Fact]
		public void ConvertAtAHundredPercentMatchFindsNoThreadOfAnotherColour()
		{
			// File > New with Red (200, 10, 30) of Madeira; Tools > Convert into Robison-Anton at 100% match, OK (T20):
			// Poppy is the closest there, but only 98%, so the row stays without a match.
			ConvertOptionSelection selection = new ConvertOptionSelection();
			Assert.True(selection.Load());
			decimal percentage = selection.MatchingPercentage;
			int brand = selection.ThreadBrandID;
			selection.MatchingPercentage = 100;
			selection.ThreadBrandID = 2;
			Assert.True(selection.Save());
			try
			{
				run((suite, module, driver) =>
				{
					module.fileMenuUtility.menuItemFileNew.PerformClick();
					IDatagridView grid = module.openChartsManager.currentChartView.currentDatagridView;
					grid.AddRow(1, 1);
					driver.On<Form>(f => DialogDriver.Press(f, "OK"), DialogDriver.IsMessage);
					((ToolsMenu)module.toolsMenuUtility).menuItemToolsConvert.PerformClick();
					DialogDriver.Press(Application.OpenForms.OfType<QuanoLix.easySuite.easyModules.easyThreads.Views.ConvertView.ConvertOptionsView>().Last(), "OK");
					Assert.Equal(0, Convert.ToInt32(grid.CurrentDataView[0][grid.COLUMNNAME_MATCHTHREADID]));
				});
			}
			finally
			{
				selection.MatchingPercentage = percentage;
				selection.ThreadBrandID = brand;
				selection.Save();
			}
		}

		[Fact]
		public void ATableOpenedAndClosedAHundredTimesInOneSessionStillOpensAmongTheOpenCharts()
		{
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Manufacturers, File > Close, over and over: each opening shows the table, and it is
				// among the open charts, which the Window menu lists.
				Assert.Equal(110, ModuleJobs.TimesShownOfAHundredAndTen(((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesManufacturers, module.fileMenuUtility.menuItemFileClose,
					() => module.openChartsManager.currentChartView != null && module.openChartsManager.currentChartView.Visible
					&& module.openChartsManager.openedCharts.Contains(module.openChartsManager.currentChartView)));
			});
		}
	}
}
