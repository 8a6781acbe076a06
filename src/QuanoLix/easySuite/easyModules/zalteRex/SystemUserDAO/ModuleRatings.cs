/*
 * Keeps the links between modules and ratings in an in-memory DataTable, filled from stored
 * procedures and handed back for saving. Every method works on the shared currentDataTable: the
 * Load methods fill it, the overloads that take a DataTable replace it, and the Find, Add, Change,
 * Remove and Unremove methods read or edit its rows. Those methods first load the table from the
 * database when it is null or has neither columns nor rows. Removal sets a deleted flag instead of
 * dropping the row, and Unremove clears it. Save passes the whole table to UserModuleRatings, and
 * new ids come from a per-instance counter in GetNextID.
 */
namespace QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO
{
    using System;
    using System.Data;
    using System.Data.OleDb;
    using QuanoLix.easySuite.Controllers.CommonFunctions;

	/// <summary>
	/// Summary description for ModuleRatings.
	/// </summary>
	public class ModuleRatings
	{

        /// <summary>
        /// Working table shared by all methods; each DataTable-taking overload overwrites it before
        /// delegating, so later calls without a table act on whatever was passed last.
        /// </summary>
        public DataTable currentDataTable;

        // Data Element Names
        public readonly string TABLE_NAME = "MODULERATING";
        /// <summary>
        /// Table and column names; the Select filters and the row indexers below use them to find
        /// columns, so they must match the columns the loaded table actually has.
        /// </summary>
        public readonly string PLURAL_TABLE_NAME = "MODULERATINGS";
        public readonly string RATING_TABLE_NAME = "RATING";
        public readonly string MODULE_TABLE_NAME = "MODULE";
        public readonly string FIELD_MODULERATINGID = "MODULERATINGID";
        public readonly string FIELD_MODULERATINGRATINGID = "MODULERATINGRATINGID";
        public readonly string FIELD_MODULERATINGRATINGNAME = "MODULERATINGRATINGNAME";
        public readonly string FIELD_MODULERATINGMODULEID = "MODULERATINGMODULEID";
        public readonly string FIELD_MODULERATINGMODULENAME = "MODULERATINGMODULENAME";
		public readonly string FIELD_MODULERATINGLASTUPDATED = "MODULERATINGLASTUPDATED";
        public readonly string FIELD_MODULERATINGISDELETED = "MODULERATINGISDELETED";
		public readonly string FIELD_CHANGECODE = "CHANGECODE";

        public readonly string FIELD_RATINGID = "RATINGID";
        public readonly string FIELD_MODULEID = "MODULEID";

		// Stored Procedure Names
        public readonly string SP_SELECT = "MODULERATING_SELECT";
        public readonly string SP_SELECT_ALL = "MODULERATING_SELECT_ALL";
        public readonly string SP_SELECT_BYNAME = "MODULERATING_SELECT_BYNAME";
        public readonly string SP_SELECT_BYMODULE = "MODULERATING_SELECT_BYMODULE";
        public readonly string SP_SELECT_MAXID = "MODULERATING_SELECT_MAXID";
        public readonly string SP_INSERT = "MODULERATING_INSERT";
        public readonly string SP_UPDATE = "MODULERATING_UPDATE";
        public readonly string SP_DELETE = "MODULERATING_DELETE";

		// Stored Procedure Parameter Indexes
        public readonly int MODULERATINGID_INDEX = 0;
        public readonly int MODULERATINGMODULEID_INDEX = 1;
        public readonly int MODULERATINGRATINGID_INDEX = 2;
        public readonly int MODULERATINGLASTUPDATED_INDEX = 3;
        public readonly int MODULERATINGISDELETED_INDEX = 4;
        public readonly int MODULERATINGCHANGECODE_INDEX = 5;

		// Stored Procedure Parameter Names
        public readonly string MODULERATINGID_PARAMETERNAME = "@ModuleRatingID";
        public readonly string MODULERATINGMODULEID_PARAMETERNAME = "@ModuleRatingModuleID";
        public readonly string MODULERATINGRATINGID_PARAMETERNAME = "@ModuleRatingRatingID";
        public readonly string MODULERATINGLASTUPDATED_PARAMETERNAME = "@ModuleRatingLastUpdated";
        public readonly string MODULERATINGISDELETED_PARAMETERNAME = "@ModuleRatingIsDeleted";
        public readonly string MODULERATINGCHANGECODE_PARAMETERNAME = "@ModuleRatingChangeCode";
        public readonly string RATINGNAME_PARAMETERNAME = "@RatingName";

