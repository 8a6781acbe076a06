/*
 * Backs the panel for threads within a thread set. Its current table is the list of thread sets,
 * loaded once through ThreadSets, and the current row is one set. The constructor stores its
 * arguments, sets the ID column, then loads the sets and selects a starting one. Save does no work
 * and reports success.
 */
using System.Data;

using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.InfoPanelController {
    /* Info panel controller for the ThreeadSets managenment forms and classes 	
     * This is a subclass of the IInfoPanelController (Information panel interface)
     * 
     */
    public class ThreadSetThreadInfoPanelController : IInfoPanelController {

        private const string MODULENAME = "ThreadSetThreadInfoPanelController.cs";

        public ThreadSetThreadInfoPanelController(SuiteStatusBar suitestatusbar,
                                                  IDatagridView currentdatagrid,
                                                  easyModule currentmodule) {
            suiteStatusBar = suitestatusbar;
            currentDatagridView = currentdatagrid;
            currentModule = currentmodule;

            InitializeVariables();
            InitializeData();
        }

        /// <summary>
        /// The thread set ID field identifies rows, and no sort column is set.
        /// </summary>
        public override void InitializeVariables() {
            ThreadSets threadSet = new ThreadSets();

            COLUMNNAME_SORT = "";
            COLUMNNAME_ID = threadSet.FIELD_THREADSETID;

            threadSet = null;
        }

        public override void InitializeData() {

            // Unlike the brand-based panels, this guard tests currentDataTable. A table already
            // assigned before InitializeData runs is therefore kept, and parentDataTable is then
            // left unchanged.
            if (currentDataTable == null) {
                ThreadSets tSets = new ThreadSets();

                currentDataTable = tSets.Load();
                parentDataTable = currentDataTable;
                tSets = null;
            }
            InitializeCurrentDataRow();
        }


        public override DataRow SetCurrentDataRow(string name) {
            DataRow named = null;

            // A null or non-empty name is looked up among thread sets and replaces the current row
            // even when nothing is found. An empty name picks the first set, or keeps the old row
            // if there are none.
            if (name != "") {   /*find it */
                ThreadSets sets = new ThreadSets();
                named = sets.Find(currentDataTable, name);
                sets = null;
                currentDataRow = named;
            }
            else {              /* or set to first one in list */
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
