/*
 * Provides the panel controller for the available-threads panel. Every constructor sets
 * PanelTypes.AvailableThreads, so the base class's SaveColumnData uses that member's integer value
 * (12) as its table ID. GetRowIDColumnName is overridden to return the thread ID column name.
 */
using System.Data;
using System.Windows.Forms;
using System.Drawing.Printing;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.PanelController
{
    public class AvailableThreadsPanelController : IPanelController
    {
        #region Variables

        private const string MODULENAME = "AvailableThreadsPanelController.cs";

        #endregion

        #region Constructor

        public AvailableThreadsPanelController()
        {
            currentPanelType = PanelTypes.AvailableThreads;
        }

        /// <summary>
        /// This overload sets the toolbar height and the data table but leaves currentModule null,
        /// so the base class's SetCurrentChartsDataGrid skips its SetCurrentMdiChild call.
        /// </summary>
        public AvailableThreadsPanelController(int parentToolBarPanelheight, DataTable currentdatatable, SuiteStatusBar suitestatusbar, Form mdiparent)
        {
            parentToolBarPanelHeight = parentToolBarPanelheight;
            currentDataTable = currentdatatable;
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentPanelType = PanelTypes.AvailableThreads;
        }

        public AvailableThreadsPanelController(SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, Panel parenttoolbarpanel)
        {
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentModule = currentmodule;
            parentToolBarPanel = parenttoolbarpanel;
            currentPanelType = PanelTypes.AvailableThreads;
        }
        #endregion

        #region Other Methods
        /// <summary>
        /// A Threads object is built only to read its FIELD_THREADID value; the base version
        /// returns an empty string.
        /// </summary>
        public override string GetRowIDColumnName()
        {
            string colName = "";

            Threads threads = new Threads();

            colName = threads.FIELD_THREADID;

            threads = null;

            return colName;
        }
        #endregion
    }
}
