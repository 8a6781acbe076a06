/*
 * Moves wish list project rows between a caller's DataTable and a user data store, using stored
 * procedures run through evriTix_Handler. The Load methods fetch rows and either merge them into
 * the caller's table through LoadUserData or return the fetched table directly, keeping it in
 * currentDataTable. Save walks the changed rows and sends each one through SaveData, which picks
 * Create, Update or Delete by row state. Create and Update each call Exists first and hand off to
 * each other, so an Added row whose id is already stored is sent as an update, and a Modified row
 * with no stored match is inserted. Rows are matched throughout by FIELD_MYWISHLISTPROJECTID, and
 * GetNextID keeps the last id it returned in nextID between calls on the same instance.
 */
using System;
using System.Data;
using System.Data.OleDb;
using QuanoLix.easySuite.Controllers.CommonFunctions;
// evriTix_Handler is the module's data access handler under another name.
using evriTix_Handler = QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO.zalteRexSystemUserDAO_Handler;

namespace QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO
{
    /// <summary>
    /// Data access for wish list project rows. Each public load or save call builds its own
    /// evriTix_Handler, and the stored procedures named below do the work. Rows from the user
    /// store are compared with rows in the caller's table by FIELD_MYWISHLISTPROJECTID.
    /// </summary>
    public class UserMyWishListProjects
    {
        #region -- Constants --

        /// <summary>
        /// Set only by LoadByMyWishListList and LoadByMyWishListLists, and only when their query
        /// returns a table. It then holds that same table with its changes accepted. No other
        /// method reads or writes it.
        /// </summary>
        public DataTable currentDataTable;
        // Table
        public readonly string TABLE_NAME = "MYWISHLISTPROJECT";
        /// <summary>
        /// TABLE_NAME is the name passed to every GetUserDataTable call and the name given to
        /// tables returned by the list loaders.
        /// </summary>
        public readonly string PLURAL_TABLE_NAME = "MYWISHLISTPROJECTS";
        public readonly string MYWISHLISTPROJECT_TABLE_NAME = "MYWISHLISTPROJECT";
        public readonly string MYWISHLISTLIST_TABLE_NAME = "MYWISHLISTLIST";
        
        // Fields
        public readonly string FIELD_MYWISHLISTPROJECTID = "MYWISHLISTPROJECTID";
        public readonly string FIELD_MYWISHLISTPROJECTPROJECTID = "MYWISHLISTPROJECTPROJECTID";
        public readonly string FIELD_MYWISHLISTPROJECTAMOUNT = "MYWISHLISTPROJECTAMOUNT";
        public readonly string FIELD_MYWISHLISTPROJECTPROJECTSIZEID = "MYWISHLISTPROJECTSIZEID";
        public readonly string FIELD_MYWISHLISTPROJECTRATINGID = "MYWISHLISTPROJECTRATINGID";
        public readonly string FIELD_MYWISHLISTPROJECTDESCRIPTION = "MYWISHLISTPROJECTDESCRIPTION";
       
        public readonly string FIELD_MYWISHLISTPROJECTMYWISHLISTLISTID = "MYWISHLISTPROJECTMYWISHLISTLISTID";
        public readonly string FIELD_MYWISHLISTPROJECTLASTUPDATED = "MYWISHLISTPROJECTLASTUPDATED";
        public readonly string FIELD_MYWISHLISTPROJECTISDELETED = "MYWISHLISTPROJECTISDELETED";
        public readonly string FIELD_CHANGECODE = "ChangeCode";

        public readonly string FIELD_PROJECTID = "PROJECTID";
        public readonly string FIELD_PROJECTNAME = "PROJECTNAME";
        public readonly string FIELD_PROJECTSIZEID = "PROJECTSIZEID";
        public readonly string FIELD_PROJECTSIZENAME = "PROJECTSIZENAME";

        public readonly string FIELD_RATINGID = "RATINGID";
        public readonly string FIELD_RATINGNAME = "RATINGNAME";

        public readonly string FIELD_MYWISHLISTLISTID = "MYWISHLISTLISTID";
        public readonly string FIELD_MYWISHLISTLISTNAME = "MYWISHLISTLISTNAME";


        // Procs
        public readonly string SP_SELECT = "MYWISHLISTPROJECT_SELECT";
        public readonly string SP_SELECT_ALL = "MYWISHLISTPROJECT_SELECT_ALL";
        public readonly string SP_SELECT_TOP = "MYWISHLISTPROJECT_SELECT_TOP";
        public readonly string SP_SELECT_BYMYWISHLISTLIST = "MYWISHLISTPROJECT_SELECT_BYMYWISHLISTLIST";
        public readonly string SP_SELECT_BYMYWISHLISTLISTS = "MYWISHLISTPROJECT_SELECT_BYMYWISHLISTLISTS";
        public readonly string SP_SELECT_MAXID = "MYWISHLISTPROJECT_SELECT_MAXID";
        public readonly string SP_INSERT = "MYWISHLISTPROJECT_INSERT";
        public readonly string SP_UPDATE = "MYWISHLISTPROJECT_UPDATE";
        public readonly string SP_DELETE = "MYWISHLISTPROJECT_DELETE";
        public readonly string SP_DELETE_BYMYWISHLISTLIST = "MYWISHLISTPROJECT_DELETE_BYMYWISHLISTLIST";

