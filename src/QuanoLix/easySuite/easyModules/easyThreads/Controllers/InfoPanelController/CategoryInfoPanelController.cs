/*
 * Backs an info panel whose list holds the suite's module configuration rows while categories are
 * added and edited. InitializeData loads the module table once into parentDataTable and
 * currentDataTable, then calls the inherited InitializeCurrentDataRow. SetCurrentDataRow finds a
 * module by name or falls back to the first row. Add and Edit send category values through
 * Categories into the attached grid view's table and leave the module table unchanged. No Save is
 * overridden here.
 */
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite;
using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;
using QuanoLix.easySuite.Views.StatusBarView;

namespace  QuanoLix.easySuite.easyModules.easyThreads.Controllers.InfoPanelController
{
    public class CategoryInfoPanelController : IInfoPanelController
    {
        private const string MODULENAME = "CategoryInfoPanelController.cs";

        public CategoryInfoPanelController(SuiteStatusBar suitestatusbar, IDatagridView currentdatagrid, easyModule currentmodule)
        {
            suiteStatusBar = suitestatusbar;
            currentDatagridView = currentdatagrid;
            currentModule = currentmodule;
            InitializeVariables();
            InitializeData();
        }

        public override void InitializeVariables()
        {
            // The suite-level Modules class is named in full. Its module ID column becomes the row
            // key, and no sort column is set.
            QuanoLix.easySuite.ConfigDAO.Modules configModules = new QuanoLix.easySuite.ConfigDAO.Modules();
            COLUMNNAME_SORT = "";
            COLUMNNAME_ID = configModules.FIELD_MODULEID;
            configModules = null;
        }

        public override void InitializeData()
        {
            // Loaded only when no parent table exists. An existing one is kept, and
            // currentDataTable is then not reassigned.
            if (parentDataTable == null)
            {
                QuanoLix.easySuite.ConfigDAO.Modules configModules = new QuanoLix.easySuite.ConfigDAO.Modules();
                parentDataTable = configModules.Load();
                currentDataTable = parentDataTable;
                configModules = null;
            }

            InitializeCurrentDataRow();
        }

        /// <summary>
        /// A non-empty name sets the current row to the result of Modules.Find. An empty name takes
        /// the first row, and a null or empty table leaves the previous row in place. The field,
        /// not the local, is returned.
        /// </summary>
        public override DataRow SetCurrentDataRow(string name)
        {
            DataRow datarow = null;
            if (name != "")
            {
                QuanoLix.easySuite.ConfigDAO.Modules configModules = new QuanoLix.easySuite.ConfigDAO.Modules();
                datarow = configModules.Find(currentDataTable, name);
                configModules = null;
                currentDataRow = datarow;
            }
            else
            {
                if (currentDataTable != null)
                {
                    if (currentDataTable.Rows.Count > 0)
                    {
                        currentDataRow = currentDataTable.Rows[0];
                    }
                }
            }

            return currentDataRow;
        }

        public override bool Add(string categoryName, string categoryDescription, int parentID)
        {
            bool isadded = false;

            Categories categories = new Categories();
            // Without a grid view, no category is added and false is returned. parentID is passed
            // through as given.
            if (currentDatagridView != null)
            {
                isadded = categories.Add(currentDatagridView.dataTable, categoryName, categoryDescription, parentID);
            }

            categories = null;

            return isadded;
        }

        public override bool Edit(int categoryID, string categoryName, string categoryDescription, int parentID)
        {
            bool isediteded = false;

            Categories categories = new Categories();
            if (currentDatagridView != null)
            {
                // Edits follow the same rule as Add: the change goes to the grid view's table only
                // when a grid view is attached.
                isediteded = categories.Change(currentDatagridView.dataTable, categoryID, categoryName, categoryDescription, parentID);
            }

            categories = null;

            return isediteded;
        }
    }
}
