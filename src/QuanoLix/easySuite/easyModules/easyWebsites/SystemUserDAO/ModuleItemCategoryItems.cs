/*
 * Keeps the links between a module, a module item and a category item in a DataTable and edits
 * them in memory until Save hands the table to UserModuleItemCategoryItems. Each Load overload
 * gets rows from a stored procedure through easyWebsitesSystemUserDAO_Handler, passes them through
 * the matching UserModuleItemCategoryItems.Load, names the result and makes it currentDataTable.
 * The Find overloads filter currentDataTable with DataTable.Select and load it first when it is
 * null or has no columns and no rows. Add, Change, Remove and Unremove act on rows found that way,
 * and removal only sets the deleted flag. Every overload that takes a DataTable stores it in
 * currentDataTable before calling the overload without one, so all calls on an instance share that
 * one table.
 */
#region ***** GENERATED DATA ACCESS OBJECT: ModuleItemCategoryItems *****
using System;                          
using System.Data;                     
using System.Data.OleDb;               

namespace QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO
{
	public class  ModuleItemCategoryItems
	{
        #region *** FIELDS ***
        /// <summary>
        /// The working table for every method on this instance. Each successful Load replaces it,
        /// each overload taking a DataTable overwrites it, Add, Change, Remove and Unremove edit
        /// its rows, and Save sends it on.
        /// </summary>
        public DataTable currentDataTable; 

        /// <summary>
        /// Passed to GetSystemDataTable and set as TableName on every table a Load returns.
        /// </summary>
        public readonly string TABLE_NAME                                       = "MODULEITEMCATEGORYITEM";
        public readonly string PLURAL_TABLE_NAME                                = "MODULEITEMCATEGORYITEMS";
        public readonly string MODULE_TABLE_NAME                                = "MODULE";
        public readonly string CATEGORYITEM_TABLE_NAME                          = "CATEGORYITEM";

        /// <summary>
        /// Column names used both in Select filter strings and as row indexers. Find returns null
        /// when a column is missing, but Add's indexer assignments throw to the caller.
        /// </summary>
        public readonly string FIELD_MODULEITEMCATEGORYITEMID                   = "MODULEITEMCATEGORYITEMID";
        public readonly string  FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID      = "MODULEITEMCATEGORYITEMCATEGORYITEMID";
		public readonly string	FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMNAME    = "MODULEITEMCATEGORYITEMCATEGORYITEMNAME";
		public readonly string	FIELD_MODULEITEMCATEGORYITEMMODULEID            = "MODULEITEMCATEGORYITEMMODULEID";
		public readonly string	FIELD_MODULEITEMCATEGORYITEMMODULENAME          = "MODULEITEMCATEGORYITEMMODULENAME";
		public readonly string	FIELD_MODULEITEMCATEGORYITEMMODULEITEMID        = "MODULEITEMCATEGORYITEMMODULEITEMID";
		public readonly string	FIELD_MODULEITEMCATEGORYITEMMODULEITEMNAME      = "MODULEITEMCATEGORYITEMMODULEITEMNAME";
		public readonly string	FIELD_MODULEITEMCATEGORYITEMLASTUPDATED         = "MODULEITEMCATEGORYITEMLASTUPDATED";
		public readonly string	FIELD_MODULEITEMCATEGORYITEMISDELETED           = "MODULEITEMCATEGORYITEMISDELETED";
        public readonly string  FIELD_MODULEID                                  = "MODULEID";

        /// <summary>
        /// Stored procedure names handed to GetSystemDataTable. SP_SELECT takes one id,
        /// SP_SELECT_BYMODULE one module id, SP_SELECT_BYMODULEITEM a module id and then a module
        /// item id.
        /// </summary>
        public readonly string  SP_SELECT                                       = "MODULEITEMCATEGORYITEM_SELECT";
		public readonly string	SP_SELECT_ALL                                   = "MODULEITEMCATEGORYITEM_SELECT_ALL";
		public readonly string	SP_SELECT_BYMODULE                              = "MODULEITEMCATEGORYITEM_SELECT_BYMODULE";
		public readonly string	SP_SELECT_BYMODULEITEM                          = "MODULEITEMCATEGORYITEM_SELECT_BYMODULEITEM";
		public readonly string	SP_INSERT                                       = "MODULEITEMCATEGORYITEM_INSERT";
		public readonly string	SP_UPDATE       	                            = "MODULEITEMCATEGORYITEM_UPDATE";
		public readonly string	SP_DELETE       	       	                        = "MODULEITEMCATEGORYITEM_DELETE";

