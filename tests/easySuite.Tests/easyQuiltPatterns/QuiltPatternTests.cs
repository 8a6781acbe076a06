/*
 * These tests check the quilt pattern data classes against the shared database fixture. Each test
 * loads a DataTable, edits it with Add, Change, Remove or DataRow.Delete, saves it, then reads it
 * back through a new instance. That shows the change was stored and not only held in memory.
 * Removals are expected to stay readable with their deleted flag set. The last test hands each
 * list class's Load, Add and Save to the fixture's refused-entry check.
 */
using System;
using System.Data;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO;
using QuanoLix.easySuite.Tests.Database;
using Xunit;

namespace QuanoLix.easySuite.Tests.easyQuiltPatterns
{
	/// <summary>
	/// easyQuiltPatterns' data through its own DAO class (QuiltPatterns), on databases made from schema/*.sql: a
	/// pattern the user adds is saved to the user database and read back, merged with the shipped patterns; a change
	/// to it and its removal are saved and read back the same way; a change to a shipped pattern is kept in the user
	/// database and shows over the shipped row.
	/// </summary>
	[Collection("Database")]
	public class QuiltPatternTests
	{
		/// <summary>
		/// Injected by xUnit for the "Database" collection; only the last test uses it.
		/// </summary>
		private readonly DatabaseFixture fixture;

		public QuiltPatternTests(DatabaseFixture fixture)
		{
			this.fixture = fixture;
		}

		[Fact]
		public void QuiltPatternIsSavedAndReadBackThroughQuiltPatterns()
		{
			QuiltPatterns quiltPatterns = new QuiltPatterns();
			DataTable patterns = quiltPatterns.Load();
			// Shipped row 1 is already in the table before any add.
			Assert.NotNull(quiltPatterns.Find(patterns, 1));

			// 0 is passed where the id would go, yet the assertions below require the row's id to
			// come out above 500000.
			Assert.True(quiltPatterns.Add(patterns, 0, "Flying Geese", "http://127.0.0.1:8790/quiltpatterns/flying-geese", "Triangles in rows", 0, "", ""));
			// Add is expected to append, so the new row is taken as the table's last row.
			DataRow added = patterns.Rows[patterns.Rows.Count - 1];
			int id = Convert.ToInt32(added[quiltPatterns.FIELD_QUILTPATTERNID]);
			Assert.True(id > 500000);
			Assert.True(quiltPatterns.Save(patterns));

			// A new instance reads the row back, so the check doesn't rest on the table edited
			// above.
			DataRow saved = new QuiltPatterns().Find(id);
			Assert.NotNull(saved);
			Assert.Equal("Flying Geese", saved[quiltPatterns.FIELD_QUILTPATTERNNAME].ToString());
			Assert.Equal("http://127.0.0.1:8790/quiltpatterns/flying-geese", saved[quiltPatterns.FIELD_QUILTPATTERNURL].ToString());
			Assert.Equal("Triangles in rows", saved[quiltPatterns.FIELD_QUILTPATTERNDESCRIPTION].ToString());
			Assert.False(Convert.ToBoolean(saved[quiltPatterns.FIELD_QUILTPATTERNISDELETED]));

			QuiltPatterns all = new QuiltPatterns();
			// One Load returns the user row and shipped row 2 together.
			DataTable merged = all.Load();
			Assert.NotNull(all.Find(merged, id));
			Assert.NotNull(all.Find(merged, 2));

			// Only the name is checked after this change.
			Assert.True(quiltPatterns.Change(patterns, id, 0, "Flying Geese Runner", "", "Triangles in one row", 0, "", ""));
			Assert.True(quiltPatterns.Save(patterns));
			Assert.Equal("Flying Geese Runner", new QuiltPatterns().Find(id)[quiltPatterns.FIELD_QUILTPATTERNNAME].ToString());

			// After Remove and Save the row is still found, with its deleted flag true rather than
			// gone.
			Assert.True(quiltPatterns.Remove(patterns, id));
			Assert.True(quiltPatterns.Save(patterns));
			Assert.True(Convert.ToBoolean(new QuiltPatterns().Find(id)[quiltPatterns.FIELD_QUILTPATTERNISDELETED]));
		}

		[Fact]
		public void ChangeToAShippedQuiltPatternIsKeptInTheUserDatabase()
		{
			QuiltPatterns quiltPatterns = new QuiltPatterns();
			DataTable patterns = quiltPatterns.Load();

			// Row 2 is a shipped pattern; reading it back through a fresh Load shows the user's
			// description in place of the shipped one.
			Assert.True(quiltPatterns.Change(patterns, 2, 0, "Nine Patch", "", "Nine squares, light and dark", 0, "", ""));
			Assert.True(quiltPatterns.Save(patterns));

			QuiltPatterns reread = new QuiltPatterns();
			DataRow row = reread.Find(reread.Load(), 2);
			Assert.NotNull(row);
			Assert.Equal("Nine squares, light and dark", row[quiltPatterns.FIELD_QUILTPATTERNDESCRIPTION].ToString());
		}

