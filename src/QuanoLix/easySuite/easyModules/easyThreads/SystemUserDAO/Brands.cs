/*
 * Brands keeps one DataTable of brand rows in currentDataTable and does all its work on that
 * shared table. Each Load overload calls the handler's GetSystemDataTable with a stored procedure
 * name and parameters, passes the result through a UserBrands.Load method, names it BRAND, makes
 * it current and accepts its changes; most overloads then call SetForeignKeys to fill the
 * manufacturer, type, weight and spool name columns. Find, Add, Change and Remove edit that table
 * in memory and load it first when it is null or empty. Each overload that takes a DataTable makes
 * that table current before doing the same work. Save passes the current table to UserBrands.Save.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.Odbc;
using System.Diagnostics;
using System.Windows.Forms;


using QuanoLix.easySuite.Controllers.CommonFunctions;  // used for functions in modCommonFormatFunctions module

namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
    /// <summary>
    /// An instance is stateful: any call that loads or takes a DataTable replaces the table that
    /// every later call on the instance works on.
    /// </summary>
    public class Brands
    {
        /// <summary>
        /// Public and shared by every method; it may be null until a Load or a table-taking
        /// overload sets it.
        /// </summary>
        public DataTable currentDataTable;

        /// <summary>
        /// 0 means not yet seeded; GetNextID reads the highest ID from the table only while this is
        /// 0.
        /// </summary>
        private int nextID = 0;

        /// <summary>
        /// Every loaded table is renamed to this, whichever stored procedure produced it.
        /// </summary>
        public readonly string TABLE_NAME = "BRAND";
        public readonly string PLURAL_TABLE_NAME = "BRANDS";
        public readonly string MANUFACTURER_TABLE_NAME = "MANUFACTURER";
        public readonly string CATEGORYITEM_TABLE_NAME = "CATEGORYITEM";
        public readonly string TYPE_TABLE_NAME = "TYPE_BRAND";
        public readonly string WEIGHT_TABLE_NAME = "WEIGHT_BRAND";
        public readonly string SPOOL_TABLE_NAME = "SPOOL_BRAND";

        /// <summary>
        /// Column names used both as DataRow indexers in Add and inside DataTable.Select filter
        /// strings.
        /// </summary>
        public readonly string FIELD_BRANDID = "BRANDID";
        public readonly string FIELD_BRANDMANUFACTURERID = "BRANDMANUFACTURERID";
        public readonly string FIELD_BRANDMANUFACTURERNAME = "BRANDMANUFACTURERNAME";
        public readonly string FIELD_BRANDNAME = "BRANDNAME";
        public readonly string FIELD_BRANDDISPLAYNAME = "BRANDDISPLAYNAME";
        public readonly string FIELD_BRANDTYPEID = "BRANDTYPEID";
        /// <summary>
        /// TYPENAME, WEIGHTNAME and SPOOLNAME are the columns SetForeignKeys fills next to the
        /// matching ID columns.
        /// </summary>
        public readonly string FIELD_TYPENAME = "TYPENAME";
        public readonly string FIELD_BRANDWEIGHTID = "BRANDWEIGHTID";
        public readonly string FIELD_WEIGHTNAME = "WEIGHTNAME";
        public readonly string FIELD_BRANDSPOOLID = "BRANDSPOOLID";
        public readonly string FIELD_SPOOLNAME = "SPOOLNAME";
        public readonly string FIELD_BRANDDESCRIPTION = "BRANDDESCRIPTION";
        public readonly string FIELD_BRANDISINCLUDED = "BRANDISINCLUDED";
        public readonly string FIELD_BRANDISDELETED = "BRANDISDELETED";
        public readonly string FIELD_MANUFACTURERID = "MANUFACTURERID";
        public readonly string FIELD_MANUFACTURERNAME = "MANUFACTURERNAME";
        public readonly string FIELD_CATEGORYITEMID = "CATEGORYITEMID";
        public readonly string FIELD_CATEGORYITEMNAME = "CATEGORYITEMNAME";

        /// <summary>
        /// Stored procedure names passed to GetSystemDataTable; the combined type/weight/spool Load
        /// uses SP_SELECT_ALL, not a filtered procedure.
        /// </summary>
        public readonly string SP_SELECT = "BRAND_SELECT";
        public readonly string SP_SELECT_ALL = "BRAND_SELECT_ALL";
        public readonly string SP_SELECT_BYNAME = "BRAND_SELECT_BYNAME";
        public readonly string SP_SELECT_BYMANUFACTURER = "BRAND_SELECT_BYMANUFACTURER";
        public readonly string SP_SELECT_BYISINCLUDED = "BRAND_SELECT_BYISINCLUDED";
        public readonly string SP_INSERT = "BRAND_INSERT";
        public readonly string SP_UPDATE = "BRAND_UPDATE";
        public readonly string SP_DELETE = "BRAND_DELETE";

        /// <summary>
        /// Used as array positions for OleDb parameters; the one-parameter loads put their
        /// parameter at 0, and LoadByManufacturer uses 0 and 1.
        /// </summary>
        public readonly int BRANDID_INDEX = 0;
        public readonly int BRANDMANUFACTURERID_INDEX = 1;
        public readonly int BRANDNAME_INDEX = 2;
        public readonly int BRANDDISPLAYNAME_INDEX = 3;
        public readonly int BRANDTYPEID_INDEX = 4;
        public readonly int BRANDWEIGHTID_INDEX = 5;
        public readonly int BRANDSPOOLID_INDEX = 6;
        public readonly int BRANDDESCRIPTION_INDEX = 7;
        public readonly int BRANDISINCLUDED_INDEX = 8;
        public readonly int BRANDISDELETED_INDEX = 9;

        public readonly string BRANDID_PARAMETERNAME = "@BrandID";
        public readonly string BRANDMANUFACTURERID_PARAMETERNAME = "@BrandManufacturerID";
        public readonly string BRANDNAME_PARAMETERNAME = "@BrandName";
        public readonly string BRANDDISPLAYNAME_PARAMETERNAME = "@BrandDisplayName";
        public readonly string BRANDTYPEID_PARAMETERNAME = "@BrandTypeID";
        public readonly string BRANDWEIGHTID_PARAMETERNAME = "@BrandWeightID";
        public readonly string BRANDSPOOLID_PARAMETERNAME = "@BrandSpoolID";
        public readonly string BRANDDESCRIPTION_PARAMETERNAME = "@BrandDescription";
        public readonly string BRANDISINCLUDED_PARAMETERNAME = "@BrandIsIncluded";
        public readonly string BRANDISDELETED_PARAMETERNAME = "@BrandIsDeleted";

        public Brands()
        {
        }

        /// <summary>
        /// Selects every brand with no parameters. If the handler returns null, currentDataTable
        /// keeps its old value, SetForeignKeys still runs on that old table, and null is returned.
        /// </summary>
        public DataTable Load()
        {
            easyThreadsSystemUserDAO_Handler dbHandler = new easyThreadsSystemUserDAO_Handler();

            DataTable newDataTable = dbHandler.GetSystemDataTable(SP_SELECT_ALL, null, TABLE_NAME);
            if (newDataTable != null)
            {
                UserBrands newBrand = new UserBrands();
                newDataTable = newBrand.Load(newDataTable);
                newDataTable.TableName = TABLE_NAME;
                currentDataTable = newDataTable;
                // Leaves every row Unchanged, so edits made later by Add, Change or Remove are the
                // only pending changes on the table.
                currentDataTable.AcceptChanges();
                newBrand = null;
            }
            // Runs on currentDataTable, so it must follow the assignment above to act on the new
            // rows.
            SetForeignKeys();

            dbHandler = null;

            return newDataTable;
        }
        /// <summary>
        /// Loads by brand ID. Find(int) calls this when no table is loaded, so the current table
        /// then holds only the rows this returns.
        /// </summary>
        public DataTable Load(int id)
        {
            easyThreadsSystemUserDAO_Handler dbHandler = new easyThreadsSystemUserDAO_Handler();

            OleDbParameter[] oleDbParameterArray = new OleDbParameter[1];
            OleDbParameter param = new OleDbParameter(BRANDID_PARAMETERNAME, id);
            oleDbParameterArray[(int)BRANDID_INDEX] = param;

            DataTable newDataTable = dbHandler.GetSystemDataTable(SP_SELECT, oleDbParameterArray, TABLE_NAME);
            if (newDataTable != null)
            {
                UserBrands newBrand = new UserBrands();
                newDataTable = newBrand.Load(newDataTable, id);
                newDataTable.TableName = TABLE_NAME;
                currentDataTable = newDataTable;
                currentDataTable.AcceptChanges();
                newBrand = null;
            }
            SetForeignKeys();

            dbHandler = null;

            return newDataTable;
        }
        /// <summary>
        /// The stored procedure gets the name after FormatStringForSave, but UserBrands.Load gets
        /// the name as passed in.
        /// </summary>
        public DataTable Load(string name)
        {
            easyThreadsSystemUserDAO_Handler dbHandler = new easyThreadsSystemUserDAO_Handler();

            CommonFormatFunctions format = new CommonFormatFunctions();

            OleDbParameter[] oleDbParameterArray = new OleDbParameter[1];
            OleDbParameter param = new OleDbParameter(BRANDNAME_PARAMETERNAME, format.FormatStringForSave(name));
            oleDbParameterArray[(int)BRANDID_INDEX] = param;

            DataTable newDataTable = dbHandler.GetSystemDataTable(SP_SELECT_BYNAME, oleDbParameterArray, TABLE_NAME);
            if (newDataTable != null)
            {
                UserBrands newBrand = new UserBrands();
                newDataTable = newBrand.Load(newDataTable, name);
                newDataTable.TableName = TABLE_NAME;
                currentDataTable = newDataTable;
                currentDataTable.AcceptChanges();
                newBrand = null;
            }
            SetForeignKeys();

            dbHandler = null;
            format = null;

            return newDataTable;
        }
        /// <summary>
        /// Selects by the included flag through SP_SELECT_BYISINCLUDED, then hands the same flag to
        /// UserBrands.Load.
        /// </summary>
        public DataTable Load(bool isIncluded)
        {
            easyThreadsSystemUserDAO_Handler dbHandler = new easyThreadsSystemUserDAO_Handler();

            OleDbParameter[] oleDbParameterArray = new OleDbParameter[1];
            OleDbParameter param = new OleDbParameter(BRANDISINCLUDED_PARAMETERNAME, isIncluded);
            oleDbParameterArray[(int)BRANDID_INDEX] = param;

            DataTable newDataTable = dbHandler.GetSystemDataTable(SP_SELECT_BYISINCLUDED, oleDbParameterArray, TABLE_NAME);
            if (newDataTable != null)
            {
                UserBrands newBrand = new UserBrands();
                newDataTable = newBrand.Load(newDataTable, isIncluded);
                newDataTable.TableName = TABLE_NAME;
                currentDataTable = newDataTable;
                currentDataTable.AcceptChanges();
                newBrand = null;
            }
            SetForeignKeys();

            dbHandler = null;

            return newDataTable;
        }
        /// <summary>
        /// The database query takes no parameters and returns all brands; any narrowing by type,
        /// weight, spool or included flag happens in the UserBrands.Load overload these values are
        /// passed to.
        /// </summary>
        public DataTable Load(int brandTypeID, int brandWeightID, int brandSpoolID, bool isIncluded)
        {
            easyThreadsSystemUserDAO_Handler dbHandler = new easyThreadsSystemUserDAO_Handler();

            OleDbParameter[] oleDbParameterArray = null;

            DataTable newDataTable = dbHandler.GetSystemDataTable(SP_SELECT_ALL, oleDbParameterArray, TABLE_NAME);
            if (newDataTable != null)
            {
                UserBrands newBrand = new UserBrands();
                newDataTable = newBrand.Load(newDataTable
                                           , brandTypeID
                                           , brandWeightID
                                           , brandSpoolID
                                           , isIncluded);
                newDataTable.TableName = TABLE_NAME;
                currentDataTable = newDataTable;
                currentDataTable.AcceptChanges();
                newBrand = null;
            }
            SetForeignKeys();

            dbHandler = null;

            return newDataTable;
        }
        /// <summary>
        /// Equivalent to LoadByManufacturer(manufacturerID, true).
        /// </summary>
        public DataTable LoadByManufacturer(int manufacturerID)
        {
            bool isIncluded = true;

            DataTable newDataTable = LoadByManufacturer(manufacturerID, isIncluded);

            return newDataTable;
        }
        /// <summary>
        /// Sends two parameters in this order: manufacturer ID, then included flag.
        /// </summary>
        public DataTable LoadByManufacturer(int manufacturerID, bool isIncluded)
        {
            easyThreadsSystemUserDAO_Handler dbHandler = new easyThreadsSystemUserDAO_Handler();

            OleDbParameter[] oleDbParameterArray = new OleDbParameter[2];
            OleDbParameter param = new OleDbParameter(BRANDMANUFACTURERID_PARAMETERNAME, manufacturerID);
            oleDbParameterArray[(int)BRANDID_INDEX] = param;
            param = new OleDbParameter(BRANDISINCLUDED_PARAMETERNAME, isIncluded);
            oleDbParameterArray[(int)BRANDMANUFACTURERID_INDEX] = param;

            DataTable newDataTable = dbHandler.GetSystemDataTable(SP_SELECT_BYMANUFACTURER, oleDbParameterArray, TABLE_NAME);
            if (newDataTable != null)
            {
                UserBrands newBrand = new UserBrands();
                newDataTable = newBrand.LoadByManufacturer(newDataTable, manufacturerID, isIncluded);
                newDataTable.TableName = TABLE_NAME;
                currentDataTable = newDataTable;
                currentDataTable.AcceptChanges();
                newBrand = null;
            }
            SetForeignKeys();

            dbHandler = null;

            return newDataTable;
        }
        /// <summary>
        /// Same steps as Load() except SetForeignKeys, so the name columns are not filled by this
        /// call.
        /// </summary>
        public DataTable LoadWithoutForeignKeys()
        {
            easyThreadsSystemUserDAO_Handler dbHandler = new easyThreadsSystemUserDAO_Handler();

            DataTable newDataTable = dbHandler.GetSystemDataTable(SP_SELECT_ALL, null, TABLE_NAME);
            if (newDataTable != null)
            {
                UserBrands newBrand = new UserBrands();
                newDataTable = newBrand.Load(newDataTable);
                newDataTable.TableName = TABLE_NAME;
                currentDataTable = newDataTable;
                currentDataTable.AcceptChanges();
                newBrand = null;
            }
            dbHandler = null;

            return newDataTable;
        }

        /// <summary>
        /// Makes four handler calls on currentDataTable, each given the ID column to read and the
        /// name column to fill. Call it only after currentDataTable is set; every Load except
        /// LoadWithoutForeignKeys calls it.
        /// </summary>
        public void SetForeignKeys()
        {
            easyThreadsSystemUserDAO_Handler dbHandler = new easyThreadsSystemUserDAO_Handler();

            dbHandler.SetForeignKeys_Manufacturer(currentDataTable, FIELD_BRANDMANUFACTURERID, FIELD_BRANDMANUFACTURERNAME);
            dbHandler.SetForeignKeys_CategoryItem_BrandType(currentDataTable, FIELD_BRANDTYPEID, FIELD_TYPENAME);
            dbHandler.SetForeignKeys_CategoryItem_BrandWeight(currentDataTable, FIELD_BRANDWEIGHTID, FIELD_WEIGHTNAME);
            dbHandler.SetForeignKeys_CategoryItem_BrandSpool(currentDataTable, FIELD_BRANDSPOOLID, FIELD_SPOOLNAME);

            dbHandler = null;
        }

        /// <summary>
        /// Returns whatever UserBrands.Save reports for the current table; this class keeps no
        /// record of what was saved.
        /// </summary>
        public bool Save()
        {
            bool bRtnVal = false;

            UserBrands newBrands = new UserBrands();

            bRtnVal = newBrands.Save(currentDataTable);

            return bRtnVal;
        }
        /// <summary>
        /// Makes the given table current before saving, so later calls on this instance work on it
        /// too.
        /// </summary>
        public bool Save(DataTable dataTable)
        {
            bool bRtnVal = false;

            currentDataTable = dataTable;

            bRtnVal = Save();

            return bRtnVal;
        }

        /// <summary>
        /// Like every table-taking overload below, this replaces currentDataTable for good, not
        /// just for this call.
        /// </summary>
        public DataRow Find(DataTable dataTable, int id)
        {
            currentDataTable = dataTable;

            DataRow foundRow = Find(id);

            return foundRow;
        }
        /// <summary>
        /// Returns the first row whose BRANDID equals id, or null when none matches or the column
        /// is missing. With an empty current table it loads through Load(id), so the table then
        /// holds only that brand, not all brands.
        /// </summary>
        public DataRow Find(int id)
        {
            DataRow foundRow = null;
            DataRow[] foundRows;

            // True when there is no table, or the table has neither columns nor rows; a table with
            // columns but no rows is searched as it is.
            if (!((currentDataTable != null) && (currentDataTable.Columns.Count != 0 ||
                                                 currentDataTable.Rows.Count != 0)))
            {
                currentDataTable = Load(id);
            }

            if (currentDataTable.Columns.Contains(FIELD_BRANDID))
            {
                // Convert to Int32 compares the column as a number whatever its stored type; id 7
                // gives the filter "Convert(BRANDID, 'System.Int32') = 7".
                foundRows = currentDataTable.Select("Convert(" + FIELD_BRANDID + ", 'System.Int32') = " +
                                                     id.ToString());
                if (foundRows.Length > 0)
                {
                    foundRow = foundRows[0];
                }
            }

            return foundRow;
        }
        public DataRow Find(DataTable dataTable, string name)
        {
            currentDataTable = dataTable;

            DataRow foundRow = Find(name);

            return foundRow;
        }
        /// <summary>
        /// Matches against BRANDDISPLAYNAME, not BRANDNAME, through the handler's Find; with an
        /// empty current table it first loads all brands.
        /// </summary>
        public DataRow Find(string name)
        {
            DataRow foundRow = null;

            if (!((currentDataTable != null) && (currentDataTable.Columns.Count != 0 ||
                                                 currentDataTable.Rows.Count != 0)))
            {
                currentDataTable = Load();
            }

            easyThreadsSystemUserDAO_Handler dbHandler = new easyThreadsSystemUserDAO_Handler();
            foundRow = dbHandler.Find(currentDataTable, name, FIELD_BRANDDISPLAYNAME);
            dbHandler = null;

            return foundRow;
        }
        public DataRow Find(DataTable dataTable, string name, bool isIncluded)
        {
            currentDataTable = dataTable;

            DataRow foundRow = Find(name, isIncluded);

            return foundRow;
        }
        /// <summary>
        /// First looks for a row with the given display name and included flag; if none matches, it
        /// retries on display name alone. The result of that retry can therefore have either value
        /// of the included flag. Returns null when BRANDDISPLAYNAME is missing or nothing matches.
        /// </summary>
        public DataRow Find(string name, bool isIncluded)
        {
            DataRow foundRow = null;
            CommonFormatFunctions format = new CommonFormatFunctions();

            DataRow[] foundRows;

            if (!((currentDataTable != null) && (currentDataTable.Columns.Count != 0 ||
                                                 currentDataTable.Rows.Count != 0)))
            {
                currentDataTable = Load();
            }

            foundRows = null;
            if (currentDataTable.Columns.Contains(FIELD_BRANDDISPLAYNAME))
            {
                // The name goes through FormatStringForSave before it is placed inside the quotes;
                // bool.ToString gives True or False, which the Select expression reads as a
                // boolean literal.
                foundRows = currentDataTable.Select(FIELD_BRANDDISPLAYNAME + " = '" + format.FormatStringForSave(name) + "'" +
                                                    " And Convert(" + FIELD_BRANDISINCLUDED + ", 'System.Boolean') = " + isIncluded.ToString());
            }
            if (foundRows != null)
            {
                if (foundRows.Length > 0)
                {
                    foundRow = foundRows[0];
                }
                else
                {
                    // The retry puts the raw name inside single quotes, so a name containing an
                    // apostrophe would break the filter; such names skip the retry and return
                    // null.
                    if (name.IndexOf("'") == -1)
                    {
                        if (currentDataTable.Columns.Contains(FIELD_BRANDDISPLAYNAME))
                        {
                            foundRows = currentDataTable.Select(FIELD_BRANDDISPLAYNAME + " = '" + name + "'");
                        }
                        if (foundRows != null)
                        {
                            if (foundRows.Length > 0)
                            {
                                foundRow = foundRows[0];
                            }
                        }
                    }
                }
            }
            format = null;

            return foundRow;
        }
        public DataRow[] Find(DataTable dataTable, bool isIncluded)
        {
            currentDataTable = dataTable;

            DataRow[] foundRows = Find(isIncluded);

            return foundRows;
        }
        /// <summary>
        /// Returns every row whose BRANDISINCLUDED converts to the given flag. When that column is
        /// missing it returns null rather than an empty array, so callers must check for null.
        /// </summary>
        public DataRow[] Find(bool isIncluded)
        {
            string queryString;

            if (!((currentDataTable != null) && (currentDataTable.Columns.Count != 0 ||
                                                 currentDataTable.Rows.Count != 0)))
            {
                currentDataTable = Load();
            }

            queryString = "Convert(" + FIELD_BRANDISINCLUDED + ", 'System.Boolean') = " +
                                       isIncluded.ToString();

            DataRow[] foundRows = null;
            if (currentDataTable.Columns.Contains(FIELD_BRANDISINCLUDED))
            {
                foundRows = currentDataTable.Select(queryString);
            }

            return foundRows;
        }
        public DataRow[] Find(DataTable dataTable, int typeID, int weightID, int spoolID)
        {
            currentDataTable = dataTable;

            DataRow[] foundRows = Find(typeID, weightID, spoolID);

            return foundRows;
        }
        /// <summary>
        /// Builds a filter only from the IDs that are not 0, so 0 means any value for that field.
        /// Each clause after the type clause is joined with " And ", and a clause is also dropped
        /// when its column is missing.
        /// </summary>
        public DataRow[] Find(int typeID, int weightID, int spoolID)
        {
            string andString;
            string queryString;

            if (!((currentDataTable != null) && (currentDataTable.Columns.Count != 0 ||
                                                 currentDataTable.Rows.Count != 0)))
            {
                currentDataTable = Load();
            }

            andString = " And ";
            queryString = "";

            if (typeID != 0)
            {
                if (currentDataTable.Columns.Contains(FIELD_BRANDTYPEID))
                {
                    queryString = "Convert(" + FIELD_BRANDTYPEID + ", 'System.Int32') = " + typeID.ToString();
                }
            }
            if (weightID != 0)
            {
                if (currentDataTable.Columns.Contains(FIELD_BRANDWEIGHTID))
                {
                    queryString = queryString + andString +
                                 "Convert(" + FIELD_BRANDWEIGHTID + ", 'System.Int32') = " + weightID.ToString();
                }
            }
            if (spoolID != 0)
            {
                if (currentDataTable.Columns.Contains(FIELD_BRANDSPOOLID))
                {
                    queryString = queryString + andString +
                                 "Convert(" + FIELD_BRANDSPOOLID + ", 'System.Int32') = " + spoolID.ToString();
                }
            }

            // Needed when the type clause is absent: typeID 0, weightID 3, spoolID 5 first builds
            // " And Convert(BRANDWEIGHTID, 'System.Int32') = 3 And Convert(BRANDSPOOLID,
            // 'System.Int32') = 5", and this removes the leading " And ".
            if (queryString.StartsWith(andString))
            {
                queryString = queryString.Substring(andString.Length);
            }

            // When all three IDs are 0 the filter is empty and DataTable.Select returns every row.
            DataRow[] foundRows = currentDataTable.Select(queryString);

            return foundRows;
        }

        public bool Add(DataTable dataTable, int manufacturerid, string name, string displayname, int typeid, int weightid, int spoolid, string description, bool isincluded)
        {
            bool isAdded = false;

            currentDataTable = dataTable;

            isAdded = Add(manufacturerid, name, displayname, typeid, weightid, spoolid, description, isincluded);

            return isAdded;
        }
        /// <summary>
        /// Adds a new row in memory only; it reaches the database only through a later Save. The ID
        /// comes from GetNextID and BRANDISDELETED starts as false. The column assignments come
        /// before the try, so a missing column throws to the caller; only a failure in Rows.Add,
        /// such as a constraint violation, returns false.
        /// </summary>
        public bool Add(int manufacturerid, string name, string displayname, int typeid, int weightid, int spoolid, string description, bool isincluded)
        {
            bool isAdded = false;

            if (!((currentDataTable != null) && (currentDataTable.Columns.Count != 0 ||
                                                 currentDataTable.Rows.Count != 0)))
            {
                currentDataTable = Load();
            }

            // NewRow takes the table's schema, so every column written below must already exist.
            DataRow newRow = currentDataTable.NewRow();
            newRow[FIELD_BRANDID] = GetNextID();
            newRow[FIELD_BRANDMANUFACTURERID] = manufacturerid;
            newRow[FIELD_BRANDNAME] = name;
            newRow[FIELD_BRANDDISPLAYNAME] = displayname;
            newRow[FIELD_BRANDTYPEID] = typeid;
            newRow[FIELD_BRANDWEIGHTID] = weightid;
            newRow[FIELD_BRANDSPOOLID] = spoolid;
            newRow[FIELD_BRANDDESCRIPTION] = description;
            newRow[FIELD_BRANDISINCLUDED] = isincluded;
            newRow[FIELD_BRANDISDELETED] = false;

            try
            {
                currentDataTable.Rows.Add(newRow);
                isAdded = true;
            }
            catch (Exception error)
            {
                string errorMsg = error.Message;
                string stackTrace = error.StackTrace;
                isAdded = false;
            }

            return isAdded;
        }

        public bool Change(DataTable dataTable, int id, int manufacturerid, string name, string displayname, int typeid, int weightid, int spoolid, string description, bool isincluded)
        {
            bool isChanged = false;
            currentDataTable = dataTable;

            isChanged = Change (id, manufacturerid, name, displayname, typeid, weightid, spoolid, description, isincluded);

            return isChanged;
        }
        /// <summary>
        /// Finds the row by ID, then writes the fields in a fixed order and stops at the first
        /// SetField that returns false. Fields written before that failure keep their new values.
        /// Returns false when no row has the ID; BRANDISDELETED is never touched here.
        /// </summary>
        public bool Change(int id, int manufacturerid, string name, string displayname, int typeid, int weightid, int spoolid, string description, bool isincluded)
        {
            bool isChanged = false;

            DataRow foundRow = Find(id);

            if (foundRow != null)
            {
                easyThreadsSystemUserDAO_Handler dbHandler = new easyThreadsSystemUserDAO_Handler();

                // Each SetField gets both the table and the row; the value it returns decides
                // whether the next field is written.
                isChanged = dbHandler.SetField(currentDataTable, foundRow, FIELD_BRANDMANUFACTURERID, manufacturerid);
                if (isChanged)
                {
                    isChanged = dbHandler.SetField(currentDataTable, foundRow, FIELD_BRANDNAME, name);
                }
                if (isChanged)
                {
                    isChanged = dbHandler.SetField(currentDataTable, foundRow, FIELD_BRANDDISPLAYNAME, displayname);
                }
                if (isChanged)
                {
                    isChanged = dbHandler.SetField(currentDataTable, foundRow, FIELD_BRANDTYPEID, typeid);
                }
                if (isChanged)
                {
                    isChanged = dbHandler.SetField(currentDataTable, foundRow, FIELD_BRANDWEIGHTID, weightid);
                }
                if (isChanged)
                {
                    isChanged = dbHandler.SetField(currentDataTable, foundRow, FIELD_BRANDSPOOLID, spoolid);
                }
                if (isChanged)
                {
                    isChanged = dbHandler.SetField(currentDataTable, foundRow, FIELD_BRANDDESCRIPTION, description);
                }
                if (isChanged)
                {
                    isChanged = dbHandler.SetField(currentDataTable, foundRow, FIELD_BRANDISINCLUDED, isincluded);
                }
                dbHandler = null;
            }

            return isChanged;
        }

        public bool Remove(DataTable dataTable, int id)
        {
            bool isRemoved = false;

            currentDataTable = dataTable;
            isRemoved = Remove(id);

            return isRemoved;
        }
        /// <summary>
        /// Soft delete: the row stays in the table with BRANDISDELETED set to true, so Find still
        /// returns it afterwards. Returns false when no row has the ID.
        /// </summary>
        public bool Remove(int id)
        {
            bool isRemoved = false;

            DataRow foundRow = Find(id);

            if (foundRow != null)
            {
                easyThreadsSystemUserDAO_Handler dbHandler = new easyThreadsSystemUserDAO_Handler();
                isRemoved = dbHandler.SetField(currentDataTable, foundRow, FIELD_BRANDISDELETED, true);
                dbHandler = null;
            }

            return isRemoved;
        }
        public bool Remove(DataTable dataTable, string name)
        {
            bool isRemoved = false;

            currentDataTable = dataTable;
            isRemoved = Remove(name);

            return isRemoved;
        }
        /// <summary>
        /// Locates the row by display name through Find(string), so a brand whose BRANDNAME matches
        /// but whose display name differs is not removed.
        /// </summary>
        public bool Remove(string name)
        {
            bool isRemoved = false;

            DataRow foundRow = Find(name);

            if (foundRow != null)
            {
                easyThreadsSystemUserDAO_Handler dbHandler = new easyThreadsSystemUserDAO_Handler();
                isRemoved = dbHandler.SetField(currentDataTable, foundRow, FIELD_BRANDISDELETED, true);
                dbHandler = null;
            }

            return isRemoved;
        }

        /// <summary>
        /// Seeds nextID once from the highest BRANDID in the current table, then passes the cached
        /// value to UserBrands.GetNextID and stores its result. If the table's highest ID is 12,
        /// nextID is 12 before that step; a second Add on the same instance starts from the first
        /// call's result, not from the table. Replacing currentDataTable later does not reseed, but
        /// a seed of 0, as from a table with no IDs, is looked up again on the next call.
        /// </summary>
        public int GetNextID()
        {
            if (nextID == 0)
            {
                easyThreadsSystemUserDAO_Handler dbHandler = new easyThreadsSystemUserDAO_Handler();
                nextID = dbHandler.GetCurrentHighestID(currentDataTable, FIELD_BRANDID);
                dbHandler = null;
            }
            UserBrands newBrand = new UserBrands();
            nextID = newBrand.GetNextID(nextID);
            newBrand = null;

            return nextID;
        }
    }
}
