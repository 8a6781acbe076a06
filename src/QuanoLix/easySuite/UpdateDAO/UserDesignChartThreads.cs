/*
 * Copies design-chart-thread rows between an in-memory system DataTable and the DESIGNCHARTTHREAD
 * table of the user database by building SQL text from the handler's script fragments. Load and
 * Find run one shared select script, optionally filtered by DESIGNCHARTTHREADID. Save sends each
 * row, by its RowState, to Create, Update or Delete. Those methods ask Exists against the database
 * and may pass the row to one another, so an add or change request ends as the insert, update or
 * delete that the stored row calls for. Failed scripts set one instance flag, which
 * Save(DataTable) resets before its loop and reads after it.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace QuanoLix.easySuite.UpdateDAO
{
    public class UserDesignChartThreads
    {
        public System.Data.DataTable currentDataTable;

        /// <summary>
        /// Set by Create, Update and Delete whenever ExecuteScript returns false. Only
        /// Save(DataTable) resets it to false, so a failure seen through Save(DataTable, id) stays
        /// set until the next whole-table save.
        /// </summary>
        private bool scriptFailed;

        public readonly string TABLE_NAME = "DESIGNCHARTTHREAD";
        public readonly string PLURAL_TABLE_NAME = "DESIGNCHARTTHREADS";
        public readonly string DESIGNCHART_TABLE_NAME = "DESIGNCHART";
        public readonly string BRAND_TABLE_NAME = "BRAND";
        public readonly string THREAD_TABLE_NAME = "THREAD";

        public readonly string FIELD_DESIGNCHARTTHREADID = "DESIGNCHARTTHREADID";
        public readonly string FIELD_DESIGNCHARTTHREADDESIGNCHARTID = "DESIGNCHARTTHREADDESIGNCHARTID";
        public readonly string FIELD_DESIGNCHARTNAME = "DESIGNCHARTNAME";
        /// <summary>
        /// The brand and match-brand keys live in the columns THREADTYPEID and MATCHTHREADTYPEID,
        /// so every script uses these column texts and not the constant names.
        /// </summary>
        public readonly string FIELD_DESIGNCHARTTHREADBRANDID = "THREADTYPEID";
        public readonly string FIELD_BRANDNAME = "BRANDNAME";
        public readonly string FIELD_DESIGNCHARTTHREADTHREADID = "THREADID";
        public readonly string FIELD_THREADNAME = "THREADNAME";
        public readonly string FIELD_DESIGNCHARTTHREADMATCHBRANDID = "MATCHTHREADTYPEID";
        public readonly string FIELD_MATCHBRANDNAME = "BRANDNAME";
        public readonly string FIELD_DESIGNCHARTTHREADMATCHTHREADID = "MATCHTHREADID";
        public readonly string FIELD_MATCHTHREADNAME = "THREADNAME";
        public readonly string FIELD_DESIGNCHARTTHREADISDELETED = "DESIGNCHARTTHREADISDELETED";

        public readonly string FIELD_DESIGNCHARTID = "DESIGNCHARTID";
        public readonly string FIELD_BRANDID = "BRANDID";
        public readonly string FIELD_THREADID = "THREADID";

        public UserDesignChartThreads() { }

        #region GETS

        #region LOAD-OVERLOAD-1
        //************************************************************************************ JOB-SCHEDULE
        /// <summary>
        /// Load in the data for the master table.
        /// </summary>
        /// <param name="systemDataTable">The reference to the user system 
        /// data table that object data will be loaded into.</param>
        /// <returns></returns>
        public DataTable Load(DataTable systemDataTable)
        {
            easySuiteUpdateDAO_Handler daoHandler = new easySuiteUpdateDAO_Handler();
            string mainSelectScript = this.getMainSelectScript();
            // The handler runs the select and returns a temporary table named after TABLE_NAME.
            // LoadUserData then merges it into the caller's table, keyed on DESIGNCHARTTHREADID.
            DataTable tempUserObjectDataTable = daoHandler.GetUserDataTable(mainSelectScript, this.TABLE_NAME);
            systemDataTable = daoHandler.LoadUserData(systemDataTable, tempUserObjectDataTable, this.FIELD_DESIGNCHARTTHREADID, "");

            daoHandler = null;
            tempUserObjectDataTable = null;
            return systemDataTable;
        }
        #endregion 

        #region LOAD-OVERLOAD-2
        //************************************************************************************ JOB-SCHEDULE
        /// <summary>
        /// Load in the data for the master table.
        /// </summary>
        /// <param name="systemDataTable">The reference to the user system 
        /// data table that object data will be loaded into.</param>
        /// <param name="id">The unique identifier.</param>
        /// <returns></returns>
        public DataTable Load(DataTable systemDataTable, Int32 id)
        {
            easySuiteUpdateDAO_Handler daoHandler = new easySuiteUpdateDAO_Handler();

            string mainSelectScript = this.getMainSelectScript();
            // Narrows the shared select to one row. For id 42 the script ends with the handler's
            // WHERE text followed by "DESIGNCHARTTHREADID = 42". This relies on the trailing space
            // that getMainSelectScript leaves after the table name.
            mainSelectScript = 
                mainSelectScript +
                daoHandler.SQLSCRIPT_WHERE +
                 this.FIELD_DESIGNCHARTTHREADID +
                 " = " +
                 id;

            DataTable tempUserObjectDataTable = daoHandler.GetUserDataTable(mainSelectScript, this.TABLE_NAME);
            // This overload of LoadUserData also receives the id, so only the row for that key is
            // merged.
            systemDataTable = daoHandler.LoadUserData(systemDataTable, tempUserObjectDataTable, this.FIELD_DESIGNCHARTTHREADID, "", id);

            daoHandler = null;
            tempUserObjectDataTable = null;
            return systemDataTable;
        }
        #endregion 

        //************************************************************************************ JOB-SCHEDULE
        /// <summary>
        /// Create the select script for the main data.
        /// </summary>
        /// <returns></returns>
        private string getMainSelectScript()
        {
            easySuiteUpdateDAO_Handler daoHandler = new easySuiteUpdateDAO_Handler();
            // Selects the six stored columns and adds the literal false under the name
            // DESIGNCHARTTHREADISDELETED. Every loaded row therefore carries a deleted flag that
            // starts out false. Update later reads this flag to decide between an UPDATE and a
            // DELETE. The script ends with a space so that a WHERE clause can be appended
            // directly.
            string selectScript = 
                daoHandler.SQLSCRIPT_SELECT +
                this.FIELD_DESIGNCHARTTHREADID + daoHandler.SQLSCRIPT_FIELDDELIMITER +
                this.FIELD_DESIGNCHARTTHREADDESIGNCHARTID + daoHandler.SQLSCRIPT_FIELDDELIMITER +
                this.FIELD_DESIGNCHARTTHREADBRANDID + daoHandler.SQLSCRIPT_FIELDDELIMITER +
                this.FIELD_DESIGNCHARTTHREADTHREADID + daoHandler.SQLSCRIPT_FIELDDELIMITER +
                this.FIELD_DESIGNCHARTTHREADMATCHBRANDID + daoHandler.SQLSCRIPT_FIELDDELIMITER +
                this.FIELD_DESIGNCHARTTHREADMATCHTHREADID + daoHandler.SQLSCRIPT_FIELDDELIMITER +
                "false" + daoHandler.SQLSCRIPT_AS + this.FIELD_DESIGNCHARTTHREADISDELETED +
                " " + daoHandler.SQLSCRIPT_FROM + this.TABLE_NAME + " ";
            daoHandler = null;
            return selectScript;
        }
        #endregion

        #region SAVE
        #region SAVE-OVERLOAD-1
        //************************************************************************************ JOB-SCHEDULE
        /// <summary>
        /// This will save the user rows from a single system data source.
        /// </summary>
        /// <param name="systemDataTable">The system data table that contains the records for save to the user DAO.</param>
        /// <returns>Boolean</returns>
        public bool Save(DataTable systemDataTable)
        {
            // Cleared before the loop so that only failures from this pass decide the result.
            this.scriptFailed = false;
            foreach (DataRow systemDataRow in systemDataTable.Rows)
            {
                // SaveData returns the table it was given, so the reassignment leaves the loop on
                // the same table.
                systemDataTable = SaveData(systemDataTable, systemDataRow);
            }
            // If any script failed, the method returns before AcceptChanges. Row states stay
            // Added, Modified or Deleted, so a later Save sends the same rows again.
            if (this.scriptFailed == true)
            {
                return false;
            }
            // Marks every row as Unchanged and removes rows in the Deleted state, so the next Save
            // sends only new edits.
            systemDataTable.AcceptChanges();
            return true;
        }
        #endregion

        #region SAVE-OVERLOAD-2
        //************************************************************************************ JOB-SCHEDULE
        /// <summary>
        /// Save the changed form row passed to this save method.
        /// </summary>
        /// <param name="systemDataTable">The reference to the user system 
        /// data table that will be saved.</param>
        /// <param name="id">The unique identifier.</param>
        /// <returns></returns>
        public DataTable Save(DataTable systemDataTable, Int32 id)
        {
            if (systemDataTable != null)
            {
                if (systemDataTable.Columns.Contains(this.FIELD_DESIGNCHARTTHREADID) == true)
                {
                    // DataTable.Select with a filter searches only current rows, so a row already
                    // in the Deleted state is never found here. Only the first match is saved.
                    // Unlike Save(DataTable), this overload neither calls AcceptChanges nor
                    // reports the failure flag.
                    DataRow[] foundRows = systemDataTable.Select(this.FIELD_DESIGNCHARTTHREADID + " = " + id);
                    if (foundRows != null)
                    {
                        if (foundRows.Length > 0)
                        {
                            DataRow systemDataRow = foundRows[0];
                            systemDataTable = this.SaveData(systemDataTable, systemDataRow);
                        }
                    }
                }
            }
            return systemDataTable;
        }
        #endregion

        //************************************************************************************ JOB-SCHEDULE
        /// <summary>
        /// Save the changed data contained on the systemDataRow.
        /// </summary>
        /// <param name="userDataTable">The reference to the data table to save into.</param>
        /// <param name="systemDataRow">The reference to the system data row to save.</param>
        /// <returns></returns>
        private DataTable SaveData(DataTable userDataTable, DataRow systemDataRow)
        {
            // Unchanged and Detached rows match no case and are returned with no script run. Each
            // branch returns the table it received.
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
            return userDataTable;
        }

        #region CREATE
        //************************************************************************************ JOB-SCHEDULE
        /// <summary>
        /// Create a new record in the user table since one is not present.
        /// </summary>
        /// <param name="userDataTable"></param>
        /// <param name="systemDataRow"></param>
        /// <returns></returns>
        private DataTable Create(DataTable userDataTable, DataRow systemDataRow)
        {
            // Tags the request with the upper-cased ADD change code and hands the row to the
            // three-argument Create.
            string currentChangeCodeText = easySuiteUpdateDAO_Handler.ChangeCode.ADD.ToString().ToUpper();

            userDataTable = this.Create(userDataTable, systemDataRow, currentChangeCodeText);

            return userDataTable;
        }
        #endregion

        #region CREATE-OVER-LOAD
        //************************************************************************************ JOB-SCHEDULE
        /// <summary>
        /// Create a new record in the user table since one is not present.
        /// </summary>
        /// <param name="userDataTable"></param>
        /// <param name="systemDataRow"></param>
        /// <param name="currentChangeCodeText"></param>
        /// <returns></returns>
        private DataTable Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            // The key is read from the system row, converted through its string form. A value that
            // is not an integer makes Convert.ToInt32 throw.
            Int32 id = Convert.ToInt32(systemDataRow[FIELD_DESIGNCHARTTHREADID].ToString());
            easySuiteUpdateDAO_Handler daoHandler = new easySuiteUpdateDAO_Handler();

            // Turns an add into an upsert. If the key is already stored, the row goes to Update
            // instead. Update passes a row to Create only when the key is missing, so if the table
            // does not change between the checks, one hand-off ends in a single INSERT or UPDATE.
            bool exists = this.Exists(id);
            if (exists == true)
            {
                userDataTable = this.Update(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // Lists the six columns in the same order as the select script. The values are the
                // rows' ToString texts, placed without quotes, so they go in as bare literals.
                string insertScript =
                     daoHandler.SQLSCRIPT_CREATE +
                     this.TABLE_NAME +
                     " (" +
                     FIELD_DESIGNCHARTTHREADID + daoHandler.SQLSCRIPT_FIELDDELIMITER +
                     FIELD_DESIGNCHARTTHREADDESIGNCHARTID + daoHandler.SQLSCRIPT_FIELDDELIMITER +
                     FIELD_DESIGNCHARTTHREADBRANDID + daoHandler.SQLSCRIPT_FIELDDELIMITER +
                     FIELD_DESIGNCHARTTHREADTHREADID + daoHandler.SQLSCRIPT_FIELDDELIMITER +
                     FIELD_DESIGNCHARTTHREADMATCHBRANDID + daoHandler.SQLSCRIPT_FIELDDELIMITER +
                     FIELD_DESIGNCHARTTHREADMATCHTHREADID +
                     ") " +
                     daoHandler.SQLSCRIPT_VALUES +
                     "(" +
                     systemDataRow[this.FIELD_DESIGNCHARTTHREADID].ToString() + daoHandler.SQLSCRIPT_FIELDDELIMITER +
                     systemDataRow[FIELD_DESIGNCHARTTHREADDESIGNCHARTID].ToString() + daoHandler.SQLSCRIPT_FIELDDELIMITER +
                     systemDataRow[FIELD_DESIGNCHARTTHREADBRANDID].ToString() + daoHandler.SQLSCRIPT_FIELDDELIMITER +
                     systemDataRow[FIELD_DESIGNCHARTTHREADTHREADID].ToString() + daoHandler.SQLSCRIPT_FIELDDELIMITER +
                     systemDataRow[FIELD_DESIGNCHARTTHREADMATCHBRANDID].ToString() + daoHandler.SQLSCRIPT_FIELDDELIMITER +
                     systemDataRow[FIELD_DESIGNCHARTTHREADMATCHTHREADID].ToString() +
                     ") " +
                     daoHandler.SQLSCRIPT_END;

                // A false result only sets the shared flag. The caller's table is returned either
                // way, and the row state does not change.
                bool resultScript = daoHandler.ExecuteScript(insertScript, daoHandler.UserConnectionString);
                if (resultScript == false)
                {
                    this.scriptFailed = true;
                }
            }
            daoHandler = null;
            return userDataTable;
        }
        #endregion

        #region UPDATE
        //************************************************************************************ JOB-SCHEDULE
        /// <summary>
        /// Update the record.
        /// </summary>
        /// <param name="systemDataRow"></param>
        /// <returns></returns>
        private DataTable Update(DataTable userDataTable, DataRow systemDataRow)
        {
            // Tags the request with the upper-cased CHANGE code and hands the row to the
            // three-argument Update.
            string currentChangeCodeText = easySuiteUpdateDAO_Handler.ChangeCode.CHANGE.ToString().ToUpper();

            userDataTable = this.Update(userDataTable, systemDataRow, currentChangeCodeText);

            return userDataTable;
        }
        #endregion

        #region UPDATE-OVER-LOAD
        //************************************************************************************ JOB-SCHEDULE
        /// <summary>
        /// Update the record.
        /// </summary>
        /// <param name="systemDataRow"></param>
        /// <param name="currentChangeCodeText"></param>
        /// <returns></returns>
        private DataTable Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            Int32 id = Convert.ToInt32(systemDataRow[FIELD_DESIGNCHARTTHREADID].ToString());
            easySuiteUpdateDAO_Handler daoHandler = new easySuiteUpdateDAO_Handler();

            bool exists = this.Exists(id);
            // Reads the flag that the select script seeded as false. A caller can set it true to
            // ask for removal through an ordinary modified row.
            bool isDeleted = daoHandler.ConvertStringToBoolean(systemDataRow[FIELD_DESIGNCHARTTHREADISDELETED].ToString());
            // Four cases: key missing and not flagged, so insert through Create. Key missing and
            // flagged, so do nothing. Key stored and not flagged, so UPDATE. Key stored and
            // flagged, so DELETE. For example, a stored row 7 whose flag was set to true becomes
            // "DELETE … DESIGNCHARTTHREADID = 7".
            if (exists == false)
            {
                if (isDeleted == false)
                {
                    userDataTable = this.Create(userDataTable, systemDataRow, currentChangeCodeText);
                }
            }
            else
            {
                if (isDeleted == false)
                {
                    // Rewrites all six columns, the key included, and matches on the key read at
                    // the top of the method. The SET list therefore assigns the key to itself.
                    string updateScript =
                        daoHandler.SQLSCRIPT_UPDATE +
                        this.TABLE_NAME + " " +
                        daoHandler.SQLSCRIPT_SET +
                        this.FIELD_DESIGNCHARTTHREADID + " = " + systemDataRow[FIELD_DESIGNCHARTTHREADID].ToString() + daoHandler.SQLSCRIPT_FIELDDELIMITER + " " +
                        this.FIELD_DESIGNCHARTTHREADDESIGNCHARTID + " = " + systemDataRow[FIELD_DESIGNCHARTTHREADDESIGNCHARTID].ToString() + daoHandler.SQLSCRIPT_FIELDDELIMITER + " " +
                        this.FIELD_DESIGNCHARTTHREADBRANDID + " = " + systemDataRow[FIELD_DESIGNCHARTTHREADBRANDID].ToString() + daoHandler.SQLSCRIPT_FIELDDELIMITER + " " +
                         this.FIELD_DESIGNCHARTTHREADTHREADID + " = " + systemDataRow[FIELD_DESIGNCHARTTHREADTHREADID].ToString() + daoHandler.SQLSCRIPT_FIELDDELIMITER + " " +
                         this.FIELD_DESIGNCHARTTHREADMATCHBRANDID + " = " + systemDataRow[FIELD_DESIGNCHARTTHREADMATCHBRANDID].ToString() + daoHandler.SQLSCRIPT_FIELDDELIMITER + " " +
                         this.FIELD_DESIGNCHARTTHREADMATCHTHREADID + " = " + systemDataRow[FIELD_DESIGNCHARTTHREADMATCHTHREADID].ToString() + 
                        daoHandler.SQLSCRIPT_WHERE +
                            this.FIELD_DESIGNCHARTTHREADID + " = " + id.ToString() +
                            daoHandler.SQLSCRIPT_END;

                    bool resultScript = daoHandler.ExecuteScript(updateScript, daoHandler.UserConnectionString);
                    if (resultScript == false)
                    {
                        this.scriptFailed = true;
                    }
                }
                else
                {
                    userDataTable = this.Delete(userDataTable, systemDataRow);
                }
            }
            return userDataTable;
        }
        #endregion

        #region DELETE
        //************************************************************************************ JOB-SCHEDULE
        /// <summary>
        /// Delete the record.
        /// </summary>
        /// <param name="systemDataRow"></param>
        /// <returns></returns>
        private DataTable Delete(DataTable userDataTable, DataRow systemDataRow)
        {
            string currentChangeCodeText = easySuiteUpdateDAO_Handler.ChangeCode.DELETE.ToString().ToUpper();
            // Reading column values of a row in the Deleted state throws in ADO.NET. Such rows
            // skip the script here, so only live rows, for example those flagged through Update,
            // produce a DELETE.
            if (systemDataRow.RowState != DataRowState.Deleted)
            {
                Int32 id = Convert.ToInt32(systemDataRow[FIELD_DESIGNCHARTTHREADID].ToString());
                easySuiteUpdateDAO_Handler daoHandler = new easySuiteUpdateDAO_Handler();
                // Removes only the row whose DESIGNCHARTTHREADID equals the key. Rows in other
                // tables are not touched.
                string deleteScript =
                    daoHandler.SQLSCRIPT_DELETE +
                    this.TABLE_NAME + " " +
                    daoHandler.SQLSCRIPT_WHERE +
                    this.FIELD_DESIGNCHARTTHREADID + " = " + id +
                    daoHandler.SQLSCRIPT_END;

                bool resultScript = daoHandler.ExecuteScript(deleteScript, daoHandler.UserConnectionString);
                if (resultScript == false)
                {
                    this.scriptFailed = true;
                }
            }
            return userDataTable;
        }
        #endregion 
        #endregion

        #region FIND-ROW-METHOD
        //************************************************************************************ JOB-SCHEDULE
        /// <summary>
        /// Find a row in the user table using the unique identification.
        /// </summary>
        /// <param name="id">The unique identifier.</param>
        /// <returns></returns>
        public DataRow[] Find(Int32 id)
        {
            easySuiteUpdateDAO_Handler daoHandler = new easySuiteUpdateDAO_Handler();
            string mainSelectScript = this.getMainSelectScript();
            mainSelectScript = 
                mainSelectScript + 
                daoHandler.SQLSCRIPT_WHERE +
                this.FIELD_DESIGNCHARTTHREADID + 
                " = " + 
                 id;
            // Queries the user database directly, so the answer reflects stored rows and not the
            // caller's in-memory table.
            DataTable tempUserDataTable = daoHandler.GetUserDataTable(mainSelectScript, this.TABLE_NAME);
            DataRow[] foundRows = null;

            // The result is null if the handler returned no table or the table lacks the key
            // column. Otherwise it is the array of matches, which may be empty.
            if (tempUserDataTable != null)
            {
                if (tempUserDataTable.Columns.Contains(this.FIELD_DESIGNCHARTTHREADID) == true)
                {
                    // Repeats the database filter in memory on the already filtered table. This
                    // turns the result into a DataRow array.
                    foundRows = tempUserDataTable.Select(this.FIELD_DESIGNCHARTTHREADID + " = " + id);
                }
            }
            daoHandler = null;
            tempUserDataTable = null;
            return foundRows;
        }
        #endregion

        #region EXISTS-IN-TABLE-METHOD
        //************************************************************************************ JOB-SCHEDULE
        /// <summary>
        /// Check if a row exists in the user table using the unique identification.
        /// </summary>
        /// <param name="id">The unique identifier.</param>
        /// <returns></returns>
        public bool Exists(Int32 id)
        {
            bool exists = false;
            // The key counts as stored when Find returns at least one row. Create and Update call
            // this before choosing their script.
            DataRow[] foundRows = this.Find(id);
            if (foundRows.Length > 0)
            {
                exists = true;
            }
            return exists;
        }
        #endregion
    }
}
