/*
 * Backs the thread set editing panel. Its current table is the brands list, loaded once and shared
 * as currentDataTable, parentDataTable and brandsDataTable. Add and Edit write thread sets into
 * the grid's own DataTable through a short-lived ThreadSets object. The constructor stores its
 * three arguments before calling InitializeVariables and InitializeData, so the brands table is
 * loaded when the panel is built. Save does no work and reports success.
 */
using System.Data;

using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.InfoPanelController {
    /* Info panel controller for the ThreadSets managenment forms and classes 	
     * This is a subclass of the IInfoPanelController (Information panel interface)
     * 
     * Provides Add, Edit and Save button control methods
     * 
     * Add to the datagridview is done through the System User DAO class
     */
    public class ThreadSetInfoPanelController : IInfoPanelController {

        private const string MODULENAME = "ThreadSetInfoPanelController.cs";

        public ThreadSetInfoPanelController(SuiteStatusBar suitestatusbar,
                                            IDatagridView currentdatagrid,
                                            easyModule currentmodule) {
            suiteStatusBar = suitestatusbar;
            currentDatagridView = currentdatagrid;
            currentModule = currentmodule;

            InitializeVariables();
            InitializeData();
        }

        /// <summary>
        /// Rows are identified by the brand ID field, not a thread set field, because
        /// currentDataTable holds brands. The sort column is left empty.
        /// </summary>
        public override void InitializeVariables() {
            Brands brands = new Brands();

            COLUMNNAME_SORT = "";
            COLUMNNAME_ID = brands.FIELD_BRANDID;

            brands = null;
        }

        public override void InitializeData() {

            // Guarded on parentDataTable, so only the first call loads. Later calls keep the same
            // table and just reselect the current row.
            if (parentDataTable == null) {
                Brands brands = new Brands();

                currentDataTable = brands.Load();
                parentDataTable = currentDataTable;
                brandsDataTable = parentDataTable;
                brands = null;
            }
            InitializeCurrentDataRow();
        }

        public override DataRow SetCurrentDataRow(string name) {
            DataRow named = null;

            // Null or non-empty names are searched in the brands table, and the result, found or
            // not, becomes the current row. An empty name takes row 0 when the table has rows.
            if (name != "") {   /*find it */
                Brands brands = new Brands();
                named = brands.Find(currentDataTable, name);
                brands = null;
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

        /// <summary>
        /// brandID ties the new set to a brand. With no grid attached, nothing is written and false
        /// is returned.
        /// </summary>
        public override bool Add(int brandID, 
                                 string name, 
                                 string displayName,
                                 string description) {
            bool add = false;
            ThreadSets sets = new ThreadSets();

            if (currentDatagridView != null) {
                add = sets.Add(currentDatagridView.dataTable,
                               brandID, name, displayName, description);
            }
            sets = null;
            return add;
        }

        /// <summary>
        /// threadSetID selects the row in the grid's table that receives the new brand, names and
        /// description. A null grid gives false.
        /// </summary>
        public override bool Edit(int threadSetID, int brandID, 
                                  string name, 
                                  string displayName,
                                  string description) {

            bool edit = false;
            ThreadSets sets = new ThreadSets();

            if (currentDatagridView != null) {
                edit = sets.Change(currentDatagridView.dataTable,
                                   threadSetID, brandID, name, displayName,
                                   description);
            }
            sets = null;
            return edit;
        }


        public override bool Save() {
            return true;
        }
    }
}
