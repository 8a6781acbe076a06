/*
 * Lets the user pick up to three sort columns for the chart's grid and applies them as a DataView
 * sort. The constructor builds the three column and direction pairs before filling them, so the
 * column lists exist when the kept preferences are matched against them. The column boxes hold
 * grid headings, which OK turns back into mapping names to build the sort expression. The headings
 * and direction texts themselves are written to the module's preferences and read back the next
 * time.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.DatagridView;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.SortView
{
    /// <summary>
    /// Sort window of a chart's grid: up to three columns, each ascending or descending. OK sorts
    /// the grid and keeps the choice in the module's preferences for the next time.
    /// </summary>
    public class SortForm : System.Windows.Forms.Form
    {
        private const string MODULENAME = "SortForm.cs";
        /// <summary>
        /// Entry at index 0 of every column box; a level left on it adds nothing to the sort.
        /// </summary>
        private const string NONE = "(none)";

        public IChartView currentChart;
        public easyModule currentModule;
        public Form mdiParent;

        /// <summary>
        /// Index i of both arrays is one sort level, and level 0 is applied first.
        /// </summary>
        private ComboBox[] comboBoxColumns = new ComboBox[3];
        private ComboBox[] comboBoxDirections = new ComboBox[3];
        private Button buttonOK;
        private Button buttonCancel;

        public SortForm(IChartView currentchart, Form mdiparent, easyModule currentmodule)
        {
            currentChart = currentchart;
            mdiParent = mdiparent;
            currentModule = currentmodule;

            InitializeComponent();
            loadColumns();
        }

        private void InitializeComponent()
        {
            SuspendLayout();

            string[] captions = { "&Sort by:", "&Then by:", "Then b&y:" };
            for (int i = 0; i < 3; i++)
            {
                Label label = new Label();
                label.Location = new Point(8, 14 + i * 32);
                label.Size = new Size(70, 17);
                label.Text = captions[i];
                Controls.Add(label);

                comboBoxColumns[i] = new ComboBox();
                comboBoxColumns[i].DropDownStyle = ComboBoxStyle.DropDownList;
                comboBoxColumns[i].Location = new Point(80, 10 + i * 32);
                comboBoxColumns[i].Size = new Size(180, 21);
                comboBoxColumns[i].TabIndex = i * 2;
                Controls.Add(comboBoxColumns[i]);

                comboBoxDirections[i] = new ComboBox();
                comboBoxDirections[i].DropDownStyle = ComboBoxStyle.DropDownList;
                comboBoxDirections[i].Items.AddRange(new object[] { "Ascending", "Descending" });
                comboBoxDirections[i].SelectedIndex = 0;
                comboBoxDirections[i].Location = new Point(268, 10 + i * 32);
                comboBoxDirections[i].Size = new Size(100, 21);
                comboBoxDirections[i].TabIndex = i * 2 + 1;
                Controls.Add(comboBoxDirections[i]);
            }

            buttonOK = new Button();
            buttonOK.Location = new Point(212, 110);
            buttonOK.Size = new Size(75, 23);
            buttonOK.Text = "OK";
            buttonOK.TabIndex = 6;
            buttonOK.Click += new EventHandler(buttonOK_Click);
            buttonCancel = new Button();
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(293, 110);
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.Text = "Cancel";
            buttonCancel.TabIndex = 7;
            Controls.Add(buttonOK);
            Controls.Add(buttonCancel);

            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            ClientSize = new Size(378, 142);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SortForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Sort";
            ResumeLayout(false);
        }

        /// <summary>
        /// Offers the grid's shown columns by heading and preselects the last sort kept in the
        /// preferences.
        /// </summary>
        private void loadColumns()
        {
            // With no chart or grid, each box offers only the none entry.
            IDatagridView grid = (currentChart != null) ? currentChart.currentGrid : null;

            foreach (ComboBox comboBox in comboBoxColumns)
            {
                comboBox.Items.Add(NONE);
                if ((grid != null) && (grid.dgTableStyle != null))
                {
                    foreach (DataGridColumnStyle columnStyle in grid.dgTableStyle.GridColumnStyles)
                    {
                        // Hidden columns (width 0) and columns without a heading are left out, so
                        // only what the user sees in the grid can be chosen.
                        if ((columnStyle.Width > 0) && (columnStyle.HeaderText != ""))
                        {
                            comboBox.Items.Add(columnStyle.HeaderText);
                        }
                    }
                }
                comboBox.SelectedIndex = 0;
            }

            if ((currentModule != null) && (currentModule.modulePreference != null))
            {
                selectColumn(0, currentModule.modulePreference.LastSortOrderColumnName_1, currentModule.modulePreference.LastSortOrderDirection_1);
                selectColumn(1, currentModule.modulePreference.LastSortOrderColumnName_2, currentModule.modulePreference.LastSortOrderDirection_2);
                selectColumn(2, currentModule.modulePreference.LastSortOrderColumnName_3, currentModule.modulePreference.LastSortOrderDirection_3);
            }
        }

        /// <summary>
        /// A kept heading no longer among the shown columns is ignored, and the box stays on none.
        /// Any direction other than "Descending" leaves the box on Ascending, its default from
        /// InitializeComponent.
        /// </summary>
        private void selectColumn(int index, string heading, string direction)
        {
            if (!string.IsNullOrEmpty(heading) && comboBoxColumns[index].Items.Contains(heading))
            {
                comboBoxColumns[index].SelectedItem = heading;
            }
            if (direction == "Descending")
            {
                comboBoxDirections[index].SelectedIndex = 1;
            }
        }

        /// <summary>
        /// The mapping name of the column with this heading, or null.
        /// </summary>
        private string getMappingName(IDatagridView grid, string heading)
        {
            // The first column with a matching heading wins, so two columns sharing a heading both
            // sort by the first.
            foreach (DataGridColumnStyle columnStyle in grid.dgTableStyle.GridColumnStyles)
            {
                if (columnStyle.HeaderText == heading)
                {
                    return columnStyle.MappingName;
                }
            }

            return null;
        }

        /// <summary>
        /// Sorts the grid's rows by the columns chosen, for example "QUILTPATTERNNAME ASC,
        /// QUILTPATTERNURL DESC", and keeps the choice.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            IDatagridView grid = (currentChart != null) ? currentChart.currentGrid : null;

            if ((grid != null) && (grid.dgTableStyle != null) && (grid.CurrentDataView != null))
            {
                // Example: Sort by one column ascending, Then by none, Then by another column
                // descending gives "A ASC, B DESC", where A and B are their mapping names. The
                // middle level adds nothing, and the separator is only put in front of a second
                // piece. With all three on none the expression stays empty, which clears the
                // view's sort.
                string sort = "";
                for (int i = 0; i < 3; i++)
                {
                    string heading = comboBoxColumns[i].SelectedItem.ToString();
                    string mappingName = (heading != NONE) ? getMappingName(grid, heading) : null;
                    if (mappingName != null)
                    {
                        sort += ((sort != "") ? ", " : "") + mappingName + ((comboBoxDirections[i].SelectedIndex == 1) ? " DESC" : " ASC");
                    }
                }

                // Kept on the grid as well as set on its current view.
                grid.sort = sort;
                grid.CurrentDataView.Sort = sort;
                grid.Refresh();

                if ((currentModule != null) && (currentModule.modulePreference != null))
                {
                    // Headings and direction texts are saved as shown, including the none entry,
                    // which is what selectColumn matches against on the next open.
                    currentModule.modulePreference.LastSortOrderColumnName_1 = comboBoxColumns[0].SelectedItem.ToString();
                    currentModule.modulePreference.LastSortOrderColumnName_2 = comboBoxColumns[1].SelectedItem.ToString();
                    currentModule.modulePreference.LastSortOrderColumnName_3 = comboBoxColumns[2].SelectedItem.ToString();
                    currentModule.modulePreference.LastSortOrderDirection_1 = comboBoxDirections[0].SelectedItem.ToString();
                    currentModule.modulePreference.LastSortOrderDirection_2 = comboBoxDirections[1].SelectedItem.ToString();
                    currentModule.modulePreference.LastSortOrderDirection_3 = comboBoxDirections[2].SelectedItem.ToString();
                    currentModule.modulePreference.Save();
                }
            }

            // The form closes with OK even when there was no grid to sort.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
