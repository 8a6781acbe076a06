/*
 * Reads, edits and soft-deletes brand rows held in an in-memory DataTable. Each Load overload
 * builds a SELECT from getMainSelectScript that joins BRAND to its manufacturer and to three
 * aliased copies of CATEGORYITEM, and appends its own filter. The handler runs that script, and
 * the result is passed through UserBrands. The returned table is stored in currentDataTable, and
 * then SetForeignKeys runs on it. Find, Add, Change and Remove work on currentDataTable: their
 * DataTable overloads replace it first, and their plain overloads load the full list when it is
 * still null. Edits stay in memory until Save hands currentDataTable to UserBrands.
 */
using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;


namespace QuanoLix.easySuite.UpdateDAO
{
	/// <summary>
	/// Instances keep state between calls through currentDataTable. A Find on one table followed by
	/// a plain Add, Change or Remove on the same instance works against that same table.
	/// </summary>
	public class Brands
	{
		#region "Class Variables"

        /// <summary>
        /// Table used by every Find, Add, Change, Remove and Save call. Every Load overload sets
        /// it, and so does each overload that takes a DataTable; it stays null until one of those
        /// runs.
        /// </summary>
        public DataTable currentDataTable = null;

		/// <summary>
		/// Base table name. It is also the TableName given to each loaded DataTable and the
		/// qualifier used in the join conditions.
		/// </summary>
		public readonly string TABLE_NAME = "BRAND";
        public readonly string PLURAL_TABLE_NAME = "BRANDS";

		public readonly string MANUFACTURER_TABLE_NAME = "MANUFACTURER";
		/// <summary>
		/// CATEGORYITEM is joined three times in the main script, once under each of the aliases
		/// below.
		/// </summary>
		public readonly string CATEGORYITEM_TABLE_NAME = "CATEGORYITEM";

		/// <summary>
		/// Aliases for the three CATEGORYITEM joins; the type, weight and spool name columns are
		/// read through these names.
		/// </summary>
		public readonly string TYPE_TABLE_NAME = "TYPE_CATEGORYITEM";
		public readonly string WEIGHT_TABLE_NAME = "WEIGHT_CATEGORYITEM";
		public readonly string SPOOL_TABLE_NAME = "SPOOL_CATEGORYITEM";


        public readonly string FIELD_BRANDID = "BRANDID";

        public readonly string FIELD_BRANDMANUFACTURERID = "BRANDMANUFACTURERID";
        /// <summary>
        /// Not a column of BRAND. The main script produces it as an alias of
        /// MANUFACTURER.MANUFACTURERNAME.
        /// </summary>
        public readonly string FIELD_BRANDMANUFACTURERNAME = "BRANDMANUFACTURERNAME";

        public readonly string FIELD_BRANDNAME = "BRANDNAME";

        public readonly string FIELD_BRANDDISPLAYNAME = "BRANDDISPLAYNAME";

        public readonly string FIELD_BRANDTYPEID = "BRANDTYPEID";

        /// <summary>
        /// TYPENAME, WEIGHTNAME and SPOOLNAME are aliases of CATEGORYITEMNAME, each taken from one
        /// of the three joined copies.
        /// </summary>
        public readonly string FIELD_TYPENAME = "TYPENAME";

        public readonly string FIELD_BRANDWEIGHTID = "BRANDWEIGHTID";

        public readonly string FIELD_WEIGHTNAME = "WEIGHTNAME";

        public readonly string FIELD_BRANDSPOOLID = "BRANDSPOOLID";

        public readonly string FIELD_SPOOLNAME = "SPOOLNAME";

        public readonly string FIELD_BRANDDESCRIPTION = "BRANDDESCRIPTION";
        public readonly string FIELD_BRANDISINCLUDED = "BRANDISINCLUDED";
        /// <summary>
        /// Remove sets this to true instead of deleting the row, and Add sets it to false on new
        /// rows.
        /// </summary>
        public readonly string FIELD_BRANDISDELETED = "BRANDISDELETED";



        /// <summary>
        /// Column names on the joined lookup tables, used only while building the select scripts.
        /// </summary>
        public readonly string FIELD_MANUFACTURERID = "MANUFACTURERID";
        public readonly string FIELD_MANUFACTURERNAME = "MANUFACTURERNAME";

        public readonly string FIELD_CATEGORYITEMID = "CATEGORYITEMID";
        public readonly string FIELD_CATEGORYITEMNAME = "CATEGORYITEMNAME";




		#endregion


		#region "Class Constructors"

		public Brands()
		{
		}

		#endregion
		

		#region "Class Methodds"


