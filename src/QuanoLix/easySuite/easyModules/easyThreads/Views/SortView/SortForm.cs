/*
 * Provides a three-level sort dialog for one chart's grid. Form_Load fills each level's drop-down
 * with a blank entry and the column headings from the chart's columns table, then restores each
 * level's saved column and direction through selectLast. On OK, buttonOK_Click asks
 * SortFormController for each chosen heading's mapping name, joins the names into one sort string,
 * applies it, and saves the headings and directions. The three control arrays are parallel by
 * level, and InitializeComponent must fill them before Form_Load reads them.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.SortController;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.SortView
{
    /// <summary>
    /// Sort dialog of a chart: up to three of the grid's columns, each ascending or descending.
    /// The choices are kept in the module's preferences and offered again the next time.
    /// </summary>
    public class SortForm : System.Windows.Forms.Form
    {
        #region Variables
        private const string MODULENAME = "SortForm.cs";

        public ErrorLogger errorLogger = new ErrorLogger();
        public SortFormController sortController;
        public IChartView currentChart;
        public easyModule currentModule;
        public Form mdiParent;

        /// <summary>
        /// The arrays are indexed by sort level: 0 is "Sort by" and 1 and 2 are the "Then by"
        /// levels. InitializeComponent creates every element, so the handlers index them without
        /// null checks.
        /// </summary>
        private ComboBox[] comboBoxColumns = new ComboBox[3];
        private RadioButton[] radioButtonAscending = new RadioButton[3];
        private RadioButton[] radioButtonDescending = new RadioButton[3];
        private Button buttonOK;
        private Button buttonCancel;
        #endregion

        #region Constructors
        public SortForm(IChartView currentchart, Form mdiparent, easyModule currentmodule)
        {
            currentChart = currentchart;
            mdiParent = mdiparent;
            currentModule = currentmodule;
            // The controller is created before the controls. It maps headings back to grid
            // columns, applies the sort and stores the preferences.
            sortController = new SortFormController(currentchart, currentmodule);

            InitializeComponent();
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Each level's two radio buttons sit in their own GroupBox, so Windows Forms keeps them
        /// exclusive per level, and Ascending starts checked. The boxes are 62 pixels apart, so
        /// level 2 starts at y=134 and ends at 190, above the buttons at y=200.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            string[] captions = new string[] { "Sort by:", "Then by:", "Then by:" };
            for (int i = 0; i < 3; i++)
            {
                GroupBox groupBox = new GroupBox();
                groupBox.Text = captions[i];
                groupBox.Location = new Point(10, 10 + i * 62);
                groupBox.Size = new Size(330, 56);

                comboBoxColumns[i] = new ComboBox();
                comboBoxColumns[i].DropDownStyle = ComboBoxStyle.DropDownList;
                comboBoxColumns[i].Location = new Point(10, 22);
                comboBoxColumns[i].Size = new Size(200, 21);
                comboBoxColumns[i].Name = "comboBoxColumn" + (i + 1);

                radioButtonAscending[i] = new RadioButton();
                radioButtonAscending[i].Text = "&Ascending";
                radioButtonAscending[i].Location = new Point(220, 12);
                radioButtonAscending[i].Size = new Size(100, 18);
                radioButtonAscending[i].Checked = true;

                radioButtonDescending[i] = new RadioButton();
                radioButtonDescending[i].Text = "&Descending";
                radioButtonDescending[i].Location = new Point(220, 32);
                radioButtonDescending[i].Size = new Size(100, 18);

                groupBox.Controls.Add(comboBoxColumns[i]);
                groupBox.Controls.Add(radioButtonAscending[i]);
                groupBox.Controls.Add(radioButtonDescending[i]);
                this.Controls.Add(groupBox);
            }

            this.buttonOK = new Button();
            this.buttonOK.Text = "&OK";
            this.buttonOK.Location = new Point(184, 200);
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);

            this.buttonCancel = new Button();
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(265, 200);
            this.buttonCancel.Size = new Size(75, 23);

            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(350, 234);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "SortForm";
            this.Text = "Sort";
            this.Load += new EventHandler(this.Form_Load);
            this.ResumeLayout(false);
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Lists the grid's visible column headings (blank for "no column") and selects the last
        /// sort the user chose.
        /// </summary>
        private void Form_Load(object sender, EventArgs e)
        {
            try
            {
                // Columns supplies the field names read from each row of the columns table.
                Columns columns = new Columns();
                for (int i = 0; i < 3; i++)
                {
                    // A blank first item lets any level mean "no column". selectLast falls back to
                    // index 0, which is this blank.
                    comboBoxColumns[i].Items.Add("");
                }

                if (currentChart != null && currentChart.currentDatagridView != null && currentChart.currentDatagridView.columnsDataTable != null)
                {
                    foreach (DataRow dataRow in currentChart.currentDatagridView.columnsDataTable.Rows)
                    {
                        string heading = dataRow[columns.FIELD_COLUMNNAME].ToString();
                        // A column whose mapping name begins with "MATCH" gets "Match " before its
                        // heading, so it is listed apart from a plain column with the same
                        // heading.
                        if (dataRow[columns.FIELD_COLUMNMAPPINGNAME].ToString().StartsWith("MATCH"))
                        {
                            heading = "Match " + heading;
                        }
                        for (int i = 0; i < 3; i++)
                        {
                            // Empty headings and headings already listed are skipped, so a second
                            // column with the same heading text never appears.
                            if (heading != "" && !comboBoxColumns[i].Items.Contains(heading))
                            {
                                comboBoxColumns[i].Items.Add(heading);
                            }
                        }
                    }
                }

                // The preferences hold one column heading and one direction per level. With no
                // module or preferences, every level stays unselected.
                if (currentModule != null && currentModule.modulePreference != null)
                {
                    selectLast(0, currentModule.modulePreference.LastSortOrderColumnName_1, currentModule.modulePreference.LastSortOrderDirection_1);
                    selectLast(1, currentModule.modulePreference.LastSortOrderColumnName_2, currentModule.modulePreference.LastSortOrderDirection_2);
                    selectLast(2, currentModule.modulePreference.LastSortOrderColumnName_3, currentModule.modulePreference.LastSortOrderDirection_3);
                }

                columns = null;
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so the dialog still opens with whatever
                // items were added before the failure.
                errorLogger.LogError(MODULENAME, "Form_Load()", ex.Message, ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Selects the saved heading only if it is still listed, otherwise the blank item. Only the
        /// exact value "DESC" checks Descending; null, empty or any other value leaves Ascending
        /// checked.
        /// </summary>
        private void selectLast(int index, string columnName, string direction)
        {
            if (!string.IsNullOrEmpty(columnName) && comboBoxColumns[index].Items.Contains(columnName))
            {
                comboBoxColumns[index].SelectedItem = columnName;
            }
            else
            {
                comboBoxColumns[index].SelectedIndex = 0;
            }
            radioButtonDescending[index].Checked = (direction == "DESC");
            radioButtonAscending[index].Checked = (direction != "DESC");
        }

        /// <summary>
        /// Sorts the grid by the chosen columns, for example "THREADCOLOR ASC,THREADNAME DESC",
        /// and keeps the choices.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            string sortString = "";
            string[] names = new string[3];

            for (int i = 0; i < 3; i++)
            {
                // No selection counts as "", the same as the blank item.
                names[i] = (comboBoxColumns[i].SelectedItem == null) ? "" : comboBoxColumns[i].SelectedItem.ToString();
                string mappingName = sortController.GetColumnMappingName(names[i]);
                // A level whose heading gets no mapping name adds nothing and no comma. For
                // example, levels 1 and 3 chosen with level 2 blank give two terms joined by a
                // single comma.
                if (mappingName != "")
                {
                    if (sortString != "")
                    {
                        sortString = sortString + ",";
                    }
                    sortString = sortString + mappingName + (radioButtonDescending[i].Checked ? " DESC" : " ASC");
                }
            }

            // When no level yields a column, the grid's current sort is left as it was, but the
            // selections below are still saved.
            if (sortString != "")
            {
                sortController.SetSort(sortString);
            }
            // Headings are saved, not mapping names, because Form_Load compares the saved values
            // against the listed headings. Each direction is passed as the state of that level's
            // Ascending button.
            sortController.SaveSelections(names[0], radioButtonAscending[0].Checked, names[1], radioButtonAscending[1].Checked, names[2], radioButtonAscending[2].Checked);

            // DialogResult is set before Close so ShowDialog returns OK to the caller.
            this.DialogResult = DialogResult.OK;
            Close();
        }
        #endregion
    }
}
