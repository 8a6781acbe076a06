/*
 * Reads and writes rows of the FAVORITE table in the user data on behalf of a caller's DataTable.
 * The Load overloads build one SELECT over seven stored columns plus a constant false named
 * FAVORITEISDELETED, narrow it by nothing, an id or a name, and hand the result with the caller's
 * table to LoadUserData. Save(DataTable) passes the whole table to SaveTable with three
 * parameterized OleDb commands. Save by id or name picks one row, deleted rows included, and
 * SaveData sends it by RowState to Create, Update or Delete, which build literal SQL and run it
 * through ExecuteScript. Create and Update each check Exists, a fresh query per call, and hand off
 * to each other or to Delete depending on whether the id is stored and whether the row is flagged
 * deleted.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.IOFunctions;

namespace QuanoLix.easySuite.UpdateDAO
{
    public class UserFavorites
    {
        /// <summary>
        /// Public field that no method in this class reads or assigns.
        /// </summary>
        public DataTable currentDataTable;
        /// <summary>
        /// Table that every SELECT, INSERT, UPDATE and DELETE built here targets.
        /// </summary>
        public readonly string TABLE_NAME = "FAVORITE";
        public readonly string PLURAL_TABLE_NAME = "FAVORITES";

        /// <summary>
        /// Integer key column. Every lookup, literal UPDATE and DELETE matches on it, and the bulk
        /// commands bind it as OleDbType.Integer.
        /// </summary>
        public readonly string FIELD_FAVORITEID = "FAVORITEID";
        public readonly string FIELD_FAVORITENAME = "FAVORITENAME";
        public readonly string FIELD_FAVORITEIMAGEFILENAME = "FAVORITEIMAGEFILENAME";
        /// <summary>
        /// Treated as text throughout: the literal scripts quote it like the other string columns,
        /// and the bulk commands bind it as Char with size 63999 rather than 255.
        /// </summary>
        public readonly string FIELD_FAVORITEEMBEDDEDIMAGE = "FAVORITEEMBEDDEDIMAGE";
        /// <summary>
        /// Create and the bulk commands write the row's own value, while the literal UPDATE
        /// replaces it with the current local date and time.
        /// </summary>
        public readonly string FIELD_FAVORITELASTUPDATED = "FAVORITELASTUPDATED";
        public readonly string FIELD_FAVORITENOTES = "FAVORITENOTES";
        /// <summary>
        /// Written as a quoted string in the literal scripts and bound as Char in the bulk
        /// commands, not as a number.
        /// </summary>
        public readonly string FIELD_FAVORITESORT = "FAVORITESORT";
        /// <summary>
        /// Not a stored column. getMainSelectScript selects the constant false under this name, so
        /// loaded rows carry false unless the caller changes it. No INSERT or UPDATE writes it.
        /// Update reads it to choose between writing the row and deleting it.
        /// </summary>
        public readonly string FIELD_FAVORITEISDELETED = "FAVORITEISDELETED";

        public UserFavorites()
        {
        }


        /// <summary>
        /// Selects every favorite and passes both tables to LoadUserData keyed on FAVORITEID. How
        /// rows are merged is decided there. The caller gets back whatever LoadUserData returns,
        /// not necessarily the table it passed in.
        /// </summary>
        public DataTable Load(DataTable systemDataTable)
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

            string sqlScript = getMainSelectScript();
            DataTable userDataTable = handler.GetUserDataTable(sqlScript, this.TABLE_NAME);
            systemDataTable = handler.LoadUserData(
                systemDataTable
                , userDataTable
                , this.FIELD_FAVORITEID
                , "");

            handler = null;
            userDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// Same as Load(DataTable), but the SELECT is narrowed to one id, and the id is also passed
        /// to LoadUserData.
        /// </summary>
        public DataTable Load(DataTable systemDataTable, int id)
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

            string sqlScript = getMainSelectScript();
            // The int is concatenated bare, so id 7 appends SQLSCRIPT_WHERE followed by
            // "FAVORITEID = 7".
            sqlScript += handler.SQLSCRIPT_WHERE + this.FIELD_FAVORITEID + " = " + id;
            DataTable userDataTable = handler.GetUserDataTable(sqlScript, this.TABLE_NAME);
            systemDataTable = handler.LoadUserData(
                systemDataTable
                , userDataTable
                , this.FIELD_FAVORITEID
                , ""
                , id);
            handler = null;
            userDataTable = null;
            return systemDataTable;
        }

        /// <summary>
        /// Same as Load(DataTable), but narrowed to one name. LoadUserData is given both the key
        /// and the name column, plus the raw name.
        /// </summary>
        public DataTable Load(DataTable systemDataTable, string name)
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            CommonFormatFunctions formatFunctions = new CommonFormatFunctions();

            string sqlScript = getMainSelectScript();
            // The SQL uses the name after FormatStringForSave, wrapped in single quotes.
            // LoadUserData below receives the unformatted name, so the two can differ when
            // formatting changes the text.
            sqlScript += handler.SQLSCRIPT_WHERE
                + this.FIELD_FAVORITENAME + " = '"
                + formatFunctions.FormatStringForSave(name) + "'";

            DataTable userDataTable = handler.GetUserDataTable(sqlScript, this.TABLE_NAME);
            systemDataTable = handler.LoadUserData(
                systemDataTable
                , userDataTable
                , this.FIELD_FAVORITEID
                , this.FIELD_FAVORITENAME
                , ""
                , name);
            handler = null;
            userDataTable = null;
            formatFunctions = null;
            return systemDataTable;
        }

        /// <summary>
        /// Returns a SELECT with the seven stored columns in fixed order, then the literal false AS
        /// FAVORITEISDELETED, then FROM FAVORITE.
        /// </summary>
        private string getMainSelectScript()
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

            // The trailing space after the table name lets callers append SQLSCRIPT_WHERE and a
            // condition directly, as Load and Find do.
            string sqlScript = handler.SQLSCRIPT_SELECT
                + this.FIELD_FAVORITEID
                + handler.SQLSCRIPT_FIELDDELIMITER
                + this.FIELD_FAVORITENAME
                + handler.SQLSCRIPT_FIELDDELIMITER
                + this.FIELD_FAVORITEIMAGEFILENAME
                + handler.SQLSCRIPT_FIELDDELIMITER
                + this.FIELD_FAVORITEEMBEDDEDIMAGE
                + handler.SQLSCRIPT_FIELDDELIMITER
                + this.FIELD_FAVORITELASTUPDATED
                + handler.SQLSCRIPT_FIELDDELIMITER
                + this.FIELD_FAVORITENOTES
                + handler.SQLSCRIPT_FIELDDELIMITER
                + this.FIELD_FAVORITESORT
                + handler.SQLSCRIPT_FIELDDELIMITER
                + "false"
                + handler.SQLSCRIPT_AS
                + this.FIELD_FAVORITEISDELETED
                + " "
                + handler.SQLSCRIPT_FROM
                + this.TABLE_NAME
                + " ";

            handler = null;

            return sqlScript;
        }


        /// <summary>
        /// Bulk save. SaveTable picks the insert, update or delete command for each row from its
        /// RowState. Returns false when SaveTable gives back null (the save failed).
        /// </summary>
        public bool Save(DataTable systemDataTable)
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            // The three commands carry no connection of their own. SaveTable receives the user
            // connection string as a separate argument.
            OleDbCommand insertCommand = this.createInsertCommand();
            OleDbCommand updateCommand = this.createUpdateCommand();
            OleDbCommand deleteCommand = this.createDeleteCommand();
            systemDataTable = handler.SaveTable(systemDataTable
                , handler.UserConnectionString
                , insertCommand
                , updateCommand
                , deleteCommand);

            // AcceptChanges runs on the table SaveTable returned, and only when it is not null. On
            // a null result this method leaves row states as they are, and the caller's variable
            // is not updated.
            if (systemDataTable != null)
            {
                systemDataTable.AcceptChanges();
            }
            handler = null;
            return systemDataTable != null;
        }

        /// <summary>
        /// Saves a single row. It does nothing and returns the table unchanged when the table is
        /// null, lacks FAVORITEID or has no match. Only the first match is saved. Unlike the bulk
        /// Save, it never calls AcceptChanges, so the row keeps its RowState afterwards.
        /// </summary>
        public DataTable Save(DataTable systemDataTable, int id)
        {
            if (systemDataTable != null)
            {
                if (systemDataTable.Columns.Contains(this.FIELD_FAVORITEID))
                {
                    // Adding DataViewRowState.Deleted lets a row already removed from the table
                    // still match, so its deletion can reach the user data. For id 7 the filter is
                    // "FAVORITEID = 7".
                    DataRow[] rows = systemDataTable.Select(this.FIELD_FAVORITEID + " = " + id, "", DataViewRowState.CurrentRows | DataViewRowState.Deleted);
                    if (rows != null)
                    {
                        if (rows.Length > 0)
                        {
                            systemDataTable = this.SaveData(systemDataTable, rows[0]);
                        }
                    }
                }
            }
            return systemDataTable;
        }

        /// <summary>
        /// Name-keyed twin of Save(DataTable, int). The name goes through FormatStringForSave and
        /// is quoted inside a DataTable filter expression, not SQL.
        /// </summary>
        public DataTable Save(DataTable systemDataTable, string name)
        {
            CommonFormatFunctions formatFunctions = new CommonFormatFunctions();
            if (systemDataTable != null)
            {
                if (systemDataTable.Columns.Contains(this.FIELD_FAVORITENAME))
                {
                    DataRow[] rows = systemDataTable.Select(this.FIELD_FAVORITENAME + " = '" + formatFunctions.FormatStringForSave(name) + "'", "", DataViewRowState.CurrentRows | DataViewRowState.Deleted);
                    if (rows != null)
                    {
                        if (rows.Length > 0)
                        {
                            systemDataTable = this.SaveData(systemDataTable, rows[0]);
                        }
                    }
                }
            }
            formatFunctions = null;
            return systemDataTable;
        }


        /// <summary>
        /// Routes one row by RowState: Added goes to Create, Modified to Update and Deleted to
        /// Delete. Unchanged and Detached rows, or a null row, fall through untouched. None of the
        /// three branches alters the table; each returns it as given, so the result is always the
        /// table passed in.
        /// </summary>
        private DataTable SaveData(DataTable userDataTable, DataRow systemDataRow)
        {
            if (systemDataRow != null)
            {
                switch (systemDataRow.RowState)
                {
                    case DataRowState.Added:
                        {
                            userDataTable = this.Create(userDataTable, systemDataRow);
                            break;
                        }
                    case DataRowState.Modified:
                        {
                            userDataTable = this.Update(userDataTable, systemDataRow);
                            break;
                        }
                    case DataRowState.Deleted:
                        {
                            userDataTable = this.Delete(userDataTable, systemDataRow);
                            break;
                        }
                }
            }
            return userDataTable;
        }


        /// <summary>
        /// Creates a favorite record in the user data.
        /// </summary>
        /// <param name="userDataTable">The favorite data table.</param>
        /// <param name="systemDataRow">The favorite row.</param>
        /// <returns></returns>
        private DataTable Create(DataTable userDataTable, DataRow systemDataRow)
        {
            // This is the Insert function however it exists in case the tables are NOT update or sync.
            System.Enum currentChangeCode = easySuiteUpdateDAO_Handler.ChangeCode.ADD;
            // Enum.GetName gives the member name, so ChangeCode.ADD becomes "ADD". The text is
            // only handed between Create and Update and does not appear in any generated SQL.
            string currentChangeCodeText = System.Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode), currentChangeCode).ToString().ToUpper();

            userDataTable = this.Create(userDataTable, systemDataRow, currentChangeCodeText);

            return userDataTable;
        }



        /// <summary>
        /// Creates a favorite record in the user data.
        /// </summary>
        /// <param name="userDataTable">The favorite data table.</param>
        /// <param name="systemDataRow">The favorite row.</param>
        /// <returns></returns>
        private DataTable Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            // The id goes through ToString first, so a DBNull id becomes an empty string and
            // Convert.ToInt32 throws FormatException.
            int targetId = Convert.ToInt32(systemDataRow[this.FIELD_FAVORITEID].ToString());
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            CommonFormatFunctions formatFunctions = new CommonFormatFunctions();

            // If the id is already stored, the call becomes an UPDATE instead of inserting a
            // duplicate key.
            bool targetExists = this.Exists(targetId);

            // See if this id already exists.  If it does then switch to an UPDATE
            if (targetExists)
            {
                userDataTable = this.Update(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // Builds a literal INSERT. The id is written bare, and the other six stored
                // columns are each passed through FormatStringForSave and single-quoted,
                // LASTUPDATED and SORT included. For id 7 and name Home the values start with 7
                // and 'Home'. FAVORITEISDELETED is not written.
                string script = handler.SQLSCRIPT_CREATE + this.TABLE_NAME + " ("
                         + this.FIELD_FAVORITEID + handler.SQLSCRIPT_FIELDDELIMITER
                         + this.FIELD_FAVORITENAME + handler.SQLSCRIPT_FIELDDELIMITER
                         + this.FIELD_FAVORITEIMAGEFILENAME + handler.SQLSCRIPT_FIELDDELIMITER
                         + this.FIELD_FAVORITEEMBEDDEDIMAGE + handler.SQLSCRIPT_FIELDDELIMITER
                         + this.FIELD_FAVORITELASTUPDATED + handler.SQLSCRIPT_FIELDDELIMITER
                         + this.FIELD_FAVORITENOTES + handler.SQLSCRIPT_FIELDDELIMITER
                         + this.FIELD_FAVORITESORT
                         + ") " + handler.SQLSCRIPT_VALUES + "("
                         + systemDataRow[this.FIELD_FAVORITEID].ToString() + handler.SQLSCRIPT_FIELDDELIMITER
                         + "'" + formatFunctions.FormatStringForSave(systemDataRow[this.FIELD_FAVORITENAME].ToString()) + "'" + handler.SQLSCRIPT_FIELDDELIMITER
                         + " '" + formatFunctions.FormatStringForSave(systemDataRow[this.FIELD_FAVORITEIMAGEFILENAME].ToString()) + "'" + handler.SQLSCRIPT_FIELDDELIMITER
                         + " '" + formatFunctions.FormatStringForSave(systemDataRow[this.FIELD_FAVORITEEMBEDDEDIMAGE].ToString()) + "'" + handler.SQLSCRIPT_FIELDDELIMITER
                         + " '" + formatFunctions.FormatStringForSave(systemDataRow[this.FIELD_FAVORITELASTUPDATED].ToString()) + "'" + handler.SQLSCRIPT_FIELDDELIMITER
                         + "'" + formatFunctions.FormatStringForSave(systemDataRow[this.FIELD_FAVORITENOTES].ToString()) + "'" + handler.SQLSCRIPT_FIELDDELIMITER
                         + " '" + formatFunctions.FormatStringForSave(systemDataRow[this.FIELD_FAVORITESORT].ToString())
                         + "' ) "
                         + handler.SQLSCRIPT_END;

                // The ExecuteScript result does not change what this method returns.
                bool scriptPassed = handler.ExecuteScript(script, handler.UserConnectionString);
            }

            handler = null;
            formatFunctions = null;

            return userDataTable;
        }


        /// <summary>
        /// Entry point for Modified rows. It tags the call with the CHANGE code text before
        /// delegating.
        /// </summary>
        private DataTable Update(DataTable userDataTable, DataRow systemDataRow)
        {
            System.Enum currentChangeCode = easySuiteUpdateDAO_Handler.ChangeCode.CHANGE;
            string currentChangeCodeText = System.Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode), currentChangeCode).ToString().ToUpper();

            userDataTable = this.Update(userDataTable, systemDataRow, currentChangeCodeText);

            return userDataTable;
        }


        /// <summary>
        /// Decision table: id missing and not flagged deleted leads to Create. Id missing and
        /// flagged deleted does nothing. Id present and not flagged deleted runs a literal UPDATE.
        /// Id present and flagged deleted leads to Delete. Create and Update call each other only
        /// after checking Exists, so each handoff rests on a fresh query.
        /// </summary>
        private DataTable Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            int targetId = Convert.ToInt32(systemDataRow[this.FIELD_FAVORITEID].ToString());
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            CommonFormatFunctions formatFunctions = new CommonFormatFunctions();
            bool targetExists = this.Exists(targetId);
            // The flag is parsed from the row's text by ConvertStringToBoolean. Loaded rows hold
            // the constant false from the SELECT.
            bool isDeleted = handler.ConvertStringToBoolean(systemDataRow[this.FIELD_FAVORITEISDELETED].ToString());

            // Make sure the user data table row exists and is NOT marked as deleted
            if (!targetExists)
            {
                if (!isDeleted)
                {
                    // Add the row if it does not exist.  The user probably deleted the row from memory.
                    userDataTable = this.Create(userDataTable, systemDataRow, currentChangeCodeText);
                }
            }
            else
            {
                if (!isDeleted)
                {
                    // The SET clause rewrites FAVORITEID to its own value and replaces LASTUPDATED
                    // with the current local time, built from ToShortDateString and
                    // ToShortTimeString. That format follows the current culture, and the row's
                    // LASTUPDATED is ignored. The WHERE clause uses the parsed targetId.
                    string script = handler.SQLSCRIPT_UPDATE + this.TABLE_NAME + " "
                                + handler.SQLSCRIPT_SET
                                + this.FIELD_FAVORITEID + " = "
                                + systemDataRow[this.FIELD_FAVORITEID].ToString()
                                + handler.SQLSCRIPT_FIELDDELIMITER + " "
                                + this.FIELD_FAVORITENAME + " = '"
                                + formatFunctions.FormatStringForSave(systemDataRow[this.FIELD_FAVORITENAME].ToString())
                                + "'" + handler.SQLSCRIPT_FIELDDELIMITER + " "
                                + this.FIELD_FAVORITEIMAGEFILENAME + " = '"
                                + formatFunctions.FormatStringForSave(systemDataRow[this.FIELD_FAVORITEIMAGEFILENAME].ToString())
                                + "'" + handler.SQLSCRIPT_FIELDDELIMITER + " "
                                + this.FIELD_FAVORITEEMBEDDEDIMAGE + " = '"
                                + formatFunctions.FormatStringForSave(systemDataRow[this.FIELD_FAVORITEEMBEDDEDIMAGE].ToString())
                                + "'" + handler.SQLSCRIPT_FIELDDELIMITER + " "
                                + this.FIELD_FAVORITELASTUPDATED + " = '"
                                + System.DateTime.Now.ToShortDateString() + " "
                                + System.DateTime.Now.ToShortTimeString()
                                + "'" + handler.SQLSCRIPT_FIELDDELIMITER + " "
                                + this.FIELD_FAVORITENOTES + " = '"
                                + formatFunctions.FormatStringForSave(systemDataRow[this.FIELD_FAVORITENOTES].ToString())
                                + "'" + handler.SQLSCRIPT_FIELDDELIMITER + " "
                                + this.FIELD_FAVORITESORT + " = '"
                                + formatFunctions.FormatStringForSave(systemDataRow[this.FIELD_FAVORITESORT].ToString())
                                + "' "
                                + handler.SQLSCRIPT_WHERE
                                + this.FIELD_FAVORITEID + " = "
                                + targetId
                                + handler.SQLSCRIPT_END;

                    // As in Create, the script result is not used to alter the returned table.
                    bool scriptPassed = handler.ExecuteScript(script, handler.UserConnectionString);
                }
                else
                {
                    // Reached with a row that is not in the Deleted state, so Delete reads the
                    // Default version of its id.
                    userDataTable = Delete(userDataTable, systemDataRow);
                }
            }

            handler = null;
            formatFunctions = null;

            return userDataTable;
        }


        /// <summary>
        /// Deletes the id from FAVORITE and, only if that script reports success, removes the
        /// favorite's threads through UserFavoriteThreads. The table is returned as passed either
        /// way.
        /// </summary>
        private DataTable Delete(DataTable userDataTable, DataRow systemDataRow)
        {
            System.Enum currentChangeCode = easySuiteUpdateDAO_Handler.ChangeCode.DELETE;
            string currentChangeCodeText = System.Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode), currentChangeCode).ToString().ToUpper();

            // A row in the Deleted state throws on reading its current values, so the id comes
            // from the Original version there. Otherwise the Default version is used. For example,
            // a row with id 7 removed in memory still yields 7.
            int targetId = Convert.ToInt32(systemDataRow[this.FIELD_FAVORITEID, systemDataRow.RowState == DataRowState.Deleted ? DataRowVersion.Original : DataRowVersion.Default].ToString());
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();


            // Delete the selected may have been deleted in memory but not in user data.
            // We delete it from the user's data
            string script = handler.SQLSCRIPT_DELETE + this.TABLE_NAME + " "
                        + handler.SQLSCRIPT_WHERE
                        + this.FIELD_FAVORITEID + " = "
                        + targetId
                        + handler.SQLSCRIPT_END;

            bool scriptPassed = handler.ExecuteScript(script, handler.UserConnectionString);


            // Thread cleanup runs only after the favorite row itself was removed. Its result
            // overwrites scriptPassed, but nothing after this reads it.
            if (scriptPassed)
            {
                scriptPassed = this.deleteFavoriteThreads(targetId);
            }

            return userDataTable;
        }

        /// <summary>
        /// Asks UserFavoriteThreads to delete every thread linked to this favorite id and passes
        /// its success flag back.
        /// </summary>
        private bool deleteFavoriteThreads(int favoriteid)
        {
            UserFavoriteThreads favoriteThreads = new UserFavoriteThreads();
            bool passed = favoriteThreads.DeleteByFavorite(favoriteid);
            favoriteThreads = null;
            return passed;
        }


        /// <summary>
        /// Queries the user data for the id, then filters the loaded table again in memory with
        /// DataTable.Select. It returns null when GetUserDataTable gives null or the result lacks
        /// FAVORITEID. Otherwise it returns an array that may be empty.
        /// </summary>
        public DataRow[] Find(int id)
        {
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();

            string sqlScript = this.getMainSelectScript();
            sqlScript += handler.SQLSCRIPT_WHERE + this.FIELD_FAVORITEID + " = " + id;
            DataTable userDataTable = handler.GetUserDataTable(sqlScript, this.TABLE_NAME);
            DataRow[] rows = null;
            if (userDataTable != null)
            {
                if (userDataTable.Columns.Contains(this.FIELD_FAVORITEID))
                {
                    rows = userDataTable.Select(this.FIELD_FAVORITEID + " = " + id);
                }
            }
            handler = null;
            userDataTable = null;
            return rows;
        }


        /// <summary>
        /// Determines whether a favorite record exists for the favoriteid.
        /// </summary>
        /// <param name="id">The favoriteid.</param>
        /// <returns></returns>
        public bool Exists(int id)
        {
            // True only for a non-null, non-empty Find result. Each call costs a full query, and
            // Create and Update call it on every row they handle.
            bool exists = false;

            DataRow[] rows = this.Find(id);

            if (rows != null && rows.Length > 0)
            {
                exists = true;
            }

            return exists;
        }


        /// <summary>
        /// Builds the bulk INSERT. OleDb binds the ? placeholders by position, so parameters must
        /// be added in the same order as the column list. The "@" names are labels only. The fourth
        /// argument of each Add is the SourceColumn, which names the DataTable column whose value
        /// is bound.
        /// </summary>
        private OleDbCommand createInsertCommand()
        {
            string insertSql = "INSERT INTO "
                + this.TABLE_NAME + " ("
                + this.FIELD_FAVORITEID + ", "
                + this.FIELD_FAVORITENAME + ", "
                + this.FIELD_FAVORITEIMAGEFILENAME + ", "
                + this.FIELD_FAVORITEEMBEDDEDIMAGE + ", "
                + this.FIELD_FAVORITELASTUPDATED + ", "
                + this.FIELD_FAVORITENOTES + ", "
                + this.FIELD_FAVORITESORT
                + ") VALUES (?, ?, ?, ?, ?, ?, ?)";

            // Created without a connection. SaveTable is given the connection string and does the
            // execution.
            OleDbCommand insertCommand = new OleDbCommand(insertSql);

            insertCommand.Parameters.Add("@" + this.FIELD_FAVORITEID, OleDbType.Integer, 5, this.FIELD_FAVORITEID);
            insertCommand.Parameters.Add("@" + this.FIELD_FAVORITENAME, OleDbType.Char, 255, this.FIELD_FAVORITENAME);
            insertCommand.Parameters.Add("@" + this.FIELD_FAVORITEIMAGEFILENAME, OleDbType.Char, 255, this.FIELD_FAVORITEIMAGEFILENAME);
            insertCommand.Parameters.Add("@" + this.FIELD_FAVORITEEMBEDDEDIMAGE, OleDbType.Char, 63999, this.FIELD_FAVORITEEMBEDDEDIMAGE);
            insertCommand.Parameters.Add("@" + this.FIELD_FAVORITELASTUPDATED, OleDbType.Char, 255, this.FIELD_FAVORITELASTUPDATED);
            insertCommand.Parameters.Add("@" + this.FIELD_FAVORITENOTES, OleDbType.Char, 255, this.FIELD_FAVORITENOTES);
            insertCommand.Parameters.Add("@" + this.FIELD_FAVORITESORT, OleDbType.Char, 255, this.FIELD_FAVORITESORT);
            return insertCommand;
        }


        /// <summary>
        /// Builds the bulk UPDATE. It sets the six non-key columns and never changes FAVORITEID.
        /// </summary>
        private OleDbCommand createUpdateCommand()
        {
            string updateSql = "UPDATE "
                + this.TABLE_NAME
                + " SET "
                + this.FIELD_FAVORITENAME + " = ?, "
                + this.FIELD_FAVORITEIMAGEFILENAME + " = ?, "
                + this.FIELD_FAVORITEEMBEDDEDIMAGE + " = ?, "
                + this.FIELD_FAVORITELASTUPDATED + " = ?, "
                + this.FIELD_FAVORITENOTES + " = ?, "
                + this.FIELD_FAVORITESORT + " = ? "
                + " WHERE "
                + this.FIELD_FAVORITEID + " = ?";

            OleDbCommand updateCommand = new OleDbCommand(updateSql);

            // Parameters follow placeholder order: the six SET values first, then the key.
            updateCommand.Parameters.Add("@" + this.FIELD_FAVORITENAME, OleDbType.Char, 255, this.FIELD_FAVORITENAME);
            updateCommand.Parameters.Add("@" + this.FIELD_FAVORITEIMAGEFILENAME, OleDbType.Char, 255, this.FIELD_FAVORITEIMAGEFILENAME);
            updateCommand.Parameters.Add("@" + this.FIELD_FAVORITEEMBEDDEDIMAGE, OleDbType.Char, 63999, this.FIELD_FAVORITEEMBEDDEDIMAGE);
            updateCommand.Parameters.Add("@" + this.FIELD_FAVORITELASTUPDATED, OleDbType.Char, 255, this.FIELD_FAVORITELASTUPDATED);
            updateCommand.Parameters.Add("@" + this.FIELD_FAVORITENOTES, OleDbType.Char, 255, this.FIELD_FAVORITENOTES);
            updateCommand.Parameters.Add("@" + this.FIELD_FAVORITESORT, OleDbType.Char, 255, this.FIELD_FAVORITESORT);
            // Added last because it fills the WHERE placeholder after the six SET placeholders.
            // Moving it would bind values to the wrong columns. With the default SourceVersion it
            // is read from the row's current FAVORITEID.
            updateCommand.Parameters.Add("@" + this.FIELD_FAVORITEID, OleDbType.Integer, 5, this.FIELD_FAVORITEID);
            return updateCommand;
        }

        /// <summary>
        /// Builds the bulk DELETE with a single positional parameter bound from the FAVORITEID
        /// column.
        /// </summary>
        private OleDbCommand createDeleteCommand()
        {
            string deleteSql = "DELETE FROM "
                + this.TABLE_NAME
                + " WHERE "
                + this.FIELD_FAVORITEID + " = ?";

            OleDbCommand deleteCommand = new OleDbCommand(deleteSql);

            deleteCommand.Parameters.Add("@" + this.FIELD_FAVORITEID, OleDbType.Integer, 5, this.FIELD_FAVORITEID);
            return deleteCommand;
        }
    }
}
