using System;
using System.Data;

namespace QuanoLix.easySuite.UpdateDAO
{
    public class Preferences
    {
        //used for error and warning messages
        private const string MODULENAME = "Preferences.cs";

        /// <summary>
        /// the current Preferences data table
        /// </summary>
        public DataTable currentDataTable;

        //used when instantiating a new data table
        public readonly string TABLE_NAME = "PREFERENCE";
        public readonly string PLURAL_TABLE_NAME = "PREFERENCES";
        public readonly string FIELD_KEYID = "KEYID";
        public readonly string FIELD_MODULEID = "MODULEID";
        public readonly string FIELD_KEYNAME = "KEYNAME";
        public readonly string FIELD_KEYVALUE = "KEYVALUE";

        /// <summary>
        /// constructor
        /// </summary>
        public Preferences()
        {

        }

        /// <summary>
        /// Loads all of the records for Preferences into a table.
        /// </summary>
        /// <returns>returns table of Preferences records</returns>
        public DataTable Load()
        {
            easySuiteUpdateDAO_Handler AMDAO_DAL = new easySuiteUpdateDAO_Handler();
            string sqlscript = getMainSelectScript();
            //get preferences data table
            DataTable dt = AMDAO_DAL.GetUserDataTable(sqlscript, TABLE_NAME);
            //set name
            dt.TableName = TABLE_NAME;
            //release resources
            AMDAO_DAL = null;

            // Each Load replaces the cached table, so any unsaved edits in the previous table are
            // no longer reached through this object.
            currentDataTable = dt;
            //return datatable
            return dt;
        }

        public DataTable Load(int id)
        {
            easySuiteUpdateDAO_Handler AMDAO_DAL = new easySuiteUpdateDAO_Handler();
            //set sql script to match keyid

            string sqlscript = getMainSelectScript() + AMDAO_DAL.SQLSCRIPT_WHERE + FIELD_KEYID + " = " + id;
            //get preferences data table
            DataTable dt = AMDAO_DAL.GetUserDataTable(sqlscript, TABLE_NAME);
            //release resources
            AMDAO_DAL = null;

            currentDataTable = dt;
            //return datatable
            return dt;
        }

        public DataTable Load(string name)
        {
            easySuiteUpdateDAO_Handler AMDAO_DAL = new easySuiteUpdateDAO_Handler();
            //set sql script to match keyname

            string sqlscript = getMainSelectScript() + AMDAO_DAL.SQLSCRIPT_WHERE + FIELD_KEYNAME + " = '" + EscapeQuotes(name) + "'";
            //get preferences data table
            DataTable dt = AMDAO_DAL.GetUserDataTable(sqlscript, TABLE_NAME);
            //release resources
            AMDAO_DAL = null;

            currentDataTable = dt;
            //return datatable
            return dt;
        }
        public DataTable LoadByModule(int moduleid)
        {
            easySuiteUpdateDAO_Handler AMDAO_DAL = new easySuiteUpdateDAO_Handler();
            string sqlscript = getMainSelectScript();
            sqlscript = sqlscript + AMDAO_DAL.SQLSCRIPT_WHERE + FIELD_MODULEID + " = " + moduleid;

            //get preferences data table
            DataTable dt = AMDAO_DAL.GetUserDataTable(sqlscript, TABLE_NAME);
            //release resources
            AMDAO_DAL = null;

            currentDataTable = dt;
            //return datatable
            return dt;
        }

        /// <summary>
        /// used when loading table into a select script
        /// keyid, moduleid, keyname, keyvalue
        /// </summary>
        /// <returns>returns a script for loading tables with the table fields</returns>
        private string getMainSelectScript()
        {
            easySuiteUpdateDAO_Handler AMDAO_DAL = new easySuiteUpdateDAO_Handler();

            // This produces the SELECT list of the four fields followed by FROM PREFERENCE and a
            // trailing space, so a WHERE clause can be appended straight after it.
            string sqlscript = AMDAO_DAL.SQLSCRIPT_SELECT +
                                FIELD_KEYID + AMDAO_DAL.SQLSCRIPT_FIELDDELIMITER +
                                FIELD_MODULEID + AMDAO_DAL.SQLSCRIPT_FIELDDELIMITER +
                                FIELD_KEYNAME + AMDAO_DAL.SQLSCRIPT_FIELDDELIMITER +
                                FIELD_KEYVALUE + " " +
                                AMDAO_DAL.SQLSCRIPT_FROM + TABLE_NAME + " ";
            AMDAO_DAL = null;
            return sqlscript;
        }

        /// <summary>
        /// doubles single quotes so a value can sit inside a quoted literal
        /// </summary>
        private static string EscapeQuotes(string value)
        {
            // Null passes through unchanged; only single quotes are altered.
            return value == null ? null : value.Replace("'", "''");
        }

