/*
 * Shows a small dialog that asks for a row number and moves the selected rows of the open chart's
 * grid to that position. The OK handler finds the grid through the open charts manager and first
 * checks that it has a row number column distinct from the id. It then splits the view's rows into
 * selected and other rows, inserts the selected block, numbers every row again from 1 and sorts
 * the view by that column.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyEmbFile.Views.DatagridView;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Views.MoveRowView
{
	/// <summary>
	/// Moves the selected rows of the current chart's grid to another row number. Only a grid
	/// whose table numbers its rows (a row number column apart from its id) keeps an order rows
	/// can be moved in.
	/// </summary>
	public class MoveRowForm : System.Windows.Forms.Form
	{
		private const string MODULENAME = "MoveRowForm.cs";

		public OpenChartsManager openChartsManager;
		public Form mdiParent;

		private NumericUpDown numericUpDownRowNumber;
		private Button buttonOK;
		private Button buttonCancel;

		public MoveRowForm(OpenChartsManager openchartsmanager, Form mdiparent)
		{
			openChartsManager = openchartsmanager;
			mdiParent = mdiparent;
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();

			Label labelRowNumber = new Label();
			labelRowNumber.Text = "Move the selected rows to row:";
			labelRowNumber.Location = new Point(8, 12);
			labelRowNumber.Size = new Size(176, 17);

			numericUpDownRowNumber = new NumericUpDown();
			numericUpDownRowNumber.Location = new Point(188, 10);
			numericUpDownRowNumber.Size = new Size(64, 20);
			numericUpDownRowNumber.Minimum = 1;
			numericUpDownRowNumber.Maximum = 100000;

			buttonOK = new Button();
			buttonOK.Text = "&OK";
			buttonOK.Location = new Point(96, 44);
			buttonOK.Click += new EventHandler(buttonOK_Click);
			buttonCancel = new Button();
			buttonCancel.Text = "&Cancel";
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Location = new Point(176, 44);
			buttonCancel.Click += new EventHandler(buttonCancel_Click);

			this.Controls.Add(labelRowNumber);
			this.Controls.Add(numericUpDownRowNumber);
			this.Controls.Add(buttonOK);
			this.Controls.Add(buttonCancel);

			this.AcceptButton = buttonOK;
			this.CancelButton = buttonCancel;
			this.ClientSize = new Size(260, 76);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Move Rows";
			this.ResumeLayout(false);
		}

		private IDatagridView GetCurrentGrid()
		{
			IDatagridView grid = null;
			// Returns null when no manager or chart is open, which the OK handler reports as
			// unmovable.
			if (openChartsManager != null && openChartsManager.currentChart != null)
			{
				grid = openChartsManager.currentChart.currentGrid;
			}
			return grid;
		}

		/// <summary>
		/// Renumbers the grid's rows so the selected ones come at the row number asked for, in
		/// their order, and the others keep theirs around them.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			IDatagridView grid = GetCurrentGrid();
			if (grid == null || grid.CurrentDataView == null || grid.dataTable == null
				|| grid.COLUMNNAME_ROWID == "" || grid.COLUMNNAME_ROWID == grid.COLUMNNAME_ID
				|| !grid.dataTable.Columns.Contains(grid.COLUMNNAME_ROWID))
			{
				CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
				commonFormFunctions.MsgBox(this, "The rows of this chart are kept in order by their names, so they cannot be moved.", "Move Rows", MessageBoxButtons.OK);
				commonFormFunctions = null;
				return;
			}

			// Refreshes currentSelectedRowIndexes, which are positions in CurrentDataView, before
			// the rows are split.
			grid.setCurrentSelectedRows();
			List<DataRow> moved = new List<DataRow>();
			List<DataRow> others = new List<DataRow>();
			for (int i = 0; i < grid.CurrentDataView.Count; i++)
			{
				if (Array.IndexOf(grid.currentSelectedRowIndexes, i) >= 0)
				{
					moved.Add(grid.CurrentDataView[i].Row);
				}
				else
				{
					others.Add(grid.CurrentDataView[i].Row);
				}
			}

			// The number entered counts from 1, and a number past the end puts the moved rows
			// last. For example, 5 rows with 2 selected and a target of 10 give min(9, 3) = 3, so
			// the moved rows follow the other three.
			int position = Math.Min((int)numericUpDownRowNumber.Value - 1, others.Count);
			others.InsertRange(position, moved);
			for (int i = 0; i < others.Count; i++)
			{
				// Numbering runs from 1 in the new list order, so the sort below shows that order.
				others[i][grid.COLUMNNAME_ROWID] = i + 1;
			}
			grid.CurrentDataView.Sort = grid.COLUMNNAME_ROWID;
			grid.IsDirty = true;

			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}
	}
}