		#region "Brands - Read and Remove Functions"

        /// <summary>
        /// Loads the full list with no filter. The table returned by UserBrands.Load replaces the
        /// handler's result, gets its TableName reset and is stored in currentDataTable.
        /// SetForeignKeys can only run after that, because it reads the field.
        /// </summary>
        public DataTable Load()
        {
            easySuiteUpdateDAO_Handler theDAOHandler = new easySuiteUpdateDAO_Handler();
            string mainSelectionScript = getMainSelectScript();

            DataTable newTable = theDAOHandler.GetSystemDataTable(mainSelectionScript, TABLE_NAME);

            UserBrands theUser = new UserBrands();
            newTable = theUser.Load(newTable);

            newTable.TableName = TABLE_NAME;
            newTable.TableName = TABLE_NAME;
            currentDataTable = newTable;

            SetForeignKeys();

            theUser = null;
            theDAOHandler = null;

            return newTable;
        }

        /// <summary>
        /// The id is appended as a number after the handler's WHERE text; for example, id 42 adds
        /// BRANDID = 42 to the main script. The result then goes through UserBrands.Load with the
        /// same id.
        /// </summary>
        public DataTable Load(int id)
        {
            easySuiteUpdateDAO_Handler theDAOHandler = new easySuiteUpdateDAO_Handler();
            string mainSelectionScript = getMainSelectScript();
            mainSelectionScript += theDAOHandler.SQLSCRIPT_WHERE + FIELD_BRANDID + " = " + id;

            DataTable newTable = theDAOHandler.GetSystemDataTable(mainSelectionScript, TABLE_NAME);

            UserBrands theUser = new UserBrands();
            newTable = theUser.Load(newTable, id);

            newTable.TableName = TABLE_NAME;
            currentDataTable = newTable;

            SetForeignKeys();

            theUser = null;
            theDAOHandler = null;

            return newTable;
        }

        /// <summary>
        /// Filters on BRANDDISPLAYNAME, not BRANDNAME. The name is passed through
        /// FormatStringForSave before it is placed inside single quotes.
        /// </summary>
        public DataTable Load(string name)
        {
            easySuiteUpdateDAO_Handler theDAOHandler = new easySuiteUpdateDAO_Handler();
            CommonFormatFunctions theCommonFormatFunctions = new CommonFormatFunctions();

            string mainSelectionScript = getMainSelectScript();
            mainSelectionScript += theDAOHandler.SQLSCRIPT_WHERE + FIELD_BRANDDISPLAYNAME + " = '" + theCommonFormatFunctions.FormatStringForSave(name) + "'";

            DataTable newTable = theDAOHandler.GetSystemDataTable(mainSelectionScript, TABLE_NAME);

            UserBrands theUser = new UserBrands();
            newTable = theUser.Load(newTable, name);

            newTable.TableName = TABLE_NAME;
            currentDataTable = newTable;

            SetForeignKeys();

            theUser = null;
            theDAOHandler = null;
            theCommonFormatFunctions = null;

            return newTable;
        }

