using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easyThreads;
using QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.InfoPanelController;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.MatchController;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.MenuUtility;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ConvertView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;
using QuanoLix.easySuite.Tests.Database;
using QuanoLix.easySuite.Tests.Shell;
using Xunit;

namespace QuanoLix.easySuite.Tests.easyThreads
{
	/// <summary>
	/// The data the easyThreads jobs rest on, through the module's own DAO classes (ConfigDAO, SystemUserDAO) on
	/// databases made from schema/*.sql: the module's settings the start reads (T1), the available threads of one or
	/// more brands with their inventory marks (T2, T15), and the closest threads of other brands (T19, T20).
	/// </summary>
	[Collection("Database")]
	public class ThreadDataTests
	{
		private readonly DatabaseFixture fixture;

		public ThreadDataTests(DatabaseFixture fixture)
		{
			this.fixture = fixture;
		}

		[Fact]
		public void ModuleSettingsAndPreferencesAreReadForModuleOne()
		{
			Config_Module_easyThreads config = new Config_Module_easyThreads();
			Assert.True(config.Load());
			Assert.Equal("easyThreads™", config.ProgramName);
			Assert.Equal("etc", config.Extension_ThreadCharts);
			Assert.Equal("/My Documents/My Thread Charts", config.Directory_SystemDefaultThreadCharts);
			Assert.Equal(25, config.RowLimit_Trial_DesignCharts);
			Assert.Equal("Inventory.xml", config.File_Inventory);

			Preference preference = new Preference();
			Assert.True(preference.Load());
			Assert.True(preference.RememberOpenedChartsAndWindowPlacement);
			Assert.Equal("SMALL", preference.TreeImageSizeType);
		}

		[Fact]
		public void ThreadsOfBrandsListedByIdAreRead()
		{
			// THREAD_SELECT_BYBRANDS joins the id list with Access's & (the stand-in runs it as ||).
			Threads threads = new Threads();
			DataTable table = threads.LoadByBrands("2,3");
			Assert.Equal(new[] { 5, 6, 7, 8, 9 }, Ids(table, threads.FIELD_THREADID));
			Assert.Equal("200,10,30", threads.Find(threads.LoadByBrand(1), 1)[threads.FIELD_THREADSWATCH].ToString());
		}

		[Fact]
		public void InventoryThreadsMarkTheAvailableThreadsWithTheirAmounts()
		{
			Inventories inventories = new Inventories();
			DataTable lists = inventories.Load();
			Assert.True(inventories.Add(lists, "Drawer", "", "", DateTime.Now, "", ""));
			int inventoryID = Convert.ToInt32(lists.Rows[lists.Rows.Count - 1][inventories.FIELD_INVENTORYID]);
			Assert.True(inventories.Save(lists));

			InventoryThreads inventoryThreads = new InventoryThreads();
			DataTable rows = inventoryThreads.LoadByInventory(inventoryID);
			Assert.True(inventoryThreads.Add(rows, inventoryID, 1, 3, "2", "Box A", ""));
			Assert.True(inventoryThreads.Add(rows, inventoryID, 1, 3, "3", "Box B", ""));
			Assert.True(inventoryThreads.Save(rows));

			// One row a thread, its amounts summed, as the threads' inventory columns read them.
			DataTable noDuplicates = new InventoryThreads().LoadWithoutDuplicates(inventoryID + ",");
			Assert.Single(noDuplicates.Rows);
			Assert.Equal(5.0, Convert.ToDouble(noDuplicates.Rows[0][inventoryThreads.FIELD_INVENTORYTHREADAMOUNT]));

			Threads threads = new Threads();
			DataTable available = threads.LoadByBrand(1, true, true);
			DataRow green = threads.Find(available, 3);
			Assert.True(Convert.ToBoolean(green[threads.FIELD_ISININVENTORY]));
			Assert.Equal("5", green[threads.FIELD_INVENTORYAMOUNT].ToString());
			Assert.False(Convert.ToBoolean(threads.Find(available, 4)[threads.FIELD_ISININVENTORY]));
		}

		[Fact]
		public void AnInventoryListTheDatabaseRefusesIsReportedNotSaved()
		{
			// An inventory list added in the My Inventory panel, which the user database refuses (by a rule put on the
			// table for the test), then saved (T15).
			fixture.RunOnUserDatabase("CREATE TRIGGER TESTS_REFUSED BEFORE INSERT ON INVENTORY WHEN NEW.INVENTORYNAME = 'Drawer Refused' BEGIN SELECT RAISE(ABORT, 'refused'); END");
			try
			{
				InventoryInfoPanelController panel = new InventoryInfoPanelController(null, null, null);
				Assert.True(panel.Add("Drawer Refused", "", "", "", ""));
				Assert.False(panel.Save());
			}
			finally
			{
				fixture.RunOnUserDatabase("DROP TRIGGER TESTS_REFUSED");
			}
		}

		[Fact]
		public void AnInventoryListTheDatabaseRefusesKeepsItsAddAndTheListsAfterItForTheNextSave()
		{
			Inventories inventories = new Inventories();
			fixture.EntryRefusedAtSave("INVENTORY", "NAME", new object[] { "Drawer K1", "Drawer K2", "Drawer K3", "Drawer K4" }, () => new Inventories().Load(),
				(t, name) => inventories.Add(t, (string)name, "", "", DateTime.Now, "", ""), t => new Inventories().Save(t));
		}

