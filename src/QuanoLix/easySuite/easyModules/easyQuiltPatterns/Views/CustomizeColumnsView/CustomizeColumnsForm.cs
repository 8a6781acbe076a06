/*
 * Lets the user tick which columns of the current chart's grid are shown. When the form is built,
 * it reads the grid's table style and lists each column that has a heading, ticked when its width
 * is above 0. OK walks the same column styles and finds each one's item by heading text. It sets
 * unticked columns to width 0, gives a ticked zero-width column DEFAULTWIDTH, and then refreshes
 * the grid. Cancel leaves the grid as it was.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.DatagridView;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.CustomizeColumnsView
{
    /// <summary>
    /// Chooses which columns of a chart's grid show: the ticked columns show and the others are
    /// hidden (width 0), so Hide Column's hidden columns can be shown again here.
    /// </summary>
    public class CustomizeColumnsForm : System.Windows.Forms.Form
    {
        private const string MODULENAME = "CustomizeColumnsForm.cs";
        /// <summary>
        /// A ticked column that had width 0 is given this width, because its earlier width is kept
        /// nowhere.
        /// </summary>
        private const int DEFAULTWIDTH = 100;

        public IChartView currentChart;
        public Form mdiParent;

        private CheckedListBox checkedListBoxColumns;
        private Button buttonOK;
        private Button buttonCancel;

        public CustomizeColumnsForm(IChartView currentchart, Form mdiparent)
        {
            currentChart = currentchart;
            mdiParent = mdiparent;

            InitializeComponent();
            // loadColumns fills the list box that InitializeComponent creates, so it has to run
            // after it.
            loadColumns();
        }

        private void InitializeComponent()
        {
            checkedListBoxColumns = new CheckedListBox();
            buttonOK = new Button();
            buttonCancel = new Button();
            SuspendLayout();

            checkedListBoxColumns.CheckOnClick = true;
            checkedListBoxColumns.Location = new Point(8, 8);
            checkedListBoxColumns.Size = new Size(240, 200);
            checkedListBoxColumns.TabIndex = 0;
            buttonOK.Location = new Point(92, 216);
            buttonOK.Size = new Size(75, 23);
            buttonOK.Text = "OK";
            buttonOK.TabIndex = 1;
            buttonOK.Click += new EventHandler(buttonOK_Click);
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(173, 216);
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.Text = "Cancel";
            buttonCancel.TabIndex = 2;

            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            ClientSize = new Size(256, 248);
            Controls.Add(checkedListBoxColumns);
            Controls.Add(buttonOK);
            Controls.Add(buttonCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "CustomizeColumnsForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Customize Columns";
            ResumeLayout(false);
        }

        private IDatagridView getGrid()
        {
            // With no chart, the grid is null and both loadColumns and OK leave the grid alone.
            return (currentChart != null) ? currentChart.currentGrid : null;
        }

        /// <summary>
        /// Lists the grid's columns that have a heading, ticked when shown.
        /// </summary>
        private void loadColumns()
        {
            IDatagridView grid = getGrid();

            if ((grid != null) && (grid.dgTableStyle != null))
            {
                foreach (DataGridColumnStyle columnStyle in grid.dgTableStyle.GridColumnStyles)
                {
                    // Columns with an empty heading, such as the grids' zero-width deleted-flag
                    // columns, are never listed. OK then finds no item for them, so they stay
                    // hidden.
                    if (columnStyle.HeaderText != "")
                    {
                        checkedListBoxColumns.Items.Add(columnStyle.HeaderText, columnStyle.Width > 0);
                    }
                }
            }
        }

        /// <summary>
        /// Shows the ticked columns (a column that was hidden comes back at a default width) and
        /// hides the others.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            IDatagridView grid = getGrid();

            if ((grid != null) && (grid.dgTableStyle != null))
            {
                foreach (DataGridColumnStyle columnStyle in grid.dgTableStyle.GridColumnStyles)
                {
                    // IndexOf returns the first item with that text, so two columns that share a
                    // heading both follow the first item's tick.
                    int index = checkedListBoxColumns.Items.IndexOf(columnStyle.HeaderText);
                    if (index >= 0)
                    {
                        bool show = checkedListBoxColumns.GetItemChecked(index);
                        if (!show)
                        {
                            columnStyle.Width = 0;
                        }
                        else if (columnStyle.Width == 0)
                        {
                            // For example, a hidden column that is ticked comes back at 100, while
                            // a shown column that is ticked keeps its width.
                            columnStyle.Width = DEFAULTWIDTH;
                        }
                    }
                }
                grid.Refresh();
            }

            // The dialog reports OK even when no grid was found to change.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
