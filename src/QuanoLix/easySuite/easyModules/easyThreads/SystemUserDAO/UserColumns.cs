/*
 * Reads the user's COLUMN records, merges them over a system DataTable, and writes that table's
 * pending changes back through stored procedures on the user connection. Every Load overload goes
 * through merge. merge runs one select procedure with at most one parameter and hands the result
 * to the handler's LoadUserData, keyed on COLUMNID, with COLUMNISDELETED as the deleted flag. Save
 * reads each row's state and sends changed rows to write or delete, both of which call Exists
 * first. It accepts all changes once the loop ends. GetNextID keeps its last result in an instance
 * field that feeds the next call.
 */
using System;
using System.Data;
using System.Data.OleDb;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
    /// <summary>
    /// The user's column layouts (COLUMN in the user database): the headings, widths and
    /// alignments the user set, merged over the system defaults when they are loaded.
    /// </summary>
    public class UserColumns
    {
        #region "Constants"
        /// <summary>
        /// Passed as the table name to every GetUserDataTable call here.
        /// </summary>
        public readonly string TABLE_NAME = "COLUMN";
        public readonly string FIELD_COLUMNID = "COLUMNID";
        public readonly string FIELD_COLUMNCHARTTYPEID = "COLUMNCHARTTYPEID";
        public readonly string FIELD_COLUMNMAPPINGNAME = "COLUMNMAPPINGNAME";
        public readonly string FIELD_COLUMNNAME = "COLUMNNAME";
        public readonly string FIELD_COLUMNWIDTH = "COLUMNWIDTH";
        public readonly string FIELD_COLUMNALIGNMENT = "COLUMNALIGNMENT";
        /// <summary>
        /// Save also reads this flag: an added or modified row whose value converts to true is
        /// deleted instead of written, but only when the table has this column at all.
        /// </summary>
        public readonly string FIELD_COLUMNISDELETED = "COLUMNISDELETED";
        public readonly string FIELD_CHANGECODE = "CHANGECODE";

        public readonly string SP_SELECT = "COLUMN_SELECT";
        public readonly string SP_SELECT_ALL = "COLUMN_SELECT_ALL";
        public readonly string SP_SELECT_BYNAME = "COLUMN_SELECT_BYNAME";
        public readonly string SP_SELECT_BYCHARTTYPE = "COLUMN_SELECT_BYCHARTTYPE";
        public readonly string SP_SELECT_MAXID = "COLUMN_SELECT_MAXID";
        public readonly string SP_INSERT = "COLUMN_INSERT";
        public readonly string SP_UPDATE = "COLUMN_UPDATE";
        public readonly string SP_DELETE = "COLUMN_DELETE";

        /// <summary>
        /// Slot positions in the insert parameter array; the update takes the same values with the
        /// id moved to the end, for its WHERE clause.
        /// </summary>
        public readonly int COLUMNID_INDEX = 0;
        public readonly int COLUMNCHARTTYPEID_INDEX = 1;
        public readonly int COLUMNMAPPINGNAME_INDEX = 2;
        public readonly int COLUMNNAME_INDEX = 3;
        public readonly int COLUMNWIDTH_INDEX = 4;
        public readonly int COLUMNALIGNMENT_INDEX = 5;

        public readonly string COLUMNID_PARAMETERNAME = "@ColumnID";
        public readonly string COLUMNCHARTTYPEID_PARAMETERNAME = "@ColumnChartTypeID";
        public readonly string COLUMNMAPPINGNAME_PARAMETERNAME = "@ColumnMappingName";
        public readonly string COLUMNNAME_PARAMETERNAME = "@ColumnName";
        public readonly string COLUMNWIDTH_PARAMETERNAME = "@ColumnWidth";
        public readonly string COLUMNALIGNMENT_PARAMETERNAME = "@ColumnAlignment";
        #endregion

        /// <summary>
        /// Last id returned by GetNextID on this instance; it starts at 0 and is handed back to the
        /// handler on each call.
        /// </summary>
        private int nextID = 0;

        public UserColumns()
        {
        }

        #region "Loads"
        /// <summary>
        /// A null parameter sends no parameter array at all. When the select returns a null table,
        /// the system table comes back untouched. Otherwise the table LoadUserData returns replaces
        /// it, so callers should use the return value rather than the table they passed in.
        /// </summary>
        private DataTable merge(DataTable systemDataTable, string sprocName, OleDbParameter parameter)
        {
            easyThreadsSystemUserDAO_Handler userDataClass = new easyThreadsSystemUserDAO_Handler();
            OleDbParameter[] parameters = null;
            if (parameter != null)
            {
                parameters = new OleDbParameter[] { parameter };
            }
            DataTable userDataTable = userDataClass.GetUserDataTable(sprocName, parameters, TABLE_NAME);
            if (userDataTable != null)
            {
                systemDataTable = userDataClass.LoadUserData(systemDataTable, userDataTable, FIELD_COLUMNID, FIELD_COLUMNISDELETED);
            }
            userDataClass = null;
            return systemDataTable;
        }

        public DataTable Load(DataTable systemDataTable)
        {
            return merge(systemDataTable, SP_SELECT_ALL, null);
        }

        public DataTable Load(DataTable systemDataTable, int id)
        {
            return merge(systemDataTable, SP_SELECT, new OleDbParameter(COLUMNID_PARAMETERNAME, id));
        }

        public DataTable Load(DataTable systemDataTable, string name)
        {
            CommonFormatFunctions formatFunctions = new CommonFormatFunctions();
            // The name goes through FormatStringForSave, as write does before storing it, so the
            // lookup compares like with like.
            DataTable dataTable = merge(systemDataTable, SP_SELECT_BYNAME, new OleDbParameter(COLUMNNAME_PARAMETERNAME, formatFunctions.FormatStringForSave(name)));
            formatFunctions = null;
            return dataTable;
        }

        public DataTable LoadByChartType(DataTable systemDataTable, int charttypeid)
        {
            return merge(systemDataTable, SP_SELECT_BYCHARTTYPE, new OleDbParameter(COLUMNCHARTTYPEID_PARAMETERNAME, charttypeid));
        }
        #endregion

        #region "Save"
        /// <summary>
        /// Writes every added, changed or removed column to the user database, then accepts the
        /// changes.
        /// </summary>
        public bool Save(DataTable systemDataTable)
        {
            // A null table saves nothing. The method returns true in every case, whatever the
            // procedures report.
            if (systemDataTable != null)
            {
                easyThreadsSystemUserDAO_Handler userDataClass = new easyThreadsSystemUserDAO_Handler();

                foreach (DataRow systemDataRow in systemDataTable.Rows)
                {
                    // Unchanged and detached rows fall through the switch with no database call.
                    switch (systemDataRow.RowState)
                    {
                        case DataRowState.Added:
                        case DataRowState.Modified:
                            // Example: a row added in this session with COLUMNISDELETED set to
                            // true goes to delete with its Current values. delete writes it first
                            // if the store lacks it, then runs the delete procedure.
                            if (systemDataTable.Columns.Contains(FIELD_COLUMNISDELETED) && userDataClass.ConvertStringToBoolean(systemDataRow[FIELD_COLUMNISDELETED].ToString()))
                            {
                                delete(systemDataRow, DataRowVersion.Current);
                            }
                            else
                            {
                                write(systemDataRow);
                            }
                            break;
                        case DataRowState.Deleted:
                            // A deleted row's Current values cannot be read, so its id is taken
                            // from the Original version.
                            delete(systemDataRow, DataRowVersion.Original);
                            break;
                    }
                }
                // Runs once after the loop. It removes Deleted rows from the collection and marks
                // the rest Unchanged, which would break the foreach if done inside it.
                systemDataTable.AcceptChanges();
                userDataClass = null;
            }

            return true;
        }

        private void write(DataRow systemDataRow)
        {
            easyThreadsSystemUserDAO_Handler userDataClass = new easyThreadsSystemUserDAO_Handler();
            CommonFormatFunctions formatFunctions = new CommonFormatFunctions();

            // Convert.ToInt32 throws when the id is empty or not numeric, so a row needs a
            // COLUMNID before it is saved.
            int id = Convert.ToInt32(systemDataRow[FIELD_COLUMNID].ToString());

            // Filled in insert order through the INDEX constants. The name is formatted for
            // storage, while the mapping name and alignment go as plain text.
            OleDbParameter[] parameters = new OleDbParameter[6];
            parameters[COLUMNID_INDEX] = new OleDbParameter(COLUMNID_PARAMETERNAME, id);
            parameters[COLUMNCHARTTYPEID_INDEX] = new OleDbParameter(COLUMNCHARTTYPEID_PARAMETERNAME, (int)userDataClass.ConvertStringToNumber(systemDataRow[FIELD_COLUMNCHARTTYPEID].ToString()));
            parameters[COLUMNMAPPINGNAME_INDEX] = new OleDbParameter(COLUMNMAPPINGNAME_PARAMETERNAME, systemDataRow[FIELD_COLUMNMAPPINGNAME].ToString());
            parameters[COLUMNNAME_INDEX] = new OleDbParameter(COLUMNNAME_PARAMETERNAME, formatFunctions.FormatStringForSave(systemDataRow[FIELD_COLUMNNAME].ToString()));
            parameters[COLUMNWIDTH_INDEX] = new OleDbParameter(COLUMNWIDTH_PARAMETERNAME, (int)userDataClass.ConvertStringToNumber(systemDataRow[FIELD_COLUMNWIDTH].ToString()));
            parameters[COLUMNALIGNMENT_INDEX] = new OleDbParameter(COLUMNALIGNMENT_PARAMETERNAME, systemDataRow[FIELD_COLUMNALIGNMENT].ToString());

            // OleDb binds parameters by position, and the update procedure takes the id last. So
            // the insert order [id, chart type, mapping, name, width, alignment] becomes [chart
            // type, mapping, name, width, alignment, id].
            if (Exists(id))
            {
                OleDbParameter[] updateParameters = new OleDbParameter[6];
                Array.Copy(parameters, 1, updateParameters, 0, 5);
                updateParameters[5] = parameters[COLUMNID_INDEX];
                userDataClass.ExecuteSproc(SP_UPDATE, updateParameters, userDataClass.UserConnectionString);
            }
            else
            {
                userDataClass.ExecuteSproc(SP_INSERT, parameters, userDataClass.UserConnectionString);
            }

            formatFunctions = null;
            userDataClass = null;
        }

        private void delete(DataRow systemDataRow, DataRowVersion version)
        {
            easyThreadsSystemUserDAO_Handler userDataClass = new easyThreadsSystemUserDAO_Handler();

            int id = Convert.ToInt32(systemDataRow[FIELD_COLUMNID, version].ToString());
            // Only a row still in the table (Current version) can be passed to write, which reads
            // default values. A removed row is readable only as Original, so it goes straight to
            // the delete procedure even if the store lacks it.
            if (!Exists(id) && version == DataRowVersion.Current)
            {
                write(systemDataRow);
            }

            OleDbParameter[] parameters = new OleDbParameter[1];
            // Uses the id read from the requested version, so this works for removed rows too.
            parameters[COLUMNID_INDEX] = new OleDbParameter(COLUMNID_PARAMETERNAME, id);
            userDataClass.ExecuteSproc(SP_DELETE, parameters, userDataClass.UserConnectionString);

            userDataClass = null;
        }
        #endregion

        #region "Find"
        public bool Exists(int id)
        {
            easyThreadsSystemUserDAO_Handler userDataClass = new easyThreadsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];
            parameters[COLUMNID_INDEX] = new OleDbParameter(COLUMNID_PARAMETERNAME, id);
            // Each call is a separate query on the user connection, and write and delete each
            // trigger one.
            DataTable userDataTable = userDataClass.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);
            userDataClass = null;

            return userDataTable != null && userDataTable.Rows.Count > 0;
        }

        public int GetNextID()
        {
            easyThreadsSystemUserDAO_Handler dataHandler = new easyThreadsSystemUserDAO_Handler();
            // The previous result is passed in and the new one stored back, so successive calls on
            // the same instance chain from it.
            nextID = dataHandler.GetNextID(nextID, SP_SELECT_MAXID, TABLE_NAME, FIELD_COLUMNID);
            dataHandler = null;
            return nextID;
        }
        #endregion
    }
}
