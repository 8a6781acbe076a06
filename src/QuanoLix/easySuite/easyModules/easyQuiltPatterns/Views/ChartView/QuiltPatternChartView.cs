using System;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.ChartController;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.AddEditFormView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.InfoPanelView;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.ChartView
{
    /// <summary>
    /// Chart of a single quilt pattern: a title panel over the quilt pattern's form, with its
    /// fields, categories and keywords. Opened with id 0 it holds a new quilt pattern, which the
    /// first save adds to the catalogue.
    /// </summary>
    public class QuiltPatternChartView : IChartView
    {
        private const string MODULENAME = "QuiltPatternChartView.cs";
        private const string MENU_ITEM_NAME = "&QuiltPattern";

        public QuiltPatternChartView(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule)
            : this(0, paneltoolbarheight, suitestatusbar, mdiparent, currentmodule)
        {
        }

        public QuiltPatternChartView(int id, int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule)
        {
            InitializeComponent();

            this.currentID = id;
            this.CurrentChartType = IChartView.ChartTypes.QuiltPatterns;
            this.CurrentChartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.QuiltPatterns.ToString());

            this.panelToolBarHeight = paneltoolbarheight;
            this.suiteStatusBar = suitestatusbar;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
            this.chartController = new QuiltPatternChartController(id, paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, this.CurrentChartTypeID);
        }

        /// <summary>
        /// Puts the title panel at the top and the quilt pattern's form below it, and fills the
        /// form. The window takes the pattern's name, or "New QuiltPattern".
        /// </summary>
        public override bool LoadChart(int chartIndex)
        {
            this.currentChartIndex = chartIndex;
            this.currentFilePath = currentID.ToString();

            QuiltPatternAddEditFormView form = new QuiltPatternAddEditFormView(currentID, mdiParent, currentModule);
            this.currentForm = form;

            IInfoPanelView infoPanelView = new IInfoPanelView(suiteStatusBar, null, currentModule);
            infoPanelView.mdiParent = mdiParent;
            infoPanelView.currentForm = form;
            // The open charts are stored at exit by their panel's id; for this chart that is the
            // pattern's.
            infoPanelView.currentID = currentID;
            infoPanelView.buttonAdd.Visible = false;
            infoPanelView.buttonEdit.Visible = false;
            infoPanelView.buttonDelete.Visible = false;
            infoPanelView.checkBoxShowDeleted.Visible = false;
            infoPanelView.InitializePanel(panelToolBarHeight);
            infoPanelView.buttonAdd.Visible = false;
            infoPanelView.buttonEdit.Visible = false;
            infoPanelView.buttonDelete.Visible = false;
            infoPanelView.checkBoxShowDeleted.Visible = false;
            this.currentInfoPanelView = infoPanelView;

            form.SetData();

            string title = (form.textBoxName.Text != "") ? form.textBoxName.Text : "New QuiltPattern";
            infoPanelView.labelChartTitle.Text = title;
            this.currentChartTitle = title;
            this.Text = title;

            this.Controls.Add(form);
            this.Controls.Add(infoPanelView);

            infoPanelView.ResizePanel(this.ClientSize.Width - 8, 0, 10);
            form.ResizePanel(this.ClientSize.Width - 8, this.ClientSize.Height, infoPanelView.Top + infoPanelView.Height);

            infoPanelView.Visible = true;
            form.Visible = true;
            this.Visible = true;

            return true;
        }

        /// <summary>
        /// Saves the form; a new pattern then takes its id and name in the window.
        /// </summary>
        public override bool SaveChart()
        {
            bool saved = base.SaveChart();

            if (saved && (currentForm != null))
            {
                this.currentID = currentForm.currentID;
                this.currentFilePath = currentID.ToString();
                if (currentInfoPanelView != null)
                {
                    currentInfoPanelView.currentID = currentID;
                    currentInfoPanelView.labelChartTitle.Text = currentForm.textBoxName.Text;
                }
                this.currentChartTitle = currentForm.textBoxName.Text;
                this.Text = currentForm.textBoxName.Text;
            }

            return saved;
        }

        public override string GetMenuItemName()
        {
            return MENU_ITEM_NAME;
        }
    }
}
