/*
 * Drives the fabrics module through its own menu items, panel buttons, dialogs, tree and grids,
 * then checks the result by reading rows back through the module's data classes or by reading the
 * files the module wrote. Most jobs are lambdas handed to run, which passes the shared fixture and
 * module id 5 to ModuleJobs.Run, and the job receives the suite form, the module and a
 * DialogDriver. A dialog a click will bring up is answered before that click: driver.On registers
 * a handler for a form of a given type, optionally narrowed by a predicate, and several handlers
 * can be chained. Asserting driver.Pending is 0 shows every registered answer was used. Names a
 * job stores carry the per-instance unique suffix, so the filter strings that read rows back find
 * only this job's rows in the database the jobs share.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easyFabrics;
using QuanoLix.easySuite.easyModules.easyFabrics.ConfigDAO;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.AddEditItemController;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.ExportController;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.ImportController;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.InfoPanelController;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.MenuUtility;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.FindReplaceView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.MoveRowView;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.SortView;
using QuanoLix.easySuite.Tests.Database;
using QuanoLix.easySuite.Tests.Shell;
using Xunit;

namespace QuanoLix.easySuite.Tests.easyFabrics
{
	/// <summary>
	/// easyFabrics' jobs as a user runs them: the suite starts on the module (as a trial), and the module's own menu
	/// items, panel buttons and dialogs are used on its tree and charts, on databases made from schema/*.sql; what a
	/// job saves is read back through the module's data classes, and the files it writes are read.
	/// </summary>
	[Collection("Database")]
	public class FabricJobTests
	{
		/// <summary>
		/// The collection fixture of the Database collection, shared by every test in it. Its Root
		/// is the folder the import and export files are written into, and RunOnUserDatabase runs
		/// raw SQL on the user's database to remove rows a job must not leave behind for the
		/// others.
		/// </summary>
		private readonly DatabaseFixture fixture;
		/// <summary>
		/// Six hex characters of a new GUID. xUnit builds a new instance of the class for each
		/// test, so every test gets its own suffix. It is appended to the names a job stores, e.g.
		/// "Lagoon a1b2c3", so that a Select on that name matches this job's row and never a row an
		/// earlier job left in the shared database.
		/// </summary>
		private readonly string unique = Guid.NewGuid().ToString("N").Substring(0, 6);

		/// <summary>
		/// xUnit injects the collection fixture here. Tests of one collection do not run in
		/// parallel with each other, so these jobs take turns on one set of databases and one
		/// suite.
		/// </summary>
		public FabricJobTests(DatabaseFixture fixture)
		{
			this.fixture = fixture;
		}

		/// <summary>
		/// A fabric made with File &gt; New on a shipped line and maker: the saved row must carry
		/// both names, the tree must file it under the category ticked, and Tools &gt; Delete
		/// Fabric on its tree node must flag it deleted and drop the node.
		/// </summary>
		[Fact]
		public void FabricIsAddedFromANewChartFiledInTheTreeAndDeleted()
		{
			run((suite, module, driver) =>
			{
				TreeView tree = module.availableFabricsPanelView.currentTreeViewView;
				// Single throws unless exactly one top-level node has this text, so the job also
				// fails if the tree lists the category twice.
				TreeNode cottons = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Cottons");
				// A shipped fabric is already under Cottons before anything is changed, which
				// shows the tree was built from the database at the module's start.
				Assert.Contains("Meadow Solids Snow", cottons.Nodes.Cast<TreeNode>().Select(n => n.Text));

				// File > New opens a fresh fabric form, and the chart that holds it becomes the
				// manager's currentChart, which is read on the next line.
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentForm.textBoxName.Text = "Lagoon " + unique;
				chart.currentForm.textBoxUrl.Text = "http://127.0.0.1:8790/fabrics/lagoon";
				// The maker is picked before the line, so the line combo is set while the maker's
				// lines are the ones on offer.
				chart.currentForm.comboBoxFabricManufacturer.SelectedItem = "Riverbend Mills";
				chart.currentForm.comboBoxFabricLine.SelectedItem = "Island Batiks";
				CheckedListBox categories = chart.currentForm.checkedListBoxFabricCategoryItems;
				// IndexOf finds the category's position in the list by its text; a name missing
				// from the list would give -1 and SetItemChecked would throw, failing the job at
				// this line.
				categories.SetItemChecked(categories.Items.IndexOf("Batiks"), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				// A fabric of the user on a shipped line gets the line's name and maker with it.
				DataRow saved = new Fabrics().Load().Select("FABRICNAME = 'Lagoon " + unique + "'").Single();
				// Both names are read from the stored row Load returns, not from the form, so they
				// show what the save wrote for the fabric's line and maker.
				Assert.Equal("Island Batiks", saved["LINENAME"].ToString());
				Assert.Equal("Riverbend Mills", saved["MANUFACTURERNAME"].ToString());
				// The node is looked for under Batiks, the category ticked on the form, not under
				// any maker or line node.
				TreeNode batiks = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Batiks");
				TreeNode node = batiks.Nodes.Cast<TreeNode>().Single(n => n.Text == "Lagoon " + unique);

				// Setting SelectedNode in code stands for the user's click on the node; Delete
				// Fabric acts on the node selected.
				tree.SelectedNode = node;
				// The confirmation appears while the menu click is still running, so its Yes has
				// to be registered first; IsMessage keeps the handler from answering any other
				// form.
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsDeleteFabric.PerformClick();
				// Deletion is a flag, not a removal: the row is still found by its id and its
				// FABRICISDELETED field is true.
				Assert.True(Convert.ToBoolean(new Fabrics().Find(Convert.ToInt32(saved["FABRICID"]))["FABRICISDELETED"]));
				// SelectMany walks the children of every top-level node, so the fabric must be
				// gone from all of them, not just from Batiks.
				Assert.DoesNotContain("Lagoon " + unique, tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Select(n => n.Text));
			});
		}

		/// <summary>
		/// File &gt; Save reached through the menu a maximized chart shows must be enabled and must
		/// store the fabric typed into that chart.
		/// </summary>
		[Fact]
		public void FileSaveOnAMaximizedFabricChartSavesItsChange()
		{
			run((suite, module, driver) =>
			{
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				// A maximized chart shows (under Mono) a copy of the suite's menus made when it was maximized.
				chart.WindowState = FormWindowState.Maximized;
				// DoEvents lets the window state change be processed before the menu the suite
				// form shows is read.
				Application.DoEvents();
				// ActiveMenu is a non-public property of Form, so it is reached by reflection with
				// NonPublic and Instance flags.
				System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
				// shown reads the suite form's ActiveMenu each time it is called and finds the
				// top-level item by its exact text, so it always returns an item of the menu shown
				// at that moment, not one captured earlier.
				Func<string, MenuItem> shown = text => ((Menu)typeof(Form).GetProperty("ActiveMenu", flags).GetValue(suite, null))
					.MenuItems.Cast<MenuItem>().Single(m => m.Text == text);
				chart.currentForm.textBoxName.Text = "Tall " + unique;
				chart.currentForm.textBoxUrl.Text = "http://127.0.0.1:8790/fabrics/tall";
				CheckedListBox categories = chart.currentForm.checkedListBoxFabricCategoryItems;
				categories.SetItemChecked(categories.Items.IndexOf("Cottons"), true);

				// The File menu shown, opened as a click opens it, offers Save, and Save stores the fabric.
				typeof(MenuItem).GetMethod("PerformPopup", flags).Invoke(shown("&File"), null);
				// Save is found in the shown File menu by its text, ampersand included, not taken
				// from the module's own menu utility, so the job checks the item the user would
				// click.
				MenuItem save = shown("&File").MenuItems.Cast<MenuItem>().Single(m => m.Text == "&Save");
				// A disabled Save in the shown copy fails here, before any click, separating a
				// stale menu from a save that stores nothing.
				Assert.True(save.Enabled);
				save.PerformClick();
				// Single means exactly one stored fabric has the name, so the click both reached
				// the save and did not store the fabric twice.
				Assert.Single(new Fabrics().Load().Select("FABRICNAME = 'Tall " + unique + "'"));
				// Restored, so the size a new chart opens at (remembered at the close) stays the one the other jobs read.
				chart.WindowState = FormWindowState.Normal;
			});
		}

		/// <summary>
		/// Two cases: a fabric saved with no line is still filed in the tree under its ticked
		/// category beside the shipped fabrics, and File &gt; Save All refuses a new fabric that
		/// has a URL but no name.
		/// </summary>
		[Fact]
		public void FabricWithNoLineStaysInTheTreeAndSaveAllChecksAFabricsRequiredFields()
		{
			run((suite, module, driver) =>
			{
				// A fabric saved with no line (so with no maker) is filed with the category's other fabrics.
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentForm.textBoxName.Text = "Loose " + unique;
				chart.currentForm.textBoxUrl.Text = "http://127.0.0.1:8790/fabrics/loose";
				CheckedListBox categories = chart.currentForm.checkedListBoxFabricCategoryItems;
				categories.SetItemChecked(categories.Items.IndexOf("Cottons"), true);
				// No maker or line is picked on this form, so the fabric is stored with neither.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				TreeNode cottons = module.availableFabricsPanelView.currentTreeViewView.Nodes.Cast<TreeNode>().Single(n => n.Text == "Cottons");
				// The fabric with no line must show under Cottons next to the shipped fabric
				// checked on the next line.
				Assert.Contains("Loose " + unique, cottons.Nodes.Cast<TreeNode>().Select(n => n.Text));
				Assert.Contains("Meadow Solids Snow", cottons.Nodes.Cast<TreeNode>().Select(n => n.Text));

				// Typing only a URL marks a new fabric changed; File > Save All then asks for its name and saves nothing.
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				// A second File > New gives a new chart, so chart is read again; the first form
				// stays open, saved.
				chart = module.openChartsManager.currentChart;
				chart.currentForm.textBoxUrl.Text = "http://127.0.0.1:8790/fabrics/nameless-" + unique;
				// IsDirty shows the URL alone marked the form changed, so Save All has this form
				// to save and must check it.
				Assert.True(chart.currentForm.IsDirty);
				// OK answers the message that asks for the name; it is registered before Save All
				// because the message is shown during that click.
				driver.On<Form>(f => DialogDriver.Press(f, "OK"), DialogDriver.IsMessage);
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// Pending 0 shows the message did appear, so Save All stopped at the missing name.
				Assert.Equal(0, driver.Pending);
				// The unnamed fabric can only be looked for by its URL; Empty shows nothing was
				// stored for it.
				Assert.Empty(new Fabrics().Load().Select("FABRICURL = 'http://127.0.0.1:8790/fabrics/nameless-" + unique + "'"));

				// Two No answers are left registered for save questions asked after the job body
				// returns, so neither open form is stored then.
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
			});
		}

		/// <summary>
		/// Inventory and wish-list entries are added, then edited by a double click or by Tools
		/// &gt; Edit Fabric, and an inventory entry is deleted by Tools &gt; Delete Fabric; each
		/// change is read back after File &gt; Save.
		/// </summary>
		[Fact]
		public void InventoryAndWishListEntriesAreEditedAndDeleted()
		{
			run((suite, module, driver) =>
			{
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				// NonPublic | Instance reaches the protected OnClick and OnDoubleClick of Control.
				System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
				// mouse calls the named protected handler on the single tile panel whose name
				// starts with linkPanel_, raising the same event a real click or double click
				// would. Single assumes the chart shows exactly one tile, which holds while the
				// list is new and has one entry.
				Action<IChartView, string> mouse = (c, name) => typeof(Control).GetMethod(name, flags).Invoke(
					StartTests.Find<Panel>(c.currentLinksView).Single(p => p.Name.StartsWith("linkPanel_")), new object[] { EventArgs.Empty });

				((ViewMenu)module.viewMenuUtility).menuItemViewMyInventoryFabric.PerformClick();
				// View > My Inventory Fabrics opens the inventory chart, which becomes
				// currentChart.
				IChartView chart = module.openChartsManager.currentChart;
				// The list dialog answers the panel's Add on the next line; the entry dialog
				// registered after it answers OpenAddEditItem.
				driver.On<MyInventoryListAddEditItemView>(v => { v.textBoxName.Text = "Bin " + unique; DialogDriver.Press(v, "OK"); });
				// The handler is called directly with this as sender, as a button click would call
				// it.
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// The rating is picked by its exact text through FindStringExact, so the index
				// does not depend on the order of the ratings list.
				driver.On<MyInventoryFabricAddEditItemView>(v => { v.numericUpDownAmount.Value = 2.5m; v.comboBoxFabricRating.SelectedIndex = v.comboBoxFabricRating.FindStringExact("4 Stars"); DialogDriver.Press(v, "OK"); });
				chart.currentLinksView.OpenAddEditItem("Add", 1);
				// The save stores both the new list and its entry.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// The list is found by its unique name, giving the id its entries point to.
				DataRow list = new MyInventoryLists().Load().Select("MYINVENTORYLISTNAME = 'Bin " + unique + "'").Single();
				// entry re-reads the inventory table on each call, so each assert below sees what
				// the latest save stored; Single holds because the new list has one entry.
				Func<DataRow> entry = () => new MyInventoryFabrics().Load().Select("MYINVENTORYFABRICMYINVENTORYLISTID = " + list["MYINVENTORYLISTID"]).Single();

				// A double click on the entry edits it: the dialog shows its amount and rating, and OK keeps the rating.
				string shown = "";
				// The handler first records what the dialog shows, then changes the amount, so the
				// assert below checks the values loaded from the stored entry, not what the job
				// typed.
				driver.On<MyInventoryFabricAddEditItemView>(v => { shown = v.numericUpDownAmount.Value + " " + v.comboBoxFabricRating.Text; v.numericUpDownAmount.Value = 5; DialogDriver.Press(v, "OK"); });
				mouse(chart, "OnDoubleClick");
				// "2.5 4 Stars" is the decimal Value and the rating text joined by a space, i.e.
				// the 2.5m and 4 Stars set when the entry was added.
				Assert.Equal("2.5 4 Stars", shown);
				// The double click's OK must have stored the new amount of 5 through the save in
				// the handler's dialog.
				Assert.Equal(5.0, Convert.ToDouble(entry()["MYINVENTORYFABRICAMOUNT"]));
				// Only the amount was changed, so the rating id must still be 504, the id stored
				// for the 4 Stars picked at the add.
				Assert.Equal("504", entry()["MYINVENTORYFABRICRATINGID"].ToString());

				// With the entry selected, Tools > Delete Fabric deletes it.
				mouse(chart, "OnClick");
				Assert.True(tools.menuItemToolsDeleteFabric.Enabled);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				// Delete Fabric acts on the selected entry; Yes to its confirmation was registered
				// just before.
				tools.menuItemToolsDeleteFabric.PerformClick();
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// The entry is still found after the save, flagged deleted rather than removed.
				Assert.True(Convert.ToBoolean(entry()["MYINVENTORYFABRICISDELETED"]));

				// A wish-list entry is edited with Tools > Edit Fabric.
				((ViewMenu)module.viewMenuUtility).menuItemViewMyWishListFabric.PerformClick();
				chart = module.openChartsManager.currentChart;
				driver.On<MyWishListListAddEditItemView>(v => { v.textBoxName.Text = "Wants " + unique; DialogDriver.Press(v, "OK"); });
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// The new list is saved before its entry is added.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				driver.On<MyWishListFabricAddEditItemView>(v => { v.numericUpDownAmount.Value = 2; v.comboBoxFabricRating.SelectedIndex = v.comboBoxFabricRating.FindStringExact("4 Stars"); DialogDriver.Press(v, "OK"); });
				chart.currentLinksView.OpenAddEditItem("Add", 1);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// The tile is clicked so Tools > Edit Fabric has a selected entry to open.
				mouse(chart, "OnClick");
				driver.On<MyWishListFabricAddEditItemView>(v => { v.numericUpDownAmount.Value = 4; DialogDriver.Press(v, "OK"); });
				// Edit Fabric opens the wish-list entry dialog, answered by the handler registered
				// just before with an amount of 4.
				tools.menuItemToolsEditFabric.PerformClick();
				// Pending 0 shows Edit Fabric did open the entry's dialog.
				Assert.Equal(0, driver.Pending);
				// The edit enables File > Save, which writes it.
				Assert.True(module.fileMenuUtility.menuItemFileSave.Enabled);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				DataRow wishes = new MyWishListLists().Load().Select("MYWISHLISTLISTNAME = 'Wants " + unique + "'").Single();
				DataRow wish = new MyWishListFabrics().Load().Select("MYWISHLISTFABRICMYWISHLISTLISTID = " + wishes["MYWISHLISTLISTID"]).Single();
				// The amount stored is the 4 typed in the edit.
				Assert.Equal(4.0, Convert.ToDouble(wish["MYWISHLISTFABRICAMOUNT"]));
				// The rating is untouched by the edit, so it stays at 504, the id of the 4 Stars
				// picked at the add.
				Assert.Equal("504", wish["MYWISHLISTFABRICRATINGID"].ToString());
				// A double click edits it too.
				driver.On<MyWishListFabricAddEditItemView>(v => { v.numericUpDownAmount.Value = 6; DialogDriver.Press(v, "OK"); });
				// A double click on the same tile opens the entry too; the handler sets the amount
				// to 6.
				mouse(chart, "OnDoubleClick");
				// Pending 0 shows the double click opened the dialog.
				Assert.Equal(0, driver.Pending);
				Assert.True(module.fileMenuUtility.menuItemFileSave.Enabled);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// The stored amount is now the 6 typed at the double click.
				Assert.Equal(6.0, Convert.ToDouble(new MyWishListFabrics().Load().Select("MYWISHLISTFABRICMYWISHLISTLISTID = " + wishes["MYWISHLISTLISTID"]).Single()["MYWISHLISTFABRICAMOUNT"]));
			});
		}

		/// <summary>
		/// An inventory entry whose own id equals a fabric's id must not be confused with the entry
		/// of that fabric: Tools &gt; Edit Fabric must open the entry that is of the fabric.
		/// </summary>
		[Fact]
		public void AnInventoryEntryAddedWhereAnotherEntrysIDIsItsFabricsIsTheOneToolsEditOpens()
		{
			run((suite, module, driver) =>
			{
				// View > My Inventory Fabrics and a new list; on it entries of 2 added, and fabrics, till an entry's id is a
				// fabric's (the ids of both count up from 500001).
				((ViewMenu)module.viewMenuUtility).menuItemViewMyInventoryFabric.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				driver.On<MyInventoryListAddEditItemView>(v => { v.textBoxName.Text = "Bin " + unique; DialogDriver.Press(v, "OK"); });
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// Fabrics are added straight through the data class, outside the module's charts,
				// so their ids can be steered.
				Fabrics fabrics = new Fabrics();
				DataTable table = fabrics.Load();
				// fabric starts at -1 and entry at 0, so the loop runs at least once and its first
				// pass adds a fabric, since -1 is below 0.
				int fabric = -1, entry = 0;
				// Each pass adds a row to whichever sequence is behind, so the two ids climb in
				// turn until equal; e.g. fabric 500002 and entry 500001 add an entry, giving
				// 500002, and the loop ends.
				while (fabric != entry)
				{
					// A fabric is added while the fabric id is below the entry id.
					if (fabric < entry)
					{
						// The name takes the row count as well as unique, so each fabric added in
						// the loop has a different name; Add and Save must both return true.
						Assert.True(fabrics.Add(table, 1, "Twin " + unique + table.Rows.Count, "", "", 0, 0, "", "") && fabrics.Save(table));
						// The id is read from the last row after Save, so it is the stored id of
						// the fabric just added.
						fabric = Convert.ToInt32(table.Rows[table.Rows.Count - 1]["FABRICID"]);
					}
					else
					{
						// Adds an entry of fabric 1 with amount 2 through the links view; Add must
						// return true.
						Assert.True(chart.currentLinksView.Add(1, 2, 0, 0, 0, ""));
						// CurrentID is the id of the entry just added, compared with the fabric id
						// on the next pass.
						entry = chart.currentLinksView.CurrentID;
					}
				}

				// An entry of 3 of that fabric added: Tools > Edit Fabric opens it, not the entry whose id is the fabric's.
				chart.currentLinksView.Add(fabric, 3, 0, 0, 0, "");
				string shown = "";
				// The handler records the amount shown; 3 means the new entry of the fabric was
				// opened, 2 would mean the entry whose own id equals the fabric's was opened.
				driver.On<MyInventoryFabricAddEditItemView>(v => { shown = v.numericUpDownAmount.Value.ToString(); DialogDriver.Press(v, "OK"); });
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsEditFabric.PerformClick();
				// "3" is the amount of the entry added of the fabric just above.
				Assert.Equal("3", shown);
				// The list and its entries are saved before the job ends.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
			});
		}

		/// <summary>
		/// After a save that rebuilds the tree, no node is picked, so the Available panel's Delete
		/// must ask and then delete nothing, not the fabric that was picked before the rebuild.
		/// </summary>
		[Fact]
		public void ThePanelsDeleteAfterASaveThatReloadsTheTreeTakesNoFabricNotShownPicked()
		{
			run((suite, module, driver) =>
			{
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentForm.textBoxName.Text = "Shoal " + unique;
				chart.currentForm.textBoxUrl.Text = "http://127.0.0.1:8790/fabrics/shoal";
				CheckedListBox categories = chart.currentForm.checkedListBoxFabricCategoryItems;
				categories.SetItemChecked(categories.Items.IndexOf("Batiks"), true);
				// The new fabric is stored first so it can be found and picked in the tree.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				TreeView tree = module.availableFabricsPanelView.currentTreeViewView;
				// The fabric is picked under Batiks before the tree is rebuilt.
				tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Batiks").Nodes.Cast<TreeNode>().Single(n => n.Text == "Shoal " + unique);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesCategoryItems.PerformClick();
				driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = "Ash " + unique; DialogDriver.Press(v, "OK"); });
				// The panel's Add of the chart in front, the Category Items table, adds a category
				// item answered by the handler above.
				module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// This save stores the category item and rebuilds the tree, leaving no node
				// picked.
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				// The Save builds the tree anew, with no node picked: the panel's Delete asks and deletes nothing.
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				// The panel's Delete handler is called directly, as its button would call it.
				module.availableFabricsPanelView.currentInfoPanelView.buttonDelete_Click(this, EventArgs.Empty);
				// Pending 0 shows the confirmation was still asked and answered Yes.
				Assert.Equal(0, driver.Pending);
				// Even after Yes, the fabric picked before the rebuild is stored live.
				Assert.False(Convert.ToBoolean(new Fabrics().Load().Select("FABRICNAME = 'Shoal " + unique + "'").Single()["FABRICISDELETED"]));
			});
		}

		/// <summary>
		/// A fabric picked in the tree after a category was picked and a chart opened and closed
		/// must be the one Tools &gt; Edit Fabric opens and Tools &gt; Delete Fabric asks about.
		/// </summary>
		[Fact]
		public void AFabricPickedInTheTreeAfterACategoryIsEditedAndDeletedWithTheToolsMenu()
		{
			run((suite, module, driver) =>
			{
				// Cottons picked and a chart opened and closed: the menus are set for a category.
				TreeView tree = module.availableFabricsPanelView.currentTreeViewView;
				// Cottons is picked as a category node, not a fabric.
				TreeNode cottons = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Cottons");
				// Picking the category sets up the menus for a category pick, the state the rest
				// of the job starts from.
				tree.SelectedNode = cottons;
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				((ViewMenu)module.viewMenuUtility).menuItemViewFabricsByCategory.PerformClick();
				// File > Close closes the chart just opened; the tree keeps its pick of Cottons.
				module.fileMenuUtility.menuItemFileClose.PerformClick();

				// A fabric then picked (as with the arrow keys) is opened by Tools > Edit Fabric and asked about by Delete Fabric.
				tree.SelectedNode = cottons.Nodes.Cast<TreeNode>().Single(n => n.Text == "Meadow Solids Snow");
				// Edit Fabric opens the picked fabric's form as a new chart.
				tools.menuItemToolsEditFabric.PerformClick();
				// The null-conditional lets a missing chart fail the Equal with null instead of
				// throwing, so a failure names the wrong result.
				Assert.Equal("Meadow Solids Snow", module.openChartsManager.currentChart?.currentForm.textBoxName.Text);
				// The form is closed before Delete Fabric so that menu item acts on the tree's
				// pick again.
				module.fileMenuUtility.menuItemFileClose.PerformClick();
				string asked = "";
				// The message text is read before No is pressed, so the assert can check the
				// question names the fabric; MessageText is the shared helper of another job
				// class.
				driver.On<Form>(f => { asked = JobsTests.MessageText(f); DialogDriver.Press(f, "No"); }, DialogDriver.IsMessage);
				// No is pressed, so nothing is deleted and the shipped fabric stays for the other
				// jobs.
				tools.menuItemToolsDeleteFabric.PerformClick();
				// The question must name the fabric, not the category picked before.
				Assert.Contains("Meadow Solids Snow", asked);
			});
		}

		/// <summary>
		/// A new category is added, then on the By Category chart a shipped fabric is added to it;
		/// File &gt; Save All must store that fabric's link to the category.
		/// </summary>
		[Fact]
		public void SaveAllStoresAFabricAddedOnTheByCategoryChart()
		{
			run((suite, module, driver) =>
			{
				// The category dialog is answered before Tools > Add Category is clicked.
				driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = "Flannels " + unique; DialogDriver.Press(v, "OK"); });
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsAddCategory.PerformClick();
				((ViewMenu)module.viewMenuUtility).menuItemViewFabricsByCategory.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				// Setting the chart's combo to the new category makes the Add that follows link to
				// it.
				chart.currentInfoPanelView.comboBox.SelectedItem = "Flannels " + unique;
				// The fabric is picked by name in the dialog's list.
				driver.On<CategoryItemFabricAddEditItemView>(v => { v.listBoxFabrics.SelectedItem = "Meadow Solids Charcoal"; DialogDriver.Press(v, "OK"); });
				// The button's PerformClick runs its click as a user's click would.
				chart.currentInfoPanelView.buttonAdd.PerformClick();
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// Pending 0 shows both dialogs were answered.
				Assert.Equal(0, driver.Pending);
				// The category's id is read from the stored category items by its unique name.
				string flannels = new CategoryItems().Load().Select("CATEGORYITEMNAME = 'Flannels " + unique + "'").Single()["CATEGORYITEMID"].ToString();
				// The link row is found by module id 5, the shipped fabric's id and the new
				// category's id; Single means exactly one such link row was stored.
				Assert.Single(new ModuleItemCategoryItems().Load().Select("MODULEITEMCATEGORYITEMMODULEID = 5 AND MODULEITEMCATEGORYITEMMODULEITEMID = " + new Fabrics().Load().Select("FABRICNAME = 'Meadow Solids Charcoal'").Single()["FABRICID"] + " AND MODULEITEMCATEGORYITEMCATEGORYITEMID = " + flannels));
			});
		}

		/// <summary>
		/// A category is added from the Tools menu and renamed with Tools &gt; Edit Category, then
		/// the By Category and By Keyword charts are opened and the item each combo shows is
		/// checked.
		/// </summary>
		[Fact]
		public void CategoryIsAddedFromTheAvailablePanelAndItsFabricsAndAKeywordsFabricsOpenInCharts()
		{
			run((suite, module, driver) =>
			{
				driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = "Flannels " + unique; DialogDriver.Press(v, "OK"); });
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsAddCategory.PerformClick();
				// Pending 0 shows the add dialog appeared and was answered.
				Assert.Equal(0, driver.Pending);
				// The new category shows as a top-level node of the tree.
				Assert.Contains("Flannels " + unique, module.availableFabricsPanelView.currentTreeViewView.Nodes.Cast<TreeNode>().Select(n => n.Text));
				// One category item of that name is stored.
				Assert.Single(new CategoryItems().Load().Select("CATEGORYITEMNAME = 'Flannels " + unique + "'"));

				// Tools > Edit Category renames the category selected in the tree, there too.
				TreeView tree = module.availableFabricsPanelView.currentTreeViewView;
				// The category is picked in the tree; Edit Category acts on the pick.
				tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Flannels " + unique);
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				// The assert shows picking the category node enabled Edit Category.
				Assert.True(tools.menuItemToolsEditCategory.Enabled);
				driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = "Wools " + unique; DialogDriver.Press(v, "OK"); });
				// The edit dialog is answered with the new name registered on the line above.
				tools.menuItemToolsEditCategory.PerformClick();
				Assert.Equal(0, driver.Pending);
				// The tree shows the new name straight after the edit.
				Assert.Contains("Wools " + unique, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));

				((ViewMenu)module.viewMenuUtility).menuItemViewFabricsByCategory.PerformClick();
				// View Fabrics By Category opens a chart of this type.
				Assert.Equal(IChartView.ChartTypes.CategoryItemFabricsChart, module.openChartsManager.currentChart.CurrentChartType);

				// Viewing the fabrics of the category selected in the tree shows that category.
				tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Cottons");
				// The menu's Click handler is called directly with this as sender; it opens the
				// chart on the category picked in the tree.
				tools.menuItemToolsViewCategoryItemFabrics_Click(this, EventArgs.Empty);
				// The combo shows Cottons, the category picked just before.
				Assert.Equal("Cottons", module.openChartsManager.currentChart.currentInfoPanelView.comboBox.SelectedItem);

				// The keyword chart opens on one of this module's keywords.
				tools.menuItemToolsViewKeywordFabrics_Click(this, EventArgs.Empty);
				// IsType checks the exact view type, not an interface.
				Assert.IsType<KeywordFabricsChartView>(module.openChartsManager.currentChart);
				// Floral is the keyword the chart opens on, the one the job takes as this module's
				// first.
				Assert.Equal("Floral", module.openChartsManager.currentChart.currentInfoPanelView.comboBox.SelectedItem);
			});
		}

		/// <summary>
		/// A keyword is added in the Keywords table and saved, then the By Keyword chart on it has
		/// a fabric added; File &gt; Save must store the fabric's link to the keyword, and the add
		/// dialog must keep its OK button clear of the preview.
		/// </summary>
		[Fact]
		public void AFabricAddedOnTheKeywordChartIsStoredByFileSave()
		{
			run((suite, module, driver) =>
			{
				// A keyword added in the Keywords table and saved; View Fabrics By Keyword, the keyword chosen, Add, a
				// fabric picked, OK; File > Save.
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				tools.menuItemToolsSystemTablesKeywords.PerformClick();
				string keyword = "Paisley " + unique;
				driver.On<KeywordAddEditItemView>(v => { v.textBoxName.Text = keyword; DialogDriver.Press(v, "OK"); });
				// The Add of the chart in front, the Keywords table.
				module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// The keyword is saved before the keyword chart is opened, so the chart can list
				// it.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// The keyword chart is opened through its Click handler called directly.
				tools.menuItemToolsViewKeywordFabrics_Click(this, EventArgs.Empty);
				IChartView chart = module.openChartsManager.currentChart;
				// The combo is set to the new keyword, so the Add links to it.
				chart.currentInfoPanelView.comboBox.SelectedItem = keyword;
				// fabric records the name picked in the dialog, since the job picks by position.
				string fabric = null;
				// okInView records the layout check made while the dialog is open.
				bool okInView = false;
				driver.On<KeywordFabricAddEditItemView>(v =>
				{
					// Bottom below Top means the picture ends above the top edge of OK, so the two
					// do not overlap.
					okInView = v.pictureBox.Bottom < v.buttonOK.Top;
					// Index 0 is whatever fabric the list shows first; its name is recorded for
					// the check below, so no fabric name is fixed.
					v.listBoxFabrics.SelectedIndex = 0;
					fabric = v.listBoxFabrics.SelectedItem.ToString();
					DialogDriver.Press(v, "OK");
				});
				chart.currentInfoPanelView.buttonAdd.PerformClick();
				// Pending 0 shows the add dialog opened.
				Assert.Equal(0, driver.Pending);
				// The message is shown only if the assert fails.
				Assert.True(okInView, "the preview leaves OK in view");

				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// The keyword id is read by its unique name.
				int keywordID = Convert.ToInt32(new Keywords().Load().Select("KEYWORDNAME = '" + keyword + "'").Single()["KEYWORDID"]);
				// LoadByKeyword returns the fabrics linked to the keyword; the fabric picked must
				// be among them after File > Save.
				Assert.Single(new Fabrics().LoadByKeyword(keywordID).Select("FABRICNAME = '" + fabric + "'"));
			});
		}

		/// <summary>
		/// On the By Keyword chart a fabric's tile is clicked and the panel's Delete confirmed;
		/// after File &gt; Save the fabric must no longer be linked to the keyword.
		/// </summary>
		[Fact]
		public void TheKeywordChartsDeleteTakesTheFabricClicked()
		{
			run((suite, module, driver) =>
			{
				// View Fabrics By Keyword (Floral), Add, a fabric picked, OK, File > Save; its tile clicked, the panel's
				// Delete, Yes, File > Save.
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsViewKeywordFabrics_Click(this, EventArgs.Empty);
				IChartView chart = module.openChartsManager.currentChart;
				int fabricID = 0;
				// Index 1 is picked, and the dialog's currentID is read after the pick, giving the
				// fabric's id for finding its tile later.
				driver.On<KeywordFabricAddEditItemView>(v => { v.listBoxFabrics.SelectedIndex = 1; fabricID = v.currentID; DialogDriver.Press(v, "OK"); });
				chart.currentInfoPanelView.buttonAdd.PerformClick();
				// The link is saved before it is deleted, so the delete removes a stored link.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// linkPanel_Click is called with the tile as sender, as a real click would, so the
				// chart knows which tile was clicked.
				chart.currentLinksView.linkPanel_Click(chart.currentLinksView.FindPanel(fabricID), EventArgs.Empty);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				// The Delete acts on the clicked tile; Yes was registered on the line above.
				chart.currentInfoPanelView.buttonDelete.PerformClick();
				// Pending 0 shows the confirmation was asked.
				Assert.Equal(0, driver.Pending);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// The info panel's currentID is the keyword the chart shows; the fabric must not
				// be among the fabrics linked to it.
				Assert.Empty(new Fabrics().LoadByKeyword(chart.currentInfoPanelView.currentID).Select("FABRICID = " + fabricID));
			});
		}

		/// <summary>
		/// On the By Category chart of a new category, a fabric is added, saved, then its tile is
		/// clicked and the panel's Delete confirmed; after File &gt; Save the fabric must no longer
		/// be in the category.
		/// </summary>
		[Fact]
		public void TheCategoryChartsDeleteTakesTheFabricClicked()
		{
			run((suite, module, driver) =>
			{
				// Tools > Add Category, View Fabrics By Category on it, Add, a fabric picked, OK, File > Save; its tile
				// clicked, the panel's Delete, Yes, File > Save.
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				string category = "Voiles " + unique;
				driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = category; DialogDriver.Press(v, "OK"); });
				tools.menuItemToolsAddCategory.PerformClick();
				TreeView tree = module.availableFabricsPanelView.currentTreeViewView;
				// The new category is picked in the tree, so the chart opened next shows it.
				tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == category);
				// The chart is opened through its Click handler, called directly; it reads the
				// tree's pick.
				tools.menuItemToolsViewCategoryItemFabrics_Click(this, EventArgs.Empty);
				IChartView chart = module.openChartsManager.currentChart;
				int fabricID = 0;
				// Index 0 is the first fabric the list offers; its id is read from the dialog
				// after the pick.
				driver.On<CategoryItemFabricAddEditItemView>(v => { v.listBoxFabrics.SelectedIndex = 0; fabricID = v.currentID; DialogDriver.Press(v, "OK"); });
				chart.currentInfoPanelView.buttonAdd.PerformClick();
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// The add is checked to be stored before the delete, so the Empty at the end shows
				// a delete took effect and not that the add never did.
				Assert.Single(new Fabrics().LoadByCategoryItem(chart.currentInfoPanelView.currentID).Select("FABRICID = " + fabricID));
				// A click on the added fabric's tile, found by its id.
				chart.currentLinksView.linkPanel_Click(chart.currentLinksView.FindPanel(fabricID), EventArgs.Empty);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				chart.currentInfoPanelView.buttonDelete.PerformClick();
				// Pending 0 shows the confirmation was asked.
				Assert.Equal(0, driver.Pending);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// The same query as before the delete must now return no row.
				Assert.Empty(new Fabrics().LoadByCategoryItem(chart.currentInfoPanelView.currentID).Select("FABRICID = " + fabricID));
			});
		}

		/// <summary>
		/// On both a By Category and a By Keyword chart, a fabric's tile is clicked and the panel's
		/// Edit pressed; the fabric form that opens must be of that fabric.
		/// </summary>
		[Fact]
		public void TheEditOfTheCategoryAndKeywordChartsOpensTheFormOfTheFabricPickedThere()
		{
			run((suite, module, driver) =>
			{
				// View Fabrics By Category of a category added and View Fabrics By Keyword (Floral), on each Add, a fabric
				// picked, OK, File > Save; its tile clicked, the panel's Edit: the fabric's form opens.
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				string category = "Lawns " + unique;
				driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = category; DialogDriver.Press(v, "OK"); });
				tools.menuItemToolsAddCategory.PerformClick();
				TreeView tree = module.availableFabricsPanelView.currentTreeViewView;
				// The new category is picked in the tree so the By Category chart opens on it.
				tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == category);
				tools.menuItemToolsViewCategoryItemFabrics_Click(this, EventArgs.Empty);
				// The category chart is kept, since opening the keyword chart later changes
				// currentChart.
				IChartView byCategory = module.openChartsManager.currentChart;
				int categoryFabricID = 0, keywordFabricID = 0;
				// Index 0 is picked in the category dialog, and its id kept.
				driver.On<CategoryItemFabricAddEditItemView>(v => { v.listBoxFabrics.SelectedIndex = 0; categoryFabricID = v.currentID; DialogDriver.Press(v, "OK"); });
				byCategory.currentInfoPanelView.buttonAdd.PerformClick();
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				tools.menuItemToolsViewKeywordFabrics_Click(this, EventArgs.Empty);
				IChartView byKeyword = module.openChartsManager.currentChart;
				// Index 1 is picked in the keyword dialog; Floral is the keyword the chart opens
				// on.
				driver.On<KeywordFabricAddEditItemView>(v => { v.listBoxFabrics.SelectedIndex = 1; keywordFabricID = v.currentID; DialogDriver.Press(v, "OK"); });
				byKeyword.currentInfoPanelView.buttonAdd.PerformClick();
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				// Keyword chart first, then the category chart: each pair holds the chart and the
				// id of the fabric added on it.
				foreach (Tuple<IChartView, int> picked in new[] { Tuple.Create(byKeyword, keywordFabricID), Tuple.Create(byCategory, categoryFabricID) })
				{
					IChartView chart = picked.Item1;
					// Activate brings the chart back to the front, since the form opened on the
					// previous pass was closed and another chart may be in front.
					chart.Activate();
					// The tile of that chart's fabric is clicked, found by the fabric's id.
					chart.currentLinksView.linkPanel_Click(chart.currentLinksView.FindPanel(picked.Item2), EventArgs.Empty);
					// Edit must be enabled by the tile click.
					Assert.True(chart.currentInfoPanelView.buttonEdit.Enabled);
					// Edit opens a fabric form, which becomes currentChart.
					chart.currentInfoPanelView.buttonEdit.PerformClick();
					// The form's currentID must be the id of the clicked tile's fabric; the
					// null-conditionals let a missing chart or form fail the Equal instead of
					// throwing.
					Assert.Equal(picked.Item2, module.openChartsManager.currentChart?.currentForm?.currentID);
					// Closing the form lets the next pass start from its own chart.
					module.fileMenuUtility.menuItemFileClose.PerformClick();
				}
				// The two charts, which ask to be saved when the suite closes, are not saved.
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage).On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
			});
		}

		/// <summary>
		/// An inventory list and entry are added and saved, then exported to CSV and checked; a CSV
		/// is imported back with a new fabric on a shipped line and one with a new maker and line,
		/// and the wish list is run the same way.
		/// </summary>
		[Fact]
		public void InventoryListAndFabricAreAddedSavedExportedAndImportedBack()
		{
			run((suite, module, driver) =>
			{
				((ViewMenu)module.viewMenuUtility).menuItemViewMyInventoryFabric.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				// IsType checks the chart opened is the inventory chart exactly.
				Assert.IsType<MyInventoryFabricChartView>(chart);

				driver.On<MyInventoryListAddEditItemView>(v => { v.textBoxName.Text = "Shelf " + unique; DialogDriver.Press(v, "OK"); });
				// The panel's Add makes the list, answered by the handler on the line above.
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				driver.On<MyInventoryFabricAddEditItemView>(v => { v.numericUpDownAmount.Value = 3; v.textBoxNotes.Text = "Backing"; DialogDriver.Press(v, "OK"); });
				// OpenAddEditItem("Add", 1) opens the entry dialog answered on the line above with
				// amount 3 and notes.
				chart.currentLinksView.OpenAddEditItem("Add", 1);
				// Pending 0 shows both dialogs appeared.
				Assert.Equal(0, driver.Pending);
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				// The list is found by its unique name.
				DataRow list = new MyInventoryLists().Load().Select("MYINVENTORYLISTNAME = 'Shelf " + unique + "'").Single();
				// Its one entry is read; Single holds because the list is new.
				DataRow entry = new MyInventoryFabrics().Load().Select("MYINVENTORYFABRICMYINVENTORYLISTID = " + list["MYINVENTORYLISTID"]).Single();
				// The amount is stored as 3.
				Assert.Equal(3.0, Convert.ToDouble(entry["MYINVENTORYFABRICAMOUNT"]));
				// The entry row carries the list's name, so Load brings the list name with each
				// entry.
				Assert.Equal("Shelf " + unique, entry["MYINVENTORYLISTNAME"].ToString());

				// The export file goes into the fixture's folder with the unique suffix in its
				// name, so jobs do not overwrite each other's files.
				string export = Path.Combine(fixture.Root, "inventory-" + unique + ".csv");
				// ExportFile writes the inventory entries as CSV and must return true.
				Assert.True(new ExportManager(module).ExportFile(export, ExportManager.FileType.CSV, ExportManager.SourceType.MyInventoryFabrics));
				// The entry's line starts with maker, line, fabric and amount, the order of the
				// header the import below uses; the job's entry is on the first shipped fabric.
				Assert.Contains("Northwind Textiles,Meadow Solids,Meadow Solids Snow,3,", File.ReadAllText(export));
				// File > Export... ends silently when its file dialog is cancelled.
				driver.On<Form>(f => DialogDriver.Press(f, "Cancel"), f => f.Text == "Export Fabrics");
				// File > Export opens the file dialog answered above.
				module.fileMenuUtility.menuItemFileExport.PerformClick();
				// Pending 0 shows the file dialog appeared and the click ended without another
				// question.
				Assert.Equal(0, driver.Pending);

				// A row naming a fabric the program lacks brings it in, on its line; no rating is made up for it.
				string import = Path.Combine(fixture.Root, "import-" + unique + ".csv");
				// Ten columns, the header the export writes. The first row names a shipped maker
				// and line with a new fabric, the second a new maker, line and fabric; both go to
				// one new list, and RATING is empty in both.
				File.WriteAllText(import, "MANUFACTURER,LINE,FABRIC,AMOUNT,MEASUREMENT,PRECUT,RATING,LIST,DESCRIPTION,LASTUPDATED\r\n"
					+ "Riverbend Mills,Island Batiks,Reef " + unique + ",2,Yards,,,Imported " + unique + ",From a file,\r\n"
					+ "Lakeside " + unique + ",Harbor " + unique + ",Gull " + unique + ",1,Meters,Fat Quarter,,Imported " + unique + ",,\r\n");
				// The number of ratings is taken before the import, so the assert after it can
				// show no rating was made for the empty RATING fields.
				int ratings = new Ratings().Load().Rows.Count;
				// units counts the category items named Yards, Meters or Fat Quarter, the values
				// in the file's MEASUREMENT and PRECUT columns; it is a function so it can count
				// again after the import.
				Func<int> units = () => new CategoryItems().Load().Select("CATEGORYITEMNAME IN ('Yards', 'Meters', 'Fat Quarter')").Length;
				// The unit count before the import.
				int unitCount = units();
				// The two nulls are passed as the constructor takes them, with the module's id and
				// the module; Import must return true.
				Assert.True(new ImportManager(null, null, module.currentModuleID, module).Import(import, ImportManager.FileType.CSV, ImportManager.SourceType.MyInventoryFabrics));
				// The new fabric is found by its unique name.
				DataRow reef = new Fabrics().Load().Select("FABRICNAME = 'Reef " + unique + "'").Single();
				// The fabric must be on the existing line with id 2, not on a new line of that
				// name.
				Assert.Equal("2", reef["FABRICLINEID"].ToString());
				// One inventory entry of the new fabric was made.
				Assert.Single(new MyInventoryFabrics().Load().Select("MYINVENTORYFABRICFABRICID = " + reef["FABRICID"]));
				// The number of ratings is unchanged.
				Assert.Equal(ratings, new Ratings().Load().Rows.Count);
				// A new maker and line come with folders, the fabric is filed under the line's; the units named are the shipped ones.
				DataRow gull = new Fabrics().Load().Select("FABRICNAME = 'Gull " + unique + "'").Single();
				// Its one link in module 5, i.e. the folder it is filed under.
				DataRow gullLink = new ModuleItemCategoryItems().Load().Select("MODULEITEMCATEGORYITEMMODULEID = 5 AND MODULEITEMCATEGORYITEMMODULEITEMID = " + gull["FABRICID"]).Single();
				// That folder is named after the new line.
				Assert.Equal("Harbor " + unique, new CategoryItems().Find(Convert.ToInt32(gullLink["MODULEITEMCATEGORYITEMCATEGORYITEMID"]))["CATEGORYITEMNAME"].ToString());
				// The unit count is unchanged, so the import reused the stored unit categories
				// instead of making new ones.
				Assert.Equal(unitCount, units());
				// The new maker is one of this module's, listed in its Manufacturers grid.
				Assert.Single(new Manufacturers().LoadByModule(5).Select("MANUFACTURERNAME = 'Lakeside " + unique + "'"));

				// The wish list works the same way, on its own tables.
				((ViewMenu)module.viewMenuUtility).menuItemViewMyWishListFabric.PerformClick();
				// The wish-list chart is opened, so chart is read again.
				chart = module.openChartsManager.currentChart;
				// IsType checks the chart is the wish-list chart exactly.
				Assert.IsType<MyWishListFabricChartView>(chart);
				driver.On<MyWishListListAddEditItemView>(v => { v.textBoxName.Text = "Wishes " + unique; DialogDriver.Press(v, "OK"); });
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// The list is saved before its entry is added.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				driver.On<MyWishListFabricAddEditItemView>(v => { v.numericUpDownAmount.Value = 2; DialogDriver.Press(v, "OK"); });
				// The entry dialog is answered with amount 2.
				chart.currentLinksView.OpenAddEditItem("Add", 1);
				// Pending 0 shows both dialogs appeared.
				Assert.Equal(0, driver.Pending);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				DataRow wishes = new MyWishListLists().Load().Select("MYWISHLISTLISTNAME = 'Wishes " + unique + "'").Single();
				DataRow wish = new MyWishListFabrics().Load().Select("MYWISHLISTFABRICMYWISHLISTLISTID = " + wishes["MYWISHLISTLISTID"]).Single();
				// The stored amount is 2.
				Assert.Equal(2.0, Convert.ToDouble(wish["MYWISHLISTFABRICAMOUNT"]));
				string wishExport = Path.Combine(fixture.Root, "wishes-" + unique + ".csv");
				// The wish list is exported to its own file.
				Assert.True(new ExportManager(module).ExportFile(wishExport, ExportManager.FileType.CSV, ExportManager.SourceType.MyWishListFabrics));
				// Every exported line, header included, must split into ten fields, the same count
				// as the import header.
				Assert.All(File.ReadAllLines(wishExport), line => Assert.Equal(10, line.Split(',').Length));
			});
		}

		/// <summary>
		/// An import whose file brings two new makers must link both to this module, the first as
		/// well as the last.
		/// </summary>
		[Fact]
		public void ImportBringingTwoNewMakersListsBothInTheModule()
		{
			run((suite, module, driver) =>
			{
				string import = Path.Combine(fixture.Root, "makers-" + unique + ".csv");
				// Three rows in one list: two new makers each with a new line and fabric, then a
				// shipped fabric.
				File.WriteAllText(import, "MANUFACTURER,LINE,FABRIC,AMOUNT,MEASUREMENT,PRECUT,RATING,LIST,DESCRIPTION,LASTUPDATED\r\n"
					+ "Lighthouse " + unique + ",Beacon " + unique + ",Lamp " + unique + ",1,Yards,,,Makers " + unique + ",,\r\n"
					+ "Fernhill " + unique + ",Fern " + unique + ",Frond " + unique + ",1,Yards,,,Makers " + unique + ",,\r\n"
					+ "Northwind Textiles,Meadow Solids,Meadow Solids Snow,1,Yards,,,Makers " + unique + ",,\r\n");
				// Import must return true.
				Assert.True(new ImportManager(null, null, module.currentModuleID, module).Import(import, ImportManager.FileType.CSV, ImportManager.SourceType.MyInventoryFabrics));
				// Each new maker is one of this module's, the first as well as the last.
				DataTable makers = new Manufacturers().LoadByModule(5);
				// The first new maker of the file.
				Assert.Single(makers.Select("MANUFACTURERNAME = 'Lighthouse " + unique + "'"));
				// The second new maker.
				Assert.Single(makers.Select("MANUFACTURERNAME = 'Fernhill " + unique + "'"));
			});
		}

		/// <summary>
		/// A fabric imported for a maker that ships for another module only must make that maker
		/// one of this module's.
		/// </summary>
		[Fact]
		public void ImportedFabricOfAMakerShippedForAnotherModuleListsTheMakerInTheModule()
		{
			run((suite, module, driver) =>
			{
				// Patchwork Press ships as a maker of easyQuiltPatterns only.
				string import = Path.Combine(fixture.Root, "press-" + unique + ".csv");
				// One row: that maker, a new line and fabric, in a new list.
				File.WriteAllText(import, "MANUFACTURER,LINE,FABRIC,AMOUNT,MEASUREMENT,PRECUT,RATING,LIST,DESCRIPTION,LASTUPDATED\r\n"
					+ "Patchwork Press,Pressed " + unique + ",Rose " + unique + ",1,Yards,,,Press " + unique + ",,\r\n");
				// Import must return true.
				Assert.True(new ImportManager(null, null, module.currentModuleID, module).Import(import, ImportManager.FileType.CSV, ImportManager.SourceType.MyInventoryFabrics));
				// The maker is listed in the module's Manufacturers grid.
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesManufacturers.PerformClick();
				// The Manufacturers table's grid lists this module's makers; the maker must now be
				// among them.
				Assert.Contains("Patchwork Press", module.openChartsManager.currentChart.currentGrid.CurrentDataView.Cast<DataRowView>().Select(r => r["MANUFACTURERNAME"].ToString()));
			});
		}

		/// <summary>
		/// Amounts with a decimal part are stored in the inventory by File &gt; Import, an amount
		/// that is no number is stored as 0, and exporting the list and importing it into the wish
		/// list keeps the same amounts.
		/// </summary>
		[Fact]
		public void FileImportStoresAnAmountWithADecimalPartInBothListsAndAnExportedListKeepsItsAmounts()
		{
			run((suite, module, driver) =>
			{
				string import = Path.Combine(fixture.Root, "decimal-" + unique + ".csv");
				// Three rows: 2.5 with a rating and description, "plenty" as a non-number, and
				// 0.75 in another unit.
				File.WriteAllText(import, "MANUFACTURER,LINE,FABRIC,AMOUNT,MEASUREMENT,PRECUT,RATING,LIST,DESCRIPTION,LASTUPDATED\r\n"
					+ "Northwind Textiles,Meadow Solids,Rust " + unique + ",2.5,Yards,,2 Stars,Loft " + unique + ",Rust solid,\r\n"
					+ "Northwind Textiles,Meadow Solids,Plum " + unique + ",plenty,Yards,,,Loft " + unique + ",,\r\n"
					+ "Northwind Textiles,Meadow Solids,Moss " + unique + ",0.75,Meters,,,Loft " + unique + ",,\r\n");
				// File > Import, Yes: the rows go to My Inventory; an amount that is no number is 0.
				Assert.True(new ImportManager(null, null, module.currentModuleID, module).Import(import, ImportManager.FileType.CSV, ImportManager.SourceType.MyInventoryFabrics));
				// stocked finds the fabric by name plus unique, then its single inventory entry by
				// the fabric's id, and returns the stored amount as a double.
				Func<string, double> stocked = name => Convert.ToDouble(new MyInventoryFabrics().Load().Select("MYINVENTORYFABRICFABRICID = " + new Fabrics().Load().Select("FABRICNAME = '" + name + " " + unique + "'").Single()["FABRICID"]).Single()["MYINVENTORYFABRICAMOUNT"]);
				// The "plenty" amount is stored as 0.0; the other two keep their decimal parts.
				Assert.Equal(new[] { 2.5, 0.0, 0.75 }, new[] { stocked("Rust"), stocked("Plum"), stocked("Moss") });

				// The list exported, and its rows imported again, with No: My Wish List gets the same amounts.
				string export = Path.Combine(fixture.Root, "decimal-export-" + unique + ".csv");
				// The export writes every inventory entry stored, not only this job's.
				Assert.True(new ExportManager(module).ExportFile(export, ExportManager.FileType.CSV, ExportManager.SourceType.MyInventoryFabrics));
				// The export's lines are read so the file can be cut down.
				string[] lines = File.ReadAllLines(export);
				// Only the header and the lines holding unique are kept, so the import below
				// touches only this job's three fabrics.
				File.WriteAllLines(export, lines.Take(1).Concat(lines.Where(line => line.Contains(unique))));
				// The same file is imported into the wish list instead.
				Assert.True(new ImportManager(null, null, module.currentModuleID, module).Import(export, ImportManager.FileType.CSV, ImportManager.SourceType.MyWishlistFabrics));
				// wished finds each fabric's single wish-list entry and returns its stored amount.
				Func<string, double> wished = name => Convert.ToDouble(new MyWishListFabrics().Load().Select("MYWISHLISTFABRICFABRICID = " + new Fabrics().Load().Select("FABRICNAME = '" + name + " " + unique + "'").Single()["FABRICID"]).Single()["MYWISHLISTFABRICAMOUNT"]);
				// The wish list gets 2.5, 0.0 and 0.75, the amounts the export wrote.
				Assert.Equal(new[] { 2.5, 0.0, 0.75 }, new[] { wished("Rust"), wished("Plum"), wished("Moss") });
			});
		}

		/// <summary>
		/// The module reads its own preferences and ratings, and the trial's Tools menu opens the
		/// system tables: a maker and a rating are added, a maker with no name and a rating with a
		/// non-number value are refused, and the Columns table lists the module's charts and
		/// refuses a column with no mapping name.
		/// </summary>
		[Fact]
		public void ModuleReadsItsOwnPreferencesAndRatingsAndOpensTheSystemTablesToTheTrial()
		{
			run((suite, module, driver) =>
			{
				// The preference is compared as the string stored, a Size in its ToString form.
				Assert.Equal("{Width=640, Height=480}", module.modulePreference.NewChart_Window_Size);
				// The default title of a new chart.
				Assert.Equal("Untitled Fabric", module.modulePreference.Title_DefaultChart);
				// The rating names sorted by text must be exactly these five, so no rating another
				// job added may be left; e.g. a leftover "Keen" would make the arrays differ.
				Assert.Equal(new[] { "1 Star", "2 Stars", "3 Stars", "4 Stars", "5 Stars" },
					new Ratings().Load().Rows.Cast<DataRow>().Select(r => r["RATINGNAME"].ToString()).OrderBy(n => n).ToArray());

				// The trial works in the modules' Admin mode: the system tables open from the Tools menu.
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				// Manufacturers must be enabled for the trial.
				Assert.True(tools.menuItemToolsSystemTablesManufacturers.Enabled);
				tools.menuItemToolsSystemTablesManufacturers.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				// IsType checks the table opened is the Manufacturers chart.
				Assert.IsType<ManufacturerChartView>(chart);
				// The dialog is given a name and file name, then OK.
				driver.On<ManufacturerAddEditItemView>(v => { v.textBoxName.Text = "Windmill " + unique; v.textBoxFileName.Text = "http://127.0.0.1:8790/windmill"; DialogDriver.Press(v, "OK"); });
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// Pending 0 shows the dialog appeared.
				Assert.Equal(0, driver.Pending);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// One maker of that name is stored.
				Assert.Single(new Manufacturers().Load().Select("MANUFACTURERNAME = 'Windmill " + unique + "'"));
				// It is linked to the module, so the chart's grid (which reads the module's makers) lists it.
				Assert.Single(new Manufacturers().LoadByModule(5).Select("MANUFACTURERNAME = 'Windmill " + unique + "'"));
				// A maker with no name is refused.
				int makers = new Manufacturers().Load().Rows.Count;
				// Three answers in order: OK on the empty dialog, OK on the message refusing it,
				// then Cancel when the dialog is shown again.
				driver.On<ManufacturerAddEditItemView>(v => DialogDriver.Press(v, "OK"));
				driver.On<Form>(f => DialogDriver.Press(f, "OK"), DialogDriver.IsMessage);
				driver.On<ManufacturerAddEditItemView>(v => DialogDriver.Press(v, "Cancel"));
				// The panel's Add opens the dialog that the three answers drive.
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// Pending 0 shows the refusal message did appear.
				Assert.Equal(0, driver.Pending);
				// The save has nothing to store for the refused maker.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// The stored maker count is unchanged.
				Assert.Equal(makers, new Manufacturers().Load().Rows.Count);

				tools.menuItemToolsSystemTablesFabrics.PerformClick();
				chart = module.openChartsManager.currentChart;
				// The Fabrics table opens as this exact view type.
				Assert.IsType<FabricsChartView>(chart);
				// The Fabrics table's combo lists lines; picking one fills the grid with that
				// line's fabrics.
				ComboBox lines = chart.currentInfoPanelView.comboBox;
				// The shipped line is offered in the combo.
				Assert.Contains("Meadow Solids", lines.Items.Cast<object>().Select(i => i.ToString()));
				lines.SelectedItem = "Meadow Solids";
				// The grid shows a shipped fabric of that line.
				Assert.Contains("Meadow Solids Snow", chart.currentGrid.CurrentDataView.Cast<DataRowView>().Select(r => r["FABRICNAME"].ToString()));

				// Each of these four tables must open with at least one row; the item's text names
				// the table in a failure message.
				foreach (MenuItem item in new[] { tools.menuItemToolsSystemTablesLines, tools.menuItemToolsSystemTablesCategoryItems,
					tools.menuItemToolsSystemTablesKeywords, tools.menuItemToolsSystemTablesRatings })
				{
					item.PerformClick();
					// chart is read after each click, so after the loop it is the Ratings table,
					// the last one opened.
					chart = module.openChartsManager.currentChart;
					Assert.True(chart.currentGrid.CurrentDataView.Count > 0, item.Text);
				}

				// A rating is added in the Ratings chart (its value goes in the second box) and saved.
				driver.On<RatingAddEditItemView>(v => { v.textBoxName.Text = "Six " + unique; v.textBoxDescription.Text = "6"; DialogDriver.Press(v, "OK"); });
				// The Add goes to chart, the Ratings table opened last in the loop.
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// Pending 0 shows the rating dialog appeared.
				Assert.Equal(0, driver.Pending);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// One rating of that name is stored.
				Assert.Single(new Ratings().Load().Select("RATINGNAME = 'Six " + unique + "'"));
				// A value that is not a number is refused (it can't be stored as the rating's value).
				driver.On<RatingAddEditItemView>(v => { v.textBoxName.Text = "Top " + unique; v.textBoxDescription.Text = "Top grade"; DialogDriver.Press(v, "OK"); });
				// Three answers in order: OK on the dialog with a non-number value, OK on the
				// refusal message, then Cancel on the dialog shown again.
				driver.On<Form>(f => DialogDriver.Press(f, "OK"), DialogDriver.IsMessage);
				driver.On<RatingAddEditItemView>(v => DialogDriver.Press(v, "Cancel"));
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// Pending 0 shows the refusal was shown.
				Assert.Equal(0, driver.Pending);


				// The columns are shown by the chart type picked above the grid.
				tools.menuItemToolsSystemTablesColumns.PerformClick();
				chart = module.openChartsManager.currentChart;
				// Picking Fabrics in the combo shows the columns mapped for that chart type.
				chart.currentInfoPanelView.comboBox.SelectedItem = "Fabrics";
				// FABRICNAME is one of the column mapping names of the Fabrics chart.
				Assert.Contains("FABRICNAME", chart.currentGrid.CurrentDataView.Cast<DataRowView>().Select(r => r["COLUMNMAPPINGNAME"].ToString()));
				// Only this module's charts are offered, and a column is added in the column dialog.
				Assert.DoesNotContain("AvailableDesigns", chart.currentInfoPanelView.comboBox.Items.Cast<object>().Select(i => i.ToString()));
				// The column dialog shows Alignment below Width, and refuses a column with no mapping name.
				int columns = chart.currentGrid.CurrentDataView.Count;
				// apart records the layout check made while the column dialog is open.
				bool apart = false;
				// The check compares the parent combo's top with the bottom of the
				// numericUpDownRed box: at or below means the two do not overlap. OK is then
				// pressed with no mapping name.
				driver.On<ColumnAddEditItemView>(v => { apart = v.comboBoxParent.Top >= v.numericUpDownRed.Bottom; DialogDriver.Press(v, "OK"); });
				// OK on the message refusing the column.
				driver.On<Form>(f => DialogDriver.Press(f, "OK"), DialogDriver.IsMessage);
				// Cancel on the dialog shown again.
				driver.On<ColumnAddEditItemView>(v => DialogDriver.Press(v, "Cancel"));
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// Pending 0 shows all three answers were used.
				Assert.Equal(0, driver.Pending);
				// The layout check made in the dialog held.
				Assert.True(apart);
				// The grid's row count is unchanged, so the refused column was not added.
				Assert.Equal(columns, chart.currentGrid.CurrentDataView.Count);
			});
		}

		/// <summary>
		/// Find Next in the Fabrics table of a line whose rows all fit the grid must move to the
		/// row found without scrolling rows out of view.
		/// </summary>
		[Fact]
		public void FindNextInTheFabricsTableOfALineWhoseFabricsAllFitTheGridShowsThemAll()
		{
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Fabrics, Meadow Solids (Charcoal, Snow, and those other jobs add); Edit > Find,
				// Snow, Find Next, Close: the rows shown stay shown.
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesFabrics.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				// Picking the line fills the grid with its fabrics.
				chart.currentInfoPanelView.comboBox.SelectedItem = "Meadow Solids";
				// VisibleRowCount is read before the find; the grid is cast to DataGrid to reach
				// it.
				int shown = ((DataGrid)chart.currentGrid).VisibleRowCount;
				driver.On<FindReplaceForm>(f =>
				{
					// The topmost combo box of the form, by Top, is the one the search text goes
					// in.
					StartTests.Find<ComboBox>(f).OrderBy(c => c.Top).First().Text = "Snow";
					DialogDriver.Press(f, "Find Next");
					DialogDriver.Press(f, "Close");
				});
				// Edit > Find opens the form answered by the handler above.
				module.editMenuUtility.menuItemEditFind.PerformClick();
				// DoEvents lets the grid process what the dialog left queued before its rows are
				// counted.
				Application.DoEvents();
				// Pending 0 shows the find form appeared.
				Assert.Equal(0, driver.Pending);
				// Row 1 is the found fabric, the second row.
				Assert.Equal(1, chart.currentGrid.CurrentRowIndex);
				// The same number of rows shown as before the find.
				Assert.Equal(shown, ((DataGrid)chart.currentGrid).VisibleRowCount);
			});
		}

		/// <summary>
		/// Replace All in the Fabrics table must replace every match, including in a row that an
		/// earlier replacement moved when the sorted view reordered.
		/// </summary>
		[Fact]
		public void ReplaceAllInTheFabricsTableReplacesAFabricWhoseRowAnEarlierReplacementMoved()
		{
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Fabrics, Meadow Solids (Charcoal, Snow, sorted by name); Edit > Replace, Meadow by
				// Medow, Replace All (Medow Solids Charcoal goes after Meadow Solids Snow), OK, Close; the suite's close, No.
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesFabrics.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				// Picking the line fills the grid with its fabrics.
				chart.currentInfoPanelView.comboBox.SelectedItem = "Meadow Solids";
				driver.On<FindReplaceForm>(f =>
				{
					// The combo boxes ordered top to bottom: the first is the text to find, the
					// second its replacement.
					ComboBox[] boxes = StartTests.Find<ComboBox>(f).OrderBy(c => c.Top).ToArray();
					boxes[0].Text = "Meadow";
					boxes[1].Text = "Medow";
					DialogDriver.Press(f, "Replace All");
				});
				// OK answers the message Replace All shows when done.
				driver.On<Form>(f => DialogDriver.Press(f, "OK"), DialogDriver.IsMessage);
				// This handler's predicate holds only while no message box is open, so it closes
				// the dialog after the message above is dismissed, not while it is showing.
				driver.On<FindReplaceForm>(f => DialogDriver.Press(f, "Close"), f => !Application.OpenForms.Cast<Form>().Any(DialogDriver.IsMessage));
				// Edit > Replace opens the form the handlers above drive.
				module.editMenuUtility.menuItemEditReplace.PerformClick();
				// Pending 0 shows all three answers were used.
				Assert.Equal(0, driver.Pending);
				// Where keeps the rows whose name holds " Solids ", so rows other jobs add to the
				// line are ignored; both shipped names must carry the replacement.
				Assert.Equal(new[] { "Medow Solids Charcoal", "Medow Solids Snow" }, chart.currentGrid.CurrentDataView.Cast<DataRowView>().Select(r => r["FABRICNAME"].ToString()).Where(n => n.Contains(" Solids ")));
				// No is registered for the save question asked after the job, so the shipped names
				// are not stored changed.
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
			});
		}

		/// <summary>
		/// Replace All in the Fabrics table reports how many matches it replaced, and File &gt;
		/// Close then asks to save; Yes stores the replacements.
		/// </summary>
		[Fact]
		public void ReplaceAllInTheFabricsTableCountsWhatItReplacedAndTheTablesCloseOffersToStoreIt()
		{
			// A line of three fabrics, the first and the last described in crimson.
			Lines lines = new Lines();
			// The lines table is loaded so the new line can be added to it.
			DataTable lineTable = lines.Load();
			// The line is stored with maker id 501 and its defaults before run starts, so the
			// module sees it when it starts.
			Assert.True(lines.Add(lineTable, 501, "Dyed " + unique, "", 0) && lines.Save(lineTable));
			// The new line's id is read from the table after the save.
			int lineID = Convert.ToInt32(lineTable.Select("LINENAME = 'Dyed " + unique + "'").Single()["LINEID"]);
			Fabrics fabrics = new Fabrics();
			// The line's fabrics table, empty, to add the three fabrics to.
			DataTable table = fabrics.LoadByLine(lineID);
			// Two of the three descriptions hold Crimson, so two replacements are expected.
			Assert.True(fabrics.Add(table, lineID, "Dyed A " + unique, "", "Crimson cotton", 0, 0, "", ""));
			Assert.True(fabrics.Add(table, lineID, "Dyed B " + unique, "", "Blue cotton", 0, 0, "", ""));
			Assert.True(fabrics.Add(table, lineID, "Dyed C " + unique, "", "Dark Crimson", 0, 0, "", ""));
			// All three are stored before the module starts.
			Assert.True(fabrics.Save(table));
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Fabrics, the line; Edit > Replace, Crimson by Scarlet: Replace All, its message's OK,
				// Close; File > Close, Yes to the save question.
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesFabrics.PerformClick();
				// The Fabrics table shows the new line.
				module.openChartsManager.currentChart.currentInfoPanelView.comboBox.SelectedItem = "Dyed " + unique;
				// replaced and asked record message texts for the asserts after the clicks.
				string replaced = null, asked = null;
				driver.On<FindReplaceForm>(f =>
				{
					ComboBox[] boxes = StartTests.Find<ComboBox>(f).OrderBy(c => c.Top).ToArray();
					boxes[0].Text = "Crimson";
					boxes[1].Text = "Scarlet";
					DialogDriver.Press(f, "Replace All");
				});
				// The message text is captured, then OK is pressed.
				driver.On<Form>(f => { replaced = JobsTests.MessageText(f); DialogDriver.Press(f, "OK"); }, DialogDriver.IsMessage);
				// The dialog is closed once no message box is open.
				driver.On<FindReplaceForm>(f => DialogDriver.Press(f, "Close"), f => !Application.OpenForms.Cast<Form>().Any(DialogDriver.IsMessage));
				module.editMenuUtility.menuItemEditReplace.PerformClick();
				// Two replacements: the first and last descriptions hold Crimson, the middle one
				// does not.
				Assert.Equal("2 occurrence(s) replaced.", replaced);
				// The save question's text is captured, then Yes.
				driver.On<Form>(f => { asked = JobsTests.MessageText(f); DialogDriver.Press(f, "Yes"); }, DialogDriver.IsMessage);
				module.fileMenuUtility.menuItemFileClose.PerformClick();
				// The File > Close question asks about saving changes.
				Assert.Contains("save changes", asked);
				// Descriptions read from the stored line, in the order LoadByLine returns them,
				// show Yes saved both replacements and left the middle one alone.
				Assert.Equal("Scarlet cotton,Blue cotton,Dark Scarlet", string.Join(",", new Fabrics().LoadByLine(lineID).Rows.Cast<DataRow>().Select(r => r["FABRICDESCRIPTION"].ToString())));
			});
		}

		/// <summary>
		/// One job through the Fabrics table's editing tools: Replace All, Move Rows' Copy, Delete
		/// Row with Undo, and Sort; then in the Keywords table a keyword is added and deleted, and
		/// Move Rows moves a row up.
		/// </summary>
		[Fact]
		public void FabricsChartRowsAreReplacedDeletedUndoneCopiedAndSorted()
		{
			run((suite, module, driver) =>
			{
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				tools.menuItemToolsSystemTablesFabrics.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				// Picking the line fills the grid with its fabrics.
				chart.currentInfoPanelView.comboBox.SelectedItem = "Meadow Solids";
				IDatagridView grid = chart.currentGrid;
				// names reads the grid's current fabric names, in view order, on each call.
				Func<string[]> names = () => grid.CurrentDataView.Cast<DataRowView>().Select(r => r["FABRICNAME"].ToString()).ToArray();
				// The row for FABRICID 2 in the grid's own table, kept to check the replacement on
				// directly.
				DataRow charcoal = grid.dataTable.Select("FABRICID = 2").Single();

				// Edit > Replace: Replace All changes the text where it is found.
				driver.On<FindReplaceForm>(f =>
				{
					ComboBox[] boxes = StartTests.Find<ComboBox>(f).OrderBy(c => c.Top).ToArray();
					// Lower-case "grey", which the shipped description holds.
					boxes[0].Text = "grey";
					boxes[1].Text = "gray";
					DialogDriver.Press(f, "Replace All");
				});
				driver.On<Form>(f => DialogDriver.Press(f, "OK"), DialogDriver.IsMessage);
				// The dialog is closed once no message box is open.
				driver.On<FindReplaceForm>(f => DialogDriver.Press(f, "Close"), f => !Application.OpenForms.Cast<Form>().Any(DialogDriver.IsMessage));
				module.editMenuUtility.menuItemEditReplace.PerformClick();
				Assert.Equal(0, driver.Pending);
				// The held DataRow shows the change in the grid's table, before any save.
				Assert.Equal("Dark gray cotton solid", charcoal["FABRICDESCRIPTION"].ToString());

				// Tools > Move Rows: Copy puts a copy of the current fabric (the one Replace found) into the chart.
				tools.menuItemToolsMoveRow.PerformClick();
				// DoEvents lets the form show before it is looked up.
				Application.DoEvents();
				// The one Move Rows form among the open forms.
				Form move = Application.OpenForms.Cast<Form>().Single(f => f is MoveRowForm);
				// The Copy button is found by its text, ampersand included.
				StartTests.Find<Button>(move).First(b => b.Text == "&Copy").PerformClick();
				// The form is closed by the job, since nothing else closes it.
				move.Close();
				// Two rows named Charcoal: the original and the copy.
				Assert.Equal(2, names().Count(n => n == "Meadow Solids Charcoal"));

				// Tools > Delete Row hides the fabric; Edit > Undo brings it back.
				int index = Array.IndexOf(names(), "Meadow Solids Snow");
				// unselectAllRows clears the rows highlighted before, so the delete takes only
				// Snow.
				grid.unselectAllRows();
				// SetCurrentRow and Select make Snow both the current and the highlighted row.
				grid.SetCurrentRow(index);
				grid.Select(index);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				tools.menuItemToolsDeleteRow.PerformClick();
				// Snow is gone from the view.
				Assert.DoesNotContain("Meadow Solids Snow", names());
				// Edit > Undo reverses the last delete.
				module.editMenuUtility.menuItemEditUndo.PerformClick();
				// Snow is back in the view.
				Assert.Contains("Meadow Solids Snow", names());

				// Tools > Sort orders the rows by the column chosen.
				driver.On<SortForm>(f =>
				{
					// Combo boxes ordered by Top, then Left, so the column box comes before the
					// order box where they share a row.
					ComboBox[] boxes = StartTests.Find<ComboBox>(f).OrderBy(c => c.Top).ThenBy(c => c.Left).ToArray();
					boxes[0].SelectedItem = "Name";
					boxes[1].SelectedItem = "Descending";
					DialogDriver.Press(f, "OK");
				});
				tools.menuItemToolsSort.PerformClick();
				// The view must equal its own names sorted descending by ordinal comparison.
				Assert.Equal(names().OrderByDescending(n => n, StringComparer.Ordinal).ToArray(), names());

				// The Keywords table opens, and becomes currentChart.
				tools.menuItemToolsSystemTablesKeywords.PerformClick();
				// A keyword added and deleted again takes its link to the module with it.
				chart = module.openChartsManager.currentChart;
				driver.On<KeywordAddEditItemView>(v => { v.textBoxName.Text = "Stripes " + unique; DialogDriver.Press(v, "OK"); });
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// The keyword is saved before it is deleted, so the delete has a stored link to
				// take away.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// The keyword's id read by its unique name.
				int keywordID = Convert.ToInt32(new Keywords().Load().Select("KEYWORDNAME = 'Stripes " + unique + "'").Single()["KEYWORDID"]);
				// The keyword's position in the view, looked up by name after the save.
				int keywordRow = chart.currentGrid.CurrentDataView.Cast<DataRowView>().Select(r => r["KEYWORDNAME"].ToString()).ToList().IndexOf("Stripes " + unique);
				// Only the keyword's row is current and highlighted for the delete.
				chart.currentGrid.unselectAllRows();
				chart.currentGrid.SetCurrentRow(keywordRow);
				chart.currentGrid.Select(keywordRow);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				// The panel's Delete acts on the highlighted row; Yes was registered just before.
				chart.currentInfoPanelView.buttonDelete_Click(this, EventArgs.Empty);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// The keyword's link to the module is stored, flagged deleted.
				Assert.True(Convert.ToBoolean(new ModuleKeywords().Load().Select("MODULEKEYWORDKEYWORDID = " + keywordID).Single()["MODULEKEYWORDISDELETED"]));

				// Tools > Move Rows moves the second keyword to row 1.
				IDatagridView keywords = module.openChartsManager.currentChart.currentGrid;
				Func<string[]> keywordNames = () => keywords.CurrentDataView.Cast<DataRowView>().Select(r => r["KEYWORDNAME"].ToString()).ToArray();
				// before records the order of the rows before the move.
				string[] before = keywordNames();
				keywords.unselectAllRows();
				// Row 1, the second keyword, is the current row the move acts on.
				keywords.SetCurrentRow(1);
				// The handler sets the target to row 1, moves, then closes the form itself.
				driver.On<MoveRowForm>(f => { StartTests.Find<NumericUpDown>(f).Single().Value = 1; DialogDriver.Press(f, "Move"); f.Close(); });
				tools.menuItemToolsMoveRow.PerformClick();
				Assert.Equal(0, driver.Pending);
				// The first two names swap: the second is now first.
				Assert.Equal(new[] { before[1], before[0] }, keywordNames().Take(2).ToArray());

				// Two No answers for the save questions asked after the job, so nothing more is
				// stored.
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
			});
		}

		/// <summary>
		/// Choosing a line with no fabrics first, then a line with fabrics, must leave the Fabrics
		/// table able to move that line's second fabric to the top.
		/// </summary>
		[Fact]
		public void FabricsChartMovesTheSecondFabricOfTheLineChosenFirst()
		{
			// A line with no fabrics yet.
			Lines lines = new Lines();
			DataTable table = lines.Load();
			// The empty line is stored under maker id 501 before run starts.
			Assert.True(lines.Add(table, 501, "Bare " + unique, "", 0) && lines.Save(table));

			run((suite, module, driver) =>
			{
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				tools.menuItemToolsSystemTablesFabrics.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				// The empty line is picked first.
				chart.currentInfoPanelView.comboBox.SelectedItem = "Bare " + unique;
				// The line with fabrics is picked second; the grid must follow this pick.
				chart.currentInfoPanelView.comboBox.SelectedItem = "Meadow Solids";
				// The second fabric picked in the chart goes first with Tools > Move Rows.
				DataView rows = chart.currentGrid.CurrentDataView;
				// The FABRICID of row 1 is kept; after the move it must be at row 0.
				object second = rows[1]["FABRICID"];
				// The second row is made current for the move.
				chart.currentGrid.SetCurrentRow(1);
				tools.menuItemToolsMoveRow.PerformClick();
				// DoEvents lets the Move Rows form show before it is looked up.
				Application.DoEvents();
				Form move = Application.OpenForms.OfType<MoveRowForm>().Single();
				// No target is typed, so the move uses the row the form opens with.
				DialogDriver.Press(move, "Move");
				// The job closes the form itself.
				move.Close();
				// The same view now has the kept id at row 0.
				Assert.Equal(second, rows[0]["FABRICID"]);
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
			});
		}

		/// <summary>
		/// The last row of a Fabrics table is deleted, and the grid must take a click on its first
		/// row afterwards.
		/// </summary>
		[Fact]
		public void FabricsGridsLastRowIsDeletedAndTheGridTakesAClickAfter()
		{
			run((suite, module, driver) =>
			{
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				tools.menuItemToolsSystemTablesFabrics.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentInfoPanelView.comboBox.SelectedItem = "Meadow Solids";
				IDatagridView grid = chart.currentGrid;
				// The line's last row clicked (it alone chosen), Tools > Delete Row; a click on the first row then.
				int count = grid.CurrentDataView.Count;
				// unselectAllRows first, so the click leaves the last row as the only row chosen.
				grid.unselectAllRows();
				// Setting CurrentCell on the last row, column 1, stands for the click.
				grid.CurrentCell = new DataGridCell(count - 1, 1);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				tools.menuItemToolsDeleteRow.PerformClick();
				// One row fewer in the view.
				Assert.Equal(count - 1, grid.CurrentDataView.Count);
				// A click on row 0 after the delete.
				grid.CurrentCell = new DataGridCell(0, 1);
				// CurrentRowIndex reads 0, so the click took.
				Assert.Equal(0, grid.CurrentRowIndex);
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
			});
		}

		/// <summary>
		/// The last row of a Fabrics table is deleted, brought back with Undo, and deleted again
		/// with Redo; the grid must still take a click on its first row.
		/// </summary>
		[Fact]
		public void ARedoneDeleteOfTheFabricsGridsLastRowLeavesTheGridTakingAClick()
		{
			run((suite, module, driver) =>
			{
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				tools.menuItemToolsSystemTablesFabrics.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentInfoPanelView.comboBox.SelectedItem = "Meadow Solids";
				IDatagridView grid = chart.currentGrid;
				// The last row clicked, Tools > Delete Row, Edit > Undo; the last row clicked again, Edit > Redo; a click on the first row then.
				int count = grid.CurrentDataView.Count;
				grid.unselectAllRows();
				// The last row, column 1, is clicked.
				grid.CurrentCell = new DataGridCell(count - 1, 1);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				tools.menuItemToolsDeleteRow.PerformClick();
				// Undo brings the last row back.
				module.editMenuUtility.menuItemEditUndo.PerformClick();
				// The same row is clicked again before Redo.
				grid.CurrentCell = new DataGridCell(count - 1, 1);
				// Redo deletes it again.
				module.editMenuUtility.menuItemEditRedo.PerformClick();
				// One row fewer after the Redo.
				Assert.Equal(count - 1, grid.CurrentDataView.Count);
				grid.CurrentCell = new DataGridCell(0, 1);
				// The click on row 0 takes.
				Assert.Equal(0, grid.CurrentRowIndex);
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
			});
		}

		/// <summary>
		/// Two rows of a line are deleted one after the other; each Undo brings back the last
		/// deleted, and Redo deletes it again.
		/// </summary>
		[Fact]
		public void UndoAndRedoOfALinesDeletedFabricsBringBackAndDeleteThoseFabrics()
		{
			run((suite, module, driver) =>
			{
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				tools.menuItemToolsSystemTablesFabrics.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentInfoPanelView.comboBox.SelectedItem = "Meadow Solids";
				IDatagridView grid = chart.currentGrid;
				Func<string[]> names = () => grid.CurrentDataView.Cast<DataRowView>().Select(r => r["FABRICNAME"].ToString()).ToArray();
				// all is the full list of names before either delete.
				string[] all = names();
				// Charcoal deleted, then Snow (each the first row shown then, the row deleted before hidden); each Undo
				// brings back the last deleted, each Redo deletes it again.
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				// Charcoal first, then Snow.
				foreach (string name in new[] { "Meadow Solids Charcoal", "Meadow Solids Snow" })
				{
					// Each pass clears the selection so only the row clicked is deleted.
					grid.unselectAllRows();
					// The row is found by name each time, since the first delete changes
					// positions.
					grid.CurrentCell = new DataGridCell(Array.IndexOf(names(), name), 1);
					tools.menuItemToolsDeleteRow.PerformClick();
				}
				// The first Undo brings back Snow, the row deleted last.
				module.editMenuUtility.menuItemEditUndo.PerformClick();
				// Only Charcoal is still missing.
				Assert.Equal(all.Where(n => n != "Meadow Solids Charcoal"), names());
				module.editMenuUtility.menuItemEditUndo.PerformClick();
				// The second Undo brings Charcoal back as well.
				Assert.Equal(all, names());
				// Redo deletes Charcoal again.
				module.editMenuUtility.menuItemEditRedo.PerformClick();
				Assert.Equal(all.Where(n => n != "Meadow Solids Charcoal"), names());
				// No for the save question after the job, so neither delete is stored.
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
			});
		}

		/// <summary>
		/// Edit &gt; Cut with two rows highlighted must remove those two rows and no other.
		/// </summary>
		[Fact]
		public void EditCutOfTwoHighlightedFabricsTakesJustThose()
		{
			run((suite, module, driver) =>
			{
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				tools.menuItemToolsSystemTablesFabrics.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentInfoPanelView.comboBox.SelectedItem = "Meadow Solids";
				IDatagridView grid = chart.currentGrid;
				Func<string[]> names = () => grid.CurrentDataView.Cast<DataRowView>().Select(r => r["FABRICNAME"].ToString()).ToArray();
				// An added fabric gives the line a third row, so rows 0 and 2 can be cut while row
				// 1 stays.
				driver.On<FabricAddEditItemView>(v => { v.textBoxName.Text = "Meadow Solids Ash " + unique; DialogDriver.Press(v, "OK"); });
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				string[] before = names();

				// The first and the third row highlighted, Edit > Cut.
				grid.unselectAllRows();
				// The current cell is on row 2, one of the rows highlighted.
				grid.CurrentCell = new DataGridCell(2, 1);
				// Rows 0 and 2 are highlighted.
				grid.Select(0);
				grid.Select(2);
				module.editMenuUtility.menuItemEditCut.PerformClick();
				// Keeps the names whose index was neither 0 nor 2; e.g. with three rows only the
				// middle one remains.
				Assert.Equal(before.Where((n, i) => i != 0 && i != 2), names());
				// No for the save question after the job, so the cut is not stored.
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
			});
		}

		/// <summary>
		/// Two fabrics are cut, File &gt; Save All, pasted back, and File &gt; Save All again; the
		/// paste must put each back once and the store must hold each once.
		/// </summary>
		[Fact]
		public void EditPasteAfterACutOfTwoFabricsPutsEachBackOnceAndSaveAllStoresEachOnce()
		{
			run((suite, module, driver) =>
			{
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				tools.menuItemToolsSystemTablesFabrics.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentInfoPanelView.comboBox.SelectedItem = "Meadow Solids";
				IDatagridView grid = chart.currentGrid;
				Func<string[]> names = () => grid.CurrentDataView.Cast<DataRowView>().Select(r => r["FABRICNAME"].ToString()).ToArray();
				// Both names carry unique and start with the line's name.
				string[] cut = { "Meadow Solids Ash " + unique, "Meadow Solids Zinc " + unique };
				// Each fabric is added through the Fabrics table's Add, answered by the handler
				// registered in the loop.
				foreach (string name in cut)
				{
					driver.On<FabricAddEditItemView>(v => { v.textBoxName.Text = name; DialogDriver.Press(v, "OK"); });
					chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				}
				// before records the view with both added fabrics.
				string[] before = names();

				// Ash and Zinc (the first and the last row) highlighted, Edit > Cut, File > Save All, Edit > Paste, File > Save All.
				grid.unselectAllRows();
				// The current cell is on the second fabric's row.
				grid.CurrentCell = new DataGridCell(Array.IndexOf(before, cut[1]), 1);
				// Both fabrics are highlighted by their positions in before.
				grid.Select(Array.IndexOf(before, cut[0]));
				grid.Select(Array.IndexOf(before, cut[1]));
				module.editMenuUtility.menuItemEditCut.PerformClick();
				// Save All between the cut and the paste stores the cut before it is pasted back.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// Paste puts the cut rows back.
				module.editMenuUtility.menuItemEditPaste.PerformClick();
				// The view is as before the cut.
				Assert.Equal(before, names());
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// Live fabrics whose name ends with a space and unique, sorted by name; equal to
				// the two names means each is stored once, not twice.
				Assert.Equal(cut, new Fabrics().Load().Select("FABRICNAME LIKE '* " + unique + "' AND FABRICISDELETED = false", "FABRICNAME").Select(r => r["FABRICNAME"].ToString()));
			});
		}

		/// <summary>
		/// A keyword cut in the Keywords table and then pasted in the Ratings table must paste
		/// nothing there.
		/// </summary>
		[Fact]
		public void EditPasteInTheRatingsTableOfAKeywordCutPastesNothingThere()
		{
			run((suite, module, driver) =>
			{
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				tools.menuItemToolsSystemTablesKeywords.PerformClick();
				IDatagridView keywords = module.openChartsManager.currentChart.currentGrid;
				keywords.unselectAllRows();
				// Row 0, column 1, of the Keywords table is current.
				keywords.CurrentCell = new DataGridCell(0, 1);
				// Row 0 is highlighted, so the cut takes it.
				keywords.Select(0);
				// The cut holds a keyword row; the paste that follows is made in another table.
				module.editMenuUtility.menuItemEditCut.PerformClick();

				// Edit > Paste in the Ratings table, where the program ended.
				tools.menuItemToolsSystemTablesRatings.PerformClick();
				DataView ratings = module.openChartsManager.currentChart.currentGrid.CurrentDataView;
				// before records the rating names before the paste.
				string[] before = ratings.Cast<DataRowView>().Select(r => r["RATINGNAME"].ToString()).ToArray();
				module.editMenuUtility.menuItemEditPaste.PerformClick();
				// The ratings are unchanged after the paste.
				Assert.Equal(before, ratings.Cast<DataRowView>().Select(r => r["RATINGNAME"].ToString()));
				// No for the save question after the job, so the cut is not stored.
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
			});
		}

		/// <summary>
		/// A keyword cut and pasted back must not be pasted a second time by another Edit &gt;
		/// Paste.
		/// </summary>
		[Fact]
		public void ASecondEditPasteAfterACutAndPasteOfAKeywordPastesNothing()
		{
			run((suite, module, driver) =>
			{
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesKeywords.PerformClick();
				// The view of the Keywords table, read again after the edits.
				DataView keywords = module.openChartsManager.currentChart.currentGrid.CurrentDataView;
				// before records the keyword names.
				string[] before = keywords.Cast<DataRowView>().Select(r => r["KEYWORDNAME"].ToString()).ToArray();

				// The first keyword Edit > Cut, Edit > Paste, and Edit > Paste again, where the program ended.
				module.openChartsManager.currentChart.currentGrid.SetCurrentRow(0);
				module.editMenuUtility.menuItemEditCut.PerformClick();
				module.editMenuUtility.menuItemEditPaste.PerformClick();
				// The second paste has nothing more to paste.
				module.editMenuUtility.menuItemEditPaste.PerformClick();
				// The names equal before: the keyword is back once.
				Assert.Equal(before, keywords.Cast<DataRowView>().Select(r => r["KEYWORDNAME"].ToString()));
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
			});
		}

		/// <summary>
		/// A maker added on the Manufacturers table and undone must be the only row Undo takes
		/// away, and nothing of it may be stored by Save All.
		/// </summary>
		[Fact]
		public void UndoOfAnAddedMakerTakesAwayThatMakerAlone()
		{
			run((suite, module, driver) =>
			{
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesManufacturers.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				// names reads the maker names in view order on each call.
				Func<string[]> names = () => chart.currentGrid.CurrentDataView.Cast<DataRowView>().Select(r => r["MANUFACTURERNAME"].ToString()).ToArray();
				string[] before = names();
				// A maker sorting first is added through the chart's Add, then Edit > Undo, File > Save All.
				driver.On<ManufacturerAddEditItemView>(v => { v.textBoxName.Text = "Aa " + unique; DialogDriver.Press(v, "OK"); });
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// The added maker shows at row 0.
				Assert.Equal("Aa " + unique, names()[0]);
				module.editMenuUtility.menuItemEditUndo.PerformClick();
				// After Undo the view equals before.
				Assert.Equal(before, names());
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// No maker of that name was stored.
				Assert.Empty(new Manufacturers().Load().Select("MANUFACTURERNAME = 'Aa " + unique + "'"));
				// The live makers of module 5, sorted by name, equal the grid before the add.
				Assert.Equal(before, new Manufacturers().LoadByModule(5).Select("MANUFACTURERISDELETED = false", "MANUFACTURERNAME").Select(r => r["MANUFACTURERNAME"].ToString()));
			});
		}

		/// <summary>
		/// An Add undone on the Fabrics and on the Lines tables must take away the row added and no
		/// other, and Redo must put back only that row.
		/// </summary>
		[Fact]
		public void UndoOfAnAddOnTheFabricsAndLinesChartsTakesAwayTheRowAddedAlone()
		{
			run((suite, module, driver) =>
			{
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				tools.menuItemToolsSystemTablesFabrics.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentInfoPanelView.comboBox.SelectedItem = "Meadow Solids";
				// names reads one column of the chart in front; chart is reassigned later, and the
				// function reads the variable at each call.
				Func<string, string[]> names = column => chart.currentGrid.CurrentDataView.Cast<DataRowView>().Select(r => r[column].ToString()).ToArray();
				string[] before = names("FABRICNAME");
				// Snow clicked, the chart's Add of a fabric sorting first, Edit > Undo and Redo.
				chart.currentGrid.Select(Array.IndexOf(before, "Meadow Solids Snow"));
				driver.On<FabricAddEditItemView>(v => { v.textBoxName.Text = "Meadow Solids Ash " + unique; DialogDriver.Press(v, "OK"); });
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				module.editMenuUtility.menuItemEditUndo.PerformClick();
				// The view equals before after the Undo.
				Assert.Equal(before, names("FABRICNAME"));
				module.editMenuUtility.menuItemEditRedo.PerformClick();
				// After Redo the names are compared sorted, since the row put back may land
				// anywhere in the view.
				Assert.Equal(before.Concat(new[] { "Meadow Solids Ash " + unique }).OrderBy(n => n), names("FABRICNAME").OrderBy(n => n));
				// The Lines chart: the Add of a line sorting first, Edit > Undo.
				tools.menuItemToolsSystemTablesLines.PerformClick();
				// chart is reassigned, so names now reads the Lines table.
				chart = module.openChartsManager.currentChart;
				// before records the line names.
				before = names("LINENAME");
				driver.On<LineAddEditItemView>(v => { v.textBoxName.Text = "Aster " + unique; DialogDriver.Press(v, "OK"); });
				// The line dialog is answered with the name registered on the line above.
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// Undo takes away the line added.
				module.editMenuUtility.menuItemEditUndo.PerformClick();
				// The line names equal before.
				Assert.Equal(before, names("LINENAME"));
				// Two No answers for the save questions after the job.
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
			});
		}

		/// <summary>
		/// A line added on the Lines table after its maker list was switched from a maker with no
		/// lines must be the only row Undo takes away.
		/// </summary>
		[Fact]
		public void UndoOfALineAddedAfterAPickInTheLinesChartsMakerListTakesAwayThatLineAlone()
		{
			run((suite, module, driver) =>
			{
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				// A maker with no lines added and saved; the Lines chart on that maker, then Manufacturer > Riverbend Mills.
				tools.menuItemToolsSystemTablesManufacturers.PerformClick();
				driver.On<ManufacturerAddEditItemView>(v => { v.textBoxName.Text = "Kestrel " + unique; DialogDriver.Press(v, "OK"); });
				// The new maker is added through the Manufacturers table in front.
				module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// Save All stores the maker, so the Lines table lists it.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				tools.menuItemToolsSystemTablesLines.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				// The maker with no lines is picked first.
				chart.currentInfoPanelView.comboBox.SelectedItem = "Kestrel " + unique;
				// A maker with lines is picked next; its lines fill the grid.
				chart.currentInfoPanelView.comboBox.SelectedItem = "Riverbend Mills";
				Func<string[]> names = () => chart.currentGrid.CurrentDataView.Cast<DataRowView>().Select(r => r["LINENAME"].ToString()).ToArray();
				// before records the lines shown for that maker.
				string[] before = names();
				// The Add of a line sorting last, Edit > Undo: the other lines stay.
				driver.On<LineAddEditItemView>(v => { v.textBoxName.Text = "Zinnia Voile " + unique; DialogDriver.Press(v, "OK"); });
				// The line dialog is answered with the name registered above.
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				module.editMenuUtility.menuItemEditUndo.PerformClick();
				// After Undo the lines shown equal before.
				Assert.Equal(before, names());
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
			});
		}

		/// <summary>
		/// A maker added and undone must leave no link to the module stored after Save All.
		/// </summary>
		[Fact]
		public void MakerAddedAndUndoneLeavesNoModuleLinkStored()
		{
			run((suite, module, driver) =>
			{
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesManufacturers.PerformClick();
				// The grid is kept, since its controller holds the table of module links read
				// below.
				IDatagridView grid = module.openChartsManager.currentChart.currentGrid;
				// The chart's Add of a maker, Edit > Undo, File > Save All: neither the maker nor its link to the module is stored.
				driver.On<ManufacturerAddEditItemView>(v => { v.textBoxName.Text = "Yarrow " + unique; DialogDriver.Press(v, "OK"); });
				module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// The new maker's id is read from the grid's own table, before anything is saved.
				string id = grid.dataTable.Select("MANUFACTURERNAME = 'Yarrow " + unique + "'").Single()["MANUFACTURERID"].ToString();
				// The link the grid's controller made for the new maker in its table of module
				// makers; its id is looked for later.
				DataRow link = grid.datagridController.moduleManufacturersDataTable.Select("MODULEMANUFACTURERMANUFACTURERID = " + id).Single();
				// Undo takes the maker away.
				module.editMenuUtility.menuItemEditUndo.PerformClick();
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// No stored link has that id after Save All.
				Assert.False(new UserModuleManufacturers().Exists(Convert.ToInt32(link["MODULEMANUFACTURERID"])));
			});
		}

		/// <summary>
		/// Two makers added before a single Save All must both be linked to this module.
		/// </summary>
		[Fact]
		public void TwoMakersAddedBeforeOneSaveAreBothTheModulesMakers()
		{
			run((suite, module, driver) =>
			{
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesManufacturers.PerformClick();
				// chart is kept so both Adds go to the Manufacturers table.
				IChartView chart = module.openChartsManager.currentChart;
				// Two Adds through the chart, then File > Save All: each maker is read back as one of the module's.
				foreach (string name in new[] { "Yew Looms " + unique, "Zelkova Weaving " + unique })
				{
					// The name is captured per pass of the foreach, so each handler types its own
					// name.
					driver.On<ManufacturerAddEditItemView>(v => { v.textBoxName.Text = name; DialogDriver.Press(v, "OK"); });
					chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				}
				// One Save All stores both makers.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// The makers linked to module 5.
				DataTable makers = new Manufacturers().LoadByModule(5);
				// The first maker added.
				Assert.Single(makers.Select("MANUFACTURERNAME = 'Yew Looms " + unique + "'"));
				// The second maker added.
				Assert.Single(makers.Select("MANUFACTURERNAME = 'Zelkova Weaving " + unique + "'"));
			});
		}

		/// <summary>
		/// A maker added on the Manufacturers table, a line added on the Lines table, and a maker
		/// and line brought by an import, all before one File &gt; Save All, must all be stored
		/// with their module links and folders.
		/// </summary>
		[Fact]
		public void AMakerAddedOnTheChartAndOneImportedBeforeSaveAllAreBothTheModulesMakers()
		{
			run((suite, module, driver) =>
			{
				// import writes a one-row CSV named after the maker and imports it: a new maker,
				// its Basics line and its Teal fabric, in a list named after the maker.
				Action<string> import = (maker) =>
				{
					// The file name joins the maker name and unique.
					string file = Path.Combine(fixture.Root, maker + unique + ".csv");
					File.WriteAllText(file, "MANUFACTURER,LINE,FABRIC,AMOUNT,MEASUREMENT,PRECUT,RATING,LIST,DESCRIPTION,LASTUPDATED\r\n"
						+ maker + " " + unique + "," + maker + " Basics " + unique + "," + maker + " Teal " + unique + ",1,Yards,,," + maker + " " + unique + ",,\r\n");
					// Import must return true.
					Assert.True(new ImportManager(null, null, module.currentModuleID, module).Import(file, ImportManager.FileType.CSV, ImportManager.SourceType.MyInventoryFabrics));
				};
				// A maker and line imported and stored before.
				import("Egret");
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesManufacturers.PerformClick();
				// The chart's Add of a maker, and on the Lines chart of a line (and its folder), not saved; File > Import of a file
				// with another new maker and line; File > Save All.
				driver.On<ManufacturerAddEditItemView>(v => { v.textBoxName.Text = "Osprey " + unique; DialogDriver.Press(v, "OK"); });
				// The Add of the Manufacturers table in front.
				module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesLines.PerformClick();
				// Only the line's name is set; the maker is whatever the dialog offers.
				driver.On<LineAddEditItemView>(v => { v.textBoxName.Text = "Aster Solids " + unique; DialogDriver.Press(v, "OK"); });
				// The Add of the Lines table in front.
				module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				import("Heron");
				// One Save All for everything not yet stored.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// The makers linked to module 5.
				DataTable makers = new Manufacturers().LoadByModule(5);
				// The maker added on the chart.
				Assert.Single(makers.Select("MANUFACTURERNAME = 'Osprey " + unique + "'"));
				// The maker brought by the second import.
				Assert.Single(makers.Select("MANUFACTURERNAME = 'Heron " + unique + "'"));
				// Lines and category items read once for the checks below.
				DataTable lines = new Lines().Load(), folders = new CategoryItems().Load();
				// The line added on the chart is stored.
				Assert.Single(lines.Select("LINENAME = 'Aster Solids " + unique + "'"));
				// The line brought by the import is stored.
				Assert.Single(lines.Select("LINENAME = 'Heron Basics " + unique + "'"));
				// The chart-added line has a folder of its own name.
				Assert.Single(folders.Select("CATEGORYITEMNAME = 'Aster Solids " + unique + "'"));
				// The imported maker has a folder of its own name.
				Assert.Single(folders.Select("CATEGORYITEMNAME = 'Heron " + unique + "'"));
			});
		}

		/// <summary>
		/// A line added on the Lines table and undone before File &gt; Save All must leave no
		/// folder of its name stored.
		/// </summary>
		[Fact]
		public void ALineAddedAndUndoneBeforeSaveAllLeavesNoFolderStored()
		{
			run((suite, module, driver) =>
			{
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesLines.PerformClick();
				// The Lines chart's Add of a line, Edit > Undo, File > Save All: no folder of that name is stored.
				driver.On<LineAddEditItemView>(v => { v.textBoxName.Text = "Aster Solids " + unique; DialogDriver.Press(v, "OK"); });
				// The Add of the Lines table in front.
				module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// Undo takes the line away before any save.
				module.editMenuUtility.menuItemEditUndo.PerformClick();
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// No category item of that name exists, live or deleted.
				Assert.Empty(new CategoryItems().Load().Select("CATEGORYITEMNAME = 'Aster Solids " + unique + "'"));
			});
		}

		/// <summary>
		/// A line added and undone, then added again under the same name, must have its folder
		/// stored live.
		/// </summary>
		[Fact]
		public void ALineAddedAgainUnderTheNameOfAnUndoneOneHasItsFolderStored()
		{
			run((suite, module, driver) =>
			{
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesLines.PerformClick();
				// The Lines chart's Add of a line, Edit > Undo, File > Save All; the Add of a line of that name again, File > Save All:
				// the line stored live has its folder.
				driver.On<LineAddEditItemView>(v => { v.textBoxName.Text = "Aster Solids " + unique; DialogDriver.Press(v, "OK"); });
				// The first Add.
				module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// Undo takes it away.
				module.editMenuUtility.menuItemEditUndo.PerformClick();
				// Save All with the undone line.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				driver.On<LineAddEditItemView>(v => { v.textBoxName.Text = "Aster Solids " + unique; DialogDriver.Press(v, "OK"); });
				// The second Add of the same name.
				module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// This Save All stores the line.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// Single: one folder of that name is stored.
				DataRow folder = new CategoryItems().Load().Select("CATEGORYITEMNAME = 'Aster Solids " + unique + "'").Single();
				// The folder is live.
				Assert.False(Convert.ToBoolean(folder["CATEGORYITEMISDELETED"]));
			});
		}

		/// <summary>
		/// A line added on the Lines table hangs its folder under its maker's folder, and a fabric
		/// imported into such a line is filed under that line's folder, including a maker given its
		/// folder by a new line in the same file.
		/// </summary>
		[Fact]
		public void ALineAddedOnTheChartHangsUnderItsMakersFolderAndAFabricImportedIntoItIsFiledThere()
		{
			run((suite, module, driver) =>
			{
				// import writes rows under the import header and imports them.
				Action<string> import = (rows) =>
				{
					// Each call gets a fresh GUID file name, so the two imports of this job do not
					// write the same file.
					string file = Path.Combine(fixture.Root, "lines-" + Guid.NewGuid().ToString("N") + ".csv");
					File.WriteAllText(file, "MANUFACTURER,LINE,FABRIC,AMOUNT,MEASUREMENT,PRECUT,RATING,LIST,DESCRIPTION,LASTUPDATED\r\n" + rows);
					// Import must return true.
					Assert.True(new ImportManager(null, null, module.currentModuleID, module).Import(file, ImportManager.FileType.CSV, ImportManager.SourceType.MyInventoryFabrics));
				};
				// A maker and line imported, so the maker's folder is stored; on the Lines chart a line of that maker and one of a
				// maker with no folder, File > Save All; then File > Import of a fabric into each line, the second maker getting its
				// folder from a new line of the same file.
				import("Heron " + unique + ",Heron Basics " + unique + ",Heron Teal " + unique + ",1,Yards,,,Heron " + unique + ",,\r\n");
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesLines.PerformClick();
				// Pairs of maker name and line name; the first maker has a folder from the first
				// import, the second is a shipped maker.
				foreach (string[] line in new[] { new[] { "Heron " + unique, "Heron Prints " + unique }, new[] { "Riverbend Mills", "Reed Twill " + unique } })
				{
					// The maker is picked in the dialog before the line name is typed.
					driver.On<LineAddEditItemView>(v => { v.comboBoxFabricManufacturer.SelectedItem = line[0]; v.textBoxName.Text = line[1]; DialogDriver.Press(v, "OK"); });
					// The Add of the Lines table in front.
					module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				}
				// Save All stores both lines.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				import("Heron " + unique + ",Heron Prints " + unique + ",Heron Plum " + unique + ",1,Yards,,,Heron " + unique + ",,\r\n"
					+ "Riverbend Mills,River Stripes " + unique + ",River Blue " + unique + ",1,Yards,,,Heron " + unique + ",,\r\n"
					+ "Riverbend Mills,Reed Twill " + unique + ",Reed Ash " + unique + ",1,Yards,,,Heron " + unique + ",,\r\n");
				// Folders, links and fabrics read once for the checks.
				DataTable folders = new CategoryItems().Load(), links = new ModuleItemCategoryItems().Load(), fabrics = new Fabrics().Load();
				// folder finds a category item by a name plus unique.
				Func<string, DataRow> folder = name => folders.Select("CATEGORYITEMNAME = '" + name + " " + unique + "'").Single();
				// filedIn returns the category id a fabric is filed under in module 5.
				Func<string, string> filedIn = name => links.Select("MODULEITEMCATEGORYITEMMODULEID = 5 AND MODULEITEMCATEGORYITEMMODULEITEMID = "
					+ fabrics.Select("FABRICNAME = '" + name + " " + unique + "'").Single()["FABRICID"]).Single()["MODULEITEMCATEGORYITEMCATEGORYITEMID"].ToString();
				// The chart-added line's folder has the maker's folder as its parent.
				Assert.Equal(folder("Heron")["CATEGORYITEMID"].ToString(), folder("Heron Prints")["CATEGORYITEMPARENTID"].ToString());
				// The fabric imported into that line is filed under its folder.
				Assert.Equal(folder("Heron Prints")["CATEGORYITEMID"].ToString(), filedIn("Heron Plum"));
				// The fabric imported into the other chart-added line is filed under that line's
				// folder.
				Assert.Equal(folder("Reed Twill")["CATEGORYITEMID"].ToString(), filedIn("Reed Ash"));
			});
		}

		/// <summary>
		/// A fabric imported, or added on the Fabrics table, goes on its maker's live line of the
		/// name and is filed under that line's live folder, even where lines of that name were
		/// undone or deleted before.
		/// </summary>
		[Fact]
		public void AFabricImportedOrAddedOnTheFabricsChartGoesOnItsMakersLiveLineAndIsFiledUnderIt()
		{
			run((suite, module, driver) =>
			{
				// The imported maker's name, used throughout.
				string heron = "Heron " + unique;
				// The file name takes the text's length, so the two imports of this job write
				// different files.
				Action<string> import = (text) =>
				{
					string file = Path.Combine(fixture.Root, "live-" + unique + text.Length + ".csv");
					File.WriteAllText(file, "MANUFACTURER,LINE,FABRIC,AMOUNT,MEASUREMENT,PRECUT,RATING,LIST,DESCRIPTION,LASTUPDATED\r\n" + text);
					// Import must return true.
					Assert.True(new ImportManager(null, null, module.currentModuleID, module).Import(file, ImportManager.FileType.CSV, ImportManager.SourceType.MyInventoryFabrics));
				};
				// A maker with its folder imported; on the Lines chart, of that maker: Willow added and undone; Wren added, saved,
				// deleted and saved (its folder stored deleted); Aster added, undone and added again; File > Save All.
				import(heron + ",Heron Basics " + unique + ",Heron Teal " + unique + ",1,Yards,,,Stash,,\r\n");
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				tools.menuItemToolsSystemTablesLines.PerformClick();
				// The Lines table, with the maker picked in its combo.
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentInfoPanelView.comboBox.SelectedItem = heron;
				// add picks the maker in the dialog, names the line, adds it, and undoes the add
				// when asked.
				Action<string, bool> add = (name, undo) =>
				{
					driver.On<LineAddEditItemView>(v => { v.comboBoxFabricManufacturer.SelectedItem = heron; v.textBoxName.Text = name + " " + unique; DialogDriver.Press(v, "OK"); });
					chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
					if (undo)
						module.editMenuUtility.menuItemEditUndo.PerformClick();
				};
				// Willow is added and undone.
				add("Willow", true);
				// Wren is added and kept.
				add("Wren", false);
				// Save All stores Wren.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// The selection is cleared so only Wren's row is clicked.
				chart.currentGrid.unselectAllRows();
				// Wren's row is found by name in the view.
				chart.currentGrid.CurrentCell = new DataGridCell(chart.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["LINENAME"].ToString() == "Wren " + unique), 1);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				// Delete Row deletes Wren; Yes was registered on the line above.
				tools.menuItemToolsDeleteRow.PerformClick();
				// Aster is added and undone.
				add("Aster", true);
				// Aster is added again and kept.
				add("Aster", false);
				// Save All stores Wren deleted and Aster live.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// File > Import of a fabric into each line of the maker, and of one into a line of that name of another maker.
				string[][] rows = { new[] { heron, "Willow " + unique, "Willow Fern " + unique }, new[] { heron, "Wren " + unique, "Wren Dot " + unique },
					new[] { heron, "Aster " + unique, "Aster Plum " + unique }, new[] { "Riverbend Mills", "Heron Basics " + unique, "River Dot " + unique } };
				import(string.Concat(rows.Select(r => string.Join(",", r) + ",1,Yards,,,Stash,,\r\n")));
				// The Fabrics chart on Aster shows Plum, and a fabric added there goes on Plum's line.
				tools.menuItemToolsSystemTablesFabrics.PerformClick();
				// The Fabrics table is read after it opens.
				chart = module.openChartsManager.currentChart;
				// The line picked in the combo is Aster.
				chart.currentInfoPanelView.comboBox.SelectedItem = "Aster " + unique;
				// The grid shows the fabric imported into Aster.
				Assert.Contains("Aster Plum " + unique, chart.currentGrid.CurrentDataView.Cast<DataRowView>().Select(r => r["FABRICNAME"].ToString()));
				driver.On<FabricAddEditItemView>(v => { v.textBoxName.Text = "Aster Sage " + unique; DialogDriver.Press(v, "OK"); });
				// The Add of the Fabrics table in front.
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// Save All stores the added fabric.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// Lines, folders, links, fabrics and makers read once for the checks.
				DataTable lines = new Lines().Load(), folders = new CategoryItems().Load(), links = new ModuleItemCategoryItems().Load(), fabrics = new Fabrics().Load(), makers = new Manufacturers().Load();
				// fabric finds a fabric row by its full name.
				Func<string, DataRow> fabric = name => fabrics.Select("FABRICNAME = '" + name + "'").Single();
				// The fabric added on the table is on the same line as the imported one.
				Assert.Equal(fabric("Aster Plum " + unique)["FABRICLINEID"], fabric("Aster Sage " + unique)["FABRICLINEID"]);
				// Each imported fabric is on its maker's live line of the name, filed under that line's live folder.
				foreach (string[] r in rows)
				{
					// The line each imported fabric is stored on.
					DataRow line = lines.Select("LINEID = " + fabric(r[2])["FABRICLINEID"]).Single();
					// Maker id, line name and deleted flag joined, so one Equal checks all three;
					// e.g. "id|Wren a1b2c3|False" is the live Wren line of that maker, not the
					// deleted one.
					Assert.Equal(makers.Select("MANUFACTURERNAME = '" + r[0] + "'").Single()["MANUFACTURERID"] + "|" + r[1] + "|False", line["LINEMANUFACTURERID"] + "|" + line["LINENAME"] + "|" + Convert.ToBoolean(line["LINEISDELETED"]));
					// The folder the fabric is filed under in module 5.
					DataRow folder = folders.Select("CATEGORYITEMID = " + links.Select("MODULEITEMCATEGORYITEMMODULEID = 5 AND MODULEITEMCATEGORYITEMMODULEITEMID = "
						+ fabric(r[2])["FABRICID"]).Single()["MODULEITEMCATEGORYITEMCATEGORYITEMID"]).Single();
					// The folder carries the line's name and is live.
					Assert.Equal(r[1] + "|False", folder["CATEGORYITEMNAME"] + "|" + Convert.ToBoolean(folder["CATEGORYITEMISDELETED"]));
				}
			});
		}

		/// <summary>
		/// A fabric imported into a new line whose name holds an apostrophe must go on that line,
		/// both when the line is new and when it is already stored.
		/// </summary>
		[Fact]
		public void AFabricImportedIntoALineNamedWithAnApostropheGoesOnThatLine()
		{
			run((suite, module, driver) =>
			{
				// File > Import of a fabric of a new line named with an apostrophe, then of another fabric of that line, stored by then.
				foreach (string fabric in new[] { "Kay's Oat ", "Kay's Sand " })
				{
					// A fresh GUID file name for each pass.
					string file = Path.Combine(fixture.Root, "apostrophe-" + Guid.NewGuid().ToString("N") + ".csv");
					// The line name holds an apostrophe.
					File.WriteAllText(file, "MANUFACTURER,LINE,FABRIC,AMOUNT,MEASUREMENT,PRECUT,RATING,LIST,DESCRIPTION,LASTUPDATED\r\n"
						+ "Northwind Textiles,Kay's Linen " + unique + "," + fabric + unique + ",1,Yards,,,Stash,,\r\n");
					// Import must return true.
					Assert.True(new ImportManager(null, null, module.currentModuleID, module).Import(file, ImportManager.FileType.CSV, ImportManager.SourceType.MyInventoryFabrics));
				}
				// Both fabrics are on the maker's line of that name.
				DataTable fabrics = new Fabrics().Load(), lines = new Lines().Load();
				// The apostrophe is doubled here because DataTable filter strings quote with
				// single quotes; the stored names hold one.
				foreach (string fabric in new[] { "Kay''s Oat ", "Kay''s Sand " })
				{
					// Each fabric is found by its name.
					DataRow saved = fabrics.Select("FABRICNAME = '" + fabric + unique + "'").Single();
					// The line's maker id is 501 and the fabric's line name is the one in the
					// file, so both fabrics are on that maker's line.
					Assert.Equal("501|Kay's Linen " + unique, lines.Select("LINEID = " + saved["FABRICLINEID"]).Single()["LINEMANUFACTURERID"] + "|" + saved["LINENAME"]);
				}
			});
		}

		/// <summary>
		/// Two makers each have a line of the same name; a fabric made with File &gt; New on one of
		/// them, and fabrics added on the Fabrics table for each, must go on the line of the maker
		/// chosen.
		/// </summary>
		[Fact]
		public void AFabricOfTheFabricFormOrTheFabricsChartGoesOnItsMakersLineWhereTwoMakersHaveALineOfTheName()
		{
			run((suite, module, driver) =>
			{
				// The maker and line names used throughout.
				string heron = "Heron " + unique, lawn = "Lawn " + unique;
				string file = Path.Combine(fixture.Root, "lawns-" + unique + ".csv");
				// Two rows: each maker with a line of the same name and one fabric on it.
				File.WriteAllText(file, "MANUFACTURER,LINE,FABRIC,AMOUNT,MEASUREMENT,PRECUT,RATING,LIST,DESCRIPTION,LASTUPDATED\r\n"
					+ "Kite " + unique + "," + lawn + ",Kite Gray " + unique + ",1,Yards,,,Stash,,\r\n" + heron + "," + lawn + ",Heron Blue " + unique + ",1,Yards,,,Stash,,\r\n");
				// Import must return true.
				Assert.True(new ImportManager(null, null, module.currentModuleID, module).Import(file, ImportManager.FileType.CSV, ImportManager.SourceType.MyInventoryFabrics));
				// File > New on Heron's Lawn, File > Save: the fabric is on Heron's Lawn.
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				var form = module.openChartsManager.currentChart.currentForm;
				form.textBoxName.Text = "Heron Fog " + unique;
				form.textBoxUrl.Text = "http://127.0.0.1:8790/fabrics/fog";
				// The maker is chosen before the line, so the line picked is the one of that
				// maker.
				form.comboBoxFabricManufacturer.SelectedItem = heron;
				form.comboBoxFabricLine.SelectedItem = lawn;
				// The category ticked is the maker's own folder.
				form.checkedListBoxFabricCategoryItems.SetItemChecked(form.checkedListBoxFabricCategoryItems.Items.IndexOf(heron), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// fabric reads a fabric by a name plus unique.
				Func<string, DataRow> fabric = name => new Fabrics().Load().Select("FABRICNAME = '" + name + " " + unique + "'").Single();
				// The saved fabric carries the chosen maker's name.
				Assert.Equal(heron, fabric("Heron Fog")["MANUFACTURERNAME"].ToString());
				// The form is closed before the Fabrics table opens.
				module.fileMenuUtility.menuItemFileClose.PerformClick();
				// The Fabrics chart: each Lawn of the Line list shows its own fabrics, and its Add puts one on that line; File > Save All.
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesFabrics.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				// The Fabrics table's combo of lines.
				ComboBox lines = chart.currentInfoPanelView.comboBox;
				// shown holds one string per line of that name.
				string[] shown = new string[2];
				// The positions of both entries reading the shared line name.
				int[] lawns = Enumerable.Range(0, lines.Items.Count).Where(i => lines.Items[i].ToString() == lawn).ToArray();
				for (int k = 0; k < lawns.Length; k++)
				{
					// Each line of that name is picked by its position.
					lines.SelectedIndex = lawns[k];
					// That line's fabric names, sorted and joined by |, e.g. "Blue x|Fog x".
					shown[k] = string.Join("|", chart.currentGrid.CurrentDataView.Cast<DataRowView>().Select(r => r["FABRICNAME"].ToString()).OrderBy(n => n));
					// k is the for loop's variable, captured by the handler; the handler runs
					// during this pass's Add, so it sees this pass's value.
					driver.On<FabricAddEditItemView>(v => { v.textBoxName.Text = "Gull " + k + " " + unique; DialogDriver.Press(v, "OK"); });
					// The Add of the Fabrics table in front.
					chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				}
				// Save All stores both added fabrics.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// One line shows the two fabrics of one maker, the other the one fabric of the
				// other maker.
				Assert.Equal(new[] { "Heron Blue " + unique + "|Heron Fog " + unique, "Kite Gray " + unique }, shown.OrderBy(s => s));
				for (int k = 0; k < 2; k++)
				{
					// For each line, the first fabric listed and the fabric added on it share a
					// line id; unique is stripped because fabric appends it again.
					Assert.Equal(fabric(shown[k].Split('|')[0].Replace(" " + unique, ""))["FABRICLINEID"], fabric("Gull " + k)["FABRICLINEID"]);
				}
			});
		}

		/// <summary>
		/// A fabric made with File &gt; New keeps its line, both on the open form and in the store,
		/// through a later save of the Lines table.
		/// </summary>
		[Fact]
		public void AFabricMadeWithFileNewKeepsItsLineThroughASaveOfTheLinesChart()
		{
			run((suite, module, driver) =>
			{
				// File > New on Riverbend Mills' Island Batiks, File > Save; the Lines chart's Add of a line, File > Save All.
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				var form = module.openChartsManager.currentChart.currentForm;
				form.textBoxName.Text = "Reef Sand " + unique;
				form.textBoxUrl.Text = "http://127.0.0.1:8790/fabrics/reef";
				form.comboBoxFabricManufacturer.SelectedItem = "Riverbend Mills";
				form.comboBoxFabricLine.SelectedItem = "Island Batiks";
				form.checkedListBoxFabricCategoryItems.SetItemChecked(form.checkedListBoxFabricCategoryItems.Items.IndexOf("Batiks"), true);
				// The fabric is saved with its maker and line.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesLines.PerformClick();
				driver.On<LineAddEditItemView>(v => { v.textBoxName.Text = "Reed Voile " + unique; DialogDriver.Press(v, "OK"); });
				// The Add of the Lines table in front.
				module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// Save All stores the new line.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// The form still shows the fabric's line, and the fabric is stored on it.
				Assert.Equal("Island Batiks", form.comboBoxFabricLine.SelectedItem);
				// The stored fabric is still on that line.
				Assert.Equal("Island Batiks", new Fabrics().Load().Select("FABRICNAME = 'Reef Sand " + unique + "'").Single()["LINENAME"].ToString());
			});
		}

		/// <summary>
		/// A fabric added and then edited in the Fabrics table must be stored with the rating and
		/// colour family picked in its dialog.
		/// </summary>
		[Fact]
		public void AFabricAddedAndEditedInTheFabricsTableIsStoredWithTheRatingAndColorFamilyPicked()
		{
			run((suite, module, driver) =>
			{
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesFabrics.PerformClick();
				IChartView table = module.openChartsManager.currentChart;
				// The Fabrics table shows the shipped line.
				table.currentInfoPanelView.comboBox.SelectedItem = "Island Batiks";
				// rate picks a rating by its exact text through FindStringExact.
				Action<FabricAddEditItemView, string> rate = (v, name) => v.comboBoxFabricRating.SelectedIndex = v.comboBoxFabricRating.FindStringExact(name);
				driver.On<FabricAddEditItemView>(v => { v.textBoxName.Text = "Reef Teal " + unique; rate(v, "4 Stars"); v.comboBoxColorFamily.SelectedItem = "Blues"; DialogDriver.Press(v, "OK"); });
				// The Add of the Fabrics table.
				table.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// File > Save stores the added fabric.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// saved reads the stored fabric by its unique name on each call.
				Func<DataRow> saved = () => new Fabrics().Load().Select("FABRICNAME = 'Reef Teal " + unique + "'").Single();
				// 504 and 3 are the ids the job expects for 4 Stars and Blues.
				Assert.Equal(new[] { 504, 3 }, new[] { Convert.ToInt32(saved()["FABRICRATINGID"]), Convert.ToInt32(saved()["FABRICCOLORFAMILYID"]) });

				// Its Edit: 2 Stars, Greens.
				table.currentGrid.CurrentRowIndex = table.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["FABRICNAME"].ToString() == "Reef Teal " + unique);
				// The edit dialog is given 2 Stars and Greens.
				driver.On<FabricAddEditItemView>(v => { rate(v, "2 Stars"); v.comboBoxColorFamily.SelectedItem = "Greens"; DialogDriver.Press(v, "OK"); });
				// The Edit of the row set current just above.
				table.currentInfoPanelView.buttonEdit_Click(this, EventArgs.Empty);
				// Pending 0 shows the edit dialog appeared.
				Assert.Equal(0, driver.Pending);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// 502 and 2 are the ids the job expects for 2 Stars and Greens.
				Assert.Equal(new[] { 502, 2 }, new[] { Convert.ToInt32(saved()["FABRICRATINGID"]), Convert.ToInt32(saved()["FABRICCOLORFAMILYID"]) });
			});
		}

		/// <summary>
		/// A fabric form's save, made while the Fabrics table is open, shows in that table; an edit
		/// there keeps the form's values, and Tools &gt; Delete Fabric in the tree takes the fabric
		/// out of the table.
		/// </summary>
		[Fact]
		public void AFabricFormsSaveShowsInTheOpenFabricsTableWhoseSaveKeepsIt()
		{
			run((suite, module, driver) =>
			{
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView record = module.openChartsManager.currentChart;
				var form = record.currentForm;
				// rating is the form's rating combo, used twice.
				ComboBox rating = form.comboBoxFabricRating;
				form.textBoxName.Text = "Reef Coral " + unique;
				form.textBoxUrl.Text = "http://127.0.0.1:8790/fabrics/coral";
				form.comboBoxFabricManufacturer.SelectedItem = "Riverbend Mills";
				form.comboBoxFabricLine.SelectedItem = "Island Batiks";
				form.checkedListBoxFabricCategoryItems.SetItemChecked(form.checkedListBoxFabricCategoryItems.Items.IndexOf("Batiks"), true);
				// 1 Star is picked at the first save.
				rating.SelectedIndex = rating.FindStringExact("1 Star");
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				// With the Fabrics table open on Island Batiks, the fabric's form stores 5 Stars and another website.
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesFabrics.PerformClick();
				IChartView table = module.openChartsManager.currentChart;
				// The table shows the fabric's line.
				table.currentInfoPanelView.comboBox.SelectedItem = "Island Batiks";
				// Activating the form and letting its events run makes it the chart in front, so
				// File > Save acts on it, not the table.
				record.Activate();
				Application.DoEvents();
				// 5 Stars and a new URL are saved from the form.
				rating.SelectedIndex = rating.FindStringExact("5 Stars");
				form.textBoxUrl.Text = "http://127.0.0.1:8790/fabrics/coral-" + unique;
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				// The table's Edit of the fabric shows 5 Stars, and a description changed there and saved keeps both.
				table.Activate();
				Application.DoEvents();
				// The fabric's row is made current in the table.
				table.currentGrid.CurrentRowIndex = table.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["FABRICNAME"].ToString() == "Reef Coral " + unique);
				string shown = null;
				// The dialog's rating text is recorded, then a description is typed and OK
				// pressed.
				driver.On<FabricAddEditItemView>(v => { shown = v.comboBoxFabricRating.Text; v.textBoxDescription.Text = "Coral " + unique; DialogDriver.Press(v, "OK"); });
				table.currentInfoPanelView.buttonEdit_Click(this, EventArgs.Empty);
				// Pending 0 shows the edit dialog appeared.
				Assert.Equal(0, driver.Pending);
				// Trim before comparing, in case the combo text carries padding.
				Assert.Equal("5 Stars", shown.Trim());
				// The table's save stores the description.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// The stored fabric is read once by the form's id.
				DataRow saved = new Fabrics().Find(form.currentID);
				// The table's description is stored.
				Assert.Equal("Coral " + unique, saved["FABRICDESCRIPTION"].ToString());
				// The form's URL, saved before, is kept.
				Assert.Equal("http://127.0.0.1:8790/fabrics/coral-" + unique, saved["FABRICURL"].ToString());
				// 505 is the id the job expects for the 5 Stars the form saved.
				Assert.Equal(505, Convert.ToInt32(saved["FABRICRATINGID"]));

				// Tools > Delete Fabric of it in the tree takes it out of the table.
				TreeView tree = module.availableFabricsPanelView.currentTreeViewView;
				// The fabric is picked under Batiks in the tree.
				tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Batiks").Nodes.Cast<TreeNode>().Single(n => n.Text == "Reef Coral " + unique);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsDeleteFabric.PerformClick();
				// The fabric's row is gone from the open table's view.
				Assert.DoesNotContain(table.currentGrid.CurrentDataView.Cast<DataRowView>(), r => r["FABRICNAME"].ToString() == "Reef Coral " + unique);
			});
		}

		/// <summary>
		/// An open fabric form keeps its ticked categories and keywords and its rating, and stays
		/// unchanged, through a save of the Fabrics table.
		/// </summary>
		[Fact]
		public void AnOpenFabricFormKeepsItsTicksAndRatingThroughASaveOfTheFabricsTable()
		{
			run((suite, module, driver) =>
			{
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				var form = module.openChartsManager.currentChart.currentForm;
				form.textBoxName.Text = "Reef Kelp " + unique;
				form.textBoxUrl.Text = "http://127.0.0.1:8790/fabrics/kelp";
				form.comboBoxFabricManufacturer.SelectedItem = "Riverbend Mills";
				form.comboBoxFabricLine.SelectedItem = "Island Batiks";
				form.checkedListBoxFabricCategoryItems.SetItemChecked(form.checkedListBoxFabricCategoryItems.Items.IndexOf("Batiks"), true);
				// Solid is ticked as a keyword.
				form.checkedListBoxFabricKeywords.SetItemChecked(form.checkedListBoxFabricKeywords.Items.IndexOf("Solid"), true);
				form.comboBoxFabricRating.SelectedIndex = form.comboBoxFabricRating.FindStringExact("4 Stars");
				// The fabric is saved with its ticks and rating.
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				// The Fabrics table's Add of another fabric, File > Save.
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesFabrics.PerformClick();
				IChartView table = module.openChartsManager.currentChart;
				// The table shows the fabric's line.
				table.currentInfoPanelView.comboBox.SelectedItem = "Island Batiks";
				driver.On<FabricAddEditItemView>(v => { v.textBoxName.Text = "Reef Sea " + unique; DialogDriver.Press(v, "OK"); });
				// The Add of another fabric in the table.
				table.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// The table's save.
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				// The fabric's form still shows its ticks and rating, unchanged.
				Assert.Equal(new object[] { "Batiks" }, form.checkedListBoxFabricCategoryItems.CheckedItems.Cast<object>());
				// Only Solid is ticked among the keywords.
				Assert.Equal(new object[] { "Solid" }, form.checkedListBoxFabricKeywords.CheckedItems.Cast<object>());
				// The rating still reads 4 Stars.
				Assert.Equal("4 Stars", form.comboBoxFabricRating.Text.Trim());
				// The form is not marked changed by the table's save.
				Assert.False(form.IsDirty);
			});
		}

		/// <summary>
		/// Where two makers have a line of the same name, an inventory entry added on one maker's
		/// line must take a fabric of that line.
		/// </summary>
		[Fact]
		public void AnInventoryEntryAddedOnAMakersLineTakesAFabricOfThatLineWhereTwoMakersHaveALineOfTheName()
		{
			run((suite, module, driver) =>
			{
				// The maker and line names used throughout.
				string heron = "Heron " + unique, lawn = "Lawn " + unique;
				string file = Path.Combine(fixture.Root, "entries-" + unique + ".csv");
				// Two rows: each maker with a line of the same name and one fabric.
				File.WriteAllText(file, "MANUFACTURER,LINE,FABRIC,AMOUNT,MEASUREMENT,PRECUT,RATING,LIST,DESCRIPTION,LASTUPDATED\r\n"
					+ "Kite " + unique + "," + lawn + ",Kite Gray " + unique + ",1,Yards,,,Stash " + unique + ",,\r\n" + heron + "," + lawn + ",Heron Blue " + unique + ",1,Yards,,,Stash " + unique + ",,\r\n");
				// Import must return true.
				Assert.True(new ImportManager(null, null, module.currentModuleID, module).Import(file, ImportManager.FileType.CSV, ImportManager.SourceType.MyInventoryFabrics));
				// View > My Inventory Fabrics, a new list, the Add of an entry on Heron's Lawn with the first fabric listed, File > Save.
				((ViewMenu)module.viewMenuUtility).menuItemViewMyInventoryFabric.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				driver.On<MyInventoryListAddEditItemView>(v => { v.textBoxName.Text = "Bin " + unique; DialogDriver.Press(v, "OK"); });
				// The panel's Add makes the list.
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// Maker and line are chosen before the fabric, and index 0 is the first fabric
				// offered for that maker's line.
				driver.On<MyInventoryFabricAddEditItemView>(v => { v.comboBoxFabricManufacturer.SelectedItem = heron; v.comboBoxFabricLine.SelectedItem = lawn; v.comboBoxFabric.SelectedIndex = 0; DialogDriver.Press(v, "OK"); });
				// The entry dialog is opened for an Add.
				chart.currentLinksView.OpenAddEditItem("Add", 1);
				// File > Save stores the list and entry.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// The entry is of Heron's fabric.
				DataRow list = new MyInventoryLists().Load().Select("MYINVENTORYLISTNAME = 'Bin " + unique + "'").Single();
				// The new list's single entry.
				DataRow entry = new MyInventoryFabrics().Load().Select("MYINVENTORYFABRICMYINVENTORYLISTID = " + list["MYINVENTORYLISTID"]).Single();
				// The entry's fabric is the chosen maker's fabric.
				Assert.Equal("Heron Blue " + unique, new Fabrics().Find(Convert.ToInt32(entry["MYINVENTORYFABRICFABRICID"]))["FABRICNAME"].ToString());
			});
		}

		/// <summary>
		/// A maker added again under the name of a maker added and undone must be stored and linked
		/// to this module.
		/// </summary>
		[Fact]
		public void AMakerAddedAgainUnderTheNameOfAMakerAddedAndUndoneIsLinkedAndIsTheModulesMaker()
		{
			run((suite, module, driver) =>
			{
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesManufacturers.PerformClick();
				// The chart's Add of a maker, Edit > Undo, File > Save All; the Add of a maker of that name again, File > Save All:
				// it is stored as one of the module's makers, so the grid and the Lines chart list it when they open again.
				driver.On<ManufacturerAddEditItemView>(v => { v.textBoxName.Text = "Plover " + unique; DialogDriver.Press(v, "OK"); });
				// The first Add.
				module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// Undo takes it away.
				module.editMenuUtility.menuItemEditUndo.PerformClick();
				// Save All with the undone maker.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				driver.On<ManufacturerAddEditItemView>(v => { v.textBoxName.Text = "Plover " + unique; DialogDriver.Press(v, "OK"); });
				// The second Add of the same name.
				module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// Save All stores this one.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// LoadByModule(5) finds exactly one maker of that name linked to this module.
				Assert.Single(new Manufacturers().LoadByModule(5).Select("MANUFACTURERNAME = 'Plover " + unique + "'"));
			});
		}

		/// <summary>
		/// A maker deleted, saved and added again under its name must get the lines added on the
		/// Lines table and by import, and the deleted maker's link to the module must be stored
		/// deleted.
		/// </summary>
		[Fact]
		public void AMakerDeletedSavedAndAddedAgainGetsTheLinesAddedAndImportedAndTheDeletedOnesLinkIsStoredDeleted()
		{
			run((suite, module, driver) =>
			{
				// The maker's name used throughout.
				string yarrow = "Yarrow " + unique;
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				// add answers the maker dialog, clicks the Add of the table in front, and saves
				// all.
				Action add = () =>
				{
					driver.On<ManufacturerAddEditItemView>(v => { v.textBoxName.Text = yarrow; DialogDriver.Press(v, "OK"); });
					module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
					module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				};
				// Manufacturers: Yarrow added, File > Save All, File > Close; opened again, Yarrow clicked, Delete Row, Yes,
				// File > Save All; Yarrow added again, File > Save All.
				tools.menuItemToolsSystemTablesManufacturers.PerformClick();
				// The first maker is added and saved.
				add();
				// Closing and reopening the table reloads its grid from the database, so the row
				// deleted next is the stored maker.
				module.fileMenuUtility.menuItemFileClose.PerformClick();
				tools.menuItemToolsSystemTablesManufacturers.PerformClick();
				// The grid of the reopened table.
				IDatagridView grid = module.openChartsManager.currentChart.currentGrid;
				// The maker's row is found by name and made current.
				grid.CurrentCell = new DataGridCell(grid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["MANUFACTURERNAME"].ToString() == yarrow), 1);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				// Delete Row deletes it; Yes was registered just before.
				tools.menuItemToolsDeleteRow.PerformClick();
				// Save All stores the delete.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// A maker of the same name is added and saved.
				add();
				// Lines: Manufacturer > Yarrow, the Add of a line (listed there), File > Save All; File > Import of a fabric of Yarrow.
				tools.menuItemToolsSystemTablesLines.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				// The Lines table shows the maker's lines.
				chart.currentInfoPanelView.comboBox.SelectedItem = yarrow;
				driver.On<LineAddEditItemView>(v => { v.textBoxName.Text = "Yarrow Twill " + unique; DialogDriver.Press(v, "OK"); });
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// The added line shows in the grid of that maker.
				Assert.Contains("Yarrow Twill " + unique, chart.currentGrid.CurrentDataView.Cast<DataRowView>().Select(r => r["LINENAME"].ToString()));
				// Save All stores the line.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				string file = Path.Combine(fixture.Root, "yarrow-" + unique + ".csv");
				File.WriteAllText(file, "MANUFACTURER,LINE,FABRIC,AMOUNT,MEASUREMENT,PRECUT,RATING,LIST,DESCRIPTION,LASTUPDATED\r\n"
					+ yarrow + ",Yarrow Lawn " + unique + ",Yarrow Lawn Moss " + unique + ",1,Yards,,,Stash,,\r\n");
				// Import must return true.
				Assert.True(new ImportManager(null, null, module.currentModuleID, module).Import(file, ImportManager.FileType.CSV, ImportManager.SourceType.MyInventoryFabrics));
				// The maker deleted has its one link to the module stored deleted, the one added again one live link and both lines.
				DataRow[] makers = new Manufacturers().Load().Select("MANUFACTURERNAME = '" + yarrow + "'", "MANUFACTURERID");
				// Module makers and lines read once for the checks.
				DataTable links = new ModuleManufacturers().Load(), lines = new Lines().Load();
				// linkDeleted reads the single module-5 link of the i-th maker and returns its
				// deleted flag; Single also checks there is one.
				Func<int, bool> linkDeleted = i => Convert.ToBoolean(links.Select("MODULEMANUFACTURERMODULEID = 5 AND MODULEMANUFACTURERMANUFACTURERID = " + makers[i]["MANUFACTURERID"]).Single()["MODULEMANUFACTURERISDELETED"]);
				// The first maker's link is deleted, the second's live.
				Assert.Equal(new[] { true, false }, new[] { linkDeleted(0), linkDeleted(1) });
				// The chart-added line belongs to the maker added again.
				Assert.Equal(makers[1]["MANUFACTURERID"], lines.Select("LINENAME = 'Yarrow Twill " + unique + "'").Single()["LINEMANUFACTURERID"]);
				// The imported line belongs to the maker added again too.
				Assert.Equal(makers[1]["MANUFACTURERID"], lines.Select("LINENAME = 'Yarrow Lawn " + unique + "'").Single()["LINEMANUFACTURERID"]);
			});
		}

		/// <summary>
		/// Charts left open when the suite last closed are opened again at the module's start.
		/// </summary>
		[Fact]
		public void ChartsLeftOpenAtExitAreShownWhenTheModuleStartsAgain()
		{
			run((suite, module, driver) =>
			{
				// Keywords and Ratings were open when the suite last closed: the module's start opens them again.
				OpenedCharts opened = new OpenedCharts();
				// The open-chart rows stored for module 5.
				DataTable charts = opened.LoadByModule(5);
				// A row for the Keywords table, with a position, size and state strings written
				// here, not taken from a real exit.
				Assert.True(opened.Add(charts, 5, (int)IChartView.ChartTypes.Keywords, "5", "{X=0,Y=0}", "{Width=640, Height=480}", "Normal", 1));
				// A row for the Ratings table.
				Assert.True(opened.Add(charts, 5, (int)IChartView.ChartTypes.Ratings, "5", "{X=0,Y=0}", "{Width=640, Height=480}", "Normal", 1));
				// Save must return true.
				Assert.True(opened.Save());
				// LoadModuleStartOptions reads those rows as the module's start does.
				module.LoadModuleStartOptions();
				// The types of the visible MDI children of the suite form.
				IChartView.ChartTypes[] shown = suite.MdiChildren.OfType<IChartView>().Where(c => c.Visible).Select(c => c.CurrentChartType).ToArray();
				Assert.Contains(IChartView.ChartTypes.Keywords, shown);
				Assert.Contains(IChartView.ChartTypes.Ratings, shown);
			});
		}

		/// <summary>
		/// After two switches through the Window menu, File &gt; Close must close the chart in
		/// front and leave the other open.
		/// </summary>
		[Fact]
		public void FileCloseAfterTwoWindowMenuSwitchesClosesTheChartInFront()
		{
			run((suite, module, driver) =>
			{
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				// The first fabric form.
				IChartView first = module.openChartsManager.currentChart;
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				// The second fabric form, in front.
				IChartView second = module.openChartsManager.currentChart;
				// Window > Fabric 1, then Window > Fabric 2, each chosen in the Window menu as a click opens it.
				System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
				// Switches to the first chart, then to the second.
				foreach (IChartView chart in new[] { first, second })
				{
					// The Window menu of the menu the suite form shows, found through the
					// non-public ActiveMenu.
					MenuItem window = ((Menu)typeof(Form).GetProperty("ActiveMenu", flags).GetValue(suite, null))
						.MenuItems.Cast<MenuItem>().Single(m => m.Text == "&Window");
					// PopulateWindowMenu is non-public; it lists the open MDI children in the menu
					// so the items exist to click.
					typeof(MenuItem).GetMethod("PopulateWindowMenu", flags).Invoke(window, null);
					// PerformPopup raises the menu's Popup event, as an opening click does.
					typeof(MenuItem).GetMethod("PerformPopup", flags).Invoke(window, null);
					// The item whose text ends with a space and the chart's caption, however the
					// item text begins.
					window.MenuItems.Cast<MenuItem>().Single(m => m.Text.EndsWith(" " + chart.Text)).PerformClick();
				}
				// File > Close closes Fabric 2, the chart in front, and leaves Fabric 1 open.
				module.fileMenuUtility.menuItemFileClose.PerformClick();
				// The second chart, in front, is closed and disposed.
				Assert.True(second.IsDisposed);
				// The first chart stays open.
				Assert.False(first.IsDisposed);
			});
		}

		/// <summary>
		/// A shipped rating deleted and saved is stored flagged deleted, and Edit &gt; Undo with a
		/// save stores it live again.
		/// </summary>
		[Fact]
		public void AShippedRatingDeletedAndSavedIsStoredDeletedAndUndoStoresItBack()
		{
			run((suite, module, driver) =>
			{
				// Ratings: 2 Stars clicked, Tools > Delete Row, Yes, File > Save All; Edit > Undo, File > Save All.
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				tools.menuItemToolsSystemTablesRatings.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				// The row named 2 Stars, column 1, is made current.
				chart.currentGrid.CurrentCell = new DataGridCell(chart.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["RATINGNAME"].ToString() == "2 Stars"), 1);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				// Delete Row deletes it; Yes was registered just before.
				tools.menuItemToolsDeleteRow.PerformClick();
				// Save All stores the delete.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// Load(502) reads the rating by id, the id the job takes 2 Stars to have; its flag
				// is set.
				Assert.True(Convert.ToBoolean(new Ratings().Load(502).Rows[0]["RATINGISDELETED"]));
				// Undo brings it back.
				module.editMenuUtility.menuItemEditUndo.PerformClick();
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// After the second save the flag is clear, leaving the shipped rating as it was.
				Assert.False(Convert.ToBoolean(new Ratings().Load(502).Rows[0]["RATINGISDELETED"]));
			});
		}

		/// <summary>
		/// A rating added since the last save and deleted with the panel's Delete must disappear
		/// from the table.
		/// </summary>
		[Fact]
		public void TheRatingsPanelsDeleteTakesARatingAddedSinceTheLastSave()
		{
			run((suite, module, driver) =>
			{
				// Ratings: the panel's Add "Gem", value 8, Gem clicked, the panel's Delete, Yes; not saved at closing.
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesRatings.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				// The rating's name used throughout.
				string name = "Gem " + unique;
				// A value of 8 goes in the second box.
				driver.On<RatingAddEditItemView>(v => { v.textBoxName.Text = name; v.textBoxDescription.Text = "8"; DialogDriver.Press(v, "OK"); });
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// The new rating's row is made current.
				chart.currentGrid.CurrentCell = new DataGridCell(chart.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["RATINGNAME"].ToString() == name), 1);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				// The panel's Delete; Yes was registered just before.
				chart.currentInfoPanelView.buttonDelete_Click(this, EventArgs.Empty);
				// No row of the view has the name.
				Assert.DoesNotContain(chart.currentGrid.CurrentDataView.Cast<DataRowView>(), r => r["RATINGNAME"].ToString() == name);
				// No for the save question after the job.
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
			});
		}

		/// <summary>
		/// A keyword added since the last save and deleted with the panel's Delete must disappear
		/// from the table.
		/// </summary>
		[Fact]
		public void TheKeywordsPanelsDeleteTakesAKeywordAddedSinceTheLastSave()
		{
			run((suite, module, driver) =>
			{
				// Keywords: the panel's Add "Plaid", Plaid clicked, the panel's Delete, Yes; not saved at closing.
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesKeywords.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				// The keyword's name used throughout.
				string name = "Plaid " + unique;
				driver.On<KeywordAddEditItemView>(v => { v.textBoxName.Text = name; DialogDriver.Press(v, "OK"); });
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// The new keyword's row is made current.
				chart.currentGrid.CurrentCell = new DataGridCell(chart.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["KEYWORDNAME"].ToString() == name), 1);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				// The panel's Delete; Yes was registered just before.
				chart.currentInfoPanelView.buttonDelete_Click(this, EventArgs.Empty);
				// No row of the view has the name.
				Assert.DoesNotContain(chart.currentGrid.CurrentDataView.Cast<DataRowView>(), r => r["KEYWORDNAME"].ToString() == name);
				// No for the save question after the job.
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
			});
		}

		/// <summary>
		/// The Delete of a new fabric's form, not yet saved, closes the form without storing
		/// anything and asks nothing but the confirmation.
		/// </summary>
		[Fact]
		public void TheFabricFormsDeleteClosesAFabricNotYetSavedWithoutStoringIt()
		{
			run((suite, module, driver) =>
			{
				// File > New, a name typed, the form's Delete, Yes: the form closes, asking nothing more.
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentForm.textBoxName.Text = "Zebra " + unique;
				// Yes is the only answer registered, so any other question would be left
				// unanswered.
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				// The panel's Delete handler of the form's chart, called directly.
				chart.currentInfoPanelView.buttonDelete_Click(this, EventArgs.Empty);
				// The form's chart is disposed.
				Assert.True(chart.IsDisposed);
				// No fabric of that name is stored.
				Assert.Empty(new Fabrics().Load().Select("FABRICNAME = 'Zebra " + unique + "'"));
			});
		}

		/// <summary>
		/// A column added to a chart type that has no columns must be listed.
		/// </summary>
		[Fact]
		public void AColumnAddedToAChartTypeWithNoColumnsIsListed()
		{
			run((suite, module, driver) =>
			{
				// Columns, on the first chart type listed (AvailableFabrics, no columns): the panel's Add; not saved at closing.
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesColumns.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				// Zero rows confirms the table opened on a type with no columns.
				Assert.Equal(0, chart.currentGrid.CurrentDataView.Count);
				// A mapping name and a display name are typed.
				driver.On<ColumnAddEditItemView>(v => { v.textBoxName.Text = "SPARE" + unique; v.textBoxDisplayName.Text = "Spare"; DialogDriver.Press(v, "OK"); });
				// The panel's Add.
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// The view lists only the new column.
				Assert.Equal(new[] { "SPARE" + unique }, chart.currentGrid.CurrentDataView.Cast<DataRowView>().Select(r => r["COLUMNMAPPINGNAME"].ToString()));
				// No for the save question after the job.
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
			});
		}

		/// <summary>
		/// A column added since the last save and deleted with the panel's Delete must disappear
		/// from the Columns table.
		/// </summary>
		[Fact]
		public void TheColumnsPanelsDeleteTakesAColumnAddedSinceTheLastSave()
		{
			run((suite, module, driver) =>
			{
				// Columns, chart type Fabrics: the panel's Add, then the panel's Delete, Yes; not saved at closing.
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesColumns.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentInfoPanelView.comboBox.SelectedItem = "Fabrics";
				// names reads the column mapping names on each call.
				Func<string[]> names = () => chart.currentGrid.CurrentDataView.Cast<DataRowView>().Select(r => r["COLUMNMAPPINGNAME"].ToString()).ToArray();
				// before records the Fabrics chart's columns.
				string[] before = names();
				driver.On<ColumnAddEditItemView>(v => { v.textBoxName.Text = "SPARE" + unique; v.textBoxDisplayName.Text = "Spare"; DialogDriver.Press(v, "OK"); });
				// The panel's Add.
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				// The Delete button's PerformClick acts on the row the Add left current.
				chart.currentInfoPanelView.buttonDelete.PerformClick();
				// The view equals before.
				Assert.Equal(before, names());
				// No for the save question after the job.
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
			});
		}

		/// <summary>
		/// The panel's Delete in the Columns table takes the column clicked once the table is open.
		/// </summary>
		[Fact]
		public void TheColumnsPanelsDeleteTakesTheColumnClickedOnceTheChartIsOpen()
		{
			run((suite, module, driver) =>
			{
				// Columns, chart type Fabrics, the third column clicked (the click has the module set the panel's buttons, as
				// the associations panel does), the panel's Delete, Yes; not saved at closing.
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesColumns.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentInfoPanelView.comboBox.SelectedItem = "Fabrics";
				// Row 2, the third column, column 1 of the grid, is made current.
				chart.currentGrid.CurrentCell = new DataGridCell(2, 1);
				// EnableEditButtons is called after the current cell is set so the panel's buttons
				// follow the row.
				module.EnableEditButtons();
				// The third row's name is read before the delete.
				string third = chart.currentGrid.CurrentDataView[2]["COLUMNMAPPINGNAME"].ToString();
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				// The Delete button acts on the third row.
				chart.currentInfoPanelView.buttonDelete.PerformClick();
				// That name is gone from the view.
				Assert.DoesNotContain(third, chart.currentGrid.CurrentDataView.Cast<DataRowView>().Select(r => r["COLUMNMAPPINGNAME"].ToString()));
				// No for the save question after the job.
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
			});
		}

		/// <summary>
		/// Two keywords added and deleted before a save are not stored live, and the last one's
		/// module link is stored deleted.
		/// </summary>
		[Fact]
		public void AKeywordAddedAndDeletedBeforeSaveIsNotStored()
		{
			run((suite, module, driver) =>
			{
				// Keywords: twice the panel's Add and Tools > Delete Row, Yes (the first delete loads the links); File > Save All.
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				tools.menuItemToolsSystemTablesKeywords.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				// id keeps the last keyword's id for the link check.
				int id = 0;
				// Two passes, each adding and deleting a keyword.
				foreach (string name in new[] { "Spare " + unique, "Dots " + unique })
				{
					driver.On<KeywordAddEditItemView>(v => { v.textBoxName.Text = name; DialogDriver.Press(v, "OK"); });
					chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
					// The new keyword's row in the view.
					int row = chart.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["KEYWORDNAME"].ToString() == name);
					// Its id, read from the view before the delete.
					id = Convert.ToInt32(chart.currentGrid.CurrentDataView[row]["KEYWORDID"]);
					// Its row is made current for the delete.
					chart.currentGrid.CurrentCell = new DataGridCell(row, 1);
					driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
					// Delete Row deletes it; Yes was registered just before.
					tools.menuItemToolsDeleteRow.PerformClick();
				}
				// One Save All after both passes.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();

				// Neither keyword is stored live, and the link of the last is stored deleted.
				Assert.All(new Keywords().Load().Select("KEYWORDNAME LIKE '% " + unique + "'"), k => Assert.True(Convert.ToBoolean(k["KEYWORDISDELETED"])));
				// Every module link of the last keyword is stored deleted.
				Assert.All(new ModuleKeywords().Load().Select("MODULEKEYWORDKEYWORDID = " + id), l => Assert.True(Convert.ToBoolean(l["MODULEKEYWORDISDELETED"])));
			});
		}

		/// <summary>
		/// A shipped keyword deleted and saved is stored flagged deleted, and Undo with a save
		/// stores it live again.
		/// </summary>
		[Fact]
		public void AShippedKeywordDeletedAndSavedIsStoredDeletedAndUndoStoresItBack()
		{
			run((suite, module, driver) =>
			{
				// Keywords: Solid clicked, Tools > Delete Row, Yes, File > Save All; Edit > Undo, File > Save All.
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				tools.menuItemToolsSystemTablesKeywords.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				// The row named Solid, column 1, is made current.
				chart.currentGrid.CurrentCell = new DataGridCell(chart.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["KEYWORDNAME"].ToString() == "Solid"), 1);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				// Delete Row deletes it; Yes was registered just before.
				tools.menuItemToolsDeleteRow.PerformClick();
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// Load(501) reads the keyword by id, the id the job takes Solid to have; its flag
				// is set.
				Assert.True(Convert.ToBoolean(new Keywords().Load(501).Rows[0]["KEYWORDISDELETED"]));
				// Undo brings it back.
				module.editMenuUtility.menuItemEditUndo.PerformClick();
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// After the second save the flag is clear, leaving the shipped keyword as it was.
				Assert.False(Convert.ToBoolean(new Keywords().Load(501).Rows[0]["KEYWORDISDELETED"]));
			});
		}

		/// <summary>
		/// A column deleted and saved is stored flagged deleted, and Undo with a save stores it
		/// live again.
		/// </summary>
		[Fact]
		public void AColumnDeletedAndSavedIsStoredDeletedAndUndoStoresItBack()
		{
			run((suite, module, driver) =>
			{
				// Columns, chart type Fabrics: FABRICURL clicked, the panel's Delete, Yes, File > Save All; Edit > Undo, File > Save All.
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesColumns.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentInfoPanelView.comboBox.SelectedItem = "Fabrics";
				// The FABRICURL row, column 1, is made current.
				chart.currentGrid.CurrentCell = new DataGridCell(chart.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["COLUMNMAPPINGNAME"].ToString() == "FABRICURL"), 1);
				// EnableEditButtons is called after the current cell is set so the Delete follows
				// the row.
				module.EnableEditButtons();
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				// The Delete button; Yes was registered just before.
				chart.currentInfoPanelView.buttonDelete.PerformClick();
				// Save All stores the delete.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// Load(503) reads the column by id, the id the job takes FABRICURL to have; its
				// flag is set.
				Assert.True(Convert.ToBoolean(new Columns().Load(503).Rows[0]["COLUMNISDELETED"]));
				module.editMenuUtility.menuItemEditUndo.PerformClick();
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// After Undo and the second save the flag is clear.
				Assert.False(Convert.ToBoolean(new Columns().Load(503).Rows[0]["COLUMNISDELETED"]));
			});
		}

		/// <summary>
		/// A keyword unticked in the fabric form stays unticked and its link stays deleted through
		/// the form's later saves, for a new fabric and for a shipped one.
		/// </summary>
		[Fact]
		public void AKeywordUntickedInTheFabricFormStaysUntickedAndDeletedThroughItsLaterSaves()
		{
			run((suite, module, driver) =>
			{
				// File > New, Solid and Floral ticked, File > Save; an edit, Save; both unticked, Save; an edit, Save.
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				var form = module.openChartsManager.currentChart.currentForm;
				// keywords is the form's keyword list, reassigned later for the shipped fabric's
				// form.
				CheckedListBox keywords = form.checkedListBoxFabricKeywords;
				form.textBoxName.Text = "Tide " + unique;
				// Batiks is ticked so the fabric has a category.
				form.checkedListBoxFabricCategoryItems.SetItemChecked(form.checkedListBoxFabricCategoryItems.Items.IndexOf("Batiks"), true);
				// Two passes: first both keywords ticked, then both unticked.
				foreach (bool ticked in new[] { true, false })
				{
					keywords.SetItemChecked(keywords.Items.IndexOf("Solid"), ticked);
					keywords.SetItemChecked(keywords.Items.IndexOf("Floral"), ticked);
					// Each pass saves twice with different URLs, so the second save of each pass
					// has a change to store.
					foreach (string url in new[] { "tide", "tide-" + unique })
					{
						form.textBoxUrl.Text = "http://127.0.0.1:8790/fabrics/" + url;
						module.fileMenuUtility.menuItemFileSave.PerformClick();
					}
				}

				// The form shows neither ticked, and the fabric has no live keyword link.
				Assert.Empty(keywords.CheckedItems);
				// Every keyword link of the fabric in module 5 is deleted; All passes on no rows
				// as well.
				Assert.All(new ModuleItemKeywords().LoadByModuleItem(5, form.currentID).Rows.Cast<DataRow>(), l => Assert.True(Convert.ToBoolean(l["MODULEITEMKEYWORDISDELETED"])));

				// Meadow Solids Snow's form (a shipped fabric and link) opened from the tree, Solid unticked, Save; ticked again, Save.
				TreeView tree = module.availableFabricsPanelView.currentTreeViewView;
				// The first child node with the shipped fabric's name, under any category.
				tree.SelectedNode = tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).First(n => n.Text == "Meadow Solids Snow");
				// The double-click handler is called directly to open the fabric's form.
				module.availableFabricsPanelView.currentTreeViewView.treeView_DoubleClick(tree, EventArgs.Empty);
				// The form just opened is now in front.
				keywords = module.openChartsManager.currentChart.currentForm.checkedListBoxFabricKeywords;
				keywords.SetItemChecked(keywords.Items.IndexOf("Solid"), false);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// No keyword is ticked after the save.
				Assert.Empty(keywords.CheckedItems);
				// LoadByModuleItem(5, 1) reads fabric 1's keyword links; row 0 is its shipped
				// link, now deleted.
				Assert.True(Convert.ToBoolean(new ModuleItemKeywords().LoadByModuleItem(5, 1).Rows[0]["MODULEITEMKEYWORDISDELETED"]));
				// Solid is ticked again.
				keywords.SetItemChecked(keywords.Items.IndexOf("Solid"), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// The shipped link is live again after the save, leaving it as shipped for the
				// other jobs.
				Assert.False(Convert.ToBoolean(new ModuleItemKeywords().LoadByModuleItem(5, 1).Rows[0]["MODULEITEMKEYWORDISDELETED"]));
			});
		}

		/// <summary>
		/// Opening and saving the Fabrics table, or a new fabric, stores no recent-file entry
		/// without a name and shows no empty item in the File menu.
		/// </summary>
		[Fact]
		public void OpeningAndSavingTheFabricsTableOrANewFabricStoresNoRecentEntryWithoutAName()
		{
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Fabrics, File > Save All, the table again; File > New, a fabric filled in, File > Save.
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				tools.menuItemToolsSystemTablesFabrics.PerformClick();
				// Save All with only the table open.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// The table is opened again.
				tools.menuItemToolsSystemTablesFabrics.PerformClick();
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				var form = module.openChartsManager.currentChart.currentForm;
				form.textBoxName.Text = "Dune " + unique;
				form.textBoxUrl.Text = "http://127.0.0.1:8790/fabrics/dune";
				form.checkedListBoxFabricCategoryItems.SetItemChecked(form.checkedListBoxFabricCategoryItems.Items.IndexOf("Cottons"), true);
				// The new fabric is saved.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// No stored recent-file row has an empty or null menu name.
				Assert.Empty(new MRUs().Load().Select("MRUMENUNAME = '' OR MRUMENUNAME IS NULL"));
				// No item of the File menu has empty text.
				Assert.DoesNotContain(module.fileMenuUtility.parentMenuItem.MenuItems.Cast<MenuItem>(), m => m.Text == "");
			});
		}

		/// <summary>
		/// A table closed by its own menu item while behind another leaves File &gt; Close to the
		/// table in front.
		/// </summary>
		[Fact]
		public void ATableClosedByItsMenuItemBehindAnotherLeavesFileCloseToTheTableInFront()
		{
			run((suite, module, driver) =>
			{
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				// Three tables opened in turn; Ratings ends in front.
				tools.menuItemToolsSystemTablesManufacturers.PerformClick();
				tools.menuItemToolsSystemTablesKeywords.PerformClick();
				tools.menuItemToolsSystemTablesRatings.PerformClick();
				// Keywords, behind Ratings, is closed by its menu item; File > Close then closes Ratings, the table in front.
				tools.menuItemToolsSystemTablesKeywords.PerformClick();
				// File > Close closes Ratings.
				module.fileMenuUtility.menuItemFileClose.PerformClick();
				// Only Manufacturers stays open: Keywords was closed by its menu item, Ratings by
				// File > Close.
				Assert.Equal(new[] { typeof(ManufacturerChartView) }, suite.MdiChildren.Select(f => f.GetType()).ToArray());
			});
		}

		/// <summary>
		/// The rating of a saved fabric shows when its form is opened again and stays through the
		/// form's next save.
		/// </summary>
		[Fact]
		public void TheRatingOfASavedFabricShowsWhenItsFormIsOpenedAgainAndStaysThroughItsNextSave()
		{
			run((suite, module, driver) =>
			{
				// File > New, 4 Stars, File > Save, File > Close.
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				var form = module.openChartsManager.currentChart.currentForm;
				form.textBoxName.Text = "Harbor " + unique;
				form.textBoxUrl.Text = "http://127.0.0.1:8790/fabrics/harbor";
				form.checkedListBoxFabricCategoryItems.SetItemChecked(form.checkedListBoxFabricCategoryItems.Items.IndexOf("Batiks"), true);
				form.comboBoxFabricRating.SelectedIndex = form.comboBoxFabricRating.FindStringExact("4 Stars");
				// The fabric is saved with its rating.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// The id is kept before the form is closed.
				int id = form.currentID;
				module.fileMenuUtility.menuItemFileClose.PerformClick();

				// Opened again from the tree, it shows 4 Stars; its description changed and saved keeps the rating.
				TreeView tree = module.availableFabricsPanelView.currentTreeViewView;
				// The fabric is picked under Batiks.
				tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Batiks").Nodes.Cast<TreeNode>().Single(n => n.Text == "Harbor " + unique);
				// The double-click handler is called directly to open the form.
				module.availableFabricsPanelView.currentTreeViewView.treeView_DoubleClick(tree, EventArgs.Empty);
				// form now holds the form just opened.
				form = module.openChartsManager.currentChart.currentForm;
				// Trim before comparing, in case the combo text carries padding.
				Assert.Equal("4 Stars", form.comboBoxFabricRating.Text.Trim());
				form.textBoxDescription.Text = "Navy " + unique;
				// A save with only the description changed.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// 504 is the id the job expects for 4 Stars.
				Assert.Equal(504, Convert.ToInt32(new Fabrics().Find(id)["FABRICRATINGID"]));
			});
		}

		/// <summary>
		/// Fabrics deleted by the Available panel's Delete or by Tools &gt; Delete Fabric close
		/// their changed, open forms without saving them, and stay deleted.
		/// </summary>
		[Fact]
		public void FabricsDeletedByThePanelOrToolsCloseTheirChangedFormsUnsavedAndStayDeleted()
		{
			run((suite, module, driver) =>
			{
				// Two fabrics saved in Batiks, each left open in its form and changed.
				string[] names = { "Aster " + unique, "Briar " + unique };
				// Select with ToArray runs the lambda for each name straight away, leaving two
				// saved fabrics, each form still open with an unsaved description.
				IChartView[] forms = names.Select(name =>
				{
					module.fileMenuUtility.menuItemFileNew.PerformClick();
					IChartView chart = module.openChartsManager.currentChart;
					chart.currentForm.textBoxName.Text = name;
					chart.currentForm.textBoxUrl.Text = "http://127.0.0.1:8790/fabrics/" + name.Replace(" ", "");
					chart.currentForm.checkedListBoxFabricCategoryItems.SetItemChecked(chart.currentForm.checkedListBoxFabricCategoryItems.Items.IndexOf("Batiks"), true);
					// Saved before the description is typed.
					module.fileMenuUtility.menuItemFileSave.PerformClick();
					// The description is left unsaved.
					chart.currentForm.textBoxDescription.Text = "Gone " + unique;
					return chart;
				}).ToArray();
				TreeView tree = module.availableFabricsPanelView.currentTreeViewView;
				// fabric finds a fabric node under Batiks by its name.
				Func<string, TreeNode> fabric = name => tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Batiks").Nodes.Cast<TreeNode>().Single(n => n.Text == name);

				// Aster deleted by the panel's Delete, Briar by Tools > Delete Fabric, Yes: only the confirmations ask, and both forms close.
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage).On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				tree.SelectedNode = fabric(names[0]);
				// The panel's Delete handler, called directly.
				module.availableFabricsPanelView.currentInfoPanelView.buttonDelete_Click(this, EventArgs.Empty);
				tree.SelectedNode = fabric(names[1]);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsDeleteFabric.PerformClick();
				// Pending 0 shows both confirmations were asked and nothing else was left
				// registered.
				Assert.Equal(0, driver.Pending);
				// Both forms are disposed.
				Assert.All(forms, chart => Assert.True(chart.IsDisposed));
				// Save All stores nothing for the closed forms.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// Both fabrics are stored deleted.
				Assert.All(forms, chart => Assert.True(Convert.ToBoolean(new Fabrics().Find(chart.currentForm.currentID)["FABRICISDELETED"])));
				// The unsaved description was not stored.
				Assert.All(forms, chart => Assert.NotEqual("Gone " + unique, new Fabrics().Find(chart.currentForm.currentID)["FABRICDESCRIPTION"].ToString()));
			});
		}

		/// <summary>
		/// A table closed by File &gt; Close opens again at the first click of its menu item.
		/// </summary>
		[Fact]
		public void ATableClosedByFileCloseOpensAtTheFirstPickOfItsMenuItem()
		{
			run((suite, module, driver) =>
			{
				// Over the Keywords table, Lines and then Columns, each opened by Tools > System Tables, File > Close, and picked again.
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				// Keywords stays open under the others.
				tools.menuItemToolsSystemTablesKeywords.PerformClick();
				foreach (MenuItem item in new[] { tools.menuItemToolsSystemTablesLines, tools.menuItemToolsSystemTablesColumns })
				{
					// The table is opened.
					item.PerformClick();
					// Its view type is kept.
					Type table = module.openChartsManager.currentChart.GetType();
					// File > Close closes it.
					module.fileMenuUtility.menuItemFileClose.PerformClick();
					// DoEvents lets the close finish before the menu item is clicked again.
					Application.DoEvents();
					// One click must open it again.
					item.PerformClick();
					// A visible MDI child of the same type is open.
					Assert.Contains(suite.MdiChildren, f => f.GetType() == table && f.Visible);
				}
			});
		}

		/// <summary>
		/// The Available panel's Edit of a fabric picked in the tree opens that fabric's form.
		/// </summary>
		[Fact]
		public void ThePanelsEditOfAFabricPickedInTheTreeOpensItsForm()
		{
			run((suite, module, driver) =>
			{
				// Meadow Solids Snow picked in the tree, the Available Fabrics panel's Edit: the fabric's form opens.
				TreeView tree = module.availableFabricsPanelView.currentTreeViewView;
				tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Cottons").Nodes.Cast<TreeNode>().Single(n => n.Text == "Meadow Solids Snow");
				// The panel's Edit handler, called directly.
				module.availableFabricsPanelView.currentInfoPanelView.buttonEdit_Click(this, EventArgs.Empty);
				// The null-conditionals let a missing chart or form fail the Equal with null.
				Assert.Equal("Meadow Solids Snow", module.openChartsManager.currentChart?.currentForm?.textBoxName.Text);
			});
		}

		/// <summary>
		/// A rated fabric's form is previewed and printed, and the printed page carries its rating.
		/// </summary>
		[Fact]
		public void ARatedFabricsFormIsPreviewedAndPrintedWithItsRating()
		{
			run((suite, module, driver) =>
			{
				TreeView tree = module.availableFabricsPanelView.currentTreeViewView;
				tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Cottons").Nodes.Cast<TreeNode>().Single(n => n.Text == "Meadow Solids Charcoal");
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsEditFabric.PerformClick();
				var form = module.openChartsManager.currentChart.currentForm;
				form.comboBoxFabricRating.SelectedIndex = form.comboBoxFabricRating.FindStringExact("3 Stars");
				// A unique description, so the printed page can be found by it.
				form.textBoxDescription.Text = "Slate " + unique;

				// The preview draws its page before it is closed.
				driver.On<PrintPreviewDialog>(p => { p.PrintPreviewControl.Refresh(); p.Close(); });
				// File > Print Preview opens the preview answered above.
				module.fileMenuUtility.menuItemFilePrintPreview.PerformClick();
				// The time is taken before printing, so the helper can look at what was printed
				// after it.
				DateTime printed = DateTime.Now;
				// The print dialog is matched by its title; OK prints.
				driver.On<Form>(f => DialogDriver.Press(f, "OK"), f => f.Text == "Print");
				module.fileMenuUtility.menuItemFilePrint.PerformClick();
				// Pending 0 shows both the preview and the print dialog appeared.
				Assert.Equal(0, driver.Pending);
				// The shared helper of another module's job class is handed the time and the
				// description typed.
				string page = QuanoLix.easySuite.Tests.easyEmbFile.EmbFileJobTests.PrintedPage(printed, "Slate " + unique);
				// The page holds the rating picked.
				Assert.Contains("3 Stars", page);
				// Two No answers for the save questions after the job, so the shipped fabric is
				// not stored changed.
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage).On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
			});
		}

		/// <summary>
		/// A fabric form keeps its colour family through its own save after the Fabrics table saved
		/// another fabric.
		/// </summary>
		[Fact]
		public void AFabricFormKeepsItsColorFamilyThroughItsSaveAfterASaveOfAnotherChart()
		{
			run((suite, module, driver) =>
			{
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				var form = module.openChartsManager.currentChart.currentForm;
				form.textBoxName.Text = "Reef Pumice " + unique;
				form.textBoxUrl.Text = "http://127.0.0.1:8790/fabrics/pumice";
				// Greens is picked as the colour family.
				form.comboBoxFabricColorFamily.SelectedItem = "Greens";
				form.checkedListBoxFabricCategoryItems.SetItemChecked(form.checkedListBoxFabricCategoryItems.Items.IndexOf("Cottons"), true);
				// The fabric is saved with its colour family.
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				// The Fabrics table's Add of another fabric, File > Save; the form's description changed, File > Save All.
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesFabrics.PerformClick();
				IChartView table = module.openChartsManager.currentChart;
				table.currentInfoPanelView.comboBox.SelectedItem = "Island Batiks";
				driver.On<FabricAddEditItemView>(v => { v.textBoxName.Text = "Reef Basalt " + unique; DialogDriver.Press(v, "OK"); });
				// The Add of another fabric in the table.
				table.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// The table's save.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// The form's description is changed.
				form.textBoxDescription.Text = "Grey green " + unique;
				// Save All saves the form.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// Pending 0: no question was asked.
				Assert.Equal(0, driver.Pending);
				// 2 is the colour family id the job expects for Greens.
				Assert.Equal(2, Convert.ToInt32(new Fabrics().Find(form.currentID)["FABRICCOLORFAMILYID"]));
			});
		}

		/// <summary>
		/// An open fabric form shows what the Fabrics table and the By Category chart stored for
		/// it, keeps its own unsaved URL, and its save keeps all of it.
		/// </summary>
		[Fact]
		public void AnOpenFabricFormShowsWhatTheFabricsTableAndTheCategoryChartStoredAndItsSaveKeepsIt()
		{
			run((suite, module, driver) =>
			{
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView record = module.openChartsManager.currentChart;
				var form = record.currentForm;
				string name = "Reef Shell " + unique;
				form.textBoxName.Text = name;
				form.textBoxUrl.Text = "http://127.0.0.1:8790/fabrics/shell";
				form.comboBoxFabricManufacturer.SelectedItem = "Riverbend Mills";
				form.comboBoxFabricLine.SelectedItem = "Island Batiks";
				CheckedListBox categories = form.checkedListBoxFabricCategoryItems;
				categories.SetItemChecked(categories.Items.IndexOf("Batiks"), true);
				// The fabric is saved on the shipped line.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// The URL is changed after the save and left unsaved.
				form.textBoxUrl.Text = "http://127.0.0.1:8790/fabrics/shell-" + unique;

				// The Fabrics table stores another description, colour family and line: the form shows them, keeps its own unsaved
				// website and stays changed.
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesFabrics.PerformClick();
				IChartView table = module.openChartsManager.currentChart;
				table.currentInfoPanelView.comboBox.SelectedItem = "Island Batiks";
				// The fabric's row in the table is made current.
				table.currentGrid.CurrentRowIndex = table.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["FABRICNAME"].ToString() == name);
				driver.On<FabricAddEditItemView>(v =>
				{
					v.textBoxDescription.Text = "Pearl " + unique;
					v.comboBoxColorFamily.SelectedItem = "Greens";
					// A line of the other shipped maker is chosen in the table's dialog.
					v.comboBoxFabricLine.SelectedItem = "Meadow Solids";
					DialogDriver.Press(v, "OK");
				});
				// The table's Edit.
				table.currentInfoPanelView.buttonEdit_Click(this, EventArgs.Empty);
				// The table's save.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// The form shows the table's description, colour family, and the maker and line of
				// the new line.
				Assert.Equal("Pearl " + unique + ",Greens,Northwind Textiles,Meadow Solids", string.Join(",", form.textBoxDescription.Text, form.comboBoxFabricColorFamily.SelectedItem,
					form.comboBoxFabricManufacturer.SelectedItem, form.comboBoxFabricLine.SelectedItem));
				// The form's own unsaved URL is kept.
				Assert.Equal("http://127.0.0.1:8790/fabrics/shell-" + unique, form.textBoxUrl.Text);
				// The form is still marked changed.
				Assert.True(form.IsDirty);

				// View Fabrics By Category puts it into Cottons: the form shows Cottons ticked.
				((ViewMenu)module.viewMenuUtility).menuItemViewFabricsByCategory.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				// The chart is switched to Cottons.
				chart.currentInfoPanelView.comboBox.SelectedItem = "Cottons";
				driver.On<CategoryItemFabricAddEditItemView>(v => { v.listBoxFabrics.SelectedItem = name; DialogDriver.Press(v, "OK"); });
				// The chart's Add of the fabric.
				chart.currentInfoPanelView.buttonAdd.PerformClick();
				// The chart's save.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);
				// Cottons, added by the chart, is ticked beside the form's own Batiks.
				Assert.Equal(new object[] { "Batiks", "Cottons" }, categories.CheckedItems.Cast<object>());

				// File > Save All saves the form: it stores its website beside the table's description, colour family and line, and keeps the Cottons link.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// The stored fabric read by the form's id.
				DataRow saved = new Fabrics().Find(form.currentID);
				// The form's URL and the table's description, colour family id 2 and line name are
				// all stored.
				Assert.Equal("http://127.0.0.1:8790/fabrics/shell-" + unique + ",Pearl " + unique + ",2,Meadow Solids",
					string.Join(",", saved["FABRICURL"], saved["FABRICDESCRIPTION"], saved["FABRICCOLORFAMILYID"], saved["LINENAME"]));
				// One live link to 5002, the id the job uses for Cottons.
				Assert.Single(new ModuleItemCategoryItems().LoadByModuleItem(5, form.currentID).Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = 5002 AND MODULEITEMCATEGORYITEMISDELETED = false"));
			});
		}

		/// <summary>
		/// A fabric taken out of a category by its form and put back by the By Category chart keeps
		/// one live link, which its form's untick takes away.
		/// </summary>
		[Fact]
		public void AFabricTakenOutOfACategoryByItsFormAndPutBackByTheCategoryChartKeepsOneLinkAndItsFormsUntickTakesItOut()
		{
			run((suite, module, driver) =>
			{
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				var form = module.openChartsManager.currentChart.currentForm;
				string name = "Reef Wrack " + unique;
				form.textBoxName.Text = name;
				form.textBoxUrl.Text = "http://127.0.0.1:8790/fabrics/wrack";
				CheckedListBox categories = form.checkedListBoxFabricCategoryItems;
				categories.SetItemChecked(categories.Items.IndexOf("Cottons"), true);
				categories.SetItemChecked(categories.Items.IndexOf("Batiks"), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// batiksLinks counts live links of the fabric to 5003, the id the job uses for
				// Batiks.
				Func<int> batiksLinks = () => new ModuleItemCategoryItems().LoadByModuleItem(5, form.currentID)
					.Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = 5003 AND MODULEITEMCATEGORYITEMISDELETED = false").Length;

				// The form takes it out of Batiks; View Fabrics By Category puts it back (a second link beside the deleted one).
				categories.SetItemChecked(categories.Items.IndexOf("Batiks"), false);
				// The form's save takes it out of Batiks.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				((ViewMenu)module.viewMenuUtility).menuItemViewFabricsByCategory.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				// The chart is switched to Batiks.
				chart.currentInfoPanelView.comboBox.SelectedItem = "Batiks";
				driver.On<CategoryItemFabricAddEditItemView>(v => { v.listBoxFabrics.SelectedItem = name; DialogDriver.Press(v, "OK"); });
				// The chart's Add puts it back.
				chart.currentInfoPanelView.buttonAdd.PerformClick();
				// The chart's save.
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				// File > Save All of the form with a new description keeps one live link; its untick of Batiks and Save All leaves none.
				form.textBoxDescription.Text = "Kelp brown";
				// Save All saves the form.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// One live Batiks link.
				Assert.Equal(1, batiksLinks());
				// The form unticks Batiks again.
				categories.SetItemChecked(categories.Items.IndexOf("Batiks"), false);
				// Save All saves the form.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// Pending 0: no question was asked.
				Assert.Equal(0, driver.Pending);
				// No live Batiks link is left.
				Assert.Equal(0, batiksLinks());
			});
		}

		/// <summary>
		/// A link the By Category chart added is left out of its next save once the fabric's form
		/// took it out since.
		/// </summary>
		[Fact]
		public void TheCategoryChartsNextSaveLeavesOutALinkItAddedThatTheFabricsFormTookOutSince()
		{
			run((suite, module, driver) =>
			{
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				var form = module.openChartsManager.currentChart.currentForm;
				string name = "Reef Moss " + unique;
				form.textBoxName.Text = name;
				form.textBoxUrl.Text = "http://127.0.0.1:8790/fabrics/moss";
				CheckedListBox categories = form.checkedListBoxFabricCategoryItems;
				categories.SetItemChecked(categories.Items.IndexOf("Cottons"), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// batiksLinks counts live links of the fabric to 5003, the id the job uses for
				// Batiks.
				Func<int> batiksLinks = () => new ModuleItemCategoryItems().LoadByModuleItem(5, form.currentID)
					.Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = 5003 AND MODULEITEMCATEGORYITEMISDELETED = false").Length;

				// View Fabrics By Category puts it into Batiks, File > Save; its form takes it out again, File > Save All.
				((ViewMenu)module.viewMenuUtility).menuItemViewFabricsByCategory.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentInfoPanelView.comboBox.SelectedItem = "Batiks";
				// add picks a fabric in the chart's dialog, adds it, and saves.
				Action<string> add = fabric =>
				{
					driver.On<CategoryItemFabricAddEditItemView>(v => { v.listBoxFabrics.SelectedItem = fabric; DialogDriver.Press(v, "OK"); });
					chart.currentInfoPanelView.buttonAdd.PerformClick();
					module.fileMenuUtility.menuItemFileSave.PerformClick();
				};
				// The fabric is put into Batiks by the chart.
				add(name);
				// The form takes it out again.
				categories.SetItemChecked(categories.Items.IndexOf("Batiks"), false);
				// Save All saves the form.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// No live Batiks link.
				Assert.Equal(0, batiksLinks());

				// The chart's Add of another fabric, File > Save: the fabric stays out of Batiks.
				add("Meadow Solids Charcoal");
				// Pending 0 shows the add dialog appeared.
				Assert.Equal(0, driver.Pending);
				// The chart's second save does not bring the link back.
				Assert.Equal(0, batiksLinks());
			});
		}

		/// <summary>
		/// A link the By Keyword chart added is left out of its next save once the fabric's form
		/// took it out since.
		/// </summary>
		[Fact]
		public void TheKeywordChartsNextSaveLeavesOutALinkItAddedThatTheFabricsFormTookOutSince()
		{
			run((suite, module, driver) =>
			{
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				var form = module.openChartsManager.currentChart.currentForm;
				string name = "Reef Lichen " + unique;
				form.textBoxName.Text = name;
				form.textBoxUrl.Text = "http://127.0.0.1:8790/fabrics/lichen";
				CheckedListBox categories = form.checkedListBoxFabricCategoryItems;
				categories.SetItemChecked(categories.Items.IndexOf("Cottons"), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// The id is kept before the form is closed.
				int id = form.currentID;
				module.fileMenuUtility.menuItemFileClose.PerformClick();
				// floralLinks counts the fabric's live keyword links.
				Func<int> floralLinks = () => new ModuleItemKeywords().LoadByModuleItem(5, id).Select("MODULEITEMKEYWORDISDELETED = false").Length;

				// View Fabrics By Keyword gives it Floral, File > Save; its form opened from the tree takes Floral away, File > Save.
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsViewKeywordFabrics_Click(this, EventArgs.Empty);
				IChartView chart = module.openChartsManager.currentChart;
				// The chart is switched to Floral.
				chart.currentInfoPanelView.comboBox.SelectedItem = "Floral";
				// add picks a fabric in the chart's dialog, adds it, and saves.
				Action<string> add = fabric =>
				{
					driver.On<KeywordFabricAddEditItemView>(v => { v.listBoxFabrics.SelectedItem = fabric; DialogDriver.Press(v, "OK"); });
					chart.currentInfoPanelView.buttonAdd.PerformClick();
					module.fileMenuUtility.menuItemFileSave.PerformClick();
				};
				// The chart gives the fabric Floral.
				add(name);
				TreeView tree = module.availableFabricsPanelView.currentTreeViewView;
				// The fabric is picked under Cottons.
				tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Cottons").Nodes.Cast<TreeNode>().Single(n => n.Text == name);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsEditFabric.PerformClick();
				// form now holds the form just opened.
				form = module.openChartsManager.currentChart.currentForm;
				form.checkedListBoxFabricKeywords.SetItemChecked(form.checkedListBoxFabricKeywords.Items.IndexOf("Floral"), false);
				// The form's save takes Floral away.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// No live keyword link.
				Assert.Equal(0, floralLinks());

				// The chart's Add of another fabric, File > Save: the fabric stays without Floral.
				chart.Activate();
				// DoEvents lets the activation be processed.
				Application.DoEvents();
				// Form_Activated is called as well, so the module's handling of the chart's
				// activation runs for it.
				chart.Form_Activated(chart, EventArgs.Empty);
				add("Meadow Solids Charcoal");
				// Pending 0 shows the add dialog appeared.
				Assert.Equal(0, driver.Pending);
				// The chart's second save does not bring Floral back.
				Assert.Equal(0, floralLinks());
			});
		}

		/// <summary>
		/// A fabric given a keyword again by the By Keyword chart, beside its deleted link, loses
		/// it when its form unticks it.
		/// </summary>
		[Fact]
		public void AFabricGivenAKeywordAgainByTheKeywordChartLosesItAtItsFormsUntick()
		{
			run((suite, module, driver) =>
			{
				// A fabric saved with Floral, Floral taken away in its form, File > Save.
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				var form = module.openChartsManager.currentChart.currentForm;
				string name = "Reef Sponge " + unique;
				form.textBoxName.Text = name;
				form.textBoxUrl.Text = "http://127.0.0.1:8790/fabrics/sponge";
				form.checkedListBoxFabricCategoryItems.SetItemChecked(form.checkedListBoxFabricCategoryItems.Items.IndexOf("Cottons"), true);
				CheckedListBox keywords = form.checkedListBoxFabricKeywords;
				keywords.SetItemChecked(keywords.Items.IndexOf("Floral"), true);
				// The fabric is saved with Floral.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				keywords.SetItemChecked(keywords.Items.IndexOf("Floral"), false);
				// The form's save takes Floral away.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// The id is kept before the form is closed.
				int id = form.currentID;
				module.fileMenuUtility.menuItemFileClose.PerformClick();

				// View Fabrics By Keyword gives it Floral again (a second link beside the deleted one), File > Save.
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsViewKeywordFabrics_Click(this, EventArgs.Empty);
				IChartView chart = module.openChartsManager.currentChart;
				// The chart is switched to Floral.
				chart.currentInfoPanelView.comboBox.SelectedItem = "Floral";
				driver.On<KeywordFabricAddEditItemView>(v => { v.listBoxFabrics.SelectedItem = name; DialogDriver.Press(v, "OK"); });
				// The chart's Add gives Floral back.
				chart.currentInfoPanelView.buttonAdd.PerformClick();
				// The chart's save.
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				// Its form opened from the tree shows Floral ticked; the untick and File > Save leave it no live Floral link.
				TreeView tree = module.availableFabricsPanelView.currentTreeViewView;
				// The fabric is picked under Cottons.
				tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Cottons").Nodes.Cast<TreeNode>().Single(n => n.Text == name);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsEditFabric.PerformClick();
				// The list of the form just opened.
				keywords = module.openChartsManager.currentChart.currentForm.checkedListBoxFabricKeywords;
				// Only Floral is ticked.
				Assert.Equal(new object[] { "Floral" }, keywords.CheckedItems.Cast<object>());
				keywords.SetItemChecked(keywords.Items.IndexOf("Floral"), false);
				// The form's save.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// Pending 0 shows the add dialog appeared.
				Assert.Equal(0, driver.Pending);
				// No live keyword link is left.
				Assert.Empty(new ModuleItemKeywords().LoadByModuleItem(5, id).Select("MODULEITEMKEYWORDISDELETED = false"));
			});
		}

		/// <summary>
		/// The Fabrics table's Edit of a fabric with no colour family shows none, and keeps none
		/// through its save.
		/// </summary>
		[Fact]
		public void TheFabricsTablesEditShowsAndKeepsNoColorFamilyForAFabricThatHasNone()
		{
			run((suite, module, driver) =>
			{
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				var form = module.openChartsManager.currentChart.currentForm;
				string name = "Reef Coral " + unique;
				form.textBoxName.Text = name;
				form.textBoxUrl.Text = "http://127.0.0.1:8790/fabrics/coral";
				form.comboBoxFabricManufacturer.SelectedItem = "Riverbend Mills";
				form.comboBoxFabricLine.SelectedItem = "Island Batiks";
				form.checkedListBoxFabricCategoryItems.SetItemChecked(form.checkedListBoxFabricCategoryItems.Items.IndexOf("Batiks"), true);
				// The fabric is saved with no colour family picked.
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				// Tools > System Tables > Fabrics: the Edit of the fabric shows no colour family; its OK of a new description, File > Save.
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesFabrics.PerformClick();
				IChartView table = module.openChartsManager.currentChart;
				table.currentInfoPanelView.comboBox.SelectedItem = "Island Batiks";
				// The fabric's row is made current.
				table.currentGrid.CurrentRowIndex = table.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["FABRICNAME"].ToString() == name);
				// shown starts as an empty string, so Null can only pass if the handler ran and
				// read a null selection.
				object shown = "";
				driver.On<FabricAddEditItemView>(v => { shown = v.comboBoxColorFamily.SelectedItem; v.textBoxDescription.Text = "Coral pink"; DialogDriver.Press(v, "OK"); });
				// The table's Edit.
				table.currentInfoPanelView.buttonEdit_Click(this, EventArgs.Empty);
				// The table's save.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// Pending 0 shows the edit dialog appeared.
				Assert.Equal(0, driver.Pending);
				// The dialog showed no colour family.
				Assert.Null(shown);
				DataRow saved = new Fabrics().Find(form.currentID);
				// The description is stored, and no colour family is stored as 0.
				Assert.Equal("Coral pink,0", saved["FABRICDESCRIPTION"] + "," + saved["FABRICCOLORFAMILYID"]);
			});
		}

		/// <summary>
		/// A fabric form keeps its unsaved ticks and stays changed through another form's save, and
		/// File &gt; Save All then stores them.
		/// </summary>
		[Fact]
		public void AFabricFormKeepsItsUnsavedTicksAndStaysChangedThroughAnotherFormsSave()
		{
			run((suite, module, driver) =>
			{
				// saved makes and saves a fabric in Cottons and returns its chart, still open.
				Func<string, IChartView> saved = name =>
				{
					module.fileMenuUtility.menuItemFileNew.PerformClick();
					var f = module.openChartsManager.currentChart.currentForm;
					f.textBoxName.Text = name;
					f.textBoxUrl.Text = "http://127.0.0.1:8790/fabrics/reef";
					f.checkedListBoxFabricCategoryItems.SetItemChecked(f.checkedListBoxFabricCategoryItems.Items.IndexOf("Cottons"), true);
					module.fileMenuUtility.menuItemFileSave.PerformClick();
					return module.openChartsManager.currentChart;
				};
				// The first form.
				IChartView other = saved("Reef Sand " + unique);
				// The second form, whose ticks are left unsaved.
				IChartView chart = saved("Reef Kelp " + unique);
				var form = chart.currentForm;

				// Batiks and Floral ticked and a description in this form, unsaved; the other form's File > Save.
				form.checkedListBoxFabricCategoryItems.SetItemChecked(form.checkedListBoxFabricCategoryItems.Items.IndexOf("Batiks"), true);
				form.checkedListBoxFabricKeywords.SetItemChecked(form.checkedListBoxFabricKeywords.Items.IndexOf("Floral"), true);
				form.textBoxDescription.Text = "Kelp green";
				// The other form is brought to the front.
				other.Activate();
				// DoEvents lets the activation be processed.
				Application.DoEvents();
				other.currentForm.textBoxDescription.Text = "Sand";
				// File > Save saves the other form.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// Categories then keywords, each in list order: Batiks, Cottons, Floral.
				Assert.Equal(new object[] { "Batiks", "Cottons", "Floral" },
					form.checkedListBoxFabricCategoryItems.CheckedItems.Cast<object>().Concat(form.checkedListBoxFabricKeywords.CheckedItems.Cast<object>()));
				// The form is still marked changed.
				Assert.True(form.IsDirty);

				// File > Save All stores them.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// Pending 0: no question was asked.
				Assert.Equal(0, driver.Pending);
				// The unsaved description is now stored.
				Assert.Equal("Kelp green", new Fabrics().Find(form.currentID)["FABRICDESCRIPTION"].ToString());
				// One live link to 5003, the id the job uses for Batiks.
				Assert.Single(new ModuleItemCategoryItems().LoadByModuleItem(5, form.currentID).Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = 5003 AND MODULEITEMCATEGORYITEMISDELETED = false"));
				// One live link to keyword 502, the id the job uses for Floral.
				Assert.Single(new ModuleItemKeywords().LoadByModuleItem(5, form.currentID).Select("MODULEITEMKEYWORDKEYWORDID = 502 AND MODULEITEMKEYWORDISDELETED = false"));
			});
		}

		/// <summary>
		/// Going back to a changed fabric form after another form's save leaves File &gt; Save
		/// enabled, and the save stores the change.
		/// </summary>
		[Fact]
		public void FileSaveStaysLitOnGoingBackToAChangedFabricFormAfterAnotherFormsSave()
		{
			run((suite, module, driver) =>
			{
				// saved makes and saves a fabric in Cottons and returns its chart, still open.
				Func<string, IChartView> saved = name =>
				{
					module.fileMenuUtility.menuItemFileNew.PerformClick();
					var f = module.openChartsManager.currentChart.currentForm;
					f.textBoxName.Text = name;
					f.textBoxUrl.Text = "http://127.0.0.1:8790/fabrics/reef";
					f.checkedListBoxFabricCategoryItems.SetItemChecked(f.checkedListBoxFabricCategoryItems.Items.IndexOf("Cottons"), true);
					module.fileMenuUtility.menuItemFileSave.PerformClick();
					return module.openChartsManager.currentChart;
				};
				// activate brings a chart to the front, lets events run, and calls its Activated
				// handler directly.
				Action<IChartView> activate = c => { c.Activate(); Application.DoEvents(); c.Form_Activated(c, EventArgs.Empty); };
				IChartView other = saved("Reef Tide " + unique);
				IChartView chart = saved("Reef Wave " + unique);

				// A description in this form, unsaved; the other form's File > Save; back to this form.
				chart.currentForm.textBoxDescription.Text = "Wave blue";
				activate(other);
				other.currentForm.textBoxDescription.Text = "Tide grey";
				// File > Save saves the other form.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// Back to the changed form.
				activate(chart);
				// Save is still enabled.
				Assert.True(module.fileMenuUtility.menuItemFileSave.Enabled);
				// The save stores the description.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// Pending 0: no question was asked.
				Assert.Equal(0, driver.Pending);
				// The description is stored.
				Assert.Equal("Wave blue", new Fabrics().Find(chart.currentForm.currentID)["FABRICDESCRIPTION"].ToString());
			});
		}

		/// <summary>
		/// A fabric added again under the name of a deleted one is saved by its form as a fabric of
		/// its own, and filed under the category ticked.
		/// </summary>
		[Fact]
		public void AFabricAddedAgainUnderTheNameOfADeletedOneIsSavedByItsFormAndFiledUnderItsCategory()
		{
			run((suite, module, driver) =>
			{
				string name = "Reef Gravel " + unique;
				// saved makes a fabric of the name in Cottons, saves it and returns its id.
				Func<int> saved = () =>
				{
					module.fileMenuUtility.menuItemFileNew.PerformClick();
					var f = module.openChartsManager.currentChart.currentForm;
					f.textBoxName.Text = name;
					f.textBoxUrl.Text = "http://127.0.0.1:8790/fabrics/gravel";
					f.checkedListBoxFabricCategoryItems.SetItemChecked(f.checkedListBoxFabricCategoryItems.Items.IndexOf("Cottons"), true);
					module.fileMenuUtility.menuItemFileSave.PerformClick();
					return f.currentID;
				};
				TreeView tree = module.availableFabricsPanelView.currentTreeViewView;
				// SingleOrDefault lets node return null when the fabric is not under Cottons, for
				// the NotNull at the end.
				Func<TreeNode> node = () => tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Cottons").Nodes.Cast<TreeNode>().SingleOrDefault(n => n.Text == name);
				// The first fabric is saved.
				int deleted = saved();
				// Its node is picked for the delete.
				tree.SelectedNode = node();
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsDeleteFabric.PerformClick();

				// File > New of the name, Cottons ticked, File > Save: no duplicate message, a fabric of its own filed under Cottons.
				int id = saved();
				// Pending 0: no duplicate message was shown.
				Assert.Equal(0, driver.Pending);
				// The new fabric has its own id.
				Assert.NotEqual(deleted, id);
				// It is stored live.
				Assert.False(Convert.ToBoolean(new Fabrics().Find(id)["FABRICISDELETED"]));
				// One live link to 5002, the id the job uses for Cottons.
				Assert.Single(new ModuleItemCategoryItems().LoadByModuleItem(5, id).Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = 5002 AND MODULEITEMCATEGORYITEMISDELETED = false"));
				// It shows under Cottons in the tree.
				Assert.NotNull(node());
			});
		}

		/// <summary>
		/// A fabric added again under the name of a deleted one is the fabric the By Category and
		/// By Keyword charts link when they add that name.
		/// </summary>
		[Fact]
		public void AFabricAddedAgainUnderTheNameOfADeletedOneIsTheOneTheCategoryAndKeywordChartsAddsLink()
		{
			run((suite, module, driver) =>
			{
				string name = "Reef Pebble " + unique;
				// saved makes a fabric of the name in Cottons, saves it and returns its id.
				Func<int> saved = () =>
				{
					module.fileMenuUtility.menuItemFileNew.PerformClick();
					var f = module.openChartsManager.currentChart.currentForm;
					f.textBoxName.Text = name;
					f.textBoxUrl.Text = "http://127.0.0.1:8790/fabrics/pebble";
					f.checkedListBoxFabricCategoryItems.SetItemChecked(f.checkedListBoxFabricCategoryItems.Items.IndexOf("Cottons"), true);
					module.fileMenuUtility.menuItemFileSave.PerformClick();
					return f.currentID;
				};
				// The first fabric.
				int deleted = saved();
				TreeView tree = module.availableFabricsPanelView.currentTreeViewView;
				tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Cottons").Nodes.Cast<TreeNode>().Single(n => n.Text == name);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsDeleteFabric.PerformClick();
				// The fabric added again under the name.
				int id = saved();

				// View Fabrics By Category > Batiks and View Fabrics By Keyword > Floral: Add of the name, File > Save each.
				((ViewMenu)module.viewMenuUtility).menuItemViewFabricsByCategory.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				// The chart is switched to Batiks.
				chart.currentInfoPanelView.comboBox.SelectedItem = "Batiks";
				// The dialog picks the fabric by name.
				driver.On<CategoryItemFabricAddEditItemView>(v => { v.listBoxFabrics.SelectedItem = name; DialogDriver.Press(v, "OK"); });
				chart.currentInfoPanelView.buttonAdd.PerformClick();
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsViewKeywordFabrics_Click(this, EventArgs.Empty);
				chart = module.openChartsManager.currentChart;
				// The chart is switched to Floral.
				chart.currentInfoPanelView.comboBox.SelectedItem = "Floral";
				driver.On<KeywordFabricAddEditItemView>(v => { v.listBoxFabrics.SelectedItem = name; DialogDriver.Press(v, "OK"); });
				chart.currentInfoPanelView.buttonAdd.PerformClick();
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// Pending 0 shows both add dialogs appeared.
				Assert.Equal(0, driver.Pending);

				// Both links go to the fabric added again.
				Func<int, string> links = fabric => new ModuleItemCategoryItems().LoadByModuleItem(5, fabric)
					.Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = 5003 AND MODULEITEMCATEGORYITEMISDELETED = false").Length + ","
					+ new ModuleItemKeywords().LoadByModuleItem(5, fabric).Select("MODULEITEMKEYWORDKEYWORDID = 502 AND MODULEITEMKEYWORDISDELETED = false").Length;
				// "1,1 0,0": the new fabric has one live Batiks and one live Floral link, the
				// deleted one has none.
				Assert.Equal("1,1 0,0", links(id) + " " + links(deleted));
			});
		}

		/// <summary>
		/// Two fabrics added on the By Keyword chart before one File &gt; Save are both given the
		/// keyword.
		/// </summary>
		[Fact]
		public void TwoFabricsAddedOnTheKeywordChartBeforeOneSaveAreBothGivenTheKeyword()
		{
			run((suite, module, driver) =>
			{
				// saved makes a fabric in Cottons, saves it and returns its id.
				Func<string, int> saved = name =>
				{
					module.fileMenuUtility.menuItemFileNew.PerformClick();
					var f = module.openChartsManager.currentChart.currentForm;
					f.textBoxName.Text = name;
					f.textBoxUrl.Text = "http://127.0.0.1:8790/fabrics/reef";
					f.checkedListBoxFabricCategoryItems.SetItemChecked(f.checkedListBoxFabricCategoryItems.Items.IndexOf("Cottons"), true);
					module.fileMenuUtility.menuItemFileSave.PerformClick();
					return f.currentID;
				};
				// Both fabrics' ids.
				int[] ids = { saved("Reef Urchin " + unique), saved("Reef Wrasse " + unique) };

				// View Fabrics By Keyword > Floral: Add of each, then one File > Save.
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsViewKeywordFabrics_Click(this, EventArgs.Empty);
				IChartView chart = module.openChartsManager.currentChart;
				// The chart is switched to Floral.
				chart.currentInfoPanelView.comboBox.SelectedItem = "Floral";
				// The name is captured per pass of the foreach, so each handler picks its own
				// fabric.
				foreach (string name in new[] { "Reef Urchin " + unique, "Reef Wrasse " + unique })
				{
					driver.On<KeywordFabricAddEditItemView>(v => { v.listBoxFabrics.SelectedItem = name; DialogDriver.Press(v, "OK"); });
					chart.currentInfoPanelView.buttonAdd.PerformClick();
				}
				// One save for both adds.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// Pending 0 shows both add dialogs appeared.
				Assert.Equal(0, driver.Pending);
				// Each fabric has one live link to keyword 502.
				Assert.All(ids, id => Assert.Single(new ModuleItemKeywords().LoadByModuleItem(5, id).Select("MODULEITEMKEYWORDKEYWORDID = 502 AND MODULEITEMKEYWORDISDELETED = false")));
			});
		}

		/// <summary>
		/// An open fabric form ticks the keyword the By Keyword chart gave the fabric, beside its
		/// own unsaved tick, and its save stores both.
		/// </summary>
		[Fact]
		public void AnOpenFabricFormTicksTheKeywordTheKeywordChartGaveItAndItsSaveKeepsItBesideItsOwnTick()
		{
			run((suite, module, driver) =>
			{
				// A fabric saved in Cottons; its form open with Solid ticked, not saved.
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				var form = module.openChartsManager.currentChart.currentForm;
				string name = "Reef Coral " + unique;
				form.textBoxName.Text = name;
				form.textBoxUrl.Text = "http://127.0.0.1:8790/fabrics/coral";
				form.checkedListBoxFabricCategoryItems.SetItemChecked(form.checkedListBoxFabricCategoryItems.Items.IndexOf("Cottons"), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				CheckedListBox keywords = form.checkedListBoxFabricKeywords;
				// Solid is ticked on the form and left unsaved.
				keywords.SetItemChecked(keywords.Items.IndexOf("Solid"), true);

				// View Fabrics By Keyword gives it Floral, File > Save: the form shows Floral beside its own Solid.
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsViewKeywordFabrics_Click(this, EventArgs.Empty);
				IChartView chart = module.openChartsManager.currentChart;
				// The chart is switched to Floral.
				chart.currentInfoPanelView.comboBox.SelectedItem = "Floral";
				driver.On<KeywordFabricAddEditItemView>(v => { v.listBoxFabrics.SelectedItem = name; DialogDriver.Press(v, "OK"); });
				// The chart's Add.
				chart.currentInfoPanelView.buttonAdd.PerformClick();
				// The chart's save.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// The form shows Floral beside Solid, in list order.
				Assert.Equal(new object[] { "Floral", "Solid" }, keywords.CheckedItems.Cast<object>());

				// File > Save All stores the form with both.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// Pending 0 shows the add dialog appeared.
				Assert.Equal(0, driver.Pending);
				// Two live keyword links: Floral and Solid.
				Assert.Equal(2, new ModuleItemKeywords().LoadByModuleItem(5, form.currentID).Select("MODULEITEMKEYWORDISDELETED = false").Length);
			});
		}

		/// <summary>
		/// A fabric added on the By Keyword and By Category charts where it already stands keeps
		/// one link each, and its form's untick takes both away.
		/// </summary>
		[Fact]
		public void AFabricAddedOnTheKeywordAndCategoryChartsWhereItStandsKeepsOneLinkThatItsFormsUntickTakesAway()
		{
			run((suite, module, driver) =>
			{
				// View Fabrics By Keyword (Floral) and By Category (Batiks) open; then a fabric saved with Floral and Batiks by its form.
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsViewKeywordFabrics_Click(this, EventArgs.Empty);
				IChartView keywordChart = module.openChartsManager.currentChart;
				// The keyword chart is set to Floral.
				keywordChart.currentInfoPanelView.comboBox.SelectedItem = "Floral";
				((ViewMenu)module.viewMenuUtility).menuItemViewFabricsByCategory.PerformClick();
				IChartView categoryChart = module.openChartsManager.currentChart;
				// The category chart is set to Batiks.
				categoryChart.currentInfoPanelView.comboBox.SelectedItem = "Batiks";
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				var form = module.openChartsManager.currentChart.currentForm;
				string name = "Reef Kelp " + unique;
				form.textBoxName.Text = name;
				form.textBoxUrl.Text = "http://127.0.0.1:8790/fabrics/kelp";
				form.checkedListBoxFabricCategoryItems.SetItemChecked(form.checkedListBoxFabricCategoryItems.Items.IndexOf("Batiks"), true);
				form.checkedListBoxFabricKeywords.SetItemChecked(form.checkedListBoxFabricKeywords.Items.IndexOf("Floral"), true);
				// The fabric is saved with Floral and Batiks by its form.
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				// Each chart's Add of the fabric, File > Save All: one live link each.
				driver.On<KeywordFabricAddEditItemView>(v => { v.listBoxFabrics.SelectedItem = name; DialogDriver.Press(v, "OK"); });
				// The keyword chart's Add of the fabric.
				keywordChart.currentInfoPanelView.buttonAdd.PerformClick();
				driver.On<CategoryItemFabricAddEditItemView>(v => { v.listBoxFabrics.SelectedItem = name; DialogDriver.Press(v, "OK"); });
				// The category chart's Add of the fabric.
				categoryChart.currentInfoPanelView.buttonAdd.PerformClick();
				// Save All saves both charts.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// links counts live Floral and Batiks links of the fabric, joined by a comma.
				Func<string> links = () => new ModuleItemKeywords().LoadByModuleItem(5, form.currentID).Select("MODULEITEMKEYWORDKEYWORDID = 502 AND MODULEITEMKEYWORDISDELETED = false").Length + ","
					+ new ModuleItemCategoryItems().LoadByModuleItem(5, form.currentID).Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = 5003 AND MODULEITEMCATEGORYITEMISDELETED = false").Length;
				// One live link of each, not two.
				Assert.Equal("1,1", links());

				// The form's untick of both and File > Save leave it none.
				form.checkedListBoxFabricCategoryItems.SetItemChecked(form.checkedListBoxFabricCategoryItems.Items.IndexOf("Cottons"), true);
				// Cottons was ticked on the line before, so unticking Batiks still leaves the
				// fabric a category.
				form.checkedListBoxFabricCategoryItems.SetItemChecked(form.checkedListBoxFabricCategoryItems.Items.IndexOf("Batiks"), false);
				form.checkedListBoxFabricKeywords.SetItemChecked(form.checkedListBoxFabricKeywords.Items.IndexOf("Floral"), false);
				// Save All saves the form.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// Pending 0: no question was asked.
				Assert.Equal(0, driver.Pending);
				// No live link of either is left.
				Assert.Equal("0,0", links());
			});
		}

		/// <summary>
		/// Charts that hold an unsaved delete of another fabric's tile must not add a second link
		/// for a fabric whose form gave it that link since.
		/// </summary>
		[Fact]
		public void TheKeywordAndCategoryChartsHoldingAnUnsavedDeleteAddNoSecondLinkForAFabricItsFormGaveTheLinkSince()
		{
			run((suite, module, driver) =>
			{
				// saved makes a fabric in Cottons, with Batiks and Floral too when on is true,
				// saves it and returns its chart.
				Func<string, bool, IChartView> saved = (name, on) =>
				{
					module.fileMenuUtility.menuItemFileNew.PerformClick();
					var record = module.openChartsManager.currentChart.currentForm;
					record.textBoxName.Text = name + " " + unique;
					record.textBoxUrl.Text = "http://127.0.0.1:8790/fabrics/reef";
					record.checkedListBoxFabricCategoryItems.SetItemChecked(record.checkedListBoxFabricCategoryItems.Items.IndexOf("Cottons"), true);
					record.checkedListBoxFabricCategoryItems.SetItemChecked(record.checkedListBoxFabricCategoryItems.Items.IndexOf("Batiks"), on);
					record.checkedListBoxFabricKeywords.SetItemChecked(record.checkedListBoxFabricKeywords.Items.IndexOf("Floral"), on);
					module.fileMenuUtility.menuItemFileSave.PerformClick();
					return module.openChartsManager.currentChart;
				};
				// Reef Eel in Batiks with Floral by its form, Reef Gar in Cottons only; View Fabrics By Keyword (Floral) and By
				// Category (Batiks), each holding the Delete of Reef Eel's tile, Yes, unsaved.
				saved("Reef Eel", true);
				// The second fabric, with neither.
				IChartView gar = saved("Reef Gar", false);
				var form = gar.currentForm;
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsViewKeywordFabrics_Click(this, EventArgs.Empty);
				IChartView keywordChart = module.openChartsManager.currentChart;
				// The keyword chart is set to Floral.
				keywordChart.currentInfoPanelView.comboBox.SelectedItem = "Floral";
				((ViewMenu)module.viewMenuUtility).menuItemViewFabricsByCategory.PerformClick();
				IChartView categoryChart = module.openChartsManager.currentChart;
				// The category chart is set to Batiks.
				categoryChart.currentInfoPanelView.comboBox.SelectedItem = "Batiks";
				foreach (IChartView chart in new[] { keywordChart, categoryChart })
				{
					// The first fabric's tile is found by its name and clicked.
					chart.currentLinksView.linkPanel_Click(chart.currentLinksView.FindPanel("Reef Eel " + unique), EventArgs.Empty);
					driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
					// The panel's Delete of the tile, left unsaved.
					chart.currentInfoPanelView.buttonDelete_Click(this, EventArgs.Empty);
				}

				// Reef Gar's form ticks Floral and Batiks, File > Save; each chart's Add of it, File > Save All: one live link each.
				((Form)gar).Activate();
				// The second fabric's form ticks Batiks.
				form.checkedListBoxFabricCategoryItems.SetItemChecked(form.checkedListBoxFabricCategoryItems.Items.IndexOf("Batiks"), true);
				form.checkedListBoxFabricKeywords.SetItemChecked(form.checkedListBoxFabricKeywords.Items.IndexOf("Floral"), true);
				// File > Save saves the form.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				driver.On<KeywordFabricAddEditItemView>(v => { v.listBoxFabrics.SelectedItem = "Reef Gar " + unique; DialogDriver.Press(v, "OK"); });
				// The keyword chart's Add of the second fabric.
				keywordChart.currentInfoPanelView.buttonAdd.PerformClick();
				driver.On<CategoryItemFabricAddEditItemView>(v => { v.listBoxFabrics.SelectedItem = "Reef Gar " + unique; DialogDriver.Press(v, "OK"); });
				// The category chart's Add of the second fabric.
				categoryChart.currentInfoPanelView.buttonAdd.PerformClick();
				// Save All saves both charts.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// links counts the second fabric's live Floral and Batiks links.
				Func<string> links = () => new ModuleItemKeywords().LoadByModuleItem(5, form.currentID).Select("MODULEITEMKEYWORDKEYWORDID = 502 AND MODULEITEMKEYWORDISDELETED = false").Length + ","
					+ new ModuleItemCategoryItems().LoadByModuleItem(5, form.currentID).Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = 5003 AND MODULEITEMCATEGORYITEMISDELETED = false").Length;
				// One live link of each.
				Assert.Equal("1,1", links());

				// The form's untick of both and File > Save All leave it none.
				form.checkedListBoxFabricCategoryItems.SetItemChecked(form.checkedListBoxFabricCategoryItems.Items.IndexOf("Batiks"), false);
				form.checkedListBoxFabricKeywords.SetItemChecked(form.checkedListBoxFabricKeywords.Items.IndexOf("Floral"), false);
				// Save All saves the form.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// Pending 0: no question was asked.
				Assert.Equal(0, driver.Pending);
				// No live link of either is left.
				Assert.Equal("0,0", links());
			});
		}

		/// <summary>
		/// A fabric whose keyword and category links are each stored twice loses both live links of
		/// each when its form unticks them.
		/// </summary>
		[Fact]
		public void AFabricsFormsUntickTakesAwayBothLiveLinksOfAKeywordAndACategoryStoredTwice()
		{
			run((suite, module, driver) =>
			{
				// Reef Ray in Cottons and Batiks with Floral by its form, each of the Batiks and Floral links stored a second time
				// beside the form's (as a chart's Add stored it before).
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				var form = module.openChartsManager.currentChart.currentForm;
				form.textBoxName.Text = "Reef Ray " + unique;
				form.textBoxUrl.Text = "http://127.0.0.1:8790/fabrics/reef";
				form.checkedListBoxFabricCategoryItems.SetItemChecked(form.checkedListBoxFabricCategoryItems.Items.IndexOf("Cottons"), true);
				form.checkedListBoxFabricCategoryItems.SetItemChecked(form.checkedListBoxFabricCategoryItems.Items.IndexOf("Batiks"), true);
				form.checkedListBoxFabricKeywords.SetItemChecked(form.checkedListBoxFabricKeywords.Items.IndexOf("Floral"), true);
				// The form's save stores one link of each.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				ModuleItemKeywords keywordLinks = new ModuleItemKeywords();
				DataTable keywordLinkTable = keywordLinks.LoadByModuleItem(5, form.currentID);
				// A second link to keyword 502 is stored straight through the data class, beside
				// the form's.
				Assert.True(keywordLinks.Add(keywordLinkTable, 502, 5, form.currentID) && keywordLinks.Save(keywordLinkTable));
				ModuleItemCategoryItems categoryLinks = new ModuleItemCategoryItems();
				DataTable categoryLinkTable = categoryLinks.LoadByModuleItem(5, form.currentID);
				// A second link to category 5003 is stored the same way.
				Assert.True(categoryLinks.Add(categoryLinkTable, 5003, 5, form.currentID) && categoryLinks.Save(categoryLinkTable));
				// links counts live Floral and Batiks links of the fabric.
				Func<string> links = () => new ModuleItemKeywords().LoadByModuleItem(5, form.currentID).Select("MODULEITEMKEYWORDKEYWORDID = 502 AND MODULEITEMKEYWORDISDELETED = false").Length + ","
					+ new ModuleItemCategoryItems().LoadByModuleItem(5, form.currentID).Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = 5003 AND MODULEITEMCATEGORYITEMISDELETED = false").Length;
				// Two live links of each before the untick.
				Assert.Equal("2,2", links());

				// The form's untick of Floral and Batiks, File > Save: neither link is left live.
				form.checkedListBoxFabricCategoryItems.SetItemChecked(form.checkedListBoxFabricCategoryItems.Items.IndexOf("Batiks"), false);
				form.checkedListBoxFabricKeywords.SetItemChecked(form.checkedListBoxFabricKeywords.Items.IndexOf("Floral"), false);
				// The form's save.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// Pending 0: no question was asked.
				Assert.Equal(0, driver.Pending);
				// Neither link is left live.
				Assert.Equal("0,0", links());
			});
		}

		/// <summary>
		/// A fabric imported onto a shipped line is filed under that line's folder inside its
		/// maker's folder, and the rebuilt tree shows it there.
		/// </summary>
		[Fact]
		public void AFabricImportedOntoAShippedLineIsFiledUnderTheLinesFolderInItsMakersAndShownInTheTree()
		{
			run((suite, module, driver) =>
			{
				// File > Import of a fabric onto each shipped line.
				string file = Path.Combine(fixture.Root, "shipped-" + unique + ".csv");
				// One fabric onto each shipped line, in one list.
				File.WriteAllText(file, "MANUFACTURER,LINE,FABRIC,AMOUNT,MEASUREMENT,PRECUT,RATING,LIST,DESCRIPTION,LASTUPDATED\r\n"
					+ "Riverbend Mills,Island Batiks,Island Coral " + unique + ",1,Yards,,,Shipped " + unique + ",,\r\n"
					+ "Northwind Textiles,Meadow Solids,Meadow Rust " + unique + ",1,Yards,,,Shipped " + unique + ",,\r\n");
				// Import must return true.
				Assert.True(new ImportManager(null, null, module.currentModuleID, module).Import(file, ImportManager.FileType.CSV, ImportManager.SourceType.MyInventoryFabrics));
				// The tables behind the Available panel are cleared and the panel rebuilt, so the
				// tree shows what the import stored.
				module.ClearAvailablePanelTables();
				module.UpdateAvailablePanel();

				// Each is in the tree under its maker's folder and its line's.
				TreeView tree = module.availableFabricsPanelView.currentTreeViewView;
				// Maker, line and fabric names for each imported fabric.
				foreach (string[] fabric in new[] { new[] { "Riverbend Mills", "Island Batiks", "Island Coral " + unique }, new[] { "Northwind Textiles", "Meadow Solids", "Meadow Rust " + unique } })
				{
					// The line node is found under its maker's node.
					TreeNode line = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == fabric[0]).Nodes.Cast<TreeNode>().Single(n => n.Text == fabric[1]);
					// Exactly one child of the line node has the fabric's name.
					Assert.Single(line.Nodes.Cast<TreeNode>(), n => n.Text == fabric[2]);
				}
			});
		}

		/// <summary>
		/// Links added on the By Category and By Keyword charts but saved after another fabric
		/// form's save are stored beside that form's links.
		/// </summary>
		[Fact]
		public void LinksAddedOnTheCategoryAndKeywordChartsAndSavedAfterAFormsSaveAreStoredBesideTheFormsLinks()
		{
			run((suite, module, driver) =>
			{
				// saved makes a fabric in Cottons, saves it and returns its chart.
				Func<string, IChartView> saved = name =>
				{
					module.fileMenuUtility.menuItemFileNew.PerformClick();
					var f = module.openChartsManager.currentChart.currentForm;
					f.textBoxName.Text = name;
					f.textBoxUrl.Text = "http://127.0.0.1:8790/fabrics/reef";
					f.checkedListBoxFabricCategoryItems.SetItemChecked(f.checkedListBoxFabricCategoryItems.Items.IndexOf("Cottons"), true);
					module.fileMenuUtility.menuItemFileSave.PerformClick();
					return module.openChartsManager.currentChart;
				};
				// The first fabric's id; its form stays open.
				int tang = saved("Reef Tang " + unique).currentForm.currentID;
				// View Fabrics By Keyword (Floral) and By Category (Batiks) open; another fabric saved, its form left open.
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsViewKeywordFabrics_Click(this, EventArgs.Empty);
				IChartView keywordChart = module.openChartsManager.currentChart;
				// The keyword chart is set to Floral.
				keywordChart.currentInfoPanelView.comboBox.SelectedItem = "Floral";
				((ViewMenu)module.viewMenuUtility).menuItemViewFabricsByCategory.PerformClick();
				IChartView categoryChart = module.openChartsManager.currentChart;
				// The category chart is set to Batiks.
				categoryChart.currentInfoPanelView.comboBox.SelectedItem = "Batiks";
				// The second fabric's form, left open.
				var form = saved("Reef Goby " + unique).currentForm;

				// Each chart's Add of the first fabric, not saved; the form's Floral and Batiks, File > Save; then File > Save All.
				driver.On<KeywordFabricAddEditItemView>(v => { v.listBoxFabrics.SelectedItem = "Reef Tang " + unique; DialogDriver.Press(v, "OK"); });
				// The keyword chart's Add of the first fabric, not saved.
				keywordChart.currentInfoPanelView.buttonAdd.PerformClick();
				driver.On<CategoryItemFabricAddEditItemView>(v => { v.listBoxFabrics.SelectedItem = "Reef Tang " + unique; DialogDriver.Press(v, "OK"); });
				// The category chart's Add of the first fabric, not saved.
				categoryChart.currentInfoPanelView.buttonAdd.PerformClick();
				form.checkedListBoxFabricCategoryItems.SetItemChecked(form.checkedListBoxFabricCategoryItems.Items.IndexOf("Batiks"), true);
				form.checkedListBoxFabricKeywords.SetItemChecked(form.checkedListBoxFabricKeywords.Items.IndexOf("Floral"), true);
				// File > Save saves the second fabric's form.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// Save All saves the charts.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// Pending 0 shows both add dialogs appeared.
				Assert.Equal(0, driver.Pending);
				// Both fabrics have one live link to keyword 502 and one to category 5003.
				Assert.All(new[] { tang, form.currentID }, id => Assert.Equal("1,1",
					new ModuleItemKeywords().LoadByModuleItem(5, id).Select("MODULEITEMKEYWORDKEYWORDID = 502 AND MODULEITEMKEYWORDISDELETED = false").Length + ","
					+ new ModuleItemCategoryItems().LoadByModuleItem(5, id).Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = 5003 AND MODULEITEMCATEGORYITEMISDELETED = false").Length));
			});
		}

		/// <summary>
		/// Tools &gt; Delete Row in a table enables File &gt; Save, and the save stores the delete.
		/// </summary>
		[Fact]
		public void ToolsDeleteRowInATableLightsFileSaveWhichStoresTheDelete()
		{
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Lines: a line of Riverbend Mills added, File > Save; its row, Tools > Delete Row, Yes, File > Save.
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				tools.menuItemToolsSystemTablesLines.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				// The Lines table shows the maker's lines.
				chart.currentInfoPanelView.comboBox.SelectedItem = "Riverbend Mills";
				// The maker is picked in the dialog too.
				driver.On<LineAddEditItemView>(v => { v.comboBoxFabricManufacturer.SelectedItem = "Riverbend Mills"; v.textBoxName.Text = "Tide " + unique; DialogDriver.Press(v, "OK"); });
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// The line is saved before it is deleted.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				chart.currentGrid.unselectAllRows();
				// The new line's row is found by name and made current.
				chart.currentGrid.CurrentCell = new DataGridCell(chart.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["LINENAME"].ToString() == "Tide " + unique), 1);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				// Delete Row deletes it; Yes was registered just before.
				tools.menuItemToolsDeleteRow.PerformClick();
				// File > Save stores the delete.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// Pending 0 shows the confirmation was asked.
				Assert.Equal(0, driver.Pending);
				// The line is stored flagged deleted.
				Assert.True(Convert.ToBoolean(new Lines().Load().Select("LINENAME = 'Tide " + unique + "'").Single()["LINEISDELETED"]));
			});
		}

		/// <summary>
		/// A fabric deleted by the Fabrics table's Delete Row closes its changed, open form without
		/// saving it and stays deleted.
		/// </summary>
		[Fact]
		public void AFabricDeletedByTheFabricsTablesDeleteRowClosesItsChangedFormUnsavedAndStaysDeleted()
		{
			run((suite, module, driver) =>
			{
				// A fabric saved on Island Batiks, its form left open and changed.
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView record = module.openChartsManager.currentChart;
				string name = "Reef Perch " + unique;
				record.currentForm.textBoxName.Text = name;
				record.currentForm.textBoxUrl.Text = "http://127.0.0.1:8790/fabrics/perch";
				record.currentForm.comboBoxFabricManufacturer.SelectedItem = "Riverbend Mills";
				record.currentForm.comboBoxFabricLine.SelectedItem = "Island Batiks";
				record.currentForm.checkedListBoxFabricCategoryItems.SetItemChecked(record.currentForm.checkedListBoxFabricCategoryItems.Items.IndexOf("Batiks"), true);
				// The fabric is saved on the shipped line.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// A description is typed into the open form and left unsaved.
				record.currentForm.textBoxDescription.Text = "Gone " + unique;
				// The id is kept for the check.
				int id = record.currentForm.currentID;

				// Tools > System Tables > Fabrics: its row, Tools > Delete Row, Yes, File > Save: the form closes without a question.
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				tools.menuItemToolsSystemTablesFabrics.PerformClick();
				IChartView table = module.openChartsManager.currentChart;
				table.currentInfoPanelView.comboBox.SelectedItem = "Island Batiks";
				table.currentGrid.unselectAllRows();
				// The fabric's row is found by name and made current.
				table.currentGrid.CurrentCell = new DataGridCell(table.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["FABRICNAME"].ToString() == name), 1);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				// Delete Row deletes it; Yes was registered just before.
				tools.menuItemToolsDeleteRow.PerformClick();
				// File > Save of the table closes the fabric's form.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// The form's chart is disposed.
				Assert.True(record.IsDisposed);
				// Save All finds nothing more to ask about.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// Pending 0 shows only the confirmation was asked.
				Assert.Equal(0, driver.Pending);
				DataRow saved = new Fabrics().Find(id);
				// "True," means stored deleted with an empty description: the unsaved text was
				// dropped.
				Assert.Equal("True,", Convert.ToBoolean(saved["FABRICISDELETED"]) + "," + saved["FABRICDESCRIPTION"]);
			});
		}

		/// <summary>
		/// Save All with the deleted fabric's form in front closes that form and leaves the Fabrics
		/// table in front as the current chart.
		/// </summary>
		[Fact]
		public void SaveAllWithTheDeletedFabricsFormInFrontLeavesTheFabricsTableInFrontCurrent()
		{
			run((suite, module, driver) =>
			{
				// Reef Desk's and Reef Cot's forms open, the Fabrics table's Delete Row of Cot, Yes, Window > Cot, File > Save All.
				IChartView[] forms = fabricForms(module, "Reef Desk ", "Reef Cot ");
				// The first fabric's id is kept for the last check.
				int deskID = forms[0].currentForm.currentID;
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				tools.menuItemToolsSystemTablesFabrics.PerformClick();
				IChartView table = module.openChartsManager.currentChart;
				// The table shows the shipped line both fabrics are on.
				table.currentInfoPanelView.comboBox.SelectedItem = "Island Batiks";
				// The second fabric's row is deleted in the table, not saved.
				deleteFabricRow(module, table, driver, "Reef Cot ");
				((Form)forms[1]).Activate();
				// The deleted fabric's form is now the current chart.
				Assert.Same(forms[1], module.openChartsManager.currentChart);
				// Save All with that form in front.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// The form is disposed.
				Assert.True(((Form)forms[1]).IsDisposed);

				// The table, in front, is current: Desk's Delete Row there and File > Save store Desk deleted.
				Assert.Same(table, module.openChartsManager.currentChart);
				// The first fabric's row is deleted in the table.
				deleteFabricRow(module, table, driver, "Reef Desk ");
				// File > Save acts on the table, the current chart.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// Pending 0 shows both confirmations were asked.
				Assert.Equal(0, driver.Pending);
				// The first fabric is stored deleted.
				Assert.True(Convert.ToBoolean(new Fabrics().Find(deskID)["FABRICISDELETED"]));
			});
		}

		/// <summary>Fabrics saved on Island Batiks, their forms left open in turn.</summary>
		private IChartView[] fabricForms(easyFabric module, params string[] names)
		{
			// Fabrics saved on a shipped line with Batiks ticked; ToArray runs the lambda for each
			// name in turn, so the forms are made and saved one after another and all stay open.
			return names.Select(name =>
			{
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView record = module.openChartsManager.currentChart;
				record.currentForm.textBoxName.Text = name + unique;
				record.currentForm.textBoxUrl.Text = "http://127.0.0.1:8790/fabrics/reef";
				record.currentForm.comboBoxFabricManufacturer.SelectedItem = "Riverbend Mills";
				record.currentForm.comboBoxFabricLine.SelectedItem = "Island Batiks";
				record.currentForm.checkedListBoxFabricCategoryItems.SetItemChecked(record.currentForm.checkedListBoxFabricCategoryItems.Items.IndexOf("Batiks"), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				return record;
			}).ToArray();
		}

		/// <summary>The fabric's row picked in the Fabrics table, Tools > Delete Row, Yes.</summary>
		private void deleteFabricRow(easyFabric module, IChartView table, DialogDriver driver, string name)
		{
			// The selection is cleared so only the fabric's row is clicked.
			table.currentGrid.unselectAllRows();
			// The fabric's row is found by its name plus unique and made current.
			table.currentGrid.CurrentCell = new DataGridCell(table.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["FABRICNAME"].ToString() == name + unique), 1);
			// Yes is registered before the delete's confirmation appears.
			driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
			((ToolsMenu)module.toolsMenuUtility).menuItemToolsDeleteRow.PerformClick();
		}

		/// <summary>
		/// A fabric added again under the name of a deleted one is the fabric an imported inventory
		/// entry of that name is of.
		/// </summary>
		[Fact]
		public void AFabricAddedAgainUnderTheNameOfADeletedOneIsTheOneAnImportedInventoryEntryIsOf()
		{
			run((suite, module, driver) =>
			{
				// A fabric saved, deleted by Tools > Delete Fabric, and saved again under its name by File > New.
				string name = "Reef Eel " + unique;
				// saved makes a fabric of the name in Cottons, saves it and returns its id.
				Func<int> saved = () =>
				{
					module.fileMenuUtility.menuItemFileNew.PerformClick();
					var f = module.openChartsManager.currentChart.currentForm;
					f.textBoxName.Text = name;
					f.textBoxUrl.Text = "http://127.0.0.1:8790/fabrics/eel";
					f.checkedListBoxFabricCategoryItems.SetItemChecked(f.checkedListBoxFabricCategoryItems.Items.IndexOf("Cottons"), true);
					module.fileMenuUtility.menuItemFileSave.PerformClick();
					return f.currentID;
				};
				// The first fabric.
				saved();
				TreeView tree = module.availableFabricsPanelView.currentTreeViewView;
				// Its node is picked for the delete.
				tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Cottons").Nodes.Cast<TreeNode>().Single(n => n.Text == name);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsDeleteFabric.PerformClick();
				// The fabric added again under the name.
				int id = saved();

				// File > Import of a My Inventory row of the name: the entry is the new fabric's.
				string file = Path.Combine(fixture.Root, "again-" + unique + ".csv");
				// One row of the name on the shipped line, in a new list.
				File.WriteAllText(file, "MANUFACTURER,LINE,FABRIC,AMOUNT,MEASUREMENT,PRECUT,RATING,LIST,DESCRIPTION,LASTUPDATED\r\n"
					+ "Northwind Textiles,Meadow Solids," + name + ",4,Yards,,,Again " + unique + ",,\r\n");
				// Import must return true.
				Assert.True(new ImportManager(null, null, module.currentModuleID, module).Import(file, ImportManager.FileType.CSV, ImportManager.SourceType.MyInventoryFabrics));
				// Pending 0: no question was asked.
				Assert.Equal(0, driver.Pending);
				// The imported entry is of the fabric added again, not the deleted one.
				Assert.Equal(id.ToString(), new MyInventoryFabrics().Load().Select("MYINVENTORYLISTNAME = 'Again " + unique + "'").Single()["MYINVENTORYFABRICFABRICID"].ToString());
			});
		}

		/// <summary>
		/// A By Keyword chart switched to another keyword shows that keyword's fabrics after a form
		/// saves a fabric with it.
		/// </summary>
		[Fact]
		public void AKeywordChartSwitchedToAnotherKeywordShowsThatOnesFabricsAfterAFormsSave()
		{
			run((suite, module, driver) =>
			{
				// View Fabrics By Keyword, opened on Floral, switched to Solid; a fabric saved with Solid by its form.
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsViewKeywordFabrics_Click(this, EventArgs.Empty);
				IChartView chart = module.openChartsManager.currentChart;
				// The chart is switched from Floral to Solid.
				chart.currentInfoPanelView.comboBox.SelectedItem = "Solid";
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				var form = module.openChartsManager.currentChart.currentForm;
				form.textBoxName.Text = "Reef Sole " + unique;
				form.textBoxUrl.Text = "http://127.0.0.1:8790/fabrics/sole";
				form.checkedListBoxFabricCategoryItems.SetItemChecked(form.checkedListBoxFabricCategoryItems.Items.IndexOf("Cottons"), true);
				form.checkedListBoxFabricKeywords.SetItemChecked(form.checkedListBoxFabricKeywords.Items.IndexOf("Solid"), true);
				// The fabric is saved with Solid.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// The chart shows Solid's fabrics, the new one with them.
				Assert.NotNull(chart.currentLinksView.FindPanel(form.currentID));
			});
		}

		/// <summary>
		/// An open By Category chart shows a fabric its form has just filed under the category.
		/// </summary>
		[Fact]
		public void AnOpenCategoryChartShowsAFabricItsFormFiledUnderTheCategory()
		{
			run((suite, module, driver) =>
			{
				// View Fabrics By Category on Batiks; a fabric saved in Batiks by its form.
				((ViewMenu)module.viewMenuUtility).menuItemViewFabricsByCategory.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				// The chart is set to Batiks.
				chart.currentInfoPanelView.comboBox.SelectedItem = "Batiks";
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				var form = module.openChartsManager.currentChart.currentForm;
				form.textBoxName.Text = "Reef Ray " + unique;
				form.textBoxUrl.Text = "http://127.0.0.1:8790/fabrics/ray";
				form.checkedListBoxFabricCategoryItems.SetItemChecked(form.checkedListBoxFabricCategoryItems.Items.IndexOf("Batiks"), true);
				// The fabric is saved in Batiks.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// The chart has a tile for the fabric's id.
				Assert.NotNull(chart.currentLinksView.FindPanel(form.currentID));
			});
		}

		/// <summary>
		/// The By Keyword chart's Delete takes away a keyword a fabric form gave since the chart
		/// opened.
		/// </summary>
		[Fact]
		public void TheKeywordChartsDeleteTakesAwayAKeywordAFabricsFormGaveSinceItOpened()
		{
			run((suite, module, driver) =>
			{
				// View Fabrics By Keyword open on Floral; then a fabric saved with Floral by its form.
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsViewKeywordFabrics_Click(this, EventArgs.Empty);
				IChartView chart = module.openChartsManager.currentChart;
				// The chart is set to Floral.
				chart.currentInfoPanelView.comboBox.SelectedItem = "Floral";
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				var form = module.openChartsManager.currentChart.currentForm;
				form.textBoxName.Text = "Reef Squid " + unique;
				form.textBoxUrl.Text = "http://127.0.0.1:8790/fabrics/squid";
				form.checkedListBoxFabricCategoryItems.SetItemChecked(form.checkedListBoxFabricCategoryItems.Items.IndexOf("Cottons"), true);
				form.checkedListBoxFabricKeywords.SetItemChecked(form.checkedListBoxFabricKeywords.Items.IndexOf("Floral"), true);
				// The fabric is saved with Floral.
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				// Its tile clicked, the panel's Delete, Yes; File > Save All: no live Floral link is left.
				chart.currentLinksView.linkPanel_Click(chart.currentLinksView.FindPanel(form.currentID), EventArgs.Empty);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				// The panel's Delete of the clicked tile.
				chart.currentInfoPanelView.buttonDelete_Click(this, EventArgs.Empty);
				// Save All saves the chart.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// Pending 0 shows the confirmation was asked.
				Assert.Equal(0, driver.Pending);
				// No live link to keyword 502 is left.
				Assert.Empty(new ModuleItemKeywords().LoadByModuleItem(5, form.currentID).Select("MODULEITEMKEYWORDKEYWORDID = 502 AND MODULEITEMKEYWORDISDELETED = false"));
			});
		}

		/// <summary>
		/// The By Keyword and By Category charts keep showing their other fabrics, at the same
		/// size, after a delete.
		/// </summary>
		[Fact]
		public void TheKeywordAndCategoryChartsKeepShowingTheirOtherFabricsAfterADelete()
		{
			run((suite, module, driver) =>
			{
				// Two fabrics saved in Batiks with Floral; View Fabrics By Keyword (Floral) and By Category (Batiks).
				foreach (string name in new[] { "Reef Crab " + unique, "Reef Dory " + unique })
				{
					module.fileMenuUtility.menuItemFileNew.PerformClick();
					var form = module.openChartsManager.currentChart.currentForm;
					form.textBoxName.Text = name;
					form.textBoxUrl.Text = "http://127.0.0.1:8790/fabrics/reef";
					form.checkedListBoxFabricCategoryItems.SetItemChecked(form.checkedListBoxFabricCategoryItems.Items.IndexOf("Batiks"), true);
					form.checkedListBoxFabricKeywords.SetItemChecked(form.checkedListBoxFabricKeywords.Items.IndexOf("Floral"), true);
					module.fileMenuUtility.menuItemFileSave.PerformClick();
				}
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsViewKeywordFabrics_Click(this, EventArgs.Empty);
				IChartView keywordChart = module.openChartsManager.currentChart;
				// The keyword chart is set to Floral.
				keywordChart.currentInfoPanelView.comboBox.SelectedItem = "Floral";
				((ViewMenu)module.viewMenuUtility).menuItemViewFabricsByCategory.PerformClick();
				IChartView categoryChart = module.openChartsManager.currentChart;
				// The category chart is set to Batiks.
				categoryChart.currentInfoPanelView.comboBox.SelectedItem = "Batiks";

				// On each, the first fabric's tile clicked, Delete, Yes: the second's tile still shows in the chart, which keeps its size.
				foreach (IChartView chart in new[] { keywordChart, categoryChart })
				{
					// The links view's bounds before the delete.
					Rectangle bounds = chart.currentLinksView.Bounds;
					// The first fabric's tile, found by its name, is clicked.
					chart.currentLinksView.linkPanel_Click(chart.currentLinksView.FindPanel("Reef Crab " + unique), EventArgs.Empty);
					driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
					// The panel's Delete of the clicked tile.
					chart.currentInfoPanelView.buttonDelete_Click(this, EventArgs.Empty);
					// The links view keeps its bounds.
					Assert.Equal(bounds, chart.currentLinksView.Bounds);
					// The second fabric's tile is still found.
					Assert.NotNull(chart.currentLinksView.FindPanel("Reef Dory " + unique));
				}
				// Pending 0 shows both confirmations were asked.
				Assert.Equal(0, driver.Pending);
				// Two No answers for the save questions after the job, so neither delete is
				// stored.
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage).On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
			});
		}

		/// <summary>
		/// The By Keyword chart leaves out a shipped fabric whose form took the keyword away.
		/// </summary>
		[Fact]
		public void TheKeywordChartLeavesOutAShippedFabricWhoseFormTookTheKeywordAway()
		{
			run((suite, module, driver) =>
			{
				// Meadow Solids Snow's form (a shipped fabric and link) opened from the tree, Solid unticked, File > Save;
				// View Fabrics By Keyword on Solid. Solid is ticked again and saved before the check, for the other jobs.
				TreeView tree = module.availableFabricsPanelView.currentTreeViewView;
				// The first child node with the shipped fabric's name, under any category.
				tree.SelectedNode = tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).First(n => n.Text == "Meadow Solids Snow");
				// The double-click handler is called directly to open the form.
				module.availableFabricsPanelView.currentTreeViewView.treeView_DoubleClick(tree, EventArgs.Empty);
				IChartView record = module.openChartsManager.currentChart;
				CheckedListBox keywords = record.currentForm.checkedListBoxFabricKeywords;
				keywords.SetItemChecked(keywords.Items.IndexOf("Solid"), false);
				// The form's save takes Solid away.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsViewKeywordFabrics_Click(this, EventArgs.Empty);
				IChartView chart = module.openChartsManager.currentChart;
				// The chart is switched to Solid.
				chart.currentInfoPanelView.comboBox.SelectedItem = "Solid";
				// The tile is looked up while Solid is off; the check is made after the retick, so
				// the shipped link is put back whatever the result.
				Panel snow = chart.currentLinksView.FindPanel(record.currentForm.currentID);
				// The form is brought back to the front.
				record.Activate();
				Application.DoEvents();
				keywords.SetItemChecked(keywords.Items.IndexOf("Solid"), true);
				// The form's save puts Solid back.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// No tile was found for the fabric while it had no Solid link.
				Assert.Null(snow);
			});
		}

		/// <summary>
		/// Jobs go through here: ModuleJobs.Run receives the fixture, module id 5 and the job.
		/// </summary>
		private void run(Action<FormeasySuite, easyFabric, DialogDriver> job)
		{
			ModuleJobs.Run(fixture, 5, job);
		}

		/// <summary>
		/// A Replace made while a Name cell is open for editing keeps the replacement in the cell,
		/// and File &gt; Save stores it.
		/// </summary>
		[Fact]
		public void ReplaceInTheFabricsTableOfANameLeftOpenInItsCellKeepsTheReplacementThatSaveStores()
		{
			// A line of two fabrics, the first misspelt Crimzon.
			Lines lines = new Lines();
			DataTable lineTable = lines.Load();
			// The line is stored under maker id 501 before run starts.
			Assert.True(lines.Add(lineTable, 501, "Open " + unique, "", 0) && lines.Save(lineTable));
			// The new line's id is read from the table after the save.
			int lineID = Convert.ToInt32(lineTable.Select("LINENAME = 'Open " + unique + "'").Single()["LINEID"]);
			Fabrics fabrics = new Fabrics();
			DataTable table = fabrics.LoadByLine(lineID);
			Assert.True(fabrics.Add(table, lineID, "Crimzon " + unique, "", "", 0, 0, "", ""));
			Assert.True(fabrics.Add(table, lineID, "Navy " + unique, "", "", 0, 0, "", ""));
			// Both fabrics are stored before the module starts.
			Assert.True(fabrics.Save(table));
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Fabrics, the line; a click into the text of Crimzon's Name cell; Edit > Replace, Crimzon
				// by Crimson: Replace, its message's OK, Close; a click on the other row; File > Save.
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesFabrics.PerformClick();
				// The Fabrics table shows the new line.
				module.openChartsManager.currentChart.currentInfoPanelView.comboBox.SelectedItem = "Open " + unique;
				// The grid is cast to DataGrid to reach its table styles and editing.
				DataGrid grid = (DataGrid)module.openChartsManager.currentChart.currentGrid;
				// The column style of the Name column, by its mapping name.
				DataGridColumnStyle name = grid.TableStyles[0].GridColumnStyles["FABRICNAME"];
				// The Name cell of row 0 is made current.
				grid.CurrentCell = new DataGridCell(0, grid.TableStyles[0].GridColumnStyles.IndexOf(name));
				// BeginEdit opens that cell for editing.
				grid.BeginEdit(name, 0);
				// The visible DataGridTextBox is the cell's editor; setting IsInEditOrNavigateMode
				// to false puts it in edit mode, as a click into its text does.
				grid.Controls.OfType<DataGridTextBox>().Single(box => box.Visible).IsInEditOrNavigateMode = false;
				driver.On<FindReplaceForm>(f =>
				{
					ComboBox[] boxes = StartTests.Find<ComboBox>(f).OrderBy(c => c.Top).ToArray();
					boxes[0].Text = "Crimzon";
					boxes[1].Text = "Crimson";
					// Replace, not Replace All, acts on the found match only.
					DialogDriver.Press(f, "Replace");
				});
				driver.On<Form>(f => DialogDriver.Press(f, "OK"), DialogDriver.IsMessage);
				// The dialog is closed once no message box is open.
				driver.On<FindReplaceForm>(f => DialogDriver.Press(f, "Close"), f => !Application.OpenForms.Cast<Form>().Any(DialogDriver.IsMessage));
				// Edit > Replace opens the form driven by the handlers above.
				module.editMenuUtility.menuItemEditReplace.PerformClick();
				// Moving to the other row ends the cell's edit before the save.
				grid.CurrentCell = new DataGridCell(1, 1);
				// File > Save stores the table.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// Pending 0 shows all answers were used.
				Assert.Equal(0, driver.Pending);
				// The stored names, in the order LoadByLine returns them, hold the replacement.
				Assert.Equal("Crimson " + unique + ",Navy " + unique, string.Join(",", new Fabrics().LoadByLine(lineID).Rows.Cast<DataRow>().Select(r => r["FABRICNAME"].ToString())));
			});
		}
			[Fact]
		public void ANameTypedOverAStoredKeywordOrMakerIsStoredBySaveAllOrCloseYesItsCellLeftOrStillOpen()
		{
			run((suite, module, driver) =>
			{
				// The table opened, the panel's Add, File > Save; the Name cell of the row clicked, " Co" typed.
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				// typeOverTheRowAdded opens the table, adds a row through the dialog the caller
				// registered, saves, then types " Co" after the text in the visible editor of the
				// new row's name cell.
				Func<MenuItem, IChartView> typeOverTheRowAdded = item =>
				{
					item.PerformClick();
					IChartView chart = module.openChartsManager.currentChart;
					chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
					// The row is saved before its name is typed over.
					module.fileMenuUtility.menuItemFileSave.PerformClick();
					// The grid's column styles, to find the name column's position.
					GridColumnStylesCollection columns = chart.currentGrid.TableStyles[0].GridColumnStyles;
					// The new row is the one whose name ends with unique; COLUMNNAME_NAME is the
					// grid's own name column, which differs between the two tables.
					int row = chart.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r[chart.currentGrid.COLUMNNAME_NAME].ToString().EndsWith(unique));
					// The name cell of the new row is made current, so its editor shows.
					chart.currentGrid.CurrentCell = new DataGridCell(row, columns.IndexOf(columns[chart.currentGrid.COLUMNNAME_NAME]));
					((DataGrid)chart.currentGrid).Controls.OfType<TextBox>().Single(box => box.Visible).Text += " Co";
					// The chart is returned so the caller can act on it.
					return chart;
				};
				// Keywords: Tartan, a click on the other row, File > Save All.
				driver.On<KeywordAddEditItemView>(v => { v.textBoxName.Text = "Tartan " + unique; DialogDriver.Press(v, "OK"); });
				// The keyword is added and typed over.
				IChartView keywords = typeOverTheRowAdded(tools.menuItemToolsSystemTablesKeywords);
				// Moves to the other row, 1 if the current is 0 and 0 otherwise, which leaves the
				// edited cell.
				keywords.currentGrid.CurrentCell = new DataGridCell(keywords.currentGrid.CurrentRowIndex == 0 ? 1 : 0, 1);
				// Save All stores the edit.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// The keyword is stored under the typed name.
				Assert.Single(new Keywords().LoadByModule(5).Select("KEYWORDNAME = 'Tartan " + unique + " Co'"));
				// Manufacturers: Heron, its cell still open; File > Close asks, Yes.
				driver.On<ManufacturerAddEditItemView>(v => { v.textBoxName.Text = "Heron " + unique; DialogDriver.Press(v, "OK"); });
				// The maker is added and typed over, its cell left open.
				typeOverTheRowAdded(tools.menuItemToolsSystemTablesManufacturers);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				// File > Close asks to save, answered Yes.
				module.fileMenuUtility.menuItemFileClose.PerformClick();
				// Pending 0 shows the question was asked.
				Assert.Equal(0, driver.Pending);
				// The maker is stored under the typed name.
				Assert.Single(new Manufacturers().LoadByModule(5).Select("MANUFACTURERNAME = 'Heron " + unique + " Co'"));
			});
		}

		/// <summary>
		/// A keyword deleted in the Keywords table and brought back by Undo keeps its links through
		/// the save, and its fabric's form shows it ticked.
		/// </summary>
		[Fact]
		public void AKeywordDeletedInTheKeywordsTableAndBroughtBackByUndoKeepsItsLinksThroughSaveAndItsFabricShowsItTicked()
		{
			run((suite, module, driver) =>
			{
				// Keywords: the panel's Add of Plaid, File > Save, File > Close; File > New, Tide Voile with Plaid ticked, File > Save, File > Close.
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				tools.menuItemToolsSystemTablesKeywords.PerformClick();
				driver.On<KeywordAddEditItemView>(v => { v.textBoxName.Text = "Plaid " + unique; DialogDriver.Press(v, "OK"); });
				module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// The keyword is saved before the fabric uses it.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				module.fileMenuUtility.menuItemFileClose.PerformClick();
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				var form = module.openChartsManager.currentChart.currentForm;
				form.textBoxName.Text = "Tide Voile " + unique;
				form.textBoxUrl.Text = "http://127.0.0.1:8790/fabrics/tidevoile";
				form.checkedListBoxFabricCategoryItems.SetItemChecked(form.checkedListBoxFabricCategoryItems.Items.IndexOf("Batiks"), true);
				// The new keyword is ticked on the fabric's form.
				form.checkedListBoxFabricKeywords.SetItemChecked(form.checkedListBoxFabricKeywords.Items.IndexOf("Plaid " + unique), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// The id is kept before the form is closed.
				int id = form.currentID;
				module.fileMenuUtility.menuItemFileClose.PerformClick();

				// Keywords again: Plaid clicked, the panel's Delete, Yes; Edit > Undo; File > Save.
				tools.menuItemToolsSystemTablesKeywords.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				// The keyword's row is found by name and made current.
				chart.currentGrid.CurrentCell = new DataGridCell(chart.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["KEYWORDNAME"].ToString() == "Plaid " + unique), 1);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				// The panel's Delete; Yes was registered just before.
				chart.currentInfoPanelView.buttonDelete_Click(this, EventArgs.Empty);
				// Undo brings the keyword back before any save.
				module.editMenuUtility.menuItemEditUndo.PerformClick();
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// Pending 0 shows the confirmation was asked.
				Assert.Equal(0, driver.Pending);

				// The fabric's link and the module's link are stored live, and Tide Voile opened again shows Plaid ticked.
				int keywordID = Convert.ToInt32(new Keywords().Load().Select("KEYWORDNAME = 'Plaid " + unique + "'").Single()["KEYWORDID"]);
				// The fabric's link to the keyword is live.
				Assert.Single(new ModuleItemKeywords().LoadByModuleItem(5, id).Select("MODULEITEMKEYWORDKEYWORDID = " + keywordID + " AND MODULEITEMKEYWORDISDELETED = false"));
				// The keyword's link to the module is live.
				Assert.Single(new ModuleKeywords().Load().Select("MODULEKEYWORDKEYWORDID = " + keywordID + " AND MODULEKEYWORDISDELETED = false"));
				TreeView tree = module.availableFabricsPanelView.currentTreeViewView;
				tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Batiks").Nodes.Cast<TreeNode>().Single(n => n.Text == "Tide Voile " + unique);
				// The double-click handler is called directly to open the fabric's form.
				module.availableFabricsPanelView.currentTreeViewView.treeView_DoubleClick(tree, EventArgs.Empty);
				// The keyword is ticked on the form.
				Assert.Contains("Plaid " + unique, module.openChartsManager.currentChart.currentForm.checkedListBoxFabricKeywords.CheckedItems.Cast<object>().Select(k => k.ToString()));
			});
		}

		/// <summary>
		/// A rating picked for an inventory or wish-list entry, after a rating of the same name was
		/// deleted, is stored as the live rating and shown when the entry is opened again.
		/// </summary>
		[Fact]
		public void ARatingPickedForAnInventoryOrWishListFabricAfterARatingOfItsNameWasDeletedIsStoredAndShownWhenTheEntryIsOpenedAgain()
		{
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Ratings: the panel's Add "Keen", value 3, File > Save; Keen clicked, the panel's Delete, Yes,
				// File > Save; the panel's Add "Keen", value 3, again, File > Save.
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesRatings.PerformClick();
				IChartView table = module.openChartsManager.currentChart;
				// The rating's name used throughout.
				string keen = "Keen " + unique;
				driver.On<RatingAddEditItemView>(v => { v.textBoxName.Text = keen; v.textBoxDescription.Text = "3"; DialogDriver.Press(v, "OK"); });
				table.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// The first rating is saved.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// Its row is found by name and made current.
				table.currentGrid.CurrentCell = new DataGridCell(table.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["RATINGNAME"].ToString() == keen), 1);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				table.currentInfoPanelView.buttonDelete_Click(this, EventArgs.Empty);
				// The delete is saved.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				driver.On<RatingAddEditItemView>(v => { v.textBoxName.Text = keen; v.textBoxDescription.Text = "3"; DialogDriver.Press(v, "OK"); });
				// A rating of the same name is added again.
				table.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// Pending 0 shows all answers were used.
				Assert.Equal(0, driver.Pending);
				// Both ratings of the name, sorted by id: the deleted one first, the live one
				// second.
				DataRow[] keens = new Ratings().Load().Select("RATINGNAME = '" + keen + "'", "RATINGID");
				// The first is deleted, the second live.
				Assert.Equal(new[] { true, false }, keens.Select(r => Convert.ToBoolean(r["RATINGISDELETED"])).ToArray());
				// The live rating's id, expected on both entries.
				string live = keens[1]["RATINGID"].ToString();
				System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;

				// View > My Inventory Fabrics: a list, the panel's Add, an entry rated Keen, File > Save; a double click on it.
				((ViewMenu)module.viewMenuUtility).menuItemViewMyInventoryFabric.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				driver.On<MyInventoryListAddEditItemView>(v => { v.textBoxName.Text = "Bin " + unique; DialogDriver.Press(v, "OK"); });
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// The entry's rating is picked by its exact name.
				driver.On<MyInventoryFabricAddEditItemView>(v => { v.comboBoxFabricRating.SelectedIndex = v.comboBoxFabricRating.FindStringExact(keen); DialogDriver.Press(v, "OK"); });
				// The entry dialog is opened for an Add.
				chart.currentLinksView.OpenAddEditItem("Add", 1);
				// File > Save stores the list and entry.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				string shown = "";
				// The dialog's rating text is recorded, then Cancel.
				driver.On<MyInventoryFabricAddEditItemView>(v => { shown = v.comboBoxFabricRating.Text; DialogDriver.Press(v, "Cancel"); });
				// A double click on the entry's single tile, through the protected OnDoubleClick.
				typeof(Control).GetMethod("OnDoubleClick", flags).Invoke(StartTests.Find<Panel>(chart.currentLinksView).Single(p => p.Name.StartsWith("linkPanel_")), new object[] { EventArgs.Empty });
				// Pending 0 shows the dialog was opened.
				Assert.Equal(0, driver.Pending);
				DataRow list = new MyInventoryLists().Load().Select("MYINVENTORYLISTNAME = 'Bin " + unique + "'").Single();
				// The entry holds the live rating's id.
				Assert.Equal(live, new MyInventoryFabrics().Load().Select("MYINVENTORYFABRICMYINVENTORYLISTID = " + list["MYINVENTORYLISTID"]).Single()["MYINVENTORYFABRICRATINGID"].ToString());
				// The dialog showed the rating's name.
				Assert.Equal(keen, shown);

				// View > My Wish List Fabrics: the same.
				((ViewMenu)module.viewMenuUtility).menuItemViewMyWishListFabric.PerformClick();
				chart = module.openChartsManager.currentChart;
				driver.On<MyWishListListAddEditItemView>(v => { v.textBoxName.Text = "Wants " + unique; DialogDriver.Press(v, "OK"); });
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// The list is saved before its entry is added.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				driver.On<MyWishListFabricAddEditItemView>(v => { v.comboBoxFabricRating.SelectedIndex = v.comboBoxFabricRating.FindStringExact(keen); DialogDriver.Press(v, "OK"); });
				// The entry dialog is opened for an Add.
				chart.currentLinksView.OpenAddEditItem("Add", 1);
				// File > Save stores the entry.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				shown = "";
				driver.On<MyWishListFabricAddEditItemView>(v => { shown = v.comboBoxFabricRating.Text; DialogDriver.Press(v, "Cancel"); });
				// A double click on the entry's single tile.
				typeof(Control).GetMethod("OnDoubleClick", flags).Invoke(StartTests.Find<Panel>(chart.currentLinksView).Single(p => p.Name.StartsWith("linkPanel_")), new object[] { EventArgs.Empty });
				// Pending 0 shows the dialog was opened.
				Assert.Equal(0, driver.Pending);
				DataRow wishes = new MyWishListLists().Load().Select("MYWISHLISTLISTNAME = 'Wants " + unique + "'").Single();
				// The entry holds the live rating's id.
				Assert.Equal(live, new MyWishListFabrics().Load().Select("MYWISHLISTFABRICMYWISHLISTLISTID = " + wishes["MYWISHLISTLISTID"]).Single()["MYWISHLISTFABRICRATINGID"].ToString());
				// The dialog showed the rating's name.
				Assert.Equal(keen, shown);

				// The Keens taken out of the user's database, so the other tests find the shipped ratings only (a deleted one is still read).
				fixture.RunOnUserDatabase("DELETE FROM MODULERATING WHERE MODULERATINGRATINGID IN (SELECT RATINGID FROM RATING WHERE RATINGNAME = @name); DELETE FROM RATING WHERE RATINGNAME = @name", "@name", keen);
			});
		}

		/// <summary>
		/// A rating added in the Ratings table while My Inventory was open is stored for an entry
		/// rated with it there, and shown when the entry is opened again.
		/// </summary>
		[Fact]
		public void ARatingAddedInTheRatingsTableWhileMyInventoryWasOpenIsStoredForAnEntryRatedWithItThereAndShownWhenTheEntryIsOpenedAgain()
		{
			run((suite, module, driver) =>
			{
				// View > My Inventory Fabrics: a list, the panel's Add, an entry rated 4 Stars, OK, File > Save.
				((ViewMenu)module.viewMenuUtility).menuItemViewMyInventoryFabric.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				driver.On<MyInventoryListAddEditItemView>(v => { v.textBoxName.Text = "Shelf " + unique; DialogDriver.Press(v, "OK"); });
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				driver.On<MyInventoryFabricAddEditItemView>(v => { v.comboBoxFabricRating.SelectedIndex = v.comboBoxFabricRating.FindStringExact("4 Stars"); DialogDriver.Press(v, "OK"); });
				// The entry dialog is opened for an Add.
				chart.currentLinksView.OpenAddEditItem("Add", 1);
				// File > Save stores the list and entry.
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				// Tools > System Tables > Ratings: the panel's Add "Keen", value 3, OK, File > Save.
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesRatings.PerformClick();
				string keen = "Keen " + unique;
				// A value of 3 goes in the second box.
				driver.On<RatingAddEditItemView>(v => { v.textBoxName.Text = keen; v.textBoxDescription.Text = "3"; DialogDriver.Press(v, "OK"); });
				module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// The rating is saved.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// The new rating's id.
				string live = new Ratings().Load().Select("RATINGNAME = '" + keen + "'").Single()["RATINGID"].ToString();

				// Window > My Inventory Fabrics: a double click on the entry, Keen, OK, File > Save; a double click on it again shows Keen.
				chart.Activate();
				// DoEvents lets the activation be processed.
				Application.DoEvents();
				System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
				// open registers the answer, then double-clicks the single tile through the
				// protected OnDoubleClick.
				Action<Action<MyInventoryFabricAddEditItemView>> open = answer =>
				{
					driver.On<MyInventoryFabricAddEditItemView>(answer);
					typeof(Control).GetMethod("OnDoubleClick", flags).Invoke(StartTests.Find<Panel>(chart.currentLinksView).Single(p => p.Name.StartsWith("linkPanel_")), new object[] { EventArgs.Empty });
				};
				// The entry is rated with the new rating.
				open(v => { v.comboBoxFabricRating.SelectedIndex = v.comboBoxFabricRating.FindStringExact(keen); DialogDriver.Press(v, "OK"); });
				// File > Save stores it.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				string shown = "";
				// The dialog's rating text is recorded, then Cancel.
				open(v => { shown = v.comboBoxFabricRating.Text; DialogDriver.Press(v, "Cancel"); });
				// Pending 0 shows both dialogs were opened.
				Assert.Equal(0, driver.Pending);
				DataRow list = new MyInventoryLists().Load().Select("MYINVENTORYLISTNAME = 'Shelf " + unique + "'").Single();
				// The entry holds the new rating's id.
				Assert.Equal(live, new MyInventoryFabrics().Load().Select("MYINVENTORYFABRICMYINVENTORYLISTID = " + list["MYINVENTORYLISTID"]).Single()["MYINVENTORYFABRICRATINGID"].ToString());
				// The dialog showed the rating's name.
				Assert.Equal(keen, shown);

				// Keen taken out of the user's database, so the other tests find the five shipped ratings only (a deleted one is still read).
				fixture.RunOnUserDatabase("DELETE FROM MODULERATING WHERE MODULERATINGRATINGID = @id; DELETE FROM RATING WHERE RATINGID = @id", "@id", Convert.ToInt32(live));
			});
		}

		/// <summary>
		/// A category item added under an item added before on the same panel stores that item as
		/// its parent.
		/// </summary>
		[Fact]
		public void ACategoryItemAddedUnderAnItemAddedBeforeOnTheSamePanelStoresThatParent()
		{
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Category Items: Add, under Cottons, and File > Save; Add, under the item just saved, and File > Save.
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesCategoryItems.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				// add names the item, picks the parent by its exact text, adds the item and saves.
				Action<string, string> add = (name, parent) =>
				{
					driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = name; v.comboBoxParent.SelectedIndex = v.comboBoxParent.FindStringExact(parent); DialogDriver.Press(v, "OK"); });
					chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
					module.fileMenuUtility.menuItemFileSave.PerformClick();
				};
				// The first item, under Cottons.
				add("Lawns " + unique, "Cottons");
				// The second item, under the first, saved just before.
				add("Voiles " + unique, "Lawns " + unique);
				// Pending 0 shows both dialogs appeared.
				Assert.Equal(0, driver.Pending);
				// item reads a category item by its name.
				Func<string, DataRow> item = name => new CategoryItems().Load().Select("CATEGORYITEMNAME = '" + name + "'").Single();
				// 5002 is the id the job uses for Cottons.
				Assert.Equal("5002", item("Lawns " + unique)["CATEGORYITEMPARENTID"].ToString());
				// The second item's parent is the first item's id.
				Assert.Equal(item("Lawns " + unique)["CATEGORYITEMID"].ToString(), item("Voiles " + unique)["CATEGORYITEMPARENTID"].ToString());
			});
		}

		/// <summary>
		/// A wish-list entry of more than 100 is shown whole when opened and keeps its amount.
		/// </summary>
		[Fact]
		public void AWishListEntryOfMoreThan100IsShownWholeWhenOpenedAndKeepsItsAmount()
		{
			run((suite, module, driver) =>
			{
				// File > Import, No: a wish-list entry of 150 yards in a list of its own.
				string import = Path.Combine(fixture.Root, "bolt-" + unique + ".csv");
				// One row of 150 yards, in a list of its own, with notes in DESCRIPTION.
				File.WriteAllText(import, "MANUFACTURER,LINE,FABRIC,AMOUNT,MEASUREMENT,PRECUT,RATING,LIST,DESCRIPTION,LASTUPDATED\r\n"
					+ "Northwind Textiles,Meadow Solids,Bolt " + unique + ",150,Yards,,,Lots " + unique + ",Whole bolt,\r\n");
				// Import into the wish list must return true.
				Assert.True(new ImportManager(null, null, module.currentModuleID, module).Import(import, ImportManager.FileType.CSV, ImportManager.SourceType.MyWishlistFabrics));

				// View > My Wish List Fabrics, the list; a double click on the entry shows its amount and notes; OK, File > Save.
				((ViewMenu)module.viewMenuUtility).menuItemViewMyWishListFabric.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				// The chart is switched to the imported list.
				chart.currentInfoPanelView.comboBox.SelectedItem = "Lots " + unique;
				string shown = "";
				// The dialog's amount and notes are recorded, then OK.
				driver.On<MyWishListFabricAddEditItemView>(v => { shown = v.numericUpDownAmount.Value + " " + v.textBoxNotes.Text; DialogDriver.Press(v, "OK"); });
				System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
				// A double click on the entry's single tile.
				typeof(Control).GetMethod("OnDoubleClick", flags).Invoke(StartTests.Find<Panel>(chart.currentLinksView).Single(p => p.Name.StartsWith("linkPanel_")), new object[] { EventArgs.Empty });
				// Pending 0 shows the dialog was opened.
				Assert.Equal(0, driver.Pending);
				// "150 Whole bolt": the whole amount and the notes.
				Assert.Equal("150 Whole bolt", shown);
				// File > Save after the OK.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				DataRow wishes = new MyWishListLists().Load().Select("MYWISHLISTLISTNAME = 'Lots " + unique + "'").Single();
				// The stored amount is still 150.
				Assert.Equal(150.0, Convert.ToDouble(new MyWishListFabrics().Load().Select("MYWISHLISTFABRICMYWISHLISTLISTID = " + wishes["MYWISHLISTLISTID"]).Single()["MYWISHLISTFABRICAMOUNT"]));
			});
		}

		/// <summary>
		/// Replace All with Match case off replaces text found in another case.
		/// </summary>
		[Fact]
		public void ReplaceAllWithoutMatchCaseReplacesTheTextFoundInAnotherCase()
		{
			// A line of one fabric described in Crimson.
			Lines lines = new Lines();
			DataTable lineTable = lines.Load();
			// The line is stored under maker id 501 before run starts.
			Assert.True(lines.Add(lineTable, 501, "Tint " + unique, "", 0) && lines.Save(lineTable));
			// The new line's id is read from the table after the save.
			int lineID = Convert.ToInt32(lineTable.Select("LINENAME = 'Tint " + unique + "'").Single()["LINEID"]);
			Fabrics fabrics = new Fabrics();
			DataTable table = fabrics.LoadByLine(lineID);
			// The fabric is stored before the module starts.
			Assert.True(fabrics.Add(table, lineID, "Tint A " + unique, "", "Crimson cotton", 0, 0, "", "") && fabrics.Save(table));
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Fabrics, the line; Edit > Replace, crimson by Scarlet, Match case left off: Replace
				// All, its message's OK, Close.
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesFabrics.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				// The Fabrics table shows the new line.
				chart.currentInfoPanelView.comboBox.SelectedItem = "Tint " + unique;
				driver.On<FindReplaceForm>(f =>
				{
					ComboBox[] boxes = StartTests.Find<ComboBox>(f).OrderBy(c => c.Top).ToArray();
					// Lower-case "crimson" against a description holding "Crimson".
					boxes[0].Text = "crimson";
					boxes[1].Text = "Scarlet";
					DialogDriver.Press(f, "Replace All");
				});
				driver.On<Form>(f => DialogDriver.Press(f, "OK"), DialogDriver.IsMessage);
				// The dialog is closed once no message box is open.
				driver.On<FindReplaceForm>(f => DialogDriver.Press(f, "Close"), f => !Application.OpenForms.Cast<Form>().Any(DialogDriver.IsMessage));
				module.editMenuUtility.menuItemEditReplace.PerformClick();
				// Pending 0 shows all answers were used.
				Assert.Equal(0, driver.Pending);
				// The only row's description holds the replacement.
				Assert.Equal("Scarlet cotton", chart.currentGrid.CurrentDataView[0]["FABRICDESCRIPTION"].ToString());
				// No for the save question after the job.
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
			});
		}

		/// <summary>
		/// The Find form lists again a text searched before.
		/// </summary>
		[Fact]
		public void TheFindFormOffersAgainATextWithAnXThatWasSearchedBefore()
		{
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Fabrics, Meadow Solids; Edit > Find, Wax print, Find Next, its message's OK, Close;
				// Edit > Find again: the list of texts searched holds Wax print.
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesFabrics.PerformClick();
				// The Fabrics table shows the shipped line.
				module.openChartsManager.currentChart.currentInfoPanelView.comboBox.SelectedItem = "Meadow Solids";
				// A text no fabric holds, so Find Next shows its not-found message.
				string text = "Wax print " + unique;
				module.editMenuUtility.menuItemEditFind.PerformClick();
				// The find form is taken from the open forms and driven step by step instead of
				// through the driver.
				FindReplaceForm find = Application.OpenForms.OfType<FindReplaceForm>().Single();
				StartTests.Find<ComboBox>(find).OrderBy(c => c.Top).First().Text = text;
				// OK for the message Find Next shows.
				driver.On<Form>(f => DialogDriver.Press(f, "OK"), DialogDriver.IsMessage);
				// Find Next searches the text.
				DialogDriver.Press(find, "Find Next");
				// Pending 0 shows the message appeared.
				Assert.Equal(0, driver.Pending);
				DialogDriver.Press(find, "Close");
				// The find form is opened again.
				module.editMenuUtility.menuItemEditFind.PerformClick();
				// The new form, looked up again.
				find = Application.OpenForms.OfType<FindReplaceForm>().Single();
				// The search combo's list holds the text searched before.
				Assert.Contains(text, StartTests.Find<ComboBox>(find).OrderBy(c => c.Top).First().Items.Cast<object>());
				// The form is closed.
				DialogDriver.Press(find, "Close");
			});
		}

		/// <summary>
		/// Move Rows' Copy of two fabrics to a row below them copies each one once.
		/// </summary>
		[Fact]
		public void MoveRowsCopyOfTwoFabricsToARowBelowThemCopiesEachOnce()
		{
			// A line of three fabrics.
			Lines lines = new Lines();
			DataTable lineTable = lines.Load();
			// The line is stored under maker id 501 before run starts.
			Assert.True(lines.Add(lineTable, 501, "Twin " + unique, "", 0) && lines.Save(lineTable));
			// The new line's id is read from the table after the save.
			int lineID = Convert.ToInt32(lineTable.Select("LINENAME = 'Twin " + unique + "'").Single()["LINEID"]);
			Fabrics fabrics = new Fabrics();
			DataTable table = fabrics.LoadByLine(lineID);
			foreach (string name in new[] { "Ash", "Birch", "Cedar" })
			{
				Assert.True(fabrics.Add(table, lineID, name + " " + unique, "", "", 0, 0, "", ""));
			}
			// All three are stored before the module starts.
			Assert.True(fabrics.Save(table));
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Fabrics, the line; Ash and Birch highlighted; Tools > Move Rows, row 3, Copy, Close.
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				tools.menuItemToolsSystemTablesFabrics.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				// The Fabrics table shows the new line.
				chart.currentInfoPanelView.comboBox.SelectedItem = "Twin " + unique;
				IDatagridView grid = chart.currentGrid;
				// The selection is cleared before the two rows are highlighted.
				grid.unselectAllRows();
				// Row 0 is current.
				grid.SetCurrentRow(0);
				grid.Select(0);
				// Rows 0 and 1 are highlighted.
				grid.Select(1);
				tools.menuItemToolsMoveRow.PerformClick();
				// DoEvents lets the Move Rows form show before it is looked up.
				Application.DoEvents();
				MoveRowForm move = Application.OpenForms.OfType<MoveRowForm>().Single();
				// The target row is 3, below both highlighted rows.
				StartTests.Find<NumericUpDown>(move).Single().Value = 3;
				DialogDriver.Press(move, "Copy");
				// The job closes the form itself.
				move.Close();
				// The first word of each name, in view order.
				string[] names = grid.CurrentDataView.Cast<DataRowView>().Select(r => r["FABRICNAME"].ToString().Split(' ')[0]).ToArray();
				// Each of the two copied fabrics appears twice, the last one once.
				Assert.Equal(new[] { "Ash", "Ash", "Birch", "Birch", "Cedar" }, names);
				// Five distinct ids: the copies are rows of their own.
				Assert.Equal(5, grid.CurrentDataView.Cast<DataRowView>().Select(r => r["FABRICID"]).Distinct().Count());
				// No for the save question after the job.
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
			});
		}

		/// <summary>
		/// A new inventory or wish-list entry saved through its item controller is filed under the
		/// category ticked for it.
		/// </summary>
		[Fact]
		public void AnInventoryOrWishListEntryAddedThroughItsItemControllerIsFiledUnderTheCategoryTickedForIt()
		{
			run((suite, module, driver) =>
			{
				// A new entry (id 0) saved with Cottons ticked: the link is stored for the entry's new id.
				CheckedListBox categories = new CheckedListBox();
				// Cottons is added already ticked.
				categories.Items.Add("Cottons", true);
				// Id 0 makes the controller save a new entry.
				MyWishListFabricAddEditItemController wish = new MyWishListFabricAddEditItemController(0, suite, module);
				// The arguments are passed as Save takes them; the description carries the unique
				// name to find the row.
				Assert.True(wish.Save("", 1, "", "", "", 0, "Wish " + unique, categories, null, null, null, null, null));
				// The new entry's id, read by its description.
				int wishID = Convert.ToInt32(new MyWishListFabrics().Load().Select("MYWISHLISTFABRICDESCRIPTION = 'Wish " + unique + "'").Single()["MYWISHLISTFABRICID"]);
				// The entry has a link to 5002, the id the job uses for Cottons.
				Assert.Contains(new ModuleItemCategoryItems().LoadByModuleItem(module.currentModuleID, wishID).Select(), r => r["MODULEITEMCATEGORYITEMCATEGORYITEMID"].ToString() == "5002");
				// The inventory controller, with id 0.
				MyInventoryFabricAddEditItemController stock = new MyInventoryFabricAddEditItemController(0, suite, module);
				Assert.True(stock.Save("", 1, "", "", "", 0, "Stock " + unique, categories, null, null, null, null, null));
				// The new entry's id, read by its description.
				int stockID = Convert.ToInt32(new MyInventoryFabrics().Load().Select("MYINVENTORYFABRICDESCRIPTION = 'Stock " + unique + "'").Single()["MYINVENTORYFABRICID"]);
				// The entry has a link to 5002.
				Assert.Contains(new ModuleItemCategoryItems().LoadByModuleItem(module.currentModuleID, stockID).Select(), r => r["MODULEITEMCATEGORYITEMCATEGORYITEMID"].ToString() == "5002");
			});
		}

		/// <summary>
		/// Fabrics added on the Fabrics panel's controller are stored by its Save, without any
		/// module running.
		/// </summary>
		[Fact]
		public void FabricsAddedOnTheFabricsPanelControllerAreStoredByItsSave()
		{
			// Built with null, outside any module.
			FabricsInfoPanelController panel = new FabricsInfoPanelController(null);
			// LoadComboBox is given a fresh combo before the table is set.
			panel.LoadComboBox(new ComboBox());
			panel.currentDataTable = new Fabrics().LoadByLine(1);
			// Add must return true.
			Assert.True(panel.Add(1, "Dune " + unique, "", "", 0, 0, "", ""));
			// Save must return true.
			Assert.True(panel.Save());
			// One fabric of the name is stored.
			Assert.Single(new Fabrics().Load().Select("FABRICNAME = 'Dune " + unique + "'"));
		}

		/// <summary>
		/// File &gt; Close of the only open table leaves no chart current and File &gt; Close
		/// disabled.
		/// </summary>
		[Fact]
		public void FileCloseOfTheOnlyTableLeavesNoClosedChartCurrent()
		{
			run((suite, module, driver) =>
			{
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesManufacturers.PerformClick();
				// File > Close closes the only table.
				module.fileMenuUtility.menuItemFileClose.PerformClick();
				// No chart is current.
				Assert.Null(module.openChartsManager.currentChart);
				// File > Close is disabled.
				Assert.False(module.fileMenuUtility.menuItemFileClose.Enabled);
			});
		}

		/// <summary>
		/// The inventory and wish-list entry forms offer the fabrics and save the one picked, both
		/// for a new entry and for a stored one.
		/// </summary>
		[Fact]
		public void TheListEntryFormsOfferTheFabricsAndSaveTheOnePicked()
		{
			Fabrics fabrics = new Fabrics();
			DataTable table = fabrics.Load();
			// A fabric stored straight through the data class before run starts.
			Assert.True(fabrics.Add(table, 1, "Picked " + unique, "", "", 0, 0, "", "") && fabrics.Save(table));
			// Its stored id.
			int picked = Convert.ToInt32(table.Select("FABRICNAME = 'Picked " + unique + "'").Single()["FABRICID"]);
			// Entries of it on both lists till one of each has the fabric's id (the ids of both count up from 500001).
			MyInventoryFabrics stocks = new MyInventoryFabrics();
			MyWishListFabrics wishes = new MyWishListFabrics();
			// Both tables loaded once and added to below.
			DataTable stockTable = stocks.Load(), wishTable = wishes.Load();
			// Adds and saves inventory entries until one has an id at least the fabric's; e.g.
			// fabric 500004 adds entries until one reaches 500004.
			while (stockTable.Select("MYINVENTORYFABRICID >= " + picked).Length == 0)
				Assert.True(stocks.Add(stockTable, picked, 1, 0, 0, 0, 0, "") && stocks.Save());
			// The same for wish-list entries.
			while (wishTable.Select("MYWISHLISTFABRICID >= " + picked).Length == 0)
				Assert.True(wishes.Add(wishTable, picked, 1, 0, 0, 0, 0, "") && wishes.Save());
			run((suite, module, driver) =>
			{
				// The inventory and wish-list entry forms open to an Add with the fabrics to pick from, and Save stores the one picked.
				var stock = new QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditFormView.MyInventoryFabricAddEditFormView(0, suite, module);
				// A wish-list form built directly with id 0.
				var wish = new QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditFormView.MyWishListFabricAddEditFormView(0, suite, module);
				// Load fills the forms, including the fabric combos.
				stock.Load();
				wish.Load();
				// The chained assignment sets both combos to the fabric's name.
				stock.comboBoxFabric.SelectedItem = wish.comboBoxFabric.SelectedItem = "Picked " + unique;
				stock.textBoxDescription.Text = "Stock " + unique;
				wish.textBoxDescription.Text = "Wish " + unique;
				// Save stores the new entries.
				stock.Save();
				wish.Save();
				// name reads a fabric's name by id; the null-conditional gives null when Find
				// returns no row.
				Func<object, string> name = id => new Fabrics().Find(Convert.ToInt32(id))?["FABRICNAME"].ToString();
				// The inventory entry's id, read by its description.
				int stockID = Convert.ToInt32(new MyInventoryFabrics().Load().Select("MYINVENTORYFABRICDESCRIPTION = 'Stock " + unique + "'").Single()["MYINVENTORYFABRICID"]);
				// The wish-list entry's id, read by its description.
				int wishID = Convert.ToInt32(new MyWishListFabrics().Load().Select("MYWISHLISTFABRICDESCRIPTION = 'Wish " + unique + "'").Single()["MYWISHLISTFABRICID"]);
				// The inventory entry is of the fabric picked.
				Assert.Equal("Picked " + unique, name(new MyInventoryFabrics().Find(stockID)["MYINVENTORYFABRICFABRICID"]));
				// The wish-list entry is of the fabric picked.
				Assert.Equal("Picked " + unique, name(new MyWishListFabrics().Find(wishID)["MYWISHLISTFABRICFABRICID"]));

				// Opened on the stored entries (Edit), the forms show the fabric picked, and their Save keeps it and the entry's id.
				stock = new QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditFormView.MyInventoryFabricAddEditFormView(stockID, suite, module);
				// A form on the stored wish-list entry.
				wish = new QuanoLix.easySuite.easyModules.easyFabrics.Views.AddEditFormView.MyWishListFabricAddEditFormView(wishID, suite, module);
				stock.Load();
				wish.Load();
				// The form shows the fabric picked and the description.
				Assert.Equal(new object[] { "Picked " + unique, "Stock " + unique }, new[] { stock.comboBoxFabric.SelectedItem, stock.textBoxDescription.Text });
				// The same for the wish-list form.
				Assert.Equal(new object[] { "Picked " + unique, "Wish " + unique }, new[] { wish.comboBoxFabric.SelectedItem, wish.textBoxDescription.Text });
				stock.Save();
				wish.Save();
				// The fabric is kept through the second save.
				Assert.Equal("Picked " + unique, name(new MyInventoryFabrics().Find(stockID)["MYINVENTORYFABRICFABRICID"]));
				Assert.Equal("Picked " + unique, name(new MyWishListFabrics().Find(wishID)["MYWISHLISTFABRICFABRICID"]));
				// Both forms keep the entries' ids.
				Assert.Equal(new[] { stockID, wishID }, new[] { stock.currentID, wish.currentID });
			});
		}

		/// <summary>
		/// List entries saved by their item views' Save take back their own ids.
		/// </summary>
		[Fact]
		public void ListEntriesSavedByTheirFormsSaveTakeBackTheirOwnIDs()
		{
			run((suite, module, driver) =>
			{
				// Item views built directly with zeros and no parent chart.
				MyInventoryFabricAddEditItemView stock = new MyInventoryFabricAddEditItemView(0, 0, suite, module, null);
				MyWishListFabricAddEditItemView wish = new MyWishListFabricAddEditItemView(0, 0, suite, module, null);
				// Only the notes are set before Save.
				stock.textBoxNotes.Text = "Stock " + unique;
				wish.textBoxNotes.Text = "Wish " + unique;
				// Save stores the new entries.
				stock.Save();
				wish.Save();
				// The entry found by the view's currentID holds its own notes.
				Assert.Equal("Stock " + unique, new MyInventoryFabrics().Find(stock.currentID)["MYINVENTORYFABRICDESCRIPTION"].ToString());
				// The same for the wish-list entry.
				Assert.Equal("Wish " + unique, new MyWishListFabrics().Find(wish.currentID)["MYWISHLISTFABRICDESCRIPTION"].ToString());
			});
		}

		/// <summary>
		/// A table opened and closed a hundred times in one session still opens.
		/// </summary>
		[Fact]
		public void ATableOpenedAndClosedAHundredTimesInOneSessionStillOpens()
		{
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Ratings, File > Close, over and over: each opening shows the table.
				Assert.Equal(110, ModuleJobs.TimesShownOfAHundredAndTen(module.toolsMenuUtility.menuItemToolsSystemTablesRatings, module.fileMenuUtility.menuItemFileClose,
					() => module.openChartsManager.currentChart != null && module.openChartsManager.currentChart.Visible));
			});
		}

		/// <summary>
		/// Links the By Keyword panel's controller adds and takes away are stored at its Save.
		/// </summary>
		[Fact]
		public void LinksTheKeywordPanelsControllerAddsAndTakesAwayAreStoredAtItsSave()
		{
			run((suite, module, driver) =>
			{
				// The controller of the fabrics by keyword chart, made as its panel makes it, links fabric 1 to a keyword of
				// an id no other link has, Save; then takes the link away, Save.
				int keyword = 900000 + new Random().Next(99999);
				// The controller is built with null, the module and zeros.
				var keywords = new QuanoLix.easySuite.easyModules.easyFabrics.Controllers.InfoPanelController.KeywordFabricsInfoPanelController(null, module, 0, 0);
				// Module 5 is set on the controller.
				keywords.currentModuleID = 5;
				// LoadComboBox is given a fresh combo.
				keywords.LoadComboBox(new System.Windows.Forms.ComboBox());
				// seen gathers each step's results.
				string seen = "";
				// Two passes: add, then delete.
				foreach (bool adding in new[] { true, false })
				{
					// The controller's table is reloaded before each step, so it works on what is
					// stored.
					keywords.currentDataTable = new ModuleItemKeywords().LoadByModuleItem(5, 1);
					// Add or Delete of the link between the keyword and fabric 1, followed by a
					// comma.
					seen += (adding ? keywords.Add(keyword, 1) : keywords.Delete(keyword, 1)) + ",";
					// Save's result.
					seen += keywords.Save() + ",";
					// The number of live links stored, then a space; e.g. "True,True,1 " after the
					// add.
					seen += new ModuleItemKeywords().LoadByModuleItem(5, 1).Select("MODULEITEMKEYWORDKEYWORDID = " + keyword + " AND MODULEITEMKEYWORDISDELETED = false").Length + " ";
				}
				// The link goes again, for the other jobs: its keyword is stored nowhere.
				fixture.RunOnUserDatabase("DELETE FROM MODULEITEMKEYWORD WHERE MODULEITEMKEYWORDKEYWORDID = @id", "@id", keyword);
				// The assert runs after the cleanup, so the link is removed even when the steps
				// failed.
				Assert.Equal("True,True,1 True,True,0 ", seen);
			});
		}
	}
}
