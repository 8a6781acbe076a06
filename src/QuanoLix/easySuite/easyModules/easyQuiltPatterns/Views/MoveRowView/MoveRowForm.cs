using System;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.DatagridView;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.MoveRowView
{
    /// <summary>
    /// Moves the selected row of the grid in front to another row number. The window may stay
    /// open while the user moves from chart to chart; it always acts on the chart in front.
    /// </summary>
    public class MoveRowForm : System.Windows.Forms.Form
    {
        private const string MODULENAME = "MoveRowForm.cs";

        public OpenChartsManager openChartsManager;
        public Form mdiParent;

        private Label labelMoveTo;
        private NumericUpDown numericUpDownRow;
        private Button buttonMove;
        private Button buttonClose;

        public MoveRowForm(OpenChartsManager openchartsmanager, Form mdiparent)
        {
            openChartsManager = openchartsmanager;
            mdiParent = mdiparent;

            InitializeComponent();
        }

        private void InitializeComponent()
        {
            labelMoveTo = new Label();
            numericUpDownRow = new NumericUpDown();
            buttonMove = new Button();
            buttonClose = new Button();
            SuspendLayout();

            labelMoveTo.Location = new Point(8, 14);
            labelMoveTo.Size = new Size(150, 17);
            labelMoveTo.Text = "Move the selected row to row:";
            numericUpDownRow.Location = new Point(160, 11);
            numericUpDownRow.Size = new Size(70, 20);
            numericUpDownRow.Minimum = 1;
            numericUpDownRow.Maximum = 100000;
            numericUpDownRow.TabIndex = 0;
            buttonMove.Location = new Point(74, 44);
            buttonMove.Size = new Size(75, 23);
            buttonMove.Text = "&Move";
            buttonMove.TabIndex = 1;
            buttonMove.Click += new EventHandler(buttonMove_Click);
            buttonClose.Location = new Point(155, 44);
            buttonClose.Size = new Size(75, 23);
            buttonClose.Text = "Close";
            buttonClose.TabIndex = 2;
            buttonClose.Click += new EventHandler(buttonClose_Click);

            AcceptButton = buttonMove;
            CancelButton = buttonClose;
            ClientSize = new Size(240, 76);
            Controls.Add(labelMoveTo);
            Controls.Add(numericUpDownRow);
            Controls.Add(buttonMove);
            Controls.Add(buttonClose);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "MoveRowForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Move Rows";
            ResumeLayout(false);
        }

        private IDatagridView getGrid()
        {
            IDatagridView grid = null;

            if ((openChartsManager != null) && (openChartsManager.currentChart != null))
            {
                grid = openChartsManager.currentChart.currentGrid;
            }

            return grid;
        }

        /// <summary>
        /// Moves the grid's selected row to the row number given (the last row when it is past the
        /// end) and keeps it selected.
        /// </summary>
        private void buttonMove_Click(object sender, EventArgs e)
        {
            IDatagridView grid = getGrid();

            if ((grid != null) && (grid.CurrentDataView != null) && (grid.CurrentDataView.Count > 0))
            {
                int from = grid.CurrentRowIndex;
                int to = Math.Min((int)numericUpDownRow.Value - 1, grid.CurrentDataView.Count - 1);

                if ((from >= 0) && (from != to))
                {
                    // The grid's MoveRow puts a row moved down before the row index given, so
                    // the index after the chosen row is given.
                    grid.MoveRow(from, (to > from) ? to + 1 : to);
                    grid.SetCurrentRow(to);
                    grid.IsDirty = true;
                    grid.Refresh();
                }
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
