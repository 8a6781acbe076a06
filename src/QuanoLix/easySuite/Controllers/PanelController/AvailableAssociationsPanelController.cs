/*
 * Supplies the panel controller for available associations, built on the shared IPanelController
 * base. Its constructors only copy the caller's status bar, parent form, module, data table,
 * toolbar panel and height into the inherited public fields. They leave the rest at their
 * defaults. Its one override, GetRowIDColumnName, gives the row ID column name taken from the
 * Associations data access object.
 */
using System.Windows.Forms;
using System.Data;
using System.Drawing.Drawing2D;

using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.Views.InfoPanelView;


namespace QuanoLix.easySuite.Controllers.PanelController
{
    public class AvailableAssociationsPanelController : IPanelController
    {
        const string MODULENAME = "AvailableAssociationsPanelController.cs";
        #region CONSTRUCTORS
        public AvailableAssociationsPanelController()
        {
        }

        /// <summary>
        /// Takes the toolbar height as a plain number, for callers that have no panel reference;
        /// module and file path stay null.
        /// </summary>
        public AvailableAssociationsPanelController(int parentToolBarPanelheight, DataTable currentdatatable, SuiteStatusBar suitestatusbar, Form mdiparent)
        {
            parentToolBarPanelHeight = parentToolBarPanelheight;
            currentDataTable = currentdatatable;
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
        }

        public AvailableAssociationsPanelController(SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule)
        {
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentModule = currentmodule;
        }

        /// <summary>
        /// The height is copied once from the panel when one is given; with a null panel it stays
        /// at the int default of 0.
        /// </summary>
        public AvailableAssociationsPanelController(SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, Panel parenttoolbarpanel)
        {
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentModule = currentmodule;
            parentToolBarPanel = parenttoolbarpanel;

            if (parentToolBarPanel != null)
            {
                parentToolBarPanelHeight = parentToolBarPanel.Height;
            }
        }
        #endregion CONSTRUCTORS

        #region METHODS
        /// <summary>
        /// Creates an Associations object only to read its FIELD_ASSOCIATIONID member, so the
        /// returned name follows whatever that member holds instead of a literal in this
        /// controller.
        /// </summary>
        public override string GetRowIDColumnName()
        {
            string returnColName = "";
            Associations associationsDAO = new Associations();
            returnColName = associationsDAO.FIELD_ASSOCIATIONID;
            associationsDAO = null;
            return returnColName;
        }
        #endregion METHODS

    }
}
