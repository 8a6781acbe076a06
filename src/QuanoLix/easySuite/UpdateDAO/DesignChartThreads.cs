/*
 * Builds the list of threads used by one design chart as a DataTable and writes it back to both
 * the chart file and the user database. Loading first queries rows for currentChartID, then, when
 * the chart file at currentFilePath yields XML, discards those rows and rebuilds one row per
 * THREAD element. SetForeignKeys then asks the handler to fill the brand, thread, inventory and
 * color family display columns. Add, Change and the Remove overloads edit currentDataTable in
 * memory, and Remove only sets a deleted flag. Save turns the rows that are not flagged deleted
 * back into THREAD elements in the file, then passes the table to UserDesignChartThreads. The
 * overloads that take a DataTable store it in currentDataTable first, so the other overloads act
 * on whatever table was loaded or passed last.
 */
using System;
using System . Data;
using System . Xml;
using System . Collections;
using QuanoLix . easySuite . DALController;
using ion = QuanoLix . easySuite . IOFunctions;

namespace QuanoLix . easySuite . UpdateDAO
{
    public class DesignChartThreads
    {
        /// <summary>
        /// Shared working table. Load assigns it, and so does each overload that takes a DataTable.
        /// Find, Add, Change, Remove and Save read it, and Find and Add load it themselves when it
        /// is null.
        /// </summary>
        public System.Data.DataTable		currentDataTable ;
        
        /// <summary>
        /// Serves both as the SQL table name in the FROM clause and as the TableName given to every
        /// loaded DataTable.
        /// </summary>
        public readonly string TABLE_NAME                                                       = "DESIGNCHARTTHREAD" ;
        public readonly string PLURAL_TABLE_NAME                                                = "DESIGNCHARTTHREADS" ;
        
        public readonly string DESIGNCHART_TABLE_NAME                                           = "DESIGNCHART" ;
        public readonly string BRAND_TABLE_NAME                                                 = "BRAND" ;
        public readonly string THREAD_TABLE_NAME                                                = "THREAD" ;
        
        /// <summary>
        /// Element name of one thread in the chart XML. It is searched as "//THREAD", so it matches
        /// at any depth.
        /// </summary>
        public readonly string NODE_NAME                                                        = "THREAD" ;
        /// <summary>
        /// Wrapper element that Save inserts before "&lt;/CHARTS&gt;" when the file has no THREAD
        /// element yet.
        /// </summary>
        public readonly string PLURAL_NODE_NAME                                                 = "THREADS" ;
        
        public readonly string FIELD_DESIGNCHARTTHREADID                                        = "DESIGNCHARTTHREADID" ;
        public readonly string FIELD_DESIGNCHARTTHREADDESIGNCHARTID                             = "DESIGNCHARTTHREADDESIGNCHARTID" ;
        
        public readonly string FIELD_DESIGNCHARTNAME                                            = "CHARTNAME" ;
        
        /// <summary>
        /// The FIELD_DESIGNCHARTTHREAD*ID names are used as database column names and also as the
        /// XML attribute names read in getChartDataTable and written in getXML.
        /// </summary>
        public readonly string FIELD_DESIGNCHARTTHREADBRANDID                                   = "THREADTYPEID" ;
        public readonly string FIELD_BRANDNAME                                                  = "BRANDDISPLAYNAME" ;
        
        public readonly string FIELD_DESIGNCHARTTHREADTHREADID                                  = "THREADID" ;
        public readonly string FIELD_THREADSWATCH	  		                                    = "THREADSWATCH" ;
        public readonly string FIELD_THREADCOLOR                                                = "THREADCOLOR" ;
        public readonly string FIELD_THREADNAME                                                 = "THREADNAME" ;
        public readonly string FIELD_THREADCOLORFAMILYID                                        = "COLORFAMILYID" ;
        public readonly string FIELD_THREADCOLORFAMILYNAME                                      = "COLORFAMILYDISPLAYNAME" ;
        
        public readonly string FIELD_DESIGNCHARTTHREADMATCHBRANDID                              = "MATCHTHREADTYPEID" ;
        public readonly string FIELD_MATCHBRANDNAME                                             = "MATCHBRANDDISPLAYNAME" ;
        
        public readonly string FIELD_DESIGNCHARTTHREADMATCHTHREADID                             = "MATCHTHREADID" ;
        public readonly string FIELD_MATCHTHREADSWATCH                                          = "MATCHTHREADSWATCH" ;
        public readonly string FIELD_MATCHTHREADCOLOR                                           = "MATCHTHREADCOLOR" ;
        public readonly string FIELD_MATCHTHREADNAME                                            = "MATCHTHREADNAME" ;
        public readonly string FIELD_MATCHTHREADCOLORFAMILYID                                   = "MATCHCOLORFAMILYID" ;
        public readonly string FIELD_MATCHTHREADCOLORFAMILYNAME                                 = "MATCHCOLORFAMILYDISPLAYNAME" ;
        public readonly string FIELD_DESIGNCHARTTHREADISDELETED                                 = "DESIGNCHARTTHREADISDELETED" ;
        public readonly string FIELD_MATCHTHREADISININVENTORY                                   = "ISININVENTORY" ;
        public readonly string FIELD_INVENTORYAMOUNT                                            = "INVENTORYAMOUNT" ;
        public readonly string FIELD_INVENTORYLOCATION                                          = "INVENTORYLOCATION" ;
        public readonly string FIELD_INVENTORYNOTES                                             = "INVENTORYNOTES" ;
        
        /// <summary>
        /// Key column on the DESIGNCHART side of the join in getMainSelectScript.
        /// </summary>
        public readonly string FIELD_DESIGNCHARTID                                              = "CHARTID" ;
        public readonly string FIELD_BRANDID                                                    = "BRANDID" ;
        public readonly string FIELD_THREADID                                                   = "THREADID" ;

        
        public int		currentChartIndex   			= 0 ;
		/// <summary>
		/// Used as the design chart filter in getChartDataTable and written into every row rebuilt
		/// from XML. Only the Load overloads with a chartid parameter change it, so the other Load
		/// overloads keep the previous value, which is 0 at first.
		/// </summary>
		public int		currentChartID   				= 0 ;
		/// <summary>
		/// Chart file read by getChartDataTable and read again and overwritten by Save.
		/// </summary>
		public string   currentFilePath   				= "" ;
		
        #region constructor / destructor
        public DesignChartThreads ()
        {
        }
        #endregion
        
        #region Load
        /// <summary>
        /// Defaults the corrupted-file alert to true and leaves currentChartID unchanged.
        /// </summary>
        public System.Data.DataTable Load (int chartIndex, string filePath)
		{
			System.Data.DataTable	dataTable	= this.Load (chartIndex, filePath, true) ;

			return dataTable ;
		}
		
		public System.Data.DataTable Load (int chartIndex, string filePath, bool alertOfCorruptedFiled)
		{
			this.currentChartIndex	= chartIndex ;
			this.currentFilePath	= filePath ;

			System.Data.DataTable	dataTable	= this.Load (alertOfCorruptedFiled) ;

			return dataTable ;
		}
		
