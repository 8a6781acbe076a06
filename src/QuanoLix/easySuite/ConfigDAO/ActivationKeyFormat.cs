/*
 * Holds activation key format records and reads them from the configuration database through
 * stored procedures. ActivationKeyFormat is a plain record of IDs, an activation key and a
 * confirmation code. ActivationKeyFormats fetches rows into a DataTable through
 * easySuiteConfigDAO_Handler and keeps the last non-null result in currentDataTable. Each Find
 * method searches that cached table with a DataTable.Select filter. It goes to the database with
 * its matching Load query only when the cache is null or has neither columns nor rows. The
 * overloads that take a DataTable replace the cache first, so later calls without a table search
 * the supplied one.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using QuanoLix.easySuite.DALController;

namespace QuanoLix.easySuite.ConfigDAO
{
	public class ActivationKeyFormat 
	{
		private int activationKeyFormatID;
		private int activationKeyFormatPackTypeID;
		private int activationKeyFormatPackID;
		private int activationKeyFormatKeyTypeID;
		private string activationKeyFormatActivationKey;
		private string activationKeyFormatConfirmationCode;

		public ActivationKeyFormat() {
		}

		public int ActivationKeyFormatID
		{
			get { return activationKeyFormatID; }
			set { activationKeyFormatID = value; }
		}

		public int ActivationKeyFormatPackTypeID
		{
			get { return activationKeyFormatPackTypeID; }
			set { activationKeyFormatPackTypeID = value; }
		}

		public int ActivationKeyFormatPackID
		{
			get { return activationKeyFormatPackID; }
			set { activationKeyFormatPackID = value; }
		}

		public int ActivationKeyFormatKeyTypeID
		{
			get { return activationKeyFormatKeyTypeID; }
			set { activationKeyFormatKeyTypeID = value; }
		}

		public string ActivationKeyFormatActivationKey
		{
			get { return activationKeyFormatActivationKey; }
			set { activationKeyFormatActivationKey = value; }
		}

		public string ActivationKeyFormatConfirmationCode
		{
			get { return activationKeyFormatConfirmationCode; }
			set { activationKeyFormatConfirmationCode = value; }
		}

	}

	/// <summary>
	/// A collection of Activation Key Formats defined in the system
	/// </summary>
	public class ActivationKeyFormats
	{
		/// <summary>
		/// Shared by every Load and Find method. Each Load that gets a non-null table overwrites
		/// it, and each Find searches it before deciding whether to load.
		/// </summary>
		public DataTable currentDataTable;
		/// <summary>
		/// Passed to the handler and also set as TableName on each loaded table, so tables from
		/// different queries carry the same name.
		/// </summary>
		public readonly string TABLE_NAME = "ACTIVATIONKEYFORMAT";
		public readonly string PLURAL_TABLE_NAME = "ACTIVATIONKEYFORMATS";

		public readonly string FIELD_ACTIVATIONKEYFORMATID = "ACTIVATIONKEYFORMATID";
		public readonly string FIELD_ACTIVATIONKEYFORMATPACKTYPEID = "ACTIVATIONKEYFORMATPACKTYPEID";
		public readonly string FIELD_ACTIVATIONKEYFORMATPACKID = "ACTIVATIONKEYFORMATPACKID";
		public readonly string FIELD_ACTIVATIONKEYFORMATKEYTYPEID = "ACTIVATIONKEYFORMATKEYTYPEID";
		public readonly string FIELD_ACTIVATIONKEYFORMATACTIVATIONKEY = "ACTIVATIONKEYFORMATACTIVATIONKEY";
		public readonly string FIELD_ACTIVATIONKEYFORMATCONFIRMATIONCODE = "ACTIVATIONKEYFORMATCONFIRMATIONCODE";

		/// <summary>
		/// Stored procedure names passed to GetSystemDataTable. Each Load method runs exactly one
		/// of them.
		/// </summary>
		public readonly string SP_SELECT = "ACTIVATIONKEYFORMAT_SELECT";
		public readonly string SP_SELECT_ALL = "ACTIVATIONKEYFORMAT_SELECT_ALL";
		public readonly string SP_SELECT_BYPACKTYPE = "ACTIVATIONKEYFORMAT_SELECT_BYPACKTYPE";
		public readonly string SP_SELECT_BYPACK = "ACTIVATIONKEYFORMAT_SELECT_BYPACK";
		public readonly string SP_SELECT_BYKEYTYPE = "ACTIVATIONKEYFORMAT_SELECT_BYKEYTYPE";

		/// <summary>
		/// The Load methods use these as array positions in their parameter arrays. Only 0 and 1
		/// are used, because no query here takes more than two parameters.
		/// </summary>
		public readonly int ACTIVATIONKEYFORMATID_INDEX = 0;
		public readonly int ACTIVATIONKEYFORMATPACKTYPEID_INDEX = 1;
		public readonly int ACTIVATIONKEYFORMATPACKID_INDEX = 2;
		public readonly int ACTIVATIONKEYFORMATKEYTYPEID_INDEX = 3;
		public readonly int ACTIVATIONKEYFORMATACTIVATIONKEY_INDEX = 4;
		public readonly int ACTIVATIONKEYFORMATCONFIRMATIONCODE_INDEX = 5;

		/// <summary>
		/// Names given to the OleDbParameter objects built in the Load methods, each paired with
		/// the value of the matching argument.
		/// </summary>
		public readonly string ACTIVATIONKEYFORMATID_PARAMETERNAME = "@ActivationKeyFormatID";
		public readonly string ACTIVATIONKEYFORMATPACKTYPEID_PARAMETERNAME = "@ActivationKeyFormatPackTypeID";
		public readonly string ACTIVATIONKEYFORMATPACKID_PARAMETERNAME = "@ActivationKeyFormatPackID";
		public readonly string ACTIVATIONKEYFORMATKEYTYPEID_PARAMETERNAME = "@ActivationKeyFormatKeyTypeID";
		public readonly string ACTIVATIONKEYFORMATACTIVATIONKEY_PARAMETERNAME = "@ActivationKeyFormatActivationKey";
		public readonly string ACTIVATIONKEYFORMATCONFIRMATIONCODE_PARAMETERNAME = "@ActivationKeyFormatConfirmationCode";

		public ActivationKeyFormats() {
		}

		/// <summary>
		/// Runs SP_SELECT_ALL with no parameters. A null result is returned as is and leaves
		/// currentDataTable untouched.
		/// </summary>
		public DataTable Load()
		{
			easySuiteConfigDAO_Handler dataMgr = new easySuiteConfigDAO_Handler();
			DataTable currentTable = 
			dataMgr.GetSystemDataTable(SP_SELECT_ALL, null, TABLE_NAME);
			if( currentTable != null)
			{
				currentTable.TableName = this.TABLE_NAME;
				this.currentDataTable = currentTable;
				// AcceptChanges marks every fetched row as unchanged, so later row-state checks
				// see only edits made after loading.
				currentDataTable.AcceptChanges();
			}

			dataMgr = null;
			return currentTable;
		}

		/// <summary>
		/// Runs SP_SELECT with the ID in slot 0. A non-null result replaces the cache in the same
		/// way as Load().
		/// </summary>
		public DataTable Load(int id)
		{
			easySuiteConfigDAO_Handler dataMgr = new easySuiteConfigDAO_Handler();
			OleDbParameter [] parameters = new OleDbParameter[1];
			OleDbParameter parameter = new OleDbParameter(this.ACTIVATIONKEYFORMATID_PARAMETERNAME, id);
			parameters[ACTIVATIONKEYFORMATID_INDEX] = parameter;
			DataTable currentTable = 
				dataMgr.GetSystemDataTable(SP_SELECT, parameters, this.TABLE_NAME);
			if( currentTable != null)
			{
				currentTable.TableName = this.TABLE_NAME;
				this.currentDataTable = currentTable;
				currentDataTable.AcceptChanges();
			}

			dataMgr = null;
			return currentTable;
		}

		public DataTable LoadByPackType(int packtypeid)
		{
			easySuiteConfigDAO_Handler dataMgr = new easySuiteConfigDAO_Handler();
			OleDbParameter [] parameters = new OleDbParameter[1];
			OleDbParameter parameter 
				= new OleDbParameter(this.ACTIVATIONKEYFORMATPACKTYPEID_PARAMETERNAME, packtypeid);
			// Slot 0 holds the pack type ID; the index constant only supplies the position 0.
			parameters[ACTIVATIONKEYFORMATID_INDEX] = parameter;
			DataTable currentTable = 
				dataMgr.GetSystemDataTable(SP_SELECT_BYPACKTYPE, parameters, this.TABLE_NAME);
			if( currentTable != null)
			{
				currentTable.TableName = this.TABLE_NAME;
				this.currentDataTable = currentTable;
				currentDataTable.AcceptChanges();
			}

			dataMgr = null;
			return currentTable;
		}

		/// <summary>
		/// Runs SP_SELECT_BYPACK with the pack type ID in slot 0 and moduleid in slot 1, sent under
		/// the pack ID parameter name.
		/// </summary>
		public DataTable LoadByModule(int packtypeid, int moduleid)
		{
			easySuiteConfigDAO_Handler dataMgr = new easySuiteConfigDAO_Handler();
			OleDbParameter [] parameters = new OleDbParameter[2];
			OleDbParameter parameter 
				= new OleDbParameter(this.ACTIVATIONKEYFORMATPACKTYPEID_PARAMETERNAME, packtypeid);
			parameters[ACTIVATIONKEYFORMATID_INDEX] = parameter;
			parameter 
				= new OleDbParameter(this.ACTIVATIONKEYFORMATPACKID_PARAMETERNAME, moduleid);
			parameters[ACTIVATIONKEYFORMATPACKTYPEID_INDEX] = parameter;			
			DataTable currentTable = 
				dataMgr.GetSystemDataTable(SP_SELECT_BYPACK, parameters, this.TABLE_NAME);
			if( currentTable != null)
			{
				currentTable.TableName = this.TABLE_NAME;
				this.currentDataTable = currentTable;
				currentDataTable.AcceptChanges();
			}

			dataMgr = null;
			return currentTable;
		}

		/// <summary>
		/// Runs SP_SELECT_BYKEYTYPE with the key type ID in slot 0 and caches a non-null result.
		/// </summary>
		public DataTable LoadByKeyType(int keytypeid)
		{
			easySuiteConfigDAO_Handler dataMgr = new easySuiteConfigDAO_Handler();
			OleDbParameter [] parameters = new OleDbParameter[1];
			OleDbParameter parameter 
				= new OleDbParameter(this.ACTIVATIONKEYFORMATKEYTYPEID_PARAMETERNAME, keytypeid);
			parameters[this.ACTIVATIONKEYFORMATID_INDEX] = parameter;
			DataTable currentTable = 
				dataMgr.GetSystemDataTable(SP_SELECT_BYKEYTYPE, parameters, this.TABLE_NAME);
			if( currentTable != null)
			{
				currentTable.TableName = this.TABLE_NAME;
				this.currentDataTable = currentTable;
				currentDataTable.AcceptChanges();
			}

			dataMgr = null;
			return currentTable;
		}

		/// <summary>
		/// Replaces the cache with dataTable before searching, which also changes what later Find
		/// calls search. Passing null, or a table with no columns and no rows, makes Find(id) load
		/// from the database.
		/// </summary>
		public DataRow Find(DataTable dataTable, int id)
		{
			currentDataTable = dataTable;
			DataRow foundRow = this.Find(id);

			return foundRow;
		}

		public DataRow Find(int id)
		{
			DataRow foundRow = null;
			// The cache counts as empty only when it is null or has neither columns nor rows. A
			// table from an earlier, different query is searched as it stands, without reloading.
			if (currentDataTable == null || (currentDataTable.Columns.Count == 0 
				&& currentDataTable.Rows.Count == 0)) 
			{
				currentDataTable = this.Load(id);
			}
			// Convert makes the comparison numeric whatever the column's stored type. For id 7 the
			// filter reads Convert(ACTIVATIONKEYFORMATID, 'System.Int32') = 7. Only the first
			// match is returned, or null when none match.
			DataRow[] selectedRows = 
				currentDataTable.Select("Convert(" + this.FIELD_ACTIVATIONKEYFORMATID + ", 'System.Int32') = " + id);
			if (selectedRows.Length > 0) 
			{
				foundRow = selectedRows[0];
			}

			return foundRow;
		}

		public DataRow FindByPackType(DataTable dataTable, int packtypeid)
		{
			currentDataTable = dataTable;
			DataRow foundRow = this.FindByPackType(packtypeid);

			return foundRow;
		}

		public DataRow FindByPackType(int packtypeid)
		{
			DataRow foundRow = null;
			if (currentDataTable == null || (currentDataTable.Columns.Count == 0 
				&& currentDataTable.Rows.Count == 0)) 
			{
				// An empty cache is filled with the rows for this pack type, and the filter below
				// then matches against them.
				currentDataTable = this.LoadByPackType(packtypeid);
			}
			DataRow[] selectedRows = 
				currentDataTable.Select("Convert(" + this.FIELD_ACTIVATIONKEYFORMATPACKTYPEID 
				+ ", 'System.Int32') = " + packtypeid);
			if (selectedRows.Length > 0) 
			{
				foundRow = selectedRows[0];
			}

			return foundRow;
		}

		public DataRow FindByModule(DataTable dataTable, int packtypeid, int moduleid)
		{
			currentDataTable = dataTable;
			DataRow foundRow = this.FindByModule(packtypeid, moduleid);

			return foundRow;
		}

		public DataRow FindByModule(int packtypeid, int moduleid)
		{
			DataRow foundRow = null;
			if (currentDataTable == null || (currentDataTable.Columns.Count == 0 
				&& currentDataTable.Rows.Count == 0)) 
			{
				currentDataTable = this.LoadByModule(packtypeid, moduleid);
			}
			// Both conditions must hold. For pack type 2 and module 5 the filter is
			// Convert(ACTIVATIONKEYFORMATPACKTYPEID, 'System.Int32') = 2 And
			// Convert(ACTIVATIONKEYFORMATPACKID, 'System.Int32') = 5.
			DataRow[] selectedRows = 
				currentDataTable.Select("Convert(" + this.FIELD_ACTIVATIONKEYFORMATPACKTYPEID 
				+ ", 'System.Int32') = " + packtypeid + " And Convert(" + this.FIELD_ACTIVATIONKEYFORMATPACKID 
				+ ", 'System.Int32') = " + moduleid);
			if (selectedRows.Length > 0) 
			{
				foundRow = selectedRows[0];
			}

			return foundRow;
		}

		public DataRow[] FindByKeyType(DataTable dataTable, int keytypeid)
		{
			currentDataTable = dataTable;
			DataRow[] foundRows = this.FindByKeyType(keytypeid);

			return foundRows;
		}

		/// <summary>
		/// Returns every matching row instead of only the first. DataTable.Select gives an empty
		/// array when nothing matches.
		/// </summary>
		public DataRow[] FindByKeyType(int keytypeid)
		{
			DataRow[] foundRows = null;
			if (currentDataTable == null || (currentDataTable.Columns.Count == 0 
				&& currentDataTable.Rows.Count == 0)) 
			{
				currentDataTable = this.LoadByKeyType(keytypeid);
			}
			foundRows = 
				currentDataTable.Select("Convert(" + this.FIELD_ACTIVATIONKEYFORMATKEYTYPEID 
				+ ", 'System.Int32') = " + keytypeid);

			return foundRows;
		}

		/// <summary>
		/// When the cache is empty, this method fills it with Load(), which passes no filter. Rows
		/// are then matched on the key type and on the pack ID column compared with moduleID.
		/// </summary>
		public DataRow[] FindByModuleAndKeyType(int moduleID, int keytypeid)
		{
			DataRow[] foundRows = null;
			if (currentDataTable == null || (currentDataTable.Columns.Count == 0 
				&& currentDataTable.Rows.Count == 0)) 
			{
				currentDataTable = this.Load();
			}
			foundRows = 
				currentDataTable.Select("Convert(" + this.FIELD_ACTIVATIONKEYFORMATKEYTYPEID 
				+ ", 'System.Int32') = " + keytypeid 
				+ "And Convert(" + this.FIELD_ACTIVATIONKEYFORMATPACKID  + ", 'System.Int32') = " + moduleID);

			return foundRows;
		}
	}
}
