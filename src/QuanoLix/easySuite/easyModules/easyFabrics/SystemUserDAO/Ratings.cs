/*
 * Keeps one ratings table in memory, in currentDataTable, and works on it through stored
 * procedures and helper classes. The Load overloads fetch rows through the handler by id, by name
 * or by module, pass them to UserRatings for a second pass, and then make the result the working
 * table. Find, Add, Change and Remove read or edit rows of that table only in memory. Save then
 * hands the whole table to UserRatings. Each overload that takes a DataTable first makes it the
 * working table and then calls its partner, so later calls without a table keep using the last one
 * set.
 */
namespace QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO
{
    using System;
    using System.Data;
    using System.Data.OleDb;
    using QuanoLix.easySuite.Controllers.CommonFunctions;

	/// <summary>
	/// Summary description for Ratings.
	/// </summary>
	/// 
	public class Ratings
	{

        /// <summary>
        /// The working table shared by every method. It is replaced by each successful Load and by
        /// each overload that takes a DataTable. Find and Add call a Load when it is null, or when
        /// it has neither columns nor rows.
        /// </summary>
        public DataTable currentDataTable;

		// Data Element Names
		public readonly string TABLE_NAME = "RATING";
		public readonly string PLURAL_TABLE_NAME = "RATINGS";
        public readonly string MODULERATINGS_TABLE_NAME = "MODULERATING";
        public readonly string MODULE_TABLE_NAME = "MODULE";
		public readonly string FIELD_RATINGID = "RATINGID";
        public readonly string FIELD_RATINGNAME = "RATINGNAME";
        public readonly string FIELD_RATINGVALUE = "RATINGVALUE";
        public readonly string FIELD_RATINGIMAGEFILENAME = "RATINGIMAGEFILENAME";
		public readonly string FIELD_RATINGEMBEDDEDIMAGE = "RATINGEMBEDDEDIMAGE";
		public readonly string FIELD_RATINGLASTUPDATED = "RATINGLASTUPDATED";
        public readonly string FIELD_RATINGISDELETED = "RATINGISDELETED";

		public readonly string FIELD_MODULERATINGMODULEID = "MODULERATINGMODULEID";
		public readonly string FIELD_MODULERATINGRATINGID = "MODULERATINGRATINGID";

		public readonly string FIELD_RATINGMODULEID = "RATINGMODULEID";

		// Stored Procedure Names
        public readonly string SP_SELECT = "RATING_SELECT";
        public readonly string SP_SELECT_ALL = "RATING_SELECT_ALL";
		public readonly string SP_SELECT_BYNAME = "RATING_SELECT_BYNAME";
        public readonly string SP_SELECT_BYMODULE = "RATING_SELECT_BYMODULE";
        public readonly string SP_INSERT = "RATING_INSERT";
        public readonly string SP_UPDATE = "RATING_UPDATE";
        public readonly string SP_DELETE = "RATING_DELETE";

		// Stored Procedure Parameter Indexes
        public readonly int RATINGID_INDEX = 0;
        public readonly int RATINGNAME_INDEX = 1;
        public readonly int RATINVALUE_INDEX = 2;
        public readonly int RATINGIMAGEFILENAME_INDEX = 3;
        public readonly int RATINGEMBEDDEDIMAGE_INDEX = 4;
        public readonly int RATINGLASTUPDATED_INDEX = 5;
        public readonly int RATINGISDELETED_INDEX = 6;
		public readonly int RATINGCHANGECODE_INDEX = 7;
		

		// Stored Procedure Parameter Names
		public readonly string RATINGID_PARAMETERNAME = "@RatingID";
		public readonly string RATINGNAME_PARAMETERNAME = "@RatingName";
		public readonly string RATINGVALUE_PARAMETERNAME = "@RatingValue";
		public readonly string RATINGIMAGEFILENAME_PARAMETERNAME = "@RatingImageFileName";
		public readonly string RATINGNEMBEDDEDIMAGE_PARAMETERNAME = "@RatingEmbeddedImage";
		public readonly string RATINGLASTUPDATED_PARAMETERNAME = "@RatingLastUpdated";
		public readonly string RATINGISDELETED_PARAMETERNAME = "@RatingIsDeleted";
		public readonly string RATINGCHANGECODE_PARAMETERNAME = "@RatingChangeCode";
		public readonly string MODULERATINGMODULEID_PARAMETERNAME = "@ModuleRatingModuleID";
			

		/// <summary>
		/// Zero means not yet seeded. GetNextID seeds it from the working table on its first call
		/// and then keeps advancing it, so several Adds before a Save get distinct ids from this
		/// instance.
		/// </summary>
		private int nextID = 0;

