/*
 * Reads and edits rows of the TRIAL table through a DataTable kept in the public field
 * currentDataTable, which every method shares. Load builds a select script from the column-name
 * constants, fetches the rows through easySuiteUpdateDAO_Handler and stores the table, while Find
 * and FindByModule load it on demand when it is still null. Add and Change edit rows in memory,
 * and Save hands the table to UserTrials. The overloads taking a DataTable first replace
 * currentDataTable, so they change which table all later calls work on.
 */
using System;
using System.Data;

namespace QuanoLix.easySuite.UpdateDAO
{
    /// <summary>
    /// Summary description for Trials.
    /// </summary>
    public class Trials
    {
        #region Properties
        /// <summary>
        /// Shared working table that stays null until a Load or a DataTable overload sets it, and
        /// each of those replaces it.
        /// </summary>
        public DataTable currentDataTable;

        /// <summary>
        /// Used both as the FROM target in the select script and as the name given to every loaded
        /// table.
        /// </summary>
        public readonly string TABLE_NAME = "TRIAL";
        public readonly string PLURAL_TABLE_NAME = "TRIALS";

        /// <summary>
        /// These column names are used in the select script, in Select filters and as row indexers,
        /// so they must match the database columns.
        /// </summary>
        public readonly string FIELD_TRIALID = "TRIALID";
        public readonly string FIELD_TRIALMODULEID = "TRIALMODULEID";
        public readonly string FIELD_TRIALDAYSLEFT = "TRIALDAYSLEFT";
        public readonly string FIELD_TRIALISEXPIRED = "TRIALISEXPIRED";
        public readonly string FIELD_TRIALFILENAME = "TRIALFILENAME";
        public readonly string FIELD_TRIALEXTENDED = "TRIALEXTENDED";
        public readonly string FIELD_TRIALISDELETED = "TRIALISDELETED";
        #endregion Properties

        #region Standard public Methods and Functions

        #region Load
        /// <summary>
        /// Loads Trial table. 
        /// Assigns to currentDataTable.
        /// </summary>
        /// <returns></returns>
        public DataTable Load()
        {
            // A new handler is made on each call, and the script has no WHERE clause, so every row
            // of TRIAL is fetched.
            easySuiteUpdateDAO_Handler UserUpdateDAOHandler = new easySuiteUpdateDAO_Handler();
            string SQLScript = getMainSelectScript();
            DataTable utilityDataTable = UserUpdateDAOHandler.GetUserDataTable(SQLScript, TABLE_NAME);
            // The name is set after fetching, so the stored table is called TRIAL whatever name
            // the handler gave it.
            utilityDataTable.TableName = TABLE_NAME;
            this.currentDataTable = utilityDataTable;
            // AcceptChanges marks every loaded row Unchanged, so only edits made after loading
            // show up as pending changes.
            this.currentDataTable.AcceptChanges();

            UserUpdateDAOHandler = null;
            return utilityDataTable;
        }
        /// <summary>
        /// Loads Trial table. 
        /// Assigns to the parameter.
        /// </summary>
        /// <param name="id">ID value in whereClause.</param>
        /// <returns></returns>
        public DataTable Load(
            int id)
        {
            easySuiteUpdateDAO_Handler UserUpdateDAOHandler = new easySuiteUpdateDAO_Handler();
            string SQLScript = getMainSelectScript();
            // Appends the handler's WHERE text and the ID filter; for id 5 the script ends with
            // TRIALID = 5 after the main select.
            SQLScript += UserUpdateDAOHandler.SQLSCRIPT_WHERE +
                FIELD_TRIALID+ " = " + id;
            DataTable utilityDataTable = UserUpdateDAOHandler.GetUserDataTable(SQLScript, TABLE_NAME);
            utilityDataTable.TableName = TABLE_NAME;

            // The filtered result replaces currentDataTable, so later Find, Add and Change calls
            // work on that result only.
            this.currentDataTable = utilityDataTable;
            this.currentDataTable.AcceptChanges();
            UserUpdateDAOHandler = null;
            return utilityDataTable;
        }
        /// <summary>
        /// Gets Trials by Module. 
        /// Assigns to currentDataTable.
        /// </summary>
        /// <returns></returns>
        public DataTable LoadByModule()
        {
            easySuiteUpdateDAO_Handler UserUpdateDAOHandler = new easySuiteUpdateDAO_Handler();
            // Uses the same unfiltered script as Load(), so the result holds every trial row.
            string SQLScript = getMainSelectScript();
            DataTable utilityDataTable = UserUpdateDAOHandler.GetUserDataTable(SQLScript, TABLE_NAME);
            utilityDataTable.TableName = TABLE_NAME;
            this.currentDataTable = utilityDataTable;
            this.currentDataTable.AcceptChanges();

            UserUpdateDAOHandler = null;
            return utilityDataTable;
        }
        private string getMainSelectScript()
        {
            easySuiteUpdateDAO_Handler UserUpdateDAOHandler = new easySuiteUpdateDAO_Handler();
            // Concatenates the select prefix, the seven column names joined by the handler's field
            // delimiter, then a space, the FROM text and the table name with a trailing space, so
            // Load(int) can append a WHERE clause directly.
            string SQLScript =
                UserUpdateDAOHandler.SQLSCRIPT_SELECT +
                FIELD_TRIALID +
                UserUpdateDAOHandler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_TRIALMODULEID +
                UserUpdateDAOHandler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_TRIALDAYSLEFT +
                UserUpdateDAOHandler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_TRIALISEXPIRED +
                UserUpdateDAOHandler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_TRIALFILENAME +
                UserUpdateDAOHandler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_TRIALEXTENDED +
                UserUpdateDAOHandler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_TRIALISDELETED +
                " " + UserUpdateDAOHandler.SQLSCRIPT_FROM +
                TABLE_NAME + " ";


            UserUpdateDAOHandler = null;
            return SQLScript;
        }
        #endregion Load