		/// <summary>
		/// These are used as slots in the parameter arrays. LoadByModule puts the module id in slot
		/// 0 through MODULEITEMCATEGORYITEMID_INDEX, and LoadByModuleItem fills slots 0 and 1.
		/// </summary>
		public readonly int     MODULEITEMCATEGORYITEMID_INDEX           = 0;
		public readonly int     MODULEITEMCATEGORYITEMMODULEID_INDEX     = 1;
		public readonly int     MODULEITEMCATEGORYITEMMODULEITEMID_INDEX = 2;
		public readonly int     MODULEITEMCATEGORYITEMCATEGORYID_INDEX   = 3;
		public readonly int     MODULEITEMCATEGORYITEMLASTUPDATED_INDEX  = 4;
		public readonly int     MODULEITEMCATEGORYITEMISDELETED_INDEX    = 5;
		public readonly int     MODULEITEMCATEGORYITEMCHANGECODE_INDEX   = 6;

		public readonly string  MODULEITEMCATEGORYITEMID_PARAMETERNAME                    = "@ModuleItemCategoryItemID";
		public readonly string  MODULEITEMCATEGORYITEMMODULEID_PARAMETERNAME              = "@ModuleItemCategoryItemModuleID";
		public readonly string  MODULEITEMCATEGORYITEMMODULEITEMID_PARAMETERNAME          = "@ModuleItemCategoryItemModuleItemID";
		public readonly string  MODULEITEMCATEGORYITEMCATEGORYID_PARAMETERNAME            = "@ModuleItemCategoryItemCategoryID";
		public readonly string  MODULEITEMCATEGORYITEMLASTUPDATED_PARAMETERNAME           = "@ModuleItemCategoryItemLastUpdated";
		public readonly string  MODULEITEMCATEGORYITEMISDELETED_PARAMETERNAME             = "@ModuleItemCategoryItemIsDeleted";
		public readonly string  MODULEITEMCATEGORYITEMCHANGECODE_PARAMETERNAME            = "@ModuleItemCategoryItemChangeCode";

        /// <summary>
        /// Cached last ID handed out, shared by every instance. Zero means it has not yet been
        /// seeded from the table's current highest ID.
        /// </summary>
        private static int nextID = 0;
        #endregion

        #region *** TABLE OPERATIONS ***
        public ModuleItemCategoryItems() {}

        /// <summary>
        /// Loads every row and returns the table, or null when the handler returns none.
        /// </summary>
        public DataTable Load()
        {
            easyWebsitesSystemUserDAO_Handler handler = new easyWebsitesSystemUserDAO_Handler();
            // Passes null parameters because the select-all procedure takes none.
            DataTable resultTable = handler.GetSystemDataTable(
                              SP_SELECT_ALL, null, TABLE_NAME);
            // When the handler returns null, currentDataTable keeps whatever table it held before.
            if (resultTable != null)
            {
                UserModuleItemCategoryItems userData = 
                              new UserModuleItemCategoryItems();
                // The table the user layer returns replaces the one from the handler, so the name
                // and AcceptChanges below apply to the user layer's table.
                resultTable = userData.Load(
                              resultTable);
                resultTable.TableName = TABLE_NAME;
                currentDataTable = resultTable;
                // Marks every loaded row unchanged, so only edits made after loading show up as
                // changes when Save runs.
                currentDataTable.AcceptChanges();
                userData = null;
            }
            handler = null;
            return resultTable;
        }

        /// <summary>
        /// Loads the rows for one id. Find(id) also uses it to fill an empty currentDataTable.
        /// </summary>
        public DataTable Load(int id)
        {
            easyWebsitesSystemUserDAO_Handler handler = new easyWebsitesSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(
							MODULEITEMCATEGORYITEMID_PARAMETERNAME, id);
            parameters[MODULEITEMCATEGORYITEMID_INDEX] = parameter;
            DataTable resultTable = handler.GetSystemDataTable(
                              SP_SELECT, parameters, TABLE_NAME);
            if (resultTable != null)
            {
                UserModuleItemCategoryItems userData = 
                              new UserModuleItemCategoryItems();
                resultTable = userData.Load(
                              resultTable, id);
                resultTable.TableName = TABLE_NAME;
                currentDataTable = resultTable;
                currentDataTable.AcceptChanges();
                userData = null;
            }
            handler = null;
            return resultTable;
        }

