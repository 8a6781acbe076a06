/*
 * Reads and edits the FAVORITE table through one shared DataTable, currentDataTable. Load builds
 * its query from getMainSelectScript, runs it through easySuiteUpdateDAO_Handler and keeps the
 * result. Find, Add, Change and Remove work on rows of that table in memory, and load the whole
 * table first when it is still null. Save passes the table to UserFavorites. Each overload that
 * takes a DataTable first replaces currentDataTable, so later calls on the same instance work on
 * that table. Remove also removes the favorite's threads through FavoriteThreads.
 */
using System;
using System.Data;

namespace QuanoLix.easySuite.UpdateDAO
{
    public class Favorites

    {
    #region Public Variables
    /// <summary>
    /// This is the state the instance methods share. Every Load and every overload that takes a
    /// DataTable overwrites it, and Save persists whatever it holds at the time of the call.
    /// </summary>
    public DataTable currentDataTable;   
    #endregion

    #region Public Readonly Variables
    public readonly string TABLE_NAME = "FAVORITE";
    public readonly string PLURAL_TABLE_NAME = "FAVORITES";
    public readonly string FIELD_FAVORITEID = "FAVORITEID";
    public readonly string FIELD_FAVORITENAME = "FAVORITENAME";
    public readonly string FIELD_FAVORITEIMAGEFILENAME = "FAVORITEIMAGEFILENAME";
    public readonly string FIELD_FAVORITEEMBEDDEDIMAGE = "FAVORITEEMBEDDEDIMAGE";
    public readonly string FIELD_FAVORITELASTUPDATED = "FAVORITELASTUPDATED";
    public readonly string FIELD_FAVORITENOTES= "FAVORITENOTES";
    public readonly string FIELD_FAVORITESORT = "FAVORITESORT";
    /// <summary>
    /// No stored column is read for this name: the select emits a literal false under this alias,
    /// so every loaded row starts with the flag false.
    /// </summary>
    public readonly string FIELD_FAVORITEISDELETED = "FAVORITEISDELETED";
   #endregion

    
    public Favorites()
    {
    }

    
    #region Handlers
    
    //       LOAD
     public DataTable Load()
        {
            // Runs the main select with no filter and makes the result the current table,
            // discarding any unsaved edits held in the previous one.
            easySuiteUpdateDAO_Handler userHandler = new easySuiteUpdateDAO_Handler();

            string strSQLSELECT = getMainSelectScript();

            DataTable resultdataTable = userHandler.GetUserDataTable(strSQLSELECT, TABLE_NAME);
            resultdataTable.TableName = TABLE_NAME;
            currentDataTable = resultdataTable;

            userHandler = null;

            return resultdataTable;
        }

        //     ID
     public DataTable Load(int id)
        {
            easySuiteUpdateDAO_Handler userHandler = new easySuiteUpdateDAO_Handler();

            string strSQLSELECT = getMainSelectScript();
            // Appends the handler's WHERE text and an equality on the ID. For id 42 the query ends
            // with FAVORITEID = 42 after that text, so at most the rows with that ID come back.
            strSQLSELECT = strSQLSELECT + userHandler.SQLSCRIPT_WHERE + FIELD_FAVORITEID + " = " + id;

            DataTable resultdataTable = userHandler.GetUserDataTable(strSQLSELECT, TABLE_NAME);
            resultdataTable.TableName = TABLE_NAME;
            currentDataTable = resultdataTable;

            userHandler = null;

            return resultdataTable;
        }

         //     Name
     public DataTable Load(string name)
        {
            easySuiteUpdateDAO_Handler userHandler = new easySuiteUpdateDAO_Handler();
            QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions formatFunctions = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();

            string strSQLSELECT = getMainSelectScript();
            // Doubling single quotes keeps the name inside the quoted SQL literal, so O'Brien
            // becomes O''Brien. A null name concatenates as an empty string, which matches rows
            // whose name is ''.
            string safeName = name == null ? null : name.Replace("'", "''");
            strSQLSELECT = strSQLSELECT + userHandler.SQLSCRIPT_WHERE + FIELD_FAVORITENAME + " = '" + safeName + "'";

            DataTable resultdataTable = userHandler.GetUserDataTable(strSQLSELECT, TABLE_NAME);
            resultdataTable.TableName = TABLE_NAME;
            currentDataTable = resultdataTable;

            userHandler = null;
            formatFunctions =null;

            return resultdataTable;
        }

