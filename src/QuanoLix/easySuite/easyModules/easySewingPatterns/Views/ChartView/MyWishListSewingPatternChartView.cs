/*
 * Sets up the wish list chart the same way. The constructor records the chart type and the status
 * bar, MDI parent and module, and builds a controller keyed by the type id. Each LoadChart call
 * creates a new links view and an info panel bound to it, and passes both with the window title to
 * LoadLinksChart.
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
    /// Chart of the sewing patterns on the user's wish lists: its info panel picks the wish
    /// list and adds, edits and deletes entries, over the links of the entries.
    /// </summary>
    public class MyWishListSewingPatternChartView : IChartView
    {
        private const string MODULENAME = "MyWishListSewingPatternChartView.cs";
        /// <summary>
        /// The ampersand makes W the access key of this menu item.
        /// </summary>
        private const string MENU_ITEM_NAME = "View My &Wishlist SewingPatterns";

        public MyWishListSewingPatternChartView(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule)
        {
            InitializeComponent();

            this.CurrentChartType = IChartView.ChartTypes.MyWishListSewingPattern;
            // CurrentChartTypeID is computed before the controller is created, because the
            // controller is given it as its last argument.
            this.CurrentChartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.MyWishListSewingPattern.ToString());

            this.panelToolBarHeight = paneltoolbarheight;
            this.suiteStatusBar = suitestatusbar;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
            this.chartController = new MyWishListSewingPatternChartController(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, this.CurrentChartTypeID);
        }

        public override bool LoadChart(int chartIndex)
        {
            // The info panel takes the links view in its constructor, so the links view is built
            // first.
            MyWishListSewingPatternLinksView linksView = new MyWishListSewingPatternLinksView(suiteStatusBar, currentModule);
            MyWishListSewingPatternInfoPanelView infoPanelView = new MyWishListSewingPatternInfoPanelView(suiteStatusBar, linksView, currentModule);

            return LoadLinksChart(chartIndex, infoPanelView, linksView, "My Wish List SewingPatterns");
        }

        public override string GetMenuItemName()
        {
            return MENU_ITEM_NAME;
        }
    }
}