        // Fields Index
        public readonly int MYWISHLISTPROJECTID_INDEX = 0;
        /// <summary>
        /// These positions are the slots in OleDbParameter arrays. Create fills slots 0 to 6 in
        /// this order. Single-parameter calls put their one parameter in MYWISHLISTPROJECTID_INDEX,
        /// which here just means slot 0.
        /// </summary>
        public readonly int MYWISHLISTPROJECTPROJECTID_INDEX = 1;
        public readonly int MYWISHLISTPROJECTAMOUNT_INDEX = 2;
        public readonly int MYWISHLISTPROJECTPROJECTSIZEID_INDEX = 3;

        public readonly int MYWISHLISTPROJECTRATINGID_INDEX = 4;
        public readonly int MYWISHLISTPROJECTMYWISHLISTLISTID_INDEX = 5;
        public readonly int MYWISHLISTPROJECTDESCRIPTION_INDEX = 6;
        public readonly int MYWISHLISTPROJECTLASTUPDATED_INDEX = 7;
        public readonly int MYWISHLISTPROJECTISDELETED_INDEX = 8;
        public readonly int MYWISHLISTPROJECTCHANGECODE_INDEX = 9;

        // Parameters
        public readonly string MYWISHLISTPROJECTID_PARAMETERNAME = "@MyWishListProjectID";
        public readonly string MYWISHLISTPROJECTPROJECTID_PARAMETERNAME = "@MyWishListProjectProjectID";
        public readonly string MYWISHLISTPROJECTAMOUNT_PARAMETERNAME = "@MyWishListProjectAmount";
        public readonly string MYWISHLISTPROJECTPROJECTSIZEID_PARAMETERNAME = "@MyWishListProjectProjectSizeID";
        public readonly string MYWISHLISTPROJECTRATINGID_PARAMETERNAME = "@MyWishListProjectRatingID";
        public readonly string MYWISHLISTPROJECTDESCRIPTION_PARAMETERNAME = "@MyWishListProjectDescription";
        public readonly string MYWISHLISTPROJECTMYWISHLISTLISTID_PARAMETERNAME = "@MyWishListProjectMyWishListListID";
        /// <summary>
        /// Carries a single string holding several list ids, passed as given by
        /// LoadByMyWishListLists. Nothing in this class splits or checks it.
        /// </summary>
        public readonly string MYWISHLISTPROJECTMYWISHLISTLISTIDS_PARAMETERNAME = "@MyWishListProjectMyWishListListIDS";

        public readonly string MYWISHLISTPROJECTLASTUPDATED_PARAMETERNAME = "@MyWishListProjectLastUpdated";
        public readonly string MYWISHLISTPROJECTISDELETED_PARAMETERNAME = "@MyWishListProjectIsDeleted";
        public readonly string MYWISHLISTPROJECTCHANGECODE_PARAMETERNAME = "@MyWishListProjectChangeCode";

        public readonly string CATEGORYITEMID_PARAMETERNAME = "@CategoryItemID";
        /// <summary>
        /// Used only by LoadTop to pass its row count to SP_SELECT_TOP.
        /// </summary>
        public readonly string NUMBEROFROWS_PARAMETERNAME = "@NumberOfRows";
        #endregion

        #region -- Properties --

        /// <summary>
        /// Last id returned by GetNextID on this instance. It starts at 0, and GetNextID(int)
        /// overwrites it with the caller's seed before asking the handler.
        /// </summary>
        private int nextID = 0;

        #endregion

        #region -- Constructor --

        /// <summary>
        /// No state is prepared here. Each method builds its own evriTix_Handler when it runs.
        /// </summary>
        public UserMyWishListProjects()
        {

        }
        #endregion

        #region -- Methods (Public) --

