using System;
using System.Data;
using System.Linq;
using QuanoLix.easySuite.Tests.Database;
using QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO;
using Xunit;

namespace QuanoLix.easySuite.Tests.easyWebsites
{
	/// <summary>
	/// easyWebsites' websites through the module's own DAO class (Websites), on databases made from schema/*.sql:
	/// a website added and saved the way the add form saves it is read back by its id, filed under a folder, changed
	/// and read back again; the website the program ships is found under its folder.
	/// </summary>
	[Collection("Database")]
	public class WebsitesTests
	{
		private readonly DatabaseFixture fixture;

		public WebsitesTests(DatabaseFixture fixture)
		{
			this.fixture = fixture;
		}

		[Fact]
		public void WebsiteIsSavedChangedAndReadBack()
		{
			// The add form loads the top website (for the columns and the highest id), adds to it and saves.
			Websites websites = new Websites();
			DataTable top = websites.LoadTop(1);
			Assert.NotNull(top);

			Assert.True(websites.Add(top, "Quilters Guild", "http://127.0.0.1:8790/guild", 704, "", "", "The guild's pages"));
			DataRow added = top.Rows[top.Rows.Count - 1];
			int id = Convert.ToInt32(added[websites.FIELD_WEBSITEID]);
			// The user's own rows are numbered above 500000, clear of what the program ships.
			Assert.True(id > 500000);
			Assert.True(websites.Save());

			DataRow saved = new Websites().Find(id);
			Assert.NotNull(saved);
			Assert.Equal("Quilters Guild", saved[websites.FIELD_WEBSITENAME].ToString());
			Assert.Equal("http://127.0.0.1:8790/guild", saved[websites.FIELD_WEBSITEURL].ToString());
			Assert.Equal("The guild's pages", saved[websites.FIELD_WEBSITEDESCRIPTION].ToString());
			Assert.Equal(704, Convert.ToInt32(saved[websites.FIELD_WEBSITERATINGID]));
			Assert.False(Convert.ToBoolean(saved[websites.FIELD_WEBSITEISDELETED]));

			// The form then files the website under the folders checked: here "Sewing and Quilting" (7002).
			ModuleItemCategoryItems filing = new ModuleItemCategoryItems();
			Assert.True(filing.Add(filing.LoadByModuleItem(7, id), 7002, 7, id));
			Assert.True(filing.Save());
			DataTable sewing = new Websites().LoadByCategoryItem(7002, false);
			DataRow[] filed = sewing.Select(websites.FIELD_WEBSITEID + " = " + id);
			Assert.Single(filed);
			Assert.Equal(7002, Convert.ToInt32(filed[0][websites.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID]));
			Assert.Empty(new Websites().LoadByCategoryItem(7001, false).Select(websites.FIELD_WEBSITEID + " = " + id));

			// The edit form loads the website by its id, changes it and saves.
			Websites editing = new Websites();
			DataTable one = editing.Load(id);
			Assert.True(editing.Change(one, id, "Quilters Guild of Bluebell", "http://127.0.0.1:8790/guild/", 705, "", "", "The guild's pages"));
			Assert.True(editing.Save());

			DataRow changed = new Websites().Find(id);
			Assert.Equal("Quilters Guild of Bluebell", changed[websites.FIELD_WEBSITENAME].ToString());
			Assert.Equal("http://127.0.0.1:8790/guild/", changed[websites.FIELD_WEBSITEURL].ToString());
			Assert.Equal(705, Convert.ToInt32(changed[websites.FIELD_WEBSITERATINGID]));

			// The whole list has the shipped website and the user's.
			DataTable all = new Websites().Load();
			Assert.Single(all.Select(websites.FIELD_WEBSITEID + " = " + id));
			Assert.NotEmpty(all.Select(websites.FIELD_WEBSITEID + " = 701"));
		}

		[Fact]
		public void AWebsiteDeletedFromItsTableIsStoredDeletedAtSave()
		{
			// A website added and saved, then deleted from a fresh table of it and saved.
			Websites websites = new Websites();
			DataTable top = websites.LoadTop(1);
			Assert.True(websites.Add(top, "Gone " + Guid.NewGuid().ToString("N").Substring(0, 6), "http://127.0.0.1:8790/gone", 704, "", "", ""));
			int id = Convert.ToInt32(top.Rows[top.Rows.Count - 1][websites.FIELD_WEBSITEID]);
			Assert.True(websites.Save());

			DataTable table = new Websites().Load(id);
			table.Rows[0].Delete();
			Assert.True(new Websites().Save(table));
			Assert.True(Convert.ToBoolean(new Websites().Find(id)[websites.FIELD_WEBSITEISDELETED]));
		}

