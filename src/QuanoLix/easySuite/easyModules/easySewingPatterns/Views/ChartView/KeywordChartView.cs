/*
 * Sets up the keyword chart in two stages. The constructor records the chart type and its integer
 * id, stores the host's toolbar height, status bar, parent form and module, and builds a
 * controller bound to that id. Each LoadChart call then builds a new grid and info panel and
 * returns the result of the inherited grid loader. The menu text comes from a fixed constant.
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
    /// Chart of the module's keywords, the system table Keywords: a grid of the keywords under an info panel whose buttons add, edit and delete them.
    /// </summary>
    public class KeywordChartView : IChartView
    {
        private const string MODULENAME = "KeywordChartView.cs";
        private const string MENU_ITEM_NAME = "&Keywords";

        public KeywordChartView(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule)
        {
            InitializeComponent();

            this.CurrentChartType = IChartView.ChartTypes.Keywords;
            // Parsing the member's own name back through Enum.Parse gives the same value as a
            // direct cast, so the id is just the numeric value of ChartTypes.Keywords.
            this.CurrentChartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.Keywords.ToString());

            this.panelToolBarHeight = paneltoolbarheight;
            this.suiteStatusBar = suitestatusbar;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
            // The controller receives CurrentChartTypeID, so it has to be created after the id is
            // assigned above.
            this.chartController = new KeywordChartController(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, this.CurrentChartTypeID);
        }

        public override bool LoadChart(int chartIndex)
        {
            // The Keywords object is created only to read TABLE_NAME, which names the table the
            // grid shows.
            Keywords dataObject = new Keywords();
            KeywordDatagridView grid = new KeywordDatagridView(dataObject.TABLE_NAME, suiteStatusBar, currentModule);
            // The info panel gets this same grid instance, which joins the two views into one
            // chart.
            IInfoPanelView infoPanelView = new IInfoPanelView(suiteStatusBar, grid, currentModule);
            dataObject = null;

            // The result of the inherited grid loader is returned unchanged, and "Keywords" is the
            // label passed with it.
            return LoadGridChart(chartIndex, infoPanelView, grid, "Keywords");
        }

        public override string GetMenuItemName()
        {
            return MENU_ITEM_NAME;
        }
    }
}
