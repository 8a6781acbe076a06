/*
 * Lets the user rename and resize the current chart's grid columns, then applies the result and
 * saves it. On load, each column style's heading and width are copied into two parallel arrays,
 * and the list shows the columns' mapping names. Selecting a list entry fills the edit controls
 * from the arrays, and edits are written back into the arrays at the selected index. Only OK
 * copies the arrays onto the column styles and calls SaveColumnData; Cancel closes without
 * touching the grid.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.ChartView;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.CustomizeColumnsView
{
	/// <summary>
	/// Changes the heading and width of the current chart's grid columns (a width of 0 hides a
	/// column), and keeps them as the chart type's column settings.
	/// </summary>
	public class CustomizeColumnsForm : System.Windows.Forms.Form
	{
		private const string MODULENAME = "CustomizeColumnsForm.cs";

		public IChartView currentChart;
		public Form mdiParent;
		public ErrorLogger errorLogger = new ErrorLogger();

		private ListBox listBoxColumns;
		private TextBox textBoxHeaderText;
		private NumericUpDown numericUpDownWidth;
		private Button buttonOK;
		private Button buttonCancel;

		/// <summary>
		/// Parallel to the list's items: index i holds the pending heading and width of column
		/// style i. Both stay empty when Load finds no grid.
		/// </summary>
		private string[] headerTexts = new string[0];
		private int[] widths = new int[0];
		/// <summary>
		/// True while the selection handler fills the controls. Without it, setting the heading
		/// would fire column_Changed and store the previous column's width under the newly selected
		/// column.
		/// </summary>
		private bool isLoading = false;

		public CustomizeColumnsForm(IChartView currentchart, Form mdiparent)
		{
			currentChart = currentchart;
			mdiParent = mdiparent;
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();

			listBoxColumns = new ListBox();
			listBoxColumns.Location = new Point(8, 8);
			listBoxColumns.Size = new Size(160, 160);
			listBoxColumns.SelectedIndexChanged += new EventHandler(listBoxColumns_SelectedIndexChanged);

			Label labelHeaderText = new Label();
			labelHeaderText.Text = "Heading:";
			labelHeaderText.Location = new Point(176, 10);
			labelHeaderText.Size = new Size(56, 17);
			textBoxHeaderText = new TextBox();
			textBoxHeaderText.Location = new Point(236, 8);
			textBoxHeaderText.Size = new Size(120, 20);
			textBoxHeaderText.TextChanged += new EventHandler(column_Changed);

			Label labelWidth = new Label();
			labelWidth.Text = "Width:";
			labelWidth.Location = new Point(176, 38);
			labelWidth.Size = new Size(56, 17);
			numericUpDownWidth = new NumericUpDown();
			numericUpDownWidth.Location = new Point(236, 36);
			numericUpDownWidth.Size = new Size(72, 20);
			numericUpDownWidth.Maximum = 2000;
			numericUpDownWidth.ValueChanged += new EventHandler(column_Changed);

			buttonOK = new Button();
			buttonOK.Text = "&OK";
			buttonOK.Location = new Point(200, 176);
			buttonOK.Click += new EventHandler(buttonOK_Click);
			buttonCancel = new Button();
			buttonCancel.Text = "&Cancel";
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Location = new Point(280, 176);

			this.Controls.Add(listBoxColumns);
			this.Controls.Add(labelHeaderText);
			this.Controls.Add(textBoxHeaderText);
			this.Controls.Add(labelWidth);
			this.Controls.Add(numericUpDownWidth);
			this.Controls.Add(buttonOK);
			this.Controls.Add(buttonCancel);

			this.AcceptButton = buttonOK;
			this.CancelButton = buttonCancel;
			this.ClientSize = new Size(364, 208);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Customize Columns";
			this.Load += new EventHandler(CustomizeColumnsForm_Load);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Lists the grid's columns with their headings and widths as they are.
		/// </summary>
		private void CustomizeColumnsForm_Load(object sender, EventArgs e)
		{
			if (currentChart != null && currentChart.currentGrid != null)
			{
				GridColumnStylesCollection columnStyles = currentChart.currentGrid.dgTableStyle.GridColumnStyles;
				headerTexts = new string[columnStyles.Count];
				widths = new int[columnStyles.Count];
				for (int i = 0; i < columnStyles.Count; i++)
				{
					headerTexts[i] = columnStyles[i].HeaderText;
					widths[i] = columnStyles[i].Width;
					listBoxColumns.Items.Add(columnStyles[i].MappingName);
				}
				if (listBoxColumns.Items.Count > 0)
				{
					listBoxColumns.SelectedIndex = 0;
				}
			}
		}

		private void listBoxColumns_SelectedIndexChanged(object sender, EventArgs e)
		{
			int index = listBoxColumns.SelectedIndex;
			if (index >= 0)
			{
				isLoading = true;
				textBoxHeaderText.Text = headerTexts[index];
				// Shows the width clamped to 0..2000, so a stored width of 2500 appears as 2000.
				// The array keeps 2500 unless the user then edits the width.
				numericUpDownWidth.Value = Math.Min(Math.Max(widths[index], 0), (int)numericUpDownWidth.Maximum);
				isLoading = false;
			}
		}

		private void column_Changed(object sender, EventArgs e)
		{
			int index = listBoxColumns.SelectedIndex;
			if (!isLoading && index >= 0)
			{
				headerTexts[index] = textBoxHeaderText.Text;
				widths[index] = (int)numericUpDownWidth.Value;
			}
		}

		/// <summary>
		/// Applies the headings and widths to the grid and saves them as the chart type's columns.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			if (currentChart != null && currentChart.currentGrid != null)
			{
				GridColumnStylesCollection columnStyles = currentChart.currentGrid.dgTableStyle.GridColumnStyles;
				// Bounded by both lengths, so empty arrays (no grid when the form loaded) apply
				// nothing.
				for (int i = 0; i < columnStyles.Count && i < headerTexts.Length; i++)
				{
					columnStyles[i].HeaderText = headerTexts[i];
					columnStyles[i].Width = widths[i];
				}
				try
				{
					currentChart.SaveColumnData();
				}
				catch (Exception ex)
				{
					// A failed save is only logged; the new headings and widths are already on the
					// grid and the dialog still closes with OK.
					errorLogger.LogError(MODULENAME, "buttonOK_Click()", ex.Message, ex.StackTrace, ex);
				}
			}

			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
