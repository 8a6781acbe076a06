/*
 * Backs an info panel that lists the categories of one module while category items are added and
 * edited. The module ID given to the second constructor selects which categories InitializeData
 * loads, once, into parentDataTable and currentDataTable. A row is then found by category name, or
 * the first row is used. Add and Edit write items through CategoryItems into the grid view's table
 * and stamp the current time. Save writes the category table back through Categories.
 */
using System;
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
    public class CategoryItemInfoPanelController : IInfoPanelController
    {
        private const string MODULENAME = "CategoryItemInfoPanelController.cs";

        public CategoryItemInfoPanelController(SuiteStatusBar suitestatusbar, IDatagridView currentdatagrid, easyModule currentmodule)
        {
            suiteStatusBar = suitestatusbar;
            currentDatagridView = currentdatagrid;
            currentModule = currentmodule;
            InitializeVariables();
            InitializeData();
        }

        /// <summary>
        /// currentModuleID must be set before InitializeData, because the category load filters on
        /// it. The first constructor leaves it at whatever value it already holds.
        /// </summary>
        public CategoryItemInfoPanelController(SuiteStatusBar suitestatusbar, IDatagridView currentdatagrid, int moduleid, easyModule currentmodule)
        {
            suiteStatusBar = suitestatusbar;
            currentDatagridView = currentdatagrid;
            currentModuleID = moduleid;
            currentModule = currentmodule;
            InitializeVariables();
            InitializeData();
        }

        public override void InitializeVariables()
        {
            Categories categories = new Categories();
            COLUMNNAME_SORT = "";
            COLUMNNAME_ID = categories.FIELD_CATEGORYID;
            categories = null;
        }

        public override void InitializeData()
        {
            // Guarded by the null check, so changing currentModuleID later does not reload the
            // categories.
            if (parentDataTable == null)
            {
                Categories categories = new Categories();
                parentDataTable = categories.LoadByModule(currentModuleID);
                currentDataTable = parentDataTable;
                categories = null;
            }

            InitializeCurrentDataRow();
        }

        /// <summary>
        /// A non-empty name makes the Categories.Find result current. An empty name takes the first
        /// row, or keeps the previous row when the table is null or empty.
        /// </summary>
        public override DataRow SetCurrentDataRow(string name)
        {
            DataRow datarow = null;
            if (name != "")
            {
                Categories categories = new Categories();
                datarow = categories.Find(currentDataTable, name);
                categories = null;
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

        public override bool Add(int categoryID, string categoryItemName, string categoryItemDescription, int parentID, string imageFileName, string embeddedImage)
        {
            bool isadded = false;

            CategoryItems categories = new CategoryItems();
            if (currentDatagridView != null)
            {
                // DateTime.Now is read at the call, so each item records when it was added.
                // Without a grid view, nothing is added and false is returned.
                isadded = categories.Add(currentDatagridView.dataTable, categoryID, categoryItemName, categoryItemDescription, parentID, DateTime.Now, imageFileName, embeddedImage);
            }

            categories = null;

            return isadded;
        }

        public override bool Edit(int categoryItemID, int categoryID, string categoryItemName, string categoryItemDescription, int parentID, string imageFileName, string embeddedImage)
        {
            bool isediteded = false;

            CategoryItems categories = new CategoryItems();
            if (currentDatagridView != null)
            {
                // Each edit restamps the item with the current time and needs an attached grid
                // view, like Add.
                isediteded = categories.Change(currentDatagridView.dataTable, categoryItemID, categoryID, categoryItemName, categoryItemDescription, parentID, DateTime.Now, imageFileName, embeddedImage);
            }

            categories = null;

            return isediteded;
        }

        public override bool Save()
        {
            Categories categories = new Categories();

            // Writes parentDataTable, the category table, not the grid view's table that Add and
            // Edit change.
            bool isSaved = categories.Save(parentDataTable);

            categories = null;

            return isSaved;
        }
    }
}
