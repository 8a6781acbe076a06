/*
 * Keeps an in-memory DataTable of wish-list project rows and edits it through a database handler
 * and a companion data class. The load methods fill currentDataTable from stored procedures or
 * from UserMyWishListProjects and call AcceptChanges. An optional foreign-key step then adds
 * lookup columns for size, project and rating names. Find, Add, Change and Remove work on
 * currentDataTable and load it on demand when it is null or has neither columns nor rows. Removal
 * sets the is-deleted flag rather than dropping rows, and Save passes the table to the companion
 * class. Every overload that takes a DataTable first replaces currentDataTable, so all calls on
 * one instance share that table.
 */
using System;
using System.Data;
using System.Data.OleDb;

using QuanoLix.easySuite;

namespace QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO
{
	public class MyWishListProjects
	{
		/// <summary>
		/// Shared working table for every method. Each successful load replaces it, as does every
		/// overload that takes a DataTable, so one instance works on one table at a time.
		/// </summary>
		public DataTable currentDataTable = null;

		public readonly string TABLE_NAME = "MYWISHLISTPROJECT";
		public readonly string PLURAL_TABLE_NAME = "MYWISHLISTPROJECTS";
		public readonly string CATEGORYITEM_TABLE_NAME = "CATEGORYITEM";
		public readonly string MODULEITEMCATEGORYITEM_TABLE_NAME = "MODULEITEMCATEGORYITEM";
		public readonly string MYWISHLISTPROJECT_TABLE_NAME = "MYWISHLISTPROJECT";
		public readonly string MYWISHLISTLIST_TABLE_NAME = "MYWISHLISTLIST";


		/// <summary>
		/// Module ID handed to the handler when lookup columns are filled. SetForeignKeys(int)
		/// overwrites it, while the parameterless overload reads it as it stands.
		/// </summary>
		public int currentModuleID = 0;


		public readonly string FIELD_MYWISHLISTPROJECTID = "MYWISHLISTPROJECTID";
		public readonly string FIELD_MYWISHLISTPROJECTPROJECTID = "MYWISHLISTPROJECTPROJECTID";
		public readonly string FIELD_MYWISHLISTPROJECTAMOUNT = "MYWISHLISTPROJECTAMOUNT";
		public readonly string FIELD_MYWISHLISTPROJECTPROJECTSIZEID = "MYWISHLISTPROJECTSIZEID";
		public readonly string FIELD_MYWISHLISTPROJECTCATEGORYITEMID = "MYWISHLISTPROJECTCATEGORYITEMID";
		public readonly string FIELD_MYWISHLISTPROJECTKEYWORDID = "MYWISHLISTPROJECTKEYWORDID";
		public readonly string FIELD_MYWISHLISTPROJECTDESCRIPTION = "MYWISHLISTPROJECTDESCRIPTION";
		public readonly string FIELD_MYWISHLISTPROJECTRATINGID = "MYWISHLISTPROJECTRATINGID";
		public readonly string FIELD_MYWISHLISTPROJECTMYWISHLISTLISTID = "MYWISHLISTPROJECTMYWISHLISTLISTID";
		public readonly string FIELD_MYWISHLISTPROJECTLASTUPDATED = "MYWISHLISTPROJECTLASTUPDATED";
		public readonly string FIELD_MYWISHLISTPROJECTISDELETED = "MYWISHLISTPROJECTISDELETED";

