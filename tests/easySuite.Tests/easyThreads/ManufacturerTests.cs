using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easyThreads;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ViewSwatchesView;
using QuanoLix.easySuite.Tests.Database;
using QuanoLix.easySuite.Tests.Shell;
using Xunit;

namespace QuanoLix.easySuite.Tests.easyThreads
{
	/// <summary>
	/// easyThreads' data through its own DAO class (Manufacturers, saved by UserManufacturers), on databases made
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

		[Fact]
		public void AManufacturerDeletedFromItsTableIsStoredDeletedAtSave()
		{
			// A manufacturer added and saved, then deleted from a fresh table of the manufacturers and saved.
			Manufacturers manufacturers = new Manufacturers();
			DataTable table = manufacturers.Load();
			Assert.True(manufacturers.Add(table, "Gone Threads", "http://127.0.0.1:8790/manufacturers/gone", "Left") && manufacturers.Save(table));
			int id = Convert.ToInt32(table.Rows[table.Rows.Count - 1][manufacturers.FIELD_MANUFACTURERID]);

			table = new Manufacturers().Load();
			manufacturers.Find(table, id).Delete();
			Assert.True(new Manufacturers().Save(table));
			Assert.True(Convert.ToBoolean(new UserManufacturers().Find(id)[0][manufacturers.FIELD_MANUFACTURERISDELETED]));
		}

		[Fact]
		public void AManufacturerTheDatabaseRefusesKeepsItsAddAndTheManufacturersAfterItForTheNextSave()
		{
			Manufacturers manufacturers = new Manufacturers();
			fixture.EntryRefusedAtSave("MANUFACTURER", "NAME", new object[] { "Kept Mill 1", "Kept Mill 2", "Kept Mill 3", "Kept Mill 4" }, () => new Manufacturers().Load(),
				(t, name) => manufacturers.Add(t, (string)name, "", ""), t => new Manufacturers().Save(t));
		}

		[Fact]
		public void ViewSwatchesShowsTheMatchPercentageAsTheUsersCultureWritesIt()
		{
			// A chart's Red row (200,10,30) with Poppy (205,12,28) as its match, and Tools > View Swatches on it, for a
			// user whose culture writes decimals with a comma: the match shows as 98,83%, with no ".00" after it (T20).
			easyThread module = new easyThread(null, null, 0, null, null, null, null, null);
			module.systemPreference = new QuanoLix.easySuite.ConfigDAO.Preference();
			module.systemPreference.LoadByModule(0, true);
			module.systemConfig_System = new QuanoLix.easySuite.UpdateDAO.Config_System();
			module.systemConfig_System.Load();
			CultureInfo culture = CultureInfo.CurrentCulture;
			string shown = null;
			using (Form chart = new Form())
			{
				DesignChartDatagridView grid = new DesignChartDatagridView("DESIGNCHARTTHREAD", null, module);
				grid.currentFilePath = Path.Combine(fixture.UserDirectory, "charts", "Tulips.etc");
				grid.Load(0, 1);
				chart.Controls.Add(grid);
				chart.Show();
				Application.DoEvents();
				grid.AddRow(1, 1);
				int red = grid.CurrentDataView.Count - 1;
				grid.AddMatch(red, 6);
				Application.DoEvents();
				grid.CurrentRowIndex = red;
				((CurrencyManager)grid.BindingContext[grid.DataSource, grid.DataMember]).Position = red;
				try
				{
					CultureInfo.CurrentCulture = new CultureInfo("de-DE");
					using (DialogDriver driver = new DialogDriver().On<ViewSwatches>(form =>
					{
						shown = StartTests.Find<Label>(form).Single(l => l.Name == "labelPercentageMatch").Text;
						DialogDriver.Press(form, "Cancel");
					}))
					using (ViewSwatches swatches = new ViewSwatches(grid, grid, false))
					{
						swatches.ShowDialog(chart);
					}
				}
				finally
				{
					CultureInfo.CurrentCulture = culture;
				}
			}
			Assert.Equal("98,83%", shown);
		}
	}
}
