/*
 * Keeps a user-side BRAND table in step with an in-memory DataTable of brands. Load overloads
 * build a SELECT from getMainSelectScript, sometimes add a WHERE filter, and pass the fetched rows
 * with the system table to the handler's LoadUserData. Save overloads route each chosen system row
 * through SaveData, which picks Create, Update or Delete by its RowState. Those three call one
 * another after Exists re-queries the user store, and each write is one script run through
 * ExecuteScript. The saveFailed field is shared by the write methods and read by Save(DataTable)
 * to decide its result and whether to accept the system table's changes.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace QuanoLix.easySuite.UpdateDAO
{
	public class UserBrands
	{
	    public DataTable currentDataTable;
	    /// <summary>
	    /// Set to true by Create or Update when ExecuteScript reports failure. Only Save(DataTable)
	    /// clears it before its loop, so the single-row Save overloads neither reset it nor report
	    /// it.
	    /// </summary>
	    private bool saveFailed = false;
		/// <summary>
		/// These names are pasted verbatim into concatenated SQL, so each must match the user
		/// database's schema exactly, including the mixed-case ChangeCode column.
		/// </summary>
		public readonly string TABLE_NAME                       = "BRAND";
		public readonly string PLURAL_TABLE_NAME                = "BRANDS";
		public readonly string FIELD_BRANDID                    = "BRANDID";
		public readonly string FIELD_BRANDMANUFACTURERID        = "BRANDMANUFACTURERID";
		public readonly string FIELD_BRANDNAME                  = "BRANDNAME";
		public readonly string FIELD_BRANDDISPLAYNAME           = "BRANDDISPLAYNAME";
		public readonly string FIELD_BRANDTYPEID                = "BRANDTYPEID";
		public readonly string FIELD_BRANDWEIGHTID              = "BRANDWEIGHTID";
		public readonly string FIELD_BRANDSPOOLID               = "BRANDSPOOLID";
		public readonly string FIELD_BRANDDESCRIPTION           = "BRANDDESCRIPTION";
	    public readonly string FIELD_BRANDISINCLUDED            = "BRANDISINCLUDED";
        public readonly string FIELD_BRANDISDELETED             = "BRANDISDELETED";
		public readonly string FIELD_CHANGECODE                 = "ChangeCode";

	    public UserBrands()
	    {
	    }

		/// <summary>
		/// Fetches every BRAND row in the user store and hands both tables to LoadUserData with the
		/// key column and the deleted-flag column names. The caller gets whatever table
		/// LoadUserData returns.
		/// </summary>
		public DataTable Load(DataTable systemDataTable)
		{
			easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
			string selectScript = getMainSelectScript();
			DataTable userDataTable = handler.GetUserDataTable(selectScript, this.TABLE_NAME);
			systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, this.FIELD_BRANDID, this.FIELD_BRANDISDELETED);
			
			handler = null;
			userDataTable = null;
			return systemDataTable;
		}
		/// <summary>
		/// The id is appended as a plain integer, giving BRANDID = 12 for id 12. The same id is
		/// then passed on to LoadUserData.
		/// </summary>
		public DataTable Load(DataTable systemDataTable, int id)
		{
			easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
			string selectScript = getMainSelectScript();
            selectScript = selectScript + handler.SQLSCRIPT_WHERE + this.FIELD_BRANDID + " = " + id;
			DataTable userDataTable = handler.GetUserDataTable(selectScript, this.TABLE_NAME);
			systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, this.FIELD_BRANDID, this.FIELD_BRANDISDELETED, id);
			
			handler = null;
			userDataTable = null;
			return systemDataTable;
		}
		/// <summary>
		/// Filters the user rows on BRANDDISPLAYNAME, with the name passed through
		/// FormatStringForSave before it is quoted. Save(string) matches on BRANDNAME instead, so
		/// the same string can select different rows in the two methods.
		/// </summary>
		public DataTable Load(DataTable systemDataTable, string name)
		{
			easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
			QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions formatter = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();
			string selectScript = getMainSelectScript();
            selectScript = selectScript + handler.SQLSCRIPT_WHERE + this.FIELD_BRANDDISPLAYNAME + " = '" + formatter.FormatStringForSave(name) + "'";
			DataTable userDataTable = handler.GetUserDataTable(selectScript, this.TABLE_NAME);
			systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, this.FIELD_BRANDID, this.FIELD_BRANDDISPLAYNAME, this.FIELD_BRANDISDELETED, name);
			
			handler = null;
			userDataTable = null;
			formatter = null;
			return systemDataTable;
		}
		/// <summary>
		/// No WHERE clause is added here. All user rows are fetched, and isIncluded is only passed
		/// to LoadUserData along with the BRANDISINCLUDED column name.
		/// </summary>
		public DataTable Load(DataTable systemDataTable, bool isIncluded)
		{
			easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
			string selectScript = getMainSelectScript();
			DataTable userDataTable = handler.GetUserDataTable(selectScript, this.TABLE_NAME);
			systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, this.FIELD_BRANDID, this.FIELD_BRANDISDELETED, this.FIELD_BRANDISINCLUDED, isIncluded);
			
			handler = null;
			userDataTable = null;
			return systemDataTable;
		}

		/// <summary>
		/// A zero for any of the three IDs means no filter on that column. The first non-zero one
		/// opens the clause with the handler's WHERE fragment, and each later one joins with its
		/// AND fragment.
		/// </summary>
		public DataTable Load(DataTable systemDataTable, int brandTypeID, int brandWeightID, int brandSpoolID, bool isIncluded)
		{
			easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
			string selectScript = getMainSelectScript();
            if (brandTypeID != 0)
            {
                selectScript = selectScript + handler.SQLSCRIPT_WHERE + this.FIELD_BRANDTYPEID + " = " + brandTypeID;
            }
            if (brandWeightID != 0)
            {
                // Example: with brandTypeID 0, brandWeightID 3 and brandSpoolID 5, the script gets
                // WHERE then BRANDWEIGHTID = 3, then AND then BRANDSPOOLID = 5. With all three
                // zero, the plain select runs and every row is fetched.
                if (brandTypeID == 0) { selectScript = selectScript + handler.SQLSCRIPT_WHERE; }
                else { selectScript = selectScript + handler.SQLSCRIPT_AND; }
                selectScript = selectScript + this.FIELD_BRANDWEIGHTID + " = " + brandWeightID;
            }
            if (brandSpoolID != 0)
            {
                // WHERE is needed here only when both earlier IDs were zero, since either of them
                // would already have opened the clause.
                if (brandTypeID == 0 && brandWeightID == 0) { selectScript = selectScript + handler.SQLSCRIPT_WHERE; }
                else { selectScript = selectScript + handler.SQLSCRIPT_AND; }
                selectScript = selectScript + this.FIELD_BRANDSPOOLID  + " = " + brandSpoolID;
            }
            DataTable userDataTable = handler.GetUserDataTable(selectScript, this.TABLE_NAME);
            // isIncluded is not part of the SQL; as in Load(bool), it goes only to LoadUserData.
            systemDataTable = handler.LoadUserData(systemDataTable, userDataTable, this.FIELD_BRANDID, this.FIELD_BRANDISDELETED, this.FIELD_BRANDISINCLUDED, isIncluded);
			
			handler = null;
			userDataTable = null;
			return systemDataTable;
		}

		/// <summary>
		/// Builds the shared SELECT of the eleven brand columns from BRAND, with ChangeCode last.
		/// The text ends with a space after the table name so callers can append a WHERE clause
		/// directly. Every Load, Save and Find starts from this string.
		/// </summary>
		private string getMainSelectScript()
		{
			easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            string selectScript = handler.SQLSCRIPT_SELECT + this.FIELD_BRANDID + handler.SQLSCRIPT_FIELDDELIMITER
				                                        + this.FIELD_BRANDMANUFACTURERID + handler.SQLSCRIPT_FIELDDELIMITER
														+ this.FIELD_BRANDNAME + handler.SQLSCRIPT_FIELDDELIMITER
														+ this.FIELD_BRANDDISPLAYNAME + handler.SQLSCRIPT_FIELDDELIMITER
														+ this.FIELD_BRANDTYPEID + handler.SQLSCRIPT_FIELDDELIMITER
														+ this.FIELD_BRANDWEIGHTID  + handler.SQLSCRIPT_FIELDDELIMITER
														+ this.FIELD_BRANDSPOOLID + handler.SQLSCRIPT_FIELDDELIMITER
														+ this.FIELD_BRANDDESCRIPTION  + handler.SQLSCRIPT_FIELDDELIMITER
                                                        + this.FIELD_BRANDISINCLUDED + handler.SQLSCRIPT_FIELDDELIMITER
                                                        + this.FIELD_BRANDISDELETED + handler.SQLSCRIPT_FIELDDELIMITER
														+ this.FIELD_CHANGECODE
										  + " " + handler.SQLSCRIPT_FROM + this.TABLE_NAME + " ";
			
			handler = null;
			return selectScript;
		}
		
	    /// <summary>
	    /// Walks every row of the system table, including unchanged ones, which SaveData skips. The
	    /// user table fetched first is only threaded through the write methods and handed back by
	    /// them. Returns true when no write failed. A null system table still runs the select but
	    /// writes nothing and returns true.
	    /// </summary>
	    public bool Save(DataTable systemDataTable)
		{
			easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
			string selectScript = getMainSelectScript();
			DataTable userDataTable = handler.GetUserDataTable(selectScript, this.TABLE_NAME);
			
			// Cleared before the loop so that a failure from an earlier call does not decide this
			// call's result.
			this.saveFailed = false;
			if (systemDataTable != null)
			{
				foreach(DataRow systemDataRow in systemDataTable.Rows)
				{
					userDataTable = this.SaveData(userDataTable, systemDataRow);
				}
			    // AcceptChanges is held back after any failed write, so every row keeps its Added,
			    // Modified or Deleted state and a later Save sends it again. Rows that had
			    // succeeded are written again on that retry, and Create and Update route them by
			    // Exists.
			    if (this.saveFailed == false)
			    {
			        systemDataTable.AcceptChanges();
			    }
			}

			handler = null;
	        userDataTable = null;
			return !this.saveFailed;
		}
		/// <summary>
		/// Saves only the first system row whose BRANDID equals id. The column check keeps
		/// DataTable.Select from throwing when the table has no BRANDID column. Nothing is accepted
		/// here, so the row keeps its state, and a failed write shows only in saveFailed.
		/// </summary>
		public DataTable Save(DataTable systemDataTable, int id)
		{
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
			string selectScript = getMainSelectScript();
            selectScript = selectScript + handler.SQLSCRIPT_WHERE + this.FIELD_BRANDID + " = " + id;
			DataTable userDataTable = handler.GetUserDataTable(selectScript, this.TABLE_NAME);
			
			if (systemDataTable != null)
			{
				if (systemDataTable.Columns.Contains(this.FIELD_BRANDID) == true)
				{
					DataRow[] systemDataRows = systemDataTable.Select(this.FIELD_BRANDID + " = " + id);
					if (systemDataRows != null)
					{
						if (systemDataRows.Length > 0)
						{
							userDataTable = this.SaveData(userDataTable, systemDataRows[0]);
						}
					}
				}
			}

		    handler = null;
			userDataTable = null;
			return systemDataTable;
		}
		/// <summary>
		/// Same flow as Save(int), keyed on BRANDNAME. The SQL text passes the name through
		/// FormatStringForSave, while the in-memory filter escapes it itself.
		/// </summary>
		public DataTable Save(DataTable systemDataTable, string name)
		{
            easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
            QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions formatter = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();
            string selectScript = getMainSelectScript();
            selectScript = selectScript + handler.SQLSCRIPT_WHERE + this.FIELD_BRANDNAME + " = '" + formatter.FormatStringForSave(name) + "'";
			DataTable userDataTable = handler.GetUserDataTable(selectScript, this.TABLE_NAME);
			
			if (systemDataTable != null)
			{
				if (systemDataTable.Columns.Contains(this.FIELD_BRANDNAME) == true)
				{
					// The DataTable filter doubles each single quote, as its expression syntax
					// requires, so O'Neil becomes BRANDNAME = 'O''Neil'. A null name becomes an
					// empty string and matches only rows whose BRANDNAME is empty.
					DataRow[] systemDataRows = systemDataTable.Select(this.FIELD_BRANDNAME + " = '" + (name ?? string.Empty).Replace("'", "''") + "'");
					if (systemDataRows != null)
					{
						if (systemDataRows.Length > 0)
						{
							userDataTable = this.SaveData(userDataTable, systemDataRows[0]);
						}
					}
				}
			}

		    handler = null;
			userDataTable = null;
			formatter = null;
			return systemDataTable;
		}

	    /// <summary>
	    /// Unchanged and Detached rows fall through the switch untouched, so only rows with pending
	    /// changes cause a database write.
	    /// </summary>
	    private DataTable SaveData(DataTable userDataTable, DataRow systemDataRow)
	    {
            switch (systemDataRow.RowState)
			{
				case DataRowState.Added:
					userDataTable = this.Create(userDataTable, systemDataRow);
					break;
				case DataRowState.Modified:
					userDataTable = this.Update(userDataTable, systemDataRow);
					break;
				case DataRowState.Deleted:
					userDataTable = this.Delete(userDataTable, systemDataRow);
					break;
			}
            return userDataTable;
        }
		
		private DataTable Create(DataTable userDataTable, DataRow systemDataRow)
		{
            // Enum.GetName gives the member name, so the change code text is ADD. Update and
            // Delete build CHANGE and DELETE the same way.
            string currentChangeCodeText = System.Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode), easySuiteUpdateDAO_Handler.ChangeCode.ADD).ToString().ToUpper();
		    userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
		    return userDataTable;
		}
		private DataTable Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
	    {
            // Convert.ToInt32 on the text of BRANDID throws when that cell is DBNull or not a
            // whole number.
            int id = Convert.ToInt32(systemDataRow[this.FIELD_BRANDID].ToString());
			easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
			QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions formatter = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();
			// Because Exists queries the user store, an Added row whose ID is already there goes
			// to Update with the same change code instead of being inserted a second time.
			bool recordExists = this.Exists(id);
			
			if(recordExists == true)
			{
				userDataTable = this.Update(userDataTable, systemDataRow, currentChangeCodeText);
			}
			else
			{
                // The flags are written as bare true and false literals. They come from
                // ConvertStringToBoolean on the cell text, not from the cell value directly.
                string isDeletedText = "false";
                bool isDeleted = handler.ConvertStringToBoolean(systemDataRow[this.FIELD_BRANDISDELETED].ToString());
                if (isDeleted == true) { isDeletedText = "true"; }
                string isIncludedText = "false";
                bool isIncluded = handler.ConvertStringToBoolean(systemDataRow[this.FIELD_BRANDISINCLUDED].ToString());
                if (isIncluded == true) { isIncludedText = "true"; }

			    // The column list and the value list must stay in the same order, eleven entries
			    // each. Numeric columns go in unquoted as their ToString text; text columns pass
			    // through FormatStringForSave and are wrapped in single quotes.
			    string script = handler.SQLSCRIPT_CREATE + this.TABLE_NAME
									  + " (" + this.FIELD_BRANDID + handler.SQLSCRIPT_FIELDDELIMITER
										    + this.FIELD_BRANDMANUFACTURERID + handler.SQLSCRIPT_FIELDDELIMITER
										    + this.FIELD_BRANDNAME + handler.SQLSCRIPT_FIELDDELIMITER
										    + this.FIELD_BRANDDISPLAYNAME + handler.SQLSCRIPT_FIELDDELIMITER
										    + this.FIELD_BRANDTYPEID + handler.SQLSCRIPT_FIELDDELIMITER
										    + this.FIELD_BRANDWEIGHTID  + handler.SQLSCRIPT_FIELDDELIMITER
										    + this.FIELD_BRANDSPOOLID + handler.SQLSCRIPT_FIELDDELIMITER
										    + this.FIELD_BRANDDESCRIPTION  + handler.SQLSCRIPT_FIELDDELIMITER
										    + this.FIELD_BRANDISINCLUDED  + handler.SQLSCRIPT_FIELDDELIMITER
										    + this.FIELD_BRANDISDELETED
										    + handler.SQLSCRIPT_FIELDDELIMITER + this.FIELD_CHANGECODE
				                      + ") " + handler.SQLSCRIPT_VALUES + "(" + systemDataRow[this.FIELD_BRANDID].ToString() + handler.SQLSCRIPT_FIELDDELIMITER
					                                                    + systemDataRow[this.FIELD_BRANDMANUFACTURERID].ToString() + handler.SQLSCRIPT_FIELDDELIMITER
					                                                    + "'" + formatter.FormatStringForSave(systemDataRow[this.FIELD_BRANDNAME].ToString()) + "'" + handler.SQLSCRIPT_FIELDDELIMITER
					                                                    + " '" + formatter.FormatStringForSave(systemDataRow[this.FIELD_BRANDDISPLAYNAME].ToString()) + "'" +  handler.SQLSCRIPT_FIELDDELIMITER
					                                                    + " " + systemDataRow[this.FIELD_BRANDTYPEID].ToString() + handler.SQLSCRIPT_FIELDDELIMITER
					                                                    + systemDataRow[this.FIELD_BRANDWEIGHTID].ToString() + handler.SQLSCRIPT_FIELDDELIMITER
					                                                    + systemDataRow[this.FIELD_BRANDSPOOLID].ToString() + handler.SQLSCRIPT_FIELDDELIMITER
					                                                    + "'" + formatter.FormatStringForSave(systemDataRow[this.FIELD_BRANDDESCRIPTION].ToString()) + "'" + handler.SQLSCRIPT_FIELDDELIMITER
					                                                    + " " + isIncludedText + handler.SQLSCRIPT_FIELDDELIMITER
				                                                        + isDeletedText + handler.SQLSCRIPT_FIELDDELIMITER
					                                                    + "'" + currentChangeCodeText + "') " + handler.SQLSCRIPT_END;
				bool result = handler.ExecuteScript(script, handler.UserConnectionString);
				// A failed insert only sets saveFailed; processing continues with the next row.
				if (result == false) { this.saveFailed = true; }
			}

			handler = null;
			formatter = null;
			return userDataTable;
	    }

	    private DataTable Update(DataTable userDataTable, DataRow systemDataRow)
	    {
            string currentChangeCodeText = System.Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode), easySuiteUpdateDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();
            userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
            return userDataTable;
        }
        private DataTable Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
        {
            // Mirrors Create: when the ID is not yet in the user store, the row is inserted
            // instead, carrying the change code it was given.
            int recordID = Convert.ToInt32(systemDataRow[this.FIELD_BRANDID].ToString());
			easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
			QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions formatter = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();
			bool recordExists = this.Exists(recordID);
			
			if (recordExists == false)
			{
				userDataTable = this.Create(userDataTable, systemDataRow, currentChangeCodeText);
			}
			else
			{
                string isIncludedText = "false";
                bool isIncluded = handler.ConvertStringToBoolean(systemDataRow[this.FIELD_BRANDISINCLUDED].ToString());
                if (isIncluded == true) { isIncludedText = "true"; }
                string isDeletedText = "false";
                bool isDeleted = handler.ConvertStringToBoolean(systemDataRow[this.FIELD_BRANDISDELETED].ToString());
                // A set deleted flag always forces CHANGE, overriding ADD or DELETE from the
                // caller. So a Delete of a brand already in the user store records CHANGE, and
                // DELETE is written only when Delete has to insert the row.
                if (isDeleted == true)
                {
                    isDeletedText = "true";
                    currentChangeCodeText = System.Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode), easySuiteUpdateDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();
                }
				
				// Every column, including BRANDID, is rewritten from the row. The WHERE uses
				// recordID parsed from the same cell, so both refer to the same value.
				string script = handler.SQLSCRIPT_UPDATE + this.TABLE_NAME + " " + handler.SQLSCRIPT_SET +
									  this.FIELD_BRANDID + " = " + systemDataRow[this.FIELD_BRANDID].ToString() + handler.SQLSCRIPT_FIELDDELIMITER + " " +
									  this.FIELD_BRANDMANUFACTURERID + " = " + systemDataRow[this.FIELD_BRANDMANUFACTURERID].ToString() + handler.SQLSCRIPT_FIELDDELIMITER + " " +
									  this.FIELD_BRANDNAME + " = '" + formatter.FormatStringForSave(systemDataRow[this.FIELD_BRANDNAME].ToString()) + "'" + handler.SQLSCRIPT_FIELDDELIMITER + " " +
									  this.FIELD_BRANDDISPLAYNAME + " = '" + formatter.FormatStringForSave(systemDataRow[this.FIELD_BRANDDISPLAYNAME].ToString()) + "'" + handler.SQLSCRIPT_FIELDDELIMITER + " " +
									  this.FIELD_BRANDTYPEID + " = " + systemDataRow[this.FIELD_BRANDTYPEID].ToString() + handler.SQLSCRIPT_FIELDDELIMITER + " " +
									  this.FIELD_BRANDWEIGHTID + " = " + systemDataRow[this.FIELD_BRANDWEIGHTID].ToString() + handler.SQLSCRIPT_FIELDDELIMITER + " " +
									  this.FIELD_BRANDSPOOLID + " = " + systemDataRow[this.FIELD_BRANDSPOOLID].ToString() + handler.SQLSCRIPT_FIELDDELIMITER + " " +
									  this.FIELD_BRANDDESCRIPTION + " = '" + formatter.FormatStringForSave(systemDataRow[this.FIELD_BRANDDESCRIPTION].ToString()) + "'" + handler.SQLSCRIPT_FIELDDELIMITER + " " +
									  this.FIELD_BRANDISINCLUDED + " = " + isIncludedText + handler.SQLSCRIPT_FIELDDELIMITER + " " +
									  this.FIELD_BRANDISDELETED + " = " + isDeletedText + handler.SQLSCRIPT_FIELDDELIMITER + " " +
									  this.FIELD_CHANGECODE + " = '" + currentChangeCodeText + "' " +
									  handler.SQLSCRIPT_WHERE + this.FIELD_BRANDID + " = " + recordID + handler.SQLSCRIPT_END;
				bool result = handler.ExecuteScript(script, handler.UserConnectionString);
				if (result == false) { this.saveFailed = true; }
			}
			
			handler = null;
			formatter = null;
			return userDataTable;
	    }

	    private DataTable Delete(DataTable userDataTable, DataRow systemDataRow)
	    {
            string currentChangeCodeText = System.Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode), easySuiteUpdateDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();
			// A row in Deleted state cannot return its Current values, so the ID is read from the
			// Original version before anything else.
			int recordID = Convert.ToInt32(systemDataRow[this.FIELD_BRANDID, DataRowVersion.Original].ToString());
			// RejectChanges returns the row to its original values and state, which makes it
			// readable again. Setting BRANDISDELETED then marks it Modified, and the write keeps
			// the brand in the user store as a flagged row rather than removing it.
			systemDataRow.RejectChanges();
			
			systemDataRow[this.FIELD_BRANDISDELETED] = true;
			bool recordExists = this.Exists(recordID);

			if (recordExists == false)
			{
			    userDataTable = this.Create(userDataTable, systemDataRow, currentChangeCodeText);
			}
			else
			{
				userDataTable = this.Update(userDataTable, systemDataRow, currentChangeCodeText);
			}
			// Deleting the row again puts it back into Deleted state. Save(DataTable) then removes
			// it when it accepts changes, and a failed save leaves it ready to be retried.
			systemDataRow.Delete();
			
			return userDataTable;
	    }
		
		/// <summary>
		/// Runs the ID query against the user store and re-filters the result in memory. Returns
		/// null when the handler gives no table or the table has no BRANDID column; otherwise it
		/// returns an array, which is empty when nothing matches.
		/// </summary>
		public DataRow[] Find(int id)
		{
			DataRow[] returnResults = null;
			
			easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
			string selectScript = getMainSelectScript();
            selectScript = selectScript + handler.SQLSCRIPT_WHERE + this.FIELD_BRANDID + " = " + id;
			DataTable userDataTable = handler.GetUserDataTable(selectScript, this.TABLE_NAME);
			
			if (userDataTable != null)
			{
				if (userDataTable.Columns.Contains(this.FIELD_BRANDID) == true)
				{
					returnResults = userDataTable.Select(this.FIELD_BRANDID + " = " + id);
				}
			}
			
			handler = null;
			userDataTable = null;
			return returnResults;
		}
		/// <summary>
		/// True when Find returns at least one row. Each call is a fresh database query, and
		/// Create, Update and Delete each make one per row they handle.
		/// </summary>
		public bool Exists(int id)
		{
			bool returnResult = false;
			
			DataRow[] foundRows = this.Find(id);
			if (foundRows.Length > 0)
			{
				returnResult = true;
			}
			
			return returnResult;
		}
	}
}
