using System;
using System.Data;
using System.Data.OleDb;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO
{
    /// <summary>
    /// The keywords the sewing patterns are tagged with. The shipped rows come from the system
    /// database and the user's rows are merged over them (UserKeywords). A module's keywords are
    /// the ones linked to it in MODULEKEYWORD; the tables loaded by module carry the module id.
    /// Works on one in-memory table, currentDataTable, which every Load and every overload that
    /// takes a DataTable replaces.
    /// </summary>
    public class Keywords
    {
        // variables
        public DataTable currentDataTable;

        // table names
        public readonly string TABLE_NAME = "KEYWORD";
        public readonly string PLURAL_TABLE_NAME = "KEYWORDS";
        public readonly string FIELD_KEYWORDID = "KEYWORDID";
        public readonly string FIELD_KEYWORDNAME = "KEYWORDNAME";
        public readonly string FIELD_KEYWORDLASTUPDATED = "KEYWORDLASTUPDATED";
        public readonly string FIELD_KEYWORDISDELETED = "KEYWORDISDELETED";
        public readonly string FIELD_KEYWORDCHANGECODE = "CHANGECODE";
        // from the join on MODULEKEYWORD
        public readonly string FIELD_MODULEKEYWORDMODULEID = "MODULEKEYWORDMODULEID";
        public readonly string FIELD_KEYWORDMODULEID = "KEYWORDMODULEID";

        // sp's
        public readonly string SP_SELECT = "KEYWORD_SELECT";
        public readonly string SP_SELECT_ALL = "KEYWORD_SELECT_ALL";
        public readonly string SP_SELECT_BYMODULE = "KEYWORD_SELECT_BYMODULE";

        // field indices
        public readonly int KEYWORDID_INDEX = 0;

        // parameter names
        public readonly string KEYWORDID_PARAMETERNAME = "@KeywordID";
        public readonly string MODULEKEYWORDMODULEID_PARAMETERNAME = "@ModuleKeywordModuleID";

        private int nextID = 0;

        public Keywords()
        {
        }

        #region Load

        /// <summary>
        /// Loads every keyword, with the user's rows merged in.
        /// </summary>
        public DataTable Load()
        {
            easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();
            DataTable queryTable = dbFunctions.GetSystemDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            if (queryTable != null)
            {
                UserKeywords userTable = new UserKeywords();
                queryTable = userTable.Load(queryTable);
                SetCurrentDataTable(queryTable);
                userTable = null;
            }

            dbFunctions = null;
            return (queryTable);
        }

        /// <summary>
        /// Loads the keyword with this id, with the user's row for it merged in.
        /// </summary>
        public DataTable Load(int id)
        {
            easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();

            OleDbParameter[] parameterArray = new OleDbParameter[1];
            parameterArray[KEYWORDID_INDEX] = new OleDbParameter(KEYWORDID_PARAMETERNAME, id);
            DataTable queryTable = dbFunctions.GetSystemDataTable(SP_SELECT, parameterArray, TABLE_NAME);

            if (queryTable != null)
            {
                UserKeywords userTable = new UserKeywords();
                queryTable = userTable.Load(queryTable, id);
                SetCurrentDataTable(queryTable);
                userTable = null;
            }

            dbFunctions = null;
            return (queryTable);
        }

        /// <summary>
        /// Loads the keywords of the module, with the user's keywords of the module merged in.
        /// </summary>
        public DataTable LoadByModule(int moduleID)
        {
            easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();

            OleDbParameter[] parameterArray = new OleDbParameter[1];
            parameterArray[KEYWORDID_INDEX] = new OleDbParameter(MODULEKEYWORDMODULEID_PARAMETERNAME, moduleID);
            DataTable queryTable = dbFunctions.GetSystemDataTable(SP_SELECT_BYMODULE, parameterArray, TABLE_NAME);

            if (queryTable != null)
            {
                UserKeywords userTable = new UserKeywords();
                queryTable = userTable.LoadByModule(queryTable, moduleID);
                if (queryTable.Columns.Contains(FIELD_KEYWORDMODULEID))
                {
                    foreach (DataRow dataRow in queryTable.Rows)
                    {
                        if (dataRow[FIELD_KEYWORDMODULEID] == DBNull.Value)
                        {
                            dataRow[FIELD_KEYWORDMODULEID] = moduleID;
                        }
                    }
                }
                SetCurrentDataTable(queryTable);
                userTable = null;
            }

            dbFunctions = null;
            return (queryTable);
        }

        private void SetCurrentDataTable(DataTable queryTable)
        {
            queryTable.TableName = TABLE_NAME;
            currentDataTable = queryTable;
            currentDataTable.AcceptChanges();
        }

        #endregion

        #region Save

        public bool Save()
        {
            bool success = false;
            UserKeywords userTable = new UserKeywords();
            success = userTable.Save(currentDataTable);
            userTable = null;
            return (success);
        }

        public bool Save(DataTable dataTable)
        {
            currentDataTable = dataTable;
            return (Save());
        }

        #endregion

        #region Find

        public DataRow Find(DataTable dataTable, int id)
        {
            currentDataTable = dataTable;
            return (Find(id));
        }

        /// <summary>
        /// The first keyword with this id, or null. An empty working table is loaded in full first.
        /// </summary>
        public DataRow Find(int id)
        {
            DataRow datarow = null;

            if ((currentDataTable == null) ||
               ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
            {
                currentDataTable = Load();
            }

            if (currentDataTable != null && currentDataTable.Columns.Contains(FIELD_KEYWORDID))
            {
                DataRow[] datarows = currentDataTable.Select("Convert(" + FIELD_KEYWORDID + ", 'System.Int32') = " + id);
                if (datarows.Length > 0)
                {
                    datarow = datarows[0];
                }
            }

            return (datarow);
        }

        public DataRow Find(DataTable dataTable, string name)
        {
            currentDataTable = dataTable;
            return (Find(name));
        }

        /// <summary>
        /// The first keyword with this name, or null. An empty working table is loaded in full
        /// first.
        /// </summary>
        public DataRow Find(string name)
        {
            DataRow datarow = null;

            if ((currentDataTable == null) ||
               ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
            {
                currentDataTable = Load();
            }

            if (currentDataTable != null)
            {
                easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();
                datarow = dbFunctions.Find(currentDataTable, name, FIELD_KEYWORDNAME);
                dbFunctions = null;
            }

            return (datarow);
        }

        public DataRow[] FindLike(DataTable dataTable, int moduleID, string name)
        {
            currentDataTable = dataTable;
            return (FindLike(moduleID, name));
        }

        /// <summary>
        /// The keywords whose name starts with name ("web" finds "web" and "website"). An empty
        /// working table is loaded for the module first.
        /// </summary>
        public DataRow[] FindLike(int moduleID, string name)
        {
            DataRow[] datarows = new DataRow[0];

            if ((currentDataTable == null) ||
               ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
            {
                currentDataTable = LoadByModule(moduleID);
            }

            if (currentDataTable != null && name != null)
            {
                string likeName = name.Replace("'", "''").Replace("[", "[[]").Replace("*", "[*]").Replace("%", "[%]");
                datarows = currentDataTable.Select(FIELD_KEYWORDNAME + " LIKE '" + likeName + "*'");
            }

            return (datarows);
        }

        #endregion

        #region Add, Change, Remove

        public bool Add(DataTable dataTable, int moduleID, string name)
        {
            currentDataTable = dataTable;
            return (Add(moduleID, name));
        }

        /// <summary>
        /// Adds a keyword to the working table in memory only; nothing is written until Save. When
        /// the table was loaded by module, the new row carries the module id, and Save links it to
        /// the module.
        /// </summary>
        public bool Add(int moduleID, string name)
        {
            bool success = false;

            if ((currentDataTable == null) ||
               ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
            {
                currentDataTable = LoadByModule(moduleID);
            }

            DataRow newRow = currentDataTable.NewRow();
            newRow[FIELD_KEYWORDID] = GetNextID();
            newRow[FIELD_KEYWORDNAME] = name;
            newRow[FIELD_KEYWORDLASTUPDATED] = DateTime.Now;
            newRow[FIELD_KEYWORDISDELETED] = false;
            if (currentDataTable.Columns.Contains(FIELD_MODULEKEYWORDMODULEID))
            {
                newRow[FIELD_MODULEKEYWORDMODULEID] = moduleID;
            }
            if (currentDataTable.Columns.Contains(FIELD_KEYWORDMODULEID))
            {
                newRow[FIELD_KEYWORDMODULEID] = moduleID;
            }

            try
            {
                currentDataTable.Rows.Add(newRow);
                success = true;
            }
            catch (System.Exception e)
            {
                string errorMessage = e.Message;
                success = false;
            }

            return (success);
        }

        public bool Change(DataTable dataTable, int id, string name)
        {
            currentDataTable = dataTable;
            return (Change(id, name));
        }

        /// <summary>
        /// Renames the keyword; false when there is no keyword with this id.
        /// </summary>
        public bool Change(int id, string name)
        {
            bool success = false;
            DataRow datarow = Find(id);

            if (datarow != null)
            {
                easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();
                success = dbFunctions.SetField(currentDataTable, datarow, FIELD_KEYWORDNAME, name);
                if (success) success = dbFunctions.SetField(currentDataTable, datarow, FIELD_KEYWORDLASTUPDATED, DateTime.Now);
                dbFunctions = null;
            }

            return (success);
        }

        public bool Remove(DataTable dataTable, int id)
        {
            currentDataTable = dataTable;
            return (Remove(id));
        }

        /// <summary>
        /// Soft delete: the row is flagged deleted and stays in the table.
        /// </summary>
        public bool Remove(int id)
        {
            bool success = false;
            DataRow datarow = Find(id);

            if (datarow != null)
            {
                easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();
                success = dbFunctions.SetField(currentDataTable, datarow, FIELD_KEYWORDISDELETED, true);
                dbFunctions = null;
            }

            return (success);
        }

        #endregion

        /// <summary>
        /// The next id, above both the working table's highest id and the user database's.
        /// </summary>
        public int GetNextID()
        {
            easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();
            nextID = Math.Max(nextID, dbFunctions.GetCurrentHighestID(currentDataTable, FIELD_KEYWORDID));
            dbFunctions = null;

            UserKeywords userTable = new UserKeywords();
            nextID = userTable.GetNextID(nextID);
            userTable = null;

            return (nextID);
        }
    }
}
