/*
 * Writes a table of converter option rows (key id, key name, key value) to the user database,
 * choosing insert, update or delete for each row by its row state. Save first reloads the stored
 * rows into currentDataTable, so that exists can tell whether a Modified row's key id is already
 * stored. A Modified row that is not stored is inserted instead of updated. create, update and
 * delete each make their own handler and run one procedure. GetNextID hands out new key ids and
 * remembers the last one.
 */
using System;
using System.Data;
using System.Data.OleDb;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO
{
    /// <summary>
    /// Writes the converter's option rows (CONVERTOPTIONSELECTION) to the user database: added rows
    /// are inserted, changed rows updated and deleted rows removed.
    /// </summary>
    public class UserConvertOptionSelections
    {
        #region Member fields area
        private const string MODULENAME = "UserConvertOptionSelections.cs";

        /// <summary>
        /// Holds the stored rows as read at the start of the last Save. exists searches it, and
        /// only Save sets it.
        /// </summary>
        public DataTable currentDataTable;

        public readonly string TABLE_NAME = "CONVERTOPTIONSELECTION";
        public readonly string PLURAL_TABLE_NAME = "CONVERTOPTIONSELECTIONS";
        public readonly string FIELD_KEYID = "KEYID";
        public readonly string FIELD_KEYNAME = "KEYNAME";
        public readonly string FIELD_KEYVALUE = "KEYVALUE";

        public readonly string SP_SELECT_ALL = "CONVERTOPTIONSELECTION_SELECT_ALL";
        public readonly string SP_INSERT = "CONVERTOPTIONSELECTION_INSERT";
        public readonly string SP_UPDATE = "CONVERTOPTIONSELECTION_UPDATE";
        public readonly string SP_DELETE = "CONVERTOPTIONSELECTION_DELETE";

        public readonly int KEYID_INDEX = 0;
        public readonly int KEYNAME_INDEX = 1;
        public readonly int KEYVALUE_INDEX = 2;

        public readonly string KEYID_PARAMETERNAME = "@KeyID";
        public readonly string KEYNAME_PARAMETERNAME = "@KeyName";
        public readonly string KEYVALUE_PARAMETERNAME = "@KeyValue";

        /// <summary>
        /// The last id GetNextID handed out. It is passed to the handler on the next call and then
        /// overwritten.
        /// </summary>
        private int nextID = 0;
        #endregion

        #region Constructor, destructor area
        public UserConvertOptionSelections()
        {
        }
        #endregion

        #region Save area
        /// <summary>
        /// Sends every row edited since the last AcceptChanges to the user database. Unchanged rows
        /// cost no database call.
        /// </summary>
        public bool Save(DataTable systemDataTable)
        {
            bool result = true;

            if (systemDataTable != null)
            {
                easyThreadsConfigDAO_Handler easyThreadsConfigDAO_handler = new easyThreadsConfigDAO_Handler();

                // The stored rows tell an edited row that was never saved (inserted) from one that
                // was (updated).
                currentDataTable = easyThreadsConfigDAO_handler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

                // Each row gets its own call, and the call is written before && result, so a
                // failure does not stop later rows; the result is false if any call failed.
                foreach (DataRow dataRow in systemDataTable.Rows)
                {
                    switch (dataRow.RowState)
                    {
                        case DataRowState.Added:
                            result = create(dataRow) && result;
                            break;
                        case DataRowState.Modified:
                            // Example: a row with KEYID 7 edited in memory is updated when the
                            // reloaded rows hold key 7, and inserted otherwise. If the reload gave
                            // no table, exists is false and every Modified row is inserted.
                            if (exists(Convert.ToInt32(dataRow[FIELD_KEYID].ToString())))
                            {
                                result = update(dataRow) && result;
                            }
                            else
                            {
                                result = create(dataRow) && result;
                            }
                            break;
                        case DataRowState.Deleted:
                            result = delete(dataRow) && result;
                            break;
                    }
                }

                // The rows are accepted whether or not the calls succeeded, so a failed row is not
                // retried by the next Save, and Deleted rows leave the table.
                systemDataTable.AcceptChanges();
                easyThreadsConfigDAO_handler = null;
            }

            return result;
        }
        #endregion

        #region Get area
        /// <summary>
        /// The next free key id: one above the highest stored id (user ids start above 500000), or
        /// one above the id this object handed out last.
        /// </summary>
        public int GetNextID()
        {
            easyThreadsConfigDAO_Handler easyThreadsConfigDAO_handler = new easyThreadsConfigDAO_Handler();

            nextID = easyThreadsConfigDAO_handler.GetNextID(nextID, FIELD_KEYID, TABLE_NAME);

            easyThreadsConfigDAO_handler = null;
            return nextID;
        }
        #endregion

        #region Private area
        private bool exists(int id)
        {
            bool result = false;

            if (currentDataTable != null)
            {
                // The id goes in unquoted, so the filter is KEYID = 7, a numeric match against the
                // reloaded rows.
                result = currentDataTable.Select(FIELD_KEYID + " = " + id).Length > 0;
            }

            return result;
        }

        private OleDbParameter[] getParameters(DataRow dataRow)
        {
            CommonFormatFunctions commonFormat = new CommonFormatFunctions();

            // Slots 0 id, 1 name and 2 value follow the _INDEX constants, which is the order
            // create sends; update reorders them. The id goes through ToString and
            // Convert.ToInt32, so an empty id cell throws.
            OleDbParameter[] parameters = new OleDbParameter[3];
            parameters[KEYID_INDEX] = new OleDbParameter(KEYID_PARAMETERNAME, Convert.ToInt32(dataRow[FIELD_KEYID].ToString()));
            parameters[KEYNAME_INDEX] = new OleDbParameter(KEYNAME_PARAMETERNAME, commonFormat.FormatStringForSave(dataRow[FIELD_KEYNAME].ToString()));
            parameters[KEYVALUE_INDEX] = new OleDbParameter(KEYVALUE_PARAMETERNAME, commonFormat.FormatStringForSave(dataRow[FIELD_KEYVALUE].ToString()));

            commonFormat = null;
            return parameters;
        }

        private bool create(DataRow dataRow)
        {
            easyThreadsConfigDAO_Handler easyThreadsConfigDAO_handler = new easyThreadsConfigDAO_Handler();
            // Sends the slots from getParameters unchanged, in the order id, name, value.
            bool result = easyThreadsConfigDAO_handler.ExecuteSproc(SP_INSERT, getParameters(dataRow), easyThreadsConfigDAO_handler.UserConnectionString);
            easyThreadsConfigDAO_handler = null;
            return result;
        }

        /// <summary>
        /// The update query takes the key name and value first and the key id last, for its WHERE
        /// clause.
        /// </summary>
        private bool update(DataRow dataRow)
        {
            easyThreadsConfigDAO_Handler easyThreadsConfigDAO_handler = new easyThreadsConfigDAO_Handler();
            OleDbParameter[] parameters = getParameters(dataRow);
            // Reorders to name, value, id. OLE DB binds by position, so passing the order from
            // getParameters straight in would put the id where the name is expected.
            OleDbParameter[] updateParameters = new OleDbParameter[] { parameters[KEYNAME_INDEX], parameters[KEYVALUE_INDEX], parameters[KEYID_INDEX] };
            bool result = easyThreadsConfigDAO_handler.ExecuteSproc(SP_UPDATE, updateParameters, easyThreadsConfigDAO_handler.UserConnectionString);
            easyThreadsConfigDAO_handler = null;
            return result;
        }

        private bool delete(DataRow dataRow)
        {
            easyThreadsConfigDAO_Handler easyThreadsConfigDAO_handler = new easyThreadsConfigDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];
            // A deleted row lets only its Original values be read, so the key id for the delete is
            // taken from that version; reading the current version would throw.
            parameters[KEYID_INDEX] = new OleDbParameter(KEYID_PARAMETERNAME, Convert.ToInt32(dataRow[FIELD_KEYID, DataRowVersion.Original].ToString()));
            bool result = easyThreadsConfigDAO_handler.ExecuteSproc(SP_DELETE, parameters, easyThreadsConfigDAO_handler.UserConnectionString);
            easyThreadsConfigDAO_handler = null;
            return result;
        }
        #endregion
    }
}
