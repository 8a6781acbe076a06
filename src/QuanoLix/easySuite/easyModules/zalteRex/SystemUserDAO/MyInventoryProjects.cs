/*
 * Manages inventory-project rows in an in-memory DataTable: it loads rows through stored
 * procedures via zalteRexSystemUserDAO_Handler or UserMyInventoryProjects, edits them in memory,
 * and hands the whole table back to UserMyInventoryProjects in Save. Every method works on the
 * shared currentDataTable field; each overload that takes a DataTable first replaces that field
 * and then calls the matching overload. Find, FindByMyInventoryList and Add load from the database
 * when the field is null or has neither columns nor rows. Removal only sets the deleted flag on
 * rows, and new IDs come from GetNextID, which seeds a cached counter from the highest ID already
 * in the table.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;


namespace QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO
{
    public class MyInventoryProjects
    {
        /// <summary>
        /// The table every lookup, edit and save acts on; a load that returns null leaves the
        /// previous table here.
        /// </summary>
        public DataTable currentDataTable;

        public readonly string TABLE_NAME = "MYINVENTORYPROJECT";
        public readonly string PLURAL_TABLE_NAME = "MYINVENTORYPROJECTS";
        public readonly string CATEGORYITEM_TABLE_NAME = "CATEGORYITEM";
        public readonly string MODULEITEMCATEGORYITEM_TABLE_NAME = "MODULEITEMCATEGORYITEM";
        public readonly string MYINVENTORYPROJECT_TABLE_NAME = "MYINVENTORYPROJECT";
        public readonly string MYINVENTORYLIST_TABLE_NAME = "MYINVENTORYLIST";

        /// <summary>
        /// Column names used to read and write rows; Select filters and SetField calls build on
        /// these exact strings.
        /// </summary>
        public readonly string FIELD_MYINVENTORYPROJECTID = "MYINVENTORYPROJECTID";
        public readonly string FIELD_MYINVENTORYPROJECTPROJECTID = "MYINVENTORYPROJECTPROJECTID";
        public readonly string FIELD_MYINVENTORYPROJECTAMOUNT = "MYINVENTORYPROJECTAMOUNT";
        public readonly string FIELD_MYINVENTORYPROJECTPROJECTSIZEID = "MYINVENTORYPROJECTSIZEID";
        public readonly string FIELD_MYINVENTORYPROJECTCATEGORYITEMID = "MYINVENTORYPROJECTCATEGORYITEMID";
        public readonly string FIELD_MYINVENTORYPROJECTKEYWORDID = "MYINVENTORYPROJECTKEYWORDID";
        public readonly string FIELD_MYINVENTORYPROJECTDESCRIPTION = "MYINVENTORYPROJECTDESCRIPTION";
        public readonly string FIELD_MYINVENTORYPROJECTRATINGID = "MYINVENTORYPROJECTRATINGID";
        public readonly string FIELD_MYINVENTORYPROJECTMYINVENTORYLISTID = "MYINVENTORYPROJECTMYINVENTORYLISTID";
        public readonly string FIELD_MYINVENTORYPROJECTLASTUPDATED = "MYINVENTORYPROJECTLASTUPDATED";
        public readonly string FIELD_MYINVENTORYPROJECTISDELETED = "MYINVENTORYPROJECTISDELETED";

        public readonly string FIELD_PROJECTID = "PROJECTID";
        public readonly string FIELD_PROJECTNAME = "PROJECTNAME";
        public readonly string FIELD_PROJECTIMAGEFILENAME = "PROJECTIMAGEFILENAME";
        public readonly string FIELD_PROJECTEMBEDDEDIMAGE = "PROJECTEMBEDDEDIMAGE";

        public readonly string FIELD_PROJECTCOLORFAMILYID = "PROJECTCOLORFAMILYID";
        public readonly string FIELD_PROJECTCOLORFAMILYNAME = "PROJECTCOLORFAMILYNAME";

        public readonly string FIELD_COLORFAMILYNAME = "COLORFAMILYNAME";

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

        public readonly string FIELD_MYINVENTORYLISTID = "MYINVENTORYLISTID";
        public readonly string FIELD_MYINVENTORYLISTNAME = "MYINVENTORYLISTNAME";

        /// <summary>
        /// Stored procedure names handed to GetUserDataTable.
        /// </summary>
        public readonly string SP_SELECT = "MYINVENTORYPROJECT_SELECT";
        public readonly string SP_SELECT_ALL = "MYINVENTORYPROJECT_SELECT_ALL";
        public readonly string SP_SELECT_TOP = "MYINVENTORYPROJECT_SELECT_TOP";
        public readonly string SP_SELECT_BYMYINVENTORYLISTS = "MYINVENTORYPROJECT_SELECT_BYMYINVENTORYLISTS";
        public readonly string SP_INSERT = "MYINVENTORYPROJECT_INSERT";
        public readonly string SP_UPDATE = "MYINVENTORYPROJECT_UPDATE";
        public readonly string SP_DELETE = "MYINVENTORYPROJECT_DELETE";
        public readonly string SP_DELETE_BYMYINVENTORYLIST = "MYINVENTORYPROJECT_DELETE_BYMYINVENTORYLIST";

        /// <summary>
        /// Slots of each value in a parameter array; OleDb binds parameters by position, so the
        /// order in the array is what reaches the procedure. Each one-parameter call in this class
        /// uses slot 0.
        /// </summary>
        public readonly int MYINVENTORYPROJECTID_INDEX = 0;
        public readonly int MYINVENTORYPROJECTPROJECTID_INDEX = 1;
        public readonly int MYINVENTORYPROJECTAMOUNT_INDEX = 2;
        public readonly int MYINVENTORYPROJECTPROJECTSIZEID_INDEX = 3;
        public readonly int MYINVENTORYPROJECTMYINVENTORYLISTID_INDEX = 4;
        public readonly int MYINVENTORYPROJECTDESCRIPTIONVALUE_INDEX = 5;
        public readonly int MYINVENTORYPROJECTLASTUPDATED_INDEX = 6;
        public readonly int MYINVENTORYPROJECTISDELETED_INDEX = 7;
        public readonly int MYINVENTORYPROJECTCHANGECODE_INDEX = 8;

        public readonly string MYINVENTORYPROJECTID_PARAMETERNAME = "@MyInventoryProjectID";
        public readonly string MYINVENTORYPROJECTPROJECTID_PARAMETERNAME = "@MyInventoryProjectProjectID";
        public readonly string MYINVENTORYPROJECTAMOUNT_PARAMETERNAME = "@MyInventoryProjectAmount";
        public readonly string MYINVENTORYPROJECTPROJECTSIZEID_PARAMETERNAME = "@MyInventoryProjectProjectSizeID";
        public readonly string MYINVENTORYPROJECTMYINVENTORYLISTID_PARAMETERNAME = "@MyInventoryProjectMyInventoryListID";
        public readonly string MYINVENTORYPROJECTDESCRIPTION_PARAMETERNAME = "@MyInventoryProjectDescription";
        public readonly string MYINVENTORYPROJECTLASTUPDATED_PARAMETERNAME = "@MyInventoryProjectLastUpdated";
        public readonly string MYINVENTORYPROJECTISDELETED_PARAMETERNAME = "@MyInventoryProjectIsDeleted";
        public readonly string MYINVENTORYPROJECTCHANGECODE_PARAMETERNAME = "@MyInventoryProjectChangeCode";
        public readonly string NUMBEROFROWS_PARAMETERNAME = "@NumberOfRows";
        public readonly string CATEGORYITEMID_PARAMETERNAME = "@CategoryItemID";
        public readonly string MYINVENTORYPROJECTMYINVENTORYLISTIDS_PARAMETERNAME = "@MyInventoryProjectMyInventoryListIDS";

        /// <summary>
        /// Cached last ID handed out; 0 means not yet seeded from the table.
        /// </summary>
        private int nextID = 0;
        /// <summary>
        /// Copied into the handler before foreign-value lookups in SetForeignKeys.
        /// </summary>
        public int currentModuleID = 0;


        public MyInventoryProjects()
		{
     }


        /// <summary>
        /// Reads every row with no parameters. On success the table becomes currentDataTable and
        /// AcceptChanges marks all its rows Unchanged, so only edits made after the load show up as
        /// Added or Modified row states.
        /// </summary>
        public System.Data.DataTable Load()
        {
          zalteRexSystemUserDAO_Handler handler = new zalteRexSystemUserDAO_Handler();

        	DataTable newDataTable = handler.GetUserDataTable(SP_SELECT_ALL,
                                                                    (OleDbParameter[])null,
                                                                    TABLE_NAME);
        	
          if(newDataTable != null)
          {
              currentDataTable = newDataTable;
              currentDataTable.AcceptChanges();
          }
        	
          handler = null;          
				return newDataTable;
        }


        /// <summary>
        /// Fetches rows for one ID through a one-element parameter array, renames the table to
        /// TABLE_NAME and makes it current with rows marked Unchanged.
        /// </summary>
        public System.Data.DataTable Load(int id)
		{
			zalteRexSystemUserDAO_Handler handler = new zalteRexSystemUserDAO_Handler();

			OleDbParameter[] parameterArray = new OleDbParameter[1];			
			OleDbParameter parameter = new OleDbParameter(MYINVENTORYPROJECTID_PARAMETERNAME, 
														  id);
			parameterArray[MYINVENTORYPROJECTID_INDEX] = parameter;


			DataTable newDataTable = handler.GetUserDataTable(SP_SELECT,
															  parameterArray,
                                                               TABLE_NAME);

			if(newDataTable != null)
      {
          newDataTable.TableName = TABLE_NAME;
          currentDataTable = newDataTable;
          currentDataTable.AcceptChanges();
      }

			handler = null;

			return newDataTable;
		}


        /// <summary>
        /// Same flow as Load(id), but the single parameter is the requested row count for the
        /// top-rows procedure, still placed in slot 0.
        /// </summary>
        public System.Data.DataTable LoadTop(int numberOfRows)
		{
			zalteRexSystemUserDAO_Handler handler = new zalteRexSystemUserDAO_Handler();

			OleDbParameter[] parameterArray = new OleDbParameter[1];			
			OleDbParameter parameter = new OleDbParameter(NUMBEROFROWS_PARAMETERNAME, 
														  numberOfRows);
			parameterArray[MYINVENTORYPROJECTID_INDEX] = parameter;


			DataTable newDataTable = handler.GetUserDataTable(SP_SELECT_TOP,
															  parameterArray,
                                                               TABLE_NAME);

			if(newDataTable != null)
      {
          newDataTable.TableName = TABLE_NAME;
          currentDataTable = newDataTable;
          currentDataTable.AcceptChanges();
      }

			handler = null;

			return newDataTable;
		}


		/// <summary>
		/// Loads through UserMyInventoryProjects rather than the handler. When addForeignValues is
		/// true, SetForeignKeys runs on currentDataTable with whatever module ID is already stored.
		/// </summary>
		public System.Data.DataTable LoadByMyInventoryList(int inventoryListID, bool addForeignValues)
		{
			UserMyInventoryProjects userclass = new UserMyInventoryProjects();

			DataTable newDataTable = userclass.LoadByMyInventoryList(inventoryListID);

			if(newDataTable != null)
      {
          newDataTable.TableName = TABLE_NAME;
          currentDataTable = newDataTable;
          currentDataTable.AcceptChanges();
      }

			if(addForeignValues)
      {
          SetForeignKeys();
      }

			userclass = null;

			return newDataTable;
		}


		/// <summary>
		/// The IDs string goes through unchanged as one parameter. Foreign values are filled using
		/// the stored currentModuleID, which SetForeignKeys(int) simply writes back to itself.
		/// </summary>
		public System.Data.DataTable LoadByMyInventoryLists(string inventoryListIDs, bool addForeignValues)
		{
			zalteRexSystemUserDAO_Handler handler = new zalteRexSystemUserDAO_Handler();
    
			OleDbParameter[] parameterArray = new OleDbParameter[1];
			OleDbParameter parameter = new OleDbParameter(MYINVENTORYPROJECTMYINVENTORYLISTIDS_PARAMETERNAME, 
														  inventoryListIDs);
			parameterArray[MYINVENTORYPROJECTID_INDEX] = parameter;


			DataTable newDataTable = handler.GetUserDataTable(SP_SELECT_BYMYINVENTORYLISTS, 
                                                              parameterArray,
                                                              TABLE_NAME);
                                                               
      if(newDataTable != null)
      {
          newDataTable.TableName = TABLE_NAME;
          currentDataTable = newDataTable;
          currentDataTable.AcceptChanges();
      }

			if(addForeignValues)
      {
          SetForeignKeys(currentModuleID);
      }

			handler = null;

			return newDataTable;
		}


        /// <summary>
        /// Stores the module ID first so the parameterless overload passes it on to the handler.
        /// </summary>
        public void SetForeignKeys(int moduleid)
        {
            currentModuleID = moduleid;
            SetForeignKeys();
        }


		/// <summary>
		/// Asks the handler to fill display columns from their key columns, in this order: size
		/// name from the size ID through the category-item lookup, then project name, image file
		/// name and embedded image from the project ID, then rating name from the rating ID. Each
		/// call receives the key column name and the target column name.
		/// </summary>
		public void SetForeignKeys()
		{
			zalteRexSystemUserDAO_Handler manager = new zalteRexSystemUserDAO_Handler();

            manager.currentModuleID = this.currentModuleID;
            manager.SetForeignKeys_CategoryItem(currentDataTable,
                                                FIELD_MYINVENTORYPROJECTPROJECTSIZEID,
                                                FIELD_PROJECTSIZENAME);

            manager.SetForeignKeys_Project(currentDataTable,
                                                FIELD_MYINVENTORYPROJECTPROJECTID,
                                                FIELD_PROJECTNAME);

            manager.SetForeignKeys_Project(currentDataTable,
                                                FIELD_MYINVENTORYPROJECTPROJECTID,
                                                FIELD_PROJECTIMAGEFILENAME);

            manager.SetForeignKeys_Project(currentDataTable,
                                                FIELD_MYINVENTORYPROJECTPROJECTID,
                                                FIELD_PROJECTEMBEDDEDIMAGE);

            manager.SetForeignKeys_Rating(currentDataTable,
                                                FIELD_MYINVENTORYPROJECTRATINGID,
                                                FIELD_RATINGNAME);

            manager = null;			//release memory

		}


        /// <summary>
        /// Passes the whole current table to UserMyInventoryProjects and returns its result; the
        /// table is not reloaded or reset here afterwards.
        /// </summary>
        public bool Save()
        {
            bool success = false;
            UserMyInventoryProjects userclass = new UserMyInventoryProjects();

            success = userclass.Save(currentDataTable);

            userclass = null;
            return success;
        }


        public bool Save(DataTable dataTable)
        {
            bool success = false;
            currentDataTable = dataTable;
            success = Save();
            return success;
        }


		public DataRow Find(DataTable dataTable, int id)
		{
			currentDataTable = dataTable;
			DataRow foundRow = Find(id);
			return foundRow;
		}


		/// <summary>
		/// Loads the single row from the database when the table is null or empty. The filter
		/// converts the ID column to Int32 so the match is numeric whatever type the column holds;
		/// for example id 7 builds "Convert(MYINVENTORYPROJECTID, 'System.Int32') = 7". Returns the
		/// first match, or null when nothing matches or the ID column is absent.
		/// </summary>
		public DataRow Find(int id)
		{
			DataRow foundRow = null;

			if((currentDataTable == null) ||
				((currentDataTable.Columns.Count == 0) &&
				(currentDataTable.Rows.Count == 0)))
			{
				//load row from database into datatable if needed
				currentDataTable = Load(id);
			}

			if(currentDataTable.Columns.Contains(FIELD_MYINVENTORYPROJECTID))
			{
				//search for row in datatable that has inputted value
				DataRow[] foundRows;
				foundRows = currentDataTable.Select("Convert(" + FIELD_MYINVENTORYPROJECTID + ", 'System.Int32') = " + 
													id);

				if(foundRows != null)
				{
					if(foundRows.Length > 0)
					{
						foundRow = foundRows[0];
					}
				}
			}

			return foundRow;
		}


		public DataRow[] FindByMyInventoryList(DataTable dataTable, int inventorylistid)
		{
			currentDataTable = dataTable;
			DataRow[] foundRows = FindByMyInventoryList(inventorylistid);
			return foundRows;
		}

		/// <summary>
		/// An empty table is filled with that list's rows, foreign values included. Returns null
		/// when the list ID column is absent, otherwise the matches, which can be an empty array.
		/// </summary>
		public DataRow[] FindByMyInventoryList(int inventorylistid)
		{
			DataRow[] foundRows = null;

			if((currentDataTable == null) ||
				((currentDataTable.Columns.Count == 0) &&
				(currentDataTable.Rows.Count == 0)))
			{
				//load rows from database into datatable if needed
				bool addForeignValues = true;
				currentDataTable = LoadByMyInventoryList(inventorylistid, addForeignValues);
			}

			if(currentDataTable.Columns.Contains(FIELD_MYINVENTORYPROJECTMYINVENTORYLISTID))
			{
				//search for rows in datatable that have inputted value
				foundRows = currentDataTable.Select("Convert(" + FIELD_MYINVENTORYPROJECTMYINVENTORYLISTID + ", 'System.Int32') = " + 
													inventorylistid);
			}

			return foundRows;
		}


        public DataRow[] FindByMyInventoryList(DataTable dataTable, int inventorylistid, int projectID)
        {
            currentDataTable = dataTable;
            DataRow[] foundRows = FindByMyInventoryList(inventorylistid, projectID);
            return foundRows;
        }

        /// <summary>
        /// Filters the list's rows down to one project in two passes. The first pass packs matches
        /// at the front of an array sized to all list rows; the second copies the non-null entries
        /// into an array of exactly the match count. For example, 5 rows on the list with 2 for
        /// projectID leave 2 filled slots and 3 nulls, giving a result of length 2. Null or zero
        /// list rows return null.
        /// </summary>
        public DataRow[] FindByMyInventoryList(int inventorylistid, int projectID)
        {
            DataRow[] foundRows = null;

            DataRow[] projectRows = FindByMyInventoryList(inventorylistid);

            if (projectRows != null)
            {
                if (projectRows.Length > 0)
                {
                    foundRows = new DataRow[projectRows.Length];

                    int found = 0;
                    foreach (DataRow foundRow in projectRows)
                    {
                        int checkProjectID = Convert.ToInt32(foundRow[FIELD_MYINVENTORYPROJECTPROJECTID].ToString());
                        if (checkProjectID == projectID)
                        {
                            //found row that is in project list and item to find
                            foundRows[found] = foundRow;
                            found++;
                        }
                    }


                    DataRow[] validRows = new DataRow[found];
                    if(foundRows.Length > 0)
                    {
                        int valid = 0;
                        foreach(DataRow foundRow in foundRows)
                        {
                            if(foundRow != null)
                            {
                                validRows[valid] = foundRow;
                                valid++;
                            }
                        }
                    }

                    foundRows = validRows;
                }
            }


            return foundRows;
        }


		public bool Add(DataTable dataTable,
						int projectID,
						decimal amount,
						int projectSizeID,
						int ratingID,
						int myInventoryListID,
						string description)
		{
			bool success = false;
			currentDataTable = dataTable;

			success = Add(projectID,
							amount,
							projectSizeID,
							ratingID,
							myInventoryListID,
							description);

			return success;
		}


		/// <summary>
		/// Loads all rows first if the table is null or empty. The new row gets a fresh ID from
		/// GetNextID, the current local time and a false deleted flag, and exists only in
		/// currentDataTable until Save hands the table on.
		/// </summary>
		public bool Add(int projectID,
						decimal amount,
						int projectSizeID,
						int ratingID,
						int myInventoryListID,
						string description)
		{
			bool success = false;

			if((currentDataTable == null) ||
				((currentDataTable.Columns.Count == 0) &&
				(currentDataTable.Rows.Count == 0)))
			{
				//load table with all rows from database into datatable if needed
				currentDataTable = Load();
			}

			//add row to datatable
			DataRow newRow = currentDataTable.NewRow();

			newRow[FIELD_MYINVENTORYPROJECTID] = GetNextID();
			newRow[FIELD_MYINVENTORYPROJECTPROJECTID] = projectID;
			newRow[FIELD_MYINVENTORYPROJECTAMOUNT] = amount;
			newRow[FIELD_MYINVENTORYPROJECTPROJECTSIZEID] = projectSizeID;
			newRow[FIELD_MYINVENTORYPROJECTRATINGID] = ratingID;
			newRow[FIELD_MYINVENTORYPROJECTMYINVENTORYLISTID] = myInventoryListID;
			newRow[FIELD_MYINVENTORYPROJECTDESCRIPTION] = description;
			newRow[FIELD_MYINVENTORYPROJECTLASTUPDATED] = DateTime.Now;
			newRow[FIELD_MYINVENTORYPROJECTISDELETED] = false;


			// Rows.Add throws on problems such as a duplicate primary key or constraint breach;
			// the exception is caught and reported only as a false result.
			try
			{
				currentDataTable.Rows.Add(newRow);
				success = true;
			}
			catch(Exception ex)
			{
				string message = ex.Message;
				string stackTrace = ex.StackTrace;
				success = false;
			}

			return success;
		}

		
		public bool Change(DataTable dataTable,
							int id,
							int projectID,
							decimal amount,
							int projectSizeID,
							int ratingID,
							int myInventoryListID,
							string description)
		{
			bool success = false;

			currentDataTable = dataTable;
			success = Change(id,
							projectID,
							amount,
							projectSizeID,
							ratingID,
							myInventoryListID,
							description);

			return success;
		}


		/// <summary>
		/// Looks the row up with Find, which can load it from the database. Fields are set one at a
		/// time through SetField, and each later field is skipped once one fails, so a false result
		/// can leave the row partly changed. The deleted flag is not touched here.
		/// </summary>
		public bool Change(int id,
							int projectID,
							decimal amount,
							int projectSizeID,
							int ratingID,
							int myInventoryListID,
							string description)
		{
			bool success = false;

			DataRow foundRow = Find(id);

			if(foundRow != null)
			{
				zalteRexSystemUserDAO_Handler manager = new zalteRexSystemUserDAO_Handler();

				success = manager.SetField(currentDataTable,
											foundRow,
											FIELD_MYINVENTORYPROJECTPROJECTID,
											projectID);
				if(success)
				{
					success = manager.SetField(currentDataTable,
												foundRow,
												FIELD_MYINVENTORYPROJECTAMOUNT,
												amount);
				}

				if(success)
				{
					success = manager.SetField(currentDataTable,
												foundRow,
												FIELD_MYINVENTORYPROJECTPROJECTSIZEID,
												projectSizeID);
				}

				if(success)
				{
					success = manager.SetField(currentDataTable,
												foundRow,
												FIELD_MYINVENTORYPROJECTRATINGID,
												ratingID);
				}

				if(success)
				{
					success = manager.SetField(currentDataTable,
												foundRow,
												FIELD_MYINVENTORYPROJECTMYINVENTORYLISTID,
												myInventoryListID);
				}

				if(success)
				{
					success = manager.SetField(currentDataTable,
												foundRow,
												FIELD_MYINVENTORYPROJECTDESCRIPTION,
												description);
				}

				if(success)
				{
					success = manager.SetField(currentDataTable,
												foundRow,
												FIELD_MYINVENTORYPROJECTLASTUPDATED,
												DateTime.Now);
				}

				manager = null;			//release memory
			}
			else
			{
				//does not exist so add
				success = Add(projectID,
								amount,
								projectSizeID,
								ratingID,
								myInventoryListID,
								description);
			}

			return success;
		}

        public bool Remove(DataTable dataTable, int id)
        {
            bool success = false;
            currentDataTable = dataTable;
            success = Remove(id);
            return success;
        }


        /// <summary>
        /// Soft delete: marks the flag on the found row and returns false if no row has that ID.
        /// </summary>
        public bool Remove(int id)
        {
            bool success = false;
            DataRow foundRow = Find(id);

            if (foundRow != null)
            {
                zalteRexSystemUserDAO_Handler manager = new zalteRexSystemUserDAO_Handler();
                success = manager.SetField(currentDataTable, foundRow, FIELD_MYINVENTORYPROJECTISDELETED, true);
                manager = null;
            }

            return success;
        }


        public bool Remove(DataTable dataTable, int myinventorylistid, int projectid)
        {
            bool success = false;
            currentDataTable = dataTable;
            success = Remove(myinventorylistid, projectid);
            return success;
        }


        /// <summary>
        /// Flags every row for that list and project; the result is the last SetField call's
        /// outcome only, and false when nothing matches.
        /// </summary>
        public bool Remove(int mywishlistlistid, int projectid)
        {
            bool success = false;
            DataRow[] foundRows = FindByMyInventoryList(mywishlistlistid, projectid);

            if (foundRows != null)
            {
                if (foundRows.Length > 0)
                {
                    zalteRexSystemUserDAO_Handler manager = new zalteRexSystemUserDAO_Handler();

                    foreach (DataRow foundRow in foundRows)
                    {
                        success = manager.SetField(currentDataTable, foundRow, FIELD_MYINVENTORYPROJECTISDELETED, true);
                    }


                    manager = null;
                }
            }

            return success;
        }



        public bool RemoveByMyInventoryList(DataTable dataTable, int inventorylistid)
        {
            bool success = false;
            currentDataTable = dataTable;
            success = RemoveByMyInventoryList(inventorylistid);
            return success;
        }

        /// <summary>
        /// An empty match set counts as success. Each row is checked again against the list ID
        /// before flagging, and the returned value reflects only the last row flagged.
        /// </summary>
        public bool RemoveByMyInventoryList(int inventorylistid)
        {
            bool success = false;
            
            zalteRexSystemUserDAO_Handler manager = new zalteRexSystemUserDAO_Handler();
            DataRow[] foundRows = FindByMyInventoryList(inventorylistid);

            if (foundRows.Length == 0)
            {
                success = true;
            }
            else
            {
                //found rows
                foreach (DataRow foundRow in foundRows)
                {
                    if (Convert.ToInt32(foundRow[FIELD_MYINVENTORYPROJECTMYINVENTORYLISTID].ToString()) == inventorylistid)
                    {
                        success = manager.SetField(currentDataTable, foundRow, FIELD_MYINVENTORYPROJECTISDELETED, true);
                    }
                }
            }

            manager = null;
            return success;
        }


		/// <summary>
		/// Seeds the counter from the highest ID in currentDataTable only while it is 0, so later
		/// calls keep counting from the cached value even after currentDataTable is replaced. Each
		/// call passes the cached value to UserMyInventoryProjects.GetNextID and stores what it
		/// returns, so the next call starts from that value.
		/// </summary>
		public int GetNextID()
		{
			//move to next row for new row

			if(nextID == 0)
	    {
		        zalteRexSystemUserDAO_Handler manager = new zalteRexSystemUserDAO_Handler();
		    	  nextID = manager.GetCurrentHighestID(currentDataTable, FIELD_MYINVENTORYPROJECTID);
		    	  manager = null;
	    }

        UserMyInventoryProjects userclass = new UserMyInventoryProjects();
    	  nextID = userclass.GetNextID(nextID);
        userclass = null;

		  return nextID;			
		}

    }

}
