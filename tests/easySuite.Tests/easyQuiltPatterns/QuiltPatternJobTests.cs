/*
 * Drives the quilt-pattern module end to end as a user would, one job per test. Each test hands a
 * lambda to run, which starts the suite on module 6 and passes in the suite's main form, the
 * module and a DialogDriver. Inside the job the test clicks menu items through click and presses
 * panel buttons, and it registers driver.On handlers before the step that opens a dialog, so the
 * dialog is filled in and answered when it appears. Results are checked by reading rows back
 * through the module's data classes, by raw SQLite queries on the fixture's databases, or by
 * reading files a job wrote. Some tests seed rows before run or put rows back in a finally block,
 * because every test in the Database collection shares the same databases.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.AddEditItemController;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.AddEditFormView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.BackupRecoveryView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.ExportWizard;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.FindReplaceView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.ImportWizard;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.MoveRowView;
using QuanoLix.easySuite.Tests.Database;
using QuanoLix.easySuite.Tests.Shell;
using Xunit;

namespace QuanoLix.easySuite.Tests.easyQuiltPatterns
{
	/// <summary>
	/// easyQuiltPatterns' jobs as a user runs them: the suite starts on the module (as a trial), and the module's own
	/// menu items, panel buttons and dialogs are used on its charts, on databases made from schema/*.sql; what a job
	/// saves is read back through the module's data classes, and the files it writes are read.
	/// </summary>
	[Collection("Database")]
	public class QuiltPatternJobTests
	{
		/// <summary>
		/// Shared by every test in the Database collection. It supplies the Root folder for written
		/// files, the paths of the user and system databases, and RunOnUserDatabase, so a row one
		/// test changes is seen by later tests unless that test puts it back.
		/// </summary>
		private readonly DatabaseFixture fixture;
		/// <summary>
		/// xUnit builds a new instance for each test, so each test gets its own six-character
		/// suffix taken from a GUID's 32 hex digits. Names built with it stay distinct across tests
		/// that store into the same databases. Because the suffix holds only 0-9 and a-f, it can be
		/// put straight into DataTable filter strings without breaking their quoting.
		/// </summary>
		private readonly string unique = Guid.NewGuid().ToString("N").Substring(0, 6);

		/// <summary>
		/// xUnit passes in the collection's single fixture. Keeping it in a field lets tests reach
		/// the database paths both inside and outside run.
		/// </summary>
		public QuiltPatternJobTests(DatabaseFixture fixture)
		{
			this.fixture = fixture;
		}

		/// <summary>
		/// Follows one pattern through its whole life. The sample patterns show in the tree, and
		/// Delete and Edit act on the tree's pick. Add comes prefilled with the picked category. A
		/// save without a name is refused, a save with a name succeeds, the pattern reopens from
		/// the recent list, and finally it is soft deleted.
		/// </summary>
		[Fact]
		public void QuiltPatternIsAddedFromANewChartReopenedFromTheRecentListAndDeleted()
		{
			run((suite, module, driver) =>
			{
				TreeView tree = module.availableQuiltPatternsPanelView.currentTreeViewView;
				// Single throws if the category is missing or appears twice among the top-level
				// nodes, so this also checks that the shipped category sits once at the top of the
				// tree.
				TreeNode blocks = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Traditional Blocks");
				Assert.Contains(blocks.Nodes.Cast<TreeNode>(), n => n.Text == "Log Cabin");
				Assert.Contains(blocks.Nodes.Cast<TreeNode>(), n => n.Text == "Nine Patch");

				// Tools > Delete and Edit QuiltPattern with no chart open act on the pattern picked in the tree.
				tree.SelectedNode = blocks.Nodes.Cast<TreeNode>().Single(n => n.Text == "Log Cabin");
				string asked = null;
				// The handler records the message's text and answers No, so the delete is refused
				// and Log Cabin stays for the later steps. It is registered before the click
				// because the message opens during that click. The IsMessage predicate keeps it
				// from taking any other form.
				driver.On<Form>(f => { asked = JobsTests.MessageText(f); DialogDriver.Press(f, "No"); }, DialogDriver.IsMessage);
				click(module.toolsMenuUtility.menuItemToolsDeleteQuiltPattern);
				// The message naming Log Cabin shows that Delete took the pattern selected in the
				// tree and not some other row.
				Assert.Contains("Log Cabin", asked);
				click(module.toolsMenuUtility.menuItemToolsEditQuiltPattern);
				// Edit opens a record on the selected pattern and makes it the current chart; its
				// name box holds the stored name.
				Assert.Equal("Log Cabin", module.openChartsManager.currentChart.currentForm.textBoxName.Text);
				click(module.fileMenuUtility.menuItemFileClose);

				// Tools > Add QuiltPattern with no chart open opens a new pattern in the category selected in the tree.
				tree.SelectedNode = blocks;
				click(module.toolsMenuUtility.menuItemToolsAddQuiltPattern);
				// The category selected in the tree arrives already ticked in the new form's
				// category list. The form is then closed without saving, and the No handler below
				// answers the close.
				Assert.True(module.openChartsManager.currentChart.currentForm.checkedListBoxQuiltPatternCategoryItems.CheckedItems.Contains("Traditional Blocks"));
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
				click(module.fileMenuUtility.menuItemFileClose);
				// No handler left pending shows that a message did appear at the close and took
				// the No, so the new pattern was dropped rather than stored.
				Assert.Equal(0, driver.Pending);

				click(module.viewMenuUtility.menuItemViewOptionsPanel);
				// The View item toggles the suite's options panel. The first click hides it and
				// the second shows it again, leaving it as the later steps found it.
				Assert.False(suite.panelOptions.Visible);
				click(module.viewMenuUtility.menuItemViewOptionsPanel);
				Assert.True(suite.panelOptions.Visible);

				// A pattern without a name is not saved: the form says so and stays open.
				click(module.fileMenuUtility.menuItemFileNew);
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentForm.textBoxDescription.Text = "Paws round a square";
				// Typing a description alone marks the new form changed, and that change is what
				// enables Save.
				Assert.True(module.fileMenuUtility.menuItemFileSave.Enabled);
				driver.On<Form>(f => DialogDriver.Press(f, "OK"), DialogDriver.IsMessage);
				click(module.fileMenuUtility.menuItemFileSave);
				// The OK handler was used and currentID is still 0. Together these show that the
				// save without a name was refused with a message and nothing was stored.
				Assert.Equal(0, driver.Pending);
				Assert.Equal(0, chart.currentForm.currentID);

				string name = "Bear Paw " + unique;
				chart.currentForm.textBoxName.Text = name;
				CheckedListBox categories = chart.currentForm.checkedListBoxQuiltPatternCategoryItems;
				// IndexOf finds the category by its text. Ticking it files the pattern under that
				// category when the form is saved.
				categories.SetItemChecked(categories.Items.IndexOf("My Quilt Patterns"), true);
				click(module.fileMenuUtility.menuItemFileSave);

				QuiltPatterns quiltPatterns = new QuiltPatterns();
				DataRow saved = quiltPatterns.Find(quiltPatterns.Load(), name);
				// Find on a freshly loaded table locates the row by name. Its id must match the
				// chart's currentID, so the chart now points at the stored row instead of 0.
				int id = Convert.ToInt32(saved[quiltPatterns.FIELD_QUILTPATTERNID]);
				Assert.Equal(id, chart.currentID);
				// Exactly one category link for module 6 and this id shows that the single tick
				// became a single stored link.
				Assert.Single(new ModuleItemCategoryItems().LoadByModuleItem(6, id).Rows.Cast<DataRow>());
				TreeNode mine = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "My Quilt Patterns");
				// The saved pattern appears as a child of My Quilt Patterns; Single also checks
				// that it appears there once.
				TreeNode node = mine.Nodes.Cast<TreeNode>().Single(n => n.Text == name);

				click(module.fileMenuUtility.menuItemFileClose);
				// After the close, the File menu lists the pattern among its items with the id as
				// the item's text. Clicking that item must reopen the same id.
				MenuItem recent = module.fileMenuUtility.parentMenuItem.MenuItems.Cast<MenuItem>().Single(m => m.Text == id.ToString());
				click(recent);
				Assert.Equal(id, module.openChartsManager.currentChart.currentID);
				Assert.Equal(name, module.openChartsManager.currentChart.currentForm.textBoxName.Text);

				tree.SelectedNode = node;
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				click(module.toolsMenuUtility.menuItemToolsDeleteQuiltPattern);
				// Delete keeps the row and sets its deleted flag. The flag is read back by id
				// through a fresh QuiltPatterns, not through the open chart.
				Assert.True(Convert.ToBoolean(new QuiltPatterns().Find(id)[quiltPatterns.FIELD_QUILTPATTERNISDELETED]));
				// nodes flattens the whole tree, so the name is checked absent at every depth, not
				// only under My Quilt Patterns.
				Assert.DoesNotContain(nodes(tree.Nodes), n => n.Text == name);
			});
		}

		/// <summary>
		/// Works an inventory entry through the grid's editing. It covers a new list, an Add,
		/// Delete Row with Undo and Redo, Copy and Paste, a paste deleted before the save, and a
		/// delete kept through Undo, Redo and Save.
		/// </summary>
		[Fact]
		public void InventoryEntryIsAddedDeletedUndonePastedAndSavedInItsChart()
		{
			run((suite, module, driver) =>
			{
				click(module.viewMenuUtility.menuItemViewMyInventoryQuiltPattern);
				IChartView chart = module.openChartsManager.currentChart;
				// The View item opens the inventory chart; its info panel carries the New List
				// button cast to below.
				Assert.IsType<MyInventoryQuiltPatternChartView>(chart);

				string listName = "Shelf " + unique;
				// The name dialog gets the per-test list name, so the list can be found by name in
				// the shared database afterwards.
				driver.On<CategoryItemAddEditItemView>(d => { d.textBoxName.Text = listName; DialogDriver.Press(d, "OK"); });
				((easySuite.easyModules.easyQuiltPatterns.Views.InfoPanelView.MyInventoryQuiltPatternInfoPanelView)chart.currentInfoPanelView).buttonNewList.PerformClick();
				DataRow list = new MyInventoryLists().Find(new MyInventoryLists().Load(), listName);
				// The list's id limits liveEntries to this list, whatever entries other tests
				// stored.
				int listID = Convert.ToInt32(list["MYINVENTORYLISTID"]);

				// The add dialog's three combo boxes are set by item text and the amount is set to
				// 2 before OK. The handler is registered first because the dialog opens inside the
				// button click.
				driver.On<MyInventoryQuiltPatternAddEditItemView>(d =>
				{
					d.comboBoxQuiltPatternManufacturer.SelectedItem = "Patchwork Press";
					d.comboBoxQuiltPattern.SelectedItem = "Log Cabin";
					d.comboBoxQuiltSize.SelectedItem = "Queen";
					d.numericUpDownAmount.Value = 2;
					DialogDriver.Press(d, "OK");
				});
				chart.currentInfoPanelView.buttonAdd.PerformClick();
				Assert.Equal(0, driver.Pending);
				// One live entry in the database right after OK shows that the Add stores the
				// entry without a separate File > Save.
				Assert.Single(liveEntries(listID));
				Assert.Equal(1, chart.currentGrid.CurrentDataView.Count);

				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				// Delete Row asks first. After the Yes the row leaves the grid's view, bringing
				// the count from 1 to 0.
				click(module.toolsMenuUtility.menuItemToolsDeleteRow);
				Assert.Equal(0, chart.currentGrid.CurrentDataView.Count);
				// Undo brings the row back and Redo removes it again. The final Undo leaves it in
				// place so that it can be copied.
				click(module.editMenuUtility.menuItemEditUndo);
				Assert.Equal(1, chart.currentGrid.CurrentDataView.Count);
				click(module.editMenuUtility.menuItemEditRedo);
				Assert.Equal(0, chart.currentGrid.CurrentDataView.Count);
				click(module.editMenuUtility.menuItemEditUndo);

				// The user selects the row (its header) before copying it.
				((DataGrid)chart.currentGrid).Select(0);
				click(module.editMenuUtility.menuItemEditCopy);
				click(module.editMenuUtility.menuItemEditPaste);
				// Paste adds the copied row as a new row, so the view now holds the original and
				// its copy.
				Assert.Equal(2, chart.currentGrid.CurrentDataView.Count);
				// A row pasted and deleted again before the save is not stored. A click on the first row's header makes it current.
				((DataGrid)chart.currentGrid).CurrentRowIndex = 0;
				((DataGrid)chart.currentGrid).UnSelect(1);
				((DataGrid)chart.currentGrid).Select(0);
				click(module.editMenuUtility.menuItemEditCopy);
				click(module.editMenuUtility.menuItemEditPaste);
				// The second paste adds a third row. Its Added state means it exists only in the
				// grid's table and has not been stored.
				Assert.Equal(3, chart.currentGrid.CurrentDataView.Count);
				Assert.Equal(DataRowState.Added, chart.currentGrid.CurrentDataRow.RowState);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				click(module.toolsMenuUtility.menuItemToolsDeleteRow);
				// Deleting the never-stored row takes it out of the view, and the count drops back
				// to 2. The save that follows must leave nothing of it in the database.
				Assert.Equal(2, chart.currentGrid.CurrentDataView.Count);
				Assert.True(module.fileMenuUtility.menuItemFileSave.Enabled);
				click(module.fileMenuUtility.menuItemFileSave);
				// Two live entries remain: the original and the first paste. The third row, pasted
				// and deleted before the save, was never written.
				Assert.Equal(2, liveEntries(listID).Length);
				// Every stored entry, the pasted copy included, carries the same size id, so Paste
				// copied the size picked in the add dialog.
				Assert.All(liveEntries(listID), e => Assert.Equal(605, Convert.ToInt32(e["MYINVENTORYQUILTPATTERNQUILTSIZEID"])));

				// The first entry is still selected (its header) when the user clicks the second and deletes it: undo brings
				// the second back, redo takes it again, and the save keeps it deleted.
				((DataGrid)chart.currentGrid).Select(0);
				((DataGrid)chart.currentGrid).CurrentRowIndex = 1;
				// The second row's id is kept before the delete, so it can be looked for after
				// Undo, Redo and the save.
				object second = chart.currentGrid.CurrentDataRow["MYINVENTORYQUILTPATTERNID"];
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				click(module.toolsMenuUtility.menuItemToolsDeleteRow);
				click(module.editMenuUtility.menuItemEditUndo);
				// Undo must bring back the second row, matched by id, and not the first row that
				// was left highlighted.
				Assert.Contains(chart.currentGrid.CurrentDataView.Cast<DataRowView>(), r => r["MYINVENTORYQUILTPATTERNID"].Equals(second));
				click(module.editMenuUtility.menuItemEditRedo);
				// Redo leaves one row, and the check by id shows that the row removed is again the
				// second.
				Assert.Equal(1, chart.currentGrid.CurrentDataView.Count);
				Assert.DoesNotContain(chart.currentGrid.CurrentDataView.Cast<DataRowView>(), r => r["MYINVENTORYQUILTPATTERNID"].Equals(second));
				click(module.fileMenuUtility.menuItemFileSave);
				// The save makes the delete stick: no live entry of the list has the removed id.
				Assert.DoesNotContain(liveEntries(listID), e => e["MYINVENTORYQUILTPATTERNID"].ToString() == second.ToString());

				click(module.viewMenuUtility.menuItemViewMyWishListQuiltPattern);
				// The wish-list View item opens a chart of its own type beside the inventory
				// chart.
				Assert.IsType<MyWishListQuiltPatternChartView>(module.openChartsManager.currentChart);
			});
		}

		/// <summary>
		/// Imports one inventory row from a CSV file and checks the pattern, list, entry and tree
		/// filing it produced. It then exports, and after the suite closes it reads the same fields
		/// back from the written file.
		/// </summary>
		[Fact]
		public void ImportedInventoryListIsExportedWhereTheImportReadsIt()
		{
			// Each test writes into its own folder under the fixture's root, named with the unique
			// suffix.
			string folder = Path.Combine(fixture.Root, "quilt-" + unique);
			Directory.CreateDirectory(folder);
			// A row of 40 empty fields. Only the fields the test sets carry values, and
			// string.Join puts them between commas in order.
			string[] row = new string[40];
			for (int i = 0; i < row.Length; i++)
			{
				row[i] = "";
			}
			// Going by what the test reads back: field 0 is the amount, 3 the pattern name, 8 the
			// manufacturer, 19 the size, 24 the inventory list name and 30 the category the
			// pattern is filed under.
			row[0] = "3"; row[3] = "Ohio Star " + unique; row[5] = "Star block"; row[8] = "Patchwork Press"; row[11] = "Good";
			row[19] = "Twin"; row[24] = "Cupboard " + unique; row[26] = "1"; row[30] = "Traditional Blocks"; row[34] = "TRUE";
			string import = Path.Combine(folder, "inventory.csv");
			// The file holds the heading line, then the single row, each followed by a line break.
			File.WriteAllText(import, header() + Environment.NewLine + string.Join(",", row) + Environment.NewLine);
			// Only the path is named here; the Export dialog writes the file during the job.
			string export = Path.Combine(folder, "export.csv");

			run((suite, module, driver) =>
			{
				// The import wizard has one text box, which is set to the file's path before
				// Import. The OK handler registered next answers the message that closes the
				// import.
				driver.On<ImportWizardForm>(w => { StartTests.Find<TextBox>(w).Single().Text = import; DialogDriver.Press(w, "Import"); });
				driver.On<Form>(f => DialogDriver.Press(f, "OK"), DialogDriver.IsMessage);
				click(module.fileMenuUtility.menuItemFileImport);
				// No pending handler means the wizard opened and the import ended with its
				// message.
				Assert.Equal(0, driver.Pending);

				QuiltPatterns quiltPatterns = new QuiltPatterns();
				// The pattern is found by the name the row gave. Its id is compared below with the
				// pattern id the stored entry points at.
				int patternID = Convert.ToInt32(quiltPatterns.Find(quiltPatterns.Load(), "Ohio Star " + unique)[quiltPatterns.FIELD_QUILTPATTERNID]);
				int listID = Convert.ToInt32(new MyInventoryLists().Find(new MyInventoryLists().Load(), "Cupboard " + unique)["MYINVENTORYLISTID"]);
				DataRow entry = liveEntries(listID).Single();
				Assert.Equal(patternID, Convert.ToInt32(entry["MYINVENTORYQUILTPATTERNQUILTPATTERNID"]));
				// The entry's amount is the row's field 0, the text 3, read back as a decimal.
				Assert.Equal(3m, Convert.ToDecimal(entry["MYINVENTORYQUILTPATTERNAMOUNT"]));
				TreeNode blocks = module.availableQuiltPatternsPanelView.currentTreeViewView.Nodes.Cast<TreeNode>().Single(n => n.Text == "Traditional Blocks");
				// Field 30 filed the pattern under Traditional Blocks in the tree.
				Assert.Contains(blocks.Nodes.Cast<TreeNode>(), n => n.Text == "Ohio Star " + unique);
				// It is filed under its manufacturer's folder too, not loose at the top of the tree.
				TreeNodeCollection top = module.availableQuiltPatternsPanelView.currentTreeViewView.Nodes;
				Assert.DoesNotContain(top.Cast<TreeNode>(), n => n.Text == "Ohio Star " + unique);
				Assert.Contains(top.Cast<TreeNode>().Single(n => n.Text == "Patchwork Press").Nodes.Cast<TreeNode>(), n => n.Text == "Ohio Star " + unique);

				driver.On<ExportWizardForm>(w => { StartTests.Find<TextBox>(w).Single().Text = export; DialogDriver.Press(w, "Export"); });
				driver.On<Form>(f => DialogDriver.Press(f, "OK"), DialogDriver.IsMessage);
				click(module.fileMenuUtility.menuItemFileExport);
				// Once both handlers are used the export is done. The file is read after run, when
				// the suite has closed.
				Assert.Equal(0, driver.Pending);
			});

			string[] lines = File.ReadAllLines(export);
			// The export's first line equals the heading line the import read, so an exported file
			// carries the same headings an import expects.
			Assert.Equal(header(), lines[0]);
			// The exported line is picked by the pattern's unique name and split on commas. This
			// is sound here because none of the checked values contains a comma.
			string[] exported = lines.Single(l => l.Contains("Ohio Star " + unique)).Split(',');
			Assert.Equal("3", exported[0]);
			Assert.Equal("Patchwork Press", exported[8]);
			Assert.Equal("Twin", exported[19]);
			// Amount, manufacturer, size and list name come back at the same field positions the
			// import row used.
			Assert.Equal("Cupboard " + unique, exported[24]);
		}

		/// <summary>
		/// A save that rebuilds the tree drops the tree's pick, so Tools &gt; Delete QuiltPattern
		/// afterwards has no pattern to ask about.
		/// </summary>
		[Fact]
		public void ToolsDeleteAfterASaveThatReloadsTheTreeAsksAboutNoPatternNotShownPicked()
		{
			run((suite, module, driver) =>
			{
				click(module.fileMenuUtility.menuItemFileNew);
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentForm.textBoxName.Text = "Star " + unique;
				CheckedListBox categories = chart.currentForm.checkedListBoxQuiltPatternCategoryItems;
				categories.SetItemChecked(categories.Items.IndexOf("My Quilt Patterns"), true);
				click(module.fileMenuUtility.menuItemFileSave);
				TreeView tree = module.availableQuiltPatternsPanelView.currentTreeViewView;
				// The saved pattern is picked anywhere in the tree before the category table's
				// save rebuilds the tree.
				tree.SelectedNode = nodes(tree.Nodes).Single(n => n.Text == "Star " + unique);
				click(module.toolsMenuUtility.menuItemToolsSystemTablesCategoryItems);
				// The panel's Add puts a new row in the category table, so File > Save has a
				// change to store.
				module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd.PerformClick();
				click(module.fileMenuUtility.menuItemFileSave);

				// The Save builds the tree anew, with no node picked: Tools > Delete QuiltPattern asks about none.
				string asked = null;
				driver.On<Form>(f => { asked = JobsTests.MessageText(f); DialogDriver.Press(f, "No"); }, DialogDriver.IsMessage);
				click(module.toolsMenuUtility.menuItemToolsDeleteQuiltPattern);
				// asked stays null because no message appeared, so the handler was never used.
				Assert.Null(asked);
			});
		}

		/// <summary>
		/// Covers Tools' category commands on the tree, the five system tables, and the by-category
		/// chart with Move Rows.
		/// </summary>
		[Fact]
		public void CategoriesAreAddedRenamedAndDeletedAndTheTablesOpen()
		{
			run((suite, module, driver) =>
			{
				TreeView tree = module.availableQuiltPatternsPanelView.currentTreeViewView;
				string name = "Modern " + unique;
				driver.On<CategoryItemAddEditItemView>(d => { d.textBoxName.Text = name; DialogDriver.Press(d, "OK"); });
				click(module.toolsMenuUtility.menuItemToolsAddCategory);
				// The added category is found anywhere in the tree by name and picked, so Edit
				// Category acts on it.
				tree.SelectedNode = nodes(tree.Nodes).Single(n => n.Text == name);

				driver.On<CategoryItemAddEditItemView>(d => { d.textBoxName.Text = name + " Quilts"; DialogDriver.Press(d, "OK"); });
				click(module.toolsMenuUtility.menuItemToolsEditCategory);
				tree.SelectedNode = nodes(tree.Nodes).Single(n => n.Text == name + " Quilts");
				CategoryItems categoryItems = new CategoryItems();
				// The renamed item is read through CategoryItems for module 6. The filter string
				// is built from the name, which holds only letters, spaces and hex digits, so it
				// needs no escaping.
				DataRow item = categoryItems.LoadByModule(6).Select("CATEGORYITEMNAME = '" + name + " Quilts'").Single();

				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				// Yes confirms the category delete. The tree then loses every node starting with
				// the name, while the stored row keeps its id with the deleted flag set.
				click(module.toolsMenuUtility.menuItemToolsDeleteCategory);
				Assert.DoesNotContain(nodes(tree.Nodes), n => n.Text.StartsWith(name));
				Assert.True(Convert.ToBoolean(new CategoryItems().LoadByModule(6).Select("CATEGORYITEMID = " + item["CATEGORYITEMID"]).Single()["CATEGORYITEMISDELETED"]));

				// The menu items and chart types are parallel arrays: the item at index i must
				// open a chart of the type at index i.
				MenuItem[] tables = { module.toolsMenuUtility.menuItemToolsSystemTablesQuiltPatterns, module.toolsMenuUtility.menuItemToolsSystemTablesManufacturers,
					module.toolsMenuUtility.menuItemToolsSystemTablesCategoryItems, module.toolsMenuUtility.menuItemToolsSystemTablesRatings,
					module.toolsMenuUtility.menuItemToolsSystemTablesKeywords };
				Type[] views = { typeof(QuiltPatternsChartView), typeof(ManufacturerChartView), typeof(CategoryItemChartView), typeof(RatingChartView), typeof(KeywordChartView) };
				for (int i = 0; i < tables.Length; i++)
				{
					Assert.True(tables[i].Enabled, tables[i].Text);
					click(tables[i]);
					Assert.IsType(views[i], module.openChartsManager.currentChart);
					// Each table must open with at least one row, so every shipped table has
					// content for module 6.
					Assert.True(module.openChartsManager.currentChart.currentGrid.CurrentDataView.Count > 0, tables[i].Text);
				}

				click(module.viewMenuUtility.menuItemViewQuiltPatternsByCategory);
				IChartView byCategory = module.openChartsManager.currentChart;
				Assert.IsType<CategoryItemQuiltPatternsChartView>(byCategory);
				// Picking the category in the info panel's combo box refills the chart with that
				// category's patterns.
				byCategory.currentInfoPanelView.comboBox.SelectedItem = "Traditional Blocks";
				// The chart shows the category's patterns.
				Assert.Contains(byCategory.currentGrid.CurrentDataView.Cast<DataRowView>(), r => r["QUILTPATTERNNAME"].ToString() == "Log Cabin");
				// The second pattern picked in the chart goes first with Tools > Move Rows.
				DataView rows = byCategory.currentGrid.CurrentDataView;
				// The second row's id is taken before the move. rows is the same DataView object
				// the grid uses, so after the move it shows the new order.
				object second = rows[1]["QUILTPATTERNID"];
				byCategory.currentGrid.SetCurrentRow(1);
				click(module.toolsMenuUtility.menuItemToolsMoveRow);
				// The Move Rows dialog is still open when the click returns, so it is found among
				// the open forms rather than answered by a driver handler.
				Form move = Application.OpenForms.OfType<MoveRowForm>().Single();
				DialogDriver.Press(move, "Move");
				// Pressing Move does not close the dialog, so the test closes it before checking
				// the order.
				move.Close();
				Assert.Equal(second, rows[0]["QUILTPATTERNID"]);
				// A No handler registered with no click after it, waiting for a message that comes
				// after the job's last step.
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
			});
		}

		/// <summary>
		/// Checks that the wish list's add dialog offers live patterns only and leaves out a
		/// deleted one.
		/// </summary>
		[Fact]
		public void WishListOffersTheLivePatternsOnly()
		{
			// A pattern of the user's own, added and deleted again.
			QuiltPatterns quiltPatterns = new QuiltPatterns();
			DataTable patterns = quiltPatterns.Load();
			string deleted = "Dresden Plate " + unique;
			// Add then Save stores a user pattern. The && stops at the first false, so the
			// assertion fails if either step fails.
			Assert.True(quiltPatterns.Add(patterns, 601, deleted, "", "", 603, "", "") && quiltPatterns.Save(patterns));
			// Remove on the id found by name, followed by a second Save, stores the pattern
			// deleted before the suite starts.
			Assert.True(quiltPatterns.Remove(patterns, Convert.ToInt32(quiltPatterns.Find(patterns, deleted)[quiltPatterns.FIELD_QUILTPATTERNID])) && quiltPatterns.Save(patterns));

			run((suite, module, driver) =>
			{
				click(module.viewMenuUtility.menuItemViewMyWishListQuiltPattern);
				object[] offered = null;
				// The dialog's pattern items are copied into an array before Cancel, so nothing is
				// stored and the list can be checked after the click returns.
				driver.On<MyWishListQuiltPatternAddEditItemView>(d => { offered = d.comboBoxQuiltPattern.Items.Cast<object>().ToArray(); DialogDriver.Press(d, "Cancel"); });
				module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd.PerformClick();
				Assert.Equal(0, driver.Pending);
				// The deleted pattern is absent, while both samples are offered.
				Assert.DoesNotContain(deleted, offered);
				Assert.Contains("Log Cabin", offered);
				Assert.Contains("Nine Patch", offered);
			});
		}

		/// <summary>
		/// A user pattern and a wish-list entry share an id. The Add of that pattern in both lists
		/// must store one entry of it and show that entry once.
		/// </summary>
		[Fact]
		public void PatternNumberedLikeAWishListEntryIsAddedToTheWishListAndTheInventory()
		{
			// A pattern of the user's own and a wish-list entry with the same id (the user's rows are numbered alike).
			QuiltPatterns quiltPatterns = new QuiltPatterns();
			DataTable patterns = quiltPatterns.Load();
			string name = "Rose Wreath " + unique;
			Assert.True(quiltPatterns.Add(patterns, 601, name, "", "", 603, "", "") && quiltPatterns.Save(patterns));
			int id = Convert.ToInt32(quiltPatterns.Find(patterns, name)[quiltPatterns.FIELD_QUILTPATTERNID]);
			MyWishListQuiltPatterns entries = new MyWishListQuiltPatterns();
			DataTable wished = entries.Load();
			// The entry is added only if no wish-list entry already has this id. Its id is then
			// set to the pattern's id, so the two tables share the number.
			if (entries.Find(wished, id) == null && entries.Add(wished, 1, 1, 605, 603, 0, unique))
			{
				// The row just added is the table's last; the id field is overwritten there before
				// Save stores it.
				wished.Rows[wished.Rows.Count - 1][entries.FIELD_MYWISHLISTQUILTPATTERNID] = id;
				Assert.True(entries.Save(wished));
			}

			run((suite, module, driver) =>
			{
				// The same steps run once for the wish list and once for the inventory.
				foreach (MenuItem view in new[] { module.viewMenuUtility.menuItemViewMyWishListQuiltPattern, module.viewMenuUtility.menuItemViewMyInventoryQuiltPattern })
				{
					click(view);
					IChartView chart = module.openChartsManager.currentChart;
					// The handler is typed by interface, so it fills whichever add dialog the
					// current chart opens.
					driver.On<IAddEditItemView>(d => { d.comboBoxQuiltPattern.SelectedItem = name; d.numericUpDownAmount.Value = 4; DialogDriver.Press(d, "OK"); });
					chart.currentInfoPanelView.buttonAdd.PerformClick();
					Assert.Equal(0, driver.Pending);
					// The entry is stored and its row shown (an entry's second column is its pattern's id).
					Assert.Single(chart.currentGrid.CurrentDataView.Cast<DataRowView>(), r => Convert.ToInt32(r[1]) == id);
				}
			});
		}

		/// <summary>
		/// Shows that the Tools menu follows the chart activated in front, and that Move Rows can
		/// send a row to the end and back.
		/// </summary>
		[Fact]
		public void ToolsMenuFollowsTheChartBroughtInFront()
		{
			MyWishListQuiltPatterns entries = new MyWishListQuiltPatterns();
			// Two wish-list entries are stored, each with its own Save, so the list has rows to
			// move.
			Assert.True(entries.Add(1, 1, 605, 603, 0, unique) && entries.Save() && entries.Add(2, 1, 605, 603, 0, unique) && entries.Save());

			run((suite, module, driver) =>
			{
				click(module.viewMenuUtility.menuItemViewMyWishListQuiltPattern);
				IChartView wishList = module.openChartsManager.currentChart;
				click(module.toolsMenuUtility.menuItemToolsSystemTablesQuiltPatterns);

				// The user brings the wish list in front of the QuiltPatterns table again.
				wishList.Activate();
				Application.DoEvents();
				// Activate and DoEvents let the window's activation events run; the module's
				// current chart must then be the wish list again.
				Assert.Same(wishList, module.openChartsManager.currentChart);
				MenuItem[] items = { module.toolsMenuUtility.menuItemToolsMoveRow, module.toolsMenuUtility.menuItemToolsCustomizeColumns,
					module.toolsMenuUtility.menuItemToolsHideColumn, module.toolsMenuUtility.menuItemToolsSort };
				// These items depend on the current chart and must be enabled for the wish list,
				// whatever the table opened before it set them to.
				Assert.All(items, item => Assert.True(item.Enabled, item.Text));

				// Tools > Move Rows puts the first entry last, and then the last entry first again.
				DataView rows = wishList.currentGrid.CurrentDataView;
				// ids reads the view afresh on each call and returns the row order as a
				// comma-joined string of ids.
				Func<string> ids = () => string.Join(",", rows.Cast<DataRowView>().Select(r => r["MYWISHLISTQUILTPATTERNID"]));
				string[] before = ids().Split(',');
				wishList.currentGrid.SetCurrentRow(0);
				click(module.toolsMenuUtility.menuItemToolsMoveRow);
				Form move = Application.OpenForms.OfType<MoveRowForm>().Single();
				// The dialog's single number box is the target position. Setting it to the row
				// count sends the current row to the end; with rows 4,7,9 the order becomes 7,9,4.
				StartTests.Find<NumericUpDown>(move).Single().Value = before.Length;
				DialogDriver.Press(move, "Move");
				Assert.Equal(string.Join(",", before.Skip(1).Concat(new[] { before[0] })), ids());
				// Position 1 then brings the moved row back to the top. This works only if the
				// moved row stayed current after the first move.
				StartTests.Find<NumericUpDown>(move).Single().Value = 1;
				DialogDriver.Press(move, "Move");
				move.Close();
				// The order is back to where it started.
				Assert.Equal(string.Join(",", before), ids());
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
			});
		}

		/// <summary>
		/// Edits a sample pattern in the QuiltPatterns table while the pattern's own record is
		/// open. It then checks what is stored and that the record is left unchanged.
		/// </summary>
		[Fact]
		public void PatternEditedInTheTableIsSavedBesideItsOpenRecord()
		{
			run((suite, module, driver) =>
			{
				// OpenChart opens the record of id 1, which is the Log Cabin row the table's Edit
				// changes below.
				module.OpenChart((int)IChartView.ChartTypes.QuiltPattern, 1);
				IChartView record = module.openChartsManager.currentChart;
				click(module.toolsMenuUtility.menuItemToolsSystemTablesQuiltPatterns);
				IChartView table = module.openChartsManager.currentChart;
				DataGrid grid = (DataGrid)table.currentGrid;
				// The grid's current row is set to Log Cabin's index in the view, so Edit acts on
				// it.
				grid.CurrentRowIndex = table.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["QUILTPATTERNNAME"].ToString() == "Log Cabin");

				// The dialog shows the pattern's rating; the user picks the manufacturer and changes the text.
				string description = "Strips round a square " + unique;
				string rating = null;
				driver.On<QuiltPatternAddEditItemView>(d =>
				{
					// The rating is read before any change, so it shows what the dialog loaded.
					rating = (string)d.comboBoxQuiltPatternRating.SelectedItem;
					d.comboBoxQuiltPatternManufacturer.SelectedItem = "Patchwork Press";
					d.textBoxDescription.Text = description;
					DialogDriver.Press(d, "OK");
				});
				table.currentInfoPanelView.buttonEdit.PerformClick();
				Assert.Equal(0, driver.Pending);
				// Good shown means the dialog loaded the stored rating. After the save the rating
				// is checked as 603, its id.
				Assert.Equal("Good", rating);

				// The table's change reaches the database only through this Save.
				click(module.fileMenuUtility.menuItemFileSave);
				DataRow saved = new QuiltPatterns().Find(1);
				Assert.Equal(description, saved["QUILTPATTERNDESCRIPTION"].ToString());
				// The rating left untouched in the dialog keeps its id through the save.
				Assert.Equal(603, Convert.ToInt32(saved["QUILTPATTERNRATINGID"]));
				// The open record reloads its lists and stays unchanged.
				Assert.False(record.currentForm.IsDirty);
				Assert.True(record.currentForm.checkedListBoxQuiltPatternCategoryItems.CheckedItems.Contains("Traditional Blocks"));
			});

			// The pattern's chart is stored to be opened again at the next start.
			using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + fixture.UserDatabase))
			{
				// After run the suite has closed. The live open-chart row for the record must
				// still be there, with FILEPATH holding the record's id as text.
				connection.Open();
				using (SQLiteCommand command = connection.CreateCommand())
				{
					command.CommandText = "SELECT FILEPATH FROM OPENEDCHART WHERE MODULEID = 6 AND CHARTTYPEID = 30 AND ISDELETED = 0";
					// ExecuteScalar returns the first column of the first row, which is compared
					// with the text 1.
					Assert.Equal("1", command.ExecuteScalar());
				}
			}
		}

		/// <summary>
		/// Shows a record's saves reaching an open QuiltPatterns table, and the table's own edit
		/// and save keeping them.
		/// </summary>
		[Fact]
		public void APatternFormsSaveShowsInTheOpenQuiltPatternsTableWhoseSaveKeepsIt()
		{
			run((suite, module, driver) =>
			{
				click(module.fileMenuUtility.menuItemFileNew);
				IChartView record = module.openChartsManager.currentChart;
				IAddEditFormView form = record.currentForm;
				form.textBoxName.Text = "Bear Paw " + unique;
				form.comboBoxQuiltPatternManufacturer.SelectedItem = "Patchwork Press";
				form.comboBoxQuiltPatternRating.SelectedItem = "Poor";
				form.checkedListBoxQuiltPatternCategoryItems.SetItemChecked(form.checkedListBoxQuiltPatternCategoryItems.Items.IndexOf("My Quilt Patterns"), true);
				// The record is first stored with the rating Poor and filed under My Quilt
				// Patterns.
				click(module.fileMenuUtility.menuItemFileSave);

				// With the QuiltPatterns table open, the pattern's form stores Excellent and another website.
				click(module.toolsMenuUtility.menuItemToolsSystemTablesQuiltPatterns);
				IChartView table = module.openChartsManager.currentChart;
				// Bringing the record back in front makes File > Save act on it, not on the table
				// opened after it.
				record.Activate();
				Application.DoEvents();
				string url = "http://127.0.0.1:8790/quiltpatterns/" + unique;
				form.comboBoxQuiltPatternRating.SelectedItem = "Excellent";
				form.textBoxUrl.Text = url;
				// The record's second Save stores Excellent and the website while the table is
				// open.
				click(module.fileMenuUtility.menuItemFileSave);

				// The table's Edit of the pattern shows Excellent, and a description changed there and saved keeps both.
				table.Activate();
				Application.DoEvents();
				((DataGrid)table.currentGrid).CurrentRowIndex = table.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["QUILTPATTERNNAME"].ToString() == "Bear Paw " + unique);
				string rating = null;
				driver.On<QuiltPatternAddEditItemView>(d => { rating = (string)d.comboBoxQuiltPatternRating.SelectedItem; d.textBoxDescription.Text = "Paws " + unique; DialogDriver.Press(d, "OK"); });
				table.currentInfoPanelView.buttonEdit.PerformClick();
				Assert.Equal(0, driver.Pending);
				// The table's Edit shows Excellent, so the table picked up the record's saved
				// change.
				Assert.Equal("Excellent", rating);
				click(module.fileMenuUtility.menuItemFileSave);
				DataRow saved = new QuiltPatterns().Find(form.currentID);
				Assert.Equal("Paws " + unique, saved["QUILTPATTERNDESCRIPTION"].ToString());
				Assert.Equal(url, saved["QUILTPATTERNURL"].ToString());
				// After the table's save, all three values hold: the table's description, the
				// record's website, and the rating id Excellent was stored as.
				Assert.Equal(605, Convert.ToInt32(saved["QUILTPATTERNRATINGID"]));

				// Tools > Delete QuiltPattern of it in the tree takes it out of the table.
				TreeView tree = module.availableQuiltPatternsPanelView.currentTreeViewView;
				tree.SelectedNode = nodes(tree.Nodes).Single(n => n.Text == "Bear Paw " + unique);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				click(module.toolsMenuUtility.menuItemToolsDeleteQuiltPattern);
				// The pattern deleted from the tree also leaves the open table's view.
				Assert.DoesNotContain(table.currentGrid.CurrentDataView.Cast<DataRowView>(), r => r["QUILTPATTERNNAME"].ToString() == "Bear Paw " + unique);
			});
		}

		/// <summary>
		/// A pattern whose rating is set to NULL by SQL still opens in the table's Edit with its
		/// description, and is saved with it.
		/// </summary>
		[Fact]
		public void APatternStoredWithNoRatingShowsItsDescriptionInTheTablesEditAndKeepsIt()
		{
			run((suite, module, driver) =>
			{
				string name = "Smock " + unique;
				int id = newPattern(module, name).currentForm.currentID;
				// The direct update gives the row a NULL rating, which the form does not produce,
				// and sets a description to look for.
				fixture.RunOnUserDatabase("UPDATE QUILTPATTERN SET QUILTPATTERNRATINGID = NULL, QUILTPATTERNDESCRIPTION = 'Yoked' WHERE QUILTPATTERNID = " + id);
				click(module.toolsMenuUtility.menuItemToolsSystemTablesQuiltPatterns);
				IChartView table = module.openChartsManager.currentChart;
				((DataGrid)table.currentGrid).CurrentRowIndex = table.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["QUILTPATTERNNAME"].ToString() == name);
				string shown = null;
				driver.On<QuiltPatternAddEditItemView>(d => { shown = d.textBoxDescription.Text; DialogDriver.Press(d, "OK"); });
				table.currentInfoPanelView.buttonEdit.PerformClick();
				click(module.fileMenuUtility.menuItemFileSave);
				Assert.Equal(0, driver.Pending);
				// Edit showed the stored description, and the save that followed kept it.
				Assert.Equal("Yoked", shown);
				Assert.Equal("Yoked", new QuiltPatterns().Find(id)["QUILTPATTERNDESCRIPTION"].ToString());
			});
		}

		/// <summary>
		/// An open record with an unsaved description is changed by a table save and by the
		/// by-category chart's delete. It shows both changes, stays dirty, and its own save keeps
		/// everything together.
		/// </summary>
		[Fact]
		public void AnOpenPatternFormShowsWhatTheTableAndTheCategoryChartStoredAndItsSaveKeepsIt()
		{
			run((suite, module, driver) =>
			{
				click(module.fileMenuUtility.menuItemFileNew);
				IChartView record = module.openChartsManager.currentChart;
				IAddEditFormView form = record.currentForm;
				string name = "Ohio Star " + unique;
				form.textBoxName.Text = name;
				form.checkedListBoxQuiltPatternCategoryItems.SetItemChecked(form.checkedListBoxQuiltPatternCategoryItems.Items.IndexOf("Traditional Blocks"), true);
				click(module.fileMenuUtility.menuItemFileSave);
				// The description is typed after the save, so the record carries an unsaved change
				// through the next steps.
				form.textBoxDescription.Text = "Stars " + unique;

				// The QuiltPatterns table stores another website: the form shows it, keeps its own unsaved description and stays changed.
				click(module.toolsMenuUtility.menuItemToolsSystemTablesQuiltPatterns);
				IChartView table = module.openChartsManager.currentChart;
				((DataGrid)table.currentGrid).CurrentRowIndex = table.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["QUILTPATTERNNAME"].ToString() == name);
				string url = "http://127.0.0.1:8790/q12/" + unique;
				driver.On<QuiltPatternAddEditItemView>(d => { d.textBoxUrl.Text = url; DialogDriver.Press(d, "OK"); });
				table.currentInfoPanelView.buttonEdit.PerformClick();
				click(module.fileMenuUtility.menuItemFileSave);
				// The record shows the table's website, keeps its own unsaved description, and is
				// still dirty.
				Assert.Equal(url, form.textBoxUrl.Text);
				Assert.Equal("Stars " + unique, form.textBoxDescription.Text);
				Assert.True(form.IsDirty);

				// View QuiltPatterns By Category takes it out of Traditional Blocks: the form shows it unticked.
				click(module.viewMenuUtility.menuItemViewQuiltPatternsByCategory);
				IChartView byCategory = module.openChartsManager.currentChart;
				byCategory.currentInfoPanelView.comboBox.SelectedItem = "Traditional Blocks";
				byCategory.currentGrid.SetCurrentRow(byCategory.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["QUILTPATTERNNAME"].ToString() == name));
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				// The by-category chart's Delete removes the pattern from Traditional Blocks only.
				// The record then shows no category ticked.
				byCategory.currentInfoPanelView.buttonDelete.PerformClick();
				Assert.Empty(form.checkedListBoxQuiltPatternCategoryItems.CheckedItems);

				// The form's Save stores its description beside the table's website and leaves the link deleted.
				record.Activate();
				Application.DoEvents();
				// The record, made current again, stores its description with File > Save while
				// keeping the website from the table.
				click(module.fileMenuUtility.menuItemFileSave);
				DataRow saved = new QuiltPatterns().Find(form.currentID);
				Assert.Equal(url, saved["QUILTPATTERNURL"].ToString());
				Assert.Equal("Stars " + unique, saved["QUILTPATTERNDESCRIPTION"].ToString());
				// No live category link is left, so the record's save did not bring back the link
				// the chart deleted.
				Assert.Empty(new ModuleItemCategoryItems().LoadByModuleItem(6, form.currentID).Select("MODULEITEMCATEGORYITEMISDELETED = false"));
			});
		}

		/// <summary>
		/// Three records with unsaved changes are deleted through Tools &gt; Delete QuiltPattern.
		/// Each closes without a save prompt, and the by-category chart stays open.
		/// </summary>
		[Fact]
		public void PatternsDeletedByToolsCloseTheirChangedFormsUnsavedAndLeaveTheOpenCategoryChart()
		{
			run((suite, module, driver) =>
			{
				string[] names = { "Anvil " + unique, "Basket " + unique, "Cabin " + unique };
				// Each pattern is stored by its own record under Traditional Blocks, and the
				// records stay open.
				IChartView[] forms = names.Select(name =>
				{
					click(module.fileMenuUtility.menuItemFileNew);
					IChartView chart = module.openChartsManager.currentChart;
					chart.currentForm.textBoxName.Text = name;
					chart.currentForm.checkedListBoxQuiltPatternCategoryItems.SetItemChecked(chart.currentForm.checkedListBoxQuiltPatternCategoryItems.Items.IndexOf("Traditional Blocks"), true);
					click(module.fileMenuUtility.menuItemFileSave);
					return chart;
				}).ToArray();
				int[] ids = forms.Select(form => form.currentForm.currentID).ToArray();
				click(module.viewMenuUtility.menuItemViewQuiltPatternsByCategory);
				IChartView byCategory = module.openChartsManager.currentChart;
				byCategory.currentInfoPanelView.comboBox.SelectedItem = "Traditional Blocks";
				TreeView tree = module.availableQuiltPatternsPanelView.currentTreeViewView;

				// The middle, last and first pattern, each changed in its form, deleted by Tools > Delete QuiltPattern: only the confirmation asks.
				foreach (int k in new[] { 1, 2, 0 })
				{
					// Each record is changed before its delete. A close that asked to save would
					// raise a second message with no handler left for it.
					forms[k].currentForm.textBoxDescription.Text = "Gone " + unique;
					tree.SelectedNode = nodes(tree.Nodes).Single(n => n.Text == names[k]);
					driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
					click(module.toolsMenuUtility.menuItemToolsDeleteQuiltPattern);
					// Only the Yes handler was registered and the record is disposed, so its close
					// asked nothing more.
					Assert.True(forms[k].IsDisposed);
					// The by-category chart drops the deleted pattern's row.
					Assert.DoesNotContain(byCategory.currentGrid.CurrentDataView.Cast<DataRowView>(), r => r["QUILTPATTERNNAME"].ToString() == names[k]);
				}
				click(module.fileMenuUtility.menuItemFileSaveAll);
				// Save All leaves every pattern stored deleted, and none of them took the unsaved
				// description.
				Assert.All(ids, id => Assert.True(Convert.ToBoolean(new QuiltPatterns().Find(id)["QUILTPATTERNISDELETED"])));
				Assert.All(ids, id => Assert.NotEqual("Gone " + unique, new QuiltPatterns().Find(id)["QUILTPATTERNDESCRIPTION"].ToString()));
			});
		}

		/// <summary>
		/// A pattern deleted and added again under the same name gets a new row, and a second save
		/// writes to that new row.
		/// </summary>
		[Fact]
		public void APatternAddedAgainUnderTheNameOfADeletedOneIsSavedAndSavedAgainIntoItsOwnRow()
		{
			run((suite, module, driver) =>
			{
				string name = "Hexagon " + unique;
				// added opens a new form, names it, files it under My Quilt Patterns and saves it.
				// It returns the chart with the form still open.
				Func<IChartView> added = () =>
				{
					click(module.fileMenuUtility.menuItemFileNew);
					IChartView chart = module.openChartsManager.currentChart;
					chart.currentForm.textBoxName.Text = name;
					chart.currentForm.checkedListBoxQuiltPatternCategoryItems.SetItemChecked(chart.currentForm.checkedListBoxQuiltPatternCategoryItems.Items.IndexOf("My Quilt Patterns"), true);
					click(module.fileMenuUtility.menuItemFileSave);
					return chart;
				};
				int deleted = added().currentForm.currentID;
				TreeView tree = module.availableQuiltPatternsPanelView.currentTreeViewView;
				tree.SelectedNode = nodes(tree.Nodes).Single(n => n.Text == name);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				click(module.toolsMenuUtility.menuItemToolsDeleteQuiltPattern);

				// Added again by the name, then changed and saved again: both Saves store the new pattern, asking nothing.
				IChartView again = added();
				again.currentForm.textBoxDescription.Text = "Six sides " + unique;
				// The second save of the new form must update its own row, not the deleted row
				// with the same name.
				click(module.fileMenuUtility.menuItemFileSave);
				int id = again.currentForm.currentID;
				Assert.NotEqual(0, id);
				// A nonzero id that differs from the deleted one shows the add did not reuse the
				// deleted row.
				Assert.NotEqual(deleted, id);
				Assert.Equal("Six sides " + unique, new QuiltPatterns().Find(id)["QUILTPATTERNDESCRIPTION"].ToString());
				// The deleted pattern keeps its deleted flag.
				Assert.True(Convert.ToBoolean(new QuiltPatterns().Find(deleted)["QUILTPATTERNISDELETED"]));
			});
		}

		/// <summary>
		/// A pattern shipped in the system database, deleted and added again by the user, is the
		/// one the inventory and wish-list Adds link to.
		/// </summary>
		[Fact]
		public void AShippedPatternAddedAgainUnderItsNameIsTheOneTheInventoryAndWishListAddsStore()
		{
			string name = "Tumbling Blocks " + unique;
			// The shipped row is written before run, so the suite reads it when it starts.
			int shipped = shippedPattern(611, name);

			run((suite, module, driver) =>
			{
				// id is the pattern added again under the same name as the shipped one.
				int id = deletedAndAddedAgain(module, driver, name);

				// My Inventory's and My Wish List's Add of the name, OK: the entry is of the pattern added again.
				foreach (MenuItem view in new[] { module.viewMenuUtility.menuItemViewMyInventoryQuiltPattern, module.viewMenuUtility.menuItemViewMyWishListQuiltPattern })
				{
					click(view);
					IChartView chart = module.openChartsManager.currentChart;
					driver.On<IAddEditItemView>(d => { d.comboBoxQuiltPattern.SelectedItem = name; d.numericUpDownAmount.Value = 2; DialogDriver.Press(d, "OK"); });
					chart.currentInfoPanelView.buttonAdd.PerformClick();
					Assert.Equal(0, driver.Pending);
					// An entry's second column is its pattern's id.
					Assert.Single(chart.currentGrid.CurrentDataView.Cast<DataRowView>(), r => Convert.ToInt32(r[1]) == id);
					// No row carries the shipped pattern's id, so the name led to the pattern
					// added again.
					Assert.DoesNotContain(chart.currentGrid.CurrentDataView.Cast<DataRowView>(), r => Convert.ToInt32(r[1]) == shipped);
				}
			});
		}

		/// <summary>
		/// The same situation through File &gt; Import. The imported entry links to the pattern
		/// added again, and that pattern is filed under the row's category.
		/// </summary>
		[Fact]
		public void AShippedPatternAddedAgainUnderItsNameIsTheOneAnImportedInventoryEntryIsOfAndIsFiledAsTheRowSays()
		{
			string name = "Ohio Rose " + unique;
			shippedPattern(612, name);
			// Enumerable.Repeat gives the 40 empty fields in one step.
			string[] row = Enumerable.Repeat("", 40).ToArray();
			row[0] = "2"; row[3] = name; row[8] = "Patchwork Press"; row[19] = "Twin"; row[24] = "Drawer " + unique; row[26] = "1"; row[30] = "Traditional Blocks"; row[34] = "TRUE";
			string import = Path.Combine(fixture.Root, "rose-" + unique + ".csv");
			File.WriteAllText(import, header() + Environment.NewLine + string.Join(",", row) + Environment.NewLine);

			run((suite, module, driver) =>
			{
				int id = deletedAndAddedAgain(module, driver, name);
				driver.On<ImportWizardForm>(w => { StartTests.Find<TextBox>(w).Single().Text = import; DialogDriver.Press(w, "Import"); });
				driver.On<Form>(f => DialogDriver.Press(f, "OK"), DialogDriver.IsMessage);
				click(module.fileMenuUtility.menuItemFileImport);
				Assert.Equal(0, driver.Pending);

				// The entry is of the pattern added again, and that pattern is filed under Traditional Blocks too.
				int listID = Convert.ToInt32(new MyInventoryLists().Find(new MyInventoryLists().Load(), "Drawer " + unique)["MYINVENTORYLISTID"]);
				Assert.Equal(id, Convert.ToInt32(liveEntries(listID).Single()["MYINVENTORYQUILTPATTERNQUILTPATTERNID"]));
				TreeNode blocks = module.availableQuiltPatternsPanelView.currentTreeViewView.Nodes.Cast<TreeNode>().Single(n => n.Text == "Traditional Blocks");
				// The tree node's Tag holds the pattern's DataRow, so its id shows which pattern
				// is filed under Traditional Blocks.
				Assert.Equal(id, Convert.ToInt32(((DataRow)blocks.Nodes.Cast<TreeNode>().Single(n => n.Text == name).Tag)["QUILTPATTERNID"]));
			});
		}

		/// <summary>
		/// On a maximized new record, a change must enable Save in the File menu actually shown,
		/// and that Save must store the pattern.
		/// </summary>
		[Fact]
		public void ChangeOnTheMaximizedNewPatternChartLightsTheSaveShownAndSaveStoresIt()
		{
			run((suite, module, driver) =>
			{
				click(module.fileMenuUtility.menuItemFileNew);
				IChartView chart = module.openChartsManager.currentChart;
				// A maximized chart shows (under Mono) a copy of the suite's menus made when it was maximized.
				chart.WindowState = FormWindowState.Maximized;
				// DoEvents lets the maximize take effect before the menus are looked for.
				Application.DoEvents();
				// shown reads the form's non-public ActiveMenu by reflection and finds a top-level
				// item by its text. This way the test uses the menu on screen rather than the
				// module's own item fields.
				Func<string, MenuItem> shown = text => ((Menu)typeof(Form).GetProperty("ActiveMenu", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(suite, null))
					.MenuItems.Cast<MenuItem>().Single(m => m.Text == text);

				string name = "Maxi Star " + unique;
				chart.currentForm.textBoxName.Text = name;
				// The File menu shown, opened as a click opens it, offers Save, and Save stores the pattern.
				typeof(MenuItem).GetMethod("PerformPopup", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(shown("&File"), null);
				MenuItem save = shown("&File").MenuItems.Cast<MenuItem>().Single(m => m.Text == "&Save");
				Assert.True(save.Enabled);
				save.PerformClick();
				QuiltPatterns quiltPatterns = new QuiltPatterns();
				// The pattern is found by name in freshly loaded data, so the Save wrote it.
				Assert.NotNull(quiltPatterns.Find(quiltPatterns.Load(), name));
			});
		}

		/// <summary>
		/// Save All with two changed new forms stores the later one with all its ticks, even though
		/// the first form's save reloads the other forms' lists.
		/// </summary>
		[Fact]
		public void SaveAllStoresANewPatternWithItsTicksAfterSavingAChartOpenedBeforeIt()
		{
			run((suite, module, driver) =>
			{
				// A changed pattern opened first is saved first; its save reloads the lists of the other open forms.
				click(module.fileMenuUtility.menuItemFileNew);
				module.openChartsManager.currentChart.currentForm.textBoxName.Text = "Plain " + unique;
				click(module.fileMenuUtility.menuItemFileNew);
				IAddEditFormView form = module.openChartsManager.currentChart.currentForm;
				string name = "Feathered Star " + unique;
				form.textBoxName.Text = name;
				foreach (CheckedListBox list in new[] { form.checkedListBoxQuiltPatternCategoryItems, form.checkedListBoxQuiltPatternKeywords })
				{
					// The first two items of each list are ticked by index, whatever their text.
					list.SetItemChecked(0, true);
					list.SetItemChecked(1, true);
				}
				click(module.fileMenuUtility.menuItemFileSaveAll);

				QuiltPatterns quiltPatterns = new QuiltPatterns();
				int id = Convert.ToInt32(quiltPatterns.Find(quiltPatterns.Load(), name)[quiltPatterns.FIELD_QUILTPATTERNID]);
				// Two category links and two keyword links for the pattern show that every tick
				// was stored.
				Assert.Equal(2, new ModuleItemCategoryItems().LoadByModuleItem(6, id).Rows.Count);
				Assert.Equal(2, new ModuleItemKeywords().LoadByModuleItem(6, id).Rows.Count);
				// The form still shows its two keyword ticks after the saves.
				Assert.Equal(2, form.checkedListBoxQuiltPatternKeywords.CheckedItems.Count);
			});
		}

		/// <summary>
		/// Saving another chart must not reset an open record's unsaved unticks and rating, and the
		/// record's own save must store them.
		/// </summary>
		[Fact]
		public void SavingAnotherChartLeavesAnOpenPatternsUnticksAndRatingAndItsSaveStoresThem()
		{
			run((suite, module, driver) =>
			{
				// X: a saved pattern in both categories, with both keywords, rated Good.
				click(module.fileMenuUtility.menuItemFileNew);
				IChartView x = module.openChartsManager.currentChart;
				IAddEditFormView form = x.currentForm;
				// Both lists are kept in variables so they can be checked after the other chart's
				// save.
				CheckedListBox categories = form.checkedListBoxQuiltPatternCategoryItems, keywords = form.checkedListBoxQuiltPatternKeywords;
				form.textBoxName.Text = "Bear Paw " + unique;
				foreach (string item in new[] { "My Quilt Patterns", "Traditional Blocks" }) categories.SetItemChecked(categories.Items.IndexOf(item), true);
				foreach (string item in new[] { "Beginner", "Scrappy" }) keywords.SetItemChecked(keywords.Items.IndexOf(item), true);
				form.comboBoxQuiltPatternRating.SelectedItem = "Good";
				click(module.fileMenuUtility.menuItemFileSave);

				// The user unticks a category and a keyword of X and rates it Fair, then saves another chart, Y.
				categories.SetItemChecked(categories.Items.IndexOf("Traditional Blocks"), false);
				// These changes stay unsaved while chart Y is created and saved.
				keywords.SetItemChecked(keywords.Items.IndexOf("Scrappy"), false);
				form.comboBoxQuiltPatternRating.SelectedItem = "Fair";
				click(module.fileMenuUtility.menuItemFileNew);
				module.openChartsManager.currentChart.currentForm.textBoxName.Text = "Plain " + unique;
				click(module.fileMenuUtility.menuItemFileSave);

				// X stands as it was, changed, and its own Save stores it so.
				Assert.Equal(new object[] { "My Quilt Patterns" }, categories.CheckedItems.Cast<object>());
				// Only the ticks left remain checked, in list order, and the rating box still
				// shows Fair.
				Assert.Equal(new object[] { "Beginner" }, keywords.CheckedItems.Cast<object>());
				Assert.Equal("Fair", form.comboBoxQuiltPatternRating.SelectedItem);
				// IsDirty true means the other chart's save did not treat the record's changes as
				// stored.
				Assert.True(form.IsDirty);
				x.Activate();
				Application.DoEvents();
				click(module.fileMenuUtility.menuItemFileSave);
				// Fair is stored as rating 602. One live category link and one live keyword link
				// remain, both of id 601.
				Assert.Equal(602, Convert.ToInt32(new QuiltPatterns().Find(form.currentID)["QUILTPATTERNRATINGID"]));
				Assert.Equal(new object[] { 601 }, new ModuleItemCategoryItems().LoadByModuleItem(6, form.currentID).Select("MODULEITEMCATEGORYITEMISDELETED = false").Select(r => (object)Convert.ToInt32(r["MODULEITEMCATEGORYITEMCATEGORYITEMID"])));
				Assert.Equal(new object[] { 601 }, new ModuleItemKeywords().LoadByModuleItem(6, form.currentID).Select("MODULEITEMKEYWORDISDELETED = false").Select(r => (object)Convert.ToInt32(r["MODULEITEMKEYWORDKEYWORDID"])));
			});
		}

		/// <summary>
		/// A keyword shipped on a sample pattern, unticked and saved, leaves no live link.
		/// </summary>
		[Fact]
		public void AShippedKeywordUntickedOnASamplePatternIsStoredUnticked()
		{
			run((suite, module, driver) =>
			{
				// Nine Patch ships with Beginner; the user unticks it and saves.
				module.OpenChart((int)IChartView.ChartTypes.QuiltPattern, 2);
				// The record of id 2 opens with its keyword list, where Beginner is found by text.
				CheckedListBox keywords = module.openChartsManager.currentChart.currentForm.checkedListBoxQuiltPatternKeywords;
				keywords.SetItemChecked(keywords.Items.IndexOf("Beginner"), false);
				click(module.fileMenuUtility.menuItemFileSave);
				// No live link of keyword 601 is left for item 2, so the untick was stored and not
				// just hidden.
				Assert.Empty(new ModuleItemKeywords().LoadByModuleItem(6, 2).Select("MODULEITEMKEYWORDKEYWORDID = 601 AND MODULEITEMKEYWORDISDELETED = false"));
			});
		}

		/// <summary>
		/// A shipped keyword deleted in the Keywords table and saved is stored deleted; Undo and
		/// another save store it live again.
		/// </summary>
		[Fact]
		public void AShippedKeywordDeletedInTheKeywordsTableIsStoredDeletedAndUndoStoresItBack()
		{
			run((suite, module, driver) =>
			{
				click(module.toolsMenuUtility.menuItemToolsSystemTablesKeywords);
				IDatagridView grid = module.openChartsManager.currentChart.currentGrid;
				// Scrappy's row is made current by its index in the view.
				grid.SetCurrentRow(grid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["KEYWORDNAME"].ToString() == "Scrappy"));
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				click(module.toolsMenuUtility.menuItemToolsDeleteRow);
				click(module.fileMenuUtility.menuItemFileSave);
				// listed counts live rows of keyword 602, the Scrappy row deleted here. It is 0
				// after the delete's save and 1 after the Undo's save.
				Func<int> listed = () => new Keywords().LoadByModule(6).Select("KEYWORDID = 602 AND KEYWORDISDELETED = false").Length;
				Assert.Equal(0, listed());

				click(module.editMenuUtility.menuItemEditUndo);
				click(module.fileMenuUtility.menuItemFileSave);
				Assert.Equal(1, listed());
			});
		}

		/// <summary>
		/// A shipped pattern deleted in the table and saved is stored deleted. Undo and a save
		/// store it live, and its row returns to the grid.
		/// </summary>
		[Fact]
		public void AShippedPatternDeletedInTheQuiltPatternsTableAndSavedIsStoredDeletedAndUndoStoresItBack()
		{
			// Nine Patch as shipped, without a row of the user's own that another job may have stored.
			using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + fixture.UserDatabase))
			{
				connection.Open();
				using (SQLiteCommand command = connection.CreateCommand())
				{
					// Removing the user row of id 2 leaves only the shipped row, so the job starts
					// from Nine Patch as shipped.
					command.CommandText = "DELETE FROM QUILTPATTERN WHERE QUILTPATTERNID = 2";
					command.ExecuteNonQuery();
				}
			}
			run((suite, module, driver) =>
			{
				click(module.toolsMenuUtility.menuItemToolsSystemTablesQuiltPatterns);
				IChartView table = module.openChartsManager.currentChart;
				IDatagridView grid = table.currentGrid;
				grid.SetCurrentRow(grid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["QUILTPATTERNNAME"].ToString() == "Nine Patch"));
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				// The panel's Delete confirms with a message, answered by the Yes handler above.
				table.currentInfoPanelView.buttonDelete.PerformClick();
				Assert.Equal(0, driver.Pending);
				click(module.fileMenuUtility.menuItemFileSave);
				Assert.True(Convert.ToBoolean(new QuiltPatterns().Find(2)["QUILTPATTERNISDELETED"]));

				click(module.editMenuUtility.menuItemEditUndo);
				click(module.fileMenuUtility.menuItemFileSave);
				// Undo and Save clear the flag, and the row is back in the grid's view.
				Assert.False(Convert.ToBoolean(new QuiltPatterns().Find(2)["QUILTPATTERNISDELETED"]));
				Assert.Contains(grid.CurrentDataView.Cast<DataRowView>(), r => r["QUILTPATTERNNAME"].ToString() == "Nine Patch");
			});
		}

		/// <summary>
		/// A category added and saved in the table, then deleted in the same open grid and saved
		/// again, is stored deleted.
		/// </summary>
		[Fact]
		public void ACategorySavedInTheCategoriesTableAndDeletedThereAfterIsStoredDeleted()
		{
			run((suite, module, driver) =>
			{
				click(module.toolsMenuUtility.menuItemToolsSystemTablesCategoryItems);
				IChartView chart = module.openChartsManager.currentChart;
				IDatagridView grid = chart.currentGrid;
				chart.currentInfoPanelView.buttonAdd.PerformClick();
				// The panel's Add appends the new row last in the grid's table. The reference is
				// kept to find its view row and its id later.
				DataRow added = grid.dataTable.Rows[grid.dataTable.Rows.Count - 1];
				click(module.fileMenuUtility.menuItemFileSave);

				// The row saved is deleted in the same open grid, which is saved again.
				grid.SetCurrentRow(grid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r.Row == added));
				// The row was found in the view by reference, since the view's order need not
				// match the table's; Yes answers the delete.
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				click(module.toolsMenuUtility.menuItemToolsDeleteRow);
				click(module.fileMenuUtility.menuItemFileSave);
				Assert.True(Convert.ToBoolean(new CategoryItems().LoadByModule(6).Select("CATEGORYITEMID = " + added["CATEGORYITEMID"]).Single()["CATEGORYITEMISDELETED"]));
			});
		}

		/// <summary>
		/// In the Keywords table, Undo of an Add removes the added row and Redo brings it back. A
		/// final Undo and save leave the stored keywords as they were.
		/// </summary>
		[Fact]
		public void UndoOfAnAddInTheKeywordsTableTakesAwayTheRowAddedAndRedoBringsItBack()
		{
			run((suite, module, driver) =>
			{
				click(module.toolsMenuUtility.menuItemToolsSystemTablesKeywords);
				IChartView chart = module.openChartsManager.currentChart;
				IDatagridView grid = chart.currentGrid;
				// live gives module 6's live keyword ids, sorted by id and joined by commas.
				Func<string> live = () => string.Join(",", new Keywords().LoadByModule(6).Select("KEYWORDISDELETED = false", "KEYWORDID").Select(r => r["KEYWORDID"]));

				// A row of the grid's table deleted and hidden, so the view no longer follows the table.
				chart.currentInfoPanelView.buttonAdd.PerformClick();
				// A row added, saved, deleted and saved again stays in the grid's table but leaves
				// the view, which is the state this job needs.
				click(module.fileMenuUtility.menuItemFileSave);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				click(module.toolsMenuUtility.menuItemToolsDeleteRow);
				click(module.fileMenuUtility.menuItemFileSave);
				// before is taken after that setup, so only the later Add, Undo and Redo are
				// compared.
				string before = live();

				chart.currentInfoPanelView.buttonAdd.PerformClick();
				// The new row is last in the grid's table; shown looks for it in the view by
				// reference.
				DataRow added = grid.dataTable.Rows[grid.dataTable.Rows.Count - 1];
				Func<bool> shown = () => grid.CurrentDataView.Cast<DataRowView>().Any(r => r.Row == added);
				click(module.editMenuUtility.menuItemEditUndo);
				Assert.False(shown());
				click(module.editMenuUtility.menuItemEditRedo);
				Assert.True(shown());
				click(module.editMenuUtility.menuItemEditUndo);
				click(module.fileMenuUtility.menuItemFileSave);
				// After Undo and Save the live ids match before, so the added row was never
				// stored.
				Assert.Equal(before, live());
			});
		}

		/// <summary>
		/// Undo of an Add named to sort first, while another row's name cell is current, must leave
		/// every stored keyword name unchanged.
		/// </summary>
		[Fact]
		public void UndoOfAnAddSortedFirstWhileAnotherNameCellIsOpenStoresEveryNameAsItWas()
		{
			run((suite, module, driver) =>
			{
				click(module.toolsMenuUtility.menuItemToolsSystemTablesKeywords);
				IChartView chart = module.openChartsManager.currentChart;
				IDatagridView grid = chart.currentGrid;
				// live joins each live keyword's id and name, so any changed or added name shows
				// up.
				Func<string> live = () => string.Join(",", new Keywords().LoadByModule(6).Select("KEYWORDISDELETED = false", "KEYWORDID").Select(r => r["KEYWORDID"] + " " + r["KEYWORDNAME"]));
				string before = live();

				// The keyword added is named so it sorts first, and the user clicks Scrappy's name cell.
				chart.currentInfoPanelView.buttonAdd.PerformClick();
				// The name is written into the table row directly, which puts the row first in
				// name order.
				grid.dataTable.Rows[grid.dataTable.Rows.Count - 1]["KEYWORDNAME"] = "Aa " + unique;
				// Column 1 is the name column. The cell on Scrappy's row is made current before
				// the Undo.
				grid.CurrentCell = new DataGridCell(grid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["KEYWORDNAME"].ToString() == "Scrappy"), 1);
				click(module.editMenuUtility.menuItemEditUndo);
				click(module.fileMenuUtility.menuItemFileSave);
				// The stored ids and names are as before: the Undo removed the added row and
				// changed no other name.
				Assert.Equal(before, live());
			});
		}

		/// <summary>
		/// With the Ratings table in front, Undo and Redo act on ratings and not on the keyword
		/// delete, so the rating sharing the deleted keyword's id stays.
		/// </summary>
		[Fact]
		public void UndoAndRedoOfAKeywordsDeleteWithTheRatingsTableInFrontLeaveTheRatingOfItsIdAlone()
		{
			run((suite, module, driver) =>
			{
				click(module.toolsMenuUtility.menuItemToolsSystemTablesRatings);
				IChartView ratings = module.openChartsManager.currentChart;
				click(module.toolsMenuUtility.menuItemToolsSystemTablesKeywords);
				IChartView keywords = module.openChartsManager.currentChart;
				// names reads one column of a chart's view into an array.
				Func<IChartView, string, string[]> names = (chart, column) => chart.currentGrid.CurrentDataView.Cast<DataRowView>().Select(r => r[column].ToString()).ToArray();

				// The keyword Beginner (601) is deleted; the rating 601 is Poor.
				keywords.currentGrid.SetCurrentRow(Array.IndexOf(names(keywords, "KEYWORDNAME"), "Beginner"));
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				click(module.toolsMenuUtility.menuItemToolsDeleteRow);

				// Window > Ratings: Undo and Redo leave its rows alone.
				ratings.Activate();
				Application.DoEvents();
				// The ratings chart must be current before Undo and Redo.
				Assert.Same(ratings, module.openChartsManager.currentChart);
				click(module.editMenuUtility.menuItemEditUndo);
				click(module.editMenuUtility.menuItemEditRedo);
				// Poor, which shares id 601 with Beginner, is still listed.
				Assert.Contains("Poor", names(ratings, "RATINGNAME"));

				// Window > Keywords: Undo brings Beginner back.
				keywords.Activate();
				Application.DoEvents();
				click(module.editMenuUtility.menuItemEditUndo);
				// With Keywords in front, Undo brings Beginner back, and the save stores it live.
				Assert.Contains("Beginner", names(keywords, "KEYWORDNAME"));
				click(module.fileMenuUtility.menuItemFileSave);
			});
		}

		/// <summary>
		/// Manufacturers and Ratings stored as open charts come back through the module's start
		/// options, as one chart each.
		/// </summary>
		[Fact]
		public void ManufacturersAndRatingsLeftOpenComeBackEachAsAChartOfItsOwn()
		{
			run((suite, module, driver) =>
			{
				// Manufacturers and Ratings were open when the module last closed: its start opens both again.
				easySuite.easyModules.easyQuiltPatterns.ConfigDAO.OpenedCharts opened = new easySuite.easyModules.easyQuiltPatterns.ConfigDAO.OpenedCharts();
				// Rows are added to the module's stored open charts with type, path text,
				// position, size and window state, then saved together.
				DataTable charts = opened.LoadByModule(6);
				foreach (IChartView.ChartTypes type in new[] { IChartView.ChartTypes.Manufacturers, IChartView.ChartTypes.Ratings })
				{
					Assert.True(opened.Add(charts, 6, (int)type, "0", "{X=0,Y=0}", "{Width=640, Height=480}", "Normal", 1));
				}
				Assert.True(opened.Save(charts));
				// LoadModuleStartOptions reads the stored charts and opens them in the running
				// suite.
				module.LoadModuleStartOptions();
				// Single checks that Ratings opened exactly once.
				Assert.Single(suite.MdiChildren.OfType<RatingChartView>());
				// The Manufacturers chart holds the one grid it shows, the one its commands act on.
				ManufacturerChartView makers = suite.MdiChildren.OfType<ManufacturerChartView>().Single();
				// The only ManufacturerDatagridView inside the chart must be the same object as
				// the grid the chart reports.
				Assert.Same(StartTests.Find<ManufacturerDatagridView>(makers).Single(), makers.currentGrid);
			});
		}

		/// <summary>
		/// After Undo brings the first row back, Delete Row removes that row, which is shown
		/// current, and not the row that was current before.
		/// </summary>
		[Fact]
		public void DeleteRowAfterAnUndoThatBringsBackTheFirstRowDeletesTheRowShownCurrent()
		{
			run((suite, module, driver) =>
			{
				click(module.toolsMenuUtility.menuItemToolsSystemTablesKeywords);
				IDatagridView grid = module.openChartsManager.currentChart.currentGrid;
				Func<string[]> names = () => grid.CurrentDataView.Cast<DataRowView>().Select(r => r["KEYWORDNAME"].ToString()).ToArray();
				// before holds the names in view order; the delete below must leave exactly before
				// without its first name.
				string[] before = names();

				// The first row is deleted, and Undo brings it back at the top, shown as the current row.
				grid.SetCurrentRow(0);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				click(module.toolsMenuUtility.menuItemToolsDeleteRow);
				click(module.editMenuUtility.menuItemEditUndo);
				// The grid's current row is 0 after the Undo.
				Assert.Equal(0, ((DataGrid)grid).CurrentRowIndex);

				// Delete Row takes that row, not the one current before the Undo.
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				click(module.toolsMenuUtility.menuItemToolsDeleteRow);
				// Skip(1) drops the first name, and the two sequences must match item by item.
				Assert.Equal(before.Skip(1), names());
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
			});
		}

		/// <summary>
		/// Edit &gt; Cut takes only the highlighted rows, not the row between them.
		/// </summary>
		[Fact]
		public void EditCutOfTwoHighlightedKeywordsTakesJustThose()
		{
			run((suite, module, driver) =>
			{
				click(module.toolsMenuUtility.menuItemToolsSystemTablesKeywords);
				IChartView chart = module.openChartsManager.currentChart;
				IDatagridView grid = chart.currentGrid;
				Func<string[]> ids = () => grid.CurrentDataView.Cast<DataRowView>().Select(r => r["KEYWORDID"].ToString()).ToArray();
				// Two Adds make sure there are at least three rows.
				chart.currentInfoPanelView.buttonAdd.PerformClick();
				chart.currentInfoPanelView.buttonAdd.PerformClick();
				string[] before = ids();

				// The first and the third row highlighted, Edit > Cut.
				grid.UnselectAllRows();
				// Row 2 is made current, then rows 0 and 2 are highlighted, leaving row 1
				// unhighlighted.
				grid.SetCurrentRow(2);
				((DataGrid)grid).Select(0);
				((DataGrid)grid).Select(2);
				click(module.editMenuUtility.menuItemEditCut);
				// The ids left are before without indexes 0 and 2; for ids a,b,c,d the result is
				// b,d.
				Assert.Equal(before.Where((id, i) => i != 0 && i != 2), ids());
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
			});
		}

		/// <summary>
		/// Paste after a Cut and Save All puts each of two patterns back once, and the next Save
		/// All stores each of them once.
		/// </summary>
		[Fact]
		public void EditPasteAfterACutOfTwoPatternsPutsEachBackOnceAndSaveAllStoresEachOnce()
		{
			QuiltPatterns quiltPatterns = new QuiltPatterns();
			DataTable patterns = quiltPatterns.Load();
			string[] cut = { "Aa " + unique, "Zz " + unique };
			// Two user patterns, named to sort first and last, are stored before the start.
			Assert.True(quiltPatterns.Add(patterns, 601, cut[0], "", "", 603, "", "") && quiltPatterns.Add(patterns, 601, cut[1], "", "", 603, "", "") && quiltPatterns.Save(patterns));

			run((suite, module, driver) =>
			{
				click(module.toolsMenuUtility.menuItemToolsSystemTablesQuiltPatterns);
				IDatagridView grid = module.openChartsManager.currentChart.currentGrid;
				Func<string[]> names = () => grid.CurrentDataView.Cast<DataRowView>().Select(r => r["QUILTPATTERNNAME"].ToString()).ToArray();
				string[] before = names();
				// (After a row goes, the table shows only the patterns of the current row's maker.)
				Func<string[]> mine = () => names().Where(n => n.EndsWith(unique)).ToArray();

				// The two patterns highlighted, Edit > Cut, File > Save All, Edit > Paste, File > Save All.
				grid.UnselectAllRows();
				// The Zz row is made current, and both rows are highlighted by their view indexes.
				grid.SetCurrentRow(Array.IndexOf(before, cut[1]));
				((DataGrid)grid).Select(Array.IndexOf(before, cut[0]));
				((DataGrid)grid).Select(Array.IndexOf(before, cut[1]));
				click(module.editMenuUtility.menuItemEditCut);
				click(module.fileMenuUtility.menuItemFileSaveAll);
				click(module.editMenuUtility.menuItemEditPaste);
				// The view shows the two names once each, in the order of cut.
				Assert.Equal(cut, mine());
				click(module.fileMenuUtility.menuItemFileSaveAll);
				// LIKE with a leading star matches names ending in the suffix. The live ones,
				// sorted by name, must be exactly the two.
				Assert.Equal(cut, new QuiltPatterns().Load().Select("QUILTPATTERNNAME LIKE '* " + unique + "' AND QUILTPATTERNISDELETED = false", "QUILTPATTERNNAME").Select(r => r["QUILTPATTERNNAME"].ToString()));
			});
		}

		/// <summary>
		/// Paste in the Keywords table after a pattern Cut changes nothing there.
		/// </summary>
		[Fact]
		public void EditPasteInTheKeywordsTableOfAPatternCutPastesNothingThere()
		{
			run((suite, module, driver) =>
			{
				click(module.toolsMenuUtility.menuItemToolsSystemTablesQuiltPatterns);
				IDatagridView patterns = module.openChartsManager.currentChart.currentGrid;
				patterns.UnselectAllRows();
				// Row 0 is current and highlighted, so Cut takes the first pattern.
				patterns.SetCurrentRow(0);
				((DataGrid)patterns).Select(0);
				click(module.editMenuUtility.menuItemEditCut);

				// Edit > Paste in the Keywords table, where the program ended.
				click(module.toolsMenuUtility.menuItemToolsSystemTablesKeywords);
				DataView keywords = module.openChartsManager.currentChart.currentGrid.CurrentDataView;
				string[] before = keywords.Cast<DataRowView>().Select(r => r["KEYWORDID"].ToString()).ToArray();
				click(module.editMenuUtility.menuItemEditPaste);
				// The keyword ids are unchanged after the Paste.
				Assert.Equal(before, keywords.Cast<DataRowView>().Select(r => r["KEYWORDID"].ToString()));
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
			});
		}

		/// <summary>
		/// After Cut and Paste of a keyword, a second Paste adds nothing.
		/// </summary>
		[Fact]
		public void ASecondEditPasteAfterACutAndPasteOfAKeywordPastesNothing()
		{
			run((suite, module, driver) =>
			{
				click(module.toolsMenuUtility.menuItemToolsSystemTablesKeywords);
				DataView keywords = module.openChartsManager.currentChart.currentGrid.CurrentDataView;
				string[] before = keywords.Cast<DataRowView>().Select(r => r["KEYWORDID"].ToString()).ToArray();

				// The first keyword Edit > Cut, Edit > Paste, and Edit > Paste again, where the program ended.
				module.openChartsManager.currentChart.currentGrid.SetCurrentRow(0);
				click(module.editMenuUtility.menuItemEditCut);
				click(module.editMenuUtility.menuItemEditPaste);
				click(module.editMenuUtility.menuItemEditPaste);
				// The ids match before, so the second Paste added no copy.
				Assert.Equal(before, module.openChartsManager.currentChart.currentGrid.CurrentDataView.Cast<DataRowView>().Select(r => r["KEYWORDID"].ToString()));
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
			});
		}

		/// <summary>
		/// A shipped rating renamed in its name cell is stored. The reopened table and a pattern's
		/// record both show the new name.
		/// </summary>
		[Fact]
		public void AShippedRatingRenamedInTheRatingsTableShowsItsNewNameThereAndInAPatternsForm()
		{
			run((suite, module, driver) =>
			{
				// Very Good (604) is renamed in its name cell, File > Save All stores it, and the table is closed.
				string name = "Very Good " + unique;
				click(module.toolsMenuUtility.menuItemToolsSystemTablesRatings);
				IDatagridView grid = module.openChartsManager.currentChart.currentGrid;
				// Column 1 is the name; making that cell current opens its edit box.
				grid.CurrentCell = new DataGridCell(grid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["RATINGID"].ToString() == "604"), 1);
				// The single visible TextBox inside the grid is the cell editor, and typing there
				// is what the user does.
				StartTests.Find<TextBox>(grid).Single(t => t.Visible).Text = name;
				// Moving to another cell ends the edit and writes the text into the row before
				// Save All.
				grid.CurrentCell = new DataGridCell(0, 1);
				click(module.fileMenuUtility.menuItemFileSaveAll);
				// The table is closed and reopened so it reloads from the database.
				click(module.fileMenuUtility.menuItemFileClose);

				// The table opened again and a pattern's form show the new name.
				click(module.toolsMenuUtility.menuItemToolsSystemTablesRatings);
				Assert.Contains(name, module.openChartsManager.currentChart.currentGrid.CurrentDataView.Cast<DataRowView>().Select(r => r["RATINGNAME"].ToString()));
				module.OpenChart((int)IChartView.ChartTypes.QuiltPattern, 2);
				// The record's rating box lists the new name.
				Assert.Contains(name, module.openChartsManager.currentChart.currentForm.comboBoxQuiltPatternRating.Items.Cast<object>().Select(i => i.ToString()));
			});
		}

		/// <summary>
		/// Backup writes a copy of the user database into a chosen folder, and page setup reads the
		/// stored margins.
		/// </summary>
		[Fact]
		public void BackupCopiesTheUserDatabaseAndPageSetupReadsTheStoredMargins()
		{
			string folder = Path.Combine(fixture.Root, "backup-" + unique);
			Directory.CreateDirectory(folder);

			run((suite, module, driver) =>
			{
				// The backup form's single text box gets the folder. OK starts the backup, and its
				// closing message is answered OK.
				driver.On<BackupRecoveryForm>(f => { StartTests.Find<TextBox>(f).Single().Text = folder; DialogDriver.Press(f, "OK"); });
				driver.On<Form>(f => DialogDriver.Press(f, "OK"), DialogDriver.IsMessage);
				click(module.toolsMenuUtility.menuItemToolsBackupRecover);
				Assert.Equal(0, driver.Pending);

				// Page setup reads the stored margins (a printer is needed only to show the page).
				click(module.fileMenuUtility.menuItemFileNew);
				// The stored margins are the text form of a margins value with 50 on each side.
				Assert.Equal("[Margins Left=50 Right=50 Top=50 Bottom=50]", module.systemPreference.Margins);
				module.fileMenuUtility.SetMargins();
				// SetMargins builds the page setup dialog object.
				Assert.NotNull(module.fileMenuUtility.pageSetupDialog);
			});

			// After run the backup file in the folder must exist and be non-empty.
			Assert.True(new FileInfo(Path.Combine(folder, "EOSUser.accdb")).Length > 0);
		}

		/// <summary>
		/// Starts the suite on this module as a user does, answering the licence wizard with the trial, runs the job
		/// and closes the suite. Charts left open by an earlier start are not opened again.
		/// </summary>
		[Fact]
		public void ATableClosedByItsMenuItemBehindAnotherLeavesFileCloseToTheTableInFront()
		{
			// Three tables are opened in turn, so Ratings is the last and in front.
			run((suite, module, driver) =>
			{
				click(module.toolsMenuUtility.menuItemToolsSystemTablesManufacturers);
				click(module.toolsMenuUtility.menuItemToolsSystemTablesKeywords);
				click(module.toolsMenuUtility.menuItemToolsSystemTablesRatings);
				// Keywords, behind Ratings, is closed by its menu item; File > Close then closes Ratings, the table in front.
				click(module.toolsMenuUtility.menuItemToolsSystemTablesKeywords);
				click(module.fileMenuUtility.menuItemFileClose);
				// Only the Manufacturers chart is left open.
				Assert.Equal(new[] { typeof(ManufacturerChartView) }, suite.MdiChildren.Select(f => f.GetType()).ToArray());
			});
		}

		/// <summary>
		/// File &gt; Close of the only chart leaves no current chart and disables Close. Closing
		/// the chart in front of another makes that other chart current.
		/// </summary>
		[Fact]
		public void FileCloseOfTheOnlyOrTheLowestChartLeavesNoClosedChartCurrent()
		{
			run((suite, module, driver) =>
			{
				click(module.toolsMenuUtility.menuItemToolsSystemTablesManufacturers);
				click(module.fileMenuUtility.menuItemFileClose);
				// No current chart remains after the only chart closes.
				Assert.Null(module.openChartsManager.currentChart);
				Assert.False(module.fileMenuUtility.menuItemFileClose.Enabled);

				// Manufacturers, brought in front of Keywords opened after it, is closed: Keywords is current.
				click(module.toolsMenuUtility.menuItemToolsSystemTablesManufacturers);
				IChartView manufacturers = module.openChartsManager.currentChart;
				click(module.toolsMenuUtility.menuItemToolsSystemTablesKeywords);
				IChartView keywords = module.openChartsManager.currentChart;
				manufacturers.Activate();
				Application.DoEvents();
				Assert.Same(manufacturers, module.openChartsManager.currentChart);
				click(module.fileMenuUtility.menuItemFileClose);
				Assert.Same(keywords, module.openChartsManager.currentChart);
			});
		}

		/// <summary>
		/// The by-category chart picks up a record's saves and a new pattern while keeping its own
		/// unsaved website edit, and its save stores both.
		/// </summary>
		[Fact]
		public void TheCategoryChartShowsWhatPatternFormsStoredAndItsSaveStoresItsOwnEditBesideIt()
		{
			run((suite, module, driver) =>
			{
				IChartView record = newPattern(module, "Anvil " + unique);
				click(module.viewMenuUtility.menuItemViewQuiltPatternsByCategory);
				IChartView byCategory = module.openChartsManager.currentChart;
				byCategory.currentInfoPanelView.comboBox.SelectedItem = "My Quilt Patterns";
				IDatagridView grid = byCategory.currentGrid;
				// rowOf gives a name's index in the view, or -1 when the name is absent.
				Func<string, int> rowOf = name => grid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["QUILTPATTERNNAME"].ToString() == name);

				// The chart's own edit, not saved: a website typed into Anvil's cell.
				string url = "http://127.0.0.1:8790/q15/" + unique;
				// The website column style is found by name, and its index gives the cell's
				// column.
				DataGridColumnStyle website = grid.dgTableStyle.GridColumnStyles["QUILTPATTERNURL"];
				((DataGrid)grid).CurrentCell = new DataGridCell(rowOf("Anvil " + unique), grid.dgTableStyle.GridColumnStyles.IndexOf(website));
				((DataGrid)grid).BeginEdit(website, rowOf("Anvil " + unique));
				((DataGrid)grid).Controls.OfType<TextBox>().Single(box => box.Visible).Text = url;
				((DataGrid)grid).CurrentCell = new DataGridCell(0, 1);

				// Anvil's form stores two descriptions, one after the other, and a new pattern is filed under My Quilt Patterns.
				foreach (string description in new[] { "Points " + unique, "Four points " + unique })
				{
					record.Activate();
					Application.DoEvents();
					record.currentForm.textBoxDescription.Text = description;
					click(module.fileMenuUtility.menuItemFileSave);
				}
				newPattern(module, "Basket " + unique);

				// The chart shows both and keeps its website; its Save stores the website beside the form's description.
				byCategory.Activate();
				Application.DoEvents();
				Assert.Equal("Four points " + unique, grid.CurrentDataView[rowOf("Anvil " + unique)]["QUILTPATTERNDESCRIPTION"].ToString());
				// The new pattern's row appears in the chart.
				Assert.NotEqual(-1, rowOf("Basket " + unique));
				click(module.fileMenuUtility.menuItemFileSave);
				DataRow saved = new QuiltPatterns().Find(record.currentForm.currentID);
				Assert.Equal(url, saved["QUILTPATTERNURL"].ToString());
				Assert.Equal("Four points " + unique, saved["QUILTPATTERNDESCRIPTION"].ToString());
			});
		}

		/// <summary>
		/// A pattern deleted in the table closes its changed record, unsaved, when the table is
		/// saved.
		/// </summary>
		[Fact]
		public void APatternDeletedInTheQuiltPatternsTableClosesItsChangedFormUnsavedAtTheTablesSave()
		{
			run((suite, module, driver) =>
			{
				IChartView record = newPattern(module, "Cabin " + unique);
				int id = record.currentForm.currentID;
				record.currentForm.textBoxDescription.Text = "Gone " + unique;

				// The QuiltPatterns table's Delete of the pattern, Yes, File > Save: the form closes asking nothing.
				click(module.toolsMenuUtility.menuItemToolsSystemTablesQuiltPatterns);
				IChartView table = module.openChartsManager.currentChart;
				((DataGrid)table.currentGrid).CurrentRowIndex = table.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["QUILTPATTERNNAME"].ToString() == "Cabin " + unique);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				table.currentInfoPanelView.buttonDelete.PerformClick();
				click(module.fileMenuUtility.menuItemFileSave);
				// The record was disposed at the table's save, with no message shown.
				Assert.True(record.IsDisposed);
				click(module.fileMenuUtility.menuItemFileSaveAll);
				DataRow saved = new QuiltPatterns().Find(id);
				Assert.True(Convert.ToBoolean(saved["QUILTPATTERNISDELETED"]));
				// Save All leaves the pattern deleted, and the record's unsaved description was
				// not written.
				Assert.NotEqual("Gone " + unique, saved["QUILTPATTERNDESCRIPTION"].ToString());
			});
		}

		/// <summary>
		/// After Save All closes a deleted pattern's record in front, the table in front becomes
		/// current, and its Delete and Save work on it.
		/// </summary>
		[Fact]
		public void SaveAllWithTheDeletedPatternsFormInFrontLeavesTheQuiltPatternsTableInFrontCurrent()
		{
			run((suite, module, driver) =>
			{
				// Desk's and Cot's forms open, the QuiltPatterns table's Delete of Cot, Yes, Window > Cot, File > Save All.
				IChartView[] forms = { newPattern(module, "Desk " + unique), newPattern(module, "Cot " + unique) };
				int deskID = forms[0].currentForm.currentID;
				click(module.toolsMenuUtility.menuItemToolsSystemTablesQuiltPatterns);
				IChartView table = module.openChartsManager.currentChart;
				// deletePatternRow picks Cot's row and answers the delete's confirmation with Yes.
				deletePatternRow(table, driver, "Cot " + unique);
				((Form)forms[1]).Activate();
				Assert.Same(forms[1], module.openChartsManager.currentChart);
				click(module.fileMenuUtility.menuItemFileSaveAll);
				// Save All closes Cot's record because its pattern is deleted.
				Assert.True(((Form)forms[1]).IsDisposed);

				// The table, in front, is current: Desk's Delete there and File > Save store Desk deleted.
				Assert.Same(table, module.openChartsManager.currentChart);
				deletePatternRow(table, driver, "Desk " + unique);
				click(module.fileMenuUtility.menuItemFileSave);
				// No handler is pending, so both confirmations appeared.
				Assert.Equal(0, driver.Pending);
				Assert.True(Convert.ToBoolean(new QuiltPatterns().Find(deskID)["QUILTPATTERNISDELETED"]));
			});
		}

		/// <summary>The pattern's row picked in the QuiltPatterns table, the panel's Delete, Yes.</summary>
		private static void deletePatternRow(IChartView table, DialogDriver driver, string name)
		{
			((DataGrid)table.currentGrid).CurrentRowIndex = table.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["QUILTPATTERNNAME"].ToString() == name);
			// The Yes handler is set before the button click that raises the confirmation.
			driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
			table.currentInfoPanelView.buttonDelete.PerformClick();
		}

		/// <summary>
		/// File &gt; Import stores a keyword once and links each row's pattern to it. A row that
		/// names no keyword gets no link.
		/// </summary>
		[Fact]
		public void FileImportStoresTheRowsKeywordOnceAndLinksEachRowsPatternToIt()
		{
			string keyword = "Imported KW " + unique;
			string[] names = { "Star " + unique, "Rose " + unique, "Plain " + unique };
			string import = Path.Combine(fixture.Root, "keyword-" + unique + ".csv");
			// WriteAllLines writes the heading and one row per name; field 29 carries the keyword
			// for the first two rows only (i < 2).
			File.WriteAllLines(import, new[] { header() }.Concat(names.Select((name, i) =>
			{
				string[] row = Enumerable.Repeat("", 40).ToArray();
				row[0] = "1"; row[3] = name; row[8] = "Patchwork Press"; row[19] = "Twin"; row[24] = "Box " + unique; row[26] = "1";
				row[29] = (i < 2) ? keyword : ""; row[30] = "Traditional Blocks"; row[34] = "TRUE";
				return string.Join(",", row);
			})));

			run((suite, module, driver) =>
			{
				driver.On<ImportWizardForm>(w => { StartTests.Find<TextBox>(w).Single().Text = import; DialogDriver.Press(w, "Import"); });
				driver.On<Form>(f => DialogDriver.Press(f, "OK"), DialogDriver.IsMessage);
				click(module.fileMenuUtility.menuItemFileImport);
				Assert.Equal(0, driver.Pending);

				// The keyword is stored once in the module; the first two patterns are given it, the third, whose row names none, nothing.
				int keywordID = Convert.ToInt32(new Keywords().LoadByModule(6).Select("KEYWORDNAME = '" + keyword + "'").Single()["KEYWORDID"]);
				DataTable patterns = new QuiltPatterns().Load();
				int[] ids = names.Select(name => Convert.ToInt32(new QuiltPatterns().Find(patterns, name)["QUILTPATTERNID"])).ToArray();
				// links gives a pattern's live keyword links for module 6.
				Func<int, DataRow[]> links = id => new ModuleItemKeywords().LoadByModuleItem(6, id).Select("MODULEITEMKEYWORDISDELETED = false");
				Assert.Equal(keywordID, Convert.ToInt32(links(ids[0]).Single()["MODULEITEMKEYWORDKEYWORDID"]));
				Assert.Equal(keywordID, Convert.ToInt32(links(ids[1]).Single()["MODULEITEMKEYWORDKEYWORDID"]));
				Assert.Empty(links(ids[2]));

				// The pattern's form shows it ticked.
				module.OpenChart((int)IChartView.ChartTypes.QuiltPattern, ids[1]);
				// The second pattern's record lists the keyword among its checked items.
				Assert.Contains(keyword, module.openChartsManager.currentChart.currentForm.checkedListBoxQuiltPatternKeywords.CheckedItems.Cast<object>().Select(o => o.ToString()));
			});
		}

		/// <summary>
		/// An open record shows what File &gt; Import filed it under, and its save keeps the
		/// import's links beside its own ticks.
		/// </summary>
		[Fact]
		public void AnOpenPatternFormShowsWhatFileImportFiledItUnderAndItsSaveKeepsItBesideItsOwnTicks()
		{
			string name = "Churn Dash " + unique;
			string keyword = "Dash KW " + unique;
			string[] row = Enumerable.Repeat("", 40).ToArray();
			row[0] = "1"; row[3] = name; row[8] = "Patchwork Press"; row[19] = "Twin"; row[24] = "Tin " + unique; row[26] = "1";
			row[29] = keyword; row[30] = "Traditional Blocks"; row[34] = "TRUE";
			string import = Path.Combine(fixture.Root, "dash-" + unique + ".csv");
			File.WriteAllText(import, header() + Environment.NewLine + string.Join(",", row) + Environment.NewLine);

			run((suite, module, driver) =>
			{
				// The pattern's form, filed under My Quilt Patterns, with Scrappy ticked and not saved.
				IAddEditFormView form = newPattern(module, name).currentForm;
				// Scrappy is ticked without saving, so the record has its own unsaved tick when
				// the import runs.
				form.checkedListBoxQuiltPatternKeywords.SetItemChecked(form.checkedListBoxQuiltPatternKeywords.Items.IndexOf("Scrappy"), true);

				// File > Import files it under Traditional Blocks with a keyword: the form shows both and keeps its own tick.
				driver.On<ImportWizardForm>(w => { StartTests.Find<TextBox>(w).Single().Text = import; DialogDriver.Press(w, "Import"); });
				driver.On<Form>(f => DialogDriver.Press(f, "OK"), DialogDriver.IsMessage);
				click(module.fileMenuUtility.menuItemFileImport);
				Assert.Equal(0, driver.Pending);
				// The categories are listed in list order: the record's own first, then the
				// import's.
				Assert.Equal(new[] { "My Quilt Patterns", "Traditional Blocks" }, form.checkedListBoxQuiltPatternCategoryItems.CheckedItems.Cast<object>().Select(o => o.ToString()).ToArray());
				Assert.Equal(new[] { keyword, "Scrappy" }, form.checkedListBoxQuiltPatternKeywords.CheckedItems.Cast<object>().Select(o => o.ToString()).ToArray());
				Assert.True(form.IsDirty);

				// The form's Save keeps the import's links beside its own.
				click(module.fileMenuUtility.menuItemFileSave);
				// Two live category links and two live keyword links after the record's save: its
				// own and the import's.
				Assert.Equal(2, new ModuleItemCategoryItems().LoadByModuleItem(6, form.currentID).Select("MODULEITEMCATEGORYITEMISDELETED = false").Length);
				Assert.Equal(2, new ModuleItemKeywords().LoadByModuleItem(6, form.currentID).Select("MODULEITEMKEYWORDISDELETED = false").Length);
			});
		}

		/// <summary>
		/// A pattern added in the table but not yet saved, and a new record saved in the meantime,
		/// each end up in their own row.
		/// </summary>
		[Fact]
		public void APatternAddedInTheQuiltPatternsTableAndAPatternFormsNewPatternSavedMeanwhileAreEachStoredInTheirOwnRow()
		{
			run((suite, module, driver) =>
			{
				// The QuiltPatterns table's Add of a pattern, not saved; then a new pattern's form is saved.
				click(module.toolsMenuUtility.menuItemToolsSystemTablesQuiltPatterns);
				IChartView table = module.openChartsManager.currentChart;
				// A manufacturer is picked in the table's info panel before the Add.
				table.currentInfoPanelView.comboBox.SelectedItem = "Patchwork Press";
				driver.On<QuiltPatternAddEditItemView>(d => { d.textBoxName.Text = "Table " + unique; DialogDriver.Press(d, "OK"); });
				table.currentInfoPanelView.buttonAdd.PerformClick();
				Assert.Equal(0, driver.Pending);
				int formID = newPattern(module, "Form " + unique).currentForm.currentID;

				// The table's Save stores its pattern in a row of its own and leaves the form's as it stored it.
				table.Activate();
				Application.DoEvents();
				click(module.fileMenuUtility.menuItemFileSave);
				DataTable stored = new QuiltPatterns().Load();
				Assert.Equal("Form " + unique, new QuiltPatterns().Find(stored, formID)["QUILTPATTERNNAME"].ToString());
				// The record's row keeps its name, and the table's pattern has a different id.
				Assert.NotEqual(formID, Convert.ToInt32(new QuiltPatterns().Find(stored, "Table " + unique)["QUILTPATTERNID"]));
			});
		}

		/// <summary>
		/// A pattern with no manufacturer, given Beginner in its record, shows on the by-keyword
		/// chart.
		/// </summary>
		[Fact]
		public void TheKeywordChartListsAPatternWithNoManufacturerGivenTheKeywordByItsForm()
		{
			run((suite, module, driver) =>
			{
				// View QuiltPatterns By Keyword on Beginner, whose patterns are Patchwork Press's (a chart brought back at a start).
				module.OpenChart((int)IChartView.ChartTypes.KeywordQuiltPatterns, 0);
				IChartView byKeyword = module.openChartsManager.currentChart;
				// Picking Beginner in the panel's combo box fills the chart with that keyword's
				// patterns.
				byKeyword.currentInfoPanelView.comboBox.SelectedItem = "Beginner";

				// A pattern with no manufacturer given Beginner in its form shows on the chart.
				IAddEditFormView form = newPattern(module, "Pinwheel " + unique).currentForm;
				form.checkedListBoxQuiltPatternKeywords.SetItemChecked(form.checkedListBoxQuiltPatternKeywords.Items.IndexOf("Beginner"), true);
				click(module.fileMenuUtility.menuItemFileSave);
				// The chart lists the new pattern after the record's save.
				Assert.Contains(byKeyword.currentGrid.CurrentDataView.Cast<DataRowView>(), r => r["QUILTPATTERNNAME"].ToString() == "Pinwheel " + unique);
			});
		}

		/// <summary>
		/// The tree's context menu item opens the by-keyword chart, and picking the keyword there
		/// lists the pattern.
		/// </summary>
		[Fact]
		public void ViewQuiltPatternsByKeywordInTheContextMenuOpensTheChartOfTheKeywordPicked()
		{
			run((suite, module, driver) =>
			{
				// A pattern given Scrappy by its form.
				IAddEditFormView form = newPattern(module, "Pinwheel " + unique).currentForm;
				form.checkedListBoxQuiltPatternKeywords.SetItemChecked(form.checkedListBoxQuiltPatternKeywords.Items.IndexOf("Scrappy"), true);
				click(module.fileMenuUtility.menuItemFileSave);

				// A category picked in the tree, its context menu's View QuiltPatterns By Keyword, Scrappy picked in the chart.
				TreeView tree = module.availableQuiltPatternsPanelView.currentTreeViewView;
				tree.SelectedNode = nodes(tree.Nodes).Single(n => n.Text == "My Quilt Patterns");
				// The context menu item is found by its exact text, ampersand included.
				click(tree.ContextMenu.MenuItems.Cast<MenuItem>().Single(m => m.Text == "&View QuiltPatterns By Keyword"));
				IChartView byKeyword = module.openChartsManager.currentChart;
				Assert.IsType<KeywordQuiltPatternsChartView>(byKeyword);
				byKeyword.currentInfoPanelView.comboBox.SelectedItem = "Scrappy";
				Assert.Contains(byKeyword.currentGrid.CurrentDataView.Cast<DataRowView>(), r => r["QUILTPATTERNNAME"].ToString() == "Pinwheel " + unique);
			});
		}

		/// <summary>
		/// A double click on a category opens the by-category chart on it, and a second double
		/// click switches the same chart to the new category.
		/// </summary>
		[Fact]
		public void ADoubleClickOnACategoryInTheTreeShowsItsPatternsOnViewQuiltPatternsByCategory()
		{
			run((suite, module, driver) =>
			{
				newPattern(module, "Churn Dash " + unique);

				// A double click on Traditional Blocks opens the chart on it; one on My Quilt Patterns then switches it there.
				TreeView tree = module.availableQuiltPatternsPanelView.currentTreeViewView;
				Func<string, IChartView> doubleClick = name =>
				{
					tree.SelectedNode = nodes(tree.Nodes).Single(n => n.Text == name);
					// The handler is called directly with the tree as sender, as a double click
					// would raise it.
					module.availableQuiltPatternsPanelView.currentTreeViewView.treeView_DoubleClick(tree, EventArgs.Empty);
					return module.openChartsManager.currentChart;
				};
				IChartView byCategory = doubleClick("Traditional Blocks");
				Assert.Contains(byCategory.currentGrid.CurrentDataView.Cast<DataRowView>(), r => r["QUILTPATTERNNAME"].ToString() == "Log Cabin");
				// The second double click returns the same chart object, now on My Quilt Patterns.
				Assert.Same(byCategory, doubleClick("My Quilt Patterns"));
				Assert.Contains(byCategory.currentGrid.CurrentDataView.Cast<DataRowView>(), r => r["QUILTPATTERNNAME"].ToString() == "Churn Dash " + unique);
			});
		}

		/// <summary>
		/// The panel's Delete in the QuiltPatterns table leaves patterns of other manufacturers
		/// shown.
		/// </summary>
		[Fact]
		public void ThePanelsDeleteInTheQuiltPatternsTableLeavesThePatternsOfOtherManufacturersShown()
		{
			run((suite, module, driver) =>
			{
				// Ohio Star with no manufacturer and Bear Paw of Patchwork Press, saved by their forms.
				newPattern(module, "Ohio Star " + unique);
				IAddEditFormView form = newPattern(module, "Bear Paw " + unique).currentForm;
				form.comboBoxQuiltPatternManufacturer.SelectedItem = "Patchwork Press";
				click(module.fileMenuUtility.menuItemFileSave);

				// The QuiltPatterns table, no manufacturer picked: Bear Paw picked and taken by the panel's Delete.
				click(module.toolsMenuUtility.menuItemToolsSystemTablesQuiltPatterns);
				IDatagridView grid = module.openChartsManager.currentChart.currentGrid;
				grid.SetCurrentRow(grid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["QUILTPATTERNNAME"].ToString() == "Bear Paw " + unique));
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				module.openChartsManager.currentChart.currentInfoPanelView.buttonDelete.PerformClick();
				Assert.Equal(0, driver.Pending);
				// Ohio Star, which has no manufacturer, is still in the view after Bear Paw's
				// delete.
				Assert.Contains(grid.CurrentDataView.Cast<DataRowView>(), r => r["QUILTPATTERNNAME"].ToString() == "Ohio Star " + unique);
				click(module.fileMenuUtility.menuItemFileSave);
			});
		}

		/// <summary>
		/// Importing a list again brings back an entry deleted since the first import and does not
		/// double an entry that is still there.
		/// </summary>
		[Fact]
		public void FileImportOfAListBringsBackAnEntryDeletedSinceAndDoesNotDoubleOneThatIsInIt()
		{
			string[] names = { "Den Star " + unique, "Log Cabyn " + unique };
			string import = Path.Combine(fixture.Root, "again-" + unique + ".csv");
			// The rows name no category, and the same file is imported up to three times.
			File.WriteAllLines(import, new[] { header() }.Concat(names.Select(name =>
			{
				string[] row = Enumerable.Repeat("", 40).ToArray();
				row[0] = "1"; row[3] = name; row[8] = "Patchwork Press"; row[19] = "Twin"; row[24] = "Chest " + unique; row[26] = "1";
				return string.Join(",", row);
			})));

			run((suite, module, driver) =>
			{
				Action fileImport = () =>
				{
					driver.On<ImportWizardForm>(w => { StartTests.Find<TextBox>(w).Single().Text = import; DialogDriver.Press(w, "Import"); });
					driver.On<Form>(f => DialogDriver.Press(f, "OK"), DialogDriver.IsMessage);
					click(module.fileMenuUtility.menuItemFileImport);
					Assert.Equal(0, driver.Pending);
				};
				fileImport();
				int listID = Convert.ToInt32(new MyInventoryLists().Find(new MyInventoryLists().Load(), "Chest " + unique)["MYINVENTORYLISTID"]);
				int logCabyn = Convert.ToInt32(new QuiltPatterns().Find(new QuiltPatterns().Load(), names[1])["QUILTPATTERNID"]);

				// Log Cabyn's entry deleted and saved, as the list's Delete and File > Save store it: the import brings it back.
				MyInventoryQuiltPatterns entries = new MyInventoryQuiltPatterns();
				DataTable table = entries.Load();
				// Remove marks Log Cabyn's entry deleted, and Save stores that, as the list's
				// Delete and File > Save would.
				entries.Remove(table, listID, logCabyn);
				entries.Save(table);
				Assert.Single(liveEntries(listID));
				fileImport();
				// Two more imports: the entry comes back, and the repeat adds no second copy of
				// either entry.
				fileImport();
				Assert.Equal(2, liveEntries(listID).Length);
				// Exactly two live entries, one of them Log Cabyn's.
				Assert.Single(liveEntries(listID), e => Convert.ToInt32(e["MYINVENTORYQUILTPATTERNQUILTPATTERNID"]) == logCabyn);
			});
		}

		/// <summary>
		/// Every job goes through here with the shared fixture and module id 6.
		/// </summary>
		private void run(Action<FormeasySuite, easyQuiltPattern, DialogDriver> job)
		{
			ModuleJobs.Run(fixture, 6, job);
		}

		/// <summary>Clicks the menu item, and lets the windows update as they do between a user's clicks.</summary>
		private static void click(MenuItem menuItem)
		{
			// PerformClick runs the item's click handling, and DoEvents then processes the
			// messages it queued before the test reads state.
			menuItem.PerformClick();
			Application.DoEvents();
		}

		/// <summary>
		/// A quilt pattern shipped in the system database under Traditional Blocks, as the maker ships one.
		/// </summary>
		private int shippedPattern(int id, string name)
		{
			// Writes to the system database, not the user one, so the pattern reads as shipped.
			using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + fixture.SystemDatabase))
			{
				connection.Open();
				using (SQLiteCommand command = connection.CreateCommand())
				{
					// The pattern row and its category link share the id, and both inserts run in
					// one command with the same parameters.
					command.CommandText = "INSERT INTO QUILTPATTERN (QUILTPATTERNID, QUILTPATTERNMANUFACTURERID, QUILTPATTERNNAME, QUILTPATTERNRATINGID, QUILTPATTERNISDELETED) VALUES (@id, 601, @name, 603, 0);"
						+ " INSERT INTO MODULEITEMCATEGORYITEM (MODULEITEMCATEGORYITEMID, MODULEITEMCATEGORYITEMMODULEID, MODULEITEMCATEGORYITEMMODULEITEMID, MODULEITEMCATEGORYITEMCATEGORYITEMID,"
						+ " MODULEITEMCATEGORYITEMISDELETED) VALUES (@id, 6, @id, 602, 0)";
					command.Parameters.AddWithValue("@id", id);
					command.Parameters.AddWithValue("@name", name);
					command.ExecuteNonQuery();
				}
			}
			// The id passed in is returned so callers can compare it with ids read back later.
			return id;
		}

		/// <summary>
		/// The pattern picked in the tree deleted by Tools > Delete QuiltPattern, then added again under its name by File > New
		/// and Save (filed under My Quilt Patterns); returns the id of the pattern added again.
		/// </summary>
		private static int deletedAndAddedAgain(easyQuiltPattern module, DialogDriver driver, string name)
		{
			// The name must match exactly one node anywhere in the tree before the delete.
			TreeView tree = module.availableQuiltPatternsPanelView.currentTreeViewView;
			tree.SelectedNode = nodes(tree.Nodes).Single(n => n.Text == name);
			driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
			click(module.toolsMenuUtility.menuItemToolsDeleteQuiltPattern);
			click(module.fileMenuUtility.menuItemFileNew);
			IChartView chart = module.openChartsManager.currentChart;
			chart.currentForm.textBoxName.Text = name;
			chart.currentForm.checkedListBoxQuiltPatternCategoryItems.SetItemChecked(chart.currentForm.checkedListBoxQuiltPatternCategoryItems.Items.IndexOf("My Quilt Patterns"), true);
			click(module.fileMenuUtility.menuItemFileSave);
			// No pending handler means the delete's confirmation appeared and the save asked
			// nothing more.
			Assert.Equal(0, driver.Pending);
			return chart.currentForm.currentID;
		}

		/// <summary>
		/// A pattern added by File > New under the name, filed under My Quilt Patterns and saved; its form stays open.
		/// </summary>
		private static IChartView newPattern(easyQuiltPattern module, string name)
		{
			// File > New makes the new record the current chart, which is then named, filed and
			// saved.
			click(module.fileMenuUtility.menuItemFileNew);
			IChartView chart = module.openChartsManager.currentChart;
			chart.currentForm.textBoxName.Text = name;
			chart.currentForm.checkedListBoxQuiltPatternCategoryItems.SetItemChecked(chart.currentForm.checkedListBoxQuiltPatternCategoryItems.Items.IndexOf("My Quilt Patterns"), true);
			click(module.fileMenuUtility.menuItemFileSave);
			return chart;
		}

		private static IEnumerable<TreeNode> nodes(TreeNodeCollection collection)
		{
			// Depth-first, each node before its children: a tree A(A1, A2), B gives A, A1, A2, B.
			return collection.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(nodes(n.Nodes)));
		}



		private static DataRow[] liveEntries(int listID)
		{
			// Each call loads afresh and keeps the list's rows whose deleted flag is false.
			return new MyInventoryQuiltPatterns().Load().Select("MYINVENTORYQUILTPATTERNMYINVENTORYLISTID = " + listID + " AND MYINVENTORYQUILTPATTERNISDELETED = false");
		}

		private static string header()
		{
			// The 40 heading names joined by commas, with a comma after the last. The import jobs
			// write this as the first line, and the export job expects it back unchanged.
			return "AMOUNT,DESCRIPTION,LASTUPDATED,QUILTPATTERNNAME,QUILTPATTERNURL,QUILTPATTERNDESCRIPTION,QUILTPATTERNIMAGEFILENAME,QUILTPATTERNEMBEDDEDIMAGE,"
				+ "MANUFACTURERNAME,MANUFACTURERDESCRIPTION,MANUFACTURERWEBSITEURL,QUILTPATTERNRATINGNAME,QUILTPATTERNRATINGVALUE,QUILTPATTERNRATINGIMAGEFILENAME,"
				+ "QUILTPATTERNRATINGEMBEDDEDIMAGE,MYINVENTORYQUILTPATTERNRATINGNAME,MYINVENTORYQUILTPATTERNRATINGVALUE,MYINVENTORYQUILTPATTERNRATINGIMAGEFILENAME,"
				+ "MYINVENTORYQUILTPATTERNRATINGEMBEDDEDIMAGE,QUILTSIZENAME,QUILTSIZEDESCRIPTION,QUILTSIZEIMAGEFILENAME,QUILTSIZEEMBEDDEDIMAGE,QUILTSIZEPARENTNAME,"
				+ "QUILTSIZEPARENTDESCRIPTION,QUILTSIZEPARENTIMAGEFILENAME,QUILTSIZEPARENTEMBEDDEDIMAGE,QUILTSIZEPARENTPARENTNAME,MYINVENTORYLISTNAME,MYINVENTORYLISTNOTES,"
				+ "MYINVENTORYLISTSORT,MYINVENTORYLISTIMAGEFILENAME,MYINVENTORYLISTEMBEDDEDIMAGE,KEYWORDNAME,CATEGORYITEMNAME,CATEGORYITEMDESCRIPTION,"
				+ "CATEGORYITEMIMAGEFILENAME,CATEGORYITEMEMBEDDEDIMAGE,CATEGORYITEMLINK,CATEGORYITEMPARENTNAME,";
		}

		/// <summary>
		/// Edit &gt; Replace in a name cell that is still being edited keeps the replacement, and
		/// Save stores it.
		/// </summary>
		[Fact]
		public void ReplaceInTheQuiltPatternsTableOfANameLeftOpenInItsCellKeepsTheReplacementThatSaveStores()
		{
			run((suite, module, driver) =>
			{
				// Zz Nyne saved by its form; the QuiltPatterns table, a click into its Name cell; Edit > Replace, Nyne by Nine:
				// Replace, its message's OK, Close; a click on another row; File > Save.
				int id = newPattern(module, "Zz Nyne " + unique).currentForm.currentID;
				click(module.toolsMenuUtility.menuItemToolsSystemTablesQuiltPatterns);
				IDatagridView grid = module.openChartsManager.currentChart.currentGrid;
				int row = grid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["QUILTPATTERNNAME"].ToString() == "Zz Nyne " + unique);
				// The name column's style gives both the column index and the edit that is begun.
				DataGridColumnStyle name = grid.dgTableStyle.GridColumnStyles["QUILTPATTERNNAME"];
				((DataGrid)grid).CurrentCell = new DataGridCell(row, grid.dgTableStyle.GridColumnStyles.IndexOf(name));
				((DataGrid)grid).BeginEdit(name, row);
				driver.On<FindReplaceForm>(f =>
				{
					// The two combo boxes, ordered top to bottom, are the find box and the replace
					// box.
					ComboBox[] boxes = StartTests.Find<ComboBox>(f).OrderBy(c => c.Top).ToArray();
					boxes[0].Text = "Nyne";
					boxes[1].Text = "Nine";
					DialogDriver.Press(f, "Replace");
				});
				driver.On<Form>(f => DialogDriver.Press(f, "OK"), DialogDriver.IsMessage);
				// The second handler for the same form type waits until no message box is open, so
				// Close is pressed only after the message's OK.
				driver.On<FindReplaceForm>(f => DialogDriver.Press(f, "Close"), f => !Application.OpenForms.Cast<Form>().Any(DialogDriver.IsMessage));
				click(module.editMenuUtility.menuItemEditReplace);
				((DataGrid)grid).CurrentCell = new DataGridCell(row == 0 ? 1 : 0, 1);
				// A click on another row ends the cell edit before the Save.
				click(module.fileMenuUtility.menuItemFileSave);
				Assert.Equal(0, driver.Pending);
				// The stored name has Nyne replaced by Nine.
				Assert.Equal("Zz Nine " + unique, new QuiltPatterns().Find(id)["QUILTPATTERNNAME"].ToString());
			});
		}
		/// <summary>
		/// A name typed over a stored keyword, with its cell still open, is stored by Save All.
		/// </summary>
		[Fact]
		public void ANameTypedOverAStoredKeywordItsCellStillOpenIsStoredBySaveAll()
		{
			run((suite, module, driver) =>
			{
				// The Keywords table, the panel's Add of Quilted, File > Save; Quilted's name cell clicked, Stitched typed, the
				// cell left open; File > Save All.
				click(module.toolsMenuUtility.menuItemToolsSystemTablesKeywords);
				IDatagridView grid = module.openChartsManager.currentChart.currentGrid;
				module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd.PerformClick();
				// The name is written into the table row directly, then stored by the Save.
				grid.dataTable.Rows[grid.dataTable.Rows.Count - 1]["KEYWORDNAME"] = "Quilted " + unique;
				click(module.fileMenuUtility.menuItemFileSave);
				grid.CurrentCell = new DataGridCell(grid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["KEYWORDNAME"].ToString() == "Quilted " + unique), 1);
				// The visible TextBox is the open cell editor. The text is typed there and the
				// edit is left open.
				grid.Controls.OfType<TextBox>().Single(box => box.Visible).Text = "Stitched " + unique;
				click(module.fileMenuUtility.menuItemFileSaveAll);
				// Exactly one keyword carries the typed name.
				Assert.Single(new Keywords().LoadByModule(6).Select("KEYWORDNAME = 'Stitched " + unique + "'"));
			});
		}

		/// <summary>
		/// A shipped manufacturer renamed in the Manufacturers table shows its new name once in the
		/// table and in a new record's list.
		/// </summary>
		[Fact]
		public void AShippedManufacturerRenamedInTheManufacturersTableShowsItsNewNameThereAndInANewPatternsForm()
		{
			// Patchwork Hexagons shipped in the system database with its link to the module, as Patchwork Press is shipped (its
			// name sorts neither first nor last in easyThreads' table of every maker, whose jobs take those rows).
			using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + fixture.SystemDatabase))
			{
				connection.Open();
				using (SQLiteCommand command = connection.CreateCommand())
				{
					// The manufacturer row and its link to module 6 share one id.
					command.CommandText = "INSERT INTO MANUFACTURER (MANUFACTURERID, MANUFACTURERNAME, MANUFACTURERISDELETED) VALUES (690, 'Patchwork Hexagons', 0);"
						+ " INSERT INTO MODULEMANUFACTURER (MODULEMANUFACTURERID, MODULEMANUFACTURERMODULEID, MODULEMANUFACTURERMANUFACTURERID, MODULEMANUFACTURERISDELETED) VALUES (690, 6, 690, 0)";
					command.ExecuteNonQuery();
				}
			}
			run((suite, module, driver) =>
			{
				// Patchwork Hexagons' name cell typed over, a click on another row, File > Save, and the table closed.
				string name = "Patchwork Hexagons " + unique;
				click(module.toolsMenuUtility.menuItemToolsSystemTablesManufacturers);
				IDatagridView grid = module.openChartsManager.currentChart.currentGrid;
				// The row is found by id, since its name is about to change.
				int row = grid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["MANUFACTURERID"].ToString() == "690");
				grid.CurrentCell = new DataGridCell(row, 1);
				StartTests.Find<TextBox>(grid).Single(t => t.Visible).Text = name;
				// A click on a different row commits the typed name; when the row is 0, row 1 is
				// clicked instead.
				grid.CurrentCell = new DataGridCell(row == 0 ? 1 : 0, 1);
				click(module.fileMenuUtility.menuItemFileSave);
				click(module.fileMenuUtility.menuItemFileClose);

				// The table opened again lists it once under its new name, and so does a new pattern's form.
				click(module.toolsMenuUtility.menuItemToolsSystemTablesManufacturers);
				Assert.Equal(name, module.openChartsManager.currentChart.currentGrid.CurrentDataView.Cast<DataRowView>().Single(r => r["MANUFACTURERID"].ToString() == "690")["MANUFACTURERNAME"].ToString());
				click(module.fileMenuUtility.menuItemFileNew);
				List<string> makers = module.openChartsManager.currentChart.currentForm.comboBoxQuiltPatternManufacturer.Items.Cast<object>().Select(i => i.ToString()).ToList();
				Assert.Single(makers, name);
				// The old name is no longer offered.
				Assert.DoesNotContain("Patchwork Hexagons", makers);
			});
		}

		/// <summary>
		/// A manufacturer added in the table is linked to the module once, no matter how often it
		/// is saved.
		/// </summary>
		[Fact]
		public void AManufacturerAddedInTheManufacturersTableIsLinkedToTheModuleOnceHoweverOftenItIsSaved()
		{
			run((suite, module, driver) =>
			{
				// The panel's Add, File > Save; the maker's name cell typed over, a click on another row, File > Save.
				click(module.toolsMenuUtility.menuItemToolsSystemTablesManufacturers);
				IDatagridView grid = module.openChartsManager.currentChart.currentGrid;
				module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd.PerformClick();
				// The new row is last in the grid's table; the reference keeps its id after the
				// rename.
				DataRow maker = grid.dataTable.Rows[grid.dataTable.Rows.Count - 1];
				maker["MANUFACTURERNAME"] = "Quay " + unique;
				click(module.fileMenuUtility.menuItemFileSave);
				int row = grid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["MANUFACTURERNAME"].ToString() == "Quay " + unique);
				grid.CurrentCell = new DataGridCell(row, 1);
				StartTests.Find<TextBox>(grid).Single(t => t.Visible).Text = "Quay Quilt " + unique;
				grid.CurrentCell = new DataGridCell(row == 0 ? 1 : 0, 1);
				click(module.fileMenuUtility.menuItemFileSave);
				// The second Save stored the renamed maker under the same id.
				Assert.Equal("Quay Quilt " + unique, new Manufacturers().Find(Convert.ToInt32(maker["MANUFACTURERID"]))["MANUFACTURERNAME"].ToString());

				// One link of the maker to the module in the user database.
				using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + fixture.UserDatabase))
				{
					connection.Open();
					using (SQLiteCommand command = connection.CreateCommand())
					{
						command.CommandText = "SELECT COUNT(*) FROM MODULEMANUFACTURER WHERE MODULEMANUFACTURERMODULEID = 6 AND MODULEMANUFACTURERMANUFACTURERID = " + maker["MANUFACTURERID"];
						// SQLite returns COUNT(*) as a 64-bit integer, hence 1L.
						Assert.Equal(1L, command.ExecuteScalar());
					}
				}
			});
		}

		/// <summary>
		/// Shipped folders and a size, deleted one after another in the Categories table and saved,
		/// are listed no more in the table or the tree.
		/// </summary>
		[Fact]
		public void ShippedFoldersAndASizeDeletedOneAfterAnotherInTheCategoriesTableAndSavedAreListedThereAndInTheTreeNoMore()
		{
			// The finally block removes the user rows the deletes created, even when an assertion
			// fails.
			try
			{
				run((suite, module, driver) =>
				{
					// My Quilt Patterns and Traditional Blocks (folders, shipped in the system database only), then Baby (a size),
					// each picked in the table as it shows and deleted by the panel's Delete, then File > Save and the table closed.
					click(module.toolsMenuUtility.menuItemToolsSystemTablesCategoryItems);
					IChartView chart = module.openChartsManager.currentChart;
					string[] names = { "My Quilt Patterns", "Traditional Blocks", "Baby" };
					foreach (string name in names)
					{
						// Each row is found in the view as it stands after the previous delete.
						chart.currentGrid.SetCurrentRow(chart.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["CATEGORYITEMNAME"].ToString() == name));
						driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
						chart.currentInfoPanelView.buttonDelete.PerformClick();
						Assert.Equal(0, driver.Pending);
					}
					click(module.fileMenuUtility.menuItemFileSave);
					click(module.fileMenuUtility.menuItemFileClose);

					// The table opened again lists none of them, nor does the tree of quilt patterns.
					click(module.toolsMenuUtility.menuItemToolsSystemTablesCategoryItems);
					Assert.DoesNotContain(module.openChartsManager.currentChart.currentGrid.CurrentDataView.Cast<DataRowView>(), r => names.Contains(r["CATEGORYITEMNAME"].ToString()));
					Assert.DoesNotContain(nodes(module.availableQuiltPatternsPanelView.currentTreeViewView.Nodes), n => names.Contains(n.Text));
				});
			}
			finally
			{
				// The other jobs file their patterns under the shipped folders: the user's rows of the three go again.
				using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + fixture.UserDatabase))
				{
					connection.Open();
					using (SQLiteCommand command = connection.CreateCommand())
					{
						// Only the user database's rows of these ids go, so the shipped rows show
						// again for later tests.
						command.CommandText = "DELETE FROM CATEGORYITEM WHERE CATEGORYITEMID IN (601, 602, 603)";
						command.ExecuteNonQuery();
					}
				}
			}
		}

		/// <summary>
		/// After every pattern is removed, two patterns are added to the empty QuiltPatterns table,
		/// and what is typed into one of them is stored by Save.
		/// </summary>
		[Fact]
		public void AfterThePatternsAddedToAnEmptiedQuiltPatternsTableAClickMovesTheCurrentRowAndWhatIsTypedThereIsStoredBySave()
		{
			// Every pattern deleted and saved, as Log Cabin and Nine Patch by the table's Delete and File > Save; the user
			// database's patterns are put back after, for the other jobs.
			Action<string> userDatabase = sql =>
			{
				using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + fixture.UserDatabase))
				{
					connection.Open();
					using (SQLiteCommand command = connection.CreateCommand())
					{
						command.CommandText = sql;
						command.ExecuteNonQuery();
					}
				}
			};
			// The user table is copied whole into a new table for the finally block to restore.
			userDatabase("CREATE TABLE KEPTQUILTPATTERN AS SELECT * FROM QUILTPATTERN");
			QuiltPatterns patterns = new QuiltPatterns();
			DataTable stored = patterns.Load();
			// Each live pattern is removed through the data class, and one Save stores all the
			// removals.
			foreach (DataRow row in stored.Select("QUILTPATTERNISDELETED = false"))
			{
				Assert.True(patterns.Remove(stored, Convert.ToInt32(row["QUILTPATTERNID"])));
			}
			Assert.True(patterns.Save(stored));
			try
			{
				run((suite, module, driver) =>
				{
					// The QuiltPatterns table, the panel's Add of Ohio Star, then of Flying Geese; a click on Ohio Star's Website
					// cell, ohiosite typed, File > Save.
					click(module.toolsMenuUtility.menuItemToolsSystemTablesQuiltPatterns);
					IChartView table = module.openChartsManager.currentChart;
					IDatagridView grid = table.currentGrid;
					// The table opens empty, since every live pattern was removed before run.
					Assert.Equal(0, grid.CurrentDataView.Count);
					foreach (string name in new[] { "Ohio Star ", "Flying Geese " })
					{
						driver.On<QuiltPatternAddEditItemView>(d => { d.textBoxName.Text = name + unique; DialogDriver.Press(d, "OK"); });
						table.currentInfoPanelView.buttonAdd.PerformClick();
					}
					int row = grid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["QUILTPATTERNNAME"].ToString() == "Ohio Star " + unique);
					// The website column's index comes from its style, and the row from the name.
					grid.CurrentCell = new DataGridCell(row, grid.dgTableStyle.GridColumnStyles.IndexOf(grid.dgTableStyle.GridColumnStyles["QUILTPATTERNURL"]));
					// Setting CurrentCell moves the current row to Ohio Star too, which is checked
					// before typing.
					Assert.Equal(row, grid.CurrentRowIndex);
					StartTests.Find<TextBox>(grid).Single(t => t.Visible).Text = "ohiosite";
					click(module.fileMenuUtility.menuItemFileSave);
				});
				// The check runs after run, inside try, so the restore still follows if it fails.
				Assert.Equal("ohiosite", new QuiltPatterns().Find("Ohio Star " + unique)["QUILTPATTERNURL"].ToString());
			}
			finally
			{
				// Empties the user table, copies the kept rows back, and drops the copy.
				userDatabase("DELETE FROM QUILTPATTERN; INSERT INTO QUILTPATTERN SELECT * FROM KEPTQUILTPATTERN; DROP TABLE KEPTQUILTPATTERN");
			}
		}

		/// <summary>
		/// A folder added to an emptied Categories table is listed in the reopened table, in the
		/// tree, and in a new record's list.
		/// </summary>
		[Fact]
		public void AFolderAddedToTheEmptiedCategoriesTableIsListedThereInTheTreeAndInANewPatternsFormWhenItIsOpenedAgain()
		{
			// The user's category items are put back after, for the other jobs.
			Action<string> userDatabase = sql => fixture.RunOnUserDatabase(sql);
			// The whole category table is copied for the finally block to restore.
			userDatabase("CREATE TABLE KEPTCATEGORYITEM AS SELECT * FROM CATEGORYITEM");
			try
			{
				run((suite, module, driver) =>
				{
					// Every row of the Categories table deleted by the panel's Delete, File > Save; the panel's Add, Sampler Quilts
					// typed over its name, File > Save, and the table closed.
					string name = "Sampler Quilts " + unique;
					click(module.toolsMenuUtility.menuItemToolsSystemTablesCategoryItems);
					IChartView chart = module.openChartsManager.currentChart;
					// The loop deletes the current row until the view is empty, registering one
					// Yes handler per delete.
					while (chart.currentGrid.CurrentDataView.Count > 0)
					{
						driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
						chart.currentInfoPanelView.buttonDelete.PerformClick();
					}
					click(module.fileMenuUtility.menuItemFileSave);
					chart.currentInfoPanelView.buttonAdd.PerformClick();
					// The added row is the only one, at index 0; column 1 is its name.
					chart.currentGrid.CurrentCell = new DataGridCell(0, 1);
					StartTests.Find<TextBox>(chart.currentGrid).Single(t => t.Visible).Text = name;
					click(module.fileMenuUtility.menuItemFileSave);
					click(module.fileMenuUtility.menuItemFileClose);

					// The table opened again lists it, and so do the tree and a new pattern's form.
					click(module.toolsMenuUtility.menuItemToolsSystemTablesCategoryItems);
					Assert.Contains(module.openChartsManager.currentChart.currentGrid.CurrentDataView.Cast<DataRowView>(), r => r["CATEGORYITEMNAME"].ToString() == name);
					Assert.Contains(nodes(module.availableQuiltPatternsPanelView.currentTreeViewView.Nodes), n => n.Text == name);
					click(module.fileMenuUtility.menuItemFileNew);
					Assert.Contains(name, module.openChartsManager.currentChart.currentForm.checkedListBoxQuiltPatternCategoryItems.Items.Cast<object>().Select(i => i.ToString()));
				});
			}
			finally
			{
				userDatabase("DELETE FROM CATEGORYITEM; INSERT INTO CATEGORYITEM SELECT * FROM KEPTCATEGORYITEM; DROP TABLE KEPTCATEGORYITEM");
			}
		}

		/// <summary>
		/// An inventory entry whose pattern was deleted afterwards is still listed with the
		/// pattern's name and exported with the pattern's fields.
		/// </summary>
		[Fact]
		public void AnInventoryEntryOfAPatternDeletedSinceIsExportedWithThePatternItsChartListsItWith()
		{
			string name = "Ohio Star R" + unique;
			string[] row = Enumerable.Repeat("", 40).ToArray();
			row[0] = "2"; row[3] = name; row[5] = "Star block"; row[8] = "Patchwork Press"; row[11] = "Good"; row[19] = "Twin"; row[24] = "Shelf " + unique; row[26] = "1";
			string import = Path.Combine(fixture.Root, "gone-" + unique + ".csv");
			File.WriteAllText(import, header() + Environment.NewLine + string.Join(",", row) + Environment.NewLine);
			string export = Path.Combine(fixture.Root, "gone-export-" + unique + ".csv");

			run((suite, module, driver) =>
			{
				driver.On<ImportWizardForm>(w => { StartTests.Find<TextBox>(w).Single().Text = import; DialogDriver.Press(w, "Import"); });
				driver.On<Form>(f => DialogDriver.Press(f, "OK"), DialogDriver.IsMessage);
				click(module.fileMenuUtility.menuItemFileImport);

				// The pattern picked in the tree, Tools > Delete QuiltPattern > Yes; its entry stays, listed with its name on its list.
				TreeView tree = module.availableQuiltPatternsPanelView.currentTreeViewView;
				// First is used because the name can sit under more than one node of the tree.
				tree.SelectedNode = nodes(tree.Nodes).First(n => n.Text == name);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				click(module.toolsMenuUtility.menuItemToolsDeleteQuiltPattern);
				click(module.viewMenuUtility.menuItemViewMyInventoryQuiltPattern);
				// Picking the list in the panel's combo box shows its entries.
				module.openChartsManager.currentChart.currentInfoPanelView.comboBox.SelectedItem = "Shelf " + unique;
				Assert.Contains(module.openChartsManager.currentChart.currentGrid.CurrentDataView.Cast<DataRowView>(), r => r["QUILTPATTERNNAME"].ToString() == name);

				driver.On<ExportWizardForm>(w => { StartTests.Find<TextBox>(w).Single().Text = export; DialogDriver.Press(w, "Export"); });
				driver.On<Form>(f => DialogDriver.Press(f, "OK"), DialogDriver.IsMessage);
				click(module.fileMenuUtility.menuItemFileExport);
				Assert.Equal(0, driver.Pending);
			});

			// The exported line is found by the list name, and the pattern's name, description,
			// manufacturer and rating come back at their import positions.
			string[] exported = File.ReadAllLines(export).Single(l => l.Contains("Shelf " + unique)).Split(',');
			Assert.Equal(name, exported[3]);
			Assert.Equal("Star block", exported[5]);
			Assert.Equal("Patchwork Press", exported[8]);
			Assert.Equal("Good", exported[11]);
		}

		/// <summary>
		/// After Undo of a delete in the Categories table, every category is listed, not only those
		/// like the row clicked, and Save stores what is typed.
		/// </summary>
		[Fact]
		public void AfterAnUndoOfADeleteInTheCategoriesTableEveryCategoryIsListedNotOnlyThoseOfTheRowClickedAndSaveStoresWhatIsTyped()
		{
			try
			{
				run((suite, module, driver) =>
				{
					// Baby (a size) clicked and deleted by the panel's Delete, My Quilt Patterns (a folder) clicked, Edit > Undo.
					click(module.toolsMenuUtility.menuItemToolsSystemTablesCategoryItems);
					IChartView chart = module.openChartsManager.currentChart;
					IDatagridView grid = chart.currentGrid;
					Func<string, int> row = name => grid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["CATEGORYITEMNAME"].ToString() == name);
					grid.SetCurrentRow(row("Baby"));
					driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
					chart.currentInfoPanelView.buttonDelete.PerformClick();
					grid.SetCurrentRow(row("My Quilt Patterns"));
					click(module.editMenuUtility.menuItemEditUndo);

					// Every category not deleted is listed, Baby with the other sizes and the folders; and every row, the deleted ones
					// too, with My Quilt Patterns clicked and Show deleted ticked.
					Assert.Equal(grid.dataTable.Select(grid.GetRowFilter(0, false)).Length, grid.CurrentDataView.Count);
					Assert.All(new[] { "Baby", "Twin", "Queen", "King", "My Quilt Patterns", "Traditional Blocks" }, name => Assert.NotEqual(-1, row(name)));
					grid.SetCurrentRow(row("My Quilt Patterns"));
					chart.currentInfoPanelView.checkBoxShowDeleted.Checked = true;
					// With Show deleted ticked, the filter takes deleted rows too and the counts
					// must still agree.
					Assert.Equal(grid.dataTable.Select(grid.GetRowFilter(0, true)).Length, grid.CurrentDataView.Count);
					chart.currentInfoPanelView.checkBoxShowDeleted.Checked = false;

					// Cot quilts typed into Baby's Description cell, File > Save.
					grid.CurrentCell = new DataGridCell(row("Baby"), 2);
					StartTests.Find<TextBox>(grid).Single(t => t.Visible).Text = "Cot quilts " + unique;
					click(module.fileMenuUtility.menuItemFileSave);
				});
				// Baby's row is read by its id 603 after run.
				DataRow baby = new CategoryItems().LoadByModule(6).Select("CATEGORYITEMID = 603").Single();
				Assert.Equal("Cot quilts " + unique, baby["CATEGORYITEMDESCRIPTION"].ToString());
				Assert.False(Convert.ToBoolean(baby["CATEGORYITEMISDELETED"]));
			}
			finally
			{
				// Baby's user row goes again, for the other jobs.
				fixture.RunOnUserDatabase("DELETE FROM CATEGORYITEM WHERE CATEGORYITEMID = 603");
			}
		}

		/// <summary>
		/// A record keeps a rating picked by a name that was deleted and added again, through its
		/// saves, and stores the live rating's id.
		/// </summary>
		[Fact]
		public void AnOpenPatternFormKeepsARatingPickedAfterOneOfItsNameWasDeletedThroughItsSavesAndItsNextSaveStoresIt()
		{
			string keen = "Keen " + unique;
			try
			{
				run((suite, module, driver) =>
				{
					// Tools > System Tables > Ratings: the panel's Add, Keen typed, File > Save; Keen clicked, the panel's Delete, Yes,
					// File > Save; the panel's Add, Keen typed again, File > Save, File > Close.
					click(module.toolsMenuUtility.menuItemToolsSystemTablesRatings);
					IChartView ratingsTable = module.openChartsManager.currentChart;
					IDatagridView grid = ratingsTable.currentGrid;
					// addKeen adds a rating, finds the new row by its Added state, types Keen into
					// its name cell, and saves.
					Action addKeen = () =>
					{
						ratingsTable.currentInfoPanelView.buttonAdd.PerformClick();
						object id = grid.CurrentDataView.Cast<DataRowView>().Single(r => r.Row.RowState == DataRowState.Added)["RATINGID"];
						grid.CurrentCell = new DataGridCell(grid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["RATINGID"].Equals(id)), 1);
						StartTests.Find<TextBox>(grid).Single(t => t.Visible).Text = keen;
						click(module.fileMenuUtility.menuItemFileSave);
					};
					addKeen();
					grid.SetCurrentRow(grid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["RATINGNAME"].ToString() == keen));
					driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
					ratingsTable.currentInfoPanelView.buttonDelete.PerformClick();
					click(module.fileMenuUtility.menuItemFileSave);
					addKeen();
					click(module.fileMenuUtility.menuItemFileClose);
					// Two rows are named Keen, one deleted and one live; live holds the id of the
					// live one.
					string live = new Ratings().LoadByModule(6).Select("RATINGNAME = '" + keen + "'").Single(r => !Convert.ToBoolean(r["RATINGISDELETED"]))["RATINGID"].ToString();

					// File > New, a pattern rated Keen, File > Save: the form still shows Keen; its description typed, File > Save stores Keen.
					click(module.fileMenuUtility.menuItemFileNew);
					IAddEditFormView form = module.openChartsManager.currentChart.currentForm;
					form.textBoxName.Text = "Rated " + unique;
					form.comboBoxQuiltPatternRating.SelectedItem = keen;
					click(module.fileMenuUtility.menuItemFileSave);
					// After the save the rating box still shows Keen.
					Assert.Equal(keen, form.comboBoxQuiltPatternRating.SelectedItem);
					form.textBoxDescription.Text = "Rated twice " + unique;
					click(module.fileMenuUtility.menuItemFileSave);
					Assert.Equal(0, driver.Pending);
					Assert.Equal(keen, form.comboBoxQuiltPatternRating.SelectedItem);
					// The stored rating id is the live Keen's, not the deleted one's.
					Assert.Equal(live, new QuiltPatterns().Find(form.currentID)["QUILTPATTERNRATINGID"].ToString());
				});
			}
			finally
			{
				// The Keens go again, so the other jobs find the shipped ratings only (a deleted one is still read).
				fixture.RunOnUserDatabase("DELETE FROM MODULERATING WHERE MODULERATINGRATINGID IN (SELECT RATINGID FROM RATING WHERE RATINGNAME = @name); DELETE FROM RATING WHERE RATINGNAME = @name", "@name", keen);
			}
		}

		/// <summary>
		/// A wish-list entry reopened by the chart's Edit shows its rating, and OK keeps it.
		/// </summary>
		[Fact]
		public void AWishListEntryOpenedAgainByTheChartsEditShowsItsRatingAndOKKeepsIt()
		{
			run((suite, module, driver) =>
			{
				// View > My Wish List, the panel's Add: Log Cabin, Amount 2, Rating Good, Notes typed, OK.
				click(module.viewMenuUtility.menuItemViewMyWishListQuiltPattern);
				IChartView chart = module.openChartsManager.currentChart;
				driver.On<IAddEditItemView>(d =>
				{
					d.comboBoxQuiltPattern.SelectedItem = "Log Cabin";
					d.numericUpDownAmount.Value = 2;
					d.comboBoxQuiltPatternRating.SelectedItem = "Good";
					d.textBoxNotes.Text = "Wished " + unique;
					DialogDriver.Press(d, "OK");
				});
				chart.currentInfoPanelView.buttonAdd.PerformClick();

				// The entry clicked, the panel's Edit: the Rating box shows Good, and OK stores Good again.
				chart.currentGrid.SetCurrentRow(chart.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["MYWISHLISTQUILTPATTERNDESCRIPTION"].ToString() == "Wished " + unique));
				object rating = null;
				driver.On<MyWishListQuiltPatternAddEditItemView>(d => { rating = d.comboBoxQuiltPatternRating.SelectedItem; DialogDriver.Press(d, "OK"); });
				chart.currentInfoPanelView.buttonEdit.PerformClick();
				Assert.Equal(0, driver.Pending);
				// The Edit dialog showed Good.
				Assert.Equal("Good", rating);
				DataRow entry = new MyWishListQuiltPatterns().Load().Select("MYWISHLISTQUILTPATTERNDESCRIPTION = 'Wished " + unique + "'").Single();
				// Good is stored as rating 603.
				Assert.Equal(603, Convert.ToInt32(entry["MYWISHLISTQUILTPATTERNRATINGID"]));
			});
		}

		/// <summary>
		/// An amount of 150 typed into the table is stored, shown again by Edit, and kept by OK.
		/// </summary>
		[Fact]
		public void AnInventoryEntryOf150TypedInTheTableOpensAgainShowing150AndOKKeepsIt()
		{
			run((suite, module, driver) =>
			{
				// View > My Inventory, the panel's Add: Log Cabin, Amount 2, Notes typed, OK.
				click(module.viewMenuUtility.menuItemViewMyInventoryQuiltPattern);
				IChartView chart = module.openChartsManager.currentChart;
				driver.On<MyInventoryQuiltPatternAddEditItemView>(d =>
				{
					d.comboBoxQuiltPattern.SelectedItem = "Log Cabin";
					d.numericUpDownAmount.Value = 2;
					d.textBoxNotes.Text = "Stocked " + unique;
					DialogDriver.Press(d, "OK");
				});
				chart.currentInfoPanelView.buttonAdd.PerformClick();

				// 150 typed into the entry's Amount cell, File > Save; the panel's Edit shows 150, and OK stores 150 again.
				int row = chart.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["MYINVENTORYQUILTPATTERNDESCRIPTION"].ToString() == "Stocked " + unique);
				// Column 2 is the amount cell.
				chart.currentGrid.CurrentCell = new DataGridCell(row, 2);
				StartTests.Find<TextBox>(chart.currentGrid).Single(t => t.Visible).Text = "150";
				click(module.fileMenuUtility.menuItemFileSave);
				Func<DataRow> entry = () => new MyInventoryQuiltPatterns().Load().Select("MYINVENTORYQUILTPATTERNDESCRIPTION = 'Stocked " + unique + "'").Single();
				// The Save stored 150.
				Assert.Equal(150.0, Convert.ToDouble(entry()["MYINVENTORYQUILTPATTERNAMOUNT"]));
				chart.currentGrid.SetCurrentRow(chart.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["MYINVENTORYQUILTPATTERNDESCRIPTION"].ToString() == "Stocked " + unique));
				decimal shown = 0;
				driver.On<MyInventoryQuiltPatternAddEditItemView>(d => { shown = d.numericUpDownAmount.Value; DialogDriver.Press(d, "OK"); });
				chart.currentInfoPanelView.buttonEdit.PerformClick();
				Assert.Equal(0, driver.Pending);
				// The Edit dialog showed 150, and its OK left 150 stored.
				Assert.Equal(150m, shown);
				Assert.Equal(150.0, Convert.ToDouble(entry()["MYINVENTORYQUILTPATTERNAMOUNT"]));
			});
		}

		/// <summary>
		/// An import row that files its pattern under a child category still stores the row's
		/// inventory entry.
		/// </summary>
		[Fact]
		public void FileImportOfARowFilingItsPatternUnderAChildCategoryStoresTheRowsEntry()
		{
			// A row of the 40 headings whose category names its parent (Traditional Blocks) in its last field.
			string name = "Nine Patch " + unique;
			string[] row = Enumerable.Repeat("", 40).ToArray();
			row[0] = "2"; row[3] = name; row[8] = "Patchwork Press"; row[19] = "Twin"; row[24] = "Basket " + unique; row[26] = "1";
			// Field 30 names a new category, and field 35 names Traditional Blocks.
			row[30] = "Small Blocks " + unique; row[34] = "TRUE"; row[35] = "Traditional Blocks";
			string import = Path.Combine(fixture.Root, "child-" + unique + ".csv");
			File.WriteAllText(import, header() + Environment.NewLine + string.Join(",", row) + Environment.NewLine);

			run((suite, module, driver) =>
			{
				driver.On<ImportWizardForm>(w => { StartTests.Find<TextBox>(w).Single().Text = import; DialogDriver.Press(w, "Import"); });
				driver.On<Form>(f => DialogDriver.Press(f, "OK"), DialogDriver.IsMessage);
				click(module.fileMenuUtility.menuItemFileImport);
				Assert.Equal(0, driver.Pending);

				int listID = Convert.ToInt32(new MyInventoryLists().Find(new MyInventoryLists().Load(), "Basket " + unique)["MYINVENTORYLISTID"]);
				int patternID = Convert.ToInt32(new QuiltPatterns().Find(new QuiltPatterns().Load(), name)["QUILTPATTERNID"]);
				DataRow entry = liveEntries(listID).Single();
				Assert.Equal(patternID, Convert.ToInt32(entry["MYINVENTORYQUILTPATTERNQUILTPATTERNID"]));
				// The entry points at the imported pattern with amount 2.
				Assert.Equal(2m, Convert.ToDecimal(entry["MYINVENTORYQUILTPATTERNAMOUNT"]));
			});
		}

		/// <summary>
		/// An import row with two quoted fields containing commas stores each field where its
		/// heading says.
		/// </summary>
		[Fact]
		public void FileImportOfARowWithTwoQuotedFieldsHoldingCommasStoresEachFieldWhereItsHeadingSays()
		{
			string name = "Bear Paw " + unique;
			string[] row = Enumerable.Repeat("", 40).ToArray();
			// Two fields hold a comma inside double quotes, so each must be read as one field for
			// the later fields to keep their places.
			row[0] = "1"; row[1] = "\"Blue, white\""; row[3] = name; row[5] = "\"Star, block\""; row[8] = "Patchwork Press"; row[19] = "Twin";
			row[24] = "Crate " + unique; row[26] = "1";
			string import = Path.Combine(fixture.Root, "quoted-" + unique + ".csv");
			File.WriteAllText(import, header() + Environment.NewLine + string.Join(",", row) + Environment.NewLine);

			run((suite, module, driver) =>
			{
				driver.On<ImportWizardForm>(w => { StartTests.Find<TextBox>(w).Single().Text = import; DialogDriver.Press(w, "Import"); });
				driver.On<Form>(f => DialogDriver.Press(f, "OK"), DialogDriver.IsMessage);
				click(module.fileMenuUtility.menuItemFileImport);
				Assert.Equal(0, driver.Pending);

				DataRow pattern = new QuiltPatterns().Find(new QuiltPatterns().Load(), name);
				// The description is stored without the quotes.
				Assert.Equal("Star, block", pattern["QUILTPATTERNDESCRIPTION"].ToString());
				int listID = Convert.ToInt32(new MyInventoryLists().Find(new MyInventoryLists().Load(), "Crate " + unique)["MYINVENTORYLISTID"]);
				DataRow entry = liveEntries(listID).Single();
				Assert.Equal(Convert.ToInt32(pattern["QUILTPATTERNID"]), Convert.ToInt32(entry["MYINVENTORYQUILTPATTERNQUILTPATTERNID"]));
				// The entry's notes are stored without the quotes, and it points at the imported
				// pattern.
				Assert.Equal("Blue, white", entry["MYINVENTORYQUILTPATTERNDESCRIPTION"].ToString());
			});
		}

		/// <summary>
		/// Inventory and wish-list entries saved through their controllers alone are filed under
		/// the ticked category by their own ids.
		/// </summary>
		[Fact]
		public void NewListEntriesSavedThroughTheirControllersAreFiledUnderTheCheckedCategoryByTheirOwnIDs()
		{
			// A module object with module id 6 is all the controllers are given, with no suite
			// window.
			QuanoLix.easySuite.easyModules.easyModule module = new QuanoLix.easySuite.easyModules.easyModule();
			module.currentModuleID = 6;
			IAddEditItemController[] adds = { new MyInventoryQuiltPatternAddEditItemController(0, null, module), new MyWishListQuiltPatternAddEditItemController(0, null, module) };
			foreach (IAddEditItemController add in adds)
			{
				CheckedListBox categories = new CheckedListBox();
				// The controller fills the list with the module's categories, so My Quilt Patterns
				// can be ticked.
				add.LoadQuiltPatternCategoryItemsListBox(categories);
				categories.SetItemChecked(categories.Items.IndexOf("My Quilt Patterns"), true);
				ComboBox pattern = new ComboBox();
				pattern.Items.Add("Nine Patch");
				pattern.SelectedIndex = 0;
				// Save must return true for each controller.
				Assert.True(add.Save("", 1, "", "", 0, unique, categories, new CheckedListBox(), pattern, null, null));
				// One link to category 601, the My Quilt Patterns tick, filed under the entry's
				// own new id.
				Assert.Single(new ModuleItemCategoryItems().LoadByModuleItem(6, add.currentID).Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = 601"));
			}
			// Each entry is found by its controller's id and holds the unique description.
			Assert.Equal(unique, new MyInventoryQuiltPatterns().Find(adds[0].currentID)["MYINVENTORYQUILTPATTERNDESCRIPTION"].ToString());
			Assert.Equal(unique, new MyWishListQuiltPatterns().Find(adds[1].currentID)["MYWISHLISTQUILTPATTERNDESCRIPTION"].ToString());
		}

		/// <summary>
		/// Entries saved by their forms' Save are stored under their own ids and point at the
		/// chosen pattern.
		/// </summary>
		[Fact]
		public void ListEntriesSavedByTheirFormsSaveAreStoredUnderTheirOwnIDs()
		{
			run((suite, module, driver) =>
			{
				string id = newPattern(module, "Star " + unique).currentForm.currentID.ToString();
				// The forms are built directly, without a click, with the suite and module passed
				// in.
				IAddEditItemView[] forms = { new MyInventoryQuiltPatternAddEditItemView(0, 0, suite, module, null), new MyWishListQuiltPatternAddEditItemView(0, 0, suite, module, null) };
				foreach (IAddEditItemView form in forms)
				{
					form.comboBoxQuiltPattern.Items.Add("Star " + unique);
					form.comboBoxQuiltPattern.SelectedIndex = 0;
					// Save stores the entry and sets the form's currentID.
					form.Save();
				}
				// Each entry, found by its form's id, holds the pattern's id.
				Assert.Equal(id, new MyInventoryQuiltPatterns().Find(forms[0].currentID)["MYINVENTORYQUILTPATTERNQUILTPATTERNID"].ToString());
				Assert.Equal(id, new MyWishListQuiltPatterns().Find(forms[1].currentID)["MYWISHLISTQUILTPATTERNQUILTPATTERNID"].ToString());
			});
		}

		/// <summary>
		/// A table opened and closed over and over in one session still opens every time.
		/// </summary>
		[Fact]
		public void ATableOpenedAndClosedAHundredTimesInOneSessionStillOpens()
		{
			// The helper opens and closes the table with the two menu items and counts the
			// openings where the check holds; 110 means every opening showed the table.
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Ratings, File > Close, over and over: each opening shows the table.
				Assert.Equal(110, ModuleJobs.TimesShownOfAHundredAndTen(module.toolsMenuUtility.menuItemToolsSystemTablesRatings, module.fileMenuUtility.menuItemFileClose,
					() => module.openChartsManager.currentChart != null && module.openChartsManager.currentChart.Visible));
			});
		}
	}
}
