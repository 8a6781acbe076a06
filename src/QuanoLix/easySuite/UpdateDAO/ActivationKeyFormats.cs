/*
 * Reads activation key format rows into a System.Data.DataTable and looks rows up within it. Each
 * Load variant builds a SELECT of the six columns from getMainSelectScript and appends a WHERE/AND
 * clause made from the handler's SQL fragments. It then fetches the table through
 * easySuiteUpdateDAO_Handler and stores it in currentDataTable. The Find methods share that cached
 * table: they load it only when it is null, then filter it in memory with DataTable.Select, so a
 * later Find searches whatever an earlier Load or Find left there. The Find overloads that take a
 * DataTable replace the cache first.
 */
using System;
using System.Data;
using QuanoLix.easySuite.IOFunctions;

namespace QuanoLix.easySuite.UpdateDAO 
{
    public class ActivationKeyFormats
    {
        /// <summary>
        /// Cache shared by all Find methods; every Load call and every Find overload taking a table
        /// replaces it, and nothing else clears it.
        /// </summary>
        public System.Data.DataTable currentDataTable; 
        
        /// <summary>
        /// Used both in the FROM clause and as the returned table's TableName.
        /// </summary>
        public readonly string TABLE_NAME = "ACTIVATIONKEYFORMAT";
        public readonly string PLURAL_TABLE_NAME = "ACTIVATIONKEYFORMATS";
        /// <summary>
        /// These column names appear in the SELECT list, the WHERE clauses and the in-memory Select
        /// filters, so renaming one changes all three.
        /// </summary>
        public readonly string FIELD_ACTIVATIONKEYFORMATID = "ACTIVATIONKEYFORMATID"; 
        public readonly string FIELD_ACTIVATIONKEYFORMATPACKTYPEID = "ACTIVATIONKEYFORMATPACKTYPEID"; 
        public readonly string FIELD_ACTIVATIONKEYFORMATPACKID = "ACTIVATIONKEYFORMATPACKID"; 
        public readonly string FIELD_ACTIVATIONKEYFORMATKEYTYPEID = "ACTIVATIONKEYFORMATKEYTYPEID"; 
        public readonly string FIELD_ACTIVATIONKEYFORMATACTIVATIONKEY = "ACTIVATIONKEYFORMATACTIVATIONKEY"; 
        public readonly string FIELD_ACTIVATIONKEYFORMATCONFIRMATIONCODE = "ACTIVATIONKEYFORMATCONFIRMATIONCODE"; 


        public ActivationKeyFormats()
        {
        }

        /// <summary>
        /// Loads every row with no filter. AcceptChanges marks the fetched rows Unchanged, so later
        /// edits show up as modifications against the loaded state rather than as additions.
        /// </summary>
        public DataTable Load()
        {
            easySuiteUpdateDAO_Handler easySuiteDAOHandler = new easySuiteUpdateDAO_Handler();

            string whereSQL = getMainSelectScript();

            DataTable dataTable = easySuiteDAOHandler.GetSystemDataTable(whereSQL, TABLE_NAME);
            dataTable.TableName = TABLE_NAME;
            currentDataTable = dataTable;
            currentDataTable.AcceptChanges();

            easySuiteDAOHandler = null;

            return dataTable;
        }

        /// <summary>
        /// Appends the id as an integer literal: id 7 gives the base select, then the handler's
        /// WHERE text, then ACTIVATIONKEYFORMATID = 7. Because the value is an int, it cannot carry
        /// quotes or other SQL text.
        /// </summary>
        public DataTable Load(int id)
        {
            easySuiteUpdateDAO_Handler easySuiteDAOHandler = new easySuiteUpdateDAO_Handler();

            string whereSQL = getMainSelectScript();
            whereSQL = whereSQL + easySuiteDAOHandler.SQLSCRIPT_WHERE + FIELD_ACTIVATIONKEYFORMATID + " = " + id;

            DataTable dataTable = easySuiteDAOHandler.GetSystemDataTable(whereSQL, TABLE_NAME);
            dataTable.TableName = TABLE_NAME;
            currentDataTable = dataTable;
            currentDataTable.AcceptChanges();

            easySuiteDAOHandler = null;

            return dataTable;
        }

        public DataTable LoadByPackType(int packtypeid)
        {
            easySuiteUpdateDAO_Handler easySuiteDAOHandler = new easySuiteUpdateDAO_Handler();

            string whereSQL = getMainSelectScript();
            whereSQL = whereSQL + easySuiteDAOHandler.SQLSCRIPT_WHERE + FIELD_ACTIVATIONKEYFORMATPACKTYPEID + " = " + packtypeid;

            DataTable dataTable = easySuiteDAOHandler.GetSystemDataTable(whereSQL, TABLE_NAME);
            dataTable.TableName = TABLE_NAME;
            currentDataTable = dataTable;
            currentDataTable.AcceptChanges();

            easySuiteDAOHandler = null;

            return dataTable;
        }

