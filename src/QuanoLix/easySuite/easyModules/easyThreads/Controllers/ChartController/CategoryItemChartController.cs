/*
 * Sets up the category items chart of a chart window on top of IChartController, filling the
 * base's shared fields itself instead of calling the base constructor. The window calls
 * SetInfoPanelView and SetGrid, which store what they build in currentInfoPanelView and
 * currentDatagridView. Each method reads what the other stored, so the grid sits under the panel
 * only when the panel was built first. Rows are keyed by the category items table's id field,
 * which is known without any grid being built.
 */
using System;
using System.Windows.Forms;


using QuanoLix.easySuite;

using QuanoLix.easySuite.Views.StatusBarView;

using QuanoLix.easySuite.easyModules.easyThreads.Views.InfoPanelView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.ChartController
{
    /// <summary>
    /// Controller for the category items list: builds the category chooser panel and the items grid.
    /// </summary>
    public class CategoryItemChartController : IChartController
    {
        private const string MODULENAME = "CategoryItemChartController.cs";

        public CategoryItemChartController(
            int paneltoolbarheight,
            SuiteStatusBar suitestatusbar,
            Form mdiparent,
            easyModule currentmodule)
        {
            panelToolBarHeight = paneltoolbarheight;

            suiteStatusBar = suitestatusbar;

            mdiParent = mdiparent;

            currentModule = currentmodule;

            // Parsing the member's own name gives back its number, 9 for CategoryItems counting
            // from DesignChart at 0. The implicit base constructor leaves currentChartType at
            // DesignChart, so the next line sets it as well.
            currentChartTypeID = (int)Enum.Parse(typeof(ChartTypes), ChartTypes.CategoryItems.ToString());
            currentChartType = ChartTypes.CategoryItems;
        }

        /// <summary>
        /// The module's id goes to the panel, or 0 when the controller has no module.
        /// </summary>
        public override IInfoPanelView SetInfoPanelView(int width)
        {
            // The grid passed here is whatever SetGrid last built, so it is null if SetGrid has
            // not run yet; the chart view hands the grid to the panel once both exist.
            currentInfoPanelView = new CategoryItemInfoPanelView(
                                        suiteStatusBar,
                                        currentDatagridView,
                                        (currentModule != null) ? currentModule.currentModuleID : 0,
                                        currentModule,
                                        parentToolBarPanel);
            currentInfoPanelView.mdiParent = mdiParent;
            currentInfoPanelView.InitializePanel(panelToolBarHeight);

            int locationtop = 0;

            currentInfoPanelView.ResizePanel(width, locationtop);

            return currentInfoPanelView;
        }

        public override IDatagridView SetGrid(int chartIndex)
        {
            SystemUserDAO.CategoryItems systemUserCategoryItem = new SystemUserDAO.CategoryItems();

            currentDatagridView = new CategoryItemDatagridView(
                systemUserCategoryItem.TABLE_NAME,
                suiteStatusBar,
                currentModule);

            // Format with "g" turns the mode number into its name, so the default Trial (0) gives
            // "Trial".
            currentDatagridView.CurrentEditionTypeName = Enum.Format(typeof(Mode), (int)CurrentMode, "g");
            currentDatagridView.mdiParent = mdiParent;
            currentDatagridView.Load(chartIndex);

            if (currentInfoPanelView != null)
            {
                // For example, a panel at top 0 that is 60 high puts the grid at 60; without a
                // panel the grid keeps its own top.
                currentDatagridView.Top = currentInfoPanelView.Top + currentInfoPanelView.Height;
            }

            currentDatagridView.Left = 0;

            systemUserCategoryItem = null;

            return currentDatagridView;
        }

        /// <summary>
        /// Rows are identified by their category item id.
        /// </summary>
        public override string GetRowIDColumnName()
        {
            SystemUserDAO.CategoryItems systemUserCategoryItem = new SystemUserDAO.CategoryItems();
            string rowIDColumnName = systemUserCategoryItem.FIELD_CATEGORYITEMID;
            systemUserCategoryItem = null;

            return rowIDColumnName;
        }
    }
}
