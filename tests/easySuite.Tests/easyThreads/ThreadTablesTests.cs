using System;
using System.Data;
using QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.MatchController;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.Tests.Database;
using Xunit;

namespace QuanoLix.easySuite.Tests.easyThreads
{
	/// <summary>
	/// The system tables' data as their charts save it (T31, T33), and the matches the converter puts into a
	/// chart's rows (T19), through the module's DAO classes (SystemUserDAO) and match manager (MatchManager).
	/// </summary>
	[Collection("Database")]
	public class ThreadTablesTests
	{
		private readonly DatabaseFixture fixture;

		public ThreadTablesTests(DatabaseFixture fixture)
		{
			this.fixture = fixture;
		}

		[Fact]
		public void BrandAndThreadSetWithItsThreadsAreSavedAndReadBack()
		{
			Brands brands = new Brands();
			DataTable brandTable = brands.Load();
			Assert.True(brands.Add(brandTable, 3, "Sulky Rayon 40", "Sulky Rayon 40", 5, 7, 8, "Rayon", true));
			int brandID = Convert.ToInt32(brandTable.Rows[brandTable.Rows.Count - 1][brands.FIELD_BRANDID]);
			Assert.True(brands.Save(brandTable));
			Assert.Contains(brandID, Ids(new Brands().LoadByManufacturer(3), brands.FIELD_BRANDID));

			ThreadSets threadSets = new ThreadSets();
			DataTable setTable = threadSets.LoadByBrand(1);
			Assert.True(threadSets.Add(setTable, 1, "Madeira Greens", "Greens", "Green threads"));
			int setID = Convert.ToInt32(setTable.Rows[setTable.Rows.Count - 1][threadSets.FIELD_THREADSETID]);
			Assert.True(threadSets.Save(setTable));

			ThreadSetThreads setThreads = new ThreadSetThreads();
			DataTable rows = setThreads.LoadByThreadSet(setID);
			Assert.True(setThreads.Add(rows, setID, 1, 3, "2", "Drawer"));
			Assert.True(setThreads.Save(rows));

			DataTable saved = new ThreadSetThreads().LoadByThreadSet(setID);
			Assert.Single(saved.Rows);
			Assert.Equal(3, Convert.ToInt32(saved.Rows[0][setThreads.FIELD_THREADSETTHREADTHREADID]));
			Assert.Equal("2", saved.Rows[0][setThreads.FIELD_THREADSETTHREADAMOUNT].ToString());
			Assert.Contains(setID, Ids(new ThreadSets().LoadByBrand(1), threadSets.FIELD_THREADSETID));
		}

		[Fact]
		public void ConverterFindsTheClosestThreadsOfTheChosenBrandAndKeepsTheChoice()
		{
			MatchManager matchManager = new MatchManager();
			DataTable matches = matchManager.FindMatches("200,10,30", 2, 2);
			Assert.True(matches.Rows.Count >= 2);
			MatchingThreads matchingThreads = new MatchingThreads();
			// Poppy and Cherry, the two threads of the brand closest to Red, come first.
			int[] closest = { Convert.ToInt32(matches.Rows[0][matchingThreads.FIELD_MATCHINGTHREADTHREADID]), Convert.ToInt32(matches.Rows[1][matchingThreads.FIELD_MATCHINGTHREADTHREADID]) };
			Array.Sort(closest);
			Assert.Equal(new[] { 5, 6 }, closest);

			// The Convert dialog saves the chosen brand with the other choices, and Convert matches each row into it
			// (T19): Red's closest of R-A Polyester 40 is Poppy; Green has none within the matching percentage.
			ConvertOptionSelection selection = new ConvertOptionSelection();
			Assert.True(selection.Load());
			selection.ThreadBrandID = 2;
			Assert.True(selection.Save());
			ConvertOptionSelection saved = new ConvertOptionSelection();
			Assert.True(saved.Load());
			Assert.Equal(2, saved.ThreadBrandID);
			Assert.Equal(90m, saved.MatchingPercentage);
			try
			{
				DataRow[] red = new MatchManager().FindMatchingThreads("200,10,30", 1, 1, 1);
				Assert.Equal(6, Convert.ToInt32(red[0][matchingThreads.FIELD_MATCHINGTHREADTHREADID]));
				Assert.Empty(new MatchManager().FindMatchingThreads("20,150,40", 3, 2, 1));
			}
			finally
			{
				saved.ThreadBrandID = 0;
				saved.Save();
			}
		}

		private static int[] Ids(DataTable table, string column)
		{
			int[] ids = new int[table.Rows.Count];
			for (int i = 0; i < ids.Length; i++)
			{
				ids[i] = Convert.ToInt32(table.Rows[i][column]);
			}
			return ids;
		}

