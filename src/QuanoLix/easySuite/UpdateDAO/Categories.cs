/*
 * Loads, edits and saves CATEGORY rows held in currentDataTable. Each Load builds its SQL from
 * getMainSelectScript and fetches it with easySuiteUpdateDAO_Handler. It then passes the table
 * through the matching UserCategories overload and keeps the table that call returns. Add, Change
 * and Remove change rows only in memory; Remove sets CATEGORYISDELETED instead of deleting the
 * row, and Save hands the whole table to UserCategories.Save. Overloads taking a DataTable replace
 * currentDataTable first, and Find reloads only when it is null, so edits act on whatever table
 * the last call left.
 */
using System;
using System.Data;

using QuanoLix.easySuite.Controllers.CommonFunctions;


namespace QuanoLix.easySuite.UpdateDAO
{
    public class Categories
    {
        /// <summary>
        /// Every method shares this table. Change or Find(int) on an empty instance fills it with a
        /// single-id table, so a following Add would compute its next id from that one row only.
        /// </summary>
        public DataTable currentDataTable;

        public readonly String TABLE_NAME = "CATEGORY";
        public readonly String PLURAL_TABLE_NAME = "CATEGORIES";
        public readonly String FIELD_CATEGORYID = "CATEGORYID";
        public readonly String FIELD_CATEGORYNAME = "CATEGORYNAME";
        public readonly String FIELD_CATEGORYDESCRIPTION = "CATEGORYDESCRIPTION";
        public readonly String FIELD_CATEGORYPARENTID = "CATEGORYPARENTID";
        public readonly String FIELD_CATEGORYISDELETED = "CATEGORYISDELETED";

        public Categories() { }

        public DataTable Load()
        {
            easySuiteUpdateDAO_Handler daoHandler = new easySuiteUpdateDAO_Handler();
            String selectScript = getMainSelectScript();

            DataTable categoryDataTable = daoHandler.GetSystemDataTable(selectScript, TABLE_NAME);

            // The fetched table goes through UserCategories.Load. The table returned by that call,
            // not the fetched one, becomes both the result and currentDataTable.
            UserCategories userCategories = new UserCategories();
            categoryDataTable = userCategories.Load(categoryDataTable);

            categoryDataTable.TableName = TABLE_NAME;

            currentDataTable = categoryDataTable;

            userCategories = null;
            daoHandler = null;

            return categoryDataTable;
        }

        public DataTable Load(int id)
        {
            easySuiteUpdateDAO_Handler daoHandler = new easySuiteUpdateDAO_Handler();
            String selectScript = getMainSelectScript();

            // The int id concatenates as a numeric literal; id 12 filters on CATEGORYID = 12. The
            // same id is also passed to UserCategories.Load below.
            selectScript = selectScript + daoHandler.SQLSCRIPT_WHERE + FIELD_CATEGORYID + " = " + id;

            DataTable categoryDataTable = daoHandler.GetSystemDataTable(selectScript, TABLE_NAME);

            UserCategories userCategories = new UserCategories();
            categoryDataTable = userCategories.Load(categoryDataTable, id);

            categoryDataTable.TableName = TABLE_NAME;

            currentDataTable = categoryDataTable;

            userCategories = null;
            daoHandler = null;

            return categoryDataTable;
        }

        public DataTable Load(String name)
        {
            easySuiteUpdateDAO_Handler daoHandler = new easySuiteUpdateDAO_Handler();
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

            String selectScript = getMainSelectScript();

            // The name passes through CommonFormatFunctions.FormatStringForSave before it is
            // placed between single quotes in the WHERE clause.
            selectScript = selectScript + daoHandler.SQLSCRIPT_WHERE + FIELD_CATEGORYNAME + " = '" + commonFormatFunctions.FormatStringForSave(name) + "'";

            DataTable categoryDataTable = daoHandler.GetSystemDataTable(selectScript, TABLE_NAME);

            UserCategories userCategories = new UserCategories();
            categoryDataTable = userCategories.Load(categoryDataTable, name);

            categoryDataTable.TableName = TABLE_NAME;

            currentDataTable = categoryDataTable;

            userCategories = null;
            daoHandler = null;
            commonFormatFunctions = null;

            return categoryDataTable;
        }