		/// <summary>
		/// The only path, with its inventory sibling, that also sets currentChartID before loading.
		/// </summary>
		public System.Data.DataTable Load (int chartid, int chartIndex, string filePath, bool alertOfCorruptedFiled)
		{
			this.currentChartID		= chartid ;
			this.currentChartIndex	= chartIndex ;
			this.currentFilePath	= filePath ;

			System.Data.DataTable	dataTable	= this.Load (alertOfCorruptedFiled) ;

			return dataTable ;
		}
		
		/// <summary>
		/// Same as the two-argument path, with an extra table passed through to Load(DataTable,
		/// bool).
		/// </summary>
		public System.Data.DataTable Load (System.Data.DataTable inventoryThreadsDataTable, int chartIndex, string filePath, bool alertOfCorruptedFiled)
		{
			this.currentChartIndex	= chartIndex ;
			this.currentFilePath	= filePath ;

			System.Data.DataTable	dataTable	= this.Load (inventoryThreadsDataTable, alertOfCorruptedFiled) ;

			return dataTable ;
		}
		
		public System.Data.DataTable Load (System.Data.DataTable inventoryThreadsDataTable, int chartid, int chartIndex, string filePath, bool alertOfCorruptedFiled)
		{
			this.currentChartID		= chartid ;
			this.currentChartIndex	= chartIndex ;
			this.currentFilePath	= filePath ;

			System.Data.DataTable	dataTable	= this.Load (inventoryThreadsDataTable, alertOfCorruptedFiled) ;

			return dataTable ;
		}
		
		public System.Data.DataTable Load ()
		{
			System.Data.DataTable	dataTable	= this.Load (true) ;

			return dataTable ;
		}
		
		/// <summary>
		/// Fetches the merged database/XML rows, names the table, stores it as currentDataTable and
		/// fills the display columns. A chart whose XML could not be parsed even after repair gives
		/// null here.
		/// </summary>
		public System.Data.DataTable Load (bool alertOfCorruptedFile)
		{							
			System.Data.DataTable	dataTable	= this.getChartDataTable (alertOfCorruptedFile) ;
					
			if (dataTable != null)
			{
				dataTable . TableName				= this . TABLE_NAME ;
			}
			
			currentDataTable						= dataTable ;
			
			this . SetForeignKeys () ;

			return dataTable ;
		}
				
		public System.Data.DataTable Load (System.Data.DataTable inventoryThreadsDataTable, bool alertOfCorruptedFile)
		{							
			System.Data.DataTable	dataTable	= this.getChartDataTable (alertOfCorruptedFile) ;
					
			if (dataTable != null)
			{
				dataTable . TableName				= this . TABLE_NAME ;
			}
			
			currentDataTable						= dataTable ;
			
			this . SetForeignKeys () ;

			return dataTable ;
		}
				
		/// <summary>
		/// Reads a single row by its DESIGNCHARTTHREADID from the database only; the chart file is
		/// not consulted. The id is an int, so it is appended to the SQL without quoting. For
		/// example, id 7 adds the condition "DESIGNCHARTTHREADID = 7".
		/// </summary>
		public System.Data.DataTable Load (int id)
		{							
			easySuiteUpdateDAO_Handler 	cDAO_Handler		= new easySuiteUpdateDAO_Handler () ;
							
			string						selectScript		= this . getMainSelectScript () ;
	
			System.Data.DataTable		dataTable			= cDAO_Handler . GetUserDataTable 
				(
				selectScript 
				+ cDAO_Handler.SQLSCRIPT_WHERE + this.FIELD_DESIGNCHARTTHREADID + " = " + id
				,
				this.TABLE_NAME
				) ;
			dataTable . TableName				= this . TABLE_NAME ;
			
			currentDataTable					= dataTable ;
			
			this . SetForeignKeys () ;
	
			cDAO_Handler						= null ;

			return dataTable ;
		}
				
		/// <summary>
		/// Database-only load of every row for one design chart, filtered on
		/// DESIGNCHARTTHREADDESIGNCHARTID.
		/// </summary>
		public System.Data.DataTable LoadByDesignChart
			(
			int		threadchartid
			)
		{
			easySuiteUpdateDAO_Handler 	cDAO_Handler		= new easySuiteUpdateDAO_Handler () ;
							
			string						selectScript		= this . getMainSelectScript () ;
	
			System.Data.DataTable		dataTable			= cDAO_Handler . GetUserDataTable 
				(
				selectScript 
				+ cDAO_Handler.SQLSCRIPT_WHERE + this.FIELD_DESIGNCHARTTHREADDESIGNCHARTID + " = " + threadchartid
				,
				this.TABLE_NAME
				) ;
			dataTable . TableName				= this . TABLE_NAME ;
			
			currentDataTable					= dataTable ;
			
			this . SetForeignKeys () ;
	
			cDAO_Handler						= null ;

			return dataTable ;
		}
		
