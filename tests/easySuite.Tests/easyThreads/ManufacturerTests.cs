using System;
using System.Data;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.Tests.Database;
using Xunit;

namespace QuanoLix.easySuite.Tests.easyThreads
{
	/// <summary>
	/// easyThreads' data through its own DAO class (163 Manufacturers, saved by UserManufacturers), on databases made
	/// from schema/*.sql: a manufacturer the user adds is saved to the user database and read back, merged with the
	/// shipped manufacturers and listed with the module's own (T30); a change to it is saved and read back the same way, and once removed it is left out.
	/// </summary>
	[Collection("Database")]
	public class ManufacturerTests
	{
		private readonly DatabaseFixture fixture;

		public ManufacturerTests(DatabaseFixture fixture)
		{
			this.fixture = fixture;
		}

		[Fact]
		public void ManufacturerIsSavedAndReadBackThroughManufacturers()
		{
			Manufacturers manufacturers = new Manufacturers();
			DataTable table = manufacturers.Load();
			// The manufacturers schema/easyThreads.sql ships.
			Assert.NotNull(manufacturers.Find(table, 1));
			Assert.NotNull(manufacturers.Find(table, 3));

			Assert.True(manufacturers.Add(table, "Isacord", "http://127.0.0.1:8790/manufacturers/isacord", "Polyester embroidery threads"));
			DataRow added = table.Rows[table.Rows.Count - 1];
			int id = Convert.ToInt32(added[manufacturers.FIELD_MANUFACTURERID]);
			Assert.True(id > 3);
			Assert.True(manufacturers.Save(table));

			Manufacturers all = new Manufacturers();
			DataTable merged = all.Load();
			DataRow saved = all.Find(merged, id);
			Assert.NotNull(saved);
			Assert.Equal("Isacord", saved[manufacturers.FIELD_MANUFACTURERNAME].ToString());
			Assert.Equal("Polyester embroidery threads", saved[manufacturers.FIELD_MANUFACTURERDESCRIPTION].ToString());
			Assert.Equal("http://127.0.0.1:8790/manufacturers/isacord", saved[manufacturers.FIELD_MANUFACTURERWEBSITEURL].ToString());
			Assert.False(Convert.ToBoolean(saved[manufacturers.FIELD_MANUFACTURERISDELETED]));
			Assert.NotNull(all.Find(merged, 1));

			// The Manufacturers chart lists the module's manufacturers: the shipped ones of easyThreads and the one the
			// user linked to it, merged on the manufacturer id; another module's manufacturer is left out.
			ModuleManufacturers moduleManufacturers = new ModuleManufacturers();
			DataTable links = moduleManufacturers.LoadByModule(1);
			Assert.True(moduleManufacturers.Add(links, 1, id));
			Assert.True(moduleManufacturers.Save(links));
			Manufacturers ofModule = new Manufacturers();
			DataTable chart = ofModule.LoadByModule(1);
			Assert.NotNull(ofModule.Find(chart, 1));
			Assert.NotNull(ofModule.Find(chart, 3));
			Assert.Equal("Isacord", ofModule.Find(chart, id)[manufacturers.FIELD_MANUFACTURERNAME].ToString());
			Assert.Null(ofModule.Find(chart, 501));

			Assert.True(manufacturers.Change(table, id, "Isacord 40", "http://127.0.0.1:8790/manufacturers/isacord40", "Trilobal polyester"));
			Assert.True(manufacturers.Save(table));
			Manufacturers afterChange = new Manufacturers();
			DataRow changed = afterChange.Find(afterChange.Load(), id);
			Assert.True(changed != null, "the changed manufacturer is read back");
			Assert.Equal("Isacord 40", changed[manufacturers.FIELD_MANUFACTURERNAME].ToString());
			Assert.Equal("Trilobal polyester", changed[manufacturers.FIELD_MANUFACTURERDESCRIPTION].ToString());

			Assert.True(manufacturers.Remove(table, id));
			Assert.True(manufacturers.Save(table));
			// The user's row now carries DELETE, so the merge leaves a manufacturer the user added out.
			Manufacturers afterRemove = new Manufacturers();
			DataTable remaining = afterRemove.Load();
			Assert.Null(afterRemove.Find(remaining, id));
			Assert.NotNull(afterRemove.Find(remaining, 1));
		}
	}
}
