using System;
using System.Collections.Generic;
using System.Data;
using QuanoLix.easySuite.DALController;
using ActivationKeyFormats = QuanoLix.easySuite.ConfigDAO.ActivationKeyFormats;
using Associations = QuanoLix.easySuite.ConfigDAO.Associations;
using UserAssociations = QuanoLix.easySuite.ConfigDAO.UserAssociations;
using UserPreferences = QuanoLix.easySuite.ConfigDAO.UserPreferences;
using Threads = QuanoLix.easySuite.UpdateDAO.Threads;
using Xunit;

namespace QuanoLix.easySuite.Tests.Database
{
	/// <summary>
	/// The database jobs through the suite's own DAO classes, on databases made from schema/*.sql: a saved query
	/// called by name with positional parameters, a row added, changed and deleted through a DAO class's save path,
	/// a statement the code builds with TOP and IIF, and compaction.
	/// </summary>
	[Collection("Database")]
	public class DatabaseTests
	{
		private readonly DatabaseFixture fixture;

		public DatabaseTests(DatabaseFixture fixture)
		{
			this.fixture = fixture;
		}

		[Fact]
		public void SavedQueryCalledByNameBindsItsParametersByPosition()
		{
			// ACTIVATIONKEYFORMAT_SELECT_BYPACK takes the pack type, then the pack (module) id.
			ActivationKeyFormats formats = new ActivationKeyFormats();

			DataTable easyEmbFile = formats.LoadByModule(1, 2);
			Assert.Equal(2, easyEmbFile.Rows.Count);
			foreach (DataRow row in easyEmbFile.Rows)
			{
				Assert.Equal(1, row[formats.FIELD_ACTIVATIONKEYFORMATPACKTYPEID]);
				Assert.Equal(2, row[formats.FIELD_ACTIVATIONKEYFORMATPACKID]);
			}

			DataTable bundle = formats.LoadByModule(2, 1);
			List<int> keyTypes = new List<int>();
			foreach (DataRow row in bundle.Rows)
			{
				keyTypes.Add((int)row[formats.FIELD_ACTIVATIONKEYFORMATKEYTYPEID]);
			}
			Assert.Equal(new[] { 4, 5, 6 }, keyTypes.ToArray());
		}

		[Fact]
		public void RowIsAddedChangedAndDeletedThroughTheSavePath()
		{
			UserAssociations userAssociations = new UserAssociations();
			DataTable associations = new Associations().Load();
			const int id = 501;

			DataRow row = associations.NewRow();
			row[userAssociations.FIELD_ASSOCIATIONID] = id;
			row[userAssociations.FIELD_ASSOCIATIONPARENTMODULEID] = 1;
			row[userAssociations.FIELD_ASSOCIATIONPARENTMODULEITEMID] = 10;
			row[userAssociations.FIELD_ASSOCIATIONCHILDMODULEID] = 2;
			row[userAssociations.FIELD_ASSOCIATIONCHILDMODULEITEMID] = 20;
			row[userAssociations.FIELD_ASSOCIATIONLASTUPDATED] = new DateTime(2024, 5, 6, 7, 8, 9);
			row[userAssociations.FIELD_ASSOCIATIONISDELETED] = false;
			associations.Rows.Add(row);
			userAssociations.Save(associations);

			DataRow saved = userAssociations.Find(id);
			Assert.NotNull(saved);
			Assert.Equal(20, saved[userAssociations.FIELD_ASSOCIATIONCHILDMODULEITEMID]);
			Assert.Equal(false, saved[userAssociations.FIELD_ASSOCIATIONISDELETED]);

			associations.AcceptChanges();
			row[userAssociations.FIELD_ASSOCIATIONCHILDMODULEITEMID] = 21;
			userAssociations.Save(associations);
			Assert.Equal(21, userAssociations.Find(id)[userAssociations.FIELD_ASSOCIATIONCHILDMODULEITEMID]);

			associations.AcceptChanges();
			row.Delete();
			userAssociations.Save(associations);
			Assert.False(userAssociations.Exists(id));
		}

		[Fact]
		public void ThreadMatchWithTopAndIifGivesTheClosestThreadsOfIncludedBrands()
		{
			// Red (200, 10, 30): the code builds SELECT TOP 2 ... CDbl(IIF(ISNULL(...), 0, ...)) >= 0.85 over THREAD,
			// BRAND, MANUFACTURER and the colour families. Threads 2, 5 and 6 are close enough and of included
			// brands; 1 is the thread itself (left out as notThreadID; a non-zero threadID would keep only that thread),
			// 7 is variegated, 8 is white and 9 is of a brand not included.
			Threads threads = new Threads();
			DataTable matches = threads.Load(0, "200,10,30", 0.85m, 0, false, 1, false, "", 2, true);

			Assert.Equal(2, matches.Rows.Count);
			foreach (DataRow match in matches.Rows)
			{
				Assert.Contains((int)match[threads.FIELD_THREADID], new[] { 2, 5, 6 });
				Assert.True(Convert.ToDouble(match[threads.FIELD_THREADPERCENTAGEMATCH]) >= 0.85);
			}
		}

