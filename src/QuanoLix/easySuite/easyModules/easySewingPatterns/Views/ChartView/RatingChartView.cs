/*
 * Sets up the ratings chart. The constructor records the chart type and host objects and creates a
 * rating controller. LoadChart builds a ratings grid over the Ratings table, wraps it in the base
 * info panel and passes both to LoadGridChart.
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
    /// Chart of the module's ratings, the system table Ratings: a grid of the ratings under an info panel whose buttons add, edit and delete them.
    /// </summary>
    public class RatingChartView : IChartView
    {
        private const string MODULENAME = "RatingChartView.cs";
        /// <summary>
        /// The ampersand sets R as the access key.
        /// </summary>
        private const string MENU_ITEM_NAME = "&Ratings";

        public RatingChartView(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule)
        {
            InitializeComponent();

            this.CurrentChartType = IChartView.ChartTypes.Ratings;
            // The numeric id of the Ratings member is taken from its parsed name and then given to
            // the controller.
            this.CurrentChartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.Ratings.ToString());

            this.panelToolBarHeight = paneltoolbarheight;
            this.suiteStatusBar = suitestatusbar;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
            this.chartController = new RatingChartController(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, this.CurrentChartTypeID);
        }

        public override bool LoadChart(int chartIndex)
        {
            // The Ratings object is created only to read its table name for the grid, and the
            // local reference is dropped afterwards.
            Ratings dataObject = new Ratings();
            RatingDatagridView grid = new RatingDatagridView(dataObject.TABLE_NAME, suiteStatusBar, currentModule);
            // The base IInfoPanelView is used directly, with no ratings-specific panel.
            IInfoPanelView infoPanelView = new IInfoPanelView(suiteStatusBar, grid, currentModule);
            dataObject = null;

            return LoadGridChart(chartIndex, infoPanelView, grid, "Ratings");
        }

        public override string GetMenuItemName()
        {
            return MENU_ITEM_NAME;
        }
    }
}