		[Fact]
		public void ClosestThreadsOfIncludedBrandsComeFirstWithTheirMatchPercentage()
		{
			// Red (200, 10, 30) of Madeira: Poppy and Cherry of Robison-Anton are closest; the thread itself is
			// left out, Sulky's brand is not included and the threads more than 10% off in a colour are left out.
			Threads threads = new Threads();
			DataTable matches = threads.Load(1, "200,10,30", 10m, 0, false, 1);
			int[] ids = Ids(matches, threads.FIELD_THREADID);
			Assert.Equal(new[] { 5, 6 }, ids.OrderBy(id => id));
			DataRow closest = matches.Select("", threads.FIELD_THREADPERCENTAGEMATCH + " DESC")[0];
			Assert.Equal(6, Convert.ToInt32(closest[threads.FIELD_THREADID]));
			Assert.InRange(Convert.ToDouble(closest[threads.FIELD_THREADPERCENTAGEMATCH]), 0.98, 0.99);
		}

		[Fact]
		public void TheColourFilterOfAMatchKeepsOnlyThreadsWithinTheLimitsInEveryColour()
		{
			// Red (200, 10, 30) at the shipped 90% match: Dark Red (150, 20, 30) is within the limits in green and blue
			// but not in red, and Green (20, 150, 40) only in blue, so both are left out.
			FilterManager filter = new FilterManager("200,10,30");
			Threads threads = new Threads();
			int[] ids = threads.LoadByBrands("1,2,3").Select(filter.ColorFilter).Select(r => Convert.ToInt32(r[threads.FIELD_THREADID])).ToArray();
			Assert.Contains(1, ids);
			Assert.Contains(6, ids);
			Assert.Contains(9, ids);
			Assert.DoesNotContain(2, ids);
			Assert.DoesNotContain(3, ids);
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
		public void RedoOfAConvertOfTwoRowsPutsBackEachRowsMatch()
		{
			ModuleJobs.Run<easyThread>(fixture, 1, (suite, module, driver) =>
			{
				// File > New with Red and Dark Red of Madeira; Tools > Convert, OK; Edit > Undo; Edit > Redo (T20, T11).
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IDatagridView grid = module.openChartsManager.currentChartView.currentDatagridView;
				grid.AddRow(1, 1);
				grid.AddRow(1, 2);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsConvert.PerformClick();
				DialogDriver.Press(Application.OpenForms.OfType<ConvertOptionsView>().Last(), "OK");
				Func<int[]> matches = () => new[] { 0, 1 }.Select(i => Convert.ToInt32(grid.CurrentDataView[i][grid.COLUMNNAME_MATCHTHREADID])).ToArray();
				int[] converted = matches();
				Assert.DoesNotContain(0, converted);
				EditMenu edit = (EditMenu)module.editMenuUtility;
				edit.menuItemEditUndo.PerformClick();
				Assert.Equal(new[] { 0, 0 }, matches());
				// Each row gets back its own match, whichever row is selected.
				edit.menuItemEditRedo.PerformClick();
				Assert.Equal(converted, matches());
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
			});
		}

		[Fact]
		public void ASecondSettingLookedUpOnTheSameConfigsIsFoundByItsIdNameOrModule()
		{
			// Each lookup is made twice on one instance, the second for another setting, as Find loads on the first.
			Configs byID = new Configs();
			Assert.Equal("COMPANYNAME", byID.Find(1)["KEYNAME"].ToString());
			Assert.Equal("PROGRAMNAME", byID.Find(2)["KEYNAME"].ToString());
			Configs byName = new Configs();
			Assert.Equal(1, Convert.ToInt32(byName.Find("COMPANYNAME")["KEYID"]));
			Assert.Equal(3, Convert.ToInt32(byName.Find("COPYRIGHT")["KEYID"]));
			Configs byModule = new Configs();
			Assert.NotEmpty(byModule.FindByModuleID(0));
			Assert.Contains(byModule.FindByModuleID(1), r => r["KEYNAME"].ToString() == "PROGRAMNAME");
		}

		[Fact]
		public void AFavoritesListTheDatabaseRefusesKeepsItsAddAndTheListsAfterItForTheNextSave()
		{
			Favorites favorites = new Favorites();
			fixture.EntryRefusedAtSave("FAVORITE", "NAME", new object[] { "Liked K1", "Liked K2", "Liked K3", "Liked K4" }, () => new Favorites().Load(),
				(t, name) => favorites.Add(t, (string)name, "", "", DateTime.Now, "", ""), t => new Favorites().Save(t));
		}

		[Fact]
		public void AnInventoryThreadTheDatabaseRefusesKeepsItsAddAndTheThreadsAfterItForTheNextSave()
		{
			// The threads added to a list in My Inventory (list 900), the second with an amount the user database refuses.
			InventoryThreads inventoryThreads = new InventoryThreads();
			fixture.EntryRefusedAtSave("INVENTORYTHREAD", "AMOUNT", new object[] { "41", "42", "43", "44" }, () => new InventoryThreads().Load(),
				(t, amount) => inventoryThreads.Add(t, 900, 1, 3, (string)amount, "Kept", ""), t => new InventoryThreads().Save(t), "ITID");
		}

		[Fact]
		public void AFavoriteThreadTheDatabaseRefusesKeepsItsAddAndTheThreadsAfterItForTheNextSave()
		{
			// The threads added to a list in My Favorites (list 900), the second a thread the user database refuses.
			FavoriteThreads favoriteThreads = new FavoriteThreads();
			fixture.EntryRefusedAtSave("FAVORITETHREAD", "THREADID", new object[] { 2, 4, 5, 6 }, () => new FavoriteThreads().Load(),
				(t, thread) => favoriteThreads.Add(t, 900, 1, (int)thread, 0, 0), t => new FavoriteThreads().Save(t), "FTID");
		}

	}
}
