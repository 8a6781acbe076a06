using System;
using System.Data;
using System.Data.OleDb;
using QuanoLix.easySuite.Controllers;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO
{
    /// <summary>
    /// Summary description for UserMyWishListFabric.
    /// </summary>
    public class UserMyWishListFabrics
    {
        #region Declarations
        /// <summary>
        /// This is set by LoadByMyWishListList and LoadByMyWishListLists. It stays null until one
        /// of them returns a table.
        /// </summary>
        public DataTable currentDataTable;
        #region Table & Field Names
        public readonly string TABLE_NAME = "MYWISHLISTFABRIC";
        public readonly string PLURAL_TABLE_NAME = "MYWISHLISTFABRICS";
        public readonly string MYWISHLISTFABRIC_TABLE_NAME = "MYWISHLISTFABRIC";
        public readonly string MYWISHLISTLIST_TABLE_NAME = "MYWISHLISTLIST";

        public readonly string FIELD_MYWISHLISTFABRICID = "MYWISHLISTFABRICID";
        public readonly string FIELD_MYWISHLISTFABRICFABRICID = "MYWISHLISTFABRICFABRICID";
        public readonly string FIELD_MYWISHLISTFABRICAMOUNT = "MYWISHLISTFABRICAMOUNT";
        public readonly string FIELD_MYWISHLISTFABRICMEASUREMENTID = "MYWISHLISTFABRICMEASUREMENTID";
        public readonly string FIELD_MYWISHLISTFABRICPRECUTID = "MYWISHLISTFABRICPRECUTID";
        public readonly string FIELD_MYWISHLISTFABRICRATINGID = "MYWISHLISTFABRICRATINGID";
		public readonly string FIELD_MYWISHLISTFABRICDESCRIPTION = "MYWISHLISTFABRICDESCRIPTION";
        public readonly string FIELD_MYWISHLISTFABRICMYWISHLISTLISTID = "MYWISHLISTFABRICMYWISHLISTLISTID";
        public readonly string FIELD_MYWISHLISTFABRICLASTUPDATED = "MYWISHLISTFABRICLASTUPDATED";
        public readonly string FIELD_MYWISHLISTFABRICISDELETED = "MYWISHLISTFABRICISDELETED";

        public readonly string FIELD_CHANGECODE = "ChangeCode";

        public readonly string FIELD_FABRICID = "FABRICID";
        public readonly string FIELD_FABRICNAME = "FABRICNAME";

        public readonly string FIELD_MEASUREMENTID = "MEASUREMENTID";
        public readonly string FIELD_MEASUREMENTNAME = "MEASUREMENTNAME";

        public readonly string FIELD_PRECUTID = "PRECUTID";
        public readonly string FIELD_PRECUTNAME = "PRECUTNAME";

        public readonly string FIELD_RATINGID = "RATINGID";
        public readonly string FIELD_RATINGNAME = "RATINGNAME";

        public readonly string FIELD_MYWISHLISTLISTID = "MYWISHLISTLISTID";
        public readonly string FIELD_MYWISHLISTLISTNAME = "MYWISHLISTLISTNAME";
        #endregion Table & Field Names

        #region Stored Procedure Names
        public readonly string SP_SELECT = "MYWISHLISTFABRIC_SELECT";
        public readonly string SP_SELECT_ALL = "MYWISHLISTFABRIC_SELECT_ALL";
        public readonly string SP_SELECT_TOP = "MYWISHLISTFABRIC_SELECT_TOP";
        public readonly string SP_SELECT_BYMYWISHLISTLIST = "MYWISHLISTFABRIC_SELECT_BYMYWISHLISTLIST";
        public readonly string SP_SELECT_BYMYWISHLISTLISTS = "MYWISHLISTFABRIC_SELECT_BYMYWISHLISTLISTS";
        public readonly string SP_SELECT_MAXID = "MYWISHLISTFABRIC_SELECT_MAXID";

        public readonly string SP_INSERT = "MYWISHLISTFABRIC_INSERT";
        public readonly string SP_UPDATE = "MYWISHLISTFABRIC_UPDATE";
        public readonly string SP_DELETE = "MYWISHLISTFABRIC_DELETE";
        public readonly string SP_DELETE_BYMYWISHLISTLIST = "MYWISHLISTFABRIC_DELETE_BYMYWISHLISTLIST";
        #endregion Stored Procedure Names

        #region FieldMap
        /// <summary>
        /// These are array slot positions for parameters. Create fills its insert array in this
        /// order.
        /// </summary>
        public readonly int MYWISHLISTFABRICID_INDEX = 0;
        public readonly int MYWISHLISTFABRICFABRICID_INDEX = 1;
        public readonly int MYWISHLISTFABRICAMOUNT_INDEX = 2;
        public readonly int MYWISHLISTFABRICMEASUREMENTID_INDEX = 3;
        public readonly int MYWISHLISTFABRICPRECUTID_INDEX = 4;
        public readonly int MYWISHLISTFABRICRATINGID_INDEX = 5;
        public readonly int MYWISHLISTFABRICMYWISHLISTLISTID_INDEX = 6;
		public readonly int MYWISHLISTFABRICDESCRIPTION_INDEX = 7;
        public readonly int MYWISHLISTFABRICLASTUPDATED_INDEX = 8;
        public readonly int MYWISHLISTFABRICISDELETED_INDEX = 9; 
        public readonly int MYWISHLISTFABRICCHANGECODE_INDEX = 10;
        #endregion FieldMap

        #region Parameter Names
        public readonly string MYWISHLISTFABRICID_PARAMETERNAME = "@MyWishListFabricID";
        public readonly string MYWISHLISTFABRICFABRICID_PARAMETERNAME = "@MyWishListFabricFabricID";
        public readonly string MYWISHLISTFABRICAMOUNT_PARAMETERNAME = "@MyWishListFabricAmount";
        public readonly string MYWISHLISTFABRICMEASUREMENTID_PARAMETERNAME = "@MyWishListFabricMeasurementID";
        public readonly string MYWISHLISTFABRICPRECUTID_PARAMETERNAME = "@MyWishListFabricPreCutID";
        public readonly string MYWISHLISTFABRICRATINGID_PARAMETERNAME = "@MyWishListFabricRatingID";
		public readonly string MYWISHLISTFABRICDESCRIPTION_PARAMETERNAME = "@MyWishListFabricDescription" ;
        public readonly string MYWISHLISTFABRICMYWISHLISTLISTID_PARAMETERNAME = "@MyWishListFabricMyWishListListID";
        public readonly string MYWISHLISTFABRICMYWISHLISTLISTIDS_PARAMETERNAME = "@MyWishListFabricMyWishListListIDS";
        public readonly string MYWISHLISTFABRICLASTUPDATED_PARAMETERNAME = "@MyWishListFabricLastUpdated";
        public readonly string MYWISHLISTFABRICISDELETED_PARAMETERNAME = "@MyWishListFabricIsDeleted";
        public readonly string MYWISHLISTFABRICCHANGECODE_PARAMETERNAME = "@MyWishListFabricChangeCode";

        public readonly string CATEGORYITEMID_PARAMETERNAME = "@CategoryItemID";
        public readonly string NUMBEROFROWS_PARAMETERNAME = "@NumberOfRows";

		
        #endregion Parameter Names

        /// <summary>
        /// This holds the last id that GetNextID issued on this instance. It starts at 0.
        /// </summary>
        private int nextID = 0;
        #endregion Declarations

        public UserMyWishListFabrics()
        {
        }

        #region Database Methods
        /// <summary>
        /// This function takes in a system datatable, gets the user datatable,
        /// calls the LoadUserData function and returns a systemMyWishListList datatable.
        /// </summary>
        /// <param name="systemDataTable"></param>
        /// <returns></returns>
        public DataTable Load(DataTable systemDataTable)
        {
            // Loads every stored user row and merges it into the system table by id. If the system
            // table has no id column, it is returned unchanged and the user rows are not used.
            easyFabricsSystemUserDAO_Handler userFabricsHandler = new easyFabricsSystemUserDAO_Handler();

            DataTable userDataTable = userFabricsHandler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            // Without this column, LoadUserData would have no key to match rows on. The check
            // avoids that case instead of letting it fail.
            if (systemDataTable.Columns.Contains(FIELD_MYWISHLISTFABRICID))
            {
                systemDataTable = userFabricsHandler.LoadUserData(systemDataTable, userDataTable, FIELD_MYWISHLISTFABRICID, FIELD_MYWISHLISTFABRICISDELETED);
            }
            
            userFabricsHandler = null;
            userDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// This function takes in a system datatable, gets the user datatable,
        /// calls the LoadUserData function and returns a systemMyWishListList datatable.
        /// </summary>
        /// <param name="systemDataTable"></param>
        /// <returns></returns>
        public DataTable Load(DataTable systemDataTable, int id)
        {
            // Loads only the single user row for this id, then merges it into the system table
            // with the id passed on.
            easyFabricsSystemUserDAO_Handler userFabricsHandler = new easyFabricsSystemUserDAO_Handler();
            
            // With OLE DB, stored procedure parameters are bound by position, not by name. The
            // single slot here is index 0, which MYWISHLISTFABRICID_INDEX happens to equal.
            OleDbParameter[] userParameters = new OleDbParameter[1];
            OleDbParameter userParameter = new OleDbParameter(MYWISHLISTFABRICID_PARAMETERNAME, id);
            userParameters[MYWISHLISTFABRICID_INDEX] = userParameter;

            DataTable userDataTable = userFabricsHandler.GetUserDataTable(SP_SELECT, userParameters, TABLE_NAME);
            
            systemDataTable = userFabricsHandler.LoadUserData(systemDataTable, userDataTable, FIELD_MYWISHLISTFABRICID, FIELD_MYWISHLISTFABRICISDELETED, id);
                        
            userFabricsHandler = null;
            userDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// This function takes in a system datatable, gets the user datatable,
        /// calls the LoadUserData function and returns a systemMyWishListList datatable.
        /// </summary>
        /// <param name="systemDataTable"></param>
        /// <returns></returns>
        public DataTable LoadTop(DataTable systemDataTable, int numberOfRows)
        {
            // Loads the first numberOfRows user rows, then merges them into the system table. The
            // row count goes into slot 0, the only slot in the array.
            easyFabricsSystemUserDAO_Handler userFabricsHandler = new easyFabricsSystemUserDAO_Handler();
            
            OleDbParameter[] userParameters = new OleDbParameter[1];
            OleDbParameter userParameter = new OleDbParameter(NUMBEROFROWS_PARAMETERNAME, numberOfRows);
            userParameters[MYWISHLISTFABRICID_INDEX] = userParameter;

            DataTable userDataTable = userFabricsHandler.GetUserDataTable(SP_SELECT_TOP, userParameters, TABLE_NAME);

            systemDataTable = userFabricsHandler.LoadUserData(systemDataTable, userDataTable, FIELD_MYWISHLISTFABRICID, FIELD_MYWISHLISTFABRICISDELETED);
            
            userFabricsHandler = null;
            userDataTable = null;

            return systemDataTable;
        }

        /// <summary>
        /// This function takes in a wishListListID and gets the 
        /// user datatable.
        /// </summary>
        /// <param name="systemDataTable"></param>
        /// <returns></returns>
        public DataTable LoadByMyWishListList(int wishListListID)
        {
            // Unlike the Load overloads, this does not merge with system data. The loaded table
            // becomes currentDataTable instead.
            easyFabricsSystemUserDAO_Handler userFabricsHandler = new easyFabricsSystemUserDAO_Handler();

            OleDbParameter[] userParameters = new OleDbParameter[1];
            OleDbParameter userParameter = new OleDbParameter(MYWISHLISTFABRICMYWISHLISTLISTID_PARAMETERNAME, wishListListID);
            userParameters[MYWISHLISTFABRICID_INDEX] = userParameter;

            DataTable userDataTable = userFabricsHandler.GetUserDataTable(SP_SELECT_BYMYWISHLISTLIST, userParameters, TABLE_NAME);
            
            // currentDataTable is replaced only when a table comes back. A null result leaves the
            // previous table in place and is returned as null.
            if (userDataTable != null)
            {
                userDataTable.TableName = TABLE_NAME;
                currentDataTable = userDataTable;
                // The loaded rows are marked Unchanged, so a later Save on this table only sees
                // edits made after loading.
                currentDataTable.AcceptChanges();
            }
            
            userFabricsHandler = null;

            return userDataTable;
        }

        /// <summary>
        /// This function takes in a wishListIDs string and gets the 
        /// user datatable.
        /// </summary>
        /// <param name="systemDataTable"></param>
        /// <returns></returns>
        public DataTable LoadByMyWishListLists(string wishListListIDs)
        {
            // The list ids are passed as one string parameter. The stored procedure decides how
            // that string is split.
            easyFabricsSystemUserDAO_Handler userFabricsHandler = new easyFabricsSystemUserDAO_Handler();

            OleDbParameter[] userParameters = new OleDbParameter[1];
            OleDbParameter userParameter = new OleDbParameter(MYWISHLISTFABRICMYWISHLISTLISTIDS_PARAMETERNAME, wishListListIDs);
            userParameters[MYWISHLISTFABRICID_INDEX] = userParameter;

            DataTable userDataTable = userFabricsHandler.GetUserDataTable(SP_SELECT_BYMYWISHLISTLISTS, userParameters, TABLE_NAME);
            
            if (userDataTable != null)
            {
                userDataTable.TableName = TABLE_NAME;
                currentDataTable = userDataTable;
                currentDataTable.AcceptChanges();
            }
            
            userFabricsHandler = null;

            return userDataTable;
        }

        /// <summary>
        /// This function updates the user datatable based on
        /// the system datatable. 
        /// </summary>
        /// <param name="systemDataTable"></param>
        /// <returns>bool, for success or failure of updates</returns>
        public bool Save(DataTable systemDataTable)
        {
            // Outcome rules: a null table returns false, a table with no pending changes returns
            // true, and otherwise the result of the last SaveData call is returned.
            bool returnValue = false;
            bool anyStateChanged = false;

            easyFabricsSystemUserDAO_Handler userFabricsHandler = new easyFabricsSystemUserDAO_Handler();

            // The full user table is read once and passed to every SaveData call. This avoids
            // re-reading it for each row.
            DataTable userDataTable = userFabricsHandler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            if (systemDataTable != null)
            {
                // The rows are read into an array first, as accepting a Deleted row removes it from
                // the table.
                foreach (DataRow systemDataRow in systemDataTable.Select("", "", DataViewRowState.CurrentRows | DataViewRowState.Deleted))
                {
                    // Only Added, Modified and Deleted rows reach SaveData. Detached rows are not
                    // Unchanged either, but SaveData has no case for them and returns false.
                    if (systemDataRow.RowState != DataRowState.Unchanged)
                    {
                        anyStateChanged = true;
                        returnValue = SaveData(userDataTable, systemDataRow);
                        if (!returnValue)
                        {
                            // The first failed row stops the loop, so the rows after it are not
                            // sent to the database; they and the failed row keep their changes
                            // for a later Save call.
                            break;
                        }
                        // A row saved is accepted, so a later Save does not send it again.
                        systemDataRow.AcceptChanges();
                    }
                }

                // An empty or untouched table counts as success.
                if (anyStateChanged == false)
                {
                    returnValue = true;
                }
            }

            userFabricsHandler = null;
            userDataTable = null;

            return returnValue;
        }

        /// <summary>
        /// This function updates the user datatable based on
        /// the system datatable and the id int. 
        /// </summary>
        /// <param name="systemDataTable"></param>
        /// <returns>bool, for success or failure of updates</returns>
        public bool Save(DataTable systemDataTable, int id)
        {
            // Unlike Save(DataTable), this returns false both when the row is missing and when the
            // row has no pending change.
            bool returnValue = false;

            easyFabricsSystemUserDAO_Handler userFabricsHandler = new easyFabricsSystemUserDAO_Handler();

            OleDbParameter[] userParameters = new OleDbParameter[1];
            OleDbParameter userParameter = new OleDbParameter(MYWISHLISTFABRICID_PARAMETERNAME, id);
            userParameters[MYWISHLISTFABRICID_INDEX] = userParameter;

            DataTable userDataTable = userFabricsHandler.GetUserDataTable(SP_SELECT, userParameters, TABLE_NAME);

            if (systemDataTable.Columns.Contains(FIELD_MYWISHLISTFABRICID))
            {
                DataRow[] foundRows;
                // The filter is built as text, for example "MYWISHLISTFABRICID = 42". Only the
                // first match is saved.
                foundRows = systemDataTable.Select(FIELD_MYWISHLISTFABRICID + " = " + id);

                if (foundRows != null)
                {
                    if (foundRows.Length > 0)
                    {
                        if (foundRows[0].RowState != DataRowState.Unchanged)
                        {
                            returnValue = SaveData(userDataTable, foundRows[0]);
                        }
                    }
                }
            }

            userFabricsHandler = null;
            userDataTable = null;

            return returnValue;
        }

        /// <summary>
        /// This function takes in a user datatable row and a system datatable row,
        /// determines the DataRowState and runs the correct database method of 
        /// Create, Update or Delete.  
        /// </summary>
        /// <returns>bool, for success or failure of data to be saved</returns>
        private bool SaveData(DataTable userDataTable, DataRow systemDataRow)
        {
            // Any other row state, such as Detached, leaves the result false and touches nothing.
            bool returnValue = false;
            switch (systemDataRow.RowState)
            {
                case DataRowState.Added:
                    returnValue = Create(userDataTable, systemDataRow);
                    break;
                case DataRowState.Modified:
                    returnValue = Update(userDataTable, systemDataRow);
                    break;
                case DataRowState.Deleted:
                    returnValue = Delete(userDataTable, systemDataRow);
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// This function takes in a user datatable and a system datatable row,
        /// determines the default ChangeCode, calls Create with the currentChangeCodeText
        /// parameter and returns a bool for success or failure of data to be saved.
        /// </summary>
        /// <returns>bool, for success or failure of data to be saved</returns>
        private bool Create(DataTable userDataTable, DataRow systemDataRow)
        {
            bool returnValue = false;
            // The change code is the ChangeCode enum name in upper case, here "ADD".
            string currentChangeCodeText = Enum.GetName(typeof(easyFabricsSystemUserDAO_Handler.ChangeCode), easyFabricsSystemUserDAO_Handler.ChangeCode.ADD).ToString().ToUpper();

            returnValue = Create(userDataTable, systemDataRow, currentChangeCodeText);
            return returnValue;
        }

        /// <summary>
        /// This function takes in a user datatable and a system datatable row,
        /// checks if the id already exists, and then inserts the new data 
        /// using the background insert stored procedure.
        /// </summary>
        /// <returns>bool, for success or false of data to be saved</returns>
        private bool Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            bool returnValue = false;
            // The id is read through its string form. An empty or non-numeric id throws here
            // before any database call is made.
            int id = Convert.ToInt32(systemDataRow[FIELD_MYWISHLISTFABRICID].ToString());
            easyFabricsSystemUserDAO_Handler userFabricsHandler = new easyFabricsSystemUserDAO_Handler();
            CommonFormatFunctions cff = new CommonFormatFunctions();

            // If the id is already stored, the insert becomes an update, so a re-added row does
            // not produce a duplicate key. Update does the reverse for missing ids, so a caller
            // never needs to know which of the two applies.
            bool exists = Exists(id);
            if (exists)
            {
                returnValue = Update(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // Eight slots are filled in FieldMap order, from id (0) through description (7).
                // Because OLE DB binds by position, this order must match the parameter order of
                // the insert procedure.
                OleDbParameter[] userParameters = new OleDbParameter[8];

                // @MyWishListFabricID
                OleDbParameter userParameter = new OleDbParameter(MYWISHLISTFABRICID_PARAMETERNAME, systemDataRow[FIELD_MYWISHLISTFABRICID]);
                userParameters[MYWISHLISTFABRICID_INDEX] = userParameter;
                         
                // @MyWishListFabricFabricID
                int fabricID = 0;
                // Any value that isNumber rejects, including DBNull or an empty value, is stored
                // as 0 rather than raising an error. The same rule applies to every numeric field
                // below.
                if (userFabricsHandler.isNumber(systemDataRow[FIELD_MYWISHLISTFABRICFABRICID].ToString()))
                {
                    fabricID = Convert.ToInt32(systemDataRow[FIELD_MYWISHLISTFABRICFABRICID].ToString());
                }
                userParameter = new OleDbParameter(MYWISHLISTFABRICFABRICID_PARAMETERNAME, fabricID);
                // The type is set explicitly so the provider does not have to infer it from the
                // boxed value.
                userParameter.OleDbType = OleDbType.Integer;
                userParameters[MYWISHLISTFABRICFABRICID_INDEX] = userParameter;
                
                // @MyWishListFabricAmount
                decimal fabricAmount = 0;
                if (userFabricsHandler.isNumber(systemDataRow[FIELD_MYWISHLISTFABRICAMOUNT].ToString()))
                {
                    // Convert.ToDecimal(string) follows the current culture. For example, "2.5"
                    // becomes 2.5 under an invariant or English culture.
                    fabricAmount = Convert.ToDecimal(systemDataRow[FIELD_MYWISHLISTFABRICAMOUNT].ToString());
                }
                userParameter = new OleDbParameter(MYWISHLISTFABRICAMOUNT_PARAMETERNAME, fabricAmount);
                userParameter.OleDbType = OleDbType.Decimal;
                userParameters[MYWISHLISTFABRICAMOUNT_INDEX] = userParameter;
                         
                //@MyWishListFabricMeasurementID
                int measurementID = 0;
                if (userFabricsHandler.isNumber(systemDataRow[FIELD_MYWISHLISTFABRICMEASUREMENTID].ToString()))
                {
                    measurementID = Convert.ToInt32(systemDataRow[FIELD_MYWISHLISTFABRICMEASUREMENTID].ToString());
                }
                userParameter = new OleDbParameter(MYWISHLISTFABRICMEASUREMENTID_PARAMETERNAME, measurementID);
                userParameter.OleDbType = OleDbType.Integer;
                userParameters[MYWISHLISTFABRICMEASUREMENTID_INDEX] = userParameter;
                         
                //@MyWishListFabricPreCutID
                int preCutID = 0;
                if (userFabricsHandler.isNumber(systemDataRow[FIELD_MYWISHLISTFABRICPRECUTID].ToString()))
                {
                    preCutID = Convert.ToInt32(systemDataRow[FIELD_MYWISHLISTFABRICPRECUTID].ToString());
                }
                userParameter = new OleDbParameter(MYWISHLISTFABRICPRECUTID_PARAMETERNAME, preCutID);
                userParameter.OleDbType = OleDbType.Integer;
                userParameters[MYWISHLISTFABRICPRECUTID_INDEX] = userParameter;
                         
                //@MyWishListFabricRatingID
                int ratingID = 0;
                if (userFabricsHandler.isNumber(systemDataRow[FIELD_MYWISHLISTFABRICRATINGID].ToString()))
                {
                    ratingID = Convert.ToInt32(systemDataRow[FIELD_MYWISHLISTFABRICRATINGID].ToString());
                }
                userParameter = new OleDbParameter(MYWISHLISTFABRICRATINGID_PARAMETERNAME, ratingID);
                userParameter.OleDbType = OleDbType.Integer;
                userParameters[MYWISHLISTFABRICRATINGID_INDEX] = userParameter;
         
                //@MyWishListFabricMyWishListListID
                int myWishListListID = 0;
                if (userFabricsHandler.isNumber(systemDataRow[FIELD_MYWISHLISTFABRICMYWISHLISTLISTID].ToString()))
                {
                    myWishListListID = Convert.ToInt32(systemDataRow[FIELD_MYWISHLISTFABRICMYWISHLISTLISTID].ToString());
                }
                userParameter = new OleDbParameter(MYWISHLISTFABRICMYWISHLISTLISTID_PARAMETERNAME, myWishListListID);
                userParameter.OleDbType = OleDbType.Integer;
                userParameters[MYWISHLISTFABRICMYWISHLISTLISTID_INDEX] = userParameter;
                
                //@MyWishListFabricDescription
                userParameter = new OleDbParameter(MYWISHLISTFABRICDESCRIPTION_PARAMETERNAME, cff.FormatStringForSave(systemDataRow[FIELD_MYWISHLISTFABRICDESCRIPTION].ToString()));
                userParameters[MYWISHLISTFABRICDESCRIPTION_INDEX] = userParameter;

                returnValue = userFabricsHandler.ExecuteSproc(SP_INSERT, userParameters, userFabricsHandler.UserConnectionString);
            }

            userFabricsHandler = null;
			cff = null;
			
            return returnValue;
        }

        /// <summary>
        /// This function takes in a user datatable and a system datatable row
        /// auto-sets the ChangeCode and calls the Update function with the 
        /// currentChangeCode parameter.  This function returns a bool
        /// for success or failure of data to be saved.
        /// </summary>
        /// <returns>bool, for success or failure of data to be saved</returns>
        private bool Update(DataTable userDataTable, DataRow systemDataRow)
        {
            bool returnValue = false;
            // The change code here is "CHANGE". It is the same enum name rule that Create uses.
            string currentChangeCodeText = Enum.GetName(typeof(easyFabricsSystemUserDAO_Handler.ChangeCode), easyFabricsSystemUserDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();

            returnValue = Update(userDataTable, systemDataRow, currentChangeCodeText);
            return returnValue;
        }

        /// <summary>
        /// This function takes in a user datatable and a system datatable row,
        /// checks if the row id exists in the database, then gets the user row, detects changes
        /// between the two rows and runs the update stored procedure with the system row values.
        /// This function returns a bool for success or failure of data to be saved.
        /// </summary>
        /// <returns>bool, for success or failure of data to be saved</returns>
        private bool Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            bool returnValue = false;
            int id = Convert.ToInt32(systemDataRow[FIELD_MYWISHLISTFABRICID].ToString());
            easyFabricsSystemUserDAO_Handler userFabricsHandler = new easyFabricsSystemUserDAO_Handler();
            CommonFormatFunctions cff = new CommonFormatFunctions();
            CommonConvertFunctions ccf = new CommonConvertFunctions();
            
            // A missing id is inserted instead, which mirrors the exists check in Create.
            bool exists = Exists(id);
            if (exists == false)
            {
                returnValue = Create(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // The matching row is taken from the user table passed in, not from a fresh query.
                // That table can differ from what Exists just saw.
                DataRow userDataRow = Find(userDataTable, id);
                
                bool rowIsChanged = false;
                // With no local copy to compare against, the row is treated as changed and always
                // written.
                if (userDataRow != null)
                {
                    rowIsChanged = IsChanged(userDataRow, systemDataRow);
                }
                else
                {
                    rowIsChanged = true;
                }

                // When nothing differs, there is nothing to write: no procedure runs and the row
                // counts as saved.
                returnValue = !rowIsChanged;
                if (rowIsChanged)
                {
                    // Nine slots are filled here, adding the deleted flag to the fields that
                    // Create sends. OLE DB sends them in array slot order, not in the order they
                    // are built.
                    OleDbParameter[] userParameters = new OleDbParameter[9];

                    // @MyWishListFabricID
                    OleDbParameter userParameter = new OleDbParameter(MYWISHLISTFABRICID_PARAMETERNAME, systemDataRow[FIELD_MYWISHLISTFABRICID]);
                    userParameters[MYWISHLISTFABRICLASTUPDATED_INDEX] = userParameter;

                    // @MyWishListFabricFabricID
                    int fabricID = 0;
                    if (userFabricsHandler.isNumber(systemDataRow[FIELD_MYWISHLISTFABRICFABRICID].ToString()))
                    {
                        fabricID = Convert.ToInt32(systemDataRow[FIELD_MYWISHLISTFABRICFABRICID].ToString());
                    }
                    userParameter = new OleDbParameter(MYWISHLISTFABRICFABRICID_PARAMETERNAME, fabricID);
                    userParameter.OleDbType = OleDbType.Integer;
                    userParameters[MYWISHLISTFABRICID_INDEX] = userParameter;
                    
                    // @MyWishListFabricAmount
                    decimal fabricAmount = 0;
                    if (userFabricsHandler.isNumber(systemDataRow[FIELD_MYWISHLISTFABRICAMOUNT].ToString()))
                    {
                        fabricAmount = Convert.ToDecimal(systemDataRow[FIELD_MYWISHLISTFABRICAMOUNT].ToString());
                    }
                    userParameter = new OleDbParameter(MYWISHLISTFABRICAMOUNT_PARAMETERNAME, fabricAmount);
                    userParameter.OleDbType = OleDbType.Decimal;
                    userParameters[MYWISHLISTFABRICFABRICID_INDEX] = userParameter;
                    
                    //@MyWishListFabricMeasurementID
                    int measurementID = 0;
                    if (userFabricsHandler.isNumber(systemDataRow[FIELD_MYWISHLISTFABRICMEASUREMENTID].ToString()))
                    {
                        measurementID = Convert.ToInt32(systemDataRow[FIELD_MYWISHLISTFABRICMEASUREMENTID].ToString());
                    }
                    userParameter = new OleDbParameter(MYWISHLISTFABRICMEASUREMENTID_PARAMETERNAME, measurementID);
                    userParameter.OleDbType = OleDbType.Integer;
                    userParameters[MYWISHLISTFABRICAMOUNT_INDEX] = userParameter;
                    
                    //@MyWishListFabricPreCutID
                    int preCutID = 0;
                    if (userFabricsHandler.isNumber(systemDataRow[FIELD_MYWISHLISTFABRICPRECUTID].ToString()))
                    {
                        preCutID = Convert.ToInt32(systemDataRow[FIELD_MYWISHLISTFABRICPRECUTID].ToString());
                    }
                    userParameter = new OleDbParameter(MYWISHLISTFABRICPRECUTID_PARAMETERNAME, preCutID);
                    userParameter.OleDbType = OleDbType.Integer;
                    userParameters[MYWISHLISTFABRICMEASUREMENTID_INDEX] = userParameter;
                    
                    //@MyWishListFabricRatingID
                    int ratingID = 0;
                    if (userFabricsHandler.isNumber(systemDataRow[FIELD_MYWISHLISTFABRICRATINGID].ToString()))
                    {
                        ratingID = Convert.ToInt32(systemDataRow[FIELD_MYWISHLISTFABRICRATINGID].ToString());
                    }
                    userParameter = new OleDbParameter(MYWISHLISTFABRICRATINGID_PARAMETERNAME, ratingID);
                    userParameter.OleDbType = OleDbType.Integer;
                    userParameters[MYWISHLISTFABRICPRECUTID_INDEX] = userParameter;
                    
                    //@MyWishListFabricMyWishListListID
                    int myWishListListID = 0;
                    if (userFabricsHandler.isNumber(systemDataRow[FIELD_MYWISHLISTFABRICMYWISHLISTLISTID].ToString()))
                    {
                        myWishListListID = Convert.ToInt32(systemDataRow[FIELD_MYWISHLISTFABRICMYWISHLISTLISTID].ToString());
                    }
                    userParameter = new OleDbParameter(MYWISHLISTFABRICMYWISHLISTLISTID_PARAMETERNAME, myWishListListID);
                    userParameter.OleDbType = OleDbType.Integer;
                    userParameters[MYWISHLISTFABRICRATINGID_INDEX] = userParameter;
                    
                    //@MyWishListFabricDescription
                    userParameter = new OleDbParameter(MYWISHLISTFABRICDESCRIPTION_PARAMETERNAME, cff.FormatStringForSave(systemDataRow[FIELD_MYWISHLISTFABRICDESCRIPTION].ToString()));
                    userParameters[MYWISHLISTFABRICMYWISHLISTLISTID_INDEX] = userParameter;
                    
                    //@MyWishListFabricIsDeleted
                    userParameter = new OleDbParameter(MYWISHLISTFABRICISDELETED_PARAMETERNAME, userFabricsHandler.ConvertBooleanToInt(ccf.ConvertStringToBoolean(systemDataRow[FIELD_MYWISHLISTFABRICISDELETED].ToString())));
                    userParameters[MYWISHLISTFABRICDESCRIPTION_INDEX] = userParameter;                    

                    returnValue = userFabricsHandler.ExecuteSproc(SP_UPDATE, userParameters, userFabricsHandler.UserConnectionString);
                }
            }

            userFabricsHandler = null;
			cff = null;
			ccf = null;

            return returnValue;
        }

        /// <summary>
        /// This function takes in a user datatable and a system datatable row
        /// checks if the id exists, and if not it runs the create function.
        /// Then it runs the delete function and sets the IsDeleted flag to true.  
        /// This function returns a bool for success or failure of data to be saved.
        /// </summary>
        /// <returns>bool, for success or failure of data to be saved</returns>
        private bool Delete(DataTable userDataTable, DataRow systemDataRow)
        {
            // The change code for this path is "DELETE".
            bool returnValue = false;
            easyFabricsSystemUserDAO_Handler userHandler = new easyFabricsSystemUserDAO_Handler();
            string currentChangeCodeText = Enum.GetName(typeof(easyFabricsSystemUserDAO_Handler.ChangeCode), easyFabricsSystemUserDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();

            int id = Convert.ToInt32(systemDataRow[FIELD_MYWISHLISTFABRICID, DataRowVersion.Original].ToString());
            // A deleted row has no current values, so its original values are restored while
            // the flag is set and Create runs, and the row is deleted again afterwards.
            bool wasDeleted = systemDataRow.RowState == DataRowState.Deleted;
            if (wasDeleted)
            {
                systemDataRow.RejectChanges();
            }
            // The flag is set on the system row before Create may copy that row into the user
            // store.
            systemDataRow[FIELD_MYWISHLISTFABRICISDELETED] = true;

            bool exists = Exists(id);
            // A row that was never stored is first inserted, and then the delete procedure runs on
            // it.
            if (exists == false)
            {
                returnValue = Create(userDataTable, systemDataRow, currentChangeCodeText);
            }
            if (wasDeleted)
            {
                systemDataRow.Delete();
            }
            
            OleDbParameter[] userParameters = new OleDbParameter[1];
            OleDbParameter userParameter = new OleDbParameter(MYWISHLISTFABRICID_PARAMETERNAME, systemDataRow[FIELD_MYWISHLISTFABRICID, DataRowVersion.Original]);
            userParameters[MYWISHLISTFABRICID_INDEX] = userParameter;
            // This overwrites any result from Create, so the return value reflects only the delete
            // procedure.
            returnValue = userHandler.ExecuteSproc(SP_DELETE, userParameters, userHandler.UserConnectionString);

            return returnValue;
        }

        /// <summary>
        /// This function takes in a wishListListID, checks to see if any rows
        /// exist for that myWishListListID, and then deletes the data using the
        /// background delete stored procedure.
        /// </summary>
        /// <returns>bool, for success or false of data to be deleted</returns>
        public bool DeleteByMyWishListList(int wishListListID)
        {
            bool returnValue = false;

            easyFabricsSystemUserDAO_Handler userHandler = new easyFabricsSystemUserDAO_Handler();

            // The user store is queried first. When the list has no rows, nothing is executed and
            // the call counts as success.
            DataRow[] foundRows = FindByMyWishListList(wishListListID);
            if (foundRows.Length == 0)
            {
                returnValue = true;
            }
            else
            {
                OleDbParameter[] userParameters = new OleDbParameter[1];
                // The list id goes into slot 0, the only slot the delete procedure gets.
                OleDbParameter userParameter = new OleDbParameter(MYWISHLISTFABRICMYWISHLISTLISTID_PARAMETERNAME, wishListListID);
                userParameters[MYWISHLISTFABRICID_INDEX] = userParameter;
                returnValue = userHandler.ExecuteSproc(SP_DELETE_BYMYWISHLISTLIST, userParameters, userHandler.UserConnectionString);
            }

            userHandler = null;

            return returnValue;
        }
        #endregion Database Methods

        #region Helper Methods

        /// <summary>
        /// This function takes in the id and returns the collection of
        /// rows pertaining to the MyWishListFabricID.
        /// </summary>
        /// <returns>DataRow[]</returns>
        public DataRow[] Find(int id)
        {
            // This queries the user store directly for the id and does not use currentDataTable.
            easyFabricsSystemUserDAO_Handler userMyWishListListsHandler = new easyFabricsSystemUserDAO_Handler();

            OleDbParameter[] userParameters = new OleDbParameter[1];
            OleDbParameter userParameter = new OleDbParameter(MYWISHLISTFABRICID_PARAMETERNAME, id);
            userParameters[MYWISHLISTFABRICID_INDEX] = userParameter;

            DataTable userDataTable = userMyWishListListsHandler.GetUserDataTable(SP_SELECT, userParameters, TABLE_NAME);

            // The returned rows are filtered again by id. An empty array means the id is not
            // stored.
            DataRow[] foundRows = userDataTable.Select(FIELD_MYWISHLISTFABRICID + " = " + id);

            userMyWishListListsHandler = null;
            userDataTable = null;

            return foundRows;
        }

        /// <summary>
        /// This function takes in a user datatable and id and returns the first
        /// row pertaining to the MyWishListFabricID.
        /// </summary>
        /// <returns>DataRow</returns>
        public DataRow Find(DataTable userDataTable, int id)
        {
            // Returns null when nothing matches. The filter text is built the same way as in
            // Save(DataTable, int).
            DataRow returnRow = null;
            DataRow[] foundRows = userDataTable.Select(FIELD_MYWISHLISTFABRICID + " = " + id);

            if (foundRows != null)
            {
                if (foundRows.Length > 0)
                {
                    returnRow = foundRows[0];
                }
            }

            return returnRow;
        }

        /// <summary>
        /// This function takes in the MyWishListListID and returns the collection of
        /// rows pertaining to the MyWishListListID.
        /// </summary>
        /// <returns>DataRow[]</returns>
        public DataRow[] FindByMyWishListList(int wishListlistid)
        {
            // This queries the user store for the list and re-filters by list id, so the array
            // contains only that list's rows.
            easyFabricsSystemUserDAO_Handler userMyWishListListsHandler = new easyFabricsSystemUserDAO_Handler();

            OleDbParameter[] userParameters = new OleDbParameter[1];
            OleDbParameter userParameter = new OleDbParameter(MYWISHLISTFABRICMYWISHLISTLISTID_PARAMETERNAME, wishListlistid);
            userParameters[MYWISHLISTFABRICID_INDEX] = userParameter;

            DataTable userDataTable = userMyWishListListsHandler.GetUserDataTable(SP_SELECT_BYMYWISHLISTLIST, userParameters, TABLE_NAME);

            DataRow[] foundRows = userDataTable.Select(FIELD_MYWISHLISTFABRICMYWISHLISTLISTID + " = " + wishListlistid);

            userMyWishListListsHandler = null;
            userDataTable = null;

            return foundRows;
        }

        /// <summary>
        /// This function takes in the id and returns true or false depending
        /// on if the MyWishListFabricID exists in the table.
        /// </summary>
        /// <returns>bool</returns>
        public bool Exists(int id)
        {
            // Each call runs a database query through Find, so Create, Update and Delete each cost
            // one extra round trip.
            bool returnValue = false;
            DataRow[] foundRows = Find(id);
            if (foundRows.Length > 0)
            {
                returnValue = true;
            }
            return returnValue;
        }

        /// <summary>
        /// This function takes in the user datarow and the system datarow
        /// compares the rows and returns a bool value of true or false depending
        /// on if the rows are equal or not.
        /// </summary>
        /// <returns>bool</returns>
        public bool IsChanged(DataRow userDataRow, DataRow systemDataRow)
        {
            // If either row is null, the result is false, meaning "not changed".
            bool returnValue = false;
            if ((userDataRow != null) && (systemDataRow != null))
            {
                // Values are compared as strings. DBNull and an empty string both become "", so
                // they count as equal. LastUpdated and ChangeCode are compared too, and both rows
                // must have those columns or an exception is thrown.
                if ((userDataRow[FIELD_MYWISHLISTFABRICID].ToString() != systemDataRow[FIELD_MYWISHLISTFABRICID].ToString()) ||
                    (userDataRow[FIELD_MYWISHLISTFABRICFABRICID].ToString() != systemDataRow[FIELD_MYWISHLISTFABRICFABRICID].ToString()) ||
                    (userDataRow[FIELD_MYWISHLISTFABRICAMOUNT].ToString() != systemDataRow[FIELD_MYWISHLISTFABRICAMOUNT].ToString()) ||
                    (userDataRow[FIELD_MYWISHLISTFABRICMEASUREMENTID].ToString() != systemDataRow[FIELD_MYWISHLISTFABRICMEASUREMENTID].ToString()) ||
                    (userDataRow[FIELD_MYWISHLISTFABRICPRECUTID].ToString() != systemDataRow[FIELD_MYWISHLISTFABRICPRECUTID].ToString()) ||
                    (userDataRow[FIELD_MYWISHLISTFABRICRATINGID].ToString() != systemDataRow[FIELD_MYWISHLISTFABRICRATINGID].ToString()) ||
                    (userDataRow[FIELD_MYWISHLISTFABRICDESCRIPTION].ToString() != systemDataRow[FIELD_MYWISHLISTFABRICDESCRIPTION].ToString()) ||
                    (userDataRow[FIELD_MYWISHLISTFABRICLASTUPDATED].ToString() != systemDataRow[FIELD_MYWISHLISTFABRICLASTUPDATED].ToString()) ||
                    (userDataRow[FIELD_MYWISHLISTFABRICISDELETED].ToString() != systemDataRow[FIELD_MYWISHLISTFABRICISDELETED].ToString()) ||
                    (userDataRow[FIELD_CHANGECODE].ToString() != systemDataRow[FIELD_CHANGECODE].ToString()))
                {
                    returnValue = true;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// This function returns the next id for inserting new rows.
        /// </summary>
        /// <returns>int</returns>
        public int GetNextID()
        {
            // The nextID field is passed in and stored back, so the value carries over between
            // calls on the same instance.
            easyFabricsSystemUserDAO_Handler userHandler = new easyFabricsSystemUserDAO_Handler();

            nextID = userHandler.GetNextID(nextID, SP_SELECT_MAXID, TABLE_NAME, FIELD_MYWISHLISTFABRICID);

            userHandler = null;
            return nextID;
        }

        /// <summary>
        /// Override for getting the next ID
        /// </summary>
        /// <param name="nextid"></param>
        /// <returns></returns>
        public int GetNextID(int nextid)
        {
            // The caller's value seeds nextID before the handler works out the next id. Each call
            // replaces any value kept from earlier calls.
            nextID = nextid;
            nextID = GetNextID();

            return nextID;
        }
        #endregion Helper Methods
    }
}
