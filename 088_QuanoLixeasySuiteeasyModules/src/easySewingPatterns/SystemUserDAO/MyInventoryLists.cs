using System;
using System.Data;
using System.Data.OleDb;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO
{
    /// <summary>
    /// The user's inventory lists the inventory sewing patterns are kept in. Read only here: the
    /// rows of the system database with the user's rows merged over them.
    /// </summary>
    public class MyInventoryLists
    {
        // variables
        public DataTable currentDataTable;

        // table names
        public readonly string TABLE_NAME = "MYINVENTORYLIST";
        public readonly string PLURAL_TABLE_NAME = "MYINVENTORYLISTS";
        public readonly string FIELD_MYINVENTORYLISTID = "MYINVENTORYLISTID";
        public readonly string FIELD_MYINVENTORYLISTNAME = "MYINVENTORYLISTNAME";
        public readonly string FIELD_MYINVENTORYLISTMODULEID = "MYINVENTORYLISTMODULEID";
        public readonly string FIELD_MYINVENTORYLISTIMAGEFILENAME = "MYINVENTORYLISTIMAGEFILENAME";
        public readonly string FIELD_MYINVENTORYLISTEMBEDDEDIMAGE = "MYINVENTORYLISTEMBEDDEDIMAGE";
        public readonly string FIELD_MYINVENTORYLISTLASTUPDATED = "MYINVENTORYLISTLASTUPDATED";
        public readonly string FIELD_MYINVENTORYLISTNOTES = "MYINVENTORYLISTNOTES";
        public readonly string FIELD_MYINVENTORYLISTSORT = "MYINVENTORYLISTSORT";
        public readonly string FIELD_MYINVENTORYLISTISDELETED = "MYINVENTORYLISTISDELETED";

        // sp's
        public readonly string SP_SELECT_ALL = "MYINVENTORYLIST_SELECT_ALL";

        public MyInventoryLists()
        {
        }

        /// <summary>
        /// Loads every list, with the user's rows merged in.
        /// </summary>
        public DataTable Load()
        {
            easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();
            DataTable queryTable = dbFunctions.GetSystemDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            if (queryTable != null)
            {
                DataTable userTable = dbFunctions.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
                if (userTable != null && queryTable.Columns.Contains(FIELD_MYINVENTORYLISTID))
                {
                    queryTable = dbFunctions.LoadUserData(queryTable, userTable, FIELD_MYINVENTORYLISTID, FIELD_MYINVENTORYLISTISDELETED);
                }
                queryTable.TableName = TABLE_NAME;
                currentDataTable = queryTable;
                currentDataTable.AcceptChanges();
            }

            dbFunctions = null;
            return (queryTable);
        }

        /// <summary>
        /// The list with this id, or null. An empty working table is loaded first.
        /// </summary>
        public DataRow Find(int id)
        {
            DataRow datarow = null;

            if (currentDataTable == null)
            {
                currentDataTable = Load();
            }

            if (currentDataTable != null && currentDataTable.Columns.Contains(FIELD_MYINVENTORYLISTID))
            {
                DataRow[] datarows = currentDataTable.Select("Convert(" + FIELD_MYINVENTORYLISTID + ", 'System.Int32') = " + id);
                if (datarows.Length > 0)
                {
                    datarow = datarows[0];
                }
            }

            return (datarow);
        }

        /// <summary>
        /// The list with this name, or null. An empty working table is loaded first.
        /// </summary>
        public DataRow Find(string name)
        {
            DataRow datarow = null;

            if (currentDataTable == null)
            {
                currentDataTable = Load();
            }

            if (currentDataTable != null)
            {
                easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();
                datarow = dbFunctions.Find(currentDataTable, name, FIELD_MYINVENTORYLISTNAME);
                dbFunctions = null;
            }

            return (datarow);
        }
    }
}
