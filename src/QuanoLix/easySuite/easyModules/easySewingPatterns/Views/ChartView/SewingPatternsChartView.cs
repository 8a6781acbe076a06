/*
 * Sets up the catalogue chart of sewing patterns. The constructor stores the chart type, status
 * bar, MDI parent and module, and creates a controller for them. LoadChart builds a grid on a
 * SewingPatterns object's table name, wraps it in the info panel, and gives the panel the module
 * and its id. It then passes both to LoadGridChart under the panel's category name.
 */
using System;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.ChartController;
using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.Views.InfoPanelView;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Views.ChartView
{
    /// <summary>
    /// Chart of the sewing patterns of the catalogue, the system table SewingPatterns: the quilt
    /// patterns info panel, with its manufacturer filter and its add, edit and delete dialogs, over
    /// a grid of the patterns.
    /// </summary>
    public class SewingPatternsChartView : IChartView
    {
        private const string MODULENAME = "SewingPatternsChartView.cs";
        private const string MENU_ITEM_NAME = "&SewingPatterns";

        public SewingPatternsChartView(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule)
        {
            InitializeComponent();

            this.CurrentChartType = IChartView.ChartTypes.SewingPatternsChart;
            // The parsed enum name cast to int gives the member's numeric value, which the
            // controller receives below.
            this.CurrentChartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.SewingPatternsChart.ToString());

            this.panelToolBarHeight = paneltoolbarheight;
            this.suiteStatusBar = suitestatusbar;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
            this.chartController = new SewingPatternsChartController(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, this.CurrentChartTypeID);
        }

        public override bool LoadChart(int chartIndex)
        {
            SewingPatterns sewingPatterns = new SewingPatterns();
            SewingPatternDatagridView grid = new SewingPatternDatagridView(sewingPatterns.TABLE_NAME, suiteStatusBar, currentModule);
            // Unlike the other info panels here, this constructor takes no module, so the module
            // and its id are set on the panel afterwards.
            SewingPatternsInfoPanelView infoPanelView = new SewingPatternsInfoPanelView(suiteStatusBar, grid);
            infoPanelView.currentModule = currentModule;
            // A null module leaves the panel's module id at 0.
            infoPanelView.currentModuleID = (currentModule != null) ? currentModule.currentModuleID : 0;
            sewingPatterns = null;

            infoPanelView.currentModule = currentModule;
            if (currentModule != null)
            {
                infoPanelView.currentModuleID = currentModule.currentModuleID;
            }

            // The title comes from the info panel's CATEGORYNAME_SEWINGPATTERNS value rather than
            // a literal string.
            return LoadGridChart(chartIndex, infoPanelView, grid, infoPanelView.CATEGORYNAME_SEWINGPATTERNS);
        }

        public override string GetMenuItemName()
        {
            return MENU_ITEM_NAME;
        }
    }
}
