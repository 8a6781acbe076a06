/*
 * Reads, edits and soft-deletes category item rows held in an in-memory DataTable. Each Load
 * builds one SELECT that joins CATEGORYITEM to CATEGORY and may narrow it with a WHERE clause. It
 * runs that SELECT through easySuiteUpdateDAO_Handler, passes the result through UserCategoryItems
 * and keeps what comes back. The public currentDataTable field is shared state: Load calls and
 * every overload taking a DataTable replace it, and Find, Add, Change, Remove and Save all work on
 * whatever it holds. Edits stay in that table until Save hands it to UserCategoryItems.Save.
 */
using System;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.DALController;

namespace QuanoLix.easySuite.UpdateDAO
{
    public class CategoryItems
    {
        /// <summary>
        /// Working table shared by all members. It stays null until a Load or a DataTable-taking
        /// overload sets it. Add and Save do nothing to load it; the argument-less Find overloads
        /// load it on demand when it is null.
        /// </summary>
        public DataTable currentDataTable;
        /// <summary>
        /// Used both as the SQL table name in the SELECT and as the DataTable.TableName forced onto
        /// every loaded table.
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
        /// <summary>
        /// Not read from a stored column: the SELECT produces it as an empty string literal under
        /// this alias.
        /// </summary>
        public readonly string FIELD_CATEGORYITEMPARENTNAME = "CATEGORYITEMPARENTNAME";
        public readonly string FIELD_CATEGORYITEMLASTUPDATED = "CATEGORYITEMLASTUPDATED";
        public readonly string FIELD_CATEGORYITEMIMAGEFILENAME = "CATEGORYITEMIMAGEFILENAME";
        public readonly string FIELD_CATEGORYITEMEMBEDDEDIMAGE = "CATEGORYITEMEMBEDDEDIMAGE";
        public readonly string FIELD_CATEGORYITEMISDELETED = "CATEGORYITEMISDELETED";
        public readonly string FIELD_CATEGORYID = "CATEGORYID";

        public CategoryItems()
        {
        }

        /// <summary>
        /// Loads every row with no WHERE clause and, unlike LoadByCategory(int), never sets the
        /// parent foreign keys.
        /// </summary>
        public DataTable Load()
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            string sqlScript = getMainSelectScript();
            DataTable dataTable = handler.GetSystemDataTable(sqlScript, TABLE_NAME);

            UserCategoryItems userCategoryItems = new UserCategoryItems();
            dataTable = userCategoryItems.Load(dataTable);

            // The table that UserCategoryItems.Load returns is the one kept, so its name is set
            // back to CATEGORYITEM here whatever that call left it as.
            dataTable.TableName = TABLE_NAME;
            currentDataTable = dataTable;
            userCategoryItems = null;
            handler = null;
            return dataTable;
        }

        public DataTable Load(int id)
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            string sqlScript = getMainSelectScript();
            // The id is an int and is appended unquoted, e.g. id 7 adds "CATEGORYITEMID = 7" after
            // handler.SQLSCRIPT_WHERE.
            sqlScript = sqlScript + handler.SQLSCRIPT_WHERE +
                FIELD_CATEGORYITEMID + " = " + id;
            DataTable dataTable = handler.GetSystemDataTable(sqlScript, TABLE_NAME);

            UserCategoryItems userCategoryItems = new UserCategoryItems();
            dataTable = userCategoryItems.Load(dataTable, id);

