/*
 * Each test writes a file into the fixture's user directory, either exported from a chart built in
 * memory or written by hand, then reads it as text or through ImportManager.ReadThreads.
 * ReadThreads gives a list of two-number pairs, a thread id and its match id with 0 for none, and
 * rows naming no known thread are left out. The inventory and favourites imports then take those
 * pairs. The export tests check where thread and match fields land in comma- and tab-delimited
 * output, and that an exported chart reads back into the same pairs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.ExportController;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.ImportController;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView;
using QuanoLix.easySuite.Tests.Database;
using Xunit;

namespace QuanoLix.easySuite.Tests.easyThreads
{
	/// <summary>
	/// The import and export wizards' work through their managers (ExportManager, ImportManager): a thread chart
	/// exported to a csv file lists its threads and matches (T7); a thread list the test writes is read into thread
	/// pairs and brought into an inventory list and a favourites list (T6); a file of no thread of the suite is refused.
	/// </summary>
	[Collection("Database")]
	public class ImportExportTests
	{
		/// <summary>
		/// Supplies UserDirectory, the folder every file here is written to.
		/// </summary>
		private readonly DatabaseFixture fixture;

		public ImportExportTests(DatabaseFixture fixture)
		{
			this.fixture = fixture;
		}

		[Fact]
		public void ExportedChartListsItsThreadsAndMatches()
		{
			DesignCharts designCharts = new DesignCharts();
			DataTable details = designCharts.Load(0, 1, "");
			Assert.True(designCharts.Add(details, "Tulips", "", "", "", "", "", "", DateTime.Now, "", "", ""));
			DesignChartThreads designChartThreads = new DesignChartThreads();
			DataTable rows = designChartThreads.Load(0, 1, "", false);
			// This row has thread 1 and match 6; its exported line must hold both the Red and the
			// Poppy fields, and the import at the end must give back the pair {1, 6}.
			Assert.True(designChartThreads.Add(rows, 0, 1, 1, 2, 6));
			// A row with match 0 exports the thread's fields only.
			Assert.True(designChartThreads.Add(rows, 0, 1, 4, 0, 0));

			string path = Path.Combine(fixture.UserDirectory, "Tulips.csv");
			ExportManager exportManager = new ExportManager(details, rows);
			Assert.True(exportManager.ExportFile(IChartView.ChartTypes.DesignChart, path, ExportManager.FileType.CSV));

			string[] lines = File.ReadAllLines(path);
			// The chart's name must begin the second line of the file.
			Assert.StartsWith("Tulips", lines[1]);
			Assert.Contains(lines, l => l.Contains("1147,Red") && l.Contains("2013,Poppy"));
			Assert.Contains(lines, l => l.Contains("1076,Blue"));

			// The file imports back with each thread's match (T6).
			Assert.Contains(new ImportManager(1, null).ReadThreads(new[] { path }, 1), p => p[0] == 1 && p[1] == 6);
		}

		[Fact]
		public void ThreadListIsReadAndBroughtIntoInventoryAndFavorites()
		{
			string path = Path.Combine(fixture.UserDirectory, "bag.csv");
			// Header plus three rows: row 1 has a thread and a match, row 2 a thread with empty
			// match fields, and row 3 a colour that no thread in the database has.
			File.WriteAllLines(path, new[]
			{
				"ROW,BRAND NAME,THREAD COLOR,THREAD NAME,MATCH BRAND NAME,MATCH THREAD COLOR,MATCH THREAD NAME",
				"1,Madeira Rayon 40,1181,Dark Red,Reds,R-A Polyester 40,2011,Cherry,Reds",
				"2,Madeira Rayon 40,1051,Green,Greens,,,",
				"3,Madeira Rayon 40,9999,No such thread,"
			});

			ImportManager importManager = new ImportManager(1, null);
			Assert.True(importManager.IsLegalFileExtension(path));
			List<int[]> pairs = importManager.ReadThreads(new[] { path }, 1);
			// Only two pairs come back because the 9999 row matches no thread and is dropped.
			Assert.Equal(2, pairs.Count);
			// Dark Red with Cherry as its match reads as {2, 5}; Green with no match reads as {3,
			// 0}.
			Assert.Equal(new[] { 2, 5 }, pairs[0]);
			Assert.Equal(new[] { 3, 0 }, pairs[1]);

			// Brings both pairs into an inventory list named "Bag"; its id is then found by that
			// name.
			Assert.True(importManager.ImportIntoInventory("Bag", pairs));
			Inventories inventories = new Inventories();
			int inventoryID = Convert.ToInt32(inventories.Find(inventories.Load(), "Bag")[inventories.FIELD_INVENTORYID]);
			Assert.Equal(2, new InventoryThreads().LoadByInventory(inventoryID).Rows.Count);
			// Threads already on the list are not added twice.
			Assert.True(importManager.ImportIntoInventory("Bag", pairs));
			// After the second import the count is still two, so the threads were not added again.
			Assert.Equal(2, new InventoryThreads().LoadByInventory(inventoryID).Rows.Count);

			Assert.True(importManager.ImportIntoFavorites("Bag favourites", pairs));
			Favorites favorites = new Favorites();
			int favoriteID = Convert.ToInt32(favorites.Find(favorites.Load(), "Bag favourites")[favorites.FIELD_FAVORITEID]);
			DataTable favoriteThreads = new FavoriteThreads().LoadByFavorite(favoriteID);
			// Both pairs, including the one with match 0, land on the favourites list.
			Assert.Equal(2, favoriteThreads.Rows.Count);
		}

		[Fact]
		public void FileWithNoThreadsOfTheSuiteIsRefused()
		{
			string path = Path.Combine(fixture.UserDirectory, "notes.txt");
			// Plain text with no thread rows; ReadThreads has to return an empty list for it
			// rather than fail.
			File.WriteAllText(path, "shopping\nmilk, bread\n");
			ImportManager importManager = new ImportManager(1, null);
			// The extension check is made on a .bmp name; that file is never created.
			Assert.False(importManager.IsLegalFileExtension(Path.Combine(fixture.UserDirectory, "picture.bmp")));
			Assert.Empty(importManager.ReadThreads(new[] { path }, 1));
		}

		[Fact]
		public void ChartExportedTabDelimitedToANameWithoutExtensionImportsBack()
		{
			DesignCharts designCharts = new DesignCharts();
			DataTable details = designCharts.Load(0, 1, "");
			Assert.True(designCharts.Add(details, "Roses", "", "", "", "", "", "", DateTime.Now, "", "", ""));
			DesignChartThreads designChartThreads = new DesignChartThreads();
			DataTable rows = designChartThreads.Load(0, 1, "", false);
			Assert.True(designChartThreads.Add(rows, 0, 1, 1, 2, 6));

			// The name has no extension, and the export has to add ".txt" to it.
			string path = Path.Combine(fixture.UserDirectory, "Roses");
			ExportManager exportManager = new ExportManager(details, rows);
			Assert.True(exportManager.ExportFile(IChartView.ChartTypes.DesignChart, path, ExportManager.FileType.TabDelimited));

			// The file gets the tab-delimited extension once, and its fields are split by tabs.
			Assert.True(File.Exists(path + ".txt"));
			string[] lines = File.ReadAllLines(path + ".txt");
			Assert.Contains(lines, l => l.Contains("1147\tRed") && l.Contains("2013\tPoppy"));
			// The tab-delimited file imports back to the same {1, 6} pair as the CSV export.
			Assert.Contains(new ImportManager(1, null).ReadThreads(new[] { path + ".txt" }, 1), p => p[0] == 1 && p[1] == 6);
		}

		[Fact]
		public void ExportedChartRowWithoutAThreadKeepsItsMatchUnderTheMatchColumns()
		{
			DesignCharts designCharts = new DesignCharts();
			DataTable details = designCharts.Load(0, 1, "");
			Assert.True(designCharts.Add(details, "Lilies", "", "", "", "", "", "", DateTime.Now, "", "", ""));
			DesignChartThreads designChartThreads = new DesignChartThreads();
			DataTable rows = designChartThreads.Load(0, 1, "", false);
			Assert.True(designChartThreads.Add(rows, 0, 1, 1, 2, 6));
			// Thread 0 stands for a row without a thread that still has match 6.
			Assert.True(designChartThreads.Add(rows, 0, 1, 0, 2, 6));

			string path = Path.Combine(fixture.UserDirectory, "Lilies.csv");
			ExportManager exportManager = new ExportManager(details, rows);
			Assert.True(exportManager.ExportFile(IChartView.ChartTypes.DesignChart, path, ExportManager.FileType.CSV));

			string[] lines = File.ReadAllLines(path);
			// The chart's two rows end the file; rows of chart 0 that other tests stored come before them.
			string[] withThread = lines[lines.Length - 2].Split(',');
			string[] withoutThread = lines[lines.Length - 1].Split(',');
			// Equal field counts show the missing thread still fills its columns with empty
			// fields, so indexes 5 and 6 hold the match's brand and colour in both lines.
			Assert.Equal(withThread.Length, withoutThread.Length);
			Assert.Equal("R-A Polyester 40", withoutThread[5]);
			Assert.Equal("2013", withoutThread[6]);
		}
	}
}
