/*
 * Lets the user move one row of the current chart's grid, choosing 1-based source and target
 * numbers. On load, both spinners are limited to the grid's row count and preset to the current
 * row. Move turns them into 0-based indexes for the grid's MoveRow and sets the chart's dirty
 * flags. The form stays open after a move, so several moves can be made before closing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.zalteRex.Controllers.OpenChartsController;

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.MoveRowView
{
	/// <summary>
	/// Moves a row of the current chart's grid to another place: the row numbers count from 1 in
	/// the order the grid shows them.
	/// </summary>
	public class MoveRowForm : System.Windows.Forms.Form
	{
		private const string MODULENAME = "MoveRowForm.cs";

		public OpenChartsManager openChartsManager;
		public Form mdiParent;

		public Label labelFrom;
		public NumericUpDown numericUpDownFrom;
		public Label labelTo;
		public NumericUpDown numericUpDownTo;
		public Button buttonMove;
		public Button buttonClose;

		public MoveRowForm(OpenChartsManager openchartsmanager, Form mdiparent)
		{
			openChartsManager = openchartsmanager;
			mdiParent = mdiparent;
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MoveRowForm));
			this.labelFrom = new Label();
			this.numericUpDownFrom = new NumericUpDown();
			this.labelTo = new Label();
			this.numericUpDownTo = new NumericUpDown();
			this.buttonMove = new Button();
			this.buttonClose = new Button();
			this.SuspendLayout();

			this.labelFrom.Location = new Point(8, 12);
			this.labelFrom.Size = new Size(80, 17);
			this.labelFrom.Text = "Move row:";
			this.numericUpDownFrom.Location = new Point(92, 10);
			this.numericUpDownFrom.Size = new Size(70, 20);
			this.numericUpDownFrom.Minimum = 1;
			this.labelTo.Location = new Point(8, 40);
			this.labelTo.Size = new Size(80, 17);
			this.labelTo.Text = "To row:";
			this.numericUpDownTo.Location = new Point(92, 38);
			this.numericUpDownTo.Size = new Size(70, 20);
			this.numericUpDownTo.Minimum = 1;
			this.buttonMove.Location = new Point(8, 70);
			this.buttonMove.Size = new Size(75, 23);
			this.buttonMove.Text = "&Move";
			this.buttonMove.Click += new EventHandler(this.buttonMove_Click);
			this.buttonClose.DialogResult = DialogResult.Cancel;
			this.buttonClose.Location = new Point(89, 70);
			this.buttonClose.Size = new Size(75, 23);
			this.buttonClose.Text = "&Close";
			this.buttonClose.Click += new EventHandler(this.buttonClose_Click);

			this.AcceptButton = this.buttonMove;
			this.CancelButton = this.buttonClose;
			this.ClientSize = new Size(172, 102);
			this.Controls.AddRange(new Control[] { this.labelFrom, this.numericUpDownFrom, this.labelTo, this.numericUpDownTo, this.buttonMove, this.buttonClose });
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.Name = "MoveRowForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Move Rows";
			this.Load += new EventHandler(this.MoveRowForm_Load);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The row numbers run to the number of rows the grid shows; the current row is the one
		/// offered to move.
		/// </summary>
		private void MoveRowForm_Load(object sender, EventArgs e)
		{
			int rowCount = 1;
			int currentRow = 1;
			if (openChartsManager != null && openChartsManager.currentChart != null && openChartsManager.currentChart.currentGrid != null)
			{
				if (openChartsManager.currentChart.currentGrid.CurrentDataView != null)
				{
					// Held to at least 1 so an empty view still leaves the range 1 to 1.
					rowCount = Math.Max(1, openChartsManager.currentChart.currentGrid.CurrentDataView.Count);
				}
				// A current row index of -1 gives 0, which becomes row 1.
				currentRow = Math.Max(1, openChartsManager.currentChart.currentGrid.CurrentRowIndex + 1);
			}
			numericUpDownFrom.Maximum = rowCount;
			numericUpDownTo.Maximum = rowCount;
			// Clamped because Value may not exceed Maximum; current row 7 with 5 rows selects 5.
			numericUpDownFrom.Value = Math.Min(currentRow, rowCount);
			numericUpDownTo.Value = Math.Min(currentRow, rowCount);
		}

		private void buttonMove_Click(object sender, EventArgs e)
		{
			if (openChartsManager != null && openChartsManager.currentChart != null && openChartsManager.currentChart.currentGrid != null)
			{
				// Moving row 3 to row 1 calls MoveRow(2, 0).
				openChartsManager.currentChart.currentGrid.MoveRow(Convert.ToInt32(numericUpDownFrom.Value) - 1, Convert.ToInt32(numericUpDownTo.Value) - 1);
				openChartsManager.currentChart.setAllDirtyFlag(true);
			}
		}

		private void buttonClose_Click(object sender, EventArgs e)
		{
			this.Close();
		}
	}
}
