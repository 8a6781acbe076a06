/*
 * Runs Find Next, Replace and Replace All over the chart grid through a FindReplaceFormController
 * built from the OpenChartsManager. The form only gathers the search text, the replacement text
 * and the match-case flag, and it reports the results. After each action both combo boxes are
 * refilled from the controller's text lists and the typed text is put back. Replace actions also
 * ask the module to refresh its menu items. CurrentMode switches the window between the find-only
 * and find-and-replace layouts.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.FindReplaceController;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.OpenChartsController;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.FindReplaceView
{
    /// <summary>
    /// Find and Replace window over the grid of the chart in front. In Find mode only the text to
    /// find and Find Next show; Replace mode adds the replacement text and the Replace and
    /// Replace All buttons.
    /// </summary>
    public class FindReplaceForm : System.Windows.Forms.Form
    {
        private const string MODULENAME = "FindReplaceForm.cs";

        public enum Mode
        {
            FindMode,
            ReplaceMode
        }

        public FindReplaceFormController findReplaceFormController;
        public easyModule currentModule;
        public Form mdiParent;

        private Mode currentMode = Mode.FindMode;

        private Label labelFind;
        private ComboBox comboBoxFind;
        private Label labelReplace;
        private ComboBox comboBoxReplace;
        private CheckBox checkBoxMatchCase;
        private Button buttonFindNext;
        private Button buttonReplace;
        private Button buttonReplaceAll;
        private Button buttonClose;

        /// <summary>
        /// Setting the mode shows or hides the replace controls and sets the caption.
        /// </summary>
        public Mode CurrentMode
        {
            get { return currentMode; }
            // Caption and control visibility are reapplied every time the mode is set, even to its
            // current value.
            set
            {
                currentMode = value;
                bool isReplace = (currentMode == Mode.ReplaceMode);
                labelReplace.Visible = isReplace;
                comboBoxReplace.Visible = isReplace;
                buttonReplace.Visible = isReplace;
                buttonReplaceAll.Visible = isReplace;
                Text = isReplace ? "Replace" : "Find";
            }
        }

        public FindReplaceForm(OpenChartsManager openchartsmanager, Form mdiparent, easyModule currentmodule)
        {
            // Controls must exist before CurrentMode is set, because its setter touches them.
            // Setting FindMode here hides the replace controls, which InitializeComponent leaves
            // visible.
            InitializeComponent();

            mdiParent = mdiparent;
            currentModule = currentmodule;
            findReplaceFormController = new FindReplaceFormController(openchartsmanager);
            CurrentMode = Mode.FindMode;
        }

        private void InitializeComponent()
        {
            labelFind = new Label();
            comboBoxFind = new ComboBox();
            labelReplace = new Label();
            comboBoxReplace = new ComboBox();
            checkBoxMatchCase = new CheckBox();
            buttonFindNext = new Button();
            buttonReplace = new Button();
            buttonReplaceAll = new Button();
            buttonClose = new Button();
            SuspendLayout();

            labelFind.Location = new Point(8, 12);
            labelFind.Size = new Size(80, 17);
            labelFind.Text = "Fi&nd what:";
            comboBoxFind.Location = new Point(92, 9);
            comboBoxFind.Size = new Size(220, 21);
            comboBoxFind.TabIndex = 0;
            labelReplace.Location = new Point(8, 42);
            labelReplace.Size = new Size(80, 17);
            labelReplace.Text = "Re&place with:";
            comboBoxReplace.Location = new Point(92, 39);
            comboBoxReplace.Size = new Size(220, 21);
            comboBoxReplace.TabIndex = 1;
            checkBoxMatchCase.Location = new Point(8, 72);
            checkBoxMatchCase.Size = new Size(120, 20);
            checkBoxMatchCase.Text = "Match &case";
            checkBoxMatchCase.TabIndex = 2;
            buttonFindNext.Location = new Point(324, 8);
            buttonFindNext.Size = new Size(90, 23);
            buttonFindNext.Text = "&Find Next";
            buttonFindNext.TabIndex = 3;
            buttonFindNext.Click += new EventHandler(buttonFindNext_Click);
            buttonReplace.Location = new Point(324, 38);
            buttonReplace.Size = new Size(90, 23);
            buttonReplace.Text = "&Replace";
            buttonReplace.TabIndex = 4;
            buttonReplace.Click += new EventHandler(buttonReplace_Click);
            buttonReplaceAll.Location = new Point(324, 68);
            buttonReplaceAll.Size = new Size(90, 23);
            buttonReplaceAll.Text = "Replace &All";
            buttonReplaceAll.TabIndex = 5;
            buttonReplaceAll.Click += new EventHandler(buttonReplaceAll_Click);
            buttonClose.Location = new Point(324, 98);
            buttonClose.Size = new Size(90, 23);
            buttonClose.Text = "Close";
            buttonClose.TabIndex = 6;
            buttonClose.Click += new EventHandler(buttonClose_Click);

            AcceptButton = buttonFindNext;
            CancelButton = buttonClose;
            ClientSize = new Size(424, 130);
            Controls.Add(labelFind);
            Controls.Add(comboBoxFind);
            Controls.Add(labelReplace);
            Controls.Add(comboBoxReplace);
            Controls.Add(checkBoxMatchCase);
            Controls.Add(buttonFindNext);
            Controls.Add(buttonReplace);
            Controls.Add(buttonReplaceAll);
            Controls.Add(buttonClose);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FindReplaceForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Load += new EventHandler(FindReplaceForm_Load);
            ResumeLayout(false);
        }

        private void FindReplaceForm_Load(object sender, EventArgs e)
        {
            // The lists are filled when the form loads, after the constructor has created the
            // controller they come from.
            fillLists();
        }

        private void fillLists()
        {
            comboBoxFind.Items.Clear();
            // The items are replaced wholesale by the controller's current lists, so the boxes
            // show exactly what the controller holds, never a merge with earlier items.
            comboBoxFind.Items.AddRange(findReplaceFormController.currentSearchTextList);
            comboBoxReplace.Items.Clear();
            comboBoxReplace.Items.AddRange(findReplaceFormController.currentReplaceTextList);
        }

        private void notFound()
        {
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
            commonFormFunctions.MsgBox(this, "Cannot find \"" + comboBoxFind.Text + "\".", Text, MessageBoxButtons.OK);
        }

        private void buttonFindNext_Click(object sender, EventArgs e)
        {
            string searchText = comboBoxFind.Text;
            // A false result shows the not-found message; the lists are refreshed either way.
            if (!findReplaceFormController.FindNext(searchText, checkBoxMatchCase.Checked))
            {
                notFound();
            }
            fillLists();
            // Refilling the items can change the combo text, so the searched text is put back.
            comboBoxFind.Text = searchText;
        }

        private void buttonReplace_Click(object sender, EventArgs e)
        {
            string searchText = comboBoxFind.Text;
            string replaceText = comboBoxReplace.Text;

            // Replace runs first and FindNext then moves on, so repeated clicks step through the
            // matches one at a time. Only FindNext's result decides whether the not-found message
            // shows.
            findReplaceFormController.Replace(searchText, replaceText, checkBoxMatchCase.Checked);
            if (!findReplaceFormController.FindNext(searchText, checkBoxMatchCase.Checked))
            {
                notFound();
            }
            fillLists();
            comboBoxFind.Text = searchText;
            comboBoxReplace.Text = replaceText;
            // The grid's content may have changed, so the module's menu items are refreshed; Find
            // Next does not do this.
            enableMenuItems();
        }

        private void buttonReplaceAll_Click(object sender, EventArgs e)
        {
            string searchText = comboBoxFind.Text;
            string replaceText = comboBoxReplace.Text;

            // The controller returns the number of replacements, which is shown even when it is 0.
            int changed = findReplaceFormController.ReplaceAll(searchText, replaceText, checkBoxMatchCase.Checked);
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
            commonFormFunctions.MsgBox(this, changed + " replacement(s) made.", Text, MessageBoxButtons.OK);
            fillLists();
            comboBoxFind.Text = searchText;
            comboBoxReplace.Text = replaceText;
            enableMenuItems();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void enableMenuItems()
        {
            if (currentModule != null)
            {
                currentModule.EnableMenuItems();
            }
        }
    }
}
