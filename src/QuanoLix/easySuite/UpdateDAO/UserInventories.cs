/*
 * Maps the INVENTORY table to in-memory DataTables through the update handler: Load and Find build
 * one shared SELECT, and Load merges the result into a caller's table. Changes go back in one of
 * two ways. Save(table) hands the whole table to the handler's SaveTable along with three
 * positional OleDb commands. Save(table, id or name) picks one row, and SaveData sends it to
 * Create, Update or Delete by its RowState; those build SQL scripts and run them with
 * ExecuteScript. Create and Update each query the database through Exists first and may pass the
 * row to each other, and Update passes a row flagged INVENTORYISDELETED to Delete. Delete also
 * removes the inventory's thread rows through UserInventoryThreads after the inventory DELETE
 * succeeds.
 */
using System; 
using System.Data; 

namespace QuanoLix.easySuite.UpdateDAO
{
	public class UserInventories
	{
        /// <summary>
        /// Table instance that callers can hold on to; nothing in this class reads or writes it,
        /// because Load and Find declare locals with the same name that hide it.
        /// </summary>
        public DataTable currentDataTable;

        /// <summary>
        /// Used both in the SQL text and as the table name passed to GetUserDataTable.
        /// </summary>
        public readonly string TABLE_NAME = "INVENTORY";
        public readonly string PLURAL_TABLE_NAME = "INVENTORIES";
        public readonly string FIELD_INVENTORYID = "INVENTORYID";
        public readonly string FIELD_INVENTORYNAME = "INVENTORYNAME";
        public readonly string FIELD_INVENTORYIMAGEFILENAME = "INVENTORYIMAGEFILENAME";
        public readonly string FIELD_INVENTORYEMBEDDEDIMAGE = "INVENTORYEMBEDDEDIMAGE";
        public readonly string FIELD_INVENTORYLASTUPDATED = "INVENTORYLASTUPDATED";
        public readonly string FIELD_INVENTORYNOTES = "INVENTORYNOTES";
        public readonly string FIELD_INVENTORYSORT = "INVENTORYSORT";
        /// <summary>
        /// Not a stored column: it exists only as an alias in the SELECT, and it is left out of
        /// every INSERT and UPDATE column list.
        /// </summary>
        public readonly string FIELD_INVENTORYISDELETED = "INVENTORYISDELETED";

        public UserInventories()
		{ 
		} 

