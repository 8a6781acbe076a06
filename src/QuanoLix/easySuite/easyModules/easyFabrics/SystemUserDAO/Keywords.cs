using System;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO
{
    /// <summary>
    /// Summary description for Keywords.
    /// </summary>
    public class Keywords
    {
        #region Class: Keywords [Project: easyFabricsSystemUserDAO]  ****************************


        #region Constants
        // fields used to store data for easyFabricsSystemUserDAO.Keywords
        public DataTable currentDataTable = null;

        /// <summary>
        /// Table and column names below must match what the stored procedures return, because rows
        /// are read and written by these names.
        /// </summary>
        public readonly string TABLE_NAME = "KEYWORD";
        public readonly string PLURAL_TABLE_NAME = "KEYWORDS";
        public readonly string MODULEKEYWORDS_TABLE_NAME = "MODULEKEYWORD";
        public readonly string MODULE_TABLE_NAME = "MODULE";

        // field names for data retrieved to easyFabricsSystemUserDAO.Keywords
        public readonly string FIELD_KEYWORDID = "KEYWORDID";
        public readonly string FIELD_KEYWORDNAME = "KEYWORDNAME";
        public readonly string FIELD_KEYWORDLASTUPDATED = "KEYWORDLASTUPDATED";
        public readonly string FIELD_KEYWORDISDELETED = "KEYWORDISDELETED";
        public readonly string FIELD_KEYWORDCHANGECODE = "CHANGECODE";
        public readonly string FIELD_MODULEKEYWORDMODULEID = "MODULEKEYWORDMODULEID";
        public readonly string FIELD_MODULEKEYWORDKEYWORDID = "MODULEKEYWORDKEYWORDID";
        public readonly string FIELD_KEYWORDMODULEID = "KEYWORDMODULEID";

        // stored procedures used to retrieve/update data for easyFabricsSystemUserDAO.Keywords
        public readonly string SP_SELECT = "KEYWORD_SELECT";
        public readonly string SP_SELECT_ALL = "KEYWORD_SELECT_ALL";
        public readonly string SP_SELECT_BYNAME = "KEYWORD_SELECT_BYNAME";
        public readonly string SP_SELECT_BYMODULE = "KEYWORD_SELECT_BYMODULE";
        public readonly string SP_INSERT = "KEYWORD_INSERT";
        public readonly string SP_UPDATE = "KEYWORD_UPDATE";
        public readonly string SP_DELETE = "KEYWORD_DELETE";

        // indexes used to access data fields in easyFabricsSystemUserDAO.Keywords
        public readonly int KEYWORDID_INDEX = 0;
        public readonly int KEYWORDNAME_INDEX = 1;
        public readonly int KEYWORDLASTUPDATED_INDEX = 2;
        public readonly int KEYWORDISDELETED_INDEX = 3;
        public readonly int KEYWORDCHANGECODE_INDEX = 4;

        // parameters used in stored procedures for easyFabricsSystemUserDAO.Keywords
        public readonly string KEYWORDID_PARAMETERNAME = "@KeywordID";
        public readonly string KEYWORDNAME_PARAMETERNAME = "@KeywordName";
        public readonly string KEYWORDLASTUPDATED_PARAMETERNAME = "@KeywordLastUpdated";
        public readonly string KEYWORDISDELETED_PARAMETERNAME = "@KeywordIsDeleted";
        public readonly string KEYWORDCHANGECODE_PARAMETERNAME = "@KeywordChangeCode";
        public readonly string MODULEKEYWORDMODULEID_PARAMETERNAME = "@ModuleKeywordModuleID";
        #endregion

        #region Constructors
        /// <summary>
        /// No state is loaded here. The first Find, Add or Remove on an empty instance fetches its
        /// own table.
        /// </summary>
        public Keywords() {}
        #endregion

        #region Load()
        /// <summary>
        /// Handles loading data for easyFabricsSystemUserDAO.Keywords
        /// </summary>
        public DataTable Load()
        {
            // initialize DataTable object
            DataTable datatable = new DataTable();

            // initialize easyFabricsSystemUserDAO.Keywords_Handler
            easyFabricsSystemUserDAO_Handler handler = new easyFabricsSystemUserDAO_Handler();

            // load data to easyFabricsSystemUserDAO.Keywords
            datatable = handler.GetSystemDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            // handle load for Keyword DataTable
            if (datatable != null)
            {
                // initialize object for Keywords
                UserKeywords objectKeywords = new UserKeywords();

                // load rows for Keyword
                datatable = objectKeywords.Load(datatable);                

                // set table name for new DataTable
                datatable.TableName = TABLE_NAME;

                // store reference to currentDataTable
                this.currentDataTable = datatable;
                // Marks the fetched rows as unchanged, so a later Save sends only the edits made
                // after loading.
                this.currentDataTable.AcceptChanges();

                // clean-up
                objectKeywords = null;
            }

            // clean-up
            handler = null;

            // finished
            return datatable;
        }
        #endregion

        #region Load(id)
        /// <summary>
        /// Loads data from easyFabricsSystemUserDAO.Keywords where the primary key is equal to id
        /// </summary>
        public DataTable Load(int id)
        {
            // initialize DataTable object
            DataTable datatable = new DataTable();

            // initialize easyFabricsSystemUserDAO.Keywords_Handler
            easyFabricsSystemUserDAO_Handler handler = new easyFabricsSystemUserDAO_Handler();

            // initialize parameters array
            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter = null;

            // add required values to parameters
            parameter = new OleDbParameter(KEYWORDID_PARAMETERNAME, id);
            // The array holds exactly one slot, so index 0 is the only valid position.
            parameters[KEYWORDID_INDEX] = parameter;

            // load data to easyFabricsSystemUserDAO.Keywords
            datatable = handler.GetSystemDataTable(SP_SELECT, parameters, TABLE_NAME);

            // handle load for Keyword DataTable
            if (datatable != null)
            {
                // initialize object for Keywords
                UserKeywords objectKeywords = new UserKeywords();

                // load rows for Keyword
                datatable = objectKeywords.Load(datatable, id);

                // set table name for new DataTable
                datatable.TableName = TABLE_NAME;

                // store reference to currentDataTable
                this.currentDataTable = datatable;
                // Accepting here keeps the loaded rows out of the next Save's change set.
                this.currentDataTable.AcceptChanges();

                // clean-up
                objectKeywords = null;
            }

            // clean-up
            handler = null;

            // finished
            return datatable;
        }
        #endregion

        #region Load(name)
        /// <summary>
        /// Loads data from easyFabricsSystemUserDAO.Keywords where the field for name is equal to name
        /// </summary>
        public DataTable Load(string name)
        {
            // initialize DataTable object
            DataTable datatable = new DataTable();

            // initialize easyFabricsSystemUserDAO.Keywords_Handler
            easyFabricsSystemUserDAO_Handler handler = new easyFabricsSystemUserDAO_Handler();

            // initialize CommonFormatFunctions
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

            // initialize parameters array
            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter = null;

            // add required values to parameters
            parameter = new OleDbParameter(KEYWORDNAME_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(name));
            // This reuses KEYWORDID_INDEX only because it is 0, the single slot of this
            // one-element array.
            parameters[KEYWORDID_INDEX] = parameter;

            // load data to easyFabricsSystemUserDAO.Keywords
            datatable = handler.GetSystemDataTable(SP_SELECT_BYNAME, parameters, TABLE_NAME);

            // handle load for Keyword DataTable
            if (datatable != null)
            {
                // initialize object for Keywords
                UserKeywords objectKeywords = new UserKeywords();

                // load rows for Keyword
                datatable = objectKeywords.Load(datatable, name);

                // set table name for new DataTable
                datatable.TableName = TABLE_NAME;

                // store reference to currentDataTable
                this.currentDataTable = datatable;
                // Accepting the rows now keeps freshly loaded keywords from being resent as
                // changes.
                this.currentDataTable.AcceptChanges();

                // clean-up
                objectKeywords = null;
            }

            // clean-up
            handler = null;
            // The name is formatted with FormatStringForSave so the procedure compares it in the
            // same form that saved names take.
            commonFormatFunctions = null;

            // finished
            return datatable;
        }
        #endregion

        #region LoadByModule(moduleid)
        /// <summary>
        /// Loads data from easyFabricsSystemUserDAO.Keywords where the field for module is equal to moduleid
        /// </summary>
        public DataTable LoadByModule(int moduleid)
        {
            // initialize DataTable object
            DataTable datatable = new DataTable();

            // initialize easyFabricsSystemUserDAO.Keywords_Handler
            easyFabricsSystemUserDAO_Handler handler = new easyFabricsSystemUserDAO_Handler();

            // initialize parameters array
            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter = null;

            // add required values to parameters
            parameter = new OleDbParameter(MODULEKEYWORDMODULEID_PARAMETERNAME, moduleid);
            // The module id also goes in slot 0, the only slot of the array.
            parameters[KEYWORDID_INDEX] = parameter;

            // load data to easyFabricsSystemUserDAO.Keywords
            datatable = handler.GetSystemDataTable(SP_SELECT_BYMODULE, parameters, TABLE_NAME);

            // handle load for Keyword DataTable
            if (datatable != null)
            {
                // initialize object for Keywords
                UserKeywords objectKeywords = new UserKeywords();

                // load rows for Keyword
                datatable = objectKeywords.LoadByModule(datatable, moduleid);

                // set table name for new DataTable
                datatable.TableName = TABLE_NAME;
                // Rows are accepted before the table is stored, unlike the other loads. The
                // outcome is the same, with no pending changes.
                datatable.AcceptChanges();

                // store reference to currentDataTable
                this.currentDataTable = datatable;

                // clean-up
                objectKeywords = null;
            }

            // clean-up
            handler = null;

            // finished
            return datatable;
        }
        #endregion

        #region Save()
        /// <summary>
        /// Handles saving the the easyFabricsSystemUserDAO.Keywords DataTable to the database.
        /// </summary>
        public bool Save()
        {
            // declarations
            bool success = false;

            // initialize object for Keywords
            UserKeywords objectKeywords = new UserKeywords();

            // save the data
            success = objectKeywords.Save(this.currentDataTable);

            // clean-up
            objectKeywords = null;

            // finished
            return success;
        }
        #endregion

        #region Save(dataTable)
        /// <summary>
        /// Handles saving the Keywords DataTable to the database.
        /// </summary>
        public bool Save(System.Data.DataTable dataTable)
        {
            // declarations
            bool success = false;

            // store reference to the working DataTable
            this.currentDataTable = dataTable;

            // call overloaded Save method
            success = Save();

            // finished
            return success;
        }
        #endregion

        #region Find(dataTable, id)
        /// <summary>
        /// Returns the first DataRow in easyFabricsSystemUserDAO.Keywords that has a KeywordID equal to id.
        /// Will return null if there are no rows.
        /// </summary>
        public DataRow Find(DataTable dataTable, int id)
        {
            // store reference to the working DataTable
            currentDataTable = dataTable;

            // call overload
            DataRow row = Find(id);

            // finished
            return row;
        }

        /// <summary>
        /// Returns the first DataRow in easyFabricsSystemUserDAO.Keywords that has a KeywordID equal to id.
        /// Will return null if there are no rows.
        /// </summary>
        public DataRow Find(int id)
        {
            // declarations
            DataRow row = null;
            
            // load current DataTable if necessary
            if ((currentDataTable == null) || ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
            {
                // A table with neither columns nor rows counts as unloaded and is replaced by a
                // fresh load for this id. Any other table is searched as given.
                currentDataTable = this.Load(id);
            }

            // get DataRow(s) that meet criteria
            DataRow[] rows = currentDataTable.Select("Convert(" + FIELD_KEYWORDID + ", 'System.Int32') = " + Convert.ToString(id));

            // check for existance of row
            if (rows != null) 
            {
                // When several rows share the id, only the first match is returned. Null means no
                // match.
                if (rows.Length > 0)
                {
                    // return first row located
                    row = rows[0];
                }
            }

            // finished
            return row;
        }
        #endregion

        #region Find(dataTable, name)
        /// <summary>
        /// Returns the first DataRow in easyFabricsSystemUserDAO.Keywords that has a Name equal to name.
        /// Will return null if there are no rows.
        /// </summary>
        public DataRow Find(DataTable dataTable, string name)
        {
            // store reference to the working DataTable
            currentDataTable = dataTable;

            // call overload
            DataRow row = Find(name);

            // finished
            return row;
        }

        /// <summary>
        /// Returns the first DataRow in easyFabricsSystemUserDAO.Keywords that has a Name equal to name.
        /// Will return null if there are no rows.
        /// </summary>
        public DataRow Find(string name)
        {
            // declarations
            DataRow row = null;

            // load current DataTable if necessary
            if ((currentDataTable == null) || ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
            {
                // An empty table is reloaded with only the rows matching this name, which replaces
                // the working table.
                currentDataTable = this.Load(name);
            }

            // initialize easyFabricsSystemUserDAO.Keywords_Handler
            easyFabricsSystemUserDAO_Handler handler = new easyFabricsSystemUserDAO_Handler();

            // get DataRow(s) that meet criteria
            row = handler.Find(currentDataTable, name, FIELD_KEYWORDNAME);

            // clean-up
            handler = null;

            // finished
            return row;
        }
        #endregion 

        #region Find(dataTable, name, moduleid)
        /// <summary>
        /// Returns the first DataRow in easyFabricsSystemUserDAO.Keywords that has a Name equal to name
        /// and a ModuleID equal to moduleid.
        /// Will return null if there are no rows.
        /// </summary>
        public DataRow Find(DataTable dataTable, int moduleid, string name)
        {
            // store reference to the working DataTable
            currentDataTable = dataTable;

            // call overload
            DataRow row = Find(moduleid, name);

            // finished
            return row;
        }

        /// <summary>
        /// Returns the first DataRow in easyFabricsSystemUserDAO.Keywords that has a Name equal to name
        /// and a ModuleID equal to moduleid.
        /// Will return null if there are no rows.
        /// </summary>
        public DataRow Find(int moduleid, string name)
        {
            // declarations
            DataRow row = null;            
            // The name is placed inside a quoted Select literal, so any single quote in it must be
            // doubled first.
            string character = null;

            // load current DataTable if necessary
            if ((currentDataTable == null) || ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
            {
                // On an empty table, only this module's keywords are loaded. The name is then
                // matched within that module's rows.
                currentDataTable = this.LoadByModule(moduleid);
            }

            // fix ' in name for search
            character = "'";
            if (name.Contains(character))
            {
                // Doubling the quote keeps the filter literal intact. For example, O'Neil becomes
                // O''Neil inside '...'.
                name = name.Replace(character, character + character);
            }

            // get DataRow(s) that meet criteria
            DataRow[] rows = currentDataTable.Select(FIELD_KEYWORDNAME + " = '" + name + "'");

            // check for existance of row
            if (rows != null)
            {
                // Only the first matching row is returned. Null means no keyword with that exact
                // name was found.
                if (rows.Length > 0)
                {
                    // return first row located
                    row = rows[0];
                }
            }

            // finished
            return row;
        }

        /// <summary>
        /// Returns all DataRows in easyFabricsSystemUserDAO.Keywords that have a Name starting with name
        /// and a ModuleID equal to moduleid.
        /// Will return an array with 0 length if there are no rows.
        /// </summary>
        public DataRow[] FindLike(DataTable dataTable, int moduleid, string name)
        {
            // store reference to the working DataTable
            currentDataTable = dataTable;

            // call overload
            DataRow[] rows = FindLike(moduleid, name);

            // finished
            return rows;
        }

        /// <summary>
        /// Returns all DataRows in easyFabricsSystemUserDAO.Keywords that have a Name starting with name
        /// and a ModuleID equal to moduleid.
        /// Will return an array with 0 length if there are no rows.
        /// </summary>
        public DataRow[] FindLike(int moduleid, string name)
        {
            // declarations
            DataRow[] rows = null;            
            // The same quote doubling applies here, because the name sits inside a quoted LIKE
            // pattern.
            string character = null;

            // load current DataTable if necessary
            if ((currentDataTable == null) || ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
            {
                // An empty table is filled with this module's keywords, so the prefix match only
                // covers that module.
                currentDataTable = this.LoadByModule(moduleid);
            }

            // fix ' in name for search
            character = "'";
            if (name.Contains(character))
            {
                // For example, a name of ab gives the pattern 'ab%', which matches any keyword
                // name starting with ab.
                name = name.Replace(character, character + character);
            }

            // get DataRow(s) that meet criteria
            rows = currentDataTable.Select(FIELD_KEYWORDNAME + " LIKE '" + name + "%'");

            // finished
            return rows;
        }
        #endregion 

        #region Find(isDeleted)
        /// <summary>
        /// Returns any DataRows in easyFabricsSystemUserDAO.Keywords that have IsDeleted equal to
        /// to isDeleted. Will return an array with 0 length if there are no rows.
        /// </summary>
        public DataRow[] Find(DataTable dataTable, bool isDeleted)
        {
            // store reference to the working DataTable
            currentDataTable = dataTable;

            // call overload
            DataRow[] rows = Find(isDeleted);

            // finished
            return rows;
        }

        /// <summary>
        /// Returns any DataRows in easyFabricsSystemUserDAO.Keywords that have IsDeleted equal to
        /// to isDeleted. Will return an array with 0 length if there are no rows.
        /// </summary>
        public DataRow[] Find(bool isDeleted)
        {
            // load current DataTable if necessary
            if ((currentDataTable == null) || ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
            {
                // Loading all keywords, instead of a filtered set, is what lets both deleted and
                // live rows be returned.
                currentDataTable = this.Load();
            }

            // declarations
            string filter = "";

            // create filter
            filter = "Convert(" + FIELD_KEYWORDISDELETED + ", 'System.Boolean') = " + isDeleted;

            // get DataRow(s) that meet criteria
            DataRow[] rows = currentDataTable.Select(filter);

            // finished
            return rows;
        }
        #endregion 

        #region Add
        /// <summary>
        /// Adds a new DataRow to easyFabricsSystemUserDAO.Keywords and sets the DataRow 'nameField' to 
        /// 'name.'
        /// Returns: True if th new DataRow was successfully created, false otherwise.
        /// </summary>
        public bool Add(DataTable dataTable, int moduleid, string name)
        {
            // declarations
            bool success = false;

            // store reference to the working DataTable
            currentDataTable = dataTable;

            // call overload
            success = Add(moduleid, name);

            // finished
            return success;
        }

        /// <summary>
        /// Adds a new DataRow to easyFabricsSystemUserDAO.Keywords and sets the DataRow 'nameField' to 
        /// 'name.'
        /// Returns: True if th new DataRow was successfully created, false otherwise.
        /// </summary>
        public bool Add(int moduleid, string name)
        {
            // declarations
            bool success = false;

            // check to see if currentDataTable has been set
            if ((currentDataTable == null) || ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
            {
                // The full table is needed here so GetNextID can see every existing id when it
                // picks a new one.
                currentDataTable = this.Load();
            }

            // declarations
            DataRow newRow = null;
            // The id is taken before the row is added, and the same value is then used for the
            // module link.
            int id = 0;

            // create new DataRow
            newRow = currentDataTable.NewRow();

            // get new ID from Sequence
            id = GetNextID();

            // set value for ID
            newRow[FIELD_KEYWORDID] = id;

            // set value for Name
            newRow[FIELD_KEYWORDNAME] = name;

            // set value for LastUpdated
            newRow[FIELD_KEYWORDLASTUPDATED] = DateTime.Now;

            // set value for IsDeleted
            newRow[FIELD_KEYWORDISDELETED] = false;

            // set change code for new row.
            newRow[FIELD_KEYWORDCHANGECODE] = "ADD";

            // set module id for new row.
			if (currentDataTable.Columns.Contains(FIELD_MODULEKEYWORDMODULEID))
			{
				// Only tables loaded by module carry this column. Rows of other tables get no
				// module id on the row itself.
				newRow[FIELD_MODULEKEYWORDMODULEID] = moduleid;
			}
            
            // add new row to table
            try
            {
                // Rows.Add can throw, for example on a duplicate key. The failure is then recorded
                // as false, not raised.
                currentDataTable.Rows.Add(newRow);
                success = true;
            }
            catch (System.Exception eException)
            {
                // declarations
                string sMessage = eException.Message;
                string sTrace = eException.StackTrace;

                // The module link step below is then skipped, and false is the method's return.
                success = false;
            }

            // store keyword in ModuleKeyWord table.
			if (success)
			{
				success = AddModuleKeyword(moduleid, id);
			}

            // finished
            return success;
        }

        /// <summary>
        /// Associated ModuleKeywords table module id with keyword id
        /// </summary>
        private bool AddModuleKeyword(int moduleid, int keywordid)
        {
            // The module link is saved to the database immediately, separate from the keyword
            // table's own Save.
            bool success = false;
            // A separate ModuleKeywords object is used, so this link never touches
            // currentDataTable.
            ModuleKeywords objectModuleKeywords = new ModuleKeywords();

            // load DataTable
            DataTable dataTable = objectModuleKeywords.Load();

            // save Module to ModuleKeyWord table.
            if (dataTable != null)
            {
                // Save runs only when Add succeeds, so both outcomes are returned.
                success = objectModuleKeywords.Add(dataTable, moduleid, keywordid);
                // The returned value reflects whether the link was added and saved.
                success = success && objectModuleKeywords.Save();
            }

            // clean-up
            objectModuleKeywords = null;

            // finished
            return success;
        }
        #endregion 

        #region Change
        /// <summary>
        /// Changes values associated with a row in easyFabricsSystemUserDAO.Keywords that are
        /// based on the KeywordID key.
        /// </summary>
        /// <returns>True if the change succeeded, false otherwise.</returns>
        public bool Change(DataTable dataTable, int id, int moduleid, string name)
        {
            // declarations
            bool success = false;

            // store reference to the working DataTable
            currentDataTable = dataTable;

            // call overload
            success = Change(id, moduleid, name);

            // finished
            return success;
        }

        /// <summary>
        /// Changes values associated with a row in easyFabricsSystemUserDAO.Keywords that are
        /// based on the KeywordID key.
        /// </summary>
        /// <returns>True if the change succeeded, false otherwise.</returns>
        public bool Change(int id, int moduleid, string name)
        {
            // declarations
            bool success = false;

            // find row to work with
            DataRow row = this.Find(id);

            // check for existance of row
            if (row != null)
            {
                // initialize object for helper functions
                easyFabricsSystemUserDAO_Handler handler = new easyFabricsSystemUserDAO_Handler();

                // set value for Name
                success = handler.SetField(currentDataTable, row, FIELD_KEYWORDNAME, name);

                // clean-up
                handler = null;
            }

            // finished
            return success;
        }
        #endregion 

        #region Remove
        /// <summary>
        /// Marks a DataRow as deleted in easyFabricsSystemUserDAO.Keywords by setting the value
        /// of its isDeletedField field to 'true'.
        /// Returns: True if the DataRow was miarked as deleted, false otherwise.
        /// </summary>
        public bool Remove(DataTable dataTable, int id)
        {
            // declarations
            bool success = false;

            // store reference to the working DataTable
            currentDataTable = dataTable;

            // call overload
            success = Remove(id);

            // finished
            return success;
        }

        /// <summary>
        /// Marks a DataRow as deleted in easyFabricsSystemUserDAO.Keywords by setting the value
        /// of its isDeletedField field to 'true'.
        /// Returns: True if the DataRow was miarked as deleted, false otherwise.
        /// </summary>
        public bool Remove(int id)
        {
            // declarations
            bool success = false;

            // find the row to 'delete'
            DataRow row = Find(id);

            // check for existance of row
            if (row != null)
            {
                // initialize object for helper functions
                easyFabricsSystemUserDAO_Handler handler = new easyFabricsSystemUserDAO_Handler();

                // set value for IsDeleted
                success = handler.SetField(currentDataTable, row, FIELD_KEYWORDISDELETED, true);

                // clean-up
                handler = null;
            }

            // finished
            return success;
        }

        /// <summary>
        /// Marks a DataRow as deleted in easyFabricsSystemUserDAO.Keywords by setting the value
        /// of its isDeletedField field to 'true'.
        /// Returns: True if the DataRow was miarked as deleted, false otherwise.
        /// </summary>
        public bool Remove(DataTable dataTable, string name)
        {
            // declarations
            bool success = false;

            // store reference to the working DataTable
            currentDataTable = dataTable;

            // call overload
            success = Remove(name);

            // finished
            return success;
        }

        /// <summary>
        /// Marks a DataRow as deleted in easyFabricsSystemUserDAO.Keywords by setting the value
        /// of its isDeletedField field to 'true'.
        /// Returns: True if the DataRow was miarked as deleted, false otherwise.
        /// </summary>
        public bool Remove(string name)
        {
            // declarations
            bool success = false;

            // find the row to 'delete'
            DataRow row = Find(name);

            // check for existance of row
            if (row != null)
            {
                // initialize object for helper functions
                easyFabricsSystemUserDAO_Handler handler = new easyFabricsSystemUserDAO_Handler();

                // set value for IsDeleted
                success = handler.SetField(currentDataTable, row, FIELD_KEYWORDISDELETED, true);

                // clean-up
                handler = null;
            }

            // finished
            return success;
        }
        #endregion 

        #region GetNextID()
        /// <summary>
        /// Zero means not yet seeded. Ids are cached per instance, so two instances can hand out
        /// overlapping ids.
        /// </summary>
        private int nextID = 0;
        /// <summary>
        /// Returns the next available ID for a row in easyFabricsSystemUserDAO.Keywords.
        /// </summary>
        public int GetNextID()
        {
            // Seeding happens once, from the highest id in the current table. Later calls only
            // advance the cached value.
            if (nextID == 0)
            {
                // initialize object for helper functions
                easyFabricsSystemUserDAO_Handler handler = new easyFabricsSystemUserDAO_Handler();

                // this is for the first time the function is called for this instance
                nextID = handler.GetCurrentHighestID(currentDataTable, this.FIELD_KEYWORDID);

                // clean-up
                handler = null;
            }
            
            // return next available id
            UserKeywords objectKeywords = new UserKeywords();
            // Each call advances the cached id, so calling this without adding a row consumes an
            // id.
            nextID = objectKeywords.GetNextID(nextID);
            objectKeywords = null;

            // finshed
            return nextID;
        }
        #endregion  

        #endregion 
    }
}
