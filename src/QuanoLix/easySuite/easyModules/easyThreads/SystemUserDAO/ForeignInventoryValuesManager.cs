/*
 * Adds inventory data to thread rows held in ADO.NET DataTables. The SetInventoryForeignValues
 * overloads load inventory-thread rows (all of them, or only those for a list of chart IDs), then
 * setExpressions copies that table into the caller's DataSet, relates it by thread ID and turns
 * the caller's inventory columns into expression columns that read the related child values.
 * GetOnlyInventoryRows then narrows a table to rows whose in-inventory flag is set, optionally
 * also requiring one of the given inventory IDs. SetInventoryDataRow fills the same kind of fields
 * for a single row by looking up its thread's inventory rows directly. The caller's table must
 * belong to a DataSet, or setExpressions leaves it as it was.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
	public class ForeignInventoryValuesManager
	{						//ForeignInventoryValuesManager
		/// <summary>
		/// Column names read and written by SetInventoryDataRow and setInventoryDataRow;
		/// setExpressions and GetOnlyInventoryRows use the Threads field names instead.
		/// </summary>
		public readonly string FIELD_ISININVENTORY = "ISININVENTORY";
		public readonly string FIELD_INVENTORYAMOUNT = "INVENTORYTHREADAMOUNT";
		public readonly string FIELD_INVENTORYLOCATION = "INVENTORYTHREADLOCATION";
		public readonly string FIELD_INVENTORYNOTES = "INVENTORYTHREADNOTES";

		/// <summary>
		/// Joins multiple inventory values in SetInventoryDataRow; a space is appended after it, so
		/// values read like "2, 5".
		/// </summary>
		private string delimiter = ",";

		public ForeignInventoryValuesManager()
		{
		}

		/// <summary>
		/// Returns the same table instance it was given, with its inventory columns now computed
		/// from every inventory-thread row loaded without duplicates.
		/// </summary>
		public DataTable SetInventoryForeignValues(DataTable dataTable, string threadIDFieldName, bool isMatch)
		{
			InventoryThreads inventoryThreads = new InventoryThreads();
			DataTable inventoryThreadsDataTable = inventoryThreads.LoadWithoutDuplicates();

			setExpressions(dataTable, inventoryThreadsDataTable, threadIDFieldName);

			inventoryThreads = null;
			inventoryThreadsDataTable = null;

			return dataTable;
		}

		/// <summary>
		/// Passing a preloaded inventory table skips the load; a null one is loaded as in the
		/// overload above. The passed table is altered in place by prepareDataTable, which strips
		/// its expressions and relations.
		/// </summary>
		public DataTable SetInventoryForeignValues(DataTable inventoryThreadsDataTable, DataTable dataTable, string threadIDFieldName, bool isMatch)
		{
			InventoryThreads inventoryThreads = new InventoryThreads();
			if (inventoryThreadsDataTable == null)
			{
				inventoryThreadsDataTable = inventoryThreads.LoadWithoutDuplicates();
			}

			setExpressions(dataTable, inventoryThreadsDataTable, threadIDFieldName);

			inventoryThreads = null;
			inventoryThreadsDataTable = null;

			return dataTable;
		}

		/// <summary>
		/// The returned view is the same object that was passed in; its Table is reassigned to the
		/// result, which is the same table here.
		/// </summary>
		public DataView SetInventoryForeignValues(DataView dataView, string threadIDFieldName, bool isMatch)
		{
			DataView new_dataView = dataView;
			DataTable dataTable = dataView.Table;

			dataTable = SetInventoryForeignValues(dataTable, threadIDFieldName, isMatch);

			dataView.Table = dataTable;

			return new_dataView;
		}

		/// <summary>
		/// The same as the first overload, except that only inventory rows for the given chart IDs
		/// are loaded.
		/// </summary>
		public DataTable SetInventoryForeignValues(DataTable dataTable, string threadIDFieldName, string inventoryChartIDs, bool isMatch)
		{
			InventoryThreads inventoryThreads = new InventoryThreads();
			DataTable inventoryThreadsDataTable = inventoryThreads.LoadWithoutDuplicates(inventoryChartIDs);

			dataTable = setExpressions(dataTable, inventoryThreadsDataTable, threadIDFieldName);

			inventoryThreads = null;
			inventoryThreadsDataTable = null;

			return dataTable;
		}

		public DataView SetInventoryForeignValues(DataView dataView, string threadIDFieldName, string inventoryChartIDs, bool isMatch)
		{
			DataView new_dataView = dataView;
			DataTable dataTable = dataView.Table;

			dataTable = SetInventoryForeignValues(dataTable, threadIDFieldName, inventoryChartIDs, isMatch);

			dataView.Table = dataTable;

			return new_dataView;
		}

		/// <summary>
		/// When isInInventory is true, the result is a new table from a copied DataSet rather than
		/// the caller's table, and it is null if the caller's table had no DataSet. AcceptChanges
		/// then commits every pending row change in whichever table is returned.
		/// </summary>
		public DataTable SetInventoryForeignValues(DataTable dataTable, string threadIDFieldName, bool isInInventory, string inventoryChartIDs, bool isMatch)
		{
			InventoryThreads inventoryThreads = new InventoryThreads();
			DataTable inventoryThreadsDataTable = inventoryThreads.LoadWithoutDuplicates(inventoryChartIDs);

			dataTable = setExpressions(dataTable, inventoryThreadsDataTable, threadIDFieldName);
			if (isInInventory)
			{
				dataTable = GetOnlyInventoryRows(dataTable, inventoryChartIDs);
			}

			if (dataTable != null)
			{
				dataTable.AcceptChanges();
			}

			inventoryThreads = null;
			inventoryThreadsDataTable = null;

			return dataTable;

		}

		/// <summary>
		/// Does nothing unless both tables exist and dataTable sits in a DataSet; in every case it
		/// returns dataTable itself.
		/// </summary>
		private DataTable setExpressions(DataTable dataTable, DataTable inventoryThreadsDataTable, string threadIDFieldName)
		{
			InventoryThreads inventoryThreads = new InventoryThreads();
			Threads threads = new Threads();

			if (inventoryThreadsDataTable != null)
			{
				// Clearing expressions and relations first means the copy added to the caller's
				// DataSet holds only plain values, with no links to the DataSet the inventory
				// table came from.
				inventoryThreadsDataTable = prepareDataTable(inventoryThreadsDataTable);
				if (dataTable != null)
				{
					if (dataTable.DataSet != null)
					{
						// If a table with this name is already in the DataSet it is reused as is,
						// so inventory data from an earlier call wins over the freshly loaded
						// rows.
						if (!dataTable.DataSet.Tables.Contains(inventoryThreadsDataTable.TableName))
						{
							dataTable.DataSet.Tables.Add(inventoryThreadsDataTable.Copy());
						}

						DataTable temp_inventoryThreadsDataTable = dataTable.DataSet.Tables[inventoryThreadsDataTable.TableName];

						// The name combines both key columns, e.g. caller key "THREADID" gives
						// "THREADID_" followed by the inventory thread-ID column name and
						// "_DataRelation".
						string dataRelationName = threadIDFieldName + "_" + inventoryThreads.FIELD_INVENTORYTHREADTHREADID + "_DataRelation";

						if (dataTable.Columns.Contains(threadIDFieldName))
						{
							// Passing false creates no unique or foreign-key constraints, so
							// duplicate thread IDs in the caller's table and inventory rows
							// without a matching thread are both allowed. If no column of that
							// name exists, no relation is made and the expressions below can only
							// fail.
							DataRelation inventoryThreadsDataRelation = new DataRelation(dataRelationName, dataTable.Columns[threadIDFieldName], temp_inventoryThreadsDataTable.Columns[inventoryThreads.FIELD_INVENTORYTHREADTHREADID], false);
							// A relation already registered under this name is kept, and the one
							// just built is discarded.
							if (!dataTable.DataSet.Relations.Contains(dataRelationName))
							{
								dataTable.DataSet.Relations.Add(inventoryThreadsDataRelation);
							}
						}

						try
						{
							if (dataTable.Columns.Contains(threads.FIELD_ISININVENTORY))
							{
								// Yields 1 when the thread has a child inventory row with a
								// non-zero thread ID and 0 otherwise: a thread with no inventory
								// row gives null, ISNULL turns it into 0, and IIF returns 0.
								dataTable.Columns[threads.FIELD_ISININVENTORY].Expression = "IIF(ISNULL(Child." + inventoryThreads.FIELD_INVENTORYTHREADTHREADID + ", 0) = 0, 0, 1)";
							}
							// The expressions are set one after another, so if one throws, the
							// columns before it keep the plain Child form until the fallback below
							// rewrites every column that exists.
							if (dataTable.Columns.Contains("INVENTORY" + threads.FIELD_THREADINVENTORYID))
							{
								dataTable.Columns["INVENTORY" + threads.FIELD_THREADINVENTORYID].Expression = "Child." + inventoryThreads.FIELD_INVENTORYTHREADINVENTORYID;
							}
							if (dataTable.Columns.Contains(threads.FIELD_INVENTORYAMOUNT))
							{
								dataTable.Columns[threads.FIELD_INVENTORYAMOUNT].Expression = "Child." + inventoryThreads.FIELD_INVENTORYTHREADAMOUNT;
							}
							if (dataTable.Columns.Contains(threads.FIELD_INVENTORYLOCATION))
							{
								dataTable.Columns[threads.FIELD_INVENTORYLOCATION].Expression = "Child." + inventoryThreads.FIELD_INVENTORYTHREADLOCATION;
							}
							if (dataTable.Columns.Contains(threads.FIELD_INVENTORYNOTES))
							{
								dataTable.Columns[threads.FIELD_INVENTORYNOTES].Expression = "Child." + inventoryThreads.FIELD_INVENTORYTHREADNOTES;
							}
						}
						catch (System.Data.EvaluateException eEx)
						{
							string MessageException = eEx.Message;
							string StrackTraceException = eEx.StackTrace;
							try
							{
								// The fallback names the relation explicitly and takes the Min
								// child value. If this also fails, the error is swallowed and the
								// columns keep whatever expressions were already set.
								if (dataTable.Columns[threads.FIELD_ISININVENTORY] != null)
								{
									// Min collapses several inventory rows for one thread into one
									// value; for the text columns it picks the lowest string, not
									// a list.
									dataTable.Columns[threads.FIELD_ISININVENTORY].Expression = "IIF(ISNULL(Min(Child(" + dataRelationName + ")." + inventoryThreads.FIELD_INVENTORYTHREADTHREADID + "), 0) = 0, 0, 1)";
								}
								if (dataTable.Columns["INVENTORY" + threads.FIELD_THREADINVENTORYID] != null)
								{
									dataTable.Columns["INVENTORY" + threads.FIELD_THREADINVENTORYID].Expression = "Min(Child(" + dataRelationName + ")." + inventoryThreads.FIELD_INVENTORYTHREADINVENTORYID + ")";
								}
								if (dataTable.Columns[threads.FIELD_INVENTORYAMOUNT] != null)
								{
									dataTable.Columns[threads.FIELD_INVENTORYAMOUNT].Expression = "Min(Child(" + dataRelationName + ")." + inventoryThreads.FIELD_INVENTORYTHREADAMOUNT + ")";
								}
								if (dataTable.Columns[threads.FIELD_INVENTORYLOCATION] != null)
								{
									dataTable.Columns[threads.FIELD_INVENTORYLOCATION].Expression = "Min(Child(" + dataRelationName + ")." + inventoryThreads.FIELD_INVENTORYTHREADLOCATION + ")";
								}
								if (dataTable.Columns[threads.FIELD_INVENTORYNOTES] != null)
								{
									dataTable.Columns[threads.FIELD_INVENTORYNOTES].Expression = "Min(Child(" + dataRelationName + ")." + inventoryThreads.FIELD_INVENTORYTHREADNOTES + ")";
								}
							}
							catch (Exception ex)
							{
								string ExMessageException = ex.Message;
								string ExStrackTraceException = ex.StackTrace;
							}
						}
						catch (DataException dEx)
						{
							string MessageException = dEx.Message;
							string StrackTraceException = dEx.StackTrace;
							try
							{
								if (dataTable.Columns[threads.FIELD_ISININVENTORY] != null)
								{
									dataTable.Columns[threads.FIELD_ISININVENTORY].Expression = "IIF(ISNULL(Min(Child(" + dataRelationName + ")." + inventoryThreads.FIELD_INVENTORYTHREADTHREADID + "), 0) = 0, 0, 1)";
								}
								if (dataTable.Columns["INVENTORY" + threads.FIELD_THREADINVENTORYID] != null)
								{
									dataTable.Columns["INVENTORY" + threads.FIELD_THREADINVENTORYID].Expression = "Min(Child(" + dataRelationName + ")." + inventoryThreads.FIELD_INVENTORYTHREADINVENTORYID + ")";
								}
								if (dataTable.Columns[threads.FIELD_INVENTORYAMOUNT] != null)
								{
									dataTable.Columns[threads.FIELD_INVENTORYAMOUNT].Expression = "Min(Child(" + dataRelationName + ")." + inventoryThreads.FIELD_INVENTORYTHREADAMOUNT + ")";
								}
								if (dataTable.Columns[threads.FIELD_INVENTORYLOCATION] != null)
								{
									dataTable.Columns[threads.FIELD_INVENTORYLOCATION].Expression = "Min(Child(" + dataRelationName + ")." + inventoryThreads.FIELD_INVENTORYTHREADLOCATION + ")";
								}
								if (dataTable.Columns[threads.FIELD_INVENTORYNOTES] != null)
								{
									dataTable.Columns[threads.FIELD_INVENTORYNOTES].Expression = "Min(Child(" + dataRelationName + ")." + inventoryThreads.FIELD_INVENTORYTHREADNOTES + ")";
								}
							}
							catch (Exception ex)
							{
								string ExMessageException = ex.Message;
								string ExStrackTraceException = ex.StackTrace;
							}
						}
					}
				}
			}

			inventoryThreads = null;
			inventoryThreadsDataTable = null;

			return dataTable;
		}

		/// <summary>
		/// Works in place on the given table: rows whose flag converts to false are deleted, and
		/// AcceptChanges removes them for good, committing any other pending changes too.
		/// </summary>
		public DataTable GetOnlyInventoryRows(DataTable dataTable)
		{
			Threads threads = new Threads();
			InventoryThreads inventoryThreads = new InventoryThreads();

			if (dataTable.Columns.Contains(threads.FIELD_ISININVENTORY))
			{
				DataRow[] dataRows = dataTable.Select("Convert(" + threads.FIELD_ISININVENTORY + ", 'System.Boolean') = false");
				foreach (DataRow dataRow in dataRows)
				{
					dataRow.Delete();
				}

				dataTable.AcceptChanges();
			}

			threads = null;
			return dataTable;
		}

		/// <summary>
		/// Builds the result in a copy of the whole DataSet, with this table emptied, and copies
		/// into it each row that has its flag set and, if chart IDs were given, has an inventory
		/// row whose inventory ID is in the list. Returns null when the table is null or has no
		/// DataSet.
		/// </summary>
		public DataTable GetOnlyInventoryRows(DataTable dataTable, string inventoryChartIDs)
		{
			bool foundRecord = false;
			Threads threads = new Threads();
			InventoryThreads inventoryThreads = new InventoryThreads();
			DataTable dataTableToReturn = null;
			if (dataTable != null)
			{
				if (dataTable.DataSet != null)
				{
					DataSet dataSet = dataTable.DataSet.Copy();
					dataSet.Tables[dataTable.TableName].Clear();
					dataTableToReturn = dataSet.Tables[dataTable.TableName];
					// The list is expected to end with a comma, which is trimmed: "3,7," becomes
					// "3,7" and splits into "3" and "7". An empty string turns the chart filter
					// off.
					if (inventoryChartIDs.Length > 0)
					{
						inventoryChartIDs = inventoryChartIDs.Substring(0, inventoryChartIDs.Length - 1);
					}
					DataRow[] dataRows = dataTable.Select("Convert(" + threads.FIELD_ISININVENTORY + ", 'System.Boolean') = true");
					string charDelimiter = ",";
					char[] delimiter = charDelimiter.ToCharArray();
					string[] ids = inventoryChartIDs.Split(delimiter);
					foreach (DataRow dataRow in dataRows)
					{
						foundRecord = false;
						if (inventoryChartIDs.Length != 0)
						{
							// Reads inventory rows from the original DataSet, so setExpressions
							// must already have added the inventory table there under TABLE_NAME.
							DataRow[] inventoryThreadsDataRows = inventoryThreads.FindByThread(dataTable.DataSet.Tables[inventoryThreads.TABLE_NAME], Convert.ToInt32(dataRow[threads.FIELD_THREADID]), false);
							if (inventoryThreadsDataRows != null)
							{
								foreach (DataRow inventoryThreadsDataRow in inventoryThreadsDataRows)
								{
									foreach (string id in ids)
									{
										if (Convert.ToInt32(inventoryThreadsDataRow[inventoryThreads.FIELD_INVENTORYTHREADINVENTORYID]) == Convert.ToInt32(id))
										{
											foundRecord = true;
											// Leaves only the loop over the IDs; later inventory
											// rows are still checked, but foundRecord stays true.
											break;
										}
									}
								}
							}
						}
						else
						{
							foundRecord = true;
						}

						if (foundRecord)
						{
							DataRow dataRowToAdd = dataTableToReturn.NewRow();
							// Copies by column position, which lines up because the target table
							// is a copy of the source's schema.
							for (int i = 0; i < dataRow.Table.Columns.Count; i++)
							{
								dataRowToAdd[i] = dataRow[i];
							}
							dataTableToReturn.Rows.Add(dataRowToAdd);
						}
					}
				}
			}

			threads = null;
			inventoryThreads = null;

			return dataTableToReturn;
		}

		/// <summary>
		/// Sets the flag to false when the thread has no inventory rows, otherwise to true. If the
		/// row has the amount column, amount, location and notes from every inventory row are then
		/// appended to whatever the row already holds. A null dataRow is returned unchanged.
		/// </summary>
		public DataRow SetInventoryDataRow(DataRow dataRow, int threadid)
		{
			InventoryThreads inventoryThreads = new InventoryThreads();
			easyThreadsSystemUserDAO_Handler easySystemUserDAOHandler = new easyThreadsSystemUserDAO_Handler();

			DataRow[] inventoryDataRows = inventoryThreads.FindByThread(threadid, false);
			if (inventoryDataRows.Length == 0)
			{
				if (dataRow != null)
				{
					easySystemUserDAOHandler.SetField(dataRow.Table, dataRow, FIELD_ISININVENTORY, false);
				}
			}
			else
			{
				if (dataRow != null)
				{
					easySystemUserDAOHandler.SetField(dataRow.Table, dataRow, FIELD_ISININVENTORY, true);
					if (dataRow.Table.Columns.Contains(FIELD_INVENTORYAMOUNT))
					{
						foreach (DataRow inventoryDataRow in inventoryDataRows)
						{
							// An empty field takes the inventory value as is; otherwise it is
							// joined on, so amounts "2" then "5" become "2, 5". Calling this twice
							// on one row repeats the values.
							if (dataRow[FIELD_INVENTORYAMOUNT].ToString() == "")
							{
								easySystemUserDAOHandler.SetField(dataRow.Table, dataRow, FIELD_INVENTORYAMOUNT, inventoryDataRow[FIELD_INVENTORYAMOUNT].ToString());
							}
							else
							{
								easySystemUserDAOHandler.SetField(dataRow.Table, dataRow, FIELD_INVENTORYAMOUNT, dataRow[FIELD_INVENTORYAMOUNT].ToString() + delimiter + " " + inventoryDataRow[FIELD_INVENTORYAMOUNT].ToString());
							}

							if (dataRow[FIELD_INVENTORYLOCATION].ToString() == "")
							{
								easySystemUserDAOHandler.SetField(dataRow.Table, dataRow, FIELD_INVENTORYLOCATION, inventoryDataRow[FIELD_INVENTORYLOCATION].ToString());
							}
							else
							{
								easySystemUserDAOHandler.SetField(dataRow.Table, dataRow, FIELD_INVENTORYLOCATION, dataRow[FIELD_INVENTORYLOCATION].ToString() + delimiter + " " + inventoryDataRow[FIELD_INVENTORYLOCATION].ToString());
							}

							if (dataRow[FIELD_INVENTORYNOTES].ToString() == "")
							{
								easySystemUserDAOHandler.SetField(dataRow.Table, dataRow, FIELD_INVENTORYNOTES, inventoryDataRow[FIELD_INVENTORYNOTES].ToString());
							}
							else
							{
								easySystemUserDAOHandler.SetField(dataRow.Table, dataRow, FIELD_INVENTORYNOTES, dataRow[FIELD_INVENTORYNOTES].ToString() + delimiter + " " + inventoryDataRow[FIELD_INVENTORYNOTES].ToString());
							}
						}
					}
				}
			}

			inventoryThreads = null;
			inventoryDataRows = null;

			return dataRow;
		}

		/// <summary>
		/// Both rows must have all four columns, or the indexers throw.
		/// </summary>
		private DataRow setInventoryDataRow(DataRow sourceDataRow, DataRow dataRow)
		{
			dataRow[FIELD_ISININVENTORY] = sourceDataRow[FIELD_ISININVENTORY];
			dataRow[FIELD_INVENTORYAMOUNT] = sourceDataRow[FIELD_INVENTORYAMOUNT];
			dataRow[FIELD_INVENTORYLOCATION] = sourceDataRow[FIELD_INVENTORYLOCATION];
			dataRow[FIELD_INVENTORYNOTES] = sourceDataRow[FIELD_INVENTORYNOTES];

			return dataRow;
		}

		/// <summary>
		/// Returns the same instance after changing it in place.
		/// </summary>
		private DataTable prepareDataTable(DataTable dataTable)
		{
			foreach (DataColumn dataColumn in dataTable.Columns)
			{
				if (dataColumn.Expression != "")
				{
					dataColumn.Expression = "";
				}
			}

			dataTable.ChildRelations.Clear();
			dataTable.ParentRelations.Clear();

			return dataTable;
		}
	}
}