		/// <summary>
		/// Some of these names are the lookup columns that SetForeignKeys asks the handler to fill
		/// on the loaded table.
		/// </summary>
		public readonly string FIELD_PROJECTID = "PROJECTID";
		public readonly string FIELD_PROJECTNAME = "PROJECTNAME";
		public readonly string FIELD_PROJECTIMAGEFILENAME = "PROJECTIMAGEFILENAME";
		public readonly string FIELD_PROJECTEMBEDDEDIMAGE = "PROJECTEMBEDDEDIMAGE";
		public readonly string FIELD_PROJECTCOLORFAMILYID = "PROJECTCOLORFAMILYID";
		public readonly string FIELD_PROJECTCOLORFAMILYNAME = "PROJECTCOLORFAMILYNAME";
		public readonly string FIELD_PROJECTSIZEID = "PROJECTSIZEID";
		public readonly string FIELD_PROJECTSIZENAME = "PROJECTSIZENAME";
		public readonly string FIELD_CATEGORYITEMID = "CATEGORYITEMID";
		public readonly string FIELD_CATEGORYITEMNAME = "CATEGORYITEMNAME";
		public readonly string FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID = "MODULEITEMCATEGORYITEMCATEGORYITEMID";
		public readonly string FIELD_MODULEITEMCATEGORYITEMMODULEITEMID = "MODULEITEMCATEGORYITEMMODULEITEMID";
		public readonly string FIELD_KEYWORDID = "KEYWORDID";
		public readonly string FIELD_KEYWORDNAME = "KEYWORDNAME";
		public readonly string FIELD_MODULEITEMKEYWORDKEYWORDID = "MODULEITEMKEYWORDKEYWORDID";
		public readonly string FIELD_MODULEITEMKEYWORDMODULEITEMID = "MODULEITEMKEYWORDMODULEITEMID";
		public readonly string FIELD_RATINGID = "RATINGID";
		public readonly string FIELD_RATINGNAME = "RATINGNAME";
		public readonly string FIELD_MYWISHLISTLISTID = "MYWISHLISTLISTID";
		public readonly string FIELD_MYWISHLISTLISTNAME = "MYWISHLISTLISTNAME";

		/// <summary>
		/// Stored procedure names that the handler runs to fetch rows.
		/// </summary>
		public readonly string SP_SELECT = "MYWISHLISTPROJECT_SELECT";
		public readonly string SP_SELECT_ALL = "MYWISHLISTPROJECT_SELECT_ALL";
		public readonly string SP_SELECT_TOP = "MYWISHLISTPROJECT_SELECT_TOP";
        public readonly string SP_SELECT_BYMYWISHLISTLISTS = "MYWISHLISTPROJECT_SELECT_BYMYWISHLISTLISTS";
		public readonly string SP_INSERT = "MYWISHLISTPROJECT_INSERT";
		public readonly string SP_UPDATE = "MYWISHLISTPROJECT_UPDATE";
		public readonly string SP_DELETE = "MYWISHLISTPROJECT_DELETE";
        public readonly string SP_DELETE_BYMYWISHLISTLIST = "MYWISHLISTPROJECT_DELETE_BYMYWISHLISTLIST";

		/// <summary>
		/// The load methods below build one-element parameter arrays and place their single
		/// parameter at this index, whatever that parameter is.
		/// </summary>
		public readonly int MYWISHLISTPROJECTID_INDEX = 0;
		public readonly int MYWISHLISTPROJECTPROJECTID_INDEX = 1;
		public readonly int MYWISHLISTPROJECTAMOUNT_INDEX = 2;
		public readonly int MYWISHLISTPROJECTPROJECTSIZEID_INDEX = 3;
		public readonly int MYWISHLISTPROJECTMYWISHLISTLISTID_INDEX = 4;
		public readonly int MYWISHLISTPROJECTDESCRIPTIONVALUE_INDEX = 5;
		public readonly int MYWISHLISTPROJECTLASTUPDATED_INDEX = 6;
		public readonly int MYWISHLISTPROJECTISDELETED_INDEX = 7;
		public readonly int MYWISHLISTPROJECTCHANGECODE_INDEX = 8;
		public readonly string MYWISHLISTPROJECTID_PARAMETERNAME = "@MyWishListProjectID";
		public readonly string MYWISHLISTPROJECTPROJECTID_PARAMETERNAME = "@MyWishListProjectProjectID";
		public readonly string MYWISHLISTPROJECTAMOUNT_PARAMETERNAME = "@MyWishListProjectAmount";
		public readonly string MYWISHLISTPROJECTPROJECTSIZEID_PARAMETERNAME = "@MyWishListProjectProjectSizeID";
		public readonly string MYWISHLISTPROJECTMYWISHLISTLISTID_PARAMETERNAME = "@MyWishListProjectMyWishListListID";
		public readonly string MYWISHLISTPROJECTDESCRIPTION_PARAMETERNAME = "@MyWishListProjectDescription";
		public readonly string MYWISHLISTPROJECTLASTUPDATED_PARAMETERNAME = "@MyWishListProjectLastUpdated";
		public readonly string MYWISHLISTPROJECTISDELETED_PARAMETERNAME = "@MyWishListProjectIsDeleted";
		public readonly string MYWISHLISTPROJECTCHANGECODE_PARAMETERNAME = "@MyWishListProjectChangeCode";

