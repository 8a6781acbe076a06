/*
 * Builds the categories list: the constructor keeps the toolbar height, status bar, main window
 * and module in inherited fields and marks the chart type as Categories. The info panel and the
 * grid are built by separate calls that each use what the other left in the shared fields. If the
 * panel was built first, SetGrid stacks the grid beneath it; otherwise the grid keeps its own top
 * and the panel gets the grid when built afterwards. GetRowIDColumnName supplies the column that
 * identifies category rows.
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
    /// Controller for the categories list: builds its header info panel and its data grid.
    /// </summary>
    public class CategoryChartController : IChartController
    {
        private const string MODULENAME = "CategoryChartController.cs";

        public CategoryChartController(
            int paneltoolbarheight,
            SuiteStatusBar suitestatusbar,
            Form mdiparent,
            easyModule currentmodule)
        {
            panelToolBarHeight = paneltoolbarheight;

            suiteStatusBar = suitestatusbar;

            mdiParent = mdiparent;

            currentModule = currentmodule;

            // The name round trip through Enum.Parse yields the integer value of
            // ChartTypes.Categories for the numeric chart type field.
            currentChartTypeID = (int)Enum.Parse(typeof(ChartTypes), ChartTypes.Categories.ToString());
            currentChartType = ChartTypes.Categories;
        }

        public override IInfoPanelView SetInfoPanelView(int width)
        {
            // The grid passed here is whatever SetGrid last built, so it is null if SetGrid has
            // not run yet; the chart view hands the grid to the panel once both exist.
            currentInfoPanelView = new CategoryInfoPanelView(
                                        suiteStatusBar,
                                        currentDatagridView,
                                        currentModule,
                                        parentToolBarPanel);
            currentInfoPanelView.mdiParent = mdiParent;
            // The panel is set up with the toolbar height given to the constructor.
            currentInfoPanelView.InitializePanel(panelToolBarHeight);

            int locationtop = 0;

            // The panel is placed at top 0 of its host, so the grid can follow directly below it.
            currentInfoPanelView.ResizePanel(width, locationtop);

            return currentInfoPanelView;
        }

        public override IDatagridView SetGrid(int chartIndex)
        {
            // Only the table name is needed from this data object; it is dropped after the grid is
            // created.
            SystemUserDAO.Categories systemUserCategory = new SystemUserDAO.Categories();

            currentDatagridView = new CategoryDatagridView(
                systemUserCategory.TABLE_NAME,
                suiteStatusBar,
                currentModule);

            // The grid is told the edit mode by name, since "g" formats CurrentMode as its member
            // name when one matches.
            currentDatagridView.CurrentEditionTypeName = Enum.Format(typeof(Mode), (int)CurrentMode, "g");
            currentDatagridView.mdiParent = mdiParent;
            currentDatagridView.Load();

            if (currentInfoPanelView != null)
            {
                // Stacking uses the panel's bottom edge: a panel at top 0 that is 80 high sets the
                // grid's top to 80.
                currentDatagridView.Top = currentInfoPanelView.Top + currentInfoPanelView.Height;
            }

            // Left 0 lines the grid up with the panel's left edge.
            currentDatagridView.Left = 0;

            systemUserCategory = null;

            return currentDatagridView;
        }

        /// <summary>
        /// Rows are identified by their category id.
        /// </summary>
        public override string GetRowIDColumnName()
        {
            // The categories data object supplies the key column name used to identify rows.
            SystemUserDAO.Categories systemUserCategory = new SystemUserDAO.Categories();
            string rowIDColumnName = systemUserCategory.FIELD_CATEGORYID;
            systemUserCategory = null;

            return rowIDColumnName;
        }
    }
}
