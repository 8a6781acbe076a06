/*
 * Info-panel controller for the available-threads view. It inherits the base controller's fields,
 * lookups and menu logic, and changes only how data is first loaded. Each constructor stores the
 * references it is given, then runs InitializeVariables and InitializeData. As a result, one
 * brands table serves as both the parent and the current data table before a first row is picked
 * from the grid.
 */
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.InfoPanelController
{
    public class AvailableThreadsInfoPanelController : IInfoPanelController
    {
        #region "variables"
        //module constants
        private const string MODULENAME = "AvailableThreadsInfoPanelController.cs";
        #endregion "variables"

        #region "constructors"

        /// <summary>
        /// The grid stays null here, so the inherited InitializeCurrentDataRow finds no table and
        /// leaves currentDataRow unset.
        /// </summary>
        public AvailableThreadsInfoPanelController(easyModule currentmodule)
        {
            currentModule = currentmodule;
            InitializeVariables();
            InitializeData();
        }

        public AvailableThreadsInfoPanelController(IDatagridView currentdatagrid, SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            // The fields are assigned before InitializeData runs because InitializeCurrentDataRow
            // reads currentDatagridView.
            this.currentDatagridView = currentdatagrid;
            this.suiteStatusBar = suitestatusbar;
            this.currentModule = currentmodule;
            InitializeVariables();
            InitializeData();
        }

        public AvailableThreadsInfoPanelController(IDatagridView currentdatagrid, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule)
        {
            this.currentDatagridView = currentdatagrid;
            this.suiteStatusBar = suitestatusbar;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
            InitializeVariables();
            InitializeData();
        }

        #endregion "constructors"

        #region "database maintenance/processing functions"

        #region "data initialization and set functions"
        /// <summary>
        /// Loads brands only while the cached table is null, so later calls keep the same table.
        /// </summary>
        public override void InitializeData()
        {
            if (brandsDataTable == null)
            {
                Brands brands = new Brands();
                // This calls Load(true), while the base class calls Load() with no argument.
                brandsDataTable = brands.Load(true);

                //refresh the parentDataTable to provide an updated filter view of the data
                parentDataTable = brandsDataTable;

                //refresh the currentDatagridView.currentDataTable to provide an updated filter view of the data
                currentDataTable = parentDataTable;
            }

            // The first row comes from the grid's own dataTable, not from currentDataTable.
            this.InitializeCurrentDataRow();
        }

        #endregion "data initialization and set functions"

        #endregion "database maintenance/processing functions"

    }
}
