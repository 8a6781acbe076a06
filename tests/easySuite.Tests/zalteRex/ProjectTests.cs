using System;
using System.Data;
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
			fixture.EntryRefusedAtSave("MYINVENTORYPROJECT", "AMOUNT", DatabaseFixture.RefusedAmounts, inventory.Load, (t, amount) => inventory.Add(t, 301, (decimal)amount, 0, 0, 0, "Kept"), inventory.Save);
			MyWishListProjects wishList = new MyWishListProjects();
			fixture.EntryRefusedAtSave("MYWISHLISTPROJECT", "AMOUNT", DatabaseFixture.RefusedAmounts, wishList.Load, (t, amount) => wishList.Add(t, 301, (decimal)amount, 0, 0, 0, "Kept"), wishList.Save);
		}
	}
}
