/*
 * Maps the INVENTORY table between an in-memory DataTable and the user data store, using the
 * handler's stored-procedure calls. The Load overloads fetch all rows, one id or one name, and
 * merge them into the caller's table. Save walks the changed rows, and SaveData routes each one by
 * RowState to Create, Update or Delete. Create and Update first ask Exists, which queries the
 * store for the id, and pass work to each other or to Delete when the stored row's presence or the
 * row's deleted flag calls for it. A failed write sets the shared saveFailed flag, which the
 * table-wide Save resets and reads. Delete removes the inventory's thread links before it removes
 * the inventory row.
 */
using System;
using System.Data;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
    /// <summary>
    /// Between calls an instance keeps only the next-id counter and the save failure flag; every
    /// method builds its own handler and format helper.
    /// </summary>
    public class UserInventories
    {
        /// <summary>
        /// Passed as the table name to every GetUserDataTable call and to the handler's GetNextID.
        /// </summary>
        public readonly string TABLE_NAME = "INVENTORY";
        public readonly string PLURAL_TABLE_NAME = "INVENTORIES";
        /// <summary>
        /// FIELD_ constants are column names in both the caller's table and the tables the handler
        /// returns; IsChanged, both Find overloads and the Select filters rely on them matching.
        /// </summary>
        public readonly string FIELD_INVENTORYID = "INVENTORYID";
        public readonly string FIELD_INVENTORYNAME = "INVENTORYNAME";
        public readonly string FIELD_INVENTORYIMAGEFILENAME = "INVENTORYIMAGEFILENAME";
        public readonly string FIELD_INVENTORYEMBEDDEDIMAGE = "INVENTORYEMBEDDEDIMAGE";
        public readonly string FIELD_INVENTORYLASTUPDATED = "INVENTORYLASTUPDATED";
        public readonly string FIELD_INVENTORYNOTES = "INVENTORYNOTES";
        public readonly string FIELD_INVENTORYSORT = "INVENTORYSORT";
        public readonly string FIELD_INVENTORYISDELETED = "INVENTORYISDELETED";
        /// <summary>
        /// SP_ names are the stored procedures run through the handler: the SELECT variants feed
        /// GetUserDataTable or GetNextID, and the write ones go through ExecuteSproc.
        /// </summary>
        public readonly string SP_SELECT = "INVENTORY_SELECT";
        public readonly string SP_SELECT_ALL = "INVENTORY_SELECT_ALL";
        public readonly string SP_SELECT_BYNAME = "INVENTORY_SELECT_BYNAME";
        public readonly string SP_SELECT_MAXID = "INVENTORY_SELECT_MAXID";
        public readonly string SP_INSERT = "INVENTORY_INSERT";
        public readonly string SP_UPDATE = "INVENTORY_UPDATE";
        public readonly string SP_DELETE = "INVENTORY_DELETE";
        /// <summary>
        /// Slot positions in the parameter arrays. Create fills all eight in this order, and the
        /// single-parameter lookups put their one parameter in slot 0, which is INVENTORYID_INDEX.
        /// </summary>
        public readonly int INVENTORYID_INDEX = 0;
        public readonly int INVENTORYNAME_INDEX = 1;
        public readonly int INVENTORYIMAGEFILENAME_INDEX = 2;
        public readonly int INVENTORYEMBEDDEDIMAGE_INDEX = 3;
        public readonly int INVENTORYLASTUPDATED_INDEX = 4;
        public readonly int INVENTORYNOTES_INDEX = 5;
        public readonly int INVENTORYSORT_INDEX = 6;
        public readonly int INVENTORYISDELETED_INDEX = 7;
        /// <summary>
        /// Parameter names paired with the values built in Load, Find, Create, Update and Delete.
        /// </summary>
        public readonly string INVENTORYID_PARAMETERNAME = "@InventoryID";
        public readonly string INVENTORYNAME_PARAMETERNAME = "@InventoryName";
        public readonly string INVENTORYIMAGEFILENAME_PARAMETERNAME = "@InventoryImageFileName";
        public readonly string INVENTORYEMBEDDEDIMAGE_PARAMETERNAME = "@InventoryEmbeddedImage";
        public readonly string INVENTORYLASTUPDATED_PARAMETERNAME = "@InventoryLastUpdated";
        public readonly string INVENTORYNOTES_PARAMETERNAME = "@InventoryNotes";
        public readonly string INVENTORYSORT_PARAMETERNAME = "@InventorySort";
        public readonly string INVENTORYISDELETED_PARAMETERNAME = "@InventoryIsDeleted";

        public System.Data.DataTable currentDataTable;
        
        /// <summary>
        /// Last value returned by GetNextID, handed back to the handler as its first argument on
        /// the next call.
        /// </summary>
        private int nextID = 0;

        /// <summary>
        /// Set when a stored procedure or thread removal reports failure during a save.
        /// </summary>
        private bool saveFailed = false;

        /// <summary>
        /// Needs no setup; the handler and formatter are created per call, not held here.
        /// </summary>
        public UserInventories()
        {

        }

        /// <summary>
        /// Fetches every row with SP_SELECT_ALL and lets the handler merge them into
        /// systemDataTable, given the inventory id column name. The handler's result is what is
        /// returned, so callers should use the return value.
        /// </summary>
        public System.Data.DataTable Load(System.Data.DataTable systemDataTable)
        {
            easyThreadsSystemUserDAO_Handler systemUserDAO_Handler = new easyThreadsSystemUserDAO_Handler();
            System.Data.DataTable userDataTable = systemUserDAO_Handler.GetUserDataTable(SP_SELECT_ALL, null, this.TABLE_NAME);
            systemDataTable = systemUserDAO_Handler.LoadUserData(systemDataTable, userDataTable, this.FIELD_INVENTORYID, "");

            systemUserDAO_Handler = null;
            userDataTable = null;

            return systemDataTable;
        }

        public System.Data.DataTable Load(System.Data.DataTable systemDataTable, int id)
        {
            easyThreadsSystemUserDAO_Handler systemUserDAO_Handler = new easyThreadsSystemUserDAO_Handler();

            System.Data.OleDb.OleDbParameter[] oleDbParameters = new System.Data.OleDb.OleDbParameter[1];
            System.Data.OleDb.OleDbParameter oleDbParameter;
            oleDbParameter = new System.Data.OleDb.OleDbParameter(this.INVENTORYID_PARAMETERNAME, id);
            oleDbParameters[this.INVENTORYID_INDEX] = oleDbParameter;

            System.Data.DataTable userDataTable = systemUserDAO_Handler.GetUserDataTable(SP_SELECT, oleDbParameters, this.TABLE_NAME);
            systemDataTable = systemUserDAO_Handler.LoadUserData(systemDataTable, userDataTable, this.FIELD_INVENTORYID, "", id);

            systemUserDAO_Handler = null;
            userDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Looks up by name. The name sent to SP_SELECT_BYNAME goes through FormatStringForSave,
        /// while LoadUserData receives the name as given, together with the id and name column
        /// names.
        /// </summary>
        public System.Data.DataTable Load(System.Data.DataTable systemDataTable, string name)
        {
            easyThreadsSystemUserDAO_Handler systemUserDAO_Handler = new easyThreadsSystemUserDAO_Handler();
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

            System.Data.OleDb.OleDbParameter[] oleDbParameters = new System.Data.OleDb.OleDbParameter[1];
            System.Data.OleDb.OleDbParameter oleDbParameter;
            oleDbParameter = new System.Data.OleDb.OleDbParameter(this.INVENTORYNAME_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(name));
            oleDbParameters[this.INVENTORYID_INDEX] = oleDbParameter;

            System.Data.DataTable userDataTable = systemUserDAO_Handler.GetUserDataTable(SP_SELECT_BYNAME, oleDbParameters, this.TABLE_NAME);
            systemDataTable = systemUserDAO_Handler.LoadUserData(systemDataTable, userDataTable, this.FIELD_INVENTORYID, this.FIELD_INVENTORYNAME, "", name);

            systemUserDAO_Handler = null;
            userDataTable = null;
            commonFormatFunctions = null;

            return systemDataTable;
        }

        /// <summary>
        /// Writes every changed row of systemDataTable back to the user store. Each row written is
        /// accepted, which resets it to Unchanged or removes it when marked Deleted, so a second
        /// call does not send it again. A null table is treated as nothing to save and still
        /// returns true. A procedure call that fails stops the save and makes the result false;
        /// that row and the rows after it keep their changes.
        /// </summary>
        public bool Save(System.Data.DataTable systemDataTable)
        {
            bool saveSuccesfull = false;
            easyThreadsSystemUserDAO_Handler systemUserDAO_Handler = new easyThreadsSystemUserDAO_Handler();
            // Fetched once before the loop and threaded through every SaveData call, so Update
            // compares each changed row against this snapshot rather than re-reading the store for
            // its comparison.
            System.Data.DataTable userDataTable = systemUserDAO_Handler.GetUserDataTable(SP_SELECT_ALL, null, this.TABLE_NAME);

            if (systemDataTable != null)
            {
                // Reset here because Create, Update and Delete only ever set the flag to true. A
                // failure left over from an earlier call would otherwise end this loop at its
                // first changed row.
                saveFailed = false;
                // The rows are read into an array first, as accepting a Deleted row removes it from
                // the table.
                foreach (System.Data.DataRow systemDataRow in systemDataTable.Select("", "", System.Data.DataViewRowState.CurrentRows | System.Data.DataViewRowState.Deleted))
                {
                    // Unchanged rows are skipped here; the filter returns them because CurrentRows
                    // covers Added, Modified and Unchanged rows alike.
                    if (systemDataRow.RowState != System.Data.DataRowState.Unchanged)
                    {
                        if (systemDataRow.RowState != System.Data.DataRowState.Unchanged)
                        {
                            userDataTable = this.SaveData(userDataTable, systemDataRow);
                            // A failed row and the rows after it keep their changes for a later
                            // Save. AcceptChanges comes after SaveData, which chooses Create,
                            // Update or Delete from the row's RowState.
                            if (saveFailed)
                            {
                                break;
                            }
                            systemDataRow.AcceptChanges();
                        }
                    }
                }
                saveSuccesfull = (saveFailed == false);
            }
            else { saveSuccesfull = true; }

            systemUserDAO_Handler = null;

            return saveSuccesfull;
        }

        /// <summary>
        /// Writes only the first row whose id equals id, fetching a fresh store snapshot for the
        /// comparison in Update. It does not call AcceptChanges, so the row keeps its RowState. It
        /// returns the table rather than a success flag, and it leaves saveFailed unreset.
        /// </summary>
        public System.Data.DataTable Save(System.Data.DataTable systemDataTable, int id)
        {
            if (systemDataTable != null)
            {
                // A table without the id column is returned untouched, since a Select filter
                // naming a missing column would throw.
                if (systemDataTable.Columns.Contains(this.FIELD_INVENTORYID))
                {
                    // Example: id 7 gives the filter INVENTORYID = 7, and only systemDataRows[0]
                    // is written if several rows match.
                    System.Data.DataRow[] systemDataRows = systemDataTable.Select(this.FIELD_INVENTORYID + " = " + id);
                    if (systemDataRows.Length > 0)
                    {
                        this.SaveData(new easyThreadsSystemUserDAO_Handler().GetUserDataTable(SP_SELECT_ALL, null, this.TABLE_NAME), systemDataRows[0]);
                    }
                }
            }
            return systemDataTable;
        }

        /// <summary>
        /// Same as the id overload but matches on the name column. The name passes through
        /// FormatStringForSave and is wrapped in single quotes inside the filter; for example,
        /// Tools becomes INVENTORYNAME = 'Tools' when formatting leaves it as is.
        /// </summary>
        public System.Data.DataTable Save(System.Data.DataTable systemDataTable, string name)
        {
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

            if (systemDataTable != null)
            {
                if (systemDataTable.Columns.Contains(this.FIELD_INVENTORYNAME))
                {
                    System.Data.DataRow[] systemDataRows = systemDataTable.Select(this.FIELD_INVENTORYNAME + " = '" + commonFormatFunctions.FormatStringForSave(name) + "'");
                    if (systemDataRows.Length > 0)
                    {
                        this.SaveData(new easyThreadsSystemUserDAO_Handler().GetUserDataTable(SP_SELECT_ALL, null, this.TABLE_NAME), systemDataRows[0]);
                    }
                }
            }

            commonFormatFunctions = null;

            return systemDataTable;
        }

        /// <summary>
        /// Routes by RowState: Added goes to Create, Modified to Update and Deleted to Delete. Any
        /// other state falls through, and the snapshot comes back as it was with nothing written.
        /// </summary>
        private System.Data.DataTable SaveData(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow)
        {
            

            switch (systemDataRow.RowState)
            {
                case System.Data.DataRowState.Added:
                    {
                        userDataTable = this.Create( userDataTable, systemDataRow );
                        break;
                    }

                case System.Data.DataRowState.Modified:
                    {
                        userDataTable = this.Update(userDataTable, systemDataRow);
                        break;
                    }

                case System.Data.DataRowState.Deleted:
                    {
                        userDataTable = this.Delete(userDataTable, systemDataRow);
                        break;
                    }
            }
            return userDataTable;
        }

        /// <summary>
        /// Supplies the upper-case name of ChangeCode.ADD and defers to the three-argument Create.
        /// </summary>
        private System.Data.DataTable Create(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow)
        {
            string currentChangeCodeText = System.Enum.GetName(typeof(QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.easyThreadsSystemUserDAO_Handler.ChangeCode),
                QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.easyThreadsSystemUserDAO_Handler.ChangeCode.ADD).ToString().ToUpper();
            
            userDataTable = this.Create( userDataTable, systemDataRow, currentChangeCodeText );

            return userDataTable;
        }

        /// <summary>
        /// Inserts the row only when the store has no row with its id and the row's deleted flag is
        /// false. An id already present is handed to Update instead, so an Added row whose id
        /// exists in the store becomes an update.
        /// </summary>
        private System.Data.DataTable Create(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow, string currentChangeCodeText)
        {
            // The id is read through its string form. An empty or non-numeric value makes
            // Convert.ToInt32 throw, and that exception leaves Save uncaught here.
            int id = Convert.ToInt32(systemDataRow[this.FIELD_INVENTORYID].ToString());

            easyThreadsSystemUserDAO_Handler systemUserDAO_Handler = new easyThreadsSystemUserDAO_Handler();
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

            // Exists runs SP_SELECT against the store, so every row written costs at least one
            // lookup query before any insert or update.
            bool currentRowExists = this.Exists(id);
            Boolean rowIsDeleted;

            if (currentRowExists)
            {
                userDataTable = this.Update(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // A row already flagged deleted and absent from the store is skipped with no write
                // and without setting saveFailed.
                rowIsDeleted = systemUserDAO_Handler.ConvertStringToBoolean(systemDataRow[FIELD_INVENTORYISDELETED].ToString());
                if (!(rowIsDeleted))
                {
                    // All eight slots are filled in _INDEX order, and every text column goes
                    // through FormatStringForSave before it is sent.
                    System.Data.OleDb.OleDbParameter[] oleDbParameters = new System.Data.OleDb.OleDbParameter[8];
                    System.Data.OleDb.OleDbParameter oleDbParameter;

                    oleDbParameter = new System.Data.OleDb.OleDbParameter(this.INVENTORYID_PARAMETERNAME, systemDataRow[FIELD_INVENTORYID]);
                    oleDbParameters[INVENTORYID_INDEX] = oleDbParameter;

                    oleDbParameter = new System.Data.OleDb.OleDbParameter(this.INVENTORYNAME_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[this.FIELD_INVENTORYNAME].ToString()));
                    oleDbParameters[INVENTORYNAME_INDEX] = oleDbParameter;

                    oleDbParameter = new System.Data.OleDb.OleDbParameter(this.INVENTORYIMAGEFILENAME_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[this.FIELD_INVENTORYIMAGEFILENAME].ToString()));
                    oleDbParameters[INVENTORYIMAGEFILENAME_INDEX] = oleDbParameter;

                    oleDbParameter = new System.Data.OleDb.OleDbParameter(this.INVENTORYEMBEDDEDIMAGE_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[this.FIELD_INVENTORYEMBEDDEDIMAGE].ToString()));
                    oleDbParameters[INVENTORYEMBEDDEDIMAGE_INDEX] = oleDbParameter;
                    
                    oleDbParameter = new System.Data.OleDb.OleDbParameter(this.INVENTORYLASTUPDATED_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[this.FIELD_INVENTORYLASTUPDATED].ToString()));
                    oleDbParameters[INVENTORYLASTUPDATED_INDEX] = oleDbParameter;

                    oleDbParameter = new System.Data.OleDb.OleDbParameter(this.INVENTORYNOTES_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[this.FIELD_INVENTORYNOTES].ToString()));
                    oleDbParameters[INVENTORYNOTES_INDEX] = oleDbParameter;

                    oleDbParameter = new System.Data.OleDb.OleDbParameter(this.INVENTORYSORT_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[this.FIELD_INVENTORYSORT].ToString()));
                    oleDbParameters[INVENTORYSORT_INDEX] = oleDbParameter;

                    // The deleted flag is sent as its raw column value, not as formatted text.
                    oleDbParameter = new System.Data.OleDb.OleDbParameter(this.INVENTORYISDELETED_PARAMETERNAME, systemDataRow[this.FIELD_INVENTORYISDELETED]);
                    oleDbParameters[INVENTORYISDELETED_INDEX] = oleDbParameter;

                    Boolean submitSuccess = systemUserDAO_Handler.ExecuteSproc(SP_INSERT, oleDbParameters, systemUserDAO_Handler.UserConnectionString);
                    // A failed insert only sets saveFailed; the table-wide Save reads it after
                    // SaveData returns and stops there.
                    if (submitSuccess == false) { saveFailed = true; }
                }
            }

            systemUserDAO_Handler = null;
            commonFormatFunctions = null;

            return userDataTable;
        }

        /// <summary>
        /// Supplies the upper-case name of ChangeCode.CHANGE and defers to the three-argument
        /// Update.
        /// </summary>
        private System.Data.DataTable Update(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow)
        {
            string currentChangeCodeText = System.Enum.GetName(typeof(QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.easyThreadsSystemUserDAO_Handler.ChangeCode),
                QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.easyThreadsSystemUserDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();
            userDataTable = this.Update(userDataTable, systemDataRow, currentChangeCodeText);

            return userDataTable;
        }

        /// <summary>
        /// Decides from two facts: whether the store holds the id, and whether the row's deleted
        /// flag is set. If it is absent and not deleted, the row goes to Create. If it is present
        /// and deleted, the row goes to Delete. If it is present and not deleted, it is written
        /// with SP_UPDATE only when it differs. If it is absent and deleted, nothing happens.
        /// </summary>
        private System.Data.DataTable Update(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow, string currentChangeCodeText)
        {
            int id = Convert.ToInt32(systemDataRow[this.FIELD_INVENTORYID].ToString());

            easyThreadsSystemUserDAO_Handler systemUserDAO_Handler = new easyThreadsSystemUserDAO_Handler();
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

            bool currentRowExists = this.Exists(id);
            Boolean rowIsDeleted = systemUserDAO_Handler.ConvertStringToBoolean(systemDataRow[FIELD_INVENTORYISDELETED].ToString());

            if (!(currentRowExists))
            {
                if (!(rowIsDeleted))
                {
                    userDataTable = this.Create(userDataTable, systemDataRow, currentChangeCodeText);
                }
            }
            else if ((rowIsDeleted))
            {
                userDataTable = this.Delete(userDataTable, systemDataRow);
            }
            else
            {
                // The comparison uses the snapshot passed in, not a fresh read. If the id is
                // missing from that snapshot, the row is treated as changed and written anyway.
                System.Data.DataRow userDataRow = this.Find(userDataTable, id);

                Boolean rowHasChanges = false;
                if (userDataRow != null) { rowHasChanges = this.IsChanged(userDataRow, systemDataRow); } else { rowHasChanges = true; }
                if (rowHasChanges)
                {
                    // Seven values are sent; the deleted flag is not among them, since a set flag
                    // is handled by the Delete branch above.
                    System.Data.OleDb.OleDbParameter[] oleDbParameters = new System.Data.OleDb.OleDbParameter[7];
                    System.Data.OleDb.OleDbParameter oleDbParameter;

                    oleDbParameter = new System.Data.OleDb.OleDbParameter(this.INVENTORYID_PARAMETERNAME, systemDataRow[this.FIELD_INVENTORYID]);
                    oleDbParameters[this.INVENTORYSORT_INDEX] = oleDbParameter;

                    oleDbParameter = new System.Data.OleDb.OleDbParameter(this.INVENTORYNAME_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[this.FIELD_INVENTORYNAME].ToString()));
                    oleDbParameters[this.INVENTORYID_INDEX] = oleDbParameter;

                    oleDbParameter = new System.Data.OleDb.OleDbParameter(this.INVENTORYIMAGEFILENAME_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[this.FIELD_INVENTORYIMAGEFILENAME].ToString()));
                    oleDbParameters[this.INVENTORYNAME_INDEX] = oleDbParameter;

                    oleDbParameter = new System.Data.OleDb.OleDbParameter(this.INVENTORYEMBEDDEDIMAGE_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[this.FIELD_INVENTORYEMBEDDEDIMAGE].ToString()));
                    oleDbParameters[this.INVENTORYIMAGEFILENAME_INDEX] = oleDbParameter;
                    
                    oleDbParameter = new System.Data.OleDb.OleDbParameter(this.INVENTORYLASTUPDATED_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[this.FIELD_INVENTORYLASTUPDATED].ToString()));
                    oleDbParameters[this.INVENTORYEMBEDDEDIMAGE_INDEX] = oleDbParameter;

                    oleDbParameter = new System.Data.OleDb.OleDbParameter(this.INVENTORYNOTES_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[this.FIELD_INVENTORYNOTES].ToString()));
                    oleDbParameters[this.INVENTORYLASTUPDATED_INDEX] = oleDbParameter;

                    oleDbParameter = new System.Data.OleDb.OleDbParameter(this.INVENTORYSORT_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[this.FIELD_INVENTORYSORT].ToString()));
                    oleDbParameters[this.INVENTORYNOTES_INDEX] = oleDbParameter;

                    Boolean submitSuccess = systemUserDAO_Handler.ExecuteSproc(SP_UPDATE, oleDbParameters, systemUserDAO_Handler.UserConnectionString);
                    // As in Create, a failed update is recorded only in saveFailed.
                    if (submitSuccess == false) { saveFailed = true; }
                }
            }

            systemUserDAO_Handler = null;
            commonFormatFunctions = null;

            return userDataTable;
        }

        /// <summary>
        /// Removes the inventory's thread links and then the inventory row from the store,
        /// recording failure in saveFailed.
        /// </summary>
        private System.Data.DataTable Delete(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow)
        {
            easyThreadsSystemUserDAO_Handler systemUserDAO_Handler = new easyThreadsSystemUserDAO_Handler();
            String currentChangeCodeText = System.Enum.GetName(typeof(QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.easyThreadsSystemUserDAO_Handler.ChangeCode),
                QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.easyThreadsSystemUserDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();

            // A Deleted row's current values cannot be read, so the id comes from its Original
            // version; rows in other states use the Default version.
            Int32 id = Convert.ToInt32(systemDataRow[this.FIELD_INVENTORYID, systemDataRow.RowState == System.Data.DataRowState.Deleted ? System.Data.DataRowVersion.Original : System.Data.DataRowVersion.Default].ToString());
            // For a row still present in the table, the deleted flag is set to true on the
            // caller's row before the existence check.
            if (systemDataRow.RowState != System.Data.DataRowState.Deleted) { systemDataRow[FIELD_INVENTORYISDELETED] = true; }

            bool currentRowExists = this.Exists(id);
            if (!currentRowExists && systemDataRow.RowState != System.Data.DataRowState.Deleted)
            {
                userDataTable = this.Create(userDataTable, systemDataRow, currentChangeCodeText);
            }

            // Thread links are deleted first, and SP_DELETE runs only when that step succeeds; if
            // it fails, the inventory row stays in the store.
            Boolean deleteSuccess = this.deleteInventoryThreads(id);
            if (deleteSuccess)
            {
                System.Data.OleDb.OleDbParameter[] oleDbParameters = new System.Data.OleDb.OleDbParameter[1];
                System.Data.OleDb.OleDbParameter oleDbParameter;
                oleDbParameter = new System.Data.OleDb.OleDbParameter(this.INVENTORYID_PARAMETERNAME, id);
                oleDbParameters[INVENTORYID_INDEX] = oleDbParameter;

                deleteSuccess = systemUserDAO_Handler.ExecuteSproc(SP_DELETE, oleDbParameters, systemUserDAO_Handler.UserConnectionString);
            }
            // Either step failing sets saveFailed. The table-wide Save then stops before accepting
            // this row, so the row stays Deleted and a later Save tries the delete again.
            if (deleteSuccess == false) { saveFailed = true; }

            systemUserDAO_Handler = null;

            return userDataTable;
        }

        /// <summary>
        /// Delegates to UserInventoryThreads.DeleteByInventory and returns its success flag
        /// unchanged.
        /// </summary>
        private bool deleteInventoryThreads(int inventoryid)
        {
            UserInventoryThreads userInventoryThreads = new UserInventoryThreads();
            bool deleteSucces = userInventoryThreads.DeleteByInventory(inventoryid);

            userInventoryThreads = null;

            return deleteSucces;
        }

        /// <summary>
        /// Queries the store with SP_SELECT for one id, filters the returned table by the id column
        /// again, and returns the matching rows; an empty array means the store has no such row.
        /// </summary>
        public System.Data.DataRow[] Find(int id)
        {
            easyThreadsSystemUserDAO_Handler systemUserDAO_Handler = new easyThreadsSystemUserDAO_Handler();

            System.Data.OleDb.OleDbParameter[] oleDbParameters = new System.Data.OleDb.OleDbParameter[1];
            System.Data.OleDb.OleDbParameter oleDbParameter;
            oleDbParameter = new System.Data.OleDb.OleDbParameter(this.INVENTORYID_PARAMETERNAME, id);
            oleDbParameters[this.INVENTORYID_INDEX] = oleDbParameter;

            System.Data.DataTable userDataTable = systemUserDAO_Handler.GetUserDataTable(SP_SELECT, oleDbParameters, TABLE_NAME);
            System.Data.DataRow[] userDataRows = userDataTable.Select(this.FIELD_INVENTORYID + " = " + id);

            systemUserDAO_Handler = null;
            userDataTable = null;

            return userDataRows;
        }

        /// <summary>
        /// Searches an already loaded table instead of the store and returns its first row with
        /// that id, or null when there is none.
        /// </summary>
        public System.Data.DataRow Find(System.Data.DataTable userDataTable, int id)
        {
            System.Data.DataRow userDataRow = null;
            System.Data.DataRow[] userDataRows = userDataTable.Select(this.FIELD_INVENTORYID + " = " + id);
            if (userDataRows != null)
            {
                if (userDataRows.Length > 0)
                {
                    userDataRow = userDataRows[0];
                }
            }
            return userDataRow;
        }

        /// <summary>
        /// True when the store returns at least one row for the id; each call costs one database
        /// query through Find.
        /// </summary>
        public bool Exists(int id)
        {
            bool rowExists = false;

            System.Data.DataRow[] currentRows;
            currentRows = this.Find(id);
            if (currentRows.Length > 0)
            {
                rowExists = true;
            }

            return rowExists;
        }

        /// <summary>
        /// Compares seven columns by their string forms and reports any difference; the deleted
        /// flag is left out. If either row is null, the answer is false. Example: a sort value held
        /// as the integer 3 in one row and the string 3 in the other compares equal, because both
        /// render as 3.
        /// </summary>
        public bool IsChanged(System.Data.DataRow userDataRow, System.Data.DataRow systemDataRow)
        {
            bool rowHasChanges = false;

            if ((userDataRow != null) && (systemDataRow != null))
            {

                if ((userDataRow[this.FIELD_INVENTORYID].ToString() != systemDataRow[this.FIELD_INVENTORYID].ToString()) ||
                    (userDataRow[this.FIELD_INVENTORYNAME].ToString() != systemDataRow[this.FIELD_INVENTORYNAME].ToString()) ||
                    (userDataRow[this.FIELD_INVENTORYIMAGEFILENAME].ToString() != systemDataRow[this.FIELD_INVENTORYIMAGEFILENAME].ToString()) ||
                    (userDataRow[this.FIELD_INVENTORYEMBEDDEDIMAGE].ToString() != systemDataRow[this.FIELD_INVENTORYEMBEDDEDIMAGE].ToString()) ||
                    (userDataRow[this.FIELD_INVENTORYLASTUPDATED].ToString() != systemDataRow[this.FIELD_INVENTORYLASTUPDATED].ToString()) ||
                    (userDataRow[this.FIELD_INVENTORYNOTES].ToString() != systemDataRow[this.FIELD_INVENTORYNOTES].ToString()) ||
                    (userDataRow[this.FIELD_INVENTORYSORT].ToString() != systemDataRow[this.FIELD_INVENTORYSORT].ToString()))
                {
                    rowHasChanges = true;
                }
            }

            return rowHasChanges;
        }

        /// <summary>
        /// Passes the last returned id, the max-id procedure, the table name and the id column to
        /// the handler and keeps its answer in nextID, so successive calls on one instance start
        /// from the previous result.
        /// </summary>
        public int GetNextID()
        {
            easyThreadsSystemUserDAO_Handler systemUserDAO_Handler = new easyThreadsSystemUserDAO_Handler();
            this.nextID = systemUserDAO_Handler.GetNextID(this.nextID,
                this.SP_SELECT_MAXID,
                this.TABLE_NAME,
                this.FIELD_INVENTORYID);

            systemUserDAO_Handler = null;

            return this.nextID;
        }

        /// <summary>
        /// Seeds nextID with nextid and then asks the handler as the parameterless overload does,
        /// so the seed is the value the handler receives as its first argument.
        /// </summary>
        public int GetNextID(int nextid)
        {
            nextID = nextid;
            nextID = this.GetNextID();

            return this.nextID;
        }
    }
}
