/*
 * Reads and edits the INVENTORY table through one in-memory DataTable held in currentDataTable.
 * Load fills it from a select built by getMainSelectScript. Find, Add, Change and Remove work on
 * it and load the full list first when it is null; the overloads taking a DataTable replace it
 * before delegating. Changes reach the database only when Save hands the table to UserInventories.
 * Remove also removes the inventory's threads from childDataTable through InventoryThreads before
 * deleting the row.
 */
using System;
using System.Data;
using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.UpdateDAO
{
	/// <summary>
	/// Summary description for INVENTORIES.
	/// </summary>
	public class Inventories
	{
		/// <summary>
		/// Shared by every method; each Load and each overload taking a DataTable replaces it, so
		/// later calls work on that table.
		/// </summary>
		public DataTable currentDataTable;
		/// <summary>
		/// Set only by the three-argument Remove but passed to InventoryThreads on every removal,
		/// so it keeps whatever value it last had.
		/// </summary>
		public DataTable childDataTable;
		public readonly string TABLE_NAME = "INVENTORY";
		public readonly string PLURAL_TABLE_NAME = "INVENTORIES";
		public readonly string FIELD_INVENTORYID = "INVENTORYID";
		public readonly string FIELD_INVENTORYNAME = "INVENTORYNAME";
		public readonly string FIELD_INVENTORYIMAGEFILENAME = "INVENTORYIMAGEFILENAME";
		public readonly string FIELD_INVENTORYEMBEDDEDIMAGE = "INVENTORYEMBEDDEDIMAGE";
		public readonly string FIELD_INVENTORYLASTUPDATED = "INVENTORYLASTUPDATED";
		public readonly string FIELD_INVENTORYNOTES = "INVENTORYNOTES";
		public readonly string FIELD_INVENTORYSORT = "INVENTORYSORT";
		public readonly string FIELD_INVENTORYISDELETED = "INVENTORYISDELETED";

		/// <summary>
		/// Summary description for INVENTORIES.
		/// </summary>
		public Inventories()
		{

		}

		public DataTable Load()
		{
			easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
			string selectScript = getMainSelectScript();
			DataTable newDataTable = handler.GetUserDataTable(selectScript, TABLE_NAME);
			newDataTable.TableName = TABLE_NAME;
			currentDataTable = newDataTable;
			handler = null;
			return newDataTable;
		}

		/// <summary>
		/// The integer ID is appended as a number, without quoting.
		/// </summary>
		public DataTable Load(int id)
		{
			easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
			string selectScript = getMainSelectScript();
			selectScript += handler.SQLSCRIPT_WHERE + FIELD_INVENTORYID + " = " + id;
			DataTable newDataTable = handler.GetUserDataTable(selectScript, TABLE_NAME);
			newDataTable.TableName = TABLE_NAME;
			currentDataTable = newDataTable;
			handler = null;
			return newDataTable;
		}

		/// <summary>
		/// Quotes in the name are doubled, so a'b is compared as 'a''b', and a null name becomes
		/// ''. This form reads through GetSystemDataTable, while the other two use
		/// GetUserDataTable.
		/// </summary>
		public DataTable Load(string name)
		{
			easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
			CommonFormatFunctions formatFunctions = new CommonFormatFunctions();
			string selectScript = getMainSelectScript();
			selectScript += handler.SQLSCRIPT_WHERE + FIELD_INVENTORYNAME + " = " + "'" + (name ?? "").Replace("'", "''") + "'";
			DataTable newDataTable = handler.GetSystemDataTable(selectScript, TABLE_NAME);
			newDataTable.TableName = TABLE_NAME;
			currentDataTable = newDataTable;
			handler = null;
			return newDataTable;
		}

		/// <summary>
		/// Every loaded row gets INVENTORYISDELETED as the literal false under that alias, so the
		/// flag is not read from a stored column. The trailing space keeps the table name apart
		/// from the WHERE clause the Load overloads append.
		/// </summary>
		private string getMainSelectScript()
		{
			easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
			string selectScript = 
				handler.SQLSCRIPT_SELECT
				+ FIELD_INVENTORYID + handler.SQLSCRIPT_FIELDDELIMITER
				+ FIELD_INVENTORYNAME + handler.SQLSCRIPT_FIELDDELIMITER
				+ FIELD_INVENTORYIMAGEFILENAME + handler.SQLSCRIPT_FIELDDELIMITER
				+ FIELD_INVENTORYEMBEDDEDIMAGE + handler.SQLSCRIPT_FIELDDELIMITER
				+ FIELD_INVENTORYLASTUPDATED + handler.SQLSCRIPT_FIELDDELIMITER
				+ FIELD_INVENTORYNOTES + handler.SQLSCRIPT_FIELDDELIMITER
				+ FIELD_INVENTORYSORT + handler.SQLSCRIPT_FIELDDELIMITER
				+ "false" + handler.SQLSCRIPT_AS
				+ FIELD_INVENTORYISDELETED + " "
				+ handler.SQLSCRIPT_FROM + TABLE_NAME  + " ";
			handler = null;
			return selectScript;
		}

		/// <summary>
		/// Saves whatever currentDataTable holds at the time, including rows added, changed or
		/// deleted through this class.
		/// </summary>
		public bool Save()
		{
			bool savedAllRows = false;
			UserInventories inventories = new UserInventories();
			savedAllRows = inventories.Save(currentDataTable);
			inventories = null;
			return savedAllRows;
		}

		public bool Save(DataTable dataTable)
		{
			bool savedAllRows = false;
			currentDataTable = dataTable;
			savedAllRows = this.Save();
			return savedAllRows;
		}

		public DataRow Find(DataTable dataTable, int id)
		{
			currentDataTable = dataTable;
			DataRow dataRow = this.Find(id);
			return dataRow;
		}

		/// <summary>
		/// When no table is loaded yet, the full list is loaded, so currentDataTable then holds
		/// every existing row. The ID column is converted to Int32 in the filter so
		/// the comparison works whatever type the column was loaded as.
		/// </summary>
		public DataRow Find (int id)
		{
			DataRow dataRow = null;
			if (currentDataTable == null)
			{
				currentDataTable = this.Load();
			}
			if (currentDataTable.Columns.Contains(FIELD_INVENTORYID))
			{
				DataRow[] rows = currentDataTable.Select("Convert(" + FIELD_INVENTORYID + ", 'System.Int32') = " + id);
				if (rows.Length > 0)
				{
					dataRow = rows[0];
				}
			}
			return dataRow;
		}

		public DataRow Find(DataTable dataTable, string name)
		{
			currentDataTable = dataTable;
			DataRow dataRow = this.Find(name);
			return dataRow;
		}

		public DataRow Find (string name)
		{
			DataRow dataRow = null;
			if (currentDataTable == null)
			{
				currentDataTable = this.Load();
			}
			easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
			dataRow = handler.Find(currentDataTable, name, FIELD_INVENTORYNAME);
			handler = null;
			return dataRow;
		}

		public bool Add(DataTable dataTable, string name, string imagefilename, string embeddedimage, DateTime lastupdated, string notes, string sort)
		{
			bool success = false;
			currentDataTable = dataTable;
			success = Add(name, imagefilename, embeddedimage, lastupdated, notes, sort);
			return success;
		}

		/// <summary>
		/// Only columns present in the table are set. Name, image file name and notes are stored
		/// with single quotes doubled, so a'b is kept as a''b. A null for any of these throws
		/// before the row is added, while a failure in Rows.Add, such as a constraint violation,
		/// returns false instead.
		/// </summary>
		public bool Add(string name, string imagefilename, string embeddedimage, DateTime lastupdated, string notes, string sort)
		{
			bool success = false;
			if (currentDataTable == null)
			{
				currentDataTable = this.Load();
			}
			DataRow newRow = currentDataTable.NewRow();
			if (currentDataTable.Columns.Contains(FIELD_INVENTORYID))
			{
				// GetNextID always returns more than 500000, so rows added here are numbered above
				// that.
				newRow[FIELD_INVENTORYID] = GetNextID(currentDataTable);
			}
			if (currentDataTable.Columns.Contains(FIELD_INVENTORYNAME))
			{
				newRow[FIELD_INVENTORYNAME] = name.Replace("'", "''");
			}
			if (currentDataTable.Columns.Contains(FIELD_INVENTORYIMAGEFILENAME))
			{
				newRow[FIELD_INVENTORYIMAGEFILENAME] = imagefilename.Replace("'", "''");
			}
			if (currentDataTable.Columns.Contains(FIELD_INVENTORYEMBEDDEDIMAGE))
			{
				newRow[FIELD_INVENTORYEMBEDDEDIMAGE] = embeddedimage;
			}
			if (currentDataTable.Columns.Contains(FIELD_INVENTORYLASTUPDATED))
			{
				newRow[FIELD_INVENTORYLASTUPDATED] = lastupdated;
			}
			if (currentDataTable.Columns.Contains(FIELD_INVENTORYNOTES))
			{
				newRow[FIELD_INVENTORYNOTES] = notes.Replace("'", "''");
			}
			if (currentDataTable.Columns.Contains(FIELD_INVENTORYSORT))
			{
				newRow[FIELD_INVENTORYSORT] = sort;
			}
			if (currentDataTable.Columns.Contains(FIELD_INVENTORYISDELETED))
			{
				newRow[FIELD_INVENTORYISDELETED] = false;
			}
			try
			{
				currentDataTable.Rows.Add(newRow);
				success = true;
			}
			catch (Exception)
			{
				success = false;
			}
			return success;
		}

		public bool Change(DataTable dataTable, int id, string name, string imagefilename, string embeddedimage, DateTime lastupdated, string notes, string sort)
		{
			bool success = false;
			currentDataTable = dataTable;
			success = Change(id, name, imagefilename, embeddedimage, lastupdated, notes, sort);
			return success;
		}

		/// <summary>
		/// When no row has this ID, a row is added and then taken as the last row of the table so
		/// the requested ID can replace the generated one.
		/// </summary>
		public bool Change(int id, string name, string imagefilename, string embeddedimage, DateTime lastupdated, string notes, string sort)
		{
			bool success = false;
			easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
			DataRow row = Find(id);
			if (row == null)
			{
				success = Add(name, imagefilename, embeddedimage, lastupdated, notes, sort);
				if (success == true)
				{
					row = currentDataTable.Rows[currentDataTable.Rows.Count - 1];
					success = handler.SetField(currentDataTable, row, FIELD_INVENTORYID, id);
				}
			}
			else
			{
				// Fields are written in order, and each step runs only if the previous one
				// succeeded; after a failure, earlier fields stay changed and later ones keep
				// their old values.
				success = handler.SetField(currentDataTable, row, FIELD_INVENTORYNAME, name.Replace("'", "''"));
				if (success == true)
				{
					success = handler.SetField(currentDataTable, row, FIELD_INVENTORYIMAGEFILENAME, imagefilename.Replace("'", "''"));
				}
				if (success == true)
				{
					success = handler.SetField(currentDataTable, row, FIELD_INVENTORYEMBEDDEDIMAGE, embeddedimage);
				}
				if (success == true)
				{
					success = handler.SetField(currentDataTable, row, FIELD_INVENTORYLASTUPDATED, lastupdated);
				}
				if (success == true)
				{
					success = handler.SetField(currentDataTable, row, FIELD_INVENTORYNOTES, notes.Replace("'", "''"));
				}
				if (success == true)
				{
					success = handler.SetField(currentDataTable, row, FIELD_INVENTORYSORT, sort);
				}
			}
			handler = null;
			return success;
		}

		public bool Remove(DataTable dataTable, int id)
		{
			bool success = false;
			currentDataTable = dataTable;
			success = Remove(id);
			return success;
		}

		public bool Remove(DataTable dataTable, DataTable childDataTable, int id)
		{
			bool success = false;
			currentDataTable = dataTable;
			this.childDataTable = childDataTable;
			success = Remove(id);
			return success;
		}

		public bool Remove(int id)
		{
			bool success = false;
			DataRow dataRow = Find(id);
			if (dataRow != null)
			{
				easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
				// The ID is read and the flag set before Delete, because the current values of a
				// deleted row can no longer be read or written.
				int id2 = Convert.ToInt32(dataRow[FIELD_INVENTORYID].ToString());
				success = handler.SetField(currentDataTable, dataRow, FIELD_INVENTORYISDELETED, true);
				// The result returned is that of the thread removal, which replaces the SetField
				// result; childDataTable is whatever the last three-argument Remove set, possibly
				// null.
				success = removeInventoryThreads(id2);
				// Delete removes a row in Added state at once and marks any other row Deleted,
				// leaving it in the table as a pending deletion.
				dataRow.Delete();
				handler = null;
			}
			return success;
		}

		public bool Remove(DataTable dataTable, string name)
		{
			bool success = false;
			currentDataTable = dataTable;
			success = Remove(name);
			return success;
		}

		public bool Remove(string name)
		{
			bool success = false;
			// Same steps as Remove(int), but the row is found by name through the handler.
			DataRow dataRow = Find(name);
			if (dataRow != null)
			{
				easySuiteUpdateDAO_Handler handler = new easySuiteUpdateDAO_Handler();
				success = handler.SetField(currentDataTable, dataRow, FIELD_INVENTORYISDELETED, true);
				int id = Convert.ToInt32(dataRow[FIELD_INVENTORYID].ToString());
				success = removeInventoryThreads(id);
				dataRow.Delete();
				handler = null;
			}
			return success;
		}

		private bool removeInventoryThreads(int inventoryid)
		{
			InventoryThreads threads = new InventoryThreads();
			bool success = threads.RemoveByInventory(childDataTable, inventoryid);
			threads = null;
			return success;
		}

		/// <summary>
		/// Uses the table passed in, not the field of the same name, and skips deleted rows because
		/// their values cannot be read. A highest ID below 500000 is raised by 500000, and then one
		/// is added: a highest ID of 42 gives 500043, 500100 gives 500101, and an empty table gives
		/// 500001. Every ID must parse as an integer.
		/// </summary>
		public int GetNextID(DataTable currentDataTable)
		{
			int maxID = 0;
			foreach(DataRow row in currentDataTable.Rows)
			{
				if (row.RowState != DataRowState.Deleted)
				{
					if (row.RowState != DataRowState.Deleted)
					{
					    maxID = Math.Max(maxID, Convert.ToInt32(row[FIELD_INVENTORYID].ToString()));
					}
				}
			}
            if (maxID < 500000)
            {
                maxID = maxID + 500000;
            }
			int returnID = maxID + 1;
			return returnID;
		}
	}
}
