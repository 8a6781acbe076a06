using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.MenuUtility;
using QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.ExportWizard;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.ImportWizard;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.InfoPanelView;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.PictureView;
using QuanoLix.easySuite.Tests.Database;
using QuanoLix.easySuite.Tests.Shell;
using Xunit;
using EmbFileModule = QuanoLix.easySuite.easyModules.easyEmbFile.easyEmbFile;
using SystemPreference = QuanoLix.easySuite.ConfigDAO.Preference;

namespace QuanoLix.easySuite.Tests.easyEmbFile
{
	/// <summary>
	/// easyEmbFile's jobs as a user runs them: the suite starts on the module (as a trial), and the module's menu items,
	/// panel buttons, wizards and dialogs are used on design files the tests write; what a job saves is read back through
	/// the module's data classes, and the files it writes are read.
	/// </summary>
	[Collection("Database")]
	public class EmbFileJobTests
	{
		/// <summary>
		/// Shared databases, plus the Root folder that design files, lists, exports and backups are
		/// written under. Rows left by other tests stay visible, so the checks look rows up by this
		/// test's own names rather than by counts.
		/// </summary>
		private readonly DatabaseFixture fixture;
		/// <summary>
		/// Six hex characters of a new Guid. xUnit builds a new instance for every test, so each
		/// test gets its own suffix, and every design, category, keyword, folder and file name it
		/// makes ends in it. Without it, a name such as "Kite " would meet rows saved by earlier
		/// tests, and the Single lookups would fail.
		/// </summary>
		private readonly string unique = Guid.NewGuid().ToString("N").Substring(0, 6);

		public EmbFileJobTests(DatabaseFixture fixture)
		{
			this.fixture = fixture;
		}

		[Fact]
		public void FolderIsImportedByTheWizardAndItsDesignsShowInTheTreeWithThumbnails()
		{
			// Written before the suite starts, so the folder is complete when the wizard reads it:
			// Blooms{unique} with rose (20 stitches) and tulip (30).
			string folder = DesignFolder();
			run((suite, module, driver) =>
			{
				// Import and Export are the Pro edition's: a press on the tree's empty area leaves them off in the trial.
				module.availableDesignsPanelView.currentTreeViewView.treeView_MouseDown(this, new MouseEventArgs(MouseButtons.Left, 1, 100, 400, 0));
				// In the trial's mode, the press on the tree turns off both Pro-only items; this
				// is checked before pro changes the mode.
				Assert.False(module.fileMenuUtility.menuItemFileImport.Enabled);
				Assert.False(module.fileMenuUtility.menuItemFileExport.Enabled);
				// Switches the module to Pro and recomputes its menus, so the Import item is
				// enabled for the click below.
				pro(module);

				// Queued before the click: PerformClick only returns once the wizard's modal loop
				// ends, and the driver's timer answers the wizard inside that loop. The pages are
				// walked in order: source type, folder, formats (PES already ticked), and the last
				// Next. That last Next is posted, so it runs from the wizard's message queue after
				// this action has returned.
				driver.On<ImportWizardForm>(w =>
				{
					w.radioButtonSourceType_FromFolder.Checked = true;
					w.buttonNext.PerformClick();
					w.textBoxFolderName.Text = folder;
					w.buttonNext.PerformClick();
					Assert.True(w.checkBoxEmbroideryDesignFormat_PES.Checked);
					w.buttonNext.PerformClick();
					w.BeginInvoke((Action)w.buttonNext.PerformClick);
				});
				module.fileMenuUtility.menuItemFileImport.PerformClick();
				// 0 means the wizard step was taken; a wizard that never opened would leave it at
				// 1.
				Assert.Equal(0, driver.Pending);

				// Each sub-folder is a category; the designs are read from their files.
				DataRow rose = new Designs().Load().Select("DESIGNNAME = 'rose" + unique + "'").Single();
				// 20 is the stitch count Pes wrote for rose, read back from the file's stitches.
				Assert.Equal(20, Convert.ToInt32(rose["DESIGNSTITCHCOUNT"]));
				// The width the import works out from rose's stitch layout in Pes; a change to
				// Pes's step sizes or stitch count changes this value.
				Assert.Equal(2.2, Convert.ToDouble(rose["DESIGNDESIGNSIZE_WIDTH"]));
				// The import stores an embedded image for the design; an empty field here means no
				// picture was drawn from the file.
				Assert.False(string.IsNullOrEmpty(rose["DESIGNEMBEDDEDIMAGE"].ToString()));

				TreeView tree = module.availableDesignsPanelView.currentTreeViewView;
				// The search covers the root nodes and their direct children, so the category is
				// found at either level.
				TreeNode category = tree.Nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(n.Nodes.Cast<TreeNode>()))
					.Single(n => n.Text == "Blooms" + unique);
				// Expanding the node and then pumping the message queue lets anything the
				// expansion posts run before the child nodes and their image keys are read.
				category.Expand();
				Application.DoEvents();
				TreeNode design = category.Nodes.Cast<TreeNode>().Single(n => n.Text == "rose" + unique);
				// The image key starts with the design's name and a dash, and the next check
				// proves the tree's image list holds an image under that key.
				Assert.StartsWith("rose" + unique + "-", design.ImageKey);
				Assert.True(tree.ImageList.Images.ContainsKey(design.ImageKey));
			});
		}

		[Fact]
		public void DesignFilesImportedAgainByTheirFolderOrAsAListAddNoSecondDesign()
		{
			string folder = DesignFolder();
			// The sub-folder DesignFolder made; the list import below names the two files inside
			// it.
			string blooms = Path.Combine(folder, "Blooms" + unique);
			run((suite, module, driver) =>
			{
				pro(module);
				// The same folder is imported twice in a row, and the list import below is a third
				// pass over the same two files.
				ImportFolder(module, driver, folder);
				ImportFolder(module, driver, folder);
				driver.On<ImportWizardForm>(w =>
				{
					w.radioButtonSourceType_FromFile.Checked = true;
					w.buttonNext.PerformClick();
					// Both files go into the one text box, separated by a comma, as a file list.
					w.textBoxFileName.Text = Path.Combine(blooms, "rose" + unique + ".pes") + "," + Path.Combine(blooms, "tulip" + unique + ".pes");
					w.buttonNext.PerformClick();
					w.BeginInvoke((Action)w.buttonNext.PerformClick);
				});
				module.fileMenuUtility.menuItemFileImport.PerformClick();
				Assert.Equal(0, driver.Pending);
				DataTable designs = new Designs().Load();
				foreach (string name in new[] { "rose" + unique, "tulip" + unique })
				{
					// Load can return one row for each category link of a design, so the rows for
					// a name are reduced to their distinct DESIGNIDs. Exactly one id means none of
					// the three imports added a second design.
					Assert.Single(designs.Select("DESIGNNAME = '" + name + "'").Select(r => r["DESIGNID"]).Distinct());
				}
			});
		}

