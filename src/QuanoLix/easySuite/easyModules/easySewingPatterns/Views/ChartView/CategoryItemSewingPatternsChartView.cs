/*
 * Opens the chart of the sewing patterns filed under a category item as a links view. The
 * constructor records chart type 47, keeps the main-window pieces including the tool bar panel,
 * and creates a CategoryItemSewingPatternsChartController. LoadChart pairs a links view with an
 * info panel whose combo box chooses the category item. LoadLinksChart then lays out and fills
 * both views.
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
    /// Chart of the sewing patterns filed under one category item: its info panel picks the
    /// category item and the links view below shows that item's sewing patterns.
    /// </summary>
    public class CategoryItemSewingPatternsChartView : IChartView
    {
        private const string MODULENAME = "CategoryItemSewingPatternsChartView.cs";
        private const string MENU_ITEM_NAME = "View SewingPatterns By &Category";

        public CategoryItemSewingPatternsChartView(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, Panel paneltoolbarpanel)
        {
            InitializeComponent();

            this.CurrentChartType = IChartView.ChartTypes.CategoryItemSewingPatterns;
            // CategoryItemSewingPatterns, CategoryItemSewingPatternsChart and
            // SewingPatternsByCategory all equal 47, so this parses to 47.
            this.CurrentChartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.CategoryItemSewingPatterns.ToString());

            this.panelToolBarHeight = paneltoolbarheight;
            // Of the three chart views here, only this one also stores the tool bar panel itself
            // and not just its height.
            this.panelToolBarPanel = paneltoolbarpanel;
            this.suiteStatusBar = suitestatusbar;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
            this.chartController = new CategoryItemSewingPatternsChartController(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, this.CurrentChartTypeID);
        }

        public override bool LoadChart(int chartIndex)
        {
            // The links view is created first because the info panel's constructor takes it.
            CategoryItemSewingPatternsLinksView linksView = new CategoryItemSewingPatternsLinksView(suiteStatusBar, currentModule);
            CategoryItemSewingPatternsInfoPanelView infoPanelView = new CategoryItemSewingPatternsInfoPanelView(suiteStatusBar, linksView, currentModule);

            // LoadLinksChart selects the category item whose ID equals currentID, or the first
            // item when none matches. The LoadChart overload that takes a currentid sets currentID
            // before it calls this method.
            return LoadLinksChart(chartIndex, infoPanelView, linksView, "SewingPatterns By Category");
        }

        public override string GetMenuItemName()
        {
            return MENU_ITEM_NAME;
        }
    }
}
