/*
 * Keeps the user database's wish-list sewing-pattern entries in step with a DataTable of the same
 * rows, by calling stored procedures through easySewingPatternsSystemUserDAO_Handler. The Load
 * methods read user rows and either merge them into a caller's table through the handler or, for
 * the list lookups, return them and keep them in currentDataTable. Save walks the caller's changed
 * rows, and SaveData sends each one by its RowState to Create, Update or Delete. Create and Update
 * each call Exists first and hand over to the other when the entry is, or is not, already stored.
 * Each method that needs a handler makes a new one, so no handler is shared between calls; the
 * only instance state is currentDataTable and the nextID cache.
 */
using System;
using System.Data;
using System.Data.OleDb;

using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;
using QuanoLix.easySuite.Controllers.IOFunctions;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO
{
	public class UserMyWishListSewingPatterns
	{
		
		/// <summary>
		/// Set only by LoadByMyWishListList and LoadByMyWishListLists, to the table they return,
		/// with its changes accepted so every row starts Unchanged.
		/// </summary>
		public DataTable currentDataTable;
		
		/// <summary>
		/// Name given to every table read through the handler, and to the tables the list lookups
		/// return.
		/// </summary>
		public readonly String TABLE_NAME = "MYWISHLISTSEWINGPATTERN";
		public readonly String PLURAL_TABLE_NAME = "MYWISHLISTSEWINGPATTERNS";
		
		public readonly String MYWISHLISTSEWINGPATTERN_TABLE_NAME = "MYWISHLISTSEWINGPATTERN";
		public readonly String MYWISHLISTLIST_TABLE_NAME = "MYWISHLISTLIST";
		
		/// <summary>
		/// Column names in the rows this class reads and writes; IsChanged compares the ID,
		/// pattern, amount, size, rating, description, last-updated and is-deleted columns plus
		/// ChangeCode.
		/// </summary>
		public readonly String FIELD_MYWISHLISTSEWINGPATTERNID = "MYWISHLISTSEWINGPATTERNID";
		public readonly String FIELD_MYWISHLISTSEWINGPATTERNSEWINGPATTERNID = "MYWISHLISTSEWINGPATTERNSEWINGPATTERNID";
		public readonly String FIELD_MYWISHLISTSEWINGPATTERNAMOUNT = "MYWISHLISTSEWINGPATTERNAMOUNT";
		public readonly String FIELD_MYWISHLISTSEWINGPATTERNSIZEID = "MYWISHLISTSEWINGPATTERNSIZEID";
		public readonly String FIELD_MYWISHLISTSEWINGPATTERNRATINGID = "MYWISHLISTSEWINGPATTERNRATINGID";
		public readonly String FIELD_MYWISHLISTSEWINGPATTERNDESCRIPTION = "MYWISHLISTSEWINGPATTERNDESCRIPTION";
		public readonly String FIELD_MYWISHLISTSEWINGPATTERNMYWISHLISTLISTID = "MYWISHLISTSEWINGPATTERNMYWISHLISTLISTID";
		public readonly String FIELD_MYWISHLISTSEWINGPATTERNLASTUPDATED = "MYWISHLISTSEWINGPATTERNLASTUPDATED";
		public readonly String FIELD_MYWISHLISTSEWINGPATTERNISDELETED = "MYWISHLISTSEWINGPATTERNISDELETED";
		public readonly String FIELD_CHANGECODE = "ChangeCode";
		
		public readonly String FIELD_SEWINGPATTERNID = "SEWINGPATTERNID";
		public readonly String FIELD_SEWINGPATTERNNAME = "SEWINGPATTERNNAME";
		public readonly String FIELD_SEWINGPATTERNSIZEID = "SEWINGPATTERNSIZEID";
		public readonly String FIELD_SEWINGPATTERNSIZENAME = "SEWINGPATTERNSIZENAME";
		public readonly String FIELD_RATINGID = "RATINGID";
		public readonly String FIELD_RATINGNAME = "RATINGNAME";
		public readonly String FIELD_MYWISHLISTLISTID = "MYWISHLISTLISTID";
		public readonly String FIELD_MYWISHLISTLISTNAME = "MYWISHLISTLISTNAME";
		
		/// <summary>
		/// Procedure names passed to the handler: SP_SELECT and SP_DELETE take one entry ID, the
		/// BYMYWISHLISTLIST pair one list ID, BYMYWISHLISTLISTS a string of list IDs, SP_SELECT_TOP
		/// a row count, and SP_SELECT_ALL nothing.
		/// </summary>
		public readonly String SP_SELECT = "MYWISHLISTSEWINGPATTERN_SELECT";
		public readonly String SP_SELECT_ALL = "MYWISHLISTSEWINGPATTERN_SELECT_ALL";
		public readonly String SP_SELECT_TOP = "MYWISHLISTSEWINGPATTERN_SELECT_TOP";
		public readonly String SP_SELECT_BYMYWISHLISTLIST = "MYWISHLISTSEWINGPATTERN_SELECT_BYMYWISHLISTLIST";
		public readonly String SP_SELECT_BYMYWISHLISTLISTS = "MYWISHLISTSEWINGPATTERN_SELECT_BYMYWISHLISTLISTS";
		public readonly String SP_SELECT_MAXID = "MYWISHLISTSEWINGPATTERN_SELECT_MAXID";
		public readonly String SP_INSERT = "MYWISHLISTSEWINGPATTERN_INSERT";
		public readonly String SP_UPDATE = "MYWISHLISTSEWINGPATTERN_UPDATE";
		public readonly String SP_DELETE = "MYWISHLISTSEWINGPATTERN_DELETE";
		public readonly String SP_DELETE_BYMYWISHLISTLIST = "MYWISHLISTSEWINGPATTERN_DELETE_BYMYWISHLISTLIST";
		
		/// <summary>
		/// Slots in the parameter arrays. Create uses them as listed, Update shifts every value one
		/// slot down, and each one-parameter call puts its value in slot 0 through the ID index.
		/// </summary>
		public readonly Int32 MYWISHLISTSEWINGPATTERNID_INDEX = 0;
		public readonly Int32 MYWISHLISTSEWINGPATTERNSEWINGPATTERNID_INDEX = 1;
		public readonly Int32 MYWISHLISTSEWINGPATTERNAMOUNT_INDEX = 2;
		public readonly Int32 MYWISHLISTSEWINGPATTERNSIZEID_INDEX = 3;
		public readonly Int32 MYWISHLISTSEWINGPATTERNRATINGID_INDEX = 4;
		public readonly Int32 MYWISHLISTSEWINGPATTERNMYWISHLISTLISTID_INDEX = 5;
		public readonly Int32 MYWISHLISTSEWINGPATTERNDESCRIPTION_INDEX = 6;
		public readonly Int32 MYWISHLISTSEWINGPATTERNLASTUPDATED_INDEX = 7;
		public readonly Int32 MYWISHLISTSEWINGPATTERNISDELETED_INDEX = 8;
		public readonly Int32 MYWISHLISTSEWINGPATTERNCHANGECODE_INDEX = 9;
		
		/// <summary>
		/// Names on the OleDbParameter objects; the slot each value lands in is set by the index
		/// constants above, not by these names.
		/// </summary>
		public readonly String MYWISHLISTSEWINGPATTERNID_PARAMETERNAME = "@MyWishListSewingPatternID";
		public readonly String MYWISHLISTSEWINGPATTERNSEWINGPATTERNID_PARAMETERNAME = "@MyWishListSewingPatternSewingPatternID";
		public readonly String MYWISHLISTSEWINGPATTERNAMOUNT_PARAMETERNAME = "@MyWishListSewingPatternAmount";
		public readonly String MYWISHLISTSEWINGPATTERNSIZEID_PARAMETERNAME = "@MyWishListSewingPatternSewingSizeID";
		public readonly String MYWISHLISTSEWINGPATTERNRATINGID_PARAMETERNAME = "@MyWishListSewingPatternRatingID";
		public readonly String MYWISHLISTSEWINGPATTERNDESCRIPTION_PARAMETERNAME = "@MyWishListSewingPatternDescription";
		public readonly String MYWISHLISTSEWINGPATTERNMYWISHLISTLISTID_PARAMETERNAME = "@MyWishListSewingPatternMyWishListListID";
		public readonly String MYWISHLISTSEWINGPATTERNMYWISHLISTLISTIDS_PARAMETERNAME = "@MyWishListSewingPatternMyWishListListIDS";
		public readonly String MYWISHLISTSEWINGPATTERNLASTUPDATED_PARAMETERNAME = "@MyWishListSewingPatternLastUpdated";
		public readonly String MYWISHLISTSEWINGPATTERNISDELETED_PARAMETERNAME = "@MyWishListSewingPatternIsDeleted";
		public readonly String MYWISHLISTSEWINGPATTERNCHANGECODE_PARAMETERNAME = "@MyWishListSewingPatternChangeCode";
		
		public readonly String CATEGORYITEMID_PARAMETERNAME = "@CategoryItemID";
		public readonly String NUMBEROFROWS_PARAMETERNAME = "@NumberOfRows";
		
		
		/// <summary>
		/// Last ID this instance got from GetNextID, starting at 0, and passed back to the handler
		/// on the next call.
		/// </summary>
		private Int32 nextID = 0;

		public UserMyWishListSewingPatterns()
		{ }

		/// <summary>
		/// Reads every user row and merges them into systemDataTable through the handler, keyed on
		/// the entry ID with the is-deleted column passed along. A table without the ID column
		/// comes back unmerged, though the read has still run.
		/// </summary>
		public DataTable Load(DataTable systemDataTable)
		{
			easySewingPatternsSystemUserDAO_Handler dbHandler = new easySewingPatternsSystemUserDAO_Handler();
			DataTable userDataTable = dbHandler.GetUserDataTable(this.SP_SELECT_ALL, null, this.TABLE_NAME);
			if (systemDataTable.Columns.Contains(this.FIELD_MYWISHLISTSEWINGPATTERNID))
			{
				systemDataTable = dbHandler.LoadUserData(systemDataTable, userDataTable, this.FIELD_MYWISHLISTSEWINGPATTERNID, this.FIELD_MYWISHLISTSEWINGPATTERNISDELETED);
			}
			dbHandler = null;
			userDataTable = null;
			return systemDataTable;
		}
		/// <summary>
		/// Same merge for one entry read with SP_SELECT. Unlike the overload above, the table goes
		/// to the handler without a check that it has the ID column.
		/// </summary>
		public DataTable Load(DataTable systemDataTable, Int32 id)
		{
			easySewingPatternsSystemUserDAO_Handler dbHandler = new easySewingPatternsSystemUserDAO_Handler();
			OleDbParameter[] parameter = new OleDbParameter[1];
			OleDbParameter parameterItem = new OleDbParameter(this.MYWISHLISTSEWINGPATTERNID_PARAMETERNAME, id);
			parameter[MYWISHLISTSEWINGPATTERNID_INDEX] = parameterItem;
			DataTable userDataTable = dbHandler.GetUserDataTable(this.SP_SELECT, parameter, this.TABLE_NAME);
			systemDataTable = dbHandler.LoadUserData(systemDataTable, userDataTable, this.FIELD_MYWISHLISTSEWINGPATTERNID, this.FIELD_MYWISHLISTSEWINGPATTERNISDELETED, id);
			dbHandler = null;
			userDataTable = null;
			return systemDataTable;
		}
		/// <summary>
		/// Reads the rows SP_SELECT_TOP returns for numberOfRows and merges them the same way; the
		/// count goes into slot 0 through the ID index, which is 0.
		/// </summary>
		public DataTable LoadTop(DataTable systemDataTable, Int32 numberOfRows)
		{
			easySewingPatternsSystemUserDAO_Handler dbHandler = new easySewingPatternsSystemUserDAO_Handler();
			OleDbParameter[] parameter = new OleDbParameter[1];
			OleDbParameter parameterItem = new OleDbParameter(this.NUMBEROFROWS_PARAMETERNAME, numberOfRows);
			parameter[MYWISHLISTSEWINGPATTERNID_INDEX] = parameterItem;
			DataTable userDataTable = dbHandler.GetUserDataTable(this.SP_SELECT_TOP, parameter, this.TABLE_NAME);
			systemDataTable = dbHandler.LoadUserData(systemDataTable, userDataTable, this.FIELD_MYWISHLISTSEWINGPATTERNID, this.FIELD_MYWISHLISTSEWINGPATTERNISDELETED);
			dbHandler = null;
			userDataTable = null;
			return systemDataTable;
		}
		/// <summary>
		/// Returns one list's user rows as a table instead of merging them. A table from the
		/// handler is renamed, kept as currentDataTable and accepted; a null is returned as is and
		/// leaves currentDataTable unchanged.
		/// </summary>
		public DataTable LoadByMyWishListList(int wishListListID)
		{
			easySewingPatternsSystemUserDAO_Handler dbHandler = new easySewingPatternsSystemUserDAO_Handler();
			OleDbParameter[] parameter = new OleDbParameter[1];
			OleDbParameter parameterItem = new OleDbParameter(this.MYWISHLISTSEWINGPATTERNMYWISHLISTLISTID_PARAMETERNAME, wishListListID);
			parameter[MYWISHLISTSEWINGPATTERNID_INDEX] = parameterItem;
			DataTable userDataTable = dbHandler.GetUserDataTable(this.SP_SELECT_BYMYWISHLISTLIST, parameter, this.TABLE_NAME);
			if (userDataTable != null)
			{
				userDataTable.TableName = this.TABLE_NAME;
				currentDataTable = userDataTable;
				currentDataTable.AcceptChanges();
			}
			dbHandler = null;
			return userDataTable;
		}

		/// <summary>
		/// Same as above, with all the list IDs passed in one string parameter to
		/// SP_SELECT_BYMYWISHLISTLISTS.
		/// </summary>
		public DataTable LoadByMyWishListLists(string wishListListIDs)
		{
			easySewingPatternsSystemUserDAO_Handler dbHandler = new easySewingPatternsSystemUserDAO_Handler();
			OleDbParameter[] parameter = new OleDbParameter[1];
			OleDbParameter parameterItem = new OleDbParameter(this.MYWISHLISTSEWINGPATTERNMYWISHLISTLISTIDS_PARAMETERNAME, wishListListIDs);
			parameter[MYWISHLISTSEWINGPATTERNID_INDEX] = parameterItem;
			DataTable userDataTable = dbHandler.GetUserDataTable(this.SP_SELECT_BYMYWISHLISTLISTS, parameter, this.TABLE_NAME);
			if (userDataTable != null)
			{
				userDataTable.TableName = this.TABLE_NAME;
				currentDataTable = userDataTable;
				currentDataTable.AcceptChanges();
			}
			dbHandler = null;
			return userDataTable;
		}

		public bool Save(DataTable systemDataTable)
		{
			bool result = false;
			easySewingPatternsSystemUserDAO_Handler dbHandler = new easySewingPatternsSystemUserDAO_Handler();
			// One snapshot of all user rows, read before the loop; Update compares each row
			// against it, so rows written during this loop are not in it.
			DataTable userDataTable = dbHandler.GetUserDataTable(this.SP_SELECT_ALL, null, this.TABLE_NAME);
			if (systemDataTable != null)
			{
				if (systemDataTable.Rows.Count > 0)
				{
					// A table with no row changed counts as saved (an import of entries the lists hold).
					result = true;
					// The rows are read into an array first, as accepting a Deleted row removes it
					// from the table.
					foreach (DataRow systemDataRow in systemDataTable.Select("", "", DataViewRowState.CurrentRows | DataViewRowState.Deleted))
					{
						// Unchanged rows are skipped. The first row that fails stops the loop, and
						// it and the rows after it keep their changes for a later Save; each row
						// saved is accepted, so it is not written twice.
						if (systemDataRow.RowState != DataRowState.Unchanged)
						{
							result = this.SaveData(userDataTable, systemDataRow);
							if (!result) break;
							systemDataRow.AcceptChanges();
						}
					}
				}
				else
				{
					// A table with no rows, like a null table below, has nothing to write and
					// counts as saved.
					result = true;
				}
			}
			else
			{
				result = true;
			}
			dbHandler = null;
			userDataTable = null;
			return result;
		}
		/// <summary>
		/// Saves only the first row whose ID equals id, checked against the user row read for that
		/// ID; for id 42 the filter is "MYWISHLISTSEWINGPATTERNID = 42". It returns false when the
		/// column is missing, no row matches or the row is unchanged. As the filter sees only
		/// current rows, a deleted entry is not found. The row is not accepted here, so its changes
		/// stay in the table.
		/// </summary>
		public bool Save(DataTable systemDataTable, Int32 id)
		{
			bool result = false;
			easySewingPatternsSystemUserDAO_Handler dbHandler = new easySewingPatternsSystemUserDAO_Handler();
			OleDbParameter[] parameter = new OleDbParameter[1];
			OleDbParameter parameterItem = new OleDbParameter(this.MYWISHLISTSEWINGPATTERNID_PARAMETERNAME, id);
			parameter[MYWISHLISTSEWINGPATTERNID_INDEX] = parameterItem;
			DataTable userDataTable = dbHandler.GetUserDataTable(this.SP_SELECT, parameter, this.TABLE_NAME);
			if (systemDataTable.Columns.Contains(this.FIELD_MYWISHLISTSEWINGPATTERNID))
			{
				DataRow[] systemDataRows = systemDataTable.Select(this.FIELD_MYWISHLISTSEWINGPATTERNID + " = " + id);
				if (systemDataRows != null)
				{
					if (systemDataRows.Length > 0)
					{
						if (systemDataRows[0].RowState != DataRowState.Unchanged)
						{
							result = this.SaveData(userDataTable, systemDataRows[0]);
						}
					}
				}
			}
			dbHandler = null;
			userDataTable = null;
			return result;
		}
		/// <summary>
		/// Unchanged and Detached rows match no case and give false; both Save methods pass only
		/// rows that are not Unchanged.
		/// </summary>
		private bool SaveData(DataTable userDataTable, DataRow systemDataRow)
		{
			bool result = false;
			switch (systemDataRow.RowState)
			{
			    case DataRowState.Added:
					result = this.Create(userDataTable, systemDataRow);
				    break;
				case DataRowState.Modified:
					result = this.Update(userDataTable, systemDataRow);
				    break;
			    case DataRowState.Deleted:
					result = this.Delete(userDataTable, systemDataRow);
				    break;
			}
			return result;
		}
		/// <summary>
		/// Uses the name of ChangeCode.ADD in upper case as the change code, so a hand-over to
		/// Update still carries it.
		/// </summary>
		private bool Create(DataTable userDataTable, DataRow systemDataRow)
		{
			bool result = false;
			String changeCodeText = System.Enum.GetName(typeof(easySewingPatternsSystemUserDAO_Handler.ChangeCode), easySewingPatternsSystemUserDAO_Handler.ChangeCode.ADD).ToString().ToUpper();
			result=this.Create(userDataTable, systemDataRow, changeCodeText);
			return result;
		}
		/// <summary>
		/// Inserts the row, or passes it to Update with the same change code when Exists finds the
		/// ID already stored. The insert fills seven slots in the order entry ID, pattern ID,
		/// amount, size ID, rating ID, list ID, description.
		/// </summary>
		private bool Create(DataTable userDataTable, DataRow systemDataRow, String currentChangeCodeText)
		{
			bool result = false;
			// An empty or non-numeric ID, DBNull included since it prints as an empty string,
			// throws a FormatException here before any database call.
			Int32 id = System.Convert.ToInt32(systemDataRow[this.FIELD_MYWISHLISTSEWINGPATTERNID].ToString());
			easySewingPatternsSystemUserDAO_Handler dbHandler = new easySewingPatternsSystemUserDAO_Handler();
			CommonFormatFunctions formats = new CommonFormatFunctions();
			bool myWishListSewingPatternExists = this.Exists(id);
			if (myWishListSewingPatternExists)
			{
				// Update runs its own Exists check again before it writes.
				result = this.Update(userDataTable, systemDataRow, currentChangeCodeText);
			}
			else
			{
				OleDbParameter[] parameter = new OleDbParameter[7];
				OleDbParameter parameterItem;
				// The ID goes in as the row's raw value, with its type inferred by OleDbParameter,
				// while each number below is parsed and typed explicitly.
				parameterItem = new OleDbParameter(this.MYWISHLISTSEWINGPATTERNID_PARAMETERNAME, systemDataRow[this.FIELD_MYWISHLISTSEWINGPATTERNID]);
				parameter[MYWISHLISTSEWINGPATTERNID_INDEX] = parameterItem;
				Int32 myWishListSewingPatternSewingPatternID = 0;
				// When isNumber rejects a column's text, that column is written as 0 instead of
				// failing the save; text "7" goes in as 7.
				if (dbHandler.isNumber(systemDataRow[this.FIELD_MYWISHLISTSEWINGPATTERNSEWINGPATTERNID].ToString()))
				{
					myWishListSewingPatternSewingPatternID = System.Convert.ToInt32(systemDataRow[this.FIELD_MYWISHLISTSEWINGPATTERNSEWINGPATTERNID].ToString());
				}
				parameterItem = new OleDbParameter(this.MYWISHLISTSEWINGPATTERNSEWINGPATTERNID_PARAMETERNAME, myWishListSewingPatternSewingPatternID);
				parameterItem.OleDbType = OleDbType.Integer;
				parameter[MYWISHLISTSEWINGPATTERNSEWINGPATTERNID_INDEX] = parameterItem;
				// The amount falls back to 0.00 and is sent as Decimal; text "12.5" goes in as
				// 12.5.
				decimal myWishListSewingPatternSewingPatternAmount = 0.00M;
				if (dbHandler.isNumber(systemDataRow[this.FIELD_MYWISHLISTSEWINGPATTERNAMOUNT].ToString()))
				{
					myWishListSewingPatternSewingPatternAmount = System.Convert.ToDecimal(systemDataRow[this.FIELD_MYWISHLISTSEWINGPATTERNAMOUNT].ToString());
				}
				parameterItem = new OleDbParameter(this.MYWISHLISTSEWINGPATTERNAMOUNT_PARAMETERNAME, myWishListSewingPatternSewingPatternAmount);
				parameterItem.OleDbType = OleDbType.Decimal;
				parameter[MYWISHLISTSEWINGPATTERNAMOUNT_INDEX] = parameterItem;
				Int32 myWishListSewingPatternSewingPatternSizeID = 0;
				if (dbHandler.isNumber(systemDataRow[this.FIELD_MYWISHLISTSEWINGPATTERNSIZEID].ToString()))
				{
					myWishListSewingPatternSewingPatternSizeID = System.Convert.ToInt32(systemDataRow[this.FIELD_MYWISHLISTSEWINGPATTERNSIZEID].ToString());
				}
				parameterItem = new OleDbParameter(this.MYWISHLISTSEWINGPATTERNSIZEID_PARAMETERNAME, myWishListSewingPatternSewingPatternSizeID);
				parameterItem.OleDbType = OleDbType.Integer;
				parameter[MYWISHLISTSEWINGPATTERNSIZEID_INDEX] = parameterItem;
				Int32 myWishListSewingPatternSewingPatternRatingID = 0;
				if (dbHandler.isNumber(systemDataRow[this.FIELD_MYWISHLISTSEWINGPATTERNRATINGID].ToString()))
				{
					myWishListSewingPatternSewingPatternRatingID = System.Convert.ToInt32(systemDataRow[this.FIELD_MYWISHLISTSEWINGPATTERNRATINGID].ToString());
				}
				parameterItem = new OleDbParameter(this.MYWISHLISTSEWINGPATTERNRATINGID_PARAMETERNAME, myWishListSewingPatternSewingPatternRatingID);
				parameterItem.OleDbType = OleDbType.Integer;
				parameter[MYWISHLISTSEWINGPATTERNRATINGID_INDEX] = parameterItem;
				Int32 myWishListSewingPatternWishListListID = 0;
				if (dbHandler.isNumber(systemDataRow[this.FIELD_MYWISHLISTSEWINGPATTERNMYWISHLISTLISTID].ToString()))
				{
					myWishListSewingPatternWishListListID = System.Convert.ToInt32(systemDataRow[this.FIELD_MYWISHLISTSEWINGPATTERNMYWISHLISTLISTID].ToString());
				}
				parameterItem = new OleDbParameter(this.MYWISHLISTSEWINGPATTERNMYWISHLISTLISTID_PARAMETERNAME, myWishListSewingPatternWishListListID);
				parameterItem.OleDbType = OleDbType.Integer;
				parameter[MYWISHLISTSEWINGPATTERNMYWISHLISTLISTID_INDEX] = parameterItem;
				// The description is passed through FormatStringForSave, and with no OleDbType set
				// its type is inferred from the value that comes back.
				parameterItem = new OleDbParameter(this.MYWISHLISTSEWINGPATTERNDESCRIPTION_PARAMETERNAME, formats.FormatStringForSave(systemDataRow[this.FIELD_MYWISHLISTSEWINGPATTERNDESCRIPTION].ToString()));
				parameter[MYWISHLISTSEWINGPATTERNDESCRIPTION_INDEX] = parameterItem;
				// The handler's result for the insert, run on the user connection string, is the
				// method's result.
				result = dbHandler.ExecuteSproc(this.SP_INSERT, parameter, dbHandler.UserConnectionString);
			}
			dbHandler = null;
			formats = null;
			return result;
		}
		/// <summary>
		/// Uses the name of ChangeCode.CHANGE in upper case, the same way Create uses ADD.
		/// </summary>
		private bool Update(DataTable userDataTable, DataRow systemDataRow)
		{
			bool result = false;
			String changeCodeText = System.Enum.GetName(typeof(easySewingPatternsSystemUserDAO_Handler.ChangeCode), easySewingPatternsSystemUserDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();
			result = this.Update(userDataTable, systemDataRow, changeCodeText);
			return result;
		}
		/// <summary>
		/// Writes the row when it differs from the stored copy. When Exists finds no stored entry,
		/// it goes to Create instead, which then inserts.
		/// </summary>
		private bool Update(DataTable userDataTable, DataRow systemDataRow, String currentChangeCodeText)
		{
			bool result = false;
			Int32 id = System.Convert.ToInt32(systemDataRow[this.FIELD_MYWISHLISTSEWINGPATTERNID].ToString());
			easySewingPatternsSystemUserDAO_Handler dbHandler = new easySewingPatternsSystemUserDAO_Handler();
			CommonFormatFunctions formats = new CommonFormatFunctions();
			CommonConvertFunctions converts = new CommonConvertFunctions();
			bool myWishListSewingPatternExists = this.Exists(id);
			if (!myWishListSewingPatternExists)
			{
				result = this.Create(userDataTable, systemDataRow, currentChangeCodeText);
			}
			else
			{
				// The row is looked up in the snapshot Save passed in; if the snapshot lacks it,
				// the row is treated as changed and written.
				DataRow userDataRow = Find(userDataTable, id);
				bool changedDataTable = false;
				if (userDataRow != null)
				{
					changedDataTable = this.IsChanged(userDataRow, systemDataRow);
				}
				else
				{
					changedDataTable = true;
				}
				// A row that matches its stored copy has nothing to write and counts as saved.
				result = !changedDataTable;
				if (changedDataTable)
				{
					// Eight slots, each value one place down from Create: pattern ID in slot 0,
					// then amount, size, rating, list ID and description, is-deleted in slot 6,
					// and the entry ID last in slot 7 under the last-updated index.
					OleDbParameter[] parameter = new OleDbParameter[8];
					OleDbParameter parameterItem;
					parameterItem = new OleDbParameter(this.MYWISHLISTSEWINGPATTERNID_PARAMETERNAME, systemDataRow[this.FIELD_MYWISHLISTSEWINGPATTERNID]);
					parameter[MYWISHLISTSEWINGPATTERNLASTUPDATED_INDEX] = parameterItem;
					Int32 myWishListSewingPatternSewingPatternID = 0;
					if (dbHandler.isNumber(systemDataRow[this.FIELD_MYWISHLISTSEWINGPATTERNSEWINGPATTERNID].ToString()))
					{
						myWishListSewingPatternSewingPatternID = System.Convert.ToInt32(systemDataRow[this.FIELD_MYWISHLISTSEWINGPATTERNSEWINGPATTERNID].ToString());
					}
					parameterItem = new OleDbParameter(this.MYWISHLISTSEWINGPATTERNSEWINGPATTERNID_PARAMETERNAME, myWishListSewingPatternSewingPatternID);
					parameterItem.OleDbType = OleDbType.Integer;
					parameter[MYWISHLISTSEWINGPATTERNID_INDEX] = parameterItem;
					decimal myWishListSewingPatternSewingPatternAmount = 0.00M;
					if (dbHandler.isNumber(systemDataRow[this.FIELD_MYWISHLISTSEWINGPATTERNAMOUNT].ToString()))
					{
						myWishListSewingPatternSewingPatternAmount = System.Convert.ToDecimal(systemDataRow[this.FIELD_MYWISHLISTSEWINGPATTERNAMOUNT].ToString());
					}
					parameterItem = new OleDbParameter(this.MYWISHLISTSEWINGPATTERNAMOUNT_PARAMETERNAME, myWishListSewingPatternSewingPatternAmount);
					parameterItem.OleDbType = OleDbType.Decimal;
					parameter[MYWISHLISTSEWINGPATTERNSEWINGPATTERNID_INDEX] = parameterItem;
					Int32 myWishListSewingPatternSewingPatternSizeID = 0;
					if (dbHandler.isNumber(systemDataRow[this.FIELD_MYWISHLISTSEWINGPATTERNSIZEID].ToString()))
					{
						myWishListSewingPatternSewingPatternSizeID = System.Convert.ToInt32(systemDataRow[this.FIELD_MYWISHLISTSEWINGPATTERNSIZEID].ToString());
					}
					parameterItem = new OleDbParameter(this.MYWISHLISTSEWINGPATTERNSIZEID_PARAMETERNAME, myWishListSewingPatternSewingPatternSizeID);
					parameterItem.OleDbType = OleDbType.Integer;
					parameter[MYWISHLISTSEWINGPATTERNAMOUNT_INDEX] = parameterItem;
					Int32 myWishListSewingPatternSewingPatternRatingID = 0;
					if (dbHandler.isNumber(systemDataRow[this.FIELD_MYWISHLISTSEWINGPATTERNRATINGID].ToString()))
					{
						myWishListSewingPatternSewingPatternRatingID = System.Convert.ToInt32(systemDataRow[this.FIELD_MYWISHLISTSEWINGPATTERNRATINGID].ToString());
					}
					parameterItem = new OleDbParameter(this.MYWISHLISTSEWINGPATTERNRATINGID_PARAMETERNAME, myWishListSewingPatternSewingPatternRatingID);
					parameterItem.OleDbType = OleDbType.Integer;
					parameter[MYWISHLISTSEWINGPATTERNSIZEID_INDEX] = parameterItem;
					Int32 myWishListSewingPatternWishListListID = 0;
					if (dbHandler.isNumber(systemDataRow[this.FIELD_MYWISHLISTSEWINGPATTERNMYWISHLISTLISTID].ToString()))
					{
						myWishListSewingPatternWishListListID = System.Convert.ToInt32(systemDataRow[this.FIELD_MYWISHLISTSEWINGPATTERNMYWISHLISTLISTID].ToString());
					}
					parameterItem = new OleDbParameter(this.MYWISHLISTSEWINGPATTERNMYWISHLISTLISTID_PARAMETERNAME, myWishListSewingPatternWishListListID);
					parameterItem.OleDbType = OleDbType.Integer;
					parameter[MYWISHLISTSEWINGPATTERNRATINGID_INDEX] = parameterItem;
					parameterItem = new OleDbParameter(this.MYWISHLISTSEWINGPATTERNDESCRIPTION_PARAMETERNAME, formats.FormatStringForSave(systemDataRow[this.FIELD_MYWISHLISTSEWINGPATTERNDESCRIPTION].ToString()));
					parameter[MYWISHLISTSEWINGPATTERNMYWISHLISTLISTID_INDEX] = parameterItem;
					// The is-deleted text is read as a boolean by ConvertStringToBoolean and
					// turned into an integer by the handler before it is sent.
					parameterItem = new OleDbParameter(this.MYWISHLISTSEWINGPATTERNISDELETED_PARAMETERNAME, dbHandler.ConvertBooleanToInt(converts.ConvertStringToBoolean(systemDataRow[this.FIELD_MYWISHLISTSEWINGPATTERNISDELETED].ToString())));
					parameter[MYWISHLISTSEWINGPATTERNDESCRIPTION_INDEX] = parameterItem;
					result = dbHandler.ExecuteSproc(this.SP_UPDATE, parameter, dbHandler.UserConnectionString);
				}
			}
			dbHandler = null;
			formats = null;
			converts = null;
			return result;
		}
		/// <summary>
		/// Marks the entry deleted and runs SP_DELETE for its ID; the value returned is that
		/// procedure's result, replacing any result of the create branch.
		/// </summary>
		private bool Delete(DataTable userDataTable, DataRow systemDataRow)
		{
			bool result = false;
			easySewingPatternsSystemUserDAO_Handler dbHandler = new easySewingPatternsSystemUserDAO_Handler();
			String changeCodeText = System.Enum.GetName(typeof(easySewingPatternsSystemUserDAO_Handler.ChangeCode), easySewingPatternsSystemUserDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();
			// A row in the Deleted state gives its values only as they were before the delete.
			Int32 id = System.Convert.ToInt32(systemDataRow[this.FIELD_MYWISHLISTSEWINGPATTERNID, DataRowVersion.Original].ToString());
			// The row is brought back and marked deleted before the existence check. If the entry
			// is not yet in the user database, the create branch therefore writes it with the flag
			// already set; the row is deleted again after, and the delete procedure runs either way.
			systemDataRow.RejectChanges();
			systemDataRow[this.FIELD_MYWISHLISTSEWINGPATTERNISDELETED] = true;
			bool myWishListSewingPatternExists = this.Exists(id);
			if (!myWishListSewingPatternExists)
			{
				result = this.Create(userDataTable, systemDataRow, changeCodeText);
			}
			// Deleting again puts the row back in the Deleted state, so the AcceptChanges in Save
			// then removes it from the table.
			systemDataRow.Delete();
			OleDbParameter[] parameter = new OleDbParameter[1];
			OleDbParameter parameterItem = new OleDbParameter(this.MYWISHLISTSEWINGPATTERNID_PARAMETERNAME, id);
			parameter[MYWISHLISTSEWINGPATTERNID_INDEX] = parameterItem;
			result = dbHandler.ExecuteSproc(this.SP_DELETE, parameter, dbHandler.UserConnectionString);
			return result;
		}
		/// <summary>
		/// Checks for the list's rows first with FindByMyWishListList, which reads the database;
		/// when none are found it returns true without calling the delete procedure.
		/// </summary>
		public bool DeleteByMyWishListList(int wishListListID)
		{
			bool result = false;
			easySewingPatternsSystemUserDAO_Handler dbHandler = new easySewingPatternsSystemUserDAO_Handler();
			DataRow[] userDataRows = this.FindByMyWishListList(wishListListID);
			if (userDataRows.Length == 0)
			{
				result = true;
			}
			else
			{
				OleDbParameter[] parameter = new OleDbParameter[1];
				OleDbParameter parameterItem = new OleDbParameter(this.MYWISHLISTSEWINGPATTERNMYWISHLISTLISTID_PARAMETERNAME, wishListListID);
				parameter[MYWISHLISTSEWINGPATTERNID_INDEX] = parameterItem;
				result = dbHandler.ExecuteSproc(this.SP_DELETE_BYMYWISHLISTLIST, parameter, dbHandler.UserConnectionString);
			}
			dbHandler = null;
			return result;
		}

		
		/// <summary>
		/// Reads the entry with SP_SELECT and filters the result again on the ID, so any other rows
		/// the procedure returns are dropped; an empty array means no stored entry.
		/// </summary>
		public DataRow[] Find(Int32 id)
		{
			easySewingPatternsSystemUserDAO_Handler dbHandler = new easySewingPatternsSystemUserDAO_Handler();
			OleDbParameter[] parameter = new OleDbParameter[1];
			OleDbParameter parameterItem = new OleDbParameter(this.MYWISHLISTSEWINGPATTERNID_PARAMETERNAME, id);
			parameter[MYWISHLISTSEWINGPATTERNID_INDEX] = parameterItem;
			DataTable userDataTable = dbHandler.GetUserDataTable(this.SP_SELECT, parameter, this.TABLE_NAME);
			DataRow[] myWishListSewingPatternDataRows = userDataTable.Select(this.FIELD_MYWISHLISTSEWINGPATTERNID + " = " + id);
			dbHandler = null;
			userDataTable = null;
			return myWishListSewingPatternDataRows;
		}
		/// <summary>
		/// Looks up a table already read, without going to the database; gives the first match, or
		/// null when none matches. Select with a filter alone sees only current rows, so deleted
		/// rows are not searched.
		/// </summary>
		public DataRow Find(DataTable userDataTable, Int32 id)
		{
			DataRow myWishListSewingPatternDataRow = null;
			DataRow[] myWishListSewingPatternDataRows = userDataTable.Select(this.FIELD_MYWISHLISTSEWINGPATTERNID + " = " + id);
			if (myWishListSewingPatternDataRows != null)
			{
				if (myWishListSewingPatternDataRows.Length > 0)
				{
					myWishListSewingPatternDataRow = myWishListSewingPatternDataRows[0];
				}
			}
			return myWishListSewingPatternDataRow;
		}
		/// <summary>
		/// Reads one list's rows with SP_SELECT_BYMYWISHLISTLIST and keeps only those whose list ID
		/// column equals the given ID.
		/// </summary>
		public DataRow[] FindByMyWishListList(int wishListlistid)
		{
			easySewingPatternsSystemUserDAO_Handler dbHandler = new easySewingPatternsSystemUserDAO_Handler();
			OleDbParameter[] parameter = new OleDbParameter[1];
			OleDbParameter parameterItem = new OleDbParameter(this.MYWISHLISTSEWINGPATTERNMYWISHLISTLISTID_PARAMETERNAME, wishListlistid);
			parameter[MYWISHLISTSEWINGPATTERNID_INDEX] = parameterItem;
			DataTable userDataTable = dbHandler.GetUserDataTable(this.SP_SELECT_BYMYWISHLISTLIST, parameter, this.TABLE_NAME);
			DataRow[] mywishlistSewingPatternDataRows = userDataTable.Select(this.FIELD_MYWISHLISTSEWINGPATTERNMYWISHLISTLISTID + " = " + wishListlistid);
			dbHandler = null;
			userDataTable = null;
			return mywishlistSewingPatternDataRows;
		}

		/// <summary>
		/// Costs one database read per call through Find; Create and Update both call it, so a row
		/// handed from one to the other reads the entry twice.
		/// </summary>
		public bool Exists(Int32 id)
		{
			bool result = false;
			DataRow[] userDataRows = this.Find(id);
			if (userDataRows.Length > 0)
			{
				result = true;
			}
			return result;
		}
		/// <summary>
		/// Compares the two rows column by column as text and gives true at the first difference,
		/// so rows with equal data but different last-updated values count as changed. The list ID
		/// is not compared. Either row null gives false, and both rows need every compared column,
		/// ChangeCode included.
		/// </summary>
		public bool IsChanged(DataRow userDataRow, DataRow systemDataRow)
		{
			bool result = false;
			if (userDataRow != null && systemDataRow != null)
			{
				if ((userDataRow[this.FIELD_MYWISHLISTSEWINGPATTERNID].ToString()         != systemDataRow[this.FIELD_MYWISHLISTSEWINGPATTERNID].ToString())
				 || (userDataRow[this.FIELD_MYWISHLISTSEWINGPATTERNSEWINGPATTERNID].ToString() != systemDataRow[this.FIELD_MYWISHLISTSEWINGPATTERNSEWINGPATTERNID].ToString())
				 || (userDataRow[this.FIELD_MYWISHLISTSEWINGPATTERNAMOUNT].ToString()       != systemDataRow[this.FIELD_MYWISHLISTSEWINGPATTERNAMOUNT].ToString()) 
				 || (userDataRow[this.FIELD_MYWISHLISTSEWINGPATTERNSIZEID].ToString()       != systemDataRow[this.FIELD_MYWISHLISTSEWINGPATTERNSIZEID].ToString())
				 || (userDataRow[this.FIELD_MYWISHLISTSEWINGPATTERNRATINGID].ToString()       != systemDataRow[this.FIELD_MYWISHLISTSEWINGPATTERNRATINGID].ToString())
				 || (userDataRow[this.FIELD_MYWISHLISTSEWINGPATTERNDESCRIPTION].ToString()  != systemDataRow[this.FIELD_MYWISHLISTSEWINGPATTERNDESCRIPTION].ToString()) 
				 || (userDataRow[this.FIELD_MYWISHLISTSEWINGPATTERNLASTUPDATED].ToString()  != systemDataRow[this.FIELD_MYWISHLISTSEWINGPATTERNLASTUPDATED].ToString())
				 || (userDataRow[this.FIELD_MYWISHLISTSEWINGPATTERNISDELETED].ToString()       != systemDataRow[this.FIELD_MYWISHLISTSEWINGPATTERNISDELETED].ToString())
				 || (userDataRow[this.FIELD_CHANGECODE].ToString()                          != systemDataRow[this.FIELD_CHANGECODE].ToString()))
				{
					result = true;
				}
			}
			return result;
		}
		
		/// <summary>
		/// Asks the handler for the next entry ID using the max-ID procedure, passing the value
		/// this instance last got (0 at first), and keeps what comes back in nextID.
		/// </summary>
		public Int32 GetNextID()
		{
			easySewingPatternsSystemUserDAO_Handler dbHandler = new easySewingPatternsSystemUserDAO_Handler();
			nextID = dbHandler.GetNextID(this.nextID, this.SP_SELECT_MAXID, this.TABLE_NAME, this.FIELD_MYWISHLISTSEWINGPATTERNID);
			dbHandler = null;
			return nextID;
		}
		/// <summary>
		/// Sets the cache to nextid before the lookup, so the handler gets that value instead of
		/// the previous result.
		/// </summary>
		public Int32 GetNextID(Int32 nextid)
		{
			this.nextID = nextid;
			this.nextID = this.GetNextID();
			return this.nextID;
		}
	}
}
