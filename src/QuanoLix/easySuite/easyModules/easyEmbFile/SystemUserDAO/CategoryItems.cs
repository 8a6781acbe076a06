using System;
using System.Linq;
using System.Data;
using System.Data.OleDb;

using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO
{
    /// <summary>
    /// Data access for category items. Each load merges the system table with the user's own rows
    /// and leaves the result in currentDataTable, which the Find, Add, Change and Remove overloads
    /// then work on. Overloads that take a DataTable replace currentDataTable first, so later calls
    /// without a table use that one.
    /// </summary>
    public class CategoryItems
    {
        // Column Definitions
        /// <summary>
        /// This field provides the name of the SQL Table
        /// </summary>
        public readonly string TABLE_NAME = "CATEGORYITEM";
        public readonly string PLURAL_TABLE_NAME = "CATEGORYITEMS";
        public readonly string CATEGORY_TABLE_NAME = "CATEGORY";

        public readonly string FIELD_CATEGORYITEMID = "CATEGORYITEMID";
        public readonly string FIELD_CATEGORYITEMCATEGORYID = "CATEGORYITEMCATEGORYID";
        public readonly string FIELD_CATEGORYNAME = "CATEGORYNAME";
        public readonly string FIELD_CATEGORYITEMNAME = "CATEGORYITEMNAME";
        public readonly string FIELD_CATEGORYITEMDESCRIPTION = "CATEGORYITEMDESCRIPTION";
        public readonly string FIELD_CATEGORYITEMPARENTID = "CATEGORYITEMPARENTID";
        public readonly string FIELD_CATEGORYITEMLASTUPDATED = "CATEGORYITEMLASTUPDATED";
        public readonly string FIELD_CATEGORYITEMIMAGEFILENAME = "CATEGORYITEMIMAGEFILENAME";
        public readonly string FIELD_CATEGORYITEMEMBEDDEDIMAGE = "CATEGORYITEMEMBEDDEDIMAGE";
        public readonly string FIELD_CATEGORYITEMISDELETED = "CATEGORYITEMISDELETED";

        public readonly string FIELD_CATEGORYID = "CATEGORYID";

        public readonly string SP_SELECT = "CATEGORYITEM_SELECT";
        public readonly string SP_SELECT_ALL = "CATEGORYITEM_SELECT_ALL";
        public readonly string SP_SELECT_BYNAME = "CATEGORYITEM_SELECT_BYNAME";
        public readonly string SP_SELECT_BYCATEGORY = "CATEGORYITEM_SELECT_BYCATEGORY";
        public readonly string SP_SELECT_BYCATEGORYANDNAME = "CATEGORYITEM_SELECT_BYCATEGORYANDNAME";
        public readonly string SP_INSERT = "CATEGORYITEM_INSERT";
        public readonly string SP_UPDATE = "CATEGORYITEM_UPDATE";
        public readonly string SP_DELETE = "CATEGORYITEM_DELETE";

        public readonly int CATEGORYITEMID_INDEX = 0;
        public readonly int CATEGORYITEMCATEGORYID_INDEX = 1;
        public readonly int CATEGORYITEMNAME_INDEX = 2;
        public readonly int CATEGORYITEMDESCRIPTION_INDEX = 3;
        public readonly int CATEGORYITEMPARENTID_INDEX = 4;
        public readonly int CATEGORYITEMLASTUPDATED_INDEX = 5;
        public readonly int CATEGORYITEMIMAGEFILENAME_INDEX = 6;
        public readonly int CATEGORYITEMEMBEDDEDIMAGE_INDEX = 7;
        public readonly int CATEGORYITEMISDELETED_INDEX = 8;

        /// <summary>
        /// Index 9 has no matching FIELD_ constant here. The change code is only known by this
        /// index and its parameter name.
        /// </summary>
        public readonly int CATEGORYITEMCHANGECODE_INDEX = 9;

        public readonly string CATEGORYITEMID_PARAMETERNAME = "@CategoryItemID";
        public readonly string CATEGORYITEMCATEGORYID_PARAMETERNAME = "@CategoryItemCategoryID";
        public readonly string CATEGORYITEMNAME_PARAMETERNAME = "@CategoryItemName";
        public readonly string CATEGORYITEMDESCRIPTION_PARAMETERNAME = "@CategoryItemDescription";
        public readonly string CATEGORYITEMPARENTID_PARAMETERNAME = "@CategoryItemparentID";
        public readonly string CATEGORYITEMLASTUPDATED_PARAMETERNAME = "@CategoryItemLastUpdated";
        public readonly string CATEGORYITEMIMAGEFILENAME_PARAMETERNAME = "@CategoryItemImageFileName";
        public readonly string CATEGORYITEMEMBEDDEDIMAGE_PARAMETERNAME = "@CategoryItemEmbeddedImage";
        public readonly string CATEGORYITEMISDELETED_PARAMETERNAME = "@CategoryItemIsDeleted";

        public readonly string CATEGORYITEMCHANGECODE_PARAMETERNAME = "@CategoryItemChangeCode";

        public DataTable currentDataTable;
        public DataTable userDataTable;

        /// <summary>
        /// Zero means no ID has been handed out yet. The first GetNextID call seeds the counter
        /// from the highest ID in currentDataTable, and later calls carry on from the cached value.
        /// </summary>
        private int nextID = 0;

        public CategoryItems()
        {

        }

        // Read Functions
        /// <summary>
        /// Loads a Data Table of Category Items
        /// </summary>
        public DataTable Load()
        {
            easyEmbFileSystemUserDAO_Handler dbHandler = new easyEmbFileSystemUserDAO_Handler();

            // Passing null for the parameters selects every system row.
            DataTable localDataTable = dbHandler.GetSystemDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            if (localDataTable != null)
            {
                UserCategoryItems userCategoryItems = new UserCategoryItems();
                // The user's rows are merged in before the table is named and stored. Load may
                // hand back a different table, so the return value replaces localDataTable.
                localDataTable = userCategoryItems.Load(localDataTable);
                localDataTable.TableName = TABLE_NAME;
                currentDataTable = localDataTable;
                // AcceptChanges marks the merged rows as unchanged. Without it, Save would see
                // every loaded row as newly added.
                currentDataTable.AcceptChanges();
                userCategoryItems = null;
            }

            dbHandler = null;

            return localDataTable;
        }

        /// <summary>
        /// Loads a single Category Item by its ID Number
        /// </summary>
        /// <param name="id">The ID Number of the Category Item</param>
        /// <returns>A Data Table containing the retrieved Category Item</returns>
        public DataTable Load(int id)
        {
            easyEmbFileSystemUserDAO_Handler dbHandler = new easyEmbFileSystemUserDAO_Handler();

            // Create Parameters
            OleDbParameter[] queryParameters = new OleDbParameter[1];
            OleDbParameter idParameter = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, id);
            // CATEGORYITEMID_INDEX is 0, so this fills the single slot of the one-element array.
            // The same index is reused for the name and category parameters below.
            queryParameters[CATEGORYITEMID_INDEX] = idParameter;

            DataTable localDataTable = dbHandler.GetSystemDataTable(SP_SELECT, queryParameters, TABLE_NAME);

            if (localDataTable != null)
            {
                UserCategoryItems userCategoryItems = new UserCategoryItems();
                localDataTable = userCategoryItems.Load(localDataTable, id);
                localDataTable.TableName = TABLE_NAME;
                currentDataTable = localDataTable;
                currentDataTable.AcceptChanges();
                userCategoryItems = null;
            }

            dbHandler = null;

            return localDataTable;
        }

        /// <summary>
        /// Loads a single Category Item by its Name
        /// </summary>
        /// <param name="name">The Name of the Category Item</param>
        /// <returns>A Data Table containing the retrieved Category Item</returns>
        public DataTable Load(string name)
        {
            easyEmbFileSystemUserDAO_Handler dbHandler = new easyEmbFileSystemUserDAO_Handler();

            CommonFormatFunctions commonFormat = new CommonFormatFunctions();

            // Create Parameters
            OleDbParameter[] queryParameters = new OleDbParameter[1];
            // The name is formatted the same way Add stores it, so the stored-procedure match sees
            // the saved form. The user merge on the next lines is given the raw name.
            OleDbParameter nameParameter = new OleDbParameter(CATEGORYITEMNAME_PARAMETERNAME, commonFormat.FormatStringForSave(name));

            queryParameters[CATEGORYITEMID_INDEX] = nameParameter;

            DataTable localDataTable = dbHandler.GetSystemDataTable(SP_SELECT_BYNAME, queryParameters, TABLE_NAME);

            if (localDataTable != null)
            {
                UserCategoryItems userCategoryItems = new UserCategoryItems();
                localDataTable = userCategoryItems.Load(localDataTable, name);
                localDataTable.TableName = TABLE_NAME;
                currentDataTable = localDataTable;
                currentDataTable.AcceptChanges();
                userCategoryItems = null;
            }

            dbHandler = null;
            commonFormat = null;

            return localDataTable;
        }

        /// <summary>
        /// Loads the Category Items of a Category
        /// </summary>
        /// <param name="categoryid">The Category ID</param>
        /// <returns>A Data Table containing the Category Items</returns>
        public DataTable LoadByCategory(int categoryid)
        {
            easyEmbFileSystemUserDAO_Handler dbHandler = new easyEmbFileSystemUserDAO_Handler();

            // Create Parameters
            OleDbParameter[] queryParameters = new OleDbParameter[1];
            OleDbParameter CategoryIDParameter = new OleDbParameter(CATEGORYITEMCATEGORYID_PARAMETERNAME, categoryid);

            queryParameters[CATEGORYITEMID_INDEX] = CategoryIDParameter;

            DataTable localDataTable = dbHandler.GetSystemDataTable(SP_SELECT_BYCATEGORY, queryParameters, TABLE_NAME);

            if (localDataTable != null)
            {
                UserCategoryItems userCategoryItems = new UserCategoryItems();
                localDataTable = userCategoryItems.LoadByCategory(localDataTable, categoryid);
                localDataTable.TableName = TABLE_NAME;
                currentDataTable = localDataTable;
                currentDataTable.AcceptChanges();
                userCategoryItems = null;
            }

            dbHandler = null;

            return localDataTable;
        }
        
        // Write Functions
        public bool Save()
        {
            bool saved = false;

            UserCategoryItems userCategoryItems = new UserCategoryItems();

            saved = userCategoryItems.Save(currentDataTable, userDataTable);

            currentDataTable = userCategoryItems.currentDataTable;
            userDataTable = userCategoryItems.userDataTable;
            userCategoryItems = null;

            return saved;
        }

        public bool Save(DataTable dataTable) 
        {
            bool saved = false;

            currentDataTable = dataTable;

            saved = Save();

            return saved;
        }

        /// <summary>
        /// Both tables are replaced before saving. A null userdatatable is passed on to the save as
        /// it is.
        /// </summary>
        public bool Save(DataTable dataTable, DataTable userdatatable) 
        {
            bool saved = false;

            currentDataTable = dataTable;
            userDataTable = userdatatable;

            saved = Save();

            return saved;
        }

        // Query Functions
        /// <summary>
        /// Finds a Category Item by its ID Number
        /// </summary>
        /// <param name="id">The ID Number of the Category Item</param>
        /// <returns>A Data Row containing the Category Item</returns>
        public DataRow Find(DataTable dataTable, int id)
        {
            currentDataTable = dataTable;

            DataRow foundRow = Find(id);

            return foundRow;
        }

        /// <summary>
        /// Finds a Category Item by its ID Number
        /// </summary>
        /// <param name="id">The ID Number of the Category Item</param>
        /// <returns>A Data Row containing the Category Item</returns>
        public DataRow Find(int id)
        {
            DataRow foundRow = null;

            // A null table, or one with neither columns nor rows, counts as "not loaded" and
            // triggers a database load. A loaded table with columns but no rows is searched as it
            // is and does not reload.
            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                // This loads only the requested ID and replaces currentDataTable. Later finds that
                // do not pass a table then search just this one-row result.
                currentDataTable = Load(id);
            }

            // The ID column is converted because the merged table may not hold it as Int32. Only
            // the first match is returned, so duplicate IDs resolve to whichever row comes first.
            DataRow[] foundRows = currentDataTable.Select("Convert(" + FIELD_CATEGORYITEMID + ", 'System.Int32') = " + id);

            if (foundRows != null)
            {
                if (foundRows.Length > 0)
                {
                    foundRow = foundRows[0];
                }
            }
            return foundRow;
        }

        /// <summary>
        /// Finds a Category Item by its Name
        /// </summary>
        /// <param name="name">The Name of the Category Item</param>
        /// <returns>A Data Row containing the Category Item</returns>
        public DataRow Find(DataTable dataTable, string name)
        {
            currentDataTable = dataTable;

            DataRow foundRow = Find(name);

            return foundRow;
        }

        /// <summary>
        /// Finds a Category Item by its Name
        /// </summary>
        /// <param name="name">The Name of the Category Item</param>
        /// <returns>A Data Row containing the Category Item</returns>
        public DataRow Find(string name)
        {
            DataRow foundRow = null;

            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = Load(name);
            }

            easyEmbFileSystemUserDAO_Handler dbHandler = new easyEmbFileSystemUserDAO_Handler();
            // The name match is done by the handler on FIELD_CATEGORYITEMNAME. Deleted rows are
            // not filtered here; the overload that takes isDeleted does that.
            foundRow = dbHandler.Find(currentDataTable, name, FIELD_CATEGORYITEMNAME);
            dbHandler = null;

            return foundRow;
        }

        /// <summary>
        /// Finds a Category Item by its Name
        /// </summary>
        /// <param name="name">The Name of the Category Item</param>
        /// <returns>A Data Row containing the Category Item</returns>
        public DataRow Find(string name, bool isDeleted)
        {
            DataRow foundRow = null;

            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = Load(name);
            }

            easyEmbFileSystemUserDAO_Handler dbHandler = new easyEmbFileSystemUserDAO_Handler();
            foundRow = dbHandler.Find(currentDataTable, name, FIELD_CATEGORYITEMNAME, isDeleted, FIELD_CATEGORYITEMISDELETED);
            dbHandler = null;

            return foundRow;
        }

        /// <summary>
        /// Finds a Category Item by its Name.
        /// </summary>
        /// <param name="categoryid">The ID number of the category being queried.</param>
        /// <param name="name">The Name of the Category Item</param>
        /// <returns>A Data Row containing the Category Item</returns>
        public DataRow Find(DataTable dataTable, int categoryid, string name)
        {
            currentDataTable = dataTable;

            DataRow foundRow = Find(categoryid, name);

            return foundRow;
        }

        /// <summary>
        /// Finds a Category Item by its Name
        /// </summary>
        /// <param name="categoryid">The ID number of the category being queried.</param>
        /// <param name="name">The Name of the Category Item</param>
        /// <returns>A Data Row containing the Category Item</returns>
        public DataRow Find(int categoryid, string name)
        {
            DataRow foundRow = null;

            // The table is loaded by category only when nothing is loaded yet. Otherwise the name
            // search runs over the current table's rows of this category.
            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = LoadByCategory(categoryid);
            }

            DataTable categoryTable = currentDataTable.Clone();
            foreach (DataRow categoryRow in currentDataTable.Select("Convert(" + FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = " + categoryid))
            {
                categoryTable.ImportRow(categoryRow);
            }
            easyEmbFileSystemUserDAO_Handler dbHandler = new easyEmbFileSystemUserDAO_Handler();
            foundRow = dbHandler.Find(categoryTable, name, FIELD_CATEGORYITEMNAME);
            dbHandler = null;

            // The row of the current table is returned, not its copy.
            if (foundRow != null)
            {
                foundRow = Find(Convert.ToInt32(foundRow[FIELD_CATEGORYITEMID]));
            }

            return foundRow;
        }

        /// <summary>
        /// Finds a Category Item by its Parent ID and Name.
        /// </summary>
        /// <param name="categoryid">The ID number of the category being queried.</param>
        /// <param name="categoryItemParentID">The ID number of the Category Item's Parent ID.</param>
        /// <param name="name">The Name of the Category Item</param>
        /// <returns>A Data Row containing the Category Item</returns>
        public DataRow FindByParent(DataTable dataTable, int categoryid, int categoryItemParentID, string name)
        {
            currentDataTable = dataTable;

            DataRow foundRow = FindByParent(categoryid, categoryItemParentID, name);

            return foundRow;
        }

        /// <summary>
        /// Finds a Category Item by its Parent ID and Name
        /// </summary>
        /// <param name="categoryid">The ID number of the category being queried.</param>
        /// <param name="categoryItemParentID">The ID number of the Category Item's Parent ID.</param>
        /// <param name="name">The Name of the Category Item</param>
        /// <returns>A Data Row containing the Category Item</returns>
        public DataRow FindByParent(int categoryid, int categoryItemParentID, string name)
        {
            DataRow foundRow = null;

            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = LoadByCategory(categoryid);
            }

            foundRow = FindByParent(categoryItemParentID, name);

            return foundRow;
        }

        /// <summary>
        /// Finds a Category Item by its Parent ID and Name.
        /// </summary>
        /// <param name="categoryItemParentID">The ID number of the Category Item's Parent ID.</param>
        /// <param name="name">The Name of the Category Item</param>
        /// <returns>A Data Row containing the Category Item</returns>
        public DataRow FindByParent(DataTable dataTable, int categoryItemParentID, string name)
        {
            currentDataTable = dataTable;

            DataRow foundRow = FindByParent(categoryItemParentID, name);

            return foundRow;
        }

        /// <summary>
        /// Finds a Category Item by its Parent ID and Name.
        /// </summary>
        /// <param name="categoryItemParentID">The ID number of the Category Item's Parent ID.</param>
        /// <param name="name">The Name of the Category Item</param>
        /// <returns>A Data Row containing the Category Item</returns>
        public DataRow FindByParent(int categoryItemParentID, string name)
        {
            DataRow foundRow = null;

            // A null or empty name returns null without loading anything.
            if (!String.IsNullOrEmpty(name))
            {
                CommonFormatFunctions commonFormat = new CommonFormatFunctions();

                string foundBydString = name;
                string foundByUserdString = name;

                if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
                {
                    // The table is loaded by the raw name. That load stores only rows matching
                    // that name, whatever their parent.
                    currentDataTable = Load(foundBydString);
                }

                string quoteString = "'";

                // Single quotes are doubled so the name can sit inside the quoted Select
                // expression. For example, O'Brien becomes O''Brien.
                if (foundBydString.Contains(quoteString))
                {
                    foundBydString = foundBydString.Replace(quoteString, quoteString + quoteString);
                }

                // A table without the name column, such as a failed or empty load, gives null
                // instead of a Select error.
                if (currentDataTable != null && currentDataTable.Columns.Contains(FIELD_CATEGORYITEMNAME))
                {
                    DataRow[] foundRows = currentDataTable.Select(FIELD_CATEGORYITEMNAME + " = '" + foundBydString + "' AND Convert(" + FIELD_CATEGORYITEMPARENTID + ", 'System.Int32') = " + categoryItemParentID);
                    if (foundRows != null)
                    {
                        if (foundRows.Length > 0)
                        {
                            foundRow = foundRows[0];
                        }
                        else
                        {
                            // If the raw name does not match, a second search uses the saved
                            // format that Add and Load(string) store. The result is inserted
                            // without the quote doubling done above, so a quote left in that
                            // string breaks the expression.
                            foundByUserdString = commonFormat.FormatStringForSave(name);
                            foundRows = currentDataTable.Select(FIELD_CATEGORYITEMNAME + " = '" + foundByUserdString + "' AND Convert(" + FIELD_CATEGORYITEMPARENTID + ", 'System.Int32') = " + categoryItemParentID);
                            if (foundRows != null)
                            {
                                if (foundRows.Length > 0)
                                {
                                    foundRow = foundRows[0];
                                }
                            }
                        }
                    }
                    else
                    {
                        foundByUserdString = commonFormat.FormatStringForSave(name);
                        foundRows = currentDataTable.Select(FIELD_CATEGORYITEMNAME + " = '" + foundByUserdString + "' AND Convert(" + FIELD_CATEGORYITEMPARENTID + ", 'System.Int32') = " + categoryItemParentID);
                        if (foundRows != null)
                        {
                            if (foundRows.Length > 0)
                            {
                                foundRow = foundRows[0];
                            }
                        }
                    }
                }
                commonFormat = null;
            }
            return foundRow;
        }

        /// <summary>
        /// Finds Category Items by their deleted flag
        /// </summary>
        /// <param name="isDeleted">The deleted flag of the Category Items</param>
        /// <returns>The Data Rows containing the Category Items</returns>
        public DataRow[] Find(DataTable dataTable, bool isDeleted)
        {
            currentDataTable = dataTable;

            DataRow[] foundRows = Find(isDeleted);

            return foundRows;
        }

        /// <summary>
        /// Finds Category Items by their deleted flag
        /// </summary>
        /// <param name="isDeleted">The deleted flag of the Category Items</param>
        /// <returns>The Data Rows containing the Category Items</returns>
        public DataRow[] Find(bool isDeleted)
        {
            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = Load();
            }

            // bool.ToString gives True or False, which the DataTable expression parser reads as
            // boolean literals. Convert is used so a stored 0 or 1 value compares too.
            string query = "Convert(" + FIELD_CATEGORYITEMISDELETED + ", 'System.Boolean') = " + isDeleted;
            DataRow[] foundItems = currentDataTable.Select(query);

            return foundItems;
        }

        /// <summary>
        /// Adds a Category Item
        /// </summary>
        /// <param name="dataTable">The Data Table of Items</param>
        /// <param name="categoryid">The Category ID</param>
        /// <param name="name">The Name of the Category Item</param>
        /// <param name="description">The Description of the Category Item</param>
        /// <param name="parentid">The Parent ID of the Category Item</param>
        /// <param name="lastupdated">The Last Updated date of the Category Item</param>
        /// <param name="imagefilename">The Image Filename</param>
        /// <param name="embeddedimage">The Embedded Image string.</param>
        /// <returns>A Boolean value if the Category Item has been added.</returns>
        public bool Add(DataTable dataTable, int categoryid, string name, string description, int parentid, DateTime lastupdated, string imagefilename, string embeddedimage)
        {
            bool added = false;

            currentDataTable = dataTable;

            added = Add(categoryid, name, description, parentid, lastupdated, imagefilename, embeddedimage);

            return added;
        }

        /// <summary>
        /// Adds a Category Item
        /// </summary>
        /// <param name="categoryid">The Category ID</param>
        /// <param name="name">The Name of the Category Item</param>
        /// <param name="description">The Description of the Category Item</param>
        /// <param name="parentid">The Parent ID of the Category Item</param>
        /// <param name="lastupdated">The Last Updated date of the Category Item</param>
        /// <param name="imagefilename">The Image Filename</param>
        /// <param name="embeddedimage">The Embedded Image string.</param>
        /// <returns>A Boolean value if the Category Item has been added.</returns>
        public bool Add(int categoryid, string name, string description, int parentid, DateTime lastupdated, string imagefilename, string embeddedimage)
        {
            // Returns false only when Rows.Add throws, for example on a constraint or type clash,
            // and the error is discarded. Nothing is saved to the database until Save is called.
            bool added = false;

            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = Load();
            }

            CommonFormatFunctions commonFormat = new CommonFormatFunctions();

            DataRow newrow = currentDataTable.NewRow();


            // The ID is allocated before the row is added. A failed add still uses up that ID in
            // the counter.
            newrow[FIELD_CATEGORYITEMID] = GetNextID();
            newrow[FIELD_CATEGORYITEMCATEGORYID] = categoryid;
            // Name and description are stored in the saved format so that name lookups, which
            // search in that format, can find them. The image file name and the embedded image are
            // stored unchanged.
            newrow[FIELD_CATEGORYITEMNAME] = commonFormat.FormatStringForSave(name);
            newrow[FIELD_CATEGORYITEMDESCRIPTION] = commonFormat.FormatStringForSave(description);
            newrow[FIELD_CATEGORYITEMPARENTID] = parentid;
            newrow[FIELD_CATEGORYITEMLASTUPDATED] = lastupdated;
            newrow[FIELD_CATEGORYITEMIMAGEFILENAME] = imagefilename;
            newrow[FIELD_CATEGORYITEMEMBEDDEDIMAGE] = embeddedimage;
            // New rows always start as not deleted. Remove only sets this flag, so a deleted row
            // stays in the table.
            newrow[FIELD_CATEGORYITEMISDELETED] = false;
            try
            {
                currentDataTable.Rows.Add(newrow);
                added = true;
            }
            catch (Exception ex)
            {
                string exMsg = ex.Message;
                added = false;
            }

            commonFormat = null;

            return added;
        }

        /// <summary>
        /// Changes a Category Item
        /// </summary>
        /// <param name="dataTable">The Data Table of Items</param>
        /// <param name="id">The Id of the Category Item</param>
        /// <param name="categoryid">The Category ID</param>
        /// <param name="name">The Name of the Category Item</param>
        /// <param name="description">The Description of the Category Item</param>
        /// <param name="parentid">The Parent ID of the Category Item</param>
        /// <param name="lastupdated">The Last Updated date of the Category Item</param>
        /// <param name="imagefilename">The Image Filename</param>
        /// <param name="embeddedimage">The Embedded Image string.</param>
        /// <returns>A Boolean value if the Category Item has been changed.</returns>
        public bool Change(DataTable dataTable, int id, int categoryid, string name, string description, int parentid, DateTime lastupdated, string imagefilename, string embeddedimage)
        {
            bool changed = false;

            currentDataTable = dataTable;

            changed = Change(id, categoryid, name, description, parentid, lastupdated, imagefilename, embeddedimage);

            return changed;
        }

        /// <summary>
        /// Changes a Category Item
        /// </summary>
        /// <param name="id">The Id of the Category Item</param>
        /// <param name="categoryid">The Category ID</param>
        /// <param name="name">The Name of the Category Item</param>
        /// <param name="description">The Description of the Category Item</param>
        /// <param name="parentid">The Parent ID of the Category Item</param>
        /// <param name="lastupdated">The Last Updated date of the Category Item</param>
        /// <param name="imagefilename">The Image Filename</param>
        /// <param name="embeddedimage">The Embedded Image string.</param>
        /// <returns>A Boolean value if the Category Item has been changed.</returns>
        public bool Change(int id, int categoryid, string name, string description, int parentid, DateTime lastupdated, string imagefilename, string embeddedimage)
        {
            bool changed = false;
            // An unknown ID returns false without touching any field.
            DataRow editRow = Find(id);
            if (editRow != null)
            {
                easyEmbFileSystemUserDAO_Handler dbHandler = new easyEmbFileSystemUserDAO_Handler();

                // Fields are set one by one and stop at the first one that fails. The fields set
                // before that keep their new values, so a false result can mean the row was only
                // partly updated. Unlike Add, the name and description are written without the
                // save formatting here.
                changed = dbHandler.SetField(currentDataTable, editRow, FIELD_CATEGORYITEMCATEGORYID, categoryid);
                if (changed)
                {
                    changed = dbHandler.SetField(currentDataTable, editRow, FIELD_CATEGORYITEMNAME, name);
                }
                if (changed)
                {
                    changed = dbHandler.SetField(currentDataTable, editRow, FIELD_CATEGORYITEMDESCRIPTION, description);
                }
                if (changed)
                {
                    changed = dbHandler.SetField(currentDataTable, editRow, FIELD_CATEGORYITEMPARENTID, parentid);
                }
                if (changed)
                {
                    changed = dbHandler.SetField(currentDataTable, editRow, FIELD_CATEGORYITEMLASTUPDATED, lastupdated);
                }
                if (changed)
                {
                    changed = dbHandler.SetField(currentDataTable, editRow, FIELD_CATEGORYITEMIMAGEFILENAME, imagefilename);
                }
                if (changed)
                {
                    changed = dbHandler.SetField(currentDataTable, editRow, FIELD_CATEGORYITEMEMBEDDEDIMAGE, embeddedimage);
                }
                dbHandler = null;
            }
            return changed;
        }

        /// <summary>
        /// Removes a Category Item
        /// </summary>
        /// <param name="dataTable">The Data Table of Items</param>
        /// <param name="id">The Id of the Category Item</param>
        /// <returns>A Boolean value if the Category Item has been removed.</returns>
        public bool Remove(DataTable dataTable, int id)
        {
            bool removed = false;

            currentDataTable = dataTable;

            removed = Remove(id);

            return removed;
        }

        /// <summary>
        /// Soft delete: the row stays in the table with the deleted flag set to true. Returns false
        /// if no row has this ID.
        /// </summary>
        public bool Remove(int id)
        {
            bool removed = false;
            DataRow editRow = Find(id);
            if (editRow != null)
            {
                easyEmbFileSystemUserDAO_Handler dbHandler = new easyEmbFileSystemUserDAO_Handler();
                removed = dbHandler.SetField(currentDataTable, editRow, FIELD_CATEGORYITEMISDELETED, true);
                dbHandler = null;
            }
            return removed;
        }

        /// <summary>
        /// Deletes a Category Item
        /// </summary>
        /// <param name="dataTable">The Data Table of Items</param>
        /// <param name="name">The Name of the Category Item to delete.</param>
        /// <returns>A Boolean value if the Category Item has been deleted.</returns>
        public bool Remove(DataTable dataTable, string name)
        {
            bool removed = false;

            currentDataTable = dataTable;

            removed = Remove(name);

            return removed;
        }

        public bool Remove(string name)
        {
            bool removed = false;
            // Matches by name the same way Find(string) does, so deleted rows can be matched again
            // and only the first match is flagged.
            DataRow editRow = Find(name);
            if (editRow != null)
            {
                easyEmbFileSystemUserDAO_Handler dbHandler = new easyEmbFileSystemUserDAO_Handler();
                removed = dbHandler.SetField(currentDataTable, editRow, FIELD_CATEGORYITEMISDELETED, true);
                dbHandler = null;
            }
            return removed;
        }

        /// <summary>
        /// Returns a new ID and stores it as the new counter value. The highest ID is read once, on
        /// the first call; rows added to the table afterwards by other means are not counted.
        /// </summary>
        public int GetNextID()
        {
            if (nextID == 0)
            {
                easyEmbFileSystemUserDAO_Handler dbHandler = new easyEmbFileSystemUserDAO_Handler();
                nextID = dbHandler.GetCurrentHighestID(currentDataTable, FIELD_CATEGORYITEMID);
                dbHandler = null;
            }

            UserCategoryItems userCategoryItems = new UserCategoryItems();
            // The user side turns the current counter into the next ID. Its result is kept, so
            // each call moves the counter forward.
            nextID = userCategoryItems.GetNextID(nextID);
            userCategoryItems = null;

            return nextID;
        }
    }
}
