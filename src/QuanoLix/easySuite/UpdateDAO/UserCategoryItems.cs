/*
 * Keeps a user-side CATEGORYITEM table in step with an in-memory DataTable of category items.
 * Load, its overloads and LoadByCategory start from getMainSelectScript, sometimes add a WHERE
 * filter, and pass the fetched rows with the system table to the handler's LoadUserData. Saving
 * runs each chosen system row through SaveData, which sends Added, Modified and Deleted rows to
 * Create, Update and Delete. Those call one another after Exists re-queries the user store, and
 * each issues one script built from the handler's CREATE or UPDATE fragments. Integer columns are
 * rendered by FormatNumberForScript and text columns by FormatStringForSave, while saveSucceeded
 * gathers write failures across one Save(DataTable) call.
 */
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.UpdateDAO
{
    public class UserCategoryItems
    {
        public System.Data.DataTable currentDataTable = null;

        /// <summary>
        /// Starts true, is reset to true at the top of Save(DataTable), and is set false by Create
        /// or Update when ExecuteScript fails. The single-row Save overloads neither reset it nor
        /// return it.
        /// </summary>
        private bool saveSucceeded = true;

        /// <summary>
        /// These names are pasted verbatim into concatenated SQL and DataTable filters, so each
        /// must match the user database's schema exactly.
        /// </summary>
        public readonly string TABLE_NAME = "CATEGORYITEM";
        public readonly string PLURAL_TABLE_NAME = "CATEGORYITEMS";
        public readonly string CATEGORY_TABLE_NAME = "CATEGORY";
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

        public UserCategoryItems()
        {
        }
        
        //Load Methods--------------------------------------------------------------
        
        public System.Data.DataTable Load(System.Data.DataTable systemDataTable)
        {
            // Fetches every CATEGORYITEM row and hands both tables to LoadUserData with the key
            // and deleted-flag column names. The caller gets whatever table LoadUserData returns.
            easySuiteUpdateDAO_Handler easySuiteUpdateDAO_Handler = new easySuiteUpdateDAO_Handler();

            string currentSQLScript = getMainSelectScript();

            System.Data.DataTable userDataTable = easySuiteUpdateDAO_Handler.GetUserDataTable(currentSQLScript, TABLE_NAME);
            systemDataTable = easySuiteUpdateDAO_Handler.LoadUserData(systemDataTable, userDataTable, FIELD_CATEGORYITEMID, FIELD_CATEGORYITEMISDELETED);

            easySuiteUpdateDAO_Handler = null;
            userDataTable = null;

            return systemDataTable;
        }

        public System.Data.DataTable Load(System.Data.DataTable systemDataTable, int id)
        {
            easySuiteUpdateDAO_Handler easySuiteUpdateDAO_Handler = new easySuiteUpdateDAO_Handler();

            string currentSQLScript = getMainSelectScript();

            // The id is appended unquoted, for example CATEGORYITEMID = 7. The same id is then
            // passed on to LoadUserData.
            currentSQLScript = currentSQLScript + easySuiteUpdateDAO_Handler.SQLSCRIPT_WHERE + FIELD_CATEGORYITEMID + 
                " = " + id;

            System.Data.DataTable userDataTable = easySuiteUpdateDAO_Handler.GetUserDataTable(currentSQLScript, TABLE_NAME);
            systemDataTable = easySuiteUpdateDAO_Handler.LoadUserData(systemDataTable, userDataTable, FIELD_CATEGORYITEMID, FIELD_CATEGORYITEMISDELETED, id);

            easySuiteUpdateDAO_Handler = null;
            userDataTable = null;

            return systemDataTable;
        }

        public System.Data.DataTable Load(System.Data.DataTable systemDataTable, string name)
        {
            easySuiteUpdateDAO_Handler easySuiteUpdateDAO_Handler = new easySuiteUpdateDAO_Handler();
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

            string currentSQLScript = getMainSelectScript();

            // Matches on CATEGORYITEMNAME, the same column Save(string) uses. The name is passed
            // through FormatStringForSave inside quotes for the SQL, but handed to LoadUserData
            // unchanged.
            currentSQLScript = currentSQLScript + easySuiteUpdateDAO_Handler.SQLSCRIPT_WHERE + FIELD_CATEGORYITEMNAME + 
                " = '" + commonFormatFunctions.FormatStringForSave(name) + "'";

            System.Data.DataTable userDataTable = easySuiteUpdateDAO_Handler.GetUserDataTable(currentSQLScript, TABLE_NAME);
            systemDataTable = easySuiteUpdateDAO_Handler.LoadUserData(systemDataTable, userDataTable, FIELD_CATEGORYITEMID, FIELD_CATEGORYITEMNAME, FIELD_CATEGORYITEMISDELETED, name);

            easySuiteUpdateDAO_Handler = null;
            userDataTable = null;
            commonFormatFunctions = null;

            return systemDataTable;
        }

        public System.Data.DataTable LoadByCategory(System.Data.DataTable systemDataTable, int categoryid)
        {
            easySuiteUpdateDAO_Handler easySuiteUpdateDAO_Handler = new easySuiteUpdateDAO_Handler();

            string currentSQLScript = getMainSelectScript();

            // Filters on CATEGORYITEMCATEGORYID. It then calls the same LoadUserData overload as
            // Load(int), with categoryid in the position where Load(int) passes the item ID.
            currentSQLScript = currentSQLScript + easySuiteUpdateDAO_Handler.SQLSCRIPT_WHERE + FIELD_CATEGORYITEMCATEGORYID + " = " + categoryid;

            System.Data.DataTable userDataTable = easySuiteUpdateDAO_Handler.GetUserDataTable(currentSQLScript, TABLE_NAME);
            systemDataTable = easySuiteUpdateDAO_Handler.LoadUserData(systemDataTable, userDataTable, FIELD_CATEGORYITEMID, FIELD_CATEGORYITEMISDELETED, categoryid);

            easySuiteUpdateDAO_Handler = null;
            userDataTable = null;

            return systemDataTable;
        }

        private string getMainSelectScript()
        {
            easySuiteUpdateDAO_Handler easySuiteUpdateDAO_Handler = new easySuiteUpdateDAO_Handler();

            // Builds the shared SELECT of ten columns from CATEGORYITEM, ending with a space so a
            // WHERE clause can be appended directly. CHANGECODE alone is qualified by the table
            // name through the handler's table delimiter.
            string sqlScript = easySuiteUpdateDAO_Handler.SQLSCRIPT_SELECT
                + FIELD_CATEGORYITEMID + easySuiteUpdateDAO_Handler.SQLSCRIPT_FIELDDELIMITER
                + FIELD_CATEGORYITEMCATEGORYID + easySuiteUpdateDAO_Handler.SQLSCRIPT_FIELDDELIMITER
                + FIELD_CATEGORYITEMNAME + easySuiteUpdateDAO_Handler.SQLSCRIPT_FIELDDELIMITER
                + FIELD_CATEGORYITEMDESCRIPTION + easySuiteUpdateDAO_Handler.SQLSCRIPT_FIELDDELIMITER
                + FIELD_CATEGORYITEMPARENTID + easySuiteUpdateDAO_Handler.SQLSCRIPT_FIELDDELIMITER
                + FIELD_CATEGORYITEMLASTUPDATED + easySuiteUpdateDAO_Handler.SQLSCRIPT_FIELDDELIMITER
                + FIELD_CATEGORYITEMIMAGEFILENAME + easySuiteUpdateDAO_Handler.SQLSCRIPT_FIELDDELIMITER
                + FIELD_CATEGORYITEMEMBEDDEDIMAGE + easySuiteUpdateDAO_Handler.SQLSCRIPT_FIELDDELIMITER
                + FIELD_CATEGORYITEMISDELETED + easySuiteUpdateDAO_Handler.SQLSCRIPT_FIELDDELIMITER
                + TABLE_NAME + easySuiteUpdateDAO_Handler.SQLSCRIPT_TABLEDELIMITER + FIELD_CHANGECODE + " "
                + easySuiteUpdateDAO_Handler.SQLSCRIPT_FROM + TABLE_NAME + " ";

            easySuiteUpdateDAO_Handler = null;

            return sqlScript;
        }
        
        //Save Methods--------------------------------------------------------------
        
        public bool Save(System.Data.DataTable systemDataTable)
        {
            // Clearing the failure flag first makes the result reflect only the writes of this
            // call.
            saveSucceeded = true;
            easySuiteUpdateDAO_Handler easySuiteUpdateDAO_Handler = new easySuiteUpdateDAO_Handler();

            string currentSQLScript = getMainSelectScript();

            System.Data.DataTable userDataTable = easySuiteUpdateDAO_Handler.GetUserDataTable(currentSQLScript, TABLE_NAME);

            if (systemDataTable != null)
            {
                // Walks every system row, and SaveData ignores unchanged ones. Returns false if
                // any Create or Update write failed during this call. A null system table writes
                // nothing and returns true.
                foreach (System.Data.DataRow currentDataRow in systemDataTable.Rows)
                {
                    userDataTable = SaveData(userDataTable, currentDataRow);
                }
            }
            // AcceptChanges applies to the table fetched from the user store, not to the system
            // table. The system rows therefore keep their Added, Modified or Deleted states after
            // saving. This line expects GetUserDataTable to have returned a table, even when
            // systemDataTable is null.
            userDataTable.AcceptChanges();

            easySuiteUpdateDAO_Handler = null;
            userDataTable = null;

            return saveSucceeded;
        }

        public System.Data.DataTable Save(System.Data.DataTable systemDataTable, int id)
        {
            easySuiteUpdateDAO_Handler easySuiteUpdateDAO_Handler = new easySuiteUpdateDAO_Handler();

            string currentSQLScript = getMainSelectScript();

            // Only the matching user row is fetched. The system row is still chosen by the
            // in-memory Select below.
            currentSQLScript = currentSQLScript + easySuiteUpdateDAO_Handler.SQLSCRIPT_WHERE + FIELD_CATEGORYITEMID + " = " + id;

            System.Data.DataTable userDataTable = easySuiteUpdateDAO_Handler.GetUserDataTable(currentSQLScript, TABLE_NAME);

            if (systemDataTable != null)
            {
                // The column check stops DataTable.Select from throwing on a table that lacks the
                // ID column. Only the first matching row is saved. Write failures land in
                // saveSucceeded but are not returned, and the system table is handed back without
                // accepting changes.
                if (systemDataTable.Columns.Contains(FIELD_CATEGORYITEMID))
                {
                    System.Data.DataRow[] dataRowArray = systemDataTable.Select(FIELD_CATEGORYITEMID + " = " + id);
                    if (dataRowArray != null)
                    {
                        if (dataRowArray.Length > 0)
                        {
                            userDataTable = SaveData(userDataTable, dataRowArray[0]);
                        }
                    }
                }
            }

            easySuiteUpdateDAO_Handler = null;
            userDataTable = null;

            return systemDataTable;
        }

        public System.Data.DataTable Save(System.Data.DataTable systemDataTable, string name)
        {
            easySuiteUpdateDAO_Handler easySuiteUpdateDAO_Handler = new easySuiteUpdateDAO_Handler();
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

            string currentSQLScript = getMainSelectScript();

            // Both the SQL text and the in-memory filter below quote the name after passing it
            // through FormatStringForSave.
            currentSQLScript = currentSQLScript + easySuiteUpdateDAO_Handler.SQLSCRIPT_WHERE + FIELD_CATEGORYITEMNAME + " = '" + commonFormatFunctions.FormatStringForSave(name) + "'";

            System.Data.DataTable userDataTable = easySuiteUpdateDAO_Handler.GetUserDataTable(currentSQLScript, TABLE_NAME);

            if (systemDataTable != null)
            {
                if (systemDataTable.Columns.Contains(FIELD_CATEGORYITEMID))
                {
                    System.Data.DataRow[] dataRowArray = systemDataTable.Select(FIELD_CATEGORYITEMNAME + " = '" + commonFormatFunctions.FormatStringForSave(name) + "'");
                    if (dataRowArray != null)
                    {
                        if (dataRowArray.Length > 0)
                        {
                            // Only the first system row with that name is saved, even if several
                            // share it.
                            userDataTable = SaveData(userDataTable, dataRowArray[0]);
                        }
                    }
                }
            }

            easySuiteUpdateDAO_Handler = null;
            userDataTable = null;

            return systemDataTable;
        }

        private System.Data.DataTable SaveData(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow)
        {
            // Unchanged and Detached rows fall through the switch, so only rows with pending
            // changes cause a database write.
            switch (systemDataRow.RowState)
            {
                case System.Data.DataRowState.Added:
                    userDataTable = Create(userDataTable, systemDataRow);
                    break;

                case System.Data.DataRowState.Modified:
                    userDataTable = Update(userDataTable, systemDataRow);
                    break;

                case System.Data.DataRowState.Deleted:
                    userDataTable = Delete(userDataTable, systemDataRow);
                    break;
            }

            return userDataTable;
        }

        //Private SQL Methods----------------------------------------------------------
        //Create------------------------------------------------------------------------

        private System.Data.DataTable Create(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow)
        {
            // Enum.GetName yields the member name, so the code text is ADD. Update and Delete
            // derive CHANGE and DELETE the same way.
            string currentChangeCodeText = System.Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode), easySuiteUpdateDAO_Handler.ChangeCode.ADD).ToString().ToUpper();

            userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);

            return userDataTable;
        }

        private System.Data.DataTable Create(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow, string currentChangeCodeText)
        {
            // The ID goes through ToString and Convert.ToInt32, which throws for DBNull or
            // non-integer text.
            int id = System.Convert.ToInt32(systemDataRow[FIELD_CATEGORYITEMID].ToString());

            easySuiteUpdateDAO_Handler easySuiteUpdateDAO_Handler = new easySuiteUpdateDAO_Handler();
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

            // An ID already present in the user store sends the row to Update with the same change
            // code instead of inserting it again.
            bool isThere = Exists(id);

            if (isThere == true)
            {
                userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // The flag is written as a bare true or false literal based on
                // ConvertStringToBoolean of the cell text. Unlike the integer columns, it never
                // becomes NULL.
                string isDeletedValue = "false";
                bool isDeleted = easySuiteUpdateDAO_Handler.ConvertStringToBoolean(systemDataRow[FIELD_CATEGORYITEMISDELETED].ToString());
                if (isDeleted == true)
                {
                    isDeletedValue = "true";
                }

                // Ten columns and ten values must stay in matching order. Integer columns go
                // through FormatNumberForScript, so a DBNull parent ID is written as NULL.
                // LASTUPDATED and the image columns are quoted ToString text, so if LASTUPDATED
                // holds a DateTime, its current-culture text is what gets stored.
                string sqlScript = easySuiteUpdateDAO_Handler.SQLSCRIPT_CREATE + TABLE_NAME + " (" 
                    + FIELD_CATEGORYITEMID + easySuiteUpdateDAO_Handler.SQLSCRIPT_FIELDDELIMITER
                    + FIELD_CATEGORYITEMCATEGORYID + easySuiteUpdateDAO_Handler.SQLSCRIPT_FIELDDELIMITER
                    + FIELD_CATEGORYITEMNAME + easySuiteUpdateDAO_Handler.SQLSCRIPT_FIELDDELIMITER
                     + FIELD_CATEGORYITEMDESCRIPTION + easySuiteUpdateDAO_Handler.SQLSCRIPT_FIELDDELIMITER
                     + FIELD_CATEGORYITEMPARENTID + easySuiteUpdateDAO_Handler.SQLSCRIPT_FIELDDELIMITER
                     + FIELD_CATEGORYITEMLASTUPDATED + easySuiteUpdateDAO_Handler.SQLSCRIPT_FIELDDELIMITER
                     + FIELD_CATEGORYITEMIMAGEFILENAME + easySuiteUpdateDAO_Handler.SQLSCRIPT_FIELDDELIMITER
                     + FIELD_CATEGORYITEMEMBEDDEDIMAGE + easySuiteUpdateDAO_Handler.SQLSCRIPT_FIELDDELIMITER
                    + FIELD_CATEGORYITEMISDELETED + easySuiteUpdateDAO_Handler.SQLSCRIPT_FIELDDELIMITER
                    + FIELD_CHANGECODE + ") " + easySuiteUpdateDAO_Handler.SQLSCRIPT_VALUES
                     + "(" + FormatNumberForScript(systemDataRow[FIELD_CATEGORYITEMID]) + easySuiteUpdateDAO_Handler.SQLSCRIPT_FIELDDELIMITER
                     + FormatNumberForScript(systemDataRow[FIELD_CATEGORYITEMCATEGORYID]) + easySuiteUpdateDAO_Handler.SQLSCRIPT_FIELDDELIMITER 
                     + "'" + commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_CATEGORYITEMNAME].ToString()) + "'" + easySuiteUpdateDAO_Handler.SQLSCRIPT_FIELDDELIMITER
                     + " '" + commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_CATEGORYITEMDESCRIPTION].ToString()) + "'" + easySuiteUpdateDAO_Handler.SQLSCRIPT_FIELDDELIMITER
                     + " " + FormatNumberForScript(systemDataRow[FIELD_CATEGORYITEMPARENTID]) + easySuiteUpdateDAO_Handler.SQLSCRIPT_FIELDDELIMITER
                     + "'" + commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_CATEGORYITEMLASTUPDATED].ToString()) + "'" + easySuiteUpdateDAO_Handler.SQLSCRIPT_FIELDDELIMITER
                     + "'" + commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_CATEGORYITEMIMAGEFILENAME].ToString()) + "'" + easySuiteUpdateDAO_Handler.SQLSCRIPT_FIELDDELIMITER
                     + " '" + commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_CATEGORYITEMEMBEDDEDIMAGE].ToString()) + "'" + easySuiteUpdateDAO_Handler.SQLSCRIPT_FIELDDELIMITER
                     + " " + isDeletedValue + easySuiteUpdateDAO_Handler.SQLSCRIPT_FIELDDELIMITER
                     + "'" + currentChangeCodeText + "') " + easySuiteUpdateDAO_Handler.SQLSCRIPT_END;

                bool scriptResult = easySuiteUpdateDAO_Handler.ExecuteScript(sqlScript, easySuiteUpdateDAO_Handler.UserConnectionString);
                // A failed insert only clears saveSucceeded; the remaining rows are still
                // processed.
                if (scriptResult == false) saveSucceeded = false;
            }

            easySuiteUpdateDAO_Handler = null;
            commonFormatFunctions = null;

            return userDataTable;
        }

        //Update------------------------------------------------------------------------

        private System.Data.DataTable Update(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow)
        {
            string currentChangeCodeText = System.Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode), easySuiteUpdateDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();

            userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);

            return userDataTable;
        }

        private System.Data.DataTable Update(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow, string currentChangeCodeText)
        {
            // Mirrors Create: an ID missing from the user store is inserted instead, keeping the
            // change code that was passed in.
            int id = System.Convert.ToInt32(systemDataRow[FIELD_CATEGORYITEMID].ToString());

            easySuiteUpdateDAO_Handler easySuiteUpdateDAO_Handler = new easySuiteUpdateDAO_Handler();
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

            bool isThere = Exists(id);

            if (isThere == false)
            {
                userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                string isDeletedValue = "false";
                bool isDeleted = easySuiteUpdateDAO_Handler.ConvertStringToBoolean(systemDataRow[FIELD_CATEGORYITEMISDELETED].ToString());
                // A set deleted flag always writes CHANGE, whatever was passed. So a Delete of an
                // item already in the user store records CHANGE, and DELETE is stored only when
                // Delete has to insert.
                if (isDeleted == true)
                {
                    isDeletedValue = "true";
                    //Override requested change code.
                    currentChangeCodeText = System.Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode), easySuiteUpdateDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();
                }

                // Rewrites every column, including the ID, from the row. The WHERE clause uses id
                // parsed from the same cell, for example CATEGORYITEMID = 7.
                string sqlScript = easySuiteUpdateDAO_Handler.SQLSCRIPT_UPDATE + TABLE_NAME + " " + easySuiteUpdateDAO_Handler.SQLSCRIPT_SET
                    + FIELD_CATEGORYITEMID + " = " + FormatNumberForScript(systemDataRow[FIELD_CATEGORYITEMID]) + easySuiteUpdateDAO_Handler.SQLSCRIPT_FIELDDELIMITER + " "
                    + FIELD_CATEGORYITEMCATEGORYID + " = " + FormatNumberForScript(systemDataRow[FIELD_CATEGORYITEMCATEGORYID]) + easySuiteUpdateDAO_Handler.SQLSCRIPT_FIELDDELIMITER + " "
                    + FIELD_CATEGORYITEMNAME + " = '" + commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_CATEGORYITEMNAME].ToString()) + "'" + easySuiteUpdateDAO_Handler.SQLSCRIPT_FIELDDELIMITER + " "
                    + FIELD_CATEGORYITEMDESCRIPTION + " = '" + commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_CATEGORYITEMDESCRIPTION].ToString()) + "'" + easySuiteUpdateDAO_Handler.SQLSCRIPT_FIELDDELIMITER + " "
                    + FIELD_CATEGORYITEMPARENTID + " = " + FormatNumberForScript(systemDataRow[FIELD_CATEGORYITEMPARENTID]) + easySuiteUpdateDAO_Handler.SQLSCRIPT_FIELDDELIMITER + " "
                    + FIELD_CATEGORYITEMLASTUPDATED + " = '" + commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_CATEGORYITEMLASTUPDATED].ToString()) + "'" + easySuiteUpdateDAO_Handler.SQLSCRIPT_FIELDDELIMITER + " "
                    + FIELD_CATEGORYITEMIMAGEFILENAME + " = '" + commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_CATEGORYITEMIMAGEFILENAME].ToString()) + "'" + easySuiteUpdateDAO_Handler.SQLSCRIPT_FIELDDELIMITER + " "
                    + FIELD_CATEGORYITEMEMBEDDEDIMAGE + " = '" + commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_CATEGORYITEMEMBEDDEDIMAGE].ToString()) + "'" + easySuiteUpdateDAO_Handler.SQLSCRIPT_FIELDDELIMITER + " "
                    + FIELD_CATEGORYITEMISDELETED + " = " + isDeletedValue + easySuiteUpdateDAO_Handler.SQLSCRIPT_FIELDDELIMITER + " "
                    + FIELD_CHANGECODE + " = '" + currentChangeCodeText + "' "
                    + easySuiteUpdateDAO_Handler.SQLSCRIPT_WHERE + FIELD_CATEGORYITEMID + " = " + id + easySuiteUpdateDAO_Handler.SQLSCRIPT_END;

                bool scriptResult = easySuiteUpdateDAO_Handler.ExecuteScript(sqlScript, easySuiteUpdateDAO_Handler.UserConnectionString);
                if (scriptResult == false) saveSucceeded = false;
            }

            easySuiteUpdateDAO_Handler = null;
            commonFormatFunctions = null;

            return userDataTable;
        }

        //Delete------------------------------------------------------------------------

        private System.Data.DataTable Delete(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow)
        {
            string currentChangeCodeText = System.Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode), easySuiteUpdateDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();

            // RejectChanges returns a Deleted row to its original values and state, so the ID can
            // be read from the normal row version afterwards. Reading the current value of a
            // Deleted row would throw.
            systemDataRow.RejectChanges();
            int id = System.Convert.ToInt32(systemDataRow[FIELD_CATEGORYITEMID].ToString());

            // Setting the flag marks the row Modified, and the write keeps the item in the user
            // store as a flagged row. The row is not marked deleted again, so after Save it
            // remains in the system table, Modified, with the flag set.
            systemDataRow[FIELD_CATEGORYITEMISDELETED] = true;

            bool isThere = Exists(id);

            if (isThere == false)
            {
                userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
            }

            return userDataTable;
        }
        
        //Reusable SQL Methods--------------------------------------------------------

        private string FormatNumberForScript(object value)
        {
            // Null and DBNull become the SQL literal NULL, so an empty parent ID is stored as NULL
            // rather than zero.
            if (value == null || value == System.DBNull.Value)
            {
                return "NULL";
            }

            // Convert.ToInt64 rounds fractional values to the nearest even integer, so 2.5 gives 2
            // and 3.5 gives 4. Invariant culture keeps digit grouping and signs
            // culture-independent, and non-numeric text throws a FormatException.
            return System.Convert.ToInt64(value, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Runs the ID query against the user store and re-filters the result in memory. Returns
        /// null when the handler gives no table or the table lacks the ID column; otherwise it
        /// returns an array, which is empty when nothing matches.
        /// </summary>
        public System.Data.DataRow[] Find(int id)
        {
            easySuiteUpdateDAO_Handler easySuiteUpdateDAO_Handler = new easySuiteUpdateDAO_Handler();

            string currentSQLScript = getMainSelectScript();

            currentSQLScript = currentSQLScript + easySuiteUpdateDAO_Handler.SQLSCRIPT_WHERE + FIELD_CATEGORYITEMID + " = " + id;

            System.Data.DataTable userDataTable = easySuiteUpdateDAO_Handler.GetUserDataTable(currentSQLScript, TABLE_NAME);

            System.Data.DataRow[] dataRowArray = null;

            if (userDataTable != null)
            {
                if (userDataTable.Columns.Contains(FIELD_CATEGORYITEMID))
                {
                    dataRowArray = userDataTable.Select(FIELD_CATEGORYITEMID + " = " + id);
                }
            }

            easySuiteUpdateDAO_Handler = null;
            userDataTable = null;

            return dataRowArray;
        }

        /// <summary>
        /// True when Find returns at least one row. Each call is a fresh database query, made once
        /// per row by Create, Update and Delete.
        /// </summary>
        public bool Exists(int id)
        {
            bool isThere = false;

            System.Data.DataRow[] dataRowArray = Find(id);

            if (dataRowArray.Length > 0)
            {
                isThere = true;
            }

            return isThere;
        }
    }
}
