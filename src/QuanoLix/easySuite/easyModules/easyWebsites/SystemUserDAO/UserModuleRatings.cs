/*
 * Reads and writes module-to-rating link records through stored procedures, creating a new
 * easyWebsitesSystemUserDAO_Handler in each method to run them with OleDb parameters. The Load and
 * LoadByModule overloads fetch rows (all, by key, by rating name or by module) and hand them to
 * the handler's LoadUserData with the key and deleted-flag column names. Save walks the caller's
 * rows that are not Unchanged and routes each one by RowState through SaveData to Create, Update
 * or Delete. Those methods ask the database through Exists whether the key is already stored, and
 * hand off to each other when it is or is not. The only state kept between calls is the next-ID
 * counter, which both GetNextID overloads read and write.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Data.SqlClient;
using System.Data.OleDb;

using CommonFormatFunctions = QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions;
using QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO
{
    #region UserModuleRatings Class
    /// <summary>
    /// This class handles the data access for the UserModuleRatings Entity.
    /// </summary>
    public class UserModuleRatings
    {
        #region Variables
        public System.Data.DataTable currentDataTable;
        /// <summary>
        /// Passed as the table name in every GetUserDataTable call and to the handler's GetNextID.
        /// </summary>
        public readonly string TABLE_NAME = "MODULERATING";
        public readonly string PLURAL_TABLE_NAME = "MODULERATINGS";
        public readonly string RATING_TABLE_NAME = "RATING";
        public readonly string MODULE_TABLE_NAME = "MODULE";

        //FIELD NAME
        public readonly string FIELD_MODULERATINGID = "MODULERATINGID";
        public readonly string FIELD_MODULERATINGRATINGID = "MODULERATINGRATINGID";
        public readonly string FIELD_MODULERATINGRATINGNAME = "MODULERATINGRATINGNAME";
        public readonly string FIELD_MODULERATINGMODULEID = "MODULERATINGMODULEID";
        public readonly string FIELD_MODULERATINGMODULENAME = "MODULERATINGMODULENAME";
        public readonly string FIELD_MODULERATINGLASTUPDATED = "MODULERATINGLASTUPDATED";
        public readonly string FIELD_MODULERATINGISDELETED = "MODULERATINGISDELETED";
        public readonly string FIELD_CHANGECODE = "CHANGECODE";
        //OTHER FIELD NAME
        public readonly string FIELD_RATINGID = "RATINGID";
        public readonly string FIELD_RATINGNAME = "RATINGNAME";
        public readonly string FIELD_MODULEID = "MODULEID";
        //SP FIELD NAME
        public readonly string SP_SELECT = "MODULERATING_SELECT";
        public readonly string SP_SELECT_ALL = "MODULERATING_SELECT_ALL";
        public readonly string SP_SELECT_BYMODULE = "MODULERATING_SELECT_BYMODULE";
        public readonly string SP_SELECT_MAXID = "MODULERATING_SELECT_MAXID";
        public readonly string SP_INSERT = "MODULERATING_INSERT";
        public readonly string SP_UPDATE = "MODULERATING_UPDATE";
        public readonly string SP_DELETE = "MODULERATING_DELETE";

        /// <summary>
        /// These serve as slot positions in the OleDbParameter arrays. Create uses them to put ID,
        /// ModuleID and RatingID in slots 0 to 2, but Update reuses the same constants for other
        /// columns, so a slot number does not always match the column in the name.
        /// </summary>
        public readonly int MODULERATINGID_INDEX = 0;
        public readonly int MODULERATINGMODULEID_INDEX = 1;
        public readonly int MODULERATINGRATINGID_INDEX = 2;
        public readonly int MODULERATINGLASTUPDATED_INDEX = 3;
        public readonly int MODULERATINGISDELETED_INDEX = 4;
        public readonly int MODULERATINGCHANGECODE_INDEX = 5;
        
        //RECORD FIELD NAME
        public readonly string MODULERATINGID_PARAMETERNAME = "@ModuleRatingID";
        /// <summary>
        /// Names given to each OleDbParameter; the position a parameter takes in its array is set
        /// by the _INDEX constants, not by these names.
        /// </summary>
        public readonly string MODULERATINGMODULEID_PARAMETERNAME = "@ModuleRatingModuleID";
        public readonly string MODULERATINGRATINGID_PARAMETERNAME = "@ModuleRatingRatingID";
        public readonly string MODULERATINGLASTUPDATED_PARAMETERNAME = "@ModuleRatingLastUpdated";
        public readonly string MODULERATINGISDELETED_PARAMETERNAME = "@ModuleRatingIsDeleted";
        public readonly string MODULERATINGCHANGECODE_PARAMETERNAME = "@ModuleRatingChangeCode";

        //OTHER RECORD NAME
        public readonly string RATINGNAME_PARAMETERNAME = "@RatingName";
        #endregion

        /// <summary>
        /// Counter shared by both GetNextID overloads; it keeps the last value returned, so later
        /// calls on the same instance start from it.
        /// </summary>
        private int nextID = 0;

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="UserModuleRatings"/> class.
        /// </summary>
        public UserModuleRatings()
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Loads the UserModuleRatings class.
        /// </summary>
        /// <param name="systemDataTable">System data table.</param>
        /// <returns>DataTable</returns>
        public System.Data.DataTable Load(System.Data.DataTable systemDataTable)
        {
            // Every method builds its own handler and drops it at the end, so no handler instance
            // carries over between calls.
            easyWebsitesSystemUserDAO_Handler myDAO = new easyWebsitesSystemUserDAO_Handler();

            // The full select is run with no parameter array.
            System.Data.DataTable myDataTable = myDAO.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            // The handler gets the fetched rows along with the key and deleted-flag column names;
            // its returned table replaces the caller's reference and is what this method returns.
            systemDataTable = myDAO.LoadUserData(systemDataTable, myDataTable, FIELD_MODULERATINGID, FIELD_MODULERATINGISDELETED);

            myDAO = null;
            myDataTable = null;

            return systemDataTable;
        }
        /// <summary>
        /// Loads the UserModuleRatings class.
        /// </summary>
        /// <param name="systemDataTable">System data table.</param>
        /// <param name="id">Id.</param>
        /// <returns>DataTable</returns>
        public System.Data.DataTable Load(System.Data.DataTable systemDataTable, int id)
        {
            easyWebsitesSystemUserDAO_Handler myDAO = new easyWebsitesSystemUserDAO_Handler();

            //Create DB parameters
            OleDbParameter[] myParms = new OleDbParameter[1];
            OleDbParameter myParm;

            myParm = new OleDbParameter(MODULERATINGID_PARAMETERNAME, id);
            // The one parameter goes in slot MODULERATINGID_INDEX, which is 0, the only slot of
            // the one-element array.
            myParms[MODULERATINGID_INDEX] = myParm;
            System.Data.DataTable myDataTable = myDAO.GetUserDataTable(SP_SELECT, myParms, TABLE_NAME);

            systemDataTable = myDAO.LoadUserData(systemDataTable, myDataTable, FIELD_MODULERATINGID, FIELD_MODULERATINGISDELETED, id);

            myDAO = null;
            myDataTable = null;

            return systemDataTable;
        }
        /// <summary>
        /// Loads the UserModuleRatings class based on a rating name.
        /// </summary>
        /// <param name="systemDataTable">System data table.</param>
        /// <param name="ratingName">Corresponding rating name.</param>
        /// <returns>DataTable</returns>
        public System.Data.DataTable Load(System.Data.DataTable systemDataTable, string ratingName)
        {
            easyWebsitesSystemUserDAO_Handler myDAO = new easyWebsitesSystemUserDAO_Handler();

            //Create DB parameters
            OleDbParameter[] myParms = new OleDbParameter[1];
            OleDbParameter myParm;

            // The rating name takes slot 0 and is sent to SP_SELECT, the same procedure the by-id
            // overload uses; LoadUserData then also gets the rating-name column and value.
            myParm = new OleDbParameter(RATINGNAME_PARAMETERNAME, ratingName);
            myParms[MODULERATINGID_INDEX] = myParm;
            System.Data.DataTable myDataTable = myDAO.GetUserDataTable(SP_SELECT, myParms, TABLE_NAME);

            systemDataTable = myDAO.LoadUserData(systemDataTable, myDataTable, FIELD_MODULERATINGID, FIELD_MODULERATINGISDELETED, FIELD_RATINGNAME, ratingName);

            myDAO = null;
            myDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Loads the UserModuleRatings class.
        /// </summary>
        /// <param name="systemDataTable">System data table.</param>
        /// <param name="moduleid">The module id.</param>
        public System.Data.DataTable LoadByModule(System.Data.DataTable systemDataTable, int moduleid)
        {
            easyWebsitesSystemUserDAO_Handler myDAO = new easyWebsitesSystemUserDAO_Handler();

            //Create DB parameters
            OleDbParameter[] myParms = new OleDbParameter[1];
            OleDbParameter myParm;

            // The module id is sent to the by-module procedure, and the same column name and value
            // are passed on to LoadUserData.
            myParm = new OleDbParameter(MODULERATINGMODULEID_PARAMETERNAME, moduleid);
            myParms[MODULERATINGID_INDEX] = myParm;
            System.Data.DataTable myDataTable = myDAO.GetUserDataTable(SP_SELECT_BYMODULE, myParms, TABLE_NAME);

            systemDataTable = myDAO.LoadUserData(systemDataTable, myDataTable, FIELD_MODULERATINGID, FIELD_MODULERATINGISDELETED, FIELD_MODULERATINGMODULEID, moduleid);

            myDAO = null;
            myDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Loads the UserModuleRatings class.
        /// </summary>
        /// <param name="systemDataTable">System data table.</param>
        /// <param name="moduleid">The module id.</param>
        /// <param name="moduleitemid">The module item id.</param>
        public System.Data.DataTable LoadByModule(System.Data.DataTable systemDataTable, int moduleid, int moduleitemid)
        {
            easyWebsitesSystemUserDAO_Handler myDAO = new easyWebsitesSystemUserDAO_Handler();

            //Create DB parameters
            OleDbParameter[] myParms = new OleDbParameter[2];
            OleDbParameter myParm;

            // Both parameters carry the same name; the module id takes slot 0 and the module item
            // id slot 1, so only their order tells them apart.
            myParm = new OleDbParameter(MODULERATINGMODULEID_PARAMETERNAME, moduleid);
            myParms[MODULERATINGID_INDEX] = myParm;
            myParm = new OleDbParameter(MODULERATINGMODULEID_PARAMETERNAME, moduleitemid);
            myParms[MODULERATINGMODULEID_INDEX] = myParm;
            System.Data.DataTable myDataTable = myDAO.GetUserDataTable(SP_SELECT_BYMODULE, myParms, TABLE_NAME);

            // Here the module-id column is passed as the key column, followed by both ids.
            systemDataTable = myDAO.LoadUserData(systemDataTable, myDataTable, FIELD_MODULERATINGMODULEID, FIELD_MODULERATINGISDELETED, FIELD_MODULERATINGMODULEID, moduleid, moduleitemid);

            myDAO = null;
            myDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Saves UserModuleRatings
        /// </summary>
        /// <param name="systemDataTable">System data table.</param>
        /// <returns>Boolean</returns>
        public bool Save(System.Data.DataTable systemDataTable)
        {
            easyWebsitesSystemUserDAO_Handler myDAO = new easyWebsitesSystemUserDAO_Handler();

            // The full stored table is fetched so that Update can compare each edited row with its
            // saved copy through Find(userDataTable, id).
            System.Data.DataTable myDataTable = myDAO.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            // With a null table nothing is saved, but the fetch still runs and the method still
            // returns true.
            if (systemDataTable != null)
            {
                foreach (System.Data.DataRow systemDataRow in systemDataTable.Rows)
                {
                    // Unchanged rows are skipped; Detached rows reach SaveData but match none of
                    // its cases.
                    if (systemDataRow.RowState != System.Data.DataRowState.Unchanged)
                        myDataTable = this.SaveData(myDataTable, systemDataRow);
                }
            }
            // AcceptChanges runs on the fetched copy, not on the caller's table, so the caller's
            // rows keep their RowState after Save and would be sent again by a second Save unless
            // the caller accepts them.
            myDataTable.AcceptChanges();

            myDAO = null;
            myDataTable = null;

            // The result is true whatever the stored procedures did, since their bool results are
            // not checked here.
            return true;
        }
        /// <summary>
        /// Saves the specified system data table.
        /// </summary>
        /// <param name="systemDataTable">System data table.</param>
        /// <param name="id">Id.</param>
        /// <returns>DataTable</returns>
        public System.Data.DataTable Save(System.Data.DataTable systemDataTable, int id)
        {
            easyWebsitesSystemUserDAO_Handler myDAO = new easyWebsitesSystemUserDAO_Handler();

            //Create DB parameters
            OleDbParameter[] myParms = new OleDbParameter[1];
            OleDbParameter myParm;

            myParm = new OleDbParameter(MODULERATINGID_PARAMETERNAME, id);
            myParms[MODULERATINGID_INDEX] = myParm;
            // Only the one stored record is fetched, so it is the comparison table that Update
            // searches.
            System.Data.DataTable myDataTable = myDAO.GetUserDataTable(SP_SELECT, myParms, TABLE_NAME);

            // Without a key column nothing is saved and the table comes back as it was.
            if (systemDataTable.Columns.Contains(FIELD_MODULERATINGID))
            {
                // For id 7 the filter reads "MODULERATINGID = 7". Select with only a filter sees
                // current rows, so a row marked Deleted is not matched and this overload saves no
                // deletions; only the first match is saved.
                System.Data.DataRow[] systemDataRows = systemDataTable.Select(FIELD_MODULERATINGID + " = " + id);
                if (systemDataRows != null)
                {
                    if (systemDataRows.Length > 0)
                    {
                        if (systemDataRows[0].RowState != System.Data.DataRowState.Unchanged)
                            myDataTable = this.SaveData(myDataTable, systemDataRows[0]);
                    }
                }
            }

            myDAO = null;
            myDataTable = null;

            return systemDataTable;
        }
        /// <summary>
        /// Saves the data.
        /// </summary>
        /// <param name="userDataTable">The user data table.</param>
        /// <param name="systemDataRow">The system data row.</param>
        /// <returns></returns>
        private System.Data.DataTable SaveData(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow)
        {
            // Rows in the Detached or Unchanged state match no case and leave the table as it was.
            switch (systemDataRow.RowState)
            {
                case System.Data.DataRowState.Added:
                    // The link of a rating added and deleted again before the save is not stored (Create would
                    // write it as not deleted), as the rating is not (UserRatings.SaveData).
                    if (!new easyWebsitesSystemUserDAO_Handler().ConvertStringToBoolean(systemDataRow[FIELD_MODULERATINGISDELETED].ToString()))
                    {
                        userDataTable = this.Create(userDataTable, systemDataRow);
                    }
                    break;
                case System.Data.DataRowState.Modified:
                    // Edited rows go through the CHANGE change code.
                    userDataTable = this.Update(userDataTable, systemDataRow);
                    break;
                case System.Data.DataRowState.Deleted:
                    // Removed rows go through Delete, which reads their original values.
                    userDataTable = this.Delete(userDataTable, systemDataRow);
                    break;
            }
            return userDataTable;
        }
        /// <summary>
        /// Created a new UserModuleRatings
        /// </summary>
        /// <param name="userDataTable">The user data table.</param>
        /// <param name="systemDataRow">The system data row.</param>
        /// <returns>DataTable</returns>
        private System.Data.DataTable Create(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow)
        {
            // Enum.GetName gives the member name, upper-cased here, which is passed along as the
            // change code text.
            string currentChangeCodeText = System.Enum.GetName(typeof(easyWebsitesSystemUserDAO_Handler.ChangeCode), easyWebsitesSystemUserDAO_Handler.ChangeCode.ADD).ToString().ToUpper();
            userDataTable = this.Create(userDataTable, systemDataRow, currentChangeCodeText);

            return userDataTable;
        }

        //Create an UserModuleRatings
        /// <summary>
        /// Creates the specified user data table.
        /// </summary>
        /// <param name="userDataTable">User data table.</param>
        /// <param name="systemDataRow">System data row.</param>
        /// <param name="currentChangeCodeText">Current change code text.</param>
        /// <returns>DataTable</returns>
        private System.Data.DataTable Create(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow, string currentChangeCodeText)
        {
            // The key goes through its string form, so 12 becomes "12" and then 12; a DBNull key
            // gives an empty string, which Convert.ToInt32 rejects with a FormatException.
            int id = (System.Convert.ToInt32(systemDataRow[FIELD_MODULERATINGID].ToString()));

            easyWebsitesSystemUserDAO_Handler myDAO = new easyWebsitesSystemUserDAO_Handler();
            CommonFormatFunctions myCFF = new CommonFormatFunctions();

            // If the id is already stored, the row is updated instead. The hand-off happens at
            // most once: Update's own Exists check then finds the id and updates rather than
            // calling back, unless the stored data changes between the two checks.
            if (this.Exists(id))
            {
                userDataTable = this.Update(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                //Create DB parameters
                OleDbParameter[] myParms = new OleDbParameter[3];
                OleDbParameter myParm;

                // Insert slots: ID in 0, ModuleID in 1, RatingID in 2. The change code and the
                // deleted flag are not sent on insert.
                myParm = new OleDbParameter(MODULERATINGID_PARAMETERNAME, systemDataRow[FIELD_MODULERATINGID]);
                myParms[MODULERATINGID_INDEX] = myParm;
                myParm = new OleDbParameter(MODULERATINGMODULEID_PARAMETERNAME, systemDataRow[FIELD_MODULERATINGMODULEID]);
                myParms[MODULERATINGMODULEID_INDEX] = myParm;
                myParm = new OleDbParameter(MODULERATINGRATINGID_PARAMETERNAME, systemDataRow[FIELD_MODULERATINGRATINGID]);
                myParms[MODULERATINGRATINGID_INDEX] = myParm;

                // The insert result is not checked, and userDataTable is returned as passed in.
                bool boolCreated = myDAO.ExecuteSproc(SP_INSERT, myParms, myDAO.UserConnectionString);
            }

            myDAO = null;
            myCFF = null;

            return userDataTable;
        }

        /// <summary>
        /// Updates the UserModuleRatings.
        /// </summary>
        /// <param name="userDataTable">User data table.</param>
        /// <param name="systemDataRow">System data row.</param>
        /// <returns>DataTable</returns>
        private System.Data.DataTable Update(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow)
        {
            // Same as Create, but with the CHANGE member name as the change code text.
            string currentChangeCodeText = System.Enum.GetName(typeof(easyWebsitesSystemUserDAO_Handler.ChangeCode), easyWebsitesSystemUserDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();
            userDataTable = this.Update(userDataTable, systemDataRow, currentChangeCodeText);

            return userDataTable;
        }

        //Update an UserModuleRatings
        /// <summary>
        /// Updates the specified user data table.
        /// </summary>
        /// <param name="userDataTable">User data table.</param>
        /// <param name="systemDataRow">System data row.</param>
        /// <param name="currentChangeCodeText">Current change code text.</param>
        /// <returns>DataTable</returns>
        private System.Data.DataTable Update(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow, string currentChangeCodeText)
        {
            int id = (System.Convert.ToInt32(systemDataRow[FIELD_MODULERATINGID].ToString()));

            easyWebsitesSystemUserDAO_Handler myDAO = new easyWebsitesSystemUserDAO_Handler();
            CommonFormatFunctions myCFF = new CommonFormatFunctions();

            // If the id is not stored, it is handed to Create with the same change code; Create's
            // Exists check is then false, so it inserts.
            if (!this.Exists(id))
            {
                userDataTable = this.Create(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                //Get Saved record
                DataRow savedDataRow = this.Find(userDataTable, id);

                //Detect change
                bool isChanged = false;
                // With no saved row in the comparison table, the update is sent anyway. From
                // Save(table) that table is the full fetch; from Save(table, id) it is the single
                // record.
                if (savedDataRow != null)
                {
                    // IsChanged compares six columns by their string forms, so the update is sent
                    // only if one of them differs.
                    isChanged = this.IsChanged(savedDataRow, systemDataRow);
                }
                else
                    isChanged = true;

                if (isChanged)
                {
                    //Create DB parameters
                    OleDbParameter[] myParms = new OleDbParameter[4];
                    OleDbParameter myParm;

                    // The index constants are reused here as slots for other columns. ID goes to
                    // slot 3, ModuleID to 0, RatingID to 1 and IsDeleted to 2, so the array order
                    // is ModuleID, RatingID, IsDeleted, ID. OleDb matches parameters by position
                    // rather than name, so keep this order in step with the procedure when
                    // changing it.
                    myParm = new OleDbParameter(MODULERATINGID_PARAMETERNAME, systemDataRow[FIELD_MODULERATINGID]);
                    myParms[MODULERATINGLASTUPDATED_INDEX] = myParm;

                    myParm = new OleDbParameter(MODULERATINGMODULEID_PARAMETERNAME, systemDataRow[FIELD_MODULERATINGMODULEID]);
                    myParms[MODULERATINGID_INDEX] = myParm;
                    myParm = new OleDbParameter(MODULERATINGRATINGID_PARAMETERNAME, systemDataRow[FIELD_MODULERATINGRATINGID]);
                    myParms[MODULERATINGMODULEID_INDEX] = myParm;
                    myParm = new OleDbParameter(MODULERATINGISDELETED_PARAMETERNAME, systemDataRow[FIELD_MODULERATINGISDELETED]);
                    myParms[MODULERATINGRATINGID_INDEX] = myParm;

                    // The update result is not checked and the comparison table is left untouched.
                    bool boolUpdated = myDAO.ExecuteSproc(SP_UPDATE, myParms, myDAO.UserConnectionString);
                }
            }

            myDAO = null;
            myCFF = null;

            return userDataTable;
        }

        /// <summary>
        /// Deletes the specified system data row.
        /// </summary>
        /// <param name="userDataTable">User data table.</param>
        /// <param name="systemDataRow">System data row.</param>
        private System.Data.DataTable Delete(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow)
        {
            easyWebsitesSystemUserDAO_Handler myDAO = new easyWebsitesSystemUserDAO_Handler();

            // The DELETE change code is used only when the row first has to be created below.
            string currentChangeCodeText = System.Enum.GetName(typeof(easyWebsitesSystemUserDAO_Handler.ChangeCode), easyWebsitesSystemUserDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();
            // A row in the Deleted state only gives its original values, so a detached copy of them
            // is written instead.
            if (systemDataRow.RowState == System.Data.DataRowState.Deleted)
            {
                // NewRow gives a row with the table's columns that is not added to the table, so
                // filling and flagging it leaves the caller's table untouched.
                System.Data.DataRow originalDataRow = systemDataRow.Table.NewRow();
                foreach (System.Data.DataColumn column in systemDataRow.Table.Columns)
                {
                    originalDataRow[column] = systemDataRow[column, System.Data.DataRowVersion.Original];
                }
                systemDataRow = originalDataRow;
            }
            int id = (System.Convert.ToInt32(systemDataRow[FIELD_MODULERATINGID].ToString()));

            // For a Deleted row the flag lands on the detached copy; for a row in any other state
            // it would be set on the caller's row itself.
            systemDataRow[FIELD_MODULERATINGISDELETED] = true;

            // If the id is not stored, it is inserted first (Create's own Exists check is false),
            // so a record for this id exists before the delete procedure runs. The delete runs in
            // both cases.
            if (!this.Exists(id))
            {
                userDataTable = this.Create(userDataTable, systemDataRow, currentChangeCodeText);
            }

            //Create DB parameters
            OleDbParameter[] myParms = new OleDbParameter[1];
            OleDbParameter myParm;

            // Only the id is sent to the delete procedure.
            myParm = new OleDbParameter(MODULERATINGID_PARAMETERNAME, systemDataRow[FIELD_MODULERATINGID]);
            myParms[MODULERATINGID_INDEX] = myParm;

            bool boolCreated = myDAO.ExecuteSproc(SP_DELETE, myParms, myDAO.UserConnectionString);

            myDAO = null;

            return userDataTable;
        }
        /// <summary>
        /// Finds the specified id.
        /// </summary>
        /// <param name="id">Id.</param>
        /// <returns>DataRow[]</returns>
        public System.Data.DataRow[] Find(int id)
        {
            easyWebsitesSystemUserDAO_Handler myDAO = new easyWebsitesSystemUserDAO_Handler();

            //Create DB parameters
            OleDbParameter[] myParms = new OleDbParameter[1];
            OleDbParameter myParm;

            myParm = new OleDbParameter(MODULERATINGID_PARAMETERNAME, id);
            myParms[MODULERATINGID_INDEX] = myParm;
            // Each call is one database round trip, and Exists relies on it, so Create, Update and
            // Delete can each query the database more than once per row.
            System.Data.DataTable myDataTable = myDAO.GetUserDataTable(SP_SELECT, myParms, TABLE_NAME);

            // The result is filtered again by the same id; Select returns an empty array when
            // nothing matches, which Exists reads as "not stored".
            System.Data.DataRow[] myDataRow = myDataTable.Select(FIELD_MODULERATINGID + " = " + id);

            myDAO = null;
            myDataTable = null;

            return myDataRow;
        }
        /// <summary>
        /// Finds the specified id.
        /// </summary>
        /// <param name="userDataTable">User data table.</param>
        /// <param name="id">Id.</param>
        /// <returns>DataRow</returns>
        public System.Data.DataRow Find(System.Data.DataTable userDataTable, int id)
        {
            DataRow userDataRow = null;

            // Select skips rows in the Deleted state; when several rows match, the first one wins,
            // and null is returned when none do.
            System.Data.DataRow[] myDataRow = userDataTable.Select(FIELD_MODULERATINGID + " = " + id);
            if (myDataRow != null)
            {
                if (myDataRow.Length > 0)
                {
                    userDataRow = myDataRow[0];
                }
            }

            return userDataRow;
        }
        /// <summary>
        /// Determines whether the specified id exists.
        /// </summary>
        /// <param name="id">Id.</param>
        /// <returns>
        /// 	<c>true</c> if the specified id exists; otherwise, <c>false</c>.
        /// </returns>
        public bool Exists(int id)
        {
            bool returnValue = false;

            DataRow[] myDataRow = this.Find(id);
            // Any matching stored row, not a count of exactly one, makes the id count as existing.
            if (myDataRow.Length > 0)
            {
                returnValue = true;
            }

            return returnValue;
        }
        /// <summary>
        /// Determines whether the specified user data row is changed.
        /// </summary>
        /// <param name="userDataRow">The user data row.</param>
        /// <param name="systemDataRow">The system data row.</param>
        /// <returns>
        /// 	<c>true</c> if the specified user data row is changed; otherwise, <c>false</c>.
        /// </returns>
        public bool IsChanged(System.Data.DataRow userDataRow, System.Data.DataRow systemDataRow)
        {
            bool returnValue = false;

            // If either row is null the result is false, which is why Update checks for a missing
            // saved row before calling this.
            if ((userDataRow != null) && (systemDataRow != null))
            {
                //check for any changes
                if (!((!(userDataRow[FIELD_MODULERATINGID].ToString() != systemDataRow[FIELD_MODULERATINGID].ToString())) &&
                    (!(userDataRow[FIELD_MODULERATINGRATINGID].ToString() != systemDataRow[FIELD_MODULERATINGRATINGID].ToString())) &&
                    (!(userDataRow[FIELD_MODULERATINGMODULEID].ToString() != systemDataRow[FIELD_MODULERATINGMODULEID].ToString())) &&
                    (!(userDataRow[FIELD_MODULERATINGLASTUPDATED].ToString() != systemDataRow[FIELD_MODULERATINGLASTUPDATED].ToString())) &&
                    (!(userDataRow[FIELD_MODULERATINGISDELETED].ToString() != systemDataRow[FIELD_MODULERATINGISDELETED].ToString())) &&
                    (!(userDataRow[FIELD_CHANGECODE].ToString() != systemDataRow[FIELD_CHANGECODE].ToString())))
                    )
                {
                    // The negations reduce to "any of the six columns differs". For example, a
                    // saved MODULERATINGISDELETED of "False" against "True" gives true. All six
                    // columns, including LASTUPDATED and CHANGECODE, must exist in both rows, or
                    // indexing them throws.
                    returnValue = true;
                }
            }

            return returnValue;
        }
        /// <summary>
        /// Gets the next ID.
        /// </summary>
        /// <returns>Integer</returns>
        public int GetNextID()
        {
            easyWebsitesSystemUserDAO_Handler myDAO = new easyWebsitesSystemUserDAO_Handler();

            // The handler gets the current counter, the max-ID procedure, the table and the key
            // column; its result replaces the counter.
            nextID = myDAO.GetNextID(nextID, SP_SELECT_MAXID, TABLE_NAME, FIELD_MODULERATINGID);

            myDAO = null;

            return nextID;
        }
        /// <summary>
        /// Gets the next ID.
        /// </summary>
        /// <param name="nextid">User specified starting id.</param>
        /// <returns>Next ID</returns>
        public int GetNextID(int nextid)
        {
            // For GetNextID(100), the counter becomes 100 and is passed to the handler as the
            // starting value; the handler's result is then stored and returned.
            nextID = nextid;
            nextID = GetNextID();

            return nextID;
        }
        #endregion
    }
    #endregion
}