        #region Save
        /// <summary>
        /// Saves data to database. use after making changes to 
        /// currentDataTable.
        /// </summary>
        /// <returns></returns>
        public bool Save()
        {
            bool success = false;

            // Success is whatever UserTrials.Save returns for currentDataTable, which is still
            // null if nothing was loaded or assigned.
            UserTrials userTrials = new UserTrials();
            success = userTrials.Save(currentDataTable);

            userTrials = null;
            return success;
        }
        /// <summary>
        /// Saves the passed data to database. Sets 
        /// currentDataTable to the passed dataTable.
        /// </summary>
        /// <param name="dataTable">DataTable to assign to 
        /// current.</param>
        /// <returns></returns>
        public bool Save(DataTable dataTable)
        {
            bool success = false;

            // Because the table is assigned first, the passed table stays current after the save.
            currentDataTable = dataTable;
            success = Save();

            return success;
        }
        #endregion Save

        #region Add
        public bool Add(DataTable dataTable,
            int trialmoduleid,
            int trialdaysleft,
            bool trialisexpired,
            String trialfile,
            bool trialextended)
        {
            bool success = false;

            // The passed table becomes currentDataTable before the row is built, so GetNextID
            // scans it and later calls keep using it.
            currentDataTable = dataTable;
            success = Add(trialmoduleid, trialdaysleft,
            trialisexpired, trialfile, trialextended);

            return success;
        }
        public bool Add(
            int trialmoduleid,
            int trialdaysleft,
            bool trialisexpired,
            String trialfile,
            bool trialextended)
        {
            bool success = false;

            // With no current table the method returns false, and unlike Find it does not load
            // one.
            if (currentDataTable != null)
            {
                DataRow newRow = currentDataTable.NewRow();

                // Each column is filled only if the table has it, so a table with a subset of the
                // columns still gets a row; TRIALID comes from GetNextID, so existing IDs 3 and 7
                // give 8.
                if (currentDataTable.Columns.Contains(FIELD_TRIALID))
                { newRow[FIELD_TRIALID] = GetNextID(currentDataTable); }
                if (currentDataTable.Columns.Contains(FIELD_TRIALMODULEID))
                { newRow[FIELD_TRIALMODULEID] = trialmoduleid; }
                if (currentDataTable.Columns.Contains(FIELD_TRIALDAYSLEFT))
                { newRow[FIELD_TRIALDAYSLEFT] = trialdaysleft; }
                if (currentDataTable.Columns.Contains(FIELD_TRIALISEXPIRED))
                { newRow[FIELD_TRIALISEXPIRED] = trialisexpired; }
                if (currentDataTable.Columns.Contains(FIELD_TRIALFILENAME))
                { newRow[FIELD_TRIALFILENAME] = trialfile; }
                if (currentDataTable.Columns.Contains(FIELD_TRIALEXTENDED))
                { newRow[FIELD_TRIALEXTENDED] = trialextended; }

                // Rows.Add can throw, for instance on a constraint violation, and the exception is
                // swallowed so false is returned and the table keeps no new row; a row that is
                // added exists only in memory until Save runs.
                try
                {
                    currentDataTable.Rows.Add(newRow);
                    success = true;
                }
                catch (Exception)
                {
                    success = false;
                }
            }
            return success;
        }
        #endregion Add

        #region Change
        public bool Change(
            DataTable dataTable,
            int trialid,
            int trialmoduleid,
            int trialdaysleft,
            bool trialisexpired,
            String trialfile,
            bool trialextended)
        {
            bool success = false;

            currentDataTable = dataTable;
            success = Change(trialid,
            trialmoduleid,
            trialdaysleft,
            trialisexpired,
            trialfile,
            trialextended);

            return success;
        }

