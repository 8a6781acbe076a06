/*
 * Loads chart column definitions from the COLUMN table joined to CHARTTYPE, passes each result
 * through UserColumns, and keeps it in currentDataTable. The Find, Add, Change and Remove methods
 * then work on that held table in memory, and Save hands it to UserColumns.Save. Every overload
 * that takes a DataTable first replaces currentDataTable with it and then calls the matching
 * overload without one. Removal only sets the COLUMNISDELETED flag on the row, so the row stays in
 * the table.
 */
using System;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.UpdateDAO
{
    public class Columns
    {
        #region Field , Property  and Constructor Region

        /// <summary>
        /// Shared working table for all members. It is replaced by each Load call and each
        /// DataTable-taking overload. The Find methods load into it only when it is null, so a
        /// table loaded earlier is searched even if it was filtered to other rows.
        /// </summary>
        public DataTable currentDataTable;

        public readonly string TABLE_NAME = "COLUMN";
        public readonly string PLURAL_TABLE_NAME = "COLUMNS";

        public readonly string CHARTTYPE_TABLE_NAME = "CHARTTYPE";
        
        public readonly string FIELD_COLUMNID = "COLUMNID";
        public readonly string FIELD_COLUMNCHARTTYPEID = "COLUMNCHARTTYPEID";
        public readonly string FIELD_CHARTTYPENAME = "CHARTTYPENAME";
        public readonly string FIELD_COLUMNMAPPINGNAME = "COLUMNMAPPINGNAME";
        public readonly string FIELD_COLUMNNAME = "COLUMNNAME";
        public readonly string FIELD_COLUMNWIDTH = "COLUMNWIDTH";
        public readonly string FIELD_COLUMNALIGNMENT = "COLUMNALIGNMENT";
        public readonly string FIELD_COLUMNISDELETED = "COLUMNISDELETED";

        public readonly string FIELD_CHARTTYPEID = "CHARTTYPEID";

        public Columns()
		{
        }

        #endregion

        #region Load Datatable Region

        /// <summary>
        /// Selects every column row ordered by COLUMNID, then lets UserColumns.Load rework the
        /// table. The name is reset to TABLE_NAME afterwards, so the returned table always carries
        /// that name whatever UserColumns.Load returns.
        /// </summary>
        public DataTable Load()
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

            string sqlScript = getMainSelectScript();
            sqlScript += " ORDER BY " + this.FIELD_COLUMNID;

            DataTable dttbl = handler.GetSystemDataTable(sqlScript, this.TABLE_NAME);

            //Load user table attributional set
            UserColumns UserColumns = new UserColumns();
            dttbl = UserColumns.Load(dttbl);
            dttbl.TableName = this.TABLE_NAME;
            this.currentDataTable = dttbl;
            UserColumns = null;

            handler = null;
            return dttbl;
        }

        public DataTable Load(int id)
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

            string sqlScript = getMainSelectScript();
            // id is an int and is concatenated directly, so id 7 adds a filter of COLUMNID = 7
            // followed by ORDER BY COLUMNID.
            sqlScript += handler.SQLSCRIPT_WHERE + this.FIELD_COLUMNID + " = " + id;
            sqlScript += " ORDER BY " + this.FIELD_COLUMNID;

            DataTable dttbl = handler.GetSystemDataTable(sqlScript, this.TABLE_NAME);

            //Load user table attributional set
            UserColumns UserColumns = new UserColumns();
            dttbl = UserColumns.Load(dttbl, id);
            dttbl.TableName = this.TABLE_NAME;
            this.currentDataTable = dttbl;
            UserColumns = null;

            handler = null;
            return dttbl;
        }

        public DataTable Load(string name)
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            CommonFormatFunctions fmt = new CommonFormatFunctions();

            string sqlScript = getMainSelectScript();
            // The name is passed through FormatStringForSave before it is wrapped in single
            // quotes. Unlike the other loads, this query has no ORDER BY.
            sqlScript += handler.SQLSCRIPT_WHERE + this.FIELD_COLUMNMAPPINGNAME + " = '" + fmt.FormatStringForSave(name) + "'";

            DataTable dttbl = handler.GetSystemDataTable(sqlScript, this.TABLE_NAME);

            //Load user table attributional set
            UserColumns UserColumns = new UserColumns();
            dttbl = UserColumns.Load(dttbl, name);
            dttbl.TableName = this.TABLE_NAME;
            this.currentDataTable = dttbl;
            UserColumns = null;

            handler = null;
            fmt = null;
            return dttbl;
        }

        public DataTable LoadByChartType(int id)
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

            string sqlScript = getMainSelectScript();
            sqlScript += handler.SQLSCRIPT_WHERE + this.FIELD_COLUMNCHARTTYPEID + " = " + id;
            sqlScript += " ORDER BY " + this.FIELD_COLUMNID;

            DataTable dttbl = handler.GetSystemDataTable(sqlScript, this.TABLE_NAME);

            //Load user table attributional set
            UserColumns UserColumns = new UserColumns();
            // Uses the chart-type variant of UserColumns loading, so the user layer is applied to
            // the same chart type that filtered the query.
            dttbl = UserColumns.LoadByChartType(dttbl, id);
            dttbl.TableName = this.TABLE_NAME;
            this.currentDataTable = dttbl;
            UserColumns = null;

            handler = null;
            return dttbl;
        }

        /// <summary>
        /// Uses the same chart type filter as LoadByChartType, but skips UserColumns and ordering,
        /// so it returns the COLUMN rows exactly as the query yields them.
        /// </summary>
        public DataTable LoadDefault(int id)
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

            string sqlScript = getMainSelectScript();
            sqlScript += handler.SQLSCRIPT_WHERE + this.FIELD_COLUMNCHARTTYPEID + " = " + id;

            DataTable dttbl = handler.GetSystemDataTable(sqlScript, this.TABLE_NAME);
            dttbl.TableName = this.TABLE_NAME;
            this.currentDataTable = dttbl;

            handler = null;
            return dttbl;
        }

        private string getMainSelectScript()
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

            // Aliases COLUMN as C and inner joins CHARTTYPE on the chart type id, so a column
            // whose chart type has no CHARTTYPE row is not returned. COLUMNISDELETED is selected
            // as the literal false, so every loaded row starts as not deleted. The trailing space
            // lets callers append WHERE or ORDER BY text directly.
            string sqlScript =
                handler.SQLSCRIPT_SELECT + this.FIELD_COLUMNID +
                handler.SQLSCRIPT_FIELDDELIMITER + this.FIELD_COLUMNCHARTTYPEID +
                handler.SQLSCRIPT_FIELDDELIMITER + this.CHARTTYPE_TABLE_NAME + handler.SQLSCRIPT_TABLEDELIMITER + this.FIELD_CHARTTYPENAME + handler.SQLSCRIPT_AS + this.FIELD_CHARTTYPENAME +
                handler.SQLSCRIPT_FIELDDELIMITER + this.FIELD_COLUMNMAPPINGNAME +
                handler.SQLSCRIPT_FIELDDELIMITER + this.FIELD_COLUMNNAME +
                handler.SQLSCRIPT_FIELDDELIMITER + this.FIELD_COLUMNWIDTH +
                handler.SQLSCRIPT_FIELDDELIMITER + this.FIELD_COLUMNALIGNMENT +
                handler.SQLSCRIPT_FIELDDELIMITER + "false" + handler.SQLSCRIPT_AS + this.FIELD_COLUMNISDELETED + " " +
                handler.SQLSCRIPT_FROM + "(" + handler.SQLSCRIPT_LEFT_BRACKET + this.TABLE_NAME + handler.SQLSCRIPT_RIGHT_BRACKET + " C " +
                handler.SQLSCRIPT_INNERJOIN + this.CHARTTYPE_TABLE_NAME + handler.SQLSCRIPT_ON + "(C" + handler.SQLSCRIPT_TABLEDELIMITER + this.FIELD_COLUMNCHARTTYPEID + handler.SQLSCRIPT_EQUALS + this.CHARTTYPE_TABLE_NAME + handler.SQLSCRIPT_TABLEDELIMITER + this.FIELD_CHARTTYPEID + ")) ";

            handler = null;
            return sqlScript;
        }

        #endregion

        #region Save Datatable Region

        /// <summary>
        /// Saves only through UserColumns.Save and returns its result unchanged. If nothing has
        /// been loaded or assigned, currentDataTable is still null when it is passed.
        /// </summary>
        public bool Save()
        {
            bool blsAccept = false;

            //Save user table attributional set
            UserColumns UserColumns = new UserColumns();
            blsAccept = UserColumns.Save(this.currentDataTable);
            UserColumns = null;

            return blsAccept;
        }

        /// <summary>
        /// The given table becomes currentDataTable and stays there after the call, so later
        /// parameterless calls act on it.
        /// </summary>
        public bool Save(DataTable dataTable)
        {
            bool blsAccept = false;

            this.currentDataTable = dataTable;
            blsAccept = this.Save();

            return blsAccept;
        }
        
        #endregion

        #region Find Datarow Region

        /// <summary>
        /// Replaces the held table before searching, so the search never triggers a load unless
        /// dataTable is null.
        /// </summary>
        public DataRow Find(DataTable dataTable, int id)
        {
            this.currentDataTable = dataTable;
            DataRow currentDataRow = this.Find(id);

            return currentDataRow;
        }

        public DataRow Find(int id)
        {
            DataRow currentDataRow = null;

            // With no table held, only the single row with this id is loaded, so currentDataTable
            // afterwards holds at most that row.
            if (this.currentDataTable == null)
            {
                this.currentDataTable = this.Load(id);
            }

            // If the table lacks COLUMNID, the method returns null instead of failing in Select.
            if (this.currentDataTable.Columns.Contains(this.FIELD_COLUMNID))
            {
                // The Convert in the filter compares numerically even if COLUMNID was loaded as
                // another type. For id 12 the filter reads Convert(COLUMNID, 'System.Int32') = 12.
                // Only the first matching row is returned.
                DataRow[] rows = this.currentDataTable.Select("Convert(" + this.FIELD_COLUMNID + ", 'System.Int32') = " + id);

                if (rows.Length > 0)
                {
                    currentDataRow = rows[0];
                }
            }

            return currentDataRow;
        }

        public DataRow Find(DataTable dataTable, string name)
        {
            this.currentDataTable = dataTable;
            DataRow currentDataRow = this.Find(name);

            return currentDataRow;
        }

        public DataRow Find(string name)
        {
            DataRow currentDataRow = null;

            if (this.currentDataTable == null)
            {
                // Unlike Find(id), this loads the whole column table, and the handler then matches
                // the name against COLUMNMAPPINGNAME.
                this.currentDataTable = this.Load();
            }

            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            currentDataRow = handler.Find(this.currentDataTable, name, this.FIELD_COLUMNMAPPINGNAME);
            handler = null;

            return currentDataRow;
        }

        public DataRow Find(DataTable dataTable, int charttypeid, string name)
        {
            this.currentDataTable = dataTable;
            DataRow currentDataRow = this.Find(charttypeid, name);

            return currentDataRow;
        }

        public DataRow Find(int charttypeid, string name)
        {
            DataRow currentDataRow = null;

            if (this.currentDataTable == null)
            {
                // The fallback load is filtered by mapping name only. The chart type is then
                // checked in memory by the Select below.
                this.currentDataTable = this.Load(name);
            }

            if (this.currentDataTable.Columns.Contains(this.FIELD_COLUMNCHARTTYPEID) && this.currentDataTable.Columns.Contains(this.FIELD_COLUMNMAPPINGNAME))
            {
                // A null name becomes an empty string, and single quotes are doubled for the
                // Select filter. For example, O'Neil becomes 'O''Neil'.
                string filterName = (name ?? string.Empty).Replace("'", "''");
                DataRow[] rows = this.currentDataTable.Select("Convert(" + this.FIELD_COLUMNCHARTTYPEID + ", 'System.Int32') = " + charttypeid + " and " + this.FIELD_COLUMNMAPPINGNAME + " = '" + filterName + "'");

                if (rows.Length > 0)
                {
                    currentDataRow = rows[0];
                }
            }

            return currentDataRow;
        }

        #endregion

        #region Add Function Region

        public bool Add(DataTable dataTable, int charttypeid, string mappingname, string name, int width, string alignment)
        {
            bool blsAccept = false;

            this.currentDataTable = dataTable;
            blsAccept = this.Add(charttypeid, mappingname, name, width, alignment);

            return blsAccept;
        }

        public bool Add(int charttypeid, string mappingname, string name, int width, string alignment)
        {
            bool blsAccept = false;

            // Add never loads data. With no table held, it adds nothing and returns false.
            if (this.currentDataTable != null)
            {
                DataRow r = this.currentDataTable.NewRow();

                // Each field is written only if the table has that column, so a narrower table
                // still accepts the row with the remaining fields left at their defaults.
                if (this.currentDataTable.Columns.Contains(this.FIELD_COLUMNID))
                {
                    // New ids come from GetNextID, so they are always above 500000.
                    r[this.FIELD_COLUMNID] = this.GetNextID(this.currentDataTable);
                }

                if (this.currentDataTable.Columns.Contains(this.FIELD_COLUMNCHARTTYPEID))
                {
                    r[this.FIELD_COLUMNCHARTTYPEID] = charttypeid;
                }

                if (this.currentDataTable.Columns.Contains(this.FIELD_COLUMNMAPPINGNAME))
                {
                    r[this.FIELD_COLUMNMAPPINGNAME] = mappingname;
                }

                if (this.currentDataTable.Columns.Contains(this.FIELD_COLUMNNAME))
                {
                    r[this.FIELD_COLUMNNAME] = name;
                }

                if (this.currentDataTable.Columns.Contains(this.FIELD_COLUMNWIDTH))
                {
                    r[this.FIELD_COLUMNWIDTH] = width;
                }

                if (this.currentDataTable.Columns.Contains(this.FIELD_COLUMNALIGNMENT))
                {
                    r[this.FIELD_COLUMNALIGNMENT] = alignment;
                }

                if (this.currentDataTable.Columns.Contains(this.FIELD_COLUMNISDELETED))
                {
                    r[this.FIELD_COLUMNISDELETED] = false;
                }

                // Any exception from Rows.Add, for example a constraint violation, is turned into
                // a false result. In that case the new row is not in the table.
                try
                {
                    this.currentDataTable.Rows.Add(r);
                    blsAccept = true;
                }
                catch (Exception)
                {
                    blsAccept = false;
                }
            }

            return blsAccept;
        }

        #endregion

        #region Change Function Region

        public bool Change(DataTable dataTable, int id, int charttypeid, string mappingname, string name, int width, string alignment)
        {
            bool blsAccept = false;

            this.currentDataTable = dataTable;
            blsAccept = this.Change(id, charttypeid, mappingname, name, width, alignment);

            return blsAccept;
        }

        public bool Change(int id, int charttypeid, string mappingname, string name, int width, string alignment)
        {
            bool blsAccept = false;

            // Find may load the single row for this id when no table is held. If no row matches,
            // nothing changes and false is returned.
            DataRow r = this.Find(id);
            if (r != null)
            {
                easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

                // Each SetField runs only if the previous one succeeded. A failure therefore stops
                // the chain, and fields set before it keep their new values. COLUMNID is rewritten
                // with the same id, and the deleted flag is not touched.
                blsAccept = handler.SetField(this.currentDataTable, r, this.FIELD_COLUMNID, id);

                if (blsAccept)
                {
                    blsAccept = handler.SetField(this.currentDataTable, r, this.FIELD_COLUMNCHARTTYPEID, charttypeid);
                }
                if (blsAccept)
                {
                    blsAccept = handler.SetField(this.currentDataTable, r, this.FIELD_COLUMNMAPPINGNAME, mappingname);
                }
                if (blsAccept)
                {
                    blsAccept = handler.SetField(this.currentDataTable, r, this.FIELD_COLUMNNAME, name);
                }
                if (blsAccept)
                {
                    blsAccept = handler.SetField(this.currentDataTable, r, this.FIELD_COLUMNWIDTH, width);
                }
                if (blsAccept)
                {
                    blsAccept = handler.SetField(this.currentDataTable, r, this.FIELD_COLUMNALIGNMENT, alignment);
                }

                handler = null;
            }


            return blsAccept;
        }

        #endregion

        #region Remove Function Region

        public bool Remove(DataTable dataTable, int id)
        {
            bool blsAccept = false;

            this.currentDataTable = dataTable;
            blsAccept = this.Remove(id);

            return blsAccept;
        }

        public bool Remove(int id)
        {
            bool blsAccept = false;

            DataRow r = this.Find(id);
            if (r != null)
            {
                easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

                // The row is only flagged as deleted in the held table. It is not removed, and the
                // change persists only after Save.
                blsAccept = handler.SetField(this.currentDataTable, r, this.FIELD_COLUMNISDELETED, true);

                handler = null;
            }

            return blsAccept;
        }

        public bool Remove(DataTable dataTable, string name)
        {
            bool blsAccept = false;

            this.currentDataTable = dataTable;
            blsAccept = this.Remove(name);

            return blsAccept;
        }

        public bool Remove(string name)
        {
            bool blsAccept = false;

            // Finding by name may load the whole table first, as Find(string) does.
            DataRow r = this.Find(name);
            if (r != null)
            {
                easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

                blsAccept = handler.SetField(this.currentDataTable, r, this.FIELD_COLUMNISDELETED, true);

                handler = null;
            }

            return blsAccept;
        }

        #endregion

        #region GetNextID Function Region

        /// <summary>
        /// Takes the largest COLUMNID in the given table, which hides the field of the same name,
        /// starting from 0. Any maximum below 500000 is raised by 500000, and then 1 is added. An
        /// empty table gives 500001, a maximum of 42 gives 500043, and a maximum of 500010 gives
        /// 500011. Rows flagged as deleted still count toward the maximum.
        /// </summary>
        public int GetNextID(DataTable currentDataTable)
        {
            int intNextID = 0;

            foreach (DataRow r in currentDataTable.Rows)
            {
                // A DBNull or non-numeric COLUMNID makes Convert.ToInt32 throw, because DBNull
                // converts to an empty string here.
                intNextID = Math.Max(intNextID, Convert.ToInt32(r[this.FIELD_COLUMNID].ToString()));
            }

            if (intNextID < 500000)
            {
                intNextID = intNextID + 500000;
            }
            intNextID = intNextID + 1;

            return intNextID;
        }

        #endregion
    }
}
