using System;
using System.Data;
using System.Data.OleDb;

using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO
{
    /// <summary>
    /// The makers of sewing patterns. The shipped rows come from the system database and the
    /// user's own rows are merged over them (UserManufacturers). A module sees the makers linked
    /// to it in MODULEMANUFACTURER (ModuleManufacturers).
    /// Works on one in-memory table, currentDataTable, which every Load and every overload that
    /// takes a DataTable replaces.
    /// </summary>
    public class Manufacturers
    {
        // variables
        public DataTable currentDataTable;

        // table names
        public readonly string TABLE_NAME = "MANUFACTURER";
        public readonly string PLURAL_TABLE_NAME = "MANUFACTURERS";
        public readonly string FIELD_MANUFACTURERID = "MANUFACTURERID";
        public readonly string FIELD_MANUFACTURERNAME = "MANUFACTURERNAME";
        public readonly string FIELD_MANUFACTURERDESCRIPTION = "MANUFACTURERDESCRIPTION";
        public readonly string FIELD_MANUFACTURERWEBSITEURL = "MANUFACTURERWEBSITEURL";
        public readonly string FIELD_MANUFACTURERISDELETED = "MANUFACTURERISDELETED";
        public readonly string FIELD_MANUFACTURERCHANGECODE = "CHANGECODE";

        // sp's
        public readonly string SP_SELECT = "MANUFACTURER_SELECT";
        public readonly string SP_SELECT_ALL = "MANUFACTURER_SELECT_ALL";
        public readonly string SP_SELECT_BYMODULE = "MANUFACTURER_SELECT_BYMODULE";

        // field indices
        public readonly int MANUFACTURERID_INDEX = 0;

        // parameter names
        public readonly string MANUFACTURERID_PARAMETERNAME = "@ManufacturerID";
        public readonly string MODULEID_PARAMETERNAME = "@ModuleID";

        private int nextID = 0;

        public Manufacturers()
        {
        }

        public Manufacturers(DataTable datatable)
        {
            currentDataTable = datatable;
        }

        /// <summary>
        /// Loads every maker, with the user's rows merged in.
        /// </summary>
        public DataTable Load()
        {
            easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();
            DataTable queryTable = dbFunctions.GetSystemDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            if (queryTable != null)
            {
                UserManufacturers userTable = new UserManufacturers();
                queryTable = userTable.Load(queryTable);
                queryTable.TableName = TABLE_NAME;
                currentDataTable = queryTable;
                currentDataTable.AcceptChanges();
                userTable = null;
            }

            dbFunctions = null;

            return (queryTable);
        }

        /// <summary>
        /// Loads one maker by id.
        /// </summary>
        public DataTable Load(int id)
        {
            easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();

            OleDbParameter[] parameterArray = new OleDbParameter[1];
            parameterArray[MANUFACTURERID_INDEX] = new OleDbParameter(MANUFACTURERID_PARAMETERNAME, id);

            DataTable queryTable = dbFunctions.GetSystemDataTable(SP_SELECT, parameterArray, TABLE_NAME);

            if (queryTable != null)
            {
                UserManufacturers userTable = new UserManufacturers();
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
        /// Loads the makers linked to the module, with the user's makers and links merged in.
        /// </summary>
        public DataTable LoadByModule(int moduleID)
        {
            easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();

            OleDbParameter[] parameterArray = new OleDbParameter[1];
            parameterArray[MANUFACTURERID_INDEX] = new OleDbParameter(MODULEID_PARAMETERNAME, moduleID);

            DataTable queryTable = dbFunctions.GetSystemDataTable(SP_SELECT_BYMODULE, parameterArray, TABLE_NAME);

            if (queryTable != null)
            {
                UserManufacturers userTable = new UserManufacturers();
                queryTable = userTable.LoadByModule(queryTable, moduleID);
                queryTable.TableName = TABLE_NAME;
                currentDataTable = queryTable;
                currentDataTable.AcceptChanges();
                userTable = null;
            }

            dbFunctions = null;

            return (queryTable);
        }

        public bool Save()
        {
            bool success = false;
            UserManufacturers userTable = new UserManufacturers();
            success = userTable.Save(currentDataTable);
            userTable = null;
            return (success);
        }

        public bool Save(DataTable dataTable)
        {
            currentDataTable = dataTable;
            return (Save());
        }

        public DataRow Find(DataTable dataTable, int id)
        {
            currentDataTable = dataTable;
            return (Find(id));
        }

        /// <summary>
        /// The first row with this id, or null. An empty working table is loaded by id first.
        /// </summary>
        public DataRow Find(int id)
        {
            DataRow datarow = null;

            if ((currentDataTable == null) ||
               ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
            {
                currentDataTable = Load(id);
            }

            if (currentDataTable != null && currentDataTable.Columns.Contains(FIELD_MANUFACTURERID))
            {
                DataRow[] datarows = currentDataTable.Select("Convert(" + FIELD_MANUFACTURERID + ", 'System.Int32') = " + id);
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
        /// The first row with this name, or null. An empty working table is loaded in full first.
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
                datarow = dbFunctions.Find(currentDataTable, name, FIELD_MANUFACTURERNAME);
                dbFunctions = null;
            }

            return (datarow);
        }

        /// <summary>
        /// Makes the given table the working table, then adds the maker to it.
        /// </summary>
        public bool Add(DataTable dataTable, string name, string websiteurl, string description)
        {
            currentDataTable = dataTable;

            return Add(name, websiteurl, description);
        }

        /// <summary>
        /// Adds a maker to the working table in memory only; nothing is written until Save.
        /// </summary>
        public bool Add(string name, string websiteurl, string description)
        {
            bool success = false;

            if ((currentDataTable == null) ||
               ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
            {
                currentDataTable = Load();
            }

            DataRow newRow = currentDataTable.NewRow();
            newRow[FIELD_MANUFACTURERID] = GetNextID();
            newRow[FIELD_MANUFACTURERNAME] = name;
            newRow[FIELD_MANUFACTURERWEBSITEURL] = websiteurl;
            newRow[FIELD_MANUFACTURERDESCRIPTION] = description;
            newRow[FIELD_MANUFACTURERISDELETED] = false;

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
                success = dbFunctions.SetField(currentDataTable, datarow, FIELD_MANUFACTURERISDELETED, true);
                dbFunctions = null;
            }

            return (success);
        }

        /// <summary>
        /// The next id, above both the working table's highest id and the user database's.
        /// </summary>
        public int GetNextID()
        {
            easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();
            nextID = Math.Max(nextID, dbFunctions.GetCurrentHighestID(currentDataTable, FIELD_MANUFACTURERID));
            dbFunctions = null;

            UserManufacturers userTable = new UserManufacturers();
            nextID = userTable.GetNextID(nextID);
            userTable = null;

            return (nextID);
        }
    }
}
