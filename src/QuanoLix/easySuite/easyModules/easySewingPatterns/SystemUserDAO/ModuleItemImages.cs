/*
 * Keeps module item image records in a DataTable and edits them in memory until they are saved.
 * Each Load method calls a stored procedure through easySewingPatternsSystemUserDAO_Handler and
 * passes the result through UserModuleItemImages. It then stores the result in currentDataTable.
 * Find, Add, Change, Remove and Unremove all work on that shared table, loading it lazily when it
 * is null or has neither columns nor rows. Every overload that takes a DataTable first replaces
 * currentDataTable and then calls the matching parameterless overload. Save hands the whole table
 * to UserModuleItemImages.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO
{
	/// <summary>
	/// Summary description for ModuleItemImages.
	/// </summary>
	public class ModuleItemImages
	{
		/// <summary>
		/// State shared by all methods: each successful Load and each DataTable-taking overload
		/// replaces it, and later finds and edits act on whatever table it then holds.
		/// </summary>
		public DataTable currentDataTable;

		public readonly string TABLE_NAME = "MODULEITEMIMAGE";
		public readonly string PLURAL_TABLE_NAME = "MODULEITEMIMAGES";

		public readonly string MODULE_TABLE_NAME = "MODULE";
		public readonly string MODULEITEMIMAGE_TABLE_NAME = "MODULEITEMIMAGE";

		public readonly string FIELD_MODULEITEMIMAGEID = "MODULEITEMIMAGEID";
		public readonly string FIELD_MODULEITEMIMAGEMODULEID = "MODULEITEMIMAGEMODULEID";
		public readonly string FIELD_MODULEITEMIMAGEMODULENAME = "MODULEITEMIMAGEMODULENAME";
		public readonly string FIELD_MODULEITEMIMAGEMODULEITEMID = "MODULEITEMIMAGEMODULEITEMID";
		public readonly string FIELD_MODULEITEMIMAGEMODULEITEMNAME = "MODULEITEMIMAGEMODULEITEMNAME";
		public readonly string FIELD_MODULEITEMIMAGEIMAGEFILENAME = "MODULEITEMIMAGEIMAGEFILENAME";
		public readonly string FIELD_MODULEITEMIMAGEEMBEDDEDIMAGE = "MODULEITEMIMAGEEMBEDDEDIMAGE";
		public readonly string FIELD_MODULEITEMIMAGELASTUPDATED = "MODULEITEMIMAGELASTUPDATED";
		public readonly string FIELD_MODULEITEMIMAGEISDELETED = "MODULEITEMIMAGEISDELETED";

		public readonly string FIELD_MODULEID = "MODULEID";

		public readonly string SP_SELECT = "MODULEITEMIMAGE_SELECT";
		public readonly string SP_SELECT_ALL = "MODULEITEMIMAGE_SELECT_ALL";
		public readonly string SP_SELECT_BYMODULE = "MODULEITEMIMAGE_SELECT_BYMODULE";
		public readonly string SP_SELECT_BYMODULE_FIRST = "MODULEITEMIMAGE_SELECT_BYMODULE_FIRST";
		public readonly string SP_SELECT_BYMODULEITEM = "MODULEITEMIMAGE_SELECT_BYMODULEITEM";

		public readonly string SP_INSERT = "MODULEITEMIMAGE_INSERT";
		public readonly string SP_UPDATE = "MODULEITEMIMAGE_UPDATE";
		public readonly string SP_DELETE = "MODULEITEMIMAGE_DELETE";

		/// <summary>
		/// These values are used only as slots in the OleDbParameter arrays. LoadByModule therefore
		/// puts the module ID at slot 0 via MODULEITEMIMAGEID_INDEX, and LoadByModuleItem puts the
		/// item ID at slot 1 via MODULEITEMIMAGEMODULEID_INDEX.
		/// </summary>
		public readonly int MODULEITEMIMAGEID_INDEX = 0;
		public readonly int MODULEITEMIMAGEMODULEID_INDEX = 1;
		public readonly int MODULEITEMIMAGEMODULEITEMID_INDEX = 2;
		public readonly int MODULEITEMIMAGEIMAGEFILENAME_INDEX = 3;
		public readonly int MODULEITEMIMAGEEMBEDDEDIMAGE_INDEX = 4;
		public readonly int MODULEITEMIMAGELASTUPDATED_INDEX = 5;
		public readonly int MODULEITEMIMAGEISDELETED_INDEX = 6;
		public readonly int MODULEITEMIMAGECHANGECODE_INDEX = 7;

		public readonly string MODULEITEMIMAGEID_PARAMETERNAME = "@ModuleItemImageID";
		public readonly string MODULEITEMIMAGEMODULEID_PARAMETERNAME = "@ModuleItemImageModuleID";
		public readonly string MODULEITEMIMAGEMODULEITEMID_PARAMETERNAME = "@ModuleItemImageModuleItemID";
		public readonly string MODULEITEMIMAGEIMAGEFILENAME_PARAMETERNAME = "@ModuleItemImageImageFileName";
		public readonly string MODULEITEMIMAGEEMBEDDEDIMAGE_PARAMETERNAME = "@ModuleItemImageEmbeddedImage";
		public readonly string MODULEITEMIMAGELASTUPDATED_PARAMETERNAME = "@ModuleItemImageLastUpdated";
		public readonly string MODULEITEMIMAGEISDELETED_PARAMETERNAME = "@ModuleItemImageIsDeleted";
		public readonly string MODULEITEMIMAGECHANGECODE_PARAMETERNAME = "@ModuleItemImageChangeCode";

        /// <summary>
        /// Recomputed on every GetNextID call from the current highest ID, so its earlier value has
        /// no effect.
        /// </summary>
        private int nextID = 0;

		#region Constructors and Destructor

		public ModuleItemImages()
		{

		}

		/// <summary>
		/// Wraps an existing table without loading anything, so the finders use it as given unless
		/// it has neither columns nor rows.
		/// </summary>
		public ModuleItemImages(DataTable datatable)
		{
			currentDataTable = datatable;
		}

		#endregion

		#region Loading Routines

		/// <summary>
		/// Runs the select-all procedure with no parameters. A non-null result is post-processed by
		/// UserModuleItemImages and becomes the current table. If the handler returns null,
		/// currentDataTable is left as it was and null is returned.
		/// </summary>
		public DataTable Load()
		{
			easySewingPatternsSystemUserDAO_Handler systemAdmin = new easySewingPatternsSystemUserDAO_Handler();
			DataTable table = systemAdmin.GetSystemDataTable(SP_SELECT_ALL, null, TABLE_NAME);
			if(table != null)
			{
				UserModuleItemImages userclass = new UserModuleItemImages();
				// The table returned by UserModuleItemImages replaces the handler's table, which
				// is why the name is set again afterwards.
				table = userclass.Load(table);

				table.TableName = TABLE_NAME;
				currentDataTable = table;
				// AcceptChanges marks every loaded row as Unchanged, so only edits made after the
				// load show as Added or Modified.
				currentDataTable.AcceptChanges();

				userclass = null;
			}
			systemAdmin = null;

			return table;
		}

		/// <summary>
		/// Same flow as Load(), but the procedure gets the record ID as its single parameter.
		/// </summary>
		public DataTable Load(int id)
		{
			easySewingPatternsSystemUserDAO_Handler systemAdmin = new easySewingPatternsSystemUserDAO_Handler();
			OleDbParameter[] parm = new OleDbParameter[1];
			OleDbParameter dbparm = new OleDbParameter(MODULEITEMIMAGEID_PARAMETERNAME, id);
			parm[MODULEITEMIMAGEID_INDEX]  = dbparm;
			DataTable table = systemAdmin.GetSystemDataTable(SP_SELECT, parm, TABLE_NAME);
			if(table != null)
			{
				UserModuleItemImages userclass = new UserModuleItemImages();	
				table = userclass.Load(table, id);

				table.TableName = TABLE_NAME;
				currentDataTable = table;
				currentDataTable.AcceptChanges();

				userclass = null;
			}
			systemAdmin = null;

			return table;
		}

		/// <summary>
		/// Same flow, with the module ID as the single parameter, stored in slot 0.
		/// </summary>
		public DataTable LoadByModule(int moduleid)
		{
			easySewingPatternsSystemUserDAO_Handler systemAdmin = new easySewingPatternsSystemUserDAO_Handler();
			OleDbParameter[] parm = new OleDbParameter[1];
			OleDbParameter dbparm = new OleDbParameter(MODULEITEMIMAGEMODULEID_PARAMETERNAME, moduleid);
			parm[MODULEITEMIMAGEID_INDEX]  = dbparm;
			DataTable table = systemAdmin.GetSystemDataTable(SP_SELECT_BYMODULE, parm, TABLE_NAME);
			if(table != null)
			{
				UserModuleItemImages userclass = new UserModuleItemImages();
                table = userclass.LoadByModule(table, moduleid);

                table.TableName = TABLE_NAME;
                currentDataTable = table;
                currentDataTable.AcceptChanges();

                userclass = null;
			}
			systemAdmin = null;

			return table;
		}

		/// <summary>
		/// Same flow as LoadByModule; the module ID is passed to the first-only procedure and then
		/// to UserModuleItemImages.LoadByModule_First.
		/// </summary>
		public DataTable LoadByModule_First(int moduleid)
		{
			easySewingPatternsSystemUserDAO_Handler systemAdmin = new easySewingPatternsSystemUserDAO_Handler();
			OleDbParameter[] parm = new OleDbParameter[1];
			OleDbParameter dbparm = new OleDbParameter(MODULEITEMIMAGEMODULEID_PARAMETERNAME, moduleid);
			parm[MODULEITEMIMAGEID_INDEX]  = dbparm;
			DataTable table = systemAdmin.GetSystemDataTable(SP_SELECT_BYMODULE_FIRST, parm, TABLE_NAME);
			if(table != null)
			{
				UserModuleItemImages userclass = new UserModuleItemImages();
				table = userclass.LoadByModule_First(table, moduleid);

				table.TableName = TABLE_NAME;
				currentDataTable = table;
				currentDataTable.AcceptChanges();

				userclass = null;
			}
			systemAdmin = null;

			return table;
		}

		/// <summary>
		/// The module ID goes in slot 0 and the item ID in slot 1. The handler receives them in
		/// that order, so the order must match the procedure's parameters.
		/// </summary>
		public DataTable LoadByModuleItem(int moduleid, int moduleitemid)
		{
			easySewingPatternsSystemUserDAO_Handler systemAdmin = new easySewingPatternsSystemUserDAO_Handler();
			OleDbParameter[] parm = new OleDbParameter[2];
			OleDbParameter dbparm = new OleDbParameter(MODULEITEMIMAGEMODULEID_PARAMETERNAME, moduleid);
			parm[MODULEITEMIMAGEID_INDEX]  = dbparm;
			dbparm = new OleDbParameter(MODULEITEMIMAGEMODULEITEMID_PARAMETERNAME, moduleitemid);
			parm[MODULEITEMIMAGEMODULEID_INDEX]  = dbparm;
			DataTable table = systemAdmin.GetSystemDataTable(SP_SELECT_BYMODULEITEM, parm, TABLE_NAME);
			if(table != null)
			{
				UserModuleItemImages userclass = new UserModuleItemImages();
				table = userclass.LoadByModuleItem(table, moduleid, moduleitemid);

				table.TableName = TABLE_NAME;
				currentDataTable = table;
				currentDataTable.AcceptChanges();

				userclass = null;
			}
			systemAdmin = null;

			return table;
		}

        #endregion


        /// <summary>
        /// Passes the current table, whatever it holds (including null), to
        /// UserModuleItemImages.Save and returns its result unchanged.
        /// </summary>
        public bool Save()
        {
            bool result = false;

            UserModuleItemImages userclass = new UserModuleItemImages();
            result = userclass.Save(currentDataTable);

            userclass = null;
            return result;
        }

        /// <summary>
        /// Makes the given table current first, so later finds and edits also act on it.
        /// </summary>
        public bool Save(DataTable dataTable)
        {
            bool result = false;

            currentDataTable = dataTable;
            result = Save();

            return result;
        }


        #region Finding Routines

        public DataRow Find(DataTable dataTable, int id)
        {
            currentDataTable = dataTable;

            DataRow row = Find(id);
            
            return row;
        }

        /// <summary>
        /// Loads by this ID only when there is no table, or the table has neither columns nor rows.
        /// A table with columns but no rows is searched as is. For id 5, the filter is
        /// "Convert(MODULEITEMIMAGEID, 'System.Int32') = 5", which compares numerically even if the
        /// column is not an integer type. It returns the first match, or null if there is none or
        /// the ID column is missing.
        /// </summary>
        public DataRow Find(int id)
        {
            DataRow row = null;

            if((currentDataTable == null) || ((currentDataTable.Columns.Count==0) && (currentDataTable.Rows.Count==0)))
            {
                currentDataTable = this.Load(id);
            }

            if(currentDataTable.Columns.Contains(FIELD_MODULEITEMIMAGEID))
            {
                DataRow[] temprows = currentDataTable.Select("Convert(" + FIELD_MODULEITEMIMAGEID + ", 'System.Int32') = " + id);
                if(temprows != null)
                {
                    if(temprows.Length > 0)
                    {
                        row = temprows[0];
                    }
                }
            }

            return row;
        }
	    
        public DataRow Find(DataTable dataTable, int moduleid, int moduleitemid)
	    {
            currentDataTable = dataTable;

            DataRow row = Find(moduleid, moduleitemid);
            
            return row;
	    }

        /// <summary>
        /// Lazily loads just this module item's rows, then needs both ID columns. It returns the
        /// first row where both the module ID and the item ID match, or null.
        /// </summary>
        public DataRow Find(int moduleid, int moduleitemid)
	    {
		    DataRow row = null;

		    if((currentDataTable == null) || ((currentDataTable.Columns.Count==0) && (currentDataTable.Rows.Count==0)))
		    {
			    currentDataTable = this.LoadByModuleItem(moduleid, moduleitemid);
		    }
		    
		    if((currentDataTable.Columns.Contains(this.FIELD_MODULEITEMIMAGEMODULEID) == true) && (currentDataTable.Columns.Contains(this.FIELD_MODULEITEMIMAGEMODULEITEMID) == true))
		    {
			    DataRow[] temprows = currentDataTable.Select("Convert(" + FIELD_MODULEITEMIMAGEMODULEID + ", 'System.Int32') = " + moduleid + " AND Convert(" + FIELD_MODULEITEMIMAGEMODULEITEMID + ", 'System.Int32') = " + moduleitemid);
			    if(temprows != null)
			    {
				    if(temprows.Length > 0)
				    {
					    row = temprows[0];
				    }
			    }
		    }

		    return row;            
	    }

        public DataRow Find(DataTable dataTable, int moduleid, string name)
	    {
            currentDataTable = dataTable;

            DataRow row = Find(moduleid, name);
            
            return row;
	    }

        /// <summary>
        /// Matches by module ID and exact image file name, lazily loading all records. A null name
        /// is treated as an empty string. Single quotes are doubled for the filter literal, so
        /// a'b.png becomes 'a''b.png'.
        /// </summary>
        public DataRow Find(int moduleid, string name)
	    {
		    DataRow row = null;

		    if((currentDataTable == null) || ((currentDataTable.Columns.Count==0) && (currentDataTable.Rows.Count==0)))
		    {
			    currentDataTable = this.Load();
		    }
		    
		    if((currentDataTable.Columns.Contains(this.FIELD_MODULEITEMIMAGEMODULEID) == true) && (currentDataTable.Columns.Contains(this.FIELD_MODULEITEMIMAGEIMAGEFILENAME) == true))
		    {
			    DataRow[] temprows = currentDataTable.Select("Convert(" + FIELD_MODULEITEMIMAGEMODULEID + ", 'System.Int32') = " + moduleid + " and " + FIELD_MODULEITEMIMAGEIMAGEFILENAME + " = '" + (name ?? "").Replace("'", "''") + "'");
			    if(temprows != null)
			    {
				    if(temprows.Length > 0)
				    {
					    row = temprows[0];
				    }
			    }
		    }
    		
		    return row;            
	    }
	    
        public DataRow[] Find(DataTable dataTable, bool isDeleted)
	    {
            currentDataTable = dataTable;

            DataRow[] rows = Find(isDeleted);
            
            return rows;
	    }

        /// <summary>
        /// Lazily loads all records. bool.ToString gives True or False, so false yields
        /// "Convert(MODULEITEMIMAGEISDELETED, 'System.Boolean') = False". It returns an empty
        /// array, not null, when the column is missing.
        /// </summary>
        public DataRow[] Find(bool isDeleted)
	    {
		    DataRow[] rows;

		    if((currentDataTable == null) || ((currentDataTable.Columns.Count==0) && (currentDataTable.Rows.Count==0)))
		    {
			    currentDataTable = this.Load();
		    }
		    
		    rows = new DataRow[0];
		    
		    if(currentDataTable.Columns.Contains(this.FIELD_MODULEITEMIMAGEISDELETED) == true)
		    {
			    string express = "Convert(" + FIELD_MODULEITEMIMAGEISDELETED + ", 'System.Boolean') = " + isDeleted;
			    rows = currentDataTable.Select(express);
		    }

		    return rows;
	    }
	    
        public DataRow[] FindByModule(DataTable dataTable, int moduleid)
	    {
            currentDataTable = dataTable;

            DataRow[] rows = FindByModule(moduleid);
            
            return rows;
	    }

        /// <summary>
        /// Lazily loads only this module's rows. Unlike Find(bool), it returns null rather than an
        /// empty array when the module ID column is missing.
        /// </summary>
        public DataRow[] FindByModule(int moduleid)
	    {
		    DataRow[] rows = null;

		    if((currentDataTable == null) || ((currentDataTable.Columns.Count==0) && (currentDataTable.Rows.Count==0)))
		    {
			    currentDataTable = this.LoadByModule(moduleid);
		    }
		    
		    if(currentDataTable.Columns.Contains(this.FIELD_MODULEITEMIMAGEMODULEID) == true)
		    {
			    rows = currentDataTable.Select("Convert(" + FIELD_MODULEITEMIMAGEMODULEID + ", 'System.Int32') = " + moduleid);
		    }

		    return rows;
	    }

        #endregion

        #region Manipulating Routines

        public bool Add(DataTable dataTable, int moduleid, int moduleitemid, string imagefilename, string embeddedimage)
	    {
		    bool result = false;

            currentDataTable = dataTable;

            result = this.Add(moduleid, moduleitemid, imagefilename, embeddedimage);
                    		
		    return result;	
	    }

	    /// <summary>
	    /// Lazily loads all records when needed. It then builds a row with a locally computed ID,
	    /// the current time, and the deleted flag cleared. Columns not set here keep their
	    /// defaults. The row is only added to the in-memory table, so nothing reaches the database
	    /// until Save.
	    /// </summary>
	    public bool Add(int moduleid, int moduleitemid, string imagefilename, string embeddedimage)
	    {
		    bool result = false;

		    if((currentDataTable == null) || ((currentDataTable.Columns.Count==0) && (currentDataTable.Rows.Count==0)))
		    {
			    currentDataTable = Load();
		    }
		
		    DataRow row = currentDataTable.NewRow();

		    // The ID is computed before Rows.Add, so the new row is not yet counted. Each earlier
		    // Add is already in the table, though, so successive Adds build on its ID.
		    row[this.FIELD_MODULEITEMIMAGEID] = this.GetNextID();
		
		    row[this.FIELD_MODULEITEMIMAGEMODULEID] = moduleid;
		    row[this.FIELD_MODULEITEMIMAGEMODULEITEMID] = moduleitemid;
            row[this.FIELD_MODULEITEMIMAGEIMAGEFILENAME] = imagefilename;
            row[this.FIELD_MODULEITEMIMAGEEMBEDDEDIMAGE] = embeddedimage;
		    row[this.FIELD_MODULEITEMIMAGELASTUPDATED] = DateTime.Now;
		    row[this.FIELD_MODULEITEMIMAGEISDELETED] = false;

		    // Any exception from Rows.Add, such as a constraint violation, is swallowed: the row
		    // is not added and the method returns false.
		    try
		    {
			    currentDataTable.Rows.Add(row);
			    result = true;
		    }
		    catch(Exception exp)
		    {
			    string message = exp.Message;
			    string stack = exp.StackTrace;
			    result = false;
		    }

		    return result;
	    }

	    public bool Change(DataTable dataTable, 
			    int id,
			    int moduleid,
                int moduleitemid,
                string imagefilename,
                string embeddedimage
                )
	    {
		    bool result = false;

		    currentDataTable = dataTable;

		    result = Change(id, moduleid, moduleitemid, imagefilename, embeddedimage);
                    		
		    return result;	
	    }

	    /// <summary>
	    /// Returns false if Find(id) finds no row; Find may lazily load that record first. The
	    /// SetField calls run in order and stop at the first failure. Fields already set stay
	    /// changed, and LastUpdated is stamped only after all four succeed. The deleted flag is not
	    /// touched.
	    /// </summary>
	    public bool Change(int id, 
			    int moduleid, 
                int moduleitemid,
                string imagefilename,
                string embeddedimage
                )
	    {
		    bool result = false;		    

		    DataRow row = Find(id);
		    if(row != null)
		    {
			    easySewingPatternsSystemUserDAO_Handler systemAdmin = new easySewingPatternsSystemUserDAO_Handler();
			    result = systemAdmin.SetField(currentDataTable, row, FIELD_MODULEITEMIMAGEMODULEID, moduleid);	
			    if(result == true)
			    {
				    result = systemAdmin.SetField(currentDataTable, row, FIELD_MODULEITEMIMAGEMODULEITEMID, moduleitemid);	
			    }
			    if(result == true)
			    {
				    result = systemAdmin.SetField(currentDataTable, row, FIELD_MODULEITEMIMAGEIMAGEFILENAME, imagefilename);	
			    }
			    if(result == true)
			    {
				    result = systemAdmin.SetField(currentDataTable, row, FIELD_MODULEITEMIMAGEEMBEDDEDIMAGE, embeddedimage);	
			    }
			    if(result == true)
			    {
				    result = systemAdmin.SetField(currentDataTable, row, FIELD_MODULEITEMIMAGELASTUPDATED, DateTime.Now);	
			    }

			    systemAdmin = null;
		    }

		    return result;	
	    }

	    public bool Remove(DataTable dataTable, int id)
	    {
		    bool result = false;

		    currentDataTable = dataTable;

		    result = this.Remove(id);
                    		
		    return result;	
	    }

	    /// <summary>
	    /// Soft delete: only the deleted flag is set to true. The row stays in the table and is
	    /// still returned by Find(id) and by Find(true). LastUpdated is not changed.
	    /// </summary>
	    public bool Remove(int id)
	    {
		    bool result = false;

		    DataRow row = this.Find(id);
		    if(row != null)
		    {
			    easySewingPatternsSystemUserDAO_Handler systemAdmin = new easySewingPatternsSystemUserDAO_Handler();
			    result = systemAdmin.SetField(currentDataTable, row, FIELD_MODULEITEMIMAGEISDELETED, true);	
			    systemAdmin = null;
		    }

		    return result;
	    }

	    public bool Unremove(DataTable dataTable, int id)
	    {
		    bool result = false;

		    currentDataTable = dataTable;

		    result = this.Unremove(id);
                    		
		    return result;	
	    }

	    /// <summary>
	    /// Reverses Remove by clearing the deleted flag, and likewise leaves LastUpdated unchanged.
	    /// It returns false if no row has this ID.
	    /// </summary>
	    public bool Unremove(int id)
	    {
		    bool result = false;

		    DataRow row = this.Find(id);
		    if(row != null)
		    {
			    easySewingPatternsSystemUserDAO_Handler systemAdmin = new easySewingPatternsSystemUserDAO_Handler();
			    result = systemAdmin.SetField(currentDataTable, row, FIELD_MODULEITEMIMAGEISDELETED, false);	
			    systemAdmin = null;
		    }

		    return result;
	    }

        #endregion

        #region Accessor Functions

        public int GetNextID(DataTable datatable)
        {
            currentDataTable = datatable;

            int result = GetNextID();

            return result;
        }

        /// <summary>
        /// Takes the highest ID in the in-memory table, lets UserModuleItemImages derive the next
        /// ID from it, and stores that value in nextID.
        /// </summary>
        public int GetNextID()
        {
            UserModuleItemImages userclass = new UserModuleItemImages();
            nextID = GetCurrentHighestID();
            nextID = userclass.GetNextID(nextID);

            userclass = null;
            return nextID;
        }

        /// <summary>
        /// The handler scans only currentDataTable's ID column, so rows that exist only in the
        /// database are not considered.
        /// </summary>
        public int GetCurrentHighestID()
        {
            easySewingPatternsSystemUserDAO_Handler systemAdmin = new easySewingPatternsSystemUserDAO_Handler();
            int result = systemAdmin.GetCurrentHighestID(currentDataTable, FIELD_MODULEITEMIMAGEID);

            systemAdmin = null;
            return result;
        }

        #endregion Accessor Functions
    }
}
