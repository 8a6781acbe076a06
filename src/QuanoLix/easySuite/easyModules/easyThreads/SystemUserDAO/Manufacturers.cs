/*
 * Loads manufacturer rows through stored procedures, merges them with user data via
 * UserManufacturers, and keeps the result in the public currentDataTable for later finds, adds,
 * changes, removals and saves. Each load fetches a system table through
 * easyThreadsSystemUserDAO_Handler, passes it to the matching UserManufacturers.Load overload,
 * renames it to TABLE_NAME and calls AcceptChanges. Finds, adds, changes and removes all work on
 * currentDataTable; each of them, directly or through Find, loads the table first when it is null
 * or has neither columns nor rows. Edits stay in memory until Save hands currentDataTable to
 * UserManufacturers.Save.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
    public class Manufacturers
    {
        #region "Constants"

        public readonly string TABLE_NAME                   = "MANUFACTURER";
        public readonly string PLURAL_TABLE_NAME            = "MANUFACTURERS";
        public readonly string FIELD_MANUFACTURERID         = "MANUFACTURERID";
        public readonly string FIELD_MANUFACTURERNAME       = "MANUFACTURERNAME";
        public readonly string FIELD_MANUFACTURERDESCRIPTION = "MANUFACTURERDESCRIPTION";
        public readonly string FIELD_MANUFACTURERWEBSITEURL = "MANUFACTURERWEBSITEURL";
        public readonly string FIELD_MANUFACTURERISDELETED  = "MANUFACTURERISDELETED";
        public readonly string FIELD_MODULEID               = "MODULEID";

        public readonly string SP_SELECT        = "MANUFACTURER_SELECT";
        public readonly string SP_SELECT_ALL    = "MANUFACTURER_SELECT_ALL";
        public readonly string SP_SELECT_BYNAME = "MANUFACTURER_SELECT_BYNAME";
        public readonly string SP_SELECT_BYISDELETED = "MANUFACTURER_SELECT_BYISDELETED";
        public readonly string SP_SELECT_BYMODULE = "MANUFACTURER_SELECT_BYMODULE";

        /// <summary>
        /// MANUFACTURERID_INDEX, which is 0, is the array slot every parameterized load uses for
        /// its single OleDbParameter, including the name, deleted-flag and module loads.
        /// </summary>
        public readonly int MANUFACTURERID_INDEX = 0;
        public readonly int MANUFACTURERNAME_INDEX = 1;
        public readonly int MANUFACTURERDESCRIPTION_INDEX = 2;
        public readonly int MANUFACTURERWEBSITEURL_INDEX = 3;
        public readonly int MANUFACTURERISDELETED_INDEX = 4;
        public readonly int MODULEID_INDEX              = 5;

        public readonly string MANUFACTURERID_PARAMETERNAME = "@ManufacturerID";
        public readonly string MANUFACTURERNAME_PARAMETERNAME = "@ManufacturerName";
        public readonly string MANUFACTURERDESCRIPTION_PARAMETERNAME = "@ManufacturerDescription";
        public readonly string MANUFACTURERWEBSITEURL_PARAMETERNAME = "@ManufacturerWebsiteUrl";
        public readonly string MANUFACTURERISDELETED_PARAMETERNAME = "@ManufacturerIsDeleted";
        public readonly string MODULEID_PARAMETERNAME              = "@ModuleID";

        #endregion

        #region "Enums"
        #endregion

        #region "Variables"

        /// <summary>
        /// Zero means no ID has been seeded yet; GetNextID stores each ID it hands out here so
        /// later calls start from it.
        /// </summary>
        private int nextID = 0;
        /// <summary>
        /// State shared by every method: loads replace it, the overloads that take a DataTable
        /// overwrite it before delegating, and Save writes it out.
        /// </summary>
        public DataTable currentDataTable;

        #endregion

        #region "Properties"
        #endregion

        #region "Constructors"

        public Manufacturers()
        {
        }
        /// <summary>
        /// Pretty much never use this unless you have a reason to do so.  It exists for attaching the controller to a previously loaded table
        /// </summary>
        /// <param name="currentdatatable"></param>
        public Manufacturers(DataTable currentdatatable)
        {
            // No load or AcceptChanges runs here, so the attached table keeps whatever row states
            // it already had.
            currentDataTable = currentdatatable;
        }

        #endregion

        #region "Loads"
        /// <summary>
        /// Fetches all rows with SP_SELECT_ALL and no parameters; when the handler returns null,
        /// currentDataTable is left as it was and null is returned.
        /// </summary>
        public DataTable Load()
        {
            easyThreadsSystemUserDAO_Handler systemthreadhandler = new easyThreadsSystemUserDAO_Handler();
            DataTable currentdatatable = systemthreadhandler.GetSystemDataTable(this.SP_SELECT_ALL, null, TABLE_NAME);

            // edit it to combine with the users stuff

            if (currentdatatable != null)
            {
                UserManufacturers loaduser = new UserManufacturers();
                // UserManufacturers.Load may return a different table, so the name is set and the
                // field is assigned from its result, not from the fetched table.
                currentdatatable = loaduser.Load(currentdatatable);
                currentdatatable.TableName = TABLE_NAME;
                currentDataTable = currentdatatable;
                // AcceptChanges marks every merged row Unchanged, so only edits made after the
                // load show up as pending changes for Save.
                currentDataTable.AcceptChanges();
                loaduser = null;
            }

            systemthreadhandler = null;
            return currentdatatable;
        }
        public DataTable Load(int id)
        {
            easyThreadsSystemUserDAO_Handler systemthreadhandler = new easyThreadsSystemUserDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter OID = new OleDbParameter(this.MANUFACTURERID_PARAMETERNAME, id);
            parameters[this.MANUFACTURERID_INDEX] = OID;
            // The single parameter is the ID, passed to SP_SELECT; the merge step then gets the
            // same id.
            DataTable currentdatatable = systemthreadhandler.GetSystemDataTable(this.SP_SELECT, parameters, TABLE_NAME);


            if (currentdatatable != null)
            {
                UserManufacturers loaduser = new UserManufacturers();
                currentdatatable = loaduser.Load(currentdatatable, id);
                currentdatatable.TableName = TABLE_NAME;
                currentDataTable = currentdatatable;
                currentDataTable.AcceptChanges();
                loaduser = null;
            }

            systemthreadhandler = null;
            return currentdatatable;
        }
        public DataTable Load(string name)
        {
            easyThreadsSystemUserDAO_Handler systemthreadhandler = new easyThreadsSystemUserDAO_Handler();
            CommonFormatFunctions formatfunctions = new CommonFormatFunctions();
            OleDbParameter[] parameters = new OleDbParameter[1];
            // The stored procedure receives the name after FormatStringForSave, while the merge
            // call below receives the raw name.
            OleDbParameter OID = new OleDbParameter(this.MANUFACTURERNAME_PARAMETERNAME, formatfunctions.FormatStringForSave(name));
            parameters[this.MANUFACTURERID_INDEX] = OID;
            DataTable currentdatatable = systemthreadhandler.GetSystemDataTable(this.SP_SELECT_BYNAME, parameters, TABLE_NAME);


            if (currentdatatable != null)
            {
                // This overload merges through UserManufacturers, like the other loads.
                UserManufacturers loaduser = new UserManufacturers();
                currentdatatable = loaduser.Load(currentdatatable, name);
                currentdatatable.TableName = TABLE_NAME;
                currentDataTable = currentdatatable;
                currentDataTable.AcceptChanges();
                loaduser = null;
            }

            systemthreadhandler = null;
            formatfunctions = null;
            return currentdatatable;

        }
        public DataTable Load(bool isDeleted)
        {
            easyThreadsSystemUserDAO_Handler systemthreadhandler = new easyThreadsSystemUserDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            // The flag goes straight into the parameter as a bool, and the same flag is passed on
            // to the merge step.
            OleDbParameter OID = new OleDbParameter(this.MANUFACTURERISDELETED_PARAMETERNAME, isDeleted);
            parameters[this.MANUFACTURERID_INDEX] = OID;
            DataTable currentdatatable = systemthreadhandler.GetSystemDataTable(this.SP_SELECT_BYISDELETED, parameters, TABLE_NAME);


            if (currentdatatable != null)
            {
                UserManufacturers loaduser = new UserManufacturers();
                currentdatatable = loaduser.Load(currentdatatable, isDeleted);
                currentdatatable.TableName = TABLE_NAME;
                currentDataTable = currentdatatable;
                currentDataTable.AcceptChanges();
                loaduser = null;
            }

            systemthreadhandler = null;
            return currentdatatable;
        }
        public DataTable LoadByModule(int moduleid)
        {
            easyThreadsSystemUserDAO_Handler systemthreadhandler = new easyThreadsSystemUserDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter OID = new OleDbParameter(this.MODULEID_PARAMETERNAME, moduleid);
            parameters[this.MANUFACTURERID_INDEX] = OID;
            // Uses SP_SELECT_BYMODULE with the module ID, then merges through
            // UserManufacturers.LoadByModule rather than Load.
            DataTable currentdatatable = systemthreadhandler.GetSystemDataTable(this.SP_SELECT_BYMODULE, parameters, TABLE_NAME);


            if (currentdatatable != null)
            {
                UserManufacturers loaduser = new UserManufacturers();
                currentdatatable = loaduser.LoadByModule(currentdatatable, moduleid);
                currentdatatable.TableName = TABLE_NAME;
                currentDataTable = currentdatatable;
                currentDataTable.AcceptChanges();
                loaduser = null;
            }

            systemthreadhandler = null;
            return currentdatatable;
        }
        #endregion

        #region "Saves"
        public bool Save()
        {
            bool retval = false;
            UserManufacturers saveuser = new UserManufacturers();
            // Save writes nothing itself; the result is whatever UserManufacturers.Save reports
            // for currentDataTable, including any unsaved adds, changes and removals.
            retval = saveuser.Save(currentDataTable);
            return retval;
        }
        public bool Save(DataTable dataTable)
        {
            bool retval = false;
            // The given table replaces currentDataTable for this and every later call on the
            // instance.
            currentDataTable = dataTable;
            retval = Save();
            return retval;
        }


        #endregion

        #region "Finds"
        // I want the individual row of the currentDataTable or dataTable.
        public DataRow Find(DataTable dataTable, int id)
        {
            currentDataTable = dataTable;
            DataRow retval = Find(id);

            return retval;
        }
        public DataRow Find(int id)
        {
            DataRow retval = null;

            // A null table, or one with no columns and no rows, triggers Load(id), so
            // currentDataTable then holds only the rows that load returned for that ID.
            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = this.Load(id);
            }

            if (currentDataTable.Columns.Contains(FIELD_MANUFACTURERID))
            {
                // Convert makes the match work whatever the column's stored type; for id 7 the
                // filter reads "Convert(MANUFACTURERID, 'System.Int32') = 7".
                DataRow[] foundrows = currentDataTable.Select("Convert("+FIELD_MANUFACTURERID+", 'System.Int32') = " + id);
                if (foundrows.Length > 0)
                {
                    // When several rows share the ID, the first one Select returns is used; with
                    // no match, or no ID column, null is returned.
                    retval = foundrows[0];  // take the first one
                }
            }
            return retval;
        }

        public DataRow Find(DataTable dataTable, string name)
        {
            currentDataTable = dataTable;
            DataRow retval = Find(name);

            return retval;
        }
        public DataRow Find(string name)
        {
            DataRow retval = null;
            CommonFormatFunctions formatfunctions = new CommonFormatFunctions();
            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                // Unlike Find(int), an empty table here is filled with all manufacturers, not a
                // single match.
                currentDataTable = this.Load();
            }
            easyThreadsSystemUserDAO_Handler systemhandler = new easyThreadsSystemUserDAO_Handler();
            // The name match itself is done by the handler against the MANUFACTURERNAME column.
            retval = systemhandler.Find(currentDataTable, name, this.FIELD_MANUFACTURERNAME);
            systemhandler = null;

            return retval;
        }

        public DataRow[] Find(DataTable dataTable, bool isDeleted)
        {
            currentDataTable = dataTable;
            DataRow[] retval = Find(isDeleted);

            return retval;
        }

        public DataRow[] Find(bool isDeleted)
        {
            DataRow[] retval = null;
            string findwhere = String.Empty;

            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = this.Load();
            }
            if (currentDataTable.Columns.Contains(FIELD_MANUFACTURERISDELETED))
            {
                // For true the filter reads "Convert(MANUFACTURERISDELETED, 'System.Boolean') =
                // True"; without that column the method returns null rather than an empty array.
                findwhere = "Convert(" + FIELD_MANUFACTURERISDELETED + ", 'System.Boolean') = " + isDeleted;
                retval = currentDataTable.Select(findwhere);
            }
            return retval;
        }

        #endregion

        #region "Adds"

        public bool Add(DataTable dataTable, string name, string websiteurl, string description)
        {
            bool retval = false;
            currentDataTable = dataTable;
            retval = Add(name, websiteurl, description);
            return retval;
        }
        public bool Add(string name, string websiteurl, string description)
        {
            bool retval = false;
            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = this.Load();
            }
            // The new row takes the schema of currentDataTable, so the loaded table must carry
            // every column assigned below.
            DataRow dr = currentDataTable.NewRow();

            // The ID comes from GetNextID, which seeds itself from the highest ID in
            // currentDataTable on first use.
            dr[FIELD_MANUFACTURERID]         = this.GetNextID();
            dr[FIELD_MANUFACTURERNAME]       = name;
            dr[FIELD_MANUFACTURERWEBSITEURL] = websiteurl;
            dr[FIELD_MANUFACTURERDESCRIPTION] = description;

            dr[FIELD_MANUFACTURERISDELETED]  = false;
            dr[FIELD_MANUFACTURERISDELETED]  = false;
            try
            {
                // The row exists only in memory until Save; any exception from Rows.Add leaves the
                // table unchanged and makes the method return false.
                currentDataTable.Rows.Add(dr);
                retval = true;
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                string stacktrace = ex.StackTrace;
                retval = false;
            }
            return retval;
        }

        #endregion

        #region "Changes"
        public bool Change(DataTable dataTable, int id, string name, string websiteurl, string description)
        {
            bool retval = false;
            currentDataTable = dataTable;
            retval = Change(id, name, websiteurl,description);
            return retval;
        }
        public bool Change(int id, string name, string websiteurl, string description)
        {
            bool retval = false;
            // Find(id) may load the table when it is empty; no matching row returns false without
            // touching anything.
            DataRow dr = Find(id);
            if (dr != null)
            {
                easyThreadsSystemUserDAO_Handler sh = new easyThreadsSystemUserDAO_Handler();
                // The three fields are set in order and the chain stops at the first false, so
                // fields already set stay changed.
                retval = sh.SetField(currentDataTable, dr, FIELD_MANUFACTURERNAME, name);
                if (retval)
                {
                    retval = sh.SetField(currentDataTable, dr, FIELD_MANUFACTURERWEBSITEURL, websiteurl);
                }
                if (retval)
                {
                    retval = sh.SetField(currentDataTable, dr, FIELD_MANUFACTURERDESCRIPTION, description);
                }
                sh = null;
            }
            return retval;
        }
        #endregion

        #region "Removes"
        public bool Remove(DataTable dataTable, int id)
        {
            bool retval = false;
            currentDataTable = dataTable;
            retval = Remove(id);
            return retval;
        }
        public bool Remove(int id)
        {
            bool retval = false;
            DataRow dr = Find(id);
            if (dr != null)
            {
                easyThreadsSystemUserDAO_Handler sh = new easyThreadsSystemUserDAO_Handler();
                // Removal only sets the deleted flag through the handler; the row stays in
                // currentDataTable and still matches Find.
                retval = sh.SetField(currentDataTable, dr, FIELD_MANUFACTURERISDELETED, true);
                sh = null;
            }
            return retval;
        }
        public bool Remove(DataTable dataTable, string name)
        {
            bool retval = false;
            currentDataTable = dataTable;
            retval = Remove(name);
            return retval;
        }
        public bool Remove(string name)
        {
            bool retval = false;
            // Finds by name, loading all rows first when the table is empty, then sets the same
            // deleted flag as Remove(int).
            DataRow dr = Find(name);
            if (dr != null)
            {
                easyThreadsSystemUserDAO_Handler sh = new easyThreadsSystemUserDAO_Handler();
                retval = sh.SetField(currentDataTable, dr, FIELD_MANUFACTURERISDELETED, true);
                sh = null;
            }
            return retval;
        }
        #endregion

        #region "Functions"

        /// <summary>
        /// The highest ID is looked up only while nextID is zero; after that, each call passes the
        /// stored value to UserManufacturers.GetNextID and keeps its result, so repeated Adds build
        /// on the previous ID without rereading the table.
        /// </summary>
        public int GetNextID()
        {
            if (nextID == 0)
            {
                easyThreadsSystemUserDAO_Handler sh = new easyThreadsSystemUserDAO_Handler();
                nextID = sh.GetCurrentHighestID(currentDataTable, FIELD_MANUFACTURERID);
                sh = null;
            }
            UserManufacturers loaduser = new UserManufacturers();
            nextID = loaduser.GetNextID(nextID);
            loaduser = null;
            return nextID;
        }
        #endregion
    }
}