		public readonly string NUMBEROFROWS_PARAMETERNAME = "@NumberOfRows";
		public readonly string CATEGORYITEMID_PARAMETERNAME = "@CategoryItemID";
		public readonly string MYWISHLISTPROJECTMYWISHLISTLISTIDS_PARAMETERNAME = "@MyWishListProjectMyWishListListIDS";


		/// <summary>
		/// Caches the last ID issued by GetNextID; 0 means it has not been seeded yet.
		/// </summary>
		private int nextID = 0;

		public MyWishListProjects()
		{
		}

        #region Main
		/// <summary>
		/// Fetches all rows through the select-all procedure with no parameters. AcceptChanges
		/// marks the loaded rows Unchanged, so only later edits show up as pending changes. On a
		/// null result, currentDataTable keeps its previous value and null is returned.
		/// </summary>
		public DataTable Load()
		{
			zalteRexSystemUserDAO_Handler eSystemUserDAOHandler = new zalteRexSystemUserDAO_Handler();

			DataTable dataTable = eSystemUserDAOHandler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

			if (dataTable != null)
			{
				currentDataTable = dataTable;
				currentDataTable.AcceptChanges();
			}

			eSystemUserDAOHandler = null;

			return dataTable;

		}

		/// <summary>
		/// Loads only the rows whose ID matches id, and the result replaces currentDataTable, so a
		/// later Find on another ID searches just this narrow table.
		/// </summary>
		public DataTable Load(int id)
		{
			zalteRexSystemUserDAO_Handler eSystemUserDAOHandler = new zalteRexSystemUserDAO_Handler();
			OleDbParameter[] parameter = new OleDbParameter[1];
			OleDbParameter idParameter = new OleDbParameter(MYWISHLISTPROJECTID_PARAMETERNAME, id);
			parameter[MYWISHLISTPROJECTID_INDEX] = idParameter;


			DataTable dataTable = eSystemUserDAOHandler.GetUserDataTable(SP_SELECT, parameter, TABLE_NAME);

			if (dataTable != null)
			{
				dataTable.TableName = TABLE_NAME;
				currentDataTable = dataTable;
				currentDataTable.AcceptChanges();
			}

			eSystemUserDAOHandler = null;

			return dataTable;


		}

		/// <summary>
		/// Passes numberOfRows as the sole parameter to the top-N procedure, which applies the row
		/// limit.
		/// </summary>
		public DataTable LoadTop(int numberOfRows)
		{
			zalteRexSystemUserDAO_Handler eSystemUserDAOHandler = new zalteRexSystemUserDAO_Handler();
			OleDbParameter[] parameter = new OleDbParameter[1];
			OleDbParameter numberOfRowsParameter = new OleDbParameter(NUMBEROFROWS_PARAMETERNAME, numberOfRows);
			parameter[MYWISHLISTPROJECTID_INDEX] = numberOfRowsParameter;


			DataTable dataTable = eSystemUserDAOHandler.GetUserDataTable(SP_SELECT_TOP, parameter, TABLE_NAME);

			if (dataTable != null)
			{
				dataTable.TableName = TABLE_NAME;
				currentDataTable = dataTable;
				currentDataTable.AcceptChanges();
			}

			eSystemUserDAOHandler = null;

			return dataTable;
		}

		/// <summary>
		/// Sends the query through UserMyWishListProjects rather than the handler. When
		/// addForeignValues is true, lookup columns are filled using the module ID already held in
		/// currentModuleID.
		/// </summary>
		public DataTable LoadByMyWishListList(int wishListListID, bool addForeignValues)
		{
			UserMyWishListProjects userMyWishListProjects = new UserMyWishListProjects();
			DataTable dataTable = userMyWishListProjects.LoadByMyWishListList(wishListListID);
		
			if (dataTable != null)
			{
				dataTable.TableName = TABLE_NAME;
				currentDataTable = dataTable;
				currentDataTable.AcceptChanges();
			}

			if (addForeignValues == true)
			{
				SetForeignKeys();
			}

			userMyWishListProjects = null;

			return dataTable;

		}

