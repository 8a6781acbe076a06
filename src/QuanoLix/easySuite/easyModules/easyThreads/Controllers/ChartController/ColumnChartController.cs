using System;
using System.Windows.Forms;


using QuanoLix.easySuite;

using QuanoLix.easySuite.Views.StatusBarView;

using QuanoLix.easySuite.easyModules.easyThreads.Views.InfoPanelView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.ChartController
{
    /// <summary>
    /// Controller for the grid columns list: builds the chart type chooser panel and the columns grid.
    /// </summary>
    public class ColumnChartController : IChartController
    {
        private const string MODULENAME = "ColumnChartController.cs";

        public ColumnChartController(
            int paneltoolbarheight,
            SuiteStatusBar suitestatusbar,
            Form mdiparent,
            easyModule currentmodule)
        {
            panelToolBarHeight = paneltoolbarheight;

            suiteStatusBar = suitestatusbar;

            mdiParent = mdiparent;

            currentModule = currentmodule;

            currentChartTypeID = (int)Enum.Parse(typeof(ChartTypes), ChartTypes.Columns.ToString());
            currentChartType = ChartTypes.Columns;
        }

        public override IInfoPanelView SetInfoPanelView(int width)
        {
            // The grid passed here is whatever SetGrid last built, so it is null if SetGrid has
            // not run yet; the chart view hands the grid to the panel once both exist.
            currentInfoPanelView = new ColumnInfoPanelView(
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
            // Only TABLE_NAME is read from this object; it names the table the grid loads.
            SystemUserDAO.Columns systemUserColumn = new SystemUserDAO.Columns();

            currentDatagridView = new ColumnDatagridView(
                systemUserColumn.TABLE_NAME,
                suiteStatusBar,
                currentModule);

            currentDatagridView.CurrentEditionTypeName = Enum.Format(typeof(Mode), (int)CurrentMode, "g");
            currentDatagridView.mdiParent = mdiParent;
            currentDatagridView.Load();

            if (currentInfoPanelView != null)
            {
                currentDatagridView.Top = currentInfoPanelView.Top + currentInfoPanelView.Height;
            }

            currentDatagridView.Left = 0;

            systemUserColumn = null;

            return currentDatagridView;
        }

        /// <summary>
        /// Rows are identified by their column id.
        /// </summary>
        public override string GetRowIDColumnName()
        {
            SystemUserDAO.Columns systemUserColumn = new SystemUserDAO.Columns();
            string rowIDColumnName = systemUserColumn.FIELD_COLUMNID;
            systemUserColumn = null;

            return rowIDColumnName;
        }
    }
}
