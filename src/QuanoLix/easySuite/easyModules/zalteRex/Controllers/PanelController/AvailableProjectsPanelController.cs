/*
 * Supplies the available-projects panel with its row-ID column name and otherwise keeps the base
 * controller's behaviour. The two constructors copy their arguments into fields inherited from
 * IPanelController, and each fills a different subset. Fields a constructor does not set keep
 * their defaults, such as null for currentDataTable when the second one is used.
 */
using System.Windows.Forms;
using System.Data;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;
using QuanoLix.easySuite.easyModules.zalteRex;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.DatagridView;

namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.PanelController
{
    /// <summary>
    /// Controller for the available-projects panel. Apart from construction, its only override with
    /// real behaviour is the name of the row-ID column.
    /// </summary>
    public class AvailableProjectsPanelController : IPanelController
    {
const string MODULENAME = "AvailableProjectsPanelController.cs";

        #region Constructors

        /// <summary>
        /// The parameterless base constructor runs first, so the base field initializers
        /// (errorLogger, printDocument) are in place; parentToolBarPanel stays null with this
        /// overload.
        /// </summary>
        public AvailableProjectsPanelController(int parentToolBarPanelheight, DataTable currentdatatable, SuiteStatusBar suitestatusbar,
                                       Form mdiparent, easyModule currentmodule)
        {
            parentToolBarPanelHeight = parentToolBarPanelheight;
            currentDataTable = currentdatatable;
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }
        /// <summary>
        /// Takes the toolbar panel itself instead of its height, so parentToolBarPanelHeight stays
        /// 0 and currentDataTable stays null.
        /// </summary>
        public AvailableProjectsPanelController(SuiteStatusBar suitestatusbar, Form mdiparent,
                                                    easyModule currentmodule, Panel parenttoolbarpanel)
        {
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentModule = currentmodule;
            parentToolBarPanel = parenttoolbarpanel;

        }

        #endregion Constructors

        #region Data Handling Method Implementations
        /// <summary>
        /// Both data hooks return true without loading anything; the panelIndex overloads are
        /// inherited unchanged from the base class.
        /// </summary>
        public override bool setInfoData()
        {
const string METHODNAME = "AvailableProjectsPanelController.setInfoData()";
            return true;
        }

        public override bool setData()
        {
const string METHODNAME = "AvailableProjectsPanelController.setData()";
            return true;
        }

        /// <summary>
        /// Takes the ID field name from a Projects instance, so the grid's key column follows
        /// that class's field constant.
        /// </summary>
        public override string getRowIDColumnName()
        {
const string METHODNAME = "AvailableProjectsPanelController.getRowIDColumnName(int panelIndex)";
            string retVal = "";
            // FIELD_PROJECTID is read through an instance, so a Projects object is created just
            // for the lookup and dropped before returning.
            Projects projects = new Projects();
            retVal = projects.FIELD_PROJECTID;
            projects = null;
            return retVal;
        }
        #endregion Data Handling Methods

    }
}
