/*
 * Moves trial records between an in-memory DataTable and the TRIAL table of the user database over
 * ODBC. Save walks the caller's rows, and SaveData turns each pending row state into an insert,
 * update or delete. Update first calls Exists, which runs Find, and creates the record instead
 * when the id is absent. Read queries all start from getMainSelectScript with a WHERE clause
 * appended, while inserts and updates go through ExecuteCommand with positional parameters.
 * Handlers are created per call rather than kept in fields, and ExecuteCommand opens a fresh
 * connection for each statement.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Windows.Forms;
using QuanoLix.easySuite.IOFunctions;

namespace QuanoLix.easySuite.UpdateDAO
{
public class UserTrials
{
	public DataTable currentDataTable;
	
	/// <summary>
	/// Table name used in every generated SELECT, INSERT, UPDATE and DELETE statement.
	/// </summary>
	public readonly string TABLE_NAME = "TRIAL";
    public readonly string PLURAL_TABLE_NAME = "TRIALS";
    
    //FIELD VARIABLES
    public readonly string FIELD_TRIALID = "TRIALID";
    public readonly string FIELD_TRIALMODULEID = "TRIALMODULEID";
    public readonly string FIELD_TRIALDAYSLEFT = "TRIALDAYSLEFT";
    public readonly string FIELD_TRIALISEXPIRED = "TRIALISEXPIRED";
    public readonly string FIELD_TRIALFILENAME = "TRIALFILENAME";
    public readonly string FIELD_TRIALEXTENDED = "TRIALEXTENDED";
    public readonly string FIELD_TRIALISDELETED = "TRIALISDELETED";
    /// <summary>
    /// Not a stored column in the statements built here: the select script returns an empty string
    /// literal under this alias, and inserts and updates never write it.
    /// </summary>
    public readonly string FIELD_CHANGECODE = "CHANGECODE";
    
    //CONSTRUCTORS
    public UserTrials()
    {
    }

    //METHODS
    public DataTable Load(DataTable systemDataTable)
    {
    	easySuiteUpdateDAO_Handler currentHandler = new easySuiteUpdateDAO_Handler();
		// Runs the unfiltered select; the value handed back is the same systemDataTable reference
		// the caller passed in, not the queried rows.
		String SQLScript = getMainSelectScript();
		DataTable recordsDataTable = currentHandler.GetUserDataTable(SQLScript, TABLE_NAME);
    	
    	currentHandler = null;
    	recordsDataTable = null;
    	return systemDataTable;
    }
    
    public DataTable Load(DataTable systemDataTable, int id)
    {
    	easySuiteUpdateDAO_Handler currentHandler = new easySuiteUpdateDAO_Handler();
    	String SQLScript = getMainSelectScript();
    	// Relies on the select script ending in a space so the WHERE clause can be appended
    	// directly; id is an int and is written unquoted, e.g. id 7 gives TRIALID = 7.
    	SQLScript = SQLScript + currentHandler.SQLSCRIPT_WHERE + 
    		FIELD_TRIALID + " = " + id;
    	DataTable recordsDataTable = currentHandler.GetUserDataTable(SQLScript, TABLE_NAME);
    	
    	currentHandler = null;
    	recordsDataTable = null;
    	return systemDataTable;
    }
    
    /// <summary>
    /// Lists the seven stored trial columns plus an empty string literal aliased as CHANGECODE,
    /// using the handler's keyword and delimiter constants; the trailing space after the table name
    /// lets callers append a WHERE clause.
    /// </summary>
    private String getMainSelectScript()
    {
    	easySuiteUpdateDAO_Handler currentHandler = new easySuiteUpdateDAO_Handler();
		String SQLScript = currentHandler.SQLSCRIPT_SELECT + 
			FIELD_TRIALID + currentHandler.SQLSCRIPT_FIELDDELIMITER + 
			FIELD_TRIALMODULEID + currentHandler.SQLSCRIPT_FIELDDELIMITER + 
			FIELD_TRIALDAYSLEFT + currentHandler.SQLSCRIPT_FIELDDELIMITER + 
			FIELD_TRIALISEXPIRED + currentHandler.SQLSCRIPT_FIELDDELIMITER + 
			FIELD_TRIALFILENAME + currentHandler.SQLSCRIPT_FIELDDELIMITER + 
			FIELD_TRIALEXTENDED + currentHandler.SQLSCRIPT_FIELDDELIMITER + 
			FIELD_TRIALISDELETED + currentHandler.SQLSCRIPT_FIELDDELIMITER + 
			"''" + currentHandler.SQLSCRIPT_AS + FIELD_CHANGECODE + " " +
			currentHandler.SQLSCRIPT_FROM +
				TABLE_NAME + " ";
		currentHandler = null;
		return SQLScript;
    }
    
    /// <summary>
    /// Sends every caller row whose state is not Unchanged through SaveData one at a time, then
    /// accepts changes on the freshly queried user table; it returns true whatever the individual
    /// statements did, and the caller's table keeps its row states.
    /// </summary>
    public bool Save(DataTable systemDataTable)
    {
    	easySuiteUpdateDAO_Handler currentHandler = new easySuiteUpdateDAO_Handler();
    	String SQLScript = getMainSelectScript();
		DataTable userDataTable = currentHandler.GetUserDataTable(SQLScript, TABLE_NAME);
			
		if (systemDataTable != null)
		{
			foreach(DataRow systemDataRow in systemDataTable.Rows)
			{
				if (systemDataRow.RowState != DataRowState.Unchanged)
				{
					userDataTable = SaveData(userDataTable, systemDataRow);
				}
			}
		}
    	
		if (userDataTable != null)
		{
			//now all record changes have been saved accept the changes
	    	userDataTable.AcceptChanges();
		}
    	
    	currentHandler = null;
    	userDataTable = null;
    	return true;
    }
    
    /// <summary>
    /// Saves only the first caller row whose TRIALID equals id, and only when that row is pending;
    /// a table without a TRIALID column or without a match is returned as it came in.
    /// </summary>
    public DataTable Save(DataTable systemDataTable, int id)
    {
    	easySuiteUpdateDAO_Handler currentHandler = new easySuiteUpdateDAO_Handler();
    	String SQLScript = getMainSelectScript();
    	SQLScript = SQLScript + currentHandler.SQLSCRIPT_WHERE + 
    		FIELD_TRIALID + " = " + id;
    	DataTable userDataTable = currentHandler.GetUserDataTable(SQLScript, TABLE_NAME);
    	
    	if (systemDataTable != null)
    	{
    		if (systemDataTable.Columns.Contains(FIELD_TRIALID))
    		{
	    		// DataTable expression filter, e.g. id 7 gives "TRIALID = 7"; the WHERE on the
	    		// query above does not narrow the caller's own table.
	    		DataRow[] currentDataRows = systemDataTable.Select(FIELD_TRIALID + " = " + id);
				if (currentDataRows != null)
				{
					if (currentDataRows.Length > 0)
					{
						if (currentDataRows[0].RowState != DataRowState.Unchanged)
						{
							userDataTable = SaveData(userDataTable, currentDataRows[0]);
						}
					}
				}
    		}
    	}
    	
    	currentHandler = null;
    	userDataTable = null;
    	return systemDataTable;
    }
    
    /// <summary>
    /// Maps a row state to a statement: Added inserts, Deleted deletes, and Modified deletes when
    /// TRIALISDELETED converts to true but updates otherwise. Unchanged and Detached rows fall to
    /// default and are skipped; userDataTable is only passed through.
    /// </summary>
    private DataTable SaveData(DataTable userDataTable, 
    	DataRow systemDataRow)
    {
    	if (systemDataRow != null)
    	{
	    	easySuiteUpdateDAO_Handler currentHandler = new easySuiteUpdateDAO_Handler();
			if (systemDataRow != null)
			{
				switch(systemDataRow.RowState)
				{
					case DataRowState.Added:
					{
						userDataTable = Create(userDataTable, systemDataRow);
						break;
					}
					case DataRowState.Modified:
					{
						bool isDeleted = currentHandler.ConvertStringToBoolean(systemDataRow[FIELD_TRIALISDELETED].ToString());
						if (isDeleted)
						{
							userDataTable = Delete(userDataTable, systemDataRow);
						}
						else
						{
							userDataTable = Update(userDataTable, systemDataRow);
						}
						break;
					}
					case DataRowState.Deleted:
					{
						userDataTable = Delete(userDataTable, systemDataRow);
						break;
					}
					default:
						break;
				}
			}
			currentHandler = null;
    	}
    	
    	return userDataTable;
    }
    
    private DataTable Create(DataTable userDataTable, 
    	DataRow systemDataRow)
    {
    	String currentChangeCodeText = Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode), easySuiteUpdateDAO_Handler.ChangeCode.ADD).ToString().ToUpper();
    	userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
    	return userDataTable;
    }
    
    private DataTable Create(DataTable userDataTable, 
    	DataRow systemDataRow,
    	String currentChangeCodeText)
    {
    	int id = Convert.ToInt32(systemDataRow[FIELD_TRIALID].ToString());
    	
		//load up the connectionstring
		easySuiteUpdateDAO_Handler currentHandler = new easySuiteUpdateDAO_Handler();
    	
    	// The six ? markers are bound by position, so this column list and the argument order
    	// given to ExecuteCommand must stay aligned; TRIALISDELETED is not part of the insert.
    	String SQLScript = currentHandler.SQLSCRIPT_CREATE + 
			TABLE_NAME + 
    		" (" + FIELD_TRIALID + currentHandler.SQLSCRIPT_FIELDDELIMITER + 
    		FIELD_TRIALMODULEID + currentHandler.SQLSCRIPT_FIELDDELIMITER + 
    		FIELD_TRIALDAYSLEFT + currentHandler.SQLSCRIPT_FIELDDELIMITER + 
    		FIELD_TRIALISEXPIRED + currentHandler.SQLSCRIPT_FIELDDELIMITER + 
    		FIELD_TRIALFILENAME + currentHandler.SQLSCRIPT_FIELDDELIMITER + 
    		FIELD_TRIALEXTENDED + 
    			") " +
    		currentHandler.SQLSCRIPT_VALUES + "(" +
    		"? " + 
    		currentHandler.SQLSCRIPT_FIELDDELIMITER + 
    		"?" + 
    		currentHandler.SQLSCRIPT_FIELDDELIMITER + 
    		" ?" +  
    		currentHandler.SQLSCRIPT_FIELDDELIMITER + 
    		" ?" + 
    		currentHandler.SQLSCRIPT_FIELDDELIMITER + 
    		" ? " + currentHandler.SQLSCRIPT_FIELDDELIMITER + 
    		" ?" + 
    		") " +
    		currentHandler.SQLSCRIPT_END;
		// The file name is passed as its ToString text, so a DBNull file name is stored as an
		// empty string rather than NULL.
		bool isSaved = ExecuteCommand(SQLScript, currentHandler.UserConnectionString,
			systemDataRow[FIELD_TRIALID],
			systemDataRow[FIELD_TRIALMODULEID],
			systemDataRow[FIELD_TRIALDAYSLEFT],
			systemDataRow[FIELD_TRIALISEXPIRED],
			systemDataRow[FIELD_TRIALFILENAME].ToString(),
			systemDataRow[FIELD_TRIALEXTENDED]);
		
    	return userDataTable;
    }
    
    private DataTable Update(DataTable userDataTable, 
    	DataRow systemDataRow)
    {
    	String currentChangeCodeText = Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode), easySuiteUpdateDAO_Handler.ChangeCode.CHANGE).ToString().ToUpper();
    	userDataTable = Update(userDataTable, systemDataRow, currentChangeCodeText);
    	return userDataTable;
    }
    
    private DataTable Update(DataTable userDataTable, 
    	DataRow systemDataRow,
    	String currentChangeCodeText)
    {
    	int id = Convert.ToInt32(systemDataRow[FIELD_TRIALID].ToString());
    	
		//load up the connectionstring
		easySuiteUpdateDAO_Handler currentHandler = new easySuiteUpdateDAO_Handler();
		
    	// Exists runs a full Find query, so each update costs a select before the write; when no
    	// row matches, the update becomes an insert.
    	bool thisExists = Exists(id);
    	
    	if (thisExists == false)
    	{
    		//if it doesn't exist create it
    		//because we know that it is an update change code so we at least need to create it
    		userDataTable = Create(userDataTable, systemDataRow, currentChangeCodeText);
    	}
    	else
    	{
	    	//proceed with the regular updating ritual
	    	String SQLScript = currentHandler.SQLSCRIPT_UPDATE + 
				TABLE_NAME + " " +
		    	currentHandler.SQLSCRIPT_SET + 
		    	FIELD_TRIALID + " = " + 
		    	"?" + currentHandler.SQLSCRIPT_FIELDDELIMITER + 
		    	" " + FIELD_TRIALMODULEID + " = " + 
		    	"?" + currentHandler.SQLSCRIPT_FIELDDELIMITER + 
		    	" " + FIELD_TRIALDAYSLEFT + " = " + 
		    	"?" + currentHandler.SQLSCRIPT_FIELDDELIMITER + 
		    	" " + FIELD_TRIALISEXPIRED + " = " + 
		    	"?" + currentHandler.SQLSCRIPT_FIELDDELIMITER + 
		    	" " + FIELD_TRIALFILENAME + " = " + 
		    	"? " + currentHandler.SQLSCRIPT_FIELDDELIMITER + 
		    	" " + FIELD_TRIALEXTENDED + " = " + 
		    	"? " + 
		    
		    	currentHandler.SQLSCRIPT_WHERE + 
		    	FIELD_TRIALID + " = " + id + " " +
		    	currentHandler.SQLSCRIPT_END;
			// Arguments follow the SET order with TRIALID first, so a changed id is written too;
			// the WHERE id is concatenated into the text rather than bound, e.g. id 7 ends the
			// statement with TRIALID = 7.
			bool currentCreateResponse = ExecuteCommand(SQLScript, currentHandler.UserConnectionString,
				systemDataRow[FIELD_TRIALID],
				systemDataRow[FIELD_TRIALMODULEID],
				systemDataRow[FIELD_TRIALDAYSLEFT],
				systemDataRow[FIELD_TRIALISEXPIRED],
				systemDataRow[FIELD_TRIALFILENAME].ToString(),
				systemDataRow[FIELD_TRIALEXTENDED]);
    	}
    	
		currentHandler = null;
    	return userDataTable;
    }
    
    private DataTable Delete(DataTable userDataTable, 
    	DataRow systemDataRow)
    {
    	String currentChangeCodeText = Enum.GetName(typeof(easySuiteUpdateDAO_Handler.ChangeCode), easySuiteUpdateDAO_Handler.ChangeCode.DELETE).ToString().ToUpper();
    	// Converts the row's TRIALID text to int; a DBNull or non-numeric value makes
    	// Convert.ToInt32 throw FormatException out through SaveData and Save.
    	int id = Convert.ToInt32(systemDataRow[FIELD_TRIALID].ToString());
    	
		//load up the connectionstring
		easySuiteUpdateDAO_Handler currentHandler = new easySuiteUpdateDAO_Handler();
    	
		// Here the id is quoted, e.g. TRIALID = '7', and the statement runs through the handler's
		// ExecuteScript rather than ExecuteCommand.
		String SQLScript = currentHandler.SQLSCRIPT_DELETE +
			TABLE_NAME + " " +
			currentHandler.SQLSCRIPT_WHERE + 
	    	FIELD_TRIALID + " = '" +
	    	id + "' " +
	    	currentHandler.SQLSCRIPT_END;
		bool isDeleted = currentHandler.ExecuteScript(SQLScript, currentHandler.UserConnectionString);
		
    	return userDataTable;
    }
    
    /// <summary>
    /// Queries by id, then filters the result again in memory. Returns the first matching row, or
    /// null when the query yields no table, the column is missing or nothing matches.
    /// </summary>
    public DataRow Find(int id)
    {
    	DataRow currentDataRow = null;
    	easySuiteUpdateDAO_Handler currentHandler = new easySuiteUpdateDAO_Handler();
    	String SQLScript = getMainSelectScript();
    	SQLScript = SQLScript + currentHandler.SQLSCRIPT_WHERE + 
    		FIELD_TRIALID + " = " + id;
    	DataTable currentDataTable = currentHandler.GetUserDataTable(SQLScript, TABLE_NAME);
    	
    	DataRow[] currentDataRows = null;
    	if (currentDataTable != null)
    	{
    		if (currentDataTable.Columns.Contains(FIELD_TRIALID))
    		{
    			currentDataRows = currentDataTable.Select(FIELD_TRIALID + " = " + id);
    		}
    	}
    	if (currentDataRows != null && currentDataRows.Length > 0) currentDataRow = currentDataRows[0];
    	
    	currentHandler = null;
    	return currentDataRow;

    }
    
    /// <summary>
    /// Same pattern keyed on TRIALMODULEID; when several trials share a module, the first row the
    /// query returns is the one given back.
    /// </summary>
    public DataRow FindByModule(int moduleid)
    {
    	DataRow currentDataRow = null;
    	easySuiteUpdateDAO_Handler currentHandler = new easySuiteUpdateDAO_Handler();
    	String SQLScript = getMainSelectScript();
    	SQLScript = SQLScript + currentHandler.SQLSCRIPT_WHERE + 
    		FIELD_TRIALMODULEID + " = " + moduleid;
    	DataTable currentDataTable = currentHandler.GetUserDataTable(SQLScript, TABLE_NAME);
    	
		if (currentDataTable != null)
		{
	    	if (currentDataTable.Columns.Contains(FIELD_TRIALMODULEID))
	    	{
	    		DataRow[] currentDataRows = currentDataTable.Select(FIELD_TRIALMODULEID + " = " + moduleid);
				if (currentDataRows != null)
				{
					if (currentDataRows.Length > 0)
					{
						currentDataRow = currentDataRows[0];
					}
				}
	    	}
		}
    	
    	currentHandler = null;
    	return currentDataRow;
    }
    
    /// <summary>
    /// Adds the values in the order given; OdbcCommand binds ? markers by position, so every
    /// parameter can share the name "?". C# nulls become DBNull.Value, the form ADO.NET uses for
    /// SQL NULL. An exception from opening, binding or executing is caught and reported as false,
    /// and the using blocks have already disposed the command and connection by then.
    /// </summary>
    private bool ExecuteCommand(String SQLScript, String connectionString, params object[] values)
    {
    	try
    	{
    		using (OdbcConnection connection = new OdbcConnection(connectionString))
    		using (OdbcCommand command = new OdbcCommand(SQLScript, connection))
    		{
    			foreach (object value in values)
    			{
    				command.Parameters.AddWithValue("?", value ?? DBNull.Value);
    			}
    			connection.Open();
    			command.ExecuteNonQuery();
    		}
    		return true;
    	}
    	catch (Exception)
    	{
    		return false;
    	}
    }
    
    /// <summary>
    /// Delegates to Find, so each call issues a full select against the user database.
    /// </summary>
    public bool Exists(int id)
    {
    	bool exists = false;
    	DataRow currentrow = Find(id);
    	if (currentrow != null) exists = true;
    	return exists;
    }
}
}
