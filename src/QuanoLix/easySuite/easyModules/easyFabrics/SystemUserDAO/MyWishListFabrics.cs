/*
 * Wraps one wish-list fabric table as an in-memory DataTable. Rows are loaded through stored
 * procedures into currentDataTable, which every later call shares. Rows are then edited there:
 * added with a generated ID, changed field by field, or marked deleted through a flag instead of
 * being removed. The whole table is handed to UserMyWishListFabrics.Save to persist it. Each
 * overload that takes a DataTable first makes it the current table and then delegates. The Find
 * and Add paths load data themselves when the current table is null or has neither columns nor
 * rows. MyInventoryList is a separate holder of plain properties with no behaviour.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO
{
    /// <summary>
    /// Stateful accessor: a single instance carries the working table, the module ID used for
    /// lookups and the ID counter between calls, so calls on one instance affect each other.
    /// </summary>
    public class MyWishListFabrics
    {
        /// <summary>
        /// Working table shared by every method; loads replace it, edits modify it in place, and
        /// Save sends it as a whole, so callers that pass their own table make it the target of all
        /// later calls on this instance.
        /// </summary>
        public DataTable currentDataTable;
        /// <summary>
        /// Name given to every loaded table and passed to the handler as the result table name; it
        /// matches MYWISHLISTFABRIC_TABLE_NAME.
        /// </summary>
        public readonly string TABLE_NAME = "MYWISHLISTFABRIC";
        public readonly string PLURAL_TABLE_NAME = "MYWISHLISTFABRICS";
        public readonly string CATEGORYITEM_TABLE_NAME = "CATEGORYITEM";
        public readonly string MODULEITEMCATEGORYITEM_TABLE_NAME = "MODULEITEMCATEGORYITEM";
        public readonly string MYWISHLISTFABRIC_TABLE_NAME = "MYWISHLISTFABRIC";
        public readonly string MYWISHLISTLIST_TABLE_NAME = "MYWISHLISTLIST";

        /// <summary>
        /// Module context copied onto the handler before foreign-key lookups; it stays at 0 until
        /// SetForeignKeys(int) assigns it.
        /// </summary>
        public  int currentModuleID = 0;

        /// <summary>
        /// Column names of the wish-list fabric table used for row access, Select filters and
        /// SetField calls.
        /// </summary>
        public readonly string FIELD_MYWISHLISTFABRICID = "MYWISHLISTFABRICID";
        public readonly string FIELD_MYWISHLISTFABRICFABRICID = "MYWISHLISTFABRICFABRICID";
        public readonly string FIELD_MYWISHLISTFABRICAMOUNT = "MYWISHLISTFABRICAMOUNT";
        public readonly string FIELD_MYWISHLISTFABRICMEASUREMENTID = "MYWISHLISTFABRICMEASUREMENTID";
        public readonly string FIELD_MYWISHLISTFABRICPRECUTID = "MYWISHLISTFABRICPRECUTID";
        public readonly string FIELD_MYWISHLISTFABRICCATEGORYITEMID = "MYWISHLISTFABRICCATEGORYITEMID";
        public readonly string FIELD_MYWISHLISTFABRICKEYWORDID = "MYWISHLISTFABRICKEYWORDID";
        public readonly string FIELD_MYWISHLISTFABRICDESCRIPTION = "MYWISHLISTFABRICDESCRIPTION";
        public readonly string FIELD_MYWISHLISTFABRICRATINGID = "MYWISHLISTFABRICRATINGID";
        public readonly string FIELD_MYWISHLISTFABRICMYWISHLISTLISTID = "MYWISHLISTFABRICMYWISHLISTLISTID";
        public readonly string FIELD_MYWISHLISTFABRICLASTUPDATED = "MYWISHLISTFABRICLASTUPDATED";
        public readonly string FIELD_MYWISHLISTFABRICISDELETED = "MYWISHLISTFABRICISDELETED";

        // Foreign Key Fields
        public readonly string FIELD_FABRICID = "FABRICID";
        /// <summary>
        /// Display columns filled in by SetForeignKeys; each is written from the ID column named in
        /// the matching handler call.
        /// </summary>
        public readonly string FIELD_FABRICNAME = "FABRICNAME";
        public readonly string FIELD_FABRICIMAGEFILENAME = "FABRICIMAGEFILENAME";
        public readonly string FIELD_FABRICEMBEDDEDIMAGE = "FABRICEMBEDDEDIMAGE";
        public readonly string FIELD_FABRICCOLORFAMILYID = "FABRICCOLORFAMILYID";
        public readonly string FIELD_FABRICCOLORFAMILYNAME = "FABRICCOLORFAMILYNAME";
        public readonly string FIELD_MEASUREMENTID = "MEASUREMENTID";
        public readonly string FIELD_MEASUREMENTNAME = "MEASUREMENTNAME";
        public readonly string FIELD_PRECUTID = "PRECUTID";
        public readonly string FIELD_PRECUTNAME = "PRECUTNAME";
        public readonly string FIELD_CATEGORYITEMID = "CATEGORYITEMID";
        public readonly string FIELD_CATEGORYITEMNAME = "CATEGORYITEMNAME";
        public readonly string FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID = "MODULEITEMCATEGORYITEMCATEGORYITEMID";
        public readonly string FIELD_MODULEITEMCATEGORYITEMMODULEITEMID = "MODULEITEMCATEGORYITEMMODULEITEMID";
        public readonly string FIELD_KEYWORDID = "KEYWORDID";
        public readonly string FIELD_KEYWORDNAME = "KEYWORDNAME";
        public readonly string FIELD_MODULEITEMKEYWORDKEYWORDID = "MODULEITEMKEYWORDKEYWORDID";
        public readonly string FIELD_MODULEITEMKEYWORDMODULEITEMID = "MODULEITEMKEYWORDMODULEITEMID";
        public readonly string FIELD_RATINGID = "RATINGID";
        public readonly string FIELD_RATINGNAME = "RATINGAME";
        public readonly string FIELD_MYWISHLISTLISTID = "MYWISHLISTLISTID";
        public readonly string FIELD_MYWISHLISTLISTNAME = "MYWISHLISTLISTNAME";

        /// <summary>
        /// Stored procedure names given to the handler; SP_UPDATE, SP_INSERT and the delete
        /// procedures are not called in this class, since saving goes through
        /// UserMyWishListFabrics.
        /// </summary>
        public readonly string SP_SELECT = "MYWISHLISTFABRIC_SELECT";
        public readonly string SP_SELECT_ALL = "MYWISHLISTFABRIC_SELECT_ALL";
        public readonly string SP_SELECT_TOP = "MYWISHLISTFABRIC_SELECT_TOP";
        public readonly string SP_SELECT_BYMYWISHLISTLISTS = "MYWISHLISTFABRIC_SELECT_BYMYWISHLISTLISTS";
        public readonly string SP_INSERT = "MYWISHLISTFABRIC_INSERT";
        public readonly string SP_UPDATE = "MYWISHLISTFABRIC_UPDATE";
        public readonly string SP_DELETE = "MYWISHLISTFABRIC_DELETE";
        public readonly string SP_DELETE_BYMYWISHLISTLIST = "MYWISHLISTFABRIC_DELETE_BYMYWISHLISTLIST";

        /// <summary>
        /// Parameter positions; the shown code uses only MYWISHLISTFABRICID_INDEX, as slot 0 of
        /// each single-parameter array, whatever that parameter actually is.
        /// </summary>
        public readonly int MYWISHLISTFABRICID_INDEX = 0;
        public readonly int MYWISHLISTFABRICFABRICID_INDEX = 1;
        public readonly int MYWISHLISTFABRICAMOUNT_INDEX = 2;
        public readonly int MYWISHLISTFABRICMEASUREMENTID_INDEX = 3;
        public readonly int MYWISHLISTFABRICPRECUTID_INDEX = 4;
        public readonly int MYWISHLISTFABRICMYWISHLISTLISTID_INDEX = 5;
        public readonly int MYWISHLISTFABRICDESCRIPTIONVALUE_INDEX = 6;
        public readonly int MYWISHLISTFABRICLASTUPDATED_INDEX = 7;
        public readonly int MYWISHLISTFABRICISDELETED_INDEX = 8;
        public readonly int MYWISHLISTFABRICCHANGECODE_INDEX = 9;

        /// <summary>
        /// Parameter names bound to the stored procedure arguments; each load passes at most one of
        /// them.
        /// </summary>
        public readonly string MYWISHLISTFABRICID_PARAMETERNAME = "@MyWishListFabricID";
        public readonly string MYWISHLISTFABRICFABRICID_PARAMETERNAME = "@MyWishListFabricFabricID";
        public readonly string MYWISHLISTFABRICAMOUNT_PARAMETERNAME = "@MyWishListFabricAmount";
        public readonly string MYWISHLISTFABRICMEASUREMENTID_PARAMETERNAME = "@MyWishListFabricMeasurementID";
        public readonly string MYWISHLISTFABRICPRECUTID_PARAMETERNAME = "@MyWishListFabricPreCutID";
        public readonly string MYWISHLISTFABRICMYWISHLISTLISTID_PARAMETERNAME = "@MyWishListFabricMyWishListListID";
        public readonly string MYWISHLISTFABRICDESCRIPTION_PARAMETERNAME = "@MyWishListFabricDescription";
        public readonly string MYWISHLISTFABRICLASTUPDATED_PARAMETERNAME = "@MyWishListFabricLastUpdated";
        public readonly string MYWISHLISTFABRICISDELETED_PARAMETERNAME = "@MyWishListFabricIsDeleted";
        public readonly string MYWISHLISTFABRICCHANGECODE_PARAMETERNAME = "@MyWishListFabricChangeCode";
        public readonly string NUMBEROFROWS_PARAMETERNAME = "@NumberOfRows";
        public readonly string CATEGORYITEMID_PARAMETERNAME = "@CategoryItemID";
        public readonly string MYWISHLISTFABRICMYWISHLISTLISTIDS_PARAMETERNAME = "@MyWishListFabricMyWishListListIDS";

        /// <summary>
        /// Cached last issued ID; 0 means the cache has not yet been seeded from the current table.
        /// </summary>
        private int nextID = 0;

        public MyWishListFabrics()
        {

        }

        /// <summary>
        /// Loads every row with no parameters; when the handler returns null, currentDataTable
        /// keeps its previous value and null is returned.
        /// </summary>
        public DataTable Load()
        {
            easyFabricsSystemUserDAO_Handler SQLHandler = new easyFabricsSystemUserDAO_Handler();
            DataTable dataTable = SQLHandler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
            if (dataTable != null)
            {
                currentDataTable = dataTable;
                // AcceptChanges sets every loaded row to Unchanged, so only edits made after this
                // load show as pending changes in the table.
                currentDataTable.AcceptChanges();
            }
            SQLHandler = null;
            return dataTable;
        }

        /// <summary>
        /// Loads the rows matching one ID and makes them the working table, so the instance then
        /// holds only that subset.
        /// </summary>
        public DataTable Load(int id)
        {
            easyFabricsSystemUserDAO_Handler SQLHandler = new easyFabricsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(MYWISHLISTFABRICID_PARAMETERNAME, id);
            // Slot 0 of a one-element array; the index constant happens to be 0.
            parameters[MYWISHLISTFABRICID_INDEX] = parameter;

            DataTable dataTable = SQLHandler.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);
            if (dataTable != null)
            {
                // Renamed explicitly so Find and later calls see the expected table name whatever
                // the handler set.
                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                currentDataTable.AcceptChanges();
            }
            SQLHandler = null;
            return dataTable;
        }

        /// <summary>
        /// Asks the top-rows procedure for up to numberOfRows rows; the count is passed as the only
        /// parameter, in slot 0.
        /// </summary>
        public DataTable LoadTop(int numberOfRows)
        {
            easyFabricsSystemUserDAO_Handler SQLHandler = new easyFabricsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(NUMBEROFROWS_PARAMETERNAME, numberOfRows);
            parameters[MYWISHLISTFABRICID_INDEX] = parameter;

            DataTable dataTable = SQLHandler.GetUserDataTable(SP_SELECT_TOP, parameters, TABLE_NAME);
            if (dataTable != null)
            {
                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                currentDataTable.AcceptChanges();
            }
            SQLHandler = null;
            return dataTable;
        }

        /// <summary>
        /// Loads one list's rows through UserMyWishListFabrics rather than the generic handler;
        /// lookups use the currentModuleID already set, since no module ID is passed here.
        /// </summary>
        public DataTable LoadByMyWishListList(int wishListListID, bool addForeignValues)
        {
            UserMyWishListFabrics SQLHandler = new UserMyWishListFabrics();
            DataTable dataTable = SQLHandler.LoadByMyWishListList(wishListListID);
            if (dataTable != null)
            {
                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                currentDataTable.AcceptChanges();
            }

            // Foreign values are added after the table becomes current, because SetForeignKeys
            // reads currentDataTable and not the local variable.
            if (addForeignValues)
            {
                SetForeignKeys();
            }

            SQLHandler = null;
            return dataTable;
        }

        /// <summary>
        /// Loads the rows of several lists at once; the IDs go to the procedure as one string, so
        /// its format is whatever SP_SELECT_BYMYWISHLISTLISTS expects.
        /// </summary>
        public DataTable LoadByMyWishListLists(string wishListListIDs, bool addForeignValues)
        {
            easyFabricsSystemUserDAO_Handler SQLHandler = new easyFabricsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(MYWISHLISTFABRICMYWISHLISTLISTIDS_PARAMETERNAME, wishListListIDs);
            parameters[MYWISHLISTFABRICID_INDEX] = parameter;

            DataTable dataTable = SQLHandler.GetUserDataTable(SP_SELECT_BYMYWISHLISTLISTS, parameters, TABLE_NAME);
            if (dataTable != null)
            {
                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                currentDataTable.AcceptChanges();
            }

            if (addForeignValues)
            {
                // Passing currentModuleID back in only re-assigns the same value before the
                // lookups run.
                SetForeignKeys(currentModuleID);
            }

            SQLHandler = null;
            return dataTable;
        }

        /// <summary>
        /// Stores the module ID on the instance first so this and every later parameterless
        /// SetForeignKeys call uses it.
        /// </summary>
        public void SetForeignKeys(int moduleid)
        {
            currentModuleID = moduleid;
            SetForeignKeys();
        }

        /// <summary>
        /// Fills display columns of currentDataTable from related data; each handler call pairs an
        /// ID column in this table with the name column to write.
        /// </summary>
        public void SetForeignKeys()
        {
            easyFabricsSystemUserDAO_Handler SQLHandler = new easyFabricsSystemUserDAO_Handler();
            // The handler needs the module context before any lookup, so it is set before the
            // first call.
            SQLHandler.currentModuleID = currentModuleID;

            //Measurement
            SQLHandler.SetForeignKeys_CategoryItem(currentDataTable, FIELD_MYWISHLISTFABRICMEASUREMENTID, FIELD_MEASUREMENTNAME);

            //PreCut
            SQLHandler.SetForeignKeys_CategoryItem(currentDataTable, FIELD_MYWISHLISTFABRICPRECUTID, FIELD_PRECUTNAME);

            //Fabric
            SQLHandler.SetForeignKeys_Fabric(currentDataTable, FIELD_MYWISHLISTFABRICFABRICID, FIELD_FABRICNAME);
            // The fabric lookup runs once per target column, keyed each time on the same fabric ID
            // column, to add the image file name and the embedded image beside the name.
            SQLHandler.SetForeignKeys_Fabric(currentDataTable, FIELD_MYWISHLISTFABRICFABRICID, FIELD_FABRICIMAGEFILENAME);
            SQLHandler.SetForeignKeys_Fabric(currentDataTable, FIELD_MYWISHLISTFABRICFABRICID, FIELD_FABRICEMBEDDEDIMAGE);

            //Fabric Color Family
            SQLHandler.SetForeignKeys_CategoryItem(currentDataTable, FIELD_FABRICCOLORFAMILYID, FIELD_FABRICCOLORFAMILYNAME);

            // The handler is dropped once all lookups are done; nothing is kept from it.
            SQLHandler = null;            
        }

        /// <summary>
        /// Persists the entire current table in one call and returns the bool that
        /// UserMyWishListFabrics.Save reports.
        /// </summary>
        public bool Save()
        {
            bool value= false;

            UserMyWishListFabrics SQLHandler = new UserMyWishListFabrics();
            value = SQLHandler.Save(currentDataTable);
            SQLHandler = null;

            return value;
        }

        /// <summary>
        /// Makes the caller's table current before saving, so it also becomes the target of later
        /// calls on this instance.
        /// </summary>
        public bool Save(DataTable dataTable)
        {
            bool value= false;

            currentDataTable = dataTable;
            value = Save();

            return value;
        }

        /// <summary>
        /// Searches the caller's table, which then stays current after the search.
        /// </summary>
        public DataRow Find(DataTable dataTable, int id)
        {
            currentDataTable = dataTable;
            DataRow dataRow = Find(id);
            return dataRow;
        }

        /// <summary>
        /// Looks up one row by its ID. A null table, or one with neither columns nor rows, is first
        /// replaced by Load(id). A table with columns but no rows is searched as it is, so the
        /// result is null.
        /// </summary>
        public DataRow Find(int id)
        {
            DataRow dataRow = null;

            if((currentDataTable == null)||((currentDataTable.Columns.Count == 0)&&(currentDataTable.Rows.Count == 0)))
            {
                currentDataTable = Load(id);
            }
            // If the ID column is absent, for example when the handler returned a table without
            // it, the method returns null instead of running a filter.
            if (currentDataTable.Columns.Contains(FIELD_MYWISHLISTFABRICID))
            {
                // Convert lets the filter compare numerically whatever type the column holds; for
                // id 42 the expression is "Convert(MYWISHLISTFABRICID, 'System.Int32') = 42", and
                // the first match wins if there are several.
                DataRow[] dataRows = currentDataTable.Select("Convert(" + FIELD_MYWISHLISTFABRICID + ", 'System.Int32') = " + id);
                if (dataRows != null)
                {
                    if (dataRows.Length > 0)
                    {
                        dataRow = dataRows[0];
                    }
                }
            }

            return dataRow;
        }


        /// <summary>
        /// Same as the single-argument form, but on the caller's table, which stays current
        /// afterwards.
        /// </summary>
        public DataRow[] FindByMyWishListList(DataTable dataTable, int wishListlistid)
        {
            currentDataTable = dataTable;

            DataRow[] dataRows = FindByMyWishListList(wishListlistid);
            return dataRows;
        }

        /// <summary>
        /// Returns every row of one list, deleted-flagged rows included, since the filter only
        /// checks the list ID; null when the list ID column is missing.
        /// </summary>
        public DataRow[] FindByMyWishListList(int wishListlistid)
        {
            DataRow[] dataRows = null;

            // A null or blank table is replaced by a load of just this list with foreign values,
            // which also changes what later Find and Add calls search.
            if ((currentDataTable == null) || ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
            {
                bool addForeignValues = true;
                currentDataTable = LoadByMyWishListList(wishListlistid, addForeignValues);
            }

            if (currentDataTable.Columns.Contains(FIELD_MYWISHLISTFABRICMYWISHLISTLISTID))
            {
                dataRows = currentDataTable.Select("Convert(" + FIELD_MYWISHLISTFABRICMYWISHLISTLISTID + ", 'System.Int32') = " + wishListlistid);
            }

            return dataRows;
        }

        /// <summary>
        /// Applies the list-and-fabric filter to the caller's table, which then stays current.
        /// </summary>
        public DataRow[] FindByMyWishListList(DataTable dataTable, int wishListlistid, int fabricID)
        {
            currentDataTable = dataTable;

            DataRow[] dataRows = FindByMyWishListList(wishListlistid, fabricID);
            return dataRows;
        }

        /// <summary>
        /// Narrows one list's rows to a single fabric ID. It returns null when the list has no
        /// rows, so callers must check both null and length. For 5 list rows where 2 match, a
        /// 5-slot array is filled with 2 rows and then copied into a 2-slot result.
        /// </summary>
        public DataRow[] FindByMyWishListList(int wishListlistid, int fabricID)
        {
            DataRow[] dataRows = null;

            DataRow[] allDataRows = FindByMyWishListList(wishListlistid);
            
            if (allDataRows != null)
            {
                if (allDataRows.Length > 0)
                {
                    dataRows = new DataRow[allDataRows.Length];
                    int itemCounter = 0;

                    foreach (DataRow dataRow in allDataRows)
                    {
                        // Parsed from the string form so the comparison works whatever numeric
                        // type the column holds.
                        int fabricIDForRow = Convert.ToInt32(dataRow[FIELD_MYWISHLISTFABRICFABRICID].ToString());
                        if (fabricIDForRow == fabricID)
                        {
                            dataRows[itemCounter] = dataRow;
                            itemCounter++;
                        }
                    }

                    // Matches sit at the front of the oversized array, so the null check during
                    // the copy skips only the unused tail slots.
                    DataRow[] itemsDataRows = new DataRow[itemCounter];
                    if (dataRows.Length > 0)
                    {
                        int x = 0;
                        foreach (DataRow dataRow in dataRows)
                        {
                            if (dataRow != null)
                            {
                                itemsDataRows[x] = dataRow;
                                x++;
                            }
                        }
                    }

                    dataRows = itemsDataRows;
                }
            }

            return dataRows;
        }
        
        /// <summary>
        /// Adds a row to the caller's table, which stays current for later calls such as Save.
        /// </summary>
        public bool Add(DataTable dataTable,
            
            int fabricID, 
            decimal amount,
            int measurementID,
            int preCutID,
            int ratingID,
            int myWishListListID,
            string description)
        {
            bool value = false;

            currentDataTable = dataTable;
            value = Add(fabricID,
            amount,
            measurementID,
            preCutID,
            ratingID,
            myWishListListID,
            description);

            return value;
        }

        /// <summary>
        /// Builds and appends one row with a fresh ID and the current time, marked not deleted. It
        /// returns true only if the table accepts the row.
        /// </summary>
        public bool Add(
                        int fabricID, 
                        decimal amount,
                        int measurementID,
                        int preCutID,
                        int ratingID,
                        int myWishListListID,
                        string description)
        {
            bool value = false;

            // A null or blank table is replaced by a full Load, so the new row joins all stored
            // rows; a null load result makes NewRow throw.
            if ((currentDataTable == null) || ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
            {
                currentDataTable = Load();
            }

            DataRow dataRow = currentDataTable.NewRow();

            // The ID is assigned locally through GetNextID, so it does not rely on the database to
            // generate it.
            dataRow[FIELD_MYWISHLISTFABRICID] = GetNextID();
            dataRow[FIELD_MYWISHLISTFABRICFABRICID] = fabricID;
            dataRow[FIELD_MYWISHLISTFABRICAMOUNT] = amount;
            dataRow[FIELD_MYWISHLISTFABRICMEASUREMENTID] = measurementID;
            dataRow[FIELD_MYWISHLISTFABRICPRECUTID] = preCutID;
            // The rating ID column is written even though the ID list does not name it, so the
            // loaded table must contain it.
            dataRow[FIELD_MYWISHLISTFABRICRATINGID] = ratingID;
            dataRow[FIELD_MYWISHLISTFABRICMYWISHLISTLISTID] = myWishListListID;
            dataRow[FIELD_MYWISHLISTFABRICDESCRIPTION] = description;
            dataRow[FIELD_MYWISHLISTFABRICLASTUPDATED] = System.DateTime.Now;
            dataRow[FIELD_MYWISHLISTFABRICISDELETED] = false;

            // Rows.Add can fail, for example on a duplicate primary key or another constraint, and
            // that failure is reported as false instead of being thrown.
            try
            {
                currentDataTable.Rows.Add(dataRow);
                value = true;
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                string stackTrace = ex.StackTrace;

                value = false;
            }
            return value;
        }

        /// <summary>
        /// Changes a row of the caller's table, which stays current for later calls.
        /// </summary>
        public bool Change(DataTable dataTable,
                            int id, 
                            int fabricID, 
                            decimal amount,
                            int measurementID,
                            int preCutID,
                            int ratingID,
                            int myWishListListID,
                            string description)
        {
            bool value = false;

            currentDataTable = dataTable;
            value = Change(id, 
                            fabricID,
                            amount,
                            measurementID,
                            preCutID,
                            ratingID,
                            myWishListListID,
                            description);

            return value;
        }

        /// <summary>
        /// Updates the row with this ID, or appends a new one when no row matches. On append the
        /// given id is not used: Add assigns the next generated ID.
        /// </summary>
        public bool Change(int id,
                            int fabricID,
                            decimal amount,
                            int measurementID,
                            int preCutID,
                            int ratingID,
                            int myWishListListID,
                            string description)
        {
            bool value = false;

            DataRow dataRow = Find(id);
            if (dataRow != null)
            {
                easyFabricsSystemUserDAO_Handler SQLHandler = new easyFabricsSystemUserDAO_Handler();
                // Each SetField runs only while every earlier one returned true, so the first
                // failure stops the chain. Fields set before it stay changed, and false is
                // returned.
                value = SQLHandler.SetField(currentDataTable, dataRow, FIELD_MYWISHLISTFABRICFABRICID, fabricID);
                if (value)
                {
                    value = SQLHandler.SetField(currentDataTable, dataRow, FIELD_MYWISHLISTFABRICAMOUNT, amount);
                }
                if (value)
                {
                    value = SQLHandler.SetField(currentDataTable, dataRow, FIELD_MYWISHLISTFABRICMEASUREMENTID, measurementID);
                }
                if (value)
                {
                    value = SQLHandler.SetField(currentDataTable, dataRow, FIELD_MYWISHLISTFABRICPRECUTID, preCutID);
                }
                if (value)
                {
                    value = SQLHandler.SetField(currentDataTable, dataRow, FIELD_MYWISHLISTFABRICRATINGID, ratingID);
                }
                if (value)
                {
                    value = SQLHandler.SetField(currentDataTable, dataRow, FIELD_MYWISHLISTFABRICMYWISHLISTLISTID, myWishListListID);
                }
                if (value)
                {
                    value = SQLHandler.SetField(currentDataTable, dataRow, FIELD_MYWISHLISTFABRICDESCRIPTION, description);
                }
                if (value)
                {
                    // The timestamp is written last, so it changes only when every data field was
                    // set.
                    value = SQLHandler.SetField(currentDataTable, dataRow, FIELD_MYWISHLISTFABRICLASTUPDATED, System.DateTime.Now);
                }

                SQLHandler = null;
            }
            else
            {
                value = Add(fabricID,
                amount,
                measurementID,
                preCutID,
                ratingID,
                myWishListListID,
                description);
            }

            return value;
        }

        /// <summary>
        /// Flags a row in the caller's table, which stays current afterwards.
        /// </summary>
        public bool Remove(DataTable dataTable, int id)
        {
            bool value = false;

            currentDataTable = dataTable;
            value = Remove(id);

            return value;
        }

        /// <summary>
        /// Soft delete: the row stays in the table with its deleted flag set to true, and false
        /// comes back when no row has this ID.
        /// </summary>
        public bool Remove(int id)
        {
            bool value = false;

            DataRow dataRow = Find(id);
            if (dataRow != null)
            {
                easyFabricsSystemUserDAO_Handler SQLHandler = new easyFabricsSystemUserDAO_Handler();
                value = SQLHandler.SetField(currentDataTable, dataRow, FIELD_MYWISHLISTFABRICISDELETED, true);
                SQLHandler = null;
            }

            return value;
        }

        /// <summary>
        /// Flags matching rows in the caller's table, which stays current afterwards.
        /// </summary>
        public bool Remove(DataTable dataTable, int mywishListlistid, int fabricid)
        {
            bool value = false;

            currentDataTable = dataTable;
            value = Remove(mywishListlistid, fabricid);

            return value;
        }

        /// <summary>
        /// Flags every row of the list that holds this fabric ID. The result is the last
        /// SetField's, so an earlier failure can be hidden. It is false when nothing matches.
        /// </summary>
        public bool Remove(int mywishlistlistid, int fabricid)
        {
            bool value = false;

            DataRow[] dataRows = FindByMyWishListList(mywishlistlistid, fabricid);
            if (dataRows != null)
            {
                if (dataRows.Length > 0)
                {
                    easyFabricsSystemUserDAO_Handler SQLHandler = new easyFabricsSystemUserDAO_Handler();

                    foreach(DataRow dataRow in dataRows)
                    {
                        value = SQLHandler.SetField(currentDataTable, dataRow, FIELD_MYWISHLISTFABRICISDELETED, true);
                    }

                    SQLHandler = null;
                }
            }

            return value;
        }


        /// <summary>
        /// Flags a whole list's rows in the caller's table, which stays current afterwards.
        /// </summary>
        public bool RemoveByMyWishListList(DataTable dataTable, int wishListlistid)
        {
            bool value = false;

            currentDataTable = dataTable;
            value = RemoveByMyWishListList(wishListlistid);

            return value;
        }

        /// <summary>
        /// Flags every row of one list as deleted. An empty list counts as success, and otherwise
        /// the last SetField result is returned.
        /// </summary>
        public bool RemoveByMyWishListList(int wishListlistid)
        {
            bool value = false;
            easyFabricsSystemUserDAO_Handler SQLHandler = new easyFabricsSystemUserDAO_Handler();

            DataRow[] dataRows = FindByMyWishListList(wishListlistid);
            // Dereferences the result directly, so a table without the list ID column, for which
            // FindByMyWishListList returns null, throws here.
            if (dataRows.Length == 0)
            {
                value=true;
            }
            else
            {
                foreach (DataRow dataRow in dataRows)
                {
                    // Rows were already filtered by list ID, so for each row this check compares
                    // the same value again before flagging it.
                    if (Convert.ToInt32(dataRow[FIELD_MYWISHLISTFABRICMYWISHLISTLISTID].ToString()) == wishListlistid)
                    {
                        value = SQLHandler.SetField(currentDataTable, dataRow, FIELD_MYWISHLISTFABRICISDELETED, true);
                    }
                }
            }
            SQLHandler = null;

            return value;
        }

        /// <summary>
        /// Issues the next row ID for Add. The first call seeds the cache from the highest ID in
        /// currentDataTable. Each result is stored back, so later calls continue from it and do not
        /// rescan the table, even if the table was replaced.
        /// </summary>
        public int GetNextID()
        {
            if (nextID == 0)
            {
                easyFabricsSystemUserDAO_Handler SQLHandler = new easyFabricsSystemUserDAO_Handler();
                // Seeding reads the current table, so in Add it happens after the blank-table
                // reload and sees the loaded rows.
                nextID = SQLHandler.GetCurrentHighestID(currentDataTable, FIELD_MYWISHLISTFABRICID);
                SQLHandler = null;
            }

            UserMyWishListFabrics userFabric = new UserMyWishListFabrics();
            // The new ID itself is computed by UserMyWishListFabrics from the cached value and
            // kept as the new cached value.
            nextID = userFabric.GetNextID(nextID);
            userFabric = null;

            return nextID;
        }

    }


    /// <summary>
    /// Holds one inventory list's values as plain get and set properties with no validation or
    /// defaults beyond the field types.
    /// </summary>
    public class MyInventoryList
    {
        /// <summary>
        /// Backing fields are read and written only through the matching properties below.
        /// </summary>
        private int myInventoryListID;
        private string myInventoryListName;
        private int myInventoryListModuleID;
        private string myInventoryListImageFileName;
        private string myInventoryListEmbeddedImage;
        /// <summary>
        /// DateTime defaults to DateTime.MinValue until a value is assigned.
        /// </summary>
        private DateTime myInventoryListLastUpdated;
        private bool myInventoryListIsDeleted;
        private string myInventoryListNotes;
        private string myInventoryListSort;

        public MyInventoryList()
        {
        }

        public int MyInventoryListID
        {
            get
            {
                return myInventoryListID;
            }
            set
            {
                myInventoryListID = value;
            }
        }
        public string MyInventoryListName
        {
            get
            {
                return myInventoryListName;
            }
            set
            {
                myInventoryListName = value;
            }
        }
        public int MyInventoryListModuleID
        {
            get
            {
                return myInventoryListModuleID;
            }
            set
            {
                myInventoryListModuleID = value;
            }
        }
        public string MyInventoryListImageFileName
        {
            get
            {
                return myInventoryListImageFileName;
            }
            set
            {
                myInventoryListImageFileName = value;
            }
        }
        public string MyInventoryListEmbeddedImage
        {
            get
            {
                return myInventoryListEmbeddedImage;
            }
            set
            {
                myInventoryListEmbeddedImage = value;
            }
        }
        public DateTime MyInventoryListLastUpdated
        {
            get
            {
                return myInventoryListLastUpdated;
            }
            set
            {
                myInventoryListLastUpdated = value;
            }
        }
        public string MyInventoryListNotes
        {
            get
            {
                return myInventoryListNotes;
            }
            set
            {
                myInventoryListNotes = value;
            }
        }
        public string MyInventoryListSort
        {
            get
            {
                return myInventoryListSort;
            }
            set
            {
                myInventoryListSort = value;
            }
        }
        public bool MyInventoryListIsDeleted
        {
            get
            {
                return myInventoryListIsDeleted;
            }
            set
            {
                myInventoryListIsDeleted = value;
            }
        }
    }
}