        /// <summary>
        /// The bool is appended through its ToString, so the condition reads BRANDISINCLUDED = True
        /// or BRANDISINCLUDED = False.
        /// </summary>
        public DataTable Load(bool isIncluded)
        {
            easySuiteUpdateDAO_Handler theDAOHandler = new easySuiteUpdateDAO_Handler();
            string mainSelectionScript = getMainSelectScript();
            mainSelectionScript += theDAOHandler.SQLSCRIPT_WHERE + FIELD_BRANDISINCLUDED + " = " + isIncluded;

            DataTable newTable = theDAOHandler.GetSystemDataTable(mainSelectionScript, TABLE_NAME);

            UserBrands theUser = new UserBrands();
            newTable = theUser.Load(newTable, isIncluded);

            newTable.TableName = TABLE_NAME;
            currentDataTable = newTable;

            SetForeignKeys();

            theUser = null;
            theDAOHandler = null;

            return newTable;
        }
        /// <summary>
        /// The inclusion test is always applied, and each id that is 0 leaves its column
        /// unfiltered. For (3, 0, 7, true) the script ends with BRANDISINCLUDED = True, then an AND
        /// clause for BRANDTYPEID = 3 and another for BRANDSPOOLID = 7.
        /// </summary>
        public DataTable Load(int brandTypeID, int brandWeightID, int brandSpoolID, bool isIncluded)
        {
            easySuiteUpdateDAO_Handler theDAOHandler = new easySuiteUpdateDAO_Handler();
            string mainSelectionScript = getMainSelectScript();

            mainSelectionScript += theDAOHandler.SQLSCRIPT_WHERE + FIELD_BRANDISINCLUDED + " = " + isIncluded;

            if (brandTypeID != 0)
            mainSelectionScript += theDAOHandler.SQLSCRIPT_AND + FIELD_BRANDTYPEID + " = " + brandTypeID;

            if (brandWeightID != 0)
            mainSelectionScript += theDAOHandler.SQLSCRIPT_AND + FIELD_BRANDWEIGHTID + " = " + brandWeightID;

            if (brandSpoolID != 0)
            mainSelectionScript += theDAOHandler.SQLSCRIPT_AND + FIELD_BRANDSPOOLID + " = " + brandSpoolID;
            

            DataTable newTable = theDAOHandler.GetSystemDataTable(mainSelectionScript, TABLE_NAME);

            UserBrands theUser = new UserBrands();
            newTable = theUser.Load(newTable, brandTypeID, brandWeightID, brandSpoolID, isIncluded);

            newTable.TableName = TABLE_NAME;
            currentDataTable = newTable;

            SetForeignKeys();

            theUser = null;
            theDAOHandler = null;

            return newTable;
        }
        /// <summary>
        /// Runs the same query and UserBrands pass as Load(), but skips the SetForeignKeys step.
        /// currentDataTable is still replaced.
        /// </summary>
        public DataTable LoadWithoutForeignKeys()
        {
            easySuiteUpdateDAO_Handler theDAOHandler = new easySuiteUpdateDAO_Handler();
            string mainSelectionScript = getMainSelectScript();

            DataTable newTable = theDAOHandler.GetSystemDataTable(mainSelectionScript, TABLE_NAME);

            UserBrands theUser = new UserBrands();
            newTable = theUser.Load(newTable);

            newTable.TableName = TABLE_NAME;
            newTable.TableName = TABLE_NAME;
            currentDataTable = newTable;

            theUser = null;
            theDAOHandler = null;

            return newTable;
        }

