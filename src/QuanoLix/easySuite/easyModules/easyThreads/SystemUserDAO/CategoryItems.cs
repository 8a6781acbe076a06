/*
 * Loads, finds and edits category items in one in-memory table per instance: the load methods
 * fetch the system rows through easyThreadsSystemUserDAO_Handler, merge in the user's rows with
 * UserCategoryItems and keep the result in currentDataTable. The all-items and by-category loads
 * can also bind the parent name column through SetForeignKeys_Parent. The lookups share
 * loadIfNeeded and findFirst. Add, Change and Remove take the table to work on, store it in
 * currentDataTable and edit it in memory until Save passes it to UserCategoryItems.
 */
using System;
using System.Data;
using System.Data.OleDb;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
    /// <summary>
    /// Data access for the category items (the colour families, thread types, weights and spools
    /// themselves). Every load merges the system rows with the user's rows (UserCategoryItems),
    /// and the merged table is kept in currentDataTable, which Find, Add, Change, Remove and Save
    /// work on.
    /// </summary>
    public class CategoryItems
    {
        #region "Constants"

        /// <summary>
        /// Every loaded table gets this TableName, and loadIfNeeded treats a named table as loaded
        /// even when it has no rows.
        /// </summary>
        public readonly string TABLE_NAME = "CATEGORYITEM";
        public readonly string PLURAL_TABLE_NAME = "CATEGORYITEMS";
        public readonly string FIELD_CATEGORYITEMID = "CATEGORYITEMID";
        public readonly string FIELD_CATEGORYITEMCATEGORYID = "CATEGORYITEMCATEGORYID";
        public readonly string FIELD_CATEGORYITEMPARENTID = "CATEGORYITEMPARENTID";
        /// <summary>
        /// The queries return this column empty; with setParentForeignKey the load fills it with
        /// the parent item's name.
        /// </summary>
        public readonly string FIELD_CATEGORYITEMPARENTNAME = "CATEGORYITEMPARENTNAME";
        public readonly string FIELD_CATEGORYITEMNAME = "CATEGORYITEMNAME";
        public readonly string FIELD_CATEGORYITEMDESCRIPTION = "CATEGORYITEMDESCRIPTION";
        public readonly string FIELD_CATEGORYITEMIMAGEFILENAME = "CATEGORYITEMIMAGEFILENAME";
        public readonly string FIELD_CATEGORYITEMEMBEDDEDIMAGE = "CATEGORYITEMEMBEDDEDIMAGE";
        public readonly string FIELD_CATEGORYITEMLASTUPDATED = "CATEGORYITEMLASTUPDATED";
        public readonly string FIELD_CATEGORYITEMISDELETED = "CATEGORYITEMISDELETED";

        /// <summary>
        /// These are stored procedure names: SP_SELECT takes the item id, SP_SELECT_BYCATEGORY
        /// takes the category id, and SP_SELECT_ALL takes nothing.
        /// </summary>
        public readonly string SP_SELECT = "CATEGORYITEM_SELECT";
        public readonly string SP_SELECT_ALL = "CATEGORYITEM_SELECT_ALL";
        public readonly string SP_SELECT_BYCATEGORY = "CATEGORYITEM_SELECT_BYCATEGORY";

        /// <summary>
        /// Both Load(int) and LoadByCategory put their only parameter in this slot of a one-element
        /// array, so the value must stay 0.
        /// </summary>
        public readonly int CATEGORYITEMID_INDEX = 0;
        public readonly string CATEGORYITEMID_PARAMETERNAME = "@CategoryItemID";
        public readonly string CATEGORYITEMCATEGORYID_PARAMETERNAME = "@CategoryItemCategoryID";

        #endregion

        #region "Variables"

        /// <summary>
        /// Every load and each method that takes a DataTable replace this field, so the Find and
        /// Save calls without a table act on the table set last.
        /// </summary>
        public DataTable currentDataTable;
        /// <summary>
        /// This is the cached id seed; 0 means it has not yet been read from the table.
        /// </summary>
        private int nextID = 0;

        #endregion

        #region "Constructors"

        public CategoryItems()
        {
        }

        #endregion

        #region "Loads"
        public DataTable Load()
        {
            // The all-items load defaults to no parent binding, while LoadByCategory(int) defaults
            // to binding.
            return Load(false);
        }

        /// <summary>
        /// Loads every category item merged with the user's items. With setParentForeignKey the
        /// parent name column is bound to the parent item's name.
        /// </summary>
        public DataTable Load(bool setParentForeignKey)
        {
            easyThreadsSystemUserDAO_Handler systemthreadhandler = new easyThreadsSystemUserDAO_Handler();
            DataTable currentdatatable = systemthreadhandler.GetSystemDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            if (currentdatatable != null)
            {
                UserCategoryItems loaduser = new UserCategoryItems();
                currentdatatable = loaduser.Load(currentdatatable);
                currentdatatable.TableName = TABLE_NAME;
                // AcceptChanges marks the merged rows Unchanged before the optional parent binding
                // runs.
                currentdatatable.AcceptChanges();
                if (setParentForeignKey)
                {
                    // This binds FIELD_CATEGORYITEMPARENTNAME to the parent id column of the same
                    // table.
                    systemthreadhandler.SetForeignKeys_Parent(currentdatatable, FIELD_CATEGORYITEMPARENTID, FIELD_CATEGORYITEMPARENTNAME);
                }
                currentDataTable = currentdatatable;
                loaduser = null;
            }

            systemthreadhandler = null;
            return currentdatatable;
        }

        /// <summary>
        /// Loads the one item with this id, merged with the user's row for it.
        /// </summary>
        public DataTable Load(int id)
        {
            easyThreadsSystemUserDAO_Handler systemthreadhandler = new easyThreadsSystemUserDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            parameters[CATEGORYITEMID_INDEX] = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, id);
            DataTable currentdatatable = systemthreadhandler.GetSystemDataTable(SP_SELECT, parameters, TABLE_NAME);

            if (currentdatatable != null)
            {
                UserCategoryItems loaduser = new UserCategoryItems();
                currentdatatable = loaduser.Load(currentdatatable, id);
                currentdatatable.TableName = TABLE_NAME;
                // There is no parent binding on this path, so the parent name column stays as the
                // query returned it.
                currentdatatable.AcceptChanges();
                currentDataTable = currentdatatable;
                loaduser = null;
            }

            systemthreadhandler = null;
            return currentdatatable;
        }

        public DataTable LoadByCategory(int categoryid)
        {
            // The default binds parent names, unlike Load().
            return LoadByCategory(categoryid, true);
        }

        /// <summary>
        /// Loads the items of one category merged with the user's items of that category.
        /// </summary>
        public DataTable LoadByCategory(int categoryid, bool setParentForeignKey)
        {
            easyThreadsSystemUserDAO_Handler systemthreadhandler = new easyThreadsSystemUserDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            // The item-id slot constant is reused for the category id parameter.
            parameters[CATEGORYITEMID_INDEX] = new OleDbParameter(CATEGORYITEMCATEGORYID_PARAMETERNAME, categoryid);
            DataTable currentdatatable = systemthreadhandler.GetSystemDataTable(SP_SELECT_BYCATEGORY, parameters, TABLE_NAME);

            if (currentdatatable != null)
            {
                UserCategoryItems loaduser = new UserCategoryItems();
                currentdatatable = loaduser.LoadByCategory(currentdatatable, categoryid);
                currentdatatable.TableName = TABLE_NAME;
                currentdatatable.AcceptChanges();
                if (setParentForeignKey)
                {
                    systemthreadhandler.SetForeignKeys_Parent(currentdatatable, FIELD_CATEGORYITEMPARENTID, FIELD_CATEGORYITEMPARENTNAME);
                }
                currentDataTable = currentdatatable;
                loaduser = null;
            }

            systemthreadhandler = null;
            return currentdatatable;
        }
        #endregion

        #region "Save"
        public bool Save()
        {
            UserCategoryItems saveuser = new UserCategoryItems();
            // The table passed on includes rows flagged deleted by Remove; if nothing was loaded,
            // it is null.
            bool result = saveuser.Save(currentDataTable);
            saveuser = null;
            return result;
        }

        public bool Save(DataTable dataTable)
        {
            currentDataTable = dataTable;
            return Save();
        }
        #endregion

        #region "Find"
        private void loadIfNeeded()
        {
            // A table that is null, or unnamed with no rows (such as a new DataTable()), is
            // replaced by a full Load without parent binding, while a named empty table is kept.
            // Add and every Find overload share this test.
            if (currentDataTable == null || (currentDataTable.TableName == "" && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = Load();
            }
        }

        /// <summary>
        /// Loads the table if needed, runs the filter through Select and returns the first match or
        /// null. fieldName serves only to check that the column exists, so a missing column gives
        /// null instead of letting Select throw.
        /// </summary>
        private DataRow findFirst(string filter, string fieldName)
        {
            DataRow dataRow = null;

            loadIfNeeded();
            if (currentDataTable != null && currentDataTable.Columns.Contains(fieldName))
            {
                // When several rows match, the first row Select returns is used. The name compare
                // ignores case as long as the table's CaseSensitive stays false, which is its
                // default.
                DataRow[] rows = currentDataTable.Select(filter);
                if (rows.Length > 0)
                {
                    dataRow = rows[0];
                }
            }

            return dataRow;
        }

        public DataRow Find(DataTable dataTable, int id)
        {
            currentDataTable = dataTable;
            return Find(id);
        }

        public DataRow Find(int id)
        {
            // For id 7 the filter is "Convert(CATEGORYITEMID, 'System.Int32') = 7"; Convert lets
            // it match whether the column holds text or a number.
            return findFirst("Convert(" + FIELD_CATEGORYITEMID + ", 'System.Int32') = " + id, FIELD_CATEGORYITEMID);
        }

        public DataRow Find(DataTable dataTable, string name)
        {
            currentDataTable = dataTable;
            return Find(name);
        }

        /// <summary>
        /// The first item with this name, in any category. The match ignores case.
        /// </summary>
        public DataRow Find(string name)
        {
            // Single quotes are doubled, so "Lamb's wool" becomes 'Lamb''s wool'; a null name
            // searches for the empty string.
            return findFirst(FIELD_CATEGORYITEMNAME + " = '" + (name ?? "").Replace("'", "''") + "'", FIELD_CATEGORYITEMNAME);
        }

        /// <summary>
        /// The item with this name in one category.
        /// </summary>
        public DataRow Find(int categoryid, string name)
        {
            // For category 3 and "Rayon" the filter is "Convert(CATEGORYITEMCATEGORYID,
            // 'System.Int32') = 3 AND CATEGORYITEMNAME = 'Rayon'". Only the name column is checked
            // before Select runs.
            return findFirst("Convert(" + FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = " + categoryid
                + " AND " + FIELD_CATEGORYITEMNAME + " = '" + (name ?? "").Replace("'", "''") + "'", FIELD_CATEGORYITEMNAME);
        }
        #endregion

        #region "Add, Change, Remove"
        /// <summary>
        /// Appends an item with a new id to the given table; nothing is written until Save.
        /// </summary>
        public bool Add(DataTable dataTable, int categoryid, string name, string description, int parentid, DateTime lastupdated, string imagefilename, string embeddedimage)
        {
            bool result = false;

            // The passed table becomes current, but if it is null, or new and empty, loadIfNeeded
            // replaces it with a full load and the row goes into that loaded table instead.
            currentDataTable = dataTable;
            loadIfNeeded();

            if (currentDataTable != null)
            {
                CommonFormatFunctions formatfunctions = new CommonFormatFunctions();
                DataRow dataRow = currentDataTable.NewRow();
                // GetNextID reads currentDataTable only on its first call, so the seed comes from
                // the table that is current at that time. Each column set here must exist, or the
                // DataRow indexer throws.
                dataRow[FIELD_CATEGORYITEMID] = GetNextID();
                dataRow[FIELD_CATEGORYITEMCATEGORYID] = categoryid;
                dataRow[FIELD_CATEGORYITEMNAME] = formatfunctions.FormatStringForDisplay(name);
                dataRow[FIELD_CATEGORYITEMDESCRIPTION] = formatfunctions.FormatStringForDisplay(description);
                dataRow[FIELD_CATEGORYITEMPARENTID] = parentid;
                // The caller supplies lastupdated, so no clock is read here. The image file name
                // and embedded image are stored as given, without the display formatting used for
                // the name and description.
                dataRow[FIELD_CATEGORYITEMLASTUPDATED] = lastupdated;
                dataRow[FIELD_CATEGORYITEMIMAGEFILENAME] = imagefilename;
                dataRow[FIELD_CATEGORYITEMEMBEDDEDIMAGE] = embeddedimage;
                dataRow[FIELD_CATEGORYITEMISDELETED] = false;
                // Rows.Add puts the row in the Added state; result is false only when no table is
                // available.
                currentDataTable.Rows.Add(dataRow);
                formatfunctions = null;
                result = true;
            }

            return result;
        }

        public bool Change(DataTable dataTable, int id, int categoryid, string name, string description, int parentid, DateTime lastupdated, string imagefilename, string embeddedimage)
        {
            bool result = false;

            currentDataTable = dataTable;
            // Find may replace the passed table through loadIfNeeded; an unknown id leaves result
            // false.
            DataRow dataRow = Find(id);
            if (dataRow != null)
            {
                easyThreadsSystemUserDAO_Handler handler = new easyThreadsSystemUserDAO_Handler();
                CommonFormatFunctions formatfunctions = new CommonFormatFunctions();
                result = handler.SetField(currentDataTable, dataRow, FIELD_CATEGORYITEMCATEGORYID, categoryid);
                // Each SetField call sits to the left of && result, so all seven fields are set
                // even after one call returns false; result ends true only if every call returned
                // true.
                result = handler.SetField(currentDataTable, dataRow, FIELD_CATEGORYITEMNAME, formatfunctions.FormatStringForDisplay(name)) && result;
                result = handler.SetField(currentDataTable, dataRow, FIELD_CATEGORYITEMDESCRIPTION, formatfunctions.FormatStringForDisplay(description)) && result;
                result = handler.SetField(currentDataTable, dataRow, FIELD_CATEGORYITEMPARENTID, parentid) && result;
                result = handler.SetField(currentDataTable, dataRow, FIELD_CATEGORYITEMLASTUPDATED, lastupdated) && result;
                result = handler.SetField(currentDataTable, dataRow, FIELD_CATEGORYITEMIMAGEFILENAME, imagefilename) && result;
                result = handler.SetField(currentDataTable, dataRow, FIELD_CATEGORYITEMEMBEDDEDIMAGE, embeddedimage) && result;
                formatfunctions = null;
                handler = null;
            }

            return result;
        }

        /// <summary>
        /// Flags the item deleted; Save records the deletion for the user.
        /// </summary>
        public bool Remove(DataTable dataTable, int id)
        {
            bool result = false;

            currentDataTable = dataTable;
            DataRow dataRow = Find(id);
            if (dataRow != null)
            {
                easyThreadsSystemUserDAO_Handler handler = new easyThreadsSystemUserDAO_Handler();
                // The row stays in the table with the flag set, so Find(id) still returns it.
                result = handler.SetField(currentDataTable, dataRow, FIELD_CATEGORYITEMISDELETED, true);
                handler = null;
            }

            return result;
        }

        /// <summary>
        /// The next free id, above every id in currentDataTable and in the user's table, so
        /// several adds before one Save get different ids.
        /// </summary>
        public int GetNextID()
        {
            // The seed is read from the table only while nextID is 0. Later calls pass the last
            // returned id back to UserCategoryItems, so a table swapped in afterwards through Add
            // does not reseed it.
            if (nextID == 0)
            {
                easyThreadsSystemUserDAO_Handler handler = new easyThreadsSystemUserDAO_Handler();
                nextID = handler.GetCurrentHighestID(currentDataTable, FIELD_CATEGORYITEMID);
                handler = null;
            }

            UserCategoryItems userCategoryItems = new UserCategoryItems();
            nextID = userCategoryItems.GetNextID(nextID);
            userCategoryItems = null;
            return nextID;
        }
        #endregion
    }
}
