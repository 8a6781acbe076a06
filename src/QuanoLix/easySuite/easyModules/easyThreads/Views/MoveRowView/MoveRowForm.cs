/*
 * Copies or moves rows through MoveRowFormController. Form_Load fills the combo box and
 * listedCharts side by side, so the index of an entry also finds its chart. Choosing an entry
 * passes that chart to the controller and limits the row box to the chart's row count. OK turns
 * the one-based row shown into a zero-based index, asks the controller to copy or move and then to
 * select that row, and marks the current chart changed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.MoveRowController;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.MoveRowView
{
    /// <summary>
    /// Move Threads dialog: copies or moves the rows selected in the current chart to a row of
    /// the same chart, of another open chart, or of an inventory or favourites list.
    /// </summary>
    public class MoveRowForm : System.Windows.Forms.Form
    {
        #region Variables
        private const string MODULENAME = "MoveRowForm.cs";

        public ErrorLogger errorLogger = new ErrorLogger();
        public MoveRowFormController moveRowFormController;
        public OpenChartsManager openChartsManager;
        public Form mdiParent;

        private Label labelChart;
        private ComboBox comboBoxChart;
        private Label labelRow;
        private NumericUpDown numericUpDownRow;
        private RadioButton radioButtonCopy;
        private RadioButton radioButtonMove;
        private Button buttonOK;
        private Button buttonClose;
        /// <summary>
        /// The chart of each entry of comboBoxChart (null for a list's name), so that two charts
        /// of one title are told apart.
        /// </summary>
        private System.Collections.Generic.List<IChartView> listedCharts = new System.Collections.Generic.List<IChartView>();
        #endregion

        #region Constructors
        public MoveRowForm(OpenChartsManager openchartsmanager, Form mdiparent)
        {
            openChartsManager = openchartsmanager;
            mdiParent = mdiparent;
            moveRowFormController = new MoveRowFormController(openchartsmanager);

            InitializeComponent();
        }
        #endregion

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.labelChart = new Label();
            this.comboBoxChart = new ComboBox();
            this.labelRow = new Label();
            this.numericUpDownRow = new NumericUpDown();
            this.radioButtonCopy = new RadioButton();
            this.radioButtonMove = new RadioButton();
            this.buttonOK = new Button();
            this.buttonClose = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRow)).BeginInit();
            this.SuspendLayout();

            this.labelChart.Text = "To chart or list:";
            this.labelChart.Location = new Point(10, 14);
            this.labelChart.Size = new Size(100, 16);

            this.comboBoxChart.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxChart.Location = new Point(115, 10);
            this.comboBoxChart.Size = new Size(220, 21);
            this.comboBoxChart.Name = "comboBoxChart";
            this.comboBoxChart.SelectedIndexChanged += new EventHandler(this.comboBoxChart_SelectedIndexChanged);

            this.labelRow.Text = "Before row:";
            this.labelRow.Location = new Point(10, 44);
            this.labelRow.Size = new Size(100, 16);

            this.numericUpDownRow.Location = new Point(115, 40);
            this.numericUpDownRow.Size = new Size(80, 20);
            this.numericUpDownRow.Minimum = 1;
            this.numericUpDownRow.Maximum = 100000;

            this.radioButtonCopy.Text = "&Copy";
            this.radioButtonCopy.Location = new Point(115, 68);
            this.radioButtonCopy.Size = new Size(80, 18);

            this.radioButtonMove.Text = "&Move";
            this.radioButtonMove.Location = new Point(200, 68);
            this.radioButtonMove.Size = new Size(80, 18);
            this.radioButtonMove.Checked = true;

            this.buttonOK.Text = "&OK";
            this.buttonOK.Location = new Point(179, 96);
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);

            this.buttonClose.Text = "&Close";
            this.buttonClose.Location = new Point(260, 96);
            this.buttonClose.Size = new Size(75, 23);
            this.buttonClose.Click += new EventHandler(this.buttonClose_Click);

            this.Controls.Add(this.labelChart);
            this.Controls.Add(this.comboBoxChart);
            this.Controls.Add(this.labelRow);
            this.Controls.Add(this.numericUpDownRow);
            this.Controls.Add(this.radioButtonCopy);
            this.Controls.Add(this.radioButtonMove);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonClose);
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new Size(345, 130);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "MoveRowForm";
            this.Text = "Move Threads";
            this.Load += new EventHandler(this.Form_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRow)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Lists the open charts by title and the lists of the open inventory and favourites
        /// charts, with the current chart chosen.
        /// </summary>
        private void Form_Load(object sender, EventArgs e)
        {
            try
            {
                // Both collections are cleared here and only ever grow together, so an index in
                // one is valid in the other; SelectedIndexChanged relies on that.
                comboBoxChart.Items.Clear();
                listedCharts.Clear();
                if (openChartsManager != null)
                {
                    foreach (IChartView chart in openChartsManager.openedCharts)
                    {
                        // Closed or disposed charts in the manager's list are skipped.
                        if (chart == null || chart.IsDisposed)
                        {
                            continue;
                        }

                        // An inventory or favourites chart whose info panel or combo box is
                        // missing falls through to the next branch and is listed by its title.
                        if ((chart.currentChartType == IChartView.ChartTypes.Inventory || chart.currentChartType == IChartView.ChartTypes.Favorites)
                            && chart.currentInfoPanelView != null && chart.currentInfoPanelView.comboBox != null)
                        {
                            foreach (object item in chart.currentInfoPanelView.comboBox.Items)
                            {
                                // The check runs against every entry, chart titles included, so a
                                // name shared by two lists, or by a list and a chart, appears only
                                // once.
                                if (!comboBoxChart.Items.Contains(item.ToString()))
                                {
                                    comboBoxChart.Items.Add(item.ToString());
                                    listedCharts.Add(null);
                                }
                            }
                        }
                        else if (!string.IsNullOrEmpty(chart.currentChartViewTitle))
                        {
                            // Each chart is listed, also one whose title another open chart has.
                            comboBoxChart.Items.Add(chart.currentChartViewTitle);
                            listedCharts.Add(chart);
                        }
                    }

                    // Setting SelectedIndex raises SelectedIndexChanged, which hands the chart to
                    // the controller and sets the row maximum.
                    if (openChartsManager.currentChartView != null && listedCharts.Contains(openChartsManager.currentChartView))
                    {
                        comboBoxChart.SelectedIndex = listedCharts.IndexOf(openChartsManager.currentChartView);
                    }
                    else if (comboBoxChart.Items.Count > 0)
                    {
                        // With no entries nothing is selected, and OK then asks the user to choose
                        // one.
                        comboBoxChart.SelectedIndex = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure is logged, and the combo box keeps whatever was added before it.
                errorLogger.LogError(MODULENAME, "Form_Load()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// The target row can be any row of the chosen chart, or one after its last.
        /// </summary>
        private void comboBoxChart_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxChart.SelectedItem != null)
            {
                // A list entry gives null here, and the controller looks the target up by its name
                // instead.
                moveRowFormController.selectedChartView = listedCharts[comboBoxChart.SelectedIndex];
                IChartView chart = moveRowFormController.GetSelectedChart(comboBoxChart.SelectedItem.ToString());
                if (chart != null && chart.currentDatagridView != null && chart.currentDatagridView.CurrentDataView != null)
                {
                    // A chart with 10 rows allows 1 to 11, where 11 places the rows after the last
                    // one. If no grid is found, the previous maximum stays.
                    numericUpDownRow.Maximum = chart.currentDatagridView.CurrentDataView.Count + 1;
                }
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (comboBoxChart.SelectedItem == null)
            {
                moveRowFormController.DisplayMessage("Select the chart or list to move the threads to.");
                return;
            }

            string chartName = comboBoxChart.SelectedItem.ToString();
            // Mono's box can keep an earlier (clamped) value after another number is typed, so the
            // number shown is taken, within the box's bounds.
            decimal shownRow;
            // If the user typed 500 and the maximum is 11, Value becomes 11. Text that does not
            // parse leaves Value as it was.
            if (decimal.TryParse(numericUpDownRow.Text, out shownRow))
            {
                numericUpDownRow.Value = Math.Max(numericUpDownRow.Minimum, Math.Min(shownRow, numericUpDownRow.Maximum));
            }
            // Row 1 gives index 0, and row 11 in a 10-row chart gives 10, one past the last row.
            int targetRowIndex = (int)numericUpDownRow.Value - 1;

            // The Move button means move and Copy means copy, since exactly one of the two is
            // checked.
            moveRowFormController.PerformMove(chartName, targetRowIndex, radioButtonMove.Checked);
            moveRowFormController.SetCurrentRow(targetRowIndex, chartName);

            // The current chart is flagged whichever chart was the target. OK does not close the
            // dialog, so more moves can follow.
            if (openChartsManager != null && openChartsManager.currentChartView != null)
            {
                openChartsManager.currentChartView.SetAllDirtyFlag(true);
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            // This button is also the form's CancelButton, so Esc closes the dialog the same way.
            Close();
        }
        #endregion
    }
}
