/*
 * Keeps a user's inventory entries of sewing patterns in the inherited currentDataTable and hands
 * each load, add, change, remove and save to a MyInventorySewingPatterns object.
 * InitializeDataTable fills the table once. Add, Edit and the two-argument Delete first replace it
 * with the caller's table. Add and Edit call Save right after their change, while Delete only
 * alters the table. After Add, CurrentID is read from the table's last row so the caller can find
 * the new entry.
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
    #region MyInventorySewingPatternLinksController.cs
    /// -----------------------------------------------------------------------------
    /// Project	 : Sewing - Application  
    /// Class	 : MyInventorySewingPatternLinksController.cs
    /// 
    /// -----------------------------------------------------------------------------
    /// <summary>
    /// A class that controls the application, data source, UI for the SewingPatterns class
    /// </summary>
    /// -----------------------------------------------------------------------------
    public class MyInventorySewingPatternLinksController : ILinksController
    {
        /// <summary>
        /// Empty string when CurrentLinkPanel is null; otherwise the panel's text as
        /// FormatStringForDisplay renders it.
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

        private const string MODULENAME = "MyInventorySewingPatternLinksController.cs";

        /// <summary>
        /// currentmodule must not be null, because its currentModuleID is read here.
        /// </summary>
        public MyInventorySewingPatternLinksController(SuiteStatusBar suitestatusbar, easyModule currentmodule)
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
            COLUMNNAME_ID = "MYINVENTORYSEWINGPATTERNID";
        }
        #endregion 
        #region InitializeDataTable
        public override void InitializeDataTable()
        {
            // Loads only when no table is held, so a table set by Add, Edit or Delete keeps its
            // unsaved rows through a second call.
            if (currentDataTable == null)
            {
                MyInventorySewingPatterns myinventorysewingpatterns = new MyInventorySewingPatterns();
                currentDataTable = myinventorysewingpatterns.Load();

                myinventorysewingpatterns = null;
            }
        }
        #endregion
        #endregion
        #region Purpose: Data Source interaction
        #region Save
        /// <summary>
        /// The datatable argument is not read: the table saved is currentDataTable, the one last
        /// loaded or passed in.
        /// </summary>
        public override bool Save(DataTable datatable)
        {
            bool ereturn = false;
            MyInventorySewingPatterns myinventorysewingpatterns = new MyInventorySewingPatterns();

            // Save table using Data Source object
            ereturn = myinventorysewingpatterns.Save(currentDataTable);

            myinventorysewingpatterns = null;

            return ereturn;
        }
        #endregion
        #region Add
        public override bool Add(DataTable dataTable, int sewingPatternID, decimal amount, int sewingSizeid, int ratingid, string description)
        {
            bool ereturn = false;
            // From here on, Save and Delete(int) act on the caller's table.
            currentDataTable = dataTable;

            // Add the link using Data Source object
            MyInventorySewingPatterns myinventorysewingpatterns = new MyInventorySewingPatterns();
            ereturn = myinventorysewingpatterns.Add(currentDataTable, sewingPatternID, amount, sewingSizeid, ratingid, CurrentParentID, description);
            // The return value still comes from Add alone, since Save's result is not kept.
            Save(currentDataTable);
            // The new entry is taken to be the last row, which holds only if the DAO appends it.
            // Example: with 5 rows, row 4 is read, and an ID of "12" sets CurrentID to 12. A value
            // isNumber rejects leaves CurrentID unchanged and keeps Convert.ToInt32 from throwing.
            if (currentDataTable != null && currentDataTable.Rows.Count > 0)
            {
                DataRow currentRow;

                currentRow = currentDataTable.Rows[currentDataTable.Rows.Count - 1];
                if (currentRow != null)
                {
                    if (isNumber(currentRow[myinventorysewingpatterns.FIELD_MYINVENTORYSEWINGPATTERNID].ToString()) == true)
                    {
                        CurrentID = System.Convert.ToInt32(currentRow[myinventorysewingpatterns.FIELD_MYINVENTORYSEWINGPATTERNID].ToString());
                    }
                }
            }

            myinventorysewingpatterns = null;

            return ereturn;
        }
        #endregion
        #region Edit
        public override bool Edit(DataTable dataTable, int id, int sewingPatternID, decimal amount, int sewingSizeid, int ratingid, string description)
        {
            bool ereturn = false;
            // Like Add, this takes over the caller's table and calls Save after the change,
            // returning only Change's result.
            currentDataTable = dataTable;

            // Edit the link using Data Source object
            MyInventorySewingPatterns myinventorysewingpatterns = new MyInventorySewingPatterns();
            ereturn = myinventorysewingpatterns.Change(currentDataTable, id, sewingPatternID, amount, sewingSizeid, ratingid, CurrentParentID, description);

            Save(currentDataTable);

            myinventorysewingpatterns = null;

            return ereturn;
        }
        #endregion
        #region Delete
        public override bool Delete(DataTable dataTable, int myInventorySewingPatternID)
        {
            bool ereturn = false;
            // Sets the table Delete(int) works on before handing over.
            currentDataTable = dataTable;

            ereturn = Delete(myInventorySewingPatternID);

            return ereturn;
        }

        /// <summary>
        /// Acts on currentDataTable as it stands and does not call Save itself, so a table must
        /// have been set first. The removal is stored only by a later Save.
        /// </summary>
        public override bool Delete(int myInventorySewingPatternID)
        {
            bool ereturn = false;

            // Remove the link using the Data Source object
            MyInventorySewingPatterns myinventorysewingpatterns = new MyInventorySewingPatterns();
            ereturn = myinventorysewingpatterns.Remove(currentDataTable, myInventorySewingPatternID);

            myinventorysewingpatterns = null;

            return ereturn;

        }
        #endregion
        #endregion
        #region Purpose: Other Routines
        #region GetDeleteMessage
        /// <summary>
        /// Example: "Summer Dress" gives "Are you sure you want to delete the Summer Dress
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
