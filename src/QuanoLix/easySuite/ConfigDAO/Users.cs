/*
 * Keeps a user table in currentDataTable, loaded through USER_SELECT_ALL or USER_SELECT, and edits
 * it in memory. Add appends a new row, Change overwrites the fields of the row found by user name
 * through the handler's SetField, and Remove sets USERISDELETED on that row. Save passes
 * currentDataTable to UserUsers.Save. Most methods have an overload that first replaces
 * currentDataTable with a caller's table, so the table passed last is the one every later call
 * works on. GetNextID computes the highest USERID once and then asks UserUsers for each next
 * value.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Windows.Forms;
using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.DALController;

namespace QuanoLix.easySuite.ConfigDAO
{
	public class Users
	{
		#region Fields

		/// <summary>
		/// Name given to every table fetched here and passed to the handler as the table to fill.
		/// </summary>
		public readonly string TABLE_NAME = "USER";
        public readonly string PLURAL_TABLE_NAME = "USERS";

        public readonly string FIELD_USERID = "USERID";
        public readonly string FIELD_USERNAME = "USERNAME";
        public readonly string FIELD_USEREMAIL = "USEREMAIL";
        public readonly string FIELD_USERCOMPANY = "USERCOMPANY";
        public readonly string FIELD_USERADDRESS = "USERADDRESS";
        public readonly string FIELD_USERCITY = "USERCITY";
        public readonly string FIELD_USERSTATE = "USERSTATE";
        public readonly string FIELD_USERZIP = "USERZIP";
        public readonly string FIELD_USERCOUNTRY = "USERCOUNTRY";
        public readonly string FIELD_USERPHONE = "USERPHONE";
        public readonly string FIELD_USERPURCHASEDFROM = "USERPURCHASEDFROM";
        public readonly string FIELD_USERCOMPUTERNAME = "USERCOMPUTERNAME";
        public readonly string FIELD_USERISDELETED = "USERISDELETED";

        public readonly string SP_SELECT = "USER_SELECT"; // @UserName 
        public readonly string SP_SELECT_ALL = "USER_SELECT_ALL";
 
        /// <summary>
        /// Parameter slots for the user procedures. Only USERNAME_INDEX, slot 0, is used in this
        /// class.
        /// </summary>
        public readonly int USERNAME_INDEX = 0;
        public readonly int USEREMAIL_INDEX = 1;
        public readonly int USERCOMPANY_INDEX = 2;
        public readonly int USERADDRESS_INDEX = 3;
        public readonly int USERCITY_INDEX = 4;
        public readonly int USERSTATE_INDEX = 5;
        public readonly int USERZIP_INDEX = 6;
        public readonly int USERCOUNTRY_INDEX = 7;
        public readonly int USERPHONE_INDEX = 8;
        public readonly int USERPURCHASED_INDEX = 9;
        public readonly int USERCOMPUTERNAME_INDEX = 10;
        public readonly int USERISDELETED_INDEX = 11;

        public readonly string USERNAME_PARAMETERNAME = "@UserName";
        public readonly string USEREMAIL_PARAMETERNAME = "@UserEmail";
        public readonly string USERCOMPANY_PARAMETERNAME = "@UserCompany";
        public readonly string USERADDRESS_PARAMETERNAME = "@UserAddress";
        public readonly string USERCITY_PARAMETERNAME = "@UserCity";
        public readonly string USERSTATE_PARAMETERNAME = "@UserState";
        public readonly string USERZIP_PARAMETERNAME = "@UserZip";
        public readonly string USERCOUNTRY_PARAMETERNAME = "@UserCountry";
        public readonly string USERPHONE_PARAMETERNAME = "@UserPhone";
        public readonly string USERPURCHASEDFROM_PARAMETERNAME = "@UserPurchasedFrom";
        public readonly string USERCOMPUTERNAME_PARAMETERNAME = "@UserComputerName";
        public readonly string USERISDELETED_PARAMETERNAME = "@UserIsDeleted";

        /// <summary>
        /// 0 means the highest USERID has not been computed yet. GetNextID recomputes it only while
        /// the value is 0.
        /// </summary>
        private int nextID = 0;

        /// <summary>
        /// The table that Find, Add, Change, Remove and Save all act on. Load replaces it, and so
        /// does any overload that takes a DataTable.
        /// </summary>
        public DataTable currentDataTable;
        #endregion

        #region Constructors	

        public Users()
        {

         }

        #endregion

        #region Methods

        /// <summary>
        /// Fetches all users and makes them the current table with no pending row states. A null
        /// fetch leaves currentDataTable unchanged and returns null.
        /// </summary>
        public DataTable Load()
        {
            easySuiteConfigDAO_Handler objeasySuiteConfigDAO_Handler = new easySuiteConfigDAO_Handler();
            DataTable userDataTable = objeasySuiteConfigDAO_Handler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
            if (userDataTable != null)
            {
                userDataTable.TableName = TABLE_NAME;
                currentDataTable = userDataTable;
                currentDataTable.AcceptChanges();
            }

            objeasySuiteConfigDAO_Handler = null;
            return userDataTable;
        }

        /// <summary>
        /// Fetches only the users matching name through USER_SELECT. The result replaces
        /// currentDataTable.
        /// </summary>
        public DataTable Load( string name )
        {
            easySuiteConfigDAO_Handler objeasySuiteConfigDAO_Handler = new easySuiteConfigDAO_Handler();

            OleDbParameter[] oleDbParameters = new OleDbParameter[1];

            OleDbParameter usernameParameter = new OleDbParameter(USERNAME_PARAMETERNAME, name);

            oleDbParameters[USERNAME_INDEX] = usernameParameter;

            DataTable userDataTable = objeasySuiteConfigDAO_Handler.GetUserDataTable(SP_SELECT, oleDbParameters, TABLE_NAME);
            if (userDataTable != null)
            {
                userDataTable.TableName = TABLE_NAME;
                currentDataTable = userDataTable;
                currentDataTable.AcceptChanges();
            }

            objeasySuiteConfigDAO_Handler = null;
            return userDataTable;
        }

        /// <summary>
        /// Replaces currentDataTable with the caller's table before searching, so later calls work
        /// on that table too.
        /// </summary>
        public DataRow Find(DataTable dataTable, string name)
        {
            currentDataTable = dataTable;

            DataRow dataRow = Find(name);

            return dataRow;

        }

        /// <summary>
        /// A table with neither columns nor rows counts as not loaded. A table that has columns but
        /// zero rows is kept, and the search then returns null without querying. If Load returns
        /// null, currentDataTable becomes null and Rows.Count throws.
        /// </summary>
        public DataRow Find(string name)
        {
            DataRow resultDataRow = null;

            if (currentDataTable == null
                || 
                ( currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0 )
                )
            {
                // The load is narrowed to this name. Later Find calls for other names search only
                // this subset and return null while it stays current.
                currentDataTable = Load(name);
            }

            if (currentDataTable.Rows.Count > 0)
            {
                DataRow[] objDataRows = null;
                string tickChar = "'";
                // name must be non-null, because Contains is called on it. Quotes are doubled, so
                // a'b becomes USERNAME = 'a''b'.
                if (name.Contains(tickChar))
                {
                    name = name.Replace(tickChar, "''");
                }
                objDataRows = currentDataTable.Select(FIELD_USERNAME + " = '" + name + "'");
                if (objDataRows.Length > 0)
                {
                    resultDataRow = objDataRows[0];
                }
            }

            return resultDataRow;
        }

        /// <summary>
        /// Returns whatever UserUsers.Save reports for currentDataTable, which may be null if
        /// nothing has been loaded.
        /// </summary>
        public bool Save()
        {
            bool objSuccessful = false;

            UserUsers objUserUsers = new UserUsers();

            objSuccessful = objUserUsers.Save(currentDataTable);
 
            objUserUsers = null;

            return objSuccessful;

        }

        /// <summary>
        /// Makes the caller's table current and saves it. The table stays current afterwards.
        /// </summary>
        public bool Save(DataTable dataTable)
        {
            bool objSuccessful = false;

            currentDataTable = dataTable;

            objSuccessful = Save();

            return objSuccessful;
        }

        /// <summary>
        /// Makes the caller's table current and appends the user to it.
        /// </summary>
        public bool Add( DataTable dataTable
                        , string username
                        , string useremail
                        , string usercompany
                        , string useraddress
                        , string usercity
                        , string userstate
                        , string userzip
                        , string usercountry
                        , string userphone
                        , string userpurchasedfrom
                        , string usercomputername
                          ) 
        {
            bool objSuccessful = false;

            currentDataTable = dataTable;

            objSuccessful = Add(username
                                , useremail
                                , usercompany
                                , useraddress
                                , usercity
                                , userstate
                                , userzip
                                , usercountry
                                , userphone    
                                , userpurchasedfrom
                                , usercomputername
                                );

            return objSuccessful;
        }

        /// <summary>
        /// Loads all users when no table is held, then appends a row in the Added state. USERID and
        /// USERISDELETED are not set here, so they take the column defaults.
        /// </summary>
        public bool Add( string username
                        , string useremail
                        , string usercompany
                        , string useraddress
                        , string usercity
                        , string userstate
                        , string userzip
                        , string usercountry
                        , string userphone
                        , string userpurchasedfrom
                        , string usercomputername
                          )
        {

            bool objSuccessful = false;

            if (currentDataTable == null
                ||
                (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0)
                )
            {
                currentDataTable = Load();
            }

            DataRow dataRow = currentDataTable.NewRow();

            // Each assignment throws ArgumentException if the table lacks that column. These lines
            // are outside the try block, so the exception reaches the caller.
            dataRow[FIELD_USERNAME] = username;
            dataRow[FIELD_USEREMAIL] = useremail;
            dataRow[FIELD_USERCOMPANY] = usercompany;
            dataRow[FIELD_USERADDRESS] = useraddress;
            dataRow[FIELD_USERCITY] = usercity;
            dataRow[FIELD_USERSTATE] = userstate;
            dataRow[FIELD_USERZIP] = userzip;
            dataRow[FIELD_USERCOUNTRY] = usercountry;
            dataRow[FIELD_USERPHONE] = userphone;
            dataRow[FIELD_USERPURCHASEDFROM] = userpurchasedfrom;
            dataRow[FIELD_USERCOMPUTERNAME] = usercomputername;

            // Only the Rows.Add exception is caught, such as a constraint violation. In that case
            // the method returns false and the row is not added.
            try
            {
                currentDataTable.Rows.Add(dataRow);
                objSuccessful = true;
            }
            catch ( Exception exc )
            {
                string  Msg  = exc.Message;
                string  Info = exc.StackTrace;
                objSuccessful = false;
            }

            return objSuccessful;
        }

        /// <summary>
        /// Makes the caller's table current and applies the change to it.
        /// </summary>
        public bool Change(DataTable dataTable
                        , string username
                        , string useremail
                        , string usercompany
                        , string useraddress
                        , string usercity
                        , string userstate
                        , string userzip
                        , string usercountry
                        , string userphone
                        , string userpurchasedfrom
                        , string usercomputername
                          )
        {
            bool objSuccessful = false;

            currentDataTable = dataTable;

            objSuccessful = Change( username
                                , useremail
                                , usercompany
                                , useraddress
                                , usercity
                                , userstate
                                , userzip
                                , usercountry
                                , userphone
                                , userpurchasedfrom
                                , usercomputername
                                );

            return objSuccessful;
        }

        /// <summary>
        /// Updates an existing user or adds a new one, and returns false as soon as one SetField
        /// fails.
        /// </summary>
        public bool Change( string username
                        , string useremail
                        , string usercompany
                        , string useraddress
                        , string usercity
                        , string userstate
                        , string userzip
                        , string usercountry
                        , string userphone
                        , string userpurchasedfrom
                        , string usercomputername
                          )
        {
            bool objSuccessful = false;

            DataRow dataRow = Find(username);
            // When no row is found, the table is reloaded in full and the user is added. A
            // narrowed table or a caller's table is dropped before the add.
            if (dataRow == null)
            {
                currentDataTable = Load();
                objSuccessful = Add(username
                    , useremail
                    , usercompany
                    , useraddress
                    , usercity
                    , userstate
                    , userzip
                    , usercountry
                    , userphone
                    , userpurchasedfrom
                    , usercomputername
                    );
            }
            else
            {
                easySuiteConfigDAO_Handler objeasySuiteConfigDAO_Handler = new easySuiteConfigDAO_Handler();

                // The fields are set in order, and each step runs only if the previous one
                // succeeded. If one fails partway, the fields before it stay changed. USERNAME is
                // written with the same value it was found by.
                objSuccessful = objeasySuiteConfigDAO_Handler.SetField(currentDataTable, dataRow, FIELD_USERNAME, username);
                if (objSuccessful)
                {
                    objSuccessful = objeasySuiteConfigDAO_Handler.SetField(currentDataTable, dataRow, FIELD_USEREMAIL, useremail);
                }
                if (objSuccessful)
                {
                    objSuccessful = objeasySuiteConfigDAO_Handler.SetField(currentDataTable, dataRow, FIELD_USERCOMPANY, usercompany);
                }
                if (objSuccessful)
                {
                    objSuccessful = objeasySuiteConfigDAO_Handler.SetField(currentDataTable, dataRow, FIELD_USERADDRESS, useraddress);
                }
                if (objSuccessful)
                {
                    objSuccessful = objeasySuiteConfigDAO_Handler.SetField(currentDataTable, dataRow, FIELD_USERCITY, usercity);
                }
                if (objSuccessful)
                {
                    objSuccessful = objeasySuiteConfigDAO_Handler.SetField(currentDataTable, dataRow, FIELD_USERSTATE, userstate);
                }
                if (objSuccessful)
                {
                    objSuccessful = objeasySuiteConfigDAO_Handler.SetField(currentDataTable, dataRow, FIELD_USERZIP, userzip);
                }
                if (objSuccessful)
                {
                    objSuccessful = objeasySuiteConfigDAO_Handler.SetField(currentDataTable, dataRow, FIELD_USERCOUNTRY, usercountry);
                }
                if (objSuccessful)
                {
                    objSuccessful = objeasySuiteConfigDAO_Handler.SetField(currentDataTable, dataRow, FIELD_USERPHONE, userphone);
                }
                if (objSuccessful)
                {
                    objSuccessful = objeasySuiteConfigDAO_Handler.SetField(currentDataTable, dataRow, FIELD_USERPURCHASEDFROM, userpurchasedfrom);
                }
                if (objSuccessful)
                {
                    objSuccessful = objeasySuiteConfigDAO_Handler.SetField(currentDataTable, dataRow, FIELD_USERCOMPUTERNAME, usercomputername);
                }

                objeasySuiteConfigDAO_Handler = null;
            }

            return objSuccessful;
        }

        /// <summary>
        /// Makes the caller's table current and marks the user as deleted in it.
        /// </summary>
        public bool Remove(DataTable dataTable, string name)
        {
            bool objSuccessful = false;

            currentDataTable = dataTable;

            objSuccessful = Remove(name);

            return objSuccessful;
        }

        /// <summary>
        /// Sets USERISDELETED to true instead of removing the row. Returns false when the name is
        /// not found.
        /// </summary>
        public bool Remove(string name)
        {
            bool objSuccessful = false;

            DataRow objDataRow = Find(name);
            if (objDataRow != null)
            {
                easySuiteConfigDAO_Handler objeasySuiteConfigDAO_Handler = new easySuiteConfigDAO_Handler();

                objSuccessful = objeasySuiteConfigDAO_Handler.SetField(currentDataTable, objDataRow, FIELD_USERISDELETED, true);

                objeasySuiteConfigDAO_Handler = null;
            }

            return objSuccessful;
        }

        /// <summary>
        /// Uses Find, so it may load from the database when no table is held.
        /// </summary>
        public bool Exists(string name)
        {
            bool found = false;
            DataRow dataRow = Find(name);
            if (dataRow != null)
            {
                found = true;
            }

            return found;
        }

        /// <summary>
        /// While nextID is 0, the full user list is loaded if needed and the handler computes the
        /// highest USERID. Every call then passes nextID to UserUsers.GetNextID and keeps the
        /// result for the next call.
        /// </summary>
        public int GetNextID()
        {
            if ( nextID == 0)
            {
                easySuiteConfigDAO_Handler objeasySuiteConfigDAO_Handler = new easySuiteConfigDAO_Handler();

                if (currentDataTable == null
                    ||
                    (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0)
                    )
                {
                    currentDataTable = Load();
                }

                // With a highest USERID of 12, nextID becomes 12 before UserUsers is asked for the
                // next value.
                nextID = objeasySuiteConfigDAO_Handler.GetCurrentHighestID(currentDataTable,
                                                                           FIELD_USERID);
                
                objeasySuiteConfigDAO_Handler = null;
            }

            UserUsers objUserUsers = new UserUsers();

            nextID = objUserUsers.GetNextID(nextID);

            objUserUsers = null;
            
            return nextID;
        }
        #endregion


    }
}