        // Loads the wish list project data table from the data store.
        public System.Data.DataTable Load(System.Data.DataTable systemDataTable)
        {
            // A new handler is made for each call, and no handler is kept on the instance.
            evriTix_Handler userDataAccessLayer = new evriTix_Handler();

            // Fetches every stored row, with no parameters, before the column check below, so the
            // query runs even when no merge follows.
            DataTable userDataTable = userDataAccessLayer.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            // A caller table without the id column is returned unchanged, because there is no key
            // to match stored rows against.
            if (systemDataTable.Columns.Contains(FIELD_MYWISHLISTPROJECTID))
            {
                // Both tables go to LoadUserData with the key column and the deleted-flag column
                // names. The table it returns replaces the caller's reference and is what this
                // method returns.
                systemDataTable = userDataAccessLayer.LoadUserData(systemDataTable, userDataTable, FIELD_MYWISHLISTPROJECTID, FIELD_MYWISHLISTPROJECTISDELETED);
            }

            userDataAccessLayer = null;
            userDataTable = null;

            return systemDataTable;
        }
        // Loads the wish list project data table from the data store.
        public System.Data.DataTable Load(System.Data.DataTable systemDataTable, int id)
        {
            evriTix_Handler userDataAccessLayer = new evriTix_Handler();

            // One parameter in slot 0 carries the id to SP_SELECT.
            OleDbParameter[] arrParms = new OleDbParameter[1];
            OleDbParameter dbParm = new OleDbParameter(MYWISHLISTPROJECTID_PARAMETERNAME, id);
            arrParms[MYWISHLISTPROJECTID_INDEX] = dbParm;

            DataTable userDataTable = userDataAccessLayer.GetUserDataTable(SP_SELECT, arrParms, TABLE_NAME);
            // Unlike the parameterless overload, this one skips the id-column check and also
            // passes id along to LoadUserData.
            systemDataTable = userDataAccessLayer.LoadUserData(systemDataTable, userDataTable, FIELD_MYWISHLISTPROJECTID, FIELD_MYWISHLISTPROJECTISDELETED, id);

            userDataAccessLayer = null;
            userDataTable = null;

            return systemDataTable;

        }
        public System.Data.DataTable LoadTop(System.Data.DataTable systemDataTable, int numberOfRows)
        {
            evriTix_Handler userDataAccessLayer = new evriTix_Handler();


            OleDbParameter[] arrParms = new OleDbParameter[1];
            OleDbParameter dbParm = new OleDbParameter(NUMBEROFROWS_PARAMETERNAME, numberOfRows);
            // The row-count parameter is the only one, so it takes slot 0, named by the id index
            // constant.
            arrParms[MYWISHLISTPROJECTID_INDEX] = dbParm;


            DataTable userDataTable = userDataAccessLayer.GetUserDataTable(SP_SELECT_TOP, arrParms, TABLE_NAME);

            systemDataTable = userDataAccessLayer.LoadUserData(systemDataTable, userDataTable, FIELD_MYWISHLISTPROJECTID, FIELD_MYWISHLISTPROJECTISDELETED);


            userDataAccessLayer = null;
            userDataTable = null;

            return systemDataTable;
        }
        /// <summary>
        /// Returns the fetched table itself rather than merging it into a caller's table. If the
        /// handler returns null, null is returned and currentDataTable keeps whatever it held
        /// before.
        /// </summary>
        public System.Data.DataTable LoadByMyWishListList(int wishListListID)
        {
            evriTix_Handler userDataAccessLayer = new evriTix_Handler();

            OleDbParameter[] arrParms = new OleDbParameter[1];
            OleDbParameter dbParm = new OleDbParameter(MYWISHLISTPROJECTMYWISHLISTLISTID_PARAMETERNAME, wishListListID);
            arrParms[MYWISHLISTPROJECTID_INDEX] = dbParm;

            DataTable userDataTable = userDataAccessLayer.GetUserDataTable(SP_SELECT_BYMYWISHLISTLIST, arrParms, TABLE_NAME);

            if (userDataTable != null)
            {
                // Renames the result to TABLE_NAME so it carries the same name as tables produced
                // by the other loaders.
                userDataTable.TableName = TABLE_NAME;
                currentDataTable = userDataTable;
                // AcceptChanges marks every row Unchanged, so passing this table straight to Save
                // sends nothing until its rows are edited.
                currentDataTable.AcceptChanges();
            }

            userDataAccessLayer = null;

            return userDataTable;

        }
        /// <summary>
        /// Same flow as LoadByMyWishListList, but one string of list ids goes to
        /// SP_SELECT_BYMYWISHLISTLISTS in a single parameter.
        /// </summary>
        public System.Data.DataTable LoadByMyWishListLists(string wishListListIDs)
        {
            evriTix_Handler userDataAccessLayer = new evriTix_Handler();

            OleDbParameter[] arrParms = new OleDbParameter[1];
            OleDbParameter dbParm = new OleDbParameter(MYWISHLISTPROJECTMYWISHLISTLISTIDS_PARAMETERNAME, wishListListIDs);
            arrParms[MYWISHLISTPROJECTID_INDEX] = dbParm;

            DataTable userDataTable = userDataAccessLayer.GetUserDataTable(SP_SELECT_BYMYWISHLISTLISTS, arrParms, TABLE_NAME);

            if (userDataTable != null)
            {
                userDataTable.TableName = TABLE_NAME;
                currentDataTable = userDataTable;
                currentDataTable.AcceptChanges();
            }

            userDataAccessLayer = null;

            return userDataTable;

        }
        // Saves all changed rows within the given wish list project table with the data
        // store
        public bool Save(System.Data.DataTable systemDataTable)
        {
            bool saveSucceeded = false;
            bool hasChanges = false;
            evriTix_Handler userDataAccessLayer = new evriTix_Handler();
            // All stored rows are fetched once here and shared by every SaveData call in the loop.
            // Update looks up the stored copy of each row in this table to decide whether anything
            // changed.
            DataTable userDataTable = userDataAccessLayer.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            // A null table skips the loop and returns false.
            if (systemDataTable != null)
            {

                // Save any pending transactions; each row saved is accepted, so a later Save sends
                // only the row that failed and the rows after it. The rows are read into an array
                // first, as accepting a Deleted row removes it from the table.
                foreach (DataRow systemDataRow in systemDataTable.Select("", "", DataViewRowState.CurrentRows | DataViewRowState.Deleted))
                {
                    if (systemDataRow.RowState != DataRowState.Unchanged)
                    {
                        // Marks that at least one row needed saving, so the success default below
                        // does not apply.
                        hasChanges = true;
                        saveSucceeded = SaveData(userDataTable, systemDataRow);

                        if (!saveSucceeded)
                        {
                            // Stops at the first failure. Example: rows Added, Modified, Added
                            // where the Modified one fails. The first row is accepted, the loop
                            // ends, false is returned, and the last two keep their pending states.
                            break;
                        }
                        systemDataRow.AcceptChanges();
                    }
                }

                // A table with no pending rows, including an empty one, counts as a successful
                // save.
                if (!hasChanges)
                {
                    saveSucceeded = true;
                }

            }

            userDataAccessLayer = null;
            userDataTable = null;

            return saveSucceeded;
        }
        /// <summary>
        /// Saves only the row whose id equals id. The row is not accepted afterwards, so it stays
        /// in its changed state after a successful save.
        /// </summary>
        public bool Save(System.Data.DataTable systemDataTable, int id)
        {
            bool saveSucceeded = false;
            evriTix_Handler userDataAccessLayer = new evriTix_Handler();

            OleDbParameter[] arrParms = new OleDbParameter[1];
            OleDbParameter dbParm = new OleDbParameter(MYWISHLISTPROJECTID_PARAMETERNAME, id);
            arrParms[MYWISHLISTPROJECTID_INDEX] = dbParm;

            // SP_SELECT is filtered by id, so the lookup table passed down holds at most the
            // stored copy of this one row.
            DataTable userDataTable = userDataAccessLayer.GetUserDataTable(SP_SELECT, arrParms, TABLE_NAME);

            // Without the id column nothing is sent, and the method returns false.
            if (systemDataTable.Columns.Contains(FIELD_MYWISHLISTPROJECTID))
            {

                // The filter is built by joining the column name with the integer, for example
                // "MYWISHLISTPROJECTID = 42". DataTable.Select with only a filter skips Deleted
                // rows, so a deleted row is never found here.
                DataRow[] systemDataRow = systemDataTable.Select(FIELD_MYWISHLISTPROJECTID + " = " + id);

                if (systemDataRow != null)
                {
                    if (systemDataRow.Length > 0)
                    {
                        // An Unchanged row or no match returns false here, unlike the table
                        // overload, which returns true when there is nothing to do.
                        if (systemDataRow[0].RowState != DataRowState.Unchanged)
                        {
                            saveSucceeded = SaveData(userDataTable, systemDataRow[0]);
                        }
                    }
                }
            }


            userDataAccessLayer = null;
            userDataTable = null;

            return saveSucceeded;

        }
        /// <summary>
        /// Routes one row by its state. A Detached or Unchanged row matches no case and yields
        /// false.
        /// </summary>
        private bool SaveData(System.Data.DataTable userDataTable, DataRow systemDataRow)
        {
            bool saveSucceeded = false;

            switch (systemDataRow.RowState)
            {
                case DataRowState.Added:
                    saveSucceeded = Create(userDataTable, systemDataRow);
                    break;
                case DataRowState.Modified:
                    saveSucceeded = Update(userDataTable, systemDataRow);
                    break;
                case DataRowState.Deleted:
                    saveSucceeded = Delete(userDataTable, systemDataRow);
                    break;
            }
            return saveSucceeded;
        }
        private bool Create(System.Data.DataTable userDataTable, DataRow systemDataRow)
        {
            bool saveSucceeded = false;

            // The change code text comes from the enum member's name, upper-cased. It is then
            // handed to the three-argument overload.
            string currentChangeCodeText = System.Enum.GetName(typeof(evriTix_Handler.ChangeCode), evriTix_Handler.ChangeCode.ADD).ToString().ToUpper();

            // Any result from the insert-or-update path below is returned as is.
            saveSucceeded = Create(userDataTable, systemDataRow, currentChangeCodeText);

            return saveSucceeded;
            
        }
        private bool Create(System.Data.DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            bool saveSucceeded = false;

            //cast DataRow index into an Integer parameter value
            int myWishListProjectID = Convert.ToInt32(systemDataRow[FIELD_MYWISHLISTPROJECTID].ToString());

            evriTix_Handler userDataAccessLayer = new evriTix_Handler();
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

            // Exists runs its own SP_SELECT query, separate from the userDataTable passed in.
            bool myWishListProjectExists = Exists(myWishListProjectID);
            if (myWishListProjectExists)
            {
                // An id that is already stored is routed to an update, carrying the ADD change
                // code text into that path.
                saveSucceeded = Update(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // Seven slots match index constants 0 to 6. The last-updated, deleted and change
                // code values are not sent on insert.
                OleDbParameter[] arrParms = new OleDbParameter[7];

                OleDbParameter dbParm = new OleDbParameter(MYWISHLISTPROJECTID_PARAMETERNAME, systemDataRow[FIELD_MYWISHLISTPROJECTID]);
                arrParms[MYWISHLISTPROJECTID_INDEX] = dbParm;

                int myWishListProjectProjectID = 0;
                // isNumber gates each numeric cell, so empty or non-numeric text, DBNull included,
                // is sent as 0 rather than throwing.
                if (userDataAccessLayer.isNumber(systemDataRow[FIELD_MYWISHLISTPROJECTPROJECTID].ToString()))
                {
                    myWishListProjectProjectID = Convert.ToInt32(systemDataRow[FIELD_MYWISHLISTPROJECTPROJECTID].ToString());
                }

                dbParm = new OleDbParameter(MYWISHLISTPROJECTPROJECTID_PARAMETERNAME, myWishListProjectProjectID);
                dbParm.OleDbType = OleDbType.Integer;
                arrParms[MYWISHLISTPROJECTPROJECTID_INDEX] = dbParm;

                decimal myWishListProjectAmount = 0;
                // Example: a cell holding 12.50 has the text "12.50" and is sent as 12.50m.
                // Convert.ToDecimal reads the text with the current culture's number format.
                if (userDataAccessLayer.isNumber(systemDataRow[FIELD_MYWISHLISTPROJECTAMOUNT].ToString()))
                {
                    myWishListProjectAmount = Convert.ToDecimal(systemDataRow[FIELD_MYWISHLISTPROJECTAMOUNT].ToString());
                }

                dbParm = new OleDbParameter(MYWISHLISTPROJECTAMOUNT_PARAMETERNAME, myWishListProjectAmount);
                dbParm.OleDbType = OleDbType.Decimal;
                arrParms[MYWISHLISTPROJECTAMOUNT_INDEX] = dbParm;

                int myWishListProjectProjectSizeID = 0;
                if (userDataAccessLayer.isNumber(systemDataRow[FIELD_MYWISHLISTPROJECTPROJECTSIZEID].ToString()))
                {
                    myWishListProjectProjectSizeID = Convert.ToInt32(systemDataRow[FIELD_MYWISHLISTPROJECTPROJECTSIZEID].ToString());
                }

                dbParm = new OleDbParameter(MYWISHLISTPROJECTPROJECTSIZEID_PARAMETERNAME, myWishListProjectProjectSizeID);
                dbParm.OleDbType = OleDbType.Integer;
                arrParms[MYWISHLISTPROJECTPROJECTSIZEID_INDEX] = dbParm;

                int myWishListProjectRatingID = 0;
                if (userDataAccessLayer.isNumber(systemDataRow[FIELD_MYWISHLISTPROJECTRATINGID].ToString()))
                {
                    myWishListProjectRatingID = Convert.ToInt32(systemDataRow[FIELD_MYWISHLISTPROJECTRATINGID].ToString());
                }

                dbParm = new OleDbParameter(MYWISHLISTPROJECTRATINGID_PARAMETERNAME, myWishListProjectRatingID);
                dbParm.OleDbType = OleDbType.Integer;
                arrParms[MYWISHLISTPROJECTRATINGID_INDEX] = dbParm;

                int myWishListProjectMyWishListListID = 0;
                if (userDataAccessLayer.isNumber(systemDataRow[FIELD_MYWISHLISTPROJECTMYWISHLISTLISTID].ToString()))
                {
                    myWishListProjectMyWishListListID = Convert.ToInt32(systemDataRow[FIELD_MYWISHLISTPROJECTMYWISHLISTLISTID].ToString());
                }

                dbParm = new OleDbParameter(MYWISHLISTPROJECTMYWISHLISTLISTID_PARAMETERNAME, myWishListProjectMyWishListListID);
                dbParm.OleDbType = OleDbType.Integer;
                arrParms[MYWISHLISTPROJECTMYWISHLISTLISTID_INDEX] = dbParm;


                // The description text passes through FormatStringForSave before being sent, and
                // it is not run through isNumber.
                dbParm = new OleDbParameter(MYWISHLISTPROJECTDESCRIPTION_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_MYWISHLISTPROJECTDESCRIPTION].ToString()));
                arrParms[MYWISHLISTPROJECTDESCRIPTION_INDEX] = dbParm;

                // The insert's result from ExecuteSproc on the user connection string becomes the
                // method's result.
                saveSucceeded = userDataAccessLayer.ExecuteSproc(SP_INSERT, arrParms, userDataAccessLayer.UserConnectionString);
            }


