using System;
using System.Data;
using System.Linq;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;
using QuanoLix.easySuite.Tests.Database;
using Xunit;

namespace QuanoLix.easySuite.Tests.zalteRex
{
	/// <summary>
	/// zalteRex's data through its own DAO class (Projects), on databases made from schema/*.sql: a project the
	/// user adds is saved to the user database and read back, merged with the shipped projects; a change to it and
	/// its removal are saved and read back the same way; the projects filed under a category item are read with it.
	/// </summary>
	[Collection("Database")]
	public class ProjectTests
	{
		private readonly DatabaseFixture fixture;

		public ProjectTests(DatabaseFixture fixture)
		{
			this.fixture = fixture;
		}

		[Fact]
		public void ProjectIsSavedAndReadBackThroughProjects()
		{
			Projects projects = new Projects();
			DataTable table = projects.Load();
			// The sample project schema/zalteRex.sql ships.
			Assert.NotNull(projects.Find(table, 301));

			Assert.True(projects.Add(table, "Baby quilt", "Pastel squares for a cot", 303, "", ""));
			DataRow added = table.Rows[table.Rows.Count - 1];
			int id = Convert.ToInt32(added[projects.FIELD_PROJECTID]);
			Assert.True(id > 500000);
			Assert.True(projects.Save(table));

			DataRow saved = new Projects().Find(id);
			Assert.NotNull(saved);
			Assert.Equal("Baby quilt", saved[projects.FIELD_PROJECTNAME].ToString());
			Assert.Equal("Pastel squares for a cot", saved[projects.FIELD_PROJECTDESCRIPTION].ToString());
			Assert.Equal(303, Convert.ToInt32(saved[projects.FIELD_PROJECTRATINGID]));
			Assert.False(Convert.ToBoolean(saved[projects.FIELD_PROJECTISDELETED]));

			Projects all = new Projects();
			DataTable merged = all.Load();
			Assert.NotNull(all.Find(merged, id));
			Assert.NotNull(all.Find(merged, 301));

			Assert.True(projects.Change(table, id, "Baby quilt, blue", "Blue squares for a cot", 304, "", ""));
			Assert.True(projects.Save(table));
			DataRow changed = new Projects().Find(id);
			Assert.Equal("Baby quilt, blue", changed[projects.FIELD_PROJECTNAME].ToString());
			Assert.Equal(304, Convert.ToInt32(changed[projects.FIELD_PROJECTRATINGID]));

			Assert.True(projects.Remove(table, id));
			Assert.True(projects.Save(table));
			Assert.True(Convert.ToBoolean(new Projects().Find(id)[projects.FIELD_PROJECTISDELETED]));
		}

		[Fact]
		public void ProjectsOfACategoryItemAreReadWithIt()
		{
			Projects projects = new Projects();
			// My Projects (category item 301) holds the sample project in schema/zalteRex.sql.
			DataTable table = projects.LoadByCategoryItem(301);
			Assert.NotNull(table);
			DataRow row = projects.Find(table, 301);
			Assert.NotNull(row);
			Assert.Equal("Sample project", row[projects.FIELD_PROJECTNAME].ToString());
			Assert.Equal("My Projects", row[projects.FIELD_CATEGORYITEMNAME].ToString());

			// Filed by the user under a category item of the user's (the link in the user database), the sample
			// project is read with that item too, and listed under it.
			CategoryItems items = new CategoryItems();
			DataTable itemTable = items.Load();
			Assert.True(items.Add(itemTable, 301, "Rex kites", "", 0, DateTime.Now, "", "") && items.Save(itemTable));
			int kites = Convert.ToInt32(items.Find(new CategoryItems().Load(), 301, "Rex kites")[items.FIELD_CATEGORYITEMID]);
			ModuleItemCategoryItems links = new ModuleItemCategoryItems();
			DataTable linkTable = links.Load();
			Assert.True(links.Add(linkTable, kites, 3, 301) && links.Save(linkTable));
			Assert.NotNull(projects.Find(new Projects().LoadByCategoryItem(kites), 301));
			Assert.Single(new Projects().Load().Select(projects.FIELD_PROJECTID + " = 301 AND " + projects.FIELD_CATEGORYITEMID + " = " + kites));
		}

		[Fact]
		public void AListEntryTheDatabaseRefusesKeepsItsAddAndTheEntriesAfterItForTheNextSave()
		{
			MyInventoryProjects inventory = new MyInventoryProjects();
			EntryRefusedAtSave("MYINVENTORYPROJECT", inventory.Load, (t, amount) => inventory.Add(t, 301, amount, 0, 0, 0, "Kept"), inventory.Save);
			MyWishListProjects wishList = new MyWishListProjects();
			EntryRefusedAtSave("MYWISHLISTPROJECT", wishList.Load, (t, amount) => wishList.Add(t, 301, amount, 0, 0, 0, "Kept"), wishList.Save);
		}

		/// <summary>Three entries added to a list's table, the second with an amount the user database refuses (13, by a
		/// rule put on the table for the test): the Save reports false, the first is stored and not sent again, the
		/// second and the one after it keep their adds; with the amount put right the next Save stores both. A stored
		/// entry set to its own amount then saves with nothing written.</summary>
		private void EntryRefusedAtSave(string table, Func<DataTable> load, Func<DataTable, decimal, bool> add, Func<DataTable, bool> save)
		{
			fixture.RunOnUserDatabase("CREATE TRIGGER TESTS_REFUSED BEFORE INSERT ON " + table + " WHEN NEW." + table + "AMOUNT = 13 BEGIN SELECT RAISE(ABORT, 'refused'); END");
			DataRow[] added = null;
			try
			{
				DataTable entries = load();
				Assert.True(add(entries, 1) && add(entries, 13) && add(entries, 2));
				added = entries.Rows.Cast<DataRow>().Skip(entries.Rows.Count - 3).ToArray();
				Assert.False(save(entries));
				Assert.Equal(new[] { DataRowState.Unchanged, DataRowState.Added, DataRowState.Added }, added.Select(r => r.RowState).ToArray());
				added[1][table + "AMOUNT"] = 3;
				Assert.True(save(entries));
				Assert.All(added, r => Assert.Equal(DataRowState.Unchanged, r.RowState));
				DataTable stored = load();
				Assert.Equal(new decimal[] { 1, 3, 2 }, added.Select(r => Convert.ToDecimal(stored.Select(table + "ID = " + r[table + "ID"]).Single()[table + "AMOUNT"])));
				// An entry set to the amount it holds (an edit put back) has nothing to write: the Save counts it saved.
				DataRow same = stored.Select(table + "ID = " + added[0][table + "ID"]).Single();
				same[table + "AMOUNT"] = same[table + "AMOUNT"];
				Assert.True(save(stored));
				Assert.Equal(DataRowState.Unchanged, same.RowState);
			}
			finally
			{
				fixture.RunOnUserDatabase("DROP TRIGGER TESTS_REFUSED");
				// The rows go again, for the other jobs (an export writes every entry and list there is).
				if (added != null)
				{
					fixture.RunOnUserDatabase("DELETE FROM " + table + " WHERE " + table + "ID IN (" + string.Join(", ", added.Select(r => r[table + "ID"])) + ")");
				}
			}
		}
	}
}
