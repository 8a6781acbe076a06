#region Class header
//**************************************************************************
// MyWishListLists (TABLE NAME - MYWISHLISTLIST)
// Filename:  MyWishListLists.cs
//
// Associated Files:
//   MyWishListList.cs
//		UserMyWishListLists.cs
//**************************************************************************
#endregion

using System;
using System.Data;
using System.Data.OleDb;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO
{
    #region MyWishListLists class
    /// <summary>
    /// Data access for the MYWISHLISTLIST table, built around one working DataTable: loads fill
    /// currentDataTable through stored procedures, Find, Add, Change and Remove edit it in memory,
    /// and Save passes it to UserMyWishListLists to write back.
    /// </summary>
    public class MyWishListLists
    {
        /// <summary>
        /// Working table shared by all methods. Table-taking overloads replace it, and the
        /// parameterless forms load it when it is null or has neither columns nor rows.
        /// </summary>
        public DataTable currentDataTable;
        /// <summary>
        /// Patterns table handed to MyWishListQuiltPatterns when a list is removed. Only the
        /// three-argument Remove assigns it, so other Remove calls pass the last value set, or
        /// null.
        /// </summary>
        public DataTable childDataTable;

        /// <summary>
        /// Becomes the TableName of every table the Load methods return.
        /// </summary>
        public readonly string TABLE_NAME = "MYWISHLISTLIST";
        public readonly string PLURAL_TABLE_NAME = "MYWISHLISTLISTS";
        /// <summary>
        /// Column names used to index rows of currentDataTable and to build the Find filter and
        /// name lookup.
        /// </summary>
        public readonly string FIELD_MYWISHLISTLISTID = "MYWISHLISTLISTID";
        public readonly string FIELD_MYWISHLISTLISTNAME = "MYWISHLISTLISTNAME";
        public readonly string FIELD_MYWISHLISTLISTMODULEID = "MYWISHLISTLISTMODULEID";
        public readonly string FIELD_MYWISHLISTLISTIMAGEFILENAME = "MYWISHLISTLISTIMAGEFILENAME";
        public readonly string FIELD_MYWISHLISTLISTEMBEDDEDIMAGE = "MYWISHLISTLISTEMBEDDEDIMAGE";
        public readonly string FIELD_MYWISHLISTLISTLASTUPDATED = "MYWISHLISTLISTLASTUPDATED";
        public readonly string FIELD_MYWISHLISTLISTNOTES = "MYWISHLISTLISTNOTES";
        public readonly string FIELD_MYWISHLISTLISTSORT = "MYWISHLISTLISTSORT";
        public readonly string FIELD_MYWISHLISTLISTISDELETED = "MYWISHLISTLISTISDELETED";

        /// <summary>
        /// Stored procedure names. SP_SELECT expects an id, SP_SELECT_BYNAME a name,
        /// SP_SELECT_BYMODULE a module id, and SP_SELECT_ALL nothing.
        /// </summary>
        public readonly string SP_SELECT = "MYWISHLISTLIST_SELECT";
        public readonly string SP_SELECT_ALL = "MYWISHLISTLIST_SELECT_ALL";
        public readonly string SP_SELECT_BYNAME = "MYWISHLISTLIST_SELECT_BYNAME";
        public readonly string SP_SELECT_BYMODULE = "MYWISHLISTLIST_SELECT_BYMODULE";

        /// <summary>
        /// Of these positions, only MYWISHLISTLISTID_INDEX is read here, as slot 0 of each
        /// one-element parameter array, whichever parameter that array holds.
        /// </summary>
        public readonly int MYWISHLISTLISTID_INDEX = 0;
        public readonly int MYWISHLISTLISTNAME_INDEX = 1;
        public readonly int MYWISHLISTLISTMODULEID_INDEX = 2;
        public readonly int MYWISHLISTLISTIMAGEFILENAME_INDEX = 3;
        public readonly int MYWISHLISTLISTEMBEDDEDIMAGE_INDEX = 4;
        public readonly int MYWISHLISTLISTLASTUPDATED_INDEX = 5;
        public readonly int MYWISHLISTLISTNOTES_INDEX = 6;
        public readonly int MYWISHLISTLISTSORT_INDEX = 7;
        public readonly int MYWISHLISTLISTISDELETED_INDEX = 8;

        /// <summary>
        /// Parameter names given to the single OLE DB parameter of each filtered load.
        /// </summary>
        public readonly string MYWISHLISTLISTID_PARAMETERNAME = "@MyWishListListID";
        public readonly string MYWISHLISTLISTNAME_PARAMETERNAME = "@MyWishListListName";
        public readonly string MYWISHLISTLISTMODULEID_PARAMETERNAME = "@MyWishListListModuleID";
        public readonly string MYWISHLISTLISTIMAGEFILENAME_PARAMETERNAME = "@MyWishListListImageFileName";
        public readonly string MYWISHLISTLISTEMBEDDEDIMAGE_PARAMETERNAME = "@MyWishListListEmbeddedImage";
        public readonly string MYWISHLISTLISTLASTUPDATED_PARAMETERNAME = "@MyWishListListLastUpdated";
        public readonly string MYWISHLISTLISTNOTES_PARAMETERNAME = "@MyWishListListNotes";
        public readonly string MYWISHLISTLISTSORT_PARAMETERNAME = "@MyWishListListSort";
        public readonly string MYWISHLISTLISTISDELETED_PARAMETERNAME = "@MyWishListListIsDeleted";

        /// <summary>
        /// Cached last id from GetNextID. Zero means it has not yet been seeded from the table.
        /// </summary>
        private int nextID = 0;
		
        /// <summary>
        /// Does nothing, so currentDataTable stays null until a Load or a table-taking overload
        /// sets it.
        /// </summary>
        public MyWishListLists()
        {
            return;
        }

        /// <summary>
        /// Loads all rows through SP_SELECT_ALL. On a null result the previous working table is
        /// kept and null is returned.
        /// </summary>
        public DataTable Load()
        {
            easyQuiltPatternsSystemUserDAO_Handler handler;
            DataTable result;

            handler = new easyQuiltPatternsSystemUserDAO_Handler();
            result = handler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
            if (result != null)
            {
                result.TableName = TABLE_NAME;
                currentDataTable = result;
                // Resets row states to Unchanged, so freshly loaded rows do not count as edits.
                currentDataTable.AcceptChanges();
            }
            handler = null;

            return result;
        }

        /// <summary>
        /// Loads one id through SP_SELECT. A non-null result replaces the whole working table, not
        /// just the matching row.
        /// </summary>
        public DataTable Load(int id)
        {
            easyQuiltPatternsSystemUserDAO_Handler handler;
            DataTable result;

            handler = new easyQuiltPatternsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter param0 = new OleDbParameter(MYWISHLISTLISTID_PARAMETERNAME, id);
            parameters[MYWISHLISTLISTID_INDEX] = param0;
            result = handler.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);
            if (result != null)
            {
                result.TableName = TABLE_NAME;
                currentDataTable = result;
                currentDataTable.AcceptChanges();
            }
            handler = null;

            return result;
        }

        /// <summary>
        /// The name is run through FormatStringForSave before it is sent as the SP_SELECT_BYNAME
        /// parameter.
        /// </summary>
        public DataTable Load(string name)
        {
            easyQuiltPatternsSystemUserDAO_Handler handler;
            DataTable result;

            handler = new easyQuiltPatternsSystemUserDAO_Handler();
            CommonFormatFunctions format = new CommonFormatFunctions();
            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter param0 = new OleDbParameter(MYWISHLISTLISTNAME_PARAMETERNAME, format.FormatStringForSave(name));
            parameters[MYWISHLISTLISTID_INDEX] = param0;
            result = handler.GetUserDataTable(SP_SELECT_BYNAME, parameters, TABLE_NAME);
            if (result != null)
            {
                result.TableName = TABLE_NAME;
                currentDataTable = result;
                currentDataTable.AcceptChanges();
            }
            handler = null;

            return result;
        }

        /// <summary>
        /// Loads the lists of one module. The result replaces currentDataTable whenever it is not
        /// null.
        /// </summary>
        public DataTable LoadByModule(int moduleid)
        {
            easyQuiltPatternsSystemUserDAO_Handler handler;
            DataTable result;

            handler = new easyQuiltPatternsSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter param0 = new OleDbParameter(MYWISHLISTLISTMODULEID_PARAMETERNAME, moduleid);
            parameters[MYWISHLISTLISTID_INDEX] = param0;
            result = handler.GetUserDataTable(SP_SELECT_BYMODULE, parameters, TABLE_NAME);
            if (result != null)
            {
                result.TableName = TABLE_NAME;
                currentDataTable = result;
                currentDataTable.AcceptChanges();
            }
            handler = null;

            return result;
        }

        /// <summary>
        /// Hands currentDataTable to UserMyWishListLists.Save and returns its flag. Whatever table
        /// the last Load or overload left there is the one written.
        /// </summary>
        public bool Save()
        {
            bool result = false;

            UserMyWishListLists uSaver = new UserMyWishListLists();
            result = uSaver.Save(currentDataTable);
            uSaver = null;

            return result;
        }

        /// <summary>
        /// Sets the given table as the working table, then saves it; the table stays current
        /// afterwards.
        /// </summary>
        public bool Save(DataTable dataTable) 
        {
            bool result = false;

            currentDataTable = dataTable;
            result = Save();

            return result;
        }

        /// <summary>
        /// Switches currentDataTable to the given table before searching, which affects later
        /// parameterless calls too.
        /// </summary>
        public DataRow Find(DataTable dataTable, int id)
        {
            currentDataTable = dataTable;
            DataRow result = Find(id);

            return result;
        }

        /// <summary>
        /// Finds a row by id. If the working table is null or empty, only that id is fetched
        /// through Load(int). Returns null when the id column is absent or nothing matches.
        /// </summary>
        public DataRow Find(int id)
        {
            DataRow result = null;
            DataRow[] foundRows;

            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = Load(id);
            }

            if (currentDataTable.Columns.Contains(FIELD_MYWISHLISTLISTID))
            {
                // For id 12 the filter becomes Convert(MYWISHLISTLISTID, 'System.Int32') = 12. The
                // Convert lets text or other numeric id columns compare as integers, and the first
                // match wins.
                foundRows = currentDataTable.Select("Convert(" + FIELD_MYWISHLISTLISTID + ", 'System.Int32') = " + id);
                if (foundRows.Length > 0)
                {
                    result = foundRows[0];
                }
            }
			
            return result;
        }

        public DataRow Find(DataTable dataTable, string name)
        {
            currentDataTable = dataTable;
            DataRow result = Find(name);

            return result;
        }

        /// <summary>
        /// A name search loads every row through Load() when the table is missing or empty, then
        /// leaves the match to the handler's Find on the name column.
        /// </summary>
        public DataRow Find(string name)
        {
            DataRow result = null;

            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = Load();
            }

            easyQuiltPatternsSystemUserDAO_Handler sHandler = new easyQuiltPatternsSystemUserDAO_Handler();
            result = sHandler.Find(currentDataTable, name, FIELD_MYWISHLISTLISTNAME);
            sHandler = null;

            return result;
        }

        public bool Add(DataTable dataTable, string name, int moduleid, string imagefilename, string embeddedimage, DateTime lastupdated, string notes, string sort)
        {
            bool result = false;

            currentDataTable = dataTable;
            result = Add(name, moduleid, imagefilename, embeddedimage, lastupdated, notes, sort);

            return result;
        }

        /// <summary>
        /// Appends a row to the working table, loading all rows first when needed. name,
        /// imagefilename and notes must be non-null, because Replace is called on each of them.
        /// </summary>
        public bool Add(string name, int moduleID, string imagefilename, string embeddedimage, DateTime lastupdated, string notes, string sort)
        {
            bool result = false;

            if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = Load();
            }

            DataRow dr = currentDataTable.NewRow();
            // GetNextID reads the highest id from currentDataTable, which is why the table is
            // loaded above first.
            dr[FIELD_MYWISHLISTLISTID] = GetNextID();
            // Single quotes are doubled, so "Aunt's Basket" becomes "Aunt''s Basket". The embedded
            // image and sort values go in unchanged.
            dr[FIELD_MYWISHLISTLISTNAME] = name.Replace("'", "''");
            dr[FIELD_MYWISHLISTLISTMODULEID] = moduleID;
            dr[FIELD_MYWISHLISTLISTIMAGEFILENAME] = imagefilename.Replace("'", "''");
            dr[FIELD_MYWISHLISTLISTEMBEDDEDIMAGE] = embeddedimage;
            dr[FIELD_MYWISHLISTLISTLASTUPDATED] = lastupdated;
            dr[FIELD_MYWISHLISTLISTNOTES] = notes.Replace("'", "''");
            dr[FIELD_MYWISHLISTLISTSORT] = sort;
            // Exceptions from Rows.Add, such as constraint violations, turn into false. Errors
            // raised by the assignments above are not caught and reach the caller.
            try
            {
                currentDataTable.Rows.Add(dr);
                result = true;
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                string st = ex.StackTrace;

                result = false; 
            }

            return result;
        }

        public bool Change(DataTable dataTable, int id, string name, int moduleID, string imagefilename, string embeddedimage, DateTime lastupdated, string notes, string sort)
        {
            bool result = false;

            currentDataTable = dataTable;
            result = Change(id, name, moduleID, imagefilename, embeddedimage, lastupdated, notes, sort);

            return result;
        }

        /// <summary>
        /// Updates the row with this id, or adds one when Find(id) finds none. Find may load the
        /// table for that id.
        /// </summary>
        public bool Change(int id, string name, int moduleID, string imagefilename, string embeddedimage, DateTime lastupdated, string notes, string sort)
        {
            easyQuiltPatternsSystemUserDAO_Handler uHandler = new easyQuiltPatternsSystemUserDAO_Handler();
            DataRow dr;
            bool result = false;

            dr = Find(id);
            if (dr == null)
            {
                // The added row gets a generated id, which is replaced by the requested id below.
                result = Add(name, moduleID, imagefilename, embeddedimage, lastupdated, notes, sort);
                // The new row is located again by name through Find(string), and the id below is
                // written to whichever row that lookup returns.
                dr = Find(name);
                if (result)
                {
                    result = uHandler.SetField(currentDataTable, dr, FIELD_MYWISHLISTLISTID, id);
                }
            }
            else
            {
                // The fields are set one at a time, and each SetField runs only if the previous
                // ones succeeded. A failure leaves later fields untouched and earlier ones already
                // changed.
                result = uHandler.SetField(currentDataTable, dr, FIELD_MYWISHLISTLISTNAME, name.Replace("'", "''"));
                if (result)
                {
                    result = uHandler.SetField(currentDataTable, dr, FIELD_MYWISHLISTLISTMODULEID, moduleID);
                }
                if (result)
                {
                    result = uHandler.SetField(currentDataTable, dr, FIELD_MYWISHLISTLISTIMAGEFILENAME, imagefilename.Replace("'", "''"));
                }
                if (result)
                {
                    result = uHandler.SetField(currentDataTable, dr, FIELD_MYWISHLISTLISTEMBEDDEDIMAGE, embeddedimage);
                }
                if (result)
                {
                    result = uHandler.SetField(currentDataTable, dr, FIELD_MYWISHLISTLISTLASTUPDATED, lastupdated);
                }
                if (result)
                {
                    result = uHandler.SetField(currentDataTable, dr, FIELD_MYWISHLISTLISTNOTES, notes.Replace("'", "''"));
                }
                if (result)
                {
                    result = uHandler.SetField(currentDataTable, dr, FIELD_MYWISHLISTLISTSORT, sort);
                }
            }
            uHandler = null;

            return result;
        }

        public bool Remove(DataTable dataTable, int id)
        {
            bool result = false;

            currentDataTable = dataTable;
            result = Remove(id);

            return result;
        }

        public bool Remove(DataTable dataTable, DataTable childDataTable, int id)
        {
            bool result = false;

            currentDataTable = dataTable;
            this.childDataTable = childDataTable;
            result = Remove(id);

            return result;
        }
		
        /// <summary>
        /// Soft delete: the row's deleted flag is set to true, then the patterns filed under its id
        /// are removed through childDataTable. A missing row returns false without any removal.
        /// </summary>
        public bool Remove(int id)
        {
            bool result = false;

            DataRow dr = Find(id);
            if (dr != null)
            {
                easyQuiltPatternsSystemUserDAO_Handler uHandler = new easyQuiltPatternsSystemUserDAO_Handler();
                // The id is converted from its string form, so both numeric and text id columns
                // work.
                int mywishlistlistid = Convert.ToInt32(dr[FIELD_MYWISHLISTLISTID].ToString());
                result = uHandler.SetField(currentDataTable, dr, FIELD_MYWISHLISTLISTISDELETED, true);
                // The value returned is the pattern removal's result, which replaces the result of
                // setting the flag.
                result = removeMyWishListListQuiltPatterns(mywishlistlistid);

                uHandler = null;
            }

            return result;
        }

        public bool Remove(DataTable dataTable, string name)
        {
            bool result = false;

            currentDataTable = dataTable;
            result = Remove(name);

            return result;
        }

        /// <summary>
        /// Does the same as Remove(int), but the row is found by name, which may load every row
        /// first.
        /// </summary>
        public bool Remove(string name)
        {
            bool result = false;
            int mywishlistlistid = -1;

            DataRow dr = Find(name);
            if (dr != null)
            {
                easyQuiltPatternsSystemUserDAO_Handler uHandler = new easyQuiltPatternsSystemUserDAO_Handler();
                result = uHandler.SetField(currentDataTable, dr, FIELD_MYWISHLISTLISTISDELETED, true);

                mywishlistlistid = Convert.ToInt32(dr[FIELD_MYWISHLISTLISTID].ToString());
                // As in Remove(int), the returned value comes from the pattern removal alone.
                result = removeMyWishListListQuiltPatterns(mywishlistlistid);

                uHandler = null;
            }

            return result;
        }

        /// <summary>
        /// Passes childDataTable and the list id to MyWishListQuiltPatterns.RemoveByMyWishListList
        /// and returns its flag.
        /// </summary>
        private bool removeMyWishListListQuiltPatterns(int myWishListListid)
        {
            MyWishListQuiltPatterns quiltPatternsHandler = new MyWishListQuiltPatterns();
            bool wasRemoved = quiltPatternsHandler.RemoveByMyWishListList(childDataTable, myWishListListid);
            quiltPatternsHandler = null;

            return wasRemoved;
        }

        /// <summary>
        /// Seeds nextID once per instance from the highest id in currentDataTable, then runs it
        /// through UserMyWishListLists.GetNextID on every call and caches the returned value. Later
        /// calls start from the last issued id unless that value is zero.
        /// </summary>
        public int GetNextID()
        {
            if (nextID == 0)
            {
                easyQuiltPatternsSystemUserDAO_Handler handler;

                handler = new easyQuiltPatternsSystemUserDAO_Handler();
                nextID = handler.GetCurrentHighestID(currentDataTable, FIELD_MYWISHLISTLISTID);
                handler = null;
            }

            UserMyWishListLists generator = new UserMyWishListLists();
            nextID = generator.GetNextID(nextID);
            generator = null;

            return nextID;
        }
    }
    #endregion
}