     private string getMainSelectScript()
    {
        easySuiteUpdateDAO_Handler userHandler = new easySuiteUpdateDAO_Handler();

        // Lists each column followed by the handler's delimiter, then the literal false as the
        // deleted flag, then FROM and the table name. The trailing space lets Load(int) and
        // Load(string) append a WHERE clause straight onto the text.
        string strSQLSELECT =
                         userHandler.SQLSCRIPT_SELECT
                         + FIELD_FAVORITEID + userHandler.SQLSCRIPT_FIELDDELIMITER
                         + FIELD_FAVORITENAME + userHandler.SQLSCRIPT_FIELDDELIMITER 
                         + FIELD_FAVORITEIMAGEFILENAME + userHandler.SQLSCRIPT_FIELDDELIMITER
                         + FIELD_FAVORITEEMBEDDEDIMAGE + userHandler.SQLSCRIPT_FIELDDELIMITER
                         + FIELD_FAVORITELASTUPDATED + userHandler.SQLSCRIPT_FIELDDELIMITER
                         + FIELD_FAVORITENOTES + userHandler.SQLSCRIPT_FIELDDELIMITER
                         + FIELD_FAVORITESORT + userHandler.SQLSCRIPT_FIELDDELIMITER
                         + "false" + userHandler.SQLSCRIPT_AS + FIELD_FAVORITEISDELETED + " " +
                         userHandler.SQLSCRIPT_FROM + TABLE_NAME + " ";

        userHandler = null;

        return strSQLSELECT;

    }     
    

    // SAVE
     public bool Save()
    {
        // The result is whatever UserFavorites.Save returns for the current table. That table is
        // null if nothing has been loaded or assigned yet.
        bool success = false;
        UserFavorites headerController = new UserFavorites();
        success = headerController.Save(currentDataTable);
        headerController = null;

        return success;
    }

     public bool Save(DataTable dataTable)
     {
         bool success = false;
         currentDataTable = dataTable;
         success = Save();

         return success;
     }

      //     FIND method by id
      public DataRow Find(DataTable dataTable, int id)
      {
          currentDataTable = dataTable;
          DataRow row = Find(id);
          return row;
      }

      public DataRow Find(int id)
      {
          DataRow row = null;

          // A lazy load here fetches the whole table, so a later Find or Add on the same
          // instance sees every row, and GetNextID counts them all.
          if (currentDataTable == null)
          {
              currentDataTable = Load();
          }
          // If the table lacks the ID column, no search is done and null is returned.
          if (currentDataTable.Columns.Contains(FIELD_FAVORITEID))
          {
              // Converting the column to Int32 inside the filter lets an ID match whatever type
              // the column holds. Select with only a filter returns current rows, so rows already
              // passed to Delete by Remove are not found, and only the first match is used.
              DataRow[] resultarray = currentDataTable.Select("Convert(" + FIELD_FAVORITEID + ", 'System.Int32') = " + id);
              if (resultarray.Length > 0)
              {
                  row = resultarray[0];
              }
          }
          return row;
      }


      //     FIND method by name - DataTable variable
      public DataRow Find(DataTable dataTable, string name)
      {
          currentDataTable = dataTable;
          DataRow row = Find(name);
          return row;
      }

      //     FIND method by name
      public DataRow Find(string name)
      {
          DataRow row = null;

          if (currentDataTable == null)
          {
              // Name lookups load the whole table, as lookups by id do.
              currentDataTable = Load();
          }

          easySuiteUpdateDAO_Handler userHandler = new easySuiteUpdateDAO_Handler();

          // Name matching is left to the handler, which is given the table, the name and the
          // column to search.
          row = userHandler.Find(currentDataTable, name, FIELD_FAVORITENAME);

          userHandler = null;

          return row;
      }
    