        /// <summary>
        /// Both conditions must hold: packtypeid 2 and packid 5 give ACTIVATIONKEYFORMATPACKTYPEID
        /// = 2, the handler's AND text, then ACTIVATIONKEYFORMATPACKID = 5.
        /// </summary>
        public DataTable LoadByPack(int packtypeid, int packid)
        {
            easySuiteUpdateDAO_Handler easySuiteDAOHandler = new easySuiteUpdateDAO_Handler();

            string whereSQL = getMainSelectScript();
            whereSQL = whereSQL + easySuiteDAOHandler.SQLSCRIPT_WHERE + FIELD_ACTIVATIONKEYFORMATPACKTYPEID + " = " + packtypeid;
            whereSQL = whereSQL + easySuiteDAOHandler.SQLSCRIPT_AND + FIELD_ACTIVATIONKEYFORMATPACKID + " = " + packid;

            DataTable dataTable = easySuiteDAOHandler.GetSystemDataTable(whereSQL, TABLE_NAME);
            dataTable.TableName = TABLE_NAME;
            currentDataTable = dataTable;
            currentDataTable.AcceptChanges();

            easySuiteDAOHandler = null;

            return dataTable;
        }

        /// <summary>
        /// Filters on key type only; FindByKeyType returns every matching row from this table
        /// rather than just the first.
        /// </summary>
        public DataTable LoadByKeyType(int keytypeid)
        {
            easySuiteUpdateDAO_Handler easySuiteDAOHandler = new easySuiteUpdateDAO_Handler();

            string whereSQL = getMainSelectScript();
            whereSQL = whereSQL + easySuiteDAOHandler.SQLSCRIPT_WHERE + FIELD_ACTIVATIONKEYFORMATKEYTYPEID + " = " + keytypeid;

            DataTable dataTable = easySuiteDAOHandler.GetSystemDataTable(whereSQL, TABLE_NAME);
            dataTable.TableName = TABLE_NAME;
            currentDataTable = dataTable;
            currentDataTable.AcceptChanges();

            easySuiteDAOHandler = null;

            return dataTable;
        }
        
        /// <summary>
        /// Builds the shared prefix: a SELECT of the six columns in fixed order, joined by the
        /// handler's field delimiter, then FROM and the table name, ending with a space before any
        /// clause appended by the callers.
        /// </summary>
        private string getMainSelectScript()
        {
            easySuiteUpdateDAO_Handler easySuiteDAOHandler = new easySuiteUpdateDAO_Handler();
            
            string sqlSelectScript;
            sqlSelectScript = easySuiteDAOHandler.SQLSCRIPT_SELECT + FIELD_ACTIVATIONKEYFORMATID + easySuiteDAOHandler.SQLSCRIPT_FIELDDELIMITER 
                                                            + FIELD_ACTIVATIONKEYFORMATPACKTYPEID + easySuiteDAOHandler.SQLSCRIPT_FIELDDELIMITER 
                                                            + FIELD_ACTIVATIONKEYFORMATPACKID + easySuiteDAOHandler.SQLSCRIPT_FIELDDELIMITER 
                                                            + FIELD_ACTIVATIONKEYFORMATKEYTYPEID + easySuiteDAOHandler.SQLSCRIPT_FIELDDELIMITER 
                                                            + FIELD_ACTIVATIONKEYFORMATACTIVATIONKEY + easySuiteDAOHandler.SQLSCRIPT_FIELDDELIMITER
                                                            + FIELD_ACTIVATIONKEYFORMATCONFIRMATIONCODE 
                                                            + easySuiteDAOHandler.SQLSCRIPT_FROM + TABLE_NAME + " ";

            easySuiteDAOHandler = null;

            return sqlSelectScript;
        }
        
        /// <summary>
        /// Replaces the cache with the given table before searching; passing null makes Find(id)
        /// fall back to Load(id).
        /// </summary>
        public DataRow Find(DataTable dataTable, int id)
        {
            currentDataTable = dataTable;
            DataRow row = Find(id);

            return row;
        }

