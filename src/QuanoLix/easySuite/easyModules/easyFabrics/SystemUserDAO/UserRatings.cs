/*
 * Moves rating records between an in-memory system DataTable and the user database, through stored
 * procedures that easyFabricsSystemUserDAO_Handler runs over OLE DB. The Load overloads fetch rows
 * (all of them, or by id, name or module) and pass them to the handler, along with the key and
 * deleted-flag column names, to merge into the caller's table. The Save overloads skip the
 * caller's Unchanged rows and route the rest by RowState through SaveData to Create, Update or
 * Delete. Those three check the database with Exists before they run the insert, update or delete
 * procedure. Each method builds its own handler, so nothing but nextID carries over between calls.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO {
	/// <summary>
	/// Holds no connection or cached rows between calls, so its public methods can be called in any
	/// order; GetNextID is the only method that reads state left by an earlier call.
	/// </summary>
	public class UserRatings {
	
		public DataTable currentDataTable;

		// data source related constants
		public readonly string TABLE_NAME = "RATING";
		public readonly string PLURAL_TABLE_NAME = "RATINGS";
		public readonly string MODULE_TABLE_NAME = "MODULE";
		public readonly string MODULERATING_TABLE_NAME = "MODULERATING";

		// table fields constants
		public readonly string FIELD_RATINGID = "RATINGID";
		public readonly string FIELD_RATINGNAME = "RATINGNAME";
		public readonly string FIELD_RATINGVALUE = "RATINGVALUE";
		public readonly string FIELD_RATINGIMAGEFILENAME = "RATINGIMAGEFILENAME";
		public readonly string FIELD_RATINGEMBEDDEDIMAGE = "RATINGEMBEDDEDIMAGE";
		public readonly string FIELD_RATINGLASTUPDATED = "RATINGLASTUPDATED";
		public readonly string FIELD_RATINGISDELETED = "RATINGISDELETED";
		public readonly string FIELD_CHANGECODE = "CHANGECODE";
		public readonly string FIELD_MODULEID = "MODULEID";
		public readonly string FIELD_MODULERATINGMODULEID = "MODULERATINGMODULEID";
		public readonly string FIELD_MODULERATINGRATINGID = "MODULERATINGRATINGID";
		
		// stored procedure constants
		public readonly string SP_SELECT = "RATING_SELECT";
		public readonly string SP_SELECT_ALL = "RATING_SELECT_ALL";
		public readonly string SP_SELECT_BYNAME = "RATING_SELECT_BYNAME";
		public readonly string SP_SELECT_BYMODULE = "RATING_SELECT_BYMODULE";
		public readonly string SP_SELECT_MAXID = "RATING_SELECT_MAXID";
		public readonly string SP_INSERT = "RATING_INSERT";
		public readonly string SP_UPDATE = "RATING_UPDATE";
		public readonly string SP_DELETE = "RATING_DELETE";

		// stored procedure parameter position indexes
		public readonly int RATINGID_INDEX = 0;
		public readonly int RATINGNAME_INDEX = 1;
		public readonly int RATINGVALUE_INDEX = 2;
		public readonly int RATINGIMAGEFILENAME_INDEX = 3;
		public readonly int RATINGEMBEDDEDIMAGE_INDEX = 4;
		public readonly int RATINGLASTUPDATED_INDEX = 5;
		public readonly int RATINGISDELETED_INDEX = 6;
		public readonly int RATINGCHANGECODE_INDEX = 7;

		// stored procedure parameter names
		public readonly string RATINGID_PARAMETERNAME = "@RatingID";
		public readonly string RATINGNAME_PARAMETERNAME = "@RatingName";
		public readonly string RATINGVALUE_PARAMETERNAME = "@RatingValue";
		public readonly string RATINGIMAGEFILENAME_PARAMETERNAME = "@RatingImageFileName";
		public readonly string RATINGEMBEDDEDIMAGE_PARAMETERNAME = "@RatingEmbeddedImage";
		public readonly string RATINGLASTUPDATED_PARAMETERNAME = "@RatingLastUpdated";
		public readonly string RATINGISDELETED_PARAMETERNAME = "@RatingIsDeleted";
		public readonly string RATINGCHANGECODE_PARAMETERNAME = "@RatingChangeCode";

		// sproc parameter variables
		public readonly string MODULERATINGMODULEID_PARAMETERNAME = "@ModuleRatingModuleID";

		/// <summary>
		/// nextID keeps the last value GetNextID produced and is handed back to the handler as the
		/// starting value on the next call.
		/// </summary>
		private int nextID = 0;

		public UserRatings() {
		}

		#region Data Source Functions for TABLE Default (All Fields)

		/// <summary>
		/// Runs SP_SELECT_ALL with no parameters and has the handler merge the rows into
		/// systemDataTable, keyed by RATINGID and RATINGISDELETED; callers should keep the returned
		/// reference, because it is whatever LoadUserData hands back.
		/// </summary>
		public DataTable Load(DataTable systemDataTable) {
			easyFabricsSystemUserDAO_Handler systemUserDAOHandler = new easyFabricsSystemUserDAO_Handler();
			DataTable userDataTable = systemUserDAOHandler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
			systemDataTable = systemUserDAOHandler.LoadUserData(systemDataTable, userDataTable, FIELD_RATINGID, FIELD_RATINGISDELETED);
		
			systemUserDAOHandler = null;
			userDataTable = null;

			return systemDataTable;
		}
		
		public DataTable Load(DataTable systemDataTable, int id) {
			easyFabricsSystemUserDAO_Handler systemUserDAOHandler = new easyFabricsSystemUserDAO_Handler();
			
			OleDbParameter[] paramArray = new OleDbParameter[1];
			OleDbParameter param = new OleDbParameter(RATINGID_PARAMETERNAME, id);
			paramArray[RATINGID_INDEX] = param;
			DataTable userDataTable = systemUserDAOHandler.GetUserDataTable(SP_SELECT, paramArray, TABLE_NAME);
			systemDataTable = systemUserDAOHandler.LoadUserData(systemDataTable, userDataTable, FIELD_RATINGID, FIELD_RATINGISDELETED, id);

			systemUserDAOHandler = null;
			userDataTable = null;

			return systemDataTable;
		}

		/// <summary>
		/// The query uses the name as formatted by FormatStringForSave, but LoadUserData receives
		/// the raw name with the name column, so if formatting alters a name, the database and the
		/// merge see it in different forms.
		/// </summary>
		public DataTable Load(DataTable systemDataTable, string name) {
			easyFabricsSystemUserDAO_Handler systemUserDAOHandler = new easyFabricsSystemUserDAO_Handler();
			CommonFormatFunctions cff = new CommonFormatFunctions();
			
			OleDbParameter[] paramArray = new OleDbParameter[1];
			OleDbParameter param = new OleDbParameter(RATINGNAME_PARAMETERNAME, cff.FormatStringForSave(name));
			paramArray[RATINGID_INDEX] = param;
			DataTable userDataTable = systemUserDAOHandler.GetUserDataTable(SP_SELECT_BYNAME, paramArray, TABLE_NAME);
			systemDataTable = systemUserDAOHandler.LoadUserData(systemDataTable, userDataTable, FIELD_RATINGID, FIELD_RATINGNAME, FIELD_RATINGISDELETED, name);

			systemUserDAOHandler = null;
			userDataTable = null;
			cff = null;

			return systemDataTable;
		}

		/// <summary>
		/// The module id is sent to SP_SELECT_BYMODULE and also passed, with the module-link column
		/// name, to LoadUserData; the fetched rows are still labelled with TABLE_NAME.
		/// </summary>
		public DataTable LoadByModule(DataTable systemDataTable, int moduleid) {
			easyFabricsSystemUserDAO_Handler systemUserDAOHandler = new easyFabricsSystemUserDAO_Handler();
			
			OleDbParameter[] paramArray = new OleDbParameter[1];
			OleDbParameter param = new OleDbParameter(MODULERATINGMODULEID_PARAMETERNAME, moduleid);
			paramArray[RATINGID_INDEX] = param;
			DataTable userDataTable = systemUserDAOHandler.GetUserDataTable(SP_SELECT_BYMODULE, paramArray, TABLE_NAME);
			systemDataTable = systemUserDAOHandler.LoadUserData(systemDataTable, userDataTable, FIELD_RATINGID, FIELD_RATINGISDELETED, FIELD_MODULERATINGMODULEID, moduleid);

			systemUserDAOHandler = null;
			userDataTable = null;

			return systemDataTable;
		}

		/// <summary>
		/// Fetches the whole user table once, so Update can compare each row against this snapshot
		/// through Find(DataTable, int), although Exists still queries the database for every row
		/// saved. A null systemDataTable saves nothing, and the method returns true on every path
		/// that does not throw.
		/// </summary>
		public bool Save(DataTable systemDataTable) {
			easyFabricsSystemUserDAO_Handler systemUserDAOHandler = new easyFabricsSystemUserDAO_Handler();
			
			DataTable userDataTable = systemUserDAOHandler.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);
			
			if(systemDataTable != null) {
				foreach (DataRow systemDataRow in systemDataTable.Rows) {
					if(systemDataRow.RowState != DataRowState.Unchanged) {
						userDataTable = SaveData(userDataTable, systemDataRow);
					}
				}
			}
			
			// AcceptChanges runs only on the fetched copy; the caller's systemDataTable keeps its
			// row states, so calling Save again resends the same rows.
			userDataTable.AcceptChanges();
			
			systemUserDAOHandler = null;
			userDataTable = null;

			return true;
		}

		/// <summary>
		/// Saves at most one row: the filter for id 7 is "RATINGID = 7", and only the first match
		/// is passed on. Nothing is written if the caller's table lacks the key column, no row
		/// matches, or that row is Unchanged. The caller's table is returned with its row states as
		/// they were.
		/// </summary>
		public DataTable Save(DataTable systemDataTable, int id) {
			easyFabricsSystemUserDAO_Handler systemUserDAOHandler = new easyFabricsSystemUserDAO_Handler();
			
			OleDbParameter[] paramArray = new OleDbParameter[1];
			OleDbParameter param = new OleDbParameter(RATINGID_PARAMETERNAME, id);
			paramArray[RATINGID_INDEX] = param;			
			DataTable userDataTable = systemUserDAOHandler.GetUserDataTable(SP_SELECT, paramArray, TABLE_NAME);
			
			if(systemDataTable.Columns.Contains(FIELD_RATINGID)) {
				DataRow[] systemDataRowArray = systemDataTable.Select(FIELD_RATINGID + " = " + id);
				if(systemDataRowArray != null) {
					if(systemDataRowArray.Length > 0) {
						if(systemDataRowArray[0].RowState != DataRowState.Unchanged) {
							userDataTable = SaveData(userDataTable, systemDataRowArray[0]);	
						}
					}
				}
			}

			systemUserDAOHandler = null;
			userDataTable = null;

			return systemDataTable;
		}

		/// <summary>
		/// Works like the by-id Save, but matches on the quoted formatted name; a name Gold that
		/// formatting leaves as it is gives the filter "RATINGNAME = 'Gold'". The snapshot passed
		/// to Update comes from SP_SELECT_BYNAME.
		/// </summary>
		public DataTable Save(DataTable systemDataTable, string name) {
			easyFabricsSystemUserDAO_Handler systemUserDAOHandler = new easyFabricsSystemUserDAO_Handler();
			CommonFormatFunctions cff = new CommonFormatFunctions();

			OleDbParameter[] paramArray = new OleDbParameter[1];
			OleDbParameter param = new OleDbParameter(RATINGNAME_PARAMETERNAME, cff.FormatStringForSave(name));
			paramArray[RATINGID_INDEX] = param;
			DataTable userDataTable = systemUserDAOHandler.GetUserDataTable(SP_SELECT_BYNAME, paramArray, TABLE_NAME);
			
			if(systemDataTable.Columns.Contains(FIELD_RATINGNAME)) {
				DataRow[] systemDataRowArray = systemDataTable.Select(FIELD_RATINGNAME + " = '" + cff.FormatStringForSave(name) + "'");
				if(systemDataRowArray != null) {
					if(systemDataRowArray.Length > 0) {
						if(systemDataRowArray[0].RowState != DataRowState.Unchanged) {
							userDataTable = SaveData(userDataTable, systemDataRowArray[0]);	
						}
					}
				}
			}

			systemUserDAOHandler = null;
			userDataTable = null;

			return systemDataTable;
		}

		/// <summary>
		/// Unchanged and Detached rows fall to the default branch and write nothing; each branch
		/// returns the table, which callers keep reassigning.
		/// </summary>
		private DataTable SaveData(DataTable userDataTable, DataRow systemDataRow) {
			switch(systemDataRow.RowState) {
				case DataRowState.Added:
					userDataTable = Create(userDataTable, systemDataRow);
					break;
				case DataRowState.Modified:
					userDataTable = Update(userDataTable, systemDataRow);
					break;
				case DataRowState.Deleted:
					userDataTable = Delete(userDataTable, systemDataRow);
					break;
				default:
					break;
			}
			return userDataTable;
		}

		#endregion User Data Source Functions for Table Default (All Fields)

		#region Datatable CRUD Funcitons for TABLE

		private DataTable Create(DataTable userDataTable, DataRow systemDataRow) {
			// Enum.GetName on ChangeCode.ADD gives "ADD", and ToUpper keeps it as "ADD"; this text
			// is handed to the three-argument Create.
			string currentChangeCodeText = System.Enum.GetName(typeof(easyFabricsSystemUserDAO_Handler.ChangeCode), easyFabricsSystemUserDAO_Handler.ChangeCode.ADD).ToString().ToUpper();
			userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);

			return userDataTable;
		}

		/// <summary>
		/// Looks the id up in the database first; if it is already stored, the row goes to Update
		/// with the same change-code text, so an Added row for a stored rating updates it rather
		/// than inserting it a second time. The id is parsed from the cell's text, so a DBNull id
		/// (text "") makes Convert.ToInt32 throw FormatException. Otherwise every value except the
		/// id, which is passed as the raw cell value, is sent as a string through
		/// FormatStringForSave.
		/// </summary>
		private DataTable Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText) {
			int id = System.Convert.ToInt32(systemDataRow[FIELD_RATINGID].ToString());
			easyFabricsSystemUserDAO_Handler systemUserDAOHandler = new easyFabricsSystemUserDAO_Handler();
			CommonFormatFunctions cff = new CommonFormatFunctions();			

			bool exists = Exists(id);
			if(exists == true) {
				userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
			}
			else {
				OleDbParameter[] paramArray = new OleDbParameter[6];
				OleDbParameter param = new OleDbParameter(RATINGID_PARAMETERNAME, systemDataRow[FIELD_RATINGID]);
				paramArray[RATINGID_INDEX] = param;
				param = new OleDbParameter(RATINGNAME_PARAMETERNAME, cff.FormatStringForSave(systemDataRow[FIELD_RATINGNAME].ToString()));
				paramArray[RATINGNAME_INDEX] = param;
				param = new OleDbParameter(RATINGVALUE_PARAMETERNAME, cff.FormatStringForSave(systemDataRow[FIELD_RATINGVALUE].ToString()));
				paramArray[RATINGVALUE_INDEX] = param;
				param = new OleDbParameter(RATINGIMAGEFILENAME_PARAMETERNAME, cff.FormatStringForSave(systemDataRow[FIELD_RATINGIMAGEFILENAME].ToString()));
				paramArray[RATINGIMAGEFILENAME_INDEX] = param;
				param = new OleDbParameter(RATINGEMBEDDEDIMAGE_PARAMETERNAME, cff.FormatStringForSave(systemDataRow[FIELD_RATINGEMBEDDEDIMAGE].ToString()));
				paramArray[RATINGEMBEDDEDIMAGE_INDEX] = param;
				param = new OleDbParameter(RATINGLASTUPDATED_PARAMETERNAME, cff.FormatStringForSave(systemDataRow[FIELD_RATINGLASTUPDATED].ToString()));
				paramArray[RATINGLASTUPDATED_INDEX] = param;
				
				// When the insert reports failure, the follow-up update for the deleted flag is
				// skipped.
				bool success = systemUserDAOHandler.ExecuteSproc(SP_INSERT, paramArray, systemUserDAOHandler.UserConnectionString);
				// RATING_INSERT stores the rating as not deleted: a rating first stored with its flag set
				// (a shipped rating deleted) is updated with the flag.
				if(success && systemUserDAOHandler.ConvertStringToBoolean(systemDataRow[FIELD_RATINGISDELETED].ToString())) {
					userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
				}
			}

			systemUserDAOHandler = null;
			cff = null;

			return userDataTable;
		}

		private DataTable Update(DataTable userDataTable, DataRow systemDataRow) {
			// Same pattern as Create's wrapper, with ChangeCode.CHANGE, giving "CHANGE".
			string currentChangeCodeText = System.Enum.GetName(typeof(easyFabricsSystemUserDAO_Handler.ChangeCode), easyFabricsSystemUserDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();
			userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);

			return userDataTable;
		}

		/// <summary>
		/// An id not found in the database is sent to Create with the same change-code text.
		/// Otherwise the row is compared with the snapshot row of the same id; when no snapshot row
		/// exists it counts as changed, and when the rows are equal no procedure runs, so saving an
		/// unaltered row costs only the Exists query.
		/// </summary>
		private DataTable Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText) {
			int id = System.Convert.ToInt32(systemDataRow[FIELD_RATINGID].ToString());
			easyFabricsSystemUserDAO_Handler systemUserDAOHandler = new easyFabricsSystemUserDAO_Handler();
			CommonFormatFunctions cff = new CommonFormatFunctions();			

			bool exists = Exists(id);
			if(exists == false) {
				userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
			}
			else {
				DataRow userDataRow = Find(userDataTable, id);
				bool changed = false;
				if(userDataRow != null) {
					changed = IsChanged(userDataRow, systemDataRow);
				}
				else {
					changed = true;
				}

				if(changed) {
					OleDbParameter[] paramArray = new OleDbParameter[6];
					OleDbParameter param = new OleDbParameter(RATINGID_PARAMETERNAME, systemDataRow[FIELD_RATINGID]);
					paramArray[RATINGLASTUPDATED_INDEX] = param;
					param = new OleDbParameter(RATINGNAME_PARAMETERNAME, cff.FormatStringForSave(systemDataRow[FIELD_RATINGNAME].ToString()));
					paramArray[RATINGID_INDEX] = param;
					param = new OleDbParameter(RATINGVALUE_PARAMETERNAME, cff.FormatStringForSave(systemDataRow[FIELD_RATINGVALUE].ToString()));
					paramArray[RATINGNAME_INDEX] = param;
					param = new OleDbParameter(RATINGIMAGEFILENAME_PARAMETERNAME, cff.FormatStringForSave(systemDataRow[FIELD_RATINGIMAGEFILENAME].ToString()));
					paramArray[RATINGVALUE_INDEX] = param;
					param = new OleDbParameter(RATINGEMBEDDEDIMAGE_PARAMETERNAME, cff.FormatStringForSave(systemDataRow[FIELD_RATINGEMBEDDEDIMAGE].ToString()));
					paramArray[RATINGIMAGEFILENAME_INDEX] = param;
					// The flag text is turned into a boolean and then into an int, and the
					// parameter is typed OleDbType.Integer so the provider sends a 4-byte integer
					// instead of inferring a type from the value.
					param = new OleDbParameter(RATINGISDELETED_PARAMETERNAME, systemUserDAOHandler.ConvertBooleanToInt(systemUserDAOHandler.ConvertStringToBoolean(systemDataRow[FIELD_RATINGISDELETED].ToString())));
					param.OleDbType = System.Data.OleDb.OleDbType.Integer;
					paramArray[RATINGEMBEDDEDIMAGE_INDEX] = param;
					
					bool success = systemUserDAOHandler.ExecuteSproc(SP_UPDATE, paramArray, systemUserDAOHandler.UserConnectionString);
				}
			}

			systemUserDAOHandler = null;
			cff = null;

			return userDataTable;
		}

		/// <summary>
		/// Sets the deleted flag on the caller's row first, so that when the id is not stored,
		/// Create inserts the rating, reads the flag as set and follows up with an update.
		/// SP_DELETE then runs by id on both paths.
		/// </summary>
		private DataTable Delete(DataTable userDataTable, DataRow systemDataRow) {
			easyFabricsSystemUserDAO_Handler systemUserDAOHandler = new easyFabricsSystemUserDAO_Handler();
			string currentChangeCodeText = System.Enum.GetName(typeof(easyFabricsSystemUserDAO_Handler.ChangeCode), easyFabricsSystemUserDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();
			int id = System.Convert.ToInt32(systemDataRow[FIELD_RATINGID].ToString());
			// Assigning to a row field makes the new value the row's current value, which Create
			// and Update read from here on.
			systemDataRow[FIELD_RATINGISDELETED] = true;

			bool exists = Exists(id);
			if(exists == false) {
				userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
			}				

			OleDbParameter[] paramArray = new OleDbParameter[1];
			OleDbParameter param = new OleDbParameter(RATINGID_PARAMETERNAME, systemDataRow[FIELD_RATINGID]);
			paramArray[RATINGID_INDEX] = param;			

			bool success = systemUserDAOHandler.ExecuteSproc(SP_DELETE, paramArray, systemUserDAOHandler.UserConnectionString);

			systemUserDAOHandler = null;

			return userDataTable;
		}

		#endregion Datatable CRUD Funcitons for TABLE
		
		#region Find Functions for TABLE

		/// <summary>
		/// Each call makes one database round trip through SP_SELECT and then filters the result
		/// locally on RATINGID; when nothing matches, DataTable.Select returns an empty array, not
		/// null.
		/// </summary>
		public DataRow[] Find(int id) {
			easyFabricsSystemUserDAO_Handler systemUserDAOHandler = new easyFabricsSystemUserDAO_Handler();

			OleDbParameter[] paramArray = new OleDbParameter[1];
			OleDbParameter param = new OleDbParameter(RATINGID_PARAMETERNAME, id);
			paramArray[RATINGID_INDEX] = param;
			DataTable userDataTable = systemUserDAOHandler.GetUserDataTable(SP_SELECT, paramArray, TABLE_NAME);

			DataRow[] userDataRowList = userDataTable.Select(FIELD_RATINGID + " = " + id);
			
			systemUserDAOHandler = null;
			userDataTable = null;

			return userDataRowList;
		}

		// Find with local table and Key
		public DataRow Find(DataTable userDataTable, int id) {
			// Searches only the given in-memory table, never the database, and returns the first
			// row with that id, or null when there is none.
			DataRow userDataRow = null;

			DataRow[] userDataRowArray = userDataTable.Select(FIELD_RATINGID + " = " + id);
			if(userDataRowArray != null) {
				if(userDataRowArray.Length > 0) {
					userDataRow = userDataRowArray[0];
				}
			}
	
			return userDataRow;
		}

		// Exists check on KEY
		public bool Exists(int id) {
			// True when Find(id) returns at least one row, so every Exists call is a separate
			// query through SP_SELECT.
			bool exists = false;
			DataRow[] userDataRowList = Find(id);
			if(userDataRowList.Length > 0) {
				exists = true;
			}

			return exists;
		}

		// Check if a systemDataRow differs from a userDataRow
		public bool IsChanged(DataRow userDataRow, DataRow systemDataRow) {
			// Compares eight columns as text and returns false if either row is null, which is why
			// Update checks the null case itself. Because the comparison uses ToString, DBNull and
			// an empty string count as equal, and so do the number 5 and the string "5"; a missing
			// CHANGECODE column in either table throws.
			bool changed = false;
			if(userDataRow != null && systemDataRow != null) {
				if(userDataRow[FIELD_RATINGID].ToString() != systemDataRow[FIELD_RATINGID].ToString()
					|| userDataRow[FIELD_RATINGNAME].ToString() != systemDataRow[FIELD_RATINGNAME].ToString()
					|| userDataRow[FIELD_RATINGVALUE].ToString() != systemDataRow[FIELD_RATINGVALUE].ToString()
					|| userDataRow[FIELD_RATINGIMAGEFILENAME].ToString() != systemDataRow[FIELD_RATINGIMAGEFILENAME].ToString()
					|| userDataRow[FIELD_RATINGEMBEDDEDIMAGE].ToString() != systemDataRow[FIELD_RATINGEMBEDDEDIMAGE].ToString()
					|| userDataRow[FIELD_RATINGLASTUPDATED].ToString() != systemDataRow[FIELD_RATINGLASTUPDATED].ToString()
					|| userDataRow[FIELD_RATINGISDELETED].ToString() != systemDataRow[FIELD_RATINGISDELETED].ToString()
					|| userDataRow[FIELD_CHANGECODE].ToString() != systemDataRow[FIELD_CHANGECODE].ToString()
					) {
					changed = true;
				}
			}

			return changed;
		}

		#endregion Find Functions for TABLE

		/// <summary>
		/// Passes the stored nextID, the max-id procedure, the table name and the key column to the
		/// handler, and stores its answer in nextID so the next call starts from it.
		/// </summary>
		public int GetNextID() {
			easyFabricsSystemUserDAO_Handler systemUserDAOHandler = new easyFabricsSystemUserDAO_Handler();
			nextID = systemUserDAOHandler.GetNextID(this.nextID, SP_SELECT_MAXID, TABLE_NAME, FIELD_RATINGID);

			systemUserDAOHandler = null;

			return nextID;
		}

		/// <summary>
		/// Seeds nextID before computing; for example, GetNextID(100) hands 100 to the handler as
		/// the starting value and returns whatever the handler gives back.
		/// </summary>
		public int GetNextID(int nextid) {
			this.nextID = nextid;
			this.nextID = GetNextID();

			return nextID;
		}
	}
}