        public DataTable LoadByModule(int moduleid)
        {
            easySuiteUpdateDAO_Handler daoHandler = new easySuiteUpdateDAO_Handler();
            String selectScript = getMainSelectScript();

            // modify the select script to a join of the selectScript and MODULECATEGORY
            selectScript = selectScript + daoHandler.SQLSCRIPT_INNERJOIN + "MODULECATEGORY" + daoHandler.SQLSCRIPT_ON + "MODULECATEGORY.MODULECATEGORYCATEGORYID" + daoHandler.SQLSCRIPT_EQUALS + TABLE_NAME + "." + FIELD_CATEGORYID;
            // The module filter applies to MODULECATEGORY after the inner join, so moduleid 3
            // keeps only categories with a link row whose MODULECATEGORYMODULEID is 3. A category
            // linked twice to that module comes back twice.
            selectScript = selectScript + daoHandler.SQLSCRIPT_WHERE + "MODULECATEGORY.MODULECATEGORYMODULEID" + daoHandler.SQLSCRIPT_EQUALS + moduleid;

            DataTable categoryDataTable = daoHandler.GetSystemDataTable(selectScript, TABLE_NAME);

            UserCategories userCategories = new UserCategories();
            categoryDataTable = userCategories.LoadByModule(categoryDataTable, moduleid);

            categoryDataTable.TableName = TABLE_NAME;

            currentDataTable = categoryDataTable;

            userCategories = null;
            daoHandler = null;

            return categoryDataTable;
        }

        /// <summary>
        /// Selects the five category columns and wraps the table name in the handler's bracket
        /// tokens. The trailing space lets Load(int), Load(String) and LoadByModule append WHERE or
        /// INNER JOIN directly.
        /// </summary>
        private String getMainSelectScript()
        {
            easySuiteUpdateDAO_Handler daoHandler = new easySuiteUpdateDAO_Handler();

            String selectScript =
                daoHandler.SQLSCRIPT_SELECT
                + FIELD_CATEGORYID + daoHandler.SQLSCRIPT_FIELDDELIMITER
                + FIELD_CATEGORYNAME + daoHandler.SQLSCRIPT_FIELDDELIMITER
                + FIELD_CATEGORYDESCRIPTION + daoHandler.SQLSCRIPT_FIELDDELIMITER
                + FIELD_CATEGORYPARENTID + daoHandler.SQLSCRIPT_FIELDDELIMITER
                + FIELD_CATEGORYISDELETED
                + " "
                + daoHandler.SQLSCRIPT_FROM
                + daoHandler.SQLSCRIPT_LEFT_BRACKET
                + TABLE_NAME + daoHandler.SQLSCRIPT_RIGHT_BRACKET + " ";

            daoHandler = null;

            return selectScript;
        }

        /// <summary>
        /// Hands currentDataTable, including any rows added or flagged by Add, Change and Remove,
        /// to UserCategories.Save and returns its result.
        /// </summary>
        public bool Save()
        {
            bool ret = false;

            UserCategories userCategories = new UserCategories();
            ret = userCategories.Save(currentDataTable);

            userCategories = null;

            return ret;
        }

        public bool Save(DataTable dataTable)
        {
            bool ret = false;

            currentDataTable = dataTable;
            ret = Save();

            return ret;
        }

        public DataRow Find(System.Data.DataTable dataTable, int id)
        {
            currentDataTable = dataTable;
            DataRow foundUserRow = Find(id);
            return foundUserRow;
        }

        /// <summary>
        /// With no table held, this loads only the requested id. Otherwise it searches the held
        /// table with a numeric Convert and returns the first match, or null when nothing matches
        /// or the column is missing.
        /// </summary>
        public DataRow Find(int id)
        {
            DataRow foundUserRow = null;

            if (currentDataTable == null)
            {
                currentDataTable = Load(id);
            }

            if (currentDataTable.Columns.Contains(FIELD_CATEGORYID))
            {
                DataRow[] userDataRowArray = currentDataTable.Select("Convert(" + FIELD_CATEGORYID + ", 'System.Int32') = " + id);

                if (userDataRowArray.Length > 0)
                {
                    foundUserRow = userDataRowArray[0];
                }
            }

            return foundUserRow;
        }

        public DataRow Find(System.Data.DataTable dataTable, String name)
        {
            currentDataTable = dataTable;
            DataRow foundUserRow = Find(name);
            return foundUserRow;
        }

        /// <summary>
        /// Loads every category when no table is held, then leaves matching on CATEGORYNAME to the
        /// handler.
        /// </summary>
        public DataRow Find(String name)
        {
            DataRow foundUserRow = null;

            if (currentDataTable == null)
            {
                currentDataTable = Load();
            }

            easySuiteUpdateDAO_Handler daoHandler = new easySuiteUpdateDAO_Handler();

            foundUserRow = daoHandler.Find(currentDataTable, name, FIELD_CATEGORYNAME);

            daoHandler = null;

            return foundUserRow;
        }

        public bool Add(System.Data.DataTable dataTable, String name, String description, int parentid)
        {
            bool ret = false;

            currentDataTable = dataTable;
            ret = Add(name, description, parentid);
            return ret;
        }

