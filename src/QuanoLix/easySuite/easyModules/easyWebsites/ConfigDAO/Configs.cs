using System;
using System.Data ;
using System.Data.OleDb;

namespace QuanoLix.easySuite.easyModules.easyWebsites.ConfigDAO
{
	/// <summary>
	/// Data access for configuration key/value rows; every successful Load variant replaces
	/// currentDataTable, which the Find methods then search.
	/// </summary>
	public class Configs
	{		
		/// <summary>Name of this source module</summary>
		private	const	string MODULENAME									=	"Configs.cs";
		
		/// <summary>The most recently loaded or searched DataTable</summary>
		public System.Data.DataTable 	currentDataTable;

		/// <summary>The overall table name. Good for using when validating a DataTable by checking the DataTable.TableName property</summary>
		public readonly string TABLE_NAME							=	"CONFIG";
		/// <summary>The overall plural of the table name (i.e. it's just an "S" appended to the end of the normal TABLE_NAME</summary>
		public readonly string PLURAL_TABLE_NAME					=	"CONFIGS";
		//
		// Field Name Constants
		//
		/// <summary>Field Name: KeyID</summary>
		public readonly string FIELD_KEYID							=	"KEYID";
		/// <summary>Field Name: ModuleID</summary>
		public readonly string FIELD_MODULEID						=	"MODULEID";
		/// <summary>Field Name: KeyName</summary>
		public readonly string FIELD_KEYNAME						=	"KEYNAME";
		/// <summary>Field Name: KeyValue</summary>
		public readonly string FIELD_KEYVALUE						=	"KEYVALUE";
		//
		// Query Name Constants
		//
		/// <summary>Query Name: [CONFIG_SELECT]</summary>
		public readonly string SP_SELECT							=	"CONFIG_SELECT";
		/// <summary>Query Name: [CONFIG_SELECT_ALL]</summary>
		public readonly string SP_SELECT_ALL						=	"CONFIG_SELECT_ALL";
		/// <summary>Query Name: [CONFIG_SELECT_BYNAME]</summary>
		public readonly string SP_SELECT_BYNAME						=	"CONFIG_SELECT_BYNAME";
		/// <summary>Query Name: [CONFIG_SELECT_BYMODULE]</summary>
		public readonly string SP_SELECT_BYMODULE					=	"CONFIG_SELECT_BYMODULE";
		/// <summary>Query Name: [CONFIG_INSERT]</summary>
		public readonly string SP_INSERT							=	"CONFIG_INSERT";
		/// <summary>Query Name: [CONFIG_UPDATE]</summary>
		public readonly string SP_UPDATE							=	"CONFIG_UPDATE";
		/// <summary>Query Name: [CONFIG_DELETE]</summary>
		public readonly string SP_DELETE							=	"CONFIG_DELETE";
		//
		// Field ID Condstants
		//
		/// <summary>Field (Column) Index: KeyID</summary>
		public readonly int KEYID_INDEX								=	0;
		/// <summary>Field (Column) Index: ModuleID</summary>
		public readonly int KEYMODULEID_INDEX						=	1;
		/// <summary>Field (Column) Index: KeyName</summary>
		public readonly int KEYNAME_INDEX							=	2;
		/// <summary>Field (Column) Index: KeyValue</summary>
		public readonly int KEYVALUE_INDEX							=	3;
		//
		// Stored Procedure Parameter Constants
		//
		/// <summary>Parameter Name: @KeyID</summary>
		public readonly string KEYID_PARAMETERNAME					=	"@KeyID";
		/// <summary>Parameter Name: @ModuleID</summary>
		public readonly string KEYMODULEID_PARAMETERNAME			=	"@ModuleID";
		/// <summary>Parameter Name: @KeyName</summary>
		public readonly string KEYNAME_PARAMETERNAME				=	"@KeyName";
		/// <summary>Parameter Name: @KeyValue</summary>
		public readonly string KEYVALUE_PARAMETERNAME				=	"@KeyValue";
				

		//
		/// <summary>Default Constructor (null call)</summary>
		public Configs() {}  
				