      // ADD
      public bool Add(DataTable dataTable, string name, string imagefilename, string embeddedimage, DateTime lastupdated, string notes, string sort)
      {
          bool success = false;
          currentDataTable = dataTable;
          success = Add(name, imagefilename, embeddedimage, lastupdated, notes, sort);

          return success;
      }

      public bool Add( string name, string imagefilename, string embeddedimage, DateTime lastupdated, string notes, string sort)
      {
          bool success = false;
          if (currentDataTable == null)
          {
              currentDataTable = Load();
          }

          // Values are set only for columns the table has, so a table loaded elsewhere with fewer
          // columns still gets a row.
          DataRow row = currentDataTable.NewRow();

          if (currentDataTable.Columns.Contains(FIELD_FAVORITEID))
          {
              row[FIELD_FAVORITEID] = GetNextID(currentDataTable);
          }
          if (currentDataTable.Columns.Contains(FIELD_FAVORITENAME))
          {
              // The row stores the name with its quotes doubled, unlike Load(string), which
              // doubles them only in the query. Name, imagefilename and notes must be non-null
              // when their columns exist, because Replace is called on them.
              row[FIELD_FAVORITENAME] = name.Replace("'", "''");
          }
          if (currentDataTable.Columns.Contains(FIELD_FAVORITEIMAGEFILENAME))
          {
              row[FIELD_FAVORITEIMAGEFILENAME] = imagefilename.Replace("'", "''");
          }
          if (currentDataTable.Columns.Contains(FIELD_FAVORITEEMBEDDEDIMAGE))
          {
              // The embedded image and the sort value are stored exactly as passed.
              row[FIELD_FAVORITEEMBEDDEDIMAGE] = embeddedimage;
          }
          if (currentDataTable.Columns.Contains(FIELD_FAVORITELASTUPDATED))
          {
              row[FIELD_FAVORITELASTUPDATED] = lastupdated;
          }
          if (currentDataTable.Columns.Contains(FIELD_FAVORITENOTES))
          {
              row[FIELD_FAVORITENOTES] = notes.Replace("'", "''");
          }
          if (currentDataTable.Columns.Contains(FIELD_FAVORITESORT))
          {
              row[FIELD_FAVORITESORT] = sort;
          }
          if (currentDataTable.Columns.Contains(FIELD_FAVORITEISDELETED))
          {
              row[FIELD_FAVORITEISDELETED] = false;
          }
          // Rows.Add can throw, for example on a constraint violation. That case is reported as
          // false and the row is not in the table.
          try
          {
              currentDataTable.Rows.Add(row);
              success = true;
          }
          catch (Exception)
          {
              success = false;
          }
          return success;
      }


      // CHANGE
      public bool Change(DataTable dataTable, int id, string name, string imagefilename, string embeddedimage, DateTime lastupdated, string notes, string sort)
      {
          bool success = false;
          currentDataTable = dataTable;
          success = Change(id, name, imagefilename, embeddedimage, lastupdated, notes, sort);

          return success;         
      }

      public bool Change(int id, string name, string imagefilename, string embeddedimage, DateTime lastupdated, string notes, string sort)
      {
          bool success = false;
          easySuiteUpdateDAO_Handler userHandler = new easySuiteUpdateDAO_Handler();

          // Find loads the whole table first if none is current, so the new-row case below gets
          // its ID from every stored row.
          DataRow row = Find(id);

          if (row == null)
          {
              // An unknown id results in adding under a generated ID and then forcing the
              // requested id onto the newly added row, the last one in the table.
              success = Add(name, imagefilename, embeddedimage, lastupdated, notes, sort);
              // Rows.Add appends at the end, so the last row is the one just added.
              row = success ? currentDataTable.Rows[currentDataTable.Rows.Count - 1] : null;
              if (success)
              {
                  // Replaces the generated ID with the requested one. For example, if id 7 is not
                  // found, Add gives the row 500001 and this line sets it back to 7.
                  success = userHandler.SetField(currentDataTable, row, FIELD_FAVORITEID, id);
              }
          }
          else
          {

              // The updates run in a chain and stop at the first failure, leaving the fields set
              // before it already changed. The deleted flag is never touched on this path.
              success = userHandler.SetField(currentDataTable, row, FIELD_FAVORITENAME, name.Replace("'", "''"));
              if (success)
              {
                  success = userHandler.SetField(currentDataTable, row, FIELD_FAVORITEIMAGEFILENAME, imagefilename.Replace("'", "''"));
              }
              if (success)
              {
                  success = userHandler.SetField(currentDataTable, row, FIELD_FAVORITEEMBEDDEDIMAGE, embeddedimage);
              }
              if (success)
              {
                  success = userHandler.SetField(currentDataTable, row, FIELD_FAVORITELASTUPDATED, lastupdated);
              }
              if (success)
              {
                  success = userHandler.SetField(currentDataTable, row, FIELD_FAVORITENOTES, notes.Replace("'", "''"));
              }

              if (success)
              {
                  success = userHandler.SetField(currentDataTable, row, FIELD_FAVORITESORT, sort);
              }
          }

          userHandler = null;

          return success;
      }

