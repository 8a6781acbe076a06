/*
 * Synchronises category item rows between a caller's system DataTable and a per-user table reached
 * through a DAO handler and named stored procedures. The Load overloads fetch user rows and hand
 * both tables, plus the id and deleted-flag column names, to the handler's LoadUserData. The Save
 * overloads pick rows whose RowState is not Unchanged and pass each to SaveData, which sends
 * Added, Modified and Deleted rows to Create, Update and Delete. Create and Update fall back on
 * each other according to Exists, and Delete may insert before deleting. The userDataTable field
 * is a shared cache: several methods fill it only when null, while SaveData and Find(int)
 * overwrite it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using Microsoft.Win32;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;


namespace QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO
{
public class UserCategoryItems
{
    /// <summary>
    /// Set to the user table at the end of the two whole-table Save overloads. GetNextID reads it,
    /// so ids are worked out against the last saved table, and it is null until one of those saves
    /// has run.
    /// </summary>
    public DataTable currentDataTable;
    /// <summary>
    /// Cached user-side rows shared by most methods. Load(), LoadByCategory and the first two Save
    /// overloads fetch it only when it is null, so whatever is cached is reused. SaveData, Create
    /// and Find(int) replace it with the table they are given or fetch.
    /// </summary>
    public DataTable userDataTable;

    /// <summary>
    /// Passed as the table name to every GetUserDataTable call.
    /// </summary>
    public readonly string TABLE_NAME = "CATEGORYITEM";
    public readonly string PLURAL_TABLE_NAME = "CATEGORYITEMS";
    public readonly string CATEGORY_TABLE_NAME = "CATEGORY";

    /// <summary>
    /// Column names used to index DataRows. Indexing with a name the table lacks throws, so these
    /// must match the columns that both the procedures and the system table hold.
    /// </summary>
    public readonly string FIELD_CATEGORYITEMID = "CATEGORYITEMID";
    public readonly string FIELD_CATEGORYITEMCATEGORYID = "CATEGORYITEMCATEGORYID";
    public readonly string FIELD_CATEGORYNAME = "CATEGORYNAME";
    public readonly string FIELD_CATEGORYITEMNAME = "CATEGORYITEMNAME";
    public readonly string FIELD_CATEGORYITEMDESCRIPTION = "CATEGORYITEMDESCRIPTION";
    public readonly string FIELD_CATEGORYITEMPARENTID = "CATEGORYITEMPARENTID";
    public readonly string FIELD_CATEGORYITEMLASTUPDATED = "CATEGORYITEMLASTUPDATED";
    public readonly string FIELD_CATEGORYITEMIMAGEFILENAME = "CATEGORYITEMIMAGEFILENAME";
    public readonly string FIELD_CATEGORYITEMEMBEDDEDIMAGE = "CATEGORYITEMEMBEDDEDIMAGE";
    public readonly string FIELD_CATEGORYITEMISDELETED = "CATEGORYITEMISDELETED";
    public readonly string FIELD_CHANGECODE = "CHANGECODE"; 

    public readonly string FIELD_CATEGORYID = "CATEGORYID"; 

    public readonly string SP_SELECT = "CATEGORYITEM_SELECT";
    public readonly string SP_SELECT_ALL = "CATEGORYITEM_SELECT_ALL";
    public readonly string SP_SELECT_BYNAME = "CATEGORYITEM_SELECT_BYNAME";
    public readonly string SP_SELECT_BYCATEGORY = "CATEGORYITEM_SELECT_BYCATEGORY";
    public readonly string SP_SELECT_BYCATEGORYANDNAME = "CATEGORYITEM_SELECT_BYCATEGORYANDNAME";
    public readonly string SP_SELECT_MAXID = "CATEGORYITEM_SELECT_MAXID";
    public readonly string SP_INSERT = "CATEGORYITEM_INSERT";
    public readonly string SP_UPDATE = "CATEGORYITEM_UPDATE";
    public readonly string SP_DELETE = "CATEGORYITEM_DELETE";

    /// <summary>
    /// Slot numbers into OleDbParameter arrays. Single-parameter queries all put their one
    /// parameter at slot 0 through CATEGORYITEMID_INDEX, whichever field it carries.
    /// </summary>
    public readonly int CATEGORYITEMID_INDEX = 0;
    public readonly int CATEGORYITEMCATEGORYID_INDEX = 1;
    public readonly int CATEGORYITEMNAME_INDEX = 2;
    public readonly int CATEGORYITEMDESCRIPTION_INDEX = 3;
    public readonly int CATEGORYITEMPARENTID_INDEX = 4;
    public readonly int CATEGORYITEMLASTUPDATED_INDEX = 5;
    public readonly int CATEGORYITEMIMAGEFILENAME_INDEX = 6;
    public readonly int CATEGORYITEMEMBEDDEDIMAGE_INDEX = 7;
    public readonly int CATEGORYITEMISDELETED_INDEX = 8;
    public readonly int CATEGORYITEMCHANGECODE_INDEX = 9;

    /// <summary>
    /// Parameter names bound to the stored procedures; each is paired with its value when an
    /// OleDbParameter is built.
    /// </summary>
    public readonly string CATEGORYITEMID_PARAMETERNAME = "@CategoryItemID";
    public readonly string CATEGORYITEMCATEGORYID_PARAMETERNAME = "@CategoryItemCategoryID";
    public readonly string CATEGORYITEMNAME_PARAMETERNAME = "@CategoryItemName";
    public readonly string CATEGORYITEMDESCRIPTION_PARAMETERNAME = "@CategoryItemDescription";
    public readonly string CATEGORYITEMPARENTID_PARAMETERNAME = "@CategoryItemParentID";
    public readonly string CATEGORYITEMLASTUPDATED_PARAMETERNAME = "@CategoryItemLastUpdated";
    public readonly string CATEGORYITEMIMAGEFILENAME_PARAMETERNAME = "@CategoryItemImageFileName";
    public readonly string CATEGORYITEMEMBEDDEDIMAGE_PARAMETERNAME = "@CategoryItemEmbeddedImage";
    public readonly string CATEGORYITEMISDELETED_PARAMETERNAME = "@CategoryItemIsDeleted";
    public readonly string CATEGORYITEMCHANGECODE_PARAMETERNAME = "@CategoryItemChangeCode";


    /// <summary>
    /// Last value produced by GetNextID. It starts at 0, is kept between calls and is handed back
    /// to the handler as the starting point.
    /// </summary>
    private int nextID = 0;

    public UserCategoryItems()
    {
    }

    /// <summary>
    /// Fetches all user rows through SP_SELECT_ALL only while nothing is cached, then merges them
    /// into the system table through LoadUserData, keyed on the id column and the deleted flag.
    /// Later calls reuse the cached table, so they see no fresh fetch until userDataTable is
    /// cleared or replaced.
    /// </summary>
    public DataTable Load(DataTable systemDataTable)
    {
        easyEmbFileSystemUserDAO_Handler UserDAOHandler = new easyEmbFileSystemUserDAO_Handler();

        if (userDataTable == null) { 
            userDataTable = UserDAOHandler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);        
        }
        
        systemDataTable = UserDAOHandler.LoadUserData(systemDataTable, userDataTable, FIELD_CATEGORYITEMID, FIELD_CATEGORYITEMISDELETED);        
      
        UserDAOHandler = null;

        return systemDataTable;
    }

    /// <summary>
    /// Fetches only the row with the given id through SP_SELECT into a local table and leaves the
    /// cache untouched. The id is also passed as an extra argument to LoadUserData.
    /// </summary>
    public DataTable Load(DataTable systemDataTable, int id)
    {
        easyEmbFileSystemUserDAO_Handler UserDAOHandler = new easyEmbFileSystemUserDAO_Handler();

        OleDbParameter[] Params = new OleDbParameter[1];
        OleDbParameter Param = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, id);
        Params[CATEGORYITEMID_INDEX] = Param;

        DataTable userdatatable = UserDAOHandler.GetUserDataTable(SP_SELECT, Params, TABLE_NAME);
        systemDataTable = UserDAOHandler.LoadUserData(systemDataTable, userdatatable, FIELD_CATEGORYITEMID, FIELD_CATEGORYITEMISDELETED, id);

        UserDAOHandler = null;
        userdatatable = null;

        return systemDataTable;
    }

    /// <summary>
    /// The name is run through FormatStringForSave for the SP_SELECT_BYNAME parameter, but
    /// LoadUserData receives the raw name together with the name column. The fetched table is not
    /// cached.
    /// </summary>
    public DataTable Load(DataTable systemDataTable, string name)
    {
        easyEmbFileSystemUserDAO_Handler UserDAOHandler = new easyEmbFileSystemUserDAO_Handler();
        CommonFormatFunctions comF = new CommonFormatFunctions();

        OleDbParameter[] Params = new OleDbParameter[1];
        OleDbParameter Param = new OleDbParameter(CATEGORYITEMNAME_PARAMETERNAME, comF.FormatStringForSave(name));
        // The array has a single slot, so index 0 is used whatever the parameter is.
        Params[CATEGORYITEMID_INDEX] = Param;

        DataTable userdatatable = UserDAOHandler.GetUserDataTable(SP_SELECT_BYNAME, Params, TABLE_NAME);
        systemDataTable = UserDAOHandler.LoadUserData(systemDataTable, userdatatable, FIELD_CATEGORYITEMID, FIELD_CATEGORYITEMISDELETED, FIELD_CATEGORYITEMNAME, name);

        UserDAOHandler = null;
        userdatatable = null;
        comF = null;

        return systemDataTable;
    }

    /// <summary>
    /// The category query runs only when nothing is cached. If Load() or a Save has already filled
    /// userDataTable, that table is passed instead, along with the category id column and value. A
    /// table fetched here stays as the cache, so a later Load() reuses these category rows rather
    /// than running SP_SELECT_ALL.
    /// </summary>
    public DataTable LoadByCategory(DataTable systemDataTable, int categoryid)
    {
        easyEmbFileSystemUserDAO_Handler UserDAOHandler = new easyEmbFileSystemUserDAO_Handler();

        OleDbParameter[] Params = new OleDbParameter[1];
        OleDbParameter Param = new OleDbParameter(CATEGORYITEMCATEGORYID_PARAMETERNAME, categoryid);
        Params[CATEGORYITEMID_INDEX] = Param;

        if(userDataTable == null) { 
        	userDataTable = UserDAOHandler.GetUserDataTable(SP_SELECT_BYCATEGORY, Params, TABLE_NAME);
	}
        systemDataTable = UserDAOHandler.LoadUserData(systemDataTable, userDataTable, FIELD_CATEGORYITEMID, FIELD_CATEGORYITEMISDELETED, FIELD_CATEGORYITEMCATEGORYID, categoryid);

        UserDAOHandler = null;

        return systemDataTable;
    }


    /// <summary>
    /// Writes every changed row of the system table to the user store and leaves the user table as
    /// currentDataTable. GetChanges returns a copy holding only Added, Modified and Deleted rows,
    /// or null when there are none, and in that case the loop is skipped. The system table's own
    /// row states are not accepted here, unlike in the two-table overload, so a second call passes
    /// the same rows to SaveData again. The method returns true in every case.
    /// </summary>
    public Boolean Save(DataTable systemDataTable)
    {
        easyEmbFileSystemUserDAO_Handler UserDAOHandler = new easyEmbFileSystemUserDAO_Handler();
        DataTable changes;
        DataRow row;     

        if(userDataTable == null) {         
            userDataTable = UserDAOHandler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);        
        }

        if(systemDataTable != null) { 
            changes = systemDataTable.GetChanges();
            if (changes != null) {
                foreach (DataRow currentRow in changes.Rows)
                {            
                    // SaveData may replace userDataTable, so the field is reassigned on each pass.
                    userDataTable = SaveData(userDataTable, currentRow);
                }
            }
        }

        userDataTable.AcceptChanges();

        currentDataTable = userDataTable;
        
        UserDAOHandler = null;

        return true;
    }


    /// <summary>
    /// Adopts the given user table as the cache; a null one triggers a full SP_SELECT_ALL fetch. It
    /// then walks all rows of the system table itself, not a GetChanges copy, and skips Unchanged
    /// ones. Deleted rows are still present in Rows and reach SaveData. Both tables are accepted at
    /// the end, so the system table's pending changes are cleared once they have been sent.
    /// </summary>
    public Boolean Save(DataTable systemDataTable, DataTable userdatatable)
    {
        easyEmbFileSystemUserDAO_Handler UserDAOHandler = new easyEmbFileSystemUserDAO_Handler();
        userDataTable = userdatatable;
        DataRow row;

        if(userDataTable == null) {         
            userDataTable = UserDAOHandler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);        
        }

        if(systemDataTable != null) { 
            foreach (DataRow currentRow in systemDataTable.Rows)
            {
                if(currentRow.RowState != DataRowState.Unchanged)
                    userDataTable = SaveData(userDataTable, currentRow);
            }
        }

        userDataTable.AcceptChanges();
        if(systemDataTable != null) {
            systemDataTable.AcceptChanges();
        }

        currentDataTable = userDataTable;
        
        UserDAOHandler = null;

        return true;
        
    }


    /// <summary>
    /// Saves at most one row: the first system row whose id column equals id. The user table
    /// fetched through SP_SELECT holds just that id and becomes the cache inside SaveData. Nothing
    /// is saved when the id column is missing or the row is Unchanged. Select without a row-state
    /// argument looks only at current rows, so a row already marked Deleted is not matched. The
    /// system table is returned without AcceptChanges.
    /// </summary>
    public DataTable Save(DataTable systemDataTable, int id)
    {
        easyEmbFileSystemUserDAO_Handler UserDAOHandler = new easyEmbFileSystemUserDAO_Handler();
        OleDbParameter[] Params = new OleDbParameter[1];
        OleDbParameter Param = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, id);
        Params[CATEGORYITEMID_INDEX] = Param;

        DataTable userdatatable = UserDAOHandler.GetUserDataTable(SP_SELECT, Params, TABLE_NAME);        

        if (systemDataTable.Columns.Contains(FIELD_CATEGORYITEMID))
        {
            // The id is numeric, so it goes into the filter unquoted. For example, id 12 gives
            // CATEGORYITEMID = 12.
            DataRow[] selectedRows = systemDataTable.Select(FIELD_CATEGORYITEMID + " = " + id);
            if (selectedRows != null)
            {
                if (selectedRows.Length > 0)
                {
                    if (selectedRows[0].RowState != DataRowState.Unchanged)
                    {
                        userdatatable = SaveData(userdatatable, selectedRows[0]);
                    }
                }
            }
        }

        UserDAOHandler = null;
        userdatatable = null;

        return systemDataTable;
    }


    /// <summary>
    /// Same flow as the id overload, but matched on the name column. The filter quotes the
    /// formatted name, so the system row must hold the formatted form to match. For example, Red
    /// gives CATEGORYITEMNAME = 'Red' when FormatStringForSave leaves it as is.
    /// </summary>
    public DataTable Save(DataTable systemDataTable, string name)
    {
        easyEmbFileSystemUserDAO_Handler UserDAOHandler = new easyEmbFileSystemUserDAO_Handler();
        CommonFormatFunctions comF = new CommonFormatFunctions();
        OleDbParameter[] Params = new OleDbParameter[1];
        OleDbParameter Param = new OleDbParameter(CATEGORYITEMNAME_PARAMETERNAME, comF.FormatStringForSave(name));
        Params[CATEGORYITEMID_INDEX] = Param;

        DataTable userdatatable = UserDAOHandler.GetUserDataTable(SP_SELECT_BYNAME, Params, TABLE_NAME);

        if (systemDataTable.Columns.Contains(FIELD_CATEGORYITEMNAME))
        {
            DataRow[] selectedRows = systemDataTable.Select(FIELD_CATEGORYITEMNAME + " = '" + comF.FormatStringForSave(name) + "'");
            if (selectedRows != null)
            {
                if (selectedRows.Length > 0)
                {
                    if (selectedRows[0].RowState != DataRowState.Unchanged)
                    {
                        userdatatable = SaveData(userdatatable, selectedRows[0]);
                    }
                }
            }
        }

        UserDAOHandler = null;
        userdatatable = null;

        return systemDataTable;
    }  

    /// <summary>
    /// Routes one system row by its RowState: Added goes to Create, Modified to Update and Deleted
    /// to Delete. Unchanged and Detached rows fall through, and the table comes back as given. The
    /// given table is first stored in the userDataTable field, so whatever a caller passes becomes
    /// the shared cache.
    /// </summary>
    private DataTable SaveData(DataTable userdatatable, DataRow systemDataRow)
    {
        DataRowState currentRowState = systemDataRow.RowState; 
        
        userDataTable = userdatatable;
        
        
        switch (currentRowState)
        {
            case DataRowState.Added:
                userDataTable = Create(userDataTable, systemDataRow);
                break;
            case DataRowState.Modified:
                userDataTable = Update(userDataTable, systemDataRow);
                break;
            case DataRowState.Deleted:
                userDataTable = Delete(userDataTable, systemDataRow);
                break;
        }

        return userDataTable;

    }

    /// <summary>
    /// Tags the insert with the ADD change code name in upper case and stores the given table as
    /// the cache before delegating.
    /// </summary>
    private DataTable Create(DataTable userdatatable, DataRow systemDataRow)
    {
        String currentChangeCodeText = Enum.GetName(typeof(easyEmbFileSystemUserDAO_Handler.ChangeCode), easyEmbFileSystemUserDAO_Handler.ChangeCode.ADD).ToString().ToUpper();
        
        userDataTable = userdatatable;
        userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);

        return userDataTable;     

    }

    /// <summary>
    /// Inserts the row through SP_INSERT unless its id is already in the given user table. In that
    /// case it becomes an Update with the same change code. The id is read as text and converted,
    /// so a DBNull id (text "") or a non-numeric one throws FormatException.
    /// </summary>
    private DataTable Create(DataTable userdatatable, DataRow systemDataRow, String currentChangeCodeText)
    {  
        int itemID = Convert.ToInt32(systemDataRow[FIELD_CATEGORYITEMID].ToString());               
        easyEmbFileSystemUserDAO_Handler UserDAOHandler = new easyEmbFileSystemUserDAO_Handler();
        CommonFormatFunctions comF = new CommonFormatFunctions();

        bool exists = Exists(userdatatable, itemID);

        if (exists) {
            userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText); 
        }
        else { 

            // Text columns go through FormatStringForSave, while the id, category id and parent id
            // are sent as raw column values.
            OleDbParameter[] Params = new OleDbParameter[8];

            //' CATEGORYITEMID
            OleDbParameter Param = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, systemDataRow[FIELD_CATEGORYITEMID]);
            Params[CATEGORYITEMID_INDEX] = Param;

            //' CATEGORYITEMCATEGORYID
            Param = new OleDbParameter(CATEGORYITEMCATEGORYID_PARAMETERNAME, systemDataRow[FIELD_CATEGORYITEMCATEGORYID]);
            Params[CATEGORYITEMCATEGORYID_INDEX] = Param;

            //' CATEGORYITEMNAME
            Param = new OleDbParameter(CATEGORYITEMNAME_PARAMETERNAME, comF.FormatStringForSave(systemDataRow[FIELD_CATEGORYITEMNAME].ToString()));
            Params[CATEGORYITEMNAME_INDEX] = Param;

            //' CATEGORYITEMDESCRIPTION
            Param = new OleDbParameter(CATEGORYITEMDESCRIPTION_PARAMETERNAME, comF.FormatStringForSave(systemDataRow[FIELD_CATEGORYITEMDESCRIPTION].ToString()));
            Params[CATEGORYITEMDESCRIPTION_INDEX] = Param;

            //' CATEGORYITEMPARENTID
            Param = new OleDbParameter(CATEGORYITEMPARENTID_PARAMETERNAME, systemDataRow[FIELD_CATEGORYITEMPARENTID]);    
            Params[CATEGORYITEMPARENTID_INDEX] = Param;

            //' CATEGORYITEMIMAGEFILENAME
            Param = new OleDbParameter(CATEGORYITEMIMAGEFILENAME_PARAMETERNAME, comF.FormatStringForSave(systemDataRow[FIELD_CATEGORYITEMIMAGEFILENAME].ToString()));
            Params[CATEGORYITEMLASTUPDATED_INDEX] = Param;

            //' CATEGORYITEMEMBEDDEDIMAGE
            Param = new OleDbParameter(CATEGORYITEMEMBEDDEDIMAGE_PARAMETERNAME, comF.FormatStringForSave(systemDataRow[FIELD_CATEGORYITEMEMBEDDEDIMAGE].ToString()));
            Params[CATEGORYITEMIMAGEFILENAME_INDEX] = Param;


            //' CATEGORYITEMISDELETED
            Param = new OleDbParameter(CATEGORYITEMISDELETED_PARAMETERNAME, UserDAOHandler.ConvertBooleanToInt(UserDAOHandler.ConvertStringToBoolean(systemDataRow[FIELD_CATEGORYITEMISDELETED].ToString())).ToString());
            // The deleted flag is read as text, turned into a Boolean, then into an int, then back
            // into a string. The procedure therefore receives ConvertBooleanToInt's result in
            // string form.
            Params[CATEGORYITEMEMBEDDEDIMAGE_INDEX] = Param;

            // ExecuteSproc runs against the handler's user connection string. The flag it returns
            // does not affect what this method returns.
            bool UserQuerySuccess = UserDAOHandler.ExecuteSproc(SP_INSERT, Params, UserDAOHandler.UserConnectionString);

        }

        UserDAOHandler = null;
        comF = null;

         return userDataTable;      
    }


    /// <summary>
    /// Tags the update with the CHANGE code name in upper case. The parameter shadows the
    /// userDataTable field, so the field is not reassigned here.
    /// </summary>
    private DataTable Update(DataTable userDataTable, DataRow systemDataRow)
    {        
        String currentChangeCodeText = Enum.GetName(typeof(easyEmbFileSystemUserDAO_Handler.ChangeCode), easyEmbFileSystemUserDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();

        userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
        return userDataTable;
    
    }

    /// <summary>
    /// Turns into a Create when the id is not in the given table. Otherwise it runs SP_UPDATE only
    /// when IsChanged finds a difference, so a row marked Modified whose compared values match the
    /// user row causes no database call. It returns the userDataTable field, not the parameter.
    /// </summary>
    private DataTable Update(DataTable userdatatable, DataRow systemDataRow, String currentChangeCodeText)
    {  
        int itemID = Convert.ToInt32(systemDataRow[FIELD_CATEGORYITEMID].ToString());
        easyEmbFileSystemUserDAO_Handler UserDAOHandler = new easyEmbFileSystemUserDAO_Handler();
        CommonFormatFunctions comF = new CommonFormatFunctions(); 

        bool exists = Exists(userdatatable, itemID);

        if (!exists) {
             userDataTable = Create(userdatatable, systemDataRow, currentChangeCodeText);
        }
        else { 
            DataRow userDataRow = Find(userdatatable, itemID);
            bool hasChanges = false;

            if(userDataRow != null) { 
                hasChanges = IsChanged(userDataRow, systemDataRow);
            }
            else { 
                // With no user row to compare against, the update is sent anyway.
                hasChanges = true;
            }

            if (hasChanges) { 
        
                // The same columns and conversions as the insert are used, sent to SP_UPDATE.
                OleDbParameter[] Params = new OleDbParameter[8];

                //' CATEGORYITEMID
                OleDbParameter Param = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, systemDataRow[FIELD_CATEGORYITEMID]);
                Params[CATEGORYITEMEMBEDDEDIMAGE_INDEX] = Param;

                //' CATEGORYITEMCATEGORYID
                Param = new OleDbParameter(CATEGORYITEMCATEGORYID_PARAMETERNAME, systemDataRow[FIELD_CATEGORYITEMCATEGORYID]);
                Params[CATEGORYITEMID_INDEX] = Param;

                //' CATEGORYITEMNAME
                Param = new OleDbParameter(CATEGORYITEMNAME_PARAMETERNAME, comF.FormatStringForSave(systemDataRow[FIELD_CATEGORYITEMNAME].ToString()));
                Params[CATEGORYITEMCATEGORYID_INDEX] = Param;

                //' CATEGORYITEMDESCRIPTION
                Param = new OleDbParameter(CATEGORYITEMDESCRIPTION_PARAMETERNAME, comF.FormatStringForSave(systemDataRow[FIELD_CATEGORYITEMDESCRIPTION].ToString()));
                Params[CATEGORYITEMNAME_INDEX] = Param;

                //' CATEGORYITEMPARENTID
                Param = new OleDbParameter(CATEGORYITEMPARENTID_PARAMETERNAME, systemDataRow[FIELD_CATEGORYITEMPARENTID]);    
                Params[CATEGORYITEMDESCRIPTION_INDEX] = Param;

                //' CATEGORYITEMIMAGEFILENAME
                Param = new OleDbParameter(CATEGORYITEMIMAGEFILENAME_PARAMETERNAME, comF.FormatStringForSave(systemDataRow[FIELD_CATEGORYITEMIMAGEFILENAME].ToString()));
                Params[CATEGORYITEMPARENTID_INDEX] = Param;

                //' CATEGORYITEMEMBEDDEDIMAGE
                Param = new OleDbParameter(CATEGORYITEMEMBEDDEDIMAGE_PARAMETERNAME, comF.FormatStringForSave(systemDataRow[FIELD_CATEGORYITEMEMBEDDEDIMAGE].ToString()));
                Params[CATEGORYITEMLASTUPDATED_INDEX] = Param;            

                //' CATEGORYITEMISDELETED
                Param = new OleDbParameter(CATEGORYITEMISDELETED_PARAMETERNAME, UserDAOHandler.ConvertBooleanToInt(UserDAOHandler.ConvertStringToBoolean(systemDataRow[FIELD_CATEGORYITEMISDELETED].ToString())).ToString());
                Params[CATEGORYITEMIMAGEFILENAME_INDEX] = Param;

                bool UserQuerySuccess = UserDAOHandler.ExecuteSproc(SP_UPDATE, Params, UserDAOHandler.UserConnectionString);
            }
        }


        UserDAOHandler = null;
        comF = null;

    
       return userDataTable;      
    }

    
    /// <summary>
    /// Sends SP_DELETE with only the id, after making sure the row exists in the user store. The
    /// parameter shadows the userDataTable field. Exists(int) goes through Find(int), which
    /// replaces the field with a fresh SP_SELECT fetch. Create receives the table that was passed
    /// in, and the method returns either that table or what Create returns.
    /// </summary>
    private DataTable Delete(DataTable userDataTable, DataRow systemDataRow)
    {
         easyEmbFileSystemUserDAO_Handler UserDAOHandler = new easyEmbFileSystemUserDAO_Handler();
        String currentChangeCodeText = Enum.GetName(typeof(easyEmbFileSystemUserDAO_Handler.ChangeCode), easyEmbFileSystemUserDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();
        int itemID = 0;

        // A row in Deleted state is replaced by a detached copy of its original values.
        if(systemDataRow.RowState == DataRowState.Deleted) { 
            // NewRow gives a detached row with the table's schema. Reading the current version of
            // a Deleted row throws DeletedRowInaccessibleException, so the Original version is the
            // only way to get its data.
            DataRow originalRow = systemDataRow.Table.NewRow();
            foreach (DataColumn column in systemDataRow.Table.Columns) {
                originalRow[column] = systemDataRow[column, DataRowVersion.Original];
            }
            systemDataRow = originalRow;
        }

        // The copy is Detached, so this block runs for every row that SaveData sends here.
        if(systemDataRow.RowState != DataRowState.Deleted) { 
            itemID = Convert.ToInt32(systemDataRow[FIELD_CATEGORYITEMID].ToString());
            // Only the copy is flagged; the system row stays Deleted. If Create inserts the copy
            // below, the inserted row already carries the deleted flag.
            systemDataRow[FIELD_CATEGORYITEMISDELETED] = true;
            // Checks the database by id rather than the cached table, and replaces userDataTable
            // with the fetched result.
            bool tableExists = Exists(itemID);
            if(!tableExists) { 
                userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
            }

            OleDbParameter[] Params = new OleDbParameter[1];
            OleDbParameter Param = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, systemDataRow[FIELD_CATEGORYITEMID]);
            Params[CATEGORYITEMID_INDEX] = Param;

            bool UserQuerySuccess = UserDAOHandler.ExecuteSproc(SP_DELETE, Params, UserDAOHandler.UserConnectionString);
        }

        UserDAOHandler = null;

        return userDataTable;
    }

    /// <summary>
    /// Runs SP_SELECT for the id and stores the result in userDataTable, replacing any cache.
    /// Returns the first row, or null when nothing comes back.
    /// </summary>
    public DataRow Find(int id)
    {
        easyEmbFileSystemUserDAO_Handler UserDAOHandler = new easyEmbFileSystemUserDAO_Handler();
        DataRow userdatarow = null;

        OleDbParameter[] Params = new OleDbParameter[1];
        OleDbParameter Param = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, id);
        Params[CATEGORYITEMID_INDEX] = Param;
        
        userDataTable = UserDAOHandler.GetUserDataTable(SP_SELECT, Params, TABLE_NAME);
        if (userDataTable != null)
        {
            if (userDataTable.Rows.Count > 0)
            {
                userdatarow = userDataTable.Rows[0];
            }
        }

        UserDAOHandler = null;
        return userdatarow;
    }

    /// <summary>
    /// Looks in memory only. The filter converts the id column to Int32 before comparing, so it
    /// matches whether the column holds numbers or numeric text; for example, text 007 matches id
    /// 7. Rows marked Deleted are not searched. Returns the first match, or null for a null or
    /// empty table or when nothing matches.
    /// </summary>
    public DataRow Find(DataTable userdatatable, int id)
    {
        DataRow userdatarow = null;

        if(userdatatable != null) { 
            if(userdatatable.Rows.Count > 0) { 
                DataRow[] aDataRow = userdatatable.Select("Convert(" + FIELD_CATEGORYITEMID + ", 'System.Int32') = " + id);
                if (aDataRow != null)
                {
                    if(aDataRow.Length > 0) { 
                        userdatarow = aDataRow[0];
                    }
                }
            }
        }

        return userdatarow;
    }

    /// <summary>
    /// In-memory check built on Find(table, id). It is true only when a current row with the id is
    /// present.
    /// </summary>
    public Boolean Exists(DataTable dataTable, int id)
    {
        Boolean exists = false;
        DataRow userRow = null;

        userRow = Find(dataTable, id);
        if(userRow != null) {
            exists = true;
        }

        return exists;
    }

    /// <summary>
    /// Database check built on Find(int). As a side effect, the userDataTable cache is replaced by
    /// the fetch.
    /// </summary>
    public Boolean Exists(int id)
    {
        Boolean exists = false;
        DataRow userRow = null;

        userRow = Find(id);
        if(userRow != null) {
            exists = true;
        }

        return exists;
    }


    /// <summary>
    /// Compares eight columns by their string forms, so values of different types that print the
    /// same count as equal: int 5 equals text 5, and DBNull equals an empty string. A Boolean True
    /// against a stored 1 prints differently, so it counts as a change. The last-updated and
    /// change-code columns are not compared. A null row on either side gives false.
    /// </summary>
    public Boolean IsChanged(DataRow userDataRow, DataRow systemDataRow)
    {
        Boolean isChanged = false;

        if (userDataRow != null && systemDataRow != null) { 

            if ((userDataRow[FIELD_CATEGORYITEMID].ToString() != systemDataRow[FIELD_CATEGORYITEMID].ToString()) ||
                (userDataRow[FIELD_CATEGORYITEMCATEGORYID].ToString() != systemDataRow[FIELD_CATEGORYITEMCATEGORYID].ToString()) ||
                (userDataRow[FIELD_CATEGORYITEMNAME].ToString() != systemDataRow[FIELD_CATEGORYITEMNAME].ToString()) ||
                (userDataRow[FIELD_CATEGORYITEMDESCRIPTION].ToString() != systemDataRow[FIELD_CATEGORYITEMDESCRIPTION].ToString()) ||
                (userDataRow[FIELD_CATEGORYITEMPARENTID].ToString() != systemDataRow[FIELD_CATEGORYITEMPARENTID].ToString()) ||
                (userDataRow[FIELD_CATEGORYITEMIMAGEFILENAME].ToString() != systemDataRow[FIELD_CATEGORYITEMIMAGEFILENAME].ToString()) ||
                (userDataRow[FIELD_CATEGORYITEMEMBEDDEDIMAGE].ToString() != systemDataRow[FIELD_CATEGORYITEMEMBEDDEDIMAGE].ToString()) ||
                (userDataRow[FIELD_CATEGORYITEMISDELETED].ToString() != systemDataRow[FIELD_CATEGORYITEMISDELETED].ToString()))
            {
                isChanged = true;
            }
        }

        return isChanged;

    }

    /// <summary>
    /// Asks the handler for the next id, passing currentDataTable, the previous nextID and the id
    /// column name, and keeps the result for the next call. currentDataTable is null until a
    /// whole-table Save has run.
    /// </summary>
    public int GetNextID()
    {
        easyEmbFileSystemUserDAO_Handler UserDAOHandler = new easyEmbFileSystemUserDAO_Handler();

        nextID = UserDAOHandler.GetNextID(currentDataTable, nextID, FIELD_CATEGORYITEMID);

        UserDAOHandler = null;
        return nextID;
    }


    /// <summary>
    /// Seeds nextID with the caller's value, then works the same way as the parameterless overload.
    /// </summary>
    public int GetNextID(int nextid)
    {
        nextID = nextid;

        nextID = GetNextID();


        return nextID;
    }

}
}
