using System;
using System.Data;
using System.Data.OleDb;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO
{
    /// <summary>
    /// The links between modules and the makers they use. The shipped links come from the system
    /// database and the user's links are merged over them (UserModuleManufacturers). Works on one
    /// in-memory table, currentDataTable, which every Load and every overload that takes a
    /// DataTable replaces.
    /// </summary>
    public class ModuleManufacturers
    {
        // variables
        public DataTable currentDataTable;

        // table names
        public readonly string TABLE_NAME = "MODULEMANUFACTURER";
        public readonly string PLURAL_TABLE_NAME = "MODULEMANUFACTURERS";
        public readonly string FIELD_MODULEMANUFACTURERID = "MODULEMANUFACTURERID";
        public readonly string FIELD_MODULEMANUFACTURERMODULEID = "MODULEMANUFACTURERMODULEID";
        public readonly string FIELD_MODULEMANUFACTURERMANUFACTURERID = "MODULEMANUFACTURERMANUFACTURERID";
        public readonly string FIELD_MODULEMANUFACTURERLASTUPDATED = "MODULEMANUFACTURERLASTUPDATED";
        public readonly string FIELD_MODULEMANUFACTURERISDELETED = "MODULEMANUFACTURERISDELETED";

        // sp's
        public readonly string SP_SELECT_BYMODULE = "MODULEMANUFACTURER_SELECT_BYMODULE";

        // parameter names
        public readonly string MODULEMANUFACTURERMODULEID_PARAMETERNAME = "@ModuleManufacturerModuleID";

        private int nextID = 0;

        public ModuleManufacturers()
        {
        }

        /// <summary>
        /// Loads the module's links to its makers, with the user's links merged in.
        /// </summary>
        public DataTable LoadByModule(int moduleID)
        {
            easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();

            OleDbParameter[] parameterArray = new OleDbParameter[1];
            parameterArray[0] = new OleDbParameter(MODULEMANUFACTURERMODULEID_PARAMETERNAME, moduleID);
            DataTable queryTable = dbFunctions.GetSystemDataTable(SP_SELECT_BYMODULE, parameterArray, TABLE_NAME);

            if (queryTable != null)
            {
                UserModuleManufacturers userTable = new UserModuleManufacturers();
                queryTable = userTable.LoadByModule(queryTable, moduleID);
                queryTable.TableName = TABLE_NAME;
                currentDataTable = queryTable;
                currentDataTable.AcceptChanges();
                userTable = null;
            }

            dbFunctions = null;
            return (queryTable);
        }

        public bool Save(DataTable dataTable)
        {
            bool success = false;
            currentDataTable = dataTable;
            UserModuleManufacturers userTable = new UserModuleManufacturers();
            success = userTable.Save(currentDataTable);
            userTable = null;
            return (success);
        }

        /// <summary>
        /// The live link of the module to the maker, or null.
        /// </summary>
        public DataRow Find(int moduleID, int manufacturerID)
        {
            DataRow datarow = null;

            if (currentDataTable == null)
            {
                currentDataTable = LoadByModule(moduleID);
            }

            if (currentDataTable != null && currentDataTable.Columns.Contains(FIELD_MODULEMANUFACTURERMODULEID))
            {
                DataRow[] datarows = currentDataTable.Select("Convert(" + FIELD_MODULEMANUFACTURERMODULEID + ", 'System.Int32') = " + moduleID +
                    " and Convert(" + FIELD_MODULEMANUFACTURERMANUFACTURERID + ", 'System.Int32') = " + manufacturerID +
                    " and Convert(" + FIELD_MODULEMANUFACTURERISDELETED + ", 'System.Boolean') = false");
                if (datarows.Length > 0)
                {
                    datarow = datarows[0];
                }
            }

            return (datarow);
        }

        /// <summary>
        /// Links the maker to the module in memory (nothing is written until Save); a maker that is
        /// already linked is left as it is.
        /// </summary>
        public bool Add(DataTable dataTable, int moduleID, int manufacturerID)
        {
            bool success = false;
            currentDataTable = dataTable;

            if (Find(moduleID, manufacturerID) != null)
            {
                return (true);
            }

            DataRow newRow = currentDataTable.NewRow();
            newRow[FIELD_MODULEMANUFACTURERID] = GetNextID();
            newRow[FIELD_MODULEMANUFACTURERMODULEID] = moduleID;
            newRow[FIELD_MODULEMANUFACTURERMANUFACTURERID] = manufacturerID;
            newRow[FIELD_MODULEMANUFACTURERLASTUPDATED] = DateTime.Now;
            newRow[FIELD_MODULEMANUFACTURERISDELETED] = false;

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

        /// <summary>
        /// Soft-deletes the module's link to the maker.
        /// </summary>
        public bool Remove(DataTable dataTable, int moduleID, int manufacturerID)
        {
            bool success = false;
            currentDataTable = dataTable;
            DataRow datarow = Find(moduleID, manufacturerID);

            if (datarow != null)
            {
                easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();
                success = dbFunctions.SetField(currentDataTable, datarow, FIELD_MODULEMANUFACTURERISDELETED, true);
                if (success) success = dbFunctions.SetField(currentDataTable, datarow, FIELD_MODULEMANUFACTURERLASTUPDATED, DateTime.Now);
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
            nextID = Math.Max(nextID, dbFunctions.GetCurrentHighestID(currentDataTable, FIELD_MODULEMANUFACTURERID));
            dbFunctions = null;

            UserModuleManufacturers userTable = new UserModuleManufacturers();
            nextID = userTable.GetNextID(nextID);
            userTable = null;

            return (nextID);
        }
    }
}
