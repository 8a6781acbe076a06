/*
 * Builds the matching-thread chart around a DataTable and a second grid, both supplied by the
 * caller. The constructor keeps that grid as the child grid and the table as the data for the new
 * grid. SetInfoPanelView gives the panel both grids. SetGrid copies the thread ID from the child
 * grid's selected row into the new grid before loading it. The panel gets no toolbar panel, and
 * its mdiParent is not set here.
 */
using System;
using System.Data;
using System.Windows.Forms;


using QuanoLix.easySuite;

using QuanoLix.easySuite.Views.StatusBarView;

using QuanoLix.easySuite.easyModules.easyThreads.Views.InfoPanelView;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.ChartController
{
    public class MatchingThreadChartController : IChartController
    {
        private const string MODULENAME = "MatchingThreadChartController.cs";

        public MatchingThreadChartController(
            int paneltoolbarheight,
            SuiteStatusBar suitestatusbar,
            Form mdiparent,
            easyModule currentmodule,
            IDatagridView currentdatagridview,
            DataTable datatable)
        {
            panelToolBarHeight = paneltoolbarheight;

            suiteStatusBar = suitestatusbar;

            mdiParent = mdiparent;
            currentModule = currentmodule;

            currentChildDatagridView = currentdatagridview;

            currentChartTypeID = (int)Enum.Parse(typeof(ChartTypes), ChartTypes.MatchingThread.ToString());
            // Besides the numeric ID, this controller also stores the enum value itself in
            // currentChartType.
            currentChartType = ChartTypes.MatchingThread;

            currentDataTable = datatable;
        }

        public override IInfoPanelView SetInfoPanelView(int width)
        {
            currentInfoPanelView = new MatchingThreadInfoPanelView(
                                        suiteStatusBar,
                                        currentDatagridView,
                                        currentChildDatagridView,
                                        currentModule);
            currentInfoPanelView.InitializePanel(panelToolBarHeight);

            int locationtop = 0;

            currentInfoPanelView.ResizePanel(width, locationtop);

            return currentInfoPanelView;
        }

        public override IDatagridView SetGrid(int chartIndex)
        {
            SystemUserDAO.MatchingThreads systemUserMatchingThread = new SystemUserDAO.MatchingThreads();

            currentDatagridView = new MatchingThreadDatagridView(
                systemUserMatchingThread.TABLE_NAME, 
                suiteStatusBar, 
                currentModule, 
                currentDataTable);

            currentDatagridView.CurrentEditionTypeName = Enum.Format(typeof(Mode), (int)CurrentMode, "g");
            currentDatagridView.mdiParent = mdiParent;
            // The new grid keeps a reference to the caller's grid, which the ID lookup below also
            // reads.
            currentDatagridView.currentChartsDatagridView = currentChildDatagridView;

            if (currentChildDatagridView != null)
            {
                // The default "0" is never applied. CurrentID changes only when a valid ID is
                // found, so without a child grid, a selected row or a thread-ID column it keeps
                // its earlier value.
                string threadIDText = "0";

                if (currentChildDatagridView.CurrentDataRow != null)
                {
                    if (currentChildDatagridView.CurrentDataRow.Table.Columns.Contains(currentChildDatagridView.COLUMNNAME_THREADID))
                    {
                        threadIDText = currentChildDatagridView.CurrentDataRow[currentChildDatagridView.COLUMNNAME_THREADID].ToString();

                        // isNumber also accepts decimals such as "12.5"; such values, and values
                        // outside the int range, are not whole IDs, so no ID is set for them.
                        int threadID;
                        // For example, "42" passes both checks and sets CurrentID to 42 on the
                        // grid and on this controller; "abc" or an empty cell fails isNumber and
                        // leaves both unchanged.
                        if (isNumber(threadIDText) && int.TryParse(threadIDText, out threadID))
                        {
                            currentDatagridView.CurrentID = threadID;

                            this.currentID = threadID;
                        }
                    }
                }
            }

            // Loads without a chart index, after CurrentID has been set, so any copied ID is
            // already in place when loading starts.
            currentDatagridView.Load();

            if (currentInfoPanelView != null)
            {
                currentDatagridView.Top = currentInfoPanelView.Top + currentInfoPanelView.Height;
            }

            currentDatagridView.Left = 0;

            systemUserMatchingThread = null;

            return currentDatagridView;
        }


        /// <summary>
        /// Writes columnValue into the named column, clearing the column's ReadOnly flag just for
        /// the write and restoring it afterwards so the schema ends as it started. Returns true
        /// once the write succeeds; a missing column makes Columns[columnName] null and throws.
        /// </summary>
        private bool updateColumn(DataRow dataRow, string columnName, string columnValue)
        {
            bool rtnval = false;

            bool isColumnReadOnly = dataRow.Table.Columns[columnName].ReadOnly;

            if (isColumnReadOnly == true)
            {
                dataRow.Table.Columns[columnName].ReadOnly = false;
            }

            dataRow[columnName] = columnValue;

            if (isColumnReadOnly == true)
            {
                dataRow.Table.Columns[columnName].ReadOnly = true;
            }

            rtnval = true;

            return rtnval;
        }




        /// <summary>
        /// Returns true if the text converts to an int, or failing that to a decimal, using the
        /// current culture; any conversion exception yields false. A null string converts to 0 and
        /// so counts as a number.
        /// </summary>
        private bool isNumber(string numberText)
        {

            try
            {
                int i = Convert.ToInt32(numberText);
                return true;
            }
            catch
            {
                try
                {
                    decimal dec = Convert.ToDecimal(numberText);
                    return true;
                }
                catch
                {

                    return false;
                }

            }
        }
    }
}
