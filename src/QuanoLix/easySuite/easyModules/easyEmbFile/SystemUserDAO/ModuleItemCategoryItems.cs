/*
 * Gives callers one working table of links between module items and category items and edits that
 * table in memory. Each load method runs a stored procedure through
 * easyEmbFileSystemUserDAO_Handler and passes the result to UserModuleItemCategoryItems. It then
 * keeps the returned table in currentDataTable and that helper's userDataTable beside it. Find,
 * Add, Change, Remove and Unremove all act on currentDataTable, and they load it first when it is
 * null or has neither columns nor rows. Every overload that takes a DataTable replaces that shared
 * state before it delegates. Deleting only sets the IsDeleted flag, and Save passes both tables to
 * UserModuleItemCategoryItems to be stored.
 */
using System;
using System.Data;
using System.Data.OleDb;

using QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO
{
	/// <summary>
	/// An instance keeps state between calls: the working table, the companion user table and the
	/// cached next ID. One instance should therefore serve one table at a time, because any
	/// overload that takes a DataTable switches every later call to that table.
	/// </summary>
	public class ModuleItemCategoryItems
    {
		#region Field Names, Parameter Names and Indices

            // Table Names
           
            public readonly string TABLE_NAME = "MODULEITEMCATEGORYITEM";
            public readonly string PLURAL_TABLE_NAME = "MODULEITEMCATEGORYITEMS";

            public readonly string MODULE_TABLE_NAME = "MODULE";
            public readonly string CATEGORYITEM_TABLE_NAME = "CATEGORYITEM";

            // Field Names
            public readonly string FIELD_MODULEITEMCATEGORYITEMID = "MODULEITEMCATEGORYITEMID";

            /// <summary>
            /// These column names are used in Select expressions and row indexers, so they must
            /// match the columns of the table that the procedures return. Each Find checks
            /// Columns.Contains before it filters and finds nothing when the column is absent.
            /// </summary>
            public readonly string FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID = "MODULEITEMCATEGORYITEMCATEGORYITEMID";
            public readonly string FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMNAME = "MODULEITEMCATEGORYITEMCATEGORYITEMNAME";

            public readonly string FIELD_MODULEITEMCATEGORYITEMMODULEID = "MODULEITEMCATEGORYITEMMODULEID";
            public readonly string FIELD_MODULEITEMCATEGORYITEMMODULENAME = "MODULEITEMCATEGORYITEMMODULENAME";
            public readonly string FIELD_MODULEITEMCATEGORYITEMMODULEITEMID = "MODULEITEMCATEGORYITEMMODULEITEMID";
            public readonly string FIELD_MODULEITEMCATEGORYITEMMODULEITEMNAME = "MODULEITEMCATEGORYITEMMODULEITEMNAME";

            public readonly string FIELD_MODULEITEMCATEGORYITEMLASTUPDATED = "MODULEITEMCATEGORYITEMLASTUPDATED";
            public readonly string FIELD_MODULEITEMCATEGORYITEMISDELETED = "MODULEITEMCATEGORYITEMISDELETED";

            public readonly string FIELD_MODULEID = "MODULEID";

            // Stored Procedure Names
            public readonly string SP_SELECT = "MODULEITEMCATEGORYITEM_SELECT";
            /// <summary>
            /// Each select name is passed to GetSystemDataTable by its load method: SP_SELECT by
            /// Load(int), SP_SELECT_ALL by Load(), and the BYMODULE, BYMODULEITEM and
            /// BYCATEGORYITEM names by the matching load methods.
            /// </summary>
            public readonly string SP_SELECT_ALL = "MODULEITEMCATEGORYITEM_SELECT_ALL";
            public readonly string SP_SELECT_BYMODULE = "MODULEITEMCATEGORYITEM_SELECT_BYMODULE";
            public readonly string SP_SELECT_BYMODULEITEM = "MODULEITEMCATEGORYITEM_SELECT_BYMODULEITEM";
            public readonly string SP_SELECT_BYCATEGORYITEM = "MODULEITEMCATEGORYITEM_SELECT_BYCATEGORYITEM";
            public readonly string SP_INSERT = "MODULEITEMCATEGORYITEM_INSERT";
            public readonly string SP_UPDATE = "MODULEITEMCATEGORYITEM_UPDATE";
            public readonly string SP_DELETE = "MODULEITEMCATEGORYITEM_DELETE";

            // Stored Procedure Indices
            public readonly int MODULEITEMCATEGORYITEMID_INDEX = 0;
            /// <summary>
            /// These indices also serve as positions in the parameter arrays. The load methods put
            /// their first parameter at MODULEITEMCATEGORYITEMID_INDEX (0) and their second at
            /// MODULEITEMCATEGORYITEMMODULEID_INDEX (1), whatever those parameters hold.
            /// </summary>
            public readonly int MODULEITEMCATEGORYITEMMODULEID_INDEX = 1;
            public readonly int MODULEITEMCATEGORYITEMMODULEITEMID_INDEX = 2;
            public readonly int MODULEITEMCATEGORYITEMCATEGORYID_INDEX = 3;
            public readonly int MODULEITEMCATEGORYITEMLASTUPDATED_INDEX = 4;
            public readonly int MODULEITEMCATEGORYITEMISDELETED_INDEX = 5;
            public readonly int MODULEITEMCATEGORYITEMCHANGECODE_INDEX = 6;

            // Parameter Names
            public readonly string MODULEITEMCATEGORYITEMID_PARAMETERNAME = "@ModuleItemCategoryItemID";
            public readonly string MODULEITEMCATEGORYITEMMODULEID_PARAMETERNAME = "@ModuleItemCategoryItemModuleID";
            public readonly string MODULEITEMCATEGORYITEMMODULEITEMID_PARAMETERNAME = "@ModuleItemCategoryItemModuleItemID";
            public readonly string MODULEITEMCATEGORYITEMCATEGORYITEMID_PARAMETERNAME = "@ModuleItemCategoryItemCategoryItemID";
            public readonly string MODULEITEMCATEGORYITEMLASTUPDATED_PARAMETERNAME = "@ModuleItemCategoryItemLastUpdated";
            public readonly string MODULEITEMCATEGORYITEMISDELETED_PARAMETERNAME = "@ModuleItemCategoryItemIsDeleted";
            public readonly string MODULEITEMCATEGORYITEMCHANGECODE_PARAMETERNAME = "@ModuleItemCategoryItemChangeCode";

            /// <summary>
            /// LoadByModule uses this shorter name, while LoadByModuleItem and LoadByCategoryItem
            /// pass the module ID under MODULEITEMCATEGORYITEMMODULEID_PARAMETERNAME.
            /// </summary>
            public readonly string MODULEID_PARAMETERNAME = "@ModuleID";

        #endregion

        #region Other Variables

            /// <summary>
            /// Cache for GetNextID. A value of 0 means it has not yet been seeded from the highest
            /// ID in the table.
            /// </summary>
            private int nextID = 0;
            /// <summary>
            /// The working table behind every Find, Add, Change, Remove and Unremove. Each load
            /// sets it, as does every overload that takes a DataTable, and those methods fill it
            /// lazily when it is null or empty.
            /// </summary>
            public DataTable currentDataTable;
            /// <summary>
            /// Companion table that UserModuleItemCategoryItems builds during a load or save, and
            /// that Save passes back to it. This class never reads its rows.
            /// </summary>
            public DataTable userDataTable;

        #endregion

        #region Constructors

            public ModuleItemCategoryItems()
            {

		    }

        #endregion

        #region Module Import/Export Methods

			/// <summary>
			/// Loads every link with SP_SELECT_ALL and no parameters. If the handler returns null,
			/// the method returns null and leaves both stored tables as they were.
			/// </summary>
			public DataTable Load()
			{
				easyEmbFileSystemUserDAO_Handler handler = new easyEmbFileSystemUserDAO_Handler();

				DataTable dataTable = handler.GetSystemDataTable(SP_SELECT_ALL,null,TABLE_NAME);

				if (dataTable != null)
				{
                    UserModuleItemCategoryItems userModuleItemCategoryItems = new UserModuleItemCategoryItems();

                    // The table the helper returns is the one kept, renamed to TABLE_NAME and
                    // stored, not the one passed in.
                    dataTable = userModuleItemCategoryItems.Load(dataTable);
                    dataTable.TableName = TABLE_NAME;
					currentDataTable = dataTable;
					userDataTable = userModuleItemCategoryItems.userDataTable;

					// AcceptChanges marks every row Unchanged, so later row states reflect only
					// the edits made after this load.
					currentDataTable.AcceptChanges();

                    userModuleItemCategoryItems = null;
				}

				handler = null;

				return dataTable;

			}

			/// <summary>
			/// Follows the same flow as Load() but runs SP_SELECT with one parameter, the link ID,
			/// and also passes the id to the helper. Find(int) calls this when the working table is
			/// empty, so the table then holds only the rows that this procedure returns.
			/// </summary>
			public DataTable Load(int id)
			{
					easyEmbFileSystemUserDAO_Handler handler = new easyEmbFileSystemUserDAO_Handler();

					OleDbParameter[] parameters = new OleDbParameter[1];
					OleDbParameter parameter = new OleDbParameter(MODULEITEMCATEGORYITEMID_PARAMETERNAME,id);
					parameters[MODULEITEMCATEGORYITEMID_INDEX] = parameter;

					DataTable dataTable = handler.GetSystemDataTable(SP_SELECT,parameters,TABLE_NAME);

					if (dataTable != null)
					{
						UserModuleItemCategoryItems userModuleItemCategoryItems = new UserModuleItemCategoryItems();

						dataTable = userModuleItemCategoryItems.Load(dataTable,id);
                        dataTable.TableName = TABLE_NAME;
						currentDataTable = dataTable;
						userDataTable = userModuleItemCategoryItems.userDataTable;

						currentDataTable.AcceptChanges();

						userModuleItemCategoryItems = null;
					}

					handler = null;

					return dataTable;
			}

			/// <summary>
			/// Runs SP_SELECT_BYMODULE with the module ID under MODULEID_PARAMETERNAME. Add,
			/// Find(int, string) and the three-ID Find call this to fill an empty working table,
			/// which then covers a single module.
			/// </summary>
			public DataTable LoadByModule(int moduleid)
			{
				easyEmbFileSystemUserDAO_Handler handler = new easyEmbFileSystemUserDAO_Handler();

				OleDbParameter[] parameters = new OleDbParameter[1];
				OleDbParameter parameter = new OleDbParameter(MODULEID_PARAMETERNAME,moduleid);
				// The ID index constant only supplies slot 0 of the one-element array here.
				parameters[MODULEITEMCATEGORYITEMID_INDEX] = parameter;

				DataTable dataTable = handler.GetSystemDataTable(SP_SELECT_BYMODULE,parameters,TABLE_NAME);

				if (dataTable != null)
				{
					UserModuleItemCategoryItems userModuleItemCategoryItems = new UserModuleItemCategoryItems();

                    dataTable = userModuleItemCategoryItems.LoadByModule(dataTable,moduleid);
                    dataTable.TableName = TABLE_NAME;
					currentDataTable = dataTable;
					userDataTable = userModuleItemCategoryItems.userDataTable;

					currentDataTable.AcceptChanges();

					userModuleItemCategoryItems = null;
				}

				handler = null;

				return dataTable;
			}

			/// <summary>
			/// Runs SP_SELECT_BYMODULEITEM with two parameters, the module ID in slot 0 and the
			/// module item ID in slot 1, and passes both IDs on to the helper.
			/// </summary>
			public DataTable LoadByModuleItem(int moduleid, int moduleitemid)
			{
				easyEmbFileSystemUserDAO_Handler handler = new easyEmbFileSystemUserDAO_Handler();

				OleDbParameter[] parameters = new OleDbParameter[2];
				OleDbParameter parameter = new OleDbParameter(MODULEITEMCATEGORYITEMMODULEID_PARAMETERNAME,moduleid);
				parameters[MODULEITEMCATEGORYITEMID_INDEX] = parameter;
				parameter = new OleDbParameter(MODULEITEMCATEGORYITEMMODULEITEMID_PARAMETERNAME,moduleitemid);
				parameters[MODULEITEMCATEGORYITEMMODULEID_INDEX] = parameter;

				DataTable dataTable = handler.GetSystemDataTable(SP_SELECT_BYMODULEITEM,parameters,TABLE_NAME);

				if (dataTable != null)
				{
					UserModuleItemCategoryItems userModuleItemCategoryItems = new UserModuleItemCategoryItems();

					dataTable = userModuleItemCategoryItems.LoadByModuleItem(dataTable,moduleid,moduleitemid);
                    dataTable.TableName = TABLE_NAME;
					currentDataTable = dataTable;
					userDataTable = userModuleItemCategoryItems.userDataTable;

					currentDataTable.AcceptChanges();

					userModuleItemCategoryItems = null;
				}

				handler = null;

				return dataTable;
			}

			/// <summary>
			/// Works like LoadByModuleItem, except that slot 1 holds the category item ID and the
			/// procedure is SP_SELECT_BYCATEGORYITEM.
			/// </summary>
			public DataTable LoadByCategoryItem(int moduleid, int categoryitemid)
			{
				easyEmbFileSystemUserDAO_Handler handler = new easyEmbFileSystemUserDAO_Handler();

				OleDbParameter[] parameters = new OleDbParameter[2];
				OleDbParameter parameter = new OleDbParameter(MODULEITEMCATEGORYITEMMODULEID_PARAMETERNAME,moduleid);
				parameters[MODULEITEMCATEGORYITEMID_INDEX] = parameter;
				parameter = new OleDbParameter(MODULEITEMCATEGORYITEMCATEGORYITEMID_PARAMETERNAME,categoryitemid);
				parameters[MODULEITEMCATEGORYITEMMODULEID_INDEX] = parameter;

				DataTable dataTable = handler.GetSystemDataTable(SP_SELECT_BYCATEGORYITEM,parameters,TABLE_NAME);

				if (dataTable != null)
				{
					UserModuleItemCategoryItems userModuleItemCategoryItems = new UserModuleItemCategoryItems();

					dataTable = userModuleItemCategoryItems.LoadByCategoryItem(dataTable,moduleid,categoryitemid);
                    dataTable.TableName = TABLE_NAME;
					currentDataTable = dataTable;
					userDataTable = userModuleItemCategoryItems.userDataTable;
				
					currentDataTable.AcceptChanges();

					userModuleItemCategoryItems = null;
				}

				handler = null;

				return dataTable;
			}

        #endregion

        #region Basic Logic

            /// <summary>
            /// Passes the working table and the user table to a new UserModuleItemCategoryItems and
            /// returns its result. Afterwards the helper's userDataTable replaces the stored one,
            /// even when the save reports false.
            /// </summary>
            public bool Save()
            {
                bool didSave = false;

                UserModuleItemCategoryItems userModuleItemCategoryItems = new UserModuleItemCategoryItems();

                didSave = userModuleItemCategoryItems.Save(currentDataTable, userDataTable);
                userDataTable = userModuleItemCategoryItems.userDataTable;

                userModuleItemCategoryItems = null;

                return didSave;
            }

            /// <summary>
            /// Replaces the working table but keeps the current user table, then saves.
            /// </summary>
            public bool Save(DataTable dataTable)
            {
                bool didSave = false;

                currentDataTable = dataTable;

                didSave = Save();

                return didSave;
            }

            /// <summary>
            /// Replaces both stored tables before saving, so later calls on this instance also work
            /// on them.
            /// </summary>
            public bool Save(DataTable dataTable, DataTable userdatatable)
            {
                bool didSave = false;

                currentDataTable = dataTable;
                userDataTable = userdatatable;

                didSave = Save();

                return didSave;
            }

			/// <summary>
			/// The passed table stays in currentDataTable after the lookup.
			/// </summary>
			public DataRow Find(DataTable dataTable, int id)
			{
				currentDataTable = dataTable;

				DataRow dataRow = Find(id);

				return dataRow;
			}

            /// <summary>
            /// Returns the first row whose ID, converted to Int32, equals id. It returns null when
            /// there is no match or the ID column is absent. For id 7 the filter reads
            /// Convert(MODULEITEMCATEGORYITEMID, 'System.Int32') = 7. Deleted rows are included.
            /// </summary>
            public DataRow Find(int id)
            {
                DataRow dataRow = null;

                // A table with columns but no rows counts as loaded and is not reloaded. Only a
                // null table, or one with neither columns nor rows, triggers Load(id).
                if ((currentDataTable == null)
                    || ((currentDataTable.Columns.Count == 0)
                    && (currentDataTable.Rows.Count == 0)))
                {
                    currentDataTable = Load(id);
                }

                if ((currentDataTable != null) && currentDataTable.Columns.Contains(FIELD_MODULEITEMCATEGORYITEMID))
                {
                    // Convert makes the comparison work for any column type whose values convert
                    // to integers, including numeric text.
                    DataRow[] foundRows = currentDataTable.Select("Convert(" + FIELD_MODULEITEMCATEGORYITEMID + ", 'System.Int32') = " + id);

                    if (foundRows != null)
                    {
                        if (foundRows.Length > 0)
                        {
                            dataRow = foundRows[0];
                        }
                    }
                }

                return dataRow;
            }

			/// <summary>
			/// The categoryid argument is passed through as the moduleid of Find(int, string).
			/// </summary>
			public DataRow Find(DataTable dataTable, int categoryid, string name)
			{
				currentDataTable = dataTable;

				DataRow dataRow = Find(categoryid, name);

				return dataRow;
			}

            /// <summary>
            /// Looks for a link in the given module whose category item name equals name exactly.
            /// It returns the first match, live or deleted, or null.
            /// </summary>
            public DataRow Find(int moduleid, string name)
            {
                DataRow dataRow = null;

                string singleApostrophe;

                if ((currentDataTable == null)
                    || ((currentDataTable.Columns.Count == 0)
                    && (currentDataTable.Rows.Count == 0)))
                {
                    currentDataTable = LoadByModule(moduleid);
                }

                if (currentDataTable.Columns.Contains(FIELD_MODULEITEMCATEGORYITEMMODULEID) 
						&& currentDataTable.Columns.Contains(FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMNAME))
                {
					singleApostrophe = "'";

					// Apostrophes are doubled because the name goes inside a quoted literal of a
					// Select expression. For example, it's becomes it''s, which matches the stored
					// text it's.
					if (name.Contains(singleApostrophe))
					{
						name = name.Replace(singleApostrophe, singleApostrophe + singleApostrophe);
					}

					// For module 3 and the name Red, the filter is
					// Convert(MODULEITEMCATEGORYITEMMODULEID, 'System.Int32') = 3 and
					// MODULEITEMCATEGORYITEMCATEGORYITEMNAME = 'Red'.
					DataRow[] foundRows = currentDataTable.Select("Convert(" + FIELD_MODULEITEMCATEGORYITEMMODULEID + ", 'System.Int32') = " + moduleid + " and " + FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMNAME + " = '" + name + "'");

                    if (foundRows != null)
                    {
                        if (foundRows.Length > 0)
                        {
                            dataRow = foundRows[0];
                        }
                    }
                }

                return dataRow;
            }

			public DataRow[] Find(DataTable dataTable, bool isDeleted)
			{
				currentDataTable = dataTable;

				DataRow[] dataRows = Find(isDeleted);

				return dataRows;
			}

			/// <summary>
			/// Returns every row whose IsDeleted flag equals isDeleted, or an empty array when that
			/// column is absent. An empty working table is first filled by Load(), which means all
			/// links.
			/// </summary>
			public DataRow[] Find(bool isDeleted)
			{
				DataRow[] dataRows;
                string findCriteria;

				if ((currentDataTable == null)
					|| ((currentDataTable.Columns.Count == 0)
					&& (currentDataTable.Rows.Count == 0)))
				{
					currentDataTable = Load();
				}

				dataRows = new DataRow[0];

				if (currentDataTable.Columns.Contains(FIELD_MODULEITEMCATEGORYITEMISDELETED))
				{
					// A bool becomes True or False when concatenated, so the filter ends in = True
					// or = False, which the expression parser reads as Boolean literals.
					findCriteria = "Convert(" + FIELD_MODULEITEMCATEGORYITEMISDELETED + ", 'System.Boolean') = " + isDeleted;
					dataRows = currentDataTable.Select(findCriteria);
				}

				return dataRows;
			}

			public DataRow Find(DataTable dataTable, int moduleitemid, int categoryitemid)
			{
				currentDataTable = dataTable;

				DataRow dataRow = Find(moduleitemid, categoryitemid);

				return dataRow;
			}

			/// <summary>
			/// Matches the module item and the category item in any module. It returns the first
			/// row, live or deleted, in the order Select yields them. An empty table is filled with
			/// all links, not with one module.
			/// </summary>
			public DataRow Find(int moduleitemid, int categoryitemid)
			{
				DataRow dataRow = null;

				if ((currentDataTable == null)
					|| ((currentDataTable.Columns.Count == 0)
					&& (currentDataTable.Rows.Count == 0)))
				{
					currentDataTable = Load();
				}

				if (currentDataTable.Columns.Contains(FIELD_MODULEITEMCATEGORYITEMMODULEITEMID))
				{
					DataRow[] foundRows = currentDataTable.Select("Convert(" + FIELD_MODULEITEMCATEGORYITEMMODULEITEMID + ", 'System.Int32') = " + moduleitemid + " and Convert(" + FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID + ", 'System.Int32') = " + categoryitemid);

					if (foundRows != null)
					{
						if (foundRows.Length > 0)
						{
							dataRow = foundRows[0];
						}
					}
				}

				return dataRow;
			}

			public DataRow Find(DataTable dataTable, int moduleid, int moduleitemid, int categoryitemid)
			{
				currentDataTable = dataTable;

				DataRow dataRow = Find(moduleid, moduleitemid, categoryitemid);

				return dataRow;
			}

			/// <summary>
			/// This overload matches on all three IDs. Add uses it to decide between inserting a
			/// new row and changing an existing one. A live link comes before a deleted one (a
			/// category chart's Add on links it read before stores a new link beside the one taken
			/// out), and the latest deleted one before an earlier one.
			/// </summary>
			public DataRow Find(int moduleid, int moduleitemid, int categoryitemid)
			{
				DataRow dataRow = null;

				if ((currentDataTable == null)
					|| ((currentDataTable.Columns.Count == 0)
					&& (currentDataTable.Rows.Count == 0)))
				{
					currentDataTable = LoadByModule(moduleid);
				}

				if (currentDataTable.Columns.Contains(FIELD_MODULEITEMCATEGORYITEMMODULEID))
				{
					// The sort puts IsDeleted ascending, then ID descending. For rows with IDs 4
					// (deleted), 9 (deleted) and 6 (live), the order is 6, 9, 4, so 6 is returned.
					DataRow[] foundRows = currentDataTable.Select("Convert(" + FIELD_MODULEITEMCATEGORYITEMMODULEID + ", 'System.Int32') = " + moduleid + " and Convert(" + FIELD_MODULEITEMCATEGORYITEMMODULEITEMID + ", 'System.Int32') = " + moduleitemid + " and Convert(" + FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID + ", 'System.Int32') = " + categoryitemid,
						FIELD_MODULEITEMCATEGORYITEMISDELETED + ", " + FIELD_MODULEITEMCATEGORYITEMID + " DESC");

					if (foundRows != null)
					{
						if (foundRows.Length > 0)
						{
							dataRow = foundRows[0];
						}
					}
				}

				return dataRow;
			}

			public bool Add(DataTable dataTable, int categoryitemid, int moduleid, int moduleitemid)
			{
				bool wasSuccessful = false;

                currentDataTable = dataTable;

                wasSuccessful = Add(categoryitemid, moduleid, moduleitemid);

				return wasSuccessful;
			}

			/// <summary>
			/// Adds a link, or updates it if an identical module, item and category link already
			/// exists, so repeated calls never duplicate a row. A new or found row is marked not
			/// deleted and stamped with the current time. A failure while adding the row returns false and does
			/// not throw.
			/// </summary>
			public bool Add(int categoryitemid, int moduleid, int moduleitemid)
            {
                bool wasSuccessful = false;

                DataRow newRow;
                DataRow foundRow;

                string examMessage;
                string stackTrace;

				int id;

				if ((currentDataTable == null)
					|| ((currentDataTable.Columns.Count == 0)
					&& (currentDataTable.Rows.Count == 0)))
				{
					currentDataTable = LoadByModule(moduleid);
				}

                // An empty table was loaded just above, so this lookup sees the chosen module's
                // rows.
                foundRow = Find(moduleid, moduleitemid, categoryitemid);

                if (foundRow == null)
                {
			            newRow = currentDataTable.NewRow();
				        // GetNextID runs only when a new row is needed, so updating an existing
				        // link does not advance the cached ID.
				        newRow[FIELD_MODULEITEMCATEGORYITEMID] = GetNextID();
				        newRow[FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID] = categoryitemid;
				        newRow[FIELD_MODULEITEMCATEGORYITEMMODULEID] = moduleid;
				        newRow[FIELD_MODULEITEMCATEGORYITEMMODULEITEMID] = moduleitemid;
				        // DateTime.Now gives local time, which Change also uses for this column.
				        newRow[FIELD_MODULEITEMCATEGORYITEMLASTUPDATED] = System.DateTime.Now;
				        newRow[FIELD_MODULEITEMCATEGORYITEMISDELETED] = false;

				        try
				        {
						        // Rows.Add changes only the in-memory table and marks the row
						        // Added. Storing it is left to Save.
						        currentDataTable.Rows.Add(newRow);

						        wasSuccessful = true;
				        }
				        catch (Exception ex)
				        {
						        examMessage = ex.Message;
						        stackTrace = ex.StackTrace;
						        wasSuccessful = false;
				        }
		        }
					else
					{
						// The existing row is updated through Change, which refreshes its
						// LastUpdated time, and Unremove, as the design is added again. The ID is
						// parsed from the row's text, so the stored value must be numeric.
						id = Convert.ToInt32(foundRow[FIELD_MODULEITEMCATEGORYITEMID].ToString());

						wasSuccessful = Change(id, categoryitemid,moduleid,moduleitemid);
						if (wasSuccessful) wasSuccessful = Unremove(id);
					}

				return wasSuccessful;
			}

			public bool Change(DataTable dataTable, int id, int categoryitemid, int moduleid, int moduleitemid)
			{
				bool wasSuccessful = false;

				currentDataTable = dataTable;

				wasSuccessful = Change(id, categoryitemid, moduleid, moduleitemid);

				return wasSuccessful;
			}

			/// <summary>
			/// Finds the row by ID, then sets the category item, module, module item and
			/// LastUpdated through SetField in that order. It stops at the first failure, and any
			/// field set before that failure stays changed. It returns false when no row has that
			/// ID. IsDeleted is not touched here.
			/// </summary>
			public bool Change(int id, int categoryitemid, int moduleid, int moduleitemid)
			{
				bool wasSuccessful = false;

				DataRow dataRow = Find(id);

                if (dataRow != null)
                {
		                easyEmbFileSystemUserDAO_Handler handler = new easyEmbFileSystemUserDAO_Handler();

		                wasSuccessful = handler.SetField(currentDataTable, dataRow, FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID, categoryitemid);
		                if (wasSuccessful) wasSuccessful = handler.SetField(currentDataTable, dataRow, FIELD_MODULEITEMCATEGORYITEMMODULEID, moduleid);
		                if (wasSuccessful) wasSuccessful = handler.SetField(currentDataTable, dataRow, FIELD_MODULEITEMCATEGORYITEMMODULEITEMID, moduleitemid);
		                if (wasSuccessful) wasSuccessful = handler.SetField(currentDataTable, dataRow, FIELD_MODULEITEMCATEGORYITEMLASTUPDATED, System.DateTime.Now);
		                
		                handler = null;
                }

				return wasSuccessful;
			}

			public bool Remove(DataTable dataTable, int id)
			{
				bool wasSuccessful = false;

				currentDataTable = dataTable;

				wasSuccessful = Remove(id);

				return wasSuccessful;
			}

			/// <summary>
			/// A soft delete: the row stays in the table with IsDeleted set to true, so Find(int)
			/// still returns it and Unremove can restore it. Returns false when the ID is not found
			/// or SetField fails.
			/// </summary>
			public bool Remove(int id)
			{
				bool wasSuccessful = false;

				DataRow dataRow = Find(id);

                if (dataRow != null)
                {
                        easyEmbFileSystemUserDAO_Handler handler = new easyEmbFileSystemUserDAO_Handler();

					    wasSuccessful = handler.SetField(currentDataTable, dataRow, FIELD_MODULEITEMCATEGORYITEMISDELETED, true);
				        
				        handler = null;
                }

				return wasSuccessful;
			}

			public bool Remove(DataTable dataTable, int moduleid, int moduleitemid, int categoryitemid)
			{
				bool wasSuccessful = false;

				currentDataTable = dataTable;

				wasSuccessful = Remove(moduleid, moduleitemid, categoryitemid);

				return wasSuccessful;
			}

			/// <summary>
			/// Marks the row that the three-ID Find picks, which is the live one when both a live
			/// and a deleted copy exist.
			/// </summary>
			public bool Remove(int moduleid, int moduleitemid, int categoryitemid)
			{
				bool wasSuccessful = false;

				DataRow dataRow = Find(moduleid, moduleitemid, categoryitemid);

                if (dataRow != null)
                {
                    easyEmbFileSystemUserDAO_Handler handler = new easyEmbFileSystemUserDAO_Handler();

                    wasSuccessful = handler.SetField(currentDataTable, dataRow, FIELD_MODULEITEMCATEGORYITEMISDELETED, true);
                    
                    handler = null;
                }

				return wasSuccessful;
			}

			public bool Unremove(DataTable dataTable, int id)
			{
				bool wasSuccessful = false;

				currentDataTable = dataTable;

				wasSuccessful = Unremove(id);

				return wasSuccessful;
			}

			/// <summary>
			/// Clears IsDeleted on the row with this ID. LastUpdated is not refreshed here, so Add
			/// refreshes it through Change first.
			/// </summary>
			public bool Unremove(int id)
			{
				bool wasSuccessful = false;

				DataRow dataRow = Find(id);

                if (dataRow != null)
                {
                    easyEmbFileSystemUserDAO_Handler handler = new easyEmbFileSystemUserDAO_Handler();

                    wasSuccessful = handler.SetField(currentDataTable, dataRow, FIELD_MODULEITEMCATEGORYITEMISDELETED, false);
                    
                    handler = null;
                }

				return wasSuccessful;
			}

            /// <summary>
            /// The first call seeds nextID from the highest ID in the working table. Every call
            /// then passes nextID to UserModuleItemCategoryItems.GetNextID and keeps the result, so
            /// the next call continues from that value.
            /// </summary>
            public int GetNextID()
            {
                // The seed is read only while nextID is 0, so rows loaded or added later do not
                // change it. A highest ID of 0 leaves nextID at 0, and the next call reads the
                // table again, unless the helper returns a nonzero value.
                if (nextID == 0)
                {
                    easyEmbFileSystemUserDAO_Handler lightBoxSystemUserDAO = new easyEmbFileSystemUserDAO_Handler();

                    nextID = lightBoxSystemUserDAO.GetCurrentHighestID(currentDataTable,FIELD_MODULEITEMCATEGORYITEMID);

                    lightBoxSystemUserDAO = null;
                }

                UserModuleItemCategoryItems userModuleItemCategoryItems = new UserModuleItemCategoryItems();

                nextID = userModuleItemCategoryItems.GetNextID(nextID);

                userModuleItemCategoryItems = null;

                return nextID;
            }

        #endregion
	}
}