        /// <summary>
        /// Reads every INVENTORY row and merges it into the given table with LoadUserData, matching
        /// rows on INVENTORYID, then returns whatever LoadUserData returns.
        /// </summary>
        public DataTable Load(DataTable systemDataTable)
        {
            UpdateDAO.easySuiteUpdateDAO_Handler dao = new UpdateDAO.easySuiteUpdateDAO_Handler();
            string script = getMainSelectScript();
            DataTable currentDataTable = dao.GetUserDataTable(script, this.TABLE_NAME);
            systemDataTable = dao.LoadUserData(systemDataTable, currentDataTable, this.FIELD_INVENTORYID, "");
            dao = null;
            currentDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// Same as the first Load, but the SELECT is limited to one INVENTORYID, and that id is
        /// also passed to the merge.
        /// </summary>
        public DataTable Load(DataTable systemDataTable, int id)
        {
            UpdateDAO.easySuiteUpdateDAO_Handler dao = new UpdateDAO.easySuiteUpdateDAO_Handler();
            string script = getMainSelectScript();
            DataTable currentDataTable;
            // The id is an int, so appending it can only add digits and a minus sign, for example
            // "INVENTORYID = 42".
            script = script + dao.SQLSCRIPT_WHERE + this.FIELD_INVENTORYID + " = " + id;
            currentDataTable = dao.GetUserDataTable(script, this.TABLE_NAME);
            systemDataTable = dao.LoadUserData(systemDataTable, currentDataTable, this.FIELD_INVENTORYID, "", id);
            dao = null;
            currentDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// Looks up rows by name instead of id; the merge is given both the id and the name
        /// columns, plus the name as the caller passed it.
        /// </summary>
        public DataTable Load(DataTable systemDataTable, string name)
        {
            UpdateDAO.easySuiteUpdateDAO_Handler dao = new UpdateDAO.easySuiteUpdateDAO_Handler();
            Controllers.CommonFunctions.CommonFormatFunctions formatLibrary = new Controllers.CommonFunctions.CommonFormatFunctions();
            string script = getMainSelectScript();
            DataTable currentDataTable;
            // The name is passed through FormatStringForSave and wrapped in single quotes before
            // it goes into the WHERE clause.
            script = script + dao.SQLSCRIPT_WHERE + this.FIELD_INVENTORYNAME + " = '" + formatLibrary.FormatStringForSave(name) + "'";
            currentDataTable = dao.GetUserDataTable(script, this.TABLE_NAME);
            systemDataTable = dao.LoadUserData(systemDataTable, currentDataTable, this.FIELD_INVENTORYID, this.FIELD_INVENTORYNAME, "", name);
            dao = null;
            currentDataTable = null;
            formatLibrary = null;
            return systemDataTable;
        }

        /// <summary>
        /// Builds the SELECT shared by Load and Find; it ends with a trailing space so that a WHERE
        /// clause can be appended directly.
        /// </summary>
        private string getMainSelectScript()
        {
            UpdateDAO.easySuiteUpdateDAO_Handler dao = new QuanoLix.easySuite.UpdateDAO.easySuiteUpdateDAO_Handler(); 
            // The literal false aliased as INVENTORYISDELETED gives every loaded row that column
            // with a false value, which Update reads when it chooses between UPDATE and DELETE.
            string script =
            dao.SQLSCRIPT_SELECT
                + FIELD_INVENTORYID + dao.SQLSCRIPT_FIELDDELIMITER
                + FIELD_INVENTORYNAME + dao.SQLSCRIPT_FIELDDELIMITER
                + FIELD_INVENTORYIMAGEFILENAME + dao.SQLSCRIPT_FIELDDELIMITER
                + FIELD_INVENTORYEMBEDDEDIMAGE + dao.SQLSCRIPT_FIELDDELIMITER
                + FIELD_INVENTORYLASTUPDATED + dao.SQLSCRIPT_FIELDDELIMITER
                + FIELD_INVENTORYNOTES + dao.SQLSCRIPT_FIELDDELIMITER
                + FIELD_INVENTORYSORT + dao.SQLSCRIPT_FIELDDELIMITER
                + "false" + dao.SQLSCRIPT_AS
                + FIELD_INVENTORYISDELETED + " "
                + dao.SQLSCRIPT_FROM
                + TABLE_NAME + " ";
            dao = null;
            return script;
        }

        /// <summary>
        /// Batch save: SaveTable gets the user connection string and the three commands below, and
        /// this returns true only when SaveTable hands back a non-null table.
        /// </summary>
        public bool Save(DataTable systemDataTable)
        {
            UpdateDAO.easySuiteUpdateDAO_Handler dao = new UpdateDAO.easySuiteUpdateDAO_Handler(); 
            System.Data.OleDb.OleDbCommand insertCommand = this.createInsertCommand();
            System.Data.OleDb.OleDbCommand updateCommand = this.createUpdateCommand();
            System.Data.OleDb.OleDbCommand deleteCommand = this.createDeleteCommand();
            systemDataTable = dao.SaveTable(systemDataTable, dao.UserConnectionString, insertCommand, updateCommand, deleteCommand); 
            if (systemDataTable != null)
            {
                // Without this, rows already written would still count as Added or Modified and
                // would be written again on the next save.
                systemDataTable.AcceptChanges();
            }
            dao = null; 
            return systemDataTable != null;
        }

        /// <summary>
        /// Saves only the first row whose INVENTORYID matches. If the table is null, has no
        /// INVENTORYID column or has no matching row, it is returned untouched.
        /// </summary>
        public DataTable Save(DataTable systemDataTable, int id)
        {
            if (systemDataTable != null)
            {
                if (systemDataTable.Columns.Contains(this.FIELD_INVENTORYID))
                {
                    // DataTable.Select with only a filter returns current rows, so a row already
                    // in the Deleted state is not found here.
                    DataRow[] systemDataRows = systemDataTable.Select(this.FIELD_INVENTORYID + " = " + id);
                    if (systemDataRows != null)
                    {
                        if (systemDataRows.Length > 0)
                        {
                            systemDataTable = this.SaveData(systemDataTable, systemDataRows[0]);
                        }
                    }
                }
            }
            return systemDataTable;
        }

        /// <summary>
        /// Like the id overload, but it matches on INVENTORYNAME. The filter compares against the
        /// FormatStringForSave form of the name, so a row matches only when its in-memory name
        /// equals that form.
        /// </summary>
        public DataTable Save(DataTable systemDataTable, string name)
        {
            Controllers.CommonFunctions.CommonFormatFunctions formatLibrary = new Controllers.CommonFunctions.CommonFormatFunctions();
            if (systemDataTable != null)
            {
                if (systemDataTable.Columns.Contains(this.FIELD_INVENTORYNAME))
                {
                    DataRow[] systemDataRows = systemDataTable.Select(this.FIELD_INVENTORYNAME + " = '" + formatLibrary.FormatStringForSave(name) + "'");
                    if (systemDataRows != null)
                    {
                        if (systemDataRows.Length > 0)
                        {
                            systemDataTable = this.SaveData(systemDataTable, systemDataRows[0]);
                        }
                    }
                }
            }
            formatLibrary = null;
            return systemDataTable;
        }

        /// <summary>
        /// Unchanged and Detached rows fall through the switch, and the table comes back as it was;
        /// a null row is ignored too.
        /// </summary>
        private DataTable SaveData(DataTable userDataTable, DataRow systemDataRow)
        {
            if (systemDataRow != null)
            {
                switch (systemDataRow.RowState)
                {
                    case DataRowState.Added:
                        userDataTable = this.Create(userDataTable, systemDataRow);
                        break;
                    case DataRowState.Modified:
                        userDataTable = this.Update(userDataTable, systemDataRow);
                        break;
                    case DataRowState.Deleted:
                        userDataTable = this.Delete(userDataTable, systemDataRow);
                        break;
                }
            }
            return userDataTable;
        }

        private DataTable Create(DataTable userDataTable, DataRow systemDataRow)
        {
            // The change code is the enum member's name in upper case, for example ChangeCode.ADD
            // gives "ADD"; it is forwarded between Create and Update.
            string currentChangeCodeText = Enum.GetName(typeof(UpdateDAO.easySuiteUpdateDAO_Handler.ChangeCode), UpdateDAO.easySuiteUpdateDAO_Handler.ChangeCode.ADD).ToString().ToUpper();
            userDataTable = this.Create(userDataTable, systemDataRow, currentChangeCodeText);
            return userDataTable;
        }

        /// <summary>
        /// Inserts the row unless a record with this id already exists; in that case the row goes
        /// to Update, so a second Create for the same id does not insert a second record.
        /// </summary>
        private DataTable Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            UpdateDAO.easySuiteUpdateDAO_Handler dao = new QuanoLix.easySuite.UpdateDAO.easySuiteUpdateDAO_Handler();
            Controllers.CommonFunctions.CommonFormatFunctions formatLibrary = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();
            // Throws if INVENTORYID is null or not numeric: ToString turns DBNull into an empty
            // string, and Convert rejects it.
            int id = System.Convert.ToInt32(systemDataRow[FIELD_INVENTORYID].ToString());
            // A full SELECT round trip to the database before the write.
            bool alreadyExists = this.Exists(id);
            if (alreadyExists)
            {
                userDataTable = this.Update(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // The values must stay in the same order as the column list. The id goes in
                // unquoted, text values are quoted, and the embedded image and last-updated values
                // only have their single quotes doubled instead of being passed through
                // FormatStringForSave.
                string script =
                dao.SQLSCRIPT_CREATE
                        + TABLE_NAME
                        + " ("
                        + FIELD_INVENTORYID + dao.SQLSCRIPT_FIELDDELIMITER
                        + FIELD_INVENTORYNAME + dao.SQLSCRIPT_FIELDDELIMITER
                        + FIELD_INVENTORYIMAGEFILENAME + dao.SQLSCRIPT_FIELDDELIMITER
                        + FIELD_INVENTORYEMBEDDEDIMAGE + dao.SQLSCRIPT_FIELDDELIMITER
                        + FIELD_INVENTORYLASTUPDATED + dao.SQLSCRIPT_FIELDDELIMITER
                        + FIELD_INVENTORYNOTES + dao.SQLSCRIPT_FIELDDELIMITER
                        + FIELD_INVENTORYSORT
                    + ") "
                    + dao.SQLSCRIPT_VALUES
                    + "("
                        + systemDataRow[FIELD_INVENTORYID].ToString() + dao.SQLSCRIPT_FIELDDELIMITER
                        + "'" + formatLibrary.FormatStringForSave(systemDataRow[FIELD_INVENTORYNAME].ToString()) + "'" + dao.SQLSCRIPT_FIELDDELIMITER
                        + " '" + formatLibrary.FormatStringForSave(systemDataRow[FIELD_INVENTORYIMAGEFILENAME].ToString()) + "'" + dao.SQLSCRIPT_FIELDDELIMITER
                        + " '" + systemDataRow[FIELD_INVENTORYEMBEDDEDIMAGE].ToString().Replace("'", "''") + "'" + dao.SQLSCRIPT_FIELDDELIMITER
                        + " '" + systemDataRow[FIELD_INVENTORYLASTUPDATED].ToString().Replace("'", "''") + "'" + dao.SQLSCRIPT_FIELDDELIMITER
                        + "'" + formatLibrary.FormatStringForSave(systemDataRow[FIELD_INVENTORYNOTES].ToString()) + "'" + dao.SQLSCRIPT_FIELDDELIMITER
                        + " '" + formatLibrary.FormatStringForSave(systemDataRow[FIELD_INVENTORYSORT].ToString()) + "'"
                    + " ) "
                    + dao.SQLSCRIPT_END;
                bool result = dao.ExecuteScript(script, dao.UserConnectionString);
            }
            dao = null;
            formatLibrary = null;
            return userDataTable;
        }

        /// <summary>
        /// Marks the write with ChangeCode.CHANGE and delegates to the three-argument Update.
        /// </summary>
        private DataTable Update(DataTable userDataTable, DataRow systemDataRow)
        {
            string currentChangeCodeText = Enum.GetName(typeof(UpdateDAO.easySuiteUpdateDAO_Handler.ChangeCode), UpdateDAO.easySuiteUpdateDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();
            userDataTable = this.Update(userDataTable, systemDataRow, currentChangeCodeText);
            return userDataTable;
        }

        /// <summary>
        /// Rules: missing and not flagged goes to Create; missing and flagged does nothing; present
        /// and not flagged runs an UPDATE; present and flagged goes to Delete.
        /// </summary>
        private DataTable Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            UpdateDAO.easySuiteUpdateDAO_Handler dao = new QuanoLix.easySuite.UpdateDAO.easySuiteUpdateDAO_Handler();
            Controllers.CommonFunctions.CommonFormatFunctions formatLibrary = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();
            int id = System.Convert.ToInt32(systemDataRow[FIELD_INVENTORYID].ToString());
            bool alreadyExists = this.Exists(id);
            // For loaded rows the flag is false from the SELECT, so it is set only if the caller
            // changed it.
            bool isDeleted = dao.ConvertStringToBoolean(systemDataRow[FIELD_INVENTORYISDELETED].ToString());
            if (!alreadyExists)
            {
                if (!isDeleted)
                {
                    userDataTable = this.Create(userDataTable, systemDataRow, currentChangeCodeText); 
                }
            }
            else
            {
                if (!isDeleted)
                {
                    // INVENTORYID is also set to its own current value, and the WHERE clause uses
                    // the id parsed above.
                    string script = 
                        dao.SQLSCRIPT_UPDATE + TABLE_NAME + " "
                        + dao.SQLSCRIPT_SET 
                        + FIELD_INVENTORYID + " = " + systemDataRow[FIELD_INVENTORYID].ToString() + dao.SQLSCRIPT_FIELDDELIMITER
                        + " " + FIELD_INVENTORYNAME + " = '" + formatLibrary.FormatStringForSave(systemDataRow[FIELD_INVENTORYNAME].ToString()) + "'" + dao.SQLSCRIPT_FIELDDELIMITER
                        + " "+ FIELD_INVENTORYIMAGEFILENAME + " = '" + formatLibrary.FormatStringForSave(systemDataRow[FIELD_INVENTORYIMAGEFILENAME].ToString()) + "'" + dao.SQLSCRIPT_FIELDDELIMITER
                        + " " + FIELD_INVENTORYEMBEDDEDIMAGE + " = '" + systemDataRow[FIELD_INVENTORYEMBEDDEDIMAGE].ToString().Replace("'", "''") + "'" + dao.SQLSCRIPT_FIELDDELIMITER
                        + " " + FIELD_INVENTORYLASTUPDATED + " = '" + systemDataRow[FIELD_INVENTORYLASTUPDATED].ToString().Replace("'", "''") + "'" + dao.SQLSCRIPT_FIELDDELIMITER
                        + " " + FIELD_INVENTORYNOTES + " = '" + formatLibrary.FormatStringForSave(systemDataRow[FIELD_INVENTORYNOTES].ToString()) + "'" + dao.SQLSCRIPT_FIELDDELIMITER
                        + " " + FIELD_INVENTORYSORT + " = '" + formatLibrary.FormatStringForSave(systemDataRow[FIELD_INVENTORYSORT].ToString()) + "' "
                        + dao.SQLSCRIPT_WHERE + FIELD_INVENTORYID + " = " + id.ToString() 
                        + dao.SQLSCRIPT_END;
                    bool result = dao.ExecuteScript(script, dao.UserConnectionString);
                }
                else
                {
                    userDataTable = this.Delete(userDataTable, systemDataRow);
                }
            }
            dao = null;
            formatLibrary = null;
            return userDataTable;
        }

        /// <summary>
        /// Runs a DELETE for this row's INVENTORYID, then removes the inventory's thread rows only
        /// if that DELETE reported success. It returns the table it was given in every case.
        /// </summary>
        private DataTable Delete(DataTable userDataTable, DataRow systemDataRow)
        {
            string currentChangeCodeText = Enum.GetName(typeof(UpdateDAO.easySuiteUpdateDAO_Handler.ChangeCode), UpdateDAO.easySuiteUpdateDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();
            int id = System.Convert.ToInt32(systemDataRow[FIELD_INVENTORYID].ToString());
            UpdateDAO.easySuiteUpdateDAO_Handler dao = new QuanoLix.easySuite.UpdateDAO.easySuiteUpdateDAO_Handler();
            // The id comes from an int conversion, so only a number is placed in the WHERE clause.
            string script = dao.SQLSCRIPT_DELETE + TABLE_NAME + " " + dao.SQLSCRIPT_WHERE + FIELD_INVENTORYID + " = " + id + dao.SQLSCRIPT_END;
            bool result = dao.ExecuteScript(script, dao.UserConnectionString);
            if (result)
            {
                // The thread cleanup runs second, so a failed inventory DELETE leaves the thread
                // rows in place.
                result = this.deleteInventoryThreads(id);
            }
            return userDataTable;
        }

        /// <summary>
        /// DeleteByInventory removes every INVENTORYTHREAD row whose inventory id equals this one
        /// in a single statement, and this returns its result.
        /// </summary>
        private bool deleteInventoryThreads(int inventoryid)
        {
            UserInventoryThreads dao = new UserInventoryThreads();
            bool result = dao.DeleteByInventory(inventoryid);
            dao = null;
            return result;
        }

        /// <summary>
        /// Reads the record with this id straight from the database. It returns null if no table
        /// came back or the table has no INVENTORYID column, and an empty array if no row matched.
        /// </summary>
        public DataRow[] Find(int id)
        {
            UpdateDAO.easySuiteUpdateDAO_Handler dao = new UpdateDAO.easySuiteUpdateDAO_Handler();
            string script = getMainSelectScript();
            DataTable currentDataTable;
            DataRow[] currentDataRows;
            script = script + dao.SQLSCRIPT_WHERE + this.FIELD_INVENTORYID + " = " + id;
            currentDataTable = dao.GetUserDataTable(script, this.TABLE_NAME);
            currentDataRows = null;
            if (currentDataTable != null)
            {
                if (currentDataTable.Columns.Contains(this.FIELD_INVENTORYID))
                {
                    // Filters again in memory on the same id, so the array holds at most the rows
                    // the WHERE clause already returned.
                    currentDataRows = currentDataTable.Select(this.FIELD_INVENTORYID + " = " + id);
                }
            }
            dao = null;
            currentDataTable = null;
            return currentDataRows;
        }

        /// <summary>
        /// True only when Find returned at least one row; a null result and an empty result both
        /// give false.
        /// </summary>
        public bool Exists(int id)
        {
            bool result = false;
            DataRow[] currentDataRows = this.Find(id);
            if (currentDataRows != null && currentDataRows.Length > 0)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// INSERT command for the adapter's batch save. Each parameter takes its value from the
        /// DataTable column named as its source column, and INVENTORYISDELETED is left out.
        /// </summary>
        private System.Data.OleDb.OleDbCommand createInsertCommand()
        {
            string commandText =
                "INSERT INTO " + TABLE_NAME + " ("
                    + this.FIELD_INVENTORYID + ", "
                    + this.FIELD_INVENTORYNAME + ", "
                    + this.FIELD_INVENTORYIMAGEFILENAME + ", "
                    + this.FIELD_INVENTORYEMBEDDEDIMAGE + ", "
                    + this.FIELD_INVENTORYLASTUPDATED + ", "
                    + this.FIELD_INVENTORYNOTES + ", "
                    + this.FIELD_INVENTORYSORT
                    + ") VALUES (?, ?, ?, ?, ?, ?, ?)";
            System.Data.OleDb.OleDbCommand currentCommand = new System.Data.OleDb.OleDbCommand(commandText);
            // OleDb binds parameters by position, not by name, so these Add calls must stay in the
            // same order as the column list.
            currentCommand.Parameters.Add("@" + this.FIELD_INVENTORYID, System.Data.OleDb.OleDbType.Integer, 5, this.FIELD_INVENTORYID);
            currentCommand.Parameters.Add("@" + this.FIELD_INVENTORYNAME, System.Data.OleDb.OleDbType.Char, 255, this.FIELD_INVENTORYNAME);
            currentCommand.Parameters.Add("@" + this.FIELD_INVENTORYIMAGEFILENAME, System.Data.OleDb.OleDbType.Char, 255, this.FIELD_INVENTORYIMAGEFILENAME);
            // The embedded image gets a size of 63999; the other text columns get 255.
            currentCommand.Parameters.Add("@" + this.FIELD_INVENTORYEMBEDDEDIMAGE, System.Data.OleDb.OleDbType.Char, 63999, this.FIELD_INVENTORYEMBEDDEDIMAGE);
            currentCommand.Parameters.Add("@" + this.FIELD_INVENTORYLASTUPDATED, System.Data.OleDb.OleDbType.Char, 255, this.FIELD_INVENTORYLASTUPDATED);
            currentCommand.Parameters.Add("@" + this.FIELD_INVENTORYNOTES, System.Data.OleDb.OleDbType.Char, 255, this.FIELD_INVENTORYNOTES);
            currentCommand.Parameters.Add("@" + this.FIELD_INVENTORYSORT, System.Data.OleDb.OleDbType.Char, 255, this.FIELD_INVENTORYSORT);
            return currentCommand;
        }

        /// <summary>
        /// UPDATE command for the adapter's batch save, keyed on INVENTORYID, which this statement
        /// does not change.
        /// </summary>
        private System.Data.OleDb.OleDbCommand createUpdateCommand()
        {
            string commandText =
                "UPDATE " + TABLE_NAME + " SET "
                    + this.FIELD_INVENTORYNAME + " = ?, "
                    + this.FIELD_INVENTORYIMAGEFILENAME + " = ?, "
                    + this.FIELD_INVENTORYEMBEDDEDIMAGE + " = ?, "
                    + this.FIELD_INVENTORYLASTUPDATED + " = ?, "
                    + this.FIELD_INVENTORYNOTES + " = ?, "
                    + this.FIELD_INVENTORYSORT + " = ? " 
                    + " WHERE " + this.FIELD_INVENTORYID + " = ?";
            System.Data.OleDb.OleDbCommand currentCommand = new System.Data.OleDb.OleDbCommand(commandText);
            currentCommand.Parameters.Add("@" + this.FIELD_INVENTORYNAME, System.Data.OleDb.OleDbType.Char, 255, this.FIELD_INVENTORYNAME);
            currentCommand.Parameters.Add("@" + this.FIELD_INVENTORYIMAGEFILENAME, System.Data.OleDb.OleDbType.Char, 255, this.FIELD_INVENTORYIMAGEFILENAME);
            currentCommand.Parameters.Add("@" + this.FIELD_INVENTORYEMBEDDEDIMAGE, System.Data.OleDb.OleDbType.Char, 63999, this.FIELD_INVENTORYEMBEDDEDIMAGE);
            currentCommand.Parameters.Add("@" + this.FIELD_INVENTORYLASTUPDATED, System.Data.OleDb.OleDbType.Char, 255, this.FIELD_INVENTORYLASTUPDATED);
            currentCommand.Parameters.Add("@" + this.FIELD_INVENTORYNOTES, System.Data.OleDb.OleDbType.Char, 255, this.FIELD_INVENTORYNOTES);
            currentCommand.Parameters.Add("@" + this.FIELD_INVENTORYSORT, System.Data.OleDb.OleDbType.Char, 255, this.FIELD_INVENTORYSORT);
            // INVENTORYID is added last because its placeholder is the last one, in the WHERE
            // clause; moving it earlier would shift every value by one column.
            currentCommand.Parameters.Add("@" + this.FIELD_INVENTORYID, System.Data.OleDb.OleDbType.Integer, 5, this.FIELD_INVENTORYID);
            return currentCommand;
        }

        /// <summary>
        /// DELETE command for the adapter's batch save, with a single positional parameter taken
        /// from the row's INVENTORYID column.
        /// </summary>
        private System.Data.OleDb.OleDbCommand createDeleteCommand()
        {
            string commandText = "DELETE FROM " + TABLE_NAME + " WHERE " + this.FIELD_INVENTORYID + " = ?";
            System.Data.OleDb.OleDbCommand currentCommand = new System.Data.OleDb.OleDbCommand(commandText);
            currentCommand.Parameters.Add("@" + this.FIELD_INVENTORYID, System.Data.OleDb.OleDbType.Integer, 5, this.FIELD_INVENTORYID);
            return currentCommand;
        }
    }
}
