using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
    /// <summary>
    /// This data access object class implements the table methods 
    /// that work with the module datatable, the users data repository,
    /// and the application system's data repository.
    /// </summary>
    public class Threads
    {

        /// <summary>Represents the table that has been loaded or currently worked on.</summary>
        public DataTable currentDataTable;

        /// <summary>This field indicates if system threads are to be saved -- this "SystemEditor_password" field normally indicates an administrator.</summary>
        public bool saveSystemThreads = false;

        /// <summary>Represents the underlying table's name.</summary>
        public readonly string TABLE_NAME = "THREAD";

        /// <summary>Represents the table's plural names, usually used in labels.</summary>
        public readonly string PLURAL_TABLE_NAME = "THREADS";

        /// <summary>Represents the brand foreign table's column name in this table.</summary>
        public readonly string BRAND_TABLE_NAME = "BRAND";

        /// <summary>Represents the manufacturer foreign table's column name in this table.</summary>
        public readonly string MANUFACTURER_TABLE_NAME = "MANUFACTURER";

        /// <summary>Represents the color family foreign table's column name in this table.</summary>
        public readonly string COLORFAMILY_TABLE_NAME = "CATEGORYITEM";

        #region Table Fields

        #region Key

        /// <summary>Represents the table's key.</summary>
        public readonly string FIELD_THREADID = "THREADID";

        /// <summary>Represents the table's brand manufacturer key field.</summary>
        public readonly string FIELD_THREADBRANDMANUFACTURERID = "BRANDMANUFACTURERID";

        /// <summary>Represents the table's manufacturer name field.</summary>
        public readonly string FIELD_MANUFACTURERNAME = "MANUFACTURERNAME";

        #endregion

        #region Brand

        /// <summary>Represents the table's foreign key to the brand.</summary>
        public readonly string FIELD_THREADBRANDID = "THREADBRANDID";

        /// <summary>Represents the table's brand field.</summary>
        public readonly string FIELD_BRANDNAME = "BRANDDISPLAYNAME";

        #endregion

        #region ThreadColorFamily

        /// <summary>Represents the table's foreign key to the color family.</summary>
        public readonly string FIELD_THREADCOLORFAMILYID = "COLORFAMILYID";

        /// <summary>Represents the table's color family field.</summary>
        public readonly string FIELD_COLORFAMILYNAME = "COLORFAMILYDISPLAYNAME";

        #endregion

        #region Name

        /// <summary>Represents the table's name field.</summary>
        public readonly string FIELD_THREADNAME = "THREADNAME";

        #endregion

        #region Color

        /// <summary>Represents the table's color field.</summary>
        public readonly string FIELD_THREADCOLOR = "THREADCOLOR";

        public readonly string FIELD_RED = "RED";
        public readonly string FIELD_GREEN = "GREEN";
        public readonly string FIELD_BLUE = "BLUE";

        #endregion

        #region Is Variegated

        /// <summary>Represents the table's variegated field.</summary>
        public readonly string FIELD_THREADISVARIEGATED = "ISVARIEGATED";

        #endregion

        #region Swatch

        /// <summary>Represents the table's swatch field.</summary>
        public readonly string FIELD_THREADSWATCH = "THREADSWATCH";

        #endregion

        #region Is Deleted

        /// <summary>Represents the table's deleted field.</summary>
        public readonly string FIELD_THREADISDELETED = "ISDELETED";

        #endregion

        #region Inventory

        public readonly string FIELD_ISININVENTORY = "ISININVENTORY";
        public readonly string FIELD_INVENTORYAMOUNT = "INVENTORYAMOUNT";
        public readonly string FIELD_INVENTORYLOCATION = "INVENTORYLOCATION";
        public readonly string FIELD_INVENTORYNOTES = "INVENTORYNOTES";
        public readonly string FIELD_THREADINVENTORYID = "THREADINVENTORYID";

        #endregion

        #region Matching Percentage

        /// <summary>Represents the table's matching percentage field.</summary>
        public readonly string FIELD_THREADPERCENTAGEMATCH = "PERCENTAGEMATCH";

        #endregion

        #region Foreign Fields

        public readonly string FIELD_MANUFACTURERID = "MANUFACTURERID";
        public readonly string FIELD_BRANDID = "BRANDID";

        public readonly string FIELD_CATEGORYITEMID = "CATEGORYITEMID";
        public readonly string FIELD_CATEGORYITEMNAME = "CATEGORYITEMNAME";

        #endregion

        #endregion

        #region Table Fields Indexes

        public readonly int THREADID_INDEX = 0;
        public readonly int THREADBRANDID_INDEX = 1;
        public readonly int THREADCOLORFAMILYID_INDEX = 2;
        public readonly int THREADNAME_INDEX = 3;
        public readonly int THREADCOLOR_INDEX = 4;
        public readonly int THREADRED_INDEX = 5;
        public readonly int THREADGREEN_INDEX = 6;
        public readonly int THREADBLUE_INDEX = 7;
        public readonly int THREADSWATCH_INDEX = 8;
        public readonly int THREADISVARIEGATED_INDEX = 9;
        public readonly int THREADISDELETED_INDEX = 10;

        #endregion

        #region Stored Procedure Names

        /// <summary>Represents the stored procedure to get a single instance of this table's data.</summary>
        public readonly string SP_SELECT = "THREAD_SELECT";

        /// <summary>Represents the stored procedure to get all of this table's data.</summary>
        public readonly string SP_SELECT_ALL = "THREAD_SELECT_ALL";

        /// <summary>Represents the stored procedure to get a single instance of this table's data by the instance's name.</summary>
        public readonly string SP_SELECT_BYNAME = "THREAD_SELECT_BYNAME";

        /// <summary>Represents the stored procedure to get a single instance of this table's data by the instance's color.</summary>
        public readonly string SP_SELECT_BYTHREADS = "THREAD_SELECT_BYTHREADS";

        /// <summary>Represents the stored procedure to get a single instance of this table's data by the instance's brand.</summary>
        public readonly string SP_SELECT_BYBRAND = "THREAD_SELECT_BYBRAND";

        /// <summary>Represents the stored procedure to get a single instance of this table's data by the instance's brand.</summary>
        public readonly string SP_SELECT_BYBRANDS = "THREAD_SELECT_BYBRANDS";

        /// <summary>Represents the stored procedure to get all instance's of this table's data that match the specified color, percentage, and color family.</summary>
        public readonly string SP_SELECT_BYISINCLUDED = "THREAD_SELECT_BYISINCLUDED";

        /// <summary>Represents the stored procedure to get all instance's of this table's data that match the specified color, percentage, and color family.</summary>
        public readonly string SP_SELECT_MATCHES = "THREAD_SELECT_MATCHES_BYRGB";

        #endregion

        #region Stored Procedure Parameter Names

        public readonly string THREADID_PARAMETERNAME = "@ThreadID";
        public readonly string THREADBRANDID_PARAMETERNAME = "@ThreadBrandID";
        public readonly string THREADCOLORFAMILYID_PARAMETERNAME = "@ThreadColorFamilyID";
        public readonly string THREADNAME_PARAMETERNAME = "@ThreadName";
        public readonly string THREADCOLOR_PARAMETERNAME = "@ThreadColor";
        public readonly string THREADRED_PARAMETERNAME = "@ThreadRed";
        public readonly string THREADGREEN_PARAMETERNAME = "@ThreadGreen";
        public readonly string THREADBLUE_PARAMETERNAME = "@ThreadBlue";
        public readonly string THREADSWATCH_PARAMETERNAME = "@ThreadSwatch";
        public readonly string THREADISVARIEGATED_PARAMETERNAME = "@ThreadOsVaroegated";
        public readonly string THREADISDELETED_PARAMETERNAME = "@ThreadIsDeleted";

        public readonly string THREADMATCHINGPERCENTAGE_PARAMETERNAME = "@MatchingPercentage";
        public readonly string THREADIDSLIST_PARAMETERNAME = "@ThreadIDsList";
        public readonly string BRANDIDSLIST_PARAMETERNAME = "@BrandIDsList";

        public readonly string THREADREDMIN_PARAMETERNAME = "@ThreadRedMin";
        public readonly string THREADREDMAX_PARAMETERNAME = "@ThreadRedMax";
        public readonly string THREADGREENMIN_PARAMETERNAME = "@ThreadGreenMin";
        public readonly string THREADGREENMAX_PARAMETERNAME = "@ThreadGreenMax";
        public readonly string THREADBLUEMIN_PARAMETERNAME = "@ThreadBlueMin";
        public readonly string THREADBLUEMAX_PARAMETERNAME = "@ThreadBlueMax";
        public readonly string ISININVENTORY_PARAMETERNAME = "@IsInInventory";
        public readonly string SAMEASINVENTORY_PARAMETERNAME = "@SameAsInventory";
        public readonly string INVENTORYCHARTIDSLIST_PARAMETERNAME = "@InventoryChartIDsList";
        public readonly string INCLUDEVARIEGATED_PARAMETERNAME = "@IncludeVariegated";
        public readonly string NOTTHREADID_PARAMETERNAME = "@NotThreadID";
        public readonly string NUMBEROFROWS_PARAMETERNAME = "@NumberOfRows";

        public readonly string BRANDISINCLUDED_PARAMETERNAME = "@BrandIsIncluded";

        #endregion

        #region RGB Limit Indexes

        public readonly int REDMIN_INDEX = 0;
        public readonly int REDMAX_INDEX = 1;
        public readonly int GREENMIN_INDEX = 2;
        public readonly int GREENMAX_INDEX = 3;
        public readonly int BLUEMIN_INDEX = 4;
        public readonly int BLUEMAX_INDEX = 5;

        #endregion

        #region Constructors

        /// <summary>
        /// This is the default constructor for this DAO class.
        /// </summary>
        public Threads()
        {
        }

        #endregion

        #region Public Methods

        #region Load

        /// <summary>
        /// This method loads a data table with all the data w/o 
        /// the foreign key values using the stored procedure.
        /// The stored procedure was decided to be used instead
        /// of creating the select command dynamically because
        /// it can help in keeping with the n-tier services
        /// design of easyRY.
        /// <para>
        /// It also takes the the new table and uses
        /// the methods of the UserThreads controller
        /// class to set the current changes to the database.
        /// </para>
        /// </summary>
        /// <returns>DataTable representing the table's data.</returns>
        public DataTable Load()
        {
            // declare the dataaccess object for the system threads
            easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();
            // get the system data table with the given stored procedure
            DataTable result = dao.GetSystemDataTable(SP_SELECT_ALL, null, TABLE_NAME);
            // A null result skips the post-processing, but SetForeignKeys below still runs on the
            // previous currentDataTable.
            if (result != null)
            {
                // declare the userthreads Business class
                UserThreads userThreads = new UserThreads();
                // set the foreign values
                result = userThreads.Load(result);
                // set the table name
                result.TableName = TABLE_NAME;
                // set the current data view
                this.currentDataTable = result;
                // accept all changes to the current data table
                currentDataTable.AcceptChanges();
                // dispose object
                userThreads = null;
            }

            // set the foreign keys
            this.SetForeignKeys();

            // dispose object
            dao = null;

            // return data
            return result;
        }

        /// <summary>
        /// This method loads a data table using 
        /// method overload chosing which one
        /// depending on the number of parameters.
        /// <para>
        /// In this method the new table's foreign 
        /// keys are proveded and thus when the table
        /// comes back to this method for final adjustment
        /// to the table and before it is returned the method will
        /// set all foreign key values.
        /// </para>
        /// </summary>
        /// <param name="id">This is the id that will be inserted in the the sql parameter.</param>
        /// <returns>DataTable representing the table's data.</returns>
        public DataTable Load(int id)
        {
            // Foreign values are always added by this overload.
            DataTable result = this.Load(id, ApplicationData.SET_FOREIGNVALUES_TRUE);
            return result;
        }

        /// <summary>
        /// This method loads a data table using 
        /// method overload chosing which one
        /// depending on the number of parameters.
        /// <para>
        /// This is one of the main methods that are
        /// used to load the view data in the application;
        /// therfore, an option for adding the foreign
        /// values has been included.
        /// </para>
        /// </summary>
        /// <param name="id">This is the id that will be inserted in the the sql parameter.</param>
        /// <param name="addForeignValues">This indicates if the foreign values shsould be added to the dataatable.</param>
        /// <returns>DataTable representing the table's data.</returns>
        public DataTable Load(int id, bool addForeignValues)
        {
            // declare the dataaccess object for the system country
            easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();
            // declare the database parameters
            OleDbParameter[] parameters = new OleDbParameter[1];
            // declare the database parameter for the id
            OleDbParameter idParameter = new OleDbParameter(THREADID_PARAMETERNAME, id);
            // set the database parameter for the id
            parameters[THREADID_INDEX] = idParameter;
            // get the system data table with the given stored procedure, parameters, and table name
            DataTable result = dao.GetSystemDataTable(SP_SELECT, parameters, TABLE_NAME);
            // This result is post-processed with UserThreads, keyed by the requested id.
            if (result != null)
            {
                // declare the userbrands Business class
                UserThreads userBrands = new UserThreads();
                // set the foreign values
                result = userBrands.Load(result, id);
                // set the table name
                result.TableName = TABLE_NAME;
                // set the current data view
                this.currentDataTable = result;
                // accept all changes to the current data table
                currentDataTable.AcceptChanges();
                // dispose object
                userBrands = null;
            }

            // check if the foreign values are to be added
            if (addForeignValues == ApplicationData.SET_FOREIGNVALUES_TRUE)
            {
                // set the foreign keys
                this.SetForeignKeys();
            }

            // dispose object
            dao = null;

            // return data
            return result;
        }

        /// <summary>
        /// This method loads a data table using 
        /// method overload chosing which one
        /// depending on the number of parameters.
        /// <para>
        /// This is one of the main methods that are
        /// used to load the view data in the application;
        /// therfore, an option for adding the foreign
        /// values has been included.
        /// </para>
        /// </summary>
        /// <param name="name">This is the name that will be inserted in the the sql parameter.</param>
        /// <returns>DataTable representing the table's data.</returns>
        public DataTable Load(string name)
        {
            // declare the dataaccess object for the system country
            easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();

            // declare the format functions
            CommonFormatFunctions formatFunctions = new CommonFormatFunctions();

            // declare the database parameters
            OleDbParameter[] parameters = new OleDbParameter[1];
            // declare the database parameter for the id
            OleDbParameter brandNameParameter = new OleDbParameter(THREADNAME_PARAMETERNAME, formatFunctions.FormatStringForSave(name));
            // set the database parameter for the id
            parameters[THREADID_INDEX] = brandNameParameter;

            // get the system data table with the given stored procedure, parameters, and table name
            DataTable result = dao.GetSystemDataTable(SP_SELECT_BYNAME, parameters, TABLE_NAME);
            // This overload post-processes with UserBrands instead of UserThreads.
            if (result != null)
            {
                // declare the userbrands Business class
                UserBrands userBrands = new UserBrands();
                // set the foreign values
                result = userBrands.Load(result, name);
                // set the table name
                result.TableName = TABLE_NAME;
                // set the current data view
                this.currentDataTable = result;
                // accept all changes to the current data table
                currentDataTable.AcceptChanges();
                // dispose object
                userBrands = null;
            }

            // set the foreign keys
            this.SetForeignKeys();

            // dispose object
            dao = null;
            formatFunctions = null;

            // return data
            return result;
        }

        /// <summary>
        /// This method loads a data table using 
        /// method overload chosing which one
        /// depending on the number of parameters.
        /// <para>
        /// This is one of the main methods that are
        /// used to load the view data in the application;
        /// therfore, an option for adding the foreign
        /// values has been included.
        /// </para>
        /// </summary>
        /// <param name="isIncluded">This is the included indicator that will be inserted in the the sql parameter.</param>
        /// <returns>DataTable representing the table's data.</returns>
        public DataTable Load(bool isIncluded)
        {

            // declare the dataaccess object for the system country
            easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();
            // declare the database parameters
            OleDbParameter[] parameters = new OleDbParameter[1];
            // declare the database parameter for the id
            OleDbParameter brandNameParameter = new OleDbParameter(BRANDISINCLUDED_PARAMETERNAME, isIncluded);
            // set the database parameter for the id
            parameters[THREADID_INDEX] = brandNameParameter;
            // get the system data table with the given stored procedure, parameters, and table name
            DataTable result = dao.GetSystemDataTable(SP_SELECT_BYISINCLUDED, parameters, TABLE_NAME);
            // isIncluded is sent as the brand-inclusion parameter, not as a thread field.
            if (result != null)
            {
                // declare the userbrands Business class
                UserBrands userBrands = new UserBrands();
                // set the foreign values
                result = userBrands.Load(result, isIncluded);
                // set the table name
                result.TableName = TABLE_NAME;
                // set the current data view
                this.currentDataTable = result;
                // accept all changes to the current data table
                currentDataTable.AcceptChanges();
                // dispose object
                userBrands = null;
            }

            // set the foreign keys
            this.SetForeignKeys();

            // dispose object
            dao = null;

            // return data
            return result;
        }

        /// <summary>
        /// This method loads a data table using 
        /// method overload chosing which one
        /// depending on the number of parameters.
        /// <para>
        /// This is one of the main methods that are
        /// used to load the view data in the application;
        /// therfore, an option for adding the foreign
        /// values has been included.
        /// </para>
        /// </summary>
        /// <param name="brandid">an integer to use as the range to find.</param>
        /// <param name="green">an integer to use as the range to find.</param>
        /// <param name="blue">an integer to use as the range to find.</param>
        /// <param name="percentMatch">an integer to use as the range to find.</param>
        /// <param name="colorFamilyID">an integer to use as the range to find.</param>
        /// <param name="includeVariegated">if it is set to false the variegated threads will be excluded from the results.</param>
        /// <param name="notThreadID">an integer to make sure not to return a thead with this thread ID.</param>
        /// <returns>DataTable representing the table's data.</returns>
        public DataTable Load(int threadID, int brandID, int brandTypeID, int brandWeightID, int brandSpoolID, string swatch, decimal matchingPercentage, int colorFamilyID, bool includeVariegated, int notThreadID)
        {
            // determine the result from loading the data table
            DataTable result = this.Load(threadID, brandID, brandTypeID, brandWeightID, brandSpoolID, swatch, matchingPercentage, colorFamilyID, includeVariegated, notThreadID, ApplicationData.SET_FOREIGNVALUES_TRUE);

            // return result
            return result;
        }

        /// <summary>
        /// This method loads a data table using 
        /// method overload chosing which one
        /// depending on the number of parameters.
        /// <para>
        /// This is one of the main methods that are
        /// used to load the view data in the application;
        /// therfore, an option for adding the foreign
        /// values has been included.
        /// </para>
        /// </summary>
        /// <param name="brandid">an integer to use as the range to find.</param>
        /// <param name="green">an integer to use as the range to find.</param>
        /// <param name="blue">an integer to use as the range to find.</param>
        /// <param name="percentMatch">an integer to use as the range to find.</param>
        /// <param name="colorFamilyID">an integer to use as the range to find.</param>
        /// <param name="includeVariegated">if it is set to false the variegated threads will be excluded from the results.</param>
        /// <param name="notThreadID">an integer to make sure not to return a thead with this thread ID.</param>
        /// <returns>DataTable representing the table's data.</returns>
        public DataTable Load(int threadID, int brandID, int brandTypeID, int brandWeightID, int brandSpoolID, string swatch, decimal matchingPercentage, int colorFamilyID, bool includeVariegated, int notThreadID, bool addForeignValues)
        {
            // The RGB limits are worked out here, and every overload that follows repeats this
            // step before calling the main Load.
            int[] limits = this.getColorLimits(swatch, matchingPercentage);

            // get the brand id
            string brandIDsList = this.getBrandIDsList(brandID, brandTypeID, brandWeightID, brandSpoolID);

            // determine the results from the method overload
            DataTable result = this.Load(threadID, brandIDsList, colorFamilyID,
                        "", "",
                        limits[REDMIN_INDEX], limits[REDMAX_INDEX], limits[GREENMIN_INDEX], limits[GREENMAX_INDEX], limits[BLUEMIN_INDEX], limits[BLUEMAX_INDEX],
                        false, ApplicationData.SAME_AS_INVENTORY_TRUE, "",
                        includeVariegated, notThreadID, 0, ApplicationData.LIMIT_MATCHES_FALSE, addForeignValues);

            // return the results
            return result;
        }

        /// <summary>
        /// This method loads a data table using 
        /// method overload chosing which one
        /// depending on the number of parameters.
        /// <para>
        /// This is one of the main methods that are
        /// used to load the view data in the application;
        /// therfore, an option for adding the foreign
        /// values has been included.
        /// </para>
        /// </summary>
        /// <param name="brandid">an integer to use as the range to find.</param>
        /// <param name="green">an integer to use as the range to find.</param>
        /// <param name="blue">an integer to use as the range to find.</param>
        /// <param name="percentMatch">an integer to use as the range to find.</param>
        /// <param name="colorFamilyID">an integer to use as the range to find.</param>
        /// <param name="includeVariegated">if it is set to false the variegated threads will be excluded from the results.</param>
        /// <param name="notThreadID">an integer to make sure not to return a thead with this thread ID.</param>
        /// <returns>DataTable representing the table's data.</returns>
        public DataTable Load(int threadID, int brandID, string swatch, decimal matchingPercentage, int colorFamilyID, bool includeVariegated, int notThreadID)
        {
            // determine the result from loading the data table
            DataTable result = this.Load(threadID, brandID, swatch, matchingPercentage, colorFamilyID, includeVariegated, notThreadID, ApplicationData.SET_FOREIGNVALUES_TRUE);

            // return result
            return result;
        }

        /// <summary>
        /// This method loads a data table using 
        /// method overload chosing which one
        /// depending on the number of parameters.
        /// <para>
        /// This is one of the main methods that are
        /// used to load the view data in the application;
        /// therfore, an option for adding the foreign
        /// values has been included.
        /// </para>
        /// </summary>
        /// <param name="brandID">the brand the threads have to belong to.</param>
        /// <param name="colorFamilyID">an integer to use as the range to find.</param>
        /// <param name="includeVariegated">if it is set to false the variegated threads will be excluded from the results.</param>
        /// <param name="notThreadID">an integer to make sure not to return a thead with this thread ID.</param>
        /// <param name="addForeignValues">This indicates if the foreign values should be added to the datatable.</param>
        /// <returns>DataTable representing the table's data.</returns>
        public DataTable Load(int threadID, int brandID, string swatch, decimal matchingPercentage, int colorFamilyID, bool includeVariegated, int notThreadID, bool addForeignValues)
        {
            // Only the single brand is used. The type, weight and spool filters are passed as 0.
            int[] limits = this.getColorLimits(swatch, matchingPercentage);

            // get the brand id
            string brandIDsList = this.getBrandIDsList(brandID, 0, 0, 0);

            // determine the results from the method overload
            DataTable result = this.Load(threadID, brandIDsList, colorFamilyID,
                        "", "",
                        limits[REDMIN_INDEX], limits[REDMAX_INDEX], limits[GREENMIN_INDEX], limits[GREENMAX_INDEX], limits[BLUEMIN_INDEX], limits[BLUEMAX_INDEX],
                        false, ApplicationData.SAME_AS_INVENTORY_TRUE, "",
                        includeVariegated, notThreadID, 0, ApplicationData.LIMIT_MATCHES_FALSE, addForeignValues);

            // return the results
            return result;
        }

        /// <summary>
        /// This method loads a data table using 
        /// method overload chosing which one
        /// depending on the number of parameters.
        /// <para>
        /// This is one of the main methods that are
        /// used to load the view data in the application;
        /// therfore, an option for adding the foreign
        /// values has been included.
        /// </para>
        /// </summary>
        /// <param name="brandid">an integer to use as the range to find.</param>
        /// <param name="green">an integer to use as the range to find.</param>
        /// <param name="blue">an integer to use as the range to find.</param>
        /// <param name="percentMatch">an integer to use as the range to find.</param>
        /// <param name="colorFamilyID">an integer to use as the range to find.</param>
        /// <param name="includeVariegated">if it is set to false the variegated threads will be excluded from the results.</param>
        /// <param name="notThreadID">an integer to make sure not to return a thead with this thread ID.</param>
        /// <returns>DataTable representing the table's data.</returns>
        public DataTable Load(int threadID, string swatch, decimal matchingPercentage, int colorFamilyID, bool includeVariegated, int notThreadID)
        {
            // determine the result from loading the data table
            DataTable result = this.Load(threadID, swatch, matchingPercentage, colorFamilyID, includeVariegated, notThreadID, ApplicationData.SET_FOREIGNVALUES_TRUE);

            // return result
            return result;
        }

        /// <summary>
        /// This method loads a data table using 
        /// method overload chosing which one
        /// depending on the number of parameters.
        /// <para>
        /// This is one of the main methods that are
        /// used to load the view data in the application;
        /// therfore, an option for adding the foreign
        /// values has been included.
        /// </para>
        /// </summary>
        /// <param name="brandid">an integer to use as the range to find.</param>
        /// <param name="green">an integer to use as the range to find.</param>
        /// <param name="blue">an integer to use as the range to find.</param>
        /// <param name="percentMatch">an integer to use as the range to find.</param>
        /// <param name="colorFamilyID">an integer to use as the range to find.</param>
        /// <param name="includeVariegated">if it is set to false the variegated threads will be excluded from the results.</param>
        /// <param name="notThreadID">an integer to make sure not to return a thead with this thread ID.</param>
        /// <returns>DataTable representing the table's data.</returns>
        public DataTable Load(int threadID, string swatch, decimal matchingPercentage, int colorFamilyID, bool includeVariegated, int notThreadID, bool addForeignValues)
        {
            int[] limits = this.getColorLimits(swatch, matchingPercentage);

            // get the brand id
            string brandIDsList = "";

            // determine the results from the method overload
            DataTable result = this.Load(threadID, brandIDsList, colorFamilyID,
                        "", "",
                        limits[REDMIN_INDEX], limits[REDMAX_INDEX], limits[GREENMIN_INDEX], limits[GREENMAX_INDEX], limits[BLUEMIN_INDEX], limits[BLUEMAX_INDEX],
                        false, ApplicationData.SAME_AS_INVENTORY_TRUE, "",
                        includeVariegated, notThreadID, 0, ApplicationData.LIMIT_MATCHES_FALSE, addForeignValues);

            // return the results
            return result;
        }

        /// <summary>
        /// This method loads a data table using 
        /// method overload chosing which one
        /// depending on the number of parameters.
        /// <para>
        /// This is one of the main methods that are
        /// used to load the view data in the application;
        /// therfore, an option for adding the foreign
        /// values has been included.
        /// </para>
        /// </summary>
        /// <param name="brandid">an integer to use as the range to find.</param>
        /// <param name="green">an integer to use as the range to find.</param>
        /// <param name="blue">an integer to use as the range to find.</param>
        /// <param name="percentMatch">an integer to use as the range to find.</param>
        /// <param name="colorFamilyID">an integer to use as the range to find.</param>
        /// <param name="includeVariegated">if it is set to false the variegated threads will be excluded from the results.</param>
        /// <param name="notThreadID">an integer to make sure not to return a thead with this thread ID.</param>
        /// <param name="isInInventory">a value that indicates if the inventorylist column of the thread to be returned has to be true or false.</param>
        /// <param name="inventoryChartIDs">the inventorylistids that are in the inventory and can be included in the matching results.</param>
        /// <returns>DataTable representing the table's data.</returns>
        public DataTable Load(int threadID, string swatch, decimal matchingPercentage, int colorFamilyID, bool includeVariegated, int notThreadID, bool isInInventory, string inventoryChartIDs)
        {
            int[] limits = this.getColorLimits(swatch, matchingPercentage);

            // get the brand id
            string brandIDsList = "";

            // determine the results from the method overload
            DataTable result = this.Load(threadID, brandIDsList, colorFamilyID,
                        "", "",
                        limits[REDMIN_INDEX], limits[REDMAX_INDEX], limits[GREENMIN_INDEX], limits[GREENMAX_INDEX], limits[BLUEMIN_INDEX], limits[BLUEMAX_INDEX],
                        isInInventory, ApplicationData.SAME_AS_INVENTORY_TRUE, inventoryChartIDs,
                        includeVariegated, notThreadID, 0, ApplicationData.LIMIT_MATCHES_FALSE, false);

            // return the results
            return result;

        }

        /// <summary>
        /// This method loads a data table using 
        /// method overload chosing which one
        /// depending on the number of parameters.
        /// <para>
        /// This is one of the main methods that are
        /// used to load the view data in the application;
        /// therfore, an option for adding the foreign
        /// values has been included.
        /// </para>
        /// </summary>
        /// <param name="brandid">an integer to use as the range to find.</param>
        /// <param name="green">an integer to use as the range to find.</param>
        /// <param name="blue">an integer to use as the range to find.</param>
        /// <param name="percentMatch">an integer to use as the range to find.</param>
        /// <param name="colorFamilyID">an integer to use as the range to find.</param>
        /// <param name="includeVariegated">if it is set to false the variegated threads will be excluded from the results.</param>
        /// <param name="notThreadID">an integer to make sure not to return a thead with this thread ID.</param>
        /// <param name="isInInventory">a value that indicates if the inventorylist column of the thread to be returned has to be true or false.</param>
        /// <param name="inventoryChartIDs">the inventorylistids that are in the inventory and can be included in the matching results.</param>
        /// <param name="numberOfRows">the number of rows that the maximum rows that will be returned -- it effects all results.</param>
        /// <param name="limitMatches">a value that lets to code know if results should be limited or not.</param>
        /// <returns>DataTable representing the table's data.</returns>
        public DataTable Load(int threadID, string swatch, decimal matchingPercentage, int colorFamilyID, bool includeVariegated, int notThreadID, bool isInInventory, string inventoryChartIDs, int numberOfRows, bool limitMatches)
        {
            int[] limits = this.getColorLimits(swatch, matchingPercentage);

            // get the brand id
            string brandIDsList = "";

            // determine the results from the method overload
            DataTable result = this.Load(threadID, brandIDsList, colorFamilyID,
                        "", "",
                        limits[REDMIN_INDEX], limits[REDMAX_INDEX], limits[GREENMIN_INDEX], limits[GREENMAX_INDEX], limits[BLUEMIN_INDEX], limits[BLUEMAX_INDEX],
                        isInInventory, ApplicationData.SAME_AS_INVENTORY_TRUE, inventoryChartIDs,
                        includeVariegated, notThreadID, numberOfRows, limitMatches, false);

            // return the results
            return result;

        }

        /// <summary>
        /// This method loads a data table using 
        /// method overload chosing which one
        /// depending on the number of parameters.
        /// <para>
        /// This is one of the main methods that are
        /// used to load the view data in the application;
        /// therfore, an option for adding the foreign
        /// values has been included.
        /// </para>
        /// </summary>
        /// <param name="brandid">an integer to use as the range to find.</param>
        /// <param name="green">an integer to use as the range to find.</param>
        /// <param name="blue">an integer to use as the range to find.</param>
        /// <param name="percentMatch">an integer to use as the range to find.</param>
        /// <param name="colorFamilyID">an integer to use as the range to find.</param>
        /// <param name="includeVariegated">if it is set to false the variegated threads will be excluded from the results.</param>
        /// <param name="notThreadID">an integer to make sure not to return a thead with this thread ID.</param>
        /// <returns>DataTable representing the table's data.</returns>
        public DataTable Load(int threadID, int brandID, string swatch, decimal matchingPercentage, int colorFamilyID, bool includeVariegated, int notThreadID, bool isInInventory, string inventoryChartIDs)
        {
            // brandID is passed as the type, weight and spool filter too. When it is 0, the
            // included brands are taken with all four filters at 0.
            int[] limits = this.getColorLimits(swatch, matchingPercentage);

            // get the brand id
            string brandIDsList = this.getBrandIDsList(brandID, brandID, brandID, brandID);

            // determine the results from the method overload
            DataTable result = this.Load(threadID, brandIDsList, colorFamilyID,
                        "", "",
                        limits[REDMIN_INDEX], limits[REDMAX_INDEX], limits[GREENMIN_INDEX], limits[GREENMAX_INDEX], limits[BLUEMIN_INDEX], limits[BLUEMAX_INDEX],
                        isInInventory, ApplicationData.SAME_AS_INVENTORY_TRUE, inventoryChartIDs,
                        includeVariegated, notThreadID, 0, ApplicationData.LIMIT_MATCHES_FALSE, false);

            // return result
            return result;
        }

        /// <summary>
        /// This method loads a data table using 
        /// method overload chosing which one
        /// depending on the number of parameters.
        /// <para>
        /// This is one of the main methods that are
        /// used to load the view data in the application;
        /// therfore, an option for adding the foreign
        /// values has been included.
        /// </para>
        /// </summary>
        /// <param name="brandid">an integer to use as the range to find.</param>
        /// <param name="green">an integer to use as the range to find.</param>
        /// <param name="blue">an integer to use as the range to find.</param>
        /// <param name="percentMatch">an integer to use as the range to find.</param>
        /// <param name="colorFamilyID">an integer to use as the range to find.</param>
        /// <param name="includeVariegated">if it is set to false the variegated threads will be excluded from the results.</param>
        /// <param name="notThreadID">an integer to make sure not to return a thead with this thread ID.</param>
        /// <param name="inventoryChartIDs">the inventorylistids that are in the inventory and can be included in the matching results.</param>
        /// <param name="numberOfRows">the number of rows that the maximum rows that will be returned -- it effects all results.</param>
        /// <param name="limitMatches">a value that lets the code know if matches should be limited or not.</param>
        /// <returns>DataTable representing the table's data.</returns>
        public DataTable Load(int threadID, int brandID, string swatch, decimal matchingPercentage, int colorFamilyID, bool includeVariegated, int notThreadID, bool isInInventory, string inventoryChartIDs, int numberOfRows, bool limitMatches)
        {
            int[] limits = this.getColorLimits(swatch, matchingPercentage);

            // get the brand id
            string brandIDsList = this.getBrandIDsList(brandID, brandID, brandID, brandID);

            // determine the results from the method overload
            DataTable result = this.Load(threadID, brandIDsList, colorFamilyID,
                        "", "",
                        limits[REDMIN_INDEX], limits[REDMAX_INDEX], limits[GREENMIN_INDEX], limits[GREENMAX_INDEX], limits[BLUEMIN_INDEX], limits[BLUEMAX_INDEX],
                        isInInventory, ApplicationData.SAME_AS_INVENTORY_TRUE, inventoryChartIDs,
                        includeVariegated, notThreadID, numberOfRows, limitMatches, false);

            // return result
            return result;
        }

        /// <summary>
        /// This method loads a data table using 
        /// method overload chosing which one
        /// depending on the number of parameters.
        /// <para>
        /// This is one of the main methods that are
        /// used to load the view data in the application;
        /// therfore, an option for adding the foreign
        /// values has been included.
        /// </para>
        /// </summary>
        /// <param name="brandid">an integer to use as the range to find.</param>
        /// <param name="green">an integer to use as the range to find.</param>
        /// <param name="blue">an integer to use as the range to find.</param>
        /// <param name="percentMatch">an integer to use as the range to find.</param>
        /// <param name="colorFamilyID">an integer to use as the range to find.</param>
        /// <param name="includeVariegated">if it is set to false the variegated threads will be excluded from the results.</param>
        /// <param name="notThreadID">an integer to make sure not to return a thead with this thread ID.</param>
        /// <param name="inventoryChartIDs">the inventorylistids that are in the inventory and can be included in the matching results.</param>
        /// <param name="numberOfRows">the number of rows that the maximum rows that will be returned -- it effects all results.</param>
        /// <param name="limitMatches">a value that lets the code know if matches should be limited or not.</param>
        /// <returns>DataTable representing the table's data.</returns>
        public DataTable Load(int threadID, int brandID, int brandTypeID, int brandWeightID, int brandSpoolID, string swatch, decimal matchingPercentage, int colorFamilyID, bool includeVariegated, int notThreadID, bool isInInventory, string inventoryChartIDs, int numberOfRows, bool limitMatches, bool setInventoryForeignValues)
        {
            int[] limits = this.getColorLimits(swatch, matchingPercentage);

            // get the brand id
            string brandIDsList = this.getBrandIDsList(brandID, brandTypeID, brandWeightID, brandSpoolID);

            // determine the results from the method overload
            DataTable result = this.Load(threadID, brandIDsList, colorFamilyID,
                        "", "",
                        limits[REDMIN_INDEX], limits[REDMAX_INDEX], limits[GREENMIN_INDEX], limits[GREENMAX_INDEX], limits[BLUEMIN_INDEX], limits[BLUEMAX_INDEX],
                        isInInventory, ApplicationData.SAME_AS_INVENTORY_TRUE, inventoryChartIDs,
                        includeVariegated, notThreadID, numberOfRows, limitMatches, setInventoryForeignValues);

            // return result
            return result;
        }

        /// <summary>
        /// This method loads a data table using 
        /// method overload chosing which one
        /// depending on the number of parameters.
        /// <para>
        /// This is one of the main methods that are
        /// used to load the view data in the application;
        /// therfore, an option for adding the foreign
        /// values has been included.
        /// </para>
        /// </summary>
        /// <param name="threadID">a thread ID that is to be excluded.</param>
        /// <param name="brandIDsList">a list of brandids to make sure that only those brands are included in the results.</param>
        /// <param name="red">an integer to use as the range to find.</param>
        /// <param name="green">an integer to use as the range to find.</param>
        /// <param name="blue">an integer to use as the range to find.</param>
        /// <param name="percentMatch">an integer to use as the range to find.</param>
        /// <param name="colorFamilyID">an integer to use as the range to find.</param>
        /// <param name="isInInventory">a value that indicates if the inventorylist column of the thread to be returned has to be true or false.</param>
        /// <param name="sameAsInventory">a value taht will indicate if all threads have the IsInInventory field set to true or if they don't matter.</param>
        /// <param name="inventoryChartIDsList">the inventorylistids that are in the inventory and can be included in the matching results.</param>
        /// <param name="includeVariegated">if it is set to false the variegated threads will be excluded from the results.</param>
        /// <param name="notThreadID">an integer to make sure not to return a thead with this thread ID.</param>
        /// <returns>DataTable representing the table's data.</returns>
        public DataTable Load(int threadID, string brandIDsList, int colorFamilyID, string threadName, string threadColor,
                                int redMin, int redMax, int greenMin, int greenMax, int blueMin, int blueMax,
                                bool isInInventory, bool sameAsInventory, string inventoryChartIDsList,
                                bool includeVariegated, int notThreadID, int numberOfRows, bool limitMatches, bool addForeignValues)
        {
            // declare the dataaccess object for the system countries
            easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();

            // declare the Business matchingthreadsclass
            MatchingThreads matchedThreads = new MatchingThreads();

            // set the id
            matchedThreads.ThreadID = threadID;

            // set the list of brands
            matchedThreads.BrandIDList = brandIDsList;

            // set the colorfamilyid
            matchedThreads.ColorFamilyID = colorFamilyID;

            // Only these settings reach MatchingThreads, whose Load runs the matching query.
            matchedThreads.IncludeVariegatedThreads = includeVariegated;

            matchedThreads.ShowOnlyInventory = isInInventory;
            matchedThreads.SourceForMatch = sameAsInventory;
            matchedThreads.InventoryListIDs = inventoryChartIDsList;
            // numberOfRows is passed on as the cap on the number of matches.
            matchedThreads.MaxMatches = numberOfRows;

            DataTable result = matchedThreads.Load();

            if (result != null)
            {
                // The threads outside the colour limits are dropped.
                foreach (DataRow dataRow in result.Select(FIELD_RED + " < " + redMin + " OR " + FIELD_RED + " > " + redMax + " OR " + FIELD_GREEN + " < " + greenMin + " OR " + FIELD_GREEN + " > " + greenMax + " OR " + FIELD_BLUE + " < " + blueMin + " OR " + FIELD_BLUE + " > " + blueMax))
                {
                    dataRow.Delete();
                }

                // The table is renamed so that later code can rely on the THREAD table name.
                result.TableName = TABLE_NAME;

                this.currentDataTable = result;
                currentDataTable.AcceptChanges();
            }

            // check if the foreign values are to be added
            if (addForeignValues == ApplicationData.SET_FOREIGNVALUES_TRUE)
            {
                // set the foreign keys
                this.SetForeignKeys();
            }

            // dispose object
            dao = null;

            // return rules
            return result;
        }


        /// <summary>
        /// This method loads a data table using 
        /// method overload chosing which one
        /// depending on the number of parameters.
        /// <para>
        /// This is one of the main methods that are
        /// used to load the view data in the application;
        /// therfore, an option for adding the foreign
        /// values has been included.
        /// </para>
        /// </summary>
        /// <param name="brandid">an integer to use as the range to find.</param>
        /// <param name="green">an integer to use as the range to find.</param>
        /// <param name="blue">an integer to use as the range to find.</param>
        /// <param name="percentMatch">an integer to use as the range to find.</param>
        /// <param name="colorFamilyID">an integer to use as the range to find.</param>
        /// <param name="includeVariegated">if it is set to false the variegated threads will be excluded from the results.</param>
        /// <returns>DataTable representing the table's data.</returns>
        public DataTable LoadByBrand(int brandid)
        {
            // Both foreign-value flags are off, so this overload returns the rows without brand,
            // colour family or inventory details.
            DataTable result = this.LoadByBrand(brandid, ApplicationData.SET_FOREIGNVALUES_FALSE, ApplicationData.SET_FOREIGNVALUES_FALSE);

            return result;
        }

        /// <summary>
        /// This method loads a data table using 
        /// method overload chosing which one
        /// depending on the number of parameters.
        /// <para>
        /// This is one of the main methods that are
        /// used to load the view data in the application;
        /// therfore, an option for adding the foreign
        /// values has been included.
        /// </para>
        /// </summary>
        /// <param name="brandid">an integer to use as the range to find.</param>
        /// <param name="green">an integer to use as the range to find.</param>
        /// <param name="blue">an integer to use as the range to find.</param>
        /// <param name="percentMatch">an integer to use as the range to find.</param>
        /// <param name="colorFamilyID">an integer to use as the range to find.</param>
        /// <param name="includeVariegated">if it is set to false the variegated threads will be excluded from the results.</param>
        /// <returns>DataTable representing the table's data.</returns>
        public DataTable LoadByBrand(int brandid, bool setThreadForeignValues, bool setInventoryForeignValues)
        {

            // declare the dataaccess object for the system threads
            easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();

            // declare the database parameters
            OleDbParameter[] parameters = new OleDbParameter[1];
            // declare the database parameter for the id
            OleDbParameter brandIDParameter = new OleDbParameter(THREADBRANDID_PARAMETERNAME, brandid);
            // set the database parameter for the id
            parameters[THREADID_INDEX] = brandIDParameter;

            // get the system data table with the given stored procedure, parameters, and table name
            DataTable result = dao.GetSystemDataTable(SP_SELECT_BYBRAND, parameters, TABLE_NAME);
            // This result is post-processed with UserThreads.LoadByBrand for the same brand id.
            if (result != null)
            {
                // declare the userbrands Business class
                UserThreads userThreads = new UserThreads();
                // set the foreign values
                result = userThreads.LoadByBrand(result, brandid);
                // set the table name
                result.TableName = TABLE_NAME;
                // set the current data view
                this.currentDataTable = result;
                // accept all changes to the current data table
                currentDataTable.AcceptChanges();
                // dispose object
                userThreads = null;
            }

            // check if the foreign values are to be added
            if (setThreadForeignValues == ApplicationData.SET_FOREIGNVALUES_TRUE || setInventoryForeignValues == ApplicationData.SET_FOREIGNVALUES_TRUE)
            {
                // set the foreign keys
                this.SetForeignKeys();
            }

            // dispose object
            dao = null;

            // return data
            return result;
        }

        /// <summary>
        /// This method loads a data table using 
        /// method overload chosing which one
        /// depending on the number of parameters.
        /// <para>
        /// This is one of the main methods that are
        /// used to load the view data in the application;
        /// therfore, an option for adding the foreign
        /// values has been included.
        /// </para>
        /// </summary>
        /// <param name="brandid">an integer to use as the range to find.</param>
        /// <param name="green">an integer to use as the range to find.</param>
        /// <param name="blue">an integer to use as the range to find.</param>
        /// <param name="percentMatch">an integer to use as the range to find.</param>
        /// <param name="colorFamilyID">an integer to use as the range to find.</param>
        /// <param name="includeVariegated">if it is set to false the variegated threads will be excluded from the results.</param>
        /// <returns>DataTable representing the table's data.</returns>
        public DataTable LoadByBrands(string brandIDList)
        {

            // set the foreign keys
            DataTable result = this.LoadByBrands(brandIDList, ApplicationData.SET_FOREIGNVALUES_TRUE);

            // return data
            return result;
        }

        /// <summary>
        /// This method loads a data table using 
        /// method overload chosing which one
        /// depending on the number of parameters.
        /// <para>
        /// This is one of the main methods that are
        /// used to load the view data in the application;
        /// therfore, an option for adding the foreign
        /// values has been included.
        /// </para>
        /// </summary>
        /// <param name="brandid">an integer to use as the range to find.</param>
        /// <param name="green">an integer to use as the range to find.</param>
        /// <param name="blue">an integer to use as the range to find.</param>
        /// <param name="percentMatch">an integer to use as the range to find.</param>
        /// <param name="colorFamilyID">an integer to use as the range to find.</param>
        /// <param name="includeVariegated">if it is set to false the variegated threads will be excluded from the results.</param>
        /// <returns>DataTable representing the table's data.</returns>
        public DataTable LoadByBrands(string brandIDList, bool addForeignValues)
        {
            // declare the dataaccess object for the system threads
            easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();

            // declare the database parameters
            OleDbParameter[] parameters = new OleDbParameter[1];
            // declare the database parameter for the id
            OleDbParameter brandIDParameter = new OleDbParameter(BRANDIDSLIST_PARAMETERNAME, brandIDList);
            // set the database parameter for the id
            parameters[THREADID_INDEX] = brandIDParameter;

            // get the system data table with the given stored procedure, parameters, and table name
            DataTable result = dao.GetSystemDataTable(SP_SELECT_BYBRANDS, parameters, TABLE_NAME);
            if (result != null)
            {
                // declare the userbrands Business class
                UserThreads userThreads = new UserThreads();
                // set the foreign values
                result = userThreads.LoadByBrands(result, brandIDList);
                // set the table name
                result.TableName = TABLE_NAME;
                // set the current data view
                this.currentDataTable = result;
                // accept all changes to the current data table
                currentDataTable.AcceptChanges();
                // dispose object
                userThreads = null;
            }

            // check if the foreign values are to be added
            if (addForeignValues == ApplicationData.SET_FOREIGNVALUES_TRUE)
            {
                // set the foreign keys
                this.SetForeignKeys();
            }

            // dispose object
            dao = null;

            // return data
            return result;
        }

        /// <summary>
        /// This method loads a data table using 
        /// method overload chosing which one
        /// depending on the number of parameters.
        /// <para>
        /// This is one of the main methods that are
        /// used to load the view data in the application;
        /// therfore, an option for adding the foreign
        /// values has been included.
        /// </para>
        /// </summary>
        /// <param name="brandid">an integer to use as the range to find.</param>
        /// <param name="green">an integer to use as the range to find.</param>
        /// <param name="blue">an integer to use as the range to find.</param>
        /// <param name="percentMatch">an integer to use as the range to find.</param>
        /// <param name="colorFamilyID">an integer to use as the range to find.</param>
        /// <param name="includeVariegated">if it is set to false the variegated threads will be excluded from the results.</param>
        /// <returns>DataTable representing the table's data.</returns>
        public DataTable LoadByList(string threadIDList)
        {

            // Foreign values are added by default.
            DataTable result = this.LoadByList(threadIDList, ApplicationData.SET_FOREIGNVALUES_TRUE);

            // return data
            return result;
        }

        /// <summary>
        /// This method loads a data table using 
        /// method overload chosing which one
        /// depending on the number of parameters.
        /// <para>
        /// This is one of the main methods that are
        /// used to load the view data in the application;
        /// therfore, an option for adding the foreign
        /// values has been included.
        /// </para>
        /// </summary>
        /// <param name="brandid">an integer to use as the range to find.</param>
        /// <param name="green">an integer to use as the range to find.</param>
        /// <param name="blue">an integer to use as the range to find.</param>
        /// <param name="percentMatch">an integer to use as the range to find.</param>
        /// <param name="colorFamilyID">an integer to use as the range to find.</param>
        /// <param name="includeVariegated">if it is set to false the variegated threads will be excluded from the results.</param>
        /// <returns>DataTable representing the table's data.</returns>
        public DataTable LoadByList(string threadIDList, bool addForeignValues)
        {
            // A row count of 0 is passed along to the stored procedure. What 0 means there is
            // decided by the procedure.
            DataTable result = this.LoadByList(threadIDList, 0, addForeignValues);

            // return data
            return result;
        }

        /// <summary>
        /// This method loads a data table using 
        /// method overload chosing which one
        /// depending on the number of parameters.
        /// <para>
        /// This is one of the main methods that are
        /// used to load the view data in the application;
        /// therfore, an option for adding the foreign
        /// values has been included.
        /// </para>
        /// </summary>
        /// <param name="brandid">an integer to use as the range to find.</param>
        /// <param name="green">an integer to use as the range to find.</param>
        /// <param name="blue">an integer to use as the range to find.</param>
        /// <param name="percentMatch">an integer to use as the range to find.</param>
        /// <param name="colorFamilyID">an integer to use as the range to find.</param>
        /// <param name="includeVariegated">if it is set to false the variegated threads will be excluded from the results.</param>
        /// <returns>DataTable representing the table's data.</returns>
        public DataTable LoadByList(string threadIDList, int numberOfRows)
        {

            DataTable result = this.LoadByList(threadIDList, numberOfRows, ApplicationData.SET_FOREIGNVALUES_TRUE);

            // return data
            return result;
        }

        /// <summary>
        /// This method loads a data table using 
        /// method overload chosing which one
        /// depending on the number of parameters.
        /// <para>
        /// This is one of the main methods that are
        /// used to load the view data in the application;
        /// therfore, an option for adding the foreign
        /// values has been included.
        /// </para>
        /// </summary>
        /// <param name="brandid">an integer to use as the range to find.</param>
        /// <param name="green">an integer to use as the range to find.</param>
        /// <param name="blue">an integer to use as the range to find.</param>
        /// <param name="percentMatch">an integer to use as the range to find.</param>
        /// <param name="colorFamilyID">an integer to use as the range to find.</param>
        /// <param name="includeVariegated">if it is set to false the variegated threads will be excluded from the results.</param>
        /// <returns>DataTable representing the table's data.</returns>
        public DataTable LoadByList(string threadIDList, int numberOfRows, bool addForeignValues)
        {

            // declare the dataaccess object for the system threads
            easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();

            // declare the database parameters
            OleDbParameter[] parameters = new OleDbParameter[2];
            // declare the database parameter for the id
            OleDbParameter brandIDParameter = new OleDbParameter(THREADIDSLIST_PARAMETERNAME, threadIDList);
            // set the database parameter for the id
            parameters[THREADID_INDEX] = brandIDParameter;
            //  database parameter for the number of rows
            brandIDParameter = new OleDbParameter(NUMBEROFROWS_PARAMETERNAME, numberOfRows);
            // set the database parameter for the number of rows
            parameters[THREADBRANDID_INDEX] = brandIDParameter;

            // get the system data table with the given stored procedure, parameters, and table name
            DataTable result = dao.GetSystemDataTable(SP_SELECT_BYTHREADS, parameters, TABLE_NAME);
            // The id-list parameter sits in slot 0 and the row count in slot 1. The index
            // constants only supply those slot numbers.
            if (result != null)
            {
                // declare the userbrands Business class
                UserThreads userThreads = new UserThreads();
                // set the foreign values
                result = userThreads.LoadByList(result, threadIDList, numberOfRows);
                // set the table name
                result.TableName = TABLE_NAME;
                // set the current data view
                this.currentDataTable = result;
                // accept all changes to the current data table
                currentDataTable.AcceptChanges();
                // dispose object
                userThreads = null;
            }

            // check if the foreign values are to be added
            if (addForeignValues == ApplicationData.SET_FOREIGNVALUES_TRUE)
            {
                // set the foreign keys
                this.SetForeignKeys();
            }

            // dispose object
            dao = null;

            // return data
            return result;
        }

        /// <summary>
        /// This method loads a data table with all the data w/o 
        /// the foreign key values using the stored procedure.
        /// The stored procedure was decided to be used instead
        /// of creating the select command dynamically because
        /// it can help in keeping with the n-tier services
        /// design of easyRY.
        /// <para>
        /// It also takes the the new table and uses
        /// the methods of the UserThreads controller
        /// class to set the current changes to the database.
        /// </para>
        /// </summary>
        /// <returns>DataTable representing the table's data.</returns>
        public DataTable LoadWithoutForeignValues()
        {
            // declare the dataaccess object for the system threads
            easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();
            // get the system data table with the given stored procedure
            DataTable result = dao.GetSystemDataTable(SP_SELECT_ALL, null, TABLE_NAME);
            // Same as Load() but without SetForeignKeys, so the brand, colour family and inventory
            // columns are not filled in.
            if (result != null)
            {
                // declare the userthreads Business class
                UserThreads userThreads = new UserThreads();
                // set the foreign values
                result = userThreads.Load(result);
                // set the table name
                result.TableName = TABLE_NAME;
                // set the current data view
                this.currentDataTable = result;
                // accept all changes to the current data table
                currentDataTable.AcceptChanges();
                // dispose object
                userThreads = null;
            }

            // dispose object
            dao = null;

            // return data
            return result;
        }

        #endregion

        #region Set Foreign Keys

        /// <summary>
        /// Fills in the brand name, the colour family name and the inventory columns on
        /// currentDataTable. This must come after currentDataTable is set, because it works on that
        /// field and not on a returned table.
        /// </summary>
        public void SetForeignKeys()
        {
            // declare the dataaccess object for the system threads
            easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();

            dao.SetForeignKeys_Brand(this.currentDataTable, FIELD_THREADBRANDID, FIELD_BRANDNAME);
            dao.SetForeignKeys_ColorFamily(this.currentDataTable, FIELD_THREADCOLORFAMILYID, FIELD_COLORFAMILYNAME);

            dao.SetForeignKeys_Inventory(this.currentDataTable, FIELD_THREADID, FIELD_ISININVENTORY, FIELD_INVENTORYAMOUNT, FIELD_INVENTORYLOCATION, FIELD_INVENTORYNOTES, FIELD_THREADINVENTORYID);

            // dispose object
            dao = null;
        }

        #endregion

        #region Save

        /// <summary>
        /// This method's main function is to gather all the pertinent data
        /// and figure out where the data table will be saved, how it will
        /// be saved, and if it can be saved depending on the security rules
        /// that have been set in the system.
        /// </summary>
        /// <returns>This indicates if the datatable has been saved (true) or not (false).</returns>
        public bool Save()
        {
            // declare the save status
            bool result = false;

            // declare the userbrands Class
            UserThreads userThreads = new UserThreads(this.saveSystemThreads);

            // save the current data table to the user data base
            result = userThreads.Save(this.currentDataTable);

            // Saving goes through UserThreads. saveSystemThreads is passed to it when it is
            // constructed.
            return result;
        }

        /// <summary>
        /// This method overrides the non-user specific save because it uses a different method to
        /// save its data because it has to save it to the user's data reporsitory.
        /// </summary>
        /// <param name="dataTable">A datatable that contains the updated data.</param>
        /// <returns>This indicates if the datatable has been saved (true) or not (false).</returns>
        public bool Save(DataTable dataTable)
        {
            // declare the save status
            bool result = false;

            // Replaces the working table, so the save writes whatever table is passed in.
            this.currentDataTable = dataTable;

            result = this.Save();

            return result;
        }

        #endregion

        #region Find

        /// <summary>
        /// This method finds a specific row in the method's data table.
        /// </summary>
        /// <param name="dataTable">This is the table where the search is to be done in.</param>
        /// <param name="id">This is the id that will be searched for.</param>
        /// <returns>The return object is a DataRow that contains the desired data values.</returns>
        public DataRow Find(DataTable dataTable, int id)
        {
            // The given table becomes the working table for this and for later calls.
            this.currentDataTable = dataTable;

            DataRow result = Find(id);

            return result;
        }

        /// <summary>
        /// This method finds a specific row in the method's data table.
        /// <para>
        /// This method takes a data table and uses it
        /// to find a member while adding the fields that
        /// are keys to other tables. There is no need to
        /// add these in above because there no run time need for them;
        /// however, in applications that would like to see the
        /// key value more than the actual key id, this method will assist.
        /// </para>
        /// </summary>
        /// <param name="dataTable">This is the table where the search is to be done in.</param>
        /// <param name="id">This is the id that will be searched for.</param>
        /// <returns>The return object is a DataRow that contains the desired data values.</returns>
        public DataRow Find(int id)
        {
            // Delegates with foreign values turned on. That only matters when the table is empty
            // and has to be loaded first.
            DataRow result = Find(id, ApplicationData.SET_FOREIGNVALUES_TRUE);

            return result;
        }

        /// <summary>
        /// This method finds a specific row in the method's data table.
        /// </summary>
        /// <param name="dataTable">This is the table where the search is to be done in.</param>
        /// <param name="id">This is the id that will be searched for.</param>
        /// <returns>The return object is a DataRow that contains the desired data values.</returns>
        public DataRow Find(DataTable dataTable, int id, bool addForeignValues)
        {
            this.currentDataTable = dataTable;

            DataRow result = Find(id, addForeignValues);

            return result;
        }

        /// <summary>
        /// This method finds a specific row in the method's data table.
        /// <para>
        /// This method takes a data table and uses it
        /// to find a member while adding the fields that
        /// are keys to other tables. There is no need to
        /// add these in above because there no run time need for them;
        /// however, in applications that would like to see the
        /// key value more than the actual key id, this method will assist.
        /// </para>
        /// </summary>
        /// <param name="dataTable">This is the table where the search is to be done in.</param>
        /// <param name="id">This is the id that will be searched for.</param>
        /// <returns>The return object is a DataRow that contains the desired data values.</returns>
        public DataRow Find(int id, bool addForeignValues)
        {
            // declare the result
            DataRow result = null;

            // check if there is no data in the datatable
            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                // load the data
                this.currentDataTable = this.Load(id, addForeignValues);
            }

            // check if the field name passed in is a column
            if (currentDataTable.Columns.Contains(FIELD_THREADID))
            {
                // find the row
                DataRow[] foundRows = this.currentDataTable.Select("Convert(" + FIELD_THREADID + ", 'System.Int32') = " + id);

                //in this case we only have one record founded but there could be many, thats why it was defined as DataRow()
                if (foundRows.Length > 0)
                {
                    // Only the first matching row is returned, even if several rows carry the same
                    // id.
                    result = foundRows[0];
                }
            }

            // return value
            return result;
        }

        /// <summary>
        /// This method finds a specific row in the method's data table.
        /// </summary>
        /// <param name="dataTable">This is the table where the search is to be done in.</param>
        /// <param name="name">This is the name that will be searched for.</param>
        /// <returns>The return object is a DataRow that contains the desired data values.</returns>
        public DataRow Find(DataTable dataTable, string name)
        {
            this.currentDataTable = dataTable;

            DataRow result = Find(name);

            return result;
        }

        /// <summary>
        /// This method finds a specific row in the method's data table.
        /// </summary>
        /// <param name="dataTable">This is the table where the search is to be done in.</param>
        /// <param name="name">This is the name that will be searched for.</param>
        /// <returns>The return object is a DataRow that contains the desired data values.</returns>
        public DataRow Find(string name)
        {
            // declare the result
            DataRow result = null;

            // check if there is no data in the datatable
            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                // load the data
                this.currentDataTable = this.Load(name);
            }

            // declare a dataaccess object
            easyThreadsSystemUserDAO_Handler dataCommon = new easyThreadsSystemUserDAO_Handler();

            // call the method that finds the row
            result = dataCommon.Find(this.currentDataTable, name, this.FIELD_THREADNAME);

            // dispose object
            dataCommon = null;

            // return value
            return result;
        }

        /// <summary>
        /// This method finds a specific row in the method's data table.
        /// </summary>
        /// <param name="dataTable">This is the table where the search is to be done in.</param>
        /// <param name="isVariegated">This is the isVariegated that will be searched for.</param>
        /// <returns>The return object is a DataRow that contains the desired data values.</returns>
        public DataRow[] Find(DataTable dataTable, bool isVariegated)
        {
            this.currentDataTable = dataTable;

            DataRow[] result = Find(isVariegated);

            return result;
        }

        /// <summary>
        /// This method finds a specific row in the method's data table.
        /// </summary>
        /// <param name="dataTable">This is the table where the search is to be done in.</param>
        /// <param name="isVariegated">This is the isVariegated that will be searched for.</param>
        /// <returns>The return object is a DataRow that contains the desired data values.</returns>
        public DataRow[] Find(bool isVariegated)
        {
            // declare the result
            DataRow[] result;

            // declare the sqlstring
            string strSQLQuery;

            // check if there is no data in the datatable
            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                // load the data
                this.currentDataTable = this.Load();
            }

            // set the default result to null
            result = null;

            // check if the field name passed in is a column
            if (currentDataTable.Columns.Contains(FIELD_THREADISVARIEGATED))
            {
                // find the row
                strSQLQuery = "Convert(" + FIELD_THREADISVARIEGATED + ", 'System.Boolean') = " + isVariegated;

                // The boolean is written into the filter text as "True" or "False", and the column
                // is converted to Boolean for the comparison.
                result = this.currentDataTable.Select(strSQLQuery);
            }

            // return value
            return result;
        }

        /// <summary>
        /// This method finds a specific row in the method's data table.
        /// </summary>
        /// <param name="threadIDList">This is the threadIDList that will be searched for.</param>
        /// <returns>The return object is a DataRow that contains the desired data values.</returns>
        public DataRow[] FindByList(string threadIDList)
        {
            // declare the result
            DataRow[] result;

            // declare the sqlstring
            string strSQLQuery;

            // declare the exception string variables
            string exceptionMessage;
            // These copies of the exception message and trace are kept only as locals.
            string exceptionStackTrace;

            // check if there is no data in the datatable
            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                // load the data
                this.currentDataTable = this.Load();
            }

            // set the default result to null
            result = null;

            // check if the field name passed in is a column
            if (currentDataTable.Columns.Contains(FIELD_THREADID))
            {
                // create the query string
                strSQLQuery = FIELD_THREADID + " IN (" + threadIDList + ")";

                // ensure code doesn't crash
                try
                {
                    // find the row
                    result = this.currentDataTable.Select(strSQLQuery);
                }
                catch (Exception ex)
                {
                    exceptionMessage = ex.Message;
                    exceptionStackTrace = ex.StackTrace;
                    // throw keeps the original stack trace. The copies of the message and trace
                    // above are not passed on anywhere.
                    throw;
                }
            }

            // return value
            return result;
        }

        /// <summary>
        /// This method finds a specific row in the method's data table.
        /// <para>
        /// This method allows the user to pass in a datatable
        /// to use in the method's &quot;workings&quot; because
        /// the method expects certain fields that may be word
        /// choice sensative.
        /// </para>
        /// </summary>
        /// <param name="datatable">This is the datatable to be used by the method.</param>
        /// <param name="brandid">This is the brand ID that the thread belongs to.</param>
        /// <param name="threadName">This is the name of the thread.</param>
        /// <returns>The return object is a DataRow that contains the desired data values.</returns>
        public DataRow[] FindByBrandAndName(DataTable datatable, int brandID, string threadName)
        {
            this.currentDataTable = datatable;

            DataRow[] result = this.FindByBrandAndName(brandID, threadName);

            return result;
        }

        /// <summary>
        /// This method finds a specific row in the method's data table.
        /// </summary>
        /// <param name="brandid">This is the brand ID that the thread belongs to.</param>
        /// <param name="threadName">This is the name of the thread.</param>
        /// <returns>The return object is a DataRow that contains the desired data values.</returns>
        public DataRow[] FindByBrandAndName(int brandID, string threadName)
        {
            // declare the result
            DataRow[] result;

            // declare the sqlstring
            string strSQLQuery;

            // declare the exception string variables
            string exceptionMessage;
            string exceptionStackTrace;

            // check if there is no data in the datatable
            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                // load the data
                this.currentDataTable = this.Load();
            }

            // set the default result to null
            result = null;

            // check if the field name passed in is a column
            if (currentDataTable.Columns.Contains(FIELD_THREADBRANDID) && currentDataTable.Columns.Contains(FIELD_THREADNAME))
            {
                // create the query string
                strSQLQuery = FIELD_THREADBRANDID + " = " + brandID + " AND " + FIELD_THREADNAME + " = '" + (threadName ?? "").Replace("'", "''") + "'";

                // ensure code doesn't crash
                try
                {
                    // find the row
                    result = this.currentDataTable.Select(strSQLQuery);
                }
                catch (Exception ex)
                {
                    exceptionMessage = ex.Message;
                    exceptionStackTrace = ex.StackTrace;
                    throw;
                }
            }

            // return value
            return result;
        }

        #endregion

        #region Add

        /// <summary>
        /// This method tries to add a row to the method's data table.
        /// </summary>
        /// <param name="dataTable">This is the data table that data will be added to.</param>
        /// <param name="brandid">This is the brand ID that the thread belongs to.</param>
        /// <param name="colorfamilyid">This is the color family ID that the thread belongs to.</param>
        /// <param name="threadname">This is the name of the thread.</param>
        /// <param name="threadcolor">This is the color of the thread.</param>
        /// <param name="red">This represents the red component of the color.</param>
        /// <param name="green">This represents the green component of the color.</param>
        /// <param name="blue">This represents the blue component of the color.</param>
        /// <param name="isvariegated">This indicates if the thread is variegated.</param>
        /// <param name="threadswatch">This is the swatch value of the thread.</param>
        /// <returns>This indicates if the update was successful or failed.</returns>
        public bool Add(DataTable dataTable, int brandid, int colorfamilyid, string threadname, string threadcolor, int red, int green, int blue, bool isvariegated, string threadswatch)
        {
            // declare result
            bool result = false;

            this.currentDataTable = dataTable;

            // call main method
            result = this.Add(brandid, colorfamilyid, threadname, threadcolor, red, green, blue, isvariegated, threadswatch);

            return result;
        }

        /// <summary>
        /// This method tries to add a row to the method's data table.
        /// </summary>
        /// <param name="brandid">This is the brand ID that the thread belongs to.</param>
        /// <param name="colorfamilyid">This is the color family ID that the thread belongs to.</param>
        /// <param name="threadname">This is the name of the thread.</param>
        /// <param name="threadcolor">This is the color of the thread.</param>
        /// <param name="red">This represents the red component of the color.</param>
        /// <param name="green">This represents the green component of the color.</param>
        /// <param name="blue">This represents the blue component of the color.</param>
        /// <param name="isvariegated">This indicates if the thread is variegated.</param>
        /// <param name="threadswatch">This is the swatch value of the thread.</param>
        /// <returns>This indicates if the update was successful or failed.</returns>
        public bool Add(int brandid, int colorfamilyid, string threadname, string threadcolor, int red, int green, int blue, bool isvariegated, string threadswatch)
        {
            // declare result
            bool result = false;

            // check if there is no data in the datatable
            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                // With no loaded table, only the given brand's threads are loaded before the new
                // row is added. Those rows are also what the first GetNextID call scans.
                this.currentDataTable = this.LoadByBrand(brandid);
            }

            // declare the new row
            DataRow dataRow = this.currentDataTable.NewRow();

            // set all the values
            dataRow[FIELD_THREADID] = GetNextID();
            dataRow[FIELD_THREADBRANDID] = brandid;
            dataRow[FIELD_THREADCOLORFAMILYID] = colorfamilyid;
            dataRow[FIELD_THREADNAME] = threadname;
            dataRow[FIELD_THREADCOLOR] = threadcolor;
            dataRow[FIELD_RED] = red;
            dataRow[FIELD_GREEN] = green;
            dataRow[FIELD_BLUE] = blue;
            dataRow[FIELD_THREADISVARIEGATED] = isvariegated;
            dataRow[FIELD_THREADSWATCH] = threadswatch;

            // ensure code doesn't crash
            try
            {
                // add the new row to the table
                currentDataTable.Rows.Add(dataRow);

                // Rows.Add can throw, for example on a constraint or type clash. In that case the
                // row is not added and false is returned.
                result = true;
            }
            catch (Exception ex) // catch any error
            {
                string exceptionMessage = ex.Message;
                string exceptionStackTrace = ex.StackTrace;
                result = false;
            }

            return result;
        }

        #endregion

        #region Change

        /// <summary>
        /// This method tries to change a row currently in the the method's data table.
        /// </summary>
        /// <param name="dataTable">This is the data table that will be updated.</param>
        /// <param name="id">This is the id that will be updated.</param>
        /// <param name="brandid">This is the brand ID that the thread belongs to.</param>
        /// <param name="colorfamilyid">This is the color family ID that the thread belongs to.</param>
        /// <param name="threadname">This is the name of the thread.</param>
        /// <param name="threadcolor">This is the color of the thread.</param>
        /// <param name="red">This represents the red component of the color.</param>
        /// <param name="green">This represents the green component of the color.</param>
        /// <param name="blue">This represents the blue component of the color.</param>
        /// <param name="isvariegated">This indicates if the thread is variegated.</param>
        /// <param name="threadswatch">This is the swatch value of the thread.</param>
        /// <returns>This indicates if the update was successful or failed.</returns>
        public bool Change(DataTable dataTable, int id, int brandid, int colorfamilyid, string threadname, string threadcolor, int red, int green, int blue, bool isvariegated, string threadswatch)
        {
            bool result = false;

            this.currentDataTable = dataTable;

            result = this.Change(id, brandid, colorfamilyid, threadname, threadcolor, red, green, blue, isvariegated, threadswatch);

            return result;
        }

        /// <summary>
        /// This method tries to change a row currently in the the method's data table.
        /// </summary>
        /// <param name="id">This is the id that will be updated.</param>
        /// <param name="brandid">This is the brand ID that the thread belongs to.</param>
        /// <param name="colorfamilyid">This is the color family ID that the thread belongs to.</param>
        /// <param name="threadname">This is the name of the thread.</param>
        /// <param name="threadcolor">This is the color of the thread.</param>
        /// <param name="red">This represents the red component of the color.</param>
        /// <param name="green">This represents the green component of the color.</param>
        /// <param name="blue">This represents the blue component of the color.</param>
        /// <param name="isvariegated">This indicates if the thread is variegated.</param>
        /// <param name="threadswatch">This is the swatch value of the thread.</param>
        /// <returns>This indicates if the update was successful or failed.</returns>
        public bool Change(int id, int brandid, int colorfamilyid, string threadname, string threadcolor, int red, int green, int blue, bool isvariegated, string threadswatch)
        {
            // declare method result
            bool result = false;

            // declare the datarow
            DataRow dataRow = Find(id);

            //  make sure it's  not a null reference
            if (dataRow != null)
            {
                // declare a dataaccess class
                easyThreadsSystemUserDAO_Handler dataCommon = new easyThreadsSystemUserDAO_Handler();

                // set the data values
                result = dataCommon.SetField(this.currentDataTable, dataRow, FIELD_THREADBRANDID, brandid);
                // Each field is written only while every earlier write has succeeded. After a
                // failure, the later fields keep their old values and false is returned.
                if (result == true)
                {
                    result = dataCommon.SetField(this.currentDataTable, dataRow, FIELD_THREADCOLORFAMILYID, colorfamilyid);
                }
                if (result == true)
                {
                    result = dataCommon.SetField(this.currentDataTable, dataRow, FIELD_THREADNAME, threadname);
                }
                if (result == true)
                {
                    result = dataCommon.SetField(this.currentDataTable, dataRow, FIELD_THREADCOLOR, threadcolor);
                }
                if (result == true)
                {
                    result = dataCommon.SetField(this.currentDataTable, dataRow, FIELD_RED, red);
                }
                if (result == true)
                {
                    result = dataCommon.SetField(this.currentDataTable, dataRow, FIELD_GREEN, green);
                }
                if (result == true)
                {
                    result = dataCommon.SetField(this.currentDataTable, dataRow, FIELD_BLUE, blue);
                }
                if (result == true)
                {
                    result = dataCommon.SetField(this.currentDataTable, dataRow, FIELD_THREADISVARIEGATED, isvariegated);
                }
                if (result == true)
                {
                    result = dataCommon.SetField(this.currentDataTable, dataRow, FIELD_THREADSWATCH, threadswatch);
                }
                // SetModified marks an Unchanged row even when every value written was the same as
                // before, so the row is still picked up on save. Rows in the Added state keep that
                // state, because SetModified applies only to Unchanged rows.
                if (dataRow.RowState != DataRowState.Modified)
                {
                    if (dataRow.RowState == DataRowState.Unchanged)
                    {
                        dataRow.SetModified();
                    }
                }

                // dispose object
                dataCommon = null;
            }

            // return results
            return result;
        }

        #endregion

        #region Remove

        /// <summary>
        /// This method tries to remove a row currently in the the method's data table.
        /// </summary>
        /// <param name="dataTable">This is the data table that will be updated.</param>
        /// <param name="id">This is the id that will be removed.</param>
        /// <returns>This returns the removal success (true) or failure (false).</returns>
        public bool Remove(DataTable dataTable, int id)
        {
            // declare the result
            bool result = false;

            this.currentDataTable = dataTable;

            // remove the row and store the result
            result = this.Remove(id);

            // return results
            return result;
        }

        /// <summary>
        /// This method tries to remove a row currently in the the method's data table.
        /// </summary>
        /// <param name="id">This is the id that will be removed.</param>
        /// <returns>This returns the removal success (true) or failure (false).</returns>
        public bool Remove(int id)
        {
            // declare the result
            bool result = false;

            // declare the datarow
            DataRow dataRow = Find(id);
            // This is a soft delete. The row stays in the table with ISDELETED set to true, and is
            // not removed.
            if (dataRow != null)
            {
                // declare the dataaccess object
                easyThreadsSystemUserDAO_Handler dataCommon = new easyThreadsSystemUserDAO_Handler();

                // mark the row as deleted
                result = dataCommon.SetField(this.currentDataTable, dataRow, FIELD_THREADISDELETED, true);

                // dispose object
                dataCommon = null;
            }

            // return results
            return result;
        }

        /// <summary>
        /// This method tries to remove a row currently in the the method's data table.
        /// </summary>
        /// <param name="dataTable">This is the data table that will be updated.</param>
        /// <param name="name">This is the name that will be removed.</param>
        /// <returns>This returns the removal success (true) or failure (false).</returns>
        public bool Remove(DataTable dataTable, string name)
        {
            // declare the result
            bool result = false;

            this.currentDataTable = dataTable;

            // remove the row and store the result
            result = this.Remove(name);

            // return results
            return result;
        }

        /// <summary>
        /// This method tries to remove a row currently in the the method's data table.
        /// </summary>
        /// <param name="name">This is the name that will be removed.</param>
        /// <returns>This returns the removal success (true) or failure (false).</returns>
        public bool Remove(string name)
        {
            // declare the result
            bool result = false;

            // declare the datarow
            DataRow dataRow = Find(name);
            // Also a soft delete. Find(name) decides which row is marked.
            if (dataRow != null)
            {
                // declare the dataaccess object
                easyThreadsSystemUserDAO_Handler dataCommon = new easyThreadsSystemUserDAO_Handler();

                // mark the row as deleted
                result = dataCommon.SetField(this.currentDataTable, dataRow, FIELD_THREADISDELETED, true);

                // dispose object
                dataCommon = null;
            }

            // return results
            return result;
        }

        #endregion

        #region Get...

        /// <summary>
        /// Caches the last id handed out. Zero means "not yet read from the table".
        /// </summary>
        private int nextID = 0;

        /// <summary>
        /// This method gets the next available id integer.
        /// </summary>
        /// <returns>This represents the integer ID available.</returns>
        public int GetNextID()
        {
            // The highest id is read from currentDataTable only on the first call. Later calls
            // build on the cached value, so rows added to the table by other means after that are
            // not seen here.
            if (nextID == 0)
            {
                // declare the dataaccess object
                easyThreadsSystemUserDAO_Handler dataCommon = new easyThreadsSystemUserDAO_Handler();

                this.nextID = dataCommon.GetCurrentHighestID(this.currentDataTable, FIELD_THREADID);

                // dispose object
                dataCommon = null;
            }

            UserThreads userThreads = new UserThreads();

            // Each call passes the cached value to UserThreads.GetNextID and keeps what comes
            // back. Repeated calls therefore hand out a new id each time, as long as that method
            // advances the value.
            this.nextID = userThreads.GetNextID(this.nextID);

            // dispose object
            userThreads = null;

            return nextID;
        }

        #endregion

        #endregion

        #region Internal Methods

        /// <summary>
        /// Joins into one comma-separated list the ids of the brands that Brands.Load(isIncluded)
        /// returns, with no trailing comma.
        /// </summary>
        private string getIncludedBrandIDList(bool isIncluded)
        {
            string brandIDList = "";
            string brandIDDelimiter = ",";

            // declare the Business class
            Brands brands = new Brands();

            // load the brands to determine if the threads are included
            DataTable brandsTable = brands.Load(isIncluded);

            // loop thru each of the returned brands
            foreach (DataRow row in brandsTable.Rows)
            {
                // add the ids ot the list
                brandIDList = brandIDList + row[brands.FIELD_BRANDID].ToString() + brandIDDelimiter;
            }

            // remove the deliminiter is necessary
            if(brandIDList != "")
            {
                // Drops the trailing delimiter that the loop leaves behind.
                brandIDList = brandIDList.Substring(0, brandIDList.Length - brandIDDelimiter.Length);
            }

            // dispose data table
            brandsTable = null;

            // dispose object
            brands = null;

            // return id list
            return brandIDList;
        }

        /// <summary>
        /// Like getBrandIDsList, but returns a ready-made filter clause instead of a bare id list.
        /// </summary>
        private string getBrandWhereClause(int brandID, int brandTypeID, int brandWeightID, int brandSpoolID)
        {
            string brandWhereClause = "";
            string brandIDList = "";
            string brandIDDelimiter = ",";

            easyThreadsSystemUserDAO_Handler dataCommon = new easyThreadsSystemUserDAO_Handler();

            if(brandID != 0)
            {
                // add the ids ot the list
                brandWhereClause = FIELD_THREADBRANDID + dataCommon.SQLSCRIPT_EQUALS + brandID;
            }
            else
            {
                // declare the Business class
                Brands brands = new Brands();

                // load the brands to determine if the threads are included
                DataTable brandsTable = brands.Load(brandTypeID, brandWeightID, brandSpoolID, true);

                // loop thru each of the returned brands
                foreach (DataRow row in brandsTable.Rows)
                {
                    // check if brand is included
                    if(Convert.ToBoolean(row[brands.FIELD_BRANDISINCLUDED].ToString()) == true)
                    {
                        // add the ids ot the list
                        brandIDList = brandIDList + row[brands.FIELD_BRANDID].ToString() + brandIDDelimiter;
                    }
                }

                // remove the deliminiter is necessary
                if (brandIDList != "")
                {
                    brandIDList = brandIDList.Substring(0, brandIDList.Length - brandIDDelimiter.Length);
                }

                // use a default id if the list is empty
                if (brandIDList == "")
                {
                    brandIDList = "0";
                }

                // build the clause
                brandWhereClause = FIELD_BRANDID + dataCommon.SQLSCRIPT_IN + dataCommon.SQLSCRIPT_LEFT_PARENTHESIS + brandIDList + dataCommon.SQLSCRIPT_RIGHT_PARENTHESIS;

                // dispose data table
                brandsTable = null;

                // dispose object
                brands = null;
            }

            // return id list
            return brandWhereClause;
        }

        /// <summary>
        /// Returns the brand ids to search as text. A nonzero brandID is used on its own and keeps
        /// a trailing comma, as in "12,". Otherwise the included brands that match the type, weight
        /// and spool filters are joined with commas.
        /// </summary>
        private string getBrandIDsList(int brandID, int brandTypeID, int brandWeightID, int brandSpoolID)
        {
            string brandIDList = "";
            string brandIDDelimiter = ",";

            easyThreadsSystemUserDAO_Handler dataCommon = new easyThreadsSystemUserDAO_Handler();

            if (brandID != 0)
            {
                // add the ids ot the list
                brandIDList = brandID + brandIDDelimiter;
            }
            else
            {
                // declare the Business class
                Brands brands = new Brands();

                // load the brands to determine if the threads are included
                DataTable brandsTable = brands.Load(brandTypeID, brandWeightID, brandSpoolID, true);

                // loop thru each of the returned brands
                foreach (DataRow row in brandsTable.Rows)
                {
                    // check if brand is included
                    if (Convert.ToBoolean(row[brands.FIELD_BRANDISINCLUDED].ToString()) == true)
                    {
                        // add the ids ot the list
                        brandIDList = brandIDList + row[brands.FIELD_BRANDID].ToString() + brandIDDelimiter;
                    }
                }

                // remove the deliminiter is necessary
                if (brandIDList != "")
                {
                    brandIDList = brandIDList.Substring(0, brandIDList.Length - brandIDDelimiter.Length);
                }

                // use a default id if the list is empty
                if (brandIDList == "")
                {
                    // An empty list becomes "0", so an IN list built from it is never empty.
                    brandIDList = "0";
                }

                // dispose data table
                brandsTable = null;

                // dispose object
                brands = null;
            }

            // return id list
            return brandIDList;
        }

        /// <summary>
        /// Builds a filter text that ORs one range test per channel. Here matchingPercentage is
        /// used as a fraction. For example, 0.9 gives range = 255 - Convert.ToInt32(229.5) = 255 -
        /// 230 = 25, because Convert.ToInt32 rounds halves to even.
        /// </summary>
        private string getColorWhereClause(string swatch, decimal matchingPercentage)
        {
            // declare the dataaccess object class
            easyThreadsSystemUserDAO_Handler dataCommon = new easyThreadsSystemUserDAO_Handler();

            // declare the where clause
            string result = "";

            // calculate the range to use
            decimal percentageComplement = (255 * matchingPercentage);
            int range = 255 - Convert.ToInt32(percentageComplement);

            // color hints
            string rangeSeperator = "/";
            // The "/" separator splits the swatch into parts, and "," splits each part into red,
            // green and blue.
            char[] rangeSeperatorChar = rangeSeperator.ToCharArray();
            string colorSeperator = ",";
            char[] colorSeperatorChar = colorSeperator.ToCharArray();

            // color containers
            int red = 0;
            int green = 0;
            int blue = 0;

            // check if there is a separator
            if (swatch.IndexOf(rangeSeperator) == -1)
            {
                // declare the array to hold the colors
                string[] colors = swatch.Split(colorSeperatorChar);

                // check if there are values
                if (colors[0] != "")
                {
                    // set the red value
                    red = Convert.ToInt32(colors[0]);
                }

                // check if there are values
                if (colors[1] != "")
                {
                    // set the green value
                    green = Convert.ToInt32(colors[1]);
                }

                // check if there are values
                if (colors[2] != "")
                {
                    // set the blue value
                    blue = Convert.ToInt32(colors[2]);
                }

                // generate the where string
                result += getColorWhereClause(FIELD_RED, red, range);
                result += dataCommon.SQLSCRIPT_OR + getColorWhereClause(FIELD_GREEN, green, range);
                result += dataCommon.SQLSCRIPT_OR + getColorWhereClause(FIELD_BLUE, blue, range);
            }
            else
            {
                // declare the array to hold the colors
                string[] doubleColors = swatch.Split(rangeSeperatorChar);
                int redMin = 0;
                int redMax = 255;
                int greenMin = 0;
                int greenMax = 255;
                int blueMin = 0;
                int blueMax = 255;

                // loop thru array
                for (int colorsIndex = 0; colorsIndex < doubleColors.Length; colorsIndex++)
                {
                    // split the strings
                    string[] colors = doubleColors[colorsIndex].Split(colorSeperatorChar);

                    #region Red

                    if (colors[0] != "")
                    {
                        // set the red value
                        redMin = Math.Min(redMin, Convert.ToInt32(colors[0]));
                        redMax = Math.Max(redMax, Convert.ToInt32(colors[0]));
                    }

                    #endregion

                    #region Green

                    if (colors[1] != "")
                    {
                        // set the green value
                        greenMin = Math.Min(greenMin, Convert.ToInt32(colors[1]));
                        greenMax = Math.Max(greenMax, Convert.ToInt32(colors[1]));
                    }

                    #endregion

                    #region Blue

                    if (colors[2] != "")
                    {
                        // set the blue value
                        blueMin = Math.Min(blueMin, Convert.ToInt32(colors[2]));
                        blueMax = Math.Max(blueMax, Convert.ToInt32(colors[2]));
                    }

                    #endregion
                }

                // generate where clauses
                result += dataCommon.SQLSCRIPT_LEFT_PARENTHESIS;

                // determine the red range and value to use in comparison
                range = (redMax - redMin) / 2;
                // The centre and half-width are taken from the min and max collected over all
                // parts. When no part lowers redMin or raises redMax, the half-width stays (255 -
                // 0) / 2 = 127 and the centre is 128.
                red = redMax - range;

                // add the appropriate clauses
                result += getColorWhereClause(FIELD_RED, red, range);

                // determine the green range and value to use in comparison
                range = (greenMax - greenMin) / 2;
                green = greenMax - range;

                // add the appropriate clauses
                result += dataCommon.SQLSCRIPT_OR + getColorWhereClause(FIELD_GREEN, green, range);

                // determine the blue range and value to use in comparison
                range = (blueMax - blueMin) / 2;
                blue = blueMax - range;

                // add the appropriate clauses
                result += dataCommon.SQLSCRIPT_OR + getColorWhereClause(FIELD_BLUE, blue, range);

                // ensure correct closing of clause
                result += dataCommon.SQLSCRIPT_RIGHT_PARENTHESIS + dataCommon.SQLSCRIPT_OR;

                // remove extraneous "or" statements
                result = result.Substring(0, result.Length - dataCommon.SQLSCRIPT_OR.Length);
            }

            // add the ending parentheses
            result = dataCommon.SQLSCRIPT_LEFT_PARENTHESIS + result + dataCommon.SQLSCRIPT_RIGHT_PARENTHESIS;

            // dispose object
            dataCommon = null;

            // return result
            return result;
        }

        /// <summary>
        /// Builds "(field &gt;= low AND field &lt;= high)" around color, with both ends clamped to
        /// 0..255. For example, color 10 with range 25 gives 0..35.
        /// </summary>
        private string getColorWhereClause(string fieldName, int color, int range)
        {
            // declare the dataaccess object class
            easyThreadsSystemUserDAO_Handler dataCommon = new easyThreadsSystemUserDAO_Handler();

            // declare the method's result
            string result = "";

            // determine the low end of the value to compare
            int colorLow = color - range;

            // check if it is in bounds
            if (colorLow < 0)
            {
                colorLow = 0;
            }

            // determine the high end of the value to compare
            int colorHigh = color + range;

            // check if it is in bounds
            if (colorHigh > 255)
            {
                colorHigh = 255;
            }

            // generate the where clause
            result = dataCommon.SQLSCRIPT_LEFT_PARENTHESIS + fieldName + " >= " + colorLow + dataCommon.SQLSCRIPT_AND + fieldName + " <= " + colorHigh + dataCommon.SQLSCRIPT_RIGHT_PARENTHESIS;

            // dispose object
            dataCommon = null;

            // return result
            return result;
        }

        /// <summary>
        /// Turns a swatch and a matching percentage into six RGB bounds, ordered as the RGB limit
        /// index constants say. A swatch is "r,g,b", or several such parts joined by "/". When
        /// there are several parts, the bounds cover every part.
        /// </summary>
        private int[] getColorLimits(string swatch, decimal matchingPercentage)
        {
            // set the default result
            int[] result = new int[6];

            // declare the dataaccess object class
            easyThreadsSystemUserDAO_Handler dataCommon = new easyThreadsSystemUserDAO_Handler();

            // color hints
            string rangeSeperator = "/";
            char[] rangeSeperatorChar = rangeSeperator.ToCharArray();
            string colorSeperator = ",";
            char[] colorSeperatorChar = colorSeperator.ToCharArray();

            // convert the percentage to a fraction
            if (matchingPercentage > 0)
            {
                // A percentage above zero is made into a fraction, so 10 becomes 0.10. Zero or a
                // negative value is left as it is.
                matchingPercentage = matchingPercentage / 100;
            }

            // calculate the percentage range
            int rangeBase = (int)(255 * matchingPercentage);

            // split the colors
            string[] colors = swatch.Split(colorSeperatorChar);

            // check if there is no color range
            if (swatch.IndexOf(rangeSeperator) == -1)
            {
                // declare colors contained
                string[] colorContainers = swatch.Split(colorSeperatorChar); ;

                // declare the colors containers
                int red = 0;
                int green = 0;
                int blue = 0;

                // check if there is a value
                if (colors.Length > 0)
                {
                    // check if it is a vlaid number
                    if (dataCommon.isNumber(colors[0]) == true)
                    {
                        // store the value
                        red = Convert.ToInt32(colors[0]);
                    }

                    // check if there is a value
                    if (colors.Length > 1)
                    {
                        // check if it is a vlaid number
                        if (dataCommon.isNumber(colors[1]) == true)
                        {
                            // store the value
                            green = Convert.ToInt32(colors[1]);
                        }

                        // check if there is a value
                        if (colors.Length > 2)
                        {
                            // check if it is a vlaid number
                            if (dataCommon.isNumber(colors[2]) == true)
                            {
                                // store the value
                                blue = Convert.ToInt32(colors[2]);
                            }
                        }
                    }
                }

                // generate the limits
                result[REDMIN_INDEX] = this.getColorLimit_Min(red, rangeBase);
                // Each channel gets the window colour ± rangeBase. For example, 10% gives a
                // rangeBase of (int)(255 * 0.10) = 25, so red 200 gives 175..225. A percentage of
                // zero gives a rangeBase of 0, so the bounds are only the swatch's own values.
                result[REDMAX_INDEX] = this.getColorLimit_Max(red, rangeBase);
                result[GREENMIN_INDEX] = this.getColorLimit_Min(green, rangeBase);
                result[GREENMAX_INDEX] = this.getColorLimit_Max(green, rangeBase);
                result[BLUEMIN_INDEX] = this.getColorLimit_Min(blue, rangeBase);
                result[BLUEMAX_INDEX] = this.getColorLimit_Max(blue, rangeBase);
            }
            else
            {
                // split the color using each rangeseperator
                string[] doubleColors = swatch.Split(rangeSeperatorChar);

                // loop thru all colors
                for (int colorsIndex = 0; colorsIndex < doubleColors.Length; colorsIndex++)
                {
                    // split the double colors
                    string[] containedColors = doubleColors[colorsIndex].Split(colorSeperatorChar);

                    // declare the colors containers
                    int red = 0;
                    // A channel that is missing or not a number stays 0 for this part.
                    int green = 0;
                    int blue = 0;

                    // check if there is a value
                    if (containedColors.Length > 0)
                    {
                        // check if it is a vlaid number
                        if (dataCommon.isNumber(containedColors[0]) == true)
                        {
                            // store the value
                            red = Convert.ToInt32(containedColors[0]);
                        }

                        // check if there is a value
                        if (containedColors.Length > 1)
                        {
                            // check if it is a vlaid number
                            if (dataCommon.isNumber(containedColors[1]) == true)
                            {
                                // store the value
                                green = Convert.ToInt32(containedColors[1]);
                            }

                            // check if there is a value
                            if (containedColors.Length > 2)
                            {
                                // check if it is a vlaid number
                                if (dataCommon.isNumber(containedColors[2]) == true)
                                {
                                    // store the value
                                    blue = Convert.ToInt32(containedColors[2]);
                                }
                            }
                        }
                    }

                    #region RedMin

                    // check if the default is to be used
                    if (colorsIndex == 0)
                    {
                        // generate the limits
                        result[REDMIN_INDEX] = this.getColorLimit_Min(red, rangeBase);
                    }
                    else
                    {
                        // caclualte the value of the color
                        int calculatedRedMin = this.getColorLimit_Min(red, rangeBase);

                        // check if the value should be used
                        if (calculatedRedMin < result[REDMIN_INDEX])
                        {
                            // store them
                            result[REDMIN_INDEX] = calculatedRedMin;
                        }
                    }
                    #endregion

                    #region RedMax

                    // check if the default is to be used
                    if (result[REDMAX_INDEX] == 0)
                    {
                        // generate the limits
                        result[REDMAX_INDEX] = this.getColorLimit_Max(red, rangeBase);
                    }
                    else
                    {
                        // caclualte the value of the color
                        int calculatedRedMax = this.getColorLimit_Max(red, rangeBase);

                        // check if the value should be used
                        if (calculatedRedMax > result[REDMAX_INDEX])
                        {
                            // store them
                            result[REDMAX_INDEX] = calculatedRedMax;
                        }
                    }
                    #endregion

                    #region GreenMin

                    // check if the default is to be used
                    if (colorsIndex == 0)
                    {
                        // generate the limits
                        result[GREENMIN_INDEX] = this.getColorLimit_Min(green, rangeBase);
                    }
                    else
                    {
                        // caclualte the value of the color
                        int calculatedGreenMin = this.getColorLimit_Min(green, rangeBase);

                        // check if the value should be used
                        if (calculatedGreenMin < result[GREENMIN_INDEX])
                        {
                            // store them
                            result[GREENMIN_INDEX] = calculatedGreenMin;
                        }
                    }
                    #endregion

                    #region GreenMax

                    // check if the default is to be used
                    if (result[GREENMAX_INDEX] == 0)
                    {
                        // generate the limits
                        result[GREENMAX_INDEX] = this.getColorLimit_Max(green, rangeBase);
                    }
                    else
                    {
                        // caclualte the value of the color
                        int calculatedGreenMax = this.getColorLimit_Max(green, rangeBase);

                        // check if the value should be used
                        if (calculatedGreenMax > result[GREENMAX_INDEX])
                        {
                            // store them
                            result[GREENMAX_INDEX] = calculatedGreenMax;
                        }
                    }
                    #endregion

                    #region BlueMin

                    // check if the default is to be used
                    if (colorsIndex == 0)
                    {
                        // generate the limits
                        result[BLUEMIN_INDEX] = this.getColorLimit_Min(blue, rangeBase);
                    }
                    else
                    {
                        // caclualte the value of the color
                        int calculatedBlueMin = this.getColorLimit_Min(blue, rangeBase);

                        // check if the value should be used
                        if (calculatedBlueMin < result[BLUEMIN_INDEX])
                        {
                            // store them
                            result[BLUEMIN_INDEX] = calculatedBlueMin;
                        }
                    }
                    #endregion

                    #region BlueMax

                    // check if the default is to be used
                    if (result[BLUEMAX_INDEX] == 0)
                    {
                        // generate the limits
                        result[BLUEMAX_INDEX] = this.getColorLimit_Max(blue, rangeBase);
                    }
                    else
                    {
                        // caclualte the value of the color
                        int calculatedBlueMax = this.getColorLimit_Max(blue, rangeBase);

                        // check if the value should be used
                        if (calculatedBlueMax > result[BLUEMAX_INDEX])
                        {
                            // store them
                            result[BLUEMAX_INDEX] = calculatedBlueMax;
                        }
                    }
                    #endregion
                }
            }

            // dispose object
            dataCommon = null;

            // return result
            return result;
        }

        /// <summary>
        /// Returns color - range, or 0 when that difference is zero or less. For example, color 10
        /// with range 25 gives 0, and color 100 with range 25 gives 75.
        /// </summary>
        private int getColorLimit_Min(int color, int range)
        {
            // declare the method's result
            int result = 0;

            // determine the low end of the value to compare
            if ((color - range) > 0)
            {
                // calcuate the color
                result = color - range;
            }
            else
            {
                result = 0;
            }

            // return result
            return result;
        }

        /// <summary>
        /// Returns color + range whenever color - range is below 256, and 255 otherwise. For
        /// example, color 200 with range 25 gives 225.
        /// </summary>
        private int getColorLimit_Max(int color, int range)
        {
            // declare the method's result
            int result = 0;

            // determine the high end of the value to compare
            if ((color - range) < 256)
            {
                // calcuate the color
                result = color + range;
            }
            else
            {
                result = 255;
            }

            // return result
            return result;
        }

        /// <summary>
        /// Builds a text expression that scores how close the RED, GREEN and BLUE columns are to
        /// the swatch, from 0 to 1. An empty swatch is scored against black.
        /// </summary>
        private string getExpression(string swatch)
        {
            // color hints
            string rangeSeperator = "/";
            char[] rangeSeperatorChar = rangeSeperator.ToCharArray();
            string colorSeperator = ",";
            char[] colorSeperatorChar = colorSeperator.ToCharArray();

            if (swatch == "")
            {
                swatch = "0,0,0";
            }

            string redExpression = "";
            string greenExpression = "";
            string blueExpression = "";
            string result = "";

            // check if there is a separator
            if (swatch.IndexOf(rangeSeperator) == -1)
            {
                string[] colors = swatch.Split(colorSeperatorChar);

                // calculate the red expression
                redExpression = "(1-(ABS(RED - " + colors[0] + ")/255))";

                // calculate the green expression
                greenExpression = "(1-(ABS(GREEN - " + colors[1] + ")/255))";

                // calculate the blue expression
                blueExpression = "(1-(ABS(BLUE - " + colors[2] + ")/255))";

                // Each channel scores 1 - |column - swatch| / 255, and the three scores are
                // averaged. For example, RED 200 against 100 scores 1 - 100/255 ≈ 0.608. A null
                // score becomes 0, and the result is cast to a double.
                result = "((" + redExpression + " + " + greenExpression + " + " + blueExpression + ")/3)";
                result = "(IIF(ISNULL(" + result + "), 0, " + result + "))";
                result = "(CDbl(" + result + "))";
            }
            else
            {
                // declare the array to hold the colors
                string[] colors = swatch.Split(rangeSeperatorChar);

                // Split() on a part with fewer than three comma-separated values leaves no index 1
                // or 2, so every part must carry all three channels.
                for (int colorsIndex = 0; colorsIndex < colors.Length; colorsIndex++)
                {
                    string[] tempColors = colors[colorsIndex].Split(colorSeperatorChar);

                    // calculate the red expression
                    redExpression = "(1-(ABS(RED - " + tempColors[0] + ")/255))";

                    // calculate the green expression
                    greenExpression = "(1-(ABS(GREEN - " + tempColors[1] + ")/255))";

                    // calculate the blue expression
                    blueExpression = "(1-(ABS(BLUE - " + tempColors[2] + ")/255))";

                    string tempResult = "((" + redExpression + " + " + greenExpression + " + " + blueExpression + ")/3)";
                    tempResult = "(IIF(ISNULL(" + tempResult + "), 0, " + tempResult + "))";
                    tempResult = "(CDbl(" + tempResult + "))";

                    if (colorsIndex == 0)
                    {
                        result = tempResult;
                    }
                    else
                    {
                        // With several swatch parts, the expression keeps the highest score of any
                        // part.
                        result = "(IIF(" + result + " > " + tempResult + ", " + result + ", " + tempResult + "))";
                    }
                }
            }

            // return expression
            return result;
        }

        /// <summary>
        /// Builds one aliased score column per swatch part, named SWATCHPART0, SWATCHPART1 and so
        /// on, each followed by ", ". A swatch without "/" gives an empty string.
        /// </summary>
        private string getMultipleVariegatedExpression(string swatch)
        {
            string result = "";

            // color hints
            string rangeSeperator = "/";
            char[] rangeSeperatorChar = rangeSeperator.ToCharArray();
            string colorSeperator = ",";
            char[] colorSeperatorChar = colorSeperator.ToCharArray();

            // check if there is no separator -- this method only works on multiples -- single have 100% matching
            if (swatch.IndexOf(rangeSeperator) != -1)
            {
                if (swatch == "")
                {
                    swatch = "0,0,0";
                }

                string redExpression = "";
                string greenExpression = "";
                string blueExpression = "";

                // declare the array to hold the colors
                string[] colors = swatch.Split(rangeSeperatorChar);

                for (int colorsIndex = 0; colorsIndex < colors.Length; colorsIndex++)
                {
                    string[] tempColors = colors[colorsIndex].Split(colorSeperatorChar);

                    // calculate the red expression
                    redExpression = "(IIF(" + tempColors[0] + " > RED, 1-((" + tempColors[0] + "-RED)/255), 1-((RED-" + tempColors[0] + ")/255)))";

                    // calculate the green expression
                    greenExpression = "(IIF(" + tempColors[1] + " > GREEN, 1-((" + tempColors[1] + "-GREEN)/255), 1-((GREEN-" + tempColors[1] + ")/255)))";

                    // calculate the blue expression
                    blueExpression = "(IIF(" + tempColors[2] + " > BLUE, 1-((" + tempColors[2] + "-BLUE)/255), 1-((BLUE-" + tempColors[2] + ")/255)))";

                    string swatchPart = "((" + redExpression + " + " + greenExpression + " + " + blueExpression + ")/3)";
                    swatchPart = "(IIF(ISNULL(" + swatchPart + "), 0, " + swatchPart + "))";
                    swatchPart = "(CDbl(" + swatchPart + "))";
                    // The trailing ", " is left on the text for the caller to place before further
                    // select items.
                    swatchPart = swatchPart + " AS SWATCHPART" + colorsIndex + ", ";

                    result += swatchPart;
                }
            }

            // return expression
            return result;
        }

        /// <summary>
        /// Folds the values into a running pairwise mean, not a true average, and treats 0 as "no
        /// value yet". For example, [100, 200, 50] gives 150 and then 100.
        /// </summary>
        private int getAverage(int[] colors)
        {
            // default value
            int result = 0;

            // determine the values
            foreach (int color in colors)
            {
                if (result == 0)
                {
                    // store the value
                    result = color;
                }
                else
                {
                    // figure the average
                    result = (result + color) / 2;
                }
            }

            // return computed value
            return result;
        }

        /// <summary>
        /// Copies into a new table the rows whose ISININVENTORY is 1. When a list of inventory ids
        /// is given, only rows whose inventory id is in that list are copied.
        /// </summary>
        private DataTable getOnlyInventoryRows(DataTable systemDataTable, string inventoryListIDs)
        {
            // clone the table
            DataTable result = this.cloneTable(systemDataTable);


            // Rows must have ISININVENTORY equal to 1 to be copied.
            string strSQLQuery = FIELD_ISININVENTORY + " = 1";

            if(inventoryListIDs != "")
            {
                // The last character is dropped, so the list is expected to end with a delimiter.
                // For example, "3,7," becomes "3,7".
                inventoryListIDs = inventoryListIDs.Substring(0, inventoryListIDs.Length - 1);

                strSQLQuery = strSQLQuery + " and " + FIELD_THREADINVENTORYID + " IN (" + inventoryListIDs + ")";
            }

            DataRow[] foundRows = systemDataTable.Select(strSQLQuery);

            foreach (DataRow row in foundRows)
            {
                // new row
                DataRow addInventories = result.NewRow();

                // loop thru all the fields
                for (int columnIndex = 0; columnIndex < systemDataTable.Columns.Count; columnIndex++)
                {
                    // add the data
                    addInventories[columnIndex] = row[columnIndex];
                }

                // add the row to the new table
                result.Rows.Add(addInventories);
            }

            // return table
            return result;
        }

        /// <summary>
        /// Builds an empty copy of the column layout. Only the name, caption, mapping and read-only
        /// flag are copied. A new DataColumn defaults to string type, so typed values are stored as
        /// strings in the copy.
        /// </summary>
        private DataTable cloneTable(DataTable systemDataTable)
        {
            // new data table
            DataTable result = new DataTable();

            // copy the table name
            result.TableName = systemDataTable.TableName;

            foreach (DataColumn column in systemDataTable.Columns)
            {
                // define new column
                DataColumn newColumn = new DataColumn();

                // define new columns
                newColumn.ColumnMapping = column.ColumnMapping;
                newColumn.Caption = column.Caption;
                newColumn.ColumnName = column.ColumnName;
                newColumn.ReadOnly = column.ReadOnly;

                // add column to new table
                result.Columns.Add(newColumn);
            }

            // return table
            return result;
        }

        #endregion
    }
}
