/*
 * Keeps a preference table of key ID, module ID, key name and key value in currentDataTable, which
 * every other method reads or edits. The Load overloads fill it from stored procedures through
 * easyWebsitesConfigDAO_Handler. The Find methods filter it in memory, first loading it by their
 * own key when it is null or an unnamed empty table. Add, Change and Remove edit rows of that
 * table, and Save hands the whole table to UserPreferences, so edits must go to the same instance
 * and table before Save. Each overload that takes a DataTable makes it current and then calls its
 * partner.
 */
using System;
using System.Data;
using System.Data.OleDb;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyWebsites.ConfigDAO
{
    public class Preferences
    {
        const string MODULENAME = "Preferences.cs";

        /// <summary>
        /// Every Load replaces this table, and so does each overload that takes a DataTable. When a
        /// Find runs on a null table, the table it loads becomes the one that later Add, Change,
        /// Remove and Save work on.
        /// </summary>
        public DataTable currentDataTable;

        public readonly string TABLE_NAME = "PREFERENCE";
        public readonly string PLURAL_TABLE_NAME = "PREFERENCES";

        /// <summary>
        /// These are the column names of the loaded table, used both to index rows and to build
        /// Select filter strings.
        /// </summary>
        public readonly string FIELD_KEYID = "KEYID";
        public readonly string FIELD_MODULEID = "MODULEID";
        public readonly string FIELD_KEYNAME = "KEYNAME";
        public readonly string FIELD_KEYVALUE = "KEYVALUE";

        public readonly string SP_SELECT = "PREFERENCE_SELECT";
        public readonly string SP_SELECT_ALL = "PREFERENCE_SELECT_ALL";
        public readonly string SP_SELECT_BYNAME = "PREFERENCE_SELECT_BYNAME";
        public readonly string SP_SELECT_BYMODULE = "PREFERENCE_SELECT_BYMODULE";
        public readonly string SP_INSERT = "PREFERENCE_INSERT";
        public readonly string SP_UPDATE = "PREFERENCE_UPDATE";
        public readonly string SP_DELETE = "PREFERENCE_DELETE";

        /// <summary>
        /// Each keyed Load builds a one-element parameter array and puts its only parameter at
        /// KEYID_INDEX, slot 0, whether that parameter is an ID, a name or a module ID.
        /// </summary>
        public readonly int KEYID_INDEX = 0;
        public readonly int KEYMODULEID_INDEX = 1;
        public readonly int KEYNAME_INDEX = 2;
        public readonly int KEYVALUE_INDEX = 3;

        public readonly string KEYID_PARAMETERNAME = "@KeyID";
        public readonly string MODULEID_PARAMETERNAME = "@ModuleID";
        public readonly string KEYNAME_PARAMETERNAME = "@KeyName";
        public readonly string KEYVALUE_PARAMETERNAME = "@KeyValue";

        public Preferences()
        {
        }

        /// <summary>
        /// Fetches every row with SP_SELECT_ALL and no parameters, then names the table TABLE_NAME.
        /// A named table is not reloaded by the null-or-empty checks in Find and Add, even when it
        /// has no rows, because they reload only when the name is empty and there are no rows.
        /// </summary>
        public DataTable Load( )
        {
            easyWebsitesConfigDAO_Handler dbHandler = new easyWebsitesConfigDAO_Handler();
            DataTable dtExisting = dbHandler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            dtExisting.TableName = TABLE_NAME;
            dbHandler = null;

            currentDataTable = dtExisting;
            // AcceptChanges leaves every loaded row in the Unchanged state, so only edits made
            // afterwards show up as Added, Modified or Deleted rows.
            currentDataTable.AcceptChanges();
            return dtExisting;
        }

        /// <summary>
        /// Fetches the row for one key ID with SP_SELECT; unlike Load(), this does not set
        /// TableName itself.
        /// </summary>
        public DataTable Load( int id )
        {
            easyWebsitesConfigDAO_Handler dbHandler = new easyWebsitesConfigDAO_Handler();

            OleDbParameter[] parms = new OleDbParameter[1];
            OleDbParameter parameter0 = new OleDbParameter(KEYID_PARAMETERNAME, id);

            parms[KEYID_INDEX] = parameter0;

            DataTable dtExisting = dbHandler.GetUserDataTable(SP_SELECT, parms, TABLE_NAME);
            dbHandler = null;

            currentDataTable = dtExisting;
            currentDataTable.AcceptChanges();
            return dtExisting;
        }

        /// <summary>
        /// Fetches rows by key name with SP_SELECT_BYNAME. The name passes through
        /// FormatStringForSave before binding, whereas Find(string) filters on the raw name with
        /// its quotes doubled.
        /// </summary>
        public DataTable Load( string name )
        {
            easyWebsitesConfigDAO_Handler dbHandler = new easyWebsitesConfigDAO_Handler();
            CommonFormatFunctions common = new CommonFormatFunctions();

            OleDbParameter[] parms = new OleDbParameter[1];
            OleDbParameter parameter0 = new OleDbParameter(KEYNAME_PARAMETERNAME, common.FormatStringForSave(name));

            parms[KEYID_INDEX] = parameter0;

            DataTable dtExisting = dbHandler.GetUserDataTable(SP_SELECT_BYNAME, parms, TABLE_NAME);
            dbHandler = null;

            currentDataTable = dtExisting;
            currentDataTable.AcceptChanges();
            return dtExisting;
        }

        public DataTable LoadByModule( int moduleid )
        {
            easyWebsitesConfigDAO_Handler dbHandler = new easyWebsitesConfigDAO_Handler();

            OleDbParameter[] parms = new OleDbParameter[1];
            OleDbParameter parameter0 = new OleDbParameter(MODULEID_PARAMETERNAME, moduleid);

            parms[KEYID_INDEX] = parameter0;

            DataTable dtExisting = dbHandler.GetUserDataTable(SP_SELECT_BYMODULE, parms, TABLE_NAME);
            dbHandler = null;

            currentDataTable = dtExisting;
            currentDataTable.AcceptChanges();
            return dtExisting;
        }

        /// <summary>
        /// Makes dataTable current and searches it; passing null makes Find(int) load by ID
        /// instead.
        /// </summary>
        public DataRow Find( DataTable dataTable, int id )
        {
            this.currentDataTable = dataTable;

            DataRow found = Find(id);
            return found;
        }

        public DataRow Find( int id )
        {
            DataRow found = null;

            // Reloads only when there is no table, or when it has neither a name nor rows. A named
            // empty table, or an unnamed table with rows, is searched as it is.
            if ((this.currentDataTable == null) || ((this.currentDataTable.TableName == "") && (this.currentDataTable.Rows.Count == 0)))
            {
                this.currentDataTable = Load(id);
            }

            if (this.currentDataTable.Columns.Contains(FIELD_KEYID) == true)
            {
                DataRow[] foundRows;
                // Convert makes the match numeric whatever the column type. For id 7 the filter is
                // Convert(KEYID, 'System.Int32') = 7, and only the first match is returned; the
                // result is null when nothing matches or the column is absent.
                foundRows = this.currentDataTable.Select("Convert(" + FIELD_KEYID + ", 'System.Int32') = " + id);
                if (foundRows.Length > 0)
                {
                    found = foundRows[0];
                }
            }

            return found;
        }

        public DataRow Find( DataTable dataTable, string name )
        {
            this.currentDataTable = dataTable;

            DataRow found = Find(name);
            return found;
        }

        public DataRow Find( string name )
        {
            DataRow found = null;

            if ((this.currentDataTable == null) || ((this.currentDataTable.TableName == "") && (this.currentDataTable.Rows.Count == 0)))
            {
                this.currentDataTable = Load(name);
            }

            if (this.currentDataTable.Columns.Contains(FIELD_KEYNAME) == true)
            {
                string quote = "'";
                // Select filters delimit strings with single quotes, so each quote is doubled: a'b
                // becomes KEYNAME = 'a''b'.
                if (name.Contains(quote))
                {
                    name = name.Replace(quote, quote + quote);
                }

                DataRow[] foundRows;
                foundRows = this.currentDataTable.Select(FIELD_KEYNAME + " = '" + name + "'");
                if (foundRows != null)
                {
                    if (foundRows.Length > 0)
                    {
                        found = foundRows[0];
                    }
                }
            }

            return found;
        }

        public DataRow[] FindByModuleID( DataTable dataTable, int moduleid )
        {
            this.currentDataTable = dataTable;

            DataRow[] found = FindByModuleID(moduleid);
            return found;
        }

        /// <summary>
        /// Returns every row of the module, an empty array when none match, and null when the table
        /// has no MODULEID column. For moduleid 4 the filter is Convert(MODULEID, 'System.Int32') =
        /// 4.
        /// </summary>
        public DataRow[] FindByModuleID( int moduleid )
        {
            DataRow[] foundRows;

            if ((this.currentDataTable == null) || ((this.currentDataTable.TableName == "") && (this.currentDataTable.Rows.Count == 0)))
            {
                this.currentDataTable = LoadByModule(moduleid);
            }

            foundRows = null;
            if (this.currentDataTable.Columns.Contains(FIELD_MODULEID) == true)
            {
                foundRows =  this.currentDataTable.Select("Convert(" + FIELD_MODULEID + ", 'System.Int32') = " + moduleid);
            }

            return foundRows;
        }

        public DataRow FindByModuleID( DataTable dataTable, int moduleid, string keyname)
        {
            this.currentDataTable = dataTable;

            DataRow found = FindByModuleID(moduleid, keyname);
            return found;
        }

        /// <summary>
        /// Finds the first row matching both module and key name, loading the module's rows first
        /// if needed. Both columns must exist, or the result is null.
        /// </summary>
        public DataRow FindByModuleID( int moduleid, string keyname )
        {
            DataRow found = null;

            if ((this.currentDataTable == null) || ((this.currentDataTable.TableName == "") && (this.currentDataTable.Rows.Count == 0)))
            {
                this.currentDataTable = LoadByModule(moduleid);
            }

            DataRow[] foundRows;
            foundRows = null;
            if ((this.currentDataTable.Columns.Contains(FIELD_MODULEID) == true) &&
                (this.currentDataTable.Columns.Contains(FIELD_KEYNAME) == true))
            {
                string quote = "'";
                // Quotes are doubled as in Find(string). A null keyname is checked here, and when
                // concatenated into the filter it becomes an empty string, so it matches rows
                // whose key name is empty.
                if ((keyname != null) && keyname.Contains(quote))
                {
                    keyname = keyname.Replace(quote, quote + quote);
                }

                // For moduleid 3 and keyname a'b the filter reads Convert(MODULEID,
                // 'System.Int32') = 3 And KEYNAME= 'a''b'.
                foundRows =  this.currentDataTable.Select("Convert(" + FIELD_MODULEID + ", 'System.Int32') = " + moduleid + " And " + FIELD_KEYNAME + "= '" + keyname + "'");
                if (foundRows != null)
                {
                    if (foundRows.Length > 0)
                    {
                        found = foundRows[0];
                    }
                }
            }

            return found;
        }

        /// <summary>
        /// Passes the whole current table, with whatever rows Add, Change and Remove have marked,
        /// to UserPreferences.Save and returns its result.
        /// </summary>
        public bool Save( )
        {
            bool success = false;

            UserPreferences userPreference = new UserPreferences();
            success = userPreference.Save(currentDataTable);
            userPreference = null;

            return success;
        }

        public bool Save( DataTable dataTable )
        {
            bool success = false;

            this.currentDataTable = dataTable;
            success = Save( );

            return success;
        }

        public bool Add( DataTable dataTable, int moduleid, string keyname, string keyvalue)
        {
            bool success = false;

            this.currentDataTable = dataTable;

            success = Add(moduleid, keyname, keyvalue);

            return success;
        }

        /// <summary>
        /// Appends a new row to the current table, loading every preference first if there is none.
        /// The key ID comes from GetNextID, so each Add costs one call to UserPreferences.
        /// </summary>
        public bool Add( int moduleid, string keyname, string keyvalue )
        {
            bool success = false;

            if ((this.currentDataTable == null) || ((this.currentDataTable.TableName == "") && (this.currentDataTable.Rows.Count == 0)))
            {
                this.currentDataTable = Load();
            }

            DataRow trow = this.currentDataTable.NewRow();

            trow[FIELD_KEYID] = GetNextID();
            trow[FIELD_MODULEID] = moduleid;
            trow[FIELD_KEYNAME] = keyname;
            trow[FIELD_KEYVALUE] = keyvalue;

            // Rows.Add throws when the row breaks a table constraint, such as a duplicate key if a
            // primary key is defined. That error becomes a false result instead of an exception.
            try
            {
                this.currentDataTable.Rows.Add(trow);
                success = true;
            }
            catch (Exception ex)
            {
                string strMessage = ex.Message;
                success = false;
            }

            return success;
        }

        public bool Change( DataTable dataTable, int keyid, int moduleid, string keyname, string keyvalue)
        {
            bool success = false;

            this.currentDataTable = dataTable;

            success = Change(keyid, moduleid, keyname, keyvalue);

            return success;
        }

        /// <summary>
        /// Updates the row found by keyid through the handler's SetField, one column at a time in
        /// ID, module, name, value order, stopping at the first failure. Columns set before that
        /// failure keep their new values, and a missing row gives false.
        /// </summary>
        public bool Change( int keyid, int moduleid, string keyname, string keyvalue )
        {
            bool success = false;

            DataRow trow = Find(keyid);
            if (trow != null)
            {
                easyWebsitesConfigDAO_Handler dbHandler = new easyWebsitesConfigDAO_Handler();

                // The key ID is written back with the same value it was found by.
                success = dbHandler.SetField(this.currentDataTable, trow, FIELD_KEYID, keyid);
                if (success == true)
                {
                    success = dbHandler.SetField(this.currentDataTable, trow, FIELD_MODULEID, moduleid);
                }

                if (success == true)
                {
                    success = dbHandler.SetField(this.currentDataTable, trow, FIELD_KEYNAME, keyname);
                }

                if (success == true)
                {
                    success = dbHandler.SetField(this.currentDataTable, trow, FIELD_KEYVALUE, keyvalue);
                }

                dbHandler = null;
            }

            return success;
        }

        public bool Remove( DataTable dataTable, int keyid )
        {
            bool success = false;

            this.currentDataTable = dataTable;

            success = Remove(keyid);

            return success;
        }

        /// <summary>
        /// Delete only marks the row. The removal reaches the database on Save. The result is
        /// true when a row was found.
        /// </summary>
        public bool Remove( int keyid )
        {
            bool success = false;

            DataRow trow = Find(keyid);
            if (trow != null)
            {
                trow.Delete();
                success = true;
            }

            return success;
        }

        public bool Remove( DataTable dataTable, string keyname )
        {
            bool success = false;

            this.currentDataTable = dataTable;

            success = Remove(keyname);

            return success;
        }

        /// <summary>
        /// Marks only the first row with that key name as deleted; further rows with the same name
        /// stay untouched.
        /// </summary>
        public bool Remove( string keyname )
        {
            bool success = false;

            DataRow trow = Find(keyname);
            if (trow != null)
            {
                trow.Delete();
                success = true;
            }

            return success;
        }

        public bool Remove( DataTable dataTable, int moduleid, string keyname )
        {
            bool success = false;

            this.currentDataTable = dataTable;

            success = Remove(moduleid, keyname);

            return success;
        }

        /// <summary>
        /// Works like Remove(string) but matches module and key name together, so a name shared
        /// across modules removes only this module's row.
        /// </summary>
        public bool Remove( int moduleid, string keyname )
        {
            bool success = false;

            DataRow trow = FindByModuleID( moduleid, keyname);
            if (trow != null)
            {
                trow.Delete();
                success = true;
            }

            return success;
        }

        /// <summary>
        /// Asks UserPreferences for the next key ID on every call; the value is not cached here.
        /// </summary>
        public int GetNextID()
        {
            int nextid = 0;

            UserPreferences userPreferences = new UserPreferences();
            nextid = userPreferences.GetNextID();
            userPreferences = null;

            return nextid;
        }

    }
}