        /// <summary>
        /// Builds the SELECT shared by every Load overload. It ends after the last join, so callers
        /// can append a WHERE clause. The manufacturer name and the three category names are
        /// aliased to BRANDMANUFACTURERNAME, TYPENAME, WEIGHTNAME and SPOOLNAME, the name columns
        /// that SetForeignKeys pairs with their ids.
        /// </summary>
        private string getMainSelectScript()
        {
            easySuiteUpdateDAO_Handler theDAOHandler = new easySuiteUpdateDAO_Handler();

            string mainSelectionScript;
            // The four parentheses opened after FROM are closed one level per join: each ON clause
            // opens one and closes two, so the joins nest left to right. All four are inner joins,
            // so a brand whose manufacturer, type, weight or spool id has no matching row is left
            // out of every Load result.
            mainSelectionScript = 
                
                  theDAOHandler.SQLSCRIPT_SELECT
                + FIELD_BRANDID
                + theDAOHandler.SQLSCRIPT_FIELDDELIMITER

                + FIELD_BRANDMANUFACTURERID
                + theDAOHandler.SQLSCRIPT_FIELDDELIMITER
                + MANUFACTURER_TABLE_NAME + theDAOHandler.SQLSCRIPT_TABLEDELIMITER + FIELD_MANUFACTURERNAME
                + theDAOHandler.SQLSCRIPT_AS + FIELD_BRANDMANUFACTURERNAME
                + theDAOHandler.SQLSCRIPT_FIELDDELIMITER

                + FIELD_BRANDNAME
                + theDAOHandler.SQLSCRIPT_FIELDDELIMITER

                + FIELD_BRANDDISPLAYNAME
                + theDAOHandler.SQLSCRIPT_FIELDDELIMITER

                + FIELD_BRANDTYPEID
                + theDAOHandler.SQLSCRIPT_FIELDDELIMITER
                + TYPE_TABLE_NAME + theDAOHandler.SQLSCRIPT_TABLEDELIMITER + FIELD_CATEGORYITEMNAME
                + theDAOHandler.SQLSCRIPT_AS + FIELD_TYPENAME
                + theDAOHandler.SQLSCRIPT_FIELDDELIMITER

                + FIELD_BRANDWEIGHTID
                + theDAOHandler.SQLSCRIPT_FIELDDELIMITER
                + WEIGHT_TABLE_NAME + theDAOHandler.SQLSCRIPT_TABLEDELIMITER + FIELD_CATEGORYITEMNAME
                + theDAOHandler.SQLSCRIPT_AS + FIELD_WEIGHTNAME
                + theDAOHandler.SQLSCRIPT_FIELDDELIMITER

                + FIELD_BRANDSPOOLID
                + theDAOHandler.SQLSCRIPT_FIELDDELIMITER
                + SPOOL_TABLE_NAME + theDAOHandler.SQLSCRIPT_TABLEDELIMITER + FIELD_CATEGORYITEMNAME
                + theDAOHandler.SQLSCRIPT_AS + FIELD_SPOOLNAME
                + theDAOHandler.SQLSCRIPT_FIELDDELIMITER

                + FIELD_BRANDDESCRIPTION
                + theDAOHandler.SQLSCRIPT_FIELDDELIMITER

                + FIELD_BRANDISINCLUDED
                + theDAOHandler.SQLSCRIPT_FIELDDELIMITER

                + FIELD_BRANDISDELETED

                + " " + theDAOHandler.SQLSCRIPT_FROM

                + "(((("

                + TABLE_NAME + " "
                   
                + theDAOHandler.SQLSCRIPT_INNERJOIN + MANUFACTURER_TABLE_NAME 
                + theDAOHandler.SQLSCRIPT_ON + "(" + TABLE_NAME + theDAOHandler.SQLSCRIPT_TABLEDELIMITER + FIELD_BRANDMANUFACTURERID + theDAOHandler.SQLSCRIPT_EQUALS + MANUFACTURER_TABLE_NAME + theDAOHandler.SQLSCRIPT_TABLEDELIMITER + FIELD_MANUFACTURERID + ")) "

                + theDAOHandler.SQLSCRIPT_INNERJOIN + CATEGORYITEM_TABLE_NAME + " " + TYPE_TABLE_NAME + " "
                + theDAOHandler.SQLSCRIPT_ON + "(" + TABLE_NAME + theDAOHandler.SQLSCRIPT_TABLEDELIMITER + FIELD_BRANDTYPEID + theDAOHandler.SQLSCRIPT_EQUALS + TYPE_TABLE_NAME + theDAOHandler.SQLSCRIPT_TABLEDELIMITER + FIELD_CATEGORYITEMID + ")) "

                + theDAOHandler.SQLSCRIPT_INNERJOIN + CATEGORYITEM_TABLE_NAME + " " + WEIGHT_TABLE_NAME + " "
                + theDAOHandler.SQLSCRIPT_ON + "(" + TABLE_NAME + theDAOHandler.SQLSCRIPT_TABLEDELIMITER + FIELD_BRANDWEIGHTID + theDAOHandler.SQLSCRIPT_EQUALS + WEIGHT_TABLE_NAME + theDAOHandler.SQLSCRIPT_TABLEDELIMITER + FIELD_CATEGORYITEMID + ")) "

                + theDAOHandler.SQLSCRIPT_INNERJOIN + CATEGORYITEM_TABLE_NAME + " " + SPOOL_TABLE_NAME + " "
                + theDAOHandler.SQLSCRIPT_ON + "(" + TABLE_NAME + theDAOHandler.SQLSCRIPT_TABLEDELIMITER + FIELD_BRANDSPOOLID + theDAOHandler.SQLSCRIPT_EQUALS + SPOOL_TABLE_NAME + theDAOHandler.SQLSCRIPT_TABLEDELIMITER + FIELD_CATEGORYITEMID + ")) "
                ;

            theDAOHandler = null;

            return mainSelectionScript;
        }
        /// <summary>
        /// Same column list as getMainSelectScript but read from BRAND alone, with an empty string
        /// literal for each looked-up name. Its manufacturer placeholder is aliased
        /// MANUFACTURERNAME, not the BRANDMANUFACTURERNAME used by the joined script.
        /// </summary>
        private string getMainSelectScript_Basic()
        {
            easySuiteUpdateDAO_Handler theDAOHandler = new easySuiteUpdateDAO_Handler();

            string mainSelectionScript;
            mainSelectionScript =

                  theDAOHandler.SQLSCRIPT_SELECT
                + FIELD_BRANDID
                + theDAOHandler.SQLSCRIPT_FIELDDELIMITER

                + FIELD_BRANDMANUFACTURERID
                + theDAOHandler.SQLSCRIPT_FIELDDELIMITER
                + "''" + theDAOHandler.SQLSCRIPT_AS + FIELD_MANUFACTURERNAME
                + theDAOHandler.SQLSCRIPT_FIELDDELIMITER

                + FIELD_BRANDNAME
                + theDAOHandler.SQLSCRIPT_FIELDDELIMITER

                + FIELD_BRANDDISPLAYNAME
                + theDAOHandler.SQLSCRIPT_FIELDDELIMITER

                + FIELD_BRANDTYPEID
                + theDAOHandler.SQLSCRIPT_FIELDDELIMITER
                + "''" + theDAOHandler.SQLSCRIPT_AS + FIELD_TYPENAME
                + theDAOHandler.SQLSCRIPT_FIELDDELIMITER

                + FIELD_BRANDWEIGHTID
                + theDAOHandler.SQLSCRIPT_FIELDDELIMITER
                + "''" + theDAOHandler.SQLSCRIPT_AS + FIELD_WEIGHTNAME
                + theDAOHandler.SQLSCRIPT_FIELDDELIMITER

                + FIELD_BRANDSPOOLID
                + theDAOHandler.SQLSCRIPT_FIELDDELIMITER
                + "''" + theDAOHandler.SQLSCRIPT_AS + FIELD_SPOOLNAME
                + theDAOHandler.SQLSCRIPT_FIELDDELIMITER

                + FIELD_BRANDDESCRIPTION
                + theDAOHandler.SQLSCRIPT_FIELDDELIMITER

                + FIELD_BRANDISINCLUDED
                + theDAOHandler.SQLSCRIPT_FIELDDELIMITER

                + FIELD_BRANDISDELETED

                + " " + theDAOHandler.SQLSCRIPT_FROM + "(" + TABLE_NAME + ") "
                ;

            theDAOHandler = null;

            return mainSelectionScript;
        }

