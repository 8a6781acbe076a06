/*
 * Moves thread rows between a caller's DataTable and the THREAD table by building SQL text and
 * running it through easySuiteUpdateDAO_Handler. Each Load overload builds the shared select, adds
 * optional filters (id, name, brand or thread id lists, or a colour-distance match), and gives the
 * system and fetched tables to LoadUserData. Save sends rows to SaveData, which routes by RowState
 * to Create, Update or Delete. Create and Update each call Exists and hand off to one another when
 * the key is, or is not, already stored. Deletes are soft: the row is restored, flagged ISDELETED,
 * written and marked Deleted again. saveSystemThreads chooses both the connection and whether
 * ISDELETED and CHANGECODE are written.
 */
using System;
using System.Data;
using QuanoLix.easySuite.Controllers.CommonFunctions;
namespace QuanoLix.easySuite.UpdateDAO
{
	public class UserThreads
	{
		 /// <summary>
		 /// Each StringBuilder is built from a literal and turned straight back into a string, so
		 /// every field below holds just that text.
		 /// </summary>
		 readonly public string TABLE_NAME = (new System.Text.StringBuilder("THREAD")).ToString();
		 readonly public string PLURAL_TABLE_NAME = (new System.Text.StringBuilder("THREADS")).ToString();
		 readonly public string BRAND_TABLE_NAME = (new System.Text.StringBuilder("BRAND")).ToString();
		 readonly public string CATEGORYITEM_TABLE_NAME = (new System.Text.StringBuilder("CATEGORYITEM")).ToString();
		 readonly public string COLOR_TABLE_NAME = (new System.Text.StringBuilder("TYPE_CATEGORYITEM")).ToString();
		
		 readonly public string FIELD_THREADID = (new System.Text.StringBuilder("THREADID")).ToString();
		 readonly public string FIELD_THREADBRANDID = (new System.Text.StringBuilder("THREADBRANDID")).ToString();
		 readonly public string FIELD_BRANDNAME = (new System.Text.StringBuilder("BRANDNAME")).ToString();
		 readonly public string FIELD_THREADCOLORFAMILYID = (new System.Text.StringBuilder("COLORFAMILYID")).ToString();
		 readonly public string FIELD_COLORFAMILYNAME = (new System.Text.StringBuilder("COLORFAMILYNAME")).ToString();
		 readonly public string FIELD_THREADNAME = (new System.Text.StringBuilder("THREADNAME")).ToString();
		 readonly public string FIELD_THREADCOLOR = (new System.Text.StringBuilder("THREADCOLOR")).ToString();
		 readonly public string FIELD_RED = (new System.Text.StringBuilder("RED")).ToString();
		 readonly public string FIELD_GREEN = (new System.Text.StringBuilder("GREEN")).ToString();
		 readonly public string FIELD_BLUE = (new System.Text.StringBuilder("BLUE")).ToString();
		 readonly public string FIELD_THREADISVARIEGATED = (new System.Text.StringBuilder("ISVARIEGATED")).ToString();
		 readonly public string FIELD_THREADSWATCH = (new System.Text.StringBuilder("THREADSWATCH")).ToString();
		 readonly public string FIELD_THREADISDELETED = (new System.Text.StringBuilder("ISDELETED")).ToString();
		 readonly public string FIELD_THREADPERCENTAGEMATCH = (new System.Text.StringBuilder("PERCENTAGEMATCH")).ToString();
		
		 readonly public string FIELD_CHANGECODE = (new System.Text.StringBuilder("CHANGECODE")).ToString();
		 readonly public string FIELD_BRANDID = (new System.Text.StringBuilder("BRANDID")).ToString();
		 readonly public string FIELD_CATEGORYITEMID = (new System.Text.StringBuilder("CATEGORYITEMID")).ToString();
		 readonly public string FIELD_CATEGORYITEMNAME = (new System.Text.StringBuilder("CATEGORYITEMNAME")).ToString();
		
		 /// <summary>
		 /// Nothing in this class reads or writes this field.
		 /// </summary>
		 public DataTable currentDataTable = null;
		 /// <summary>
		 /// When true, SaveData(string) uses the system connection, and Create and Update leave
		 /// ISDELETED and CHANGECODE out of their SQL. Exists still checks through GetUserDataTable
		 /// either way.
		 /// </summary>
		 public bool saveSystemThreads = false;
		 #region " class constructors"
		public UserThreads()
		{
			
		}
		
		public UserThreads(bool savesystemthreads)
		{
			saveSystemThreads = savesystemthreads;
		}
		#endregion
		
		#region "loads"
		public DataTable Load(DataTable systemDataTable)
		{
			 easySuiteUpdateDAO_Handler threadsDao = new easySuiteUpdateDAO_Handler();
			 string sqlScriptSelect = getMainSelectScript(); //LOAD ALL
			 DataTable userDataTable = threadsDao.GetUserDataTable(sqlScriptSelect, TABLE_NAME);
			 // Both tables go to LoadUserData together with the key column and the deleted-flag
			 // column, and the table it returns replaces the caller's.
			 systemDataTable = threadsDao.LoadUserData (systemDataTable, userDataTable, FIELD_THREADID, FIELD_THREADISDELETED);
			 threadsDao = null;
			 userDataTable = null;
			 return systemDataTable;
		}

		public DataTable Load(DataTable systemDataTable, int id)
		{
			 easySuiteUpdateDAO_Handler categoryItemsDao = new easySuiteUpdateDAO_Handler();
			 string sqlScriptSelect = getMainSelectScript(); //LOAD ONE
			 // The int id is appended bare. For id 42 the clause reads THREADID = 42.
			 sqlScriptSelect += categoryItemsDao.SQLSCRIPT_WHERE + FIELD_THREADID + " = "  + id;
			 DataTable userDataTable = categoryItemsDao.GetUserDataTable(sqlScriptSelect, TABLE_NAME);
			 systemDataTable = categoryItemsDao.LoadUserData (systemDataTable, userDataTable, FIELD_THREADID, FIELD_THREADISDELETED, id);
			 categoryItemsDao = null;
			 userDataTable = null;
			 return systemDataTable;
		}
		
