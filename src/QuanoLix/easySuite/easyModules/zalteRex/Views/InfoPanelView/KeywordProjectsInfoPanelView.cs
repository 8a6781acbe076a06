/*
 * Lets the user pick one of the module's keywords, shows the projects linked to it in the links
 * view, and adds, renames or removes keywords. A keyword-projects controller holds the keyword
 * table (parentDataTable) and the picked row and id. The selection handler keeps the combo box,
 * the controller and the links view in step: it finds the row by its shown name and filters the
 * links view by that row's id. The buttons change the controller's table through Keywords, mark
 * the panel dirty and update the combo box, and Save hands the table to the controller.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.zalteRex.Controllers.InfoPanelController;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;
using QuanoLix.easySuite.easyModules.zalteRex.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.LinksView;

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.InfoPanelView
{
	/// <summary>
	/// The panel above the projects of a keyword: the keyword is picked in the combo box, and the
	/// links view below shows the projects it is given to. Keywords are added, renamed and
	/// removed with the buttons; they are written when the chart is saved.
	/// </summary>
	public class KeywordProjectsInfoPanelView : IInfoPanelView
	{
		private const string MODULENAME = "KeywordProjectsInfoPanelView.cs";

		public KeywordProjectsInfoPanelView(SuiteStatusBar suitestatusbar, ILinksView currentlinkview, easyModule currentmodule, int projectcharttypeid, int currentid, Panel paneltoolbarpanel)
		{
			InitializeComponent();

			suiteStatusBar = suitestatusbar;
			currentLinksView = currentlinkview;
			currentModule = currentmodule;
			currentID = currentid;
			panelToolBarPanel = paneltoolbarpanel;
			if (currentmodule != null)
			{
				// With no module, currentModuleID keeps its default, and that is what the
				// controller gets below.
				currentModuleID = currentmodule.currentModuleID;
			}
			infoPanelController = new KeywordProjectsInfoPanelController(suitestatusbar, currentmodule, projectcharttypeid, currentid);
			// Its Keyword list loads this module's keywords.
			infoPanelController.currentModuleID = currentModuleID;
		}

		#region Initialize
		/// <summary>
		/// Order matters: the filters are placed under the chart-information panel, and
		/// SetButtonsBounds uses the filter panel's right edge and top, so each step needs the one
		/// before it.
		/// </summary>
		public override void InitializePanel(int paneltoolbarheight)
		{
			panelToolBarHeight = paneltoolbarheight;

			InitializeChartInformation();
			InitializeFilters();
			InitializeButtons();
			SetButtonsBounds(0);

			if (infoPanelController != null)
			{
				infoPanelController.LoadComboBox(comboBox);
			}
			SetStatusBar();
		}

		public override void InitializeChartInformation()
		{
			panelChartInformation.Visible = true;
			panelChartInformation.Location = new Point(2, heightMargin);
			InitializeChartTitle();
			// The height is taken from panelLine, which InitializeChartTitle has just placed, so
			// the title must be set up first.
			panelChartInformation.Size = new Size(this.Width - widthMargin * 2, panelLine.Top + panelLine.Height + heightMargin);
			panelChartInformation.BringToFront();
		}

		public override void InitializeChartTitle()
		{
			labelChartTitle.Visible = true;
			labelChartTitle.Location = new Point(widthMargin, heightMargin);
			labelChartTitle.Size = new Size(this.Width - widthMargin * 3, 23);
			SetChartTitle();

			panelLine.Visible = true;
			panelLine.Location = new Point(widthMargin, labelChartTitle.Top + labelChartTitle.Height + heightMargin);
			panelLine.Size = new Size(labelChartTitle.Width, 4);
		}

		public override void InitializeFilters()
		{
			panelFilteringObjects.Visible = true;
			panelFilteringObjects.Location = new Point(2, panelChartInformation.Top + panelChartInformation.Height + heightMargin);

			labelComboBox.Visible = true;
			labelComboBox.Text = "Keyword:";
			labelComboBox.Location = new Point(widthMargin, heightMargin + 2);
			labelComboBox.Size = new Size(60, 23);

			comboBox.Visible = true;
			comboBox.Location = new Point(labelComboBox.Left + labelComboBox.Width + widthMargin, heightMargin);
			comboBox.Size = new Size(200, 21);

			checkBoxShowDeleted.Visible = true;
			checkBoxShowDeleted.Location = new Point(comboBox.Left + comboBox.Width + widthMargin * 2, heightMargin);

			// The filter panel ends one margin past the check box and is as tall as the combo box
			// plus two margins and 4.
			panelFilteringObjects.Size = new Size(checkBoxShowDeleted.Left + checkBoxShowDeleted.Width + widthMargin, comboBox.Height + heightMargin * 2 + 4);
		}

		public override void InitializeButtons()
		{
			buttonAdd.Visible = true;
			buttonEdit.Visible = true;
			buttonDelete.Visible = true;
			panelButtons.Visible = true;
			EnableEditButtons();
		}
		#endregion

		#region Resize
		public override void ResizePanel(int width, int paneltoolbarheight)
		{
			this.Width = width;
			// Math.Max keeps the widths at zero rather than negative when the panel is narrower
			// than its margins.
			panelChartInformation.Width = Math.Max(0, this.Width - widthMargin * 2);
			labelChartTitle.Width = Math.Max(0, panelChartInformation.Width - widthMargin * 2);
			panelLine.Width = labelChartTitle.Width;
			SetButtonsBounds(0);
			// The panel grows to the lower bottom edge of the filter panel and the button panel,
			// plus one margin.
			this.Height = Math.Max(panelFilteringObjects.Top + panelFilteringObjects.Height, panelButtons.Top + panelButtons.Height) + heightMargin;
		}

		public override void SetButtonsBounds(int intLeft)
		{
			// With a margin of 5 and three buttons 75 wide, the buttons go at x = 5, 85 and 165,
			// and left ends at 245, which becomes the button panel's width.
			int left = widthMargin;
			foreach (Button button in new Button[] { buttonAdd, buttonEdit, buttonDelete })
			{
				button.Location = new Point(left, heightMargin);
				left = left + button.Width + widthMargin;
			}
			panelButtons.Size = new Size(left, buttonDelete.Height + heightMargin * 2);
			// The buttons sit at the right edge, but never further left than the end of the filter
			// panel, so on a narrow panel they run past the right edge instead of covering the
			// filters.
			panelButtons.Location = new Point(Math.Max(panelFilteringObjects.Left + panelFilteringObjects.Width, this.ClientSize.Width - panelButtons.Width - widthMargin), panelFilteringObjects.Top);
			panelButtons.BringToFront();
		}
		#endregion

		#region Events
		/// <summary>
		/// Takes the keyword picked and shows its projects.
		/// </summary>
		public override void comboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (comboBox.SelectedItem != null && infoPanelController != null && infoPanelController.parentDataTable != null)
			{
				Keywords keywords = new Keywords();
				// The row is found by the text shown in the combo box. If no row matches, the
				// previous row and currentID stay as they were.
				DataRow row = keywords.Find(infoPanelController.parentDataTable, comboBox.SelectedItem.ToString());
				if (row != null)
				{
					infoPanelController.currentDataRow = row;
					// The id goes to both the panel and the controller, so later Change, Remove
					// and Save work on the same keyword.
					currentID = Convert.ToInt32(row[keywords.FIELD_KEYWORDID].ToString());
					infoPanelController.currentID = currentID;
				}
				keywords = null;
			}

			SetChartTitle();

			if (currentLinksView != null)
			{
				// By the id alone, as the links view filters by nothing else (its ApplyFilter(id,
				// showDeleted) is the base's, which does nothing), as easyFabrics' keyword panel does.
				currentLinksView.ApplyFilter(currentID);
				currentLinksView.Refresh();
			}

			EnableEditButtons();
			SetStatusBar();
		}

		public override void checkBoxShowDeleted_CheckedChanged(object sender, EventArgs e)
		{
			if (currentLinksView != null)
			{
				// Uses the currentID set by the last pick.
				currentLinksView.ApplyFilter(currentID, checkBoxShowDeleted.Checked);
				currentLinksView.Refresh();
			}
		}

		/// <summary>
		/// Adds a keyword of the module; it becomes the one shown.
		/// </summary>
		public override void buttonAdd_Click(object sender, EventArgs e)
		{
			if (infoPanelController == null)
			{
				return;
			}
			// The dialog is owned by this panel, where AddRow on the keyword chart uses mdiParent.
			using (KeywordAddEditItemView keywordAddEditItemView = new KeywordAddEditItemView("Add", currentModuleID, mdiParent, currentModule))
			{
				if (keywordAddEditItemView.ShowDialog(this) == DialogResult.OK)
				{
					Keywords keywords = new Keywords();
					string name = keywordAddEditItemView.textBoxName.Text;
					// If Add fails, nothing changes here and no message is shown.
					if (keywords.Add(infoPanelController.parentDataTable, currentModuleID, name))
					{
						// The controller takes the table that Keywords holds after Add, so later
						// Find, Change, Remove and Save work on it.
						infoPanelController.parentDataTable = keywords.currentDataTable;
						IsDirty = true;
						comboBox.Items.Add(name);
						comboBox.SelectedItem = name;
						// After the pick, whose links view sets the menus by its own state, so
						// File > Save is offered for the keyword added, as on the category chart.
						EnableMenuItems();
					}
					keywords = null;
				}
			}
		}

		/// <summary>
		/// Renames the keyword shown.
		/// </summary>
		public override void buttonEdit_Click(object sender, EventArgs e)
		{
			if (infoPanelController == null || infoPanelController.currentDataRow == null)
			{
				return;
			}
			Keywords keywords = new Keywords();
			using (KeywordAddEditItemView keywordAddEditItemView = new KeywordAddEditItemView("Edit", currentModuleID, mdiParent, currentModule))
			{
				// The dialog opens filled with the name of the picked row.
				keywordAddEditItemView.textBoxName.Text = infoPanelController.currentDataRow[keywords.FIELD_KEYWORDNAME].ToString();
				if (keywordAddEditItemView.ShowDialog(this) == DialogResult.OK)
				{
					string name = keywordAddEditItemView.textBoxName.Text;
					if (keywords.Change(infoPanelController.parentDataTable, currentID, currentModuleID, name))
					{
						IsDirty = true;
						int index = comboBox.SelectedIndex;
						// The name is replaced at the same position, so the pick stays on it and
						// SetChartTitle then shows the new name.
						if (index >= 0)
						{
							comboBox.Items[index] = name;
						}
						SetChartTitle();
						EnableMenuItems();
					}
				}
			}
			keywords = null;
		}

		/// <summary>
		/// Removes the keyword shown, after asking.
		/// </summary>
		public override void buttonDelete_Click(object sender, EventArgs e)
		{
			if (infoPanelController == null || infoPanelController.currentDataRow == null || comboBox.SelectedItem == null)
			{
				return;
			}
			string name = comboBox.SelectedItem.ToString();
			DialogResult result = DisplayMessage("Are you sure you want to delete the keyword " + name + "?", "Confirm Delete", MessageBoxButtons.YesNo);
			if (result == DialogResult.Yes)
			{
				Keywords keywords = new Keywords();
				// The keyword is removed by currentID, not by the name asked about.
				if (keywords.Remove(infoPanelController.parentDataTable, currentID))
				{
					IsDirty = true;
					comboBox.Items.Remove(name);
					// The first keyword left is picked; if none remain, nothing is picked here.
					if (comboBox.Items.Count > 0)
					{
						comboBox.SelectedIndex = 0;
					}
					EnableMenuItems();
				}
				keywords = null;
			}
		}
		#endregion

		#region Status
		private void SetChartTitle()
		{
			// With nothing picked, the title ends in "the keyword " with no name.
			string name = "";
			if (comboBox.SelectedItem != null)
			{
				name = comboBox.SelectedItem.ToString();
			}
			labelChartTitle.Text = "Projects with the keyword " + name;
			this.Text = labelChartTitle.Text;
			// The containing window's caption follows the title too.
			if (this.Parent != null)
			{
				this.Parent.Text = labelChartTitle.Text;
			}
		}

		public override void EnableEditButtons()
		{
			buttonAdd.Enabled = true;
			// Add is always offered; Edit and Delete need a picked keyword.
			buttonEdit.Enabled = (comboBox.SelectedItem != null);
			buttonDelete.Enabled = (comboBox.SelectedItem != null);
		}

		public override void SetStatusBar()
		{
			if (infoPanelController != null)
			{
				infoPanelController.SetStatusBar(comboBox);
			}
		}
		#endregion

		/// <summary>
		/// Writes the keywords; the projects given to them are written by the links view.
		/// </summary>
		public override bool Save()
		{
			// Starts true, so with no controller or no table, Save succeeds and clears IsDirty.
			bool saved = true;
			if (infoPanelController != null && infoPanelController.parentDataTable != null)
			{
				saved = infoPanelController.Save();
			}
			// On a failed save the panel stays dirty.
			if (saved)
			{
				IsDirty = false;
			}
			return saved;
		}
	}
}