		/// <summary>
		/// easyFabrics' module id, whose ratings Load gives.
		/// </summary>
		private readonly int MODULEID = (int)ModuleEnum.easyFabrics;
		
		public Ratings()
		{
		}

        #region Load Methods

		/// <summary>
		/// Loads the ratings of this module and makes them the working table: the RATING table is
		/// shared by the suite's modules, each linking its own through MODULERATING.
		/// </summary>
		public DataTable Load()
		{
            // Passes the fixed MODULEID, so the caller always gets this module's ratings.
            return LoadByModule(MODULEID);
		}

        /// <summary>
        /// Selects a single rating through SP_SELECT and lets UserRatings.Load rework the result
        /// for that id. If the handler returns null, the working table is left as it was and null
        /// is returned.
        /// </summary>
        public DataTable Load(int id)
        {
            easyFabricsSystemUserDAO_Handler systemUserDAOHandler = new easyFabricsSystemUserDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter rateRiteIDParameter = new OleDbParameter(RATINGID_PARAMETERNAME, id);
            parameters[this.RATINGID_INDEX] = rateRiteIDParameter;

            DataTable table = systemUserDAOHandler.GetSystemDataTable(this.SP_SELECT, parameters, this.TABLE_NAME);
            if (table != null)
            {
                UserRatings dataAccess = new UserRatings();
                table = dataAccess.Load(table, id);
                // The result is renamed to TABLE_NAME, since it is the table UserRatings returned
                // and not necessarily the one fetched.
                table.TableName = this.TABLE_NAME;
                this.currentDataTable = table;
                // AcceptChanges puts every loaded row in the Unchanged state, so only edits made
                // after loading show up as Added or Modified.
                this.currentDataTable.AcceptChanges();

                // Free resources.
                dataAccess = null;
            }

            // Free resources.
            systemUserDAOHandler = null;

            // Return the result.
            return table;
        }