		public DataTable Load(DataTable systemDataTable, string name)
		{
			 easySuiteUpdateDAO_Handler threadsDao = new easySuiteUpdateDAO_Handler();
			 CommonFormatFunctions commonFormat = new CommonFormatFunctions();
			 string sqlScriptSelect = getMainSelectScript(); //LOAD BY NAME
			 // The SQL gets the name after FormatStringForSave, but LoadUserData gets the raw
			 // name.
			 sqlScriptSelect += threadsDao.SQLSCRIPT_WHERE + FIELD_THREADNAME + " = '" + commonFormat.FormatStringForSave (name) + "'";
			 DataTable userDataTable = threadsDao.GetUserDataTable(sqlScriptSelect, TABLE_NAME);
			 systemDataTable = threadsDao.LoadUserData (systemDataTable, userDataTable, FIELD_THREADID, FIELD_THREADISDELETED, FIELD_THREADNAME, name);
			 threadsDao = null;
			userDataTable = null;
			commonFormat = null;
			 return systemDataTable;
		}

		public DataTable Load(DataTable systemDataTable, bool isIncluded, string brandIDList)
		{
			 easySuiteUpdateDAO_Handler threadsDao = new easySuiteUpdateDAO_Handler();
			 string sqlScriptSelect = getMainSelectScript(); //LOAD INCLUDE BY BRANDIDLIST
			 // getIdListScript turns the list into parsed integers before it is placed inside IN
			 // (...). A non-numeric entry throws FormatException before any query runs.
			 sqlScriptSelect += threadsDao.SQLSCRIPT_WHERE + FIELD_THREADBRANDID + " IN (" + getIdListScript (brandIDList) + ")";
			 DataTable userDataTable = threadsDao.GetUserDataTable(sqlScriptSelect, TABLE_NAME);
			 systemDataTable = threadsDao.LoadUserData (systemDataTable, userDataTable, FIELD_THREADID, FIELD_THREADISDELETED);
			 threadsDao = null;
			 userDataTable = null;
			 return systemDataTable;
		}

		public DataTable Load(DataTable systemDataTable, int threadID, string brandIDList, string swatch, decimal matchingPercentage, int colorFamilyID, bool includeVariegated)
		{
			 easySuiteUpdateDAO_Handler threadsDao = new easySuiteUpdateDAO_Handler();
			 // The colour clause is built first. A swatch with a slash holding fewer than three
			 // components makes it throw before the SQL is assembled.
			 string whereClause = getColorWhereClause (swatch, matchingPercentage);
			 string sqlScriptSelect = getMainSelectScript(); //LOAD BY MATCHING THREADS - BRAND ID LIST
			 // Every filter is joined with AND. The not-equal test on threadID keeps the thread
			 // being matched out of its own results.
			 sqlScriptSelect += threadsDao.SQLSCRIPT_WHERE + FIELD_THREADID + threadsDao.SQLSCRIPT_ISNOTEQUALTO + threadID +
			 	threadsDao.SQLSCRIPT_AND + FIELD_THREADBRANDID + threadsDao.SQLSCRIPT_IN + threadsDao.SQLSCRIPT_LEFT_PARENTHESIS + getIdListScript (brandIDList) + threadsDao.SQLSCRIPT_RIGHT_PARENTHESIS + 
			 	threadsDao.SQLSCRIPT_AND + whereClause;
			 // A colorFamilyID of 0 adds no family filter.
			 if (colorFamilyID != 0)
			 {
			 	sqlScriptSelect += threadsDao.SQLSCRIPT_AND + FIELD_THREADCOLORFAMILYID + threadsDao.SQLSCRIPT_EQUALS + colorFamilyID;
			 }
			 if (! includeVariegated)
			 {
			 	// Variegated threads are left out by comparing ISVARIEGATED with the bare word
			 	// false. When includeVariegated is true, no condition is added.
			 	sqlScriptSelect += threadsDao.SQLSCRIPT_AND + FIELD_THREADISVARIEGATED + threadsDao.SQLSCRIPT_EQUALS + "false";
			 }
			 DataTable userDataTable = threadsDao.GetUserDataTable(sqlScriptSelect, TABLE_NAME);
			 systemDataTable = threadsDao.LoadUserData (systemDataTable, userDataTable, FIELD_THREADID, FIELD_THREADISDELETED);
			 threadsDao = null;
			 userDataTable = null;
			 return systemDataTable;
		}

		public DataTable Load(DataTable systemDataTable, int threadID, int brandID, string swatch, decimal matchingPercentage, int colorFamilyID, bool includeVariegated)
		{
			 easySuiteUpdateDAO_Handler threadsDao = new easySuiteUpdateDAO_Handler();
			 string whereClause = getColorWhereClause (swatch, matchingPercentage);
			 string sqlScriptSelect = getMainSelectScript(); //LOAD BY MATCHING THREADS - BRAND ID
			 sqlScriptSelect += threadsDao.SQLSCRIPT_WHERE + FIELD_THREADID + threadsDao.SQLSCRIPT_ISNOTEQUALTO + threadID +
			 	threadsDao.SQLSCRIPT_AND + whereClause;
			 // Unlike the list overload, a brandID of 0 adds no brand filter, so threads of every
			 // brand can match.
			 if (brandID != 0)
			 {
			 	sqlScriptSelect += threadsDao.SQLSCRIPT_AND + FIELD_THREADBRANDID + threadsDao.SQLSCRIPT_EQUALS + brandID;
			 }
			 if (colorFamilyID != 0)
			 {
			 	sqlScriptSelect += threadsDao.SQLSCRIPT_AND + FIELD_THREADCOLORFAMILYID + threadsDao.SQLSCRIPT_EQUALS + colorFamilyID;
			 }
			 if (! includeVariegated)
			 {
			 	sqlScriptSelect += threadsDao.SQLSCRIPT_AND + FIELD_THREADISVARIEGATED + threadsDao.SQLSCRIPT_EQUALS + "false";
			 }
			 DataTable userDataTable = threadsDao.GetUserDataTable(sqlScriptSelect, TABLE_NAME);
			 systemDataTable = threadsDao.LoadUserData (systemDataTable, userDataTable, FIELD_THREADID, FIELD_THREADISDELETED);
			 threadsDao = null;
			 userDataTable = null;
			 return systemDataTable;
		}