        /// <summary>
        /// Hands each id column and its matching name column to the handler, one call per lookup:
        /// manufacturer, type, weight and spool. It reads currentDataTable, so it must run after
        /// that field is assigned, as the Load overloads that call it do.
        /// </summary>
        public void SetForeignKeys()
        {
           easySuiteUpdateDAO_Handler theDAOHandler = new easySuiteUpdateDAO_Handler();

           theDAOHandler.SetForeignKeys_Manufacturer(currentDataTable,
               FIELD_BRANDMANUFACTURERID,
               FIELD_BRANDMANUFACTURERNAME);

          theDAOHandler.SetForeignKeys_CategoryItem_BrandType(
               currentDataTable, 
               FIELD_BRANDTYPEID, 
               FIELD_TYPENAME);

           theDAOHandler.SetForeignKeys_CategoryItem_BrandWeight(
               currentDataTable, 
               FIELD_BRANDWEIGHTID, 
               FIELD_WEIGHTNAME);

           theDAOHandler.SetForeignKeys_CategoryItem_BrandSpool(
               currentDataTable, 
               FIELD_BRANDSPOOLID, 
               FIELD_SPOOLNAME);

            theDAOHandler = null;
        }

        /// <summary>
        /// Passes currentDataTable to UserBrands.Save and returns that result. Rows added, changed
        /// or flagged deleted exist only in memory until this runs.
        /// </summary>
        public bool Save()
        {
            bool isSucceed = false;
            UserBrands theUser = new UserBrands();
            isSucceed = theUser.Save(currentDataTable);
            return isSucceed;
        }

        /// <summary>
        /// Replaces currentDataTable with the given table before saving, so later calls on this
        /// instance keep using it.
        /// </summary>
        public bool Save(DataTable dataTable)
        {
            bool isSucceed = false;
            currentDataTable = dataTable;
            isSucceed = Save();
            return isSucceed;
        }

        /// <summary>
        /// The DataTable overloads of Find, Add, Change and Remove each swap currentDataTable for
        /// the passed table before delegating, and the swap is not undone afterwards.
        /// </summary>
        public DataRow Find(DataTable dataTable, int id)
        {
            currentDataTable = dataTable;
            DataRow currentDataRow = Find(id);
            return currentDataRow;
        }
        /// <summary>
        /// Returns the first row whose BRANDID equals id. It returns null when no row matches or
        /// the table has no BRANDID column.
        /// </summary>
        public DataRow Find(int id)
        {
            DataRow currentDataRow = null;

            // The lazy load here fetches the full list. The field then keeps that table, so later
            // Find and Add calls on this instance run against every row.
            if (currentDataTable == null)
            {
                currentDataTable = Load();
            }

            if (currentDataTable.Columns.Contains(FIELD_BRANDID))
            {
                // Convert turns the column value into Int32 inside the filter before comparing it
                // with id; for example, id 7 gives Convert(BRANDID, 'System.Int32') = 7.
                DataRow[] currentDataRows = currentDataTable.Select("Convert(" + FIELD_BRANDID + ", 'System.Int32') = " + id);
                if (currentDataRows.Length > 0)
                {
                    currentDataRow = currentDataRows[0];
                }
            }

            return currentDataRow;
        }

