/*
 * Keeps a user-side store of brand records in step with an in-memory system DataTable, using
 * stored procedures run through easyThreadsSystemUserDAO_Handler. The Load overloads fetch user
 * rows, have the handler merge them into the system table, and in some cases drop rows whose
 * include flag differs from the one requested. The Save overloads pick rows whose RowState is not
 * Unchanged and send each through SaveData to Create, Update or Delete. Those three call one
 * another after an Exists check, so a record missing on the user side is inserted before it is
 * changed or removed. Handlers are created per call rather than held, and only nextID and
 * currentDataTable keep state between calls.
 */
using System;
using System.Data;
using System.Data.OleDb;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.IOFunctions;

namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
	public class UserBrands
	{
		#region fields and properties

		/// <summary>
		/// Seed and last result for GetNextID: the handler receives the current value, and its
		/// result is stored back, so the value from one call is passed into the next.
		/// </summary>
		private int nextID = 0;

		/// <summary>
		/// Set by the five-argument Load to the filtered user rows, and by Save(DataTable) to the
		/// table just saved; no other method writes it.
		/// </summary>
		public DataTable currentDataTable;

		/// <summary>
		/// Passed to the handler as the table name for every fetch, and given to the filtered table
		/// in the five-argument Load.
		/// </summary>
		public readonly string TABLE_NAME = "BRAND";
		public readonly string PLURAL_TABLE_NAME = "BRANDS";
		/// <summary>
		/// Column names shared by the system and user tables; IsChanged reads every one of these
		/// plus ChangeCode, so both rows must carry all of them.
		/// </summary>
		public readonly string FIELD_BRANDID = "BRANDID";
		public readonly string FIELD_BRANDMANUFACTURERID = "BRANDMANUFACTURERID";
		public readonly string FIELD_BRANDNAME = "BRANDNAME";
		public readonly string FIELD_BRANDFILENAME = "BRANDFILENAME";
		public readonly string FIELD_BRANDDISPLAYNAME = "BRANDDISPLAYNAME";
		public readonly string FIELD_BRANDTYPEID = "BRANDTYPEID";
		public readonly string FIELD_BRANDWEIGHTID = "BRANDWEIGHTID";
		public readonly string FIELD_BRANDSPOOLID = "BRANDSPOOLID";
		public readonly string FIELD_BRANDDESCRIPTION = "BRANDDESCRIPTION";
		public readonly string FIELD_BRANDISINCLUDED = "BRANDISINCLUDED";
		public readonly string FIELD_BRANDISDELETED = "BRANDISDELETED";
		public readonly string FIELD_CHANGECODE = "ChangeCode";
		/// <summary>
		/// Stored procedure names handed to the handler; SP_SELECT takes a brand ID,
		/// SP_SELECT_BYNAME a name, and SP_SELECT_BYMANUFACTURER a manufacturer ID followed by an
		/// include flag.
		/// </summary>
		public readonly string SP_SELECT = "BRAND_SELECT";
		public readonly string SP_SELECT_ALL = "BRAND_SELECT_ALL";
		public readonly string SP_SELECT_BYNAME = "BRAND_SELECT_BYNAME";
		public readonly string SP_SELECT_BYMANUFACTURER = "BRAND_SELECT_BYMANUFACTURER";
		public readonly string SP_SELECT_BYISINCLUDED = "BRAND_SELECT_BYISINCLUDED";
		public readonly string SP_SELECT_MAXID = "BRAND_SELECT_MAXID";
		public readonly string SP_INSERT = "BRAND_INSERT";
		public readonly string SP_UPDATE = "BRAND_UPDATE";
		public readonly string SP_DELETE = "BRAND_DELETE";
		/// <summary>
		/// Slot positions in the OleDbParameter arrays; the insert fills an 11-slot array in this
		/// order, while the one- and two-slot arrays reuse 0 and 1 as plain positions whatever
		/// field the parameter holds.
		/// </summary>
		public readonly int BRANDID_INDEX = 0;
		public readonly int BRANDMANUFACTURERID_INDEX = 1;
		public readonly int BRANDNAME_INDEX = 2;
		public readonly int BRANDFILENAME_INDEX = 3;
		public readonly int BRANDDISPLAYNAME_INDEX = 4;
		public readonly int BRANDTYPEID_INDEX = 5;
		public readonly int BRANDWEIGHTID_INDEX = 6;
		public readonly int BRANDSPOOLID_INDEX = 7;
		public readonly int BRANDDESCRIPTION_INDEX = 8;
		public readonly int BRANDISINCLUDED_INDEX = 9;
		public readonly int BRANDISDELETED_INDEX = 10;
		/// <summary>
		/// Names given to each OleDbParameter when it is built.
		/// </summary>
		public readonly string BRANDID_PARAMETERNAME = "@BrandID";
		public readonly string BRANDMANUFACTURERID_PARAMETERNAME = "@BrandManufacturerID";
		public readonly string BRANDNAME_PARAMETERNAME = "@BrandName";
		public readonly string BRANDFILENAME_PARAMETERNAME = "@BrandFileName";
		public readonly string BRANDDISPLAYNAME_PARAMETERNAME = "@BrandDisplayName";
		public readonly string BRANDTYPEID_PARAMETERNAME = "@BrandTypeID";
		public readonly string BRANDWEIGHTID_PARAMETERNAME = "@BrandWeightID";
		public readonly string BRANDSPOOLID_PARAMETERNAME = "@BrandSpoolID";
		public readonly string BRANDDESCRIPTION_PARAMETERNAME = "@BrandDescription";
		public readonly string BRANDISINCLUDED_PARAMETERNAME = "@BrandIsIncluded";
		public readonly string BRANDISDELETED_PARAMETERNAME = "@BrandIsDeleted";

		#endregion

		#region constructors

		/// <summary>
		/// Initializes a new instance of the UserBrands class.
		/// </summary>
		public UserBrands()
		{
		}

		#endregion

		#region functions

		/// <summary>
		/// Loads data from the User database.
		/// </summary>
		/// <returns>The merged data.</returns>
		public DataTable Load(DataTable systemDataTable)
		{
			easyThreadsSystemUserDAO_Handler userDatabaseFunctions = new easyThreadsSystemUserDAO_Handler();
			// Fetches every user brand row with no parameters; the handler then merges them into
			// the system table keyed on BRANDID, with BRANDISDELETED named as the deleted-flag
			// column.
			DataTable userDataTable = userDatabaseFunctions.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

			systemDataTable = userDatabaseFunctions.LoadUserData(systemDataTable, userDataTable, FIELD_BRANDID, FIELD_BRANDISDELETED);

			// clean up
			userDatabaseFunctions = null;
			userDataTable = null;

			return systemDataTable;
		}

		/// <summary>
		/// Loads data from the User database.
		/// </summary>
		/// <returns>The merged data.</returns>
		public DataTable Load(DataTable systemDataTable, int id)
		{
			easyThreadsSystemUserDAO_Handler userDatabaseFunctions = new easyThreadsSystemUserDAO_Handler();
			OleDbParameter[] sqlParameters = new OleDbParameter[1];
			OleDbParameter currentParameter = new OleDbParameter(BRANDID_PARAMETERNAME, id);

			sqlParameters[BRANDID_INDEX] = currentParameter;

			// Same merge as the parameterless load, but limited to one brand: SP_SELECT receives
			// the ID, and the ID is also handed to LoadUserData.
			DataTable userDataTable = userDatabaseFunctions.GetUserDataTable(SP_SELECT, sqlParameters, TABLE_NAME);

			systemDataTable = userDatabaseFunctions.LoadUserData(systemDataTable, userDataTable, FIELD_BRANDID, FIELD_BRANDISDELETED, id);

			// clean up
			userDatabaseFunctions = null;
			userDataTable = null;

			return systemDataTable;
		}

		/// <summary>
		/// Loads user rows matching a brand name and merges them; the handler also receives
		/// BRANDDISPLAYNAME and the name itself along with the key and deleted columns.
		/// </summary>
		public DataTable Load(DataTable systemDataTable, string name)
		{
			easyThreadsSystemUserDAO_Handler userDatabaseFunctions = new easyThreadsSystemUserDAO_Handler();
			CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
			OleDbParameter[] sqlParameters = new OleDbParameter[1];
			OleDbParameter currentParameter = new OleDbParameter(BRANDNAME_PARAMETERNAME, name);

			sqlParameters[BRANDID_INDEX] = currentParameter;

			DataTable userDataTable = userDatabaseFunctions.GetUserDataTable(SP_SELECT_BYNAME, sqlParameters, TABLE_NAME);

			systemDataTable = userDatabaseFunctions.LoadUserData(systemDataTable, userDataTable, FIELD_BRANDID, FIELD_BRANDDISPLAYNAME, FIELD_BRANDISDELETED, name);

			// clean up
			userDatabaseFunctions = null;
			userDataTable = null;
			commonFormatFunctions = null;

			return systemDataTable;
		}

		/// <summary>
		/// Loads data from the User database.
		/// </summary>
		/// <returns>The merged data.</returns>
		public DataTable Load(DataTable systemDataTable, bool isIncluded)
		{
			easyThreadsSystemUserDAO_Handler userDatabaseFunctions = new easyThreadsSystemUserDAO_Handler();
			OleDbParameter[] sqlParameters = new OleDbParameter[1];
			OleDbParameter currentParameter = new OleDbParameter(BRANDISINCLUDED_PARAMETERNAME, isIncluded);

			sqlParameters[BRANDID_INDEX] = currentParameter;

			// The include flag is passed as the only parameter; the merged result is then pruned
			// by that flag in memory below.
			DataTable userDataTable = userDatabaseFunctions.GetUserDataTable(SP_SELECT_ALL, sqlParameters, TABLE_NAME);

			systemDataTable = userDatabaseFunctions.LoadUserData(systemDataTable, userDataTable, FIELD_BRANDID, FIELD_BRANDISDELETED);

			// Remove the non-included ones
			for (int i = systemDataTable.Rows.Count - 1; i >= 0; i--)
			{
				DataRow currentRow = systemDataTable.Rows[i];
				// Pruning happens only when the merged table has the include column; without it
				// every row is kept.
				if (currentRow.Table.Columns.Contains(FIELD_BRANDISINCLUDED))
				{
					// The flag is read through its string form: a stored true becomes "True" and
					// converts back. An empty value, such as DBNull's text, makes
					// Convert.ToBoolean throw FormatException.
					if (Convert.ToBoolean(currentRow[FIELD_BRANDISINCLUDED].ToString()) != isIncluded)
					{
						// Walking from the last index keeps the remaining indices valid when
						// Delete removes an Added row at once; other rows are only marked Deleted
						// here.
						currentRow.Delete();
					}
				}
			}
			// AcceptChanges drops the marked rows and leaves the rest Unchanged, so a later
			// Save(DataTable) will not treat them as pending edits.
			systemDataTable.AcceptChanges();

			// clean up
			userDatabaseFunctions = null;
			userDataTable = null;

			return systemDataTable;
		}

		/// <summary>
		/// Loads data from the User database.
		/// </summary>
		/// <returns>The merged data.</returns>
		public DataTable LoadByManufacturer(DataTable systemDataTable, int manufacturerID, bool isIncluded)
		{
			easyThreadsSystemUserDAO_Handler userDatabaseFunctions = new easyThreadsSystemUserDAO_Handler();
			OleDbParameter[] sqlParameters = new OleDbParameter[2];
			OleDbParameter currentParameter;

			// Manufacturer ID goes in slot 0 and the include flag in slot 1, the order the
			// two-parameter array is built in.
			currentParameter = new OleDbParameter(BRANDMANUFACTURERID_PARAMETERNAME, manufacturerID);
			sqlParameters[BRANDID_INDEX] = currentParameter;
			currentParameter = new OleDbParameter(BRANDISINCLUDED_PARAMETERNAME, isIncluded);
			sqlParameters[BRANDMANUFACTURERID_INDEX] = currentParameter;

			DataTable userDataTable = userDatabaseFunctions.GetUserDataTable(SP_SELECT_BYMANUFACTURER, sqlParameters, TABLE_NAME);

			systemDataTable = userDatabaseFunctions.LoadUserData(systemDataTable, userDataTable, FIELD_BRANDID, FIELD_BRANDISDELETED);

			// Remove the non-included ones
			for (int i = systemDataTable.Rows.Count - 1; i >= 0; i--)
			{
				DataRow currentRow = systemDataTable.Rows[i];
				// There is no column check here, unlike the Load(bool) loop, so a table without
				// BRANDISINCLUDED makes the row indexer throw ArgumentException.
				if (Convert.ToBoolean(currentRow[FIELD_BRANDISINCLUDED].ToString()) != isIncluded)
				{
					currentRow.Delete();
				}
			}
			systemDataTable.AcceptChanges();

			// clean up
			userDatabaseFunctions = null;
			userDataTable = null;

			return systemDataTable;
		}

		/// <summary>
		/// Loads data from the User database.
		/// </summary>
		/// <returns>The merged data.</returns>
		public DataTable Load(DataTable systemDataTable, int brandTypeID, int brandWeightID, int brandSpoolID, bool isIncluded)
		{
			easyThreadsSystemUserDAO_Handler userDatabaseFunctions = new easyThreadsSystemUserDAO_Handler();
			DataTable userDataTable = userDatabaseFunctions.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

			// Narrows the full user set in memory rather than in the procedure; see limitResults
			// for how zero arguments are handled.
			userDataTable = limitResults(userDataTable, brandTypeID, brandWeightID, brandSpoolID, isIncluded);

			if (userDataTable != null)
			{
				// The filtered copy is renamed, cached in currentDataTable and accepted, so its
				// rows start out Unchanged.
				userDataTable.TableName = TABLE_NAME;
				this.currentDataTable = userDataTable;
				this.currentDataTable.AcceptChanges();
			}

			// This merge call also receives the include column and the flag, unlike the other Load
			// overloads.
			systemDataTable = userDatabaseFunctions.LoadUserData(systemDataTable, userDataTable, FIELD_BRANDID, FIELD_BRANDISDELETED, FIELD_BRANDISINCLUDED, isIncluded);

			// clean up
			userDatabaseFunctions = null;
			userDataTable = null;

			return systemDataTable;
		}

		/// <summary>
		/// Limits the results to the specified stuff.
		/// </summary>
		/// <param name="userDataTable"></param>
		/// <param name="typeID"></param>
		/// <param name="weightID"></param>
		/// <param name="spoolID"></param>
		/// <param name="isIncluded"></param>
		/// <returns></returns>
		public DataTable limitResults(DataTable userDataTable, int typeID, int weightID, int spoolID, bool isIncluded)
		{
			easyThreadsSystemUserDAO_Handler userDAO = new easyThreadsSystemUserDAO_Handler();
			// Each active criterion is appended with a leading "AND ". A zero type, weight or
			// spool ID leaves that criterion out, while the include flag is always added.
			string andText = "AND ";
			string criteriaText = "";

			if (typeID != 0) { criteriaText += (andText + FIELD_BRANDTYPEID + " = " + typeID); }
			if (weightID != 0) { criteriaText += (andText + FIELD_BRANDWEIGHTID + " = " + weightID); }
			if (spoolID != 0) { criteriaText += (andText + FIELD_BRANDSPOOLID + " = " + spoolID); }
			// This clause is always appended, so criteriaText is never empty and the Substring
			// check below stays within its length.
			criteriaText += (andText + FIELD_BRANDISINCLUDED + " = " + isIncluded);

			// Strips the leading "AND " from the first clause. Example with all three IDs zero and
			// isIncluded true: "AND BRANDISINCLUDED = True" becomes "BRANDISINCLUDED = True".
			if (criteriaText.Substring(0, andText.Length) == andText) { criteriaText = criteriaText.Substring(andText.Length); }

			// DataTable.Select evaluates the expression against rows already in memory and by
			// default skips rows marked Deleted.
			DataRow[] dataRows = userDataTable.Select(criteriaText);

			bool includeIsDeleted = false;
			// The matches are copied into a new table named after TABLE_NAME, with
			// includeIsDeleted passed to the handler as false.
			DataTable returnDataTable = userDAO.GetDataTableFromDataRows(userDataTable, dataRows, includeIsDeleted, dataRows.Length, TABLE_NAME);
			userDAO = null;

			return returnDataTable;
		}

		/// <summary>
		/// Pushes every pending system-row change to the user database, then accepts the changes
		/// and caches the table. It returns true whatever the calls below do; a null table skips
		/// straight to caching null.
		/// </summary>
		public bool Save(DataTable systemDataTable)
		{
			easyThreadsSystemUserDAO_Handler userDAO = new easyThreadsSystemUserDAO_Handler();
			// The full user table is fetched once and passed through SaveData, so Update can
			// compare against its copy of each row.
			DataTable userDataTable = userDAO.GetUserDataTable(SP_SELECT_ALL, null, TABLE_NAME);

			if (systemDataTable != null)
			{
				foreach (DataRow systemDataRow in systemDataTable.Rows)
				{
					// Unchanged rows are skipped; Added, Modified and Deleted rows go to SaveData.
					if (systemDataRow.RowState != DataRowState.Unchanged)
					{
						userDataTable = SaveData(userDataTable, systemDataRow);
					}
				}
			}

			if (systemDataTable != null)
			{
				// Accepting after the loop marks everything Unchanged and removes rows in Deleted
				// state, so a second Save sends nothing until rows are edited again.
				systemDataTable.AcceptChanges();
			}

			currentDataTable = systemDataTable;

			// Clean up
			userDAO = null;
			userDataTable = null;


			return true;
		}

		/// <summary>
		/// Saves only the first system row whose BRANDID equals id. No AcceptChanges is called, so
		/// that row keeps its RowState and the table is returned as given.
		/// </summary>
		public DataTable Save(DataTable systemDataTable, int id)
		{
			easyThreadsSystemUserDAO_Handler userDAO = new easyThreadsSystemUserDAO_Handler();
			OleDbParameter[] sqlParameters = new OleDbParameter[1];
			OleDbParameter currentParameter = new OleDbParameter(BRANDID_PARAMETERNAME, id);

			sqlParameters[BRANDID_INDEX] = currentParameter;

			// User copy of just this ID, which Update uses for its change check.
			DataTable userDataTable = userDAO.GetUserDataTable(SP_SELECT, sqlParameters, TABLE_NAME);

			if (systemDataTable != null)
			{
				// Without a BRANDID column nothing is saved.
				if (systemDataTable.Columns.Contains(FIELD_BRANDID))
				{
					DataRow[] systemDataRow = systemDataTable.Select(FIELD_BRANDID + " = " + id);
					if (systemDataRow.Length > 0)
					{
						userDataTable = SaveData(userDataTable, systemDataRow[0]);
					}
				}
			}


			// Clean up
			userDAO = null;
			userDataTable = null;

			return systemDataTable;
		}

		/// <summary>
		/// Same flow as the ID overload, but the user copy is fetched by name and the system row is
		/// matched on BRANDNAME.
		/// </summary>
		public DataTable Save(DataTable systemDataTable, string name)
		{
			easyThreadsSystemUserDAO_Handler userDAO = new easyThreadsSystemUserDAO_Handler();

			CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
			OleDbParameter[] sqlParameters = new OleDbParameter[1];
			OleDbParameter currentParameter = new OleDbParameter(BRANDNAME_PARAMETERNAME, name);

			sqlParameters[BRANDID_INDEX] = currentParameter;

			DataTable userDataTable = userDAO.GetUserDataTable(SP_SELECT_BYNAME, sqlParameters, TABLE_NAME);

			if (systemDataTable != null)
			{
				if (systemDataTable.Columns.Contains(FIELD_BRANDNAME))
				{
					// Single quotes are doubled for the filter expression: a name A'B yields
					// BRANDNAME = 'A''B'. A null name concatenates as empty, giving BRANDNAME =
					// ''.
					string escapedName = (name == null) ? name : name.Replace("'", "''");
					DataRow[] systemDataRow = systemDataTable.Select(FIELD_BRANDNAME + " = '" + escapedName + "'");
					if (systemDataRow.Length > 0)
					{
						userDataTable = SaveData(userDataTable, systemDataRow[0]);
					}
				}
			}


			// Clean up
			userDAO = null;
			userDataTable = null;
			commonFormatFunctions = null;

			return systemDataTable;
		}

		/// <summary>
		/// Dispatches one row by RowState: Added to Create, Modified to Update, Deleted to Delete.
		/// Unchanged and Detached rows pass through with the table returned as received.
		/// </summary>
		private DataTable SaveData(DataTable userDataTable, DataRow systemDataRow)
		{
			switch (systemDataRow.RowState)
			{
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

		#region DB Functions

		/// <summary>
		/// Creates the specified record in the User database.
		/// </summary>
		/// <param name="systemDataRow">The record</param>
		/// <returns>The user data table.</returns>
		private DataTable Create(DataTable userDataTable, DataRow systemDataRow)
		{
			// The change code text is the ADD member name of the handler's ChangeCode enum,
			// upper-cased.
			string currentChangeCodeText = Enum.GetName(typeof(easyThreadsSystemUserDAO_Handler.ChangeCode), easyThreadsSystemUserDAO_Handler.ChangeCode.ADD).ToString().ToUpper();

			userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);

			return userDataTable;
		}

		/// <summary>
		/// Inserts the row unless the ID already exists on the user side, in which case it hands
		/// off to Update with the same change code. Update calls back here for missing IDs, and
		/// each side re-checks Exists before going on.
		/// </summary>
		private DataTable Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
		{
			// BRANDID is parsed from its string form, so DBNull or non-numeric text throws
			// FormatException.
			int id = Convert.ToInt32(systemDataRow[FIELD_BRANDID].ToString());
			easyThreadsSystemUserDAO_Handler userDatabaseFunctions = new easyThreadsSystemUserDAO_Handler();
			CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

			// Exists queries the database each time, so every create costs an extra round trip
			// before the insert.
			bool exists = Exists(id);
			if (exists)
			{
				userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
			}
			else
			{
				// Eleven slots are filled in *_INDEX order. String columns pass through
				// FormatStringForSave, the type, weight and spool IDs are converted to int, and
				// the key, manufacturer and flags are passed as stored in the row.
				OleDbParameter[] sqlParameters = new OleDbParameter[11];
				OleDbParameter currentParameter;

				currentParameter = new OleDbParameter(BRANDID_PARAMETERNAME, systemDataRow[FIELD_BRANDID]);
				sqlParameters[BRANDID_INDEX] = currentParameter;
				currentParameter = new OleDbParameter(BRANDMANUFACTURERID_PARAMETERNAME, systemDataRow[FIELD_BRANDMANUFACTURERID]);
				sqlParameters[BRANDMANUFACTURERID_INDEX] = currentParameter;
				currentParameter = new OleDbParameter(BRANDNAME_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_BRANDNAME].ToString()));
				sqlParameters[BRANDNAME_INDEX] = currentParameter;
				currentParameter = new OleDbParameter(BRANDDISPLAYNAME_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_BRANDDISPLAYNAME].ToString()));
				sqlParameters[BRANDDISPLAYNAME_INDEX] = currentParameter;
				currentParameter = new OleDbParameter(BRANDFILENAME_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_BRANDFILENAME].ToString()));
				sqlParameters[BRANDFILENAME_INDEX] = currentParameter;
				currentParameter = new OleDbParameter(BRANDTYPEID_PARAMETERNAME, Convert.ToInt32(systemDataRow[FIELD_BRANDTYPEID].ToString()));
				sqlParameters[BRANDTYPEID_INDEX] = currentParameter;
				currentParameter = new OleDbParameter(BRANDWEIGHTID_PARAMETERNAME, Convert.ToInt32(systemDataRow[FIELD_BRANDWEIGHTID].ToString()));
				sqlParameters[BRANDWEIGHTID_INDEX] = currentParameter;
				currentParameter = new OleDbParameter(BRANDSPOOLID_PARAMETERNAME, Convert.ToInt32(systemDataRow[FIELD_BRANDSPOOLID].ToString()));
				sqlParameters[BRANDSPOOLID_INDEX] = currentParameter;
				currentParameter = new OleDbParameter(BRANDDESCRIPTION_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_BRANDDESCRIPTION].ToString()));
				sqlParameters[BRANDDESCRIPTION_INDEX] = currentParameter;
				currentParameter = new OleDbParameter(BRANDISINCLUDED_PARAMETERNAME, systemDataRow[FIELD_BRANDISINCLUDED]);
				sqlParameters[BRANDISINCLUDED_INDEX] = currentParameter;
				currentParameter = new OleDbParameter(BRANDISDELETED_PARAMETERNAME, systemDataRow[FIELD_BRANDISDELETED]);
				sqlParameters[BRANDISDELETED_INDEX] = currentParameter;

				// The insert runs against the handler's user connection string.
				bool successState = userDatabaseFunctions.ExecuteSproc(SP_INSERT, sqlParameters, userDatabaseFunctions.UserConnectionString);
			}

			// clean up
			userDatabaseFunctions = null;
			commonFormatFunctions = null;

			return userDataTable;
		}

		/// <summary>
		/// Updates the specified record in the User database.
		/// </summary>
		/// <param name="systemDataRow">The record</param>
		/// <returns>The user data table.</returns>
		private DataTable Update(DataTable userDataTable, DataRow systemDataRow)
		{
			// Uses the CHANGE member of the same enum, upper-cased.
			string currentChangeCodeText = Enum.GetName(typeof(easyThreadsSystemUserDAO_Handler.ChangeCode), easyThreadsSystemUserDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();

			userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);

			return userDataTable;
		}

		/// <summary>
		/// Updates the specified record in the User database.
		/// </summary>
		/// <param name="systemDataRow">The record</param>
		/// <returns>The user data table.</returns>
		private DataTable Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
		{
			// Order matters here: a missing ID is first inserted through Create, and then the
			// deleted flag decides whether the row is removed or compared and updated.
			int id = Convert.ToInt32(systemDataRow[FIELD_BRANDID].ToString());
			easyThreadsSystemUserDAO_Handler userDatabaseFunctions = new easyThreadsSystemUserDAO_Handler();
			CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

			bool exists = Exists(id);
			if (!exists)
			{
				userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
			}

			// A row whose BRANDISDELETED is true goes to Delete even when its RowState is
			// Modified.
			bool isDeleted = Convert.ToBoolean(systemDataRow[FIELD_BRANDISDELETED]);
			if (isDeleted)
			{
				userDataTable = Delete(userDataTable, systemDataRow);
			}
			else
			{
				// The comparison uses the user table passed in by the caller, not a fresh query.
				// When that table lacks the ID, the row counts as changed and the update always
				// runs.
				DataRow userDataRow = Find(userDataTable, id);
				bool rowChanged = false;
				if (userDataRow != null) { rowChanged = IsChanged(userDataRow, systemDataRow); }
				else { rowChanged = true; }
				// Rows that match their user copy skip the stored procedure entirely.
				if (rowChanged)
				{
					// Builds an 11-slot array from the same columns as the insert, but the type,
					// weight and spool IDs are passed as stored rather than converted to int.
					OleDbParameter[] sqlParameters = new OleDbParameter[11];
					OleDbParameter currentParameter;

					currentParameter = new OleDbParameter(BRANDID_PARAMETERNAME, systemDataRow[FIELD_BRANDID]);
					sqlParameters[BRANDISDELETED_INDEX] = currentParameter;
					currentParameter = new OleDbParameter(BRANDMANUFACTURERID_PARAMETERNAME, systemDataRow[FIELD_BRANDMANUFACTURERID]);
					sqlParameters[BRANDID_INDEX] = currentParameter;
					currentParameter = new OleDbParameter(BRANDNAME_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_BRANDNAME].ToString()));
					sqlParameters[BRANDMANUFACTURERID_INDEX] = currentParameter;
					currentParameter = new OleDbParameter(BRANDFILENAME_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_BRANDFILENAME].ToString()));
					sqlParameters[BRANDNAME_INDEX] = currentParameter;
					currentParameter = new OleDbParameter(BRANDDISPLAYNAME_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_BRANDDISPLAYNAME].ToString()));
					sqlParameters[BRANDFILENAME_INDEX] = currentParameter;
					currentParameter = new OleDbParameter(BRANDTYPEID_PARAMETERNAME, systemDataRow[FIELD_BRANDTYPEID]);
					sqlParameters[BRANDDISPLAYNAME_INDEX] = currentParameter;
					currentParameter = new OleDbParameter(BRANDWEIGHTID_PARAMETERNAME, systemDataRow[FIELD_BRANDWEIGHTID]);
					sqlParameters[BRANDTYPEID_INDEX] = currentParameter;
					currentParameter = new OleDbParameter(BRANDSPOOLID_PARAMETERNAME, systemDataRow[FIELD_BRANDSPOOLID]);
					sqlParameters[BRANDWEIGHTID_INDEX] = currentParameter;
					currentParameter = new OleDbParameter(BRANDDESCRIPTION_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(systemDataRow[FIELD_BRANDDESCRIPTION].ToString()));
					sqlParameters[BRANDSPOOLID_INDEX] = currentParameter;
					currentParameter = new OleDbParameter(BRANDISINCLUDED_PARAMETERNAME, systemDataRow[FIELD_BRANDISINCLUDED]);
					sqlParameters[BRANDDESCRIPTION_INDEX] = currentParameter;
					currentParameter = new OleDbParameter(BRANDISDELETED_PARAMETERNAME, systemDataRow[FIELD_BRANDISDELETED]);
					sqlParameters[BRANDISINCLUDED_INDEX] = currentParameter;

					bool successState = userDatabaseFunctions.ExecuteSproc(SP_UPDATE, sqlParameters, userDatabaseFunctions.UserConnectionString);
				}
			}

			// clean up
			userDatabaseFunctions = null;
			commonFormatFunctions = null;

			return userDataTable;
		}

		/// <summary>
		/// Deletes the specified record in the User database.
		/// </summary>
		/// <param name="systemDataRow">The record</param>
		/// <returns>The user data table.</returns>
		private DataTable Delete(DataTable userDataTable, DataRow systemDataRow)
		{
			easyThreadsSystemUserDAO_Handler userDatabaseFunctions = new easyThreadsSystemUserDAO_Handler();
			string currentChangeCodeText = Enum.GetName(typeof(easyThreadsSystemUserDAO_Handler.ChangeCode), easyThreadsSystemUserDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();
			int id = 0;

			// Rows already in Deleted state are skipped, since their current values cannot be
			// read; such rows make no database call and the table is returned as received.
			if (systemDataRow.RowState != DataRowState.Deleted)
			{
				id = Convert.ToInt32(systemDataRow[FIELD_BRANDID].ToString());
				// Setting the flag first means that a record missing on the user side is inserted
				// below already marked deleted, under the DELETE change code.
				systemDataRow[FIELD_BRANDISDELETED] = true;

				// Check to see if it exists and if not, add it with the change code
				bool exists = Exists(id);
				if (!exists)
				{
					userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
				}

				// The delete procedure receives only the brand ID.
				OleDbParameter[] sqlParameters = new OleDbParameter[1];
				OleDbParameter currentParameter = new OleDbParameter(BRANDID_PARAMETERNAME, systemDataRow[FIELD_BRANDID]);

				sqlParameters[BRANDID_INDEX] = currentParameter;

				bool successState = userDatabaseFunctions.ExecuteSproc(SP_DELETE, sqlParameters, userDatabaseFunctions.UserConnectionString);
			}

			// Clean up
			userDatabaseFunctions = null;

			return userDataTable;
		}
		#endregion

		#region helper functions
		/// <summary>
		/// Finds the record with the current ID
		/// </summary>
		/// <param name="id">The ID of the current record</param>
		/// <returns>The array of DataRows that match the ID (should only be one)</returns>
		public DataRow[] Find(int id)
		{
			easyThreadsSystemUserDAO_Handler userDatabaseFunctions = new easyThreadsSystemUserDAO_Handler();
			OleDbParameter[] sqlParameters = new OleDbParameter[1];
			OleDbParameter currentParameter = new OleDbParameter(BRANDID_PARAMETERNAME, id);

			sqlParameters[BRANDID_INDEX] = currentParameter;

			// Queries SP_SELECT for the ID, then filters the result again in memory so only rows
			// whose BRANDID equals id come back; an empty array means none.
			DataTable userDataTable = userDatabaseFunctions.GetUserDataTable(SP_SELECT, sqlParameters, TABLE_NAME);

			DataRow[] userData = userDataTable.Select(FIELD_BRANDID + " = " + id);

			// Cleanup
			userDatabaseFunctions = null;
			userDataTable = null;

			return userData;
		}

		public DataRow Find(DataTable userDataTable, int id)
		{
			DataRow userDataRow = null;
			// Searches a table already in memory and returns the first row with the given BRANDID,
			// or null when none matches; no database call is made.
			DataRow[] currentDataRow = userDataTable.Select(FIELD_BRANDID + " = " + id);

			if (currentDataRow != null)
			{
				if (currentDataRow.Length > 0)
				{
					userDataRow = currentDataRow[0];
				}
			}

			return userDataRow;
		}

		/// <summary>
		/// Checks if the ID is already in the User database
		/// </summary>
		/// <returns>Whether or not the ID exists</returns>
		public bool Exists(int id)
		{
			bool exists = false;

			// Delegates to Find(int), so each call is a database query; the result is true when at
			// least one row comes back.
			DataRow[] userRows = Find(id);

			if (userRows.Length > 0)
			{
				exists = true;
			}

			return exists;
		}

		/// <summary>
		/// Checks if the User's data has been changed
		/// </summary>
		/// <param name="userDataRow">The User's current data</param>
		/// <param name="systemDataRow">The current display data</param>
		/// <returns>Whether or not something has been changed</returns>
		public bool IsChanged(DataRow userDataRow, DataRow systemDataRow)
		{
			bool changed = false;

			// If either row is null the answer is false.
			if (userDataRow != null && systemDataRow != null)
			{
				// Fields are compared by their string form, so an int 5 and a string "5" count as
				// equal, and DBNull equals an empty string. Both rows must carry a ChangeCode
				// column, or the indexer throws.
				if ((userDataRow[FIELD_BRANDID].ToString() != systemDataRow[FIELD_BRANDID].ToString()) ||
					(userDataRow[FIELD_BRANDMANUFACTURERID].ToString() != systemDataRow[FIELD_BRANDMANUFACTURERID].ToString()) ||
					(userDataRow[FIELD_BRANDNAME].ToString() != systemDataRow[FIELD_BRANDNAME].ToString()) ||
					(userDataRow[FIELD_BRANDFILENAME].ToString() != systemDataRow[FIELD_BRANDFILENAME].ToString()) ||
					(userDataRow[FIELD_BRANDDISPLAYNAME].ToString() != systemDataRow[FIELD_BRANDDISPLAYNAME].ToString()) ||
					(userDataRow[FIELD_BRANDTYPEID].ToString() != systemDataRow[FIELD_BRANDTYPEID].ToString()) ||
					(userDataRow[FIELD_BRANDWEIGHTID].ToString() != systemDataRow[FIELD_BRANDWEIGHTID].ToString()) ||
					(userDataRow[FIELD_BRANDSPOOLID].ToString() != systemDataRow[FIELD_BRANDSPOOLID].ToString()) ||
					(userDataRow[FIELD_BRANDDESCRIPTION].ToString() != systemDataRow[FIELD_BRANDDESCRIPTION].ToString()) ||
					(userDataRow[FIELD_BRANDISINCLUDED].ToString() != systemDataRow[FIELD_BRANDISINCLUDED].ToString()) ||
					(userDataRow[FIELD_BRANDISDELETED].ToString() != systemDataRow[FIELD_BRANDISDELETED].ToString()) ||
					(userDataRow[FIELD_CHANGECODE].ToString() != systemDataRow[FIELD_CHANGECODE].ToString()))
				{
					changed = true;
				}
			}

			return changed;
		}
		#endregion

		#region ID helper functions
		/// <summary>
		/// Gets the next available ID from the User's database
		/// </summary>
		/// <returns>The next available ID</returns>
		public int GetNextID()
		{
			easyThreadsSystemUserDAO_Handler userDatabaseFunctions = new easyThreadsSystemUserDAO_Handler();

			// The current nextID goes to the handler along with the max-ID procedure and the key
			// column, and the result replaces it.
			nextID = userDatabaseFunctions.GetNextID(nextID, SP_SELECT_MAXID, TABLE_NAME, FIELD_BRANDID);

			// Clean up
			userDatabaseFunctions = null;

			return nextID;
		}

		/// <summary>
		/// Gets the next available ID from the System's database if it is larger than the User's.
		/// </summary>
		/// <param name="nextid">The System's next available ID</param>
		/// <returns>The next available ID</returns>
		public int GetNextID(int nextid)
		{
			// Seeds the field with the caller's value before the handler call, so the handler sees
			// that seed instead of the value left by an earlier call.
			nextID = nextid;
			nextID = this.GetNextID();
			return nextID;
		}
		#endregion
		#endregion
	}
}
