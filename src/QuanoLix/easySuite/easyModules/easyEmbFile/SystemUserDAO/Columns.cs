/*
 * Keeps an in-memory DataTable of column records and edits it before handing it to UserColumns to
 * save. Each record holds a chart type, mapping name, display name, width, alignment and a deleted
 * flag. Every method works on the shared currentDataTable field, and the overloads that take a
 * DataTable first replace that field and then run the matching overload without one. Add, Change,
 * Find and Remove load the table on first use when it is null or has neither columns nor rows. The
 * Load methods fetch rows by stored procedure through easyEmbFileSystemUserDAO_Handler, most of
 * them pass the rows through UserColumns, and then they call AcceptChanges. Remove only sets the
 * deleted flag, and nothing is written back until Save runs.
 */
namespace QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO
{
    using System;
    using System.Data;
    using System.Data.OleDb;
    using System.Windows.Forms;
    using QuanoLix.easySuite.Controllers.CommonFunctions;

    /// <summary>
    /// Holds no connection of its own: reads go through easyEmbFileSystemUserDAO_Handler, and ID
    /// allocation and saving go through UserColumns, with a new instance of each created per call.
    /// </summary>
    public class Columns
    {
        // Fields
        public DataTable currentDataTable;
        /// <summary>
        /// Each *_INDEX value is followed by its *_PARAMETERNAME and numbers the seven column
        /// values 0 to 6, with ID first and change code last. COLUMNCHANGECODE has a parameter name
        /// but no FIELD_ name.
        /// </summary>
        public readonly int COLUMNALIGNMENT_INDEX = 5;
        public readonly string COLUMNALIGNMENT_PARAMETERNAME = "@ColumnAlignment";
        public readonly int COLUMNCHANGECODE_INDEX = 6;
        public readonly string COLUMNCHANGECODE_PARAMETERNAME = "@ColumnChangeCode";
        public readonly int COLUMNCHARTTYPEID_INDEX = 1;
        public readonly string COLUMNCHARTTYPEID_PARAMETERNAME = "@ColumnChartTypeID";
        /// <summary>
        /// Column names used as DataRow indexers and in Select filter text. Add fills all seven
        /// COLUMN* fields, while the two CHARTTYPE* names are not written in this class.
        /// </summary>
        public readonly string FIELD_CHARTTYPENAME = "CHARTTYPENAME";
        public readonly string FIELD_CHARTTYPEID = "CHARTTYPEID";
        public readonly string FIELD_COLUMNALIGNMENT = "COLUMNALIGNMENT";
        public readonly string FIELD_COLUMNCHARTTYPEID = "COLUMNCHARTTYPEID";
        public readonly string FIELD_COLUMNID = "COLUMNID";
        public readonly string FIELD_COLUMNISDELETED = "COLUMNISDELETED";
        public readonly string FIELD_COLUMNMAPPINGNAME = "COLUMNMAPPINGNAME";
        public readonly string FIELD_COLUMNNAME = "COLUMNNAME";
        public readonly string FIELD_COLUMNWIDTH = "COLUMNWIDTH";
        public readonly int COLUMNID_INDEX = 0;
        public readonly string COLUMNID_PARAMETERNAME = "@ColumnID";
        public readonly int COLUMNMAPPINGNAME_INDEX = 2;
        public readonly string COLUMNMAPPINGNAME_PARAMETERNAME = "@ColumnMappingName";
        public readonly int COLUMNNAME_INDEX = 3;
        public readonly string COLUMNNAME_PARAMETERNAME = "@ColumnName";
        public readonly int COLUMNWIDTH_INDEX = 4;
        public readonly string COLUMNWIDTH_PARAMETERNAME = "@ColumnWidth";
        /// <summary>
        /// Stored procedure names given to GetSystemDataTable by the Load methods, which pass
        /// TABLE_NAME with them.
        /// </summary>
        public readonly string SP_DELETE = "COLUMN_DELETE";
        public readonly string SP_INSERT = "COLUMN_INSERT";
        public readonly string SP_SELECT = "COLUMN_SELECT";
        public readonly string SP_SELECT_ALL = "COLUMN_SELECT_ALL";
        public readonly string SP_SELECT_BYCHARTTYPE = "COLUMN_SELECT_BYCHARTTYPE";
        public readonly string SP_SELECT_BYNAME = "COLUMN_SELECT_BYNAME";
        public readonly string SP_UPDATE = "COLUMN_UPDATE";
        /// <summary>
        /// The Load methods rename every returned table to TABLE_NAME, so callers see the same name
        /// whichever procedure filled it.
        /// </summary>
        public readonly string TABLE_NAME = "COLUMN";
        public readonly string PLURAL_TABLE_NAME = "COLUMNS";
        public readonly string CHARTTYPE_TABLE_NAME = "CHARTTYPE";

