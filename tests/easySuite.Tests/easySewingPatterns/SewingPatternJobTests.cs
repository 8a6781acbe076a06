/*
 * Drives the sewing-pattern module of the suite through its menus, panel buttons, grids and
 * dialogs the way a user would, then checks the outcome by reading the module's data classes, the
 * user database through direct SQL, or the files a job writes. Most tests hand a job to run, which
 * starts the suite on module 19 through ModuleJobs and gives the job the main form, the module and
 * a DialogDriver. Modal dialogs are answered by handlers queued on that driver with On before the
 * action that shows them. A driver.Pending of zero, read afterwards, confirms the queued handlers
 * were met. All tests share the collection fixture's databases and folder, so each names what it
 * adds with its own suffix, and a few restore what they change in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easySewingPatterns;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.MenuUtility;
using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.ChartView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.ImageViewerView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.ImportWizard;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.InfoPanelView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.PictureView;
using QuanoLix.easySuite.Tests.Database;
using QuanoLix.easySuite.Tests.Shell;
using Xunit;

namespace QuanoLix.easySuite.Tests.easySewingPatterns
{
	/// <summary>
	/// easySewingPatterns' jobs as a user runs them: the suite starts on the module (as a trial) and the module's menu
	/// items, panel buttons and dialogs are used on its tree and charts, on databases made from schema/*.sql; what a
	/// job saves is read back through the module's data classes, and the files it writes are read.
	/// </summary>
	[Collection("Database")]
	public class SewingPatternJobTests
	{
		/// <summary>
		/// Shared by every test class in the xUnit Database collection, which also keeps these
		/// tests from running in parallel with each other. It supplies Root for the files the jobs
		/// write, the user database path that userRows reads, and RunOnUserDatabase for direct SQL.
		/// </summary>
		private readonly DatabaseFixture fixture;
		/// <summary>
		/// xUnit builds a new instance for each test, so each test gets its own six hex characters,
		/// the start of a dash-free Guid such as "3fa85f". Suffixing names with them keeps rows
		/// that other tests left in the shared databases from matching this test's Select and
		/// Single lookups.
		/// </summary>
		private readonly string unique = Guid.NewGuid().ToString("N").Substring(0, 6);

		/// <summary>
		/// xUnit passes the collection's single fixture instance to each new instance of this
		/// class.
		/// </summary>
		public SewingPatternJobTests(DatabaseFixture fixture)
		{
			this.fixture = fixture;
		}

		[Fact]
		public void PatternIsAddedFromANewChartFiledInTheTreeAndDeleted()
		{
			// One job through the whole life of a pattern. The seeded sample is checked in the
			// tree and another chart is edited without saving. Then a new pattern is created,
			// filed, saved and deleted, all inside the module that run starts.
			run((suite, module, driver) =>
			{
				// The tree's root nodes are folders and their children are pattern nodes; every
				// lookup here goes by a node's Text.
				TreeView tree = module.availableSewingPatternsPanelView.currentTreeViewView;
				// Single fails unless exactly one root node has this text, so a duplicate folder
				// name would fail here as well as a missing one.
				TreeNode mine = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "My Sewing Patterns");
				Assert.Contains("Sample pattern", mine.Nodes.Cast<TreeNode>().Select(n => n.Text));

				// A pattern's chart brought forward over another chart is the current one, and its Number typed
				// alone marks it changed (the change isn't kept).
				module.OpenChart(1901);
				// Kept before the Keywords table opens, so the test can later check that this same
				// chart object becomes current again.
				IChartView sample = module.openChartsManager.currentChart;
				MenuItem keywords = ((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesKeywords;
				systemTable(module, keywords);
				// Opening the table makes it the current chart, which puts the sample chart behind
				// it.
				Assert.NotSame(sample, module.openChartsManager.currentChart);
				// Only Activate and one pass of the message loop are used here, unlike
				// bringForward, which also calls Form_Activated by hand. This checks that
				// activation alone updates openChartsManager.currentChart.
				sample.Activate();
				Application.DoEvents();
				Assert.Same(sample, module.openChartsManager.currentChart);
				// The number box is the only field touched. IsDirty and an enabled Save item show
				// that the form noticed the change, and the change is then left unsaved.
				sample.currentForm.textBoxNumber.Text = "0002";
				Assert.True(sample.currentForm.IsDirty);
				Assert.True(module.fileMenuUtility.menuItemFileSave.Enabled);
				// A second click on the ticked Keywords item closes that table; systemTable guards
				// against the same toggle.
				keywords.PerformClick();

				// File > New opens a blank pattern chart and makes it current, so the currentChart
				// read next is that new chart.
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				Assert.IsType<SewingPatternChartView>(chart);
				chart.currentForm.textBoxNumber.Text = "B-" + unique;
				chart.currentForm.textBoxName.Text = "Bias Skirt " + unique;
				chart.currentForm.comboBoxSewingPatternManufacturer.SelectedItem = "Independent Designer";
				CheckedListBox categories = chart.currentForm.checkedListBoxSewingPatternCategoryItems;
				// IndexOf gives -1 when Skirts is not listed, and SetItemChecked then throws
				// ArgumentOutOfRangeException. A missing category therefore fails the test right
				// here rather than later.
				categories.SetItemChecked(categories.Items.IndexOf("Skirts"), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				// The saved pattern keeps its maker and its folder, also in the chart that stays open.
				DataRow saved = new SewingPatterns().Load().Select("SEWINGPATTERNNAME = 'Bias Skirt " + unique + "'").Single();
				// The saved row is found by its unique name through SewingPatterns.Load, and
				// Single fails if the Save stored none or two. Its id is then compared with what
				// the open chart shows.
				int id = Convert.ToInt32(saved["SEWINGPATTERNID"]);
				// 1901 is the maker id the test expects for Independent Designer, the maker picked
				// above; later jobs rely on the same pairing.
				Assert.Equal(1901, Convert.ToInt32(saved["SEWINGPATTERNMANUFACTURERID"]));
				// The info panel of the chart that is still open now carries the id the Save gave
				// the new row.
				Assert.Equal(id, chart.currentInfoPanelView.currentID);
				Assert.Contains("Skirts", chart.currentForm.checkedListBoxSewingPatternCategoryItems.CheckedItems.Cast<object>().Select(o => o.ToString()));
				// Read from the same tree object as before the Save, so the new node must appear
				// without the tree being fetched again.
				TreeNode skirts = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Skirts");
				Assert.Single(skirts.Nodes.Cast<TreeNode>(), n => n.Text == "Bias Skirt " + unique);

				// Deleting it from its chart asks first, flags it deleted and takes it off the tree.
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				// The Delete button's Click handler is called directly with the test as sender,
				// the same path a click on the button takes.
				chart.currentInfoPanelView.buttonDelete_Click(this, EventArgs.Empty);
				// No handler is left pending, which shows that the confirmation really opened and
				// was answered Yes.
				Assert.Equal(0, driver.Pending);
				// Deleting only sets a flag: Find still returns the row, with
				// SEWINGPATTERNISDELETED true.
				Assert.True(Convert.ToBoolean(new SewingPatterns().Find(id)["SEWINGPATTERNISDELETED"]));
				Assert.DoesNotContain(skirts.Nodes.Cast<TreeNode>(), n => n.Text == "Bias Skirt " + unique);
				// Queued last for a Save question that comes after this point, for instance when
				// the job's open charts are closed. It is answered No, so the sample chart's
				// unsaved number 0002 is never stored.
				driver.On<Form>(f => DialogDriver.Press(f, "No"), f => DialogDriver.IsMessage(f) && f.Text == "Save");
			});
		}

		[Fact]
		public void ToolsEditSewingPatternWithNoChartOpenOpensThePatternPickedInTheTree()
		{
			run((suite, module, driver) =>
			{
				// With no chart open, Tools > Edit SewingPattern has no chart to act on, so it
				// must take its pattern from the tree's selection.
				Assert.Null(module.openChartsManager.currentChart);
				TreeView tree = module.availableSewingPatternsPanelView.currentTreeViewView;
				// Sample pattern may appear under more than one folder, so First takes any node of
				// that text whose Tag carries id 1901. The Tag is the pattern's DataRow, and the
				// cast throws if a node of that name holds something else.
				tree.SelectedNode = nodes(tree.Nodes).First(n => n.Text == "Sample pattern" && Convert.ToInt32(((DataRow)n.Tag)["SEWINGPATTERNID"]) == 1901);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsEditSewingPattern.PerformClick();
				Assert.IsType<SewingPatternChartView>(module.openChartsManager.currentChart);
				// The opened form's currentID is the id of the pattern it shows, so it must be the
				// one picked in the tree.
				Assert.Equal(1901, module.openChartsManager.currentChart.currentForm.currentID);
			});
		}

		[Fact]
		public void ToolsAddSewingPatternWithNoChartOpenOpensANewPatternInTheCategoryPicked()
		{
			run((suite, module, driver) =>
			{
				Assert.Null(module.openChartsManager.currentChart);
				TreeView tree = module.availableSewingPatternsPanelView.currentTreeViewView;
				// A root folder node is picked, not a pattern, so the Tools item has a category to
				// start the new pattern in.
				tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Skirts");
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsAddSewingPattern.PerformClick();
				Assert.IsType<SewingPatternChartView>(module.openChartsManager.currentChart);
				// CheckedItems.Contains compares the folder strings, so Skirts must already be
				// ticked on the new form before any save.
				Assert.True(module.openChartsManager.currentChart.currentForm.checkedListBoxSewingPatternCategoryItems.CheckedItems.Contains("Skirts"));
				// The new form stays unsaved; this handler answers its Save question No when the
				// form is closed after the job.
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
			});
		}

		[Fact]
		public void ToolsDeleteSewingPatternWithNoChartOpenAsksAboutThePatternPickedInTheTree()
		{
			run((suite, module, driver) =>
			{
				Assert.Null(module.openChartsManager.currentChart);
				TreeView tree = module.availableSewingPatternsPanelView.currentTreeViewView;
				// The same lookup as in the Edit job: the Sample pattern node whose Tag row has id
				// 1901.
				tree.SelectedNode = nodes(tree.Nodes).First(n => n.Text == "Sample pattern" && Convert.ToInt32(((DataRow)n.Tag)["SEWINGPATTERNID"]) == 1901);
				string asked = null;
				// The handler copies the question's text before pressing No, so nothing is deleted
				// and the test can check which pattern the question named.
				driver.On<Form>(f => { asked = JobsTests.MessageText(f); DialogDriver.Press(f, "No"); }, DialogDriver.IsMessage);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsDeleteSewingPattern.PerformClick();
				// If no message box opened, asked stays null and this assertion fails.
				Assert.Contains("Sample pattern", asked);
			});
		}

		[Fact]
		public void ToolsDeleteAfterASaveThatReloadsTheTreeAsksAboutNoPatternNotShownPicked()
		{
			run((suite, module, driver) =>
			{
				// A new pattern is filed in Dresses and saved, so the tree shows it and it can be
				// picked.
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentForm.textBoxNumber.Text = "S-" + unique;
				chart.currentForm.textBoxName.Text = "Shift " + unique;
				CheckedListBox categories = chart.currentForm.checkedListBoxSewingPatternCategoryItems;
				categories.SetItemChecked(categories.Items.IndexOf("Dresses"), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				TreeView tree = module.availableSewingPatternsPanelView.currentTreeViewView;
				// nodes searches every level of the tree; Single fails if the Save left the
				// pattern under no node or under several.
				tree.SelectedNode = nodes(tree.Nodes).Single(n => n.Text == "Shift " + unique);
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				// systemTable opens the CategoryItems table. Its Save, further on, is the one that
				// rebuilds the tree.
				IChartView table = systemTable(module, tools.menuItemToolsSystemTablesCategoryItems);
				// The Add puts a blank row, in Added state, into the grid's table.
				table.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// Exactly one row is in Added state, the row just added; the rows loaded from
				// storage stay Unchanged.
				DataRowView added = table.currentGrid.CurrentDataView.Cast<DataRowView>().Single(r => r.Row.RowState == DataRowState.Added);
				// The name is set through the DataRowView and committed with EndEdit, so the row
				// holds it before File > Save runs with the table current.
				added["CATEGORYITEMNAME"] = "Coats " + unique;
				added.EndEdit();
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				// The Save builds the tree anew, with no node picked: Tools > Delete SewingPattern asks about none.
				string asked = null;
				driver.On<Form>(f => { asked = JobsTests.MessageText(f); DialogDriver.Press(f, "No"); }, DialogDriver.IsMessage);
				tools.menuItemToolsDeleteSewingPattern.PerformClick();
				// asked remains null only if no message box opened, which leaves the queued
				// handler unused.
				Assert.Null(asked);
			});
		}

		[Fact]
		public void PicturesAreAddedInThePictureFormPagedInTheViewerAndRemoved()
		{
			// Two 40 by 30 pixel PNG files are written into the fixture's folder before the module
			// starts, so the picture form has real files to load.
			string front = Path.Combine(fixture.Root, "front-" + unique + ".png");
			string back = Path.Combine(fixture.Root, "back-" + unique + ".png");
			foreach (string file in new[] { front, back })
			{
				// The using block disposes each bitmap as soon as it is saved, which releases the
				// file before the module reads it.
				using (Bitmap bitmap = new Bitmap(40, 30))
				{
					bitmap.Save(file, System.Drawing.Imaging.ImageFormat.Png);
				}
			}

			run((suite, module, driver) =>
			{
				// A new pattern: its pictures are kept under the id it takes when saved.
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentForm.textBoxNumber.Text = "P-" + unique;
				chart.currentForm.textBoxName.Text = "Pinafore " + unique;
				CheckedListBox categories = chart.currentForm.checkedListBoxSewingPatternCategoryItems;
				categories.SetItemChecked(categories.Items.IndexOf("Dresses"), true);
				// Assert.IsType both checks the panel's type and casts it, giving access to its
				// picture controls.
				SewingPatternInfoPanelView panel = Assert.IsType<SewingPatternInfoPanelView>(chart.currentInfoPanelView);
				// With no picture on the new pattern the Enlarge link is disabled; it is checked
				// again once two pictures are on.
				Assert.False(panel.linkLabelEnlargePicture.Enabled);

				// Edit Image: the pictures are put on the form's list as its Add and Browse do with the
				// files a user picks (the open-file dialog itself is left out), then OK.
				driver.On<PictureForm>(f =>
				{
					// This instance serves only for its field-name constants and for GetNextID.
					ModuleItemImages rows = new ModuleItemImages();
					foreach (string file in new[] { front, back })
					{
						DataRow row = f.moduleItemImagesDataTable.NewRow();
						// GetNextID is asked against the form's own table, which already holds the
						// first row by the time the second row is numbered.
						row[rows.FIELD_MODULEITEMIMAGEID] = rows.GetNextID(f.moduleItemImagesDataTable);
						// currentModuleID and the form's currentModuleItemID tie each picture to
						// this module and to the item the form was opened for.
						row[rows.FIELD_MODULEITEMIMAGEMODULEID] = module.currentModuleID;
						row[rows.FIELD_MODULEITEMIMAGEMODULEITEMID] = f.currentModuleItemID;
						// The picture is kept by its full file path, and this same path string is
						// what the stored rows are later compared with.
						row[rows.FIELD_MODULEITEMIMAGEIMAGEFILENAME] = file;
						// An empty embedded image leaves the picture to be read from its file.
						row[rows.FIELD_MODULEITEMIMAGEEMBEDDEDIMAGE] = "";
						// LastUpdated is written as text in the current culture's date format.
						row[rows.FIELD_MODULEITEMIMAGELASTUPDATED] = DateTime.Now.ToString();
						// 0 marks the picture row as live, not deleted.
						row[rows.FIELD_MODULEITEMIMAGEISDELETED] = 0;
						f.moduleItemImagesDataTable.Rows.Add(row);
					}
					// SetImage shows the first row's picture in the form's picture box; the next
					// assertion checks it before OK closes the form.
					f.SetImage(0, true);
					Assert.NotNull(f.pictureBoxDesignImage.Image);
					DialogDriver.Press(f, "OK");
				});
				// Edit opens the picture form modally, and the queued handler fills it and presses
				// OK before this call returns.
				panel.buttonEdit_Click(this, EventArgs.Empty);
				Assert.Equal(0, driver.Pending);
				// After OK the panel shows the first picture. Enlarge and Next are then enabled,
				// since two pictures are on the pattern.
				Assert.NotNull(panel.pictureBoxDesignImage.Image);
				Assert.True(panel.linkLabelEnlargePicture.Enabled);
				Assert.True(panel.buttonNextImage.Enabled);
				// The pictures count as a change, so Save is enabled although no field of the form
				// was typed into.
				Assert.True(module.fileMenuUtility.menuItemFileSave.Enabled);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// Only after the Save does the panel carry the id the new pattern was given; 0
				// would mean it has none.
				int id = chart.currentInfoPanelView.currentID;
				Assert.NotEqual(0, id);
				ModuleItemImages images = new ModuleItemImages();
				// 19 is the module id that run starts and that these jobs use throughout. The
				// stored file names must come back front first, then back, the order in which they
				// were added.
				Assert.Equal(new[] { front, back }, new ModuleItemImages().LoadByModuleItem(19, id).Rows.Cast<DataRow>()
					.Select(r => r[images.FIELD_MODULEITEMIMAGEIMAGEFILENAME].ToString()).ToArray());

				// OpenImageViewer shows a viewer window without blocking, so the window is found
				// among Application.OpenForms; Single fails if an earlier viewer is still open.
				panel.OpenImageViewer();
				ImageViewerForm viewer = Application.OpenForms.OfType<ImageViewerForm>().Single();
				// StartTests.Find gathers the viewer's picture boxes, and First fails unless at
				// least one of them shows an image.
				Assert.NotNull(StartTests.Find<PictureBox>(viewer).First(p => p.Image != null).Image);
				// The close link's handler is called directly. The message-loop pass lets the
				// close finish before IsDisposed is read.
				viewer.linkLabelCloseWindow_Click(this, EventArgs.Empty);
				Application.DoEvents();
				Assert.True(viewer.IsDisposed);

				// Remove takes the picture shown (the first) off the pattern.
				driver.On<PictureForm>(f => { DialogDriver.Press(f, "Remove"); DialogDriver.Press(f, "OK"); });
				panel.buttonEdit_Click(this, EventArgs.Empty);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// The removed picture's row is still loaded, found by its path, but with its
				// deleted flag set.
				DataRow removed = new ModuleItemImages().LoadByModuleItem(19, id).Select(images.FIELD_MODULEITEMIMAGEIMAGEFILENAME + " = '" + front + "'").Single();
				Assert.True(Convert.ToBoolean(removed[images.FIELD_MODULEITEMIMAGEISDELETED]));
			});
		}

		[Fact]
		public void ListEntriesAreAddedAndTheInventoryExportedAndImportedBackThroughTheWizards()
		{
			// The export target and the import file built from it, both suffixed so that other
			// jobs' files never clash with them.
			string export = Path.Combine(fixture.Root, "inventory-" + unique + ".csv");
			string import = Path.Combine(fixture.Root, "import-" + unique + ".csv");
			// Set by the last import-wizard handler to the texts of the labels visible on the
			// final page, and read after the wizard has closed.
			string[] finalPage = null;
			// A nameless folder beside the others (the Manufacturers grid's Add once made one).
			CategoryItems folders = new CategoryItems();
			// Load returns the whole category table; Add appends a row to it and Save stores it.
			// The && makes the Save run only when the Add succeeded.
			DataTable folderTable = folders.Load();
			Assert.True(folders.Add(folderTable, 1901, "", "", 0, DateTime.Now, "", "") && folders.Save(folderTable));
			// Its id is kept as text for the SQL check near the end. Single fails if another
			// folder without a name is already stored.
			string nameless = new CategoryItems().Load().Select("CATEGORYITEMNAME = ''").Single()["CATEGORYITEMID"].ToString();
			run((suite, module, driver) =>
			{
				ViewMenu view = (ViewMenu)module.viewMenuUtility;
				// View > My Inventory opens the inventory chart and makes it current.
				view.menuItemViewMyInventorySewingPattern.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				Assert.IsType<MyInventorySewingPatternChartView>(chart);
				// The info panel's combo starts on the first list, My Sewing Patterns.
				Assert.Equal("My Sewing Patterns", chart.currentInfoPanelView.comboBox.SelectedItem.ToString());

				// The entry dialog is given a maker, a pattern and amount 3; the amount is what
				// finds the stored entry afterwards.
				driver.On<MyInventorySewingPatternAddEditItemView>(v =>
				{
					v.comboBoxSewingPatternManufacturer.SelectedItem = "Independent Designer";
					v.comboBoxSewingPattern.SelectedItem = "Sample pattern";
					v.numericUpDownAmount.Value = 3;
					DialogDriver.Press(v, "OK");
				});
				// Add opens the entry dialog modally, and the queued handler fills it and presses
				// OK.
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				Assert.Equal(0, driver.Pending);
				// No File > Save comes between the Add and this read, so the entry is stored by
				// the dialog's OK alone. Single fails unless exactly one entry has amount 3.
				DataRow entry = new MyInventorySewingPatterns().Load().Select("MYINVENTORYSEWINGPATTERNAMOUNT = 3").Single();
				// 1901 is the list id the test expects for My Sewing Patterns, the list shown in
				// the combo.
				Assert.Equal(1901, Convert.ToInt32(entry["MYINVENTORYSEWINGPATTERNMYINVENTORYLISTID"]));

				// File > Export writes the inventory; the file names the pattern, its maker and its list.
				driver.On<Form>(f =>
				{
					// The export wizard, matched by its type name, has a single text box, which
					// takes the path before Export runs. The message box shown after the export is
					// answered OK by the handler chained next.
					StartTests.Find<TextBox>(f).Single().Text = export;
					DialogDriver.Press(f, "Export");
				}, f => f.GetType().Name == "ExportWizardForm").On<Form>(f => DialogDriver.Press(f, "OK"), DialogDriver.IsMessage);
				module.fileMenuUtility.menuItemFileExport.PerformClick();
				Assert.Equal(0, driver.Pending);
				string[] lines = File.ReadAllLines(export);
				// The first line must begin with the U+FEFF byte-order mark, followed by these
				// first five column names in this order.
				Assert.StartsWith("\uFEFFAMOUNT,DESCRIPTION,LASTUPDATED,SEWINGPATTERNNUMBER,SEWINGPATTERNNAME", lines[0]);
				// A data line for the entry must have amount 3 first, the sample pattern's number
				// and name side by side, and the list name somewhere after them.
				Assert.Contains(lines, l => l.StartsWith("3,") && l.Contains(",0001,Sample pattern,") && l.Contains(",My Sewing Patterns,"));

				// File > Import of the same file naming a pattern the program lacks brings the pattern in,
				// on the same list and in the same folder; its maker gets a folder of its own.
				// A second row names another new pattern of the same maker, its folder field empty; neither row has a rating of its own.
				File.WriteAllLines(import, lines.Select(l => l.Replace(",0001,Sample pattern,", ",T-" + unique + ",Tunic " + unique + ","))
					.Concat(lines.Skip(1).Where(l => l.Contains(",0001,Sample pattern,")).Select(l => string.Join(",", l.Replace(",0001,Sample pattern,", ",V-" + unique + ",Vest " + unique + ",").Split(',').Select((f, i) => i == 30 ? "" : f)))));
				// My Inventory is the source chosen first; Next leads to the file, Next imports it.
				driver.On<ImportWizardForm>(w => w.buttonNext.PerformClick())
					.On<ImportWizardForm>(w => { w.textBoxFileName.Text = import; w.buttonNext.PerformClick(); }, w => onPage(w, "Click Next to import the file."))
					.On<ImportWizardForm>(w =>
					{
						// Reached only on the page whose Next button reads Finish once the
						// ampersand of its access key is stripped. Only the texts of visible
						// labels are kept.
						finalPage = StartTests.Find<Label>(w).Where(l => l.Visible).Select(l => l.Text).ToArray();
						// On that last page Next is the Finish button, and pressing it closes the
						// wizard.
						w.buttonNext.PerformClick();
					}, w => w.buttonNext.Text.Replace("&", "") == "Finish");
				// The import runs while the three handlers, queued in page order, answer each
				// wizard page. The two handlers with predicates match only on their own page.
				module.fileMenuUtility.menuItemFileImport.PerformClick();
				Assert.Equal(0, driver.Pending);
				// finalPage holds the visible label texts of the wizard's last page.
				Assert.Contains("Congratulations, your file has been successfully imported.", finalPage);
				SewingPatterns sewingPatterns = new SewingPatterns();
				// Tunic exists only because of the import. It is found by its unique name and must
				// keep the number the file gave it.
				DataRow tunic = sewingPatterns.Load().Select("SEWINGPATTERNNAME = 'Tunic " + unique + "'").Single();
				Assert.Equal("T-" + unique, tunic["SEWINGPATTERNNUMBER"].ToString());
				// The imported entry refers to Tunic's id and sits on list 1901, the same list as
				// the entry that was exported.
				DataRow imported = new MyInventorySewingPatterns().Load().Select("MYINVENTORYSEWINGPATTERNSEWINGPATTERNID = " + tunic["SEWINGPATTERNID"]).Single();
				Assert.Equal(1901, Convert.ToInt32(imported["MYINVENTORYSEWINGPATTERNMYINVENTORYLISTID"]));
				// LoadByCategoryItem(1901) lists the patterns filed under category 1901, and Tunic
				// must be among them exactly once.
				Assert.Single(sewingPatterns.LoadByCategoryItem(1901).Select("SEWINGPATTERNID = " + tunic["SEWINGPATTERNID"]));
				// The maker named in the file has one folder with its name, not one folder per
				// imported row.
				Assert.Single(new CategoryItems().Load().Select("CATEGORYITEMNAME = 'Independent Designer'"));
				// No nameless rating, and no link to a folder that isn't there or has no name.
				Assert.Equal("", userRows("SELECT RATINGID FROM RATING JOIN MODULERATING ON MODULERATINGRATINGID = RATINGID WHERE MODULERATINGMODULEID = 19 AND RATINGNAME = ''"));
				// Looks for links of module 19 to category id 0 or to the nameless folder made
				// before the job. The Vest row, with its empty folder field, must produce neither.
				Assert.Equal("", userRows("SELECT MODULEITEMCATEGORYITEMID FROM MODULEITEMCATEGORYITEM WHERE MODULEITEMCATEGORYITEMMODULEID = 19 AND MODULEITEMCATEGORYITEMCATEGORYITEMID IN (0, " + nameless + ")"));

				// The wish list takes an entry the same way.
				view.menuItemViewMyWishListSewingPattern.PerformClick();
				// The wish list chart becomes current in place of the inventory chart.
				chart = module.openChartsManager.currentChart;
				Assert.IsType<MyWishListSewingPatternChartView>(chart);
				// The same kind of dialog for the wish list, this time with amount 2.
				driver.On<MyWishListSewingPatternAddEditItemView>(v =>
				{
					v.comboBoxSewingPatternManufacturer.SelectedItem = "Independent Designer";
					v.comboBoxSewingPattern.SelectedItem = "Sample pattern";
					v.numericUpDownAmount.Value = 2;
					DialogDriver.Press(v, "OK");
				});
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				Assert.Equal(0, driver.Pending);
				// The wish list keeps it with File > Save.
				Assert.Contains("Sample pattern", chart.currentLinksView.Controls.Cast<Control>().Select(c => c.Text));
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// Checks that pattern 1901, the sample, is stored with amount 2 once the Save has
				// run.
				Assert.Single(new MyWishListSewingPatterns().Load().Select("MYWISHLISTSEWINGPATTERNSEWINGPATTERNID = 1901 AND MYWISHLISTSEWINGPATTERNAMOUNT = 2"));
				// Closing asks about the charts the import marked changed.
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), f => DialogDriver.IsMessage(f) && f.Text == "Save")
					.On<Form>(f => DialogDriver.Press(f, "Yes"), f => DialogDriver.IsMessage(f) && f.Text == "Save");
			});
		}

		[Fact]
		public void RatingsKeywordsMakersAndFoldersAreAddedInTheirSystemTables()
		{
			run((suite, module, driver) =>
			{
				// The trial offers the system tables; the module's ratings are its own five, their values text.
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				Assert.True(tools.menuItemToolsSystemTablesRatings.Enabled);
				// Loaded through the module's Ratings class before any chart opens.
				DataTable ratings = new Ratings().Load();
				// Empty names are dropped and the rest are sorted with the default string order;
				// the first five must be exactly these. So no other named rating may sort before
				// Very Good: an extra rating named Average would come first and fail this.
				Assert.Equal(new[] { "Excellent", "Fair", "Good", "Poor", "Very Good" },
					ratings.Rows.Cast<DataRow>().Select(r => r["RATINGNAME"].ToString()).Where(n => n != "").OrderBy(n => n).Take(5).ToArray());
				// RATINGVALUE is a string column, which is why the value below is set as the text
				// 6.
				Assert.Equal(typeof(string), ratings.Columns["RATINGVALUE"].DataType);

				// The Ratings table chart opens and becomes current.
				tools.menuItemToolsSystemTablesRatings.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				Assert.IsType<RatingChartView>(chart);
				// The row count before the Add, kept for the check that the Add made exactly one
				// row.
				int rows = chart.currentGrid.CurrentDataView.Count;
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				Assert.Equal(rows + 1, chart.currentGrid.CurrentDataView.Count);
				DataRowView added = chart.currentGrid.CurrentDataView.Cast<DataRowView>().Single(r => r.Row.RowState == DataRowState.Added);
				// The name is typed in the new row's name cell, which the Add leaves in its edit.
				((DataGrid)chart.currentGrid).Controls.OfType<TextBox>().Single(box => box.Visible).Text = "Superb " + unique;
				// The value is set on the row view, and EndEdit commits it together with the name
				// typed into the cell editor above.
				added["RATINGVALUE"] = "6";
				added.EndEdit();
				// Save with the Ratings chart current stores the grid's changes.
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				// Kept in the user's database (read there: an imported rating without a name keeps
				// Ratings.Load from merging the user's ratings).
				Assert.Contains("Superb " + unique + ",6", userRows("SELECT RATINGNAME, RATINGVALUE FROM RATING"));

				// Keywords and makers are added in their grids the same way; a maker is named in its dialog first.
				driver.On<ManufacturerAddEditItemView>(v => { v.textBoxName.Text = "Vintage " + unique; DialogDriver.Press(v, "OK"); });
				// Two passes through the same steps: open the table, Add, type the name into the
				// visible cell editor, commit and Save.
				foreach (KeyValuePair<MenuItem, string> table in new Dictionary<MenuItem, string> {
					{ tools.menuItemToolsSystemTablesKeywords, "KEYWORDNAME" }, { tools.menuItemToolsSystemTablesManufacturers, "MANUFACTURERNAME" } })
				{
					// PerformClick opens the table named by the dictionary key and makes it the
					// current chart.
					table.Key.PerformClick();
					chart = module.openChartsManager.currentChart;
					rows = chart.currentGrid.CurrentDataView.Count;
					chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
					// Each Add must add exactly one row to the view, whether or not a dialog was
					// shown first.
					Assert.Equal(rows + 1, chart.currentGrid.CurrentDataView.Count);
					DataRowView row = chart.currentGrid.CurrentDataView.Cast<DataRowView>().Single(r => r.Row.RowState == DataRowState.Added);
					((DataGrid)chart.currentGrid).Controls.OfType<TextBox>().Single(box => box.Visible).Text = "Vintage " + unique;
					// EndEdit commits the Added row so that the Save stores it.
					row.EndEdit();
					module.fileMenuUtility.menuItemFileSave.PerformClick();
				}
				// Both tables receive the same suffixed name, one row in each.
				Assert.Single(new Keywords().Load().Select("KEYWORDNAME = 'Vintage " + unique + "'"));
				Assert.Single(new Manufacturers().Load().Select("MANUFACTURERNAME = 'Vintage " + unique + "'"));
				// The maker's folder carries its name.
				Assert.Single(new CategoryItems().Load().Select("CATEGORYITEMNAME = 'Vintage " + unique + "'"));

				// Tools > Add Category files a new folder in the tree.
				driver.On<IAddEditItemView>(v => { v.textBoxName.Text = "Coats " + unique; DialogDriver.Press(v, "OK"); });
				tools.menuItemToolsAddCategory.PerformClick();
				Assert.Equal(0, driver.Pending);
				Assert.Single(new CategoryItems().Load().Select("CATEGORYITEMNAME = 'Coats " + unique + "'"));

				// A folder added with a folder selected is filed under it, and its Edit shows that parent.
				TreeView tree = module.availableSewingPatternsPanelView.currentTreeViewView;
				// Looks at every level of the tree, since the nested folder is not a root node.
				// Single fails on no match or on a duplicate.
				Func<string, TreeNode> node = text => nodes(tree.Nodes).Single(n => n.Text == text);
				// Picking Coats in the tree makes the next Add Category file the new folder under
				// it.
				tree.SelectedNode = node("Coats " + unique);
				driver.On<IAddEditItemView>(v => { v.textBoxName.Text = "Lined " + unique; DialogDriver.Press(v, "OK"); });
				tools.menuItemToolsAddCategory.PerformClick();
				tree.SelectedNode = node("Lined " + unique);
				// The new folder's node sits under the Coats node.
				Assert.Equal("Coats " + unique, tree.SelectedNode.Parent.Text);
				string parent = null;
				// The parent combo is read first, then Cancel is pressed, so the Edit changes
				// nothing.
				driver.On<IAddEditItemView>(v => { parent = v.comboBoxParent.SelectedItem.ToString(); DialogDriver.Press(v, "Cancel"); });
				// Edit Category works on the folder picked in the tree, Lined.
				tools.menuItemToolsEditCategory.PerformClick();
				Assert.Equal(0, driver.Pending);
				Assert.Equal("Coats " + unique, parent);
			});
		}

		[Fact]
		public void PatternsGridIsSortedARowCopiedAndTheFolderLinksShowItsPatterns()
		{
			// Anorak is added with the ids 1901 and 1903 and saved through SewingPatterns before
			// the module starts, so the Sewing Patterns table lists it as soon as it opens.
			SewingPatterns added = new SewingPatterns();
			DataTable table = added.Load();
			Assert.True(added.Add(table, 1901, "A-" + unique, "Anorak " + unique, "", 1903));
			Assert.True(added.Save(table));

			run((suite, module, driver) =>
			{
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				tools.menuItemToolsSystemTablesSewingPatterns.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				Assert.IsType<SewingPatternsChartView>(chart);
				// Reads the view afresh on each call, so the names come in the view's current
				// order.
				Func<string[]> names = () => chart.currentGrid.CurrentDataView.Cast<DataRowView>().Select(r => r["SEWINGPATTERNNAME"].ToString()).ToArray();
				Assert.Contains("Anorak " + unique, names());

				// Tools > Sort: by name, descending, then ascending.
				Assert.True(tools.menuItemToolsSort.Enabled && tools.menuItemToolsMoveRow.Enabled);
				foreach (string order in new[] { "Descending", "Ascending" })
				{
					// Matched by the form's type name, SortForm.
					driver.On<Form>(f =>
					{
						// The group captioned Sort by holds the first key's column combo and its
						// two direction buttons.
						GroupBox first = StartTests.Find<GroupBox>(f).Single(g => g.Text == "Sort by");
						StartTests.Find<ComboBox>(first).Single().SelectedItem = "Name";
						StartTests.Find<RadioButton>(first).Single(r => r.Text == order).Checked = true;
						DialogDriver.Press(f, "OK");
					}, f => f.GetType().Name == "SortForm");
					tools.menuItemToolsSort.PerformClick();
					Assert.Equal(0, driver.Pending);
					// The expected order uses ordinal comparison, which orders by character code:
					// "Zz" comes before "anorak" because capitals have lower codes. The grid's
					// view must match this order exactly.
					string[] sorted = order == "Ascending" ? names().OrderBy(n => n, StringComparer.Ordinal).ToArray() : names().OrderByDescending(n => n, StringComparer.Ordinal).ToArray();
					// On failure the message shows the names in view order and the view's Sort
					// string.
					Assert.True(sorted.SequenceEqual(names()), order + ": " + string.Join(" | ", names()) + " sort " + chart.currentGrid.CurrentDataView.Sort);
				}

				// File > Print of the grid (two pages wide): one footer on each page, the last one too.
				DateTime printed = DateTime.Now;
				// The print dialog is recognized by its title.
				driver.On<Form>(f => DialogDriver.Press(f, "OK"), f => f.Text == "Print");
				module.fileMenuUtility.menuItemFilePrint.PerformClick();
				// PrintedPage comes from another job class, and its result is split into pages on
				// form feeds here.
				string pages = QuanoLix.easySuite.Tests.easyEmbFile.EmbFileJobTests.PrintedPage(printed, "Anorak");
				Assert.Equal(pages.Split('\f').Count(p => p.Trim() != ""), pages.Split(new[] { "Copyright" }, StringSplitOptions.None).Length - 1);

				// Tools > Move Rows copies the current row into the grid, unsaved.
				int rows = chart.currentGrid.CurrentDataView.Count;
				// Row 0 is made current and selected, so it is the row Move Rows copies.
				chart.currentGrid.CurrentRowIndex = 0;
				chart.currentGrid.Select(0);
				// The Move Row form, matched by its type name, is accepted with OK.
				driver.On<Form>(f => DialogDriver.Press(f, "OK"), f => f.GetType().Name == "MoveRowForm");
				tools.menuItemToolsMoveRow.PerformClick();
				// Polls at most 50 times at 100 ms, about 5 seconds, and stops early once the
				// handler has run and the row count has grown.
				for (int i = 0; i < 50 && (driver.Pending > 0 || rows == chart.currentGrid.CurrentDataView.Count); i++)
				{
					// The form is shown without waiting for it, and the driver presses OK after its tick.
					System.Threading.Thread.Sleep(100);
					Application.DoEvents();
				}
				Assert.Equal(0, driver.Pending);
				Assert.True(rows + 1 == chart.currentGrid.CurrentDataView.Count, rows + " " + string.Join(" | ", names()));
				// The copy takes a new id, after the others, as the grid's Add gives.
				DataRow[] copied = chart.currentGrid.CurrentDataView.Table.Rows.Cast<DataRow>().Where(r => r.RowState == DataRowState.Added).ToArray();
				// The highest id among the other rows; Except removes the copies by reference. Max
				// would throw if no other row were left.
				int highest = chart.currentGrid.CurrentDataView.Table.Rows.Cast<DataRow>().Except(copied).Max(r => Convert.ToInt32(r["SEWINGPATTERNID"]));
				// Assert.Single also checks that exactly one copy was made, and the copy's id must
				// exceed every other id.
				Assert.True(Convert.ToInt32(Assert.Single(copied)["SEWINGPATTERNID"]) > highest);

				// View > By Category: the folder chosen shows its patterns as links.
				((ViewMenu)module.viewMenuUtility).menuItemViewSewingPatternsByCategory.PerformClick();
				// The By Category chart opens and becomes current.
				IChartView links = module.openChartsManager.currentChart;
				Assert.IsType<CategoryItemSewingPatternsChartView>(links);
				// Choosing a folder in the panel's combo fills the links view with that folder's
				// patterns.
				links.currentInfoPanelView.comboBox.SelectedItem = "My Sewing Patterns";
				Assert.Contains("Sample pattern", links.currentLinksView.Controls.Cast<Control>().Select(c => c.Text));
				// Its Add files the pattern chosen in another folder, shown as a tile; Save stores the link,
				// the pattern as it was.
				links.currentInfoPanelView.comboBox.SelectedItem = "Tops";
				driver.On<CategoryItemSewingPatternAddEditItemView>(v => { v.listBoxSewingPatterns.SelectedItem = "Sample pattern"; DialogDriver.Press(v, "OK"); });
				// Add opens the picker dialog, and its handler picks Sample pattern and presses
				// OK.
				links.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				Assert.Equal(0, driver.Pending);
				Assert.Contains("Sample pattern", links.currentLinksView.Controls.Cast<Control>().Select(c => c.Text));
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// After the Save, category 1903 lists pattern 1901 with number 0001. The link is
				// stored and the pattern itself is left as it was.
				Assert.Equal("0001", new SewingPatterns().LoadByCategoryItem(1903).Select("SEWINGPATTERNID = 1901").Single()["SEWINGPATTERNNUMBER"]);

				// Closing asks about the copied row; it is not kept.
				driver.On<Form>(f => DialogDriver.Press(f, "No"), f => DialogDriver.IsMessage(f) && f.Text == "Save");
			});
			// Checked after run has closed the module. The copied row was not kept, so exactly one
			// Sample pattern row remains.
			Assert.Equal(1, new SewingPatterns().Load().Select("SEWINGPATTERNNAME = 'Sample pattern'").Length);
		}

		[Fact]
		public void APatternFormsSaveShowsInTheOpenSewingPatternsTableWhoseSaveKeepsIt()
		{
			run((suite, module, driver) =>
			{
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView record = module.openChartsManager.currentChart;
				// The form's rating combo is held so it can be set again after the table has
				// opened.
				ComboBox rating = record.currentForm.comboBoxSewingPatternRating;
				record.currentForm.textBoxNumber.Text = "W-" + unique;
				record.currentForm.textBoxName.Text = "Wrap Dress " + unique;
				record.currentForm.comboBoxSewingPatternManufacturer.SelectedItem = "Independent Designer";
				record.currentForm.checkedListBoxSewingPatternCategoryItems.SetItemChecked(record.currentForm.checkedListBoxSewingPatternCategoryItems.Items.IndexOf("Dresses"), true);
				// FindStringExact gives the index of the item whose text matches exactly, or -1,
				// which leaves nothing selected.
				rating.SelectedIndex = rating.FindStringExact("Poor");
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				// With the SewingPatterns table open, the pattern's form stores Excellent and another number.
				IChartView table = systemTable(module, ((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesSewingPatterns);
				// bringForward makes the record current, so the Save that follows is the record's.
				bringForward(record);
				rating.SelectedIndex = rating.FindStringExact("Excellent");
				record.currentForm.textBoxNumber.Text = "W2-" + unique;
				// The record's Save while the table is open, which the table must take in: a new
				// number and rating.
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				// The table's Edit of the pattern shows Excellent, and a description changed there and saved keeps both.
				bringForward(table);
				// The grid's current row is set to the pattern's position in the view; FindIndex
				// gives -1 if the pattern is not listed.
				table.currentGrid.CurrentRowIndex = table.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["SEWINGPATTERNNAME"].ToString() == "Wrap Dress " + unique);
				string shown = null;
				// The Edit dialog's rating text is recorded before the description is changed and
				// OK pressed.
				driver.On<SewingPatternAddEditItemView>(v => { shown = v.comboBoxSewingPatternRating.Text; v.textBoxDescription.Text = "Wrapped " + unique; DialogDriver.Press(v, "OK"); });
				table.currentInfoPanelView.buttonEdit_Click(this, EventArgs.Empty);
				Assert.Equal(0, driver.Pending);
				// Trim allows for padding around the combo's text.
				Assert.Equal("Excellent", shown.Trim());
				// Save with the table current stores the dialog's description.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// Read by the record's id: the stored row must hold the table's description, the
				// record's second number and its rating together.
				DataRow saved = new SewingPatterns().Find(record.currentForm.currentID);
				Assert.Equal("Wrapped " + unique, saved["SEWINGPATTERNDESCRIPTION"].ToString());
				Assert.Equal("W2-" + unique, saved["SEWINGPATTERNNUMBER"].ToString());
				// 1905 is the rating id the test expects for Excellent.
				Assert.Equal(1905, Convert.ToInt32(saved["SEWINGPATTERNRATINGID"]));

				// Tools > Delete SewingPattern of it in the tree takes it out of the table.
				TreeView tree = module.availableSewingPatternsPanelView.currentTreeViewView;
				// The pattern node picked in the tree is what Tools > Delete SewingPattern acts
				// on.
				tree.SelectedNode = nodes(tree.Nodes).Single(n => n.Text == "Wrap Dress " + unique);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsDeleteSewingPattern.PerformClick();
				// The table that is already open drops the row from its view without being
				// reopened.
				Assert.DoesNotContain(table.currentGrid.CurrentDataView.Cast<DataRowView>(), r => r["SEWINGPATTERNNAME"].ToString() == "Wrap Dress " + unique);
			});
		}

		[Fact]
		public void ARatedPatternsFormIsPreviewedAndPrintedWithItsRating()
		{
			run((suite, module, driver) =>
			{
				// OpenChart with an id opens that pattern's form, here the sample.
				module.OpenChart(1901);
				IChartView chart = module.openChartsManager.currentChart;
				ComboBox rating = chart.currentForm.comboBoxSewingPatternRating;
				// Fair is chosen and a description typed, both unsaved, so the print shows what
				// the form holds rather than what is stored.
				rating.SelectedIndex = rating.FindStringExact("Fair");
				chart.currentForm.textBoxDescription.Text = "Pleats " + unique;

				// The preview draws its page before it is closed.
				driver.On<PrintPreviewDialog>(p => { p.PrintPreviewControl.Refresh(); p.Close(); });
				// The preview dialog's handler refreshes the preview control, which draws the
				// page, and then closes the dialog.
				module.fileMenuUtility.menuItemFilePrintPreview.PerformClick();
				// Taken after the preview, so PrintedPage picks up only the print that follows.
				DateTime printed = DateTime.Now;
				driver.On<Form>(f => DialogDriver.Press(f, "OK"), f => f.Text == "Print");
				module.fileMenuUtility.menuItemFilePrint.PerformClick();
				Assert.Equal(0, driver.Pending);
				// The page is found by the unsaved description, which also shows that the printed
				// form carries unsaved edits.
				string page = QuanoLix.easySuite.Tests.easyEmbFile.EmbFileJobTests.PrintedPage(printed, "Pleats " + unique);
				Assert.Contains("Fair", page);
				// The form's Save question at close is answered No, so neither edit is stored.
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
			});
		}

		[Fact]
		public void AKeywordUntickedInAPatternsFormIsStoredDeletedUntickedAtTheReopenAndLiveAgainWhenTickedBack()
		{
			// Keywords for module 19 are added and stored before the module starts, so they appear
			// in the form's keyword list.
			Keywords keywords = new Keywords();
			DataTable keywordTable = keywords.LoadByModule(19);
			// && stops at the first Add or Save that returns false, and the assertion then fails.
			Assert.True(keywords.Add(keywordTable, 19, "Linen " + unique) && keywords.Add(keywordTable, 19, "Wool " + unique) && keywords.Save(keywordTable));

			run((suite, module, driver) =>
			{
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentForm.textBoxNumber.Text = "P-" + unique;
				chart.currentForm.textBoxName.Text = "Pleated Skirt " + unique;
				chart.currentForm.checkedListBoxSewingPatternCategoryItems.SetItemChecked(chart.currentForm.checkedListBoxSewingPatternCategoryItems.Items.IndexOf("Skirts"), true);
				// The keyword list control is held here; after the form is reopened it is read
				// again from the new chart.
				CheckedListBox ticks = chart.currentForm.checkedListBoxSewingPatternKeywords;
				ticks.SetItemChecked(ticks.Items.IndexOf("Linen " + unique), true);
				ticks.SetItemChecked(ticks.Items.IndexOf("Wool " + unique), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// The pattern's id, taken after the first Save.
				int id = chart.currentForm.currentID;

				// Renamed and saved, then Wool unticked and saved: one link a keyword, Wool's stored deleted.
				chart.currentForm.textBoxName.Text = "Pleated Skirt A " + unique;
				// A Save with only the name changed, then a Save with Wool unticked.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				ticks.SetItemChecked(ticks.Items.IndexOf("Wool " + unique), false);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// For a keyword name, returns the deleted flags of this pattern's links to
				// keywords of that name, looking up each link's keyword by id. One live link gives
				// {false}, one unticked link gives {true}, and two links would give two entries.
				Func<string, bool[]> links = name => new ModuleItemKeywords().LoadByModuleItem(19, id).Rows.Cast<DataRow>()
					.Where(r => new Keywords().Find(Convert.ToInt32(r["MODULEITEMKEYWORDKEYWORDID"]))["KEYWORDNAME"].ToString() == name + " " + unique)
					.Select(r => Convert.ToBoolean(r["MODULEITEMKEYWORDISDELETED"])).ToArray();
				Assert.Equal(new[] { false }, links("Linen"));
				Assert.Equal(new[] { true }, links("Wool"));

				// Closed and opened again, Wool shows unticked; ticked back and saved, its one link is live again.
				module.fileMenuUtility.menuItemFileClose.PerformClick();
				// Closed and then opened again from storage, so the ticks now come from the stored
				// links.
				module.OpenChart(id);
				ticks = module.openChartsManager.currentChart.currentForm.checkedListBoxSewingPatternKeywords;
				// Only Linen is ticked, because the stored Wool link is flagged deleted.
				Assert.Equal(new[] { "Linen " + unique }, ticks.CheckedItems.Cast<object>().Select(o => o.ToString()).ToArray());
				ticks.SetItemChecked(ticks.Items.IndexOf("Wool " + unique), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// Exactly one Wool link, and it is live: the untick and the tick back revived the
				// same link instead of adding a second one.
				Assert.Equal(new[] { false }, links("Wool"));
			});
		}

		[Fact]
		public void AnOpenPatternFormShowsWhatTheTableAndTheCategoryChartStoredAndItsSaveKeepsIt()
		{
			run((suite, module, driver) =>
			{
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView record = module.openChartsManager.currentChart;
				string name = "Peasant Top " + unique;
				record.currentForm.textBoxNumber.Text = "PT-" + unique;
				record.currentForm.textBoxName.Text = name;
				record.currentForm.comboBoxSewingPatternManufacturer.SelectedItem = "Independent Designer";
				CheckedListBox categories = record.currentForm.checkedListBoxSewingPatternCategoryItems;
				categories.SetItemChecked(categories.Items.IndexOf("Tops"), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// The id of the new pattern, after its first Save.
				int id = record.currentForm.currentID;
				// A new number, left unsaved, so the form counts as changed from here on.
				record.currentForm.textBoxNumber.Text = "PT2-" + unique;

				// The SewingPatterns table stores another description: the form shows it, keeps its own unsaved number and stays changed.
				IChartView table = systemTable(module, ((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesSewingPatterns);
				// The pattern's row is made current by its position in the view.
				table.currentGrid.CurrentRowIndex = table.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["SEWINGPATTERNNAME"].ToString() == name);
				driver.On<SewingPatternAddEditItemView>(v => { v.textBoxDescription.Text = "Gathered " + unique; DialogDriver.Press(v, "OK"); });
				// Edit opens the table's dialog, and its handler types a new description.
				table.currentInfoPanelView.buttonEdit_Click(this, EventArgs.Empty);
				// Save with the table current stores the description.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// The open form takes in the stored description while keeping its own unsaved
				// number, and it still counts as changed.
				Assert.Equal("Gathered " + unique, record.currentForm.textBoxDescription.Text);
				Assert.Equal("PT2-" + unique, record.currentForm.textBoxNumber.Text);
				Assert.True(record.currentForm.IsDirty);

				// View SewingPatterns By Category puts it into Dresses: the form shows Dresses ticked.
				((ViewMenu)module.viewMenuUtility).menuItemViewSewingPatternsByCategory.PerformClick();
				IChartView links = module.openChartsManager.currentChart;
				// Dresses is picked, then the Add files the pattern there.
				links.currentInfoPanelView.comboBox.SelectedItem = "Dresses";
				driver.On<CategoryItemSewingPatternAddEditItemView>(v => { v.listBoxSewingPatterns.SelectedItem = name; DialogDriver.Press(v, "OK"); });
				links.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// Save with the chart current stores the new link.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);
				// The form, not saved since, now also ticks Dresses. CheckedItems follow the
				// list's own order, so Dresses comes before Tops.
				Assert.Equal(new[] { "Dresses", "Tops" }, categories.CheckedItems.Cast<object>().Select(o => o.ToString()).ToArray());

				// The form's Save stores its number beside the table's description and keeps the link.
				bringForward(record);
				// Save with the form current stores both its own number and the table's
				// description.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				DataRow saved = new SewingPatterns().Find(id);
				Assert.Equal("PT2-" + unique, saved["SEWINGPATTERNNUMBER"].ToString());
				Assert.Equal("Gathered " + unique, saved["SEWINGPATTERNDESCRIPTION"].ToString());
				// 1902 is the category the test pairs with Dresses; exactly one live link to it
				// remains.
				Assert.Single(new ModuleItemCategoryItems().LoadByModuleItem(19, id).Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = 1902 AND MODULEITEMCATEGORYITEMISDELETED = false"));
			});
		}

		[Fact]
		public void APatternPutBackIntoACategoryAndSavedInItsFormLeavesItAtTheChartsNextDelete()
		{
			run((suite, module, driver) =>
			{
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView record = module.openChartsManager.currentChart;
				string name = "Smock " + unique;
				record.currentForm.textBoxNumber.Text = "SM-" + unique;
				record.currentForm.textBoxName.Text = name;
				CheckedListBox categories = record.currentForm.checkedListBoxSewingPatternCategoryItems;
				categories.SetItemChecked(categories.Items.IndexOf("Tops"), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// The pattern's id, used by the chart's tile lookup below.
				int id = record.currentForm.currentID;

				// View SewingPatterns By Category puts it into Dresses, takes it out and puts it back, each saved.
				((ViewMenu)module.viewMenuUtility).menuItemViewSewingPatternsByCategory.PerformClick();
				IChartView links = module.openChartsManager.currentChart;
				// All of the adds and deletes below happen in Dresses.
				links.currentInfoPanelView.comboBox.SelectedItem = "Dresses";
				// Queues the picker's answer each time, since each handler is used once, then adds
				// the pattern and saves.
				Action add = () =>
				{
					driver.On<CategoryItemSewingPatternAddEditItemView>(v => { v.listBoxSewingPatterns.SelectedItem = name; DialogDriver.Press(v, "OK"); });
					links.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
					module.fileMenuUtility.menuItemFileSave.PerformClick();
				};
				// Makes the pattern's tile current by its id, confirms the delete and saves.
				Action delete = () =>
				{
					links.currentLinksView.SetCurrentPanel(links.currentLinksView.FindPanel(id));
					driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
					links.currentInfoPanelView.buttonDelete_Click(this, EventArgs.Empty);
					module.fileMenuUtility.menuItemFileSave.PerformClick();
				};
				// Add, delete, add: the pattern ends in Dresses, and the chart's last stored
				// change is an add.
				add();
				delete();
				add();

				// Its form's Save keeps it in Dresses once: the chart's next Delete takes it out.
				bringForward(record);
				// Only the description changes; the form's Save must not leave a second Dresses
				// link.
				record.currentForm.textBoxDescription.Text = "Smocked " + unique;
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				bringForward(links);
				// A single delete from the chart must then leave no live Dresses link.
				delete();
				Assert.Equal(0, driver.Pending);
				// 1902 is Dresses, as above; Empty shows that no live link is left.
				Assert.Empty(new ModuleItemCategoryItems().LoadByModuleItem(19, id).Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = 1902 AND MODULEITEMCATEGORYITEMISDELETED = false"));
			});
		}

		[Fact]
		public void TheCategoryChartsDeleteWithNoAddBeforeItTakesThePatternsOutOfTheCategory()
		{
			run((suite, module, driver) =>
			{
				// Three patterns in Skirts, made by savedPattern, whose forms stay open.
				string[] names = { "Gaucho " + unique, "Hakama " + unique, "Jodhpur " + unique };
				// Each form's currentID, read after its Save.
				int[] ids = names.Select(name => savedPattern(module, name, "Skirts").currentForm.currentID).ToArray();
				((ViewMenu)module.viewMenuUtility).menuItemViewSewingPatternsByCategory.PerformClick();
				IChartView links = module.openChartsManager.currentChart;
				// With Skirts picked, the chart shows the three patterns as tiles.
				links.currentInfoPanelView.comboBox.SelectedItem = "Skirts";

				// The middle, last and first tile, each Delete answered Yes: the tile leaves the chart, and the Save the category.
				foreach (int k in new[] { 1, 2, 0 })
				{
					// Tiles are found by name. The order middle, last, first tries each position
					// as the row of tiles shrinks.
					links.currentLinksView.SetCurrentPanel(links.currentLinksView.FindPanel(names[k]));
					driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
					// Delete takes the tile away at once, but the removal is stored only at the
					// Save after the loop.
					links.currentInfoPanelView.buttonDelete_Click(this, EventArgs.Empty);
					Assert.Null(links.currentLinksView.FindPanel(names[k]));
				}
				// One Save stores all three deletes.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);
				// 1904 is the category the test pairs with Skirts, and none of the three ids keeps
				// a live link to it.
				Assert.All(ids, id => Assert.Empty(new SewingPatterns().LoadByCategoryItem(1904).Select("SEWINGPATTERNID = " + id + " AND MODULEITEMCATEGORYITEMISDELETED = false")));
			});
		}

		[Fact]
		public void ALinkAddedOnTheCategoryChartAndOneAPatternsFormSavesMeanwhileAreBothStored()
		{
			run((suite, module, driver) =>
			{
				// Kaftan's id is kept; its form is not used again.
				int added = savedPattern(module, "Kaftan " + unique, "Tops").currentForm.currentID;
				// Lehenga's form is kept, to be changed later.
				IChartView record = savedPattern(module, "Lehenga " + unique, "Tops");
				((ViewMenu)module.viewMenuUtility).menuItemViewSewingPatternsByCategory.PerformClick();
				IChartView links = module.openChartsManager.currentChart;
				links.currentInfoPanelView.comboBox.SelectedItem = "Dresses";
				driver.On<CategoryItemSewingPatternAddEditItemView>(v => { v.listBoxSewingPatterns.SelectedItem = "Kaftan " + unique; DialogDriver.Press(v, "OK"); });
				// The chart's Add of Kaftan to Dresses, left unsaved.
				links.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);

				// Lehenga's form saves Skirts, then File > Save All: each link is stored in a row of its own.
				bringForward(record);
				CheckedListBox categories = record.currentForm.checkedListBoxSewingPatternCategoryItems;
				// Skirts is ticked on Lehenga's form.
				categories.SetItemChecked(categories.Items.IndexOf("Skirts"), true);
				// Save with Lehenga's form current stores only its own link.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// Save All then also stores the chart's pending Add.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				Assert.Equal(0, driver.Pending);
				// Kaftan has one live link to 1902, Dresses, coming from the chart.
				Assert.Single(new ModuleItemCategoryItems().LoadByModuleItem(19, added).Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = 1902 AND MODULEITEMCATEGORYITEMISDELETED = false"));
				// Lehenga has one live link to 1904, Skirts, coming from its form.
				Assert.Single(new ModuleItemCategoryItems().LoadByModuleItem(19, record.currentForm.currentID).Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = 1904 AND MODULEITEMCATEGORYITEMISDELETED = false"));
			});
		}

		[Fact]
		public void PatternsDeletedByToolsCloseTheirChangedFormsUnsavedAndLeaveTheOpenCategoryChart()
		{
			run((suite, module, driver) =>
			{
				string[] names = { "Apron " + unique, "Bolero " + unique, "Culottes " + unique };
				// Three patterns filed in Dresses, their forms kept open.
				IChartView[] forms = names.Select(name => savedPattern(module, name, "Dresses")).ToArray();
				int[] ids = forms.Select(form => form.currentForm.currentID).ToArray();
				((ViewMenu)module.viewMenuUtility).menuItemViewSewingPatternsByCategory.PerformClick();
				IChartView links = module.openChartsManager.currentChart;
				// Dresses is picked, so the chart shows the three tiles.
				links.currentInfoPanelView.comboBox.SelectedItem = "Dresses";

				// The middle, last and first pattern, each changed in its form, deleted by Tools > Delete SewingPattern: only the confirmation asks.
				foreach (int k in new[] { 1, 2, 0 })
				{
					// The form is changed but not saved before its pattern is deleted.
					forms[k].currentForm.textBoxDescription.Text = "Gone " + unique;
					// deletedByTools picks the pattern's node and queues a single Yes.
					deletedByTools(module, driver, names[k]);
					// The changed form was closed.
					Assert.True(forms[k].IsDisposed);
					// The pattern's tile left the open chart as well.
					Assert.Null(links.currentLinksView.FindPanel(names[k]));
				}
				// Save All, with nothing left to save for the three patterns.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// Each of the three patterns is flagged deleted.
				Assert.All(ids, id => Assert.True(Convert.ToBoolean(new SewingPatterns().Find(id)["SEWINGPATTERNISDELETED"])));
				// None of the unsaved descriptions reached storage.
				Assert.All(ids, id => Assert.NotEqual("Gone " + unique, new SewingPatterns().Find(id)["SEWINGPATTERNDESCRIPTION"].ToString()));
			});
		}

		[Fact]
		public void APatternDeletedByTheSewingPatternsTablesDeleteRowWithItsChangedFormOpenClosesTheFormAtTheTablesSaveAndStaysDeleted()
		{
			run((suite, module, driver) =>
			{
				string name = "Hobble " + unique;
				// Saved in Skirts; its form stays open.
				IChartView record = savedPattern(module, name, "Skirts");
				int id = record.currentForm.currentID;
				// Of the maker listed first, the one the table shows when it opens.
				record.currentForm.comboBoxSewingPatternManufacturer.SelectedIndex = 0;
				// Saved again with the maker listed first, so the table lists the pattern when it
				// opens.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// An unsaved change on the form before the table deletes its pattern.
				record.currentForm.textBoxDescription.Text = "Gone " + unique;
				IChartView table = systemTable(module, ((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesSewingPatterns);
				// The pattern's row is made current by its position in the view.
				table.currentGrid.CurrentRowIndex = table.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["SEWINGPATTERNNAME"].ToString() == name);

				// Tools > Delete Row, Yes, a click on the table, File > Save: the form closes without the save question and the pattern stays deleted.
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsDeleteRow.PerformClick();
				// The grid's click handler is called with the grid as sender, as a click on the
				// table would call it after the delete.
				table.currentGrid.dataGrid_Click(table.currentGrid, EventArgs.Empty);
				// Save with the table current stores the delete, and the form closes during it.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);
				// The form is closed, and nothing is pending: the single Yes was used by the
				// delete, and no save question was left waiting.
				Assert.True(record.IsDisposed);
				// A Save All afterwards must neither store the form's unsaved description nor undo
				// the delete.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				Assert.True(Convert.ToBoolean(new SewingPatterns().Find(id)["SEWINGPATTERNISDELETED"]));
				Assert.NotEqual("Gone " + unique, new SewingPatterns().Find(id)["SEWINGPATTERNDESCRIPTION"].ToString());
			});
		}

		[Fact]
		public void SaveAllWithTheDeletedPatternsFormInFrontLeavesTheSewingPatternsTableInFrontCurrent()
		{
			run((suite, module, driver) =>
			{
				// Desk's and Cot's forms open, the SewingPatterns table's Delete Row of Cot, Yes, Window > Cot, File > Save All.
				IChartView[] forms = { savedPattern(module, "Desk " + unique, "Skirts"), savedPattern(module, "Cot " + unique, "Skirts") };
				// Desk's id is kept for the final check.
				int deskID = forms[0].currentForm.currentID;
				IChartView table = systemTable(module, ((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesSewingPatterns);
				// The table deletes Cot's row while Cot's form is still open.
				deletePatternRow(module, table, driver, "Cot " + unique);
				// Cot's form is brought to the front, as Window > Cot would.
				bringForward(forms[1]);
				Assert.Same(forms[1], module.openChartsManager.currentChart);
				// Save All stores the delete and closes Cot's form.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				Assert.True(((Form)forms[1]).IsDisposed);

				// The table, in front, is current: Desk's Delete Row there and File > Save store Desk deleted.
				Assert.Same(table, module.openChartsManager.currentChart);
				// The table's Delete Row then acts on Desk.
				deletePatternRow(module, table, driver, "Desk " + unique);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);
				// Desk is stored deleted, which shows that the Save reached the table.
				Assert.True(Convert.ToBoolean(new SewingPatterns().Find(deskID)["SEWINGPATTERNISDELETED"]));
			});
		}

		/// <summary>The pattern's row picked in the SewingPatterns table, Tools > Delete Row, Yes.</summary>
		private static void deletePatternRow(easySewingPattern module, IChartView table, DialogDriver driver, string name)
		{
			// Delete Row removes the selected rows; elsewhere here, Select All followed by Delete
			// Row empties a whole grid. The selection is therefore cleared first, so only the
			// named row, made current next, is deleted.
			table.currentGrid.unselectAllRows();
			// The row is made current by its index in the view; FindIndex gives -1 if the name is
			// not shown.
			table.currentGrid.CurrentRowIndex = table.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["SEWINGPATTERNNAME"].ToString() == name);
			// Yes is queued for the confirmation that Delete Row shows.
			driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
			((ToolsMenu)module.toolsMenuUtility).menuItemToolsDeleteRow.PerformClick();
		}

		[Fact]
		public void APatternDeletedByItsFormsDeleteLeavesTheOpenSewingPatternsTableAndCategoryChart()
		{
			run((suite, module, driver) =>
			{
				string name = "Dirndl " + unique;
				// Dirndl is saved in Dresses, and its form is kept.
				IChartView record = savedPattern(module, name, "Dresses");
				// The table is opened while the form stays open.
				IChartView table = systemTable(module, ((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesSewingPatterns);
				((ViewMenu)module.viewMenuUtility).menuItemViewSewingPatternsByCategory.PerformClick();
				IChartView links = module.openChartsManager.currentChart;
				// The By Category chart on Dresses shows Dirndl's tile.
				links.currentInfoPanelView.comboBox.SelectedItem = "Dresses";

				// The form's own Delete, answered Yes: the table and the category chart no longer show the pattern.
				bringForward(record);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				// The form's own Delete button handler.
				record.currentInfoPanelView.buttonDelete_Click(this, EventArgs.Empty);
				Assert.Equal(0, driver.Pending);
				// The form closes after the delete.
				Assert.True(record.IsDisposed);
				// Both the table's view and the links view drop the pattern without being
				// reopened.
				Assert.DoesNotContain(table.currentGrid.CurrentDataView.Cast<DataRowView>(), r => r["SEWINGPATTERNNAME"].ToString() == name);
				Assert.Null(links.currentLinksView.FindPanel(name));
			});
		}

		[Fact]
		public void APatternAddedAgainUnderTheNameOfADeletedOneIsSavedWithoutTheDuplicateMessage()
		{
			run((suite, module, driver) =>
			{
				string name = "Bolero " + unique;
				// The first pattern's id, kept before it is deleted through Tools.
				int deleted = savedPattern(module, name, "Dresses").currentForm.currentID;
				deletedByTools(module, driver, name);

				// Added again by the name: its Save stores a live pattern of the name, asking nothing.
				savedPattern(module, name, "Dresses");
				// Zero pending shows the delete's Yes was used; the second Save then left nothing
				// waiting.
				Assert.Equal(0, driver.Pending);
				// Load(name) loads the rows of that name, and Convert in the filter reads the flag
				// as a Boolean whatever type the column has. Exactly one live row other than the
				// deleted one must exist.
				Assert.Single(new SewingPatterns().Load(name).Select("SEWINGPATTERNID <> " + deleted + " AND Convert(SEWINGPATTERNISDELETED, 'System.Boolean') = false"));
			});
		}

		[Fact]
		public void APatternAddedAgainUnderTheNameOfADeletedOneIsTheOneItsFormSavesAndFilesAndTheTreeShows()
		{
			run((suite, module, driver) =>
			{
				string name = "Caftan " + unique;
				int deleted = savedPattern(module, name, "Dresses").currentForm.currentID;
				deletedByTools(module, driver, name);

				// Added again by the name, then changed and saved again: both Saves store the new pattern.
				IChartView again = savedPattern(module, name, "Dresses");
				again.currentForm.textBoxDescription.Text = "Loose " + unique;
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// The id from the form after its second Save.
				int id = again.currentForm.currentID;
				// The new pattern has an id of its own.
				Assert.NotEqual(deleted, id);
				// The description went to the new pattern.
				Assert.Equal("Loose " + unique, new SewingPatterns().Find(id)["SEWINGPATTERNDESCRIPTION"].ToString());
				// The deleted pattern keeps its old description.
				Assert.NotEqual("Loose " + unique, new SewingPatterns().Find(deleted)["SEWINGPATTERNDESCRIPTION"].ToString());
				// 1902, Dresses, lists the new pattern.
				Assert.Single(new SewingPatterns().LoadByCategoryItem(1902).Select("SEWINGPATTERNID = " + id));
				TreeView tree = module.availableSewingPatternsPanelView.currentTreeViewView;
				// The tree's node of that name is tagged with the new pattern's row.
				Assert.Equal(id, Convert.ToInt32(((DataRow)nodes(tree.Nodes).Single(n => n.Text == name).Tag)["SEWINGPATTERNID"]));
			});
		}

		[Fact]
		public void APatternAddedAgainUnderTheNameOfADeletedOneIsTheOneTheCategoryChartsAddFiles()
		{
			run((suite, module, driver) =>
			{
				string name = "Dolman " + unique;
				int deleted = savedPattern(module, name, "Tops").currentForm.currentID;
				deletedByTools(module, driver, name);
				// The pattern added again, filed in Tops.
				int id = savedPattern(module, name, "Tops").currentForm.currentID;

				// View SewingPatterns By Category > Skirts > Add of the name, saved: the link goes to the pattern added again.
				((ViewMenu)module.viewMenuUtility).menuItemViewSewingPatternsByCategory.PerformClick();
				IChartView links = module.openChartsManager.currentChart;
				// Skirts is picked, and the Add files the named pattern there.
				links.currentInfoPanelView.comboBox.SelectedItem = "Skirts";
				driver.On<CategoryItemSewingPatternAddEditItemView>(v => { v.listBoxSewingPatterns.SelectedItem = name; DialogDriver.Press(v, "OK"); });
				links.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);
				// 1904, Skirts, lists the new id once.
				Assert.Single(new SewingPatterns().LoadByCategoryItem(1904).Select("SEWINGPATTERNID = " + id));
				// It does not list the deleted id.
				Assert.Empty(new SewingPatterns().LoadByCategoryItem(1904).Select("SEWINGPATTERNID = " + deleted));
			});
		}

		[Fact]
		public void MyInventoryAndMyWishListOfThePanelStoreThePatternPickedOnTheFirstListOrTheOpenChartsList()
		{
			run((suite, module, driver) =>
			{
				// Two new patterns in Tops; both forms stay open.
				string name = "Gilet " + unique, other = "Kimono " + unique;
				int id = savedPattern(module, name, "Tops").currentForm.currentID;
				int otherID = savedPattern(module, other, "Tops").currentForm.currentID;
				TreeView tree = module.availableSewingPatternsPanelView.currentTreeViewView;
				// Cast to the concrete panel to reach its My Inventory and My Wish List button
				// handlers.
				AvailableSewingPatternsInfoPanelView panel = (AvailableSewingPatternsInfoPanelView)module.availableSewingPatternsPanelView.currentInfoPanelView;
				// The pattern picked in the tree is the one both buttons act on.
				tree.SelectedNode = nodes(tree.Nodes).Single(n => n.Text == name);

				// With no list chart open, My Inventory... and My Wish List..., OK: each entry is stored on the first list.
				driver.On<MyInventorySewingPatternAddEditItemView>(v => { v.numericUpDownAmount.Value = 2; DialogDriver.Press(v, "OK"); })
					.On<MyWishListSewingPatternAddEditItemView>(v => { v.numericUpDownAmount.Value = 3; DialogDriver.Press(v, "OK"); });
				// Each button opens its dialog, and the handlers queued above set the amount and
				// press OK.
				panel.buttonAddToMyInventory_Click(this, EventArgs.Empty);
				panel.buttonAddToMyWishList_Click(this, EventArgs.Empty);
				Assert.Equal(0, driver.Pending);
				// With no list chart open, the entry lands on list 1901, the first list; amount 2
				// tells this entry apart.
				Assert.Equal("1901", new MyInventorySewingPatterns().Load().Select("MYINVENTORYSEWINGPATTERNSEWINGPATTERNID = " + id + " AND MYINVENTORYSEWINGPATTERNAMOUNT = 2").Single()["MYINVENTORYSEWINGPATTERNMYINVENTORYLISTID"].ToString());
				// The same for the wish list, with amount 3.
				Assert.Equal("1901", new MyWishListSewingPatterns().Load().Select("MYWISHLISTSEWINGPATTERNSEWINGPATTERNID = " + id + " AND MYWISHLISTSEWINGPATTERNAMOUNT = 3").Single()["MYWISHLISTSEWINGPATTERNMYWISHLISTLISTID"].ToString());

				// View My Inventory shows it; with the chart open, My Inventory... of another pattern adds it there too.
				((ViewMenu)module.viewMenuUtility).menuItemViewMyInventorySewingPattern.PerformClick();
				// The inventory chart opens and becomes current.
				IChartView chart = module.openChartsManager.currentChart;
				Assert.Contains(name, chart.currentLinksView.Controls.Cast<Control>().Select(c => c.Text));
				// The other pattern is picked now.
				tree.SelectedNode = nodes(tree.Nodes).Single(n => n.Text == other);
				driver.On<MyInventorySewingPatternAddEditItemView>(v => { v.numericUpDownAmount.Value = 4; DialogDriver.Press(v, "OK"); });
				// The same button again, this time with the inventory chart open.
				panel.buttonAddToMyInventory_Click(this, EventArgs.Empty);
				Assert.Equal(0, driver.Pending);
				// Its tile shows at once in the open chart.
				Assert.Contains(other, chart.currentLinksView.Controls.Cast<Control>().Select(c => c.Text));
				// The entry's list is the one the open chart shows, whose id is the info panel's
				// currentID.
				Assert.Equal(chart.currentInfoPanelView.currentID.ToString(), new MyInventorySewingPatterns().Load().Select("MYINVENTORYSEWINGPATTERNSEWINGPATTERNID = " + otherID).Single()["MYINVENTORYSEWINGPATTERNMYINVENTORYLISTID"].ToString());
				// The chart's Save question at the end is answered No.
				driver.On<Form>(f => DialogDriver.Press(f, "No"), f => DialogDriver.IsMessage(f) && f.Text == "Save");
			});
		}

		[Fact]
		public void APatternAddedAgainUnderTheNameOfADeletedOneIsTheOneThePanelsMyInventoryStores()
		{
			run((suite, module, driver) =>
			{
				string name = "Haori " + unique;
				// Deleted, then added again under the same name.
				int deleted = savedPattern(module, name, "Tops").currentForm.currentID;
				deletedByTools(module, driver, name);
				int id = savedPattern(module, name, "Tops").currentForm.currentID;

				// The pattern added again, picked in the tree, My Inventory..., OK: the entry is of that pattern.
				TreeView tree = module.availableSewingPatternsPanelView.currentTreeViewView;
				// The tree's only node of that name must be the new pattern's.
				tree.SelectedNode = nodes(tree.Nodes).Single(n => n.Text == name);
				driver.On<MyInventorySewingPatternAddEditItemView>(v => { v.numericUpDownAmount.Value = 5; DialogDriver.Press(v, "OK"); });
				((AvailableSewingPatternsInfoPanelView)module.availableSewingPatternsPanelView.currentInfoPanelView).buttonAddToMyInventory_Click(this, EventArgs.Empty);
				Assert.Equal(0, driver.Pending);
				// The entry refers to the new id.
				Assert.Single(new MyInventorySewingPatterns().Load().Select("MYINVENTORYSEWINGPATTERNSEWINGPATTERNID = " + id));
				// No entry refers to the deleted id.
				Assert.Empty(new MyInventorySewingPatterns().Load().Select("MYINVENTORYSEWINGPATTERNSEWINGPATTERNID = " + deleted));
			});
		}

		[Fact]
		public void APatternAddedAgainUnderTheNameOfADeletedOneIsTheOneAnImportedInventoryEntryIsOfAndIsFiledAsTheRowSays()
		{
			string name = "Jerkin " + unique;
			// 40 empty fields, a few of them set by position: field 0 holds the amount, 4 the
			// pattern name and 30 the folder the row files the pattern under. Fields 24, 26 and 34
			// take fixed values.
			string[] row = Enumerable.Repeat("", 40).ToArray();
			row[0] = "6"; row[4] = name; row[24] = "Drawer " + unique; row[26] = "1"; row[30] = "Skirts"; row[34] = "TRUE";
			// A suffixed path in the fixture's folder.
			string import = Path.Combine(fixture.Root, "jerkin-" + unique + ".csv");
			// The header line, then this one data line, each followed by a newline.
			File.WriteAllText(import, header() + Environment.NewLine + string.Join(",", row) + Environment.NewLine);

			run((suite, module, driver) =>
			{
				// The pattern is made, deleted and made again before the import.
				int deleted = savedPattern(module, name, "Tops").currentForm.currentID;
				deletedByTools(module, driver, name);
				int id = savedPattern(module, name, "Tops").currentForm.currentID;

				// File > Import of My Inventory, a row of the name filed under Skirts: the entry is of the pattern added
				// again, and that pattern shows under Skirts in the tree.
				driver.On<ImportWizardForm>(w => w.buttonNext.PerformClick())
					.On<ImportWizardForm>(w => { w.textBoxFileName.Text = import; w.buttonNext.PerformClick(); }, w => onPage(w, "Click Next to import the file."))
					.On<ImportWizardForm>(w => w.buttonNext.PerformClick(), w => w.buttonNext.Text.Replace("&", "") == "Finish");
				// The three wizard handlers answer in turn: Next on the first page, the file on
				// the page asking to click Next, then Finish.
				module.fileMenuUtility.menuItemFileImport.PerformClick();
				Assert.Equal(0, driver.Pending);
				// The imported entry is of the new pattern.
				Assert.Single(new MyInventorySewingPatterns().Load().Select("MYINVENTORYSEWINGPATTERNSEWINGPATTERNID = " + id));
				Assert.Empty(new MyInventorySewingPatterns().Load().Select("MYINVENTORYSEWINGPATTERNSEWINGPATTERNID = " + deleted));
				// Skirts is a root node, and the pattern's node under it carries the new id.
				TreeNode skirts = module.availableSewingPatternsPanelView.currentTreeViewView.Nodes.Cast<TreeNode>().Single(n => n.Text == "Skirts");
				Assert.Equal(id, Convert.ToInt32(((DataRow)skirts.Nodes.Cast<TreeNode>().Single(n => n.Text == name).Tag)["SEWINGPATTERNID"]));
			});
		}

		[Fact]
		public void AnOpenPatternFormShowsTheCategoryFileImportFiledItUnderAndItsSaveKeepsItBesideItsOwnTick()
		{
			string name = "Empire " + unique;
			string[] row = Enumerable.Repeat("", 40).ToArray();
			// As in the job above: amount 2, the name at 4 and Skirts at 30.
			row[0] = "2"; row[4] = name; row[24] = "Drawer " + unique; row[26] = "1"; row[30] = "Skirts"; row[34] = "TRUE";
			string import = Path.Combine(fixture.Root, "empire-" + unique + ".csv");
			File.WriteAllText(import, header() + Environment.NewLine + string.Join(",", row) + Environment.NewLine);

			run((suite, module, driver) =>
			{
				// Saved in Tops.
				IChartView record = savedPattern(module, name, "Tops");
				CheckedListBox categories = record.currentForm.checkedListBoxSewingPatternCategoryItems;
				// Dresses is ticked but not saved before the import.
				categories.SetItemChecked(categories.Items.IndexOf("Dresses"), true);

				// File > Import of a My Inventory row filing the pattern under Skirts: the form shows Skirts beside its own Dresses.
				driver.On<ImportWizardForm>(w => w.buttonNext.PerformClick())
					.On<ImportWizardForm>(w => { w.textBoxFileName.Text = import; w.buttonNext.PerformClick(); }, w => onPage(w, "Click Next to import the file."))
					.On<ImportWizardForm>(w => w.buttonNext.PerformClick(), w => w.buttonNext.Text.Replace("&", "") == "Finish");
				// The same wizard path as in the job above.
				module.fileMenuUtility.menuItemFileImport.PerformClick();
				Assert.Equal(0, driver.Pending);
				// CheckedItems come in the list's order: Dresses, unsaved; Skirts, from the
				// import; Tops, saved.
				Assert.Equal(new[] { "Dresses", "Skirts", "Tops" }, categories.CheckedItems.Cast<object>().Select(o => o.ToString()).ToArray());

				// Its Save keeps the imported link and stores its own.
				bringForward(record);
				// The form's Save with all three ticked.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				DataTable links = new ModuleItemCategoryItems().LoadByModuleItem(19, record.currentForm.currentID);
				// Ids 1902, 1903 and 1904 are Dresses, Tops and Skirts as the other jobs pair
				// them, and each has exactly one live link.
				Assert.All(new[] { 1902, 1903, 1904 }, id => Assert.Single(links.Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = " + id + " AND MODULEITEMCATEGORYITEMISDELETED = false")));
			});
		}

		[Fact]
		public void FileImportStoresTheRowsKeywordOnceAndLinksEachRowsPatternToIt()
		{
			string keyword = "Imported KW " + unique;
			string[] names = { "Kilt " + unique, "Lungi " + unique, "Midi " + unique };
			string import = Path.Combine(fixture.Root, "keyword-" + unique + ".csv");
			// The header and three lines, one per pattern; WriteAllLines adds the line breaks.
			File.WriteAllLines(import, new[] { header() }.Concat(names.Select((name, i) =>
			{
				string[] row = Enumerable.Repeat("", 40).ToArray();
				// Field 29 takes the keyword for i 0 and 1 and stays empty for i 2, so the third
				// pattern is imported without one.
				row[0] = "1"; row[4] = name; row[24] = "Drawer " + unique; row[26] = "1"; row[29] = (i < 2) ? keyword : ""; row[30] = "Skirts"; row[34] = "TRUE";
				return string.Join(",", row);
			})));

			run((suite, module, driver) =>
			{
				driver.On<ImportWizardForm>(w => w.buttonNext.PerformClick())
					.On<ImportWizardForm>(w => { w.textBoxFileName.Text = import; w.buttonNext.PerformClick(); }, w => onPage(w, "Click Next to import the file."))
					.On<ImportWizardForm>(w => w.buttonNext.PerformClick(), w => w.buttonNext.Text.Replace("&", "") == "Finish");
				module.fileMenuUtility.menuItemFileImport.PerformClick();
				Assert.Equal(0, driver.Pending);

				// The keyword is stored once in the module; the first two patterns are given it, the third, whose row names none, nothing.
				int keywordID = Convert.ToInt32(new Keywords().LoadByModule(19).Select("KEYWORDNAME = '" + keyword + "'").Single()["KEYWORDID"]);
				// Each name's first loaded row gives that pattern's id.
				int[] ids = names.Select(name => Convert.ToInt32(new SewingPatterns().Load(name).Rows[0]["SEWINGPATTERNID"])).ToArray();
				// The live keyword links of one pattern.
				Func<int, DataRow[]> links = id => new ModuleItemKeywords().LoadByModuleItem(19, id).Select("MODULEITEMKEYWORDISDELETED = false");
				Assert.Equal(keywordID, Convert.ToInt32(links(ids[0]).Single()["MODULEITEMKEYWORDKEYWORDID"]));
				Assert.Equal(keywordID, Convert.ToInt32(links(ids[1]).Single()["MODULEITEMKEYWORDKEYWORDID"]));
				// The third pattern has no live keyword link.
				Assert.Empty(links(ids[2]));

				// The pattern's form shows it ticked.
				module.OpenChart(ids[1]);
				// The second pattern's form shows the keyword ticked.
				Assert.Contains(keyword, module.openChartsManager.currentChart.currentForm.checkedListBoxSewingPatternKeywords.CheckedItems.Cast<object>().Select(o => o.ToString()));
			});
		}

		[Fact]
		public void AnOpenPatternFormTicksTheKeywordFileImportGaveItAndItsSaveKeepsItBesideItsOwnTick()
		{
			Keywords keywords = new Keywords();
			DataTable keywordTable = keywords.LoadByModule(19);
			// Cotton is stored before the module starts, so the form can tick it.
			Assert.True(keywords.Add(keywordTable, 19, "Cotton " + unique) && keywords.Save(keywordTable));
			string name = "Nehru " + unique;
			string[] row = Enumerable.Repeat("", 40).ToArray();
			// Field 29 carries a keyword name that is not yet stored, and field 30 carries Tops.
			row[0] = "1"; row[4] = name; row[24] = "Drawer " + unique; row[26] = "1"; row[29] = "Imported KW " + unique; row[30] = "Tops"; row[34] = "TRUE";
			string import = Path.Combine(fixture.Root, "nehru-" + unique + ".csv");
			File.WriteAllText(import, header() + Environment.NewLine + string.Join(",", row) + Environment.NewLine);

			run((suite, module, driver) =>
			{
				IChartView record = savedPattern(module, name, "Tops");
				CheckedListBox ticks = record.currentForm.checkedListBoxSewingPatternKeywords;
				// Cotton is ticked but not saved before the import.
				ticks.SetItemChecked(ticks.Items.IndexOf("Cotton " + unique), true);

				// File > Import of a row giving the pattern a new keyword: the form lists it ticked beside its own Cotton.
				driver.On<ImportWizardForm>(w => w.buttonNext.PerformClick())
					.On<ImportWizardForm>(w => { w.textBoxFileName.Text = import; w.buttonNext.PerformClick(); }, w => onPage(w, "Click Next to import the file."))
					.On<ImportWizardForm>(w => w.buttonNext.PerformClick(), w => w.buttonNext.Text.Replace("&", "") == "Finish");
				module.fileMenuUtility.menuItemFileImport.PerformClick();
				Assert.Equal(0, driver.Pending);
				// The form lists both keywords ticked, the new one taken in from the import.
				Assert.Equal(new[] { "Cotton " + unique, "Imported KW " + unique }, ticks.CheckedItems.Cast<object>().Select(o => o.ToString()).ToArray());

				// Its Save keeps the imported link and stores its own.
				bringForward(record);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// Two live keyword links after the form's Save: Cotton and the imported keyword.
				Assert.Equal(2, new ModuleItemKeywords().LoadByModuleItem(19, record.currentForm.currentID).Select("MODULEITEMKEYWORDISDELETED = false").Length);
			});
		}

		[Fact]
		public void AnImportOfAnEntryAlreadyInItsListStoresTheCategoryItsRowFilesThePatternUnder()
		{
			string name = "Obi " + unique;
			string import = Path.Combine(fixture.Root, "obi-" + unique + ".csv");
			// Writes the single-row file for a given folder; every call rewrites the same file.
			Action<string> write = category =>
			{
				string[] row = Enumerable.Repeat("", 40).ToArray();
				row[0] = "1"; row[4] = name; row[24] = "Drawer " + unique; row[26] = "1"; row[30] = category; row[34] = "TRUE";
				File.WriteAllText(import, header() + Environment.NewLine + string.Join(",", row) + Environment.NewLine);
			};

			run((suite, module, driver) =>
			{
				// The row imported under Tops, then again under Skirts: both imports finish, and the pattern is in both.
				foreach (string category in new[] { "Tops", "Skirts" })
				{
					// The file is rewritten with this pass's folder before its import.
					write(category);
					// The handlers are queued afresh on each pass, since each is used once.
					driver.On<ImportWizardForm>(w => w.buttonNext.PerformClick())
						.On<ImportWizardForm>(w => { w.textBoxFileName.Text = import; w.buttonNext.PerformClick(); }, w => onPage(w, "Click Next to import the file."))
						.On<ImportWizardForm>(w => w.buttonNext.PerformClick(), w => w.buttonNext.Text.Replace("&", "") == "Finish");
					module.fileMenuUtility.menuItemFileImport.PerformClick();
					Assert.Equal(0, driver.Pending);
				}
				// The pattern the first import made; Rows[0] throws if there is none.
				int id = Convert.ToInt32(new SewingPatterns().Load(name).Rows[0]["SEWINGPATTERNID"]);
				// 1904, Skirts, lists the pattern once after the second import.
				Assert.Single(new SewingPatterns().LoadByCategoryItem(1904).Select("SEWINGPATTERNID = " + id));
			});
		}

		[Fact]
		public void FileExportOfTheInventoryWritesTheEntryOfAPatternWithNoMaker()
		{
			string name = "Pareo " + unique;
			string export = Path.Combine(fixture.Root, "nomaker-" + unique + ".csv");
			run((suite, module, driver) =>
			{
				// A pattern saved with no maker, put into My Inventory from the panel.
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView record = module.openChartsManager.currentChart;
				record.currentForm.textBoxNumber.Text = "P-" + unique;
				record.currentForm.textBoxName.Text = name;
				// Skirts is ticked and no maker is picked.
				record.currentForm.checkedListBoxSewingPatternCategoryItems.SetItemChecked(record.currentForm.checkedListBoxSewingPatternCategoryItems.Items.IndexOf("Skirts"), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				TreeView tree = module.availableSewingPatternsPanelView.currentTreeViewView;
				// Picked in the tree, so the panel's button acts on it.
				tree.SelectedNode = nodes(tree.Nodes).Single(n => n.Text == name);
				// Amount 1, then OK.
				driver.On<MyInventorySewingPatternAddEditItemView>(v => { v.numericUpDownAmount.Value = 1; DialogDriver.Press(v, "OK"); });
				((AvailableSewingPatternsInfoPanelView)module.availableSewingPatternsPanelView.currentInfoPanelView).buttonAddToMyInventory_Click(this, EventArgs.Empty);

				// File > Export of My Inventory: the file is written and names the pattern.
				driver.On<Form>(f => { StartTests.Find<TextBox>(f).Single().Text = export; DialogDriver.Press(f, "Export"); }, f => f.GetType().Name == "ExportWizardForm")
					.On<Form>(f => DialogDriver.Press(f, "OK"), DialogDriver.IsMessage);
				// The same export wizard path as in the first export job.
				module.fileMenuUtility.menuItemFileExport.PerformClick();
				Assert.Equal(0, driver.Pending);
				// The pattern's number and name must appear side by side in some line.
				Assert.Contains(File.ReadAllLines(export), l => l.Contains(",P-" + unique + "," + name + ","));
			});
		}

		[Fact]
		public void FileExportOfTheInventoryListsOnlyTheCategoriesAndKeywordsThePatternHas()
		{
			Keywords keywords = new Keywords();
			DataTable keywordTable = keywords.LoadByModule(19);
			// Three keywords are stored before the module starts.
			Assert.True(keywords.Add(keywordTable, 19, "Crepe " + unique) && keywords.Add(keywordTable, 19, "Denim " + unique)
				&& keywords.Add(keywordTable, 19, "Silk " + unique) && keywords.Save(keywordTable));
			string name = "Culottes " + unique;
			string export = Path.Combine(fixture.Root, "untaken-" + unique + ".csv");
			run((suite, module, driver) =>
			{
				// Culottes' form: Dresses and Skirts, Crepe, Denim and Silk ticked, File > Save; Dresses and Denim unticked, File > Save.
				IChartView record = savedPattern(module, name, "Dresses");
				CheckedListBox categories = record.currentForm.checkedListBoxSewingPatternCategoryItems;
				CheckedListBox ticks = record.currentForm.checkedListBoxSewingPatternKeywords;
				// Skirts is ticked in addition to Dresses.
				categories.SetItemChecked(categories.Items.IndexOf("Skirts"), true);
				foreach (string keyword in new[] { "Crepe", "Denim", "Silk" })
				{
					ticks.SetItemChecked(ticks.Items.IndexOf(keyword + " " + unique), true);
				}
				// The first Save: two folders and three keywords.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				categories.SetItemChecked(categories.Items.IndexOf("Dresses"), false);
				ticks.SetItemChecked(ticks.Items.IndexOf("Denim " + unique), false);
				// The second Save, with Dresses and Denim unticked.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				TreeView tree = module.availableSewingPatternsPanelView.currentTreeViewView;
				// First is used in case the pattern shows under more than one folder node.
				tree.SelectedNode = nodes(tree.Nodes).First(n => n.Text == name);
				driver.On<MyInventorySewingPatternAddEditItemView>(v => { v.numericUpDownAmount.Value = 1; DialogDriver.Press(v, "OK"); });
				((AvailableSewingPatternsInfoPanelView)module.availableSewingPatternsPanelView.currentInfoPanelView).buttonAddToMyInventory_Click(this, EventArgs.Empty);

				// File > Export of My Inventory: Culottes' rows name Skirts, Crepe and Silk, and neither Dresses nor Denim.
				driver.On<Form>(f => { StartTests.Find<TextBox>(f).Single().Text = export; DialogDriver.Press(f, "Export"); }, f => f.GetType().Name == "ExportWizardForm")
					.On<Form>(f => DialogDriver.Press(f, "OK"), DialogDriver.IsMessage);
				module.fileMenuUtility.menuItemFileExport.PerformClick();
				Assert.Equal(0, driver.Pending);
				// All the lines of the pattern are gathered, since the checks below go over every
				// one of them.
				string[] rows = File.ReadAllLines(export).Where(l => l.Contains("," + name + ",")).ToArray();
				Assert.Contains(rows, l => l.Contains(",Skirts,"));
				Assert.Contains(rows, l => l.Contains(",Crepe " + unique + ","));
				Assert.Contains(rows, l => l.Contains(",Silk " + unique + ","));
				// No line names the unticked folder or the unticked keyword.
				Assert.DoesNotContain(rows, l => l.Contains(",Dresses,") || l.Contains(",Denim " + unique + ","));
			});
		}

		[Fact]
		public void FileExportOfTheInventoryWritesTheEntryOfAPatternTakenOutOfItsOnlyCategory()
		{
			string name = "Jumpsuit " + unique;
			string export = Path.Combine(fixture.Root, "nocategory-" + unique + ".csv");
			run((suite, module, driver) =>
			{
				// Jumpsuit filed in Skirts only by its form and put into My Inventory from the panel; View SewingPatterns By
				// Category > Skirts, its tile's Delete, Yes, File > Save.
				savedPattern(module, name, "Skirts");
				TreeView tree = module.availableSewingPatternsPanelView.currentTreeViewView;
				// First picks the pattern's node.
				tree.SelectedNode = nodes(tree.Nodes).First(n => n.Text == name);
				driver.On<MyInventorySewingPatternAddEditItemView>(v => { v.numericUpDownAmount.Value = 1; DialogDriver.Press(v, "OK"); });
				((AvailableSewingPatternsInfoPanelView)module.availableSewingPatternsPanelView.currentInfoPanelView).buttonAddToMyInventory_Click(this, EventArgs.Empty);
				((ViewMenu)module.viewMenuUtility).menuItemViewSewingPatternsByCategory.PerformClick();
				IChartView links = module.openChartsManager.currentChart;
				links.currentInfoPanelView.comboBox.SelectedItem = "Skirts";
				// The pattern's tile is made current before the Delete.
				links.currentLinksView.SetCurrentPanel(links.currentLinksView.FindPanel(name));
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				links.currentInfoPanelView.buttonDelete_Click(this, EventArgs.Empty);
				// Save with the chart current stores the removal from Skirts.
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				// File > Export of My Inventory: the file has Jumpsuit's entry, in no category.
				driver.On<Form>(f => { StartTests.Find<TextBox>(f).Single().Text = export; DialogDriver.Press(f, "Export"); }, f => f.GetType().Name == "ExportWizardForm")
					.On<Form>(f => DialogDriver.Press(f, "OK"), DialogDriver.IsMessage);
				module.fileMenuUtility.menuItemFileExport.PerformClick();
				Assert.Equal(0, driver.Pending);
				// Exactly one line for the pattern, and that line does not name Skirts.
				Assert.DoesNotContain(",Skirts,", Assert.Single(File.ReadAllLines(export), l => l.Contains("," + name + ",")));
			});
		}

		[Fact]
		public void AddOnTheMaximizedByCategoryChartLightsTheSaveShownAndSaveStoresTheLink()
		{
			run((suite, module, driver) =>
			{
				((ViewMenu)module.viewMenuUtility).menuItemViewSewingPatternsByCategory.PerformClick();
				// The By Category chart, now current.
				IChartView links = module.openChartsManager.currentChart;
				links.currentInfoPanelView.comboBox.SelectedItem = "Dresses";
				// A maximized chart shows (under Mono) a copy of the suite's menus made when it was maximized.
				links.WindowState = FormWindowState.Maximized;
				// Lets the maximize finish.
				Application.DoEvents();
				// Reads the suite form's non-public ActiveMenu by reflection and finds its top
				// item of the given text. GetProperty returns null if the framework lacks that
				// property, and the call then throws.
				Func<string, MenuItem> shown = text => ((Menu)typeof(Form).GetProperty("ActiveMenu", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(suite, null))
					.MenuItems.Cast<MenuItem>().Single(m => m.Text == text);
				// Save is grey in the copied File menu before any change.
				Assert.False(shown("&File").MenuItems.Cast<MenuItem>().Single(m => m.Text == "&Save").Enabled);

				driver.On<CategoryItemSewingPatternAddEditItemView>(v => { v.listBoxSewingPatterns.SelectedItem = "Sample pattern"; DialogDriver.Press(v, "OK"); });
				// Sample pattern is added to Dresses, unsaved.
				links.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				Assert.Equal(0, driver.Pending);
				// The File menu shown, opened as a click opens it, offers Save, and Save stores the link.
				typeof(MenuItem).GetMethod("PerformPopup", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(shown("&File"), null);
				// Save is looked up after the popup and read from that menu.
				MenuItem save = shown("&File").MenuItems.Cast<MenuItem>().Single(m => m.Text == "&Save");
				// After the popup, the copied menu's Save reflects the change.
				Assert.True(save.Enabled);
				save.PerformClick();
				// 1902, Dresses, now lists pattern 1901.
				Assert.Single(new SewingPatterns().LoadByCategoryItem(1902).Select("SEWINGPATTERNID = 1901"));
			});
		}

		[Fact]
		public void ACategoryChartSavedAtCloseStoresItsLinkAndLeavesWhatThePatternsFormSavedSinceTheAdd()
		{
			run((suite, module, driver) =>
			{
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				// Tunic's form, kept for later.
				IChartView tunic = module.openChartsManager.currentChart;
				tunic.currentForm.textBoxNumber.Text = "T-" + unique;
				tunic.currentForm.textBoxName.Text = "Tunic " + unique;
				tunic.currentForm.checkedListBoxSewingPatternCategoryItems.SetItemChecked(tunic.currentForm.checkedListBoxSewingPatternCategoryItems.Items.IndexOf("Skirts"), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				((ViewMenu)module.viewMenuUtility).menuItemViewSewingPatternsByCategory.PerformClick();
				IChartView links = module.openChartsManager.currentChart;
				// Dresses is picked, and the Add files Tunic there.
				links.currentInfoPanelView.comboBox.SelectedItem = "Dresses";
				driver.On<CategoryItemSewingPatternAddEditItemView>(v => { v.listBoxSewingPatterns.SelectedItem = "Tunic " + unique; DialogDriver.Press(v, "OK"); });
				// The chart's Add, left unsaved.
				links.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);

				// Tunic's form saves a new number while the chart's Add is unsaved; the chart's save then stores only its link.
				tunic.Activate();
				// A new number, saved with the form current.
				tunic.currentForm.textBoxNumber.Text = "T2-" + unique;
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// The chart closed by its window's close box and its question answered Yes.
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				// Closing the chart with its Add unsaved raises its question, which is answered
				// Yes.
				links.Close();
				Assert.Equal(0, driver.Pending);
				// The number is still the form's T2 value, so the chart's save did not write back
				// its older copy of the pattern.
				Assert.Equal("T2-" + unique, new SewingPatterns().Find(tunic.currentForm.currentID)["SEWINGPATTERNNUMBER"].ToString());
				// The chart's link was stored as well.
				Assert.Single(new SewingPatterns().LoadByCategoryItem(1902).Select("SEWINGPATTERNID = " + tunic.currentForm.currentID));
			});
		}

		[Fact]
		public void SaveAllStoresAPatternAddedOnTheByCategoryChart()
		{
			run((suite, module, driver) =>
			{
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView vest = module.openChartsManager.currentChart;
				vest.currentForm.textBoxNumber.Text = "V-" + unique;
				vest.currentForm.textBoxName.Text = "Vest " + unique;
				vest.currentForm.checkedListBoxSewingPatternCategoryItems.SetItemChecked(vest.currentForm.checkedListBoxSewingPatternCategoryItems.Items.IndexOf("Tops"), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				((ViewMenu)module.viewMenuUtility).menuItemViewSewingPatternsByCategory.PerformClick();
				IChartView links = module.openChartsManager.currentChart;
				links.currentInfoPanelView.comboBox.SelectedItem = "Dresses";
				driver.On<CategoryItemSewingPatternAddEditItemView>(v => { v.listBoxSewingPatterns.SelectedItem = "Vest " + unique; DialogDriver.Press(v, "OK"); });
				links.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// Save All stores the chart's link.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				Assert.Equal(0, driver.Pending);
				// 1902, Dresses, lists the Vest pattern.
				Assert.Single(new SewingPatterns().LoadByCategoryItem(1902).Select("SEWINGPATTERNID = " + vest.currentForm.currentID));
			});
		}

		[Fact]
		public void CtrlSOnAMaximizedChartSavesTheChangeMadeSinceItWasMaximized()
		{
			run((suite, module, driver) =>
			{
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				// Maximized before the change, so the menu copy shown dates from before it.
				chart.WindowState = FormWindowState.Maximized;
				Application.DoEvents();
				// This name has no suffix; the final check finds it by this exact text.
				chart.currentForm.textBoxNumber.Text = "C-1";
				chart.currentForm.textBoxName.Text = "Ctrl Cape";
				chart.currentForm.checkedListBoxSewingPatternCategoryItems.SetItemChecked(chart.currentForm.checkedListBoxSewingPatternCategoryItems.Items.IndexOf("Tops"), true);
				// Ctrl+S, with no menu opened since the change (the copied menu shown still has Save grey), typed as
				// Mono's SendKeys types it (SendKeys itself types into the window manager's active window, which Xvfb lacks).
				chart.currentForm.textBoxName.Focus();
				// The non-public SendKeys.Parse turns ^s, Control plus S, into key events held in
				// the non-public static keys field.
				typeof(SendKeys).GetMethod("Parse", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { "^s" });
				// The internal XplatUI.SendInput delivers those events to the chart's window
				// handle. All of these members are reached by reflection, so on a framework
				// lacking them GetMethod returns null and the call throws.
				typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUI").GetMethod("SendInput", BindingFlags.Static | BindingFlags.NonPublic)
					.Invoke(null, new object[] { chart.Handle, typeof(SendKeys).GetField("keys", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null) });
				// Lets the keys be processed.
				Application.DoEvents();
				// Exactly one stored pattern of this name shows that Ctrl+S saved it.
				Assert.Single(new SewingPatterns().Load().Select("SEWINGPATTERNNAME = 'Ctrl Cape'"));
			});
		}

		[Fact]
		public void GridRowDeletedIsBroughtBackByEditUndoAndDeletedAgainByRedo()
		{
			run((suite, module, driver) =>
			{
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				// Opens the Sewing Patterns table.
				tools.menuItemToolsSystemTablesSewingPatterns.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				// Listed in the grid's view, and laid out by the grid (Mono's DataGrid keeps its laid-out rows in a field).
				Func<bool> listed = () => chart.currentGrid.CurrentDataView.Cast<DataRowView>().Any(r => r["SEWINGPATTERNNAME"].ToString() == "Sample pattern")
					&& ((Array)typeof(DataGrid).GetField("rows", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(chart.currentGrid)).Length == chart.currentGrid.CurrentDataView.Count;
				// Every pattern of the maker is picked and deleted, so the grid empties.
				EditMenu edit = (EditMenu)module.editMenuUtility;
				// Select All selects every row of the grid, so the Delete Row after it removes
				// them all.
				edit.menuItemEditSelectAll.PerformClick();
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				tools.menuItemToolsDeleteRow.PerformClick();
				// The view is empty, since deleted rows are hidden from it.
				Assert.Empty(chart.currentGrid.CurrentDataView);

				// Undo brings the rows back. listed also checks that the grid laid them out,
				// reading Mono's non-public rows field by reflection.
				edit.menuItemEditUndo.PerformClick();
				Assert.True(listed());
				// Redo deletes them again, so Sample pattern is gone from the view.
				edit.menuItemEditRedo.PerformClick();
				Assert.False(listed());
				// The table's unsaved deletes are answered No at close.
				driver.On<Form>(f => DialogDriver.Press(f, "No"), f => DialogDriver.IsMessage(f) && f.Text == "Save");
			});
		}

		[Fact]
		public void EditFindAndReplaceAreOfferedOnlyWhereTheModuleCanFindAndReplace()
		{
			run((suite, module, driver) =>
			{
				EditMenu edit = (EditMenu)module.editMenuUtility;
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesSewingPatterns.PerformClick();
				// The Sewing Patterns table offers neither Find nor Replace.
				Assert.False(edit.menuItemEditFind.Enabled || edit.menuItemEditReplace.Enabled);
				// Undo is off, with nothing done yet, while Go To is on.
				Assert.True(!edit.menuItemEditUndo.Enabled && edit.menuItemEditGoTo.Enabled);

				module.OpenChart(1901);
				// The pattern form offers neither Find nor Replace either.
				Assert.False(edit.menuItemEditFind.Enabled || edit.menuItemEditReplace.Enabled);
			});
		}

		[Fact]
		public void EditMenuOfAChartBroughtForwardAgainIsAsWhenItOpened()
		{
			run((suite, module, driver) =>
			{
				EditMenu edit = (EditMenu)module.editMenuUtility;
				// One sign per item, + when enabled and - when disabled, for Clear, Find, Replace
				// and Go To in that order; for example "- - - +".
				Func<string> shown = () => string.Join(" ", new[] { edit.menuItemEditClear, edit.menuItemEditFind, edit.menuItemEditReplace, edit.menuItemEditGoTo }.Select(m => m.Enabled ? "+" : "-"));
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				IChartView grid = systemTable(module, tools.menuItemToolsSystemTablesSewingPatterns);
				// The grid's state right after it opened.
				string opened = shown();
				module.OpenChart(1901);
				IChartView pattern = module.openChartsManager.currentChart;
				// The pattern form's state right after it opened.
				string patternOpened = shown();

				// Window > the grid, then Window > the pattern's chart.
				bringForward(grid);
				Assert.Same(grid, module.openChartsManager.currentChart);
				// Brought forward again, the grid shows the state it opened with.
				Assert.Equal(opened, shown());
				bringForward(pattern);
				Assert.Same(pattern, module.openChartsManager.currentChart);
				Assert.Equal(patternOpened, shown());
				// Clicking the ticked Sewing Patterns item closes the table.
				tools.menuItemToolsSystemTablesSewingPatterns.PerformClick();
			});
		}

		[Fact]
		public void FileCloseOfTheOnlyTableLeavesNoClosedChartCurrent()
		{
			run((suite, module, driver) =>
			{
				// The Manufacturers table is the only chart open.
				systemTable(module, ((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesManufacturers);
				module.fileMenuUtility.menuItemFileClose.PerformClick();
				// After it closes no chart is current; a reference left to the closed chart would
				// fail this.
				Assert.Null(module.openChartsManager.currentChart);
			});
		}

		[Fact]
		public void MakerDeletedAfterAnAddOnTheManufacturersGridLeavesItAndTheGridTakesAClick()
		{
			run((suite, module, driver) =>
			{
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				IChartView chart = systemTable(module, tools.menuItemToolsSystemTablesManufacturers);
				// Bobbin is named in the Add dialog.
				driver.On<ManufacturerAddEditItemView>(v => { v.textBoxName.Text = "Bobbin " + unique; DialogDriver.Press(v, "OK"); });
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// Saved, so the maker is stored before the delete below.
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				// Another maker chosen (the grid's last row), Tools > Delete Row, Yes; then a click on the last row.
				Func<string[]> names = () => chart.currentGrid.CurrentDataView.Cast<DataRowView>().Select(r => r["MANUFACTURERNAME"].ToString()).ToArray();
				// The row count after the Add.
				int count = names().Length;
				// The last row's maker, which must be a different maker.
				string other = names()[count - 1];
				Assert.NotEqual("Bobbin " + unique, other);
				// Column 1 of the last row is made current; with 6 rows that is row 5.
				chart.currentGrid.CurrentCell = new DataGridCell(count - 1, 1);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				tools.menuItemToolsDeleteRow.PerformClick();
				// The view no longer lists that maker.
				Assert.DoesNotContain(other, names());
				// With one row fewer, count - 2 is the new last row; with 6 rows at first, that is
				// row 4.
				chart.currentGrid.CurrentCell = new DataGridCell(count - 2, 1);
				// The grid takes the click, making that row current.
				Assert.Equal(count - 2, chart.currentGrid.CurrentRowIndex);
				// The unsaved delete is answered No at close.
				driver.On<Form>(f => DialogDriver.Press(f, "No"), f => DialogDriver.IsMessage(f) && f.Text == "Save");
				// Closes the table through its ticked menu item.
				tools.menuItemToolsSystemTablesManufacturers.PerformClick();
			});
		}

		[Fact]
		public void FirstMakerDeletedAfterAnAddOnTheManufacturersGridLeavesItAndTheGridTakesAClick()
		{
			run((suite, module, driver) =>
			{
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				IChartView chart = systemTable(module, tools.menuItemToolsSystemTablesManufacturers);
				driver.On<ManufacturerAddEditItemView>(v => { v.textBoxName.Text = "Zigzag " + unique; DialogDriver.Press(v, "OK"); });
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				// A click on the first row's header, Tools > Delete Row, Yes; then a click on the last row's header (the
				// grid's own mouse handling).
				Func<string[]> names = () => chart.currentGrid.CurrentDataView.Cast<DataRowView>().Select(r => r["MANUFACTURERNAME"].ToString()).ToArray();
				int count = names().Length;
				string first = names()[0];
				// Sends a left button press to the grid's protected OnMouseDown, 3 pixels from the
				// left and 3 below the top of the row's first cell. The press lands on the row
				// header, so the grid's own mouse handling runs.
				Action<int> click = row => typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(chart.currentGrid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 3, chart.currentGrid.GetCellBounds(row, 0).Y + 3, 0) });
				// The header of the first row.
				click(0);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				tools.menuItemToolsDeleteRow.PerformClick();
				Assert.DoesNotContain(first, names());
				// count - 2 is the last row after the delete; with 5 rows at first, that is row 3.
				click(count - 2);
				Assert.Equal(count - 2, chart.currentGrid.CurrentRowIndex);
				driver.On<Form>(f => DialogDriver.Press(f, "No"), f => DialogDriver.IsMessage(f) && f.Text == "Save");
				tools.menuItemToolsSystemTablesManufacturers.PerformClick();
			});
		}

		[Fact]
		public void EditUndoOfAMakersDeleteWaitsForTheManufacturersGridAndLeavesThePatternOfTheSameIdAlone()
		{
			run((suite, module, driver) =>
			{
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				EditMenu edit = (EditMenu)module.editMenuUtility;
				// Both tables are open, with Manufacturers in front.
				IChartView patterns = systemTable(module, tools.menuItemToolsSystemTablesSewingPatterns);
				IChartView makers = systemTable(module, tools.menuItemToolsSystemTablesManufacturers);
				// The maker names in view order.
				Func<string[]> names = () => makers.currentGrid.CurrentDataView.Cast<DataRowView>().Select(r => r["MANUFACTURERNAME"].ToString()).ToArray();

				// The maker 1901 is deleted; the pattern 1901 stands in the Sewing Patterns grid.
				makers.currentGrid.CurrentCell = new DataGridCell(Array.IndexOf(names(), "Independent Designer"), 1);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				tools.menuItemToolsDeleteRow.PerformClick();
				// The maker is gone from the view.
				Assert.DoesNotContain("Independent Designer", names());

				// Window > Sewing Patterns: Undo and Redo leave its rows alone.
				bringForward(patterns);
				// The patterns table is now the current chart.
				Assert.Same(patterns, module.openChartsManager.currentChart);
				// Undo and then Redo in the patterns table, which has no change of its own.
				edit.menuItemEditUndo.PerformClick();
				edit.menuItemEditRedo.PerformClick();
				// Pattern 1901 keeps RowState Unchanged: the maker's undo history did not reach a
				// row that only shares its id.
				Assert.Equal(DataRowState.Unchanged, patterns.currentGrid.dataTable.Rows.Cast<DataRow>().Single(r => r["SEWINGPATTERNID"].ToString() == "1901").RowState);

				// Window > Manufacturers: Undo brings the maker back.
				bringForward(makers);
				Assert.Same(makers, module.openChartsManager.currentChart);
				// Undo with Manufacturers current brings the maker back.
				edit.menuItemEditUndo.PerformClick();
				Assert.Contains("Independent Designer", names());
				driver.On<Form>(f => DialogDriver.Press(f, "No"), f => DialogDriver.IsMessage(f) && f.Text == "Save");
				// Both tables are closed through their ticked menu items.
				tools.menuItemToolsSystemTablesManufacturers.PerformClick();
				tools.menuItemToolsSystemTablesSewingPatterns.PerformClick();
			});
		}

		[Fact]
		public void RecentFileEntryOfASavedPatternOpensThatPattern()
		{
			run((suite, module, driver) =>
			{
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentForm.textBoxNumber.Text = "R-" + unique;
				chart.currentForm.textBoxName.Text = "Raglan " + unique;
				CheckedListBox categories = chart.currentForm.checkedListBoxSewingPatternCategoryItems;
				categories.SetItemChecked(categories.Items.IndexOf("Tops"), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// The id of the saved pattern.
				int id = chart.currentInfoPanelView.currentID;
				// The form is closed, so only the recent entry can open the pattern again.
				module.fileMenuUtility.menuItemFileClose.PerformClick();

				// File > the recent entry (named by the pattern's id).
				module.fileMenuUtility.menuItemFileSeparator5.Parent.MenuItems.Cast<MenuItem>().Single(m => m.Text == id.ToString()).PerformClick();
				// The chart opened by the recent entry, which was found among the File menu's
				// items by the id as text.
				chart = module.openChartsManager.currentChart;
				Assert.IsType<SewingPatternChartView>(chart);
				Assert.Equal("Raglan " + unique, chart.currentForm.textBoxName.Text);
				// It is the saved pattern, by id and by name.
				Assert.Equal(id, chart.currentID);
			});
		}

		[Fact]
		public void RecentFileEntryOfAPatternSavedInAnEarlierRunOpensItAfterEasyThreadsStarted()
		{
			// The recent-file list as an earlier run left it: the sample pattern's entry, named by its id.
			QuanoLix.easySuite.easyModules.easySewingPatterns.ConfigDAO.MRUs mrus = new QuanoLix.easySuite.easyModules.easySewingPatterns.ConfigDAO.MRUs();
			// The stored list is loaded, and one entry is added and saved before the suite starts.
			mrus.Load();
			mrus.Add(44, "1901", "1901");
			mrus.Save(mrus.currentDataTable);

			// The suite starts on easyThreads; Modules > easySewingPatterns; File > the entry.
			ModuleJobs.Run<easySuite.easyModules.easyThreads.easyThread>(fixture, 1, (suite, threads, driver) =>
			{
				// Switching modules shows the activation wizard, which is answered by continuing
				// the trial.
				driver.On<easySuite.Views.ActivationWizard.ActivationWizardForm>(StartTests.ContinueTrial);
				// Module 19 becomes current, and the assertion below checks that it is the
				// sewing-pattern module.
				suite.SetCurrentModule(19);
				easySewingPattern module = Assert.IsType<easySewingPattern>(suite.CurrentModule);
				// The File menu entry named 1901 is clicked.
				module.fileMenuUtility.menuItemFileSeparator5.Parent.MenuItems.Cast<MenuItem>().Single(m => m.Text == "1901").PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				Assert.IsType<SewingPatternChartView>(chart);
				// The chart it opened is the sample pattern's.
				Assert.Equal(1901, chart.currentID);
			});
		}

		[Fact]
		public void DeleteRowOfARightClickOnTheGridBehindAnotherDeletesInTheGridClicked()
		{
			run((suite, module, driver) =>
			{
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				IChartView patterns = systemTable(module, tools.menuItemToolsSystemTablesSewingPatterns);
				IChartView makers = systemTable(module, tools.menuItemToolsSystemTablesManufacturers);
				// The maker count, kept to show that the makers table is left alone.
				int makerCount = makers.currentGrid.CurrentDataView.Count;
				Func<string[]> names = () => patterns.currentGrid.CurrentDataView.Cast<DataRowView>().Select(r => r["SEWINGPATTERNNAME"].ToString()).ToArray();
				// The pattern on the current row of the patterns grid.
				string pattern = names()[patterns.currentGrid.CurrentRowIndex];

				// With Manufacturers in front, a right-click on the Sewing Patterns grid, its menu's Delete Row, Yes.
				patterns.currentGrid.dataGrid_MouseDown(patterns.currentGrid, new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				// The module's context menu item Delete Row.
				module.ContextMenu.MenuItems.Cast<MenuItem>().Single(m => m.Text == "Delete Row").PerformClick();
				// The right-click made the patterns table current.
				Assert.Same(patterns, module.openChartsManager.currentChart);
				// The pattern on its current row was deleted there.
				Assert.DoesNotContain(pattern, names());
				// Nothing left the makers table.
				Assert.Equal(makerCount, makers.currentGrid.CurrentDataView.Count);
				driver.On<Form>(f => DialogDriver.Press(f, "No"), f => DialogDriver.IsMessage(f) && f.Text == "Save");
				tools.menuItemToolsSystemTablesSewingPatterns.PerformClick();
				tools.menuItemToolsSystemTablesManufacturers.PerformClick();
			});
		}

		[Fact]
		public void EditUndoInAGridUndoesItsOwnLastDeleteWhileAnotherGridsDeleteIsTheLastOne()
		{
			run((suite, module, driver) =>
			{
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				EditMenu edit = (EditMenu)module.editMenuUtility;
				IChartView makers = systemTable(module, tools.menuItemToolsSystemTablesManufacturers);
				IChartView patterns = systemTable(module, tools.menuItemToolsSystemTablesSewingPatterns);
				// The values of one column in a chart's view.
				Func<IChartView, string, string[]> names = (chart, column) => chart.currentGrid.CurrentDataView.Cast<DataRowView>().Select(r => r[column].ToString()).ToArray();

				// A maker deleted in Manufacturers, then a pattern in Sewing Patterns.
				bringForward(makers);
				// The maker on the current row.
				string maker = names(makers, "MANUFACTURERNAME")[makers.currentGrid.CurrentRowIndex];
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				tools.menuItemToolsDeleteRow.PerformClick();
				bringForward(patterns);
				// The pattern on the current row.
				string pattern = names(patterns, "SEWINGPATTERNNAME")[patterns.currentGrid.CurrentRowIndex];
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				tools.menuItemToolsDeleteRow.PerformClick();

				// Back in Manufacturers, Edit > Undo brings the maker back; then nothing is left to undo there.
				bringForward(makers);
				// Undo in Manufacturers undoes that table's own delete, although the patterns
				// delete came later.
				edit.menuItemEditUndo.PerformClick();
				Assert.Contains(maker, names(makers, "MANUFACTURERNAME"));
				// The pattern delete stays in place.
				Assert.DoesNotContain(pattern, names(patterns, "SEWINGPATTERNNAME"));
				// Nothing else is left to undo in Manufacturers.
				Assert.False(edit.menuItemEditUndo.Enabled);
				// Two Save questions, one for each table, each answered No.
				driver.On<Form>(f => DialogDriver.Press(f, "No"), f => DialogDriver.IsMessage(f) && f.Text == "Save");
				driver.On<Form>(f => DialogDriver.Press(f, "No"), f => DialogDriver.IsMessage(f) && f.Text == "Save");
				tools.menuItemToolsSystemTablesManufacturers.PerformClick();
				tools.menuItemToolsSystemTablesSewingPatterns.PerformClick();
			});
		}

		[Fact]
		public void AClickBackOnTheChartInFrontAfterARightClickOnTheGridBehindMakesItCurrentAgain()
		{
			run((suite, module, driver) =>
			{
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				IChartView patterns = systemTable(module, tools.menuItemToolsSystemTablesSewingPatterns);
				IChartView makers = systemTable(module, tools.menuItemToolsSystemTablesManufacturers);

				// With Manufacturers in front, a right-click on the Sewing Patterns grid; then a click on the Manufacturers
				// title bar, which Mono's window manager answers by activating the chart.
				patterns.currentGrid.dataGrid_MouseDown(patterns.currentGrid, new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
				// The right-click made the patterns table current although the makers table is in
				// front.
				Assert.Same(patterns, module.openChartsManager.currentChart);
				// Mono's non-public WindowManager of the makers form, read by reflection; its
				// Activate is the step that answers a title-bar click.
				object windowManager = typeof(Form).GetProperty("WindowManager", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(makers);
				windowManager.GetType().GetMethod("Activate", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(windowManager, null);
				Application.DoEvents();
				// After the message loop, the makers table is current again.
				Assert.Same(makers, module.openChartsManager.currentChart);
				tools.menuItemToolsSystemTablesSewingPatterns.PerformClick();
				tools.menuItemToolsSystemTablesManufacturers.PerformClick();
			});
		}

		[Fact]
		public void DeleteRowOfTheOnlyMakerLeftAfterAnAddTakesItOffTheGrid()
		{
			run((suite, module, driver) =>
			{
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				IChartView chart = systemTable(module, tools.menuItemToolsSystemTablesManufacturers);
				driver.On<ManufacturerAddEditItemView>(v => { v.textBoxName.Text = "Sage " + unique; DialogDriver.Press(v, "OK"); });
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				// The other makers deleted (not saved), then a click on the header of the only row left, Delete Row, Yes.
				Func<string[]> names = () => chart.currentGrid.CurrentDataView.Cast<DataRowView>().Select(r => r["MANUFACTURERNAME"].ToString()).ToArray();
				// Deletes the first row that is not Sage until one row remains. For [Apple, Sage,
				// Zinc], Apple at row 0 goes first, then Zinc at row 1, leaving Sage.
				while (names().Length > 1)
				{
					chart.currentGrid.CurrentCell = new DataGridCell(names()[0] == "Sage " + unique ? 1 : 0, 1);
					driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
					tools.menuItemToolsDeleteRow.PerformClick();
				}
				// A left press on the header of row 0, the only row left, through the protected
				// OnMouseDown.
				typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(chart.currentGrid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 3, chart.currentGrid.GetCellBounds(0, 0).Y + 3, 0) });
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				tools.menuItemToolsDeleteRow.PerformClick();
				// The grid is empty.
				Assert.Empty(names());
				driver.On<Form>(f => DialogDriver.Press(f, "No"), f => DialogDriver.IsMessage(f) && f.Text == "Save");
				tools.menuItemToolsSystemTablesManufacturers.PerformClick();
			});
		}

		[Fact]
		public void AMakerAddedAndUndoneBeforeSaveAllIsNotStored()
		{
			run((suite, module, driver) =>
			{
				IChartView chart = systemTable(module, ((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesManufacturers);
				driver.On<ManufacturerAddEditItemView>(v => { v.textBoxName.Text = "Violet " + unique; DialogDriver.Press(v, "OK"); });
				// The Add stores nothing yet, and Undo takes it back before Save All.
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				((EditMenu)module.editMenuUtility).menuItemEditUndo.PerformClick();
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// COUNT(*) comes back as the text 0.
				Assert.Equal("0", userRows("SELECT COUNT(*) FROM MANUFACTURER WHERE MANUFACTURERNAME = 'Violet " + unique + "'"));
			});
		}

		[Fact]
		public void AMakerAddedAndUndoneBeforeSaveAllLeavesNoModuleLinkStored()
		{
			run((suite, module, driver) =>
			{
				IChartView chart = systemTable(module, ((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesManufacturers);
				// Named to sort first: the Add makes the row added current wherever the sorted grid shows it, and Undo takes it back.
				driver.On<ManufacturerAddEditItemView>(v => { v.textBoxName.Text = "Aaa Xenia " + unique; DialogDriver.Press(v, "OK"); });
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// The id the Add gave, read before Undo removes the row.
				string id = chart.currentGrid.CurrentDataView.Table.Select("MANUFACTURERNAME = 'Aaa Xenia " + unique + "'").Single()["MANUFACTURERID"].ToString();
				((EditMenu)module.editMenuUtility).menuItemEditUndo.PerformClick();
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// Neither the maker nor its link is stored, so no maker added later under this id shows in the module.
				Assert.Equal("0", userRows("SELECT COUNT(*) FROM MODULEMANUFACTURER WHERE MODULEMANUFACTURERMANUFACTURERID = " + id));
			});
		}

		[Fact]
		public void APatternAddedAndUndoneInTheGridLeavesNoFolderLinkAndOneUnderAMakerWithoutAFolderOpensInItsForm()
		{
			run((suite, module, driver) =>
			{
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				// A maker added in Manufacturers gets its folder; Independent Designer has none.
				IChartView makers = systemTable(module, tools.menuItemToolsSystemTablesManufacturers);
				driver.On<ManufacturerAddEditItemView>(v => { v.textBoxName.Text = "Maple " + unique; DialogDriver.Press(v, "OK"); });
				makers.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// Save All stores Maple together with its folder.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();

				// Sewing Patterns: Cloak added under Maple and undone, Kilt added under Independent Designer, Save All.
				IChartView patterns = systemTable(module, tools.menuItemToolsSystemTablesSewingPatterns);
				// Picks the maker in the panel combo, adds a pattern with number 1 through the
				// dialog, and returns the pattern's id from the grid's table.
				Func<string, string, string> add = (maker, name) =>
				{
					patterns.currentInfoPanelView.comboBox.SelectedItem = maker;
					driver.On<SewingPatternAddEditItemView>(v => { v.textBoxNumber.Text = "1"; v.textBoxName.Text = name; DialogDriver.Press(v, "OK"); });
					patterns.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
					return patterns.currentGrid.dataTable.Select("SEWINGPATTERNNAME = '" + name + "'").Single()["SEWINGPATTERNID"].ToString();
				};
				// Cloak is added under Maple and then undone.
				string cloak = add("Maple " + unique, "Cloak " + unique);
				((EditMenu)module.editMenuUtility).menuItemEditUndo.PerformClick();
				// Kilt is added under the maker without a folder.
				string kilt = add("Independent Designer", "Kilt " + unique);
				// Save All stores Kilt only.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();

				// No link is stored for a later pattern to take over, none to folder 0, and Kilt opens in its form.
				Assert.Equal("0", userRows("SELECT COUNT(*) FROM MODULEITEMCATEGORYITEM WHERE MODULEITEMCATEGORYITEMMODULEITEMID IN (" + cloak + ", " + kilt + ")"));
				// Kilt's id opens a form that shows its name.
				module.OpenChart(Convert.ToInt32(kilt));
				Assert.Equal("Kilt " + unique, module.openChartsManager.currentChart.currentForm.textBoxName.Text);
			});
		}

		[Fact]
		public void AMakerAddedAgainUnderTheNameOfAMakerAddedAndUndoneIsLinkedAndShowsInTheGrid()
		{
			run((suite, module, driver) =>
			{
				MenuItem manufacturers = ((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesManufacturers;
				IChartView chart = systemTable(module, manufacturers);
				driver.On<ManufacturerAddEditItemView>(v => { v.textBoxName.Text = "Birch " + unique; DialogDriver.Press(v, "OK"); });
				// Added, then undone, then the same name added again.
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				((EditMenu)module.editMenuUtility).menuItemEditUndo.PerformClick();
				driver.On<ManufacturerAddEditItemView>(v => { v.textBoxName.Text = "Birch " + unique; DialogDriver.Press(v, "OK"); });
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// Save All stores the second add.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// The grid opened again shows the maker.
				Assert.Contains("Birch " + unique, systemTable(module, manufacturers).currentGrid.CurrentDataView.Cast<DataRowView>().Select(r => r["MANUFACTURERNAME"].ToString()));
			});
		}

		[Fact]
		public void AMakerAddedAndUndoneOrDeletedBeforeSaveAllLeavesNoFolderStored()
		{
			run((suite, module, driver) =>
			{
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				IChartView chart = systemTable(module, tools.menuItemToolsSystemTablesManufacturers);
				// Queues the dialog's answer and adds a maker of the given name.
				Action<string> add = name =>
				{
					driver.On<ManufacturerAddEditItemView>(v => { v.textBoxName.Text = name; DialogDriver.Press(v, "OK"); });
					chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				};
				// Juniper added, undone and added again; Quince added and deleted by Delete Row; Save All.
				add("Juniper " + unique);
				((EditMenu)module.editMenuUtility).menuItemEditUndo.PerformClick();
				add("Juniper " + unique);
				add("Quince " + unique);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				// Delete Row acts on Quince, the row made current by the last Add.
				tools.menuItemToolsDeleteRow.PerformClick();
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// Exactly Juniper comes back: one folder row, and none for Quince.
				Assert.Equal("Juniper " + unique, userRows("SELECT CATEGORYITEMNAME FROM CATEGORYITEM WHERE CATEGORYITEMNAME IN ('Juniper " + unique + "', 'Quince " + unique + "')"));
			});
		}

		[Fact]
		public void AShippedRatingDeletedAndSavedIsStoredDeletedAndUndoStoresItBack()
		{
			run((suite, module, driver) =>
			{
				IChartView chart = systemTable(module, ((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesRatings);
				// Fair's row is made current by its position in the view.
				chart.currentGrid.CurrentCell = new DataGridCell(chart.currentGrid.CurrentDataView.Cast<DataRowView>().Select(r => r["RATINGNAME"].ToString()).ToList().IndexOf("Fair"), 1);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsDeleteRow.PerformClick();
				// Save All stores the delete.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// The stored flag of rating 1902, named Fair, reads True.
				Assert.Equal("True", userRows("SELECT RATINGISDELETED FROM RATING WHERE RATINGNAME = 'Fair' AND RATINGID = 1902"));
				((EditMenu)module.editMenuUtility).menuItemEditUndo.PerformClick();
				// Undo, then Save All, stores the row live again.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// The flag now reads False.
				Assert.Equal("False", userRows("SELECT RATINGISDELETED FROM RATING WHERE RATINGID = 1902"));
			});
		}

		[Fact]
		public void ShowDeletedOnAnEmptiedPatternsGridShowsTheDeletedRowsAndHidesThemAgain()
		{
			run((suite, module, driver) =>
			{
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				IChartView chart = systemTable(module, tools.menuItemToolsSystemTablesSewingPatterns);
				// Listed in the grid's view, and laid out by the grid (Mono's DataGrid keeps its laid-out rows in a field).
				Func<int> laidOut = () => ((Array)typeof(DataGrid).GetField("rows", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(chart.currentGrid)).Length;
				((EditMenu)module.editMenuUtility).menuItemEditSelectAll.PerformClick();
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				tools.menuItemToolsDeleteRow.PerformClick();
				// Every row is deleted.
				Assert.Empty(chart.currentGrid.CurrentDataView);

				CheckBox showDeleted = chart.currentInfoPanelView.checkBoxShowDeleted;
				// Show Deleted lists the deleted rows again.
				showDeleted.Checked = true;
				Assert.NotEmpty(chart.currentGrid.CurrentDataView);
				// The grid laid out as many rows as the view lists.
				Assert.Equal(chart.currentGrid.CurrentDataView.Count, laidOut());
				showDeleted.Checked = false;
				// Unticked, the deleted rows are hidden again.
				Assert.Empty(chart.currentGrid.CurrentDataView);
				driver.On<Form>(f => DialogDriver.Press(f, "No"), f => DialogDriver.IsMessage(f) && f.Text == "Save");
			});
		}

		[Fact]
		public void OpeningAndSavingTheManufacturersGridStoresNoRecentEntryWithoutAName()
		{
			run((suite, module, driver) =>
			{
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				systemTable(module, tools.menuItemToolsSystemTablesManufacturers);
				// Save All with the table open; the table is then closed through its ticked item.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				tools.menuItemToolsSystemTablesManufacturers.PerformClick();
				// No recent entry has an empty or NULL menu name.
				Assert.Equal("0", userRows("SELECT COUNT(*) FROM MRU WHERE MRUMENUNAME = '' OR MRUMENUNAME IS NULL"));
			});
		}

		[Fact]
		public void UndoOfAnAddInTheRatingsGridSortedByNameTakesAwayTheRowAddedAndSaveAllStoresNone()
		{
			run((suite, module, driver) =>
			{
				IChartView chart = systemTable(module, ((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesRatings);
				// The grid's view, sorted and read directly.
				DataView view = chart.currentGrid.CurrentDataView;
				// The ids in view order joined by commas, for example "1901,1902,1903".
				Func<string> shown = () => string.Join(",", view.Cast<DataRowView>().Select(r => r["RATINGID"]));
				// The Name heading clicked: the new rating, without a name, shows first.
				view.Sort = "RATINGNAME";
				string before = shown();
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// The last row of the grid's table is the one the Add appended, wherever the sort
				// shows it.
				string id = chart.currentGrid.dataTable.Rows[chart.currentGrid.dataTable.Rows.Count - 1]["RATINGID"].ToString();
				EditMenu edit = (EditMenu)module.editMenuUtility;
				edit.menuItemEditUndo.PerformClick();
				// Undo restores the view exactly.
				Assert.Equal(before, shown());
				edit.menuItemEditRedo.PerformClick();
				// Redo brings the row back.
				Assert.Contains(id, shown());
				edit.menuItemEditUndo.PerformClick();
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// Undone again before Save All, so no row with that id is stored.
				Assert.Equal("0", userRows("SELECT COUNT(*) FROM RATING WHERE RATINGID = " + id));
			});
		}

		[Fact]
		public void RedoOfADeleteRowWhileAnotherNameCellIsOpenKeepsTheNameTypedInItsRowAndSaveAllStoresIt()
		{
			run((suite, module, driver) =>
			{
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				IChartView chart = systemTable(module, tools.menuItemToolsSystemTablesManufacturers);
				// The grid, held for the lookups below.
				IDatagridView grid = chart.currentGrid;
				// Three makers, named to come last in the grid.
				foreach (string name in new[] { "Zz Birch ", "Zz Indigo ", "Zz Maple " })
				{
					driver.On<ManufacturerAddEditItemView>(v => { v.textBoxName.Text = name + unique; DialogDriver.Press(v, "OK"); });
					chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				}
				// The three makers are saved.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// A maker's position in the view, by the name prefix plus the suffix.
				Func<string, int> row = name => grid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["MANUFACTURERNAME"].ToString() == name + unique);

				// Birch deleted and the delete undone; Maple's name cell clicked and a name typed there; Edit > Redo.
				grid.CurrentCell = new DataGridCell(row("Zz Birch "), 1);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				// Birch is deleted, and the delete is then undone.
				tools.menuItemToolsDeleteRow.PerformClick();
				EditMenu edit = (EditMenu)module.editMenuUtility;
				edit.menuItemEditUndo.PerformClick();
				// Maple's name cell is made current.
				grid.CurrentCell = new DataGridCell(row("Zz Maple "), 1);
				((ColumnStyleView)grid.dgTableStyle.GridColumnStyles["MANUFACTURERNAME"]).datagridController._textBox.Text = "Zz Way " + unique;
				// Redo repeats the Birch delete while Maple's cell editor holds the typed name.
				edit.menuItemEditRedo.PerformClick();
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// Expected: Birch deleted, Maple renamed Way and Indigo as it was, so ordered by
				// name the result is Indigo, then Way.
				Assert.Equal("Zz Indigo " + unique + " | Zz Way " + unique, userRows("SELECT MANUFACTURERNAME FROM MANUFACTURER WHERE MANUFACTURERNAME LIKE 'Zz %" + unique + "' AND MANUFACTURERISDELETED = 0 ORDER BY MANUFACTURERNAME"));
			});
		}

		[Fact]
		public void ManufacturersAndRatingsLeftOpenComeBackEachAsAChartOfItsOwn()
		{
			run((suite, module, driver) =>
			{
				// Manufacturers and Ratings were open when the module last closed (stored under its id): its start
				// opens both again.
				easySuite.easyModules.easySewingPatterns.ConfigDAO.OpenedCharts opened = new easySuite.easyModules.easySewingPatterns.ConfigDAO.OpenedCharts();
				// The id the module runs under.
				int moduleID = module.moduleManager.currentModuleID;
				// The opened-chart rows stored for that module.
				DataTable charts = opened.LoadByModule(moduleID);
				foreach (IChartView.ChartTypes type in new[] { IChartView.ChartTypes.Manufacturers, IChartView.ChartTypes.Ratings })
				{
					// One row for each chart type, with id text 0, a position, a size and the
					// Normal state given as text.
					Assert.True(opened.Add(charts, moduleID, (int)type, "0", "{X=0,Y=0}", "{Width=640, Height=480}", "Normal", 1));
				}
				// The rows are stored.
				Assert.True(opened.Save());
				// Rereading the start options opens the charts listed.
				module.LoadModuleStartOptions();
				Assert.Single(suite.MdiChildren.OfType<RatingChartView>());
				// One chart of each type is open.
				Assert.Single(suite.MdiChildren.OfType<ManufacturerChartView>());
			});
		}

		[Fact]
		public void ChartsLeftOpenAtAModuleChangeComeBackInTheirOwnModuleOnly()
		{
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Manufacturers; Modules > easyQuiltPatterns, its Keywords table opened there.
				systemTable(module, ((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesManufacturers);
				// The activation wizard shown on the module switch is continued as a trial.
				driver.On<easySuite.Views.ActivationWizard.ActivationWizardForm>(StartTests.ContinueTrial);
				// Module 6; the next assertion checks that it is the quilt module.
				suite.SetCurrentModule(6);
				easySuite.easyModules.easyQuiltPatterns.easyQuiltPattern quilt = Assert.IsType<easySuite.easyModules.easyQuiltPatterns.easyQuiltPattern>(suite.CurrentModule);
				MenuItem keywords = quilt.toolsMenuUtility.menuItemToolsSystemTablesKeywords;
				// A tick left by another job would make the click close the table, so the tick is
				// cleared first, as systemTable does.
				if (keywords.Checked)
				{
					keywords.PerformClick();
				}
				keywords.PerformClick();

				// Modules > easySewingPatterns: its Manufacturers table comes back, quilt's Keywords table doesn't.
				driver.On<easySuite.Views.ActivationWizard.ActivationWizardForm>(StartTests.ContinueTrial);
				// Back to module 19.
				suite.SetCurrentModule(19);
				Assert.IsType<easySewingPattern>(suite.CurrentModule);
				Assert.Single(suite.MdiChildren.OfType<ManufacturerChartView>());
				// The quilt module's Keywords table does not come back with this module.
				Assert.Empty(suite.MdiChildren.OfType<KeywordChartView>());
			});
		}

		[Fact]
		public void ATableClosedByItsMenuItemBehindAnotherLeavesFileCloseToTheTableInFront()
		{
			run((suite, module, driver) =>
			{
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				tools.menuItemToolsSystemTablesManufacturers.PerformClick();
				tools.menuItemToolsSystemTablesKeywords.PerformClick();
				tools.menuItemToolsSystemTablesRatings.PerformClick();
				// Keywords, behind Ratings, is closed by its menu item; File > Close then closes Ratings, the table in front.
				tools.menuItemToolsSystemTablesKeywords.PerformClick();
				// File > Close acts on the table in front, Ratings.
				module.fileMenuUtility.menuItemFileClose.PerformClick();
				// Only Manufacturers is left open.
				Assert.Equal(new[] { typeof(ManufacturerChartView) }, suite.MdiChildren.Select(f => f.GetType()).ToArray());
			});
		}

		[Fact]
		public void TheKeywordChartBroughtBackShowsThePatternsOnALiveLinkOfTheKeywordPicked()
		{
			Keywords keywords = new Keywords();
			DataTable keywordTable = keywords.LoadByModule(19);
			// Satin is stored before the module starts.
			Assert.True(keywords.Add(keywordTable, 19, "Satin " + unique) && keywords.Save(keywordTable));

			run((suite, module, driver) =>
			{
				// Two patterns given Satin by their forms; the second's form takes it away again.
				IChartView[] records = new[] { "Gown " + unique, "Slip " + unique }.Select(name => savedPattern(module, name, "Dresses")).ToArray();
				foreach (IChartView record in records)
				{
					// Each record is brought forward so that the Save acts on it.
					bringForward(record);
					record.currentForm.checkedListBoxSewingPatternKeywords.SetItemChecked(record.currentForm.checkedListBoxSewingPatternKeywords.Items.IndexOf("Satin " + unique), true);
					module.fileMenuUtility.menuItemFileSave.PerformClick();
				}
				// The second record's untick, saved next.
				records[1].currentForm.checkedListBoxSewingPatternKeywords.SetItemChecked(records[1].currentForm.checkedListBoxSewingPatternKeywords.Items.IndexOf("Satin " + unique), false);
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				// View SewingPatterns By Keyword as an opened-charts row brings it back, Satin picked: Gown shows, Slip doesn't.
				module.OpenChart((int)IChartView.ChartTypes.KeywordSewingPatterns, 0);
				// The chart opened by its type, with id 0.
				IChartView byKeyword = module.openChartsManager.currentChart;
				byKeyword.currentInfoPanelView.comboBox.SelectedItem = "Satin " + unique;
				// Gown, on a live link, shows as a tile.
				Assert.NotNull(byKeyword.currentLinksView.FindPanel("Gown " + unique));
				// Slip's link is stored deleted, so Slip has no tile.
				Assert.Null(byKeyword.currentLinksView.FindPanel("Slip " + unique));
			});
		}

		[Fact]
		public void ViewSewingPatternsByKeywordInTheContextMenuOpensTheChartOfTheKeywordPicked()
		{
			Keywords keywords = new Keywords();
			DataTable keywordTable = keywords.LoadByModule(19);
			Assert.True(keywords.Add(keywordTable, 19, "Denim " + unique) && keywords.Save(keywordTable));

			run((suite, module, driver) =>
			{
				// A pattern given Denim by its form.
				IChartView record = savedPattern(module, "Overalls " + unique, "Dresses");
				CheckedListBox ticks = record.currentForm.checkedListBoxSewingPatternKeywords;
				ticks.SetItemChecked(ticks.Items.IndexOf("Denim " + unique), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				// A category picked in the tree, its context menu's View SewingPatterns By Keyword, Denim picked in the chart.
				TreeView tree = module.availableSewingPatternsPanelView.currentTreeViewView;
				// A root folder is picked.
				tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Dresses");
				// The tree's context menu item; Single fails if its text differs, ampersand
				// included.
				MenuItem byKeywordItem = tree.ContextMenu.MenuItems.Cast<MenuItem>().Single(m => m.Text == "&View SewingPatterns By Keyword");
				// The item is enabled with a category picked.
				Assert.True(byKeywordItem.Enabled);
				byKeywordItem.PerformClick();
				IChartView byKeyword = module.openChartsManager.currentChart;
				Assert.IsType<KeywordSewingPatternsChartView>(byKeyword);
				byKeyword.currentInfoPanelView.comboBox.SelectedItem = "Denim " + unique;
				// The pattern given Denim shows as a tile.
				Assert.NotNull(byKeyword.currentLinksView.FindPanel("Overalls " + unique));
			});
		}

		[Fact]
		public void APatternAddedOnTheKeywordChartShowsAndFileSaveStoresItsLink()
		{
			Keywords keywords = new Keywords();
			DataTable keywordTable = keywords.LoadByModule(19);
			Assert.True(keywords.Add(keywordTable, 19, "Tweed " + unique) && keywords.Save(keywordTable));
			// Tweed's id, read from storage for the final check.
			int keywordID = Convert.ToInt32(new Keywords().LoadByModule(19).Select("KEYWORDNAME = 'Tweed " + unique + "'").Single()["KEYWORDID"]);

			run((suite, module, driver) =>
			{
				int id = savedPattern(module, "Blazer " + unique, "Tops").currentForm.currentID;
				// The By Keyword chart, opened by its type with id 0.
				module.OpenChart((int)IChartView.ChartTypes.KeywordSewingPatterns, 0);
				IChartView byKeyword = module.openChartsManager.currentChart;
				byKeyword.currentInfoPanelView.comboBox.SelectedItem = "Tweed " + unique;

				// The panel's Add, Blazer picked in its list, OK: its tile shows and File > Save lights and stores the link.
				driver.On<KeywordSewingPatternAddEditItemView>(v => { v.listBoxSewingPatterns.SelectedItem = "Blazer " + unique; DialogDriver.Press(v, "OK"); });
				byKeyword.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				Assert.Equal(0, driver.Pending);
				Assert.NotNull(byKeyword.currentLinksView.FindPanel("Blazer " + unique));
				// The Add lights File > Save.
				Assert.True(module.fileMenuUtility.menuItemFileSave.Enabled);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// One live link to Tweed.
				Assert.Single(new ModuleItemKeywords().LoadByModuleItem(19, id).Select("MODULEITEMKEYWORDKEYWORDID = " + keywordID + " AND MODULEITEMKEYWORDISDELETED = false"));
			});
		}

		[Fact]
		public void TheKeywordChartsDeleteTakesThePatternsOffTheKeywordAndFileSaveStoresTheirLinksDeleted()
		{
			Keywords keywords = new Keywords();
			DataTable keywordTable = keywords.LoadByModule(19);
			Assert.True(keywords.Add(keywordTable, 19, "Lace " + unique) && keywords.Save(keywordTable));
			int keywordID = Convert.ToInt32(new Keywords().LoadByModule(19).Select("KEYWORDNAME = 'Lace " + unique + "'").Single()["KEYWORDID"]);

			run((suite, module, driver) =>
			{
				string[] names = { "Camisole " + unique, "Negligee " + unique, "Veil " + unique };
				// Three patterns, each given Lace by its form and saved, each returning its id.
				int[] ids = names.Select(name =>
				{
					IChartView record = savedPattern(module, name, "Dresses");
					record.currentForm.checkedListBoxSewingPatternKeywords.SetItemChecked(record.currentForm.checkedListBoxSewingPatternKeywords.Items.IndexOf("Lace " + unique), true);
					module.fileMenuUtility.menuItemFileSave.PerformClick();
					return record.currentForm.currentID;
				}).ToArray();
				module.OpenChart((int)IChartView.ChartTypes.KeywordSewingPatterns, 0);
				IChartView byKeyword = module.openChartsManager.currentChart;
				byKeyword.currentInfoPanelView.comboBox.SelectedItem = "Lace " + unique;

				// The middle, last and first tile, each the panel's Delete answered Yes: the tile leaves the chart, and File > Save the keyword.
				foreach (int k in new[] { 1, 2, 0 })
				{
					// Each tile is made current by name, in the order middle, last, first.
					byKeyword.currentLinksView.SetCurrentPanel(byKeyword.currentLinksView.FindPanel(names[k]));
					driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
					byKeyword.currentInfoPanelView.buttonDelete_Click(this, EventArgs.Empty);
					Assert.Null(byKeyword.currentLinksView.FindPanel(names[k]));
				}
				// Save is lit after the deletes.
				Assert.True(module.fileMenuUtility.menuItemFileSave.Enabled);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);
				// No pattern keeps a live Lace link.
				Assert.All(ids, id => Assert.Empty(new ModuleItemKeywords().LoadByModuleItem(19, id).Select("MODULEITEMKEYWORDKEYWORDID = " + keywordID + " AND MODULEITEMKEYWORDISDELETED = false")));
			});
		}

		[Fact]
		public void APatternPanelGivenADefaultNameOverAnEmptyTableTakesTheRowItAdds()
		{
			run((suite, module, driver) =>
			{
				// The panel is built directly, outside any chart; apart from the module, its
				// arguments are zero or null.
				SewingPatternInfoPanelView panel = new SewingPatternInfoPanelView(0, null, null, 0, module);
				// Load(0) gives the table for id 0.
				panel.currentDataTable = new SewingPatterns().Load(0);
				// Given a default name, the panel sets up its current row.
				panel.InitializeCurrentDataRow("Tunic " + unique);
				// The panel's row is that table's first row.
				Assert.Same(panel.currentDataTable.Rows[0], panel.currentDataRow);
				// Its currentID matches the row's id.
				Assert.Equal(Convert.ToInt32(panel.currentDataRow["SEWINGPATTERNID"]), panel.currentID);
				Assert.Equal("Tunic " + unique, panel.currentDataRow["SEWINGPATTERNNAME"]);
			});
		}

		/// <summary>
		/// Starts the suite on module 19 through ModuleJobs.Run and hands the job the main form,
		/// the module and the dialog driver.
		/// </summary>
		private void run(Action<FormeasySuite, easySewingPattern, DialogDriver> job)
		{
			ModuleJobs.Run(fixture, 19, job);
		}

		/// <summary>
		/// Runs SQL straight on the user database, bypassing the module's data classes, and returns
		/// the result as text. Each row's values are joined by commas and the rows by " | ": rows
		/// (A,6) and (B,7) give "A,6 | B,7", and no rows give an empty string.
		/// </summary>
		private string userRows(string sql)
		{
			// The using block closes the connection once the text is built.
			using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + fixture.UserDatabase))
			{
				connection.Open();
				DataTable table = new DataTable();
				// Fill on an already open connection leaves it open for the using block to close.
				new SQLiteDataAdapter(sql, connection).Fill(table);
				// ItemArray values go through their ToString, so numbers and booleans come back as
				// their text.
				return string.Join(" | ", table.Rows.Cast<DataRow>().Select(r => string.Join(",", r.ItemArray)));
			}
		}

		/// <summary>
		/// File > New, the pattern's number, name, maker and category, File > Save: the pattern's form, left open.
		/// </summary>
		private IChartView savedPattern(easySewingPattern module, string name, string category)
		{
			module.fileMenuUtility.menuItemFileNew.PerformClick();
			IChartView chart = module.openChartsManager.currentChart;
			// Every pattern made in one job gets the same number, N- plus the suffix; the names
			// tell them apart.
			chart.currentForm.textBoxNumber.Text = "N-" + unique;
			chart.currentForm.textBoxName.Text = name;
			// The maker is always Independent Designer.
			chart.currentForm.comboBoxSewingPatternManufacturer.SelectedItem = "Independent Designer";
			CheckedListBox categories = chart.currentForm.checkedListBoxSewingPatternCategoryItems;
			// IndexOf of a missing category gives -1, and SetItemChecked then throws.
			categories.SetItemChecked(categories.Items.IndexOf(category), true);
			module.fileMenuUtility.menuItemFileSave.PerformClick();
			// The form stays open and current; callers read currentForm.currentID for the id.
			return chart;
		}

		/// <summary>
		/// Tools > Delete SewingPattern of the pattern picked in the tree, its question answered Yes.
		/// </summary>
		private static void deletedByTools(easySewingPattern module, DialogDriver driver, string name)
		{
			TreeView tree = module.availableSewingPatternsPanelView.currentTreeViewView;
			// Single across every tree level, so the name must show exactly once.
			tree.SelectedNode = nodes(tree.Nodes).Single(n => n.Text == name);
			// Yes is queued for the confirmation.
			driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
			((ToolsMenu)module.toolsMenuUtility).menuItemToolsDeleteSewingPattern.PerformClick();
		}

		/// <summary>
		/// Yields every node of a collection depth first, each node before its children. Roots A,
		/// whose child B has a child C, and D give A, B, C, D.
		/// </summary>
		private static IEnumerable<TreeNode> nodes(TreeNodeCollection collection)
		{
			// The recursion goes as deep as the tree does.
			return collection.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(nodes(n.Nodes)));
		}

		/// <summary>
		/// Tools > System Tables > the table. A tick another job left on the item makes a click close the table, so
		/// the item is clicked again then.
		/// </summary>
		private static IChartView systemTable(easySewingPattern module, MenuItem item)
		{
			if (item.Checked)
			{
				item.PerformClick();
			}
			item.PerformClick();
			// The table just opened is the current chart.
			return module.openChartsManager.currentChart;
		}

		/// <summary>
		/// Window > the chart: the window list activates it. Mono leaves out the chart's Activated event when the
		/// focus goes to the chart with it, so its handler runs here as the event runs it.
		/// </summary>
		private static void bringForward(IChartView chart)
		{
			chart.Activate();
			Application.DoEvents();
			// Form_Activated is called with the chart as its sender.
			chart.Form_Activated(chart, EventArgs.Empty);
		}

		/// <summary>
		/// True when any label of the wizard, visible or not, has exactly this text.
		/// </summary>
		private static bool onPage(Form wizard, string description)
		{
			return StartTests.Find<Label>(wizard).Any(l => l.Text == description);
		}

		/// <summary>
		/// The first line of a My Inventory file as File > Export writes it.
		/// </summary>
		private static string header()
		{
			// 40 column names followed by a trailing comma.
			return "AMOUNT,DESCRIPTION,LASTUPDATED,SEWINGPATTERNNUMBER,SEWINGPATTERNNAME,SEWINGPATTERNDESCRIPTION,MODULEITEMIMAGEIMAGEFILENAME,MODULEITEMIMAGEEMBEDDEDIMAGE,"
				+ "MANUFACTURERNAME,MANUFACTURERDESCRIPTION,MANUFACTURERWEBSITEURL,SEWINGPATTERNRATINGNAME,SEWINGPATTERNRATINGVALUE,SEWINGPATTERNRATINGIMAGEFILENAME,"
				+ "SEWINGPATTERNRATINGEMBEDDEDIMAGE,MYINVENTORYSEWINGPATTERNRATINGNAME,MYINVENTORYSEWINGPATTERNRATINGVALUE,MYINVENTORYSEWINGPATTERNRATINGIMAGEFILENAME,"
				+ "MYINVENTORYSEWINGPATTERNRATINGEMBEDDEDIMAGE,SEWINGPATTERNSIZENAME,SEWINGPATTERNSIZEDESCRIPTION,SEWINGPATTERNSIZEIMAGEFILENAME,SEWINGPATTERNSIZEEMBEDDEDIMAGE,"
				+ "SEWINGPATTERNSIZEPARENTNAME,SEWINGPATTERNSIZEPARENTDESCRIPTION,SEWINGPATTERNSIZEPARENTIMAGEFILENAME,SEWINGPATTERNSIZEPARENTEMBEDDEDIMAGE,"
				+ "SEWINGPATTERNSIZEPARENTPARENTNAME,MYINVENTORYLISTNAME,MYINVENTORYLISTNOTES,MYINVENTORYLISTSORT,MYINVENTORYLISTIMAGEFILENAME,MYINVENTORYLISTEMBEDDEDIMAGE,"
				+ "KEYWORDNAME,CATEGORYITEMNAME,CATEGORYITEMDESCRIPTION,CATEGORYITEMIMAGEFILENAME,CATEGORYITEMEMBEDDEDIMAGE,CATEGORYITEMLINK,CATEGORYITEMPARENTNAME,";
		}

		[Fact]
		public void APatternAddedOnTheCategoryChartWhereItStandsKeepsOneLinkThatItsFormsUntickTakesAway()
		{
			run((suite, module, driver) =>
			{
				// Kilt filed in Skirts by its form, View SewingPatterns By Category switched to Skirts, then Sarong filed there by its form.
				IChartView kilt = savedPattern(module, "Kilt " + unique, "Skirts");
				((ViewMenu)module.viewMenuUtility).menuItemViewSewingPatternsByCategory.PerformClick();
				// The By Category chart, opened after Kilt's save and set to Skirts before
				// Sarong's.
				IChartView links = module.openChartsManager.currentChart;
				links.currentInfoPanelView.comboBox.SelectedItem = "Skirts";
				IChartView sarong = savedPattern(module, "Sarong " + unique, "Skirts");
				IChartView[] forms = { kilt, sarong };
				// The live Skirts (1904) link counts of Kilt and Sarong joined with a comma, so
				// "1,1" means one each.
				Func<string> skirtsLinks = () => string.Join(",", forms.Select(f => new ModuleItemCategoryItems().LoadByModuleItem(19, f.currentForm.currentID)
					.Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = 1904 AND MODULEITEMCATEGORYITEMISDELETED = false").Length));

				// The chart's Add of each, File > Save: one live link each.
				bringForward(links);
				foreach (IChartView form in forms)
				{
					// The chart's Add of a pattern already in Skirts, picked by the name read from
					// its form.
					driver.On<CategoryItemSewingPatternAddEditItemView>(v => { v.listBoxSewingPatterns.SelectedItem = form.currentForm.textBoxName.Text; DialogDriver.Press(v, "OK"); });
					links.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
					// Saved after each Add.
					module.fileMenuUtility.menuItemFileSave.PerformClick();
				}
				// The Add did not store a second link beside the form's.
				Assert.Equal("1,1", skirtsLinks());

				// Each form's untick of Skirts (Tops ticked instead) and File > Save leave it none.
				foreach (IChartView form in forms)
				{
					bringForward(form);
					CheckedListBox categories = form.currentForm.checkedListBoxSewingPatternCategoryItems;
					// Tops is ticked and Skirts unticked, then the form is saved.
					categories.SetItemChecked(categories.Items.IndexOf("Tops"), true);
					categories.SetItemChecked(categories.Items.IndexOf("Skirts"), false);
					module.fileMenuUtility.menuItemFileSave.PerformClick();
				}
				Assert.Equal(0, driver.Pending);
				// Neither pattern keeps a live Skirts link.
				Assert.Equal("0,0", skirtsLinks());
			});
		}

		[Fact]
		public void APatternAddedOnTheKeywordChartWhereItHasTheKeywordKeepsOneLinkThatItsFormsUntickTakesAway()
		{
			Keywords keywords = new Keywords();
			DataTable keywordTable = keywords.LoadByModule(19);
			Assert.True(keywords.Add(keywordTable, 19, "Wool " + unique) && keywords.Save(keywordTable));
			int keywordID = Convert.ToInt32(new Keywords().LoadByModule(19).Select("KEYWORDNAME = 'Wool " + unique + "'").Single()["KEYWORDID"]);

			run((suite, module, driver) =>
			{
				// Brings a form forward, sets its Wool tick and saves.
				Action<IChartView, bool> wool = (record, on) =>
				{
					bringForward(record);
					CheckedListBox ticks = record.currentForm.checkedListBoxSewingPatternKeywords;
					ticks.SetItemChecked(ticks.Items.IndexOf("Wool " + unique), on);
					module.fileMenuUtility.menuItemFileSave.PerformClick();
				};
				// Tunic given Wool by its form, View SewingPatterns By Keyword switched to Wool, then Kaftan given Wool by its form.
				IChartView tunic = savedPattern(module, "Tunic " + unique, "Tops");
				wool(tunic, true);
				module.OpenChart((int)IChartView.ChartTypes.KeywordSewingPatterns, 0);
				IChartView byKeyword = module.openChartsManager.currentChart;
				byKeyword.currentInfoPanelView.comboBox.SelectedItem = "Wool " + unique;
				IChartView kaftan = savedPattern(module, "Kaftan " + unique, "Tops");
				wool(kaftan, true);
				IChartView[] forms = { tunic, kaftan };
				// The live Wool link counts of each pattern, joined with a comma.
				Func<string> woolLinks = () => string.Join(",", forms.Select(f => new ModuleItemKeywords().LoadByModuleItem(19, f.currentForm.currentID)
					.Select("MODULEITEMKEYWORDKEYWORDID = " + keywordID + " AND MODULEITEMKEYWORDISDELETED = false").Length));

				// The chart's Add of each, File > Save: one tile and one live link each.
				foreach (IChartView form in forms)
				{
					// The chart is brought forward before each Add.
					bringForward(byKeyword);
					driver.On<KeywordSewingPatternAddEditItemView>(v => { v.listBoxSewingPatterns.SelectedItem = form.currentForm.textBoxName.Text; DialogDriver.Press(v, "OK"); });
					byKeyword.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
					module.fileMenuUtility.menuItemFileSave.PerformClick();
				}
				// Tiles per pattern in the links view, counted by Panel text: one each.
				Assert.Equal("1,1", string.Join(",", forms.Select(f => byKeyword.currentLinksView.Controls.OfType<Panel>().Count(p => p.Text == f.currentForm.textBoxName.Text))));
				// One live link each.
				Assert.Equal("1,1", woolLinks());

				// Each form's untick of Wool and File > Save leave it none.
				foreach (IChartView form in forms)
				{
					wool(form, false);
				}
				Assert.Equal(0, driver.Pending);
				// None is left after the unticks.
				Assert.Equal("0,0", woolLinks());
			});
		}

		[Fact]
		public void TheKeywordAndCategoryChartsHoldingAnUnsavedDeleteAddNoSecondLinkForAPatternItsFormGaveTheLinkSince()
		{
			Keywords keywords = new Keywords();
			DataTable keywordTable = keywords.LoadByModule(19);
			Assert.True(keywords.Add(keywordTable, 19, "Denim " + unique) && keywords.Save(keywordTable));
			int keywordID = Convert.ToInt32(new Keywords().LoadByModule(19).Select("KEYWORDNAME = 'Denim " + unique + "'").Single()["KEYWORDID"]);

			run((suite, module, driver) =>
			{
				// Sets Denim and Dresses on a form together, then saves.
				Action<IChartView, bool> denimAndDresses = (record, on) =>
				{
					bringForward(record);
					record.currentForm.checkedListBoxSewingPatternKeywords.SetItemChecked(record.currentForm.checkedListBoxSewingPatternKeywords.Items.IndexOf("Denim " + unique), on);
					record.currentForm.checkedListBoxSewingPatternCategoryItems.SetItemChecked(record.currentForm.checkedListBoxSewingPatternCategoryItems.Items.IndexOf("Dresses"), on);
					module.fileMenuUtility.menuItemFileSave.PerformClick();
				};
				// Live Denim links, a comma, then live Dresses (1902) links, so "1,1" means one of
				// each.
				Func<IChartView, string> links = record => new ModuleItemKeywords().LoadByModuleItem(19, record.currentForm.currentID)
					.Select("MODULEITEMKEYWORDKEYWORDID = " + keywordID + " AND MODULEITEMKEYWORDISDELETED = false").Length + ","
					+ new ModuleItemCategoryItems().LoadByModuleItem(19, record.currentForm.currentID).Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = 1902 AND MODULEITEMCATEGORYITEMISDELETED = false").Length;
				// Smock on Denim and in Dresses by its form; View SewingPatterns By Keyword on Denim and By Category on Dresses,
				// each holding the Delete of Smock's tile, answered Yes, unsaved.
				IChartView smock = savedPattern(module, "Smock " + unique, "Tops");
				denimAndDresses(smock, true);
				IChartView gown = savedPattern(module, "Gown " + unique, "Tops");
				module.OpenChart((int)IChartView.ChartTypes.KeywordSewingPatterns, 0);
				IChartView byKeyword = module.openChartsManager.currentChart;
				byKeyword.currentInfoPanelView.comboBox.SelectedItem = "Denim " + unique;
				((ViewMenu)module.viewMenuUtility).menuItemViewSewingPatternsByCategory.PerformClick();
				IChartView byCategory = module.openChartsManager.currentChart;
				byCategory.currentInfoPanelView.comboBox.SelectedItem = "Dresses";
				foreach (IChartView chart in new[] { byKeyword, byCategory })
				{
					bringForward(chart);
					// Smock's tile is picked in each chart and deleted, and the delete is left
					// unsaved.
					chart.currentLinksView.SetCurrentPanel(chart.currentLinksView.FindPanel("Smock " + unique));
					driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
					chart.currentInfoPanelView.buttonDelete_Click(this, EventArgs.Empty);
				}

				// Gown's form ticks Denim and Dresses, File > Save; each chart's Add of Gown, File > Save: one live link each.
				denimAndDresses(gown, true);
				bringForward(byKeyword);
				driver.On<KeywordSewingPatternAddEditItemView>(v => { v.listBoxSewingPatterns.SelectedItem = "Gown " + unique; DialogDriver.Press(v, "OK"); });
				// The keyword chart's Add of Gown, whose form already put it on Denim; then saved.
				byKeyword.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				bringForward(byCategory);
				driver.On<CategoryItemSewingPatternAddEditItemView>(v => { v.listBoxSewingPatterns.SelectedItem = "Gown " + unique; DialogDriver.Press(v, "OK"); });
				// The same in the category chart, for Dresses.
				byCategory.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// Gown has one link of each kind, not two.
				Assert.Equal("1,1", links(gown));
				// Smock's links were taken away by the charts' saved deletes.
				Assert.Equal("0,0", links(smock));

				// Gown's form unticks both, File > Save: it keeps neither.
				denimAndDresses(gown, false);
				Assert.Equal(0, driver.Pending);
				// Gown's form unticks both, and no live link is left.
				Assert.Equal("0,0", links(gown));
			});
		}

		[Fact]
		public void APatternsFormsUntickTakesAwayBothLiveLinksOfAKeywordAndACategoryStoredTwice()
		{
			Keywords keywords = new Keywords();
			DataTable keywordTable = keywords.LoadByModule(19);
			Assert.True(keywords.Add(keywordTable, 19, "Tweed " + unique) && keywords.Save(keywordTable));
			int keywordID = Convert.ToInt32(new Keywords().LoadByModule(19).Select("KEYWORDNAME = 'Tweed " + unique + "'").Single()["KEYWORDID"]);

			run((suite, module, driver) =>
			{
				// Sheath on Tweed and in Dresses by its form, each link stored a second time beside the form's (as a chart's Add
				// stored it before), and its form closed.
				IChartView sheath = savedPattern(module, "Sheath " + unique, "Dresses");
				// Tweed is ticked and saved; the pattern is in Dresses from savedPattern.
				sheath.currentForm.checkedListBoxSewingPatternKeywords.SetItemChecked(sheath.currentForm.checkedListBoxSewingPatternKeywords.Items.IndexOf("Tweed " + unique), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				int id = sheath.currentForm.currentID;
				// The form is closed before the links are doubled in storage.
				module.fileMenuUtility.menuItemFileClose.PerformClick();
				ModuleItemKeywords keywordLinks = new ModuleItemKeywords();
				// The pattern's keyword links. Rows[0] is its Tweed link, the only keyword link it
				// has here.
				DataTable keywordLinkTable = keywordLinks.LoadByModuleItem(19, id);
				DataRow twice = keywordLinkTable.NewRow();
				// A copy of that link, with a fresh id from GetNextID.
				twice.ItemArray = keywordLinkTable.Rows[0].ItemArray;
				twice["MODULEITEMKEYWORDID"] = keywordLinks.GetNextID();
				keywordLinkTable.Rows.Add(twice);
				Assert.True(keywordLinks.Save(keywordLinkTable));
				ModuleItemCategoryItems categoryLinks = new ModuleItemCategoryItems();
				DataTable categoryLinkTable = categoryLinks.LoadByModuleItem(19, id);
				// A second Dresses (1902) link, added through the class's Add.
				Assert.True(categoryLinks.Add(categoryLinkTable, 1902, 19, id) && categoryLinks.Save(categoryLinkTable));
				Func<string> links = () => new ModuleItemKeywords().LoadByModuleItem(19, id).Select("MODULEITEMKEYWORDKEYWORDID = " + keywordID + " AND MODULEITEMKEYWORDISDELETED = false").Length + ","
					+ new ModuleItemCategoryItems().LoadByModuleItem(19, id).Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = 1902 AND MODULEITEMCATEGORYITEMISDELETED = false").Length;
				// Two live links of each kind.
				Assert.Equal("2,2", links());

				// Its form opened again: Tweed and Dresses unticked (Tops ticked), File > Save: neither link is left live.
				module.OpenChart(id);
				// The form, reopened from storage.
				IChartView record = module.openChartsManager.currentChart;
				CheckedListBox categories = record.currentForm.checkedListBoxSewingPatternCategoryItems;
				categories.SetItemChecked(categories.Items.IndexOf("Tops"), true);
				categories.SetItemChecked(categories.Items.IndexOf("Dresses"), false);
				record.currentForm.checkedListBoxSewingPatternKeywords.SetItemChecked(record.currentForm.checkedListBoxSewingPatternKeywords.Items.IndexOf("Tweed " + unique), false);
				// Both links of each kind must go with this one Save.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);
				// Neither kind is left live.
				Assert.Equal("0,0", links());
			});
		}

		[Fact]
		public void TheOpenCategoryChartTakesInWhatAPatternsFormStoresAndKeepsItsOwnUnsavedAdd()
		{
			run((suite, module, driver) =>
			{
				// View SewingPatterns By Category switched to Skirts; Sarong's form ticks Skirts, File > Save: its tile shows.
				savedPattern(module, "Kilt " + unique, "Tops");
				((ViewMenu)module.viewMenuUtility).menuItemViewSewingPatternsByCategory.PerformClick();
				IChartView links = module.openChartsManager.currentChart;
				// Skirts is picked before Sarong is saved in it.
				links.currentInfoPanelView.comboBox.SelectedItem = "Skirts";
				IChartView sarong = savedPattern(module, "Sarong " + unique, "Skirts");
				// The chart took in the form's stored link without being reopened.
				Assert.NotNull(links.currentLinksView.FindPanel("Sarong " + unique));

				// Its untick of Skirts (Tops ticked), File > Save: the tile leaves.
				CheckedListBox categories = sarong.currentForm.checkedListBoxSewingPatternCategoryItems;
				categories.SetItemChecked(categories.Items.IndexOf("Tops"), true);
				categories.SetItemChecked(categories.Items.IndexOf("Skirts"), false);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// The chart drops the tile once the untick is stored.
				Assert.Null(links.currentLinksView.FindPanel("Sarong " + unique));

				// The chart's Add of Kilt, unsaved, keeps its tile through Sarong's next File > Save.
				bringForward(links);
				driver.On<CategoryItemSewingPatternAddEditItemView>(v => { v.listBoxSewingPatterns.SelectedItem = "Kilt " + unique; DialogDriver.Press(v, "OK"); });
				// The chart's Add of Kilt, left unsaved.
				links.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				bringForward(sarong);
				sarong.currentForm.textBoxDescription.Text = "Wrap";
				// Sarong's Save must not clear the chart's pending Add.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);
				// Kilt's tile is still shown.
				Assert.NotNull(links.currentLinksView.FindPanel("Kilt " + unique));
				// The chart's unsaved Add is answered No at close.
				driver.On<Form>(f => DialogDriver.Press(f, "No"), f => DialogDriver.IsMessage(f) && f.Text == "Save");
			});
		}

		[Fact]
		public void FileSaveOfTheCategoryChartBroughtForwardAgainAfterItsAddStoresTheLink()
		{
			run((suite, module, driver) =>
			{
				// View SewingPatterns By Category > Dresses, Add of Sample pattern (unsaved); Window > the pattern's form.
				((ViewMenu)module.viewMenuUtility).menuItemViewSewingPatternsByCategory.PerformClick();
				IChartView links = module.openChartsManager.currentChart;
				links.currentInfoPanelView.comboBox.SelectedItem = "Dresses";
				driver.On<CategoryItemSewingPatternAddEditItemView>(v => { v.listBoxSewingPatterns.SelectedItem = "Sample pattern"; DialogDriver.Press(v, "OK"); });
				links.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// Opening the sample's form puts the chart behind.
				module.OpenChart(1901);

				// Window > the chart, then Window > Cascade: File > Save stays lit and stores the link.
				bringForward(links);
				// Save is lit again once the chart is current.
				Assert.True(module.fileMenuUtility.menuItemFileSave.Enabled);
				// Cascade rearranges the windows, and Save must stay lit through it.
				module.windowMenuUtility.menuItemWindowCascade.PerformClick();
				Assert.True(module.fileMenuUtility.menuItemFileSave.Enabled);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);
				// 1902 lists pattern 1901.
				Assert.Single(new SewingPatterns().LoadByCategoryItem(1902).Select("SEWINGPATTERNID = 1901"));
			});
		}

		[Fact]
		public void ToolsDeleteRowInTheSewingPatternsTableLightsFileSaveWhichStoresTheDelete()
		{
			run((suite, module, driver) =>
			{
				// A pattern of the maker listed first (the one the table shows when it opens) saved and its form closed.
				string name = "Tulip " + unique;
				IChartView record = savedPattern(module, name, "Skirts");
				int id = record.currentForm.currentID;
				// The maker listed first, the one the table shows when it opens.
				record.currentForm.comboBoxSewingPatternManufacturer.SelectedIndex = 0;
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// Closed, so only the table deals with the pattern from here on.
				module.fileMenuUtility.menuItemFileClose.PerformClick();

				// The SewingPatterns table, its row, Tools > Delete Row, Yes: File > Save is lit and stores the delete.
				IChartView table = systemTable(module, ((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesSewingPatterns);
				table.currentGrid.CurrentRowIndex = table.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["SEWINGPATTERNNAME"].ToString() == name);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsDeleteRow.PerformClick();
				// Delete Row lit Save.
				Assert.True(module.fileMenuUtility.menuItemFileSave.Enabled);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);
				// The pattern is flagged deleted.
				Assert.True(Convert.ToBoolean(new SewingPatterns().Find(id)["SEWINGPATTERNISDELETED"]));
			});
		}

		[Fact]
		public void TheKeywordChartsDeleteTakesAwayALinkThePatternsFormStoredSinceTheChartOpened()
		{
			Keywords keywords = new Keywords();
			DataTable keywordTable = keywords.LoadByModule(19);
			Assert.True(keywords.Add(keywordTable, 19, "Linen " + unique) && keywords.Add(keywordTable, 19, "Hemp " + unique) && keywords.Save(keywordTable));
			// Linen's id, kept for the final check.
			int keywordID = Convert.ToInt32(new Keywords().LoadByModule(19).Select("KEYWORDNAME = 'Linen " + unique + "'").Single()["KEYWORDID"]);

			run((suite, module, driver) =>
			{
				// View SewingPatterns By Keyword opened, then Smock given Linen by its form, then Hemp and Linen picked in the chart.
				module.OpenChart((int)IChartView.ChartTypes.KeywordSewingPatterns, 0);
				// The chart opens before Smock exists and before Smock gets Linen.
				IChartView byKeyword = module.openChartsManager.currentChart;
				IChartView smock = savedPattern(module, "Smock " + unique, "Tops");
				smock.currentForm.checkedListBoxSewingPatternKeywords.SetItemChecked(smock.currentForm.checkedListBoxSewingPatternKeywords.Items.IndexOf("Linen " + unique), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				bringForward(byKeyword);
				// Switching to Hemp and then back to Linen reloads the tiles, now including the
				// link Smock stored after the chart opened.
				byKeyword.currentInfoPanelView.comboBox.SelectedItem = "Hemp " + unique;
				byKeyword.currentInfoPanelView.comboBox.SelectedItem = "Linen " + unique;

				// Smock's tile, the panel's Delete answered Yes, File > Save: its link is stored deleted.
				Assert.NotNull(byKeyword.currentLinksView.FindPanel("Smock " + unique));
				byKeyword.currentLinksView.SetCurrentPanel(byKeyword.currentLinksView.FindPanel("Smock " + unique));
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				byKeyword.currentInfoPanelView.buttonDelete_Click(this, EventArgs.Empty);
				Assert.Null(byKeyword.currentLinksView.FindPanel("Smock " + unique));
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);
				// No live Linen link is left.
				Assert.Empty(new ModuleItemKeywords().LoadByModuleItem(19, smock.currentForm.currentID).Select("MODULEITEMKEYWORDKEYWORDID = " + keywordID + " AND MODULEITEMKEYWORDISDELETED = false"));
			});
		}

		[Fact]
		public void ThePatternsFormFilingItWhereTheCategoryChartHoldsItsUnsavedAddLeavesOneLinkThatTheChartsDeleteTakesAway()
		{
			run((suite, module, driver) =>
			{
				// Gown filed in Dresses by its form; View SewingPatterns By Category on Tops, the Add of Gown, unsaved.
				IChartView gown = savedPattern(module, "Gown " + unique, "Dresses");
				((ViewMenu)module.viewMenuUtility).menuItemViewSewingPatternsByCategory.PerformClick();
				IChartView byCategory = module.openChartsManager.currentChart;
				// Tops is picked, and Gown, filed in Dresses, is added there unsaved.
				byCategory.currentInfoPanelView.comboBox.SelectedItem = "Tops";
				driver.On<CategoryItemSewingPatternAddEditItemView>(v => { v.listBoxSewingPatterns.SelectedItem = "Gown " + unique; DialogDriver.Press(v, "OK"); });
				byCategory.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// Gown's live Tops (1903) links.
				Func<int> topsLinks = () => new ModuleItemCategoryItems().LoadByModuleItem(19, gown.currentForm.currentID)
					.Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = 1903 AND MODULEITEMCATEGORYITEMISDELETED = false").Length;

				// Gown's form ticks Tops, File > Save; the chart's File > Save: one live link.
				bringForward(gown);
				CheckedListBox categories = gown.currentForm.checkedListBoxSewingPatternCategoryItems;
				categories.SetItemChecked(categories.Items.IndexOf("Tops"), true);
				// The form files Gown in Tops while the chart's Add is still pending.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				bringForward(byCategory);
				// The chart's Save of its pending Add.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// One link, not two.
				Assert.Equal(1, topsLinks());

				// The chart's Delete of Gown's tile, Yes, File > Save: none.
				byCategory.currentLinksView.SetCurrentPanel(byCategory.currentLinksView.FindPanel("Gown " + unique));
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				byCategory.currentInfoPanelView.buttonDelete_Click(this, EventArgs.Empty);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);
				// The delete leaves none.
				Assert.Equal(0, topsLinks());
			});
		}

		[Fact]
		public void TheKeywordChartsUnsavedAddOfAPatternLeavesTheOtherKeywordItsFormGaveItMeanwhile()
		{
			Keywords keywords = new Keywords();
			DataTable keywordTable = keywords.LoadByModule(19);
			Assert.True(keywords.Add(keywordTable, 19, "Silk " + unique) && keywords.Add(keywordTable, 19, "Wool " + unique) && keywords.Save(keywordTable));
			// The stored keywords, read once before the module starts.
			DataTable stored = new Keywords().LoadByModule(19);
			// A keyword's id by its name.
			Func<string, int> keywordID = name => Convert.ToInt32(stored.Select("KEYWORDNAME = '" + name + " " + unique + "'").Single()["KEYWORDID"]);

			run((suite, module, driver) =>
			{
				// Gown given Silk by its form; View SewingPatterns By Keyword on Silk, the Add of Cape, unsaved.
				IChartView gown = savedPattern(module, "Gown " + unique, "Dresses");
				gown.currentForm.checkedListBoxSewingPatternKeywords.SetItemChecked(gown.currentForm.checkedListBoxSewingPatternKeywords.Items.IndexOf("Silk " + unique), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				IChartView cape = savedPattern(module, "Cape " + unique, "Dresses");
				module.OpenChart((int)IChartView.ChartTypes.KeywordSewingPatterns, 0);
				IChartView byKeyword = module.openChartsManager.currentChart;
				byKeyword.currentInfoPanelView.comboBox.SelectedItem = "Silk " + unique;
				driver.On<KeywordSewingPatternAddEditItemView>(v => { v.listBoxSewingPatterns.SelectedItem = "Cape " + unique; DialogDriver.Press(v, "OK"); });
				// The chart's Add of Cape to Silk, left unsaved.
				byKeyword.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);

				// Cape's form ticks Wool, File > Save; the chart's File > Save: Cape is on Silk and on Wool.
				bringForward(cape);
				cape.currentForm.checkedListBoxSewingPatternKeywords.SetItemChecked(cape.currentForm.checkedListBoxSewingPatternKeywords.Items.IndexOf("Wool " + unique), true);
				// Cape's form ticks Wool and saves while the Add is pending.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				bringForward(byKeyword);
				// The chart's Save of its pending Add.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);
				DataTable links = new ModuleItemKeywords().LoadByModuleItem(19, cape.currentForm.currentID);
				// One live link for each of Silk and Wool: the chart's save kept the Wool link
				// that the form stored.
				Assert.Equal("1,1", string.Join(",", new[] { "Silk", "Wool" }.Select(k => links.Select("MODULEITEMKEYWORDKEYWORDID = " + keywordID(k) + " AND MODULEITEMKEYWORDISDELETED = false").Length)));
			});
		}

		[Fact]
		public void FileSaveOfTheKeywordsTableStoresTheNameTypedInTheNewRowsCellStillInItsEdit()
		{
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Keywords, the panel's Add, Silk typed in the new row's name cell, left in its edit; File > Save.
				IChartView chart = systemTable(module, ((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesKeywords);
				// The Add leaves the new row's name cell in edit.
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				((DataGrid)chart.currentGrid).Controls.OfType<TextBox>().Single(box => box.Visible).Text = "Silk " + unique;
				// The Save runs with the text still in the cell editor; the test commits nothing
				// itself.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// The name reached storage.
				Assert.Single(new Keywords().LoadByModule(19).Select("KEYWORDNAME = 'Silk " + unique + "'"));
			});
		}

		[Fact]
		public void TheManufacturersTableInFrontOfTheKeywordsTableWhenTheModuleClosedIsInFrontWhenItOpensAgain()
		{
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Manufacturers, then Keywords, which opens over it at the same place; Window >
				// Manufacturers brings it in front again.
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				IChartView makers = systemTable(module, tools.menuItemToolsSystemTablesManufacturers);
				// Keywords opens over Manufacturers.
				systemTable(module, tools.menuItemToolsSystemTablesKeywords);
				// Manufacturers is brought back in front.
				bringForward(makers);

				// Modules > easyQuiltPatterns and back to easySewingPatterns: both tables come back, Manufacturers in front.
				driver.On<easySuite.Views.ActivationWizard.ActivationWizardForm>(StartTests.ContinueTrial);
				// Module 6, then back to 19, each switch with the trial continued.
				suite.SetCurrentModule(6);
				driver.On<easySuite.Views.ActivationWizard.ActivationWizardForm>(StartTests.ContinueTrial);
				suite.SetCurrentModule(19);
				easySewingPattern reopened = Assert.IsType<easySewingPattern>(suite.CurrentModule);
				// The Keywords table came back.
				Assert.Single(suite.MdiChildren.OfType<KeywordChartView>());
				// Manufacturers is the active child window.
				Assert.IsType<ManufacturerChartView>(suite.ActiveMdiChild);
				// It is also the reopened module's current chart.
				Assert.Same(suite.ActiveMdiChild, reopened.openChartsManager.currentChart);
			});
		}

		[Fact]
		public void AfterUndoBringsBackBothKeywordsDeletedFromTheKeywordsTableAClickMovesTheCurrentRowAndWhatIsTypedThereIsStoredBySave()
		{
			// The module's keywords put aside for Vintage and Casual alone; the user database's keywords are put back after, for the
			// other jobs.
			Action<string> userDatabase = sql => fixture.RunOnUserDatabase(sql);
			// Copies of the keyword and module-keyword tables, taken before the job changes them;
			// the finally block restores from them and drops them.
			userDatabase("CREATE TABLE KEPTKEYWORD AS SELECT * FROM KEYWORD; CREATE TABLE KEPTMODULEKEYWORD AS SELECT * FROM MODULEKEYWORD");
			Keywords keywords = new Keywords();
			// Module 19's keywords.
			DataTable stored = keywords.LoadByModule(19);
			// Each live keyword is removed through the class, so only the two added next are live.
			foreach (DataRow row in stored.Select("KEYWORDISDELETED = false"))
			{
				Assert.True(keywords.Remove(stored, Convert.ToInt32(row["KEYWORDID"])));
			}
			// Vintage and Casual are added, and all the changes are stored.
			Assert.True(keywords.Add(stored, 19, "Vintage " + unique) && keywords.Add(stored, 19, "Casual " + unique) && keywords.Save(stored));
			// The restore runs even when the job fails.
			try
			{
				run((suite, module, driver) =>
				{
					// Tools > System Tables > Keywords, both rows deleted with the panel's Delete, Yes, no Save; Edit > Undo twice.
					IChartView table = systemTable(module, ((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesKeywords);
					IDatagridView grid = table.currentGrid;
					// The table shows exactly the two keywords.
					Assert.Equal(2, grid.CurrentDataView.Count);
					// Two deletes with the panel's Delete, each confirmed, each acting on the
					// current row.
					for (int i = 0; i < 2; i++)
					{
						driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
						table.currentInfoPanelView.buttonDelete_Click(this, EventArgs.Empty);
					}
					Assert.Equal(0, grid.CurrentDataView.Count);
					EditMenu edit = (EditMenu)module.editMenuUtility;
					edit.menuItemEditUndo.PerformClick();
					edit.menuItemEditUndo.PerformClick();
					// Two Undos bring both back.
					Assert.Equal(2, grid.CurrentDataView.Count);

					// A click on the other row's name cell, Everyday typed there, File > Save.
					int other = 1 - grid.CurrentRowIndex;
					// That row's name before the edit.
					string name = grid.CurrentDataView[other]["KEYWORDNAME"].ToString();
					// The name column's index, found through the table style's column styles.
					grid.CurrentCell = new DataGridCell(other, grid.dgTableStyle.GridColumnStyles.IndexOf(grid.dgTableStyle.GridColumnStyles["KEYWORDNAME"]));
					// The click moved the current row.
					Assert.Equal(other, grid.CurrentRowIndex);
					((DataGrid)grid).Controls.OfType<TextBox>().Single(box => box.Visible).Text = "Everyday " + unique;
					// Save with the text still in the cell editor.
					module.fileMenuUtility.menuItemFileSave.PerformClick();
					Assert.Equal(0, driver.Pending);
					// Expected: Everyday and the keyword that was not overwritten, sorted,
					// compared with the live names read back in name order. Had Casual been
					// overwritten, the list would be Everyday and Vintage.
					Assert.Equal(new[] { "Everyday " + unique, name == "Casual " + unique ? "Vintage " + unique : "Casual " + unique }.OrderBy(n => n),
						new Keywords().LoadByModule(19).Select("KEYWORDISDELETED = false", "KEYWORDNAME").Select(r => r["KEYWORDNAME"].ToString()));
				});
			}
			finally
			{
				// The kept copies are put back in full and then dropped, so the other jobs find
				// the keywords they had.
				userDatabase("DELETE FROM KEYWORD; INSERT INTO KEYWORD SELECT * FROM KEPTKEYWORD; DROP TABLE KEPTKEYWORD; "
					+ "DELETE FROM MODULEKEYWORD; INSERT INTO MODULEKEYWORD SELECT * FROM KEPTMODULEKEYWORD; DROP TABLE KEPTMODULEKEYWORD");
			}
		}

		[Fact]
		public void AKeywordDeletedInTheKeywordsTableAndBroughtBackByUndoKeepsItsLinkThroughSaveAndItsPatternShowsItTicked()
		{
			Keywords keywords = new Keywords();
			DataTable keywordTable = keywords.LoadByModule(19);
			// Vintage is stored before the module starts.
			Assert.True(keywords.Add(keywordTable, 19, "Vintage " + unique) && keywords.Save(keywordTable));

			run((suite, module, driver) =>
			{
				// A pattern saved with Vintage ticked by its form, File > Close.
				IChartView record = savedPattern(module, "Tea Dress " + unique, "Dresses");
				CheckedListBox ticks = record.currentForm.checkedListBoxSewingPatternKeywords;
				ticks.SetItemChecked(ticks.Items.IndexOf("Vintage " + unique), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				int id = record.currentForm.currentID;
				// The form is closed before the keyword is deleted.
				module.fileMenuUtility.menuItemFileClose.PerformClick();

				// Keywords: Vintage clicked, the panel's Delete, Yes; Edit > Undo; File > Save.
				IChartView chart = systemTable(module, ((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesKeywords);
				// Vintage's row is made current, in column 1.
				chart.currentGrid.CurrentCell = new DataGridCell(chart.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["KEYWORDNAME"].ToString() == "Vintage " + unique), 1);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				chart.currentInfoPanelView.buttonDelete_Click(this, EventArgs.Empty);
				// Undo comes before Save, so the delete is never stored.
				module.editMenuUtility.menuItemEditUndo.PerformClick();
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);

				// The pattern's link is stored live, and its form opened again shows Vintage ticked.
				int keywordID = Convert.ToInt32(new Keywords().LoadByModule(19).Select("KEYWORDNAME = 'Vintage " + unique + "'").Single()["KEYWORDID"]);
				// One live link to Vintage.
				Assert.Single(new ModuleItemKeywords().LoadByModuleItem(19, id).Select("MODULEITEMKEYWORDKEYWORDID = " + keywordID + " AND MODULEITEMKEYWORDISDELETED = false"));
				module.OpenChart(id);
				// The reopened form ticks Vintage.
				Assert.Contains("Vintage " + unique, module.openChartsManager.currentChart.currentForm.checkedListBoxSewingPatternKeywords.CheckedItems.Cast<object>().Select(o => o.ToString()));
			});
		}

		[Fact]
		public void MyInventoryAndMyWishListOfThePanelStoreTheLiveRatingPickedAfterARatingOfItsNameWasDeletedAndShowItWhenOpenedAgain()
		{
			// The rating name used throughout, suffixed.
			string stunning = "Stunning " + unique;
			// The finally block removes the ratings this job stores.
			try
			{
				run((suite, module, driver) =>
				{
					// Tools > System Tables > Ratings: the panel's Add, "Stunning", value 6, File > Save; Stunning deleted, Yes, File > Save;
					// the same Add again, File > Save.
					IChartView table = systemTable(module, ((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesRatings);
					// Adds a rating with the name typed into the cell editor and value 6 committed
					// with EndEdit, then saves.
					Action addStunning = () =>
					{
						table.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
						DataRowView added = table.currentGrid.CurrentDataView.Cast<DataRowView>().Single(r => r.Row.RowState == DataRowState.Added);
						((DataGrid)table.currentGrid).Controls.OfType<TextBox>().Single(box => box.Visible).Text = stunning;
						added["RATINGVALUE"] = "6";
						added.EndEdit();
						module.fileMenuUtility.menuItemFileSave.PerformClick();
					};
					addStunning();
					// The first Stunning row is made current.
					table.currentGrid.CurrentCell = new DataGridCell(table.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["RATINGNAME"].ToString() == stunning), 1);
					driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
					table.currentInfoPanelView.buttonDelete_Click(this, EventArgs.Empty);
					module.fileMenuUtility.menuItemFileSave.PerformClick();
					// A second rating of the same name, added after the first is deleted.
					addStunning();
					// Both rows of that name, in id order.
					DataRow[] stunnings = new Ratings().Load().Select("RATINGNAME = '" + stunning + "'", "RATINGID");
					// The older one is stored deleted and the newer one live.
					Assert.Equal(new[] { true, false }, stunnings.Select(r => Convert.ToBoolean(r["RATINGISDELETED"])).ToArray());
					// The live rating's id.
					string live = stunnings[1]["RATINGID"].ToString();

					// A pattern picked in the tree, with no list chart open: My Inventory..., Amount 2, Rating Stunning, OK; My Wish List..., the same.
					string name = "Peasant Blouse " + unique;
					int id = savedPattern(module, name, "Tops").currentForm.currentID;
					TreeView tree = module.availableSewingPatternsPanelView.currentTreeViewView;
					tree.SelectedNode = nodes(tree.Nodes).Single(n => n.Text == name);
					AvailableSewingPatternsInfoPanelView panel = (AvailableSewingPatternsInfoPanelView)module.availableSewingPatternsPanelView.currentInfoPanelView;
					// Each dialog gets amount 2 and Stunning by exact text; FindStringExact finds
					// the first combo entry with that text.
					driver.On<MyInventorySewingPatternAddEditItemView>(v => { v.numericUpDownAmount.Value = 2; v.comboBoxSewingPatternRating.SelectedIndex = v.comboBoxSewingPatternRating.FindStringExact(stunning); DialogDriver.Press(v, "OK"); })
						.On<MyWishListSewingPatternAddEditItemView>(v => { v.numericUpDownAmount.Value = 2; v.comboBoxSewingPatternRating.SelectedIndex = v.comboBoxSewingPatternRating.FindStringExact(stunning); DialogDriver.Press(v, "OK"); });
					panel.buttonAddToMyInventory_Click(this, EventArgs.Empty);
					panel.buttonAddToMyWishList_Click(this, EventArgs.Empty);
					Assert.Equal(0, driver.Pending);
					// Both entries point at the live rating's id.
					Assert.Equal(live, new MyInventorySewingPatterns().Load().Select("MYINVENTORYSEWINGPATTERNSEWINGPATTERNID = " + id).Single()["MYINVENTORYSEWINGPATTERNRATINGID"].ToString());
					Assert.Equal(live, new MyWishListSewingPatterns().Load().Select("MYWISHLISTSEWINGPATTERNSEWINGPATTERNID = " + id).Single()["MYWISHLISTSEWINGPATTERNRATINGID"].ToString());

					// View > My Inventory (My Wish List), a double click on the pattern's tile: its dialog shows Stunning.
					System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
					foreach (MenuItem item in new[] { ((ViewMenu)module.viewMenuUtility).menuItemViewMyInventorySewingPattern, ((ViewMenu)module.viewMenuUtility).menuItemViewMyWishListSewingPattern })
					{
						item.PerformClick();
						IChartView chart = module.openChartsManager.currentChart;
						// Filled by the handler from the dialog's rating combo.
						string shown = "";
						// Either entry dialog type matches; its rating combo is found by name, and
						// Cancel is pressed.
						driver.On<Form>(f => { shown = StartTests.Find<ComboBox>(f).Single(b => b.Name == "comboBoxSewingPatternRating").Text; DialogDriver.Press(f, "Cancel"); },
							f => f is MyInventorySewingPatternAddEditItemView || f is MyWishListSewingPatternAddEditItemView);
						// OnDoubleClick on the pattern's tile runs as a double-click on it would.
						typeof(Control).GetMethod("OnDoubleClick", flags).Invoke(chart.currentLinksView.FindPanel(name), new object[] { EventArgs.Empty });
						Assert.Equal(0, driver.Pending);
						// The dialog shows Stunning.
						Assert.Equal(stunning, shown);
					}
				});
			}
			finally
			{
				// The Stunnings taken out of the user's database, so the other tests find the shipped ratings only (a deleted one is still read).
				fixture.RunOnUserDatabase("DELETE FROM MODULERATING WHERE MODULERATINGRATINGID IN (SELECT RATINGID FROM RATING WHERE RATINGNAME = @name); DELETE FROM RATING WHERE RATINGNAME = @name", "@name", stunning);
			}
		}

		[Fact]
		public void APatternWhosePictureFileIsGoneIsTakenInTheKeywordChartsAddWithNoPicture()
		{
			Keywords keywords = new Keywords();
			DataTable keywordTable = keywords.LoadByModule(19);
			Assert.True(keywords.Add(keywordTable, 19, "Chiffon " + unique) && keywords.Save(keywordTable));
			// A path in the fixture's folder that nothing writes to.
			string gone = Path.Combine(fixture.Root, "gone-" + unique + ".png");

			run((suite, module, driver) =>
			{
				// A pattern whose picture is a file no longer there.
				int id = savedPattern(module, "Shrug " + unique, "Tops").currentForm.currentID;
				ModuleItemImages images = new ModuleItemImages();
				DataTable imageTable = images.LoadByModuleItem(19, id);
				// A picture row for the pattern pointing at that path, with no embedded image.
				Assert.True(images.Add(imageTable, 19, id, gone, "") && images.Save(imageTable));
				module.OpenChart((int)IChartView.ChartTypes.KeywordSewingPatterns, 0);
				IChartView byKeyword = module.openChartsManager.currentChart;
				byKeyword.currentInfoPanelView.comboBox.SelectedItem = "Chiffon " + unique;

				// The panel's Add, Shrug picked in its list: the dialog stays, with no picture shown, and OK makes its tile.
				bool picked = false;
				driver.On<KeywordSewingPatternAddEditItemView>(v =>
				{
					v.listBoxSewingPatterns.SelectedItem = "Shrug " + unique;
					// True only if the dialog is still shown and its picture box is empty after
					// the pattern is picked.
					picked = v.Visible && v.pictureBox.Image == null;
					DialogDriver.Press(v, "OK");
				});
				byKeyword.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				Assert.Equal(0, driver.Pending);
				// The check made inside the handler held.
				Assert.True(picked);
				Assert.Contains("Shrug " + unique, byKeyword.currentLinksView.Controls.Cast<Control>().Select(c => c.Text));
				// The chart's unsaved Add is answered No at close.
				driver.On<Form>(f => DialogDriver.Press(f, "No"), f => DialogDriver.IsMessage(f) && f.Text == "Save");
			});
		}

		[Fact]
		public void ToolsSortByASecondColumnAloneWithNoFirstSortsTheTableByIt()
		{
			run((suite, module, driver) =>
			{
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				tools.menuItemToolsSystemTablesSewingPatterns.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				Func<string[]> names = () => chart.currentGrid.CurrentDataView.Cast<DataRowView>().Select(r => r["SEWINGPATTERNNAME"].ToString()).ToArray();

				// No sort saved yet: the first list starts empty, and only the second list is given Name, descending.
				module.modulePreference.LastSortOrderColumnName_1 = "";
				module.modulePreference.LastSortOrderColumnName_2 = "";
				module.modulePreference.LastSortOrderColumnName_3 = "";
				driver.On<Form>(f =>
				{
					// Of the Then by groups, the one highest on the form, the one with the
					// smallest Top.
					GroupBox second = StartTests.Find<GroupBox>(f).Where(g => g.Text == "Then by").OrderBy(g => g.Top).First();
					StartTests.Find<ComboBox>(second).Single().SelectedItem = "Name";
					StartTests.Find<RadioButton>(second).Single(r => r.Text == "Descending").Checked = true;
					DialogDriver.Press(f, "OK");
				}, f => f.GetType().Name == "SortForm");
				tools.menuItemToolsSort.PerformClick();
				Assert.Equal(0, driver.Pending);
				// The view sorts by name, descending, on that key alone; Trim removes any padding
				// left by the empty first key.
				Assert.Equal("SEWINGPATTERNNAME DESC", chart.currentGrid.CurrentDataView.Sort.Trim());
				// The order is checked ordinally.
				Assert.True(names().OrderByDescending(n => n, StringComparer.Ordinal).SequenceEqual(names()), string.Join(" | ", names()));
				driver.On<Form>(f => DialogDriver.Press(f, "No"), f => DialogDriver.IsMessage(f) && f.Text == "Save");
			});
		}

		[Fact]
		public void ToolsMoveRowsOnTheLastRowWithADeletedRowShownOpensOnCopyToTheLastRowNotDeleted()
		{
			SewingPatterns added = new SewingPatterns();
			DataTable table = added.Load();
			// Mantle is stored before the module starts.
			Assert.True(added.Add(table, 1901, "M-" + unique, "Mantle " + unique, "", 1903));
			Assert.True(added.Save(table));

			run((suite, module, driver) =>
			{
				IChartView chart = systemTable(module, ((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesSewingPatterns);
				// Mantle is deleted through the table.
				deletePatternRow(module, chart, driver, "Mantle " + unique);
				Assert.Equal(0, driver.Pending);
				// Show Deleted: the deleted row stays listed, and the last row of the table is picked.
				chart.currentInfoPanelView.checkBoxShowDeleted.Checked = true;
				// The index of the last row in the view, with the deleted row among those listed.
				int last = chart.currentGrid.CurrentDataView.Count - 1;
				// One deleted row is shown.
				Assert.Equal(1, chart.currentGrid.GetDeletedRowCount());
				chart.currentGrid.unselectAllRows();
				chart.currentGrid.CurrentRowIndex = last;
				// The last row is made current and selected.
				chart.currentGrid.Select(last);

				// Tools > Move Rows opens on Copy, to the last row that is not deleted.
				bool copy = false;
				// Filled from the Move Row form's number box.
				decimal row = 0;
				driver.On<Form>(f =>
				{
					// Records whether the Copy button is checked and the proposed row, then
					// cancels.
					copy = StartTests.Find<RadioButton>(f).Single(r => r.Text == "Copy").Checked;
					row = StartTests.Find<NumericUpDown>(f).Single().Value;
					DialogDriver.Press(f, "Cancel");
				}, f => f.GetType().Name == "MoveRowForm");
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsMoveRow.PerformClick();
				// Waits up to 50 times 100 ms for the form to be answered.
				for (int i = 0; i < 50 && driver.Pending > 0; i++)
				{
					System.Threading.Thread.Sleep(100);
					Application.DoEvents();
				}
				Assert.Equal(0, driver.Pending);
				// Copy is the choice the form opens on.
				Assert.True(copy);
				// The row the form proposes equals last, the index taken above.
				Assert.Equal(last, row);
				driver.On<Form>(f => DialogDriver.Press(f, "No"), f => DialogDriver.IsMessage(f) && f.Text == "Save");
			});
		}

		[Fact]
		public void ListEntriesSavedByTheirFormsSaveAreStoredInTheListTheFormsOpenedOnUnderTheirOwnIDs()
		{
			run((suite, module, driver) =>
			{
				string name = "Sundress " + unique;
				savedPattern(module, name, "Dresses");
				// Both entry dialogs are built directly, each given 1901, the list id the checks
				// below expect.
				IAddEditItemView[] forms = { new MyInventorySewingPatternAddEditItemView(0, 1901, suite, module, null), new MyWishListSewingPatternAddEditItemView(0, 1901, suite, module, null) };
				foreach (IAddEditItemView form in forms)
				{
					// The pattern's name is put into the list by hand and selected.
					form.comboBoxSewingPattern.Items.Add(name);
					form.comboBoxSewingPattern.SelectedIndex = 0;
					// Save stores the entry and sets the dialog's currentID.
					form.Save();
				}
				// The stored entry, found by the dialog's id, sits on list 1901.
				Assert.Equal("1901", new MyInventorySewingPatterns().Find(forms[0].currentID)["MYINVENTORYSEWINGPATTERNMYINVENTORYLISTID"].ToString());
				Assert.Equal("1901", new MyWishListSewingPatterns().Find(forms[1].currentID)["MYWISHLISTSEWINGPATTERNMYWISHLISTLISTID"].ToString());
			});
		}

		[Fact]
		public void APatternStoredWithNoRatingShowsItsDescriptionInTheTablesEditAndKeepsIt()
		{
			run((suite, module, driver) =>
			{
				string name = "Smock " + unique;
				int id = savedPattern(module, name, "Dresses").currentForm.currentID;
				// Direct SQL clears the rating and sets the description, giving a row stored
				// without a rating.
				fixture.RunOnUserDatabase("UPDATE SEWINGPATTERN SET SEWINGPATTERNRATINGID = NULL, SEWINGPATTERNDESCRIPTION = 'Yoked' WHERE SEWINGPATTERNID = " + id);
				IChartView table = systemTable(module, ((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesSewingPatterns);
				table.currentGrid.CurrentRowIndex = table.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["SEWINGPATTERNNAME"].ToString() == name);
				string shown = null;
				// The Edit dialog's description is recorded, then OK is pressed.
				driver.On<SewingPatternAddEditItemView>(v => { shown = v.textBoxDescription.Text; DialogDriver.Press(v, "OK"); });
				table.currentInfoPanelView.buttonEdit_Click(this, EventArgs.Empty);
				// Save with the table current.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal("Yoked", shown);
				// The description stays stored.
				Assert.Equal("Yoked", new SewingPatterns().Find(id)["SEWINGPATTERNDESCRIPTION"].ToString());
			});
		}

		[Fact]
		public void PrintOfPagesFromThreeHoldsTheRowsThePrintOfAllPagesHoldsOnItsThirdPage()
		{
			// 150 patterns Zz Pat 001 to Zz Pat 150 more (over three pages of rows; the grid is two pages wide).
			SewingPatterns added = new SewingPatterns();
			DataTable table = added.Load();
			// n.ToString("000") pads to three digits, so 7 gives "007" and the names sort in
			// number order.
			for (int n = 1; n <= 150; n++)
			{
				Assert.True(added.Add(table, 1901, "Z-" + n + unique, "Zz Pat " + n.ToString("000") + " " + unique, "", 1903));
			}
			// All 150 patterns are stored with one Save.
			Assert.True(added.Save(table));
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Sewing Patterns; File > Print, All, OK; then File > Print, Pages from 3 to 3, OK.
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesSewingPatterns.PerformClick();
				List<string> printed = new List<string>();
				// null prints every page; "3" prints from page 3 to page 3.
				foreach (string page in new[] { null, "3" })
				{
					// (A second apart from the PDF before, which the printer's folder is searched past.)
					System.Threading.Thread.Sleep(1500);
					// The moment from which this print's PDF is searched for.
					DateTime since = DateTime.Now;
					driver.On<Form>(f =>
					{
						// All or Pages, compared without the access-key ampersand.
						StartTests.Find<RadioButton>(f).Single(r => r.Text.Replace("&", "") == (page == null ? "All" : "Pages")).Checked = true;
						// For a page range, every box under Print range gets the page number; for
						// All, no box is touched.
						foreach (TextBox box in StartTests.Find<TextBox>(f).Where(b => page != null && b.Parent.Text == "Print range"))
						{
							box.Text = page;
						}
						DialogDriver.Press(f, "OK");
					}, f => f.Text == "Print");
					module.fileMenuUtility.menuItemFilePrint.PerformClick();
					// Each print's pages, found by the suffix.
					printed.Add(QuanoLix.easySuite.Tests.easyEmbFile.EmbFileJobTests.PrintedPage(since, unique));
				}
				// The first Zz Pat name on the third page of the full print: split on form feeds,
				// index 2 is the third page.
				string third = System.Text.RegularExpressions.Regex.Match(printed[0].Split('\f')[2], @"Zz Pat \d{3}").Value;
				// A match was found on that page.
				Assert.NotEqual("", third);
				// The single-page print holds that same row.
				Assert.Contains(third, printed[1]);
			});
		}

		[Fact]
		public void ATableOpenedAndClosedAHundredTimesInOneSessionStillOpens()
		{
			// The helper is given the Ratings item, File > Close and a check that a visible chart
			// is current; the job expects 110 back.
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Ratings, File > Close, over and over: each opening shows the table.
				Assert.Equal(110, ModuleJobs.TimesShownOfAHundredAndTen(module.toolsMenuUtility.menuItemToolsSystemTablesRatings, module.fileMenuUtility.menuItemFileClose,
					() => module.openChartsManager.currentChart != null && module.openChartsManager.currentChart.Visible));
			});
		}
	}
}
