/*
 * Moves rows of the FAVORITETHREAD table between the database behind easySuiteUpdateDAO_Handler
 * and in-memory DataTables. Load and Find run one select script, either for every row or filtered
 * on the FTID key, and Load merges the result into a caller-supplied table through the handler's
 * LoadUserData. Save either hands the whole table to the handler's SaveTable with three
 * parameterized OleDb commands, or saves the single row with a given id by routing it on its
 * RowState to Create, Update or Delete, which build literal SQL text and run it through
 * ExecuteScript. Create and Update each query Exists before writing and pass the row to each
 * other, so an added row whose id is already stored becomes an update and a changed row whose id
 * is missing becomes an insert. Every method creates its own handler; the instance holds no state
 * between calls other than its public fields.
 */
using System;
using System.Data;

using System.Data.OleDb;
using System.Windows.Forms;

namespace QuanoLix.easySuite.UpdateDAO
{
    public class UserFavoriteThreads
    {
        #region /** CLASS LEVEL FIELD DECLARATIONS FOR THIS CLASS*/
        public DataTable currentDataTable;
        /// <summary>
        /// Table name used in every select, insert, update and delete built below.
        /// </summary>
        public readonly String TABLE_NAME = "FAVORITETHREAD";
        public readonly String PLURAL_TABLE_NAME = "FAVORITETHREADS";
        public readonly String FAVORITE_TABLE_NAME = "FAVORITE";
        public readonly String BRAND_TABLE_NAME = "BRAND";
        public readonly String THREAD_TABLE_NAME = "THREAD"; 
              
        /// <summary>
        /// Key column: every WHERE clause, the key passed to LoadUserData and the filter in the
        /// single-row Save match on this column.
        /// </summary>
        public readonly String FIELD_FAVORITETHREADID = "FTID";
        public readonly String FIELD_FAVORITETHREADROWNUMBER = "FAVORITETHREADROWNUMBER";
        public readonly String FIELD_FAVORITETHREADFAVORITEID = "FAVORITETHREADFAVORITEID";
        public readonly String FIELD_FAVORITENAME = "FAVORITENAME";
        public readonly String FIELD_FAVORITETHREADBRANDID = "FAVORITETHREADBRANDID";
        public readonly String FIELD_BRANDNAME = "BRANDNAME";
        public readonly String FIELD_FAVORITETHREADTHREADID = "FAVORITETHREADTHREADID";
        public readonly String FIELD_THREADNAME = "THREADNAME";
        public readonly String FIELD_FAVORITETHREADMATCHBRANDID = "FAVORITETHREADMATCHBRANDID";
        public readonly String FIELD_MATCHBRANDNAME = "BRANDNAME";
        public readonly String FIELD_FAVORITETHREADMATCHTHREADID = "FAVORITETHREADMATCHTHREADID";
        public readonly String FIELD_MATCHTHREADNAME = "THREADNAME";
        /// <summary>
        /// Not a stored column; getMainSelectScript returns it as a constant false, and Update
        /// reads it to choose between writing and deleting a row.
        /// </summary>
        public readonly String FIELD_FAVORITETHREADISDELETED = "FAVORITETHREADISDELETED";
               
        public readonly String FIELD_FAVORITEID = "FAVORITEID";
        public readonly String FIELD_BRANDID = "BRANDID";
        public readonly String FIELD_THREADID = "THREADID";        
        #endregion

        #region /** CONSTRUCTORS FOR THIS CLASS **/
        public UserFavoriteThreads()
        {

        }
        #endregion