		//
		//	Methods
		//
		/// <summary>Retrieves all records</summary>
		/// <returns>An all-encompassing DataTable object</returns>
		/// <remarks>Usage example: 
		/// <code>C#
		///		System.Data.DataTable allRecordsDataTable;
		///		allRecordsDataTable = Configs.Load();
		/// </code>
		/// <code>VB.Net
		///		Dim allRecordsDataTable as System.Data.DataTable
		///		allRecordsDataTable = Configs.Load()
		/// </code></remarks>
		public System.Data.DataTable Load()
		{
			// instantiate the sql trasport/retrieval handler
			easyWebsitesConfigDAO_Handler currentHandler  = new easyWebsitesConfigDAO_Handler();
			
			// load up the return value
			System.Data.DataTable returnDataTable = currentHandler.GetSystemDataTable ( this.SP_SELECT_ALL, null, this.TABLE_NAME );
			// A null result leaves the earlier currentDataTable untouched and is handed back to
			// the caller as null.
			if ( returnDataTable != null ) 
			{
				// build the datatable in memory
				returnDataTable.TableName = this.TABLE_NAME;
				// The loaded table becomes the shared search target for later Find and
				// FindByModuleID calls.
				this.currentDataTable = returnDataTable;
				// AcceptChanges leaves all rows in the Unchanged state right after loading.
				this.currentDataTable.AcceptChanges ();
			}    
			
			// memory clean-up
			currentHandler = null;

			// return value
			return returnDataTable;
		}  

		/// <summary>Retrieves the specified id's single record</summary>
		/// <param name="id">The unique database key to use as the first where clause</param>
		/// <returns>Returns a DataTable with the record of the specified id</returns>
		/// <remarks>Usage example: 
		/// <code>C#
		///		System.Data.DataTable singleRecordDataTable;
		///		singleRecordDataTable = Configs.Load( int id );
		/// </code>
		/// <code>VB.Net
		///		Dim singleRecordDataTable as System.Data.DataTable
		///		singleRecordDataTable = Configs.Load( id As Integer )
		/// </code></remarks>
		public System.Data.DataTable Load(int id)
		{
			// instantiate the sql trasport/retrieval handler
			easyWebsitesConfigDAO_Handler currentHandler  = new easyWebsitesConfigDAO_Handler();
			
			// populate the parameters
			System.Data.OleDb.OleDbParameter[] theParameters = new System.Data.OleDb.OleDbParameter[1];	// 1 param(s) total
			// The id is passed as a typed OLE DB parameter, not concatenated into text.
			System.Data.OleDb.OleDbParameter idParameter = new System.Data.OleDb.OleDbParameter ( KEYID_PARAMETERNAME , id );
			// KEYID_INDEX is 0, matching the single-element array.
			theParameters[this.KEYID_INDEX] = idParameter;

			// load up the return value
			System.Data.DataTable returnDataTable = currentHandler.GetSystemDataTable ( this.SP_SELECT, theParameters, this.TABLE_NAME );
			if ( returnDataTable != null ) 
			{
				// build the datatable in memory
				returnDataTable.TableName = this.TABLE_NAME;
				this.currentDataTable = returnDataTable;
				this.currentDataTable.AcceptChanges ();
			}    
			
			// memory clean-up
			currentHandler = null;

			// return value
			return returnDataTable;
		}  

		/// <summary>Retrieves the record with the specified key name</summary>
		/// <param name="name">The key name to use as the first where clause</param>
		/// <returns>Returns a DataTable with the record of the specified key name</returns>
		/// <remarks>Usage example: 
		/// <code>C#
		///		System.Data.DataTable singleRecordDataTable;
		///		singleRecordDataTable = Configs.Load( string name );
		/// </code>
		/// <code>VB.Net
		///		Dim singleRecordDataTable as System.Data.DataTable
		///		singleRecordDataTable = Configs.Load( name As String )
		/// </code></remarks>
		public System.Data.DataTable Load(string name)
		{
			// instantiate the sql trasport/retrieval handler
			easyWebsitesConfigDAO_Handler currentHandler  = new easyWebsitesConfigDAO_Handler();
			
			// populate the parameters
			QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions formatter = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();
			System.Data.OleDb.OleDbParameter[] theParameters = new System.Data.OleDb.OleDbParameter[1];	// 1 param(s) total
			// The key name is formatted with FormatStringForSave before being sent, so lookups
			// depend on that formatting agreeing with the stored values.
			System.Data.OleDb.OleDbParameter idParameter = new System.Data.OleDb.OleDbParameter ( KEYNAME_PARAMETERNAME , formatter.FormatStringForSave( name ) );
			// Index 0 holds the only parameter, despite the id-named constant.
			theParameters[this.KEYID_INDEX] = idParameter;

			// load up the return value
			System.Data.DataTable returnDataTable = currentHandler.GetSystemDataTable ( this.SP_SELECT_BYNAME, theParameters, this.TABLE_NAME );
			if ( returnDataTable != null ) 
			{
				// build the datatable in memory
				returnDataTable.TableName = this.TABLE_NAME;
				this.currentDataTable = returnDataTable;
				this.currentDataTable.AcceptChanges ();
			}    
			
			// memory clean-up
			currentHandler = null;

			// return value
			return returnDataTable;
		}  




