using System;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.ChartController;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.AddEditFormView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.InfoPanelView;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.ChartView
{
    /// <summary>
    /// Chart of a single sewing pattern: its info panel (title, picture and buttons) over the sewing pattern's form, with its
    /// fields, categories and keywords. Opened with id 0 it holds a new sewing pattern, which the
    /// first save adds to the catalogue.
    /// </summary>
    public class SewingPatternChartView : IChartView
    {
        private const string MODULENAME = "SewingPatternChartView.cs";
        private const string MENU_ITEM_NAME = "&SewingPattern";

        public SewingPatternChartView(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule)
            : this(0, paneltoolbarheight, suitestatusbar, mdiparent, currentmodule)
        {
        }

        public SewingPatternChartView(int id, int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule)
        {
            InitializeComponent();

            this.currentID = id;
            this.CurrentChartType = IChartView.ChartTypes.SewingPatterns;
            this.CurrentChartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.SewingPatterns.ToString());

            this.panelToolBarHeight = paneltoolbarheight;
            this.suiteStatusBar = suitestatusbar;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
            this.chartController = new SewingPatternChartController(id, paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, this.CurrentChartTypeID);
        }

        /// <summary>
        /// Puts the title panel at the top and the sewing pattern's form below it, and fills the
        /// form. The window takes the pattern's name, or "New SewingPattern".
        /// </summary>
        public override bool LoadChart(int chartIndex)
        {
            this.currentChartIndex = chartIndex;
            this.currentFilePath = currentID.ToString();

            SewingPatternAddEditFormView form = new SewingPatternAddEditFormView(currentID, mdiParent, currentModule);
            this.currentForm = form;

            SewingPatternInfoPanelView infoPanelView = new SewingPatternInfoPanelView(currentID, suiteStatusBar, form, chartIndex, currentModule, mdiParent);
            infoPanelView.InitializePanel(panelToolBarHeight, chartIndex, currentChartNumber);
            this.currentInfoPanelView = infoPanelView;

            // Load fills the manufacturer, category, keyword and rating lists before it sets the
            // pattern's data, which checks and selects their entries.
            form.Load();

            string title = (form.textBoxName.Text != "") ? form.textBoxName.Text : "New SewingPattern";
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
        /// Saves the form; a new pattern then takes its id and name in the window and its info panel.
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
                    // A new pattern's pictures were saved before the form gave it its id: they are
                    // saved again under it.
                    bool isNew = (currentInfoPanelView.currentID != currentID);
                    currentInfoPanelView.currentID = currentID;
                    currentInfoPanelView.labelChartTitle.Text = currentForm.textBoxName.Text;
                    if (isNew)
                    {
                        saved = currentInfoPanelView.Save();
                    }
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