        #region /** PUBLIC METHODS FOR THE CLASS **/
        /// <summary>
        /// Selects every row of the table and lets LoadUserData merge them into systemDataTable,
        /// keyed on FTID; the table the handler returns is what the caller gets back, not
        /// necessarily the object passed in.
        /// </summary>
        public DataTable Load(DataTable systemDataTable)
        {
            easySuiteUpdateDAO_Handler myUpdateDAOHandler = new easySuiteUpdateDAO_Handler();
            String mySQLScript = getMainSelectScript();
            DataTable myUserDataTable = myUpdateDAOHandler.GetUserDataTable(mySQLScript, TABLE_NAME);

            systemDataTable = myUpdateDAOHandler.LoadUserData(systemDataTable, myUserDataTable, FIELD_FAVORITETHREADID, "");

            myUpdateDAOHandler = null;
            myUserDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Same as the full Load, but filters the select to one id and passes that id on to the
        /// id-aware LoadUserData overload.
        /// </summary>
        public DataTable Load(DataTable systemDataTable, int id)
        {
            easySuiteUpdateDAO_Handler myUpdateDAOHandler = new easySuiteUpdateDAO_Handler();
            String mySQLScript = getMainSelectScript();
            // The main script ends with the table name and a space, so the WHERE fragment can be
            // appended directly; for id 7 the tail becomes the handler's WHERE text followed by
            // "FTID = 7".
            mySQLScript = mySQLScript + myUpdateDAOHandler.SQLSCRIPT_WHERE + FIELD_FAVORITETHREADID + " = " + id;
            DataTable myUserDataTable = myUpdateDAOHandler.GetUserDataTable(mySQLScript, TABLE_NAME);
            systemDataTable = myUpdateDAOHandler.LoadUserData(systemDataTable, myUserDataTable, FIELD_FAVORITETHREADID, "", id);

            myUpdateDAOHandler = null;
            myUserDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Builds the shared select: the seven stored columns joined with the handler's field
        /// delimiter, then the literal false aliased as FAVORITETHREADISDELETED, then FROM and the
        /// table name with a trailing space. It has no WHERE clause so Load and Find can append
        /// one.
        /// </summary>
        private String getMainSelectScript()
        {
            easySuiteUpdateDAO_Handler myUpdateDAOHandler = new easySuiteUpdateDAO_Handler();
            string mySQLScript = myUpdateDAOHandler.SQLSCRIPT_SELECT +
                                 FIELD_FAVORITETHREADID +
                                 myUpdateDAOHandler.SQLSCRIPT_FIELDDELIMITER +
                                 FIELD_FAVORITETHREADROWNUMBER +
                                 myUpdateDAOHandler.SQLSCRIPT_FIELDDELIMITER +
                                 FIELD_FAVORITETHREADFAVORITEID +
                                 myUpdateDAOHandler.SQLSCRIPT_FIELDDELIMITER +
                                 FIELD_FAVORITETHREADBRANDID +                                 
                                 myUpdateDAOHandler.SQLSCRIPT_FIELDDELIMITER +
                                 FIELD_FAVORITETHREADTHREADID +
                                 myUpdateDAOHandler.SQLSCRIPT_FIELDDELIMITER +                                 
                                 FIELD_FAVORITETHREADMATCHBRANDID +
                                 myUpdateDAOHandler.SQLSCRIPT_FIELDDELIMITER +
                                 FIELD_FAVORITETHREADMATCHTHREADID +
                                 myUpdateDAOHandler.SQLSCRIPT_FIELDDELIMITER +
                                 "false" + myUpdateDAOHandler.SQLSCRIPT_AS +
                                 FIELD_FAVORITETHREADISDELETED + " " +
                                 myUpdateDAOHandler.SQLSCRIPT_FROM + TABLE_NAME + " ";
            myUpdateDAOHandler = null;
            return mySQLScript;
        }
        /// <summary>
        /// Saves every pending change in the table in one call to SaveTable, using the
        /// parameterized commands built below, against the user connection.
        /// </summary>
        public bool Save(DataTable systemDataTable)
        {
            easySuiteUpdateDAO_Handler myUpdateDAOHandler = new easySuiteUpdateDAO_Handler();
            System.Data.OleDb.OleDbCommand myInsertCommand = createInsertCommand();
            System.Data.OleDb.OleDbCommand myUpdateCommand = createUpdateCommand();
            System.Data.OleDb.OleDbCommand myDeleteCommand = createDeleteCommand();

            // SaveTable signals failure by returning null, which is also what this method turns
            // into its false result.
            systemDataTable = myUpdateDAOHandler.SaveTable(systemDataTable, myUpdateDAOHandler.UserConnectionString, myInsertCommand, myUpdateCommand, myDeleteCommand);
            if (systemDataTable != null)
            {
                // Runs only after a non-null result, so rows stay Added, Modified or Deleted when
                // the save fails and can be sent again; after success their states are reset to
                // Unchanged.
                systemDataTable.AcceptChanges();
            }
            
            myUpdateDAOHandler = null;
            return systemDataTable != null;
        }
        /// <summary>
        /// Saves one row picked by id; a null table, a table without the FTID column or no matching
        /// row leaves the database untouched and returns the table as given. AcceptChanges is not
        /// called here, so the row keeps its RowState.
        /// </summary>
        public DataTable Save(DataTable systemDataTable, int id)
        {
            if (systemDataTable != null)
            {
                if (systemDataTable.Columns.Contains(FIELD_FAVORITETHREADID))
                {
                    // Adding Deleted to CurrentRows lets a row already removed from the table
                    // still be found, so SaveData can issue its DELETE; only the first match is
                    // saved.
                    DataRow[] mySelectedRows = systemDataTable.Select(FIELD_FAVORITETHREADID + " = " + id, "", DataViewRowState.CurrentRows | DataViewRowState.Deleted);
                    if (mySelectedRows != null)
                    {
                        if (mySelectedRows.Length > 0)
                        {
                            systemDataTable = SaveData(systemDataTable, mySelectedRows[0]);
                        }
                    }
                }
            }
            return systemDataTable;
        }
        /// <summary>
        /// Dispatches on RowState: Added goes to Create, Modified to Update, Deleted to Delete, and
        /// any other state (such as Unchanged) runs no SQL.
        /// </summary>
        private DataTable SaveData(DataTable userDataTable, DataRow systemDataRow)
        {
            if (systemDataRow != null)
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
        /// Turns the ADD enum member into its upper-cased name through Enum.GetName and passes it
        /// on with the row.
        /// </summary>
        private DataTable Create(DataTable userDataTable, DataRow systemDataRow)
        {
            String currentChangeCodeText = Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode), easySuiteUpdateDAO_Handler.ChangeCode.ADD).ToString().ToUpper();
            userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);

            return userDataTable;
        }
                
