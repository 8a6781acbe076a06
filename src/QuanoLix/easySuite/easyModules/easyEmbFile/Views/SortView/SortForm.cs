/*
 * Builds a three-level sort dialog for a chart's grid and applies the result as the sort
 * expression of the grid's DataView. On load, each level's box gets a (none) entry followed by the
 * grid's visible columns. On OK, each level with a column adds one key in level order, and the
 * chart is marked dirty once the view accepts the expression.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.ChartView;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.SortView
{
	/// <summary>
	/// Sorts the current chart's grid by up to three of its columns, each up or down.
	/// </summary>
	public class SortForm : System.Windows.Forms.Form
	{
		private const string MODULENAME = "SortForm.cs";

		public IChartView currentChart = null;
		public Form mdiParent = null;
		public easyModule currentModule;
		public ErrorLogger errorLogger = new ErrorLogger();

		/// <summary>
		/// Each level keeps only its descending button. Its ascending twin sits in the same group
		/// box, so an unchecked descending button means ascending.
		/// </summary>
		private ComboBox[] comboBoxColumns = new ComboBox[3];
		private RadioButton[] radioButtonsDescending = new RadioButton[3];
		private Button buttonOK;
		private Button buttonCancel;

		public SortForm(IChartView currentchart, Form mdiparent, easyModule currentmodule)
		{
			currentChart = currentchart;
			mdiParent = mdiparent;
			currentModule = currentmodule;
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			string[] captions = { "Sort by", "Then by", "Then by" };
			this.SuspendLayout();
			for (int i = 0; i < 3; i++)
			{
				GroupBox groupBox = new GroupBox();
				groupBox.Text = captions[i];
				groupBox.Location = new Point(8, 8 + i * 64);
				groupBox.Size = new Size(280, 56);

				comboBoxColumns[i] = new ComboBox();
				comboBoxColumns[i].DropDownStyle = ComboBoxStyle.DropDownList;
				comboBoxColumns[i].Location = new Point(8, 22);
				comboBoxColumns[i].Size = new Size(160, 21);

				RadioButton radioButtonAscending = new RadioButton();
				radioButtonAscending.Text = "Ascending";
				radioButtonAscending.Checked = true;
				radioButtonAscending.Location = new Point(176, 12);
				radioButtonAscending.Size = new Size(96, 18);

				radioButtonsDescending[i] = new RadioButton();
				radioButtonsDescending[i].Text = "Descending";
				radioButtonsDescending[i].Location = new Point(176, 32);
				radioButtonsDescending[i].Size = new Size(96, 18);

				groupBox.Controls.Add(comboBoxColumns[i]);
				groupBox.Controls.Add(radioButtonAscending);
				groupBox.Controls.Add(radioButtonsDescending[i]);
				this.Controls.Add(groupBox);
			}

			buttonOK = new Button();
			buttonOK.Text = "&OK";
			buttonOK.Location = new Point(132, 204);
			buttonOK.Click += new EventHandler(buttonOK_Click);
			buttonCancel = new Button();
			buttonCancel.Text = "&Cancel";
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Location = new Point(212, 204);
			this.Controls.Add(buttonOK);
			this.Controls.Add(buttonCancel);

			this.AcceptButton = buttonOK;
			this.CancelButton = buttonCancel;
			this.ClientSize = new Size(296, 236);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Sort";
			this.Load += new EventHandler(SortForm_Load);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Offers the grid's visible columns, by heading; the first box starts on the first one.
		/// </summary>
		private void SortForm_Load(object sender, EventArgs e)
		{
			for (int i = 0; i < 3; i++)
			{
				comboBoxColumns[i].Items.Add("(none)");
			}
			if (currentChart != null && currentChart.currentGrid != null)
			{
				foreach (DataGridColumnStyle columnStyle in currentChart.currentGrid.dgTableStyle.GridColumnStyles)
				{
					// Columns of width zero are hidden in the grid and are not offered.
					if (columnStyle.Width > 0)
					{
						for (int i = 0; i < 3; i++)
						{
							comboBoxColumns[i].Items.Add(new ColumnItem(columnStyle));
						}
					}
				}
			}
			for (int i = 0; i < 3; i++)
			{
				// The first level starts on the first visible column and the others on (none);
				// with no columns, all three stay on (none).
				comboBoxColumns[i].SelectedIndex = (i == 0 && comboBoxColumns[i].Items.Count > 1) ? 1 : 0;
			}
		}

		/// <summary>
		/// Sorts the grid's rows by the chosen columns and marks the chart changed.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			string sort = "";
			for (int i = 0; i < 3; i++)
			{
				// (none) is a plain string, so the cast gives null and that level is skipped. E.g.
				// Name descending, (none), Size ascending gives [Name] DESC, [Size] ASC.
				ColumnItem columnItem = comboBoxColumns[i].SelectedItem as ColumnItem;
				if (columnItem != null)
				{
					sort += ((sort == "") ? "" : ", ") + "[" + columnItem.columnStyle.MappingName + "]" + (radioButtonsDescending[i].Checked ? " DESC" : " ASC");
				}
			}

			// With no column chosen, the view's current sort is left alone. A rejected expression
			// is logged and leaves IsDirty unchanged, and the dialog still closes with OK.
			if (sort != "" && currentChart != null && currentChart.currentGrid != null && currentChart.currentGrid.CurrentDataView != null)
			{
				try
				{
					currentChart.currentGrid.CurrentDataView.Sort = sort;
					currentChart.IsDirty = true;
				}
				catch (Exception ex)
				{
					errorLogger.LogError(MODULENAME, "buttonOK_Click()", ex.Message + Environment.NewLine + "sort = " + sort, ex.StackTrace, ex);
				}
			}

			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// A column offered in the boxes, shown by its heading.
		/// </summary>
		private class ColumnItem
		{
			public DataGridColumnStyle columnStyle;

			public ColumnItem(DataGridColumnStyle columnstyle)
			{
				columnStyle = columnstyle;
			}

			public override string ToString()
			{
				// The combo boxes show this text, and an empty heading falls back to the column's
				// mapping name.
				return (columnStyle.HeaderText != "") ? columnStyle.HeaderText : columnStyle.MappingName;
			}
		}
	}
}