		[Fact]
		public void InventoryGridReloadedAfterAnotherSaveShowsTheRowsStoredInItsList()
		{
			// The inventory list Drawer Y of Cherry, open in its grid (View > My Inventory, Drawer Y).
			Assert.True(new QuanoLix.easySuite.easyModules.easyThreads.Controllers.ImportController.ImportManager(1, null).ImportIntoInventory("Drawer Y", new System.Collections.Generic.List<int[]> { new[] { 5, 0 } }));
			Inventories inventories = new Inventories();
			int inventoryID = Convert.ToInt32(inventories.Find(inventories.Load(), "Drawer Y")[inventories.FIELD_INVENTORYID]);
			QuanoLix.easySuite.easyModules.easyThreads.easyThread module = new QuanoLix.easySuite.easyModules.easyThreads.easyThread(null, null, 0, null, null, null, null, null);
			module.systemPreference = new QuanoLix.easySuite.ConfigDAO.Preference();
			module.systemPreference.LoadByModule(0, true);
			QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView.InventoryDatagridView grid = new QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView.InventoryDatagridView(new InventoryThreads().TABLE_NAME, null, module);
			grid.Load(0);
			using (System.Windows.Forms.Form form = new System.Windows.Forms.Form())
			{
				form.Controls.Add(grid);
				form.Show();
				System.Windows.Forms.Application.DoEvents();
				grid.ApplyFilter(inventoryID);
				Assert.Equal(new[] { 5 }, Ids(grid.CurrentDataView.ToTable(), grid.COLUMNNAME_THREADID));

				// Poppy stored into Drawer Y by another chart's File > Save, which then reloads the open inventory grid
				// and chooses its list again in the panel: the grid shows both stored rows.
				Assert.True(new QuanoLix.easySuite.easyModules.easyThreads.Controllers.ImportController.ImportManager(1, null).ImportIntoInventory("Drawer Y", new System.Collections.Generic.List<int[]> { new[] { 6, 0 } }));
				grid.Reload();
				grid.ApplyFilter(inventoryID);
				int[] shown = Ids(grid.CurrentDataView.ToTable(), grid.COLUMNNAME_THREADID);
				Array.Sort(shown);
				Assert.Equal(new[] { 5, 6 }, shown);
			}
		}

		[Fact]
		public void MatchRemovedFromADesignChartRowLeavesTheChartToBeSaved()
		{
			// A chart Tulips with Red matched to Poppy, saved, then opened again (T4, T20).
			string path = System.IO.Path.Combine(fixture.UserDirectory, "charts", "Tulips.etc");
			DesignCharts designCharts = new DesignCharts();
			DataTable details = designCharts.Load(0, 1, path);
			Assert.True(designCharts.Add(details, "Tulips", "Spring", "Ann", "", "", "", "", DateTime.Now, "", "", path));
			Assert.True(designCharts.Save(details));
			QuanoLix.easySuite.easyModules.easyThreads.easyThread module = new QuanoLix.easySuite.easyModules.easyThreads.easyThread(null, null, 0, null, null, null, null, null);
			module.systemPreference = new QuanoLix.easySuite.ConfigDAO.Preference();
			module.systemPreference.LoadByModule(0, true);
			module.systemConfig_System = new QuanoLix.easySuite.UpdateDAO.Config_System();
			module.systemConfig_System.Load();
			Func<QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView.DesignChartDatagridView> open = () =>
			{
				QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView.DesignChartDatagridView chart = new QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView.DesignChartDatagridView("DESIGNCHARTTHREAD", null, module);
				chart.currentFilePath = path;
				chart.Load(0, 1);
				return chart;
			};
			QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView.DesignChartDatagridView grid = open();
			using (System.Windows.Forms.Form form = new System.Windows.Forms.Form())
			{
				form.Controls.Add(grid);
				form.Show();
				System.Windows.Forms.Application.DoEvents();
				grid.AddRow(1, 1);
				int red = grid.CurrentDataView.Count - 1;
				grid.AddMatch(red, 6);
				Assert.True(grid.Save());
			}

			// Tools > Remove Match on the Red row and nothing else: the chart has a change to save.
			grid = open();
			using (System.Windows.Forms.Form form = new System.Windows.Forms.Form())
			{
				form.Controls.Add(grid);
				form.Show();
				System.Windows.Forms.Application.DoEvents();
				int red = -1;
				for (int i = 0; i < grid.CurrentDataView.Count; i++)
				{
					red = Convert.ToInt32(grid.CurrentDataView[i][grid.COLUMNNAME_MATCHTHREADID]) == 6 ? i : red;
				}
				Assert.Equal(1, Convert.ToInt32(grid.CurrentDataView[red][grid.COLUMNNAME_THREADID]));
				Assert.False(grid.IsDirty);
				grid.RemoveMatch(red);
				Assert.Equal(0, Convert.ToInt32(grid.CurrentDataView[red][grid.COLUMNNAME_MATCHTHREADID]));
				Assert.True(grid.IsDirty);
			}
		}

