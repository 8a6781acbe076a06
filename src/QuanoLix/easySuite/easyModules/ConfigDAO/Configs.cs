/*
 * Reads the CONFIG key/value table through easyModulesConfigDAO_Handler.GetSystemDataTable,
 * choosing a named stored query for all rows, one key id, one key name or one module, with at most
 * one OleDb parameter. Each non-null result is renamed CONFIG, has its changes accepted and is
 * kept in currentDataTable; keyed loads also record it in subsetTable. The Find methods search
 * currentDataTable with DataTable.Select. They first reload by the searched value when the cache
 * is null, has no columns and no rows, or is the subset from a keyed load. Overloads that take a
 * DataTable install it as the cache before searching.
 */
using System;
using System.ComponentModel; // used for ISupportInitialize
using System.Data; // used for DataTable, DataRow, DataSet
using System.Data.OleDb; // used for OleDbConnection, OleDbCommand, OleDbDataReader, OleDbParameter, OleDbException
using System.IO; // Used for File Open and I/O Operations.
using System.Resources;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.ConfigDAO;

namespace QuanoLix.easySuite.easyModules.ConfigDAO
{
	/******************************************************************
Description:	
Access CONFIG Table
******************************************************************/
	public class Configs
	{
		// ******************************
		// **** Module Variables
		// ******************************
		private const string MODULENAME = "Configs.cs";
		/// <summary>
		/// The table the Find methods search; it is public, so callers may read or replace it.
		/// subsetTable holds the last keyed result, so a later Find knows that table covers one key
		/// only and reloads it.
		/// </summary>
		public DataTable currentDataTable;
		private DataTable subsetTable;
		// Table Declarations
		public readonly string TABLE_NAME				= "CONFIG";
		public readonly string PLURAL_TABLE_NAME		= "CONFIGS";
		public readonly string FIELD_KEYID				= "KEYID";
		public readonly string FIELD_MODULEID           = "MODULEID";
		public readonly string FIELD_KEYNAME			= "KEYNAME";
		public readonly string FIELD_KEYVALUE			= "KEYVALUE";

		public readonly string SP_SELECT				= "CONFIG_SELECT";
		public readonly string SP_SELECT_ALL			= "CONFIG_SELECT_ALL";
		public readonly string SP_SELECT_BYNAME			= "CONFIG_SELECT_BYNAME";
		public readonly string SP_SELECT_BYMODULE		= "CONFIG_SELECT_BYMODULE";
		
		/// <summary>
		/// Every loader builds a one-slot parameter array and writes its single parameter at
		/// KEYID_INDEX, slot 0, whatever that parameter is.
		/// </summary>
		public readonly int KEYID_INDEX				= 0;
		public readonly int MODULEID_INDEX          = 1;
		public readonly int KEYNAME_INDEX			= 2;
		public readonly int KEYVALUE_INDEX			= 3;


		public readonly string KEYID_PARAMETERNAME		= "@KeyID";
		public readonly string MODULEID_PARAMETERNAME   = "@ModuleId";
		public readonly string KEYNAME_PARAMETERNAME	= "@KeyName";
		public readonly string KEYVALUE_PARAMETERNAME	= "@KeyValue";

		public Configs() { }

		/// <summary>
		/// Passes no parameters and leaves subsetTable alone, so after this call the Find methods
		/// search the full table without reloading.
		/// </summary>
		public DataTable Load()
		{
			easyModulesConfigDAO_Handler dao = new easyModulesConfigDAO_Handler();
			DataTable retVal = dao.GetSystemDataTable(SP_SELECT_ALL, null, this.TABLE_NAME);
			if (retVal != null)
			{
				retVal.TableName = TABLE_NAME;
				currentDataTable = retVal;
				// AcceptChanges marks every loaded row Unchanged, so later RowState values reflect
				// only edits made after the load.
				currentDataTable.AcceptChanges();
			}
			dao = null;

			return retVal;
		}

		public DataTable Load(int id)
		{
			easyModulesConfigDAO_Handler dao = new easyModulesConfigDAO_Handler();
			OleDbParameter[] parameters = new OleDbParameter[1];
			OleDbParameter keyIDParameter = new OleDbParameter(this.KEYID_PARAMETERNAME, id);
			parameters[KEYID_INDEX] = keyIDParameter;

			DataTable retVal = dao.GetSystemDataTable(SP_SELECT, parameters, this.TABLE_NAME);
			if (retVal != null)
			{
				retVal.TableName = TABLE_NAME;
				currentDataTable = retVal;
				// Recording the result as the subset makes the next Find reload by its own id or
				// name instead of searching this table.
				subsetTable = retVal;
				currentDataTable.AcceptChanges();
			}
			dao = null;

			return retVal;
		}

