/*
 * Reads and writes rows of the CONVERTOPTIONSELECTION table (KEYID, KEYNAME, KEYVALUE) in the user
 * database, always through stored procedures run by a newly created easyWebsitesConfigDAO_Handler.
 * The Load overloads fetch all rows, one id or one name, and cache the result in currentDataTable,
 * which the Find and Exists methods search and fill on first use. The Save overloads walk edited
 * rows of a caller's table and route each one through SaveData by its RowState to Create, Update
 * or Delete, which run the insert, update or delete procedures. Those three set the shared
 * saveFailed flag when a procedure reports failure, and Save(DataTable) clears it at the start and
 * returns its negation. GetNextID keeps the last id the handler handed back and passes it in on
 * the next call.
 */
using System;
using System.Data;
using System.Data.OleDb;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyWebsites.ConfigDAO {
    /// <summary>
    /// Each instance keeps its own cache, failure flag and id counter, so results from one instance
    /// are not seen by another.
    /// </summary>
    public class UserConvertOptionSelections {
        #region Reference Varaibles

        /// <summary>
        /// Cache filled by every Load that gets a non-null table and searched by Find(int),
        /// Find(string) and the Exists methods; it is null until the first load.
        /// </summary>
        public DataTable currentDataTable;

        public readonly string TABLE_NAME = "CONVERTOPTIONSELECTION";
        public readonly string PLURAL_TABLE_NAME = "CONVERTOPTIONSELECTIONS";
        /// <summary>
        /// Column names used to read the caller's rows and to build DataTable.Select filters;
        /// CHANGECODE is read only by IsChanged.
        /// </summary>
        public readonly string FIELD_KEYID = "KEYID";
        public readonly string FIELD_KEYNAME = "KEYNAME";
        public readonly string FIELD_KEYVALUE = "KEYVALUE";
        public readonly string FIELD_KEYISDELETED = "KEYISDELETED";
        public readonly string FIELD_CHANGECODE = "CHANGECODE";

        /// <summary>
        /// Names of the stored procedures passed to the handler; SELECT_BYNAME takes only a name
        /// and SELECT_MAXID is used only by GetNextID.
        /// </summary>
        public readonly string SP_SELECT = "CONVERTOPTIONSELECTION_SELECT";
        public readonly string SP_SELECT_ALL = "CONVERTOPTIONSELECTION_SELECT_ALL";
        public readonly string SP_SELECT_BYNAME = "CONVERTOPTIONSELECTION_SELECT_BYNAME";
        public readonly string SP_SELECT_MAXID = "CONVERTOPTIONSELECTION_SELECT_MAXID";
        public readonly string SP_INSERT = "CONVERTOPTIONSELECTION_INSERT";
        public readonly string SP_UPDATE = "CONVERTOPTIONSELECTION_UPDATE";
        public readonly string SP_DELETE = "CONVERTOPTIONSELECTION_DELETE";

        /// <summary>
        /// Slots in the parameter arrays. OleDb matches parameters by position, so these indexes
        /// fix the order of id, name and value passed to the insert and update procedures.
        /// </summary>
        public readonly int KEYID_INDEX = 0;
        public readonly int KEYNAME_INDEX = 1;
        public readonly int KEYVALUE_INDEX = 2;

        public readonly string KEYID_PARAMETERNAME = "@KeyID";
        public readonly string KEYNAME_PARAMETERNAME = "@KeyName";
        public readonly string KEYVALUE_PARAMETERNAME = "@KeyValue";

        /// <summary>
        /// Last id returned by the handler; it is sent back to the handler on the next GetNextID
        /// call.
        /// </summary>
        private int nextID = 0;
        /// <summary>
        /// Cleared at the start of Save(DataTable) and set by Create, Update or Delete when
        /// ExecuteSproc returns false.
        /// </summary>
        private bool saveFailed = false;
        #endregion Reference Varaibles


        #region Constructors and Destructor
        public UserConvertOptionSelections()
        {

        }
        #endregion Constructors and Destructor


        #region Public Functions
        //*****************************
        //*    get/load Functions     *
        //*****************************
        public DataTable Load(DataTable systemDataTable)
        {
            easyWebsitesConfigDAO_Handler easyModulesDAOConfig = new easyWebsitesConfigDAO_Handler();

            // No parameters are passed, so the select-all procedure returns every stored row.
            DataTable convertOptionSelectionDataTable = easyModulesDAOConfig.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            if (convertOptionSelectionDataTable != null)
            {
                // Naming the table matters to Find: its reload test treats a table with an empty
                // name and no rows as not loaded.
                convertOptionSelectionDataTable.TableName = TABLE_NAME;

                currentDataTable = convertOptionSelectionDataTable;
                // AcceptChanges sets every row to Unchanged, so later edits by a caller show up in
                // RowState and are picked up by Save.
                currentDataTable.AcceptChanges();
            }

            easyModulesDAOConfig = null;

            return convertOptionSelectionDataTable;
        }

        public DataTable Load(DataTable systemDataTable, int id)
        {
            easyWebsitesConfigDAO_Handler easyModulesDAOConfig = new easyWebsitesConfigDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            // A one-slot array holding the id; a null result from the handler leaves
            // currentDataTable as it was.
            OleDbParameter param1 = new OleDbParameter(KEYID_PARAMETERNAME, id);
            parameters[KEYID_INDEX] = param1;

            DataTable convertOptionSelectionDataTable = easyModulesDAOConfig.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);

            if (convertOptionSelectionDataTable != null)
            {
                convertOptionSelectionDataTable.TableName = TABLE_NAME;

                currentDataTable = convertOptionSelectionDataTable;
                currentDataTable.AcceptChanges();
            }

            easyModulesDAOConfig = null;

            return convertOptionSelectionDataTable;
        }

        public DataTable Load(DataTable systemDataTable, string name)
        {
            easyWebsitesConfigDAO_Handler easyModulesDAOConfig = new easyWebsitesConfigDAO_Handler();
            CommonFormatFunctions commonFormat = new CommonFormatFunctions();

            OleDbParameter[] parameters = new OleDbParameter[1];
            // The name goes through FormatStringForSave, the same formatting applied when names
            // are written, so the lookup matches stored text; with one slot, index 0 (KEYID_INDEX)
            // holds the name.
            OleDbParameter param1 = new OleDbParameter(KEYNAME_PARAMETERNAME, commonFormat.FormatStringForSave(name));
            parameters[KEYID_INDEX] = param1;

            DataTable convertOptionSelectionDataTable = easyModulesDAOConfig.GetUserDataTable(SP_SELECT_BYNAME, parameters, TABLE_NAME);

            if (convertOptionSelectionDataTable != null)
            {
                convertOptionSelectionDataTable.TableName = TABLE_NAME;

                currentDataTable = convertOptionSelectionDataTable;
                currentDataTable.AcceptChanges();
            }

            easyModulesDAOConfig = null;
            commonFormat = null;

            return convertOptionSelectionDataTable;
        }



        //*****************************
        //*    save Functions         *
        //*****************************
        public bool Save(DataTable systemDataTable)
        {
            easyWebsitesConfigDAO_Handler easyModulesDAOConfig = new easyWebsitesConfigDAO_Handler();

            saveFailed = false;

            // Baseline of stored rows; Update searches it to decide whether a row's values differ
            // from what is stored.
            DataTable userDataTable = easyModulesDAOConfig.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            if (systemDataTable != null)
            {
                foreach (DataRow dataRow in systemDataTable.Rows)
                {
                    // Rows in the Unchanged state are skipped, so only rows added, edited or
                    // removed since the last AcceptChanges cause procedure calls.
                    if (dataRow.RowState != DataRowState.Unchanged)
                    {
                        userDataTable = SaveData(userDataTable, dataRow);
                    }
                }
            }

            // The result is false if any insert, update or delete procedure reported a failure.
            userDataTable.AcceptChanges();


            easyModulesDAOConfig = null;
            userDataTable = null;

            return !saveFailed;
        }

        public DataTable Save(DataTable systemDataTable, string name)
        {
            easyWebsitesConfigDAO_Handler easyModulesDAOConfig = new easyWebsitesConfigDAO_Handler();
            CommonFormatFunctions commonFormat = new CommonFormatFunctions();

            OleDbParameter[] parameters = new OleDbParameter[1];
            // The baseline here holds only the stored rows that match this name, rather than the
            // whole table.
            OleDbParameter param1 = new OleDbParameter(KEYNAME_PARAMETERNAME, commonFormat.FormatStringForSave(name));
            parameters[KEYID_INDEX] = param1;

            DataTable userDataTable = easyModulesDAOConfig.GetUserDataTable(SP_SELECT_BYNAME, parameters, TABLE_NAME);

            if (systemDataTable != null)
            {
                if (systemDataTable.Columns.Contains(FIELD_KEYNAME))
                {
                    // Apostrophes are doubled for the Select filter, so a name such as it's
                    // becomes KEYNAME = 'it''s'; a null name searches for the empty string.
                    DataRow[] systemDataRows = systemDataTable.Select(FIELD_KEYNAME + " = '" + (name ?? "").Replace("'", "''") + "'");

                    if (systemDataRows != null)
                    {
                        if (systemDataRows.Length > 0)
                        {
                            // Only the first row with that name is saved, and only if it was
                            // added, edited or removed.
                            if (systemDataRows[0].RowState != DataRowState.Unchanged)
                            {
                                userDataTable = SaveData(userDataTable, systemDataRows[0]);
                            }
                        }
                    }
                }
            }

            easyModulesDAOConfig = null;
            commonFormat = null;

            // Returns the same table it was given, without AcceptChanges, so its row states stay
            // as they were.
            return systemDataTable;
        }
        #endregion Public Functions


        #region Private Save Subfunctions
        //**********************************
        //*    save Subfunction Functions  *
        //**********************************
        private DataTable SaveData(DataTable userDataTable, DataRow systemDataRow)
        {
            easyWebsitesConfigDAO_Handler easyModulesDAOConfig = new easyWebsitesConfigDAO_Handler();


            // Added rows are inserted and Deleted rows removed; a Modified row is removed when its
            // KEYISDELETED value converts to true and updated otherwise. Detached and Unchanged
            // rows do nothing.
            switch (systemDataRow.RowState)
            {
                case DataRowState.Added:
                    userDataTable = Create(userDataTable, systemDataRow);
                    break;

                case DataRowState.Modified:
                    // The flag is read as text and converted by the handler, so a soft-deleted row
                    // in the caller's table is removed from storage instead of updated.
                    bool isDeleted = easyModulesDAOConfig.ConvertStringToBoolean(systemDataRow[FIELD_KEYISDELETED].ToString());
                    if (isDeleted)
                    {
                        userDataTable = Delete(userDataTable, systemDataRow);
                    }
                    else
                    {
                        userDataTable = Update(userDataTable, systemDataRow);
                    }
                    break;

                case DataRowState.Deleted:
                    userDataTable = Delete(userDataTable, systemDataRow);
                    break;

                default:
                    break;
            }

            easyModulesDAOConfig = null;

            return userDataTable;
        }

        private DataTable Create(DataTable userDataTable, DataRow systemDataRow)
        {
            // The upper-cased ADD name is handed to the three-argument Create; Update forwards its
            // own CHANGE text when it falls back to Create.
            string currentChangeCodeText = Enum.GetName(typeof(easyWebsitesConfigDAO_Handler.ChangeCode), easyWebsitesConfigDAO_Handler.ChangeCode.ADD).ToString().ToUpper();

            userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);

            return userDataTable;
        }

        private DataTable Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            easyWebsitesConfigDAO_Handler easyModulesDAOConfig = new easyWebsitesConfigDAO_Handler();
            CommonFormatFunctions commonFormat = new CommonFormatFunctions();

            // Id, name and value are placed at their index slots; name and value are read as text
            // and passed through FormatStringForSave before insert.
            OleDbParameter[] parameters = new OleDbParameter[3];
            OleDbParameter param1 = new OleDbParameter(KEYID_PARAMETERNAME, systemDataRow[FIELD_KEYID]);
            parameters[KEYID_INDEX] = param1;
            param1 = new OleDbParameter(KEYNAME_PARAMETERNAME, commonFormat.FormatStringForSave(systemDataRow[FIELD_KEYNAME].ToString()));
            parameters[KEYNAME_INDEX] = param1;
            param1 = new OleDbParameter(KEYVALUE_PARAMETERNAME, commonFormat.FormatStringForSave(systemDataRow[FIELD_KEYVALUE].ToString()));
            parameters[KEYVALUE_INDEX] = param1;

            // A false result sets saveFailed without stopping the loop in Save, so the remaining
            // rows are still written.
            bool result = easyModulesDAOConfig.ExecuteSproc(SP_INSERT, parameters, easyModulesDAOConfig.UserConnectionString);
            if (!result)
            {
                saveFailed = true;
            }

            easyModulesDAOConfig = null;
            commonFormat = null;

            // The baseline table is returned unchanged; inserts go straight to the database and
            // are not added to it.
            return userDataTable;
        }

        private DataTable Update(DataTable userDataTable, DataRow systemDataRow)
        {
            string currentChangeCodeText = Enum.GetName(typeof(easyWebsitesConfigDAO_Handler.ChangeCode), easyWebsitesConfigDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();

            userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);

            return userDataTable;
        }

        private DataTable Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            // The id is read as text and parsed, so a KEYID that is not an integer string throws
            // FormatException here.
            int id = Convert.ToInt32(systemDataRow[FIELD_KEYID].ToString());

            easyWebsitesConfigDAO_Handler easyModulesDAOConfig = new easyWebsitesConfigDAO_Handler();
            CommonFormatFunctions commonFormat = new CommonFormatFunctions();

            // Existence is checked against the stored rows with this id, read from the user
            // database. Find below searches the baseline passed in for the comparison.
            OleDbParameter[] idParameters = new OleDbParameter[1];
            idParameters[KEYID_INDEX] = new OleDbParameter(KEYID_PARAMETERNAME, id);
            // Whether the row exists is decided by reading the database, not the baseline, so rows
            // the baseline lacks are still updated rather than duplicated.
            DataTable storedDataTable = easyModulesDAOConfig.GetUserDataTable(SP_SELECT, idParameters, TABLE_NAME);
            bool exists = storedDataTable.Rows.Count > 0;

            // When no stored row has this id, the update turns into an insert.
            if (exists == false)
            {
                userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                DataRow userDataRow = Find(userDataTable, id);

                bool changed = false;
                // With no baseline row to compare against, the row is treated as changed and the
                // update runs.
                if (userDataRow != null)
                {
                    changed = IsChanged(userDataRow, systemDataRow);
                }
                else
                {
                    changed = true;
                }

                // Identical rows skip the update procedure, so saving an unedited copy makes no
                // database call.
                if (changed == true)
                {
                    OleDbParameter[] parameters = new OleDbParameter[3];
                    OleDbParameter param1 = new OleDbParameter(KEYID_PARAMETERNAME, systemDataRow[FIELD_KEYID]);
                    parameters[KEYID_INDEX] = param1;
                    param1 = new OleDbParameter(KEYNAME_PARAMETERNAME, commonFormat.FormatStringForSave(systemDataRow[FIELD_KEYNAME].ToString()));
                    parameters[KEYNAME_INDEX] = param1;
                    param1 = new OleDbParameter(KEYVALUE_PARAMETERNAME, commonFormat.FormatStringForSave(systemDataRow[FIELD_KEYVALUE].ToString()));
                    parameters[KEYVALUE_INDEX] = param1;

                    bool result = easyModulesDAOConfig.ExecuteSproc(SP_UPDATE, parameters, easyModulesDAOConfig.UserConnectionString);
                    if (!result)
                    {
                        saveFailed = true;
                    }
                }
            }

            easyModulesDAOConfig = null;
            commonFormat = null;

            return userDataTable;
        }

        private DataTable Delete(DataTable userDataTable, DataRow systemDataRow)
        {
            string currentChangeCodeText = Enum.GetName(typeof(easyWebsitesConfigDAO_Handler.ChangeCode), easyWebsitesConfigDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();

            // A row in the Deleted state throws if its Current version is read, so its id comes
            // from the Original version; a Modified row flagged as deleted uses its Current id.
            DataRowVersion version = systemDataRow.RowState == DataRowState.Deleted ? DataRowVersion.Original : DataRowVersion.Current;
            int id = Convert.ToInt32(systemDataRow[FIELD_KEYID, version].ToString());

            easyWebsitesConfigDAO_Handler easyModulesDAOConfig = new easyWebsitesConfigDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            // Only the id is passed; the delete procedure removes by key.
            OleDbParameter param1 = new OleDbParameter(KEYID_PARAMETERNAME, systemDataRow[FIELD_KEYID, version]);
            parameters[KEYID_INDEX] = param1;

            bool result = easyModulesDAOConfig.ExecuteSproc(SP_DELETE, parameters, easyModulesDAOConfig.UserConnectionString);
            if (!result)
            {
                saveFailed = true;
            }

            easyModulesDAOConfig = null;

            return userDataTable;
        }
        #endregion Private Save Subfunctions



        #region Public Find Functions
        //******************************
        //*    find Functions          *
        //******************************
        public DataRow Find(int id)
        {
            DataRow convertOptionSelectionDataRow = null;

            // Loads every row on first use, or when the cache looks unloaded: an unnamed table
            // with no rows. A named but empty table is kept, so it is not reloaded on every call.
            if (currentDataTable == null || (currentDataTable.TableName == "" && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = Load(null);
            }

            // If the loaded table has no KEYID column, nothing is searched and null is returned.
            if (currentDataTable.Columns.Contains(FIELD_KEYID))
            {
                // search table
                DataRow[] convertOptionSelectionDataRows = currentDataTable.Select(FIELD_KEYID + " = " + id);
                // Select returns an array, empty when nothing matches; only the first match is
                // returned, so duplicate ids give the earliest row.
                if (convertOptionSelectionDataRows != null)
                {
                    if (convertOptionSelectionDataRows.Length > 0)
                    {
                        convertOptionSelectionDataRow = convertOptionSelectionDataRows[0];
                    }
                }
            }

            return convertOptionSelectionDataRow;
        }

        /// <summary>
        /// Searches only the table passed in and never loads; Update uses it on the stored
        /// baseline. For id 7 the filter is KEYID = 7.
        /// </summary>
        public DataRow Find(DataTable userDataTable, int id)
        {
            DataRow convertOptionSelectionDataRow = null;

            DataRow[] convertOptionSelectionDataRows = userDataTable.Select(FIELD_KEYID + " = " + id);
            if (convertOptionSelectionDataRows != null)
            {
                if (convertOptionSelectionDataRows.Length > 0)
                {
                    convertOptionSelectionDataRow = convertOptionSelectionDataRows[0];
                }
            }

            return convertOptionSelectionDataRow;
        }

        public DataRow Find(string name)
        {
            DataRow convertOptionSelectionDataRow = null;

            if (currentDataTable == null || (currentDataTable.TableName == "" && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = Load(null);
            }

            if (currentDataTable.Columns.Contains(FIELD_KEYNAME))
            {
                // encode any apostrophes before searching
                string searchString = "'";
                // Doubling apostrophes keeps the Select filter valid, for example it's turns into
                // 'it''s' in KEYNAME = 'it''s'.
                if (name.Contains(searchString))
                {
                    name = name.Replace(searchString, searchString + searchString);
                }

                // search table
                DataRow[] convertOptionSelectionDataRows = currentDataTable.Select(FIELD_KEYNAME + " = '" + name + "'");
                if (convertOptionSelectionDataRows != null)
                {
                    if (convertOptionSelectionDataRows.Length > 0)
                    {
                        convertOptionSelectionDataRow = convertOptionSelectionDataRows[0];
                    }
                }
            }

            return convertOptionSelectionDataRow;
        }
        #endregion Public Find Functions



        #region Public Exists Functions and Is Functions
        //************************************
        //*    exists and is Functions       *
        //************************************
        public bool Exists(int id)
        {
            bool returnValue = false;

            // Goes through Find, so it may load the whole table into the cache on first use.
            DataRow convertOptionSelectionDataRow = Find(id);

            if (convertOptionSelectionDataRow != null)
            {
                returnValue = true;
            }

            return returnValue;
        }

        public bool Exists(string name)
        {
            bool returnValue = false;

            DataRow convertOptionSelectionDataRow = Find(name);

            if (convertOptionSelectionDataRow != null)
            {
                returnValue = true;
            }

            return returnValue;
        }

        /// <summary>
        /// Both rows must have KEYID, KEYNAME, KEYVALUE and CHANGECODE columns, or the indexer
        /// throws. If either row is null the result is false.
        /// </summary>
        public bool IsChanged(DataRow userDataRow, DataRow systemDataRow)
        {
            bool isChanged = false;

            if (userDataRow != null && systemDataRow != null)
            {
                // Values are compared as text, so 5 and "5" count as equal, and DBNull compares
                // equal to an empty string.
                isChanged = (userDataRow[FIELD_KEYID].ToString() != systemDataRow[FIELD_KEYID].ToString()
                    || userDataRow[FIELD_KEYNAME].ToString() != systemDataRow[FIELD_KEYNAME].ToString()
                    || userDataRow[FIELD_KEYVALUE].ToString() != systemDataRow[FIELD_KEYVALUE].ToString()
                    || userDataRow[FIELD_CHANGECODE].ToString() != systemDataRow[FIELD_CHANGECODE].ToString()
                    );
            }

            return isChanged;
        }
        #endregion Public Exists Functions and Is Functions


        #region Public Get Functions
        //***************************
        //*    get functions        *
        //***************************
        public int GetNextID()
        {
            easyWebsitesConfigDAO_Handler easyModulesDAOConfig = new easyWebsitesConfigDAO_Handler();

            // The handler receives the previous id along with the max-id procedure and column, and
            // its result becomes both the stored value and the return value.
            this.nextID = easyModulesDAOConfig.GetNextID(this.nextID, SP_SELECT_MAXID, TABLE_NAME, FIELD_KEYID);

            easyModulesDAOConfig = null;

            return nextID;
        }

        public int GetNextID(int nextid)
        {
            // Seeds the counter with the caller's value before asking the handler, so the handler
            // starts from that number instead of the last one it returned.
            this.nextID = nextid;

            this.nextID = GetNextID();

            return nextID;
        }
        #endregion Public Get Functions
    }
}