		[Fact]
		public void MatchRemovedFromASavedDesignChartRowIsStoredWithoutItsMatch()
		{
			// A chart Lilies with Red matched to Poppy, saved (File > Save), then Tools > Remove Match on the Red row and
			// File > Save again: the user database's row of the chart keeps Red and no longer holds Poppy.
			string path = System.IO.Path.Combine(fixture.UserDirectory, "charts", "Lilies.etc");
			DesignCharts designCharts = new DesignCharts();
			DataTable details = designCharts.Load(0, 1, path);
			Assert.True(designCharts.Add(details, "Lilies", "", "", "", "", "", "", DateTime.Now, "", "", path));
			Assert.True(designCharts.Save(details));
			QuanoLix.easySuite.easyModules.easyThreads.easyThread module = new QuanoLix.easySuite.easyModules.easyThreads.easyThread(null, null, 0, null, null, null, null, null);
			module.systemPreference = new QuanoLix.easySuite.ConfigDAO.Preference();
			module.systemPreference.LoadByModule(0, true);
			module.systemConfig_System = new QuanoLix.easySuite.UpdateDAO.Config_System();
			module.systemConfig_System.Load();
			QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView.DesignChartDatagridView grid = new QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView.DesignChartDatagridView("DESIGNCHARTTHREAD", null, module);
			grid.currentFilePath = path;
			grid.Load(0, 1);
			UserDesignChartThreads stored = new UserDesignChartThreads();
			using (System.Windows.Forms.Form form = new System.Windows.Forms.Form())
			{
				form.Controls.Add(grid);
				form.Show();
				System.Windows.Forms.Application.DoEvents();
				grid.AddRow(1, 1);
				int red = grid.CurrentDataView.Count - 1;
				grid.AddMatch(red, 6);
				Assert.True(grid.Save());
				int id = Convert.ToInt32(grid.CurrentDataView[red][stored.FIELD_DESIGNCHARTTHREADID]);
				Assert.Equal(6, Convert.ToInt32(stored.Find(id)[0][stored.FIELD_DESIGNCHARTTHREADMATCHTHREADID]));

				grid.RemoveMatch(red);
				Assert.True(grid.Save());
				DataRow row = stored.Find(id)[0];
				Assert.Equal(0, Convert.ToInt32(row[stored.FIELD_DESIGNCHARTTHREADMATCHTHREADID]));
				Assert.Equal(1, Convert.ToInt32(row[stored.FIELD_DESIGNCHARTTHREADTHREADID]));
			}
		}

		[Fact]
		public void DesignChartRenamedAndSavedIsListedUnderItsNewName()
		{
			// A chart Irises saved, then renamed to Irises in May in its details and saved again: the charts the user
			// database lists (the list an association's Add Item shows) hold the new name.
			string path = System.IO.Path.Combine(fixture.UserDirectory, "charts", "Irises.etc");
			DesignCharts designCharts = new DesignCharts();
			DataTable details = designCharts.Load(0, 1, path);
			Assert.True(designCharts.Add(details, "Irises", "", "", "", "", "", "", DateTime.Now, "", "", path));
			Assert.True(designCharts.Save(details));
			int id = Convert.ToInt32(details.Rows[details.Rows.Count - 1][designCharts.FIELD_DESIGNCHARTID]);

			Assert.True(designCharts.Change(details, id, "Irises in May", "", "", "", "", "", "", DateTime.Now, "", "", path));
			Assert.True(designCharts.Save(details));
			DataRow[] listed = new DesignCharts().LoadAll().Select(designCharts.FIELD_DESIGNCHARTID + " = " + id);
			Assert.Single(listed);
			Assert.Equal("Irises in May", listed[0][designCharts.FIELD_DESIGNCHARTNAME].ToString());
		}

		[Fact]
		public void ThreadRenamedInTheThreadsChartIsReadUnderItsNewNameByItsId()
		{
			// White renamed to Snow White in the Threads chart and saved: the threads read by their ids (the favourites'
			// matches, a chart's printed swatches) show the new name.
			Threads threads = new Threads();
			DataTable table = threads.LoadByBrand(2);
			Assert.True(threads.Change(table, 8, 2, 4, "Snow White", "2001", 255, 255, 255, false, "255,255,255"));
			Assert.True(threads.Save(table));
			try
			{
				DataTable listed = new Threads().LoadByList("8");
				Assert.Single(listed.Rows);
				Assert.Equal("Snow White", listed.Rows[0][threads.FIELD_THREADNAME].ToString());
			}
			finally
			{
				DataTable again = threads.LoadByBrand(2);
				threads.Change(again, 8, 2, 4, "White", "2001", 255, 255, 255, false, "255,255,255");
				threads.Save(again);
			}
		}
	}
}
