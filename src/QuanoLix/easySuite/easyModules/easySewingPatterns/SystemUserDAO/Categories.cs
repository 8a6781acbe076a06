using System;
using System.Data;
using System.Data.OleDb;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO
{
    /// <summary>
    /// The categories the category items are grouped in (the sewing patterns module uses
    /// "SewingPatterns", "SEWINGPATTERNSIZES" and "RATINGS"). Read only: the shipped rows come from
    /// the system database with the user's rows merged over them. A module's categories are the
    /// ones linked to it in MODULECATEGORY.
    /// </summary>
    public class Categories
    {
        // variables
        public DataTable currentDataTable;

        // table names
        public readonly string TABLE_NAME = "CATEGORY";
        public readonly string PLURAL_TABLE_NAME = "CATEGORIES";
        public readonly string FIELD_CATEGORYID = "CATEGORYID";
        public readonly string FIELD_CATEGORYPARENTID = "CATEGORYPARENTID";
        public readonly string FIELD_CATEGORYNAME = "CATEGORYNAME";
        public readonly string FIELD_CATEGORYDESCRIPTION = "CATEGORYDESCRIPTION";
        public readonly string FIELD_CATEGORYISDELETED = "CATEGORYISDELETED";

        // sp's
        public readonly string SP_SELECT_ALL = "CATEGORY_SELECT_ALL";
        public readonly string SP_SELECT_BYMODULE = "CATEGORY_SELECT_BYMODULE";

        // parameter names
        public readonly string MODULECATEGORYMODULEID_PARAMETERNAME = "@ModuleCategoryModuleID";

        public Categories()
        {
        }

        /// <summary>
        /// Loads every category.
        /// </summary>
        public DataTable Load()
        {
            return Load(SP_SELECT_ALL, null);
        }

        /// <summary>
        /// Loads the categories linked to the module.
        /// </summary>
        public DataTable LoadByModule(int moduleID)
        {
            OleDbParameter[] parameterArray = new OleDbParameter[1];
            parameterArray[0] = new OleDbParameter(MODULECATEGORYMODULEID_PARAMETERNAME, moduleID);
            return Load(SP_SELECT_BYMODULE, parameterArray);
        }

        /// <summary>
        /// Runs the procedure on the system database, merges the user's rows that the same
        /// procedure returns on the user database, and accepts the changes.
        /// </summary>
        private DataTable Load(string sprocName, OleDbParameter[] parameterArray)
        {
            easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();
            DataTable queryTable = dbFunctions.GetSystemDataTable(sprocName, parameterArray, TABLE_NAME);

            if (queryTable != null)
            {
                OleDbParameter[] userParameterArray = null;
                if (parameterArray != null)
                {
                    userParameterArray = new OleDbParameter[parameterArray.Length];
                    for (int i = 0; i < parameterArray.Length; i++)
                    {
                        userParameterArray[i] = new OleDbParameter(parameterArray[i].ParameterName, parameterArray[i].Value);
                    }
                }
                DataTable userTable = dbFunctions.GetUserDataTable(sprocName, userParameterArray, TABLE_NAME);
                if (userTable != null && queryTable.Columns.Contains(FIELD_CATEGORYID))
                {
                    queryTable = dbFunctions.LoadUserData(queryTable, userTable, FIELD_CATEGORYID, FIELD_CATEGORYISDELETED);
                }
                queryTable.TableName = TABLE_NAME;
                currentDataTable = queryTable;
                currentDataTable.AcceptChanges();
            }

            dbFunctions = null;

            return (queryTable);
        }

        public DataRow Find(DataTable dataTable, int id)
        {
            currentDataTable = dataTable;
            return (Find(id));
        }

        /// <summary>
        /// The first category with this id, or null. An empty working table is loaded first.
        /// </summary>
        public DataRow Find(int id)
        {
            DataRow datarow = null;

            if ((currentDataTable == null) ||
               ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
            {
                currentDataTable = Load();
            }

            if (currentDataTable != null && currentDataTable.Columns.Contains(FIELD_CATEGORYID))
            {
                DataRow[] datarows = currentDataTable.Select("Convert(" + FIELD_CATEGORYID + ", 'System.Int32') = " + id);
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
        /// The first category with this name, or null. An empty working table is loaded first.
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
                datarow = dbFunctions.Find(currentDataTable, name, FIELD_CATEGORYNAME);
                dbFunctions = null;
            }

            return (datarow);
        }
    }
}
