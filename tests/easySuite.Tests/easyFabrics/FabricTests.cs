/*
 * Exercises the easyFabrics data classes against the shared database fixture. Each data test loads
 * a DataTable through a DAO, changes it with Add, Change, Remove or a row's own Delete, and calls
 * Save. It then reads the row back through a new DAO instance, so the checks see what was stored
 * rather than the in-memory table. Two tests hand a refused-save scenario to the fixture as
 * loader, adder and saver delegates. The last test drives the module's chart manager through a
 * module job.
 */
using System;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easyFabrics;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.MenuUtility;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.ChartView;
using QuanoLix.easySuite.Tests.Database;
using QuanoLix.easySuite.Tests.Shell;
using Xunit;

namespace QuanoLix.easySuite.Tests.easyFabrics
{
	/// <summary>
	/// easyFabrics' data through its own DAO classes (Fabrics, Lines, MyInventoryFabrics), on databases made from
	/// schema/*.sql: a fabric the user adds is saved to the user database and read back, merged with the shipped
	/// fabrics and with its line's maker; a change to it and its removal are saved and read back the same way; a line
	/// the user adds is kept and found under its maker; a fabric put on an inventory or a wish list is saved with its
	/// amount, pre-cut and description.
	/// </summary>
	[Collection("Database")]
	public class FabricTests
	{
		/// <summary>
		/// Injected by xUnit because the class is in the Database collection. Only the refused-save
		/// tests and the window test use it directly.
		/// </summary>
		private readonly DatabaseFixture fixture;

		public FabricTests(DatabaseFixture fixture)
		{
			this.fixture = fixture;
		}

		[Fact]
		public void FabricIsSavedAndReadBackThroughFabrics()
		{
			Fabrics fabrics = new Fabrics();
			// Load merges line data into each fabric, so shipped fabric 1 carries its line's name
			// and the line's maker id, 501.
			DataTable table = fabrics.Load();
			DataRow shipped = fabrics.Find(table, 1);
			Assert.NotNull(shipped);
			Assert.Equal("Meadow Solids", shipped[fabrics.FIELD_LINENAME].ToString());
			Assert.Equal("501", shipped[fabrics.FIELD_LINEMANUFACTURERID].ToString());

			// Add appends the new row at the end of the table, which is why the next line reads
			// the last row for its id.
			Assert.True(fabrics.Add(table, 2, "Island Batik Lagoon", "http://127.0.0.1:8790/fabrics/lagoon", "Blue-green batik", 0, 0, "", ""));
			DataRow added = table.Rows[table.Rows.Count - 1];
			int id = Convert.ToInt32(added[fabrics.FIELD_FABRICID]);
			// The DAO must give a user-added fabric an id above 500000.
			Assert.True(id > 500000);
			Assert.True(fabrics.Save(table));

			// The one-argument Find reads from storage rather than from a table, so this proves
			// Save wrote the row.
			DataRow saved = new Fabrics().Find(id);
			Assert.NotNull(saved);
			Assert.Equal("Island Batik Lagoon", saved[fabrics.FIELD_FABRICNAME].ToString());
			Assert.Equal("2", saved[fabrics.FIELD_FABRICLINEID].ToString());
			Assert.Equal("Blue-green batik", saved[fabrics.FIELD_FABRICDESCRIPTION].ToString());
			Assert.False(Convert.ToBoolean(saved[fabrics.FIELD_FABRICISDELETED]));

			Fabrics all = new Fabrics();
			// A fresh merged load must hold both the user fabric and shipped fabric 2.
			DataTable merged = all.Load();
			Assert.NotNull(all.Find(merged, id));
			Assert.NotNull(all.Find(merged, 2));

			// Change edits the same row in the table, found by its id. The row is saved again and
			// read back under its new name.
			Assert.True(fabrics.Change(table, id, 2, "Island Batik Lagoon Dark", "", "Deep blue-green batik", 0, 0, "", ""));
			Assert.True(fabrics.Save(table));
			Assert.Equal("Island Batik Lagoon Dark", new Fabrics().Find(id)[fabrics.FIELD_FABRICNAME].ToString());

			// Remove keeps the row and sets its deleted flag. Find still returns it after the
			// save, with that flag true.
			Assert.True(fabrics.Remove(table, id));
			Assert.True(fabrics.Save(table));
			Assert.True(Convert.ToBoolean(new Fabrics().Find(id)[fabrics.FIELD_FABRICISDELETED]));
		}