		/// <summary>
		/// Id counter for new rows; zero means it has not yet been seeded from the table, which
		/// GetNextID checks.
		/// </summary>
		private int nextID = 0;

		public ModuleRatings()
		{
		}

        #region Load Methods

        public DataTable Load()
        {
            zalteRexSystemUserDAO_Handler systemUserDAOHandler = new zalteRexSystemUserDAO_Handler();
            // Runs the select-all procedure with no parameters; when the handler returns null, the
            // method returns null and currentDataTable is left unchanged.
            DataTable table = systemUserDAOHandler.GetSystemDataTable(this.SP_SELECT_ALL, null, this.TABLE_NAME);
            if (table != null)
            {
                UserModuleRatings dataAccess = new UserModuleRatings();
                // UserModuleRatings may return a different table, so the result is reassigned and
                // renamed to TABLE_NAME before it becomes the shared table.
                table = dataAccess.Load(table);
                table.TableName = this.TABLE_NAME;
                this.currentDataTable = table;
                // AcceptChanges puts every loaded row in the Unchanged state, so only edits made
                // after loading show up as added or modified rows.
                this.currentDataTable.AcceptChanges();

                // Free resources.
                dataAccess = null;
            }

            // Free resources.
            systemUserDAOHandler = null;

            // Return the result.
            return table;

        }

        public DataTable Load(int id)
        {
            zalteRexSystemUserDAO_Handler systemUserDAOHandler = new zalteRexSystemUserDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
			// The id travels as the only parameter of the single-record select procedure.
			OleDbParameter moduleRatingIDParameter = new OleDbParameter(MODULERATINGID_PARAMETERNAME, id);
			parameters[this.MODULERATINGID_INDEX] = moduleRatingIDParameter;

            DataTable table = systemUserDAOHandler.GetSystemDataTable(this.SP_SELECT, parameters, this.TABLE_NAME);

            if (table != null)
            {
                UserModuleRatings dataAccess = new UserModuleRatings();
                table = dataAccess.Load(table, id);
                table.TableName = this.TABLE_NAME;
                this.currentDataTable = table;
                this.currentDataTable.AcceptChanges();

                // Free resources.
                dataAccess = null;
            }

            // Free resources.
            systemUserDAOHandler = null;

            // Return the result.
            return table;
        }

		public DataTable Load(string ratingName)
		{
            zalteRexSystemUserDAO_Handler systemUserDAOHandler = new zalteRexSystemUserDAO_Handler();
			CommonFormatFunctions functions = new CommonFormatFunctions();

			OleDbParameter[] parameters = new OleDbParameter[1];
			// The name sent to the procedure passes through FormatStringForSave, but the raw
			// ratingName is what UserModuleRatings.Load receives on the next step.
			OleDbParameter ratingNameParameter = new OleDbParameter(RATINGNAME_PARAMETERNAME, functions.FormatStringForSave(ratingName));
			parameters[this.MODULERATINGID_INDEX] = ratingNameParameter;

            DataTable table = systemUserDAOHandler.GetSystemDataTable(this.SP_SELECT_BYNAME, parameters, this.TABLE_NAME);

            if (table != null)
            {
                UserModuleRatings dataAccess = new UserModuleRatings();
				table = dataAccess.Load(table, ratingName);
                table.TableName = this.TABLE_NAME;
                this.currentDataTable = table;
                this.currentDataTable.AcceptChanges();

                // Free resources.
                dataAccess = null;
            }

            // Free resources.
            systemUserDAOHandler = null;
			functions = null;

            // Return the result.
            return table;
		}

        public DataTable LoadByModule(int moduleid)
        {
            zalteRexSystemUserDAO_Handler systemUserDAOHandler = new zalteRexSystemUserDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
			// The module id is the only parameter, so it sits in slot 0.
			OleDbParameter rateRiteIDParameter = new OleDbParameter(MODULERATINGMODULEID_PARAMETERNAME, moduleid);
			parameters[this.MODULERATINGID_INDEX] = rateRiteIDParameter;

            DataTable table = systemUserDAOHandler.GetSystemDataTable(this.SP_SELECT_BYMODULE, parameters, this.TABLE_NAME);

            if (table != null)
            {
                UserModuleRatings dataAccess = new UserModuleRatings();
                table = dataAccess.LoadByModule(table, moduleid);
                table.TableName = this.TABLE_NAME;
                this.currentDataTable = table;
                this.currentDataTable.AcceptChanges();

                // Free resources.
                dataAccess = null;
            }

            // Free resources.
            systemUserDAOHandler = null;

            // Return the result.
            return table;
        }

