#region Using Directives
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.easyFabrics;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;
using QuanoLix.easySuite.Controllers.Logger;
#endregion

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.LinksController
{
    /// <summary>
    /// The controller class for the MyInventoryFabrics Links.
    /// </summary>
    public class MyInventoryFabricLinksController : ILinksController
    {
        #region common variables
        /// <summary>
        /// Constant string used to identify the MyInventoryFabrics module name; used for logging.
        /// </summary>
        private const string MODULENAME = "MyInventoryFabricLinksController.cs";
        #endregion

        /// <summary>
        /// Gets the current display name of the Association.
        /// </summary>
        /// <value>The string value which describes the
        /// MyInventoryFabrics Link Panel.</value>
        public string CurrentAssociationName
        {
            get
            {
                string myInventoryFabricLinksName = "";

                // The panel can be unset before the links view is shown, so a missing panel yields
                // an empty name instead of an exception.
                if (this.CurrentLinkPanel != null)
                {
                    CommonFormatFunctions common = new CommonFormatFunctions();
                    if (this.CurrentLinkPanel != null)
                    {
                        myInventoryFabricLinksName = common.FormatStringForDisplay(this.CurrentLinkPanel.Text);
                    }
                    common = null;
                }

                return myInventoryFabricLinksName;
            }  // property CurrentAssociationName
        }  // CurrentAssociationName


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="suitestatusbar">The Suite Status Bar.</param>
        /// <param name="currentmodule">The current module.</param>
        public MyInventoryFabricLinksController(SuiteStatusBar suitestatusbar, QuanoLix.easySuite.easyModules.easyModule currentmodule)
        {
            // The delimiter is split into characters once, here, so every later split in this
            // controller uses the same set.
            charDelimiter = this.delimiter.ToCharArray();
            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;
            // The module ID is copied now, so this constructor needs a non-null module; a null one
            // throws before the controller exists.
            currentModuleID = currentmodule.currentModuleID;
        }  // Constructor


        /// <summary>
        /// Initializes the variables needed for the controller.
        /// </summary>
        public override void InitializeVariables()
        {
            programDirectory = GetProgramDirectory();
            // COLUMNNAME_ID names the key column that rows of this link table are found by, so it
            // must match the inventory ID field.
            COLUMNNAME_ID = "MYINVENTORYFABRICID";
        }  // InitializeVariables

        /// <summary>
        /// Initializes the Data Table.
        /// </summary>
        public override void InitializeDataTable()
        {
            // The table is loaded only on first use; a table already handed in by Add, Edit or
            // Delete is kept rather than reloaded.
            if (currentDataTable == null)
            {
                MyInventoryFabrics myInventoryFabrics = new MyInventoryFabrics();
                currentDataTable = myInventoryFabrics.Load();
                myInventoryFabrics = null;
            }
        }  // InitializeDataTable

        /// <summary>
        /// Save the Data to the DataBase.
        /// </summary>
        /// <param name="datatable">The Data Table to Save.</param>
        /// <returns>Whether it was successful.</returns>
        public override bool Save(DataTable datatable)
        {
            bool isSuccessful = false;
            MyInventoryFabrics myInventoryFabrics = new MyInventoryFabrics();
            // This writes the table last stored in currentDataTable, so it must come after Add,
            // Edit, Delete or InitializeDataTable has set it.
            isSuccessful = myInventoryFabrics.Save(currentDataTable);
            myInventoryFabrics = null;

            return isSuccessful;
        }  // Save


        /// <summary>
        /// Add to the DataBase.
        /// </summary>
        /// <param name="fabricID">The FabricID to associate.</param>
        /// <returns>Whether it was successful.</returns>
        public override bool Add(DataTable dataTable,
                int fabricID,
                decimal amount,
                int measurementid,
                int precutid,
                int ratingid,
                string description)
        {
            bool isSuccessful = false;

            // Storing the caller's table first makes the following Save write the row added here.
            currentDataTable = dataTable;
            MyInventoryFabrics myInventoryFabrics = new MyInventoryFabrics();
            isSuccessful = myInventoryFabrics.Add(currentDataTable, fabricID,
                                                 amount,
                                                 measurementid, precutid, ratingid,
                                                 this.CurrentParentID, description);
            // Inventory links are saved right after the add, and the save result is not part of
            // the value returned; only the add's result is.
            Save(currentDataTable);
            if (currentDataTable != null &&
                currentDataTable.Rows.Count > 0)
            {
                // The last row is taken to be the one just added. Reading it after the save lets a
                // key assigned on save be picked up.
                DataRow dataRow = currentDataTable.Rows[currentDataTable.Rows.Count - 1];
                if (dataRow != null)
                {
                    // The ID is read only if it parses as a number, so a row whose key is not
                    // numeric leaves CurrentID unchanged.
                    if (this.isNumber(dataRow[myInventoryFabrics.FIELD_MYINVENTORYFABRICID].ToString()))
                    {
                        this.CurrentID = Convert.ToInt32(dataRow[myInventoryFabrics.FIELD_MYINVENTORYFABRICID].ToString());
                    }
                }
            }
            myInventoryFabrics = null;
            return isSuccessful;
        }  // Add


        /// <summary>
        /// Edit the DataBase
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="fabricID">The FabricID.</param>
        /// <returns>Whether it was successful.</returns>
        public override bool Edit(DataTable dataTable,
                        int id,
                        int fabricID,
                        decimal amount,
                        int measurementid,
                        int precutid,
                        int ratingid,
                        string description)
        {
            bool isSuccessful = false;
            currentDataTable = dataTable;
            MyInventoryFabrics myInventoryFabrics = new MyInventoryFabrics();
            // The parent ID is passed again on edit, so the row is re-linked to the fabric in
            // CurrentParentID.
            isSuccessful = myInventoryFabrics.Change(currentDataTable, id, fabricID,
                                         amount, measurementid, precutid, ratingid,
                                        this.CurrentParentID, description);
            // Edits are saved at once as well. The return value reports the change only, not
            // whether the save worked.
            Save(currentDataTable);
            myInventoryFabrics = null;
            return isSuccessful;
        }  // Edit


        /// <summary>
        /// Delete from the DataBase.
        /// </summary>
        /// <param name="myInventoryFabricID">The objectID to remove.</param>
        /// <returns>Whether it was successful.</returns>
        public override bool Delete(DataTable dataTable, int myInventoryFabricID)
        {
            bool isSuccessful = false;
            // The table is stored before the single-argument Delete runs, because that overload
            // removes rows from currentDataTable only.
            currentDataTable = dataTable;
            isSuccessful = this.Delete(myInventoryFabricID);
            return isSuccessful;
        }  // Delete


        /// <summary>
        /// Delete from the DataBase.
        /// </summary>
        /// <param name="myInventoryFabricID">The id to remove.</param>
        /// <returns>Whether it was successful.</returns>
        public override bool Delete(int myInventoryFabricID)
        {
            bool isSuccessful = false;
            MyInventoryFabrics myInventoryFabrics = new MyInventoryFabrics();
            // Unlike Add and Edit, deleting does not save, so the removal waits for the next Save
            // call.
            isSuccessful = myInventoryFabrics.Remove(currentDataTable, myInventoryFabricID);
            myInventoryFabrics = null;
            return isSuccessful;
        }  // Delete


        /// <summary>
        /// Gets the Delete Message.
        /// </summary>
        /// <param name="linkName">The fabric.</param>
        /// <returns>The confirmation message which should be presented to the user.</returns>
        public override string GetDeleteMessage(string linkName)
        {
            // For a link name of "Red Plaid" this reads "Are you sure you want to delete the Red
            // Plaid fabric?".
            string deleteMessage = "Are you sure you want to delete the " + linkName + " fabric?";
            return deleteMessage;
        }  // GetDeleteMessage
    }  // class MyInventoryFabricLinksController
}