		/// <summary>
		/// Builds the shared SELECT without a WHERE clause, and callers append one. Only the id
		/// columns and CHARTNAME come from the tables. Every display column is a literal
		/// placeholder ('' , 0 or false) aliased to its field name, so the DataTable already has
		/// those columns for SetForeignKeys to fill. The FROM clause joins DESIGNCHARTTHREAD to
		/// DESIGNCHART on DESIGNCHARTTHREADDESIGNCHARTID = CHARTID and ends with a space so the
		/// WHERE text can follow directly.
		/// </summary>
		private string getMainSelectScript ()
		{
			easySuiteUpdateDAO_Handler 	cDAO_Handler		= new easySuiteUpdateDAO_Handler () ;

			string						selectScript		=
				
				cDAO_Handler . SQLSCRIPT_SELECT

				+ this.FIELD_DESIGNCHARTTHREADID + cDAO_Handler.SQLSCRIPT_FIELDDELIMITER
				
				+ this.FIELD_DESIGNCHARTTHREADDESIGNCHARTID + cDAO_Handler.SQLSCRIPT_FIELDDELIMITER
				+ this.DESIGNCHART_TABLE_NAME + cDAO_Handler.SQLSCRIPT_TABLEDELIMITER + this.FIELD_DESIGNCHARTNAME + cDAO_Handler.SQLSCRIPT_AS + this.FIELD_DESIGNCHARTNAME + cDAO_Handler.SQLSCRIPT_FIELDDELIMITER

				+ this.FIELD_DESIGNCHARTTHREADBRANDID + cDAO_Handler.SQLSCRIPT_FIELDDELIMITER
				+ "''" + cDAO_Handler.SQLSCRIPT_AS + this.FIELD_BRANDNAME + cDAO_Handler.SQLSCRIPT_FIELDDELIMITER

				+ this.FIELD_DESIGNCHARTTHREADTHREADID + cDAO_Handler.SQLSCRIPT_FIELDDELIMITER
				+ "''" + cDAO_Handler.SQLSCRIPT_AS + this.FIELD_THREADSWATCH + cDAO_Handler.SQLSCRIPT_FIELDDELIMITER
				+ "''" + cDAO_Handler.SQLSCRIPT_AS + this.FIELD_THREADCOLOR + cDAO_Handler.SQLSCRIPT_FIELDDELIMITER
				+ "''" + cDAO_Handler.SQLSCRIPT_AS + this.FIELD_THREADNAME + cDAO_Handler.SQLSCRIPT_FIELDDELIMITER
				+ "0" + cDAO_Handler.SQLSCRIPT_AS + this.FIELD_THREADCOLORFAMILYID + cDAO_Handler.SQLSCRIPT_FIELDDELIMITER
				+ "''" + cDAO_Handler.SQLSCRIPT_AS + this.FIELD_THREADCOLORFAMILYNAME + cDAO_Handler.SQLSCRIPT_FIELDDELIMITER

				+ this.FIELD_DESIGNCHARTTHREADMATCHBRANDID + cDAO_Handler.SQLSCRIPT_FIELDDELIMITER
				+ "''" + cDAO_Handler.SQLSCRIPT_AS + this.FIELD_MATCHBRANDNAME + cDAO_Handler.SQLSCRIPT_FIELDDELIMITER

				+ this.FIELD_DESIGNCHARTTHREADMATCHTHREADID + cDAO_Handler.SQLSCRIPT_FIELDDELIMITER
				+ "''" + cDAO_Handler.SQLSCRIPT_AS + this.FIELD_MATCHTHREADSWATCH + cDAO_Handler.SQLSCRIPT_FIELDDELIMITER
				+ "''" + cDAO_Handler.SQLSCRIPT_AS + this.FIELD_MATCHTHREADCOLOR + cDAO_Handler.SQLSCRIPT_FIELDDELIMITER
				+ "''" + cDAO_Handler.SQLSCRIPT_AS + this.FIELD_MATCHTHREADNAME + cDAO_Handler.SQLSCRIPT_FIELDDELIMITER
				+ "0" + cDAO_Handler.SQLSCRIPT_AS + this.FIELD_MATCHTHREADCOLORFAMILYID + cDAO_Handler.SQLSCRIPT_FIELDDELIMITER
				+ "''" + cDAO_Handler.SQLSCRIPT_AS + this.FIELD_MATCHTHREADCOLORFAMILYNAME + cDAO_Handler.SQLSCRIPT_FIELDDELIMITER
				+ "false" + cDAO_Handler.SQLSCRIPT_AS + this.FIELD_MATCHTHREADISININVENTORY + cDAO_Handler.SQLSCRIPT_FIELDDELIMITER
				+ "''" + cDAO_Handler.SQLSCRIPT_AS + this.FIELD_INVENTORYAMOUNT + cDAO_Handler.SQLSCRIPT_FIELDDELIMITER
				+ "''" + cDAO_Handler.SQLSCRIPT_AS + this.FIELD_INVENTORYLOCATION + cDAO_Handler.SQLSCRIPT_FIELDDELIMITER
				+ "''" + cDAO_Handler.SQLSCRIPT_AS + this.FIELD_INVENTORYNOTES + cDAO_Handler.SQLSCRIPT_FIELDDELIMITER
				+ "false" + cDAO_Handler.SQLSCRIPT_AS + this.FIELD_DESIGNCHARTTHREADISDELETED + " "

				+ cDAO_Handler . SQLSCRIPT_FROM
				+ "("
				+ this.TABLE_NAME + " "
				+ cDAO_Handler . SQLSCRIPT_INNERJOIN + this.DESIGNCHART_TABLE_NAME + cDAO_Handler . SQLSCRIPT_ON + "("
				+ this.TABLE_NAME + cDAO_Handler.SQLSCRIPT_TABLEDELIMITER + this.FIELD_DESIGNCHARTTHREADDESIGNCHARTID + cDAO_Handler.SQLSCRIPT_EQUALS
				+ this.DESIGNCHART_TABLE_NAME + cDAO_Handler.SQLSCRIPT_TABLEDELIMITER + this.FIELD_DESIGNCHARTID 
				+ ")) "
				;
			cDAO_Handler						= null ;

			return selectScript ; 
		}
		
		/// <summary>
		/// Fills the placeholder display columns of currentDataTable through the handler. The brand
		/// and thread lookups run twice, once for the chart's own ids and once for the match ids.
		/// The color family calls read the color family id columns that the thread calls are given,
		/// so they stay after the thread calls.
		/// </summary>
		public void SetForeignKeys ()
		{
			easySuiteUpdateDAO_Handler 	cDAO_Handler		= new easySuiteUpdateDAO_Handler () ;
			
			
			cDAO_Handler . SetForeignKeys_Brand
				(
				currentDataTable, 
				FIELD_DESIGNCHARTTHREADBRANDID, 			FIELD_BRANDNAME 
				) ; 
			
			cDAO_Handler . SetForeignKeys_Brand 
				(
				currentDataTable, 
				FIELD_DESIGNCHARTTHREADMATCHBRANDID, 		FIELD_MATCHBRANDNAME 
				) ; 
			
			cDAO_Handler . SetForeignKeys_Thread 
				(
				currentDataTable, 
				FIELD_DESIGNCHARTTHREADTHREADID, 			FIELD_THREADSWATCH, 		FIELD_THREADCOLOR, 		FIELD_THREADNAME,		FIELD_THREADCOLORFAMILYID
				) ;
			
			cDAO_Handler . SetForeignKeys_Thread 
				(
				currentDataTable, 
				FIELD_DESIGNCHARTTHREADMATCHTHREADID, 		FIELD_MATCHTHREADSWATCH,	FIELD_MATCHTHREADCOLOR,	FIELD_MATCHTHREADNAME,	FIELD_MATCHTHREADCOLORFAMILYID
				) ;
			
			// Inventory data is keyed by the match thread id, not by the chart's own thread id.
			cDAO_Handler . SetForeignKeys_Inventory 
				(
				currentDataTable, 
				FIELD_DESIGNCHARTTHREADMATCHTHREADID, 		FIELD_MATCHTHREADISININVENTORY, 	FIELD_INVENTORYAMOUNT,		FIELD_INVENTORYLOCATION,		FIELD_INVENTORYNOTES
				) ;
			
			cDAO_Handler . SetForeignKeys_ColorFamily 	
				(
				currentDataTable,
				FIELD_THREADCOLORFAMILYID, 					FIELD_THREADCOLORFAMILYNAME
				) ;

			cDAO_Handler . SetForeignKeys_ColorFamily 	
				(
				currentDataTable,
				FIELD_MATCHTHREADCOLORFAMILYID, 			FIELD_MATCHTHREADCOLORFAMILYNAME
				) ;
			cDAO_Handler						= null ;
		}
		#endregion
		#region getChartDataTable
		/// <summary>
		/// Same as getChartDataTable(true).
		/// </summary>
		private System.Data.DataTable getChartDataTable ()
		{			
			System.Data.DataTable	dataTable	= this.getChartDataTable (true) ;

			return dataTable ;
		}
		