        #endregion

        #region Save Methods

		public bool Save()
		{

            bool result = false;

            UserModuleRatings dataAccess = new UserModuleRatings();
            // Returns whatever UserModuleRatings.Save reports for the current table; this class
            // does not inspect the rows itself.
            result = dataAccess.Save(this.currentDataTable);

            // Free resources.
            dataAccess = null;

			// Return the result.
			return result;
		}

		public bool Save(DataTable dataTable)
		{

            bool result = false;

			// Set the current dataTable variable.
			this.currentDataTable = dataTable;

			result = Save();

			// Return the result.
			return result;
		}


		#endregion

        #region Find Methods

        public DataRow Find(DataTable dataTable, int id)
        {
            // Set the current dataTable variable.
            this.currentDataTable = dataTable;

            return Find(id);
        }

        public DataRow Find(int id)
        {

            DataRow selectedDataRow = null;

            // The database is read only when the table is null or has no columns and no rows; a
            // table that has columns but no rows is searched as it is and yields null.
            if ((this.currentDataTable == null) ||
                ((this.currentDataTable.Columns.Count == 0) && (this.currentDataTable.Rows.Count == 0)))
            {
                this.currentDataTable = Load(id);
            }

            if (this.currentDataTable.Columns.Contains(FIELD_MODULERATINGID))
            {
                // Convert to Int32 lets the filter match whether the column holds numbers or
                // numeric strings; for id 5 the expression is Convert(MODULERATINGID,
                // 'System.Int32') = 5. When several rows match, only the first is returned.
                DataRow[] rows = this.currentDataTable.Select("Convert(" + this.FIELD_MODULERATINGID + ", 'System.Int32') = " + id);

                if (rows != null)
                {
                    if (rows.Length > 0)
                    {
                        selectedDataRow = rows[0];
                    }
                }
            }

            return selectedDataRow;

        }


		public DataRow Find(DataTable dataTable, int moduleid, string name)
		{
			// Set the current dataTable variable.
			this.currentDataTable = dataTable;

			return Find(moduleid, name);
		}

		public DataRow Find(int moduleid, string name)
		{

			DataRow selectedDataRow = null;

			if ((this.currentDataTable == null) ||
				((this.currentDataTable.Columns.Count == 0) && (this.currentDataTable.Rows.Count == 0)))
			{
				// An empty table is filled by rating name rather than by module, so the search
				// below runs only over rows returned for that name.
				this.currentDataTable = Load(name);
			}

			// Both the module id column and the rating name column must exist; otherwise the
			// method returns null without filtering.
			if (this.currentDataTable.Columns.Contains(FIELD_MODULERATINGMODULEID) && this.currentDataTable.Columns.Contains(this.FIELD_MODULERATINGRATINGNAME))
			{
				string quote = "'";

				if (name.Contains(quote))
				{
					// Single quotes are doubled so the name stays inside the quoted literal of the
					// filter; O'Neil becomes O''Neil.
					name = name.Replace(quote, quote + quote);
				}

                DataRow[] rows = this.currentDataTable.Select("Convert(" + this.FIELD_MODULERATINGMODULEID + ", 'System.Int32') = " + moduleid + " and " + this.FIELD_MODULERATINGRATINGNAME + " = '" + name + "'");

				if (rows != null)
				{
					if (rows.Length > 0)
					{
						selectedDataRow = rows[0];
					}
				}
			}

			return selectedDataRow;

		}

        public DataRow[] Find(DataTable dataTable, bool isDeleted)
        {

            // Set the current dataTable variable.
            this.currentDataTable = dataTable;

            return Find(isDeleted);

        }

        public DataRow[] Find(bool isDeleted)
        {

            DataRow[] selectedDataRows;
            string parameterString;

            if ((this.currentDataTable == null) ||
                ((this.currentDataTable.Columns.Count == 0) && (this.currentDataTable.Rows.Count == 0)))
            {
                this.currentDataTable = Load();
            }

            // Starts with an empty array, so a table without the deleted column gives zero rows
            // rather than null, unlike FindByModule.
            selectedDataRows = new DataRow[0];
            if (this.currentDataTable.Columns.Contains(this.FIELD_MODULERATINGISDELETED))
            {

                // The bool is appended through its ToString, giving True or False; for false the
                // filter reads Convert(MODULERATINGISDELETED, 'System.Boolean') = False.
                parameterString = "Convert(" + this.FIELD_MODULERATINGISDELETED + ", 'System.Boolean') = " + isDeleted;
                selectedDataRows = this.currentDataTable.Select(parameterString);


            }

            return selectedDataRows;
        }

