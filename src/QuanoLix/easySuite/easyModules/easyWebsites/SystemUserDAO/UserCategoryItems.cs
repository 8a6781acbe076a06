/*
 * Moves category item rows between a caller's in-memory DataTable and a database, through stored
 * procedures that easyWebsitesSystemUserDAO_Handler runs. Loads fetch rows with a select procedure
 * and pass them, with the caller's table, to the handler's LoadUserData, whose result is returned.
 * Saves walk the caller's rows, skip Unchanged ones, and send each through SaveData by its
 * RowState to Create, Update or Delete. Create and Update each ask the database through Exists
 * first, and each hands the row to the other when the record turns out to be missing or already
 * stored. Every method builds its own handler and formatter, and the only field these methods
 * write is nextID, which GetNextID carries from one call to the next.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO
{
    /// <summary>
    /// Data access for category items. It keeps table, column, procedure and parameter names in
    /// readonly fields so that every query and every row lookup uses the same spelling.
    /// </summary>
    public class UserCategoryItems
    {
        /// <summary>
        /// Passed as the table name to the handler's GetUserDataTable in every load and save.
        /// </summary>
        public readonly string TABLE_NAME = "CATEGORYITEM";
        public readonly string PLURAL_TABLE_NAME = "CATEGORYITEMS";
        public readonly string CATEGORY_TABLE_NAME = "CATEGORY";

        /// <summary>
        /// Column names used to read rows and to build filter expressions for DataTable.Select.
        /// IsChanged reads the ten columns from CATEGORYITEMID through CHANGECODE, so both rows it
        /// compares must have all of them.
        /// </summary>
        public readonly string FIELD_CATEGORYITEMID = "CATEGORYITEMID";
        public readonly string FIELD_CATEGORYITEMCATEGORYID = "CATEGORYITEMCATEGORYID";
        public readonly string FIELD_CATEGORYNAME = "CATEGORYNAME";
        public readonly string FIELD_CATEGORYITEMNAME = "CATEGORYITEMNAME";
        public readonly string FIELD_CATEGORYITEMDESCRIPTION = "CATEGORYITEMDESCRIPTION";
        public readonly string FIELD_CATEGORYITEMPARENTID = "CATEGORYITEMPARENTID";
        public readonly string FIELD_CATEGORYITEMLASTUPDATED = "CATEGORYITEMLASTUPDATED";
        public readonly string FIELD_CATEGORYITEMIMAGEFILENAME = "CATEGORYITEMIMAGEFILENAME";
        public readonly string FIELD_CATEGORYITEMEMBEDDEDIMAGE = "CATEGORYITEMEMBEDDEDIMAGE";
        public readonly string FIELD_CATEGORYITEMISDELETED = "CATEGORYITEMISDELETED";
        public readonly string FIELD_CHANGECODE = "CHANGECODE";

        public readonly string FIELD_CATEGORYID = "CATEGORYID";
        
        /// <summary>
        /// Stored procedure names passed to the handler. SP_SELECT takes an ID, SP_SELECT_BYNAME
        /// takes a name and SP_SELECT_BYCATEGORY takes a category ID.
        /// </summary>
        public readonly string SP_SELECT = "CATEGORYITEM_SELECT";
        public readonly string SP_SELECT_ALL = "CATEGORYITEM_SELECT_ALL";
        public readonly string SP_SELECT_BYNAME = "CATEGORYITEM_SELECT_BYNAME";
        public readonly string SP_SELECT_BYCATEGORY = "CATEGORYITEM_SELECT_BYCATEGORY";
        public readonly string SP_SELECT_BYCATEGORYANDNAME = "CATEGORYITEM_SELECT_BYCATEGORYANDNAME";
        public readonly string SP_SELECT_MAXID = "CATEGORYITEM_SELECT_MAXID";
        public readonly string SP_INSERT = "CATEGORYITEM_INSERT";
        public readonly string SP_UPDATE = "CATEGORYITEM_UPDATE";
        public readonly string SP_DELETE = "CATEGORYITEM_DELETE";

        /// <summary>
        /// Slot numbers used when filling OleDbParameter arrays. Single-parameter queries use
        /// CATEGORYITEMID_INDEX, which is 0, so they fill the only slot of a one-element array
        /// whatever the parameter is.
        /// </summary>
        public readonly int CATEGORYITEMID_INDEX = 0;
        public readonly int CATEGORYITEMCATEGORYID_INDEX = 1;
        public readonly int CATEGORYITEMNAME_INDEX = 2;
        public readonly int CATEGORYITEMDESCRIPTION_INDEX = 3;
        public readonly int CATEGORYITEMPARENTID_INDEX = 4;
        public readonly int CATEGORYITEMLASTUPDATED_INDEX = 5;
        public readonly int CATEGORYITEMIMAGEFILENAME_INDEX = 6;
        public readonly int CATEGORYITEMEMBEDDEDIMAGE_INDEX = 7;
        public readonly int CATEGORYITEMISDELETED_INDEX = 8;
        public readonly int CATEGORYITEMCHANGECODE_INDEX = 9;

        /// <summary>
        /// Names given to each OleDbParameter. They are paired with the slot numbers above when the
        /// arrays are built.
        /// </summary>
        public readonly string CATEGORYITEMID_PARAMETERNAME = "@CategoryItemID";
        public readonly string CATEGORYITEMCATEGORYID_PARAMETERNAME = "@CategoryItemCategoryID";
        public readonly string CATEGORYITEMNAME_PARAMETERNAME = "@CategoryItemName";
        public readonly string CATEGORYITEMDESCRIPTION_PARAMETERNAME = "@CategoryItemDescription";
        public readonly string CATEGORYITEMPARENTID_PARAMETERNAME = "@CategoryItemParentID";
        public readonly string CATEGORYITEMLASTUPDATED_PARAMETERNAME = "@CategoryItemLastUpdated";
        public readonly string CATEGORYITEMIMAGEFILENAME_PARAMETERNAME = "@CategoryItemImageFileName";
        public readonly string CATEGORYITEMEMBEDDEDIMAGE_PARAMETERNAME = "@CategoryItemEmbeddedImage";
        public readonly string CATEGORYITEMISDELETED_PARAMETERNAME = "@CategoryItemIsDeleted";
        public readonly string CATEGORYITEMCHANGECODE_PARAMETERNAME = "@CategoryItemChangeCode";

        /// <summary>
        /// Last value returned by GetNextID, which is fed back to the handler on the next call. It
        /// starts at 0 for each new instance.
        /// </summary>
        private int nextID = 0;
        public DataTable currentDataTable;

        public UserCategoryItems()
        {
        }

        /// <summary>
        /// Fetches every stored category item and hands the rows to LoadUserData, keyed by the ID
        /// column and the deleted-flag column. The caller must use the returned table, because the
        /// local variable is reassigned to whatever the handler gives back.
        /// </summary>
        public DataTable Load(DataTable systemDataTable)
        {
            easyWebsitesSystemUserDAO_Handler dalhandler = new easyWebsitesSystemUserDAO_Handler();
            DataTable userDataTable = dalhandler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            systemDataTable = dalhandler.LoadUserData(systemDataTable, userDataTable, FIELD_CATEGORYITEMID, FIELD_CATEGORYITEMISDELETED);

            dalhandler = null;
            userDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Loads a single item by ID through SP_SELECT, and passes the same id on to LoadUserData
        /// so that the handler works on that record only.
        /// </summary>
        public DataTable Load(DataTable systemDataTable, int id)
        {
            easyWebsitesSystemUserDAO_Handler dalhandler = new easyWebsitesSystemUserDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, id);
            parameters[CATEGORYITEMID_INDEX] = parameter;

            DataTable userDataTable = dalhandler.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);

            systemDataTable = dalhandler.LoadUserData(systemDataTable, userDataTable, FIELD_CATEGORYITEMID, FIELD_CATEGORYITEMISDELETED, id);

            dalhandler = null;
            userDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Loads by name. The query parameter is passed through FormatStringForSave, but
        /// LoadUserData receives the raw name, so any change the formatter makes applies only to
        /// the database query.
        /// </summary>
        public DataTable Load(DataTable systemDataTable, string name)
        {
            easyWebsitesSystemUserDAO_Handler dalhandler = new easyWebsitesSystemUserDAO_Handler();
            CommonFormatFunctions format = new CommonFormatFunctions();

            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(CATEGORYITEMNAME_PARAMETERNAME, format.FormatStringForSave(name));
            parameters[CATEGORYITEMID_INDEX] = parameter;

            DataTable userDataTable = dalhandler.GetUserDataTable(SP_SELECT_BYNAME, parameters, TABLE_NAME);

            systemDataTable = dalhandler.LoadUserData(systemDataTable, userDataTable, FIELD_CATEGORYITEMID, FIELD_CATEGORYITEMISDELETED, FIELD_CATEGORYITEMNAME, name);

            dalhandler = null;
            userDataTable = null;
            format = null;

            return systemDataTable;
        }

        /// <summary>
        /// Loads all items in one category. The category ID is bound to the category parameter, and
        /// LoadUserData is told to match it against the CATEGORYITEMCATEGORYID column.
        /// </summary>
        public DataTable LoadByCategory(DataTable systemDataTable, int categoryid)
        {
            easyWebsitesSystemUserDAO_Handler dalhandler = new easyWebsitesSystemUserDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(CATEGORYITEMCATEGORYID_PARAMETERNAME, categoryid);
            parameters[CATEGORYITEMID_INDEX] = parameter;

            DataTable userDataTable = dalhandler.GetUserDataTable(SP_SELECT_BYCATEGORY, parameters, TABLE_NAME);

            systemDataTable = dalhandler.LoadUserData(systemDataTable, userDataTable, FIELD_CATEGORYITEMID, FIELD_CATEGORYITEMISDELETED, FIELD_CATEGORYITEMCATEGORYID, categoryid);

            dalhandler = null;
            userDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Saves every changed row of the caller's table against a fresh copy of all stored rows. A
        /// null table writes nothing. The method returns true whenever it returns at all; failures
        /// show up only as exceptions.
        /// </summary>
        public bool Save(DataTable systemDataTable)
        {
            easyWebsitesSystemUserDAO_Handler dalhandler = new easyWebsitesSystemUserDAO_Handler();
            DataTable userDataTable = dalhandler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            if (systemDataTable != null)
            {
                // Deleted rows are included here, because only Unchanged rows are skipped, so this
                // overload is the one that reaches the Delete path.
                foreach (DataRow systemDataRow in systemDataTable.Rows)
                {
                    if (systemDataRow.RowState != DataRowState.Unchanged)
                    {
                        userDataTable = SaveData(userDataTable, systemDataRow);
                    }
                }
            }

            // This accepts changes on the fetched copy only; the caller's rows keep their Added,
            // Modified or Deleted states.
            userDataTable.AcceptChanges();

            dalhandler = null;
            userDataTable = null;

            return true;
        }

        /// <summary>
        /// Saves the one row whose ID equals id, comparing it against the stored record fetched by
        /// SP_SELECT. The caller's table is returned as it was passed in.
        /// </summary>
        public DataTable Save(DataTable systemDataTable, int id)
        {
            easyWebsitesSystemUserDAO_Handler dalhandler = new easyWebsitesSystemUserDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, id);
            parameters[CATEGORYITEMID_INDEX] = parameter;

            DataTable userDataTable = dalhandler.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);

            if (systemDataTable.Columns.Contains(FIELD_CATEGORYITEMID))
            {
                // The filter is built as text, for example "CATEGORYITEMID = 7". Select with only
                // a filter searches current rows, so a row already marked Deleted is not matched,
                // and the delete path is never reached from here.
                DataRow[] systemDataRows = systemDataTable.Select(FIELD_CATEGORYITEMID + " = " + id);

                if (systemDataRows != null)
                {
                    if (systemDataRows.Length > 0)
                    {
                        // Only the first match is saved; any further rows with the same ID are
                        // ignored.
                        if (systemDataRows[0].RowState != DataRowState.Unchanged)
                        {
                            userDataTable = SaveData(userDataTable, systemDataRows[0]);
                        }
                    }
                }
            }

            dalhandler = null;
            userDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Saves the first row whose name matches. The name is formatted the same way for the
        /// stored-procedure parameter and for the in-memory filter.
        /// </summary>
        public DataTable Save(DataTable systemDataTable, string name)
        {
            easyWebsitesSystemUserDAO_Handler dalhandler = new easyWebsitesSystemUserDAO_Handler();
            CommonFormatFunctions format = new CommonFormatFunctions();

            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(CATEGORYITEMNAME_PARAMETERNAME, format.FormatStringForSave(name));
            parameters[CATEGORYITEMID_INDEX] = parameter;

            DataTable userDataTable = dalhandler.GetUserDataTable(SP_SELECT_BYNAME, parameters, TABLE_NAME);

            if (systemDataTable.Columns.Contains(FIELD_CATEGORYITEMNAME))
            {
                // The name is placed between single quotes in the filter, for example
                // CATEGORYITEMNAME = 'Shoes' when the formatted name is Shoes.
                DataRow[] systemDataRows = systemDataTable.Select(FIELD_CATEGORYITEMNAME + " = '" + format.FormatStringForSave(name) + "'");

                if (systemDataRows != null)
                {
                    if (systemDataRows.Length > 0)
                    {
                        if (systemDataRows[0].RowState != DataRowState.Unchanged)
                        {
                            userDataTable = SaveData(userDataTable, systemDataRows[0]);
                        }
                    }
                }
            }

            dalhandler = null;
            userDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Dispatches on RowState. Any state other than Added, Modified or Deleted leaves the table
        /// untouched.
        /// </summary>
        private DataTable SaveData(DataTable userDataTable, DataRow systemDataRow)
        {
            switch (systemDataRow.RowState)
            {
                case DataRowState.Added:
                    userDataTable = Create(userDataTable, systemDataRow);
                    break;
                case DataRowState.Modified:
                    userDataTable = Update(userDataTable, systemDataRow);
                    break;
                case DataRowState.Deleted:
                    userDataTable = Delete(userDataTable, systemDataRow);
                    break;
            }

            return userDataTable;
        }

        /// <summary>
        /// Tags an insert with the ADD change code. Enum.GetName returns the member name, so the
        /// text is "ADD".
        /// </summary>
        private DataTable Create(DataTable userDataTable, DataRow systemDataRow)
        {
            string currentChangeCodeText = System.Enum.GetName(typeof(easyWebsitesSystemUserDAO_Handler.ChangeCode), easyWebsitesSystemUserDAO_Handler.ChangeCode.ADD).ToString().ToUpper();
            userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);

            return userDataTable;
        }

        /// <summary>
        /// Inserts the row unless Exists finds its ID already stored, in which case it falls
        /// through to Update. An Added row that is already stored is therefore updated instead of
        /// being inserted twice.
        /// </summary>
        private DataTable Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            // The ID is parsed from its string form, so a row with a DBNull ID gives "" here and
            // Convert.ToInt32 throws a FormatException. Every saved row needs an ID.
            int currentID = Convert.ToInt32(systemDataRow[FIELD_CATEGORYITEMID].ToString());
            easyWebsitesSystemUserDAO_Handler dalhandler = new easyWebsitesSystemUserDAO_Handler();
            CommonFormatFunctions format = new CommonFormatFunctions();

            Boolean dbRowExists = Exists(currentID);

            if (dbRowExists == true)
            {
                userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
            }

            else
            {
                // In the order filled below, the array holds ID, category, name, description,
                // parent, image file name, embedded image and deleted flag. Last-updated and
                // change code are not sent. OleDb binds stored-procedure parameters by position,
                // so this order is what SP_INSERT receives.
                OleDbParameter[] parameters = new OleDbParameter[8];

                OleDbParameter parameter = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, systemDataRow[FIELD_CATEGORYITEMID]);
                parameters[CATEGORYITEMID_INDEX] = parameter;

                parameter = new OleDbParameter(CATEGORYITEMCATEGORYID_PARAMETERNAME, systemDataRow[FIELD_CATEGORYITEMCATEGORYID]);
                parameters[CATEGORYITEMCATEGORYID_INDEX] = parameter;

                parameter = new OleDbParameter(CATEGORYITEMNAME_PARAMETERNAME, format.FormatStringForSave(systemDataRow[FIELD_CATEGORYITEMNAME].ToString()));
                parameters[CATEGORYITEMNAME_INDEX] = parameter;

                parameter = new OleDbParameter(CATEGORYITEMDESCRIPTION_PARAMETERNAME, format.FormatStringForSave(systemDataRow[FIELD_CATEGORYITEMDESCRIPTION].ToString()));
                parameters[CATEGORYITEMDESCRIPTION_INDEX] = parameter;

                parameter = new OleDbParameter(CATEGORYITEMPARENTID_PARAMETERNAME, systemDataRow[FIELD_CATEGORYITEMPARENTID]);
                parameters[CATEGORYITEMPARENTID_INDEX] = parameter;

                parameter = new OleDbParameter(CATEGORYITEMIMAGEFILENAME_PARAMETERNAME, format.FormatStringForSave(systemDataRow[FIELD_CATEGORYITEMIMAGEFILENAME].ToString()));
                parameters[CATEGORYITEMLASTUPDATED_INDEX] = parameter;

                parameter = new OleDbParameter(CATEGORYITEMEMBEDDEDIMAGE_PARAMETERNAME, format.FormatStringForSave(systemDataRow[FIELD_CATEGORYITEMEMBEDDEDIMAGE].ToString()));
                parameters[CATEGORYITEMIMAGEFILENAME_INDEX] = parameter;

                // The stored flag is read as a string, turned into a Boolean, then into an int,
                // and the int's text is what is sent.
                parameter = new OleDbParameter(CATEGORYITEMISDELETED_PARAMETERNAME, dalhandler.ConvertBooleanToInt(dalhandler.ConvertStringToBoolean(systemDataRow[FIELD_CATEGORYITEMISDELETED].ToString())).ToString());
                parameters[CATEGORYITEMEMBEDDEDIMAGE_INDEX] = parameter;

                Boolean updated = dalhandler.ExecuteSproc(SP_INSERT, parameters, dalhandler.UserConnectionString);
            }

        dalhandler = null;
        format = null;

        return userDataTable;
    }

        /// <summary>
        /// Tags an update with the CHANGE change code, which gives the text "CHANGE".
        /// </summary>
        private DataTable Update(DataTable userDataTable, DataRow systemDataRow)
        {
            string currentChangeCodeText = System.Enum.GetName(typeof(easyWebsitesSystemUserDAO_Handler.ChangeCode), easyWebsitesSystemUserDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();
            userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);

            return userDataTable;
        }

        /// <summary>
        /// Updates a stored record, or inserts it through Create when Exists reports that it is
        /// missing. A Modified row that was never stored therefore still reaches the database.
        /// </summary>
        private DataTable Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            int currentID = Convert.ToInt32(systemDataRow[FIELD_CATEGORYITEMID].ToString());
            easyWebsitesSystemUserDAO_Handler dalhandler = new easyWebsitesSystemUserDAO_Handler();
            CommonFormatFunctions format = new CommonFormatFunctions();

            Boolean dbRowExists = Exists(currentID);
            DataRow userDataRow;
            Boolean isChanged;

            if (dbRowExists == false)
            {
                userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // The comparison uses the caller-supplied snapshot, not a new query. If the ID is
                // absent from that snapshot, the row is treated as changed and written anyway.
                userDataRow = Find(userDataTable, currentID);

                isChanged = false;

                if (userDataRow != null)
                {
                    isChanged = IsChanged(userDataRow, systemDataRow);
                }
                else
                {
                    isChanged = true;
                }

                if (isChanged == true)
                {
                    // In fill order, the array holds category, name, description, parent, image
                    // file name, embedded image, deleted flag, and then the ID in the last slot.
                    // SP_UPDATE receives them by position in that sequence.
                    OleDbParameter[] parameters = new OleDbParameter[8];

                    OleDbParameter parameter = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, systemDataRow[FIELD_CATEGORYITEMID]);
                    parameters[CATEGORYITEMEMBEDDEDIMAGE_INDEX] = parameter;

                    parameter = new OleDbParameter(CATEGORYITEMCATEGORYID_PARAMETERNAME, systemDataRow[FIELD_CATEGORYITEMCATEGORYID]);
                    parameters[CATEGORYITEMID_INDEX] = parameter;

                    parameter = new OleDbParameter(CATEGORYITEMNAME_PARAMETERNAME, format.FormatStringForSave(systemDataRow[FIELD_CATEGORYITEMNAME].ToString()));
                    parameters[CATEGORYITEMCATEGORYID_INDEX] = parameter;

                    parameter = new OleDbParameter(CATEGORYITEMDESCRIPTION_PARAMETERNAME, format.FormatStringForSave(systemDataRow[FIELD_CATEGORYITEMDESCRIPTION].ToString()));
                    parameters[CATEGORYITEMNAME_INDEX] = parameter;

                    parameter = new OleDbParameter(CATEGORYITEMPARENTID_PARAMETERNAME, systemDataRow[FIELD_CATEGORYITEMPARENTID]);
                    parameters[CATEGORYITEMDESCRIPTION_INDEX] = parameter;

                    parameter = new OleDbParameter(CATEGORYITEMIMAGEFILENAME_PARAMETERNAME, format.FormatStringForSave(systemDataRow[FIELD_CATEGORYITEMIMAGEFILENAME].ToString()));
                    parameters[CATEGORYITEMPARENTID_INDEX] = parameter;

                    parameter = new OleDbParameter(CATEGORYITEMEMBEDDEDIMAGE_PARAMETERNAME, format.FormatStringForSave(systemDataRow[FIELD_CATEGORYITEMEMBEDDEDIMAGE].ToString()));
                    parameters[CATEGORYITEMLASTUPDATED_INDEX] = parameter;

                    parameter = new OleDbParameter(CATEGORYITEMISDELETED_PARAMETERNAME, dalhandler.ConvertBooleanToInt(dalhandler.ConvertStringToBoolean(systemDataRow[FIELD_CATEGORYITEMISDELETED].ToString())).ToString());
                    parameters[CATEGORYITEMIMAGEFILENAME_INDEX] = parameter;

                    Boolean updated = dalhandler.ExecuteSproc(SP_UPDATE, parameters, dalhandler.UserConnectionString);
                }
            }

        dalhandler = null;
        format = null;

        return userDataTable;
    }

        /// <summary>
        /// Handles a row marked Deleted in the caller's table. The stored record is first inserted
        /// if it is missing, and then removed with SP_DELETE.
        /// </summary>
        private DataTable Delete(DataTable userDataTable, DataRow systemDataRow)
        {
            easyWebsitesSystemUserDAO_Handler dalhandler = new easyWebsitesSystemUserDAO_Handler();

            string currentChangeCodeText = System.Enum.GetName(typeof(easyWebsitesSystemUserDAO_Handler.ChangeCode), easyWebsitesSystemUserDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();
            // The current values of a Deleted row cannot be read, so the ID comes from the
            // Original version.
            int currentID = Convert.ToInt32(systemDataRow[FIELD_CATEGORYITEMID, DataRowVersion.Original].ToString());
            // RejectChanges brings the row back so its values can be read and the deleted flag set
            // before any insert that Create performs.
            systemDataRow.RejectChanges();
            systemDataRow[FIELD_CATEGORYITEMISDELETED] = true;

            Boolean dbRowExists = Exists(currentID);

            if (dbRowExists == false)
            {
                userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
            }

            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, systemDataRow[FIELD_CATEGORYITEMID]);
            parameters[CATEGORYITEMID_INDEX] = parameter;
            // The ID parameter has already captured its value, which is why the row can be marked
            // Deleted again before the procedure runs.
            systemDataRow.Delete();

            Boolean updated = dalhandler.ExecuteSproc(SP_DELETE, parameters, dalhandler.UserConnectionString);

            dalhandler = null;

            return userDataTable;
        }

    /// <summary>
    /// Queries the database for one ID and returns the first row, or null when nothing comes back.
    /// </summary>
    public DataRow Find(int id)
    {
        DataRow userDataRow = null;

        easyWebsitesSystemUserDAO_Handler dalhandler = new easyWebsitesSystemUserDAO_Handler();

        OleDbParameter[] parameters = new OleDbParameter[1];
        OleDbParameter parameter = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, id);
        parameters[CATEGORYITEMID_INDEX] = parameter;

        DataTable userDataTable = dalhandler.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);

        if (userDataTable != null)
        {
            if (userDataTable.Rows.Count > 0)
            {
                userDataRow = userDataTable.Rows[0];
            }
        }

        dalhandler = null;
        userDataTable = null;

        return userDataRow;
    }

    /// <summary>
    /// Searches an already loaded table without touching the database. The table must contain the
    /// CATEGORYITEMID column, or Select cannot evaluate the filter.
    /// </summary>
    public DataRow Find(DataTable userDataTable, int id)
    {
        DataRow userDataRow = null;

        DataRow[] userDataRows = userDataTable.Select(FIELD_CATEGORYITEMID + " = " + id);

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
    /// Each call makes a database round trip through Find(int). Create and Update both call it, so
    /// a save that hands a row from one to the other queries the database twice.
    /// </summary>
    public bool Exists(int id)
    {
        bool exists = false;

        DataRow userDataRow = Find(id);

        if (userDataRow != null)
        {
            exists = true;
        }

        return exists;
    }

    /// <summary>
    /// Returns true when any of the ten columns differs in string form, and false when either row
    /// is null. DBNull.ToString() gives "", so a null value and an empty string count as equal. For
    /// example, names "A" and "B" give true, while IDs 5 and 5 with all else equal give false.
    /// </summary>
    public bool IsChanged(DataRow userDataRow, DataRow systemDataRow)
    {
        bool changed = false;
        if (userDataRow != null && systemDataRow != null)
        {
            if (
               (userDataRow[FIELD_CATEGORYITEMID].ToString() != systemDataRow[FIELD_CATEGORYITEMID].ToString()) ||
               (userDataRow[FIELD_CATEGORYITEMCATEGORYID].ToString() != systemDataRow[FIELD_CATEGORYITEMCATEGORYID].ToString()) ||
               (userDataRow[FIELD_CATEGORYITEMNAME].ToString() != systemDataRow[FIELD_CATEGORYITEMNAME].ToString()) ||
               (userDataRow[FIELD_CATEGORYITEMDESCRIPTION].ToString() != systemDataRow[FIELD_CATEGORYITEMDESCRIPTION].ToString()) ||
               (userDataRow[FIELD_CATEGORYITEMPARENTID].ToString() != systemDataRow[FIELD_CATEGORYITEMPARENTID].ToString()) ||
               (userDataRow[FIELD_CATEGORYITEMLASTUPDATED].ToString() != systemDataRow[FIELD_CATEGORYITEMLASTUPDATED].ToString()) ||
               (userDataRow[FIELD_CATEGORYITEMIMAGEFILENAME].ToString() != systemDataRow[FIELD_CATEGORYITEMIMAGEFILENAME].ToString()) ||
               (userDataRow[FIELD_CATEGORYITEMEMBEDDEDIMAGE].ToString() != systemDataRow[FIELD_CATEGORYITEMEMBEDDEDIMAGE].ToString()) ||
               (userDataRow[FIELD_CATEGORYITEMISDELETED].ToString() != systemDataRow[FIELD_CATEGORYITEMISDELETED].ToString()) ||

               (userDataRow[FIELD_CHANGECODE].ToString() != systemDataRow[FIELD_CHANGECODE].ToString()))

            {
                changed = true;
            }
        }

        return changed;
    }

    /// <summary>
    /// Asks the handler for the next ID, passing the previous result, the max-ID procedure, the
    /// table and the key column. The answer is stored in nextID for the next call.
    /// </summary>
    public int GetNextID()
    {
        easyWebsitesSystemUserDAO_Handler dalhandler = new easyWebsitesSystemUserDAO_Handler();
        nextID = dalhandler.GetNextID(nextID, SP_SELECT_MAXID, TABLE_NAME, FIELD_CATEGORYITEMID);
        dalhandler = null;
        return nextID;
    }

    /// <summary>
    /// Seeds nextID before the lookup. For example, GetNextID(10) hands 10 to the handler as the
    /// previous value, and the handler's answer replaces it.
    /// </summary>
    public int GetNextID(int nextid)
    {
        nextID = nextid;
        nextID = GetNextID();
        return nextID;
    }

}
}