		/// <summary>
		/// Always runs the database query first, so the table has the full column set from
		/// getMainSelectScript. When the handler returns non-empty chart XML, the second overload
		/// clears those rows and rebuilds them from the XML. When it returns "", the database rows
		/// are kept as they are.
		/// </summary>
		private System.Data.DataTable getChartDataTable (bool alertOfCorruptedFile)
		{			
			easySuiteUpdateDAO_Handler 	cDAO_Handler		= new easySuiteUpdateDAO_Handler () ;
						
			string						selectScript		= this . getMainSelectScript () ;

			System.Data.DataTable		dataTable			= cDAO_Handler . GetUserDataTable 
				(
				selectScript 
				+ cDAO_Handler.SQLSCRIPT_WHERE + this.FIELD_DESIGNCHARTTHREADDESIGNCHARTID + " = " + this.currentChartID
				,
				this.TABLE_NAME
				) ;
			
			string						chartXML			= cDAO_Handler . GetChartXML
				(
				this.currentFilePath,
				alertOfCorruptedFile
				) ;
			
			if (chartXML != "")
			{
				dataTable	= getChartDataTable (dataTable, chartXML) ; 
			}
			
			if (dataTable != null)
			{
				dataTable . TableName				= this . TABLE_NAME ;
			}
			
			cDAO_Handler						= null ;
			
			return dataTable ;			
		}
		
		/// <summary>
		/// Replaces the table's rows with one row per THREAD element. If the XML fails to parse,
		/// repairXML is tried once; if it still fails the method returns null, and that null
		/// becomes the loaded table. The rows are cleared before parsing, so the passed table is
		/// already empty when null is returned.
		/// </summary>
		private System.Data.DataTable getChartDataTable (System.Data.DataTable dataTable, string chartXML)
		{
			if (chartXML != "")
			{		
				// wipe out the data fed from the dataTable, get the rest from the XML
				//
				dataTable . Rows . Clear () ;
                
				XmlDocument	    	xmlDoc 				= new XmlDocument () ;
				// With no resolver, LoadXml does not fetch external resources such as DTDs that
				// the document refers to.
				xmlDoc . XmlResolver					= null ;

                try
                {
				    xmlDoc . LoadXml (chartXML) ;
                }
                catch (Exception)
                {
                    chartXML                            = this . repairXML (chartXML) ;
                    
                    try
                    {
				        xmlDoc . LoadXml (chartXML) ;
					}
                    catch (Exception)
					{
                        return null ;
					}
                }
				
		
                XmlNodeList		threadNodeList		= xmlDoc.SelectNodes("//" + this.NODE_NAME) ;

				// i runs one ahead of threadIndex, so the rebuilt ids are 1..n in document order.
				// For example, three THREAD elements get DESIGNCHARTTHREADID 1, 2 and 3, whatever
				// ids the database held.
				for (int i=1, threadIndex=0 ; threadIndex<threadNodeList.Count ; threadIndex++)
				{			
					XmlNode		node	= threadNodeList [threadIndex] ;

					System.Data.DataRow dataRow				= dataTable.NewRow();
						
					dataRow [this.FIELD_DESIGNCHARTTHREADID] 					= i ;
					dataRow [this.FIELD_DESIGNCHARTTHREADDESIGNCHARTID]			= this.currentChartID ;
					
					// Each THREAD element must carry all four id attributes. An empty value is
					// rewritten to "0" in the parsed document so Convert.ToInt32 yields 0 instead
					// of throwing FormatException, while other non-numeric text still throws.
					if (node.Attributes[this.FIELD_DESIGNCHARTTHREADBRANDID].Value == "")
					{
						node.Attributes[this.FIELD_DESIGNCHARTTHREADBRANDID].Value		= "0" ;
					}
					dataRow [this.FIELD_DESIGNCHARTTHREADBRANDID]				= Convert . ToInt32 ( node . Attributes [this.FIELD_DESIGNCHARTTHREADBRANDID] . Value ) ;
					
					if (node.Attributes[this.FIELD_DESIGNCHARTTHREADTHREADID].Value == "")
					{
						node.Attributes[this.FIELD_DESIGNCHARTTHREADTHREADID].Value		= "0" ;
					}
					dataRow [this.FIELD_DESIGNCHARTTHREADTHREADID]				= Convert . ToInt32 ( node . Attributes [this.FIELD_DESIGNCHARTTHREADTHREADID] . Value ) ;
					
					if (node.Attributes[this.FIELD_DESIGNCHARTTHREADMATCHBRANDID].Value == "")
					{
						node.Attributes[this.FIELD_DESIGNCHARTTHREADMATCHBRANDID].Value		= "0" ;
					}
					dataRow [this.FIELD_DESIGNCHARTTHREADMATCHBRANDID]			= Convert . ToInt32 ( node . Attributes [this.FIELD_DESIGNCHARTTHREADMATCHBRANDID] . Value ) ;
					
					if (node.Attributes[this.FIELD_DESIGNCHARTTHREADMATCHTHREADID].Value == "")
					{
						node.Attributes[this.FIELD_DESIGNCHARTTHREADMATCHTHREADID].Value		= "0" ;
					}
					dataRow [this.FIELD_DESIGNCHARTTHREADMATCHTHREADID]			= Convert . ToInt32 ( node . Attributes [this.FIELD_DESIGNCHARTTHREADMATCHTHREADID] . Value ) ;
					
					// The inventory flag and deleted flag start false. The display columns are
					// filled afterwards by SetForeignKeys in the calling Load.
					dataRow [this.FIELD_MATCHTHREADISININVENTORY]				= false ;
					
					dataRow [this.FIELD_DESIGNCHARTTHREADISDELETED]				= false ;

					i++ ;
					dataTable.Rows.Add (dataRow);
				}

                xmlDoc                                  = null ;
                threadNodeList                          = null ;
			}
			
			return dataTable ;
		}

		private System.Data.DataRow getBrand(int brandid)
		{
			System.Data.DataRow brandDataRow	= null ;
			
			return brandDataRow;
		}

		private System.Data.DataRow getThread(int threadid)
		{
			System.Data.DataRow threadDataRow	= null ;
			
			return threadDataRow ;
		}
		#endregion
		#region Save
		/// <summary>
		/// Writes the file as well as the database.
		/// </summary>
		public bool Save ()
		{
			bool	returnSuccess	= false ;

			returnSuccess			= this . Save (true) ;
			
			return returnSuccess ;
		}
		
