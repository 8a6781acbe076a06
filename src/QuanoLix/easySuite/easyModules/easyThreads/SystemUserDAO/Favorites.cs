using System;
using System.Data;
using System.Data.OleDb;

using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
    /// <summary>
    /// Favorites class
    /// easyThreads : easySuite : QuanoLix
    /// </summary>
    public class Favorites
    {
        /// <summary>
        /// reference to current DataTable
        /// </summary>
        public DataTable currentDataTable;

        #region Table, fields, and index constants

        /// <summary>
        /// readonly constant to hold this table's representative name.
        /// </summary>
        public readonly string TABLE_NAME = "FAVORITE";
        /// <summary>
        /// readonly constant to hold this table's representative plural name.
        /// </summary>
        public readonly string PLURAL_TABLE_NAME = "FAVORITES";

        /// <summary>
        /// readonly constant to hold the FAVORITEID field name.
        /// </summary>
        public readonly string FIELD_FAVORITEID = "FAVORITEID";
        /// <summary>
        /// readonly constant to hold the FAVORITENAME field name.
        /// </summary>
        public readonly string FIELD_FAVORITENAME = "FAVORITENAME";
        /// <summary>
        /// readonly constant to hold the FAVORITEIMAGEFILENAME field name.
        /// </summary>
        public readonly string FIELD_FAVORITEIMAGEFILENAME = "FAVORITEIMAGEFILENAME";
        /// <summary>
        /// readonly constant to hold the FAVORITEEMBEDDEDIMAGE field name.
        /// </summary>
        public readonly string FIELD_FAVORITEEMBEDDEDIMAGE = "FAVORITEEMBEDDEDIMAGE";
        /// <summary>
        /// readonly constant to hold the FAVORITELASTUPDATED field name.
        /// </summary>
        public readonly string FIELD_FAVORITELASTUPDATED = "FAVORITELASTUPDATED";
        /// <summary>
        /// readonly constant to hold the FAVORITENOTES field name.
        /// </summary>
        public readonly string FIELD_FAVORITENOTES = "FAVORITENOTES";
        /// <summary>
        /// readonly constant to hold the FAVORITESORT field name.
        /// </summary>
        public readonly string FIELD_FAVORITESORT = "FAVORITESORT";
        /// <summary>
        /// readonly constant to hold the FAVORITEISDELETED field name.
        /// </summary>
        public readonly string FIELD_FAVORITEISDELETED = "FAVORITEISDELETED";

        /// <summary>
        /// readonly constant to hold the stored procedure for select.
        /// </summary>
        public readonly string SP_SELECT = "FAVORITE_SELECT";
        /// <summary>
        /// readonly constant to hold the stored procedure for select all.
        /// </summary>
        public readonly string SP_SELECT_ALL = "FAVORITE_SELECT_ALL";
        /// <summary>
        /// readonly constant to hold the stored procedure for select by name.
        /// </summary>
        public readonly string SP_SELECT_BYNAME = "FAVORITE_SELECT_BYNAME";

        /// <summary>
        /// readonly constant to hold the FAVORITEID parameter index.
        /// </summary>
        public readonly int FAVORITEID_INDEX = 0;
        /// <summary>
        /// readonly constant to hold the FAVORITENAME parameter index.
        /// </summary>
        public readonly int FAVORITENAME_INDEX = 1;
        /// <summary>
        /// readonly constant to hold the FAVORITEIMAGEFILENAME parameter index.
        /// </summary>
        public readonly int FAVORITEIMAGEFILENAME_INDEX = 2;
        /// <summary>
        /// readonly constant to hold the FAVORITEEMBEDDEDIMAGE parameter index.
        /// </summary>
        public readonly int FAVORITEEMBEDDEDIMAGE_INDEX = 3;
        /// <summary>
        /// readonly constant to hold the FAVORITELASTUPDATED parameter index.
        /// </summary>
        public readonly int FAVORITELASTUPDATED_INDEX = 4;
        /// <summary>
        /// readonly constant to hold the FAVORITENOTES parameter index.
        /// </summary>
        public readonly int FAVORITENOTES_INDEX = 5;
        /// <summary>
        /// readonly constant to hold the FAVORITESORT parameter index.
        /// </summary>
        public readonly int FAVORITESORT_INDEX = 6;
        /// <summary>
        /// readonly constant to hold the FAVORITEISDELETED parameter index.
        /// </summary>
        public readonly int FAVORITEISDELETED_INDEX = 7;

        /// <summary>
        /// readonly constant to hold the FAVORITEID parameter name.
        /// </summary>
        public readonly string FAVORITEID_PARAMETERNAME = "@FavoriteID";
        /// <summary>
        /// readonly constant to hold the FAVORITENAME parameter name.
        /// </summary>
        public readonly string FAVORITENAME_PARAMETERNAME = "@FavoriteName";
        /// <summary>
        /// readonly constant to hold the FAVORITEIMAGEFILENAME parameter name.
        /// </summary>
        public readonly string FAVORITEIMAGEFILENAME_PARAMETERNAME = "@FavoriteImageFileName";
        /// <summary>
        /// readonly constant to hold the FAVORITEEMBEDDEDIMAGE parameter name.
        /// </summary>
        public readonly string FAVORITEEMBEDDEDIMAGE_PARAMETERNAME = "@FavoriteEmbeddedImage";
        /// <summary>
        /// readonly constant to hold the FAVORITELASTUPDATED parameter name.
        /// </summary>
        public readonly string FAVORITELASTUPDATED_PARAMETERNAME = "@FavoriteLastUpdated";
        /// <summary>
        /// readonly constant to hold the FAVORITENOTES parameter name.
        /// </summary>
        public readonly string FAVORITENOTES_PARAMETERNAME = "@FavoriteNotes";
        /// <summary>
        /// readonly constant to hold the FAVORITESORT parameter name.
        /// </summary>
        public readonly string FAVORITESORT_PARAMETERNAME = "@FavoriteSort";
        /// <summary>
        /// readonly constant to hold the FAVORITEISDELETED parameter name.
        /// </summary>
        public readonly string FAVORITEISDELETED_PARAMETERNAME = "@FavoriteIsDeleted";
        #endregion Table, fields, and index constants

        /// <summary>
        /// variable to hold the next ID for this table.
        /// not all tables will utilize this.
        /// </summary>
        private int nextID = 0;

        /// <summary>
        /// Constructor. 
        /// </summary>
        public Favorites()
        {
        }

        #region Load methods
        /// <summary>
        /// Load from primary SP loaddAll.
        /// 4.8.700.01174.effmm
        /// </summary>
        /// <returns>DataTable</returns>
        public DataTable Load()
        {
            // Every load replaces currentDataTable only when the handler returns a table; on null
            // the previous table stays current and null is returned to the caller.
            easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();
            DataTable tempDataTable = dao.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
            if (tempDataTable != null)
            {
                // The table is renamed to TABLE_NAME so later saves and lookups see one name
                // whichever stored procedure filled it.
                tempDataTable.TableName = TABLE_NAME;
                this.currentDataTable = tempDataTable;
                // AcceptChanges marks the freshly loaded rows Unchanged, so a following Save only
                // carries edits made after the load.
                this.currentDataTable.AcceptChanges();
            }
            dao = null;
            return tempDataTable;
        }

        /// <summary>
        /// Overloaded method, load.
        /// 4.8.700.01174.effmm
        /// </summary>
        /// <param name="id">id</param>
        /// <returns>DataTable</returns>
        public DataTable Load(int id)
        {
            easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];
            // A single parameter is passed, placed at FAVORITEID_INDEX, which is 0.
            OleDbParameter tempParameter = new OleDbParameter(FAVORITEID_PARAMETERNAME, id);
            parameters[FAVORITEID_INDEX] = tempParameter;
            DataTable tempDataTable = dao.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);
            if (tempDataTable != null)
            {
                tempDataTable.TableName = TABLE_NAME;
                this.currentDataTable = tempDataTable;
                this.currentDataTable.AcceptChanges();
            }
            dao = null;
            return tempDataTable;
        }

        /// <summary>
        /// Overloaded method, load.
        /// 4.8.700.01238.effwm
        /// </summary>
        /// <param name="name">name</param>
        /// <returns>DataTable</returns>
        public DataTable Load(string name)
        {
            easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();
            CommonFormatFunctions ftn = new CommonFormatFunctions();
            OleDbParameter[] parameters = new OleDbParameter[1];
            // The name goes through FormatStringForSave so the lookup uses the same formatting as
            // stored names.
            OleDbParameter tempParameter = new OleDbParameter(FAVORITENAME_PARAMETERNAME,
                ftn.FormatStringForSave(name));
            // FAVORITEID_INDEX is 0, the only slot in this one-element array, even though the
            // parameter is the name.
            parameters[FAVORITEID_INDEX] = tempParameter;
            DataTable tempDataTable = dao.GetUserDataTable(SP_SELECT_BYNAME, parameters, TABLE_NAME);
            if (tempDataTable != null)
            {
                tempDataTable.TableName = TABLE_NAME;
                this.currentDataTable = tempDataTable;
                this.currentDataTable.AcceptChanges();
            }
            dao = null;
            ftn = null;
            return tempDataTable;
        }
        #endregion Load methods

        #region Save method

        /// <summary>
        /// Save DataTable, sets current DataTable.
        /// 4.8.700.01174.effmm
        /// </summary>
        /// <returns>bool</returns>
        public bool Save()
        {
            bool success = false;
            UserFavorites favorites = new UserFavorites();
            // Saving works on whatever currentDataTable holds at this moment, including a table
            // set by an earlier Find, Add or Change overload.
            success = favorites.Save(this.currentDataTable);
            favorites = null;
            return success;
        }

        /// <summary>
        /// Save DataTable, sets current DataTable.
        /// 4.8.700.01176.effmm
        /// </summary>
        /// <returns>bool</returns>
        public bool Save(DataTable dataTable)
        {
            bool success = false;
            // This overload also replaces currentDataTable, so later calls on this instance act on
            // the passed table.
            this.currentDataTable = dataTable;
            success = this.Save();
            return success;
        }
        #endregion Save method

        #region Find methods

        /// <summary>
        /// Find by ID, overload with DataTable.
        /// 4.8.700.01262.effwm
        /// </summary>
        /// <param name="dataTable">DataTable</param>
        /// <param name="id">id</param>
        /// <returns>DataRow</returns>
        public DataRow Find(DataTable dataTable, int id)
        {
            // The passed table becomes the current table for this instance, not just for this
            // search.
            this.currentDataTable = dataTable;
            DataRow row = this.Find(id);
            return row;
        }

        /// <summary>
        /// Find by ID, search as column type.
        /// 4.8.700.01262.effwm
        /// </summary>
        /// <param name="id">FAVORITEID</param>
        /// <returns>DataRow</returns>
        public DataRow Find(int id)
        {
            DataRow row = null;
            DataRow[] rows;

            // A table that is null, or has neither columns nor rows, counts as not loaded; a table
            // with columns but no rows is searched as it stands and is not reloaded.
            if (currentDataTable == null ||
                (this.currentDataTable.Columns.Count == 0 &&
                this.currentDataTable.Rows.Count == 0))
            {
                // Only the single row with this id is loaded, so currentDataTable afterwards holds
                // at most that row rather than the full list.
                this.currentDataTable = this.Load(id);
            }
            // Without the id column there is nothing to match, so null is returned instead of
            // letting Select throw.
            if (currentDataTable.Columns.Contains(FIELD_FAVORITEID))
            {
                // Convert to Int32 makes the match numeric whatever the column's stored type; id 5
                // matches a stored "5" or 5.
                rows = this.currentDataTable.Select("Convert(" +
                    FIELD_FAVORITEID + ", 'System.Int32') = " + id);
                if (rows.Length > 0)
                {
                    // Ids are expected to be unique; if duplicates exist, the first match is
                    // returned.
                    row = rows[0];
                }
            }
            return row;
        }

        /// <summary>
        /// Find by Name, overload with DataTable.
        /// 4.8.700.01262.effwm
        /// </summary>
        /// <param name="dataTable">DataTable</param>
        /// <param name="name">name</param>
        /// <returns>DataRow</returns>
        public DataRow Find(DataTable dataTable, string name)
        {
            this.currentDataTable = dataTable;
            DataRow row = this.Find(name);
            return row;
        }
        
        /// <summary>
        /// Find by Name, search on string cast to upper.
        /// 4.8.700.01262.effwm
        /// </summary>
        /// <param name="name">FAVORITENAME</param>
        /// <returns>DataRow</returns>
        public DataRow Find(string name)
        {
            DataRow row = null;
            CommonFormatFunctions ftn = new CommonFormatFunctions();

            if (currentDataTable == null ||
                (this.currentDataTable.Columns.Count == 0 &&
                this.currentDataTable.Rows.Count == 0))
            {
                // For a name search the whole table is loaded, unlike the id search, which loads
                // one row.
                this.currentDataTable = this.Load();
            }
            easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();
            row = dao.Find(currentDataTable, name, FIELD_FAVORITENAME);
            dao = null;
            return row;
        }
        #endregion Find methods

        #region Add method
        /// <summary>
        /// Add with bool return, overloaded with DataTable.
        /// 4.8.700.01176.effmm
        /// </summary>
        /// <param name="dataTable">dataTable</param>
        /// <param name="name">FAVORITENAME</param>
        /// <param name="imagefilename">FAVORITEIMAGEFILENAME</param>
        /// <param name="embeddedimage">FAVORITEEMBEDDEDIMAGE</param>
        /// <param name="lastupdated">FAVORITELASTUPDATED</param>
        /// <param name="notes">FAVORITENOTES</param>
        /// <param name="sort">FAVORITESORT</param>
        /// <returns>bool</returns>
        public bool Add(DataTable dataTable,
            string name,
            string imagefilename,
            string embeddedimage,
            DateTime lastupdated,
            string notes,
            string sort)
        {
            bool success = false;
            this.currentDataTable = dataTable;
            success = this.Add(name, imagefilename, embeddedimage, lastupdated, notes, sort);
            return success;
        }

        /// <summary>
        /// Add with bool return.
        /// 4.8.700.01256.effwm        
        /// </summary>
        /// <param name="name">FAVORITENAME</param>
        /// <param name="imagefilename">FAVORITEIMAGEFILENAME</param>
        /// <param name="embeddedimage">FAVORITEEMBEDDEDIMAGE</param>
        /// <param name="lastupdated">FAVORITELASTUPDATED</param>
        /// <param name="notes">FAVORITENOTES</param>
        /// <param name="sort">FAVORITESORT</param>
        /// <returns>bool</returns>
        public bool Add(string name,
            string imagefilename,
            string embeddedimage,
            DateTime lastupdated,
            string notes,
            string sort)
        {
            bool success = false;

            // An unloaded table is filled with all favourites first, so the new row has the right
            // columns and GetNextID sees existing ids.
            if (currentDataTable == null ||
                (this.currentDataTable.Columns.Count == 0 &&
                this.currentDataTable.Rows.Count == 0))
            {
                this.currentDataTable = this.Load();
            }
            DataRow row = currentDataTable.NewRow();
            // The id is taken before the row is added, so a failed Rows.Add still uses up that id
            // in the cached counter.
            row[FIELD_FAVORITEID] = this.GetNextID();
            // Single quotes are doubled in name, image file name and notes, but not in the
            // embedded image or sort; a null name, file name or notes throws here, before the try.
            row[FIELD_FAVORITENAME] = name.Replace("'", "''");
            row[FIELD_FAVORITEIMAGEFILENAME] = imagefilename.Replace("'", "''");
            row[FIELD_FAVORITEEMBEDDEDIMAGE] = embeddedimage;
            row[FIELD_FAVORITELASTUPDATED] = lastupdated;
            row[FIELD_FAVORITENOTES] = notes.Replace("'", "''");
            row[FIELD_FAVORITESORT] = sort;
            try
            {
                // Rows.Add can throw, for example on a constraint clash; the exception is
                // swallowed and only false is returned.
                this.currentDataTable.Rows.Add(row);
                success = true;
            }
            catch (System.Exception exc)
            {
                string exMsg = exc.Message;
                string exTrace = exc.StackTrace;
                success = false;
            }
            return success;
        }
        #endregion Add method

        #region Change method

        /// <summary>
        /// Change with overloaded DataTable.
        /// 4.8.700.01178.effmm
        /// </summary>
        /// <param name="dataTable">dataTable</param>
        /// <param name="id">FAVORITEID</param>
        /// <param name="name">FAVORITENAME</param>
        /// <param name="imagefilename">FAVORITEIMAGEFILENAME</param>
        /// <param name="embeddedimage">FAVORITEEMBEDDEDIMAGE</param>
        /// <param name="lastupdated">FAVORITELASTUPDATED</param>
        /// <param name="notes">FAVORITENOTES</param>
        /// <param name="sort">FAVORITESORT</param>
        /// <returns>bool</returns>
        public bool Change(DataTable dataTable,
            int id,
            string name,
            string imagefilename,
            string embeddedimage,
            DateTime lastupdated,
            string notes,
            string sort)
        {
            bool success = false;
            this.currentDataTable = dataTable;
            success = this.Change(id, name, imagefilename, embeddedimage, lastupdated, notes, sort);
            return success;
        }
        /// <summary>
        /// Change primary method.
        /// 4.8.700.01265.effwm
        /// </summary>
        /// <param name="id">FAVORITEID</param>
        /// <param name="name">FAVORITENAME</param>
        /// <param name="imagefilename">FAVORITEIMAGEFILENAME</param>
        /// <param name="embeddedimage">FAVORITEEMBEDDEDIMAGE</param>
        /// <param name="lastupdated">FAVORITELASTUPDATED</param>
        /// <param name="notes">FAVORITENOTES</param>
        /// <param name="sort">FAVORITESORT</param>
        /// <returns>bool</returns>
        public bool Change(int id,
            string name,
            string imagefilename,
            string embeddedimage,
            DateTime lastupdated,
            string notes,
            string sort)
        {
            bool success = false;
            easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();
            // An id that is not found locally turns the change into an add under a newly generated
            // id, which is then overwritten with the requested id.
            DataRow row = this.Find(id);
            if (row == null) // not in local table
            {
                success = this.Add(name, imagefilename, embeddedimage, lastupdated, notes, sort); // add it
                // The row just added is the last one in the table.
                row = success ? this.currentDataTable.Rows[this.currentDataTable.Rows.Count - 1] : null;

                if (success) // if added successfully, set the current row ID
                {
                    // Overwriting the generated id with the caller's id can leave the cached
                    // nextID ahead of or clashing with stored ids.
                    success = dao.SetField(this.currentDataTable, row, FIELD_FAVORITEID, id);
                }
            }
            else // already in local table
            {
                // Fields are written one at a time and stop at the first failure, so a failed
                // change can leave the row partly updated.
                success = dao.SetField(this.currentDataTable, row, FIELD_FAVORITENAME, name.Replace("'", "''"));
                if (success)
                {
                    success = dao.SetField(currentDataTable, row, FIELD_FAVORITEIMAGEFILENAME, imagefilename.Replace("'", "''"));
                }
                if (success)
                {
                    success = dao.SetField(currentDataTable, row, FIELD_FAVORITEEMBEDDEDIMAGE, embeddedimage);
                }
                if (success)
                {
                    success = dao.SetField(currentDataTable, row, FIELD_FAVORITELASTUPDATED, lastupdated);
                }
                if (success)
                {
                    success = dao.SetField(currentDataTable, row, FIELD_FAVORITENOTES, notes.Replace("'", "''"));
                }
                if (success)
                {
                    success = dao.SetField(currentDataTable, row, FIELD_FAVORITESORT, sort);
                }
            }
            dao = null;
            return success;
        }
        #endregion Change method

        #region Remove methods

        /// <summary>
        /// Remove method overloaded with DataTable.
        /// 4.8.700.01258.effwm
        /// </summary>
        /// <param name="dataTable">dataTable</param>
        /// <param name="id">id</param>
        public bool Remove(DataTable dataTable, int id)
        {
            bool success = false;
            this.currentDataTable = dataTable;
            success = this.Remove(id);
            return success;
        }

        /// <summary>
        /// Remove method.
        /// 4.8.700.01258.effwm
        /// </summary>
        /// <param name="id">id</param>
        public bool Remove(int id)
        {
            bool success = false;
            
            // The id search replaces currentDataTable with a one-row load if no table is current.
            DataRow row = this.Find(id);
            if (row != null)
            {
                easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();

                // The deleted flag's result is overwritten by the thread removal result, so the
                // return value reflects only the threads.
                success = dao.SetField(this.currentDataTable, row, FIELD_FAVORITEISDELETED, true);
                // The id is read back from the row instead of using the argument, so removal of
                // threads uses the stored value.
                int thisFavoriteID = Convert.ToInt32(row[FIELD_FAVORITEID].ToString());
                success = removeFavoriteThreads(thisFavoriteID);

                dao = null;
            }
            return success;
        }

        /// <summary>
        /// Remove method overloaded with DataTable.
        /// 4.8.700.01258.effwm
        /// </summary>
        /// <param name="dataTable">dataTable</param>
        /// <param name="name">name</param>
        public bool Remove(DataTable dataTable, string name)
        {
            bool success = false;
            this.currentDataTable = dataTable;
            success = this.Remove(name);
            return success;
        }
        /// <summary>
        /// Remove method.
        /// 4.8.700.01258.effwm
        /// </summary>
        /// <param name="name">name</param>
        public bool Remove(string name)
        {
            bool success = false;

            DataRow row = this.Find(name);
            if (row != null)
            {
                easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();

                success = dao.SetField(this.currentDataTable, row, FIELD_FAVORITEISDELETED, true);
                int thisFavoriteID = Convert.ToInt32(row[FIELD_FAVORITEID].ToString());
                success = removeFavoriteThreads(thisFavoriteID);

                // Unlike Remove(int), this overload also deletes the row from the table, so a
                // following Save removes it rather than only flagging it.
                row.Delete();

                dao = null;
            }
            return success;
        }

        /// <summary>
        /// This method removes all threads associated with this favorite.
        /// The thought is that Remove will only occur in the context of
        /// deleting the entire favorite.
        /// 4.8.700.01258.effwm
        /// </summary>
        /// <param name="favoriteid">favoriteid</param>
        /// <returns>bool</returns>
        private bool removeFavoriteThreads(int favoriteid)
        {
            // Threads are removed through a separate FavoriteThreads instance, outside this
            // class's table, and are not rolled back if saving the favourite fails.
            FavoriteThreads favoriteThreads = new FavoriteThreads();
            bool success = favoriteThreads.RemoveByFavorite(favoriteid);
            favoriteThreads = null;

            return success;
        }
        #endregion Remove methods

        #region NextID method
        /// <summary>
        /// Get the next ID in sequence.
        /// 4.8.700.01174.effmm
        /// </summary>
        /// <returns>int</returns>
        public int GetNextID()
        {
            // Zero means not yet seeded: the first call reads the highest id from the current
            // table, and later calls continue from the cached value.
            if (this.nextID == 0)
            {
                easyThreadsSystemUserDAO_Handler dao = new easyThreadsSystemUserDAO_Handler();
                nextID = dao.GetCurrentHighestID(this.currentDataTable, FIELD_FAVORITEID);
                dao = null;
            }
            UserFavorites favorites = new UserFavorites();
            // UserFavorites.GetNextID computes the next value from the cached one; the result is
            // kept, so each call hands out a new id even if the row is never saved.
            this.nextID = favorites.GetNextID(nextID);
            favorites = null;
            return nextID;
        }
        #endregion NextID method
    }
}
