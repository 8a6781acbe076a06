/*
 * Fills combo boxes and checked list boxes with one module's items for association add/edit forms,
 * hiding deleted rows and sorting by name. The constructors only store the parent form, parent
 * module and item ids, current module and association table in shared fields. Each load method
 * clears its control, then, for a nonzero module id, calls SetData to fill currentDataTable before
 * building the filter and sort and handing off to the table-based overload. Validation always
 * passes.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using QuanoLix.easySuite;
using QuanoLix.easySuite.easyModules;

namespace QuanoLix.easySuite.Controllers.AddEditItemController
{
    public class AssociationAddEditItemController : IAddEditItemController
    {

        #region Constants / Enumerations

        private const string MODULENAME = "AssociationAddEditItemController.cs";

        #endregion

        #region Private Variables

        #endregion

        #region Public Properties

        #endregion

        #region Constructors

            /// <summary>
            /// Leaves every shared field at its default, so the caller must set what the load
            /// methods need.
            /// </summary>
            public AssociationAddEditItemController()
            {
            }

            public AssociationAddEditItemController(Form mdiparent)
            {
                mdiParent = mdiparent;
            }

            public AssociationAddEditItemController(Form mdiparent, int parentmoduleid, int parentmoduleitemid)
            {
                mdiParent = mdiparent;
                currentParentModuleID = parentmoduleid;
                currentParentModuleItemID = parentmoduleitemid;
            }

            /// <summary>
            /// No constructor chains to another; each one assigns its own subset of fields
            /// directly.
            /// </summary>
            public AssociationAddEditItemController(Form mdiparent, int parentmoduleid, int parentmoduleitemid, easyModule currentmodule)
            {
                mdiParent = mdiparent;
                currentParentModuleID = parentmoduleid;
                currentParentModuleItemID = parentmoduleitemid;
                currentModule = currentmodule;
            }

            public AssociationAddEditItemController(Form mdiparent, int parentmoduleid, int parentmoduleitemid, easyModule currentmodule, DataTable moduleitemassociationsdatatable)
            {
                mdiParent = mdiparent;
                currentParentModuleID = parentmoduleid;
                currentParentModuleItemID = parentmoduleitemid;
                currentModule = currentmodule;
                moduleItemAssociationsDataTable = moduleitemassociationsdatatable;
            }

        #endregion

        #region Methods

        public override void LoadComboBox(ComboBox comboBox, int moduleID)
        {
            // Clearing before the id check means a module id of 0 leaves the control empty rather
            // than stale.
            ClearComboBox(comboBox);

            if (moduleID != 0)
            {
                // SetData has to run first, because the column checks and the load below read the
                // currentDataTable it provides.
                SetData(moduleID);

                string filter = "";

                if (currentDataTable.Columns.Contains(isDeletedFieldName))
                {
                    // Convert lets a deleted flag stored as a non-Boolean column still compare
                    // against false; tables without the column get no filter at all.
                    filter = "Convert(" + isDeletedFieldName + ", 'System.Boolean') = false";
                }

                // An empty sort keeps the table's own row order.
                string sort = "";
                if (currentDataTable.Columns.Contains(nameFieldName))
                {
                    sort = nameFieldName + " ASC";
                }

                LoadComboBox(comboBox, currentDataTable, filter, sort, nameFieldName);
                
            }
        }

        

        public override void LoadCheckedListBox(CheckedListBox checkedListBox, int moduleID)
        {
            // Mirrors LoadComboBox step for step.
            ClearCheckedListBox(checkedListBox);

            if (moduleID != 0)
            {
                SetData(moduleID);

                string filter = "";

                if (currentDataTable.Columns.Contains(isDeletedFieldName))
                {
                    filter = "Convert(" + isDeletedFieldName + ", 'System.Boolean') = false";
                }

                string sort = "";
                if (currentDataTable.Columns.Contains(nameFieldName))
                {
                    sort = nameFieldName + " ASC";
                }

                LoadCheckedListBox(checkedListBox, currentDataTable, filter, sort, nameFieldName);
                
            }
        }

        /// <summary>
        /// Always returns true, so this form never blocks on validation.
        /// </summary>
        public override bool ValidateForm()
        {
            return true;
        }
        #endregion
    }
}
