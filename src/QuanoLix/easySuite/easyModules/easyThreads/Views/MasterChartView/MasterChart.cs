/*
 * Builds one new thread chart from several saved thread chart files chosen in a dialog. The add
 * and remove handlers only edit the list box of file paths. Create asks multipleChartManager for a
 * new chart, loads each listed file through DesignChartThreads, and adds every thread and match
 * pair the manager has not yet recorded, so a pair found in two files appears once. It then writes
 * the file names into the chart information and marks the open chart dirty. multipleChartManager
 * is built in the constructor and shared by the handlers.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.MultipleChartController;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.MasterChartView
{
    /// <summary>
    /// Create Master Thread Chart dialog: the user picks thread chart files, and a new thread
    /// chart is made with every thread (and match) of those charts, each combination once.
    /// </summary>
    public class MasterChart : System.Windows.Forms.Form
    {
        #region Variables
        private const string MODULENAME = "MasterChart.cs";

        public ErrorLogger errorLogger = new ErrorLogger();
        public MultipleChartManager multipleChartManager;
        public OpenChartsManager openChartsManager;
        public easyModule currentModule;
        public Form mdiParent;

        /// <summary>
        /// The shopping list leaves out the threads held in the inventory.
        /// </summary>
        protected bool leaveOutInventory = false;

        protected ListBox listBoxFiles;
        protected Button buttonAdd;
        protected Button buttonRemove;
        protected Label labelName;
        protected TextBox textBoxName;
        protected Button buttonOK;
        protected Button buttonCancel;
        #endregion

        #region Constructors
        public MasterChart(OpenChartsManager openchartsmanager, Form mdiparent, easyModule currentmodule)
        {
            openChartsManager = openchartsmanager;
            mdiParent = mdiparent;
            currentModule = currentmodule;
            // Created before InitializeComponent so the manager exists before any button handler
            // can run.
            multipleChartManager = new MultipleChartManager(openchartsmanager, currentmodule);

            InitializeComponent();
            this.Text = "Create Master Thread Chart";
            textBoxName.Text = "Master Thread Chart";
        }
        #endregion

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.listBoxFiles = new ListBox();
            this.buttonAdd = new Button();
            this.buttonRemove = new Button();
            this.labelName = new Label();
            this.textBoxName = new TextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();

            this.listBoxFiles.Location = new Point(10, 10);
            this.listBoxFiles.Size = new Size(360, 150);
            this.listBoxFiles.HorizontalScrollbar = true;
            this.listBoxFiles.Name = "listBoxFiles";

            this.buttonAdd.Text = "&Add Charts...";
            this.buttonAdd.Location = new Point(378, 10);
            this.buttonAdd.Size = new Size(95, 23);
            this.buttonAdd.Click += new EventHandler(this.buttonAdd_Click);

            this.buttonRemove.Text = "&Remove";
            this.buttonRemove.Location = new Point(378, 39);
            this.buttonRemove.Size = new Size(95, 23);
            this.buttonRemove.Click += new EventHandler(this.buttonRemove_Click);

            this.labelName.Text = "Chart name:";
            this.labelName.Location = new Point(10, 172);
            this.labelName.Size = new Size(75, 16);

            this.textBoxName.Location = new Point(90, 168);
            this.textBoxName.Size = new Size(280, 20);
            this.textBoxName.Name = "textBoxName";

            this.buttonOK.Text = "&Create";
            this.buttonOK.Location = new Point(317, 200);
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);

            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(398, 200);
            this.buttonCancel.Size = new Size(75, 23);

            this.Controls.Add(this.listBoxFiles);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.buttonRemove);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(483, 233);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "MasterChart";
            this.ResumeLayout(false);
        }
        #endregion

        #region Event Handlers
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            string[] fileNames = multipleChartManager.GetFileNames();
            if (fileNames != null)
            {
                foreach (string fileName in fileNames)
                {
                    // Names are trimmed before the compare, so "x.chart " and "x.chart" count as
                    // one entry, and blank names are dropped.
                    if (fileName.Trim() != "" && !listBoxFiles.Items.Contains(fileName.Trim()))
                    {
                        listBoxFiles.Items.Add(fileName.Trim());
                    }
                }
            }
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, and then Remove does nothing.
            if (listBoxFiles.SelectedIndex >= 0)
            {
                listBoxFiles.Items.RemoveAt(listBoxFiles.SelectedIndex);
            }
        }

        /// <summary>
        /// Opens a new thread chart and adds to it each thread and match of the chosen charts,
        /// once per combination.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                // With an empty list no chart is created and the dialog stays open.
                if (listBoxFiles.Items.Count == 0)
                {
                    MessageBox.Show(this, "Add the thread charts to combine first.", this.Text, MessageBoxButtons.OK);
                    return;
                }

                this.Cursor = Cursors.WaitCursor;

                multipleChartManager.chartName = textBoxName.Text;
                // The new chart exists before any file loads, so it is still created when every
                // file fails to load.
                multipleChartManager.CreateNewChart();

                DesignChartThreads designChartThreads = new DesignChartThreads();
                string fileNames = "";
                int rowIndex = 0;

                foreach (object item in listBoxFiles.Items)
                {
                    string fileName = item.ToString();
                    // Short names are joined with commas: "C:\a\x.chart" then "y.chart" gives
                    // "x.chart, y.chart". A file whose load returns null is still named, because
                    // it is appended before the null check.
                    fileNames = fileNames + ((fileNames == "") ? "" : ", ") + System.IO.Path.GetFileName(fileName);

                    DataTable threads = designChartThreads.Load(0, fileName, false);
                    if (threads == null)
                    {
                        continue;
                    }

                    foreach (DataRow thread in threads.Rows)
                    {
                        // DBNull or non-numeric ids become 0 through toNumber.
                        int threadID = toNumber(thread[designChartThreads.FIELD_DESIGNCHARTTHREADTHREADID]);
                        int matchThreadID = toNumber(thread[designChartThreads.FIELD_DESIGNCHARTTHREADMATCHTHREADID]);

                        // A zero thread id has no usable thread and is skipped. A pair already
                        // recorded is skipped too, so the first file holding a pair supplies its
                        // row.
                        if (threadID == 0 || multipleChartManager.IsExistingThreadCombo(threadID, matchThreadID))
                        {
                            continue;
                        }
                        // Inventory threads are dropped only when leaveOutInventory is set.
                        if (leaveOutInventory && multipleChartManager.IsInInventory(threadID))
                        {
                            continue;
                        }

                        // rowIndex counts only rows actually added, so rows are numbered from 0
                        // without gaps.
                        multipleChartManager.AddRow(rowIndex, threadID, matchThreadID);
                        // The pair is recorded after its row is added, so later copies of it fail
                        // the check above.
                        multipleChartManager.AddToThreadCombo(threadID, matchThreadID);
                        rowIndex++;
                    }
                }

                multipleChartManager.UpdateInfo(fileNames);
                if (openChartsManager != null && openChartsManager.currentChartView != null)
                {
                    openChartsManager.currentChartView.SetAllDirtyFlag(true);
                }

                designChartThreads = null;
                this.Cursor = Cursors.Default;
                // Setting OK before Close tells the ShowDialog caller that the chart was created.
                this.DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                // On failure the cursor is restored and the error logged, but the dialog stays
                // open and a partly filled chart may remain.
                this.Cursor = Cursors.Default;
                errorLogger.LogError(MODULENAME, "buttonOK_Click()", ex.Message, ex.StackTrace, ex);
            }
        }

        private int toNumber(object value)
        {
            int number;
            // "12" gives 12, while "" (from DBNull) or "abc" fail TryParse and give 0.
            return Int32.TryParse(value.ToString(), out number) ? number : 0;
        }
        #endregion
    }
}
