using System;
using System.Data;
using System.Data.OleDb;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO
{
    /// <summary>
    /// The category items (CATEGORYITEM) the quilt patterns are filed under. easyWebsites' data
    /// class for that table does the loading, finding and saving; this module also needs the
    /// items of its own categories only, which LoadByModule gives.
    /// </summary>
    public class CategoryItems : QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.CategoryItems
    {
        /// <summary>
        /// Selects the items whose category is linked to the module (MODULECATEGORY).
        /// </summary>
        public readonly String SP_SELECT_BYMODULE = "CATEGORYITEM_SELECT_BYMODULE";
        public readonly String MODULECATEGORYMODULEID_PARAMETERNAME = "@ModuleCategoryModuleID";
        public readonly int MODULECATEGORYMODULEID_INDEX = 0;

        public CategoryItems()
        {
        }

        /// <summary>
        /// Loads the category items of the given module's categories: the shipped rows first, then
        /// the user's own rows of those categories merged over them (added, changed or deleted).
        /// After the load currentDataTable holds only that module's items.
        /// </summary>
        /// <param name="moduleid">The module id whose category items are wanted</param>
        /// <returns>DataTable of the module's category items, or null when nothing could be read</returns>
        public DataTable LoadByModule(int moduleid)
        {
            easyQuiltPatternsSystemUserDAO_Handler theHandler = new easyQuiltPatternsSystemUserDAO_Handler();

            OleDbParameter[] theParameters = new OleDbParameter[1];
            theParameters[MODULECATEGORYMODULEID_INDEX] = new OleDbParameter(MODULECATEGORYMODULEID_PARAMETERNAME, moduleid);

            DataTable theDataTable = theHandler.GetSystemDataTable(SP_SELECT_BYMODULE, theParameters, TABLE_NAME);

            if (theDataTable != null)
            {
                OleDbParameter[] userParameters = new OleDbParameter[1];
                userParameters[MODULECATEGORYMODULEID_INDEX] = new OleDbParameter(MODULECATEGORYMODULEID_PARAMETERNAME, moduleid);

                DataTable userDataTable = theHandler.GetUserDataTable(SP_SELECT_BYMODULE, userParameters, TABLE_NAME);

                theDataTable = theHandler.LoadUserData(theDataTable, userDataTable, FIELD_CATEGORYITEMID, FIELD_CATEGORYITEMISDELETED);
                theDataTable.TableName = TABLE_NAME;

                this.currentDataTable = theDataTable;
                this.currentDataTable.AcceptChanges();

                userDataTable = null;
            }

            theHandler = null;

            return theDataTable;
        }
    }
}