		[Fact]
		public void AWebsiteTheDatabaseRefusesKeepsItsAddAndTheWebsitesAfterItForTheNextSave()
		{
			Websites websites = new Websites();
			fixture.EntryRefusedAtSave("WEBSITE", "NAME", DatabaseFixture.RefusedNames, websites.Load, (t, name) => websites.Add(t, (string)name, "http://127.0.0.1:8790/" + name, 704, "", "", ""), websites.Save);
		}

		[Fact]
		public void TheWebsitesListForKeywordsHoldsTheShippedWebsite()
		{
			// The list FindByKeyword searches holds every website, with its keywords where it has any.
			Websites websites = new Websites();
			DataTable all = websites.LoadForKeyword();
			Assert.NotNull(all);
			Assert.Single(all.Select(websites.FIELD_WEBSITEID + " = 701"));
			Assert.Empty(new Websites().FindByKeyword("no such keyword"));
		}

		[Fact]
		public void ShippedWebsiteIsFoundUnderItsFolder()
		{
			Websites websites = new Websites();
			// 7001 is "My Websites" of the module's Websites category.
			DataTable myWebsites = websites.LoadByCategoryItem(7001, false);
			DataRow[] rows = myWebsites.Select(websites.FIELD_WEBSITEID + " = 701");
			Assert.Single(rows);
			Assert.Equal("Easy Organizer Suite", rows[0][websites.FIELD_WEBSITENAME].ToString());
			Assert.Equal("My Websites", rows[0][websites.FIELD_CATEGORYITEMNAME].ToString());
		}

		[Fact]
		public void APreferenceRemovedOnAFreshListIsDeletedBySave()
		{
			// A preference of the module is added and saved, then removed on a fresh list loaded from the database and
			// saved.
			string key = "TESTKEY" + Guid.NewGuid().ToString("N").Substring(0, 6);
			Func<DataRow[]> stored = () => new easySuite.easyModules.easyWebsites.ConfigDAO.Preferences().Load().Select("KEYNAME = '" + key + "'");
			easySuite.easyModules.easyWebsites.ConfigDAO.Preferences adding = new easySuite.easyModules.easyWebsites.ConfigDAO.Preferences();
			Assert.True(adding.Add(7, key, "on"));
			Assert.True(adding.Save());
			Assert.Single(stored());

			easySuite.easyModules.easyWebsites.ConfigDAO.Preferences removing = new easySuite.easyModules.easyWebsites.ConfigDAO.Preferences();
			removing.Load();
			Assert.True(removing.Remove(7, key));
			Assert.True(removing.Save());
			Assert.Empty(stored());
		}

		[Fact]
		public void ASecondSettingLookedUpOnTheSameConfigsIsFoundByItsIdNameOrModule()
		{
			// Each lookup is made twice on one instance, the second for another setting, as Find loads on the first.
			easySuite.easyModules.easyWebsites.ConfigDAO.Configs byID = new easySuite.easyModules.easyWebsites.ConfigDAO.Configs();
			Assert.Equal("COMPANYNAME", byID.Find(1)["KEYNAME"].ToString());
			Assert.Equal("PROGRAMNAME", byID.Find(2)["KEYNAME"].ToString());
			easySuite.easyModules.easyWebsites.ConfigDAO.Configs byName = new easySuite.easyModules.easyWebsites.ConfigDAO.Configs();
			Assert.Equal(1, Convert.ToInt32(byName.Find("COMPANYNAME")["KEYID"]));
			Assert.Equal(3, Convert.ToInt32(byName.Find("COPYRIGHT")["KEYID"]));
			easySuite.easyModules.easyWebsites.ConfigDAO.Configs byModule = new easySuite.easyModules.easyWebsites.ConfigDAO.Configs();
			Assert.NotEmpty(byModule.FindByModuleID(0));
			Assert.Contains(byModule.FindByModuleID(1), r => r["KEYNAME"].ToString() == "PROGRAMNAME");
		}

		[Fact]
		public void ARecentlyUsedEntryRemovedAndSavedIsGoneFromTheList()
		{
			// An entry is added and saved, then removed by its number on a fresh list and saved, as File menu's
			// RemoveFromMRU does.
			string file = "/charts/" + Guid.NewGuid().ToString("N").Substring(0, 6) + ".dat";
			Func<DataRow[]> stored = () => new easySuite.easyModules.easyWebsites.ConfigDAO.MRUs().Load().Select("MRUFILENAME = '" + file + "'");
			easySuite.easyModules.easyWebsites.ConfigDAO.MRUs adding = new easySuite.easyModules.easyWebsites.ConfigDAO.MRUs();
			Assert.True(adding.Add(12, file, file));
			Assert.True(adding.Save(adding.currentDataTable));
			int number = Convert.ToInt32(Assert.Single(stored())["MRUNUMBER"]);

			easySuite.easyModules.easyWebsites.ConfigDAO.MRUs removing = new easySuite.easyModules.easyWebsites.ConfigDAO.MRUs();
			Assert.True(removing.Remove(number));
			Assert.True(removing.Save(removing.currentDataTable));
			Assert.Empty(stored());
		}