        /// <summary>
        /// Loads the links of one module into currentDataTable.
        /// </summary>
        public DataTable LoadByModule(int moduleid)
        {
            easyWebsitesSystemUserDAO_Handler handler = new easyWebsitesSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[1];
            OleDbParameter parameter = new OleDbParameter(
							MODULEITEMCATEGORYITEMMODULEID_PARAMETERNAME, moduleid);
            parameters[MODULEITEMCATEGORYITEMID_INDEX] = parameter;
            DataTable resultTable = handler.GetSystemDataTable(
                              SP_SELECT_BYMODULE, parameters, TABLE_NAME);
            if (resultTable != null)
            {
                UserModuleItemCategoryItems userData = 
                              new UserModuleItemCategoryItems();
                resultTable = userData.LoadByModule(
                              resultTable, moduleid);
                resultTable.TableName = TABLE_NAME;
                currentDataTable = resultTable;
                currentDataTable.AcceptChanges();
                userData = null;
            }
            handler = null;
            return resultTable;
        }

        /// <summary>
        /// Loads the links of one item within one module. Slot 0 gets the module id and slot 1 the
        /// module item id.
        /// </summary>
        public DataTable LoadByModuleItem(int moduleid, int moduleitemid)
        {
            easyWebsitesSystemUserDAO_Handler handler = new easyWebsitesSystemUserDAO_Handler();
            OleDbParameter[] parameters = new OleDbParameter[2];
            OleDbParameter parameter = new OleDbParameter(
							MODULEITEMCATEGORYITEMMODULEID_PARAMETERNAME, moduleid);
            parameters[MODULEITEMCATEGORYITEMID_INDEX] = parameter;
            parameter = new OleDbParameter(
							MODULEITEMCATEGORYITEMMODULEITEMID_PARAMETERNAME, moduleitemid);
            parameters[MODULEITEMCATEGORYITEMMODULEID_INDEX] = parameter;
            DataTable resultTable = handler.GetSystemDataTable(
                              SP_SELECT_BYMODULEITEM, parameters, TABLE_NAME);
            if (resultTable != null)
            {
                UserModuleItemCategoryItems userData = 
                              new UserModuleItemCategoryItems();
                resultTable = userData.LoadByModuleItem(
                              resultTable, moduleid, moduleitemid);
                resultTable.TableName = TABLE_NAME;
                currentDataTable = resultTable;
                currentDataTable.AcceptChanges();
                userData = null;
            }
            handler = null;
            return resultTable;
        }

		/// <summary>
		/// Returns whatever the user layer's Save reports for currentDataTable, which is passed on
		/// as it stands even if nothing was loaded.
		/// </summary>
		public bool Save()
		{
			bool result = false;
            UserModuleItemCategoryItems userData = 
                              new UserModuleItemCategoryItems();
			result = userData.Save(currentDataTable);
			userData = null;
			return result;
		}

		/// <summary>
		/// Makes dataTable the working table, so it stays current after the save.
		/// </summary>
		public bool Save(DataTable dataTable)
		{
			bool result = false;
            currentDataTable = dataTable;
            result = Save();
			return result;
		}
		#endregion

		#region *** SEARCH BY ROW ***
		/// <summary>
		/// Like every overload that takes a DataTable first, this replaces currentDataTable and
		/// then searches it.
		/// </summary>
		public DataRow Find(DataTable dataTable,
					int id)
		{
			currentDataTable = dataTable;
			DataRow result = Find(id);
			return result;
		}

