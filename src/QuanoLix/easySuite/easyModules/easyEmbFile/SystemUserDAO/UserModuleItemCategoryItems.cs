/*
 * Reads and writes link records that tie a module, a module item and a category item together, by
 * running named stored procedures through easyEmbFileSystemUserDAO_Handler. The load methods fetch
 * user rows with a select procedure and pass them with a caller-supplied system table to the
 * handler, which merges the two. The save methods walk the changed rows of the system table and
 * dispatch each by RowState to Create, Update or Delete. Those run the insert, update or delete
 * procedure and then call AddDesign to re-save the linked design. The userDataTable field is
 * shared state: several methods fetch only while it is null, so later calls work on whatever rows
 * the first fetch returned.
 */
using System;
using System.Data;
using System.Data.OleDb;
using QuanoLix.easySuite.Controllers.CommonFunctions;


namespace QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO
{
    public class UserModuleItemCategoryItems
    {
        /// <summary>
        /// When a caller sets this, GetNextID derives the next identifier from it instead of from
        /// userDataTable; no other method here reads it.
        /// </summary>
        public DataTable currentDataTable;
        /// <summary>
        /// Cache of fetched user rows. Load, LoadByModule, LoadByCategoryItem, Save, Find(int) and
        /// GetNextID fill it only while it is null, and Save with two tables replaces it with the
        /// caller's table.
        /// </summary>
        public DataTable userDataTable;

        public readonly string TABLE_NAME = "MODULEITEMCATEGORYITEM";
        public readonly string PLURAL_TABLE_NAME = "MODULEITEMCATEGORYITEMS";

        public readonly string CATEGORYITEM_TABLE_NAME = "CATEGORYITEM";
        public readonly string MODULE_TABLE_NAME = "MODULE";

        /// <summary>
        /// Column names used to read system and user rows and to build the filter strings passed to
        /// DataTable.Select.
        /// </summary>
        public readonly string FIELD_MODULEITEMCATEGORYITEMID = "MODULEITEMCATEGORYITEMID";
        public readonly string FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID = "MODULEITEMCATEGORYITEMCATEGORYITEMID";
        public readonly string FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMNAME = "MODULEITEMCATEGORYITEMCATEGORYITEMNAME";

        public readonly string FIELD_MODULEITEMCATEGORYITEMMODULEID = "MODULEITEMCATEGORYITEMMODULEID";
        public readonly string FIELD_MODULEITEMCATEGORYITEMMODULENAME = "MODULEITEMCATEGORYITEMMODULENAME";

        public readonly string FIELD_MODULEITEMCATEGORYITEMMODULEITEMID = "MODULEITEMCATEGORYITEMMODULEITEMID";
        public readonly string FIELD_MODULEITEMCATEGORYITEMMODULEITEMNAME = "MODULEITEMCATEGORYITEMMODULEITEMNAME";

        public readonly string FIELD_MODULEITEMCATEGORYITEMLASTUPDATED = "MODULEITEMCATEGORYITEMLASTUPDATED";
        public readonly string FIELD_MODULEITEMCATEGORYITEMISDELETED = "MODULEITEMCATEGORYITEMISDELETED";

        public readonly string FIELD_CHANGECODE = "CHANGECODE";
        public readonly string FIELD_CATEGORYITEMID = "CATEGORYITEMID";
        public readonly string FIELD_MODULEID = "MODULEID";

        /// <summary>
        /// Stored procedure names handed to the handler's GetUserDataTable and ExecuteSproc.
        /// </summary>
        public readonly string SP_SELECT = "MODULEITEMCATEGORYITEM_SELECT";
        public readonly string SP_SELECT_ALL = "MODULEITEMCATEGORYITEM_SELECT_ALL";
        public readonly string SP_SELECT_BYMODULE = "MODULEITEMCATEGORYITEM_SELECT_BYMODULE";
        public readonly string SP_SELECT_BYMODULEITEM = "MODULEITEMCATEGORYITEM_SELECT_BYMODULEITEM";
        public readonly string SP_SELECT_BYCATEGORYITEM = "MODULEITEMCATEGORYITEM_SELECT_BYCATEGORYITEM";

        public readonly string SP_SELECT_MAXID = "MODULEITEMCATEGORYITEM_SELECT_MAXID";
        public readonly string SP_INSERT = "MODULEITEMCATEGORYITEM_INSERT";
        public readonly string SP_UPDATE = "MODULEITEMCATEGORYITEM_UPDATE";
        public readonly string SP_DELETE = "MODULEITEMCATEGORYITEM_DELETE";

