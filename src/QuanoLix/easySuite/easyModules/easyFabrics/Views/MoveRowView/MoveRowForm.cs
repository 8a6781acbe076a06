/*
 * A tool window that moves or copies rows in the grid of whichever chart is in front. Each Move or
 * Copy click looks that grid up again through the shared open-charts manager, turns the entered
 * row number into a zero-based index, and hands the chart title, index and mode to the controller.
 * It then makes that index current, marks the grid dirty and repaints it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.MoveRowController;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyFabrics.Views.DatagridView;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.MoveRowView
{
    /// <summary>
    /// Moves or copies the selected rows of the grid in front to another row number. The window
    /// may stay open while the user moves from chart to chart; it always acts on the chart in
    /// front.
    /// </summary>
    public class MoveRowForm : System.Windows.Forms.Form
    {
        private const string MODULENAME = "MoveRowForm.cs";

        public OpenChartsManager openChartsManager;
        public Form mdiParent;
        public MoveRowFormController moveRowFormController;

        private Label labelMoveTo;
        private NumericUpDown numericUpDownRow;
        private Button buttonMove;
        private Button buttonCopy;
        private Button buttonClose;

        public MoveRowForm(OpenChartsManager openchartsmanager, Form mdiparent)
        {
            openChartsManager = openchartsmanager;
            mdiParent = mdiparent;
            // The controller gets the same manager, so both sides see the same chart in front.
            moveRowFormController = new MoveRowFormController(openchartsmanager);

            InitializeComponent();
        }

        private void InitializeComponent()
        {
            labelMoveTo = new Label();
            numericUpDownRow = new NumericUpDown();
            buttonMove = new Button();
            buttonCopy = new Button();
            buttonClose = new Button();
            SuspendLayout();

            labelMoveTo.Location = new Point(8, 14);
            labelMoveTo.Size = new Size(150, 17);
            labelMoveTo.Text = "Move the selected rows to row:";
            numericUpDownRow.Location = new Point(160, 11);
            numericUpDownRow.Size = new Size(70, 20);
            numericUpDownRow.Minimum = 1;
            numericUpDownRow.Maximum = 100000;
            numericUpDownRow.TabIndex = 0;
            buttonMove.Location = new Point(8, 44);
            buttonMove.Size = new Size(75, 23);
            buttonMove.Text = "&Move";
            buttonMove.TabIndex = 1;
            buttonMove.Click += new EventHandler(buttonMove_Click);
            buttonCopy.Location = new Point(84, 44);
            buttonCopy.Size = new Size(75, 23);
            buttonCopy.Text = "&Copy";
            buttonCopy.TabIndex = 2;
            buttonCopy.Click += new EventHandler(buttonCopy_Click);
            buttonClose.Location = new Point(160, 44);
            buttonClose.Size = new Size(75, 23);
            buttonClose.Text = "Close";
            buttonClose.TabIndex = 3;
            buttonClose.Click += new EventHandler(buttonClose_Click);

            AcceptButton = buttonMove;
            CancelButton = buttonClose;
            ClientSize = new Size(240, 76);
            Controls.Add(labelMoveTo);
            Controls.Add(numericUpDownRow);
            Controls.Add(buttonMove);
            Controls.Add(buttonCopy);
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

            // With no manager or no chart in front the grid stays null, and perform does nothing.
            if ((openChartsManager != null) && (openChartsManager.currentChart != null))
            {
                grid = openChartsManager.currentChart.currentGrid;
            }

            return grid;
        }

        /// <summary>
        /// Moves the grid's selected rows to the row number given (the last row when it is past
        /// the end); the first of them is made current.
        /// </summary>
        private void buttonMove_Click(object sender, EventArgs e)
        {
            perform(true);
        }

        /// <summary>
        /// Inserts copies of the grid's selected rows at the row number given.
        /// </summary>
        private void buttonCopy_Click(object sender, EventArgs e)
        {
            perform(false);
        }

        /// <summary>
        /// True moves the selected rows; false copies them.
        /// </summary>
        private void perform(bool moveRows)
        {
            IDatagridView grid = getGrid();

            // A missing or empty data view is skipped without a message.
            if ((grid != null) && (grid.CurrentDataView != null) && (grid.CurrentDataView.Count > 0))
            {
                // The up-down counts from 1, so one is subtracted, and the index is clamped to the
                // last row; with 5 rows and an entry of 9, this gives Min(8, 4) = 4.
                int to = Math.Min((int)numericUpDownRow.Value - 1, grid.CurrentDataView.Count - 1);
                string chartTitle = openChartsManager.currentChart.currentChartTitle;

                moveRowFormController.PerformMove(chartTitle, to, moveRows);
                // This runs after the move, so it picks a row from the grid's new order.
                moveRowFormController.SetCurrentRow(to, chartTitle);
                grid.IsDirty = true;
                grid.Refresh();
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