        /// <summary>
        /// The procedure gets the name after FormatStringForSave has changed it, while
        /// UserRatings.Load receives the name exactly as the caller passed it.
        /// </summary>
        public DataTable Load(string name)
        {
            easyFabricsSystemUserDAO_Handler systemUserDAOHandler = new easyFabricsSystemUserDAO_Handler();
			CommonFormatFunctions functions = new CommonFormatFunctions();


			OleDbParameter[] parameters = new OleDbParameter[1];
			OleDbParameter rateMasterIDParameter = new OleDbParameter(RATINGNAME_PARAMETERNAME, functions.FormatStringForSave(name));
			parameters[this.RATINGID_INDEX] = rateMasterIDParameter;

            DataTable table = systemUserDAOHandler.GetSystemDataTable(this.SP_SELECT_BYNAME, parameters, this.TABLE_NAME);
            if (table != null)
            {
                UserRatings dataAccess = new UserRatings();
                table = dataAccess.Load(table, name);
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

		/// <summary>
		/// Selects the ratings linked to moduleid through SP_SELECT_BYMODULE and passes them to
		/// UserRatings.LoadByModule. The working table changes only when the handler returns a
		/// table.
		/// </summary>
		public DataTable LoadByModule(int moduleid)
		{
            easyFabricsSystemUserDAO_Handler systemUserDAOHandler = new easyFabricsSystemUserDAO_Handler();

			OleDbParameter[] parameters = new OleDbParameter[1];
			OleDbParameter rateRiteIDParameter = new OleDbParameter(MODULERATINGMODULEID_PARAMETERNAME, moduleid);
			parameters[this.RATINGID_INDEX] = rateRiteIDParameter;

            DataTable table = systemUserDAOHandler.GetSystemDataTable(this.SP_SELECT_BYMODULE, parameters, this.TABLE_NAME);
            if (table != null)
            {
				UserRatings dataAccess = new UserRatings();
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

		/// <summary>
		/// Persists whatever the working table holds; the result is UserRatings.Save's own result.
		/// </summary>
		public bool Save()
		{

            bool result = false;

            UserRatings dataAccess = new UserRatings();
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

            DataRow selectedDataRow = Find(id);

            return selectedDataRow;
        }

        /// <summary>
        /// When the working table is null or fully empty, only the one rating with this id is
        /// loaded, not the module's list. The Convert in the filter compares ids as integers
        /// whatever the column's stored type. For id 7 the filter reads "Convert(RATINGID,
        /// 'System.Int32') = 7". The first matching row is returned, or null when there is no match
        /// or no RATINGID column.
        /// </summary>
        public DataRow Find(int id)
        {

            DataRow selectedDataRow = null;

            if ((this.currentDataTable == null) ||
                ((this.currentDataTable.Columns.Count == 0) && (this.currentDataTable.Rows.Count == 0)))
            {
                this.currentDataTable = Load(id);
            }

			if (this.currentDataTable.Columns.Contains(FIELD_RATINGID))
			{
				DataRow[] rows = this.currentDataTable.Select("Convert(" + this.FIELD_RATINGID + ", 'System.Int32') = " + id);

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
		
		public DataRow Find(DataTable dataTable, string name)
		{
			// Set the current dataTable variable.
			this.currentDataTable = dataTable;

			DataRow selectedDataRow = Find(name);

			return selectedDataRow;
		}

		/// <summary>
		/// A null or empty name returns null at once and loads nothing. Otherwise the module's
		/// ratings are loaded if the table is empty, and the match on RATINGNAME is left to the
		/// handler's Find.
		/// </summary>
		public DataRow Find(string name)
		{

			DataRow selectedDataRow = null;

			if (!String.IsNullOrEmpty(name))
			{
				if ((this.currentDataTable == null) ||
					((this.currentDataTable.Columns.Count == 0) && (this.currentDataTable.Rows.Count == 0)))
				{
					this.currentDataTable = Load();
				}

                easyFabricsSystemUserDAO_Handler systemUserDAOHandler = new easyFabricsSystemUserDAO_Handler();

				selectedDataRow = systemUserDAOHandler.Find(this.currentDataTable, name, this.FIELD_RATINGNAME);

                // Free resources.
                systemUserDAOHandler = null;
			}

			return selectedDataRow;

		}

        public DataRow[] Find(DataTable dataTable, bool isDeleted)
        {

            // Set the current dataTable variable.
            this.currentDataTable = dataTable;

            DataRow[] selectedDataRows = Find(isDeleted);

            return selectedDataRows;

        }

        /// <summary>
        /// Picks the rows by their deleted flag. For false the filter reads
        /// "Convert(RATINGISDELETED, 'System.Boolean') = False", because a bool prints as True or
        /// False, and both are valid in a DataTable expression. An empty array comes back when the
        /// column is missing.
        /// </summary>
        public DataRow[] Find(bool isDeleted)
        {

            DataRow[] selectedDataRows;
            string parameterString;

            if ((this.currentDataTable == null) ||
                ((this.currentDataTable.Columns.Count == 0) && (this.currentDataTable.Rows.Count == 0)))
            {
                this.currentDataTable = Load();
            }

            // Start from an empty array, so callers never get null even when the table has no flag
            // column.
            selectedDataRows = new DataRow[0];
            if (this.currentDataTable.Columns.Contains(this.FIELD_RATINGISDELETED))
            {

                parameterString = "Convert(" + this.FIELD_RATINGISDELETED + ", 'System.Boolean') = " + isDeleted;
                selectedDataRows = this.currentDataTable.Select(parameterString);


            }

            return selectedDataRows;
        }

		#endregion

		#region Add Methods
		public bool Add(DataTable dataTable,
						string name,
						string value,
						string imagefilename,
						string embeddedimage,
						DateTime lastupdated)
		{

			bool result = false;

			// Set the current dataTable variable.
			this.currentDataTable = dataTable;

			result = Add(name, value, imagefilename, embeddedimage, lastupdated);

			return result;
		}

		/// <summary>
		/// Adds the new row only to the working table; nothing reaches the database until Save. The
		/// new row always starts with its deleted flag cleared.
		/// </summary>
		public bool Add(string name,
						string value,
						string imagefilename,
						string embeddedimage,
						DateTime lastupdated)
		{
			bool result = false;

			if ((this.currentDataTable == null) ||
				((this.currentDataTable.Columns.Count == 0) && (this.currentDataTable.Rows.Count == 0)))
			{
				this.currentDataTable = Load();
			}

			DataRow row = this.currentDataTable.NewRow();

			// The id comes from GetNextID, which is seeded from the table that was just loaded if
			// it was empty.
			row[this.FIELD_RATINGID] = GetNextID();
			row[this.FIELD_RATINGNAME] = name;
			// A rating imported by name comes without a value.
			row[this.FIELD_RATINGVALUE] = string.IsNullOrEmpty(value) ? (object)DBNull.Value : value;
			row[this.FIELD_RATINGIMAGEFILENAME] = imagefilename;
			row[this.FIELD_RATINGEMBEDDEDIMAGE] = embeddedimage;
			row[this.FIELD_RATINGLASTUPDATED] = lastupdated;
			row[this.FIELD_RATINGISDELETED] = false;

			try
			{
				// Rows.Add can throw, for example on a constraint or a column type mismatch. The
				// exception is caught and the method returns false, so the row is not in the
				// table.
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
		#endregion

		#region Change Methods

		public bool Change(DataTable dataTable,
							int id,
							string name,
							string value,
							string imagefilename,
							string embeddedimage,
							DateTime lastupdated)
		{

			bool result = false;

			// Set the current dataTable variable.
			this.currentDataTable = dataTable;

			result = Change(id, name, value, imagefilename, embeddedimage, lastupdated);

			return result;
		}

        /// <summary>
        /// Only a null table triggers loading the module list here. An empty table is passed on to
        /// Find(id), which loads just that id. When no row matches the id, nothing is changed and
        /// the result is false.
        /// </summary>
        public bool Change(int id,
                            string name,
                            string value,
                            string imagefilename,
                            string embeddedimage,
                            DateTime lastupdated)
        {
            bool result = false;
            DataRow row;
			easyFabricsSystemUserDAO_Handler systemUserDAOHandler;

            if (this.currentDataTable == null)
            {
                this.currentDataTable = Load();
            }

            row = Find(id);

            if (row != null)
            {
				systemUserDAOHandler = new easyFabricsSystemUserDAO_Handler();
				// Change the name.
				result = systemUserDAOHandler.SetField(this.currentDataTable, row, this.FIELD_RATINGNAME, name);

				// Change the value.
				if (result)
				{
					result = systemUserDAOHandler.SetField(this.currentDataTable, row, this.FIELD_RATINGVALUE, value);
				}

				// Change the imagefilename.
				if (result)
				{
					result = systemUserDAOHandler.SetField(this.currentDataTable, row, this.FIELD_RATINGIMAGEFILENAME, imagefilename);
				}

				// Change the embeddedimage.
				if (result)
				{
					result = systemUserDAOHandler.SetField(this.currentDataTable, row, this.FIELD_RATINGEMBEDDEDIMAGE, embeddedimage);
				}

				// Change the lastupdated
				if (result)
				{
					result = systemUserDAOHandler.SetField(this.currentDataTable, row, this.FIELD_RATINGLASTUPDATED, lastupdated);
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

		/// <summary>
		/// Removing only sets RATINGISDELETED to true; the row stays in the table. After this,
		/// Find(false) no longer returns it and Find(true) does. The result is false when no row
		/// has this id.
		/// </summary>
		public bool Remove(int id)
		{
			bool result = false;

			DataRow row = Find(id);

			if (row != null)
			{
                easyFabricsSystemUserDAO_Handler systemUserDAOHandler = new easyFabricsSystemUserDAO_Handler();
				result = systemUserDAOHandler.SetField(this.currentDataTable, row, this.FIELD_RATINGISDELETED, true);

                // Free resources.
                systemUserDAOHandler = null;
			}

			return result;
		}

		public bool Remove(DataTable dataTable, string name)
		{
			bool result = false;

			// Set the current dataTable variable.
			this.currentDataTable = dataTable;

			result = Remove(name);

			return result;
		}

		/// <summary>
		/// The row is looked up through Find(string), so an empty name returns false, and an empty
		/// table first loads the module's ratings.
		/// </summary>
		public bool Remove(string name)
		{
			bool result = false;

			DataRow row = Find(name);

			if (row != null)
			{
                easyFabricsSystemUserDAO_Handler systemUserDAOHandler = new easyFabricsSystemUserDAO_Handler();
				result = systemUserDAOHandler.SetField(this.currentDataTable, row, this.FIELD_RATINGISDELETED, true);

                // Free resources.
                systemUserDAOHandler = null;
			}

			return result;
		}

		#endregion

        #region NextID Methods

		/// <summary>
		/// The first call seeds nextID from the highest RATINGID in the working table. Every call
		/// then passes the cached value to UserKeywords.GetNextID and stores the answer, which
		/// becomes the input for the next call. A table loaded or replaced later does not reseed
		/// it, because the value is no longer zero.
		/// </summary>
		public int GetNextID()
		{
			easyFabricsSystemUserDAO_Handler systemUserDAOHandler;

            // For simplicity, we find one "available" id number.
            // We store a pointer to this location.
            // If the user decides to remove one of the lines then
            // add a new one the page, the IDs will not be the same.
            // This case should seldom occur, and in the meantime, this
            // solution is much more efficient and non-destructive.

            if (this.nextID == 0)
            {
                systemUserDAOHandler = new easyFabricsSystemUserDAO_Handler();
                this.nextID = systemUserDAOHandler.GetCurrentHighestID(currentDataTable, FIELD_RATINGID);
                systemUserDAOHandler = null;
            }

            UserKeywords dataAccess = new UserKeywords();
            this.nextID = dataAccess.GetNextID(this.nextID);
            dataAccess = null;

            return this.nextID;
		}
        #endregion
	}
}
