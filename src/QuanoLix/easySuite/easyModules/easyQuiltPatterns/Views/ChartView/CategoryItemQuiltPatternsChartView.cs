/*
 * Builds the window that lists the quilt patterns under one category item. The constructor records
 * type 33 and the host objects, including the tool bar panel, and creates the controller.
 * LoadChart pairs a quilt pattern grid with a category item info panel through the base
 * LoadGridChart. After a good load it looks up the category item row whose ID the caller stored in
 * currentID and selects its display name in the panel's combo box. It then runs the combo's
 * selection handler so that the grid is filtered to match.
 */
using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.ChartController;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.InfoPanelView;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.ChartView
{
    /// <summary>
    /// Chart of the quilt patterns filed under one category item: its info panel picks the
    /// category item and the grid below shows that item's quilt patterns.
    /// </summary>
    public class CategoryItemQuiltPatternsChartView : IChartView
    {
        private const string MODULENAME = "CategoryItemQuiltPatternsChartView.cs";
        private const string MENU_ITEM_NAME = "View QuiltPatterns By &Category";

        public CategoryItemQuiltPatternsChartView(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, Panel paneltoolbarpanel)
        {
            InitializeComponent();

            this.CurrentChartType = IChartView.ChartTypes.CategoryItemQuiltPatterns;
            // Gives 33, the value that CategoryItemQuiltPatternsChart and QuiltPatternsByCategory
            // share too.
            this.CurrentChartTypeID = (int)Enum.Parse(typeof(IChartView.ChartTypes), IChartView.ChartTypes.CategoryItemQuiltPatterns.ToString());

            this.panelToolBarHeight = paneltoolbarheight;
            // The tool bar panel itself is kept here, as well as its height.
            this.panelToolBarPanel = paneltoolbarpanel;
            this.suiteStatusBar = suitestatusbar;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
            this.chartController = new CategoryItemQuiltPatternsChartController(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, this.CurrentChartTypeID);
        }

        public override bool LoadChart(int chartIndex)
        {
            QuiltPatterns quiltPatterns = new QuiltPatterns();
            QuiltPatternDatagridView grid = new QuiltPatternDatagridView(quiltPatterns.TABLE_NAME, suiteStatusBar, currentModule, mdiParent, CurrentChartTypeID);
            CategoryItemQuiltPatternsInfoPanelView infoPanelView = new CategoryItemQuiltPatternsInfoPanelView(suiteStatusBar, grid, currentModule);
            quiltPatterns = null;

            bool loaded = LoadGridChart(chartIndex, infoPanelView, grid, "QuiltPatterns By Category");
            // A failed load has already closed the window, so the selection step is skipped.
            if (loaded)
            {
                // A chart opened on a category item (a double click on it in the tree) picks it.
                CategoryItems categoryItems = new CategoryItems();
                // The base LoadChart overload that takes an ID sets currentID before it calls this
                // method. An ID with no row gives null and leaves the combo box as it was.
                DataRow categoryItemRow = categoryItems.Find(currentID);
                if (categoryItemRow != null)
                {
                    // The category name goes through FormatStringForDisplay before it is selected.
                    // The handler call below runs after every good load, whether or not a row was
                    // found.
                    infoPanelView.comboBox.SelectedItem = new CommonFormatFunctions().FormatStringForDisplay(categoryItemRow[categoryItems.FIELD_CATEGORYITEMNAME].ToString());
                }
                // Until a category item is picked, the chart shows none of the patterns.
                infoPanelView.comboBox_SelectedIndexChanged(this, EventArgs.Empty);
            }

            return loaded;
        }

        public override string GetMenuItemName()
        {
            return MENU_ITEM_NAME;
        }
    }
}
