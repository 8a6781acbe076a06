using System;
using System.Data;
using System.Data.OleDb;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.ConfigDAO
{
	/// <summary>
	/// The chart types of the system database (CHARTTYPE), looked up by name to give the id a chart
	/// is stored under.
	/// </summary>
	public class ChartTypes
	{
		#region Members
		public DataTable currentDataTable;
		#endregion

		#region Public declarations for SPROCS
		public readonly string TABLE_NAME = "CHARTTYPE";

		public readonly string FIELD_CHARTTYPEID = "CHARTTYPEID";
		public readonly string FIELD_CHARTTYPENAME = "CHARTTYPENAME";

		public readonly string SP_SELECT_ALL = "CHARTTYPE_SELECT_ALL";
		public readonly string SP_SELECT_BYNAME = "CHARTTYPE_SELECT_BYNAME";

		public readonly int CHARTTYPENAME_INDEX = 0;
		public readonly string CHARTTYPENAME_PARAMETERNAME = "@ChartTypeName";
		#endregion

		public ChartTypes()
		{
		}

		/// <summary>
		/// Loads every chart type.
		/// </summary>
		public DataTable Load()
		{
			easyEmbFileConfigDAO_Handler dbHandler = new easyEmbFileConfigDAO_Handler();

			DataTable dataTable = dbHandler.GetSystemDataTable(SP_SELECT_ALL, null, TABLE_NAME);
			if (dataTable != null)
			{
				dataTable.TableName = TABLE_NAME;
				currentDataTable = dataTable;
				currentDataTable.AcceptChanges();
			}

			dbHandler = null;
			return dataTable;
		}

		/// <summary>
		/// Loads the chart type of the given name.
		/// </summary>
		public DataTable Load(string name)
		{
			easyEmbFileConfigDAO_Handler dbHandler = new easyEmbFileConfigDAO_Handler();

			OleDbParameter[] queryParameters = new OleDbParameter[1];
			queryParameters[CHARTTYPENAME_INDEX] = new OleDbParameter(CHARTTYPENAME_PARAMETERNAME, name);

			DataTable dataTable = dbHandler.GetSystemDataTable(SP_SELECT_BYNAME, queryParameters, TABLE_NAME);
			if (dataTable != null)
			{
				dataTable.TableName = TABLE_NAME;
				currentDataTable = dataTable;
				currentDataTable.AcceptChanges();
			}

			dbHandler = null;
			return dataTable;
		}

		public DataRow Find(DataTable dataTable, string name)
		{
			currentDataTable = dataTable;
			return Find(name);
		}

		/// <summary>
		/// Finds the chart type of the given name in the current table, loading it by name when
		/// no table is held. Gives null when there is none.
		/// </summary>
		public DataRow Find(string name)
		{
			DataRow dataRow = null;

			if (currentDataTable == null)
			{
				currentDataTable = Load(name);
			}

			if (currentDataTable != null && currentDataTable.Columns.Contains(FIELD_CHARTTYPENAME))
			{
				DataRow[] dataRows = currentDataTable.Select(FIELD_CHARTTYPENAME + " = '" + (name ?? "").Replace("'", "''") + "'");
				if (dataRows.Length > 0)
				{
					dataRow = dataRows[0];
				}
			}

			return dataRow;
		}
	}
}