        public DataRow Find(DataTable dataTable, int id)
        {
            currentDataTable = dataTable;
            return Find(id);
        }

        /// <summary>
        /// using the current datatable search for the keyid - returns the found row, otherwise returns null
        /// </summary>
        /// <param name="id"></param>
        public DataRow Find(int id)
        {
            DataRow dr = null;
            if (currentDataTable == null)
            {
                // Only records with this keyid are loaded, so the cached table becomes that
                // one-row subset; later Find(string) or Add calls then work against it rather than
                // the whole table.
                currentDataTable = Load(id);
            }

            // When the table lacks a KEYID column no search is run and null comes back, exactly as
            // for a missing id.
            if (currentDataTable.Columns.Contains(FIELD_KEYID))
            {
                // The Convert makes the match numeric, so a KEYID column typed as string still
                // compares equal to the int (for example "7" matches 7).
                DataRow[] drArray = currentDataTable.Select("Convert(" + FIELD_KEYID + ", 'System.Int32') = " + id);
                if (drArray.Length > 0)
                {
                    //found matching keyid - should only ever be 1 - but just in case only grab the one in the list
                    dr = drArray[0];
                }
            }
            return dr;
        }

        public DataRow Find(DataTable dataTable, string name)
        {
            currentDataTable = dataTable;
            return Find(name);
        }


        public DataRow Find(string name)
        {
            DataRow dr = null;
            if (currentDataTable == null)
            {
                // A null cache loads every preference, unlike Find(int), which loads only the
                // matching id.
                currentDataTable = Load();
            }

            easySuiteUpdateDAO_Handler dal = new easySuiteUpdateDAO_Handler();
            dr = dal.Find(currentDataTable, name, FIELD_KEYNAME);
            dal = null;

            return dr;
        }
        public DataRow[] FindByModuleID(DataTable dataTable, int moduleid)
        {
            currentDataTable = dataTable;
            return FindByModuleID(moduleid);
        }
        public DataRow[] FindByModuleID(int moduleid)
        {
            if (currentDataTable == null)
            {
                // Only this module's records are loaded into the cache, so a later Find by keyid
                // or name elsewhere searches just this module's rows.
                currentDataTable = LoadByModule(moduleid);
            }

            DataRow[] drArray = null;
            if (currentDataTable != null)
            {
                if (currentDataTable.Columns.Contains(FIELD_MODULEID))
                {
                    drArray = currentDataTable.Select("Convert(" + FIELD_MODULEID + ", 'System.Int32') = " + moduleid);
                }
            }
            // Null comes back when there is no table or no MODULEID column; an empty array comes
            // back when the column exists but nothing matches.
            return drArray;
        }
        public DataRow FindByModuleID(DataTable dataTable, int moduleid, string keyname)
        {
            currentDataTable = dataTable;
            return FindByModuleID(moduleid, keyname);
        }

        public DataRow FindByModuleID(int moduleid, string keyname)
        {
            DataRow dr = null;
            if (currentDataTable == null)
            {
                currentDataTable = LoadByModule(moduleid);
            }
            if (currentDataTable != null)
            {
                if (currentDataTable.Columns.Contains(FIELD_MODULEID) && currentDataTable.Columns.Contains(FIELD_KEYNAME))
                {
                    // The keyname goes through EscapeQuotes because it sits inside a quoted filter
                    // literal; an unescaped quote would break the Select expression.
                    DataRow[] drArray = currentDataTable.Select("Convert(" + FIELD_MODULEID + ", 'System.Int32') = " + moduleid + " And " + FIELD_KEYNAME + "= '" + EscapeQuotes(keyname) + "'");
                    if (drArray.Length > 0)
                    {
                        //found matching row - should only ever be 1 - but just in case only grab the one in the list
                        dr = drArray[0];
                    }
                }
            }
            return dr;
        }
        /// <summary>
        /// submit changes
        /// </summary>
        public bool Save()
        {
            bool result = false;
            UserPreferences dalUP = new UserPreferences();
            // The whole cached table, including any rows marked deleted, is passed to
            // UserPreferences for saving.
            result = dalUP.Save(this.currentDataTable);
            dalUP = null;
            return result;
        }

        public bool Save(DataTable dataTable)
        {
            bool result = false;
            // The given table becomes the cache first, so Save writes it and later calls keep
            // using it.
            this.currentDataTable = dataTable;
            result = Save();
            return result;
        }

        /// <summary>
        /// add a new preference
        /// </summary>
        public bool Add(DataTable dataTable, int moduleid, string keyname, string keyvalue)
        {
            bool result = false;
            this.currentDataTable = dataTable;
            result = Add(moduleid, keyname, keyvalue);
            return result;
        }