		[Fact]
		public void CompactingTheUserDatabaseKeepsItsRowsAndSavedQueries()
		{
			UserPreferences preferences = new UserPreferences();
			int before = preferences.Load(null).Rows.Count;
			Assert.True(before > 0);

			new DALManager().CompactDatabase();

			Assert.Equal(before, preferences.Load(null).Rows.Count);
			Assert.NotNull(preferences.Find("DEFAULTMODULEID"));
		}

		[Fact]
		public void PreferenceRemovedThroughPreferencesIsDeletedFromTheUserDatabase()
		{
			// Preferences.Remove marks the stored row Deleted; the save (UserPreferences) reads its KEYID to send the delete.
			const int keyID = 900002;
			fixture.RunOnUserDatabase("INSERT INTO PREFERENCE (KEYID, MODULEID, KEYNAME, KEYVALUE, KEYISDELETED, CHANGECODE) VALUES (@id, 0, 'TESTS_REMOVEDPREFERENCE', 'remove me', 0, 'ADD')", "@id", keyID);
			try
			{
				ConfigDAO.Preferences preferences = new ConfigDAO.Preferences();
				preferences.Load();
				Assert.True(preferences.Remove(keyID));
				preferences.Save();

				Assert.False(new UserPreferences().Exists(keyID));
			}
			finally
			{
				fixture.RunOnUserDatabase("DELETE FROM PREFERENCE WHERE KEYID = @id", "@id", keyID);
			}
		}

		[Fact]
		public void PreferenceRowDeletedAndSavedThroughPreferenceIsRemoved()
		{
			// Preference.Save sends each changed row of its table: the added row is inserted, then the deleted one removed.
			const int keyID = 900001;
			try
			{
				ConfigDAO.Preference preference = new ConfigDAO.Preference();
				preference.Load(false);
				DataRow row = preference.currentDataTable.NewRow();
				row[preference.FIELD_KEYID] = keyID;
				row[preference.FIELD_MODULEID] = 0;
				row[preference.FIELD_KEYNAME] = "TESTS_DELETEDPREFERENCE";
				row[preference.FIELD_KEYVALUE] = "delete me";
				preference.currentDataTable.Rows.Add(row);
				preference.Save();
				Assert.True(new UserPreferences().Exists(keyID));

				row.Delete();
				preference.Save();

				Assert.False(new UserPreferences().Exists(keyID));
			}
			finally
			{
				fixture.RunOnUserDatabase("DELETE FROM PREFERENCE WHERE KEYID = @id", "@id", keyID);
			}
		}

		[Fact]
		public void UpgradeAddsTheNewFieldToEveryMatchedRecord()
		{
			// An upgrade config's ADDNEWFIELD row for threads (file type 4), applied to the records the path selects.
			QuanoLix.easySuite.Controllers.UserDataConvertController.UserDataConvertManager manager =
				new QuanoLix.easySuite.Controllers.UserDataConvertController.UserDataConvertManager();
			DataTable addNewFields = new DataTable("ADDNEWFIELD");
			addNewFields.Columns.Add("FILETYPE");
			addNewFields.Columns.Add("NEWFIELDNAME");
			addNewFields.Columns.Add("NEWFIELDVALUE");
			addNewFields.Rows.Add("4", "THREADISDELETED", "false");
			manager.dataSet.Tables.Add(addNewFields);
			manager.currentXPath = "/THREADS/THREAD";

			string converted = manager.AddFields(
				QuanoLix.easySuite.Controllers.UserDataConvertController.UserDataConvertManager.FileType.Thread,
				"<THREADS><THREAD THREADID=\"1\" /><THREAD THREADID=\"2\" /></THREADS>");

			System.Xml.XmlDocument document = new System.Xml.XmlDocument();
			document.LoadXml(converted);
			System.Xml.XmlNodeList threads = document.SelectNodes("/THREADS/THREAD");
			Assert.Equal(2, threads.Count);
			foreach (System.Xml.XmlNode thread in threads)
			{
				Assert.Equal("false", thread.Attributes["THREADISDELETED"]?.Value);
			}
			Assert.Null(document.DocumentElement.Attributes["THREADISDELETED"]);
		}

