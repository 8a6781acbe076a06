/*
 * Keeps the user's own category-item rows in the user database in step with an in-memory item
 * table. The three loads read user rows through the handler, either all of them, one id, or one
 * category, and pass them with the system table to the matching LoadUserData overload, keyed on
 * the item id and is-deleted columns. Save walks the row states and sends each changed row to
 * write or delete. Both call Exists, which chooses between the insert and update procedures, or
 * decides whether a missing user row must be added before the delete procedure runs. GetNextID
 * keeps its last result in a field so later calls continue from it.
 */
using System;
using System.Data;
using System.Data.OleDb;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
    /// <summary>
    /// The user's category items (CATEGORYITEM in the user database): new items and changes to or
    /// deletions of the system ones, merged over the system rows when they are loaded.
    /// </summary>
    public class UserCategoryItems
    {
        #region "Constants"
        public readonly string TABLE_NAME = "CATEGORYITEM";
        public readonly string FIELD_CATEGORYITEMID = "CATEGORYITEMID";
        public readonly string FIELD_CATEGORYITEMCATEGORYID = "CATEGORYITEMCATEGORYID";
        public readonly string FIELD_CATEGORYITEMPARENTID = "CATEGORYITEMPARENTID";
        public readonly string FIELD_CATEGORYITEMNAME = "CATEGORYITEMNAME";
        public readonly string FIELD_CATEGORYITEMDESCRIPTION = "CATEGORYITEMDESCRIPTION";
        public readonly string FIELD_CATEGORYITEMIMAGEFILENAME = "CATEGORYITEMIMAGEFILENAME";
        public readonly string FIELD_CATEGORYITEMEMBEDDEDIMAGE = "CATEGORYITEMEMBEDDEDIMAGE";
        public readonly string FIELD_CATEGORYITEMLASTUPDATED = "CATEGORYITEMLASTUPDATED";
        public readonly string FIELD_CATEGORYITEMISDELETED = "CATEGORYITEMISDELETED";
        public readonly string FIELD_CHANGECODE = "CHANGECODE";

        /// <summary>
        /// Procedure names: the selects run through GetUserDataTable, and the insert, update and
        /// delete run through ExecuteSproc on the user connection string.
        /// </summary>
        public readonly string SP_SELECT = "CATEGORYITEM_SELECT";
        public readonly string SP_SELECT_ALL = "CATEGORYITEM_SELECT_ALL";
        public readonly string SP_SELECT_BYCATEGORY = "CATEGORYITEM_SELECT_BYCATEGORY";
        public readonly string SP_SELECT_MAXID = "CATEGORYITEM_SELECT_MAXID";
        public readonly string SP_INSERT = "CATEGORYITEM_INSERT";
        public readonly string SP_UPDATE = "CATEGORYITEM_UPDATE";
        public readonly string SP_DELETE = "CATEGORYITEM_DELETE";

        /// <summary>
        /// Slot positions in the insert parameter array; the update takes the same values with the
        /// id moved to the end, for its WHERE clause.
        /// </summary>
        public readonly int CATEGORYITEMID_INDEX = 0;
        public readonly int CATEGORYITEMCATEGORYID_INDEX = 1;
        public readonly int CATEGORYITEMNAME_INDEX = 2;
        public readonly int CATEGORYITEMDESCRIPTION_INDEX = 3;
        public readonly int CATEGORYITEMPARENTID_INDEX = 4;
        public readonly int CATEGORYITEMIMAGEFILENAME_INDEX = 5;
        public readonly int CATEGORYITEMEMBEDDEDIMAGE_INDEX = 6;
        /// <summary>
        /// In the insert array is-deleted is the last slot, 7. In the update array slot 7 holds the
        /// id instead, and is-deleted moves down to 6.
        /// </summary>
        public readonly int CATEGORYITEMISDELETED_INDEX = 7;

        /// <summary>
        /// OleDb binds procedure parameters by position, so these names fix no order; the array
        /// order built in write decides where each value lands.
        /// </summary>
        public readonly string CATEGORYITEMID_PARAMETERNAME = "@CategoryItemID";
        public readonly string CATEGORYITEMCATEGORYID_PARAMETERNAME = "@CategoryItemCategoryID";
        public readonly string CATEGORYITEMPARENTID_PARAMETERNAME = "@CategoryItemParentID";
        public readonly string CATEGORYITEMNAME_PARAMETERNAME = "@CategoryItemName";
        public readonly string CATEGORYITEMDESCRIPTION_PARAMETERNAME = "@CategoryItemDescription";
        public readonly string CATEGORYITEMIMAGEFILENAME_PARAMETERNAME = "@CategoryItemImageFileName";
        public readonly string CATEGORYITEMEMBEDDEDIMAGE_PARAMETERNAME = "@CategoryItemEmbeddedImage";
        public readonly string CATEGORYITEMISDELETED_PARAMETERNAME = "@CategoryItemIsDeleted";
        #endregion

        /// <summary>
        /// Last id returned by GetNextID and handed back to the handler on the next call; it is
        /// zero until the first call or until the overload seeds it.
        /// </summary>
        private int nextID = 0;

        public UserCategoryItems()
        {
        }

        #region "Loads"
        /// <summary>
        /// Reads all user rows with no parameters and lets the handler merge them into the system
        /// table by id and is-deleted flag; when the read gives null, the system table is returned
        /// unchanged.
        /// </summary>
        public DataTable Load(DataTable systemDataTable)
        {
            easyThreadsSystemUserDAO_Handler userDataClass = new easyThreadsSystemUserDAO_Handler();
            DataTable userDataTable = userDataClass.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
            if (userDataTable != null)
            {
                systemDataTable = userDataClass.LoadUserData(systemDataTable, userDataTable, FIELD_CATEGORYITEMID, FIELD_CATEGORYITEMISDELETED);
            }
            userDataClass = null;
            return systemDataTable;
        }

        /// <summary>
        /// Reads the user row for one item id with the single-row select, and also passes that id
        /// to the handler's merge overload.
        /// </summary>
        public DataTable Load(DataTable systemDataTable, int id)
        {
            easyThreadsSystemUserDAO_Handler userDataClass = new easyThreadsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];
            parameters[CATEGORYITEMID_INDEX] = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, id);
            DataTable userDataTable = userDataClass.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);
            if (userDataTable != null)
            {
                systemDataTable = userDataClass.LoadUserData(systemDataTable, userDataTable, FIELD_CATEGORYITEMID, FIELD_CATEGORYITEMISDELETED, id);
            }
            userDataClass = null;
            return systemDataTable;
        }

        public DataTable LoadByCategory(DataTable systemDataTable, int categoryid)
        {
            easyThreadsSystemUserDAO_Handler userDataClass = new easyThreadsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];
            // The category filter sits in slot 0 of a one-element array; the item-id index
            // constant only supplies that 0.
            parameters[CATEGORYITEMID_INDEX] = new OleDbParameter(CATEGORYITEMCATEGORYID_PARAMETERNAME, categoryid);
            DataTable userDataTable = userDataClass.GetUserDataTable(SP_SELECT_BYCATEGORY, parameters, TABLE_NAME);
            if (userDataTable != null)
            {
                // The category column name and value are passed to the merge as well as the id and
                // is-deleted columns.
                systemDataTable = userDataClass.LoadUserData(systemDataTable, userDataTable, FIELD_CATEGORYITEMID, FIELD_CATEGORYITEMISDELETED, FIELD_CATEGORYITEMCATEGORYID, categoryid);
            }
            userDataClass = null;
            return systemDataTable;
        }
        #endregion

        #region "Save"
        /// <summary>
        /// Writes every added, changed or removed item to the user database, then accepts the
        /// changes.
        /// </summary>
        public bool Save(DataTable systemDataTable)
        {
            if (systemDataTable != null)
            {
                // One handler instance serves the is-deleted checks for every row, while write and
                // delete each create their own.
                easyThreadsSystemUserDAO_Handler userDataClass = new easyThreadsSystemUserDAO_Handler();

                foreach (DataRow systemDataRow in systemDataTable.Rows)
                {
                    switch (systemDataRow.RowState)
                    {
                        case DataRowState.Added:
                        case DataRowState.Modified:
                            // A row still present in the table but flagged as deleted is routed to
                            // delete, not to a plain write.
                            if (userDataClass.ConvertStringToBoolean(systemDataRow[FIELD_CATEGORYITEMISDELETED].ToString()))
                            {
                                delete(systemDataRow, DataRowVersion.Current);
                            }
                            else
                            {
                                write(systemDataRow);
                            }
                            break;
                        case DataRowState.Deleted:
                            // A removed row's Current values can no longer be read, so its id is
                            // taken from the Original version.
                            delete(systemDataRow, DataRowVersion.Original);
                            break;
                    }
                }
                // Must follow the loop: it drops Deleted rows and marks the rest Unchanged, which
                // would alter the collection being enumerated and erase the states the switch
                // reads.
                systemDataTable.AcceptChanges();
                userDataClass = null;
            }

            // Returns true on every path, including a null table, so the result carries no success
            // information.
            return true;
        }

        /// <summary>
        /// Inserts the item into the user database, or updates the user's row for it when there
        /// already is one.
        /// </summary>
        private void write(DataRow systemDataRow)
        {
            easyThreadsSystemUserDAO_Handler userDataClass = new easyThreadsSystemUserDAO_Handler();
            CommonFormatFunctions formatFunctions = new CommonFormatFunctions();

            // The item id must parse as an integer; otherwise Convert.ToInt32 throws before
            // anything is written.
            int id = Convert.ToInt32(systemDataRow[FIELD_CATEGORYITEMID].ToString());

            OleDbParameter[] parameters = new OleDbParameter[8];
            parameters[CATEGORYITEMID_INDEX] = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, id);
            // Category and parent ids go through the handler's numeric conversion and a cast to
            // int, not through Convert.ToInt32 like the item id.
            parameters[CATEGORYITEMCATEGORYID_INDEX] = new OleDbParameter(CATEGORYITEMCATEGORYID_PARAMETERNAME, (int)userDataClass.ConvertStringToNumber(systemDataRow[FIELD_CATEGORYITEMCATEGORYID].ToString()));
            parameters[CATEGORYITEMPARENTID_INDEX] = new OleDbParameter(CATEGORYITEMPARENTID_PARAMETERNAME, (int)userDataClass.ConvertStringToNumber(systemDataRow[FIELD_CATEGORYITEMPARENTID].ToString()));
            parameters[CATEGORYITEMNAME_INDEX] = new OleDbParameter(CATEGORYITEMNAME_PARAMETERNAME, formatFunctions.FormatStringForSave(systemDataRow[FIELD_CATEGORYITEMNAME].ToString()));
            parameters[CATEGORYITEMDESCRIPTION_INDEX] = new OleDbParameter(CATEGORYITEMDESCRIPTION_PARAMETERNAME, formatFunctions.FormatStringForSave(systemDataRow[FIELD_CATEGORYITEMDESCRIPTION].ToString()));
            // The image file name and embedded image are sent as their ToString text with no save
            // formatting; a DBNull value becomes an empty string.
            parameters[CATEGORYITEMIMAGEFILENAME_INDEX] = new OleDbParameter(CATEGORYITEMIMAGEFILENAME_PARAMETERNAME, systemDataRow[FIELD_CATEGORYITEMIMAGEFILENAME].ToString());
            parameters[CATEGORYITEMEMBEDDEDIMAGE_INDEX] = new OleDbParameter(CATEGORYITEMEMBEDDEDIMAGE_PARAMETERNAME, systemDataRow[FIELD_CATEGORYITEMEMBEDDEDIMAGE].ToString());
            // Unlike the category insert, the item insert carries the is-deleted flag too, so a
            // row written on the way to delete is stored with its current flag.
            parameters[CATEGORYITEMISDELETED_INDEX] = new OleDbParameter(CATEGORYITEMISDELETED_PARAMETERNAME, userDataClass.ConvertStringToBoolean(systemDataRow[FIELD_CATEGORYITEMISDELETED].ToString()));

            if (Exists(id))
            {
                OleDbParameter[] updateParameters = new OleDbParameter[8];
                // Array.Copy moves insert slots 1 to 7 down to 0 to 6: category id, name,
                // description, parent id, image file name, embedded image, is-deleted. The id then
                // fills slot 7, last, for the update's WHERE clause.
                Array.Copy(parameters, 1, updateParameters, 0, 7);
                updateParameters[7] = parameters[CATEGORYITEMID_INDEX];
                userDataClass.ExecuteSproc(SP_UPDATE, updateParameters, userDataClass.UserConnectionString);
            }
            else
            {
                userDataClass.ExecuteSproc(SP_INSERT, parameters, userDataClass.UserConnectionString);
            }

            formatFunctions = null;
            userDataClass = null;
        }

        /// <summary>
        /// Records the deletion in the user's row, adding that row first when the item had none,
        /// so the deletion also hides a system item.
        /// </summary>
        private void delete(DataRow systemDataRow, DataRowVersion version)
        {
            easyThreadsSystemUserDAO_Handler userDataClass = new easyThreadsSystemUserDAO_Handler();

            // The id comes from the version the caller passes. Writing first is limited to Current
            // because write reads the row's current values, which a removed row cannot supply.
            int id = Convert.ToInt32(systemDataRow[FIELD_CATEGORYITEMID, version].ToString());
            if (!Exists(id) && version == DataRowVersion.Current)
            {
                write(systemDataRow);
            }

            OleDbParameter[] parameters = new OleDbParameter[1];
            parameters[CATEGORYITEMID_INDEX] = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, id);
            // The delete procedure runs whether or not a user row existed before, keyed only on
            // the id.
            userDataClass.ExecuteSproc(SP_DELETE, parameters, userDataClass.UserConnectionString);

            userDataClass = null;
        }
        #endregion

        #region "Find"
        /// <summary>
        /// Looks up one id in the user database; a null result and an empty table both count as
        /// absent. A delete of a row with no user row queries twice: once here from delete, then
        /// again inside write.
        /// </summary>
        public bool Exists(int id)
        {
            easyThreadsSystemUserDAO_Handler userDataClass = new easyThreadsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];
            parameters[CATEGORYITEMID_INDEX] = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, id);
            DataTable userDataTable = userDataClass.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);
            userDataClass = null;

            return userDataTable != null && userDataTable.Rows.Count > 0;
        }

        public int GetNextID()
        {
            easyThreadsSystemUserDAO_Handler dataHandler = new easyThreadsSystemUserDAO_Handler();
            // Hands the handler the last id and the max-id procedure, and stores its answer so the
            // next call starts from it.
            nextID = dataHandler.GetNextID(nextID, SP_SELECT_MAXID, TABLE_NAME, FIELD_CATEGORYITEMID);
            dataHandler = null;
            return nextID;
        }

        /// <summary>
        /// Seeds the counter with the caller's value, then asks the handler just as the
        /// parameterless overload does.
        /// </summary>
        public int GetNextID(int nextid)
        {
            nextID = nextid;
            return GetNextID();
        }
        #endregion
    }
}
