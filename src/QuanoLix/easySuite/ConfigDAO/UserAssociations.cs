/*
 * Reads and writes association records through stored procedures on the handler's user connection.
 * Each record links a parent module and item to a child module and item. The Load methods fetch
 * the stored rows that match a filter and pass them, with the caller's table, to
 * handler.LoadUserData, returning whatever that call returns. The Save methods walk the caller's
 * rows whose RowState is not Unchanged and route each one by state to Create, Update or Delete.
 * Those three check the database through Exists and hand off to one another: Create updates an ID
 * that is already stored, Update creates one that is missing, and Delete inserts a missing one
 * before deleting it. Methods that reach the database create their own handler, and the only state
 * kept between calls is the nextID counter used by GetNextID.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace QuanoLix.easySuite.ConfigDAO
{
    public class UserAssociations
    {
        public DataTable currentDataTable;
        /// <summary>
        /// The table name passed to GetUserDataTable on every read and to handler.GetNextID when a
        /// new ID is requested.
        /// </summary>
        public readonly string TABLE_NAME = "ASSOCIATION";
        public readonly string PLURAL_TABLE_NAME = "ASSOCIATIONS";
        public readonly string CATEGORYITEM_TABLE_NAME = "CATEGORYITEM";
        public readonly string MODULE_TABLE_NAME = "MODULE";
        
        /// <summary>
        /// Column names looked up in both the caller's table and the stored rows. Select filters
        /// and row indexers throw when one of these columns is absent, so both tables must carry
        /// all seven.
        /// </summary>
        public readonly string FIELD_ASSOCIATIONID = "ASSOCIATIONID";
        public readonly string FIELD_ASSOCIATIONPARENTMODULEID = "ASSOCIATIONPARENTMODULEID";
        public readonly string FIELD_ASSOCIATIONPARENTMODULEITEMID = "ASSOCIATIONPARENTMODULEITEMID";
        public readonly string FIELD_ASSOCIATIONCHILDMODULEID = "ASSOCIATIONCHILDMODULEID";
        public readonly string FIELD_ASSOCIATIONCHILDMODULEITEMID = "ASSOCIATIONCHILDMODULEITEMID";
        public readonly string FIELD_ASSOCIATIONLASTUPDATED = "ASSOCIATIONLASTUPDATED";
        public readonly string FIELD_ASSOCIATIONISDELETED = "ASSOCIATIONISDELETED";

        public readonly string FIELD_CHANGECODE = "CHANGECODE";
        public readonly string FIELD_MODULEITEMID = "MODULEITEMID";
        public readonly string FIELD_MODULEID = "MODULEID";

        /// <summary>
        /// Stored procedure names, run through GetUserDataTable for reads and ExecuteSproc for
        /// inserts, updates and deletes.
        /// </summary>
        public readonly string SP_SELECT = "ASSOCIATION_SELECT";
        public readonly string SP_SELECT_ALL = "ASSOCIATION_SELECT_ALL";
        public readonly string SP_SELECT_BYMODULE = "ASSOCIATION_SELECT_BYMODULE";
        public readonly string SP_SELECT_BYMODULEITEM = "ASSOCIATION_SELECT_BYMODULEITEM";
        public readonly string SP_SELECT_BYMODULEANDMODULEITEM = "ASSOCIATION_SELECT_BYMODULEANDMODULEITEM";
        public readonly string SP_SELECT_BYPARENTMODULE = "ASSOCIATION_SELECT_BYPARENTMODULE";
        public readonly string SP_SELECT_BYPARENTMODULEITEM = "ASSOCIATION_SELECT_BYPARENTMODULEITEM";
        public readonly string SP_SELECT_BYCHILDMODULE = "ASSOCIATION_SELECT_BYCHILDMODULE";
        public readonly string SP_SELECT_BYCHILDMODULEITEM = "ASSOCIATION_SELECT_BYCHILDMODULEITEM";
        public readonly string SP_SELECT_BYISDELETED = "ASSOCIATION_SELECT_BYISDELETED";
        public readonly string SP_SELECT_MAXID = "ASSOCIATION_SELECT_MAXID";
        public readonly string SP_INSERT = "ASSOCIATION_INSERT";
        public readonly string SP_UPDATE = "ASSOCIATION_UPDATE";
        public readonly string SP_DELETE = "ASSOCIATION_DELETE";
        /// <summary>
        /// These values serve as slots in the OleDbParameter arrays. Some methods reuse them as
        /// plain 0 and 1 for parameters of other meanings; in LoadByModule, for example, slot 0
        /// holds the module ID.
        /// </summary>
        public readonly int ASSOCIATIONID_INDEX = 0;
        public readonly int ASSOCIATIONPARENTMODULEID_INDEX = 1;
        public readonly int ASSOCIATIONPARENTMODULEITEMID_INDEX = 2;
        public readonly int ASSOCIATIONCHILDMODULEID_INDEX = 3;
        public readonly int ASSOCIATIONCHILDMODULEITEMID_INDEX = 4;
        public readonly int ASSOCIATIONLASTUPDATED_INDEX = 5;
        public readonly int ASSOCIATIONISDELETED_INDEX = 6;
        /// <summary>
        /// Names attached to the values sent to the procedures. Each method picks the names it
        /// sends, so the same value can go out under different names in different methods.
        /// </summary>
        public readonly string ASSOCIATIONID_PARAMETERNAME = "@AssociationID";
        public readonly string ASSOCIATIONPARENTMODULEID_PARAMETERNAME = "@AssociationParentModuleID";
        public readonly string ASSOCIATIONPARENTMODULEITEMID_PARAMETERNAME = "@AssociationParentModuleItemID";
        public readonly string ASSOCIATIONCHILDMODULEID_PARAMETERNAME = "@AssociationChildModuleID";
        public readonly string ASSOCIATIONCHILDMODULEITEMID_PARAMETERNAME = "@AssociationChildModuleItemID";
        public readonly string ASSOCIATIONLASTUPDATED_PARAMETERNAME = "@AssociationLastUpdated";
        public readonly string ASSOCIATIONISDELETED_PARAMETERNAME = "@AssociationIsDeleted";
        /// <summary>
        /// These two generic names carry a module ID and an item ID without saying which side of
        /// the link they match. They are used by LoadByModule, LoadByModuleItem,
        /// LoadByModuleAndModuleItem, LoadByParentModuleItem, FindParent and FindChild.
        /// </summary>
        public readonly string ASSOCIATIONMODULEID_PARAMETERNAME = "@AssociationModuleID";
        public readonly string ASSOCIATIONMODULEITEMID_PARAMETERNAME = "@AssociationModuleItemID";

        /// <summary>
        /// Holds the last value returned by GetNextID and is handed back into handler.GetNextID on
        /// the next call. It starts at 0 for each new instance.
        /// </summary>
        private int nextID = 0;

        public UserAssociations()
        {
        }

         /// <summary>
         /// Fetches every stored association and merges it with systemDataTable. Callers must use
         /// the return value, because the method returns the table produced by LoadUserData rather
         /// than the argument itself.
         /// </summary>
         public DataTable Load(DataTable systemDataTable)
         {
             easySuiteConfigDAO_Handler handler = new easySuiteConfigDAO_Handler();
             DataTable userDataTable = handler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
             // This call gets the key and deleted-flag column names, so LoadUserData can match
             // rows by ASSOCIATIONID and see the IsDeleted column.
             systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, FIELD_ASSOCIATIONID, FIELD_ASSOCIATIONISDELETED);
             handler = null;
             userDataTable = null;

             return systemDataTable;
         }

         /// <summary>
         /// Same as the full load, but the procedure is given one ID, and that ID also goes to
         /// LoadUserData.
         /// </summary>
         public DataTable Load(DataTable systemDataTable, int id)
         {
             easySuiteConfigDAO_Handler handler = new easySuiteConfigDAO_Handler();

             OleDbParameter[] parameters = new OleDbParameter[1];
             OleDbParameter associationidParameter = new OleDbParameter(ASSOCIATIONID_PARAMETERNAME, id);
             parameters[ASSOCIATIONID_INDEX] = associationidParameter;

             DataTable userDataTable = handler.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);
             systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, FIELD_ASSOCIATIONID, FIELD_ASSOCIATIONISDELETED, id);

             handler = null;
             userDataTable = null;

             return systemDataTable;
         }

         /// <summary>
         /// Loads the stored rows whose deleted flag equals isDeleted. The flag is sent in slot 0,
         /// the slot named by ASSOCIATIONID_INDEX.
         /// </summary>
         public DataTable Load(DataTable systemDataTable, bool isDeleted)
         {
             easySuiteConfigDAO_Handler handler = new easySuiteConfigDAO_Handler();

             OleDbParameter[] parameters = new OleDbParameter[1];
             OleDbParameter associationIsDeletedParameter = new OleDbParameter(ASSOCIATIONISDELETED_PARAMETERNAME, isDeleted);
             parameters[ASSOCIATIONID_INDEX] = associationIsDeletedParameter;

             DataTable userDataTable = handler.GetUserDataTable(SP_SELECT_BYISDELETED, parameters, TABLE_NAME);
             systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, FIELD_ASSOCIATIONID, FIELD_ASSOCIATIONISDELETED, isDeleted);

             handler = null;
             userDataTable = null;

             return systemDataTable;
         }

         /// <summary>
         /// Matches a module on either side of a link. The same stored rows go through LoadUserData
         /// twice, first filtered on the parent module column and then on the child module column.
         /// </summary>
         public DataTable LoadByModule(DataTable systemDataTable, int moduleid)
         {
             easySuiteConfigDAO_Handler handler = new easySuiteConfigDAO_Handler();

             OleDbParameter[] parameters = new OleDbParameter[1];
             OleDbParameter moduleIDParameter = new OleDbParameter(ASSOCIATIONMODULEID_PARAMETERNAME, moduleid);
             parameters[ASSOCIATIONID_INDEX] = moduleIDParameter;

             DataTable userDataTable = handler.GetUserDataTable(SP_SELECT_BYMODULE, parameters, TABLE_NAME);
             systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, FIELD_ASSOCIATIONID, FIELD_ASSOCIATIONISDELETED, FIELD_ASSOCIATIONPARENTMODULEID, moduleid);
             // This second pass takes the table returned by the first, so rows found on either
             // side end up in one result.
             systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, FIELD_ASSOCIATIONID, FIELD_ASSOCIATIONISDELETED, FIELD_ASSOCIATIONCHILDMODULEID, moduleid);

             handler = null;
             userDataTable = null;

             return systemDataTable;
         }

         /// <summary>
         /// Like LoadByModule, but it matches only the item ID, on the parent item column and then
         /// on the child item column, with no module ID in the filter.
         /// </summary>
         public DataTable LoadByModuleItem(DataTable systemDataTable, int moduleitemid)
         {
             easySuiteConfigDAO_Handler handler = new easySuiteConfigDAO_Handler();

             OleDbParameter[] parameters = new OleDbParameter[1];
             OleDbParameter moduleitemIDParameter = new OleDbParameter(ASSOCIATIONMODULEITEMID_PARAMETERNAME, moduleitemid);
             parameters[ASSOCIATIONID_INDEX] = moduleitemIDParameter;

             DataTable userDataTable = handler.GetUserDataTable(SP_SELECT_BYMODULEITEM, parameters, TABLE_NAME);
             systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, FIELD_ASSOCIATIONID, FIELD_ASSOCIATIONISDELETED, FIELD_ASSOCIATIONPARENTMODULEITEMID, moduleitemid);
             systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, FIELD_ASSOCIATIONID, FIELD_ASSOCIATIONISDELETED, FIELD_ASSOCIATIONCHILDMODULEITEMID, moduleitemid);

             handler = null;
             userDataTable = null;

             return systemDataTable;
         }
         
         /// <summary>
         /// Needs both IDs to match on the same side of a link. The parent pass compares the parent
         /// module and parent item columns; the child pass compares the child pair.
         /// </summary>
         public DataTable LoadByModuleAndModuleItem(DataTable systemDataTable, int moduleid, int moduleitemid)
         {
             easySuiteConfigDAO_Handler handler = new easySuiteConfigDAO_Handler();

             OleDbParameter[] parameters = new OleDbParameter[2];
             OleDbParameter moduleIDParameter = new OleDbParameter(ASSOCIATIONMODULEID_PARAMETERNAME, moduleid);
             parameters[ASSOCIATIONID_INDEX] = moduleIDParameter;
             OleDbParameter moduleitemIDParameter = new OleDbParameter(ASSOCIATIONMODULEITEMID_PARAMETERNAME, moduleitemid);
             // Slot 1 is chosen through ASSOCIATIONPARENTMODULEID_INDEX, but here it holds the
             // item ID.
             parameters[ASSOCIATIONPARENTMODULEID_INDEX] = moduleitemIDParameter;

             DataTable userDataTable = handler.GetUserDataTable(SP_SELECT_BYMODULEANDMODULEITEM, parameters, TABLE_NAME);
             systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, FIELD_ASSOCIATIONID, FIELD_ASSOCIATIONISDELETED, FIELD_ASSOCIATIONPARENTMODULEID, FIELD_ASSOCIATIONPARENTMODULEITEMID, moduleid, moduleitemid);
             systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, FIELD_ASSOCIATIONID, FIELD_ASSOCIATIONISDELETED, FIELD_ASSOCIATIONCHILDMODULEID, FIELD_ASSOCIATIONCHILDMODULEITEMID, moduleid, moduleitemid);

             handler = null;
             userDataTable = null;

             return systemDataTable;
         }


         /// <summary>
         /// Merges the links whose parent module matches.
         /// </summary>
         public DataTable LoadByParentModule(DataTable systemDataTable, int moduleid)
         {
             // Unlike LoadByModule, the module ID goes out under the parent-specific parameter
             // name, and LoadUserData runs only once, on the parent column.
             easySuiteConfigDAO_Handler handler = new easySuiteConfigDAO_Handler();

             OleDbParameter[] parameters = new OleDbParameter[1];
             OleDbParameter moduleIDParameter = new OleDbParameter(ASSOCIATIONPARENTMODULEID_PARAMETERNAME, moduleid);
             parameters[ASSOCIATIONID_INDEX] = moduleIDParameter;

             DataTable userDataTable = handler.GetUserDataTable(SP_SELECT_BYPARENTMODULE, parameters, TABLE_NAME);
             systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, FIELD_ASSOCIATIONID, FIELD_ASSOCIATIONISDELETED, FIELD_ASSOCIATIONPARENTMODULEID, moduleid);

             handler = null;
             userDataTable = null;

             return systemDataTable;
         }

         /// <summary>
         /// Both values go out under the generic module and item names, not the parent-specific
         /// ones. LoadUserData then compares them with the parent module and parent item columns.
         /// </summary>
         public DataTable LoadByParentModuleItem(DataTable systemDataTable, int moduleid, int moduleitemid)
         {
             easySuiteConfigDAO_Handler handler = new easySuiteConfigDAO_Handler();

             OleDbParameter[] parameters = new OleDbParameter[2];
             OleDbParameter moduleIDParameter = new OleDbParameter(ASSOCIATIONMODULEID_PARAMETERNAME, moduleid);
             parameters[ASSOCIATIONID_INDEX] = moduleIDParameter;
             OleDbParameter moduleitemIDParameter = new OleDbParameter(ASSOCIATIONMODULEITEMID_PARAMETERNAME, moduleitemid);
             parameters[ASSOCIATIONPARENTMODULEID_INDEX] = moduleitemIDParameter;

             DataTable userDataTable = handler.GetUserDataTable(SP_SELECT_BYPARENTMODULEITEM, parameters, TABLE_NAME);
             // The two column names are followed by moduleid and moduleitemid in the same order,
             // so module goes with module and item with item.
             systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, FIELD_ASSOCIATIONID, FIELD_ASSOCIATIONISDELETED, FIELD_ASSOCIATIONPARENTMODULEID, FIELD_ASSOCIATIONPARENTMODULEITEMID, moduleid, moduleitemid);

             handler = null;
             userDataTable = null;

             return systemDataTable;
         }

         /// <summary>
         /// Merges the links whose child module matches.
         /// </summary>
         public DataTable LoadByChildModule(DataTable systemDataTable, int moduleid)
         {
             // Mirrors LoadByParentModule. The module ID is sent under the child-specific name and
             // compared only with the child module column.
             easySuiteConfigDAO_Handler handler = new easySuiteConfigDAO_Handler();

             OleDbParameter[] parameters = new OleDbParameter[1];
             OleDbParameter moduleIDParameter = new OleDbParameter(ASSOCIATIONCHILDMODULEID_PARAMETERNAME, moduleid);
             parameters[ASSOCIATIONID_INDEX] = moduleIDParameter;

             DataTable userDataTable = handler.GetUserDataTable(SP_SELECT_BYCHILDMODULE, parameters, TABLE_NAME);
             systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, FIELD_ASSOCIATIONID, FIELD_ASSOCIATIONISDELETED, FIELD_ASSOCIATIONCHILDMODULEID, moduleid);

             handler = null;
             userDataTable = null;

             return systemDataTable;
         }

         /// <summary>
         /// Unlike LoadByParentModuleItem, both values go out under the child-specific parameter
         /// names.
         /// </summary>
         public DataTable LoadByChildModuleItem(DataTable systemDataTable, int moduleid, int moduleitemid)
         {
             easySuiteConfigDAO_Handler handler = new easySuiteConfigDAO_Handler();

             OleDbParameter[] parameters = new OleDbParameter[2];
             OleDbParameter moduleIDParameter = new OleDbParameter(ASSOCIATIONCHILDMODULEID_PARAMETERNAME, moduleid);
             parameters[ASSOCIATIONID_INDEX] = moduleIDParameter;
             OleDbParameter moduleitemIDParameter = new OleDbParameter(ASSOCIATIONCHILDMODULEITEMID_PARAMETERNAME, moduleitemid);
             parameters[ASSOCIATIONPARENTMODULEID_INDEX] = moduleitemIDParameter;

             DataTable userDataTable = handler.GetUserDataTable(SP_SELECT_BYCHILDMODULEITEM, parameters, TABLE_NAME);
             systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, FIELD_ASSOCIATIONID, FIELD_ASSOCIATIONISDELETED, FIELD_ASSOCIATIONCHILDMODULEID, FIELD_ASSOCIATIONCHILDMODULEITEMID, moduleid, moduleitemid);

             handler = null;
             userDataTable = null;

             return systemDataTable;
         }

         /// <summary>
         /// Writes every changed row of systemDataTable to the store. A null table writes nothing,
         /// and the method returns true in every case that does not throw.
         /// </summary>
         public bool Save(DataTable systemDataTable)
         {
             easySuiteConfigDAO_Handler handler = new easySuiteConfigDAO_Handler();

             // All stored rows are read once up front. Update later searches this in-memory copy
             // with Find(userDataTable, id) instead of querying again.
             DataTable userDataTable = handler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
             if (systemDataTable != null)
             {
                 foreach (DataRow systemDataRow in systemDataTable.Rows)
                 {
                     // DataTable.Rows still contains rows removed with Delete() until
                     // AcceptChanges is called, so those rows arrive here with state Deleted.
                     // Detached rows are not in Rows at all.
                     if (systemDataRow.RowState != DataRowState.Unchanged)
                     {
                         userDataTable = SaveData(userDataTable, systemDataRow);
                     }
                 }
             }

             // Only the in-memory copy is accepted. The caller's rows keep their Added, Modified
             // or Deleted states, so a second Save with the same table sends the same rows again.
             userDataTable.AcceptChanges();

             handler = null;
             userDataTable = null;

             return true;
         }

         /// <summary>
         /// Writes only the row whose ASSOCIATIONID equals id and hands systemDataTable back
         /// unchanged in identity.
         /// </summary>
         public DataTable Save(DataTable systemDataTable, int id)
         {
             easySuiteConfigDAO_Handler handler = new easySuiteConfigDAO_Handler();

             OleDbParameter[] parameters = new OleDbParameter[1];
             OleDbParameter associationIDParameter = new OleDbParameter(ASSOCIATIONID_PARAMETERNAME, id);
             parameters[ASSOCIATIONID_INDEX] = associationIDParameter;

             // This copy holds only what SP_SELECT returns for this ID, so a later Find on it can
             // succeed only for that ID.
             DataTable userDataTable = handler.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);
             if (systemDataTable != null)
             {
                 if (systemDataTable.Columns.Contains(FIELD_ASSOCIATIONID))
                 {
                     // For id 42 the filter reads "ASSOCIATIONID = 42". Select returns current
                     // rows only, so a row removed with Delete() is not matched and nothing is
                     // written for it.
                     DataRow[] systemDataRows = systemDataTable.Select(FIELD_ASSOCIATIONID + " = " + id);
                     if (systemDataRows != null)
                     {
                         if (systemDataRows.Length > 0)
                         {
                             // If several rows carry the ID, only the first one found is saved.
                             if (systemDataRows[0].RowState != DataRowState.Unchanged)
                             {
                                 userDataTable = SaveData(userDataTable, systemDataRows[0]);
                             }
                         }
                     }
                 }
             }

             handler = null;
             userDataTable = null;

             return systemDataTable;
         }

         /// <summary>
         /// Routes a row by its state. Added goes to Create, Modified to Update and Deleted to
         /// Delete; any other state leaves userDataTable as it was.
         /// </summary>
         private DataTable SaveData(DataTable userDataTable, DataRow systemDataRow)
         {
             switch (systemDataRow.RowState)
             {
                 case DataRowState.Added:
                     {
                         userDataTable = Create(userDataTable, systemDataRow);
                         break;
                     }
                 case DataRowState.Modified:
                     {
                         userDataTable = Update(userDataTable, systemDataRow);
                         break;
                     }
                 case DataRowState.Deleted:
                     {
                         userDataTable = Delete(userDataTable, systemDataRow);
                         break;
                     }
             }

             return userDataTable;
         }
         
         /// <summary>
         /// Sends the name of the ADD change code, upper-cased, to the three-argument Create.
         /// </summary>
         private DataTable Create(DataTable userDataTable, DataRow systemDataRow)
        {
             string currentChangeCode = Enum.GetName(typeof(easySuiteConfigDAO_Handler.ChangeCode), easySuiteConfigDAO_Handler.ChangeCode.ADD).ToString().ToUpper();

             userDataTable = Create(userDataTable, systemDataRow, currentChangeCode);

             return userDataTable;
        }

         private DataTable Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
         {

             // The ID is read through its text, so 42 becomes "42" and then 42 again. A DBNull ID
             // gives an empty string, and Convert.ToInt32 throws FormatException.
             int id = Convert.ToInt32(systemDataRow[FIELD_ASSOCIATIONID].ToString());
             easySuiteConfigDAO_Handler handler = new easySuiteConfigDAO_Handler();

             // Exists runs its own SP_SELECT query, so every created row costs at least one extra
             // round trip before the insert.
             bool exists = Exists(id);
             if (exists)
             {
                 // update instead of create
                 userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
             }
             else
             {
                 // Create 
                 OleDbParameter[] parameters = new OleDbParameter[7];
                 // The seven slots follow the _INDEX constants from 0 to 6. ID, parent module and
                 // child item are passed as the raw column values; the other four go as text.
                 OleDbParameter associationIDParameter = new OleDbParameter(ASSOCIATIONID_PARAMETERNAME, systemDataRow[FIELD_ASSOCIATIONID]);
                 parameters[ASSOCIATIONID_INDEX] = associationIDParameter;
                 OleDbParameter associationParentModuleIDParameter = new OleDbParameter(ASSOCIATIONPARENTMODULEID_PARAMETERNAME, systemDataRow[FIELD_ASSOCIATIONPARENTMODULEID]);
                 parameters[ASSOCIATIONPARENTMODULEID_INDEX] = associationParentModuleIDParameter;
                 OleDbParameter associationParentModuleItemIDParameter = new OleDbParameter(ASSOCIATIONPARENTMODULEITEMID_PARAMETERNAME, systemDataRow[FIELD_ASSOCIATIONPARENTMODULEITEMID].ToString());
                 parameters[ASSOCIATIONPARENTMODULEITEMID_INDEX] = associationParentModuleItemIDParameter;
                 OleDbParameter associationChildModuleIDParameter = new OleDbParameter(ASSOCIATIONCHILDMODULEID_PARAMETERNAME, systemDataRow[FIELD_ASSOCIATIONCHILDMODULEID].ToString());
                 parameters[ASSOCIATIONCHILDMODULEID_INDEX] = associationChildModuleIDParameter;
                 OleDbParameter associationChildModuleItemIDParameter = new OleDbParameter(ASSOCIATIONCHILDMODULEITEMID_PARAMETERNAME, systemDataRow[FIELD_ASSOCIATIONCHILDMODULEITEMID]);
                 parameters[ASSOCIATIONCHILDMODULEITEMID_INDEX] = associationChildModuleItemIDParameter;
                 OleDbParameter associationLastUpdatedParameter = new OleDbParameter(ASSOCIATIONLASTUPDATED_PARAMETERNAME, systemDataRow[FIELD_ASSOCIATIONLASTUPDATED].ToString());
                 parameters[ASSOCIATIONLASTUPDATED_INDEX] = associationLastUpdatedParameter;                 
                 // The deleted flag is sent as the text of the column value, for example "True".
                 OleDbParameter associationIsDeletedParameter = new OleDbParameter(ASSOCIATIONISDELETED_PARAMETERNAME, systemDataRow[FIELD_ASSOCIATIONISDELETED].ToString());
                 parameters[ASSOCIATIONISDELETED_INDEX] = associationIsDeletedParameter;
                 
                 // The result of ExecuteSproc stays local. userDataTable is returned without the
                 // new row, so a later Find on that copy in the same Save will not see it.
                 bool result = handler.ExecuteSproc(SP_INSERT, parameters, handler.UserConnectionString);
             }

             handler = null;

             return userDataTable;
         }
        
         /// <summary>
         /// Sends the name of the CHANGE change code, upper-cased, to the three-argument Update.
         /// </summary>
         private DataTable Update(DataTable userDataTable, DataRow systemDataRow)
         {
             string currentChangeCode = Enum.GetName(typeof(easySuiteConfigDAO_Handler.ChangeCode), easySuiteConfigDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();

             userDataTable = Update(userDataTable, systemDataRow, currentChangeCode);

             return userDataTable;
         }

         private DataTable Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
         {
             // Reads the ID through its text, as Create does, with the same FormatException for a
             // DBNull ID.
             int id = Convert.ToInt32(systemDataRow[FIELD_ASSOCIATIONID].ToString());
             easySuiteConfigDAO_Handler handler = new easySuiteConfigDAO_Handler();

             bool exists = Exists(id);
             if (!exists)
             {
                 // create instead of update
                 userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
             }
             else
             {
                 // Searches the in-memory copy passed in from Save, not the database. A null
                 // result is treated below as a change.
                 DataRow userDataRow = Find(userDataTable, id);
                 // Convert.ToBoolean parses "True" and "False" without regard to case. Empty text,
                 // as a DBNull flag produces, throws FormatException.
                 bool systemisDeletedValue = Convert.ToBoolean(systemDataRow[FIELD_ASSOCIATIONISDELETED].ToString());
                 if (systemisDeletedValue)
                 {
                     // After Delete returns, the method still goes on to the comparison below and
                     // may run SP_UPDATE on the same ID.
                     userDataTable = Delete(userDataTable, systemDataRow);
                 }

                 // If the stored row cannot be found in the copy there is nothing to compare with,
                 // so isChanged is set to true and the update runs.
                 bool isChanged = false;
                 if (userDataRow != null)
                 {
                     // IsChanged compares six columns and leaves out IsDeleted, so a change to the
                     // flag alone does not count here. A true flag has already gone through the
                     // Delete call above.
                     isChanged = IsChanged(userDataRow, systemDataRow);
                 }
                 else
                 {
                     isChanged = true;
                 }

                 // only update if there are differences
                 if (isChanged)
                 {
                     // Six slots are filled. The ID goes to slot 5 (ASSOCIATIONLASTUPDATED_INDEX),
                     // parent module to 0, parent item to 1, child module to 2, child item to 3
                     // and the deleted flag to 4. No last-updated value is sent.
                     OleDbParameter[] parameters = new OleDbParameter[6];
                     OleDbParameter associationIDParameter = new OleDbParameter(ASSOCIATIONID_PARAMETERNAME, systemDataRow[FIELD_ASSOCIATIONID]);
                     parameters[ASSOCIATIONLASTUPDATED_INDEX] = associationIDParameter;
                     OleDbParameter associationParentModuleIDParameter = new OleDbParameter(ASSOCIATIONPARENTMODULEID_PARAMETERNAME, systemDataRow[FIELD_ASSOCIATIONPARENTMODULEID]);
                     parameters[ASSOCIATIONID_INDEX] = associationParentModuleIDParameter;
                     OleDbParameter associationParentModuleItemIDParameter = new OleDbParameter(ASSOCIATIONPARENTMODULEITEMID_PARAMETERNAME, systemDataRow[FIELD_ASSOCIATIONPARENTMODULEITEMID].ToString());
                     parameters[ASSOCIATIONPARENTMODULEID_INDEX] = associationParentModuleItemIDParameter;
                     OleDbParameter associationChildModuleIDParameter = new OleDbParameter(ASSOCIATIONCHILDMODULEID_PARAMETERNAME, systemDataRow[FIELD_ASSOCIATIONCHILDMODULEID].ToString());
                     parameters[ASSOCIATIONPARENTMODULEITEMID_INDEX] = associationChildModuleIDParameter;
                     OleDbParameter associationChildModuleItemIDParameter = new OleDbParameter(ASSOCIATIONCHILDMODULEITEMID_PARAMETERNAME, systemDataRow[FIELD_ASSOCIATIONCHILDMODULEITEMID]);
                     parameters[ASSOCIATIONCHILDMODULEID_INDEX] = associationChildModuleItemIDParameter;                     
                     // Unlike Create, which sends the flag as text, this passes it through the
                     // handler's ConvertStringToBoolean and then ConvertBooleanToInt before
                     // sending it.
                     OleDbParameter associationIsDeletedParameter = new OleDbParameter(ASSOCIATIONISDELETED_PARAMETERNAME, handler.ConvertBooleanToInt(handler.ConvertStringToBoolean(systemDataRow[FIELD_ASSOCIATIONISDELETED].ToString())));
                     parameters[ASSOCIATIONCHILDMODULEITEMID_INDEX] = associationIsDeletedParameter;
                     
                     bool result = handler.ExecuteSproc(SP_UPDATE, parameters, handler.UserConnectionString);
                 }
             }

             handler = null;

             return userDataTable;
         }
        
         /// <summary>
         /// Marks the in-memory row as deleted, then removes the link by number. A link that is not
         /// stored yet is inserted first under the delete change code, so the delete procedure
         /// always has a row to act on. A row already removed from its table is only deleted by number.
         /// </summary>
         private DataTable Delete(DataTable userDataTable, DataRow systemDataRow)
         {
             easySuiteConfigDAO_Handler handler = new easySuiteConfigDAO_Handler();
             string currentChangeCodeText = Enum.GetName(typeof(easySuiteConfigDAO_Handler.ChangeCode), easySuiteConfigDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();
             // A row removed from its table (RowState Deleted) keeps only its original values.
             bool isRemovedRow = (systemDataRow.RowState == DataRowState.Deleted);
             int id = Convert.ToInt32(systemDataRow[FIELD_ASSOCIATIONID, isRemovedRow ? DataRowVersion.Original : DataRowVersion.Default].ToString());
             
             if (!isRemovedRow)
             {
                 // This writes to the caller's row, so its RowState turns Modified if it was
                 // Unchanged. The flag is set before Create so that an inserted record carries
                 // true.
                 systemDataRow[FIELD_ASSOCIATIONISDELETED] = true;

                 // Exists is checked only for rows still in their table. A removed row goes
                 // straight to the delete by number.
                 bool exists = Exists(id);
                 if (!exists)
                 {
                     // add instead of delete
                     userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
                 }
             }
             
             // Delete
             OleDbParameter[] parameters = new OleDbParameter[1];
             // Only the ID is sent. For a removed row it comes from the Original version read
             // above.
             OleDbParameter associationIDParameter = new OleDbParameter(ASSOCIATIONID_PARAMETERNAME, id);
             parameters[ASSOCIATIONID_INDEX] = associationIDParameter;
             bool result = handler.ExecuteSproc(SP_DELETE, parameters, handler.UserConnectionString);
                 
             handler = null;

             return userDataTable;
         }

         /// <summary>
         /// Queries the store for one ID and returns the first row, or null when nothing comes
         /// back. The row stays attached to a table created for this call.
         /// </summary>
         public DataRow Find(int id)
         {
             DataRow userDataRow = null;

             easySuiteConfigDAO_Handler handler = new easySuiteConfigDAO_Handler();

             OleDbParameter[] parameters = new OleDbParameter[1];
             OleDbParameter associationIDParameter = new OleDbParameter(ASSOCIATIONID_PARAMETERNAME, id);
             parameters[ASSOCIATIONID_INDEX] = associationIDParameter;

             DataTable userDataTable = handler.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);

             if (userDataTable != null)
             {
                 if (userDataTable.Rows.Count > 0)
                 {
                     userDataRow = userDataTable.Rows[0];
                 }
             }

             handler = null;
             userDataTable = null;

             return userDataRow;
         }

         /// <summary>
         /// Searches a table the caller already holds, without a database call. A null table
         /// throws. Select skips rows removed with Delete(), so such a row is reported as not
         /// found.
         /// </summary>
         public DataRow Find(DataTable userDataTable, int id)
         {
             DataRow userDataRow = null;

             DataRow[] userDataRows = userDataTable.Select(FIELD_ASSOCIATIONID + " = " + id);

             if (userDataRows != null)
             {
                 if (userDataRows.Length > 0)
                 {
                     userDataRow = userDataRows[0];
                 }
             }

             return userDataRow;
         }

         /// <summary>
         /// Sends both IDs under the generic names to the by-parent-module-item procedure, then
         /// filters again in memory on the parent columns. With moduleid 3 and moduleitemid 12 the
         /// filter reads "ASSOCIATIONPARENTMODULEID = 3 AND ASSOCIATIONPARENTMODULEITEMID = 12".
         /// </summary>
         public DataRow[] FindParent(int moduleid, int moduleitemid)
         {
             easySuiteConfigDAO_Handler handler = new easySuiteConfigDAO_Handler();

             OleDbParameter[] parameters = new OleDbParameter[2];
             OleDbParameter moduleIDParameter = new OleDbParameter(ASSOCIATIONMODULEID_PARAMETERNAME, moduleid);
             parameters[ASSOCIATIONID_INDEX] = moduleIDParameter;
             OleDbParameter moduleitemIDParameter = new OleDbParameter(ASSOCIATIONMODULEITEMID_PARAMETERNAME, moduleitemid);
             parameters[ASSOCIATIONPARENTMODULEID_INDEX] = moduleitemIDParameter;

             DataTable userDataTable = handler.GetUserDataTable(SP_SELECT_BYPARENTMODULEITEM, parameters, TABLE_NAME);

             // The result can be an empty array. The rows still belong to userDataTable even after
             // the local variable is cleared.
             DataRow[] userDataRows = userDataTable.Select(FIELD_ASSOCIATIONPARENTMODULEID + " = " + moduleid + " AND " + FIELD_ASSOCIATIONPARENTMODULEITEMID + " = " + moduleitemid);

             handler = null;
             userDataTable = null;

             return userDataRows;
         }

         /// <summary>
         /// Mirrors FindParent with the by-child-module-item procedure, and filters again in memory
         /// on the child module and child item columns.
         /// </summary>
         public DataRow[] FindChild(int moduleid, int moduleitemid)
         {
             easySuiteConfigDAO_Handler handler = new easySuiteConfigDAO_Handler();

             OleDbParameter[] parameters = new OleDbParameter[2];
             OleDbParameter moduleIDParameter = new OleDbParameter(ASSOCIATIONMODULEID_PARAMETERNAME, moduleid);
             parameters[ASSOCIATIONID_INDEX] = moduleIDParameter;
             OleDbParameter moduleitemIDParameter = new OleDbParameter(ASSOCIATIONMODULEITEMID_PARAMETERNAME, moduleitemid);
             parameters[ASSOCIATIONPARENTMODULEID_INDEX] = moduleitemIDParameter;

             DataTable userDataTable = handler.GetUserDataTable(SP_SELECT_BYCHILDMODULEITEM, parameters, TABLE_NAME);

             DataRow[] userDataRows = userDataTable.Select(FIELD_ASSOCIATIONCHILDMODULEID + " = " + moduleid + " AND " + FIELD_ASSOCIATIONCHILDMODULEITEMID + " = " + moduleitemid);

             handler = null;
             userDataTable = null;

             return userDataRows;
         }

         /// <summary>
         /// Reports whether Find(id) returned a row. Each call is one database query, and Create,
         /// Update and Delete each call it once per row they handle.
         /// </summary>
         public bool Exists(int id)
         {
             bool exists = false;

             DataRow userDataRow = Find(id);

             if (userDataRow != null)
             {
                 exists = true;
             }

             return exists;
         }

         /// <summary>
         /// Returns false when either row is null, so callers must handle a missing row themselves,
         /// as Update does. Values are compared as text: an integer 5 in one row and the string "5"
         /// in the other are equal, but any other difference in the text counts as a change.
         /// </summary>
         public bool IsChanged(DataRow userDataRow, DataRow systemDataRow)
         {
             bool isChanged = false;

             if (userDataRow != null && systemDataRow != null)
             {
                 if (userDataRow[FIELD_ASSOCIATIONID].ToString() != systemDataRow[FIELD_ASSOCIATIONID].ToString() ||
                     userDataRow[FIELD_ASSOCIATIONPARENTMODULEID].ToString() != systemDataRow[FIELD_ASSOCIATIONPARENTMODULEID].ToString() ||
                     userDataRow[FIELD_ASSOCIATIONPARENTMODULEITEMID].ToString() != systemDataRow[FIELD_ASSOCIATIONPARENTMODULEITEMID].ToString() ||
                     userDataRow[FIELD_ASSOCIATIONCHILDMODULEID].ToString() != systemDataRow[FIELD_ASSOCIATIONCHILDMODULEID].ToString() ||
                     userDataRow[FIELD_ASSOCIATIONCHILDMODULEITEMID].ToString() != systemDataRow[FIELD_ASSOCIATIONCHILDMODULEITEMID].ToString() ||
                     userDataRow[FIELD_ASSOCIATIONLASTUPDATED].ToString() != systemDataRow[FIELD_ASSOCIATIONLASTUPDATED].ToString())
                 {
                     isChanged = true;
                 }
             }

             return isChanged;
         }

         /// <summary>
         /// Passes the current nextID, the max-ID procedure, the table name and the key column to
         /// handler.GetNextID. The result is stored, so the next call on this instance starts from
         /// it.
         /// </summary>
         public int GetNextID()
         {
             easySuiteConfigDAO_Handler handler = new easySuiteConfigDAO_Handler();

             nextID = handler.GetNextID(nextID, SP_SELECT_MAXID, TABLE_NAME, FIELD_ASSOCIATIONID);

             handler = null;

             return nextID;
         }

         /// <summary>
         /// Seeds the counter with nextid before asking the handler. This lets a caller carry a
         /// value from another instance or reset it.
         /// </summary>
         public int GetNextID(int nextid)
         {
             nextID = nextid;
             nextID = GetNextID();

             return nextID;
         }
    }
}
