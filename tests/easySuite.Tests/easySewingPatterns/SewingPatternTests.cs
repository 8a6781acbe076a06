/*
 * Each test drives the sewing-pattern DAO classes or the module's windows against the shared test
 * databases, then reads results back through fresh DAO instances, so every check sees what was
 * stored rather than the in-memory table it changed. Because all tests share one database, rows
 * are told apart by fixed ids or by random suffixes. Several tests check whether a deletion
 * survives a save: Remove, or a row's Delete, must leave the row readable with its deleted flag
 * set. The last test uses the module job runner and a dialog driver to answer each form the module
 * opens, in the order the handlers are registered.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easySewingPatterns;
using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.ChartView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.InfoPanelView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.PictureView;
using QuanoLix.easySuite.Tests.Database;
using QuanoLix.easySuite.Tests.Shell;
using Xunit;

namespace QuanoLix.easySuite.Tests.easySewingPatterns
{
	/// <summary>
	/// easySewingPatterns' data through its own DAO class (SewingPatterns), on databases made from schema/*.sql: a
	/// pattern the user adds is saved to the user database and read back, merged with the shipped pattern; a change to
	/// it and its removal are saved and read back the same way.
	/// </summary>
	[Collection("Database")]
	public class SewingPatternTests
	{
		/// <summary>
		/// Shared DatabaseFixture, handed in by xUnit for the "Database" collection; its Root and
		/// its entry-refusal helper are used below.
		/// </summary>
		private readonly DatabaseFixture fixture;

		public SewingPatternTests(DatabaseFixture fixture)
		{
			this.fixture = fixture;
		}

		[Fact]
		public void ShippedSewingPatternFiledByTheUserUnderACategoryItemIsFoundThere()
		{
			// The sample pattern (1901) ships in My Sewing Patterns; the user files it under Skirts (1904) too.
			ModuleItemCategoryItems links = new ModuleItemCategoryItems();
			DataTable linkTable = links.Load();
			// The && runs Save only when Add succeeded, so one assertion covers both steps.
			Assert.True(links.Add(linkTable, 1904, 19, 1901) && links.Save(linkTable));
			// Single also fails if the link turns up twice, not only if it is missing.
			Assert.Single(new SewingPatterns().LoadByCategoryItem(1904).Select("SEWINGPATTERNID = 1901"));
		}

		[Fact]
		public void SewingPatternIsSavedAndReadBackThroughSewingPatterns()
		{
			SewingPatterns sewingPatterns = new SewingPatterns();
			DataTable patterns = sewingPatterns.Load();
			Assert.NotNull(sewingPatterns.Find(patterns, 1901));

			Assert.True(sewingPatterns.Add(patterns, 1901, "S-1002", "Wrap Skirt", "A-line, knee length", 1903));
			// The new row is taken as the table's last row, so this relies on Add appending it.
			DataRow added = patterns.Rows[patterns.Rows.Count - 1];
			int id = Convert.ToInt32(added[sewingPatterns.FIELD_SEWINGPATTERNID]);
			// Add picks the id itself; the test requires it to be above 500000.
			Assert.True(id > 500000);
			Assert.True(sewingPatterns.Save(patterns));

			// A new SewingPatterns instance reads from the database, so this proves Save wrote the
			// row and is not seeing the edited table.
			DataRow saved = new SewingPatterns().Find(id);
			Assert.NotNull(saved);
			Assert.Equal("S-1002", saved[sewingPatterns.FIELD_SEWINGPATTERNNUMBER].ToString());
			Assert.Equal("Wrap Skirt", saved[sewingPatterns.FIELD_SEWINGPATTERNNAME].ToString());
			Assert.Equal("A-line, knee length", saved[sewingPatterns.FIELD_SEWINGPATTERNDESCRIPTION].ToString());
			// Add's first value after the table is the manufacturer id, as this read-back shows.
			Assert.Equal(1901, Convert.ToInt32(saved[sewingPatterns.FIELD_SEWINGPATTERNMANUFACTURERID]));
			Assert.False(Convert.ToBoolean(saved[sewingPatterns.FIELD_SEWINGPATTERNISDELETED]));

			// The full Load must return both the user's pattern and the shipped 1901 in one table.
			SewingPatterns all = new SewingPatterns();
			DataTable merged = all.Load();
			Assert.NotNull(all.Find(merged, id));
			Assert.NotNull(all.Find(merged, 1901));

			// The saved table is edited again; Change takes the id and then the same values in the
			// same order as Add.
			Assert.True(sewingPatterns.Change(patterns, id, 1901, "S-1002", "Wrap Skirt, Long", "A-line, ankle length", 1903));
			Assert.True(sewingPatterns.Save(patterns));
			Assert.Equal("Wrap Skirt, Long", new SewingPatterns().Find(id)[sewingPatterns.FIELD_SEWINGPATTERNNAME].ToString());

			Assert.True(sewingPatterns.Remove(patterns, id));
			Assert.True(sewingPatterns.Save(patterns));
			// Remove keeps the row and sets its deleted flag, so Find still returns it.
			Assert.True(Convert.ToBoolean(new SewingPatterns().Find(id)[sewingPatterns.FIELD_SEWINGPATTERNISDELETED]));
		}

		[Fact]
		public void InventoryAndWishListEntriesDeletedFromTheirTablesAreDeletedAtSave()
		{
			// Six hex digits of a new Guid make the description unique, so the Select filters
			// below match only this run's row.
			string description = "Gone " + Guid.NewGuid().ToString("N").Substring(0, 6);
			MyInventorySewingPatterns inventory = new MyInventorySewingPatterns();
			DataTable table = inventory.Load();
			Assert.True(inventory.Add(table, 1901, 1, 0, 0, 1901, description) && inventory.Save(table));
			// The table is reloaded so the row to delete is a stored row, not the one just added.
			table = inventory.Load();
			// Single fails if the filter matches no row or more than one.
			table.Select("MYINVENTORYSEWINGPATTERNDESCRIPTION = '" + description + "'").Single().Delete();
			Assert.True(inventory.Save(table));
			// The row reads back with its deleted flag set, so Save turns a row's Delete into the
			// flag instead of dropping the row.
			Assert.True(Convert.ToBoolean(new MyInventorySewingPatterns().Load().Select("MYINVENTORYSEWINGPATTERNDESCRIPTION = '" + description + "'").Single()["MYINVENTORYSEWINGPATTERNISDELETED"]));

			MyWishListSewingPatterns wishList = new MyWishListSewingPatterns();
			table = wishList.Load();
			Assert.True(wishList.Add(table, 1901, 1, 0, 0, 1901, description) && wishList.Save(table));
			table = wishList.Load();
			table.Select("MYWISHLISTSEWINGPATTERNDESCRIPTION = '" + description + "'").Single().Delete();
			Assert.True(wishList.Save(table));
			Assert.True(Convert.ToBoolean(new MyWishListSewingPatterns().Load().Select("MYWISHLISTSEWINGPATTERNDESCRIPTION = '" + description + "'").Single()["MYWISHLISTSEWINGPATTERNISDELETED"]));
		}

		[Fact]
		public void AListEntryTheDatabaseRefusesKeepsItsAddAndTheEntriesAfterItForTheNextSave()
		{
			MyInventorySewingPatterns inventory = new MyInventorySewingPatterns();
			// The helper gets the table and column names, the values to try, and delegates that
			// load, add one value and save; each lambda casts the value to the type its Add takes.
			fixture.EntryRefusedAtSave("MYINVENTORYSEWINGPATTERN", "AMOUNT", DatabaseFixture.RefusedAmounts, inventory.Load, (t, amount) => inventory.Add(t, 1901, (decimal)amount, 0, 0, 1901, "Kept"), inventory.Save);
			MyWishListSewingPatterns wishList = new MyWishListSewingPatterns();
			fixture.EntryRefusedAtSave("MYWISHLISTSEWINGPATTERN", "AMOUNT", DatabaseFixture.RefusedAmounts, wishList.Load, (t, amount) => wishList.Add(t, 1901, (decimal)amount, 0, 0, 1901, "Kept"), wishList.Save);
			MyInventoryLists inventoryLists = new MyInventoryLists();
			fixture.EntryRefusedAtSave("MYINVENTORYLIST", "NAME", DatabaseFixture.RefusedNames, inventoryLists.Load, (t, name) => inventoryLists.Add(t, (string)name, 19, "", "", DateTime.Now, "", ""), inventoryLists.Save);
			MyWishListLists wishListLists = new MyWishListLists();
			fixture.EntryRefusedAtSave("MYWISHLISTLIST", "NAME", DatabaseFixture.RefusedNames, wishListLists.Load, (t, name) => wishListLists.Add(t, (string)name, 19, "", "", DateTime.Now, "", ""), wishListLists.Save);
		}

		[Fact]
		public void BrowseCancelledInThePictureFormKeepsThePatternsPicture()
		{
			// The suffix keeps the image file, pattern number and name apart from those of earlier
			// runs in the same Root.
			string unique = Guid.NewGuid().ToString("N").Substring(0, 6);
			string front = Path.Combine(fixture.Root, "cape-" + unique + ".png");
			// A real PNG is written because the picture form loads the file; the bitmap is
			// disposed once it is saved.
			using (Bitmap bitmap = new Bitmap(40, 30))
			{
				bitmap.Save(front, System.Drawing.Imaging.ImageFormat.Png);
			}

			ModuleJobs.Run<easySewingPattern>(fixture, 19, (suite, module, driver) =>
			{
				// A new pattern with a picture on its list (as the form's Browse puts it there), saved.
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentForm.textBoxNumber.Text = "C-" + unique;
				chart.currentForm.textBoxName.Text = "Cape " + unique;
				CheckedListBox categories = chart.currentForm.checkedListBoxSewingPatternCategoryItems;
				// Looks up the Dresses item by its text and checks it.
				categories.SetItemChecked(categories.Items.IndexOf("Dresses"), true);
				SewingPatternInfoPanelView panel = Assert.IsType<SewingPatternInfoPanelView>(chart.currentInfoPanelView);
				ModuleItemImages images = new ModuleItemImages();
				// This handler stands in for Browse: it adds an image row for the current item,
				// pointing at the PNG, then shows it and presses OK.
				driver.On<PictureForm>(f =>
				{
					DataRow row = f.moduleItemImagesDataTable.NewRow();
					row[images.FIELD_MODULEITEMIMAGEID] = images.GetNextID(f.moduleItemImagesDataTable);
					row[images.FIELD_MODULEITEMIMAGEMODULEID] = module.currentModuleID;
					row[images.FIELD_MODULEITEMIMAGEMODULEITEMID] = f.currentModuleItemID;
					row[images.FIELD_MODULEITEMIMAGEIMAGEFILENAME] = front;
					row[images.FIELD_MODULEITEMIMAGEEMBEDDEDIMAGE] = "";
					row[images.FIELD_MODULEITEMIMAGELASTUPDATED] = DateTime.Now.ToString();
					row[images.FIELD_MODULEITEMIMAGEISDELETED] = 0;
					f.moduleItemImagesDataTable.Rows.Add(row);
					f.SetImage(0, true);
					DialogDriver.Press(f, "OK");
				});
				// Edit opens the PictureForm, so the handler has to be registered before this
				// click.
				panel.buttonEdit_Click(this, EventArgs.Empty);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// A non-zero id after Save shows the new pattern got stored.
				int id = chart.currentInfoPanelView.currentID;
				Assert.NotEqual(0, id);

				// Edit Image again: Browse..., its file dialog cancelled, then OK and Save: the picture stays.
				string shown = null;
				// The three handlers run in order: Browse on the picture form, Cancel on the file
				// dialog picked by its "Open Image" title, then the file name is recorded and OK
				// pressed on the same picture form.
				driver.On<PictureForm>(f => DialogDriver.Press(f, "Browse..."))
					.On<Form>(f => DialogDriver.Press(f, "Cancel"), f => f.Text == "Open Image")
					.On<PictureForm>(f => { shown = f.textBoxFileName.Text; DialogDriver.Press(f, "OK"); });
				panel.buttonEdit_Click(this, EventArgs.Empty);
				// Nothing pending means all three handlers ran.
				Assert.Equal(0, driver.Pending);
				Assert.Equal(front, shown);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// Exactly one image row with the original file must remain, so the cancelled
				// Browse neither cleared the picture nor added another.
				Assert.Equal(new[] { front }, new ModuleItemImages().LoadByModuleItem(19, id).Rows.Cast<DataRow>()
					.Select(r => r[images.FIELD_MODULEITEMIMAGEIMAGEFILENAME].ToString()).ToArray());
			});
		}
	}
}