        // Methods
        public bool Add(DataTable dataTable, int charttypeid, string mappingname, string name, int width, string alignment)
        {
            // Replacing the field here means a later call without a table, such as Save, acts on
            // this caller's table.
            this.currentDataTable = dataTable;
            return this.Add(charttypeid, mappingname, name, width, alignment);
        }

        /// <summary>
        /// Returns true once the row is in the table. Nothing reaches the database until Save.
        /// </summary>
        public bool Add(int charttypeid, string mappingname, string name, int width, string alignment)
        {
            bool flag = false;
            // A table that has columns but no rows counts as loaded and is used as it is. Only a
            // null table, or one with no schema at all, triggers Load, which fetches every column
            // row.
            if ((this.currentDataTable == null) || ((this.currentDataTable.Columns.Count == 0) && (this.currentDataTable.Rows.Count == 0)))
            {
                this.currentDataTable = this.Load();
            }
            DataRow row = this.currentDataTable.NewRow();
            // The ID comes from UserColumns.GetNextID rather than from the rows in this table.
            row[this.FIELD_COLUMNID] = this.GetNextID();
            row[this.FIELD_COLUMNCHARTTYPEID] = charttypeid;
            row[this.FIELD_COLUMNMAPPINGNAME] = mappingname;
            row[this.FIELD_COLUMNNAME] = name;
            row[this.FIELD_COLUMNWIDTH] = width;
            row[this.FIELD_COLUMNALIGNMENT] = alignment;
            // New rows start as not deleted, which is the flag Remove later sets to true.
            row[this.FIELD_COLUMNISDELETED] = false;
            try
            {
                // Only this call is guarded: an exception here returns false and leaves the row
                // out of the table. A column missing from the table makes the indexer writes above
                // throw to the caller instead.
                this.currentDataTable.Rows.Add(row);
                flag = true;
            }
            catch (Exception exception)
            {
                string str = exception.Message;
                flag = false;
            }
            return flag;
        }

        public bool Change(DataTable dataTable, int id, int charttypeid, string mappingname, string name, int width, string alignment)
        {
            this.currentDataTable = dataTable;
            return this.Change(id, charttypeid, mappingname, name, width, alignment);
        }

        /// <summary>
        /// Looks the row up by id and returns false if there is none. Each SetField runs only while
        /// the one before it returned true, so a failure stops the chain and leaves the fields
        /// already written changed in the row.
        /// </summary>
        public bool Change(int id, int charttypeid, string mappingname, string name, int width, string alignment)
        {
            bool flag = false;
            DataRow dr = this.Find(id);
            if (dr != null)
            {
                easyEmbFileSystemUserDAO_Handler handler = new easyEmbFileSystemUserDAO_Handler();
                // The ID is written back with the same value it was found by, so this step changes
                // no data, but its result still gates the rest.
                flag = handler.SetField(this.currentDataTable, dr, this.FIELD_COLUMNID, id);
                if (flag)
                {
                    flag = handler.SetField(this.currentDataTable, dr, this.FIELD_COLUMNCHARTTYPEID, charttypeid);
                }
                if (flag)
                {
                    flag = handler.SetField(this.currentDataTable, dr, this.FIELD_COLUMNMAPPINGNAME, mappingname);
                }
                if (flag)
                {
                    flag = handler.SetField(this.currentDataTable, dr, this.FIELD_COLUMNNAME, name);
                }
                if (flag)
                {
                    flag = handler.SetField(this.currentDataTable, dr, this.FIELD_COLUMNWIDTH, width);
                }
                if (flag)
                {
                    flag = handler.SetField(this.currentDataTable, dr, this.FIELD_COLUMNALIGNMENT, alignment);
                }
            }
            return flag;
        }

        /// <summary>
        /// Like the other DataTable overloads, this replaces currentDataTable even with null, in
        /// which case the lookup below loads from the database.
        /// </summary>
        public DataRow Find(DataTable dataTable, int id)
        {
            this.currentDataTable = dataTable;
            return this.Find(id);
        }

