using System;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using QuanoLix.easySuite.Tests.Database;
using QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO;
using Xunit;

namespace QuanoLix.easySuite.Tests.easyEmbFile
{
	/// <summary>
	/// easyEmbFile's designs through the module's own DAO class (Designs), on databases made from schema/*.sql: a
	/// design added and saved is read back by its id, and, filed under a category item, with that item's designs; one
	/// deleted from its table is gone after the save; the list searched by keyword holds a shipped design.
	/// </summary>
	[Collection("Database")]
	public class DesignsTests
	{
		private readonly DatabaseFixture fixture;

		public DesignsTests(DatabaseFixture fixture)
		{
			this.fixture = fixture;
		}

		[Fact]
		public void DesignIsSavedAndReadBack()
		{
			Designs designs = new Designs();
			DataTable table = designs.Load();

			Assert.True(designs.Add(table, "Rose Garland", "/designs/rose-garland.pes", 12345, 4.5m, 3.25m, "inches",
				"A. Designer", "Bluebell Designs", 203, "", "A garland of roses", false));
			DataRow added = table.Rows[table.Rows.Count - 1];
			int id = Convert.ToInt32(added[designs.FIELD_DESIGNID]);
			// Filed under "Flowers" (category item 2001 of the DESIGNS category).
			added[designs.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID] = 2002;

			Assert.True(designs.Save(table));

			DataRow saved = new Designs().Find(id);
			Assert.NotNull(saved);
			Assert.Equal("Rose Garland", saved[designs.FIELD_DESIGNNAME].ToString());
			Assert.Equal(12345, Convert.ToInt32(saved[designs.FIELD_DESIGNSTITCHCOUNT]));
			Assert.Equal(4.5, Convert.ToDouble(saved[designs.FIELD_DESIGNDESIGNSIZE_WIDTH]));
			Assert.Equal(203, Convert.ToInt32(saved[designs.FIELD_DESIGNRATINGID]));
			Assert.False(Convert.ToBoolean(saved[designs.FIELD_DESIGNISDELETED]));

			DataTable flowers = new Designs().LoadByCategoryItem(2002, false);
			Assert.Single(flowers.Select(designs.FIELD_DESIGNID + " = " + id));
			Assert.Empty(new Designs().LoadByCategoryItem(2001, false).Select(designs.FIELD_DESIGNID + " = " + id));
		}

		[Fact]
		public void TheDesignsListForKeywordsHoldsAShippedDesign()
		{
			// A design shipped in the system database, rated, with no keyword: the list FindByKeyword searches holds every
			// design, with its keywords where it has any.
			Designs designs = new Designs();
			int id = designs.GetMaxID() + 100;
			using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + fixture.SystemDatabase))
			{
				connection.Open();
				using (SQLiteCommand command = connection.CreateCommand())
				{
					command.CommandText = "INSERT INTO DESIGN (DESIGNID, DESIGNNAME, DESIGNRATINGID, DESIGNISDELETED) VALUES (@id, 'Shipped Daisy', 203, 0)";
					command.Parameters.AddWithValue("@id", id);
					command.ExecuteNonQuery();
				}
			}

			DataTable all = designs.LoadForKeyword();
			Assert.NotNull(all);
			Assert.Single(all.Select(designs.FIELD_DESIGNID + " = " + id));
			Assert.Empty(new Designs().FindByKeyword("no such keyword"));
		}

		[Fact]
		public void DesignDeletedFromItsTableIsRemovedBySave()
		{
			Designs designs = new Designs();
			DataTable table = designs.Load();
			Assert.True(designs.Add(table, "Tulip Border", "/designs/tulip-border.pes", 4321, 2m, 1m, "inches",
				"", "", 203, "", "", false));
			int id = Convert.ToInt32(table.Rows[table.Rows.Count - 1][designs.FIELD_DESIGNID]);
			Assert.True(designs.Save(table));

			table = new Designs().Load();
			table.Select(designs.FIELD_DESIGNID + " = " + id).Single().Delete();
			Assert.True(new Designs().Save(table));

			Assert.Empty(new Designs().Load().Select(designs.FIELD_DESIGNID + " = " + id));
		}

		[Fact]
		public void ADesignTheDatabaseRefusesKeepsItsAddAndTheDesignsAfterItForTheNextSave()
		{
			Designs designs = new Designs();
			fixture.EntryRefusedAtSave("DESIGN", "NAME", DatabaseFixture.RefusedNames, designs.Load, (t, name) => designs.Add(t, (string)name, "/designs/" + name + ".pes", 100, 1m, 1m, "inches", "", "", 203, "", "", false), designs.Save);
		}
	}
}