		[Fact]
		public void FabricsOfALineAndOfACategoryItemAreFound()
		{
			Fabrics fabrics = new Fabrics();
			DataTable byLine = fabrics.LoadByLine(1);
			Assert.NotNull(fabrics.Find(byLine, 1));
			Assert.NotNull(fabrics.Find(byLine, 2));

			DataTable byCategoryItem = new Fabrics().LoadByCategoryItem(5002);
			// The filter converts the column to Int32 before comparing, so the match does not
			// depend on the column's stored type.
			Assert.Equal(2, byCategoryItem.Select("Convert(" + fabrics.FIELD_CATEGORYITEMID + ", 'System.Int32') = 5002").Length);
			Assert.Equal(2, new Fabrics().LoadByCategoryItem(5002, false).Rows.Count);
			Assert.Equal(2, new Fabrics().LoadByCategoryItemWithoutPics(5002, false).Rows.Count);
			// A shipped fabric the user files under Batiks too (the link in the user database) is found there.
			ModuleItemCategoryItems links = new ModuleItemCategoryItems();
			DataTable linkTable = links.Load();
			// Because of the short-circuit, Save runs only if Add succeeded. The new link must
			// then make fabric 1 appear under category item 5003.
			Assert.True(links.Add(linkTable, 5003, 5, 1) && links.Save(linkTable));
			Assert.NotNull(fabrics.Find(new Fabrics().LoadByCategoryItem(5003), 1));

			DataTable byManufacturer = new Fabrics().LoadByManufacturer(501);
			Assert.NotNull(fabrics.Find(byManufacturer, 1));
			// Fabric 1's line belongs to maker 501, so a load for maker 502 must not contain it.
			Assert.Null(fabrics.Find(new Fabrics().LoadByManufacturer(502), 1));

			// Only checks that both keyword overloads return a table.
			Assert.NotNull(new Fabrics().LoadByKeyword(1));
			Assert.NotNull(new Fabrics().LoadByKeyword(1, false));
		}

		[Fact]
		public void LineIsSavedAndReadBackThroughLines()
		{
			Lines lines = new Lines();
			DataTable table = lines.Load();
			Assert.NotNull(lines.Find(table, 1));

			// The new line is filed under maker 501, so it must show up in that maker's lines
			// below.
			Assert.True(lines.Add(table, 501, "Meadow Prints", "Small florals", 1));
			DataRow added = table.Rows[table.Rows.Count - 1];
			int id = Convert.ToInt32(added[lines.FIELD_LINEID]);
			Assert.True(lines.Save(table));

			DataRow saved = new Lines().Find(id);
			Assert.NotNull(saved);
			Assert.Equal("Meadow Prints", saved[lines.FIELD_LINENAME].ToString());
			Assert.Equal("501", saved[lines.FIELD_LINEMANUFACTURERID].ToString());

			Lines ofMaker = new Lines();
			DataTable makersLines = ofMaker.LoadByManufacturer(501);
			Assert.NotNull(ofMaker.Find(makersLines, 1));
			Assert.NotNull(ofMaker.Find(makersLines, id));
			Assert.Null(ofMaker.Find(makersLines, 2));
		}

		[Fact]
		public void LineRowDeletedFromTheTableIsSavedAsDeleted()
		{
			Lines lines = new Lines();
			DataTable table = lines.Load();
			Assert.True(lines.Add(table, 502, "Island Stripes", "Woven stripes", 0) && lines.Save(table));
			int id = Convert.ToInt32(table.Rows[table.Rows.Count - 1][lines.FIELD_LINEID]);

			// Deleting the DataRow directly, instead of calling a DAO Remove, must still be saved
			// as the deleted flag.
			lines.Find(table, id).Delete();
			Assert.True(lines.Save(table));
			Assert.True(Convert.ToBoolean(new Lines().Find(id)[lines.FIELD_LINEISDELETED]));
		}

		[Fact]
		public void ManufacturerRowDeletedFromTheTableIsSavedAsDeleted()
		{
			Manufacturers manufacturers = new Manufacturers();
			DataTable table = manufacturers.Load();
			Assert.True(manufacturers.Add(table, "Gone Mills", "http://127.0.0.1:8790/manufacturers/gonemills", "Left") && manufacturers.Save(table));
			int id = Convert.ToInt32(table.Rows[table.Rows.Count - 1][manufacturers.FIELD_MANUFACTURERID]);

			// The row is reloaded into a fresh table, deleted there and saved by another instance.
			// The read-back goes through UserManufacturers, whose Find result is indexed at 0.
			table = new Manufacturers().Load();
			manufacturers.Find(table, id).Delete();
			Assert.True(new Manufacturers().Save(table));
			Assert.True(Convert.ToBoolean(new UserManufacturers().Find(id)[0][manufacturers.FIELD_MANUFACTURERISDELETED]));
		}

		[Fact]
		public void AManufacturerTheDatabaseRefusesKeepsItsAddAndTheManufacturersAfterItForTheNextSave()
		{
			Manufacturers manufacturers = new Manufacturers();
			// The fixture gets the table and column, four names, and delegates to load, add and
			// save. Per the test name, the refused add and the adds after it must stay in the
			// table for the next save.
			fixture.EntryRefusedAtSave("MANUFACTURER", "NAME", new object[] { "Kept Looms 1", "Kept Looms 2", "Kept Looms 3", "Kept Looms 4" }, () => new Manufacturers().Load(),
				(t, name) => manufacturers.Add(t, (string)name, "", ""), t => new Manufacturers().Save(t));
		}

