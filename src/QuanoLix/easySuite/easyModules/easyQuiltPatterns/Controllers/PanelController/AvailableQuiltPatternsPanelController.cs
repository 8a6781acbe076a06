/*
 * Supplies a panel controller that stores its status bar, parent form and module, plus either a
 * toolbar height and data table or a toolbar panel, in fields inherited from IPanelController. Its
 * data-loading overrides report success without loading anything. Its row ID column name comes
 * from a QuiltPatterns instance.
 */
using System.Windows.Forms;
using System.Data;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyQuiltPatterns.Views.DatagridView;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.PanelController
{
    /// <summary>
    /// Both constructors implicitly chain to the parameterless base constructor. Fields they do not
    /// assign keep their defaults: currentFilePath stays null and currentPanelType stays
    /// ThreadPanel (value 0) unless set from outside.
    /// </summary>
    public class AvailableQuiltPatternsPanelController : IPanelController
    {
const string MODULENAME = "AvailableQuiltPatternsPanelController.cs";

        #region Constructors

        /// <summary>
        /// This overload leaves parentToolBarPanel null, so only the height is known to this
        /// controller.
        /// </summary>
        public AvailableQuiltPatternsPanelController(int parentToolBarPanelheight, DataTable currentdatatable, SuiteStatusBar suitestatusbar,
                                       Form mdiparent, easyModule currentmodule)
        {
            parentToolBarPanelHeight = parentToolBarPanelheight;
            currentDataTable = currentdatatable;
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }
        /// <summary>
        /// This overload leaves parentToolBarPanelHeight at 0 and currentDataTable null.
        /// </summary>
        public AvailableQuiltPatternsPanelController(SuiteStatusBar suitestatusbar, Form mdiparent,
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
        /// Overrides the base with the same result, true, and performs no loading, so callers
        /// always see success.
        /// </summary>
        public override bool setInfoData()
        {
const string METHODNAME = "AvailableQuiltPatternsPanelController.setInfoData()";
            bool retVal = true;
            return retVal;
        }

        public override bool setData()
        {
const string METHODNAME = "AvailableQuiltPatternsPanelController.setData()";
            return true;
        }

        /// <summary>
        /// A throwaway QuiltPatterns is created only to read FIELD_QUILTPATTERNID. This replaces
        /// the base class's empty-string result.
        /// </summary>
        public override string getRowIDColumnName()
        {
const string METHODNAME = "AvailableQuiltPatternsPanelController.getRowIDColumnName(int panelIndex)";
            string retVal = "";
            QuiltPatterns f = new QuiltPatterns();
            retVal = f.FIELD_QUILTPATTERNID;
            f = null;
            return retVal;
        }
        #endregion Data Handling Methods

    }
}
