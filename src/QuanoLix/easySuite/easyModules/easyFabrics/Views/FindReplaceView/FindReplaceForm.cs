using System;
using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.FindReplaceController;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.OpenChartsController;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Views.FindReplaceView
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
        private CheckBox checkBoxMatchWholeWord;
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
            InitializeComponent();

            mdiParent = mdiparent;
            currentModule = currentmodule;
            findReplaceFormController = new FindReplaceFormController(openchartsmanager, mdiparent, currentmodule);
            findReplaceFormController.GetTextLists();
            CurrentMode = Mode.FindMode;
        }

        private void InitializeComponent()
        {
            labelFind = new Label();
            comboBoxFind = new ComboBox();
            labelReplace = new Label();
            comboBoxReplace = new ComboBox();
            checkBoxMatchCase = new CheckBox();
            checkBoxMatchWholeWord = new CheckBox();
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
            checkBoxMatchWholeWord.Location = new Point(8, 96);
            checkBoxMatchWholeWord.Size = new Size(160, 20);
            checkBoxMatchWholeWord.Text = "Match &whole word";
            checkBoxMatchWholeWord.TabIndex = 7;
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
            Controls.Add(checkBoxMatchWholeWord);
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
            fillLists();
        }

        private void fillLists()
        {
            comboBoxFind.Items.Clear();
            comboBoxReplace.Items.Clear();
            foreach (string text in findReplaceFormController.currentSearchTextList ?? new string[0])
            {
                if (text != null && text != "") comboBoxFind.Items.Add(text);
            }
            foreach (string text in findReplaceFormController.currentReplaceTextList ?? new string[0])
            {
                if (text != null && text != "") comboBoxReplace.Items.Add(text);
            }
        }

        /// <summary>
        /// Puts the texts used at the top of the module's search and replace lists and saves them
        /// in the preferences, so they are offered again next time.
        /// </summary>
        private void rememberTexts(string searchText, string replaceText)
        {
            if (searchText != "")
            {
                findReplaceFormController.currentSearchTextList = findReplaceFormController.AddToTextList(findReplaceFormController.currentSearchTextList, searchText);
            }
            if (replaceText != null && replaceText != "")
            {
                findReplaceFormController.currentReplaceTextList = findReplaceFormController.AddToTextList(findReplaceFormController.currentReplaceTextList, replaceText);
            }
            findReplaceFormController.SaveTextLists();
            fillLists();
            comboBoxFind.Text = searchText;
            comboBoxReplace.Text = replaceText;
        }

        private void notFound()
        {
            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
            commonFormFunctions.MsgBox(this, "Cannot find \"" + comboBoxFind.Text + "\".", Text, MessageBoxButtons.OK);
        }

        /// <summary>
        /// A new search text starts the search over from the current cell; the same text goes on
        /// from the last match.
        /// </summary>
        private bool findNext(string searchText, string replaceText)
        {
            findReplaceFormController.ResetVariables(searchText != lastSearchText, searchText, replaceText);
            lastSearchText = searchText;
            findReplaceFormController.FindNext(false, false, checkBoxMatchWholeWord.Checked, checkBoxMatchCase.Checked);
            if (findReplaceFormController.IsFound)
            {
                // The found row becomes the grid's current row, which Replace writes to.
                findReplaceFormController.HighlightFoundText();
            }
            // Showing a match (or a replacement) raises the suite's window; this form is put back
            // in front of it.
            BringToFront();
            return findReplaceFormController.IsFound;
        }

        private string lastSearchText = null;

        private void buttonFindNext_Click(object sender, EventArgs e)
        {
            string searchText = comboBoxFind.Text;
            if (searchText == "")
            {
                return;
            }
            if (!findNext(searchText, comboBoxReplace.Text))
            {
                notFound();
            }
            rememberTexts(searchText, "");
        }

        /// <summary>
        /// Replaces in the match found last (finding one first when there is none yet), then moves
        /// on to the next match.
        /// </summary>
        private void buttonReplace_Click(object sender, EventArgs e)
        {
            string searchText = comboBoxFind.Text;
            string replaceText = comboBoxReplace.Text;
            if (searchText == "")
            {
                return;
            }

            if (searchText != lastSearchText || !findReplaceFormController.IsFound)
            {
                if (!findNext(searchText, replaceText))
                {
                    notFound();
                    rememberTexts(searchText, replaceText);
                    return;
                }
            }
            findReplaceFormController.ResetVariables(false, searchText, replaceText);
            findReplaceFormController.Replace();
            if (!findNext(searchText, replaceText))
            {
                notFound();
            }
            rememberTexts(searchText, replaceText);
            enableMenuItems();
        }

        /// <summary>
        /// Replaces every match in the chart in front. A cell is visited once, so a replacement
        /// that still holds the searched text does not loop.
        /// </summary>
        private void buttonReplaceAll_Click(object sender, EventArgs e)
        {
            string searchText = comboBoxFind.Text;
            string replaceText = comboBoxReplace.Text;
            if (searchText == "")
            {
                return;
            }

            int changed = 0;
            System.Collections.Generic.HashSet<Tuple<object, int>> visited = new System.Collections.Generic.HashSet<Tuple<object, int>>();
            lastSearchText = null;
            while (findNext(searchText, replaceText))
            {
                // A cell is known by its row, not the row's index, and after each replacement the search starts again
                // at the top: a replacement in the column the chart is sorted by moves its row, and the fabric then at
                // that index would be left unreplaced.
                Tuple<object, int> cell = Tuple.Create((object)findReplaceFormController.openChartsManager.currentChart.currentGrid.CurrentDataRow, findReplaceFormController.currentColumnIndex);
                if (visited.Add(cell))
                {
                    findReplaceFormController.Replace();
                    changed++;
                    lastSearchText = null;
                }
            }

            CommonFormFunctions commonFormFunctions = new CommonFormFunctions();
            commonFormFunctions.MsgBox(this, changed + " occurrence(s) replaced.", Text, MessageBoxButtons.OK);
            rememberTexts(searchText, replaceText);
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