		public DataTable LoadByBrand(DataTable systemDataTable, int brandid)
		{
			 easySuiteUpdateDAO_Handler threadsDao = new easySuiteUpdateDAO_Handler();
			 string sqlScriptSelect = getMainSelectScript(); //LOAD BY BRAND ID
			 sqlScriptSelect += threadsDao.SQLSCRIPT_WHERE + FIELD_THREADBRANDID + " = " + brandid;
			 DataTable userDataTable = threadsDao.GetUserDataTable(sqlScriptSelect, TABLE_NAME);
			 systemDataTable = threadsDao.LoadUserData (systemDataTable, userDataTable, FIELD_THREADID, FIELD_THREADISDELETED, FIELD_THREADBRANDID, brandid);
			 threadsDao = null;
			 userDataTable = null;
			 return systemDataTable;
		}

		public DataTable LoadByBrands(DataTable systemDataTable, string brandIDList)
		{
			 // An empty list returns the system table untouched and runs no query. The check
			 // compares only with the empty string, so a null list still goes through to the
			 // query.
			 if (brandIDList != "")
			 {
				 easySuiteUpdateDAO_Handler threadsDao = new easySuiteUpdateDAO_Handler();
				 string sqlScriptSelect = getMainSelectScript(); //LOAD BY BRAND ID
				 string brandIDListScript = getIdListScript (brandIDList);
				 sqlScriptSelect += threadsDao.SQLSCRIPT_WHERE + FIELD_THREADBRANDID + " IN (" + brandIDListScript + ")";
				 DataTable userDataTable = threadsDao.GetUserDataTable(sqlScriptSelect, TABLE_NAME);
				 systemDataTable = threadsDao.LoadUserData (systemDataTable, userDataTable, FIELD_THREADID, FIELD_THREADISDELETED, FIELD_THREADBRANDID, brandIDListScript, ",");
				 threadsDao = null;
				 userDataTable = null;
			 }
			 return systemDataTable;
		}

		public DataTable LoadByList(DataTable systemDataTable, string threadIDList, int numberOfRows)
		{
			 if (threadIDList != "")
			 {
				 easySuiteUpdateDAO_Handler threadsDao = new easySuiteUpdateDAO_Handler();
				 string sqlScriptSelect = getMainSelectScript(); //LOAD BY THREAD ID LIST
				 string threadIDListScript = getIdListScript (threadIDList);
				 sqlScriptSelect += threadsDao.SQLSCRIPT_WHERE + FIELD_THREADID + " IN (" + threadIDListScript + ")";
				 if (numberOfRows > 0)
				 {
			 		// The TOP limit works only if the select text contains SELECT in capitals
			 		// followed by a space. Replace changes every such occurrence. With
			 		// numberOfRows 10 the query starts SELECT TOP 10.
			 		sqlScriptSelect = sqlScriptSelect.Replace ("SELECT ", "SELECT TOP " + numberOfRows + " ");
				 }
				 DataTable userDataTable = threadsDao.GetUserDataTable(sqlScriptSelect, TABLE_NAME);
				 systemDataTable = threadsDao.LoadUserData (systemDataTable, userDataTable, FIELD_THREADID, FIELD_THREADISDELETED, FIELD_THREADBRANDID, threadIDListScript, ",");
				 threadsDao = null;
				 userDataTable = null;
			 }
			 return systemDataTable;
		}
		
		private string getMainSelectScript()
		{
			 easySuiteUpdateDAO_Handler threadsDao = new easySuiteUpdateDAO_Handler();
			 // The select covers every stored column except PERCENTAGEMATCH, including ISDELETED
			 // and CHANGECODE, so LoadUserData can see deleted rows and change codes.
			 string sqlScriptSelect = threadsDao.SQLSCRIPT_SELECT 
			 	+ FIELD_THREADID + threadsDao.SQLSCRIPT_FIELDDELIMITER 
			 	+ FIELD_THREADBRANDID + threadsDao.SQLSCRIPT_FIELDDELIMITER 
			 	+ FIELD_THREADCOLORFAMILYID + threadsDao.SQLSCRIPT_FIELDDELIMITER 
			 	+ FIELD_THREADNAME + threadsDao.SQLSCRIPT_FIELDDELIMITER 
			 	+ FIELD_THREADCOLOR + threadsDao.SQLSCRIPT_FIELDDELIMITER 
			 	+ FIELD_RED + threadsDao.SQLSCRIPT_FIELDDELIMITER 
			 	+ FIELD_GREEN + threadsDao.SQLSCRIPT_FIELDDELIMITER 
			 	+ FIELD_BLUE + threadsDao.SQLSCRIPT_FIELDDELIMITER 
			 	+ FIELD_THREADISVARIEGATED + threadsDao.SQLSCRIPT_FIELDDELIMITER 
			 	+ FIELD_THREADSWATCH + threadsDao.SQLSCRIPT_FIELDDELIMITER 
			 	+ FIELD_THREADISDELETED + threadsDao.SQLSCRIPT_FIELDDELIMITER 
			 	+ FIELD_CHANGECODE + " "
			 	+ threadsDao.SQLSCRIPT_FROM + TABLE_NAME + " ";
			 threadsDao = null;
			 return sqlScriptSelect;
		}
		#endregion
		