        /// <summary>
        /// Inserts the row unless its id is already stored, in which case the row goes to Update.
        /// The table is returned as passed; the database write is the only effect.
        /// </summary>
        private DataTable Create(DataTable userDataTable, DataRow systemDataRow, String currentChangeCodeText)
        {
            // The key is read as text and converted, so a value that isn't an integer string,
            // including an empty DBNull text, makes Convert.ToInt32 throw a FormatException.
            int id = Convert.ToInt32(systemDataRow[FIELD_FAVORITETHREADID].ToString());

            easySuiteUpdateDAO_Handler myUpdateDAOHandler = new easySuiteUpdateDAO_Handler();
            // Exists runs its own select through Find, so each insert costs an extra database
            // round trip before the write.
            bool exists = Exists(id);
            if (exists == true)
            {
                userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // Each value is spliced in through ToString with no quoting, in the same order as
                // the column list, so these columns must hold numeric values; a row with FTID 12
                // and row number 3 starts its value list with 12, then the delimiter, then 3.
                string mySQL = myUpdateDAOHandler.SQLSCRIPT_CREATE +
                                TABLE_NAME + " (" + FIELD_FAVORITETHREADID +                                 
                                myUpdateDAOHandler.SQLSCRIPT_FIELDDELIMITER + FIELD_FAVORITETHREADROWNUMBER +
                                myUpdateDAOHandler.SQLSCRIPT_FIELDDELIMITER + FIELD_FAVORITETHREADFAVORITEID +
                                myUpdateDAOHandler.SQLSCRIPT_FIELDDELIMITER + FIELD_FAVORITETHREADBRANDID +
                                myUpdateDAOHandler.SQLSCRIPT_FIELDDELIMITER + FIELD_FAVORITETHREADTHREADID +
                                myUpdateDAOHandler.SQLSCRIPT_FIELDDELIMITER + FIELD_FAVORITETHREADMATCHBRANDID +
                                myUpdateDAOHandler.SQLSCRIPT_FIELDDELIMITER + FIELD_FAVORITETHREADMATCHTHREADID +                                
                                ") " +
                                myUpdateDAOHandler.SQLSCRIPT_VALUES + "(" +
                                systemDataRow[FIELD_FAVORITETHREADID].ToString() +
                                myUpdateDAOHandler.SQLSCRIPT_FIELDDELIMITER + systemDataRow[FIELD_FAVORITETHREADROWNUMBER].ToString() +
                                myUpdateDAOHandler.SQLSCRIPT_FIELDDELIMITER + systemDataRow[FIELD_FAVORITETHREADFAVORITEID].ToString() +
                                myUpdateDAOHandler.SQLSCRIPT_FIELDDELIMITER + systemDataRow[FIELD_FAVORITETHREADBRANDID].ToString() +
                                myUpdateDAOHandler.SQLSCRIPT_FIELDDELIMITER + systemDataRow[FIELD_FAVORITETHREADTHREADID].ToString() +
                                myUpdateDAOHandler.SQLSCRIPT_FIELDDELIMITER + systemDataRow[FIELD_FAVORITETHREADMATCHBRANDID].ToString() +
                                myUpdateDAOHandler.SQLSCRIPT_FIELDDELIMITER + systemDataRow[FIELD_FAVORITETHREADMATCHTHREADID].ToString() +                                
                                ") " + 
                                myUpdateDAOHandler.SQLSCRIPT_END;
                bool success = myUpdateDAOHandler.ExecuteScript(mySQL, myUpdateDAOHandler.UserConnectionString);
            }
            return userDataTable;
        }

