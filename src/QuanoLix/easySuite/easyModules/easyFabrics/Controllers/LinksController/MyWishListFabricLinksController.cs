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
    /// The controller class for the MyWishListFabrics Links.
    /// </summary>
    public class MyWishListFabricLinksController : ILinksController
    {
        #region common variables
        /// <summary>
        /// Constant string used to identify the MyWishListFabrics module name; used for logging.
        /// </summary>
        private const string MODULENAME = "MyWishListFabricLinksController.cs";
        #endregion

        /// <summary>
        /// Gets the current display name of the Association.
        /// </summary>
        /// <value>The string value which describes the
        /// MyWishListFabrics Link Panel.</value>
        public string CurrentAssociationName
        {
            get
            {
                string myWishListFabricLinksName = "";

                // The panel can be unset before the links view is shown, so a missing panel yields
                // an empty name instead of an exception.
                if (this.CurrentLinkPanel != null)
                {
                    CommonFormatFunctions common = new CommonFormatFunctions();
                    if (this.CurrentLinkPanel != null)
                    {
                        myWishListFabricLinksName = common.FormatStringForDisplay(this.CurrentLinkPanel.Text);
                    }
                    common = null;
                }

                return myWishListFabricLinksName;
            }  // property CurrentAssociationName
        }  // CurrentAssociationName


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="suitestatusbar">The Suite Status Bar.</param>
        /// <param name="currentmodule">The current module.</param>
        public MyWishListFabricLinksController(SuiteStatusBar suitestatusbar, QuanoLix.easySuite.easyModules.easyModule currentmodule)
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
            // must match the data layer's wish list ID field.
            COLUMNNAME_ID = "MYWISHLISTFABRICID";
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
                MyWishListFabrics myWishListFabrics = new MyWishListFabrics();
                currentDataTable = myWishListFabrics.Load();
                myWishListFabrics = null;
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
            MyWishListFabrics myWishListFabrics = new MyWishListFabrics();
            // This writes the table last stored in currentDataTable, so it must come after Add,
            // Edit, Delete or InitializeDataTable has set it.
            isSuccessful = myWishListFabrics.Save(currentDataTable);
            myWishListFabrics = null;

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

            // Storing the caller's table first makes the later Save and Delete work on the same
            // rows the view shows.
            currentDataTable = dataTable;
            MyWishListFabrics myWishListFabrics = new MyWishListFabrics();
            // The new row is tied to the fabric in CurrentParentID, so that ID must be set before
            // Add is called.
            isSuccessful = myWishListFabrics.Add(currentDataTable, fabricID,
                                 amount,
                                 measurementid, precutid, ratingid,
                                 this.CurrentParentID, description);
            // The last row is taken to be the one just added. With an empty or null table,
            // CurrentID keeps its old value.
            if (currentDataTable != null &&
                currentDataTable.Rows.Count > 0)
            {
                DataRow dataRow = currentDataTable.Rows[currentDataTable.Rows.Count - 1];
                if (dataRow != null)
                {
                    // The ID is read only if it parses as a number, so a row whose key is not yet
                    // numeric leaves CurrentID unchanged.
                    if (this.isNumber(dataRow[myWishListFabrics.FIELD_MYWISHLISTFABRICID].ToString()))
                    {
                        this.CurrentID = Convert.ToInt32(dataRow[myWishListFabrics.FIELD_MYWISHLISTFABRICID].ToString());
                    }
                }
            }
            // This controller does not save after Add; the new row stays in memory until Save is
            // called.
            myWishListFabrics = null;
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
            // The given table replaces the stored one, so a later Save writes exactly the rows
            // edited here.
            currentDataTable = dataTable;
            MyWishListFabrics myWishListFabrics = new MyWishListFabrics();
            // The parent ID is passed again on edit, so the row is re-linked to the fabric in
            // CurrentParentID.
            isSuccessful = myWishListFabrics.Change(currentDataTable, id, fabricID,
                                amount, measurementid, precutid, ratingid,
                                this.CurrentParentID, description);
            myWishListFabrics = null;
            return isSuccessful;
        }  // Edit


        /// <summary>
        /// Delete from the DataBase.
        /// </summary>
        /// <param name="myWishListFabricID">The objectID to remove.</param>
        /// <returns>Whether it was successful.</returns>
        public override bool Delete(DataTable dataTable, int myWishListFabricID)
        {
            bool isSuccessful = false;
            // The table is stored before the single-argument Delete runs, because that overload
            // removes rows from currentDataTable only.
            currentDataTable = dataTable;
            isSuccessful = this.Delete(myWishListFabricID);
            return isSuccessful;
        }  // Delete


        /// <summary>
        /// Delete from the DataBase.
        /// </summary>
        /// <param name="myWishListFabricID">The id to remove.</param>
        /// <returns>Whether it was successful.</returns>
        public override bool Delete(int myWishListFabricID)
        {
            bool isSuccessful = false;
            MyWishListFabrics myWishListFabrics = new MyWishListFabrics();
            // The row is removed from currentDataTable only; the change reaches the database when
            // Save runs.
            isSuccessful = myWishListFabrics.Remove(currentDataTable, myWishListFabricID);
            myWishListFabrics = null;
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
    }  // class MyWishListFabricLinksController
}