		[Fact]
		public void CategoryIsAddedRenamedGivenAPictureAndDeletedFromTheToolsMenu()
		{
			run((suite, module, driver) =>
			{
				// The Tools items this test clicks are reached through the ToolsMenu type, so
				// toolsMenuUtility is cast to it.
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				TreeView tree = module.availableDesignsPanelView.currentTreeViewView;
				// An open design form keeps its ticks (not saved) through each category change, a renamed one too.
				tools.menuItemToolsAddEmbroideryDesign.PerformClick();
				// The category list of the design form that Add Embroidery File has just opened as
				// the current chart.
				CheckedListBox ticks = module.openChartsManager.currentChart.currentForm.checkedListBoxEmbroideryDesignCategoryItems;
				// Holidays is ticked but not saved; later checks prove this tick survives each
				// category change made from the Tools menu.
				ticks.SetItemChecked(ticks.Items.IndexOf("Holidays"), true);
				// The name dialog opened by Add Category gets the new name and OK.
				driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = "Borders " + unique; DialogDriver.Press(v, "OK"); });
				tools.menuItemToolsAddCategory.PerformClick();
				Assert.Equal(0, driver.Pending);
				// Single: exactly one category row with this name was stored. Its CATEGORYITEMID
				// is kept so the same row can be followed through the rename and the picture.
				DataRow added = new CategoryItems().Load().Select("CATEGORYITEMNAME = 'Borders " + unique + "'").Single();
				// The new category shows as a root node of the tree.
				TreeNode node = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Borders " + unique);
				// Adding a category refreshes the form's list, and the unsaved Holidays tick is
				// still there.
				Assert.Contains("Holidays", ticks.CheckedItems.Cast<string>());
				// The new category is ticked as well, so the rename below is checked on a ticked
				// item.
				ticks.SetItemChecked(ticks.Items.IndexOf("Borders " + unique), true);

				// Edit Category acts on the node selected in the tree.
				tree.SelectedNode = node;
				driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = "Edges " + unique; DialogDriver.Press(v, "OK"); });
				tools.menuItemToolsEditCategory.PerformClick();
				Assert.Equal(0, driver.Pending);
				// Looked up by the kept id, which shows the same row was renamed and no new one
				// was added.
				Assert.Equal("Edges " + unique, new CategoryItems().Load().Select("CATEGORYITEMID = " + added["CATEGORYITEMID"]).Single()["CATEGORYITEMNAME"].ToString());
				// Assert.Subset takes the superset first, so this checks that Edges and Holidays
				// are both among the ticked items: the tick followed the rename.
				Assert.Subset(ticks.CheckedItems.Cast<string>().ToHashSet(), new[] { "Edges " + unique, "Holidays" }.ToHashSet());

				// Its picture: Picture..., Browse... and a design file picked in the file dialog, whose drawing is kept.
				string design = Path.Combine(DesignFolder(), "Blooms" + unique, "rose" + unique + ".pes");
				// Picked again by its new name before Edit Category opens the dialog once more.
				tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Edges " + unique);
				// Five steps, each taken once and strictly in order: the category dialog's
				// Picture..., the picture form's Browse..., the file dialog (matched by its title
				// Open), the picture form again with its image checked, then the category dialog's
				// OK. The two PictureForm steps can't swap, because the driver only tries the step
				// at the head of its queue.
				driver.On<CategoryItemAddEditItemView>(v => DialogDriver.Press(v, "Picture..."))
					.On<PictureForm>(p => DialogDriver.Press(p, "Browse..."))
					.On<Form>(f =>
					{
						// The editable drop-down is the file dialog's file-name box; the full path
						// is typed there before Open is pressed.
						StartTests.Find<ComboBox>(f).First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = design;
						DialogDriver.Press(f, "Open");
					}, f => f.Text == "Open")
					.On<PictureForm>(p => { Assert.NotNull(p.pictureBoxDesignImage.Image); DialogDriver.Press(p, "OK"); })
					.On<CategoryItemAddEditItemView>(v => DialogDriver.Press(v, "OK"));
				tools.menuItemToolsEditCategory.PerformClick();
				Assert.Equal(0, driver.Pending);
				DataRow pictured = new CategoryItems().Load().Select("CATEGORYITEMID = " + added["CATEGORYITEMID"]).Single();
				// The category stores the full path that was picked in the file dialog.
				Assert.Equal(design, pictured["CATEGORYITEMIMAGEFILENAME"].ToString());
				Assert.False(string.IsNullOrEmpty(pictured["CATEGORYITEMEMBEDDEDIMAGE"].ToString()));

				tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Edges " + unique);
				// Delete Category asks for confirmation in a message box, so Yes is queued before
				// the click.
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				tools.menuItemToolsDeleteCategory.PerformClick();
				Assert.Equal(0, driver.Pending);
				// After the delete the category is gone from the tree's root nodes.
				Assert.DoesNotContain("Edges " + unique, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
				// Deleting a category leaves the form's other unsaved tick in place.
				Assert.Contains("Holidays", ticks.CheckedItems.Cast<string>());
				// The new design is not kept when the suite closes.
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
			});
		}

		[Fact]
		public void DesignIsAddedFromItsFormSavedFiledInTheTreeAndDeleted()
		{
			// Written before run, so both design files exist for the file-location boxes below.
			string folder = DesignFolder();
			run((suite, module, driver) =>
			{
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				// A first design in Holidays, then the tree built anew (as at the next start): Holidays is not loaded yet
				// when Lily is filed under it.
				tools.menuItemToolsAddEmbroideryDesign.PerformClick();
				IChartView iris = module.openChartsManager.currentChart;
				iris.currentForm.textBoxName.Text = "Iris " + unique;
				// The file location points at a file written by DesignFolder: tulip here, rose for
				// Lily.
				iris.currentForm.textBoxFileLocation.Text = Path.Combine(folder, "Blooms" + unique, "tulip" + unique + ".pes");
				iris.currentForm.checkedListBoxEmbroideryDesignCategoryItems.SetItemChecked(
					iris.currentForm.checkedListBoxEmbroideryDesignCategoryItems.Items.IndexOf("Holidays"), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// Rebuilds the tree from the database, so the Holidays node found later is a new
				// node, still collapsed.
				module.UpdateAvailablePanel();

				tools.menuItemToolsAddEmbroideryDesign.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentForm.textBoxName.Text = "Lily " + unique;
				chart.currentForm.textBoxFileLocation.Text = Path.Combine(folder, "Blooms" + unique, "rose" + unique + ".pes");
				chart.currentForm.textBoxDesignedBy.Text = "A. Designer";
				// A dirty design form lights Save, not the Pro edition's Import and Export.
				Assert.True(module.fileMenuUtility.menuItemFileSave.Enabled);
				Assert.False(module.fileMenuUtility.menuItemFileImport.Enabled);
				Assert.False(module.fileMenuUtility.menuItemFileExport.Enabled);
				// Kept in a variable because the same list is ticked and unticked again further
				// down, after the save.
				CheckedListBox categories = chart.currentForm.checkedListBoxEmbroideryDesignCategoryItems;
				categories.SetItemChecked(categories.Items.IndexOf("Holidays"), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				// One row a category the design is filed under.
				DataRow saved = new Designs().Load().Select("DESIGNNAME = 'Lily " + unique + "'").First();
				// Any of the design's rows carries its own fields, so First is enough for the
				// designer check.
				Assert.Equal("A. Designer", saved["DESIGNDESIGNEDBY"].ToString());
				// 2003 is Holidays; Single proves the save made exactly one Holidays link for
				// Lily.
				Assert.Single(new Designs().LoadByCategoryItem(2003, false).Select("DESIGNNAME = 'Lily " + unique + "'"));

				// The design form's page, as File > Print draws it (no printer here: drawn on a bitmap).
				using (Bitmap page = new Bitmap(850, 1100))
				using (Graphics graphics = Graphics.FromImage(page))
				{
					// A white page, so a pixel with red below 100 can only come from the form's
					// drawing.
					graphics.Clear(Color.White);
					// The page is 850 by 1100 pixels with a 50-pixel margin on every side, which
					// leaves a 750 by 1000 drawing area.
					PrintPageEventArgs args = new PrintPageEventArgs(graphics, new Rectangle(50, 50, 750, 1000), new Rectangle(0, 0, 850, 1100), new PageSettings());
					// The form's own print routine is called directly, with no PrintDocument and
					// no printer; the trailing arguments are passed as null.
					chart.currentForm.Print(this, args, null, null, null, null);
					// Scans the columns left to right and stops at the first dark pixel, so a
					// blank page costs all 935,000 GetPixel calls before the check fails.
					Assert.True(Enumerable.Range(0, 850).Any(x => Enumerable.Range(0, 1100).Any(y => page.GetPixel(x, y).R < 100)), "the page holds text");
				}

				TreeView tree = module.availableDesignsPanelView.currentTreeViewView;
				// The tree built by UpdateAvailablePanel holds a new Holidays node, found again by
				// its text.
				TreeNode holidays = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Holidays");
				holidays.Expand();
				Application.DoEvents();
				// One node a design; selecting a node sets the Tools items for it, keeping its text.
				Assert.Single(holidays.Nodes.Cast<TreeNode>(), n => n.Text == "Iris " + unique);
				TreeNode lily = holidays.Nodes.Cast<TreeNode>().Single(n => n.Text == "Lily " + unique);
				// Picking a category node turns Edit Category on and Edit Embroidery File off;
				// picking a design node does the reverse, as checked just after.
				module.availableDesignsPanelView.currentTreeViewView.SetCurrentRow(holidays);
				Assert.True(tools.menuItemToolsEditCategory.Enabled);
				Assert.False(tools.menuItemToolsEditEmbroideryDesign.Enabled);
				module.availableDesignsPanelView.currentTreeViewView.SetCurrentRow(lily);
				Assert.Equal("Lily " + unique, lily.Text);
				Assert.True(tools.menuItemToolsEditEmbroideryDesign.Enabled);
				Assert.True(tools.menuItemToolsDeleteEmbroideryDesign.Enabled);
				Assert.False(tools.menuItemToolsEditCategory.Enabled);

				// Filed again, out of Holidays into Animals and Flowers (shown), and saved twice: the tree follows, also built anew.
				TreeNode[] filed = tree.Nodes.Cast<TreeNode>().Where(n => n.Text == "Animals" || n.Text == "Flowers").ToArray();
				Array.ForEach(filed, n => n.Expand());
				// Holidays is unticked and Animals and Flowers are ticked on the same list, then
				// saved. The designer change and second save that follow check that a save with no
				// category change leaves the tree as it is.
				categories.SetItemChecked(categories.Items.IndexOf("Holidays"), false);
				categories.SetItemChecked(categories.Items.IndexOf("Animals"), true);
				categories.SetItemChecked(categories.Items.IndexOf("Flowers"), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				chart.currentForm.textBoxDesignedBy.Text = "B. Designer";
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// The Holidays node loses Lily, and Animals and Flowers each show it exactly once,
				// even after two saves.
				Assert.DoesNotContain(holidays.Nodes.Cast<TreeNode>(), n => n.Text == "Lily " + unique);
				Array.ForEach(filed, f => Assert.Single(f.Nodes.Cast<TreeNode>(), n => n.Text == "Lily " + unique));
				// Built anew from the database, the tree must agree with what the saves stored.
				module.UpdateAvailablePanel();
				holidays = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Holidays");
				holidays.Expand();
				Application.DoEvents();
				Assert.DoesNotContain(holidays.Nodes.Cast<TreeNode>(), n => n.Text == "Lily " + unique);

				// The Delete key on a design deletes it as the Delete button of the left panel does.
				TreeNode irisNode = holidays.Nodes.Cast<TreeNode>().Single(n => n.Text == "Iris " + unique);
				module.availableDesignsPanelView.currentTreeViewView.SetCurrentRow(irisNode);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				// 0x100 is the Windows key-down message (WM_KEYDOWN), here carrying the Delete key
				// code. PreProcessMessage hands the key to the tree as the message loop would
				// before dispatching it.
				Message key = Message.Create(IntPtr.Zero, 0x100, (IntPtr)Keys.Delete, IntPtr.Zero);
				module.availableDesignsPanelView.currentTreeViewView.PreProcessMessage(ref key);
				Assert.Equal(0, driver.Pending);
				// The node's Tag is the design's DataRow. The design is soft-deleted: its row is
				// kept, with DESIGNISDELETED set.
				Assert.True(Convert.ToBoolean(new Designs().Find(Convert.ToInt32(((DataRow)irisNode.Tag)["DESIGNID"]))["DESIGNISDELETED"]));
				// Lily is deleted the other way, from Flowers, with the left panel's Delete button
				// and its own queued confirmation.
				TreeNode flowers = module.availableDesignsPanelView.currentTreeViewView.Nodes.Cast<TreeNode>().Single(n => n.Text == "Flowers");
				flowers.Expand();
				module.availableDesignsPanelView.currentTreeViewView.SetCurrentRow(flowers.Nodes.Cast<TreeNode>().Single(n => n.Text == "Lily " + unique));
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				module.availableDesignsPanelView.currentInfoPanelView.buttonDelete.PerformClick();
				Assert.Equal(0, driver.Pending);
				// saved is the row read after Lily's first save, so its id is Lily's.
				Assert.True(Convert.ToBoolean(new Designs().Find(Convert.ToInt32(saved["DESIGNID"]))["DESIGNISDELETED"]));
			});
		}

		[Fact]
		public void ThePanelsDeleteAfterACategoryAddedFromADesignFormTakesNoDesignNotShownPicked()
		{
			run((suite, module, driver) =>
			{
				// Aster is saved and filed under Holidays; the returned id is checked at the end
				// to be still not deleted.
				IChartView chart = SavedDesign(module, "Aster " + unique);
				int id = FiledDesign(module, chart, "Holidays");
				TreeView tree = module.availableDesignsPanelView.currentTreeViewView;
				TreeNode holidays = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Holidays");
				holidays.Expand();
				// Aster is picked in the tree before the category add, so the rebuild that follows
				// has a selection to drop.
				tree.SelectedNode = holidays.Nodes.Cast<TreeNode>().Single(n => n.Text == "Aster " + unique);
				driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = "Ash " + unique; DialogDriver.Press(v, "OK"); });
				// The form's category link handler is called directly, as a click on the link
				// would call it, and it opens the category dialog queued just above.
				chart.currentForm.linkLabelEmbroideryDesignCategoryItems_Click(this, EventArgs.Empty);

				// The category added builds the tree anew, with no node picked: the panel's Delete asks and deletes nothing.
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				// The Click handler is called directly rather than through PerformClick, so it
				// runs whatever the button's Enabled state. The Yes queued above answers its
				// question, and Pending 0 proves the question was asked.
				module.availableDesignsPanelView.currentInfoPanelView.buttonDelete_Click(this, EventArgs.Empty);
				Assert.Equal(0, driver.Pending);
				// Aster is not flagged deleted: with no node picked, the Yes deleted nothing.
				Assert.False(Convert.ToBoolean(new Designs().Find(id)["DESIGNISDELETED"]));
			});
		}

		[Fact]
		public void CatalogueIsExportedByTheWizard()
		{
			// The export's target file, under Root and named with the suffix, so it can't be a
			// file another test wrote.
			string file = Path.Combine(fixture.Root, "catalogue-" + unique + ".csv");
			run((suite, module, driver) =>
			{
				pro(module);
				// The export wizard gets the file name and CSV on its first page, then Next, then
				// a last Next posted to run after this action returns.
				driver.On<ExportWizardForm>(w =>
				{
					w.textBoxFileName.Text = file;
					w.radioButtonFileType_CSV.Checked = true;
					w.buttonNext.PerformClick();
					w.BeginInvoke((Action)w.buttonNext.PerformClick);
				});
				module.fileMenuUtility.menuItemFileExport.PerformClick();
				Assert.Equal(0, driver.Pending);
				string text = File.ReadAllText(file);
				// Animals and Holidays are categories these tests find present without creating
				// them, so the catalogue must list them.
				Assert.Contains("Animals", text);
				Assert.Contains("Holidays", text);
			});
		}

		[Fact]
		public void DesignChartsByCategoryAndByKeywordOpenFromTheToolsMenu()
		{
			run((suite, module, driver) =>
			{
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				// Flowers is picked as a root node, and View Category Item Designs opens the chart
				// of the picked category.
				module.availableDesignsPanelView.currentTreeViewView.SelectedNode
					= module.availableDesignsPanelView.currentTreeViewView.Nodes.Cast<TreeNode>().Single(n => n.Text == "Flowers");
				tools.menuItemToolsViewCategoryItemDesigns.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				Assert.Equal(IChartView.ChartTypes.CategoryItemDesignsChart, chart.CurrentChartType);
				// The chart shows tiles, no grid: the Tools row items are not offered.
				MenuItem[] rowTools = { tools.menuItemToolsDeleteRow, tools.menuItemToolsReorderColorStops, tools.menuItemToolsCustomizeColumns, tools.menuItemToolsSort };
				// None of the four row items is enabled; DoesNotContain(true, ...) fails if any
				// one of them is.
				Assert.DoesNotContain(true, rowTools.Select(m => m.Enabled));

				// A design given a new keyword from its form; the chart by keyword lists this module's keywords only, shows
				// the chosen one in its title and keeps its info panel in view.
				string keyword = "Geometric " + unique;
				// A new form for Star, filed under Flowers; the keyword is created from the form's
				// keyword link and ticked there before the save.
				tools.menuItemToolsAddEmbroideryDesign.PerformClick();
				IChartView design = module.openChartsManager.currentChart;
				design.currentForm.textBoxName.Text = "Star " + unique;
				design.currentForm.textBoxFileLocation.Text = Path.Combine(DesignFolder(), "Blooms" + unique, "rose" + unique + ".pes");
				CheckedListBox categories = design.currentForm.checkedListBoxEmbroideryDesignCategoryItems;
				categories.SetItemChecked(categories.Items.IndexOf("Flowers"), true);
				// The keyword dialog opened by the form's keyword link gets the new keyword and
				// OK.
				driver.On<KeywordAddEditItemView>(v => { v.textBoxName.Text = keyword; DialogDriver.Press(v, "OK"); });
				design.currentForm.linkLabelEmbroideryDesignKeywords_Click(this, EventArgs.Empty);
				Assert.Equal(0, driver.Pending);
				CheckedListBox keywords = design.currentForm.checkedListBoxEmbroideryDesignKeywords;
				keywords.SetItemChecked(keywords.Items.IndexOf(keyword), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				tools.menuItemToolsViewKeywordDesigns.PerformClick();
				chart = module.openChartsManager.currentChart;
				Assert.Equal(IChartView.ChartTypes.KeywordDesignsChart, chart.CurrentChartType);
				Assert.DoesNotContain(true, rowTools.Select(m => m.Enabled));
				// The keyword chart's info panel combo box lists the keywords to choose from.
				ComboBox keywordBox = chart.currentInfoPanelView.comboBox;
				Assert.Contains(keyword, keywordBox.Items.Cast<string>());
				Assert.DoesNotContain("Beginner", keywordBox.Items.Cast<string>());
				// Before any choice is made, the chart's window title is the combo box's selected
				// entry.
				Assert.Equal(keywordBox.SelectedItem, chart.Text);
				Assert.True(chart.currentInfoPanelView.Left >= 0, "the info panel is in view");
				// Choosing the new keyword sets the info panel's title and fills the links view.
				keywordBox.SelectedItem = keyword;
				Assert.Equal(keyword, chart.currentInfoPanelView.labelChartTitle.Text);
				// The links view holds exactly one control, Star's tile, because Star is the only
				// design with this new keyword.
				Assert.Single(chart.currentLinksView.Controls.Cast<Control>());
			});
		}

		[Fact]
		public void PreferencesAreSavedAndTheDataIsBackedUpFromTheMenus()
		{
			// Created before the suite starts, because the backup dialog is given this folder to
			// write into.
			string backup = Path.Combine(fixture.Root, "backup-" + unique);
			Directory.CreateDirectory(backup);
			run((suite, module, driver) =>
			{
				// The Preferences form, matched by its title; its combo box that lists easyEmbFile
				// is the default-module choice.
				driver.On<Form>(f =>
				{
					ComboBox modules = StartTests.Find<ComboBox>(f).Single(c => c.Items.Contains("easyEmbFile"));
					modules.SelectedItem = "easyEmbFile";
					DialogDriver.Press(f, "OK");
				}, f => f.Text == "Preferences");
				module.fileMenuUtility.menuItemFilePreferences.PerformClick();
				Assert.Equal(0, driver.Pending);
				SystemPreference saved = new SystemPreference();
				saved.LoadByModule(0, true);
				// 2 is the id run starts this module with. It is read back from the system
				// preferences row of module 0.
				Assert.Equal(2, saved.DefaultModuleID);

				// BackupRecoveryForm is matched by its type name, and its one text box takes the
				// folder path.
				driver.On<Form>(f =>
				{
					StartTests.Find<TextBox>(f).Single().Text = backup;
					DialogDriver.Press(f, "OK");
				}, f => f.GetType().Name == "BackupRecoveryForm");
				// The message box shown after the backup gets OK.
				driver.On<Form>(f => DialogDriver.Press(f, "OK"), DialogDriver.IsMessage);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsBackupRecover.PerformClick();
				Assert.Equal(0, driver.Pending);
				// The backup writes .accdb files into the folder given.
				Assert.NotEmpty(Directory.GetFiles(backup, "*.accdb"));
			});
		}

		[Fact]
		public void NodeDeletedFromTheTreeIsBroughtBackByUndoAndRemovedAgainByRedo()
		{
			run((suite, module, driver) =>
			{
				TreeView tree = module.availableDesignsPanelView.currentTreeViewView;
				// Holidays, a root node, is picked for the tree's own delete method.
				tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Holidays");
				// The tree's own removal of the node, which keeps an undo entry.
				module.availableDesignsPanelView.currentTreeViewView.DeleteTreeNode();
				Assert.DoesNotContain("Holidays", tree.Nodes.Cast<TreeNode>().Select(n => n.Text));

				// Undo brings the node back; the tree is fetched from the panel again, so the
				// check sees whatever tree the panel now holds.
				module.editMenuUtility.menuItemEditUndo.PerformClick();
				tree = module.availableDesignsPanelView.currentTreeViewView;
				Assert.Contains("Holidays", tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
				// After an Undo, Redo is offered.
				Assert.True(module.editMenuUtility.menuItemEditRedo.Enabled);

				module.editMenuUtility.menuItemEditRedo.PerformClick();
				// Redo removes the node once more.
				Assert.DoesNotContain("Holidays", module.availableDesignsPanelView.currentTreeViewView.Nodes.Cast<TreeNode>().Select(n => n.Text));
			});
		}

		[Fact]
		public void CategoryIsDeletedByTheDeleteKeyInTheTree()
		{
			run((suite, module, driver) =>
			{
				// Hems is added through Tools > Add Category, so the category deleted here belongs
				// to this test.
				driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = "Hems " + unique; DialogDriver.Press(v, "OK"); });
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsAddCategory.PerformClick();
				// The new category is a root node, picked with SetCurrentRow as a click would pick
				// it.
				TreeNode node = module.availableDesignsPanelView.currentTreeViewView.Nodes.Cast<TreeNode>().Single(n => n.Text == "Hems " + unique);
				module.availableDesignsPanelView.currentTreeViewView.SetCurrentRow(node);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				// The same key-down message as in the design test, Delete, sent through the tree's
				// PreProcessMessage.
				Message key = Message.Create(IntPtr.Zero, 0x100, (IntPtr)Keys.Delete, IntPtr.Zero);
				module.availableDesignsPanelView.currentTreeViewView.PreProcessMessage(ref key);
				Assert.Equal(0, driver.Pending);
				// The category is soft-deleted: its row stays, with CATEGORYITEMISDELETED set.
				Assert.True(Convert.ToBoolean(new CategoryItems().Load().Select("CATEGORYITEMNAME = 'Hems " + unique + "'").Single()["CATEGORYITEMISDELETED"]));
			});
		}

		[Fact]
		public void DesignFormChosenFromTheWindowMenuIsTheOneFileSaveWrites()
		{
			// Both designs point at rose's file, which DesignFolder writes before the suite
			// starts.
			string file = Path.Combine(DesignFolder(), "Blooms" + unique, "rose" + unique + ".pes");
			run((suite, module, driver) =>
			{
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				tools.menuItemToolsAddEmbroideryDesign.PerformClick();
				IChartView kite = module.openChartsManager.currentChart;
				kite.currentForm.textBoxName.Text = "Kite " + unique;
				kite.currentForm.textBoxFileLocation.Text = file;
				// Kite is saved once, so its later description edit is an unsaved change.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				tools.menuItemToolsAddEmbroideryDesign.PerformClick();
				IChartView star = module.openChartsManager.currentChart;
				star.currentForm.textBoxName.Text = "Star " + unique;
				// Star is left new and unsaved; the Save below stores it together with its
				// description.
				star.currentForm.textBoxFileLocation.Text = file;

				// A click in the tree, Window > Kite (the window list activates it) and an edit not saved, Window > Star.
				module.availableDesignsPanelView.currentTreeViewView.Focus();
				// Activate stands in for picking the form from the Window menu.
				kite.Activate();
				kite.currentForm.textBoxDescription.Text = "Two kites";
				star.Activate();
				star.currentForm.textBoxDescription.Text = "Eight points";
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// The Save leaves Star in front, and the stored description proves the Save wrote
				// Star, not Kite.
				Assert.Same(star, suite.ActiveMdiChild);
				Assert.Equal("Eight points", new Designs().Load().Select("DESIGNNAME = 'Star " + unique + "'").Single()["DESIGNDESCRIPTION"].ToString());
				// Kite's edit, still unsaved after Star's save, is not kept when the suite closes.
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
			});
		}

		[Fact]
		public void DesignFormIsPrintedByFilePrintAfterItsPreview()
		{
			run((suite, module, driver) =>
			{
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsAddEmbroideryDesign.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentForm.textBoxName.Text = "Iris " + unique;
				chart.currentForm.textBoxDesignedBy.Text = "A. Designer";
				// Rate picks the first entry whose text is exactly "Good".
				Rate(chart, "Good");

				// Print Preview is opened and closed first, so the Print that follows runs after a
				// preview.
				driver.On<PrintPreviewDialog>(p => p.Close());
				module.fileMenuUtility.menuItemFilePrintPreview.PerformClick();
				// Taken before the Print click; PrintedPage then reads only PDFs written from one
				// second before this time.
				DateTime printed = DateTime.Now;
				// The print dialog, matched by its title, gets OK, which sends the job to the PDF
				// printer whose output PrintedPage reads.
				driver.On<Form>(f => DialogDriver.Press(f, "OK"), f => f.Text == "Print");
				module.fileMenuUtility.menuItemFilePrint.PerformClick();
				Assert.Equal(0, driver.Pending);

				// The PDF printer's page: the header, the fields and, at the foot of the page, the footer.
				string page = PrintedPage(printed, "Iris " + unique);
				Assert.Contains("Embroidery File Chart", page);
				Assert.Contains("A. Designer", page);
				Assert.Contains("Good", page);
				// Page 1 belongs to the footer, so finding it shows the foot of the page was
				// drawn.
				Assert.Contains("Page 1", page);
				// The new design is not kept when the suite closes.
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
			});
		}

		[Fact]
		public void RatingOfASavedDesignShowsWhenItIsOpenedAgainAndStaysThroughTheNextSave()
		{
			run((suite, module, driver) =>
			{
				// Kite is saved by SavedDesign; the rating is then set and stored by a second
				// Save.
				IChartView kite = SavedDesign(module, "Kite " + unique);
				Rate(kite, "Very Good");
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// currentID is the design's id, set by the first save.
				int id = kite.currentForm.currentID;
				int rating = Convert.ToInt32(new Designs().Find(id)["DESIGNRATINGID"]);
				// 0 would mean no rating was stored.
				Assert.NotEqual(0, rating);
				// The form is closed, so the rating shown next comes from the stored row.
				kite.Close();

				// Opened again, as Tools > Edit Embroidery File opens it, changed and saved.
				module.OpenChart((int)IChartView.ChartTypes.EmbroideryDesignChart, id);
				IChartView chart = module.openChartsManager.currentChart;
				Assert.Equal("Very Good", chart.currentForm.comboBoxEmbroideryDesignRating.Text);
				chart.currentForm.textBoxDescription.Text = "Two kites";
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// The description save writes the rating back unchanged.
				Assert.Equal(rating, Convert.ToInt32(new Designs().Find(id)["DESIGNRATINGID"]));
			});
		}

		[Fact]
		public void TheDesignDialogsEditOfARatedDesignShowsItsRating()
		{
			run((suite, module, driver) =>
			{
				IChartView kite = SavedDesign(module, "Kite " + unique);
				Rate(kite, "Very Good");
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				int id = kite.currentForm.currentID;

				// The Designs table's Edit dialog, on the design's row.
				using (EmbroideryDesignAddEditItemView edit = new EmbroideryDesignAddEditItemView(new Designs().Find(id), "Edit", id, suite, module))
				{
					edit.AddEditItemView_Load(edit, EventArgs.Empty);
					// SelectedItem must be the rating's entry, not just matching text.
					Assert.Equal("Very Good", edit.comboBoxEmbroideryDesignRating.SelectedItem);
				}
			});
		}

		[Fact]
		public void DesignAddedOnTheKeywordChartIsStoredByFileSave()
		{
			run((suite, module, driver) =>
			{
				string keyword = "Geometric " + unique;
				IChartView kite = SavedDesign(module, "Kite " + unique);
				// The keyword is created from Kite's form but not ticked, so only the chart's Add
				// below links Kite to it.
				driver.On<KeywordAddEditItemView>(v => { v.textBoxName.Text = keyword; DialogDriver.Press(v, "OK"); });
				kite.currentForm.linkLabelEmbroideryDesignKeywords_Click(this, EventArgs.Empty);

				// Tools > View Designs by Keyword, the keyword chosen, Add, the design picked, OK.
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsViewKeywordDesigns.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentInfoPanelView.comboBox.SelectedItem = keyword;
				// Set by the dialog step while the dialog is up, and read after the Add returns.
				bool okInView = false;
				driver.On<KeywordDesignAddEditItemView>(v =>
				{
					// The picture box must end above OK's top edge, so the preview does not cover
					// OK.
					okInView = v.pictureBox.Bottom < v.buttonOK.Top;
					v.listBoxDesigns.SelectedItem = "Kite " + unique;
					DialogDriver.Press(v, "OK");
				});
				// The chart's Add opens the design list queued above.
				chart.currentInfoPanelView.buttonAdd.PerformClick();
				Assert.Equal(0, driver.Pending);
				Assert.True(okInView, "the preview leaves OK in view");

				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// The keyword's id, found by its name, selects the keyword's designs.
				int keywordID = Convert.ToInt32(new Keywords().Load().Select("KEYWORDNAME = '" + keyword + "'").Single()["KEYWORDID"]);
				// Single: after the Save, Kite is linked to the keyword once.
				Assert.Single(new Designs().LoadByKeyword(keywordID).Select("DESIGNNAME = 'Kite " + unique + "'"));
			});
		}

		[Fact]
		public void DesignAddedOnTheCategoryChartIsStoredByFileSave()
		{
			run((suite, module, driver) =>
			{
				SavedDesign(module, "Kite " + unique);
				TreeView tree = module.availableDesignsPanelView.currentTreeViewView;
				// Flowers is picked in the tree, and its chart is then opened.
				tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Flowers");
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsViewCategoryItemDesigns.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				// Kite is picked from the dialog's design list, then OK.
				driver.On<CategoryItemEmbroideryDesignAddEditItemView>(v => { v.listBoxDesigns.SelectedItem = "Kite " + unique; DialogDriver.Press(v, "OK"); });
				chart.currentInfoPanelView.buttonAdd.PerformClick();
				Assert.Equal(0, driver.Pending);

				// File > Save stores it: the chart has nothing left to save when it closes.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				int flowers = Convert.ToInt32(new CategoryItems().Load().Select("CATEGORYITEMNAME = 'Flowers'").Single()["CATEGORYITEMID"]);
				Assert.Single(new Designs().LoadByCategoryItem(flowers, false).Select("DESIGNNAME = 'Kite " + unique + "'"));
				// After File > Save the chart reports nothing left to save.
				Assert.False(chart.isSaveNeeded());
			});
		}

		[Fact]
		public void ACategoryChartSaveStoresItsLinkAndLeavesWhatTheDesignsFormSavedSinceTheAdd()
		{
			run((suite, module, driver) =>
			{
				IChartView tri = SavedDesign(module, "Tri " + unique);
				// The Flowers chart is opened after Tri is saved, so Tri is in its Add list.
				IChartView chart = CategoryChart(module, "Flowers");
				driver.On<CategoryItemEmbroideryDesignAddEditItemView>(v => { v.listBoxDesigns.SelectedItem = "Tri " + unique; DialogDriver.Press(v, "OK"); });
				// The Add is left unsaved while Tri's form saves.
				chart.currentInfoPanelView.buttonAdd.PerformClick();

				// Tri's form saves a new company while the chart's Add is unsaved; the chart's Save then stores only its link.
				tri.Activate();
				// Only the company changes in Tri's form.
				tri.currentForm.textBoxCompanyName.Text = "Tri Co Z";
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				chart.Activate();
				// With the chart in front, File > Save stores its pending link.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);
				// Tri's company survives the chart's save, and the next check finds its Flowers
				// link (2002) present and not flagged deleted.
				Assert.Equal("Tri Co Z", new Designs().Find(tri.currentForm.currentID)["DESIGNCOMPANYNAME"].ToString());
				Assert.False(Removed(tri.currentForm.currentID, 2002));
			});
		}

		[Fact]
		public void DesignsDeletedByThePanelCloseTheirChangedFormsUnsavedAndLeaveTheOpenCategoryChart()
		{
			run((suite, module, driver) =>
			{
				string[] names = { "Ant " + unique, "Bee " + unique, "Cat " + unique };
				// Three designs, each saved and filed under Flowers by its own form; all the forms
				// stay open.
				IChartView[] forms = names.Select(name => SavedDesign(module, name)).ToArray();
				int[] ids = forms.Select(form => FiledDesign(module, form, "Flowers")).ToArray();
				// The Flowers chart shows the three as tiles when the deletes begin.
				IChartView chart = CategoryChart(module, "Flowers");
				TreeView tree = module.availableDesignsPanelView.currentTreeViewView;

				// The middle, last and first design, each changed in its form, deleted by the panel's Delete.
				foreach (int k in new[] { 1, 2, 0 })
				{
					// An unsaved change that the delete must throw away together with the form.
					forms[k].currentForm.textBoxDesignedBy.Text = "Gone " + unique;
					// Flowers is found and expanded again on each pass, because a delete can
					// rebuild the tree.
					TreeNode flowers = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Flowers");
					flowers.Expand();
					module.availableDesignsPanelView.currentTreeViewView.SetCurrentRow(flowers.Nodes.Cast<TreeNode>().Single(n => n.Text == names[k]));
					driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
					module.availableDesignsPanelView.currentInfoPanelView.buttonDelete.PerformClick();
					Assert.Equal(0, driver.Pending);
					// The changed form is closed and disposed.
					Assert.True(forms[k].IsDisposed);
					// The open category chart drops the deleted design's tile.
					Assert.DoesNotContain(names[k], Tiles(chart));
				}
				// Save All after the deletes: any form that survived would save its Gone designer.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				Assert.All(ids, id => Assert.True(Convert.ToBoolean(new Designs().Find(id)["DESIGNISDELETED"])));
				// No design stored Gone as its designer, so none of the discarded changes was
				// written.
				Assert.All(ids, id => Assert.NotEqual("Gone " + unique, new Designs().Find(id)["DESIGNDESIGNEDBY"].ToString()));
			});
		}

		[Fact]
		public void ToolsDeleteEmbroideryFileDeletesTheDesignPickedInTheTreeWithItsChangedFormInFrontAndWithNoChartOpen()
		{
			run((suite, module, driver) =>
			{
				string[] names = { "Ant " + unique, "Bee " + unique };
				IChartView[] forms = names.Select(name => SavedDesign(module, name)).ToArray();
				// Ant and Bee are saved and filed under Holidays, and their forms stay open.
				int[] ids = forms.Select(form => FiledDesign(module, form, "Holidays")).ToArray();
				// Ant's form is brought to front and closed by File > Close, so Ant is deleted
				// later with no chart open for it.
				forms[0].Activate();
				module.fileMenuUtility.menuItemFileClose.PerformClick();
				// Bee's form is changed and left unsaved, in front for Bee's delete.
				forms[1].currentForm.textBoxCompanyName.Text = "Gone " + unique;
				TreeView tree = module.availableDesignsPanelView.currentTreeViewView;

				// Bee picked in the tree with its changed form in front, then Ant with no chart open: Tools > Delete Embroidery File, Yes.
				foreach (int k in new[] { 1, 0 })
				{
					// Each pass finds and expands Holidays again, picks the design, queues Yes and
					// runs Tools > Delete Embroidery File.
					TreeNode holidays = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Holidays");
					holidays.Expand();
					module.availableDesignsPanelView.currentTreeViewView.SetCurrentRow(holidays.Nodes.Cast<TreeNode>().Single(n => n.Text == names[k]));
					driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
					((ToolsMenu)module.toolsMenuUtility).menuItemToolsDeleteEmbroideryDesign.PerformClick();
					Assert.Equal(0, driver.Pending);
					// Bee's form is closed by its delete; Ant's form was already disposed by File
					// > Close.
					Assert.True(forms[k].IsDisposed);
					// Each design is soft-deleted, whether its changed form was in front or no
					// chart was open.
					Assert.True(Convert.ToBoolean(new Designs().Find(ids[k])["DESIGNISDELETED"]));
				}
			});
		}

		[Fact]
		public void ToolsDeleteEmbroideryFileOnAViewDesignsByCategoryChartTakesTheDesignPickedThereOutOfTheCategory()
		{
			run((suite, module, driver) =>
			{
				string[] names = { "Ant " + unique, "Bee " + unique };
				// Ant and Bee are saved and filed under Flowers through the by-name overload;
				// their ids are kept in that order.
				int[] ids = names.Select(name => FiledDesign(module, name, "Flowers")).ToArray();
				IChartView chart = CategoryChart(module, "Flowers");
				TreeNode flowers = module.availableDesignsPanelView.currentTreeViewView.Nodes.Cast<TreeNode>().Single(n => n.Text == "Flowers");
				flowers.Expand();
				// Ant is picked in the tree.
				module.availableDesignsPanelView.currentTreeViewView.SetCurrentRow(flowers.Nodes.Cast<TreeNode>().Single(n => n.Text == names[0]));

				// Ant picked in the tree, Bee's tile on the chart in front: Tools > Delete Embroidery File, Yes.
				chart.Activate();
				// Bee's tile is picked on the chart, using the links view's own method for a
				// clicked panel.
				chart.currentLinksView.SetCurrentPanel(chart.currentLinksView.Controls.OfType<Panel>().Single(p => p.Name.StartsWith("linkPanel_") && p.Text == names[1]));
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsDeleteEmbroideryDesign.PerformClick();
				Assert.Equal(0, driver.Pending);
				// Only Bee's Flowers link (2002) is flagged removed: the tile on the chart in
				// front wins over the tree's pick.
				Assert.Equal(new[] { false, true }, ids.Select(id => Removed(id, 2002)).ToArray());
				// Neither design is deleted; on a category chart this command only unlinks.
				Assert.All(ids, id => Assert.False(Convert.ToBoolean(new Designs().Find(id)["DESIGNISDELETED"])));
				// Flowers may hold other tests' designs, so the tiles are filtered to these two
				// names, and only Ant's remains.
				Assert.Equal(new[] { names[0] }, Tiles(chart).Where(names.Contains));
			});
		}

		[Fact]
		public void ADesignAddedAgainUnderTheNameOfADeletedOneIsTheOneItsFormSavesAndFilesAndTheTreeShows()
		{
			run((suite, module, driver) =>
			{
				string name = "Cow " + unique;
				// Cow is saved and filed under Holidays, then deleted from the panel; its id is
				// kept to compare with the new design's.
				int deleted = FiledDesign(module, name, "Holidays");
				TreeView tree = module.availableDesignsPanelView.currentTreeViewView;
				TreeNode holidays = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Holidays");
				holidays.Expand();
				// Cow is picked under Holidays and deleted by the panel's Delete, answered Yes.
				module.availableDesignsPanelView.currentTreeViewView.SetCurrentRow(holidays.Nodes.Cast<TreeNode>().Single(n => n.Text == name));
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				module.availableDesignsPanelView.currentInfoPanelView.buttonDelete.PerformClick();

				// Added again by the name with Holidays picked in the tree, then changed and saved again.
				module.availableDesignsPanelView.currentTreeViewView.SetCurrentRow(tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Holidays"));
				// A new design with the same name, made by SavedDesign, then given a designer
				// change that is saved.
				IChartView again = SavedDesign(module, name);
				again.currentForm.textBoxDesignedBy.Text = "B. " + unique;
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				int id = again.currentForm.currentID;
				// The new Cow has an id of its own, not the deleted one's.
				Assert.NotEqual(deleted, id);
				// The designer change is stored on the new row.
				Assert.Equal("B. " + unique, new Designs().Find(id)["DESIGNDESIGNEDBY"].ToString());
				// This test sets no Holidays tick, yet the new Cow is filed once under Holidays
				// (2003); the only step that names Holidays is its pick in the tree before the
				// Add.
				Assert.Single(new Designs().LoadByCategoryItem(2003, false).Select("DESIGNID = " + id));
				holidays = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Holidays");
				holidays.Expand();
				// The Holidays node named Cow carries the new design's row in its Tag, not the
				// deleted one's.
				Assert.Equal(id, Convert.ToInt32(((DataRow)holidays.Nodes.Cast<TreeNode>().Single(n => n.Text == name).Tag)["DESIGNID"]));
			});
		}

		[Fact]
		public void ThePanelsEditOfADesignPickedInTheTreeOpensItsForm()
		{
			run((suite, module, driver) =>
			{
				string[] names = { "Ant " + unique, "Bee " + unique, "Cat " + unique };
				int[] ids = names.Select(name => FiledDesign(module, name, "Holidays")).ToArray();
				// One File > Close per id, each closing the form in front, so no design form stays
				// open.
				Array.ForEach(ids, id => module.fileMenuUtility.menuItemFileClose.PerformClick());
				TreeView tree = module.availableDesignsPanelView.currentTreeViewView;

				// The middle, last and first design picked in the tree, the Available Embroidery Files panel's Edit: its form opens.
				foreach (int k in new[] { 1, 2, 0 })
				{
					TreeNode holidays = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Holidays");
					holidays.Expand();
					// The middle design first, then the last, then the first, each picked fresh
					// after Holidays is expanded again.
					module.availableDesignsPanelView.currentTreeViewView.SetCurrentRow(holidays.Nodes.Cast<TreeNode>().Single(n => n.Text == names[k]));
					// The panel's Edit opens the design that is picked in the tree.
					module.availableDesignsPanelView.currentInfoPanelView.buttonEdit.PerformClick();
					// With the null-conditional reads, a missing chart or form makes the Equal
					// fail instead of throwing.
					Assert.Equal(ids[k], module.openChartsManager.currentChart?.currentForm?.currentID);
				}
			});
		}

		[Fact]
		public void ADesignPanelGivenADefaultNameOverAnEmptyTableTakesTheRowItAdds()
		{
			run((suite, module, driver) =>
			{
				// The info panel is built directly, with zero and null arguments, outside any
				// chart.
				EmbroideryDesignInfoPanelView panel = new EmbroideryDesignInfoPanelView(0, null, null, 0, module);
				// Load(0) serves as the empty table the test's name speaks of; the panel's
				// default-name row is added to it.
				panel.currentDataTable = new Designs().Load(0);
				panel.InitializeCurrentDataRow("Fern " + unique);
				// The panel's current row is the row it added, which is the table's first, and it
				// holds the default name.
				Assert.Same(panel.currentDataTable.Rows[0], panel.currentDataRow);
				Assert.Equal("Fern " + unique, panel.currentDataRow["DESIGNNAME"]);
			});
		}

		[Fact]
		public void LinksStoredByTheCategoryAndKeywordChartsStayThroughTheSaveOfTheDesignsOpenForm()
		{
			run((suite, module, driver) =>
			{
				string keyword = "Geometric " + unique;
				// Star is saved; a keyword is created from its form without a tick, and an unsaved
				// designer change waits in the form.
				IChartView star = SavedDesign(module, "Star " + unique);
				driver.On<KeywordAddEditItemView>(v => { v.textBoxName.Text = keyword; DialogDriver.Press(v, "OK"); });
				star.currentForm.linkLabelEmbroideryDesignKeywords_Click(this, EventArgs.Empty);
				star.currentForm.textBoxDesignedBy.Text = "Ann";

				// Star added to Flowers and to the keyword on their charts, each chart saved by File > Save.
				TreeView tree = module.availableDesignsPanelView.currentTreeViewView;
				tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Flowers");
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsViewCategoryItemDesigns.PerformClick();
				driver.On<CategoryItemEmbroideryDesignAddEditItemView>(v => { v.listBoxDesigns.SelectedItem = "Star " + unique; DialogDriver.Press(v, "OK"); });
				module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd.PerformClick();
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsViewKeywordDesigns.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentInfoPanelView.comboBox.SelectedItem = keyword;
				driver.On<KeywordDesignAddEditItemView>(v => { v.listBoxDesigns.SelectedItem = "Star " + unique; DialogDriver.Press(v, "OK"); });
				chart.currentInfoPanelView.buttonAdd.PerformClick();
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);

				// Star's form shows both ticked and keeps its own edit; its Save keeps both links.
				Assert.Contains("Flowers", star.currentForm.checkedListBoxEmbroideryDesignCategoryItems.CheckedItems.Cast<string>());
				Assert.Contains(keyword, star.currentForm.checkedListBoxEmbroideryDesignKeywords.CheckedItems.Cast<string>());
				// Star's own Save, with its designer edit still pending.
				star.Activate();
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal("Ann", new Designs().Find(star.currentForm.currentID)["DESIGNDESIGNEDBY"].ToString());
				int flowers = Convert.ToInt32(new CategoryItems().Load().Select("CATEGORYITEMNAME = 'Flowers'").Single()["CATEGORYITEMID"]);
				// After the form's Save, Star's Flowers link is live (not flagged deleted).
				Assert.False(Convert.ToBoolean(new Designs().LoadByCategoryItem(flowers, false).Select("DESIGNNAME = 'Star " + unique + "'").Single()["MODULEITEMCATEGORYITEMISDELETED"]));
				int keywordID = Convert.ToInt32(new Keywords().Load().Select("KEYWORDNAME = '" + keyword + "'").Single()["KEYWORDID"]);
				// Its keyword link is live as well.
				Assert.False(Convert.ToBoolean(new Designs().LoadByKeyword(keywordID).Select("DESIGNNAME = 'Star " + unique + "'").Single()["MODULEITEMKEYWORDISDELETED"]));
			});
		}

		[Fact]
		public void DesignedByAndCompanyTypedIntoASavedDesignFormLightSaveAndAreSaved()
		{
			run((suite, module, driver) =>
			{
				// Quill is saved first, so Save stays off until the edits below.
				IChartView quill = SavedDesign(module, "Quill " + unique);
				// Typed, with no click into the boxes.
				quill.currentForm.textBoxDesignedBy.Text = "Tester Quill";
				quill.currentForm.textBoxCompanyName.Text = "Quill Co";
				// Setting Text without a click must mark the form changed and light Save.
				Assert.True(module.fileMenuUtility.menuItemFileSave.Enabled);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				DataRow saved = new Designs().Load().Select("DESIGNNAME = 'Quill " + unique + "'").Single();
				Assert.Equal("Tester Quill", saved["DESIGNDESIGNEDBY"].ToString());
				// Both values are stored.
				Assert.Equal("Quill Co", saved["DESIGNCOMPANYNAME"].ToString());
			});
		}

		[Fact]
		public void FileSaveFollowsAChangedDesignFormBroughtBackFromTheWindowMenu()
		{
			run((suite, module, driver) =>
			{
				// Kite is saved first, then Star, which is in front after its save.
				IChartView kite = SavedDesign(module, "Kite " + unique);
				IChartView star = SavedDesign(module, "Star " + unique);
				// Window > Kite, an edit not saved, Window > Star, Window > Kite.
				kite.Activate();
				kite.currentForm.textBoxDescription.Text = "Two kites";
				star.Activate();
				kite.Activate();
				// Brought back to front after the Window menu trip, Kite with its unsaved change
				// must light Save.
				Assert.True(module.fileMenuUtility.menuItemFileSave.Enabled);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// File > Save wrote Kite, the form in front.
				Assert.Equal("Two kites", new Designs().Load().Select("DESIGNNAME = 'Kite " + unique + "'").Single()["DESIGNDESCRIPTION"].ToString());
			});
		}

		[Fact]
		public void SavingOneDesignFormKeepsTheUnsavedEditsOfAnotherForSaveAll()
		{
			run((suite, module, driver) =>
			{
				IChartView star = SavedDesign(module, "Star " + unique);
				IChartView kite = SavedDesign(module, "Kite " + unique);
				CheckedListBox categories = star.currentForm.checkedListBoxEmbroideryDesignCategoryItems;
				// Star's description is changed and Flowers ticked; neither is saved yet.
				star.currentForm.textBoxDescription.Text = "Eight points";
				categories.SetItemChecked(categories.Items.IndexOf("Flowers"), true);
				// Kite, in front, changed and saved: Star keeps its edits, still to be saved.
				kite.currentForm.textBoxDescription.Text = "Two kites";
				// File > Save acts on Kite, the form in front.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// Star's unsaved tick is still there after Kite's save.
				Assert.Contains("Flowers", categories.CheckedItems.Cast<string>());
				// Save All writes Star's pending description and its Flowers link.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				Assert.Equal("Eight points", new Designs().Find(star.currentForm.currentID)["DESIGNDESCRIPTION"].ToString());
				int flowers = Convert.ToInt32(new CategoryItems().Load().Select("CATEGORYITEMNAME = 'Flowers'").Single()["CATEGORYITEMID"]);
				// Star is filed once under Flowers.
				Assert.Single(new Designs().LoadByCategoryItem(flowers, false).Select("DESIGNNAME = 'Star " + unique + "'"));
			});
		}

		[Fact]
		public void EditCutAndPasteMoveTextBetweenTheBoxesOfTheDesignFormInFront()
		{
			run((suite, module, driver) =>
			{
				IChartView chart = SavedDesign(module, "Quill " + unique);
				// The name box gets the focus and its whole text is selected, so Edit > Cut acts
				// on it.
				chart.currentForm.textBoxName.Focus();
				chart.currentForm.textBoxName.SelectAll();
				module.editMenuUtility.menuItemEditCut.PerformClick();
				// Cut empties the box.
				Assert.Equal("", chart.currentForm.textBoxName.Text);
				// Paste goes into the box that has the focus.
				chart.currentForm.textBoxDesignedBy.Focus();
				module.editMenuUtility.menuItemEditPaste.PerformClick();
				// The cut text lands there.
				Assert.Equal("Quill " + unique, chart.currentForm.textBoxDesignedBy.Text);
				// The emptied name is not kept when the suite closes.
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
			});
		}

		[Fact]
		public void ChangeOnAMaximizedDesignFormLightsTheSaveShownAndSaveStoresIt()
		{
			run((suite, module, driver) =>
			{
				IChartView chart = SavedDesign(module, "Wide " + unique);
				// A maximized chart shows (under Mono) a copy of the suite's menus made when it was maximized.
				chart.WindowState = FormWindowState.Maximized;
				// DoEvents lets the maximize finish before the shown menu is read.
				Application.DoEvents();
				// Form.ActiveMenu is not public, so it is read from the suite by reflection; shown
				// finds a top-level item of that menu by its text, fresh on each call.
				Func<string, MenuItem> shown = text => ((Menu)typeof(Form).GetProperty("ActiveMenu", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(suite, null))
					.MenuItems.Cast<MenuItem>().Single(m => m.Text == text);
				// The change is made after maximizing, so it is the menu copy that is shown which
				// must reflect it.
				chart.currentForm.textBoxDescription.Text = "Full width";
				// The File menu shown, opened as a click opens it, offers Save, and Save stores the change.
				typeof(MenuItem).GetMethod("PerformPopup", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(shown("&File"), null);
				// Save is read from the shown menu, not from the suite's own File menu.
				MenuItem save = shown("&File").MenuItems.Cast<MenuItem>().Single(m => m.Text == "&Save");
				Assert.True(save.Enabled);
				save.PerformClick();
				// The description typed after maximizing is what the Save stored.
				Assert.Equal("Full width", new Designs().Load().Select("DESIGNNAME = 'Wide " + unique + "'").Single()["DESIGNDESCRIPTION"].ToString());
			});
		}

		[Fact]
		public void TheFirstDeleteOnAFreshCategoryChartTakesOutTheDesignPicked()
		{
			run((suite, module, driver) =>
			{
				// Ant and Bee filed under Flowers and Holidays by their forms, so their links' ids are not theirs.
				int[] ids = new[] { "Ant ", "Bee " }.Select(name => FiledDesign(module, name + unique, "Flowers", "Holidays")).ToArray();
				IChartView chart = CategoryChart(module, "Flowers");
				// DeleteTile picks Bee's tile and answers the delete's question with Yes.
				DeleteTile(chart, driver, "Bee " + unique);
				Assert.Equal(0, driver.Pending);

				// Bee's tile goes, Ant's stays; File > Save takes Bee, and only Bee, out of Flowers.
				Assert.DoesNotContain("Bee " + unique, Tiles(chart));
				Assert.Contains("Ant " + unique, Tiles(chart));
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// Ant's Flowers link (2002) stays live, and Bee's is flagged removed.
				Assert.Equal(new[] { false, true }, ids.Select(id => Removed(id, 2002)).ToArray());
			});
		}

		[Fact]
		public void LinksRemovedOnTheCategoryAndKeywordChartsStayRemovedThroughTheSaveOfTheDesignsOpenForm()
		{
			run((suite, module, driver) =>
			{
				string keyword = "Geometric " + unique;
				IChartView cat = SavedDesign(module, "Cat " + unique);
				driver.On<KeywordAddEditItemView>(v => { v.textBoxName.Text = keyword; DialogDriver.Press(v, "OK"); });
				cat.currentForm.linkLabelEmbroideryDesignKeywords_Click(this, EventArgs.Empty);
				CheckedListBox keywords = cat.currentForm.checkedListBoxEmbroideryDesignKeywords;
				keywords.SetItemChecked(keywords.Items.IndexOf(keyword), true);
				// Cat is filed under Flowers and Holidays by its form's Save, which also stores
				// the keyword tick made just before.
				int id = FiledDesign(module, cat, "Flowers", "Holidays");
				// An unsaved designer edit is left waiting in Cat's form.
				cat.currentForm.textBoxDesignedBy.Text = "Ann";

				// Cat taken out of Flowers and off the keyword on their charts, each chart saved by File > Save.
				DeleteTile(CategoryChart(module, "Flowers"), driver, "Cat " + unique);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsViewKeywordDesigns.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentInfoPanelView.comboBox.SelectedItem = keyword;
				DeleteTile(chart, driver, "Cat " + unique);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);

				// Cat's form shows both unticked and keeps its own edit; its Save leaves both links removed.
				Assert.DoesNotContain("Flowers", cat.currentForm.checkedListBoxEmbroideryDesignCategoryItems.CheckedItems.Cast<string>());
				// keywords is the same list object the form shows.
				Assert.DoesNotContain(keyword, keywords.CheckedItems.Cast<string>());
				cat.Activate();
				// Cat's own Save, with its designer edit pending.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal("Ann", new Designs().Find(id)["DESIGNDESIGNEDBY"].ToString());
				// After the form's Save, the Flowers link (2002) is still flagged removed.
				Assert.True(Removed(id, 2002));
				// Cat has exactly one keyword link row, and it is flagged deleted.
				Assert.True(Convert.ToBoolean(new ModuleItemKeywords().LoadByModuleItem(2, id).Rows.Cast<DataRow>().Single()["MODULEITEMKEYWORDISDELETED"]));
			});
		}

		[Fact]
		public void ADesignAddedAgainToACategoryOnItsChartIsStoredInItOnItsOneLink()
		{
			run((suite, module, driver) =>
			{
				IChartView dot = SavedDesign(module, "Dot " + unique);
				// Dot is filed under Holidays by its form before the Flowers chart opens.
				FiledDesign(module, dot, "Holidays");
				// The Flowers chart is open when Dot's form files Dot under Flowers; the chart's Add then finds that link.
				IChartView chart = CategoryChart(module, "Flowers");
				// Dot is filed under Flowers by its form while the Flowers chart is open, and the
				// chart's Add below then finds that link.
				int id = FiledDesign(module, dot, "Flowers");
				driver.On<CategoryItemEmbroideryDesignAddEditItemView>(v => { v.listBoxDesigns.SelectedItem = "Dot " + unique; DialogDriver.Press(v, "OK"); });
				chart.Activate();
				chart.currentInfoPanelView.buttonAdd.PerformClick();
				// The chart's Add is saved.
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				// Taken out on the chart, then added again: stored in Flowers.
				DeleteTile(chart, driver, "Dot " + unique);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// Removed uses Single, so Dot still has exactly one Flowers link row, now flagged.
				Assert.True(Removed(id, 2002));
				driver.On<CategoryItemEmbroideryDesignAddEditItemView>(v => { v.listBoxDesigns.SelectedItem = "Dot " + unique; DialogDriver.Press(v, "OK"); });
				chart.currentInfoPanelView.buttonAdd.PerformClick();
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);
				// Added again and saved: that same single row is live again, and no second row was
				// made.
				Assert.False(Removed(id, 2002));
			});
		}

		[Fact]
		public void AKeywordUntickedInADesignFormStaysUntickedOnReopenAndOnTheKeywordChartAndATickBackKeepsOneLink()
		{
			run((suite, module, driver) =>
			{
				string keyword = "Shiny " + unique;
				// Fox is saved only so that it can be added later on the keyword chart.
				SavedDesign(module, "Fox " + unique);
				IChartView elk = SavedDesign(module, "Elk " + unique);
				driver.On<KeywordAddEditItemView>(v => { v.textBoxName.Text = keyword; DialogDriver.Press(v, "OK"); });
				elk.currentForm.linkLabelEmbroideryDesignKeywords_Click(this, EventArgs.Empty);
				// The keyword's chart is open when Elk's form ticks the keyword, saves, unticks it and saves.
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsViewKeywordDesigns.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentInfoPanelView.comboBox.SelectedItem = keyword;
				elk.Activate();
				CheckedListBox ticks = elk.currentForm.checkedListBoxEmbroideryDesignKeywords;
				// With the keyword chart open, Elk's form ticks the keyword and saves, then
				// unticks it and saves.
				ticks.SetItemChecked(ticks.Items.IndexOf(keyword), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				ticks.SetItemChecked(ticks.Items.IndexOf(keyword), false);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				int id = elk.currentForm.currentID;
				elk.Close();
				// Reopened as Tools > Edit would reopen it, so the ticks come from the database.
				module.OpenChart((int)IChartView.ChartTypes.EmbroideryDesignChart, id);
				elk = module.openChartsManager.currentChart;
				ticks = elk.currentForm.checkedListBoxEmbroideryDesignKeywords;
				// The keyword stays unticked after the reopen.
				Assert.False(ticks.GetItemChecked(ticks.Items.IndexOf(keyword)));

				// Added back on the chart (ticked in the form), unticked in the form again; the chart's next Add and Save
				// lists no Elk and leaves Elk's one link removed.
				driver.On<KeywordDesignAddEditItemView>(v => { v.listBoxDesigns.SelectedItem = "Elk " + unique; DialogDriver.Press(v, "OK"); });
				chart.Activate();
				chart.currentInfoPanelView.buttonAdd.PerformClick();
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// The chart's Add of Elk shows up as a tick in Elk's open form.
				Assert.True(ticks.GetItemChecked(ticks.Items.IndexOf(keyword)));
				// Unticked in the form again and saved with Elk in front.
				ticks.SetItemChecked(ticks.Items.IndexOf(keyword), false);
				elk.Activate();
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// Fox is added on the chart and the chart is saved; this must not bring Elk back.
				driver.On<KeywordDesignAddEditItemView>(v => { v.listBoxDesigns.SelectedItem = "Fox " + unique; DialogDriver.Press(v, "OK"); });
				chart.Activate();
				chart.currentInfoPanelView.buttonAdd.PerformClick();
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);
				// No tile for Elk on the chart.
				Assert.DoesNotContain("Elk " + unique, Tiles(chart));
				// Elk has one keyword link row, and it is flagged deleted.
				Assert.True(Convert.ToBoolean(new ModuleItemKeywords().LoadByModuleItem(2, id).Rows.Cast<DataRow>().Single()["MODULEITEMKEYWORDISDELETED"]));
			});
		}

		[Fact]
		public void ADesignTakenOutOfACategoryByItsFormAndPutBackByAnEarlierOpenedCategoryChartKeepsOneLinkAndItsFormsUntickTakesItOut()
		{
			run((suite, module, driver) =>
			{
				// The Flowers chart has Yak taken out, unsaved, when Gnu's form files Gnu under Holidays and takes it out
				// again; the chart then puts Gnu into Holidays and saves (a second link beside the one taken out).
				string name = "Gnu " + unique;
				IChartView gnu = SavedDesign(module, name);
				// Yak is filed under Flowers, so the Flowers chart has a tile to take out.
				FiledDesign(module, "Yak " + unique, "Flowers");
				IChartView chart = CategoryChart(module, "Flowers");
				// Yak's tile is deleted on the chart and left unsaved.
				DeleteTile(chart, driver, "Yak " + unique);
				// Gnu is filed under Holidays by its form.
				int id = FiledDesign(module, gnu, "Holidays");
				CheckedListBox ticks = gnu.currentForm.checkedListBoxEmbroideryDesignCategoryItems;
				ticks.SetItemChecked(ticks.Items.IndexOf("Holidays"), false);
				// Holidays is unticked in Gnu's form and saved.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				chart.Activate();
				// The same chart is switched to Holidays through its combo box before Gnu is
				// added.
				chart.currentInfoPanelView.comboBox.SelectedItem = "Holidays";
				driver.On<CategoryItemEmbroideryDesignAddEditItemView>(v => { v.listBoxDesigns.SelectedItem = name; DialogDriver.Press(v, "OK"); });
				chart.currentInfoPanelView.buttonAdd.PerformClick();
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// Counts Gnu's live Holidays (2003) links, freshly on every call.
				Func<int> links = () => new ModuleItemCategoryItems().LoadByModuleItem(2, id).Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = 2003 AND MODULEITEMCATEGORYITEMISDELETED = false").Length;

				// Gnu's form saved with a new designer keeps one live link; its untick leaves none, and ticked again it
				// shows once under Holidays.
				gnu.Activate();
				gnu.currentForm.textBoxDesignedBy.Text = "C. " + unique;
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// Gnu's form, saved with a new designer, leaves exactly one live Holidays link.
				Assert.Equal(1, links());
				ticks.SetItemChecked(ticks.Items.IndexOf("Holidays"), false);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// Its untick and Save leave none.
				Assert.Equal(0, links());
				ticks.SetItemChecked(ticks.Items.IndexOf("Holidays"), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);
				TreeNode holidays = module.availableDesignsPanelView.currentTreeViewView.Nodes.Cast<TreeNode>().Single(n => n.Text == "Holidays");
				holidays.Expand();
				// Ticked again and saved, Gnu shows once under Holidays.
				Assert.Single(holidays.Nodes.Cast<TreeNode>(), n => n.Text == name);
			});
		}

		[Fact]
		public void ADesignAddedAgainUnderTheNameOfADeletedOneIsTheOneTheCategoryAndKeywordChartsAddsLink()
		{
			run((suite, module, driver) =>
			{
				string name = "Moon " + unique, keyword = "Geometric " + unique;
				// Moon is saved and filed under Holidays; its id is the one deleted below.
				int deleted = FiledDesign(module, name, "Holidays");
				TreeView tree = module.availableDesignsPanelView.currentTreeViewView;
				TreeNode holidays = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Holidays");
				holidays.Expand();
				module.availableDesignsPanelView.currentTreeViewView.SetCurrentRow(holidays.Nodes.Cast<TreeNode>().Single(n => n.Text == name));
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsDeleteEmbroideryDesign.PerformClick();
				// Holidays is picked before the new Moon is added.
				module.availableDesignsPanelView.currentTreeViewView.SetCurrentRow(tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Holidays"));
				IChartView again = SavedDesign(module, name);
				// The new Moon's id.
				int id = again.currentForm.currentID;
				driver.On<KeywordAddEditItemView>(v => { v.textBoxName.Text = keyword; DialogDriver.Press(v, "OK"); });
				// The keyword is created from the new Moon's form without a tick, and the form is
				// then closed by File > Close.
				again.currentForm.linkLabelEmbroideryDesignKeywords_Click(this, EventArgs.Empty);
				module.fileMenuUtility.menuItemFileClose.PerformClick();

				// View Designs By Category > Flowers and View Designs By Keyword > the keyword: Add of the name, File > Save each.
				IChartView chart = CategoryChart(module, "Flowers");
				driver.On<CategoryItemEmbroideryDesignAddEditItemView>(v => { v.listBoxDesigns.SelectedItem = name; DialogDriver.Press(v, "OK"); });
				chart.currentInfoPanelView.buttonAdd.PerformClick();
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsViewKeywordDesigns.PerformClick();
				chart = module.openChartsManager.currentChart;
				chart.currentInfoPanelView.comboBox.SelectedItem = keyword;
				driver.On<KeywordDesignAddEditItemView>(v => { v.listBoxDesigns.SelectedItem = name; DialogDriver.Press(v, "OK"); });
				chart.currentInfoPanelView.buttonAdd.PerformClick();
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);

				// Both links go to the design added again.
				Func<int, string> links = design => new ModuleItemCategoryItems().LoadByModuleItem(2, design)
					.Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = 2002 AND MODULEITEMCATEGORYITEMISDELETED = false").Length + ","
					+ new ModuleItemKeywords().LoadByModuleItem(2, design).Select("MODULEITEMKEYWORDISDELETED = false").Length;
				// Traced: the new Moon has one live link of each, "1,1", and the deleted Moon has
				// none, "0,0".
				Assert.Equal("1,1 0,0", links(id) + " " + links(deleted));
			});
		}

		[Fact]
		public void LinksAddedOnTheCategoryAndKeywordChartsBeforeADesignFormsSaveAreStoredBesideTheFormsLinks()
		{
			run((suite, module, driver) =>
			{
				string keyword = "Geometric " + unique;
				// Tri is filed under Animals by its form.
				int tri = FiledDesign(module, "Tri " + unique, "Animals");
				IChartView square = SavedDesign(module, "Square " + unique);
				IChartView moon = SavedDesign(module, "Moon " + unique);
				FiledDesign(module, moon, "Holidays");
				driver.On<KeywordAddEditItemView>(v => { v.textBoxName.Text = keyword; DialogDriver.Press(v, "OK"); });
				square.currentForm.linkLabelEmbroideryDesignKeywords_Click(this, EventArgs.Empty);
				// Square is filed under Holidays after its form has created the keyword; Moon was
				// filed under Holidays just before.
				FiledDesign(module, square, "Holidays");

				// Tri and Moon added on the Flowers chart and Tri on the keyword's chart, not saved; Square's form files
				// Square under Animals and the keyword, and Moon's form Moon under Flowers, each saved; then File > Save All.
				IChartView chart = CategoryChart(module, "Flowers");
				// Tri and Moon are added on the Flowers chart, both left unsaved.
				foreach (string name in new[] { "Tri " + unique, "Moon " + unique })
				{
					driver.On<CategoryItemEmbroideryDesignAddEditItemView>(v => { v.listBoxDesigns.SelectedItem = name; DialogDriver.Press(v, "OK"); });
					chart.currentInfoPanelView.buttonAdd.PerformClick();
				}
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsViewKeywordDesigns.PerformClick();
				chart = module.openChartsManager.currentChart;
				chart.currentInfoPanelView.comboBox.SelectedItem = keyword;
				driver.On<KeywordDesignAddEditItemView>(v => { v.listBoxDesigns.SelectedItem = "Tri " + unique; DialogDriver.Press(v, "OK"); });
				// Tri is added on the keyword chart, left unsaved.
				chart.currentInfoPanelView.buttonAdd.PerformClick();
				CheckedListBox keywords = square.currentForm.checkedListBoxEmbroideryDesignKeywords;
				// Square's form ticks the keyword and files Square under Animals; Moon's form then
				// files Moon under Flowers, each with its own Save.
				keywords.SetItemChecked(keywords.Items.IndexOf(keyword), true);
				FiledDesign(module, square, "Animals");
				FiledDesign(module, moon, "Flowers");
				// Save All stores the charts' pending Adds.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				Assert.Equal(0, driver.Pending);

				// Each link is stored in a row of its own, Moon's in Flowers once.
				Func<int, int, int> links = (design, categoryItem) => new ModuleItemCategoryItems().LoadByModuleItem(2, design)
					.Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = " + categoryItem + " AND MODULEITEMCATEGORYITEMISDELETED = false").Length;
				Func<int, int> keywordLinks = design => new ModuleItemKeywords().LoadByModuleItem(2, design).Select("MODULEITEMKEYWORDISDELETED = false").Length;
				int squareID = square.currentForm.currentID, moonID = moon.currentForm.currentID;
				// Square has one live Animals (2001) link and one keyword link, Tri one Flowers
				// (2002) link and one keyword link, and Moon one Flowers link, though both its
				// form and the chart added it.
				Assert.Equal(new[] { 1, 1, 1, 1, 1 }, new[] { links(squareID, 2001), keywordLinks(squareID), links(tri, 2002), keywordLinks(tri), links(moonID, 2002) });
			});
		}

		[Fact]
		public void ToolsDeleteEmbroideryFileAfterATileClickOnAViewDesignsByCategoryChartActsOnTheTileWhereTheTreeHadTheFocus()
		{
			run((suite, module, driver) =>
			{
				string[] names = { "Ant " + unique, "Bee " + unique };
				// Ant and Bee are filed under Flowers, and the Flowers chart is then opened.
				int[] ids = names.Select(name => FiledDesign(module, name, "Flowers")).ToArray();
				IChartView chart = CategoryChart(module, "Flowers");
				TreeView tree = module.availableDesignsPanelView.currentTreeViewView;
				TreeNode flowers = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Flowers");
				flowers.Expand();
				// Ant is picked in the tree, and the tree is given the focus.
				module.availableDesignsPanelView.currentTreeViewView.SetCurrentRow(flowers.Nodes.Cast<TreeNode>().Single(n => n.Text == names[0]));
				tree.Focus();

				// Bee's tile clicked on the chart, then Tools > Delete Embroidery File picked with the mouse over the panel, Yes.
				Panel tile = chart.currentLinksView.Controls.OfType<Panel>().Single(p => p.Name.StartsWith("linkPanel_") && p.Text == names[1]);
				// Control.OnClick is protected, so it is invoked by reflection, raising the tile's
				// Click as a mouse click would.
				typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tile, new object[] { EventArgs.Empty });
				// The mouse pointer is placed over the tree, as when Tools is picked with the
				// pointer over the panel.
				Cursor.Position = tree.PointToScreen(new Point(10, 10));
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsDeleteEmbroideryDesign.PerformClick();
				Assert.Equal(0, driver.Pending);
				// Bee's link, the clicked tile's, is removed, and Ant's is kept.
				Assert.Equal(new[] { false, true }, ids.Select(id => Removed(id, 2002)).ToArray());
				// Neither design is deleted.
				Assert.All(ids, id => Assert.False(Convert.ToBoolean(new Designs().Find(id)["DESIGNISDELETED"])));
			});
		}

		[Fact]
		public void StoredDesignsListedUnderACategoryLineOfAnImportedTextFileAreFiledUnderThatCategory()
		{
			run((suite, module, driver) =>
			{
				string[] names = { "Ant " + unique, "Bee " + unique, "Cat " + unique };
				IChartView[] forms = names.Select(name => SavedDesign(module, name)).ToArray();
				foreach (IChartView form in forms)
				{
					// Each design gets a PES file of its own in Root, named after it, with 20
					// stitches, and its form's location is set to it; FiledDesign below saves that
					// location.
					form.currentForm.textBoxFileLocation.Text = Path.Combine(fixture.Root, form.currentForm.textBoxName.Text + ".pes");
					File.WriteAllBytes(form.currentForm.textBoxFileLocation.Text, Pes(form.currentForm.textBoxName.Text, 20));
				}
				// All three are filed under Flowers by their forms.
				int[] ids = forms.Select(form => FiledDesign(module, form, "Flowers")).ToArray();

				// File > Import of a text list: the Holidays line, then the three designs' lines.
				ImportList(module, driver, new[] { "Holidays" }.Concat(forms.Select(ListLine)).ToArray());
				// Each design is now filed once under Holidays (2003).
				Assert.All(ids, id => Assert.Single(new Designs().LoadByCategoryItem(2003, false).Select("DESIGNID = " + id)));
				// Load(name) yields one distinct id per name, so the list lines added no second
				// design.
				Assert.All(names, name => Assert.Single(new Designs().Load(name).Rows.Cast<DataRow>().Select(r => r["DESIGNID"]).Distinct()));
				TreeNode holidays = module.availableDesignsPanelView.currentTreeViewView.Nodes.Cast<TreeNode>().Single(n => n.Text == "Holidays");
				holidays.Expand();
				// Assert.Subset takes the superset first: all three names are among Holidays'
				// children.
				Assert.Subset(holidays.Nodes.Cast<TreeNode>().Select(n => n.Text).ToHashSet(), names.ToHashSet());
			});
		}

		[Fact]
		public void AnOpenDesignFormShowsTheCategoryFileImportFiledItUnderAndItsSaveKeepsItBesideItsOwnTick()
		{
			run((suite, module, driver) =>
			{
				IChartView wren = SavedDesign(module, "Wren " + unique);
				// Wren is saved and filed under Flowers; the untick of Animals and Holidays below
				// is left unsaved.
				int id = FiledDesign(module, wren, "Flowers");
				CheckedListBox ticks = wren.currentForm.checkedListBoxEmbroideryDesignCategoryItems;
				ticks.SetItemChecked(ticks.Items.IndexOf("Animals"), false);
				ticks.SetItemChecked(ticks.Items.IndexOf("Holidays"), false);

				// Wren's form has Animals unticked, not saved, when File > Import files Wren under Holidays; then File > Save.
				ImportList(module, driver, "Holidays", ListLine(wren));
				// After the import the form shows Flowers and Holidays ticked, in list order.
				Assert.Equal(new[] { "Flowers", "Holidays" }, ticks.CheckedItems.Cast<string>());
				// The form still counts as changed.
				Assert.True(wren.currentForm.IsDirty);
				wren.Activate();
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);
				// The live links, sorted by category id, are Flowers (2002) and Holidays (2003).
				Assert.Equal("2002,2003", string.Join(",", new ModuleItemCategoryItems().LoadByModuleItem(2, id)
					.Select("MODULEITEMCATEGORYITEMISDELETED = false", "MODULEITEMCATEGORYITEMCATEGORYITEMID").Select(r => r["MODULEITEMCATEGORYITEMCATEGORYITEMID"])));
			});
		}

		[Fact]
		public void TheKeywordChartShowsTheDesignItsAddPutsOnAndNoLongerTheOneItsDeleteTakesOffAlsoAfterFileSave()
		{
			run((suite, module, driver) =>
			{
				string keyword = "Round " + unique, ant = "Ant " + unique, bee = "Bee " + unique;
				IChartView design = SavedDesign(module, ant);
				driver.On<KeywordAddEditItemView>(v => { v.textBoxName.Text = keyword; DialogDriver.Press(v, "OK"); });
				design.currentForm.linkLabelEmbroideryDesignKeywords_Click(this, EventArgs.Empty);
				CheckedListBox keywords = design.currentForm.checkedListBoxEmbroideryDesignKeywords;
				keywords.SetItemChecked(keywords.Items.IndexOf(keyword), true);
				FiledDesign(module, design, "Flowers");
				// Ant has the new keyword ticked and is filed under Flowers; Bee is saved and
				// filed under Flowers but has no keyword.
				FiledDesign(module, bee, "Flowers");

				// View Designs by Keyword on the keyword: Add of Bee, then Delete of Ant's tile, then File > Save.
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsViewKeywordDesigns.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentInfoPanelView.comboBox.SelectedItem = keyword;
				driver.On<KeywordDesignAddEditItemView>(v => { v.listBoxDesigns.SelectedItem = bee; DialogDriver.Press(v, "OK"); });
				chart.currentInfoPanelView.buttonAdd.PerformClick();
				// Sorted, so the check does not depend on the order of the tiles.
				Assert.Equal(new[] { ant, bee }, Tiles(chart).OrderBy(t => t));
				DeleteTile(chart, driver, ant);
				// Ant's tile goes at once.
				Assert.Equal(new[] { bee }, Tiles(chart));
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);
				// It stays gone after File > Save.
				Assert.Equal(new[] { bee }, Tiles(chart));
			});
		}

		[Fact]
		public void TheEditOfTheCategoryAndKeywordChartsOpensTheFormOfTheDesignPickedThere()
		{
			run((suite, module, driver) =>
			{
				string keyword = "Wing " + unique, owl = "Owl " + unique;
				IChartView design = SavedDesign(module, owl);
				driver.On<KeywordAddEditItemView>(v => { v.textBoxName.Text = keyword; DialogDriver.Press(v, "OK"); });
				design.currentForm.linkLabelEmbroideryDesignKeywords_Click(this, EventArgs.Empty);
				CheckedListBox keywords = design.currentForm.checkedListBoxEmbroideryDesignKeywords;
				keywords.SetItemChecked(keywords.Items.IndexOf(keyword), true);
				// Owl is filed under Flowers with the keyword ticked; File > Close then closes its
				// form, so Edit must open it again.
				int id = FiledDesign(module, design, "Flowers");
				module.fileMenuUtility.menuItemFileClose.PerformClick();

				IChartView byCategory = CategoryChart(module, "Flowers");
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsViewKeywordDesigns.PerformClick();
				IChartView byKeyword = module.openChartsManager.currentChart;
				byKeyword.currentInfoPanelView.comboBox.SelectedItem = keyword;

				// The design's tile picked on each chart, as a click picks it, and the chart's Edit.
				foreach (IChartView chart in new[] { byKeyword, byCategory })
				{
					chart.Activate();
					chart.currentLinksView.SetCurrentPanel(chart.currentLinksView.Controls.OfType<Panel>().Single(p => p.Name.StartsWith("linkPanel_") && p.Text == owl));
					// Picking a tile enables the chart's Edit.
					Assert.True(chart.currentInfoPanelView.buttonEdit.Enabled);
					chart.currentInfoPanelView.buttonEdit.PerformClick();
					// The form that opens is Owl's.
					Assert.Equal(id, module.openChartsManager.currentChart?.currentForm?.currentID);
					// Closes the form Edit opened, so the next pass has to open it again.
					module.fileMenuUtility.menuItemFileClose.PerformClick();
				}
				// The two charts, which ask to be saved when the suite closes, are not saved.
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage).On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
			});
		}

		/// <summary>
		/// The text (pdftotext) of the newest PDF that the PDF printer (cups-pdf) has written since the time given into the
		/// printing user's PDF folder (in the passwd home, whatever HOME says) and that holds the text given; waits for it.
		/// </summary>
		internal static string PrintedPage(DateTime since, string text)
		{
			// The process's real uid is the first number on the Uid line of /proc/self/status.
			string uid = File.ReadAllLines("/proc/self/status").First(l => l.StartsWith("Uid:")).Split(new[] { '\t', ' ' }, StringSplitOptions.RemoveEmptyEntries)[1];
			// In /etc/passwd the third field is the uid and the sixth the home folder; the first
			// entry with this uid is taken.
			string home = File.ReadAllLines("/etc/passwd").Select(l => l.Split(':')).First(p => p.Length > 5 && p[2] == uid)[5];
			string folder = Path.Combine(home, "PDF");
			// Up to 120 tries, half a second apart, so about a minute of waiting in all.
			for (int i = 0; i < 120; i++)
			{
				System.Threading.Thread.Sleep(500);
				// The folder need not exist until the PDF printer writes into it.
				string[] pdfs = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.pdf") : new string[0];
				// Only files written from one second before since count, newest first; the
				// one-second slack covers a file time rounded down below since.
				foreach (string pdf in pdfs.Where(f => File.GetLastWriteTime(f) >= since.AddSeconds(-1)).OrderByDescending(File.GetLastWriteTime))
				{
					// -layout keeps the page's layout in the text, and "-" sends the text to
					// standard output.
					ProcessStartInfo start = new ProcessStartInfo("pdftotext", "-layout \"" + pdf + "\" -");
					start.UseShellExecute = false;
					start.RedirectStandardOutput = true;
					// Read as UTF-8, so the ligature character arrives as one char, which the next
					// line replaces.
					start.StandardOutputEncoding = System.Text.Encoding.UTF8;
					using (Process pdftotext = Process.Start(start))
					{
						// The font sets "ff" of a random id as one ligature, which pdftotext gives as U+FB00 or, where
						// the glyph is drawn from a Type 3 font of its own, as that font's first code, 1.
						string page = pdftotext.StandardOutput.ReadToEnd().Replace("\uFB00", "ff").Replace("\u0001", "ff");
						pdftotext.WaitForExit();
						// Several recent PDFs may be present; the first one that holds the text
						// given is the page wanted.
						if (page.Contains(text))
						{
							return page;
						}
					}
				}
			}
			// No matching PDF arrived within the wait.
			throw new Xunit.Sdk.XunitException("No PDF holding \"" + text + "\" came into " + folder);
		}

		private void run(Action<FormeasySuite, EmbFileModule, DialogDriver> job)
		{
			// 2 is easyEmbFile's module id, as listed in StartTests.
			ModuleJobs.Run(fixture, 2, job);
		}

		/// <summary>A design form opened by Tools > Add Embroidery File, given a name and a design file and saved.</summary>
		private IChartView SavedDesign(EmbFileModule module, string name)
		{
			((ToolsMenu)module.toolsMenuUtility).menuItemToolsAddEmbroideryDesign.PerformClick();
			// The new form is the current chart right after Add.
			IChartView chart = module.openChartsManager.currentChart;
			chart.currentForm.textBoxName.Text = name;
			// Every saved design points at rose's file, which DesignFolder writes again, at the
			// same path, on each call.
			chart.currentForm.textBoxFileLocation.Text = Path.Combine(DesignFolder(), "Blooms" + unique, "rose" + unique + ".pes");
			// The returned form stays open and saved, with currentID set.
			module.fileMenuUtility.menuItemFileSave.PerformClick();
			return chart;
		}

		/// <summary>A design saved by SavedDesign, then filed by its form under the category items given; its id.</summary>
		private int FiledDesign(EmbFileModule module, string name, params string[] categoryItems)
		{
			// Saves first, then files, so two saves in all.
			return FiledDesign(module, SavedDesign(module, name), categoryItems);
		}

		/// <summary>The design form brought to the front, the category items given ticked and File > Save; its id.</summary>
		private static int FiledDesign(EmbFileModule module, IChartView design, params string[] categoryItems)
		{
			// Brought to front so that File > Save saves this form and not another.
			design.Activate();
			CheckedListBox ticks = design.currentForm.checkedListBoxEmbroideryDesignCategoryItems;
			// Ticks are only added, and existing ones stay. A name not in the list makes IndexOf
			// return -1, and SetItemChecked then throws.
			Array.ForEach(categoryItems, item => ticks.SetItemChecked(ticks.Items.IndexOf(item), true));
			module.fileMenuUtility.menuItemFileSave.PerformClick();
			return design.currentForm.currentID;
		}

		/// <summary>Tools > View Designs By Category with the category item picked in the tree.</summary>
		private static IChartView CategoryChart(EmbFileModule module, string categoryItem)
		{
			TreeView tree = module.availableDesignsPanelView.currentTreeViewView;
			// Only root nodes are searched.
			tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == categoryItem);
			((ToolsMenu)module.toolsMenuUtility).menuItemToolsViewCategoryItemDesigns.PerformClick();
			// The chart just opened is the current one.
			return module.openChartsManager.currentChart;
		}

		/// <summary>The titles of the design tiles a chart shows.</summary>
		private static string[] Tiles(IChartView chart)
		{
			// The tiles are the links view's child panels named linkPanel_...; each panel's Text
			// is the design name.
			return chart.currentLinksView.Controls.OfType<Panel>().Where(p => p.Name.StartsWith("linkPanel_")).Select(p => p.Text).ToArray();
		}

		/// <summary>File > Import (in the Pro edition) of a text list of the lines given, written for it.</summary>
		private void ImportList(EmbFileModule module, DialogDriver driver, params string[] lines)
		{
			// One list file per test instance, which each call overwrites.
			string list = Path.Combine(fixture.Root, "list-" + unique + ".txt");
			File.WriteAllLines(list, lines);
			// Import is a Pro item, so the module is switched to Pro first.
			pro(module);
			driver.On<ImportWizardForm>(w =>
			{
				w.radioButtonSourceType_FromFile.Checked = true;
				w.buttonNext.PerformClick();
				w.textBoxFileName.Text = list;
				w.buttonNext.PerformClick();
				w.BeginInvoke((Action)w.buttonNext.PerformClick);
			});
			module.fileMenuUtility.menuItemFileImport.PerformClick();
			// The import runs inside the click, and 0 pending shows the wizard was answered.
			Assert.Equal(0, driver.Pending);
		}

		/// <summary>File > Import (in the Pro edition) of the folder given, with the formats the wizard offers.</summary>
		private static void ImportFolder(EmbFileModule module, DialogDriver driver, string folder)
		{
			// The same pages as the folder import test, without checking the PES tick.
			driver.On<ImportWizardForm>(w =>
			{
				w.radioButtonSourceType_FromFolder.Checked = true;
				w.buttonNext.PerformClick();
				w.textBoxFolderName.Text = folder;
				w.buttonNext.PerformClick();
				w.buttonNext.PerformClick();
				w.BeginInvoke((Action)w.buttonNext.PerformClick);
			});
			module.fileMenuUtility.menuItemFileImport.PerformClick();
			Assert.Equal(0, driver.Pending);
		}

		/// <summary>A text list's line of the design form's design: name, file location, stitch count and empty fields.</summary>
		private static string ListLine(IChartView design)
		{
			// 11 comma-separated fields: name, location, 20, two zeros and six empty fields. With
			// the name "Ant 1a2b3c" at "/r/Ant 1a2b3c.pes" the line is "Ant 1a2b3c,/r/Ant
			// 1a2b3c.pes,20,0,0,,,,,,".
			return design.currentForm.textBoxName.Text + "," + design.currentForm.textBoxFileLocation.Text + ",20,0,0,,,,,,";
		}

		/// <summary>The design's tile picked on the chart, as a click picks it, and its info panel's Delete answered Yes.</summary>
		private static void DeleteTile(IChartView chart, DialogDriver driver, string name)
		{
			// Single: exactly one tile of that name must be shown. The Yes is queued before
			// Delete, and the callers check Pending afterwards.
			chart.currentLinksView.SetCurrentPanel(chart.currentLinksView.Controls.OfType<Panel>().Single(p => p.Name.StartsWith("linkPanel_") && p.Text == name));
			driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
			chart.currentInfoPanelView.buttonDelete.PerformClick();
		}

		/// <summary>Whether the design's one stored link to the category item is flagged deleted.</summary>
		private static bool Removed(int design, int categoryItem)
		{
			// Single: the design must have exactly one link row to that category item, live or
			// flagged; none or two make it throw.
			return Convert.ToBoolean(new ModuleItemCategoryItems().LoadByModuleItem(2, design)
				.Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = " + categoryItem).Single()["MODULEITEMCATEGORYITEMISDELETED"]);
		}

		/// <summary>The design form's rating set to the first entry of the name given, as chosen in its list.</summary>
		private static void Rate(IChartView chart, string rating)
		{
			ComboBox ratings = chart.currentForm.comboBoxEmbroideryDesignRating;
			// IndexOf matches the first entry whose text is exactly the rating; a missing name
			// gives -1, which leaves no entry selected.
			ratings.SelectedIndex = ratings.Items.Cast<object>().Select(i => i.ToString()).ToList().IndexOf(rating);
		}

		/// <summary>The module in the Pro edition, as the shell sets it for a Pro licence, its menus set anew.</summary>
		private static void pro(EmbFileModule module)
		{
			// The mode number is set first, and EnableMenuItems then reads it to decide which menu
			// items to enable.
			module.currentModeNumber = (int)IChartView.Mode.Pro;
			module.EnableMenuItems();
		}

		/// <summary>
		/// A folder of designs: Blooms{unique}/rose{unique}.pes (20 stitches) and tulip{unique}.pes (30 stitches).
		/// </summary>
		private string DesignFolder()
		{
			// Called many times per test; each call rewrites the same two files at the same paths,
			// so the paths stored in designs stay valid.
			string folder = Path.Combine(fixture.Root, "designs-" + unique);
			Directory.CreateDirectory(Path.Combine(folder, "Blooms" + unique));
			File.WriteAllBytes(Path.Combine(folder, "Blooms" + unique, "rose" + unique + ".pes"), Pes("rose" + unique, 20));
			File.WriteAllBytes(Path.Combine(folder, "Blooms" + unique, "tulip" + unique + ".pes"), Pes("tulip" + unique, 30));
			return folder;
		}

		/// <summary>
		/// A PES file holding only its PEC section: stitches of 3 mm steps right, 6 mm up and down, the first half in PEC
		/// colour 5, the rest in colour 2.
		/// </summary>
		internal static byte[] Pes(string name, int stitches)
		{
			// The PEC section is built first, as a separate stream that is appended after the PES
			// header.
			MemoryStream pec = new MemoryStream();
			// The label is "LA:" plus the name, padded or cut to 19 characters, then a carriage
			// return: 20 bytes. For "rose1a2b3c" that is 13 characters of text and six spaces.
			Write(pec, Encoding.ASCII.GetBytes(("LA:" + name).PadRight(19).Substring(0, 19) + "\r"));
			while (pec.Length < 48) pec.WriteByte(0x20);
			// Written at offset 48, after space padding; the section is then padded with spaces to
			// 532 bytes, where the stitches begin.
			Write(pec, new byte[] { 1, 5, 2 });
			while (pec.Length < 532) pec.WriteByte(0x20);
			// Two bytes per stitch: the first is always 30, and the second alternates between 60
			// and 68 (0x80 - 60).
			for (int i = 0; i < stitches; i++)
			{
				// Written once, just before stitch stitches / 2, counting from 0: for 20 stitches,
				// before the eleventh.
				if (i == stitches / 2) Write(pec, new byte[] { 0xFE, 0xB0, 0x02 });
				Write(pec, new byte[] { 30, (byte)(i % 2 == 0 ? 60 : 0x80 - 60) });
			}
			// One end byte closes the stitch list. For 20 stitches the section is 532 + 40 + 3 + 1
			// = 576 bytes.
			pec.WriteByte(0xFF);

			MemoryStream pes = new MemoryStream();
			Write(pes, Encoding.ASCII.GetBytes("#PES0001"));
			// The header is 8 + 4 + 10 = 22 bytes, so 22 is where the PEC section starts in the
			// file.
			Write(pes, BitConverter.GetBytes(22));
			Write(pes, new byte[10]);
			Write(pes, pec.ToArray());
			// For 20 stitches the whole file is 22 + 576 = 598 bytes.
			return pes.ToArray();
		}

		private static void Write(Stream stream, byte[] bytes)
		{
			stream.Write(bytes, 0, bytes.Length);
		}

		[Fact]
		public void BothLinesOfATwoLineDescriptionArePrinted()
		{
			run((suite, module, driver) =>
			{
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsAddEmbroideryDesign.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentForm.textBoxName.Text = "Iris " + unique;
				// A description of two lines joined by the platform's newline.
				chart.currentForm.textBoxDescription.Text = "First line" + Environment.NewLine + "Second line";

				// Taken just before Print, so only PDFs from this print, with a second's slack,
				// are read.
				DateTime printed = DateTime.Now;
				driver.On<Form>(f => DialogDriver.Press(f, "OK"), f => f.Text == "Print");
				module.fileMenuUtility.menuItemFilePrint.PerformClick();
				Assert.Equal(0, driver.Pending);

				string page = PrintedPage(printed, "Iris " + unique);
				Assert.Contains("First line", page);
				// Both lines must reach the page, the second as well as the first.
				Assert.Contains("Second line", page);
				// The unsaved new design's question at closing is answered No, so it is not kept.
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
			});
		}

		[Fact]
		public void ACompanyNameWithACommaStaysOneFieldOfItsDesignsLineInTheExportedCatalogue()
		{
			string file = Path.Combine(fixture.Root, "comma-" + unique + ".csv");
			run((suite, module, driver) =>
			{
				IChartView design = SavedDesign(module, "Comma " + unique);
				// A company name with a comma, stored by FiledDesign's Save together with the
				// Flowers tick.
				design.currentForm.textBoxCompanyName.Text = "Stitch, Inc";
				FiledDesign(module, design, "Flowers");
				pro(module);
				driver.On<ExportWizardForm>(w =>
				{
					w.textBoxFileName.Text = file;
					w.radioButtonFileType_CSV.Checked = true;
					w.buttonNext.PerformClick();
					w.BeginInvoke((Action)w.buttonNext.PerformClick);
				});
				module.fileMenuUtility.menuItemFileExport.PerformClick();
				Assert.Equal(0, driver.Pending);
				// The design's line is found by its name followed by the first comma.
				string line = File.ReadAllLines(file).First(l => l.StartsWith("Comma " + unique + ","));
				// The company field is quoted, so its comma does not split it.
				Assert.Contains(",\"Stitch, Inc\",", line);
			});
		}

		[Fact]
		public void ACategoryChartPrintedOnPagesNarrowerThanATileComesToAnEnd()
		{
			run((suite, module, driver) =>
			{
				FiledDesign(module, "Aster " + unique, "Flowers");
				FiledDesign(module, "Daisy " + unique, "Flowers");
				IChartView chart = CategoryChart(module, "Flowers");
				// A page 1.5 inches wide: no 64-pixel tile fits between its margins.
				PageSettings narrow = new PageSettings();
				// PaperSize is in hundredths of an inch: 150 is 1.5 inches wide and 1100 is 11
				// inches tall.
				narrow.PaperSize = new PaperSize("Narrow", 150, 1100);
				int pages = 0;
				PrintPageEventArgs args;
				using (Bitmap bitmap = new Bitmap(150, 1100))
				using (Graphics graphics = Graphics.FromImage(bitmap))
				{
					// New event arguments for every page, as a print job passes them; the loop
					// stops once HasMorePages is false, or after 50 pages.
					do
					{
						args = new PrintPageEventArgs(graphics, new Rectangle(0, 0, 150, 1100), new Rectangle(0, 0, 150, 1100), narrow);
						// The links view's own print routine is called directly, with the trailing
						// arguments null.
						chart.currentLinksView.Print(this, args, null, null, null, null);
					} while (args.HasMorePages && ++pages < 50);
				}
				// Traced: if every page set HasMorePages, pages reaches 50, the loop ends with it
				// still true, and the check fails.
				Assert.False(args.HasMorePages, "the print job ends");
			});
		}

		[Fact]
		public void LinksTheFolderAndKeywordPanelsControllersAddAndTakeAwayAreStoredAtTheirSave()
		{
			run((suite, module, driver) =>
			{
				// The controllers of the designs by category item and by keyword charts, made as their panels make them, link
				// design 1 to a category item and to a keyword of ids no other link has, Save; then take the links away, Save.
				int folder = 900000 + new Random().Next(99999);
				int keyword = folder + 1;
				// The two controllers are built directly, with no chart or panel shown.
				var folders = new QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.InfoPanelController.CategoryItemDesignsInfoPanelController(null, module, 0, 0);
				var keywords = new QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.InfoPanelController.KeywordDesignsInfoPanelController(null, module, 0, 0);
				// LoadComboBox is given a throwaway combo box for each controller.
				folders.LoadComboBox(new System.Windows.Forms.ComboBox());
				keywords.LoadComboBox(new System.Windows.Forms.ComboBox());
				// stored gives "c,k ": design 1's live links to the new category item, then to the
				// new keyword.
				Func<string> stored = () => new ModuleItemCategoryItems().LoadByModuleItem(2, 1).Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = " + folder + " AND MODULEITEMCATEGORYITEMISDELETED = false").Length + ","
					+ new ModuleItemKeywords().LoadByModuleItem(2, 1).Select("MODULEITEMKEYWORDKEYWORDID = " + keyword + " AND MODULEITEMKEYWORDISDELETED = false").Length + " ";
				string seen = "";
				// The first pass adds and saves; the second deletes and saves.
				foreach (bool adding in new[] { true, false })
				{
					// Each pass reloads design 1's link tables, so the second pass works on the
					// rows the first one stored.
					folders.currentDataTable = new ModuleItemCategoryItems().LoadByModuleItem(2, 1);
					keywords.currentDataTable = new ModuleItemKeywords().LoadByModuleItem(2, 1);
					// && stops at the first false, so a failing category Add or Delete skips the
					// keyword call, and the string shows False.
					seen += (adding ? folders.Add(folder, 1) && keywords.Add(keyword, 1) : folders.Delete(folder, 1) && keywords.Delete(keyword, 1)) + ",";
					seen += (folders.Save() && keywords.Save()) + ",";
					seen += stored();
				}
				// The links go again, for the other jobs: their folder and keyword are stored nowhere.
				fixture.RunOnUserDatabase("DELETE FROM MODULEITEMCATEGORYITEM WHERE MODULEITEMCATEGORYITEMCATEGORYITEMID = @id", "@id", folder);
				fixture.RunOnUserDatabase("DELETE FROM MODULEITEMKEYWORD WHERE MODULEITEMKEYWORDKEYWORDID = @id", "@id", keyword);
				// Traced: the add pass gives "True,True,1,1 " and the delete pass "True,True,0,0
				// ".
				Assert.Equal("True,True,1,1 True,True,0,0 ", seen);
			});
		}
	}
}
