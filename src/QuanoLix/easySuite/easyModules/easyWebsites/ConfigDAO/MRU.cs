/*
 * Keeps a most-recently-used list in a user-side table and writes its in-memory edits back through
 * stored procedures. MRU is a plain holder for one entry's values, and MRUs does the work. Load
 * fills the shared currentDataTable from the handler's user-data path. Find, Exists, Add, Change
 * and Remove query or edit only that table in memory. A Save overload then walks rows and, by each
 * row's RowState, runs MRU_INSERT, MRU_UPDATE or MRU_DELETE on the user connection. New entry
 * numbers come from GetNextID, which carries the last number in nextID between calls.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Data.SqlClient;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyWebsites.ConfigDAO
{
    /// <summary>
    /// Summary description for MRU
    /// </summary>
    /// 
    public class MRU
    {
        private Int32 mruNumber;
        private String mruFileName;
        private String mruMenuName;
        private Int32 mruChartTypeID;


        public MRU()
        {
            
        }

        public Int32 MRUNumber
        {
            get { return mruNumber; }
            set { mruNumber = value; }
        }
        public String MRUFileName
        {
            get { return mruFileName; }
            set { mruFileName = value; }
        }
        public String MRUMenuName
        {
            get { return mruMenuName; }
            set { mruMenuName = value; }
        }
        public Int32 MRUChartTypeID
        {
            get { return mruChartTypeID; }
            set { mruChartTypeID = value; }
        }
    }

    /// <summary>
    /// Edits made by Add, Change and Remove stay in the table until a Save overload is called with
    /// it. Only the Load and Save paths reach the database.
    /// </summary>
    public class MRUs
    {
        #region Properties

        /// <summary>
        /// Shared table for Find, Exists, Add, Change and Remove. The overloads taking a DataTable
        /// replace it. When it is null, or has no name and no rows, those methods load the whole
        /// list into it first.
        /// </summary>
        public DataTable currentDataTable;

        public readonly string TABLE_NAME = "MRU";
        public readonly string PLURAL_TABLE_NAME = "MRUS";

        public readonly string FIELD_MRUNUMBER = "MRUNUMBER";
        public readonly string FIELD_MRUFILENAME = "MRUFILENAME";
        public readonly string FIELD_MRUMENUNAME = "MRUMENUNAME";
        public readonly string FIELD_MRUCHARTTYPEID = "MRUCHARTTYPEID";
        public readonly string FIELD_MRUISDELETED = "MRUISDELETED";

        public readonly string SP_SELECT = "MRU_SELECT";
        public readonly string SP_SELECT_ALL = "MRU_SELECT_ALL";
        public readonly string SP_SELECT_BYNAME = "MRU_SELECT_BYNAME";
        public readonly string SP_SELECT_BYCHARTTYPE = "MRU_SELECT_BYCHARTTYPE";
        public readonly string SP_SELECT_MAXID = "MRU_SELECT_MAXID";
        public readonly string SP_INSERT = "MRU_INSERT";
        public readonly string SP_UPDATE = "MRU_UPDATE";
        public readonly string SP_DELETE = "MRU_DELETE";

        /// <summary>
        /// Slots in each parameter array. OleDb binds by order, so MRU_INSERT and MRU_UPDATE
        /// receive number, file name, menu name and chart type id in that order, whatever order the
        /// code fills them in.
        /// </summary>
        public readonly int MRUNUMBER_INDEX = 0;
        public readonly int MRUFILENAME_INDEX = 1;
        public readonly int MRUMENUNAME_INDEX = 2;
        public readonly int MRUCHARTTYPEID_INDEX = 3;

        public readonly string MRUNUMBER_PARAMETERNAME = "@MruNumber";
        public readonly string MRUCHARTTYPEID_PARAMETERNAME = "@MruChartTypeID";
        public readonly string MRUFILENAME_PARAMETERNAME = "@MruFileName";
        public readonly string MRUMENUNAME_PARAMETERNAME = "@MruMenuName";

        /// <summary>
        /// Last number handed out by GetNextID on this instance. It starts at 0 and is passed back
        /// to the handler on every call.
        /// </summary>
        private int nextID = 0;

        #endregion

        #region Constructor

        public MRUs()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reads through GetUserDataTable with MRU_SELECT_ALL. A null result leaves
        /// currentDataTable as it was and is returned as null.
        /// </summary>
        public DataTable Load()
        {
            easyWebsitesConfigDAO_Handler easyWebsitesConfigDAO_Handler = new easyWebsitesConfigDAO_Handler();

            DataTable dataTable = easyWebsitesConfigDAO_Handler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
            if (dataTable != null)
            {
                // Naming the table MRU means the emptiness test in Find and Add no longer triggers
                // a reload for it, even when it has no rows.
                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                currentDataTable.AcceptChanges();
            }

            easyWebsitesConfigDAO_Handler = null;

            return dataTable;
        }

        public DataTable Load(int id)
        {
            easyWebsitesConfigDAO_Handler easyWebsitesConfigDAO_Handler = new easyWebsitesConfigDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter;

            parameter = new OleDbParameter(MRUNUMBER_PARAMETERNAME, id);
            parameters[MRUNUMBER_INDEX] = parameter;

            DataTable dataTable = easyWebsitesConfigDAO_Handler.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);
            if (dataTable != null)
            {
                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                currentDataTable.AcceptChanges();
            }

            easyWebsitesConfigDAO_Handler = null;

            return dataTable;
        }

        /// <summary>
        /// Looks up by file name through MRU_SELECT_BYNAME. The one parameter sits in slot 0
        /// because the array holds only one, and the name is sent in the form FormatStringForSave
        /// returns.
        /// </summary>
        public DataTable Load(string name)
        {
            easyWebsitesConfigDAO_Handler easyWebsitesConfigDAO_Handler = new easyWebsitesConfigDAO_Handler();
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter;

            parameter = new OleDbParameter(MRUFILENAME_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(name));
            parameters[MRUNUMBER_INDEX] = parameter;

            DataTable dataTable = easyWebsitesConfigDAO_Handler.GetUserDataTable(SP_SELECT_BYNAME, parameters, TABLE_NAME);
            if (dataTable != null)
            {
                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                currentDataTable.AcceptChanges();
            }

            easyWebsitesConfigDAO_Handler = null;
            commonFormatFunctions = null;

            return dataTable;
        }

        /// <summary>
        /// Sends every pending row change. AcceptChanges then turns Added and Modified rows
        /// Unchanged and drops Deleted rows, so a second Save with no new edits sends nothing. It
        /// returns true whenever it finishes, and a null table is a no-op that still returns true.
        /// </summary>
        public bool Save(DataTable systemDataTable)
        {
            if (systemDataTable != null)
            {
                foreach (DataRow dataRow in systemDataTable.Rows)
                {
                    systemDataTable = SaveData(systemDataTable, dataRow);
                }
                systemDataTable.AcceptChanges();
            }

            return true;
        }

        /// <summary>
        /// Saves only the first row whose MRUNUMBER equals id and does not call AcceptChanges, so
        /// that row keeps its state and a later Save(DataTable) sends it again. Select sees current
        /// rows only, so a row already marked by Remove is not found here. An Unchanged row
        /// matches, but SaveData does nothing with it.
        /// </summary>
        public DataTable Save(DataTable systemDataTable, int id)
        {
            DataRow[] dataRows;
            if (systemDataTable != null)
            {
                if (systemDataTable.Columns.Contains(FIELD_MRUNUMBER))
                {
                    // For id 3 the filter reads MRUNUMBER = 3. No Convert is applied here, so the
                    // column's own type decides the comparison.
                    dataRows = systemDataTable.Select(FIELD_MRUNUMBER + " = " + id);
                    if (dataRows.Length > 0)
                    {
                        systemDataTable = SaveData(systemDataTable, dataRows[0]);
                    }
                }
            }

            return systemDataTable;
        }

        /// <summary>
        /// Works like the id overload but matches on MRUFILENAME. A null name is matched as empty,
        /// and single quotes are doubled, so chart's.xml is matched with the literal
        /// 'chart''s.xml'.
        /// </summary>
        public DataTable Save(DataTable systemDataTable, string name)
        {
            DataRow[] dataRows;
            if (systemDataTable != null)
            {
                if (systemDataTable.Columns.Contains(FIELD_MRUFILENAME))
                {
                    dataRows = systemDataTable.Select(FIELD_MRUFILENAME + " = '" + (name ?? string.Empty).Replace("'", "''") + "'");
                    if (dataRows.Length > 0)
                    {
                        systemDataTable = SaveData(systemDataTable, dataRows[0]);
                    }
                }
            }

            return systemDataTable;
        }

        /// <summary>
        /// Dispatches one row by RowState: Added inserts, Modified updates (or inserts when the
        /// number is not found), and Deleted deletes. Unchanged and Detached rows, and a null table
        /// or row, are passed over. The table returned is the one passed in, since no branch
        /// replaces it.
        /// </summary>
        private DataTable SaveData(DataTable userDataTable, DataRow systemDataRow)
        {
            if (!((userDataTable == null) || (systemDataRow == null)))
            {
                switch (systemDataRow.RowState)
                {
                    case DataRowState.Added:
                        userDataTable = Create(userDataTable, systemDataRow);
                        break;

                    case DataRowState.Modified:
                        userDataTable = Update(userDataTable, systemDataRow);
                        break;

                    case DataRowState.Deleted:
                        userDataTable = Delete(userDataTable, systemDataRow);
                        break;
                }
            }

            return userDataTable;
        }

        /// <summary>
        /// Insert entry point for SaveData. It builds the upper-case ADD change code from the
        /// handler's ChangeCode enum and hands it to the three-argument overload, which Update's
        /// fallback also uses.
        /// </summary>
        private DataTable Create(DataTable userDataTable, DataRow systemDataRow)
        {
            string currentChangeCodeText = easyWebsitesConfigDAO_Handler.ChangeCode.ADD.ToString("G").ToUpper();

            userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);

            return userDataTable;
        }

        private DataTable Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            if (systemDataRow != null)
            {
                CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

                // Parsing the number first makes a row with a blank or non-numeric MRUNUMBER throw
                // here, before any command is sent.
                int id = Convert.ToInt32(systemDataRow[FIELD_MRUNUMBER].ToString());

                easyWebsitesConfigDAO_Handler easyWebsitesConfigDAO_Handler = new easyWebsitesConfigDAO_Handler();

                OleDbParameter[] parameters = new OleDbParameter[4];
                OleDbParameter parameter;

                // The two numeric values are typed as OleDbType.Integer explicitly; the two
                // strings keep the type inferred from their values.
                parameter = new OleDbParameter(MRUNUMBER_PARAMETERNAME, systemDataRow[FIELD_MRUNUMBER]);
                parameter.OleDbType = OleDbType.Integer;
                parameters[MRUNUMBER_INDEX] = parameter;

                parameter = new OleDbParameter(MRUCHARTTYPEID_PARAMETERNAME, systemDataRow[FIELD_MRUCHARTTYPEID]);
                parameter.OleDbType = OleDbType.Integer;
                parameters[MRUCHARTTYPEID_INDEX] = parameter;

                parameter = new OleDbParameter(MRUFILENAME_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_MRUFILENAME].ToString()));
                parameters[MRUFILENAME_INDEX] = parameter;

                parameter = new OleDbParameter(MRUMENUNAME_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_MRUMENUNAME].ToString()));
                parameters[MRUMENUNAME_INDEX] = parameter;

                bool result = easyWebsitesConfigDAO_Handler.ExecuteSproc(SP_INSERT, parameters, easyWebsitesConfigDAO_Handler.UserConnectionString);

                easyWebsitesConfigDAO_Handler = null;
                commonFormatFunctions = null;
            }

            return userDataTable;
        }

        private DataTable Update(DataTable userDataTable, DataRow systemDataRow)
        {
            string currentChangeCodeText = easyWebsitesConfigDAO_Handler.ChangeCode.CHANGE.ToString("G").ToUpper();

            userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);

            return userDataTable;
        }

        /// <summary>
        /// Checks Exists(id), which searches currentDataTable (loading the whole list if none is
        /// current) rather than the database. When the number is not found there, the row is
        /// inserted instead. When Save is called with the same table that is current, a Modified
        /// row is found, because Select includes modified rows.
        /// </summary>
        private DataTable Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            if (systemDataRow != null)
            {
                CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

                int id = Convert.ToInt32(systemDataRow[FIELD_MRUNUMBER].ToString());

                easyWebsitesConfigDAO_Handler easyWebsitesConfigDAO_Handler = new easyWebsitesConfigDAO_Handler();

                bool exists = this.Exists(id);
                if (!exists)
                {
                    userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
                }
                else
                {
                    // Uses the same four slots as the insert, so MRU_UPDATE gets number, file
                    // name, menu name and chart type id in that order, each taken from the row's
                    // current values.
                    OleDbParameter[] parameters = new OleDbParameter[4];
                    OleDbParameter parameter;

                    parameter = new OleDbParameter(MRUNUMBER_PARAMETERNAME, systemDataRow[FIELD_MRUNUMBER]);
                    parameters[MRUNUMBER_INDEX] = parameter;

                    parameter = new OleDbParameter(MRUCHARTTYPEID_PARAMETERNAME, systemDataRow[FIELD_MRUCHARTTYPEID]);
                    parameters[MRUCHARTTYPEID_INDEX] = parameter;

                    parameter = new OleDbParameter(MRUFILENAME_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_MRUFILENAME].ToString()));
                    parameters[MRUFILENAME_INDEX] = parameter;

                    parameter = new OleDbParameter(MRUMENUNAME_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_MRUMENUNAME].ToString()));
                    parameters[MRUMENUNAME_INDEX] = parameter;

                    bool result = easyWebsitesConfigDAO_Handler.ExecuteSproc(SP_UPDATE, parameters, easyWebsitesConfigDAO_Handler.UserConnectionString);
                }

                easyWebsitesConfigDAO_Handler = null;
                commonFormatFunctions = null;
            }

            return userDataTable;
        }

        private DataTable Delete(DataTable userDataTable, DataRow systemDataRow)
        {
            if (systemDataRow != null)
            {
                string currentChangeCodeText = QuanoLix.easySuite.easyModules.easyWebsites.ConfigDAO.easyWebsitesConfigDAO_Handler.ChangeCode.DELETE.ToString("G").ToUpper();

                // A Deleted row only holds original values, so the number is read from that
                // version.
                int id = Convert.ToInt32(systemDataRow[FIELD_MRUNUMBER, DataRowVersion.Original].ToString());

                easyWebsitesConfigDAO_Handler easyWebsitesConfigDAO_Handler = new easyWebsitesConfigDAO_Handler();

                // Only the number, taken from the row's original version, is sent to MRU_DELETE.
                OleDbParameter[] parameters = new OleDbParameter[1];
                OleDbParameter parameter;

                parameter = new OleDbParameter(MRUNUMBER_PARAMETERNAME, systemDataRow[FIELD_MRUNUMBER, DataRowVersion.Original]);
                parameters[MRUNUMBER_INDEX] = parameter;

                bool result = easyWebsitesConfigDAO_Handler.ExecuteSproc(SP_DELETE, parameters, easyWebsitesConfigDAO_Handler.UserConnectionString);

                easyWebsitesConfigDAO_Handler = null;
            }

            return userDataTable;
        }

        public DataRow Find(DataTable dataTable, int id)
        {
            currentDataTable = dataTable;
            DataRow dataRow = this.Find(id);

            return dataRow;
        }

        /// <summary>
        /// Looks up an entry by MRU number in the current table, loading the whole list when no
        /// table is current, so a later Find for another number searches every entry.
        /// </summary>
        public DataRow Find(int id)
        {
            DataRow dataRow = null;

            DataRow[] dataRows;

            if ((currentDataTable == null) || ((currentDataTable.TableName == "") && (currentDataTable.Rows.Count == 0)))
            {
                currentDataTable = this.Load();
            }

            if (currentDataTable.Columns.Contains(FIELD_MRUNUMBER))
            {
                // Convert makes the match numeric. Rows already marked deleted are not seen by
                // Select, so after Remove(5), Find(5) returns null and Exists(5) returns false.
                dataRows = currentDataTable.Select("Convert(" + FIELD_MRUNUMBER + ", 'System.Int32') = " + id);
                if (dataRows != null)
                {
                    if (dataRows.Length > 0)
                    {
                        dataRow = dataRows[0];
                    }
                }
            }

            return dataRow;
        }

        public DataRow Find(DataTable dataTable, string name)
        {
            currentDataTable = dataTable;
            DataRow dataRow = this.Find(name);

            return dataRow;
        }

        /// <summary>
        /// Matches on MRUMENUNAME, not on the file name that Load(string) and Save(DataTable,
        /// string) use, and loads the whole list first when no table is current. Single quotes are
        /// doubled so the name stays one filter literal. A null name throws at Contains.
        /// </summary>
        public DataRow Find(string name)
        {
            DataRow dataRow = null;
            string text;
            DataRow[] datarows;

            if ((currentDataTable == null) || ((currentDataTable.TableName == "") && (currentDataTable.Rows.Count == 0)))
            {
                currentDataTable = this.Load();
            }

            if (currentDataTable.Columns.Contains(FIELD_MRUMENUNAME))
            {
                text = "'";

                if (name.Contains(text))
                {
                    name = name.Replace(text, text + text);
                }

                datarows = currentDataTable.Select(FIELD_MRUMENUNAME + " = '" + name + "'");

                if (datarows != null)
                {
                    if (datarows.Length > 0)
                    {
                        dataRow = datarows[0];
                    }
                }
            }

            return dataRow;
        }

        /// <summary>
        /// True when Find(id) returns a row, so the answer reflects currentDataTable, including
        /// Added rows not yet saved, and not the database.
        /// </summary>
        public bool Exists(int id)
        {
            bool result = false;

            DataRow dataRow = this.Find(id);
            if (dataRow != null)
            {
                result = true;
            }

            return result;
        }

        public bool Exists(string name)
        {
            bool result = false;

            DataRow dataRow = this.Find(name);
            if (dataRow != null)
            {
                result = true;
            }

            return result;
        }

        public bool Add(DataTable dataTable, int charttypeid, string menuname, string filename)
        {
            bool result = false;

            currentDataTable = dataTable;
            result = this.Add(charttypeid, menuname, filename);

            return result;
        }

        /// <summary>
        /// Appends a new row in Added state, and nothing is written until Save. GetNextID is called
        /// once per Add, so each new row takes the handler's answer at that moment.
        /// </summary>
        public bool Add(int charttypeid, string menuname, string filename)
        {
            bool result = false;

            if ((currentDataTable == null) || ((currentDataTable.TableName == "") && (currentDataTable.Rows.Count == 0)))
            {
                currentDataTable = this.Load();
            }

            DataRow dataRow = currentDataTable.NewRow();

            dataRow[FIELD_MRUNUMBER] = this.GetNextID();
            dataRow[FIELD_MRUCHARTTYPEID] = charttypeid;
            dataRow[FIELD_MRUMENUNAME] = menuname;
            dataRow[FIELD_MRUFILENAME] = filename;

            try
            {
                // Any exception from Rows.Add, such as a constraint violation on the new number,
                // is caught and reported only as false.
                currentDataTable.Rows.Add(dataRow);
                result = true;
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                result = false;
            }

            return result;
        }

        public bool Change(DataTable dataTable, int mrunumber, int charttypeid, string menuname, string filename)
        {
            bool result = false;

            currentDataTable = dataTable;
            result = this.Change(mrunumber, charttypeid, menuname, filename);

            return result;
        }

        /// <summary>
        /// Finds the row by number, then sets number, file name, menu name and chart type id
        /// through the handler's SetField, in that order. Each step runs only when the one before
        /// returned true, so a false leaves the later fields as they were while earlier ones keep
        /// their new values. The number is written back to the value it was found by. Returns false
        /// when no row has that number.
        /// </summary>
        public bool Change(int mrunumber, int charttypeid, string menuname, string filename)
        {
            bool result = false;

            DataRow dataRow = this.Find(mrunumber);

            if (dataRow != null)
            {
                easyWebsitesConfigDAO_Handler easyWebsitesConfigDAO_Handler = new easyWebsitesConfigDAO_Handler();

                result = easyWebsitesConfigDAO_Handler.SetField(currentDataTable, dataRow, FIELD_MRUNUMBER, mrunumber);
                if (result == true)
                {
                    result = easyWebsitesConfigDAO_Handler.SetField(currentDataTable, dataRow, FIELD_MRUFILENAME, filename);
                }
                if (result == true)
                {
                    result = easyWebsitesConfigDAO_Handler.SetField(currentDataTable, dataRow, FIELD_MRUMENUNAME, menuname);
                }
                if (result == true)
                {
                    result = easyWebsitesConfigDAO_Handler.SetField(currentDataTable, dataRow, FIELD_MRUCHARTTYPEID, charttypeid);
                }

                easyWebsitesConfigDAO_Handler = null;
            }

            return result;
        }

        public bool Remove(DataTable dataTable, int id)
        {
            bool result = false;

            currentDataTable = dataTable;
            result = this.Remove(id);

            return result;
        }

        /// <summary>
        /// Marks the entry deleted; Save then sends a delete for it (MRU_UPDATE stores no deleted
        /// flag, and no load leaves flagged entries out).
        /// </summary>
        public bool Remove(int id)
        {
            bool result = false;

            DataRow dataRow = this.Find(id);

            if (dataRow != null)
            {
                dataRow.Delete();
                result = true;
            }

            return result;
        }

        public bool Remove(DataTable dataTable, string name)
        {
            bool result = false;

            currentDataTable = dataTable;
            result = this.Remove(name);

            return result;
        }

        /// <summary>
        /// Finds the entry by menu name, then marks it deleted, as Remove(int) does.
        /// </summary>
        public bool Remove(string name)
        {
            bool result = false;

            DataRow dataRow = this.Find(name);

            if (dataRow != null)
            {
                dataRow.Delete();
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Passes the last number, along with the max-id procedure, table and column names, to the
        /// handler and keeps the answer in nextID, so the next call starts from it.
        /// </summary>
        public int GetNextID()
        {
            easyWebsitesConfigDAO_Handler easyWebsitesConfigDAO_Handler = new easyWebsitesConfigDAO_Handler();

            this.nextID = easyWebsitesConfigDAO_Handler.GetNextID(this.nextID, SP_SELECT_MAXID, TABLE_NAME, FIELD_MRUNUMBER);

            easyWebsitesConfigDAO_Handler = null;

            return this.nextID;
        }

        /// <summary>
        /// Seeds nextID with the caller's value before asking the handler, so that value is the one
        /// passed in.
        /// </summary>
        public int GetNextID(int nextid)
        {
            this.nextID = nextid;

            this.nextID = this.GetNextID();

            return this.nextID;
        }

        #endregion
    }
}
