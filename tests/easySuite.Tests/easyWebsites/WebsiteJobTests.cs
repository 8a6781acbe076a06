/*
 * Drives the easyWebsites module through its real menus, panel buttons and dialogs inside a
 * running suite, then checks the outcome by reading stored rows with fresh DAO instances, the
 * tree's nodes or the charts' grid views. Every test goes through run, which starts the suite on
 * module 7 and closes it afterwards. Modal dialogs are answered by handlers queued on the
 * DialogDriver before the click that opens them. All tests share one user database, so added names
 * carry the per-instance unique suffix, and saved ratings are deleted again by SQL because several
 * tests count the five shipped ratings.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easyWebsites;
using QuanoLix.easySuite.easyModules.easyWebsites.Controllers.InfoPanelController;
using QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.ImportWizard;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.BackupRecoveryView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.PreferencesView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.CustomizeColumnsView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.SortView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.MoveRowView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.TreeViewView;
using QuanoLix.easySuite.Tests.Database;
using QuanoLix.easySuite.Tests.Shell;
using Xunit;

namespace QuanoLix.easySuite.Tests.easyWebsites
{
	/// <summary>
	/// easyWebsites' jobs as a user runs them: the suite starts on the module (as a trial) and the module's own menu
	/// items, panel buttons and dialogs are used on its tree and charts, on databases made from schema/*.sql; what a
	/// job saves is read back through the module's data classes.
	/// </summary>
	[Collection("Database")]
	public class WebsiteJobTests
	{
		/// <summary>
		/// Gives this class its paths: UserDatabase for the raw SQLite setup and cleanup, and Root
		/// for the CSV, backup and Firefox profile files. The same fixture serves every class of
		/// the "Database" collection, so rows one test stores are still there for the next test.
		/// </summary>
		private readonly DatabaseFixture fixture;
		/// <summary>
		/// Six hex characters of a fresh Guid. xUnit builds a new instance for each test, so each
		/// test gets its own suffix. Appending it keeps names from matching rows that earlier tests
		/// left in the shared database. Because it is hex only, it can be pasted into DataTable
		/// filter strings without quoting problems.
		/// </summary>
		private readonly string unique = Guid.NewGuid().ToString("N").Substring(0, 6);

		/// <summary>
		/// xUnit passes in the collection fixture because the class is marked
		/// [Collection("Database")]. Classes in one collection do not run in parallel with each
		/// other, which these tests need because they share one database file.
		/// </summary>
		public WebsiteJobTests(DatabaseFixture fixture)
		{
			this.fixture = fixture;
		}

		/// <summary>
		/// Takes one website through a whole session. It is added from a folder, reopened from the
		/// tree, printed, renamed, moved between folders with the panel's Edit, and deleted. After
		/// each step a fresh Websites instance reads the stored result, so the checks see the
		/// database and not the open chart's tables.
		/// </summary>
		[Fact]
		public void WebsiteIsAddedFiledEditedAndDeletedFromTheTree()
		{
			run((suite, module, driver) =>
			{
				// Every navigation in this test starts from the tree of the available-websites
				// panel. node() and click() find and pick nodes by their text, so each folder or
				// website name used below must be unique among its siblings, or Single throws.
				ITreeViewView tree = module.availableWebsitesPanelView.currentTreeViewView;
				TreeNode mine = node(tree.Nodes, "My Websites");
				mine.Expand();
				// The shipped website is expected under My Websites before anything is added. The
				// Cast is needed because TreeNodeCollection is a non-generic collection.
				Assert.Contains(mine.Nodes.Cast<TreeNode>(), n => n.Text == "Easy Organizer Suite");

				// Tools > Add Website on a folder opens a new website chart with that folder checked.
				click(tree, node(tree.Nodes, "Sewing and Quilting"));
				// Add Website runs with the folder that click() just picked, and the assert below
				// expects that folder to be ticked on the new chart.
				module.moduleToolsMenuUtility.menuItemToolsAddWebsite.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				// Assert.IsType checks the exact runtime type, so a subclass of WebsiteChartView
				// opened here would also fail.
				Assert.IsType<WebsiteChartView>(chart);
				CheckedListBox folders = chart.currentForm.checkedListBoxWebsiteCategoryItems;
				// The folder is found by its display text. IndexOf returns -1 for a name not in
				// the list, and GetItemChecked(-1) throws, so a renamed shipped folder fails at
				// this lookup.
				Assert.True(folders.GetItemChecked(folders.Items.IndexOf("Sewing and Quilting")));

				string name = "Quilters Guild " + unique;
				chart.currentForm.textBoxName.Text = name;
				chart.currentForm.textBoxUrl.Text = "http://127.0.0.1:8790/guild";
				chart.currentForm.textBoxDescription.Text = "The guild's pages";
				// The test expects index 1 of the rating list to store as 704 and to read back as
				// Very Good. The list must hold exactly five items, the shipped ratings, so any
				// rating left behind by another test breaks this count.
				chart.currentForm.comboBoxWebsiteRating.SelectedIndex = 1;
				Assert.Equal(5, chart.currentForm.comboBoxWebsiteRating.Items.Count);
				// Save is checked enabled first. If the form did not register the typed fields as
				// changes, the test fails here and not later at the read-back.
				Assert.True(module.moduleFileMenuUtility.menuItemFileSave.Enabled);
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();

				Websites websites = new Websites();
				// The new website is found again by its unique name. The filter is built by
				// concatenation, which stays valid because the name holds no quote. First takes
				// the earliest matching row.
				DataRow saved = websites.Load().Select(websites.FIELD_WEBSITENAME + " = '" + name + "'").First();
				int id = Convert.ToInt32(saved[websites.FIELD_WEBSITEID]);
				Assert.Equal("http://127.0.0.1:8790/guild", saved[websites.FIELD_WEBSITEURL].ToString());
				// The reopened form below must show this rating as Very Good, which ties the
				// stored 704 to that name. The same id-to-name order appears in the Ratings table
				// test: Poor 701 up to Excellent 705.
				Assert.Equal(704, Convert.ToInt32(saved[websites.FIELD_WEBSITERATINGID]));
				// LoadByCategoryItem(7002, false) must return the new website, and the test ticked
				// only Sewing and Quilting, so 7002 is that folder here. Single over the
				// id-filtered rows checks for exactly one filing.
				Assert.Single(new Websites().LoadByCategoryItem(7002, false).Select(websites.FIELD_WEBSITEID + " = " + id));

				// The website is opened again from the tree, renamed and saved.
				module.moduleFileMenuUtility.menuItemFileClose.PerformClick();
				// The website chart was closed just before, so the checks after Edit read a chart
				// opened from the stored row and not the one the values were typed into. The
				// folder node is fetched again rather than kept from before.
				TreeNode sewing = node(tree.Nodes, "Sewing and Quilting");
				sewing.Expand();
				// Website nodes are looked up under their folder node, and every lookup expands
				// the folder first.
				click(tree, node(sewing.Nodes, name));
				// click() calls EnableMenuItems after setting the node. The assert checks that
				// picking a website node turns Edit Website on.
				Assert.True(module.moduleToolsMenuUtility.menuItemToolsEditWebsite.Enabled);
				module.moduleToolsMenuUtility.menuItemToolsEditWebsite.PerformClick();
				chart = module.openChartsManager.currentChart;
				// currentID must equal the id read from the database, which shows Edit opened the
				// chosen record and not a blank chart.
				Assert.Equal(id, chart.currentID);
				Assert.Equal(name, chart.currentForm.textBoxName.Text);
				Assert.Equal("Very Good", chart.currentForm.comboBoxWebsiteRating.Text);
				// Its page, as File > Print draws it (on a bitmap here), prints the rating's name: the rating has no picture.
				using (Bitmap page = new Bitmap(850, 1100))
				using (Graphics graphics = Graphics.FromImage(page))
				{
					// The page bounds cover the whole 850 by 1100 bitmap, and the margin bounds
					// are a 750 by 1000 box set 50 in from the left and top. The four trailing
					// nulls are passed as given. Nothing is asserted about the drawing: the step
					// passes if Print finishes for a rating that has no picture.
					chart.currentForm.Print(this, new PrintPageEventArgs(graphics, new Rectangle(50, 50, 750, 1000), new Rectangle(0, 0, 850, 1100), new PageSettings()), null, null, null, null);
				}
				chart.currentForm.textBoxName.Text = name + " Online";
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				// Find(id) reads the row by its key after the save, so the rename must have
				// changed this record and not added a new one.
				Assert.Equal(name + " Online", new Websites().Find(id)[websites.FIELD_WEBSITENAME].ToString());
				module.moduleFileMenuUtility.menuItemFileClose.PerformClick();

				// The panel's Edit button edits the website chosen in the tree: taken out of its folder, put into
				// "Shopping" and renamed, it shows there under its new name; filed again in its folder, it shows there too.
				sewing = node(tree.Nodes, "Sewing and Quilting");
				sewing.Expand();
				click(tree, node(sewing.Nodes, name + " Online"));
				// The panel's Edit acts on the tree selection, the same as the Tools menu did. The
				// assert below checks that it opened the same id.
				module.availableWebsitesPanelView.currentInfoPanelView.buttonEdit.PerformClick();
				chart = module.openChartsManager.currentChart;
				Assert.Equal(id, chart.currentID);
				folders = chart.currentForm.checkedListBoxWebsiteCategoryItems;
				// In one save the current folder is unticked and Shopping is ticked, which moves
				// the filing. The tree checks below read both folders to see the move.
				folders.SetItemChecked(folders.Items.IndexOf("Sewing and Quilting"), false);
				folders.SetItemChecked(folders.Items.IndexOf("Shopping"), true);
				chart.currentForm.textBoxName.Text = name + " Shop";
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				sewing = node(tree.Nodes, "Sewing and Quilting");
				sewing.Expand();
				// StartsWith(name) matches every name the website has had so far (the original,
				// Online and Shop), so no node under any of those names may remain in the old
				// folder.
				Assert.DoesNotContain(sewing.Nodes.Cast<TreeNode>(), n => n.Text.StartsWith(name));
				TreeNode shopping = node(tree.Nodes, "Shopping");
				shopping.Expand();
				Assert.Contains(shopping.Nodes.Cast<TreeNode>(), n => n.Text == name + " Shop");
				// The form is still open after the save, so the same CheckedListBox is ticked
				// again and saved. This second save files the website in both folders.
				folders.SetItemChecked(folders.Items.IndexOf("Sewing and Quilting"), true);
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				module.moduleFileMenuUtility.menuItemFileClose.PerformClick();
				sewing = node(tree.Nodes, "Sewing and Quilting");
				sewing.Expand();
				// Both folders now hold the website. Only Sewing and Quilting is checked here,
				// after the close and a fresh expand.
				Assert.Contains(sewing.Nodes.Cast<TreeNode>(), n => n.Text == name + " Shop");

				// Delete Website asks first; the website is flagged deleted and leaves the tree.
				click(tree, node(sewing.Nodes, name + " Shop"));
				// The confirmation is modal and appears while PerformClick runs, so its answer
				// must be queued before the click. The filter passed with it decides which forms
				// the answer applies to.
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				module.moduleToolsMenuUtility.menuItemToolsDeleteWebsite.PerformClick();
				// Pending at zero is read as every queued answer having been used. So the
				// confirmation did appear; without it, the Yes would stay queued.
				Assert.Equal(0, driver.Pending);
				// Deleting only sets a flag: Find still returns the row. Convert.ToBoolean reads
				// the flag and also accepts the -1 that the raw SQL inserts in this class use for
				// true.
				Assert.True(Convert.ToBoolean(new Websites().Find(id)[websites.FIELD_WEBSITEISDELETED]));
				// SelectMany flattens the second level of the tree, where websites sit under their
				// folders, so the deleted name is checked against every folder's children in one
				// pass.
				Assert.DoesNotContain(tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()), n => n.Text == name + " Shop");
			});
		}

		/// <summary>
		/// A website is added and picked, and then the folder dialog is opened from its form's link
		/// label. The new folder rebuilds the tree with no node picked, so the panel's Delete must
		/// leave the website live even though it was the last one picked.
		/// </summary>
		[Fact]
		public void ThePanelsDeleteAfterAFolderAddedFromAWebsiteFormTakesNoWebsiteNotShownPicked()
		{
			run((suite, module, driver) =>
			{
				ITreeViewView tree = module.availableWebsitesPanelView.currentTreeViewView;
				click(tree, node(tree.Nodes, "Shopping"));
				module.moduleToolsMenuUtility.menuItemToolsAddWebsite.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentForm.textBoxName.Text = "Thimble Shop " + unique;
				chart.currentForm.textBoxUrl.Text = "http://127.0.0.1:8790/thimble";
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				TreeNode shopping = node(tree.Nodes, "Shopping");
				shopping.Expand();
				click(tree, node(shopping.Nodes, "Thimble Shop " + unique));
				driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = "Ash " + unique; DialogDriver.Press(v, "OK"); });
				// The link-label handler is called directly, with the test as sender. It opens the
				// folder dialog, which the handler queued just before fills with a unique name and
				// confirms.
				chart.currentForm.linkLabelWebsiteCategoryItems_Click(this, EventArgs.Empty);

				// The folder added builds the tree anew, with no node picked: the panel's Delete asks and deletes nothing.
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				// The panel's Delete handler is also called directly. The Yes is queued first
				// because the confirmation is modal.
				module.availableWebsitesPanelView.currentInfoPanelView.buttonDelete_Click(this, EventArgs.Empty);
				Assert.Equal(0, driver.Pending);
				// Literal column names are used here instead of the DAO's field properties. Single
				// asserts that exactly one website has this name, and its deleted flag must still
				// be false.
				Assert.False(Convert.ToBoolean(new Websites().Load().Select("WEBSITENAME = 'Thimble Shop " + unique + "'").Single()["WEBSITEISDELETED"]));
			});
		}

		/// <summary>
		/// Covers folders from start to finish: add, rename while a website form is open, and
		/// delete. It then opens each system table, adds a sub-folder and two ratings through the
		/// table charts, and deletes those ratings again by SQL.
		/// </summary>
		[Fact]
		public void FoldersAreAddedRenamedAndDeletedAndTheTablesOpen()
		{
			run((suite, module, driver) =>
			{
				ITreeViewView tree = module.availableWebsitesPanelView.currentTreeViewView;
				string name = "Blogs " + unique;
				// The handler is queued before Add Category is clicked. It types the name into the
				// modal dialog and presses that dialog's OK button directly.
				driver.On<CategoryItemAddEditItemView>(d => { d.textBoxName.Text = name; d.buttonOK.PerformClick(); });
				module.moduleToolsMenuUtility.menuItemToolsAddCategory.PerformClick();
				// A website open while the folder is renamed keeps its folders ticked, the one ticked and not saved too.
				TreeNode mine = node(tree.Nodes, "My Websites");
				mine.Expand();
				click(tree, node(mine.Nodes, "Easy Organizer Suite"));
				module.moduleToolsMenuUtility.menuItemToolsEditWebsite.PerformClick();
				CheckedListBox folders = module.openChartsManager.currentChart.currentForm.checkedListBoxWebsiteCategoryItems;
				// Embroidery is ticked but not saved. The folder rename that follows must leave
				// this unsaved tick on the open form.
				folders.SetItemChecked(folders.Items.IndexOf("Embroidery"), true);
				click(tree, node(tree.Nodes, name));

				driver.On<CategoryItemAddEditItemView>(d => { d.textBoxName.Text = name + " I Read"; d.buttonOK.PerformClick(); });
				module.moduleToolsMenuUtility.menuItemToolsEditCategory.PerformClick();
				// CheckedItems follows the list's order, so Embroidery comes before My Websites.
				// The renamed folder is absent because the website was never filed there.
				Assert.Equal("Embroidery,My Websites", string.Join(",", folders.CheckedItems.Cast<object>()));
				click(tree, node(tree.Nodes, name + " I Read"));
				// The renamed folder must exist once among category 701's items. The row is kept
				// so its deleted flag can be checked by id after the delete.
				DataRow item = new CategoryItems().LoadByCategory(701).Select("CATEGORYITEMNAME = '" + name + " I Read'").Single();

				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				module.moduleToolsMenuUtility.menuItemToolsDeleteCategory.PerformClick();
				// Only the top level of the tree is searched, where the new folder was placed.
				// StartsWith covers both its old and its new name.
				Assert.DoesNotContain(tree.Nodes.Cast<TreeNode>(), n => n.Text.StartsWith(name));
				// Folders are flagged, not removed: reloading category 701 still returns the row
				// by id, and its flag must now be set.
				Assert.True(Convert.ToBoolean(new CategoryItems().LoadByCategory(701).Select("CATEGORYITEMID = " + item["CATEGORYITEMID"]).Single()["CATEGORYITEMISDELETED"]));

				// The menu items and the expected chart types are parallel arrays: item i must
				// open a chart of type views[i], so the two orders must match.
				MenuItem[] tables = { module.moduleToolsMenuUtility.menuItemToolsSystemTablesCategoryItems,
					module.moduleToolsMenuUtility.menuItemToolsSystemTablesRatings, module.moduleToolsMenuUtility.menuItemToolsSystemTablesKeywords };
				Type[] views = { typeof(CategoryItemChartView), typeof(RatingChartView), typeof(KeywordChartView) };
				for (int i = 0; i < tables.Length; i++)
				{
					tables[i].PerformClick();
					Assert.IsType(views[i], module.openChartsManager.currentChart);
				}

				// A sub-folder: Add on the Categories table offers the module's folders as its parent.
				string sub = "Quilt Shops " + unique;
				// parents is filled inside the dialog handler, which runs while the modal dialog
				// is open, and is read after buttonAdd returns.
				string parents = null;
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesCategoryItems.PerformClick();
				driver.On<CategoryItemAddEditItemView>(d =>
				{
					// The parent combo's items are joined while the dialog is up, so the test can
					// check afterwards that Shopping was offered.
					parents = string.Join(",", d.comboBoxParent.Items.Cast<object>());
					d.textBoxName.Text = sub;
					d.comboBoxParent.SelectedItem = "Shopping";
					d.buttonOK.PerformClick();
				});
				module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd.PerformClick();
				Assert.Contains("Shopping", parents);
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				// The sub-folder must be stored with Shopping as its parent, which the test
				// expects to be 7004. The same id is used throughout this class wherever a website
				// is filed in Shopping.
				Assert.Equal("7004", new CategoryItems().LoadByCategory(701).Select("CATEGORYITEMNAME = '" + sub + "'").Single()["CATEGORYITEMPARENTID"].ToString());

				module.moduleToolsMenuUtility.menuItemToolsSystemTablesRatings.PerformClick();
				// The Ratings grid must show exactly five rows, the shipped ratings. A rating that
				// another test left behind would break this count.
				Assert.Equal(5, module.openChartsManager.currentChart.currentGrid.CurrentDataView.Count);

				// Two ratings added to the Ratings table (the value in the second box) are on the module's list once saved.
				string[] rating = { "Outstanding " + unique, "Must See " + unique };
				foreach (string ratingName in rating)
				{
					// The rating's value goes into the description box, as the comment above says.
					// Each handler captures its own ratingName, because a foreach variable is
					// fresh on each pass.
					driver.On<RatingAddEditItemView>(d => { d.textBoxName.Text = ratingName; d.textBoxDescription.Text = "6"; d.buttonOK.PerformClick(); });
					module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd.PerformClick();
				}
				// Both queued Add dialogs must have been answered before the save runs.
				Assert.Equal(0, driver.Pending);
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				// Each name is looked up among module 7's ratings after the save. SingleOrDefault
				// gives null for a missing rating, and that is checked only after the cleanup, so
				// the cleanup runs even when a rating is missing.
				DataRow[] added = rating.Select(r => new Ratings().LoadByModule(7).Select("RATINGNAME = '" + r + "'").SingleOrDefault()).ToArray();

				// The other jobs count the module's five shipped ratings: the ones added here go again.
				using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + fixture.UserDatabase))
				{
					connection.Open();
					using (SQLiteCommand command = connection.CreateCommand())
					{
						// The links are deleted first because their subquery finds the ratings by
						// name in RATING. If RATING were emptied first, the subquery would match
						// nothing and the links would stay. Both statements run in one
						// ExecuteNonQuery, with the names bound as parameters.
						command.CommandText = "DELETE FROM MODULERATING WHERE MODULERATINGRATINGID IN (SELECT RATINGID FROM RATING WHERE RATINGNAME IN (@a, @b));"
							+ "DELETE FROM RATING WHERE RATINGNAME IN (@a, @b)";
						command.Parameters.AddWithValue("@a", rating[0]);
						command.Parameters.AddWithValue("@b", rating[1]);
						command.ExecuteNonQuery();
					}
				}
				// Assert.All with Assert.NotNull fails if either rating was not stored for module
				// 7.
				Assert.All(added, Assert.NotNull);
			});
		}

		/// <summary>
		/// A new website's rating combo must keep its text while a rating is added to the Ratings
		/// table and that table is closed unsaved. shown is captured right after index 0 is picked.
		/// </summary>
		[Fact]
		public void ANewWebsiteKeepsTheRatingItShowsWhenTheRatingsAreLoadedAgain()
		{
			run((suite, module, driver) =>
			{
				// File > New, a rating picked; the Ratings table gets a rating and is closed without saving it.
				module.moduleFileMenuUtility.menuItemFileNew.PerformClick();
				ComboBox rating = module.openChartsManager.currentChart.currentForm.comboBoxWebsiteRating;
				rating.SelectedIndex = 0;
				string shown = rating.Text;
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesRatings.PerformClick();
				driver.On<RatingAddEditItemView>(d => { d.textBoxName.Text = "Outstanding " + unique; d.textBoxDescription.Text = "6"; d.buttonOK.PerformClick(); });
				module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd.PerformClick();
				// Closing the changed Ratings chart asks whether to save. The queued No throws the
				// added rating away, so this test needs no SQL cleanup.
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
				module.moduleFileMenuUtility.menuItemFileClose.PerformClick();
				Assert.Equal(0, driver.Pending);
				// The combo is compared by its text, which is what the user sees, not by its
				// index.
				Assert.Equal(shown, rating.Text);
			});
		}

		/// <summary>
		/// Builds a small Firefox places database and points XDG_CONFIG_HOME at it. It then imports
		/// from Firefox through the wizard and checks that the bookmark became a website, filed
		/// under an item named after the bookmark, which sits under a folder named after the
		/// bookmark's parent.
		/// </summary>
		[Fact]
		public void FirefoxBookmarksAreImportedAsWebsitesInTheirFolders()
		{
			// A small Firefox profile: a folder "Quilting <id>" in the bookmarks menu holding one bookmark.
			string config = System.IO.Path.Combine(fixture.Root, "config-" + unique);
			// The profile sits under config/Mozilla/Firefox/Profiles, and the import is expected
			// to find it there once XDG_CONFIG_HOME names config. The profile folder name is used
			// as given.
			string profile = System.IO.Path.Combine(config, "Mozilla", "Firefox", "Profiles", "mtwecq3e.default");
			System.IO.Directory.CreateDirectory(profile);
			// System.Data.SQLite creates the database file when it opens a path that does not
			// exist, so this builds places.sqlite from scratch.
			using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + System.IO.Path.Combine(profile, "places.sqlite")))
			{
				connection.Open();
				using (SQLiteCommand command = connection.CreateCommand())
				{
					// Only the tables and columns the import needs are created. The bookmark rows
					// form a chain: row 1 is the root with parent 0, row 2 is the Quilting folder
					// under it, and row 3 is the bookmark under row 2, whose fk points to place 1.
					// The assertions expect the place title to become the website name and the
					// bookmark title to become a folder.
					command.CommandText = "CREATE TABLE moz_places (id INTEGER PRIMARY KEY, url TEXT, title TEXT, favicon_id INTEGER);"
						+ "CREATE TABLE moz_favicons (id INTEGER PRIMARY KEY, url TEXT);"
						+ "CREATE TABLE moz_bookmarks (id INTEGER PRIMARY KEY, type INTEGER, fk INTEGER, parent INTEGER, title TEXT);"
						+ "INSERT INTO moz_places VALUES (1, 'http://127.0.0.1:8790/quilt-index', 'Quilt Index " + unique + "', NULL);"
						+ "INSERT INTO moz_bookmarks VALUES (1, 2, NULL, 0, '');"
						+ "INSERT INTO moz_bookmarks VALUES (2, 2, NULL, 1, 'Quilting " + unique + "');"
						+ "INSERT INTO moz_bookmarks VALUES (3, 1, 1, 2, 'Quilt Index Pages " + unique + "');";
					command.ExecuteNonQuery();
				}
			}

			// The previous value is saved so the finally block can restore it even if the import
			// or an assert throws. If the variable was not set before, previous is null, and
			// setting null removes the variable again.
			string previous = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
			try
			{
				run((suite, module, driver) =>
				{
					// The wizard runs in its own modal loop: Firefox is chosen, Next runs the
					// import, and Close ends the wizard so that Import returns.
					driver.On<ImportWizardForm>(w =>
					{
						w.radioButtonBrowserType_Firefox.Checked = true;
						w.buttonNext.PerformClick();
						w.Close();
					});
					// Import returns only after the wizard has closed. Pending at zero shows the
					// wizard appeared and its handler ran.
					module.moduleFileMenuUtility.menuItemFileImport.PerformClick();
					Assert.Equal(0, driver.Pending);

					Websites websites = new Websites();
					DataRow website = websites.Load().Select(websites.FIELD_WEBSITENAME + " = 'Quilt Index " + unique + "'").Single();
					Assert.Equal("http://127.0.0.1:8790/quilt-index", website[websites.FIELD_WEBSITEURL].ToString());
					int id = Convert.ToInt32(website[websites.FIELD_WEBSITEID]);

					DataTable items = new CategoryItems().LoadByCategory(701);
					DataRow folder = items.Select("CATEGORYITEMNAME = 'Quilting " + unique + "'").Single();
					DataRow item = items.Select("CATEGORYITEMNAME = 'Quilt Index Pages " + unique + "'").Single();
					// The bookmark's item must have the Quilting folder as its parent. The ids are
					// compared as strings, so the two column types do not need to match.
					Assert.Equal(folder["CATEGORYITEMID"].ToString(), item["CATEGORYITEMPARENTID"].ToString());
					// The website must be filed under the item named after the bookmark's title,
					// not directly under the Quilting folder.
					Assert.Single(new Websites().LoadByCategoryItem(Convert.ToInt32(item["CATEGORYITEMID"]), false).Select(websites.FIELD_WEBSITEID + " = " + id));
					// The imported top folder must show at the top level of the tree without a
					// restart.
					Assert.Contains(module.availableWebsitesPanelView.currentTreeViewView.Nodes.Cast<TreeNode>(), n => n.Text == "Quilting " + unique);
				});
			}
			finally
			{
				Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", previous);
			}
		}

		/// <summary>
		/// Each CSV line holds name, URL, description, rating name, folder and two empty fields.
		/// The rating is given by name, and this module's Good must be chosen, which the test
		/// expects to be 703.
		/// </summary>
		[Fact]
		public void WebsitesImportedFromAFileTakeThisModulesRatings()
		{
			string file = System.IO.Path.Combine(fixture.Root, "websites-" + unique + ".csv");
			// The file is written before the suite starts and lives under fixture.Root. unique in
			// the file name keeps runs from reading each other's files.
			System.IO.File.WriteAllText(file, "Quilt Blog " + unique + ",http://127.0.0.1:8790/blog,A blog,Good,Blogs,,\n");
			run((suite, module, driver) =>
			{
				driver.On<ImportWizardForm>(w =>
				{
					w.radioButtonBrowserType_FromFile.Checked = true;
					// The first Next leaves the source page. After the path is typed, the second
					// Next runs the import, and Close ends the modal wizard.
					w.buttonNext.PerformClick();
					w.textBoxFileName.Text = file;
					w.buttonNext.PerformClick();
					w.Close();
				});
				module.moduleFileMenuUtility.menuItemFileImport.PerformClick();
				Websites websites = new Websites();
				DataRow website = websites.Load().Select(websites.FIELD_WEBSITENAME + " = 'Quilt Blog " + unique + "'").Single();
				// The test expects 703 for Good. The Ratings table test in this class reads Poor,
				// Fair, Good, Very Good and Excellent as 701 to 705.
				Assert.Equal(703, Convert.ToInt32(website[websites.FIELD_WEBSITERATINGID]));
			});
		}

		/// <summary>
		/// Undo and redo of a keyword delete are checked after another chart has recorded an undo
		/// entry, so the edit history holds more than this chart's steps. The stored module link is
		/// checked at the end.
		/// </summary>
		[Fact]
		public void AKeywordRowIsDeletedUndoneAndRedoneWithItsModuleLink()
		{
			run((suite, module, driver) =>
			{
				// An undo entry of another chart comes first.
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesCategoryItems.PerformClick();
				driver.On<CategoryItemAddEditItemView>(d => { d.textBoxName.Text = "Fabric Shops " + unique; d.buttonOK.PerformClick(); });
				// Adding a folder in the Categories table puts an undo entry ahead of the
				// keyword's steps. That entry is never undone here.
				module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd.PerformClick();
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesKeywords.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				driver.On<KeywordAddEditItemView>(d => { d.textBoxName.Text = "patterns " + unique; d.buttonOK.PerformClick(); });
				chart.currentInfoPanelView.buttonAdd.PerformClick();
				// The keyword is saved before it is deleted, so it has a stored id and a module
				// link that the later save must flag.
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				DataRowView row = chart.currentGrid.CurrentDataView.Cast<DataRowView>().Single(r => r["KEYWORDNAME"].ToString() == "patterns " + unique);
				int id = Convert.ToInt32(row["KEYWORDID"]);
				// listed counts rows of the current view that carry the keyword's id: 0 while it
				// is deleted and 1 while it is back.
				Func<int> listed = () => chart.currentGrid.CurrentDataView.Cast<DataRowView>().Count(r => Convert.ToInt32(r["KEYWORDID"]) == id);

				// Undo brings the keyword itself back, Redo deletes it again, a second Undo brings it back: all in this chart.
				chart.currentGrid.SetCurrentRow(chart.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().IndexOf(row));
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				// SetCurrentRow just above took the row's index in the current view, found by its
				// position in the list of DataRowViews. The queued Yes answers this delete's
				// confirmation.
				module.moduleToolsMenuUtility.menuItemToolsDeleteRow.PerformClick();
				Assert.Equal(0, listed());
				module.moduleEditMenuUtility.menuItemEditUndo.PerformClick();
				Assert.Equal(1, listed());
				module.moduleEditMenuUtility.menuItemEditRedo.PerformClick();
				Assert.Equal(0, listed());
				module.moduleEditMenuUtility.menuItemEditUndo.PerformClick();
				// After the second undo, the keywords chart must still be current, even though the
				// history also holds the Categories step.
				Assert.Same(chart, module.openChartsManager.currentChart);
				Assert.Equal(1, listed());

				// Saved with it back, then deleted again by Redo and saved: its module link is deleted too.
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				// The state with the keyword back is saved first. Redo then deletes it again, and
				// the second save must carry the delete over to the module link.
				module.moduleEditMenuUtility.menuItemEditRedo.PerformClick();
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				ModuleKeywords links = new ModuleKeywords();
				// links.Load reads the links of every module. Each link for this keyword id must
				// carry the deleted flag.
				Assert.All(links.Load().Select(links.FIELD_MODULEKEYWORDKEYWORDID + " = " + id), l => Assert.True(Convert.ToBoolean(l[links.FIELD_MODULEKEYWORDISDELETED])));
				// No live keyword of module 7 may have this id. The flag is compared with false in
				// DataTable expression syntax.
				Assert.Empty(new Keywords().LoadByModule(7).Select("KEYWORDID = " + id + " AND KEYWORDISDELETED = false"));
			});
		}

		/// <summary>
		/// After the last row of the Keywords grid is deleted, a later click on the first row must
		/// still make that row current.
		/// </summary>
		[Fact]
		public void TheKeywordsGridsLastRowIsDeletedAndTheGridTakesAClickAfter()
		{
			run((suite, module, driver) =>
			{
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesKeywords.PerformClick();
				foreach (string name in new[] { "sewing " + unique, "quilting " + unique })
				{
					driver.On<KeywordAddEditItemView>(d => { d.textBoxName.Text = name; d.buttonOK.PerformClick(); });
					module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd.PerformClick();
				}
				// The two keywords are saved and the chart is closed, so the grid below is opened
				// fresh from the database.
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				module.moduleFileMenuUtility.menuItemFileClose.PerformClick();

				// Opened again, its last row clicked (it alone chosen), Tools > Delete Row; a click on the first row then.
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesKeywords.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				int count = chart.currentGrid.CurrentDataView.Count;
				// unselectAllRows clears earlier selections, so the cell set next leaves the last
				// row as the only chosen row.
				chart.currentGrid.unselectAllRows();
				// These tests click a row by setting CurrentCell: here the last row, column 1.
				chart.currentGrid.CurrentCell = new DataGridCell(count - 1, 1);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				module.moduleToolsMenuUtility.menuItemToolsDeleteRow.PerformClick();
				// Exactly one row is gone, the last.
				Assert.Equal(count - 1, chart.currentGrid.CurrentDataView.Count);
				chart.currentGrid.CurrentCell = new DataGridCell(0, 1);
				// The click on the first row must make row index 0 current.
				Assert.Equal(0, chart.currentGrid.CurrentRowIndex);
			});
		}

		/// <summary>
		/// The grid is emptied without saving, three keywords are added, and the third row is
		/// clicked. Delete Row must then delete exactly that clicked row.
		/// </summary>
		[Fact]
		public void AfterAddsIntoAnEmptyKeywordsGridDeleteRowDeletesTheRowClicked()
		{
			run((suite, module, driver) =>
			{
				// The Keywords grid emptied, as on a new install, with Tools > Delete Row (not saved), then three keywords
				// added with the panel's Add.
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesKeywords.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				// Each pass queues one Yes and deletes the current row until the view is empty.
				// The deletions are never saved.
				while (chart.currentGrid.CurrentDataView.Count > 0)
				{
					driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
					module.moduleToolsMenuUtility.menuItemToolsDeleteRow.PerformClick();
				}
				string[] names = { "applique " + unique, "binding " + unique, "cotton " + unique };
				foreach (string name in names)
				{
					driver.On<KeywordAddEditItemView>(d => { d.textBoxName.Text = name; d.buttonOK.PerformClick(); });
					chart.currentInfoPanelView.buttonAdd.PerformClick();
				}

				// A click on the third row, Tools > Delete Row: that one goes.
				chart.currentGrid.CurrentCell = new DataGridCell(2, 1);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				// The grid was empty before the three adds, so index 2 is the third added keyword,
				// cotton.
				module.moduleToolsMenuUtility.menuItemToolsDeleteRow.PerformClick();
				// applique and binding must remain, in that order.
				Assert.Equal(names[0] + "," + names[1], string.Join(",", chart.currentGrid.CurrentDataView.Cast<DataRowView>().Select(r => r["KEYWORDNAME"])));
			});
		}

		/// <summary>
		/// The same click check as above, except that the delete of the last row is undone and then
		/// redone before the first row is clicked.
		/// </summary>
		[Fact]
		public void ARedoneDeleteOfTheKeywordsGridsLastRowLeavesTheGridTakingAClick()
		{
			run((suite, module, driver) =>
			{
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesKeywords.PerformClick();
				foreach (string name in new[] { "stitch " + unique, "thread " + unique })
				{
					driver.On<KeywordAddEditItemView>(d => { d.textBoxName.Text = name; d.buttonOK.PerformClick(); });
					module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd.PerformClick();
				}
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();

				// The last row clicked, Tools > Delete Row, Edit > Undo, Edit > Redo; a click on the first row then.
				IChartView chart = module.openChartsManager.currentChart;
				int count = chart.currentGrid.CurrentDataView.Count;
				chart.currentGrid.CurrentCell = new DataGridCell(count - 1, 1);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				module.moduleToolsMenuUtility.menuItemToolsDeleteRow.PerformClick();
				module.moduleEditMenuUtility.menuItemEditUndo.PerformClick();
				module.moduleEditMenuUtility.menuItemEditRedo.PerformClick();
				// After the redo the row is gone again: one fewer row than before the delete.
				Assert.Equal(count - 1, chart.currentGrid.CurrentDataView.Count);
				chart.currentGrid.CurrentCell = new DataGridCell(0, 1);
				Assert.Equal(0, chart.currentGrid.CurrentRowIndex);
			});
		}

		/// <summary>
		/// Deleting the clicked first row, followed by clicks, an undo and a redo, must leave every
		/// other keyword's id and name as they were when saved.
		/// </summary>
		[Fact]
		public void DeleteRowOfAClickedFirstRowLeavesTheOtherKeywordsAsTheyWere()
		{
			run((suite, module, driver) =>
			{
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesKeywords.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				foreach (string name in new[] { "thread " + unique, "batting " + unique, "needle " + unique })
				{
					driver.On<KeywordAddEditItemView>(d => { d.textBoxName.Text = name; d.buttonOK.PerformClick(); });
					chart.currentInfoPanelView.buttonAdd.PerformClick();
				}
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				// others holds the id and name of every row after the first, the rows the delete
				// must leave alone. It is taken after the save, so the ids are final.
				string[] others = chart.currentGrid.CurrentDataView.Cast<DataRowView>().Skip(1).Select(r => r["KEYWORDID"] + " " + r["KEYWORDNAME"]).ToArray();

				// A click into the first row's keyword, Tools > Delete Row, a click on the last row; Edit > Undo, a click into
				// the first row again, Edit > Redo, a click on the last row; File > Save.
				chart.currentGrid.unselectAllRows();
				// Row 0, column 1 is the first keyword's cell, so row 0 is the one Delete Row
				// takes.
				chart.currentGrid.CurrentCell = new DataGridCell(0, 1);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				module.moduleToolsMenuUtility.menuItemToolsDeleteRow.PerformClick();
				// After the delete the view has others.Length rows, so others.Length - 1 is its
				// last row.
				chart.currentGrid.CurrentCell = new DataGridCell(others.Length - 1, 1);
				module.moduleEditMenuUtility.menuItemEditUndo.PerformClick();
				chart.currentGrid.CurrentCell = new DataGridCell(0, 1);
				module.moduleEditMenuUtility.menuItemEditRedo.PerformClick();
				chart.currentGrid.CurrentCell = new DataGridCell(others.Length - 1, 1);
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				DataTable saved = new Keywords().LoadByModule(7);
				// Each id in others is looked up among the module's live keywords and paired with
				// the stored name. The rebuilt array must equal others, so no other keyword was
				// renamed, deleted or stored twice. Single throws if an id is missing or stored
				// twice.
				Assert.Equal(others, others.Select(o => o.Split(' ')[0]).Select(id => id + " " + saved.Select("KEYWORDID = " + id + " AND KEYWORDISDELETED = false").Single()["KEYWORDNAME"]).ToArray());
			});
		}

		/// <summary>
		/// Redo must replay the delete on the row it undid, quilting, even though the user has
		/// clicked patterns since.
		/// </summary>
		[Fact]
		public void RedoOfADeleteRowDeletesTheRowUndoneNotTheRowClickedSince()
		{
			run((suite, module, driver) =>
			{
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesKeywords.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				string[] names = { "patterns " + unique, "quilting " + unique, "thread " + unique };
				foreach (string name in names)
				{
					driver.On<KeywordAddEditItemView>(d => { d.textBoxName.Text = name; d.buttonOK.PerformClick(); });
					chart.currentInfoPanelView.buttonAdd.PerformClick();
				}
				// row returns a name's index in the current view, or -1 when it is absent. It is
				// evaluated on each call because the view changes.
				Func<string, int> row = name => chart.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["KEYWORDNAME"].ToString() == name);

				// quilting clicked, Tools > Delete Row, Edit > Undo; patterns clicked, Edit > Redo: quilting goes again (a click
				// chooses its row alone).
				chart.currentGrid.unselectAllRows();
				// quilting is the second name added, so it is clicked here by its current index.
				chart.currentGrid.CurrentCell = new DataGridCell(row(names[1]), 1);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				module.moduleToolsMenuUtility.menuItemToolsDeleteRow.PerformClick();
				module.moduleEditMenuUtility.menuItemEditUndo.PerformClick();
				chart.currentGrid.unselectAllRows();
				chart.currentGrid.CurrentCell = new DataGridCell(row(names[0]), 1);
				module.moduleEditMenuUtility.menuItemEditRedo.PerformClick();
				// patterns and thread must still be present and quilting gone.
				Assert.Equal(new[] { true, false, true }, names.Select(n => row(n) >= 0).ToArray());
			});
		}

		/// <summary>
		/// Moving a row must reorder the rows without copying one keyword's name onto another id,
		/// both in the grid and after the save.
		/// </summary>
		[Fact]
		public void MoveRowsOfAClickedKeywordKeepsTheNamesOfTheKeywords()
		{
			run((suite, module, driver) =>
			{
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesKeywords.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				foreach (string name in new[] { "patterns " + unique, "thread " + unique, "binding " + unique })
				{
					driver.On<KeywordAddEditItemView>(d => { d.textBoxName.Text = name; d.buttonOK.PerformClick(); });
					chart.currentInfoPanelView.buttonAdd.PerformClick();
				}
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				// shown pairs each row's id with its name, in view order. Comparing these pairs
				// before and after the move shows whether each name stayed with its id.
				Func<string[]> shown = () => chart.currentGrid.CurrentDataView.Cast<DataRowView>().Select(r => r["KEYWORDID"] + " " + r["KEYWORDNAME"]).ToArray();
				string[] before = shown();
				// from is the 0-based view index of patterns.
				int from = Array.FindIndex(before, k => k.EndsWith(" patterns " + unique));

				// A click into patterns' keyword, Tools > Move Rows, Move to binding's row, OK; a click on the first row; File > Save.
				chart.currentGrid.unselectAllRows();
				chart.currentGrid.CurrentCell = new DataGridCell(from, 1);
				module.moduleToolsMenuUtility.menuItemToolsMoveRow.PerformClick();
				MoveRowForm move = Application.OpenForms.OfType<MoveRowForm>().Single();
				StartTests.Find<RadioButton>(move).Single(r => r.Name == "radioButtonMove").Checked = true;
				// The form's row number is 1-based. patterns, thread and binding were added in
				// that order at the end, so binding is at index from + 2, which is row from + 3.
				StartTests.Find<NumericUpDown>(move).Single().Value = from + 3;
				DialogDriver.Press(move, "OK");
				chart.currentGrid.CurrentCell = new DataGridCell(0, 1);
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				DataTable saved = new Keywords().LoadByModule(7);
				// Ordered by text, the id-name pairs after the move must be the same set as
				// before.
				Assert.Equal(before.OrderBy(k => k), shown().OrderBy(k => k));
				// Each id's stored name must equal the name shown for it before the move.
				Assert.Equal(before, before.Select(k => k.Split(' ')[0]).Select(id => id + " " + saved.Select("KEYWORDID = " + id).Single()["KEYWORDNAME"]).ToArray());
			});
		}

		/// <summary>
		/// After a keyword has been deleted and saved, Move Rows must move the row the user picked
		/// and count only the rows that are shown.
		/// </summary>
		[Fact]
		public void MoveRowsAfterAKeywordWasDeletedMovesTheRowPicked()
		{
			run((suite, module, driver) =>
			{
				// lace, batting and thread added and saved; lace deleted and saved: the grid's table keeps it, hidden.
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesKeywords.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				string[] names = { "lace " + unique, "batting " + unique, "thread " + unique };
				foreach (string name in names)
				{
					driver.On<KeywordAddEditItemView>(d => { d.textBoxName.Text = name; d.buttonOK.PerformClick(); });
					chart.currentInfoPanelView.buttonAdd.PerformClick();
				}
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				Func<string, int> row = name => chart.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["KEYWORDNAME"].ToString() == name);
				chart.currentGrid.unselectAllRows();
				chart.currentGrid.CurrentCell = new DataGridCell(row(names[0]), 1);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				// The queued Yes answers the delete's confirmation for lace.
				module.moduleToolsMenuUtility.menuItemToolsDeleteRow.PerformClick();
				// Once the delete is saved, lace stays in the grid's table but hidden, as the
				// comment above says.
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();

				// thread clicked, Tools > Move Rows, Move to batting's row, OK: thread takes that row, batting the next.
				int to = row(names[1]);
				chart.currentGrid.unselectAllRows();
				chart.currentGrid.CurrentCell = new DataGridCell(row(names[2]), 1);
				module.moduleToolsMenuUtility.menuItemToolsMoveRow.PerformClick();
				MoveRowForm move = Application.OpenForms.OfType<MoveRowForm>().Single();
				StartTests.Find<RadioButton>(move).Single(r => r.Name == "radioButtonMove").Checked = true;
				// to is batting's 0-based index among the shown rows; adding one gives the form's
				// 1-based row.
				StartTests.Find<NumericUpDown>(move).Single().Value = to + 1;
				DialogDriver.Press(move, "OK");
				// thread must now be at batting's old index, with batting one row below.
				Assert.Equal(new[] { to, to + 1 }, new[] { row(names[2]), row(names[1]) });
			});
		}

		/// <summary>
		/// A keyword that is moved and then deleted must stay deleted after the save.
		/// </summary>
		[Fact]
		public void AKeywordMovedAndThenDeletedStaysDeletedWhenSaved()
		{
			run((suite, module, driver) =>
			{
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesKeywords.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				string name = "needle " + unique;
				foreach (string added in new[] { "patterns " + unique, name })
				{
					driver.On<KeywordAddEditItemView>(d => { d.textBoxName.Text = added; d.buttonOK.PerformClick(); });
					chart.currentInfoPanelView.buttonAdd.PerformClick();
				}
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				Func<int> row = () => chart.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["KEYWORDNAME"].ToString() == name);
				// The id is read before the move, so the check after the save follows the keyword
				// and not its position.
				int id = Convert.ToInt32(chart.currentGrid.CurrentDataView[row()]["KEYWORDID"]);

				// needle clicked, Tools > Move Rows, Move to row 1, OK; needle clicked, Tools > Delete Row, Yes; File > Save.
				chart.currentGrid.unselectAllRows();
				chart.currentGrid.CurrentCell = new DataGridCell(row(), 1);
				module.moduleToolsMenuUtility.menuItemToolsMoveRow.PerformClick();
				MoveRowForm move = Application.OpenForms.OfType<MoveRowForm>().Single();
				StartTests.Find<RadioButton>(move).Single(r => r.Name == "radioButtonMove").Checked = true;
				// Row 1 of the form is the top of the grid.
				StartTests.Find<NumericUpDown>(move).Single().Value = 1;
				DialogDriver.Press(move, "OK");
				chart.currentGrid.unselectAllRows();
				// row() is evaluated again because the move changed needle's index.
				chart.currentGrid.CurrentCell = new DataGridCell(row(), 1);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				module.moduleToolsMenuUtility.menuItemToolsDeleteRow.PerformClick();
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				// No live keyword of module 7 may still have this id.
				Assert.Empty(new Keywords().LoadByModule(7).Select("KEYWORDID = " + id + " AND KEYWORDISDELETED = false"));
			});
		}

		/// <summary>
		/// Three ratings are written straight into the user database. Undoing a delete of Top must
		/// put Top back right below the live Ace, and redo must delete it again. A new website
		/// rated Ace must then get the live Ace's id, not the deleted Ace's.
		/// </summary>
		[Fact]
		public void UndoOfADeletedRatingBesideADeletedOneBringsItBackInPlaceAndAWebsiteTakesTheRatingShown()
		{
			// Stored as a session left them: Ace deleted, Ace again, and Top; all three the module's.
			string ace = "Ace " + unique, top = "Top " + unique;
			int id = 0;
			using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + fixture.UserDatabase))
			{
				connection.Open();
				using (SQLiteCommand command = connection.CreateCommand())
				{
					// The new ids lie above every RATINGID and MODULERATINGID and are never below
					// 500001. For example, with largest ids 705 and 800, MAX gives 500000 and id
					// becomes 500001. IFNULL makes an empty table count as 0.
					command.CommandText = "SELECT MAX(IFNULL((SELECT MAX(RATINGID) FROM RATING), 0), IFNULL((SELECT MAX(MODULERATINGID) FROM MODULERATING), 0), 500000) + 1";
					id = Convert.ToInt32(command.ExecuteScalar());
					// Rows id, id + 1 and id + 2 are the deleted Ace, the live Ace and Top. -1
					// marks a row deleted, and Convert.ToBoolean reads it as true. Each
					// MODULERATING row reuses its rating's id as its own key and links module 7 to
					// that rating, with the same flag.
					command.CommandText = "INSERT INTO RATING (RATINGID, RATINGNAME, RATINGVALUE, RATINGISDELETED, CHANGECODE) VALUES (@id, @ace, 60, -1, 'ADD'), (@id + 1, @ace, 60, 0, 'ADD'), (@id + 2, @top, 70, 0, 'ADD');"
						+ "INSERT INTO MODULERATING (MODULERATINGID, MODULERATINGMODULEID, MODULERATINGRATINGID, MODULERATINGISDELETED, CHANGECODE) VALUES (@id, 7, @id, -1, 'ADD'), (@id + 1, 7, @id + 1, 0, 'ADD'), (@id + 2, 7, @id + 2, 0, 'ADD')";
					command.Parameters.AddWithValue("@id", id);
					command.Parameters.AddWithValue("@ace", ace);
					command.Parameters.AddWithValue("@top", top);
					command.ExecuteNonQuery();
				}
			}
			// rated stays -1 if the job never reaches the website save, so the final assert fails
			// instead of passing on a default value.
			int rated = -1;
			// This Ratings instance is created outside the job and used inside it to read single
			// ratings by id.
			Ratings ratings = new Ratings();
			run((suite, module, driver) =>
			{
				// Top clicked, Tools > Delete Row, Yes; Edit > Undo: Top is back under Ace, under its id; Edit > Redo; File > Save.
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesRatings.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				// row finds a rating's view index by its id, or -1 when the rating is not shown.
				Func<int, int> row = ratingID => chart.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => Convert.ToInt32(r["RATINGID"]) == ratingID);
				chart.currentGrid.unselectAllRows();
				chart.currentGrid.CurrentCell = new DataGridCell(row(id + 2), 1);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				module.moduleToolsMenuUtility.menuItemToolsDeleteRow.PerformClick();
				module.moduleEditMenuUtility.menuItemEditUndo.PerformClick();
				// Top must come back directly below the live Ace: its index is Ace's index plus
				// one.
				Assert.Equal(row(id + 1) + 1, row(id + 2));
				module.moduleEditMenuUtility.menuItemEditRedo.PerformClick();
				// After the redo the live Ace is shown and Top is not.
				Assert.Equal(new[] { true, false }, new[] { row(id + 1) >= 0, row(id + 2) >= 0 });
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				// Load(r) reads one rating by id. After the save, the live Ace must be stored live
				// and Top stored deleted.
				Assert.Equal(new[] { false, true }, new[] { id + 1, id + 2 }.Select(r => Convert.ToBoolean(ratings.Load(r).Rows[0]["RATINGISDELETED"])).ToArray());

				// File > New, a website given the rating Ace, File > Save: it is rated with the Ace shown.
				module.moduleFileMenuUtility.menuItemFileNew.PerformClick();
				var form = module.openChartsManager.currentChart.currentForm;
				form.textBoxName.Text = "Aces " + unique;
				form.textBoxUrl.Text = "http://127.0.0.1:8790/aces";
				form.checkedListBoxWebsiteCategoryItems.SetItemChecked(form.checkedListBoxWebsiteCategoryItems.Items.IndexOf("Shopping"), true);
				// The rating is picked by its text among the combo's items. The stored id checked
				// at the end shows which of the two rows named Ace the website got.
				form.comboBoxWebsiteRating.SelectedIndex = form.comboBoxWebsiteRating.Items.Cast<object>().ToList().FindIndex(i => i.ToString() == ace);
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				Websites websites = new Websites();
				rated = Convert.ToInt32(websites.Load().Select(websites.FIELD_WEBSITENAME + " = 'Aces " + unique + "'").Single()[websites.FIELD_WEBSITERATINGID]);
			});

			// The other jobs count the module's five shipped ratings: these go again.
			using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + fixture.UserDatabase))
			{
				connection.Open();
				using (SQLiteCommand command = connection.CreateCommand())
				{
					// BETWEEN covers the three seeded ids in both tables. This runs after the job,
					// so the seeded rows are removed before the final assert on rated.
					command.CommandText = "DELETE FROM MODULERATING WHERE MODULERATINGRATINGID BETWEEN @id AND @id + 2; DELETE FROM RATING WHERE RATINGID BETWEEN @id AND @id + 2";
					command.Parameters.AddWithValue("@id", id);
					command.ExecuteNonQuery();
				}
			}
			// The website must point at id + 1, the live Ace.
			Assert.Equal(id + 1, rated);
		}

		/// <summary>
		/// A rating that is added, deleted and then brought back by undo before any save must be
		/// stored once, and stored live.
		/// </summary>
		[Fact]
		public void UndoOfADeletedNewRatingBringsItBackAndSaveStoresItOnce()
		{
			run((suite, module, driver) =>
			{
				// A rating added to the Ratings table, clicked, Tools > Delete Row, Yes; Edit > Undo; File > Save.
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesRatings.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				string name = "Gem " + unique;
				driver.On<RatingAddEditItemView>(d => { d.textBoxName.Text = name; d.textBoxDescription.Text = "8"; d.buttonOK.PerformClick(); });
				chart.currentInfoPanelView.buttonAdd.PerformClick();
				Func<int> row = () => chart.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["RATINGNAME"].ToString() == name);
				chart.currentGrid.unselectAllRows();
				chart.currentGrid.CurrentCell = new DataGridCell(row(), 1);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				module.moduleToolsMenuUtility.menuItemToolsDeleteRow.PerformClick();
				module.moduleEditMenuUtility.menuItemEditUndo.PerformClick();
				Assert.True(row() >= 0);
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				// The stored rows are read before the cleanup and checked after it, so the SQL
				// below runs first.
				DataRow[] stored = new Ratings().LoadByModule(7).Select("RATINGNAME = '" + name + "'");

				// The other jobs count the module's five shipped ratings: this one goes again.
				using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + fixture.UserDatabase))
				{
					connection.Open();
					using (SQLiteCommand command = connection.CreateCommand())
					{
						command.CommandText = "DELETE FROM MODULERATING WHERE MODULERATINGRATINGID IN (SELECT RATINGID FROM RATING WHERE RATINGNAME = @name);"
							+ "DELETE FROM RATING WHERE RATINGNAME = @name";
						command.Parameters.AddWithValue("@name", name);
						command.ExecuteNonQuery();
					}
				}
				// Assert.Single returns the only row, and that row must not be flagged deleted.
				Assert.False(Convert.ToBoolean(Assert.Single(stored)["RATINGISDELETED"]));
			});
		}

		/// <summary>
		/// A rating is added and deleted, then Gem is added. Undo must take back only Gem's add,
		/// passing over the hidden deleted rating, and redo brings Gem back. A final undo before
		/// the save must leave the stored live ratings as they were at the start.
		/// </summary>
		[Fact]
		public void UndoOfAnAddedRatingPastADeletedOneTakesAwayThatRatingAndRedoBringsItBack()
		{
			run((suite, module, driver) =>
			{
				// A rating added and deleted (hidden), Gem added; Edit > Undo, Edit > Redo, Edit > Undo, File > Save.
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesRatings.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				// shown joins the id and name of every visible rating in view order, so a single
				// string compares the whole grid.
				Func<string> shown = () => string.Join(",", chart.currentGrid.CurrentDataView.Cast<DataRowView>().Select(r => r["RATINGID"] + " " + r["RATINGNAME"]));
				string before = shown();
				string name = "Ace " + unique;
				driver.On<RatingAddEditItemView>(d => { d.textBoxName.Text = name; d.textBoxDescription.Text = "8"; d.buttonOK.PerformClick(); });
				chart.currentInfoPanelView.buttonAdd.PerformClick();
				chart.currentGrid.unselectAllRows();
				// The new Ace is the last visible row, so it is the row deleted here.
				chart.currentGrid.CurrentCell = new DataGridCell(chart.currentGrid.CurrentDataView.Count - 1, 1);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				module.moduleToolsMenuUtility.menuItemToolsDeleteRow.PerformClick();
				name = "Gem " + unique;
				driver.On<RatingAddEditItemView>(d => { d.textBoxName.Text = name; d.textBoxDescription.Text = "9"; d.buttonOK.PerformClick(); });
				chart.currentInfoPanelView.buttonAdd.PerformClick();
				string added = shown();

				module.moduleEditMenuUtility.menuItemEditUndo.PerformClick();
				Assert.Equal(before, shown());
				module.moduleEditMenuUtility.menuItemEditRedo.PerformClick();
				Assert.Equal(added, shown());
				module.moduleEditMenuUtility.menuItemEditUndo.PerformClick();
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				// The module's stored ratings are filtered to live ones. Convert in the DataTable
				// expression lets the comparison with false work whatever type the flag column
				// has. The empty sort keeps the table's order, and the result must match the
				// grid's string from before.
				Assert.Equal(before, string.Join(",", new Ratings().LoadByModule(7).Select("Convert(RATINGISDELETED, 'System.Boolean') = false", "").Select(r => r["RATINGID"] + " " + r["RATINGNAME"])));
			});
		}

		/// <summary>
		/// With nothing recorded, Undo and Redo must throw nothing and must leave the new website
		/// chart current.
		/// </summary>
		[Fact]
		public void EditUndoAndRedoWithNothingRecordedDoNothingAndTheProgramGoesOn()
		{
			run((suite, module, driver) =>
			{
				// File > New, Edit > Undo, Edit > Redo: nothing is recorded yet.
				module.moduleFileMenuUtility.menuItemFileNew.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				module.moduleEditMenuUtility.menuItemEditUndo.PerformClick();
				module.moduleEditMenuUtility.menuItemEditRedo.PerformClick();
				Assert.Same(chart, module.openChartsManager.currentChart);
			});
		}

		/// <summary>
		/// Two undos and three redos of keyword adds, and then an undo followed by a new add, which
		/// must end the redo chain.
		/// </summary>
		[Fact]
		public void RedoAfterTwoUndosOfKeywordAddsBringsBackEachKeywordOnceTheOneUndoneLastFirst()
		{
			run((suite, module, driver) =>
			{
				// Keywords: Add needle, Add patterns; Edit > Undo twice; Edit > Redo three times.
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesKeywords.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				string[] names = { "needle " + unique, "patterns " + unique, "lace " + unique };
				// shown lists, in the order of names, the names present in the grid. An empty
				// string means none is present.
				Func<string> shown = () => string.Join(",", names.Where(n => chart.currentGrid.CurrentDataView.Cast<DataRowView>().Any(r => r["KEYWORDNAME"].ToString() == n)));
				Action<string> add = name =>
				{
					driver.On<KeywordAddEditItemView>(d => { d.textBoxName.Text = name; d.buttonOK.PerformClick(); });
					chart.currentInfoPanelView.buttonAdd.PerformClick();
				};
				add(names[0]);
				add(names[1]);
				module.moduleEditMenuUtility.menuItemEditUndo.PerformClick();
				module.moduleEditMenuUtility.menuItemEditUndo.PerformClick();
				// The two undos take back both adds.
				Assert.Equal("", shown());
				module.moduleEditMenuUtility.menuItemEditRedo.PerformClick();
				// The first redo brings back needle, the add undone last.
				Assert.Equal(names[0], shown());
				module.moduleEditMenuUtility.menuItemEditRedo.PerformClick();
				module.moduleEditMenuUtility.menuItemEditRedo.PerformClick();
				// The third redo has nothing left to do, and needle and patterns stay.
				Assert.Equal(names[0] + "," + names[1], shown());

				// Edit > Undo, Add lace, Edit > Redo: the new action ends the redo, patterns stays undone.
				module.moduleEditMenuUtility.menuItemEditUndo.PerformClick();
				add(names[2]);
				module.moduleEditMenuUtility.menuItemEditRedo.PerformClick();
				// needle and lace remain. patterns stays undone because adding lace ended the
				// redo.
				Assert.Equal(names[0] + "," + names[2], shown());
			});
		}

		/// <summary>
		/// A deleted Top and a live Top are seeded. A website rated Top must keep showing and
		/// storing the live Top through a save and close of the Ratings table between its own two
		/// saves.
		/// </summary>
		[Fact]
		public void AnOpenWebsiteKeepsTheRatingItShowsThroughASaveOfTheRatingsTableBesideADeletedOneOfThatName()
		{
			// Stored as a session left them: Top deleted and Top again, both the module's.
			string top = "Top " + unique, gem = "Gem " + unique;
			int id = 0;
			using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + fixture.UserDatabase))
			{
				connection.Open();
				using (SQLiteCommand command = connection.CreateCommand())
				{
					command.CommandText = "SELECT MAX(IFNULL((SELECT MAX(RATINGID) FROM RATING), 0), IFNULL((SELECT MAX(MODULERATINGID) FROM MODULERATING), 0), 500000) + 1";
					id = Convert.ToInt32(command.ExecuteScalar());
					// Same id scheme as the seeded test above: id is the deleted Top and id + 1
					// the live Top, both linked to module 7.
					command.CommandText = "INSERT INTO RATING (RATINGID, RATINGNAME, RATINGVALUE, RATINGISDELETED, CHANGECODE) VALUES (@id, @top, 60, -1, 'ADD'), (@id + 1, @top, 60, 0, 'ADD');"
						+ "INSERT INTO MODULERATING (MODULERATINGID, MODULERATINGMODULEID, MODULERATINGRATINGID, MODULERATINGISDELETED, CHANGECODE) VALUES (@id, 7, @id, -1, 'ADD'), (@id + 1, 7, @id + 1, 0, 'ADD')";
					command.Parameters.AddWithValue("@id", id);
					command.Parameters.AddWithValue("@top", top);
					command.ExecuteNonQuery();
				}
			}
			// shown and rated are set inside the job and asserted only after the SQL cleanup.
			string shown = "";
			int rated = -1;
			run((suite, module, driver) =>
			{
				// File > New, a website rated Top, File > Save; it stays open.
				module.moduleFileMenuUtility.menuItemFileNew.PerformClick();
				IChartView website = module.openChartsManager.currentChart;
				var form = website.currentForm;
				form.textBoxName.Text = "Quilt Guild " + unique;
				form.textBoxUrl.Text = "http://127.0.0.1:8790/guild";
				form.checkedListBoxWebsiteCategoryItems.SetItemChecked(form.checkedListBoxWebsiteCategoryItems.Items.IndexOf("Shopping"), true);
				// The website is rated by picking the item whose text is the Top name.
				form.comboBoxWebsiteRating.SelectedIndex = form.comboBoxWebsiteRating.Items.Cast<object>().ToList().FindIndex(i => i.ToString() == top);
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();

				// The Ratings table gets Gem, File > Save, File > Close; the website's description edited, File > Save.
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesRatings.PerformClick();
				driver.On<RatingAddEditItemView>(d => { d.textBoxName.Text = gem; d.textBoxDescription.Text = "8"; d.buttonOK.PerformClick(); });
				module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd.PerformClick();
				// The Ratings table is saved with Gem and then closed, between the website's first
				// and second saves.
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				module.moduleFileMenuUtility.menuItemFileClose.PerformClick();
				// Read once the Ratings chart has closed, while the website is current again, as
				// the assert that follows checks.
				shown = form.comboBoxWebsiteRating.Text;
				Assert.Same(website, module.openChartsManager.currentChart);
				form.textBoxDescription.Text = "The guild's pages";
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				Websites websites = new Websites();
				rated = Convert.ToInt32(websites.Load().Select(websites.FIELD_WEBSITENAME + " = 'Quilt Guild " + unique + "'").Single()[websites.FIELD_WEBSITERATINGID]);
			});

			// The other jobs count the module's five shipped ratings: these go again.
			using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + fixture.UserDatabase))
			{
				connection.Open();
				using (SQLiteCommand command = connection.CreateCommand())
				{
					command.CommandText = "DELETE FROM MODULERATING WHERE MODULERATINGRATINGID IN (SELECT RATINGID FROM RATING WHERE RATINGNAME IN (@top, @gem));"
						+ "DELETE FROM RATING WHERE RATINGNAME IN (@top, @gem)";
					command.Parameters.AddWithValue("@top", top);
					command.Parameters.AddWithValue("@gem", gem);
					command.ExecuteNonQuery();
				}
			}
			Assert.Equal(top, shown);
			// The website's second save must still store the live Top's id, id + 1.
			Assert.Equal(id + 1, rated);
		}

		/// <summary>
		/// Neither saving a new website nor opening the quilt module's Manufacturers table may add
		/// a recent-file entry with an empty name, either stored or as a File menu item.
		/// </summary>
		[Fact]
		public void ANewWebsiteSavedAndTheQuiltManufacturersOpenedAddNoRecentEntryWithoutAName()
		{
			run((suite, module, driver) =>
			{
				// blankRows counts stored recent-file entries with an empty menu name. Only the
				// blank counts are compared before and after, so entries with a name may be added.
				Func<int> blankRows = () => new easySuite.easyModules.easyWebsites.ConfigDAO.MRUs().Load().Select("MRUMENUNAME = ''").Length;
				// blankItems counts items with empty text directly under a File menu.
				Func<MenuItem, int> blankItems = menu => menu.MenuItems.Cast<MenuItem>().Count(m => m.Text == "");
				int rows = blankRows();
				int items = blankItems(module.moduleFileMenuUtility.parentMenuItem);

				// File > New, the website filled in, File > Save.
				module.moduleFileMenuUtility.menuItemFileNew.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentForm.textBoxName.Text = "Quilt Club " + unique;
				chart.currentForm.textBoxUrl.Text = "http://127.0.0.1:8790/club";
				CheckedListBox folders = chart.currentForm.checkedListBoxWebsiteCategoryItems;
				folders.SetItemChecked(folders.Items.IndexOf("Shopping"), true);
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(new[] { rows, items }, new[] { blankRows(), blankItems(module.moduleFileMenuUtility.parentMenuItem) });

				// Modules > easyQuiltPatterns, Tools > System Tables > Manufacturers.
				driver.On<Views.ActivationWizard.ActivationWizardForm>(StartTests.ContinueTrial);
				// The handler queued just above answers the activation wizard with the trial.
				// Switching to module 6 must give the quilt module.
				suite.SetCurrentModule(6);
				// IsType both checks the type and casts to it, which gives access to the quilt
				// module's menus.
				easySuite.easyModules.easyQuiltPatterns.easyQuiltPattern quilt = Assert.IsType<easySuite.easyModules.easyQuiltPatterns.easyQuiltPattern>(suite.CurrentModule);
				// items is recounted on the quilt module's own File menu before its Manufacturers
				// table opens.
				items = blankItems(quilt.fileMenuUtility.parentMenuItem);
				quilt.toolsMenuUtility.menuItemToolsSystemTablesManufacturers.PerformClick();
				Assert.Equal(new[] { rows, items }, new[] { blankRows(), blankItems(quilt.fileMenuUtility.parentMenuItem) });
			});
		}

		/// <summary>
		/// A keyword that was deleted and saved, then undone and redone, must still be stored
		/// deleted after a second save.
		/// </summary>
		[Fact]
		public void AKeywordDeletedSavedUndoneAndRedoneStaysDeletedWhenSavedAgain()
		{
			run((suite, module, driver) =>
			{
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesKeywords.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				driver.On<KeywordAddEditItemView>(d => { d.textBoxName.Text = "lace " + unique; d.buttonOK.PerformClick(); });
				chart.currentInfoPanelView.buttonAdd.PerformClick();
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				DataRowView row = chart.currentGrid.CurrentDataView.Cast<DataRowView>().Single(r => r["KEYWORDNAME"].ToString() == "lace " + unique);
				int id = Convert.ToInt32(row["KEYWORDID"]);

				// Delete Row, Save, Undo, Redo, Save.
				chart.currentGrid.SetCurrentRow(chart.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().IndexOf(row));
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				module.moduleToolsMenuUtility.menuItemToolsDeleteRow.PerformClick();
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				module.moduleEditMenuUtility.menuItemEditUndo.PerformClick();
				module.moduleEditMenuUtility.menuItemEditRedo.PerformClick();
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				// After the second save, no live keyword of module 7 may have this id.
				Assert.Empty(new Keywords().LoadByModule(7).Select("KEYWORDID = " + id + " AND KEYWORDISDELETED = false"));
			});
		}

		/// <summary>
		/// A keyword added and then closed without saving must leave no live module link carrying
		/// its id.
		/// </summary>
		[Fact]
		public void AKeywordClosedUnsavedLeavesNoModuleLinkBehind()
		{
			run((suite, module, driver) =>
			{
				// A keyword added in the Keywords grid, File > Close, No (not saved): no live link of the module names its id.
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesKeywords.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				driver.On<KeywordAddEditItemView>(d => { d.textBoxName.Text = "velvet " + unique; d.buttonOK.PerformClick(); });
				chart.currentInfoPanelView.buttonAdd.PerformClick();
				int id = Convert.ToInt32(chart.currentGrid.CurrentDataView.Cast<DataRowView>().Single(r => r["KEYWORDNAME"].ToString() == "velvet " + unique)["KEYWORDID"]);
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
				module.moduleFileMenuUtility.menuItemFileClose.PerformClick();
				ModuleKeywords links = new ModuleKeywords();
				// No link of module 7 with this keyword id may be live; links flagged deleted are
				// allowed.
				Assert.DoesNotContain(links.LoadByModule(7).Select(links.FIELD_MODULEKEYWORDKEYWORDID + " = " + id), l => !Convert.ToBoolean(l[links.FIELD_MODULEKEYWORDISDELETED]));
			});
		}

		/// <summary>
		/// Two keywords are each added and deleted before any save. The save must store neither as
		/// a live keyword, and must leave the second keyword's link flagged deleted.
		/// </summary>
		[Fact]
		public void AKeywordAddedAndDeletedBeforeSaveIsNotStored()
		{
			run((suite, module, driver) =>
			{
				// Two keywords each added and deleted again in the Keywords grid (the first delete loads the module's
				// links, before the second Add), then File > Save.
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesKeywords.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				// id ends up holding the second keyword's id, the one checked after the save.
				int id = 0;
				foreach (string name in new[] { "spare " + unique, "fabric " + unique })
				{
					driver.On<KeywordAddEditItemView>(d => { d.textBoxName.Text = name; d.buttonOK.PerformClick(); });
					chart.currentInfoPanelView.buttonAdd.PerformClick();
					DataRowView row = chart.currentGrid.CurrentDataView.Cast<DataRowView>().Single(r => r["KEYWORDNAME"].ToString() == name);
					id = Convert.ToInt32(row["KEYWORDID"]);
					chart.currentGrid.SetCurrentRow(chart.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().IndexOf(row));
					driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
					module.moduleToolsMenuUtility.menuItemToolsDeleteRow.PerformClick();
				}
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();

				// The keyword is not in the module's keywords, and its link to the module is deleted.
				Assert.Empty(new Keywords().LoadByModule(7).Select("KEYWORDNAME = 'fabric " + unique + "'"));
				ModuleKeywords links = new ModuleKeywords();
				// links.Load reads links of every module; each link with this keyword id must be
				// flagged deleted.
				Assert.All(links.Load().Select(links.FIELD_MODULEKEYWORDKEYWORDID + " = " + id), l => Assert.True(Convert.ToBoolean(l[links.FIELD_MODULEKEYWORDISDELETED])));
			});
		}

		/// <summary>
		/// A rating saved in one opening of the Ratings table and deleted in a later opening must
		/// have its module link stored deleted.
		/// </summary>
		[Fact]
		public void ARatingAddedSavedAndDeletedInALaterSessionHasItsModuleLinkStoredDeleted()
		{
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Ratings: Add, File > Save, File > Close; opened again, the rating clicked, Tools >
				// Delete Row, Yes, File > Save.
				string name = "Superb " + unique;
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesRatings.PerformClick();
				driver.On<RatingAddEditItemView>(d => { d.textBoxName.Text = name; d.textBoxDescription.Text = "6"; d.buttonOK.PerformClick(); });
				module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd.PerformClick();
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				module.moduleFileMenuUtility.menuItemFileClose.PerformClick();
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesRatings.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				int row = chart.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["RATINGNAME"].ToString() == name);
				int id = Convert.ToInt32(chart.currentGrid.CurrentDataView[row]["RATINGID"]);
				chart.currentGrid.unselectAllRows();
				chart.currentGrid.CurrentCell = new DataGridCell(row, 1);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				module.moduleToolsMenuUtility.menuItemToolsDeleteRow.PerformClick();
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();

				// The rating's link to the module is stored deleted with it.
				ModuleRatings links = new ModuleRatings();
				// There must be exactly one link for the rating id, and it must be flagged
				// deleted.
				Assert.Equal(new[] { true }, links.Load().Select(links.FIELD_MODULERATINGRATINGID + " = " + id).Select(l => Convert.ToBoolean(l[links.FIELD_MODULERATINGISDELETED])).ToArray());
			});
		}

		/// <summary>
		/// Files the shipped website into Embroidery and onto keywords through the charts that view
		/// websites by folder and by keyword, and takes it out again. Each link change is read back
		/// after a save.
		/// </summary>
		[Fact]
		public void WebsitesAreLinkedToAFolderAndToAKeywordOnTheirCharts()
		{
			run((suite, module, driver) =>
			{
				ITreeViewView tree = module.availableWebsitesPanelView.currentTreeViewView;
				click(tree, node(tree.Nodes, "Embroidery"));
				module.moduleToolsMenuUtility.menuItemToolsViewCategoryItemWebsites.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				Assert.IsType<CategoryItemWebsitesChartView>(chart);

				// Tools > Add Website on the folder's chart asks which website to put in it.
				driver.On<CategoryItemWebsiteAddEditItemView>(d => { d.listBoxWebsites.SelectedItem = "Easy Organizer Suite"; d.buttonOK.PerformClick(); });
				module.moduleToolsMenuUtility.menuItemToolsAddWebsite.PerformClick();
				Assert.Equal(0, driver.Pending);
				Assert.True(module.moduleFileMenuUtility.menuItemFileSave.Enabled);
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				ModuleItemCategoryItems filing = new ModuleItemCategoryItems();
				// LoadByModuleItem(7, 701) returns the shipped website's folder links. The
				// Embroidery link, 7003, must be among them exactly once.
				Assert.Single(filing.LoadByModuleItem(7, 701).Select(filing.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID + " = 7003"));
				// The folder's chart opened again shows the shipped website from the system database (W6).
				chart.Close();
				click(tree, node(tree.Nodes, "Embroidery"));
				module.moduleToolsMenuUtility.menuItemToolsViewCategoryItemWebsites.PerformClick();
				chart = module.openChartsManager.currentChart;
				// Tiles are found as Labels among the chart's controls whose text is the website's
				// name.
				Assert.Contains(StartTests.Find<Label>(chart), l => l.Text == "Easy Organizer Suite");
				// Delete on the chart takes the website out of the folder: gone from the chart, and after Save from the folder.
				((CategoryItemWebsitesChartView)chart).currentLinksView.SelectPanel(701);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				chart.currentInfoPanelView.buttonDelete.PerformClick();
				// Only a visible label with the name fails this check, so a hidden tile passes.
				Assert.DoesNotContain(StartTests.Find<Label>(chart), l => l.Text == "Easy Organizer Suite" && l.Visible);
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				// After the save, no live link from any website to Embroidery (7003) may remain.
				Assert.Empty(new Websites().LoadByCategoryItem(7003, false).Select("MODULEITEMCATEGORYITEMISDELETED = false"));
				// Put into the folder again, the website shows under it when the tree is loaded again (as at the next start),
				// though its earlier link there is deleted.
				driver.On<CategoryItemWebsiteAddEditItemView>(d => { d.listBoxWebsites.SelectedItem = "Easy Organizer Suite"; d.buttonOK.PerformClick(); });
				module.moduleToolsMenuUtility.menuItemToolsAddWebsite.PerformClick();
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				// Reload rebuilds the tree from the stored links.
				tree.Reload();
				TreeNode embroidery = node(tree.Nodes, "Embroidery");
				embroidery.Expand();
				Assert.Contains(embroidery.Nodes.Cast<TreeNode>(), n => n.Text == "Easy Organizer Suite");

				// Two keywords made in the Keywords table get the website on the keyword's chart, both before one Save.
				string keyword = "Stitches " + unique;
				// The Too keyword is added first and the plain one second, so keywordIDs[1] is the
				// plain keyword's id.
				string[] names = { keyword + " Too", keyword };
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesKeywords.PerformClick();
				foreach (string name in names)
				{
					driver.On<KeywordAddEditItemView>(d => { d.textBoxName.Text = name; d.buttonOK.PerformClick(); });
					module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd.PerformClick();
					// Each keyword is saved right after it is added.
					module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				}
				Keywords keywords = new Keywords();
				int[] keywordIDs = names.Select(name => Convert.ToInt32(keywords.LoadByModule(7).Select(keywords.FIELD_KEYWORDNAME + " = '" + name + "'").Single()[keywords.FIELD_KEYWORDID])).ToArray();
				int keywordID = keywordIDs[1];

				module.moduleToolsMenuUtility.menuItemToolsViewKeywordWebsites.PerformClick();
				chart = module.openChartsManager.currentChart;
				Assert.IsType<KeywordWebsitesChartView>(chart);
				foreach (string name in names)
				{
					// The panel combo chooses whose websites the chart shows, and Add then links
					// the website to that keyword.
					chart.currentInfoPanelView.comboBox.SelectedItem = name;
					driver.On<KeywordWebsiteAddEditItemView>(d => { d.listBoxWebsites.SelectedItem = "Easy Organizer Suite"; d.buttonOK.PerformClick(); });
					chart.currentInfoPanelView.buttonAdd.PerformClick();
					// The website's tile shows at once, before Save.
					Assert.Contains(StartTests.Find<Label>(chart), l => l.Text == "Easy Organizer Suite" && l.Visible);
				}
				Assert.Equal(0, driver.Pending);
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				ModuleItemKeywords links = new ModuleItemKeywords();
				foreach (int id in keywordIDs)
				{
					// Each of the two keywords must hold exactly one link to module item 701.
					Assert.Single(links.Load().Select(links.FIELD_MODULEITEMKEYWORDKEYWORDID + " = " + id + " AND " + links.FIELD_MODULEITEMKEYWORDMODULEITEMID + " = 701"));
				}
				Websites websites = new Websites();
				// 701 is the shipped website's id, so the WEBSITEID filter finds it among the
				// plain keyword's websites.
				Assert.Single(websites.LoadByKeyword(keywordID).Select(websites.FIELD_WEBSITEID + " = 701"));
				// Delete on the keyword's chart takes the keyword off the website.
				((KeywordWebsitesChartView)chart).currentLinksView.SelectPanel(701);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				chart.currentInfoPanelView.buttonDelete.PerformClick();
				Assert.DoesNotContain(StartTests.Find<Label>(chart), l => l.Text == "Easy Organizer Suite" && l.Visible);
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				// After the save, no live link to the plain keyword may remain.
				Assert.Empty(new Websites().LoadByKeyword(keywordID, false).Select("MODULEITEMKEYWORDISDELETED = false"));
			});
		}

		/// <summary>
		/// On both the keyword chart and the folder chart, Edit of a picked tile must open the form
		/// of that website.
		/// </summary>
		[Fact]
		public void TheEditOfTheFolderAndKeywordChartsOpensTheFormOfTheWebsitePickedThere()
		{
			run((suite, module, driver) =>
			{
				// A keyword made in the Keywords table; View Websites By Keyword > the keyword: Add Easy Organizer Suite, File >
				// Save. Its tile picked there and on View Websites By Category > My Websites, the chart's Edit: its form opens.
				string keyword = "Reefs " + unique;
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesKeywords.PerformClick();
				driver.On<KeywordAddEditItemView>(d => { d.textBoxName.Text = keyword; d.buttonOK.PerformClick(); });
				module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd.PerformClick();
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				module.moduleToolsMenuUtility.menuItemToolsViewKeywordWebsites.PerformClick();
				IChartView byKeyword = module.openChartsManager.currentChart;
				byKeyword.currentInfoPanelView.comboBox.SelectedItem = keyword;
				driver.On<KeywordWebsiteAddEditItemView>(d => { d.listBoxWebsites.SelectedItem = "Easy Organizer Suite"; d.buttonOK.PerformClick(); });
				byKeyword.currentInfoPanelView.buttonAdd.PerformClick();
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				ITreeViewView tree = module.availableWebsitesPanelView.currentTreeViewView;
				click(tree, node(tree.Nodes, "My Websites"));
				module.moduleToolsMenuUtility.menuItemToolsViewCategoryItemWebsites.PerformClick();
				IChartView byFolder = module.openChartsManager.currentChart;

				foreach (IChartView chart in new[] { byKeyword, byFolder })
				{
					// Activate brings each chart to the front before its tile is picked, so Edit
					// acts on that chart.
					chart.Activate();
					chart.currentLinksView.SelectPanel(701);
					Assert.True(chart.currentInfoPanelView.buttonEdit.Enabled);
					chart.currentInfoPanelView.buttonEdit.PerformClick();
					// The null-conditional reads make a missing chart or form compare as null, so
					// the assert fails instead of throwing.
					Assert.Equal(701, module.openChartsManager.currentChart?.currentForm?.currentID);
					module.moduleFileMenuUtility.menuItemFileClose.PerformClick();
				}
			});
		}

		/// <summary>
		/// Save All alone, with no separate Save, must store the filing made on the folder chart.
		/// </summary>
		[Fact]
		public void SaveAllStoresAWebsitePutIntoAFolderOnItsChart()
		{
			run((suite, module, driver) =>
			{
				module.moduleToolsMenuUtility.menuItemToolsViewCategoryItemWebsites.PerformClick();
				module.openChartsManager.currentChart.currentInfoPanelView.comboBox.SelectedItem = "Shopping";
				driver.On<CategoryItemWebsiteAddEditItemView>(d => { d.listBoxWebsites.SelectedItem = "Easy Organizer Suite"; d.buttonOK.PerformClick(); });
				module.moduleToolsMenuUtility.menuItemToolsAddWebsite.PerformClick();
				module.moduleFileMenuUtility.menuItemFileSaveAll.PerformClick();
				Assert.Equal(0, driver.Pending);
				ModuleItemCategoryItems filing = new ModuleItemCategoryItems();
				// The shipped website must now be linked to 7004, Shopping, exactly once.
				Assert.Single(filing.LoadByModuleItem(7, 701).Select(filing.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID + " = 7004"));
			});
		}

		/// <summary>
		/// When the only open chart is closed, currentChart must become null instead of still
		/// holding the closed chart.
		/// </summary>
		[Fact]
		public void FileCloseOfTheOnlyTableLeavesNoClosedChartCurrent()
		{
			run((suite, module, driver) =>
			{
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesRatings.PerformClick();
				module.moduleFileMenuUtility.menuItemFileClose.PerformClick();
				// A null current chart means nothing is left to act on.
				Assert.Null(module.openChartsManager.currentChart);
			});
		}

		/// <summary>
		/// Runs the table tools on the Ratings grid: Move Rows, the disabled Reorder, Sort, Delete
		/// Row with undo and redo, and Customize Columns. Finally, the panel's Edit must still
		/// follow the tree while the grid is in front.
		/// </summary>
		[Fact]
		public void RowsOfATableAreSortedDeletedUndoneAndItsColumnsCustomized()
		{
			run((suite, module, driver) =>
			{
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesRatings.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				DataView rows = chart.currentGrid.CurrentDataView;
				// These are the five shipped ratings. Tests that save extra ratings delete them
				// again so this count holds.
				Assert.Equal(5, rows.Count);

				// Move Rows puts the first row (Poor) third; Reorder Rows is not offered: it would renumber the table's keys.
				chart.currentGrid.SetCurrentRow(0);
				module.moduleToolsMenuUtility.menuItemToolsMoveRow.PerformClick();
				MoveRowForm move = Application.OpenForms.OfType<MoveRowForm>().Single();
				StartTests.Find<RadioButton>(move).Single(r => r.Name == "radioButtonMove").Checked = true;
				// Row 0, Poor, is current. The form's rows are 1-based, so 3 moves Poor to index
				// 2.
				StartTests.Find<NumericUpDown>(move).Single().Value = 3;
				DialogDriver.Press(move, "OK");
				Assert.Equal("Fair,Good,Poor,Very Good,Excellent", string.Join(",", rows.Cast<DataRowView>().Select(r => r["RATINGNAME"])));
				Assert.False(module.moduleToolsMenuUtility.menuItemToolsReorderColorStops.Enabled);
				// The item is clicked even though it is disabled. The ids below must still be in
				// the moved order, which shows nothing renumbered them. Read against the names
				// above, they give Poor 701, Fair 702, Good 703, Very Good 704 and Excellent 705.
				module.moduleToolsMenuUtility.menuItemToolsReorderColorStops.PerformClick();
				Assert.Equal("702,703,701,704,705", string.Join(",", rows.Cast<DataRowView>().Select(r => r["RATINGID"])));

				driver.On<SortForm>(f =>
				{
					// Sorting by Value in descending order must put Excellent first, so Excellent
					// holds the largest value.
					StartTests.Find<ComboBox>(f).Single(c => c.Name == "comboBoxFirstColumn").SelectedItem = "Value";
					StartTests.Find<RadioButton>(f).Single(r => r.Name == "radioButtonFirstColumnDesc").Checked = true;
					DialogDriver.Press(f, "OK");
				});
				module.moduleToolsMenuUtility.menuItemToolsSort.PerformClick();
				Assert.Equal("Excellent", chart.currentGrid.CurrentDataView[0]["RATINGNAME"].ToString());

				// After the sort, row 0 is Excellent, so that is the row deleted and brought back.
				chart.currentGrid.SetCurrentRow(0);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				module.moduleToolsMenuUtility.menuItemToolsDeleteRow.PerformClick();
				Assert.Equal(4, chart.currentGrid.CurrentDataView.Count);
				module.moduleEditMenuUtility.menuItemEditUndo.PerformClick();
				Assert.Equal(5, chart.currentGrid.CurrentDataView.Count);
				Assert.Contains(chart.currentGrid.CurrentDataView.Cast<DataRowView>(), r => r["RATINGNAME"].ToString() == "Excellent");
				// Redo deletes it again; Undo brings it back.
				module.moduleEditMenuUtility.menuItemEditRedo.PerformClick();
				Assert.Equal(4, chart.currentGrid.CurrentDataView.Count);
				module.moduleEditMenuUtility.menuItemEditUndo.PerformClick();
				Assert.Equal(5, chart.currentGrid.CurrentDataView.Count);

				// Customize Columns shows and renames the grid's current column, the ID column too.
				chart.currentGrid.CurrentCell = new DataGridCell(0, 0);
				string shown = null;
				// The current cell is row 0, column 0, the ID column, so the form must show ID.
				// The handler records the shown name, renames it to No. and confirms.
				driver.On<CustomizeColumnsForm>(f => { shown = f.textBoxName.Text; f.textBoxName.Text = "No."; DialogDriver.Press(f, "OK"); });
				module.moduleToolsMenuUtility.menuItemToolsCustomizeColumns.PerformClick();
				Assert.Equal(0, driver.Pending);
				Assert.Equal("ID", shown);
				// The new header is read from the table style's column style for the RATINGID
				// column.
				Assert.Equal("No.", chart.currentGrid.dgTableStyle.GridColumnStyles["RATINGID"].HeaderText);

				// With the Ratings grid in front, the panel's Edit opens the website chosen in the tree.
				ITreeViewView tree = module.availableWebsitesPanelView.currentTreeViewView;
				TreeNode mine = node(tree.Nodes, "My Websites");
				mine.Expand();
				click(tree, node(mine.Nodes, "Easy Organizer Suite"));
				// EnableMenuItems is called on the grid in front, so the panel's Edit is used
				// while the Ratings chart is current.
				chart.currentGrid.EnableMenuItems();
				module.availableWebsitesPanelView.currentInfoPanelView.buttonEdit.PerformClick();
				// 701 is the shipped website picked in the tree; the form that opens must be a
				// website chart for it.
				Assert.Equal(701, Assert.IsType<WebsiteChartView>(module.openChartsManager.currentChart).currentID);
			});
		}

		/// <summary>
		/// Move Rows with its default choices copies the current row. The copy must be a new user
		/// rating that the save stores for module 7.
		/// </summary>
		[Fact]
		public void ARowCopiedWithMoveRowsIsANewRowSavedWithItsChart()
		{
			run((suite, module, driver) =>
			{
				// Move Rows, Copy to row 1 (the form's defaults) on the Ratings chart: the copy of Poor is a new rating of the user's.
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesRatings.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentGrid.SetCurrentRow(0);
				module.moduleToolsMenuUtility.menuItemToolsMoveRow.PerformClick();
				// The form is confirmed with its defaults, which copy the current row to row 1, as
				// the comment above says.
				DialogDriver.Press(Application.OpenForms.OfType<MoveRowForm>().Single(), "OK");
				// The copy is read from the first row of the underlying table, not of the view.
				DataRow copy = chart.currentGrid.CurrentDataView.Table.Rows[0];
				int copyID = Convert.ToInt32(copy["RATINGID"]);
				// A new row gets an id above 500000, unlike the shipped 701 to 705. On failure the
				// message shows the id and name.
				Assert.True(copyID > 500000 && copy["RATINGNAME"].ToString() == "Poor", copyID + " " + copy["RATINGNAME"]);
				Assert.True(module.moduleFileMenuUtility.menuItemFileSave.Enabled);
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				// The copy is the module's: the grid opened again lists it.
				DataRow saved = new Ratings().LoadByModule(7).Select("RATINGID = " + copyID).SingleOrDefault();
				// saved is already read, so the cleanup runs before the asserts and the copy is
				// removed whether or not they pass.
				using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + fixture.UserDatabase))
				{
					connection.Open();
					using (SQLiteCommand command = connection.CreateCommand())
					{
						command.CommandText = "DELETE FROM RATING WHERE RATINGID = @id; DELETE FROM MODULERATING WHERE MODULERATINGRATINGID = @id";
						command.Parameters.AddWithValue("@id", copyID);
						command.ExecuteNonQuery();
					}
				}
				Assert.NotNull(saved);
				Assert.Equal("Poor", saved["RATINGNAME"].ToString());
			});
		}

		/// <summary>
		/// Preferences are changed and written through the Preferences dialog, the user data is
		/// backed up to a folder, and a new chart left open must be open again after switching
		/// modules.
		/// </summary>
		[Fact]
		public void PreferencesAreSavedAndTheUserDataIsBackedUp()
		{
			string folder = System.IO.Path.Combine(fixture.Root, "backup-" + unique);
			System.IO.Directory.CreateDirectory(folder);
			run((suite, module, driver) =>
			{
				// The tree's image size shows the one stored (Small) and is changed; OK writes the module's preferences.
				string shown = null;
				driver.On<PreferencesForm>(f =>
				{
					ComboBox treeImageSize = StartTests.Find<ComboBox>(f).Single(c => c.Name == "comboBoxTreeImageSizeType");
					// shown is the stored size before it is changed.
					shown = (string)treeImageSize.SelectedItem;
					treeImageSize.SelectedItem = "LARGE";
					// The check box is found by its text.
					StartTests.Find<CheckBox>(f).Single(c => c.Text == "Create a new chart on startup").Checked = true;
					DialogDriver.Press(f, "OK");
				});
				module.moduleFileMenuUtility.menuItemFilePreferences.PerformClick();
				Assert.Equal(0, driver.Pending);
				// OK must update the module's in-memory preferences.
				Assert.True(module.modulePreference.NewChartOnStartup);
				Assert.Equal("SMALL", shown);
				// A fresh Preference for module 7 reads back what OK wrote.
				easySuite.easyModules.ConfigDAO.Preference stored = new easySuite.easyModules.ConfigDAO.Preference(7);
				stored.Load(true);
				Assert.True(stored.NewChartOnStartup);
				Assert.Equal("LARGE", stored.TreeImageSizeType);

				// The backup dialog has a single text box, which gets the folder. The second
				// handler answers the message shown after the backup.
				driver.On<BackupRecoveryForm>(f => { StartTests.Find<TextBox>(f).Single().Text = folder; DialogDriver.Press(f, "OK"); });
				driver.On<Form>(f => DialogDriver.Press(f, "OK"), DialogDriver.IsMessage);
				module.moduleToolsMenuUtility.menuItemToolsBackupRecover.PerformClick();
				Assert.Equal(0, driver.Pending);

				// Opened again (after another module), its new chart left open (remembered with no record), it opens a new chart.
				module.moduleFileMenuUtility.menuItemFileNew.PerformClick();
				// Two trial answers are chained, one for each module switch below.
				driver.On<Views.ActivationWizard.ActivationWizardForm>(StartTests.ContinueTrial).On<Views.ActivationWizard.ActivationWizardForm>(StartTests.ContinueTrial);
				suite.SetCurrentModule(1);
				// Switching to module 1 and back to 7 loads the module again.
				suite.SetCurrentModule(7);
				// At least one website chart must be open after coming back.
				Assert.Contains(Assert.IsType<easyWebsite>(suite.CurrentModule).openChartsManager.openedCharts, c => c is WebsiteChartView);
			});
			// Checked after the suite has closed: the backup must have written a non-empty
			// EOSUser.accdb into the folder.
			Assert.True(new System.IO.FileInfo(System.IO.Path.Combine(folder, "EOSUser.accdb")).Length > 0);
			// The module's preferences are written when the module closes with the suite.
			easySuite.easyModules.ConfigDAO.Preference saved = new easySuite.easyModules.ConfigDAO.Preference(7);
			saved.Load(true);
			Assert.True(saved.NewChartOnStartup);
			// Puts back the values other tests start from: no new chart at startup and small tree
			// images.
			saved.NewChartOnStartup = false;
			saved.TreeImageSizeType = "SMALL";
			saved.Save();
		}

		/// <summary>
		/// After Window picks the earlier of two new website charts, File &gt; Close must close
		/// that chart and not the other.
		/// </summary>
		[Fact]
		public void FileCloseAfterWindowMenuPicksTheEarlierWebsiteClosesIt()
		{
			run((suite, module, driver) =>
			{
				// File > New twice: Website 2 becomes the current chart.
				module.moduleFileMenuUtility.menuItemFileNew.PerformClick();
				// DoEvents lets the new child window finish showing before currentChart is read.
				Application.DoEvents();
				IChartView first = module.openChartsManager.currentChart;
				module.moduleFileMenuUtility.menuItemFileNew.PerformClick();
				Application.DoEvents();
				IChartView second = module.openChartsManager.currentChart;
				// Window > Website 1, chosen in the Window menu as a click opens it.
				BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
				// ActiveMenu is a non-public property of Form, read by reflection to reach the
				// suite's main menu and its Window item.
				MenuItem window = ((Menu)typeof(Form).GetProperty("ActiveMenu", flags).GetValue(suite, null))
					.MenuItems.Cast<MenuItem>().Single(m => m.Text == "&Window");
				// PopulateWindowMenu and PerformPopup are non-public members of MenuItem. Invoked
				// by reflection, they fill the Window menu with its list of open child windows.
				typeof(MenuItem).GetMethod("PopulateWindowMenu", flags).Invoke(window, null);
				typeof(MenuItem).GetMethod("PerformPopup", flags).Invoke(window, null);
				// The items of that list end with a space and the window's title, so the first
				// chart's item is found by its Text.
				window.MenuItems.Cast<MenuItem>().Single(m => m.Text.EndsWith(" " + first.Text)).PerformClick();
				// File > Close closes Website 1, the chart picked, and leaves Website 2 open.
				module.moduleFileMenuUtility.menuItemFileClose.PerformClick();
				// The closed chart is disposed and the other one is not.
				Assert.True(first.IsDisposed);
				Assert.False(second.IsDisposed);
			});
		}

		/// <summary>
		/// A shipped rating deleted and saved must be stored deleted, and undoing the delete and
		/// saving again must store it live.
		/// </summary>
		[Fact]
		public void AShippedRatingDeletedAndSavedIsStoredDeletedAndUndoStoresItBack()
		{
			run((suite, module, driver) =>
			{
				// Ratings: Fair clicked, Tools > Delete Row, Yes, File > Save; Edit > Undo, File > Save.
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesRatings.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentGrid.unselectAllRows();
				// FindIndex gives Fair's row, and column 1 is its name cell.
				chart.currentGrid.CurrentCell = new DataGridCell(chart.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["RATINGNAME"].ToString() == "Fair"), 1);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				module.moduleToolsMenuUtility.menuItemToolsDeleteRow.PerformClick();
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				// Load(702) reads Fair by its id; the save must have flagged it deleted.
				Assert.True(Convert.ToBoolean(new Ratings().Load(702).Rows[0]["RATINGISDELETED"]));
				module.moduleEditMenuUtility.menuItemEditUndo.PerformClick();
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				// The second save must store Fair live again.
				Assert.False(Convert.ToBoolean(new Ratings().Load(702).Rows[0]["RATINGISDELETED"]));
			});
		}

		/// <summary>
		/// The panel's Delete must remove a keyword added since the last save, both from the grid
		/// and from what the save stores.
		/// </summary>
		[Fact]
		public void TheKeywordsPanelsDeleteTakesAKeywordAddedSinceTheLastSave()
		{
			run((suite, module, driver) =>
			{
				// Keywords: the panel's Add "ribbon", the panel's Delete, Yes; File > Save.
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesKeywords.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				string name = "ribbon " + unique;
				driver.On<KeywordAddEditItemView>(d => { d.textBoxName.Text = name; d.buttonOK.PerformClick(); });
				chart.currentInfoPanelView.buttonAdd.PerformClick();
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				chart.currentInfoPanelView.buttonDelete.PerformClick();
				Assert.DoesNotContain(chart.currentGrid.CurrentDataView.Cast<DataRowView>(), r => r["KEYWORDNAME"].ToString() == name);
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				// No live keyword of module 7 may have the name.
				Assert.Empty(new Keywords().LoadByModule(7).Select("KEYWORDNAME = '" + name + "' AND KEYWORDISDELETED = false"));
			});
		}

		/// <summary>
		/// The same as above for the Ratings table: the panel's Delete must remove an unsaved new
		/// rating.
		/// </summary>
		[Fact]
		public void TheRatingsPanelsDeleteTakesARatingAddedSinceTheLastSave()
		{
			run((suite, module, driver) =>
			{
				// Ratings: the panel's Add "Gem", value 8, the panel's Delete, Yes; File > Save.
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesRatings.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				string name = "Gem " + unique;
				driver.On<RatingAddEditItemView>(d => { d.textBoxName.Text = name; d.textBoxDescription.Text = "8"; d.buttonOK.PerformClick(); });
				chart.currentInfoPanelView.buttonAdd.PerformClick();
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				chart.currentInfoPanelView.buttonDelete.PerformClick();
				Assert.DoesNotContain(chart.currentGrid.CurrentDataView.Cast<DataRowView>(), r => r["RATINGNAME"].ToString() == name);
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				// No rating of module 7 has the name, deleted or not, so nothing was stored.
				Assert.Empty(new Ratings().LoadByModule(7).Select("RATINGNAME = '" + name + "'"));
			});
		}

		/// <summary>
		/// Redo of a delete undone in the Ratings table must run on that table and bring it to the
		/// front, even though Keywords was in front.
		/// </summary>
		[Fact]
		public void RedoOfADeleteUndoneInTheRatingsTableReplaysItThereWithTheKeywordsInFront()
		{
			run((suite, module, driver) =>
			{
				// Ratings: Good clicked, Tools > Delete Row, Yes, Edit > Undo; Tools > System Tables > Keywords; Edit > Redo.
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesRatings.PerformClick();
				IChartView ratings = module.openChartsManager.currentChart;
				ratings.currentGrid.unselectAllRows();
				ratings.currentGrid.CurrentCell = new DataGridCell(ratings.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["RATINGNAME"].ToString() == "Good"), 1);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				module.moduleToolsMenuUtility.menuItemToolsDeleteRow.PerformClick();
				module.moduleEditMenuUtility.menuItemEditUndo.PerformClick();
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesKeywords.PerformClick();
				IChartView keywords = module.openChartsManager.currentChart;
				// The Keywords chart is now in front.
				Assert.NotSame(ratings, keywords);
				module.moduleEditMenuUtility.menuItemEditRedo.PerformClick();
				Assert.DoesNotContain(ratings.currentGrid.CurrentDataView.Cast<DataRowView>(), r => r["RATINGNAME"].ToString() == "Good");
				// The Ratings chart is current again after the redo.
				Assert.Same(ratings, module.openChartsManager.currentChart);
			});
		}

		/// <summary>
		/// Undo of a Ratings delete while a website is in front must restore the rating on the
		/// Ratings chart and bring that chart to the front.
		/// </summary>
		[Fact]
		public void UndoOfADeleteRowInTheRatingsTableWithAWebsiteInFrontBringsTheRatingBackThere()
		{
			run((suite, module, driver) =>
			{
				// Ratings: Good clicked, Tools > Delete Row, Yes; File > New, a website in front; Edit > Undo.
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesRatings.PerformClick();
				IChartView ratings = module.openChartsManager.currentChart;
				ratings.currentGrid.unselectAllRows();
				ratings.currentGrid.CurrentCell = new DataGridCell(ratings.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["RATINGNAME"].ToString() == "Good"), 1);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				module.moduleToolsMenuUtility.menuItemToolsDeleteRow.PerformClick();
				module.moduleFileMenuUtility.menuItemFileNew.PerformClick();
				Assert.NotSame(ratings, module.openChartsManager.currentChart);
				module.moduleEditMenuUtility.menuItemEditUndo.PerformClick();
				// The full shipped order is back, with Good in its own place.
				Assert.Equal("Poor,Fair,Good,Very Good,Excellent", string.Join(",", ratings.currentGrid.CurrentDataView.Cast<DataRowView>().Select(r => r["RATINGNAME"])));
				Assert.Same(ratings, module.openChartsManager.currentChart);
			});
		}

		/// <summary>
		/// Undoing the delete of a shipped folder must bring it back under its own id, with no copy
		/// stored at Save All.
		/// </summary>
		[Fact]
		public void UndoOfADeleteRowInTheCategoriesTableBringsTheCategoryBackUnderItsIdAndStoresNoCopy()
		{
			run((suite, module, driver) =>
			{
				// Categories: Embroidery clicked, Tools > Delete Row, Yes; Edit > Undo; File > Save All.
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesCategoryItems.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentGrid.unselectAllRows();
				chart.currentGrid.CurrentCell = new DataGridCell(chart.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["CATEGORYITEMNAME"].ToString() == "Embroidery"), 1);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				module.moduleToolsMenuUtility.menuItemToolsDeleteRow.PerformClick();
				module.moduleEditMenuUtility.menuItemEditUndo.PerformClick();
				module.moduleFileMenuUtility.menuItemFileSaveAll.PerformClick();
				// There must be exactly one Embroidery row, with id 7003 and not deleted.
				Assert.Equal(new[] { "7003 False" }, new CategoryItems().Load().Select("CATEGORYITEMNAME = 'Embroidery'").Select(r => r["CATEGORYITEMID"] + " " + Convert.ToBoolean(r["CATEGORYITEMISDELETED"])));
			});
		}

		/// <summary>
		/// Editing the first row of the Categories table through the panel must leave that row
		/// current.
		/// </summary>
		[Fact]
		public void EditOfTheCategoriesTablesFirstRowKeepsThatRowCurrent()
		{
			run((suite, module, driver) =>
			{
				// Categories: the first row clicked, the panel's Edit, a new description, OK: the edited row stays current.
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesCategoryItems.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentGrid.SetCurrentRow(0);
				// The id is kept as an object. Equal compares it to the value read later, and
				// boxed values of the same type compare equal.
				object id = chart.currentGrid.CurrentDataRow["CATEGORYITEMID"];
				driver.On<CategoryItemAddEditItemView>(d => { d.textBoxDescription.Text = "Edited " + unique; d.buttonOK.PerformClick(); });
				chart.currentInfoPanelView.buttonEdit.PerformClick();
				Assert.Equal(0, driver.Pending);
				// The row index and the id must both be unchanged after the edit.
				Assert.Equal(0, chart.currentGrid.CurrentRowIndex);
				Assert.Equal(id, chart.currentGrid.CurrentDataRow["CATEGORYITEMID"]);
			});
		}

		/// <summary>
		/// Saving one website must leave another open website's unsaved folder tick on its form,
		/// still marked changed, for its own save.
		/// </summary>
		[Fact]
		public void AWebsiteSaveLeavesAnotherOpenWebsitesUnsavedFolderTickForItsOwnSave()
		{
			run((suite, module, driver) =>
			{
				// File > New "Tmp Site", Shopping ticked, not saved; File > New "Yarn Spot", Shopping ticked, File > Save.
				Func<string, IChartView> website = name =>
				{
					module.moduleFileMenuUtility.menuItemFileNew.PerformClick();
					IChartView chart = module.openChartsManager.currentChart;
					chart.currentForm.textBoxName.Text = name + " " + unique;
					chart.currentForm.textBoxUrl.Text = "http://127.0.0.1:8790/" + name.Replace(" ", "");
					CheckedListBox folders = chart.currentForm.checkedListBoxWebsiteCategoryItems;
					folders.SetItemChecked(folders.Items.IndexOf("Shopping"), true);
					return chart;
				};
				// Tmp Site is made first and left unsaved, so Yarn Spot is current when Save runs.
				IChartView tmp = website("Tmp Site");
				website("Yarn Spot");
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();

				// Tmp Site still shows Shopping ticked, and its own File > Save files it there.
				CheckedListBox tmpFolders = tmp.currentForm.checkedListBoxWebsiteCategoryItems;
				Assert.True(tmpFolders.GetItemChecked(tmpFolders.Items.IndexOf("Shopping")));
				// Tmp Site's form must still count as changed.
				Assert.True(tmp.currentForm.IsDirty);
				// SetCurrentChart with the chart's index makes Tmp Site current, so the Save that
				// follows acts on it.
				module.openChartsManager.SetCurrentChart(tmp.currentChartIndex);
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				Websites websites = new Websites();
				// Tmp Site's own save must file it in Shopping, 7004.
				Assert.Single(websites.LoadByCategoryItem(7004, false).Select(websites.FIELD_WEBSITENAME + " = 'Tmp Site " + unique + "'"));
			});
		}

		/// <summary>
		/// Two of three websites, each with its form open and changed, are deleted from the tree:
		/// one by the panel and one by Tools. Each form must close without a save prompt, and both
		/// websites must stay deleted through Save All.
		/// </summary>
		[Fact]
		public void AWebsiteDeletedByThePanelOrToolsWithItsFormOpenAndChangedClosesItsFormAndStaysDeleted()
		{
			run((suite, module, driver) =>
			{
				// Three websites filed in Shopping, each left open in its form.
				ITreeViewView tree = module.availableWebsitesPanelView.currentTreeViewView;
				string[] names = { "Awl " + unique, "Bobbin " + unique, "Cord " + unique };
				// Each website is created in its own form, which stays open. ToArray runs the
				// Select at once, in order, so the three charts exist before the deletes.
				IChartView[] forms = names.Select(name =>
				{
					module.moduleFileMenuUtility.menuItemFileNew.PerformClick();
					IChartView chart = module.openChartsManager.currentChart;
					chart.currentForm.textBoxName.Text = name;
					chart.currentForm.textBoxUrl.Text = "http://127.0.0.1:8790/" + name.Replace(" ", "");
					chart.currentForm.checkedListBoxWebsiteCategoryItems.SetItemChecked(chart.currentForm.checkedListBoxWebsiteCategoryItems.Items.IndexOf("Shopping"), true);
					module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
					return chart;
				}).ToArray();
				// site expands Shopping and finds a name under it, looking Shopping up again on
				// every call.
				Func<string, TreeNode> site = name => { TreeNode shopping = node(tree.Nodes, "Shopping"); shopping.Expand(); return node(shopping.Nodes, name); };

				// Awl's and Cord's forms changed; Awl deleted by the panel's Delete, Cord by Tools > Delete Website, Yes: only the
				// confirmations ask, both forms close, and File > Save All leaves both deleted and out of Shopping.
				forms[0].currentForm.textBoxDescription.Text = "Leather " + unique;
				forms[2].currentForm.textBoxDescription.Text = "Braided " + unique;
				// Only two answers are queued, one for each confirmation, so the changed forms
				// must close without asking to save.
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage).On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				click(tree, site(names[0]));
				module.availableWebsitesPanelView.currentInfoPanelView.buttonDelete_Click(this, EventArgs.Empty);
				click(tree, site(names[2]));
				module.moduleToolsMenuUtility.menuItemToolsDeleteWebsite.PerformClick();
				Assert.Equal(0, driver.Pending);
				// Of the three forms, only Bobbin's must still be open.
				Assert.Equal(new[] { forms[1] }, module.openChartsManager.openedCharts.Where(c => forms.Contains(c)));
				module.moduleFileMenuUtility.menuItemFileSaveAll.PerformClick();
				// Shopping's children, filtered to the three names, must hold Bobbin alone.
				Assert.Equal(new[] { names[1] }, node(tree.Nodes, "Shopping").Nodes.Cast<TreeNode>().Select(n => n.Text).Where(names.Contains));
				// The deleted flags of Awl, Bobbin and Cord, joined as text, must read True,
				// False, True.
				Assert.Equal("True,False,True", string.Join(",", forms.Select(c => new Websites().Find(c.currentForm.currentID)["WEBSITEISDELETED"])));
			});
		}

		[Fact]
		public void AShippedWebsiteDeletedByThePanelIsStoredDeletedAtTheFirstDeleteAndLeavesItsFolder()
		{
			// Easy Organizer Suite as shipped: not in the user's database (the other jobs use it, so it is taken out again after).
			shipped();
			run((suite, module, driver) =>
			{
				// Picked in My Websites; the panel's Delete, Yes: stored deleted, and the tree, built anew, and
				// Tools > View Websites By Category of My Websites show it no more.
				ITreeViewView tree = module.availableWebsitesPanelView.currentTreeViewView;
				node(tree.Nodes, "My Websites").Expand();
				click(tree, node(node(tree.Nodes, "My Websites").Nodes, "Easy Organizer Suite"));
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				module.availableWebsitesPanelView.currentInfoPanelView.buttonDelete_Click(this, EventArgs.Empty);
				// The flag is read right after the delete, before the tree and chart checks.
				bool deleted = Convert.ToBoolean(new Websites().Find(701)["WEBSITEISDELETED"]);
				node(tree.Nodes, "My Websites").Expand();
				string[] inTree = node(tree.Nodes, "My Websites").Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
				click(tree, node(tree.Nodes, "My Websites"));
				module.moduleToolsMenuUtility.menuItemToolsViewCategoryItemWebsites.PerformClick();
				bool onChart = StartTests.Find<Label>(module.openChartsManager.currentChart).Any(l => l.Text == "Easy Organizer Suite" && l.Visible);
				// shipped() removes the row the delete stored before any assert, so a failing
				// check does not leave that row for other tests.
				shipped();
				Assert.Equal(0, driver.Pending);
				Assert.True(deleted);
				Assert.DoesNotContain("Easy Organizer Suite", inTree);
				Assert.False(onChart);
			});
		}

		/// <summary>
		/// A website added again under the name of a deleted one must be a separate record. Its
		/// form's later save must update the new record, file it, and show it in the tree.
		/// </summary>
		[Fact]
		public void AWebsiteAddedAgainUnderTheNameOfADeletedOneIsTheOneItsFormSavesAndFilesAndTheTreeShows()
		{
			run((suite, module, driver) =>
			{
				// Zebra filed in Shopping, deleted by Tools > Delete Website, added again by the name, changed and saved again.
				ITreeViewView tree = module.availableWebsitesPanelView.currentTreeViewView;
				string name = "Zebra " + unique;
				Func<IChartView> added = () =>
				{
					module.moduleFileMenuUtility.menuItemFileNew.PerformClick();
					IChartView chart = module.openChartsManager.currentChart;
					chart.currentForm.textBoxName.Text = name;
					chart.currentForm.textBoxUrl.Text = "http://127.0.0.1:8790/zebra";
					chart.currentForm.checkedListBoxWebsiteCategoryItems.SetItemChecked(chart.currentForm.checkedListBoxWebsiteCategoryItems.Items.IndexOf("Shopping"), true);
					module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
					return chart;
				};
				// added() saves a new Zebra and returns its chart; the first Zebra's id is kept as
				// the deleted one.
				int deleted = added().currentForm.currentID;
				node(tree.Nodes, "Shopping").Expand();
				click(tree, node(node(tree.Nodes, "Shopping").Nodes, name));
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				module.moduleToolsMenuUtility.menuItemToolsDeleteWebsite.PerformClick();
				IChartView again = added();
				again.currentForm.textBoxDescription.Text = "Stripes " + unique;
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();

				int id = again.currentForm.currentID;
				// The second Zebra must have its own id.
				Assert.NotEqual(deleted, id);
				Assert.Equal("Stripes " + unique, new Websites().Find(id)["WEBSITEDESCRIPTION"].ToString());
				Assert.Single(new Websites().LoadByCategoryItem(7004, false).Select("WEBSITEID = " + id));
				node(tree.Nodes, "Shopping").Expand();
				// The tree node's Tag holds the website's DataRow, and its WEBSITEID must be the
				// new id.
				Assert.Equal(id, Convert.ToInt32(((DataRow)node(node(tree.Nodes, "Shopping").Nodes, name).Tag)["WEBSITEID"]));
			});
		}

		/// <summary>
		/// With no chart opened yet, Tools &gt; Delete Website must still delete the website picked
		/// in the tree.
		/// </summary>
		[Fact]
		public void ToolsDeleteWebsiteWithNoChartOpenDeletesTheWebsitePicked()
		{
			shipped();
			run((suite, module, driver) =>
			{
				// No chart opened yet: Easy Organizer Suite picked in My Websites; Tools > Delete Website asks, Yes.
				ITreeViewView tree = module.availableWebsitesPanelView.currentTreeViewView;
				node(tree.Nodes, "My Websites").Expand();
				click(tree, node(node(tree.Nodes, "My Websites").Nodes, "Easy Organizer Suite"));
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				module.moduleToolsMenuUtility.menuItemToolsDeleteWebsite.PerformClick();
				// Read before shipped() removes the stored row again.
				bool deleted = Convert.ToBoolean(new Websites().Find(701)["WEBSITEISDELETED"]);
				shipped();
				Assert.Equal(0, driver.Pending);
				Assert.True(deleted);
			});
		}

		/// <summary>
		/// A website taken out of a folder by its form and put back by the folder chart must end
		/// with one live link. Unticking it on its form must then leave none.
		/// </summary>
		[Fact]
		public void AWebsiteTakenOutOfAFolderByItsFormAndPutBackByTheFolderChartKeepsOneLinkAndItsFormsUntickTakesItOut()
		{
			run((suite, module, driver) =>
			{
				// Stall filed in Sewing and Quilting and in Shopping; its form takes it out of Shopping; View Websites By Category
				// puts it back (a second link).
				ITreeViewView tree = module.availableWebsitesPanelView.currentTreeViewView;
				string name = "Stall " + unique;
				module.moduleFileMenuUtility.menuItemFileNew.PerformClick();
				IChartView stall = module.openChartsManager.currentChart;
				stall.currentForm.textBoxName.Text = name;
				stall.currentForm.textBoxUrl.Text = "http://127.0.0.1:8790/stall";
				CheckedListBox folders = stall.currentForm.checkedListBoxWebsiteCategoryItems;
				folders.SetItemChecked(folders.Items.IndexOf("Sewing and Quilting"), true);
				folders.SetItemChecked(folders.Items.IndexOf("Shopping"), true);
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				int id = stall.currentForm.currentID;
				// This untick and save take the website out of Shopping before the folder chart
				// puts it back.
				folders.SetItemChecked(folders.Items.IndexOf("Shopping"), false);
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				module.moduleFileMenuUtility.menuItemFileClose.PerformClick();
				module.moduleToolsMenuUtility.menuItemToolsViewCategoryItemWebsites.PerformClick();
				module.openChartsManager.currentChart.currentInfoPanelView.comboBox.SelectedItem = "Shopping";
				driver.On<CategoryItemWebsiteAddEditItemView>(d => { d.listBoxWebsites.SelectedItem = name; d.buttonOK.PerformClick(); });
				module.moduleToolsMenuUtility.menuItemToolsAddWebsite.PerformClick();
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				// links counts the live Shopping (7004) links of the website.
				Func<int> links = () => new ModuleItemCategoryItems().LoadByModuleItem(7, id).Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = 7004 AND MODULEITEMCATEGORYITEMISDELETED = false").Length;

				// Its form, opened from the tree, saved with a new description keeps one live link; its untick leaves none,
				// and ticked again it shows once in Shopping.
				node(tree.Nodes, "Sewing and Quilting").Expand();
				click(tree, node(node(tree.Nodes, "Sewing and Quilting").Nodes, name));
				module.moduleToolsMenuUtility.menuItemToolsEditWebsite.PerformClick();
				folders = module.openChartsManager.currentChart.currentForm.checkedListBoxWebsiteCategoryItems;
				module.openChartsManager.currentChart.currentForm.textBoxDescription.Text = "Wool " + unique;
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				// After the form's save with a new description, exactly one live Shopping link
				// remains.
				Assert.Equal(1, links());
				folders.SetItemChecked(folders.Items.IndexOf("Shopping"), false);
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				// Unticking on the form must leave no live link at all.
				Assert.Equal(0, links());
				folders.SetItemChecked(folders.Items.IndexOf("Shopping"), true);
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);
				node(tree.Nodes, "Shopping").Expand();
				// Ticked again, the website must show once under Shopping.
				Assert.Single(node(tree.Nodes, "Shopping").Nodes.Cast<TreeNode>(), n => n.Text == name);
			});
		}

		/// <summary>
		/// Adds made on the folder chart and the keyword chart by name must link the website added
		/// again, not the deleted one of the same name.
		/// </summary>
		[Fact]
		public void AWebsiteAddedAgainUnderTheNameOfADeletedOneIsTheOneTheCategoryAndKeywordChartsAddLink()
		{
			run((suite, module, driver) =>
			{
				// Reef filed in Shopping, deleted by Tools > Delete Website and added again by the name.
				ITreeViewView tree = module.availableWebsitesPanelView.currentTreeViewView;
				string name = "Reef " + unique;
				Func<int> added = () =>
				{
					module.moduleFileMenuUtility.menuItemFileNew.PerformClick();
					IChartView form = module.openChartsManager.currentChart;
					form.currentForm.textBoxName.Text = name;
					form.currentForm.textBoxUrl.Text = "http://127.0.0.1:8790/reef";
					form.currentForm.checkedListBoxWebsiteCategoryItems.SetItemChecked(form.currentForm.checkedListBoxWebsiteCategoryItems.Items.IndexOf("Shopping"), true);
					module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
					return form.currentForm.currentID;
				};
				int deleted = added();
				node(tree.Nodes, "Shopping").Expand();
				click(tree, node(node(tree.Nodes, "Shopping").Nodes, name));
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				module.moduleToolsMenuUtility.menuItemToolsDeleteWebsite.PerformClick();
				// id is the second Reef, which is live.
				int id = added();

				// View Websites By Category > Sewing and Quilting and View Websites By Keyword > a keyword made in the Keywords table:
				// Add of the name, File > Save each.
				string keyword = "Corals " + unique;
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesKeywords.PerformClick();
				driver.On<KeywordAddEditItemView>(d => { d.textBoxName.Text = keyword; d.buttonOK.PerformClick(); });
				module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd.PerformClick();
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				click(tree, node(tree.Nodes, "Sewing and Quilting"));
				module.moduleToolsMenuUtility.menuItemToolsViewCategoryItemWebsites.PerformClick();
				driver.On<CategoryItemWebsiteAddEditItemView>(d => { d.listBoxWebsites.SelectedItem = name; d.buttonOK.PerformClick(); });
				module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd.PerformClick();
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				module.moduleToolsMenuUtility.menuItemToolsViewKeywordWebsites.PerformClick();
				module.openChartsManager.currentChart.currentInfoPanelView.comboBox.SelectedItem = keyword;
				driver.On<KeywordWebsiteAddEditItemView>(d => { d.listBoxWebsites.SelectedItem = name; d.buttonOK.PerformClick(); });
				module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd.PerformClick();
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);

				// Both links go to the website added again.
				int keywordID = Convert.ToInt32(new Keywords().LoadByModule(7).Select("KEYWORDNAME = '" + keyword + "'").Single()["KEYWORDID"]);
				// links gives a website's live links to Sewing and Quilting (7002) and to the
				// keyword, as two counts joined by a comma.
				Func<int, string> links = website => new ModuleItemCategoryItems().LoadByModuleItem(7, website).Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = 7002 AND MODULEITEMCATEGORYITEMISDELETED = false").Length + ","
					+ new ModuleItemKeywords().LoadByModuleItem(7, website).Select("MODULEITEMKEYWORDKEYWORDID = " + keywordID + " AND MODULEITEMKEYWORDISDELETED = false").Length;
				// The new Reef must have one of each and the deleted Reef none.
				Assert.Equal("1,1 0,0", links(id) + " " + links(deleted));
			});
		}

		/// <summary>
		/// Deleting a keyword that a website uses must keep the website's link while the delete is
		/// undone, and store the link deleted once the delete is redone and saved.
		/// </summary>
		[Fact]
		public void AKeywordOfAWebsiteDeletedInTheKeywordsTableAndSavedTakesTheWebsitesLinkToItAlong()
		{
			run((suite, module, driver) =>
			{
				// Keywords: Add, File > Save; File > New, a website filed in Shopping and given that keyword, File > Save, File > Close.
				string keyword = "Smocking " + unique;
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesKeywords.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				driver.On<KeywordAddEditItemView>(d => { d.textBoxName.Text = keyword; d.buttonOK.PerformClick(); });
				chart.currentInfoPanelView.buttonAdd.PerformClick();
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				module.moduleFileMenuUtility.menuItemFileNew.PerformClick();
				IChartView form = module.openChartsManager.currentChart;
				form.currentForm.textBoxName.Text = "Pleats " + unique;
				form.currentForm.textBoxUrl.Text = "http://127.0.0.1:8790/pleats";
				form.currentForm.checkedListBoxWebsiteCategoryItems.SetItemChecked(form.currentForm.checkedListBoxWebsiteCategoryItems.Items.IndexOf("Shopping"), true);
				form.currentForm.checkedListBoxWebsiteKeywords.SetItemChecked(form.currentForm.checkedListBoxWebsiteKeywords.Items.IndexOf(keyword), true);
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				module.moduleFileMenuUtility.menuItemFileClose.PerformClick();

				// The keyword clicked, Tools > Delete Row, Yes, Edit > Undo, File > Save: the website keeps its link to it;
				// Edit > Redo, File > Save: the link is stored deleted.
				module.openChartsManager.SetCurrentChart(chart.currentChartIndex);
				// The Keywords chart, still open, is made current again before the keyword's row
				// is found.
				DataRowView row = chart.currentGrid.CurrentDataView.Cast<DataRowView>().Single(r => r["KEYWORDNAME"].ToString() == keyword);
				int id = Convert.ToInt32(row["KEYWORDID"]);
				chart.currentGrid.SetCurrentRow(chart.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().IndexOf(row));
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				module.moduleToolsMenuUtility.menuItemToolsDeleteRow.PerformClick();
				module.moduleEditMenuUtility.menuItemEditUndo.PerformClick();
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				ModuleItemKeywords links = new ModuleItemKeywords();
				Func<bool[]> stored = () => links.Load().Select(links.FIELD_MODULEITEMKEYWORDKEYWORDID + " = " + id).Select(l => Convert.ToBoolean(l[links.FIELD_MODULEITEMKEYWORDISDELETED])).ToArray();
				// After the undo and save, the one link to the keyword is live.
				Assert.Equal(new[] { false }, stored());
				module.moduleEditMenuUtility.menuItemEditRedo.PerformClick();
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				// After the redo and save, the same link is flagged deleted.
				Assert.Equal(new[] { true }, stored());
			});
		}

		/// <summary>
		/// On each chart a website is deleted, added back and deleted again, with a save after
		/// every step. The last delete must take the website out of both the folder and the
		/// keyword.
		/// </summary>
		[Fact]
		public void AWebsitePutBackIntoAFolderOrAKeywordOnItsChartLeavesItAtTheChartsNextDelete()
		{
			run((suite, module, driver) =>
			{
				// Kelp filed in Embroidery and given a keyword made in the Keywords table, by its form.
				string name = "Kelp " + unique;
				string keyword = "Corals " + unique;
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesKeywords.PerformClick();
				driver.On<KeywordAddEditItemView>(d => { d.textBoxName.Text = keyword; d.buttonOK.PerformClick(); });
				module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd.PerformClick();
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				module.moduleFileMenuUtility.menuItemFileNew.PerformClick();
				IChartView form = module.openChartsManager.currentChart;
				form.currentForm.textBoxName.Text = name;
				form.currentForm.textBoxUrl.Text = "http://127.0.0.1:8790/kelp";
				form.currentForm.checkedListBoxWebsiteCategoryItems.SetItemChecked(form.currentForm.checkedListBoxWebsiteCategoryItems.Items.IndexOf("Embroidery"), true);
				form.currentForm.checkedListBoxWebsiteKeywords.SetItemChecked(form.currentForm.checkedListBoxWebsiteKeywords.Items.IndexOf(keyword), true);
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				int id = form.currentForm.currentID;
				module.moduleFileMenuUtility.menuItemFileClose.PerformClick();

				// On View Websites By Category > Embroidery, then on View Websites By Keyword > the keyword: Delete, Save, Add,
				// Save, Delete, Save; the tile is gone.
				Action<IChartView> deleteAddDelete = chart =>
				{
					// delete picks the tile by website id, answers the confirmation and saves.
					Action delete = () =>
					{
						chart.currentLinksView.SelectPanel(id);
						driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
						chart.currentInfoPanelView.buttonDelete.PerformClick();
						module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
					};
					delete();
					// The handler is registered for IAddEditItemView, so it answers the add dialog
					// of both the folder chart and the keyword chart.
					driver.On<IAddEditItemView>(d => { d.listBoxWebsites.SelectedItem = name; d.buttonOK.PerformClick(); });
					chart.currentInfoPanelView.buttonAdd.PerformClick();
					module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
					delete();
					Assert.DoesNotContain(StartTests.Find<Label>(chart), l => l.Text == name && l.Visible);
				};
				ITreeViewView tree = module.availableWebsitesPanelView.currentTreeViewView;
				click(tree, node(tree.Nodes, "Embroidery"));
				module.moduleToolsMenuUtility.menuItemToolsViewCategoryItemWebsites.PerformClick();
				deleteAddDelete(module.openChartsManager.currentChart);
				module.moduleToolsMenuUtility.menuItemToolsViewKeywordWebsites.PerformClick();
				module.openChartsManager.currentChart.currentInfoPanelView.comboBox.SelectedItem = keyword;
				deleteAddDelete(module.openChartsManager.currentChart);
				Assert.Equal(0, driver.Pending);

				// It stays out of both.
				Assert.Empty(new ModuleItemCategoryItems().LoadByModuleItem(7, id).Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = 7003 AND MODULEITEMCATEGORYITEMISDELETED = false"));
				// No live keyword link of any keyword remains for the website.
				Assert.Empty(new ModuleItemKeywords().LoadByModuleItem(7, id).Select("MODULEITEMKEYWORDISDELETED = false"));
			});
		}

		/// <summary>
		/// Websites taken off a folder or keyword chart must stay off at a second delete and when
		/// the chart is opened again.
		/// </summary>
		[Fact]
		public void WebsitesTakenOutOfAFolderOrOffAKeywordStayOffTheChartAtAnotherDeleteAndWhenItIsOpenedAgain()
		{
			run((suite, module, driver) =>
			{
				// Kelp and Moss filed in Embroidery and given a keyword made in the Keywords table, by their forms.
				string keyword = "Corals " + unique;
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesKeywords.PerformClick();
				driver.On<KeywordAddEditItemView>(d => { d.textBoxName.Text = keyword; d.buttonOK.PerformClick(); });
				module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd.PerformClick();
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				string[] names = { "Kelp " + unique, "Moss " + unique };
				int[] ids = names.Select(name =>
				{
					module.moduleFileMenuUtility.menuItemFileNew.PerformClick();
					IChartView form = module.openChartsManager.currentChart;
					form.currentForm.textBoxName.Text = name;
					form.currentForm.textBoxUrl.Text = "http://127.0.0.1:8790/reef";
					form.currentForm.checkedListBoxWebsiteCategoryItems.SetItemChecked(form.currentForm.checkedListBoxWebsiteCategoryItems.Items.IndexOf("Embroidery"), true);
					form.currentForm.checkedListBoxWebsiteKeywords.SetItemChecked(form.currentForm.checkedListBoxWebsiteKeywords.Items.IndexOf(keyword), true);
					module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
					int id = form.currentForm.currentID;
					module.moduleFileMenuUtility.menuItemFileClose.PerformClick();
					return id;
				}).ToArray();
				// delete picks a tile on the current chart and deletes it with a queued Yes; it
				// does not save.
				Action<int> delete = id =>
				{
					module.openChartsManager.currentChart.currentLinksView.SelectPanel(id);
					driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
					module.openChartsManager.currentChart.currentInfoPanelView.buttonDelete.PerformClick();
				};
				// shown lists which of the two names have a visible tile on the current chart.
				Func<string> shown = () => string.Join(",", names.Where(name => StartTests.Find<Label>(module.openChartsManager.currentChart).Any(l => l.Text == name && l.Visible)));

				// View Websites By Category > Embroidery: Delete Kelp, Save; opened again: Delete Moss leaves neither shown.
				// View Websites By Keyword > the keyword: Delete Kelp, Save; opened again it shows Moss alone.
				ITreeViewView tree = module.availableWebsitesPanelView.currentTreeViewView;
				string seen = "";
				// The outer loop runs the folder chart and then the keyword chart. The inner loop
				// opens the chart twice.
				foreach (bool byKeyword in new[] { false, true })
				{
					for (int i = 0; i < 2; i++)
					{
						click(tree, node(tree.Nodes, "Embroidery"));
						(byKeyword ? module.moduleToolsMenuUtility.menuItemToolsViewKeywordWebsites : module.moduleToolsMenuUtility.menuItemToolsViewCategoryItemWebsites).PerformClick();
						module.openChartsManager.currentChart.currentInfoPanelView.comboBox.SelectedItem = byKeyword ? keyword : "Embroidery";
						// The folder chart deletes on both passes (Kelp, then Moss). The keyword
						// chart deletes only on the first pass (Kelp).
						if (i == 0 || !byKeyword)
						{
							delete(ids[i]);
						}
						module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
						// Closing after the first pass makes the second pass open the chart again
						// from the stored links. The chart stays open after the second pass, where
						// shown reads it.
						if (i == 0)
						{
							module.openChartsManager.currentChart.Close();
						}
					}
					seen += shown() + ";";
				}
				Assert.Equal(0, driver.Pending);
				// seen is empty for the folder chart and holds Moss for the keyword chart, giving
				// ";Moss …;".
				Assert.Equal(";" + names[1] + ";", seen);
			});
		}

		/// <summary>
		/// A link added on a folder or keyword chart and left unsaved, while another website's form
		/// makes the same kind of link and saves, must be stored beside that link at Save All.
		/// </summary>
		[Fact]
		public void ALinkAddedOnTheFolderOrKeywordChartAndSavedAfterAWebsiteFormsSaveIsStoredBesideTheFormsLink()
		{
			run((suite, module, driver) =>
			{
				// Two keywords made in the Keywords table; Moss and Kelp filed in Shopping by their forms, Moss's left open.
				string[] keywords = { "Corals " + unique, "Shells " + unique };
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesKeywords.PerformClick();
				foreach (string keyword in keywords)
				{
					driver.On<KeywordAddEditItemView>(d => { d.textBoxName.Text = keyword; d.buttonOK.PerformClick(); });
					module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd.PerformClick();
				}
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				IChartView[] forms = new[] { "Moss " + unique, "Kelp " + unique }.Select(name =>
				{
					module.moduleFileMenuUtility.menuItemFileNew.PerformClick();
					IChartView form = module.openChartsManager.currentChart;
					form.currentForm.textBoxName.Text = name;
					form.currentForm.textBoxUrl.Text = "http://127.0.0.1:8790/reef";
					form.currentForm.checkedListBoxWebsiteCategoryItems.SetItemChecked(form.currentForm.checkedListBoxWebsiteCategoryItems.Items.IndexOf("Shopping"), true);
					module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
					return form;
				}).ToArray();
				module.moduleFileMenuUtility.menuItemFileClose.PerformClick();

				// View Websites By Category > Sewing and Quilting, then View Websites By Keyword > each keyword: Add Kelp, not saved;
				// Moss's form ticks Sewing and Quilting, then the keyword, File > Save; File > Save All: both websites have the link.
				ITreeViewView tree = module.availableWebsitesPanelView.currentTreeViewView;
				string stored = "";
				// The first pass is the folder, then there is one pass per keyword.
				foreach (string item in new[] { "Sewing and Quilting" }.Concat(keywords))
				{
					bool byKeyword = keywords.Contains(item);
					click(tree, node(tree.Nodes, "Sewing and Quilting"));
					(byKeyword ? module.moduleToolsMenuUtility.menuItemToolsViewKeywordWebsites : module.moduleToolsMenuUtility.menuItemToolsViewCategoryItemWebsites).PerformClick();
					module.openChartsManager.currentChart.currentInfoPanelView.comboBox.SelectedItem = item;
					driver.On<IAddEditItemView>(d => { d.listBoxWebsites.SelectedItem = "Kelp " + unique; d.buttonOK.PerformClick(); });
					module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd.PerformClick();
					// The open Moss form is made current so its tick and Save act on Moss.
					module.openChartsManager.SetCurrentChart(forms[0].currentChartIndex);
					CheckedListBox list = byKeyword ? forms[0].currentForm.checkedListBoxWebsiteKeywords : forms[0].currentForm.checkedListBoxWebsiteCategoryItems;
					list.SetItemChecked(list.Items.IndexOf(item), true);
					module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
					// Save All then stores the chart's unsaved Add of Kelp.
					module.moduleFileMenuUtility.menuItemFileSaveAll.PerformClick();
					int keywordID = byKeyword ? Convert.ToInt32(new Keywords().LoadByModule(7).Select("KEYWORDNAME = '" + item + "'").Single()["KEYWORDID"]) : 0;
					// Each pass appends the live link counts of Moss and Kelp; three passes of 1,1
					// make the expected string.
					stored += string.Join(",", forms.Select(form => byKeyword
						? new ModuleItemKeywords().LoadByModuleItem(7, form.currentForm.currentID).Select("MODULEITEMKEYWORDKEYWORDID = " + keywordID + " AND MODULEITEMKEYWORDISDELETED = false").Length
						: new ModuleItemCategoryItems().LoadByModuleItem(7, form.currentForm.currentID).Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = 7002 AND MODULEITEMCATEGORYITEMISDELETED = false").Length)) + " ";
				}
				Assert.Equal(0, driver.Pending);
				// One live link for each website on each of the three passes.
				Assert.Equal("1,1 1,1 1,1 ", stored);
			});
		}

		/// <summary>
		/// A file import that files an open website under another folder must show that tick on the
		/// form, keep the form's own unsaved ticks, and let the form's save keep all of them.
		/// </summary>
		[Fact]
		public void AnOpenWebsiteFormShowsTheFolderFileImportFiledItUnderKeepsItsOwnTicksAndItsSaveKeepsAll()
		{
			string file = System.IO.Path.Combine(fixture.Root, "websites-" + unique + ".csv");
			// The import row names Moss and files it under My Websites, with no rating.
			System.IO.File.WriteAllText(file, "Moss " + unique + ",http://127.0.0.1:8790/moss,,,My Websites,,\n");
			run((suite, module, driver) =>
			{
				// Moss filed in Shopping by its form, which stays open: Sewing and Quilting ticked and Shopping unticked, not saved.
				module.moduleFileMenuUtility.menuItemFileNew.PerformClick();
				IChartView form = module.openChartsManager.currentChart;
				form.currentForm.textBoxName.Text = "Moss " + unique;
				form.currentForm.textBoxUrl.Text = "http://127.0.0.1:8790/moss";
				CheckedListBox folders = form.currentForm.checkedListBoxWebsiteCategoryItems;
				folders.SetItemChecked(folders.Items.IndexOf("Shopping"), true);
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				// These ticks are left unsaved when the import runs.
				folders.SetItemChecked(folders.Items.IndexOf("Sewing and Quilting"), true);
				folders.SetItemChecked(folders.Items.IndexOf("Shopping"), false);

				// File > Import of a row filing Moss under My Websites: the form shows it ticked beside its own ticks, and its
				// File > Save keeps all.
				driver.On<ImportWizardForm>(w =>
				{
					w.radioButtonBrowserType_FromFile.Checked = true;
					w.buttonNext.PerformClick();
					w.textBoxFileName.Text = file;
					w.buttonNext.PerformClick();
					w.Close();
				});
				module.moduleFileMenuUtility.menuItemFileImport.PerformClick();
				Assert.Equal(0, driver.Pending);
				// CheckedItems in list order: My Websites from the import and Sewing and Quilting
				// from the form. Shopping stays unticked.
				Assert.Equal("My Websites,Sewing and Quilting", string.Join(",", folders.CheckedItems.Cast<object>()));
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				// The live links, sorted by folder id, are 7001 (My Websites) and 7002 (Sewing and
				// Quilting).
				Assert.Equal("7001,7002", string.Join(",", new ModuleItemCategoryItems().LoadByModuleItem(7, form.currentForm.currentID)
					.Select("MODULEITEMCATEGORYITEMISDELETED = false", "MODULEITEMCATEGORYITEMCATEGORYITEMID").Select(r => r["MODULEITEMCATEGORYITEMCATEGORYITEMID"])));
			});
		}

		/// <summary>
		/// A folder chart that stays open while a website form saves must still show its folder,
		/// and its Add Website must file into that folder.
		/// </summary>
		[Fact]
		public void AFolderChartOpenThroughAWebsiteFormsSaveShowsItsFolderAndToolsAddWebsiteFilesThere()
		{
			run((suite, module, driver) =>
			{
				// Kelp filed in Shopping and Reef in My Websites by their forms; View Websites By Category > Shopping open.
				Func<string, string, IChartView> website = (name, folder) =>
				{
					module.moduleFileMenuUtility.menuItemFileNew.PerformClick();
					IChartView form = module.openChartsManager.currentChart;
					form.currentForm.textBoxName.Text = name + " " + unique;
					form.currentForm.textBoxUrl.Text = "http://127.0.0.1:8790/" + name;
					form.currentForm.checkedListBoxWebsiteCategoryItems.SetItemChecked(form.currentForm.checkedListBoxWebsiteCategoryItems.Items.IndexOf(folder), true);
					module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
					return form;
				};
				website("Kelp", "Shopping");
				int reef = website("Reef", "My Websites").currentForm.currentID;
				ITreeViewView tree = module.availableWebsitesPanelView.currentTreeViewView;
				click(tree, node(tree.Nodes, "Shopping"));
				module.moduleToolsMenuUtility.menuItemToolsViewCategoryItemWebsites.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;

				// File > New Moss filed in Shopping, File > Save: the chart still shows Shopping's Kelp, and its Tools > Add
				// Website of Reef files Reef in Shopping.
				website("Moss", "Shopping");
				// The folder chart is made current again by its index.
				module.openChartsManager.SetCurrentChart(chart.currentChartIndex);
				Assert.Contains(StartTests.Find<Label>(chart), l => l.Text == "Kelp " + unique && l.Visible);
				driver.On<CategoryItemWebsiteAddEditItemView>(d => { d.listBoxWebsites.SelectedItem = "Reef " + unique; d.buttonOK.PerformClick(); });
				module.moduleToolsMenuUtility.menuItemToolsAddWebsite.PerformClick();
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);
				// Reef keeps its own 7001 and gains 7004 (Shopping), read in id order.
				Assert.Equal("7001,7004", string.Join(",", new ModuleItemCategoryItems().LoadByModuleItem(7, reef).Select("", "MODULEITEMCATEGORYITEMCATEGORYITEMID").Select(r => r["MODULEITEMCATEGORYITEMCATEGORYITEMID"])));
			});
		}

		/// <summary>
		/// Adds stored by the folder chart and the keyword chart must show on an open, changed
		/// website form beside its own ticks. The form must stay changed, and its save must keep
		/// everything.
		/// </summary>
		[Fact]
		public void AnOpenWebsiteFormShowsWhatTheFolderAndKeywordChartsStoredKeepsItsOwnTicksAndItsSaveKeepsAll()
		{
			run((suite, module, driver) =>
			{
				// A keyword made in the Keywords table; Moss filed in Shopping by its form, which stays open: My Websites
				// ticked and Shopping unticked, not saved.
				string keyword = "Corals " + unique;
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesKeywords.PerformClick();
				driver.On<KeywordAddEditItemView>(d => { d.textBoxName.Text = keyword; d.buttonOK.PerformClick(); });
				module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd.PerformClick();
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				module.moduleFileMenuUtility.menuItemFileNew.PerformClick();
				IChartView form = module.openChartsManager.currentChart;
				form.currentForm.textBoxName.Text = "Moss " + unique;
				form.currentForm.textBoxUrl.Text = "http://127.0.0.1:8790/moss";
				CheckedListBox folders = form.currentForm.checkedListBoxWebsiteCategoryItems;
				folders.SetItemChecked(folders.Items.IndexOf("Shopping"), true);
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				folders.SetItemChecked(folders.Items.IndexOf("My Websites"), true);
				folders.SetItemChecked(folders.Items.IndexOf("Shopping"), false);

				// View Websites By Category > Sewing and Quilting and View Websites By Keyword > the keyword: Add Moss, File >
				// Save each: the form shows both beside its own ticks, stays changed, and its File > Save keeps all.
				ITreeViewView tree = module.availableWebsitesPanelView.currentTreeViewView;
				click(tree, node(tree.Nodes, "Sewing and Quilting"));
				foreach (MenuItem chart in new[] { module.moduleToolsMenuUtility.menuItemToolsViewCategoryItemWebsites, module.moduleToolsMenuUtility.menuItemToolsViewKeywordWebsites })
				{
					chart.PerformClick();
					// The keyword chart gets the keyword picked in its combo; the folder chart
					// gets Sewing and Quilting.
					module.openChartsManager.currentChart.currentInfoPanelView.comboBox.SelectedItem = chart == module.moduleToolsMenuUtility.menuItemToolsViewKeywordWebsites ? keyword : "Sewing and Quilting";
					driver.On<IAddEditItemView>(d => { d.listBoxWebsites.SelectedItem = "Moss " + unique; d.buttonOK.PerformClick(); });
					module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd.PerformClick();
					module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				}
				Assert.Equal(0, driver.Pending);
				// The form shows My Websites and Sewing and Quilting, plus the keyword, and is
				// still changed.
				Assert.Equal("My Websites,Sewing and Quilting " + keyword + " True", string.Join(",", folders.CheckedItems.Cast<object>()) + " "
					+ string.Join(",", form.currentForm.checkedListBoxWebsiteKeywords.CheckedItems.Cast<object>()) + " " + form.currentForm.IsDirty);
				module.openChartsManager.SetCurrentChart(form.currentChartIndex);
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				// After the form's save: folders 7001 and 7002, and one live keyword link.
				Assert.Equal("7001,7002 1", string.Join(",", new ModuleItemCategoryItems().LoadByModuleItem(7, form.currentForm.currentID)
					.Select("MODULEITEMCATEGORYITEMISDELETED = false", "MODULEITEMCATEGORYITEMCATEGORYITEMID").Select(r => r["MODULEITEMCATEGORYITEMCATEGORYITEMID"]))
					+ " " + new ModuleItemKeywords().LoadByModuleItem(7, form.currentForm.currentID).Select("MODULEITEMKEYWORDISDELETED = false").Length);
			});
		}

		/// <summary>
		/// Charts opened before a website exists and then asked to add it must not create a second
		/// link. Unticking on the form must remove the one link.
		/// </summary>
		[Fact]
		public void AWebsiteAddedOnTheFolderAndKeywordChartsWhereItStandsKeepsOneLinkThatItsFormsUntickTakesAway()
		{
			run((suite, module, driver) =>
			{
				// A keyword made in the Keywords table; View Websites By Keyword (the keyword) and By Category (Shopping) open;
				// then Reef saved in Shopping with the keyword by its form.
				string keyword = "Corals " + unique;
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesKeywords.PerformClick();
				driver.On<KeywordAddEditItemView>(d => { d.textBoxName.Text = keyword; d.buttonOK.PerformClick(); });
				module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd.PerformClick();
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				int keywordID = Convert.ToInt32(new Keywords().LoadByModule(7).Select("KEYWORDNAME = '" + keyword + "'").Single()["KEYWORDID"]);
				ITreeViewView tree = module.availableWebsitesPanelView.currentTreeViewView;
				click(tree, node(tree.Nodes, "Shopping"));
				module.moduleToolsMenuUtility.menuItemToolsViewKeywordWebsites.PerformClick();
				IChartView keywordChart = module.openChartsManager.currentChart;
				keywordChart.currentInfoPanelView.comboBox.SelectedItem = keyword;
				module.moduleToolsMenuUtility.menuItemToolsViewCategoryItemWebsites.PerformClick();
				IChartView folderChart = module.openChartsManager.currentChart;
				folderChart.currentInfoPanelView.comboBox.SelectedItem = "Shopping";
				string name = "Reef " + unique;
				module.moduleFileMenuUtility.menuItemFileNew.PerformClick();
				IChartView form = module.openChartsManager.currentChart;
				form.currentForm.textBoxName.Text = name;
				form.currentForm.textBoxUrl.Text = "http://127.0.0.1:8790/reef";
				CheckedListBox folders = form.currentForm.checkedListBoxWebsiteCategoryItems;
				CheckedListBox keywords = form.currentForm.checkedListBoxWebsiteKeywords;
				folders.SetItemChecked(folders.Items.IndexOf("Shopping"), true);
				keywords.SetItemChecked(keywords.Items.IndexOf(keyword), true);
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				int id = form.currentForm.currentID;
				// links gives the live Shopping and keyword link counts of Reef.
				Func<string> links = () => new ModuleItemCategoryItems().LoadByModuleItem(7, id).Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = 7004 AND MODULEITEMCATEGORYITEMISDELETED = false").Length + ","
					+ new ModuleItemKeywords().LoadByModuleItem(7, id).Select("MODULEITEMKEYWORDKEYWORDID = " + keywordID + " AND MODULEITEMKEYWORDISDELETED = false").Length;

				// Each chart's Add of Reef, File > Save All: one live link each.
				foreach (IChartView chart in new[] { keywordChart, folderChart })
				{
					// Each chart is made current before its Add.
					module.openChartsManager.SetCurrentChart(chart.currentChartIndex);
					driver.On<IAddEditItemView>(d => { d.listBoxWebsites.SelectedItem = name; d.buttonOK.PerformClick(); });
					chart.currentInfoPanelView.buttonAdd.PerformClick();
				}
				module.moduleFileMenuUtility.menuItemFileSaveAll.PerformClick();
				// Save All must leave one live link each, not two.
				Assert.Equal("1,1", links());

				// The form's untick of both (My Websites ticked instead) and File > Save All leave it none.
				module.openChartsManager.SetCurrentChart(form.currentChartIndex);
				folders.SetItemChecked(folders.Items.IndexOf("My Websites"), true);
				folders.SetItemChecked(folders.Items.IndexOf("Shopping"), false);
				keywords.SetItemChecked(keywords.Items.IndexOf(keyword), false);
				module.moduleFileMenuUtility.menuItemFileSaveAll.PerformClick();
				Assert.Equal(0, driver.Pending);
				// Unticking both on the form and saving with Save All leaves no live link.
				Assert.Equal("0,0", links());
			});
		}

		/// <summary>
		/// Charts holding an unsaved delete of one website must add no second link for another
		/// website whose form made the same links in the meantime.
		/// </summary>
		[Fact]
		public void TheFolderAndKeywordChartsHoldingAnUnsavedDeleteAddNoSecondLinkForAWebsiteItsFormGaveTheLinkSince()
		{
			run((suite, module, driver) =>
			{
				string keyword = "Corals " + unique;
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesKeywords.PerformClick();
				driver.On<KeywordAddEditItemView>(d => { d.textBoxName.Text = keyword; d.buttonOK.PerformClick(); });
				module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd.PerformClick();
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				int keywordID = Convert.ToInt32(new Keywords().LoadByModule(7).Select("KEYWORDNAME = '" + keyword + "'").Single()["KEYWORDID"]);
				// saved creates a website in My Websites and, when on is true, also in Shopping
				// with the keyword. It returns the open chart.
				Func<string, bool, IChartView> saved = (name, on) =>
				{
					module.moduleFileMenuUtility.menuItemFileNew.PerformClick();
					IChartView record = module.openChartsManager.currentChart;
					record.currentForm.textBoxName.Text = name;
					record.currentForm.textBoxUrl.Text = "http://127.0.0.1:8790/reef";
					record.currentForm.checkedListBoxWebsiteCategoryItems.SetItemChecked(record.currentForm.checkedListBoxWebsiteCategoryItems.Items.IndexOf("My Websites"), true);
					record.currentForm.checkedListBoxWebsiteCategoryItems.SetItemChecked(record.currentForm.checkedListBoxWebsiteCategoryItems.Items.IndexOf("Shopping"), on);
					record.currentForm.checkedListBoxWebsiteKeywords.SetItemChecked(record.currentForm.checkedListBoxWebsiteKeywords.Items.IndexOf(keyword), on);
					module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
					return record;
				};
				// Eel in Shopping with the keyword by its form, Gar in My Websites only; View Websites By Keyword (the keyword) and
				// By Category (Shopping), each holding the Delete of Eel's tile, Yes, unsaved.
				int eel = saved("Eel " + unique, true).currentForm.currentID;
				IChartView form = saved("Gar " + unique, false);
				int id = form.currentForm.currentID;
				ITreeViewView tree = module.availableWebsitesPanelView.currentTreeViewView;
				click(tree, node(tree.Nodes, "Shopping"));
				module.moduleToolsMenuUtility.menuItemToolsViewKeywordWebsites.PerformClick();
				IChartView keywordChart = module.openChartsManager.currentChart;
				keywordChart.currentInfoPanelView.comboBox.SelectedItem = keyword;
				module.moduleToolsMenuUtility.menuItemToolsViewCategoryItemWebsites.PerformClick();
				IChartView folderChart = module.openChartsManager.currentChart;
				folderChart.currentInfoPanelView.comboBox.SelectedItem = "Shopping";
				// On each chart Eel's tile is deleted and confirmed, without saving.
				foreach (IChartView chart in new[] { keywordChart, folderChart })
				{
					module.openChartsManager.SetCurrentChart(chart.currentChartIndex);
					chart.currentLinksView.SelectPanel(eel);
					driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
					chart.currentInfoPanelView.buttonDelete.PerformClick();
				}

				// Gar's form ticks Shopping and the keyword, File > Save; each chart's Add of Gar, File > Save All: one live link each.
				module.openChartsManager.SetCurrentChart(form.currentChartIndex);
				CheckedListBox folders = form.currentForm.checkedListBoxWebsiteCategoryItems;
				CheckedListBox keywords = form.currentForm.checkedListBoxWebsiteKeywords;
				folders.SetItemChecked(folders.Items.IndexOf("Shopping"), true);
				keywords.SetItemChecked(keywords.Items.IndexOf(keyword), true);
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				foreach (IChartView chart in new[] { keywordChart, folderChart })
				{
					module.openChartsManager.SetCurrentChart(chart.currentChartIndex);
					driver.On<IAddEditItemView>(d => { d.listBoxWebsites.SelectedItem = "Gar " + unique; d.buttonOK.PerformClick(); });
					chart.currentInfoPanelView.buttonAdd.PerformClick();
				}
				module.moduleFileMenuUtility.menuItemFileSaveAll.PerformClick();
				Func<int, string> links = website => new ModuleItemCategoryItems().LoadByModuleItem(7, website).Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = 7004 AND MODULEITEMCATEGORYITEMISDELETED = false").Length + ","
					+ new ModuleItemKeywords().LoadByModuleItem(7, website).Select("MODULEITEMKEYWORDKEYWORDID = " + keywordID + " AND MODULEITEMKEYWORDISDELETED = false").Length;
				// Gar ends with one live link of each kind.
				Assert.Equal("1,1", links(id));
				// Eel's links are stored deleted by the pending deletes.
				Assert.Equal("0,0", links(eel));

				// The form's untick of both and File > Save All leave it none.
				module.openChartsManager.SetCurrentChart(form.currentChartIndex);
				folders.SetItemChecked(folders.Items.IndexOf("Shopping"), false);
				keywords.SetItemChecked(keywords.Items.IndexOf(keyword), false);
				module.moduleFileMenuUtility.menuItemFileSaveAll.PerformClick();
				Assert.Equal(0, driver.Pending);
				Assert.Equal("0,0", links(id));
			});
		}

		/// <summary>
		/// When a folder link and a keyword link are each stored twice, unticking them on the form
		/// must remove both live copies.
		/// </summary>
		[Fact]
		public void AWebsitesFormsUntickTakesAwayBothLiveLinksOfAKeywordAndAFolderStoredTwice()
		{
			run((suite, module, driver) =>
			{
				string keyword = "Corals " + unique;
				Keywords keywordsDAO = new Keywords();
				DataTable keywordTable = keywordsDAO.LoadByModule(7);
				// The keyword is added through the DAO directly. && stops before Save if Add
				// returns false.
				Assert.True(keywordsDAO.Add(keywordTable, 7, keyword) && keywordsDAO.Save(keywordTable));
				int keywordID = Convert.ToInt32(new Keywords().LoadByModule(7).Select("KEYWORDNAME = '" + keyword + "'").Single()["KEYWORDID"]);
				// Ray in My Websites and Shopping with the keyword by its form, each of the Shopping and keyword links stored a
				// second time beside the form's (as a chart's Add stored it before).
				module.moduleFileMenuUtility.menuItemFileNew.PerformClick();
				IChartView form = module.openChartsManager.currentChart;
				CheckedListBox folders = form.currentForm.checkedListBoxWebsiteCategoryItems;
				CheckedListBox keywords = form.currentForm.checkedListBoxWebsiteKeywords;
				form.currentForm.textBoxName.Text = "Ray " + unique;
				form.currentForm.textBoxUrl.Text = "http://127.0.0.1:8790/reef";
				folders.SetItemChecked(folders.Items.IndexOf("My Websites"), true);
				folders.SetItemChecked(folders.Items.IndexOf("Shopping"), true);
				keywords.SetItemChecked(keywords.Items.IndexOf(keyword), true);
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				int id = form.currentForm.currentID;
				ModuleItemKeywords keywordLinks = new ModuleItemKeywords();
				DataTable keywordLinkTable = keywordLinks.LoadByModuleItem(7, id);
				// Adds a second keyword link for the same website beside the one the form's save
				// stored.
				Assert.True(keywordLinks.Add(keywordLinkTable, keywordID, 7, id) && keywordLinks.Save(keywordLinkTable));
				ModuleItemCategoryItems categoryLinks = new ModuleItemCategoryItems();
				DataTable categoryLinkTable = categoryLinks.LoadByModuleItem(7, id);
				// Adds a second Shopping (7004) link in the same way.
				Assert.True(categoryLinks.Add(categoryLinkTable, 7004, 7, id) && categoryLinks.Save(categoryLinkTable));
				Func<string> links = () => new ModuleItemCategoryItems().LoadByModuleItem(7, id).Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = 7004 AND MODULEITEMCATEGORYITEMISDELETED = false").Length + ","
					+ new ModuleItemKeywords().LoadByModuleItem(7, id).Select("MODULEITEMKEYWORDKEYWORDID = " + keywordID + " AND MODULEITEMKEYWORDISDELETED = false").Length;
				// There are two live links of each kind before the untick.
				Assert.Equal("2,2", links());

				// The form's untick of Shopping and the keyword, File > Save: neither link is left live.
				folders.SetItemChecked(folders.Items.IndexOf("Shopping"), false);
				keywords.SetItemChecked(keywords.Items.IndexOf(keyword), false);
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);
				// Neither kind keeps a live copy after the save.
				Assert.Equal("0,0", links());
			});
		}

		/// <summary>
		/// A website added on a chart and later taken out by its form must not come back when the
		/// chart saves an Add of another website.
		/// </summary>
		[Fact]
		public void TheFolderAndKeywordChartsNextSaveLeavesOutAWebsiteTheyAddedThatItsFormTookOutSince()
		{
			run((suite, module, driver) =>
			{
				// A keyword made in the Keywords table; Moss filed in My Websites by its form, which stays open.
				string keyword = "Corals " + unique;
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesKeywords.PerformClick();
				driver.On<KeywordAddEditItemView>(d => { d.textBoxName.Text = keyword; d.buttonOK.PerformClick(); });
				module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd.PerformClick();
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				int keywordID = Convert.ToInt32(new Keywords().LoadByModule(7).Select("KEYWORDNAME = '" + keyword + "'").Single()["KEYWORDID"]);
				string name = "Moss " + unique;
				module.moduleFileMenuUtility.menuItemFileNew.PerformClick();
				IChartView form = module.openChartsManager.currentChart;
				form.currentForm.textBoxName.Text = name;
				form.currentForm.textBoxUrl.Text = "http://127.0.0.1:8790/moss";
				CheckedListBox folders = form.currentForm.checkedListBoxWebsiteCategoryItems;
				folders.SetItemChecked(folders.Items.IndexOf("My Websites"), true);
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				int id = form.currentForm.currentID;
				Func<string> links = () => new ModuleItemCategoryItems().LoadByModuleItem(7, id).Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = 7004 AND MODULEITEMCATEGORYITEMISDELETED = false").Length + ","
					+ new ModuleItemKeywords().LoadByModuleItem(7, id).Select("MODULEITEMKEYWORDKEYWORDID = " + keywordID + " AND MODULEITEMKEYWORDISDELETED = false").Length;

				// View Websites By Category > Shopping and View Websites By Keyword > the keyword each put Moss in, File > Save;
				// its form takes it out again, File > Save; each chart's Add of Easy Organizer Suite, File > Save: Moss stays out.
				ITreeViewView tree = module.availableWebsitesPanelView.currentTreeViewView;
				click(tree, node(tree.Nodes, "Shopping"));
				string stored = "";
				foreach (MenuItem item in new[] { module.moduleToolsMenuUtility.menuItemToolsViewCategoryItemWebsites, module.moduleToolsMenuUtility.menuItemToolsViewKeywordWebsites })
				{
					bool byKeyword = item == module.moduleToolsMenuUtility.menuItemToolsViewKeywordWebsites;
					item.PerformClick();
					IChartView chart = module.openChartsManager.currentChart;
					chart.currentInfoPanelView.comboBox.SelectedItem = byKeyword ? keyword : "Shopping";
					// add makes the chart current, answers its add dialog with the website given
					// and saves.
					Action<string> add = website =>
					{
						module.openChartsManager.SetCurrentChart(chart.currentChartIndex);
						driver.On<IAddEditItemView>(d => { d.listBoxWebsites.SelectedItem = website; d.buttonOK.PerformClick(); });
						chart.currentInfoPanelView.buttonAdd.PerformClick();
						module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
					};
					add(name);
					module.openChartsManager.SetCurrentChart(form.currentChartIndex);
					CheckedListBox list = byKeyword ? form.currentForm.checkedListBoxWebsiteKeywords : folders;
					// The form unticks the keyword or Shopping, matching the chart of this pass.
					list.SetItemChecked(list.Items.IndexOf(byKeyword ? keyword : "Shopping"), false);
					module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
					// stored records the counts after the form's save and again after the chart's
					// next save.
					stored += links() + " ";
					add("Easy Organizer Suite");
					stored += links() + " ";
				}
				Assert.Equal(0, driver.Pending);
				// All four readings must be 0,0.
				Assert.Equal("0,0 0,0 0,0 0,0 ", stored);
			});
		}

		/// <summary>
		/// Adding a website that a folder or keyword chart already shows must leave exactly one
		/// tile.
		/// </summary>
		[Fact]
		public void TheFolderAndKeywordChartsAddOfAWebsiteTheyShowAlreadyShowsItOnce()
		{
			run((suite, module, driver) =>
			{
				// A keyword made in the Keywords table; Kelp filed in Shopping with the keyword by its form.
				string keyword = "Corals " + unique;
				module.moduleToolsMenuUtility.menuItemToolsSystemTablesKeywords.PerformClick();
				driver.On<KeywordAddEditItemView>(d => { d.textBoxName.Text = keyword; d.buttonOK.PerformClick(); });
				module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd.PerformClick();
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				string name = "Kelp " + unique;
				module.moduleFileMenuUtility.menuItemFileNew.PerformClick();
				IChartView form = module.openChartsManager.currentChart;
				form.currentForm.textBoxName.Text = name;
				form.currentForm.textBoxUrl.Text = "http://127.0.0.1:8790/kelp";
				form.currentForm.checkedListBoxWebsiteCategoryItems.SetItemChecked(form.currentForm.checkedListBoxWebsiteCategoryItems.Items.IndexOf("Shopping"), true);
				form.currentForm.checkedListBoxWebsiteKeywords.SetItemChecked(form.currentForm.checkedListBoxWebsiteKeywords.Items.IndexOf(keyword), true);
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				module.moduleFileMenuUtility.menuItemFileClose.PerformClick();

				// View Websites By Category > Shopping and View Websites By Keyword > the keyword: Add Kelp: one tile of Kelp each.
				ITreeViewView tree = module.availableWebsitesPanelView.currentTreeViewView;
				click(tree, node(tree.Nodes, "Shopping"));
				string shown = "";
				foreach (MenuItem item in new[] { module.moduleToolsMenuUtility.menuItemToolsViewCategoryItemWebsites, module.moduleToolsMenuUtility.menuItemToolsViewKeywordWebsites })
				{
					item.PerformClick();
					IChartView chart = module.openChartsManager.currentChart;
					chart.currentInfoPanelView.comboBox.SelectedItem = item == module.moduleToolsMenuUtility.menuItemToolsViewKeywordWebsites ? keyword : "Shopping";
					driver.On<IAddEditItemView>(d => { d.listBoxWebsites.SelectedItem = name; d.buttonOK.PerformClick(); });
					chart.currentInfoPanelView.buttonAdd.PerformClick();
					// Counts visible labels with the website's name on this chart.
					shown += StartTests.Find<Label>(chart).Count(l => l.Text == name && l.Visible) + " ";
				}
				Assert.Equal(0, driver.Pending);
				// One tile on each chart.
				Assert.Equal("1 1 ", shown);
			});
		}

		/// <summary>Takes the shipped website Easy Organizer Suite out of the user's database, as a new install has it.</summary>
		private void shipped()
		{
			// Deletes the row by id straight in the user database. It runs before a test, so 701
			// comes only from the system database, and after a delete, so the stored flag is gone
			// again.
			using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + fixture.UserDatabase))
			{
				connection.Open();
				using (SQLiteCommand command = connection.CreateCommand())
				{
					command.CommandText = "DELETE FROM WEBSITE WHERE WEBSITEID = 701";
					command.ExecuteNonQuery();
				}
			}
		}

		/// <summary>
		/// Starts the suite on this module as a user does, answering the licence wizard with the trial, runs the job
		/// and closes the suite. Charts left open by an earlier start are not opened again.
		/// </summary>
		private void run(Action<FormeasySuite, easyWebsite, DialogDriver> job)
		{
			// Module id 7 and the easyWebsite type are passed to ModuleJobs.Run, which provides
			// the suite, the module and the driver to the job.
			ModuleJobs.Run<easyWebsite>(fixture, 7, (suite, module, driver) =>
			{
				job(suite, module, driver);
				// A chart left with changes asks at closing whether to save them: it is not.
				for (int i = 0; i < 3; i++)
				{
					// Three No answers are queued once the job ends, one for each save prompt that
					// may appear while the suite closes.
					driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
				}
			});
		}

		/// <summary>A node of the tree is chosen: it becomes the current node and the menus follow it.</summary>
		private static void click(ITreeViewView tree, TreeNode treeNode)
		{
			// EnableMenuItems is called after the pick so the menus match the new node, as the
			// Enabled checks in the tests expect.
			tree.SelectedNode = treeNode;
			tree.EnableMenuItems();
		}

		private static TreeNode node(TreeNodeCollection nodes, string text)
		{
			// Single throws when no node, or more than one node, at this level has the text, so a
			// missing or doubled name fails at the lookup.
			return nodes.Cast<TreeNode>().Single(n => n.Text == text);
		}

		/// <summary>
		/// After a website is saved, typing only a new address must still mark it changed, so
		/// closing asks to save and Yes stores the address.
		/// </summary>
		[Fact]
		public void AWebsiteWhoseAddressAloneWasTypedAsksAtCloseAndStoresTheAddress()
		{
			run((suite, module, driver) =>
			{
				ITreeViewView tree = module.availableWebsitesPanelView.currentTreeViewView;
				click(tree, node(tree.Nodes, "Shopping"));
				module.moduleToolsMenuUtility.menuItemToolsAddWebsite.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentForm.textBoxName.Text = "Button Box " + unique;
				chart.currentForm.textBoxUrl.Text = "http://127.0.0.1:8790/buttons";
				module.moduleFileMenuUtility.menuItemFileSave.PerformClick();
				// The id of the saved website is kept from the chart.
				int id = chart.currentID;

				// Only the address is typed anew: closing asks whether to save it, and Yes stores it.
				chart.currentForm.textBoxUrl.Text = "http://127.0.0.1:8790/button-box";
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				// The close runs with the Yes already queued.
				module.moduleFileMenuUtility.menuItemFileClose.PerformClick();
				Assert.Equal(0, driver.Pending);
				Websites websites = new Websites();
				// The stored URL must be the newly typed address.
				Assert.Equal("http://127.0.0.1:8790/button-box", websites.Load().Select(websites.FIELD_WEBSITENAME + " = 'Button Box " + unique + "'").Single()[websites.FIELD_WEBSITEURL].ToString());
			});
		}

		/// <summary>
		/// Importing a name that holds one double quote must store the name unchanged.
		/// </summary>
		[Fact]
		public void AWebsiteImportedFromAFileWithOneDoubleQuoteInItsNameIsStored()
		{
			string file = System.IO.Path.Combine(fixture.Root, "quote-" + unique + ".csv");
			// The name holds a single double-quote character in an unquoted CSV field.
			System.IO.File.WriteAllText(file, "Quilt 12\" Ruler " + unique + ",http://127.0.0.1:8790/ruler,A ruler,Good,Blogs,,\n");
			run((suite, module, driver) =>
			{
				driver.On<ImportWizardForm>(w =>
				{
					w.radioButtonBrowserType_FromFile.Checked = true;
					w.buttonNext.PerformClick();
					w.textBoxFileName.Text = file;
					w.buttonNext.PerformClick();
					w.Close();
				});
				module.moduleFileMenuUtility.menuItemFileImport.PerformClick();
				Assert.Equal(0, driver.Pending);
				Websites websites = new Websites();
				// The row is found by URL and the unique suffix, and the name must come back with
				// its quote intact.
				DataRow website = websites.Load().Select(websites.FIELD_WEBSITEURL + " = 'http://127.0.0.1:8790/ruler'").Single(r => r[websites.FIELD_WEBSITENAME].ToString().EndsWith(unique));
				Assert.Equal("Quilt 12\" Ruler " + unique, website[websites.FIELD_WEBSITENAME].ToString());
			});
		}

		/// <summary>
		/// A file that holds only a header row must take the wizard to its last page.
		/// </summary>
		[Fact]
		public void AFileHoldingOnlyTheHeaderRowIsImportedToTheEndOfTheWizard()
		{
			string file = System.IO.Path.Combine(fixture.Root, "header-" + unique + ".csv");
			// Only the header line is written, with no data rows.
			System.IO.File.WriteAllText(file, "NAME,URL,DESCRIPTION,CATEGORY,IMAGEFILENAME,EMBEDDEDIMAGE\n");
			string next = "";
			run((suite, module, driver) =>
			{
				driver.On<ImportWizardForm>(w =>
				{
					w.radioButtonBrowserType_FromFile.Checked = true;
					w.buttonNext.PerformClick();
					w.textBoxFileName.Text = file;
					w.buttonNext.PerformClick();
					next = w.buttonNext.Text;
					w.Close();
				});
				module.moduleFileMenuUtility.menuItemFileImport.PerformClick();
				Assert.Equal(0, driver.Pending);
				// The Next button's text, read after the second Next, is &Finish, the & marking
				// its keyboard mnemonic, so the wizard reached its last page.
				Assert.Equal("&Finish", next);
			});
		}

		/// <summary>
		/// Opening and closing the Ratings table many times in one session must show the table
		/// every time.
		/// </summary>
		[Fact]
		public void ATableOpenedAndClosedAHundredTimesInOneSessionStillOpens()
		{
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Ratings, File > Close, over and over: each opening shows the table.
				Assert.Equal(110, ModuleJobs.TimesShownOfAHundredAndTen(module.moduleToolsMenuUtility.menuItemToolsSystemTablesRatings, module.moduleFileMenuUtility.menuItemFileClose,
					() => module.openChartsManager.currentChart != null && module.openChartsManager.currentChart.Visible));
			});
		}

		[Fact]
		public void LinksTheFolderAndKeywordPanelsControllersAddAndTakeAwayAreStoredAtTheirSave()
		{
			run((suite, module, driver) =>
			{
				// The controllers of View Websites By Category and By Keyword, made as their panels make them, link the
				// shipped website 701 to a folder and to a keyword of ids no other link has, Save; then take the links away, Save.
				int folder = 900000 + new Random().Next(99999);
				int keyword = folder + 1;
				// Both controllers are built with a null first argument, the module and two zeros,
				// and each gets a fresh ComboBox to load.
				CategoryItemWebsitesInfoPanelController folders = new CategoryItemWebsitesInfoPanelController(null, module, 0, 0);
				KeywordWebsitesInfoPanelController keywords = new KeywordWebsitesInfoPanelController(null, module, 0, 0);
				// LoadComboBox is called first, the step the panels run before the controllers are
				// used.
				folders.LoadComboBox(new ComboBox());
				keywords.LoadComboBox(new ComboBox());
				Func<string> stored = () => new ModuleItemCategoryItems().LoadByModuleItem(7, 701).Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = " + folder + " AND MODULEITEMCATEGORYITEMISDELETED = false").Length + ","
					+ new ModuleItemKeywords().LoadByModuleItem(7, 701).Select("MODULEITEMKEYWORDKEYWORDID = " + keyword + " AND MODULEITEMKEYWORDISDELETED = false").Length + " ";
				string seen = "";
				foreach (bool adding in new[] { true, false })
				{
					// Each round gives both controllers fresh link tables for website 701, so the
					// delete round works on the stored links.
					folders.currentDataTable = new ModuleItemCategoryItems().LoadByModuleItem(7, 701);
					keywords.currentDataTable = new ModuleItemKeywords().LoadByModuleItem(7, 701);
					// Add and Delete results are joined with && and therefore short-circuit: if
					// the folder step returns false, the keyword step is not called.
					seen += (adding ? folders.Add(folder, 701) && keywords.Add(keyword, 701) : folders.Delete(folder, 701) && keywords.Delete(keyword, 701)) + ",";
					seen += (folders.Save() && keywords.Save()) + ",";
					seen += stored();
				}
				// The links go again, for the other jobs: their folder and keyword are stored nowhere.
				fixture.RunOnUserDatabase("DELETE FROM MODULEITEMCATEGORYITEM WHERE MODULEITEMCATEGORYITEMCATEGORYITEMID = @id", "@id", folder);
				fixture.RunOnUserDatabase("DELETE FROM MODULEITEMKEYWORD WHERE MODULEITEMKEYWORDKEYWORDID = @id", "@id", keyword);
				// The add round must store one link of each and the delete round none, with every
				// call returning True.
				Assert.Equal("True,True,1,1 True,True,0,0 ", seen);
			});
		}

		/// <summary>
		/// Add and Delete on the websites panel's controller run in its in-memory table only.
		/// Nothing is saved, so no cleanup is needed.
		/// </summary>
		[Fact]
		public void AFolderLinkTheWebsitesPanelsControllerAddsIsTakenAwayByItsDelete()
		{
			// The shipped website 701 is linked to a folder of an id no other link has, and taken out of it again.
			int folder = 900000 + new Random().Next(99999);
			// The controller is built with null, then given module 7 and website 701's folder
			// links.
			WebsitesInfoPanelController links = new WebsitesInfoPanelController(null);
			links.currentModuleID = 7;
			links.currentDataTable = new ModuleItemCategoryItems().LoadByModuleItem(7, 701);
			// Both calls must return True.
			string seen = links.Add(folder, 701) + "," + links.Delete(folder, 701) + ",";
			seen += links.currentDataTable.Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = " + folder + " AND MODULEITEMCATEGORYITEMISDELETED = false").Length;
			// No live row for the folder remains in the controller's table after the Delete.
			Assert.Equal("True,True,0", seen);
		}
	}
}
