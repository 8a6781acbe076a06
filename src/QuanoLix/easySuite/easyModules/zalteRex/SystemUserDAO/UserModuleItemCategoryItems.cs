/*
 * Moves links between a module, a module item and a category item between an in-memory system
 * DataTable and a user store, running stored procedures through zalteRexSystemUserDAO_Handler. The
 * Load overloads fetch all stored rows, one id, one module, or one module and module item, and
 * hand the result to the handler's LoadUserData along with the system table. The Save overloads
 * send each changed system row to SaveData, which branches on RowState. Added and Modified rows
 * end in an upsert checked against a snapshot of stored rows taken when the save starts, and
 * Deleted rows call the delete sproc. Find, Exists and IsChanged support those checks, and
 * GetNextID keeps the last issued id in nextID between calls.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO
{
	public class UserModuleItemCategoryItems
	{
		public DataTable currentDataTable;
		/// <summary>
		/// Table name given to every DataTable fetched through GetUserDataTable and to the max-id
		/// lookup.
		/// </summary>
		public readonly string TABLE_NAME = "MODULEITEMCATEGORYITEM";
		public readonly string PLURAL_TABLE_NAME = "MODULEITEMCATEGORYITEMS";
		public readonly string CATEGORYITEM_TABLE_NAME = "CATEGORYITEM";
		public readonly string MODULE_TABLE_NAME = "MODULE";

		/// <summary>
		/// Key column: every lookup and merge here matches on it, and the Select filters are built
		/// by appending an int, e.g. MODULEITEMCATEGORYITEMID = 42.
		/// </summary>
		public readonly string FIELD_MODULEITEMCATEGORYITEMID = "MODULEITEMCATEGORYITEMID";
		public readonly string FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID = "MODULEITEMCATEGORYITEMCATEGORYITEMID";
		public readonly string FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMNAME = "MODULEITEMCATEGORYITEMCATEGORYITEMNAME";
		public readonly string FIELD_MODULEITEMCATEGORYITEMMODULEID = "MODULEITEMCATEGORYITEMMODULEID";
		public readonly string FIELD_MODULEITEMCATEGORYITEMMODULENAME = "MODULEITEMCATEGORYITEMMODULENAME";
		public readonly string FIELD_MODULEITEMCATEGORYITEMMODULEITEMID = "MODULEITEMCATEGORYITEMMODULEITEMID";
		public readonly string FIELD_MODULEITEMCATEGORYITEMMODULEITEMNAME = "MODULEITEMCATEGORYITEMMODULEITEMNAME";
		public readonly string FIELD_MODULEITEMCATEGORYITEMLASTUPDATED = "MODULEITEMCATEGORYITEMLASTUPDATED";
		public readonly string FIELD_MODULEITEMCATEGORYITEMISDELETED = "MODULEITEMCATEGORYITEMISDELETED";
		/// <summary>
		/// IsChanged compares this column, so both the stored row and the system row must carry it
		/// or the column lookup throws.
		/// </summary>
		public readonly string FIELD_CHANGECODE = "CHANGECODE";
		public readonly string FIELD_CATEGORYITEMID = "CATEGORYITEMID";
		public readonly string FIELD_MODULEID = "MODULEID";

		/// <summary>
		/// SELECT takes one id, SELECT_BYMODULE one module id, SELECT_BYMODULEITEM a module id then
		/// a module item id, INSERT and UPDATE five values, DELETE one id.
		/// </summary>
		public readonly string SP_SELECT = "MODULEITEMCATEGORYITEM_SELECT";
		public readonly string SP_SELECT_ALL = "MODULEITEMCATEGORYITEM_SELECT_ALL";
		public readonly string SP_SELECT_BYMODULE = "MODULEITEMCATEGORYITEM_SELECT_BYMODULE";
		public readonly string SP_SELECT_BYMODULEITEM = "MODULEITEMCATEGORYITEM_SELECT_BYMODULEITEM";
		public readonly string SP_SELECT_MAXID = "MODULEITEMCATEGORYITEM_SELECT_MAXID";
		public readonly string SP_INSERT = "MODULEITEMCATEGORYITEM_INSERT";
		public readonly string SP_UPDATE = "MODULEITEMCATEGORYITEM_UPDATE";
		public readonly string SP_DELETE = "MODULEITEMCATEGORYITEM_DELETE";

		/// <summary>
		/// Slot numbers for the OleDbParameter arrays; several methods use them only for their
		/// value, so check each call site for what actually lands in a slot.
		/// </summary>
		public readonly int MODULEITEMCATEGORYITEMID_INDEX = 0;
		public readonly int MODULEITEMCATEGORYITEMMODULEID_INDEX = 1;
		public readonly int MODULEITEMCATEGORYITEMMODULEITEMID_INDEX = 2;
		public readonly int MODULEITEMCATEGORYITEMCATEGORYITEMID_INDEX = 3;
		public readonly int MODULEITEMCATEGORYITEMLASTUPDATED_INDEX = 4;
		public readonly int MODULEITEMCATEGORYITEMISDELETED_INDEX = 5;
		public readonly int MODULEITEMCATEGORYITEMCHANGECODE_INDEX = 6;

		public readonly string MODULEITEMCATEGORYITEMID_PARAMETERNAME = "@ModuleItemCategoryItemID";
		public readonly string MODULEITEMCATEGORYITEMMODULEID_PARAMETERNAME = "@ModuleItemCategoryItemModuleID";
		public readonly string MODULEITEMCATEGORYITEMMODULEITEMID_PARAMETERNAME = "@ModuleItemCategoryItemModuleItemID";
		public readonly string MODULEITEMCATEGORYITEMCATEGORYITEMID_PARAMETERNAME = "@ModuleItemCategoryItemCategoryItemID";
		public readonly string MODULEITEMCATEGORYITEMLASTUPDATED_PARAMETERNAME = "@ModuleItemCategoryItemLastUpdated";
		public readonly string MODULEITEMCATEGORYITEMISDELETED_PARAMETERNAME = "@ModuleItemCategoryItemIsDeleted";
		public readonly string MODULEITEMCATEGORYITEMCHANGECODE_PARAMETERNAME = "@ModuleItemCategoryItemChangeCode";

		/// <summary>
		/// Last id returned by GetNextID; it is fed back to the handler on the next call and can be
		/// reseeded through GetNextID(int).
		/// </summary>
		private int nextID = 0;

		public UserModuleItemCategoryItems()
		{
		}

		#region Load
		/// <summary>
		/// Select-all runs with no parameters; the key and deleted-flag column names go to
		/// LoadUserData, and callers must use the returned table rather than assume the argument
		/// was changed in place.
		/// </summary>
		public DataTable Load(DataTable systemDataTable)
		{
			zalteRexSystemUserDAO_Handler userDAOHandler = new zalteRexSystemUserDAO_Handler();
			DataTable userDataTable = userDAOHandler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
			systemDataTable = userDAOHandler.LoadUserData(systemDataTable, userDataTable, FIELD_MODULEITEMCATEGORYITEMID, FIELD_MODULEITEMCATEGORYITEMISDELETED);
			userDAOHandler = null;
			userDataTable = null;
			return systemDataTable;
		}

		/// <summary>
		/// The id goes in slot 0 for the select sproc and is also passed to LoadUserData.
		/// </summary>
		public DataTable Load(DataTable systemDataTable, int id)
		{
			zalteRexSystemUserDAO_Handler userDAOHandler = new zalteRexSystemUserDAO_Handler();
			OleDbParameter[] parameter = new OleDbParameter[1];
			OleDbParameter param = new OleDbParameter(MODULEITEMCATEGORYITEMID_PARAMETERNAME, id);
			parameter[MODULEITEMCATEGORYITEMID_INDEX] = param;
			DataTable userDataTable = userDAOHandler.GetUserDataTable(SP_SELECT, parameter, TABLE_NAME);
			systemDataTable = userDAOHandler.LoadUserData(systemDataTable, userDataTable, FIELD_MODULEITEMCATEGORYITEMID, FIELD_MODULEITEMCATEGORYITEMISDELETED, id);
			userDAOHandler = null;
			userDataTable = null;
			return systemDataTable;
		}

		/// <summary>
		/// The module id is the only parameter, so it sits in slot 0 (the ID index constant is used
		/// for its value 0); the module id column and value also go to LoadUserData.
		/// </summary>
		public DataTable LoadByModule(DataTable systemDataTable, int moduleid)
		{
			zalteRexSystemUserDAO_Handler userDAOHandler = new zalteRexSystemUserDAO_Handler();
			OleDbParameter[] parameter = new OleDbParameter[1];
			OleDbParameter param = new OleDbParameter(MODULEITEMCATEGORYITEMMODULEID_PARAMETERNAME, moduleid);
			parameter[MODULEITEMCATEGORYITEMID_INDEX] = param;
			DataTable userDataTable = userDAOHandler.GetUserDataTable(SP_SELECT_BYMODULE, parameter, TABLE_NAME);
			systemDataTable = userDAOHandler.LoadUserData(systemDataTable, userDataTable, FIELD_MODULEITEMCATEGORYITEMID, FIELD_MODULEITEMCATEGORYITEMISDELETED, FIELD_MODULEITEMCATEGORYITEMMODULEID, moduleid);
			userDAOHandler = null;
			userDataTable = null;
			return systemDataTable;
		}

		/// <summary>
		/// Slot 0 holds the module id and slot 1 the module item id, in that order; both column
		/// names and both values go to LoadUserData.
		/// </summary>
		public DataTable LoadByModuleItem(DataTable systemDataTable, int moduleid, int moduleitemid)
		{
			zalteRexSystemUserDAO_Handler userDAOHandler = new zalteRexSystemUserDAO_Handler();
			OleDbParameter[] parameter = new OleDbParameter[2];
			OleDbParameter param = new OleDbParameter(MODULEITEMCATEGORYITEMMODULEID_PARAMETERNAME, moduleid);
			parameter[MODULEITEMCATEGORYITEMID_INDEX] = param;
			param = new OleDbParameter(MODULEITEMCATEGORYITEMMODULEITEMID_PARAMETERNAME, moduleitemid);
			parameter[MODULEITEMCATEGORYITEMMODULEID_INDEX] = param;
			DataTable userDataTable = userDAOHandler.GetUserDataTable(SP_SELECT_BYMODULEITEM, parameter, TABLE_NAME);
			systemDataTable = userDAOHandler.LoadUserData(systemDataTable, userDataTable, FIELD_MODULEITEMCATEGORYITEMID, FIELD_MODULEITEMCATEGORYITEMISDELETED, FIELD_MODULEITEMCATEGORYITEMMODULEID, FIELD_MODULEITEMCATEGORYITEMMODULEITEMID, moduleid, moduleitemid);
			userDAOHandler = null;
			userDataTable = null;
			return systemDataTable;
		}
		#endregion

		#region Save
		/// <summary>
		/// The store snapshot is fetched once and passed through every SaveData call, so existence
		/// checks in Create and Update see the store as it was before this save. A null
		/// systemDataTable writes nothing, and every path that completes returns true.
		/// </summary>
		public bool Save(DataTable systemDataTable)
		{
			zalteRexSystemUserDAO_Handler userDAOHandler = new zalteRexSystemUserDAO_Handler();
			DataTable userDataTable = userDAOHandler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
			if (systemDataTable != null)
			{
				foreach (DataRow systemDataRow in systemDataTable.Rows)
				{
					if (systemDataRow.RowState != DataRowState.Unchanged)
					{
						userDataTable = SaveData(userDataTable, systemDataRow);
					}
				}
			}
			// AcceptChanges here touches only the fetched snapshot; the rows of systemDataTable
			// keep their RowState after this call.
			userDataTable.AcceptChanges();
			userDAOHandler = null;
			userDataTable = null;
			return true;
		}

		/// <summary>
		/// The snapshot holds only this id. Only the first system row with the id is considered,
		/// and only if it is not Unchanged; without the key column nothing is written. The system
		/// table is returned as given.
		/// </summary>
		public DataTable Save(DataTable systemDataTable, int id)
		{
			zalteRexSystemUserDAO_Handler userDAOHandler = new zalteRexSystemUserDAO_Handler();
			OleDbParameter[] parameter = new OleDbParameter[1];
			OleDbParameter param = new OleDbParameter(MODULEITEMCATEGORYITEMID_PARAMETERNAME, id);
			parameter[MODULEITEMCATEGORYITEMID_INDEX] = param;
			DataTable userDataTable = userDAOHandler.GetUserDataTable(SP_SELECT, parameter, TABLE_NAME);
			if (systemDataTable.Columns.Contains(FIELD_MODULEITEMCATEGORYITEMID))
			{
				DataRow[] systemDataRow = systemDataTable.Select(FIELD_MODULEITEMCATEGORYITEMID + " = " + id);
				if (systemDataRow != null)
				{
					if (systemDataRow.Length > 0)
					{
						if (systemDataRow[0].RowState != DataRowState.Unchanged)
						{
							userDataTable = SaveData(userDataTable, systemDataRow[0]);
						}
					}
				}
			}
			userDAOHandler = null;
			userDataTable = null;
			return systemDataTable;
		}

		/// <summary>
		/// Added rows take the insert path, Modified the update path, Deleted the delete path;
		/// Detached and Unchanged rows fall through and the snapshot comes back untouched.
		/// </summary>
		private DataTable SaveData(DataTable userDataTable, DataRow systemDataRow)
		{
			switch (systemDataRow.RowState)
			{
				case DataRowState.Added:
					// A link flagged deleted before it was ever stored (its project's Add undone) is
					// not stored; a stored one is updated.
					if (!Convert.ToBoolean(systemDataRow[FIELD_MODULEITEMCATEGORYITEMISDELETED]) || Exists(userDataTable, Convert.ToInt32(systemDataRow[FIELD_MODULEITEMCATEGORYITEMID].ToString())))
					{
						// Create checks the snapshot again and switches to an update when the id
						// is there, so an Added row already stored is written through the update
						// sproc.
						userDataTable = Create(userDataTable, systemDataRow);
					}
					break;
				case DataRowState.Modified:
					userDataTable = Update(userDataTable, systemDataRow);
					break;
				case DataRowState.Deleted:
					userDataTable = Delete(userDataTable, systemDataRow);
					break;
			}
			return userDataTable;
		}

		/// <summary>
		/// The ADD change code name is taken with Enum.GetName and upper-cased before being passed
		/// on.
		/// </summary>
		private DataTable Create(DataTable userDataTable, DataRow systemDataRow)
		{
			string currentChangeCodeText = Enum.GetName(typeof(zalteRexSystemUserDAO_Handler.ChangeCode), zalteRexSystemUserDAO_Handler.ChangeCode.ADD).ToString().ToUpper();
			userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
			return userDataTable;
		}

		/// <summary>
		/// The id is read through ToString and Convert.ToInt32, so a DBNull id (empty string)
		/// throws FormatException before any sproc call. A stored id goes to Update; otherwise the
		/// insert sproc runs.
		/// </summary>
		private DataTable Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
		{
			int id = Convert.ToInt32(systemDataRow[FIELD_MODULEITEMCATEGORYITEMID].ToString());
			zalteRexSystemUserDAO_Handler userDAOHandler = new zalteRexSystemUserDAO_Handler();
			QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions cFormatFunctions = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();
			bool dataExists = Exists(userDataTable, id);
			if (dataExists == true)
			{
				userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
			}
			else
			{
				// Insert arguments by slot: 0 id, 1 module id, 2 module item id, 3 category item
				// id, 4 deleted flag (placed with the last-updated index constant, whose value is
				// 4).
				OleDbParameter[] param = new OleDbParameter[5];
				OleDbParameter moduleitemItemCategoryItemIDParam = new OleDbParameter(MODULEITEMCATEGORYITEMID_PARAMETERNAME, systemDataRow[FIELD_MODULEITEMCATEGORYITEMID]);
				param[MODULEITEMCATEGORYITEMID_INDEX] = moduleitemItemCategoryItemIDParam;
				OleDbParameter moduleitemModuleIDParam = new OleDbParameter(MODULEITEMCATEGORYITEMMODULEID_PARAMETERNAME, systemDataRow[FIELD_MODULEITEMCATEGORYITEMMODULEID]);
				param[MODULEITEMCATEGORYITEMMODULEID_INDEX] = moduleitemModuleIDParam;
				OleDbParameter moduleitemModuleItemIDParam = new OleDbParameter(MODULEITEMCATEGORYITEMMODULEITEMID_PARAMETERNAME, systemDataRow[FIELD_MODULEITEMCATEGORYITEMMODULEITEMID]);
				param[MODULEITEMCATEGORYITEMMODULEITEMID_INDEX] = moduleitemModuleItemIDParam;
				OleDbParameter moduleitemItemCategoryItemCategoryItemIDParam = new OleDbParameter(MODULEITEMCATEGORYITEMCATEGORYITEMID_PARAMETERNAME, systemDataRow[FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID]);
				param[MODULEITEMCATEGORYITEMCATEGORYITEMID_INDEX] = moduleitemItemCategoryItemCategoryItemIDParam;
				OleDbParameter moduleitemItemCategoryItemLastUpdatedParam = new OleDbParameter(MODULEITEMCATEGORYITEMISDELETED_PARAMETERNAME, systemDataRow[FIELD_MODULEITEMCATEGORYITEMISDELETED]);
				param[MODULEITEMCATEGORYITEMLASTUPDATED_INDEX] = moduleitemItemCategoryItemLastUpdatedParam;
				bool executeSuccess = userDAOHandler.ExecuteSproc(SP_INSERT, param, userDAOHandler.UserConnectionString);
			}
			userDAOHandler = null;
			cFormatFunctions = null;
			return userDataTable;
		}

		/// <summary>
		/// Same as the insert wrapper, but with the CHANGE change code name.
		/// </summary>
		private DataTable Update(DataTable userDataTable, DataRow systemDataRow)
		{
			string currentChangeCodeText = Enum.GetName(typeof(zalteRexSystemUserDAO_Handler.ChangeCode), zalteRexSystemUserDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();
			userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
			return userDataTable;
		}

		/// <summary>
		/// Mirrors Create against the same snapshot. A missing id goes to Create, which finds it
		/// still missing and inserts, so the two never call each other in a loop. A stored id is
		/// written only when IsChanged reports a difference.
		/// </summary>
		private DataTable Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
		{
			int id = Convert.ToInt32(systemDataRow[FIELD_MODULEITEMCATEGORYITEMID].ToString());
			zalteRexSystemUserDAO_Handler userDAOHandler = new zalteRexSystemUserDAO_Handler();
			QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions cFormatFunctions = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();
			bool dataExists = Exists(userDataTable, id);
			if (dataExists != true)
			{
				userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
			}
			else
			{
				DataRow userDataRow = Find(userDataTable, id);
				bool dataChanged = false;
				if (userDataRow != null)
				{
					dataChanged = IsChanged(userDataRow, systemDataRow);
				}
				else
				{
					dataChanged = true;
				}
				if (dataChanged == true)
				{
					// Update arguments by slot: 0 module id, 1 module item id, 2 category item id,
					// 3 deleted flag, 4 id, so the key comes last; the index constants serve only
					// as numbers here.
					OleDbParameter[] param = new OleDbParameter[5];
					OleDbParameter moduleitemWebPageIDParam = new OleDbParameter(MODULEITEMCATEGORYITEMID_PARAMETERNAME, systemDataRow[FIELD_MODULEITEMCATEGORYITEMID]);
					param[MODULEITEMCATEGORYITEMLASTUPDATED_INDEX] = moduleitemWebPageIDParam;
					OleDbParameter moduleitemCategoryItemIDParam = new OleDbParameter(MODULEITEMCATEGORYITEMMODULEID_PARAMETERNAME, systemDataRow[FIELD_MODULEITEMCATEGORYITEMMODULEID]);
					param[MODULEITEMCATEGORYITEMID_INDEX] = moduleitemCategoryItemIDParam;
					OleDbParameter moduleitemContentHeaderIDParam = new OleDbParameter(MODULEITEMCATEGORYITEMMODULEITEMID_PARAMETERNAME, systemDataRow[FIELD_MODULEITEMCATEGORYITEMMODULEITEMID]);
					param[MODULEITEMCATEGORYITEMMODULEID_INDEX] = moduleitemContentHeaderIDParam;
					OleDbParameter moduleitemWebPagePositionIDParam = new OleDbParameter(MODULEITEMCATEGORYITEMCATEGORYITEMID_PARAMETERNAME, systemDataRow[FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID]);
					param[MODULEITEMCATEGORYITEMMODULEITEMID_INDEX] = moduleitemWebPagePositionIDParam;
					OleDbParameter moduleitemLastUpdatedParam = new OleDbParameter(MODULEITEMCATEGORYITEMISDELETED_PARAMETERNAME, systemDataRow[FIELD_MODULEITEMCATEGORYITEMISDELETED]);
					param[MODULEITEMCATEGORYITEMCATEGORYITEMID_INDEX] = moduleitemLastUpdatedParam;
					bool executeSuccess = userDAOHandler.ExecuteSproc(SP_UPDATE, param, userDAOHandler.UserConnectionString);
				}
			}
			userDAOHandler = null;
			cFormatFunctions = null;
			return userDataTable;
		}

		/// <summary>
		/// Marks the row's deleted flag and checks the store directly instead of the snapshot. When
		/// the id is not stored, the row is first sent through Create with the DELETE code; then
		/// the delete sproc runs with the id in slot 0.
		/// </summary>
		private DataTable Delete(DataTable userDataTable, DataRow systemDataRow)
		{
			zalteRexSystemUserDAO_Handler userDAOHandler = new zalteRexSystemUserDAO_Handler();
			string currentChangeCodeText = Enum.GetName(typeof(zalteRexSystemUserDAO_Handler.ChangeCode), zalteRexSystemUserDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();
			int id = Convert.ToInt32(systemDataRow[FIELD_MODULEITEMCATEGORYITEMID].ToString());
			systemDataRow[FIELD_MODULEITEMCATEGORYITEMISDELETED] = true;
			// This overload queries the store, adding one round trip for each deleted row.
			bool dataExists = Exists(id);
			if (!(dataExists == true))
			{
				userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
			}
			OleDbParameter[] param = new OleDbParameter[1];
			OleDbParameter moduleitemItemCategoryItemIDParam = new OleDbParameter(MODULEITEMCATEGORYITEMID_PARAMETERNAME, systemDataRow[FIELD_MODULEITEMCATEGORYITEMID]);
			param[MODULEITEMCATEGORYITEMID_INDEX] = moduleitemItemCategoryItemIDParam;
			bool executeSuccess = userDAOHandler.ExecuteSproc(SP_DELETE, param, userDAOHandler.UserConnectionString);
			userDAOHandler = null;
			return userDataTable;
		}
		#endregion

		#region Find
		/// <summary>
		/// Queries the store for the id and filters the result again on the key column; Select
		/// returns an empty array when the id is not stored.
		/// </summary>
		public DataRow[] Find(int id)
		{
			zalteRexSystemUserDAO_Handler userDAOHandler = new zalteRexSystemUserDAO_Handler();
			OleDbParameter[] parameter = new OleDbParameter[1];
			OleDbParameter param = new OleDbParameter(MODULEITEMCATEGORYITEMID_PARAMETERNAME, id);
			parameter[MODULEITEMCATEGORYITEMID_INDEX] = param;
			DataTable systemDataTable = userDAOHandler.GetUserDataTable(SP_SELECT, parameter, TABLE_NAME);
			DataRow[] systemDataRow = systemDataTable.Select(FIELD_MODULEITEMCATEGORYITEMID + " = " + id);
			userDAOHandler = null;
			systemDataTable = null;
			return systemDataRow;
		}

		/// <summary>
		/// Searches a table already in memory and returns the first row with the id, or null; the
		/// table needs the key column for Select to evaluate.
		/// </summary>
		public DataRow Find(DataTable userDataTable, int id)
		{
			DataRow userDataRow = null;
			DataRow[] systemDataRow = userDataTable.Select(FIELD_MODULEITEMCATEGORYITEMID + " = " + id);
			if (systemDataRow != null)
			{
				if (systemDataRow.Length > 0)
				{
					userDataRow = systemDataRow[0];
				}
			}
			return userDataRow;
		}

		/// <summary>
		/// Queries the store by module only, then narrows in memory. Example: moduleID 3,
		/// moduleItemID 8, categoryItemID 12 fetches every link of module 3 and filters on module
		/// item 8 AND category item 12, returning the first match or null.
		/// </summary>
		public DataRow Find(int moduleID, int moduleItemID, int categoryItemID)
		{
			DataRow userDataRow = null;
			zalteRexSystemUserDAO_Handler userDAOHandler = new zalteRexSystemUserDAO_Handler();
			OleDbParameter[] parameter = new OleDbParameter[1];
			OleDbParameter param = new OleDbParameter(MODULEITEMCATEGORYITEMMODULEID_PARAMETERNAME, moduleID);
			parameter[MODULEITEMCATEGORYITEMID_INDEX] = param;
			DataTable systemDataTable = userDAOHandler.GetUserDataTable(SP_SELECT_BYMODULE, parameter, TABLE_NAME);
			DataRow[] systemDataRow = systemDataTable.Select(FIELD_MODULEITEMCATEGORYITEMMODULEITEMID + " = " + moduleItemID + " AND " + FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID + " = " + categoryItemID);
			if (systemDataRow != null)
			{
				if (systemDataRow.Length > 0)
				{
					userDataRow = systemDataRow[0];
				}
			}
			userDAOHandler = null;
			systemDataTable = null;
			return userDataRow;
		}

		/// <summary>
		/// The same three-key match, including the module id, done entirely on a table in memory
		/// with no store access.
		/// </summary>
		public DataRow Find(DataTable dataTable, int moduleID, int moduleItemID, int categoryItemID)
		{
			DataRow userDataRow = null;
			DataRow[] systemDataRow = dataTable.Select(FIELD_MODULEITEMCATEGORYITEMMODULEID + " = " + moduleID + " AND " + FIELD_MODULEITEMCATEGORYITEMMODULEITEMID + " = " + moduleItemID + " AND " + FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID + " = " + categoryItemID);
			if (systemDataRow != null)
			{
				if (systemDataRow.Length > 0)
				{
					userDataRow = systemDataRow[0];
				}
			}
			return userDataRow;
		}
		#endregion

		#region Exists
		/// <summary>
		/// Existence as the store sees it, with a fresh query on each call.
		/// </summary>
		public bool Exists(int id)
		{
			bool exists = false;
			DataRow[] systemDataRow = Find(id);
			if (systemDataRow.Length > 0)
			{
				exists = true;
			}
			return exists;
		}

		/// <summary>
		/// Existence within the given table only; Create, Update and SaveData use this overload
		/// against the save snapshot.
		/// </summary>
		public bool Exists(DataTable userdatatable, int id)
		{
			bool exists = false;
			DataRow systemDataRow = Find(userdatatable, id);
			if (systemDataRow != null)
			{
				exists = true;
			}
			return exists;
		}
		#endregion

		#region IsChanged
		/// <summary>
		/// Compares six columns as strings and ignores last-updated. Through ToString, DBNull and
		/// an empty string count as equal, and booleans compare as True or False. If either row is
		/// null the result is false.
		/// </summary>
		public bool IsChanged(DataRow userDataRow, DataRow systemDataRow)
		{
			bool changed = false;
			if (userDataRow != null && systemDataRow != null)
			{
				if (userDataRow[FIELD_MODULEITEMCATEGORYITEMID].ToString() != systemDataRow[FIELD_MODULEITEMCATEGORYITEMID].ToString()
					|| userDataRow[FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID].ToString() != systemDataRow[FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID].ToString()
					|| userDataRow[FIELD_MODULEITEMCATEGORYITEMMODULEID].ToString() != systemDataRow[FIELD_MODULEITEMCATEGORYITEMMODULEID].ToString()
					|| userDataRow[FIELD_MODULEITEMCATEGORYITEMMODULEITEMID].ToString() != systemDataRow[FIELD_MODULEITEMCATEGORYITEMMODULEITEMID].ToString()
					|| userDataRow[FIELD_MODULEITEMCATEGORYITEMISDELETED].ToString() != systemDataRow[FIELD_MODULEITEMCATEGORYITEMISDELETED].ToString()
					|| userDataRow[FIELD_CHANGECODE].ToString() != systemDataRow[FIELD_CHANGECODE].ToString())
				{
					changed = true;
				}
			}
			return changed;
		}
		#endregion
		#region GetNextID
		/// <summary>
		/// Passes the last id this instance issued, the max-id sproc, the table name and the key
		/// column to the handler, and keeps its answer for the next call.
		/// </summary>
		public int GetNextID()
		{
			zalteRexSystemUserDAO_Handler userDAOHandler = new zalteRexSystemUserDAO_Handler();
			nextID = userDAOHandler.GetNextID(nextID, SP_SELECT_MAXID, TABLE_NAME, FIELD_MODULEITEMCATEGORYITEMID);
			userDAOHandler = null;
			return nextID;
		}

		/// <summary>
		/// Reseeds nextID with the caller's value before delegating, so the handler receives that
		/// value instead of the last one issued here.
		/// </summary>
		public int GetNextID(int nextid)
		{
			nextID = nextid;
			nextID = GetNextID();
			return nextID;
		}
		#endregion
	}
}