		/// <summary>
		/// Rereads the chart file, swaps its thread elements for XML built from currentDataTable,
		/// and optionally writes the file. The database save through UserDesignChartThreads runs
		/// only after the file step succeeds. If the file gives "" the method returns false and
		/// nothing is saved anywhere.
		/// </summary>
		public bool Save (bool saveFile)
		{
			bool	returnSuccess	= false ;
			
			easySuiteUpdateDAO_Handler 	cDAO_Handler		= new easySuiteUpdateDAO_Handler () ;

			string	chartXML		= cDAO_Handler . GetChartXML (currentFilePath) ;
			
			if (chartXML != "")
			{
				XmlDocument		xmlDoc				= new XmlDocument () ;
				xmlDoc . XmlResolver				= null ;

				// Unlike loading, there is no repair fallback here, so malformed chart XML throws
				// out of Save.
				xmlDoc . LoadXml (chartXML) ; 
			
			
				XmlNodeList		nodeList			= xmlDoc . SelectNodes ("//" + this.NODE_NAME) ;

				string			addValue			= this.getXML () ;
				string			addedValue			= "" ;
				
				if (nodeList.Count > 0)
				{
					// Replaces all children of the first THREAD's parent, not only the THREAD
					// elements. For example, <THREADS><THREAD …/><THREAD …/></THREADS> becomes
					// <THREADS> holding exactly the getXML output.
					nodeList[0] . ParentNode . InnerXml = addValue ;
					
					addedValue	= xmlDoc.OuterXml ;
				}
				else
				{
					// String.Replace changes every "</CHARTS>" in the text. If that closing tag is
					// absent, addedValue equals the original XML and no threads are added.
					addedValue	= chartXML . Replace	(
														"</CHARTS>", 
														"<" + this.PLURAL_NODE_NAME + ">" + addValue + "</" + this.PLURAL_NODE_NAME + "></CHARTS>"
														) ;
				}
				
				if (saveFile)
				{
					returnSuccess	= cDAO_Handler . SaveFile (currentFilePath, addedValue) ;
				}
				else
				{
					// With saveFile false the new XML is built but discarded, and success is
					// assumed so the database save still runs.
					returnSuccess	= true ;
				}
				
				if (returnSuccess)
				{
					UserDesignChartThreads		u_designchartthreads		= new UserDesignChartThreads () ;
										
					returnSuccess		= u_designchartthreads . Save (this . currentDataTable) ;
					
					u_designchartthreads					= null ;
				}
				
				
				cDAO_Handler						= null ;

				xmlDoc								= null ;
				nodeList							= null ;
			}
			
			return returnSuccess ;
		}
		
				
		/// <summary>
		/// Emits one self-closing THREAD element per live row, with the four id attributes in
		/// brand, thread, match brand, match thread order. For example, a row with 2, 15, 3 and 40
		/// gives &lt;THREAD THREADTYPEID='2' THREADID='15' MATCHTHREADTYPEID='3' MATCHTHREADID='40'
		/// /&gt;, with two spaces before "/&gt;". An empty or fully deleted table gives "".
		/// </summary>
		private string getXML ()
		{
			string 		XML									= "" ;
			
			easySuiteUpdateDAO_Handler 		cDAO_Handler	= new easySuiteUpdateDAO_Handler () ;
			
			foreach (System.Data.DataRow dataRow in currentDataTable.Rows)
			{
                // A row in the Deleted state throws DeletedRowInaccessibleException when its
                // values are read, so it must be skipped before any indexer access.
                if (dataRow.RowState != System.Data.DataRowState.Deleted) 
                {
				    // Rows flagged deleted by the Remove methods are dropped here, which is how a
				    // soft delete leaves the file. If the table has no deleted column at all,
				    // every row is skipped and the output is empty.
				    if (dataRow . Table . Columns . Contains (FIELD_DESIGNCHARTTHREADISDELETED))
				    {
					    if (cDAO_Handler.ConvertStringToBoolean (dataRow [FIELD_DESIGNCHARTTHREADISDELETED] . ToString ()))
					    {
						    continue ;
					    }
				    }
				    else
				    {
					    continue ;
				    }
				
				    XML		+= "<" + NODE_NAME + " " ;
				    if (dataRow . Table . Columns . Contains (FIELD_DESIGNCHARTTHREADBRANDID))
				    {
					    XML	+= FIELD_DESIGNCHARTTHREADBRANDID + 
						    "='" +  dataRow [FIELD_DESIGNCHARTTHREADBRANDID] . ToString () + "' " ;
				    }
				
				    if (dataRow . Table . Columns . Contains (FIELD_DESIGNCHARTTHREADTHREADID))
				    {
					    XML	+= FIELD_DESIGNCHARTTHREADTHREADID + 
						    "='" +  dataRow [FIELD_DESIGNCHARTTHREADTHREADID] . ToString () + "' " ;
				    }
				
				    if (dataRow . Table . Columns . Contains (FIELD_DESIGNCHARTTHREADMATCHBRANDID))
				    {
					    XML	+= FIELD_DESIGNCHARTTHREADMATCHBRANDID + 
						    "='" +  dataRow [FIELD_DESIGNCHARTTHREADMATCHBRANDID] . ToString () + "' " ;
				    }
				
				    if (dataRow . Table . Columns . Contains (FIELD_DESIGNCHARTTHREADMATCHTHREADID))
				    {
					    XML	+= FIELD_DESIGNCHARTTHREADMATCHTHREADID + 
						    "='" +  dataRow [FIELD_DESIGNCHARTTHREADMATCHTHREADID] . ToString () + "' " ;
				    }
				
				    XML	+= " />" ;
                }
			}
			cDAO_Handler		                                        = null ;

			return XML ;			
		}
		
        
		
        /// <summary>
        /// Replaces currentDataTable with the given table, then saves both file and database.
        /// </summary>
        public bool Save (System.Data.DataTable dataTable)
        {
            bool        returnSuccess           = false ;
            
            this . currentDataTable				= dataTable ; 
            
			returnSuccess						= this . Save () ;
            
            return returnSuccess ;
        }
        
        /// <summary>
        /// Replaces currentDataTable, then saves with the given saveFile choice.
        /// </summary>
        public bool Save (System.Data.DataTable dataTable, bool saveFile)
        {
            bool        returnSuccess           = false ;
            
            this . currentDataTable				= dataTable ; 
            
			returnSuccess						= this . Save (saveFile) ;
            
            return returnSuccess ;
        }
        #endregion
		#region Find
		/// <summary>
		/// Replaces currentDataTable with the given table before searching it.
		/// </summary>
		public System.Data.DataRow[] Find (System.Data.DataTable dataTable, int id)
		{
			this . currentDataTable				= dataTable ; 
			
			System.Data.DataRow[]	dataRows	= this . Find (id) ;
			
			return dataRows ;			
		}
		
		/// <summary>
		/// When no table is held, loads only the row with this id from the database. The filter
		/// converts the column to Int32 so stored strings and numbers compare alike. For example,
		/// id 5 gives "Convert(DESIGNCHARTTHREADID, 'System.Int32') = 5". The result is null when
		/// the id column is missing and an empty array when nothing matches.
		/// </summary>
		public System.Data.DataRow[] Find (int id)
		{
			System.Data.DataRow[] returnDataRows	= null ;

			if (this.currentDataTable == null)
			{
				this.currentDataTable = this.Load (id) ;
			}			

			if (this.currentDataTable.Columns.Contains (this.FIELD_DESIGNCHARTTHREADID))
			{
				returnDataRows	= this.currentDataTable.Select ("Convert(" + this.FIELD_DESIGNCHARTTHREADID + ", 'System.Int32') = " + id) ;
			}

			return returnDataRows ;
		}

