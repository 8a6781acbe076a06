/*
 * Reads the PURCHASEDFROM lookup table through the handler's GetSystemDataTable and searches it in
 * memory by name. Both loads store their result in currentDataTable, which Find shares. Find loads
 * only when that table is null or has neither columns nor rows, and it then fetches just the rows
 * for the name sought. There is no add, change or save path here.
 */
using System.Data;
using System.Data.OleDb;

namespace QuanoLix.easySuite.ConfigDAO
{
	/// <summary>
	/// PurchasedFroms objects.
	/// </summary>
	public class PurchasedFroms
	{
		// current object's property values
		public System.Data.DataTable currentDataTable	= null;

		// database field & parameter names / indices
		public readonly string		TABLE_NAME					= "PURCHASEDFROM";
		public readonly string 		PLURAL_TABLE_NAME			= "PURCHASEDFROMS";
		public readonly string		FIELD_PURCHASEDFROMNAME		= "PURCHASEDFROMNAME";
		public readonly string 		SP_SELECT_ALL				= "PURCHASEDFROM_SELECT_ALL";
		public readonly string 		SP_SELECT_BYNAME			= "PURCHASEDFROM_SELECT_BYNAME";

		public readonly int			PURCHASEDFROMNAME_INDEX		= 0;

		public readonly string		PURCHASEDFROMNAME_PARAMETERNAME	= "@PurchasedFromName";

		public PurchasedFroms()
		{
		}

		#region Loading Functions
		/// <summary>
		/// AcceptChanges leaves every fetched row Unchanged; a null result leaves currentDataTable
		/// as it was and returns null.
		/// </summary>
		public DataTable Load()
		{
		easySuiteConfigDAO_Handler dataMgr 		= new easySuiteConfigDAO_Handler();
		DataTable returnedDataTable 			= dataMgr
													.GetSystemDataTable(SP_SELECT_ALL, null, TABLE_NAME);
			if(returnedDataTable != null)
			{
				returnedDataTable.TableName 	= TABLE_NAME;
				this.currentDataTable 			= returnedDataTable;
				this.currentDataTable.AcceptChanges();
			}
			dataMgr 						= null;
			return returnedDataTable;
		}

		public DataTable Load(string name)
		{
		easySuiteConfigDAO_Handler dataMgr 		= new easySuiteConfigDAO_Handler();
		OleDbParameter[] paramArray 			= new OleDbParameter[1];
		OleDbParameter param 					= new OleDbParameter(PURCHASEDFROMNAME_PARAMETERNAME, name);
			paramArray[PURCHASEDFROMNAME_INDEX]	= param;
		DataTable returnedDataTable 			= dataMgr
													.GetSystemDataTable(SP_SELECT_BYNAME, paramArray, TABLE_NAME);
			if(returnedDataTable != null)
			{
				returnedDataTable.TableName 	= TABLE_NAME;
				this.currentDataTable 			= returnedDataTable;
				this.currentDataTable.AcceptChanges();
			}
			dataMgr 					= null;
			return returnedDataTable;
		}
		#endregion

		#region Find Functions
		/// <summary>
		/// Installs the caller's table before searching, so later calls on this instance also use
		/// it.
		/// </summary>
		public DataRow Find(DataTable dataTable, string name)
		{
			currentDataTable 					= dataTable;
			DataRow resultRow 					= Find(name);
			return resultRow;
		}

		// general find - called by other functions
		public DataRow Find(string name)
		{
		// name must not be null, since Contains is called on it; a filled table holds only what
		// the by-name procedure returns.
		DataRow resultRow 						= null;
			if ((currentDataTable == null) 
				|| ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
			{
				// find relevant purchase source; store in memory
				currentDataTable 				= Load(name);		
			}

			// Doubling single quotes keeps the name one literal in the filter: don't becomes
			// 'don''t'. Only the first match is returned.
			string q							= "'";
			if(name.Contains(q)) 
			{
				name 							= name.Replace(q, q + q);
			}
		DataRow[] resultRows 					= currentDataTable.
													Select(FIELD_PURCHASEDFROMNAME + " = '" + name + "'");
			if (resultRows.Length > 0)		// entry found
			{
				resultRow 						= resultRows[0];
			}
			return resultRow;
		}
		#endregion
	}
}
