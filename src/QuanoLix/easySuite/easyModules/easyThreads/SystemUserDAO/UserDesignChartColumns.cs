/*
 * Writes a thread chart's column rows to DESIGNCHARTCOLUMN on the user connection, where chart
 * index and column id together identify a record. Save goes through every row in the table.
 * Removed rows are deleted by their Original key values. Every other row, changed or not, is
 * inserted or updated depending on what exists finds. Procedure failures are folded into one
 * boolean, and the table's changes are accepted whatever the outcome. GetNextID asks the handler
 * for a fresh column id starting from the caller's value.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
    /// <summary>
    /// The column layout of each thread chart (DESIGNCHARTCOLUMN in the user database), kept per
    /// chart index beside the layout written into the chart file.
    /// </summary>
    public class UserDesignChartColumns
    {
        #region "Constants"
        /// <summary>
        /// Passed as the table name to GetUserDataTable in exists.
        /// </summary>
        public readonly string TABLE_NAME = "DESIGNCHARTCOLUMN";
        public readonly string FIELD_COLUMNID = "COLUMNID";
        public readonly string FIELD_COLUMNCHARTTYPEID = "COLUMNCHARTTYPEID";
        /// <summary>
        /// Together with COLUMNID, forms the key that Save and exists match on, so the same column
        /// id is a separate record under each chart index.
        /// </summary>
        public readonly string FIELD_COLUMNCHARTINDEX = "COLUMNCHARTINDEX";
        public readonly string FIELD_COLUMNMAPPINGNAME = "COLUMNMAPPINGNAME";
        public readonly string FIELD_COLUMNNAME = "COLUMNNAME";
        public readonly string FIELD_COLUMNWIDTH = "COLUMNWIDTH";
        public readonly string FIELD_COLUMNALIGNMENT = "COLUMNALIGNMENT";

        /// <summary>
        /// Returns every column of one chart index; exists narrows the result to a single id in
        /// memory.
        /// </summary>
        public readonly string SP_SELECT_BYCHARTINDEX = "DESIGNCHARTCOLUMN_SELECT_BYCHARTINDEX";
        public readonly string SP_SELECT_MAXID = "DESIGNCHARTCOLUMN_SELECT_MAXID";
        public readonly string SP_INSERT = "DESIGNCHARTCOLUMN_INSERT";
        public readonly string SP_UPDATE = "DESIGNCHARTCOLUMN_UPDATE";
        public readonly string SP_DELETE = "DESIGNCHARTCOLUMN_DELETE";

        /// <summary>
        /// Slot positions in the insert parameter array; the update takes the values after the
        /// two key columns first and the chart index and column id last, for its WHERE clause.
        /// </summary>
        public readonly int COLUMNCHARTINDEX_INDEX = 0;
        public readonly int COLUMNID_INDEX = 1;
        public readonly int COLUMNCHARTTYPEID_INDEX = 2;
        public readonly int COLUMNMAPPINGNAME_INDEX = 3;
        public readonly int COLUMNNAME_INDEX = 4;
        public readonly int COLUMNWIDTH_INDEX = 5;
        public readonly int COLUMNALIGNMENT_INDEX = 6;

        public readonly string COLUMNCHARTINDEX_PARAMETERNAME = "@ColumnChartIndex";
        public readonly string COLUMNID_PARAMETERNAME = "@ColumnID";
        public readonly string COLUMNCHARTTYPEID_PARAMETERNAME = "@ColumnChartTypeID";
        public readonly string COLUMNMAPPINGNAME_PARAMETERNAME = "@ColumnMappingName";
        public readonly string COLUMNNAME_PARAMETERNAME = "@ColumnName";
        public readonly string COLUMNWIDTH_PARAMETERNAME = "@ColumnWidth";
        public readonly string COLUMNALIGNMENT_PARAMETERNAME = "@ColumnAlignment";
        #endregion

        public UserDesignChartColumns()
        {
        }

        #region "Save"
        /// <summary>
        /// Writes the chart's column rows, keyed by chart index and column id: rows the user
        /// database lacks are inserted, the others updated, removed ones deleted.
        /// </summary>
        public bool Save(DataTable systemDataTable)
        {
            // Starts true and is ANDed with each procedure result, so one failure makes the whole
            // save report false.
            bool result = true;

            // A null table saves nothing and returns true.
            if (systemDataTable != null)
            {
                easyThreadsSystemUserDAO_Handler userDataClass = new easyThreadsSystemUserDAO_Handler();

                foreach (DataRow systemDataRow in systemDataTable.Rows)
                {
                    // Removed rows expose only their Original values, so both key parts are read
                    // from that version.
                    if (systemDataRow.RowState == DataRowState.Deleted)
                    {
                        OleDbParameter[] parameters = new OleDbParameter[2];
                        parameters[COLUMNCHARTINDEX_INDEX] = new OleDbParameter(COLUMNCHARTINDEX_PARAMETERNAME, (int)userDataClass.ConvertStringToNumber(systemDataRow[FIELD_COLUMNCHARTINDEX, DataRowVersion.Original].ToString()));
                        parameters[COLUMNID_INDEX] = new OleDbParameter(COLUMNID_PARAMETERNAME, (int)userDataClass.ConvertStringToNumber(systemDataRow[FIELD_COLUMNID, DataRowVersion.Original].ToString()));
                        // ExecuteSproc sits before && so it still runs after an earlier failure;
                        // result && ExecuteSproc would skip every write after the first false.
                        result = userDataClass.ExecuteSproc(SP_DELETE, parameters, userDataClass.UserConnectionString) && result;
                    }
                    else
                    {
                        // Unchanged rows also reach this branch, so each one costs an existence
                        // query and an update.
                        int chartIndex = (int)userDataClass.ConvertStringToNumber(systemDataRow[FIELD_COLUMNCHARTINDEX].ToString());
                        int id = (int)userDataClass.ConvertStringToNumber(systemDataRow[FIELD_COLUMNID].ToString());

                        // Insert order follows the INDEX constants: chart index, id, chart type,
                        // mapping name, name, width, alignment.
                        OleDbParameter[] parameters = new OleDbParameter[7];
                        parameters[COLUMNCHARTINDEX_INDEX] = new OleDbParameter(COLUMNCHARTINDEX_PARAMETERNAME, chartIndex);
                        parameters[COLUMNID_INDEX] = new OleDbParameter(COLUMNID_PARAMETERNAME, id);
                        parameters[COLUMNCHARTTYPEID_INDEX] = new OleDbParameter(COLUMNCHARTTYPEID_PARAMETERNAME, (int)userDataClass.ConvertStringToNumber(systemDataRow[FIELD_COLUMNCHARTTYPEID].ToString()));
                        parameters[COLUMNMAPPINGNAME_INDEX] = new OleDbParameter(COLUMNMAPPINGNAME_PARAMETERNAME, systemDataRow[FIELD_COLUMNMAPPINGNAME].ToString());
                        parameters[COLUMNNAME_INDEX] = new OleDbParameter(COLUMNNAME_PARAMETERNAME, systemDataRow[FIELD_COLUMNNAME].ToString());
                        parameters[COLUMNWIDTH_INDEX] = new OleDbParameter(COLUMNWIDTH_PARAMETERNAME, (int)userDataClass.ConvertStringToNumber(systemDataRow[FIELD_COLUMNWIDTH].ToString()));
                        parameters[COLUMNALIGNMENT_INDEX] = new OleDbParameter(COLUMNALIGNMENT_PARAMETERNAME, systemDataRow[FIELD_COLUMNALIGNMENT].ToString());

                        // The caller's handler is reused, so the existence check adds a query but
                        // no new handler.
                        if (exists(userDataClass, chartIndex, id))
                        {
                            OleDbParameter[] updateParameters = new OleDbParameter[7];
                            // Example: slots 2 to 6 (chart type, mapping name, name, width,
                            // alignment) move to 0 to 4. Chart index then goes to slot 5 and id to
                            // slot 6, matching the update procedure's positional parameters.
                            Array.Copy(parameters, 2, updateParameters, 0, 5);
                            updateParameters[5] = parameters[COLUMNCHARTINDEX_INDEX];
                            updateParameters[6] = parameters[COLUMNID_INDEX];
                            result = userDataClass.ExecuteSproc(SP_UPDATE, updateParameters, userDataClass.UserConnectionString) && result;
                        }
                        else
                        {
                            result = userDataClass.ExecuteSproc(SP_INSERT, parameters, userDataClass.UserConnectionString) && result;
                        }
                    }
                }

                // Runs after the loop even when result is false, so rows whose write failed are no
                // longer marked as pending.
                systemDataTable.AcceptChanges();
                userDataClass = null;
            }

            return result;
        }

        private bool exists(easyThreadsSystemUserDAO_Handler userDataClass, int chartIndex, int id)
        {
            OleDbParameter[] parameters = new OleDbParameter[1];
            // Only the chart index is sent; the id is matched afterwards.
            parameters[0] = new OleDbParameter(COLUMNCHARTINDEX_PARAMETERNAME, chartIndex);
            DataTable userDataTable = userDataClass.GetUserDataTable(SP_SELECT_BYCHARTINDEX, parameters, TABLE_NAME);

            // id is an int, so the filter is always a numeric comparison. A null result counts as
            // absent and leads to an insert.
            return userDataTable != null && userDataTable.Select(FIELD_COLUMNID + " = " + id).Length > 0;
        }
        #endregion

        #region "Get"
        /// <summary>
        /// The next free column id: above the given id and above every stored id.
        /// </summary>
        public int GetNextID(int nextid)
        {
            easyThreadsSystemUserDAO_Handler dataHandler = new easyThreadsSystemUserDAO_Handler();
            // No counter is kept on this instance; the caller's nextid is the only value carried
            // between calls.
            int nextID = dataHandler.GetNextID(nextid, SP_SELECT_MAXID, TABLE_NAME, FIELD_COLUMNID);
            dataHandler = null;
            return nextID;
        }
        #endregion
    }
}