        /// <summary>
        /// wishListListIDs goes to the procedure as one string parameter, so any splitting into
        /// several IDs happens there. SetForeignKeys(currentModuleID) passes back the value already
        /// held, so its effect matches the parameterless overload.
        /// </summary>
        public DataTable LoadByMyWishListLists(string wishListListIDs, bool addForeignValues)
        {

            zalteRexSystemUserDAO_Handler eSystemUserDAOHandler = new zalteRexSystemUserDAO_Handler();
            OleDbParameter[] parameter = new OleDbParameter[1];
            OleDbParameter wishListListIDsParameter = new OleDbParameter(MYWISHLISTPROJECTMYWISHLISTLISTIDS_PARAMETERNAME, wishListListIDs);
            parameter[MYWISHLISTPROJECTID_INDEX] = wishListListIDsParameter;


            DataTable dataTable = eSystemUserDAOHandler.GetUserDataTable(SP_SELECT_BYMYWISHLISTLISTS, parameter, TABLE_NAME);

            if (dataTable != null)
            {
                dataTable.TableName = TABLE_NAME;
                currentDataTable = dataTable;
                currentDataTable.AcceptChanges();
            }

            if (addForeignValues == true)
            {
                SetForeignKeys(currentModuleID);
            }

            eSystemUserDAOHandler = null;

            return dataTable;


        }

		public void SetForeignKeys(int moduleid)
		{
			currentModuleID = moduleid;
			SetForeignKeys();
		}

		/// <summary>
		/// Each handler call receives the key column and the name of the column to fill. The size
		/// name is looked up through category items keyed by the size ID; the project name, image
		/// file name and embedded image come through the project ID; the rating name comes through
		/// the rating ID. The handler gets currentModuleID before these calls.
		/// </summary>
		public void SetForeignKeys()
		{
			zalteRexSystemUserDAO_Handler eSystemUserDAOHandler = new zalteRexSystemUserDAO_Handler();
			eSystemUserDAOHandler.currentModuleID = currentModuleID;
			eSystemUserDAOHandler.SetForeignKeys_CategoryItem(currentDataTable, FIELD_MYWISHLISTPROJECTPROJECTSIZEID, FIELD_PROJECTSIZENAME);
			eSystemUserDAOHandler.SetForeignKeys_Project(currentDataTable, FIELD_MYWISHLISTPROJECTPROJECTID, FIELD_PROJECTNAME);
			eSystemUserDAOHandler.SetForeignKeys_Project(currentDataTable, FIELD_MYWISHLISTPROJECTPROJECTID, FIELD_PROJECTIMAGEFILENAME);
			eSystemUserDAOHandler.SetForeignKeys_Project(currentDataTable, FIELD_MYWISHLISTPROJECTPROJECTID, FIELD_PROJECTEMBEDDEDIMAGE);
			eSystemUserDAOHandler.SetForeignKeys_Rating(currentDataTable, FIELD_MYWISHLISTPROJECTRATINGID, FIELD_RATINGNAME);
			eSystemUserDAOHandler = null;

		}

		public bool Save()
		{
			bool retval = false;
			UserMyWishListProjects userMyWishListProjects = new UserMyWishListProjects();
			retval = userMyWishListProjects.Save(currentDataTable);

			userMyWishListProjects = null;

			return retval;
		}

		/// <summary>
		/// The given table becomes currentDataTable and stays so after the save.
		/// </summary>
		public bool Save(DataTable dataTable)
		{
			bool retval = false;
			currentDataTable = dataTable;
			retval = Save();

			return retval;
		}

        #endregion


        #region Find

		public DataRow Find(DataTable dataTable, int id)
		{
			currentDataTable = dataTable;
			DataRow retval = Find(id);

			return retval;

		}

