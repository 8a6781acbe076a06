/*
 * Runs a modeless find-and-replace dialog over the data grids of open chart views, and hands the
 * actual searching, highlighting, replacing and history storage to FindReplaceFormController. On
 * load it resets the controller with the combo texts, fills the combo boxes from the controller's
 * saved text lists, disables replacing for the thread-list chart types and switches to the replace
 * layout when CurrentMode is Replace. Find Next, Replace and Replace All first pass the current
 * texts to the controller through ResetVariables. After each search the form copies the
 * controller's row, column and found counts into its own fields, where 9999 in row or column means
 * no match. Replace All loops over the Replace handler, which in turn calls the Find Next handler,
 * until that sentinel appears. Closing unhighlights the last match and saves the text lists.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.OpenChartsController;
using QuanoLix.easySuite.easyModules.easyThreads.Controllers.FindReplaceController;
using QuanoLix.easySuite.easyModules.easyThreads.Views.ChartView;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Views.FindReplaceView
{
	/// <summary>
	/// Find and replace dialog for the open charts.
	/// </summary>
	public class FindReplaceForm : System.Windows.Forms.Form
	{
        private const string MODULENAME = "FindReplaceForm.cs";
        /// <summary>
        /// Handed to the controller by the constructors that take a module; otherwise it stays
        /// null.
        /// </summary>
        public easyModule currentModule = null;
        /// <summary>
        /// Read once from the manager's currentChartView at construction and not refreshed
        /// afterwards. Find_Load uses it to decide whether replacing is allowed, and Replace All
        /// uses it to check whether a column is read-only, even when All Open Charts is selected.
        /// </summary>
        private IChartView currentChartView = null;
        /// <summary>
        /// The form that FindReplaceForm is a child of.
        /// mdiParent is used to center the location of FindReplaceForm form onto
        /// the parent form's center.
        /// </summary>
        public Form mdiParent=null;
        /// <summary>
        /// The FindReplaceFormController object that controls
        /// the text being searched for.
        /// </summary>
        public FindReplaceFormController findReplaceFormController= null;
        /// <summary>
        /// Created by the designer, but Find_Resize repositions them at runtime, so their designer
        /// Location values are only starting points.
        /// </summary>
        private System.Windows.Forms.Label labelFindWhat;
        private System.Windows.Forms.ComboBox comboBoxFindWhat;
        private System.Windows.Forms.Label labelReplaceWith;
        private System.Windows.Forms.ComboBox comboBoxReplaceWith;
        private System.Windows.Forms.CheckBox checkBoxMatchCase;
        private System.Windows.Forms.CheckBox checkBoxMatchWholeWord;
        private System.Windows.Forms.GroupBox groupBoxDirection;
        private System.Windows.Forms.RadioButton radioButtonUp;
        private System.Windows.Forms.RadioButton radioButtonDown;
        private System.Windows.Forms.GroupBox groupBoxSearch;
        private System.Windows.Forms.RadioButton radioButtonCurrentChart;
        private System.Windows.Forms.RadioButton radioButtonAllOpenCharts;
        private System.Windows.Forms.Button buttonFindNext;
        private System.Windows.Forms.Button buttonReplace;
        private System.Windows.Forms.Button buttonReplaceAll;
        private System.Windows.Forms.Button buttonClose;
        /// <summary>
        /// The ErrorLogger object used for error logging.
        /// </summary>
        public ErrorLogger errorLogger = new ErrorLogger();
        /// <summary>
        /// Zero based index of the current row that is being searched.
        /// </summary>
        private int currentRowIndex = 0;
        /// <summary>
        /// Zero based index of the current column that is being searched.
        /// </summary>
        private int currentColumnIndex = 0;
        /// <summary>
        /// Index (equal to 9999) of the current row that was not found to
        /// contain the desired text to search for.
        /// </summary>
        private int unfoundRowIndex = 9999;
        /// <summary>
        /// Index (equal to 9999) of the current column that was not found to
        /// contain the desired text to search for.
        /// </summary>
        private int unfoundColumnIndex = 9999;
        /// <summary>
        /// Count of the number of text values found to match the search text.
        /// </summary>
        private int foundCount = 0;
        /// <summary>
        /// Indicates the type of find form to display.
        /// 
        /// Options are: Find or Replace.
        /// </summary>
        public Mode CurrentMode=Mode.Find;
        /// <summary>
        /// Chooses the initial layout: Replace shows the replace row and the Replace All button on
        /// load, while Find keeps them hidden until Replace is first clicked.
        /// </summary>
        public enum Mode
        {
            Find=0,
            Replace=1,
        }
        /// <summary>
        /// Pixel gaps that Find_Resize uses between stacked controls and from the client edges;
        /// displayReplaceControls uses its own fixed gap of 10 instead.
        /// </summary>
        public int heightMargin=8;
        public int widthMargin=8;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// No chart manager is given, so currentChartView stays null and the controller is built
        /// with no arguments.
        /// </summary>
        public FindReplaceForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            findReplaceFormController = new FindReplaceFormController();
        }
        public FindReplaceForm(easyModule currentmodule)
        {
            InitializeComponent();
            currentModule = currentmodule;
            findReplaceFormController = new FindReplaceFormController(currentModule);
        }
        /// <summary>
        /// Each constructor that takes a manager accepts null and leaves currentChartView null in
        /// that case, but still passes the manager, null or not, on to the controller.
        /// </summary>
        public FindReplaceForm(OpenChartsManager openchartsmanager)
        {
            InitializeComponent();
            if (openchartsmanager != null)
            {
                currentChartView = openchartsmanager.currentChartView;
            }
            findReplaceFormController = new FindReplaceFormController(openchartsmanager);
        }
        public FindReplaceForm(OpenChartsManager openchartsmanager, easyModule currentmodule)
        {
            InitializeComponent();
            if (openchartsmanager != null)
            {
                currentChartView = openchartsmanager.currentChartView;
            }
            currentModule = currentmodule;
            findReplaceFormController = new FindReplaceFormController(openchartsmanager, currentModule);
        }
        /// <summary>
        /// Only the constructors that take a parent form set mdiParent, which SetLocation uses for
        /// centering and buttonReplace_Click uses for reordering windows.
        /// </summary>
        public FindReplaceForm(OpenChartsManager openchartsmanager, Form mdiparent)
        {
            InitializeComponent();
            if (openchartsmanager != null)
            {
                currentChartView = openchartsmanager.currentChartView;
            }
            mdiParent = mdiparent;
            findReplaceFormController = new FindReplaceFormController(openchartsmanager, mdiparent);
        }
        public FindReplaceForm(OpenChartsManager openchartsmanager, Form mdiparent, easyModule currentmodule)
        {
            InitializeComponent();
            if (openchartsmanager != null)
            {
                currentChartView = openchartsmanager.currentChartView;
            }
            mdiParent = mdiparent;
            currentModule = currentmodule;
            findReplaceFormController = new FindReplaceFormController(openchartsmanager, mdiparent, currentModule);
        }
        /// <summary>
        /// CurrentMode is set before Load, so Find_Load can show the replace layout; the mode
        /// itself is not passed to the controller.
        /// </summary>
        public FindReplaceForm(OpenChartsManager openchartsmanager, FindReplaceForm.Mode currentmode)
        {
            InitializeComponent();
            if (openchartsmanager != null)
            {
                currentChartView = openchartsmanager.currentChartView;
            }
            CurrentMode = currentmode;
            findReplaceFormController = new FindReplaceFormController(openchartsmanager);
        }
        public FindReplaceForm(OpenChartsManager openchartsmanager, FindReplaceForm.Mode currentmode, easyModule currentmodule)
        {
            InitializeComponent();
            if (openchartsmanager != null)
            {
                currentChartView = openchartsmanager.currentChartView;
            }
            CurrentMode = currentmode;
            currentModule = currentmodule;
            findReplaceFormController = new FindReplaceFormController(openchartsmanager, currentModule);
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// InitializeComponent never assigns components, so it stays null here and only the
			// base disposal does any work.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FindReplaceForm));
            this.labelFindWhat = new System.Windows.Forms.Label();
            this.comboBoxFindWhat = new System.Windows.Forms.ComboBox();
            this.labelReplaceWith = new System.Windows.Forms.Label();
            this.comboBoxReplaceWith = new System.Windows.Forms.ComboBox();
            this.checkBoxMatchCase = new System.Windows.Forms.CheckBox();
            this.checkBoxMatchWholeWord = new System.Windows.Forms.CheckBox();
            this.groupBoxDirection = new System.Windows.Forms.GroupBox();
            this.radioButtonDown = new System.Windows.Forms.RadioButton();
            this.radioButtonUp = new System.Windows.Forms.RadioButton();
            this.groupBoxSearch = new System.Windows.Forms.GroupBox();
            this.radioButtonAllOpenCharts = new System.Windows.Forms.RadioButton();
            this.radioButtonCurrentChart = new System.Windows.Forms.RadioButton();
            this.buttonFindNext = new System.Windows.Forms.Button();
            this.buttonReplace = new System.Windows.Forms.Button();
            this.buttonReplaceAll = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.groupBoxDirection.SuspendLayout();
            this.groupBoxSearch.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelFindWhat
            // 
            this.labelFindWhat.Location = new System.Drawing.Point(8, 13);
            this.labelFindWhat.Name = "labelFindWhat";
            this.labelFindWhat.Size = new System.Drawing.Size(56, 15);
            this.labelFindWhat.TabIndex = 1;
            this.labelFindWhat.Text = "Find what:";
            // 
            // comboBoxFindWhat
            // 
            this.comboBoxFindWhat.Location = new System.Drawing.Point(80, 10);
            this.comboBoxFindWhat.Name = "comboBoxFindWhat";
            this.comboBoxFindWhat.Size = new System.Drawing.Size(328, 21);
            this.comboBoxFindWhat.TabIndex = 2;
            this.comboBoxFindWhat.KeyUp += new System.Windows.Forms.KeyEventHandler(this.comboBoxFindWhat_KeyUp);
            this.comboBoxFindWhat.Leave += new System.EventHandler(this.comboBoxFindWhat_Leave);
            // 
            // labelReplaceWith
            // 
            this.labelReplaceWith.Location = new System.Drawing.Point(8, 40);
            this.labelReplaceWith.Name = "labelReplaceWith";
            this.labelReplaceWith.Size = new System.Drawing.Size(72, 15);
            this.labelReplaceWith.TabIndex = 3;
            this.labelReplaceWith.Text = "Replace with:";
            this.labelReplaceWith.Visible = false;
            // 
            // comboBoxReplaceWith
            // 
            this.comboBoxReplaceWith.Location = new System.Drawing.Point(80, 40);
            this.comboBoxReplaceWith.Name = "comboBoxReplaceWith";
            this.comboBoxReplaceWith.Size = new System.Drawing.Size(328, 21);
            this.comboBoxReplaceWith.TabIndex = 4;
            this.comboBoxReplaceWith.Visible = false;
            this.comboBoxReplaceWith.Leave += new System.EventHandler(this.comboBoxReplaceWith_Leave);
            // 
            // checkBoxMatchCase
            // 
            this.checkBoxMatchCase.Location = new System.Drawing.Point(8, 40);
            this.checkBoxMatchCase.Name = "checkBoxMatchCase";
            this.checkBoxMatchCase.TabIndex = 5;
            this.checkBoxMatchCase.Text = "Match &case";
            // 
            // checkBoxMatchWholeWord
            // 
            this.checkBoxMatchWholeWord.Location = new System.Drawing.Point(8, 72);
            this.checkBoxMatchWholeWord.Name = "checkBoxMatchWholeWord";
            this.checkBoxMatchWholeWord.Size = new System.Drawing.Size(128, 24);
            this.checkBoxMatchWholeWord.TabIndex = 6;
            this.checkBoxMatchWholeWord.Text = "Match &whole word";
            // 
            // groupBoxDirection
            // 
            this.groupBoxDirection.Controls.Add(this.radioButtonDown);
            this.groupBoxDirection.Controls.Add(this.radioButtonUp);
            this.groupBoxDirection.Location = new System.Drawing.Point(136, 40);
            this.groupBoxDirection.Name = "groupBoxDirection";
            this.groupBoxDirection.Size = new System.Drawing.Size(128, 80);
            this.groupBoxDirection.TabIndex = 7;
            this.groupBoxDirection.TabStop = false;
            this.groupBoxDirection.Text = "Direction";
            // 
            // radioButtonDown
            // 
            this.radioButtonDown.Checked = true;
            this.radioButtonDown.Location = new System.Drawing.Point(16, 48);
            this.radioButtonDown.Name = "radioButtonDown";
            this.radioButtonDown.TabIndex = 1;
            this.radioButtonDown.TabStop = true;
            this.radioButtonDown.Text = "&Down";
            this.radioButtonDown.CheckedChanged += new System.EventHandler(this.radioButtonDown_CheckedChanged);
            // 
            // radioButtonUp
            // 
            this.radioButtonUp.Location = new System.Drawing.Point(16, 24);
            this.radioButtonUp.Name = "radioButtonUp";
            this.radioButtonUp.TabIndex = 0;
            this.radioButtonUp.Text = "&Up";
            this.radioButtonUp.CheckedChanged += new System.EventHandler(this.radioButtonUp_CheckedChanged);
            // 
            // groupBoxSearch
            // 
            this.groupBoxSearch.Controls.Add(this.radioButtonAllOpenCharts);
            this.groupBoxSearch.Controls.Add(this.radioButtonCurrentChart);
            this.groupBoxSearch.Location = new System.Drawing.Point(280, 40);
            this.groupBoxSearch.Name = "groupBoxSearch";
            this.groupBoxSearch.Size = new System.Drawing.Size(128, 80);
            this.groupBoxSearch.TabIndex = 8;
            this.groupBoxSearch.TabStop = false;
            this.groupBoxSearch.Text = "Search";
            // 
            // radioButtonAllOpenCharts
            // 
            this.radioButtonAllOpenCharts.BackColor = System.Drawing.Color.Transparent;
            this.radioButtonAllOpenCharts.Location = new System.Drawing.Point(16, 48);
            this.radioButtonAllOpenCharts.Name = "radioButtonAllOpenCharts";
            this.radioButtonAllOpenCharts.Size = new System.Drawing.Size(112, 24);
            this.radioButtonAllOpenCharts.TabIndex = 1;
            this.radioButtonAllOpenCharts.Text = "All &Open Charts";
            this.radioButtonAllOpenCharts.CheckedChanged += new System.EventHandler(this.radioButtonAllOpenCharts_CheckedChanged);
            // 
            // radioButtonCurrentChart
            // 
            this.radioButtonCurrentChart.Checked = true;
            this.radioButtonCurrentChart.Location = new System.Drawing.Point(16, 24);
            this.radioButtonCurrentChart.Name = "radioButtonCurrentChart";
            this.radioButtonCurrentChart.TabIndex = 0;
            this.radioButtonCurrentChart.TabStop = true;
            this.radioButtonCurrentChart.Text = "Current Chart";
            this.radioButtonCurrentChart.CheckedChanged += new System.EventHandler(this.radioButtonCurrentChart_CheckedChanged);
            // 
            // buttonFindNext
            // 
            this.buttonFindNext.Location = new System.Drawing.Point(416, 8);
            this.buttonFindNext.Name = "buttonFindNext";
            this.buttonFindNext.Size = new System.Drawing.Size(88, 24);
            this.buttonFindNext.TabIndex = 9;
            this.buttonFindNext.Text = "&Find Next";
            this.buttonFindNext.Click += new System.EventHandler(this.buttonFindNext_Click);
            // 
            // buttonReplace
            // 
            this.buttonReplace.Location = new System.Drawing.Point(416, 40);
            this.buttonReplace.Name = "buttonReplace";
            this.buttonReplace.Size = new System.Drawing.Size(88, 24);
            this.buttonReplace.TabIndex = 10;
            this.buttonReplace.Text = "&Replace";
            this.buttonReplace.Click += new System.EventHandler(this.buttonReplace_Click);
            // 
            // buttonReplaceAll
            // 
            this.buttonReplaceAll.Location = new System.Drawing.Point(416, 72);
            this.buttonReplaceAll.Name = "buttonReplaceAll";
            this.buttonReplaceAll.Size = new System.Drawing.Size(88, 24);
            this.buttonReplaceAll.TabIndex = 11;
            this.buttonReplaceAll.Text = "Replace &All";
            this.buttonReplaceAll.Visible = false;
            this.buttonReplaceAll.Click += new System.EventHandler(this.buttonReplaceAll_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(416, 72);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(88, 24);
            this.buttonClose.TabIndex = 12;
            this.buttonClose.Text = "&Close";
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // Find
            // 
            this.AcceptButton = this.buttonFindNext;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(512, 126);
            this.Controls.Add(this.labelFindWhat);
            this.Controls.Add(this.comboBoxFindWhat);
            this.Controls.Add(this.labelReplaceWith);
            this.Controls.Add(this.comboBoxReplaceWith);
            this.Controls.Add(this.checkBoxMatchWholeWord);
            this.Controls.Add(this.checkBoxMatchCase);
            this.Controls.Add(this.groupBoxDirection);
            this.Controls.Add(this.groupBoxSearch);
            this.Controls.Add(this.buttonFindNext);
            this.Controls.Add(this.buttonReplace);
            this.Controls.Add(this.buttonReplaceAll);
            this.Controls.Add(this.buttonClose);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Find";
            this.ShowInTaskbar = false;
            this.Text = "Find";
            this.TopMost = true;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Find_Closing);
            this.Load += new System.EventHandler(this.Find_Load);
            this.Resize += new System.EventHandler(this.Find_Resize);
            this.Activated += new System.EventHandler(this.Find_Activated);
            this.groupBoxDirection.ResumeLayout(false);
            this.groupBoxSearch.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        private void Find_Load(object sender, System.EventArgs e)
        {
            // Centering runs before displayReplaceControls enlarges the form, so in Replace mode
            // the position is computed from the smaller designer client size.
            SetLocation();

            if (findReplaceFormController != null)
            {
                if (comboBoxFindWhat != null)
                {
                    // The combos are reset with whatever text they hold at this point, before any
                    // history has been loaded into them.
                    findReplaceFormController.ResetVariables(true, comboBoxFindWhat.Text, comboBoxReplaceWith.Text);
                }
                // loadReplaceWithComboBox does not fetch the lists itself, so it relies on this
                // call (or the one inside loadFindWhatComboBox) having filled
                // currentReplaceTextList first.
                findReplaceFormController.GetTextLists();
            }
            
            loadFindWhatComboBox();

            if (currentChartView != null)
            {
                // Thread-list charts can be searched but not edited from here: both replace
                // buttons are disabled, while Find Next stays enabled.
                if (currentChartView.currentChartType == IChartView.ChartTypes.AvailableThreads ||
                    currentChartView.currentChartType == IChartView.ChartTypes.MatchingThread)
                {
                    if (buttonReplace != null)
                    {
                        buttonReplace.Enabled = false;
                        buttonReplaceAll.Enabled = false;
                    }
                }
            }

            if (CurrentMode == Mode.Replace)
            {
                displayReplaceControls();
            }

            if (comboBoxFindWhat != null)
            {
                comboBoxFindWhat.BringToFront();
                comboBoxFindWhat.Focus();
            }
            // The layout pass runs last, so the final positions reflect whether the replace row
            // became visible.
            Find_Resize(sender, e);
            BringToFront();
        }

        private void Find_Activated(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Lays out the controls top to bottom and left to right from the margins, and inserts the
        /// replace row when labelReplaceWith is visible. With margins of 8, labelFindWhat at (8,8)
        /// with width 56 puts comboBoxFindWhat at left 72. With a client width of 512 and a button
        /// width of 88, Find Next lands at left 416, so the find combo's width becomes
        /// 416-8-72=336.
        /// </summary>
        private void Find_Resize(object sender, System.EventArgs e)
        {
            labelFindWhat.Top = heightMargin;
            labelFindWhat.Left = widthMargin;

            comboBoxFindWhat.Top = heightMargin;
            comboBoxFindWhat.Left = labelFindWhat.Left + labelFindWhat.Width + widthMargin;

            if (labelReplaceWith.Visible == true)
            {
                // comboBoxReplaceWith is moved but not resized, so it keeps its designer width of
                // 328.
                labelReplaceWith.Top = labelFindWhat.Top + labelFindWhat.Height + heightMargin;
                labelReplaceWith.Left = widthMargin;

                comboBoxReplaceWith.Top = comboBoxFindWhat.Top + comboBoxFindWhat.Height + heightMargin;
                comboBoxReplaceWith.Left = labelReplaceWith.Left + labelReplaceWith.Width + widthMargin;
            }

            checkBoxMatchCase.Left = widthMargin;
            if (labelReplaceWith.Visible == true)
            {
                checkBoxMatchCase.Top = labelReplaceWith.Top + labelReplaceWith.Height + heightMargin;
            }
            else
            {
                checkBoxMatchCase.Top = labelFindWhat.Top + labelFindWhat.Height + heightMargin;
            }

            checkBoxMatchWholeWord.Left = widthMargin;
            checkBoxMatchWholeWord.Top = checkBoxMatchCase.Top + checkBoxMatchCase.Height + heightMargin;

            // With the whole-word checkbox at left 8 and width 128, the Direction group starts at
            // 8+128+8=144, and the Search group follows one group width plus a margin to its
            // right.
            groupBoxDirection.Left = checkBoxMatchWholeWord.Left + checkBoxMatchWholeWord.Width + widthMargin;
            if (labelReplaceWith.Visible == true)
            {
                groupBoxDirection.Top = comboBoxReplaceWith.Top + comboBoxReplaceWith.Height + heightMargin;
            }
            else
            {
                groupBoxDirection.Top = comboBoxFindWhat.Top + comboBoxFindWhat.Height + heightMargin;
            }

            groupBoxSearch.Left = groupBoxDirection.Left + groupBoxDirection.Width + widthMargin;
            if (labelReplaceWith.Visible == true)
            {
                groupBoxSearch.Top = comboBoxReplaceWith.Top + comboBoxReplaceWith.Height + heightMargin;
            }
            else
            {
                groupBoxSearch.Top = comboBoxFindWhat.Top + comboBoxFindWhat.Height + heightMargin;
            }

            buttonFindNext.Top = heightMargin;
            // The button column is right-aligned against the current client width, and each button
            // is stacked one height plus a margin below the one above it.
            buttonFindNext.Left = ClientSize.Width - widthMargin - buttonFindNext.Width;
            
            buttonReplace.Top = buttonFindNext.Top + buttonFindNext.Height + heightMargin;
            buttonReplace.Left = buttonFindNext.Left;

            buttonReplaceAll.Top = buttonReplace.Top + buttonReplace.Height + heightMargin;
            buttonReplaceAll.Left = buttonFindNext.Left;

            buttonClose.Left = buttonFindNext.Left;
            // Close sits below Replace All while that button is visible; otherwise it takes the
            // slot directly under Replace.
            if (buttonReplaceAll.Visible == true)
            {
                buttonClose.Top = buttonReplaceAll.Top + buttonReplaceAll.Height + heightMargin;
            }
            else
            {
                buttonClose.Top = buttonReplace.Top + buttonReplace.Height + heightMargin;
            }

            // The find combo is widened or narrowed to fill the space up to the button column
            // whenever the form resizes.
            comboBoxFindWhat.Width = buttonFindNext.Left - widthMargin - comboBoxFindWhat.Left;
        }

        private void Find_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (findReplaceFormController != null)
            {
                // The highlight is removed before the lists are saved, so the grid is left without
                // a marked match when the dialog goes away.
                findReplaceFormController.UnhighlightFoundText();
                findReplaceFormController.SaveTextLists();
            }
        }

        /// <summary>
        /// Positions the controls with the designer coordinates and a 10-pixel gap rather than the
        /// margins. Setting Size raises Resize, so Find_Resize runs while the replace row is still
        /// hidden. Find_Load calls Find_Resize again afterwards, but the Replace-button path does
        /// not.
        /// </summary>
        private void displayReplaceControls()
        {
            int marginHeight = 10;

            int start = comboBoxReplaceWith.Top + comboBoxReplaceWith.Height + marginHeight;
            checkBoxMatchCase.Top = start;
            checkBoxMatchWholeWord.Top = checkBoxMatchCase.Top + checkBoxMatchCase.Height + marginHeight;

            groupBoxDirection.Top = start;
            groupBoxSearch.Top = start;

            buttonClose.Top = buttonReplaceAll.Top + buttonReplaceAll.Height + marginHeight;

            // This sets the outer window size, borders included, not ClientSize.
            this.Size = new System.Drawing.Size(520, 192);

            labelReplaceWith.Visible = true;
            comboBoxReplaceWith.Visible = true;

            buttonReplaceAll.Visible = true;

            // Items are appended without being cleared; this is safe because the method runs only
            // while the replace row is hidden, which happens at most once per form.
            loadReplaceWithComboBox();
        }

        private void comboBoxFindWhat_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            
        }

        /// <summary>
        /// AddToTextList returns the list, and the result is stored back, so the typed text becomes
        /// part of the history that Find_Closing saves.
        /// </summary>
        private void comboBoxFindWhat_Leave(object sender, System.EventArgs e)
        {
            if (findReplaceFormController != null)
            {
                findReplaceFormController.ResetVariables(false, comboBoxFindWhat.Text, comboBoxReplaceWith.Text);
                findReplaceFormController.currentSearchTextList = findReplaceFormController.AddToTextList(findReplaceFormController.currentSearchTextList, comboBoxFindWhat.Text);
            }
        }

        private void comboBoxReplaceWith_Leave(object sender, System.EventArgs e)
        {
            if (findReplaceFormController != null)
            {
                findReplaceFormController.ResetVariables(false, comboBoxFindWhat.Text, comboBoxReplaceWith.Text);
                findReplaceFormController.currentReplaceTextList = findReplaceFormController.AddToTextList(findReplaceFormController.currentReplaceTextList, comboBoxReplaceWith.Text);
            }
        }

        /// <summary>
        /// Flow: reset the controller with the current texts, clear the previous highlight, search,
        /// copy the indices and count back, then highlight the match or report no result. Replace
        /// and Replace All reuse this handler and read the copied indices afterwards.
        /// </summary>
        private void buttonFindNext_Click(object sender, System.EventArgs e)
        {
            // The button is the form's AcceptButton, and it stays disabled for the whole duration
            // of the search.
            buttonFindNext.Enabled = false;

            if (findReplaceFormController != null)
            {
                findReplaceFormController.ResetVariables(false, comboBoxFindWhat.Text, comboBoxReplaceWith.Text);
                findReplaceFormController.UnhighlightFoundText();
                findReplaceFormController.FindNext(radioButtonUp.Checked, radioButtonAllOpenCharts.Checked, checkBoxMatchWholeWord.Checked, checkBoxMatchCase.Checked);
                currentRowIndex = findReplaceFormController.currentRowIndex;
                currentColumnIndex = findReplaceFormController.currentColumnIndex;
                foundCount = findReplaceFormController.foundCount;

                // A match needs both indices to differ from the 9999 sentinels. For example, if
                // the controller returns row 9999 with foundCount 0, DisplayNotFound runs; with
                // foundCount 3 it is DisplayNoMoreFound instead, because earlier matches were
                // already reported.
                if ((currentRowIndex != unfoundRowIndex) && (currentColumnIndex != unfoundColumnIndex))
                {
                    findReplaceFormController.HighlightFoundText();
                }
                else
                {
                    if (foundCount == 0)
                    {
                        findReplaceFormController.DisplayNotFound();
                    }
                    else
                    {
                        findReplaceFormController.DisplayNoMoreFound();
                    }
                }

                buttonFindNext.Enabled = true;
                buttonFindNext.Focus();
                findReplaceFormController.SetCurrentCell(-2);
            }

            // Focus and front order are restored, because the controller's work on the grid may
            // have moved focus away from the dialog.
            Focus();
            BringToFront();
            BringToFront();
        }

        /// <summary>
        /// In the find-only layout, the first click only reveals the replace controls and searches
        /// nothing. Later clicks run the Find Next handler and then ask the controller to replace
        /// and re-highlight the cell it found.
        /// </summary>
        private void buttonReplace_Click(object sender, System.EventArgs e)
        {
            buttonReplace.Enabled = false;

            if (findReplaceFormController != null)
            {
                findReplaceFormController.ResetVariables(false, comboBoxFindWhat.Text, comboBoxReplaceWith.Text);

                if (comboBoxReplaceWith.Visible == false)
                {
                    displayReplaceControls();
                }
                else
                {
                    // This updates currentRowIndex and currentColumnIndex, which the loop in
                    // buttonReplaceAll_Click reads to decide whether to continue.
                    buttonFindNext_Click(sender, e);
                    findReplaceFormController.Replace();
                    findReplaceFormController.HighlightFoundText();
                }

                buttonReplace.Enabled = true;
                buttonReplace.Focus();
                findReplaceFormController.SetCurrentCell(-2);
            }
            Focus();
            BringToFront();
            // The parent is raised after this form, and this form is raised once more at the end,
            // so the dialog ends up above its parent.
            if (mdiParent != null)
            {
                mdiParent.SendToBack();
                mdiParent.BringToFront();
            }
            BringToFront();
        }

        /// <summary>
        /// Each pass calls buttonReplace_Click, which disables and re-enables the Replace button.
        /// The controller's replacedCount counts only replacements whose column in the current chart's data row is
        /// writable.
        /// </summary>
        private void buttonReplaceAll_Click(object sender, System.EventArgs e)
        {
            buttonReplaceAll.Enabled = false;

            if (findReplaceFormController != null)
            {
                // The reset happens once before the loop; each pass then resets again with false
                // through buttonReplace_Click.
                findReplaceFormController.ResetVariables(true, comboBoxFindWhat.Text, comboBoxReplaceWith.Text);
            }

            // Each pass performs one find-and-replace, and the loop ends only when the Find Next
            // handler reports the sentinel row or column. Because the condition is checked after
            // the body, at least one search always runs.
            do
            {
                buttonReplace_Click(sender, e);

                // The sentinel column is excluded before it is used as an index into the table's
                // Columns.
                if (currentColumnIndex != unfoundColumnIndex)
                {
                    if (currentChartView != null)
                    {
                        if (currentChartView.currentDatagridView != null)
                        {
                            if (currentChartView.currentDatagridView.CurrentDataRow != null)
                            {
                                // Only replacements into writable columns of the current chart's
                                // data row are counted, so read-only hits are searched but add
                                // nothing to replacedCount.
                                if (currentChartView.currentDatagridView.CurrentDataRow.Table.Columns[currentColumnIndex].ReadOnly == false)
                                {
                                    findReplaceFormController.replacedCount++;
                                }
                            }
                        }
                    }
                }
            } while ((currentRowIndex != unfoundRowIndex) && (currentColumnIndex != unfoundColumnIndex));

            if (findReplaceFormController != null)
            {
                // The summary comes from the controller, which holds the count gathered by the
                // loop above.
                findReplaceFormController.DisplayReplacedAll();
                findReplaceFormController.SetCurrentCell(-2);
            }

            buttonReplaceAll.Enabled = true;
            buttonReplaceAll.Focus();
            Focus();
            BringToFront();
        }

        private void buttonClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Switching a radio group raises CheckedChanged on both the button being checked and the
        /// one being unchecked, so each switch resets the controller twice with a first argument of
        /// true.
        /// </summary>
        private void radioButtonUp_CheckedChanged(object sender, System.EventArgs e)
        {
            if (findReplaceFormController != null)
            {
                findReplaceFormController.ResetVariables(true, comboBoxFindWhat.Text, comboBoxReplaceWith.Text);
            }
        }

        private void radioButtonDown_CheckedChanged(object sender, System.EventArgs e)
        {
            if (findReplaceFormController != null)
            {
                findReplaceFormController.ResetVariables(true, comboBoxFindWhat.Text, comboBoxReplaceWith.Text);
            }
        }

        private void radioButtonCurrentChart_CheckedChanged(object sender, System.EventArgs e)
        {
            if (findReplaceFormController != null)
            {
                findReplaceFormController.ResetVariables(true, comboBoxFindWhat.Text, comboBoxReplaceWith.Text);
            }
        }

        private void radioButtonAllOpenCharts_CheckedChanged(object sender, System.EventArgs e)
        {
            if (findReplaceFormController != null)
            {
                findReplaceFormController.ResetVariables(true, comboBoxFindWhat.Text, comboBoxReplaceWith.Text);
            }
        }

        /// <summary>
        /// Skips null and empty entries and appends the rest in list order. It does not clear
        /// Items, so it relies on running only once, from Find_Load.
        /// </summary>
        private void loadFindWhatComboBox()
        {
            int i;

            if (findReplaceFormController != null)
            {
                findReplaceFormController.GetTextLists();

                if (findReplaceFormController.currentSearchTextList != null)
                {
                    for (i = 0; i < findReplaceFormController.currentSearchTextList.Length; i++)
                    {
                        if ((findReplaceFormController.currentSearchTextList[i] != null) && (findReplaceFormController.currentSearchTextList[i] != ""))
                        {
                            comboBoxFindWhat.Items.Add(findReplaceFormController.currentSearchTextList[i]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the replace list without calling GetTextLists, so it shows whatever the controller
        /// loaded most recently.
        /// </summary>
        private void loadReplaceWithComboBox()
        {
            int i;

            if (findReplaceFormController != null)
            {
                if (findReplaceFormController.currentReplaceTextList != null)
                {
                    for (i = 0; i < findReplaceFormController.currentReplaceTextList.Length; i++)
                    {
                        if ((findReplaceFormController.currentReplaceTextList[i] != null) && (findReplaceFormController.currentReplaceTextList[i] != ""))
                        {
                            comboBoxReplaceWith.Items.Add(findReplaceFormController.currentReplaceTextList[i]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Positions this form at the center of the form
        /// it is a child of.
        /// </summary>
        public void SetLocation()
        {
            // Centers using client sizes only. For a parent client area of 1000x700 and this form
            // at 512x126, x=(1000-512)/2=244 and y=(700-126)/2=287. If this form is larger than
            // the parent, the offsets become negative.
            int x, y;

            if (mdiParent == null)
            {
                // Without a parent, the form is placed at a fixed position of (50,50).
                Location = new System.Drawing.Point(50, 50);
            }
            else
            {
                if (mdiParent != null)
                {
                    x = (mdiParent.ClientSize.Width - ClientSize.Width) / 2;
                    y = (mdiParent.ClientSize.Height - ClientSize.Height) / 2;
                    Location = new System.Drawing.Point((x), (y));
                }
            }
        }
        
    }
}
