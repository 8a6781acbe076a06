/*
 * Fetches chart type rows by running one of three stored procedures through
 * easyThreadsConfigDAO_Handler.GetSystemDataTable: all rows, the rows for one ID, or the rows for
 * one name. Each successful Load names the table CHARTTYPE, stores it in currentDataTable and
 * accepts its changes, and that table becomes the cache the Find methods search in memory with
 * DataTable.Select. Find runs the full Load only when the cache is null, or is both unnamed and
 * empty. After Load(id) or Load(name), a Find searches just the filtered rows. The Find overloads
 * that take a table replace the cache before searching.
 */
using System;
using System.Data;

namespace QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO
{
    public class ChartTypes
    {
        #region Members
        /// <summary>
        /// Shared cache. It is replaced by every Load that gets a non-null table and by both Find
        /// overloads that take a table, and callers may also set it directly.
        /// </summary>
        public DataTable currentDataTable;
        #endregion

        #region Public declarations for SPROCS

        public readonly string TABLE_NAME = "CHARTTYPE";
        public readonly string PLURAL_TABLE_NAME = "CHARTTYPES";

        public readonly string FIELD_CHARTTYPEID = "CHARTTYPEID";
        public readonly string FIELD_CHARTTYPENAME = "CHARTTYPENAME";
        public readonly string FIELD_CHARTTYPEDESCRIPTION = "CHARTTYPEDESCRIPTION";

        public readonly string SP_SELECT = "CHARTTYPE_SELECT";
        public readonly string SP_SELECT_ALL = "CHARTTYPE_SELECT_ALL";
        public readonly string SP_SELECT_BYNAME = "CHARTTYPE_SELECT_BYNAME";

        #endregion

        #region Public declarations for Stored Procedure Arg Indexes

        /// <summary>
        /// Each Load builds a one-element parameter array, so only slot 0 exists; both Load(int)
        /// and Load(string) put their single parameter there.
        /// </summary>
        public readonly int CHARTTYPEID_INDEX = 0;
        public readonly int CHARTTYPENAME_INDEX = 1;
        public readonly int CHARTTYPEDESCRIPTION_INDEX = 2;

        public readonly string CHARTTYPEID_PARAMETERNAME = "@ChartTypeID";
        public readonly string CHARTTYPENAME_PARAMETERNAME = "@ChartTypeName";
        public readonly string CHARTTYPEDESCRIPTION_PARAMETERNAME = "@ChartTypeDescription";
        #endregion

        #region Constructors
#pragma warning disable 169, 414, 219
        public ChartTypes() : base()
        {
            ; // empty block
        }
#pragma warning restore 169, 414, 219
        #endregion

        /// <summary>
        /// Runs the select-all procedure with no parameters. On a null result the method returns
        /// null and leaves the earlier cache in place. Otherwise AcceptChanges marks every row
        /// Unchanged, so later edits show as modifications against the loaded state.
        /// </summary>
        public DataTable Load()
        {
            easyThreadsConfigDAO_Handler h = new easyThreadsConfigDAO_Handler();

            DataTable dataTable = h.GetSystemDataTable(SP_SELECT_ALL, null, TABLE_NAME);
            if (dataTable != null)
            {
                dataTable.TableName = TABLE_NAME;
                this.currentDataTable = dataTable;
                this.currentDataTable.AcceptChanges();
            }

            h = null;

            return dataTable;
        }

        /// <summary>
        /// Afterwards the cache holds only the rows returned for this ID, so a later Find(int) for
        /// a different ID searches just those rows and returns null.
        /// </summary>
        public DataTable Load(int id)
        {
            easyThreadsConfigDAO_Handler h = new easyThreadsConfigDAO_Handler();

            System.Data.OleDb.OleDbParameter[] parameterArray = new System.Data.OleDb.OleDbParameter[1];

            System.Data.OleDb.OleDbParameter parameter = new System.Data.OleDb.OleDbParameter(this.CHARTTYPEID_PARAMETERNAME, id);
            parameterArray[CHARTTYPEID_INDEX] = parameter;

            DataTable dataTable = h.GetSystemDataTable(SP_SELECT, parameterArray, TABLE_NAME);
            if (dataTable != null)
            {
                dataTable.TableName = TABLE_NAME;
                this.currentDataTable = dataTable;
                this.currentDataTable.AcceptChanges();
            }

            h = null;
            return dataTable;
        }

        public DataTable Load(string name)
        {
            easyThreadsConfigDAO_Handler h = new easyThreadsConfigDAO_Handler();

            System.Data.OleDb.OleDbParameter[] parameterArray = new System.Data.OleDb.OleDbParameter[1];

            System.Data.OleDb.OleDbParameter parameter = new System.Data.OleDb.OleDbParameter(this.CHARTTYPENAME_PARAMETERNAME, name);
            parameterArray[CHARTTYPEID_INDEX] = parameter;

            DataTable dataTable = h.GetSystemDataTable(SP_SELECT_BYNAME, parameterArray, TABLE_NAME);
            if (dataTable != null)
            {
                dataTable.TableName = TABLE_NAME;
                this.currentDataTable = dataTable;
                this.currentDataTable.AcceptChanges();
            }

            h = null;
            return dataTable;
        }

        public DataRow Find(DataTable dataTable, int id)
        {
            this.currentDataTable = dataTable;

            DataRow dataRow = Find(id);

            return dataRow;
        }
        public DataRow Find(int id)
        {
            DataRow dataRow = null;

            // A table named by Load stays cached even if it came back empty, so an empty result is
            // not queried again. Only a null cache or an unnamed, row-less table triggers the full
            // Load.
            if (this.currentDataTable == null || (this.currentDataTable.TableName == "" && this.currentDataTable.Rows.Count == 0))
            {
                this.currentDataTable = Load();
            }

            // Without a CHARTTYPEID column the method returns null instead of filtering on an
            // unknown column.
            if (this.currentDataTable.Columns.Contains(FIELD_CHARTTYPEID))
            {
                // Converting the column to Int32 makes the match numeric whatever the stored type.
                // For id 5 the filter reads Convert(CHARTTYPEID, 'System.Int32') = 5, and the
                // first matching row is returned.
                DataRow[] dataRowArray = this.currentDataTable.Select("Convert(" + FIELD_CHARTTYPEID + ", 'System.Int32') = " + id);
                if (dataRowArray != null)
                {
                    if (dataRowArray.Length > 0)
                    {
                        dataRow = dataRowArray[0];
                    }
                }
            }

            return dataRow;
        }


        public DataRow Find(DataTable dataTable, string name)
        {
            this.currentDataTable = dataTable;

            DataRow dataRow = Find(name);

            return dataRow;
        }
        public DataRow Find(string name)
        {
            DataRow dataRow = null;

            if (this.currentDataTable == null || (this.currentDataTable.TableName == "" && this.currentDataTable.Rows.Count == 0))
            {
                this.currentDataTable = Load();
            }

            if (this.currentDataTable.Columns.Contains(FIELD_CHARTTYPENAME))
            {
                // Single quotes in the name are doubled so the filter literal stays closed: O'Neil
                // becomes 'O''Neil'. A null name searches for an empty name, and matching follows
                // the table's CaseSensitive setting.
                DataRow[] dataRowArray = this.currentDataTable.Select(FIELD_CHARTTYPENAME + " = '" + (name ?? "").Replace("'", "''") + "'");
                if (dataRowArray != null)
                {
                    if (dataRowArray.Length > 0)
                    {
                        dataRow = dataRowArray[0];
                    }
                }
            }

            return dataRow;
        }

    }
}