		/// <summary>Retrieves all records  in the Configs system based off of the ModuleID</summary>
		/// <param name="moduleid">The ModuleID whose records are retrieved</param>
		/// <returns>An all-encompassing DataTable object</returns>
		/// <remarks>Usage example: 
		/// <code>C#
		///		System.Data.DataTable allRecordsDataTable;
		///		allRecordsDataTable = Configs.LoadByModule ( 1 );
		/// </code>
		/// <code>VB.Net
		///		Dim allRecordsDataTable as System.Data.DataTable
		///		allRecordsDataTable = Configs.LoadByModule ( 1 )
		/// </code></remarks>
		public System.Data.DataTable LoadByModule (int moduleid)
		{
			// instantiate the sql trasport/retrieval handler
			easyWebsitesConfigDAO_Handler currentHandler  = new easyWebsitesConfigDAO_Handler();
			
			// populate the parameters
			System.Data.OleDb.OleDbParameter[] theParameters = new System.Data.OleDb.OleDbParameter[1];	// 1 param(s) total
			// The module id goes to CONFIG_SELECT_BYMODULE, which returns every key belonging to
			// that module.
			System.Data.OleDb.OleDbParameter idParameter = new System.Data.OleDb.OleDbParameter ( KEYMODULEID_PARAMETERNAME , moduleid );
			// KEYID_INDEX (0) is used as the slot for the module parameter because it is the only
			// entry in the array.
			theParameters[this.KEYID_INDEX] = idParameter;

			// load up the return value
			System.Data.DataTable returnDataTable = currentHandler.GetSystemDataTable ( this.SP_SELECT_BYMODULE, theParameters, this.TABLE_NAME );
			// On a null result the caller receives null and currentDataTable is not changed.
			if ( returnDataTable != null ) 
			{
				// build the datatable in memory
				returnDataTable.TableName = this.TABLE_NAME;
				this.currentDataTable = returnDataTable;
				// Rows are accepted so the module set starts out with no pending changes.
				this.currentDataTable.AcceptChanges ();
			}    
			
			// memory clean-up
			currentHandler = null;

			// return value
			return returnDataTable;
		}    





		/// <summary>Looks up a specific row based off of the passed in primarykeyid field</summary>
		/// <param name="dataTable">The DataTable to search</param>
		/// <param name="id">An int representing the KeyID of the row we're trying to retrieve</param>
		/// <returns>The DataRow representing the row from the database field</returns>
		/// <remarks>Usage example: 
		/// <code>C#
		///		Data.DataRow myRow;
		///		myRow = Configs.Find ( currentDataTable, 1 );
		/// </code>
		/// <code>VB.Net
		///		Dim myRow as Data.DataRow
		///		myRow = Configs.Find ( currentDataTable, 1 )
		/// </code></remarks>
		public System.Data.DataRow Find(System.Data.DataTable dataTable, int id)
		{
			// initialize the current datatable
			this.currentDataTable = dataTable;

			// perform the search
			System.Data.DataRow results = this.Find(id);

			// return the results
			return results;
		}
		
		/// <summary>Looks up a specific row based off of the passed in primarykeyid field</summary>
		/// <param name="id">An int representing the KeyID of the row we're trying to retrieve</param>
		/// <returns>The DataRow representing the row from the database field</returns>
		/// <remarks>Usage example: 
		/// <code>C#
		///		Data.DataRow myRow;
		///		myRow = Configs.Find ( 1 );
		/// </code>
		/// <code>VB.Net
		///		Dim myRow as Data.DataRow
		///		myRow = Configs.Find ( 1 )
		/// </code></remarks>
		public System.Data.DataRow Find(int id)
		{
			System.Data.DataRow returnDataRow = null;
			System.Data.DataRow[] results;

			// initialize dataset if we have too: the whole table, so a later Find for another
			// setting searches every row
			if ( ! ( null != this.currentDataTable && ("" != this.currentDataTable.TableName || 0 != this.currentDataTable.Rows.Count ) ) )
				this.currentDataTable = this.Load ( );

			// Unlike ChartTypes there is no column check, so a table without KEYID throws from
			// Select; a match for id 3 uses "Convert(KEYID, 'System.Int32') = 3".
			results = this.currentDataTable.Select ( "Convert(" + this.FIELD_KEYID + ", 'System.Int32') = " + id );
			// With no match, null is returned; with duplicate ids, the first row wins.
			if ( null != results )
				if ( 0 < results.Length )
					returnDataRow = results[0];
			
			// return results
			return returnDataRow;
		}

