/*
 * Keeps one table of categories per instance: the load methods fetch the system rows through
 * easyThreadsSystemUserDAO_Handler, pass them to UserCategories to merge in the user's rows, and
 * store the result in currentDataTable. Find, Add, Change and Remove then work on that in-memory
 * table, loading it first when it is missing, and Save hands it to UserCategories. Every overload
 * that takes a DataTable first replaces currentDataTable with it, so later calls without a table
 * act on the table passed last.
 */
using System;
using System.Data;
using System.Data.OleDb;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
    /// <summary>
    /// Data access for the categories (colour families, thread types, weights, spools ...). Every
    /// load merges the system rows with the user's rows (UserCategories), and the merged table is
    /// kept in currentDataTable, which Find, Add, Change, Remove and Save work on.
    /// </summary>
    public class Categories
    {
        #region "Constants"

        /// <summary>
        /// Load sets the merged table's TableName to this value. Find reloads only a table that is
        /// null, or one that has an empty name and no rows, so a loaded table that happens to be
        /// empty is not fetched again.
        /// </summary>
        public readonly string TABLE_NAME = "CATEGORY";
        public readonly string PLURAL_TABLE_NAME = "CATEGORIES";
        public readonly string FIELD_CATEGORYID = "CATEGORYID";
        public readonly string FIELD_CATEGORYNAME = "CATEGORYNAME";
        public readonly string FIELD_CATEGORYDESCRIPTION = "CATEGORYDESCRIPTION";
        public readonly string FIELD_CATEGORYPARENTID = "CATEGORYPARENTID";
        public readonly string FIELD_CATEGORYISDELETED = "CATEGORYISDELETED";

        /// <summary>
        /// These stored procedure names are handed to GetSystemDataTable; the by-module one takes
        /// the single module id parameter below.
        /// </summary>
        public readonly string SP_SELECT_ALL = "CATEGORY_SELECT_ALL";
        public readonly string SP_SELECT_BYMODULE = "CATEGORY_SELECT_BYMODULE";

        /// <summary>
        /// LoadByModule puts its only parameter in this slot of a one-element array, so the value
        /// must stay 0.
        /// </summary>
        public readonly int CATEGORYID_INDEX = 0;
        public readonly string MODULECATEGORYMODULEID_PARAMETERNAME = "@ModuleCategoryModuleID";

        #endregion

        #region "Variables"

        /// <summary>
        /// Every load and each DataTable overload replace this public field, so a reference taken
        /// earlier may point at a table this instance no longer uses.
        /// </summary>
        public DataTable currentDataTable;
        /// <summary>
        /// This is the cached id seed; 0 means it has not yet been read from the table (see
        /// GetNextID).
        /// </summary>
        private int nextID = 0;

        #endregion

        #region "Constructors"

        public Categories()
        {
        }

        #endregion

        #region "Loads"
        /// <summary>
        /// Loads every system category merged with the user's categories. If the system query
        /// returns null, currentDataTable is left as it was and null is returned.
        /// </summary>
        public DataTable Load()
        {
            easyThreadsSystemUserDAO_Handler systemthreadhandler = new easyThreadsSystemUserDAO_Handler();
            DataTable currentdatatable = systemthreadhandler.GetSystemDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            if (currentdatatable != null)
            {
                UserCategories loaduser = new UserCategories();
                // The merge result replaces the system table, so the table name and AcceptChanges
                // below apply to the merged table.
                currentdatatable = loaduser.Load(currentdatatable);
                currentdatatable.TableName = TABLE_NAME;
                currentDataTable = currentdatatable;
                // AcceptChanges marks every merged row Unchanged, so only edits made after the
                // load show as Added or Modified in RowState.
                currentDataTable.AcceptChanges();
                loaduser = null;
            }

            systemthreadhandler = null;
            return currentdatatable;
        }

        /// <summary>
        /// Loads the categories a module uses (MODULECATEGORY), merged with the user's categories
        /// of that module.
        /// </summary>
        public DataTable LoadByModule(int moduleid)
        {
            easyThreadsSystemUserDAO_Handler systemthreadhandler = new easyThreadsSystemUserDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            parameters[CATEGORYID_INDEX] = new OleDbParameter(MODULECATEGORYMODULEID_PARAMETERNAME, moduleid);
            DataTable currentdatatable = systemthreadhandler.GetSystemDataTable(SP_SELECT_BYMODULE, parameters, TABLE_NAME);

            if (currentdatatable != null)
            {
                UserCategories loaduser = new UserCategories();
                currentdatatable = loaduser.LoadByModule(currentdatatable, moduleid);
                currentdatatable.TableName = TABLE_NAME;
                currentDataTable = currentdatatable;
                currentDataTable.AcceptChanges();
                loaduser = null;
            }

            systemthreadhandler = null;
            return currentdatatable;
        }
        #endregion

        #region "Save"
        public bool Save()
        {
            UserCategories saveuser = new UserCategories();
            // The whole current table is passed, including rows flagged deleted by Remove; if
            // nothing was loaded, a null table is passed on as it is.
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
        public DataRow Find(DataTable dataTable, int id)
        {
            currentDataTable = dataTable;
            return Find(id);
        }

        /// <summary>
        /// The category with this id, or null. Loads the categories when none are current.
        /// </summary>
        public DataRow Find(int id)
        {
            DataRow dataRow = null;

            // A table that is null, or has no name and no rows, is replaced by a fresh Load; a new
            // DataTable() passed through Find(DataTable, id) is one such table. An empty table
            // that has a name is kept.
            if (currentDataTable == null || (currentDataTable.TableName == "" && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = Load();
            }

            // The column is checked first so that a table without it gives null, where Select
            // would throw.
            if (currentDataTable != null && currentDataTable.Columns.Contains(FIELD_CATEGORYID))
            {
                // Convert lets the compare work whether the id column holds text or a number; for
                // id 42 the filter is "Convert(CATEGORYID, 'System.Int32') = 42".
                DataRow[] rows = currentDataTable.Select("Convert(" + FIELD_CATEGORYID + ", 'System.Int32') = " + id);
                if (rows.Length > 0)
                {
                    // When several rows share the id, the first row Select returns is used.
                    dataRow = rows[0];
                }
            }

            return dataRow;
        }

        public DataRow Find(DataTable dataTable, string name)
        {
            currentDataTable = dataTable;
            return Find(name);
        }

        /// <summary>
        /// The category with this name, or null. The match ignores case, as the table's Select
        /// does, so "COLORFAMILY" finds "ColorFamily".
        /// </summary>
        public DataRow Find(string name)
        {
            DataRow dataRow = null;

            if (currentDataTable == null || (currentDataTable.TableName == "" && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = Load();
            }

            if (currentDataTable != null && currentDataTable.Columns.Contains(FIELD_CATEGORYNAME))
            {
                // Single quotes are doubled so the name stays one literal: "O'Neil" gives
                // "CATEGORYNAME = 'O''Neil'". A null name searches for the empty string.
                DataRow[] rows = currentDataTable.Select(FIELD_CATEGORYNAME + " = '" + (name ?? "").Replace("'", "''") + "'");
                if (rows.Length > 0)
                {
                    dataRow = rows[0];
                }
            }

            return dataRow;
        }
        #endregion

        #region "Add, Change, Remove"
        public bool Add(DataTable dataTable, string name, string description, int parentid)
        {
            currentDataTable = dataTable;
            return Add(name, description, parentid);
        }

        /// <summary>
        /// Appends a category with a new id; nothing is written until Save.
        /// </summary>
        public bool Add(string name, string description, int parentid)
        {
            bool result = false;

            // Unlike Find, only a null table triggers a load here, so an empty unnamed table
            // passed in is kept and the row is added to it.
            if (currentDataTable == null)
            {
                currentDataTable = Load();
            }

            if (currentDataTable != null)
            {
                CommonFormatFunctions formatfunctions = new CommonFormatFunctions();
                DataRow dataRow = currentDataTable.NewRow();
                // Each column set here must exist in the table, or the DataRow indexer throws. The
                // id comes from GetNextID, which reads currentDataTable on its first call.
                dataRow[FIELD_CATEGORYID] = GetNextID();
                dataRow[FIELD_CATEGORYNAME] = formatfunctions.FormatStringForDisplay(name);
                dataRow[FIELD_CATEGORYDESCRIPTION] = formatfunctions.FormatStringForDisplay(description);
                dataRow[FIELD_CATEGORYPARENTID] = parentid;
                dataRow[FIELD_CATEGORYISDELETED] = false;
                // Rows.Add gives the row the Added state; the result is false only when no table
                // could be loaded.
                currentDataTable.Rows.Add(dataRow);
                formatfunctions = null;
                result = true;
            }

            return result;
        }

        public bool Change(DataTable dataTable, int id, string name, string description, int parentid)
        {
            currentDataTable = dataTable;
            return Change(id, name, description, parentid);
        }

        public bool Change(int id, string name, string description, int parentid)
        {
            bool result = false;

            // Find may load the table first; an unknown id leaves result false and changes
            // nothing.
            DataRow dataRow = Find(id);
            if (dataRow != null)
            {
                easyThreadsSystemUserDAO_Handler handler = new easyThreadsSystemUserDAO_Handler();
                CommonFormatFunctions formatfunctions = new CommonFormatFunctions();
                result = handler.SetField(currentDataTable, dataRow, FIELD_CATEGORYNAME, formatfunctions.FormatStringForDisplay(name));
                // SetField is called before && result, so every field is set even after an earlier
                // call returned false; result is true only if all three calls returned true.
                result = handler.SetField(currentDataTable, dataRow, FIELD_CATEGORYDESCRIPTION, formatfunctions.FormatStringForDisplay(description)) && result;
                result = handler.SetField(currentDataTable, dataRow, FIELD_CATEGORYPARENTID, parentid) && result;
                formatfunctions = null;
                handler = null;
            }

            return result;
        }

        public bool Remove(DataTable dataTable, int id)
        {
            currentDataTable = dataTable;
            return Remove(id);
        }

        /// <summary>
        /// Flags the category deleted; Save records the deletion for the user.
        /// </summary>
        public bool Remove(int id)
        {
            bool result = false;

            DataRow dataRow = Find(id);
            if (dataRow != null)
            {
                easyThreadsSystemUserDAO_Handler handler = new easyThreadsSystemUserDAO_Handler();
                // The row stays in the table with the flag set, so Find still returns it after
                // removal.
                result = handler.SetField(currentDataTable, dataRow, FIELD_CATEGORYISDELETED, true);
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
            // The seed comes from the table only while nextID is 0. After that, each call feeds
            // the last returned id back to UserCategories, so a table swapped in later through a
            // DataTable overload does not reseed it.
            if (nextID == 0)
            {
                easyThreadsSystemUserDAO_Handler handler = new easyThreadsSystemUserDAO_Handler();
                nextID = handler.GetCurrentHighestID(currentDataTable, FIELD_CATEGORYID);
                handler = null;
            }

            UserCategories userCategories = new UserCategories();
            nextID = userCategories.GetNextID(nextID);
            userCategories = null;
            return nextID;
        }
        #endregion
    }
}
