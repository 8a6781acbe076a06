/*
 * Reads rows of the CONFIG key/value table, each tied to a module ID, by running stored procedures
 * through easyThreadsConfigDAO_Handler.GetSystemDataTable: all rows, one key ID, one key name, or
 * one module. Each non-null result is named CONFIG, cached in currentDataTable and has its changes
 * accepted. The Find methods search that cache in memory with DataTable.Select, and the overloads
 * taking a table swap it in first. Config_Module_easyThreads.Load is a caller of LoadByModule.
 */
using System;
using System.Data;

using QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO;

namespace QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO
{
    public class Configs
    {
        #region Members
        private const string MODULENAME = "Configs.cs";
        /// <summary>
        /// Shared between calls. Each Load with a non-null result and each Find or FindByModuleID
        /// overload that takes a table replaces it; the other overloads search whatever it holds.
        /// </summary>
        public DataTable currentDataTable;
        #endregion
        #region Public declarations for SPROCS
        public readonly string TABLE_NAME = "CONFIG";
        public readonly string PLURAL_TABLE_NAME = "CONFIGS";
        public readonly string FIELD_KEYID= "KEYID";
        public readonly string FIELD_MODULEID = "MODULEID";
        public readonly string FIELD_KEYNAME = "KEYNAME";
        public readonly string FIELD_KEYVALUE = "KEYVALUE";
        public readonly string SP_SELECT = "CONFIG_SELECT";
        public readonly string SP_SELECT_ALL = "CONFIG_SELECT_ALL";
        public readonly string SP_SELECT_BYNAME = "CONFIG_SELECT_BYNAME";
        public readonly string SP_SELECT_BYMODULE = "CONFIG_SELECT_BYMODULE";
        #endregion
        #region Public declarations for Stored Procedure Arg Indexes
        /// <summary>
        /// Every Load here builds a one-element parameter array and puts its single parameter at
        /// KEYID_INDEX, slot 0, whether it carries a key ID, a name or a module ID.
        /// </summary>
        public readonly int KEYID_INDEX = 0;
        public readonly int MODULEID_INDEX = 1;
        public readonly int KEYNAME_INDEX = 2;
        public readonly int KEYVALUE_INDEX = 3;
        public readonly string KEYID_PARAMETERNAME = "@KeyID";
        public readonly string MODULEID_PARAMETERNAME = "@ModuleId";
        public readonly string KEYNAME_PARAMETERNAME = "@KeyName";
        public readonly string KEYVALUE_PARAMETERNAME = "@KeyValue";
        #endregion

        #region Constructors
#pragma warning disable 169, 414, 219
        public Configs() : base()
        {
            ; // empty block
        }
#pragma warning restore 169, 414, 219
        #endregion

        /// <summary>
        /// A null result from the handler is returned as is and leaves the earlier cache in place;
        /// AcceptChanges marks the loaded rows Unchanged.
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

        public DataTable Load(int id)
        {
            easyThreadsConfigDAO_Handler h = new easyThreadsConfigDAO_Handler();

            System.Data.OleDb.OleDbParameter[] parameterArray = new System.Data.OleDb.OleDbParameter[1];

            System.Data.OleDb.OleDbParameter parameter = new System.Data.OleDb.OleDbParameter(this.KEYID_PARAMETERNAME, id);
            parameterArray[KEYID_INDEX] = parameter;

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

            System.Data.OleDb.OleDbParameter parameter = new System.Data.OleDb.OleDbParameter(this.KEYNAME_PARAMETERNAME, name);
            parameterArray[KEYID_INDEX] = parameter;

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

        public DataTable LoadByModule(int moduleid)
        {
            easyThreadsConfigDAO_Handler h = new easyThreadsConfigDAO_Handler();

            System.Data.OleDb.OleDbParameter[] parameterArray = new System.Data.OleDb.OleDbParameter[1];

            System.Data.OleDb.OleDbParameter parameter = new System.Data.OleDb.OleDbParameter(this.MODULEID_PARAMETERNAME, moduleid);
            parameterArray[KEYID_INDEX] = parameter;

            DataTable dataTable = h.GetSystemDataTable(SP_SELECT_BYMODULE, parameterArray, TABLE_NAME);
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
        /// Because the given table replaces the cache, later calls without a table also search it;
        /// passing null makes Find(id) load every row.
        /// </summary>
        public DataRow Find(DataTable dataTable, int id)
        {
            this.currentDataTable = dataTable;

            DataRow dataRow = Find(id);

            return dataRow;
        }

        public DataRow Find(int id)
        {
            DataRow dataRow = null;

            // Unlike ChartTypes, the reload test here is no columns and no rows, so any table that
            // has a schema is searched as it is, even when empty. The whole table is loaded, so a
            // later Find for another setting searches every row.
            if (this.currentDataTable == null || (this.currentDataTable.Columns.Count == 0 && this.currentDataTable.Rows.Count == 0))
            {
                this.currentDataTable = Load();
            }

            // Unlike ChartTypes, there is no column check here, so a cached table without KEYID
            // makes Select throw. For id 7 the filter is Convert(KEYID, 'System.Int32') = 7, and
            // the first match is returned, or null when none match.
            DataRow[] dataRowArray = this.currentDataTable.Select("Convert(" + FIELD_KEYID + ", 'System.Int32') = " + id);

            if (dataRowArray.Length > 0)
            {
                dataRow = dataRowArray[0];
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

            // The whole table is loaded, so a later Find for another setting searches every row.
            if (this.currentDataTable == null || (this.currentDataTable.Columns.Count == 0 && this.currentDataTable.Rows.Count == 0))
            {
                this.currentDataTable = Load();
            }

            // Quotes in the key name are doubled to keep the literal closed, so User's Dir is
            // matched as 'User''s Dir'; a null name matches an empty key name.
            DataRow[] dataRowArray = this.currentDataTable.Select(FIELD_KEYNAME + " = '" + (name ?? "").Replace("'", "''") + "'");

            if (dataRowArray.Length > 0)
            {
                dataRow = dataRowArray[0];
            }

            return dataRow;
        }

        public DataRow[] FindByModuleID(DataTable dataTable, int id)
        {
            this.currentDataTable = dataTable;

            DataRow[] dataRow = FindByModuleID(id);

            return dataRow;
        }

        /// <summary>
        /// Returns every cached row whose MODULEID converts to the given number, as an empty array
        /// rather than null when none match. The rows belong to the cached table, so edits to them
        /// change it.
        /// </summary>
        public DataRow[] FindByModuleID(int id)
        {
            // The whole table is loaded, so a later call for another module searches every row.
            if (this.currentDataTable == null || (this.currentDataTable.Columns.Count == 0 && this.currentDataTable.Rows.Count == 0))
            {
                this.currentDataTable = Load();
            }

            DataRow[] dataRowArray = this.currentDataTable.Select("Convert(" + FIELD_MODULEID + ", 'System.Int32') = " + id);

            return dataRowArray;
        }
    }
}