        /// <summary>
        /// Returns the first row whose id converts to the given value, or null. An already set
        /// cache is searched as is, so a table loaded with a different filter can yield null
        /// without any database query.
        /// </summary>
        public DataRow Find (int id)
        {
            DataRow row = null;

            if (currentDataTable == null)
            {
                currentDataTable = Load(id);
            }

            if (currentDataTable != null)
            {
                // A table without the id column yields null instead of reaching Select, which
                // would throw on an unknown column name.
                if (currentDataTable.Columns.Contains(FIELD_ACTIVATIONKEYFORMATID))
                {
                    // Convert(..., 'System.Int32') compares the column as an integer whatever type
                    // it is stored as; for id 7 the filter reads Convert(ACTIVATIONKEYFORMATID,
                    // 'System.Int32') = 7.
                    DataRow[] tempDataRow = currentDataTable.Select("Convert(" + FIELD_ACTIVATIONKEYFORMATID + ", 'System.Int32') = " + id);

                    if (tempDataRow.Length > 0)
                    {
                        row = tempDataRow[0] as DataRow;
                    }
                }
            }

            return row;
        }
        
        public DataRow FindByPackType(DataTable dataTable, int packtypeid)
        {
            currentDataTable = dataTable;
            DataRow row = FindByPackType(packtypeid);

            return row;
        }
        
        /// <summary>
        /// Follows the same pattern as Find(id) and returns only the first row of the pack type,
        /// even when several rows match.
        /// </summary>
        public DataRow FindByPackType (int packtypeid)
        {
            DataRow row = null;

            if (currentDataTable == null)
            {
                currentDataTable = LoadByPackType(packtypeid);
            }

            if (currentDataTable != null)
            {
                if (currentDataTable.Columns.Contains(FIELD_ACTIVATIONKEYFORMATPACKTYPEID))
                {
                    DataRow[] tempDataRow = currentDataTable.Select("Convert(" + FIELD_ACTIVATIONKEYFORMATPACKTYPEID + ", 'System.Int32') = " + packtypeid);

                    if (tempDataRow.Length > 0)
                    {
                        row = tempDataRow[0] as DataRow;
                    }
                }
            }

            return row;
        }
                
        public DataRow FindByPack(DataTable dataTable, int packtypeid, int packid)
        {
            currentDataTable = dataTable;
            DataRow row = FindByPack(packtypeid, packid);

            return row;
        }
        
        public DataRow FindByPack (int packtypeid, int packid)
        {
            DataRow row = null;

            if (currentDataTable == null)
            {
                currentDataTable = LoadByPack(packtypeid, packid);
            }

            if (currentDataTable != null)
            {
                // Both columns must exist; otherwise null is returned without filtering.
                if (currentDataTable.Columns.Contains(FIELD_ACTIVATIONKEYFORMATPACKTYPEID) && currentDataTable.Columns.Contains(FIELD_ACTIVATIONKEYFORMATPACKID))
                {
                    DataRow[] tempDataRow = currentDataTable.Select("Convert(" + FIELD_ACTIVATIONKEYFORMATPACKTYPEID + ", 'System.Int32') = " + packtypeid + " And Convert(" + FIELD_ACTIVATIONKEYFORMATPACKID + ", 'System.Int32') = " + packid);

                    if (tempDataRow.Length > 0)
                    {
                        row = tempDataRow[0] as DataRow;
                    }
                }
            }

            return row;
        }
        
        public DataRow[] FindByKeyType(DataTable dataTable, int keytypeid)
        {
            currentDataTable = dataTable;
            DataRow[] rows = FindByKeyType(keytypeid);
            
            return rows;
        }
        
        /// <summary>
        /// Returns null when the key type column is missing, but an empty array when the column
        /// exists and no row matches.
        /// </summary>
        public DataRow[] FindByKeyType (int keytypeid)
        {
            DataRow[] rows = null;

            if (currentDataTable == null)
            {
                currentDataTable = LoadByKeyType(keytypeid);
            }

            if (currentDataTable != null)
            {
                if (currentDataTable.Columns.Contains(FIELD_ACTIVATIONKEYFORMATKEYTYPEID))
                {
                    rows = currentDataTable.Select("Convert(" + FIELD_ACTIVATIONKEYFORMATKEYTYPEID + ", 'System.Int32') = " + keytypeid);
                }
            }

            return rows;
        }

        /// <summary>
        /// When nothing is cached, loads the whole table rather than a filtered one, then filters
        /// on both key type and pack id. Unlike the other finders, it has no overload taking a
        /// table and no column check.
        /// </summary>
        public DataRow[] FindByPackAndKeyType(int packID, int keytypeid)
        {
            DataRow[] rows = null;

            if (currentDataTable == null)
            {
                currentDataTable = Load();
            }

            rows = currentDataTable.Select("Convert(" + FIELD_ACTIVATIONKEYFORMATKEYTYPEID + ", 'System.Int32') = " + keytypeid + "And Convert(" + FIELD_ACTIVATIONKEYFORMATPACKID + ", 'System.Int32') = " + packID);

            return rows;
        }
    }
}
