/*
 * Backs the thread editing panel. On construction it loads the brands table once, shares it as
 * currentDataTable, parentDataTable and brandsDataTable, and then picks a current brand row. Add
 * and Edit write either a thread or a variegated entry into the grid's DataTable, choosing by
 * whether the grid is visible. The inventory methods go through the DataSet that owns that table
 * and work on its INVENTORYTHREAD table.
 */
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.InfoPanelController {
    /* Info panel controller for the threads managenment forms and classes 	
     * This is a subclass of the IInfoPanelController (Information panel interface)
     * 
     * Includes Add, Edit and inventory control methods
     * 
     * Add to the datasets is done through the System User DAO class
     * 
     */
    public class ThreadInfoPanelController : IInfoPanelController {

        private const string MODULENAME = "ThreadInfoPanelController.cs";

        public ThreadInfoPanelController(SuiteStatusBar suitestatusbar,
                                                 IDatagridView currentdatagrid,
                                                 easyModule currentmodule) {

            suiteStatusBar = suitestatusbar;
            currentDatagridView = currentdatagrid;
            currentModule = currentmodule;

            InitializeVariables();
            InitializeData();
        }

        /// <summary>
        /// Keys rows by the brand ID field and sets no sort column, because the current table here
        /// holds brands.
        /// </summary>
        public override void InitializeVariables() {
            Brands brands = new Brands();

            COLUMNNAME_SORT = "";
            COLUMNNAME_ID = brands.FIELD_BRANDID;

            brands = null;
        }

        public override void InitializeData() {

            // The load runs only while parentDataTable is null, so repeated InitializeData calls
            // reuse the same brands table. All three fields then point at one DataTable object, so
            // a change made through one is seen through the others.
            if (parentDataTable == null) {
                Brands brands = new Brands();

                currentDataTable = brands.Load();
                parentDataTable = currentDataTable;
                brandsDataTable = currentDataTable;
                brands = null;
            }
            InitializeCurrentDataRow();
        }


        public override DataRow SetCurrentDataRow(string name) {
            DataRow named = null;

            // Lookup by name runs against the brands table using the Brands DAO. An empty name
            // selects the first brand, and a null or empty table leaves the previous row
            // unchanged.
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
        /// The grid must be a Windows Forms Control, because the cast throws InvalidCastException
        /// otherwise. When the grid is visible, a thread row is added and threadID is unused. When
        /// it is hidden, a variegated row is added against threadID, and brandID, threadName,
        /// threadColor and isVariegated are unused. A null grid gives false.
        /// </summary>
        public override bool Add(int threadID,
                                 int brandID,
                                 int colorFamilyID,
                                 string threadName, 
                                 string threadColor,
                                 int red,
                                 int green,
                                 int blue,
                                 bool isVariegated,
                                 string swatch) {
            bool add = false;
            Threads threads = new Threads();
            Variegateds variegated = new Variegateds();
            
            if (currentDatagridView != null) {
                if (((Control)currentDatagridView).Visible) {
                    add = threads.Add(currentDatagridView.dataTable,
                                      brandID,
                                      colorFamilyID,
                                      threadName,
                                      threadColor, red, green, blue, isVariegated,
                                      swatch);
                }
                else {
                    add = variegated.Add(currentDatagridView.dataTable,
                                         threadID,
                                         colorFamilyID,
                                         red, green, blue,
                                         swatch);
                }
            }
            threads = null;
            return add;
        }

        /// <summary>
        /// Uses the same visibility switch as Add. A visible grid changes the thread row named by
        /// threadID and ignores variegatedID. A hidden grid changes the variegated row named by
        /// variegatedID, linked to threadID, and ignores the brand, name, colour name and
        /// isVariegated.
        /// </summary>
        public override bool Edit(int variegatedID,
                                  int threadID,
                                  int brandID,
                                  int colorFamilyID,
                                  string threadName,
                                  string threadColor,
                                  int red,
                                  int green,
                                  int blue,
                                  bool isVariegated,
                                  string swatch) {

            bool edit = false;
            Threads threads = new Threads();
            Variegateds variegate = new Variegateds();

            if (currentDatagridView != null) {
                if (((Control)currentDatagridView).Visible) {
                    edit = threads.Change(currentDatagridView.dataTable,
                                          threadID,
                                          brandID,
                                          colorFamilyID,
                                          threadName,
                                          threadColor, 
                                          red, green, blue, isVariegated,
                                          swatch);
                }
                else {
                    edit = variegate.Change(currentDatagridView.dataTable, 
                                            variegatedID,
                                            threadID,
                                            colorFamilyID, 
                                            red, green, blue,
                                            swatch);
                }
            }
            threads = null;
            return edit;
        }

        /// <summary>
        /// There is no null check here, so the grid, its dataTable and that table's DataSet must
        /// all exist. The INVENTORYTHREAD table is looked up by name in that DataSet. The entry
        /// always goes into the list returned by GetFirstInventoryListID, and amount is passed on
        /// as a string.
        /// </summary>
        public override bool AddToInventory(int brandID,
                                            int threadID,
                                            string amount,
                                            string location,
                                            string description) {
            bool add = false;
            InventoryThreads threads = new InventoryThreads();
            int inventoryListID = GetFirstInventoryListID();

            add = threads.Add(currentDatagridView.dataTable.DataSet.Tables["INVENTORYTHREAD"],
                              inventoryListID, brandID, threadID, amount, location, description);
            threads = null;
            return add;
        }

        /// <summary>
        /// Removes by thread ID from the same INVENTORYTHREAD table, under the same non-null
        /// preconditions as AddToInventory.
        /// </summary>
        public override bool RemoveFromInventory(int threadID) {
            bool remove = false;
            InventoryThreads threads = new InventoryThreads();

            remove = threads.RemoveByThread(currentDatagridView.dataTable.DataSet.Tables["INVENTORYTHREAD"], threadID);
            threads = null;
            return remove;
        }

    }
}
