using System;
using System.Data;
using System.Data.OleDb;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO
{
    /// <summary>
    /// The user's wish lists the wished-for sewing patterns are kept in. The rows of the
    /// system database with the user's rows merged over them; new lists go to the user database.
    /// </summary>
    public class MyWishListLists
    {
        // variables
        public DataTable currentDataTable;
        private int nextID = 0;

        // table names
        public readonly string TABLE_NAME = "MYWISHLISTLIST";
        public readonly string PLURAL_TABLE_NAME = "MYWISHLISTLISTS";
        public readonly string FIELD_MYWISHLISTLISTID = "MYWISHLISTLISTID";
        public readonly string FIELD_MYWISHLISTLISTNAME = "MYWISHLISTLISTNAME";
        public readonly string FIELD_MYWISHLISTLISTMODULEID = "MYWISHLISTLISTMODULEID";
        public readonly string FIELD_MYWISHLISTLISTIMAGEFILENAME = "MYWISHLISTLISTIMAGEFILENAME";
        public readonly string FIELD_MYWISHLISTLISTEMBEDDEDIMAGE = "MYWISHLISTLISTEMBEDDEDIMAGE";
        public readonly string FIELD_MYWISHLISTLISTLASTUPDATED = "MYWISHLISTLISTLASTUPDATED";
        public readonly string FIELD_MYWISHLISTLISTNOTES = "MYWISHLISTLISTNOTES";
        public readonly string FIELD_MYWISHLISTLISTSORT = "MYWISHLISTLISTSORT";
        public readonly string FIELD_MYWISHLISTLISTISDELETED = "MYWISHLISTLISTISDELETED";

        // sp's
        public readonly string SP_SELECT = "MYWISHLISTLIST_SELECT";
        public readonly string SP_SELECT_ALL = "MYWISHLISTLIST_SELECT_ALL";
        public readonly string MYWISHLISTLISTID_PARAMETERNAME = "@MyWishListListID";

        public MyWishListLists()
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
                if (userTable != null && queryTable.Columns.Contains(FIELD_MYWISHLISTLISTID))
                {
                    queryTable = dbFunctions.LoadUserData(queryTable, userTable, FIELD_MYWISHLISTLISTID, FIELD_MYWISHLISTLISTISDELETED);
                }
                queryTable.TableName = TABLE_NAME;
                currentDataTable = queryTable;
                currentDataTable.AcceptChanges();
            }

            dbFunctions = null;
            return (queryTable);
        }

        /// <summary>
        /// Loads the list with this id, with the user's row for it merged in.
        /// </summary>
        public DataTable Load(int id)
        {
            easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();

            OleDbParameter[] parameterArray = new OleDbParameter[1];
            parameterArray[0] = new OleDbParameter(MYWISHLISTLISTID_PARAMETERNAME, id);
            DataTable queryTable = dbFunctions.GetSystemDataTable(SP_SELECT, parameterArray, TABLE_NAME);

            if (queryTable != null)
            {
                UserMyWishListLists userTable = new UserMyWishListLists();
                queryTable = userTable.Load(queryTable, id);
                queryTable.TableName = TABLE_NAME;
                currentDataTable = queryTable;
                currentDataTable.AcceptChanges();
                userTable = null;
            }

            dbFunctions = null;
            return (queryTable);
        }

        /// <summary>
        /// The list with this id in the given table, or null.
        /// </summary>
        public DataRow Find(DataTable dataTable, int id)
        {
            currentDataTable = dataTable;

            return Find(id);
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

            if (currentDataTable != null && currentDataTable.Columns.Contains(FIELD_MYWISHLISTLISTID))
            {
                DataRow[] datarows = currentDataTable.Select("Convert(" + FIELD_MYWISHLISTLISTID + ", 'System.Int32') = " + id);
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
                datarow = dbFunctions.Find(currentDataTable, name, FIELD_MYWISHLISTLISTNAME);
                dbFunctions = null;
            }

            return (datarow);
        }

        /// <summary>
        /// The list with this name in the given table, or null.
        /// </summary>
        public DataRow Find(DataTable dataTable, string name)
        {
            currentDataTable = dataTable;

            return Find(name);
        }

        /// <summary>
        /// Adds a list to the given table with the next free id; nothing is written until Save.
        /// </summary>
        public bool Add(DataTable dataTable, string name, int moduleid, string imagefilename, string embeddedimage, DateTime lastupdated, string notes, string sort)
        {
            bool success = false;

            currentDataTable = dataTable;
            if (currentDataTable == null)
            {
                currentDataTable = Load();
            }

            if (currentDataTable != null)
            {
                DataRow newRow = currentDataTable.NewRow();
                newRow[FIELD_MYWISHLISTLISTID] = GetNextID();
                newRow[FIELD_MYWISHLISTLISTNAME] = name;
                newRow[FIELD_MYWISHLISTLISTMODULEID] = moduleid;
                newRow[FIELD_MYWISHLISTLISTIMAGEFILENAME] = imagefilename;
                newRow[FIELD_MYWISHLISTLISTEMBEDDEDIMAGE] = embeddedimage;
                newRow[FIELD_MYWISHLISTLISTLASTUPDATED] = lastupdated;
                newRow[FIELD_MYWISHLISTLISTNOTES] = notes;
                newRow[FIELD_MYWISHLISTLISTSORT] = sort;
                newRow[FIELD_MYWISHLISTLISTISDELETED] = false;
                try
                {
                    currentDataTable.Rows.Add(newRow);
                    success = true;
                }
                catch (Exception exception)
                {
                    string message = exception.Message;
                    success = false;
                }
            }

            return success;
        }

        /// <summary>
        /// Writes the added, changed and removed lists of the table to the user database.
        /// </summary>
        public bool Save(DataTable dataTable)
        {
            UserMyWishListLists objDAO = new UserMyWishListLists();
            bool success = objDAO.Save(dataTable);
            objDAO = null;

            return success;
        }

        /// <summary>
        /// The next free id: above the highest id in the working table and in the user database.
        /// </summary>
        public int GetNextID()
        {
            easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();
            int highestID = dbFunctions.GetCurrentHighestID(currentDataTable, FIELD_MYWISHLISTLISTID);
            dbFunctions = null;

            UserMyWishListLists objDAO = new UserMyWishListLists();
            nextID = objDAO.GetNextID(Math.Max(nextID, highestID));
            objDAO = null;

            return nextID;
        }
    }
}
