///	easyEmbFile_UserCategories_DAO.cs
///		DAOs for User Defined Data for QuanoLix.easySuite.Controllers.CommonFunctions
///

using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO
{
	/// <summary>
	/// DAO for UserCategories
	/// </summary>
	public class UserCategories 
	{
		#region Table Constants
		/// <summary>
		/// Table, column and stored procedure names used to read and write categories; these must
		/// match the schema of the user data store.
		/// </summary>
		public readonly string
			TABLE_NAME = "CATEGORY",
            PLURAL_TABLE_NAME = "CATEGORIES",
			FIELD_CATEGORYID = "CATEGORYID",
			FIELD_CATEGORYNAME = "CATEGORYNAME",
			FIELD_CATEGORYDESCRIPTION = "CATEGORYDESCRIPTION",
			FIELD_CATEGORYPARENTID = "CATEGORYPARENTID",
			FIELD_CATEGORYISDELETED = "CATEGORYISDELETED",
			FIELD_CHANGECODE = "CHANGECODE",
			SP_SELECT = "CATEGORY_SELECT",
			SP_SELECT_ALL = "CATEGORY_SELECT_ALL",
			SP_SELECT_BYNAME = "CATEGORY_SELECT_BYNAME",
            SP_SELECT_BYMODULE = "CATEGORY_SELECT_BYMODULE",
			SP_SELECT_MAXID = "CATEGORY_SELECT_MAXID",
			SP_INSERT = "CATEGORY_INSERT",
			SP_UPDATE = "CATEGORY_UPDATE",
			SP_DELETE = "CATEGORY_DELETE";

		/// <summary>
		/// Slots in the parameter arrays. OleDb binds parameters by position, not by name, so a
		/// slot decides which procedure argument a value reaches.
		/// </summary>
		public readonly int 
			CATEGORYID_INDEX = 0,
			CATEGORYNAME_INDEX = 1,
			CATEGORYDESCRIPTION_INDEX = 2,
			CATEGORYPARENTID_INDEX = 3,			
			CATEGORYISDELETED_INDEX = 4,
			CATEGORYCHANGECODE_INDEX = 5;
		
		public readonly string 
			CATEGORYID_PARAMETERNAME = "@CategoryID",
			CATEGORYNAME_PARAMETERNAME = "@CategoryName",
			CATEGORYDESCRIPTION_PARAMETERNAME = "@CategoryDescription",
			CATEGORYPARENTID_PARAMETERNAME = "@CategoryParentID",
			CATEGORYISDELETED_PARAMETERNAME = "@CategoryIsDeleted",
			CATEGORYCHANGECODE_PARAMETERNAME = "@CategoryChangeCode",
			MODULECATEGORYMODULEID_PARAMETERNAME = "@ModuleCategoryModuleID";

		/// <summary>
		/// Last id handed out by this instance; it is fed back into the handler so ids keep rising
		/// across calls on the same object.
		/// </summary>
		int
			nextID = 0;

		/// <summary>
		/// Public field kept on the instance; the methods here work on the table passed in rather
		/// than on this field.
		/// </summary>
		public DataTable 
			currentDataTable;

		#endregion

		#region DAO

		/// <summary>
		/// Load all the UserCategories from the UserDataSource and merge with the SystemDataSource
		/// </summary>
		/// <param name="systemDataTable">The currentDataTable from caller</param>
		/// <returns>reference to the currentDataTable passed in</returns>
		public DataTable Load(DataTable systemDataTable)
		{
			easyEmbFileSystemUserDAO_Handler
				objDAOHandler = new easyEmbFileSystemUserDAO_Handler();

			DataTable
				userDataTable = objDAOHandler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

			// Merges every user row into the system table, matching on the category id and taking
			// the deleted flag into account.
			systemDataTable = objDAOHandler.LoadUserData(systemDataTable, userDataTable, FIELD_CATEGORYID, FIELD_CATEGORYISDELETED);

			objDAOHandler = null;
			userDataTable = null;

			return systemDataTable;
		}


		/// <summary>
		/// Load a specific UserCategories from the UserDataSource and merge with the SystemDataSource
		/// </summary>
		/// <param name="systemDataTable">The currentDataTable from caller</param>
		/// <param name="id">The id of the UserCategories to load from the UserDataSource</param>
		/// <returns>reference to the currentDataTable passed in</returns>
		public DataTable Load(DataTable systemDataTable, int id)
		{
			easyEmbFileSystemUserDAO_Handler
				objDAOHandler = new easyEmbFileSystemUserDAO_Handler();
			
			OleDbParameter[]
				parameters = new OleDbParameter[1];
			
			OleDbParameter
				parameter = new OleDbParameter(CATEGORYID_PARAMETERNAME, id);
			
			parameters[CATEGORYID_INDEX] = parameter;
			
			DataTable
				userDataTable = objDAOHandler.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);
			
			// Same merge, limited to the row whose id equals the one requested.
			systemDataTable = objDAOHandler.LoadUserData(systemDataTable, userDataTable, FIELD_CATEGORYID, FIELD_CATEGORYISDELETED, id);
			
			objDAOHandler = null;
			userDataTable = null;

			return systemDataTable;
		}

		
		/// <summary>
		/// Load a specific UserCategories from the UserDataSource and merge with the SystemDataSource
		/// </summary>
		/// <param name="systemDataTable">The currentDataTable from caller</param>
		/// <param name="name">The name of the UserCategory to load from the UserDataSource</param>
		/// <returns>reference to the currentDataTable passed in</returns>
		public DataTable Load(DataTable systemDataTable, string name)
		{
			easyEmbFileSystemUserDAO_Handler
				objDAOHandler = new easyEmbFileSystemUserDAO_Handler();

            CommonFormatFunctions
                objConvertData = new CommonFormatFunctions();
			
			OleDbParameter[]
				parameters = new OleDbParameter[1];
			
			OleDbParameter
				parameter = new OleDbParameter(CATEGORYNAME_PARAMETERNAME, objConvertData.FormatStringForSave(name));
			
			// Slot 0 is the only slot in this one-element array, so the name goes there even
			// though the index constant is named for the id.
			parameters[CATEGORYID_INDEX] = parameter;
			
			DataTable
				userDataTable = objDAOHandler.GetUserDataTable(SP_SELECT_BYNAME, parameters, TABLE_NAME);
			
			// Merge matches on the name as passed in, not on the formatted value sent to the
			// procedure.
			systemDataTable = objDAOHandler.LoadUserData(systemDataTable, userDataTable, FIELD_CATEGORYID, FIELD_CATEGORYNAME, FIELD_CATEGORYISDELETED, name);
			
			objDAOHandler = null;
            userDataTable = null;
            objConvertData = null;

			return systemDataTable;
		}

        /// <summary>
        /// Loads the categories linked to one module and merges them into the system table.
        /// </summary>
        public DataTable LoadByModule(DataTable systemDataTable, int moduleid)
        {
            easyEmbFileSystemUserDAO_Handler
                objDAOHandler = new easyEmbFileSystemUserDAO_Handler();

            OleDbParameter[]
                parameters = new OleDbParameter[1];

            OleDbParameter
                parameter = new OleDbParameter(MODULECATEGORYMODULEID_PARAMETERNAME, moduleid);

            parameters[CATEGORYID_INDEX] = parameter;

            DataTable
                userDataTable = objDAOHandler.GetUserDataTable(SP_SELECT_BYMODULE, parameters, TABLE_NAME);

            // Rows are matched on the module id column qualified by its table name, not on the
            // category id.
            systemDataTable = objDAOHandler.LoadUserData(systemDataTable, userDataTable, "MODULECATEGORY.MODULECATEGORYMODULEID", FIELD_CATEGORYISDELETED, moduleid);

            objDAOHandler = null;
            userDataTable = null;

            return systemDataTable;
        }

		/// <summary>
		/// Saves all UserCategories from the SystemDataSource to the UserDataSource
		/// </summary>
		/// <param name="systemDataTable">The currentDataTable from caller</param>
		/// <returns>flag indicating status of the save</returns>
		public bool Save(DataTable systemDataTable)
		{
			easyEmbFileSystemUserDAO_Handler
				objDAOHandler = new easyEmbFileSystemUserDAO_Handler();
			
			DataTable
				userDataTable = objDAOHandler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
			
			// A null table saves nothing and still reports success.
			if(systemDataTable != null)
			{
				foreach(DataRow currentDataRow in systemDataTable.Rows)
				{
					// Unchanged rows are skipped, so only added, modified or deleted rows reach
					// the user store.
					if(currentDataRow.RowState != DataRowState.Unchanged)
					{
						userDataTable = SaveData(userDataTable, currentDataRow);
					}
				}
			}
			
			// Only the user copy is accepted; the row states in the system table are left as they
			// are, so the caller decides when to reset them.
			userDataTable.AcceptChanges();

			objDAOHandler = null;
			userDataTable = null;
	
			// Always true; the results of the individual procedure calls are not checked here.
			return true;
		}


		/// <summary>
		/// Saves a specific UserCategories from the SystemDataSource to the UserDataSource
		/// </summary>
		/// <param name="systemDataTable">The currentDataTable from caller</param>
		/// <param name="id">The id of the UserCategories to save</param>
		/// <returns>reference to the currentDataTable passed in</returns>
		public DataTable Save(DataTable systemDataTable, int id)
		{
			easyEmbFileSystemUserDAO_Handler
				objDAOHandler = new easyEmbFileSystemUserDAO_Handler();
			
			OleDbParameter[]
				parameters = new OleDbParameter[1];
			
			OleDbParameter
				parameter = new OleDbParameter(CATEGORYID_PARAMETERNAME, id);
			
			parameters[CATEGORYID_INDEX] = parameter;
			
			DataTable
				userDataTable = objDAOHandler.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);
			
			// Without the id column there is nothing to match, and the table comes back untouched.
			if(systemDataTable.Columns.Contains(FIELD_CATEGORYID))
			{
				DataRow[]
					currentDataRows = systemDataTable.Select(FIELD_CATEGORYID + " = " + id);
				
				if(currentDataRows != null)
				{
					if(currentDataRows.Length > 0)
					{
						// Only the first matching row is saved, and only when it carries a pending
						// change.
						if(currentDataRows[0].RowState != DataRowState.Unchanged)
						{
							userDataTable = SaveData(userDataTable, currentDataRows[0]);
						}
					}
				}			
			}
			
			objDAOHandler = null;
			userDataTable = null;

			return systemDataTable;
		}
		
		
		/// <summary>
		/// Saves a specific UserCategories from the SystemDataSource to the UserDataSource
		/// </summary>
		/// <param name="systemDataTable">The currentDataTable from caller</param>
		/// <param name="name">The name of the UserCategories to save</param>
		/// <returns>reference to the currentDataTable passed in</returns>
		public DataTable Save(DataTable systemDataTable, string name)
		{
			easyEmbFileSystemUserDAO_Handler
				objDAOHandler = new easyEmbFileSystemUserDAO_Handler();

            CommonFormatFunctions
                objConvertData = new CommonFormatFunctions();
			
			OleDbParameter[]
				parameters = new OleDbParameter[1];

			
			OleDbParameter
				parameter = new OleDbParameter(CATEGORYNAME_PARAMETERNAME, objConvertData.FormatStringForSave(name));

			parameters[CATEGORYID_INDEX] = parameter;
			
			DataTable
				userDataTable = objDAOHandler.GetUserDataTable(SP_SELECT_BYNAME, parameters, TABLE_NAME);
			
			if (systemDataTable.Columns.Contains(FIELD_CATEGORYNAME))
			{
                DataRow[]
                    currentDataRows = systemDataTable.Select(FIELD_CATEGORYNAME + " = '" + (name ?? string.Empty).Replace("'", "''") + "'");
				
				if(currentDataRows != null)
				{
					if(currentDataRows.Length > 0)
					{
						if(currentDataRows[0].RowState != DataRowState.Unchanged)
						{
							userDataTable = SaveData(userDataTable, currentDataRows[0]);
						}
					}
				}
			}
			
			objDAOHandler = null;
            userDataTable = null;
            objConvertData = null;

			return systemDataTable;
		}
		#endregion
		
		#region Private Methods

		/// <summary>
		/// Saves a UserCategories to the UserDataSource
		/// </summary>
		/// <param name="userDataTable">The DataTable from the UserDataSource</param>
		/// <param name="systemDataRow">The DataRow from the SystemDataSource</param>
		/// <returns>The DataTable from the UserDataSource</returns>
		private DataTable SaveData(DataTable userDataTable, DataRow systemDataRow)
		{
			// Detached and unchanged rows fall through and leave the user table as it was.
			switch(systemDataRow.RowState)
			{
				case DataRowState.Added:
				{
					userDataTable = Create(userDataTable, systemDataRow);
					
					break;
				}
				case DataRowState.Modified:
				{
					userDataTable = Update(userDataTable, systemDataRow);
				
					break;
				}
				case DataRowState.Deleted:
				{
					userDataTable = Delete(userDataTable, systemDataRow);

					break;
				}
			}

			return userDataTable;
		}
			
			
		/// <summary>
		/// Creates a UserCategories
		/// </summary>
		/// <param name="userDataTable">object reference to the data layer data table of UserCategories to copy settings to</param>
		/// <param name="systemDataRow">The data row with columns and rows to copy</param>
		private DataTable Create(DataTable userDataTable, DataRow systemDataRow)
		{
			// The change code is the enum member name in upper case.
			string
				currentChangeCodeText = Enum.GetName(typeof(easyEmbFileSystemUserDAO_Handler.ChangeCode), easyEmbFileSystemUserDAO_Handler.ChangeCode.ADD).ToString().ToUpper();
			
			userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
			
			return userDataTable;			
		}

		
		/// <summary>
		/// Creates a new UserCategories
		/// </summary>
		/// <param name="userDataTable">object reference to the data layer data table of UserCategories to copy settings to</param>
		/// <param name="systemDataRow">The data row with columns and rows to copy</param>
		/// <param name="currentChangeCodeText">The text value for the change hint code</param>
		private DataTable Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
		{
            // The id is parsed from its text form, so an empty or non-numeric id throws before
            // anything is written.
            int
				id = Convert.ToInt32(systemDataRow[FIELD_CATEGORYID].ToString());
			
			easyEmbFileSystemUserDAO_Handler
				objDAOHandler = new easyEmbFileSystemUserDAO_Handler();

            CommonFormatFunctions
                objConvertData = new CommonFormatFunctions();
			
			// The existence check queries the user store again rather than trusting the row state.
			// This is what lets an added row that is already stored be updated instead of inserted
			// twice.
			bool
				exists = this.Exists(id);

			// Create and Update hand off to each other on this check. Because each re-queries the
			// store, the hand-off happens once, unless the row appears or disappears between the
			// two queries.
			if(exists)
			{
				userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
			}
			else
			{
				// The insert sends id, name, description and parent id only; the deleted flag and
				// change code are not passed.
				OleDbParameter[]
					parameters = new OleDbParameter[4];
				
				OleDbParameter
					parameter = new OleDbParameter(CATEGORYID_PARAMETERNAME, systemDataRow[FIELD_CATEGORYID]);
				parameters[CATEGORYID_INDEX] = parameter;

				parameter = new OleDbParameter(CATEGORYNAME_PARAMETERNAME, objConvertData.FormatStringForSave(systemDataRow[FIELD_CATEGORYNAME].ToString()));
				parameters[CATEGORYNAME_INDEX] = parameter;

				parameter = new OleDbParameter(CATEGORYDESCRIPTION_PARAMETERNAME,  objConvertData.FormatStringForSave(systemDataRow[FIELD_CATEGORYDESCRIPTION].ToString()));
                parameters[CATEGORYDESCRIPTION_INDEX] = parameter;
				
				parameter = new OleDbParameter(CATEGORYPARENTID_PARAMETERNAME, systemDataRow[FIELD_CATEGORYPARENTID]);
				parameters[CATEGORYPARENTID_INDEX] = parameter;
				
				// The result of the insert is not used; a failed insert leaves the user table as
				// it was.
				bool
					success = objDAOHandler.ExecuteSproc(SP_INSERT, parameters, objDAOHandler.UserConnectionString);
			}

			return userDataTable;
		}

		
		/// <summary>
		/// Copies the data from a UserCategories for sending back to data source
		/// </summary>
        /// <param name="userDataTable">The DataTable from the UserDataSource</param>
		/// <param name="systemDataRow">The DataRow from the SystemDataSource</param>
		/// <returns>The DataTable from the UserDataSource</returns>
		private DataTable Update(DataTable userDataTable, DataRow systemDataRow)
		{
			string 
				currentChangeCodeText = Enum.GetName(typeof(easyEmbFileSystemUserDAO_Handler.ChangeCode), easyEmbFileSystemUserDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();
			
			userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
			
			return userDataTable;			
		}


		/// <summary>
		/// Copies the data from a UserCategories for sending back to data source
		/// </summary>
        /// <param name="userDataTable">The DataTable from the UserDataSource</param>
		/// <param name="systemDataRow">The DataRow from the SystemDataSource</param>
		/// <param name="currentChangeCodeText">The text value for the change hint code</param>
		/// <returns>The DataTable from the UserDataSource</returns>
		private DataTable Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
		{
            int
				id = Convert.ToInt32(systemDataRow[FIELD_CATEGORYID].ToString());
			
			easyEmbFileSystemUserDAO_Handler
				objDAOHandler = new easyEmbFileSystemUserDAO_Handler();

            CommonFormatFunctions
                objConvertData = new CommonFormatFunctions();
			
			// A row missing from the store is created instead, so an update never targets an id
			// that is not there.
			bool
				exists = Exists(id);
			
			if(!exists)
			{
				userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
			}
			else
			{
                // Looks the row up in the copy loaded by the caller. With Save(DataTable) that is
                // the full table, with Save(table, id) it holds only the row for that id.
                DataRow
					currentUserDataRow = Find(userDataTable, id);
				
				bool
					isChanged = false;
				
				// With no row to compare against, the update is always sent.
				if(currentUserDataRow != null)
				{
					isChanged = IsChanged(currentUserDataRow, systemDataRow);
				}
				else
				{
					isChanged = true;
				}

				if(isChanged)
				{
					OleDbParameter[]
						parameters = new OleDbParameter[5];
					
					OleDbParameter
						parameter = new OleDbParameter(CATEGORYID_PARAMETERNAME, systemDataRow[FIELD_CATEGORYID]);
					parameters[CATEGORYISDELETED_INDEX] = parameter;
					
					parameter = new OleDbParameter(CATEGORYNAME_PARAMETERNAME, objConvertData.FormatStringForSave(systemDataRow[FIELD_CATEGORYNAME].ToString()));
					parameters[CATEGORYID_INDEX] = parameter;

					parameter = new OleDbParameter(CATEGORYDESCRIPTION_PARAMETERNAME, objConvertData.FormatStringForSave(systemDataRow[FIELD_CATEGORYDESCRIPTION].ToString()));
					parameters[CATEGORYNAME_INDEX] = parameter;

					parameter = new OleDbParameter(CATEGORYPARENTID_PARAMETERNAME, systemDataRow[FIELD_CATEGORYPARENTID]);
					parameters[CATEGORYDESCRIPTION_INDEX] = parameter;
					
					// The flag is normalised from its text form to a boolean, then to an integer,
					// and sent as that integer's text.
					parameter = new OleDbParameter(CATEGORYISDELETED_PARAMETERNAME, objDAOHandler.ConvertBooleanToInt(objDAOHandler.ConvertStringToBoolean(systemDataRow[FIELD_CATEGORYISDELETED].ToString())).ToString());
					parameters[CATEGORYPARENTID_INDEX] = parameter;
					
					bool
					success = objDAOHandler.ExecuteSproc(SP_UPDATE, parameters, objDAOHandler.UserConnectionString);
				}
			}
	
			objDAOHandler = null;
            objConvertData = null;

			return userDataTable;
		}

		
		/// <summary>
		/// Deletes a UserCategories from the UserDataSource
		/// </summary>
        /// <param name="userDataTable">The DataTable from the UserDataSource</param>
		/// <param name="systemDataRow">The DataRow from the SystemDataSource</param>
		/// <returns>The DataTable from the UserDataSource</returns>
		private DataTable Delete (DataTable userDataTable, DataRow systemDataRow)
		{
			easyEmbFileSystemUserDAO_Handler
				objDAOHandler = new easyEmbFileSystemUserDAO_Handler();
			
			string
				currentChangeCodeText = Enum.GetName(typeof(easyEmbFileSystemUserDAO_Handler.ChangeCode), easyEmbFileSystemUserDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();

			// The id is read before the deleted flag is set, and it decides whether the row must
			// first be created.
			int
				id = Convert.ToInt32(systemDataRow[FIELD_CATEGORYID].ToString());

			systemDataRow[FIELD_CATEGORYISDELETED] = true;
			
			bool
				exists = this.Exists(id);

			// A row that exists only in the system table is inserted first, so the delete
			// procedure has a stored row to act on.
			if(!exists)
			{
				userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
			}

			OleDbParameter[]
				parameters = new OleDbParameter[1];
			
			OleDbParameter
				parameter = new OleDbParameter(CATEGORYID_PARAMETERNAME, systemDataRow[FIELD_CATEGORYID]);
			parameters[CATEGORYID_INDEX] = parameter;

			// The delete is always sent, whether or not the row was just created; its result is
			// not checked.
			bool
				success = objDAOHandler.ExecuteSproc(SP_DELETE, parameters, objDAOHandler.UserConnectionString);
			
			objDAOHandler = null;

			return userDataTable;
		}
		#endregion
		
		#region Display Methods

		/// <summary>
		/// Returns the Data Rows for a UserCategories from the UserDataSource
		/// </summary>
		/// <param name="id">User Category ID</param>
		/// <returns>object reference to the data rows</returns>
		public DataRow[] Find(int id)
		{
			easyEmbFileSystemUserDAO_Handler
				objDAOHandler = new easyEmbFileSystemUserDAO_Handler();

			OleDbParameter[]
				parameters = new OleDbParameter[1];
			
			OleDbParameter
				parameter = new OleDbParameter(CATEGORYID_PARAMETERNAME, id);
			parameters[CATEGORYID_INDEX] = parameter;

			DataTable
				userDataTable = objDAOHandler.GetUserDataTable(SP_SELECT, parameters, TABLE_NAME);

            // The rows are filtered again by id after the query; an id with no stored row gives an
            // empty array, not null.
            DataRow[]
				currentDataRows = userDataTable.Select(FIELD_CATEGORYID + " = " + id);
			
			objDAOHandler = null;
			userDataTable = null;
			
			return currentDataRows;
		}


		/// <summary>
		/// Returns the datarow from the user data table for the given category id
		/// </summary>
		/// <param name="userDataTable">The data table containing the current data view</param>
		/// <param name="id">the user cat id</param>
		/// <returns>The matching data row, or null if none is found</returns>
		public DataRow Find(DataTable userDataTable, int id)
		{
			DataRow
				dataRow = null;
			
            // Filters the table the caller already holds, with no database call; the first match
            // wins if the id repeats.
            DataRow[]
                dataRows = userDataTable.Select(FIELD_CATEGORYID + " = " + id);

			if(dataRows != null)
			{
				if(dataRows.Length > 0)
				{	
					dataRow = dataRows[0];
				}
			}
			
			return dataRow;
		}
	
		
		/// <summary>
		/// Checks to see if the UserCategories exists in the User Data Source
		/// </summary>
		/// <param name="id">The id of the UserCategory to check</param>
		/// <returns>true if the UserCategory exists</returns>
		public bool Exists(int id)
		{
			bool
				exists = false;
			
            DataRow[]
                currentDataRows = this.Find(id);

			// Relies on Find(int) never returning null, so every call makes one round trip to the
			// user store.
			if(currentDataRows.Length > 0)
			{
				exists = true;
			}
			
			return exists;
		}

		
		/// <summary>
		/// This function returns if the userDataRow & systemDataRow differ
		/// </summary>
        /// <param name="userDataRow">The DataRow from the UserDataSource</param>
        /// <param name="systemDataRow">The DataRow from the SystemDataSource</param>
		/// <returns>true if any compared field differs</returns>
		public bool IsChanged(DataRow userDataRow, DataRow systemDataRow)
		{
			bool
				isChanged = false;

			// If either row is null the result is false, meaning unchanged; callers that need the
			// opposite must test for null themselves.
			if((userDataRow != null) && (systemDataRow != null))
			{	
				// Values are compared as text, so, for example, a flag stored as 1 and one held as
				// True count as different. The change code is part of the comparison as well.
				if((userDataRow[FIELD_CATEGORYID].ToString() != systemDataRow[FIELD_CATEGORYID].ToString()) ||
					(userDataRow[FIELD_CATEGORYNAME].ToString() != systemDataRow[FIELD_CATEGORYNAME].ToString()) ||
					(userDataRow[FIELD_CATEGORYDESCRIPTION].ToString() != systemDataRow[FIELD_CATEGORYDESCRIPTION].ToString()) ||
					(userDataRow[FIELD_CATEGORYPARENTID].ToString() != systemDataRow[FIELD_CATEGORYPARENTID].ToString()) ||
					(userDataRow[FIELD_CATEGORYISDELETED].ToString() != systemDataRow[FIELD_CATEGORYISDELETED].ToString()) ||
					(userDataRow[FIELD_CHANGECODE].ToString() != systemDataRow[FIELD_CHANGECODE].ToString()))
				{
					isChanged = true;
				}
			}

			return isChanged;
		}


		/// <summary>
		/// Gets the next id in the sequence, since there are no auto-generated number columns
		/// </summary>
		/// <returns>the next id</returns>
		public int GetNextID()
		{
			easyEmbFileSystemUserDAO_Handler
				objDAOHandler = new easyEmbFileSystemUserDAO_Handler();
			
			// The handler is given the last id handed out along with the max-id procedure, so the
			// next id is worked out from both.
			nextID = objDAOHandler.GetNextID(nextID, SP_SELECT_MAXID, TABLE_NAME, FIELD_CATEGORYID);
			
			objDAOHandler = null;
			
			return nextID;
		}
		
		
		/// <summary>
		/// Gets the next id in the sequence, based on the parameter
		/// </summary>
		/// <param name="nextid">the id to continue the sequence from</param>
		/// <returns>the next id</returns>
		public int GetNextID(int nextid)
		{
			// Seeds the sequence with the caller's value before asking the handler for the next
			// id, so the result is worked out from that value instead of the last one handed out.
			nextID = nextid;

			nextID = GetNextID();

			return nextID;
		}
		
				
		#endregion
	} //end CLASS UserCategories

}
