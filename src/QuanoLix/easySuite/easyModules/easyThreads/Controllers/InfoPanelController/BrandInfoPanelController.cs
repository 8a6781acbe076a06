/*
 * Backs an info panel that lists manufacturers while brands are added and edited. InitializeData
 * loads the manufacturer table once into both parentDataTable and currentDataTable. The current
 * row is then found by manufacturer name, or the first row is used. Add and Edit leave that table
 * alone: they pass brand values to Brands, which writes them into the attached grid view's data
 * table. Save reports success without writing anything.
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
    public class BrandInfoPanelController : IInfoPanelController
    {
        private const string MODULENAME = "BrandInfoPanelController.cs";

        /// <summary>
        /// The collaborators are stored before InitializeVariables and InitializeData run, so the
        /// ID column is known before any row is chosen.
        /// </summary>
        public BrandInfoPanelController(SuiteStatusBar suitestatusbar, IDatagridView currentdatagrid, easyModule currentmodule)
        {
            suiteStatusBar = suitestatusbar;
            currentDatagridView = currentdatagrid;
            currentModule = currentmodule;
            InitializeVariables();
            InitializeData();
        }

        public override void InitializeVariables()
        {
            Manufacturers manufacturers = new Manufacturers();
            // Rows are keyed by the manufacturer ID column, and the sort column name is left
            // empty.
            COLUMNNAME_SORT = ""; 
            COLUMNNAME_ID = manufacturers.FIELD_MANUFACTURERID;
            manufacturers = null;
        }

        public override void InitializeData()
        {
            // The load runs only when no parent table exists yet. If one is already set,
            // currentDataTable is not reassigned and keeps whatever it held.
            if (parentDataTable == null)
            {
                Manufacturers manufacturers = new Manufacturers();
                parentDataTable = manufacturers.Load();
                currentDataTable = parentDataTable;
                manufacturers = null;
            }

            InitializeCurrentDataRow();
        }

        public override void InitializeCurrentDataRow(string name)
        {
            // An empty name is replaced by the first row's manufacturer name: a first row naming X
            // resolves to X. On an empty table the name stays empty and SetCurrentDataRow takes
            // its fallback path. currentDataTable is read here, so this follows InitializeData.
            if (name == "")
            {
                if (currentDataTable.Rows.Count > 0)
                {
                    Manufacturers manufacturers = new Manufacturers();
                    name = currentDataTable.Rows[0][manufacturers.FIELD_MANUFACTURERNAME].ToString();
                    manufacturers = null;
                }
            }
            SetCurrentDataRow(name);
        }

        /// <summary>
        /// Returns the field currentDataRow, not the local lookup result. A non-empty name sets the
        /// current row to whatever Manufacturers.Find returns. An empty name selects the first row,
        /// and a null or empty table leaves the previous row in place.
        /// </summary>
        public override DataRow SetCurrentDataRow(string name)
        {
            DataRow datarow = null;
            if (name != "")
            {
                Manufacturers manufacturers = new Manufacturers();
                datarow = manufacturers.Find(currentDataTable, name);
                manufacturers = null;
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

        public override bool Add(int manufacturerID, string brandName, string brandDisplayName, int typeID, int weightID, int spoolSizeID, string brandDescription, bool isIncluded)
        {
            bool isadded = false;

            Brands brands = new Brands();
            // New brand rows go into the grid view's table, not the manufacturer table. With no
            // grid view, nothing is added and false is returned.
            if (currentDatagridView != null)
            {
                isadded = brands.Add(currentDatagridView.dataTable, manufacturerID, brandName, brandDisplayName, typeID, weightID, spoolSizeID, brandDescription, isIncluded);
            }

            brands = null;

            return isadded;
        }

        public override bool Edit(int brandID, int manufacturerID, string brandName, string brandDisplayName, int typeID, int weightID, int spoolSizeID, string brandDescription, bool isIncluded)
        {
            bool isediteded = false;

            Brands brands = new Brands();
            if (currentDatagridView != null)
            {                
                // As in Add, the brand is changed in the grid view's table, and false is returned
                // when no grid view is attached.
                isediteded = brands.Change(currentDatagridView.dataTable, brandID, manufacturerID, brandName, brandDisplayName, typeID, weightID, spoolSizeID, brandDescription, isIncluded);
            }

            brands = null;

            return isediteded;
        }

        /// <summary>
        /// Always returns true without writing any table.
        /// </summary>
        public override bool Save()
        {
            bool isSaved = true;

            return isSaved;
        }
    }
}