		[Fact]
		public void WebsitesCategoryItemFoundByCategoryAndNameIsTheOneOfThatCategory()
		{
			// "Small" is an item of category 302 (302) and of category 1902 (1905); the table holds every category's items.
			QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.CategoryItems categoryItems =
				new QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.CategoryItems();
			DataTable allItems = categoryItems.Load();

			DataRow found = categoryItems.Find(allItems, 1902, "Small");

			Assert.NotNull(found);
			Assert.Equal(1905, Convert.ToInt32(found[categoryItems.FIELD_CATEGORYITEMID]));
		}

		[Fact]
		public void EmbFileInfoPanelGivesTheIdOfTheNamedItemInTheGivenCategory()
		{
			// The info panel looks a parent item up by category and name among all the category items it loads.
			QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.InfoPanelController.IInfoPanelController controller =
				new QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.InfoPanelController.IInfoPanelController();

			Assert.Equal(1905, controller.GetCategoryItemID(1902, "Small"));
		}

		[Fact]
		public void WebsitesModuleRatingDeletedFromItsTableIsStoredAsDeleted()
		{
			// A shipped module rating (701, module 7) deleted from its table is saved to the user database flagged deleted.
			const int id = 701;
			QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.ModuleRatings moduleRatings =
				new QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.ModuleRatings();
			QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.UserModuleRatings userModuleRatings =
				new QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.UserModuleRatings();
			try
			{
				DataTable table = moduleRatings.LoadByModule(7);
				moduleRatings.Find(table, id).Delete();
				moduleRatings.Save(table);

				DataRow[] stored = userModuleRatings.Find(id);
				Assert.Single(stored);
				Assert.True(Convert.ToBoolean(stored[0][userModuleRatings.FIELD_MODULERATINGISDELETED]));
			}
			finally
			{
				fixture.RunOnUserDatabase("DELETE FROM MODULERATING WHERE MODULERATINGID = @id", "@id", id);
			}
		}

		[Fact]
		public void WebsitesColumnDeletedFromItsTableIsRemovedFromTheUserDatabase()
		{
			// A column the user stored (900701) deleted from its table: the save sends the delete for its id.
			const int id = 900701;
			fixture.RunOnUserDatabase("INSERT INTO [COLUMN] (COLUMNID, COLUMNCHARTTYPEID, COLUMNMAPPINGNAME, COLUMNNAME, COLUMNWIDTH, COLUMNALIGNMENT, COLUMNISDELETED, CHANGECODE) VALUES (@id, 9, 'TESTS', 'Tests', 30, 'Left', false, 'ADD')", "@id", id);
			QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.Columns columns =
				new QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.Columns();
			QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.UserColumns userColumns =
				new QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.UserColumns();
			try
			{
				DataTable table = columns.Load();
				columns.Find(table, id).Delete();
				columns.Save(table);

				Assert.False(userColumns.Exists(id));
			}
			finally
			{
				fixture.RunOnUserDatabase("DELETE FROM [COLUMN] WHERE COLUMNID = @id", "@id", id);
			}
		}

		[Fact]
		public void ThreadDeletedFromItsTableIsStoredAsDeleted()
		{
			// A shipped thread (9, Sulky Red) deleted from its table is saved to the user database flagged deleted.
			const int id = 9;
			QuanoLix.easySuite.UpdateDAO.UserThreads userThreads = new QuanoLix.easySuite.UpdateDAO.UserThreads();
			try
			{
				Threads threads = new Threads();
				DataTable table = threads.Load(id);
				table.Rows[0].Delete();
				Assert.True(threads.Save(table));

				DataRow[] stored = userThreads.Find(id);
				Assert.Single(stored);
				Assert.True(Convert.ToBoolean(stored[0][userThreads.FIELD_THREADISDELETED]));
			}
			finally
			{
				fixture.RunOnUserDatabase("DELETE FROM THREAD WHERE THREADID = @id", "@id", id);
			}
		}

