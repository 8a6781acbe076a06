/*
 * Moves module item image records between an in-memory system DataTable and a user data store,
 * through an easySewingPatternsSystemUserDAO_Handler that runs the stored procedures named in the
 * readonly fields. The Load overloads fetch user rows with a select procedure and pass them, with
 * the system table, to the handler's LoadUserData, keyed on the ID and is-deleted fields. Save
 * walks changed system rows and dispatches each by RowState to Create, Update or Delete. Create
 * and Update each ask the store through Exists before acting, so a create for a stored ID becomes
 * an update and an update for an unstored ID becomes an insert. New IDs come from the handler's
 * GetNextID, seeded with the nextID field that the instance keeps between calls.
 */
using System;
using System.Data;
using System.Data.OleDb;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.IOFunctions;

namespace
    QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO
{
    public class UserModuleItemImages
    {
        public DataTable currentDataTable;

        /// <summary>
        /// Passed as the table name to every GetUserDataTable call and to the handler's GetNextID.
        /// </summary>
        public readonly string TABLE_NAME = "MODULEITEMIMAGE";
        public readonly string PLURAL_TABLE_NAME = "MODULEITEMIMAGES";

        public readonly string MODULE_TABLE_NAME = "MODULE";

        public readonly string FIELD_MODULEITEMIMAGEID =
            "MODULEITEMIMAGEID";

        public readonly string FIELD_MODULEITEMIMAGEMODULEID =
            "MODULEITEMIMAGEMODULEID";

        public readonly string FIELD_MODULEITEMIMAGEMODULENAME =
            "MODULEITEMIMAGEMODULENAME";

        public readonly string FIELD_MODULEITEMIMAGEMODULEITEMID =
            "MODULEITEMIMAGEMODULEITEMID";

        public readonly string FIELD_MODULEITEMIMAGEMODULEITEMNAME =
            "MODULEITEMIMAGEMODULEITEMNAME";

        public readonly string FIELD_MODULEITEMIMAGEIMAGEFILENAME =
            "MODULEITEMIMAGEIMAGEFILENAME";

        public readonly string FIELD_MODULEITEMIMAGEEMBEDDEDIMAGE =
            "MODULEITEMIMAGEEMBEDDEDIMAGE";

        public readonly string FIELD_MODULEITEMIMAGELASTUPDATED =
            "MODULEITEMIMAGELASTUPDATED";

        public readonly string FIELD_MODULEITEMIMAGEISDELETED =
            "MODULEITEMIMAGEISDELETED";

        /// <summary>
        /// IsChanged reads this column from both rows, so both tables must carry it or the indexer
        /// throws ArgumentException.
        /// </summary>
        public readonly string FIELD_CHANGECODE = "CHANGECODE";
        public readonly string FIELD_MODULEID = "MODULEID";

        /// <summary>
        /// Takes a single ID parameter and backs Load(id), Save(id) and Find(id).
        /// </summary>
        public readonly string SP_SELECT = "MODULEITEMIMAGE_SELECT";

        public readonly string SP_SELECT_ALL =
            "MODULEITEMIMAGE_SELECT_ALL";

        public readonly string SP_SELECT_BYMODULE =
            "MODULEITEMIMAGE_SELECT_BYMODULE";

        public readonly string SP_SELECT_BYMODULE_FIRST =
            "MODULEITEMIMAGE_SELECT_BYMODULE_FIRST";

        public readonly string SP_SELECT_BYMODULEITEM =
            "MODULEITEMIMAGE_SELECT_BYMODULEITEM";

        public readonly string SP_SELECT_MAXID =
            "MODULEITEMIMAGE_SELECT_MAXID";

        public readonly string SP_INSERT = "MODULEITEMIMAGE_INSERT";
        public readonly string SP_UPDATE = "MODULEITEMIMAGE_UPDATE";
        public readonly string SP_DELETE = "MODULEITEMIMAGE_DELETE";

        /// <summary>
        /// Slot numbers for the OleDbParameter arrays; OleDb binds stored procedure parameters by
        /// position, not by name. The same constants are reused as generic slots, e.g. LoadByModule
        /// puts the module ID in slot MODULEITEMIMAGEID_INDEX, which is 0.
        /// </summary>
        public readonly int MODULEITEMIMAGEID_INDEX = 0;
        public readonly int MODULEITEMIMAGEMODULEID_INDEX = 1;
        public readonly int MODULEITEMIMAGEMODULEITEMID_INDEX = 2;
        public readonly int MODULEITEMIMAGEIMAGEFILENAME_INDEX = 3;
        public readonly int MODULEITEMIMAGEEMBEDDEDIMAGE_INDEX = 4;
        public readonly int MODULEITEMIMAGELASTUPDATED_INDEX = 5;
        public readonly int MODULEITEMIMAGEISDELETED_INDEX = 6;
        public readonly int MODULEITEMIMAGECHANGECODE_INDEX = 7;

        /// <summary>
        /// Names given to the OleDbParameter objects; since OleDb matches by position, the slot a
        /// parameter sits in decides what the procedure receives.
        /// </summary>
        public readonly string MODULEITEMIMAGEID_PARAMETERNAME =
            "@ModuleItemImageID";

        public readonly string MODULEITEMIMAGEMODULEID_PARAMETERNAME =
            "@ModuleItemImageModuleID";

        public readonly string MODULEITEMIMAGEMODULEITEMID_PARAMETERNAME =
            "@ModuleItemImageModuleItemID";

        public readonly string MODULEITEMIMAGEIMAGEFILENAME_PARAMETERNAME =
            "@ModuleItemImageImageFileName";

        public readonly string MODULEITEMIMAGEEMBEDDEDIMAGE_PARAMETERNAME =
            "@ModuleItemImageEmbeddedImage";

        public readonly string MODULEITEMIMAGELASTUPDATED_PARAMETERNAME =
            "@ModuleItemImageLastUpdated";

        public readonly string MODULEITEMIMAGEISDELETED_PARAMETERNAME =
            "@ModuleItemImageIsDeleted";

        public readonly string MODULEITEMIMAGECHANGECODE_PARAMETERNAME =
            "@ModuleItemImageChangeCode";

        /// <summary>
        /// Last ID handed out; passed back to the handler as the starting point of the next
        /// GetNextID call on this instance.
        /// </summary>
        private int nextID = 0;

        public UserModuleItemImages ()
        {
        }

        /// <summary>
        /// Fetches every user row with SP_SELECT_ALL and no parameters, then returns whatever
        /// LoadUserData makes of the two tables, matched on the ID field with the is-deleted field
        /// also supplied.
        /// </summary>
        public DataTable Load (DataTable systemDataTable)
        {
            var handler = new easySewingPatternsSystemUserDAO_Handler ();
            var userDataTable = handler.GetUserDataTable (SP_SELECT_ALL, null, TABLE_NAME);

            systemDataTable = handler.LoadUserData (systemDataTable, userDataTable,
                FIELD_MODULEITEMIMAGEID, FIELD_MODULEITEMIMAGEISDELETED);

            // Clearing these locals only drops the references; nothing is disposed here.
            handler = null;
            userDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Same as the full Load, but SP_SELECT receives the ID in slot 0 and LoadUserData is also
        /// given that ID.
        /// </summary>
        public DataTable Load (DataTable systemDataTable, int id)
        {
            var handler = new easySewingPatternsSystemUserDAO_Handler ();
            var parameters = new OleDbParameter[1];
            var id_NEW = new OleDbParameter (MODULEITEMIMAGEID_PARAMETERNAME, id);
            parameters[MODULEITEMIMAGEID_INDEX] = id_NEW;

            var userDataTable = handler.GetUserDataTable (SP_SELECT, parameters, TABLE_NAME);

            systemDataTable = handler.LoadUserData (systemDataTable, userDataTable,
                FIELD_MODULEITEMIMAGEID, FIELD_MODULEITEMIMAGEISDELETED, id);

            handler = null;
            userDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// The one-element array holds the module ID in slot 0; LoadUserData is given the module-ID
        /// field name and value as well as the ID and is-deleted fields.
        /// </summary>
        public DataTable LoadByModule (DataTable systemDataTable, int moduleid)
        {
            var handler = new easySewingPatternsSystemUserDAO_Handler ();
            var parameters = new OleDbParameter[1];
            var moduleid_NEW = new
                OleDbParameter (MODULEITEMIMAGEMODULEID_PARAMETERNAME, moduleid);
            parameters[MODULEITEMIMAGEID_INDEX] = moduleid_NEW;

            var userDataTable = handler.GetUserDataTable (SP_SELECT_BYMODULE, parameters,
                TABLE_NAME);

            systemDataTable = handler.LoadUserData (systemDataTable, userDataTable,
                FIELD_MODULEITEMIMAGEID, FIELD_MODULEITEMIMAGEISDELETED,
                FIELD_MODULEITEMIMAGEMODULEID, moduleid);

            handler = null;
            userDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Uses SP_SELECT_BYMODULE_FIRST with the module ID in slot 0, then calls the LoadUserData
        /// overload that Load(id) uses, with moduleid as its last argument.
        /// </summary>
        public DataTable LoadByModule_First (DataTable systemDataTable, int moduleid)
        {
            var handler = new easySewingPatternsSystemUserDAO_Handler ();
            var parameters = new OleDbParameter[1];
            var moduleid_NEW = new
                OleDbParameter (MODULEITEMIMAGEMODULEID_PARAMETERNAME, moduleid);
            parameters[MODULEITEMIMAGEID_INDEX] = moduleid_NEW;

            var userDataTable = handler.GetUserDataTable (SP_SELECT_BYMODULE_FIRST,
                parameters, TABLE_NAME);

            systemDataTable = handler.LoadUserData (systemDataTable, userDataTable,
                FIELD_MODULEITEMIMAGEID, FIELD_MODULEITEMIMAGEISDELETED, moduleid);

            handler = null;
            userDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Two parameters: module ID in slot 0 and module item ID in slot 1. The merge call gets
        /// only the ID and is-deleted fields, with no filter value.
        /// </summary>
        public DataTable LoadByModuleItem (DataTable systemDataTable,
            int moduleid, int moduleitemid)
        {
            var handler = new easySewingPatternsSystemUserDAO_Handler ();
            var parameters = new OleDbParameter[2];
            var moduleid_NEW = new
                OleDbParameter (MODULEITEMIMAGEMODULEID_PARAMETERNAME, moduleid);
            parameters[MODULEITEMIMAGEID_INDEX] = moduleid_NEW;

            var moduleitemid_NEW = new
                OleDbParameter (MODULEITEMIMAGEMODULEITEMID_PARAMETERNAME, moduleitemid);
            parameters[MODULEITEMIMAGEMODULEID_INDEX] = moduleitemid_NEW;

            var userDataTable = handler.GetUserDataTable (SP_SELECT_BYMODULEITEM, parameters,
                TABLE_NAME);

            systemDataTable = handler.LoadUserData (systemDataTable, userDataTable,
                FIELD_MODULEITEMIMAGEID, FIELD_MODULEITEMIMAGEISDELETED);

            handler = null;
            userDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Loads all user rows once, then threads that table through SaveData for each changed
        /// system row. GetChanges returns null when no row has changed, and a null systemDataTable
        /// skips the loop; in both cases the method still returns true, as it does on every path
        /// that does not throw.
        /// </summary>
        public bool Save (DataTable systemDataTable)
        {
            var handler = new easySewingPatternsSystemUserDAO_Handler ();
            var userDataTable = handler.GetUserDataTable (SP_SELECT_ALL, null, TABLE_NAME);

            if (systemDataTable != null)
            {
                // GetChanges gives a separate copy, so RejectChanges in Delete and ID or flag
                // writes in Create and Delete act on that copy, not on systemDataTable.
                var changedDataTable = systemDataTable.GetChanges ();
                if (changedDataTable != null)
                {
                    foreach (DataRow relatedDataRow in changedDataTable.Rows)
                    {
                        userDataTable = SaveData (userDataTable, relatedDataRow);
                    }
                }
            }

            // Only the locally fetched user table has its changes accepted; the row states of
            // systemDataTable are not reset by this method.
            userDataTable.AcceptChanges ();

            handler = null;
            userDataTable = null;

            return true;
        }

        /// <summary>
        /// Saves only the first system row whose ID matches, and only when that row is not
        /// Unchanged; the user table passed on holds just the SP_SELECT result for that ID. A
        /// system table lacking the ID column is returned untouched.
        /// </summary>
        public DataTable Save (DataTable systemDataTable, int id)
        {
            var handler = new easySewingPatternsSystemUserDAO_Handler ();
            var parameters = new OleDbParameter[1];
            var id_NEW = new OleDbParameter (MODULEITEMIMAGEID_PARAMETERNAME, id);
            parameters[MODULEITEMIMAGEID_INDEX] = id_NEW;

            var userDataTable = handler.GetUserDataTable (SP_SELECT, parameters, TABLE_NAME);

            if (systemDataTable.Columns.Contains (FIELD_MODULEITEMIMAGEID))
            {
                // For id 42 the filter is "MODULEITEMIMAGEID = 42". Select with a filter alone
                // returns current rows, so a row in Deleted state is not found and this overload
                // reaches only the Added and Modified branches.
                var foundDataRows = systemDataTable.Select (FIELD_MODULEITEMIMAGEID + " = " + id);
                if (foundDataRows != null)
                {
                    if (foundDataRows.Length > 0)
                    {
                        if (foundDataRows[0].RowState != DataRowState.Unchanged)
                        {
                            userDataTable = SaveData (userDataTable, foundDataRows[0]);
                        }
                    }
                }
            }

            handler = null;
            userDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Rows in any other state, such as Unchanged or Detached, fall through and the table comes
        /// back as passed.
        /// </summary>
        private DataTable SaveData (DataTable userDataTable, DataRow systemDataRow)
        {
            switch (systemDataRow.RowState)
            {
                case DataRowState.Added:
                    userDataTable = Create (userDataTable, systemDataRow);
                    break;

                case DataRowState.Modified:
                    userDataTable = Update (userDataTable, systemDataRow);
                    break;

                case DataRowState.Deleted:
                    userDataTable = Delete (userDataTable, systemDataRow);
                    break;
            }

            return userDataTable;
        }

        /// <summary>
        /// Builds the ADD change code name, upper-cased, and hands it to the three-argument Create.
        /// </summary>
        private DataTable Create (DataTable userDataTable, DataRow systemDataRow)
        {
            String CREATE_CHANGECODE_Text =
                Enum.GetName (typeof (
                        easySewingPatternsSystemUserDAO_Handler.ChangeCode),
                    easySewingPatternsSystemUserDAO_Handler.ChangeCode.ADD).ToString().ToUpper();

            userDataTable = Create (userDataTable, systemDataRow,
                CREATE_CHANGECODE_Text);

            return userDataTable;
        }

        private DataTable Create (DataTable userDataTable, DataRow systemDataRow,
            String currentChangeCodeText)
        {
            // A DBNull ID turns into an empty string here, so such a row is given a fresh ID from
            // GetNextID; if that returns 15, the row's ID field becomes 15 before the insert.
            if (String.IsNullOrEmpty (systemDataRow[FIELD_MODULEITEMIMAGEID].ToString()))
            {
                systemDataRow[FIELD_MODULEITEMIMAGEID] = GetNextID();
            }

            // Throws FormatException if the ID text is not a whole number.
            var id = Convert.ToInt32 (systemDataRow[FIELD_MODULEITEMIMAGEID].ToString());

            var handler = new easySewingPatternsSystemUserDAO_Handler ();
            var commonFormatFunctions = new CommonFormatFunctions();

            // Exists queries the store, not userDataTable. A stored ID is routed to the
            // three-argument Update with the same change code, which checks Exists again before
            // updating.
            var @return = Exists (id);
            if (@return)
            {
                userDataTable = Update (userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // Five values in slots 0 to 4: ID, module ID, module item ID, image file name and
                // embedded image. Last-updated, is-deleted and change code are not sent to the
                // insert procedure.
                var parameters = new OleDbParameter[5];
                var id_NEW = new
                    OleDbParameter (MODULEITEMIMAGEID_PARAMETERNAME,
                        systemDataRow[FIELD_MODULEITEMIMAGEID]);
                parameters[MODULEITEMIMAGEID_INDEX] = id_NEW;

                var moduleid_NEW = new
                    OleDbParameter (MODULEITEMIMAGEMODULEID_PARAMETERNAME,
                        systemDataRow[FIELD_MODULEITEMIMAGEMODULEID]);
                parameters[MODULEITEMIMAGEMODULEID_INDEX] = moduleid_NEW;

                var moduleitemid_NEW = new
                    OleDbParameter (MODULEITEMIMAGEMODULEITEMID_PARAMETERNAME,
                        systemDataRow[FIELD_MODULEITEMIMAGEMODULEITEMID]);
                parameters[MODULEITEMIMAGEMODULEITEMID_INDEX] = moduleitemid_NEW;

                var imagefilename_NEW = new
                    OleDbParameter (MODULEITEMIMAGEIMAGEFILENAME_PARAMETERNAME,
                        systemDataRow[FIELD_MODULEITEMIMAGEIMAGEFILENAME]);
                parameters[MODULEITEMIMAGEIMAGEFILENAME_INDEX] = imagefilename_NEW;

                var embeddedimage_NEW = new
                    OleDbParameter (MODULEITEMIMAGEEMBEDDEDIMAGE_PARAMETERNAME,
                        systemDataRow[FIELD_MODULEITEMIMAGEEMBEDDEDIMAGE]);
                parameters[MODULEITEMIMAGEEMBEDDEDIMAGE_INDEX] = embeddedimage_NEW;

                var result = handler.ExecuteSproc (SP_INSERT, parameters,
                    handler.UserConnectionString);
            }

            handler = null;
            commonFormatFunctions = null;

            return userDataTable;
        }

        /// <summary>
        /// Builds the CHANGE change code name, upper-cased, and delegates to the three-argument
        /// Update.
        /// </summary>
        private DataTable Update (DataTable userDataTable, DataRow systemDataRow)
        {
            String UPDATE_CHANGECODE_Text =
                Enum.GetName (typeof (
                        easySewingPatternsSystemUserDAO_Handler.ChangeCode),
                    easySewingPatternsSystemUserDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();

            userDataTable = Update (userDataTable, systemDataRow, UPDATE_CHANGECODE_Text);

            return userDataTable;
        }

        /// <summary>
        /// An ID absent from the store is handed to the three-argument Create, which inserts it.
        /// The two methods call each other only on opposite Exists results, so with unchanged store
        /// contents at most one hand-off happens.
        /// </summary>
        private DataTable Update (DataTable userDataTable, DataRow systemDataRow,
            String currentChangeCodeText)
        {
            var id = Convert.ToInt32 (systemDataRow[FIELD_MODULEITEMIMAGEID].ToString());
            var handler = new easySewingPatternsSystemUserDAO_Handler ();
            var commonFormatFunctions = new CommonFormatFunctions();
            var @return = Exists (id);
            if (!@return)
            {
                userDataTable = Create (userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // Searches the caller's userDataTable: all user rows when called from
                // Save(DataTable), only the SP_SELECT result for that ID from Save(id).
                var foundDataRow = Find (userDataTable, id);
                var DataRowHasChanged = false;
                if (foundDataRow != null)
                {
                    DataRowHasChanged = IsChanged (foundDataRow, systemDataRow);
                }
                else
                {
                    // A record that exists in the store but is absent from userDataTable is
                    // treated as changed and updated.
                    DataRowHasChanged = true;
                }

                if (DataRowHasChanged)
                {
                    // Six values go to SP_UPDATE: ID, module ID, module item ID, image file name,
                    // embedded image and is-deleted, each placed in the slot given by the index
                    // constant on its assignment line.
                    var parameters = new OleDbParameter[6];
                    var id_NEW = new
                        OleDbParameter (MODULEITEMIMAGEID_PARAMETERNAME,
                            systemDataRow[FIELD_MODULEITEMIMAGEID]);
                    parameters[MODULEITEMIMAGELASTUPDATED_INDEX] = id_NEW;

                    var moduleid_NEW = new
                        OleDbParameter (MODULEITEMIMAGEMODULEID_PARAMETERNAME,
                            systemDataRow[FIELD_MODULEITEMIMAGEMODULEID]);
                    parameters[MODULEITEMIMAGEID_INDEX] = moduleid_NEW;

                    var moduleitemid_NEW = new
                        OleDbParameter (MODULEITEMIMAGEMODULEITEMID_PARAMETERNAME,
                            systemDataRow[FIELD_MODULEITEMIMAGEMODULEITEMID]);
                    parameters[MODULEITEMIMAGEMODULEID_INDEX] =
                        moduleitemid_NEW;

                    var imagefilename_NEW = new OleDbParameter
                        (MODULEITEMIMAGEIMAGEFILENAME_PARAMETERNAME,
                            systemDataRow[FIELD_MODULEITEMIMAGEIMAGEFILENAME]);
                    parameters[MODULEITEMIMAGEMODULEITEMID_INDEX] =
                        imagefilename_NEW;

                    var embeddedImage_NEW = new OleDbParameter
                        (MODULEITEMIMAGEEMBEDDEDIMAGE_PARAMETERNAME,
                            systemDataRow[FIELD_MODULEITEMIMAGEEMBEDDEDIMAGE]);
                    parameters[MODULEITEMIMAGEIMAGEFILENAME_INDEX] =
                        embeddedImage_NEW;

                    var isdeleted_NEW = new
                        OleDbParameter (MODULEITEMIMAGEISDELETED_PARAMETERNAME,
                            systemDataRow[FIELD_MODULEITEMIMAGEISDELETED]);
                    parameters[MODULEITEMIMAGEEMBEDDEDIMAGE_INDEX] = isdeleted_NEW;

                    var result = handler.ExecuteSproc (SP_UPDATE, parameters,
                        handler.UserConnectionString);
                }
            }

            handler = null;
            commonFormatFunctions = null;

            return userDataTable;
        }

        /// <summary>
        /// Marks the record deleted, inserts it first if the store lacks it, then runs SP_DELETE
        /// with its ID.
        /// </summary>
        private DataTable Delete (DataTable userDataTable, DataRow systemDataRow)
        {
            var handler = new easySewingPatternsSystemUserDAO_Handler ();

            String DELETE_CHANGECODE_Text =
                Enum.GetName (typeof (
                        easySewingPatternsSystemUserDAO_Handler.ChangeCode),
                    easySewingPatternsSystemUserDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();

            // The row arrives in Deleted state; restoring its original values makes its fields
            // readable and writable again for the steps below.
            systemDataRow.RejectChanges ();

            // Read after RejectChanges, so this is the row's original ID.
            var id = Convert.ToInt32 (systemDataRow[FIELD_MODULEITEMIMAGEID].ToString());

            // Sets the flag on the row passed in; from Save(DataTable) that is the GetChanges
            // copy, so systemDataTable itself keeps its Deleted row.
            systemDataRow[FIELD_MODULEITEMIMAGEISDELETED] = true;

            // An ID absent from the store is first written through the insert path with the DELETE
            // change code, so the delete procedure runs against a stored record either way.
            var @return = Exists (id);
            if (!@return)
            {
                userDataTable = Create (userDataTable, systemDataRow, DELETE_CHANGECODE_Text);
            }

            // SP_DELETE runs whether or not the record existed before this call.
            var parameters = new OleDbParameter[1];
            var id_NEW = new
                OleDbParameter (MODULEITEMIMAGEID_PARAMETERNAME,
                    systemDataRow[FIELD_MODULEITEMIMAGEID]);
            parameters[MODULEITEMIMAGEID_INDEX] = id_NEW;

            var result = handler.ExecuteSproc (SP_DELETE, parameters,
                handler.UserConnectionString);

            handler = null;

            return userDataTable;
        }

        /// <summary>
        /// Runs SP_SELECT for the ID and filters the result by the same ID again, returning every
        /// matching row, possibly none. Each call is a store round trip, and Exists relies on it.
        /// </summary>
        public DataRow[] Find (int id)
        {
            var handler = new easySewingPatternsSystemUserDAO_Handler ();
            var parameters = new OleDbParameter[1];
            var id_NEW = new OleDbParameter (MODULEITEMIMAGEID_PARAMETERNAME, id);
            parameters[MODULEITEMIMAGEID_INDEX] = id_NEW;

            var userDataTable = handler.GetUserDataTable (SP_SELECT, parameters, TABLE_NAME);

            DataRow[] dataRow =
                userDataTable.Select (FIELD_MODULEITEMIMAGEID + " = " + id.ToString());

            handler = null;
            userDataTable = null;

            return dataRow;
        }

        /// <summary>
        /// Searches an already loaded table without touching the store; returns the first row whose
        /// ID matches, or null when none does.
        /// </summary>
        public DataRow Find (DataTable userDataTable, int id)
        {
            DataRow foundDataRow = null;
            var foundDataRows = userDataTable.Select (FIELD_MODULEITEMIMAGEID + " = " + id);
            if (foundDataRows != null)
            {
                if (foundDataRows.Length > 0)
                {
                    foundDataRow = foundDataRows[0];
                }
            }

            return foundDataRow;
        }

        /// <summary>
        /// True when Find(id) returns at least one row; Create and Update use it to choose between
        /// insert and update.
        /// </summary>
        public Boolean Exists (int id)
        {
            Boolean @return = false;

            var dataRow = Find (id);
            if (dataRow.Length > 0)
            {
                @return = true;
            }

            return @return;
        }

        /// <summary>
        /// Returns true when any of eight fields differs in string form, false when either row is
        /// null. Both rows must have all eight columns. Comparing strings makes DBNull equal to an
        /// empty string and the number 5 equal to the text "5"; if the embedded image column holds
        /// byte arrays, ToString yields the type name, so images of differing content compare equal
        /// here.
        /// </summary>
        public Boolean IsChanged (DataRow userDataRow, DataRow systemDataRow)
        {
            var DataRowHasChanged = false;

            if (userDataRow != null && systemDataRow != null)
            {
                if (userDataRow[FIELD_MODULEITEMIMAGEID].ToString() !=
                    systemDataRow[FIELD_MODULEITEMIMAGEID].ToString()
                    || userDataRow[FIELD_MODULEITEMIMAGEMODULEID].ToString() !=
                    systemDataRow[FIELD_MODULEITEMIMAGEMODULEID].ToString()
                    || userDataRow[FIELD_MODULEITEMIMAGEMODULEITEMID].ToString() !=
                    systemDataRow[FIELD_MODULEITEMIMAGEMODULEITEMID].ToString()
                    || userDataRow[FIELD_MODULEITEMIMAGEIMAGEFILENAME].ToString() !=
                    systemDataRow[FIELD_MODULEITEMIMAGEIMAGEFILENAME].ToString()
                    || userDataRow[FIELD_MODULEITEMIMAGEEMBEDDEDIMAGE].ToString() !=
                    systemDataRow[FIELD_MODULEITEMIMAGEEMBEDDEDIMAGE].ToString()
                    || userDataRow[FIELD_MODULEITEMIMAGELASTUPDATED].ToString() !=
                    systemDataRow[FIELD_MODULEITEMIMAGELASTUPDATED].ToString()
                    || userDataRow[FIELD_MODULEITEMIMAGEISDELETED].ToString() !=
                    systemDataRow[FIELD_MODULEITEMIMAGEISDELETED].ToString()
                    || userDataRow[FIELD_CHANGECODE].ToString() !=
                    systemDataRow[FIELD_CHANGECODE].ToString())
                {
                    DataRowHasChanged = true;
                }
            }

            return DataRowHasChanged;
        }


        /// <summary>
        /// Hands the current nextID, the max-ID procedure, the table and the ID field to the
        /// handler and stores its answer as the new nextID.
        /// </summary>
        public int GetNextID ()
        {
            var handler = new easySewingPatternsSystemUserDAO_Handler ();
            nextID = handler.GetNextID (nextID, SP_SELECT_MAXID, TABLE_NAME,
                FIELD_MODULEITEMIMAGEID);
            handler = null;
            return nextID;
        }

        /// <summary>
        /// Seeds nextID before delegating, so GetNextID(100) makes the handler start from 100
        /// instead of the last ID this instance handed out.
        /// </summary>
        public int GetNextID (int nextid)
        {
            nextID = nextid;
            nextID = GetNextID ();

            return nextID;
        }
    }
}