		/// <summary>
		/// Replaces currentDataTable with the given table before searching it by design chart.
		/// </summary>
		public System.Data.DataRow[] FindByDesignChart
			(
			System.Data.DataTable	dataTable,
			int						threadchartid
			)
		{
			this . currentDataTable				= dataTable ; 
			
			System.Data.DataRow[]	dataRows	= this . FindByDesignChart (threadchartid) ;
			
			return dataRows ;			
		}
		
		/// <summary>
		/// Same pattern as Find(int), but it loads and filters on the design chart id column, so it
		/// returns every thread row of that chart.
		/// </summary>
		public System.Data.DataRow[] FindByDesignChart
			(
			int		threadchartid
			)
		{
			System.Data.DataRow[] returnDataRows	= null ;

			if (this.currentDataTable == null)
			{
				this.currentDataTable = this.LoadByDesignChart (threadchartid) ;
			}			

			if (this.currentDataTable.Columns.Contains (this.FIELD_DESIGNCHARTTHREADDESIGNCHARTID))
			{
				returnDataRows	= this.currentDataTable.Select ("Convert(" + this.FIELD_DESIGNCHARTTHREADDESIGNCHARTID + ", 'System.Int32') = " + threadchartid) ;
			}

			return returnDataRows ;
		}
		#endregion
		#region Add
        /// <summary>
        /// Replaces currentDataTable with the given table, then adds the row to it.
        /// </summary>
        public bool Add
			(
			System.Data.DataTable	dataTable,
			int						designChartid,
			int						brandid,
			int						threadid,
			int						matchbrandid,
			int						matchthreadid
			)
		{
			bool					returnSuccess	= false ;
			
			this . currentDataTable					= dataTable ; 
			
			returnSuccess							= this . Add 
				(
				designChartid,
				brandid,
				threadid,
				matchbrandid,
				matchthreadid
				) ;
			
			return returnSuccess ;			
		}
		
		/// <summary>
		/// Appends a new in-memory row. A missing table is loaded with Load() from the current
		/// chart id and file path. Each value is written only if its column exists, and the deleted
		/// flag starts false. The method returns false if Rows.Add throws, for example on a
		/// constraint violation.
		/// </summary>
		public bool Add 
			(
			int designChartid,
			int brandid,
			int threadid,
			int matchbrandid,
			int matchthreadid
			)
		{
			bool					returnSuccess					= false ;
			
			if (this.currentDataTable == null)
			{
				this.currentDataTable	= this.Load () ;
			}

			easySuiteUpdateDAO_Handler	cDAO_Handler				= new easySuiteUpdateDAO_Handler () ;
						
			System.Data.DataRow			dataRow						= this.currentDataTable.NewRow () ;

			if (this.currentDataTable.Columns.Contains (this.FIELD_DESIGNCHARTTHREADID))
			{
				// The new id is one above the highest numeric id in the table. For example,
				// existing ids 1, 2 and 7 give 8.
				dataRow [this.FIELD_DESIGNCHARTTHREADID]			= this . GetNextID (this.currentDataTable) ;
			}

			if (this.currentDataTable.Columns.Contains (this.FIELD_DESIGNCHARTTHREADDESIGNCHARTID))
			{
				dataRow [this.FIELD_DESIGNCHARTTHREADDESIGNCHARTID]	= designChartid ;
			}

			if (this.currentDataTable.Columns.Contains (this.FIELD_DESIGNCHARTTHREADBRANDID))
			{
				dataRow [this.FIELD_DESIGNCHARTTHREADBRANDID]		= brandid ;
			}

			if (this.currentDataTable.Columns.Contains (this.FIELD_DESIGNCHARTTHREADTHREADID))
			{
				dataRow [this.FIELD_DESIGNCHARTTHREADTHREADID]		= threadid ;
			}

			if (this.currentDataTable.Columns.Contains (this.FIELD_DESIGNCHARTTHREADMATCHBRANDID))
			{
				dataRow [this.FIELD_DESIGNCHARTTHREADMATCHBRANDID]	= matchbrandid ;
			}

			if (this.currentDataTable.Columns.Contains (this.FIELD_DESIGNCHARTTHREADMATCHTHREADID))
			{
				dataRow [this.FIELD_DESIGNCHARTTHREADMATCHTHREADID]	= matchthreadid ;
			}

			if (this.currentDataTable.Columns.Contains (this.FIELD_DESIGNCHARTTHREADISDELETED))
			{
				dataRow [this.FIELD_DESIGNCHARTTHREADISDELETED]		= false ;
			}

			try
			{    
				this.currentDataTable.Rows.Add (dataRow) ;
				returnSuccess	= true ;
			}
			catch (Exception)
			{
				returnSuccess	= false ;
			}
			
			cDAO_Handler									= null ;
			
			return returnSuccess ;
		}
		#endregion
        #region Change
        /// <summary>
        /// Replaces currentDataTable with the given table, then applies the change to it.
        /// </summary>
        public bool Change
			(
			System.Data.DataTable	dataTable,
			int						id,
			int						designChartid,
			int						brandid,
			int						threadid,
			int						matchbrandid,
			int						matchthreadid
			)
		{
			bool					returnSuccess	= false ;

			this . currentDataTable					= dataTable ; 
			
			returnSuccess							= this . Change 
				(
				id,
				designChartid,
				brandid,
				threadid,
				matchbrandid,
				matchthreadid
				) ;
			
			return returnSuccess ;			
		}
		
