/*
 * Keeps a project's wish list entries in a DataTable and passes each add, change and removal to
 * the MyWishListProjects DAO. InitializeDataTable loads the table only once. Add, Edit and the
 * two-argument Delete replace it with the caller's table, so later calls use whichever table was
 * handed in last. Add saves at once and then sets CurrentID from the last row. Edit and Delete
 * only change the table, so their changes reach the store when Save runs.
 */
using System;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.LinksController
    {
    public class MyWishListProjectLinksController : ILinksController
        {
        private const string MODULENAME = "MyWishListProjectLinksController.cs";
        //-- Construction
        public MyWishListProjectLinksController(SuiteStatusBar suitestatusbar, easyModule currentmodule)
            {
            charDelimiter = delimiter.ToCharArray();
            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;
            // currentmodule must not be null, since its module ID is read here and kept for later
            // calls.
            currentModuleID = currentmodule.currentModuleID;
            }
        //-- Properties
        public string CurrentAssociationName
            {
            get
                {
                string currentAssociationName = "";
                CommonFormatFunctions commonFormatFunctions;

                // Empty when no link panel is set; otherwise the panel's text as
                // FormatStringForDisplay returns it.
                if (CurrentLinkPanel != null)
                    {
                    commonFormatFunctions = new CommonFormatFunctions();
                    if (CurrentLinkPanel != null)
                        {
                        currentAssociationName = commonFormatFunctions.FormatStringForDisplay(CurrentLinkPanel.Text);
                        }
                    commonFormatFunctions = null;
                    }
                return currentAssociationName;
                }
            }
        //-- Methods
        public override void InitializeVariables()
            {
            programDirectory = GetProgramDirectory();
            // Names the key column of a wish list entry for the base class.
            COLUMNNAME_ID = "MYWISHLISTPROJECTID";
            }
        public override void InitializeDataTable()
            {
            // Loads only while no table is held; a table set by Add, Edit or Delete is not
            // replaced by a fresh read here.
            if (currentDataTable == null)
                {
                MyWishListProjects myWishListProjects = new MyWishListProjects();
                currentDataTable = myWishListProjects.Load();
                myWishListProjects = null;
                }
            }
        public override bool Save(DataTable datatable)
            {
            bool save = false;
            MyWishListProjects myWishListProjects = new MyWishListProjects();

            // Stores currentDataTable through the DAO and returns whether that worked.
            save = myWishListProjects.Save(currentDataTable);
            myWishListProjects = null;
            return save;
            }
        public override bool Add(DataTable dataTable, int projectID, decimal amount, int projectSizeid, int ratingid, string description)
            {
            bool add = false;
            DataRow dataRow;
            MyWishListProjects myWishListProjects = new MyWishListProjects();

            currentDataTable = dataTable;
            // CurrentParentID comes from the base class and goes to the DAO along with the
            // caller's values.
            add = myWishListProjects.Add(currentDataTable, 
                                         projectID, 
                                         amount, 
                                         projectSizeid, 
                                         ratingid, 
                                         CurrentParentID,
                                         description);
            // Saves at once, as the inventory does, so an entry deleted before File > Save is
            // stored with its deleted flag; the save's result is discarded.
            Save(currentDataTable);
            if (currentDataTable != null)
                {
                if (currentDataTable.Rows.Count > 0)
                    {
                    // The last row is taken as the new entry and read after the save. An ID of
                    // "17" there sets CurrentID to 17, while one that isNumber rejects leaves
                    // CurrentID unchanged.
                    dataRow = currentDataTable.Rows[currentDataTable.Rows.Count - 1];
                    if (dataRow != null)
                        {
                        if (isNumber(dataRow[myWishListProjects.FIELD_MYWISHLISTPROJECTID].ToString()))
                            {
                            CurrentID = Convert.ToInt32(dataRow[myWishListProjects.FIELD_MYWISHLISTPROJECTID].ToString());
                            }
                        }
                    }
                }
            myWishListProjects = null;
            return add;
            }
        public override bool Edit(DataTable dataTable, int id, int projectID, decimal amount, int projectSizeid, int ratingid, string description)
            {
            bool edit = false;
            MyWishListProjects myWishListProjects = new MyWishListProjects();

            currentDataTable = dataTable;
            // Only the table is changed; nothing is saved, so the change needs a later Save to
            // reach the store.
            edit = myWishListProjects.Change(currentDataTable, 
                                             id, 
                                             projectID, 
                                             amount, 
                                             projectSizeid, 
                                             ratingid,
                                             CurrentParentID,
                                             description);
            myWishListProjects = null;
            return edit;
            }
        public override bool Delete(DataTable dataTable, int myWishListProjectID)
            {
            bool delete = false;

            // Makes the caller's table the held one first, so the one-argument Delete removes the
            // entry from it.
            currentDataTable = dataTable;
            delete = Delete(myWishListProjectID);
            return delete;
            }
        public override bool Delete(int myWishListProjectID)
            {
            bool delete = false;
            MyWishListProjects myWishListProjects = new MyWishListProjects();

            // Removes the entry from the held table without saving it.
            delete = myWishListProjects.Remove(currentDataTable, myWishListProjectID);
            myWishListProjects = null;
            return delete;
            }
        public override string GetDeleteMessage(string linkName)
            {
            // For linkName "Lamp", the message is "Are you sure you want to delete the Lamp
            // project?".
            string message = "Are you sure you want to delete the " + linkName + " project?";
            return message;
            }
        }
    }