		[Fact]
		public void InventoryAndWishListEntriesDeletedFromTheirTablesAreSavedAsDeleted()
		{
			MyInventoryQuiltPatterns inventory = new MyInventoryQuiltPatterns();
			DataTable entries = inventory.Load();
			// The && skips Save when Add fails; the row is saved once before it is deleted.
			Assert.True(inventory.Add(entries, 1, 1, 605, 603, 0, "Shelf") && inventory.Save(entries));
			DataRow entry = entries.Rows[entries.Rows.Count - 1];
			// The id is read before Delete, because a row in the Deleted state no longer gives its
			// current values.
			int id = Convert.ToInt32(entry[inventory.FIELD_MYINVENTORYQUILTPATTERNID]);
			entry.Delete();
			Assert.True(inventory.Save(entries));
			// The user-side Find still returns the row, flagged deleted, after the table delete is
			// saved.
			Assert.True(Convert.ToBoolean(new UserMyInventoryQuiltPatterns().Find(id)[0][inventory.FIELD_MYINVENTORYQUILTPATTERNISDELETED]));

			MyWishListQuiltPatterns wishList = new MyWishListQuiltPatterns();
			entries = wishList.Load();
			// Same flow as the inventory block, with the wish list classes.
			Assert.True(wishList.Add(entries, 1, 1, 605, 603, 0, "Wanted") && wishList.Save(entries));
			entry = entries.Rows[entries.Rows.Count - 1];
			id = Convert.ToInt32(entry[wishList.FIELD_MYWISHLISTQUILTPATTERNID]);
			entry.Delete();
			Assert.True(wishList.Save(entries));
			Assert.True(Convert.ToBoolean(new UserMyWishListQuiltPatterns().Find(id)[0][wishList.FIELD_MYWISHLISTQUILTPATTERNISDELETED]));
		}

		[Fact]
		public void ShippedQuiltPatternFiledByTheUserUnderACategoryItemIsFoundThere()
		{
			// Log Cabin (1) ships in Traditional Blocks; the user files it under My Quilt Patterns (601) too.
			ModuleItemCategoryItems links = new ModuleItemCategoryItems();
			DataTable linkTable = links.Load();
			// Links category item 601 to pattern 1 alongside its shipped category.
			Assert.True(links.Add(linkTable, 601, 6, 1) && links.Save(linkTable));
			// Assert.Single also fails if the link makes pattern 1 appear twice under 601.
			Assert.Single(new QuiltPatterns().LoadByCategoryItem(601).Select("QUILTPATTERNID = 1"));
		}

		[Fact]
		public void AListEntryTheDatabaseRefusesKeepsItsAddAndTheEntriesAfterItForTheNextSave()
		{
			MyInventoryQuiltPatterns inventory = new MyInventoryQuiltPatterns();
			// The fixture gets the table, the column it refuses values in, the values to try and
			// the class's own Load, Add and Save; the lambda casts each value to the type Add
			// takes.
			fixture.EntryRefusedAtSave("MYINVENTORYQUILTPATTERN", "AMOUNT", DatabaseFixture.RefusedAmounts, inventory.Load, (t, amount) => inventory.Add(t, 1, (decimal)amount, 605, 603, 0, "Kept"), inventory.Save);
			MyWishListQuiltPatterns wishList = new MyWishListQuiltPatterns();
			fixture.EntryRefusedAtSave("MYWISHLISTQUILTPATTERN", "AMOUNT", DatabaseFixture.RefusedAmounts, wishList.Load, (t, amount) => wishList.Add(t, 1, (decimal)amount, 605, 603, 0, "Kept"), wishList.Save);
			MyInventoryLists inventoryLists = new MyInventoryLists();
			// The list classes are tested on their name column instead of an amount.
			fixture.EntryRefusedAtSave("MYINVENTORYLIST", "NAME", DatabaseFixture.RefusedNames, inventoryLists.Load, (t, name) => inventoryLists.Add(t, (string)name, 6, "", "", DateTime.Now, "", ""), inventoryLists.Save);
			MyWishListLists wishListLists = new MyWishListLists();
			fixture.EntryRefusedAtSave("MYWISHLISTLIST", "NAME", DatabaseFixture.RefusedNames, wishListLists.Load, (t, name) => wishListLists.Add(t, (string)name, 6, "", "", DateTime.Now, "", ""), wishListLists.Save);
		}
	}
}