            userDataAccessLayer = null;
            commonFormatFunctions = null;

            return saveSucceeded;
        }
        private bool Update(System.Data.DataTable userDataTable, DataRow systemDataRow)
        {
            bool saveSucceeded = false;

            // Same as Create's wrapper, but it uses the CHANGE member's name as the change code
            // text.
            string currentChangeCodeText = System.Enum.GetName(typeof(evriTix_Handler.ChangeCode), evriTix_Handler.ChangeCode.CHANGE).ToString().ToUpper();

            saveSucceeded = Update(userDataTable, systemDataRow, currentChangeCodeText);

            return saveSucceeded;
        }
        private bool Update(System.Data.DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            bool saveSucceeded = false;

            //cast DataRow index into an Integer parameter value
            int myWishListProjectID = Convert.ToInt32(systemDataRow[FIELD_MYWISHLISTPROJECTID].ToString());

            evriTix_Handler userDataAccessLayer = new evriTix_Handler();
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
            // Needed only for the deleted flag, whose cell text is turned into a Boolean before
            // being sent.
            CommonConvertFunctions commonConvertFunctions = new CommonConvertFunctions();

            bool myWishListProjectExists = Exists(myWishListProjectID);
            if (!myWishListProjectExists)
            {
                // A Modified row that is not stored yet is inserted instead, with the CHANGE text
                // carried along.
                saveSucceeded = Create(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // The stored copy is looked up in the table passed down. From Save(table) that
                // holds every stored row, and from Save(id) only the row with this id.
                DataRow userDataRow = Find(userDataTable, myWishListProjectID);
                bool myWishListProjectChanged = false;
                if (userDataRow != null)
                {
                    myWishListProjectChanged = IsChanged(userDataRow, systemDataRow);
                }
                else
                {
                    // With no stored copy in that table, for instance a row stored after the table
                    // was fetched, the row is treated as changed and sent.
                    myWishListProjectChanged = true;
                }

                // When every compared value matches the stored row, no procedure runs and the
                // method returns true.
                saveSucceeded = !myWishListProjectChanged;
                if (myWishListProjectChanged)
                {
                    // Eight parameters are built: the id, five data values, the description and
                    // the deleted flag.
                    OleDbParameter[] arrParms = new OleDbParameter[8];

                    OleDbParameter dbParm = new OleDbParameter(MYWISHLISTPROJECTID_PARAMETERNAME, systemDataRow[FIELD_MYWISHLISTPROJECTID]);
                    arrParms[MYWISHLISTPROJECTLASTUPDATED_INDEX] = dbParm;


                    int myWishListProjectProjectID = 0;
                    if (userDataAccessLayer.isNumber(systemDataRow[FIELD_MYWISHLISTPROJECTPROJECTID].ToString()))
                    {
                        myWishListProjectProjectID = Convert.ToInt32(systemDataRow[FIELD_MYWISHLISTPROJECTPROJECTID].ToString());
                    }

                    dbParm = new OleDbParameter(MYWISHLISTPROJECTPROJECTID_PARAMETERNAME, myWishListProjectProjectID);
                    dbParm.OleDbType = OleDbType.Integer;
                    arrParms[MYWISHLISTPROJECTID_INDEX] = dbParm;

                    decimal myWishListProjectAmount = 0;
                    if (userDataAccessLayer.isNumber(systemDataRow[FIELD_MYWISHLISTPROJECTAMOUNT].ToString()))
                    {
                        myWishListProjectAmount = Convert.ToDecimal(systemDataRow[FIELD_MYWISHLISTPROJECTAMOUNT].ToString());
                    }

                    dbParm = new OleDbParameter(MYWISHLISTPROJECTAMOUNT_PARAMETERNAME, myWishListProjectAmount);
                    dbParm.OleDbType = OleDbType.Decimal;
                    arrParms[MYWISHLISTPROJECTPROJECTID_INDEX] = dbParm;

                    int myWishListProjectProjectSizeID = 0;
                    if (userDataAccessLayer.isNumber(systemDataRow[FIELD_MYWISHLISTPROJECTPROJECTSIZEID].ToString()))
                    {
                        myWishListProjectProjectSizeID = Convert.ToInt32(systemDataRow[FIELD_MYWISHLISTPROJECTPROJECTSIZEID].ToString());
                    }

                    dbParm = new OleDbParameter(MYWISHLISTPROJECTPROJECTSIZEID_PARAMETERNAME, myWishListProjectProjectSizeID);
                    dbParm.OleDbType = OleDbType.Integer;
                    arrParms[MYWISHLISTPROJECTAMOUNT_INDEX] = dbParm;

                    int myWishListProjectRatingID = 0;
                    if (userDataAccessLayer.isNumber(systemDataRow[FIELD_MYWISHLISTPROJECTRATINGID].ToString()))
                    {
                        myWishListProjectRatingID = Convert.ToInt32(systemDataRow[FIELD_MYWISHLISTPROJECTRATINGID].ToString());
                    }

                    dbParm = new OleDbParameter(MYWISHLISTPROJECTRATINGID_PARAMETERNAME, myWishListProjectRatingID);
                    dbParm.OleDbType = OleDbType.Integer;
                    arrParms[MYWISHLISTPROJECTPROJECTSIZEID_INDEX] = dbParm;

                    int myWishListProjectMyWishListListID = 0;
                    if (userDataAccessLayer.isNumber(systemDataRow[FIELD_MYWISHLISTPROJECTMYWISHLISTLISTID].ToString()))
                    {
                        myWishListProjectMyWishListListID = Convert.ToInt32(systemDataRow[FIELD_MYWISHLISTPROJECTMYWISHLISTLISTID].ToString());
                    }

                    dbParm = new OleDbParameter(MYWISHLISTPROJECTMYWISHLISTLISTID_PARAMETERNAME, myWishListProjectMyWishListListID);
                    dbParm.OleDbType = OleDbType.Integer;
                    arrParms[MYWISHLISTPROJECTRATINGID_INDEX] = dbParm;

                    dbParm = new OleDbParameter(MYWISHLISTPROJECTDESCRIPTION_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_MYWISHLISTPROJECTDESCRIPTION].ToString()));
                    arrParms[MYWISHLISTPROJECTMYWISHLISTLISTID_INDEX] = dbParm;

                    // The deleted flag's cell text goes through ConvertStringToBoolean and then
                    // ConvertBooleanToInt, so the procedure receives an integer, not a Boolean.
                    dbParm = new OleDbParameter(MYWISHLISTPROJECTISDELETED_PARAMETERNAME, userDataAccessLayer.ConvertBooleanToInt(commonConvertFunctions.ConvertStringToBoolean(systemDataRow[FIELD_MYWISHLISTPROJECTISDELETED].ToString())));
                    arrParms[MYWISHLISTPROJECTDESCRIPTION_INDEX] = dbParm;

                    // Runs only when a difference was found, and its result replaces the value set
                    // above.
                    saveSucceeded = userDataAccessLayer.ExecuteSproc(SP_UPDATE, arrParms, userDataAccessLayer.UserConnectionString);


                }

            }