		#region " save functions "
		public bool Save (DataTable systemDataTable) 
		{
			 easySuiteUpdateDAO_Handler categoryItemsDao = new easySuiteUpdateDAO_Handler();
			 string sqlScriptSelect = getMainSelectScript(); //SAVE
			 // The unfiltered read is passed through SaveData unchanged. The writes go straight to
			 // the database through SaveData(string).
			 DataTable userDataTable = categoryItemsDao.GetUserDataTable(sqlScriptSelect, TABLE_NAME);
			
			 if (systemDataTable != null)
			 {
				 foreach (DataRow systemDataRow in systemDataTable.Rows)
				 {
			 	 	userDataTable = SaveData (userDataTable, systemDataRow);
				 }
			 }
			 
			 if (userDataTable != null)
			 {
			 	userDataTable.AcceptChanges();
			 }
			 
			 categoryItemsDao = null;
			 userDataTable = null;
			 // The result is always true. The outcomes of the individual scripts are not
			 // collected, so a failed write is not reported here.
			 return true;
		}	 

		public DataTable Save(DataTable systemDataTable, int id)	
		{
			 easySuiteUpdateDAO_Handler threadsDao = new easySuiteUpdateDAO_Handler();
			 string sqlScriptSelect = getMainSelectScript(); //SAVE BY ID
			 sqlScriptSelect += threadsDao.SQLSCRIPT_WHERE + FIELD_THREADID + " = "  + id;
			 DataTable userDataTable = threadsDao.GetUserDataTable(sqlScriptSelect, TABLE_NAME);
			 DataRow[] currentDataRow=null;
			 
			 if (systemDataTable != null)
			 {
			 	if (systemDataTable.Columns.Contains(FIELD_THREADID))
			 	{
			 		// Only the first row with this id is saved. If nothing matches, or the column
			 		// is missing, no SQL runs and the table is returned as it came.
			 		currentDataRow = systemDataTable.Select (FIELD_THREADID + " = " + id);
				 	if (currentDataRow != null)
				 	{
				 		if (currentDataRow.Length > 0)
				 		{
				 			userDataTable = SaveData (userDataTable, currentDataRow[0]);
				 		}
				 	}
			 	}
			 }
			 threadsDao = null;
			 userDataTable = null;
			 return systemDataTable;
		}
		
		public DataTable Save(DataTable systemDataTable, string name)	
		{
			 easySuiteUpdateDAO_Handler threadsDao = new easySuiteUpdateDAO_Handler();
			 CommonFormatFunctions fci = new CommonFormatFunctions();
			 string sqlScriptSelect = getMainSelectScript(); //SAVE BY NAME
			 sqlScriptSelect += threadsDao.SQLSCRIPT_WHERE + FIELD_THREADNAME + " = '" + fci.FormatStringForSave (name) + "'"; 
			 DataTable userDataTable = threadsDao.GetUserDataTable(sqlScriptSelect, TABLE_NAME);
			 DataRow[] currentDataRow=null;
			
			 if (systemDataTable != null)
			 {
			 	if (systemDataTable.Columns.Contains(FIELD_THREADNAME))
			 	{
			 		// The in-memory filter uses the same formatted name as the SQL. A name stored
			 		// in the system table without that formatting may not match.
			 		currentDataRow = systemDataTable.Select (FIELD_THREADNAME + " = '" + fci.FormatStringForSave (name) + "'");
				 	if (currentDataRow != null)
				 	{
				 		if (currentDataRow.Length > 0)
				 		{
				 			userDataTable = SaveData (userDataTable, currentDataRow[0]);
				 		}
				 	}
			 	}
			 }
			 threadsDao = null;
			userDataTable = null;
			fci = null;
			 return systemDataTable;
		}

		private DataTable SaveData(DataTable userDataTable, DataRow systemDataRow)
		{
			if (systemDataRow != null)
			{
				// Unchanged and Detached rows fall through with no SQL. Modified rows can still
				// end up as an INSERT, because Update creates a missing key.
				switch (systemDataRow.RowState)
				{
					case DataRowState.Added:
						userDataTable = Create (userDataTable, systemDataRow);
						break;
					case DataRowState.Modified:
						userDataTable = Update (userDataTable, systemDataRow);
						break;
					case DataRowState.Deleted:
						userDataTable = Delete (userDataTable, systemDataRow);
						break;
				}
			}
			
			return userDataTable;
		}

		/// <summary>
		/// The one place a script is run. saveSystemThreads chooses between the system and user
		/// connection strings.
		/// </summary>
		private bool SaveData(string sqlScript)
		{
			bool returnValue = false;
			string connection = "";
			
			easySuiteUpdateDAO_Handler threadsDao = new easySuiteUpdateDAO_Handler();
			if (saveSystemThreads)
			{
				connection = threadsDao.SystemConnectionString;
			}
			else
			{
				connection = threadsDao.UserConnectionString;
			}
			
			returnValue = threadsDao.ExecuteScript (sqlScript, connection);
			threadsDao = null;
			return returnValue;
		}
		
		private DataTable Create(DataTable userDataTable, DataRow systemDataRow)
		{
			string currentChangeCodeText = System.Enum.GetName (typeof(easySuiteUpdateDAO_Handler.ChangeCode), easySuiteUpdateDAO_Handler.ChangeCode.ADD).ToString().ToUpper();
			userDataTable = Create (userDataTable, systemDataRow, currentChangeCodeText);
			return userDataTable;
		}
		