      // REMOVE
      public bool Remove(DataTable dataTable, int id)
      {
          bool success = false;
          currentDataTable = dataTable;
          success = Remove(id);
          return success;
      }

      public bool Remove(int id)
      {
          bool success = false;
          DataRow row = Find(id);
          if (row != null)
          {
              easySuiteUpdateDAO_Handler userHandler = new easySuiteUpdateDAO_Handler();
              // The flag is written before the row is deleted, because once a row is Deleted its
              // current values can no longer be read or set.
              success = userHandler.SetField(currentDataTable, row, FIELD_FAVORITEISDELETED, true);

              int favoriteID;
              // The ID has to be read before row.Delete for the same reason.
              favoriteID = System.Convert.ToInt32(row[FIELD_FAVORITEID].ToString());
              // This call overwrites success, so the value returned reflects only the thread
              // removal.
              success = removeFavoriteThreads(favoriteID);

              // Delete marks a stored row as Deleted, so Find and GetNextID skip it afterwards. A
              // row that was added but never saved is removed from the table outright.
              row.Delete();
              userHandler = null;
          }

          return success;
      }

      public bool Remove(DataTable dataTable, string name)
      {
          bool success = false;
          currentDataTable = dataTable;
          success = Remove(name);

          return success;
      }

      public bool Remove(string name)
      {
          bool success = false;
          DataRow row = Find(name);
          if (row != null)
          {
              easySuiteUpdateDAO_Handler userHandler = new easySuiteUpdateDAO_Handler();
              // Follows the same order as Remove(int): set the flag, read the ID, remove the
              // threads, then delete the row.
              success = userHandler.SetField(currentDataTable, row, FIELD_FAVORITEISDELETED, true);

              int favoriteID;
              favoriteID = System.Convert.ToInt32(row[FIELD_FAVORITEID].ToString());
              success = removeFavoriteThreads(favoriteID);


              row.Delete();
              userHandler = null;
          }

          return success;
      }

      private bool removeFavoriteThreads(int favoriteid)
      {
          FavoriteThreads favoriteThreadController = new FavoriteThreads();
          // The result is whatever FavoriteThreads.RemoveByFavorite returns for this ID.
          bool success = favoriteThreadController.RemoveByFavorite(favoriteid);
          favoriteThreadController = null;

          return success;
      }


    //    GetNextID
      public int GetNextID(DataTable currentDataTable)
      {
          // Takes the highest ID among rows that are not Deleted, since reading a deleted row's
          // value would throw. A maximum below 500000 is lifted by 500000 before adding one. For
          // example, a maximum of 12 gives 500013, an empty table gives 500001, and a maximum of
          // 500004 gives 500005.
          int currentID = 0;

          foreach (DataRow row in currentDataTable.Rows)
          {
              if (row.RowState != DataRowState.Deleted)
              {
                  currentID = System.Math.Max(currentID, System.Convert.ToInt32(row[FIELD_FAVORITEID].ToString()));
              }
          }
          if (currentID < 500000)
          {
              currentID = currentID + 500000;
          }
          int nextID = currentID + 1;

          return nextID;
      }

        #endregion
    }
}