		public DataTable Load(string name)
		{
			easyModulesConfigDAO_Handler dao = new easyModulesConfigDAO_Handler();
			OleDbParameter[] parameters = new OleDbParameter[1];
			OleDbParameter keyNameParameter = new OleDbParameter(this.KEYNAME_PARAMETERNAME, name);
			parameters[KEYID_INDEX] = keyNameParameter;

			DataTable retVal = dao.GetSystemDataTable(SP_SELECT_BYNAME, parameters, this.TABLE_NAME);
			if (retVal != null)
			{
				retVal.TableName = TABLE_NAME;
				currentDataTable = retVal;
				subsetTable = retVal;
				currentDataTable.AcceptChanges();
			}
			dao = null;

			return retVal;
		}

		public DataTable LoadByModule(int moduleid)
		{
			easyModulesConfigDAO_Handler dao = new easyModulesConfigDAO_Handler();
			OleDbParameter[] parameters = new OleDbParameter[1];
			OleDbParameter moduleIdParameter = new OleDbParameter(this.MODULEID_PARAMETERNAME, moduleid);
			parameters[KEYID_INDEX] = moduleIdParameter;

			DataTable retVal = dao.GetSystemDataTable(SP_SELECT_BYMODULE, parameters, this.TABLE_NAME);
			if (retVal != null)
			{
				retVal.TableName = TABLE_NAME;
				currentDataTable = retVal;
				subsetTable = retVal;
				currentDataTable.AcceptChanges();
			}
			dao = null;

			return retVal;
		}

		/// <summary>
		/// The passed table becomes the cache. If it is the same object as the last keyed result,
		/// Find(id) still reloads and replaces it.
		/// </summary>
		public DataRow Find(DataTable dataTable, int id)
		{
			currentDataTable = dataTable;
			DataRow retVal = this.Find(id);

			return retVal;
		}

		public DataRow Find(int id)
		{			
			DataRow retVal = null;
			DataRow[] foundRows;

			// A table with no columns and no rows counts as unloaded, and a subset from an earlier
			// keyed load is reloaded too. That reload replaces currentDataTable with the subset for this id.
			if (this.currentDataTable == null || this.currentDataTable == this.subsetTable || (this.currentDataTable.Columns.Count == 0 && this.currentDataTable.Rows.Count == 0))
			{
				currentDataTable = this.Load(id);
			}

			// Converting KEYID to Int32 inside the filter compares it as a number whatever its
			// column type; for id 7 the filter reads "Convert(KEYID, 'System.Int32') = 7". Only
			// the first match is returned, or null when none match.
			foundRows = currentDataTable.Select("Convert(" + FIELD_KEYID + ", 'System.Int32') = " + id);

			if (foundRows.Length > 0)
			{
				retVal = foundRows[0];
			}

			return retVal;
		}

		public DataRow Find(DataTable dataTable, string name)
		{
			currentDataTable = dataTable;
			DataRow retVal = this.Find(name);

			return retVal;
		}

		public DataRow Find(string name)
		{			
			DataRow retVal = null;
			DataRow[] foundRows;

			if (this.currentDataTable == null || this.currentDataTable == this.subsetTable || (this.currentDataTable.Columns.Count == 0 && this.currentDataTable.Rows.Count == 0))
			{
				currentDataTable = this.Load(name);
			}

			// Single quotes are doubled so the name stays inside the filter literal; for example,
			// it's becomes 'it''s'. A null name concatenates as an empty string, giving KEYNAME =
			// ''.
			string filterName = (name == null) ? null : name.Replace("'", "''");
			foundRows = currentDataTable.Select(FIELD_KEYNAME + " = '" + filterName + "'");

			if (foundRows.Length > 0)
			{
				retVal = foundRows[0];
			}

			return retVal;
		}

		public DataRow[] FindByModuleID(DataTable dataTable, int id)
		{
			currentDataTable = dataTable;
			DataRow[] retVal = this.FindByModuleID(id);

			return retVal;
		}

		/// <summary>
		/// Returns every row whose MODULEID converts to id, or an empty array when none match,
		/// rather than null.
		/// </summary>
		public DataRow[] FindByModuleID(int id)
		{			
			if (this.currentDataTable == null || this.currentDataTable == this.subsetTable || (this.currentDataTable.Columns.Count == 0 && this.currentDataTable.Rows.Count == 0))
			{
				currentDataTable = this.LoadByModule(id);
			}

			DataRow[] retVal = currentDataTable.Select("Convert(" + FIELD_MODULEID + ", 'System.Int32') = " + id);

			return retVal;
		}
	}
}
