/*
 * Keeps an in-memory DataTable of keyword links, each tying a keyword id to a module id and a
 * module item id, and lets callers load, search, add, edit, flag as deleted and save those rows.
 * Loading runs a stored procedure through easyFabricsSystemUserDAO_Handler and hands the result to
 * UserModuleItemKeywords for further shaping. The shaped table is then stored in currentDataTable
 * with its changes accepted. Searches and edits work against currentDataTable, and most of them
 * load it first when it is null or has neither columns nor rows. Overloads that take a DataTable
 * replace currentDataTable before delegating, so later calls on the same instance keep using that
 * table. Deleting only sets a flag on a row, and Save passes the whole working table to
 * UserModuleItemKeywords.Save.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO
{
    /// <summary>
    /// Instances carry state in currentDataTable and nextID from call to call, so what a Find, Add
    /// or GetNextID returns depends on what earlier calls on the same instance left in place.
    /// </summary>
    public class ModuleItemKeywords
    {
        #region Fields
        #region Public Fields
        /// <summary>
        /// The working table for Find, Add, Change, Remove and Save. It is replaced by each Load
        /// that gets a non-null result and by each overload that takes a DataTable.
        /// </summary>
        public DataTable currentDataTable;

        /// <summary>
        /// Name given to every loaded table and passed to the handler as the target table name.
        /// </summary>
        public readonly string TABLE_NAME = "MODULEITEMKEYWORD";
        public readonly string PLURAL_TABLE_NAME = "MODULEITEMKEYWORDS";
        public readonly string MODULE_TABLE_NAME = "MODULE";
        public readonly string KEYWORD_TABLE_NAME = "KEYWORD";

        /// <summary>
        /// Column names used by the filter expressions and row assignments below. A table lacking a
        /// checked column makes the single-row finds return null and Find(bool) return an empty
        /// array.
        /// </summary>
        public readonly string FIELD_MODULEITEMKEYWORDID = "MODULEITEMKEYWORDID";
        public readonly string FIELD_MODULEITEMKEYWORDKEYWORDID = "MODULEITEMKEYWORDKEYWORDID";
        public readonly string FIELD_MODULEITEMKEYWORDKEYWORDNAME = "MODULEITEMKEYWORDKEYWORDNAME";
        public readonly string FIELD_MODULEITEMKEYWORDMODULEID = "MODULEITEMKEYWORDMODULEID";
        public readonly string FIELD_MODULEITEMKEYWORDMODULENAME = "MODULEITEMKEYWORDMODULENAME";
        public readonly string FIELD_MODULEITEMKEYWORDMODULEITEMID = "MODULEITEMKEYWORDMODULEITEMID";
        public readonly string FIELD_MODULEITEMKEYWORDMODULEITEMNAME = "MODULEITEMKEYWORDMODULEITEMNAME";
        public readonly string FIELD_MODULEITEMKEYWORDLASTUPDATED = "MODULEITEMKEYWORDLASTUPDATED";
        public readonly string FIELD_MODULEITEMKEYWORDISDELETED = "MODULEITEMKEYWORDISDELETED";

        public readonly string FIELD_MODULEID = "MODULEID";
        
        /// <summary>
        /// Stored procedure names passed to the handler; the SELECT variants back the four Load
        /// overloads.
        /// </summary>
        public readonly string SP_SELECT = "MODULEITEMKEYWORD_SELECT";
        public readonly string SP_SELECT_ALL = "MODULEITEMKEYWORD_SELECT_ALL";
        public readonly string SP_SELECT_BYMODULE = "MODULEITEMKEYWORD_SELECT_BYMODULE";
        public readonly string SP_SELECT_BYMODULEITEM = "MODULEITEMKEYWORD_SELECT_BYMODULEITEM";
        public readonly string SP_INSERT = "MODULEITEMKEYWORD_INSERT";
        public readonly string SP_UPDATE = "MODULEITEMKEYWORD_UPDATE";
        public readonly string SP_DELETE = "MODULEITEMKEYWORD_DELETE";
        #endregion

        #region Private Fields
        /// <summary>
        /// Used as array positions when building OleDbParameter arrays. LoadByModule puts the
        /// module id in slot 0, and LoadByModuleItem puts the module id at 0 and the module item id
        /// at 1.
        /// </summary>
        public readonly int MODULEITEMKEYWORDID_INDEX = 0;
        public readonly int MODULEITEMKEYWORDMODULEID_INDEX = 1;
        public readonly int MODULEITEMKEYWORDMODULEITEMID_INDEX = 2;
        public readonly int MODULEITEMKEYWORDCATEGORYID_INDEX = 3;
        public readonly int MODULEITEMKEYWORDLASTUPDATED_INDEX = 4;
        public readonly int MODULEITEMKEYWORDISDELETED_INDEX = 5;
        public readonly int MODULEITEMKEYWORDCHANGECODE_INDEX = 6;

        public readonly string MODULEITEMKEYWORDID_PARAMETERNAME = "@ModuleItemKeywordID";
        public readonly string MODULEITEMKEYWORDMODULEID_PARAMETERNAME = "@ModuleItemKeywordModuleID";
        public readonly string MODULEITEMKEYWORDMODULEITEMID_PARAMETERNAME = "@ModuleItemKeywordModuleItemID";
        public readonly string MODULEITEMKEYWORDCATEGORYID_PARAMETERNAME = "@ModuleItemKeywordCategoryID";
        public readonly string MODULEITEMKEYWORDLASTUPDATED_PARAMETERNAME = "@ModuleItemKeywordLastUpdated";
        public readonly string MODULEITEMKEYWORDISDELETED_PARAMETERNAME = "@ModuleItemKeywordIsDeleted";
        public readonly string MODULEITEMKEYWORDCHANGECODE_PARAMETERNAME = "@ModuleItemKeywordChangeCode";

        /// <summary>
        /// Holds the id most recently returned by GetNextID; it is 0 before the first call.
        /// </summary>
        private int nextID = 0;
        #endregion
        #endregion

        #region Constructors
        public ModuleItemKeywords()
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Runs the select-all procedure with no parameters. When the handler returns null,
        /// currentDataTable is left as it was and null is returned.
        /// </summary>
        public DataTable Load()
        {
            easyFabricsSystemUserDAO_Handler daoHandler = new easyFabricsSystemUserDAO_Handler();
            DataTable dataStorage = daoHandler.GetSystemDataTable(SP_SELECT_ALL, null, TABLE_NAME);
            if (dataStorage != null)
            {
                UserModuleItemKeywords userModuleItemKeywords = new UserModuleItemKeywords();
                dataStorage = userModuleItemKeywords.Load(dataStorage);
                // Renaming after the shaping step makes the table carry TABLE_NAME whatever name
                // UserModuleItemKeywords.Load gave it.
                dataStorage.TableName = TABLE_NAME;
                currentDataTable = dataStorage;
                // AcceptChanges sets every loaded row to Unchanged, so the rows just read are not
                // counted as pending additions.
                currentDataTable.AcceptChanges();
                userModuleItemKeywords = null;
            }
            daoHandler = null;
            return dataStorage;
        }

        /// <summary>
        /// Same flow as Load() but selects one link by id. The result replaces currentDataTable, so
        /// afterwards the working table holds only what that procedure returned for the id.
        /// </summary>
        public DataTable Load(int id)
        {
            easyFabricsSystemUserDAO_Handler daoHandler = new easyFabricsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];
            // For id 7 the array holds a single parameter named @ModuleItemKeywordID with value 7
            // in slot 0.
            OleDbParameter parameter = new OleDbParameter(MODULEITEMKEYWORDID_PARAMETERNAME, id);
            parameters[MODULEITEMKEYWORDID_INDEX] = parameter;
            DataTable dataStorage = daoHandler.GetSystemDataTable(SP_SELECT, parameters, TABLE_NAME);
            if (dataStorage != null)
            {
                UserModuleItemKeywords userModuleItemKeywords = new UserModuleItemKeywords();
                dataStorage = userModuleItemKeywords.Load(dataStorage, id);
                dataStorage.TableName = TABLE_NAME;
                currentDataTable = dataStorage;
                currentDataTable.AcceptChanges();
                userModuleItemKeywords = null;
            }
            daoHandler = null;
            return dataStorage;
        }

        /// <summary>
        /// Selects the links of one module. The module id fills slot 0, the only slot of the
        /// one-element array, and is also passed on to UserModuleItemKeywords.LoadByModule.
        /// </summary>
        public DataTable LoadByModule(int moduleid)
        {
            easyFabricsSystemUserDAO_Handler daoHandler = new easyFabricsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(MODULEITEMKEYWORDMODULEID_PARAMETERNAME, moduleid);
            parameters[MODULEITEMKEYWORDID_INDEX] = parameter;
            DataTable dataStorage = daoHandler.GetSystemDataTable(SP_SELECT_BYMODULE, parameters, TABLE_NAME);
            if (dataStorage != null)
            {
                UserModuleItemKeywords userModuleItemKeywords = new UserModuleItemKeywords();
                dataStorage = userModuleItemKeywords.LoadByModule(dataStorage, moduleid);
                dataStorage.TableName = TABLE_NAME;
                currentDataTable = dataStorage;
                currentDataTable.AcceptChanges();
                userModuleItemKeywords = null;
            }
            daoHandler = null;
            return dataStorage;
        }

        /// <summary>
        /// Two-parameter select with the module id at slot 0 and the module item id at slot 1, so
        /// the array order is module, then item.
        /// </summary>
        public DataTable LoadByModuleItem(int moduleid, int moduleitemid)
        {
            easyFabricsSystemUserDAO_Handler daoHandler = new easyFabricsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[2];
            OleDbParameter parameter = new OleDbParameter(MODULEITEMKEYWORDMODULEID_PARAMETERNAME, moduleid);
            parameters[MODULEITEMKEYWORDID_INDEX] = parameter;
            parameter = new OleDbParameter(MODULEITEMKEYWORDMODULEITEMID_PARAMETERNAME, moduleitemid);
            parameters[MODULEITEMKEYWORDMODULEID_INDEX] = parameter;
            DataTable dataStorage = daoHandler.GetSystemDataTable(SP_SELECT_BYMODULEITEM, parameters, TABLE_NAME);
            if (dataStorage != null)
            {
                UserModuleItemKeywords userModuleItemKeywords = new UserModuleItemKeywords();
                dataStorage = userModuleItemKeywords.LoadByModuleItem(dataStorage, moduleid, moduleitemid);
                dataStorage.TableName = TABLE_NAME;
                currentDataTable = dataStorage;
                currentDataTable.AcceptChanges();
                userModuleItemKeywords = null;
            }
            daoHandler = null;
            return dataStorage;
        }

        /// <summary>
        /// Hands currentDataTable to UserModuleItemKeywords.Save and returns its result; rows
        /// flagged as deleted are still part of the table passed. No load happens here, so calling
        /// it before any Load or table assignment passes null.
        /// </summary>
        public bool Save()
        {
            bool flag = false;
            UserModuleItemKeywords userModuleItemKeywords = new UserModuleItemKeywords();
            flag = userModuleItemKeywords.Save(currentDataTable);
            userModuleItemKeywords = null;
            return flag;
        }

        /// <summary>
        /// Replaces currentDataTable with the given table before saving, so later calls on this
        /// instance keep working on it.
        /// </summary>
        public bool Save(DataTable dataTable)
        {
            bool flag = false;
            currentDataTable = dataTable;
            flag = Save();
            return flag;
        }

        public DataRow Find(DataTable dataTable, int id)
        {
            currentDataTable = dataTable;
            DataRow dataRow = Find(id);
            return dataRow;
        }

        /// <summary>
        /// Returns the first row whose id column converts to the given integer, or null when none
        /// matches or the id column is missing.
        /// </summary>
        public DataRow Find(int id)
        {
            DataRow result = null;

            // The table counts as empty only when it has neither columns nor rows, so a table with
            // columns but no rows is searched as is and not reloaded. Reloading here uses
            // Load(id), which fetches only the requested link.
            if ((currentDataTable == null) || ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
            {
                currentDataTable = Load(id);
            }
            if (currentDataTable.Columns.Contains(FIELD_MODULEITEMKEYWORDID))
            {
                // Convert makes the comparison numeric whatever numeric type the column holds. For
                // id 42 the filter reads Convert(MODULEITEMKEYWORDID, 'System.Int32') = 42.
                DataRow[] resultRows = currentDataTable.Select("Convert(" + FIELD_MODULEITEMKEYWORDID + ", 'System.Int32') = " + id);
                if (resultRows != null)
                {
                    if (resultRows.Length > 0)
                    {
                        result = resultRows[0];
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The second argument is passed on as the module id to Find(int, string).
        /// </summary>
        public DataRow Find(DataTable dataTable, int categoryid, string name)
        {
            currentDataTable = dataTable;
            DataRow dataRow = Find(categoryid, name);
            return dataRow;
        }

        /// <summary>
        /// Searches the full set, loading it through Load() when the working table is empty, and
        /// returns the first row that matches both the module id and the keyword name. name must
        /// not be null, because Contains is called on it.
        /// </summary>
        public DataRow Find(int moduleid, string name)
        {
            DataRow result = null;
            string singleQuote = "'";

            if ((currentDataTable == null) || ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
            {
                currentDataTable = Load();
            }
            if (currentDataTable.Columns.Contains(FIELD_MODULEITEMKEYWORDMODULEID) && currentDataTable.Columns.Contains(FIELD_MODULEITEMKEYWORDKEYWORDNAME))
            {
                // Doubling each single quote keeps the name one string literal inside the filter;
                // it's becomes it''s.
                if (name.Contains(singleQuote))
                {
                    name = name.Replace(singleQuote, singleQuote + singleQuote);
                }
                // For module 3 and name abc the filter is Convert(MODULEITEMKEYWORDMODULEID,
                // 'System.Int32') = 3 and MODULEITEMKEYWORDKEYWORDNAME = 'abc'. The name is
                // compared as text, with case handling following the table's CaseSensitive
                // setting.
                DataRow[] resultRows = currentDataTable.Select("Convert(" + FIELD_MODULEITEMKEYWORDMODULEID + ", 'System.Int32') = " + moduleid + " and " + FIELD_MODULEITEMKEYWORDKEYWORDNAME + " = '" + name + "'");
                if (resultRows != null)
                {
                    if (resultRows.Length > 0)
                    {
                        result = resultRows[0];
                    }
                }
            }
            return result;
        }

        public DataRow[] Find(DataTable dataTable, bool isDeleted)
        {
            currentDataTable = dataTable;
            DataRow[] dataRow = Find(isDeleted);
            return dataRow;
        }

        /// <summary>
        /// Returns every row whose deleted flag equals isDeleted. When the flag column is missing
        /// it returns an empty array rather than null.
        /// </summary>
        public DataRow[] Find(bool isDeleted)
        {
            DataRow[] result;
            string filterExpression;

            if ((currentDataTable == null) || ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
            {
                currentDataTable = Load();
            }
            result = new DataRow[0];
            if (currentDataTable.Columns.Contains(FIELD_MODULEITEMKEYWORDISDELETED))
            {
                // isDeleted is written into the filter as True or False, giving for example
                // Convert(MODULEITEMKEYWORDISDELETED, 'System.Boolean') = True.
                filterExpression = "Convert(" + FIELD_MODULEITEMKEYWORDISDELETED + ", 'System.Boolean') = " + isDeleted;
                result = currentDataTable.Select(filterExpression);
            }
            return result;
        }

        public DataRow Find(DataTable dataTable, int moduleitemid, int keywordid)
        {
            currentDataTable = dataTable;
            DataRow dataRow = Find(moduleitemid, keywordid);
            return dataRow;
        }

        /// <summary>
        /// Returns the first row linking the module item to the keyword, or null. The module id is
        /// not part of the filter, so a match may belong to any module.
        /// </summary>
        public DataRow Find(int moduleitemid, int keywordid)
        {
            DataRow result = null;

            if ((currentDataTable == null) || ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
            {
                currentDataTable = Load();
            }
            if (currentDataTable.Columns.Contains(FIELD_MODULEITEMKEYWORDMODULEITEMID))
            {
                DataRow[] resultRows = currentDataTable.Select("Convert(" + FIELD_MODULEITEMKEYWORDMODULEITEMID + ", 'System.Int32') = " + moduleitemid + " and Convert(" + FIELD_MODULEITEMKEYWORDKEYWORDID + ", 'System.Int32') = " + keywordid);
                if (resultRows != null)
                {
                    if (resultRows.Length > 0)
                    {
                        result = resultRows[0];
                    }
                }
            }
            return result;
        }

        public DataRow[] Find(DataTable dataTable, int moduleid, int moduleitemid, int keywordid)
        {
            currentDataTable = dataTable;
            DataRow[] dataRow = Find(moduleid, moduleitemid, keywordid);
            return dataRow;
        }

        /// <summary>
        /// Unlike the single-row finds, this returns every row that matches all three ids, which
        /// may be an empty array. It returns null only when the module id column is missing, and
        /// Remove(int, int, int) works on the array it returns.
        /// </summary>
        public DataRow[] Find(int moduleid, int moduleitemid, int keywordid)
        {
            DataRow[] result = null;

            if ((currentDataTable == null) || ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
            {
                currentDataTable = Load();
            }
            if (currentDataTable.Columns.Contains(FIELD_MODULEITEMKEYWORDMODULEID))
            {
                result = currentDataTable.Select("Convert(" + FIELD_MODULEITEMKEYWORDMODULEID + ", 'System.Int32') = " + moduleid + " and Convert(" + FIELD_MODULEITEMKEYWORDMODULEITEMID + ", 'System.Int32') = " + moduleitemid + " and Convert(" + FIELD_MODULEITEMKEYWORDKEYWORDID + ", 'System.Int32') = " + keywordid);
            }
            return result;
        }

        public DataRow[] FindByModule(DataTable dataTable, int moduleid)
        {
            currentDataTable = dataTable;
            DataRow[] dataRow = FindByModule(moduleid);
            return dataRow;
        }

        /// <summary>
        /// Loads only that module's links through LoadByModule when the working table is empty,
        /// then filters by module id. A populated table that holds other modules is searched as it
        /// is, and null is returned when the module id column is missing.
        /// </summary>
        public DataRow[] FindByModule(int moduleid)
        {
            DataRow[] result = null;

            if ((currentDataTable == null) || ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
            {
                currentDataTable = LoadByModule(moduleid);
            }
            if (currentDataTable.Columns.Contains(FIELD_MODULEITEMKEYWORDMODULEID))
            {
                result = currentDataTable.Select("Convert(" + FIELD_MODULEITEMKEYWORDMODULEID + ", 'System.Int32') = " + moduleid);
            }
            return result;
        }

        public bool Add(DataTable dataTable, int keywordid, int moduleid, int moduleitemid)
        {
            bool result = false;
            currentDataTable = dataTable;
            result = Add(keywordid, moduleid, moduleitemid);
            return result;
        }

        /// <summary>
        /// Builds a row with a fresh id from GetNextID, the current time and a deleted flag of
        /// false, then appends it. The row stays in the Added state because no AcceptChanges
        /// follows. The working table must contain every assigned column, because these assignments
        /// sit outside the try block.
        /// </summary>
        public bool Add(int keywordid, int moduleid, int moduleitemid)
        {
            bool result = false;

            if ((currentDataTable == null) || ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
            {
                currentDataTable = Load();
            }
            DataRow newDataRow = currentDataTable.NewRow();
            newDataRow[FIELD_MODULEITEMKEYWORDID] = GetNextID();
            newDataRow[FIELD_MODULEITEMKEYWORDKEYWORDID] = keywordid;
            newDataRow[FIELD_MODULEITEMKEYWORDMODULEID] = moduleid;
            newDataRow[FIELD_MODULEITEMKEYWORDMODULEITEMID] = moduleitemid;
            newDataRow[FIELD_MODULEITEMKEYWORDLASTUPDATED] = DateTime.Now;
            newDataRow[FIELD_MODULEITEMKEYWORDISDELETED] = false;
            // Only Rows.Add is guarded. If the table rejects the row, for example through a
            // constraint, the method returns false and the row is not added.
            try
            {
                currentDataTable.Rows.Add(newDataRow);
                result = true;
            }
            catch (Exception exception)
            {
                string exceptionMessage = exception.Message;
                string exceptionStrackTrace = exception.StackTrace;
                result = false;
            }
            return result;
        }

        public bool Change(DataTable dataTable, int id, int keywordid, int moduleid, int moduleitemid)
        {
            bool result = false;
            currentDataTable = dataTable;
            result = Change(id, keywordid, moduleid, moduleitemid);
            return result;
        }

        /// <summary>
        /// Looks up the row with Find(id), which may reload the working table, and returns false
        /// when no row has that id.
        /// </summary>
        public bool Change(int id, int keywordid, int moduleid, int moduleitemid)
        {
            bool result = false;
            DataRow dataRow = Find(id);
            if (dataRow != null)
            {
                easyFabricsSystemUserDAO_Handler daoHandler = new easyFabricsSystemUserDAO_Handler();
                // Each SetField runs only when the previous one returned true, so the first
                // failure stops the chain. The timestamp is written last and changes only after
                // all three ids were set.
                result = daoHandler.SetField(currentDataTable, dataRow, FIELD_MODULEITEMKEYWORDKEYWORDID, keywordid);
                if (result == true)
                {
                    result = daoHandler.SetField(currentDataTable, dataRow, FIELD_MODULEITEMKEYWORDMODULEID, moduleid);
                }
                if (result == true)
                {
                    result = daoHandler.SetField(currentDataTable, dataRow, FIELD_MODULEITEMKEYWORDMODULEITEMID, moduleitemid);
                }
                if (result == true)
                {
                    result = daoHandler.SetField(currentDataTable, dataRow, FIELD_MODULEITEMKEYWORDLASTUPDATED, DateTime.Now);
                }
                daoHandler = null;
            }
            return result;
        }

        public bool Remove(DataTable dataTable, int id)
        {
            bool result = false;
            currentDataTable = dataTable;
            result = Remove(id);
            return result;
        }

        /// <summary>
        /// Soft delete: the row stays in the table with its deleted flag set to true. Find(false)
        /// then leaves it out, and Unremove can restore it.
        /// </summary>
        public bool Remove(int id)
        {
            bool result = false;
            DataRow dataRow = Find(id);
            if (dataRow != null)
            {
                easyFabricsSystemUserDAO_Handler daoHandler = new easyFabricsSystemUserDAO_Handler();
                result = daoHandler.SetField(currentDataTable, dataRow, FIELD_MODULEITEMKEYWORDISDELETED, true);
                daoHandler = null;
            }
            return result;
        }

        public bool Remove(DataTable dataTable, int moduleid, int moduleitemid, int keywordid)
        {
            bool result = false;
            currentDataTable = dataTable;
            result = Remove(moduleid, moduleitemid, keywordid);
            return result;
        }

        /// <summary>
        /// Flags every row that matches all three ids. The return value reflects only the last
        /// SetField call, and false comes back when no row matched.
        /// </summary>
        public bool Remove(int moduleid, int moduleitemid, int keywordid)
        {
            bool result = false;
            easyFabricsSystemUserDAO_Handler daoHandler;
            DataRow[] dataRows = Find(moduleid, moduleitemid, keywordid);
            if (dataRows != null)
            {
                if (dataRows.Length > 0)
                {
                    daoHandler = new easyFabricsSystemUserDAO_Handler();
                    foreach (DataRow dataRow in dataRows)
                    {
                        result = daoHandler.SetField(currentDataTable, dataRow, FIELD_MODULEITEMKEYWORDISDELETED, true);
                    }
                    daoHandler = null;
                }
            }
            return result;
        }

        public bool Remove(DataTable dataTable, int moduleid, int keywordid)
        {
            bool result = false;
            currentDataTable = dataTable;
            result = Remove(moduleid, keywordid);
            return result;
        }

        /// <summary>
        /// Takes the module's rows from FindByModule and checks each row's keyword id in code.
        /// Every match is flagged, the return value reflects the last match, and false means no row
        /// had that keyword.
        /// </summary>
        public bool Remove(int moduleid, int keywordid)
        {
            bool result = false;
            easyFabricsSystemUserDAO_Handler daoHandler;
            DataRow[] dataRows = FindByModule(moduleid);
            if (dataRows != null)
            {
                daoHandler = new easyFabricsSystemUserDAO_Handler();
                foreach (DataRow dataRow in dataRows)
                {
                    // The cell is read as text and parsed, so it must hold an integer string. A
                    // cell holding 15 with keywordid 15 gets its row flagged.
                    if (Convert.ToInt32(dataRow[FIELD_MODULEITEMKEYWORDKEYWORDID].ToString()) == keywordid)
                    {
                        result = daoHandler.SetField(currentDataTable, dataRow, FIELD_MODULEITEMKEYWORDISDELETED, true);
                    }
                }
                daoHandler = null;
            }
            return result;
        }

        public bool Unremove(DataTable dataTable, int id)
        {
            bool result = false;
            currentDataTable = dataTable;
            result = Unremove(id);
            return result;
        }

        /// <summary>
        /// Reverses Remove(id) by setting the deleted flag back to false on the row found by id. It
        /// returns false when no row has that id.
        /// </summary>
        public bool Unremove(int id)
        {
            bool result = false;
            DataRow dataRow = Find(id);
            if (dataRow != null)
            {
                easyFabricsSystemUserDAO_Handler daoHandler = new easyFabricsSystemUserDAO_Handler();
                result = daoHandler.SetField(currentDataTable, dataRow, FIELD_MODULEITEMKEYWORDISDELETED, false);
                daoHandler = null;
            }
            return result;
        }

        /// <summary>
        /// Each call passes the previously returned id to UserModuleItemKeywords.GetNextID and
        /// stores the answer, so the ids one instance hands out depend on its earlier calls; the
        /// first call passes 0.
        /// </summary>
        public int GetNextID()
        {
            UserModuleItemKeywords userModuleItemKeywords = new UserModuleItemKeywords();
            nextID = userModuleItemKeywords.GetNextID(nextID);
            userModuleItemKeywords = null;
            return nextID;
        }
        #endregion
    }
}