        public bool Add(int moduleid, string keyname, string keyvalue)
        {
            bool result = false;
            // With no table loaded nothing is added and false is returned; this overload never
            // loads a table itself.
            if (currentDataTable != null)
            {
                DataRow dr = currentDataTable.NewRow();
                if (currentDataTable.Columns.Contains(FIELD_KEYID))
                {
                    // The new key is max existing KEYID plus one, taken from the rows now in
                    // memory, so it is unique only within this table and not across other loads.
                    dr[FIELD_KEYID] = GetNextID(currentDataTable);
                }

                if (currentDataTable.Columns.Contains(FIELD_MODULEID))
                {
                    dr[FIELD_MODULEID] = moduleid;
                }

                if (currentDataTable.Columns.Contains(FIELD_KEYNAME))
                {
                    dr[FIELD_KEYNAME] = keyname;
                }
                if (currentDataTable.Columns.Contains(FIELD_KEYVALUE))
                {
                    dr[FIELD_KEYVALUE] = keyvalue;
                }
                // Rows.Add may throw, for example on a constraint clash; that failure is reported
                // as false instead of being propagated.
                try
                {
                    currentDataTable.Rows.Add(dr);
                    result = true;
                }
                catch (System.Exception)
                {
                    result = false;
                }
            }
            return result;
        }
        /// <summary>
        /// change an existing preference
        /// </summary>
        public bool Change(DataTable dataTable, int keyid, int moduleid, string keyname, string keyvalue)
        {
            bool result = false;
            this.currentDataTable = dataTable;
            result = Change(keyid, moduleid, keyname, keyvalue);
            return result;
        }

        public bool Change(int keyid, int moduleid, string keyname, string keyvalue)
        {
            bool result = false;
            // Find loads only this keyid when no table is cached, so the edit then applies to that
            // one-row table.
            DataRow dr = Find(keyid);
            if (dr != null)
            {
                easySuiteUpdateDAO_Handler dal = new easySuiteUpdateDAO_Handler();

                // The fields are set in order and the chain stops at the first failed SetField, so
                // a failure can leave the fields already set changed on the row.
                result = dal.SetField(currentDataTable, dr, FIELD_KEYID, keyid);
                if (result == true)
                {
                    result = dal.SetField(currentDataTable, dr, FIELD_MODULEID, moduleid);
                }
                if (result == true)
                {
                    result = dal.SetField(currentDataTable, dr, FIELD_KEYNAME, keyname);
                }

                if (result == true)
                {
                    result = dal.SetField(currentDataTable, dr, FIELD_KEYVALUE, keyvalue);
                }

                dal = null;
            }
            return result;
        }
        public bool Remove(DataTable dataTable, int keyid)
        {
            bool result = false;
            this.currentDataTable = dataTable;
            result = Remove(keyid);
            return result;
        }

        /// <summary>
        /// The result is set to true when a matching row was found and marked deleted.
        /// </summary>
        public bool Remove(int keyid)
        {
            bool result = false;
            DataRow dr = Find(keyid);
            if (dr != null)
            {
                // Delete only marks the row; the database is changed only when Save runs on this
                // table.
                dr.Delete();
                result = true;
            }
            return result;
        }
        public bool Remove(DataTable dataTable, string keyname)
        {
            bool result = false;
            this.currentDataTable = dataTable;
            result = Remove(keyname);
            return result;
        }

        public bool Remove(string keyname)
        {
            bool result = false;
            DataRow dr = Find(keyname);
            if (dr != null)
            {
                dr.Delete();
                result = true;
            }
            return result;
        }
        public bool Remove(DataTable dataTable, int moduleid, string keyname)
        {
            bool result = false;
            this.currentDataTable = dataTable;
            result = Remove(moduleid, keyname);
            return result;
        }

        public bool Remove(int moduleid, string keyname)
        {
            bool result = false;
            DataRow dr = FindByModuleID(moduleid, keyname);
            if (dr != null)
            {
                dr.Delete();
                result = true;
            }
            return result;
        }


        /// <summary>
        /// returns the next id from the supplied dataTable
        /// </summary>
        /// <param name="currentDataTable"></param>
        public int GetNextID(DataTable currentDataTable)
        {
            //create temporary max and natural value holder and set them to 0
            int max = 0;
            int nat = 0;
            //query datatable for the keyid
            foreach (DataRow dr in currentDataTable.Rows)
            {
                //obtain the highest key id - set max to returned id
                object keyValue = dr.RowState == DataRowState.Deleted ? dr[FIELD_KEYID, DataRowVersion.Original] : dr[FIELD_KEYID];
                max = Math.Max(max, Convert.ToInt32(keyValue.ToString()));
            }
            //add one to the max number and set
            nat = max + 1;
            // On an empty table the result is 1.
            return nat;
        }
    }
}