        /// <summary>
        /// Array slots for OleDbParameter values. OLE DB binds parameters by position rather than
        /// by name, so the slot a value goes into decides which procedure argument receives it.
        /// </summary>
        public readonly int MODULEITEMCATEGORYITEMID_INDEX = 0;
        public readonly int MODULEITEMCATEGORYITEMMODULEID_INDEX = 1;
        public readonly int MODULEITEMCATEGORYITEMMODULEITEMID_INDEX = 2;
        public readonly int MODULEITEMCATEGORYITEMCATEGORYITEMID_INDEX = 3;

        public readonly int MODULEITEMCATEGORYITEMLASTUPDATED_INDEX = 4;
        public readonly int MODULEITEMCATEGORYITEMISDELETED_INDEX = 5;
        public readonly int MODULEITEMCATEGORYITEMCHANGECODE_INDEX = 6;

        public readonly string MODULEITEMCATEGORYITEMID_PARAMETERNAME = "@ModuleItemCategoryItemID";
        public readonly string MODULEITEMCATEGORYITEMMODULEID_PARAMETERNAME = "@ModuleItemCategoryItemModuleID";
        public readonly string MODULEITEMCATEGORYITEMMODULEITEMID_PARAMETERNAME = "@ModuleItemCategoryItemModuleItemID";
        public readonly string MODULEITEMCATEGORYITEMCATEGORYITEMID_PARAMETERNAME = "@ModuleItemCategoryItemCategoryItemID";
        public readonly string MODULEITEMCATEGORYITEMLASTUPDATED_PARAMETERNAME = "@ModuleItemCategoryItemLastUpdated";
        public readonly string MODULEITEMCATEGORYITEMISDELETED_PARAMETERNAME = "@ModuleItemCategoryItemIsDeleted";
        public readonly string MODULEITEMCATEGORYITEMCHANGECODE_PARAMETERNAME = "@ModuleItemCategoryItemChangeCode";

        /// <summary>
        /// Last identifier produced by GetNextID, passed back to the handler as the starting point
        /// on the next call.
        /// </summary>
        private int nextID = 0;

        public UserModuleItemCategoryItems()
        {
        }

        /// <summary>
        /// Fills the cache from the select-all procedure if needed, then lets the handler merge
        /// those rows into the system table, keyed by the ID column and using the is-deleted
        /// column. The table the handler returns is what the caller gets.
        /// </summary>
        public DataTable Load(DataTable systemdatatable)
        {
            easyEmbFileSystemUserDAO_Handler dao = new easyEmbFileSystemUserDAO_Handler();
            
            if (userDataTable == null)
                userDataTable = dao.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
            systemdatatable = dao.LoadSystemData(systemdatatable, userDataTable, FIELD_MODULEITEMCATEGORYITEMID, FIELD_MODULEITEMCATEGORYITEMISDELETED);
            
            dao = null;
            return systemdatatable;
        }

        /// <summary>
        /// Always runs the single-row select for the given id rather than using the cache, and the
        /// fetched table is dropped after the merge.
        /// </summary>
        public DataTable Load(DataTable systemDataTable, int id)
        {
            easyEmbFileSystemUserDAO_Handler dao = new easyEmbFileSystemUserDAO_Handler();
            OleDbParameter[] parameter = new OleDbParameter[1];
            OleDbParameter p = new OleDbParameter(MODULEITEMCATEGORYITEMID_PARAMETERNAME, id);
            parameter[MODULEITEMCATEGORYITEMID_INDEX] = p;

            DataTable userdatatable = dao.GetUserDataTable(SP_SELECT, parameter, TABLE_NAME);
            systemDataTable = dao.LoadSystemData(systemDataTable, userdatatable, FIELD_MODULEITEMCATEGORYITEMID, FIELD_MODULEITEMCATEGORYITEMISDELETED, id);

            dao = null;
            userdatatable = null;
            
            return systemDataTable;
        }
        /// <summary>
        /// The module ID goes in slot 0. Because the cache is checked first, the procedure runs
        /// only while userDataTable is null. Deleted records are excluded by passing false to the
        /// handler.
        /// </summary>
        public DataTable LoadByModule(DataTable systemDataTable, int moduleid)
        {
            easyEmbFileSystemUserDAO_Handler dao = new easyEmbFileSystemUserDAO_Handler();
            OleDbParameter[] parameter = new OleDbParameter[1];
            OleDbParameter p = new OleDbParameter(MODULEITEMCATEGORYITEMMODULEID_PARAMETERNAME, moduleid);
            parameter[MODULEITEMCATEGORYITEMID_INDEX] = p;

            if (userDataTable == null)
                userDataTable = dao.GetUserDataTable(SP_SELECT_BYMODULE, parameter, TABLE_NAME);
            bool includedeletedrecords = false;
            systemDataTable = dao.LoadSystemData(systemDataTable, userDataTable, FIELD_MODULEITEMCATEGORYITEMID, FIELD_MODULEITEMCATEGORYITEMISDELETED, FIELD_MODULEITEMCATEGORYITEMMODULEID, moduleid, includedeletedrecords);

            dao = null;

            return systemDataTable;
        }