		[Fact]
		public void TwoRecentlyUsedEntriesAreFoundByTheirNumbersOnTheSameList()
		{
			string file = "/charts/" + Guid.NewGuid().ToString("N").Substring(0, 6);
			easySuite.easyModules.easyWebsites.ConfigDAO.MRUs adding = new easySuite.easyModules.easyWebsites.ConfigDAO.MRUs();
			Assert.True(adding.Add(12, file + "a", file + "a") && adding.Add(12, file + "b", file + "b"));
			Assert.True(adding.Save(adding.currentDataTable));
			DataRow[] rows = new easySuite.easyModules.easyWebsites.ConfigDAO.MRUs().Load().Select("MRUFILENAME LIKE '" + file + "*'", "MRUNUMBER");
			Assert.Equal(2, rows.Length);

			// The second Find on the list looks for another number than the first.
			easySuite.easyModules.easyWebsites.ConfigDAO.MRUs finding = new easySuite.easyModules.easyWebsites.ConfigDAO.MRUs();
			Assert.Equal(file + "a", finding.Find(Convert.ToInt32(rows[0]["MRUNUMBER"]))["MRUFILENAME"].ToString());
			Assert.Equal(file + "b", finding.Find(Convert.ToInt32(rows[1]["MRUNUMBER"]))["MRUFILENAME"].ToString());
			fixture.RunOnUserDatabase("DELETE FROM MRU WHERE MRUFILENAME LIKE @file", "@file", file + "%");
		}

		[Fact]
		public void TwoOpenChartsChangedOnAFreshListAreEachStoredOnceWithTheirChange()
		{
			// Two charts left open (of a module id no module uses) are stored, then both are changed on a fresh list.
			const int moduleID = 97;
			string first = "701 " + Guid.NewGuid().ToString("N").Substring(0, 6), second = "702 " + first.Substring(4);
			easySuite.easyModules.easyWebsites.ConfigDAO.OpenedCharts adding = new easySuite.easyModules.easyWebsites.ConfigDAO.OpenedCharts();
			DataTable charts = adding.LoadByModule(moduleID);
			Assert.True(adding.Add(charts, moduleID, 0, first, "{X=0,Y=0}", "{Width=640, Height=480}", "Normal", 1));
			Assert.True(adding.Add(charts, moduleID, 0, second, "{X=0,Y=0}", "{Width=640, Height=480}", "Normal", 1));
			Assert.True(adding.Save(charts));
			Func<string, DataRow[]> stored = path => new easySuite.easyModules.easyWebsites.ConfigDAO.OpenedCharts().LoadByModule(moduleID).Select("FILEPATH = '" + path + "'");
			int firstID = Convert.ToInt32(Assert.Single(stored(first))["OPENEDCHARTID"]);
			int secondID = Convert.ToInt32(Assert.Single(stored(second))["OPENEDCHARTID"]);

			easySuite.easyModules.easyWebsites.ConfigDAO.OpenedCharts changing = new easySuite.easyModules.easyWebsites.ConfigDAO.OpenedCharts();
			Assert.True(changing.Change(firstID, moduleID, 0, first, "{X=10,Y=10}", "{Width=640, Height=480}", "Maximized", 2));
			Assert.True(changing.Change(secondID, moduleID, 0, second, "{X=20,Y=20}", "{Width=640, Height=480}", "Minimized", 2));
			Assert.True(changing.Save());
			DataRow changedFirst = Assert.Single(stored(first));
			Assert.Equal("{X=10,Y=10}", changedFirst["LOCATION"].ToString());
			Assert.Equal("Maximized", changedFirst["WINDOWSTATE"].ToString());
			DataRow changedSecond = Assert.Single(stored(second));
			Assert.Equal("{X=20,Y=20}", changedSecond["LOCATION"].ToString());
			Assert.Equal("Minimized", changedSecond["WINDOWSTATE"].ToString());
			fixture.RunOnUserDatabase("DELETE FROM OPENEDCHART WHERE MODULEID = @module", "@module", moduleID);
		}