        public bool Change(
            int trialid,
            int trialmoduleid,
            int trialdaysleft,
            bool trialisexpired,
            String trialfile,
            bool trialextended)
        {
            bool success = false;

            // Find may load the whole table when currentDataTable is null, and an unknown trialid
            // leaves success false with nothing changed.
            DataRow currentRow = Find(trialid);

            if (currentRow != null)
            {
                easySuiteUpdateDAO_Handler UserUpdateDAOHandler = new easySuiteUpdateDAO_Handler();
                // Fields are set in a fixed order and each later SetField runs only if the
                // previous one succeeded; a failure stops the sequence there, and fields already
                // set stay changed in the row.
                success = UserUpdateDAOHandler.SetField(currentDataTable, currentRow,
                    FIELD_TRIALMODULEID, trialmoduleid);
                if (success)
                { success = UserUpdateDAOHandler.SetField(currentDataTable, currentRow,
                    FIELD_TRIALDAYSLEFT, trialdaysleft); }
                if (success)
                { success = UserUpdateDAOHandler.SetField(currentDataTable, currentRow,
                    FIELD_TRIALISEXPIRED, trialisexpired); }
                if (success)
                { success = UserUpdateDAOHandler.SetField(currentDataTable, currentRow, 
                    FIELD_TRIALFILENAME, trialfile); }
                if (success)
                { success = UserUpdateDAOHandler.SetField(currentDataTable, currentRow,
                    FIELD_TRIALEXTENDED, trialextended); }

                UserUpdateDAOHandler = null;
            }
            return success;
        }

        #endregion Change

        #region Find
        public DataRow Find(DataTable dataTable, int id)
        {
            // Replaces currentDataTable with the passed table before searching it, and that table
            // stays current afterwards.
            currentDataTable = dataTable;
            DataRow foundRow = Find(id);
            return foundRow;
        }

        /// <summary>
        /// Search currentDataTable for specific ID.
        /// Returns the row where the ID value corresponds.
        /// Returns null if no row has that ID.
        /// </summary>
        /// <param name="id"></param>
        /// <returns>DataTable.DataRow object or null.</returns>
        public DataRow Find(int id)
        {
            DataRow thisRow = null;

            // Lazy load: a null table is replaced by the full TRIAL table, which then stays
            // current for later calls.
            if (currentDataTable == null)
            {
                currentDataTable = Load();
            }

            DataRow[] foundRows = null;
            // Without a TRIALID column the search is skipped and null is returned. Otherwise the
            // id goes into a filter such as TRIALID = 5 for DataTable.Select, and the first
            // matching row is used.
            if (currentDataTable.Columns.Contains(FIELD_TRIALID))
            {
                foundRows = currentDataTable.Select(
                    FIELD_TRIALID + " = " + id);

                if (foundRows.Length > 0)
                {
                    thisRow = foundRows[0];
                }
            }

            return thisRow;
        }

        public DataRow FindByModule(DataTable dataTable, int moduleid)
        {
            currentDataTable = dataTable;
            DataRow foundRow = FindByModule(moduleid);
            return foundRow;
        }

        /// <summary>
        /// Search currentDataTable for specific module ID.
        /// Returns the first row where the module ID value corresponds.
        /// Returns null if no row has that module ID.
        /// </summary>
        /// <param name="moduleid"></param>
        /// <returns>DataTable.DataRow object or null.</returns>
        public DataRow FindByModule(int moduleid)
        {
            DataRow thisRow = null;

            if (currentDataTable == null)
            {
                currentDataTable = Load();
            }

            // Same pattern as Find but on TRIALMODULEID; several trials may share one module, and
            // only the first match is returned.
            if (currentDataTable.Columns.Contains(FIELD_TRIALMODULEID))
            {
                DataRow[] foundRows = currentDataTable.Select(
                    FIELD_TRIALMODULEID + " = " + moduleid);

                if (foundRows.Length > 0)
                {
                    thisRow = foundRows[0];
                }
            }

            return thisRow;
        }

        #endregion Find

        #region Exists
        public bool Exists(int id)
        {
            bool exists = false;

            // Goes through Find, so it may trigger a full load when no table is current.
            DataRow thisRow = Find(id);
            if (thisRow != null)
            {
                exists = true;
            }

            return exists;
        }
        #endregion Exists

        #region GetNextID
        /// <summary>
        /// Returns next available ID number given
        /// a DataTable with an Incremental primary key
        /// named TRIALID. Find the maximum numerical 
        /// values and adds 1. If the Primary Key is 
        /// not numeric it will crash.
        /// </summary>
        /// <param name="currentDataTable">a DataTable with an 
        /// Incremental Column as its Primary Key</param>
        /// <returns>the next available numerical 
        /// primary key value.</returns>
        public int GetNextID(DataTable currentDataTable)
        {
            // The parameter shadows the field of the same name, so only the passed table is
            // scanned, and starting at 0 makes an empty table yield 1.
            int maxID = 0;

            foreach (DataRow currentRow in currentDataTable.Rows)
            {
                // Each TRIALID is turned to text and parsed back, so every row needs a value that
                // parses as an int, otherwise Convert.ToInt32 throws; for IDs 2, 9 and 4 the
                // maximum is 9 and 10 is returned.
                maxID = Math.Max(maxID,
                    Convert.ToInt32(currentRow[FIELD_TRIALID].ToString()));
            }

            int nextID = maxID + 1;

            return nextID;
        }
        #endregion GetNextID

        #endregion Standard public Methods and Functions
    }
}