        /// <summary>
        /// Returns false and changes nothing when no table is held. Each field is written only if
        /// the table has that column, and the new row is marked not deleted.
        /// </summary>
        public bool Add(String name, String description, int parentid)
        {
            bool ret = false;

            if (currentDataTable != null)
            {
                DataRow newDataRow;
                newDataRow = currentDataTable.NewRow();

                if (currentDataTable.Columns.Contains(FIELD_CATEGORYID))
                {
                    // The id comes from GetNextID before this row is added, so each Add counts the
                    // rows added by earlier Adds.
                    newDataRow[FIELD_CATEGORYID] = GetNextID(currentDataTable);
                }

                if (currentDataTable.Columns.Contains(FIELD_CATEGORYNAME))
                {
                    newDataRow[FIELD_CATEGORYNAME] = name;
                }

                if (currentDataTable.Columns.Contains(FIELD_CATEGORYDESCRIPTION))
                {
                    newDataRow[FIELD_CATEGORYDESCRIPTION] = description;
                }

                if (currentDataTable.Columns.Contains(FIELD_CATEGORYPARENTID))
                {
                    newDataRow[FIELD_CATEGORYPARENTID] = parentid;
                }

                if (currentDataTable.Columns.Contains(FIELD_CATEGORYISDELETED))
                {
                    newDataRow[FIELD_CATEGORYISDELETED] = false;
                }

                // Any exception from Rows.Add, such as a constraint violation, yields false and
                // leaves the row out of the table.
                try
                {
                    currentDataTable.Rows.Add(newDataRow);
                    ret = true;
                }
                catch (Exception)
                {
                    ret = false;
                }
            }

            return ret;
        }

        public bool Change(System.Data.DataTable dataTable, int id, String name, String description, int parentid)
        {
            bool ret = false;

            currentDataTable = dataTable;
            ret = Change(id, name, description, parentid);
            return ret;
        }

        /// <summary>
        /// Finds the row by id, loading it first if no table is held, and returns false when the
        /// row is absent. The SetField calls run in order and stop at the first false. If writing
        /// the name fails, the id has already been written while the description and parent stay
        /// unchanged.
        /// </summary>
        public bool Change(int id, String name, String description, int parentid)
        {
            bool ret = false;

            DataRow foundCategory = Find(id);

            if (foundCategory != null)
            {
                easySuiteUpdateDAO_Handler daoHandler = new easySuiteUpdateDAO_Handler();

                ret = (daoHandler.SetField(currentDataTable, foundCategory, FIELD_CATEGORYID, id));
                if (ret) { ret = (daoHandler.SetField(currentDataTable, foundCategory, FIELD_CATEGORYNAME, name)); }
                if (ret) { ret = (daoHandler.SetField(currentDataTable, foundCategory, FIELD_CATEGORYDESCRIPTION, description)); }
                if (ret) { ret = (daoHandler.SetField(currentDataTable, foundCategory, FIELD_CATEGORYPARENTID, parentid)); }

                daoHandler = null;
            }

            return ret;
        }

        public bool Remove(System.Data.DataTable dataTable, int id)
        {
            bool ret = false;
            currentDataTable = dataTable;
            ret = Remove(id);
            return ret;
        }

        /// <summary>
        /// Soft delete: the row stays in currentDataTable and only CATEGORYISDELETED is set through
        /// SetField. Returns false when no row has this id.
        /// </summary>
        public bool Remove(int id)
        {
            bool ret = false;

            DataRow foundDataRow = Find(id);

            if (foundDataRow != null)
            {
                easySuiteUpdateDAO_Handler daoHandler = new easySuiteUpdateDAO_Handler();
                ret = daoHandler.SetField(currentDataTable, foundDataRow, FIELD_CATEGORYISDELETED, true);
                daoHandler = null;
            }

            return ret;
        }

        public bool Remove(System.Data.DataTable dataTable, String name)
        {
            bool ret = false;
            currentDataTable = dataTable;
            ret = Remove(name);
            return ret;
        }

        /// <summary>
        /// Same soft delete as Remove(int), but the row is found by name. Finding by name loads
        /// every category if no table is held.
        /// </summary>
        public bool Remove(String name)
        {
            bool ret = false;

            DataRow foundDataRow = Find(name);

            if (foundDataRow != null)
            {
                easySuiteUpdateDAO_Handler daoHandler = new easySuiteUpdateDAO_Handler();
                ret = (daoHandler.SetField(currentDataTable, foundDataRow, FIELD_CATEGORYISDELETED, true));
                daoHandler = null;
            }

            return ret;
        }

        /// <summary>
        /// Takes the highest CATEGORYID in the given table and lifts it above 500000 if it is
        /// lower, then adds one. For example, max 42 gives 500043, max 500010 gives 500011, and an
        /// empty table gives 500001.
        /// </summary>
        public int GetNextID(DataTable currentDataTable)
        {
            // The parameter shares the field's name, so only the table passed in is scanned.
            int MAX_ID = 0;

            foreach (DataRow currentRow in currentDataTable.Rows)
            {
                MAX_ID = (Math.Max(MAX_ID, Convert.ToInt32(currentRow[FIELD_CATEGORYID].ToString())));
            }

            if (MAX_ID < 500000)
            {
                MAX_ID = MAX_ID + 500000;
            }
            int retval = MAX_ID + 1;

            return retval;
        }
    }
}
