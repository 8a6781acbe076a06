/*
 * Builds the Manufacturers chart window. The constructor stores the hosting context and creates a
 * ManufacturerChartController for the Manufacturers chart type. LoadChart builds a
 * ManufacturerDatagridView over the Manufacturers table and a generic IInfoPanelView that receives
 * that grid, then loads both through LoadGridChart.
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
    /// Chart of the module's manufacturers, the system table Manufacturers: a grid of the manufacturers under an info panel whose buttons add, edit and delete them.
    /// </summary>
    public class ManufacturerChartView : IChartView
    {
        private const string MODULENAME = "ManufacturerChartView.cs";
        /// <summary>
        /// The ampersand makes M the access key for this menu entry.
        /// </summary>
        private const string MENU_ITEM_NAME = "&Manufacturers";

        public ManufacturerChartView(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule)
        {
            InitializeComponent();

            // The chart type is set first because the controller constructor below takes its
            // integer ID. Parsing the member's own name gives back the same member, so the ID is
            // its underlying value.
            this.CurrentChartType = IChartView.ChartTypes.Manufacturers;
            this.CurrentChartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.Manufacturers.ToString());

            this.panelToolBarHeight = paneltoolbarheight;
            this.suiteStatusBar = suitestatusbar;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
            this.chartController = new ManufacturerChartController(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, this.CurrentChartTypeID);
        }

        public override bool LoadChart(int chartIndex)
        {
            Manufacturers dataObject = new Manufacturers();
            // The Manufacturers object only provides TABLE_NAME. The grid has to exist before the
            // info panel, whose constructor takes it.
            ManufacturerDatagridView grid = new ManufacturerDatagridView(dataObject.TABLE_NAME, suiteStatusBar, currentModule, mdiParent, CurrentChartTypeID);
            IInfoPanelView infoPanelView = new IInfoPanelView(suiteStatusBar, grid, currentModule);
            dataObject = null;

            // LoadGridChart's result is returned as is, so the caller sees false when loading
            // fails.
            return LoadGridChart(chartIndex, infoPanelView, grid, "Manufacturers");
        }

        public override string GetMenuItemName()
        {
            return MENU_ITEM_NAME;
        }
    }
}
