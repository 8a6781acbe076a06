/*
 * Reads and writes preference rows (key id, module id, key name, key value, change code) through
 * stored procedures that easySuiteConfigDAO_Handler runs, and copies a caller's table of pending
 * changes into the user store. The Load and Find methods fetch a fresh table on each call and keep
 * the last non-null result in currentDataTable, which the in-memory filters in Find then search.
 * Save walks the caller's rows, and SaveData sends each one to Create, Update or Delete according
 * to its DataRowState. Those methods check again with Exists, so each row costs several database
 * queries. GetNextID keeps the last id it returned in nextID and passes it back to the handler on
 * the next call.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Windows.Forms;
using QuanoLix.easySuite.IOFunctions;
using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.DALController;

namespace QuanoLix.easySuite.ConfigDAO
{
	public class UserPreferences
	{
		#region Fields

		/// <summary>
		/// Name given to every table fetched here and passed to the handler as the table to fill.
		/// </summary>
		public readonly string TABLE_NAME = "PREFERENCE";
        public readonly string PLURAL_TABLE_NAME = "PREFERENCES";

        public readonly string FIELD_KEYID = "KEYID";
        public readonly string FIELD_MODULEID = "MODULEID";
        public readonly string FIELD_KEYNAME = "KEYNAME";
        public readonly string FIELD_KEYVALUE = "KEYVALUE";
        public readonly string FIELD_CHANGECODE = "CHANGECODE";

        /// <summary>
        /// Stored procedure names. The trailing comments list the parameters each one receives from
        /// the methods below.
        /// </summary>
        public readonly string SP_SELECT = "PREFERENCE_SELECT"; // @KeyID 
        public readonly string SP_SELECT_ALL = "PREFERENCE_SELECT_ALL";
        public readonly string SP_SELECT_BYNAME = "PREFERENCE_SELECT_BYNAME"; // @KeyName 
        public readonly string SP_SELECT_BYMODULE = "PREFERENCE_SELECT_BYMODULE";
        public readonly string SP_SELECT_MAXID = "PREFERENCE_SELECT_MAXID";
        public readonly string SP_INSERT = "PREFERENCE_INSERT"; // @KeyID, @ModuleID, @KeyName, @KeyValue   
        public readonly string SP_UPDATE = "PREFERENCE_UPDATE";
        public readonly string SP_DELETE = "PREFERENCE_DELETE"; // @KeyID

        public readonly int KEYID_INDEX = 0;
        public readonly int MODULEID_INDEX = 1;
        public readonly int KEYNAME_INDEX = 2;
        public readonly int KEYVALUE_INDEX = 3;
        public readonly int CHANGECODE_INDEX = 4;

        public readonly string KEYID_PARAMETERNAME = "@KeyID";
        public readonly string MODULEID_PARAMETERNAME = "@ModuleId";
        public readonly string KEYNAME_PARAMETERNAME = "@KeyName";
        public readonly string KEYVALUE_PARAMETERNAME = "@KeyValue";
        public readonly string CHANGECODE_PARAMETERNAME = "@ChangeCode";

        /// <summary>
        /// Last value produced by GetNextID. It starts at 0 and is handed back to the handler on
        /// each call.
        /// </summary>
        private int nextID = 0;

        /// <summary>
        /// The most recent non-null table from Load or Find. A fetch that returns null leaves the
        /// previous table in place.
        /// </summary>
        public DataTable currentDataTable;

        #endregion

        #region Constructors	

        public UserPreferences()
        {

        }

        #endregion

        #region Methods

        /// <summary>
        /// The systemDataTable argument is not read. All rows come from SP_SELECT_ALL with no
        /// parameters, and AcceptChanges marks them Unchanged so they start with no pending row
        /// state.
        /// </summary>
        public DataTable Load( DataTable systemDataTable )
        {
            easySuiteConfigDAO_Handler objeasySuiteConfigDAO_Handler = new easySuiteConfigDAO_Handler();
            DataTable userDataTable = objeasySuiteConfigDAO_Handler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
            // When the handler returns null, currentDataTable keeps its old value and null is
            // returned.
            if (userDataTable != null)
            {
                userDataTable.TableName = TABLE_NAME;
                currentDataTable = userDataTable;
                currentDataTable.AcceptChanges();
            }

            objeasySuiteConfigDAO_Handler = null;
            return userDataTable;
        }

        public DataTable Load(DataTable systemDataTable, int id)
        {
            easySuiteConfigDAO_Handler objeasySuiteConfigDAO_Handler = new easySuiteConfigDAO_Handler();

            OleDbParameter[] oleDbParameters = new OleDbParameter[1];

            OleDbParameter keyIDParameter = new OleDbParameter(KEYID_PARAMETERNAME, id);

            oleDbParameters[KEYID_INDEX] = keyIDParameter;

            DataTable userDataTable = objeasySuiteConfigDAO_Handler.GetUserDataTable(SP_SELECT, oleDbParameters, TABLE_NAME);
            if (userDataTable != null)
            {
                userDataTable.TableName = TABLE_NAME;
                currentDataTable = userDataTable;
                currentDataTable.AcceptChanges();
            }

            objeasySuiteConfigDAO_Handler = null;
            return userDataTable;
        }

        /// <summary>
        /// Fetches the rows for one key name through SP_SELECT_BYNAME into currentDataTable. The
        /// method returns the systemDataTable argument as it was passed, not the fetched table.
        /// </summary>
        public DataTable Load(DataTable systemDataTable, string name)
        {
            easySuiteConfigDAO_Handler objeasySuiteConfigDAO_Handler = new easySuiteConfigDAO_Handler();

            OleDbParameter[] oleDbParameters = new OleDbParameter[1];

            OleDbParameter keyNameParameter = new OleDbParameter(KEYNAME_PARAMETERNAME, name);

            oleDbParameters[KEYID_INDEX] = keyNameParameter;

            DataTable userDataTable = objeasySuiteConfigDAO_Handler.GetUserDataTable(SP_SELECT_BYNAME, oleDbParameters, TABLE_NAME);
            if (userDataTable != null)
            {
                userDataTable.TableName = TABLE_NAME;
                currentDataTable = userDataTable;
                currentDataTable.AcceptChanges();
            }

            objeasySuiteConfigDAO_Handler = null;
            return systemDataTable;
        }

        /// <summary>
        /// Fetches every stored row once, then hands each caller row to SaveData. The table
        /// SaveData returns is passed into the next call. Returns true whenever it runs to the end.
        /// </summary>
        public bool Save( DataTable systemDataTable )
        {
            easySuiteConfigDAO_Handler objeasySuiteConfigDAO_Handler = new easySuiteConfigDAO_Handler();

            DataTable userDataTable = objeasySuiteConfigDAO_Handler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            // With a null table nothing is written, and the method still returns true.
            if (systemDataTable != null)
            {
                foreach (DataRow systemDataRow in systemDataTable.Rows)
                {
                    userDataTable = SaveData(userDataTable,
                                             systemDataRow
                                             );
                }
            }

            // AcceptChanges acts only on the local copy, which is dropped just after. The row
            // states in the caller's systemDataTable are left as they were.
            if (userDataTable != null)
                userDataTable.AcceptChanges();

            objeasySuiteConfigDAO_Handler = null;
            userDataTable = null;

            return true;
        }

        /// <summary>
        /// Saves a single preference. It picks the first caller row whose KEYNAME equals name and
        /// passes only that row to SaveData. The rows fetched by SP_SELECT_BYNAME become the
        /// comparison table that Update searches.
        /// </summary>
        public DataTable Save( DataTable systemDataTable, string name)
        {
            easySuiteConfigDAO_Handler objeasySuiteConfigDAO_Handler = new easySuiteConfigDAO_Handler();

            OleDbParameter[] oleDbParameters = new OleDbParameter[1];

            OleDbParameter keyNameParameter = new OleDbParameter(KEYNAME_PARAMETERNAME, name);

            oleDbParameters[KEYID_INDEX] = keyNameParameter;

            DataTable userDataTable = objeasySuiteConfigDAO_Handler.GetUserDataTable(SP_SELECT_BYNAME, oleDbParameters, TABLE_NAME);

            if (systemDataTable != null)
            {
                if (systemDataTable.Columns.Contains(FIELD_KEYNAME))
                {
                    // Single quotes are doubled for the Select expression, so a name a'b gives
                    // KEYNAME = 'a''b'. A null name concatenates as empty text, giving KEYNAME =
                    // '', which matches rows with an empty name.
                    string filterName = (name == null) ? name : name.Replace("'", "''");
                    DataRow[] foundDataRows = systemDataTable.Select(FIELD_KEYNAME + " = '" + filterName + "'");
                    // If there is no matching row, or the caller's table has no KEYNAME column,
                    // nothing is written and the caller's table comes back unchanged.
                    if (foundDataRows.Length > 0)
                    {
                        userDataTable = SaveData(userDataTable,
                                                 foundDataRows[0]
                                                );
                    }
                }
            }

            objeasySuiteConfigDAO_Handler = null;
            userDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// Chooses the database action for one caller row from its RowState. The userDataTable
        /// passed in is returned, so the caller keeps the same comparison table.
        /// </summary>
        private DataTable SaveData(DataTable userDataTable, DataRow systemDataRow)
        {
            easySuiteConfigDAO_Handler objeasySuiteConfigDAO_Handler = new easySuiteConfigDAO_Handler();

            DataRowState systemDataRowState = systemDataRow.RowState;
            // A Deleted row only exposes its Original version, and reading Default from it throws
            // DeletedRowInaccessibleException. That is why the key is read from Original here.
            DataRowVersion keyVersion = (systemDataRowState == DataRowState.Deleted) ? DataRowVersion.Original : DataRowVersion.Default;
            // Exists runs a database query. A DBNull key converts to empty text, and
            // Convert.ToInt32 then throws FormatException.
            bool isExisting = Exists(Convert.ToInt32(systemDataRow[FIELD_KEYID, keyVersion].ToString()));

            // Added and Modified rows both go to Update when the key is already stored and to
            // Create otherwise. Deleted rows go to Delete only when the key is stored. Unchanged
            // and Detached rows write nothing.
            switch (systemDataRowState)
            {
                case DataRowState.Added:
                    {
                        if (isExisting)
                        {
                            userDataTable = Update(userDataTable, systemDataRow);
                        }
                        else
                        {
                            userDataTable = Create(userDataTable, systemDataRow);
                        }
                        break;
                    }
                case DataRowState.Modified:
                    {
                        if (isExisting)
                        {
                            userDataTable = Update(userDataTable, systemDataRow);
                        }
                        else
                        {
                            userDataTable = Create(userDataTable, systemDataRow);
                        }
                        break;
                    }
                case DataRowState.Deleted:
                    {
                        if (isExisting)
                        {
                            userDataTable = Delete(userDataTable, systemDataRow);
                        }
                        break;
                    }
            }

            objeasySuiteConfigDAO_Handler = null;

            return userDataTable;
        }

        /// <summary>
        /// Passes the upper-cased enum name of ChangeCode.ADD as the change code text.
        /// </summary>
        private DataTable Create( DataTable userDataTable, DataRow systemDataRow )
        {
            string currentChangeCodeText = Enum.GetName(typeof(easySuiteConfigDAO_Handler.ChangeCode),
                                                         easySuiteConfigDAO_Handler.ChangeCode.ADD
                                                         ).ToString().ToUpper();

            userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);

            return userDataTable;
        }

        /// <summary>
        /// Checks the key again before inserting. If the key already exists, the work goes to
        /// Update with the same change code text. Otherwise SP_INSERT runs against the user
        /// connection.
        /// </summary>
        private DataTable Create( DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText )
        {
            int keyID = Convert.ToInt32(systemDataRow[FIELD_KEYID].ToString());

            easySuiteConfigDAO_Handler objeasySuiteConfigDAO_Handler = new easySuiteConfigDAO_Handler();
            bool isExisting = Exists(keyID);
            if (isExisting)
            {
                userDataTable = Update(userDataTable,
                                       systemDataRow,
                                       currentChangeCodeText
                                       );
            }
            else
            {
                // The four values go into slots through the *_INDEX constants: KeyID in 0,
                // ModuleId in 1, KeyName in 2, KeyValue in 3. Name and value are sent as text.
                OleDbParameter[] oleDbParameters = new OleDbParameter[7];

                OleDbParameter keyIDParameter = new OleDbParameter(KEYID_PARAMETERNAME, systemDataRow[FIELD_KEYID]);
                OleDbParameter moduleIDParameter = new OleDbParameter(MODULEID_PARAMETERNAME, systemDataRow[FIELD_MODULEID]);
                OleDbParameter keyNameParameter = new OleDbParameter(KEYNAME_PARAMETERNAME, systemDataRow[FIELD_KEYNAME].ToString());
                OleDbParameter keyValueNameParameter = new OleDbParameter(KEYVALUE_PARAMETERNAME, systemDataRow[FIELD_KEYVALUE].ToString());

                oleDbParameters[KEYID_INDEX] = keyIDParameter;
                oleDbParameters[MODULEID_INDEX] = moduleIDParameter;
                oleDbParameters[KEYNAME_INDEX] = keyNameParameter;
                oleDbParameters[KEYVALUE_INDEX] = keyValueNameParameter;

                bool objSuccessful = objeasySuiteConfigDAO_Handler.ExecuteSproc(SP_INSERT, oleDbParameters, objeasySuiteConfigDAO_Handler.UserConnectionString);
            }
            objeasySuiteConfigDAO_Handler = null;

            return userDataTable;
        }

        /// <summary>
        /// Passes the upper-cased enum name of ChangeCode.CHANGE as the change code text.
        /// </summary>
        private DataTable Update( DataTable userDataTable, DataRow systemDataRow )
        {
            string currentChangeCodeText = Enum.GetName(typeof(easySuiteConfigDAO_Handler.ChangeCode),
                                                         easySuiteConfigDAO_Handler.ChangeCode.CHANGE
                                                         ).ToString().ToUpper();

            userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);

            return userDataTable;
        }

        /// <summary>
        /// If the key is not stored, the work goes to Create. Otherwise SP_UPDATE runs only when
        /// IsChanged finds a difference or the key is missing from userDataTable. userDataTable
        /// must be non-null here, because Find calls Select on it.
        /// </summary>
        private DataTable Update( DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText )
        {
            int keyID = Convert.ToInt32(systemDataRow[FIELD_KEYID].ToString());

            easySuiteConfigDAO_Handler objeasySuiteConfigDAO_Handler = new easySuiteConfigDAO_Handler();

            bool isExisting = Exists(keyID);
            if (!isExisting)
            {
                userDataTable = Create(userDataTable,
                                       systemDataRow,
                                       currentChangeCodeText
                                      );
            }
            else
            {
                DataRow userDataRow = Find(userDataTable, keyID);

                // Coming from Save(table, name), userDataTable holds only rows with that key name.
                // A key id outside that subset has no row there and is treated as changed.
                bool changed = false;
                if (userDataRow != null)
                {
                    changed = IsChanged(userDataRow, systemDataRow);
                }
                else
                {
                    changed = true;
                }
                if (changed)
                {
                    OleDbParameter[] oleDbParameters = new OleDbParameter[7];

                    OleDbParameter keyIDParameter = new OleDbParameter(KEYID_PARAMETERNAME, systemDataRow[FIELD_KEYID]);
                    OleDbParameter moduleIDParameter = new OleDbParameter(MODULEID_PARAMETERNAME, systemDataRow[FIELD_MODULEID]);
                    OleDbParameter keyNameParameter = new OleDbParameter(KEYNAME_PARAMETERNAME, systemDataRow[FIELD_KEYNAME].ToString());
                    OleDbParameter keyValueNameParameter = new OleDbParameter(KEYVALUE_PARAMETERNAME, systemDataRow[FIELD_KEYVALUE].ToString());

                    oleDbParameters[KEYVALUE_INDEX] = keyIDParameter;
                    oleDbParameters[KEYID_INDEX] = moduleIDParameter;
                    oleDbParameters[MODULEID_INDEX] = keyNameParameter;
                    oleDbParameters[KEYNAME_INDEX] = keyValueNameParameter;

                    bool objSuccessful = objeasySuiteConfigDAO_Handler.ExecuteSproc(SP_UPDATE, oleDbParameters, objeasySuiteConfigDAO_Handler.UserConnectionString);
                }
            }
            objeasySuiteConfigDAO_Handler = null;

            return userDataTable;
        }

        /// <summary>
        /// Sends SP_DELETE with the key id read from the same row version that SaveData used.
        /// </summary>
        private DataTable Delete( DataTable userDataTable, DataRow systemDataRow )
        {
            easySuiteConfigDAO_Handler objeasySuiteConfigDAO_Handler = new easySuiteConfigDAO_Handler();

            string currentChangeCodeText = Enum.GetName(typeof(easySuiteConfigDAO_Handler.ChangeCode),
                                                         easySuiteConfigDAO_Handler.ChangeCode.DELETE
                                                         ).ToString().ToUpper();

            DataRowVersion keyVersion = (systemDataRow.RowState == DataRowState.Deleted) ? DataRowVersion.Original : DataRowVersion.Default;
            int objKeyID = Convert.ToInt32(systemDataRow[FIELD_KEYID, keyVersion].ToString());
            bool isExisting = Exists(objKeyID);
            // SaveData calls this only for keys that exist, so this branch runs only if the row
            // disappears between the two Exists queries.
            if ( ! isExisting )
            {
                userDataTable = Create(userDataTable,
                                       systemDataRow,
                                       currentChangeCodeText);
            }

            OleDbParameter[] oleDbParameters = new OleDbParameter[1];

            OleDbParameter keyIDParameter = new OleDbParameter(KEYID_PARAMETERNAME, systemDataRow[FIELD_KEYID, keyVersion]);
            oleDbParameters[KEYID_INDEX] = keyIDParameter;

            bool objSuccessful = objeasySuiteConfigDAO_Handler.ExecuteSproc(SP_DELETE, oleDbParameters, objeasySuiteConfigDAO_Handler.UserConnectionString);
            
            objeasySuiteConfigDAO_Handler = null;

            return userDataTable;
        }

        /// <summary>
        /// Queries SP_SELECT, stores the result in currentDataTable, and filters that table in
        /// memory. Find(5) uses the filter KEYID = 5. If the fetch returns null, the filter runs
        /// over whatever table an earlier call left, or over an empty array when there is none.
        /// </summary>
        public DataRow Find(int id)
        {
            DataRow foundDataRow = null;

            easySuiteConfigDAO_Handler objeasySuiteConfigDAO_Handler = new easySuiteConfigDAO_Handler();

            OleDbParameter[] oleDbParameters = new OleDbParameter[1];

            OleDbParameter keyIDParameter = new OleDbParameter(KEYID_PARAMETERNAME, id);

            oleDbParameters[KEYID_INDEX] = keyIDParameter;

            DataTable userDataTable = objeasySuiteConfigDAO_Handler.GetUserDataTable(SP_SELECT, oleDbParameters, TABLE_NAME);
            if (userDataTable != null)
            {
                userDataTable.TableName = TABLE_NAME;
                currentDataTable = userDataTable;
                currentDataTable.AcceptChanges();
            }

            DataRow[] foundDataRows = (currentDataTable != null) ? currentDataTable.Select(FIELD_KEYID + " = " + id) : new DataRow[0];
            if (foundDataRows.Length > 0)
            {
                foundDataRow = foundDataRows[0];
            }

            objeasySuiteConfigDAO_Handler = null;

            return foundDataRow;

        }

        /// <summary>
        /// Searches only in memory, with no database call. userDataTable must be non-null, and the
        /// first matching row or null is returned.
        /// </summary>
        public DataRow Find(DataTable userDataTable, int id)
        {
            DataRow foundDataRow = null;

            DataRow[] foundDataRows = userDataTable.Select(FIELD_KEYID + " = " + id);
            if (foundDataRows != null)
            {
                if (foundDataRows.Length > 0)
                {
                    foundDataRow = foundDataRows[0];
                }
            }

            return foundDataRow;

        }

        /// <summary>
        /// Works like Find(id) but uses SP_SELECT_BYNAME and a name filter with quotes doubled.
        /// currentDataTable must be non-null after the fetch, because it is filtered without a null
        /// check.
        /// </summary>
        public DataRow Find(string name)
        {
            DataRow foundDataRow = null;

            easySuiteConfigDAO_Handler objeasySuiteConfigDAO_Handler = new easySuiteConfigDAO_Handler();

            OleDbParameter[] oleDbParameters = new OleDbParameter[1];

            OleDbParameter keyNameParameter = new OleDbParameter(KEYNAME_PARAMETERNAME, name);

            oleDbParameters[KEYID_INDEX] = keyNameParameter;

            DataTable userDataTable = objeasySuiteConfigDAO_Handler.GetUserDataTable(SP_SELECT_BYNAME, oleDbParameters, TABLE_NAME);
            if (userDataTable != null)
            {
                userDataTable.TableName = TABLE_NAME;
                currentDataTable = userDataTable;
                currentDataTable.AcceptChanges();
            }

            string filterName = (name == null) ? name : name.Replace("'", "''");
            DataRow[] foundDataRows = currentDataTable.Select(FIELD_KEYNAME + " = '" + filterName + "'");
            if (foundDataRows.Length > 0)
            {
                foundDataRow = foundDataRows[0];
            }

            objeasySuiteConfigDAO_Handler = null;

            return foundDataRow;

        }
 
        /// <summary>
        /// Each call makes one database query through Find(id) and replaces currentDataTable as a
        /// side effect.
        /// </summary>
        public bool Exists(int id)
        {
            bool exists = false;

            DataRow foundDataRow = Find(id);
            if (foundDataRow != null)
            {
                exists = true;
            }

            return exists;
        }

        /// <summary>
        /// Like Exists(id), with one SP_SELECT_BYNAME query that also replaces currentDataTable.
        /// </summary>
        public bool Exists(string name)
        {
            bool exists = false;

            DataRow foundDataRow = Find(name);
            if (foundDataRow != null)
            {
                exists = true;
            }

            return exists;
        }

        /// <summary>
        /// Compares five columns as text and returns true when any of them differs. The local
        /// variable holds that "differs" result. A null on either side returns false.
        /// </summary>
        public bool IsChanged(DataRow userDataRow, DataRow systemDataRow)
        {
            bool objEqual = false;

            if (userDataRow != null && systemDataRow != null)
            {
                // Because the comparison is on text, "10" and "10.0" count as different, while
                // DBNull and an empty string both render as "" and count as equal. Both rows need
                // every listed column, or the indexer throws ArgumentException.
                if (userDataRow[FIELD_KEYID].ToString() != systemDataRow[FIELD_KEYID].ToString() ||
                    userDataRow[FIELD_MODULEID].ToString() != systemDataRow[FIELD_MODULEID].ToString() ||
                    userDataRow[FIELD_KEYNAME].ToString() != systemDataRow[FIELD_KEYNAME].ToString() ||
                    userDataRow[FIELD_KEYVALUE].ToString() != systemDataRow[FIELD_KEYVALUE].ToString() ||
                    userDataRow[FIELD_CHANGECODE].ToString() != systemDataRow[FIELD_CHANGECODE].ToString()
                    )
                {
                    objEqual = true;
                }
            }


            return objEqual;
        }

        /// <summary>
        /// Passes the current nextID to the handler together with the max-id procedure, the table
        /// and the column. Whatever the handler returns is kept for the next call.
        /// </summary>
        public int GetNextID()
        {
            easySuiteConfigDAO_Handler objeasySuiteConfigDAO_Handler = new easySuiteConfigDAO_Handler();

            nextID = objeasySuiteConfigDAO_Handler.GetNextID(nextID
                                                            , SP_SELECT_MAXID // Name of the Stored Procedure
                                                            , TABLE_NAME // Name of the Table
                                                            , FIELD_KEYID // Name of the Column that is incremented
                                                            );

            objeasySuiteConfigDAO_Handler = null;
            return nextID;
        }

        /// <summary>
        /// Seeds nextID with the caller's value before asking the handler, so GetNextID(7) starts
        /// from 7 instead of the stored value.
        /// </summary>
        public int GetNextID(int nextid)
        {
            nextID = nextid;

            nextID = GetNextID();

            return nextID;
        }
        #endregion


    }
}
