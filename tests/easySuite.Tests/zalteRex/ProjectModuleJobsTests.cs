/*
 * Runs zalteRex as a user would: run() starts the whole suite on module 3 for each test, then menu
 * items are clicked with PerformClick, panel handlers are called directly, and every dialog is
 * answered by a handler queued on the DialogDriver before the call that opens it. What a job
 * stores is read back with new data-class instances, so the checks see the database rather than
 * the open charts. Names end in the test's unique suffix, so rows left by earlier tests in the
 * shared databases are never matched. Tests that add or delete shipped ratings or keywords undo
 * that at their end. inventoryHeader and arrays of fields indexed by column build the import
 * files.
 */
using System;
using System.Data;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.zalteRex;
using QuanoLix.easySuite.easyModules.zalteRex.ConfigDAO;
using QuanoLix.easySuite.easyModules.zalteRex.Controllers.AddEditFormController;
using QuanoLix.easySuite.easyModules.zalteRex.Controllers.MenuUtility;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;
using QuanoLix.easySuite.easyModules.zalteRex.Views.AddEditFormView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.BackupRecoveryView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.ChartView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.CustomizeColumnsView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.DatagridView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.ImageViewerView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.LinksView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.MoveRowView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.PictureView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.SortView;
using QuanoLix.easySuite.Tests.Database;
using QuanoLix.easySuite.Tests.Shell;
using Xunit;

namespace QuanoLix.easySuite.Tests.zalteRex
{
	/// <summary>
	/// zalteRex's jobs as a user runs them: the suite starts on the module (as a trial), and the module's own menu
	/// items, panel buttons and dialogs are used on its tree and charts, on databases made from schema/*.sql; what a
	/// job saves is read back through the module's data classes, and the files it writes are read.
	/// </summary>
	[Collection("Database")]
	public class ProjectModuleJobsTests
	{
		/// <summary>
		/// The shared fixture of the "Database" collection. It gives Root for written files, the
		/// user database and its directory, and RunOnUserDatabase for clean-up.
		/// </summary>
		private readonly DatabaseFixture fixture;
		/// <summary>
		/// The first six hex digits of a new GUID. xUnit builds a new instance for each test, so
		/// every test gets its own suffix for the names it stores.
		/// </summary>
		private readonly string unique = Guid.NewGuid().ToString("N").Substring(0, 6);

		/// <summary>The header row of a My Inventory file of File > Import.</summary>
		private const string inventoryHeader = "AMOUNT,DESCRIPTION,LASTUPDATED,PROJECTNAME,PROJECTDESCRIPTION,PROJECTIMAGEFILENAME,PROJECTEMBEDDEDIMAGE,PROJECTRATINGNAME,PROJECTRATINGVALUE,PROJECTRATINGIMAGEFILENAME,PROJECTRATINGEMBEDDEDIMAGE,"
			+ "MYINVENTORYPROJECTRATINGNAME,MYINVENTORYPROJECTRATINGVALUE,MYINVENTORYPROJECTRATINGIMAGEFILENAME,MYINVENTORYPROJECTRATINGEMBEDDEDIMAGE,PROJECTSIZENAME,PROJECTSIZEDESCRIPTION,PROJECTSIZEIMAGEFILENAME,"
			+ "PROJECTSIZEEMBEDDEDIMAGE,PROJECTSIZEPARENTNAME,PROJECTSIZEPARENTDESCRIPTION,PROJECTSIZEPARENTIMAGEFILENAME,PROJECTSIZEPARENTEMBEDDEDIMAGE,PROJECTSIZEPARENTPARENTNAME,MYINVENTORYLISTNAME,MYINVENTORYLISTNOTES,"
			+ "MYINVENTORYLISTSORT,MYINVENTORYLISTIMAGEFILENAME,MYINVENTORYLISTEMBEDDEDIMAGE,KEYWORDNAME,CATEGORYITEMNAME,CATEGORYITEMDESCRIPTION,CATEGORYITEMIMAGEFILENAME,CATEGORYITEMEMBEDDEDIMAGE,CATEGORYITEMLINK,CATEGORYITEMPARENTNAME,";

		/// <summary>
		/// xUnit passes in the collection's fixture.
		/// </summary>
		public ProjectModuleJobsTests(DatabaseFixture fixture)
		{
			this.fixture = fixture;
		}

