/*
 * Keeps an in-memory DataTable of quilt pattern rows and edits it before writing it back. Each
 * Load overload runs a named stored procedure through easyQuiltPatternsSystemUserDAO_Handler and
 * passes the result through the matching UserQuiltPatterns method. When that succeeds, the result
 * becomes currentDataTable with its changes accepted. Find, Add, Change and Remove work on
 * currentDataTable, loading it first when it is null or has neither columns nor rows. Save hands
 * that table to UserQuiltPatterns.Save, deletion only flags rows, and GetNextID shares its last
 * number across all instances.
 */
using System;
using System.Data;
using System.Data.OleDb;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.SystemUserDAO
{
	/// <summary>
	/// Summary description for QuiltPatterns.
	/// </summary>
	public class QuiltPatterns
	{
		#region | Public Properties |

		/// <summary>
		/// Working table shared by every method: a successful Load replaces it, each overload
		/// taking a DataTable overwrites it, Find, Add, Change and Remove read and edit it, and
		/// Save passes it on. A Load returns this same object, so the caller's table and this field
		/// are one table.
		/// </summary>
		public DataTable currentDataTable;

		/// <summary>
		/// TABLE_NAME goes to the handler with every query and becomes the TableName of each loaded
		/// table.
		/// </summary>
		public readonly string TABLE_NAME                                     = "QUILTPATTERN";
		public readonly string PLURAL_TABLE_NAME                              = "QUILTPATTERNS";

		public readonly string QUILTPATTERN_TABLE_NAME			  		      = "QUILTPATTERN";

		/// <summary>
		/// Column names in the loaded table, used by Find, Add, Change and Remove. The row indexer
		/// in Add throws if any of the columns it writes is absent from the table.
		/// </summary>
		public readonly string FIELD_QUILTPATTERNID						      = "QUILTPATTERNID";
		public readonly string FIELD_QUILTPATTERNMANUFACTURERID               = "QUILTPATTERNMANUFACTURERID";
		public readonly string FIELD_QUILTPATTERNNAME					      = "QUILTPATTERNNAME";
		public readonly string FIELD_QUILTPATTERNURL					      = "QUILTPATTERNURL";
		public readonly string FIELD_QUILTPATTERNDESCRIPTION			      = "QUILTPATTERNDESCRIPTION";
		public readonly string FIELD_QUILTPATTERNRATINGID			          = "QUILTPATTERNRATINGID";
		public readonly string FIELD_QUILTPATTERNIMAGEFILENAME                = "QUILTPATTERNIMAGEFILENAME";
		public readonly string FIELD_QUILTPATTERNEMBEDDEDIMAGE                = "QUILTPATTERNEMBEDDEDIMAGE";
		public readonly string FIELD_QUILTPATTERNLASTUPDATED                  = "QUILTPATTERNLASTUPDATED";
		public readonly string FIELD_QUILTPATTERNISDELETED                    = "QUILTPATTERNISDELETED";
		/// <summary>
		/// This column name has no QUILTPATTERN prefix; Remove(int) writes "DELETE" into it.
		/// </summary>
		public readonly string FIELD_QUILTPATTERNCHANGECODE                   = "CHANGECODE";

		/// <summary>
		/// The manufacturer and rating name columns are what SetForeignKeys pairs with the
		/// pattern's manufacturer and rating ID columns when it calls the handler.
		/// </summary>
		public readonly string FIELD_MANUFACTURERID                           = "MANUFACTURERID";
		public readonly string FIELD_MANUFACTURERNAME 						  = "MANUFACTURERNAME";

		public readonly string FIELD_RATINGID								  = "RATINGID";
		public readonly string FIELD_RATINGNAME                				  = "RATINGNAME";

		public readonly string FIELD_CATEGORYITEMID						      = "CATEGORYITEMID";
		public readonly string FIELD_CATEGORYITEMNAME					      = "CATEGORYITEMNAME";

		public readonly string FIELD_KEYWORDID                                = "KEYWORDID";
		public readonly string FIELD_KEYWORDNAME                              = "KEYWORDNAME";

		/// <summary>
		/// Find(quiltPatternID, moduleItemCategoryItemID) searches only when the table carries this
		/// column as well as the pattern ID column.
		/// </summary>
		public readonly string FIELD_MODULEITEMCATEGORYITEMID				  = "MODULEITEMCATEGORYITEMID";
		public readonly string FIELD_MODULEITEMCATEGORYITEMISDELETED		  = "MODULEITEMCATEGORYITEMISDELETED";

		/// <summary>
		/// Stored procedure names, each run by a Load overload through GetSystemDataTable.
		/// </summary>
		public readonly string SP_SELECT								      = "QUILTPATTERN_SELECT";
		public readonly string SP_SELECT_ALL							      = "QUILTPATTERN_SELECT_ALL";
		public readonly string SP_SELECT_ALL_DOMESTIC						  = "QUILTPATTERN_SELECT_ALL_DOMESTIC";
		public readonly string SP_SELECT_BYNAME                               = "QUILTPATTERN_SELECT_BYNAME";
		public readonly string SP_SELECT_BYMANUFACTURER                       = "QUILTPATTERN_SELECT_BYMANUFACTURER";
		public readonly string SP_SELECT_BYCATEGORYITEM					      = "QUILTPATTERN_SELECT_BYCATEGORYITEM";
		public readonly string SP_SELECT_BYCATEGORYITEMANDISDELETED  		  = "QUILTPATTERN_SELECT_BYCATEGORYITEMANDISDELETED";
		public readonly string SP_SELECT_BYCATEGORYITEMANDISDELETED_WOPICS    = "QUILTPATTERN_SELECT_BYCATEGORYITEMANDISDELETED_WOPICS";
		public readonly string SP_SELECT_BYKEYWORD                            = "QUILTPATTERN_SELECT_BYKEYWORD";
		public readonly string SP_SELECT_BYKEYWORDANDISDELETED				  = "QUILTPATTERN_SELECT_BYKEYWORDANDISDELETED";
		public readonly string SP_SELECT_TOP                                  = "QUILTPATTERN_SELECT_TOP";
		public readonly string SP_INSERT								      = "QUILTPATTERN_INSERT";
		public readonly string SP_UPDATE								      = "QUILTPATTERN_UPDATE";
		public readonly string SP_DELETE								      = "QUILTPATTERN_DELETE";

		/// <summary>
		/// QUILTPATTERNID_INDEX and QUILTPATTERNMANUFACTURERVALUE_INDEX serve here as slot
		/// positions in the parameter arrays. Slot 0 holds the first parameter of every query and
		/// slot 1 holds the deleted flag in the two-parameter ones, whatever field each parameter
		/// is for.
		/// </summary>
		public readonly int QUILTPATTERNID_INDEX						      = 0;
		public readonly int QUILTPATTERNMANUFACTURERVALUE_INDEX               = 1;
		public readonly int QUILTPATTERNNAME_INDEX						      = 2;
		public readonly int QUILTPATTERNURL_INDEX					          = 3;
		public readonly int QUILTPATTERNDESCRIPTION_INDEX				      = 4;
		public readonly int QUILTPATTERNRATINGID_INDEX					      = 5;
		public readonly int QUILTPATTERNIMAGEFILENAME_INDEX                   = 6;
		public readonly int QUILTPATTERNEMBEDDEDIMAGE_INDEX                   = 7;
		public readonly int QUILTPATTERNLASTUPDATED_INDEX                 	  = 8;
		public readonly int QUILTPATTERNISDELETED_INDEX                   	  = 9;
		public readonly int QUILTPATTERNCHANGECODE_INDEX                      = 10;

		/// <summary>
		/// Names given to the OleDbParameter objects. OLE DB commonly binds parameters by position,
		/// so the slot order in each array is what has to line up with the procedure.
		/// </summary>
		public readonly string QUILTPATTERNID_PARAMETERNAME					  = "@QuiltPatternID";
		public readonly string QUILTPATTERNMANUFACTURERID_PARAMETERNAME       = "@QuiltPatternManufacturerID";
		public readonly string QUILTPATTERNNAME_PARAMETERNAME			      = "@QuiltPatternName";
		public readonly string QUILTPATTERNURL_PARAMETERNAME			      = "@QuiltPatternUrl";
		public readonly string QUILTPATTERNDESCRIPTION_PARAMETERNAME    	  = "@QuiltPatternDescription";
		public readonly string QUILTPATTERNRATINGID_PARAMETERNAME			  = "@QuiltPatternRatingID";
		public readonly string QUILTPATTERNIMAGEFILENAME_PARAMETERNAME        = "@QuiltPatternImageFileName";
		public readonly string QUILTPATTERNNEMBEDDEDIMAGE_PARAMETERNAME       = "@QuiltPatternEmbeddedImage";
		public readonly string QUILTPATTERNLASTUPDATED_PARAMETERNAME		  = "@QuiltPatternLastUpdated";
		public readonly string QUILTPATTERNISDELETED_PARAMETERNAME			  = "@QuiltPatternIsDeleted";
		public readonly string QUILTPATTERNCHANGECODE_PARAMETERNAME           = "@QuiltPatternChangeCode";
		public readonly string NUMBEROFROWS_PARAMETERNAME                     = "@NumberOfRows";
		public readonly string CATEGORYITEMID_PARAMETERNAME                   = "@CategoryItemID";
		public readonly string KEYWORDID_PARAMETERNAME                        = "@KeywordID";
		#endregion

		#region | Private Objects |

		/// <summary>
		/// Per-instance counter: 0 means GetNextID has not yet read the highest stored ID; after a
		/// call it holds the last ID this instance handed out.
		/// </summary>
		private int nextID = 0;
		/// <summary>
		/// The last ID any instance handed out, so a pattern added in one chart and not yet saved
		/// (the QuiltPatterns table's Add) and one another chart adds and saves meanwhile (a pattern
		/// form's File > New) never take the same ID.
		/// </summary>
		private static int lastNextID = 0;
		/// <summary>
		/// Module ID that SetForeignKeys copies into the handler; it stays 0 until set directly or
		/// through SetForeignKeys(int).
		/// </summary>
		public int currentModuleID = 0;

		#endregion

		#region | Constructors |
		public QuiltPatterns()
		{}
		#endregion

		#region | Public Methods |

		/// <summary>
		/// Loads all patterns through SP_SELECT_ALL with no parameters. On a null result
		/// currentDataTable keeps its old value and null is returned.
		/// </summary>
		public DataTable Load()
		{
			easyQuiltPatternsSystemUserDAO_Handler ldb = new easyQuiltPatternsSystemUserDAO_Handler();
			DataTable dataTable = (DataTable)ldb.GetSystemDataTable(SP_SELECT_ALL,null,this.TABLE_NAME);
                
			if(dataTable!= null)
			{
				UserQuiltPatterns quiltPatterns = new UserQuiltPatterns();
				// The returned table replaces the queried one, and the name is set on whatever
				// table comes back.
				dataTable = quiltPatterns.Load(dataTable);
				dataTable.TableName = this.TABLE_NAME;
				this.currentDataTable = dataTable;
				// AcceptChanges marks every loaded row Unchanged, so only edits made afterwards by
				// Add, Change or Remove show up as row changes.
				this.currentDataTable.AcceptChanges();
				quiltPatterns = null;
			}

			ldb = null;

			return dataTable;
		}

		/// <summary>
		/// Same flow as Load(), but it runs SP_SELECT_ALL_DOMESTIC and post-processes the result
		/// with UserQuiltPatterns.Load_Domestic.
		/// </summary>
		public DataTable Load_Domestic()
		{
			easyQuiltPatternsSystemUserDAO_Handler ldb = new easyQuiltPatternsSystemUserDAO_Handler();
			DataTable dataTable = (DataTable)ldb.GetSystemDataTable(SP_SELECT_ALL_DOMESTIC,null,this.TABLE_NAME);
                
			if(dataTable!= null)
			{
				UserQuiltPatterns quiltPatterns = new UserQuiltPatterns();
				dataTable = quiltPatterns.Load_Domestic(dataTable);
				dataTable.TableName = this.TABLE_NAME;
				this.currentDataTable = dataTable;
				this.currentDataTable.AcceptChanges();
				quiltPatterns = null;
			}

			ldb = null;

			return dataTable;
		}


		/// <summary>
		/// Loads the pattern with one ID. On success this replaces currentDataTable, so rows held
		/// from an earlier load are dropped here.
		/// </summary>
		public DataTable Load(int id)
		{
			easyQuiltPatternsSystemUserDAO_Handler ldb = new easyQuiltPatternsSystemUserDAO_Handler();
			OleDbParameter[] parms = new OleDbParameter[1];
			OleDbParameter parm = new OleDbParameter(QUILTPATTERNID_PARAMETERNAME,id);
			// The ID column's index constant, 0, is reused as the first array slot.
			parms[QUILTPATTERNID_INDEX] = parm;
			DataTable dataTable = (DataTable)ldb.GetSystemDataTable(SP_SELECT,parms,this.TABLE_NAME);
                
			if(dataTable!= null)
			{
				UserQuiltPatterns quiltPatterns = new UserQuiltPatterns();
				dataTable = quiltPatterns.Load(dataTable,id);
				dataTable.TableName = this.TABLE_NAME;
				this.currentDataTable = dataTable;
				this.currentDataTable.AcceptChanges();
				quiltPatterns = null;
			}

			ldb = null;

			return dataTable;
		}

		/// <summary>
		/// The query receives the name after FormatStringForSave, while UserQuiltPatterns.Load
		/// receives it unformatted.
		/// </summary>
		public DataTable Load(string name)
		{
			easyQuiltPatternsSystemUserDAO_Handler ldb = new easyQuiltPatternsSystemUserDAO_Handler();
			CommonFormatFunctions aFunction = new CommonFormatFunctions();
			OleDbParameter[] parms = new OleDbParameter[1];
			OleDbParameter parm = new OleDbParameter(QUILTPATTERNNAME_PARAMETERNAME,aFunction.FormatStringForSave(name));
			parms[QUILTPATTERNID_INDEX] = parm;
			DataTable dataTable = (DataTable)ldb.GetSystemDataTable(SP_SELECT_BYNAME,parms,this.TABLE_NAME);
                
			if(dataTable!= null)
			{
				UserQuiltPatterns quiltPatterns = new UserQuiltPatterns();
				dataTable = quiltPatterns.Load(dataTable,name);
				dataTable.TableName = this.TABLE_NAME;
				this.currentDataTable = dataTable;
				this.currentDataTable.AcceptChanges();
				quiltPatterns = null;
			}

			ldb = null;
			aFunction = null;

			return dataTable;
		}

		/// <summary>
		/// Runs SP_SELECT_TOP with numberOfRows as its only parameter; how the top rows are chosen
		/// is up to the procedure.
		/// </summary>
		public DataTable LoadTop(int numberOfRows)
		{
			easyQuiltPatternsSystemUserDAO_Handler ldb = new easyQuiltPatternsSystemUserDAO_Handler();
			OleDbParameter[] parms = new OleDbParameter[1];
			OleDbParameter parm = new OleDbParameter(NUMBEROFROWS_PARAMETERNAME,numberOfRows);
			parms[QUILTPATTERNID_INDEX] = parm;
			DataTable dataTable = (DataTable)ldb.GetSystemDataTable(SP_SELECT_TOP,parms,this.TABLE_NAME);
                
			if(dataTable!= null)
			{
				UserQuiltPatterns quiltPatterns = new UserQuiltPatterns();
				dataTable = quiltPatterns.LoadTop(dataTable,numberOfRows);
				dataTable.TableName = this.TABLE_NAME;
				this.currentDataTable = dataTable;
				this.currentDataTable.AcceptChanges();
				quiltPatterns = null;
			}

			ldb = null;

			return dataTable;
		}

		/// <summary>
		/// The manufacturer ID is bound under the pattern's manufacturer-ID parameter name in slot
		/// 0.
		/// </summary>
		public DataTable LoadByManufacturer(int manufacturerID)
		{
			easyQuiltPatternsSystemUserDAO_Handler ldb = new easyQuiltPatternsSystemUserDAO_Handler();
			OleDbParameter[] parms = new OleDbParameter[1];
			OleDbParameter parm = new OleDbParameter(QUILTPATTERNMANUFACTURERID_PARAMETERNAME,manufacturerID);
			parms[QUILTPATTERNID_INDEX] = parm;
			DataTable dataTable = (DataTable)ldb.GetSystemDataTable(SP_SELECT_BYMANUFACTURER,parms,this.TABLE_NAME);
                
			if(dataTable!= null)
			{
				UserQuiltPatterns quiltPatterns = new UserQuiltPatterns();
				dataTable = quiltPatterns.LoadByManufacturer(dataTable,manufacturerID);
				dataTable.TableName = this.TABLE_NAME;
				this.currentDataTable = dataTable;
				this.currentDataTable.AcceptChanges();
				quiltPatterns = null;
			}

			ldb = null;

			return dataTable;
		}

		/// <summary>
		/// Loads by category item; unlike the overload below, it sends no deleted flag.
		/// </summary>
		public DataTable LoadByCategoryItem(int categoryItemID)
		{
			easyQuiltPatternsSystemUserDAO_Handler ldb = new easyQuiltPatternsSystemUserDAO_Handler();
			OleDbParameter[] parms = new OleDbParameter[1];
			OleDbParameter parm = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, categoryItemID);
			parms[QUILTPATTERNID_INDEX] = parm;
			DataTable dataTable = (DataTable)ldb.GetSystemDataTable(SP_SELECT_BYCATEGORYITEM,parms,this.TABLE_NAME);
                
			if(dataTable!= null)
			{
				UserQuiltPatterns quiltPatterns = new UserQuiltPatterns();
				dataTable = quiltPatterns.LoadByCategoryItem(dataTable,categoryItemID);
				dataTable.TableName = this.TABLE_NAME;
				this.currentDataTable = dataTable;
				this.currentDataTable.AcceptChanges();
				quiltPatterns = null;
			}

			ldb = null;

			return dataTable;
		}

		/// <summary>
		/// Sends the category item ID in slot 0 and the deleted flag in slot 1 to
		/// SP_SELECT_BYCATEGORYITEMANDISDELETED.
		/// </summary>
		public DataTable LoadByCategoryItem(int categoryItemID, bool isDeleted)
		{
			easyQuiltPatternsSystemUserDAO_Handler ldb = new easyQuiltPatternsSystemUserDAO_Handler();
			OleDbParameter[] parms = new OleDbParameter[2];
			OleDbParameter parm = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, categoryItemID);
			parms[QUILTPATTERNID_INDEX] = parm;
			parm = new OleDbParameter(QUILTPATTERNISDELETED_PARAMETERNAME, isDeleted);
			parms[QUILTPATTERNMANUFACTURERVALUE_INDEX] = parm;
			DataTable dataTable = (DataTable)ldb.GetSystemDataTable(SP_SELECT_BYCATEGORYITEMANDISDELETED,parms,this.TABLE_NAME);
                
			if(dataTable!= null)
			{
				UserQuiltPatterns quiltPatterns = new UserQuiltPatterns();
				dataTable = quiltPatterns.LoadByCategoryItem(dataTable,categoryItemID,isDeleted);
				quiltPatterns = null;

				ldb = null;

				dataTable.TableName = this.TABLE_NAME;
				this.currentDataTable = dataTable;
				this.currentDataTable.AcceptChanges();
				quiltPatterns = null;
			}
			ldb = null;

			return dataTable;
		}

		/// <summary>
		/// Loads the patterns linked to one keyword through SP_SELECT_BYKEYWORD, with the keyword
		/// ID in slot 0.
		/// </summary>
		public DataTable LoadByKeyword(int keywordID)
		{
			easyQuiltPatternsSystemUserDAO_Handler ldb = new easyQuiltPatternsSystemUserDAO_Handler();
			OleDbParameter[] parms = new OleDbParameter[1];
			OleDbParameter parm = new OleDbParameter(KEYWORDID_PARAMETERNAME, keywordID);
			parms[QUILTPATTERNID_INDEX] = parm;
			DataTable dataTable = (DataTable)ldb.GetSystemDataTable(SP_SELECT_BYKEYWORD,parms,this.TABLE_NAME);
      
			if(dataTable!= null)
			{
				UserQuiltPatterns quiltPatterns = new UserQuiltPatterns();
				dataTable = quiltPatterns.LoadByKeyword(dataTable,keywordID);
				quiltPatterns = null;

				ldb = null;

				dataTable.TableName = this.TABLE_NAME;
				this.currentDataTable = dataTable;
				this.currentDataTable.AcceptChanges();
				quiltPatterns = null;
			}
			ldb = null;

			return dataTable;
		}

		/// <summary>
		/// Keyword load with the deleted flag in slot 1, following the same layout as
		/// LoadByCategoryItem(int, bool).
		/// </summary>
		public DataTable LoadByKeyword(int keywordID, bool isDeleted)
		{
			easyQuiltPatternsSystemUserDAO_Handler ldb = new easyQuiltPatternsSystemUserDAO_Handler();
			OleDbParameter[] parms = new OleDbParameter[2];
			OleDbParameter parm = new OleDbParameter(KEYWORDID_PARAMETERNAME, keywordID);
			parms[QUILTPATTERNID_INDEX] = parm;
			parm = new OleDbParameter(QUILTPATTERNISDELETED_PARAMETERNAME, isDeleted);
			parms[QUILTPATTERNMANUFACTURERVALUE_INDEX] = parm;
			DataTable dataTable = (DataTable)ldb.GetSystemDataTable(SP_SELECT_BYKEYWORDANDISDELETED,parms,this.TABLE_NAME);
      
			if(dataTable!= null)
			{
				UserQuiltPatterns quiltPatterns = new UserQuiltPatterns();
				dataTable = quiltPatterns.LoadByKeyword(dataTable,keywordID,isDeleted);
				quiltPatterns = null;

				ldb = null;

				dataTable.TableName = this.TABLE_NAME;
				this.currentDataTable = dataTable;
				this.currentDataTable.AcceptChanges();
				quiltPatterns = null;
			}
			ldb = null;

			return dataTable;
		}

		/// <summary>
		/// Takes the same parameters as LoadByCategoryItem(int, bool) but runs the _WOPICS
		/// procedure and post-processes with LoadByCategoryItemWithoutPics.
		/// </summary>
		public DataTable LoadByCategoryItemWithoutPics(int categoryItemID, bool isDeleted)
		{
			easyQuiltPatternsSystemUserDAO_Handler ldb = new easyQuiltPatternsSystemUserDAO_Handler();
			OleDbParameter[] parms = new OleDbParameter[2];
			OleDbParameter parm = new OleDbParameter(CATEGORYITEMID_PARAMETERNAME, categoryItemID);
			parms[QUILTPATTERNID_INDEX] = parm;
			parm = new OleDbParameter(QUILTPATTERNISDELETED_PARAMETERNAME, isDeleted);
			parms[QUILTPATTERNMANUFACTURERVALUE_INDEX] = parm;
			DataTable dataTable = (DataTable)ldb.GetSystemDataTable(SP_SELECT_BYCATEGORYITEMANDISDELETED_WOPICS,parms,this.TABLE_NAME);
                
			if(dataTable!= null)
			{
				UserQuiltPatterns quiltPatterns = new UserQuiltPatterns();
				dataTable = quiltPatterns.LoadByCategoryItemWithoutPics(dataTable,categoryItemID,isDeleted);
				quiltPatterns = null;

				ldb = null;

				dataTable.TableName = this.TABLE_NAME;
				this.currentDataTable = dataTable;
				this.currentDataTable.AcceptChanges();
				quiltPatterns = null;
			}
			ldb = null;

			return dataTable;
		}
		
		/// <summary>
		/// Stores the module ID before delegating, so later calls to the parameterless overload
		/// reuse it.
		/// </summary>
		public void SetForeignKeys(int moduleid)
		{
			this.currentModuleID = moduleid;
			SetForeignKeys();
		}

		/// <summary>
		/// Works on currentDataTable, so a Load or a table-taking overload has to run first.
		/// </summary>
		public void SetForeignKeys()
		{
			easyQuiltPatternsSystemUserDAO_Handler dao = new easyQuiltPatternsSystemUserDAO_Handler();

			// The handler gets the module ID before either foreign-key call, so both calls run
			// with it set.
			dao.currentModuleID = this.currentModuleID;

			// Set Foreign Keys
			dao.SetForeignKeys_Manufacturer(this.currentDataTable,FIELD_QUILTPATTERNMANUFACTURERID,FIELD_MANUFACTURERNAME);
			// Manufacturer runs first, then rating. Each call pairs one of the pattern's ID
			// columns with a name column.
			dao.SetForeignKeys_Rating(this.currentDataTable,FIELD_QUILTPATTERNRATINGID,FIELD_RATINGNAME);

			dao = null;
		}

		/// <summary>
		/// Hands currentDataTable to UserQuiltPatterns.Save and returns its result unchanged.
		/// </summary>
		public bool Save()
		{
			bool retVal = false;

			UserQuiltPatterns quiltPatterns = new UserQuiltPatterns();
			retVal = quiltPatterns.Save(this.currentDataTable);
			return retVal;
		}

		/// <summary>
		/// Replaces currentDataTable with the given table before saving, so later calls on this
		/// instance also work on that table.
		/// </summary>
		public bool Save(DataTable dataTable)
		{
			bool retVal = false;

			this.currentDataTable = dataTable;
         
			retVal = Save();

			return retVal;
		}

		/// <summary>
		/// Every table-taking overload of Find, Add, Change and Remove has this shape: the given
		/// table becomes currentDataTable, then the matching instance overload runs.
		/// </summary>
		public DataRow Find(DataTable dataTable, int id)
		{
			this.currentDataTable = dataTable;
			DataRow dRow = Find(id);
			return dRow;
		}

		public DataRow Find(int id)
		{
			DataRow dRow = null;

			// A table counts as not loaded when it is null or has neither columns nor rows; a
			// table with columns but no rows is searched as is.
			if(this.currentDataTable   == null              || 
				(this.currentDataTable.Columns.Count == 0   &&
				this.currentDataTable.Rows.Count     == 0))
			{
				// Loading by ID fetches only the wanted pattern.
				this.currentDataTable = Load(id);
			}

            DataRow[] dRows;
			
			// A table without the ID column yields null instead of an error.
			if(this.currentDataTable.Columns.Contains(FIELD_QUILTPATTERNID))
			{
				// Convert to Int32 compares numerically whatever type the column holds. For id 42
				// the filter is Convert(QUILTPATTERNID, 'System.Int32') = 42; the first match is
				// returned, and no match gives null.
				dRows = this.currentDataTable.Select("Convert(" + FIELD_QUILTPATTERNID + ", 'System.Int32') = " + id);

				if(dRows != null)
					if(dRows.Length > 0)
						dRow = dRows[0];
			}

			return dRow;
		}

		public DataRow Find(DataTable dataTable, string name)
		{
			this.currentDataTable = dataTable;
			DataRow dRow = Find(name);
			return dRow;
		}

		/// <summary>
		/// Loads by name when the table is empty, then leaves the search of the name column, and
		/// its matching rules, to the handler.
		/// </summary>
		public DataRow Find(string name)
		{
			DataRow dRow = null;

			CommonFormatFunctions aFunction = new CommonFormatFunctions();

			if(this.currentDataTable   == null              || 
			(this.currentDataTable.Columns.Count == 0   &&
			this.currentDataTable.Rows.Count     == 0))
			{
				this.currentDataTable = Load(name);
			}

			easyQuiltPatternsSystemUserDAO_Handler dbDAO = new easyQuiltPatternsSystemUserDAO_Handler();

			dRow = dbDAO.Find(this.currentDataTable,name,FIELD_QUILTPATTERNNAME);

			dbDAO = null;

			return dRow;
		}

		public DataRow Find(DataTable dataTable, int manufacturerID, string name)
		{
			this.currentDataTable = dataTable;
			DataRow dRow = Find(manufacturerID, name);
			return dRow;
		}

		/// <summary>
		/// Finds a pattern by name within one manufacturer.
		/// </summary>
		public DataRow Find(int manufacturerID, string name)
		{
			DataRow dRow = null;

			CommonFormatFunctions aFunction = new CommonFormatFunctions();

			if(this.currentDataTable   == null              || 
				(this.currentDataTable.Columns.Count == 0   &&
				this.currentDataTable.Rows.Count     == 0))
			{
				// An empty table is loaded by name only; the manufacturer filter is applied
				// afterwards in memory.
				this.currentDataTable = Load(name);
			}

            DataRow[] dRows;
			
			if(this.currentDataTable.Columns.Contains(FIELD_QUILTPATTERNNAME))
			{
				// DataTable.Select delimits strings with apostrophes, so they are doubled: Bear's
				// Paw becomes Bear''s Paw in the filter.
				string tick = "'";
				if(name.Contains(tick))
					name = name.Replace(tick,tick+tick);

				// The first try matches the name after FormatStringForSave together with the
				// manufacturer. For manufacturer 7 the filter adds
				// Convert(QUILTPATTERNMANUFACTURERID, 'System.Int32') = 7.
				dRows = this.currentDataTable.Select(FIELD_QUILTPATTERNNAME + " = '" + aFunction.FormatStringForSave(name) + "' AND Convert(" + FIELD_QUILTPATTERNMANUFACTURERID + ", 'System.Int32') = " + manufacturerID);

				if(dRows != null)
				{
					if(dRows.Length > 0)
						dRow = dRows[0];
					else 
					{
						// The fallback compares the unformatted name, for stored names that
						// FormatStringForSave would alter. It runs only for names with no
						// apostrophe, because any apostrophe remains after the doubling above.
						if(name != null)
							if(name.IndexOf("'") == -1)
							{
								dRows = this.currentDataTable.Select(FIELD_QUILTPATTERNNAME + " = '" + name + "' AND Convert(" + FIELD_QUILTPATTERNMANUFACTURERID + ", 'System.Int32') = " + manufacturerID);
								if(dRows.Length > 0)
									dRow = dRows[0];
							}
					}
				}
			}

			aFunction = null;

			return dRow;
		}

		public DataRow Find(DataTable dataTable, int quiltPatternID, int moduleItemCategoryItemID)
		{
			this.currentDataTable = dataTable;
			DataRow dRow = Find(quiltPatternID, moduleItemCategoryItemID);
			return dRow;
		}

		/// <summary>
		/// Matches both a pattern ID and a module-item category-item ID. An empty table is filled
		/// by Load(), which fetches all patterns.
		/// </summary>
		public DataRow Find(int quiltPatternID, int moduleItemCategoryItemID)
		{
			DataRow dRow = null;

			if(this.currentDataTable   == null              || 
				(this.currentDataTable.Columns.Count == 0   &&
				this.currentDataTable.Rows.Count     == 0))
			{
				this.currentDataTable = Load();
			}

            DataRow[] dRows;
			
			// If either column is missing from the table, null is returned without a search.
			if(this.currentDataTable.Columns.Contains(FIELD_QUILTPATTERNID) && this.currentDataTable.Columns.Contains(FIELD_MODULEITEMCATEGORYITEMID))
			{
				dRows = this.currentDataTable.Select("Convert(" + FIELD_QUILTPATTERNID + ", 'System.Int32') = " + quiltPatternID + " AND Convert(" + FIELD_MODULEITEMCATEGORYITEMID + ", 'System.Int32') = " + moduleItemCategoryItemID);

				if(dRows != null)
					if(dRows.Length > 0)
						dRow = dRows[0];
			}

			return dRow;
		}

		public bool Add(DataTable dataTable, int manufacturerid, string name, string url, string description, int ratingid, string imagefilename, string embeddedimage)
		{
			bool retVal = false;
			this.currentDataTable = dataTable;
			retVal = Add(manufacturerid, name, url, description, ratingid, imagefilename, embeddedimage);
			return retVal;
		}

		/// <summary>
		/// Appends a row with a fresh ID to currentDataTable, loading all patterns first when the
		/// table is empty. It returns false only when Rows.Add throws.
		/// </summary>
		public bool Add(int manufacturerid, string name, string url, string description, int ratingid, string imagefilename, string embeddedimage)
		{
			bool retVal = false;

			if(this.currentDataTable   == null              || 
				(this.currentDataTable.Columns.Count == 0   &&
				this.currentDataTable.Rows.Count     == 0))
			{
				this.currentDataTable = Load();
			}

			DataRow dRow = this.currentDataTable.NewRow();
         
			// The ID is only reserved in memory. Two programs can hand out the same number before
			// either one saves (two instances of this class can't: see lastNextID).
			dRow[FIELD_QUILTPATTERNID] = GetNextID();
			dRow[FIELD_QUILTPATTERNMANUFACTURERID] = manufacturerid;
			dRow[FIELD_QUILTPATTERNNAME] = name;
			dRow[FIELD_QUILTPATTERNURL] = url;
			dRow[FIELD_QUILTPATTERNDESCRIPTION] = description;
			dRow[FIELD_QUILTPATTERNRATINGID] = ratingid;
			dRow[FIELD_QUILTPATTERNIMAGEFILENAME] = imagefilename;
			dRow[FIELD_QUILTPATTERNEMBEDDEDIMAGE] = embeddedimage;
			// LastUpdated is stamped with local time and IsDeleted starts false, whatever the
			// caller passes.
			dRow[FIELD_QUILTPATTERNLASTUPDATED] = DateTime.Now;
			dRow[FIELD_QUILTPATTERNISDELETED] = false;

			try
			{
				// Rows.Add can throw, for example on a constraint the table enforces. The row is
				// then not added, and the ID already taken by GetNextID is not given back.
				this.currentDataTable.Rows.Add(dRow);
				retVal = true;
			}
			catch(Exception err)
			{
				string msg = err.Message;
				string StackTrace = err.StackTrace;
				retVal = false;
			}

			return retVal;
		}

		public bool Change(DataTable dataTable, int id, int manufacturerid, string name, string url, string description, int ratingid, string imagefilename, string embeddedimage)
		{
			bool retVal = false;

			this.currentDataTable = dataTable;

			retVal = Change(id, manufacturerid, name, url, description, ratingid, imagefilename, embeddedimage);

			return retVal;
		}

		/// <summary>
		/// Updates the row with this ID, or adds a new row if none is found.
		/// </summary>
		public bool Change(int id, int manufacturerID, string name, string url, string description, int ratingid, string imagefilename, string embeddedimage)
		{
			bool retVal = false;

			// Find may load the table by this ID when currentDataTable is empty.
			DataRow dRow = Find(id);

			if(dRow != null)
			{
				easyQuiltPatternsSystemUserDAO_Handler dbDAO = new easyQuiltPatternsSystemUserDAO_Handler();
				// Fields are written in this order, and the chain stops at the first SetField that
				// returns false; fields already written keep their new values. The deleted flag is
				// never touched here.
				retVal = dbDAO.SetField(this.currentDataTable, dRow, FIELD_QUILTPATTERNMANUFACTURERID, manufacturerID);

				if(retVal)
					retVal = dbDAO.SetField(this.currentDataTable, dRow, FIELD_QUILTPATTERNNAME, name);

				if(retVal)
					retVal = dbDAO.SetField(this.currentDataTable, dRow, FIELD_QUILTPATTERNURL, url);

				if(retVal)
					retVal = dbDAO.SetField(this.currentDataTable, dRow, FIELD_QUILTPATTERNDESCRIPTION, description);

				if(retVal)
					retVal = dbDAO.SetField(this.currentDataTable, dRow, FIELD_QUILTPATTERNRATINGID, ratingid);

				if(retVal)
					retVal = dbDAO.SetField(this.currentDataTable, dRow, FIELD_QUILTPATTERNIMAGEFILENAME, imagefilename);

				if(retVal)
					retVal = dbDAO.SetField(this.currentDataTable, dRow, FIELD_QUILTPATTERNEMBEDDEDIMAGE, embeddedimage);

				// LastUpdated comes last, so it is stamped only when every earlier field was
				// written.
				if(retVal)
					retVal = dbDAO.SetField(this.currentDataTable, dRow, FIELD_QUILTPATTERNLASTUPDATED, DateTime.Now);
               
				dbDAO = null;
			}
			else
			{
				// With no row for id, a new pattern is added under a freshly generated ID rather
				// than id. For example, Change(99, ...) on a table without 99 gets GetNextID's
				// number.
				retVal = Add(manufacturerID, name, url, description, ratingid, imagefilename, embeddedimage);
			}
			return retVal;
		}

		public bool Remove(DataTable dataTable, int id)
		{
			bool retVal = false;
			this.currentDataTable = dataTable;
			retVal = Remove(id);
			return retVal;
		}
  
		/// <summary>
		/// Soft delete: the row stays in the table, with its deleted flag set and its change code
		/// set to DELETE. An ID with no row returns false.
		/// </summary>
		public bool Remove(int id)
		{
			bool retVal = false;

			DataRow dRow = Find(id);

			if(dRow != null)
			{
				easyQuiltPatternsSystemUserDAO_Handler dbDAO = new easyQuiltPatternsSystemUserDAO_Handler();
				retVal = dbDAO.SetField(this.currentDataTable, dRow, FIELD_QUILTPATTERNISDELETED, true);
                // The value returned is the result of this second write.
                retVal = dbDAO.SetField(this.currentDataTable, dRow, FIELD_QUILTPATTERNCHANGECODE, "DELETE");
				dbDAO = null;
			}

			return retVal;
		}

		public bool Remove(DataTable dataTable, string name)
		{
			bool retVal = false;
			this.currentDataTable = dataTable;
			retVal = Remove(name);
			return retVal;
		}

		/// <summary>
		/// Name-based soft delete: only the deleted flag is set, and the change code is left as it
		/// was.
		/// </summary>
		public bool Remove(string name)
		{
			bool retVal = false;

			DataRow dRow = Find(name);

			if(dRow != null)
			{
				easyQuiltPatternsSystemUserDAO_Handler dbDAO = new easyQuiltPatternsSystemUserDAO_Handler();
				retVal = dbDAO.SetField(this.currentDataTable, dRow, FIELD_QUILTPATTERNISDELETED, true);
				dbDAO = null;
			}

			return retVal;
		}

		/// <summary>
		/// Reads the highest existing ID only once for each instance; each later call moves on from
		/// the last number it or another instance handed out (lastNextID), or the highest stored.
		/// </summary>
		public int GetNextID()
		{
			// The highest stored ID is read once, through the handler and currentDataTable, while
			// nextID is still 0.
			if(nextID == 0)
			{
				easyQuiltPatternsSystemUserDAO_Handler dbDAO = new easyQuiltPatternsSystemUserDAO_Handler();
				nextID = dbDAO.GetCurrentHighestID(this.currentDataTable, FIELD_QUILTPATTERNID);
				dbDAO = null;
			}

			UserQuiltPatterns quiltPatterns = new UserQuiltPatterns();
			// Math.Max picks the later starting point. If this instance read 10 but another
			// instance has already handed out 12, then 12 is passed to
			// UserQuiltPatterns.GetNextID.
			nextID = quiltPatterns.GetNextID(Math.Max(nextID, lastNextID));
			// Publishing the result lets every other instance start from it on its next call.
			lastNextID = nextID;
			quiltPatterns = null;

			return nextID;
		}

		#endregion
	}
}
