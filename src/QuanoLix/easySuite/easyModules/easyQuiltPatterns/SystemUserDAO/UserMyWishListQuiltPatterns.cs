/*
 * Reads and writes a user's wish-list quilt pattern rows through stored procedures, moving data
 * between a caller's DataTable and the user database. The Load methods either fetch stored rows
 * and merge them into a caller's table through the handler's LoadUserData, or hand back the
 * fetched table itself. Save walks the caller's rows by RowState and sends each changed row
 * through SaveData to Create, Update or Delete. Create and Update each ask Exists first and pass
 * the row to the other when the stored row's presence doesn't fit the change. Every database call
 * goes through a new easyQuiltPatternsSystemUserDAO_Handler, with OleDb parameters placed in
 * arrays whose slot order comes from the _INDEX constants.
 */
using System.Data;
using System.Data.OleDb;

using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO
{
    /// <summary>
    /// Summary description for UserMyWishListQuiltPatterns.
    /// </summary>
    public class UserMyWishListQuiltPatterns
    {
        #region Fields

        /// <summary>
        /// Set only by LoadByMyWishListList and LoadByMyWishListLists, to the fetched table after
        /// AcceptChanges, so its rows start Unchanged. When the fetch returns null it keeps its
        /// previous value. No method here reads it back.
        /// </summary>
        public DataTable currentDataTable;

        /// <summary>
        /// Given as the table name to every fetch, and set as TableName on the tables the list
        /// lookups return.
        /// </summary>
        public readonly string TABLE_NAME = "MYWISHLISTQUILTPATTERN";
        public readonly string PLURAL_TABLE_NAME = "MYWISHLISTQUILTPATTERNS";

        public readonly string MYWISHLISTQUILTPATTERN_TABLE_NAME = "MYWISHLISTQUILTPATTERN";
        public readonly string MYWISHLISTLIST_TABLE_NAME = "MYWISHLISTLIST";

        /// <summary>
        /// Column names of the stored rows. IsChanged compares nine of these, ChangeCode included,
        /// so any table passed to it must carry all nine or the row indexer throws.
        /// </summary>
        public readonly string FIELD_MYWISHLISTQUILTPATTERNID = "MYWISHLISTQUILTPATTERNID";
        public readonly string FIELD_MYWISHLISTQUILTPATTERNQUILTPATTERNID = "MYWISHLISTQUILTPATTERNQUILTPATTERNID";
        public readonly string FIELD_MYWISHLISTQUILTPATTERNAMOUNT = "MYWISHLISTQUILTPATTERNAMOUNT";
        public readonly string FIELD_MYWISHLISTQUILTPATTERNQUILTSIZEID = "MYWISHLISTQUILTPATTERNQUILTSIZEID";
        public readonly string FIELD_MYWISHLISTQUILTPATTERNRATINGID = "MYWISHLISTQUILTPATTERNRATINGID";
        public readonly string FIELD_MYWISHLISTQUILTPATTERNDESCRIPTION = "MYWISHLISTQUILTPATTERNDESCRIPTION";
        public readonly string FIELD_MYWISHLISTQUILTPATTERNMYWISHLISTLISTID = "MYWISHLISTQUILTPATTERNMYWISHLISTLISTID";
        public readonly string FIELD_MYWISHLISTQUILTPATTERNLASTUPDATED = "MYWISHLISTQUILTPATTERNLASTUPDATED";
        public readonly string FIELD_MYWISHLISTQUILTPATTERNISDELETED = "MYWISHLISTQUILTPATTERNISDELETED";
        public readonly string FIELD_CHANGECODE = "ChangeCode";

        public readonly string FIELD_QUILTPATTERNID = "QUILTPATTERNID";
        public readonly string FIELD_QUILTPATTERNNAME = "QUILTPATTERNNAME";

        public readonly string FIELD_QUILTSIZEID = "QUILTSIZEID";
        public readonly string FIELD_QUILTSIZENAME = "QUILTSIZENAME";
        
        public readonly string FIELD_RATINGID = "RATINGID";
        public readonly string FIELD_RATINGNAME = "RATINGNAME";

        public readonly string FIELD_MYWISHLISTLISTID = "MYWISHLISTLISTID";
        public readonly string FIELD_MYWISHLISTLISTNAME = "MYWISHLISTLISTNAME";

        /// <summary>
        /// Stored procedure names run through GetUserDataTable or ExecuteSproc. SP_SELECT_MAXID is
        /// only handed on to the handler's GetNextID.
        /// </summary>
        public readonly string SP_SELECT = "MYWISHLISTQUILTPATTERN_SELECT";
        public readonly string SP_SELECT_ALL = "MYWISHLISTQUILTPATTERN_SELECT_ALL";
        public readonly string SP_SELECT_TOP = "MYWISHLISTQUILTPATTERN_SELECT_TOP";
        public readonly string SP_SELECT_BYMYWISHLISTLIST = "MYWISHLISTQUILTPATTERN_SELECT_BYMYWISHLISTLIST";
        public readonly string SP_SELECT_BYMYWISHLISTLISTS = "MYWISHLISTQUILTPATTERN_SELECT_BYMYWISHLISTLISTS";
        public readonly string SP_SELECT_MAXID = "MYWISHLISTQUILTPATTERN_SELECT_MAXID";
        public readonly string SP_INSERT = "MYWISHLISTQUILTPATTERN_INSERT";
        public readonly string SP_UPDATE = "MYWISHLISTQUILTPATTERN_UPDATE";
        public readonly string SP_DELETE = "MYWISHLISTQUILTPATTERN_DELETE";
        public readonly string SP_DELETE_BYMYWISHLISTLIST = "MYWISHLISTQUILTPATTERN_DELETE_BYMYWISHLISTLIST";

        /// <summary>
        /// Slots in the OleDb parameter arrays, which set the order of the parameters in each
        /// array. Create uses them as they stand: ID in 0 through description in 6. Update reuses
        /// them one step off their names, so its ID lands in 7. One-parameter calls use slot 0
        /// through MYWISHLISTQUILTPATTERNID_INDEX. Changing a value reorders what a procedure
        /// receives.
        /// </summary>
        public readonly int MYWISHLISTQUILTPATTERNID_INDEX = 0;
        public readonly int MYWISHLISTQUILTPATTERNQUILTPATTERNID_INDEX = 1;
        public readonly int MYWISHLISTQUILTPATTERNAMOUNT_INDEX = 2;
        public readonly int MYWISHLISTQUILTPATTERNQUILTSIZEID_INDEX = 3;
        public readonly int MYWISHLISTQUILTPATTERNRATINGID_INDEX = 4;
        public readonly int MYWISHLISTQUILTPATTERNMYWISHLISTLISTID_INDEX = 5;
        public readonly int MYWISHLISTQUILTPATTERNDESCRIPTION_INDEX = 6;
        public readonly int MYWISHLISTQUILTPATTERNLASTUPDATED_INDEX = 7;
        public readonly int MYWISHLISTQUILTPATTERNISDELETED_INDEX = 8;
        public readonly int MYWISHLISTQUILTPATTERNCHANGECODE_INDEX = 9;

        /// <summary>
        /// Parameter names handed to OleDbParameter. The LISTIDS name carries a whole string of
        /// list IDs, not a single number.
        /// </summary>
        public readonly string MYWISHLISTQUILTPATTERNID_PARAMETERNAME = "@MyWishListQuiltPatternID";
        public readonly string MYWISHLISTQUILTPATTERNQUILTPATTERNID_PARAMETERNAME = "@MyWishListQuiltPatternQuiltPatternID";
        public readonly string MYWISHLISTQUILTPATTERNAMOUNT_PARAMETERNAME = "@MyWishListQuiltPatternAmount";
        public readonly string MYWISHLISTQUILTPATTERNQUILTSIZEID_PARAMETERNAME = "@MyWishListQuiltPatternQuiltSizeID";
        public readonly string MYWISHLISTQUILTPATTERNRATINGID_PARAMETERNAME = "@MyWishListQuiltPatternRatingID";
        public readonly string MYWISHLISTQUILTPATTERNDESCRIPTION_PARAMETERNAME = "@MyWishListQuiltPatternDescription";
        public readonly string MYWISHLISTQUILTPATTERNMYWISHLISTLISTID_PARAMETERNAME = "@MyWishListQuiltPatternMyWishListListID";
        public readonly string MYWISHLISTQUILTPATTERNMYWISHLISTLISTIDS_PARAMETERNAME = "@MyWishListQuiltPatternMyWishListListIDS";
        public readonly string MYWISHLISTQUILTPATTERNLASTUPDATED_PARAMETERNAME = "@MyWishListQuiltPatternLastUpdated";
        public readonly string MYWISHLISTQUILTPATTERNISDELETED_PARAMETERNAME = "@MyWishListQuiltPatternIsDeleted";
        public readonly string MYWISHLISTQUILTPATTERNCHANGECODE_PARAMETERNAME = "@MyWishListQuiltPatternChangeCode";

        public readonly string CATEGORYITEMID_PARAMETERNAME = "@CategoryItemID";
        public readonly string NUMBEROFROWS_PARAMETERNAME = "@NumberOfRows";

        /// <summary>
        /// Carried between GetNextID calls on the same instance and fed back to the handler as the
        /// starting value of the next call.
        /// </summary>
        private int nextID = 0;
        #endregion

        #region Contructor
        public UserMyWishListQuiltPatterns()
        {

        }
        #endregion

        #region CREATE / UPDATE User Data Methods
        /// <summary>
        /// Fetches every stored row with SP_SELECT_ALL and lets LoadUserData merge them into
        /// systemDataTable, keyed by the ID column and given the is-deleted column. A table without
        /// the ID column comes back as it was, though the fetch still runs. Callers should use the
        /// returned table, since it is whatever LoadUserData returns.
        /// </summary>
        public DataTable Load(DataTable systemDataTable)
        {
            easyQuiltPatternsSystemUserDAO_Handler dataController = new easyQuiltPatternsSystemUserDAO_Handler();

            // SP_SELECT_ALL takes no parameters, so null is passed instead of an array.
            DataTable loadedDataTable = dataController.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            if (systemDataTable.Columns.Contains(FIELD_MYWISHLISTQUILTPATTERNID) == true)
            {
                systemDataTable = dataController.LoadUserData(systemDataTable, loadedDataTable, FIELD_MYWISHLISTQUILTPATTERNID, FIELD_MYWISHLISTQUILTPATTERNISDELETED);
            }

            dataController = null;
            loadedDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// Same as the overload above but for one ID, fetched with SP_SELECT and passed to
        /// LoadUserData along with the id. This overload doesn't first check that systemDataTable
        /// has the ID column.
        /// </summary>
        public DataTable Load(DataTable systemDataTable, int id)
        {
            easyQuiltPatternsSystemUserDAO_Handler dataController = new easyQuiltPatternsSystemUserDAO_Handler();

            OleDbParameter[] spParm = new OleDbParameter[1];
            OleDbParameter parm = new OleDbParameter(MYWISHLISTQUILTPATTERNID_PARAMETERNAME, id);
            spParm[MYWISHLISTQUILTPATTERNID_INDEX] = parm;

            DataTable loadedDataTable = dataController.GetUserDataTable(SP_SELECT, spParm, TABLE_NAME);

            systemDataTable = dataController.LoadUserData(systemDataTable, loadedDataTable, FIELD_MYWISHLISTQUILTPATTERNID, FIELD_MYWISHLISTQUILTPATTERNISDELETED, id);

            dataController = null;
            loadedDataTable = null;

            return systemDataTable;
        }

        public DataTable LoadTop(DataTable systemDataTable, int numberOfRows)
        {
            easyQuiltPatternsSystemUserDAO_Handler dataController = new easyQuiltPatternsSystemUserDAO_Handler();

            OleDbParameter[] spParm = new OleDbParameter[1];
            OleDbParameter parm = new OleDbParameter(NUMBEROFROWS_PARAMETERNAME, numberOfRows);
            spParm[MYWISHLISTQUILTPATTERNID_INDEX] = parm;

            DataTable loadedDataTable = dataController.GetUserDataTable(SP_SELECT_TOP, spParm, TABLE_NAME);

            systemDataTable = dataController.LoadUserData(systemDataTable, loadedDataTable, FIELD_MYWISHLISTQUILTPATTERNID, FIELD_MYWISHLISTQUILTPATTERNISDELETED);

            dataController = null;
            loadedDataTable = null;


            return systemDataTable;
        }

        /// <summary>
        /// Returns one wish list's stored rows as fetched, without merging, and keeps the same
        /// table in currentDataTable. A null result from the handler is returned as null.
        /// </summary>
        public DataTable LoadByMyWishListList(int wishListListID)
        {
            easyQuiltPatternsSystemUserDAO_Handler dataController = new easyQuiltPatternsSystemUserDAO_Handler();

            OleDbParameter[] spParm = new OleDbParameter[1];
            OleDbParameter parm = new OleDbParameter(MYWISHLISTQUILTPATTERNMYWISHLISTLISTID_PARAMETERNAME, wishListListID);
            spParm[MYWISHLISTQUILTPATTERNID_INDEX] = parm;

            DataTable dataTable = dataController.GetUserDataTable(SP_SELECT_BYMYWISHLISTLIST, spParm, TABLE_NAME);

            if (dataTable != null)
            {
                // Renaming to TABLE_NAME and accepting the table makes every row Unchanged, so a
                // later Save of this table writes only the rows edited after this point.
                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                currentDataTable.AcceptChanges();
            }

            dataController = null;

            return dataTable;
        }

        /// <summary>
        /// Passes all the list IDs as one string parameter; how that string is split is up to
        /// SP_SELECT_BYMYWISHLISTLISTS. Otherwise this works like LoadByMyWishListList, including
        /// replacing currentDataTable.
        /// </summary>
        public DataTable LoadByMyWishListLists(string wishListListIDs)
        {
            easyQuiltPatternsSystemUserDAO_Handler dataController = new easyQuiltPatternsSystemUserDAO_Handler();

            OleDbParameter[] spParm = new OleDbParameter[1];
            OleDbParameter parm = new OleDbParameter(MYWISHLISTQUILTPATTERNMYWISHLISTLISTIDS_PARAMETERNAME, wishListListIDs);
            spParm[MYWISHLISTQUILTPATTERNID_INDEX] = parm;

            DataTable dataTable = dataController.GetUserDataTable(SP_SELECT_BYMYWISHLISTLISTS, spParm, TABLE_NAME);

            if (dataTable != null)
            {
                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                currentDataTable.AcceptChanges();
            }

            dataController = null;

            return dataTable;
        }

        /// <summary>
        /// Returns false when systemDataTable is null. When no row needs saving it returns true.
        /// Otherwise it returns the result of the last row attempted, which is false if the loop
        /// stopped early.
        /// </summary>
        public bool Save(DataTable systemDataTable)
        {
            bool success = false;
            bool chkChanges = false;

            easyQuiltPatternsSystemUserDAO_Handler dataController = new easyQuiltPatternsSystemUserDAO_Handler();

            // The stored rows are fetched once and shared by every SaveData call. Update compares
            // against them to skip rows whose values already match.
            DataTable userDataTable = dataController.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            // Make sure the systemDataTable is not null, then check the RowState of each systemDataRow, and execute the approriate method
            if (systemDataTable != null)
            {
                // The loop stops at the first row that fails. Rows after it are not attempted. Each
                // row written is accepted, so the failed row and the rows after it stay pending for
                // a later Save. The rows are read into an array first, as accepting a Deleted row
                // removes it from the table.
                foreach (DataRow systemDataRow in systemDataTable.Select("", "", DataViewRowState.CurrentRows | DataViewRowState.Deleted))
                {
                    if (systemDataRow.RowState != DataRowState.Unchanged)
                    {
                        chkChanges = true;
                        success = SaveData(userDataTable, systemDataRow);
                        if (success == false)
                        {
                            break;
                        }
                        systemDataRow.AcceptChanges();
                    }
                }

                // chkChanges notes that at least one row needed saving. A table whose rows are all
                // Unchanged therefore reports true rather than the initial false.
                if (chkChanges == false)
                {
                    success = true;
                }
            }

            dataController = null;
            userDataTable = null;

            return success;
        }

        /// <summary>
        /// Saves only the first row whose ID equals id, and only when it isn't Unchanged, comparing
        /// against the stored row fetched with SP_SELECT. It gives false for a missing column, no
        /// match or an unchanged row. The row isn't accepted afterwards, so it stays pending.
        /// </summary>
        public bool Save(DataTable systemDataTable, int id)
        {
            bool success = false;

            easyQuiltPatternsSystemUserDAO_Handler dataController = new easyQuiltPatternsSystemUserDAO_Handler();

            OleDbParameter[] spParm = new OleDbParameter[1];
            OleDbParameter parm = new OleDbParameter(MYWISHLISTQUILTPATTERNID_PARAMETERNAME, id);
            spParm[MYWISHLISTQUILTPATTERNID_INDEX] = parm;

            DataTable userDataTable = dataController.GetUserDataTable(SP_SELECT, spParm, TABLE_NAME);

            if (systemDataTable.Columns.Contains(
                FIELD_MYWISHLISTQUILTPATTERNID) == true)
            {
                // Select with only a filter searches current rows. A row marked Deleted isn't
                // matched here, so it can't reach Delete through this overload.
                DataRow[] rows = systemDataTable.Select(FIELD_MYWISHLISTQUILTPATTERNID + " = " + id);

                if (rows != null)
                {
                    if (rows.Length > 0)
                    {
                        if (rows[0].RowState != DataRowState.Unchanged)
                        {
                            success = SaveData(userDataTable, rows[0]);
                        }
                    }
                }
            }

            dataController = null;
            userDataTable = null;

            return success;
        }

        /// <summary>
        /// Dispatches on RowState. A Detached or Unchanged row matches no case and gives false.
        /// </summary>
        private bool SaveData(DataTable userDataTable, DataRow systemDataRow)
        {
            bool success = false;

            switch (systemDataRow.RowState)
            {
                case DataRowState.Added:
                    success = Create(userDataTable, systemDataRow);
                    break;
                case DataRowState.Modified:
                    success = Update(userDataTable, systemDataRow);
                    break;
                case DataRowState.Deleted:
                    success = Delete(userDataTable, systemDataRow);
                    break;
            }

            return success;
        }

        /// <summary>
        /// Entry point for Added rows: passes the upper-cased ADD change code to the three-argument
        /// Create.
        /// </summary>
        private bool Create(DataTable userDataTable, DataRow systemDataRow)
        {
            bool success = false;

            string currentChangeCodeText = easyQuiltPatternsSystemUserDAO_Handler.ChangeCode.ADD.ToString().ToUpper();

            success = Create(userDataTable, systemDataRow, currentChangeCodeText);

            return success;
        }

        /// <summary>
        /// Inserts the row with SP_INSERT unless a row with its ID is already stored; in that case
        /// it hands over to Update with the same change code. So an Added row whose ID already
        /// exists ends up as an update.
        /// </summary>
        private bool Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            bool success = false;

            // The ID must be whole-number text; anything else makes Convert.ToInt32 throw before
            // any query runs.
            int id = System.Convert.ToInt32(systemDataRow[FIELD_MYWISHLISTQUILTPATTERNID].ToString());

            easyQuiltPatternsSystemUserDAO_Handler dataController = new easyQuiltPatternsSystemUserDAO_Handler();
            CommonFormatFunctions formatFunctions = new CommonFormatFunctions();

            // Exists runs its own SP_SELECT query rather than looking in userDataTable.
            bool exists = Exists(id);
            if (exists == true)
            {
                success = Update(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // Seven parameters in slot order: ID, quilt pattern ID, amount, quilt size ID,
                // rating ID, wish list ID, description.
                OleDbParameter[] spParm = new OleDbParameter[7];
                OleDbParameter parm;

                parm = new OleDbParameter(MYWISHLISTQUILTPATTERNID_PARAMETERNAME, systemDataRow[FIELD_MYWISHLISTQUILTPATTERNID]);
                spParm[MYWISHLISTQUILTPATTERNID_INDEX] = parm;

                int quiltPatternID = 0;
                // Text that isNumber rejects is sent as 0 instead of failing. The amount, size,
                // rating and list ID below follow the same rule.
                if (dataController.isNumber(systemDataRow[FIELD_MYWISHLISTQUILTPATTERNQUILTPATTERNID].ToString()) == true)
                {
                    quiltPatternID = System.Convert.ToInt32(systemDataRow[FIELD_MYWISHLISTQUILTPATTERNQUILTPATTERNID].ToString());
                }

                parm = new OleDbParameter(MYWISHLISTQUILTPATTERNQUILTPATTERNID_PARAMETERNAME, quiltPatternID);
                // The type is set explicitly for each numeric value. The ID parameter above has
                // none, so its type follows the row's value.
                parm.OleDbType = OleDbType.Integer;
                spParm[MYWISHLISTQUILTPATTERNQUILTPATTERNID_INDEX] = parm;

                decimal amount = new decimal(0);
                if (dataController.isNumber(systemDataRow[FIELD_MYWISHLISTQUILTPATTERNAMOUNT].ToString()) == true)
                {
                    amount = System.Convert.ToDecimal(systemDataRow[FIELD_MYWISHLISTQUILTPATTERNAMOUNT].ToString());
                }

                parm = new OleDbParameter(MYWISHLISTQUILTPATTERNAMOUNT_PARAMETERNAME, amount);
                parm.OleDbType = OleDbType.Decimal;
                spParm[MYWISHLISTQUILTPATTERNAMOUNT_INDEX] = parm;

                int quiltSizeID = 0;
                if (dataController.isNumber(systemDataRow[FIELD_MYWISHLISTQUILTPATTERNQUILTSIZEID].ToString()) == true)
                {
                    quiltSizeID = System.Convert.ToInt32(systemDataRow[FIELD_MYWISHLISTQUILTPATTERNQUILTSIZEID].ToString());
                }

                parm = new OleDbParameter(MYWISHLISTQUILTPATTERNQUILTSIZEID_PARAMETERNAME, quiltSizeID);
                parm.OleDbType = OleDbType.Integer;
                spParm[MYWISHLISTQUILTPATTERNQUILTSIZEID_INDEX] = parm;

                int ratingID = 0;
                if (dataController.isNumber(systemDataRow[FIELD_MYWISHLISTQUILTPATTERNRATINGID].ToString()) == true)
                {
                    ratingID = System.Convert.ToInt32(systemDataRow[FIELD_MYWISHLISTQUILTPATTERNRATINGID].ToString());
                }

                parm = new OleDbParameter(MYWISHLISTQUILTPATTERNRATINGID_PARAMETERNAME, ratingID);
                parm.OleDbType = OleDbType.Integer;
                spParm[MYWISHLISTQUILTPATTERNRATINGID_INDEX] = parm;

                int myWishListlistID = 0;
                if (dataController.isNumber(systemDataRow[FIELD_MYWISHLISTQUILTPATTERNMYWISHLISTLISTID].ToString()) == true)
                {
                    myWishListlistID = System.Convert.ToInt32(systemDataRow[FIELD_MYWISHLISTQUILTPATTERNMYWISHLISTLISTID].ToString());
                }

                parm = new OleDbParameter(MYWISHLISTQUILTPATTERNMYWISHLISTLISTID_PARAMETERNAME, myWishListlistID);
                parm.OleDbType = OleDbType.Integer;
                spParm[MYWISHLISTQUILTPATTERNMYWISHLISTLISTID_INDEX] = parm;

                // The description is passed through FormatStringForSave before it is sent.
                parm = new OleDbParameter(MYWISHLISTQUILTPATTERNDESCRIPTION_PARAMETERNAME, formatFunctions.FormatStringForSave(systemDataRow[FIELD_MYWISHLISTQUILTPATTERNDESCRIPTION].ToString()));
                spParm[MYWISHLISTQUILTPATTERNDESCRIPTION_INDEX] = parm;

                success = dataController.ExecuteSproc(SP_INSERT, spParm, dataController.UserConnectionString);
            }

            dataController = null;
            formatFunctions = null;

            return success;
        }

        /// <summary>
        /// Entry point for Modified rows: passes the upper-cased CHANGE change code to the
        /// three-argument Update.
        /// </summary>
        private bool Update(DataTable userDataTable, DataRow systemDataRow)
        {
            bool success = false;

            string currentChangeCodeText = easyQuiltPatternsSystemUserDAO_Handler.ChangeCode.CHANGE.ToString().ToUpper();

            success = Update(userDataTable, systemDataRow, currentChangeCodeText);

            return success;
        }

        /// <summary>
        /// Sends SP_UPDATE only when the row differs from its stored copy in userDataTable. When no
        /// row with this ID is stored, it inserts through Create instead.
        /// </summary>
        private bool Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            bool success = false;

            int id = System.Convert.ToInt32(systemDataRow[FIELD_MYWISHLISTQUILTPATTERNID].ToString());

            easyQuiltPatternsSystemUserDAO_Handler dataController = new easyQuiltPatternsSystemUserDAO_Handler();
            CommonFormatFunctions formatFunctions = new CommonFormatFunctions();
            CommonConvertFunctions convertFunctions = new CommonConvertFunctions();

            bool exists = Exists(id);
            // Create then runs Exists again, finds nothing and inserts. The handoff ends after one
            // step unless the stored row appears between the two queries.
            if (exists == false)
            {
                success = Create(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // The comparison uses userDataTable, fetched before the loop, not the fresh Exists
                // query. A row that Exists finds but userDataTable lacks counts as changed.
                DataRow userDataRow = Find(userDataTable, id);

                bool changed = false;
                if (userDataRow != null)
                {
                    changed = IsChanged(userDataRow, systemDataRow);
                }
                else
                {
                    changed = true;
                }

                if (changed == true)
                {
                    // Eight parameters in a different order from Create. Quilt pattern ID, amount,
                    // quilt size ID, rating ID, wish list ID, description and is-deleted fill
                    // slots 0 to 6, and the ID comes last in slot 7. Each constant and the value
                    // placed with it below must change together.
                    OleDbParameter[] spParm = new OleDbParameter[8];
                    OleDbParameter parm;

                    parm = new OleDbParameter(MYWISHLISTQUILTPATTERNID_PARAMETERNAME, systemDataRow[FIELD_MYWISHLISTQUILTPATTERNID]);
                    spParm[MYWISHLISTQUILTPATTERNLASTUPDATED_INDEX] = parm;

                    int quiltPatternID = 0;
                    if (dataController.isNumber(systemDataRow[FIELD_MYWISHLISTQUILTPATTERNQUILTPATTERNID].ToString()) == true)
                    {
                        quiltPatternID = System.Convert.ToInt32(systemDataRow[FIELD_MYWISHLISTQUILTPATTERNQUILTPATTERNID].ToString());
                    }

                    parm = new OleDbParameter(MYWISHLISTQUILTPATTERNQUILTPATTERNID_PARAMETERNAME, quiltPatternID);
                    parm.OleDbType = OleDbType.Integer;
                    spParm[MYWISHLISTQUILTPATTERNID_INDEX] = parm;

                    decimal amount = new decimal(0);
                    if (dataController.isNumber(systemDataRow[FIELD_MYWISHLISTQUILTPATTERNAMOUNT].ToString()) == true)
                    {
                        amount = System.Convert.ToDecimal(systemDataRow[FIELD_MYWISHLISTQUILTPATTERNAMOUNT].ToString());
                    }

                    parm = new OleDbParameter(MYWISHLISTQUILTPATTERNAMOUNT_PARAMETERNAME, amount);
                    parm.OleDbType = OleDbType.Decimal;
                    spParm[MYWISHLISTQUILTPATTERNQUILTPATTERNID_INDEX] = parm;

                    int quiltSizeID = 0;
                    if (dataController.isNumber(systemDataRow[FIELD_MYWISHLISTQUILTPATTERNQUILTSIZEID].ToString()) == true)
                    {
                        quiltSizeID = System.Convert.ToInt32(systemDataRow[FIELD_MYWISHLISTQUILTPATTERNQUILTSIZEID].ToString());
                    }

                    parm = new OleDbParameter(MYWISHLISTQUILTPATTERNQUILTSIZEID_PARAMETERNAME, quiltSizeID);
                    parm.OleDbType = OleDbType.Integer;
                    spParm[MYWISHLISTQUILTPATTERNAMOUNT_INDEX] = parm;

                    int ratingID = 0;
                    if (dataController.isNumber(systemDataRow[FIELD_MYWISHLISTQUILTPATTERNRATINGID].ToString()) == true)
                    {
                        ratingID = System.Convert.ToInt32(systemDataRow[FIELD_MYWISHLISTQUILTPATTERNRATINGID].ToString());
                    }

                    parm = new OleDbParameter(MYWISHLISTQUILTPATTERNRATINGID_PARAMETERNAME, ratingID);
                    parm.OleDbType = OleDbType.Integer;
                    spParm[MYWISHLISTQUILTPATTERNQUILTSIZEID_INDEX] = parm;

                    int myWishListlistID = 0;
                    if (dataController.isNumber(systemDataRow[FIELD_MYWISHLISTQUILTPATTERNMYWISHLISTLISTID].ToString()) == true)
                    {
                        myWishListlistID = System.Convert.ToInt32(systemDataRow[FIELD_MYWISHLISTQUILTPATTERNMYWISHLISTLISTID].ToString());
                    }

                    parm = new OleDbParameter(MYWISHLISTQUILTPATTERNMYWISHLISTLISTID_PARAMETERNAME, myWishListlistID);
                    parm.OleDbType = OleDbType.Integer;
                    spParm[MYWISHLISTQUILTPATTERNRATINGID_INDEX] = parm;

                    parm = new OleDbParameter(MYWISHLISTQUILTPATTERNDESCRIPTION_PARAMETERNAME, formatFunctions.FormatStringForSave(systemDataRow[FIELD_MYWISHLISTQUILTPATTERNDESCRIPTION].ToString()));
                    spParm[MYWISHLISTQUILTPATTERNMYWISHLISTLISTID_INDEX] = parm;

                    // The is-deleted value is read as text, turned into a boolean by
                    // ConvertStringToBoolean, then into an int by the handler's
                    // ConvertBooleanToInt.
                    parm = new OleDbParameter(MYWISHLISTQUILTPATTERNISDELETED_PARAMETERNAME, dataController.ConvertBooleanToInt(convertFunctions.ConvertStringToBoolean(systemDataRow[FIELD_MYWISHLISTQUILTPATTERNISDELETED].ToString())));
                    spParm[MYWISHLISTQUILTPATTERNDESCRIPTION_INDEX] = parm;

                    success = dataController.ExecuteSproc(SP_UPDATE, spParm, dataController.UserConnectionString);
                }
                else
                {
                    // A row changed back to its stored values (deleted, then undone) needs no
                    // query and counts as saved, so Save goes on to the rows after it.
                    success = true;
                }
            }

            dataController = null;
            formatFunctions = null;
            convertFunctions = null;

            return success;
        }

        /// <summary>
        /// Makes sure the row is stored, inserting it first with the DELETE change code if it
        /// isn't, then removes it with SP_DELETE by ID. The result is that of SP_DELETE alone; the
        /// insert's result is overwritten.
        /// </summary>
        private bool Delete(DataTable userDataTable, DataRow systemDataRow)
        {
            bool success = false;

            easyQuiltPatternsSystemUserDAO_Handler dataController = new easyQuiltPatternsSystemUserDAO_Handler();

            string currentChangeCodeText = easyQuiltPatternsSystemUserDAO_Handler.ChangeCode.DELETE.ToString().ToUpper();

            // A deleted row gives its values only as they were before the delete. It is brought
            // back and flagged before Create, which reads its columns, and is deleted again after.
            int id = System.Convert.ToInt32(systemDataRow[FIELD_MYWISHLISTQUILTPATTERNID, DataRowVersion.Original].ToString());
            systemDataRow.RejectChanges();
            systemDataRow[FIELD_MYWISHLISTQUILTPATTERNISDELETED] = true;

            // The insert only happens when no row with the original ID is stored. It uses the
            // restored values and the is-deleted flag set above.
            bool exists = Exists(id);
            if (exists == false)
            {
                success = Create(userDataTable, systemDataRow, currentChangeCodeText);
            }
            // Deleting again puts the row back in the Deleted state the caller left it in. Save's
            // AcceptChanges afterwards then removes it from the table.
            systemDataRow.Delete();

            OleDbParameter[] spParm = new OleDbParameter[1];
            OleDbParameter parm;

            parm = new OleDbParameter(MYWISHLISTQUILTPATTERNID_PARAMETERNAME, id);
            spParm[MYWISHLISTQUILTPATTERNID_INDEX] = parm;

            // SP_DELETE runs whether or not the insert above ran or worked.
            success = dataController.ExecuteSproc(SP_DELETE, spParm, dataController.UserConnectionString);

            return success;
        }

        /// <summary>
        /// Deletes every stored row of one wish list with a single SP_DELETE_BYMYWISHLISTLIST call.
        /// It first asks FindByMyWishListList for the list's rows, and when there are none it
        /// returns true without running the delete.
        /// </summary>
        public bool DeleteByMyWishListList(int wishListListID)
        {
            bool success = false;


            easyQuiltPatternsSystemUserDAO_Handler dataController = new easyQuiltPatternsSystemUserDAO_Handler();

            DataRow[] rows = FindByMyWishListList(wishListListID);
            if (rows.Length == 0)
            {
                success = true;
            }
            else
            {
                OleDbParameter[] spParm = new OleDbParameter[1];
                OleDbParameter parm;

                parm = new OleDbParameter(MYWISHLISTQUILTPATTERNMYWISHLISTLISTID_PARAMETERNAME, wishListListID);
                spParm[MYWISHLISTQUILTPATTERNID_INDEX] = parm;

                success = dataController.ExecuteSproc(SP_DELETE_BYMYWISHLISTLIST, spParm, dataController.UserConnectionString);
            }

            dataController = null;

            return success;
        }
        #endregion

        #region Find Methods
        /// <summary>
        /// Queries one ID with SP_SELECT and filters the fetched table to rows with that ID, so the
        /// array is empty when nothing is stored. Exists relies on that.
        /// </summary>
        public DataRow[] Find(int id)
        {
            easyQuiltPatternsSystemUserDAO_Handler dataController = new easyQuiltPatternsSystemUserDAO_Handler();

            OleDbParameter[] spParm = new OleDbParameter[1];
            OleDbParameter parm = new OleDbParameter(MYWISHLISTQUILTPATTERNID_PARAMETERNAME, id);
            spParm[MYWISHLISTQUILTPATTERNID_INDEX] = parm;

            DataTable loadedDataTable = dataController.GetUserDataTable(SP_SELECT, spParm, TABLE_NAME);


            // The filter is built from an int, so the expression is just the column name, " = "
            // and a number, e.g. "MYWISHLISTQUILTPATTERNID = 42".
            DataRow[] rows = loadedDataTable.Select(FIELD_MYWISHLISTQUILTPATTERNID + " = " + id);

            dataController = null;
            loadedDataTable = null;

            return rows;
        }

        /// <summary>
        /// Searches an already fetched table without any query and returns the first row with that
        /// ID, or null when none matches.
        /// </summary>
        public DataRow Find(DataTable userDataTable, int id)
        {
            DataRow row = null;

            DataRow[] rows = userDataTable.Select(FIELD_MYWISHLISTQUILTPATTERNID + " = " + id);
            if (rows != null)
            {
                if (rows.Length > 0)
                {
                    row = rows[0];
                }
            }

            return row;
        }


        /// <summary>
        /// Works like Find(int) but is keyed by wish list ID. DeleteByMyWishListList uses it to
        /// decide whether any rows are stored.
        /// </summary>
        public DataRow[] FindByMyWishListList(int wishListlistid)
        {
            easyQuiltPatternsSystemUserDAO_Handler dataController = new easyQuiltPatternsSystemUserDAO_Handler();

            OleDbParameter[] spParm = new OleDbParameter[1];
            OleDbParameter parm = new OleDbParameter(MYWISHLISTQUILTPATTERNMYWISHLISTLISTID_PARAMETERNAME, wishListlistid);
            spParm[MYWISHLISTQUILTPATTERNID_INDEX] = parm;

            DataTable loadedDataTable = dataController.GetUserDataTable(SP_SELECT_BYMYWISHLISTLIST, spParm, TABLE_NAME);

            DataRow[] rows = loadedDataTable.Select(FIELD_MYWISHLISTQUILTPATTERNMYWISHLISTLISTID + " = " + wishListlistid);

            dataController = null;
            loadedDataTable = null;

            return rows;
        }
        #endregion

        #region Exists Methods
        /// <summary>
        /// True when Find(id) returns at least one row. Each call is a database round trip, made
        /// anew by every Create, Update and Delete.
        /// </summary>
        public bool Exists(int id)
        {
            bool exists = false;

            DataRow[] rows = Find(id);

            if (rows.Length > 0)
            {
                exists = true;
            }

            return exists;
        }
        #endregion

        #region IsChanged Methods
        /// <summary>
        /// Compares nine columns by their string forms and reports a change at the first
        /// difference. It returns false when either row is null. DBNull.Value.ToString() is empty,
        /// so a DBNull in one row and an empty string in the other count as equal.
        /// </summary>
        public bool IsChanged(DataRow userDataRow, DataRow systemDataRow)
        {
            bool changed = false;

            if (userDataRow != null)
            {
                if (userDataRow != null && systemDataRow != null)
                {
                    if (userDataRow[FIELD_MYWISHLISTQUILTPATTERNID].ToString() != systemDataRow[FIELD_MYWISHLISTQUILTPATTERNID].ToString() ||
                        userDataRow[FIELD_MYWISHLISTQUILTPATTERNQUILTPATTERNID].ToString() != systemDataRow[FIELD_MYWISHLISTQUILTPATTERNQUILTPATTERNID].ToString() ||
                        userDataRow[FIELD_MYWISHLISTQUILTPATTERNAMOUNT].ToString() != systemDataRow[FIELD_MYWISHLISTQUILTPATTERNAMOUNT].ToString() ||
                        userDataRow[FIELD_MYWISHLISTQUILTPATTERNQUILTSIZEID].ToString() != systemDataRow[FIELD_MYWISHLISTQUILTPATTERNQUILTSIZEID].ToString() ||
                        userDataRow[FIELD_MYWISHLISTQUILTPATTERNRATINGID].ToString() != systemDataRow[FIELD_MYWISHLISTQUILTPATTERNRATINGID].ToString() ||
                        userDataRow[FIELD_MYWISHLISTQUILTPATTERNDESCRIPTION].ToString() != systemDataRow[FIELD_MYWISHLISTQUILTPATTERNDESCRIPTION].ToString() ||
                        userDataRow[FIELD_MYWISHLISTQUILTPATTERNLASTUPDATED].ToString() != systemDataRow[FIELD_MYWISHLISTQUILTPATTERNLASTUPDATED].ToString() ||
                        userDataRow[FIELD_MYWISHLISTQUILTPATTERNISDELETED].ToString() != systemDataRow[FIELD_MYWISHLISTQUILTPATTERNISDELETED].ToString() ||
                        userDataRow[FIELD_CHANGECODE].ToString() != systemDataRow[FIELD_CHANGECODE].ToString()
                        )
                    {
                        changed = true;
                    }
                }
            }

            return changed;
        }
        #endregion

        #region Utility Methods
        /// <summary>
        /// Hands the current nextID, SP_SELECT_MAXID, TABLE_NAME and the ID column to the handler's
        /// GetNextID. The result is kept in nextID, so the next call on this instance starts from
        /// it.
        /// </summary>
        public int GetNextID()
        {
            easyQuiltPatternsSystemUserDAO_Handler Common = new easyQuiltPatternsSystemUserDAO_Handler();
            nextID = Common.GetNextID(nextID, SP_SELECT_MAXID, TABLE_NAME, FIELD_MYWISHLISTQUILTPATTERNID);
            Common = null;
            return nextID;
        }

        /// <summary>
        /// Sets nextID to nextid before delegating, so the caller chooses the starting value the
        /// handler receives.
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
