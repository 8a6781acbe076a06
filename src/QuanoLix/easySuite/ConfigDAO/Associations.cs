/*
 * Keeps an in-memory DataTable of association rows, each linking a parent module and item to a
 * child module and item, and edits that table before handing it back for storage. Every Load
 * variant calls a stored procedure through easySuiteConfigDAO_Handler, passes the result through
 * UserAssociations, and caches it in currentDataTable with changes accepted. Find, Add, Change and
 * Remove work on that cached table; when it is null or empty they fill it with a Load first, and
 * the overloads that take a DataTable replace the cache with that table instead. Save sends the
 * cached table to UserAssociations. New IDs come from GetNextID, which seeds its counter once from
 * the highest stored ID and then keeps it on the instance.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace QuanoLix.easySuite.ConfigDAO
{
    /// <summary>
    /// One instance holds one cache, so any method called after another sees the table the earlier
    /// call loaded or was given.
    /// </summary>
    public class Associations
    {
        /// <summary>
        /// Shared working table for every method here. A null table, or one with neither columns
        /// nor rows, counts as empty and triggers a load; a table with columns but no rows is used
        /// as it is.
        /// </summary>
        public DataTable currentDataTable;
        /// <summary>
        /// Used both as the table name passed to the handler and as the TableName set again on
        /// every loaded result.
        /// </summary>
        public readonly string TABLE_NAME = "ASSOCIATION";
        public readonly string PLURAL_TABLE_NAME = "ASSOCIATIONS";
        public readonly string MODULE_TABLE_NAME = "MODULE";
        public readonly string FIELD_ASSOCIATIONID = "ASSOCIATIONID";
        public readonly string FIELD_ASSOCIATIONPARENTMODULEID = "ASSOCIATIONPARENTMODULEID";
        public readonly string FIELD_ASSOCIATIONPARENTMODULEITEMID = "ASSOCIATIONPARENTMODULEITEMID";
        public readonly string FIELD_ASSOCIATIONCHILDMODULEID = "ASSOCIATIONCHILDMODULEID";
        public readonly string FIELD_ASSOCIATIONCHILDMODULEITEMID = "ASSOCIATIONCHILDMODULEITEMID";
        public readonly string FIELD_ASSOCIATIONLASTUPDATED = "ASSOCIATIONLASTUPDATED";
        public readonly string FIELD_ASSOCIATIONISDELETED = "ASSOCIATIONISDELETED";
        public readonly string FIELD_MODULEID = "MODULEID";
        /// <summary>
        /// Names of the stored procedures; each Load variant calls exactly one of the SELECT ones.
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
        public readonly string SP_INSERT = "ASSOCIATION_INSERT";
        public readonly string SP_UPDATE = "ASSOCIATION_UPDATE";
        public readonly string SP_DELETE = "ASSOCIATION_DELETE";
        /// <summary>
        /// Column positions of the association table. The loads also reuse them as slots in the
        /// parameter array, and OleDb matches parameters by their order.
        /// </summary>
        public readonly int ASSOCIATIONID_INDEX = 0;
        public readonly int ASSOCIATIONPARENTMODULEID_INDEX = 1;
        public readonly int ASSOCIATIONPARENTMODULEITEMID_INDEX = 2;
        public readonly int ASSOCIATIONCHILDMODULEID_INDEX = 3;
        public readonly int ASSOCIATIONCHILDMODULEITEMID_INDEX = 4;
        public readonly int ASSOCIATIONLASTUPDATED_INDEX = 5;
        public readonly int ASSOCIATIONISDELETED_INDEX = 6;
        /// <summary>
        /// Parameter names sent with the stored procedure calls; the last two serve the module and
        /// module-item lookups that name neither a parent nor a child side.
        /// </summary>
        public readonly string ASSOCIATIONID_PARAMETERNAME = "@AssociationID";
        public readonly string ASSOCIATIONPARENTMODULEID_PARAMETERNAME = "@AssociationParentModuleID";
        public readonly string ASSOCIATIONPARENTMODULEITEMID_PARAMETERNAME = "@AssociationParentModuleItemID";
        public readonly string ASSOCIATIONCHILDMODULEID_PARAMETERNAME = "@AssociationChildModuleID";
        public readonly string ASSOCIATIONCHILDMODULEITEMID_PARAMETERNAME = "@AssociationChildModuleItemID";
        public readonly string ASSOCIATIONLASTUPDATED_PARAMETERNAME = "@AssociationLastUpdated";
        public readonly string ASSOCIATIONISDELETED_PARAMETERNAME = "@AssociationIsDeleted";
        public readonly string ASSOCIATIONMODULEID_PARAMETERNAME = "@AssociationModuleID";
        public readonly string ASSOCIATIONMODULEITEMID_PARAMETERNAME = "@AssociationModuleItemID";

        /// <summary>
        /// Zero means not yet seeded from stored data. GetNextID fills it on first use and keeps
        /// reusing it after that.
        /// </summary>
        private int nextID = 0;

        public Associations()
        {
        }

        #region Load

        // Load all
        public DataTable Load()
        {
            // Loads every association with no parameters. On a null result the cache is left as it
            // was and null is returned.
            easySuiteConfigDAO_Handler configDAO_Handler = new easySuiteConfigDAO_Handler();
            DataTable dataTable = configDAO_Handler.GetSystemDataTable(this.SP_SELECT_ALL, (OleDbParameter[])null, TABLE_NAME);

            if (dataTable != null)
            {
                UserAssociations userAssociations = new UserAssociations();

                // The table UserAssociations returns replaces the loaded one, so the name is set
                // again afterwards.
                dataTable = userAssociations.Load(dataTable);

                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;

                // Marks every row as unchanged, so only later Add, Change and Remove edits show as
                // pending changes in the cache.
                currentDataTable.AcceptChanges();

                userAssociations = null;
            }

            configDAO_Handler = null;

            return dataTable;
        }

        // Load by ID
        public DataTable Load(int id)
        {
            easySuiteConfigDAO_Handler configDAO_Handler = new easySuiteConfigDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];

            // A single parameter in slot 0 carries the association ID.
            OleDbParameter parameterID = new OleDbParameter(ASSOCIATIONID_PARAMETERNAME, id);
            parameters[ASSOCIATIONID_INDEX] = parameterID;

            // Same flow as Load(): fetch, pass the table and the same ID through UserAssociations,
            // rename, cache and accept changes.
            DataTable dataTable = configDAO_Handler.GetSystemDataTable(SP_SELECT, parameters, TABLE_NAME);
            
            // A null result from the handler skips the post-processing and keeps the previous
            // cache.
            if (dataTable != null)
            {
                UserAssociations userAssociations = new UserAssociations();

                dataTable = userAssociations.Load(dataTable, id);

                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;

                currentDataTable.AcceptChanges();

                userAssociations = null;
            }

            configDAO_Handler = null;
            
            return dataTable;
        }

        // Load by Is Deleted
        public DataTable Load(bool isDeleted)
        {
            easySuiteConfigDAO_Handler configDAO_Handler = new easySuiteConfigDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];

            // The bool goes into slot 0; ASSOCIATIONID_INDEX serves only as the position.
            OleDbParameter isDeletedParameter = new OleDbParameter(ASSOCIATIONISDELETED_PARAMETERNAME, isDeleted);
            parameters[ASSOCIATIONID_INDEX] = isDeletedParameter;

            DataTable dataTable = configDAO_Handler.GetSystemDataTable(SP_SELECT_BYISDELETED, parameters, TABLE_NAME);

            if (dataTable != null)
            {
                UserAssociations userAssociations = new UserAssociations();

                dataTable = userAssociations.Load(dataTable, isDeleted);

                dataTable.TableName = TABLE_NAME;
				currentDataTable = dataTable;

                currentDataTable.AcceptChanges();

                userAssociations = null;
            }

            configDAO_Handler = null;

            return dataTable;
        }

        // Load by Module ID
        public DataTable LoadByModule(int moduleid)
        {
            easySuiteConfigDAO_Handler configDAO_Handler = new easySuiteConfigDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];

            // The module ID is sent under the plain module parameter name, not under a parent or
            // child one.
            OleDbParameter moduleParameter = new OleDbParameter(ASSOCIATIONMODULEID_PARAMETERNAME, moduleid);
            parameters[ASSOCIATIONID_INDEX] = moduleParameter;

            DataTable dataTable = configDAO_Handler.GetSystemDataTable(SP_SELECT_BYMODULE, parameters, TABLE_NAME);

            if (dataTable != null)
            {
                UserAssociations userAssociations = new UserAssociations();

                // UserAssociations receives the same module ID that filtered the query.
                dataTable = userAssociations.LoadByModule(dataTable, moduleid);

                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;

                currentDataTable.AcceptChanges();

                userAssociations = null;
            }

            configDAO_Handler = null;

            return dataTable;
        }

        // Load by Module Item ID
        public DataTable LoadByModuleItem(int moduleitemid)
        {
            easySuiteConfigDAO_Handler configDAO_Handler = new easySuiteConfigDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];

            // Sent under the plain module-item parameter name in slot 0.
            OleDbParameter moduleItemParameter = new OleDbParameter(ASSOCIATIONMODULEITEMID_PARAMETERNAME, moduleitemid);
            parameters[ASSOCIATIONID_INDEX] = moduleItemParameter;

            DataTable dataTable = configDAO_Handler.GetSystemDataTable(SP_SELECT_BYMODULEITEM, parameters, TABLE_NAME);

            if (dataTable != null)
            {
                UserAssociations userAssociations = new UserAssociations();

                dataTable = userAssociations.LoadByModuleItem(dataTable, moduleitemid);

                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;

                currentDataTable.AcceptChanges();

                userAssociations = null;
            }

            configDAO_Handler = null;

            return dataTable;
        }

        // Load by Module and Module Item ID
        public DataTable LoadByModuleAndModuleItem(int moduleid, int moduleitemid)
        {
            easySuiteConfigDAO_Handler configDAO_Handler = new easySuiteConfigDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[2];

            // Module ID goes in slot 0 and module item ID in slot 1, with the first two column
            // indexes used as positions.
            OleDbParameter moduleParameter = new OleDbParameter(ASSOCIATIONMODULEID_PARAMETERNAME, moduleid);
            parameters[ASSOCIATIONID_INDEX] = moduleParameter;
            OleDbParameter moduleItemParameter = new OleDbParameter(ASSOCIATIONMODULEITEMID_PARAMETERNAME, moduleitemid);
            parameters[ASSOCIATIONPARENTMODULEID_INDEX] = moduleItemParameter;

            DataTable dataTable = configDAO_Handler.GetSystemDataTable(SP_SELECT_BYMODULEANDMODULEITEM, parameters, TABLE_NAME);

            if (dataTable != null)
            {
                UserAssociations userAssociations = new UserAssociations();

                // Both filter values are passed on to UserAssociations along with the table.
                dataTable = userAssociations.LoadByModuleAndModuleItem(dataTable, moduleid, moduleitemid);

                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;

                currentDataTable.AcceptChanges();

                userAssociations = null;
            }

            configDAO_Handler = null;

            return dataTable;
        }

        // Load by Parent Module ID
        public DataTable LoadByParentModule(int moduleid)
        {
            easySuiteConfigDAO_Handler configDAO_Handler = new easySuiteConfigDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];

            OleDbParameter moduleParameter = new OleDbParameter(ASSOCIATIONID_PARAMETERNAME, moduleid);
            parameters[ASSOCIATIONID_INDEX] = moduleParameter;

            DataTable dataTable = configDAO_Handler.GetSystemDataTable(SP_SELECT_BYPARENTMODULE, parameters, TABLE_NAME);

            if (dataTable != null)
            {
                UserAssociations userAssociations = new UserAssociations();

                dataTable = userAssociations.LoadByParentModule(dataTable, moduleid);

                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;

                currentDataTable.AcceptChanges();

                userAssociations = null;
            }

            configDAO_Handler = null;

            return dataTable;
        }

        // Load by Child Module ID
        public DataTable LoadByChildModule(int moduleid)
        {
            easySuiteConfigDAO_Handler configDAO_Handler = new easySuiteConfigDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];

            OleDbParameter moduleParameter = new OleDbParameter(ASSOCIATIONID_PARAMETERNAME, moduleid);
            parameters[ASSOCIATIONID_INDEX] = moduleParameter;

            DataTable dataTable = configDAO_Handler.GetSystemDataTable(SP_SELECT_BYCHILDMODULE, parameters, TABLE_NAME);

            if (dataTable != null)
            {
                UserAssociations userAssociations = new UserAssociations();

                dataTable = userAssociations.LoadByChildModule(dataTable, moduleid);

                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;

                currentDataTable.AcceptChanges();

                userAssociations = null;
            }

            configDAO_Handler = null;

            return dataTable;
        }

        // Load by Parent Module and Module Item ID
        public DataTable LoadByParentModuleItem(int moduleid, int moduleitemid)
        {
            easySuiteConfigDAO_Handler configDAO_Handler = new easySuiteConfigDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[2];

            // Parent module ID goes in slot 0 and parent module item ID in slot 1.
            OleDbParameter moduleParameter = new OleDbParameter(ASSOCIATIONPARENTMODULEID_PARAMETERNAME, moduleid);
            parameters[ASSOCIATIONID_INDEX] = moduleParameter;
            OleDbParameter moduleItemParameter = new OleDbParameter(ASSOCIATIONPARENTMODULEITEMID_PARAMETERNAME, moduleitemid);
            parameters[ASSOCIATIONPARENTMODULEID_INDEX] = moduleItemParameter;

            DataTable dataTable = configDAO_Handler.GetSystemDataTable(SP_SELECT_BYPARENTMODULEITEM, parameters, TABLE_NAME);

            if (dataTable != null)
            {
                UserAssociations userAssociations = new UserAssociations();

                dataTable = userAssociations.LoadByParentModuleItem(dataTable, moduleid, moduleitemid);

                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;

                currentDataTable.AcceptChanges();

                userAssociations = null;
            }

            configDAO_Handler = null;

            return dataTable;
        }

        // Load by Child Module and Module Item ID
        public DataTable LoadByChildModuleItem(int moduleid, int moduleitemid)
        {
            easySuiteConfigDAO_Handler configDAO_Handler = new easySuiteConfigDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[2];

            OleDbParameter moduleParameter = new OleDbParameter(ASSOCIATIONPARENTMODULEID_PARAMETERNAME, moduleid);
            parameters[ASSOCIATIONID_INDEX] = moduleParameter;
            OleDbParameter moduleItemParameter = new OleDbParameter(ASSOCIATIONPARENTMODULEITEMID_PARAMETERNAME, moduleitemid);
            parameters[ASSOCIATIONPARENTMODULEID_INDEX] = moduleItemParameter;

            DataTable dataTable = configDAO_Handler.GetSystemDataTable(SP_SELECT_BYCHILDMODULEITEM, parameters, TABLE_NAME);

            if (dataTable != null)
            {
                UserAssociations userAssociations = new UserAssociations();

                dataTable = userAssociations.LoadByChildModuleItem(dataTable, moduleid, moduleitemid);

                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;

                currentDataTable.AcceptChanges();

                userAssociations = null;
            }

            configDAO_Handler = null;

            return dataTable;
        }

        #endregion

        #region Save

        /// <summary>
        /// Hands the cached table, in whatever state it is, to UserAssociations and returns that
        /// call's result. Nothing here loads or checks the table first, and the cache is kept
        /// afterwards.
        /// </summary>
        public bool Save()
        {
            bool ok = false;

            UserAssociations userAssociations = new UserAssociations();
            ok = userAssociations.Save(currentDataTable);
            userAssociations = null;

            return ok;
        }

        public bool Save(DataTable dataTable)
        {
            bool ok = false;

            // The given table becomes the cache, so later calls on this instance keep working on
            // it.
            currentDataTable = dataTable;

            ok = Save();

            return ok;
        }

        #endregion

        #region Find

        // Find by ID
        public DataRow Find(DataTable dataTable, int id)
        {
            // Replaces the cache with the caller's table before searching it.
            currentDataTable = dataTable;

            DataRow dataRow = Find(id);

            return dataRow;
        }

        public DataRow Find(int id)
        {
            DataRow result = null;

            // An empty cache is filled with only the row for this ID, replacing anything loaded
            // before it.
            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = Load(id);
            }

            // Convert makes the match numeric. For id 42 the filter reads Convert(ASSOCIATIONID,
            // 'System.Int32') = 42.
            DataRow[] dataRows = currentDataTable.Select("Convert(" + FIELD_ASSOCIATIONID + ", 'System.Int32') = " + id);

            if (dataRows.Length > 0)
            {
                // Only the first match is returned; the result is null when no row matches.
                result = dataRows[0];
            }

            return result;
        }

        // Find by Category ID and Name
        public DataRow Find(DataTable dataTable, int categoryid, string name)
        {
            // The second argument is passed on as the child module ID to Find(int, string).
            currentDataTable = dataTable;

            DataRow dataRow = Find(categoryid, name);

            return dataRow;
        }

        public DataRow Find(int moduleid, string name)
        {
            DataRow result = null;

            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                // Unlike Find(int), an empty cache here is filled with every association.
                currentDataTable = Load();
            }

            // The name is resolved to a module ID that is used as the parent side; an unknown name
            // gives 0.
            int moduleidparent = getModuleID(name);

            // For moduleid 7 and a name that resolves to 3, rows match when the child module ID is
            // 7 and the parent module ID is 3. Item IDs are not compared, and deleted rows are not
            // excluded.
            DataRow[] dataRows = currentDataTable.Select("Convert(" + FIELD_ASSOCIATIONCHILDMODULEID + ", 'System.Int32') = " + moduleid + " and Convert(" + FIELD_ASSOCIATIONPARENTMODULEID + ", 'System.Int32') = " + moduleidparent);

            if (dataRows.Length > 0)
            {
                result = dataRows[0];
            }

            return result;
        }

        // Find by Is Deleted
        public DataRow[] Find(DataTable dataTable, bool isDeleted)
        {
            currentDataTable = dataTable;

            DataRow[] dataRows = Find(isDeleted);

            return dataRows;
        }

        public DataRow[] Find(bool isDeleted)
        {
            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = Load();
            }

            // The bool is concatenated as True or False, which the Select expression reads as a
            // boolean literal.
            string filter = "Convert(" + FIELD_ASSOCIATIONISDELETED + ", 'System.Boolean') = " + isDeleted;

            DataRow[] dataRows = currentDataTable.Select(filter);

            // Select returns an empty array, not null, when no row matches.
            return dataRows;
        }

        #endregion

        #region Find Parent / Child

        // Find by Parent ID
        public DataRow FindParent(int moduleid, int moduleitemid)
        {
            DataRow result = null;

            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = Load();
            }

            // A row matches only when both its parent module and its parent module item equal the
            // arguments. Rows flagged as deleted are still returned.
            DataRow[] dataRows = currentDataTable.Select("Convert(" + FIELD_ASSOCIATIONPARENTMODULEID + ", 'System.Int32') = " + moduleid + " and Convert(" + FIELD_ASSOCIATIONPARENTMODULEITEMID + ", 'System.Int32') = " + moduleitemid);

            if (dataRows.Length > 0)
            {
                result = dataRows[0];
            }

            return result;
        }

        // Find by Child ID
        public DataRow FindChild(int moduleid, int moduleitemid)
        {
            DataRow result = null;

            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = Load();
            }

            // Same rule as FindParent, applied to the child module and child item columns.
            DataRow[] dataRows = currentDataTable.Select("Convert(" + FIELD_ASSOCIATIONCHILDMODULEID + ", 'System.Int32') = " + moduleid + " and Convert(" + FIELD_ASSOCIATIONCHILDMODULEITEMID + ", 'System.Int32') = " + moduleitemid);

            if (dataRows.Length > 0)
            {
                result = dataRows[0];
            }

            return result;
        }

        #endregion

        #region Add

        public bool Add(DataTable dataTable, int parentmoduleid, int parentmoduleitemid, int childmoduleid, int childmoduleitemid)
        {
            bool ok = false;

            // The given table becomes the cache, so the new row is added to it.
            currentDataTable = dataTable;

            ok = Add(parentmoduleid, parentmoduleitemid, childmoduleid, childmoduleitemid);

            return ok;
        }

        public bool Add(int parentmoduleid, int parentmoduleitemid, int childmoduleid, int childmoduleitemid)
        {
            bool result = false;

            // Filling an empty cache first gives NewRow the table's columns. NewRow only builds
            // the row; it joins the table at Rows.Add.
            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = Load();
            }

            DataRow dataRow = currentDataTable.NewRow();

            dataRow[FIELD_ASSOCIATIONID] = GetNextID();
            dataRow[FIELD_ASSOCIATIONPARENTMODULEID] = parentmoduleid;
            dataRow[FIELD_ASSOCIATIONPARENTMODULEITEMID] = parentmoduleitemid;
            dataRow[FIELD_ASSOCIATIONCHILDMODULEID] = childmoduleid;
            dataRow[FIELD_ASSOCIATIONCHILDMODULEITEMID] = childmoduleitemid;
            // Stores the local time, not UTC, as the last update; every new row starts as not
            // deleted.
            dataRow[FIELD_ASSOCIATIONLASTUPDATED] = DateTime.Now;
            dataRow[FIELD_ASSOCIATIONISDELETED] = false;

            try
            {
                // Rows.Add can throw, for example on a constraint or a duplicate key. Any
                // exception makes the method return false, and the row is not added.
                currentDataTable.Rows.Add(dataRow);
                result = true;
            }
            catch (System.Exception ex)
            {
                string message = ex.Message;
                string stackTrace = ex.StackTrace;
                result = false;
            }

            return result;
        }

        #endregion

        #region Change

        public bool Change(DataTable dataTable, int id, int parentmoduleid, int parentmoduleitemid, int childmoduleid, int childmoduleitemid)
        {
            bool ok = false;

            // The given table becomes the cache that Find(id) searches.
            currentDataTable = dataTable;

            ok = Change(id, parentmoduleid, parentmoduleitemid, childmoduleid, childmoduleitemid);

            return ok;
        }

        public bool Change(int id, int parentmoduleid, int parentmoduleitemid, int childmoduleid, int childmoduleitemid)
        {
            bool ok = false;

            // Find(id) may load just this one row into an empty cache; an unknown id makes the
            // method return false.
            DataRow dataRow = Find(id);

            if (dataRow != null)
            {
                easySuiteConfigDAO_Handler configDAO_Handler = new easySuiteConfigDAO_Handler();

                // Each SetField runs only while the previous one succeeded. A failure stops the
                // chain with the earlier fields already changed, and the timestamp is written only
                // when all four succeed.
                ok = configDAO_Handler.SetField(currentDataTable, dataRow, FIELD_ASSOCIATIONPARENTMODULEID, parentmoduleid);
                if (ok)
                {
                    ok = configDAO_Handler.SetField(currentDataTable, dataRow, FIELD_ASSOCIATIONPARENTMODULEITEMID, parentmoduleitemid);
                }
                if (ok)
                {
                    ok = configDAO_Handler.SetField(currentDataTable, dataRow, FIELD_ASSOCIATIONCHILDMODULEID, childmoduleid);
                }
                if (ok)
                {
                    ok = configDAO_Handler.SetField(currentDataTable, dataRow, FIELD_ASSOCIATIONCHILDMODULEITEMID, childmoduleitemid);
                }
                if (ok)
                {
                    ok = configDAO_Handler.SetField(currentDataTable, dataRow, FIELD_ASSOCIATIONLASTUPDATED, DateTime.Now);
                }

                configDAO_Handler = null;
            }

            return ok;
        }

        #endregion

        #region Remove

        public bool Remove(DataTable dataTable, int id)
        {
            bool ok = false;

            currentDataTable = dataTable;

            ok = Remove(id);

            return ok;
        }

        public bool Remove(int id)
        {
            bool ok = false;

            // Removal is a soft delete: the row stays in the table and only its deleted flag is
            // set, so Find(true) still returns it.
            DataRow dataRow = Find(id);

            if (dataRow != null)
            {
                easySuiteConfigDAO_Handler configDAO_Handler = new easySuiteConfigDAO_Handler();

                ok = configDAO_Handler.SetField(currentDataTable, dataRow, FIELD_ASSOCIATIONISDELETED, true);

                configDAO_Handler = null;
            }

            return ok;
        }

        #endregion

        #region Get Next ID

        public int GetNextID()
        {
            // Seeding happens only while nextID is 0. The full load inside uses a new Associations
            // instance, so this instance's cache is not replaced. Example: a cached highest ID of
            // 12 and a stored highest of 15 seed the counter with 15.
            if (nextID == 0)
            {
                easySuiteConfigDAO_Handler configDAO_Handler = new easySuiteConfigDAO_Handler();

                if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
                {
                    currentDataTable = Load();
                }

                // The highest ID is taken from the cached table and from all the stored links, so a
                // cache narrowed by an earlier Load(id) or filtered load (one item's links) still
                // seeds above the IDs the other items' links hold.
                nextID = Math.Max(configDAO_Handler.GetCurrentHighestID(currentDataTable, FIELD_ASSOCIATIONID),
                    configDAO_Handler.GetCurrentHighestID(new Associations().Load(), FIELD_ASSOCIATIONID));

                configDAO_Handler = null;
            }

            UserAssociations userAssociations = new UserAssociations();
            // Every call passes the current value through UserAssociations.GetNextID and keeps
            // what it returns. The counter therefore lives on this instance, and a new instance
            // seeds again.
            nextID = userAssociations.GetNextID(nextID);
            userAssociations = null;

            return nextID;
        }

        #endregion

        #region Other Methods

        /// <summary>
        /// Looks the name up through a new Modules instance and returns 0 when no row matches. The
        /// ID is read back through its string form and converted to an int.
        /// </summary>
        private int getModuleID(string moduleName)
        {
            int result = 0;

            Modules modules = new Modules();
            DataRow dataRow = modules.Find(moduleName);
            
            if (dataRow != null)
            {
                result = System.Convert.ToInt32(dataRow[modules.FIELD_MODULEID].ToString());
            }
            modules = null;

            return result;
        }

        #endregion
    }
}
