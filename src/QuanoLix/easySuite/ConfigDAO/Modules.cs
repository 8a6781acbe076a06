/*
 * Reads module rows through easySuiteConfigDAO_Handler.GetSystemDataTable and searches them in
 * memory. The three Load overloads call a select-all, select-by-id or select-by-name procedure
 * and, when a table comes back, cache it in currentDataTable. Each Find and FindByModule overload
 * runs DataTable.Select against that cached table. When the cache is null, or has neither columns
 * nor rows, it first loads the table. The overloads taking a DataTable replace the cache with that
 * table before searching, so later calls without a table search it too.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace QuanoLix.easySuite.ConfigDAO
{
    /// <summary>
    /// Exposes the object collection for Modul entries and
    /// provides access to individual entries within the collection.
    /// </summary>
    public class Modules
    {
        #region " Class Level variables"
        /// <summary>
        /// DataTable to use in locating entries 
        /// </summary>
        public DataTable currentDataTable;

        /// <summary>
        /// Declare Constants for Table
        /// </summary>
        public readonly string TABLE_NAME = "MODULE";
        public readonly string PLURAL_TABLE_NAME = "MODULES";

        /// <summary>
        /// Declare Constants for Fields
        /// </summary>
        public readonly string FIELD_MODULEID = "MODULEID";
        /// <summary>
        /// These column names are spliced into the Select filter strings, so they must match the
        /// columns the procedures return, or Select fails on an unknown column.
        /// </summary>
        public readonly string FIELD_MODULENAME = "MODULENAME";
        public readonly string FIELD_MODULEDESCRIPTION = "MODULEDESCRIPTION";
        public readonly string FIELD_MODULEIMAGEINDEXVALUE = "MODULEIMAGEINDEXVALUE";
        public readonly string FIELD_MODULESHORTCUT = "MODULESHORTCUT";
        public readonly string FIELD_MODULECOMPONENTNAME = "MODULECOMPONENTNAME";
        public readonly string FIELD_MODULESEQUENCE = "MODULESEQUENCE";
        public readonly string FIELD_MODULETRIALFILENAME = "MODULETRIALFILENAME";
        public readonly string FIELD_MODULEVERSION = "MODULEVERSION";
        public readonly string FIELD_MODULEBUILD = "MODULEBUILD";
        public readonly string FIELD_MODULEISINCLUDED = "MODULEISINCLUDED";
        public readonly string FIELD_MODULEISACTIVE = "MODULEISACTIVE";

        /// <summary>
        /// Declare Constants for Stored Procedures
        /// </summary>
        public readonly string SP_SELECT = "MODULE_SELECT";
        public readonly string SP_SELECT_ALL = "MODULE_SELECT_ALL";
        public readonly string SP_SELECT_BYNAME = "MODULE_SELECT_BYNAME";

        /// <summary>
        /// Declare Constants for Field Indexes
        /// </summary>
        public readonly int MODULEID_INDEX = 0;
        public readonly int MODULENAME_INDEX = 1;
        public readonly int MODULEDESCRIPTION_INDEX = 2;
        public readonly int MODULEIMAGEINDEXVALUE_INDEX = 3;
        public readonly int MODULESHORTCUT_INDEX = 4;
        public readonly int MODULECOMPONENTNAME_INDEX = 5;
        public readonly int MODULESEQUENCE_INDEX = 6;
        public readonly int MODULETRIALFILENAME_INDEX = 7;
        public readonly int MODULEVERSION_INDEX = 8;
        public readonly int MODULEBUILD_INDEX = 9;
        public readonly int MODULEISINCLUDED_INDEX = 10;
        public readonly int MODULEISACTIVE_INDEX = 11;

        /// <summary>
        /// Declare Constants for Parameters
        /// </summary>
        public readonly string MODULEID_PARAMETERNAME = "@ModuleID";
        public readonly string MODULENAME_PARAMETERNAME = "@ModuleName";
        public readonly string MODULEDESCRIPTION_PARAMETERNAME = "@ModuleDescription";
        public readonly string MODULEIMAGEINDEXVALUE_PARAMETERNAME = "@ModuleImageIndexValue";
        public readonly string MODULESHORTCUT_PARAMETERNAME = "@ModuleShortcut";
        public readonly string MODULECOMPONENTNAME_PARAMETERNAME = "@ModuleComponentName";
        public readonly string MODULESEQUENCE_PARAMETERNAME = "@ModuleSequence";
        public readonly string MODULETRIALFILENAME_PARAMETERNAME = "@ModuleTrialFileName";
        public readonly string MODULEVERSION_PARAMETERNAME = "@ModuleVersion";
        public readonly string MODULEBUILD_PARAMETERNAME = "@ModuleBuild";
        public readonly string MODULEISINCLUDED_PARAMETERNAME = "@ModuleIsIncluded";
        public readonly string MODULEISACTIVE_PARAMETERNAME = "@ModuleIsActive";
        #endregion

        #region " Class Constructors"

        public Modules()
            : base()
        {
        }

        #endregion

        #region " Class Methods"

        /// <summary>
        /// Fetches every module row. On a null result it returns null and leaves any previously
        /// cached table in place. AcceptChanges marks all loaded rows Unchanged, so later row-state
        /// checks see no pending edits.
        /// </summary>
        public DataTable Load()
        {
            easySuiteConfigDAO_Handler oDataProvider = new easySuiteConfigDAO_Handler();
            // The select-all procedure takes no parameters, hence null.
            DataTable oDataTable = oDataProvider.GetSystemDataTable(SP_SELECT_ALL,
                null, TABLE_NAME);
            if (oDataTable != null)
            {
                oDataTable.TableName = TABLE_NAME;
                currentDataTable = oDataTable;
                currentDataTable.AcceptChanges();
            }
            oDataProvider = null;
            return oDataTable;
        }

        /// <summary>
        /// Same flow as Load() but calls the single-row procedure with the id as its one parameter.
        /// The cache then holds whatever that procedure returns, not the full module list.
        /// </summary>
        public DataTable Load(int id)
        {
            easySuiteConfigDAO_Handler oDataProvider = new easySuiteConfigDAO_Handler();
            OleDbParameter[] oParamArray = new OleDbParameter[1];
            OleDbParameter oParam = new OleDbParameter(MODULEID_PARAMETERNAME, id);
            oParamArray[MODULEID_INDEX] = oParam;
            DataTable oDataTable = oDataProvider.GetSystemDataTable(SP_SELECT,
                oParamArray, TABLE_NAME);
            if (oDataTable != null)
            {
                oDataTable.TableName = TABLE_NAME;
                currentDataTable = oDataTable;
                currentDataTable.AcceptChanges();
            }
            oDataProvider = null;
            return oDataTable;
        }

        public DataTable Load(string name)
        {
            easySuiteConfigDAO_Handler oDataProvider = new easySuiteConfigDAO_Handler();
            OleDbParameter[] oParamArray = new OleDbParameter[1];
            OleDbParameter oParam = new OleDbParameter(MODULENAME_PARAMETERNAME, name);
            // MODULEID_INDEX is 0, so the name parameter goes into slot 0 of the one-element
            // array.
            oParamArray[MODULEID_INDEX] = oParam;
            DataTable oDataTable = oDataProvider.GetSystemDataTable(SP_SELECT_BYNAME,
                oParamArray, TABLE_NAME);
            if (oDataTable != null)
            {
                oDataTable.TableName = TABLE_NAME;
                currentDataTable = oDataTable;
                currentDataTable.AcceptChanges();
            }
            oDataProvider = null;
            return oDataTable;
        }

        /// <summary>
        /// Makes the given table the cache, then searches it; passing null makes Find(int) call
        /// Load(id).
        /// </summary>
        public DataRow Find(DataTable dataTable, int id)
        {
            currentDataTable = dataTable;
            DataRow oDataRow = Find(id);
            return oDataRow;
        }

        public DataRow Find(int id)
        {
            DataRow oDataRow = null;
            // A table that has columns but no rows is kept as is, so the search then finds nothing
            // instead of reloading.
            if (currentDataTable == null ||
                (currentDataTable.Columns.Count == 0
                 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = Load(id);
            }

            // Converting to Int32 lets the comparison work whatever type the column holds; id 5
            // gives the filter Convert(MODULEID, 'System.Int32') = 5. Only the first match is
            // returned, and null when none match.
            DataRow[] oDataRow2Array =
                currentDataTable.Select("Convert(" + FIELD_MODULEID +
                ", 'System.Int32') = " + id);
            if (oDataRow2Array.Length > 0)
            {
                oDataRow = oDataRow2Array[0];
            }
            return oDataRow;
        }

        public DataRow Find(DataTable dataTable, string name)
        {
            currentDataTable = dataTable;
            DataRow oDataRow = Find(name);
            return oDataRow;
        }

        public DataRow Find(string name)
        {
            DataRow oDataRow = null;
            if (currentDataTable == null ||
                (currentDataTable.Columns.Count == 0
                 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = Load(name);
            }

            // Single quotes are doubled so the name stays inside the quoted literal of the filter:
            // O'Brien becomes MODULENAME = 'O''Brien'. The name must not be null, because Contains
            // is called on it.
            string searchType = "'";

            if (name.Contains(searchType))
            {
                name = name.Replace(searchType, searchType + searchType);
            }

            // The comparison follows the table's CaseSensitive setting, so with it off 'Admin'
            // also matches 'ADMIN'; only the first match is returned.
            DataRow[] oDataRow2Array =
                currentDataTable.Select(FIELD_MODULENAME + " = '" + name + "'");
            if (oDataRow2Array.Length > 0)
            {
                oDataRow = oDataRow2Array[0];
            }
            return oDataRow;
        }

        public DataRow[] Find(DataTable dataTable, bool isActive)
        {
            currentDataTable = dataTable;
            DataRow[] oDataRowArray = Find(isActive);
            return oDataRowArray;
        }

        /// <summary>
        /// Returns every row whose active flag equals isActive, or an empty array, not null, when
        /// none match.
        /// </summary>
        public DataRow[] Find(bool isActive)
        {
            DataRow[] oDataRowArray = null;
            if (currentDataTable == null ||
                (currentDataTable.Columns.Count == 0
                 && currentDataTable.Rows.Count == 0))
            {
                // Loads the full list rather than a filtered result, so the cache afterwards holds
                // every module.
                currentDataTable = Load();
            }

            // A bool formats as True or False, which the expression parser reads as Boolean
            // literals, giving Convert(MODULEISACTIVE, 'System.Boolean') = True.
            string filterExpression =
                "Convert(" + FIELD_MODULEISACTIVE + ", 'System.Boolean') = " + isActive;
            oDataRowArray =
                currentDataTable.Select(filterExpression);
            return oDataRowArray;
        }

        public DataRow[] FindByModule(DataTable dataTable, int moduleid)
        {
            currentDataTable = dataTable;
            DataRow[] oDataRowArray = FindByModule(moduleid);
            return oDataRowArray;
        }

        /// <summary>
        /// Unlike Find(int), this returns every row with the id rather than the first. When the
        /// cache is empty it loads the full list instead of calling the single-row procedure, and
        /// it gives an empty array when none match.
        /// </summary>
        public DataRow[] FindByModule(int moduleid)
        {
            DataRow[] oDataRowArray = null;
            if (currentDataTable == null ||
                (currentDataTable.Columns.Count == 0
                 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = Load();
            }

            oDataRowArray =
                currentDataTable.Select("Convert(" + FIELD_MODULEID +
                ", 'System.Int32') = " + moduleid);
            return oDataRowArray;
        }
        
        #endregion
    }
}
