using System;
using System.Collections.Generic;
using System.Data;
using QuanoLix.easySuite.Controllers.IOFunctions;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO
{
    /// <summary>
    /// Data access for the CATEGORYITEM table. It keeps one in-memory table in currentDataTable and
    /// an ID counter, and every overload that takes a DataTable replaces the table first, so calls
    /// share state.
    /// </summary>
    public class CategoryItems
    {
        #region declarations

        // dataTable declaration
        public DataTable currentDataTable;

        // table names
        public readonly String TABLE_NAME = "CATEGORYITEM";
        public readonly String PLURAL_TABLE_NAME = "CATEGORYITEMS";
        /// <summary>
        /// Name of the related category table, for the category name that rows carry in
        /// FIELD_CATEGORYNAME.
        /// </summary>
        public readonly String CATEGORY_TABLE_NAME = "CATEGORY";

        // fields names
        public readonly String FIELD_CATEGORYITEMID = "CATEGORYITEMID";
        public readonly String FIELD_CATEGORYITEMCATEGORYID = "CATEGORYITEMCATEGORYID";
        public readonly String FIELD_CATEGORYNAME = "CATEGORYNAME";
        public readonly String FIELD_CATEGORYITEMNAME = "CATEGORYITEMNAME";
        public readonly String FIELD_CATEGORYITEMDESCRIPTION = "CATEGORYITEMDESCRIPTION";
        public readonly String FIELD_CATEGORYITEMPARENTID = "CATEGORYITEMPARENTID";
        public readonly String FIELD_CATEGORYITEMLASTUPDATED = "CATEGORYITEMLASTUPDATED";
        public readonly String FIELD_CATEGORYITEMIMAGEFILENAME = "CATEGORYITEMIMAGEFILENAME";
        public readonly String FIELD_CATEGORYITEMEMBEDDEDIMAGE = "CATEGORYITEMEMBEDDEDIMAGE";
        public readonly String FIELD_CATEGORYITEMISDELETED = "CATEGORYITEMISDELETED";
        public readonly String FIELD_CATEGORYID = "CATEGORYID";

        // procedure names
        public readonly String SP_SELECT = "CATEGORYITEM_SELECT";
        public readonly String SP_SELECT_ALL = "CATEGORYITEM_SELECT_ALL";
        public readonly String SP_SELECT_BYNAME = "CATEGORYITEM_SELECT_BYNAME";
        public readonly String SP_SELECT_BYCATEGORY = "CATEGORYITEM_SELECT_BYCATEGORY";
        public readonly String SP_SELECT_BYCATEGORYANDNAME = "CATEGORYITEM_SELECT_BYCATEGORYANDNAME";
        public readonly String SP_INSERT = "CATEGORYITEM_INSERT";
        public readonly String SP_UPDATE = "CATEGORYITEM_UPDATE";
        public readonly String SP_DELETE = "CATEGORYITEM_DELETE";

        // indexes 
        public readonly int CATEGORYITEMID_INDEX = 0;
        public readonly int CATEGORYITEMCATEGORYID_INDEX = 1;
        public readonly int CATEGORYITEMNAME_INDEX = 2;
        public readonly int CATEGORYITEMDESCRIPTION_INDEX = 3;
        public readonly int CATEGORYITEMPARENTID_INDEX = 4;
        public readonly int CATEGORYITEMLASTUPDATED_INDEX = 5;
        public readonly int CATEGORYITEMIMAGEFILENAME_INDEX = 6;
        public readonly int CATEGORYITEMEMBEDDEDIMAGE_INDEX = 7;
        public readonly int CATEGORYITEMISDELETED_INDEX = 8;
        public readonly int CATEGORYITEMCHANGECODE_INDEX = 9;

        // parameters
        public readonly String CATEGORYITEMID_PARAMETERNAME = "@CategoryItemID";
        public readonly String CATEGORYITEMCATEGORYID_PARAMETERNAME = "@CategoryItemCategoryID";
        public readonly String CATEGORYITEMNAME_PARAMETERNAME = "@CategoryItemName";
        public readonly String CATEGORYITEMDESCRIPTION_PARAMETERNAME = "@CategoryItemDescription";
        public readonly String CATEGORYITEMPARENTID_PARAMETERNAME = "@CategoryItemparentID";
        public readonly String CATEGORYITEMLASTUPDATED_PARAMETERNAME = "@CategoryItemLastUpdated";
        public readonly String CATEGORYITEMIMAGEFILENAME_PARAMETERNAME = "@CategoryItemImageFileName";
        public readonly String CATEGORYITEMEMBEDDEDIMAGE_PARAMETERNAME = "@CategoryItemEmbeddedImage";
        public readonly String CATEGORYITEMISDELETED_PARAMETERNAME = "@CategoryItemIsDeleted";
        public readonly String CATEGORYITEMCHANGECODE_PARAMETERNAME = "@CategoryItemChangeCode";

        // internal variables
		private int nextID = 0;
		

        #endregion

        #region constructors
        /// <summary>
        /// Initializes a new instance of the Category Items class
        /// </summary>
        public CategoryItems()
        {
        }
        #endregion

        #region methods
        /// <summary>
        /// Loads the Category Items table
        /// </summary>
        /// <returns>DataTable containing Category Items data</returns>
        public DataTable Load()
        {
			// new handler object
			easyWebsitesSystemUserDAO_Handler theHandler = new easyWebsitesSystemUserDAO_Handler();

            // get the data table (via procedure only)
            DataTable theDataTable = theHandler.GetSystemDataTable(SP_SELECT_ALL, (System.Data.OleDb.OleDbParameter[])null, TABLE_NAME);

			// A null table from the handler leaves currentDataTable unchanged; callers must check
			// the returned value.
			if (theDataTable != null)
			{
				// new Category Items object
				UserCategoryItems theObject = new UserCategoryItems();

				// update the dataTable through the current object 
				theDataTable = theObject.Load(theDataTable);
				// The name is set again because UserCategoryItems.Load may return a different
				// table object.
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
        /// Loads the Category Items table, with a specified Category Item matching the ID
        /// </summary>
        /// <param name="id">The id of the Category Item you wish to load</param>
        /// <returns>DataTable containing all Category Items, with a specified Category Item matching the ID</returns>
        public DataTable Load(int id)
		{
			// new handler object
			easyWebsitesSystemUserDAO_Handler theHandler = new easyWebsitesSystemUserDAO_Handler();

			// make a new parameters list
            System.Data.OleDb.OleDbParameter[] theParameters = new System.Data.OleDb.OleDbParameter[1];
            // The single parameter goes in slot 0, the only slot.
            System.Data.OleDb.OleDbParameter theParameter = new System.Data.OleDb.OleDbParameter(CATEGORYITEMID_PARAMETERNAME, id);
			theParameters[CATEGORYITEMID_INDEX] = theParameter;

			// get the data table (via procedure only)
            DataTable theDataTable = theHandler.GetSystemDataTable(SP_SELECT, theParameters, TABLE_NAME);

			if (theDataTable != null)
			{
				// new Category Items object
				UserCategoryItems theObject = new UserCategoryItems();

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
        /// Loads the Category Items table, with a specified Category Item matching the name
        /// </summary>
        /// <param name="name">The name of the Category Item you wish to load</param>
        /// <returns>DataTable containing all Category Items, with a specified Category Item matching the name</returns>
        public DataTable Load(string name)
        {
            // new handler object
            easyWebsitesSystemUserDAO_Handler theHandler = new easyWebsitesSystemUserDAO_Handler();

			// new common format functions object
			CommonFormatFunctions theFormat = new CommonFormatFunctions();
			
            // make a new parameters list
            System.Data.OleDb.OleDbParameter[] theParameters = new System.Data.OleDb.OleDbParameter[1];
			// The name is formatted with FormatStringForSave so it matches the form in which names
			// are stored.
			System.Data.OleDb.OleDbParameter theParameter = new System.Data.OleDb.OleDbParameter(CATEGORYITEMNAME_PARAMETERNAME, theFormat.FormatStringForSave(name));
			// CATEGORYITEMID_INDEX is used only as slot 0; the parameter is the name.
			theParameters[CATEGORYITEMID_INDEX] = theParameter;

            // get the data table (via procedure only)
            DataTable theDataTable = theHandler.GetSystemDataTable(SP_SELECT_BYNAME, theParameters, TABLE_NAME);

            if (theDataTable != null)
            {
                // new Category Items object
                UserCategoryItems theObject = new UserCategoryItems();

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
        /// Loads the Category Items table, just with Category Item data related to the CategoryID specified
        /// </summary>
        /// <param name="categoryid">The category id for which you want the records</param>
        /// <returns>DataTable containing all Category Items, with just Category Item data related to the CategoryID specified</returns>
        public DataTable LoadByCategory(int categoryid)
        {
            // new handler object
            easyWebsitesSystemUserDAO_Handler theHandler = new easyWebsitesSystemUserDAO_Handler();

            // make a new parameters list
            System.Data.OleDb.OleDbParameter[] theParameters = new System.Data.OleDb.OleDbParameter[1];
            // The category ID goes in slot 0, the only slot of the array.
            System.Data.OleDb.OleDbParameter theParameter = new System.Data.OleDb.OleDbParameter(CATEGORYITEMCATEGORYID_PARAMETERNAME, categoryid);
            theParameters[CATEGORYITEMID_INDEX] = theParameter;

            // get the data table (via procedure only)
            DataTable theDataTable = theHandler.GetSystemDataTable(SP_SELECT_BYCATEGORY, theParameters, TABLE_NAME);

            // After this load currentDataTable holds only that category's items, so later finds
            // and Add work on that subset.
            if (theDataTable != null)
            {
                // new Category Items object
                UserCategoryItems theObject = new UserCategoryItems();

                // update the dataTable through the current object
                theDataTable = theObject.LoadByCategory(theDataTable, categoryid);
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
			
		// save
        /// <summary>
        /// Stores the Category Items table to the database
        /// </summary>
        /// <returns>Status of save operation</returns>
        public Boolean Save()
        {
            // save status
            Boolean isSaved = false;

            // new Category Items object
            UserCategoryItems theObject = new UserCategoryItems();

            // Saves whatever currentDataTable holds, including null if nothing was loaded or
            // passed in.
            isSaved = theObject.Save(this.currentDataTable);

            // release the current object
            theObject = null;

            // return the status of save operation
            return isSaved;
        }

        /// <summary>
        /// Stores the specified dataTable to the database
        /// </summary>
        /// <param name="dataTable">The data table of Category Items to save</param>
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
        /// Finds the Category Items data row by category item ID
        /// </summary>
        /// <param name="dataTable">The data table of Category Items to search</param>
        /// <param name="id">The id of the Category Item you wish to find</param>
        /// <returns>Data row containing Category Items data matching the ID</returns>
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
        /// Finds the Category Items data row by category item ID
        /// </summary>
        /// <param name="id">The id of the Category Item you wish to find</param>
        /// <returns>Data row containing Category Items data matching the ID</returns>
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
            DataRow[] theRows = this.currentDataTable.Select("Convert(" + this.FIELD_CATEGORYITEMID + ", 'System.Int32') = " + id);

            // The column is converted to Int32 so text IDs still match; only the first match is
            // returned.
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
        /// Finds the Category Items data row by name
        /// </summary>
        /// <param name="dataTable">The data table of Category Items to search</param>
        /// <param name="name">The name of the Category Item you wish to find</param>
        /// <returns>Data row containing Category Items data matching the name</returns>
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
        /// Finds the Category Items data row by name
        /// </summary>
        /// <param name="name">The name of the Category Item you wish to find</param>
        /// <returns>Data row containing Category Items data matching the name</returns>
        public DataRow Find(string name)
        {
            // the selected row
            DataRow selectedRow = null;

			// A null or empty name returns null at once, without loading a table.
			if (!string.IsNullOrEmpty(name))
			{
				// check the data table
				if (this.currentDataTable == null || (this.currentDataTable.Columns.Count == 0 && this.currentDataTable.Rows.Count == 0))
				{
					// load the data table
					this.currentDataTable = this.Load();
				}

				// new handler object
				easyWebsitesSystemUserDAO_Handler theHandler = new easyWebsitesSystemUserDAO_Handler();

				// find the row
				selectedRow = theHandler.Find(this.currentDataTable, name, FIELD_CATEGORYITEMNAME);

				// release the object
				theHandler = null;
            }
            // return the row
            return selectedRow;
        }
			
        /// <summary>
        /// Finds the Category Items data row by name
        /// </summary>
        /// <param name="dataTable">The data table of Category Items to search</param>
        /// <param name="categoryid">The categoryid of the Category Item you wish to find</param>
        /// <param name="name">The name of the Category Item you wish to find</param>
        /// <returns>Data row containing Category Items data matching the name</returns>
        public DataRow Find(DataTable dataTable, int categoryid, string name)
        {
            // set data table
            this.currentDataTable = dataTable;

            // find table
            DataRow foundRow = this.Find(categoryid, name);

            // Returns null when no row in the table has the name.
            return foundRow;
        }
		
        /// <summary>
        /// Finds the Category Items data row by name
        /// </summary>
        /// <param name="categoryid">The categoryid of the Category Item you wish to find</param>
        /// <param name="name">The name of the Category Item you wish to find</param>
        /// <returns>Data row containing Category Items data matching the name</returns>
        public DataRow Find(int categoryid, string name)
        {
            // the selected row
            DataRow selectedRow = null;

            // check the data table
            if (this.currentDataTable == null || (this.currentDataTable.Columns.Count == 0 && this.currentDataTable.Rows.Count == 0))
            {
                // load the data table
                this.currentDataTable = this.LoadByCategory(categoryid);
            }

			// find the existing row within the category
			if (!string.IsNullOrEmpty(name) && this.currentDataTable != null)
			{
				string categoryCriteria = "Convert(" + this.FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = " + categoryid;
				DataRow[] categoryRows = this.currentDataTable.Select(categoryCriteria);

				// the category is not in the loaded table, so load it
				if (categoryRows.Length == 0)
				{
					this.currentDataTable = this.LoadByCategory(categoryid);
					categoryRows = (this.currentDataTable != null) ? this.currentDataTable.Select(categoryCriteria) : new DataRow[0];
				}

				if (categoryRows.Length > 0)
				{
					DataTable categoryTable = this.currentDataTable.Clone();
					foreach (DataRow categoryRow in categoryRows)
					{
						categoryTable.ImportRow(categoryRow);
					}

					// new handler object
					easyWebsitesSystemUserDAO_Handler theHandler = new easyWebsitesSystemUserDAO_Handler();

					// find the row by name among the category rows
					DataRow copiedRow = theHandler.Find(categoryTable, name, FIELD_CATEGORYITEMNAME);

					// release the object
					theHandler = null;

					// return the matching row of the current table
					if (copiedRow != null)
					{
						selectedRow = this.Find(Convert.ToInt32(copiedRow[FIELD_CATEGORYITEMID]));
					}
				}
			}

            // return the row
            return selectedRow;
        }
			
        /// <summary>
        /// Finds the Category Items data row by whether they are deleted or not
        /// </summary>
        /// <param name="dataTable">The data table of Category Items to search</param>
        /// <param name="isDeleted">Whether or not the categories have been deleted</param>
        /// <returns>Data rows containing Category Items data matching whether they are deleted or not</returns>
        public DataRow[] Find(DataTable dataTable, bool isDeleted)
        {
            // set data table
            this.currentDataTable = dataTable;

            // find table
            DataRow[] foundRows = this.Find(isDeleted);

            // Returns an empty array, not null, when nothing matches.
            return foundRows;
        }
		
        /// <summary>
        /// Finds the Category Items data row by whether they are deleted or not
        /// </summary>
        /// <param name="isDeleted">Whether or not the categories have been deleted</param>
        /// <returns>Data rows containing Category Items data matching whether they are deleted or not</returns>
        public DataRow[] Find(bool isDeleted)
        {
            // check the data table
            if (this.currentDataTable == null || (this.currentDataTable.Columns.Count == 0 && this.currentDataTable.Rows.Count == 0))
            {
                // load the data table
                this.currentDataTable = this.Load();
            }

            // selection criteria
            string criteria = "Convert(" + this.FIELD_CATEGORYITEMISDELETED + ", 'System.Boolean') = " + isDeleted;

            // selected rows
            DataRow[] theRows = this.currentDataTable.Select(criteria);

            // return the row
            return theRows;
        }
			
        // add
        /// <summary>
        /// Adds the Category Items to the data table
        /// </summary>
        /// <param name="dataTable">The data table of Category Items to save</param>
        /// <param name="categoryid">The category id of the Category Item</param>
        /// <param name="name">The name of the Category Item</param>
        /// <param name="description">The description of the Category Item</param>
        /// <param name="parentid">The parent id of the Category Item</param>
        /// <param name="lastupdated">The lastupdated of the Category Item</param>
        /// <param name="imagefilename">The image file name of the Category Item</param>
        /// <param name="embeddedimage">The embedded image of the Category Item</param>
        /// <returns>Status of the save operation</returns>
        public Boolean Add(DataTable dataTable, int categoryid, string name, string description, int parentid, DateTime lastupdated, string imagefilename, string embeddedimage)
        {
            // save status
            Boolean result = false;

            // set data table
            this.currentDataTable = dataTable;

            // add 
            result = this.Add(categoryid, name, description, parentid, lastupdated, imagefilename, embeddedimage);

            // return the status of save operation
            return result;
        }

        /// <summary>
        /// Adds the Category Items to the data table
        /// </summary>
        /// <param name="categoryid">The category id of the Category Item</param>
        /// <param name="name">The name of the Category Item</param>
        /// <param name="description">The description of the Category Item</param>
        /// <param name="parentid">The parent id of the Category Item</param>
        /// <param name="lastupdated">The lastupdated of the Category Item</param>
        /// <param name="imagefilename">The image file name of the Category Item</param>
        /// <param name="embeddedimage">The embedded image of the Category Item</param>
        /// <returns>Status of the save operation</returns>
        public Boolean Add(int categoryid, string name, string description, int parentid, DateTime lastupdated, string imagefilename, string embeddedimage)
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
            newRow[FIELD_CATEGORYITEMID] = this.GetNextID();  
            // categoryid is not checked against the category table here.
            newRow[FIELD_CATEGORYITEMCATEGORYID] = categoryid;
            newRow[FIELD_CATEGORYITEMNAME] = name;          
            newRow[FIELD_CATEGORYITEMDESCRIPTION] = description;
            newRow[FIELD_CATEGORYITEMPARENTID] = parentid;
            newRow[FIELD_CATEGORYITEMLASTUPDATED] = lastupdated;
            newRow[FIELD_CATEGORYITEMIMAGEFILENAME] = imagefilename;
            newRow[FIELD_CATEGORYITEMEMBEDDEDIMAGE] = embeddedimage;
            // New items always start as not deleted.
            newRow[FIELD_CATEGORYITEMISDELETED] = false;     
            
            // A failed add, such as a duplicate key, returns false and leaves the table without
            // the row.
            try
            {
                // add the row to data table
                this.currentDataTable.Rows.Add(newRow); 

                // set the successfull status
                isSet = true;
            }
            catch (Exception e)
            {
                // The message is kept in a local only; it is not logged or returned.
                string errorMessage =  e.Message;
                // set the fail status
                isSet = false;
            }

            // return save result
            return isSet;
        }

        /// <summary>
        /// Changes the Category Items in the data table
        /// </summary>
        /// <param name="dataTable">The data table of Category Items to save</param>
        /// <param name="id">The id of the Category Item</param>
        /// <param name="categoryid">The category id of the Category Item</param>
        /// <param name="name">The name of the Category Item</param>
        /// <param name="description">The description of the Category Item</param>
        /// <param name="parentid">The parent id of the Category Item</param>
        /// <param name="lastupdated">The lastupdated of the Category Item</param>
        /// <param name="imagefilename">The image file name of the Category Item</param>
        /// <param name="embeddedimage">The embedded image of the Category Item</param>
        /// <returns>Status of the save operation</returns>
        public Boolean Change(DataTable dataTable, int id, int categoryid, string name, string description, int parentid, DateTime lastupdated, string imagefilename, string embeddedimage)
        {
            // save status
            Boolean result = false;

            // set data table
            this.currentDataTable = dataTable;

            // change 
            result = this.Change(id, categoryid, name, description, parentid, lastupdated, imagefilename, embeddedimage);

            // return the status of save operation
            return result;
        }

        /// <summary>
        /// Changes the Category Items in the data table
        /// </summary>
        /// <param name="id">The id of the Category Item</param>
        /// <param name="categoryid">The category id of the Category Item</param>
        /// <param name="name">The name of the Category Item</param>
        /// <param name="description">The description of the Category Item</param>
        /// <param name="parentid">The parent id of the Category Item</param>
        /// <param name="lastupdated">The lastupdated of the Category Item</param>
        /// <param name="imagefilename">The image file name of the Category Item</param>
        /// <param name="embeddedimage">The embedded image of the Category Item</param>
        /// <returns>Status of the save operation</returns>
        public Boolean Change(int id, int categoryid, string name, string description, int parentid, DateTime lastupdated, string imagefilename, string embeddedimage)
        {
            // save status
            Boolean result = false;

            // find the existing data row
            DataRow existingRow = this.Find(id);

            // If the ID is not found nothing is changed and the result stays false.
            if (existingRow != null)
            {
				// new handler object
				easyWebsitesSystemUserDAO_Handler theHandler = new easyWebsitesSystemUserDAO_Handler();
							
				// Unlike Categories.Change, the ID is not written; the chain starts with the
				// category ID.
				result = theHandler.SetField(this.currentDataTable, existingRow, FIELD_CATEGORYITEMCATEGORYID, categoryid);
					
				// Each field is written only if all earlier ones succeeded; a failure part way
				// leaves earlier fields changed.
				if (result != false)
				{
					result = theHandler.SetField(this.currentDataTable, existingRow, FIELD_CATEGORYITEMNAME, name);
				}

				if (result != false)
				{
					result = theHandler.SetField(this.currentDataTable, existingRow, FIELD_CATEGORYITEMDESCRIPTION, description);
				}
				
				if (result != false)
				{
					result = theHandler.SetField(this.currentDataTable, existingRow, FIELD_CATEGORYITEMPARENTID, parentid);
				}
				
				if (result != false)
				{
					result = theHandler.SetField(this.currentDataTable, existingRow, FIELD_CATEGORYITEMLASTUPDATED, lastupdated);
				}
				
				if (result != false)
				{
					result = theHandler.SetField(this.currentDataTable, existingRow, FIELD_CATEGORYITEMIMAGEFILENAME, imagefilename);
				}

				if (result != false)
				{
					result = theHandler.SetField(this.currentDataTable, existingRow, FIELD_CATEGORYITEMEMBEDDEDIMAGE, embeddedimage);
				}

				// release the object
				theHandler = null;
            }

            // return the status of save operation
            return result;
        }

        // remove
        /// <summary>
        /// Removes the Category Items from the data table
        /// </summary>
        /// <param name="dataTable">The data table of Category Items to save</param>
        /// <param name="id">The id of the Category Item</param>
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
        /// Removes the Category Items from the data table
        /// </summary>
        /// <param name="id">The id of the Category Item</param>
        /// <returns>Status of the save operation</returns>
        public Boolean Remove(int id)
        {
            // delete status
            Boolean result = false;

            // find the existing data row
            DataRow existingRow = this.Find(id);

            // This is a soft delete: the row stays with CATEGORYITEMISDELETED true, so it still
            // turns up in lookups by ID.
            if (existingRow != null)
            {
				// new handler object
				easyWebsitesSystemUserDAO_Handler theHandler = new easyWebsitesSystemUserDAO_Handler();
							
				result = theHandler.SetField(this.currentDataTable, existingRow, FIELD_CATEGORYITEMISDELETED, true);

				// release the object
				theHandler = null;
            }

            // return the status of deleted operation
            return result;
        }

        /// <summary>
        /// Removes the Category Items from the data table
        /// </summary>
        /// <param name="dataTable">The data table of Category Items to save</param>
        /// <param name="name">The name of the Category Item</param>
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
        /// Removes the Category Items from the data table
        /// </summary>
        /// <param name="name">The name of the Category Item</param>
        /// <returns>Status of the save operation</returns>
        public Boolean Remove(string name)
        {
            // delete status
            Boolean result = false;

            // find the existing data row
            DataRow existingRow = this.Find(name);

            // The name lookup returns null for a null or empty name, so nothing is removed then.
            if (existingRow != null)
            {
				// new handler object
				easyWebsitesSystemUserDAO_Handler theHandler = new easyWebsitesSystemUserDAO_Handler();
							
				result = theHandler.SetField(this.currentDataTable, existingRow, FIELD_CATEGORYITEMISDELETED, true);

				// release the object
				theHandler = null;
            }

            // return the status of deleted operation
            return result;
        }

        // misc
        /// <summary>
        /// Gets the next available ID in the Category Items table
        /// </summary>
        /// <returns>The next available ID in the Category Items table</returns>
        public int GetNextID()
        {
			// check if already set
			if (this.nextID == 0)
			{
				// new handler
				easyWebsitesSystemUserDAO_Handler theHandler = new easyWebsitesSystemUserDAO_Handler();
				
				// get the current highest id
				this.nextID = theHandler.GetCurrentHighestID(this.currentDataTable, this.FIELD_CATEGORYITEMID);
				
				// release the handler
				theHandler = null;
            }
			
			// make a new object
			UserCategoryItems theObject = new UserCategoryItems();

			// get the next id value
			this.nextID = theObject.GetNextID(this.nextID);

			// release the object
			theObject = null;

			// return the next id
			return this.nextID;
        }

        #endregion
    }
}
