/*
 * Sets up the keyword-to-patterns chart in the same sequence as the module's grid charts, but also
 * keeps the host's toolbar panel. The constructor records the chart type and id, then the shared
 * host objects, and finally a controller built with that id. Each LoadChart call creates a links
 * view, builds the info panel around it and hands both to the inherited links loader instead of
 * the grid loader.
 */
using System;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.ChartController;
using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.LinksView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.InfoPanelView;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.ChartView
{
    /// <summary>
    /// Chart of the sewing patterns given one keyword: its info panel picks the
    /// keyword and the links view below shows the sewing patterns given it.
    /// </summary>
    public class KeywordSewingPatternsChartView : IChartView
    {
        private const string MODULENAME = "KeywordSewingPatternsChartView.cs";
        private const string MENU_ITEM_NAME = "View SewingPatterns By &Keyword";

        public KeywordSewingPatternsChartView(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, Panel paneltoolbarpanel)
        {
            InitializeComponent();

            this.CurrentChartType = IChartView.ChartTypes.KeywordSewingPatterns;
            // Enum.Parse on the member's own name yields the same value as casting
            // ChartTypes.KeywordSewingPatterns to int.
            this.CurrentChartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.KeywordSewingPatterns.ToString());

            this.panelToolBarHeight = paneltoolbarheight;
            // Of the charts here, only this one receives and stores a toolbar panel.
            this.panelToolBarPanel = paneltoolbarpanel;
            this.suiteStatusBar = suitestatusbar;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
            this.chartController = new KeywordSewingPatternsChartController(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, this.CurrentChartTypeID);
        }

        public override bool LoadChart(int chartIndex)
        {
            // The links view is created first because the info panel takes it as an argument. No
            // data object or table name is needed, unlike in the grid charts.
            KeywordSewingPatternsLinksView linksView = new KeywordSewingPatternsLinksView(suiteStatusBar, currentModule);
            KeywordSewingPatternsInfoPanelView infoPanelView = new KeywordSewingPatternsInfoPanelView(suiteStatusBar, linksView, currentModule);

            // LoadLinksChart fits this chart because its body is a links view. Its boolean result
            // is returned as is.
            return LoadLinksChart(chartIndex, infoPanelView, linksView, "SewingPatterns By Keyword");
        }

        public override string GetMenuItemName()
        {
            return MENU_ITEM_NAME;
        }
    }
}
