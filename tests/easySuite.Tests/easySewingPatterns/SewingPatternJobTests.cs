using System;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easySewingPatterns;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.ExportController;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.ImportController;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.MenuUtility;
using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.ChartView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.ImageViewerView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.InfoPanelView;
using QuanoLix.easySuite.Tests.Database;
using QuanoLix.easySuite.Tests.Shell;
using QuanoLix.easySuite.Views.ActivationWizard;
using Xunit;
using SystemPreference = QuanoLix.easySuite.ConfigDAO.Preference;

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
		private readonly DatabaseFixture fixture;
		private readonly string unique = Guid.NewGuid().ToString("N").Substring(0, 6);

		public SewingPatternJobTests(DatabaseFixture fixture)
		{
			this.fixture = fixture;
		}

		[Fact]
		public void PatternIsAddedFromANewChartFiledInTheTreeAndDeleted()
		{
			run((suite, module, driver) =>
			{
				TreeView tree = module.availableSewingPatternsPanelView.currentTreeViewView;
				TreeNode mine = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "My Sewing Patterns");
				Assert.Contains("Sample pattern", mine.Nodes.Cast<TreeNode>().Select(n => n.Text));

				module.fileMenuUtility.menuItemFileNew.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				Assert.IsType<SewingPatternChartView>(chart);
				chart.currentForm.textBoxNumber.Text = "B-" + unique;
				chart.currentForm.textBoxName.Text = "Bias Skirt " + unique;
				chart.currentForm.comboBoxSewingPatternManufacturer.SelectedItem = "Independent Designer";
				CheckedListBox categories = chart.currentForm.checkedListBoxSewingPatternCategoryItems;
				categories.SetItemChecked(categories.Items.IndexOf("Skirts"), true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				// The saved pattern keeps its maker and its folder, also in the chart that stays open.
				DataRow saved = new SewingPatterns().Load().Select("SEWINGPATTERNNAME = 'Bias Skirt " + unique + "'").Single();
				Assert.Equal(1901, Convert.ToInt32(saved["SEWINGPATTERNMANUFACTURERID"]));
				Assert.Contains("Skirts", chart.currentForm.checkedListBoxSewingPatternCategoryItems.CheckedItems.Cast<object>().Select(o => o.ToString()));
				TreeNode skirts = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Skirts");
				TreeNode node = skirts.Nodes.Cast<TreeNode>().Single(n => n.Text == "Bias Skirt " + unique);

				tree.SelectedNode = node;
				driver.On<Form>(f => press(f, "Yes"), isMessage);
				chart.currentInfoPanelView.buttonDelete_Click(this, EventArgs.Empty);
				Assert.True(Convert.ToBoolean(new SewingPatterns().Find(Convert.ToInt32(saved["SEWINGPATTERNID"]))["SEWINGPATTERNISDELETED"]));
			});
		}

		[Fact]
		public void PicturesOfAPatternAreSavedPagedEnlargedAndRemoved()
		{
			string front = Path.Combine(fixture.Root, "front-" + unique + ".png");
			string back = Path.Combine(fixture.Root, "back-" + unique + ".png");
			foreach (string file in new[] { front, back })
			{
				using (Bitmap bitmap = new Bitmap(40, 30))
				{
					bitmap.Save(file, System.Drawing.Imaging.ImageFormat.Png);
				}
			}

			run((suite, module, driver) =>
			{
				module.OpenChart(1901);
				IChartView chart = module.openChartsManager.currentChart;
				SewingPatternInfoPanelView panel = Assert.IsType<SewingPatternInfoPanelView>(chart.currentInfoPanelView);
				Assert.False(panel.linkLabelEnlargePicture.Enabled);

				// The rows the picture form adds: full paths, as a user picks them on this system.
				ModuleItemImages images = new ModuleItemImages();
				foreach (string file in new[] { front, back })
				{
					DataRow row = panel.moduleItemImagesDataTable.NewRow();
					row[images.FIELD_MODULEITEMIMAGEID] = images.GetNextID(panel.moduleItemImagesDataTable);
					row[images.FIELD_MODULEITEMIMAGEMODULEID] = 19;
					row[images.FIELD_MODULEITEMIMAGEMODULEITEMID] = 1901;
					row[images.FIELD_MODULEITEMIMAGEIMAGEFILENAME] = file;
					row[images.FIELD_MODULEITEMIMAGEEMBEDDEDIMAGE] = "";
					row[images.FIELD_MODULEITEMIMAGEISDELETED] = 0;
					panel.moduleItemImagesDataTable.Rows.Add(row);
				}
				panel.SetImage(0, true);
				Assert.NotNull(panel.pictureBoxDesignImage.Image);
				Assert.True(panel.linkLabelEnlargePicture.Enabled);
				Assert.True(panel.buttonNextImage.Enabled);
				panel.SetDirtyFlags(true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				Assert.Equal(2, new ModuleItemImages().LoadByModuleItem(19, 1901).Rows.Count);

				panel.OpenImageViewer();
				ImageViewerForm viewer = Application.OpenForms.OfType<ImageViewerForm>().Single();
				Assert.NotNull(StartTests.Find<PictureBox>(viewer).First(p => p.Image != null).Image);
				viewer.linkLabelCloseWindow_Click(this, EventArgs.Empty);
				Application.DoEvents();
				Assert.True(viewer.IsDisposed);

				panel.moduleItemImagesDataTable.Rows[0][images.FIELD_MODULEITEMIMAGEISDELETED] = 1;
				panel.SetDirtyFlags(true);
				module.fileMenuUtility.menuItemFileSave.PerformClick();
				DataRow removed = new ModuleItemImages().LoadByModuleItem(19, 1901).Select(images.FIELD_MODULEITEMIMAGEIMAGEFILENAME + " = '" + front + "'").Single();
				Assert.True(Convert.ToBoolean(removed[images.FIELD_MODULEITEMIMAGEISDELETED]));
			});
		}

		[Fact]
		public void InventoryEntryIsAddedOnTheFirstListExportedAndImportedBack()
		{
			run((suite, module, driver) =>
			{
				((ViewMenu)module.viewMenuUtility).menuItemViewMyInventorySewingPattern.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				Assert.IsType<MyInventorySewingPatternChartView>(chart);
				Assert.Equal("My Sewing Patterns", chart.currentInfoPanelView.comboBox.SelectedItem.ToString());

				driver.On<MyInventorySewingPatternAddEditItemView>(v =>
				{
					v.comboBoxSewingPatternManufacturer.SelectedItem = "Independent Designer";
					v.comboBoxSewingPattern.SelectedItem = "Sample pattern";
					v.numericUpDownAmount.Value = 3;
					press(v, "OK");
				});
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				Assert.Equal(0, driver.Pending);
				DataRow entry = new MyInventorySewingPatterns().Load().Select("MYINVENTORYSEWINGPATTERNAMOUNT = 3").Single();
				Assert.Equal(1901, Convert.ToInt32(entry["MYINVENTORYSEWINGPATTERNMYINVENTORYLISTID"]));

				string export = Path.Combine(fixture.Root, "inventory-" + unique + ".csv");
				Assert.True(new ExportManager(module).ExportFile(export, ExportManager.FileType.CSV, ExportManager.SourceType.MyInventorySewingPatterns));
				string[] lines = File.ReadAllLines(export);
				Assert.StartsWith("\uFEFFAMOUNT,DESCRIPTION,LASTUPDATED,SEWINGPATTERNNUMBER,SEWINGPATTERNNAME", lines[0]);
				Assert.Contains(lines, l => l.StartsWith("3,") && l.Contains(",0001,Sample pattern,") && l.Contains(",My Sewing Patterns,"));

				// The same file naming a pattern the program lacks brings the pattern in, on the list.
				string import = Path.Combine(fixture.Root, "import-" + unique + ".csv");
				File.WriteAllLines(import, lines.Select(l => l.Replace(",0001,Sample pattern,", ",T-" + unique + ",Tunic " + unique + ",")));
				Assert.True(new ImportManager(module).Import(import, ImportManager.FileType.CSV, ImportManager.SourceType.MyInventorySewingPatterns));
				DataRow tunic = new SewingPatterns().Load().Select("SEWINGPATTERNNAME = 'Tunic " + unique + "'").Single();
				Assert.Equal("T-" + unique, tunic["SEWINGPATTERNNUMBER"].ToString());
				Assert.Single(new MyInventorySewingPatterns().Load().Select("MYINVENTORYSEWINGPATTERNSEWINGPATTERNID = " + tunic["SEWINGPATTERNID"]));
			});
		}

		[Fact]
		public void RatingIsAddedInItsSystemTableForTheModuleOnly()
		{
			run((suite, module, driver) =>
			{
				// The trial offers the system tables; the module's ratings are its own five, their values text.
				ToolsMenu tools = (ToolsMenu)module.toolsMenuUtility;
				Assert.True(tools.menuItemToolsSystemTablesRatings.Enabled);
				DataTable ratings = new Ratings().Load();
				Assert.Equal(new[] { "Excellent", "Fair", "Good", "Poor", "Very Good" },
					ratings.Rows.Cast<DataRow>().Select(r => r["RATINGNAME"].ToString()).OrderBy(n => n).ToArray());
				Assert.Equal(typeof(string), ratings.Columns["RATINGVALUE"].DataType);

				tools.menuItemToolsSystemTablesRatings.PerformClick();
				IChartView chart = module.openChartsManager.currentChart;
				Assert.IsType<RatingChartView>(chart);
				int rows = chart.currentGrid.CurrentDataView.Count;
				chart.currentInfoPanelView.buttonAdd_Click(this, EventArgs.Empty);
				Assert.Equal(rows + 1, chart.currentGrid.CurrentDataView.Count);
				DataRowView added = chart.currentGrid.CurrentDataView[rows];
				added["RATINGNAME"] = "Superb " + unique;
				added["RATINGVALUE"] = "6";
				added.EndEdit();
				module.fileMenuUtility.menuItemFileSave.PerformClick();

				DataRow saved = new Ratings().Load().Select("RATINGNAME = 'Superb " + unique + "'").Single();
				Assert.Equal("6", saved["RATINGVALUE"].ToString());
			});
		}

		private void run(Action<FormeasySuite, easySewingPattern, DialogDriver> job)
		{
			SystemPreference preference = new SystemPreference();
			preference.LoadByModule(0, true);
			preference.DefaultModuleID = 19;
			preference.Save();
			using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + fixture.UserDatabase))
			{
				connection.Open();
				using (SQLiteCommand command = connection.CreateCommand())
				{
					command.CommandText = "DELETE FROM OPENEDCHART WHERE MODULEID = 19";
					command.ExecuteNonQuery();
				}
			}

			using (new ServerStandIns(fixture))
			using (DialogDriver driver = new DialogDriver())
			using (FormeasySuite suite = new FormeasySuite())
			{
				driver.On<ActivationWizardForm>(w => { w.radioButtonUseTrialVersion.Checked = true; w.buttonNext.PerformClick(); });
				suite.Show();
				Application.DoEvents();
				easySewingPattern module = Assert.IsType<easySewingPattern>(suite.CurrentModule);
				job(suite, module, driver);
				suite.Close();
			}
		}

		private static bool isMessage(Form form)
		{
			return form.GetType().Name == "MessageBoxForm";
		}

		/// <summary>
		/// Clicks the button once the driver's timer tick is over, so that a message the click shows is answered too.
		/// </summary>
		private static void press(Form form, string text)
		{
			Button button = StartTests.Find<Button>(form).First(b => b.Text.Replace("&", "") == text);
			form.BeginInvoke((Action)button.PerformClick);
		}
	}
}
