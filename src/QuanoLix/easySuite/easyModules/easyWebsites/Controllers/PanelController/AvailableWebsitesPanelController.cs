/*
 * Serves as the panel controller for available websites, built on IPanelController. Its
 * constructors only store the status bar, MDI parent, module and other references in inherited
 * fields. The data-loading overrides report success without loading anything, and the row-ID
 * lookup supplies the website ID field name.
 */
using System.Data;
using System.Windows.Forms;
using System.Drawing.Printing;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.ChartView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.InfoPanelView;
using QuanoLix.easySuite.easyModules.easyWebsites.Views.TreeViewView;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Controllers.PanelController
{
    public class AvailableWebsitesPanelController : IPanelController
    {
        #region Defines
        private const string MODULENAME = "AvailableWebsitesPanelController.cs";

        #endregion

        #region Constructors

        /// <summary>
        /// Both constructors implicitly call the empty base constructor. So this one leaves
        /// parentToolBarPanel null, while the other leaves currentDataTable null and the height at
        /// zero.
        /// </summary>
        public AvailableWebsitesPanelController(int parentToolBarPanelheight, DataTable currentdatatable, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule)
        {
            parentToolBarPanelHeight = parentToolBarPanelheight;
            currentDataTable = currentdatatable;
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }
        public AvailableWebsitesPanelController(SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, Panel parenttoolbarpanel)
        {
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentModule = currentmodule;
            parentToolBarPanel = parenttoolbarpanel;
        }
        #endregion

        #region Methods
        
        /// <summary>
        /// Only the parameterless overloads are overridden. The panelIndex versions of setInfoData
        /// and setData still come from the base and also return true.
        /// </summary>
        public override bool setInfoData()
        {
            bool retValue = true;
            return retValue;
        }
        public override bool setData()
        {
            return true;
        }
        /// <summary>
        /// The base version returns an empty string. Here the name is read from a throwaway
        /// Websites instance, so callers get its FIELD_WEBSITEID value.
        /// </summary>
        public override string getRowIDColumnName()
        {
            string columnname = "";

            Websites columnUtils = new Websites();
            columnname = columnUtils.FIELD_WEBSITEID;
            columnUtils = null;

            return columnname;
        }
        #endregion
    }
}