        public DataRow Find(DataTable dataTable, string name)
        {
            currentDataTable = dataTable;
            DataRow currentDataRow = Find(name);
            return currentDataRow;
        }
        /// <summary>
        /// Matches on BRANDDISPLAYNAME through the handler's Find, after loading the full list if
        /// no table is set yet.
        /// </summary>
        public DataRow Find(string name)
        {
            DataRow currentDataRow = null;

            if (currentDataTable == null)
            {
                currentDataTable = Load();
            }

            easySuiteUpdateDAO_Handler theDAOHandler = new easySuiteUpdateDAO_Handler();
            currentDataRow = theDAOHandler.Find(currentDataTable, name, FIELD_BRANDDISPLAYNAME);
            theDAOHandler = null;
            return currentDataRow;
        }

        public DataRow Find(DataTable dataTable, string name, bool isIncluded)
        {
            currentDataTable = dataTable;
            DataRow currentDataRow = Find(name, isIncluded);
            return currentDataRow;
        }
        /// <summary>
        /// First looks for a display name match that also has the given inclusion flag. If none is
        /// found and the name has no single quote, it retries with the raw name and no inclusion
        /// test, so the row returned may carry the other BRANDISINCLUDED value. Returns null when
        /// either column is missing or nothing matches.
        /// </summary>
        public DataRow Find(string name, bool isIncluded)
        {
            DataRow currentDataRow = null;

            CommonFormatFunctions theCommonFormatFunctions = new CommonFormatFunctions();

            if (currentDataTable == null)
            {
                currentDataTable = Load();
            }

            if ((currentDataTable.Columns.Contains(FIELD_BRANDDISPLAYNAME))
                && (currentDataTable.Columns.Contains(FIELD_BRANDISINCLUDED)))
            {
                // The name goes through FormatStringForSave for this filter, and isIncluded
                // appears as True or False in the expression.
                DataRow[] currentDataRows = currentDataTable.Select(FIELD_BRANDDISPLAYNAME + " = '" + theCommonFormatFunctions.FormatStringForSave(name) + "' And Convert(" + FIELD_BRANDISINCLUDED + ", 'System.Boolean') = " + isIncluded);
                if (currentDataRows.Length > 0)
                {
                    currentDataRow = currentDataRows[0];
                }
                else
                {
                    if (name.IndexOf("'") == -1) //If there is no single quote
                    {
                        currentDataRows = currentDataTable.Select(FIELD_BRANDDISPLAYNAME + " = '" + name + "'");
                        if (currentDataRows.Length > 0)
                        {
                            currentDataRow = currentDataRows[0];
                        }
                    }
                }
            }

            theCommonFormatFunctions = null;

            return currentDataRow;
        }
        

        public DataRow[] Find(DataTable dataTable, bool isIncluded)
        {
            currentDataTable = dataTable;
            DataRow[] currentDataRows = Find(isIncluded);
            return currentDataRows;
        }
        /// <summary>
        /// Returns the rows whose BRANDISINCLUDED equals the flag. BRANDISDELETED is not tested, so
        /// rows flagged deleted are included. When the column is missing the result is null, not an
        /// empty array.
        /// </summary>
        public DataRow[] Find(bool isIncluded)
        {
            if (currentDataTable == null)
            {
                currentDataTable = Load();
            }

            string sFilter = "Convert(" + FIELD_BRANDISINCLUDED + ", 'System.Boolean') = " + isIncluded;

            DataRow[] currentDataRows = null;
            
            if (currentDataTable.Columns.Contains(FIELD_BRANDISINCLUDED))
            {
                currentDataRows = currentDataTable.Select(sFilter);
            }

            return currentDataRows;
        }

