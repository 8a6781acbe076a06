/*
 * Sets up the inventory chart. The constructor fixes the chart type and keeps the status bar, MDI
 * parent and module that each LoadChart call later passes to new views. LoadChart builds a links
 * view first, then an info panel that receives it, and hands both to the inherited LoadLinksChart.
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
    /// Chart of the sewing patterns in the user's inventory: its info panel picks the inventory
    /// list and adds, edits and deletes entries, over the links of the entries.
    /// </summary>
    public class MyInventorySewingPatternChartView : IChartView
    {
        private const string MODULENAME = "MyInventorySewingPatternChartView.cs";
        /// <summary>
        /// The ampersand marks the following letter, I, as the menu item's access key.
        /// </summary>
        private const string MENU_ITEM_NAME = "View My &Inventory SewingPatterns";

        public MyInventorySewingPatternChartView(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule)
        {
            InitializeComponent();

            this.CurrentChartType = IChartView.ChartTypes.MyInventorySewingPattern;
            // Parsing the member's own name and casting gives its numeric value. The controller
            // below receives that value, so this line must run first.
            this.CurrentChartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.MyInventorySewingPattern.ToString());

            this.panelToolBarHeight = paneltoolbarheight;
            this.suiteStatusBar = suitestatusbar;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
            this.chartController = new MyInventorySewingPatternChartController(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, this.CurrentChartTypeID);
        }

        public override bool LoadChart(int chartIndex)
        {
            // Fresh views are built on every call. The links view is created first because the
            // info panel's constructor takes it.
            MyInventorySewingPatternLinksView linksView = new MyInventorySewingPatternLinksView(suiteStatusBar, currentModule);
            MyInventorySewingPatternInfoPanelView infoPanelView = new MyInventorySewingPatternInfoPanelView(suiteStatusBar, linksView, currentModule);

            return LoadLinksChart(chartIndex, infoPanelView, linksView, "My Inventory SewingPatterns");
        }

        public override string GetMenuItemName()
        {
            return MENU_ITEM_NAME;
        }
    }
}
