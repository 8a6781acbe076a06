/*
 * Lets the user show, hide and resize the current chart's grid columns on a private copy of their
 * widths, then writes that copy back to the grid's live table style on OK. Load fills the widths
 * array and the checked list in the same order as the column styles, so one index means the same
 * column in both. The check boxes and the number box then edit only that array. OK applies it and
 * calls the chart's SaveColumnData, while Cancel closes without touching the styles.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.zalteRex.Views.ChartView;

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.CustomizeColumnsView
{
	/// <summary>
	/// Chooses which of the current chart's grid columns are shown and how wide they are; the
	/// choice is kept in the chart's column settings.
	/// </summary>
	public class CustomizeColumnsForm : System.Windows.Forms.Form
	{
		private const string MODULENAME = "CustomizeColumnsForm.cs";

		/// <summary>
		/// A column shown again after being hidden takes this width.
		/// </summary>
		private const int defaultColumnWidth = 100;

		public IChartView currentChart;
		public Form mdiParent;

		public CheckedListBox checkedListBoxColumns;
		public Label labelWidth;
		public NumericUpDown numericUpDownWidth;
		public Button buttonOK;
		public Button buttonCancel;

		private int[] widths = new int[0];

		public CustomizeColumnsForm(IChartView currentchart, Form mdiparent)
		{
			currentChart = currentchart;
			mdiParent = mdiparent;
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomizeColumnsForm));
			this.checkedListBoxColumns = new CheckedListBox();
			this.labelWidth = new Label();
			this.numericUpDownWidth = new NumericUpDown();
			this.buttonOK = new Button();
			this.buttonCancel = new Button();
			this.SuspendLayout();

			this.checkedListBoxColumns.CheckOnClick = true;
			this.checkedListBoxColumns.Location = new Point(8, 8);
			this.checkedListBoxColumns.Size = new Size(220, 184);
			this.checkedListBoxColumns.SelectedIndexChanged += new EventHandler(this.checkedListBoxColumns_SelectedIndexChanged);
			this.checkedListBoxColumns.ItemCheck += new ItemCheckEventHandler(this.checkedListBoxColumns_ItemCheck);
			this.labelWidth.Location = new Point(236, 10);
			this.labelWidth.Size = new Size(50, 17);
			this.labelWidth.Text = "Width:";
			this.numericUpDownWidth.Location = new Point(236, 30);
			this.numericUpDownWidth.Size = new Size(70, 20);
			this.numericUpDownWidth.Maximum = 2000;
			this.numericUpDownWidth.ValueChanged += new EventHandler(this.numericUpDownWidth_ValueChanged);
			this.buttonOK.Location = new Point(236, 140);
			this.buttonOK.Size = new Size(75, 23);
			this.buttonOK.Text = "&OK";
			this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Location = new Point(236, 169);
			this.buttonCancel.Size = new Size(75, 23);
			this.buttonCancel.Text = "&Cancel";

			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(320, 200);
			this.Controls.AddRange(new Control[] { this.checkedListBoxColumns, this.labelWidth, this.numericUpDownWidth, this.buttonOK, this.buttonCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CustomizeColumnsForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Customize Columns";
			this.Load += new EventHandler(this.CustomizeColumnsForm_Load);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Returns null when there is no chart, grid or table style; the form then lists no columns
		/// and OK only closes it.
		/// </summary>
		private GridColumnStylesCollection GetColumnStyles()
		{
			if (currentChart != null && currentChart.currentGrid != null && currentChart.currentGrid.dgTableStyle != null)
			{
				return currentChart.currentGrid.dgTableStyle.GridColumnStyles;
			}
			return null;
		}

		/// <summary>
		/// Lists the grid's columns, checked when they are shown.
		/// </summary>
		private void CustomizeColumnsForm_Load(object sender, EventArgs e)
		{
			GridColumnStylesCollection columnStyles = GetColumnStyles();
			if (columnStyles != null)
			{
				widths = new int[columnStyles.Count];
				for (int i = 0; i < columnStyles.Count; i++)
				{
					widths[i] = columnStyles[i].Width;
					// A width of 0 is how a hidden column is stored, so such a column starts
					// unchecked.
					checkedListBoxColumns.Items.Add(columnStyles[i].HeaderText, columnStyles[i].Width > 0);
				}
			}
			if (checkedListBoxColumns.Items.Count > 0)
			{
				// Selecting the first item raises SelectedIndexChanged, which puts that column's
				// width in the number box.
				checkedListBoxColumns.SelectedIndex = 0;
			}
		}

		private void checkedListBoxColumns_SelectedIndexChanged(object sender, EventArgs e)
		{
			int index = checkedListBoxColumns.SelectedIndex;
			if (index >= 0 && index < widths.Length)
			{
				// The number box throws for values above its Maximum of 2000, so the shown value
				// is capped. If the capping changes the box's value, ValueChanged fires and writes
				// 2000 back into widths.
				numericUpDownWidth.Value = Math.Min(numericUpDownWidth.Maximum, widths[index]);
			}
		}

		private void checkedListBoxColumns_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			if (e.Index < widths.Length)
			{
				// ItemCheck fires before the check state changes, so NewValue is the state about
				// to be set.
				if (e.NewValue == CheckState.Unchecked)
				{
					widths[e.Index] = 0;
				}
				else if (widths[e.Index] == 0)
				{
					widths[e.Index] = defaultColumnWidth;
				}
				if (e.Index == checkedListBoxColumns.SelectedIndex)
				{
					numericUpDownWidth.Value = widths[e.Index];
				}
			}
		}

		private void numericUpDownWidth_ValueChanged(object sender, EventArgs e)
		{
			int index = checkedListBoxColumns.SelectedIndex;
			if (index >= 0 && index < widths.Length)
			{
				// Typing 0 here hides the column on OK but leaves its box checked.
				widths[index] = Convert.ToInt32(numericUpDownWidth.Value);
			}
		}

		/// <summary>
		/// Gives the columns their widths and keeps them with the chart's columns.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			GridColumnStylesCollection columnStyles = GetColumnStyles();
			if (columnStyles != null)
			{
				// The loop stops at the shorter of the two lengths, so a style count that differs
				// from the copy made at Load causes no index error.
				for (int i = 0; i < columnStyles.Count && i < widths.Length; i++)
				{
					columnStyles[i].Width = widths[i];
				}
				currentChart.SaveColumnData();
			}
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
