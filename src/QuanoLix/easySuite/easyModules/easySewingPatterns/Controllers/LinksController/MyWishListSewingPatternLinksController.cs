/*
 * Holds a user's wish-list entries of sewing patterns in the inherited currentDataTable, with a
 * MyWishListSewingPatterns object doing each load, add, change, remove and save.
 * InitializeDataTable loads the table only if none is held. Add, Edit and the two-argument Delete
 * swap in the caller's table before acting. None of these calls Save, so their changes reach the
 * data source only when Save runs. After Add, CurrentID is set from the last row's ID.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;

using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.LinksController
{
    #region MyWishListSewingPatternLinksController.cs
    /// -----------------------------------------------------------------------------
    /// Project	 : Sewing - Application  
    /// Class	 : MyWishListSewingPatternLinksController.cs
    /// 
    /// -----------------------------------------------------------------------------
    /// <summary>
    /// A class that controls the application, data source, UI for the SewingPatterns class
    /// </summary>
    /// -----------------------------------------------------------------------------
    public class MyWishListSewingPatternLinksController : ILinksController
    {
        /// <summary>
        /// Gives an empty string when there is no link panel; otherwise its text formatted by
        /// FormatStringForDisplay.
        /// </summary>
        public string CurrentAssociationName
        {
            get
            {
                string functionReturnValue = "";
                QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions commonFormatFunctions;

                if (CurrentLinkPanel != null)
                {
                    commonFormatFunctions = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();

                    if (CurrentLinkPanel != null)
                    {
                        functionReturnValue = commonFormatFunctions.FormatStringForDisplay(CurrentLinkPanel.Text);
                    }

                    commonFormatFunctions = null;
                }

                return functionReturnValue;
            }
        }

        private const string MODULENAME = "MyWishListSewingPatternLinksController.cs";

        /// <summary>
        /// The module's ID is read here, so currentmodule must not be null.
        /// </summary>
        public MyWishListSewingPatternLinksController(SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            charDelimiter = delimiter.ToCharArray();

            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;
            currentModuleID = currentmodule.currentModuleID;
        }

        #region Purpose: Program initialization
        #region InitializeVariables
        public override void InitializeVariables()
        {
            programDirectory = GetProgramDirectory();
            COLUMNNAME_ID = "MYWISHLISTSEWINGPATTERNID";
        }
        #endregion 
        #region InitializeDataTable
        public override void InitializeDataTable()
        {
            // A held table is kept as is, including rows added or removed since it was loaded.
            if (currentDataTable == null)
            {
                MyWishListSewingPatterns mywishlistsewingpatterns = new MyWishListSewingPatterns();
                currentDataTable = mywishlistsewingpatterns.Load();

                mywishlistsewingpatterns = null;
            }
        }
        #endregion
        #endregion
        #region Purpose: Data Source interaction
        #region Save
        /// <summary>
        /// Saves currentDataTable, not the datatable argument. A caller must load the table or pass
        /// it in through Add, Edit or Delete first for its rows to be the ones stored.
        /// </summary>
        public override bool Save(DataTable datatable)
        {
            bool ereturn = false;
            MyWishListSewingPatterns mywishlistsewingpatterns = new MyWishListSewingPatterns();

            // Save table using Data Source object
            ereturn = mywishlistsewingpatterns.Save(currentDataTable);

            mywishlistsewingpatterns = null;

            return ereturn;
        }
        #endregion
        #region Add
        public override bool Add(DataTable dataTable, int sewingPatternID, decimal amount, int sewingSizeid, int ratingid, string description)
        {
            bool ereturn = false;
            // The caller's table becomes the current one that Save and Delete(int) will use.
            currentDataTable = dataTable;

            // Add the link using Data Source object
            MyWishListSewingPatterns mywishlistsewingpatterns = new MyWishListSewingPatterns();
            ereturn = mywishlistsewingpatterns.Add(currentDataTable, sewingPatternID, amount, sewingSizeid, ratingid, CurrentParentID, description);

            // Unlike the inventory controller, this method calls no Save before the read, so the
            // ID is whatever the new row holds in the table. Example: a table of 3 rows yields row
            // 2, and an ID of "7" makes CurrentID 7. A value isNumber rejects leaves CurrentID as
            // before.
            if (currentDataTable != null && currentDataTable.Rows.Count > 0)
            {
                DataRow currentRow;

                currentRow = currentDataTable.Rows[currentDataTable.Rows.Count - 1];
                if (currentRow != null)
                {
                    // isNumber screens the text so Convert.ToInt32 is not handed a value it cannot
                    // parse.
                    if (isNumber(currentRow[mywishlistsewingpatterns.FIELD_MYWISHLISTSEWINGPATTERNID].ToString()) == true)
                    {
                        CurrentID = System.Convert.ToInt32(currentRow[mywishlistsewingpatterns.FIELD_MYWISHLISTSEWINGPATTERNID].ToString());
                    }
                }
            }

            mywishlistsewingpatterns = null;

            return ereturn;
        }
        #endregion
        #region Edit
        public override bool Edit(DataTable dataTable, int id, int sewingPatternID, decimal amount, int sewingSizeid, int ratingid, string description)
        {
            bool ereturn = false;
            // Replaces the current table with the caller's; this method itself does not call Save
            // afterwards.
            currentDataTable = dataTable;

            // Edit the link using Data Source object
            MyWishListSewingPatterns mywishlistsewingpatterns = new MyWishListSewingPatterns();
            ereturn = mywishlistsewingpatterns.Change(currentDataTable, id, sewingPatternID, amount, sewingSizeid, ratingid, CurrentParentID, description);

            mywishlistsewingpatterns = null;

            return ereturn;
        }
        #endregion
        #region Delete
        public override bool Delete(DataTable dataTable, int myWishListSewingPatternID)
        {
            bool ereturn = false;
            // Sets the table the single-argument Delete removes from.
            currentDataTable = dataTable;

            ereturn = Delete(myWishListSewingPatternID);

            return ereturn;
        }

        /// <summary>
        /// Works on currentDataTable as it stands, so it must have been loaded or passed in first;
        /// nothing here calls Save.
        /// </summary>
        public override bool Delete(int myWishListSewingPatternID)
        {
            bool ereturn = false;

            // Remove the link using the Data Source object
            MyWishListSewingPatterns mywishlistsewingpatterns = new MyWishListSewingPatterns();
            ereturn = mywishlistsewingpatterns.Remove(currentDataTable, myWishListSewingPatternID);

            mywishlistsewingpatterns = null;

            return ereturn;

        }
        #endregion
        #endregion
        #region Purpose: Other Routines
        #region GetDeleteMessage
        /// <summary>
        /// Example: "Summer Dress" yields "Are you sure you want to delete the Summer Dress
        /// sewingPattern?".
        /// </summary>
        public override string GetDeleteMessage(string linkName)
        {
            string deleteMessage = "Are you sure you want to delete the " + linkName + " sewingPattern?";

            return deleteMessage;
        }
        #endregion
        #endregion
    }
    #endregion
}
