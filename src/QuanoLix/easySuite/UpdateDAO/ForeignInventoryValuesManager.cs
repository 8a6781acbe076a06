/*
 * Attaches inventory details to a table of threads using an ADO.NET DataRelation and computed
 * column expressions. The SetInventoryForeignValues overloads load inventory rows, optionally
 * limited by chart IDs, and hand them to setExpressions. That method copies the rows into the
 * caller's DataSet, relates them to the thread table and points the inventory columns at the child
 * rows. GetOnlyInventoryRows then filters on the computed in-inventory column, so the expressions
 * must be set before it is called. SetInventoryDataRow fills one row directly instead, joining the
 * values of every matching inventory record into text.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace QuanoLix.easySuite.UpdateDAO
{
  public class ForeignInventoryValuesManager
  {
    /// <summary>
    /// These column names are used only by SetInventoryDataRow and setInventoryDataRow, which read
    /// them from both the target row and the inventory rows; setExpressions uses the names exposed
    /// by Threads and InventoryThreads instead.
    /// </summary>
    public readonly string FIELD_ISININVENTORY = "ISININVENTORY";
    public readonly string FIELD_INVENTORYAMOUNT = "INVENTORYTHREADAMOUNT";
    public readonly string FIELD_INVENTORYLOCATION = "INVENTORYTHREADLOCATION";
    public readonly string FIELD_INVENTORYNOTES = "INVENTORYTHREADNOTES";

    /// <summary>
    /// Separator placed between joined values in SetInventoryDataRow, which adds a space after it,
    /// giving "a, b".
    /// </summary>
    private string delimiter = ",";

    //------------------------------------------------------------------
    public ForeignInventoryValuesManager()
    {}
    //------------------------------------------------------------------
    public DataTable SetInventoryForeignValues(DataTable dataTable, string threadIDFieldName, bool isMatch)
    {
      // Each call builds a new loader and reloads the whole inventory list without filtering by
      // chart.
      InventoryThreads inventoryThreads = new InventoryThreads();
      DataTable inventoryThreadsDataTable = inventoryThreads.LoadWithoutDuplicates();
      setExpressions(dataTable, inventoryThreadsDataTable, threadIDFieldName);

      inventoryThreads = null;
      inventoryThreadsDataTable = null;

      return dataTable;
    }
    //------------------------------------------------------------------
    public DataTable SetInventoryForeignValues(
      DataTable inventoryThreadsDataTable,  
      DataTable dataTable, 
      string threadIDFieldName, 
      bool isMatch)
    {
      // A null table makes this overload load everything itself; passing a table lets several
      // calls share one load, but prepareDataTable will then strip that table's expressions and
      // relations in place.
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
    //------------------------------------------------------------------
    public DataView SetInventoryForeignValues(DataView dataView, string threadIDFieldName, bool isMatch)
    {
      DataView dv = dataView;
      DataTable dataTable = dataView.Table;

      // The DataTable overload returns the same instance it was given, so reassigning Table below
      // keeps the view on the modified table.
      dataTable = SetInventoryForeignValues(dataTable, threadIDFieldName, isMatch);

      dataView.Table = dataTable;

      return dataView;
    }
    //------------------------------------------------------------------
    public DataTable SetInventoryForeignValues(
      DataTable dataTable, 
      string threadIDFieldName, 
      string inventoryChartIDs, 
      bool isMatch)
    {
      InventoryThreads inventoryThreads = new InventoryThreads();
      // The chart ID string is passed through unchanged; GetOnlyInventoryRows expects it
      // comma-separated with one trailing character, such as "3,7,".
      DataTable inventoryThreadsDataTable = inventoryThreads.LoadWithoutDuplicates(inventoryChartIDs);
      dataTable = setExpressions(dataTable, inventoryThreadsDataTable, threadIDFieldName);      

      inventoryThreads = null;
      inventoryThreadsDataTable = null;

      return dataTable;
    }
    //------------------------------------------------------------------
    public DataView SetInventoryForeignValues(
      DataView dataView, 
      string threadIDFieldName, 
      string inventoryChartIDs, 
      bool isMatch)
    {
      DataView dv = dataView;
      DataTable dataTable = dataView.Table;

      dataTable = SetInventoryForeignValues(dataTable, threadIDFieldName, inventoryChartIDs, isMatch);

      dataView.Table = dataTable;

      return dataView;
    }
    //------------------------------------------------------------------
    public DataTable SetInventoryForeignValues(
      DataTable dataTable, 
      string threadIDFieldName,
      bool isInInventory,
      string inventoryChartIDs,
      bool isMatch)
    {
      InventoryThreads inventoryThreads = new InventoryThreads();
      DataTable inventoryThreadsDataTable = inventoryThreads.LoadWithoutDuplicates(inventoryChartIDs);
      dataTable = setExpressions(dataTable, inventoryThreadsDataTable, threadIDFieldName);      

      // Filtering must follow setExpressions, because it reads the computed in-inventory column
      // and the inventory table just added to the DataSet.
      if (isInInventory)
      {
        // This returns a new table from a copied DataSet, or null when the input has no DataSet,
        // hence the null check below.
        dataTable = GetOnlyInventoryRows(dataTable, inventoryChartIDs);
      }

      if (dataTable != null)
      {
        // Marks every remaining row as unchanged so later change tracking starts from this state.
        dataTable.AcceptChanges();
      }

      inventoryThreads = null;
      inventoryThreadsDataTable = null;

      return dataTable;
    }
    //------------------------------------------------------------------
    private DataTable setExpressions(DataTable dataTable, DataTable inventoryThreadsDataTable, string threadIDFieldName)
    {
      if (dataTable != null)
      {
        // A relation needs both tables in one DataSet, so a table outside a DataSet is returned
        // with no expressions set.
        if (dataTable.DataSet != null) 
        {
          InventoryThreads ithreads = new InventoryThreads();
          Threads threads = new Threads();

          if (inventoryThreadsDataTable != null)
          {
            // Expressions and relations are stripped first so that the copy carries none that
            // refer to relations missing from the target DataSet.
            inventoryThreadsDataTable = prepareDataTable(inventoryThreadsDataTable);
            dataTable.DataSet.Tables.Add(inventoryThreadsDataTable.Copy());
            // Tables.Add appends, so the copy is the last table; if the DataSet already holds a
            // table of that name, Add throws before the try below is reached.
            DataTable Child = dataTable.DataSet.Tables[dataTable.DataSet.Tables.Count - 1];
            // The expressions in the catch blocks refer to the relation by this name; for a thread
            // column "THREADID" it starts "THREADID_".
            string itemsRelationName = threadIDFieldName + "_" + ithreads.FIELD_INVENTORYTHREADTHREADID + "_DataRelation";

            // No constraints are created, so duplicate inventory rows per thread and inventory
            // rows with no matching thread are both accepted.
            DataRelation DR = new DataRelation(itemsRelationName,
              dataTable.Columns[threadIDFieldName], Child.Columns[ithreads.FIELD_INVENTORYTHREADTHREADID], false);
            dataTable.DataSet.Relations.Add(DR);

            // The plain "Child." form is tried first; if the framework rejects it with an
            // EvaluateException or another DataException, the catch blocks retry with Min over the
            // named relation.
            try
            {
              if (dataTable.Columns.Contains(threads.FIELD_ISININVENTORY))
              {
                // Gives 1 when the related inventory thread ID is present and non-zero, otherwise
                // 0; a thread with no inventory row yields null, then 0.
                dataTable.Columns[threads.FIELD_ISININVENTORY].Expression = 
                  "IIF(ISNULL(Child." + ithreads.FIELD_INVENTORYTHREADTHREADID + ", 0) = 0, 0, 1)";
              }

              if (dataTable.Columns.Contains(threads.FIELD_INVENTORYAMOUNT))
              {
                dataTable.Columns[threads.FIELD_INVENTORYAMOUNT].Expression = 
                  "Child." + ithreads.FIELD_INVENTORYTHREADAMOUNT;
              }
              if (dataTable.Columns.Contains(threads.FIELD_INVENTORYLOCATION))
              {
                dataTable.Columns[threads.FIELD_INVENTORYLOCATION].Expression = 
                  "Child." + ithreads.FIELD_INVENTORYTHREADLOCATION;
              }
              if (dataTable.Columns.Contains(threads.FIELD_INVENTORYNOTES))
              {
                dataTable.Columns[threads.FIELD_INVENTORYNOTES].Expression = 
                  "Child." + ithreads.FIELD_INVENTORYTHREADNOTES;
              }
            }
            catch (EvaluateException evalEx)
            {
              try
              {
                // The indexer returns null for a missing column, so this guard matches the
                // Contains checks above.
                if (dataTable.Columns[threads.FIELD_ISININVENTORY] != null)
                {
                  // Min reduces several matching inventory rows to one value: the smallest amount,
                  // or the lowest string for location and notes; with no child rows it is null, so
                  // the flag becomes 0.
                  dataTable.Columns[threads.FIELD_ISININVENTORY].Expression =  
                    "IIF(ISNULL(Min(Child(" + itemsRelationName + ")." 
                    + ithreads.FIELD_INVENTORYTHREADTHREADID + "), 0) = 0, 0, 1)";
                }

                if (dataTable.Columns[threads.FIELD_INVENTORYAMOUNT] != null)
                {
                  dataTable.Columns[threads.FIELD_INVENTORYAMOUNT].Expression = 
                    "Min(Child(" + itemsRelationName + ")." + ithreads.FIELD_INVENTORYTHREADAMOUNT + ")";
                }
                if (dataTable.Columns[threads.FIELD_INVENTORYLOCATION] != null)
                {
                  dataTable.Columns[threads.FIELD_INVENTORYLOCATION].Expression = 
                    "Min(Child(" + itemsRelationName + ")." + ithreads.FIELD_INVENTORYTHREADLOCATION + ")";
                }
                if (dataTable.Columns[threads.FIELD_INVENTORYNOTES] != null)
                {
                  dataTable.Columns[threads.FIELD_INVENTORYNOTES].Expression = 
                    "Min(Child(" + itemsRelationName + ")." + ithreads.FIELD_INVENTORYTHREADNOTES + ")";
                }
              }
              catch (Exception savEx)
              {
                // A failure here is caught and kept only in locals; nothing is rethrown and the
                // table is returned anyway.
                string errorMsg = savEx.Message;
                string stackTrace = savEx.StackTrace;
              }
            }
            catch (DataException dataEx)
            {
              // EvaluateException derives from DataException and is caught by the block above, so
              // this block handles the other DataException types with the same fallback.
              try
              {
                if (dataTable.Columns[threads.FIELD_ISININVENTORY] != null)
                {
                  dataTable.Columns[threads.FIELD_ISININVENTORY].Expression =  
                    "IIF(ISNULL(Min(Child(" + itemsRelationName + ")." 
                    + ithreads.FIELD_INVENTORYTHREADTHREADID + "), 0) = 0, 0, 1)";
                }

                if (dataTable.Columns[threads.FIELD_INVENTORYAMOUNT] != null)
                {
                  dataTable.Columns[threads.FIELD_INVENTORYAMOUNT].Expression = 
                    "Min(Child(" + itemsRelationName + ")." + ithreads.FIELD_INVENTORYTHREADAMOUNT + ")";
                }
                if (dataTable.Columns[threads.FIELD_INVENTORYLOCATION] != null)
                {
                  dataTable.Columns[threads.FIELD_INVENTORYLOCATION].Expression = 
                    "Min(Child(" + itemsRelationName + ")." + ithreads.FIELD_INVENTORYTHREADLOCATION + ")";
                }
                if (dataTable.Columns[threads.FIELD_INVENTORYNOTES] != null)
                {
                  dataTable.Columns[threads.FIELD_INVENTORYNOTES].Expression = 
                    "Min(Child(" + itemsRelationName + ")." + ithreads.FIELD_INVENTORYTHREADNOTES + ")";
                }
              }
              catch (Exception savEx)
              {
                string errorMsg = savEx.Message;
                string stackTrace = savEx.StackTrace;
              }
            }
          }
          ithreads = null;
          inventoryThreadsDataTable = null;
        }
      }

      return dataTable;
    }
    //------------------------------------------------------------------
    public DataTable GetOnlyInventoryRows(DataTable dataTable)
    {
      if (dataTable != null)
      {
        Threads threads = new Threads();
        InventoryThreads iThreads = new InventoryThreads();

        if (dataTable.Columns.Contains(threads.FIELD_ISININVENTORY))
        {
          // The computed flag may be numeric, such as 0 or 1 from the IIF, so it is converted
          // before comparing; 0 becomes false and that row is deleted.
          DataRow[] notMatchingThreads = 
            dataTable.Select("Convert(" + threads.FIELD_ISININVENTORY + ", 'System.Boolean') = false");

          if (notMatchingThreads != null)
          {
            foreach (DataRow dr in notMatchingThreads)
            {
              dr.Delete();
            }
          }
        }

        // Turns the Deleted rows into real removals and also commits any other pending edits in
        // the table.
        dataTable.AcceptChanges();
        threads = null;
      }
      return dataTable;
    }
    //------------------------------------------------------------------
    public DataTable GetOnlyInventoryRows(DataTable dataTable, string inventoryChartIDs)
    {
      bool trueFalse = false;
      DataTable returnDataTable = null;

      // Works on a copy of the whole DataSet so the source table and its relations stay untouched;
      // with no DataSet the method returns null.
      if (dataTable.DataSet != null)
      {
        Threads threads = new Threads();
        InventoryThreads iThreads = new InventoryThreads();

        DataSet newDS = dataTable.DataSet.Copy();
        // Clear empties the copied table but keeps its schema, so rows copied below line up column
        // by column.
        newDS.Tables[dataTable.TableName].Clear();
        returnDataTable = newDS.Tables[dataTable.TableName];

        if (inventoryChartIDs.Length > 0)
        {
          // Drops the trailing delimiter: "3,7," becomes "3,7" and splits into "3" and "7".
          inventoryChartIDs = inventoryChartIDs.Substring(0,inventoryChartIDs.Length - 1);
        }
        DataRow[] matchingThreads = 
          dataTable.Select("Convert(" + threads.FIELD_ISININVENTORY + ", 'System.Boolean') = true");

        string delimiter = ",";
        char[] splitter = delimiter.ToCharArray();
        string[] ids = inventoryChartIDs.Split(splitter);

        foreach (DataRow row in matchingThreads)
        {
          trueFalse = false;

          // An empty chart list keeps every row already flagged as in inventory.
          if (inventoryChartIDs.Length == 0)
          {
            trueFalse = true;
          }
          else
          {
            // Looks up inventory rows for this thread in the inventory table that setExpressions
            // added to the DataSet, found by iThreads.TABLE_NAME.
            DataRow[] iRows = 
              iThreads.FindByThread(dataTable.DataSet.Tables[iThreads.TABLE_NAME], 
              Convert.ToInt32(row[threads.FIELD_THREADID]), false);
            if (iRows != null)
            {
              foreach (DataRow iRow in iRows)
              {
                // The break leaves only the ID loop; later inventory rows are still checked, but
                // the flag stays true once set.
                foreach (string id in ids)
                {
                  if (Convert.ToInt32(iRow[iThreads.FIELD_INVENTORYTHREADINVENTORYID]) == Convert.ToInt32(id))
                  {
                    trueFalse = true;
                    break;
                  }
                }
              }
            }
          }

          if (trueFalse)
          {
            DataRow newRow = returnDataTable.NewRow();
            // Values are copied by position, which works because the result table is a copy of
            // row.Table with the same column order.
            for (int messageCount = 0; messageCount < row.Table.Columns.Count; messageCount++)
            {
              newRow[messageCount] = row[messageCount];
            }
            returnDataTable.Rows.Add(newRow);
          }
        }

        threads = null;
        iThreads = null;
      }
      return returnDataTable;
    }
    //------------------------------------------------------------------
    public DataRow SetInventoryDataRow(DataRow dataRow, int threadid)
    {
      if (dataRow != null)
      {
        InventoryThreads iThreads = new InventoryThreads();
        easySuiteUpdateDAO_Handler updateDAOhandler = new easySuiteUpdateDAO_Handler();

        DataRow[] rows = iThreads.FindByThread(threadid, false);

        // With no inventory rows for the thread only the flag is set to false; amount, location
        // and notes are left as they were.
        if (rows.Length == 0)
        {
          updateDAOhandler.SetField(dataRow.Table, dataRow, FIELD_ISININVENTORY, false);
        }
        else
        {
          updateDAOhandler.SetField(dataRow.Table, dataRow, FIELD_ISININVENTORY, true);

          // Only the amount column is checked; location and notes are read below without their own
          // check, so a table with the amount column must also have those two.
          if (dataRow.Table.Columns.Contains(FIELD_INVENTORYAMOUNT))
          {
            foreach (DataRow row in rows)
            {
              // Values from each inventory row are appended to what the row already holds: amounts
              // 2 and 5 on an empty row give "2" and then "2, 5", and a second call would append
              // again.
              if (dataRow[FIELD_INVENTORYAMOUNT].ToString() == "")
              {
                updateDAOhandler.SetField(dataRow.Table, dataRow, FIELD_INVENTORYAMOUNT, row[FIELD_INVENTORYAMOUNT].ToString());
              }
              else
              {
                updateDAOhandler.SetField(dataRow.Table, dataRow, FIELD_INVENTORYAMOUNT, dataRow[FIELD_INVENTORYAMOUNT].ToString() + 
                  delimiter + " " + row[FIELD_INVENTORYAMOUNT].ToString());
              }
              if (dataRow[FIELD_INVENTORYLOCATION].ToString() == "")
              {
                updateDAOhandler.SetField(dataRow.Table, dataRow, FIELD_INVENTORYLOCATION, row[FIELD_INVENTORYLOCATION].ToString());
              }
              else
              {
                updateDAOhandler.SetField(dataRow.Table, dataRow, FIELD_INVENTORYLOCATION, dataRow[FIELD_INVENTORYLOCATION].ToString() + 
                  delimiter + " " + row[FIELD_INVENTORYLOCATION].ToString());
              }
              if (dataRow[FIELD_INVENTORYNOTES].ToString() == "")
              {
                updateDAOhandler.SetField(dataRow.Table, dataRow, FIELD_INVENTORYNOTES, row[FIELD_INVENTORYNOTES].ToString());
              }
              else
              {
                updateDAOhandler.SetField(dataRow.Table, dataRow, FIELD_INVENTORYNOTES, dataRow[FIELD_INVENTORYNOTES].ToString() + 
                  delimiter + " " + row[FIELD_INVENTORYNOTES].ToString());
              }
            }
          }
        }

        iThreads = null;
        rows = null;
      }
      return dataRow;
    }
    //------------------------------------------------------------------
    private DataRow setInventoryDataRow(DataRow sourceDataRow, DataRow dataRow)
    {
      // Both rows must have all four columns; the values are copied as they are, with no
      // conversion.
      dataRow[FIELD_ISININVENTORY] = sourceDataRow[FIELD_ISININVENTORY];
      dataRow[FIELD_INVENTORYAMOUNT] = sourceDataRow[FIELD_INVENTORYAMOUNT];
      dataRow[FIELD_INVENTORYLOCATION] = sourceDataRow[FIELD_INVENTORYLOCATION];
      dataRow[FIELD_INVENTORYNOTES] = sourceDataRow[FIELD_INVENTORYNOTES];

      return dataRow;
    }
    //------------------------------------------------------------------
    private DataTable prepareDataTable(DataTable dataTable)
    {
      foreach (DataColumn dataColumn in dataTable.Columns)
      {
        // Clears every expression, which turns computed columns back into plain data columns
        // holding their current values.
        if (dataColumn.Expression != "")
        {
          dataColumn.Expression = "";
        }
      }

      // Expressions are cleared first because a relation that an expression column still refers to
      // cannot be removed.
      dataTable.ChildRelations.Clear();
      dataTable.ParentRelations.Clear();

      return dataTable;
    }
    //------------------------------------------------------------------
  }
}
