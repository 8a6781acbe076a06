/*
 * Builds the catalogue chart of all quilt patterns. The constructor stores the hosting context and
 * creates a QuiltPatternsChartController for the QuiltPatternsChart type. LoadChart creates a
 * QuiltPatternDatagridView on the QuiltPatterns table and a QuiltPatternsInfoPanelView. It then
 * copies the module onto the panel and loads both through LoadGridChart, taking the title from the
 * panel's own constant.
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
    /// Chart of the quilt patterns of the catalogue, the system table QuiltPatterns: the quilt
    /// patterns info panel, with its manufacturer filter and its add, edit and delete dialogs, over
    /// a grid of the patterns.
    /// </summary>
    public class QuiltPatternsChartView : IChartView
    {
        private const string MODULENAME = "QuiltPatternsChartView.cs";
        /// <summary>
        /// The ampersand makes Q the access key for this menu item.
        /// </summary>
        private const string MENU_ITEM_NAME = "&QuiltPatterns";

        public QuiltPatternsChartView(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule)
        {
            InitializeComponent();

            // QuiltPatternsChart is a separate enum member from the QuiltPatterns member used for
            // the single-pattern chart. The ID derived from it is passed to the controller, so it
            // must be set first.
            this.CurrentChartType = IChartView.ChartTypes.QuiltPatternsChart;
            this.CurrentChartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.QuiltPatternsChart.ToString());

            this.panelToolBarHeight = paneltoolbarheight;
            this.suiteStatusBar = suitestatusbar;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
            this.chartController = new QuiltPatternsChartController(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, this.CurrentChartTypeID);
        }

        public override bool LoadChart(int chartIndex)
        {
            QuiltPatterns quiltPatterns = new QuiltPatterns();
            QuiltPatternDatagridView grid = new QuiltPatternDatagridView(quiltPatterns.TABLE_NAME, suiteStatusBar, currentModule, mdiParent, CurrentChartTypeID);
            // Unlike the generic IInfoPanelView, this panel's constructor takes no module, so the
            // module is assigned to it afterwards.
            QuiltPatternsInfoPanelView infoPanelView = new QuiltPatternsInfoPanelView(suiteStatusBar, grid);
            quiltPatterns = null;

            infoPanelView.currentModule = currentModule;
            // The module ID is copied only when a module was supplied. With a null module,
            // currentModuleID on the panel is not assigned here.
            if (currentModule != null)
            {
                infoPanelView.currentModuleID = currentModule.currentModuleID;
            }

            // The title string comes from the panel's CATEGORYNAME_QUILTPATTERNS member, not from
            // a literal as in the other charts.
            return LoadGridChart(chartIndex, infoPanelView, grid, infoPanelView.CATEGORYNAME_QUILTPATTERNS);
        }

        public override string GetMenuItemName()
        {
            return MENU_ITEM_NAME;
        }
    }
}
