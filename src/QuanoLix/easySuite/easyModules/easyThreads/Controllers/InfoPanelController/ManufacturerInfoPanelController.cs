/*
 * Connects a manufacturer editing panel to its data grid. The constructor stores the status bar,
 * grid and module, then runs InitializeVariables and InitializeData, which picks a current row
 * from currentDataTable. Add and Edit each create a short-lived Manufacturers object and write
 * straight into the grid's own DataTable; they return false and touch nothing when no grid was
 * given. Save does no work and reports success.
 */
using System.Data;

using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.InfoPanelController {
    /* Info panel controller for the brands managenment forms and classes 	
     * This is a subclass of the IInfoPanelController (Information panel interface)
     * 
     * Includes Add, Edit and Save button control methods
     * 
     * Add to the datagridview is done through the System User DAO class
     */
    public class ManufacturerInfoPanelController : IInfoPanelController {

        private const string MODULENAME = "ManufacturerInfoPanelController.cs";

        public ManufacturerInfoPanelController(SuiteStatusBar suitestatusbar,
                                               IDatagridView currentdatagrid,
                                               easyModule currentmodule) {
            suiteStatusBar = suitestatusbar;
            currentDatagridView = currentdatagrid;
            currentModule = currentmodule;

            InitializeVariables();
            InitializeData();
        }

        public override void InitializeData() {
            InitializeCurrentDataRow();
        }


        /// <summary>
        /// Any non-empty name goes to the lookup branch, and so does null, since null != "" is
        /// true. Whatever the lookup returns then replaces currentDataRow, even when nothing
        /// matched. An empty name picks row 0. If the table is null or has no rows, currentDataRow
        /// keeps its earlier value, and that old value is returned.
        /// </summary>
        public override DataRow SetCurrentDataRow(string name) {
            DataRow named = null;

            if (name != "") {   /*find it */
                Modules mod = new Modules();
                named = mod.Find(currentDataTable, name);
                mod = null;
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
        /// Returns false without calling the DAO when no grid is attached. Otherwise the new
        /// manufacturer goes into currentDatagridView.dataTable, the same table the grid shows, and
        /// the DAO's result is passed back.
        /// </summary>
        public override bool Add(string manufacturerName,
                                 string websiteUrl,
                                 string manufacturerDescription) {
            bool add = false;
            Manufacturers brand = new Manufacturers();

            if (currentDatagridView != null) {
                add = brand.Add(currentDatagridView.dataTable,
                                manufacturerName,
                                websiteUrl,
                                manufacturerDescription);
            }

            brand = null;
            return add;
        }

        /// <summary>
        /// manufacturerID picks the row to change in the grid's table. As with Add, a null grid
        /// gives false.
        /// </summary>
        public override bool Edit(int manufacturerID,
                                  string manufacturerName, 
                                  string websiteUrl,
                                  string manufacturerDescription) {

            bool edit = false;
            Manufacturers manufacturer = new Manufacturers();

            if (currentDatagridView != null) {
                edit = manufacturer.Change(currentDatagridView.dataTable,
                                           manufacturerID,
                                           manufacturerName, 
                                           websiteUrl,
                                           manufacturerDescription);
            }
            manufacturer = null;
            return edit;
        }

        public override bool Save() {
            return true;
        }
    }
}
