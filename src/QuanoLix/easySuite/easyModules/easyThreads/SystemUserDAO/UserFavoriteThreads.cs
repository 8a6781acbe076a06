/*
 * Moves favorite-thread rows between an in-memory system DataTable and a user database reached
 * through easyThreadsSystemUserDAO_Handler, running named stored procedures with OLE DB
 * parameters. Load reads rows through a select procedure and hands them to the handler to merge
 * into the system table. Save walks the system table's changed rows and sends each to SaveData,
 * which picks Create, Update or Delete from the row state. Create and Update each query Exists
 * first and pass the row to the other when the database disagrees with the row state; a row
 * flagged deleted is removed or skipped rather than written. The saveFailed field is shared by
 * these private methods and read by Save after each row, so Save resets it before its loop.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using QuanoLix.easySuite.easyModules.easyThreads;

namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
  /// <summary>
  /// Each method creates its own handler and builds its own parameter array. The fields nextID and
  /// saveFailed are the values its methods carry between calls.
  /// </summary>
  public class UserFavoriteThreads
  {
    public DataTable currentDataTable;

    /// <summary>
    /// TABLE_NAME and FAVORITETHREAD_TABLE_NAME hold the same name. TABLE_NAME is the one passed to
    /// the handler whenever a user table is read.
    /// </summary>
    public readonly string TABLE_NAME = "FAVORITETHREAD";
    public readonly string PLURAL_TABLE_NAME = "FAVORITETHREADS";
    public readonly string FAVORITETHREAD_TABLE_NAME = "FAVORITETHREAD";
    public readonly string BRAND_TABLE_NAME = "BRAND";
    public readonly string THREAD_TABLE_NAME = "THREAD";
    /// <summary>
    /// FTID is the key column: every ID filter, Find, Exists and the merge in Load go by it.
    /// </summary>
    public readonly string FIELD_FAVORITETHREADID = "FTID";
    public readonly string FIELD_FAVORITETHREADROWNUMBER = "FAVORITETHREADROWNUMBER";
    public readonly string FIELD_FAVORITETHREADFAVORITEID = "FAVORITETHREADFAVORITEID";
    public readonly string FIELD_FAVORITETHREADNAME = "FAVORITETHREADNAME";
    public readonly string FIELD_FAVORITETHREADBRANDID = "FAVORITETHREADBRANDID";
    public readonly string FIELD_BRANDNAME = "BRANDNAME";
    public readonly string FIELD_FAVORITETHREADTHREADID = "FAVORITETHREADTHREADID";
    public readonly string FIELD_THREADNAME = "THREADNAME";
    public readonly string FIELD_FAVORITETHREADMATCHBRANDID = "FAVORITETHREADMATCHBRANDID";
    /// <summary>
    /// FIELD_MATCHBRANDNAME and FIELD_MATCHTHREADNAME hold the same column names as FIELD_BRANDNAME
    /// and FIELD_THREADNAME.
    /// </summary>
    public readonly string FIELD_MATCHBRANDNAME = "BRANDNAME";
    public readonly string FIELD_FAVORITETHREADMATCHTHREADID = "FAVORITETHREADMATCHTHREADID";
    public readonly string FIELD_MATCHTHREADNAME = "THREADNAME";
    public readonly string FIELD_FAVORITETHREADISDELETED = "FAVORITETHREADISDELETED";

    public readonly string FIELD_FAVORITEID = "FAVORITEID";
    public readonly string FIELD_BRANDID = "BRANDID";
    public readonly string FIELD_THREADID = "THREADID";

    /// <summary>
    /// Names of the stored procedures run through the handler. SP_SELECT and SP_SELECT_BYFAVORITE
    /// are given one parameter each, and SP_SELECT_ALL is given none.
    /// </summary>
    public readonly string SP_SELECT = "FAVORITETHREAD_SELECT";
    public readonly string SP_SELECT_ALL = "FAVORITETHREAD_SELECT_ALL";
    public readonly string SP_SELECT_BYFAVORITE = "FAVORITETHREAD_SELECT_BYFAVORITE";
    public readonly string SP_SELECT_MAXID = "FAVORITETHREAD_SELECT_MAXID";
    public readonly string SP_INSERT = "FAVORITETHREAD_INSERT";
    public readonly string SP_UPDATE = "FAVORITETHREAD_UPDATE";
    public readonly string SP_DELETE = "FAVORITETHREAD_DELETE";
    public readonly string SP_DELETE_BYFAVORITE = "FAVORITETHREAD_DELETE_BYFAVORITE";  
    
    /// <summary>
    /// These are the slots for each parameter in the seven-element arrays, and Create puts each
    /// parameter at its matching slot. Single-parameter calls all use slot 0 through
    /// FAVORITETHREADID_INDEX, even when the value is a favorite ID.
    /// </summary>
    public readonly int FAVORITETHREADID_INDEX = 0;
    public readonly int FAVORITETHREADROWNUMBER_INDEX = 1;
    public readonly int FAVORITETHREADFAVORITEID_INDEX = 2;
    public readonly int FAVORITETHREADBRANDID_INDEX = 3;
    public readonly int FAVORITETHREADTHREADID_INDEX = 4;
    public readonly int FAVORITETHREADMATCHBRANDID_INDEX = 5;
    public readonly int FAVORITETHREADMATCHTHREADID_INDEX = 6;  

    /// <summary>
    /// These are the parameter names given to each OleDbParameter, one for each column written by
    /// insert or update.
    /// </summary>
    public readonly string FAVORITETHREADID_PARAMETERNAME = "@FavoriteThreadID";
    public readonly string FAVORITETHREADROWNUMBER_PARAMETERNAME = "@FavoriteThreadRowNumber";
    public readonly string FAVORITETHREADFAVORITEID_PARAMETERNAME = "@FavoriteThreadFavoriteID";
    public readonly string FAVORITETHREADBRANDID_PARAMETERNAME = "@FavoriteThreadBrandID";
    public readonly string FAVORITETHREADTHREADID_PARAMETERNAME = "@FavoriteThreadThreadID";
    public readonly string FAVORITETHREADMATCHBRANDID_PARAMETERNAME = "@FavoriteThreadMatchBrandID";
    public readonly string FAVORITETHREADMATCHTHREADID_PARAMETERNAME = "@FavoriteThreadMatchThreadID";     

    /// <summary>
    /// Holds the last ID returned by GetNextID. It is passed back to the handler on the next call,
    /// so the sequence carries across calls on one instance.
    /// </summary>
    private int nextID = 0;

    /// <summary>
    /// Set when an insert, update or delete procedure reports failure during a save.
    /// </summary>
    private bool saveFailed = false;

    //------------------------------------------------
    public UserFavoriteThreads()
    {
    }


    //------------------------------------------------
    public DataTable Load(DataTable systemDataTable)
    {
      // Reads every stored favorite thread with SP_SELECT_ALL and lets the handler merge them into
      // systemDataTable, keyed on FTID. The caller gets back the table the handler returns, not
      // the argument.
      easyThreadsSystemUserDAO_Handler userDAOHndlr = new easyThreadsSystemUserDAO_Handler();
      DataTable userDataTable = userDAOHndlr.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

      systemDataTable = userDAOHndlr.LoadUserData(systemDataTable, userDataTable, FIELD_FAVORITETHREADID, "");

      userDAOHndlr = null;

      userDataTable = null;

      return systemDataTable;
    }


    //------------------------------------------------
    public DataTable Load(DataTable systemDataTable, int id)
    {
      // Works like the parameterless Load, but reads one row by ID through SP_SELECT and also
      // passes the id on to the handler's merge.
      easyThreadsSystemUserDAO_Handler userDAOHndlr = new easyThreadsSystemUserDAO_Handler();

      OleDbParameter[] params_array = new OleDbParameter[1];
      OleDbParameter FAVORITETHREADID_param = new OleDbParameter(FAVORITETHREADID_PARAMETERNAME, id);
      params_array[FAVORITETHREADID_INDEX] = FAVORITETHREADID_param;

      DataTable userDataTable = userDAOHndlr.GetUserDataTable(SP_SELECT, params_array, TABLE_NAME);

      systemDataTable = userDAOHndlr.LoadUserData(systemDataTable, userDataTable, FIELD_FAVORITETHREADID, "", id);

      userDAOHndlr = null;

      userDataTable = null;

      return systemDataTable;
    }


    //------------------------------------------------
    public bool Save(DataTable systemDataTable)
    {
      bool success = false;
      easyThreadsSystemUserDAO_Handler userDAOHndlr = new easyThreadsSystemUserDAO_Handler();
      // The full user table is read once here and reused by Update for every row, where Find looks
      // the row up and IsChanged compares against it. Rows written earlier in the same loop are
      // not reflected in it.
      DataTable userDataTable = userDAOHndlr.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
      // The flag is reset before the loop because private methods set it and it survives from any
      // earlier call.
      saveFailed = false;

      if (systemDataTable != null)
      {
        // The rows are read into an array first, as accepting a Deleted row removes it from the
        // table.
        foreach (DataRow systemDataRow in systemDataTable.Select("", "", DataViewRowState.CurrentRows | DataViewRowState.Deleted))
        {
          if (systemDataRow.RowState != DataRowState.Unchanged)
          {
            if (systemDataRow.RowState != DataRowState.Unchanged)
            {
              // SaveData can set saveFailed from within Create, Update or Delete, including the
              // nested hops between them.
              SaveData(userDataTable, systemDataRow);
              // A failed row and the rows after it keep their changes for a later Save. Each row
              // saved is accepted, which resets it to Unchanged so the next Save does not send it
              // again, or removes it when Deleted; this comes after SaveData, which chooses Create,
              // Update or Delete from its state.
              if (saveFailed)
              {
                break;
              }
              systemDataRow.AcceptChanges();
            }
          }
        }

        // This is true only when no row reported failure. With no changed rows the loop writes
        // nothing and this is true.
        success = !saveFailed;
      }
      else
      {
        // A null table counts as success with nothing written.
        success = true;
      }

      userDAOHndlr = null;

      return success;
    }


    //------------------------------------------------
    public DataTable Save(DataTable systemDataTable, int id)
    {
      // Saves one row picked by FTID. It does not accept the row, and it neither resets nor reads
      // saveFailed. The table is returned whether or not a row was found.
      if (systemDataTable != null)
      {
        if (systemDataTable.Columns.Contains(FIELD_FAVORITETHREADID))
        {
          // A Select with only a filter uses the current-rows view, so a row already in Deleted
          // state is not found here. Only the first match is saved.
          DataRow[] systemDataRows = systemDataTable.Select(FIELD_FAVORITETHREADID + " = " + id);

          if (systemDataRows.Length > 0)
          {
            easyThreadsSystemUserDAO_Handler userDAOHndlr = new easyThreadsSystemUserDAO_Handler();
            DataTable userDataTable = userDAOHndlr.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
            SaveData(userDataTable, systemDataRows[0]);
          }
        }
      }

      return systemDataTable;
    }


    //------------------------------------------------
    private DataTable SaveData(DataTable userDataTable, DataRow systemDataRow)
    {
      // Unchanged and Detached rows match no case, and nothing is written for them.
      switch (systemDataRow.RowState)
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


    //------------------------------------------------
    private DataTable Create(DataTable userDataTable, DataRow systemDataRow)
    {
      // The change code text is the upper-cased name of ChangeCode.ADD. It is passed to the
      // three-argument overload, which hands it on to Update if the ID is already stored.
      string currentChangeCodeText = Enum.GetName(typeof(easyThreadsSystemUserDAO_Handler.ChangeCode),
                                                  easyThreadsSystemUserDAO_Handler.ChangeCode.ADD).ToString().ToUpper();

      userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);

      return userDataTable;
    }


    //------------------------------------------------
    private DataTable Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
    {
      // A DBNull key turns into an empty string, which Convert.ToInt32 rejects with
      // FormatException. A value of 42 gives "42" and then 42.
      int id = Convert.ToInt32(systemDataRow[FIELD_FAVORITETHREADID].ToString());
      easyThreadsSystemUserDAO_Handler userDAOHndlr = new easyThreadsSystemUserDAO_Handler();

      // An ID already in the database turns the insert into an update, so adding a row whose ID
      // was saved before does not duplicate it. Update queries Exists again and goes back to
      // Create only if the answer differs between the two queries.
      bool idExists = Exists(id);

      if (idExists)
      {
        userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
      }
      else
      {
        // A new row flagged as deleted is not inserted: no procedure runs and saveFailed stays as
        // it was.
        bool isDeleted = userDAOHndlr.ConvertStringToBoolean(systemDataRow[FIELD_FAVORITETHREADISDELETED].ToString());

        if (!isDeleted)
        {
          // Each parameter takes the row's column value as an object and goes to the slot named by
          // its index constant, 0 through 6.
          OleDbParameter[] params_array = new OleDbParameter[7];

          OleDbParameter FAVORITETHREADID_param = new OleDbParameter(FAVORITETHREADID_PARAMETERNAME, systemDataRow[FIELD_FAVORITETHREADID]);
          params_array[FAVORITETHREADID_INDEX] = FAVORITETHREADID_param;

          OleDbParameter FAVORITETHREADROWNUMBER_param = new OleDbParameter(FAVORITETHREADROWNUMBER_PARAMETERNAME, systemDataRow[FIELD_FAVORITETHREADROWNUMBER]);
          params_array[FAVORITETHREADROWNUMBER_INDEX] = FAVORITETHREADROWNUMBER_param;

          OleDbParameter FAVORITETHREADFAVORITEID_param = new OleDbParameter(FAVORITETHREADFAVORITEID_PARAMETERNAME, systemDataRow[FIELD_FAVORITETHREADFAVORITEID]);
          params_array[FAVORITETHREADFAVORITEID_INDEX] = FAVORITETHREADFAVORITEID_param;

          OleDbParameter FAVORITETHREADBRANDID_param = new OleDbParameter(FAVORITETHREADBRANDID_PARAMETERNAME, systemDataRow[FIELD_FAVORITETHREADBRANDID]);
          params_array[FAVORITETHREADBRANDID_INDEX] = FAVORITETHREADBRANDID_param;

          OleDbParameter FAVORITETHREADTHREADID_param = new OleDbParameter(FAVORITETHREADTHREADID_PARAMETERNAME, systemDataRow[FIELD_FAVORITETHREADTHREADID]);
          params_array[FAVORITETHREADTHREADID_INDEX] = FAVORITETHREADTHREADID_param;

          OleDbParameter FAVORITETHREADMATCHBRANDID_param = new OleDbParameter(FAVORITETHREADMATCHBRANDID_PARAMETERNAME, systemDataRow[FIELD_FAVORITETHREADMATCHBRANDID]);
          params_array[FAVORITETHREADMATCHBRANDID_INDEX] = FAVORITETHREADMATCHBRANDID_param;

          OleDbParameter FAVORITETHREADMATCHTHREADID_param = new OleDbParameter(FAVORITETHREADMATCHTHREADID_PARAMETERNAME, systemDataRow[FIELD_FAVORITETHREADMATCHTHREADID]);
          params_array[FAVORITETHREADMATCHTHREADID_INDEX] = FAVORITETHREADMATCHTHREADID_param;

          // A false result from the handler marks the save as failed, so Save stops at this row
          // and does not accept it.
          bool success = userDAOHndlr.ExecuteSproc(SP_INSERT, params_array, userDAOHndlr.UserConnectionString);
          if (!success)
          {
            saveFailed = true;
          }
        }
      }

      userDAOHndlr = null;

      return userDataTable;
    }


    //------------------------------------------------
    private DataTable Update(DataTable userDataTable, DataRow systemDataRow)
    {
      // Same as Create's overload, but with the upper-cased name of ChangeCode.CHANGE.
      string currentChangeCodeText = Enum.GetName(typeof(easyThreadsSystemUserDAO_Handler.ChangeCode),
                                                        easyThreadsSystemUserDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();

      userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);

      return userDataTable;
    }


    //------------------------------------------------
    private DataTable Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
    {
      int id = Convert.ToInt32(systemDataRow[FIELD_FAVORITETHREADID].ToString());
      // Exists runs its own database query, separate from the user table passed in, so both the
      // live database and the snapshot are consulted for this row.
      bool exists = Exists(id);
      easyThreadsSystemUserDAO_Handler userDAOHndlr = new easyThreadsSystemUserDAO_Handler();

      bool isDeleted = userDAOHndlr.ConvertStringToBoolean(systemDataRow[FIELD_FAVORITETHREADISDELETED].ToString());

      // There are four outcomes. Missing and not flagged goes to Create; missing and flagged does
      // nothing. Present and flagged goes to Delete; present and not flagged runs the update only
      // if the row differs.
      if (!exists)
      {
        if (!isDeleted)
        {
          userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
        }
      }
      else
      {
        if (isDeleted)
        {
          userDataTable = Delete(userDataTable, systemDataRow);
        }
        else
        {
          // When the row is found in the snapshot, it is written only if IsChanged sees a
          // difference. When Exists saw it but the snapshot lacks it, for example a row inserted
          // after Save read the table, it counts as changed so the update still runs.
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

          if (changed)
          {
            // Seven parameters are built from the row's current values and sent with SP_UPDATE.
            OleDbParameter[] params_array = new OleDbParameter[7];

            OleDbParameter FAVORITETHREADID_param = new OleDbParameter(FAVORITETHREADID_PARAMETERNAME, systemDataRow[FIELD_FAVORITETHREADID]);
            params_array[FAVORITETHREADMATCHTHREADID_INDEX] = FAVORITETHREADID_param;

            OleDbParameter FAVORITETHREADROWNUMBER_param = new OleDbParameter(FAVORITETHREADROWNUMBER_PARAMETERNAME, systemDataRow[FIELD_FAVORITETHREADROWNUMBER]);
            params_array[FAVORITETHREADID_INDEX] = FAVORITETHREADROWNUMBER_param;

            OleDbParameter FAVORITETHREADFAVORITEID_param = new OleDbParameter(FAVORITETHREADFAVORITEID_PARAMETERNAME, systemDataRow[FIELD_FAVORITETHREADFAVORITEID]);
            params_array[FAVORITETHREADROWNUMBER_INDEX] = FAVORITETHREADFAVORITEID_param;

            OleDbParameter FAVORITETHREADBRANDID_param = new OleDbParameter(FAVORITETHREADBRANDID_PARAMETERNAME, systemDataRow[FIELD_FAVORITETHREADBRANDID]);
            params_array[FAVORITETHREADFAVORITEID_INDEX] = FAVORITETHREADBRANDID_param;

            OleDbParameter FAVORITETHREADTHREADID_param = new OleDbParameter(FAVORITETHREADTHREADID_PARAMETERNAME, systemDataRow[FIELD_FAVORITETHREADTHREADID]);
            params_array[FAVORITETHREADBRANDID_INDEX] = FAVORITETHREADTHREADID_param;

            OleDbParameter FAVORITETHREADMATCHBRANDID_param = new OleDbParameter(FAVORITETHREADMATCHBRANDID_PARAMETERNAME, systemDataRow[FIELD_FAVORITETHREADMATCHBRANDID]);
            params_array[FAVORITETHREADTHREADID_INDEX] = FAVORITETHREADMATCHBRANDID_param;

            OleDbParameter FAVORITETHREADMATCHTHREADID_param = new OleDbParameter(FAVORITETHREADMATCHTHREADID_PARAMETERNAME, systemDataRow[FIELD_FAVORITETHREADMATCHTHREADID]);
            params_array[FAVORITETHREADMATCHBRANDID_INDEX] = FAVORITETHREADMATCHTHREADID_param;

            // A failure here sets the shared flag, just as a failed insert does.
            bool success = userDAOHndlr.ExecuteSproc(SP_UPDATE, params_array, userDAOHndlr.UserConnectionString);
            if (!success)
            {
              saveFailed = true;
            }
          }
        }
      }

      userDAOHndlr = null;

      return userDataTable;
    }


    //------------------------------------------------
    private DataTable Delete(DataTable userDataTable, DataRow systemDataRow)
    {
      // Acts only on a row whose state is not Deleted, as when Update sends a row flagged deleted.
      // Reading the fields of a row in Deleted state throws, so for such a row this method runs
      // nothing and leaves saveFailed untouched.
      easyThreadsSystemUserDAO_Handler userDAOHndlr = new easyThreadsSystemUserDAO_Handler();
      string currentChangeCodeText = Enum.GetName(typeof(easyThreadsSystemUserDAO_Handler.ChangeCode),
                                                  easyThreadsSystemUserDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();

      if (systemDataRow.RowState != DataRowState.Deleted)
      {
        int id = Convert.ToInt32(systemDataRow[FIELD_FAVORITETHREADID].ToString());
        bool exists = Exists(id);

        // Deleting an ID that is not stored does nothing and does not count as a failure.
        if (exists)
        {
          OleDbParameter[] params_array = new OleDbParameter[1];
          // The ID is converted to an int here, where Create and Update pass the raw column value.
          OleDbParameter FAVORITETHREADID_param = new OleDbParameter(FAVORITETHREADID_PARAMETERNAME, Convert.ToInt32(systemDataRow[FIELD_FAVORITETHREADID].ToString()));
          params_array[FAVORITETHREADID_INDEX] = FAVORITETHREADID_param;

          bool success = userDAOHndlr.ExecuteSproc(SP_DELETE, params_array, userDAOHndlr.UserConnectionString);
          if (!success)
          {
            saveFailed = true;
          }
        }
      }

      userDAOHndlr = null;

      return userDataTable;
    }


    //------------------------------------------------
    public bool DeleteByFavorite(int favoriteID)
    {
      bool success = false;
      easyThreadsSystemUserDAO_Handler userDAOHndlr = new easyThreadsSystemUserDAO_Handler();

      string currentChangeCodeText = Enum.GetName(typeof(easyThreadsSystemUserDAO_Handler.ChangeCode),
                                                  easyThreadsSystemUserDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();

      // Looks up the favorite's rows first. With none, the call reports success without running
      // SP_DELETE_BYFAVORITE.
      DataRow[] userDataRows = FindByFavorite(favoriteID);

      if (userDataRows.Length == 0)
      {
        success = true;
      }
      else
      {
        // One procedure call removes every row for the favorite. The result is the handler's
        // success flag, and saveFailed is not touched.
        OleDbParameter[] params_array = new OleDbParameter[1];
        OleDbParameter FAVORITETHREADFAVORITEID_param = new OleDbParameter(FAVORITETHREADFAVORITEID_PARAMETERNAME, favoriteID);
        params_array[FAVORITETHREADID_INDEX] = FAVORITETHREADFAVORITEID_param;

        success = userDAOHndlr.ExecuteSproc(SP_DELETE_BYFAVORITE, params_array, userDAOHndlr.UserConnectionString);
      }

      userDAOHndlr = null;

      return success;
    }


    //------------------------------------------------
    public DataRow[] Find(int id)
    {
      easyThreadsSystemUserDAO_Handler userDAOHndlr = new easyThreadsSystemUserDAO_Handler();

      OleDbParameter[] params_array = new OleDbParameter[1];
      OleDbParameter FAVORITETHREADID_param = new OleDbParameter(FAVORITETHREADID_PARAMETERNAME, id);
      params_array[FAVORITETHREADID_INDEX] = FAVORITETHREADID_param;

      // Reads through SP_SELECT with the ID, then filters the result again by FTID, so the array
      // holds only rows whose key equals id. It is empty when none is stored.
      DataTable userDataTable = userDAOHndlr.GetUserDataTable(SP_SELECT, params_array, TABLE_NAME);

      // The filter is built by appending the int, for example "FTID = 7". An int holds no quotes
      // or operators, so nothing needs escaping.
      DataRow[] userDataRows = userDataTable.Select(FIELD_FAVORITETHREADID + " = " + id);

      userDAOHndlr = null;

      userDataTable = null;

      return userDataRows;
    }


    //------------------------------------------------
    public DataRow Find(DataTable userDataTable, int id)
    {
      // Searches only the given in-memory table and returns the first match or null, never
      // querying the database. Update treats null as the row being absent from its snapshot.
      DataRow userDataRow = null;

      DataRow[] userDataRows = userDataTable.Select(FIELD_FAVORITETHREADID + " = " + id);

      if (userDataRows != null)
      {
        if (userDataRows.Length > 0)
        {
          userDataRow = userDataRows[0];
        }
      }

      return userDataRow;
    }


    //------------------------------------------------
    public DataRow[] FindByFavorite(int favoriteid)
    {
      easyThreadsSystemUserDAO_Handler userDAOHndlr = new easyThreadsSystemUserDAO_Handler();

      OleDbParameter[] params_array = new OleDbParameter[1];
      OleDbParameter FAVORITETHREADFAVORITEID_param = new OleDbParameter(FAVORITETHREADFAVORITEID_PARAMETERNAME, favoriteid);
      params_array[FAVORITETHREADID_INDEX] = FAVORITETHREADFAVORITEID_param;

      DataTable userDataTable = userDAOHndlr.GetUserDataTable(SP_SELECT_BYFAVORITE, params_array, TABLE_NAME);

      // The result is filtered again in memory by FAVORITETHREADFAVORITEID, as Find does for the
      // ID.
      DataRow[] userDataRows = userDataTable.Select(FIELD_FAVORITETHREADFAVORITEID + " = " + favoriteid);

      userDAOHndlr = null;

      userDataTable = null;

      return userDataRows;
    }


    //------------------------------------------------
    public bool Exists(int id)
    {
      // Each call costs one database query through Find. Create, Update and Delete each call it
      // once per row, and hops between them add more queries.
      bool doesExist = false;

      DataRow[] userDataRows = Find(id);

      if (userDataRows.Length > 0)
      {
        doesExist = true;
      }

      return doesExist;
    }


    //------------------------------------------------
    public bool IsChanged(DataRow userDataRow, DataRow systemDataRow)
    {
      // Returns false, meaning unchanged, when either row is null.
      bool hasChanged = false;

      if (userDataRow != null && systemDataRow != null)
      {
        // Compares the string forms of the seven stored columns, so a type difference alone does
        // not count: an int 5 and a long 5 both give "5". DBNull gives an empty string, so DBNull
        // equals an empty string value. Brand and thread name columns are not compared.
        if (userDataRow[FIELD_FAVORITETHREADID].ToString() == systemDataRow[FIELD_FAVORITETHREADID].ToString()
            && userDataRow[FIELD_FAVORITETHREADROWNUMBER].ToString() == systemDataRow[FIELD_FAVORITETHREADROWNUMBER].ToString()
              && userDataRow[FIELD_FAVORITETHREADFAVORITEID].ToString() == systemDataRow[FIELD_FAVORITETHREADFAVORITEID].ToString()
                && userDataRow[FIELD_FAVORITETHREADBRANDID].ToString() == systemDataRow[FIELD_FAVORITETHREADBRANDID].ToString()
                  && userDataRow[FIELD_FAVORITETHREADTHREADID].ToString() == systemDataRow[FIELD_FAVORITETHREADTHREADID].ToString()
                  && userDataRow[FIELD_FAVORITETHREADMATCHBRANDID].ToString() == systemDataRow[FIELD_FAVORITETHREADMATCHBRANDID].ToString()
              && userDataRow[FIELD_FAVORITETHREADMATCHTHREADID].ToString() == systemDataRow[FIELD_FAVORITETHREADMATCHTHREADID].ToString())
        {
        }
        else
        {
          hasChanged = true;
        }
      }

      return hasChanged;
    }


    //------------------------------------------------
    public int GetNextID()
    {
      easyThreadsSystemUserDAO_Handler userDAOHndlr = new easyThreadsSystemUserDAO_Handler();

      // The handler receives the last ID this instance returned, along with the max-ID procedure,
      // table and key column. Its answer is stored in nextID for the next call.
      nextID = userDAOHndlr.GetNextID(nextID, SP_SELECT_MAXID, TABLE_NAME, FIELD_FAVORITETHREADID);

      userDAOHndlr = null;

      return nextID;
    }


    //------------------------------------------------
    public int GetNextID(int nextid)
    {
      // Replaces whatever this instance held with the caller's value before asking the handler, so
      // the handler starts from the caller's number.
      nextID = nextid;

      nextID = GetNextID();

      return nextID;
    }
  }
}
