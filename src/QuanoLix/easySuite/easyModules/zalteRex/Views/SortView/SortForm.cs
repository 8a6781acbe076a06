/*
 * Sorts the chart's current grid by one or two columns chosen by heading. Load fills both lists
 * from the grid's visible column styles. OK maps each chosen heading back to its column's
 * MappingName and builds a DataView sort expression. It then applies that expression to the grid's
 * view, keeps a copy in the grid's sort field and repaints.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.zalteRex.Views.ChartView;

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.SortView
{
	/// <summary>
	/// Sorts the current chart's grid by up to two of its columns, each ascending or descending.
	/// </summary>
	public class SortForm : System.Windows.Forms.Form
	{
		private const string MODULENAME = "SortForm.cs";

		public IChartView currentChart;
		public Form mdiParent;
		public easyModule currentModule;

		public Label labelSortBy;
		public ComboBox comboBoxSortBy;
		public CheckBox checkBoxDescending;
		public Label labelThenBy;
		public ComboBox comboBoxThenBy;
		public CheckBox checkBoxThenDescending;
		public Button buttonOK;
		public Button buttonCancel;

		public SortForm(IChartView currentchart, Form mdiparent, easyModule currentmodule)
		{
			currentChart = currentchart;
			mdiParent = mdiparent;
			currentModule = currentmodule;
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SortForm));
			this.labelSortBy = new Label();
			this.comboBoxSortBy = new ComboBox();
			this.checkBoxDescending = new CheckBox();
			this.labelThenBy = new Label();
			this.comboBoxThenBy = new ComboBox();
			this.checkBoxThenDescending = new CheckBox();
			this.buttonOK = new Button();
			this.buttonCancel = new Button();
			this.SuspendLayout();

			this.labelSortBy.Location = new Point(8, 12);
			this.labelSortBy.Size = new Size(60, 17);
			this.labelSortBy.Text = "Sort by:";
			this.comboBoxSortBy.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxSortBy.Location = new Point(72, 10);
			this.comboBoxSortBy.Size = new Size(180, 21);
			this.checkBoxDescending.Location = new Point(260, 10);
			this.checkBoxDescending.Size = new Size(100, 21);
			this.checkBoxDescending.Text = "Descending";

			this.labelThenBy.Location = new Point(8, 42);
			this.labelThenBy.Size = new Size(60, 17);
			this.labelThenBy.Text = "Then by:";
			this.comboBoxThenBy.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxThenBy.Location = new Point(72, 40);
			this.comboBoxThenBy.Size = new Size(180, 21);
			this.checkBoxThenDescending.Location = new Point(260, 40);
			this.checkBoxThenDescending.Size = new Size(100, 21);
			this.checkBoxThenDescending.Text = "Descending";

			this.buttonOK.Location = new Point(204, 76);
			this.buttonOK.Size = new Size(75, 23);
			this.buttonOK.Text = "&OK";
			this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Location = new Point(285, 76);
			this.buttonCancel.Size = new Size(75, 23);
			this.buttonCancel.Text = "&Cancel";

			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(368, 108);
			this.Controls.AddRange(new Control[] { this.labelSortBy, this.comboBoxSortBy, this.checkBoxDescending, this.labelThenBy, this.comboBoxThenBy, this.checkBoxThenDescending, this.buttonOK, this.buttonCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SortForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Sort";
			this.Load += new EventHandler(this.SortForm_Load);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Lists the grid's visible columns by their headings.
		/// </summary>
		private void SortForm_Load(object sender, EventArgs e)
		{
			// The blank first entry means no second key. It goes in before the columns, so index 0
			// is always valid below.
			comboBoxThenBy.Items.Add("");
			if (currentChart != null && currentChart.currentGrid != null && currentChart.currentGrid.dgTableStyle != null)
			{
				foreach (DataGridColumnStyle columnStyle in currentChart.currentGrid.dgTableStyle.GridColumnStyles)
				{
					// Columns of zero width are hidden in the grid and are not offered.
					if (columnStyle.Width > 0)
					{
						comboBoxSortBy.Items.Add(columnStyle.HeaderText);
						comboBoxThenBy.Items.Add(columnStyle.HeaderText);
					}
				}
			}
			// With no visible columns, Sort by stays unselected, and OK then closes without
			// sorting.
			if (comboBoxSortBy.Items.Count > 0)
			{
				comboBoxSortBy.SelectedIndex = 0;
			}
			comboBoxThenBy.SelectedIndex = 0;
		}

		/// <summary>
		/// Searches every column style, hidden ones too. With repeated headings the first match
		/// wins, and "" is returned when none matches.
		/// </summary>
		private string GetMappingName(string headerText)
		{
			foreach (DataGridColumnStyle columnStyle in currentChart.currentGrid.dgTableStyle.GridColumnStyles)
			{
				if (columnStyle.HeaderText == headerText)
				{
					return columnStyle.MappingName;
				}
			}
			return "";
		}

		/// <summary>
		/// Sorts the grid's view by the columns picked.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			if (currentChart != null && currentChart.currentGrid != null && currentChart.currentGrid.CurrentDataView != null && comboBoxSortBy.SelectedItem != null)
			{
				// Example: a heading mapped to PROJECTNAME with Descending checked and Then by
				// blank gives "[PROJECTNAME] DESC". Brackets keep names with spaces valid in a
				// DataView sort.
				string sort = "[" + GetMappingName(comboBoxSortBy.SelectedItem.ToString()) + "]" + (checkBoxDescending.Checked ? " DESC" : " ASC");
				if (comboBoxThenBy.SelectedItem != null && comboBoxThenBy.SelectedItem.ToString() != "")
				{
					sort += ", [" + GetMappingName(comboBoxThenBy.SelectedItem.ToString()) + "]" + (checkBoxThenDescending.Checked ? " DESC" : " ASC");
				}
				currentChart.currentGrid.CurrentDataView.Sort = sort;
				currentChart.currentGrid.sort = sort;
				currentChart.currentGrid.Refresh();
			}
			// The result is OK even when no sort was applied.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
