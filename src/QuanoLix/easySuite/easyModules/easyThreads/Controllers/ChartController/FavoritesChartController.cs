/*
 * Sets up the favourite threads chart on top of IChartController, filling the base's shared fields
 * itself. SetInfoPanelView and SetGrid keep what they build in currentInfoPanelView and
 * currentDatagridView, and the grid is placed under the panel only when the panel already exists.
 * This class does not override GetRowIDColumnName, so the row id column comes from the built grid
 * and is empty text before SetGrid runs.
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
    /// Controller for the favourite threads lists: builds the list chooser panel and the threads grid.
    /// </summary>
    public class FavoritesChartController : IChartController
    {
        private const string MODULENAME = "FavoritesChartController.cs";

        public FavoritesChartController(
            int paneltoolbarheight,
            SuiteStatusBar suitestatusbar,
            Form mdiparent,
            easyModule currentmodule)
        {
            panelToolBarHeight = paneltoolbarheight;

            suiteStatusBar = suitestatusbar;

            mdiParent = mdiparent;

            currentModule = currentmodule;

            // Favorites is number 2 in ChartTypes; the type itself is set next because the base
            // field starts as DesignChart.
            currentChartTypeID = (int)Enum.Parse(typeof(ChartTypes), ChartTypes.Favorites.ToString());
            currentChartType = ChartTypes.Favorites;
        }

        public override IInfoPanelView SetInfoPanelView(int width)
        {
            // The grid passed here is whatever SetGrid last built, so it is null if SetGrid has
            // not run yet; the chart view hands the grid to the panel once both exist.
            currentInfoPanelView = new FavoritesInfoPanelView(
                                        suiteStatusBar,
                                        currentDatagridView,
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
            // The DAO is used only for its table name, which the grid is built over.
            SystemUserDAO.FavoriteThreads systemUserFavorites = new SystemUserDAO.FavoriteThreads();

            currentDatagridView = new FavoritesDatagridView(
                systemUserFavorites.TABLE_NAME,
                suiteStatusBar,
                currentModule);

            currentDatagridView.CurrentEditionTypeName = Enum.Format(typeof(Mode), (int)CurrentMode, "g");
            currentDatagridView.mdiParent = mdiParent;
            // Unlike the columns grid, this grid is loaded with the chart's slot number.
            currentDatagridView.Load(chartIndex);

            if (currentInfoPanelView != null)
            {
                // The panel's bottom edge becomes the grid's top, so a panel at top 0 that is 60
                // high gives 60.
                currentDatagridView.Top = currentInfoPanelView.Top + currentInfoPanelView.Height;
            }

            currentDatagridView.Left = 0;

            systemUserFavorites = null;

            return currentDatagridView;
        }
    }
}