		[Fact]
		public void InventoryFabricRowDeletedFromTheTableIsSavedAsDeleted()
		{
			MyInventoryFabrics inventory = new MyInventoryFabrics();
			DataTable table = inventory.Load();
			Assert.True(inventory.Add(table, 2, 1m, 5011, 0, 5033, 1, "Offcut") && inventory.Save(table));
			int id = Convert.ToInt32(table.Rows[table.Rows.Count - 1][inventory.FIELD_MYINVENTORYFABRICID]);

			// The table is reloaded before the delete, so Delete acts on a stored, unchanged row.
			table = inventory.Load();
			inventory.Find(table, id).Delete();
			Assert.True(inventory.Save(table));
			Assert.True(Convert.ToBoolean(new MyInventoryFabrics().Find(id)[inventory.FIELD_MYINVENTORYFABRICISDELETED]));
		}

		[Fact]
		public void AListEntryTheDatabaseRefusesKeepsItsAddAndTheEntriesAfterItForTheNextSave()
		{
			MyInventoryFabrics inventory = new MyInventoryFabrics();
			// Both list kinds run the same refused-save scenario with the fixture's
			// RefusedAmounts. Load and Save are passed as method groups.
			fixture.EntryRefusedAtSave("MYINVENTORYFABRIC", "AMOUNT", DatabaseFixture.RefusedAmounts, inventory.Load, (t, amount) => inventory.Add(t, 2, (decimal)amount, 5011, 0, 5033, 1, "Kept"), inventory.Save);
			MyWishListFabrics wishList = new MyWishListFabrics();
			fixture.EntryRefusedAtSave("MYWISHLISTFABRIC", "AMOUNT", DatabaseFixture.RefusedAmounts, wishList.Load, (t, amount) => wishList.Add(t, 2, (decimal)amount, 5011, 0, 5033, 1, "Kept"), wishList.Save);
		}

		[Fact]
		public void InventoryFabricIsSavedAndReadBack()
		{
			MyInventoryFabrics inventory = new MyInventoryFabrics();
			DataTable table = inventory.Load();

			// In the wish-list check below, the fourth argument is read back as the pre-cut id.
			// Here it is 0.
			Assert.True(inventory.Add(table, 1, 2.5m, 5011, 0, 5033, 1, "For the border"));
			DataRow added = table.Rows[table.Rows.Count - 1];
			int id = Convert.ToInt32(added[inventory.FIELD_MYINVENTORYFABRICID]);
			Assert.True(inventory.Save(table));

			DataRow saved = new MyInventoryFabrics().Find(id);
			Assert.NotNull(saved);
			Assert.Equal("1", saved[inventory.FIELD_MYINVENTORYFABRICFABRICID].ToString());
			// 2.5 is exactly representable as a double, so the equality comparison is exact.
			Assert.Equal(2.5, Convert.ToDouble(saved[inventory.FIELD_MYINVENTORYFABRICAMOUNT]));
			Assert.Equal("For the border", saved[inventory.FIELD_MYINVENTORYFABRICDESCRIPTION].ToString());

			MyWishListFabrics wishList = new MyWishListFabrics();
			DataTable wishes = wishList.Load();
			// The fourth argument, 5021, is what the pre-cut assertion below expects to read back.
			Assert.True(wishList.Add(wishes, 2, 1m, 0, 5021, 5035, 1, "Fat quarter to try"));
			int wishID = Convert.ToInt32(wishes.Rows[wishes.Rows.Count - 1][wishList.FIELD_MYWISHLISTFABRICID]);
			Assert.True(wishList.Save(wishes));
			DataRow wish = new MyWishListFabrics().Find(wishID);
			Assert.NotNull(wish);
			Assert.Equal("5021", wish[wishList.FIELD_MYWISHLISTFABRICPRECUTID].ToString());
		}

		[Fact]
		public void ASystemTableWhoseWindowWasDisposedOpensAgainInANewWindow()
		{
			ModuleJobs.Run<easyFabric>(fixture, 5, (suite, module, driver) =>
			{
				// Makers, then Lines in front; the Makers window is disposed with its slot still holding it.
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				tools.menuItemToolsSystemTablesManufacturers.PerformClick();
				// Right after the Makers item is clicked, currentChart is the Makers window.
				IChartView disposed = module.openChartsManager.currentChart;
				tools.menuItemToolsSystemTablesLines.PerformClick();
				((Form)disposed).Dispose();
				// OpenChart must notice the disposed window and open a new ManufacturerChartView,
				// not reuse the old one. The disposed window must also be gone from openedCharts.
				Assert.True(module.openChartsManager.OpenChart((int)IChartView.ChartTypes.Manufacturers, 0, tools.defaultWindowLocation, tools.defaultWindowSize, tools.defaultWindowState));
				Assert.IsType<ManufacturerChartView>(module.openChartsManager.currentChart);
				Assert.False(module.openChartsManager.currentChart.IsDisposed);
				Assert.DoesNotContain(disposed, module.openChartsManager.openedCharts);
			});
		}
	}
}
