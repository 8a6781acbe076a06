using System;
using System.Data;
using System.Data.OleDb;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
	/// <summary>
	/// An example of a dynamically-generated "plural" class for an object managed by the easyDALController.  Should you
	/// elect to dynamically generate a plural class, you should name it this format as shown and put "plural" as an
	/// XML attribute in the business layer XML.
	/// </summary>
	public class ThreadSets
	{
		/// <summary>
		/// The currentDataTable field represents the dataTable that is currently loaded in the ThreadSets instance.  This will be
		/// the dataTable that is usually acted upon by most public methods in this code file.
		/// </summary>
		public DataTable currentDataTable;

		/// <summary>
		/// The readonly field TABLE_NAME represents the name of the database view or table that the store procedures
		/// in this code file interact with.
		/// </summary>
		public readonly string	TABLE_NAME = "THREADSET";

		/// <summary>
		/// The readonly field PLURAL_TABLE_NAME is used to name the table that is returne from a stored procedure
		/// in cases where the store procedure crosses two tables.  That is, if a stored procedure joins
		/// two tables, this field will be used to name the joined output table.
		/// </summary>
		public readonly string PLURAL_TABLE_NAME = "THREADSETS";
		/// <summary>
		/// The readonly field BRAND_TABLE_NAME represents the name of the brand database view or table.
		/// </summary>
		public readonly string BRAND_TABLE_NAME = "BRAND";

		/// <summary>
		/// The readonly field FIELD_THREADSETID represents the name of the database field or header in the
		/// datatable.
		/// </summary>
		public readonly string FIELD_THREADSETID = "THREADSETID";

		/// <summary>
		/// The readonly field FIELD_THREADSETBRANDID represents the name of the database field or header in the
		/// datatable.
		/// </summary>
		public readonly string FIELD_THREADSETBRANDID = "THREADSETBRANDID";

		/// <summary>
		/// The readonly field FIELD_BRANDNAME represents the name of the database field or header in the
		/// datatable.
		/// </summary>
		public readonly string FIELD_BRANDNAME = "BRANDNAME";

		/// <summary>
		/// The readonly field FIELD_THREADSETNAME represents the name of the database field or header in the
		/// datatable.
		/// </summary>
		public readonly string FIELD_THREADSETNAME = "THREADSETNAME";

		/// <summary>
		/// The readonly field FIELD_THREADSETDISPLAYNAME represents the name of the database field or header in the
		/// datatable.
		/// </summary>
		public readonly string FIELD_THREADSETDISPLAYNAME = "THREADSETDISPLAYNAME";

		/// <summary>
		/// The readonly field FIELD_THREADSETDESCRIPTION represents the name of the database field or header in the
		/// datatable.
		/// </summary>
		public readonly string FIELD_THREADSETDESCRIPTION = "THREADSETDESCRIPTION";

		/// <summary>
		/// The readonly field FIELD_THREADSETISDELETED represents the name of the database field or header in the
		/// datatable.
		/// </summary>
		public readonly string FIELD_THREADSETISDELETED = "THREADSETISDELETED";

		/// <summary>
		/// The readonly field FIELD_BRANDID represents the name of the database field or header in the
		/// datatable.
		/// </summary>
		public readonly string FIELD_BRANDID = "BRANDID";

		/// <summary>
		/// The readonly field SP_SELECT represents the name of the stored procedure that is used by this code
		/// file for the select command.
		/// </summary>
		public readonly string SP_SELECT = "THREADSET_SELECT";

		/// <summary>
		/// The readonly field SP_SELECT_ALL represents the name of the stored procedure that is used by this code
		/// file for the select all command.
		/// </summary>
		public readonly string SP_SELECT_ALL = "THREADSET_SELECT_ALL";

		/// <summary>
		/// The readonly field SP_SELECT_BYNAME represents the name of the stored procedure that is used by this code
		/// file for the select by name command.
		/// </summary>
		public readonly string SP_SELECT_BYNAME = "THREADSET_SELECT_BYNAME";

		/// <summary>
		/// The readonly field SP_SELECT_BYBRAND represents the name of the stored procedure that is used by this code
		/// file for the select by brand command.
		/// </summary>
		public readonly string SP_SELECT_BYBRAND = "THREADSET_SELECT_BYBRAND";

		/// <summary>
		/// The readonly field THREADSETID_INDEX represents the numeric index in the parameter array to use for the "THREADSETID" parameter.
		/// </summary>
		public readonly int THREADSETID_INDEX = 0;

		/// <summary>
		/// The readonly field THREADSETBRANDID_INDEX represents the numeric index in the parameter array to use for the "THREADSETBRANDID" parameter.
		/// </summary>
		public readonly int THREADSETBRANDID_INDEX = 1;

		/// <summary>
		/// The readonly field THREADSETNAME_INDEX represents the numeric index in the parameter array to use for the "THREADSETNAME" parameter.
		/// </summary>
		public readonly int THREADSETNAME_INDEX = 2;

		/// <summary>
		/// The readonly field THREADSETDISPLAYNAME_INDEX represents the numeric index in the parameter array to use for the "THREADSETDISPLAYNAME" parameter.
		/// </summary>
		public readonly int THREADSETDISPLAYNAME_INDEX = 3;

		/// <summary>
		/// The readonly field THREADSETFILENAME_INDEX represents the numeric index in the parameter array to use for the "THREADSETFILENAME" parameter.
		/// </summary>
		public readonly int THREADSETFILENAME_INDEX = 4;

		/// <summary>
		/// The readonly field THREADSETDESCRIPTION_INDEX represents the numeric index in the parameter array to use for the "THREADSETDESCRIPTION" parameter.
		/// </summary>
		public readonly int THREADSETDESCRIPTION_INDEX = 5;

		/// <summary>
		/// The readonly field THREADSETISDELETED_INDEX represents the numeric index in the parameter array to use for the "THREADSETISDELETED" parameter.
		/// </summary>
		public readonly int THREADSETISDELETED_INDEX = 6;

		/// <summary>
		/// The readonly field THREADSETCHANGECODE_INDEX represents the numeric index in the parameter array to use for the "THREADSETCHANGECODE" parameter.
		/// </summary>
		public readonly int THREADSETCHANGECODE_INDEX = 7;

		/// <summary>
		/// The readonly field THREADSETID_PARAMETERNAME represents the name of the parameter that is used in the stored procedures in this code
		/// file. See the business XML for a complete understanding of the use of this parameter.
		/// </summary>
		public readonly string THREADSETID_PARAMETERNAME = "@ThreadSetID";

		/// <summary>
		/// The readonly field THREADSETBRANDID_PARAMETERNAME represents the name of the parameter that is used in the stored procedures in this code
		/// file. See the business XML for a complete understanding of the use of this parameter.
		/// </summary>
		public readonly string THREADSETBRANDID_PARAMETERNAME = "@ThreadSetBrandID";

		/// <summary>
		/// The readonly field THREADSETNAME_PARAMETERNAME represents the name of the parameter that is used in the stored procedures in this code
		/// file. See the business XML for a complete understanding of the use of this parameter.
		/// </summary>
		public readonly string THREADSETNAME_PARAMETERNAME = "@ThreadSetName";

		/// <summary>
		/// The readonly field THREADSETDISPLAYNAME_PARAMETERNAME represents the name of the parameter that is used in the stored procedures in this code
		/// file. See the business XML for a complete understanding of the use of this parameter.
		/// </summary>
		public readonly string THREADSETDISPLAYNAME_PARAMETERNAME = "@ThreadSetDisplayName";

		/// <summary>
		/// The readonly field THREADSETFILENAME_PARAMETERNAME represents the name of the parameter that is used in the stored procedures in this code
		/// file. See the business XML for a complete understanding of the use of this parameter.
		/// </summary>
		public readonly string THREADSETFILENAME_PARAMETERNAME = "@ThreadSetFileName";

		/// <summary>
		/// The readonly field THREADSETDESCRIPTION_PARAMETERNAME represents the name of the parameter that is used in the stored procedures in this code
		/// file. See the business XML for a complete understanding of the use of this parameter.
		/// </summary>
		public readonly string THREADSETDESCRIPTION_PARAMETERNAME = "@ThreadSetDescription";

		/// <summary>
		/// The readonly field THREADSETISDELETED_PARAMETERNAME represents the name of the parameter that is used in the stored procedures in this code
		/// file. See the business XML for a complete understanding of the use of this parameter.
		/// </summary>
		public readonly string THREADSETISDELETED_PARAMETERNAME = "@ThreadSetIsDeleted";

		/// <summary>
		/// The readonly field THREADSETCHANGECODE_PARAMETERNAME represents the name of the parameter that is used in the stored procedures in this code
		/// file. See the business XML for a complete understanding of the use of this parameter.
		/// </summary>
		public readonly string THREADSETCHANGECODE_PARAMETERNAME = "@ChangeCode";

		/// <summary>
		/// The nextID field will hold the next available primary key value from the database or dataTable loaded into the ThreadSets.
		/// </summary>
		private int		nextID = 0;

		public ThreadSets()
		{
		}



		/// <summary>
		/// Load()
		/// 
		/// This method takes zero parameters, but internally loads all ThreadSets into the ThreadSets.currentDataTable.
		/// </summary>
		/// 
		public DataTable Load()
		{
		//	Get our single data access object.
			easyThreadsSystemUserDAO_Handler			dataAccessObject = new easyThreadsSystemUserDAO_Handler();

			//	Loading ThreadSets involves a single routine call to get all the ThreadSets.
			DataTable									tempDataTable = dataAccessObject.GetSystemDataTable(SP_SELECT_ALL, null, TABLE_NAME);

		//	If we got anything back, we actually pass the data table through a merge routine.
			if(tempDataTable != null)
			{
				// The rows from the stored procedure are passed to UserThreadSets.Load, and its
				// returned table replaces the original one.
				UserThreadSets							userObject = new UserThreadSets();

				tempDataTable = userObject.Load(tempDataTable);

				// The table is renamed after the merge because the merge may return a table with a
				// different name, and later lookups expect TABLE_NAME.
				tempDataTable.TableName = this.TABLE_NAME;

				currentDataTable = tempDataTable;
				// AcceptChanges marks every loaded row as unchanged, so a later Save sends only
				// the edits made after loading.
				currentDataTable.AcceptChanges();

				userObject = null;
			}

			dataAccessObject = null;

			// If the procedure returns null, currentDataTable keeps the table it had before and
			// null is returned.
			return tempDataTable;
		}


		/// <summary>
		/// Load(int)
		/// 
		/// This method is useful for getting a specific record from our store procedure.
		/// </summary>
		/// 
		public DataTable Load(int id)
		{
		//	Get our single data access object.
			easyThreadsSystemUserDAO_Handler			dataAccessObject = new easyThreadsSystemUserDAO_Handler();

		//	We are always a store procedure parameter with one value, in this case it will be an ID.
			OleDbParameter[]							parameters = new OleDbParameter[1];
			// The parameter is placed by position in a one-element array, so the stored procedure
			// receives only the set id.
			OleDbParameter								currentParameter = new OleDbParameter(THREADSETID_PARAMETERNAME, id);

			parameters[THREADSETID_INDEX] = currentParameter;

		//	Loading a specific ThreadSet involves a single routine call where we pass the ID to it.  The routine
		//	will know what to do with the primary key in ID based on the stored procedure that we send as SP_SELECT.
			DataTable									tempDataTable = dataAccessObject.GetSystemDataTable(this.SP_SELECT, parameters, TABLE_NAME);

		//	If we got anything back, we actually pass the data table through a merge routine.
			if(tempDataTable != null)
			{
				UserThreadSets							userObject = new UserThreadSets();

				// The id is passed with the data so the merge can work on the same record the
				// procedure was asked for.
				tempDataTable = userObject.Load(tempDataTable, id);

				tempDataTable.TableName = this.TABLE_NAME;

				currentDataTable = tempDataTable;
				// This has the same effect as in Load(): the freshly loaded rows start with no
				// pending changes.
				currentDataTable.AcceptChanges();

				userObject = null;
			}

		//	Remember to clean-up.
			dataAccessObject = null;

		//	Here we return the actual DataTable object.
			return tempDataTable;
		}

		/// <summary>
		/// Load(string)
		/// 
		/// This method is useful for getting a specific record by name from our store procedure.
		/// </summary>
		/// 
		public DataTable Load(string name)
		{
		//	Get our single data access object.
			easyThreadsSystemUserDAO_Handler			dataAccessObject = new easyThreadsSystemUserDAO_Handler();
			// The name sent to the procedure is formatted by FormatStringForSave, but the
			// unformatted name is passed to the merge.
			CommonFormatFunctions						formatFunctions = new CommonFormatFunctions();

		//	We are always a store procedure parameter with one value, in this case it will be a name.
			OleDbParameter[]							parameters = new OleDbParameter[1];
			OleDbParameter								currentParameter = new OleDbParameter(THREADSETNAME_PARAMETERNAME, formatFunctions.FormatStringForSave(name));

			// Slot 0 is the only slot in a one-element array, so this holds the name parameter
			// even though the index is named for the id.
			parameters[THREADSETID_INDEX] = currentParameter;

		//	Loading a specific ThreadSet involves a single routine call where we pass the name to it.
			DataTable									tempDataTable = dataAccessObject.GetSystemDataTable(SP_SELECT_BYNAME, parameters, TABLE_NAME);

		//	If we got anything back, we actually pass the data table through a merge routine.
			if(tempDataTable != null)
			{
				UserThreadSets							userObject = new UserThreadSets();

				// The merge receives the name exactly as the caller passed it.
				tempDataTable = userObject.Load(tempDataTable, name);

				tempDataTable.TableName = this.TABLE_NAME;

				currentDataTable = tempDataTable;
				// The freshly loaded rows start with no pending changes.
				currentDataTable.AcceptChanges();

				userObject = null;
			}

		//	Remember to clean-up.
			dataAccessObject = null;
			formatFunctions = null;

		//	Here we return the actual DataTable object.
			return tempDataTable;
		}

		/// <summary>
		/// LoadByBrand(int)
		/// 
		/// This method is useful for getting the records of a specific brand from our store procedure.
		/// </summary>
		/// 
		public DataTable LoadByBrand(int brandid)
		{
		//	Get our single data access object.
			easyThreadsSystemUserDAO_Handler			dataAccessObject = new easyThreadsSystemUserDAO_Handler();

		//	We are always a store procedure parameter with one value, in this case it will be a brand ID.
			OleDbParameter[]							parameters = new OleDbParameter[1];
			// The brand id is sent under the brand parameter name, and it is the only parameter.
			OleDbParameter								currentParameter = new OleDbParameter(THREADSETBRANDID_PARAMETERNAME, brandid);

			// Slot 0 is the only slot in the one-element array.
			parameters[THREADSETID_INDEX] = currentParameter;

		//	Loading the ThreadSets of a brand involves a single routine call where we pass the brand ID to it.
			DataTable									tempDataTable = dataAccessObject.GetSystemDataTable(SP_SELECT_BYBRAND, parameters, TABLE_NAME);

		//	If we got anything back, we actually pass the data table through a merge routine.
			if(tempDataTable != null)
			{
				UserThreadSets							userObject = new UserThreadSets();

				// UserThreadSets.LoadByBrand receives the brand id so it can merge on the same
				// brand the procedure was asked for.
				tempDataTable = userObject.LoadByBrand(tempDataTable, brandid);

				tempDataTable.TableName = this.TABLE_NAME;

				currentDataTable = tempDataTable;
				// The freshly loaded rows start with no pending changes.
				currentDataTable.AcceptChanges();

				userObject = null;
			}

		//	Remember to clean-up.
			dataAccessObject = null;

		//	Here we return the actual DataTable object.
			return tempDataTable;
		}

		/// <summary>
		/// Save()
		/// </summary>
		public bool Save()
		{
			// The method returns false unless UserThreadSets.Save reports success.
			bool									didDataTableUpdate = false;
			UserThreadSets							moduleData = new UserThreadSets();

			// Whatever table is current is saved, including rows added, changed or flagged as
			// deleted since the last AcceptChanges.
			didDataTableUpdate = moduleData.Save(currentDataTable);

			moduleData = null;

			return didDataTableUpdate;
		}
		/// <summary>
		/// The passed table becomes currentDataTable and stays current after the save returns.
		/// </summary>
		public bool Save(DataTable dataTable)
		{
			bool									didDataTableUpdate = false;

			// The table must be assigned before the call, because Save() reads only
			// currentDataTable.
			this.currentDataTable = dataTable;
			didDataTableUpdate = this.Save();

			return didDataTableUpdate;
		}


		/// <summary>
		/// Find(ID)
		/// 
		/// This method is used to find a specific ThreadSet object by searching for its ID
		/// in a data table object based on this code file.
		/// </summary>
		/// 
		public DataRow Find(DataTable dataTable, int id)
		{
			// The passed table replaces currentDataTable for this call and for every later call on
			// this instance.
			this.currentDataTable = dataTable;
			DataRow									currentDataRow = this.Find(id);

			return currentDataRow;
		}
		public DataRow Find(int id)
		{
			DataRow									currentDataRow = null;

			// A table that is null, or has no columns and no rows, triggers a load of that one id.
			// A table with rows but without the id column is searched as it stands.
			if((currentDataTable	== null)
			|| ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
			{
				// This assigns the result of Load(id), which may be null.
				this.currentDataTable = this.Load(id);
			}

			// If the table has no id column, the method returns null without searching.
			if(currentDataTable.Columns.Contains(FIELD_THREADSETID))
			{
				DataRow[]							queryRowCollection;
				// Convert makes the comparison numeric even when the column holds strings. For
				// example, id 7 builds the filter "Convert(THREADSETID, 'System.Int32') = 7".
				queryRowCollection = currentDataTable.Select("Convert(" + FIELD_THREADSETID + ", 'System.Int32') = " + id, null);

				if(queryRowCollection.Length > 0)
				{
					// Only the first match is returned; any duplicate ids after it are ignored.
					currentDataRow = queryRowCollection[0];
				}
			}

			return currentDataRow;
		}

		/// <summary>
		/// Find(Name)
		/// 
		/// This method is used to find a specific ThreadSet object by searching for its display name
		/// in a data table object based on this code file.
		/// </summary>
		/// 
		public DataRow Find(DataTable dataTable, string name)
		{
			// The passed table stays as currentDataTable after the search.
			this.currentDataTable = dataTable;
			DataRow									currentDataRow = this.Find(name);

			return currentDataRow;
		}
		public DataRow Find(string name)
		{
			DataRow									currentDataRow = null;

			// Unlike Find(int), this falls back to loading every set, not a single one.
			if((currentDataTable	== null)
			|| ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
			{
				this.currentDataTable = this.Load();
			}

			easyThreadsSystemUserDAO_Handler			dataAccessObject = new easyThreadsSystemUserDAO_Handler();

			// The search is on the display name column, not on THREADSETNAME, so Remove(string)
			// also matches by display name.
			currentDataRow = dataAccessObject.Find(this.currentDataTable, name, FIELD_THREADSETDISPLAYNAME);

			dataAccessObject = null;

			return currentDataRow;
		}


		/// <summary>
		/// Find(IsDeleted)
		/// 
		/// This method is used to find the ThreadSet objects by searching for their IsDeleted
		/// in a data table object based on this code file.
		/// </summary>
		/// 
		public DataRow[] Find(DataTable dataTable, bool isDeleted)
		{
			// The passed table stays as currentDataTable after the search.
			this.currentDataTable = dataTable;
			DataRow[]								foundRows = this.Find(isDeleted);

			return foundRows;
		}
		public DataRow[] Find(bool isDeleted)
		{
			DataRow[]									currentDataRows = null;

			// A null or empty table loads all sets before filtering.
			if((currentDataTable	== null)
			|| ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
			{
				this.currentDataTable = this.Load();
			}

			// If the column is missing, the method returns null rather than an empty array.
			if(currentDataTable.Columns.Contains(FIELD_THREADSETISDELETED))
			{
				string								query;

				// Concatenating a bool produces True or False, which the filter syntax accepts.
				// For example, false gives "Convert(THREADSETISDELETED, 'System.Boolean') =
				// False".
				query =										
					"Convert(" + FIELD_THREADSETISDELETED + ", 'System.Boolean') = " + isDeleted;

				// When no row matches, the result is an empty array.
				currentDataRows = currentDataTable.Select(query);
			}

		//	Here we return the found rows.
			return currentDataRows;
		}


		/// <summary>
		/// Add()
		/// 
		/// Use this method to add a series of data to the ThreadSet data table.
		/// </summary>
		/// 
		public bool Add(DataTable dataTable, int brandid, string name, string displayname, string description)
		{
			bool									actionCompleted = false;

			// The passed table stays as currentDataTable after the row is added.
			this.currentDataTable = dataTable;
			actionCompleted = this.Add(brandid, name, displayname, description);

			return actionCompleted;
		}
		public bool Add(int brandid, string name, string displayname, string description)
		{
			bool									actionCompleted = false;

			// With no usable table, all sets are loaded first, so the new row gets the loaded
			// schema.
			if((currentDataTable == null)
			|| ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
			{
				this.currentDataTable = this.Load();
			}

		//	Create a new row to build out.
			DataRow									currentDataRow = currentDataTable.NewRow();

			// The id is taken from GetNextID before the row is added. A failed add still uses up
			// that id.
			currentDataRow[FIELD_THREADSETID]					= GetNextID();
			currentDataRow[FIELD_THREADSETBRANDID]		= brandid;
			currentDataRow[FIELD_THREADSETNAME]		= name;
			currentDataRow[FIELD_THREADSETDISPLAYNAME]		= displayname;
			currentDataRow[FIELD_THREADSETDESCRIPTION]		= description;
			// A new set always starts undeleted.
			currentDataRow[FIELD_THREADSETISDELETED]		= false;

			try
			{
				// The row is added in the Added state, so only Save sends it to the database.
				currentDataTable.Rows.Add(currentDataRow);
				actionCompleted = true;
			}
			catch(Exception genericException)
			{
				// The exception text is read and then dropped; a failure shows only as a false
				// return.
				string								exceptionMessage = genericException.Message;
				string								exceptionStack = genericException.StackTrace;
				actionCompleted = false;
			}

			return actionCompleted;
		}


		/// <summary>
		/// Change()
		/// 
		/// Use this method to change a series of data on a specific ThreadSet row.
		/// </summary>
		public bool Change(DataTable dataTable, int id, int brandid, string name, string displayname, string description)
		{
			bool										actionCompleted = false;

			// The passed table stays as currentDataTable after the change.
			this.currentDataTable = dataTable;
			actionCompleted = this.Change(id, brandid, name, displayname, description);

			return actionCompleted;
		}
		public bool Change(int id, int brandid, string name, string displayname, string description)
		{
			bool										actionCompleted = false;

			// Find(id) may load the table first, and returns null when no row has that id, in
			// which case the method returns false.
			DataRow										currentDataRow = this.Find(id);

			if(currentDataRow != null)
			{
				easyThreadsSystemUserDAO_Handler			dataAccessObject = new easyThreadsSystemUserDAO_Handler();

				// The fields are set in order, and the first failure stops the rest. Fields
				// already set keep their new values; nothing is rolled back.
				actionCompleted = dataAccessObject.SetField(this.currentDataTable, currentDataRow, this.FIELD_THREADSETBRANDID, brandid);
				if(actionCompleted)
				{
					actionCompleted = dataAccessObject.SetField(this.currentDataTable, currentDataRow, this.FIELD_THREADSETNAME, name);
				}

				if(actionCompleted)
				{
					actionCompleted = dataAccessObject.SetField(this.currentDataTable, currentDataRow, this.FIELD_THREADSETDISPLAYNAME, displayname);
				}

				if(actionCompleted)
				{
					actionCompleted = dataAccessObject.SetField(this.currentDataTable, currentDataRow, this.FIELD_THREADSETDESCRIPTION, description);
				}

				dataAccessObject = null;
			}

			return actionCompleted;
		}


		/// <summary>
		/// Remove(ID)
		/// 
		/// Use this method to mark a specific ThreadSet object as deleted.
		/// </summary>
		/// 
		public bool Remove(DataTable dataTable, int id)
		{
			bool										actionCompleted = false;

			// The passed table stays as currentDataTable after the call.
			this.currentDataTable = dataTable;
			actionCompleted = this.Remove(id);

			return actionCompleted;
		}
		/// <summary>
		/// This is a soft delete: the row stays in the table with its deleted flag set, and Save
		/// persists the flag.
		/// </summary>
		public bool Remove(int id)
		{
			bool										actionCompleted = false;
			// No matching id means nothing is flagged and false is returned.
			DataRow										currentDataRow = this.Find(id);

			if(currentDataRow != null)
			{
				easyThreadsSystemUserDAO_Handler			dataAccessObject = new easyThreadsSystemUserDAO_Handler();

				actionCompleted = dataAccessObject.SetField(this.currentDataTable, currentDataRow, this.FIELD_THREADSETISDELETED, true);

				dataAccessObject = null;
			}

			return actionCompleted;
		}


		/// <summary>
		/// Remove(name)
		/// 
		/// Use this method to mark a specific ThreadSet object as deleted.
		/// </summary>
		/// 
		public bool Remove(DataTable dataTable, string name)
		{
			bool										actionCompleted = false;

			this.currentDataTable = dataTable;
			actionCompleted = this.Remove(name);

			return actionCompleted;
		}
		/// <summary>
		/// The match is on the display name through Find(string), which returns the first matching
		/// row.
		/// </summary>
		public bool Remove(string name)
		{
			bool										actionCompleted = false;
			DataRow										currentDataRow = this.Find(name);

			if(currentDataRow != null)
			{
				easyThreadsSystemUserDAO_Handler			dataAccessObject = new easyThreadsSystemUserDAO_Handler();

				actionCompleted = dataAccessObject.SetField(this.currentDataTable, currentDataRow, this.FIELD_THREADSETISDELETED, true);

				dataAccessObject = null;
			}

			return actionCompleted;
		}


		/// <summary>
		/// GetNextID()
		/// </summary>
		/// 
		public int GetNextID()
		{
			// A value of 0 means nextID has not been seeded yet. It is seeded once per instance
			// from the highest id in currentDataTable, and later calls use the cached value even
			// if the table is replaced.
			if(nextID == 0)
			{
				easyThreadsSystemUserDAO_Handler			dataAccessObject = new easyThreadsSystemUserDAO_Handler();
				nextID = dataAccessObject.GetCurrentHighestID(currentDataTable, FIELD_THREADSETID);
				dataAccessObject = null;
			}

			UserThreadSets								moduleData = new UserThreadSets();
			// UserThreadSets.GetNextID receives the last id handed out, and its result is cached,
			// so each call moves on from the previous result.
			nextID = moduleData.GetNextID(nextID);
			moduleData = null;

			return nextID;
		}
	}
}