		[Fact]
		public void ProjectIsAddedWithAPictureFiledInTheTreeEditedAndDeleted()
		{
			run((suite, module, driver) =>
			{
				TreeView tree = module.availableProjectsPanelView.currentTreeViewView;
				// A function rather than a node kept in a variable: a Save rebuilds the tree, so
				// the My Projects node is looked up again each time it is needed.
				Func<TreeNode> myProjects = () => tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "My Projects");
				// Other jobs file projects there too (a row added in the Projects table goes to My Projects).
				Assert.Contains("Sample project", myProjects().Nodes.Cast<TreeNode>().Select(n => n.Text));
				// The Tools items follow the node selected: a project's, not a category's.
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				tree.SelectedNode = myProjects().Nodes.Cast<TreeNode>().Single(n => n.Text == "Sample project");
				// Both states are checked in one assert: with a project node selected, Edit
				// Project is on and Edit Category is off.
				Assert.True(tools.menuItemToolsEditProject.Enabled && !tools.menuItemToolsEditCategory.Enabled);
				// With no chart open yet, Tools > Edit Project opens the selected project.
				Assert.Null(module.openChartsManager.currentChart);
				tools.menuItemToolsEditProject.PerformClick();
				// With no chart open, Edit Project opens a project chart whose form shows the
				// selected project's name.
				Assert.Equal("Sample project", module.openChartsManager.currentChart.currentForm.textBoxName.Text);

				// File > New opens an empty project chart; its picture is picked in the picture form.
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				Assert.IsType<ProjectChartView>(chart);
				chart.currentForm.textBoxName.Text = "Bench " + unique;
				chart.currentForm.textBoxDescription.Text = "Cedar";
				CheckedListBox categories = chart.currentForm.checkedListBoxProjectCategoryItems;
				categories.SetItemChecked(categories.Items.IndexOf("My Projects"), true);
				string picture = Path.Combine(fixture.Root, "bench-" + unique + ".png");
				// An 8x8 PNG is written to disk, so the picture form is given a path to a real
				// file that the viewer can load.
				using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(8, 8))
				{
					bitmap.Save(picture, System.Drawing.Imaging.ImageFormat.Png);
				}
				// The picture form's handler is queued before buttonEdit_Click, which opens that
				// form. Pending at 0 afterwards shows the form was shown and answered.
				driver.On<PictureForm>(f => { f.textBoxFileName.Text = picture; DialogDriver.Press(f, "OK"); });
				chart.currentInfoPanelView.buttonEdit_Click(this, EventArgs.Empty);
				Assert.Equal(0, driver.Pending);
				Assert.Equal(picture, chart.currentForm.labelImageFileName.Text);
				// Enlarge Picture shows it in the image viewer.
				chart.currentInfoPanelView.linkLabelEnlargePicture_LinkClicked(this, null);
				// The viewer is found among Application.OpenForms, and Single requires exactly one
				// of it to be open.
				ImageViewerForm viewer = Application.OpenForms.OfType<ImageViewerForm>().Single();
				Assert.NotNull(viewer.pictureBoxDesignImage.Image);
				// Its Close Window link closes it after the click, so the link's own mouse-up still finds it.
				viewer.linkLabelCloseWindow_Click(this, EventArgs.Empty);
				Assert.False(viewer.linkLabelCloseWindow.IsDisposed);
				// DoEvents runs the messages posted by the click. The viewer is disposed only
				// after they run, as the assert before it shows.
				Application.DoEvents();
				Assert.True(viewer.IsDisposed);
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				// The saved row is found by its unique name. Single fails if the Save wrote it
				// twice.
				DataRow saved = new Projects().Load().Select("PROJECTNAME = 'Bench " + unique + "'").Single();
				int id = Convert.ToInt32(saved["PROJECTID"]);
				Assert.Equal("Cedar", saved["PROJECTDESCRIPTION"].ToString());
				Assert.Equal(picture, saved["PROJECTIMAGEFILENAME"].ToString());
				tree.SelectedNode = myProjects().Nodes.Cast<TreeNode>().Single(n => n.Text == "Bench " + unique);

				// Tools > Edit Project opens the selected project's chart, with its picture.
				tools.menuItemToolsEditProject.PerformClick();
				chart = module.openChartsManager.currentChart;
				Assert.Equal("Bench " + unique, chart.currentForm.textBoxName.Text);
				Assert.NotNull(chart.currentInfoPanelView.pictureBoxDesignImage.Image);
				chart.currentForm.textBoxDescription.Text = "Oak";
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal("Oak", new Projects().Find(id)["PROJECTDESCRIPTION"].ToString());

				tree.SelectedNode = myProjects().Nodes.Cast<TreeNode>().Single(n => n.Text == "Bench " + unique);
				// Delete Project's confirmation is a message box, and Yes lets the delete go
				// ahead.
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				tools.menuItemToolsDeleteProject.PerformClick();
				// The project row stays in the table with PROJECTISDELETED set, and its node
				// leaves the My Projects folder.
				Assert.True(Convert.ToBoolean(new Projects().Find(id)["PROJECTISDELETED"]));
				Assert.DoesNotContain("Bench " + unique, myProjects().Nodes.Cast<TreeNode>().Select(n => n.Text));
			});
		}

		[Fact]
		public void ToolsAddAndEditProjectWithTheProjectsTableInFrontOpenANewProjectAndTheTreesProject()
		{
			run((suite, module, driver) =>
			{
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				TreeView tree = module.availableProjectsPanelView.currentTreeViewView;
				// A project is selected in the tree first, so the later Edit Project has a node to
				// open once the Projects table is back in front.
				tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "My Projects").Nodes.Cast<TreeNode>().Single(n => n.Text == "Sample project");
				tools.menuItemToolsSystemTablesProjects.PerformClick();
				IChartView table = module.openChartsManager.currentChart;
				// With the Projects table in front, Add Project opens a project chart with an
				// empty name, as the next two asserts show.
				tools.menuItemToolsAddProject.PerformClick();
				Assert.IsType<ProjectChartView>(module.openChartsManager.currentChart);
				Assert.Equal("", module.openChartsManager.currentChart.currentForm.textBoxName.Text);
				((Form)table).Activate();
				Assert.IsType<ProjectsChartView>(module.openChartsManager.currentChart);
				// After Activate the table is current again, and Edit Project then opens the
				// project selected in the tree.
				tools.menuItemToolsEditProject.PerformClick();
				Assert.Equal("Sample project", module.openChartsManager.currentChart.currentForm.textBoxName.Text);
			});
		}

		[Fact]
		public void ToolsAddProjectAfterTheCategoryChartClosedOpensANewProject()
		{
			run((suite, module, driver) =>
			{
				ViewMenu view = (ViewMenu)module.viewMenuUtility;
				// The first click opens the category chart, which becomes the current chart.
				view.menuItemViewProjectsByCategory.PerformClick();
				Assert.IsType<CategoryItemProjectsChartView>(module.openChartsManager.currentChart);
				// The same item closes the chart; Add Project then takes the tree's path, as with no chart open.
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
				// The second click on the same item closes the chart. The message box it raises is
				// answered No by the handler just queued.
				view.menuItemViewProjectsByCategory.PerformClick();
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsAddProject.PerformClick();
				Assert.IsType<ProjectChartView>(module.openChartsManager.currentChart);
				Assert.Equal("", module.openChartsManager.currentChart.currentForm.textBoxName.Text);
			});
		}

		[Fact]
		public void CategoryIsAddedEditedAndDeletedFromTheToolsMenu()
		{
			run((suite, module, driver) =>
			{
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				TreeView tree = module.availableProjectsPanelView.currentTreeViewView;
				// Queued before Add Category. The dialog gets the name and OK stores the category,
				// as the CategoryItems read below shows without any File > Save.
				driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = "Woodwork " + unique; DialogDriver.Press(v, "OK"); });
				tools.menuItemToolsAddCategory.PerformClick();
				Assert.Equal(0, driver.Pending);
				Assert.Contains("Woodwork " + unique, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
				Assert.Single(new CategoryItems().Load().Select("CATEGORYITEMNAME = 'Woodwork " + unique + "'"));

				// The My Inventory chart turns the panel's own buttons off; the Tools menu still edits the category.
				((ViewMenu)module.viewMenuUtility).menuItemViewMyInventoryProject.PerformClick();
				// The node is found again by name after the inventory chart opened. The rename
				// then shows in the row read back by its new name.
				tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Woodwork " + unique);
				driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = "Joinery " + unique; DialogDriver.Press(v, "OK"); });
				tools.menuItemToolsEditCategory.PerformClick();
				Assert.Equal(0, driver.Pending);
				DataRow joinery = new CategoryItems().Load().Select("CATEGORYITEMNAME = 'Joinery " + unique + "'").Single();

				tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Joinery " + unique);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				tools.menuItemToolsDeleteCategory.PerformClick();
				Assert.DoesNotContain("Joinery " + unique, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
				DataRow deleted = new CategoryItems().Load().Select("CATEGORYITEMID = " + joinery["CATEGORYITEMID"]).SingleOrDefault();
				// Either outcome passes: the row removed outright, or kept with
				// CATEGORYITEMISDELETED set.
				Assert.True(deleted == null || Convert.ToBoolean(deleted["CATEGORYITEMISDELETED"]));
			});
		}

		[Fact]
		public void ThePanelsDeleteAfterASaveThatReloadsTheTreeTakesNoProjectNotShownPicked()
		{
			run((suite, module, driver) =>
			{
				TreeView tree = module.availableProjectsPanelView.currentTreeViewView;
				// Sample project is selected before the table opens. The Save below reloads the
				// tree and that selection does not survive it.
				tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "My Projects").Nodes.Cast<TreeNode>().Single(n => n.Text == "Sample project");
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesCategoryItems.PerformClick();
				driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = "Walnut " + unique; DialogDriver.Press(v, "OK"); });
				// The Categories table's Add opens the category dialog, which the handler above
				// answers.
				module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				// The Save builds the tree anew, with no node picked: the panel's Delete asks and deletes nothing.
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				module.availableProjectsPanelView.currentInfoPanelView.buttonDelete_Click(this, EventArgs.Empty);
				Assert.Equal(0, driver.Pending);
				// Project 301, Sample project, must still be live, since the panel's Delete had no
				// project to act on. Pending at 0 above shows the confirmation was still shown.
				Assert.False(Convert.ToBoolean(new Projects().Find(301)["PROJECTISDELETED"]));
			});
		}

		[Fact]
		public void ToolsAddCategoryFilesAFolderUnderOneAddedJustBefore()
		{
			run((suite, module, driver) =>
			{
				// Two handlers are queued in order, and each answers one dialog: the first Add
				// Category gets Oak, the second gets Pine with Oak as its parent.
				driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = "Oak " + unique; DialogDriver.Press(v, "OK"); })
					.On<CategoryItemAddEditItemView>(v =>
					{
						v.textBoxName.Text = "Pine " + unique;
						// FindStringExact returns Oak's index in the parent list. Oak is there
						// because the first Add has already run when this handler does.
						v.comboBoxParent.SelectedIndex = v.comboBoxParent.FindStringExact("Oak " + unique);
						DialogDriver.Press(v, "OK");
					});
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsAddCategory.PerformClick();
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsAddCategory.PerformClick();
				Assert.Equal(0, driver.Pending);
				DataTable folders = new CategoryItems().Load();
				// Pine's CATEGORYITEMPARENTID must equal Oak's CATEGORYITEMID, compared as
				// strings.
				Assert.Equal(folders.Select("CATEGORYITEMNAME = 'Oak " + unique + "'").Single()["CATEGORYITEMID"].ToString(),
					folders.Select("CATEGORYITEMNAME = 'Pine " + unique + "'").Single()["CATEGORYITEMPARENTID"].ToString());
			});
		}

		[Fact]
		public void ThePanelsDeleteOfAProjectInASubfolderAsksAboutItAndDeletesIt()
		{
			run((suite, module, driver) =>
			{
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				TreeView tree = module.availableProjectsPanelView.currentTreeViewView;
				// Teak, then Yew under Teak, in the same way as the folder test above: two
				// handlers in order, one per Add Category.
				driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = "Teak " + unique; DialogDriver.Press(v, "OK"); })
					.On<CategoryItemAddEditItemView>(v =>
					{
						v.textBoxName.Text = "Yew " + unique;
						v.comboBoxParent.SelectedIndex = v.comboBoxParent.FindStringExact("Teak " + unique);
						DialogDriver.Press(v, "OK");
					});
				tools.menuItemToolsAddCategory.PerformClick();
				tools.menuItemToolsAddCategory.PerformClick();
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IAddEditFormView form = module.openChartsManager.currentChart.currentForm;
				form.textBoxName.Text = "Vase " + unique;
				// Vase is ticked only into Yew, the subfolder, so the project's node is two levels
				// down in the tree.
				form.checkedListBoxProjectCategoryItems.SetItemChecked(form.checkedListBoxProjectCategoryItems.Items.IndexOf("Yew " + unique), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				// Vase is picked in Teak > Yew; the panel's Delete asks about it by name and deletes it.
				TreeNode teak = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Teak " + unique);
				// Teak and then Yew are expanded, as a user would expand them, before Vase is
				// picked inside.
				teak.Expand();
				TreeNode yew = teak.Nodes.Cast<TreeNode>().Single(n => n.Text == "Yew " + unique);
				yew.Expand();
				tree.SelectedNode = yew.Nodes.Cast<TreeNode>().Single(n => n.Text == "Vase " + unique);
				string asked = null;
				// The handler saves the message text before pressing Yes, so the exact question
				// can be compared below.
				driver.On<Form>(f => { asked = JobsTests.MessageText(f); DialogDriver.Press(f, "Yes"); }, DialogDriver.IsMessage);
				module.availableProjectsPanelView.currentInfoPanelView.buttonDelete_Click(this, EventArgs.Empty);
				Assert.Equal(0, driver.Pending);
				Assert.Equal("Are you sure you want to delete the Vase " + unique + " Project?", asked);
				// form.currentID is the id the form's Save gave Vase. Its row is kept with
				// PROJECTISDELETED set.
				Assert.True(Convert.ToBoolean(new Projects().Find(form.currentID)["PROJECTISDELETED"]));
			});
		}

		[Fact]
		public void SystemTablesOpenFromTheToolsMenuAndTheirRowsAreSortedMovedHiddenDeletedAndUndone()
		{
			run((suite, module, driver) =>
			{
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				tools.menuItemToolsSystemTablesProjects.PerformClick();
				Assert.IsType<ProjectsChartView>(module.openChartsManager.currentChart);
				tools.menuItemToolsSystemTablesCategoryItems.PerformClick();
				Assert.IsType<CategoryItemChartView>(module.openChartsManager.currentChart);
				tools.menuItemToolsSystemTablesKeywords.PerformClick();
				Assert.IsType<KeywordChartView>(module.openChartsManager.currentChart);
				// The columns table is the administrator's: a trial doesn't show it.
				Assert.False(tools.menuItemToolsSystemTablesColumns.Visible);
				tools.menuItemToolsSystemTablesRatings.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				Assert.IsType<RatingChartView>(chart);
				IDatagridView grid = chart.currentGrid;
				// Reads the names in the order of the grid's current view, the order shown. It is
				// a function so each call sees the order after the last action.
				Func<string> names = () => string.Join(",", grid.CurrentDataView.Cast<DataRowView>().Select(r => r["RATINGNAME"].ToString()));
				// The five shipped ratings, first shown in name order.
				Assert.Equal("Excellent,Fair,Good,Poor,Very Good", names());

				// Sort by Value, descending, reorders the five ratings from Excellent down to
				// Poor, as the next check shows.
				driver.On<SortForm>(f =>
				{
					f.comboBoxSortBy.SelectedItem = "Value";
					f.checkBoxDescending.Checked = true;
					DialogDriver.Press(f, "OK");
				});
				tools.menuItemToolsSort.PerformClick();
				Assert.Equal("Excellent,Very Good,Good,Fair,Poor", names());

				// The ratings are keyed by their ids, which a move or a renumbering leaves alone.
				tools.menuItemToolsMoveRow.PerformClick();
				// Move Row leaves its form open after PerformClick returns, so the form is found
				// among Application.OpenForms instead of through the driver.
				MoveRowForm move = Application.OpenForms.OfType<MoveRowForm>().Single();
				// Row 1 is moved to row 3 and the form is closed. Reorder Color Stops then runs,
				// and the ids still read 305 down to 301, the descending-value order.
				move.numericUpDownFrom.Value = 1;
				move.numericUpDownTo.Value = 3;
				move.buttonMove.PerformClick();
				move.Close();
				tools.menuItemToolsReorderColorStops.PerformClick();
				Assert.Equal("305,304,303,302,301", string.Join(",", grid.CurrentDataView.Cast<DataRowView>().Select(r => r["RATINGID"].ToString())));

				// Column 1 is made current, so Hide Column hides RATINGNAME and its width drops to
				// 0.
				grid.currentColumnIndex = 1;
				tools.menuItemToolsHideColumn.PerformClick();
				Assert.Equal(0, grid.dgTableStyle.GridColumnStyles["RATINGNAME"].Width);
				driver.On<CustomizeColumnsForm>(f =>
				{
					// Ticking Rating in Customize Columns brings the column back with a width
					// above 0.
					f.checkedListBoxColumns.SetItemChecked(f.checkedListBoxColumns.Items.IndexOf("Rating"), true);
					DialogDriver.Press(f, "OK");
				});
				tools.menuItemToolsCustomizeColumns.PerformClick();
				Assert.True(grid.dgTableStyle.GridColumnStyles["RATINGNAME"].Width > 0);

				// Delete Row hides the row; Edit > Undo brings it back, and a delete saved is kept.
				grid.UnselectAllRows();
				// Row 4, the last of five, is Poor after the descending sort. It is the one Delete
				// Row takes and Undo brings back.
				grid.SetCurrentRow(4);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				tools.menuItemToolsDeleteRow.PerformClick();
				Assert.Equal("Excellent,Very Good,Good,Fair", names());
				module.editMenuUtility.menuItemEditUndo.PerformClick();
				Assert.Equal("Excellent,Very Good,Good,Fair,Poor", names());
				grid.UnselectAllRows();
				grid.SetCurrentRow(4);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				tools.menuItemToolsDeleteRow.PerformClick();
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// Poor is RATINGID 301. The saved delete is a flag, so the row still loads, with
				// RATINGISDELETED true.
				DataRow poor = new Ratings().Load().Rows.Cast<DataRow>().Single(r => r["RATINGID"].ToString() == "301");
				Assert.True(Convert.ToBoolean(poor["RATINGISDELETED"]));
			});
		}

		[Fact]
		public void ASystemTableWhoseWindowWasDisposedOpensAgainInANewWindow()
		{
			run((suite, module, driver) =>
			{
				// Ratings, then Keywords in front; the Ratings window is disposed with its slot still holding it.
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				tools.menuItemToolsSystemTablesRatings.PerformClick();
				// The Ratings chart is kept as disposed, then Keywords opens in front of it.
				IChartView disposed = module.openChartsManager.currentChart;
				tools.menuItemToolsSystemTablesKeywords.PerformClick();
				((Form)disposed).Dispose();
				// OpenChart for the Ratings type must build a new window instead of reusing the
				// disposed one, and drop the disposed one from openedCharts.
				Assert.True(module.openChartsManager.OpenChart((int)IChartView.ChartTypes.RatingsChart, "", tools.defaultWindowLocation, tools.defaultWindowSize, tools.defaultWindowState));
				Assert.IsType<RatingChartView>(module.openChartsManager.currentChart);
				Assert.False(module.openChartsManager.currentChart.IsDisposed);
				Assert.DoesNotContain(disposed, module.openChartsManager.openedCharts);
			});
		}

		[Fact]
		public void InventoryAndWishListEntriesAreAddedAndProjectsShownByCategoryAndKeyword()
		{
			run((suite, module, driver) =>
			{
				ViewMenu view = (ViewMenu)module.viewMenuUtility;
				view.menuItemViewMyInventoryProject.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				Assert.IsType<MyInventoryProjectChartView>(chart);
				// Its Enlarge Picture link lies within the chart's panel.
				LinkLabel enlarge = chart.currentInfoPanelView.linkLabelEnlargePicture;
				// The link's client rectangle is mapped to screen coordinates and back into the
				// panel's client coordinates. Its place can then be compared with the panel's own
				// client rectangle.
				System.Drawing.Rectangle shown = chart.currentInfoPanelView.RectangleToClient(enlarge.RectangleToScreen(enlarge.ClientRectangle));
				Assert.True(chart.currentInfoPanelView.ClientRectangle.Contains(shown), shown.ToString());
				driver.On<MyInventoryListAddEditItemView>(v => { v.textBoxName.Text = "Shelf " + unique; DialogDriver.Press(v, "OK"); });
				// The panel's Add on the inventory chart creates a list, named by the handler.
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				driver.On<MyInventoryProjectAddEditItemView>(v => { v.numericUpDownAmount.Value = 2; v.textBoxNotes.Text = "Kit"; DialogDriver.Press(v, "OK"); });
				// OpenAddEditItem("Add", 301) adds an entry of project 301 to the list, as a drop
				// of the project on the tiles would. The entry dialog sets amount 2 and the notes
				// Kit.
				chart.currentLinksView.OpenAddEditItem("Add", 301);
				Assert.Equal(0, driver.Pending);
				// The tiles have no rows for the Tools row items, also once an entry is added.
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				// None of the six row items may be enabled on this chart. DoesNotContain(true,
				// ...) checks every Enabled value at once.
				Assert.DoesNotContain(true, new[] { tools.menuItemToolsDeleteRow, tools.menuItemToolsReorderColorStops, tools.menuItemToolsMoveRow, tools.menuItemToolsCustomizeColumns, tools.menuItemToolsHideColumn, tools.menuItemToolsSort }.Select(m => m.Enabled));
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				DataRow list = new MyInventoryLists().Load().Select("MYINVENTORYLISTNAME = 'Shelf " + unique + "'").Single();
				DataRow entry = new MyInventoryProjects().Load().Select("MYINVENTORYPROJECTMYINVENTORYLISTID = " + list["MYINVENTORYLISTID"]).Single();
				Assert.Equal("301", entry["MYINVENTORYPROJECTPROJECTID"].ToString());
				Assert.Equal("Kit", entry["MYINVENTORYPROJECTDESCRIPTION"].ToString());
				// Tools > Delete Project deletes the entry selected in the links view.
				ILinksView links = chart.currentLinksView;
				// The tile panel whose Tag holds the entry's id is made current, so Delete Project
				// acts on that entry.
				links.SetCurrentPanel(links.Controls.OfType<Panel>().Single(p => p.Tag.ToString() == entry["MYINVENTORYPROJECTID"].ToString()));
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				tools.menuItemToolsDeleteProject.PerformClick();
				Assert.Equal(0, driver.Pending);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// The deleted entry is still loaded, with MYINVENTORYPROJECTISDELETED set.
				Assert.True(Convert.ToBoolean(new MyInventoryProjects().Load().Select("MYINVENTORYPROJECTID = " + entry["MYINVENTORYPROJECTID"]).Single()["MYINVENTORYPROJECTISDELETED"]));

				view.menuItemViewMyWishListProject.PerformClick();
				chart = module.openChartsManager.currentChart;
				Assert.IsType<MyWishListProjectChartView>(chart);
				driver.On<MyWishListListAddEditItemView>(v => { v.textBoxName.Text = "Someday " + unique; DialogDriver.Press(v, "OK"); });
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				driver.On<MyWishListProjectAddEditItemView>(v => { v.numericUpDownAmount.Value = 1; v.textBoxNotes.Text = "Want"; DialogDriver.Press(v, "OK"); });
				// A wish list entry of project 301 is added in the same way, with amount 1 and the
				// notes Want.
				chart.currentLinksView.OpenAddEditItem("Add", 301);
				// An entry deleted before File > Save stays deleted once saved.
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				// No tile is picked here. Delete Project acts on the entry just added, which the
				// checks below find deleted after the Save.
				tools.menuItemToolsDeleteProject.PerformClick();
				Assert.Equal(0, driver.Pending);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				list = new MyWishListLists().Load().Select("MYWISHLISTLISTNAME = 'Someday " + unique + "'").Single();
				entry = new MyWishListProjects().Load().Select("MYWISHLISTPROJECTMYWISHLISTLISTID = " + list["MYWISHLISTLISTID"]).Single();
				Assert.Equal("Want", entry["MYWISHLISTPROJECTDESCRIPTION"].ToString());
				Assert.True(Convert.ToBoolean(entry["MYWISHLISTPROJECTISDELETED"]));

				TreeView tree = module.availableProjectsPanelView.currentTreeViewView;
				tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "My Projects");
				view.menuItemViewProjectsByCategory.PerformClick();
				chart = module.openChartsManager.currentChart;
				Assert.IsType<CategoryItemProjectsChartView>(chart);
				// StartTests.Find<LinkLabel> gathers the link labels inside the links view, and
				// each tile's label holds its project's name.
				Assert.Contains("Sample project", StartTests.Find<LinkLabel>((Control)chart.currentLinksView).Select(l => l.Text));

				// A keyword's projects open in a chart of their own, by the keyword's id.
				Keywords keywords = new Keywords();
				DataTable keywordTable = keywords.Load();
				Assert.True(keywords.Add(keywordTable, 3, "Garden " + unique));
				Assert.True(keywords.Save(keywordTable));
				int keywordID = Convert.ToInt32(new Keywords().Find(new Keywords().Load(), "Garden " + unique)["KEYWORDID"]);
				// module.OpenChart opens the keyword chart directly by chart type and keyword id.
				module.OpenChart((int)IChartView.ChartTypes.KeywordProjectsChart, keywordID);
				Assert.IsType<KeywordProjectsChartView>(module.openChartsManager.currentChart);
			});
		}

		[Fact]
		public void ACategoryChartSaveStoresItsLinkAndLeavesWhatTheProjectsFormSavedSinceTheAdd()
		{
			run((suite, module, driver) =>
			{
				driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = "Garden " + unique; DialogDriver.Press(v, "OK"); });
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsAddCategory.PerformClick();
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView shed = module.openChartsManager.currentChart;
				shed.currentForm.textBoxName.Text = "Shed " + unique;
				shed.currentForm.checkedListBoxProjectCategoryItems.SetItemChecked(shed.currentForm.checkedListBoxProjectCategoryItems.Items.IndexOf("My Projects"), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// Shed dropped on the Garden chart, as a drag from the tree drops it.
				TreeView tree = module.availableProjectsPanelView.currentTreeViewView;
				tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Garden " + unique);
				((ViewMenu)module.viewMenuUtility).menuItemViewProjectsByCategory.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				// Shed is added to Garden's chart by its id from the project's form, and the chart
				// is not saved.
				chart.currentLinksView.OpenAddEditItem("Add", shed.currentForm.currentID);

				// Shed's form saves a new description while the chart's Add is unsaved; the chart's Save then stores only its link.
				((Form)shed).Activate();
				shed.currentForm.textBoxDescription.Text = "Two doors";
				// The form's Save runs while the chart's Add is still unsaved.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				((Form)chart).Activate();
				// The chart's Save afterwards stores its link and must not write back the
				// description it read when it opened.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);
				Assert.Equal("Two doors", new Projects().Find(shed.currentForm.currentID)["PROJECTDESCRIPTION"].ToString());
				string garden = new CategoryItems().Load().Select("CATEGORYITEMNAME = 'Garden " + unique + "'").Single()["CATEGORYITEMID"].ToString();
				// Exactly one link from Shed to Garden.
				Assert.Single(new ModuleItemCategoryItems().LoadByModuleItem(3, shed.currentForm.currentID).Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = " + garden));
			});
		}

		[Fact]
		public void ALinkAddedOnTheCategoryChartAndOneAProjectsFormSavesMeanwhileAreBothStored()
		{
			run((suite, module, driver) =>
			{
				foreach (string category in new[] { "Patio ", "Porch " })
				{
					driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = category + unique; DialogDriver.Press(v, "OK"); });
					((ToolsMenu)module.toolsMenuUtility).menuItemToolsAddCategory.PerformClick();
				}
				// Each name gets its own form, saved into a category: Bench (i = 0) into Porch and
				// Swing (i = 1) into Patio.
				IChartView[] forms = new[] { "Bench ", "Swing " }.Select((name, i) =>
				{
					module.fileMenuUtility.menuItemFileNew.PerformClick();
					IChartView form = module.openChartsManager.currentChart;
					form.currentForm.textBoxName.Text = name + unique;
					form.currentForm.checkedListBoxProjectCategoryItems.SetItemChecked(form.currentForm.checkedListBoxProjectCategoryItems.Items.IndexOf(new[] { "Porch ", "Patio " }[i] + unique), true);
					module.fileMenuUtility.menuItemFileSave.PerformClick();
					return form;
				}).ToArray();

				// Bench added on the Patio chart, not saved; Swing's form saves Porch; File > Save All: each link in a row of its own.
				((ViewMenu)module.viewMenuUtility).menuItemViewProjectsByCategory.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				// The category chart shows Patio, and Bench is added to it there without a save.
				chart.currentInfoPanelView.comboBox.SelectedItem = "Patio " + unique;
				chart.currentLinksView.OpenAddEditItem("Add", forms[0].currentForm.currentID);
				((Form)forms[1]).Activate();
				// Swing's form ticks Porch and saves it while the chart's Patio link of Bench is
				// still unsaved.
				forms[1].currentForm.checkedListBoxProjectCategoryItems.SetItemChecked(forms[1].currentForm.checkedListBoxProjectCategoryItems.Items.IndexOf("Porch " + unique), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// Save All stores the chart's Patio link of Bench, after Swing's form has already
				// saved Porch.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				Assert.Equal(0, driver.Pending);
				DataTable categories = new CategoryItems().Load();
				for (int i = 0; i < 2; i++)
				{
					string category = categories.Select("CATEGORYITEMNAME = '" + new[] { "Patio ", "Porch " }[i] + unique + "'").Single()["CATEGORYITEMID"].ToString();
					// One live link each: Bench in Patio (i = 0), Swing in Porch (i = 1). A second
					// row for either link fails Single.
					Assert.Single(new ModuleItemCategoryItems().LoadByModuleItem(3, forms[i].currentForm.currentID).Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = " + category + " AND MODULEITEMCATEGORYITEMISDELETED = false"));
				}
			});
		}

		[Fact]
		public void AProjectAddedAgainInItsFormUnderTheNameOfADeletedOneIsSavedAndFiledUnderItsCategory()
		{
			run((suite, module, driver) =>
			{
				driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = "Timber " + unique; DialogDriver.Press(v, "OK"); });
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsAddCategory.PerformClick();
				// Each call opens a new form, names it Lathe, files it in Timber, saves it and
				// returns the form, so its currentID can be read.
				Func<IAddEditFormView> saved = () =>
				{
					module.fileMenuUtility.menuItemFileNew.PerformClick();
					IAddEditFormView form = module.openChartsManager.currentChart.currentForm;
					form.textBoxName.Text = "Lathe " + unique;
					form.checkedListBoxProjectCategoryItems.SetItemChecked(form.checkedListBoxProjectCategoryItems.Items.IndexOf("Timber " + unique), true);
					module.fileMenuUtility.menuItemFileSave.PerformClick();
					return form;
				};
				int deletedID = saved().currentID;
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				// The panel of the form just saved deletes Lathe once Yes is pressed.
				module.openChartsManager.currentChart.currentInfoPanelView.buttonDelete_Click(this, EventArgs.Empty);

				// File > New of the name, Timber ticked, File > Save: a project of its own, filed in Timber.
				int id = saved().currentID;
				Assert.Equal(0, driver.Pending);
				// An id that is neither 0 nor the deleted project's shows that a new row was made,
				// rather than nothing saved or the deleted row reused.
				Assert.NotEqual(0, id);
				Assert.NotEqual(deletedID, id);
				string timber = new CategoryItems().Load().Select("CATEGORYITEMNAME = 'Timber " + unique + "'").Single()["CATEGORYITEMID"].ToString();
				Assert.Single(new ModuleItemCategoryItems().LoadByModuleItem(3, id).Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = " + timber + " AND MODULEITEMCATEGORYITEMISDELETED = false"));
			});
		}

		[Fact]
		public void AProjectAddedAgainUnderTheNameOfADeletedOneIsTheOneTheCategoryChartsAddLinks()
		{
			run((suite, module, driver) =>
			{
				foreach (string category in new[] { "Vault ", "Veranda " })
				{
					driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = category + unique; DialogDriver.Press(v, "OK"); });
					((ToolsMenu)module.toolsMenuUtility).menuItemToolsAddCategory.PerformClick();
				}
				Func<IAddEditFormView> saved = () =>
				{
					module.fileMenuUtility.menuItemFileNew.PerformClick();
					IAddEditFormView form = module.openChartsManager.currentChart.currentForm;
					form.textBoxName.Text = "Kiln " + unique;
					form.checkedListBoxProjectCategoryItems.SetItemChecked(form.checkedListBoxProjectCategoryItems.Items.IndexOf("Vault " + unique), true);
					module.fileMenuUtility.menuItemFileSave.PerformClick();
					return form;
				};
				int deletedID = saved().currentID;
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				module.openChartsManager.currentChart.currentInfoPanelView.buttonDelete_Click(this, EventArgs.Empty);
				// The second call makes the live Kiln under the same name as the deleted one.
				int addedID = saved().currentID;

				// View Projects By Category > Veranda, Tools > Add Project of Kiln, File > Save: the link is the new Kiln's.
				((ViewMenu)module.viewMenuUtility).menuItemViewProjectsByCategory.PerformClick();
				module.openChartsManager.currentChart.currentInfoPanelView.comboBox.SelectedItem = "Veranda " + unique;
				// The dialog lists Kiln by name. The link stored below must belong to the live
				// Kiln, not the deleted one of the same name.
				driver.On<CategoryItemProjectAddEditItemView>(v => { v.listBoxProjects.SelectedItem = "Kiln " + unique; DialogDriver.Press(v, "OK"); });
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsAddProject.PerformClick();
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);
				string veranda = new CategoryItems().Load().Select("CATEGORYITEMNAME = 'Veranda " + unique + "'").Single()["CATEGORYITEMID"].ToString();
				// Veranda's only link names addedID.
				Assert.Equal(new[] { addedID.ToString() }, new ModuleItemCategoryItems().LoadByModule(3).Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = " + veranda)
					.Select(r => r["MODULEITEMCATEGORYITEMMODULEITEMID"].ToString()).ToArray());
				Assert.NotEqual(deletedID, addedID);
			});
		}

		[Fact]
		public void AProjectDroppedOnACategoryChartWhereItStandsKeepsItsOneLink()
		{
			run((suite, module, driver) =>
			{
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = "Yard " + unique; DialogDriver.Press(v, "OK"); });
				tools.menuItemToolsAddCategory.PerformClick();
				TreeView tree = module.availableProjectsPanelView.currentTreeViewView;
				// Nodes[0] under My Projects is Sample project, project 301, as the comment below
				// and the Add of 301 take it to be.
				tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "My Projects").Nodes[0];
				tools.menuItemToolsEditProject.PerformClick();
				IChartView sample = module.openChartsManager.currentChart;
				// Sample project stands on the My Projects chart; it is dropped there again, as a drag from the tree drops it.
				((ViewMenu)module.viewMenuUtility).menuItemViewProjectsByCategory.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentInfoPanelView.comboBox.SelectedItem = "My Projects";
				chart.currentLinksView.OpenAddEditItem("Add", 301);
				// Dropping a project already on the chart leaves it one tile.
				Assert.Single(StartTests.Find<LinkLabel>((Control)chart.currentLinksView).Where(l => l.Text == "Sample project"));
				// Its form files it under Yard after the chart opened; dropped on Yard's chart, it keeps that link.
				((Form)sample).Activate();
				sample.currentForm.checkedListBoxProjectCategoryItems.SetItemChecked(sample.currentForm.checkedListBoxProjectCategoryItems.Items.IndexOf("Yard " + unique), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				((Form)chart).Activate();
				chart.currentInfoPanelView.comboBox.SelectedItem = "Yard " + unique;
				chart.currentLinksView.OpenAddEditItem("Add", 301);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// Both links, My Projects and Yard, must each be a single live row after the
				// chart's Save.
				DataTable links = new ModuleItemCategoryItems().LoadByModuleItem(3, 301);
				foreach (string category in new[] { "My Projects", "Yard " + unique })
				{
					string id = new CategoryItems().Load().Select("CATEGORYITEMNAME = '" + category + "'").Single()["CATEGORYITEMID"].ToString();
					Assert.Single(links.Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = " + id + " AND MODULEITEMCATEGORYITEMISDELETED = false"));
				}
			});
		}

		[Fact]
		public void SaveAllStoresACategoryChartsLinkBesideANewProjectsFormAndARowAddedInTheProjectsTable()
		{
			run((suite, module, driver) =>
			{
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = "Porch " + unique; DialogDriver.Press(v, "OK"); });
				tools.menuItemToolsAddCategory.PerformClick();
				// A row added in the Projects table, a new project's form and Sample project dropped on Porch's chart, none saved.
				tools.menuItemToolsSystemTablesProjects.PerformClick();
				driver.On<ProjectAddEditItemView>(v => { v.textBoxName.Text = "Stool " + unique; DialogDriver.Press(v, "OK"); });
				// The Projects table's Add, named Stool by the dialog, and not saved.
				module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IAddEditFormView bench = module.openChartsManager.currentChart.currentForm;
				bench.textBoxName.Text = "Bench " + unique;
				bench.checkedListBoxProjectCategoryItems.SetItemChecked(bench.checkedListBoxProjectCategoryItems.Items.IndexOf("Porch " + unique), true);
				((ViewMenu)module.viewMenuUtility).menuItemViewProjectsByCategory.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentInfoPanelView.comboBox.SelectedItem = "Porch " + unique;
				chart.currentLinksView.OpenAddEditItem("Add", 301);

				// Save All covers the three unsaved changes at once: the table's row, Bench's form
				// and the chart's Porch link of project 301.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				Assert.Equal(0, driver.Pending);
				DataTable projects = new Projects().Load();
				Assert.Single(projects.Select("PROJECTNAME = 'Stool " + unique + "'"));
				Assert.Single(projects.Select("PROJECTNAME = 'Bench " + unique + "'"));
				string porch = new CategoryItems().Load().Select("CATEGORYITEMNAME = 'Porch " + unique + "'").Single()["CATEGORYITEMID"].ToString();
				Assert.Single(new ModuleItemCategoryItems().LoadByModuleItem(3, 301).Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = " + porch));
			});
		}

		[Fact]
		public void DataIsBackedUpAndRecovered()
		{
			run((suite, module, driver) =>
			{
				string folder = Path.Combine(fixture.Root, "backup-" + unique);
				Directory.CreateDirectory(folder);
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				// Two handlers in order: the backup form, set to Backup with the folder, then the
				// message box that follows it, answered OK.
				driver.On<BackupRecoveryForm>(f => { f.radioButtonBackup.Checked = true; f.textBoxFolder.Text = folder; DialogDriver.Press(f, "OK"); })
					.On<Form>(f => DialogDriver.Press(f, "OK"), DialogDriver.IsMessage);
				tools.menuItemToolsBackupRecover.PerformClick();
				Assert.Equal(0, driver.Pending);
				// The backup folder holds a file named like the user database.
				Assert.True(File.Exists(Path.Combine(folder, Path.GetFileName(fixture.UserDatabase))));

				// A category added after the backup is gone once the backup is recovered.
				CategoryItems items = new CategoryItems();
				DataTable table = items.Load();
				// The category is stored directly through CategoryItems after the backup was
				// taken.
				Assert.True(items.Add(table, 301, "Later " + unique, "", 0, DateTime.Now, "", ""));
				Assert.True(items.Save(table));
				driver.On<BackupRecoveryForm>(f => { f.radioButtonRecover.Checked = true; f.textBoxFolder.Text = folder; DialogDriver.Press(f, "OK"); })
					.On<Form>(f => DialogDriver.Press(f, "OK"), DialogDriver.IsMessage);
				tools.menuItemToolsBackupRecover.PerformClick();
				Assert.Equal(0, driver.Pending);
				// Once the backup is recovered, the category added after it is gone.
				Assert.Empty(new CategoryItems().Load().Select("CATEGORYITEMNAME = 'Later " + unique + "'"));
			});
		}

		[Fact]
		public void ClosingAChangedProjectAsksOnceWhetherToSaveIt()
		{
			run((suite, module, driver) =>
			{
				TreeView tree = module.availableProjectsPanelView.currentTreeViewView;
				tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "My Projects").Nodes.Cast<TreeNode>().Single(n => n.Text == "Sample project");
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsEditProject.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				// Appending to the description marks the form changed, which is what makes Close
				// ask.
				chart.currentForm.textBoxDescription.Text += " red";
				// One question, answered No; a second one would go unanswered.
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
				module.fileMenuUtility.menuItemFileClose.PerformClick();
				Assert.Equal(0, driver.Pending);
				// Answered No, the chart still closes and is disposed.
				Assert.True(chart.IsDisposed);
			});
		}

		[Fact]
		public void WishListEntryForAProjectMadeAfterTheListOpenedIsStoredAndShownWithIt()
		{
			run((suite, module, driver) =>
			{
				((ViewMenu)module.viewMenuUtility).menuItemViewMyWishListProject.PerformClick();
				IChartView wishes = module.openChartsManager.currentChart;
				// Chained handlers: the list dialog gets a name, and the entry dialog for the Add
				// below is pressed OK as it stands.
				driver.On<MyWishListListAddEditItemView>(v => { v.textBoxName.Text = "Wants " + unique; DialogDriver.Press(v, "OK"); })
					.On<MyWishListProjectAddEditItemView>(v => DialogDriver.Press(v, "OK"));
				wishes.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// A first entry has the list's links controller read the projects there are.
				wishes.currentLinksView.OpenAddEditItem("Add", 301);

				// A project saved by the project form's controller afterwards is dropped on the list's tiles.
				ProjectAddEditFormController project = new ProjectAddEditFormController(0, null, module);
				// Saved directly through a controller on the running module, outside any chart,
				// after the list's links controller has read the projects.
				project.Save("Crane " + unique, "", "", "", "", new CheckedListBox(), new CheckedListBox(), new ComboBox());
				driver.On<MyWishListProjectAddEditItemView>(v => DialogDriver.Press(v, "OK"));
				wishes.currentLinksView.OpenAddEditItem("Add", project.currentID);
				Assert.Equal(0, driver.Pending);
				// The new project's tile shows its name, so the list found a project made after it
				// opened.
				Assert.Contains("Crane " + unique, StartTests.Find<LinkLabel>((Control)wishes.currentLinksView).Select(l => l.Text));
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// Exactly one wish list entry of the new project is stored.
				Assert.Single(new MyWishListProjects().Load().Select("MYWISHLISTPROJECTPROJECTID = " + project.currentID));
			});
		}

		[Fact]
		public void InventoryEntryForAProjectMadeAfterTheListOpenedShowsItsName()
		{
			run((suite, module, driver) =>
			{
				((ViewMenu)module.viewMenuUtility).menuItemViewMyInventoryProject.PerformClick();
				IChartView inventory = module.openChartsManager.currentChart;
				driver.On<MyInventoryListAddEditItemView>(v => { v.textBoxName.Text = "Attic " + unique; DialogDriver.Press(v, "OK"); });
				inventory.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);

				// A project saved by the project form's controller afterwards is dropped on the list's tiles.
				ProjectAddEditFormController project = new ProjectAddEditFormController(0, null, module);
				// Saved with no category ticked: the two empty boxes and the combo box carry no
				// category, keyword or rating.
				project.Save("Fan " + unique, "", "", "", "", new CheckedListBox(), new CheckedListBox(), new ComboBox());
				driver.On<MyInventoryProjectAddEditItemView>(v => DialogDriver.Press(v, "OK"));
				inventory.currentLinksView.OpenAddEditItem("Add", project.currentID);
				Assert.Equal(0, driver.Pending);
				// The tile shows the new project's name. File > Save then stores the list and the
				// entry.
				Assert.Contains("Fan " + unique, StartTests.Find<LinkLabel>((Control)inventory.currentLinksView).Select(l => l.Text));
				module.fileMenuUtility.menuItemFileSave.PerformClick();
			});
		}

		[Fact]
		public void ACellTypedInASystemTableLightsSaveAndCloseAsksToSaveIt()
		{
			run((suite, module, driver) =>
			{
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesCategoryItems.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				// The grid hands a typed cell to its row view, and ends the edit on leaving the cell.
				DataRowView medium = chart.currentGrid.CurrentDataView.Cast<DataRowView>().Single(r => r["CATEGORYITEMNAME"].ToString() == "Medium");
				medium["CATEGORYITEMDESCRIPTION"] = "garden " + unique;
				medium.EndEdit();
				// Save is enabled once the row view's edit is ended.
				Assert.True(module.fileMenuUtility.menuItemFileSave.Enabled);

				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				module.fileMenuUtility.menuItemFileClose.PerformClick();
				Assert.Equal(0, driver.Pending);
				// Yes to Close's question saves, and the new description is found on exactly one
				// row.
				Assert.Single(new CategoryItems().Load().Select("CATEGORYITEMDESCRIPTION = 'garden " + unique + "'"));
			});
		}

		[Fact]
		public void SaveShownOnAMaximizedProjectChartSavesItsChange()
		{
			run((suite, module, driver) =>
			{
				TreeView tree = module.availableProjectsPanelView.currentTreeViewView;
				tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "My Projects").Nodes.Cast<TreeNode>().Single(n => n.Text == "Sample project");
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsEditProject.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				// A maximized chart shows (under Mono) a copy of the suite's menus made when it was maximized.
				chart.WindowState = FormWindowState.Maximized;
				// DoEvents lets the maximize finish, so the suite's active menu is the one shown
				// for the maximized child.
				Application.DoEvents();
				// ActiveMenu is a non-public Form property, read here by reflection. The function
				// returns the top item with the given text from the menu the suite shows.
				Func<string, MenuItem> shown = text => ((Menu)typeof(Form).GetProperty("ActiveMenu", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(suite, null))
					.MenuItems.Cast<MenuItem>().Single(m => m.Text == text);
				chart.currentForm.textBoxDescription.Text = "Teal " + unique;

				// The File menu shown, opened as a click opens it, offers Save, and Save stores the change.
				typeof(MenuItem).GetMethod("PerformPopup", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(shown("&File"), null);
				// Save is found by its text in the shown menu, not taken from fileMenuUtility, so
				// the click below goes through the menu the user sees.
				MenuItem save = shown("&File").MenuItems.Cast<MenuItem>().Single(m => m.Text == "&Save");
				Assert.True(save.Enabled);
				save.PerformClick();
				// Project 301 holds the new description, so the shown Save reached the chart.
				Assert.Equal("Teal " + unique, new Projects().Find(301)["PROJECTDESCRIPTION"].ToString());
			});
		}

		[Fact]
		public void TreeReloadsLogNoErrorForAProjectPictureGivenByItsFullPath()
		{
			run((suite, module, driver) =>
			{
				// The log's length before the job is kept, so only what this test writes is
				// searched below.
				string log = fixture.UserDirectory + "Logs/EasyOrganizerSuite.log";
				Func<string> logged = () => File.Exists(log) ? File.ReadAllText(log) : "";
				int start = logged().Length;
				string picture = Path.Combine(fixture.Root, "lamp-" + unique + ".png");
				using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(8, 8))
				{
					bitmap.Save(picture, System.Drawing.Imaging.ImageFormat.Png);
				}
				// Two handlers in order: the category dialog for Add Category, then the picture
				// form opened later by buttonEdit_Click, given the picture's full path.
				driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = "Shades " + unique; DialogDriver.Press(v, "OK"); })
					.On<PictureForm>(f => { f.textBoxFileName.Text = picture; DialogDriver.Press(f, "OK"); });
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsAddCategory.PerformClick();

				// File > Save of a new project with the picture reloads the tree.
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentForm.textBoxName.Text = "Lamp " + unique;
				CheckedListBox categories = chart.currentForm.checkedListBoxProjectCategoryItems;
				categories.SetItemChecked(categories.Items.IndexOf("Shades " + unique), true);
				// buttonEdit_Click opens the picture form, which the second handler answers.
				chart.currentInfoPanelView.buttonEdit_Click(this, EventArgs.Empty);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);
				Assert.Equal(picture, new Projects().Load().Select("PROJECTNAME = 'Lamp " + unique + "'").Single()["PROJECTIMAGEFILENAME"].ToString());
				// No text naming SetTreeNodeImage was logged after start.
				Assert.DoesNotContain("SetTreeNodeImage", logged().Substring(start));
			});
		}

		[Fact]
		public void ACategorySavedInTheSystemTableAndDeletedThereAfterIsStoredDeleted()
		{
			run((suite, module, driver) =>
			{
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				tools.menuItemToolsSystemTablesCategoryItems.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				IDatagridView grid = chart.currentGrid;
				driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = "Porch " + unique; DialogDriver.Press(v, "OK"); });
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Single(new CategoryItems().Load().Select("CATEGORYITEMNAME = 'Porch " + unique + "'"));

				// The row saved is deleted in the same open grid, which is saved again.
				grid.UnselectAllRows();
				// The saved row is found in the grid's view by name, since it sorts among the
				// shipped categories.
				grid.SetCurrentRow(grid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["CATEGORYITEMNAME"].ToString() == "Porch " + unique));
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				tools.menuItemToolsDeleteRow.PerformClick();
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);
				DataRow porch = new CategoryItems().Load().Select("CATEGORYITEMNAME = 'Porch " + unique + "'").SingleOrDefault();
				// Either the row is gone or it is flagged deleted.
				Assert.True(porch == null || Convert.ToBoolean(porch["CATEGORYITEMISDELETED"]));
			});
		}

		[Fact]
		public void ToolsAddCategoryKeepsTheOpenProjectsTicksAsTheyStand()
		{
			run((suite, module, driver) =>
			{
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentForm.textBoxName.Text = "Stool " + unique;
				CheckedListBox categories = chart.currentForm.checkedListBoxProjectCategoryItems;
				// The checked items' texts joined with commas, read fresh on each call.
				Func<string> ticked = () => string.Join(",", categories.CheckedItems.Cast<object>());
				categories.SetItemChecked(categories.Items.IndexOf("My Projects"), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				// A tick saved stays; ticks changed and not saved stay as they stand, and the chart stays changed.
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = "Desk " + unique; DialogDriver.Press(v, "OK"); });
				tools.menuItemToolsAddCategory.PerformClick();
				// After the first Add Category, the saved tick of My Projects is still the only
				// one.
				Assert.Equal("My Projects", ticked());
				categories.SetItemChecked(categories.Items.IndexOf("Desk " + unique), true);
				categories.SetItemChecked(categories.Items.IndexOf("My Projects"), false);
				driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = "Chair " + unique; DialogDriver.Press(v, "OK"); });
				tools.menuItemToolsAddCategory.PerformClick();
				Assert.Equal(0, driver.Pending);
				Assert.Equal("Desk " + unique, ticked());
				// Chair is in the list and the form is still changed, so the unsaved ticks were
				// neither dropped nor treated as saved.
				Assert.True(categories.Items.Contains("Chair " + unique) && chart.currentForm.IsDirty);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				string desk = new CategoryItems().Load().Select("CATEGORYITEMNAME = 'Desk " + unique + "'").Single()["CATEGORYITEMID"].ToString();
				// After the Save, Desk is the only live category link.
				Assert.Equal(new[] { desk }, new ModuleItemCategoryItems().LoadByModuleItem(3, chart.currentForm.currentID).Rows.Cast<DataRow>()
					.Where(r => !Convert.ToBoolean(r["MODULEITEMCATEGORYITEMISDELETED"])).Select(r => r["MODULEITEMCATEGORYITEMCATEGORYITEMID"].ToString()).ToArray());
			});
		}

		[Fact]
		public void DeleteAndRedoOfASystemTablesLastRowLeaveTheGridTakingAClick()
		{
			run((suite, module, driver) =>
			{
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				tools.menuItemToolsSystemTablesCategoryItems.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				IDatagridView grid = chart.currentGrid;
				// An added category sorts last and is the current row; Tools > Delete Row, then a click on the first row.
				driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = "Zinc " + unique; DialogDriver.Press(v, "OK"); });
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// count includes the added row. count - 1 is its index as the last row and the
				// current one.
				int count = grid.CurrentDataView.Count;
				Assert.Equal(count - 1, grid.CurrentRowIndex);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				tools.menuItemToolsDeleteRow.PerformClick();
				// Setting CurrentCell to row 0 does here what a click on the first row does, right
				// after the delete.
				grid.CurrentCell = new DataGridCell(0, 1);
				// Edit > Undo brings it back; clicked again, Edit > Redo deletes it again.
				module.editMenuUtility.menuItemEditUndo.PerformClick();
				// The row brought back by Undo is made current again at count - 1 before Redo.
				grid.CurrentCell = new DataGridCell(count - 1, 1);
				module.editMenuUtility.menuItemEditRedo.PerformClick();
				// Redo removes the row again, leaving one fewer than count.
				Assert.Equal(count - 1, grid.CurrentDataView.Count);
				grid.CurrentCell = new DataGridCell(0, 1);
				// After Redo, the click on row 0 moves the current row to 0.
				Assert.Equal(0, grid.CurrentRowIndex);
				// A No is queued for a question still to come after the job returns, with the
				// table changed and unsaved.
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
			});
		}

		[Fact]
		public void CategoriesAndRatingsLeftOpenComeBackAtStartAndTheCategoriesSaveTheirRow()
		{
			run((suite, module, driver) =>
			{
				OpenedCharts opened = new OpenedCharts();
				DataTable charts = opened.LoadByModule(3);
				// Rows for the Categories and Ratings tables of module 3, as the module writes
				// them at close. LoadModuleStartOptions then reopens both.
				Assert.True(opened.Add(charts, 3, (int)IChartView.ChartTypes.CategoryItemsChart, "3", "{X=0,Y=0}", "{Width=640, Height=480}", "Normal", 1));
				Assert.True(opened.Add(charts, 3, (int)IChartView.ChartTypes.RatingsChart, "3", "{X=0,Y=0}", "{Width=640, Height=480}", "Normal", 1));
				Assert.True(opened.Save(charts));
				module.LoadModuleStartOptions();
				Assert.Single(suite.MdiChildren.OfType<RatingChartView>());
				CategoryItemChartView categories = suite.MdiChildren.OfType<CategoryItemChartView>().Single();
				// The reopened Categories window, once activated, must be the current chart.
				categories.Activate();
				Assert.Same(categories, module.openChartsManager.currentChart);
				driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = "Willow " + unique; DialogDriver.Press(v, "OK"); });
				categories.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);
				// The category added through that window is stored by File > Save.
				Assert.Single(new CategoryItems().Load().Select("CATEGORYITEMNAME = 'Willow " + unique + "'"));
			});
		}

		[Fact]
		public void SavingOneProjectLeavesAnotherOpenProjectsUnsavedTicksAndItsSaveStoresThem()
		{
			run((suite, module, driver) =>
			{
				driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = "Nook " + unique; DialogDriver.Press(v, "OK"); });
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsAddCategory.PerformClick();
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView lampA = module.openChartsManager.currentChart;
				lampA.currentForm.textBoxName.Text = "Lamp A " + unique;
				CheckedListBox categories = lampA.currentForm.checkedListBoxProjectCategoryItems;
				categories.SetItemChecked(categories.Items.IndexOf("My Projects"), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// Lamp A's ticks changed and not saved; Lamp B is saved.
				categories.SetItemChecked(categories.Items.IndexOf("My Projects"), false);
				categories.SetItemChecked(categories.Items.IndexOf("Nook " + unique), true);
				// Lamp B is made while Lamp A's changed ticks stay unsaved.
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView lampB = module.openChartsManager.currentChart;
				lampB.currentForm.textBoxName.Text = "Lamp B " + unique;
				lampB.currentForm.checkedListBoxProjectCategoryItems.SetItemChecked(lampB.currentForm.checkedListBoxProjectCategoryItems.Items.IndexOf("Nook " + unique), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// Lamp B's Save did not reload Lamp A's box: only Nook is ticked there.
				Assert.Equal("Nook " + unique, string.Join(",", categories.CheckedItems.Cast<object>()));
				// Lamp A still counts as changed, so its ticks were not taken as saved.
				Assert.True(lampA.currentForm.IsDirty);

				((Form)lampA).Activate();
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);
				string nook = new CategoryItems().Load().Select("CATEGORYITEMNAME = 'Nook " + unique + "'").Single()["CATEGORYITEMID"].ToString();
				// After Lamp A's own Save, Nook is its only live category link.
				Assert.Equal(new[] { nook }, new ModuleItemCategoryItems().LoadByModuleItem(3, lampA.currentForm.currentID).Rows.Cast<DataRow>()
					.Where(r => !Convert.ToBoolean(r["MODULEITEMCATEGORYITEMISDELETED"])).Select(r => r["MODULEITEMCATEGORYITEMCATEGORYITEMID"].ToString()).ToArray());
			});
		}

		[Fact]
		public void AKeywordUntickedOnASavedProjectStaysUntickedOnReopenAndATickBackKeepsOneLink()
		{
			run((suite, module, driver) =>
			{
				Keywords keywords = new Keywords();
				DataTable keywordTable = keywords.Load();
				Assert.True(keywords.Add(keywordTable, 3, "Brass " + unique) && keywords.Save(keywordTable));
				string brass = "Brass " + unique;
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentForm.textBoxName.Text = "Lamp C " + unique;
				chart.currentForm.checkedListBoxProjectCategoryItems.SetItemChecked(chart.currentForm.checkedListBoxProjectCategoryItems.Items.IndexOf("My Projects"), true);
				CheckedListBox ticks = chart.currentForm.checkedListBoxProjectKeywords;
				ticks.SetItemChecked(ticks.Items.IndexOf(brass), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// Untick and save. The form stays open and keeps the project's id.
				ticks.SetItemChecked(ticks.Items.IndexOf(brass), false);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				int id = chart.currentForm.currentID;
				module.fileMenuUtility.menuItemFileClose.PerformClick();

				// Opened again from the tree, brass is unticked; ticked back and saved, it has one live link.
				TreeView tree = module.availableProjectsPanelView.currentTreeViewView;
				tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "My Projects").Nodes.Cast<TreeNode>().Single(n => n.Text == "Lamp C " + unique);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsEditProject.PerformClick();
				ticks = module.openChartsManager.currentChart.currentForm.checkedListBoxProjectKeywords;
				// Opened again from the tree, Brass is unticked.
				Assert.False(ticks.GetItemChecked(ticks.Items.IndexOf(brass)));
				ticks.SetItemChecked(ticks.Items.IndexOf(brass), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);
				// A single keyword link row, not deleted: the tick back did not add a second row
				// beside the unticked one.
				Assert.Equal(new[] { false }, new ModuleItemKeywords().LoadByModuleItem(3, id).Rows.Cast<DataRow>().Select(r => Convert.ToBoolean(r["MODULEITEMKEYWORDISDELETED"])).ToArray());
			});
		}

		[Fact]
		public void FileExportOfTheInventoryListsOnlyTheCategoriesAndKeywordsTheProjectHas()
		{
			run((suite, module, driver) =>
			{
				Keywords keywords = new Keywords();
				DataTable keywordTable = keywords.Load();
				// Three keywords stored before the form opens, so they are in its keyword list.
				Assert.True(keywords.Add(keywordTable, 3, "Ash " + unique) && keywords.Add(keywordTable, 3, "Elm " + unique)
					&& keywords.Add(keywordTable, 3, "Oak " + unique) && keywords.Save(keywordTable));
				foreach (string category in new[] { "Porch ", "Pantry " })
				{
					driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = category + unique; DialogDriver.Press(v, "OK"); });
					((ToolsMenu)module.toolsMenuUtility).menuItemToolsAddCategory.PerformClick();
				}
				// Bench's form: Porch and Pantry, Ash, Elm and Oak ticked, File > Save; Porch and Elm unticked, File > Save.
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView bench = module.openChartsManager.currentChart;
				CheckedListBox categories = bench.currentForm.checkedListBoxProjectCategoryItems;
				CheckedListBox ticks = bench.currentForm.checkedListBoxProjectKeywords;
				bench.currentForm.textBoxName.Text = "Bench " + unique;
				categories.SetItemChecked(categories.Items.IndexOf("Porch " + unique), true);
				categories.SetItemChecked(categories.Items.IndexOf("Pantry " + unique), true);
				foreach (string keyword in new[] { "Ash ", "Elm ", "Oak " })
				{
					ticks.SetItemChecked(ticks.Items.IndexOf(keyword + unique), true);
				}
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				categories.SetItemChecked(categories.Items.IndexOf("Porch " + unique), false);
				ticks.SetItemChecked(ticks.Items.IndexOf("Elm " + unique), false);
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				// Bench put into My Inventory, then the export File > Export runs: its rows name Pantry, Ash and Oak, and neither Porch nor Elm.
				((ViewMenu)module.viewMenuUtility).menuItemViewMyInventoryProject.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				driver.On<MyInventoryListAddEditItemView>(v => { v.textBoxName.Text = "Loft " + unique; DialogDriver.Press(v, "OK"); });
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				driver.On<MyInventoryProjectAddEditItemView>(v => { v.numericUpDownAmount.Value = 1; DialogDriver.Press(v, "OK"); });
				chart.currentLinksView.OpenAddEditItem("Add", bench.currentForm.currentID);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);
				string export = Path.Combine(fixture.Root, "bench-" + unique + ".csv");
				Assert.True(new QuanoLix.easySuite.easyModules.zalteRex.Controllers.ExportController.ExportManager(module).ExportFile(export,
					QuanoLix.easySuite.easyModules.zalteRex.Controllers.ExportController.ExportManager.FileType.CSV,
					QuanoLix.easySuite.easyModules.zalteRex.Controllers.ExportController.ExportManager.SourceType.MyInventoryProjects));
				// Bench's lines are matched with a comma on each side of the name, so a longer
				// name that contains it does not match.
				string[] rows = File.ReadAllLines(export).Where(l => l.Contains(",Bench " + unique + ",")).ToArray();
				Assert.Contains(rows, l => l.Contains(",Pantry " + unique + ","));
				Assert.Contains(rows, l => l.Contains(",Ash " + unique + ","));
				Assert.Contains(rows, l => l.Contains(",Oak " + unique + ","));
				// No Bench line names Porch or Elm, each unticked and saved before the export.
				Assert.DoesNotContain(rows, l => l.Contains(",Porch " + unique + ",") || l.Contains(",Elm " + unique + ","));
			});
		}

		[Fact]
		public void FileExportOfTheInventoryWritesTheEntryOfAProjectTakenOutOfItsOnlyCategory()
		{
			run((suite, module, driver) =>
			{
				// Plank filed in Sill only by its form and put into My Inventory; View Projects By Category > Sill, its tile,
				// Tools > Delete Project, Yes, File > Save.
				driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = "Sill " + unique; DialogDriver.Press(v, "OK"); });
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsAddCategory.PerformClick();
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IAddEditFormView form = module.openChartsManager.currentChart.currentForm;
				form.textBoxName.Text = "Plank " + unique;
				form.checkedListBoxProjectCategoryItems.SetItemChecked(form.checkedListBoxProjectCategoryItems.Items.IndexOf("Sill " + unique), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				((ViewMenu)module.viewMenuUtility).menuItemViewMyInventoryProject.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				driver.On<MyInventoryListAddEditItemView>(v => { v.textBoxName.Text = "Shelf " + unique; DialogDriver.Press(v, "OK"); });
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				driver.On<MyInventoryProjectAddEditItemView>(v => { v.numericUpDownAmount.Value = 1; DialogDriver.Press(v, "OK"); });
				chart.currentLinksView.OpenAddEditItem("Add", form.currentID);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				((ViewMenu)module.viewMenuUtility).menuItemViewProjectsByCategory.PerformClick();
				chart = module.openChartsManager.currentChart;
				chart.currentInfoPanelView.comboBox.SelectedItem = "Sill " + unique;
				// linkPanel_Click on the found panel makes Plank's tile the current one, as a
				// click would.
				chart.currentLinksView.linkPanel_Click(chart.currentLinksView.FindPanel("Plank " + unique), EventArgs.Empty);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsDeleteProject.PerformClick();
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);

				// The export File > Export runs: the file has Plank's entry, in no category.
				string export = Path.Combine(fixture.Root, "plank-" + unique + ".csv");
				Assert.True(new QuanoLix.easySuite.easyModules.zalteRex.Controllers.ExportController.ExportManager(module).ExportFile(export,
					QuanoLix.easySuite.easyModules.zalteRex.Controllers.ExportController.ExportManager.FileType.CSV,
					QuanoLix.easySuite.easyModules.zalteRex.Controllers.ExportController.ExportManager.SourceType.MyInventoryProjects));
				// Assert.Single returns the one Plank line, which must not name Sill.
				Assert.DoesNotContain(",Sill " + unique + ",", Assert.Single(File.ReadAllLines(export), l => l.Contains(",Plank " + unique + ",")));
			});
		}

		[Fact]
		public void AProjectsFormsUntickTakesAwayBothLiveLinksOfACategoryStoredTwice()
		{
			run((suite, module, driver) =>
			{
				driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = "Silo " + unique; DialogDriver.Press(v, "OK"); });
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsAddCategory.PerformClick();
				// Silo's id, used below for the second link and for counting.
				int silo = Convert.ToInt32(new CategoryItems().Load().Select("CATEGORYITEMNAME = 'Silo " + unique + "'").Single()["CATEGORYITEMID"]);
				// Vat in My Projects and Silo by its form, its Silo link stored a second time beside the form's (as a chart's
				// Add stored it before).
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				CheckedListBox categories = chart.currentForm.checkedListBoxProjectCategoryItems;
				chart.currentForm.textBoxName.Text = "Vat " + unique;
				categories.SetItemChecked(categories.Items.IndexOf("My Projects"), true);
				categories.SetItemChecked(categories.Items.IndexOf("Silo " + unique), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				int id = chart.currentForm.currentID;
				ModuleItemCategoryItems categoryLinks = new ModuleItemCategoryItems();
				DataTable categoryLinkTable = categoryLinks.LoadByModuleItem(3, id);
				// A second Silo link, written directly through ModuleItemCategoryItems beside the
				// one the form saved.
				Assert.True(categoryLinks.Add(categoryLinkTable, silo, 3, id) && categoryLinks.Save(categoryLinkTable));
				// Counts Vat's live Silo links, read fresh on each call.
				Func<int> links = () => new ModuleItemCategoryItems().LoadByModuleItem(3, id).Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = " + silo + " AND MODULEITEMCATEGORYITEMISDELETED = false").Length;
				Assert.Equal(2, links());

				// The form's untick of Silo, File > Save: neither link is left live.
				categories.SetItemChecked(categories.Items.IndexOf("Silo " + unique), false);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);
				// Neither link is left live after the form's untick and Save.
				Assert.Equal(0, links());
			});
		}

		[Fact]
		public void UndoOfAnAddInTheProjectsTableTakesAwayTheProjectAddedWhereverItSortsAndRedoBringsItBack()
		{
			run((suite, module, driver) =>
			{
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesProjects.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				IDatagridView grid = chart.currentGrid;
				Func<string> names = () => string.Join(",", grid.CurrentDataView.Cast<DataRowView>().Select(r => r["PROJECTNAME"].ToString()));
				// The names before the Add, for comparing after each Undo.
				string saved = names();
				// Apple sorts before Sample project: the Add makes it current where it shows, and Undo takes it, not the last row.
				driver.On<ProjectAddEditItemView>(v => { v.textBoxName.Text = "Apple " + unique; DialogDriver.Press(v, "OK"); });
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				// The row at CurrentRowIndex is Apple, wherever it sorts.
				Assert.Equal("Apple " + unique, grid.CurrentDataView[grid.CurrentRowIndex]["PROJECTNAME"]);
				// The filter is built from Apple's id while its row still exists, since Undo
				// removes it.
				string links = "MODULEITEMCATEGORYITEMMODULEITEMID = " + grid.CurrentDataView[grid.CurrentRowIndex]["PROJECTID"];
				module.editMenuUtility.menuItemEditUndo.PerformClick();
				Assert.Equal(saved, names());
				module.editMenuUtility.menuItemEditRedo.PerformClick();
				Assert.Contains("Apple " + unique, names());
				module.editMenuUtility.menuItemEditUndo.PerformClick();
				Assert.Equal(saved, names());
				// A Save after the Undo stores no 'My Projects' link of Apple.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// No category link row for Apple's id at all, live or deleted.
				Assert.Empty(new ModuleItemCategoryItems().LoadByModule(module.currentModuleID).Select(links));
			});
		}

		[Fact]
		public void SavingTheProjectsTableLeavesAnOpenProjectsKeywordTicksAndRatingAndItsSaveStoresThem()
		{
			run((suite, module, driver) =>
			{
				Keywords keywords = new Keywords();
				DataTable keywordTable = keywords.Load();
				Assert.True(keywords.Add(keywordTable, 3, "Paper " + unique) && keywords.Add(keywordTable, 3, "Wood " + unique) && keywords.Save(keywordTable));
				driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = "Shades " + unique; DialogDriver.Press(v, "OK"); });
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsAddCategory.PerformClick();
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView lampB = module.openChartsManager.currentChart;
				IAddEditFormView form = lampB.currentForm;
				CheckedListBox ticks = form.checkedListBoxProjectKeywords;
				ComboBox rating = form.comboBoxProjectRating;
				// Picks a rating by its text. IndexOf gives -1 for a missing name, and setting
				// SelectedIndex to -1 clears the selection.
				Action<string> rate = name => rating.SelectedIndex = rating.Items.Cast<object>().Select(o => o.ToString()).ToList().IndexOf(name);
				form.textBoxName.Text = "Lamp B " + unique;
				form.checkedListBoxProjectCategoryItems.SetItemChecked(form.checkedListBoxProjectCategoryItems.Items.IndexOf("Shades " + unique), true);
				ticks.SetItemChecked(ticks.Items.IndexOf("Paper " + unique), true);
				rate("Good");
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				// The Projects table is opened; Lamp B's paper is unticked, wood ticked and Fair picked, not saved.
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesProjects.PerformClick();
				IChartView table = module.openChartsManager.currentChart;
				ticks.SetItemChecked(ticks.Items.IndexOf("Paper " + unique), false);
				ticks.SetItemChecked(ticks.Items.IndexOf("Wood " + unique), true);
				rate("Fair");
				// Writing through the view's first row changes the Projects table, so its Save has
				// something to store.
				table.currentGrid.CurrentDataView[0].Row["PROJECTDESCRIPTION"] = "Changed " + unique;
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				// Lamp B stands as it was, changed, and its own Save stores it so.
				Assert.Equal(new object[] { "Wood " + unique }, ticks.CheckedItems.Cast<object>());
				Assert.Equal("Fair", rating.SelectedItem.ToString());
				Assert.True(form.IsDirty);
				((Form)lampB).Activate();
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);
				// GetRatingID turns the name into the id the form stores.
				Assert.Equal(form.addEditFormController.GetRatingID("Fair"), Convert.ToInt32(new Projects().Find(form.currentID)["PROJECTRATINGID"]));
				string wood = keywords.Find(keywords.Load(), "Wood " + unique)["KEYWORDID"].ToString();
				Assert.Equal(new[] { wood }, new ModuleItemKeywords().LoadByModuleItem(3, form.currentID).Rows.Cast<DataRow>()
					.Where(r => !Convert.ToBoolean(r["MODULEITEMKEYWORDISDELETED"])).Select(r => r["MODULEITEMKEYWORDKEYWORDID"].ToString()).ToArray());
			});
		}

		[Fact]
		public void AProjectFormsSaveShowsInTheOpenProjectsTableWhoseSaveKeepsIt()
		{
			run((suite, module, driver) =>
			{
				driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = "Sconces " + unique; DialogDriver.Press(v, "OK"); });
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsAddCategory.PerformClick();
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView lampB = module.openChartsManager.currentChart;
				IAddEditFormView form = lampB.currentForm;
				ComboBox rating = form.comboBoxProjectRating;
				Action<string> rate = name => rating.SelectedIndex = rating.Items.Cast<object>().Select(o => o.ToString()).ToList().IndexOf(name);
				form.textBoxName.Text = "Lamp B " + unique;
				form.checkedListBoxProjectCategoryItems.SetItemChecked(form.checkedListBoxProjectCategoryItems.Items.IndexOf("Sconces " + unique), true);
				rate("Poor");
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				// With the Projects table open, Lamp B's form stores Good.
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesProjects.PerformClick();
				IChartView table = module.openChartsManager.currentChart;
				((Form)lampB).Activate();
				rate("Good");
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				// The table's Edit of Lamp B shows Good, and a description changed there and saved keeps it.
				((Form)table).Activate();
				IDatagridView grid = table.currentGrid;
				grid.SetCurrentRow(grid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["PROJECTNAME"].ToString() == "Lamp B " + unique));
				string shown = null;
				// The handler keeps the rating text the dialog opens with, then changes the
				// description.
				driver.On<ProjectAddEditItemView>(v => { shown = v.comboBoxProjectRating.Text; v.textBoxDescription.Text = "Brass"; DialogDriver.Press(v, "OK"); });
				table.currentInfoPanelView.buttonEdit_Click(this, EventArgs.Empty);
				Assert.Equal(0, driver.Pending);
				Assert.Equal("Good", shown);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				DataRow saved = new Projects().Find(form.currentID);
				Assert.Equal("Brass", saved["PROJECTDESCRIPTION"].ToString());
				// The rating stored by the form is still Good after the table's Save of the
				// description.
				Assert.Equal(form.addEditFormController.GetRatingID("Good"), Convert.ToInt32(saved["PROJECTRATINGID"]));
			});
		}

		[Fact]
		public void AnOpenProjectFormShowsWhatTheProjectsTableAndTheCategoryChartStoredAndItsSaveKeepsIt()
		{
			run((suite, module, driver) =>
			{
				foreach (string category in new[] { "Oak ", "Twig " })
				{
					driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = category + unique; DialogDriver.Press(v, "OK"); });
					((ToolsMenu)module.toolsMenuUtility).menuItemToolsAddCategory.PerformClick();
				}
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView lamp = module.openChartsManager.currentChart;
				IAddEditFormView form = lamp.currentForm;
				CheckedListBox categories = form.checkedListBoxProjectCategoryItems;
				form.textBoxName.Text = "Lamp " + unique;
				categories.SetItemChecked(categories.Items.IndexOf("Oak " + unique), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				// With the Projects table open, the form's description is changed, not saved; the table stores a new name: the
				// form shows it, keeps its own description and stays changed.
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesProjects.PerformClick();
				IChartView table = module.openChartsManager.currentChart;
				form.textBoxDescription.Text = "Brass";
				// Lamp's row in the table is made current for the Edit below.
				table.currentGrid.SetCurrentRow(table.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["PROJECTNAME"].ToString() == "Lamp " + unique));
				driver.On<ProjectAddEditItemView>(v => { v.textBoxName.Text = "Desk lamp " + unique; DialogDriver.Press(v, "OK"); });
				table.currentInfoPanelView.buttonEdit_Click(this, EventArgs.Empty);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal("Desk lamp " + unique, form.textBoxName.Text);
				Assert.Equal("Brass", form.textBoxDescription.Text);
				Assert.True(form.IsDirty);

				// View Projects By Category files it under Twig: the form shows Twig ticked.
				((ViewMenu)module.viewMenuUtility).menuItemViewProjectsByCategory.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentInfoPanelView.comboBox.SelectedItem = "Twig " + unique;
				chart.currentLinksView.OpenAddEditItem("Add", form.currentID);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// CheckedItems come in the list's order, and both Oak and Twig are checked.
				Assert.Equal(new object[] { "Oak " + unique, "Twig " + unique }, categories.CheckedItems.Cast<object>());

				// The form's Save stores its description beside the table's name and keeps the Twig link.
				((Form)lamp).Activate();
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);
				DataRow saved = new Projects().Find(form.currentID);
				// The name comes from the table, the description from the form.
				Assert.Equal("Desk lamp " + unique + ",Brass", saved["PROJECTNAME"] + "," + saved["PROJECTDESCRIPTION"]);
				string twig = new CategoryItems().Load().Select("CATEGORYITEMNAME = 'Twig " + unique + "'").Single()["CATEGORYITEMID"].ToString();
				Assert.Single(new ModuleItemCategoryItems().LoadByModuleItem(3, form.currentID).Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = " + twig + " AND MODULEITEMCATEGORYITEMISDELETED = false"));
			});
		}

		[Fact]
		public void AProjectTakenOutOfACategoryByItsFormAndPutBackByTheCategoryChartKeepsOneLinkAndItsFormsUntickTakesItOut()
		{
			run((suite, module, driver) =>
			{
				foreach (string category in new[] { "Pine ", "Twig " })
				{
					driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = category + unique; DialogDriver.Press(v, "OK"); });
					((ToolsMenu)module.toolsMenuUtility).menuItemToolsAddCategory.PerformClick();
				}
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView stool = module.openChartsManager.currentChart;
				CheckedListBox categories = stool.currentForm.checkedListBoxProjectCategoryItems;
				stool.currentForm.textBoxName.Text = "Stool " + unique;
				categories.SetItemChecked(categories.Items.IndexOf("Pine " + unique), true);
				categories.SetItemChecked(categories.Items.IndexOf("Twig " + unique), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				string twig = new CategoryItems().Load().Select("CATEGORYITEMNAME = 'Twig " + unique + "'").Single()["CATEGORYITEMID"].ToString();
				// Counts Stool's live Twig links, read fresh on each call.
				Func<int> twigLinks = () => new ModuleItemCategoryItems().LoadByModuleItem(3, stool.currentForm.currentID)
					.Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = " + twig + " AND MODULEITEMCATEGORYITEMISDELETED = false").Length;

				// The form takes Stool out of Twig; View Projects By Category puts it back (a second link beside the deleted one).
				categories.SetItemChecked(categories.Items.IndexOf("Twig " + unique), false);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				((ViewMenu)module.viewMenuUtility).menuItemViewProjectsByCategory.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentInfoPanelView.comboBox.SelectedItem = "Twig " + unique;
				// The chart adds a second Twig link beside the deleted one.
				chart.currentLinksView.OpenAddEditItem("Add", stool.currentForm.currentID);
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				// The form's Save of a new description keeps one live link; its untick of Twig and Save leaves none.
				((Form)stool).Activate();
				stool.currentForm.textBoxDescription.Text = "Three legs";
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// One live link after the form's Save of a new description.
				Assert.Equal(1, twigLinks());
				categories.SetItemChecked(categories.Items.IndexOf("Twig " + unique), false);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);
				// None after the untick and Save.
				Assert.Equal(0, twigLinks());
			});
		}

		[Fact]
		public void ProjectsDeletedByToolsThePanelOrTheirFormLeaveTheOpenProjectsTable()
		{
			run((suite, module, driver) =>
			{
				string[] names = { "Bowl " + unique, "Cup " + unique, "Jug " + unique };
				IChartView jug = null;
				foreach (string name in names)
				{
					module.fileMenuUtility.menuItemFileNew.PerformClick();
					jug = module.openChartsManager.currentChart;
					jug.currentForm.textBoxName.Text = name;
					jug.currentForm.checkedListBoxProjectCategoryItems.SetItemChecked(jug.currentForm.checkedListBoxProjectCategoryItems.Items.IndexOf("My Projects"), true);
					module.fileMenuUtility.menuItemFileSave.PerformClick();
				}
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				tools.menuItemToolsSystemTablesProjects.PerformClick();
				IChartView table = module.openChartsManager.currentChart;
				TreeView tree = module.availableProjectsPanelView.currentTreeViewView;
				Func<string, TreeNode> node = name => tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "My Projects").Nodes.Cast<TreeNode>().Single(n => n.Text == name);
				// The names in the Projects table's current view, read fresh on each call.
				Func<string[]> shown = () => table.currentGrid.CurrentDataView.Cast<DataRowView>().Select(r => r["PROJECTNAME"].ToString()).ToArray();

				// Bowl by Tools > Delete Project with the table in front, Cup by the panel's Delete, Jug by its form's Delete.
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage).On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage)
					.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				// Bowl's node selected. Delete Project with the table in front acts on it.
				tree.SelectedNode = node(names[0]);
				tools.menuItemToolsDeleteProject.PerformClick();
				Assert.DoesNotContain(names[0], shown());
				tree.SelectedNode = node(names[1]);
				module.availableProjectsPanelView.currentInfoPanelView.buttonDelete_Click(this, EventArgs.Empty);
				Assert.DoesNotContain(names[1], shown());
				((Form)jug).Activate();
				// Jug, the last form made, is deleted from its own panel.
				jug.currentInfoPanelView.buttonDelete_Click(this, EventArgs.Empty);
				Assert.Equal(0, driver.Pending);
				// All three queued confirmations were used, and Jug is gone from the table too.
				Assert.DoesNotContain(names[2], shown());
			});
		}

		[Fact]
		public void ProjectsDeletedByThePanelOrToolsWithTheirFormsOpenAndChangedCloseTheFormsAndStayDeleted()
		{
			run((suite, module, driver) =>
			{
				// Three projects filed in Rack, each left open in its form.
				driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = "Rack " + unique; DialogDriver.Press(v, "OK"); });
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsAddCategory.PerformClick();
				string[] names = { "Awl " + unique, "Brad " + unique, "Cleat " + unique };
				IChartView[] forms = names.Select(name =>
				{
					module.fileMenuUtility.menuItemFileNew.PerformClick();
					IChartView chart = module.openChartsManager.currentChart;
					chart.currentForm.textBoxName.Text = name;
					chart.currentForm.checkedListBoxProjectCategoryItems.SetItemChecked(chart.currentForm.checkedListBoxProjectCategoryItems.Items.IndexOf("Rack " + unique), true);
					module.fileMenuUtility.menuItemFileSave.PerformClick();
					return chart;
				}).ToArray();
				TreeView tree = module.availableProjectsPanelView.currentTreeViewView;
				Func<string, TreeNode> node = name => tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Rack " + unique).Nodes.Cast<TreeNode>().Single(n => n.Text == name);

				// Awl's and Cleat's forms changed; Awl deleted by the panel's Delete, Cleat by Tools > Delete Project, Yes: only the
				// confirmations ask, both forms close, and File > Save All leaves both deleted, as they were stored.
				forms[0].currentForm.textBoxDescription.Text = "Gone";
				forms[2].currentForm.textBoxDescription.Text = "Gone";
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage).On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				tree.SelectedNode = node(names[0]);
				module.availableProjectsPanelView.currentInfoPanelView.buttonDelete_Click(this, EventArgs.Empty);
				tree.SelectedNode = node(names[2]);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsDeleteProject.PerformClick();
				Assert.Equal(0, driver.Pending);
				// Of the three forms, only Brad's is still among the opened charts.
				Assert.Equal(new[] { forms[1] }, module.openChartsManager.openedCharts.Where(c => forms.Contains(c)));
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// Awl and Cleat are deleted, Brad is live.
				Assert.Equal("True,False,True", string.Join(",", forms.Select(c => Convert.ToBoolean(new Projects().Find(c.currentForm.currentID)["PROJECTISDELETED"]))));
				// No description stored for any of them: the "Gone" edits were dropped when the
				// forms closed.
				Assert.All(forms, c => Assert.Equal("", new Projects().Find(c.currentForm.currentID)["PROJECTDESCRIPTION"].ToString()));
			});
		}

		[Fact]
		public void TheProjectsTableListsAProjectOfSeveralCategoriesOnceAndItsEditsKeepWhatWasSaved()
		{
			run((suite, module, driver) =>
			{
				// Chair filed under Oak and Willow, then taken out of Willow: a link for each, the one of Willow deleted.
				foreach (string category in new[] { "Oak ", "Willow " })
				{
					driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = category + unique; DialogDriver.Press(v, "OK"); });
					((ToolsMenu)module.toolsMenuUtility).menuItemToolsAddCategory.PerformClick();
				}
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IAddEditFormView form = module.openChartsManager.currentChart.currentForm;
				CheckedListBox categories = form.checkedListBoxProjectCategoryItems;
				form.textBoxName.Text = "Chair " + unique;
				categories.SetItemChecked(categories.Items.IndexOf("Oak " + unique), true);
				categories.SetItemChecked(categories.Items.IndexOf("Willow " + unique), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				categories.SetItemChecked(categories.Items.IndexOf("Willow " + unique), false);
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				// In the Projects table, Edit of Chair's last row stores a description, and a second Edit there only a rating.
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesProjects.PerformClick();
				IChartView table = module.openChartsManager.currentChart;
				// Takes the last matching row. With the single row the end of the test requires,
				// this is that row.
				Func<int> chairRow = () => table.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindLastIndex(r => r["PROJECTNAME"].ToString() == "Chair " + unique);
				table.currentGrid.SetCurrentRow(chairRow());
				driver.On<ProjectAddEditItemView>(v => { v.textBoxDescription.Text = "Cane seat"; DialogDriver.Press(v, "OK"); });
				table.currentInfoPanelView.buttonEdit_Click(this, EventArgs.Empty);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				table.currentGrid.SetCurrentRow(chairRow());
				driver.On<ProjectAddEditItemView>(v => { v.comboBoxProjectRating.SelectedIndex = v.comboBoxProjectRating.FindStringExact("Good"); DialogDriver.Press(v, "OK"); });
				table.currentInfoPanelView.buttonEdit_Click(this, EventArgs.Empty);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);
				DataRow saved = new Projects().Find(form.currentID);
				Assert.Equal("Cane seat", saved["PROJECTDESCRIPTION"].ToString());
				Assert.Equal(form.addEditFormController.GetRatingID("Good"), Convert.ToInt32(saved["PROJECTRATINGID"]));
				// The table lists Chair once.
				Assert.Single(table.currentGrid.CurrentDataView.Cast<DataRowView>(), r => r["PROJECTNAME"].ToString() == "Chair " + unique);
			});
		}

		[Fact]
		public void ProjectsDeletedByTheProjectsTablesDeleteRowWithTheirFormsOpenAndChangedCloseAtTheTablesSaveAndStayDeleted()
		{
			run((suite, module, driver) =>
			{
				// Three projects filed in Shed, each left open in its form, and the Projects table opened.
				foreach (string category in new[] { "Shed ", "Rafter " })
				{
					driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = category + unique; DialogDriver.Press(v, "OK"); });
					((ToolsMenu)module.toolsMenuUtility).menuItemToolsAddCategory.PerformClick();
				}
				string[] names = { "Awl " + unique, "Brad " + unique, "Cleat " + unique };
				IChartView[] forms = names.Select(name =>
				{
					module.fileMenuUtility.menuItemFileNew.PerformClick();
					IChartView chart = module.openChartsManager.currentChart;
					chart.currentForm.textBoxName.Text = name;
					chart.currentForm.checkedListBoxProjectCategoryItems.SetItemChecked(chart.currentForm.checkedListBoxProjectCategoryItems.Items.IndexOf("Shed " + unique), true);
					module.fileMenuUtility.menuItemFileSave.PerformClick();
					return chart;
				}).ToArray();
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				tools.menuItemToolsSystemTablesProjects.PerformClick();
				IChartView table = module.openChartsManager.currentChart;

				// Awl's and Cleat's forms ticked into Rafter, not saved; in the table Awl goes by Tools > Delete Row, Cleat by the
				// panel's Delete, Yes: File > Save closes both forms without a question, and Save All leaves both deleted, not in Rafter.
				foreach (IChartView changed in new[] { forms[0], forms[2] })
				{
					((Form)changed).Activate();
					changed.currentForm.checkedListBoxProjectCategoryItems.SetItemChecked(changed.currentForm.checkedListBoxProjectCategoryItems.Items.IndexOf("Rafter " + unique), true);
				}
				((Form)table).Activate();
				// A row's index in the table's current view, by project name.
				Func<string, int> row = name => table.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["PROJECTNAME"].ToString() == name);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage).On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				table.currentGrid.SetCurrentRow(row(names[0]));
				tools.menuItemToolsDeleteRow.PerformClick();
				table.currentGrid.SetCurrentRow(row(names[2]));
				table.currentInfoPanelView.buttonDelete_Click(this, EventArgs.Empty);
				// The table's Save closes both deleted projects' forms, and asks nothing about
				// their unsaved ticks.
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);
				Assert.Equal(new[] { forms[1] }, module.openChartsManager.openedCharts.Where(c => forms.Contains(c)));
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				Assert.Equal("True,False,True", string.Join(",", forms.Select(c => Convert.ToBoolean(new Projects().Find(c.currentForm.currentID)["PROJECTISDELETED"]))));
				string rafter = new CategoryItems().Load().Select("CATEGORYITEMNAME = 'Rafter " + unique + "'").Single()["CATEGORYITEMID"].ToString();
				// No Rafter link rows at all for any of the three.
				Assert.All(forms, c => Assert.Empty(new ModuleItemCategoryItems().LoadByModuleItem(3, c.currentForm.currentID).Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = " + rafter)));
			});
		}

		[Fact]
		public void AfterTheProjectsTablesSaveClosesADeletedProjectsFormFileSaveStoresTheTablesNextEdit()
		{
			run((suite, module, driver) =>
			{
				// Lamp's and Stool's forms open, Lamp first, then the Projects table.
				IChartView[] forms = new[] { "Lamp ", "Stool " }.Select(name =>
				{
					module.fileMenuUtility.menuItemFileNew.PerformClick();
					IChartView chart = module.openChartsManager.currentChart;
					chart.currentForm.textBoxName.Text = name + unique;
					chart.currentForm.checkedListBoxProjectCategoryItems.SetItemChecked(chart.currentForm.checkedListBoxProjectCategoryItems.Items.IndexOf("My Projects"), true);
					module.fileMenuUtility.menuItemFileSave.PerformClick();
					return chart;
				}).ToArray();
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				tools.menuItemToolsSystemTablesProjects.PerformClick();
				IChartView table = module.openChartsManager.currentChart;

				// Stool by Tools > Delete Row, Yes, File > Save: its form closes and the table stays the one File > Save acts on;
				// Lamp's Edit... there and File > Save store its description.
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				// This SetCurrentRow overload takes the project's name.
				table.currentGrid.SetCurrentRow("Stool " + unique);
				tools.menuItemToolsDeleteRow.PerformClick();
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.True(((Form)forms[1]).IsDisposed);
				// The table is still the current chart.
				Assert.Same(table, module.openChartsManager.currentChart);
				table.currentGrid.SetCurrentRow("Lamp " + unique);
				driver.On<ProjectAddEditItemView>(v => { v.textBoxDescription.Text = "Brass X"; DialogDriver.Press(v, "OK"); });
				table.currentInfoPanelView.buttonEdit_Click(this, EventArgs.Empty);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);
				// Lamp's description from the table's Edit is stored.
				Assert.Equal("Brass X", new Projects().Find(forms[0].currentForm.currentID)["PROJECTDESCRIPTION"].ToString());
			});
		}

		[Fact]
		public void SaveAllWithTheDeletedProjectsFormInFrontLeavesTheTableInFrontCurrentAndItsNextEditIsStored()
		{
			run((suite, module, driver) =>
			{
				// Desk's and Lamp's forms open, Desk first, then the Projects table: its Delete Row of Lamp, Yes, Window > Lamp
				// and File > Save All store Lamp deleted and close its form.
				IChartView[] forms = new[] { "Desk ", "Lamp " }.Select(name =>
				{
					module.fileMenuUtility.menuItemFileNew.PerformClick();
					IChartView chart = module.openChartsManager.currentChart;
					chart.currentForm.textBoxName.Text = name + unique;
					chart.currentForm.checkedListBoxProjectCategoryItems.SetItemChecked(chart.currentForm.checkedListBoxProjectCategoryItems.Items.IndexOf("My Projects"), true);
					module.fileMenuUtility.menuItemFileSave.PerformClick();
					return chart;
				}).ToArray();
				int lampID = forms[1].currentForm.currentID;
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				tools.menuItemToolsSystemTablesProjects.PerformClick();
				IChartView table = module.openChartsManager.currentChart;
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				table.currentGrid.SetCurrentRow("Lamp " + unique);
				tools.menuItemToolsDeleteRow.PerformClick();
				((Form)forms[1]).Activate();
				// The deleted project's form is current when Save All runs.
				Assert.Same(forms[1], module.openChartsManager.currentChart);
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				Assert.True(Convert.ToBoolean(new Projects().Find(lampID)["PROJECTISDELETED"]));
				Assert.True(((Form)forms[1]).IsDisposed);

				// The window in front is current: the table's Edit... of Desk and File > Save store its description.
				Assert.Same(suite.ActiveMdiChild, module.openChartsManager.currentChart);
				((Form)table).Activate();
				// After Activate, the table is current again.
				Assert.Same(table, module.openChartsManager.currentChart);
				table.currentGrid.SetCurrentRow("Desk " + unique);
				driver.On<ProjectAddEditItemView>(v => { v.textBoxDescription.Text = "Oak top"; DialogDriver.Press(v, "OK"); });
				table.currentInfoPanelView.buttonEdit_Click(this, EventArgs.Empty);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);
				// Desk's description from the table's Edit is stored.
				Assert.Equal("Oak top", new Projects().Find(forms[0].currentForm.currentID)["PROJECTDESCRIPTION"].ToString());
			});
		}

		[Fact]
		public void AProjectAddedByTheProjectsTableUnderTheNameOfADeletedOneIsFiledInMyProjects()
		{
			run((suite, module, driver) =>
			{
				// In the Projects table Stool is added, saved, deleted by Tools > Delete Row and saved, then added again and saved.
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				tools.menuItemToolsSystemTablesProjects.PerformClick();
				IChartView table = module.openChartsManager.currentChart;
				driver.On<ProjectAddEditItemView>(v => { v.textBoxName.Text = "Stool " + unique; DialogDriver.Press(v, "OK"); });
				table.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// The first Stool's id, kept to tell it from the second.
				int deletedID = Convert.ToInt32(new Projects().Find(new Projects().Load(), "Stool " + unique)["PROJECTID"]);
				table.currentGrid.SetCurrentRow(table.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["PROJECTNAME"].ToString() == "Stool " + unique));
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				tools.menuItemToolsDeleteRow.PerformClick();
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				driver.On<ProjectAddEditItemView>(v => { v.textBoxName.Text = "Stool " + unique; DialogDriver.Press(v, "OK"); });
				table.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);

				// The tree takes no node of the deleted Stool at the Add; after the Save the new Stool is filed in My Projects and
				// shows there.
				TreeView tree = module.availableProjectsPanelView.currentTreeViewView;
				Func<TreeNode[]> stools = () => tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "My Projects").Nodes.Cast<TreeNode>().Where(n => n.Text == "Stool " + unique).ToArray();
				// Each node's Tag holds the project's DataRow. No Stool node may carry the deleted
				// id.
				Assert.DoesNotContain(stools(), n => ((DataRow)n.Tag)["PROJECTID"].ToString() == deletedID.ToString());
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);
				// The live Stool, found by name and an id other than the deleted one.
				DataRow added = new Projects().Load().Select("PROJECTNAME = 'Stool " + unique + "' AND PROJECTID <> " + deletedID).First();
				Assert.Single(new ModuleItemCategoryItems().LoadByModuleItem(3, Convert.ToInt32(added["PROJECTID"])).Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = 301 AND MODULEITEMCATEGORYITEMISDELETED = false"));
				Assert.Single(stools());
			});
		}

		[Fact]
		public void FileImportStoresTheRowsKeywordOnceAndGivesEachRowsProjectIt()
		{
			// My Inventory rows of Anvil, Vise (stored before) and Tongs, each naming the keyword Forge.
			string[] names = { "Anvil " + unique, "Vise " + unique, "Tongs " + unique };
			string file = Path.Combine(fixture.Root, "forge-" + unique + ".csv");
			File.WriteAllLines(file, new[] { inventoryHeader }.Concat(names.Select(name =>
			{
				// The header ends with a comma, so it splits into 36 names and an empty last
				// field. That makes 37 fields, which each row matches.
				string[] row = Enumerable.Repeat("", 37).ToArray();
				// By the header: 0 is AMOUNT, 3 PROJECTNAME, 24 MYINVENTORYLISTNAME, 26
				// MYINVENTORYLISTSORT and 29 KEYWORDNAME.
				row[0] = "1"; row[3] = name; row[24] = "Forge " + unique; row[26] = "1"; row[29] = "Forge KW " + unique;
				return string.Join(",", row);
			})));

			run((suite, module, driver) =>
			{
				driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = "Toolbox " + unique; DialogDriver.Press(v, "OK"); });
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsAddCategory.PerformClick();
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IAddEditFormView vise = module.openChartsManager.currentChart.currentForm;
				vise.textBoxName.Text = names[1];
				vise.checkedListBoxProjectCategoryItems.SetItemChecked(vise.checkedListBoxProjectCategoryItems.Items.IndexOf("Toolbox " + unique), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				// File > Import of the file: the keyword is stored once in the module, and each row's project has it.
				driver.On<Form>(f => { StartTests.Find<ComboBox>(f).First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file; DialogDriver.Press(f, "Open"); }, f => StartTests.Find<Button>(f).Any(b => b.Text.Replace("&", "") == "Open"));
				module.fileMenuUtility.menuItemFileImport.PerformClick();
				Assert.Equal(0, driver.Pending);
				// A single keyword row for the three file rows that name it.
				DataRow keyword = new Keywords().LoadByModule(3).Select("KEYWORDNAME = 'Forge KW " + unique + "'").Single();
				DataTable projects = new Projects().Load();
				// Each project, Vise included (it was stored before the import), has one live link
				// to the keyword.
				Assert.All(names, name => Assert.Single(new ModuleItemKeywords().LoadByModuleItem(3, Convert.ToInt32(projects.Select("PROJECTNAME = '" + name + "'").First()["PROJECTID"]))
					.Select("MODULEITEMKEYWORDKEYWORDID = " + keyword["KEYWORDID"] + " AND MODULEITEMKEYWORDISDELETED = false")));
			});
		}

		[Fact]
		public void AnOpenProjectFormShowsTheKeywordFileImportGaveItAndItsSaveKeepsItBesideItsOwnTick()
		{
			string[] row = Enumerable.Repeat("", 37).ToArray();
			// The same columns as above. Clamp's list is Bench and its keyword Forge KW.
			row[0] = "1"; row[3] = "Clamp " + unique; row[24] = "Bench " + unique; row[26] = "1"; row[29] = "Forge KW " + unique;
			string file = Path.Combine(fixture.Root, "clamp-" + unique + ".csv");
			File.WriteAllLines(file, new[] { inventoryHeader, string.Join(",", row) });
			Keywords keywords = new Keywords();
			// Add on the module's table, then Save() with no argument. Rust is stored before the
			// suite starts.
			Assert.True(keywords.Add(keywords.LoadByModule(3), 3, "Rust KW " + unique) && keywords.Save());

			run((suite, module, driver) =>
			{
				driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = "Toolbox " + unique; DialogDriver.Press(v, "OK"); });
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsAddCategory.PerformClick();
				// Clamp's form open, Rust ticked and not saved; File > Import gives Clamp the keyword Forge.
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IAddEditFormView clamp = module.openChartsManager.currentChart.currentForm;
				clamp.textBoxName.Text = "Clamp " + unique;
				clamp.checkedListBoxProjectCategoryItems.SetItemChecked(clamp.checkedListBoxProjectCategoryItems.Items.IndexOf("Toolbox " + unique), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				CheckedListBox ticks = clamp.checkedListBoxProjectKeywords;
				ticks.SetItemChecked(ticks.Items.IndexOf("Rust KW " + unique), true);
				driver.On<Form>(f => { StartTests.Find<ComboBox>(f).First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file; DialogDriver.Press(f, "Open"); }, f => StartTests.Find<Button>(f).Any(b => b.Text.Replace("&", "") == "Open"));
				module.fileMenuUtility.menuItemFileImport.PerformClick();
				Assert.Equal(0, driver.Pending);

				// The form shows Forge beside its own Rust, and its Save keeps both.
				Assert.Equal(new[] { "Forge KW " + unique, "Rust KW " + unique }, ticks.CheckedItems.Cast<object>().Select(o => o.ToString()).OrderBy(s => s).ToArray());
				((Form)module.openChartsManager.openedCharts.First(c => c != null && c.currentForm == clamp)).Activate();
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// Two live keyword links: Forge and Rust.
				Assert.Equal(2, new ModuleItemKeywords().LoadByModuleItem(3, clamp.currentID).Select("MODULEITEMKEYWORDISDELETED = false").Length);
			});
		}

		[Fact]
		public void AProjectAddedAgainUnderTheNameOfADeletedOneIsTheOneAnImportedInventoryEntryIsOfAndIsFiledAsTheRowSays()
		{
			string[] row = Enumerable.Repeat("", 37).ToArray();
			// Columns 30 (CATEGORYITEMNAME) and 34 (CATEGORYITEMLINK, TRUE) file the project under
			// Workshop.
			row[0] = "1"; row[3] = "Plane " + unique; row[24] = "Chest " + unique; row[26] = "1"; row[30] = "Workshop " + unique; row[34] = "TRUE";
			string file = Path.Combine(fixture.Root, "plane-" + unique + ".csv");
			File.WriteAllLines(file, new[] { inventoryHeader, string.Join(",", row) });

			run((suite, module, driver) =>
			{
				driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = "Toolbox " + unique; DialogDriver.Press(v, "OK"); });
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsAddCategory.PerformClick();
				// Plane made in its form, deleted by its form's Delete, and made again.
				Func<IAddEditFormView> saved = () =>
				{
					module.fileMenuUtility.menuItemFileNew.PerformClick();
					IAddEditFormView form = module.openChartsManager.currentChart.currentForm;
					form.textBoxName.Text = "Plane " + unique;
					form.checkedListBoxProjectCategoryItems.SetItemChecked(form.checkedListBoxProjectCategoryItems.Items.IndexOf("Toolbox " + unique), true);
					module.fileMenuUtility.menuItemFileSave.PerformClick();
					return form;
				};
				int deletedID = saved().currentID;
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				module.openChartsManager.currentChart.currentInfoPanelView.buttonDelete_Click(this, EventArgs.Empty);
				int id = saved().currentID;

				// File > Import of a My Inventory row of Plane filed under Workshop: the entry and the link are the new Plane's.
				driver.On<Form>(f => { StartTests.Find<ComboBox>(f).First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file; DialogDriver.Press(f, "Open"); }, f => StartTests.Find<Button>(f).Any(b => b.Text.Replace("&", "") == "Open"));
				module.fileMenuUtility.menuItemFileImport.PerformClick();
				Assert.Equal(0, driver.Pending);
				MyInventoryProjects entries = new MyInventoryProjects();
				// Of the two Plane ids, only the new one has an entry.
				Assert.Equal(new[] { id.ToString() }, entries.Load().Select("MYINVENTORYPROJECTPROJECTID IN (" + id + ", " + deletedID + ")").Select(r => r["MYINVENTORYPROJECTPROJECTID"].ToString()).ToArray());
				string workshop = new CategoryItems().Load().Select("CATEGORYITEMNAME = 'Workshop " + unique + "'").Single()["CATEGORYITEMID"].ToString();
				// Workshop's only link names the new Plane.
				Assert.Equal(new[] { id.ToString() }, new ModuleItemCategoryItems().LoadByModule(3).Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = " + workshop)
					.Select(r => r["MODULEITEMCATEGORYITEMMODULEITEMID"].ToString()).ToArray());
			});
		}

		[Fact]
		public void TheProjectsTableOpensAgainAfterItWasClosedWhileAProjectWasOpen()
		{
			run((suite, module, driver) =>
			{
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				// Run twice: the second opening follows a close made while the project chart
				// stayed open.
				for (int i = 0; i < 2; i++)
				{
					tools.menuItemToolsSystemTablesProjects.PerformClick();
					IChartView table = module.openChartsManager.currentChart;
					Assert.IsType<ProjectsChartView>(table);
					Assert.False(table.IsDisposed);
					module.fileMenuUtility.menuItemFileClose.PerformClick();
					Assert.True(table.IsDisposed);
				}
			});
		}

		[Fact]
		public void ANewProjectClosedWithNoIsStoredNeitherBySaveAllNorAtExit()
		{
			string name = "Ghost " + unique;
			run((suite, module, driver) =>
			{
				// File > New, a name and My Projects ticked; File > Close, No; File > Save All.
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentForm.textBoxName.Text = name;
				chart.currentForm.checkedListBoxProjectCategoryItems.SetItemChecked(chart.currentForm.checkedListBoxProjectCategoryItems.Items.IndexOf("My Projects"), true);
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
				module.fileMenuUtility.menuItemFileClose.PerformClick();
				Assert.Equal(0, driver.Pending);
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// Find by name returns null: no row was stored.
				Assert.Null(new Projects().Find(name));
			});
			// Checked again after run has ended the suite, so leaving it stored nothing either.
			Assert.Null(new Projects().Find(name));
		}

		[Fact]
		public void ARatedProjectsFormIsPreviewedAndPrintedWithItsRating()
		{
			run((suite, module, driver) =>
			{
				TreeView tree = module.availableProjectsPanelView.currentTreeViewView;
				tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "My Projects").Nodes.Cast<TreeNode>().Single(n => n.Text == "Sample project");
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsEditProject.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				ComboBox rating = chart.currentForm.comboBoxProjectRating;
				rating.SelectedIndex = rating.FindStringExact("Very Good");
				chart.currentForm.textBoxDescription.Text = "Stool " + unique;

				// The preview draws its page before it is closed.
				driver.On<PrintPreviewDialog>(p => { p.PrintPreviewControl.Refresh(); p.Close(); });
				module.fileMenuUtility.menuItemFilePrintPreview.PerformClick();
				// The time before printing and the description are what PrintedPage is given to
				// pick out this page's text.
				DateTime printed = DateTime.Now;
				driver.On<Form>(f => DialogDriver.Press(f, "OK"), f => f.Text == "Print");
				module.fileMenuUtility.menuItemFilePrint.PerformClick();
				Assert.Equal(0, driver.Pending);
				string page = QuanoLix.easySuite.Tests.easyEmbFile.EmbFileJobTests.PrintedPage(printed, "Stool " + unique);
				Assert.Contains("Very Good", page);
				// A No is queued for a question still to come after the job returns, with the
				// project changed and unsaved.
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
			});
		}

		[Fact]
		public void ATableClosedByFileCloseOpensAtTheFirstPickOfItsMenuItem()
		{
			run((suite, module, driver) =>
			{
				// Each table of Tools > System Tables opened by its item, File > Close, and picked again.
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				foreach (MenuItem item in new[] { tools.menuItemToolsSystemTablesProjects, tools.menuItemToolsSystemTablesCategoryItems, tools.menuItemToolsSystemTablesRatings, tools.menuItemToolsSystemTablesKeywords })
				{
					item.PerformClick();
					Type table = module.openChartsManager.currentChart.GetType();
					module.fileMenuUtility.menuItemFileClose.PerformClick();
					// DoEvents lets the close finish before the item is picked again.
					Application.DoEvents();
					item.PerformClick();
					// A visible window of the same table type is among the suite's children.
					Assert.Contains(suite.MdiChildren, f => f.GetType() == table && f.Visible);
				}
			});
		}

		[Fact]
		public void TheCategoryChartsPanelEditsAndDeletesTheCategoryPickedInItsList()
		{
			run((suite, module, driver) =>
			{
				foreach (string category in new[] { "Tower " + unique, "Tower " + unique + " B" })
				{
					driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = category; DialogDriver.Press(v, "OK"); });
					((ToolsMenu)module.toolsMenuUtility).menuItemToolsAddCategory.PerformClick();
				}
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IAddEditFormView form = module.openChartsManager.currentChart.currentForm;
				form.textBoxName.Text = "Trunk " + unique;
				form.checkedListBoxProjectCategoryItems.SetItemChecked(form.checkedListBoxProjectCategoryItems.Items.IndexOf("Tower " + unique), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				((ViewMenu)module.viewMenuUtility).menuItemViewProjectsByCategory.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				// The links view's bounds before the edits, to compare its size afterwards.
				System.Drawing.Rectangle bounds = chart.currentLinksView.Bounds;

				// Tower B picked in the list: the panel's Edit shows it and renames it; its Delete, Yes, takes it away; File > Save.
				chart.currentInfoPanelView.comboBox.SelectedItem = "Tower " + unique + " B";
				// The handler checks that the dialog opened on Tower B before renaming it.
				driver.On<CategoryItemAddEditItemView>(v => { Assert.Equal("Tower " + unique + " B", v.textBoxName.Text); v.textBoxName.Text = "Wharf " + unique; DialogDriver.Press(v, "OK"); });
				chart.currentInfoPanelView.buttonEdit_Click(this, EventArgs.Empty);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				chart.currentInfoPanelView.buttonDelete_Click(this, EventArgs.Empty);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);
				DataRow wharf = new CategoryItems().Load().Select("CATEGORYITEMNAME = 'Wharf " + unique + "'").Single();
				Assert.True(Convert.ToBoolean(wharf["CATEGORYITEMISDELETED"]));
				// The list shows Tower, the one above, and its project in the chart, which keeps its size.
				Assert.Equal("Tower " + unique, chart.currentInfoPanelView.comboBox.SelectedItem);
				Assert.Contains("Trunk " + unique, StartTests.Find<LinkLabel>((Control)chart.currentLinksView).Select(l => l.Text));
				// The links view keeps the size it had.
				Assert.Equal(bounds.Size, chart.currentLinksView.Size);
			});
		}

		[Fact]
		public void TheCategoryChartsDeleteTakesOutAProjectItsFormFiledThereSinceTheChartOpened()
		{
			run((suite, module, driver) =>
			{
				driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = "Turret " + unique; DialogDriver.Press(v, "OK"); });
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsAddCategory.PerformClick();
				((ViewMenu)module.viewMenuUtility).menuItemViewProjectsByCategory.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentInfoPanelView.comboBox.SelectedItem = "Turret " + unique;
				// Hinge saved in Turret by its form; the chart picks My Projects and Turret again, which shows it.
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IAddEditFormView form = module.openChartsManager.currentChart.currentForm;
				form.textBoxName.Text = "Hinge " + unique;
				form.checkedListBoxProjectCategoryItems.SetItemChecked(form.checkedListBoxProjectCategoryItems.Items.IndexOf("Turret " + unique), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				((Form)chart).Activate();
				// Picking My Projects and then Turret again.
				chart.currentInfoPanelView.comboBox.SelectedItem = "My Projects";
				chart.currentInfoPanelView.comboBox.SelectedItem = "Turret " + unique;

				// Its tile clicked, Tools > Delete Project, Yes, File > Save: Hinge has no live link of Turret.
				chart.currentLinksView.linkPanel_Click(chart.currentLinksView.FindPanel("Hinge " + unique), EventArgs.Empty);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsDeleteProject.PerformClick();
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);
				string turret = new CategoryItems().Load().Select("CATEGORYITEMNAME = 'Turret " + unique + "'").Single()["CATEGORYITEMID"].ToString();
				// Hinge has no live Turret link after the chart's Save.
				Assert.Empty(new ModuleItemCategoryItems().LoadByModuleItem(3, form.currentID).Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = " + turret + " AND MODULEITEMCATEGORYITEMISDELETED = false"));
			});
		}

		[Fact]
		public void SampleProjectEditedInTheProjectsTableStaysOnItsCategoryChartAndShowsTheEditOnEachOfItsCategories()
		{
			run((suite, module, driver) =>
			{
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = "Shelf " + unique; DialogDriver.Press(v, "OK"); });
				tools.menuItemToolsAddCategory.PerformClick();
				// In the Projects table, Edit... of Sample project stores a description.
				tools.menuItemToolsSystemTablesProjects.PerformClick();
				IChartView table = module.openChartsManager.currentChart;
				// Project 301's row, found by id.
				table.currentGrid.SetCurrentRow(table.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["PROJECTID"].ToString() == "301"));
				driver.On<ProjectAddEditItemView>(v => { v.textBoxDescription.Text = "Pine " + unique; DialogDriver.Press(v, "OK"); });
				table.currentInfoPanelView.buttonEdit_Click(this, EventArgs.Empty);
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				// View Projects By Category > My Projects shows it; Tools > Add Project files it in Shelf, File > Save.
				((ViewMenu)module.viewMenuUtility).menuItemViewProjectsByCategory.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentInfoPanelView.comboBox.SelectedItem = "My Projects";
				Assert.Contains("Sample project", StartTests.Find<LinkLabel>((Control)chart.currentLinksView).Select(l => l.Text));
				chart.currentInfoPanelView.comboBox.SelectedItem = "Shelf " + unique;
				driver.On<CategoryItemProjectAddEditItemView>(v => { v.listBoxProjects.SelectedItem = "Sample project"; DialogDriver.Press(v, "OK"); });
				tools.menuItemToolsAddProject.PerformClick();
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);
				// The Projects table and each of its rows as read show the description stored.
				Assert.Equal("Pine " + unique, table.currentGrid.CurrentDataView.Cast<DataRowView>().Single(r => r["PROJECTID"].ToString() == "301")["PROJECTDESCRIPTION"]);
				// Load can return more than one row for 301, and each must carry the description.
				Assert.All(new Projects().Load().Select("PROJECTID = 301"), r => Assert.Equal("Pine " + unique, r["PROJECTDESCRIPTION"]));
			});
		}

		[Fact]
		public void TheCategoryChartsNextSaveLeavesOutAProjectItAddedThatTheProjectsFormTookOutSince()
		{
			run((suite, module, driver) =>
			{
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = "Porch " + unique; DialogDriver.Press(v, "OK"); });
				tools.menuItemToolsAddCategory.PerformClick();
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView form = module.openChartsManager.currentChart;
				CheckedListBox categories = form.currentForm.checkedListBoxProjectCategoryItems;
				form.currentForm.textBoxName.Text = "Lamp " + unique;
				categories.SetItemChecked(categories.Items.IndexOf("My Projects"), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				string porch = new CategoryItems().Load().Select("CATEGORYITEMNAME = 'Porch " + unique + "'").Single()["CATEGORYITEMID"].ToString();
				Func<int> porchLinks = () => new ModuleItemCategoryItems().LoadByModuleItem(3, form.currentForm.currentID)
					.Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = " + porch + " AND MODULEITEMCATEGORYITEMISDELETED = false").Length;

				// View Projects By Category puts Lamp into Porch, File > Save; its form takes it out again, File > Save.
				((ViewMenu)module.viewMenuUtility).menuItemViewProjectsByCategory.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentInfoPanelView.comboBox.SelectedItem = "Porch " + unique;
				// Activates the chart, adds the named project through the dialog, then saves.
				Action<string> add = project =>
				{
					((Form)chart).Activate();
					driver.On<CategoryItemProjectAddEditItemView>(v => { v.listBoxProjects.SelectedItem = project; DialogDriver.Press(v, "OK"); });
					tools.menuItemToolsAddProject.PerformClick();
					module.fileMenuUtility.menuItemFileSave.PerformClick();
				};
				add("Lamp " + unique);
				((Form)form).Activate();
				categories.SetItemChecked(categories.Items.IndexOf("Porch " + unique), false);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// No live Porch link once the form's untick is saved.
				Assert.Equal(0, porchLinks());

				// The chart's Add of Sample project, File > Save: Lamp stays out of Porch.
				add("Sample project");
				Assert.Equal(0, driver.Pending);
				// The chart's later Save did not bring back Lamp's Porch link.
				Assert.Equal(0, porchLinks());
			});
		}

		[Fact]
		public void TheKeywordChartsListOffersZalteRexsKeywordsOnly()
		{
			run((suite, module, driver) =>
			{
				// Elm, a zalteRex keyword, and Floral ..., one of easyFabrics', beside its shipped Floral and easyQuiltPatterns' Beginner.
				Keywords keywords = new Keywords();
				DataTable keywordTable = keywords.Load();
				Assert.True(keywords.Add(keywordTable, 3, "Elm " + unique));
				// Floral is added under module 5, not 3.
				Assert.True(keywords.Add(keywordTable, 5, "Floral " + unique));
				Assert.True(keywords.Save(keywordTable));

				// View Projects By Keyword's Keyword list offers Elm, and none of the other modules' keywords to pick, edit or delete.
				module.OpenChart((int)IChartView.ChartTypes.KeywordProjectsChart, Convert.ToInt32(new Keywords().Find(new Keywords().Load(), "Elm " + unique)["KEYWORDID"]));
				string[] offered = module.openChartsManager.currentChart.currentInfoPanelView.comboBox.Items.Cast<object>().Select(i => i.ToString()).ToArray();
				Assert.Contains("Elm " + unique, offered);
				// None of the other modules' keyword names are offered.
				Assert.Empty(offered.Intersect(new[] { "Floral " + unique, "Floral", "Solid", "Beginner", "Scrappy" }));
			});
		}

		[Fact]
		public void AKeywordPickedInTheKeywordChartsListShowsItsProjects()
		{
			run((suite, module, driver) =>
			{
				Keywords keywords = new Keywords();
				DataTable keywordTable = keywords.Load();
				Assert.True(keywords.Add(keywordTable, 3, "Birch " + unique));
				Assert.True(keywords.Add(keywordTable, 3, "Walnut " + unique));
				Assert.True(keywords.Save(keywordTable));
				// A project given Walnut by its form.
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IAddEditFormView form = module.openChartsManager.currentChart.currentForm;
				form.textBoxName.Text = "Crate " + unique;
				form.checkedListBoxProjectCategoryItems.SetItemChecked(form.checkedListBoxProjectCategoryItems.Items.IndexOf("My Projects"), true);
				form.checkedListBoxProjectKeywords.SetItemChecked(form.checkedListBoxProjectKeywords.Items.IndexOf("Walnut " + unique), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				// The keyword chart opened on Birch; Walnut picked in its Keyword list shows Crate, Birch picked again none.
				module.OpenChart((int)IChartView.ChartTypes.KeywordProjectsChart, Convert.ToInt32(new Keywords().Find(new Keywords().Load(), "Birch " + unique)["KEYWORDID"]));
				IChartView chart = module.openChartsManager.currentChart;
				Func<string[]> tiles = () => StartTests.Find<LinkLabel>((Control)chart.currentLinksView).Select(l => l.Text).ToArray();
				// Opened on Birch, which has no projects.
				Assert.Empty(tiles());
				chart.currentInfoPanelView.comboBox.SelectedItem = "Walnut " + unique;
				// Picking Walnut shows Crate alone.
				Assert.Equal(new[] { "Crate " + unique }, tiles());
				chart.currentInfoPanelView.comboBox.SelectedItem = "Birch " + unique;
				Assert.Empty(tiles());
			});
		}

		[Fact]
		public void ViewProjectsByKeywordInTheContextMenuOpensTheChartOfTheKeywordPicked()
		{
			run((suite, module, driver) =>
			{
				Keywords keywords = new Keywords();
				DataTable keywordTable = keywords.Load();
				Assert.True(keywords.Add(keywordTable, 3, "Rustic " + unique));
				Assert.True(keywords.Save(keywordTable));
				// A project given Rustic by its form.
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IAddEditFormView form = module.openChartsManager.currentChart.currentForm;
				form.textBoxName.Text = "Stool " + unique;
				form.checkedListBoxProjectCategoryItems.SetItemChecked(form.checkedListBoxProjectCategoryItems.Items.IndexOf("My Projects"), true);
				form.checkedListBoxProjectKeywords.SetItemChecked(form.checkedListBoxProjectKeywords.Items.IndexOf("Rustic " + unique), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				// A category picked in the tree, its context menu's View Projects By Keyword, Rustic picked in the chart.
				TreeView tree = module.availableProjectsPanelView.currentTreeViewView;
				tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "My Projects");
				// The context menu item is found by its text, ampersand included.
				MenuItem item = tree.ContextMenu.MenuItems.Cast<MenuItem>().Single(m => m.Text == "&View Projects By Keyword");
				Assert.True(item.Enabled);
				item.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				Assert.IsType<KeywordProjectsChartView>(chart);
				chart.currentInfoPanelView.comboBox.SelectedItem = "Rustic " + unique;
				Assert.Contains("Stool " + unique, StartTests.Find<LinkLabel>((Control)chart.currentLinksView).Select(l => l.Text));
			});
		}

		[Fact]
		public void ToolsAddProjectOnTheKeywordChartGivesThePickedProjectTheKeywordShown()
		{
			run((suite, module, driver) =>
			{
				Keywords keywords = new Keywords();
				DataTable keywordTable = keywords.Load();
				Assert.True(keywords.Add(keywordTable, 3, "Maple " + unique));
				Assert.True(keywords.Save(keywordTable));
				int maple = Convert.ToInt32(new Keywords().Find(new Keywords().Load(), "Maple " + unique)["KEYWORDID"]);

				// The keyword chart on Maple, Tools > Add Project, Sample project picked, OK, File > Save.
				module.OpenChart((int)IChartView.ChartTypes.KeywordProjectsChart, maple);
				IChartView chart = module.openChartsManager.currentChart;
				driver.On<KeywordProjectAddEditItemView>(v => { v.listBoxProjects.SelectedItem = "Sample project"; DialogDriver.Press(v, "OK"); });
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsAddProject.PerformClick();
				Assert.Contains("Sample project", StartTests.Find<LinkLabel>((Control)chart.currentLinksView).Select(l => l.Text));
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);
				// One live MODULEITEMKEYWORD row linking project 301 in module 3 to Maple.
				Assert.Single(new ModuleItemKeywords().Load().Select("MODULEITEMKEYWORDMODULEITEMID = 301 AND MODULEITEMKEYWORDMODULEID = 3 AND MODULEITEMKEYWORDKEYWORDID = " + maple + " AND MODULEITEMKEYWORDISDELETED = false"));
			});
		}

		[Fact]
		public void ToolsDeleteProjectOnTheKeywordChartTakesTheKeywordFromTheProjectAtSave()
		{
			run((suite, module, driver) =>
			{
				Keywords keywords = new Keywords();
				DataTable keywordTable = keywords.Load();
				Assert.True(keywords.Add(keywordTable, 3, "Elm " + unique));
				Assert.True(keywords.Add(keywordTable, 3, "Oak " + unique));
				Assert.True(keywords.Save(keywordTable));
				int oak = Convert.ToInt32(new Keywords().Find(new Keywords().Load(), "Oak " + unique)["KEYWORDID"]);
				// The keyword chart open on Oak; then Bench, Chair and Desk given Oak by their forms, Elm and Oak picked again.
				module.OpenChart((int)IChartView.ChartTypes.KeywordProjectsChart, oak);
				IChartView chart = module.openChartsManager.currentChart;
				int[] ids = new[] { "Bench", "Chair", "Desk" }.Select(name =>
				{
					module.fileMenuUtility.menuItemFileNew.PerformClick();
					IAddEditFormView form = module.openChartsManager.currentChart.currentForm;
					form.textBoxName.Text = name + " " + unique;
					form.checkedListBoxProjectCategoryItems.SetItemChecked(form.checkedListBoxProjectCategoryItems.Items.IndexOf("My Projects"), true);
					form.checkedListBoxProjectKeywords.SetItemChecked(form.checkedListBoxProjectKeywords.Items.IndexOf("Oak " + unique), true);
					module.fileMenuUtility.menuItemFileSave.PerformClick();
					return form.currentID;
				}).ToArray();
				((Form)chart).Activate();
				// Picking Elm and then Oak again.
				chart.currentInfoPanelView.comboBox.SelectedItem = "Elm " + unique;
				chart.currentInfoPanelView.comboBox.SelectedItem = "Oak " + unique;

				// Chair's tile, Tools > Delete Project, Yes, File > Save: Chair loses Oak, and stays out after a reopen.
				Func<string[]> tiles = () => StartTests.Find<LinkLabel>((Control)module.openChartsManager.currentChart.currentLinksView).Select(l => l.Text).OrderBy(t => t).ToArray();
				chart.currentLinksView.linkPanel_Click(chart.currentLinksView.FindPanel("Chair " + unique), EventArgs.Empty);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsDeleteProject.PerformClick();
				// Chair's tile goes at once, before the Save.
				Assert.Equal(new[] { "Bench " + unique, "Desk " + unique }, tiles());
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				module.fileMenuUtility.menuItemFileClose.PerformClick();
				Assert.Equal(0, driver.Pending);
				// Live Oak links per project: Bench 1, Chair 0, Desk 1.
				Assert.Equal(new[] { 1, 0, 1 }, ids.Select(id => new ModuleItemKeywords().LoadByModuleItem(3, id).Select("MODULEITEMKEYWORDKEYWORDID = " + oak + " AND MODULEITEMKEYWORDISDELETED = false").Length).ToArray());
				module.OpenChart((int)IChartView.ChartTypes.KeywordProjectsChart, oak);
				// Reopened after Close, the chart shows Bench and Desk only.
				Assert.Equal(new[] { "Bench " + unique, "Desk " + unique }, tiles());
			});
		}

		[Fact]
		public void TheKeywordChartsAddOfAProjectThatHasTheKeywordKeepsItsOneLinkAndTile()
		{
			run((suite, module, driver) =>
			{
				Keywords keywords = new Keywords();
				DataTable keywordTable = keywords.Load();
				Assert.True(keywords.Add(keywordTable, 3, "Ash " + unique));
				Assert.True(keywords.Add(keywordTable, 3, "Pine " + unique));
				Assert.True(keywords.Save(keywordTable));
				int pine = Convert.ToInt32(new Keywords().Find(new Keywords().Load(), "Pine " + unique)["KEYWORDID"]);
				// The keyword chart on Pine: Tools > Add Project of Sample project, File > Save.
				module.OpenChart((int)IChartView.ChartTypes.KeywordProjectsChart, pine);
				IChartView chart = module.openChartsManager.currentChart;
				// Queues the dialog's pick and clicks Add Project.
				Action<string> add = name =>
				{
					driver.On<KeywordProjectAddEditItemView>(v => { v.listBoxProjects.SelectedItem = name; DialogDriver.Press(v, "OK"); });
					((ToolsMenu)module.toolsMenuUtility).menuItemToolsAddProject.PerformClick();
				};
				add("Sample project");
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// Then Crate given Pine by its form; the chart picks Ash and Pine again.
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IAddEditFormView form = module.openChartsManager.currentChart.currentForm;
				form.textBoxName.Text = "Crate " + unique;
				form.checkedListBoxProjectCategoryItems.SetItemChecked(form.checkedListBoxProjectCategoryItems.Items.IndexOf("My Projects"), true);
				form.checkedListBoxProjectKeywords.SetItemChecked(form.checkedListBoxProjectKeywords.Items.IndexOf("Pine " + unique), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				((Form)chart).Activate();
				chart.currentInfoPanelView.comboBox.SelectedItem = "Ash " + unique;
				chart.currentInfoPanelView.comboBox.SelectedItem = "Pine " + unique;

				// The chart's Add of Crate and of Sample project, File > Save: one tile and one live link each.
				add("Crate " + unique);
				add("Sample project");
				// Two tiles, one for each project.
				Assert.Equal(new[] { "Crate " + unique, "Sample project" }, StartTests.Find<LinkLabel>((Control)chart.currentLinksView).Select(l => l.Text).OrderBy(t => t).ToArray());
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);
				// One live Pine link each, for Crate and for 301.
				Assert.Equal(new[] { 1, 1 }, new[] { form.currentID, 301 }.Select(id => new ModuleItemKeywords().LoadByModuleItem(3, id).Select("MODULEITEMKEYWORDKEYWORDID = " + pine + " AND MODULEITEMKEYWORDISDELETED = false").Length).ToArray());
			});
		}

		[Fact]
		public void TheKeywordAndCategoryChartsHoldingAnUnsavedDeleteAddNoSecondLinkForAProjectItsFormGaveTheLinkSince()
		{
			run((suite, module, driver) =>
			{
				Keywords keywords = new Keywords();
				DataTable keywordTable = keywords.Load();
				Assert.True(keywords.Add(keywordTable, 3, "Maple " + unique) && keywords.Save(keywordTable));
				int maple = Convert.ToInt32(new Keywords().Find(new Keywords().Load(), "Maple " + unique)["KEYWORDID"]);
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = "Shed " + unique; DialogDriver.Press(v, "OK"); });
				tools.menuItemToolsAddCategory.PerformClick();
				string shed = new CategoryItems().Load().Select("CATEGORYITEMNAME = 'Shed " + unique + "'").Single()["CATEGORYITEMID"].ToString();
				Func<string, IChartView> saved = name =>
				{
					module.fileMenuUtility.menuItemFileNew.PerformClick();
					IChartView record = module.openChartsManager.currentChart;
					record.currentForm.textBoxName.Text = name + " " + unique;
					record.currentForm.checkedListBoxProjectCategoryItems.SetItemChecked(record.currentForm.checkedListBoxProjectCategoryItems.Items.IndexOf("My Projects"), true);
					module.fileMenuUtility.menuItemFileSave.PerformClick();
					return record;
				};
				// Activates the record's form, sets Maple and Shed to the given state and saves.
				Action<IChartView, bool> mapleAndShed = (record, on) =>
				{
					((Form)record).Activate();
					record.currentForm.checkedListBoxProjectKeywords.SetItemChecked(record.currentForm.checkedListBoxProjectKeywords.Items.IndexOf("Maple " + unique), on);
					record.currentForm.checkedListBoxProjectCategoryItems.SetItemChecked(record.currentForm.checkedListBoxProjectCategoryItems.Items.IndexOf("Shed " + unique), on);
					module.fileMenuUtility.menuItemFileSave.PerformClick();
				};
				// Joins the live Maple and live Shed link counts as "keyword,category".
				Func<IChartView, string> links = record => new ModuleItemKeywords().LoadByModuleItem(3, record.currentForm.currentID)
					.Select("MODULEITEMKEYWORDKEYWORDID = " + maple + " AND MODULEITEMKEYWORDISDELETED = false").Length + ","
					+ new ModuleItemCategoryItems().LoadByModuleItem(3, record.currentForm.currentID).Select("MODULEITEMCATEGORYITEMCATEGORYITEMID = " + shed + " AND MODULEITEMCATEGORYITEMISDELETED = false").Length;
				// Stool on Maple and in Shed by its form; the keyword chart on Maple and View Projects By Category on Shed, each
				// holding the Delete of Stool's tile (Tools > Delete Project, Yes), unsaved.
				IChartView stool = saved("Stool");
				mapleAndShed(stool, true);
				IChartView crate = saved("Crate");
				module.OpenChart((int)IChartView.ChartTypes.KeywordProjectsChart, maple);
				IChartView byKeyword = module.openChartsManager.currentChart;
				((ViewMenu)module.viewMenuUtility).menuItemViewProjectsByCategory.PerformClick();
				IChartView byCategory = module.openChartsManager.currentChart;
				byCategory.currentInfoPanelView.comboBox.SelectedItem = "Shed " + unique;
				// Each chart ends holding an unsaved delete of Stool's tile.
				foreach (IChartView chart in new[] { byKeyword, byCategory })
				{
					((Form)chart).Activate();
					chart.currentLinksView.linkPanel_Click(chart.currentLinksView.FindPanel("Stool " + unique), EventArgs.Empty);
					driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
					tools.menuItemToolsDeleteProject.PerformClick();
				}

				// Crate's form ticks Maple and Shed, File > Save; each chart's Add of Crate, File > Save: one live link each.
				mapleAndShed(crate, true);
				((Form)byKeyword).Activate();
				driver.On<KeywordProjectAddEditItemView>(v => { v.listBoxProjects.SelectedItem = "Crate " + unique; DialogDriver.Press(v, "OK"); });
				tools.menuItemToolsAddProject.PerformClick();
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				((Form)byCategory).Activate();
				byCategory.currentLinksView.OpenAddEditItem("Add", crate.currentForm.currentID);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				// Crate has one live link of each kind.
				Assert.Equal("1,1", links(crate));
				// Stool has none.
				Assert.Equal("0,0", links(stool));

				// Crate's form unticks both, File > Save: it keeps neither.
				mapleAndShed(crate, false);
				Assert.Equal(0, driver.Pending);
				// Crate's untick leaves neither link live.
				Assert.Equal("0,0", links(crate));
			});
		}

		[Fact]
		public void TheKeywordChartsPanelAddEditAndDeleteOfAKeywordAreStoredByFileSave()
		{
			run((suite, module, driver) =>
			{
				Keywords keywords = new Keywords();
				DataTable keywordTable = keywords.Load();
				Assert.True(keywords.Add(keywordTable, 3, "Yew " + unique));
				Assert.True(keywords.Save(keywordTable));
				module.OpenChart((int)IChartView.ChartTypes.KeywordProjectsChart, Convert.ToInt32(new Keywords().Find(new Keywords().Load(), "Yew " + unique)["KEYWORDID"]));
				IChartView chart = module.openChartsManager.currentChart;
				// The KEYWORDISDELETED values of rows with that name, joined by commas. "False"
				// means one live row.
				Func<string, string> stored = name => string.Join(",", new Keywords().Load().Select("KEYWORDNAME = '" + name + " " + unique + "'").Select(r => r["KEYWORDISDELETED"].ToString()));

				// The panel's Add of Teak, File > Save; its Edit to Cedar, File > Save; its Delete, Yes, File > Save; File > Close asks nothing.
				driver.On<KeywordAddEditItemView>(v => { v.textBoxName.Text = "Teak " + unique; DialogDriver.Press(v, "OK"); });
				// buttonAdd.PerformClick goes through the button's Click event, not a direct call
				// to its handler.
				chart.currentInfoPanelView.buttonAdd.PerformClick();
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal("False", stored("Teak"));
				driver.On<KeywordAddEditItemView>(v => { v.textBoxName.Text = "Cedar " + unique; DialogDriver.Press(v, "OK"); });
				chart.currentInfoPanelView.buttonEdit.PerformClick();
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal("False", stored("Cedar"));
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				chart.currentInfoPanelView.buttonDelete.PerformClick();
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				module.fileMenuUtility.menuItemFileClose.PerformClick();
				Assert.Equal(0, driver.Pending);
				// Cedar's row is flagged deleted.
				Assert.Equal("True", stored("Cedar"));
			});
		}

		[Fact]
		public void TheFirstKeywordAddedToAnEmptyKeywordsTableIsShownTakesAClickAndIsStoredWithItsLink()
		{
			// Runs before the suite starts, so the Keywords table opens empty.
			removeEveryKeyword();
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Keywords, the panel's Add of brass, OK: the grid lays out its row, and a click's edit finds its cell.
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesKeywords.PerformClick();
				IDatagridView grid = module.openChartsManager.currentChart.currentGrid;
				Assert.Equal(0, grid.CurrentDataView.Count);
				driver.On<KeywordAddEditItemView>(v => { v.textBoxName.Text = "brass " + unique; DialogDriver.Press(v, "OK"); });
				module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd.PerformClick();
				// VisibleRowCount of 1 shows the grid laid out the new row.
				Assert.Equal(1, grid.VisibleRowCount);
				((DataGrid)grid).GetCellBounds(grid.CurrentRowIndex, 1);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
			});
			// Checked after the run has ended the suite.
			DataRow brass = new Keywords().Find(new Keywords().Load(), "brass " + unique);
			Assert.NotNull(brass);
			Assert.Equal("False", brass["KEYWORDISDELETED"].ToString());
			// One MODULEKEYWORD link of Brass to module 3.
			Assert.Single(new ModuleKeywords().Load().Select("MODULEKEYWORDMODULEID = 3 AND MODULEKEYWORDKEYWORDID = " + brass["KEYWORDID"]));
		}

		/// <summary>
		/// Every test here starts the suite through this, on module 3.
		/// </summary>
		private void run(Action<FormeasySuite, easyProject, DialogDriver> job)
		{
			ModuleJobs.Run(fixture, 3, job);
		}

		/// <summary>
		/// Removes each keyword LoadByModule(3) returns, then saves once. Remove must return true
		/// for each row.
		/// </summary>
		private static void removeEveryKeyword()
		{
			// No live zalteRex keyword, as on a new install or after each was deleted and saved.
			Keywords keywords = new Keywords();
			DataTable keywordTable = keywords.LoadByModule(3);
			foreach (DataRow row in keywordTable.Select())
			{
				Assert.True(keywords.Remove(keywordTable, Convert.ToInt32(row["KEYWORDID"])));
			}
			Assert.True(keywords.Save(keywordTable));
		}

		[Fact]
		public void ANameTypedOverAStoredKeywordItsCellStillOpenLightsFileSaveAndIsStoredBySaveAllOrCloseYes()
		{
			run((suite, module, driver) =>
			{
				Keywords keywords = new Keywords();
				DataTable keywordTable = keywords.Load();
				Assert.True(keywords.Add(keywordTable, 3, "Brass " + unique) && keywords.Add(keywordTable, 3, "Wool " + unique));
				Assert.True(keywords.Save(keywordTable));
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesKeywords.PerformClick();
				IDatagridView grid = module.openChartsManager.currentChart.currentGrid;
				// Makes the keyword's Name cell current, then writes into the grid's visible
				// TextBox, its editor while the cell is open, leaving the edit open.
				Action<string, string> typeOver = (name, typed) =>
				{
					grid.CurrentCell = new DataGridCell(grid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["KEYWORDNAME"].ToString() == name + " " + unique), 1);
					grid.Controls.OfType<TextBox>().Single(box => box.Visible).Text = typed + " " + unique;
				};

				// Brass's Name cell clicked, Bronze typed, the cell left open: File > Save is lit; File > Save All.
				typeOver("Brass", "Bronze");
				Assert.True(module.fileMenuUtility.menuItemFileSave.Enabled);
				// Save All with the cell still open.
				module.fileMenuUtility.menuItemFileSaveAll.PerformClick();
				// Wool's Name cell clicked, Merino typed, the cell left open: File > Close asks, Yes.
				typeOver("Wool", "Merino");
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				module.fileMenuUtility.menuItemFileClose.PerformClick();
				Assert.Equal(0, driver.Pending);
				// Both typed names are stored.
				Assert.Equal(2, new Keywords().LoadByModule(3).Select("KEYWORDNAME IN ('Bronze " + unique + "', 'Merino " + unique + "')").Length);
			});
		}

		[Fact]
		public void AfterTheFirstKeywordAddedToAnEmptyKeywordsTableClicksMoveTheCurrentRowAndWhatIsTypedIsStoredBySave()
		{
			removeEveryKeyword();
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Keywords, the panel's Add of brass, then of wool; a click on brass's Name cell, then on wool's: each
				// becomes the current row; Merino typed over wool, File > Save.
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesKeywords.PerformClick();
				IDatagridView grid = module.openChartsManager.currentChart.currentGrid;
				Assert.Equal(0, grid.CurrentDataView.Count);
				foreach (string name in new[] { "Brass", "Wool" })
				{
					driver.On<KeywordAddEditItemView>(v => { v.textBoxName.Text = name + " " + unique; DialogDriver.Press(v, "OK"); });
					module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd.PerformClick();
				}
				foreach (string name in new[] { "Brass", "Wool" })
				{
					int row = grid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["KEYWORDNAME"].ToString() == name + " " + unique);
					grid.CurrentCell = new DataGridCell(row, 1);
					// Each click moves CurrentRowIndex to the clicked row.
					Assert.Equal(row, grid.CurrentRowIndex);
				}
				grid.Controls.OfType<TextBox>().Single(box => box.Visible).Text = "Merino " + unique;
				module.fileMenuUtility.menuItemFileSave.PerformClick();
			});
			// Brass is kept and Wool is now Merino, in name order.
			Assert.Equal(new[] { "Brass " + unique, "Merino " + unique }, new Keywords().LoadByModule(3).Select("KEYWORDNAME LIKE '% " + unique + "'", "KEYWORDNAME").Select(r => r["KEYWORDNAME"].ToString()));
		}

		[Fact]
		public void TwoRatingsAddedInTheRatingsTableBeforeASaveAreBothListedWhenItIsOpenedAgainEachWithALinkOfItsOwn()
		{
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Ratings, the panel's Add, Add again; Modest typed over the first new row's name, Stellar over the second's; File > Save, File > Close.
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				tools.menuItemToolsSystemTablesRatings.PerformClick();
				IDatagridView grid = module.openChartsManager.currentChart.currentGrid;
				module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd.PerformClick();
				module.openChartsManager.currentChart.currentInfoPanelView.buttonAdd.PerformClick();
				string[] names = { "Modest", "Stellar" };
				// The two new rows are told apart by their RowState of Added, before any save.
				object[] ids = grid.CurrentDataView.Cast<DataRowView>().Where(r => r.Row.RowState == DataRowState.Added).Select(r => r["RATINGID"]).ToArray();
				for (int i = 0; i < names.Length; i++)
				{
					// Each new row's Name cell is found by its id.
					grid.CurrentCell = new DataGridCell(grid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["RATINGID"].Equals(ids[i])), 1);
					grid.Controls.OfType<TextBox>().Single(box => box.Visible).Text = names[i] + " " + unique;
				}
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				module.fileMenuUtility.menuItemFileClose.PerformClick();
				// DoEvents lets the close finish before the table is opened again.
				Application.DoEvents();

				// Tools > System Tables > Ratings again: Modest and Stellar are listed, each linked to zalteRex by a MODULERATING row of its own.
				tools.menuItemToolsSystemTablesRatings.PerformClick();
				DataRow[] added = module.openChartsManager.currentChart.currentGrid.CurrentDataView.Cast<DataRowView>().Select(r => r.Row).Where(r => r["RATINGNAME"].ToString().EndsWith(" " + unique)).OrderBy(r => r["RATINGNAME"].ToString()).ToArray();
				Assert.Equal(new[] { "Modest " + unique, "Stellar " + unique }, added.Select(r => r["RATINGNAME"].ToString()));
				DataTable links = new ModuleRatings().Load();
				// One live MODULERATING row for each new rating.
				Assert.All(added, rating => Assert.Single(links.Select("MODULERATINGMODULEID = 3 AND MODULERATINGRATINGID = " + rating["RATINGID"] + " AND MODULERATINGISDELETED = false")));

				// Both deleted again, so the other tests find the shipped ratings only.
				Ratings ratings = new Ratings();
				DataTable ratingTable = ratings.LoadByModule(3);
				// Both removed again.
				Assert.All(added, rating => Assert.True(ratings.Remove(ratingTable, Convert.ToInt32(rating["RATINGID"]))));
				Assert.True(ratings.Save(ratingTable));
			});
		}

		[Fact]
		public void ARatingAddedInTheRatingsTableAfterAnEarlierNewRatingWasSavedAndDeletedIsListedWhenItIsOpenedAgainWithALinkOfItsOwn()
		{
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Ratings, the panel's Add, File > Save; the new row clicked, the panel's Delete, Yes, File > Save;
				// the panel's Add again (as many rows shown as at the first Add), File > Save, File > Close.
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				tools.menuItemToolsSystemTablesRatings.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				IDatagridView grid = chart.currentGrid;
				// Single: there is exactly one unsaved row at a time.
				Func<object> added = () => grid.CurrentDataView.Cast<DataRowView>().Single(r => r.Row.RowState == DataRowState.Added)["RATINGID"];
				chart.currentInfoPanelView.buttonAdd.PerformClick();
				object first = added();
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				grid.CurrentCell = new DataGridCell(grid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["RATINGID"].Equals(first)), 1);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				chart.currentInfoPanelView.buttonDelete.PerformClick();
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				chart.currentInfoPanelView.buttonAdd.PerformClick();
				// The newest rating's id, kept for the checks after the reopen.
				string newest = added().ToString();
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				module.fileMenuUtility.menuItemFileClose.PerformClick();
				Application.DoEvents();
				Assert.Equal(0, driver.Pending);

				// Tools > System Tables > Ratings again: the newest rating is listed, linked to zalteRex by a live MODULERATING row of its own.
				tools.menuItemToolsSystemTablesRatings.PerformClick();
				// Listed once in the reopened table.
				Assert.Single(module.openChartsManager.currentChart.currentGrid.CurrentDataView.Cast<DataRowView>(), r => r["RATINGID"].ToString() == newest);
				Assert.Single(new ModuleRatings().Load().Select("MODULERATINGMODULEID = 3 AND MODULERATINGRATINGID = " + newest + " AND MODULERATINGISDELETED = false"));

				// Deleted again, so the other tests find the shipped ratings only.
				Ratings ratings = new Ratings();
				DataTable ratingTable = ratings.LoadByModule(3);
				Assert.True(ratings.Remove(ratingTable, Convert.ToInt32(newest)));
				Assert.True(ratings.Save(ratingTable));
			});
		}

		[Fact]
		public void TheRatingsPanelsDeleteRightAfterItsAddDeletesTheRatingJustAddedAndNotVeryGoodTheLastRatingByName()
		{
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Ratings, the panel's Add, then its Delete, Yes: the new rating goes, the five shipped ones stay;
				// File > Close, No, so nothing is stored.
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesRatings.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentInfoPanelView.buttonAdd.PerformClick();
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				chart.currentInfoPanelView.buttonDelete.PerformClick();
				// The five shipped names in the order shown: only the new row went.
				Assert.Equal(new[] { "Excellent", "Fair", "Good", "Poor", "Very Good" }, chart.currentGrid.CurrentDataView.Cast<DataRowView>().Select(r => r["RATINGNAME"].ToString()));
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
				module.fileMenuUtility.menuItemFileClose.PerformClick();
				Assert.Equal(0, driver.Pending);
			});
		}

		[Fact]
		public void ARatingPickedInAProjectsFormAfterARatingOfItsNameWasDeletedIsStoredAndShownWhenTheProjectIsOpenedAgain()
		{
			run((suite, module, driver) =>
			{
				// Two ratings of zalteRex's named Keen, the second added after the first.
				Ratings ratings = new Ratings();
				// Stores a Keen rating, takes the highest RATINGID among the Keens as the one just
				// stored, and links it to the module.
				Func<int, int> addKeen = moduleID =>
				{
					DataTable ratingTable = ratings.Load();
					Assert.True(ratings.Add(ratingTable, "Keen " + unique, "3", "", "", DateTime.Now) && ratings.Save(ratingTable));
					int id = new Ratings().Load().Select("RATINGNAME = 'Keen " + unique + "'").Max(r => Convert.ToInt32(r["RATINGID"]));
					ModuleRatings moduleRatings = new ModuleRatings();
					DataTable links = moduleRatings.Load();
					Assert.True(moduleRatings.Add(links, moduleID, id) && moduleRatings.Save(links));
					return id;
				};
				int deleted = addKeen(3);
				int live = addKeen(3);

				// Tools > System Tables > Ratings, zalteRex's Keen picked, the panel's Delete, Yes, File > Save, File > Close.
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				tools.menuItemToolsSystemTablesRatings.PerformClick();
				IChartView table = module.openChartsManager.currentChart;
				table.currentGrid.UnselectAllRows();
				// The first Keen's row, found by id.
				table.currentGrid.SetCurrentRow(table.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["RATINGID"].ToString() == deleted.ToString()));
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				table.currentInfoPanelView.buttonDelete.PerformClick();
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				module.fileMenuUtility.menuItemFileClose.PerformClick();
				Application.DoEvents();

				// Tools > Add Project, a name, My Projects ticked, the rating picked, File > Save, File > Close; then the tree's project, Tools > Edit Project:
				// Keen (after the delete) and Very Good (nothing deleted) are each stored as a live rating of that name and shown again.
				TreeView tree = module.availableProjectsPanelView.currentTreeViewView;
				foreach (string rating in new[] { "Keen " + unique, "Very Good" })
				{
					tools.menuItemToolsAddProject.PerformClick();
					// Add Project opens a project form as the current chart.
					IAddEditFormView form = module.openChartsManager.currentChart.currentForm;
					form.textBoxName.Text = "Rated " + rating + " " + unique;
					form.checkedListBoxProjectCategoryItems.SetItemChecked(form.checkedListBoxProjectCategoryItems.Items.IndexOf("My Projects"), true);
					form.comboBoxProjectRating.SelectedIndex = form.comboBoxProjectRating.FindStringExact(rating);
					module.fileMenuUtility.menuItemFileSave.PerformClick();
					int project = form.currentID;
					module.fileMenuUtility.menuItemFileClose.PerformClick();
					Application.DoEvents();
					tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "My Projects").Nodes.Cast<TreeNode>().Single(n => n.Text == "Rated " + rating + " " + unique);
					tools.menuItemToolsEditProject.PerformClick();
					// ?. keeps a null SelectedItem from throwing, so a missing pick fails as an
					// inequality.
					Assert.Equal(rating, module.openChartsManager.currentChart.currentForm.comboBoxProjectRating.SelectedItem?.ToString());
					// The stored PROJECTRATINGID is followed to its rating row.
					DataRow stored = new Ratings().Find(new Ratings().Load(), Convert.ToInt32(new Projects().Find(project)["PROJECTRATINGID"]));
					Assert.Equal(rating, stored["RATINGNAME"].ToString());
					Assert.False(Convert.ToBoolean(stored["RATINGISDELETED"]));
					module.fileMenuUtility.menuItemFileClose.PerformClick();
				}
				Assert.Equal(0, driver.Pending);

				// The Keens taken out of the user's database, so the other tests find the shipped ratings only (a deleted one is still read).
				fixture.RunOnUserDatabase("DELETE FROM MODULERATING WHERE MODULERATINGRATINGID IN (SELECT RATINGID FROM RATING WHERE RATINGNAME = @name); DELETE FROM RATING WHERE RATINGNAME = @name", "@name", "Keen " + unique);
			});
		}

		[Fact]
		public void ARatingPickedInTheProjectsTablesDialogAfterARatingOfItsNameWasDeletedIsStoredAndShownWhenTheProjectIsOpenedAgain()
		{
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Ratings: the panel's Add, Keen typed, File > Save; Keen clicked, the panel's Delete, Yes,
				// File > Save; the panel's Add, Keen typed again, File > Save, File > Close.
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				tools.menuItemToolsSystemTablesRatings.PerformClick();
				IChartView ratingsTable = module.openChartsManager.currentChart;
				IDatagridView ratingsGrid = ratingsTable.currentGrid;
				string keen = "Keen " + unique;
				Action addKeen = () =>
				{
					ratingsTable.currentInfoPanelView.buttonAdd.PerformClick();
					object id = ratingsGrid.CurrentDataView.Cast<DataRowView>().Single(r => r.Row.RowState == DataRowState.Added)["RATINGID"];
					ratingsGrid.CurrentCell = new DataGridCell(ratingsGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["RATINGID"].Equals(id)), 1);
					ratingsGrid.Controls.OfType<TextBox>().Single(box => box.Visible).Text = keen;
					module.fileMenuUtility.menuItemFileSave.PerformClick();
				};
				addKeen();
				ratingsGrid.CurrentCell = new DataGridCell(ratingsGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["RATINGNAME"].ToString() == keen), 1);
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				ratingsTable.currentInfoPanelView.buttonDelete.PerformClick();
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				addKeen();
				module.fileMenuUtility.menuItemFileClose.PerformClick();
				Application.DoEvents();
				DataRow[] keens = new Ratings().Load().Select("RATINGNAME = '" + keen + "'", "RATINGID");
				// Ordered by id: the first Keen is deleted, the second live.
				Assert.Equal(new[] { true, false }, keens.Select(r => Convert.ToBoolean(r["RATINGISDELETED"])).ToArray());

				// Tools > System Tables > Projects: the panel's Add, a project rated Keen (after the delete) and one rated Very Good
				// (nothing deleted), File > Save; each clicked, the panel's Edit shows its rating; the Very Good one's Edit picks Keen, OK, File > Save.
				tools.menuItemToolsSystemTablesProjects.PerformClick();
				IChartView table = module.openChartsManager.currentChart;
				IDatagridView grid = table.currentGrid;
				string[] ratings = { keen, "Very Good" };
				foreach (string rating in ratings)
				{
					driver.On<ProjectAddEditItemView>(v => { v.textBoxName.Text = "Rated " + rating + " " + unique; v.comboBoxProjectRating.SelectedIndex = v.comboBoxProjectRating.FindStringExact(rating); DialogDriver.Press(v, "OK"); });
					table.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				}
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Func<string, DataRow> storedRating = rating => new Ratings().Find(new Ratings().Load(), Convert.ToInt32(new Projects().Load().Select("PROJECTNAME = 'Rated " + rating + " " + unique + "'").Single()["PROJECTRATINGID"]));
				foreach (string rating in ratings)
				{
					grid.SetCurrentRow(grid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["PROJECTNAME"].ToString() == "Rated " + rating + " " + unique));
					string shown = null;
					// For the Very Good project, the dialog also picks Keen before OK.
					driver.On<ProjectAddEditItemView>(v => { shown = v.comboBoxProjectRating.Text; if (rating != keen) v.comboBoxProjectRating.SelectedIndex = v.comboBoxProjectRating.FindStringExact(keen); DialogDriver.Press(v, "OK"); });
					table.currentInfoPanelView.buttonEdit_Click(this, EventArgs.Empty);
					Assert.Equal(rating, shown);
					// Read before the Save below, so the Very Good project still stores Very Good
					// here.
					Assert.Equal(rating, storedRating(rating)["RATINGNAME"].ToString());
					Assert.False(Convert.ToBoolean(storedRating(rating)["RATINGISDELETED"]));
				}
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(0, driver.Pending);
				// After the Save, the Very Good project's rating is the live Keen, keens[1].
				Assert.Equal(keens[1]["RATINGID"].ToString(), storedRating("Very Good")["RATINGID"].ToString());

				// The Keens taken out of the user's database, so the other tests find the shipped ratings only (a deleted one is still read).
				fixture.RunOnUserDatabase("DELETE FROM MODULERATING WHERE MODULERATINGRATINGID IN (SELECT RATINGID FROM RATING WHERE RATINGNAME = @name); DELETE FROM RATING WHERE RATINGNAME = @name", "@name", keen);
			});
		}

		[Fact]
		public void AfterZalteRexsGoodIsDeletedAProjectsFormOffersZalteRexsOwnRatingsOnlyAndTheProjectsTableNamesTheRatingPicked()
		{
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Ratings: Good clicked, the panel's Delete, Yes, File > Save, File > Close.
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				tools.menuItemToolsSystemTablesRatings.PerformClick();
				IChartView ratingsTable = module.openChartsManager.currentChart;
				ratingsTable.currentGrid.UnselectAllRows();
				// Good's row, found by name.
				ratingsTable.currentGrid.SetCurrentRow(ratingsTable.currentGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["RATINGNAME"].ToString() == "Good"));
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), DialogDriver.IsMessage);
				ratingsTable.currentInfoPanelView.buttonDelete.PerformClick();
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				module.fileMenuUtility.menuItemFileClose.PerformClick();
				Application.DoEvents();

				// Tools > Add Project: the Rating list offers zalteRex's four live ratings, no other module's Good; a project rated
				// Very Good, My Projects ticked, File > Save, File > Close.
				tools.menuItemToolsAddProject.PerformClick();
				IAddEditFormView form = module.openChartsManager.currentChart.currentForm;
				// Four live ratings are left, in name order, and no other module's Good is
				// offered.
				Assert.Equal(new[] { "Excellent", "Fair", "Poor", "Very Good" }, form.comboBoxProjectRating.Items.Cast<object>().Select(i => i.ToString()).OrderBy(n => n));
				form.textBoxName.Text = "Rated " + unique;
				form.checkedListBoxProjectCategoryItems.SetItemChecked(form.checkedListBoxProjectCategoryItems.Items.IndexOf("My Projects"), true);
				form.comboBoxProjectRating.SelectedIndex = form.comboBoxProjectRating.FindStringExact("Very Good");
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				module.fileMenuUtility.menuItemFileClose.PerformClick();
				Application.DoEvents();

				// Tools > System Tables > Projects lists the project with its rating's name.
				tools.menuItemToolsSystemTablesProjects.PerformClick();
				// The table names the rating picked.
				Assert.Equal("Very Good", module.openChartsManager.currentChart.currentGrid.CurrentDataView.Cast<DataRowView>().Single(r => r["PROJECTNAME"].ToString() == "Rated " + unique)["RATINGNAME"].ToString());
				Assert.Equal(0, driver.Pending);

				// Good's deletion taken out of the user's database, so the other tests find the five shipped ratings.
				fixture.RunOnUserDatabase("DELETE FROM MODULERATING WHERE MODULERATINGRATINGID = @id; DELETE FROM RATING WHERE RATINGID = @id", "@id", 303);
				Assert.Equal("Good", new Ratings().Find(new Ratings().LoadByModule(3), 303)["RATINGNAME"].ToString());
				Assert.False(Convert.ToBoolean(new Ratings().Find(new Ratings().LoadByModule(3), 303)["RATINGISDELETED"]));
			});
		}

		[Fact]
		public void ARatingAddedInTheRatingsTableWhileTheProjectsTableWasOpenIsStoredForAProjectRatedWithItThereAndShownWhenItIsOpenedAgain()
		{
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Projects: the panel's Add, a project rated Very Good, OK, File > Save.
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				tools.menuItemToolsSystemTablesProjects.PerformClick();
				IChartView table = module.openChartsManager.currentChart;
				driver.On<ProjectAddEditItemView>(v => { v.textBoxName.Text = "Rated " + unique; v.comboBoxProjectRating.SelectedIndex = v.comboBoxProjectRating.FindStringExact("Very Good"); DialogDriver.Press(v, "OK"); });
				table.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				// Tools > System Tables > Ratings: the panel's Add, Keen typed, File > Save.
				tools.menuItemToolsSystemTablesRatings.PerformClick();
				IChartView ratingsTable = module.openChartsManager.currentChart;
				IDatagridView ratingsGrid = ratingsTable.currentGrid;
				string keen = "Keen " + unique;
				ratingsTable.currentInfoPanelView.buttonAdd.PerformClick();
				// The new rating's id, told apart by RowState Added.
				object added = ratingsGrid.CurrentDataView.Cast<DataRowView>().Single(r => r.Row.RowState == DataRowState.Added)["RATINGID"];
				ratingsGrid.CurrentCell = new DataGridCell(ratingsGrid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["RATINGID"].Equals(added)), 1);
				ratingsGrid.Controls.OfType<TextBox>().Single(box => box.Visible).Text = keen;
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				string live = new Ratings().LoadByModule(3).Select("RATINGNAME = '" + keen + "'").Single()["RATINGID"].ToString();

				// Window > Projects: the project clicked, the panel's Edit, Keen, OK, File > Save; the panel's Edit again shows Keen, Cancel.
				((Form)table).Activate();
				// DoEvents after Activate lets the table become current before its grid is used.
				Application.DoEvents();
				IDatagridView grid = table.currentGrid;
				grid.SetCurrentRow(grid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["PROJECTNAME"].ToString() == "Rated " + unique));
				driver.On<ProjectAddEditItemView>(v => { v.comboBoxProjectRating.SelectedIndex = v.comboBoxProjectRating.FindStringExact(keen); DialogDriver.Press(v, "OK"); });
				table.currentInfoPanelView.buttonEdit_Click(this, EventArgs.Empty);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				string shown = "";
				driver.On<ProjectAddEditItemView>(v => { shown = v.comboBoxProjectRating.Text; DialogDriver.Press(v, "Cancel"); });
				table.currentInfoPanelView.buttonEdit_Click(this, EventArgs.Empty);
				Assert.Equal(0, driver.Pending);
				Assert.Equal(keen, shown);
				// The project stores the live Keen's id.
				Assert.Equal(live, new Projects().Load().Select("PROJECTNAME = 'Rated " + unique + "'").Single()["PROJECTRATINGID"].ToString());

				// Keen taken out of the user's database, so the other tests find the five shipped ratings only.
				fixture.RunOnUserDatabase("DELETE FROM MODULERATING WHERE MODULERATINGRATINGID = @id; DELETE FROM RATING WHERE RATINGID = @id", "@id", Convert.ToInt32(live));
			});
		}

		[Fact]
		public void ADoubleClickOnAnInventoryOrWishListEntrysTileOpensItsDialogAndSaveStoresWhatIsChangedThere()
		{
			run((suite, module, driver) =>
			{
				ViewMenu view = (ViewMenu)module.viewMenuUtility;
				System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
				Func<Form, bool> entryDialog = f => f is MyInventoryProjectAddEditItemView || f is MyWishListProjectAddEditItemView;
				foreach (MenuItem item in new[] { view.menuItemViewMyInventoryProject, view.menuItemViewMyWishListProject })
				{
					// View > My Inventory (My Wish List): a list, the panel's Add, three entries of Sample project noted One, Two and Three, File > Save.
					item.PerformClick();
					IChartView chart = module.openChartsManager.currentChart;
					// Any dialog that is not a message box gets the list name through its
					// textBoxName, found by name.
					driver.On<Form>(f => { StartTests.Find<TextBox>(f).Single(b => b.Name == "textBoxName").Text = "Bench " + unique; DialogDriver.Press(f, "OK"); }, f => !DialogDriver.IsMessage(f));
					chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
					string[] notes = { "One", "Two", "Three" };
					foreach (string note in notes)
					{
						driver.On<Form>(f => { StartTests.Find<TextBox>(f).Single(b => b.Name == "textBoxNotes").Text = note; DialogDriver.Press(f, "OK"); }, entryDialog);
						chart.currentLinksView.OpenAddEditItem("Add", 301);
					}
					module.fileMenuUtility.menuItemFileSave.PerformClick();

					// A double click on the first, the middle and the last tile: the entry's dialog opens showing its notes, which are changed, OK, File > Save.
					for (int i = 0; i < notes.Length; i++)
					{
						string shown = null;
						driver.On<Form>(f => { TextBox box = StartTests.Find<TextBox>(f).Single(b => b.Name == "textBoxNotes"); shown = box.Text; box.Text = shown + " changed"; DialogDriver.Press(f, "OK"); }, entryDialog);
						// Tiles are the panels named linkPanel_ in TabIndex order, and i picks the
						// first, the middle and the last.
						Panel tile = StartTests.Find<Panel>((Control)chart.currentLinksView).Where(p => p.Name.StartsWith("linkPanel_")).OrderBy(p => p.TabIndex).ElementAt(i);
						// OnDoubleClick is protected, so it is invoked by reflection.
						typeof(Control).GetMethod("OnDoubleClick", flags).Invoke(tile, new object[] { EventArgs.Empty });
						Assert.Equal(notes[i], shown);
						module.fileMenuUtility.menuItemFileSave.PerformClick();
					}
					Assert.Equal(0, driver.Pending);
				}
				DataRow inventory = new MyInventoryLists().Load().Select("MYINVENTORYLISTNAME = 'Bench " + unique + "'").Single();
				// Sorted, so the order of the entries does not matter.
				Assert.Equal(new[] { "One changed", "Three changed", "Two changed" }, new MyInventoryProjects().Load().Select("MYINVENTORYPROJECTMYINVENTORYLISTID = " + inventory["MYINVENTORYLISTID"]).Select(r => r["MYINVENTORYPROJECTDESCRIPTION"].ToString()).OrderBy(n => n).ToArray());
				DataRow wishes = new MyWishListLists().Load().Select("MYWISHLISTLISTNAME = 'Bench " + unique + "'").Single();
				Assert.Equal(new[] { "One changed", "Three changed", "Two changed" }, new MyWishListProjects().Load().Select("MYWISHLISTPROJECTMYWISHLISTLISTID = " + wishes["MYWISHLISTLISTID"]).Select(r => r["MYWISHLISTPROJECTDESCRIPTION"].ToString()).OrderBy(n => n).ToArray());
			});
		}

		[Fact]
		public void TheKeywordChartsAddProjectListIsWideAndTakesAProjectWhosePictureFileIsGone()
		{
			run((suite, module, driver) =>
			{
				// A project whose picture file was moved away since it was picked.
				ProjectAddEditFormController add = new ProjectAddEditFormController(0, null, module);
				// The picture path points to a file that was never written.
				Assert.True(add.Save("Ghost " + unique, Path.Combine(fixture.Root, "gone-" + unique + ".png"), "", "", "", new CheckedListBox(), new CheckedListBox(), new ComboBox()));
				Keywords keywords = new Keywords();
				DataTable keywordTable = keywords.Load();
				Assert.True(keywords.Add(keywordTable, 3, "Attic " + unique));
				Assert.True(keywords.Save(keywordTable));
				int attic = Convert.ToInt32(new Keywords().Find(new Keywords().Load(), "Attic " + unique)["KEYWORDID"]);

				// The keyword chart on Attic, Tools > Add Project: the list fills the left half; the project is picked, OK, File > Save.
				module.OpenChart((int)IChartView.ChartTypes.KeywordProjectsChart, attic);
				IChartView chart = module.openChartsManager.currentChart;
				int width = 0;
				driver.On<KeywordProjectAddEditItemView>(v => { width = v.listBoxProjects.Width; v.listBoxProjects.SelectedItem = "Ghost " + unique; DialogDriver.Press(v, "OK"); });
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsAddProject.PerformClick();
				Assert.Equal(0, driver.Pending);
				// The list is wider than 100 pixels.
				Assert.True(width > 100, width.ToString());
				Assert.Contains("Ghost " + unique, StartTests.Find<LinkLabel>((Control)chart.currentLinksView).Select(l => l.Text));
				module.fileMenuUtility.menuItemFileSave.PerformClick();
			});
		}

		[Fact]
		public void AProjectWindowClosedWithYesWhoseSaveFailsStaysOpenWithWhatWasTyped()
		{
			Projects projects = new Projects();
			DataTable projectTable = projects.Load();
			Assert.True(projects.Add(projectTable, "Kite " + unique, "", 303, "", "") && projects.Save(projectTable));
			run((suite, module, driver) =>
			{
				// Kite is stored; File > New, Kite typed, File > Close, Yes: the save refuses the name (Duplicate Entry, OK).
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				chart.currentForm.textBoxName.Text = "Kite " + unique;
				// Handlers matched by the message box title: Save is answered Yes, Duplicate Entry
				// OK.
				driver.On<Form>(f => DialogDriver.Press(f, "Yes"), f => DialogDriver.IsMessage(f) && f.Text == "Save")
					.On<Form>(f => DialogDriver.Press(f, "OK"), f => DialogDriver.IsMessage(f) && f.Text == "Duplicate Entry");
				module.fileMenuUtility.menuItemFileClose.PerformClick();
				Assert.Equal(0, driver.Pending);
				// The window is still among the suite's children.
				Assert.Contains((Form)chart, suite.MdiChildren);
				Assert.Equal("Kite " + unique, chart.currentForm.textBoxName.Text);
				// Closed again with No.
				driver.On<Form>(f => DialogDriver.Press(f, "No"), DialogDriver.IsMessage);
				((Form)chart).Close();
			});
		}

		[Fact]
		public void AnInventoryOrWishListEntryOfMoreThanAHundredIsStoredAndItsDialogShowsItAndItsNotes()
		{
			run((suite, module, driver) =>
			{
				ViewMenu view = (ViewMenu)module.viewMenuUtility;
				System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
				Func<Form, bool> entryDialog = f => f is MyInventoryProjectAddEditItemView || f is MyWishListProjectAddEditItemView;
				foreach (MenuItem item in new[] { view.menuItemViewMyInventoryProject, view.menuItemViewMyWishListProject })
				{
					// A list, an entry of 150 noted Lots, File > Save; a double click on its tile opens its dialog.
					item.PerformClick();
					IChartView chart = module.openChartsManager.currentChart;
					driver.On<Form>(f => { StartTests.Find<TextBox>(f).Single(b => b.Name == "textBoxName").Text = "Hoard " + unique; DialogDriver.Press(f, "OK"); }, f => !DialogDriver.IsMessage(f));
					chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
					// 150 is set on the amount box, which must take it.
					driver.On<IAddEditItemView>(v => { v.numericUpDownAmount.Value = 150; v.textBoxNotes.Text = "Lots"; DialogDriver.Press(v, "OK"); }, entryDialog);
					chart.currentLinksView.OpenAddEditItem("Add", 301);
					module.fileMenuUtility.menuItemFileSave.PerformClick();
					decimal amount = 0;
					string notes = null;
					driver.On<IAddEditItemView>(v => { amount = v.numericUpDownAmount.Value; notes = v.textBoxNotes.Text; DialogDriver.Press(v, "Cancel"); }, entryDialog);
					Panel tile = StartTests.Find<Panel>((Control)chart.currentLinksView).Single(p => p.Name.StartsWith("linkPanel_"));
					typeof(Control).GetMethod("OnDoubleClick", flags).Invoke(tile, new object[] { EventArgs.Empty });
					Assert.Equal(0, driver.Pending);
					Assert.Equal(150, amount);
					Assert.Equal("Lots", notes);
				}
				DataRow inventory = new MyInventoryLists().Load().Select("MYINVENTORYLISTNAME = 'Hoard " + unique + "'").Single();
				// 150 is stored for the inventory entry, as for the wish list entry below.
				Assert.Equal("150", new MyInventoryProjects().Load().Select("MYINVENTORYPROJECTMYINVENTORYLISTID = " + inventory["MYINVENTORYLISTID"]).Single()["MYINVENTORYPROJECTAMOUNT"].ToString());
				DataRow wishes = new MyWishListLists().Load().Select("MYWISHLISTLISTNAME = 'Hoard " + unique + "'").Single();
				Assert.Equal("150", new MyWishListProjects().Load().Select("MYWISHLISTPROJECTMYWISHLISTLISTID = " + wishes["MYWISHLISTLISTID"]).Single()["MYWISHLISTPROJECTAMOUNT"].ToString());
			});
		}

		[Fact]
		public void TheProjectsTablesDeleteAsksAboutTheRowWithOneArticle()
		{
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Projects, Sample project's row current, the panel's Delete, No.
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsSystemTablesProjects.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				IDatagridView grid = chart.currentGrid;
				grid.UnselectAllRows();
				((DataGrid)grid).CurrentCell = new DataGridCell(grid.CurrentDataView.Cast<DataRowView>().ToList().FindIndex(r => r["PROJECTNAME"].ToString() == "Sample project"), 1);
				string asked = null;
				driver.On<Form>(f => { asked = JobsTests.MessageText(f); DialogDriver.Press(f, "No"); }, DialogDriver.IsMessage);
				chart.currentInfoPanelView.buttonDelete_Click(this, EventArgs.Empty);
				Assert.Equal(0, driver.Pending);
				// The question names the project once.
				Assert.Equal("Are you sure you want to delete the Sample project Project?", asked);
			});
		}

		[Fact]
		public void ADoubleClickOnATilesPictureAreaInTheCategoryChartOpensItsProject()
		{
			run((suite, module, driver) =>
			{
				// View > Projects by Category on My Projects: a double click on Sample project's tile, on the picture area around its picture.
				TreeView tree = module.availableProjectsPanelView.currentTreeViewView;
				tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "My Projects");
				((ViewMenu)module.viewMenuUtility).menuItemViewProjectsByCategory.PerformClick();
				module.openChartsManager.currentChart.currentInfoPanelView.comboBox.SelectedItem = "My Projects";
				// The tile's only child Panel is its picture area.
				Panel picture = module.openChartsManager.currentChart.currentLinksView.FindPanel("Sample project").Controls.OfType<Panel>().Single();
				typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(picture, new object[] { EventArgs.Empty });
				Assert.IsType<ProjectChartView>(module.openChartsManager.currentChart);
				Assert.Equal("Sample project", module.openChartsManager.currentChart.currentForm.textBoxName.Text);
			});
		}

		[Fact]
		public void ACategoryChartWhosePagesHoldOneTileEachPrintsNoBlankPageAfterItsLastTile()
		{
			run((suite, module, driver) =>
			{
				// A category with one project, Bench.
				driver.On<CategoryItemAddEditItemView>(v => { v.textBoxName.Text = "Loft " + unique; DialogDriver.Press(v, "OK"); });
				((ToolsMenu)module.toolsMenuUtility).menuItemToolsAddCategory.PerformClick();
				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView bench = module.openChartsManager.currentChart;
				bench.currentForm.textBoxName.Text = "Bench " + unique;
				bench.currentForm.checkedListBoxProjectCategoryItems.SetItemChecked(bench.currentForm.checkedListBoxProjectCategoryItems.Items.IndexOf("Loft " + unique), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				TreeView tree = module.availableProjectsPanelView.currentTreeViewView;
				tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Loft " + unique);
				((ViewMenu)module.viewMenuUtility).menuItemViewProjectsByCategory.PerformClick();
				module.openChartsManager.currentChart.currentInfoPanelView.comboBox.SelectedItem = "Loft " + unique;
				ILinksView links = module.openChartsManager.currentChart.currentLinksView;
				Assert.NotNull(links.FindPanel("Bench " + unique));

				// File > Print on short pages (one row of tiles a page) with room for one and a half tiles in the width the print
				// reads: the page's bounds less the margins of the preferences.
				string[] margins = module.systemPreference.Margins.Split(' ');
				// The text has Margins.ToString()'s form, e.g. "[Margins Left=100 Right=100
				// Top=100 Bottom=100]". Split on spaces, piece 1 is "Left=100", and removing
				// "Left=" gives 100.
				Func<int, string, int> margin = (i, side) => Convert.ToInt32(margins[i].Replace(side + "=", "").Replace("]", "").Trim());
				// A tile's width: the image width plus 30.
				int tile = links.GetImageSize().Width + 30;
				PageSettings page = new PageSettings();
				page.Margins = new Margins(margin(1, "Left"), margin(2, "Right"), margin(3, "Top"), margin(4, "Bottom"));
				page.PaperSize = new PaperSize("Strip", 1000, 300);
				// The first paper size gives Bounds for a 1000-wide page. This one makes the width
				// less the margins one and a half tiles: with margins 100 and 100, a tile of 230
				// and Bounds 1000, the paper is 545.
				page.PaperSize = new PaperSize("Strip", 1000 - page.Bounds.Width + page.Margins.Left + page.Margins.Right + tile * 3 / 2, 300);
				int pages = 0;
				PrintPageEventArgs args;
				using (PageSetupDialog setup = new PageSetupDialog())
				using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(page.PaperSize.Width, page.PaperSize.Height))
				using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
				{
					setup.PageSettings = page;
					do
					{
						// Each page gets fresh args, and Print sets HasMorePages. The loop stops
						// at 10, so a print that never ends fails instead of hanging.
						args = new PrintPageEventArgs(graphics, page.Bounds, page.Bounds, page);
						links.Print(this, args, setup, null, null, null);
						pages++;
					} while (args.HasMorePages && pages < 10);
				}
				// One page only.
				Assert.Equal(1, pages);
			});
		}

		[Fact]
		public void ATableOpenedAndClosedAHundredTimesInOneSessionStillOpens()
		{
			// The count compared is 110, one for each opening that showed the table.
			run((suite, module, driver) =>
			{
				// Tools > System Tables > Ratings, File > Close, over and over: each opening shows the table.
				Assert.Equal(110, ModuleJobs.TimesShownOfAHundredAndTen(module.toolsMenuUtility.menuItemToolsSystemTablesRatings, module.fileMenuUtility.menuItemFileClose,
					() => module.openChartsManager.currentChart != null && module.openChartsManager.currentChart.Visible));
			});
		}

		[Fact]
		public void LinksTheKeywordPanelsControllerAddsAndTakesAwayAreStoredAtItsSave()
		{
			run((suite, module, driver) =>
			{
				// The controller of the projects by keyword chart, made as its panel makes it, links project 1 to a keyword of
				// an id no other link has, Save; then takes the link away, Save.
				int keyword = 900000 + new Random().Next(99999);
				// Made with the arguments its panel gives. currentModuleID is set and LoadComboBox
				// runs before Add.
				var keywords = new QuanoLix.easySuite.easyModules.zalteRex.Controllers.InfoPanelController.KeywordProjectsInfoPanelController(null, module, 0, 0);
				keywords.currentModuleID = 3;
				keywords.LoadComboBox(new System.Windows.Forms.ComboBox());
				string seen = "";
				foreach (bool adding in new[] { true, false })
				{
					// The controller's table is reloaded for project 1 before each step.
					keywords.currentDataTable = new ModuleItemKeywords().LoadByModuleItem(3, 1);
					// The results are gathered into one string, so the single assert at the end
					// reports all six.
					seen += (adding ? keywords.Add(keyword, 1) : keywords.Delete(keyword, 1)) + ",";
					seen += keywords.Save() + ",";
					seen += new ModuleItemKeywords().LoadByModuleItem(3, 1).Select("MODULEITEMKEYWORDKEYWORDID = " + keyword + " AND MODULEITEMKEYWORDISDELETED = false").Length + " ";
				}
				// The link goes again, for the other jobs: its keyword is stored nowhere.
				fixture.RunOnUserDatabase("DELETE FROM MODULEITEMKEYWORD WHERE MODULEITEMKEYWORDKEYWORDID = @id", "@id", keyword);
				// Add true, Save true, one live link; then Delete true, Save true, none.
				Assert.Equal("True,True,1 True,True,0 ", seen);
			});
		}
	}
}
