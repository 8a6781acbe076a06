/*
 * Loads category items from the system database through the DAO handler and hands the result to
 * UserCategoryItems, whose returned table becomes the working table currentDataTable with its
 * changes accepted. Find, Add, Change and Remove then act on that in-memory table, and Save passes
 * it to UserCategoryItems. When the working table is null, or has neither columns nor rows, the
 * Find and Add methods load it on demand, by id, by category or in full depending on the overload.
 * Every overload that takes a DataTable first makes it the working table and then calls its
 * table-less twin.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO
{
    /// <summary>
    /// The items of the categories: the sewing pattern categories of the tree, the pattern sizes
    /// and the ratings' names. The shipped rows come from the system database and the user's rows
    /// are merged over them (UserCategoryItems). Works on one in-memory table, currentDataTable,
    /// which every Load and every overload that takes a DataTable replaces.
    /// </summary>
    public class CategoryItems
    {
        // variables
        public DataTable currentDataTable;

        // table names
        public readonly string TABLE_NAME = "CATEGORYITEM";
        public readonly string PLURAL_TABLE_NAME = "CATEGORYITEMS";
        public readonly string FIELD_CATEGORYITEMID = "CATEGORYITEMID";
        public readonly string FIELD_CATEGORYITEMCATEGORYID = "CATEGORYITEMCATEGORYID";
        public readonly string FIELD_CATEGORYITEMPARENTID = "CATEGORYITEMPARENTID";
        public readonly string FIELD_CATEGORYITEMNAME = "CATEGORYITEMNAME";
        public readonly string FIELD_CATEGORYITEMDESCRIPTION = "CATEGORYITEMDESCRIPTION";
        public readonly string FIELD_CATEGORYITEMIMAGEFILENAME = "CATEGORYITEMIMAGEFILENAME";
        public readonly string FIELD_CATEGORYITEMEMBEDDEDIMAGE = "CATEGORYITEMEMBEDDEDIMAGE";
        public readonly string FIELD_CATEGORYITEMLASTUPDATED = "CATEGORYITEMLASTUPDATED";
        public readonly string FIELD_CATEGORYITEMISDELETED = "CATEGORYITEMISDELETED";
        public readonly string FIELD_CATEGORYITEMCHANGECODE = "CHANGECODE";
        // from the self join on the parent item
        public readonly string FIELD_CATEGORYITEMPARENTNAME = "CATEGORYITEMPARENTNAME";

        // sp's
        public readonly string SP_SELECT = "CATEGORYITEM_SELECT";
        public readonly string SP_SELECT_ALL = "CATEGORYITEM_SELECT_ALL";
        public readonly string SP_SELECT_BYCATEGORY = "CATEGORYITEM_SELECT_BYCATEGORY";
        public readonly string SP_SELECT_BYMODULE = "CATEGORYITEM_SELECT_BYMODULE";

        // field indices
        public readonly int CATEGORYITEMID_INDEX = 0;

        // parameter names
        public readonly string CATEGORYITEMID_PARAMETERNAME = "@CategoryItemID";
        public readonly string CATEGORYITEMCATEGORYID_PARAMETERNAME = "@CategoryItemCategoryID";
        public readonly string MODULECATEGORYMODULEID_PARAMETERNAME = "@ModuleCategoryModuleID";

        /// <summary>
        /// Kept across calls as a lower bound: GetNextID starts from the larger of this and the
        /// working table's highest id, so the id it last returned still counts after rows are
        /// reloaded.
        /// </summary>
        private int nextID = 0;

        public CategoryItems()
        {
        }

        /// <summary>
        /// The given table is used as it stands; a null table, or one with neither columns nor
        /// rows, is still loaded on the first Find or Add.
        /// </summary>
        public CategoryItems(DataTable datatable)
        {
            currentDataTable = datatable;
        }

        #region Load

        /// <summary>
        /// Loads every category item, with the user's rows merged in.
        /// </summary>
        public DataTable Load()
        {
            easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();
            // With no parameters the procedure returns every item, shipped and deleted alike;
            // deleted rows are only flagged.
            DataTable queryTable = dbFunctions.GetSystemDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            // When the system query returns null, nothing is merged and the previous working table
            // is kept, but the null is still returned to the caller.
            if (queryTable != null)
            {
                UserCategoryItems userTable = new UserCategoryItems();
                // The table UserCategoryItems returns replaces the query table, so the working
                // table is the merged one and not the raw system rows.
                queryTable = userTable.Load(queryTable);
                SetCurrentDataTable(queryTable);
                userTable = null;
            }

            dbFunctions = null;
            return (queryTable);
        }

        /// <summary>
        /// Loads one category item by id.
        /// </summary>
        public DataTable Load(int id)
        {
            easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();

            OleDbParameter[] parameterArray = new OleDbParameter[1];
            // CATEGORYITEMID_INDEX is 0 and serves only as the slot of the single parameter in the
            // array; the same slot carries the category id and the module id in the loaders below.
            parameterArray[CATEGORYITEMID_INDEX] = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, id);
            DataTable queryTable = dbFunctions.GetSystemDataTable(SP_SELECT, parameterArray, TABLE_NAME);

            if (queryTable != null)
            {
                UserCategoryItems userTable = new UserCategoryItems();
                // The id is passed on as well, so only the user's row for this item is merged over
                // the system row.
                queryTable = userTable.Load(queryTable, id);
                SetCurrentDataTable(queryTable);
                userTable = null;
            }

            dbFunctions = null;
            return (queryTable);
        }

        /// <summary>
        /// Loads the items of one category.
        /// </summary>
        public DataTable LoadByCategory(int categoryID)
        {
            easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();

            OleDbParameter[] parameterArray = new OleDbParameter[1];
            parameterArray[CATEGORYITEMID_INDEX] = new OleDbParameter(CATEGORYITEMCATEGORYID_PARAMETERNAME, categoryID);
            DataTable queryTable = dbFunctions.GetSystemDataTable(SP_SELECT_BYCATEGORY, parameterArray, TABLE_NAME);

            if (queryTable != null)
            {
                UserCategoryItems userTable = new UserCategoryItems();
                queryTable = userTable.LoadByCategory(queryTable, categoryID);
                SetCurrentDataTable(queryTable);
                userTable = null;
            }

            dbFunctions = null;
            return (queryTable);
        }

        /// <summary>
        /// Loads the items of the categories linked to the module.
        /// </summary>
        public DataTable LoadByModule(int moduleID)
        {
            easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();

            OleDbParameter[] parameterArray = new OleDbParameter[1];
            parameterArray[CATEGORYITEMID_INDEX] = new OleDbParameter(MODULECATEGORYMODULEID_PARAMETERNAME, moduleID);
            DataTable queryTable = dbFunctions.GetSystemDataTable(SP_SELECT_BYMODULE, parameterArray, TABLE_NAME);

            if (queryTable != null)
            {
                // The user's items are those of the module's categories.
                System.Collections.Generic.List<int> categoryIDs = new System.Collections.Generic.List<int>();
                // Categories runs its own merged system and user load for the module's categories;
                // its ids pick which of the user's items belong to the module.
                Categories categories = new Categories();
                DataTable categoriesDataTable = categories.LoadByModule(moduleID);
                if (categoriesDataTable != null)
                {
                    foreach (DataRow categoryRow in categoriesDataTable.Rows)
                    {
                        // The value goes through its string form, so a category id column stored
                        // as any numeric type yields the same int.
                        categoryIDs.Add(Convert.ToInt32(categoryRow[categories.FIELD_CATEGORYID].ToString()));
                    }
                }
                categories = null;

                UserCategoryItems userTable = new UserCategoryItems();
                // When the categories cannot be loaded, the list is empty and the system rows are
                // passed on with no category ids.
                queryTable = userTable.LoadByCategories(queryTable, categoryIDs);
                SetCurrentDataTable(queryTable);
                userTable = null;
            }

            dbFunctions = null;
            return (queryTable);
        }

        /// <summary>
        /// Names the loaded table, keeps it as the working table and marks its rows unchanged, so
        /// only later edits are saved.
        /// </summary>
        private void SetCurrentDataTable(DataTable queryTable)
        {
            // The name is set again here because the table returned by the merge need not carry
            // TABLE_NAME.
            queryTable.TableName = TABLE_NAME;
            currentDataTable = queryTable;
            currentDataTable.AcceptChanges();
        }

        #endregion

        #region Save

        public bool Save()
        {
            bool success = false;
            UserCategoryItems userTable = new UserCategoryItems();
            // A null working table is passed on as it is; the result is whatever UserCategoryItems
            // reports.
            success = userTable.Save(currentDataTable);
            userTable = null;
            return (success);
        }

        public bool Save(DataTable dataTable)
        {
            currentDataTable = dataTable;
            return (Save());
        }

        #endregion

        #region Find

        public DataRow Find(DataTable dataTable, int id)
        {
            currentDataTable = dataTable;
            return (Find(id));
        }

        /// <summary>
        /// The first item with this id, or null. An empty working table is loaded by id first.
        /// </summary>
        public DataRow Find(int id)
        {
            DataRow datarow = null;

            // A table with columns but no rows is kept as it is; only a null or wholly blank table
            // triggers a load.
            if ((currentDataTable == null) ||
               ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
            {
                // Loading by id replaces the working table with one holding just this item, so
                // later Find(name) or Add calls on this instance see only that row.
                currentDataTable = Load(id);
            }

            // The column check keeps Select from throwing on a table without the id column; such a
            // table gives null.
            if (currentDataTable != null && currentDataTable.Columns.Contains(FIELD_CATEGORYITEMID))
            {
                // Convert makes the comparison numeric whatever the column type; for id 7 the
                // filter reads "Convert(CATEGORYITEMID, 'System.Int32') = 7".
                DataRow[] datarows = currentDataTable.Select("Convert(" + FIELD_CATEGORYITEMID + ", 'System.Int32') = " + id);
                if (datarows.Length > 0)
                {
                    datarow = datarows[0];
                }
            }

            return (datarow);
        }

        public DataRow Find(DataTable dataTable, string name)
        {
            currentDataTable = dataTable;
            return (Find(name));
        }

        /// <summary>
        /// The first item with this name, or null. An empty working table is loaded in full first.
        /// </summary>
        public DataRow Find(string name)
        {
            DataRow datarow = null;

            if ((currentDataTable == null) ||
               ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
            {
                currentDataTable = Load();
            }

            if (currentDataTable != null)
            {
                easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();
                // How names are matched, such as case or trimming, is decided by the handler's
                // Find.
                datarow = dbFunctions.Find(currentDataTable, name, FIELD_CATEGORYITEMNAME);
                dbFunctions = null;
            }

            return (datarow);
        }

        public DataRow Find(DataTable dataTable, int categoryID, string name)
        {
            currentDataTable = dataTable;
            return (Find(categoryID, name));
        }

        /// <summary>
        /// The first item of the category with this name, or null.
        /// </summary>
        public DataRow Find(int categoryID, string name)
        {
            DataRow datarow = null;

            if ((currentDataTable == null) ||
               ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
            {
                // An empty working table is filled with only this category's items, which the
                // category clause below would select anyway.
                currentDataTable = LoadByCategory(categoryID);
            }

            if (currentDataTable != null && currentDataTable.Columns.Contains(FIELD_CATEGORYITEMNAME) && name != null)
            {
                // Single quotes are doubled so the name stays one literal: the name Men's becomes
                // 'Men''s' in the filter. A null name skips the search and gives null.
                DataRow[] datarows = currentDataTable.Select(FIELD_CATEGORYITEMNAME + " = '" + name.Replace("'", "''") + "'" +
                    " AND Convert(" + FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = " + categoryID);
                if (datarows.Length > 0)
                {
                    datarow = datarows[0];
                }
            }

            return (datarow);
        }

        #endregion

        #region Add, Change, Remove

        public bool Add(DataTable dataTable, int categoryID, string name, string description, int parentID, DateTime lastUpdated, string imageFileName, string embeddedImage)
        {
            currentDataTable = dataTable;
            return (Add(categoryID, name, description, parentID, lastUpdated, imageFileName, embeddedImage));
        }

        /// <summary>
        /// Adds an item to the working table in memory only; nothing is written until Save.
        /// </summary>
        public bool Add(int categoryID, string name, string description, int parentID, DateTime lastUpdated, string imageFileName, string embeddedImage)
        {
            bool success = false;

            if ((currentDataTable == null) ||
               ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
            {
                // The working table becomes the category's items, so GetNextID below sees the
                // highest id among them.
                currentDataTable = LoadByCategory(categoryID);
            }

            DataRow newRow = currentDataTable.NewRow();
            // GetNextID reads currentDataTable, so the load above must come first; the new id also
            // checks the user database's ids.
            newRow[FIELD_CATEGORYITEMID] = GetNextID();
            newRow[FIELD_CATEGORYITEMCATEGORYID] = categoryID;
            newRow[FIELD_CATEGORYITEMPARENTID] = parentID;
            newRow[FIELD_CATEGORYITEMNAME] = name;
            newRow[FIELD_CATEGORYITEMDESCRIPTION] = description;
            newRow[FIELD_CATEGORYITEMIMAGEFILENAME] = imageFileName;
            newRow[FIELD_CATEGORYITEMEMBEDDEDIMAGE] = embeddedImage;
            newRow[FIELD_CATEGORYITEMLASTUPDATED] = lastUpdated;
            // New items start as not deleted; Remove later flips this flag instead of dropping the
            // row.
            newRow[FIELD_CATEGORYITEMISDELETED] = false;

            try
            {
                // The field assignments above run outside the try, so a missing column throws to
                // the caller; only a failure of Rows.Add, such as a constraint violation, returns
                // false.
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

        public bool Change(DataTable dataTable, int id, int categoryID, string name, string description, int parentID, DateTime lastUpdated, string imageFileName, string embeddedImage)
        {
            currentDataTable = dataTable;
            return (Change(id, categoryID, name, description, parentID, lastUpdated, imageFileName, embeddedImage));
        }

        /// <summary>
        /// Sets the item's fields; each is set only while the previous set succeeded. An id that is
        /// not in the table adds a new item instead.
        /// </summary>
        public bool Change(int id, int categoryID, string name, string description, int parentID, DateTime lastUpdated, string imageFileName, string embeddedImage)
        {
            bool success = false;
            // Find may replace an empty working table with the single row loaded by this id.
            DataRow datarow = Find(id);

            if (datarow != null)
            {
                easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();
                // Each set runs only if the one before succeeded, so a failure leaves earlier
                // fields changed and later ones untouched: if the name fails, the category id is
                // already set and description onward keep their old values.
                success = dbFunctions.SetField(currentDataTable, datarow, FIELD_CATEGORYITEMCATEGORYID, categoryID);
                if (success) success = dbFunctions.SetField(currentDataTable, datarow, FIELD_CATEGORYITEMNAME, name);
                if (success) success = dbFunctions.SetField(currentDataTable, datarow, FIELD_CATEGORYITEMDESCRIPTION, description);
                if (success) success = dbFunctions.SetField(currentDataTable, datarow, FIELD_CATEGORYITEMPARENTID, parentID);
                if (success) success = dbFunctions.SetField(currentDataTable, datarow, FIELD_CATEGORYITEMIMAGEFILENAME, imageFileName);
                if (success) success = dbFunctions.SetField(currentDataTable, datarow, FIELD_CATEGORYITEMEMBEDDEDIMAGE, embeddedImage);
                if (success) success = dbFunctions.SetField(currentDataTable, datarow, FIELD_CATEGORYITEMLASTUPDATED, lastUpdated);
                dbFunctions = null;
            }
            else
            {
                // The added item takes a fresh id from GetNextID, not the id that was asked for,
                // so a caller keeping that id will not find the new row by it.
                success = Add(categoryID, name, description, parentID, lastUpdated, imageFileName, embeddedImage);
            }

            return (success);
        }

        public bool Remove(DataTable dataTable, int id)
        {
            currentDataTable = dataTable;
            return (Remove(id));
        }

        /// <summary>
        /// Soft delete: the row is flagged deleted and stays in the table.
        /// </summary>
        public bool Remove(int id)
        {
            bool success = false;
            // Find does not skip rows flagged deleted, so removing an item twice finds it again
            // and sets the same flag.
            DataRow datarow = Find(id);

            if (datarow != null)
            {
                easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();
                // The row stays in the table as modified, so Save writes the flag and does not
                // remove the row.
                success = dbFunctions.SetField(currentDataTable, datarow, FIELD_CATEGORYITEMISDELETED, true);
                dbFunctions = null;
            }

            return (success);
        }

        #endregion

        /// <summary>
        /// The next id, above both the working table's highest id and the user database's.
        /// </summary>
        public int GetNextID()
        {
            easySewingPatternsSystemUserDAO_Handler dbFunctions = new easySewingPatternsSystemUserDAO_Handler();
            // The floor is the larger of the last id handed out and the working table's highest:
            // with nextID 0 and a highest id of 12, this gives 12.
            nextID = Math.Max(nextID, dbFunctions.GetCurrentHighestID(currentDataTable, FIELD_CATEGORYITEMID));
            dbFunctions = null;

            UserCategoryItems userTable = new UserCategoryItems();
            // UserCategoryItems turns that floor into the id returned, and the result is kept in
            // nextID for the next call.
            nextID = userTable.GetNextID(nextID);
            userTable = null;

            return (nextID);
        }
    }
}
