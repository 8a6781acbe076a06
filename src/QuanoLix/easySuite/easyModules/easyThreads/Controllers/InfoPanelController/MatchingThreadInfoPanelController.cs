/*
 * Handles thread-match rows using two grids: currentDatagridView holds the main grid, while the
 * rows the panel moves through come from the charts grid. The constructor copies the charts grid's
 * DataTable into currentDataTable before InitializeVariables and InitializeData run, so the
 * starting row is picked from that table. Save does no work and reports success.
 */
using System.Data;

using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.InfoPanelController {
    /* Info panel controller for the ThreadMatches managenment forms and classes 	
     * This is a subclass of the IInfoPanelController (Information panel interface)
     * 
     * This provides the Save button control method
     * 
     */
    public class MatchingThreadInfoPanelController : IInfoPanelController {

        private const string MODULENAME = "MatchingThreadInfoPanelController.cs";

        public MatchingThreadInfoPanelController(SuiteStatusBar suitestatusbar,
                                                 IDatagridView currentdatagrid,
                                                 IDatagridView currentchartsdatagrid,
                                                 easyModule currentmodule) {

            suiteStatusBar = suitestatusbar;
            currentDatagridView = currentdatagrid;
            currentChartViewsDataGrid = currentchartsdatagrid;
            // With no charts grid, currentDataTable is not assigned here. SetCurrentDataRow then
            // only finds a first row if the table was set some other way.
            if (currentChartViewsDataGrid != null) {
                currentDataTable = currentChartViewsDataGrid.dataTable;
            }
            currentModule = currentmodule;

            InitializeVariables();
            InitializeData();
        }

        /// <summary>
        /// Uses the percentage-match field as the sort column and the thread ID field as the ID
        /// column, both read from a throwaway Threads instance.
        /// </summary>
        public override void InitializeVariables() {
            Threads thr = new Threads();
            COLUMNNAME_SORT = thr.FIELD_THREADPERCENTAGEMATCH;
            COLUMNNAME_ID = thr.FIELD_THREADID;
            thr = null;
        }

        public override void InitializeData() {
            InitializeCurrentDataRow();
        }


        public override DataRow SetCurrentDataRow(string name) {
            DataRow named = null;

            // A non-empty or null name is looked up in the charts table. An empty name falls back
            // to row 0, and a missing or empty table leaves the previous row in place.
            if (name != "") {   /*find it */
                Threads mod = new Threads();
                named = mod.Find(currentDataTable, name);
                mod = null;
                currentDataRow = named;
            } else {              /* or set to first one in list */
                if (currentDataTable != null) {
                    if (currentDataTable.Rows.Count > 0) {
                        currentDataRow = currentDataTable.Rows[0];
                    }
                }
            }
            return currentDataRow;
        }

        public override bool Save() {
            return true;
        }
    }
}
