/*
 * Wraps one in-memory DataTable of column definitions, currentDataTable, which every method reads
 * or replaces. The Load overloads fetch rows through easyThreadsSystemUserDAO_Handler by stored
 * procedure name, pass them through UserColumns (LoadDefault skips this), and mark them unchanged.
 * Find, Add, Change and Remove then edit that table in memory, loading it first when it is null or
 * has neither columns nor rows. Nothing reaches storage until Save hands the table to UserColumns.
 * Each overload that takes a DataTable first makes it the current table, so later calls on the
 * same instance work on that table.
 */
using System;
using System.Data;
using System.Data.OleDb;

using QuanoLix.easySuite.Controllers.CommonFunctions;

namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
	public class Columns
	{
		/*** Constructor ***********************************/

		public Columns() { }

		/*** public variables ********************************/

		public DataTable currentDataTable;

		/// <summary>
		/// Name given to each loaded DataTable and passed to the handler with every fetch.
		/// </summary>
		public readonly string TABLE_NAME = "COLUMN";
		public readonly string PLURAL_TABLE_NAME = "COLUMNS";
		public readonly string CHARTTYPE_TABLE_NAME = "CHARTTYPE";

		/// <summary>
		/// DataTable column names used to index rows and build Select filters. They must match the
		/// columns the stored procedures return, or the Contains checks in Find return null and the
		/// row indexing in Add throws.
		/// </summary>
		public readonly string FIELD_COLUMNID = "COLUMNID";
		public readonly string FIELD_COLUMNCHARTTYPEID = "COLUMNCHARTTYPEID";
		public readonly string FIELD_CHARTTYPENAME = "CHARTTYPENAME";
		public readonly string FIELD_COLUMNMAPPINGNAME = "COLUMNMAPPINGNAME";
		public readonly string FIELD_COLUMNNAME = "COLUMNNAME";
		public readonly string FIELD_COLUMNWIDTH = "COLUMNWIDTH";
		public readonly string FIELD_COLUMNALIGNMENT = "COLUMNALIGNMENT";
		public readonly string FIELD_COLUMNISDELETED = "COLUMNISDELETED";
		public readonly string FIELD_CHARTTYPEID = "CHARTTYPEID";

		/// <summary>
		/// Stored procedure names handed to the handler. The select procedures back the Load
		/// overloads.
		/// </summary>
		public readonly string SP_SELECT = "COLUMN_SELECT";
		public readonly string SP_SELECT_ALL = "COLUMN_SELECT_ALL";
		public readonly string SP_SELECT_BYNAME = "COLUMN_SELECT_BYNAME";
		public readonly string SP_SELECT_BYCHARTTYPE = "COLUMN_SELECT_BYCHARTTYPE";
		public readonly string SP_INSERT = "COLUMN_INSERT";
		public readonly string SP_UPDATE = "COLUMN_UPDATE";
		public readonly string SP_DELETE = "COLUMN_DELETE";

		public readonly int COLUMNID_INDEX = 0;
		public readonly int COLUMNCHARTTYPEID_INDEX = 1;
		public readonly int COLUMNMAPPINGNAME_INDEX = 2;
		public readonly int COLUMNNAME_INDEX = 3;
		public readonly int COLUMNWIDTH_INDEX = 4;
		public readonly int COLUMNALIGNMENT_INDEX = 5;
		public readonly int COLUMNCHANGECODE_INDEX = 6;

		/// <summary>
		/// Each Load overload sends a one-element parameter array built with one of these names.
		/// </summary>
		public readonly string COLUMNID_PARAMETERNAME = "@ColumnID";
		public readonly string COLUMNCHARTTYPEID_PARAMETERNAME = "@ColumnChartTypeID";
		public readonly string COLUMNMAPPINGNAME_PARAMETERNAME = "@ColumnMappingName";
		public readonly string COLUMNNAME_PARAMETERNAME = "@ColumnName";
		public readonly string COLUMNWIDTH_PARAMETERNAME = "@ColumnWidth";
		public readonly string COLUMNALIGNMENT_PARAMETERNAME = "@ColumnAlignment";
		public readonly string COLUMNCHANGECODE_PARAMETERNAME = "@ColumnChangeCode";

		/// <summary>
		/// Fetches all rows with SP_SELECT_ALL and keeps the table that UserColumns.Load returns.
		/// It then names that table and calls AcceptChanges, so rows start Unchanged rather than
		/// Added. When the handler returns null, currentDataTable is left as it was and null is
		/// returned.
		/// </summary>
		public DataTable Load()
		{
			easyThreadsSystemUserDAO_Handler easyUserDAOHandlerObject = new easyThreadsSystemUserDAO_Handler();
			DataTable dtObject = easyUserDAOHandlerObject.GetSystemDataTable(SP_SELECT_ALL, null, TABLE_NAME);

			if (dtObject != null)
			{
				UserColumns easyUserColumnsObject = new UserColumns();
				dtObject = easyUserColumnsObject.Load(dtObject);

				dtObject.TableName = TABLE_NAME;
				currentDataTable = dtObject;
				currentDataTable.AcceptChanges();
				easyUserColumnsObject = null;
			}

			easyUserDAOHandlerObject = null;
			return dtObject;
		}

		/// <summary>
		/// Same steps as Load(), but for one ID through SP_SELECT, and the ID is also passed on to
		/// UserColumns.Load.
		/// </summary>
		public DataTable Load(int id)
		{
			easyThreadsSystemUserDAO_Handler easyUserDAOHandlerObject = new easyThreadsSystemUserDAO_Handler();
			OleDbParameter[] oleDbParameterArray = new OleDbParameter[] 
			{
				new OleDbParameter(COLUMNID_PARAMETERNAME, id)
			};
			DataTable dtObject = easyUserDAOHandlerObject.GetSystemDataTable(SP_SELECT, oleDbParameterArray, TABLE_NAME);

			if (dtObject != null)
			{
				UserColumns easyUserColumnsObject = new UserColumns();
				dtObject = easyUserColumnsObject.Load(dtObject, id);

				dtObject.TableName = TABLE_NAME;
				currentDataTable = dtObject;
				currentDataTable.AcceptChanges();
				easyUserColumnsObject = null;
			}

			easyUserDAOHandlerObject = null;
			return dtObject;
		}

		public DataTable Load(string name)
		{
			easyThreadsSystemUserDAO_Handler easyUserDAOHandlerObject = new easyThreadsSystemUserDAO_Handler();
			CommonFormatFunctions formatFunctionsObject = new CommonFormatFunctions();

			// The stored procedure gets the name after FormatStringForSave, while UserColumns.Load
			// below receives the name exactly as given.
			OleDbParameter[] oleDbParameterArray = new OleDbParameter[] 
			{
				new OleDbParameter(COLUMNNAME_PARAMETERNAME, formatFunctionsObject.FormatStringForSave(name))
			};

			DataTable dtObject = easyUserDAOHandlerObject.GetSystemDataTable(SP_SELECT_BYNAME, oleDbParameterArray, TABLE_NAME);

			if (dtObject != null)
			{
				UserColumns easyUserColumnsObject = new UserColumns();
				dtObject = easyUserColumnsObject.Load(dtObject, name);

				dtObject.TableName = TABLE_NAME;
				currentDataTable = dtObject;
				currentDataTable.AcceptChanges();
				easyUserColumnsObject = null;
			}

			easyUserDAOHandlerObject = null;
			formatFunctionsObject = null;

			return dtObject;
		}

		/// <summary>
		/// Same steps as Load(), but filtered by chart type ID through SP_SELECT_BYCHARTTYPE, with
		/// UserColumns.LoadByChartType shaping the result.
		/// </summary>
		public DataTable LoadByChartType(int id)
		{
			easyThreadsSystemUserDAO_Handler easyUserDAOHandlerObject = new easyThreadsSystemUserDAO_Handler();
			OleDbParameter[] oleDbParameterArray = new OleDbParameter[] 
			{
				new OleDbParameter(COLUMNCHARTTYPEID_PARAMETERNAME, id)
			};
			DataTable dtObject = easyUserDAOHandlerObject.GetSystemDataTable(SP_SELECT_BYCHARTTYPE, oleDbParameterArray, TABLE_NAME);

			if (dtObject != null)
			{
				UserColumns easyUserColumnsObject = new UserColumns();
				dtObject = easyUserColumnsObject.LoadByChartType(dtObject, id);

				dtObject.TableName = TABLE_NAME;
				currentDataTable = dtObject;
				currentDataTable.AcceptChanges();
				easyUserColumnsObject = null;
			}

			easyUserDAOHandlerObject = null;
			return dtObject;
		}

		/// <summary>
		/// Runs the same chart type query as LoadByChartType, but keeps the handler's table as it
		/// is, with no UserColumns step.
		/// </summary>
		public DataTable LoadDefault(int id)
		{
			easyThreadsSystemUserDAO_Handler easyUserDAOHandlerObject = new easyThreadsSystemUserDAO_Handler();
			OleDbParameter[] oleDbParameterArray = new OleDbParameter[] 
			{
				new OleDbParameter(COLUMNCHARTTYPEID_PARAMETERNAME, id)
			};
			DataTable dtObject = easyUserDAOHandlerObject.GetSystemDataTable(SP_SELECT_BYCHARTTYPE, oleDbParameterArray, TABLE_NAME);

			if (dtObject != null)
			{
				dtObject.TableName = TABLE_NAME;
				currentDataTable = dtObject;
				currentDataTable.AcceptChanges();
			}

			easyUserDAOHandlerObject = null;
			return dtObject;
		}

		/// <summary>
		/// Passes currentDataTable to UserColumns.Save and returns its result. This method does not
		/// load anything, so the table must already be loaded or set.
		/// </summary>
		public bool Save()
		{
			bool bResult = false;

			UserColumns easyUserColumnsObject = new UserColumns();
			bResult = easyUserColumnsObject.Save(currentDataTable);
			easyUserColumnsObject = null;

			return bResult;
		}

		public bool Save(DataTable dataTable)
		{
			bool bResult = false;

			currentDataTable = dataTable;

			bResult = Save();

			return bResult;
		}

		/// <summary>
		/// Makes the given table current, then searches it by ID. Later calls on this instance keep
		/// using that table.
		/// </summary>
		public DataRow Find(DataTable dataTable, int id)
		{
			currentDataTable = dataTable;

			DataRow drObject = Find(id);

			return drObject;
		}

		public DataRow Find(int id)
		{
			DataRow datarowFoundObject = null;
			DataRow[] aDataRow;

			// A null table, or one with neither columns nor rows, triggers a load of just this ID.
			// A table that has columns but no rows is searched as it is and yields null.
			if ((currentDataTable == null) || (currentDataTable.Columns.Count.Equals(0) && currentDataTable.Rows.Count.Equals(0)))
			{
				currentDataTable = Load(id);
			}

			if (currentDataTable.Columns.Contains(FIELD_COLUMNID))
			{
				// Converting the column to Int32 makes the comparison numeric whatever type the
				// column holds. For id 7 the filter is Convert(COLUMNID, 'System.Int32') = 7, and
				// the first matching row is returned.
				aDataRow = currentDataTable.Select(
					"Convert(" + FIELD_COLUMNID + ", 'System.Int32') = " + id);
				
				if (aDataRow != null)
				{
					if (aDataRow.Length > 0)
					{
						datarowFoundObject = aDataRow[0];
					}
				}
			}

			return datarowFoundObject;
		}

		public DataRow Find(DataTable dataTable, string name)
		{
			currentDataTable = dataTable;

			DataRow drObject = Find(name);

			return drObject;
		}

		public DataRow Find(string name)
		{
			DataRow datarowFoundObject = null;

			if ((currentDataTable == null) || (currentDataTable.Columns.Count.Equals(0) && currentDataTable.Rows.Count.Equals(0)))
			{
				currentDataTable = Load(name);
			}

			easyThreadsSystemUserDAO_Handler easyUserDAOHandlerObject = new easyThreadsSystemUserDAO_Handler();
			// Matches on the mapping name field, not on COLUMNNAME, even though the lazy load
			// above queries SP_SELECT_BYNAME with the column name parameter.
			datarowFoundObject = easyUserDAOHandlerObject.Find(currentDataTable, name, FIELD_COLUMNMAPPINGNAME);
			easyUserDAOHandlerObject = null;

			return datarowFoundObject;
		}

		public DataRow Find(DataTable dataTable, int charttypeid, string name)
		{
			currentDataTable = dataTable;

			DataRow drObject = Find(charttypeid, name);

			return drObject;
		}

		public DataRow Find(int charttypeid, string name)
		{
			DataRow datarowFoundObject = null;
			DataRow[] aDataRow;

			if ((currentDataTable == null) || (currentDataTable.Columns.Count.Equals(0) && currentDataTable.Rows.Count.Equals(0)))
			{
				// The lazy load fetches by name only; the chart type is applied by the filter
				// below.
				currentDataTable = Load(name);
			}

			if (currentDataTable.Columns.Contains(FIELD_COLUMNCHARTTYPEID) && currentDataTable.Columns.Contains(FIELD_COLUMNMAPPINGNAME))
			{
				// Single quotes are doubled so the name stays inside the filter's string literal:
				// it's becomes it''s. For chart type 3 and that name, the filter reads
				// Convert(COLUMNCHARTTYPEID, 'System.Int32') = 3 and COLUMNMAPPINGNAME = 'it''s'.
				string filterName = (name == null) ? null : name.Replace("'", "''");

				aDataRow = currentDataTable.Select(
					"Convert(" + FIELD_COLUMNCHARTTYPEID + ", 'System.Int32') = " + charttypeid + 
					" and " + FIELD_COLUMNMAPPINGNAME + " = '" + filterName + "'");
				
				if (aDataRow != null)
				{
					if (aDataRow.Length > 0)
					{
						datarowFoundObject = aDataRow[0];
					}
				}
			}

			return datarowFoundObject;
		}

		public bool Add(DataTable dataTable, int charttypeid, string mappingname, string name, int width, string alignment)
		{
			bool bResult = false;

			currentDataTable = dataTable;

			bResult = Add(charttypeid, mappingname, name, width, alignment);

			return bResult;
		}

		public bool Add(int charttypeid, string mappingname, string name, int width, string alignment)
		{
			bool bResult = false;

			// With no usable table, all rows are loaded first, so the new row gets the table's
			// schema.
			if ((currentDataTable == null) || (currentDataTable.Columns.Count.Equals(0) && currentDataTable.Rows.Count.Equals(0)))
			{
				currentDataTable = Load();
			}

			DataRow datarowObject = currentDataTable.NewRow();
			// The ID comes from GetNextID, which asks UserColumns rather than looking at the rows
			// in currentDataTable.
			datarowObject[FIELD_COLUMNID] = GetNextID();
			datarowObject[FIELD_COLUMNCHARTTYPEID] = charttypeid;
			datarowObject[FIELD_COLUMNMAPPINGNAME] = mappingname;
			datarowObject[FIELD_COLUMNNAME] = name;
			datarowObject[FIELD_COLUMNWIDTH] = width;
			datarowObject[FIELD_COLUMNALIGNMENT] = alignment;

			// Rows.Add can throw, for example on a constraint the table defines. The exception is
			// caught and false is returned. On success the row exists only in memory, in the Added
			// state, until Save.
			try
			{
				currentDataTable.Rows.Add(datarowObject);
				bResult = true;
			}
			catch (Exception e)
			{
				string strError = e.Message;

				bResult = false;
			}

			return bResult;
		}

		public bool Change(DataTable dataTable, int id, int charttypeid, string mappingname, string name, int width, string alignment)
		{
			bool bResult = false;

			currentDataTable = dataTable;

			bResult = Change(id, charttypeid, mappingname, name, width, alignment);

			return bResult;
		}

		/// <summary>
		/// Finds the row by ID, loading that ID if the table is empty, and returns false if no row
		/// is found. It then writes each field through the handler's SetField in a fixed order and
		/// stops at the first false. Fields written before a failure keep their new values.
		/// </summary>
		public bool Change(int id, int charttypeid, string mappingname, string name, int width, string alignment)
		{
			bool bResult = false;

			DataRow datarowObject = Find(id);

			if (datarowObject != null)
			{
				easyThreadsSystemUserDAO_Handler easyThreadsDAOHandlerObject = new easyThreadsSystemUserDAO_Handler();
				bResult = easyThreadsDAOHandlerObject.SetField(currentDataTable, datarowObject, FIELD_COLUMNID, id);

				if (bResult)
				{
					bResult = easyThreadsDAOHandlerObject.SetField(currentDataTable, datarowObject, FIELD_COLUMNCHARTTYPEID, charttypeid);
				}

				if (bResult)
				{
					bResult = easyThreadsDAOHandlerObject.SetField(currentDataTable, datarowObject, FIELD_COLUMNMAPPINGNAME, mappingname);
				}

				if (bResult)
				{
					bResult = easyThreadsDAOHandlerObject.SetField(currentDataTable, datarowObject, FIELD_COLUMNNAME, name);
				}

				if (bResult)
				{
					bResult = easyThreadsDAOHandlerObject.SetField(currentDataTable, datarowObject, FIELD_COLUMNWIDTH, width);
				}

				if (bResult)
				{
					bResult = easyThreadsDAOHandlerObject.SetField(currentDataTable, datarowObject, FIELD_COLUMNALIGNMENT, alignment);
				}

				easyThreadsDAOHandlerObject = null;
			}

			return bResult;
		}

		public bool Remove(DataTable dataTable, int id)
		{
			bool bResult = false;

			currentDataTable = dataTable;

			bResult = Remove(id);

			return bResult;
		}

		/// <summary>
		/// Delete only marks a loaded row as Deleted, so that Save can remove it. A row still in
		/// the Added state is dropped from the table at once.
		/// </summary>
		public bool Remove(int id)
		{
			bool bResult = false;

			DataRow datarowObject = Find(id);

			if (datarowObject != null)
			{
				easyThreadsSystemUserDAO_Handler easyThreadsDAOHandlerObject = new easyThreadsSystemUserDAO_Handler();
				datarowObject.Delete();
				bResult = true;
				easyThreadsDAOHandlerObject = null;
			}

			return bResult;
		}

		public bool Remove(DataTable dataTable, string name)
		{
			bool bResult = false;

			currentDataTable = dataTable;

			bResult = Remove(name);

			return bResult;
		}

		/// <summary>
		/// Finds the row through Find(string), so the name must match COLUMNMAPPINGNAME rather than
		/// COLUMNNAME.
		/// </summary>
		public bool Remove(string name)
		{
			bool bResult = false;

			DataRow datarowObject = Find(name);

			if (datarowObject != null)
			{
				easyThreadsSystemUserDAO_Handler easyThreadsDAOHandlerObject = new easyThreadsSystemUserDAO_Handler();
				datarowObject.Delete();
				bResult = true;
				easyThreadsDAOHandlerObject = null;
			}

			return bResult;
		}

		/// <summary>
		/// Delegates to UserColumns.GetNextID; currentDataTable plays no part in the result.
		/// </summary>
		public int GetNextID()
		{
			int nResult = 0;
            UserColumns userColumnsObject = new UserColumns();

            nResult = userColumnsObject.GetNextID();

            userColumnsObject = null;
			return nResult;
		}
	}
}
