/*
 * Opens the chart of saved column layouts as a grid. The constructor records chart type Columns
 * (10), keeps the main-window pieces, and creates a ColumnChartController for that number.
 * LoadChart builds a ColumnDatagridView on the Columns table and a plain info panel that works on
 * it. It then hands both to LoadGridChart.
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
    /// Chart of the saved column layouts, the system table Columns: a grid of the columns under an info panel; a column's heading, width and alignment are edited in the grid.
    /// </summary>
    public class ColumnChartView : IChartView
    {
        private const string MODULENAME = "ColumnChartView.cs";
        private const string MENU_ITEM_NAME = "Columns";

        public ColumnChartView(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule)
        {
            InitializeComponent();

            this.CurrentChartType = IChartView.ChartTypes.Columns;
            // Columns and ColumnsChart both equal 10, so parsing either name gives 10.
            this.CurrentChartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.Columns.ToString());

            this.panelToolBarHeight = paneltoolbarheight;
            this.suiteStatusBar = suitestatusbar;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
            this.chartController = new ColumnChartController(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, this.CurrentChartTypeID);
        }

        public override bool LoadChart(int chartIndex)
        {
            Columns dataObject = new Columns();
            // The Columns object is created only to supply the table name and is released right
            // after.
            ColumnDatagridView grid = new ColumnDatagridView(dataObject.TABLE_NAME, suiteStatusBar, currentModule);
            IInfoPanelView infoPanelView = new IInfoPanelView(suiteStatusBar, grid, currentModule);
            dataObject = null;

            // No parent ID is set here, unlike the category chart, so the filter uses whatever
            // CurrentParentID the grid already holds.
            return LoadGridChart(chartIndex, infoPanelView, grid, "Columns");
        }

        public override string GetMenuItemName()
        {
            // This name has no &, so the menu item gets no access key. Form_Closing still uses
            // this text to uncheck the item.
            return MENU_ITEM_NAME;
        }
    }
}
