/*
 * Builds the chart that lists quilt patterns for one chosen keyword. Unlike the plain table
 * charts, its constructor also stores the toolbar panel. LoadChart pairs a
 * QuiltPatternDatagridView over the QuiltPatterns table with a KeywordQuiltPatternsInfoPanelView
 * and loads them through LoadGridChart. After a successful load, it runs the panel's keyword
 * selection handler once.
 */
using System;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.ChartController;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.InfoPanelView;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.ChartView
{
    /// <summary>
    /// Chart of the quilt patterns given one keyword: its info panel picks the
    /// keyword and the grid below shows the quilt patterns given it.
    /// </summary>
    public class KeywordQuiltPatternsChartView : IChartView
    {
        private const string MODULENAME = "KeywordQuiltPatternsChartView.cs";
        /// <summary>
        /// The ampersand makes K the access key within this menu text.
        /// </summary>
        private const string MENU_ITEM_NAME = "View QuiltPatterns By &Keyword";

        public KeywordQuiltPatternsChartView(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, Panel paneltoolbarpanel)
        {
            InitializeComponent();

            // CurrentChartTypeID is derived here, before the controller is created, because the
            // KeywordQuiltPatternsChartController constructor receives it.
            this.CurrentChartType = IChartView.ChartTypes.KeywordQuiltPatterns;
            this.CurrentChartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.KeywordQuiltPatterns.ToString());

            this.panelToolBarHeight = paneltoolbarheight;
            // This is the only extra field this chart stores beyond the shared context; it comes
            // straight from the constructor argument.
            this.panelToolBarPanel = paneltoolbarpanel;
            this.suiteStatusBar = suitestatusbar;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
            this.chartController = new KeywordQuiltPatternsChartController(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, this.CurrentChartTypeID);
        }

        public override bool LoadChart(int chartIndex)
        {
            QuiltPatterns quiltPatterns = new QuiltPatterns();
            // The grid is bound to the QuiltPatterns table, not to a keyword table. Narrowing the
            // rows to one keyword is left to the info panel, which receives this grid.
            QuiltPatternDatagridView grid = new QuiltPatternDatagridView(quiltPatterns.TABLE_NAME, suiteStatusBar, currentModule, mdiParent, CurrentChartTypeID);
            KeywordQuiltPatternsInfoPanelView infoPanelView = new KeywordQuiltPatternsInfoPanelView(suiteStatusBar, grid, currentModule);
            quiltPatterns = null;

            bool loaded = LoadGridChart(chartIndex, infoPanelView, grid, "QuiltPatterns By Keyword");
            // The handler is called directly, with this view as sender and EventArgs.Empty, and
            // only when LoadGridChart succeeded. A failed load returns false without running it.
            if (loaded)
            {
                // Until a keyword is picked, the chart shows none of the patterns.
                infoPanelView.comboBox_SelectedIndexChanged(this, EventArgs.Empty);
            }

            return loaded;
        }

        public override string GetMenuItemName()
        {
            return MENU_ITEM_NAME;
        }
    }
}