		/// <summary>
		/// Updates the rows with this id whose design chart id matches. Each field is written only
		/// when it differs, and a failed SetField stops the fields after it. Changing a thread id
		/// also refreshes that thread's display columns, with false for the chart thread and true
		/// for the match thread. Changing only a brand id leaves the brand name columns as they
		/// are. The method returns false when no row matches; with several matches, the last one
		/// decides the result.
		/// </summary>
		public bool Change 
			(
			int								id,
			int								designChartid,
			int								brandid,
			int								threadid,
			int								matchbrandid,
			int								matchthreadid
			)
		{
			bool							returnSuccess			= false ;

			easySuiteUpdateDAO_Handler 		cDAO_Handler			= new easySuiteUpdateDAO_Handler () ;
			
			Threads							e_threads					    = new Threads () ;
						
			System.Data.DataRow[] 			dataRows				        = this.Find (id) ;
			if (dataRows != null)
			{
				for (int i=0 ; i<dataRows.Length ; i++)
				{
					System.Data.DataRow 		dataRow			        = dataRows [i] ;

					// Values are compared through ToString, so a stored string id such as "12"
					// matches 12.
					if (
						Convert . ToInt32 
							(
							dataRow [this.FIELD_DESIGNCHARTTHREADDESIGNCHARTID] . ToString ()
							) == designChartid
						)
					{	
						if ( Convert . ToInt32 (dataRow [this.FIELD_DESIGNCHARTTHREADBRANDID]) != brandid )
						{
							returnSuccess	= cDAO_Handler . SetField
								(
								this.currentDataTable,
								dataRow,
								this.FIELD_DESIGNCHARTTHREADBRANDID,
								brandid
								) ;
						}
						else
						{
							// An unchanged brand counts as success so the thread check still runs.
							returnSuccess	= true ;
						}

						if (returnSuccess)
						{
							if ( Convert . ToInt32 (dataRow [this.FIELD_DESIGNCHARTTHREADTHREADID]) != threadid )
							{
								returnSuccess	= cDAO_Handler . SetField
									(
									this.currentDataTable,
									dataRow,
									this.FIELD_DESIGNCHARTTHREADTHREADID,
									threadid
									) ;
								
								if (returnSuccess)
								{
									// The row returned by the handler replaces the local
									// reference, so later checks read through it.
									dataRow = cDAO_Handler . SetThreadForeignValues 
										(
										dataRow, 
										threadid,
										false
										) ;
								}
							}
						}

						if (returnSuccess)
						{
							if ( Convert . ToInt32 (dataRow [this.FIELD_DESIGNCHARTTHREADMATCHBRANDID]) != matchbrandid )
							{
								returnSuccess	= cDAO_Handler . SetField
									(
									this.currentDataTable,
									dataRow,
									this.FIELD_DESIGNCHARTTHREADMATCHBRANDID,
									matchbrandid
									) ;
							}

							if (returnSuccess)
							{
								if ( Convert . ToInt32 (dataRow [this.FIELD_DESIGNCHARTTHREADMATCHTHREADID]) != matchthreadid )
								{
									returnSuccess	= cDAO_Handler . SetField
										(
										this.currentDataTable,
										dataRow,
										this.FIELD_DESIGNCHARTTHREADMATCHTHREADID,
										matchthreadid
										) ;
									
									if (returnSuccess)
									{
										dataRow = cDAO_Handler . SetThreadForeignValues 
											(
											dataRow, 
											matchthreadid,
											true
											) ;
									}
								}
							}
						}
					}
				}
			}
			
			cDAO_Handler									= null ;

			return returnSuccess ;			
		}
		#endregion
		#region Remove
		/// <summary>
		/// Replaces currentDataTable with the given table, then flags the matching rows deleted.
		/// </summary>
		public bool Remove (System.Data.DataTable dataTable, int id)
		{
			bool	returnSuccess	= false ;
			
			this . currentDataTable				= dataTable ; 
			
			returnSuccess						= this . Remove (id) ;
			
			return returnSuccess ;			
		}
		
         /// <summary>
         /// Soft delete that sets the deleted flag on every row with this id and leaves the row in
         /// the table, so getXML omits it on the next Save. The method returns the result of the
         /// last SetField, or false if no row was found.
         /// </summary>
         public bool Remove (int id)
		{
			bool							returnSuccess			= false ;

			easySuiteUpdateDAO_Handler		cDAO_Handler			= new easySuiteUpdateDAO_Handler () ;

			System.Data.DataRow[] 			dataRows				= this.Find (id) ;
			if (dataRows != null)
			{
				foreach (System.Data.DataRow dataRow in dataRows)
				{
					returnSuccess			= cDAO_Handler . SetField 
						(
						this.currentDataTable, 
						dataRow, 
						this.FIELD_DESIGNCHARTTHREADISDELETED,
						true
						) ;

					int designchartid									= Convert . ToInt32 ( dataRow [this.FIELD_DESIGNCHARTTHREADDESIGNCHARTID] . ToString () ) ;
				}
			}
			
			cDAO_Handler									= null ;
			
			return returnSuccess ;			
		}
        #endregion
        #region Remove other
        /// <summary>
        /// Replaces currentDataTable with the given table, then flags the matching rows deleted.
        /// </summary>
        public bool Remove
            (
			System.Data.DataTable	dataTable,
			int						id,
            int					    designChartid  
			)
		{
            bool	returnSuccess	= false ;

			this . currentDataTable				= dataTable ; 
            
			returnSuccess						= this . Remove (id, designChartid) ;
            
            return returnSuccess ;			
		}
        
        /// <summary>
        /// Like Remove(int), but only rows that also belong to designChartid are flagged. The
        /// result stays false when the id exists only under another chart.
        /// </summary>
        public bool Remove
			(
			int						id,
			int					    designChartid  
			)
		{
            int							designchartrelationshipid   = 0 ;
            bool						returnSuccess				= false ;

            easySuiteUpdateDAO_Handler	cDAO_Handler				= new easySuiteUpdateDAO_Handler () ;

            System.Data.DataRow[] 		dataRows     			    = this.Find (id) ;
            if (dataRows != null)
            {
                foreach (System.Data.DataRow dataRow in dataRows)
                {
                    if (
                        Convert . ToInt32 
                            (
                            dataRow [this.FIELD_DESIGNCHARTTHREADDESIGNCHARTID] . ToString ()
                            ) == designChartid
                        )
                    {
                        returnSuccess			= cDAO_Handler . SetField 
                            (
                            this.currentDataTable, 
                            dataRow, 
                            this.FIELD_DESIGNCHARTTHREADISDELETED,
                            true
                            ) ;
                        
                        designchartrelationshipid			= Convert . ToInt32 ( dataRow [this.FIELD_DESIGNCHARTTHREADDESIGNCHARTID] . ToString () ) ;                        
                    }
                }
            }
			
            cDAO_Handler									= null ;
			
            return returnSuccess ;			
        }
        #endregion
        #region Remove all for designchart
        /// <summary>
        /// Replaces currentDataTable with the given table, then flags every row of that chart
        /// deleted.
        /// </summary>
        public bool RemoveByDesignChart
            (
			System.Data.DataTable	dataTable,
			int						designChartid  
			)
		{
            bool	returnSuccess	= false ;

			this . currentDataTable				= dataTable ; 
            
			returnSuccess						= this . RemoveByDesignChart (designChartid) ;
            
            return returnSuccess ;			
		}
        