        public DataRow[] Find(DataTable dataTable, int typeID, int weightID, int spoolID)
        {
            currentDataTable = dataTable;
            DataRow[] currentDataRows = Find(typeID, weightID, spoolID);
            return currentDataRows;
        }
        /// <summary>
        /// Joins a condition for each non-zero id with And. For (0, 5, 0) the first part built is "
        /// And Convert(BRANDWEIGHTID, 'System.Int32') = 5", and its leading " And " is then
        /// stripped. With all three ids at 0 the filter stays empty and Select returns every row.
        /// Returns null if any of the three columns is missing.
        /// </summary>
        public DataRow[] Find(int typeID, int weightID, int spoolID)
        {
            if (currentDataTable == null)
            {
                currentDataTable = Load();
            }

            string sAND = " And ";
            string sFilter = "";

            if (typeID != 0)
                sFilter = "Convert(" + FIELD_BRANDTYPEID + ", 'System.Int32') = " + typeID;
            
            if (weightID != 0)
                sFilter = sFilter + sAND + "Convert(" + FIELD_BRANDWEIGHTID + ", 'System.Int32') = " + weightID;

            if (spoolID != 0)
                sFilter = sFilter + sAND + "Convert(" + FIELD_BRANDSPOOLID + ", 'System.Int32') = " + spoolID;

            // The filter only starts with the separator when typeID is 0 and a later id is set.
            if (sFilter.StartsWith(sAND))
                sFilter = sFilter.Substring(sAND.Length);

            DataRow[] currentDataRows = null;

            if ((currentDataTable.Columns.Contains(FIELD_BRANDTYPEID))
                && (currentDataTable.Columns.Contains(FIELD_BRANDWEIGHTID))
                && (currentDataTable.Columns.Contains(FIELD_BRANDSPOOLID)))
            {
                currentDataRows = currentDataTable.Select(sFilter);
            }

            return currentDataRows;
        }

        public bool Add(DataTable dataTable, int manufacturerid, string name, string displayname, int typeid, int weightid, int spoolid, string description, bool isincluded)
        {
            bool isSucceed = false;
            currentDataTable = dataTable;
            isSucceed = Add(manufacturerid, name, displayname, typeid, weightid, spoolid, description, isincluded);
            return isSucceed;
        }
        /// <summary>
        /// Builds a new row, fills each field whose column exists, and adds it to currentDataTable
        /// only; nothing is written to storage until Save. The joined name columns are left
        /// unfilled. If Rows.Add throws, the method returns false and the row is not in the table.
        /// </summary>
        public bool Add(int manufacturerid, string name, string displayname, int typeid, int weightid, int spoolid, string description, bool isincluded)
        {
            bool isSucceed = false;

            if (currentDataTable == null)
            {
                currentDataTable = Load();
            }

            DataRow currentDataRow = currentDataTable.NewRow();

            if (currentDataTable.Columns.Contains(FIELD_BRANDID))
                currentDataRow[FIELD_BRANDID] = GetNextID(currentDataTable);

            if (currentDataTable.Columns.Contains(FIELD_BRANDMANUFACTURERID))
                currentDataRow[FIELD_BRANDMANUFACTURERID] = manufacturerid;

            if (currentDataTable.Columns.Contains(FIELD_BRANDNAME))
                currentDataRow[FIELD_BRANDNAME] = name;

            if (currentDataTable.Columns.Contains(FIELD_BRANDDISPLAYNAME))
                currentDataRow[FIELD_BRANDDISPLAYNAME] = displayname;

            if (currentDataTable.Columns.Contains(FIELD_BRANDTYPEID))
                currentDataRow[FIELD_BRANDTYPEID] = typeid;

            if (currentDataTable.Columns.Contains(FIELD_BRANDWEIGHTID))
                currentDataRow[FIELD_BRANDWEIGHTID] = weightid;

            if (currentDataTable.Columns.Contains(FIELD_BRANDSPOOLID))
                currentDataRow[FIELD_BRANDSPOOLID] = spoolid;

            if (currentDataTable.Columns.Contains(FIELD_BRANDDESCRIPTION))
                currentDataRow[FIELD_BRANDDESCRIPTION] = description;

            if (currentDataTable.Columns.Contains(FIELD_BRANDISINCLUDED))
                currentDataRow[FIELD_BRANDISINCLUDED] = isincluded;

            // New rows always start as not deleted; the caller has no parameter for this field.
            if (currentDataTable.Columns.Contains(FIELD_BRANDISDELETED))
                currentDataRow[FIELD_BRANDISDELETED] = false;



            try
            {
                currentDataTable.Rows.Add(currentDataRow);
                isSucceed = true;
            }
            catch (Exception)
            {
                isSucceed = false;
            }

            return isSucceed;
        }