        /// <summary>
        /// Returns the first row whose COLUMNID equals id, or null. On an empty table it first
        /// loads by this id, so currentDataTable then holds only the SP_SELECT result for later
        /// calls.
        /// </summary>
        public DataRow Find(int id)
        {
            DataRow[] rowArray;
            DataRow row = null;
            if ((this.currentDataTable == null) || ((this.currentDataTable.Columns.Count == 0) && (this.currentDataTable.Rows.Count == 0)))
            {
                this.currentDataTable = this.Load(id);
            }
            DataTable table = this.currentDataTable;
            // For id 7 the filter reads Convert(COLUMNID, 'System.Int32') = 7, comparing the
            // column as an Int32 whatever type it is stored as.
            string[] textArray1 = new string[] { "Convert(", this.FIELD_COLUMNID, ", 'System.Int32') = ", id.ToString() };
            rowArray = table.Select(string.Concat(textArray1));
            // Select returns an empty array when nothing matches, which leaves row null.
            if (rowArray != null) { if (rowArray.Length > 0) { row = rowArray[0]; }; }
            return row;
        }

        public DataRow Find(DataTable dataTable, string name)
        {
            this.currentDataTable = dataTable;
            return this.Find(name);
        }

        public DataRow Find(string name)
        {
            DataRow row = null;
            if ((this.currentDataTable == null) || ((this.currentDataTable.Columns.Count == 0) && (this.currentDataTable.Rows.Count == 0)))
            {
                this.currentDataTable = this.Load(name);
            }
            easyEmbFileSystemUserDAO_Handler handler = new easyEmbFileSystemUserDAO_Handler();
            row = handler.Find(this.currentDataTable, name, this.FIELD_COLUMNMAPPINGNAME);
            return row;
        }

        public DataRow Find(DataTable dataTable, int charttypeid, string name)
        {
            this.currentDataTable = dataTable;
            return this.Find(charttypeid, name);
        }

        /// <summary>
        /// Both the chart type and the mapping name must match. The empty-table load uses the name
        /// alone, and the filter below then narrows by chart type.
        /// </summary>
        public DataRow Find(int charttypeid, string name)
        {
            DataRow[] rowArray;
            DataRow row = null;
            if ((this.currentDataTable == null) || ((this.currentDataTable.Columns.Count == 0) && (this.currentDataTable.Rows.Count == 0)))
            {
                this.currentDataTable = this.Load(name);
            }
            DataTable table = this.currentDataTable;
            // Doubling single quotes keeps the name inside the filter's string literal, so Item's
            // becomes Item''s. A null name stays null, and string.Concat writes it as nothing, so
            // the filter then compares with ''.
            string escapedName = (name == null) ? null : name.Replace("'", "''");
            // For charttypeid 3 and the name Item's, the filter is Convert(COLUMNCHARTTYPEID,
            // 'System.Int32') = 3 and COLUMNMAPPINGNAME = 'Item''s'.
            string[] textArray1 = new string[] { "Convert(", this.FIELD_COLUMNCHARTTYPEID, ", 'System.Int32') = ", charttypeid.ToString(), " and ", this.FIELD_COLUMNMAPPINGNAME, " = '", escapedName, "'" };
            rowArray = table.Select(string.Concat(textArray1));
            if (rowArray != null) { if (rowArray.Length > 0) { row = rowArray[0]; }; }
            return row;
        }

        /// <summary>
        /// Asks a new UserColumns instance for the ID each time; this class keeps no counter of its
        /// own.
        /// </summary>
        public int GetNextID()
        {
            UserColumns columns = new UserColumns();
            return columns.GetNextID();
        }

        /// <summary>
        /// Fetches every column row with no parameters, lets UserColumns.Load rework the table and
        /// keeps the result as the current table. On a null result, null is returned and the
        /// current table is left as it was.
        /// </summary>
        public DataTable Load()
        {
            easyEmbFileSystemUserDAO_Handler handler = new easyEmbFileSystemUserDAO_Handler();
            DataTable systemDataTable = handler.GetSystemDataTable(this.SP_SELECT_ALL, null, this.TABLE_NAME);
            if (systemDataTable != null)
            {
                UserColumns columns = new UserColumns();
                // The table returned by UserColumns.Load replaces the fetched one, and it is this
                // table that is renamed and kept.
                systemDataTable = columns.Load(systemDataTable);
                systemDataTable.TableName = this.TABLE_NAME;
                this.currentDataTable = systemDataTable;
                // AcceptChanges marks the loaded rows as unchanged, so edits made afterwards by
                // Add, Change and Remove are the only pending changes.
                this.currentDataTable.AcceptChanges();
            }
            return systemDataTable;
        }

        public DataTable Load(int id)
        {
            easyEmbFileSystemUserDAO_Handler handler = new easyEmbFileSystemUserDAO_Handler();
            OleDbParameter[] sqlparameters = new OleDbParameter[] { new OleDbParameter(this.COLUMNID_PARAMETERNAME, id) };
            DataTable systemDataTable = handler.GetSystemDataTable(this.SP_SELECT, sqlparameters, this.TABLE_NAME);
            if (systemDataTable != null)
            {
                UserColumns columns = new UserColumns();
                systemDataTable = columns.Load(systemDataTable, id);
                systemDataTable.TableName = this.TABLE_NAME;
                this.currentDataTable = systemDataTable;
                this.currentDataTable.AcceptChanges();
            }
            return systemDataTable;
        }

