using System;
using System.Collections.Generic;
using System.Data;
using QuanoLix.easySuite.Controllers.IOFunctions;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO
{
    /// <summary>
    /// Data access for the CATEGORY table. One instance keeps a single in-memory table in
    /// currentDataTable, and every overload that takes a DataTable replaces it before working, so a
    /// later call without a table acts on whatever table was passed last.
    /// </summary>
    public class Categories
    {
        #region declarations

        // dataTable declaration
        public DataTable currentDataTable;

        // table names
        public readonly String TABLE_NAME = "CATEGORY";
        /// <summary>
        /// PLURAL_TABLE_NAME, SP_INSERT, SP_UPDATE, SP_DELETE and the parameter names other than
        /// the ID, name and module ID ones are not used in this class; they describe the stored
        /// procedure contract for other code.
        /// </summary>
        public readonly String PLURAL_TABLE_NAME = "CATEGORIES";

        // fields names
        public readonly String FIELD_CATEGORYID = "CATEGORYID";
        public readonly String FIELD_CATEGORYNAME = "CATEGORYNAME";
        public readonly String FIELD_CATEGORYDESCRIPTION = "CATEGORYDESCRIPTION";
        public readonly String FIELD_CATEGORYPARENTID = "CATEGORYPARENTID";
        public readonly String FIELD_CATEGORYISDELETED = "CATEGORYISDELETED";

        // procedure names
        public readonly String SP_SELECT = "CATEGORY_SELECT";
        public readonly String SP_SELECT_ALL = "CATEGORY_SELECT_ALL";
        public readonly String SP_SELECT_BYNAME = "CATEGORY_SELECT_BYNAME";
        public readonly String SP_SELECT_BYMODULE = "CATEGORY_SELECT_BYMODULE";
        public readonly String SP_INSERT = "CATEGORY_INSERT";
        public readonly String SP_UPDATE = "CATEGORY_UPDATE";
        public readonly String SP_DELETE = "CATEGORY_DELETE";

        // indexes 
        public readonly int CATEGORYID_INDEX = 0;
        public readonly int CATEGORYNAME_INDEX = 1;
        public readonly int CATEGORYDESCRIPTION_INDEX = 2;
        public readonly int CATEGORYPARENTID_INDEX = 3;
        public readonly int CATEGORYISDELETED_INDEX = 4;
        public readonly int CATEGORYCHANGECODE_INDEX = 5;
        
        // parameters
        public readonly String CATEGORYID_PARAMETERNAME = "@CategoryID";
        public readonly String CATEGORYNAME_PARAMETERNAME = "@CategoryName";
        public readonly String CATEGORYDESCRIPTION_PARAMETERNAME = "@CategoryDescription";
        public readonly String CATEGORYPARENTID_PARAMETERNAME = "@CategoryParentID";
        public readonly String CATEGORYISDELETED_PARAMETERNAME = "@CategoryIsDeleted";
        public readonly String CATEGORYCHANGECODE_PARAMETERNAME = "@CategoryChangeCode";
        public readonly String MODULECATEGORYMODULEID_PARAMETERNAME = "@ModuleCategoryModuleID";

        #endregion

        #region constructors
        /// <summary>
        /// Initializes a new instance of the Article Categories class
        /// </summary>
        public Categories()
        {
        }
        #endregion

        #region methods
        /// <summary>
        /// Loads the Article Categories table
        /// </summary>
        /// <returns>DataTable containing Article Categories data</returns>
        public DataTable Load()
        {
			// new handler object
			zalteRexSystemUserDAO_Handler theHandler = new zalteRexSystemUserDAO_Handler();

            // get the data table (via procedure only)
            DataTable theDataTable = theHandler.GetSystemDataTable(SP_SELECT_ALL, null, TABLE_NAME);

			// A null table from the handler leaves currentDataTable as it was, so callers must
			// check the return value before using it.
			if (theDataTable != null)
			{
				// new Article Categories object
				UserCategories theObject = new UserCategories();

				// update the dataTable through the current object 
				theDataTable = theObject.Load(theDataTable);
				// The table name is set again after UserCategories.Load because that call may hand
				// back a different table object, and later code expects the CATEGORY name.
				theDataTable.TableName = TABLE_NAME;

                // reset data table
                this.currentDataTable = theDataTable;
                // accept the changes
                this.currentDataTable.AcceptChanges();

				// release the current object
				theObject = null;
			}
			// release the handler object
			theHandler = null;

            // return the updated data table
			return theDataTable;
        }

		// select
        /// <summary>
        /// Loads the Article Categories table, with a specified Article Categories matching the ID
        /// </summary>
        /// <param name="id">The id of the Article Categories you wish to load</param>
        /// <returns>DataTable containing all Article Categories, with a specified Article Categories matching the ID</returns>
        public DataTable Load(int id)
		{
			// new handler object
			zalteRexSystemUserDAO_Handler theHandler = new zalteRexSystemUserDAO_Handler();

			// make a new parameters list
			System.Data.OleDb.OleDbParameter[] theParameters = new System.Data.OleDb.OleDbParameter[1];
			// Slot CATEGORYID_INDEX (0) is the only slot in the one-element array.
			System.Data.OleDb.OleDbParameter theParameter = new System.Data.OleDb.OleDbParameter(CATEGORYID_PARAMETERNAME, id);
			theParameters[CATEGORYID_INDEX] = theParameter;

			// get the data table (via procedure only)
            DataTable theDataTable = theHandler.GetSystemDataTable(SP_SELECT, theParameters, TABLE_NAME);

			if (theDataTable != null)
			{
				// new Article Categories object
				UserCategories theObject = new UserCategories();

				// update the dataTable through the current object
				theDataTable = theObject.Load(theDataTable, id);
				theDataTable.TableName = TABLE_NAME;

                // reset data table
                this.currentDataTable = theDataTable;
                // accept the changes
                this.currentDataTable.AcceptChanges();

				// release the current object
				theObject = null;
			}
			// release the handler object
			theHandler = null;

			// return the table
			return theDataTable;
		}
			
        /// <summary>
        /// Loads the Article Categories table, with a specified Article Categories matching the name
        /// </summary>
        /// <param name="name">The name of the Article Categories you wish to load</param>
        /// <returns>DataTable containing all Article Categories, with a specified Article Categories matching the name</returns>
        public DataTable Load(string name)
        {
            // new handler object
            zalteRexSystemUserDAO_Handler theHandler = new zalteRexSystemUserDAO_Handler();
			
			// new common format functions object
			CommonFormatFunctions theFormat = new CommonFormatFunctions();

            // make a new parameters list
            System.Data.OleDb.OleDbParameter[] theParameters = new System.Data.OleDb.OleDbParameter[1];
			// The name is passed through FormatStringForSave so the value sent to the procedure is
			// in the same form as saved names.
			System.Data.OleDb.OleDbParameter theParameter = new System.Data.OleDb.OleDbParameter(CATEGORYNAME_PARAMETERNAME, theFormat.FormatStringForSave(name));
			// CATEGORYID_INDEX is used here only as slot 0; the parameter itself is the name.
			theParameters[CATEGORYID_INDEX] = theParameter;

            // get the data table (via procedure only)
            DataTable theDataTable = theHandler.GetSystemDataTable(SP_SELECT_BYNAME, theParameters, TABLE_NAME);

            if (theDataTable != null)
            {
                // new Article Categories object
                UserCategories theObject = new UserCategories();

                // update the dataTable through the current object
                theDataTable = theObject.Load(theDataTable, name);
                theDataTable.TableName = TABLE_NAME;

                // reset data table
                this.currentDataTable = theDataTable;
                // accept the changes
                this.currentDataTable.AcceptChanges();

                // release the current object
                theObject = null;
            }
            // release the handler object
            theHandler = null;
			
			// release the formatting object
			theFormat = null;

            // return the table
            return theDataTable;
        }

        /// <summary>
        /// Loads the Article Categories table, with the Article Categories matching the moduleid
        /// </summary>
        /// <param name="moduleid">The module id of the Article Categories you wish to load</param>
        /// <returns>DataTable containing all Article Categories, with a specified Article Categories matching the moduleid</returns>
        public DataTable LoadByModule(int moduleid)
        {
            // new handler object
            zalteRexSystemUserDAO_Handler theHandler = new zalteRexSystemUserDAO_Handler();

            // make a new parameters list
            System.Data.OleDb.OleDbParameter[] theParameters = new System.Data.OleDb.OleDbParameter[1];
            // The module ID goes in slot 0, the only slot, even though the index constant is named
            // for the category ID.
            System.Data.OleDb.OleDbParameter theParameter = new System.Data.OleDb.OleDbParameter(MODULECATEGORYMODULEID_PARAMETERNAME, moduleid);
            theParameters[CATEGORYID_INDEX] = theParameter;

            // get the data table (via procedure only)
            DataTable theDataTable = theHandler.GetSystemDataTable(SP_SELECT_BYMODULE, theParameters, TABLE_NAME);

            if (theDataTable != null)
            {
                // new Article Categories object
                UserCategories theObject = new UserCategories();

                // update the dataTable through the current object
                theDataTable = theObject.LoadByModule(theDataTable, moduleid);
                // Unlike the other loads, this one does not call AcceptChanges, so any rows that
                // UserCategories.LoadByModule marked as added or changed stay pending and will be
                // written by the next Save.
                theDataTable.TableName = TABLE_NAME;

                // reset data table
                this.currentDataTable = theDataTable;

                // release the current object
                theObject = null;
            }
            // release the handler object
            theHandler = null;

            // return the table
            return theDataTable;
        }

		// save
        /// <summary>
        /// Stores the Article Categories table to the database
        /// </summary>
        /// <returns>Status of save operation</returns>
        public Boolean Save()
        {
            // save status
            Boolean isSaved = false;

            // new Article Categories object
            UserCategories theObject = new UserCategories();

            // Saves whatever currentDataTable holds, including null if nothing was loaded or
            // passed in; how that case is handled rests with UserCategories.Save.
            isSaved = theObject.Save(this.currentDataTable);

            // release the current object
            theObject = null;

            // return the status of save operation
            return isSaved;
        }

        /// <summary>
        /// Stores the specified dataTable to the database
        /// </summary>
        /// <param name="dataTable">The data table of Article Categories to save</param>
        /// <returns>Status of save operation</returns>
        public Boolean Save(DataTable dataTable)
        {
            // save status
            Boolean isSaved = false;

            // set data table
            this.currentDataTable = dataTable;

            // save table
            isSaved = this.Save();

            // return the status of save operation
            return isSaved;
        }

        // find
        /// <summary>
        /// Finds the Article Categories data row by ID
        /// </summary>
        /// <param name="dataTable">The data table of Article Categories to search</param>
        /// <param name="id">The id of the Article Categories you wish to find</param>
        /// <returns>Data row containing Article Categories data matching the ID</returns>
        public DataRow Find(DataTable dataTable, int id)
        {
            // set data table
            this.currentDataTable = dataTable;

            // find table
            DataRow foundRow = this.Find(id);

            // Returns null when no row has the ID.
            return foundRow;
        }

        /// <summary>
        /// Finds the Article Categories data row by ID
        /// </summary>
        /// <param name="id">The id of the Article Categories you wish to find</param>
        /// <returns>Data row containing Article Categories data matching the ID</returns>
        public DataRow Find(int id)
        {
            // the selected row
            DataRow selectedRow = null;

            // check the data table
			if (this.currentDataTable == null || (this.currentDataTable.Columns.Count == 0 && this.currentDataTable.Rows.Count == 0))
            {
                // load the data table
                this.currentDataTable = this.Load(id);
            }

            // selected rows
            DataRow[] theRows = this.currentDataTable.Select("Convert(" + this.FIELD_CATEGORYID + ", 'System.Int32') = " + id);

            // The filter converts the column to Int32 so it matches even if the column was loaded
            // as text; id is an int, so the expression cannot carry other text. Only the first
            // match is returned if IDs repeat.
            if (theRows != null)
            {
                if (theRows.Length > 0)
                {
                    // set the selected row
                    selectedRow = theRows[0];
                }
            }

            // return the row
            return selectedRow;
        }

        /// <summary>
        /// Finds the Article Categories data row by name
        /// </summary>
        /// <param name="dataTable">The data table of Article Categories to search</param>
        /// <param name="name">The name of the Article Categories you wish to find</param>
        /// <returns>Data row containing Article Categories data matching the name</returns>
        public DataRow Find(DataTable dataTable, string name)
        {
            // set data table
            this.currentDataTable = dataTable;

            // find table
            DataRow foundRow = this.Find(name);

            // Returns null when no row has the name.
            return foundRow;
        }
		
        /// <summary>
        /// Finds the Article Categories data row by name
        /// </summary>
        /// <param name="name">The name of the Article Categories you wish to find</param>
        /// <returns>Data row containing Article Categories data matching the name</returns>
        public DataRow Find(string name)
        {
            // the selected row
            DataRow selectedRow = null;

            // check the data table
            if (this.currentDataTable == null || (this.currentDataTable.Columns.Count == 0 && this.currentDataTable.Rows.Count == 0))
            {
                // load the data table
                this.currentDataTable = this.Load();
            }

			// new handler object
			zalteRexSystemUserDAO_Handler theHandler = new zalteRexSystemUserDAO_Handler();

			// find the row
			selectedRow = theHandler.Find(this.currentDataTable, name, FIELD_CATEGORYNAME);

			// release the object
			theHandler = null;
			
            // return the row
            return selectedRow;
        }

        // add
        /// <summary>
        /// Adds the Article Categories to the data table
        /// </summary>
        /// <param name="dataTable">The data table of Article Categories to save</param>
        /// <param name="name">The name of the Article Categories</param>
        /// <param name="description">The description of the Article Categories</param>
        /// <param name="parentid">The parent id of the Article Categories</param>
        /// <returns>Status of the save operation</returns>
        public Boolean Add(DataTable dataTable, string name,  string description,  int parentid)
        {
            // save status
            Boolean result = false;

            // set data table
            this.currentDataTable = dataTable;

            // add 
            result = this.Add( name, description, parentid);

            // return the status of save operation
            return result;
        }

        /// <summary>
        /// Adds the Article Categories to the data table
        /// </summary>
        /// <param name="name">The name of the Article Categories</param>
        /// <param name="description">The description of the Article Categories</param>
        /// <param name="parentid">The parent id of the Article Categories</param>
        /// <returns>Status of the save operation</returns>
        public Boolean Add(string name, string description, int parentid)
        {
            // save status
            Boolean isSet = false;

            // check the data table
            if (this.currentDataTable == null || (this.currentDataTable.Columns.Count == 0 && this.currentDataTable.Rows.Count == 0))
            {
                // load the data table
                this.currentDataTable = this.Load();
            }

            // new row
            DataRow newRow = this.currentDataTable.NewRow();
            // new values
            newRow[FIELD_CATEGORYID] = this.GetNextID();
            // The ID is taken before the row is added; GetNextID builds a new UserCategories each
            // call, so any spacing between IDs depends on that class.
            newRow[FIELD_CATEGORYNAME] = name;
            newRow[FIELD_CATEGORYDESCRIPTION] = description;
            newRow[FIELD_CATEGORYPARENTID] = parentid;
            // New rows always start as not deleted; the only way to set this flag is Remove.
            newRow[FIELD_CATEGORYISDELETED] = false;

            // A failure to add, such as a constraint violation, is reported as false instead of
            // throwing, and the table is left without the row.
            try
            {
                // add the row to data table
                this.currentDataTable.Rows.Add(newRow);
                isSet = true;
            }
            catch (Exception e)
            {
                // The message is kept in a local only; it is not logged or returned.
                string errorMessage = e.Message;
                // set the fail status
                isSet = false;
            }

            // return the status of save operation
            return isSet;
        }

        /// <summary>
        /// Changes the Article Categories in the data table
        /// </summary>
        /// <param name="dataTable">The data table of Article Categories to save</param>
        /// <param name="id">The id of the Article Categories</param>
        /// <param name="name">The name of the Article Categories</param>
        /// <param name="description">The description of the Article Categories</param>
        /// <param name="parentid">The parent id of the Article Categories</param>
        /// <returns>Status of the save operation</returns>
        public Boolean Change(DataTable dataTable, int id, string name, string description, int parentid)
        {
            // save status
            Boolean result = false;

            // set data table
            this.currentDataTable = dataTable;

            // change 
            result = this.Change(id, name, description, parentid);

            // return the status of save operation
            return result;
        }

        /// <summary>
        /// Changes the Article Categories in the data table
        /// </summary>
        /// <param name="id">The id of the Article Categories</param>
        /// <param name="name">The name of the Article Categories</param>
        /// <param name="description">The description of the Article Categories</param>
        /// <param name="parentid">The parent id of the Article Categories</param>
        /// <returns>Status of the save operation</returns>
        public Boolean Change(int id, string name, string description, int parentid)
        {
            // save status
            Boolean result = false;

            // find the existing data row
            DataRow existingRow = this.Find(id);

            // If the ID is not found nothing is changed and the result stays false.
            if (existingRow != null)
            {
				// new handler object
				zalteRexSystemUserDAO_Handler theHandler = new zalteRexSystemUserDAO_Handler();
							
				// Setting the ID to the same value it was found by still runs through SetField, so
				// its result starts the chain of updates.
				result = theHandler.SetField(this.currentDataTable, existingRow, FIELD_CATEGORYID, id);
					
				// Each field is written only if every earlier one succeeded. A failure part way
				// leaves the earlier fields changed in the table.
				if (result != false)
				{
					result = theHandler.SetField(this.currentDataTable, existingRow, FIELD_CATEGORYNAME, name);
				}

				if (result != false)
				{
					result = theHandler.SetField(this.currentDataTable, existingRow, FIELD_CATEGORYDESCRIPTION, description);
				}
				
				if (result != false)
				{
					result = theHandler.SetField(this.currentDataTable, existingRow, FIELD_CATEGORYPARENTID, parentid);
				}
			
				// release the object
				theHandler = null;
            }

            // return the status of save operation
            return result;
        }

        // remove
        /// <summary>
        /// Removes the Article Categories from the data table
        /// </summary>
        /// <param name="dataTable">The data table of Article Categories to save</param>
        /// <param name="id">The id of the Article Categories</param>
        /// <returns>Status of the save operation</returns>
        public Boolean Remove(DataTable dataTable, int id)
        {
            // delete status
            Boolean result = false;

            // set data table
            this.currentDataTable = dataTable;

            // remove 
            result = this.Remove(id);

            // return the status of delete operation
            return result;
        }

        /// <summary>
        /// Removes the Article Categories from the data table
        /// </summary>
        /// <param name="id">The id of the Article Categories</param>
        /// <returns>Status of the save operation</returns>
        public Boolean Remove(int id)
        {
            // delete status
            Boolean result = false;

            // find the existing data row
            DataRow existingRow = this.Find(id);

            // This is a soft delete: the row stays in the table with CATEGORYISDELETED set to true
            // and is saved back that way.
            if (existingRow != null)
            {
                // new handler object
                zalteRexSystemUserDAO_Handler theHandler = new zalteRexSystemUserDAO_Handler();

                result = theHandler.SetField(this.currentDataTable, existingRow, FIELD_CATEGORYISDELETED, true);

                // release the object
                theHandler = null;
            }

            // return the status of deleted operation
            return result;
        }

        /// <summary>
        /// Removes the Article Categories from the data table
        /// </summary>
        /// <param name="dataTable">The data table of Article Categories to save</param>
        /// <param name="name">The name of the Article Categories</param>
        /// <returns>Status of the save operation</returns>
        public Boolean Remove(DataTable dataTable, string name)
        {
            // delete status
            Boolean result = false;

            // set data table
            this.currentDataTable = dataTable;

            // remove 
            result = this.Remove(name);

            // return the status of delete operation
            return result;
        }

        /// <summary>
        /// Removes the Article Categories from the data table
        /// </summary>
        /// <param name="name">The name of the Article Categories</param>
        /// <returns>Status of the save operation</returns>
        public Boolean Remove(string name)
        {
            // delete status
            Boolean result = false;

            // find the existing data row
            DataRow existingRow = this.Find(name);

            // The name lookup can load the whole table first, so this may hit the database when no
            // table has been set.
            if (existingRow != null)
            {
                // new handler object
                zalteRexSystemUserDAO_Handler theHandler = new zalteRexSystemUserDAO_Handler();

                result = theHandler.SetField(this.currentDataTable, existingRow, FIELD_CATEGORYISDELETED, true);

                // release the object
                theHandler = null;
            }

            // return the status of deleted operation
            return result;
        }

        // misc
        /// <summary>
        /// Gets the next available ID in the Article Categories table
        /// </summary>
        /// <returns>The next available ID in the Article Categories table</returns>
        public int GetNextID()
        {
            // the return value
            int nextID = 0;

            UserCategories theObject = new UserCategories();

            // The next ID comes wholly from UserCategories; this class keeps no counter of its
            // own, unlike CategoryItems.
            nextID = theObject.GetNextID();

            // release the object
            theObject = null;

            return nextID;
        }

        #endregion
    }
}
