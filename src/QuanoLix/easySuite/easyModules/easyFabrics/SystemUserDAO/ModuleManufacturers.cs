/*
 * Keeps an in-memory DataTable of links between modules and manufacturers, plus a plain holder
 * class for one such link. ModuleManufacturers fills currentDataTable through the system data
 * handler and UserModuleManufacturers, and each Find, Add, Change, Remove and Unremove works on
 * that table. Those calls load the table on first use when it is null or has neither columns nor
 * rows. Edits stay in memory until Save hands the whole table to UserModuleManufacturers. Every
 * overload that takes a DataTable first replaces currentDataTable, so later calls without a table
 * keep working on that one.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO
{
	/// <summary>
	/// Plain data holder for one link between a program module and a fabric manufacturer; it does
	/// no loading or saving of its own.
	/// </summary>
	public class ModuleManufacturer
	{
		#region ~ Class Members ~
		private int moduleManufacturerID;
		private int moduleID;
		private string moduleName;
		private int manufacturerID;
		private string manufacturerName;
		private string manufacturerValue;
		private string manufacturerImageFileName;
		private string manufacturerEmbeddedImage;
		private DateTime moduleManufacturerLastUpdated;
		private bool moduleManufacturerIsDeleted;
		#endregion
		#region ~ Constructor(s) ~
		public ModuleManufacturer()
		{
		}
		#endregion
		#region ~ Properties ~
		public int ModuleManufacturerID
		{
			get { return this.moduleManufacturerID; }
			set { this.moduleManufacturerID = value; }
		}
		public int ModuleID
		{
			get { return this.moduleID; }
			set { this.moduleID = value; }
		}
		public string ModuleName
		{
			get { return this.moduleName; }
			set { this.moduleName = value; }
		}
		public int ManufacturerID
		{
			get { return this.manufacturerID; }
			set { this.manufacturerID = value; }
		}
		public string ManufacturerName
		{
			get { return this.manufacturerName; }
			set { this.manufacturerName = value; }
		}
		public string ManufacturerValue
		{
			get { return this.manufacturerValue; }
			set { this.manufacturerValue = value; }
		}
		public string ManufacturerImageFileName
		{
			get { return this.manufacturerImageFileName; }
			set { this.manufacturerImageFileName = value; }
		}
		public string ManufacturerEmbeddedImage
		{
			get { return this.manufacturerEmbeddedImage; }
			set { this.manufacturerEmbeddedImage = value; }
		}
		public DateTime ModuleManufacturerLastUpdated
		{
			get { return this.moduleManufacturerLastUpdated; }
			set { this.moduleManufacturerLastUpdated = value; }
		}
		public bool ModuleManufacturerIsDeleted
		{
			get { return this.moduleManufacturerIsDeleted; }
			set { this.moduleManufacturerIsDeleted = value; }
		}
		#endregion
	}

	/// <summary>
	/// Keeps one working table in currentDataTable and edits it in place; deletes only set the
	/// deleted flag and never drop rows.
	/// </summary>
	public class ModuleManufacturers
	{
		#region ~ Class Members ~
		/// <summary>
		/// Null until a Load succeeds or a caller passes in a table; every later Find, Add, Change
		/// and Remove reads and writes this table.
		/// </summary>
		public DataTable currentDataTable = null;
		// DataTable Values ================================================
		public readonly string TABLE_NAME = "MODULEMANUFACTURER";
		public readonly string PLURAL_TABLE_NAME = "MODULEMANUFACTURERS";
		public readonly string MANUFACTURER_TABLE_NAME = "MANUFACTURER";
		public readonly string MODULE_TABLE_NAME = "MODULE";
		public readonly string FIELD_MODULEMANUFACTURERID = "MODULEMANUFACTURERID";
		public readonly string FIELD_MODULEMANUFACTURERMANUFACTURERID = "MODULEMANUFACTURERMANUFACTURERID";
		public readonly string FIELD_MODULEMANUFACTURERMANUFACTURERNAME = "MODULEMANUFACTURERMANUFACTURERNAME";
		public readonly string FIELD_MODULEMANUFACTURERMODULEID = "MODULEMANUFACTURERMODULEID";
		public readonly string FIELD_MODULEMANUFACTURERMODULENAME = "MODULEMANUFACTURERMODULENAME";
		public readonly string FIELD_MODULEMANUFACTURERLASTUPDATED = "MODULEMANUFACTURERLASTUPDATED";
		public readonly string FIELD_MODULEMANUFACTURERISDELETED = "MODULEMANUFACTURERISDELETED";
		public readonly string FIELD_CHANGECODE = "CHANGECODE";
		public readonly string FIELD_MANUFACTURERID = "MANUFACTURERID";
		public readonly string FIELD_MODULEID = "MODULEID";

		// DataTable/Stored Procedures =====================================
		public readonly string SP_SELECT = "MODULEMANUFACTURER_SELECT";
		public readonly string SP_SELECT_ALL = "MODULEMANUFACTURER_SELECT_ALL";
		public readonly string SP_SELECT_BYNAME = "MODULEMANUFACTURER_SELECT_BYNAME";
		public readonly string SP_SELECT_BYMODULE = "MODULEMANUFACTURER_SELECT_BYMODULE";
		public readonly string SP_SELECT_MAXID = "MODULEMANUFACTURER_SELECT_MAXID";
		public readonly string SP_INSERT = "MODULEMANUFACTURER_INSERT";
		public readonly string SP_UPDATE = "MODULEMANUFACTURER_UPDATE";
		public readonly string SP_DELETE = "MODULEMANUFACTURER_DELETE";

		// DataTable/Stored Procedure Parameters ===========================
		public readonly int MODULEMANUFACTURERID_INDEX = 0;
		public readonly int MODULEMANUFACTURERMODULEID_INDEX = 1;
		public readonly int MODULEMANUFACTURERMANUFACTURERID_INDEX = 2;
		public readonly int MODULEMANUFACTURERLASTUPDATED_INDEX = 3;
		public readonly int MODULEMANUFACTURERISDELETED_INDEX = 4;
		public readonly int MODULEMANUFACTURERCHANGECODE_INDEX = 5;

		public readonly string MODULEMANUFACTURERID_PARAMETERNAME = "@ModuleManufacturerID";
		public readonly string MODULEMANUFACTURERMODULEID_PARAMETERNAME = "@ModuleManufacturerModuleID";
		public readonly string MODULEMANUFACTURERMANUFACTURERID_PARAMETERNAME = "@ModuleManufacturerManufacturerID";
		public readonly string MODULEMANUFACTURERLASTUPDATED_PARAMETERNAME = "@ModuleManufacturerLastUpdated";
		public readonly string MODULEMANUFACTURERISDELETED_PARAMETERNAME = "@ModuleManufacturerIsDeleted";
		public readonly string MODULEMANUFACTURERCHANGECODE_PARAMETERNAME = "@ModuleManufacturerChangeCode";
		public readonly string MANUFACTURERNAME_PARAMETERNAME = "@ManufacturerName";
		
		/// <summary>
		/// Last ID handed out by GetNextID, shared by every instance (the charts' and the
		/// import's), so no two unsaved links take one id.
		/// </summary>
		private static int nextID = 0;
		#endregion
		#region ~ Constructor(s) ~
		public ModuleManufacturers()
		{
		}
		#endregion
		#region ~ Methods ~
		#region ~ Load/Save ~
		/// <summary>
		/// Runs the select-all procedure and passes the result through UserModuleManufacturers. It
		/// renames the table and calls AcceptChanges, so the loaded rows count as unchanged and
		/// only later edits are pending for Save. If the handler returns null, currentDataTable
		/// keeps its old value and null is returned.
		/// </summary>
		public DataTable Load()
		{
			easyFabricsSystemUserDAO_Handler easyDataHandler = new easyFabricsSystemUserDAO_Handler();
			DataTable systemDataTable = easyDataHandler.GetSystemDataTable(SP_SELECT_ALL, null, TABLE_NAME);
			if (systemDataTable != null)
			{
				UserModuleManufacturers userModuleManufacturers = new UserModuleManufacturers();
				systemDataTable = userModuleManufacturers.Load(systemDataTable);
				systemDataTable.TableName = TABLE_NAME;
				currentDataTable = systemDataTable;
				currentDataTable.AcceptChanges();
			}
			return (systemDataTable);
		}
		public DataTable Load(int id)
		{
			easyFabricsSystemUserDAO_Handler easyDataHandler = new easyFabricsSystemUserDAO_Handler();
			OleDbParameter[] parameters = new OleDbParameter[1];
			// Wraps the id in the one parameter the select procedure gets, placed at slot
			// MODULEMANUFACTURERID_INDEX, which is 0.
			OleDbParameter moduleManufacturerIdParameter = new OleDbParameter(this.MODULEMANUFACTURERID_PARAMETERNAME, id);
			parameters[MODULEMANUFACTURERID_INDEX] = moduleManufacturerIdParameter;
			DataTable systemDataTable = easyDataHandler.GetSystemDataTable(SP_SELECT, parameters, TABLE_NAME);
			if (systemDataTable != null)
			{
				UserModuleManufacturers userModuleManufacturers = new UserModuleManufacturers();
				systemDataTable = userModuleManufacturers.Load(systemDataTable, id);
				systemDataTable.TableName = TABLE_NAME;
				currentDataTable = systemDataTable;
				currentDataTable.AcceptChanges();
			}
			return (systemDataTable);
		}
		public DataTable Load(string manufacturerName)
		{
			easyFabricsSystemUserDAO_Handler easyDataHandler = new easyFabricsSystemUserDAO_Handler();
			CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
			OleDbParameter[] parameters = new OleDbParameter[1];
			// The name goes through FormatStringForSave for the query, but
			// UserModuleManufacturers.Load receives the name as the caller gave it.
			OleDbParameter nameParameter = new OleDbParameter(this.MANUFACTURERNAME_PARAMETERNAME, commonFormatFunctions.FormatStringForSave(manufacturerName));
			// Slot 0 is the only slot; the index constant used here is 0.
			parameters[MODULEMANUFACTURERID_INDEX] = nameParameter;
			DataTable systemDataTable = easyDataHandler.GetSystemDataTable(SP_SELECT_BYNAME, parameters, TABLE_NAME);
			if (systemDataTable != null)
			{
				UserModuleManufacturers userModuleManufacturers = new UserModuleManufacturers();
				systemDataTable = userModuleManufacturers.Load(systemDataTable, manufacturerName);
				systemDataTable.TableName = TABLE_NAME;
				currentDataTable = systemDataTable;
				currentDataTable.AcceptChanges();
			}
			return (systemDataTable);
		}
		public DataTable LoadByModule(int moduleid)
		{
			easyFabricsSystemUserDAO_Handler easyDataHandler = new easyFabricsSystemUserDAO_Handler();
			OleDbParameter[] parameters = new OleDbParameter[1];
			OleDbParameter moduleIdParameter = new OleDbParameter(this.MODULEMANUFACTURERMODULEID_PARAMETERNAME, moduleid);
			// Same single-slot array as the other loads; the module id sits at index 0.
			parameters[MODULEMANUFACTURERID_INDEX] = moduleIdParameter;
			DataTable systemDataTable = easyDataHandler.GetSystemDataTable(SP_SELECT_BYMODULE, parameters, TABLE_NAME);
			if (systemDataTable != null)
			{
				UserModuleManufacturers userModuleManufacturers = new UserModuleManufacturers();
				systemDataTable = userModuleManufacturers.LoadByModule(systemDataTable, moduleid);
				systemDataTable.TableName = TABLE_NAME;
				currentDataTable = systemDataTable;
				currentDataTable.AcceptChanges();
			}
			return (systemDataTable);
		}
		/// <summary>
		/// Hands the whole current table, with whatever adds, changes and flagged deletes it holds,
		/// to UserModuleManufacturers and returns its result.
		/// </summary>
		public bool Save()
		{
			UserModuleManufacturers userModuleManufacturers = new UserModuleManufacturers();
			return userModuleManufacturers.Save(this.currentDataTable);
		}
		/// <summary>
		/// Swaps in the caller's table before saving, so that table also becomes the working table
		/// for later calls.
		/// </summary>
		public bool Save(DataTable dataTable)
		{
			currentDataTable = dataTable;
			return this.Save();
		}
		#endregion
		#region ~ Find ~
		public DataRow Find(int id)
		{
			DataRow dataRow = null;
			// Loads on first use only, and then fetches just the one record by id; a table that
			// already holds rows is searched as it is, with no reload.
			if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
			{
				currentDataTable = this.Load(id);
			}
			if (currentDataTable.Columns.Contains(FIELD_MODULEMANUFACTURERID))
			{
				// Convert to Int32 makes the filter compare numbers even if the column holds text;
				// for id 7 the filter reads "Convert(MODULEMANUFACTURERID, 'System.Int32') = 7".
				// Only the first match is returned.
				DataRow[] dataRows = currentDataTable.Select("Convert(" + this.FIELD_MODULEMANUFACTURERID + ", 'System.Int32') = " + id);
				if (dataRows != null)
				{
					if (dataRows.Length > 0)
					{
						dataRow = dataRows[0];
					}
				}
			}
			return (dataRow);
		}
		public DataRow Find(DataTable dataTable, int id)
		{
			currentDataTable = dataTable;
			return (this.Find(id));
		}
		/// <summary>
		/// Returns null when either the module id column or the manufacturer name column is missing
		/// from the table.
		/// </summary>
		public DataRow Find(int moduleid, string name)
		{
			DataRow dataRow = null;
			if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
			{
				// An empty table is filled by manufacturer name here rather than by loading every
				// record.
				currentDataTable = this.Load(name);
			}
			if (currentDataTable.Columns.Contains(FIELD_MODULEMANUFACTURERMODULEID) && currentDataTable.Columns.Contains(FIELD_MODULEMANUFACTURERMANUFACTURERNAME))
			{
				string singleQuote = "'";
				if (name.Contains(singleQuote))
				{
					// Doubling each quote keeps the filter's string literal closed: a name O'Neil
					// becomes 'O''Neil' in the expression.
					name = name.Replace(singleQuote, singleQuote + singleQuote);
				}
				DataRow[] dataRows = currentDataTable.Select("Convert(" + this.FIELD_MODULEMANUFACTURERMODULEID + ", 'System.Int32') = " + moduleid + " and " + this.FIELD_MODULEMANUFACTURERMANUFACTURERNAME + " = '" + name + "'" );
				if (dataRows != null)
				{
					if (dataRows.Length > 0)
					{
						dataRow = dataRows[0];
					}
				}
			}
			return (dataRow);
		}
		public DataRow Find(DataTable dataTable, int moduleid, string name)
		{
			currentDataTable = dataTable;
			return (this.Find(moduleid, name));
		}
		public DataRow[] Find(bool isDeleted)
		{
			DataRow[] dataRow = null;
			if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
			{
				currentDataTable = this.Load();
			}
			// Starts from an empty array, so this overload returns an empty array, not null, when
			// the flag column is absent.
			dataRow = new DataRow[0];
			if (currentDataTable.Columns.Contains(FIELD_MODULEMANUFACTURERISDELETED))
			{
				// The bool concatenates as True or False, giving for example
				// "Convert(MODULEMANUFACTURERISDELETED, 'System.Boolean') = False", which matches
				// every row not flagged as deleted.
				string findExpr = "Convert(" + this.FIELD_MODULEMANUFACTURERISDELETED + ", 'System.Boolean') = " + isDeleted;
				dataRow = currentDataTable.Select(findExpr);
			}
			return (dataRow);
		}
		public DataRow[] Find(DataTable dataTable, bool isDeleted)
		{
			currentDataTable = dataTable;
			return (this.Find(isDeleted));
		}
		public DataRow Find(int moduleid, int manufacturerid)
		{
			DataRow dataRow = null;
			if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
			{
				currentDataTable = this.Load();
			}
			// Only the module id column is checked before filtering, but the filter also reads the
			// manufacturer id column.
			if (currentDataTable.Columns.Contains(FIELD_MODULEMANUFACTURERMODULEID))
			{
				DataRow[] dataRows = currentDataTable.Select("Convert(" + this.FIELD_MODULEMANUFACTURERMODULEID + ", 'System.Int32') = " + moduleid + " and Convert(" + this.FIELD_MODULEMANUFACTURERMANUFACTURERID + ", 'System.Int32') = " + manufacturerid);
				if (dataRows != null)
				{
					if (dataRows.Length > 0)
					{
						dataRow = dataRows[0];
					}
				}
			}
			return (dataRow);
		}
		public DataRow Find(DataTable dataTable, int moduleid, int manufacturerid)
		{
			currentDataTable = dataTable;
			return (this.Find(moduleid, manufacturerid));
		}
		/// <summary>
		/// Returns null, not an empty array, when the module id column is missing, so callers such
		/// as Remove test for null.
		/// </summary>
		public DataRow[] FindByModule(int moduleid)
		{
			DataRow[] dataRow = null;
			if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
			{
				// Loads only the given module's rows when the table is empty; if the table already
				// holds rows, it is filtered as it stands.
				currentDataTable = this.LoadByModule(moduleid);
			}
			if (currentDataTable.Columns.Contains(FIELD_MODULEMANUFACTURERMODULEID))
			{
				dataRow = currentDataTable.Select("Convert(" + this.FIELD_MODULEMANUFACTURERMODULEID + ", 'System.Int32') = " + moduleid);
			}
			return (dataRow);
		}
		public DataRow[] FindByModule(DataTable dataTable, int moduleid)
		{
			currentDataTable = dataTable;
			return (this.FindByModule(moduleid));
		}
		#endregion
		#region ~ Add ~
		/// <summary>
		/// Adds the row to the in-memory table only; nothing reaches the database until Save. Loads
		/// every record first if the table is empty, so the new row gets the table's columns.
		/// </summary>
		public bool Add(int moduleid, int manufacturerid)
		{
			bool success = false;

			if (currentDataTable == null || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0))
			{
				currentDataTable = this.Load();
			}
			DataRow dataRow = currentDataTable.NewRow();
			// The id is drawn before the row is added, so a failed Rows.Add still advances the
			// shared counter and that id is not reused.
			dataRow[FIELD_MODULEMANUFACTURERID] = this.GetNextID();
			dataRow[FIELD_MODULEMANUFACTURERMODULEID] = moduleid;
			dataRow[FIELD_MODULEMANUFACTURERMANUFACTURERID] = manufacturerid;
			dataRow[FIELD_MODULEMANUFACTURERLASTUPDATED] = DateTime.Now;
			dataRow[FIELD_MODULEMANUFACTURERISDELETED] = false;
			try
			{
				currentDataTable.Rows.Add(dataRow);
				success = true;
			}
			catch (Exception ex)
			{
				String errorMessage = ex.Message;
				String stackTrace = ex.StackTrace;
				success = false;
			}
			return success;
		}
		public bool Add(DataTable dataTable, int moduleid, int manufacturerid)
		{
			currentDataTable = dataTable;
			return (this.Add(moduleid, manufacturerid));
		}
		#endregion
		#region ~ Change ~
		/// <summary>
		/// Sets the module id, then the manufacturer id, then the timestamp, stopping at the first
		/// SetField that returns false. The timestamp changes only when both ids were set. Returns
		/// false when no row has the id.
		/// </summary>
		public bool Change(int id, int moduleid, int manufacturerid)
		{
			bool success = false;

			DataRow dataRow = this.Find(id);
			if (dataRow != null)
			{
				easyFabricsSystemUserDAO_Handler easyDataHandler = new easyFabricsSystemUserDAO_Handler();
				success = easyDataHandler.SetField(currentDataTable, dataRow, FIELD_MODULEMANUFACTURERMODULEID, moduleid);
				if (success)
				{
					success = easyDataHandler.SetField(currentDataTable, dataRow, FIELD_MODULEMANUFACTURERMANUFACTURERID, manufacturerid);
				}
				if (success)
				{
					success = easyDataHandler.SetField(currentDataTable, dataRow, FIELD_MODULEMANUFACTURERLASTUPDATED, DateTime.Now);
				}
			}
			return success;
		}
		/// <summary>
		/// Argument order is id, module id, manufacturer id.
		/// </summary>
		public bool Change(DataTable dataTable, int id, int moduleid, int manufacturerid)
		{
			currentDataTable = dataTable;
			return (this.Change(id, moduleid, manufacturerid));
		}
		#endregion
		#region ~ Remove ~
		/// <summary>
		/// Only sets the deleted flag to true; the row stays in the table and still turns up in the
		/// id, module and manufacturer searches.
		/// </summary>
		public bool Remove(int id)
		{
			bool success = false;

			DataRow dataRow = this.Find(id);
			if (dataRow != null)
			{
				easyFabricsSystemUserDAO_Handler easyDataHandler = new easyFabricsSystemUserDAO_Handler();
				success = easyDataHandler.SetField(currentDataTable, dataRow, FIELD_MODULEMANUFACTURERISDELETED, true);
			}
			return success;
		}
		public bool Remove(DataTable dataTable, int id)
		{
			currentDataTable = dataTable;
			return (this.Remove(id));
		}
		/// <summary>
		/// Flags every row of the module whose manufacturer id matches, not just the first. The
		/// result comes from the last matching SetField, and it is false when no row matches.
		/// </summary>
		public bool Remove(int moduleid, int manufacturerid)
		{
			bool success = false;

			DataRow[] dataRows = this.FindByModule(moduleid);
			if (dataRows != null)
			{
				easyFabricsSystemUserDAO_Handler easyDataHandler = new easyFabricsSystemUserDAO_Handler();
				foreach (DataRow dataRow in dataRows)
				{
					// The cell is read through its string form before the integer comparison, so
					// both numeric and text cells compare the same way.
					if (Convert.ToInt32(dataRow[FIELD_MODULEMANUFACTURERMANUFACTURERID].ToString()) == manufacturerid)
					{
						success = easyDataHandler.SetField(currentDataTable, dataRow, FIELD_MODULEMANUFACTURERISDELETED, true);
					}
				}
			}
			return success;
		}
		public bool Remove(DataTable dataTable, int moduleid, int manufacturerid)
		{
			currentDataTable = dataTable;
			return (this.Remove(moduleid, manufacturerid));
		}
		#endregion
		#region ~ Unremove ~
		/// <summary>
		/// Clears the deleted flag on the row with this id, reversing Remove; returns false when no
		/// row has the id.
		/// </summary>
		public bool Unremove(int id)
		{
			bool success = false;

			DataRow dataRow = this.Find(id);
			if (dataRow != null)
			{
				easyFabricsSystemUserDAO_Handler easyDataHandler = new easyFabricsSystemUserDAO_Handler();
				success = easyDataHandler.SetField(currentDataTable, dataRow, FIELD_MODULEMANUFACTURERISDELETED, false);
			}
			return success;
		}
		public bool Unremove(DataTable dataTable, int id)
		{
			currentDataTable = dataTable;
			return (this.Unremove(id));
		}
		#endregion
		#region ~ Helper Methods ~
		/// <summary>
		/// The next ID is worked out by UserModuleManufacturers from the last one any instance
		/// gave out, so successive Adds keep building on that value.
		/// </summary>
		public int GetNextID()
		{
			// Passes in the last id any instance handed out and stores the new value back into the
			// static field, so two Adds in a row get different ids.
			UserModuleManufacturers moduleManufacturer = new UserModuleManufacturers();
			nextID = moduleManufacturer.GetNextID(nextID);
			return nextID;
		}
		#endregion
		#endregion
	}
}
