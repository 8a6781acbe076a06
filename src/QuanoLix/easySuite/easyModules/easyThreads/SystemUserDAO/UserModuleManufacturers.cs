using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
 
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
	/// <summary>
	/// Summary description for System and User Module Manufacturers.
	/// </summary>
	public class UserModuleManufacturers
	{
		/// <summary>
		/// Set by nothing in this class; every load method returns the merged system table instead
		/// of storing it here.
		/// </summary>
		public System.Data.DataTable    currentDataTable;

        public readonly string   TABLE_NAME                                            = "MODULEMANUFACTURER";
        public readonly string   PLURAL_TABLE_NAME                                     = "MODULEMANUFACTURERS";
        public readonly string   MANUFACTURER_TABLE_NAME                               = "MANUFACTURER";
        public readonly string   MODULE_TABLE_NAME                                     = "MODULE";
        
        public readonly string   FIELD_MODULEMANUFACTURERID                            = "MODULEMANUFACTURERID";
        public readonly string   FIELD_MODULEMANUFACTURERMANUFACTURERID               = "MODULEMANUFACTURERMANUFACTURERID";
        public readonly string   FIELD_MODULEMANUFACTURERMANUFACTURERNAME             = "MODULEMANUFACTURERMANUFACTURERNAME";
        public readonly string   FIELD_MODULEMANUFACTURERMODULEID                      = "MODULEMANUFACTURERMODULEID";
        public readonly string   FIELD_MODULEMANUFACTURERMODULENAME                    = "MODULEMANUFACTURERMODULENAME";
        public readonly string   FIELD_MODULEMANUFACTURERLASTUPDATED                   = "MODULEMANUFACTURERLASTUPDATED";
        public readonly string   FIELD_MODULEMANUFACTURERISDELETED                     = "MODULEMANUFACTURERISDELETED";

		public readonly string   FIELD_CHANGECODE									   = "CHANGECODE";
        
        public readonly string   FIELD_MANUFACTURERID                                  = "MANUFACTURERID";
        public readonly string   FIELD_MANUFACTURERNAME                                = "MANUFACTURERNAME";
        public readonly string   FIELD_MODULEID                                        = "MODULEID";
        
        public readonly string   SP_SELECT                                             = "MODULEMANUFACTURER_SELECT";
        public readonly string   SP_SELECT_ALL                                         = "MODULEMANUFACTURER_SELECT_ALL";
        public readonly string   SP_SELECT_BYMODULE                                    = "MODULEMANUFACTURER_SELECT_BYMODULE";
        public readonly string   SP_SELECT_MAXID                                       = "MODULEMANUFACTURER_SELECT_MAXID";
        public readonly string   SP_INSERT                                             = "MODULEMANUFACTURER_INSERT";
        public readonly string   SP_UPDATE                                             = "MODULEMANUFACTURER_UPDATE";
        public readonly string   SP_DELETE                                             = "MODULEMANUFACTURER_DELETE";
        
        /// <summary>
        /// Positions of each value in the OleDb parameter arrays. Stored procedure parameters bind
        /// by position, so a slot must match where the procedure expects that value.
        /// </summary>
        public readonly int   MODULEMANUFACTURERID_INDEX                               = 0;
        public readonly int   MODULEMANUFACTURERMODULEID_INDEX                         = 1;
        public readonly int   MODULEMANUFACTURERMANUFACTURERID_INDEX                   = 2;
        public readonly int   MODULEMANUFACTURERLASTUPDATED_INDEX                      = 3;
        public readonly int   MODULEMANUFACTURERISDELETED_INDEX                        = 4;
        public readonly int   MODULEMANUFACTURERCHANGECODE_INDEX                       = 5;
        
        public readonly string  MODULEMANUFACTURERID_PARAMETERNAME                     = "@ModuleManufacturerID";
        public readonly string  MODULEMANUFACTURERMODULEID_PARAMETERNAME               = "@ModuleManufacturerModuleID";
        public readonly string  MODULEMANUFACTURERMANUFACTURERID_PARAMETERNAME         = "@ModuleManufacturerManufacturerID";
        public readonly string  MODULEMANUFACTURERLASTUPDATED_PARAMETERNAME            = "@ModuleManufacturerLastUpdated";
        public readonly string  MODULEMANUFACTURERISDELETED_PARAMETERNAME              = "@ModuleManufacturerIsDeleted";
        public readonly string  MODULEMANUFACTURERCHANGECODE_PARAMETERNAME             = "@ModuleManufacturerChangeCode";
        
        public readonly string  MANUFACTURERNAME_PARAMETERNAME                         = "@ManufacturerName";
        
        /// <summary>
        /// Kept between calls and handed back to the handler by GetNextID, so the last id given out
        /// is the starting point for the next request.
        /// </summary>
        private int	  nextID = 0;

		public UserModuleManufacturers()
		{
		}
        
        
#region ***** DATA LOADING *****
        /// <summary>
        /// Load all rows of the UserDataTable from the corresponding SystemDataTable. New rows will be added,
        /// rows marked deleted on the SystemDataTable will be either removed completely from the UserDataTable
        /// if they have not been implemented in the User database, or otherwise only marked deleted.
        /// </summary>
        /// <param name="systemDataTable" type="DataTable">The system datatable containing the complete data set of
		/// of all system and all user instances of data.</param>
        /// <returns>The UserDataTable containing all data from the User database and all non deleted data from
        /// the SystemDataTable.</returns>
        public System.Data.DataTable Load(System.Data.DataTable systemDataTable)
        {
            // The user rows are read first so the handler can merge them into the system table.
            // Deleted system rows are dropped or only flagged depending on whether the user
            // database already holds them.
            easyThreadsSystemUserDAO_Handler    userDAOHandler  = new easyThreadsSystemUserDAO_Handler();
            
            // A null parameter array runs the select-all procedure with no arguments.
            System.Data.DataTable userDataTable = userDAOHandler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            systemDataTable = userDAOHandler.LoadUserData(systemDataTable, userDataTable,
                                                FIELD_MODULEMANUFACTURERID,
                                                FIELD_MODULEMANUFACTURERISDELETED);

            userDAOHandler   = null;
            userDataTable    = null;
            
            return systemDataTable;
        }
        

        /// <summary>
        /// Load all rows of the SystemDataTable into the UserDataTable using the specified id.
        /// New rows will be added,
        /// rows marked deleted on the SystemDataTable will be either removed completely from the UserDataTable
        /// if they have not been implemented in the User database, or otherwise only marked deleted.
        /// </summary>
        /// <param name="systemDataTable">The system datatable containing the complete data set of
        /// of all system and all user instances of data.</param> 
        /// <param name="id">The ID of the row to add to the UserDataTable.</param>
        /// <returns>The UserDataTable containing all data from the User database and all non deleted data from
        /// the SystemDataTable.</returns>
        public System.Data.DataTable Load(System.Data.DataTable systemDataTable, int id)
        {
            easyThreadsSystemUserDAO_Handler    userDAOHandler  = new easyThreadsSystemUserDAO_Handler();

            OleDbParameter[] parameter = new System.Data.OleDb.OleDbParameter[1];
			// The id filter goes in slot 0, the only slot of this one-element array.
			parameter[MODULEMANUFACTURERID_INDEX] =  new System.Data.OleDb.OleDbParameter(MODULEMANUFACTURERID_PARAMETERNAME, id);
            
            System.Data.DataTable userDataTable = userDAOHandler.GetUserDataTable(SP_SELECT, parameter, TABLE_NAME);

			// The id is passed on so the handler merges only that record and leaves the other
			// system rows alone.
			systemDataTable = userDAOHandler.LoadUserData(systemDataTable, userDataTable, 
                                                                FIELD_MODULEMANUFACTURERID,
                                                                FIELD_MODULEMANUFACTURERISDELETED,
                                                                id);

			userDAOHandler       = null;
            userDataTable        = null;
			
			return systemDataTable;
        }
		/// <summary>
        /// Load all rows of the SystemDataTable into the UserDataTable using the specified id.
        /// New rows will be added,
        /// rows marked deleted on the SystemDataTable will be either removed completely from the UserDataTable
        /// if they have not been implemented in the User database, or otherwise only marked deleted.
        /// </summary>
        /// <param name="systemDataTable">The system datatable containing the complete data set of
        /// of all system and all user instances of data.</param> 
        /// <param name="manufacturerName">The manufacturer name of the row to add to the UserDataTable.</param>
        /// <returns>The UserDataTable containing all data from the User database and all non deleted data from
        /// the SystemDataTable.</returns>
        public System.Data.DataTable Load(System.Data.DataTable systemDataTable, string manufacturerName)
        {
            easyThreadsSystemUserDAO_Handler    userDAOHandler  = new easyThreadsSystemUserDAO_Handler();

            OleDbParameter[] parameter = new System.Data.OleDb.OleDbParameter[1];
			// Slot 0 is reused for the manufacturer name. Only the index is shared with the id
			// constant, not the meaning.
			parameter[MODULEMANUFACTURERID_INDEX] =  new System.Data.OleDb.OleDbParameter(MANUFACTURERNAME_PARAMETERNAME, manufacturerName);
			
            System.Data.DataTable userDataTable = userDAOHandler.GetUserDataTable(SP_SELECT, parameter, TABLE_NAME);

			// The merge is matched on the MANUFACTURERNAME column, not on the record id.
			systemDataTable = userDAOHandler.LoadUserData(systemDataTable, userDataTable,
                                                                FIELD_MODULEMANUFACTURERID,
                                                                FIELD_MODULEMANUFACTURERISDELETED,
														        FIELD_MANUFACTURERNAME,
                                                                manufacturerName);

			userDAOHandler = null;
            userDataTable  = null;
            
			return systemDataTable;
        }
		
        /// <summary>
        /// Load all rows of the SystemDataTable into the UserDataTable using the specified module id.
        /// New rows will be added,
        /// rows marked deleted on the SystemDataTable will be either removed completely from the UserDataTable
        /// if they have not been implemented in the User database, or otherwise only marked deleted.
        /// </summary>
        /// <param name="systemDataTable">The system datatable containing the complete data set of
        /// of all system and all user instances of data.</param> 
        /// <param name="moduleid">The ID of the Module of the row to add to the UserDataTable.</param>
        /// <returns>The UserDataTable containing all data from the User database and all non deleted data from
        /// the SystemDataTable.</returns> 
        public System.Data.DataTable LoadByModule(System.Data.DataTable systemDataTable, int moduleid)
        {
            easyThreadsSystemUserDAO_Handler    userDAOHandler  = new easyThreadsSystemUserDAO_Handler();
            OleDbParameter[] parameter = new System.Data.OleDb.OleDbParameter[1];
            parameter[MODULEMANUFACTURERID_INDEX] =  new System.Data.OleDb.OleDbParameter(MODULEMANUFACTURERMODULEID_PARAMETERNAME, moduleid);

            System.Data.DataTable userDataTable = userDAOHandler.GetUserDataTable(SP_SELECT_BYMODULE, parameter, TABLE_NAME);

			// The module id limits the merge to the rows of that module.
			systemDataTable = userDAOHandler.LoadUserData(systemDataTable, userDataTable,
                                                                FIELD_MODULEMANUFACTURERID,
                                                                FIELD_MODULEMANUFACTURERISDELETED,
																FIELD_MODULEMANUFACTURERMODULEID,
																moduleid);
            
			userDAOHandler  = null;
            userDataTable   = null;
            
			return systemDataTable;
        }
		
		/// <summary>
        /// Load all rows of the SystemDataTable into the UserDataTable using the specified module id.
        /// New rows will be added,
        /// rows marked deleted on the SystemDataTable will be either removed completely from the UserDataTable
        /// if they have not been implemented in the User database, or otherwise only marked deleted.
        /// </summary>
        /// <param name="systemDataTable">The system datatable containing the complete data set of
        /// of all system and all user instances of data.</param> 
        /// <param name="moduleid">The ID of the Module of the row to add to the UserDataTable.</param>
		/// <param name="moduleitemid">The ID of the Module Item of the row to add to the UserDataTable.</param>
        /// <returns>The UserDataTable containing all data from the User database and all non deleted data from
        /// the SystemDataTable.</returns> 
        public System.Data.DataTable LoadByModule(System.Data.DataTable systemDataTable, int moduleid, int moduleitemid)
        {
            easyThreadsSystemUserDAO_Handler    userDAOHandler  = new easyThreadsSystemUserDAO_Handler();
            OleDbParameter[] parameter = new System.Data.OleDb.OleDbParameter[2];
            parameter[MODULEMANUFACTURERID_INDEX] =  new System.Data.OleDb.OleDbParameter(MODULEMANUFACTURERMODULEID_PARAMETERNAME, moduleid);
			parameter[MODULEMANUFACTURERMODULEID_INDEX] =  new System.Data.OleDb.OleDbParameter(MODULEMANUFACTURERMODULEID_PARAMETERNAME, moduleitemid);

            System.Data.DataTable userDataTable = userDAOHandler.GetUserDataTable(SP_SELECT_BYMODULE, parameter, TABLE_NAME);

			systemDataTable = userDAOHandler.LoadUserData(systemDataTable, userDataTable,
                                                                FIELD_MODULEMANUFACTURERMODULEID,
                                                                FIELD_MODULEMANUFACTURERISDELETED,
											                    FIELD_MODULEMANUFACTURERMODULEID,
                                                                moduleid, moduleitemid);
            
			userDAOHandler  = null;
            userDataTable   = null;
            
			return systemDataTable;
        }
#endregion



#region ***** SAVE DATA *****
#region ***** SAVE ALL DATA *****
        /// <summary>
        /// Save all rows of the SystemDataTable into the corresponding UserDataTable. Only rows marked for
        /// changes on the SystemDataTable are used to save changes to the UserDataTable. New records will
        /// be added, updated records will be saved, records marked deleted on the SystemDataTable will be
        /// either removed completely from the UserDataTable if they have not been implemented in the User
        /// database, or otherwise only marked deleted.
        /// </summary>
        /// <param name="systemDataTable">The system datatable containing the complete data set of
        /// of all system and all user instances of data.</param>
        /// <returns>True if all data was saved properly otherwise false.</returns>
        public bool Save(System.Data.DataTable systemDataTable)
        {
            // Save reads the full user table once and passes it through every SaveData call, so
            // each call works on the table the previous call returned.
            easyThreadsSystemUserDAO_Handler    userDAOHandler  = new easyThreadsSystemUserDAO_Handler();

            System.Data.DataTable userDataTable = userDAOHandler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

            // A null system table saves nothing, and the method still returns true.
            if (systemDataTable != null)
            {
                foreach (System.Data.DataRow systemDataRow in systemDataTable.Rows)
                {
                    // Added, Modified and Deleted rows all pass this test. Deleted rows are routed
                    // to Delete so the user database gets them flagged.
                    if (!systemDataRow.RowState.Equals(System.Data.DataRowState.Unchanged))
                    {
                        if (!systemDataRow.RowState.Equals(System.Data.DataRowState.Unchanged))
                        {
                            userDataTable = SaveData(userDataTable, systemDataRow);
                        }
                    }
                }
            }
            // Accept all changes.
            userDataTable.AcceptChanges();
            
            userDAOHandler   = null;
            userDataTable    = null;
            
            // The result of each stored procedure call is not checked, so true only means the loop
            // finished without an exception.
            return true;
        }
#endregion


#region ***** SAVE INDIVIDUAL DATA *****
        /// <summary>
        /// Save a single rows of the SystemDataTable into the corresponding UserDataTable. Only rows marked for
        /// changes on the SystemDataTable and with the ID value specified in the input string are used
        /// to save changes to the UserDataTable. New records will
        /// be added, updated records will be saved, records marked deleted on the SystemDataTable will be
        /// either removed completely from the UserDataTable if they have not been implemented in the User
        /// database, or otherwise only marked deleted.
        /// </summary>
        /// <param name="systemDataTable">The system datatable containing the complete data set of
        /// of all system and all user instances of data.</param>
        /// <param name="id">The unique id value of the individual record to save results
        /// from the SystemDataTable to the UserDataTable.</param>
        /// <returns>The UserDataTable containing all data from the User database and all non deleted data from
        /// the SystemDataTable.</returns>
        public System.Data.DataTable Save(System.Data.DataTable systemDataTable, int id)
        {
            easyThreadsSystemUserDAO_Handler    userDAOHandler  = new easyThreadsSystemUserDAO_Handler();

            OleDbParameter[] parameter = new System.Data.OleDb.OleDbParameter[1];
			parameter[MODULEMANUFACTURERID_INDEX] =  new System.Data.OleDb.OleDbParameter(MODULEMANUFACTURERID_PARAMETERNAME, id);
            
            // Same single-record read as Find(int), used as the table SaveData updates.
            System.Data.DataTable userDataTable = userDAOHandler.GetUserDataTable(SP_SELECT, parameter, TABLE_NAME);

            System.Data.DataRow[]   systemDataRows;
            // Without the id column there is nothing to match, and the system table is returned as
            // it came in.
            if (systemDataTable.Columns.Contains(FIELD_MODULEMANUFACTURERID))
            {
                // The filter reads, for example, "MODULEMANUFACTURERID = 42". Rows in the Deleted
                // state are searched as well as current rows.
                systemDataRows  = systemDataTable.Select(FIELD_MODULEMANUFACTURERID + " = " + id, "", System.Data.DataViewRowState.CurrentRows | System.Data.DataViewRowState.Deleted);
                if (systemDataRows != null)
                {
                    if (systemDataRows.Length > 0)
                    {
                        // Only the first match is saved. The id is expected to be unique within
                        // the system table.
                        if (!systemDataRows[0].RowState.Equals(System.Data.DataRowState.Unchanged))
                        {
                            userDataTable = SaveData(userDataTable, systemDataRows[0]);
                        }
                    }
                }
            }
            userDAOHandler  = null;
            userDataTable   = null;
            
            // The system table is returned, not the user table the summary describes.
            return systemDataTable;
        }
#endregion



#region ***** SAVE DATA - SUBROUTINES *****
        /// <summary>
        /// Rows in any other state, such as Unchanged or Detached, pass through without a database
        /// call.
        /// </summary>
        private System.Data.DataTable SaveData(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow)
        {
			switch (systemDataRow.RowState)
			{
				case System.Data.DataRowState.Added:
					userDataTable = Create(userDataTable, systemDataRow);
					break;
				case System.Data.DataRowState.Modified:
					userDataTable = Update(userDataTable, systemDataRow);
					break;
				case System.Data.DataRowState.Deleted:
					userDataTable = Delete(userDataTable, systemDataRow);
					break;
			}
			return userDataTable;
		}
        
        
        private System.Data.DataTable Create(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow)
        {
			// Gives the upper-case name of the ADD member, which the three-argument Create passes
			// on if it switches to Update.
			String				currentChangeCodeText		= System.Enum.GetName(typeof(easyThreadsSystemUserDAO_Handler.ChangeCode), easyThreadsSystemUserDAO_Handler.ChangeCode.ADD).ToString().ToUpper();

			userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);

			return userDataTable;
        }
		
		
		/// <summary>
		/// Create and Update each hand over to the other when Exists gives the opposite answer.
		/// Both query the database again, so the hand-over ends after one step unless the row is
		/// inserted or removed between the two checks.
		/// </summary>
		private System.Data.DataTable Create(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow, string currentChangeCodeText)
        {
            // The id is parsed from its text form. A null or non-numeric id throws here, before
            // any database call.
            Int32 id = Convert.ToInt32(systemDataRow[FIELD_MODULEMANUFACTURERID].ToString());
			easyThreadsSystemUserDAO_Handler    userDAOHandler  = new easyThreadsSystemUserDAO_Handler();
            CommonFormatFunctions cClass        = new CommonFormatFunctions();

            // Determine if the record already exists first.
			bool rowPresent = Exists(id);

			if (rowPresent)
            {
				// A row already in the user database is updated instead of inserted a second time.
				userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
                // The insert sends only id, module id and manufacturer id. Last-updated, deleted
                // flag and change code are left to the procedure.
                OleDbParameter[] parameter = new System.Data.OleDb.OleDbParameter[3];

			    parameter[MODULEMANUFACTURERID_INDEX]           =  new System.Data.OleDb.OleDbParameter(MODULEMANUFACTURERID_PARAMETERNAME, systemDataRow[FIELD_MODULEMANUFACTURERID]);
				parameter[MODULEMANUFACTURERMODULEID_INDEX]     =  new System.Data.OleDb.OleDbParameter(MODULEMANUFACTURERMODULEID_PARAMETERNAME, systemDataRow[FIELD_MODULEMANUFACTURERMODULEID]);
			    parameter[MODULEMANUFACTURERMANUFACTURERID_INDEX]           =  new System.Data.OleDb.OleDbParameter(MODULEMANUFACTURERMANUFACTURERID_PARAMETERNAME, systemDataRow[FIELD_MODULEMANUFACTURERMANUFACTURERID]);

			    // The success flag is not acted on. A failed insert leaves the user table
			    // unchanged and is not reported.
			    bool executeSuccess = userDAOHandler.ExecuteSproc(SP_INSERT, parameter, userDAOHandler.UserConnectionString);

            }
            
            userDAOHandler  = null;
            cClass          = null;

			return userDataTable;
        }
        
        
        private System.Data.DataTable Update(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow)
        {
			// Gives the upper-case name of the CHANGE member, passed on in case Update switches to
			// Create.
			String				currentChangeCodeText		= System.Enum.GetName(typeof(easyThreadsSystemUserDAO_Handler.ChangeCode), easyThreadsSystemUserDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();

			userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);

			return userDataTable;
        }

		private System.Data.DataTable Update(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow, string currentChangeCodeText)
        {
            Int32 id = Convert.ToInt32(systemDataRow[FIELD_MODULEMANUFACTURERID].ToString());
			easyThreadsSystemUserDAO_Handler    userDAOHandler  = new easyThreadsSystemUserDAO_Handler();
            CommonFormatFunctions cClass        = new CommonFormatFunctions();

            // Determine if the record already exists first.
			bool rowPresent = Exists(id);

			// A modified system row that never reached the user database is inserted rather than
			// updated.
			if (!rowPresent)
            {
				userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
            }
            else
            {
				// The lookup runs against the table passed in, which can hold fewer rows than the
				// database that Exists just queried.
				System.Data.DataRow userDataRow = Find(userDataTable, id);

				bool rowChanged = false;

				// Only a row found in the passed-in table can be compared field by field.
				if (userDataRow != null)
				{
					rowChanged = IsChanged(userDataRow, systemDataRow);
				}
				else
				{
					// The row exists in the database but not in the passed-in table, so nothing
					// can be compared and the update is always sent.
					rowChanged = true;
				}

				if (rowChanged)
				{
					// Four parameters are sent to the update procedure.
					OleDbParameter[] parameter = new System.Data.OleDb.OleDbParameter[4];

					parameter[MODULEMANUFACTURERLASTUPDATED_INDEX]	=  new System.Data.OleDb.OleDbParameter(MODULEMANUFACTURERID_PARAMETERNAME, systemDataRow[FIELD_MODULEMANUFACTURERID]);
					parameter[MODULEMANUFACTURERID_INDEX]           =  new System.Data.OleDb.OleDbParameter(MODULEMANUFACTURERMODULEID_PARAMETERNAME, systemDataRow[FIELD_MODULEMANUFACTURERMODULEID]);
					parameter[MODULEMANUFACTURERMODULEID_INDEX]			=  new System.Data.OleDb.OleDbParameter(MODULEMANUFACTURERMANUFACTURERID_PARAMETERNAME, systemDataRow[FIELD_MODULEMANUFACTURERMANUFACTURERID]);
					parameter[MODULEMANUFACTURERMANUFACTURERID_INDEX]   =  new System.Data.OleDb.OleDbParameter(MODULEMANUFACTURERISDELETED_PARAMETERNAME, systemDataRow[FIELD_MODULEMANUFACTURERISDELETED]);

					bool executeSuccess = userDAOHandler.ExecuteSproc(SP_UPDATE, parameter, userDAOHandler.UserConnectionString);
				}
            }
            
            userDAOHandler  = null;
            cClass          = null;

			return userDataTable;
        }
        
        
        private System.Data.DataTable Delete(System.Data.DataTable userDataTable, System.Data.DataRow systemDataRow)
        {
			easyThreadsSystemUserDAO_Handler    userDAOHandler  = new easyThreadsSystemUserDAO_Handler();
			// Gives the upper-case name of the DELETE member, passed to Create when the row has to
			// be inserted first.
			String				currentChangeCodeText		= System.Enum.GetName(typeof(easyThreadsSystemUserDAO_Handler.ChangeCode), easyThreadsSystemUserDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();

			// A row in the Deleted state is restored so its values can be read and its flag set.
			if (systemDataRow.RowState.Equals(System.Data.DataRowState.Deleted))
			{
				systemDataRow.RejectChanges();
			}

			int id  = Convert.ToInt32(systemDataRow[FIELD_MODULEMANUFACTURERID].ToString());

			// Set the isDeleted flag anyway for the SystemDataTable.
			systemDataRow[FIELD_MODULEMANUFACTURERISDELETED] = true;
						
			// Determine if the record already exists first.
			bool rowPresent = Exists(id);

			// Inserting first gives the delete procedure a row to act on, so the flag is set in
			// the user database either way.
			if (!rowPresent)
            {
				// If the record has never been Inserted inot the UserDataTable (it does not Exist)
				// then there is no reason to mark it deleted so just insert it and leave it.
				userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
            }
			
			// Nevertheless always call the Sproc to set the IsDeleted flag.
			OleDbParameter[] parameter = new System.Data.OleDb.OleDbParameter[1];

			parameter[MODULEMANUFACTURERID_INDEX] =  new System.Data.OleDb.OleDbParameter(MODULEMANUFACTURERID_PARAMETERNAME, systemDataRow[FIELD_MODULEMANUFACTURERID]);
			
			// Runs whether or not the row existed before. An unknown id goes through the insert
			// above first.
			bool executeSuccess = userDAOHandler.ExecuteSproc(SP_DELETE, parameter, userDAOHandler.UserConnectionString);

            userDAOHandler   = null;
            
			return userDataTable;
        }
#endregion



#region ***** SYSTEM TABLE FIND OPERATIONS *****
        /// <summary>
        /// Find whether one record exists in the UserDataTable for the specified ID.
        /// </summary>
        /// <param name="id">The ID of the record to find.</param>
        /// <returns>The DataRow array with the datarows found.</returns>
		public System.Data.DataRow[] Find(int id)
		{
			easyThreadsSystemUserDAO_Handler    userDAOHandler  = new easyThreadsSystemUserDAO_Handler();

            OleDbParameter[] parameter = new System.Data.OleDb.OleDbParameter[1];
			parameter[MODULEMANUFACTURERID_INDEX] =  new System.Data.OleDb.OleDbParameter(MODULEMANUFACTURERID_PARAMETERNAME, id);
            
            System.Data.DataTable userDataTable = userDAOHandler.GetUserDataTable(SP_SELECT, parameter, TABLE_NAME);
            
			// The id filter is applied again on the returned table. Whatever else the procedure
			// returns is dropped.
			System.Data.DataRow[] foundDataRows = userDataTable.Select(FIELD_MODULEMANUFACTURERID + " = " + id);

			userDAOHandler   = null;
            userDataTable    = null;
            
			return foundDataRows;
		}
		
		/// <summary>
        /// Find whether one record exists in the UserDataTable for the specified ID. returns the row
		/// if found.
        /// </summary>
		/// <param name="userDataTable">The datatable to find the info in.</param>
        /// <param name="id">The ID of the record to find.</param>
        /// <returns>The DataRow array with the datarows found.</returns>
		public System.Data.DataRow Find(System.Data.DataTable userDataTable, int id)
		{
			System.Data.DataRow returnRow = null;

			System.Data.DataRow[] foundDataRows = userDataTable.Select(FIELD_MODULEMANUFACTURERID + " = " + id);

			if (foundDataRows != null)
			{
				if (foundDataRows.Length > 0)
				{
					// If the table has duplicate ids, the first one wins.
					returnRow = foundDataRows[0];	
				}
			}
			
			return returnRow;
		}
		
		/// <summary>
        /// Find whether one record exists in the UserDataTable for the specified ID.
        /// </summary>
        /// <param name="id">The ID of the record to find.</param>
        /// <returns>True if at least one row with the ID is found, otherwise false.</returns>
		public bool Exists(int id)
		{
			bool returnValue = false;
			System.Data.DataRow[] foundDataRows = Find(id);
			if (foundDataRows.Length > 0)
			{
				returnValue = true;	
			}
			return returnValue;
		}
        
        
		/// <summary>
        /// Determine whether the DataRow passed in has been changed.
        /// </summary>
        /// <param name="systemDataRow">The System DataRow passed in, to check for changed data.</param>
        /// <returns>True if the DataRow has changed otherwise false.</returns>
        public bool IsChanged(System.Data.DataRow userDataRow, System.Data.DataRow systemDataRow)
		{
            bool returnValue    = false;

			// A null on either side gives false.
			if (userDataRow != null && systemDataRow != null)
			{
				// Values are compared as text, so DBNull and an empty string count as equal, as do
				// values that format the same.
				if ((userDataRow[FIELD_MODULEMANUFACTURERID].ToString()                         != systemDataRow[FIELD_MODULEMANUFACTURERID].ToString()
					    || userDataRow[FIELD_MODULEMANUFACTURERMANUFACTURERID].ToString()        != systemDataRow[FIELD_MODULEMANUFACTURERMANUFACTURERID].ToString()
					    || userDataRow[FIELD_MODULEMANUFACTURERMODULEID].ToString()              != systemDataRow[FIELD_MODULEMANUFACTURERMODULEID].ToString()

						|| userDataRow[FIELD_MODULEMANUFACTURERLASTUPDATED].ToString()           != systemDataRow[FIELD_MODULEMANUFACTURERLASTUPDATED].ToString()
						|| userDataRow[FIELD_MODULEMANUFACTURERISDELETED].ToString()             != systemDataRow[FIELD_MODULEMANUFACTURERISDELETED].ToString()

						|| userDataRow[FIELD_CHANGECODE].ToString()  != systemDataRow[FIELD_CHANGECODE].ToString()
					   )
				   )
				{
					returnValue = true;
				}
			}
			
			return returnValue;
        }
	
        
        /// <summary>
        /// Get the next valid ID for a new record of the SystemDataTable. This function does not rely on
        /// any incoming value, nor does it retain any incrementing value once the function terminates.
        /// </summary>
        /// <returns>The next valid ID.</returns>
        public int GetNextID()
        {
			easyThreadsSystemUserDAO_Handler    userDAOHandler  = new easyThreadsSystemUserDAO_Handler();

            nextID = userDAOHandler.GetNextID(nextID, SP_SELECT_MAXID, TABLE_NAME, FIELD_MODULEMANUFACTURERID);

			userDAOHandler   = null;

            return nextID;
        }
        
        
        /// <summary>
        /// Get the next valid Id for a new record of the SystemDataTable.
        /// </summary>
        /// <param name="nextid">If not a valid value ... a zero meaning Null, ...
        /// the next valid Id is determined and returned. </param>
        /// <returns>Either the next valid Id or the next valid Id generated.</returns>
        public int GetNextID(int nextid)
        {
            nextID = nextid;
            // The passed-in value is always overwritten by the handler's result, so the caller
            // gets the handler's id back, not its own.
            nextID = GetNextID();
            return nextID;
        }
#endregion
#endregion
}
}