		public DataRow Find(DataTable dataTable, int moduleid, int ratingid)
		{
			// Set the current dataTable variable.
			this.currentDataTable = dataTable;

			return Find(moduleid, ratingid);
		}

		public DataRow Find(int moduleid, int ratingid)
		{
			DataRow selectedDataRow = null;
			DataRow[] rows;

			if ((this.currentDataTable == null) ||
				((this.currentDataTable.Columns.Count == 0) && (this.currentDataTable.Rows.Count == 0)))
			{
				this.currentDataTable = Load();
			}

			// Only the module id column is checked before filtering; the rating id column is also
			// named in the expression.
			if (this.currentDataTable.Columns.Contains(this.FIELD_MODULERATINGMODULEID))
			{
				// Matches on both ids; for module 3 and rating 7 the filter is
				// Convert(MODULERATINGMODULEID, 'System.Int32') = 3 and
				// Convert(MODULERATINGRATINGID, 'System.Int32') = 7, and the first matching row is
				// returned.
				rows = this.currentDataTable.Select("Convert(" + this.FIELD_MODULERATINGMODULEID + ", 'System.Int32') = " + moduleid +
					" and Convert(" + this.FIELD_MODULERATINGRATINGID + ", 'System.Int32') = " + ratingid);

				if (rows != null)
				{
					if (rows.Length > 0)
					{
						selectedDataRow = rows[0];
					}
				}
			}

			return selectedDataRow;
		}

        public DataRow[] FindByModule(DataTable dataTable, int moduleid)
        {

            // Set the current dataTable variable.
            this.currentDataTable = dataTable;

            return FindByModule(moduleid);

        }

        public DataRow[] FindByModule(int moduleid)
        {

            DataRow[] selectedDataRows = null;

            if ((this.currentDataTable == null) ||
                ((this.currentDataTable.Columns.Count == 0) && (this.currentDataTable.Rows.Count == 0)))
            {
                // An empty table is loaded with this module's rows only, which then replaces the
                // shared table for all later calls.
                this.currentDataTable = LoadByModule(moduleid);
            }

            if (this.currentDataTable.Columns.Contains(FIELD_MODULERATINGMODULEID))
            {
                // Returns null when the module id column is missing, and an empty array when no
                // rows match; callers such as Remove check for null.
                selectedDataRows = this.currentDataTable.Select("Convert(" + this.FIELD_MODULERATINGMODULEID + ", 'System.Int32') = " + moduleid);
            }

            return selectedDataRows;
        }

        #endregion

        #region Add Methods

        public bool Add(DataTable dataTable, int moduleid, int ratingid)
        {
            bool result = false;
            
            // Set the current dataTable variable.
            this.currentDataTable = dataTable;

            result = Add(moduleid, ratingid);

            return result;
        }

        public bool Add(int moduleid, int ratingid)
        {
            bool result = false;

            if ((this.currentDataTable == null) ||
                ((this.currentDataTable.Columns.Count == 0) && (this.currentDataTable.Rows.Count == 0)))
            {
                this.currentDataTable = Load();
            }

            // NewRow takes the current table's schema, so the table must already contain the
            // columns set below.
            DataRow row = this.currentDataTable.NewRow();

            // Each call moves the instance counter on, so ids are consumed even if Rows.Add later
            // fails.
            row[this.FIELD_MODULERATINGID] = GetNextID();
            row[this.FIELD_MODULERATINGMODULEID] = moduleid;
            row[this.FIELD_MODULERATINGRATINGID] = ratingid;
            row[this.FIELD_MODULERATINGISDELETED] = false;

            try
            {
                // Rows.Add can throw, for example on a constraint violation; the exception is
                // caught, the row is not added, and false is returned.
                this.currentDataTable.Rows.Add(row);
                result = true;
            }
            catch (Exception e)
            {
                string s = e.Message;
				string t = e.StackTrace;
                result = false;
            }

            return result;
        }

		public bool Change(DataTable dataTable, int id, int moduleid, int ratingid)
		{
			bool result = false;

			// Set the current dataTable variable.
			this.currentDataTable = dataTable;

			result = Change(id, moduleid, ratingid);

			return result;
		}