        public DataTable Load(string name)
        {
            easyEmbFileSystemUserDAO_Handler handler = new easyEmbFileSystemUserDAO_Handler();
            CommonFormatFunctions functions = new CommonFormatFunctions();
            // The name goes through FormatStringForSave before it is bound as @ColumnName.
            OleDbParameter[] sqlparameters = new OleDbParameter[] { new OleDbParameter(this.COLUMNNAME_PARAMETERNAME, functions.FormatStringForSave(name)) };
            DataTable systemDataTable = handler.GetSystemDataTable(this.SP_SELECT_BYNAME, sqlparameters, this.TABLE_NAME);
            if (systemDataTable != null)
            {
                UserColumns columns = new UserColumns();
                systemDataTable = columns.Load(systemDataTable, name);
                systemDataTable.TableName = this.TABLE_NAME;
                this.currentDataTable = systemDataTable;
                this.currentDataTable.AcceptChanges();
            }
            return systemDataTable;
        }

        public DataTable LoadByChartType(int id)
        {
            easyEmbFileSystemUserDAO_Handler handler = new easyEmbFileSystemUserDAO_Handler();
            OleDbParameter[] sqlparameters = new OleDbParameter[] { new OleDbParameter(this.COLUMNCHARTTYPEID_PARAMETERNAME, id) };
            DataTable systemDataTable = handler.GetSystemDataTable(this.SP_SELECT_BYCHARTTYPE, sqlparameters, this.TABLE_NAME);
            if (systemDataTable != null)
            {
                UserColumns columns = new UserColumns();
                systemDataTable = columns.LoadByChartType(systemDataTable, id);
                systemDataTable.TableName = this.TABLE_NAME;
                this.currentDataTable = systemDataTable;
                this.currentDataTable.AcceptChanges();
            }
            return systemDataTable;
        }

        /// <summary>
        /// Runs the same procedure as LoadByChartType but skips the UserColumns step, so the rows
        /// stay as the procedure returned them.
        /// </summary>
        public DataTable LoadDefault(int id)
        {
            easyEmbFileSystemUserDAO_Handler handler = new easyEmbFileSystemUserDAO_Handler();
            OleDbParameter[] sqlparameters = new OleDbParameter[] { new OleDbParameter(this.COLUMNCHARTTYPEID_PARAMETERNAME, id) };
            DataTable systemDataTable = handler.GetSystemDataTable(this.SP_SELECT_BYCHARTTYPE, sqlparameters, this.TABLE_NAME);
            if (systemDataTable != null)
            {
                systemDataTable.TableName = this.TABLE_NAME;
                this.currentDataTable = systemDataTable;
                this.currentDataTable.AcceptChanges();
            }
            return systemDataTable;
        }

        public bool Remove(DataTable dataTable, int id)
        {
            this.currentDataTable = dataTable;
            return this.Remove(id);
        }

        /// <summary>
        /// Marks the row deleted and keeps it in the table. Returns false when no row has this id
        /// or when SetField fails.
        /// </summary>
        public bool Remove(int id)
        {
            bool flag = false;
            DataRow dr = this.Find(id);
            if (dr != null)
            {
                easyEmbFileSystemUserDAO_Handler handler = new easyEmbFileSystemUserDAO_Handler();
                flag = handler.SetField(this.currentDataTable, dr, this.FIELD_COLUMNISDELETED, true);
            }
            return flag;
        }

        public bool Remove(DataTable dataTable, string name)
        {
            this.currentDataTable = dataTable;
            return this.Remove(name);
        }

        /// <summary>
        /// Finds the row by mapping name, the field Find(string) matches, and then sets the same
        /// deleted flag.
        /// </summary>
        public bool Remove(string name)
        {
            bool flag = false;
            DataRow dr = this.Find(name);
            if (dr != null)
            {
                easyEmbFileSystemUserDAO_Handler handler = new easyEmbFileSystemUserDAO_Handler();
                flag = handler.SetField(this.currentDataTable, dr, this.FIELD_COLUMNISDELETED, true);
            }
            return flag;
        }

        /// <summary>
        /// Hands the current table, in whatever state it is, to a new UserColumns and returns that
        /// call's result. A null table is passed on as null.
        /// </summary>
        public bool Save()
        {
            UserColumns columns = new UserColumns();
            return columns.Save(this.currentDataTable);
        }

        public bool Save(DataTable dataTable)
        {
            this.currentDataTable = dataTable;
            return this.Save();
        }
    }
}