		/// <summary>
		/// The Convert in the filter compares the ID column as Int32 whatever type the column
		/// stores; for example, id 42 gives "Convert(MYWISHLISTPROJECTID, 'System.Int32') = 42".
		/// The method returns the first match, or null when nothing matches or the ID column is
		/// absent. Rows flagged deleted still match.
		/// </summary>
		public DataRow Find(int id)
		{
			DataRow retval = null;

			// A table that has columns but no rows counts as loaded and is not refilled; only a
			// null table or one with neither columns nor rows triggers Load(id).
			if ((currentDataTable == null) || ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
			{
				currentDataTable = Load(id);

			}

			if (currentDataTable.Columns.Contains(FIELD_MYWISHLISTPROJECTID) == true)
			{
				DataRow[] dataRows = currentDataTable.Select("Convert(" + FIELD_MYWISHLISTPROJECTID + ", 'System.Int32') = " + id);

				if (dataRows != null)
				{
					if (dataRows.Length > 0)
					{
						retval = dataRows[0];
					}
				}
			}

			return retval;

		}

		public DataRow[] FindByMyWishListList(DataTable dataTable, int wishListlistid)
		{
			currentDataTable = dataTable;
			DataRow[] retval = FindByMyWishListList(wishListlistid);

			return retval;

		}

		/// <summary>
		/// When the table is empty, this loads the whole list with lookup columns first. It returns
		/// the Select result, which is an empty array when nothing matches, and returns null only
		/// when the list ID column is absent.
		/// </summary>
		public DataRow[] FindByMyWishListList(int wishListlistid)
		{
			DataRow[] retval = null;

			if ((currentDataTable == null) || ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
			{
				bool addForeignValues = true;
				currentDataTable = LoadByMyWishListList(wishListlistid, addForeignValues);

			}

			if (currentDataTable.Columns.Contains(FIELD_MYWISHLISTPROJECTMYWISHLISTLISTID) == true)
			{
				DataRow[] dataRows = currentDataTable.Select("Convert(" + FIELD_MYWISHLISTPROJECTMYWISHLISTLISTID + ", 'System.Int32') = " + wishListlistid);

				retval = dataRows;
			}

			return retval;

		}

		public DataRow[] FindByMyWishListList(DataTable dataTable, int wishListlistid, int projectID)
		{
			currentDataTable = dataTable;
			DataRow[] retval = FindByMyWishListList(wishListlistid, projectID);
			return retval;
		}

		/// <summary>
		/// Filters the list's rows by project ID in two passes. Matches are packed at the front of
		/// an array as long as the input, then copied into an array of exact size. For example, 5
		/// rows of which 2 have project 7 give a 5-slot array with 2 filled, then a 2-element
		/// result. Returns null when the list lookup gives null or no rows, and an empty array when
		/// the list has rows but none for this project.
		/// </summary>
		public DataRow[] FindByMyWishListList(int wishListlistid, int projectID)
		{
            DataRow[] retval = null;

			DataRow[] dataRows = FindByMyWishListList(wishListlistid);

			if (dataRows != null)
			{
				if (dataRows.Length > 0)
				{
					retval = new DataRow[dataRows.Length];
					int foundRowIndex = 0;
					foreach (DataRow aDataRow in dataRows)
					{
						// The project ID is read through its string form, so a DBNull value makes
						// Convert.ToInt32 throw.
						int projectCategoryItemID = System.Convert.ToInt32(aDataRow[FIELD_MYWISHLISTPROJECTPROJECTID].ToString());
						if (projectCategoryItemID == projectID)
						{
							retval[foundRowIndex] = aDataRow;
							foundRowIndex++;
						}
					}

					DataRow[] matchedRetval = new DataRow[foundRowIndex];

					if (retval.Length > 0)
					{
						int matchedIndex = 0;

						foreach (DataRow matchedRow in retval)
						{

							if (matchedRow != null)
							{
								matchedRetval[matchedIndex] = matchedRow;
								matchedIndex++;
							}
						}

						retval = matchedRetval;
					}

				}
			}

			return retval;
		}

        #endregion

        #region Add
		public bool Add(DataTable dataTable, int projectID, decimal amount, int projectSizeID, int ratingID, int myWishListListID, string description)
		{

			bool retval = false;
			currentDataTable = dataTable;

			retval = Add(projectID, amount, projectSizeID, ratingID, myWishListListID, description);

			return retval;

		}

		/// <summary>
		/// On an empty table, every row is loaded first so the new row gets the table's schema. The
		/// ID comes from GetNextID, LastUpdated is the current local time and the deleted flag
		/// starts false. Only Rows.Add is guarded: a constraint failure there returns false, but a
		/// missing column throws from the assignments above it.
		/// </summary>
		public bool Add(int projectID, decimal amount, int projectSizeID, int ratingID, int myWishListListID, string description)
		{

			bool retval = false;

			if ((currentDataTable == null) || ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
			{
				currentDataTable = Load();

			}

			DataRow dataRow = currentDataTable.NewRow();

			dataRow[FIELD_MYWISHLISTPROJECTID] = GetNextID();
			dataRow[FIELD_MYWISHLISTPROJECTPROJECTID] = projectID;
			dataRow[FIELD_MYWISHLISTPROJECTAMOUNT] = amount;
			dataRow[FIELD_MYWISHLISTPROJECTPROJECTSIZEID] = projectSizeID;
			dataRow[FIELD_MYWISHLISTPROJECTRATINGID] = ratingID;
			dataRow[FIELD_MYWISHLISTPROJECTMYWISHLISTLISTID] = myWishListListID;
			dataRow[FIELD_MYWISHLISTPROJECTDESCRIPTION] = description;
			dataRow[FIELD_MYWISHLISTPROJECTLASTUPDATED] = DateTime.Now;
			dataRow[FIELD_MYWISHLISTPROJECTISDELETED] = false;

			try
			{
				currentDataTable.Rows.Add(dataRow);
				retval = true;
			}
			catch (Exception exception)
			{
				string temp = exception.Message;
				string temp1 = exception.StackTrace;
				retval = false;
			}

			return retval;

		}

        #endregion


        #region Change
		public bool Change(DataTable dataTable, int id, int projectID, decimal amount, int projectSizeID, int ratingID, int myWishListListID, string description)
		{

			bool retval = false;
			currentDataTable = dataTable;

			retval = Change(id, projectID, amount, projectSizeID, ratingID, myWishListListID, description);

			return retval;

		}

		/// <summary>
		/// Acts as an upsert: when no row has this id, a new row is added with an ID from
		/// GetNextID, so the id passed in is not reused. Updates stop at the first SetField that
		/// returns false, leaving any earlier fields already changed. The deleted flag is not
		/// touched, so a removed row stays flagged.
		/// </summary>
		public bool Change(int id, int projectID, decimal amount, int projectSizeID, int ratingID, int myWishListListID, string description)
		{

			bool retval = false;

			DataRow dataRow = Find(id);

			if (dataRow != null)
			{
				zalteRexSystemUserDAO_Handler eSystemUserDAOHandler = new zalteRexSystemUserDAO_Handler();
				retval = eSystemUserDAOHandler.SetField(currentDataTable, dataRow, FIELD_MYWISHLISTPROJECTPROJECTID, projectID);
				if (retval == true)
				{
					retval = eSystemUserDAOHandler.SetField(currentDataTable, dataRow, FIELD_MYWISHLISTPROJECTAMOUNT, amount);
				}
				if (retval == true)
				{
					retval = eSystemUserDAOHandler.SetField(currentDataTable, dataRow, FIELD_MYWISHLISTPROJECTPROJECTSIZEID, projectSizeID);
				}
				if (retval == true)
				{
					retval = eSystemUserDAOHandler.SetField(currentDataTable, dataRow, FIELD_MYWISHLISTPROJECTRATINGID, ratingID);
				}
				if (retval == true)
				{
					retval = eSystemUserDAOHandler.SetField(currentDataTable, dataRow, FIELD_MYWISHLISTPROJECTMYWISHLISTLISTID, myWishListListID);
				}
				if (retval == true)
				{
					retval = eSystemUserDAOHandler.SetField(currentDataTable, dataRow, FIELD_MYWISHLISTPROJECTDESCRIPTION, description);
				}
				if (retval == true)
				{
					retval = eSystemUserDAOHandler.SetField(currentDataTable, dataRow, FIELD_MYWISHLISTPROJECTLASTUPDATED, DateTime.Now);
				}
				eSystemUserDAOHandler = null;
			}
			else
			{
				retval = Add(projectID, amount, projectSizeID, ratingID, myWishListListID, description);
			}

			return retval;

		}

        #endregion

        #region Remove

		public bool Remove(DataTable dataTable, int id)
		{
			bool retval = false;
			currentDataTable = dataTable;

			retval = Remove(id);

			return retval;

		}

		/// <summary>
		/// The row stays in the table with its deleted flag set to true. Returns false when id is
		/// not found.
		/// </summary>
		public bool Remove(int id)
		{
			bool retval = false;

			DataRow dataRow = Find(id);

			if (dataRow != null)
			{
				zalteRexSystemUserDAO_Handler eSystemUserDAOHandler = new zalteRexSystemUserDAO_Handler();
				retval = eSystemUserDAOHandler.SetField(currentDataTable, dataRow, FIELD_MYWISHLISTPROJECTISDELETED, true);
				eSystemUserDAOHandler = null;
			}

			return retval;
		}



		public bool Remove(DataTable dataTable, int mywishListlistid, int projectid)
		{
			bool retval = false;
			currentDataTable = dataTable;

			retval = Remove(mywishListlistid, projectid);

			return retval;
		}

		/// <summary>
		/// Flags every row of the list that has this project. The result reflects only the last
		/// SetField call, and it is false when no row matches.
		/// </summary>
		public bool Remove(int mywishlistlistid, int projectid)
		{
			bool retval = false;

			DataRow[] dataRows = FindByMyWishListList(mywishlistlistid, projectid);

			if ((dataRows != null) && (dataRows.Length > 0))
			{
				zalteRexSystemUserDAO_Handler eSystemUserDAOHandler = new zalteRexSystemUserDAO_Handler();
				foreach (DataRow dataRow in dataRows)
				{
					retval = eSystemUserDAOHandler.SetField(currentDataTable, dataRow, FIELD_MYWISHLISTPROJECTISDELETED, true);
				}
				eSystemUserDAOHandler = null;
			}
			return retval;
		}



		public bool RemoveByMyWishListList(DataTable dataTable, int wishListlistid)
		{
			bool retval = false;
			currentDataTable = dataTable;

			retval = RemoveByMyWishListList(wishListlistid);

			return retval;
		}

		/// <summary>
		/// An empty match returns true, since there is nothing to flag. Each row's list ID is
		/// checked again from its string form before flagging, and the result is that of the last
		/// SetField call.
		/// </summary>
		public bool RemoveByMyWishListList(int wishListlistid)
		{
			bool retval = false;
			zalteRexSystemUserDAO_Handler eSystemUserDAOHandler = new zalteRexSystemUserDAO_Handler();

			DataRow[] dataRows = FindByMyWishListList(wishListlistid);

			if (dataRows.Length == 0)
			{
				retval = true;
			}
			else
			{
				foreach (DataRow dataRow in dataRows)
				{
					int matchedmywishListlistid = System.Convert.ToInt32(dataRow[FIELD_MYWISHLISTPROJECTMYWISHLISTLISTID].ToString());
					if (matchedmywishListlistid == wishListlistid)
					{
						retval = eSystemUserDAOHandler.SetField(currentDataTable, dataRow, FIELD_MYWISHLISTPROJECTISDELETED, true);
					}

				}
			}
			eSystemUserDAOHandler = null;
			return retval;
		}

        #endregion

        #region GetNextID
		/// <summary>
		/// The seed is taken once, from the highest ID in whichever table is current at the first
		/// call; a table swapped in later does not reseed it. After that, each call hands the last
		/// issued value to UserMyWishListProjects.GetNextID and caches what it returns. A seed of 0
		/// is still passed on to that call.
		/// </summary>
		public int GetNextID()
		{
			if (nextID == 0)
			{
				zalteRexSystemUserDAO_Handler eSystemUserDAOHandler = new zalteRexSystemUserDAO_Handler();
				nextID = eSystemUserDAOHandler.GetCurrentHighestID(currentDataTable, FIELD_MYWISHLISTPROJECTID);
				eSystemUserDAOHandler = null;
			}

			UserMyWishListProjects userMyWishListProjects = new UserMyWishListProjects();
			nextID = userMyWishListProjects.GetNextID(nextID);
			userMyWishListProjects = null;
			return nextID;


		}
	}
        #endregion



}
