/*
 * Checks zalteRex's data classes and controllers by calling them directly, and reads each result
 * back through a new data-class instance so the check sees what reached the database rather than
 * an in-memory table. Module() gives every controller its own easyModule set to module id 3, the
 * same id the tests pass to LoadByModule, SetForeignKeys and the link tables. AddInventory and
 * AddWishList store a list under that module and return the id the database gave it, and later
 * lookups rely on that id. Four tests instead start the suite through ModuleJobs.Run and click the
 * module's menu items. Every test is in the "Database" collection, so xUnit runs none of them in
 * parallel with one another over the shared databases.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.zalteRex;
using QuanoLix.easySuite.easyModules.zalteRex.ConfigDAO;
using QuanoLix.easySuite.easyModules.zalteRex.Controllers.AddEditFormController;
using QuanoLix.easySuite.easyModules.zalteRex.Controllers.AddEditItemController;
using QuanoLix.easySuite.easyModules.zalteRex.Controllers.ExportController;
using QuanoLix.easySuite.easyModules.zalteRex.Controllers.ImportController;
using QuanoLix.easySuite.easyModules.zalteRex.Controllers.MenuUtility;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;
using QuanoLix.easySuite.easyModules.zalteRex.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.ChartView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.DatagridView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.InfoPanelView;
using QuanoLix.easySuite.Tests.Database;
using QuanoLix.easySuite.Tests.Shell;
using Xunit;

namespace QuanoLix.easySuite.Tests.zalteRex
{
	/// <summary>
	/// zalteRex's jobs through the classes the module joins them with, on databases made from schema/*.sql: a project
	/// saved by its form's controller is filed under the checked category; a category item, an inventory and a wish
	/// list entry are saved and read back with their names; the inventory exported by the export manager comes back
	/// in through the import manager; the system tables keep what they are given.
	/// </summary>
	[Collection("Database")]
	public class ProjectJobsTests
	{
		/// <summary>
		/// The collection's shared fixture. Root gives the folder the export and import files are
		/// written to, and the fixture is handed to ModuleJobs.Run for the tests that start the
		/// suite.
		/// </summary>
		private readonly DatabaseFixture fixture;

		/// <summary>
		/// xUnit passes in the fixture of the "Database" collection, so each test instance works on
		/// the same databases as the other tests in that collection.
		/// </summary>
		public ProjectJobsTests(DatabaseFixture fixture)
		{
			this.fixture = fixture;
		}

		/// <summary>
		/// Builds a new module on every call, so no two controllers share state. Its id is 3, the
		/// same module id the data classes below are given by hand, which keeps what a controller
		/// saves and what a test reads filed under one module.
		/// </summary>
		private static easyModule Module()
		{
			easyModule module = new easyModule();
			module.currentModuleID = 3;
			return module;
		}

		[Fact]
		public void ProjectSavedThroughItsFormIsFiledUnderTheCheckedCategory()
		{
			ProjectAddEditFormController add = new ProjectAddEditFormController(0, null, Module());
			CheckedListBox categories = new CheckedListBox();
			// Fills the box with the category names the controller offers. The loop then finds My
			// Projects by its text, because its index depends on which other categories are
			// stored.
			add.LoadProjectCategoryItemsListBox(categories);
			int myProjects = -1;
			for (int i = 0; i < categories.Items.Count; i++)
			{
				if (categories.Items[i].ToString() == "My Projects") myProjects = i;
			}
			// If myProjects is still -1, My Projects was not offered. The assert stops the test
			// there, before SetItemChecked is called with an index out of range.
			Assert.True(myProjects >= 0);
			categories.SetItemChecked(myProjects, true);

			// Going by the checks below, the first argument is the name, the fourth the rating's
			// name and the fifth the description. The stored rating comes back as 303 for Good.
			// The checked box decides the category the project is filed under.
			Assert.True(add.Save("Rex garden bench", "", "", "Good", "Cedar bench", categories, new CheckedListBox(), new ComboBox()));
			// currentID holds the id that Save gave the new row. Find(id) on a new Projects
			// instance looks the row up in the database by that id.
			int id = add.currentID;
			Projects projects = new Projects();
			DataRow saved = projects.Find(id);
			Assert.Equal("Rex garden bench", saved[projects.FIELD_PROJECTNAME].ToString());
			Assert.Equal("303", saved[projects.FIELD_PROJECTRATINGID].ToString());
			// LoadByCategoryItem(301) loads the projects filed under category 301, the id other
			// tests here check for My Projects. Find(table, id) returns the row only when the new
			// project is among them.
			Assert.NotNull(projects.Find(new Projects().LoadByCategoryItem(301), id));

			// The same name again is refused as a duplicate; a change through the project's own form is kept.
			Assert.False(new ProjectAddEditFormController(0, null, Module()).Save("Rex garden bench", "", "", "", "", categories, new CheckedListBox(), new ComboBox()));
			// An id other than 0 opens the controller on the stored project. The name it saves is
			// then that project's own name and not a duplicate, unlike the Save of a new project
			// just above.
			ProjectAddEditFormController edit = new ProjectAddEditFormController(id, null, Module());
			Assert.True(edit.Save("Rex garden bench", "", "", "Good", "Oak bench", categories, new CheckedListBox(), new ComboBox()));
			Assert.Equal("Oak bench", new Projects().Find(id)[projects.FIELD_PROJECTDESCRIPTION].ToString());
		}

		[Fact]
		public void RatingPickerKeepsItsSelectionWhenGivenANameItDoesNotHold()
		{
			ComboBoxExView ratings = new ComboBoxExView();
			ratings.Items.Add(new ComboBoxExItemView("Good", 0));
			ratings.Items.Add(new ComboBoxExItemView("Fair", 1));
			ratings.SelectedIndex = 1;
			// A plain string is not one of the ComboBoxExItemView objects held in Items. The next
			// assert shows that the assignment leaves the index at 1 instead of clearing it or
			// moving it.
			ratings.SelectedItem = "Fair";
			Assert.Equal(1, ratings.SelectedIndex);
			// Assigning the held item object itself does match, and the selection moves to index
			// 0.
			ratings.SelectedItem = ratings.Items[0];
			Assert.Equal(0, ratings.SelectedIndex);
		}

		[Fact]
		public void CategoryItemAndRatingAreSavedWithTheirNamesAndModule()
		{
			CategoryItems items = new CategoryItems();
			DataTable table = items.Load();
			// The 301 given here is the same key that Find takes below with the name. The fifth
			// argument, 0, is read back as CATEGORYITEMPARENTID.
			Assert.True(items.Add(table, 301, "Rex woodwork", "Wooden things", 0, DateTime.Now, "", ""));
			Assert.True(items.Save(table));
			// A new CategoryItems with its own Load reads from the database. Finding the row there
			// proves Save wrote it, not only that the in-memory table holds it.
			DataRow item = items.Find(new CategoryItems().Load(), 301, "Rex woodwork");
			Assert.NotNull(item);
			Assert.Equal("Wooden things", item[items.FIELD_CATEGORYITEMDESCRIPTION].ToString());
			Assert.Equal("0", item[items.FIELD_CATEGORYITEMPARENTID].ToString());

			// A rating given without a value is kept without one, and its link to the module is saved.
			Ratings ratings = new Ratings();
			DataTable ratingTable = ratings.Load();
			Assert.True(ratings.Add(ratingTable, "Rex superb", "", "", "", DateTime.Now));
			Assert.True(ratings.Save(ratingTable));
			// The rating is found by name in a fresh Load. Its RATINGID is the one the database
			// assigned, and the module link below is made with it.
			int ratingID = Convert.ToInt32(ratings.Find(new Ratings().Load(), "Rex superb")[ratings.FIELD_RATINGID]);
			ModuleRatings moduleRatings = new ModuleRatings();
			DataTable links = moduleRatings.Load();
			Assert.True(moduleRatings.Add(links, 3, ratingID));
			Assert.True(moduleRatings.Save(links));
			// The rating is looked for among the rows LoadByModule(3) returns. This is how the
			// test checks that the MODULERATING link just saved joins the rating to module 3.
			Assert.NotNull(new Ratings().Find(new Ratings().LoadByModule(3), "Rex superb"));
		}

		[Fact]
		public void ListEntriesAreSavedAndShownWithTheirProjectSizeAndRatingNames()
		{
			// AddInventory stores the list and one entry of project 301, size 304 and rating 303.
			// The entry is found below by the list id it returns.
			int listID = AddInventory("Rex garage", 304, "Two of them");
			MyInventoryProjects shown = new MyInventoryProjects();
			DataTable entries = shown.Load();
			// SetForeignKeys(3) runs after Load and before the lookup. The project, size and
			// rating name columns read below are expected on the entry's row once it has run.
			shown.SetForeignKeys(3);
			// [0] takes the first row for the list. If no row matches, the array is empty and
			// indexing it throws IndexOutOfRangeException instead of failing an assert.
			DataRow entry = entries.Select(shown.FIELD_MYINVENTORYPROJECTMYINVENTORYLISTID + " = " + listID)[0];
			Assert.Equal("Sample project", entry[shown.FIELD_PROJECTNAME].ToString());
			// Size 304, given to AddInventory, reads back as Large. Rating 303 reads back as Good.
			Assert.Equal("Large", entry[shown.FIELD_PROJECTSIZENAME].ToString());
			Assert.Equal("Good", entry[shown.FIELD_RATINGNAME].ToString());

			MyWishListLists wishLists = new MyWishListLists();
			DataTable wishListTable = wishLists.Load();
			Assert.True(wishLists.Add(wishListTable, "Rex someday", 3, "", "", DateTime.Now, "", ""));
			Assert.True(wishLists.Save(wishListTable));
			int wishListID = Convert.ToInt32(wishLists.Find(new MyWishListLists().Load(), "Rex someday")[wishLists.FIELD_MYWISHLISTLISTID]);
			MyWishListProjects wishes = new MyWishListProjects();
			DataTable wishTable = wishes.Load();
			// The wish list entry uses size 302, which reads back as Small below, beside the same
			// project 301 and rating 303 as the inventory entry.
			Assert.True(wishes.Add(wishTable, 301, 1, 302, 303, wishListID, ""));
			Assert.True(wishes.Save(wishTable));
			MyWishListProjects wished = new MyWishListProjects();
			DataTable wishedTable = wished.Load();
			wished.SetForeignKeys(3);
			// The entry is found by the wish list id read back above. A SetForeignKeys(3) made
			// before this lookup supplies the name columns.
			DataRow wish = wishedTable.Select(wished.FIELD_MYWISHLISTPROJECTMYWISHLISTLISTID + " = " + wishListID)[0];
			Assert.Equal("Sample project", wish[wished.FIELD_PROJECTNAME].ToString());
			Assert.Equal("Small", wish[wished.FIELD_PROJECTSIZENAME].ToString());
			Assert.Equal("Good", wish[wished.FIELD_RATINGNAME].ToString());
		}

		[Fact]
		public void ExportedInventoryRowsComeBackInThroughTheImport()
		{
			AddInventory("Rex shed", 303, "Spare kit");
			// The export and import files go to a folder of their own under the fixture's Root.
			// CreateDirectory does nothing if the folder already exists.
			string folder = Path.Combine(fixture.Root, "rex-export");
			Directory.CreateDirectory(folder);
			string exported = Path.Combine(folder, "inventory.csv");
			// The export covers the My Inventory entries of module 3, the entry stored by
			// AddInventory just above among them. The assert stops the test before the file is
			// read if ExportFile returns false.
			Assert.True(new ExportManager(Module()).ExportFile(exported, ExportManager.FileType.CSV, ExportManager.SourceType.MyInventoryProjects));
			string[] lines = File.ReadAllLines(exported);
			// The heading line and the data rows are both split on commas, so an index found in
			// headings points at the same field in a row. This holds only while no field holds a
			// comma of its own, and the equal counts checked below confirm that for this row.
			string[] headings = lines[0].Split(',');
			string row = Array.Find(lines, l => l.Contains("Rex shed"));
			Assert.NotNull(row);
			// Equal field counts: the Rex shed row has as many comma-separated fields as there are
			// headings, so indexing by heading position below is sound for this row.
			Assert.Equal(headings.Length, row.Split(',').Length);
			Assert.Equal("Sample project", row.Split(',')[Array.IndexOf(headings, "PROJECTNAME")]);

			// The exported row, given a new project, list and category, brings them in.
			string[] fields = row.Split(',');
			// Only the project, list and category names are replaced. Every other field is
			// imported as it was exported, including the size, rating and notes of the Rex shed
			// entry.
			fields[Array.IndexOf(headings, "PROJECTNAME")] = "Rex bird house";
			fields[Array.IndexOf(headings, "MYINVENTORYLISTNAME")] = "Rex imported";
			fields[Array.IndexOf(headings, "CATEGORYITEMNAME")] = "Rex birds";
			// CATEGORYITEMLINK is set to TRUE. After the import, the checks below find the new
			// project filed under Rex birds.
			fields[Array.IndexOf(headings, "CATEGORYITEMLINK")] = "TRUE";
			string imported = Path.Combine(folder, "import.csv");
			// The exported heading line is written back unchanged above the single edited row, so
			// the import file has the same columns as the export.
			File.WriteAllLines(imported, new string[] { lines[0], string.Join(",", fields) });
			ImportManager import = new ImportManager(Module());
			import.currentModuleID = 3;
			Assert.True(import.Import(imported, ImportManager.FileType.CSV, ImportManager.SourceType.MyInventoryProjects));

			Projects projects = new Projects();
			DataRow project = projects.Find(projects.Load(), "Rex bird house");
			Assert.NotNull(project);
			int projectID = Convert.ToInt32(project[projects.FIELD_PROJECTID]);
			CategoryItems items = new CategoryItems();
			// Rex birds is looked up with the same first key, 301, that Add used for Rex woodwork
			// in the test above. Indexing the result throws if the import made no such category.
			int birds = Convert.ToInt32(items.Find(items.Load(), 301, "Rex birds")[items.FIELD_CATEGORYITEMID]);
			Assert.NotNull(projects.Find(new Projects().LoadByCategoryItem(birds), projectID));
			MyInventoryLists lists = new MyInventoryLists();
			DataRow list = lists.Find(lists.Load(), "Rex imported");
			// The imported list is filed under module 3, the currentModuleID set on the import
			// manager above.
			Assert.Equal("3", list[lists.FIELD_MYINVENTORYLISTMODULEID].ToString());
			MyInventoryProjects entries = new MyInventoryProjects();
			// Exactly one My Inventory entry refers to the new project. Assert.Single fails both
			// when the import wrote none and when it wrote two.
			Assert.Single(entries.Load().Select(entries.FIELD_MYINVENTORYPROJECTPROJECTID + " = " + projectID));
		}

		[Fact]
		public void OpenChartsAndColumnWidthsAreThereWhenTheModuleOpensAgain()
		{
			// The charts left open are kept with ids of their own, as the module saves them when it closes.
			OpenedCharts opened = new OpenedCharts();
			DataTable charts = opened.LoadByModule(3);
			// The module's own tests leave charts of theirs open too.
			int projectsCharts = charts.Select("CHARTTYPEID = 38").Length;
			// Arguments: module 3, the chart type, an empty text, then the location, size and
			// window state written as strings, and 1. Type 41 gets the same values but a Maximized
			// state.
			Assert.True(opened.Add(charts, 3, 38, "", "{X=0,Y=0}", "{Width=640, Height=480}", "Normal", 1));
			Assert.True(opened.Add(charts, 3, 41, "", "{X=0,Y=0}", "{Width=640, Height=480}", "Maximized", 1));
			Assert.True(opened.Save(charts));
			DataTable reopened = new OpenedCharts().LoadByModule(3);
			// Plus one: only the row added here is new for type 38. For type 41, the window state
			// written by Add is read back unchanged.
			Assert.Equal(projectsCharts + 1, reopened.Select("CHARTTYPEID = 38").Length);
			Assert.Contains("Maximized", reopened.Select("CHARTTYPEID = 41").Select(r => r["WINDOWSTATE"].ToString()));

			// A column hidden in the projects grid (Customize Columns) keeps its width of 0.
			Columns columns = new Columns();
			// LoadByChartType keeps the loaded rows inside the Columns object. Find and Save then
			// work on that same set, which is why Save takes no table.
			columns.LoadByChartType(38);
			columns.Find("PROJECTDESCRIPTION")[columns.FIELD_COLUMNWIDTH] = 0;
			Assert.True(columns.Save());
			Columns kept = new Columns();
			kept.LoadByChartType(38);
			Assert.Equal("0", kept.Find("PROJECTDESCRIPTION")[kept.FIELD_COLUMNWIDTH].ToString());
			// PROJECTNAME still reads 100, so the Save changed only the column that was set.
			Assert.Equal("100", kept.Find("PROJECTNAME")[kept.FIELD_COLUMNWIDTH].ToString());
		}

		[Fact]
		public void ATableClosedByItsMenuItemBehindAnotherLeavesFileCloseToTheTableInFront()
		{
			// ModuleJobs.Run starts the suite on module 3 as an easyProject. It hands the lambda
			// the main form, the module and the dialog driver used to answer dialogs.
			ModuleJobs.Run<easyProject>(fixture, 3, (suite, module, driver) =>
			{
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				tools.menuItemToolsSystemTablesProjects.PerformClick();
				tools.menuItemToolsSystemTablesKeywords.PerformClick();
				// The three tables open in turn: Projects first, then Keywords, then Ratings in
				// front, so Keywords sits between the two others.
				tools.menuItemToolsSystemTablesRatings.PerformClick();
				// Keywords, behind Ratings, is closed by its menu item; File > Close then closes Ratings, the table in front.
				tools.menuItemToolsSystemTablesKeywords.PerformClick();
				module.fileMenuUtility.menuItemFileClose.PerformClick();
				// Only the Projects table is left among the suite's MDI children: Keywords was
				// closed by its item and Ratings by File > Close.
				Assert.Equal(new[] { typeof(ProjectsChartView) }, suite.MdiChildren.Select(f => f.GetType()).ToArray());
			});
		}

		[Fact]
		public void AKeywordAddedInTheKeywordsTableIsLinkedToTheModuleOnce()
		{
			ModuleJobs.Run<easyProject>(fixture, 3, (suite, module, driver) =>
			{
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesKeywords.PerformClick();
				// The chart is taken once, so both Adds below go through the panel of the same
				// Keywords table.
				IChartView chart = module.openChartsManager.currentChart;
				foreach (string name in new[] { "Rex oak", "Rex pine" })
				{
					// The handler is queued before the Add, because the keyword dialog opens
					// during buttonAdd_Click. It names the keyword and presses OK.
					driver.On<KeywordAddEditItemView>(v => { v.textBoxName.Text = name; DialogDriver.Press(v, "OK"); });
					chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				}
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				DataTable keywords = new Keywords().Load();
				foreach (string name in new[] { "Rex oak", "Rex pine" })
				{
					// Single() on the KEYWORDNAME select fails if the name was stored twice.
					// Assert.Single on the MODULEKEYWORD rows fails if the link to module 3 was
					// written twice or not at all.
					Assert.Single(new ModuleKeywords().Load().Select("MODULEKEYWORDKEYWORDID = " + keywords.Select("KEYWORDNAME = '" + name + "'").Single()["KEYWORDID"]));
				}
			});
		}

		[Fact]
		public void DeleteRowOfAKeywordWhoseNameCellIsBeingTypedInTakesThatKeyword()
		{
			Keywords keywords = new Keywords();
			DataTable table = keywords.Load();
			// The three keywords are stored before the suite starts, so the Keywords table opens
			// with them already saved.
			Assert.True(keywords.Add(table, 3, "Rex kw ash") && keywords.Add(table, 3, "Rex kw beech") && keywords.Add(table, 3, "Rex kw elm") && keywords.Save(table));
			ModuleJobs.Run<easyProject>(fixture, 3, (suite, module, driver) =>
			{
				// Tools > System Tables > Keywords; a new name typed into Rex kw beech's cell, Tools > Delete Row, Yes, File > Save.
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesKeywords.PerformClick();
				IDatagridView grid = module.openChartsManager.currentChart.currentGrid;
				// The row index comes from the grid's current view, which is the order the rows
				// are shown in, so it addresses the same row in the grid.
				int row = grid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["KEYWORDNAME"].ToString() == "Rex kw beech");
				// Any selection is cleared first, so the cell set below alone marks the row that
				// Delete Row acts on.
				grid.UnselectAllRows();
				((DataGrid)grid).CurrentCell = new DataGridCell(row, 1);
				((DataGrid)grid).BeginEdit(grid.dgTableStyle.GridColumnStyles[1], row);
				((DataGridTextBoxColumn)grid.dgTableStyle.GridColumnStyles[1]).TextBox.Text = "Rex kw zz";
				// DialogDriver.IsMessage limits this handler to message boxes. It answers Delete
				// Row's confirmation with Yes.
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsDeleteRow.PerformClick();
				module.fileMenuUtility.menuItemFileSave.PerformClick();
			});
			// After the run, only ash and elm are live keywords matching 'Rex kw *'. beech, whose
			// name was being edited, is gone, and the typed zz was not stored as a live keyword
			// either.
			Assert.Equal("Rex kw ash,Rex kw elm", string.Join(",", new Keywords().LoadByModule(3).Select("KEYWORDNAME LIKE 'Rex kw *' AND KEYWORDISDELETED = false", "KEYWORDNAME").Select(r => r["KEYWORDNAME"])));
		}

		[Fact]
		public void NewListEntriesSavedThroughTheirControllersAreFiledUnderTheCheckedCategoryByTheirOwnIDs()
		{
			int listID = AddInventory("Rex attic", 304, "");
			int wishListID = AddWishList("Rex attic wishes");
			// Both controllers implement IAddEditItemController, so one loop drives the inventory
			// entry and the wish list entry in the same way.
			IAddEditItemController[] adds = { new MyInventoryProjectAddEditItemController(0, null, Module()), new MyWishListProjectAddEditItemController(0, null, Module()) };
			int[] listIDs = { listID, wishListID };
			for (int i = 0; i < adds.Length; i++)
			{
				CheckedListBox categories = new CheckedListBox();
				adds[i].LoadProjectCategoryItemsListBox(categories);
				// FindIndex returns -1 when My Projects is missing, and SetItemChecked throws
				// ArgumentOutOfRangeException for -1, which stops the test.
				categories.SetItemChecked(categories.Items.Cast<object>().ToList().FindIndex(o => o.ToString() == "My Projects"), true);
				ComboBox project = new ComboBox();
				project.Items.Add("Sample project");
				project.SelectedIndex = 0;
				// The fifth argument is the list id the entry is stored under, and the check below
				// reads it back. The combo box offers Sample project, selected at index 0.
				Assert.True(adds[i].Save("", 1, "", "", listIDs[i], "Rex attic kit", categories, new CheckedListBox(), project, null, null));
				DataRow entry = i == 0 ? new MyInventoryProjects().Find(adds[i].currentID) : new MyWishListProjects().Find(adds[i].currentID);
				Assert.Equal(listIDs[i].ToString(), entry[i == 0 ? "MYINVENTORYPROJECTMYINVENTORYLISTID" : "MYWISHLISTPROJECTMYWISHLISTLISTID"].ToString());
				// LoadByModuleItem(3, currentID) reads the category links keyed by the entry's own
				// id. Single checks that exactly one of them names category 301.
				Assert.Single(new ModuleItemCategoryItems().LoadByModuleItem(3, adds[i].currentID).Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = 301"));
			}
		}

		[Fact]
		public void ListEntriesSavedByTheirFormsSaveAreStoredInTheListTheFormsOpenedOnUnderTheirOwnIDs()
		{
			int porchID = AddInventory("Rex porch", 304, "");
			int porchWishesID = AddWishList("Rex porch wishes");
			ModuleJobs.Run<easyProject>(fixture, 3, (suite, module, driver) =>
			{
				// Each form is built directly with 0 as its own id and the id of the list it opens
				// on. The suite and the module come from the running job.
				IAddEditItemView[] forms = { new MyInventoryProjectAddEditItemView(0, porchID, suite, module, null), new MyWishListProjectAddEditItemView(0, porchWishesID, suite, module, null) };
				foreach (IAddEditItemView form in forms)
				{
					form.comboBoxProject.Items.Add("Sample project");
					form.comboBoxProject.SelectedIndex = 0;
					// Save is called on the form itself, with no dialog shown, so no handler is
					// queued for it.
					form.Save();
				}
				Assert.Equal(porchID.ToString(), new MyInventoryProjects().Find(forms[0].currentID)["MYINVENTORYPROJECTMYINVENTORYLISTID"].ToString());
				Assert.Equal(porchWishesID.ToString(), new MyWishListProjects().Find(forms[1].currentID)["MYWISHLISTPROJECTMYWISHLISTLISTID"].ToString());
				// The tree's folder of the same id as the project keeps its name.
				Assert.Contains(module.availableProjectsPanelView.currentTreeViewView.Nodes.Cast<TreeNode>(), n => n.Text == "My Projects");
			});
		}

		[Fact]
		public void AnInventoryEntryDeletedFromItsTableIsDeletedAtSave()
		{
			int listID = AddInventory("Rex cellar", 304, "");
			MyInventoryProjects entries = new MyInventoryProjects();
			DataTable table = entries.Load();
			// Single() fails unless AddInventory's one entry is the only row of this list.
			// DataRow.Delete marks that row deleted, and Save then carries the deletion out.
			table.Select("MYINVENTORYPROJECTMYINVENTORYLISTID = " + listID).Single().Delete();
			Assert.True(entries.Save(table));
			// A fresh Load returns no row for the list.
			Assert.Empty(new MyInventoryProjects().Load().Select("MYINVENTORYPROJECTMYINVENTORYLISTID = " + listID));
		}

		[Fact]
		public void ListsEditedUnderTheirOwnNamesAreNoDuplicatesOfThemselves()
		{
			int listID = AddInventory("Rex loft", 304, "");
			int wishListID = AddWishList("Rex loft wishes");
			// The Edit controller is given the stored row, so the list's own name does not count
			// against it. The Add controllers below are given null and have no row to skip.
			Assert.False(new MyInventoryListAddEditItemController(new MyInventoryLists().Find(listID), "Edit", null, Module()).IsDuplicateName("Rex loft"));
			Assert.False(new MyWishListListAddEditItemController(new MyWishListLists().Find(wishListID), "Edit", null, Module()).IsDuplicateName("Rex loft wishes"));
			// A new list under either name is still a duplicate.
			Assert.True(new MyInventoryListAddEditItemController(null, "Add", null, Module()).IsDuplicateName("Rex loft"));
			Assert.True(new MyWishListListAddEditItemController(null, "Add", null, Module()).IsDuplicateName("Rex loft wishes"));
		}

		[Fact]
		public void AProjectPanelGivenADefaultNameOverAnEmptyTableTakesTheRowItAdds()
		{
			ProjectInfoPanelView panel = new ProjectInfoPanelView(0, null, null, 0, Module());
			// Load(0) gives a table with no rows here. InitializeCurrentDataRow has no row to
			// pick, so it has to add one with the name it is given.
			panel.currentDataTable = new Projects().Load(0);
			panel.InitializeCurrentDataRow("Rex den");
			// The same reference: the row the panel holds is the one in its table, so what is
			// written to it is saved with the table.
			Assert.Same(panel.currentDataTable.Rows[0], panel.currentDataRow);
			Assert.Equal("Rex den", panel.currentDataRow["PROJECTNAME"]);
		}

		/// <summary>
		/// Stores a list for module 3, reads its id back by name, then stores one entry of project
		/// 301, the given size, rating 303 and the description in it, and returns the list id.
		/// Every caller passes a different list name, so the lookup by name finds this call's list.
		/// </summary>
		private static int AddInventory(string listName, int sizeID, string description)
		{
			MyInventoryLists lists = new MyInventoryLists();
			DataTable listTable = lists.Load();
			// The list panel gives no sort order (an empty text).
			Assert.True(lists.Add(listTable, listName, 3, "", "", DateTime.Now, "", ""));
			Assert.True(lists.Save(listTable));
			// The id is read from a fresh Load by name, as the database assigned it.
			int listID = Convert.ToInt32(lists.Find(new MyInventoryLists().Load(), listName)[lists.FIELD_MYINVENTORYLISTID]);

			MyInventoryProjects entries = new MyInventoryProjects();
			DataTable entryTable = entries.Load();
			// Project 301, rating 303 and the list just saved. sizeID decides the size name the
			// entry reads back: 304 gives Large.
			Assert.True(entries.Add(entryTable, 301, 2, sizeID, 303, listID, description));
			Assert.True(entries.Save(entryTable));
			return listID;
		}

		/// <summary>
		/// Stores a wish list for module 3 with no entries, and returns its id read back by name
		/// through a fresh Load.
		/// </summary>
		private static int AddWishList(string listName)
		{
			MyWishListLists lists = new MyWishListLists();
			DataTable listTable = lists.Load();
			Assert.True(lists.Add(listTable, listName, 3, "", "", DateTime.Now, "", "") && lists.Save(listTable));
			return Convert.ToInt32(lists.Find(new MyWishListLists().Load(), listName)[lists.FIELD_MYWISHLISTLISTID]);
		}
	}
}