		[Fact]
		public void DesignChartThreadRemovedFromOneChartIsFlaggedOnlyInThatChart()
		{
			// Rows of charts 10 and 20 sharing the id 1: Remove for chart 20 flags only chart 20's row.
			QuanoLix.easySuite.UpdateDAO.DesignChartThreads designChartThreads = new QuanoLix.easySuite.UpdateDAO.DesignChartThreads();
			DataTable table = new DataTable(designChartThreads.TABLE_NAME);
			table.Columns.Add(designChartThreads.FIELD_DESIGNCHARTTHREADID, typeof(int));
			table.Columns.Add(designChartThreads.FIELD_DESIGNCHARTTHREADDESIGNCHARTID, typeof(int));
			table.Columns.Add(designChartThreads.FIELD_DESIGNCHARTTHREADISDELETED, typeof(bool));
			table.Rows.Add(1, 10, false);
			table.Rows.Add(1, 20, false);

			Assert.True(designChartThreads.Remove(table, 1, 20));
			Assert.False((bool)table.Rows[0][designChartThreads.FIELD_DESIGNCHARTTHREADISDELETED]);
			Assert.True((bool)table.Rows[1][designChartThreads.FIELD_DESIGNCHARTTHREADISDELETED]);
		}

		[Fact]
		public void AssociationLinkPanelSelectedGivesItsModuleAndItemIDs()
		{
			// An association's link panel is tagged "associationID,moduleID,moduleItemID"; item 15 of module 1 was current.
			QuanoLix.easySuite.Controllers.LinkController.AssociationsLinkController controller =
				new QuanoLix.easySuite.Controllers.LinkController.AssociationsLinkController(null, null);
			controller.CurrentModuleID = 1;
			controller.CurrentModuleItemID = 15;

			controller.SetCurrentPanel(new System.Windows.Forms.Panel { Tag = "7,2,40" });

			Assert.Equal(7, controller.currentAssociationID);
			Assert.Equal(2, controller.CurrentModuleID);
			Assert.Equal(40, controller.CurrentModuleItemID);
		}

		[Fact]
		public void ChartFileWithoutAnImageFileNameGetsTheChartsImageFileNameWhenSaved()
		{
			// A chart file of an older version: its CHART element has no IMAGEFILENAME (nor EMBEDDEDIMAGE, SORT or
			// FILEPATH). The image file name set on the loaded chart is saved on the CHART element, through the update
			// step's DesignCharts; the threads module's saves the sort of a file that has no SORT the same way.
			const string older = "<CHARTS><CHART CHARTNAME='Older' PATTERNNAME='' DESIGNEDBY='' COMPANY='' COPYRIGHT='' NOTES='' /></CHARTS>";
			string path = System.IO.Path.Combine(fixture.Root, "older-" + Guid.NewGuid().ToString("N") + ".etc");
			QuanoLix.easySuite.UpdateDAO.easySuiteUpdateDAO_Handler handler = new QuanoLix.easySuite.UpdateDAO.easySuiteUpdateDAO_Handler();
			Assert.True(handler.SaveFile(path, older));
			QuanoLix.easySuite.UpdateDAO.DesignCharts designCharts = new QuanoLix.easySuite.UpdateDAO.DesignCharts();
			designCharts.Load(0, path).Rows[0][designCharts.FIELD_DESIGNCHARTIMAGEFILENAME] = "older.jpg";
			Assert.True(designCharts.SaveFile());

			System.Xml.XmlDocument saved = new System.Xml.XmlDocument();
			saved.LoadXml(handler.GetChartXML(path));
			Assert.Equal("older.jpg", saved.SelectSingleNode("//CHART").Attributes["IMAGEFILENAME"]?.Value);
			Assert.Null(saved.DocumentElement.Attributes["IMAGEFILENAME"]);
			Assert.Equal("older.jpg", new QuanoLix.easySuite.UpdateDAO.DesignCharts().Load(0, path).Rows[0][designCharts.FIELD_DESIGNCHARTIMAGEFILENAME].ToString());

			QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.easyThreadsSystemUserDAO_Handler threadsHandler = new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.easyThreadsSystemUserDAO_Handler();
			Assert.True(threadsHandler.SaveFile(path, "<CHARTS><CHART CHARTNAME='Older' PATTERNNAME='' DESIGNEDBY='' COMPANY='' COPYRIGHT='' NOTES='' IMAGEFILENAME='' EMBEDDEDIMAGE='' FILEPATH='' /></CHARTS>"));
			QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.DesignCharts threadCharts = new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.DesignCharts();
			threadCharts.Load(0, path).Rows[0][threadCharts.FIELD_DESIGNCHARTSORT] = "3";
			Assert.True(threadCharts.SaveFile());

			saved.LoadXml(threadsHandler.GetChartXML(path));
			Assert.Equal("3", saved.SelectSingleNode("//CHART").Attributes["SORT"]?.Value);
			Assert.Null(saved.DocumentElement.Attributes["SORT"]);
			Assert.Equal("3", new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.DesignCharts().Load(0, path).Rows[0][threadCharts.FIELD_DESIGNCHARTSORT].ToString());
		}
	}
}
