/*
 * Reads and writes inventory project records in the user database through stored procedures run by
 * zalteRexSystemUserDAO_Handler, and keeps a caller's system DataTable in step with them. The Load
 * methods fetch user rows and give them, with the id and deleted-flag column names, to the
 * handler's LoadUserData; the list loaders instead return the fetched table and keep it in
 * currentDataTable. Save walks the changed rows of a system table and sends each one by its
 * RowState to Create, Update or Delete. Create and Update each call Exists, which runs a select,
 * and hand over to the other when the record is or is not already stored. Update uses IsChanged to
 * skip a write when the stored row already matches. GetNextID keeps its last result in a field for
 * the next call.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Controllers.IOFunctions;

namespace QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO
{
	public class UserMyInventoryProjects
	{
		/// <summary>
		/// Set only by LoadByMyInventoryList and LoadByMyInventoryLists, and only when they get a
		/// non-null table; a null result leaves the earlier table in place.
		/// </summary>
		public DataTable currentDataTable;

        /// <summary>
        /// Passed as the table name to every GetUserDataTable call, and set as TableName on the
        /// tables the list loaders return.
        /// </summary>
        public readonly string TABLE_NAME = "MYINVENTORYPROJECT";
        public readonly string PLURAL_TABLE_NAME = "MYINVENTORYPROJECTS";

        public readonly string MYINVENTORYPROJECT_TABLE_NAME = "MYINVENTORYPROJECT";
        public readonly string MYINVENTORYLIST_TABLE_NAME = "MYINVENTORYLIST";

        /// <summary>
        /// Column names read from both the system rows and the user rows by Create, Update and
        /// IsChanged; a row without one of these columns makes the DataRow indexer throw.
        /// </summary>
        public readonly string FIELD_MYINVENTORYPROJECTID = "MYINVENTORYPROJECTID";
        public readonly string FIELD_MYINVENTORYPROJECTPROJECTID = "MYINVENTORYPROJECTPROJECTID";
        public readonly string FIELD_MYINVENTORYPROJECTAMOUNT = "MYINVENTORYPROJECTAMOUNT";
        public readonly string FIELD_MYINVENTORYPROJECTPROJECTSIZEID = "MYINVENTORYPROJECTSIZEID";
        public readonly string FIELD_MYINVENTORYPROJECTRATINGID = "MYINVENTORYPROJECTRATINGID";
        public readonly string FIELD_MYINVENTORYPROJECTDESCRIPTION = "MYINVENTORYPROJECTDESCRIPTION";
        public readonly string FIELD_MYINVENTORYPROJECTMYINVENTORYLISTID = "MYINVENTORYPROJECTMYINVENTORYLISTID";
        public readonly string FIELD_MYINVENTORYPROJECTLASTUPDATED = "MYINVENTORYPROJECTLASTUPDATED";
        public readonly string FIELD_MYINVENTORYPROJECTISDELETED = "MYINVENTORYPROJECTISDELETED";

        /// <summary>
        /// Read only by IsChanged, so both rows it compares must have this column.
        /// </summary>
        public readonly string FIELD_CHANGECODE = "ChangeCode";

        public readonly string FIELD_PROJECTID = "PROJECTID";
        public readonly string FIELD_PROJECTNAME = "PROJECTNAME";

        public readonly string FIELD_PROJECTSIZEID = "PROJECTSIZEID";
        public readonly string FIELD_PROJECTSIZENAME = "PROJECTSIZENAME";

        public readonly string FIELD_RATINGID = "RATINGID";
        public readonly string FIELD_RATINGNAME = "RATINGNAME";

        public readonly string FIELD_MYINVENTORYLISTID = "MYINVENTORYLISTID";
        public readonly string FIELD_MYINVENTORYLISTNAME = "MYINVENTORYLISTNAME";
        
		/// <summary>
		/// Stored procedure names that the handler runs, either to fill a DataTable or through
		/// ExecuteSproc on the user connection string.
		/// </summary>
		public readonly string SP_SELECT = "MYINVENTORYPROJECT_SELECT";
		public readonly string SP_SELECT_ALL = "MYINVENTORYPROJECT_SELECT_ALL";
		public readonly string SP_SELECT_TOP = "MYINVENTORYPROJECT_SELECT_TOP";
		public readonly string SP_SELECT_BYMYINVENTORYLIST = "MYINVENTORYPROJECT_SELECT_BYMYINVENTORYLIST";
		public readonly string SP_SELECT_BYMYINVENTORYLISTS = "MYINVENTORYPROJECT_SELECT_BYMYINVENTORYLISTS";
        public readonly string SP_SELECT_MAXID = "MYINVENTORYPROJECT_SELECT_MAXID";
		public readonly string SP_INSERT = "MYINVENTORYPROJECT_INSERT";
		public readonly string SP_UPDATE = "MYINVENTORYPROJECT_UPDATE";
		public readonly string SP_DELETE = "MYINVENTORYPROJECT_DELETE";
		public readonly string SP_DELETE_BYMYINVENTORYLIST = "MYINVENTORYPROJECT_DELETE_BYMYINVENTORYLIST";

        /// <summary>
        /// Slots in the OleDbParameter arrays. Each call with a single parameter puts it in slot
        /// MYINVENTORYPROJECTID_INDEX, which is 0, whatever that parameter holds.
        /// </summary>
        public readonly int MYINVENTORYPROJECTID_INDEX = 0;
        public readonly int MYINVENTORYPROJECTPROJECTID_INDEX = 1;
        public readonly int MYINVENTORYPROJECTAMOUNT_INDEX = 2;
        public readonly int MYINVENTORYPROJECTPROJECTSIZEID_INDEX = 3;
        public readonly int MYINVENTORYPROJECTRATINGID_INDEX = 4;
        public readonly int MYINVENTORYPROJECTMYINVENTORYLISTID_INDEX = 5;
        public readonly int MYINVENTORYPROJECTDESCRIPTION_INDEX = 6;
        public readonly int MYINVENTORYPROJECTLASTUPDATED_INDEX = 7;
        public readonly int MYINVENTORYPROJECTISDELETED_INDEX = 8;
        public readonly int MYINVENTORYPROJECTCHANGECODE_INDEX = 9;
        
		public readonly string MYINVENTORYPROJECTID_PARAMETERNAME = "@MyInventoryProjectID";
		public readonly string MYINVENTORYPROJECTPROJECTID_PARAMETERNAME = "@MyInventoryProjectProjectID";
		public readonly string MYINVENTORYPROJECTAMOUNT_PARAMETERNAME = "@MyInventoryProjectAmount";
        public readonly string MYINVENTORYPROJECTPROJECTSIZEID_PARAMETERNAME = "@MyInventoryProjectProjectSizeID";
        public readonly string MYINVENTORYPROJECTRATINGID_PARAMETERNAME = "@MyInventoryProjectRatingID";
		public readonly string MYINVENTORYPROJECTDESCRIPTION_PARAMETERNAME = "@MyInventoryProjectDescription";
		public readonly string MYINVENTORYPROJECTMYINVENTORYLISTID_PARAMETERNAME = "@MyInventoryProjectMyInventoryListID";
		public readonly string MYINVENTORYPROJECTMYINVENTORYLISTIDS_PARAMETERNAME = "@MyInventoryProjectMyInventoryListIDS";
		public readonly string MYINVENTORYPROJECTLASTUPDATED_PARAMETERNAME = "@MyInventoryProjectLastUpdated";
		public readonly string MYINVENTORYPROJECTISDELETED_PARAMETERNAME = "@MyInventoryProjectIsDeleted";
		public readonly string MYINVENTORYPROJECTCHANGECODE_PARAMETERNAME = "@MyInventoryProjectChangeCode";

		public readonly string CATEGORYITEMID_PARAMETERNAME = "@CategoryItemID";
		public readonly string NUMBEROFROWS_PARAMETERNAME = "@NumberOfRows";

        /// <summary>
        /// Starts at 0; GetNextID hands the stored value to the handler and stores what comes back,
        /// so each call builds on the one before.
        /// </summary>
        private int nextID = 0;

        #region "Initializing"
        /// <summary>
        /// Does nothing; every field gets its value where it is declared.
        /// </summary>
        public UserMyInventoryProjects()
        {
        }
        #endregion

        #region "Load"
        /// <summary>
        /// Fetches all user rows with SP_SELECT_ALL and merges them into the system table by id and
        /// deleted flag. When the system table has no id column it comes back unchanged, though the
        /// select has still run; a null table throws when Columns is read.
        /// </summary>
        public DataTable Load(DataTable systemDataTable)
		{
            zalteRexSystemUserDAO_Handler userData = new zalteRexSystemUserDAO_Handler();
            DataTable userDataTable = userData.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

			if (systemDataTable.Columns.Contains(FIELD_MYINVENTORYPROJECTID))
			{
				systemDataTable = userData.LoadUserData(systemDataTable, userDataTable, FIELD_MYINVENTORYPROJECTID, FIELD_MYINVENTORYPROJECTISDELETED);
			}

            userData = null;
            userDataTable = null;

            return systemDataTable;
		}

		/// <summary>
		/// Fetches the one stored record for id and passes id to the LoadUserData overload that
		/// takes it. Unlike the overload above, this one does not first check that the system table
		/// has an id column.
		/// </summary>
		public DataTable Load(DataTable systemDataTable, int id)
		{
            zalteRexSystemUserDAO_Handler userData = new zalteRexSystemUserDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter idParameter = new OleDbParameter(MYINVENTORYPROJECTID_PARAMETERNAME, id);
            parameters[MYINVENTORYPROJECTID_INDEX] = idParameter;

            DataTable userDataTable = userData.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);

			systemDataTable = userData.LoadUserData(systemDataTable, userDataTable, FIELD_MYINVENTORYPROJECTID, FIELD_MYINVENTORYPROJECTISDELETED, id);

            userData = null;
            userDataTable = null;

            return systemDataTable;
		}

		/// <summary>
		/// Sends numberOfRows as the only parameter; which rows the procedure counts as the top
		/// ones is decided in the database.
		/// </summary>
		public DataTable LoadTop(DataTable systemDataTable, int numberOfRows)
		{
            zalteRexSystemUserDAO_Handler userData = new zalteRexSystemUserDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter countParameter = new OleDbParameter(NUMBEROFROWS_PARAMETERNAME, numberOfRows);
            parameters[MYINVENTORYPROJECTID_INDEX] = countParameter;

            DataTable userDataTable = userData.GetUserDataTable(SP_SELECT_TOP, parameters, TABLE_NAME);

			systemDataTable = userData.LoadUserData(systemDataTable, userDataTable, FIELD_MYINVENTORYPROJECTID, FIELD_MYINVENTORYPROJECTISDELETED);

            userData = null;
            userDataTable = null;

            return systemDataTable;
		}

        /// <summary>
        /// Returns the user rows for one list as they are, without merging them into a system
        /// table. The table is renamed to TABLE_NAME and kept in currentDataTable; a null result is
        /// returned as null.
        /// </summary>
        public DataTable LoadByMyInventoryList(int inventoryListID)
        {
            zalteRexSystemUserDAO_Handler userData = new zalteRexSystemUserDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter idParameter = new OleDbParameter(MYINVENTORYPROJECTMYINVENTORYLISTID_PARAMETERNAME, inventoryListID);
            parameters[MYINVENTORYPROJECTID_INDEX] = idParameter;

            DataTable userDataTable = userData.GetUserDataTable(SP_SELECT_BYMYINVENTORYLIST, parameters, TABLE_NAME);

            if (userDataTable != null)
            {
                userDataTable.TableName = TABLE_NAME;
                currentDataTable = userDataTable;
                // Marks every row Unchanged, so RowState afterwards shows only edits made after
                // the load.
                currentDataTable.AcceptChanges();
            }

            userData = null;

            return userDataTable;
        }

		/// <summary>
		/// Same as LoadByMyInventoryList, but one string parameter carries several list ids; how
		/// that text is split up is left to the procedure.
		/// </summary>
		public DataTable LoadByMyInventoryLists(string inventoryListIDs)
        {
            zalteRexSystemUserDAO_Handler userData = new zalteRexSystemUserDAO_Handler();

			OleDbParameter[] parameters = new OleDbParameter[1];
			OleDbParameter idParameter = new OleDbParameter(MYINVENTORYPROJECTMYINVENTORYLISTIDS_PARAMETERNAME, inventoryListIDs);
			parameters[MYINVENTORYPROJECTID_INDEX] = idParameter;

            DataTable userDataTable = userData.GetUserDataTable(SP_SELECT_BYMYINVENTORYLISTS, parameters, TABLE_NAME);

			if (userDataTable != null)
			{
                userDataTable.TableName = TABLE_NAME;
                currentDataTable = userDataTable;
                currentDataTable.AcceptChanges();
			}

            userData = null;

            return userDataTable;
		}
		#endregion

		#region "Save"
        /// <summary>
        /// Writes every row of the system table whose state is not Unchanged, stopping at the first
        /// one that fails. Each row written is accepted; the row that failed and the rows after it
        /// keep their changes for a later Save. If no row had a change, the result is true. A null
        /// table gives false.
        /// </summary>
        public bool Save(DataTable systemDataTable)
		{
            bool saved = false;
            bool hasChange = false;
            zalteRexSystemUserDAO_Handler userData = new zalteRexSystemUserDAO_Handler();
            // All stored rows are fetched once and the same table is passed to every SaveData
            // call, where Update looks up the stored copy of each row.
            DataTable userDataTable = userData.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            if (systemDataTable != null)
			{
				// The rows are read into an array first, as accepting a Deleted row removes it from
				// the table.
				foreach (DataRow systemDataRow in systemDataTable.Select("", "", DataViewRowState.CurrentRows | DataViewRowState.Deleted))
                {
                    if (systemDataRow.RowState != DataRowState.Unchanged)
                    {
                        hasChange = true;
                        // For example, with rows Added, Unchanged and Modified in that order, the
                        // first and third are written and accepted; if the first fails the loop
                        // stops and the third keeps its state.
                        saved = SaveData(userDataTable, systemDataRow);
                        if (saved == false) break;
                        systemDataRow.AcceptChanges();
                    }
				}
                if (hasChange == false)
                {
                    saved = true;
                }
			}

            userData = null;
            userDataTable = null;

			return saved;
		}

		/// <summary>
		/// Writes at most one row: the first system row whose id equals id. It gives false when the
		/// table has no id column, no row matches, or the row is Unchanged, unlike Save(DataTable),
		/// which gives true when nothing changed. The row is not accepted here, so it keeps its
		/// RowState.
		/// </summary>
		public bool Save(DataTable systemDataTable, int id)
		{
            bool saved = false;
            zalteRexSystemUserDAO_Handler userData = new zalteRexSystemUserDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter idParameter = new OleDbParameter(MYINVENTORYPROJECTID_PARAMETERNAME, id);
            parameters[MYINVENTORYPROJECTID_INDEX] = idParameter;

            // Only the record for this id is fetched; that is all Update needs to find the stored
            // copy.
            DataTable userDataTable = userData.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);

            if (systemDataTable.Columns.Contains(FIELD_MYINVENTORYPROJECTID))
			{
				// The filter is built by joining the integer into the text, so id 42 gives the
				// expression MYINVENTORYPROJECTID = 42.
				DataRow[] systemDataRows = systemDataTable.Select(FIELD_MYINVENTORYPROJECTID + " = " + id);
                if (systemDataRows != null)
				{
					if (systemDataRows.Length > 0)
					{
						if (systemDataRows[0].RowState != DataRowState.Unchanged)
						{
							saved = SaveData(userDataTable, systemDataRows[0]);
						}
					}
				}
			}

            userData = null;
            userDataTable = null;

            return saved;
		}

		/// <summary>
		/// Chooses the write by RowState; a row that is Unchanged or Detached falls through the
		/// switch and gives false.
		/// </summary>
		private bool SaveData(DataTable userDataTable, DataRow systemDataRow)
		{
			bool saved = false;

			switch (systemDataRow.RowState)
			{
				case DataRowState.Added:
					saved = Create(userDataTable, systemDataRow);
					break;
				case DataRowState.Modified:
					saved = Update(userDataTable, systemDataRow);
					break;
				case DataRowState.Deleted:
					saved = Delete(userDataTable, systemDataRow);
					break;
			}

			return saved;
		}

		/// <summary>
		/// Passes the upper-cased name of ChangeCode.ADD on with the row.
		/// </summary>
		private bool Create(DataTable userDataTable, DataRow systemDataRow)
		{
			bool saved = false;
            string currentChangeCodeText = Enum.GetName(typeof(zalteRexSystemUserDAO_Handler.ChangeCode), zalteRexSystemUserDAO_Handler.ChangeCode.ADD).ToString().ToUpper();

			saved = Create(userDataTable, systemDataRow, currentChangeCodeText);

			return saved;
		}

		/// <summary>
		/// The id is read as text and converted, so an empty or null id makes Convert.ToInt32
		/// throw. If a record with this id is already stored, the row goes to Update instead of
		/// being inserted.
		/// </summary>
		private bool Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
		{
			bool saved = false;
			int id = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYPROJECTID].ToString());
            zalteRexSystemUserDAO_Handler userData = new zalteRexSystemUserDAO_Handler();
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

			if (Exists(id) == true)
			{
				saved = Update(userDataTable, systemDataRow, currentChangeCodeText);
			}
			else
			{
				// Seven parameters: id, project, amount, size, rating, list and description.
				OleDbParameter[] parameters = new OleDbParameter[7];
				OleDbParameter parameter = new OleDbParameter(MYINVENTORYPROJECTID_PARAMETERNAME, systemDataRow[FIELD_MYINVENTORYPROJECTID]);
				parameters[MYINVENTORYPROJECTID_INDEX] = parameter;
				int projectID = 0;
				// Each numeric column is checked with the handler's isNumber first; when it
				// rejects the text, 0 is sent. For example, a project id of "abc" is sent as 0 and
				// a blank amount as 0.
				if (userData.isNumber(systemDataRow[FIELD_MYINVENTORYPROJECTPROJECTID].ToString()) == true)
				{
					projectID = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYPROJECTPROJECTID].ToString());
				}
				parameter = new OleDbParameter(MYINVENTORYPROJECTPROJECTID_PARAMETERNAME, projectID);
				parameter.OleDbType = OleDbType.Integer;
				parameters[MYINVENTORYPROJECTPROJECTID_INDEX] = parameter;
				decimal amount = 0;
				if (userData.isNumber(systemDataRow[FIELD_MYINVENTORYPROJECTAMOUNT].ToString()) == true)
				{
					amount = Convert.ToDecimal(systemDataRow[FIELD_MYINVENTORYPROJECTAMOUNT].ToString());
				}
				parameter = new OleDbParameter(MYINVENTORYPROJECTAMOUNT_PARAMETERNAME, amount);
				parameter.OleDbType = OleDbType.Decimal;
				parameters[MYINVENTORYPROJECTAMOUNT_INDEX] = parameter;
                int projectSizeID = 0;
				if (userData.isNumber(systemDataRow[FIELD_MYINVENTORYPROJECTPROJECTSIZEID].ToString()) == true)
				{
					projectSizeID = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYPROJECTPROJECTSIZEID].ToString());
				}
				parameter = new OleDbParameter(MYINVENTORYPROJECTPROJECTSIZEID_PARAMETERNAME, projectSizeID);
				parameter.OleDbType = OleDbType.Integer;
				parameters[MYINVENTORYPROJECTPROJECTSIZEID_INDEX] = parameter;
                int ratingID = 0;
				if (userData.isNumber(systemDataRow[FIELD_MYINVENTORYPROJECTRATINGID].ToString()) == true)
				{
					ratingID = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYPROJECTRATINGID].ToString());
				}
				parameter = new OleDbParameter(MYINVENTORYPROJECTRATINGID_PARAMETERNAME, ratingID);
				parameter.OleDbType = OleDbType.Integer;
				parameters[MYINVENTORYPROJECTRATINGID_INDEX] = parameter;
				int myInventoryListID = 0;
				if (userData.isNumber(systemDataRow[FIELD_MYINVENTORYPROJECTMYINVENTORYLISTID].ToString()) == true)
				{
					myInventoryListID = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYPROJECTMYINVENTORYLISTID].ToString());
				}
				parameter = new OleDbParameter(MYINVENTORYPROJECTMYINVENTORYLISTID_PARAMETERNAME, myInventoryListID);
				parameter.OleDbType = OleDbType.Integer;
				parameters[MYINVENTORYPROJECTMYINVENTORYLISTID_INDEX] = parameter;
				// The description goes through FormatStringForSave; no OleDbType is set, so its
				// type is taken from the string value.
				parameter = new OleDbParameter(MYINVENTORYPROJECTDESCRIPTION_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_MYINVENTORYPROJECTDESCRIPTION].ToString()));
				parameters[MYINVENTORYPROJECTDESCRIPTION_INDEX] = parameter;

				// The result is whatever ExecuteSproc reports for the insert on the user
				// connection string.
				saved = userData.ExecuteSproc(SP_INSERT, parameters, userData.UserConnectionString);
			}

            userData = null;
            commonFormatFunctions = null;

            return saved;
		}

		/// <summary>
		/// Passes the upper-cased name of ChangeCode.CHANGE on with the row.
		/// </summary>
		private bool Update(DataTable userDataTable, DataRow systemDataRow)
		{
			bool saved = false;
            string currentChangeCodeText = Enum.GetName(typeof(zalteRexSystemUserDAO_Handler.ChangeCode), zalteRexSystemUserDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();

			saved = Update(userDataTable, systemDataRow, currentChangeCodeText);

			return saved;
		}

		/// <summary>
		/// If no record with this id is stored, the row goes to Create, which runs Exists again and
		/// then inserts. Otherwise the row is compared with its stored copy before anything is
		/// sent.
		/// </summary>
		private bool Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
		{
			bool saved = false;
			int id = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYPROJECTID].ToString());
            zalteRexSystemUserDAO_Handler userData = new zalteRexSystemUserDAO_Handler();
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
			CommonConvertFunctions commonConvertFunctions = new CommonConvertFunctions();

			if (Exists(id) == false)
			{
				saved = Create(userDataTable, systemDataRow, currentChangeCodeText);
			}
			else
			{
				// The stored copy is looked up in the table the caller fetched; if it is not
				// there, the row is treated as changed and written.
				DataRow userDataRow = Find(userDataTable, id);
				bool isChanged = false;
				if (userDataRow != null)
				{
					isChanged = IsChanged(userDataRow, systemDataRow);
				}
				else
				{
					isChanged = true;
				}
				// When the stored row matches the system row, there is nothing to write: no call is
				// made and the row counts as saved.
				saved = !isChanged;
				if (isChanged == true)
				{
					OleDbParameter[] parameters = new OleDbParameter[8];
					OleDbParameter parameter = new OleDbParameter(MYINVENTORYPROJECTID_PARAMETERNAME, systemDataRow[FIELD_MYINVENTORYPROJECTID]);
					parameters[MYINVENTORYPROJECTLASTUPDATED_INDEX] = parameter;
					int projectID = 0;
					if (userData.isNumber(systemDataRow[FIELD_MYINVENTORYPROJECTPROJECTID].ToString()) == true)
					{
						projectID = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYPROJECTPROJECTID].ToString());
					}
					parameter = new OleDbParameter(MYINVENTORYPROJECTPROJECTID_PARAMETERNAME, projectID);
					parameter.OleDbType = OleDbType.Integer;
					parameters[MYINVENTORYPROJECTID_INDEX] = parameter;
					decimal amount = 0;
					if (userData.isNumber(systemDataRow[FIELD_MYINVENTORYPROJECTAMOUNT].ToString()) == true)
					{
						amount = Convert.ToDecimal(systemDataRow[FIELD_MYINVENTORYPROJECTAMOUNT].ToString());
					}
					parameter = new OleDbParameter(MYINVENTORYPROJECTAMOUNT_PARAMETERNAME, amount);
					parameter.OleDbType = OleDbType.Decimal;
					parameters[MYINVENTORYPROJECTPROJECTID_INDEX] = parameter;
                    int projectSizeID = 0;
					if (userData.isNumber(systemDataRow[FIELD_MYINVENTORYPROJECTPROJECTSIZEID].ToString()) == true)
					{
						projectSizeID = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYPROJECTPROJECTSIZEID].ToString());
					}
					parameter = new OleDbParameter(MYINVENTORYPROJECTPROJECTSIZEID_PARAMETERNAME, projectSizeID);
					parameter.OleDbType = OleDbType.Integer;
					parameters[MYINVENTORYPROJECTAMOUNT_INDEX] = parameter;
                    int ratingID = 0;
					if (userData.isNumber(systemDataRow[FIELD_MYINVENTORYPROJECTRATINGID].ToString()) == true)
					{
						ratingID = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYPROJECTRATINGID].ToString());
					}
					parameter = new OleDbParameter(MYINVENTORYPROJECTRATINGID_PARAMETERNAME, ratingID);
					parameter.OleDbType = OleDbType.Integer;
                    parameters[MYINVENTORYPROJECTPROJECTSIZEID_INDEX] = parameter;
					int myInventoryListID = 0;
					if (userData.isNumber(systemDataRow[FIELD_MYINVENTORYPROJECTMYINVENTORYLISTID].ToString()) == true)
					{
						myInventoryListID = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYPROJECTMYINVENTORYLISTID].ToString());
					}
					parameter = new OleDbParameter(MYINVENTORYPROJECTMYINVENTORYLISTID_PARAMETERNAME, myInventoryListID);
					parameter.OleDbType = OleDbType.Integer;
					parameters[MYINVENTORYPROJECTRATINGID_INDEX] = parameter;
					parameter = new OleDbParameter(MYINVENTORYPROJECTDESCRIPTION_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_MYINVENTORYPROJECTDESCRIPTION].ToString()));
					parameters[MYINVENTORYPROJECTMYINVENTORYLISTID_INDEX] = parameter;
					// The deleted flag is read as text, turned into a boolean and then into an
					// integer by the helper classes; Create sends no value for this column.
					parameter = new OleDbParameter(MYINVENTORYPROJECTISDELETED_PARAMETERNAME, userData.ConvertBooleanToInt(commonConvertFunctions.ConvertStringToBoolean(systemDataRow[FIELD_MYINVENTORYPROJECTISDELETED].ToString())));
					parameters[MYINVENTORYPROJECTDESCRIPTION_INDEX] = parameter;

					// The write result replaces the true that an unchanged row would have given.
					saved = userData.ExecuteSproc(SP_UPDATE, parameters, userData.UserConnectionString);
				}
			}

            userData = null;
            commonFormatFunctions = null;
			commonConvertFunctions = null;

			return saved;
		}

		private bool Delete(DataTable userDataTable, DataRow systemDataRow)
		{
			bool saved = false;
            zalteRexSystemUserDAO_Handler userData = new zalteRexSystemUserDAO_Handler();

            string currentChangeCodeText = Enum.GetName(typeof(zalteRexSystemUserDAO_Handler.ChangeCode), zalteRexSystemUserDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();
			// A deleted row gives its values only as they were before the delete.
			int id = Convert.ToInt32(systemDataRow[FIELD_MYINVENTORYPROJECTID, DataRowVersion.Original].ToString());

			// The row is brought back to its original values and flagged before Create, which
			// reads the row's columns, and is deleted again after it.
			systemDataRow.RejectChanges();
			systemDataRow[FIELD_MYINVENTORYPROJECTISDELETED] = true;

			// A record that was never stored is first inserted with its deleted flag set.
			if (Exists(id) == false)
			{
				saved = Create(userDataTable, systemDataRow, currentChangeCodeText);
			}
			// Deleting again returns the row to the Deleted state, so the AcceptChanges that Save
			// calls after a successful write removes it from the table.
			systemDataRow.Delete();

            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter idParameter = new OleDbParameter(MYINVENTORYPROJECTID_PARAMETERNAME, id);
            parameters[MYINVENTORYPROJECTID_INDEX] = idParameter;

		    // The delete procedure runs for the id whether or not Create ran, and its result is
		    // what Delete returns.
		    saved = userData.ExecuteSproc(SP_DELETE, parameters, userData.UserConnectionString);

            return saved;
		}

        /// <summary>
        /// Checks first, with a select, whether the list has any stored projects; with none it
        /// gives true and calls no procedure. Otherwise one procedure call removes every row of the
        /// list. No DataTable in memory, currentDataTable included, is touched.
        /// </summary>
        public bool DeleteByMyInventoryList(int inventoryListID)
        {
            bool saved = false;
            zalteRexSystemUserDAO_Handler userData = new zalteRexSystemUserDAO_Handler();

            DataRow[] myInventoryProjectRows = FindByMyInventoryList(inventoryListID);
            if (myInventoryProjectRows.Length == 0)
            {
                saved = true;
            }
            else
            {
                OleDbParameter[] parameters = new OleDbParameter[1];
                OleDbParameter idParameter = new OleDbParameter(MYINVENTORYPROJECTMYINVENTORYLISTID_PARAMETERNAME, inventoryListID);
                parameters[MYINVENTORYPROJECTID_INDEX] = idParameter;

                saved = userData.ExecuteSproc(SP_DELETE_BYMYINVENTORYLIST, parameters, userData.UserConnectionString);
            }

            userData = null;

            return saved;
        }
        #endregion

        #region "Find"
        /// <summary>
        /// Runs SP_SELECT for the id, then filters the result on the id column again, so only rows
        /// whose id equals id are returned; none gives an empty array.
        /// </summary>
        public DataRow[] Find(int id)
        {
            zalteRexSystemUserDAO_Handler userData = new zalteRexSystemUserDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter idParameter = new OleDbParameter(MYINVENTORYPROJECTID_PARAMETERNAME, id);
            parameters[MYINVENTORYPROJECTID_INDEX] = idParameter;

            DataTable userDataTable = userData.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);

            DataRow[] userDataRows = userDataTable.Select(FIELD_MYINVENTORYPROJECTID + " = " + id);

            userData = null;
            userDataTable = null;

            return userDataRows;
        }

        /// <summary>
        /// Searches a table already in memory, with no database call; gives the first row whose id
        /// matches, or null when none does.
        /// </summary>
        public DataRow Find(DataTable userDataTable, int id)
		{
			DataRow userDataRow = null;

            DataRow[] userDataRows = userDataTable.Select(FIELD_MYINVENTORYPROJECTID + " = " + id);
			if (userDataRows != null)
			{
				if (userDataRows.Length > 0)
				{
					userDataRow = userDataRows[0];
				}
			}

			return userDataRow;
		}

        /// <summary>
        /// Runs the select for one list, then keeps only rows whose list id column equals the given
        /// id.
        /// </summary>
        public DataRow[] FindByMyInventoryList(int inventorylistid)
        {
            zalteRexSystemUserDAO_Handler userData = new zalteRexSystemUserDAO_Handler();

            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter idParameter = new OleDbParameter(MYINVENTORYPROJECTMYINVENTORYLISTID_PARAMETERNAME, inventorylistid);
            parameters[MYINVENTORYPROJECTID_INDEX] = idParameter;

            DataTable userDataTable = userData.GetUserDataTable(SP_SELECT_BYMYINVENTORYLIST, parameters, TABLE_NAME);

            DataRow[] userDataRows = userDataTable.Select(FIELD_MYINVENTORYPROJECTMYINVENTORYLISTID + " = " + inventorylistid);

            userData = null;
            userDataTable = null;

            return userDataRows;
        }

		/// <summary>
		/// Each call runs a database select through Find, so Create and Update each cost at least
		/// one extra query.
		/// </summary>
		public bool Exists(int id)
		{
			bool exists = false;

            DataRow[] test = Find(id);

            if (test.Length > 0)
			{
				exists = true;
			}

			return exists;
		}
		#endregion

		#region "Validate"
		/// <summary>
		/// Compares nine columns as text and gives true on the first difference, so values equal in
		/// number but written differently, such as "5" and "5.00", count as a change. A difference
		/// in LastUpdated or ChangeCode alone is enough. When either row is null it gives false;
		/// Update handles a missing stored row itself.
		/// </summary>
		public bool IsChanged(DataRow userDataRow, DataRow systemDataRow)
		{
			bool isChanged = false;

			if (userDataRow != null && systemDataRow != null)
			{
				if (userDataRow[FIELD_MYINVENTORYPROJECTID].ToString() != systemDataRow[FIELD_MYINVENTORYPROJECTID].ToString() ||
					userDataRow[FIELD_MYINVENTORYPROJECTPROJECTID].ToString() != systemDataRow[FIELD_MYINVENTORYPROJECTPROJECTID].ToString() ||
                    userDataRow[FIELD_MYINVENTORYPROJECTAMOUNT].ToString() != systemDataRow[FIELD_MYINVENTORYPROJECTAMOUNT].ToString() ||
					userDataRow[FIELD_MYINVENTORYPROJECTPROJECTSIZEID].ToString() != systemDataRow[FIELD_MYINVENTORYPROJECTPROJECTSIZEID].ToString() ||
					userDataRow[FIELD_MYINVENTORYPROJECTRATINGID].ToString() != systemDataRow[FIELD_MYINVENTORYPROJECTRATINGID].ToString() ||
					userDataRow[FIELD_MYINVENTORYPROJECTDESCRIPTION].ToString() != systemDataRow[FIELD_MYINVENTORYPROJECTDESCRIPTION].ToString() ||
					userDataRow[FIELD_MYINVENTORYPROJECTLASTUPDATED].ToString() != systemDataRow[FIELD_MYINVENTORYPROJECTLASTUPDATED].ToString() ||
					userDataRow[FIELD_MYINVENTORYPROJECTISDELETED].ToString() != systemDataRow[FIELD_MYINVENTORYPROJECTISDELETED].ToString() ||
					userDataRow[FIELD_CHANGECODE].ToString() != systemDataRow[FIELD_CHANGECODE].ToString())
				{
					isChanged = true;
				}
			}

			return isChanged;
		}
		#endregion

		#region "Auto ID"
		/// <summary>
		/// Hands the kept nextID, the max-id procedure, the table and the id column to the handler,
		/// and keeps what it returns as the next starting point.
		/// </summary>
		public int GetNextID()
        {
            zalteRexSystemUserDAO_Handler userData = new zalteRexSystemUserDAO_Handler();

            nextID = userData.GetNextID(nextID, SP_SELECT_MAXID, TABLE_NAME, FIELD_MYINVENTORYPROJECTID);

            userData = null;

            return nextID;
        }

        /// <summary>
        /// Puts nextid in the field before delegating, so the caller's value replaces whatever an
        /// earlier call kept.
        /// </summary>
        public int GetNextID(int nextid)
        {
            this.nextID = nextid;
            nextID = GetNextID();

            return nextID;
        }
        #endregion
    }
}