            dataTable.TableName = TABLE_NAME;
            currentDataTable = dataTable;
            userCategoryItems = null;
            handler = null;
            return dataTable;
        }

        public DataTable Load(string name)
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            string sqlScript = getMainSelectScript();
            // The name is quoted with every single quote doubled, so "Bob's" becomes 'Bob''s'; a
            // null name is searched as ''.
            sqlScript = sqlScript + handler.SQLSCRIPT_WHERE +
                FIELD_CATEGORYITEMNAME + " = '" + (name ?? "").Replace("'", "''") + "'";
            DataTable dataTable = handler.GetSystemDataTable(sqlScript, TABLE_NAME);

            UserCategoryItems userCategoryItems = new UserCategoryItems();
            // UserCategoryItems receives the raw name, which may be null, not the escaped text
            // used in the SQL.
            dataTable = userCategoryItems.Load(dataTable, name);

            dataTable.TableName = TABLE_NAME;
            currentDataTable = dataTable;
            userCategoryItems = null;
            handler = null;
            return dataTable;
        }

        /// <summary>
        /// Same query as Load(), but when asked it also calls SetForeignKeys_Parent with the parent
        /// id and parent name columns after the table has been renamed.
        /// </summary>
        public DataTable Load(bool setParentForeignKey)
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            string sqlScript = getMainSelectScript();
            DataTable dataTable = handler.GetSystemDataTable(sqlScript, TABLE_NAME);

            UserCategoryItems userCategoryItems = new UserCategoryItems();
            dataTable = userCategoryItems.Load(dataTable);

            dataTable.TableName = TABLE_NAME;
            if (setParentForeignKey)
            {
                handler.SetForeignKeys_Parent(dataTable,
                    FIELD_CATEGORYITEMPARENTID, FIELD_CATEGORYITEMPARENTNAME);

            }
            currentDataTable = dataTable;

            userCategoryItems = null;
            handler = null;

            return dataTable;
        }

        /// <summary>
        /// Shortcut that always asks for parent foreign keys to be set.
        /// </summary>
        public DataTable LoadByCategory(int categoryid)
        {
            DataTable dataTable = LoadByCategory(categoryid, true);
            return dataTable;
        }

        public DataTable LoadByCategory(int categoryid, bool setParentForeignKey)
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            string sqlScript = getMainSelectScript();
            sqlScript = sqlScript + handler.SQLSCRIPT_WHERE +
                FIELD_CATEGORYITEMCATEGORYID + " = " + categoryid;
            DataTable dataTable = handler.GetSystemDataTable(sqlScript, TABLE_NAME);

            UserCategoryItems userCategoryItems = new UserCategoryItems();
            // The category filter is applied twice: once in the SQL WHERE clause and once through
            // UserCategoryItems.LoadByCategory.
            dataTable = userCategoryItems.LoadByCategory(dataTable, categoryid);

            dataTable.TableName = TABLE_NAME;
            if (setParentForeignKey)
            {
                handler.SetForeignKeys_Parent(dataTable,
                    FIELD_CATEGORYITEMPARENTID, FIELD_CATEGORYITEMPARENTNAME);

            }
            currentDataTable = dataTable;

            userCategoryItems = null;
            handler = null;

            return dataTable;
        }

        /// <summary>
        /// The script ends with ") " so callers can append handler.SQLSCRIPT_WHERE and a condition
        /// straight after it. Only the category name is qualified with the CATEGORY table prefix;
        /// the other fields are left unqualified.
        /// </summary>
        private string getMainSelectScript()
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            // Column order: item id, category id, CATEGORY.CATEGORYNAME, item name, description,
            // parent id, an empty literal as parent name, last updated, image file name, embedded
            // image, deleted flag.
            string sqlScript =
                handler.SQLSCRIPT_SELECT +
                FIELD_CATEGORYITEMID + handler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_CATEGORYITEMCATEGORYID + handler.SQLSCRIPT_FIELDDELIMITER +
                CATEGORY_TABLE_NAME + handler.SQLSCRIPT_TABLEDELIMITER +
                FIELD_CATEGORYNAME + handler.SQLSCRIPT_AS +
                FIELD_CATEGORYNAME + handler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_CATEGORYITEMNAME + handler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_CATEGORYITEMDESCRIPTION + handler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_CATEGORYITEMPARENTID + handler.SQLSCRIPT_FIELDDELIMITER +
                "''" + handler.SQLSCRIPT_AS +
                FIELD_CATEGORYITEMPARENTNAME + handler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_CATEGORYITEMLASTUPDATED + handler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_CATEGORYITEMIMAGEFILENAME + handler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_CATEGORYITEMEMBEDDEDIMAGE + handler.SQLSCRIPT_FIELDDELIMITER +
                FIELD_CATEGORYITEMISDELETED + " " +
                handler.SQLSCRIPT_FROM + "(" +
                TABLE_NAME + " " +
                handler.SQLSCRIPT_INNERJOIN +
                CATEGORY_TABLE_NAME + handler.SQLSCRIPT_ON + "(" +
                TABLE_NAME + handler.SQLSCRIPT_TABLEDELIMITER +
                FIELD_CATEGORYITEMCATEGORYID + handler.SQLSCRIPT_EQUALS +
                CATEGORY_TABLE_NAME + handler.SQLSCRIPT_TABLEDELIMITER +
                FIELD_CATEGORYID + ")" + ") ";

            handler = null;
            return sqlScript;
        }

        /// <summary>
        /// Returns whatever UserCategoryItems.Save reports for currentDataTable. It makes no null
        /// check first, so calling it before anything has set the table passes null through.
        /// </summary>
        public bool Save()
        {
            bool everythingIsFine = false;
            UserCategoryItems userCategoryItems = new UserCategoryItems();
            everythingIsFine = userCategoryItems.Save(currentDataTable);

            userCategoryItems = null;
            return everythingIsFine;
        }

        public bool Save(DataTable dataTable)
        {
            bool everythingIsFine = false;
            // Replaces the working table, so later argument-less calls also act on this table.
            currentDataTable = dataTable;

            everythingIsFine = Save();
            return everythingIsFine;
        }

        /// <summary>
        /// Rebinds the working table before searching. The Find, Add, Change and Remove overloads
        /// that take a DataTable all follow this pattern.
        /// </summary>
        public DataRow Find(DataTable dataTable, int id)
        {
            currentDataTable = dataTable;
            DataRow dataRow = Find(id);
            return dataRow;
        }

        /// <summary>
        /// When no table is held, this loads only the row with this id, not the full table. Later
        /// Finds, Adds and GetNextID calls then see just that subset.
        /// </summary>
        public DataRow Find(int id)
        {
            DataRow dataRow = null;
            if (currentDataTable == null)
            {
                currentDataTable = Load(id);
            }
            if (currentDataTable.Columns.Contains(FIELD_CATEGORYITEMID))
            {
                // Converting to Int32 lets the match work whatever type the id column holds. The
                // first match is returned; null is returned when nothing matches or the column is
                // absent.
                DataRow[] dataRows = currentDataTable.Select(
                    "Convert(" + FIELD_CATEGORYITEMID + ", 'System.Int32') = " + id);
                if (dataRows.Length > 0)
                {
                    dataRow = dataRows[0];
                }
            }
            return dataRow;
        }

        public DataRow Find(DataTable dataTable, string name)
        {
            currentDataTable = dataTable;
            DataRow dataRow = Find(name);
            return dataRow;
        }

        /// <summary>
        /// Loads the full table when none is held, then leaves the matching rules for the name to
        /// handler.Find.
        /// </summary>
        public DataRow Find(string name)
        {
            DataRow dataRow = null;
            if (currentDataTable == null)
            {
                currentDataTable = Load();
            }
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            dataRow = handler.Find(currentDataTable, name, FIELD_CATEGORYITEMNAME);

            handler = null;
            return dataRow;
        }

        public DataRow Find(DataTable dataTable, int categoryid, string name)
        {
            currentDataTable = dataTable;
            DataRow dataRow = Find(categoryid, name);
            return dataRow;
        }

        /// <summary>
        /// Both the category id and the name must match. The name is escaped as in Load(string),
        /// and null is returned when either column is missing.
        /// </summary>
        public DataRow Find(int categoryid, string name)
        {
            DataRow dataRow = null;
            if (currentDataTable == null)
            {
                currentDataTable = Load();
            }
            if (currentDataTable.Columns.Contains(FIELD_CATEGORYITEMCATEGORYID) &&
                currentDataTable.Columns.Contains(FIELD_CATEGORYITEMNAME))
            {
                DataRow[] dataRows = currentDataTable.Select(
                    "Convert(" + FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = " + categoryid +
                    " and " + FIELD_CATEGORYITEMNAME + " = '" + (name ?? "").Replace("'", "''") + "'");
                if (dataRows.Length > 0)
                {
                    dataRow = dataRows[0];
                }
            }
            return dataRow;
        }

        public DataRow[] Find(DataTable dataTable, bool isDeleted)
        {
            currentDataTable = dataTable;
            DataRow[] dataRows = Find(isDeleted);
            return dataRows;
        }

        /// <summary>
        /// Returns null, not an empty array, when the deleted-flag column is missing. Otherwise the
        /// filter reads, for example, "Convert(CATEGORYITEMISDELETED, 'System.Boolean') = True".
        /// </summary>
        public DataRow[] Find(bool isDeleted)
        {
            if (currentDataTable == null)
            {
                currentDataTable = Load();
            }
            string filter = "Convert(" + FIELD_CATEGORYITEMISDELETED + ", 'System.Boolean') = " + isDeleted;
            DataRow[] dataRows = null;
            if (currentDataTable.Columns.Contains(FIELD_CATEGORYITEMISDELETED))
            {
                dataRows = currentDataTable.Select(filter);
            }
            return dataRows;
        }

        public bool Add(DataTable dataTable, int categoryid, string name, string description, int parentid,
            DateTime lastupdated, string imagefilename, string embeddedimage
            )
        {
            bool result = false;
            currentDataTable = dataTable;

            result = Add(categoryid, name, description, parentid, lastupdated, imagefilename, embeddedimage);
            return result;
        }

        /// <summary>
        /// Returns false and adds nothing when currentDataTable is null. Only columns present in
        /// the table are filled, and any column not listed here keeps its DataTable default.
        /// </summary>
        public bool Add(int categoryid, string name, string description, int parentid,
            DateTime lastupdated, string imagefilename, string embeddedimage
            )
        {
            bool everythingIsFine = false;

            if (currentDataTable != null)
            {
                DataRow dataRow = currentDataTable.NewRow();
                if (currentDataTable.Columns.Contains(FIELD_CATEGORYITEMID))
                {
                    // The id comes from GetNextID over the rows currently held, not from the
                    // database.
                    dataRow[FIELD_CATEGORYITEMID] =
                        GetNextID(currentDataTable);
                }
                if (currentDataTable.Columns.Contains(FIELD_CATEGORYITEMCATEGORYID))
                {
                    dataRow[FIELD_CATEGORYITEMCATEGORYID] = categoryid;
                }
                if (currentDataTable.Columns.Contains(FIELD_CATEGORYITEMNAME))
                {
                    dataRow[FIELD_CATEGORYITEMNAME] = name;
                }
                if (currentDataTable.Columns.Contains(FIELD_CATEGORYITEMDESCRIPTION))
                {
                    dataRow[FIELD_CATEGORYITEMDESCRIPTION] = description;
                }
                if (currentDataTable.Columns.Contains(FIELD_CATEGORYITEMPARENTID))
                {
                    dataRow[FIELD_CATEGORYITEMPARENTID] = parentid;
                }
                if (currentDataTable.Columns.Contains(FIELD_CATEGORYITEMLASTUPDATED))
                {
                    dataRow[FIELD_CATEGORYITEMLASTUPDATED] = lastupdated;
                }
                if (currentDataTable.Columns.Contains(FIELD_CATEGORYITEMIMAGEFILENAME))
                {
                    dataRow[FIELD_CATEGORYITEMIMAGEFILENAME] = imagefilename;
                }
                if (currentDataTable.Columns.Contains(FIELD_CATEGORYITEMEMBEDDEDIMAGE))
                {
                    dataRow[FIELD_CATEGORYITEMEMBEDDEDIMAGE] = embeddedimage;
                }
                if (currentDataTable.Columns.Contains(FIELD_CATEGORYITEMISDELETED))
                {
                    // New rows always start as not deleted, whatever the caller intends.
                    dataRow[FIELD_CATEGORYITEMISDELETED] = false;
                }

                // Any exception from Rows.Add, such as a constraint violation, leaves the row out
                // of the table and the method returns false.
                try
                {
                    currentDataTable.Rows.Add(dataRow);
                    everythingIsFine = true;
                }
                catch (Exception)
                {
                    everythingIsFine = false;
                }
            }
            return everythingIsFine;
        }

        public bool Change(DataTable dataTable, int id, int categoryid, string name, string description, int parentid,
            DateTime lastupdated, string imagefilename, string embeddedimage
            )
        {
            bool result = false;
            currentDataTable = dataTable;

            result = Change(id, categoryid, name, description, parentid, lastupdated, imagefilename, embeddedimage);
            return result;
        }

        /// <summary>
        /// Find(id) may load a one-row table when none is held. The SetField calls stop at the
        /// first false. Fields set before that failure keep their new values, and the id and
        /// deleted flag are never touched.
        /// </summary>
        public bool Change(int id, int categoryid, string name, string description, int parentid,
            DateTime lastupdated, string imagefilename, string embeddedimage
            )
        {
            bool result = false;
            DataRow dataRow = Find(id);
            if (dataRow != null)
            {
                easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
                result = handler.SetField(currentDataTable, dataRow, FIELD_CATEGORYITEMCATEGORYID, categoryid);
                if (result)
                {
                    result = handler.SetField(currentDataTable, dataRow, FIELD_CATEGORYITEMNAME, name);
                }
                if (result)
                {
                    result = handler.SetField(currentDataTable, dataRow, FIELD_CATEGORYITEMDESCRIPTION, description);
                }
                if (result)
                {
                    result = handler.SetField(currentDataTable, dataRow, FIELD_CATEGORYITEMPARENTID, parentid);
                }
                if (result)
                {
                    result = handler.SetField(currentDataTable, dataRow, FIELD_CATEGORYITEMLASTUPDATED, lastupdated);
                }
                if (result)
                {
                    result = handler.SetField(currentDataTable, dataRow, FIELD_CATEGORYITEMIMAGEFILENAME, imagefilename);
                }
                if (result)
                {
                    result = handler.SetField(currentDataTable, dataRow, FIELD_CATEGORYITEMEMBEDDEDIMAGE, embeddedimage);
                }
                handler = null;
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
        /// Soft delete: the row stays in the table with its deleted flag set to true, and Save is
        /// still needed to store the change.
        /// </summary>
        public bool Remove(int id)
        {
            bool result = false;
            DataRow dataRow = Find(id);
            if (dataRow != null)
            {
                easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
                result = handler.SetField(currentDataTable, dataRow, FIELD_CATEGORYITEMISDELETED, true);

                handler = null;
            }
            return result;
        }

        public bool Remove(DataTable dataTable, string name)
        {
            bool result = false;
            currentDataTable = dataTable;

            result = Remove(name);
            return result;
        }

        /// <summary>
        /// Only the single row that handler.Find returns for this name is flagged; other rows with
        /// the same name are left as they are.
        /// </summary>
        public bool Remove(string name)
        {
            bool result = false;
            DataRow dataRow = Find(name);
            if (dataRow != null)
            {
                easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
                result = handler.SetField(currentDataTable, dataRow, FIELD_CATEGORYITEMISDELETED, true);

                handler = null;
            }
            return result;
        }

        /// <summary>
        /// The parameter hides the field of the same name, so the table passed in is scanned. Empty
        /// or DBNull ids count as 0, and non-numeric text makes Convert.ToInt32 throw. An empty
        /// table gives 500001, a maximum of 42 gives 500043, and a maximum of 500010 gives 500011.
        /// </summary>
        public int GetNextID(DataTable currentDataTable)
        {
            int maxID = 0;
            foreach (DataRow dataRow in currentDataTable.Rows)
            {
                int currentID = 0;
                if (dataRow[FIELD_CATEGORYITEMID].ToString() != "")
                {
                    currentID = Convert.ToInt32(dataRow[FIELD_CATEGORYITEMID].ToString());
                }
                //PROTECTION FROM USER DELETED ROWS
                //IF ID IS STILL LESS THAN USER-INPUT ID
                //START NUMBERING IT FROM USER-INPUT ID
                maxID = Math.Max(maxID, currentID);
            }
            // The offset is added only while the maximum stays below 500000, so once ids reach
            // that range they simply continue by one.
            if (maxID < 500000) maxID = maxID + 500000;
            int nextID = maxID + 1;

            return nextID;
        }
    }
}
