/*
 * Reads the STATE lookup table through the handler's GetSystemDataTable and searches it in memory
 * by name. Both loads store their result in currentDataTable, which Find shares. When that table
 * is null or has neither columns nor rows, Find loads the full list, so lookups for other names
 * reuse the same cached rows. There is no add, change or save path here.
 */
using System.Data;
using System.Data.OleDb;

namespace QuanoLix.easySuite.ConfigDAO
{
	/// <summary>
	/// States objects.
	/// </summary>
	public class States
	{
		// current object's property values
		public System.Data.DataTable currentDataTable			= null;

		// database field & parameter names / indices
		public readonly string		TABLE_NAME					= "STATE";
		public readonly string 		PLURAL_TABLE_NAME			= "STATES";
		public readonly string		FIELD_STATENAME				= "STATENAME";
		public readonly string 		SP_SELECT_ALL				= "STATE_SELECT_ALL";
		public readonly string 		SP_SELECT_BYNAME			= "STATE_SELECT_BYNAME";

		public readonly int			STATENAME_INDEX					= 0;

		public readonly string		STATENAME_PARAMETERNAME			= "@StateName";

		public States()
		{
		}
		#region Loading Functions
		/// <summary>
		/// AcceptChanges marks the fetched rows Unchanged; a null result keeps the previous table
		/// and returns null.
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
		OleDbParameter param 					= new OleDbParameter(STATENAME_PARAMETERNAME, name);
			paramArray[STATENAME_INDEX]			= param;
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
		/// Installs the caller's table before searching; later calls on the instance keep using it.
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
		// name must not be null, since Contains is called on it. A table with columns but no rows
		// counts as loaded and is not refetched.
		DataRow resultRow 						= null;
			if ((currentDataTable == null) 
				|| ((currentDataTable.Columns.Count == 0) && (currentDataTable.Rows.Count == 0)))
			{
				// load all states; store in memory
				currentDataTable 				= Load();		
			}

			// Single quotes are doubled so the name stays one filter literal: don't becomes
			// 'don''t'. Only the first match is returned.
			string q							= "'";
			if(name.Contains(q)) 
			{
				name 							= name.Replace(q, q + q);
			}
		DataRow[] resultRows 					= currentDataTable.
													Select(FIELD_STATENAME + " = '" + name + "'");
			if (resultRows.Length > 0)		// entry found
			{
				resultRow 						= resultRows[0];
			}
			return resultRow;
		}
		#endregion
	}
}