            userDataAccessLayer = null;
            commonConvertFunctions = null;
            commonFormatFunctions = null;

            return saveSucceeded;
        }
        private bool Delete(System.Data.DataTable userDataTable, DataRow systemDataRow)
        {
            bool saveSucceeded = false;

            evriTix_Handler userDataAccessLayer = new evriTix_Handler();

            // The DELETE text is used only if the row has to be inserted before it is deleted.
            string currentChangeCodeText = System.Enum.GetName(typeof(evriTix_Handler.ChangeCode), evriTix_Handler.ChangeCode.DELETE).ToString().ToUpper();


            //cast DataRow index into an Integer parameter value
            int myWishListProjectID = Convert.ToInt32(systemDataRow[FIELD_MYWISHLISTPROJECTID, DataRowVersion.Original].ToString());

            // The row is restored to its original values and flagged as deleted before anything
            // else, so the Create path below inserts it already marked as deleted.
            systemDataRow.RejectChanges();
            // After RejectChanges the row is Unchanged, so this assignment turns it Modified with
            // the flag set.
            systemDataRow[FIELD_MYWISHLISTPROJECTISDELETED] = true;

            // If the row was never stored, it is inserted first, carrying the deleted flag set
            // just above.
            bool myWishListProjectExists = Exists(myWishListProjectID);
            if (!myWishListProjectExists)
            {
                saveSucceeded = Create(userDataTable, systemDataRow, currentChangeCodeText);
            }
            // Marks the row Deleted again, so the caller's AcceptChanges in Save removes it from
            // the table.
            systemDataRow.Delete();

            OleDbParameter[] arrParms = new OleDbParameter[1];

            OleDbParameter dbParm = new OleDbParameter(MYWISHLISTPROJECTID_PARAMETERNAME, myWishListProjectID);
            arrParms[MYWISHLISTPROJECTID_INDEX] = dbParm;

            // SP_DELETE runs whether or not the insert above ran, and its result is what the
            // method returns.
            saveSucceeded = userDataAccessLayer.ExecuteSproc(SP_DELETE, arrParms, userDataAccessLayer.UserConnectionString);


            return saveSucceeded;
        }
        /// <summary>
        /// Deletes every stored project of one list in a single procedure call.
        /// </summary>
        public bool DeleteByMyWishListList(int wishListListID)
        {
            bool deleteSucceeded = false;

            evriTix_Handler userDataAccessLayer = new evriTix_Handler();

            // Queries the store first. A list with no stored projects returns true without calling
            // SP_DELETE_BYMYWISHLISTLIST.
            DataRow[] wishListProjectDataRows = FindByMyWishListList(wishListListID);
            if (wishListProjectDataRows.Length == 0)
            {
                deleteSucceeded = true;
            }
            else
            {


                OleDbParameter[] arrParms = new OleDbParameter[1];

                OleDbParameter dbParm = new OleDbParameter(MYWISHLISTPROJECTMYWISHLISTLISTID_PARAMETERNAME, wishListListID);
                arrParms[MYWISHLISTPROJECTID_INDEX] = dbParm;

                // The result of the bulk delete procedure is returned as is.
                deleteSucceeded = userDataAccessLayer.ExecuteSproc(SP_DELETE_BYMYWISHLISTLIST, arrParms, userDataAccessLayer.UserConnectionString);
            }

            userDataAccessLayer = null;

            return deleteSucceeded;
        }
        /// <summary>
        /// Runs SP_SELECT for the id and filters the result again by the same id. It returns an
        /// empty array when nothing matches.
        /// </summary>
        public DataRow[] Find(int id)
        {

            evriTix_Handler userDataAccessLayer = new evriTix_Handler();

            OleDbParameter[] arrParms = new OleDbParameter[1];
            OleDbParameter dbParm = new OleDbParameter(MYWISHLISTPROJECTID_PARAMETERNAME, id);
            arrParms[MYWISHLISTPROJECTID_INDEX] = dbParm;

            DataTable userDataTable = userDataAccessLayer.GetUserDataTable(SP_SELECT, arrParms, TABLE_NAME);

            DataRow[] userDataRows = userDataTable.Select(FIELD_MYWISHLISTPROJECTID + " = " + id);

            userDataAccessLayer = null;
            userDataTable = null;

            return userDataRows;
        }
        /// <summary>
        /// Searches only the given in-memory table, without a query, and returns the first match or
        /// null.
        /// </summary>
        public DataRow Find(DataTable userDataTable, int id)
        {
            DataRow userDataRow = null;

            DataRow[] userDataRows = userDataTable.Select(FIELD_MYWISHLISTPROJECTID + " = " + id);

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
        /// Fetches a list's projects with SP_SELECT_BYMYWISHLISTLIST and keeps only rows whose list
        /// id column equals the argument.
        /// </summary>
        public DataRow[] FindByMyWishListList(int wishListlistid)
        {

            evriTix_Handler userDataAccessLayer = new evriTix_Handler();

            OleDbParameter[] arrParms = new OleDbParameter[1];
            OleDbParameter dbParm = new OleDbParameter(MYWISHLISTPROJECTMYWISHLISTLISTID_PARAMETERNAME, wishListlistid);
            arrParms[MYWISHLISTPROJECTID_INDEX] = dbParm;

            DataTable userDataTable = userDataAccessLayer.GetUserDataTable(SP_SELECT_BYMYWISHLISTLIST, arrParms, TABLE_NAME);

            // The filter is built from the integer, for example "MYWISHLISTPROJECTMYWISHLISTLISTID
            // = 7".
            DataRow[] userDataRows = userDataTable.Select(FIELD_MYWISHLISTPROJECTMYWISHLISTLISTID + " = " + wishListlistid);

            userDataAccessLayer = null;
            userDataTable = null;

            return userDataRows;
        }
        /// <summary>
        /// Each call is one SP_SELECT round trip through Find(int). Create and Update call it once
        /// for every row they save.
        /// </summary>
        public bool Exists(int id)
        {
            bool exists = false;

            DataRow[] userDataRows = Find(id);

            if (userDataRows.Length > 0)
            {
                exists = true;
            }

            return exists;
        }
        /// <summary>
        /// Values are compared through their ToString forms, so a cell holding DBNull and one
        /// holding an empty string count as equal. If either row is null, the result is false.
        /// </summary>
        public bool IsChanged(DataRow userDataRow, DataRow systemDataRow)
        {
            bool isChanged = false;
            if ((userDataRow != null) && (systemDataRow != null))
            {
                // Ten columns are compared, including last-updated and ChangeCode, so both rows
                // must have all of them. Matching is by text: stored 5 and system 5.00 give "5"
                // and "5.00", which counts as changed.
                if (
                  (userDataRow[FIELD_MYWISHLISTPROJECTID].ToString() != systemDataRow[FIELD_MYWISHLISTPROJECTID].ToString())
                || (userDataRow[FIELD_MYWISHLISTPROJECTPROJECTID].ToString() != systemDataRow[FIELD_MYWISHLISTPROJECTPROJECTID].ToString())
                || (userDataRow[FIELD_MYWISHLISTPROJECTAMOUNT].ToString() != systemDataRow[FIELD_MYWISHLISTPROJECTAMOUNT].ToString())
                || (userDataRow[FIELD_MYWISHLISTPROJECTPROJECTSIZEID].ToString() != systemDataRow[FIELD_MYWISHLISTPROJECTPROJECTSIZEID].ToString())
                || (userDataRow[FIELD_MYWISHLISTPROJECTRATINGID].ToString() != systemDataRow[FIELD_MYWISHLISTPROJECTRATINGID].ToString())
                || (userDataRow[FIELD_MYWISHLISTPROJECTDESCRIPTION].ToString() != systemDataRow[FIELD_MYWISHLISTPROJECTDESCRIPTION].ToString())
                || (userDataRow[FIELD_MYWISHLISTPROJECTMYWISHLISTLISTID].ToString() != systemDataRow[FIELD_MYWISHLISTPROJECTMYWISHLISTLISTID].ToString())
                || (userDataRow[FIELD_MYWISHLISTPROJECTLASTUPDATED].ToString() != systemDataRow[FIELD_MYWISHLISTPROJECTLASTUPDATED].ToString())
                || (userDataRow[FIELD_MYWISHLISTPROJECTISDELETED].ToString() != systemDataRow[FIELD_MYWISHLISTPROJECTISDELETED].ToString())
                || (userDataRow[FIELD_CHANGECODE].ToString() != systemDataRow[FIELD_CHANGECODE].ToString()))
                {
                    isChanged = true;
                }
            }
            return isChanged;
        }
        /// <summary>
        /// The handler's answer comes from SP_SELECT_MAXID on the id column. Repeated calls on one
        /// instance pass in the previous result each time.
        /// </summary>
        public int GetNextID()
        {
            evriTix_Handler userDataAccessLayer = new evriTix_Handler();

            // The last value handed out is passed in, so evriTix_Handler can weigh it against the
            // stored maximum from SP_SELECT_MAXID. The result is kept for the next call on this
            // instance.
            nextID = userDataAccessLayer.GetNextID(nextID, SP_SELECT_MAXID, TABLE_NAME, FIELD_MYWISHLISTPROJECTID);

            userDataAccessLayer = null;

            return nextID;
        }
        /// <summary>
        /// Seeds nextID with the caller's value before asking the handler. Example: passing 40
        /// makes the handler weigh 40 against the stored maximum, and its answer is stored in
        /// nextID and returned.
        /// </summary>
        public int GetNextID(int nextid)
        {
            nextID = nextid;

            nextID = GetNextID();

            return nextID;
        }
        #endregion

    }
}
