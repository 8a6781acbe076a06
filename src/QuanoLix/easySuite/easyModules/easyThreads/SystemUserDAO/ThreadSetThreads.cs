/*
 * Keeps an in-memory DataTable of thread-set thread rows and edits it for callers. Rows come from
 * the three Load methods, which fetch through easyThreadsSystemUserDAO_Handler by stored-procedure
 * name, pass the result through UserThreadSetThreads, store it in currentDataTable and then fill
 * lookup columns via SetForeignKeys. The Find, Add, Change and Remove methods all work on
 * currentDataTable; the overloads that take a DataTable first replace it, and the others load it
 * themselves when it is null or blank. Both Remove methods only flag a row as deleted, and Save
 * hands the whole table to UserThreadSetThreads.Save.
 */
namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
    public class ThreadSetThreads
    {
        /// <summary>
        /// Shared working table: every successful Load sets it, and every overload that takes a
        /// DataTable replaces it with the caller's table by reference, so later edits on this
        /// instance change that same table unless a blank table triggers a reload. Find, Add,
        /// Change, Remove, Save and GetNextID all read or write through it.
        /// </summary>
        public System.Data.DataTable currentDataTable;

        /// <summary>
        /// Set as the TableName of every table a Load method keeps, and passed to the handler as
        /// the table name for the query.
        /// </summary>
        public readonly string TABLE_NAME = "THREADSETTHREAD";
        public readonly string PLURAL_TABLE_NAME = "THREADSETTHREADS";

        public readonly string THREADSET_TABLE_NAME = "THREADSET";
        public readonly string BRAND_TABLE_NAME = "BRAND";
        public readonly string THREAD_TABLE_NAME = "THREAD";
        public readonly string CATEGORYITEM_TABLE_NAME = "CATEGORYITEM";

        /// <summary>
        /// Column names. The THREADSETTHREAD-prefixed ones are the row's own fields; display
        /// columns such as BRANDDISPLAYNAME, THREADSWATCH, THREADNAME and COLORFAMILYDISPLAYNAME
        /// are filled from the brand, thread and category lookups, by SetForeignKeys after a load
        /// and directly by Add.
        /// </summary>
        public readonly string FIELD_THREADSETTHREADID = "THREADSETTHREADID";
        public readonly string FIELD_THREADSETTHREADTHREADSETID = "THREADSETTHREADTHREADSETID";
        public readonly string FIELD_THREADSETNAME = "THREADSETNAME";
        public readonly string FIELD_THREADSETTHREADBRANDID = "THREADSETTHREADBRANDID";
        public readonly string FIELD_BRANDDISPLAYNAME = "BRANDDISPLAYNAME";
        public readonly string FIELD_THREADSETTHREADTHREADID = "THREADSETTHREADTHREADID";
        public readonly string FIELD_THREADSWATCH = "THREADSWATCH";
        public readonly string FIELD_THREADCOLOR = "THREADCOLOR";
        public readonly string FIELD_THREADNAME = "THREADNAME";
        /// <summary>
        /// Its value drops the THREAD prefix; it is the key column the colour-family lookup in
        /// SetForeignKeys reads.
        /// </summary>
        public readonly string FIELD_THREADCOLORFAMILYID = "COLORFAMILYID";
        public readonly string FIELD_COLORFAMILYDISPLAYNAME = "COLORFAMILYDISPLAYNAME";
        public readonly string FIELD_THREADSETTHREADAMOUNT = "THREADSETTHREADAMOUNT";
        public readonly string FIELD_THREADSETTHREADLOCATION = "THREADSETTHREADLOCATION";
        public readonly string FIELD_THREADSETTHREADISDELETED = "THREADSETTHREADISDELETED";
        public readonly string FIELD_ISINTHREADSET = "ISINTHREADSET";
        public readonly string FIELD_ISININVENTORY = "ISININVENTORY";
        public readonly string FIELD_THREADSETAMOUNT = "THREADSETAMOUNT";
        public readonly string FIELD_THREADSETLOCATION = "THREADSETLOCATION";
        public readonly string FIELD_THREADSETNOTES = "THREADSETNOTES";
        public readonly string FIELD_THREADSETID = "THREADSETID";
        public readonly string FIELD_BRANDID = "BRANDID";
        public readonly string FIELD_THREADID = "THREADID";
        public readonly string FIELD_CATEGORYITEMID = "CATEGORYITEMID";
        public readonly string FIELD_CATEGORYITEMNAME = "CATEGORYITEMNAME";

        /// <summary>
        /// Stored-procedure names given to GetSystemDataTable: all rows, one row by id, and all
        /// rows of one thread set.
        /// </summary>
        public readonly string SP_SELECT = "THREADSETTHREAD_SELECT";
        public readonly string SP_SELECT_ALL = "THREADSETTHREAD_SELECT_ALL";
        public readonly string SP_SELECT_BYTHREADSET = "THREADSETTHREAD_SELECT_BYTHREADSET";

        /// <summary>
        /// Positions in the OleDb parameter array. The loaders build a one-element array and put
        /// their single parameter at THREADSETTHREADID_INDEX, which is 0.
        /// </summary>
        public readonly int THREADSETTHREADID_INDEX = 0;
        public readonly int THREADSETTHREADTHREADSETID_INDEX = 1;
        public readonly int THREADSETTHREADBRANDID_INDEX = 2;
        public readonly int THREADSETTHREADTHREADID_INDEX = 3;
        public readonly int THREADSETTHREADAMOUNT_INDEX = 4;
        public readonly int THREADSETTHREADLOCATION_INDEX = 5;
        public readonly int THREADSETTHREADISDELETED_INDEX = 6;

        /// <summary>
        /// Names for the OleDb parameters: Load(int) uses the row-id name and LoadByThreadSet the
        /// thread-set name.
        /// </summary>
        public readonly string THREADSETTHREADID_PARAMETERNAME = "@ThreadSetThreadID";
        public readonly string THREADSETTHREADTHREADSETID_PARAMETERNAME = "@ThreadSetThreadThreadSetID";
        public readonly string THREADSETTHREADBRANDID_PARAMETERNAME = "@ThreadSetThreadBrandID";
        public readonly string THREADSETTHREADTHREADID_PARAMETERNAME = "@ThreadSetThreadThreadID";
        public readonly string THREADSETTHREADAMOUNT_PARAMETERNAME = "@ThreadSetThreadAmount";
        public readonly string THREADSETTHREADLOCATION_PARAMETERNAME = "@ThreadSetThreadLocation";
        public readonly string THREADSETTHREADISDELETED_PARAMETERNAME = "@ThreadSetThreadIsDeleted";

        /// <summary>
        /// Last id handed out by GetNextID; 0 means it has not yet been seeded from the table. It
        /// lives per instance, so a new ThreadSetThreads seeds again from whatever table it holds.
        /// </summary>
        private int nextID = 0;

        public ThreadSetThreads()
        {
        }

        /// <summary>
        /// Fetches every row with SP_SELECT_ALL and no parameters. When the handler returns null,
        /// currentDataTable keeps its earlier value, SetForeignKeys still runs on it, and the null
        /// is returned to the caller.
        /// </summary>
        public System.Data.DataTable Load()
        {
            easyThreadsSystemUserDAO_Handler systemUserDAO = new easyThreadsSystemUserDAO_Handler();

            System.Data.DataTable dataTable = systemUserDAO.GetSystemDataTable(this.SP_SELECT_ALL, null, this.TABLE_NAME);

            if (dataTable != null)
            {
                UserThreadSetThreads userThreadSetThreads = new UserThreadSetThreads();
                // The table returned by UserThreadSetThreads.Load replaces the fetched one, so
                // callers get its result rather than the raw query table.
                dataTable = userThreadSetThreads.Load(dataTable);

                dataTable.TableName = this.TABLE_NAME;
                this.currentDataTable = dataTable;
                // AcceptChanges marks every row Unchanged, so only edits made afterwards by Add,
                // Change and Remove show up as Added or Modified in the row state.
                this.currentDataTable.AcceptChanges();

                userThreadSetThreads = null;
            }

            this.SetForeignKeys();

            systemUserDAO = null;
            return dataTable;
        }

        /// <summary>
        /// Same flow as Load() but fetches a single id with SP_SELECT, so currentDataTable
        /// afterwards holds only what that query and UserThreadSetThreads.Load(dataTable, id)
        /// return.
        /// </summary>
        public System.Data.DataTable Load(int id)
        {
            easyThreadsSystemUserDAO_Handler systemUserDAO = new easyThreadsSystemUserDAO_Handler();

            System.Data.OleDb.OleDbParameter[] parameter = new System.Data.OleDb.OleDbParameter[1];

            System.Data.OleDb.OleDbParameter id_Param = new System.Data.OleDb.OleDbParameter(this.THREADSETTHREADID_PARAMETERNAME, id);

            // The array has one slot, and THREADSETTHREADID_INDEX is 0, so the id parameter fills
            // it.
            parameter[this.THREADSETTHREADID_INDEX] = id_Param;

            System.Data.DataTable dataTable = systemUserDAO.GetSystemDataTable(this.SP_SELECT, parameter, this.TABLE_NAME);

            if (dataTable != null)
            {
                UserThreadSetThreads userThreadSetThreads = new UserThreadSetThreads();
                dataTable = userThreadSetThreads.Load(dataTable, id);

                dataTable.TableName = this.TABLE_NAME;
                this.currentDataTable = dataTable;
                this.currentDataTable.AcceptChanges();

                userThreadSetThreads = null;
            }

            this.SetForeignKeys();

            systemUserDAO = null;
            return dataTable;
        }

        /// <summary>
        /// Loads the rows of one thread set with SP_SELECT_BYTHREADSET; the result becomes
        /// currentDataTable, so later Find calls search only that set.
        /// </summary>
        public System.Data.DataTable LoadByThreadSet(int threadsetid)
        {
            easyThreadsSystemUserDAO_Handler systemUserDAO = new easyThreadsSystemUserDAO_Handler();

            System.Data.OleDb.OleDbParameter[] parameter = new System.Data.OleDb.OleDbParameter[1];

            System.Data.OleDb.OleDbParameter id_Param = new System.Data.OleDb.OleDbParameter(this.THREADSETTHREADTHREADSETID_PARAMETERNAME, threadsetid);

            // Index 0 is reused because the array holds just this one thread-set parameter.
            parameter[this.THREADSETTHREADID_INDEX] = id_Param;

            System.Data.DataTable dataTable = systemUserDAO.GetSystemDataTable(this.SP_SELECT_BYTHREADSET, parameter, this.TABLE_NAME);

            if (dataTable != null)
            {
                UserThreadSetThreads userThreadSetThreads = new UserThreadSetThreads();
                dataTable = userThreadSetThreads.LoadByThreadSet(dataTable, threadsetid);

                dataTable.TableName = this.TABLE_NAME;
                this.currentDataTable = dataTable;
                this.currentDataTable.AcceptChanges();

                userThreadSetThreads = null;
            }

            this.SetForeignKeys();

            systemUserDAO = null;
            return dataTable;
        }

        /// <summary>
        /// Fills the display columns of currentDataTable from the brand, thread, inventory and
        /// colour-family lookups, keyed by the brand-id, thread-id and colour-family-id columns.
        /// </summary>
        public void SetForeignKeys()
        {
            easyThreadsSystemUserDAO_Handler systemUserDAO = new easyThreadsSystemUserDAO_Handler();

            systemUserDAO.SetForeignKeys_Brand(this.currentDataTable, this.FIELD_THREADSETTHREADBRANDID, this.FIELD_BRANDDISPLAYNAME);
            systemUserDAO.SetForeignKeys_Thread(this.currentDataTable, this.FIELD_THREADSETTHREADTHREADID, this.FIELD_THREADSWATCH, this.FIELD_THREADCOLOR, this.FIELD_THREADNAME, this.FIELD_THREADCOLORFAMILYID);
            systemUserDAO.SetForeignKeys_Inventory(this.currentDataTable, this.FIELD_THREADSETTHREADTHREADID, this.FIELD_ISININVENTORY, this.FIELD_THREADSETAMOUNT, this.FIELD_THREADSETLOCATION, this.FIELD_THREADSETNOTES);
            // Keyed on FIELD_THREADCOLORFAMILYID, the same column name the thread lookup above is
            // handed, so this call stays after SetForeignKeys_Thread.
            systemUserDAO.SetForeignKeys_ColorFamily(this.currentDataTable, this.FIELD_THREADCOLORFAMILYID, this.FIELD_COLORFAMILYDISPLAYNAME);

            systemUserDAO = null;
        }

        /// <summary>
        /// Returns whatever UserThreadSetThreads.Save reports for currentDataTable; nothing is
        /// loaded first, so a Load or a table-taking overload must have set the table.
        /// </summary>
        public bool Save()
        {
            bool rc = false;

            UserThreadSetThreads userThreadSetThreads = new UserThreadSetThreads();

            rc = userThreadSetThreads.Save(this.currentDataTable);

            userThreadSetThreads = null;

            return rc;
        }

        public bool Save(System.Data.DataTable dataTable)
        {
            bool rc = false;
            // The caller's table becomes the shared one, so later calls on this instance keep
            // working on it.
            this.currentDataTable = dataTable;

            rc = this.Save();

            return rc;
        }

        public System.Data.DataRow Find(System.Data.DataTable dataTable, int id)
        {
            this.currentDataTable = dataTable;

            System.Data.DataRow dataRow = this.Find(id);

            return dataRow;
        }

        public System.Data.DataRow Find(int id)
        {
            System.Data.DataRow dataRow = null;
            System.Data.DataRow[] dataRows = null;

            // && binds tighter than ||, so this reloads when the table is null or has neither
            // columns nor rows; a table with columns but no rows is searched as it is. Only the
            // requested id is loaded, narrowing currentDataTable to that query's result.
            if (this.currentDataTable == null || this.currentDataTable.Columns.Count == 0 && this.currentDataTable.Rows.Count == 0)
            {
                this.currentDataTable = this.Load(id);
            }

            if (this.currentDataTable.Columns.Contains(this.FIELD_THREADSETTHREADID))
            {
                // Convert makes the match numeric whatever type the column holds; for id 7 the
                // filter reads Convert(THREADSETTHREADID, 'System.Int32') = 7. Only the first
                // match is kept.
                dataRows = this.currentDataTable.Select("Convert(" + this.FIELD_THREADSETTHREADID + ", 'System.Int32') = " + id);

                if (dataRows.Length > 0)
                {
                    dataRow = dataRows[0];
                }
            }

            // null when the id column is missing or no row matches; rows flagged as deleted are
            // found too.
            return dataRow;
        }

        public System.Data.DataRow[] Find(System.Data.DataTable dataTable, bool isDeleted)
        {
            this.currentDataTable = dataTable;

            System.Data.DataRow[] dataRows = this.Find(isDeleted);

            return dataRows;
        }

        /// <summary>
        /// Returns the rows whose deleted flag equals isDeleted, so false gives the live rows; the
        /// whole table is loaded first when it is blank.
        /// </summary>
        public System.Data.DataRow[] Find(bool isDeleted)
        {
            System.Data.DataRow[] dataRows = null;

            if (this.currentDataTable == null || this.currentDataTable.Columns.Count == 0 && this.currentDataTable.Rows.Count == 0)
            {
                this.currentDataTable = this.Load();
            }

            if (this.currentDataTable.Columns.Contains(this.FIELD_THREADSETTHREADISDELETED))
            {
                // isDeleted renders as True or False, which the DataTable expression syntax reads
                // as boolean literals, e.g. Convert(THREADSETTHREADISDELETED, 'System.Boolean') =
                // False.
                string filter = "Convert(" + this.FIELD_THREADSETTHREADISDELETED + ", 'System.Boolean') = " + isDeleted;

                dataRows = this.currentDataTable.Select(filter);
            }

            // null, not an empty array, when the deleted column is absent; an empty array when it
            // exists but nothing matches.
            return dataRows;
        }

        public System.Data.DataRow Find(System.Data.DataTable dataTable, int threadsetid, int threadid)
        {
            this.currentDataTable = dataTable;

            System.Data.DataRow dataRow = this.Find(threadsetid, threadid);

            return dataRow;
        }

        /// <summary>
        /// Matches one thread within one thread set, ignoring the deleted flag and the row id, and
        /// returns the first such row or null.
        /// </summary>
        public System.Data.DataRow Find(int threadsetid, int threadid)
        {
            System.Data.DataRow dataRow = null;
            System.Data.DataRow[] dataRows = null;

            if (this.currentDataTable == null || this.currentDataTable.Columns.Count == 0 && this.currentDataTable.Rows.Count == 0)
            {
                this.currentDataTable = this.Load();
            }

            // Only the thread-set column is checked here, but the filter also names the thread-id
            // column, so that column must exist too.
            if (this.currentDataTable.Columns.Contains(this.FIELD_THREADSETTHREADTHREADSETID))
            {
                // For thread set 3 and thread 12 the filter reads
                // Convert(THREADSETTHREADTHREADSETID, 'System.Int32') = 3 and
                // Convert(THREADSETTHREADTHREADID, 'System.Int32') = 12.
                dataRows = this.currentDataTable.Select("Convert(" + this.FIELD_THREADSETTHREADTHREADSETID + ", 'System.Int32') = " + threadsetid + " and Convert(" + this.FIELD_THREADSETTHREADTHREADID + ", 'System.Int32') = " + threadid);

                if (dataRows.Length > 0)
                {
                    dataRow = dataRows[0];
                }
            }

            return dataRow;
        }

        public bool Add(System.Data.DataTable dataTable, int threadsetid, int brandid, int threadid, string amount, string location)
        {
            bool rc = false;
            this.currentDataTable = dataTable;

            rc = this.Add(threadsetid, brandid, threadid, amount, location);

            return rc;
        }

        /// <summary>
        /// Builds and appends a row only when both the brand and the thread are found in their own
        /// tables; otherwise it returns false and adds nothing. It does not look for an existing
        /// row with the same thread set and thread.
        /// </summary>
        public bool Add(int threadsetid, int brandid, int threadid, string amount, string location)
        {
            bool rc = false;

            Brands brands = new Brands();
            Threads threads = new Threads();
            CategoryItems categoryItems = new CategoryItems();

            System.Data.DataRow brand = brands.Find(brandid);
            System.Data.DataRow thread = threads.Find(threadid);

            if (thread != null && brand != null)
            {
                // The thread's colour-family value must convert to an integer; the category item
                // it finds supplies the colour-family display name below, or an empty string when
                // none is found.
                System.Data.DataRow category = categoryItems.Find(System.Convert.ToInt32(thread[threads.FIELD_THREADCOLORFAMILYID].ToString()));

                // Loaded before GetNextID runs, because on its first call GetNextID seeds itself
                // from the highest id in currentDataTable.
                if (this.currentDataTable == null || (this.currentDataTable.Columns.Count == 0 && this.currentDataTable.Rows.Count == 0))
                {
                    this.currentDataTable = this.Load();
                }

                System.Data.DataRow dataRow = this.currentDataTable.NewRow();

                // New ids come from GetNextID, which counts on from the highest id seen in this
                // instance's table.
                dataRow[this.FIELD_THREADSETTHREADID] = this.GetNextID();
                dataRow[this.FIELD_THREADSETTHREADTHREADSETID] = threadsetid;
                dataRow[this.FIELD_THREADSETTHREADBRANDID] = brandid;
                dataRow[this.FIELD_BRANDDISPLAYNAME] = brand[brands.FIELD_BRANDDISPLAYNAME].ToString();
                dataRow[this.FIELD_THREADSETTHREADTHREADID] = threadid;
                dataRow[this.FIELD_THREADSWATCH] = thread[threads.FIELD_THREADSWATCH].ToString();
                dataRow[this.FIELD_THREADCOLOR] = thread[threads.FIELD_THREADCOLOR].ToString();
                dataRow[this.FIELD_THREADNAME] = thread[threads.FIELD_THREADNAME].ToString();
                dataRow[this.FIELD_COLORFAMILYDISPLAYNAME] = category != null ? category[categoryItems.FIELD_CATEGORYITEMNAME].ToString() : string.Empty;
                dataRow[this.FIELD_THREADSETTHREADAMOUNT] = amount;
                dataRow[this.FIELD_THREADSETTHREADLOCATION] = location;
                // Every new row starts live; Remove later sets this flag instead of deleting the
                // row.
                dataRow[this.FIELD_THREADSETTHREADISDELETED] = false;

                // Rows.Add can throw, for example on a constraint violation; the exception is
                // caught and shows up only as a false result.
                try
                {
                    this.currentDataTable.Rows.Add(dataRow);
                    rc = true;
                }
                catch (System.Exception exception)
                {
                    string message = exception.Message;
                    string trace = exception.StackTrace;
                    rc = false;
                }
            }

            brands = null;
            threads = null;
            categoryItems = null;

            return rc;
        }

        public bool Change(System.Data.DataTable dataTable, int id, int threadsetid, int brandid, int threadid, string amount, string location)
        {
            bool rc = false;
            this.currentDataTable = dataTable;

            rc = this.Change(id, threadsetid, brandid, threadid, amount, location);

            return rc;
        }

        /// <summary>
        /// Looks the row up by id (loading that id when the table is blank), then writes the five
        /// editable columns in order, stopping at the first SetField that returns false; earlier
        /// writes stay in place. Display columns such as BRANDDISPLAYNAME are not refreshed here.
        /// </summary>
        public bool Change(int id, int threadsetid, int brandid, int threadid, string amount, string location)
        {
            bool rc = false;

            System.Data.DataRow dataRow = this.Find(id);

            if (dataRow != null)
            {
                easyThreadsSystemUserDAO_Handler systemUserDAO = new easyThreadsSystemUserDAO_Handler();

                rc = systemUserDAO.SetField(this.currentDataTable, dataRow, this.FIELD_THREADSETTHREADTHREADSETID, threadsetid);

                if (rc)
                {
                    rc = systemUserDAO.SetField(this.currentDataTable, dataRow, this.FIELD_THREADSETTHREADBRANDID, brandid);
                }

                if (rc)
                {
                    rc = systemUserDAO.SetField(this.currentDataTable, dataRow, this.FIELD_THREADSETTHREADTHREADID, threadid);
                }

                if (rc)
                {
                    rc = systemUserDAO.SetField(this.currentDataTable, dataRow, this.FIELD_THREADSETTHREADAMOUNT, amount);
                }

                if (rc)
                {
                    rc = systemUserDAO.SetField(this.currentDataTable, dataRow, this.FIELD_THREADSETTHREADLOCATION, location);
                }

                systemUserDAO = null;
            }

            return rc;
        }

        public bool Remove(System.Data.DataTable dataTable, int id)
        {
            bool rc = false;
            this.currentDataTable = dataTable;

            rc = this.Remove(id);

            return rc;
        }

        /// <summary>
        /// Sets the deleted flag to true on the row with this id, leaving the row in the table so
        /// Find(false) filters it out; false when no row has that id.
        /// </summary>
        public bool Remove(int id)
        {
            bool rc = false;

            System.Data.DataRow dataRow = this.Find(id);

            if (dataRow != null)
            {
                easyThreadsSystemUserDAO_Handler systemUserDAO = new easyThreadsSystemUserDAO_Handler();

                rc = systemUserDAO.SetField(this.currentDataTable, dataRow, this.FIELD_THREADSETTHREADISDELETED, true);

                systemUserDAO = null;
            }

            return rc;
        }

        public bool Remove(System.Data.DataTable dataTable, int threadsetid, int id)
        {
            bool rc = false;
            this.currentDataTable = dataTable;

            rc = this.Remove(threadsetid, id);

            return rc;
        }

        /// <summary>
        /// Here id is passed on as the thread id, so the row is found by its thread-set and thread
        /// ids, not by its own row id, and the first match is flagged deleted.
        /// </summary>
        public bool Remove(int threadsetid, int id)
        {
            bool rc = false;

            System.Data.DataRow dataRow = this.Find(threadsetid, id);

            if (dataRow != null)
            {
                easyThreadsSystemUserDAO_Handler systemUserDAO = new easyThreadsSystemUserDAO_Handler();

                rc = systemUserDAO.SetField(this.currentDataTable, dataRow, this.FIELD_THREADSETTHREADISDELETED, true);

                systemUserDAO = null;
            }

            return rc;
        }

        /// <summary>
        /// On the first call (nextID 0) it seeds from the highest value in the id column of
        /// currentDataTable; then each call stores and returns what UserThreadSetThreads.GetNextID
        /// makes of the previous value. For two Adds on one instance, the second call starts from
        /// the id the first returned rather than rescanning the table.
        /// </summary>
        public int GetNextID()
        {
            if (this.nextID == 0)
            {
                easyThreadsSystemUserDAO_Handler systemUserDAO = new easyThreadsSystemUserDAO_Handler();
                this.nextID = systemUserDAO.GetCurrentHighestID(this.currentDataTable, this.FIELD_THREADSETTHREADID);
                systemUserDAO = null;
            }

            UserThreadSetThreads userThreadSetThreads = new UserThreadSetThreads();
            this.nextID = userThreadSetThreads.GetNextID(this.nextID);
            userThreadSetThreads = null;

            return this.nextID;
        }
    }
}
