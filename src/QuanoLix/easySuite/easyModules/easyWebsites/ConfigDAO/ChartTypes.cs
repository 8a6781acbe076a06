using System;
using System.Data ;
using System.Data.OleDb;

namespace QuanoLix.easySuite.easyModules.easyWebsites.ConfigDAO
{
	/// <summary>
	/// Data access for chart types through stored procedures; each Load overwrites
	/// currentDataTable, and the Find overloads search whatever table is current at the time.
	/// </summary>
	public class ChartTypes
	{		
		/// <summary>The most recently loaded or searched DataTable</summary>
		public System.Data.DataTable currentDataTable;

		/// <summary>The overall table name. Good for using when validating a DataTable by checking the DataTable.TableName property</summary>
		public readonly string TABLE_NAME							=	"CHARTTYPE";
		/// <summary>The overall plural of the table name (i.e. it's just an "S" appended to the end of the normal TABLE_NAME</summary>
		public readonly string PLURAL_TABLE_NAME					=	"CHARTTYPES";
		//
		// Field Name Constants
		//
		/// <summary>Field Name: ChartTypeID</summary>
		public readonly string FIELD_CHARTTYPEID					=	"CHARTTYPEID";
		/// <summary>Field Name: ChartTypeName</summary>
		public readonly string FIELD_CHARTTYPENAME					=	"CHARTTYPENAME";
		/// <summary>Field Name: ChartTypeDescription</summary>
		public readonly string FIELD_CHARTTYPEDESCRIPTION			=	"CHARTTYPEDESCRIPTION";
		//
		// Query Name Constants
		//
		/// <summary>Query Name: [CHARTTYPE_SELECT]</summary>
		public readonly string SP_SELECT							=	"CHARTTYPE_SELECT";
		/// <summary>Query Name: [CHARTTYPE_SELECT_ALL]</summary>
		public readonly string SP_SELECT_ALL						=	"CHARTTYPE_SELECT_ALL";
		/// <summary>Query Name: [CHARTTYPE_SELECT_BYNAME]</summary>
		public readonly string SP_SELECT_BYNAME						=	"CHARTTYPE_SELECT_BYNAME";
		/// <summary>Query Name: [CHARTTYPE_INSERT]</summary>
		public readonly string SP_INSERT							=	"CHARTTYPE_INSERT";
		/// <summary>Query Name: [CHARTTYPE_UPDATE]</summary>
		public readonly string SP_UPDATE							=	"CHARTTYPE_UPDATE";
		/// <summary>Query Name: [CHARTTYPE_DELETE]</summary>
		public readonly string SP_DELETE							=	"CHARTTYPE_DELETE";
		//
		// Field ID Condstants
		//
		/// <summary>Field (Column) Index: ChartTypeID</summary>
		public readonly int CHARTTYPEID_INDEX						=	0;
		/// <summary>Field (Column) Index: ChartTypeName</summary>
		public readonly int CHARTTYPENAME_INDEX						=	1;
		/// <summary>Field (Column) Index: ChartTypeDescription</summary>
		public readonly int CHARTTYPEDESCRIPTION_INDEX				=	2;
		//
		// Stored Procedure Parameter Constants
		//
		/// <summary>Parameter Name: @ChartTypeID</summary>
		public readonly string CHARTTYPEID_PARAMETERNAME			=	"@ChartTypeID";
		/// <summary>Parameter Name: @ChartTypeName</summary>
		public readonly string CHARTTYPENAME_PARAMETERNAME			=	"@ChartTypeName";
		/// <summary>Parameter Name: @ChartTypeDescription</summary>
		public readonly string CHARTTYPEDESCRIPTION_PARAMETERNAME	=	"@ChartTypeDescription";
		
		


		//
		/// <summary>Default Constructor (null call)</summary>
		public ChartTypes() {}  
				