		/// <summary>
		/// The id finds the row, and moduleid and ratingid are the new values written to it.
		/// </summary>
		public bool Change(int id, int moduleid, int ratingid)
		{
			bool result = false;

			DataRow row = Find(id);

			if (row != null)
			{
                zalteRexSystemUserDAO_Handler systemUserDAOHandler = new zalteRexSystemUserDAO_Handler();

				// Change the moduleid.
				result = systemUserDAOHandler.SetField(this.currentDataTable, row, this.FIELD_MODULERATINGMODULEID, moduleid);

				// Change the ratingid.
				if (result)
				{
                    result = systemUserDAOHandler.SetField(this.currentDataTable, row, this.FIELD_MODULERATINGRATINGID, ratingid);
				}

				// Change the lastupdated
				if (result)
				{
                    result = systemUserDAOHandler.SetField(this.currentDataTable, row, this.FIELD_MODULERATINGLASTUPDATED, System.DateTime.Now);
				}
                // Free resources.
                systemUserDAOHandler = null;
			}

			return result;
		}

		#endregion

		#region Remove Method

		public bool Remove(DataTable dataTable, int id)
		{
			bool result = false;

			// Set the current dataTable variable.
			this.currentDataTable = dataTable;

			result = Remove(id);

			return result;
		}

		public bool Remove(int id)
		{
			bool result = false;

			// A missing row gives false without creating a handler.
			DataRow row = Find(id);
			
			if (row != null)
			{
                zalteRexSystemUserDAO_Handler systemUserDAOHandler = new zalteRexSystemUserDAO_Handler();
				// Soft delete: the row stays in the table with its deleted flag set to true, so
				// Find(true) will list it and Unremove can restore it.
				result = systemUserDAOHandler.SetField(this.currentDataTable, row, this.FIELD_MODULERATINGISDELETED, true);
                systemUserDAOHandler = null;
			}

			return result;
		}

        public bool Remove(DataTable dataTable, int moduleid, int ratingid)
        {
            bool result = false;

			// Set the current dataTable variable.
			this.currentDataTable = dataTable;

            result = Remove(moduleid, ratingid);

            return result;
        }

        public bool Remove(int moduleid, int ratingid)
        {
            bool result = false;

            DataRow[] rows;
            DataRow row;

            // Narrows to this module's rows first, loading them if the table is empty, then checks
            // each rating id in the loop.
            rows = FindByModule(moduleid);

            if (rows != null)
            {
                zalteRexSystemUserDAO_Handler systemUserDAOHandler = new zalteRexSystemUserDAO_Handler();
                // Every row with the matching rating id is flagged, so duplicates are all removed;
                // the result reflects the last SetField call and stays false when no row matches.
                for (int i = 0;  i < rows.Length; i++)
                {
                    row = rows[i];
                    if (Convert.ToInt32(row[this.FIELD_MODULERATINGRATINGID].ToString()) == ratingid)
                    {
                        result = systemUserDAOHandler.SetField(this.currentDataTable, row, this.FIELD_MODULERATINGISDELETED, true);
                    }
                }
                systemUserDAOHandler = null;
            }

            return result;
        }

		#endregion

		#region Unremove Method

		public bool Unremove(DataTable dataTable, int id)
		{
			bool result = false;

			// Set the current dataTable variable.
			this.currentDataTable = dataTable;

			result = Unremove(id);

			return result;
		}

		public bool Unremove(int id)
		{
			bool result = false;

			DataRow row = Find(id);
			
			if (row != null)
			{
                zalteRexSystemUserDAO_Handler systemUserDAOHandler = new zalteRexSystemUserDAO_Handler();
                // Clears the deleted flag set by either Remove overload, making the row appear
                // again in Find(false).
                result = systemUserDAOHandler.SetField(this.currentDataTable, row, this.FIELD_MODULERATINGISDELETED, false);
                systemUserDAOHandler = null;

			}

			return result;
		}

		#endregion

        #region NextID Methods

        /// <summary>
        /// Passes the previous id to UserModuleRatings and stores the result, so each call moves
        /// this instance's counter on. The counter starts from the highest id in currentDataTable.
        /// </summary>
        public int GetNextID()
        {
            // Zero acts as the unseeded marker, so the highest id is looked up only on the first
            // call; if that lookup itself returns zero, the next call looks it up again.
            if (this.nextID == 0)
            {
                zalteRexSystemUserDAO_Handler handler = new zalteRexSystemUserDAO_Handler();
                this.nextID = handler.GetCurrentHighestID(this.currentDataTable, this.FIELD_MODULERATINGID);
                handler = null;
            }
            UserModuleRatings dataAccess = new UserModuleRatings();
            // The stored value becomes the base for the next call, so two ModuleRatings instances
            // keep separate counters.
            this.nextID = dataAccess.GetNextID(this.nextID);
            dataAccess = null;

            return this.nextID;
        }

        #endregion

	}
}
