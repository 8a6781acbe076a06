/*
 * Wraps a key/value settings table with KEYID, KEYNAME and KEYVALUE columns. The Load overloads
 * fetch all rows, one row by id or one row by name through GetUserDataTable, and each non-null
 * result is cached in currentDataTable with its changes accepted. Add, Change, Remove and Find
 * edit or search that cached table in memory, loading it first when it is null or has neither
 * columns nor rows. The overloads that take a DataTable replace the cache before doing the same
 * work. Nothing reaches the store until Save passes the cached table to
 * UserConvertOptionSelections.Save, which also supplies new IDs.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO
{
    public class ConvertOptionSelections
    {
        #region File header
        private const string MODULENAME = "ConvertOptionSelections.cs";
        #endregion

        #region Member fields area
        /// <summary>
        /// Shared state for every method here, and public to callers. Each non-null Load result and
        /// every overload that takes a DataTable replaces it, so the last such call decides which
        /// table later calls see.
        /// </summary>
        public DataTable currentDataTable;
        public readonly string TABLE_NAME = "CONVERTOPTIONSELECTION";
        public readonly string PLURAL_TABLE_NAME = "CONVERTOPTIONSELECTIONS";
        public readonly string FIELD_KEYID = "KEYID";
        public readonly string FIELD_KEYNAME = "KEYNAME";
        public readonly string FIELD_KEYVALUE = "KEYVALUE";
        public readonly string SP_SELECT = "CONVERTOPTIONSELECTION_SELECT";
        public readonly string SP_SELECT_ALL = "CONVERTOPTIONSELECTION_SELECT_ALL";
        public readonly string SP_SELECT_BYNAME = "CONVERTOPTIONSELECTION_SELECT_BYNAME";
        public readonly int KEYID_INDEX = 0;
        public readonly int KEYNAME_INDEX = 1;
        public readonly int KEYVALUE_INDEX = 2;
        public readonly string KEYID_PARAMETERNAME = "@KeyID";
        public readonly string KEYNAME_PARAMETERNAME = "@KeyName";
        public readonly string KEYVALUE_PARAMETERNAME = "@KeyValue";
        #endregion

        #region Constructor, destructor area
        public ConvertOptionSelections()
        {
        }
        #endregion

        #region Load, Save area
        /// <summary>
        /// Calls the select-all procedure with no parameters. When the handler returns null, the
        /// cache keeps its previous table and null is returned.
        /// </summary>
        public DataTable Load()
        {
            easyThreadsConfigDAO_Handler easyThreadsConfigDAO_handler =
                new easyThreadsConfigDAO_Handler();

            DataTable dataTable = easyThreadsConfigDAO_handler.GetUserDataTable(
                SP_SELECT_ALL, null, TABLE_NAME);

            if (dataTable != null)
            {
                dataTable.TableName = TABLE_NAME;

                currentDataTable = dataTable;
                // AcceptChanges marks every loaded row Unchanged, so later edits are the only
                // pending changes when the table is saved.
                currentDataTable.AcceptChanges();
            }

            easyThreadsConfigDAO_handler = null;
            return dataTable;
        }
        public DataTable Load(int id)
        {
            easyThreadsConfigDAO_Handler easyThreadsConfigDAO_handler =
                new easyThreadsConfigDAO_Handler();

            #region Fetch Parameters array
            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter keyid = new OleDbParameter(KEYID_PARAMETERNAME, id);
            parameters[KEYID_INDEX] = keyid;
            #endregion

            DataTable dataTable = easyThreadsConfigDAO_handler.GetUserDataTable(
                SP_SELECT, parameters, TABLE_NAME);

            if (dataTable != null)
            {
                dataTable.TableName = TABLE_NAME;

                currentDataTable = dataTable;
                currentDataTable.AcceptChanges();
            }

            easyThreadsConfigDAO_handler = null;
            return dataTable;
        }
        public DataTable Load(string name)
        {
            easyThreadsConfigDAO_Handler easyThreadsConfigDAO_handler =
                new easyThreadsConfigDAO_Handler();

            #region Fetch Parameters array
            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter keyname = new OleDbParameter(KEYNAME_PARAMETERNAME, name);
            // KEYID_INDEX is 0, the only slot in this one-element array, so it holds the name
            // parameter here.
            parameters[KEYID_INDEX] = keyname;
            #endregion

            DataTable dataTable = easyThreadsConfigDAO_handler.GetUserDataTable(
                SP_SELECT_BYNAME, parameters, TABLE_NAME);

            if (dataTable != null)
            {
                dataTable.TableName = TABLE_NAME;

                currentDataTable = dataTable;
                currentDataTable.AcceptChanges();
            }

            easyThreadsConfigDAO_handler = null;
            return dataTable;
        }
        /// <summary>
        /// Sends whatever currentDataTable holds, including rows added, changed or marked deleted
        /// since the last load. The result is whatever UserConvertOptionSelections.Save reports.
        /// </summary>
        public bool Save()
        {
            bool result = false;

            UserConvertOptionSelections convertOptionSelections =
                new UserConvertOptionSelections();

            result = convertOptionSelections.Save(currentDataTable);

            convertOptionSelections = null;
            return result;
        }
        public bool Save(DataTable dataTable)
        {
            bool result = false;

            currentDataTable = dataTable;
            result = Save();

            return result;
        }
        #endregion

        #region CRUD methods area
        public bool Add(DataTable dataTable, string keyname, string keyvalue)
        {
            bool result = false;

            currentDataTable = dataTable;
            result = Add(keyname, keyvalue);

            return result;
        }
        public bool Add(string keyname, string keyvalue)
        {
            bool result = false;

            // A table with no columns and no rows counts as not loaded, so the row is created
            // against the full table from Load(). Add changes only the cache, and Save must follow
            // for the row to be stored.
            if ((currentDataTable == null) ||
                ((currentDataTable.Columns.Count == 0) &&
                (currentDataTable.Rows.Count == 0)))
            {
                currentDataTable = Load();
            }

            DataRow dataRow = currentDataTable.NewRow();

            // The ID comes from UserConvertOptionSelections.GetNextID, not from the rows in this
            // table. These assignments sit outside the try, so a missing column throws to the
            // caller instead of returning false.
            dataRow[FIELD_KEYID] = GetNextID();
            dataRow[FIELD_KEYNAME] = keyname;
            dataRow[FIELD_KEYVALUE] = keyvalue;

            try
            {
                // Any exception from Rows.Add, such as a broken constraint, makes the method
                // return false, and the exception itself is not passed on.
                currentDataTable.Rows.Add(dataRow);
                result = true;
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                string stack = ex.StackTrace;
                result = false;
            }

            return result;
        }
        public bool Change(DataTable dataTable, int keyid, string keyname, string keyvalue)
        {
            bool result = false;

            currentDataTable = dataTable;
            result = Change(keyid, keyname, keyvalue);

            return result;
        }
        /// <summary>
        /// Returns false when no row has keyid. KEYVALUE is set only after KEYNAME succeeds, so a
        /// false from the first SetField leaves the value untouched. A false from the second leaves
        /// the new name already in place.
        /// </summary>
        public bool Change(int keyid, string keyname, string keyvalue)
        {
            bool result = false;

            DataRow dataRow = Find(keyid);
            if (dataRow != null)
            {
                easyThreadsConfigDAO_Handler easyThreadsConfigDAO_handler =
                    new easyThreadsConfigDAO_Handler();

                result = easyThreadsConfigDAO_handler.SetField(
                    currentDataTable, dataRow, FIELD_KEYNAME, keyname);
                if (result == true)
                {
                    result = easyThreadsConfigDAO_handler.SetField(
                        currentDataTable, dataRow, FIELD_KEYVALUE, keyvalue);
                }

                easyThreadsConfigDAO_handler = null;
            }

            return result;
        }
        public bool Remove(DataTable dataTable, string name)
        {
            bool result = false;

            currentDataTable = dataTable;
            result = Remove(name);

            return result;
        }
        /// <summary>
        /// Deleting only marks the row; the delete reaches the store on the next Save. The result
        /// is true when a row was found and marked deleted, and false otherwise.
        /// </summary>
        public bool Remove(string name)
        {
            bool result = false;

            // Find may first load the cache by name. Deleting a row that was added since the last
            // AcceptChanges removes it from the table outright instead of marking it.
            DataRow dataRow = Find(name);
            if (dataRow != null)
            {
                dataRow.Delete();
                result = true;
            }

            return result;
        }
        public DataRow Find(DataTable dataTable, int id)
        {
            currentDataTable = dataTable;
            DataRow dataRow = Find(id);

            return dataRow;
        }
        public DataRow Find(int id)
        {
            DataRow dataRow = null;

            if ((currentDataTable == null) ||
                ((currentDataTable.Columns.Count == 0) &&
                (currentDataTable.Rows.Count == 0)))
            {
                // The cache is filled with only the rows Load(id) returns, and later Find or Add
                // calls work on that narrower table until the cache is replaced.
                currentDataTable = Load(id);
            }

            // Converting KEYID to Int32 inside the filter compares numbers whatever the column
            // type. For id 5 the filter is Convert(KEYID, 'System.Int32') = 5. Only the first
            // match is returned, or null when nothing matches.
            DataRow[] dataRows = currentDataTable.Select(
                "Convert(" + FIELD_KEYID + ", 'System.Int32') = " + id);
            if (dataRows.Length > 0)
            {
                dataRow = dataRows[0];
            }

            return dataRow;
        }
        public DataRow Find(DataTable dataTable, string name)
        {
            currentDataTable = dataTable;
            DataRow dataRow = Find(name);

            return dataRow;
        }
        public DataRow Find(string name)
        {
            DataRow dataRow = null;

            if ((currentDataTable == null) ||
                ((currentDataTable.Columns.Count == 0) &&
                (currentDataTable.Rows.Count == 0)))
            {
                // As in Find(int), an empty cache is filled with only the rows Load(name) returns.
                currentDataTable = Load(name);
            }

            // Single quotes are doubled for the DataTable filter syntax, so it's becomes KEYNAME =
            // 'it''s'. A null name concatenates as empty text, which gives KEYNAME = '' and
            // matches rows with an empty name.
            string filterName = (name == null) ? null : name.Replace("'", "''");
            DataRow[] dataRows = currentDataTable.Select(FIELD_KEYNAME + " = '" + filterName + "'");
            if (dataRows.Length > 0)
            {
                dataRow = dataRows[0];
            }

            return dataRow;
        }
        #endregion

        #region Utility functions area
        /// <summary>
        /// A new UserConvertOptionSelections is asked for the ID on each call.
        /// </summary>
        public int GetNextID()
        {
            int result = 0;

            UserConvertOptionSelections convertOptionSelections =
                new UserConvertOptionSelections();
            result = convertOptionSelections.GetNextID();
            convertOptionSelections = null;

            return result;
        }
        #endregion
    }
}