		[Fact]
		public void AModuleKeywordLinkDeletedFromItsTableIsDeletedAtSave()
		{
			// A keyword link of a module id no module uses is added and saved, then deleted from a fresh table and saved.
			const int moduleID = 97;
			int keywordID = 900000 + new Random().Next(99999);
			ModuleKeywords adding = new ModuleKeywords();
			Assert.True(adding.Add(adding.Load(), moduleID, keywordID));
			Assert.True(adding.Save());
			Func<DataRow[]> stored = () => new ModuleKeywords().Load().Select("MODULEKEYWORDMODULEID = " + moduleID + " AND MODULEKEYWORDKEYWORDID = " + keywordID);
			Assert.Single(stored());

			ModuleKeywords deleting = new ModuleKeywords();
			DataTable links = deleting.Load();
			deleting.Find(links, moduleID, keywordID).Delete();
			Assert.True(deleting.Save(links));
			Assert.Empty(stored());
		}

		[Fact]
		public void AModuleKeywordLinkIsFoundByItsModuleAnItemOfTheModuleAndItsKeyword()
		{
			// The module keeps its keyword links by module alone: the link added is found for its website 701.
			const int moduleID = 7;
			int keywordID = 900000 + new Random().Next(99999);
			ModuleKeywords links = new ModuleKeywords();
			DataTable table = links.Load();
			Assert.True(links.Add(table, moduleID, keywordID));
			DataRow found = new ModuleKeywords().Find(table, moduleID, 701, keywordID);
			Assert.NotNull(found);
			Assert.Equal(keywordID, Convert.ToInt32(found[links.FIELD_MODULEKEYWORDKEYWORDID]));
		}

		[Fact]
		public void EditUndoOfAClearedFoldersTableBringsBackEachFolderOnce()
		{
			Shell.ModuleJobs.Run<easySuite.easyModules.easyWebsites.easyWebsite>(fixture, 7, (suite, module, driver) =>
			{
				// Tools > System Tables > Folders shows the shipped folders; the grid is cleared (as Edit > Redo of a
				// clear does) and Edit > Undo picked.
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesCategoryItems.PerformClick();
				easySuite.easyModules.easyWebsites.Views.DatagridView.IDatagridView grid = module.openChartsManager.currentChart.currentGrid;
				Func<string[]> names = () => grid.CurrentDataView.Cast<DataRowView>().Select(r => r["CATEGORYITEMNAME"].ToString()).OrderBy(n => n).ToArray();
				string[] folders = names();
				Assert.True(folders.Length > 2);
				grid.ClearRows();
				Assert.Empty(names());
				module.moduleEditMenuUtility.menuItemEditUndo.PerformClick();
				Assert.Equal(folders, names());
				// The chart is closed unsaved.
				driver.On<System.Windows.Forms.Form>(f => Shell.DialogDriver.Press(f, "No"), Shell.DialogDriver.IsMessage);
			});
		}

		[Fact]
		public void EditUndoOfAFolderEditWithAWebsitesFormInFrontLeavesTheFolderAndTheProgramGoesOn()
		{
			Shell.ModuleJobs.Run<easySuite.easyModules.easyWebsites.easyWebsite>(fixture, 7, (suite, module, driver) =>
			{
				// Tools > System Tables > Folders: a folder is added and then edited (Edit records a text change).
				string name = "Fabric Shops " + Guid.NewGuid().ToString("N").Substring(0, 6);
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesCategoryItems.PerformClick();
				easySuite.easyModules.easyWebsites.Views.ChartView.IChartView folders = module.openChartsManager.currentChart;
				driver.On<easySuite.easyModules.easyWebsites.Views.AddEditItemView.CategoryItemAddEditItemView>(d => { d.textBoxName.Text = name; d.buttonOK.PerformClick(); });
				folders.currentInfoPanelView.buttonAdd.PerformClick();
				driver.On<easySuite.easyModules.easyWebsites.Views.AddEditItemView.CategoryItemAddEditItemView>(d => { d.textBoxName.Text = name + " edited"; d.buttonOK.PerformClick(); });
				folders.currentInfoPanelView.buttonEdit.PerformClick();

				// File > New opens a website's form (a chart with no grid) in front; its folder list is clicked and Edit >
				// Undo picked there: nothing of the form is undone, and the folder keeps its new name.
				module.moduleFileMenuUtility.menuItemFileNew.PerformClick();
				easySuite.easyModules.easyWebsites.Views.ChartView.IChartView website = module.openChartsManager.currentChart;
				website.currentForm.checkedListBoxWebsiteCategoryItems.Focus();
				module.moduleEditMenuUtility.menuItemEditUndo.PerformClick();
				Assert.Same(website, module.openChartsManager.currentChart);
				Assert.Single(folders.currentGrid.dataTable.Select("CATEGORYITEMNAME = '" + name + " edited'"));
				// The charts are closed unsaved.
				for (int i = 0; i < 3; i++)
				{
					driver.On<System.Windows.Forms.Form>(f => Shell.DialogDriver.Press(f, "No"), Shell.DialogDriver.IsMessage);
				}
			});
		}
	}
}