        /// <summary>
        /// Same as the ADD overload of Create but with the CHANGE member's name.
        /// </summary>
        private DataTable Update(DataTable userDataTable, DataRow systemDataRow)
        {
            String currentChangeCodeText = Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode), easySuiteUpdateDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();
            userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);

            return userDataTable;
        }

        /// <summary>
        /// Chooses the write from two tests: id missing and not flagged deleted inserts through
        /// Create; id missing and flagged deleted does nothing; id present and not flagged updates
        /// in place; id present and flagged removes it through Delete.
        /// </summary>
        private DataTable Update(DataTable userDataTable, DataRow systemDataRow, String currentChangeCodeText)
        {
            int id = Convert.ToInt32(systemDataRow[FIELD_FAVORITETHREADID].ToString());

            easySuiteUpdateDAO_Handler myUpdateDAOHandler = new easySuiteUpdateDAO_Handler();
            bool exists = Exists(id);
            // The row's table must have the FAVORITETHREADISDELETED column, or the indexer throws;
            // rows loaded through getMainSelectScript carry it as false, so for them only the flag
            // set later by the caller leads to a delete.
            bool isDeleted = myUpdateDAOHandler.ConvertStringToBoolean(systemDataRow[FIELD_FAVORITETHREADISDELETED].ToString());

            if (exists == false)
            {
                if (isDeleted == false)
                {
                    userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
                }
            }
            else
            {
                if (isDeleted == false)
                {
                    // Rewrites all seven columns from the row, the key included; the key is set to
                    // the same id used in the WHERE clause, so the record stays at its key. Values
                    // are spliced in without quotes, as in Create.
                    string mySQL = myUpdateDAOHandler.SQLSCRIPT_UPDATE +
                                   TABLE_NAME + " " +
                                   myUpdateDAOHandler.SQLSCRIPT_SET +
                                   FIELD_FAVORITETHREADID + " = " + systemDataRow[FIELD_FAVORITETHREADID].ToString() +
                                   myUpdateDAOHandler.SQLSCRIPT_FIELDDELIMITER + " " + FIELD_FAVORITETHREADROWNUMBER + " = " + systemDataRow[FIELD_FAVORITETHREADROWNUMBER].ToString() +
                                   myUpdateDAOHandler.SQLSCRIPT_FIELDDELIMITER + " " + FIELD_FAVORITETHREADFAVORITEID + " = " + systemDataRow[FIELD_FAVORITETHREADFAVORITEID].ToString() +
                                   myUpdateDAOHandler.SQLSCRIPT_FIELDDELIMITER + " " + FIELD_FAVORITETHREADBRANDID + " = " + systemDataRow[FIELD_FAVORITETHREADBRANDID].ToString() +
                                   myUpdateDAOHandler.SQLSCRIPT_FIELDDELIMITER + " " + FIELD_FAVORITETHREADTHREADID + " = " + systemDataRow[FIELD_FAVORITETHREADTHREADID].ToString() +
                                   myUpdateDAOHandler.SQLSCRIPT_FIELDDELIMITER + " " + FIELD_FAVORITETHREADMATCHBRANDID + " = " + systemDataRow[FIELD_FAVORITETHREADMATCHBRANDID].ToString() +
                                   myUpdateDAOHandler.SQLSCRIPT_FIELDDELIMITER + " " + FIELD_FAVORITETHREADMATCHTHREADID + " = " + systemDataRow[FIELD_FAVORITETHREADMATCHTHREADID].ToString() +                                   
                                   " " + myUpdateDAOHandler.SQLSCRIPT_WHERE + FIELD_FAVORITETHREADID + " = " + id +
                                   myUpdateDAOHandler.SQLSCRIPT_END;
                    bool success = myUpdateDAOHandler.ExecuteScript(mySQL, myUpdateDAOHandler.UserConnectionString);
                }
                else
                {
                    userDataTable = Delete(userDataTable, systemDataRow);
                }
            }
            return userDataTable;
        }

        /// <summary>
        /// Deletes the stored record whose key matches the row; when no record has that id, the
        /// DELETE matches nothing.
        /// </summary>
        private DataTable Delete(DataTable userDataTable, DataRow systemDataRow)
        {
            String currentChangeCodeText = Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode), easySuiteUpdateDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();
            // A row in the Deleted state has no current version and reading it with Default would
            // throw, so its Original value is read; other rows, such as those sent here from
            // Update, use Default.
            int id = Convert.ToInt32(systemDataRow[FIELD_FAVORITETHREADID, systemDataRow.RowState == DataRowState.Deleted ? DataRowVersion.Original : DataRowVersion.Default].ToString());
            easySuiteUpdateDAO_Handler myUpdateDAOHandler = new easySuiteUpdateDAO_Handler();
            string mySQL = myUpdateDAOHandler.SQLSCRIPT_DELETE + 
                            TABLE_NAME + " " +
                            myUpdateDAOHandler.SQLSCRIPT_WHERE +
                            FIELD_FAVORITETHREADID + " = " + id +
                            myUpdateDAOHandler.SQLSCRIPT_END;
            bool success = myUpdateDAOHandler.ExecuteScript(mySQL, myUpdateDAOHandler.UserConnectionString);
            return userDataTable;
        }
      
        /// <summary>
        /// Removes every row linked to the given favorite id in one statement, whatever its FTID,
        /// and returns the handler's success flag.
        /// </summary>
        public bool DeleteByFavorite(int favoriteID)
        {
            easySuiteUpdateDAO_Handler myUpdateDAOHandler = new easySuiteUpdateDAO_Handler();
            string mySQL = myUpdateDAOHandler.SQLSCRIPT_DELETE +
                            TABLE_NAME + " " +
                            myUpdateDAOHandler.SQLSCRIPT_WHERE +
                            FIELD_FAVORITETHREADFAVORITEID + " = " + favoriteID +
                            myUpdateDAOHandler.SQLSCRIPT_END;
            bool success = myUpdateDAOHandler.ExecuteScript(mySQL, myUpdateDAOHandler.UserConnectionString);
            myUpdateDAOHandler = null;
            return success;
        }
        
        /// <summary>
        /// Queries the database for the given id and returns the matching rows; the result is null
        /// when the handler returns no table or the table lacks the FTID column, and an empty array
        /// when nothing matches.
        /// </summary>
        public DataRow[] Find(int id)
        {
            easySuiteUpdateDAO_Handler myUpdateDAOHandler = new easySuiteUpdateDAO_Handler();

            String mySQLScript = getMainSelectScript();
            mySQLScript = mySQLScript + myUpdateDAOHandler.SQLSCRIPT_WHERE + FIELD_FAVORITETHREADID + " = " + id;
            DataTable myUserDataTable = myUpdateDAOHandler.GetUserDataTable(mySQLScript, TABLE_NAME);
            DataRow[] foundRows = null;

            if (myUserDataTable != null)
            {
                if (myUserDataTable.Columns.Contains(FIELD_FAVORITETHREADID))
                {
                    // Filters the fetched table again in memory on the same key, so only rows
                    // whose FTID equals id are returned.
                    foundRows = myUserDataTable.Select(FIELD_FAVORITETHREADID + " = " + id);
                }
            }
            myUpdateDAOHandler = null;
            myUserDataTable = null;
            return foundRows;
        }

        /// <summary>
        /// True only when Find returns at least one row; both a null result and an empty array
        /// count as absent. Each call queries the database.
        /// </summary>
        public bool Exists(int id)
        {
            bool result = false;
            DataRow[] myDataRow = Find(id);

            if (myDataRow != null)
            {
                if (myDataRow.Length > 0)
                {
                    result = true;
                }
            }
            return result;
        }
        #endregion

        #region /** PRIVATE METHODS FOR THE CLASS **/

        /// <summary>
        /// Builds the insert command given to SaveTable. OleDb binds the ? placeholders by
        /// position, not by the @ names, so the parameters must be added in the same order as the
        /// column list.
        /// </summary>
        private System.Data.OleDb.OleDbCommand createInsertCommand()
        {
            string mySQL = "INSERT INTO " + TABLE_NAME + " (" + FIELD_FAVORITETHREADID + ", " +
                                     FIELD_FAVORITETHREADROWNUMBER + ", " +
                                     FIELD_FAVORITETHREADFAVORITEID + ", " +
                                     FIELD_FAVORITETHREADBRANDID + ", " +
                                     FIELD_FAVORITETHREADTHREADID + ", " +                                     
                                     FIELD_FAVORITETHREADMATCHBRANDID + ", " +
                                     FIELD_FAVORITETHREADMATCHTHREADID + ") " +
                         "VALUES (?, ?, ?, ?, ?, ?, ?)";

            // No connection is set here; the command receives only its text and parameters.
            System.Data.OleDb.OleDbCommand myInsertCommand = new System.Data.OleDb.OleDbCommand(mySQL);

            // The last argument sets SourceColumn, so the parameter takes its value from that
            // column of each row being saved; each is typed as an OleDb Integer with size 5.
            myInsertCommand.Parameters.Add("@" + FIELD_FAVORITETHREADID, OleDbType.Integer, 5, FIELD_FAVORITETHREADID);
            myInsertCommand.Parameters.Add("@" + FIELD_FAVORITETHREADROWNUMBER, OleDbType.Integer, 5, FIELD_FAVORITETHREADROWNUMBER);
            myInsertCommand.Parameters.Add("@" + FIELD_FAVORITETHREADFAVORITEID, OleDbType.Integer, 5, FIELD_FAVORITETHREADFAVORITEID);
            myInsertCommand.Parameters.Add("@" + FIELD_FAVORITETHREADBRANDID, OleDbType.Integer, 5, FIELD_FAVORITETHREADBRANDID);
            myInsertCommand.Parameters.Add("@" + FIELD_FAVORITETHREADTHREADID, OleDbType.Integer, 5, FIELD_FAVORITETHREADTHREADID);            
            myInsertCommand.Parameters.Add("@" + FIELD_FAVORITETHREADMATCHBRANDID, OleDbType.Integer, 5, FIELD_FAVORITETHREADMATCHBRANDID);
            myInsertCommand.Parameters.Add("@" + FIELD_FAVORITETHREADMATCHTHREADID, OleDbType.Integer, 5, FIELD_FAVORITETHREADMATCHTHREADID);

            return myInsertCommand;
        }

        /// <summary>
        /// Builds the update command given to SaveTable; it sets the six non-key columns and
        /// locates the record by FTID.
        /// </summary>
        private System.Data.OleDb.OleDbCommand createUpdateCommand()
        {
            string mySQL = "UPDATE " + TABLE_NAME + " SET " +
                                    FIELD_FAVORITETHREADROWNUMBER + " = ?, " +
                                    FIELD_FAVORITETHREADFAVORITEID + " = ?, " +
                                    FIELD_FAVORITETHREADBRANDID + " = ?, " +
                                    FIELD_FAVORITETHREADTHREADID + " = ?, " +                                    
                                    FIELD_FAVORITETHREADMATCHBRANDID + " = ?, " +
                                    FIELD_FAVORITETHREADMATCHTHREADID + " = ? " +
                            " WHERE " + FIELD_FAVORITETHREADID + " = ?";

            System.Data.OleDb.OleDbCommand myUpdateCommand = new System.Data.OleDb.OleDbCommand(mySQL);

            myUpdateCommand.Parameters.Add("@" + FIELD_FAVORITETHREADROWNUMBER, OleDbType.Integer, 5, FIELD_FAVORITETHREADROWNUMBER);
            myUpdateCommand.Parameters.Add("@" + FIELD_FAVORITETHREADFAVORITEID, OleDbType.Integer, 5, FIELD_FAVORITETHREADFAVORITEID);
            myUpdateCommand.Parameters.Add("@" + FIELD_FAVORITETHREADBRANDID, OleDbType.Integer, 5, FIELD_FAVORITETHREADBRANDID);
            myUpdateCommand.Parameters.Add("@" + FIELD_FAVORITETHREADTHREADID, OleDbType.Integer, 5, FIELD_FAVORITETHREADTHREADID);            
            myUpdateCommand.Parameters.Add("@" + FIELD_FAVORITETHREADMATCHBRANDID, OleDbType.Integer, 5, FIELD_FAVORITETHREADMATCHBRANDID);
            myUpdateCommand.Parameters.Add("@" + FIELD_FAVORITETHREADMATCHTHREADID, OleDbType.Integer, 5, FIELD_FAVORITETHREADMATCHTHREADID);
            // The key parameter is added last because its placeholder is the last one, in the
            // WHERE clause; moving it would bind the key into the wrong column.
            myUpdateCommand.Parameters.Add("@" + FIELD_FAVORITETHREADID, OleDbType.Integer, 5, FIELD_FAVORITETHREADID);

            return myUpdateCommand;
        }

        /// <summary>
        /// Builds the delete command given to SaveTable, with the key as its only placeholder.
        /// </summary>
        private System.Data.OleDb.OleDbCommand createDeleteCommand()
        {
            string mySQL = "DELETE FROM " + TABLE_NAME + " WHERE " + FIELD_FAVORITETHREADID + " = ?";

            System.Data.OleDb.OleDbCommand myDeleteCommand = new System.Data.OleDb.OleDbCommand(mySQL);

            // Binds the single placeholder to the FTID column of each row being deleted, through
            // SourceColumn.
            myDeleteCommand.Parameters.Add("@" + FIELD_FAVORITETHREADID, OleDbType.Integer, 5, FIELD_FAVORITETHREADID);

            return myDeleteCommand;
        }
        #endregion
    }
}