        public bool Change(DataTable dataTable, int id, int manufacturerid, string name, string displayname, int typeid, int weightid, int spoolid, string description, bool isincluded)
        {
            bool isSucceed = false;
            currentDataTable = dataTable;
            isSucceed = Change(id, manufacturerid, name, displayname, typeid, weightid, spoolid, description, isincluded);
            return isSucceed;
        }
        /// <summary>
        /// Writes the fields in a fixed order and stops at the first SetField that returns false.
        /// Fields written before that keep their new values, so a false result can leave the row
        /// partly changed. BRANDID and BRANDISDELETED are never touched here.
        /// </summary>
        public bool Change(int id, int manufacturerid, string name, string displayname, int typeid, int weightid, int spoolid, string description, bool isincluded)
        {
            bool isSucceed = false;

            // Find uses the current table and loads the full list only when none is set. A missing id
            // returns false with nothing changed.
            DataRow currentDataRow = Find(id);
            if (currentDataRow != null)
            {
                easySuiteUpdateDAO_Handler theDAOHandler = new easySuiteUpdateDAO_Handler();

                isSucceed = theDAOHandler.SetField(currentDataTable, currentDataRow, FIELD_BRANDMANUFACTURERID, manufacturerid);
                if (isSucceed)
                    isSucceed = theDAOHandler.SetField(currentDataTable, currentDataRow, FIELD_BRANDNAME, name);
                if (isSucceed)
                    isSucceed = theDAOHandler.SetField(currentDataTable, currentDataRow, FIELD_BRANDDISPLAYNAME, displayname);
                if (isSucceed)
                    isSucceed = theDAOHandler.SetField(currentDataTable, currentDataRow, FIELD_BRANDTYPEID, typeid);
                if (isSucceed)
                    isSucceed = theDAOHandler.SetField(currentDataTable, currentDataRow, FIELD_BRANDWEIGHTID, weightid);
                if (isSucceed)
                    isSucceed = theDAOHandler.SetField(currentDataTable, currentDataRow, FIELD_BRANDSPOOLID, spoolid);
                if (isSucceed)
                    isSucceed = theDAOHandler.SetField(currentDataTable, currentDataRow, FIELD_BRANDDESCRIPTION, description);
                if (isSucceed)
                    isSucceed = theDAOHandler.SetField(currentDataTable, currentDataRow, FIELD_BRANDISINCLUDED, isincluded);
                
                theDAOHandler = null;
            }

            return isSucceed;
        }

        public bool Remove(DataTable dataTable, int id)
        {
            bool isSucceed = false;
            currentDataTable = dataTable;
            isSucceed = Remove(id);
            return isSucceed;
        }
        /// <summary>
        /// Soft delete: the row stays in the table with BRANDISDELETED set to true, and SetField's
        /// result is returned. Returns false when no row has the id.
        /// </summary>
        public bool Remove(int id)
        {
            bool isSucceed = false;

            DataRow currentDataRow = Find(id);
            if (currentDataRow != null)
            {
                easySuiteUpdateDAO_Handler theDAOHandler = new easySuiteUpdateDAO_Handler();
                isSucceed = theDAOHandler.SetField(currentDataTable, currentDataRow, FIELD_BRANDISDELETED, true);
                theDAOHandler = null;
            }
            return isSucceed;
        }

        public bool Remove(DataTable dataTable, string name)
        {
            bool isSucceed = false;
            currentDataTable = dataTable;
            isSucceed = Remove(name);
            return isSucceed;
        }
        /// <summary>
        /// Works like Remove(int), but the row flagged is the one the handler's Find returns for
        /// the display name.
        /// </summary>
        public bool Remove(string name)
        {
            bool isSucceed = false;
            DataRow currentDataRow = Find(name);
            if (currentDataRow != null)
            {
                easySuiteUpdateDAO_Handler theDAOHandler = new easySuiteUpdateDAO_Handler();
                isSucceed = theDAOHandler.SetField(currentDataTable, currentDataRow, FIELD_BRANDISDELETED, true);
                theDAOHandler = null;
            }
            return isSucceed;
        }


        /// <summary>
        /// Reads the table passed in, not the field of the same name. It takes the highest BRANDID
        /// among rows not marked Deleted, lifts that by 500000 if it is below 500000, then adds
        /// one. An empty table gives 0, then 500000, result 500001. A highest id of 12 gives
        /// 500012, result 500013. A highest id of 500004 is left alone, result 500005.
        /// </summary>
        public int GetNextID(DataTable currentDataTable)
        {
            int nextID = 0;

            foreach (DataRow row in currentDataTable.Rows)
            {
                // Rows in the Deleted state are skipped because their current values cannot be
                // read.
                if (row.RowState != DataRowState.Deleted)
                {
                    // Each id is read through ToString and Convert.ToInt32, so a DBNull or
                    // non-numeric BRANDID throws here.
                    nextID = Math.Max(nextID, Convert.ToInt32(row[FIELD_BRANDID].ToString()));
                }
            }

            //Make sure we start the index at 500000
            if (nextID < 500000)
            {
                nextID += 500000;
            }

            int result = nextID + 1;
            return result;
        }

		#endregion


		#endregion

	}
}