        /// <summary>
        /// Flags every row of one design chart as deleted. A lazily loaded table comes from the
        /// database only, through FindByDesignChart.
        /// </summary>
        public bool RemoveByDesignChart
			(
			int					    designChartid  
			)
		{
            bool						returnSuccess				= false ;

            easySuiteUpdateDAO_Handler	cDAO_Handler				= new easySuiteUpdateDAO_Handler () ;

            System.Data.DataRow[] 		dataRows     			    = this.FindByDesignChart (designChartid) ;
            if (dataRows != null)
            {
                foreach (System.Data.DataRow dataRow in dataRows)
                {
                    if (
                        Convert . ToInt32 
                            (
                            dataRow [this.FIELD_DESIGNCHARTTHREADDESIGNCHARTID] . ToString ()
                            ) == designChartid
                        )
                    {
                        returnSuccess			= cDAO_Handler . SetField 
                            (
                            this.currentDataTable, 
                            dataRow, 
                            this.FIELD_DESIGNCHARTTHREADISDELETED,
                            true
                            ) ;
                    }
                }
            }
			
            cDAO_Handler									= null ;
			
            return returnSuccess ;			
        }
        #endregion
        #region GetNext
        /// <summary>
        /// Takes the largest integer DESIGNCHARTTHREADID and adds one. The parameter hides the
        /// field of the same name. Ids that do not parse are ignored, and rows flagged deleted
        /// still count, but rows in the Deleted state do not. For example, ids "3", "x" and "9"
        /// give 10, and an empty table gives 1.
        /// </summary>
        public int GetNextID (System.Data.DataTable currentDataTable)
		{
			int nextID = 0 ;

			foreach (System.Data.DataRow dataRow in currentDataTable.Rows)
			{
                if (dataRow.RowState != System.Data.DataRowState.Deleted) 
                {
                    if ( isNumber ( dataRow [this.FIELD_DESIGNCHARTTHREADID] . ToString () ) )
                    {
                        nextID = Math . Max ( nextID, Convert . ToInt32 ( dataRow [this.FIELD_DESIGNCHARTTHREADID] . ToString () ) ) ;
                    }
                }
			}
			
			nextID++ ;

			return nextID ;
		}
        #endregion
        #region repair
        private string repairXML (string chartXML)
        {
            string		        returnChartXML	    = chartXML ;
            
            DesignCharts        designcharts        = new DesignCharts () ;
            
            returnChartXML		= this . replaceSpecialCharacters (returnChartXML, designcharts . FIELD_DESIGNCHARTNAME, designcharts . FIELD_DESIGNCHARTPATTERNNAME) ;
            returnChartXML		= this . replaceSpecialCharacters (returnChartXML, designcharts . FIELD_DESIGNCHARTPATTERNNAME, designcharts . FIELD_DESIGNCHARTDESIGNEDBY) ;
            returnChartXML		= this . replaceSpecialCharacters (returnChartXML, designcharts . FIELD_DESIGNCHARTDESIGNEDBY, designcharts . FIELD_DESIGNCHARTCOMPANY) ;
            returnChartXML		= this . replaceSpecialCharacters (returnChartXML, designcharts . FIELD_DESIGNCHARTCOMPANY, designcharts . FIELD_DESIGNCHARTCOPYRIGHT) ;
            returnChartXML		= this . replaceSpecialCharacters (returnChartXML, designcharts . FIELD_DESIGNCHARTCOPYRIGHT, designcharts . FIELD_DESIGNCHARTNOTES) ;
            returnChartXML		= this . replaceSpecialCharacters (returnChartXML, designcharts . FIELD_DESIGNCHARTNOTES, designcharts . FIELD_DESIGNCHARTIMAGEFILENAME) ;
            returnChartXML		= this . replaceSpecialCharacters (returnChartXML, designcharts . FIELD_DESIGNCHARTIMAGEFILENAME, designcharts . FIELD_DESIGNCHARTEMBEDDEDIMAGE) ;

            designcharts        = null ;
            
            return returnChartXML ;
        }
        
        /// <summary>
        /// Finds the value of firstFieldName by position rather than by parsing. It starts just
        /// after name, "=" and the opening quote, and ends before the space and closing quote that
        /// precede secondFieldName. For example, in "A='x'y' B='z'" with A and B as the names,
        /// indexStart is 0+1+1+1=3 and indexEnd is 8-1-1=6, so the value is "x'y". Both names must
        /// occur, the first before the second, and IndexOf uses their first occurrence anywhere in
        /// the text.
        /// </summary>
        private string replaceSpecialCharacters (string chartXML, string firstFieldName, string secondFieldName)
        {
            string		    returnChartXML	= chartXML ;
            
            DesignCharts    designcharts    = new DesignCharts () ;
            
            // Only the one-character lengths of these three strings feed the offsets, covering the
            // "=", the quote and the separating space around a value.
            string		    singleQuote		= "=" ;
            string		    space			= " " ;
            string		    quote			= "'" ;

            string		    singleQuoteOld	= "apos;" ;
            string		    singleQuoteNew	= "&amp;" ;
            string		    singleQuoteOld2	= "amp;" ;
            string		    singleQuoteNew2	= "&" ;
            string		    singleQuoteOld3	= "amp;" ;

            int			    indexStart		= returnChartXML . IndexOf (firstFieldName) + firstFieldName . Length + singleQuote . Length + quote . Length ;
            int			    indexEnd		= returnChartXML . IndexOf (secondFieldName) - space . Length  - quote . Length;

            // Guards only against a start offset past the end of the text.
            if (indexStart < returnChartXML . Length)
            {
                string		    nonDelimitedTextBefore	= returnChartXML.Substring ( indexStart,  indexEnd - indexStart ) ;

                if (nonDelimitedTextBefore.IndexOf (quote) != -1)
                {
                    // Each replacement rewrites the whole name='value' text, so it applies only if
                    // the value still matches exactly. Inner quotes become "apos;", "&amp;"
                    // becomes "amp;", and "&" becomes "amp;".
                    returnChartXML				= returnChartXML . Replace
                                                        (
                                                        firstFieldName + singleQuote + quote + nonDelimitedTextBefore + quote, 
                                                        firstFieldName + singleQuote + quote + nonDelimitedTextBefore . Replace (quote, singleQuoteOld) + quote
                                                        ) ;
                }
					
                if (nonDelimitedTextBefore.IndexOf (singleQuoteNew) != -1)
                {
                    returnChartXML				= returnChartXML . Replace
                                                        (
                                                        firstFieldName + singleQuote + quote + nonDelimitedTextBefore + quote, 
                                                        firstFieldName + singleQuote + quote + nonDelimitedTextBefore . Replace (singleQuoteNew, singleQuoteOld2) + quote
                                                        ) ;
                }
					
                if (nonDelimitedTextBefore.IndexOf (singleQuoteNew2) != -1)
                {
                    returnChartXML				= returnChartXML . Replace
                                                    (
                                                    firstFieldName + singleQuote + quote + nonDelimitedTextBefore + quote, 
                                                    firstFieldName + singleQuote + quote + nonDelimitedTextBefore . Replace (singleQuoteNew2, singleQuoteOld3) + quote
                                                    ) ;
                }
					
            }

            return returnChartXML ;
        }
        #endregion
        #region Validation methods
        /// <summary>
        /// Returns true when Convert.ToInt32 accepts the text, which GetNextID relies on before
        /// converting ids. For example, "12" gives true, while "", "1.5" and "99999999999" throw
        /// FormatException or OverflowException and give false.
        /// </summary>
        public bool isNumber ( string numberText )
        {
            int	            integer		        = 0 ;

            try
            {
                integer = Convert . ToInt32 ( numberText ) ;
            }
            catch
            {
                return false ;
            }	

            return true ;
        }
        #endregion
    }
}