		//
		//	Methods
		//
		/// <summary>Retrieves all records</summary>
		/// <returns>An all-encompassing DataTable object</returns>
		/// <remarks>Usage example: 
		/// <code>C#
		///		System.Data.DataTable allRecordsDataTable;
		///		allRecordsDataTable = ChartTypes.Load();
		/// </code>
		/// <code>VB.Net
		///		Dim allRecordsDataTable as System.Data.DataTable
		///		allRecordsDataTable = ChartTypes.Load()
		/// </code></remarks>
		public System.Data.DataTable Load()
		{
			// instantiate the sql trasport/retrieval handler
			easyWebsitesConfigDAO_Handler currentHandler  = new easyWebsitesConfigDAO_Handler();
			
			// load up the return value
			System.Data.DataTable returnDataTable = currentHandler.GetSystemDataTable ( this.SP_SELECT_ALL, null, this.TABLE_NAME );
			// The handler may return null; in that case currentDataTable keeps its previous value
			// and the caller receives null.
			if ( returnDataTable != null ) 
			{
				// build the datatable in memory
				returnDataTable.TableName = this.TABLE_NAME;
				// Every successful load replaces the shared table, so a Find that runs afterwards
				// searches these rows and no longer the earlier ones.
				this.currentDataTable = returnDataTable;
				// AcceptChanges marks the freshly loaded rows as unchanged, so they are not
				// reported as pending inserts by later change tracking.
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
		///		singleRecordDataTable = ChartTypes.Load( int id );
		/// </code>
		/// <code>VB.Net
		///		Dim singleRecordDataTable as System.Data.DataTable
		///		singleRecordDataTable = ChartTypes.Load( id As Integer )
		/// </code></remarks>
		public System.Data.DataTable Load(int id)
		{
			// instantiate the sql trasport/retrieval handler
			easyWebsitesConfigDAO_Handler currentHandler  = new easyWebsitesConfigDAO_Handler();
			
			// populate the parameters
			System.Data.OleDb.OleDbParameter[] theParameters = new System.Data.OleDb.OleDbParameter[1];	// 1 param(s) total
			System.Data.OleDb.OleDbParameter idParameter = new System.Data.OleDb.OleDbParameter ( CHARTTYPEID_PARAMETERNAME , id );
			// The parameter slot is picked with CHARTTYPEID_INDEX, which is 0; it works only
			// because the array holds exactly one parameter.
			theParameters[this.CHARTTYPEID_INDEX] = idParameter;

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

		/// <summary>Retrieves the record with the specified name</summary>
		/// <param name="name">The chart type name to use as the first where clause</param>
		/// <returns>Returns a DataTable with the record of the specified name</returns>
		/// <remarks>Usage example: 
		/// <code>C#
		///		System.Data.DataTable singleRecordDataTable;
		///		singleRecordDataTable = ChartTypes.Load( string name );
		/// </code>
		/// <code>VB.Net
		///		Dim singleRecordDataTable as System.Data.DataTable
		///		singleRecordDataTable = ChartTypes.Load( name As String )
		/// </code></remarks>
		public System.Data.DataTable Load(string name)
		{
			// instantiate the sql trasport/retrieval handler
			easyWebsitesConfigDAO_Handler currentHandler  = new easyWebsitesConfigDAO_Handler();
			
			// populate the parameters
			QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions formatter = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();
			System.Data.OleDb.OleDbParameter[] theParameters = new System.Data.OleDb.OleDbParameter[1];	// 1 param(s) total
			// The name goes through FormatStringForSave before it reaches the procedure, so the
			// stored procedure sees the formatted value and not the raw argument.
			System.Data.OleDb.OleDbParameter idParameter = new System.Data.OleDb.OleDbParameter ( CHARTTYPENAME_PARAMETERNAME , formatter.FormatStringForSave( name ) );
			// The slot reuses the id index (0) because this is the single parameter, even though
			// it carries the name.
			theParameters[this.CHARTTYPEID_INDEX] = idParameter;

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
			// Dropping the formatter reference changes nothing functionally; the object simply
			// becomes eligible for collection at method exit anyway.
			formatter = null;

			// return value
			return returnDataTable;
		}




		/// <summary>Looks up a specific row based off of the passed in primarykeyid field</summary>
		/// <param name="dataTable">The DataTable to search</param>
		/// <param name="id">An int representing the ChartTypeID of the row we're trying to retrieve</param>
		/// <returns>The DataRow representing the row from the database field</returns>
		/// <remarks>Usage example: 
		/// <code>C#
		///		Data.DataRow myRow;
		///		myRow = ChartTypes.Find ( currentDataTable, 1 );
		/// </code>
		/// <code>VB.Net
		///		Dim myRow as Data.DataRow
		///		myRow = ChartTypes.Find ( currentDataTable, 1 )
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
		/// <param name="id">An int representing the ChartTypeID of the row we're trying to retrieve</param>
		/// <returns>The DataRow representing the row from the database field</returns>
		/// <remarks>Usage example: 
		/// <code>C#
		///		Data.DataRow myRow;
		///		myRow = ChartTypes.Find ( 1 );
		/// </code>
		/// <code>VB.Net
		///		Dim myRow as Data.DataRow
		///		myRow = ChartTypes.Find ( 1 )
		/// </code></remarks>
		public System.Data.DataRow Find(int id)
		{
			System.Data.DataRow returnDataRow = null;
			System.Data.DataRow[] results;

			// initialize dataset if we have too
			if ( ! ( null != this.currentDataTable && ("" != this.currentDataTable.TableName || 0 != this.currentDataTable.Rows.Count ) ) )
				this.currentDataTable = this.Load ( id );

			// If the current table lacks a CHARTTYPEID column, for example a table from another
			// source, the lookup returns null instead of throwing from Select.
			if ( this.currentDataTable.Columns.Contains ( this.FIELD_CHARTTYPEID ) )
			{
				// Convert to Int32 lets the filter match whether the column came back typed as a
				// string or a number; an id of 5 produces "Convert(CHARTTYPEID, 'System.Int32') =
				// 5".
				results = this.currentDataTable.Select ( "Convert(" + this.FIELD_CHARTTYPEID + ", 'System.Int32') = " + id );
				// Select returns an empty array when nothing matches; only the first match is
				// returned even if duplicates exist.
				if ( null != results )
					if ( 0 < results.Length )
						returnDataRow = results[0];
			}
			
			// return results
			return returnDataRow;
		}

		/// <summary>Looks up a specific row based off of the passed in name field</summary>
		/// <param name="dataTable">The DataTable to search</param>
		/// <param name="name">The ChartTypeName of the row we're trying to retrieve</param>
		/// <returns>The DataRow representing the row from the database field</returns>
		/// <remarks>Usage example: 
		/// <code>C#
		///		Data.DataRow myRow;
		///		myRow = ChartTypes.Find ( currentDataTable, "Test String" );
		/// </code>
		/// <code>VB.Net
		///		Dim myRow as Data.DataRow
		///		myRow = ChartTypes.Find ( currentDataTable, "Test String" )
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
		
		/// <summary>Looks up a specific row based off of the passed in name field</summary>
		/// <param name="name">The ChartTypeName of the row we're trying to retrieve</param>
		/// <returns>The DataRow representing the row from the database field</returns>
		/// <remarks>Usage example: 
		/// <code>C#
		///		Data.DataRow myRow;
		///		myRow = ChartTypes.Find ( "Test String" );
		/// </code>
		/// <code>VB.Net
		///		Dim myRow as Data.DataRow
		///		myRow = ChartTypes.Find ( "Test String" )
		/// </code></remarks>
		public System.Data.DataRow Find(string name)
		{
			System.Data.DataRow returnDataRow = null;
			string sqlStringChar;
			System.Data.DataRow[] results;

			// initialize dataset if we have too
			if ( ! ( null != this.currentDataTable && ("" != this.currentDataTable.TableName || 0 != this.currentDataTable.Rows.Count ) ) )
				this.currentDataTable = this.Load ( name );
	
			// A table without the name column yields null, which keeps Select from failing on an
			// unknown column.
			if ( this.currentDataTable.Columns.Contains ( this.FIELD_CHARTTYPENAME ) )
			{
				// add delimiters around strings
				sqlStringChar = "'";
				// Quotes are doubled for the filter expression, so "O'Neil" becomes 'O''Neil'
				// inside the Select string; a null name throws here.
				if (name.Contains(sqlStringChar))
					name = name.Replace ( sqlStringChar, sqlStringChar + sqlStringChar );

				// try a search not really meant to return multiple rows
				results = this.currentDataTable.Select( this.FIELD_CHARTTYPENAME + " = '" + name + "'" );
				// Name matching follows the table's CaseSensitive setting; with duplicates, the
				// first row returned by Select wins.
				if ( null != results )
					if ( 0 < results.Length )
						returnDataRow = results[0];

				// CHARTTYPE keeps the embroidery designs' names for the ids 14-20 that this
				// module's own chart types (IChartView.ChartTypes) use, so one of those names
				// finds the row of its id.
				if ( null == returnDataRow && Enum.IsDefined ( typeof ( Views.ChartView.IChartView.ChartTypes ), name ) )
				{
					int id = (int) Enum.Parse ( typeof ( Views.ChartView.IChartView.ChartTypes ), name );
					results = this.currentDataTable.Select ( "Convert(" + this.FIELD_CHARTTYPEID + ", 'System.Int32') = " + id );
					if ( 0 == results.Length )
						results = this.Load ( id ).Select ( );
					if ( 0 < results.Length )
						returnDataRow = results[0];
				}
			}
		
			// return results
			return returnDataRow;
		}

											
  
	}
}
