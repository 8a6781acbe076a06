using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.InfoPanelController
{
    /// <summary>
    /// Base controller for the sewing pattern info panels. It holds the panel's current table and
    /// row, caches the manufacturer and rating lookups on first use, and gives the overridable
    /// load, save, edit and delete hooks. The base versions return false or do nothing.
    /// </summary>
    public class IInfoPanelController
    {
        private const string MODULENAME = "IInfoPanelController.cs";

        public ErrorLogger errorLogger = new ErrorLogger();

        public DataTable manufacturersDataTable;
        public DataTable ratingsDataTable;

        public DataTable currentDataTable;
        public DataRow currentDataRow;
        public DataTable parentDataTable;

        public int currentID;
        public int currentChartNumber;
        public int currentModuleID = 0;

        public easyModule currentModule;

        public SuiteStatusBar suiteStatusBar;

        public Form mdiParent;

        #region CONSTRUCTORS

        public IInfoPanelController()
        { }

        public IInfoPanelController(SuiteStatusBar suitestatusbar)
        {
            suiteStatusBar = suitestatusbar;
        }

        public IInfoPanelController(SuiteStatusBar suitestatusbar, Form mdiparent)
        {
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
        }
        #endregion CONSTRUCTORS

        /// <summary>
        /// Clears the Combo Box menu items.
        /// </summary>
        public void ClearComboBox(ComboBox combobox)
        {
            if (combobox != null)
            {
                combobox.Items.Clear();
            }
        }

        /// <summary>
        /// Loads a combo box
        /// </summary>
        public virtual void LoadComboBox(ComboBox combobox)
        { }

        /// <summary>
        /// Sets the StatusBar's current parent panel from the current row's name.
        /// </summary>
        public virtual void SetStatusBar()
        {
            if (suiteStatusBar != null)
            {
                string name = "";
                suiteStatusBar.UpdateCurrentParentPanel(name);
            }
        }

        /// <summary>
        /// Performs the initial save or the edits to the items in the combo box
        /// </summary>
        public virtual bool Save()
        {
            return true;
        }

        /// <summary>
        /// Returns the manufacturer id of the manufacturer name for the current module, or 0.
        /// </summary>
        public int GetManufacturerID(string manufacturerName)
        {
            int manufacturerID = 0;

            Manufacturers manufacturers = new Manufacturers();
            DataRow currentRow;

            if (manufacturersDataTable == null)
            {
                manufacturersDataTable = manufacturers.LoadByModule(GetModuleID());
            }
            currentRow = manufacturers.Find(manufacturersDataTable, manufacturerName);
            if (currentRow != null)
            {
                manufacturerID = Convert.ToInt32(currentRow[manufacturers.FIELD_MANUFACTURERID].ToString());
            }
            manufacturers = null;
            return manufacturerID;
        }

        /// <summary>
        /// Returns the rating id of the rating name for the current module, or 0.
        /// </summary>
        public int GetRatingID(string ratingName)
        {
            int ratingID = 0;

            Ratings ratings = new Ratings();
            DataRow currentRow;

            ratingsDataTable = ratings.LoadByModule(GetModuleID());
            // The rating is found among those not deleted, the ones the list shows: a deleted rating of the
            // same name came first.
            currentRow = ratings.Find(new DataView(ratingsDataTable, "Convert(" + ratings.FIELD_RATINGISDELETED + ", 'System.Boolean') = false", "", DataViewRowState.CurrentRows).ToTable(), ratingName);
            if (currentRow != null)
            {
                ratingID = Convert.ToInt32(currentRow[ratings.FIELD_RATINGID].ToString());
            }
            ratings = null;
            return ratingID;
        }

        /// <summary>
        /// The module's id when a module is set, otherwise currentModuleID.
        /// </summary>
        public int GetModuleID()
        {
            int moduleID = currentModuleID;
            if (currentModule != null)
            {
                moduleID = currentModule.currentModuleID;
            }
            return moduleID;
        }

        /// <summary>
        /// Edits a sewing pattern of the list.
        /// </summary>
        public virtual bool Edit(int id, string number, string name, int manufacturerID, int ratingID, string description)
        {
            bool success = false;
            //to be implemented in child classes
            return success;
        }

        /// <summary>
        /// Deletes the current instance.
        /// </summary>
        public virtual bool Delete()
        {
            bool success = false;
            //to be implemented in child classes
            return success;
        }
    }
}