		/// <summary>Looks up a specific row based off of the passed in key name field</summary>
		/// <param name="dataTable">The DataTable to search</param>
		/// <param name="name">The KeyName of the row we're retrieving</param>
		/// <returns>The DataRow representing the row from the database field</returns>
		/// <remarks>Usage example: 
		/// <code>C#
		///		Data.DataRow myRow;
		///		myRow = Configs.Find ( currentDataTable, "Test String" );
		/// </code>
		/// <code>VB.Net
		///		Dim myRow as Data.DataRow
		///		myRow = Configs.Find ( currentDataTable, "Test String" )
		/// </code></remarks>
		public System.Data.DataRow Find(System.Data.DataTable dataTable, string name)
		{
			// initialize the current datatable
			this.currentDataTable = dataTable;

			// perform the search
			System.Data.DataRow results = this.Find(name);

			// return the results
			return results;
		}
		
		/// <summary>Looks up a specific row based off of the passed in key name field</summary>
		/// <param name="name">The KeyName of the row we're retrieving</param>
		/// <returns>The DataRow representing the row from the database field</returns>
		/// <remarks>Usage example: 
		/// <code>C#
		///		Data.DataRow myRow;
		///		myRow = Configs.Find ( "Test String" );
		/// </code>
		/// <code>VB.Net
		///		Dim myRow as Data.DataRow
		///		myRow = Configs.Find ( "Test String" )
		/// </code></remarks>
		public System.Data.DataRow Find(string name)
		{
			System.Data.DataRow returnDataRow = null;
			string sqlStringChar;
			System.Data.DataRow[] results;

			// initialize dataset if we have too: the whole table, so a later Find for another
			// setting searches every row
			if ( ! ( null != this.currentDataTable && ("" != this.currentDataTable.TableName || 0 != this.currentDataTable.Rows.Count ) ) )
				this.currentDataTable = this.Load ( );
	
			// add delimiters around strings
			sqlStringChar = "'";
			// Single quotes are doubled so the filter literal stays intact; a null name throws
			// NullReferenceException.
			if (name.Contains(sqlStringChar))
				name = name.Replace ( sqlStringChar, sqlStringChar + sqlStringChar );

			// try a search not really meant to return multiple rows
			results = this.currentDataTable.Select ( this.FIELD_KEYNAME + " = '" + name + "'" );
			// Only the first matching row is returned, even when several rows share a key name.
			if ( null != results )
				if ( 0 < results.Length )
					returnDataRow = results[0];
		
			// return results
			return returnDataRow;
		}




		/// <summary>Looks up the rows belonging to the passed in ModuleID</summary>
		/// <param name="dataTable">The DataTable to search</param>
		/// <param name="id">A [int] typed field representing the related ModuleID row we're retrieving</param>
		/// <returns>The DataRow[] representing the row from the database field</returns>
		/// <remarks>Usage example: 
		/// <code>C#
		///		Data.DataRow[] myRow;
		///		myRow = Configs.FindByModuleID ( currentDataTable, 1 );
		/// </code>
		/// <code>VB.Net
		///		Dim myRow[] as Data.DataRow
		///		myRow = Configs.FindByModuleID ( currentDataTable, 1 )
		/// </code></remarks>
		public System.Data.DataRow[] FindByModuleID(System.Data.DataTable dataTable, int id)
		{
			// initialize the current datatable
			this.currentDataTable = dataTable;

			// perform the search
			System.Data.DataRow[] results = this.FindByModuleID ( id );

			// return the results
			return results;
		}
		
		/// <summary>Looks up the rows belonging to the passed in ModuleID</summary>
		/// <param name="id">An int representing the related ModuleID we're retrieving</param>
		/// <returns>The DataRow[] representing the row from the database field</returns>
		/// <remarks>Usage example: 
		/// <code>C#
		///		Data.DataRow[] myRow;
		///		myRow = Configs.FindByModuleID ( 1 );
		/// </code>
		/// <code>VB.Net
		///		Dim myRow[] as Data.DataRow
		///		myRow = Configs.FindByModuleID ( 1 )
		/// </code></remarks>
		public System.Data.DataRow[] FindByModuleID(int id)
		{
			// The array from Select is returned as is; it is empty, never null, when no rows
			// match.
			System.Data.DataRow[] results;

			// initialize dataset if we have too: the whole table, so a later call for another
			// module searches every row
			if ( ! ( null != this.currentDataTable && ("" != this.currentDataTable.TableName || 0 != this.currentDataTable.Rows.Count ) ) )
				this.currentDataTable = this.Load ( );
			
			// The module id filter matches every row of that module after converting the column to
			// Int32.
			results = this.currentDataTable.Select ( "Convert(" + this.FIELD_MODULEID + ", 'System.Int32') = " + id );
		
			// return results
			return results;
		}

									
  
	}
}