		/// <summary>
		/// Returns the first row whose ID converts to the given int, or null.
		/// </summary>
		public DataRow Find(int id)
		{
            DataRow result = null;
            // A table that has columns but no rows counts as loaded and is not reloaded; only a
            // null or completely blank table is reloaded.
            if (currentDataTable == null || 
                (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                // This loads by id rather than loading everything, so afterwards currentDataTable
                // holds only that id's rows, and later Finds by other keys search only those.
                currentDataTable = Load(id);
            }
            if (currentDataTable.Columns.Contains(FIELD_MODULEITEMCATEGORYITEMID))
            {
                // Converting to Int32 lets the compare work whatever type the column holds. For id
                // 42 the filter is "Convert(MODULEITEMCATEGORYITEMID, 'System.Int32') = 42".
                DataRow[] rows = currentDataTable.Select(
                    "Convert(" + FIELD_MODULEITEMCATEGORYITEMID + 
                    ", 'System.Int32') = " + id);
                if (rows != null)
			    {
                    if (rows.Length > 0)
                    {
                        result = rows[0];
                    }
                }
			}
            return result;
		}

		/// <summary>
		/// categoryid is passed on as the first argument of Find(int, string), where it is matched
		/// against the module id column.
		/// </summary>
		public DataRow Find(DataTable dataTable,
					int categoryid,
					string name)
		{
			currentDataTable = dataTable;
			DataRow result = Find(categoryid, name);
			return result;
		}

		/// <summary>
		/// Returns the first row with the given module id and category item name, or null. An empty
		/// table is filled by loading every row.
		/// </summary>
		public DataRow Find(int moduleid,
					string name)
		{
            DataRow result = null;
            if (currentDataTable == null || 
                (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = Load();
            }
            // Both columns must exist. The single & evaluates both Contains calls.
            if (currentDataTable.Columns.Contains(FIELD_MODULEITEMCATEGORYITEMMODULEID) &
                currentDataTable.Columns.Contains(FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMNAME))
            {
				String delimiterchar = "'";
				// Doubles each quote so the name stays one string literal in the filter. For
				// example, O'Neil becomes O''Neil, and the filter ends in = 'O''Neil'.
				if (name.Contains(delimiterchar))
				{
					name = name.Replace(delimiterchar, delimiterchar + delimiterchar);
				}
                DataRow[] rows = currentDataTable.Select(
                    "Convert(" + FIELD_MODULEITEMCATEGORYITEMMODULEID + 
                    ", 'System.Int32') = " + moduleid + " and " 
                    + FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMNAME
                    + " = '" + name + "'");
                if (rows != null)
			    {
                    if (rows.Length > 0)
                    {
                        result = rows[0];
                    }
                }
			}
            return result;
        }

		public DataRow[] Find(DataTable dataTable,
					bool isDeleted)
		{
			currentDataTable = dataTable;
			DataRow[] result = Find(isDeleted);
			return result;
		}

		/// <summary>
		/// Returns every row whose deleted flag equals isDeleted. The result is an empty array, not
		/// null, when the column is missing.
		/// </summary>
		public DataRow[] Find(bool isDeleted)
		{
			DataRow[] result;
            if (currentDataTable == null || 
                (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = Load();
            }
			result = new DataRow[0];
            if (currentDataTable.Columns.Contains(FIELD_MODULEITEMCATEGORYITEMISDELETED))
            {
                // bool concatenates as True or False, so isDeleted false gives
                // "Convert(MODULEITEMCATEGORYITEMISDELETED, 'System.Boolean') = False".
                string filterExpression = "Convert(" + FIELD_MODULEITEMCATEGORYITEMISDELETED +
                ", 'System.Boolean') = " + isDeleted;
                result = currentDataTable.Select(filterExpression);
			}
            return result;
        }

		public DataRow Find(DataTable dataTable,
					int moduleitemid,
					int categoryitemid)
		{
			currentDataTable = dataTable;
			DataRow result = Find(moduleitemid, categoryitemid);
			return result;
		}

		/// <summary>
		/// Only the module item column is checked before filtering. Rows are not sorted, so a
		/// deleted row can come back ahead of a live one.
		/// </summary>
		public DataRow Find(int moduleitemid,
					int categoryitemid)
		{
            DataRow result = null;
            if (currentDataTable == null || 
                (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = Load();
            }
            if (currentDataTable.Columns.Contains(FIELD_MODULEITEMCATEGORYITEMMODULEITEMID))
            {
                DataRow[] rows = currentDataTable.Select(
                    "Convert(" + FIELD_MODULEITEMCATEGORYITEMMODULEITEMID + 
                    ", 'System.Int32') = " + moduleitemid + " and Convert(" 
                    + FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID
                    + ", 'System.Int32') = " + categoryitemid);
                if (rows != null)
			    {
                    if (rows.Length > 0)
                    {
                        result = rows[0];
                    }
                }
			}
            return result;
        }

		public DataRow Find(DataTable dataTable,
					int moduleid,
					int moduleitemid,
					int categoryitemid)
		{
			currentDataTable = dataTable;
			DataRow result = Find(moduleid, moduleitemid, categoryitemid);
			return result;
		}

		/// <summary>
		/// Returns the first row matching module, module item and category item, or null. This is
		/// the key used by the three-argument Remove. A live link comes before a deleted one (the
		/// category chart's Add stores a new link beside the one taken out), and the latest deleted
		/// one before an earlier one.
		/// </summary>
		public DataRow Find(int moduleid,
					int moduleitemid,
					int categoryitemid)
		{
            // The filter below also uses the module item and category item columns, but only the
            // module id column is checked for.
            DataRow result = null;
            if (currentDataTable == null || 
                (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = Load();
            }
            if (currentDataTable.Columns.Contains(FIELD_MODULEITEMCATEGORYITEMMODULEID))
            {
                DataRow[] rows = currentDataTable.Select(
                    "Convert(" + FIELD_MODULEITEMCATEGORYITEMMODULEID + 
                    ", 'System.Int32') = " + moduleid + " and Convert(" 
                    + FIELD_MODULEITEMCATEGORYITEMMODULEITEMID
                    + ", 'System.Int32') = " + moduleitemid + " and Convert(" 
                    + FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID
                    + ", 'System.Int32') = " + categoryitemid,
                    FIELD_MODULEITEMCATEGORYITEMISDELETED + ", " + FIELD_MODULEITEMCATEGORYITEMID + " DESC");
                if (rows != null)
			    {
                    if (rows.Length > 0)
                    {
                        result = rows[0];
                    }
                }
			}
            return result;
        }

		/// <summary>
		/// The arguments come in the order category item, module, module item, which differs from
		/// the order used by Find and Remove.
		/// </summary>
		public bool Add(DataTable dataTable,
					int categoryitemid,
					int moduleid,
					int moduleitemid)
		{
			bool result = false;
			currentDataTable = dataTable;
			result = Add(categoryitemid, moduleid, moduleitemid);
			return result;
		}

		/// <summary>
		/// Appends a new live link to currentDataTable. It is stored only when Save runs.
		/// </summary>
		public bool Add(int categoryitemid,
					int moduleid,
					int moduleitemid)
		{
			bool result = false;
			if(currentDataTable == null || 
                (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
            {
                currentDataTable = Load();
            }
			// NewRow takes its columns from currentDataTable, but the row is not part of the table
			// until Rows.Add below.
			DataRow dataRow = currentDataTable.NewRow();
			// The id is taken before Rows.Add, so if the add fails that id has still been used up.
			dataRow[FIELD_MODULEITEMCATEGORYITEMID] =
											GetNextID();			
			dataRow[FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID] =
											categoryitemid;			
			dataRow[FIELD_MODULEITEMCATEGORYITEMMODULEID] =
											moduleid;			
			dataRow[FIELD_MODULEITEMCATEGORYITEMMODULEITEMID] =
											moduleitemid;			
			// Stamped with local time.
			dataRow[FIELD_MODULEITEMCATEGORYITEMLASTUPDATED] =
											 DateTime.Now;			
			dataRow[FIELD_MODULEITEMCATEGORYITEMISDELETED] =
											false;			
			// Only Rows.Add is guarded. If it throws, for example on a constraint, the method
			// returns false and the row is dropped.
			try
			{
				currentDataTable.Rows.Add(dataRow);
				result = true;
			}
			catch (Exception exx)
			{
				String message = exx.Message;
				String stackTrace = exx.StackTrace;
				result = false;
			}
			return result;
		}

		public bool Change(DataTable dataTable,
						int id,
						int categoryitemid,
						int moduleid,
						int moduleitemid)
		{
			bool result = false;
			currentDataTable = dataTable;
			result = Change(id, categoryitemid, moduleid, moduleitemid);
			return result;
		}

		/// <summary>
		/// Overwrites the category item, module and module item ids of the row with the given id
		/// and stamps the update time. It returns false when there is no such row.
		/// </summary>
		public bool Change(int id,
						int categoryitemid,
						int moduleid,
						int moduleitemid)
		{
			bool result = false;
            DataRow dataRow;
			dataRow = Find(id);
			if (dataRow != null)
			{
				easyWebsitesSystemUserDAO_Handler handler = new easyWebsitesSystemUserDAO_Handler();
				// Each SetField runs only if the previous one succeeded. On a failure, fields
				// already set keep their new values and the rest stay unchanged. The deleted flag
				// is never touched.
				result = handler.SetField(currentDataTable, dataRow, "MODULEITEMCATEGORYITEMCATEGORYITEMID",
                        categoryitemid);
				if (result == true)
				{
					result = handler.SetField(currentDataTable, dataRow, "MODULEITEMCATEGORYITEMMODULEID",
                        moduleid);
				}
				if (result == true)
				{
					result = handler.SetField(currentDataTable, dataRow, "MODULEITEMCATEGORYITEMMODULEITEMID",
                        moduleitemid);
				}
				if (result == true)
				{
					result = handler.SetField(currentDataTable, dataRow, "MODULEITEMCATEGORYITEMLASTUPDATED",
                        DateTime.Now);
				}
				handler = null;
			}
			return result;
		}

		public bool Remove(DataTable dataTable,
							int id)
		{
			bool result = false;
			currentDataTable = dataTable;
			result = Remove(id);
			return result;
		}

		/// <summary>
		/// Soft delete: the row stays in the table with its deleted flag set to true, and Save
		/// sends it that way.
		/// </summary>
		public bool Remove(int id)
		{
			bool result = false;
            DataRow dataRow;
			dataRow = Find(id);
			if (dataRow != null)
			{
                easyWebsitesSystemUserDAO_Handler handler = new easyWebsitesSystemUserDAO_Handler();
                result = handler.SetField(currentDataTable, dataRow, FIELD_MODULEITEMCATEGORYITEMISDELETED, true);
                handler = null;
            }
            return result;
		}

        public bool Remove(DataTable dataTable,
					int moduleid,
					int moduleitemid,
					int categoryitemid)
		{
			bool result = false;
			currentDataTable = dataTable;
			result = Remove(moduleid, moduleitemid, categoryitemid);
			return result;
		}

		/// <summary>
		/// Soft-deletes the link found by Find(moduleid, moduleitemid, categoryitemid). It returns
		/// false if there is none.
		/// </summary>
		public bool Remove(int moduleid,
					int moduleitemid,
					int categoryitemid)
		{
			bool result = false;
            DataRow dataRow;
			dataRow = Find(moduleid, moduleitemid, categoryitemid);
			if (dataRow != null)
			{
                easyWebsitesSystemUserDAO_Handler handler = new easyWebsitesSystemUserDAO_Handler();
                result = handler.SetField(currentDataTable, dataRow, FIELD_MODULEITEMCATEGORYITEMISDELETED, true);
                handler = null;
            }
            return result;
		}

		public bool Unremove(DataTable dataTable,
							int id)
		{
			bool result = false;
			currentDataTable = dataTable;
			result = Unremove(id);
			return result;
		}

		/// <summary>
		/// Clears the deleted flag set by Remove. The row is found by id only.
		/// </summary>
		public bool Unremove(int id)
		{
			bool result = false;
            DataRow dataRow;
			dataRow = Find(id);
			if (dataRow != null)
			{
                easyWebsitesSystemUserDAO_Handler handler = new easyWebsitesSystemUserDAO_Handler();
                result = handler.SetField(currentDataTable, dataRow, FIELD_MODULEITEMCATEGORYITEMISDELETED, false);
                handler = null;
			}
            return result;
		}
		#endregion

		#region *** COLUMNS ***
        /// <summary>
        /// Seeds nextID once from the highest ID in currentDataTable, then lets
        /// UserModuleItemCategoryItems work out the next value. The cache is shared, so a chart's
        /// unsaved links and a form's take ids of their own.
        /// </summary>
        public int GetNextID()
        {
			// nextID is static, so the seed is read from whichever instance's currentDataTable
			// first reaches this point, once for every instance.
			if (nextID == 0)
			{
                easyWebsitesSystemUserDAO_Handler handler = new easyWebsitesSystemUserDAO_Handler();
                nextID = handler.GetCurrentHighestID(currentDataTable, FIELD_MODULEITEMCATEGORYITEMID);
                handler = null;
			}
            UserModuleItemCategoryItems userData = new UserModuleItemCategoryItems();
            // The user layer's result is stored back, so the next call starts from it instead of
            // re-reading the table.
            nextID = userData.GetNextID(nextID);
            userData = null;
            return nextID;
        }
		#endregion
    }
}
#endregion ***** GENERATED DATA ACCESS OBJECT: ModuleItemCategoryItems *****
