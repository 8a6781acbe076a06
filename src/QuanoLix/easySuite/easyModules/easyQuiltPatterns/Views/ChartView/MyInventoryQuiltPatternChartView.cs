/*
 * Builds the chart of the user's inventory quilt patterns. The constructor keeps the hosting
 * context and creates a MyInventoryQuiltPatternChartController for the MyQuiltInventory chart
 * type. LoadChart creates a MyInventoryQuiltPatternDatagridView on the inventory table and a
 * dedicated MyInventoryQuiltPatternInfoPanelView that receives the grid. It then passes both to
 * LoadGridChart.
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
    /// Chart of the quilt patterns in the user's inventory: its info panel picks the inventory
    /// list and adds, edits and deletes entries, over a grid of the entries.
    /// </summary>
    public class MyInventoryQuiltPatternChartView : IChartView
    {
        private const string MODULENAME = "MyInventoryQuiltPatternChartView.cs";
        private const string MENU_ITEM_NAME = "View My &Inventory QuiltPatterns";

        public MyInventoryQuiltPatternChartView(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule)
        {
            InitializeComponent();

            // The chart type's integer ID must be set before the controller is created, since it
            // is a constructor argument. Enum.Parse of the member's name yields the member itself.
            this.CurrentChartType = IChartView.ChartTypes.MyQuiltInventory;
            this.CurrentChartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.MyQuiltInventory.ToString());

            this.panelToolBarHeight = paneltoolbarheight;
            this.suiteStatusBar = suitestatusbar;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
            this.chartController = new MyInventoryQuiltPatternChartController(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, this.CurrentChartTypeID);
        }

        public override bool LoadChart(int chartIndex)
        {
            MyInventoryQuiltPatterns myInventoryQuiltPatterns = new MyInventoryQuiltPatterns();
            // The MyInventoryQuiltPatterns instance only supplies the table name for the grid. The
            // specific info panel is created after the grid because it is given that grid.
            MyInventoryQuiltPatternDatagridView grid = new MyInventoryQuiltPatternDatagridView(myInventoryQuiltPatterns.TABLE_NAME, suiteStatusBar, currentModule, mdiParent, CurrentChartTypeID);
            MyInventoryQuiltPatternInfoPanelView infoPanelView = new MyInventoryQuiltPatternInfoPanelView(suiteStatusBar, grid, currentModule);
            myInventoryQuiltPatterns = null;

            // The returned value is LoadGridChart's own result, with no further step after a
            // successful load.
            return LoadGridChart(chartIndex, infoPanelView, grid, "My Inventory QuiltPatterns");
        }

        public override string GetMenuItemName()
        {
            return MENU_ITEM_NAME;
        }
    }
}