        /// <summary>
        /// Always fetches fresh: module ID in slot 0, module item ID in slot 1. This path merges
        /// through the handler's LoadUserData rather than LoadSystemData.
        /// </summary>
        public DataTable LoadByModuleItem(DataTable systemDataTable, int moduleid, int moduleitemid)
        {
            easyEmbFileSystemUserDAO_Handler dao = new easyEmbFileSystemUserDAO_Handler();
            OleDbParameter[] parameter = new OleDbParameter[2];
            OleDbParameter p = new OleDbParameter(MODULEITEMCATEGORYITEMMODULEID_PARAMETERNAME, moduleid);
            parameter[MODULEITEMCATEGORYITEMID_INDEX] = p;
            p = new OleDbParameter(MODULEITEMCATEGORYITEMMODULEITEMID_PARAMETERNAME, moduleitemid);
            parameter[MODULEITEMCATEGORYITEMMODULEID_INDEX] = p;

            DataTable userdatatable = dao.GetUserDataTable(SP_SELECT_BYMODULEITEM, parameter, TABLE_NAME);
            systemDataTable = dao.LoadUserData(systemDataTable, userdatatable, FIELD_MODULEITEMCATEGORYITEMID, FIELD_MODULEITEMCATEGORYITEMISDELETED, FIELD_MODULEITEMCATEGORYITEMMODULEID, FIELD_MODULEITEMCATEGORYITEMMODULEITEMID, moduleid, moduleitemid);

            dao = null;
            userdatatable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Module ID in slot 0 and category item ID in slot 1. The procedure runs only while the
        /// cache is empty, and the handler then filters on both IDs.
        /// </summary>
        public DataTable LoadByCategoryItem(DataTable systemDataTable, int moduleid, int categoryitemid)
        {
            easyEmbFileSystemUserDAO_Handler dao = new easyEmbFileSystemUserDAO_Handler();
            OleDbParameter[] parameter = new OleDbParameter[2];
            OleDbParameter p = new OleDbParameter(MODULEITEMCATEGORYITEMMODULEID_PARAMETERNAME, moduleid);
            parameter[MODULEITEMCATEGORYITEMID_INDEX] = p;
            p = new OleDbParameter(MODULEITEMCATEGORYITEMCATEGORYITEMID_PARAMETERNAME, categoryitemid);
            parameter[MODULEITEMCATEGORYITEMMODULEID_INDEX] = p;

            if (userDataTable == null)
                userDataTable = dao.GetUserDataTable(SP_SELECT_BYCATEGORYITEM, parameter, TABLE_NAME);
            systemDataTable = dao.LoadSystemData(systemDataTable, userDataTable, FIELD_MODULEITEMCATEGORYITEMID, FIELD_MODULEITEMCATEGORYITEMISDELETED, FIELD_MODULEITEMCATEGORYITEMMODULEID, FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID, moduleid, categoryitemid);

            dao = null;

            return systemDataTable;
        }

        /// <summary>
        /// Every row whose state is not Unchanged goes through SaveData. AcceptChanges afterwards
        /// turns Added and Modified rows into Unchanged and removes Deleted ones, so a second Save
        /// sends nothing again. Always returns true.
        /// </summary>
        public bool Save(System.Data.DataTable systemDataTable)
        {
            easyEmbFileSystemUserDAO_Handler dao = new easyEmbFileSystemUserDAO_Handler();
            if (userDataTable == null)
                userDataTable = dao.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
            if (systemDataTable != null)
            {
                foreach (System.Data.DataRow r in systemDataTable.Rows)
                {
                    if (r.RowState != System.Data.DataRowState.Unchanged)
                        userDataTable = SaveData(userDataTable, r);
                }
            }

            systemDataTable.AcceptChanges();
            userDataTable.AcceptChanges();
            dao = null;
            return true;
        }

        /// <summary>
        /// The caller's user table becomes the cache, with a fetch of all rows only when it is
        /// null.
        /// </summary>
        public bool Save(System.Data.DataTable systemDataTable, System.Data.DataTable userdatatable)
        {
            easyEmbFileSystemUserDAO_Handler dao = new easyEmbFileSystemUserDAO_Handler();
            userDataTable = userdatatable;
            if (userDataTable == null)
                userDataTable = dao.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
            if (systemDataTable != null)
            {
                // GetChanges returns a copy holding only Added, Modified and Deleted rows, or null
                // when nothing changed. The copied rows keep their RowState, so SaveData still
                // dispatches them correctly.
                DataTable changes = systemDataTable.GetChanges();
                if (changes != null)
                {
                    foreach (System.Data.DataRow r in changes.Rows)
                    {
                        userDataTable = SaveData(userDataTable, r);
                    }
                }
            }
            if (systemDataTable != null)
            {
                systemDataTable.AcceptChanges();
            }
            if (userDataTable != null)
            {
                userDataTable.AcceptChanges();
            }
            dao = null;
            return true;
        }

        /// <summary>
        /// Saves at most one row, the first system row whose ID equals id. For example, id 7 builds
        /// the filter "MODULEITEMCATEGORYITEMID = 7". AcceptChanges is not called here, so the row
        /// keeps its changed state.
        /// </summary>
        public DataTable Save(DataTable systemDataTable, int id)
        {
            easyEmbFileSystemUserDAO_Handler dao = new easyEmbFileSystemUserDAO_Handler();
            OleDbParameter[] parameter = new OleDbParameter[1];
            OleDbParameter p = new OleDbParameter(MODULEITEMCATEGORYITEMID_PARAMETERNAME, id);
            parameter[MODULEITEMCATEGORYITEMID_INDEX] = p;

            DataTable userdatatable = dao.GetUserDataTable(SP_SELECT, parameter, TABLE_NAME);
            // Without the ID column the filter would throw, so nothing is saved in that case.
            if (systemDataTable.Columns.Contains(FIELD_MODULEITEMCATEGORYITEMID))
            {
                System.Data.DataRow[] rowsToSave = systemDataTable.Select(FIELD_MODULEITEMCATEGORYITEMID + " = " + id);
                if (rowsToSave != null)
                {
                    if (rowsToSave.Length > 0)
                    {
                        if (rowsToSave[0].RowState != System.Data.DataRowState.Unchanged)
                        {
                            userdatatable = SaveData(userdatatable, rowsToSave[0]);

                        }
                    }

                }
            }

            dao = null;
            userdatatable = null;
            return systemDataTable;
        }

        /// <summary>
        /// Added, Modified and Deleted rows go to Create, Update and Delete; Unchanged and Detached
        /// rows match no case and are left alone.
        /// </summary>
        private DataTable SaveData(DataTable userdatatable, DataRow systemDataRow)
        {
            switch (systemDataRow.RowState)
            {
                case DataRowState.Added:
                    userdatatable = Create(userdatatable, systemDataRow);
                    break;
                case DataRowState.Modified:
                    userdatatable = Update(userdatatable, systemDataRow);
                    break;
                case DataRowState.Deleted:
                    userdatatable = Delete(userdatatable, systemDataRow);
                    break;
            }
            return userDataTable;
        }
        /// <summary>
        /// Builds the change-code text from the ADD member of the handler's ChangeCode enum and
        /// passes it on to the three-argument overload.
        /// </summary>
        private System.Data.DataTable Create(System.Data.DataTable userdatatable, System.Data.DataRow systemDataRow)
        {
            string currentChangeCodeText = Enum.GetName(typeof(easyEmbFileSystemUserDAO_Handler.ChangeCode), easyEmbFileSystemUserDAO_Handler.ChangeCode.ADD).ToString().ToUpper();

            userDataTable = Create(userdatatable, systemDataRow, currentChangeCodeText);
            return userdatatable;
        }

        /// <summary>
        /// The id comes from the row's ID column through ToString, so a DBNull or empty value there
        /// makes Convert.ToInt32 throw FormatException.
        /// </summary>
        private System.Data.DataTable Create(System.Data.DataTable userdatatable, System.Data.DataRow systemDataRow, String currentChangeCodeText)
        {
            bool result = false;
            int id = Convert.ToInt32(systemDataRow[FIELD_MODULEITEMCATEGORYITEMID].ToString());
            easyEmbFileSystemUserDAO_Handler dao = new easyEmbFileSystemUserDAO_Handler();
            CommonFormatFunctions cff = new CommonFormatFunctions();

            // An id already in the cached user table is routed to Update so it is not inserted
            // twice. Update checks the opposite condition against the same table, so the two
            // methods hand off to each other at most once.
            if (Exists(userDataTable, id))
                userDataTable = Update(userdatatable, systemDataRow, currentChangeCodeText);
            else
            {
                // Five slots: ID, module, module item and category item in slots 0 to 3, and the
                // is-deleted flag in slot 4.
                OleDbParameter[] parameter = new OleDbParameter[5];
                OleDbParameter p = new OleDbParameter(MODULEITEMCATEGORYITEMID_PARAMETERNAME, systemDataRow[FIELD_MODULEITEMCATEGORYITEMID]);
                parameter[MODULEITEMCATEGORYITEMID_INDEX] = p;
                p = new OleDbParameter(MODULEITEMCATEGORYITEMMODULEID_PARAMETERNAME, systemDataRow[FIELD_MODULEITEMCATEGORYITEMMODULEID]);
                parameter[MODULEITEMCATEGORYITEMMODULEID_INDEX] = p;
                p = new OleDbParameter(MODULEITEMCATEGORYITEMMODULEITEMID_PARAMETERNAME, systemDataRow[FIELD_MODULEITEMCATEGORYITEMMODULEITEMID]);
                parameter[MODULEITEMCATEGORYITEMMODULEITEMID_INDEX] = p;
                p = new OleDbParameter(MODULEITEMCATEGORYITEMCATEGORYITEMID_PARAMETERNAME, systemDataRow[FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID]);
                parameter[MODULEITEMCATEGORYITEMCATEGORYITEMID_INDEX] = p;
                p = new OleDbParameter(MODULEITEMCATEGORYITEMISDELETED_PARAMETERNAME, systemDataRow[FIELD_MODULEITEMCATEGORYITEMISDELETED]);
                parameter[MODULEITEMCATEGORYITEMLASTUPDATED_INDEX] = p;

                result = dao.ExecuteSproc(SP_INSERT, parameter, dao.UserConnectionString);
            }

            // AddDesign runs on both branches, after the insert or after the update path.
            result = AddDesign(systemDataRow);

            dao = null;
            cff = null;

            return userdatatable;
        }
        /// <summary>
        /// Uses the CHANGE member of ChangeCode for the change-code text.
        /// </summary>
        private DataTable Update(DataTable userdatatable, DataRow systemDataRow)
        {
            string currentChangeCodeText = Enum.GetName(typeof(easyEmbFileSystemUserDAO_Handler.ChangeCode), easyEmbFileSystemUserDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();

            userdatatable = Update(userdatatable, systemDataRow, currentChangeCodeText);
            return userdatatable;
        }
        /// <summary>
        /// An id missing from the cached user table is created instead. Otherwise the cached row is
        /// compared with the system row, and the update procedure runs only when they differ or no
        /// cached row was found.
        /// </summary>
        private DataTable Update(DataTable userdatatable, DataRow systemDataRow, String currentChangeCodeText)
        {
            bool result = false;
            int id = Convert.ToInt32(systemDataRow[FIELD_MODULEITEMCATEGORYITEMID].ToString());
            easyEmbFileSystemUserDAO_Handler dao = new easyEmbFileSystemUserDAO_Handler();
            CommonFormatFunctions cff = new CommonFormatFunctions();

            if (!Exists(userDataTable, id))
                userdatatable = Create(userdatatable, systemDataRow, currentChangeCodeText);
            else
            {
                DataRow ur = Find(userDataTable,id);
                bool isChanged = false;
                if (ur != null)
                {
                    isChanged = IsChanged(ur, systemDataRow);
                }
                else
                {
                    isChanged = true;
                }
                if (isChanged)
                {
                    OleDbParameter[] parameter = new OleDbParameter[5];
                    OleDbParameter p = new OleDbParameter(MODULEITEMCATEGORYITEMID_PARAMETERNAME, systemDataRow[FIELD_MODULEITEMCATEGORYITEMID]);
                    parameter[MODULEITEMCATEGORYITEMLASTUPDATED_INDEX] = p;
                    p = new OleDbParameter(MODULEITEMCATEGORYITEMMODULEID_PARAMETERNAME, systemDataRow[FIELD_MODULEITEMCATEGORYITEMMODULEID]);
                    parameter[MODULEITEMCATEGORYITEMID_INDEX] = p;
                    p = new OleDbParameter(MODULEITEMCATEGORYITEMMODULEITEMID_PARAMETERNAME, systemDataRow[FIELD_MODULEITEMCATEGORYITEMMODULEITEMID]);
                    parameter[MODULEITEMCATEGORYITEMMODULEID_INDEX] = p;
                    p = new OleDbParameter(MODULEITEMCATEGORYITEMCATEGORYITEMID_PARAMETERNAME, systemDataRow[FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID]);
                    parameter[MODULEITEMCATEGORYITEMMODULEITEMID_INDEX] = p;
                    p = new OleDbParameter(MODULEITEMCATEGORYITEMISDELETED_PARAMETERNAME, systemDataRow[FIELD_MODULEITEMCATEGORYITEMISDELETED]);
                    parameter[MODULEITEMCATEGORYITEMCATEGORYITEMID_INDEX] = p;

                    result = dao.ExecuteSproc(SP_UPDATE, parameter, dao.UserConnectionString);
                }
                // On the update branch, AddDesign runs whether or not the procedure ran.
                result = AddDesign(systemDataRow);

            }

            dao = null;
            cff = null;

            return userdatatable;
        }
        /// <summary>
        /// Uses the DELETE member of ChangeCode. The row is first created if the store lacks it,
        /// and then removed with the delete procedure, which takes only the ID.
        /// </summary>
        private System.Data.DataTable Delete(System.Data.DataTable userdatatable, System.Data.DataRow systemDataRow)
        {
            bool result = false;
            easyEmbFileSystemUserDAO_Handler dao = new easyEmbFileSystemUserDAO_Handler();
            string currentChangeCodeText = Enum.GetName(typeof(easyEmbFileSystemUserDAO_Handler.ChangeCode), easyEmbFileSystemUserDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();
            int id = 0;
            // Field values of a row in the Deleted state cannot be read through the default
            // version, so such a row is first copied from its original values into a detached row.
            if (systemDataRow.RowState == System.Data.DataRowState.Deleted)
            {
                DataRow originalRow = systemDataRow.Table.NewRow();
                foreach (DataColumn c in systemDataRow.Table.Columns)
                    originalRow[c] = systemDataRow[c, DataRowVersion.Original];
                systemDataRow = originalRow;
            }
            // The copy made above is Detached, so for any row arriving from SaveData this branch
            // always runs.
            if (systemDataRow.RowState != System.Data.DataRowState.Deleted)
            {
                id = Convert.ToInt32(systemDataRow[FIELD_MODULEITEMCATEGORYITEMID].ToString());
                // Only the detached copy gets the is-deleted flag; the deleted row in the system
                // table is not touched. If Create runs next, it inserts the copy with the flag
                // already true.
                systemDataRow[FIELD_MODULEITEMCATEGORYITEMISDELETED] = true;
                // Exists(int) goes through Find(int), which may fill the cache with the single-row
                // select for this id.
                bool exists = Exists(id);
                if (!exists)
                    userdatatable = Create(userdatatable, systemDataRow, currentChangeCodeText);
                OleDbParameter[] parameter = new OleDbParameter[1];
                OleDbParameter p = new OleDbParameter(MODULEITEMCATEGORYITEMID_PARAMETERNAME, systemDataRow[FIELD_MODULEITEMCATEGORYITEMID]);
                parameter[MODULEITEMCATEGORYITEMID_INDEX] = p;

                result = dao.ExecuteSproc(SP_DELETE, parameter, dao.UserConnectionString);
            }

            // The design is re-saved from the copied values, because the deleted row's current
            // version cannot be read.
            result = AddDesign(systemDataRow);

            dao = null;
            return userdatatable;
        }

        /// <summary>
        /// Fills the cache with the single-row select for this id only while the cache is null. The
        /// filter then runs in memory, so it finds only rows the cache holds. Select returns an
        /// empty array rather than null when nothing matches, which Exists(int) relies on.
        /// </summary>
        public DataRow[] Find(int id)
        {
            easyEmbFileSystemUserDAO_Handler dao = new easyEmbFileSystemUserDAO_Handler();
            OleDbParameter[] parameter = new OleDbParameter[1];
            OleDbParameter p = new OleDbParameter(MODULEITEMCATEGORYITEMID_PARAMETERNAME, id);
            parameter[MODULEITEMCATEGORYITEMID_INDEX] = p;

            if (userDataTable == null)
                userDataTable = dao.GetUserDataTable(SP_SELECT, parameter, TABLE_NAME);

            System.Data.DataRow[] foundRows = userDataTable.Select(FIELD_MODULEITEMCATEGORYITEMID + " = " + id);
            dao = null;

            return foundRows;
        }

        /// <summary>
        /// Returns null for a null or empty table. The Convert in the filter casts the column to
        /// Int32, so a match is found whether the ID is stored as text or as a number. For example,
        /// id 12 gives "Convert(MODULEITEMCATEGORYITEMID, 'System.Int32') = 12", and only the first
        /// match is returned.
        /// </summary>
        public DataRow Find(DataTable userdatatable, int id)
        {
            DataRow result = null;
            if (userdatatable != null && userdatatable.Rows.Count > 0)
            {
                DataRow[] rows = userdatatable.Select("Convert(" + FIELD_MODULEITEMCATEGORYITEMID + ", 'System.Int32') = " + id);
                if (rows != null && rows.Length > 0)
                {
                    result = rows[0];
                }
            }
            return result;
        }

        /// <summary>
        /// Fetches all rows of the module without using the cache, then filters by module item and
        /// category item in memory. Returns the first match, or null when there is none.
        /// </summary>
        public DataRow Find(int moduleID, int moduleItemID, int categoryItemID)
        {
            DataRow dr = null;
            easyEmbFileSystemUserDAO_Handler dao = new easyEmbFileSystemUserDAO_Handler();
            OleDbParameter[] parameter = new OleDbParameter[1];
            OleDbParameter p = new OleDbParameter(MODULEITEMCATEGORYITEMMODULEID_PARAMETERNAME, moduleID);
            parameter[MODULEITEMCATEGORYITEMID_INDEX] = p;

            DataTable userdatatable = dao.GetUserDataTable(SP_SELECT_BYMODULE, parameter, TABLE_NAME);
            
            DataRow[] drr = userdatatable.Select(FIELD_MODULEITEMCATEGORYITEMMODULEITEMID + " = " + moduleItemID + " AND " + FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID + " = " + categoryItemID);
            if (drr != null && drr.Length > 0)
            {
                dr = drr[0];
            }

            dao = null;
            userdatatable = null;

            return dr;
        }

        /// <summary>
        /// Matches all three IDs in the given table and returns the first matching row or null. The
        /// table itself must not be null.
        /// </summary>
        public DataRow Find(DataTable dataTable, int moduleID, int moduleItemID, int categoryItemID)
        {
            DataRow dr = null;
            DataRow[] drr = dataTable.Select(FIELD_MODULEITEMCATEGORYITEMMODULEID + " = " + moduleID + " AND " + FIELD_MODULEITEMCATEGORYITEMMODULEITEMID + " = " + moduleItemID + " AND " + FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID + " = " + categoryItemID);
            if (drr != null)
            {
                if (drr.Length > 0)
                {
                    dr = drr[0];
                }
            }
            return dr;
        }
        /// <summary>
        /// True when Find finds a row with this ID; a null or empty table gives false.
        /// </summary>
        public bool Exists(DataTable dataTable, int id)
        {
            bool exists = false;
            DataRow result = Find(dataTable, id);
            if (result != null)
            {
                exists = true;
            }
            return exists;
        }

        /// <summary>
        /// Can fill the cache as a side effect, since it calls Find(int).
        /// </summary>
        public bool Exists(int id)
        {
            bool exists = false;
            DataRow[] dr = Find(id);
            if (dr.Length > 0)
            {
                exists = true;

            }
            return exists;
        }
        /// <summary>
        /// Always queries the store through the module select rather than the cache.
        /// </summary>
        public bool Exists(int moduleID, int moduleItemID, int categoryItemID)
        {
            bool exists = false;
            DataRow dr = Find(moduleID, moduleItemID, categoryItemID);
            if (dr != null)
            {
                exists = true;
            }
            return exists;
        }
        /// <summary>
        /// Checks only the supplied table; nothing is fetched.
        /// </summary>
        public bool Exists(DataTable userdatatable, int moduleID, int moduleItemID, int categoryItemID)
        {
            bool exists = false;
            DataRow dr = Find(userdatatable, moduleID, moduleItemID, categoryItemID);
            if (dr != null)
            {
                exists = true;
            }
            return exists;
        }
        /// <summary>
        /// Compares six columns by their string forms, and any difference counts as a change. For
        /// example, is-deleted "False" against "True" returns true, while the integer 5 and the
        /// text "5" count as equal. Either row being null gives false. Both rows must have a
        /// CHANGECODE column, or the indexer throws.
        /// </summary>
        public bool IsChanged(DataRow userDataRow, DataRow systemDataRow)
        {
            bool isChanged = false;
            if (userDataRow != null && systemDataRow != null)
            {
                if (!(userDataRow[FIELD_MODULEITEMCATEGORYITEMID].ToString() == systemDataRow[FIELD_MODULEITEMCATEGORYITEMID].ToString() &&
                        userDataRow[FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID].ToString() == systemDataRow[FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID].ToString() &&
                        userDataRow[FIELD_MODULEITEMCATEGORYITEMMODULEID].ToString() == systemDataRow[FIELD_MODULEITEMCATEGORYITEMMODULEID].ToString() &&
                        userDataRow[FIELD_MODULEITEMCATEGORYITEMMODULEITEMID].ToString() == systemDataRow[FIELD_MODULEITEMCATEGORYITEMMODULEITEMID].ToString() &&
                        userDataRow[FIELD_MODULEITEMCATEGORYITEMISDELETED].ToString() == systemDataRow[FIELD_MODULEITEMCATEGORYITEMISDELETED].ToString() &&
                        userDataRow[FIELD_CHANGECODE].ToString() == systemDataRow[FIELD_CHANGECODE].ToString()))
                {
                    isChanged = true;
                }
            }
           return isChanged; 
        }

        /// <summary>
        /// The handler computes the next identifier from the chosen table, the previous nextID and
        /// the ID column. The result is stored so the next call starts from it.
        /// </summary>
        public int GetNextID()
        {

            easyEmbFileSystemUserDAO_Handler dao = new easyEmbFileSystemUserDAO_Handler();

            if (currentDataTable == null)
            {
                if (userDataTable == null)
                {
                    userDataTable = dao.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
                }
                nextID = dao.GetNextID(userDataTable, nextID, FIELD_MODULEITEMCATEGORYITEMID);
            }
            else
            {
                nextID = dao.GetNextID(currentDataTable, nextID, FIELD_MODULEITEMCATEGORYITEMID);
            }
            dao = null;
            return nextID;
        }

        /// <summary>
        /// Seeds nextID with the caller's value before computing, so the handler starts from nextid
        /// instead of the stored value.
        /// </summary>
        public int GetNextID(int nextid)
        {
            nextID = nextid;
            nextID = GetNextID();
            return nextID;
        }

        /// <summary>
        /// Uses the row's module item ID as the design key. The design is re-saved only when
        /// UserDesigns has no saved rows for that ID and Designs can load one. Returns the result
        /// of designs.Save, or false when it was skipped.
        /// </summary>
        private bool AddDesign(System.Data.DataRow systemDataRow)
        {
            bool result = false;

            Designs designs = new Designs();
            UserDesigns userdesigns = new UserDesigns();

            DataRow[] savedesignrows = userdesigns.Find(Convert.ToInt32(systemDataRow[FIELD_MODULEITEMCATEGORYITEMMODULEITEMID].ToString()));
            if (savedesignrows != null && savedesignrows.Length == 0)
            {

                if (systemDataRow != null)
                {
                    DataTable dt = designs.Load(Convert.ToInt32(systemDataRow[FIELD_MODULEITEMCATEGORYITEMMODULEITEMID].ToString()));
                    if (dt.Rows.Count > 0)
                    {
                        // Every field of the first loaded design row is passed back to Change as
                        // text and converted where needed. The stitch count, size, rating and
                        // import flag must therefore hold parseable text, such as "12000" for a
                        // stitch count or "True" for the flag, or the conversion throws.
                        designs.Change(
                            Convert.ToInt32(systemDataRow[FIELD_MODULEITEMCATEGORYITEMMODULEITEMID].ToString()),
                            dt.Rows[0][designs.FIELD_DESIGNNAME].ToString(),
                            dt.Rows[0][designs.FIELD_DESIGNFILELOCATION].ToString(),
                            Convert.ToInt32(dt.Rows[0][designs.FIELD_DESIGNSTITCHCOUNT].ToString()),
                            Convert.ToDecimal(dt.Rows[0][designs.FIELD_DESIGNDESIGNSIZE_WIDTH].ToString()),
                            Convert.ToDecimal(dt.Rows[0][designs.FIELD_DESIGNDESIGNSIZE_HEIGHT].ToString()),
                            dt.Rows[0][designs.FIELD_DESIGNDESIGNSIZE_MEASUREMENT].ToString(),
                            dt.Rows[0][designs.FIELD_DESIGNDESIGNEDBY].ToString(),
                            dt.Rows[0][designs.FIELD_DESIGNCOMPANYNAME].ToString(),
                            Convert.ToInt32(dt.Rows[0][designs.FIELD_DESIGNRATINGID].ToString()),
                            dt.Rows[0][designs.FIELD_DESIGNEMBEDDEDIMAGE].ToString(),
                            dt.Rows[0][designs.FIELD_DESIGNDESCRIPTION].ToString(),
                            Convert.ToBoolean(dt.Rows[0][designs.FIELD_DESIGNNEEDSTOBEIMPORTED].ToString())

                        );
                        result = designs.Save();
                    }
                }
            }
            
            return result;

        }

    }

}
