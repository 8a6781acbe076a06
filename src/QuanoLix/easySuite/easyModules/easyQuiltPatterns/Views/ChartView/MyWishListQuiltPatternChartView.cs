/*
 * Builds the chart of the user's wish-list quilt patterns. The constructor records the hosting
 * context and creates a MyWishListQuiltPatternChartController for the MyQuiltWishList chart type.
 * LoadChart creates a MyWishListQuiltPatternDatagridView over the wish-list table and a
 * MyWishListQuiltPatternInfoPanelView that receives the grid, then loads both through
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
    /// Chart of the quilt patterns on the user's wish lists: its info panel picks the wish
    /// list and adds, edits and deletes entries, over a grid of the entries.
    /// </summary>
    public class MyWishListQuiltPatternChartView : IChartView
    {
        private const string MODULENAME = "MyWishListQuiltPatternChartView.cs";
        /// <summary>
        /// The ampersand makes W the access key of this menu entry.
        /// </summary>
        private const string MENU_ITEM_NAME = "View My &Wishlist QuiltPatterns";

        public MyWishListQuiltPatternChartView(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule)
        {
            InitializeComponent();

            // The ID has to be computed before the controller is created, because it is passed on
            // to the controller. Parsing the member's own name returns that member, so the ID is
            // its integer value.
            this.CurrentChartType = IChartView.ChartTypes.MyQuiltWishList;
            this.CurrentChartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.MyQuiltWishList.ToString());

            this.panelToolBarHeight = paneltoolbarheight;
            this.suiteStatusBar = suitestatusbar;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
            this.chartController = new MyWishListQuiltPatternChartController(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, this.CurrentChartTypeID);
        }

        public override bool LoadChart(int chartIndex)
        {
            MyWishListQuiltPatterns myWishListQuiltPatterns = new MyWishListQuiltPatterns();
            // The wish-list data object is only read for TABLE_NAME. The grid is built first so
            // that it can be handed to the info panel.
            MyWishListQuiltPatternDatagridView grid = new MyWishListQuiltPatternDatagridView(myWishListQuiltPatterns.TABLE_NAME, suiteStatusBar, currentModule, mdiParent, CurrentChartTypeID);
            MyWishListQuiltPatternInfoPanelView infoPanelView = new MyWishListQuiltPatternInfoPanelView(suiteStatusBar, grid, currentModule);
            myWishListQuiltPatterns = null;

            // LoadGridChart decides success, and its result is returned directly to the caller.
            return LoadGridChart(chartIndex, infoPanelView, grid, "My Wish List QuiltPatterns");
        }

        public override string GetMenuItemName()
        {
            return MENU_ITEM_NAME;
        }
    }
}