		private DataTable Create(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
		{
			// The key comes from the current version, so this method must not get a row that is
			// still marked Deleted. Delete restores the row before calling it.
			int id =  System.Convert.ToInt32 (systemDataRow[FIELD_THREADID].ToString());
			easySuiteUpdateDAO_Handler threadsDao = new easySuiteUpdateDAO_Handler();
			CommonFormatFunctions fci = new CommonFormatFunctions();
			// If the key is already stored, the write becomes an UPDATE and the change code passed
			// in goes with it.
			bool exists = Exists(id);
			if (exists)
			{
				userDataTable = Update (userDataTable, systemDataRow, currentChangeCodeText);
			}
			else
			{
				string strThreadisdeleted = "false";
				// The flags are turned into the bare words true or false rather than quoted text.
				bool threadisdeleted = threadsDao.ConvertStringToBoolean (systemDataRow[FIELD_THREADISDELETED].ToString());
				if (threadisdeleted)
				{
			 		strThreadisdeleted = "true";
				}
				string strThreadisvariegated = "false";
				bool threadisvariegated = threadsDao.ConvertStringToBoolean (systemDataRow[FIELD_THREADISVARIEGATED].ToString());
				if (threadisvariegated)
				{
			 		strThreadisvariegated = "true";
				}

				string sqlScriptSave = "";
				// The system form writes ten columns and leaves out ISDELETED and CHANGECODE. The
				// user form adds both of them at the end.
				if (saveSystemThreads)
				{
					sqlScriptSave = 
					 	threadsDao.SQLSCRIPT_CREATE + TABLE_NAME + " ("  + 
					 		FIELD_THREADID + threadsDao.SQLSCRIPT_FIELDDELIMITER + 
					 		FIELD_THREADBRANDID + threadsDao.SQLSCRIPT_FIELDDELIMITER + 
					 		FIELD_THREADCOLORFAMILYID + threadsDao.SQLSCRIPT_FIELDDELIMITER + 
					 		FIELD_THREADNAME + threadsDao.SQLSCRIPT_FIELDDELIMITER + 
					 		FIELD_THREADCOLOR + threadsDao.SQLSCRIPT_FIELDDELIMITER + 
					 		FIELD_RED + threadsDao.SQLSCRIPT_FIELDDELIMITER + 
					 		FIELD_GREEN + threadsDao.SQLSCRIPT_FIELDDELIMITER + 
					 		FIELD_BLUE + threadsDao.SQLSCRIPT_FIELDDELIMITER + 
					 		FIELD_THREADISVARIEGATED + threadsDao.SQLSCRIPT_FIELDDELIMITER + 
					 		FIELD_THREADSWATCH +
					 		") "  
					 	+ threadsDao.SQLSCRIPT_VALUES + "(" 
					 	+ systemDataRow[FIELD_THREADID].ToString() + threadsDao.SQLSCRIPT_FIELDDELIMITER 
					 	+ systemDataRow[FIELD_THREADBRANDID].ToString() + threadsDao.SQLSCRIPT_FIELDDELIMITER 
					 	+ threadsDao.ConvertStringToNumber (systemDataRow[FIELD_THREADCOLORFAMILYID].ToString()) + threadsDao.SQLSCRIPT_FIELDDELIMITER
						+ "'" + fci.FormatStringForSave (systemDataRow[FIELD_THREADNAME].ToString()) + "'" + threadsDao.SQLSCRIPT_FIELDDELIMITER 
						+ " '" + threadsDao.ChangeSpecialCharactersForSaving (systemDataRow, FIELD_THREADCOLOR) [FIELD_THREADCOLOR].ToString() + "'" + threadsDao.SQLSCRIPT_FIELDDELIMITER 
						+ " " + systemDataRow[FIELD_RED].ToString() + threadsDao.SQLSCRIPT_FIELDDELIMITER 
						+ systemDataRow[FIELD_GREEN].ToString() + threadsDao.SQLSCRIPT_FIELDDELIMITER 
						+ systemDataRow[FIELD_BLUE].ToString() + threadsDao.SQLSCRIPT_FIELDDELIMITER 
						+ strThreadisvariegated  + threadsDao.SQLSCRIPT_FIELDDELIMITER 
						+ "'" + systemDataRow[FIELD_THREADSWATCH].ToString().Replace("'", "''") + "'" 
					 	+ ") " + threadsDao.SQLSCRIPT_END;
				}
				else
				{
					// Values follow the column order. COLORFAMILYID passes through
					// ConvertStringToNumber, while BRANDID and RED, GREEN and BLUE are inserted as
					// their raw text, so they must be numeric.
					sqlScriptSave = 
					 	threadsDao.SQLSCRIPT_CREATE + TABLE_NAME + " ("  + 
					 		FIELD_THREADID + threadsDao.SQLSCRIPT_FIELDDELIMITER + 
					 		FIELD_THREADBRANDID + threadsDao.SQLSCRIPT_FIELDDELIMITER + 
					 		FIELD_THREADCOLORFAMILYID + threadsDao.SQLSCRIPT_FIELDDELIMITER + 
					 		FIELD_THREADNAME + threadsDao.SQLSCRIPT_FIELDDELIMITER + 
					 		FIELD_THREADCOLOR + threadsDao.SQLSCRIPT_FIELDDELIMITER + 
					 		FIELD_RED + threadsDao.SQLSCRIPT_FIELDDELIMITER + 
					 		FIELD_GREEN + threadsDao.SQLSCRIPT_FIELDDELIMITER + 
					 		FIELD_BLUE + threadsDao.SQLSCRIPT_FIELDDELIMITER + 
					 		FIELD_THREADISVARIEGATED + threadsDao.SQLSCRIPT_FIELDDELIMITER + 
					 		FIELD_THREADSWATCH + threadsDao.SQLSCRIPT_FIELDDELIMITER + 
					 		FIELD_THREADISDELETED + threadsDao.SQLSCRIPT_FIELDDELIMITER +
					 		FIELD_CHANGECODE + 
					 		") "  
					 	+ threadsDao.SQLSCRIPT_VALUES + "(" 
					 	+ systemDataRow[FIELD_THREADID].ToString() + threadsDao.SQLSCRIPT_FIELDDELIMITER 
					 	+ systemDataRow[FIELD_THREADBRANDID].ToString() + threadsDao.SQLSCRIPT_FIELDDELIMITER 
					 	+ threadsDao.ConvertStringToNumber (systemDataRow[FIELD_THREADCOLORFAMILYID].ToString()) + threadsDao.SQLSCRIPT_FIELDDELIMITER
						+ "'" + fci.FormatStringForSave (systemDataRow[FIELD_THREADNAME].ToString()) + "'" + threadsDao.SQLSCRIPT_FIELDDELIMITER 
						
						+ " '" + threadsDao.ChangeSpecialCharactersForSaving (systemDataRow[FIELD_THREADCOLOR].ToString()) + "'" + threadsDao.SQLSCRIPT_FIELDDELIMITER 
						+ " " + systemDataRow[FIELD_RED].ToString() + threadsDao.SQLSCRIPT_FIELDDELIMITER 
						+ systemDataRow[FIELD_GREEN].ToString() + threadsDao.SQLSCRIPT_FIELDDELIMITER 
						+ systemDataRow[FIELD_BLUE].ToString() + threadsDao.SQLSCRIPT_FIELDDELIMITER 
						+ strThreadisvariegated  + threadsDao.SQLSCRIPT_FIELDDELIMITER 
						+ "'" + systemDataRow[FIELD_THREADSWATCH].ToString().Replace("'", "''") + "'" + threadsDao.SQLSCRIPT_FIELDDELIMITER 
						+ " " + strThreadisdeleted  + threadsDao.SQLSCRIPT_FIELDDELIMITER 
							+ "'" + currentChangeCodeText + "'" + 
					 	") " + threadsDao.SQLSCRIPT_END;
				}
				// The success value stays in this method and is never returned, so neither Create
				// nor Save can report a failed insert.
				bool success = SaveData (sqlScriptSave);
			}
			threadsDao = null;
			fci = null;
			return userDataTable;
		}		
		
		private DataTable Update(DataTable userDataTable, DataRow systemDataRow)
		{
			string currentChangeCodeText = System.Enum.GetName (typeof(easySuiteUpdateDAO_Handler.ChangeCode), easySuiteUpdateDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();
			userDataTable = Update (userDataTable, systemDataRow, currentChangeCodeText);
			return userDataTable;
		}
		
		private DataTable Update(DataTable userDataTable, DataRow systemDataRow, string currentChangeCodeText)
		{
			int id =  System.Convert.ToInt32 (systemDataRow[FIELD_THREADID].ToString());
			easySuiteUpdateDAO_Handler threadsDao = new easySuiteUpdateDAO_Handler();
			CommonFormatFunctions fci = new CommonFormatFunctions();
			// If the key is missing, the write becomes an INSERT through Create, which checks
			// Exists again before inserting.
			bool exists = Exists(id);
			
			if (!exists)
			{
				userDataTable = Create (userDataTable, systemDataRow, currentChangeCodeText);
			}
			else
			{
				string strThreadisvariegated = "false";
				bool threadisvariegated = threadsDao.ConvertStringToBoolean (systemDataRow[FIELD_THREADISVARIEGATED].ToString());
				if (threadisvariegated)
				{
			 		strThreadisvariegated = "true";
				}
				
				string strThreadisdeleted = "false";
				bool threadisdeleted = threadsDao.ConvertStringToBoolean (systemDataRow[FIELD_THREADISDELETED].ToString());
				// The change code is reset only when ISDELETED is true. A row coming from Delete
				// carries DELETE, is flagged deleted, and so is written with the CHANGE code.
				if (threadisdeleted)
				{
			 		strThreadisdeleted = "true";
			 		currentChangeCodeText = System.Enum.GetName (typeof(easySuiteUpdateDAO_Handler.ChangeCode), easySuiteUpdateDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();
				}

				string sqlScriptSave="";
				if (saveSystemThreads)
				{
					// The system form updates only the ten data columns. ISDELETED and CHANGECODE
					// keep whatever they held in the system table.
					sqlScriptSave = 
						threadsDao.SQLSCRIPT_UPDATE + TABLE_NAME + " " + threadsDao.SQLSCRIPT_SET 
								+ FIELD_THREADID + " = " + systemDataRow[FIELD_THREADID].ToString() + threadsDao.SQLSCRIPT_FIELDDELIMITER 
								+ " " + FIELD_THREADBRANDID + " = " + systemDataRow[FIELD_THREADBRANDID].ToString() + threadsDao.SQLSCRIPT_FIELDDELIMITER 
								+ " " + FIELD_THREADCOLORFAMILYID + " = " + systemDataRow[FIELD_THREADCOLORFAMILYID].ToString() + threadsDao.SQLSCRIPT_FIELDDELIMITER 
								+ " " + FIELD_THREADNAME + " = '" + systemDataRow[FIELD_THREADNAME].ToString().Replace("'", "''") + "'" + threadsDao.SQLSCRIPT_FIELDDELIMITER 
								+ " " + FIELD_THREADCOLOR + " = '" + systemDataRow[FIELD_THREADCOLOR].ToString().Replace("'", "''") + "'" + threadsDao.SQLSCRIPT_FIELDDELIMITER 
								+ " " + FIELD_RED + " = " + systemDataRow[FIELD_RED].ToString() + threadsDao.SQLSCRIPT_FIELDDELIMITER 
								+ " " + FIELD_GREEN + " = " + systemDataRow[FIELD_GREEN].ToString() + threadsDao.SQLSCRIPT_FIELDDELIMITER 
								+ " " + FIELD_BLUE + " = " + systemDataRow[FIELD_BLUE].ToString() + threadsDao.SQLSCRIPT_FIELDDELIMITER 
								+ " " + FIELD_THREADISVARIEGATED + " = " + strThreadisvariegated + threadsDao.SQLSCRIPT_FIELDDELIMITER 
								+ " " + FIELD_THREADSWATCH + " = '" + systemDataRow[FIELD_THREADSWATCH].ToString().Replace("'", "''") + "'" 
								+ " " 
							+ threadsDao.SQLSCRIPT_WHERE + FIELD_THREADID + " = " + id + threadsDao.SQLSCRIPT_END;
				}
				else
				{
					sqlScriptSave = 
						threadsDao.SQLSCRIPT_UPDATE + TABLE_NAME + " " + threadsDao.SQLSCRIPT_SET 
								+ FIELD_THREADID + " = " + systemDataRow[FIELD_THREADID].ToString() + threadsDao.SQLSCRIPT_FIELDDELIMITER
								+ " " + FIELD_THREADBRANDID + " = " + systemDataRow[FIELD_THREADBRANDID].ToString() + threadsDao.SQLSCRIPT_FIELDDELIMITER 
								+ " " + FIELD_THREADCOLORFAMILYID + " = " + systemDataRow[FIELD_THREADCOLORFAMILYID].ToString() + threadsDao.SQLSCRIPT_FIELDDELIMITER 
								+ " " + FIELD_THREADNAME + " = '" + systemDataRow[FIELD_THREADNAME].ToString().Replace("'", "''") + "'" + threadsDao.SQLSCRIPT_FIELDDELIMITER 
								+ " " + FIELD_THREADCOLOR + " = '" + systemDataRow[FIELD_THREADCOLOR].ToString().Replace("'", "''") + "'" + threadsDao.SQLSCRIPT_FIELDDELIMITER 
								+ " " + FIELD_RED + " = " + systemDataRow[FIELD_RED].ToString() + threadsDao.SQLSCRIPT_FIELDDELIMITER 
								+ " " + FIELD_GREEN + " = " + systemDataRow[FIELD_GREEN].ToString() + threadsDao.SQLSCRIPT_FIELDDELIMITER 
								+ " " + FIELD_BLUE + " = " + systemDataRow[FIELD_BLUE].ToString() + threadsDao.SQLSCRIPT_FIELDDELIMITER 
								+ " " + FIELD_THREADISVARIEGATED + " = " + strThreadisvariegated + threadsDao.SQLSCRIPT_FIELDDELIMITER 
								+ " " + FIELD_THREADSWATCH + " = '" + systemDataRow[FIELD_THREADSWATCH].ToString().Replace("'", "''") + "'" + threadsDao.SQLSCRIPT_FIELDDELIMITER 
								+ " " + FIELD_THREADISDELETED + " = " + strThreadisdeleted + threadsDao.SQLSCRIPT_FIELDDELIMITER 
								+ " " + FIELD_CHANGECODE + " = '" + currentChangeCodeText + "' "
							+ threadsDao.SQLSCRIPT_WHERE + FIELD_THREADID + " = " + id + threadsDao.SQLSCRIPT_END;
				}
				
				// As in Create, the script result is not passed back.
				bool success = SaveData (sqlScriptSave);
			}
			threadsDao = null;
			fci = null;
			return userDataTable;
		}		
		
		private DataTable Delete(DataTable userDataTable, DataRow systemDataRow)
		{
			string currentChangeCodeText = System.Enum.GetName (typeof(easySuiteUpdateDAO_Handler.ChangeCode), easySuiteUpdateDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();
			// The Original version has to be read before RejectChanges, because the row is still
			// Deleted at this point.
			int id =  System.Convert.ToInt32 (systemDataRow[FIELD_THREADID, DataRowVersion.Original].ToString());
			// RejectChanges undoes the pending delete and any edits, so the writes below use the
			// row's original values with no current-version errors.
			systemDataRow.RejectChanges();
			// Setting the flag changes the row to Modified. Create and Update then write ISDELETED
			// as true, except in the system form, which leaves that column out.
			systemDataRow[FIELD_THREADISDELETED] = true;
			bool exists = Exists(id);
			
			if (!exists)
			{
				// A thread deleted before it was ever stored is still inserted, as a row already
				// flagged deleted.
				userDataTable = Create (userDataTable, systemDataRow, currentChangeCodeText);
			}
			else
			{
				userDataTable = Update (userDataTable, systemDataRow, currentChangeCodeText);
			}
			// The row is marked Deleted again, so the caller's table shows the same state it sent
			// in while the database keeps a flagged copy.
			systemDataRow.Delete();
			return userDataTable;
		}
		#endregion
		
		#region "finds"
		/// <summary>
		/// This returns an empty array when no row has the id. It returns null when the query gives
		/// back no table or a table without THREADID.
		/// </summary>
		public DataRow[] Find(int id)
		{
			 easySuiteUpdateDAO_Handler threadsDao = new easySuiteUpdateDAO_Handler();
			 string sqlScriptSelect = getMainSelectScript(); //FIND
			 sqlScriptSelect += threadsDao.SQLSCRIPT_WHERE + FIELD_THREADID + " = "  + id;
			 DataTable userDataTable = threadsDao.GetUserDataTable(sqlScriptSelect, TABLE_NAME);
			 DataRow[] currentDataRow=null;
			 if (userDataTable != null)
			 {
			 	if (userDataTable.Columns.Contains(FIELD_THREADID))
			 	{
			 		currentDataRow = userDataTable.Select (FIELD_THREADID + " = " + id);
			 	}
			 }	
			 
			 threadsDao = null;
			 userDataTable = null;
			 return currentDataRow;
		}	

		public bool Exists(int id)
		{
			 bool exists=false;
			 DataRow[] currentRows = Find (id);
			 // The test is on the array length. Several rows sharing one id still count as a
			 // single true.
			 if (currentRows.Length > 0)
			 {
			  	exists = true;
			 }
			 return exists;
		}	
		#endregion
		
		#region " private functions "
		private string getIdListScript(string idList)
		{
			 // Null and empty lists come back unchanged. Callers then build IN () or IN (null
			 // text) from them.
			 if (idList == null || idList == "")
			 {
			 	return idList;
			 }
			 string[] items = idList.Split(',');
			 for (int i=0;i<items.Length;i++)
			 {
			 	// Each entry is trimmed and parsed with the invariant culture. For example " 3,
			 	// 12" becomes "3,12", and an entry such as "x" throws FormatException.
			 	items[i] = int.Parse (items[i].Trim(), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture).ToString (System.Globalization.CultureInfo.InvariantCulture);
			 }
			 return string.Join (",", items);
		}
		
		private string getColorWhereClause(string swatch, decimal matchingPercentage)
		{
			 easySuiteUpdateDAO_Handler threadsDao = new easySuiteUpdateDAO_Handler();
			 string returnValue = "";
			 // matchingPercentage is a fraction, and Convert.ToInt32 rounds half to even. For 0.9:
			 // 255 × 0.9 = 229.5, which rounds to 230, so the range is 25. A value of 1 gives
			 // range 0, an exact match, and 0 gives range 255, so anything matches.
			 int colorRange = 255 - System.Convert.ToInt32 (new decimal(255) * matchingPercentage);
			 int red = 0;
			 int green = 0;
			 int blue = 0;
			 
			 // A swatch with no slash is a single red,green,blue triple.
			 if (swatch.IndexOf("/") == -1)
			 {
			 	string[] colorArray = swatch.Split(System.Convert.ToChar (","));
			 	// A missing or non-numeric component stays 0. For example "120,,x" searches around
			 	// red 120, green 0 and blue 0.
			 	if (colorArray.Length > 0 && threadsDao.IsNumber (colorArray[0]))
			 	{
			 		red = System.Convert.ToInt32 (colorArray[0]);
			 	}
			 	if (colorArray.Length > 1 && threadsDao.IsNumber (colorArray[1]))
			 	{
			 		green = System.Convert.ToInt32 (colorArray[1]);
			 	}
			 	if (colorArray.Length > 2 && threadsDao.IsNumber (colorArray[2]))
			 	{
			 		blue = System.Convert.ToInt32 (colorArray[2]);
			 	}
			 	// The three channel tests are joined with OR, so a thread matches when any one
			 	// channel is within range, not all three.
			 	returnValue += getColorWhereClause (FIELD_RED, red, colorRange);
			 	returnValue += threadsDao.SQLSCRIPT_OR + getColorWhereClause (FIELD_GREEN, green, colorRange);
			 	returnValue += threadsDao.SQLSCRIPT_OR + getColorWhereClause (FIELD_BLUE, blue, colorRange);
			 }
			 else
			 {
				 // A slash separates several triples. Each triple gets its own parenthesised OR
				 // group, and the groups are joined with OR as well.
				 string[] swatchArray = swatch.Split(System.Convert.ToChar ("/"));
				 string[] tempSwatchArray=null;
				 for (int i=0;i<swatchArray.Length;i++)
				 {
				 	tempSwatchArray = swatchArray[i].Split(System.Convert.ToChar (","));
				 	// There is no IsNumber check in this path. A triple with fewer than three
				 	// parts throws IndexOutOfRangeException, and a non-numeric part throws
				 	// FormatException.
				 	red = System.Convert.ToInt32 (tempSwatchArray[0]);
				 	green = System.Convert.ToInt32 (tempSwatchArray[1]);
				 	blue = System.Convert.ToInt32 (tempSwatchArray[2]);
				 	returnValue += threadsDao.SQLSCRIPT_LEFT_PARENTHESIS;
				 		returnValue += getColorWhereClause (FIELD_RED, red, colorRange);
				 		returnValue += threadsDao.SQLSCRIPT_OR + getColorWhereClause (FIELD_GREEN, green, colorRange);
				 		returnValue += threadsDao.SQLSCRIPT_OR + getColorWhereClause (FIELD_BLUE, blue, colorRange);
					returnValue += threadsDao.SQLSCRIPT_RIGHT_PARENTHESIS + threadsDao.SQLSCRIPT_OR;
				 }
				 // The loop leaves an extra OR after the last group, and removing SQLSCRIPT_OR's
				 // own length takes off exactly that text.
				 returnValue = returnValue.Substring (0, returnValue.Length - threadsDao.SQLSCRIPT_OR.Length) ;
			 }
			 // The outer parentheses keep the OR chain together when callers join it to other
			 // filters with AND.
			 returnValue = threadsDao.SQLSCRIPT_LEFT_PARENTHESIS + returnValue + threadsDao.SQLSCRIPT_RIGHT_PARENTHESIS;
			 
			 threadsDao = null;
			 return returnValue;
		}	
		
		private string getColorWhereClause(string fieldName, int color, int range)
		{
			 easySuiteUpdateDAO_Handler threadsDao = new easySuiteUpdateDAO_Handler();
			 string returnValue = "";
			 
			 // The bounds are clamped to 0–255. With color 10 and range 25, the start -15 becomes
			 // 0. With color 240, the end 265 becomes 255.
			 int startRange = color - range;
			 if (startRange < 0)
			 {
			 	startRange = 0;
			 }
			 
			 int endRange = color + range;
			 if (endRange > 255)
			 {
			 	endRange = 255;
			 }
			 
			 // For RED, color 100 and range 25, this reads (RED >= 75 AND RED <= 125), with the
			 // words taken from the handler's AND and parenthesis text.
			 returnValue = threadsDao.SQLSCRIPT_LEFT_PARENTHESIS + fieldName + " >= " + startRange + threadsDao.SQLSCRIPT_AND + fieldName + " <= " + endRange + threadsDao.SQLSCRIPT_RIGHT_PARENTHESIS;
			 
			 threadsDao = null;
			 return returnValue;
		}	
		#endregion

	}
}
