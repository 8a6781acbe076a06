/*
 * Opens the chart of category items as a grid. The constructor records the CategoryItems chart
 * type and its number, keeps the main-window pieces, and creates a CategoryItemChartController for
 * that number. LoadChart builds the grid and an info panel that works on it. It then points the
 * grid at the "SewingPatterns" category before handing both views to LoadGridChart.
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
    /// Chart of the module's category items, the system table Categories: a grid of the items under an info panel whose buttons add, edit and delete them.
    /// </summary>
    public class CategoryItemChartView : IChartView
    {
        private const string MODULENAME = "CategoryItemChartView.cs";
        private const string MENU_ITEM_NAME = "&Categories";

        public CategoryItemChartView(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule)
        {
            InitializeComponent();

            this.CurrentChartType = IChartView.ChartTypes.CategoryItems;
            // Parsing an enum member's own name gives its number, 9 here. CategoryItem and
            // CategoryItemsChart share that value, so whichever name ToString returns still parses
            // to 9.
            this.CurrentChartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.CategoryItems.ToString());

            this.panelToolBarHeight = paneltoolbarheight;
            this.suiteStatusBar = suitestatusbar;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
            this.chartController = new CategoryItemChartController(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, this.CurrentChartTypeID);
        }

        public override bool LoadChart(int chartIndex)
        {
            CategoryItems dataObject = new CategoryItems();
            // The grid is opened on the table named by the CategoryItems object; that object is
            // needed for nothing else.
            CategoryItemDatagridView grid = new CategoryItemDatagridView(dataObject.TABLE_NAME, suiteStatusBar, currentModule);
            IInfoPanelView infoPanelView = new IInfoPanelView(suiteStatusBar, grid, currentModule);
            dataObject = null;

            // The grid lists the items of the category the tree shows, the sewing patterns' folders.
            if (grid.datagridController != null)
            {
                grid.CurrentParentID = grid.datagridController.GetCategoryID("SewingPatterns");
            }

            // "Categories" becomes the panel heading and the window text. If either view is
            // missing, LoadGridChart closes the window and returns false.
            return LoadGridChart(chartIndex, infoPanelView, grid, "Categories");
        }

        public override string GetMenuItemName()
        {
            // Form_Closing passes this text to the view and tools menus to uncheck the item. The &
            // marks the menu access key.
            return MENU_ITEM_NAME;
        }
    }
}
