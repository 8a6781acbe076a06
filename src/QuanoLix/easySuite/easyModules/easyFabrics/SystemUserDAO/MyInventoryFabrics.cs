namespace QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Data;
    using System.Data.OleDb;
    using QuanoLix.easySuite.IOFunctions;
    using QuanoLix.easySuite.DALController;

    /// <summary>
    /// Logic for all major functions in the module.  Files access the functions and field names through this one object.
    /// </summary>
    public class MyInventoryFabrics
    {
        //Default properties
        public readonly string TABLE_NAME = "MYINVENTORYFABRIC";
        public readonly string PLURAL_TABLE_NAME = "MYINVENTORYFABRICS";
        public readonly string CATEGORYITEM_TABLE_NAME = "CATEGORYITEM";
        public readonly string MODULEITEMCATEGORYITEM_TABLE_NAME = "MODULEITEMCATEGORYITEM";
        public readonly string MYINVENTORYFABRIC_TABLE_NAME = "MYINVENTORYFABRIC";
        public readonly string MYINVENTORYLIST_TABLE_NAME = "MYINVENTORYLIST";
        public System.Data.DataTable currentDataTable;
        public int currentModuleID = 0;

        //Handle Column/Field Names
        public readonly string FIELD_MYINVENTORYFABRICID = "MYINVENTORYFABRICID";
        public readonly string FIELD_MYINVENTORYFABRICFABRICID = "MYINVENTORYFABRICFABRICID";
        public readonly string FIELD_MYINVENTORYFABRICAMOUNT = "MYINVENTORYFABRICAMOUNT";
        public readonly string FIELD_MYINVENTORYFABRICMEASUREMENTID = "MYINVENTORYFABRICMEASUREMENTID";
        public readonly string FIELD_MYINVENTORYFABRICPRECUTID = "MYINVENTORYFABRICPRECUTID";
        public readonly string FIELD_MYINVENTORYFABRICCATEGORYITEMID = "MYINVENTORYFABRICCATEGORYITEMID";
        public readonly string FIELD_MYINVENTORYFABRICKEYWORDID = "MYINVENTORYFABRICKEYWORDID";
        public readonly string FIELD_MYINVENTORYFABRICDESCRIPTION = "MYINVENTORYFABRICDESCRIPTION";
        public readonly string FIELD_MYINVENTORYFABRICRATINGID = "MYINVENTORYFABRICRATINGID";
        public readonly string FIELD_MYINVENTORYFABRICMYINVENTORYLISTID = "MYINVENTORYFABRICMYINVENTORYLISTID";
        public readonly string FIELD_MYINVENTORYFABRICLASTUPDATED = "MYINVENTORYFABRICLASTUPDATED";
        public readonly string FIELD_MYINVENTORYFABRICISDELETED = "MYINVENTORYFABRICISDELETED";
        public readonly string FIELD_FABRICID = "FABRICID";
        public readonly string FIELD_FABRICNAME = "FABRICNAME";
        public readonly string FIELD_FABRICIMAGEFILENAME = "FABRICIMAGEFILENAME";
        public readonly string FIELD_FABRICEMBEDDEDIMAGE = "FABRICEMBEDDEDIMAGE";
        public readonly string FIELD_FABRICCOLORFAMILYID = "FABRICCOLORFAMILYID";
        public readonly string FIELD_FABRICCOLORFAMILYNAME = "FABRICCOLORFAMILYNAME";
        public readonly string FIELD_COLORFAMILYNAME = "COLORFAMILYNAME";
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
        public readonly string FIELD_RATINGNAME = "RATINGNAME";
        public readonly string FIELD_MYINVENTORYLISTID = "MYINVENTORYLISTID";
        public readonly string FIELD_MYINVENTORYLISTNAME = "MYINVENTORYLISTNAME";

        //Method Names
        public readonly string SP_SELECT = "MYINVENTORYFABRIC_SELECT";
        public readonly string SP_SELECT_ALL = "MYINVENTORYFABRIC_SELECT_ALL";
        public readonly string SP_SELECT_TOP = "MYINVENTORYFABRIC_SELECT_TOP";
        public readonly string SP_SELECT_BYMYINVENTORYLISTS = "MYINVENTORYFABRIC_SELECT_BYMYINVENTORYLISTS";
        public readonly string SP_INSERT = "MYINVENTORYFABRIC_INSERT";
        public readonly string SP_UPDATE = "MYINVENTORYFABRIC_UPDATE";
        public readonly string SP_DELETE = "MYINVENTORYFABRIC_DELETE";
        public readonly string SP_DELETE_BYMYINVENTORYLIST = "MYINVENTORYFABRIC_DELETE_BYMYINVENTORYLIST";

        //Template for Stored Procedure Indexes (when passed back by a SELECT)
        //  or by column index (in DataTables).
        public readonly int MYINVENTORYFABRICID_INDEX = 0;
        public readonly int MYINVENTORYFABRICFABRICID_INDEX = 1;
        public readonly int MYINVENTORYFABRICAMOUNT_INDEX = 2;
        public readonly int MYINVENTORYFABRICMEASUREMENTID_INDEX = 3;
        public readonly int MYINVENTORYFABRICPRECUTID_INDEX = 4;
        public readonly int MYINVENTORYFABRICMYINVENTORYLISTID_INDEX = 5;
        public readonly int MYINVENTORYFABRICDESCRIPTIONVALUE_INDEX = 6;
        public readonly int MYINVENTORYFABRICLASTUPDATED_INDEX = 7;
        public readonly int MYINVENTORYFABRICISDELETED_INDEX = 8;
        public readonly int MYINVENTORYFABRICCHANGECODE_INDEX = 9;

        //The ParameterName to use when calling the StoredProcedures
        public readonly string MYINVENTORYFABRICID_PARAMETERNAME = "@MyInventoryFabricID";
        public readonly string MYINVENTORYFABRICFABRICID_PARAMETERNAME = "@MyInventoryFabricFabricID";
        public readonly string MYINVENTORYFABRICAMOUNT_PARAMETERNAME = "@MyInventoryFabricAmount";
        public readonly string MYINVENTORYFABRICMEASUREMENTID_PARAMETERNAME = "@MyInventoryFabricMeasurementID";
        public readonly string MYINVENTORYFABRICPRECUTID_PARAMETERNAME = "@MyInventoryFabricPreCutID";
        public readonly string MYINVENTORYFABRICMYINVENTORYLISTID_PARAMETERNAME = "@MyInventoryFabricMyInventoryListID";
        public readonly string MYINVENTORYFABRICDESCRIPTION_PARAMETERNAME = "@MyInventoryFabricDescription";
        public readonly string MYINVENTORYFABRICLASTUPDATED_PARAMETERNAME = "@MyInventoryFabricLastUpdated";
        public readonly string MYINVENTORYFABRICISDELETED_PARAMETERNAME = "@MyInventoryFabricIsDeleted";
        public readonly string MYINVENTORYFABRICCHANGECODE_PARAMETERNAME = "@MyInventoryFabricChangeCode";
        public readonly string NUMBEROFROWS_PARAMETERNAME = "@NumberOfRows";
        public readonly string CATEGORYITEMID_PARAMETERNAME = "@CategoryItemID";
        public readonly string MYINVENTORYFABRICMYINVENTORYLISTIDS_PARAMETERNAME = "@MyInventoryFabricMyInventoryListIDS";

        //Helper Fields
        private int nextID = 0;

        /// <summary>
        /// Constructor
        /// </summary>
        public MyInventoryFabrics()
        {

        }

        #region Load Methods
        /// <summary>
        /// Load all rows.
        /// </summary>
        /// <returns>Results to a DataTable</returns>
        public System.Data.DataTable Load()
        {
            //Default Information
            System.Data.DataTable dataTable = null;
            // Each load builds its own handler and drops it at the end; no handler is kept between
            // calls.
            easyFabricsSystemUserDAO_Handler easySuite = new easyFabricsSystemUserDAO_Handler();

            //Getting Data from Database and returning them
            dataTable = easySuite.GetUserDataTable(SP_SELECT_ALL, null, this.TABLE_NAME);
            if (dataTable != null)
            {
                this.currentDataTable = dataTable;
                // Marks the freshly loaded rows as unchanged, so a later Save sends only the edits
                // made after this load and not the whole table as new rows.
                this.currentDataTable.AcceptChanges();
            }

            easySuite = null;
            return dataTable;
        }

        /// <summary>
        /// Load a specific row.
        /// </summary>
        /// <param name="id">Int as the primary key</param>
        /// <returns>Results to one row</returns>
        public System.Data.DataTable Load(int id)
        {
            //Default Information
            easyFabricsSystemUserDAO_Handler easySuite = new easyFabricsSystemUserDAO_Handler();

            System.Data.OleDb.OleDbParameter[] parameters = new System.Data.OleDb.OleDbParameter[1];
            System.Data.OleDb.OleDbParameter parameter1 = new System.Data.OleDb.OleDbParameter(this.MYINVENTORYFABRICID_PARAMETERNAME, id);
            // The index constant is reused only as slot 0 of a one-element array; the parameter
            // order sent to the procedure is the array order.
            parameters[MYINVENTORYFABRICID_INDEX] = parameter1;

            //Getting Data from Database and returning them
            System.Data.DataTable dataTable = easySuite.GetUserDataTable(SP_SELECT, parameters, this.TABLE_NAME);

            if (dataTable != null)
            {
                // The table is renamed after the load so callers and Save always see the singular
                // table name, whatever name the handler gave it.
                dataTable.TableName = this.TABLE_NAME;
                this.currentDataTable = dataTable;
                this.currentDataTable.AcceptChanges();
            }
            easySuite = null;
            return dataTable;
        }

        /// <summary>
        /// Load Top rows.
        /// </summary>
        /// <param name="numberOfRows">Int for the number of rows to return</param>
        /// <returns>Results to a DataTable</returns>
        public System.Data.DataTable LoadTop(int numberOfRows)
        {
            //Default Information
            easyFabricsSystemUserDAO_Handler easySuite = new easyFabricsSystemUserDAO_Handler();

            System.Data.OleDb.OleDbParameter[] parameters = new System.Data.OleDb.OleDbParameter[1];
            System.Data.OleDb.OleDbParameter parameter1 = new System.Data.OleDb.OleDbParameter(this.NUMBEROFROWS_PARAMETERNAME, numberOfRows);
            // The row count goes in slot 0 as the only parameter; a zero or negative count is
            // passed through unchecked, and what it returns is up to the procedure.
            parameters[MYINVENTORYFABRICID_INDEX] = parameter1;

            //Getting Data from Database and returning them
            System.Data.DataTable dataTable = easySuite.GetUserDataTable(SP_SELECT_TOP, parameters, this.TABLE_NAME);

            if (dataTable != null)
            {
                dataTable.TableName = this.TABLE_NAME;
                this.currentDataTable = dataTable;
                this.currentDataTable.AcceptChanges();
            }
            easySuite = null;
            return dataTable;
        }

        #region Special Load Methods

        /// <summary>
        /// Load all rows for a specific My Inventory List
        /// </summary>
        /// <param name="inventoryListID">Int as the My Inventory List key</param>
        /// <returns>Results to a DataTable</returns>
        public System.Data.DataTable LoadByMyInventoryList(int inventoryListID, bool addForeignValues)
        {
            //Default Information
            UserMyInventoryFabrics userMyInventoryFabrics = new UserMyInventoryFabrics();

            //Getting Data from Database and returning them
            System.Data.DataTable dataTable = userMyInventoryFabrics.LoadByMyInventoryList(inventoryListID);
            if (dataTable != null)
            {
                // If the load returns null, currentDataTable keeps the previous table, so a later
                // SetForeignKeys or Find works on the old data.
                dataTable.TableName = this.TABLE_NAME;
                this.currentDataTable = dataTable;
                this.currentDataTable.AcceptChanges();
            }

            if (addForeignValues == true)
            {
                // Only the list-based overload fills in names here, and it uses the module ID
                // already on this object rather than taking one as an argument.
                this.SetForeignKeys();
            }

            userMyInventoryFabrics = null;
            return dataTable;
        }

        /// <summary>
        /// Load all rows for a set of My Inventory Lists
        /// </summary>
        /// <param name="inventoryListIDs">String holding the My Inventory List keys</param>
        /// <returns>Results to a DataTable</returns>
        public System.Data.DataTable LoadByMyInventoryLists(string inventoryListIDs, bool addForeignValues)
        {
            //Default Information
            easyFabricsSystemUserDAO_Handler easySuite = new easyFabricsSystemUserDAO_Handler();

            System.Data.OleDb.OleDbParameter[] parameters = new System.Data.OleDb.OleDbParameter[1];
            // The list keys go as one string in a single parameter; how the string is split is up
            // to the procedure, so its format must match what the procedure expects.
            System.Data.OleDb.OleDbParameter parameter1 = new System.Data.OleDb.OleDbParameter(this.MYINVENTORYFABRICMYINVENTORYLISTIDS_PARAMETERNAME, inventoryListIDs);
            parameters[MYINVENTORYFABRICID_INDEX] = parameter1;

            //Getting Data from Database and returning them
            System.Data.DataTable dataTable = easySuite.GetUserDataTable(SP_SELECT_BYMYINVENTORYLISTS, parameters, this.TABLE_NAME);

            if (dataTable != null)
            {
                dataTable.TableName = this.TABLE_NAME;
                this.currentDataTable = dataTable;
                this.currentDataTable.AcceptChanges();
            }

            if (addForeignValues == true)
            {
                // The module ID is passed back into itself here, which leaves it unchanged; set
                // currentModuleID before calling if names must come from a given module.
                this.SetForeignKeys(this.currentModuleID);
            }

            easySuite = null;
            return dataTable;
        }
        #endregion
        #endregion

        #region Methods to add Foreign Keys into the Table
        /// <summary>
        /// Method to set the Foreign Key Data into the currentTable utilizing internal IDs.
        /// </summary>
        /// <param name="moduleid"></param>
        public void SetForeignKeys(int moduleid)
        {
            // The module ID is stored on this object first, so it stays in force for later
            // parameterless SetForeignKeys calls.
            this.currentModuleID = moduleid;
            this.SetForeignKeys();
        }

        /// <summary>
        /// Method to set the Foreign Key Data into the currentTable utilizing internal IDs.
        /// </summary>
        public void SetForeignKeys()
        {
            //Set Default Information
            easyFabricsSystemUserDAO_Handler easySuite = new easyFabricsSystemUserDAO_Handler();
            easySuite.currentModuleID = this.currentModuleID;
            // Measurement and pre-cut names are both looked up as category items, with the ID
            // column as the key and the name column as the target.
            easySuite.SetForeignKeys_CategoryItem(this.currentDataTable, this.FIELD_MYINVENTORYFABRICMEASUREMENTID, this.FIELD_MEASUREMENTNAME);
            easySuite.SetForeignKeys_CategoryItem(this.currentDataTable, this.FIELD_MYINVENTORYFABRICPRECUTID, this.FIELD_PRECUTNAME);
            easySuite.SetForeignKeys_Fabric(this.currentDataTable, this.FIELD_MYINVENTORYFABRICFABRICID, this.FIELD_FABRICNAME);
            easySuite.SetForeignKeys_Fabric(this.currentDataTable, this.FIELD_MYINVENTORYFABRICFABRICID, this.FIELD_FABRICIMAGEFILENAME);
            easySuite.SetForeignKeys_Fabric(this.currentDataTable, this.FIELD_MYINVENTORYFABRICFABRICID, this.FIELD_FABRICEMBEDDEDIMAGE);
            // The fabric's color family ID must be copied in before the next line, because that
            // line reads this column to find the color family name.
            easySuite.SetForeignKeys_Fabric(this.currentDataTable, this.FIELD_MYINVENTORYFABRICFABRICID, this.FIELD_FABRICCOLORFAMILYID);
            // Depends on the line above; if the two are swapped, the color family name is looked
            // up from an empty or stale ID column.
            easySuite.SetForeignKeys_CategoryItem(this.currentDataTable, this.FIELD_FABRICCOLORFAMILYID, this.FIELD_COLORFAMILYNAME);
            easySuite.SetForeignKeys_Rating(this.currentDataTable, this.FIELD_MYINVENTORYFABRICRATINGID, this.FIELD_RATINGNAME);

            //End of Method
            easySuite = null;
        }
        #endregion

        #region Save Methods
        /// <summary>
        /// Save the current set of data to the Database.
        /// </summary>
        /// <returns></returns>
        public bool Save()
        {
            //Default Information
            bool success = false;
            // Saves whatever currentDataTable holds now; if nothing has been loaded or set, a null
            // table is handed to the save.
            UserMyInventoryFabrics userMyInventoryFabrics = new UserMyInventoryFabrics();

            //Save the data to the database
            success = userMyInventoryFabrics.Save(currentDataTable);
            userMyInventoryFabrics = null;
            return success;
        }

        /// <summary>
        /// Save the current set of data to the Database
        /// </summary>
        /// <returns></returns>
        public bool Save(System.Data.DataTable dataTable)
        {
            //Default Information
            bool success = false;
            // The given table replaces the current one before saving, so later Find, Add and
            // Remove calls work on this table too.
            this.currentDataTable = dataTable;

            //Save the data to the database
            success = this.Save();
            return success;
        }
        #endregion

        /// <summary>
        /// Method to Find a specific record in the datatable.
        /// </summary>
        /// <param name="dataTable">DataTable to Iterate</param>
        /// <param name="id">Int representing the key to search for</param>
        /// <returns>One row</returns>
        public System.Data.DataRow Find(System.Data.DataTable dataTable, int id)
        {
            //Default Information
            this.currentDataTable = dataTable;

            //Search the DataTable for the particular row
            System.Data.DataRow dataRow = this.Find(id);
            return dataRow;
        }

        /// <summary>
        /// Method to Find a specific record in the datatable.
        /// </summary>
        /// <param name="id">Int representing the key to search for</param>
        /// <returns>One row</returns>
        public System.Data.DataRow Find(int id)
        {
            //Default Information
            System.Data.DataRow dataRow = null;

            //Create a new table if none was previously loaded
            if ((this.currentDataTable == null) || ((this.currentDataTable.Columns.Count <= 0) && (this.currentDataTable.Rows.Count <= 0)))
            {
                // When no table is loaded, only the single requested row is fetched, so the
                // current table then holds one row and not the whole set.
                this.currentDataTable = this.Load(id);
            }

            //Search the DataTable for the particular row
            if (this.currentDataTable.Columns.Contains(FIELD_MYINVENTORYFABRICID) == true)
            {
                // The key column is converted to Int32 in the filter so a match still works when
                // the column holds the key as text or another number type. For example, id 12
                // gives "Convert(MYINVENTORYFABRICID, 'System.Int32') = 12".
                System.Data.DataRow[] dataRows = this.currentDataTable.Select("Convert(" + this.FIELD_MYINVENTORYFABRICID + ", 'System.Int32') = " + id);

                if (dataRows != null)
                {
                    if (dataRows.Length > 0)
                    {
                        // If the key is duplicated, only the first match is returned.
                        dataRow = dataRows[0];
                    }
                }
            }

            //Return the DataRow
            return dataRow;
        }

        /// <summary>
        /// Method to Find the records of a specific My Inventory List in the datatable.
        /// </summary>
        /// <param name="dataTable">DataTable to Iterate</param>
        /// <param name="inventorylistid">Int representing the My Inventory List key to search for</param>
        /// <returns>Matching rows</returns>
        public System.Data.DataRow[] FindByMyInventoryList(System.Data.DataTable dataTable, int inventorylistid)
        {
            //Default Information
            this.currentDataTable = dataTable;

            //Search the DataTable for the particular rows
            System.Data.DataRow[] dataRows = this.FindByMyInventoryList(inventorylistid);
            return dataRows;
        }

        /// <summary>
        /// Method to Find the records of a specific My Inventory List in the datatable.
        /// </summary>
        /// <param name="inventorylistid">Int representing the My Inventory List key to search for</param>
        /// <returns>Matching rows</returns>
        public System.Data.DataRow[] FindByMyInventoryList(int inventorylistid)
        {
            System.Data.DataRow[] dataRows = null;

            //Create a new table if none was previously loaded
            if ((this.currentDataTable == null) || ((this.currentDataTable.Columns.Count <= 0) && (this.currentDataTable.Rows.Count <= 0)))
            {
                bool addForeignValues = true;
                // Loads just the requested list, with names filled in, so the table that follows
                // holds only that list's rows.
                this.currentDataTable = this.LoadByMyInventoryList(inventorylistid, addForeignValues);
            }

            //Search the DataTable for the particular rows
            if (this.currentDataTable.Columns.Contains(FIELD_MYINVENTORYFABRICMYINVENTORYLISTID) == true)
            {
                // If the list column is missing, the result stays null, not an empty array;
                // callers must check for null.
                dataRows = this.currentDataTable.Select("Convert(" + this.FIELD_MYINVENTORYFABRICMYINVENTORYLISTID + ", 'System.Int32') = " + inventorylistid);
            }

            //Return the DataRows
            return dataRows;
        }

        /// <summary>
        /// Method to Find the records of a specific fabric in a specific My Inventory List.
        /// </summary>
        /// <param name="dataTable">DataTable to Iterate</param>
        /// <param name="inventorylistid">Int representing the My Inventory List key to search for</param>
        /// <param name="fabricID">Int representing the fabric key to search for</param>
        /// <returns>Matching rows</returns>
        public System.Data.DataRow[] FindByMyInventoryList(System.Data.DataTable dataTable, int inventorylistid, int fabricID)
        {
            //Default Information
            this.currentDataTable = dataTable;

            //Search the DataTable for the particular rows
            System.Data.DataRow[] dataRows = this.FindByMyInventoryList(inventorylistid, fabricID);
            return dataRows;
        }

        /// <summary>
        /// Method to Find the records of a specific fabric in a specific My Inventory List.
        /// </summary>
        /// <param name="inventorylistid">Int representing the My Inventory List key to search for</param>
        /// <param name="fabricID">Int representing the fabric key to search for</param>
        /// <returns>Matching rows</returns>
        public System.Data.DataRow[] FindByMyInventoryList(int inventorylistid, int fabricID)
        {
            System.Data.DataRow[] returnDataRows = null;

            //Get All of the Rows Related to an Inventory List First
            System.Data.DataRow[] unfilteredRows = this.FindByMyInventoryList(inventorylistid);

            //Create a new list
            if ((unfilteredRows != null) && (unfilteredRows.Length > 0))
            {
                // The array is sized for the worst case where every row matches, and it is trimmed
                // below.
                returnDataRows = new System.Data.DataRow[unfilteredRows.Length];
                int i = 0;

                //Now, find all of the Rows that have a Matching Fabric ID
                foreach (System.Data.DataRow dataRow in unfilteredRows)
                {
                    // Going through the string form means a null fabric ID becomes an empty
                    // string, and Convert.ToInt32 then throws a FormatException.
                    int filteredFabricID = System.Convert.ToInt32(dataRow[this.FIELD_MYINVENTORYFABRICFABRICID].ToString());
                    if (filteredFabricID == fabricID)
                    {
                        returnDataRows[i] = dataRow;
                        i = i + 1;
                    }
                }

                // Uses i, the number of matches, as the length. For example, 5 list rows with 2
                // matches give a final array of 2, and the 3 unused null slots are skipped.
                System.Data.DataRow[] finalDataRows = new System.Data.DataRow[i];

                //Remove any Rows with a Null Value, which will happen when an item was filtered out
                if (returnDataRows.Length > 0)
                {
                    int j = 0;
                    foreach (System.Data.DataRow finalDataRow in returnDataRows)
                    {
                        if (finalDataRow != null)
                        {
                            finalDataRows[j] = finalDataRow;
                            j = j + 1;
                        }
                    }
                }

                // When the list has no rows, null comes back rather than an empty array.
                returnDataRows = finalDataRows;
            }

            //Return the DataRows
            return returnDataRows;
        }

        #region Logic for Adding, Changing and Removing Records to/from the Table
        /// <summary>
        /// Add a row to the DataTable
        /// </summary>
        /// <returns></returns>
        public bool Add(System.Data.DataTable dataTable, int fabricID, decimal amount, int measurementID, int preCutID, int ratingID, int myInventoryListID, string description)
        {
            //Default Information
            bool success = false;
            this.currentDataTable = dataTable;

            //Add the information
            success = this.Add(fabricID, amount, measurementID, preCutID, ratingID, myInventoryListID, description);
            return success;
        }

        /// <summary>
        /// Add a row to the DataTable
        /// </summary>
        /// <returns></returns>
        public bool Add(int fabricID, decimal amount, int measurementID, int preCutID, int ratingID, int myInventoryListID, string description)
        {
            //Default Information
            bool success = false;

            //Create a new table if none was previously loaded
            if ((this.currentDataTable == null) || ((this.currentDataTable.Columns.Count <= 0) && (this.currentDataTable.Rows.Count <= 0)))
            {
                // When no table is loaded, the whole set is loaded first so the new row gets the
                // right columns and GetNextID can see the existing keys.
                this.currentDataTable = this.Load();
            }

            //Add a Row to the DataTable
            System.Data.DataRow dataRow = this.currentDataTable.NewRow();

            // The key comes from this object's own counter, so rows added through another instance
            // can get the same key.
            dataRow[this.FIELD_MYINVENTORYFABRICID] = this.GetNextID();
            dataRow[this.FIELD_MYINVENTORYFABRICFABRICID] = fabricID;
            dataRow[this.FIELD_MYINVENTORYFABRICAMOUNT] = amount;
            dataRow[this.FIELD_MYINVENTORYFABRICMEASUREMENTID] = measurementID;
            dataRow[this.FIELD_MYINVENTORYFABRICPRECUTID] = preCutID;
            dataRow[this.FIELD_MYINVENTORYFABRICRATINGID] = ratingID;
            dataRow[this.FIELD_MYINVENTORYFABRICMYINVENTORYLISTID] = myInventoryListID;
            dataRow[this.FIELD_MYINVENTORYFABRICDESCRIPTION] = description;
            dataRow[this.FIELD_MYINVENTORYFABRICLASTUPDATED] = System.DateTime.Now;
            // Column names are used rather than the index constants, so the table's column order
            // does not matter here.
            dataRow[this.FIELD_MYINVENTORYFABRICISDELETED] = false;

            try
            {
                this.currentDataTable.Rows.Add(dataRow);
                success = true;
            }
            catch (System.Exception ex)
            {
                // The error details are read and then ignored; the caller gets only false, and the
                // row is not in the table.
                String functionReturn = ex.Message;
                String stackTrace = ex.StackTrace;
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Change some information in the DataTable
        /// </summary>
        /// <param name="id">Int as the primary key</param>
        /// <returns></returns>
        public bool Change(System.Data.DataTable dataTable, int id, int fabricID, decimal amount, int measurementID, int preCutID, int ratingID, int myInventoryListID, string description)
        {
            //Default Information
            bool success = false;
            this.currentDataTable = dataTable;

            //Change the information
            success = this.Change(id, fabricID, amount, measurementID, preCutID, ratingID, myInventoryListID, description);
            return success;
        }

        /// <summary>
        /// Change some information in the DataTable
        /// </summary>
        /// <param name="id">Int as the primary key</param>
        /// <returns></returns>
        public bool Change(int id, int fabricID, decimal amount, int measurementID, int preCutID, int ratingID, int myInventoryListID, string description)
        {
            //Default Information
            bool success = false;

            //Find the Correct Row to be Updated
            System.Data.DataRow dataRow = this.Find(id);

            if (dataRow != null)
            {
                //Update the DataTable
                easyFabricsSystemUserDAO_Handler system = new easyFabricsSystemUserDAO_Handler();
                // Each field is set only if every field before it succeeded, so a failure part way
                // leaves the row partly changed, and the fields after it, including the
                // last-updated time, untouched.
                success = system.SetField(this.currentDataTable, dataRow, this.FIELD_MYINVENTORYFABRICFABRICID, fabricID);
                if (success == true)
                {
                    success = system.SetField(this.currentDataTable, dataRow, this.FIELD_MYINVENTORYFABRICAMOUNT, amount);
                }
                if (success == true)
                {
                    success = system.SetField(this.currentDataTable, dataRow, this.FIELD_MYINVENTORYFABRICMEASUREMENTID, measurementID);
                }
                if (success == true)
                {
                    success = system.SetField(this.currentDataTable, dataRow, this.FIELD_MYINVENTORYFABRICPRECUTID, preCutID);
                }
                if (success == true)
                {
                    success = system.SetField(this.currentDataTable, dataRow, this.FIELD_MYINVENTORYFABRICRATINGID, ratingID);
                }
                if (success == true)
                {
                    success = system.SetField(this.currentDataTable, dataRow, this.FIELD_MYINVENTORYFABRICMYINVENTORYLISTID, myInventoryListID);
                }
                if (success == true)
                {
                    success = system.SetField(this.currentDataTable, dataRow, this.FIELD_MYINVENTORYFABRICDESCRIPTION, description);
                }
                if (success == true)
                {
                    success = system.SetField(this.currentDataTable, dataRow, this.FIELD_MYINVENTORYFABRICLASTUPDATED, System.DateTime.Now);
                }
                system = null;
            }
            else
            {
                // An unknown ID does not fail; it adds a new row with a fresh key instead of the
                // given id.
                success = this.Add(fabricID, amount, measurementID, preCutID, ratingID, myInventoryListID, description);
            }

            return success;
        }

        /// <summary>
        /// Logically Removes a Row (Sets a Bit)
        /// </summary>
        /// <param name="id">Int as the primary key</param>
        /// <returns></returns>
        public bool Remove(System.Data.DataTable dataTable, int id)
        {
            //Default Information
            bool success = false;
            this.currentDataTable = dataTable;

            //Remove the information
            success = this.Remove(id);
            return success;
        }

        /// <summary> 
        /// Logically Removes a Row (Sets a Bit)
        /// </summary>
        /// <param name="id">Int as the primary key</param>
        /// <returns></returns>
        public bool Remove(int id)
        {
            //Default Information
            bool success = false;

            //Find the Correct Row to be Removed
            System.Data.DataRow dataRow = this.Find(id);

            //Update the DataTable
            if (dataRow != null)
            {
                easyFabricsSystemUserDAO_Handler system = new easyFabricsSystemUserDAO_Handler();
                // Marks the row as deleted rather than removing it, so it stays in the table and
                // is saved back as a change.
                success = system.SetField(this.currentDataTable, dataRow, this.FIELD_MYINVENTORYFABRICISDELETED, true);
                system = null;
            }

            return success;
        }

        /// <summary>
        /// Remove all rows of a specific fabric in a specific My Inventory List.
        /// </summary>
        /// <param name="myinventorylistid">Int as the My Inventory List key.</param>
        /// <param name="fabricid">Int as the fabric key.</param>
        /// <returns>Boolean depicting success.</returns>
        public bool Remove(System.Data.DataTable dataTable, int myinventorylistid, int fabricid)
        {
            //Default Information
            bool success = false;
            this.currentDataTable = dataTable;

            //Remove the information
            success = this.Remove(myinventorylistid, fabricid);
            return success;
        }

        /// <summary>
        /// Remove all rows of a specific fabric in a specific My Inventory List.
        /// </summary>
        /// <param name="mywishlistlistid">Int as the My Inventory List key.</param>
        /// <param name="fabricid">Int as the fabric key.</param>
        /// <returns>Boolean depicting success.</returns>
        public bool Remove(int mywishlistlistid, int fabricid)
        {
            //Default Information
            bool success = false;

            //Search the DataTable for the particular row
            System.Data.DataRow[] dataRows = this.FindByMyInventoryList(mywishlistlistid, fabricid);

            // With no matching rows the result stays false, so removing a fabric that is not in
            // the list counts as failure.
            if ((dataRows != null) && (dataRows.Length > 0))
            {
                easyFabricsSystemUserDAO_Handler dao = new easyFabricsSystemUserDAO_Handler();

                //Remove each row
                foreach (System.Data.DataRow dataRow in dataRows)
                {
                    //Update the DataTable
                    success = dao.SetField(this.currentDataTable, dataRow, this.FIELD_MYINVENTORYFABRICISDELETED, true);
                }
                dao = null;
            }

            //Return the result
            return success;
        }

        /// <summary>
        /// Remove all rows that have a specific My Inventory List ID.
        /// </summary>
        /// <param name="inventorylistid">Int as the Key.</param>
        /// <returns>Boolean depicting success.</returns>
        public bool RemoveByMyInventoryList(System.Data.DataTable dataTable, int inventorylistid)
        {
            //Default Information
            bool success = false;
            this.currentDataTable = dataTable;

            //Remove the information
            success = this.RemoveByMyInventoryList(inventorylistid);
            return success;
        }

        /// <summary>
        /// Remove all rows that have a specific My Inventory List ID.
        /// </summary>
        /// <param name="inventorylistid">Int as the Key.</param>
        /// <returns>Boolean depicting success.</returns>
        public bool RemoveByMyInventoryList(int inventorylistid)
        {
            //Default Information
            bool success = false;
            easyFabricsSystemUserDAO_Handler dao = new easyFabricsSystemUserDAO_Handler();

            //Search the DataTable for the particular row
            System.Data.DataRow[] dataRows = this.FindByMyInventoryList(inventorylistid);

            // Null from FindByMyInventoryList, when the list column is missing, throws here; an
            // empty list counts as success.
            if (dataRows.Length <= 0)
            {
                success = true;
            }
            else
            {
                //Remove each row
                foreach (System.Data.DataRow dataRow in dataRows)
                {
                    // Checks the list ID again even though the search already filtered by it; like
                    // other lookups, it throws if the column holds a null.
                    int matchingInventoryListID = System.Convert.ToInt32(dataRow[this.FIELD_MYINVENTORYFABRICMYINVENTORYLISTID].ToString());
                    if (matchingInventoryListID == inventorylistid)
                    {
                        //Update the DataTable
                        success = dao.SetField(this.currentDataTable, dataRow, this.FIELD_MYINVENTORYFABRICISDELETED, true);
                    }
                }
            }

            dao = null;

            //Return the result
            return success;
        }
        #endregion

        /// <summary>
        /// Function to get the Next ID Number to be Utilized
        /// </summary>
        /// <returns></returns>
        public int GetNextID()
        {
            //Get the Current Number
            if (nextID == 0)
            {
                easyFabricsSystemUserDAO_Handler dao = new easyFabricsSystemUserDAO_Handler();
                this.nextID = dao.GetCurrentHighestID(this.currentDataTable, this.FIELD_MYINVENTORYFABRICID);
                dao = null;
            }

            //Get the next ID for the system
            UserMyInventoryFabrics wishlistlistDAO = new UserMyInventoryFabrics();
            // The next ID is worked out from the cached value and stored back, so each call moves
            // the counter on even if the row is never added.
            nextID = wishlistlistDAO.GetNextID(this.nextID);
            wishlistlistDAO = null;

            //Return the next ID
            return nextID;
        }
    }
}
