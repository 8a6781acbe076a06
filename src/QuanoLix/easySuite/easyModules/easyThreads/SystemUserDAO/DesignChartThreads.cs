/*
 * Keeps the thread list of one design chart in a shared DataTable, loaded either by stored
 * procedure from the user database or from the THREAD elements of the chart's XML file. When the
 * file has XML, its THREAD elements replace the rows returned by the database. After each load,
 * SetForeignKeys adds brand, thread, inventory and color-family display columns. Edits happen in
 * memory, and deletion only sets a flag. Save writes the surviving rows back into the chart file
 * and then passes the same table to UserDesignChartThreads.Save. The file path and chart ID must
 * be set through a Load overload before Save or GetNextID can act on the intended chart.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Xml;

namespace QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO
{
  /// <summary>
  /// Every operation reads or replaces the same instance fields, so calls on one instance act on
  /// whichever table, chart ID and file path were set most recently.
  /// </summary>
  public class DesignChartThreads
  {
#region "Local Variable Members"

    /// <summary>
    /// Working table that every Find, Add, Change, Remove and Save call operates on; overloads that
    /// take a DataTable overwrite it before delegating.
    /// </summary>
    public DataTable currentDataTable;

#endregion

#region "Class Overrideable Constants"

    /// <summary>
    /// Assigned as TableName to every table this class loads or builds.
    /// </summary>
    public readonly string TABLE_NAME = "DESIGNCHARTTHREAD";
    public readonly string PLURAL_TABLE_NAME = "DESIGNCHARTTHREADS";
    public readonly string DESIGNCHART_TABLE_NAME = "DESIGNCHART";
    public readonly string BRAND_TABLE_NAME = "BRAND";
    public readonly string THREAD_TABLE_NAME = "THREAD";

    /// <summary>
    /// Element name of one thread in the chart XML; getChartDataTable matches it at any depth with
    /// "//THREAD", and getXML writes one such element per kept row.
    /// </summary>
    public readonly string NODE_NAME = "THREAD";
    public readonly string PLURAL_NODE_NAME = "THREADS";

    public readonly string FIELD_DESIGNCHARTTHREADID = "DESIGNCHARTTHREADID";
    public readonly string FIELD_DESIGNCHARTTHREADDESIGNCHARTID = "DESIGNCHARTTHREADDESIGNCHARTID";
    public readonly string FIELD_DESIGNCHARTNAME = "CHARTNAME";

    // Thread
    public readonly string FIELD_DESIGNCHARTTHREADBRANDID = "THREADTYPEID";
    public readonly string FIELD_BRANDNAME = "BRANDDISPLAYNAME";
    public readonly string FIELD_DESIGNCHARTTHREADTHREADID = "THREADID";
    public readonly string FIELD_THREADSWATCH = "THREADSWATCH";
    public readonly string FIELD_THREADCOLOR = "THREADCOLOR";
    public readonly string FIELD_THREADNAME = "THREADNAME";
    public readonly string FIELD_THREADCOLORFAMILYID = "COLORFAMILYID";
    public readonly string FIELD_THREADCOLORFAMILYNAME = "COLORFAMILYDISPLAYNAME";
    // Match Thread
    public readonly string FIELD_DESIGNCHARTTHREADMATCHBRANDID = "MATCHTHREADTYPEID";
    /// <summary>
    /// The name columns are filled by the handler's foreign-key lookups, not by the file or by Add,
    /// which set only the ID columns.
    /// </summary>
    public readonly string FIELD_MATCHBRANDNAME = "MATCHBRANDDISPLAYNAME";
    public readonly string FIELD_DESIGNCHARTTHREADMATCHTHREADID = "MATCHTHREADID";
    public readonly string FIELD_MATCHTHREADSWATCH = "MATCHTHREADSWATCH";
    public readonly string FIELD_MATCHTHREADCOLOR = "MATCHTHREADCOLOR";
    public readonly string FIELD_MATCHTHREADNAME = "MATCHTHREADNAME";
    public readonly string FIELD_MATCHTHREADCOLORFAMILYID = "MATCHCOLORFAMILYID";
    public readonly string FIELD_MATCHTHREADCOLORFAMILYNAME = "MATCHCOLORFAMILYDISPLAYNAME";
    // Local State
    public readonly string FIELD_DESIGNCHARTTHREADISDELETED = "DESIGNCHARTTHREADISDELETED";

    // Inventory
    public readonly string FIELD_MATCHTHREADISININVENTORY = "ISININVENTORY";
    /// <summary>
    /// Inventory columns are looked up against the match thread ID only, not the primary thread ID.
    /// </summary>
    public readonly string FIELD_INVENTORYAMOUNT = "INVENTORYAMOUNT";
    public readonly string FIELD_INVENTORYLOCATION = "INVENTORYLOCATION";
    public readonly string FIELD_INVENTORYNOTES = "INVENTORYNOTES";

    public readonly string FIELD_DESIGNCHARTID = "CHARTID";
    public readonly string FIELD_BRANDID = "BRANDID";
    public readonly string FIELD_THREADID = "THREADID";
    public readonly string FIELD_ROWNUMBER = "INTERNALDESIGNCHARTTHREADROWNUMBER";
    /// <summary>
    /// When the table has this column, getXML sorts by it so the saved THREAD order follows it;
    /// otherwise rows are written in Select's default order.
    /// </summary>
    public readonly string FIELD_ROWNUMBER1 = "INTERNALDESIGNCHARTTHREADROWNUMBER1";
    public readonly string FIELD_ROWNUMBER2 = "INTERNALDESIGNCHARTTHREADROWNUMBER2";

    public readonly string SP_SELECT = "DESIGNCHARTTHREAD_SELECT";
    public readonly string SP_SELECT_BYDESIGNCHART = "DESIGNCHARTTHREAD_SELECT_BYDESIGNCHART";

    /// <summary>
    /// Only DESIGNCHARTTHREADID_INDEX is read here, as slot 0 of the one-element parameter arrays,
    /// including arrays that hold the design-chart parameter.
    /// </summary>
    public readonly int DESIGNCHARTTHREADID_INDEX = 0;
    public readonly int DESIGNCHARTTHREADDESIGNCHARTID_INDEX = 1;
    public readonly int DESIGNCHARTTHREADTHREADTYPEID_INDEX = 2;
    public readonly int DESIGNCHARTTHREADTHREADID_INDEX = 3;
    public readonly int DESIGNCHARTTHREADMATCHTHREADTYPEID_INDEX = 4;
    public readonly int DESIGNCHARTTHREADMATCHTHREADID_INDEX = 5;
    public readonly int DESIGNCHARTTHREADISDELETED_INDEX = 6;

    /// <summary>
    /// Parameter names for the stored procedures; Load(int) and LoadByDesignChart use the ID and
    /// design-chart names.
    /// </summary>
    public readonly string DESIGNCHARTTHREADID_PARAMETERNAME = "@DesignChartThreadID";
    public readonly string DESIGNCHARTTHREADDESIGNCHARTID_PARAMETERNAME = "@DesignChartThreadDesignChartID";
    public readonly string DESIGNCHARTTHREADTHREADTYPEID_PARAMETERNAME = "@ThreadTypeID";
    public readonly string DESIGNCHARTTHREADTHREADID_PARAMETERNAME = "@ThreadID";
    public readonly string DESIGNCHARTTHREADMATCHTHREADTYPEID_PARAMETERNAME = "@MatchThreadTypeID";
    public readonly string DESIGNCHARTTHREADMATCHTHREADID_PARAMETERNAME = "@MatchThreadID";
    public readonly string DESIGNCHARTTHREADISDELETED_PARAMETERNAME = "@DesignChartThreadIsDeleted";

#endregion

#region "Class Overrideable Variables"

    /// <summary>
    /// currentChartViewID is the chart ID given to rows built from XML and sent to the chart query;
    /// currentFilePath is the file read by GetChartXML and written by Save.
    /// </summary>
    public int currentChartIndex = 0;
    public int currentChartViewID = 0;
    public string currentFilePath = "";

#endregion

#region "Local Variables"

    /// <summary>
    /// Last ID handed out by GetNextID; 0 means not yet seeded from the current table.
    /// </summary>
    private int nextID = 0;

#endregion

#region "Load"

    #region "Load from file"

    /// <summary>
    /// Loads from file with corruption alerts on, storing chartIndex and filePath but keeping the
    /// previous currentChartViewID (0 on a new instance).
    /// </summary>
    public DataTable Load(int chartIndex, string filePath)
    {
      DataTable _returnValue;

      _returnValue = Load(chartIndex, filePath, true);

      return _returnValue;
    }

    /// <summary>
    /// Stores the chart index and file path, then loads through Load(bool); currentChartViewID is
    /// left unchanged.
    /// </summary>
    public DataTable Load(int chartIndex, string filePath, bool alertOfCorruptedFiled)
    {
      DataTable _returnValue;

      currentChartIndex = chartIndex;
      currentFilePath = filePath;

      _returnValue = Load(alertOfCorruptedFiled);

      return _returnValue;
    }

    /// <summary>
    /// Sets the chart ID as well, so the database query and the IDs of rows built from XML use
    /// chartid.
    /// </summary>
    public DataTable Load(int chartid, int chartIndex, string filePath, bool alertOfCorruptedFiled)
    {
      DataTable _returnValue;

      currentChartViewID = chartid;
      currentChartIndex = chartIndex;
      currentFilePath = filePath;

      _returnValue = Load(alertOfCorruptedFiled);

      return _returnValue;
    }

    /// <summary>
    /// Stores the chart index and path, then loads through Load(DataTable, bool); the chart ID is
    /// not set here.
    /// </summary>
    public DataTable Load(DataTable inventoryThreadsDataTable, int chartIndex, string filePath, bool alertOfCorruptedFiled)
    {
      DataTable _returnValue;

      currentChartIndex = chartIndex;
      currentFilePath = filePath;

      _returnValue = Load(inventoryThreadsDataTable, alertOfCorruptedFiled);

      return _returnValue;
    }

    public DataTable Load(DataTable inventoryThreadsDataTable, int chartid, int chartIndex, string filePath, bool alertOfCorruptedFiled)
    {
      DataTable _returnValue;

      currentChartViewID = chartid;
      currentChartIndex = chartIndex;
      currentFilePath = filePath;

      _returnValue = Load(inventoryThreadsDataTable, alertOfCorruptedFiled);

      return _returnValue;
    }

    /// <summary>
    /// Parameterless load from the stored path and chart ID, with corruption alerts on.
    /// </summary>
    public DataTable Load()
    {
      DataTable _returnValue;

      _returnValue = Load(true);

      return _returnValue;
    }

    /// <summary>
    /// getChartDataTable already names, stores and accepts the table; repeating these steps here
    /// also covers a null result by leaving the previous currentDataTable in place.
    /// </summary>
    public DataTable Load(bool alertOfCorruptedFile)
    {
      easyThreadsSystemUserDAO_Handler _system_threadsDataAccessHandler = new easyThreadsSystemUserDAO_Handler();
      // Rows come from the database query, or from the file's THREAD elements when the file yields
      // XML.
      DataTable _returnValue = getChartDataTable(alertOfCorruptedFile);
      if ((_returnValue != null))
      {
        _returnValue.TableName = TABLE_NAME;
        currentDataTable = _returnValue;
        currentDataTable.AcceptChanges();
      }

      // Runs even when the load returned null, so the lookups then apply to whatever table
      // currentDataTable still holds.
      SetForeignKeys();

      _system_threadsDataAccessHandler = null;
      return _returnValue;
    }

    /// <summary>
    /// Same flow as Load(bool) but without a null check, so a null from getChartDataTable would
    /// throw when TableName is set.
    /// </summary>
    public DataTable Load(DataTable inventoryThreadsDataTable, bool alertOfCorruptedFile)
    {
      easyThreadsSystemUserDAO_Handler _system_threadsDataAccessHandler = new easyThreadsSystemUserDAO_Handler();
      DataTable _returnValue = getChartDataTable(alertOfCorruptedFile);
      _returnValue.TableName = TABLE_NAME;
      currentDataTable = _returnValue;

      SetForeignKeys();

      _system_threadsDataAccessHandler = null;
      return _returnValue;
    }

#endregion

#region "Load from SQL Database"

    /// <summary>
    /// Loads only from the database by thread-row ID, replacing currentDataTable when a table comes
    /// back, then adds the lookup columns.
    /// </summary>
    public DataTable Load(int id)
    {
      easyThreadsSystemUserDAO_Handler _system_threadsDataAccessHandler = new easyThreadsSystemUserDAO_Handler();
      OleDbParameter[] _parameters = new OleDbParameter[1];
      OleDbParameter _parameter = new OleDbParameter(DESIGNCHARTTHREADID_PARAMETERNAME, id);
      // The array has one slot, so index constant 0 places the single parameter there.
      _parameters[DESIGNCHARTTHREADID_INDEX] = _parameter;
      DataTable _returnValue = _system_threadsDataAccessHandler.GetUserDataTable(SP_SELECT, _parameters, TABLE_NAME);
      if ((_returnValue != null))
      {
        _returnValue.TableName = TABLE_NAME;
        currentDataTable = _returnValue;
        currentDataTable.AcceptChanges();
      }

      SetForeignKeys();

      _system_threadsDataAccessHandler = null;
      return _returnValue;
    }

    /// <summary>
    /// Database-only load of every thread row for one design chart; Find's counterpart
    /// FindByDesignChart calls it when the working table is empty.
    /// </summary>
    public DataTable LoadByDesignChart(int designchartid)
    {
      easyThreadsSystemUserDAO_Handler _system_threadsDataAccessHandler = new easyThreadsSystemUserDAO_Handler();
      OleDbParameter[] _parameters = new OleDbParameter[1];
      OleDbParameter _parameter = new OleDbParameter(DESIGNCHARTTHREADDESIGNCHARTID_PARAMETERNAME, designchartid);
      // Slot 0 holds the design-chart parameter even though the constant is named for the ID
      // parameter, because the array has only one element.
      _parameters[DESIGNCHARTTHREADID_INDEX] = _parameter;
      DataTable _returnValue = _system_threadsDataAccessHandler.GetUserDataTable(SP_SELECT_BYDESIGNCHART, _parameters, TABLE_NAME);
      if ((_returnValue != null))
      {
        _returnValue.TableName = TABLE_NAME;
        currentDataTable = _returnValue;
        currentDataTable.AcceptChanges();
      }

      SetForeignKeys();

      _system_threadsDataAccessHandler = null;
      return _returnValue;
    }

#endregion

#region "Foreign Keys"

    /// <summary>
    /// Adds display columns for both sides of each row: primary thread and match thread. Each side
    /// gets a brand name, thread details including a color family ID, and a color family name.
    /// Inventory data is looked up only for the match thread.
    /// </summary>
    public void SetForeignKeys()
    {
      easyThreadsSystemUserDAO_Handler _system_threadsDataAccessHandler = new easyThreadsSystemUserDAO_Handler();

      // Threads
      _system_threadsDataAccessHandler.SetForeignKeys_Brand(currentDataTable, FIELD_DESIGNCHARTTHREADBRANDID, FIELD_BRANDNAME);
      // The match brand pass mirrors the primary one and writes to the MATCH-prefixed columns.
      _system_threadsDataAccessHandler.SetForeignKeys_Brand(currentDataTable, FIELD_DESIGNCHARTTHREADMATCHBRANDID, FIELD_MATCHBRANDNAME);

      // Brand IDs live in the THREADTYPEID columns; thread details come from the THREADID columns.
      _system_threadsDataAccessHandler.SetForeignKeys_Thread(currentDataTable, FIELD_DESIGNCHARTTHREADTHREADID,
      FIELD_THREADSWATCH, FIELD_THREADCOLOR, FIELD_THREADNAME, FIELD_THREADCOLORFAMILYID);     
      _system_threadsDataAccessHandler.SetForeignKeys_Thread(currentDataTable, FIELD_DESIGNCHARTTHREADMATCHTHREADID,
      FIELD_MATCHTHREADSWATCH, FIELD_MATCHTHREADCOLOR, FIELD_MATCHTHREADNAME, FIELD_MATCHTHREADCOLORFAMILYID);      

      _system_threadsDataAccessHandler.SetForeignKeys_Inventory(currentDataTable, FIELD_DESIGNCHARTTHREADMATCHTHREADID,
        FIELD_MATCHTHREADISININVENTORY, FIELD_INVENTORYAMOUNT, FIELD_INVENTORYLOCATION, FIELD_INVENTORYNOTES);

      // ColorFamily
      _system_threadsDataAccessHandler.SetForeignKeys_ColorFamily(currentDataTable, FIELD_THREADCOLORFAMILYID, FIELD_THREADCOLORFAMILYNAME);
      // The color-family passes come after the thread passes and read the COLORFAMILYID columns
      // named in those calls.
      _system_threadsDataAccessHandler.SetForeignKeys_ColorFamily(currentDataTable, FIELD_MATCHTHREADCOLORFAMILYID, FIELD_MATCHTHREADCOLORFAMILYNAME);

      _system_threadsDataAccessHandler = null;
    }

#endregion

#region "Specialized Methods"

    private DataTable getChartDataTable()
    {
      DataTable _returnValue;

      _returnValue = getChartDataTable(true);
      return _returnValue;
    }

    /// <summary>
    /// First queries the database for rows of currentChartViewID, which also provides the table's
    /// columns. If the file at currentFilePath gives non-empty XML, those rows are discarded and
    /// rebuilt from the file. A non-null result is named, stored in currentDataTable and accepted,
    /// so later edits show as changes against it.
    /// </summary>
    private DataTable getChartDataTable(bool alertOfCorruptedFile)
    {
      DataTable _returnValue;

      easyThreadsSystemUserDAO_Handler _system_threadsDataAccessHandler = new easyThreadsSystemUserDAO_Handler();

      OleDbParameter[] _parameters = new OleDbParameter[1];
      // The parameter is named with the bare column name, while the other queries use the
      // @-prefixed names.
      OleDbParameter _parameter = new OleDbParameter(FIELD_DESIGNCHARTTHREADDESIGNCHARTID, currentChartViewID);
      _parameters[DESIGNCHARTTHREADID_INDEX] = _parameter;
      _returnValue = _system_threadsDataAccessHandler.GetUserDataTable(SP_SELECT_BYDESIGNCHART, _parameters, TABLE_NAME);

      // An empty string means no chart XML; the database rows are then kept as they are.
      string _chartXML = _system_threadsDataAccessHandler.GetChartXML(currentFilePath, alertOfCorruptedFile);
      if ((_chartXML != ""))
      {
        // Because the XML overload clears the rows first, the file becomes the only source of
        // thread rows whenever it has content.
        _returnValue = getChartDataTable(_returnValue, _chartXML);
      }

      if ((_returnValue != null))
      {
        _returnValue.TableName = TABLE_NAME;
        currentDataTable = _returnValue;
        currentDataTable.AcceptChanges();
      }

      _system_threadsDataAccessHandler = null;
      return _returnValue;
    }

    /// <summary>
    /// Rebuilds the table's rows from the THREAD elements of chartXML. A null or empty string, or a
    /// null table, returns the input unchanged. If the XML fails to parse even after repairXML, the
    /// table is returned with its rows already cleared and no rows added.
    /// </summary>
    private DataTable getChartDataTable(DataTable dataTable, string chartXML)
    {
      if (!string.IsNullOrEmpty(chartXML))
      {
        if (dataTable != null)
        {
          if (dataTable.Rows != null)
          {
            // Cleared before parsing, so both the success path and the double-failure path end
            // without the database rows.
            dataTable.Rows.Clear();
            XmlDocument _chartXML = new XmlDocument();
            // A null resolver stops LoadXml from fetching any external DTD or entity.
            _chartXML.XmlResolver = null;
            try
            {
              _chartXML.LoadXml(chartXML);
            }
            catch (System.Exception _exception)
            {
              string _error = _exception.Message;
              string _errorTrace = _exception.StackTrace;
              
              // Second attempt after rewriting apostrophes and ampersands inside known
              // design-chart attribute values.
              chartXML = repairXML(chartXML);

              try
              {
                _chartXML.LoadXml(chartXML);
              }
              catch (System.Exception _exception2)
              {
                string _error2 = _exception2.Message;
                string _errorTrace2 = _exception2.StackTrace;

                // Gives up on the file: the cleared table is returned and no THREAD rows are read.
                return dataTable;
              }
            }

            if ((_chartXML != null))
            {
              // Rows built from XML set both flags, so these Boolean columns are added when the
              // database schema lacks them.
              if (!dataTable.Columns.Contains(FIELD_MATCHTHREADISININVENTORY))
              {
                DataColumn _addIsInInventory = new DataColumn();
                _addIsInInventory.ColumnName = FIELD_MATCHTHREADISININVENTORY;
                _addIsInInventory.DataType = System.Type.GetType("System.Boolean");
                dataTable.Columns.Add(_addIsInInventory);
              }

              if (!dataTable.Columns.Contains(FIELD_DESIGNCHARTTHREADISDELETED))
              {
                DataColumn _addIsDeleted = new DataColumn();
                _addIsDeleted.ColumnName = FIELD_DESIGNCHARTTHREADISDELETED;
                _addIsDeleted.DataType = System.Type.GetType("System.Boolean");
                dataTable.Columns.Add(_addIsDeleted);
              }

              // "//" matches THREAD elements anywhere in the document, not only under one parent,
              // so every chart's threads in the file are read.
              XmlNodeList _childNodes = _chartXML.SelectNodes("//" + NODE_NAME);
              int _iRow = 1;
              if ((_childNodes != null))
              {
                for (int _childNodeCount = 0; (_childNodeCount < _childNodes.Count); _childNodeCount++)
                {
                  XmlNode _xmlThreadNode = _childNodes[_childNodeCount];

                  DataRow _currentRow = dataTable.NewRow();
                  // Each row gets a fresh ID from GetNextID, so IDs are not stored in the file and
                  // are newly assigned on every load.
                  _currentRow[FIELD_DESIGNCHARTTHREADID] = GetNextID(currentChartViewID);
                  _currentRow[FIELD_DESIGNCHARTTHREADDESIGNCHARTID] = currentChartViewID;

                  // An empty attribute is set to "0" in the parsed document, so the
                  // Convert.ToInt32 call below yields 0 instead of throwing; the document is
                  // discarded after the loop.
                  if ((_xmlThreadNode.Attributes[FIELD_DESIGNCHARTTHREADBRANDID].Value == ""))
                  {
                    _xmlThreadNode.Attributes[FIELD_DESIGNCHARTTHREADBRANDID].Value = "0";
                  }

                  _currentRow[FIELD_DESIGNCHARTTHREADBRANDID] = Convert.ToInt32(_xmlThreadNode.Attributes[FIELD_DESIGNCHARTTHREADBRANDID].Value);

                  if ((_xmlThreadNode.Attributes[FIELD_DESIGNCHARTTHREADTHREADID].Value == ""))
                  {
                    _xmlThreadNode.Attributes[FIELD_DESIGNCHARTTHREADTHREADID].Value = "0";
                  }

                  _currentRow[FIELD_DESIGNCHARTTHREADTHREADID] = Convert.ToInt32(_xmlThreadNode.Attributes[FIELD_DESIGNCHARTTHREADTHREADID].Value);

                  if ((_xmlThreadNode.Attributes[FIELD_DESIGNCHARTTHREADMATCHBRANDID].Value == ""))
                  {
                    _xmlThreadNode.Attributes[FIELD_DESIGNCHARTTHREADMATCHBRANDID].Value = "0";
                  }

                  _currentRow[FIELD_DESIGNCHARTTHREADMATCHBRANDID] = Convert.ToInt32(_xmlThreadNode.Attributes[FIELD_DESIGNCHARTTHREADMATCHBRANDID].Value);

                  if ((_xmlThreadNode.Attributes[FIELD_DESIGNCHARTTHREADMATCHTHREADID].Value == ""))
                  {
                    _xmlThreadNode.Attributes[FIELD_DESIGNCHARTTHREADMATCHTHREADID].Value = "0";
                  }

                  _currentRow[FIELD_DESIGNCHARTTHREADMATCHTHREADID] = Convert.ToInt32(_xmlThreadNode.Attributes[FIELD_DESIGNCHARTTHREADMATCHTHREADID].Value);

                  // New rows start out present and not deleted; inventory membership is left to
                  // the SetForeignKeys pass that follows the load.
                  _currentRow[FIELD_MATCHTHREADISININVENTORY] = false;

                  _currentRow[FIELD_DESIGNCHARTTHREADISDELETED] = false;

                  _iRow += 1;
                  dataTable.Rows.Add(_currentRow);
                }
              }

              _childNodes = null;
            }
            _chartXML = null;
          }
        }
      }

      return dataTable;
    }

#endregion

#endregion

#region "Save"

    /// <summary>
    /// Writes the file and then saves the table to the user store.
    /// </summary>
    public bool Save()
    {
      bool _returnValue = false;

      _returnValue = Save(true);

      return _returnValue;
    }

    /// <summary>
    /// Requires chart XML from currentFilePath: an empty string or a parse failure returns false
    /// without writing anything. When THREAD elements exist, the parent of the first one has its
    /// whole content replaced by the new list. Otherwise a THREADS block is inserted before
    /// "&lt;/CHARTS&gt;". The result then depends on UserDesignChartThreads.Save, which runs only
    /// after the file step succeeds or is skipped.
    /// </summary>
    public bool Save(bool saveFile)
    {
      bool _returnValue = false;
      easyThreadsSystemUserDAO_Handler _system_threadsDataAccessHandler = new easyThreadsSystemUserDAO_Handler();

      // Reads with the handler's default corruption-alert behaviour, unlike the load path, which
      // passes the flag explicitly.
      string _chartXML = _system_threadsDataAccessHandler.GetChartXML(currentFilePath);
      // Example: with no readable chart file this is empty and Save returns false, so the database
      // save is never reached.
      if ((_chartXML != ""))
      {
        XmlDocument _xmlDocument = new XmlDocument();
        _xmlDocument.XmlResolver = null;

        bool _fileLoadSuccessful = false;
        try
        {
          _xmlDocument.LoadXml(_chartXML);
          _fileLoadSuccessful = true;
        }
        catch (System.Exception)
        {
          _fileLoadSuccessful = false;
          _returnValue = false;
        }

        if (_fileLoadSuccessful)
        {
          // Rows are serialised before the document is changed, so the new XML reflects the table
          // at this moment.
          XmlNodeList _navigator = _xmlDocument.SelectNodes("//" + NODE_NAME);
          string _updateXML = getXML();
          string _newXML = "";

          // Replacing the parent's InnerXml drops every sibling of the first THREAD element, not
          // only the THREAD elements. The string Replace in the else branch inserts the block
          // before every "</CHARTS>" in the text.
          if (_navigator.Count > 0)
          {
            _navigator[0].ParentNode.InnerXml = _updateXML;
            _newXML = _xmlDocument.OuterXml;
          }
          else
            _newXML = _chartXML.Replace("</CHARTS>", "<" + PLURAL_NODE_NAME + ">" + _updateXML + "</" + PLURAL_NODE_NAME + "></CHARTS>");

          // With saveFile false the merged XML is built but discarded, and success passes straight
          // on to the database save.
          if (saveFile)
            _returnValue = _system_threadsDataAccessHandler.SaveFile(currentFilePath, _newXML);
          else
            _returnValue = true;

          // The database save runs only after a successful file step, and its result becomes the
          // method's result.
          if (_returnValue)
          {
            UserDesignChartThreads _designChartThreadsController = new UserDesignChartThreads();
            _returnValue = _designChartThreadsController.Save(currentDataTable);
            _designChartThreadsController = null;
          }

          _navigator = null;
        }

        _system_threadsDataAccessHandler = null;
        _xmlDocument = null;
      }

      return _returnValue;
    }

    /// <summary>
    /// Builds one self-closing THREAD element per row that is neither in Deleted state nor flagged
    /// deleted. Only the four ID attributes are written, each single-quoted, and values are not
    /// escaped. Example: brand 3, thread 12, match 0/0 gives "&lt;THREAD THREADTYPEID='3'
    /// THREADID='12' MATCHTHREADTYPEID='0' MATCHTHREADID='0'  /&gt;".
    /// </summary>
    private string getXML()
    {
      string _returnValue = "";
      easyThreadsSystemUserDAO_Handler _system_threadsDataAccessHandler = new easyThreadsSystemUserDAO_Handler();

      string _rowFilterExpression = "";
      // An empty filter selects all rows; an empty sort string keeps Select's default order.
      string _sortRowField = FIELD_ROWNUMBER1;
      if (!currentDataTable.Columns.Contains(FIELD_ROWNUMBER1))
        _sortRowField = "";
      DataRow[] _sortedDataRows = currentDataTable.Select(_rowFilterExpression, _sortRowField);
      foreach (DataRow _dataRow in _sortedDataRows)
      {
        // Rows removed through DataRow.Delete cannot have their values read, so they are skipped
        // here.
        if (_dataRow.RowState != DataRowState.Deleted)
        {
          if (_dataRow.Table.Columns.Contains(FIELD_DESIGNCHARTTHREADISDELETED))
          {
            // Rows are kept only when the flag reads false; a table without the flag column writes
            // no THREAD elements at all, since the whole element is built inside that check.
            if (_system_threadsDataAccessHandler.ConvertStringToBoolean(_dataRow[FIELD_DESIGNCHARTTHREADISDELETED].ToString()) == false)
            {
              // Each attribute appends its own trailing space, so the element ends with two spaces
              // before "/>".
              _returnValue += "<" + NODE_NAME + " ";

              if (_dataRow.Table.Columns.Contains(FIELD_DESIGNCHARTTHREADBRANDID))
                _returnValue += FIELD_DESIGNCHARTTHREADBRANDID + "='" + _dataRow[FIELD_DESIGNCHARTTHREADBRANDID].ToString() + "' ";

              if (_dataRow.Table.Columns.Contains(FIELD_DESIGNCHARTTHREADTHREADID))
                _returnValue += FIELD_DESIGNCHARTTHREADTHREADID + "='" + _dataRow[FIELD_DESIGNCHARTTHREADTHREADID].ToString() + "' ";

              if (_dataRow.Table.Columns.Contains(FIELD_DESIGNCHARTTHREADMATCHBRANDID))
                _returnValue += FIELD_DESIGNCHARTTHREADMATCHBRANDID + "='" + _dataRow[FIELD_DESIGNCHARTTHREADMATCHBRANDID].ToString() + "' ";

              if (_dataRow.Table.Columns.Contains(FIELD_DESIGNCHARTTHREADMATCHTHREADID))
                _returnValue += FIELD_DESIGNCHARTTHREADMATCHTHREADID + "='" + _dataRow[FIELD_DESIGNCHARTTHREADMATCHTHREADID].ToString() + "' ";

              _returnValue += " />";
            }
          }
        }
      }

      _system_threadsDataAccessHandler = null;
      return _returnValue;
    }

    /// <summary>
    /// Replaces the working table, then runs the full save with the file write enabled.
    /// </summary>
    public bool Save(DataTable dataTable)
    {
      bool _returnValue = false;
      currentDataTable = dataTable;
      _returnValue = Save();
      return _returnValue;
    }

    public bool Save(DataTable dataTable, bool saveFile)
    {
      bool _returnValue = false;
      currentDataTable = dataTable;
      _returnValue = Save(saveFile);
      return _returnValue;
    }

#endregion

#region "Find"

    public DataRow[] Find(DataTable dataTable, int id)
    {
      currentDataTable = dataTable;
      DataRow[] _returnValue = Find(id);
      return _returnValue;
    }

    /// <summary>
    /// If the working table is null or has neither columns nor rows, it is first replaced by a
    /// database load for this ID. Rows are matched through an expression that converts the ID
    /// column to Int32, so string-typed IDs still compare numerically. Null is returned when the
    /// table lacks the ID column.
    /// </summary>
    public DataRow[] Find(int id)
    {
      DataRow[] _returnValue = null;
      // A table with columns but no rows counts as loaded, so no database query happens.
      if (((currentDataTable == null) || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0)))
      {
        currentDataTable = Load(id);
      }

      if ((currentDataTable.Columns.Contains(FIELD_DESIGNCHARTTHREADID)))
      {
        // Example: id 7 builds "Convert(DESIGNCHARTTHREADID, 'System.Int32') = 7".
        _returnValue = currentDataTable.Select("Convert(" + FIELD_DESIGNCHARTTHREADID + ", 'System.Int32') = " + id);
      }

      return _returnValue;
    }

    public DataRow[] FindByDesignChart(DataTable dataTable, int threadchartid)
    {
      currentDataTable = dataTable;
      DataRow[] _returnValue = FindByDesignChart(threadchartid);
      return _returnValue;
    }

    /// <summary>
    /// Same pattern as Find(int) but filters on the design-chart ID column and lazily loads through
    /// LoadByDesignChart.
    /// </summary>
    public DataRow[] FindByDesignChart(int designchartid)
    {
      DataRow[] _returnValue = null;
      if (((currentDataTable == null) || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0)))
      {
        currentDataTable = LoadByDesignChart(designchartid);
      }

      if ((currentDataTable.Columns.Contains(FIELD_DESIGNCHARTTHREADDESIGNCHARTID)))
      {
        _returnValue = currentDataTable.Select("Convert(" + FIELD_DESIGNCHARTTHREADDESIGNCHARTID + ", 'System.Int32') = " + designchartid);
      }

      return _returnValue;
    }

#endregion

#region "Add/Change/Remove"

    public bool Add(DataTable dataTable, int designChartid, int brandid, int threadid, int matchbrandid, int matchthreadid)
    {
      bool _returnValue = false;
      currentDataTable = dataTable;
      _returnValue = Add(designChartid, brandid, threadid, matchbrandid, matchthreadid);
      return _returnValue;
    }

    /// <summary>
    /// Appends one in-memory row with a new ID and the given brand and thread IDs, flagged not
    /// deleted. An empty working table triggers a parameterless file load first, using the stored
    /// path and chart ID. Returns false if Rows.Add throws, for example on a constraint violation.
    /// </summary>
    public bool Add(int designChartid, int brandid, int threadid, int matchbrandid, int matchthreadid)
    {
      bool _returnValue = false;

      // The lazy load here goes through the file path, while Find loads from the database.
      if (((currentDataTable == null) || (currentDataTable.Columns.Count == 0 && currentDataTable.Rows.Count == 0)))
      {
        currentDataTable = Load();
      }

      easyThreadsSystemUserDAO_Handler _system_threadsDataAccessHandler = new easyThreadsSystemUserDAO_Handler();

      DataRow _currentRow = currentDataTable.NewRow();
      // The ID comes from the shared counter, so successive Adds on one instance get successive
      // values from UserDesignChartThreads.GetNextID.
      _currentRow[FIELD_DESIGNCHARTTHREADID] = GetNextID(designChartid);
      _currentRow[FIELD_DESIGNCHARTTHREADDESIGNCHARTID] = designChartid;
      _currentRow[FIELD_DESIGNCHARTTHREADBRANDID] = brandid;
      _currentRow[FIELD_DESIGNCHARTTHREADTHREADID] = threadid;
      _currentRow[FIELD_DESIGNCHARTTHREADMATCHBRANDID] = matchbrandid;
      _currentRow[FIELD_DESIGNCHARTTHREADMATCHTHREADID] = matchthreadid;

      _currentRow[FIELD_DESIGNCHARTTHREADISDELETED] = false;

      // Failures are reported only through the false return; the exception details are held in
      // locals and not passed on.
      try
      {
        currentDataTable.Rows.Add(_currentRow);
        _returnValue = true;
      }
      catch (System.Exception _exception)
      {
        string _error = _exception.Message;
        string _errorTrace = _exception.StackTrace;
        _returnValue = false;
      }

      _system_threadsDataAccessHandler = null;
      return _returnValue;
    }

    public bool Change(DataTable dataTable, int id, int designChartid, int brandid, int threadid, int matchbrandid, int matchthreadid)
    {
      bool _returnValue = false;
      currentDataTable = dataTable;
      _returnValue = Change(id, designChartid, brandid, threadid, matchbrandid, matchthreadid);
      return _returnValue;
    }

    /// <summary>
    /// Updates only rows with this ID that also belong to designChartid, writing each field only
    /// when its value differs. Each later step runs only if the previous one succeeded. A thread
    /// change also refreshes the row's foreign display values. Returns false when no row matches;
    /// with several matches, the last row's outcome wins.
    /// </summary>
    public bool Change(int id, int designChartid, int brandid, int threadid, int matchbrandid, int matchthreadid)
    {
      bool _returnValue = false;

      easyThreadsSystemUserDAO_Handler _system_threadsDataAccessHandler = new easyThreadsSystemUserDAO_Handler();
      Threads _threadsController = new Threads();

      DataRow[] _currentRowArray = Find(id);
      for (int _iCurrentRow = 0; (_iCurrentRow < _currentRowArray.Length); _iCurrentRow++)
      {
        DataRow _currentRow = _currentRowArray[_iCurrentRow];
        // The chart ID is converted through ToString, so a string-typed column still compares as
        // an integer.
        if (Convert.ToInt32(_currentRow[FIELD_DESIGNCHARTTHREADDESIGNCHARTID].ToString()) == designChartid)
        {
          if (Convert.ToInt32(_currentRow[FIELD_DESIGNCHARTTHREADBRANDID]) != brandid)
          {
            _returnValue = _system_threadsDataAccessHandler.SetField(currentDataTable, _currentRow, FIELD_DESIGNCHARTTHREADBRANDID, brandid);
          }
          else
          {
            _returnValue = true;
          }

          // If the brand is unchanged, _returnValue is already true here; an unchanged thread ID
          // leaves it true for the match steps.
          if (_returnValue)
          {
            if (Convert.ToInt32(_currentRow[FIELD_DESIGNCHARTTHREADTHREADID]) != threadid)
            {
              _returnValue = _system_threadsDataAccessHandler.SetField(currentDataTable, _currentRow, FIELD_DESIGNCHARTTHREADTHREADID, threadid);
              if (_returnValue)
              {
                // SetField writes only the thread ID, so this call updates the swatch, color and
                // name columns that SetForeignKeys filled at load time.
                _currentRow = _system_threadsDataAccessHandler.SetThreadForeignValues(_currentRow, threadid, false);
              }
            }
          }

          if (_returnValue)
          {
            if (Convert.ToInt32(_currentRow[FIELD_DESIGNCHARTTHREADMATCHBRANDID]) != matchbrandid)
            {
              _returnValue = _system_threadsDataAccessHandler.SetField(currentDataTable, _currentRow, FIELD_DESIGNCHARTTHREADMATCHBRANDID, matchbrandid);
            }

            if (_returnValue)
            {
              if (Convert.ToInt32(_currentRow[FIELD_DESIGNCHARTTHREADMATCHTHREADID]) != matchthreadid)
              {
                _returnValue = _system_threadsDataAccessHandler.SetField(currentDataTable, _currentRow, FIELD_DESIGNCHARTTHREADMATCHTHREADID, matchthreadid);
              }
            }
          }
        }
      }

      _system_threadsDataAccessHandler = null;
      return _returnValue;
    }

    public bool Remove(DataTable dataTable, int id)
    {
      bool _returnValue = false;
      currentDataTable = dataTable;
      _returnValue = Remove(id);
      return _returnValue;
    }

    /// <summary>
    /// Soft delete: every row with this ID, in any chart, gets the deleted flag set to true and
    /// stays in the table, so getXML skips it on save. Returns the result of the last SetField
    /// call, or false when nothing matches.
    /// </summary>
    public bool Remove(int id)
    {
      bool _returnValue = false;
      easyThreadsSystemUserDAO_Handler _system_threadsDataAccessHandler = new easyThreadsSystemUserDAO_Handler();

      DataRow[] _currentRowArray = Find(id);
      foreach (DataRow _currentRow in _currentRowArray)
      {
        // Setting a flag keeps the row's RowState, so the user-store save still sees the row.
        _returnValue = _system_threadsDataAccessHandler.SetField(currentDataTable, _currentRow, FIELD_DESIGNCHARTTHREADISDELETED, true);
        int _designChartID = Convert.ToInt32(_currentRow[FIELD_DESIGNCHARTTHREADDESIGNCHARTID].ToString());
      }

      _system_threadsDataAccessHandler = null;
      return _returnValue;
    }

    /// <summary>
    /// Only rows with the ID in the given chart are flagged.
    /// </summary>
    public bool Remove(DataTable dataTable, int id, int designChartid)
    {
      bool _returnValue = false;
      currentDataTable = dataTable;
      _returnValue = Remove(id, designChartid);
      return _returnValue;
    }

    /// <summary>
    /// Like Remove(int) but restricted to rows of designChartid; rows with this ID in other charts
    /// are left untouched.
    /// </summary>
    public bool Remove(int id, int designChartid)
    {
      bool _returnValue = false;
      easyThreadsSystemUserDAO_Handler _system_threadsDataAccessHandler = new easyThreadsSystemUserDAO_Handler();

      DataRow[] _currentRowArray = Find(id);
      foreach (DataRow _currentRow in _currentRowArray)
      {
        if (Convert.ToInt32(_currentRow[FIELD_DESIGNCHARTTHREADDESIGNCHARTID].ToString()) == designChartid)
        {
          _returnValue = _system_threadsDataAccessHandler.SetField(currentDataTable, _currentRow, FIELD_DESIGNCHARTTHREADISDELETED, true);
        }
      }

      _system_threadsDataAccessHandler = null;
      return _returnValue;
    }


    public bool RemoveByDesignChart(DataTable dataTable, int designChartid)
    {
      bool _returnValue = false;
      currentDataTable = dataTable;
      _returnValue = RemoveByDesignChart(designChartid);
      return _returnValue;
    }

    /// <summary>
    /// Flags every row of the chart as deleted. FindByDesignChart already filters by chart, so the
    /// inner check only confirms what the filter matched. The result is false when the chart has no
    /// rows.
    /// </summary>
    public bool RemoveByDesignChart(int designChartid)
    {
      bool _returnValue = false;
      easyThreadsSystemUserDAO_Handler _system_threadsDataAccessHandler = new easyThreadsSystemUserDAO_Handler();

      DataRow[] _currentRowArray = FindByDesignChart(designChartid);
      foreach (DataRow _currentRow in _currentRowArray)
      {
        if (Convert.ToInt32(_currentRow[FIELD_DESIGNCHARTTHREADDESIGNCHARTID].ToString()) == designChartid)
        {
          _returnValue = _system_threadsDataAccessHandler.SetField(currentDataTable, _currentRow, FIELD_DESIGNCHARTTHREADISDELETED, true);
        }
      }

      _system_threadsDataAccessHandler = null;
      return _returnValue;
    }


#endregion

#region "Data Relations"

#endregion

#region "ID Methods"

    /// <summary>
    /// The first call seeds the counter with the highest ID in currentDataTable. Each call then
    /// passes the current value and the chart ID to UserDesignChartThreads.GetNextID and stores the
    /// result for the next call. The counter lives on the instance and is not reset when a new
    /// table is loaded, so later loads continue from it.
    /// </summary>
    public int GetNextID(int designchartid)
    {
      // Zero means unseeded; if the table's highest ID is 0, the seeding repeats on the next call.
      if (nextID == 0)
      {
        easyThreadsSystemUserDAO_Handler _system_threadsDataAccessHandler = new easyThreadsSystemUserDAO_Handler();
        nextID = Convert.ToInt32(_system_threadsDataAccessHandler.GetCurrentHighestID(currentDataTable, FIELD_DESIGNCHARTTHREADID));
        _system_threadsDataAccessHandler = null;
      }

      // The returned value both becomes the row ID and replaces the counter, so the controller
      // decides the step between IDs.
      UserDesignChartThreads _designthreadsController = new UserDesignChartThreads();
      nextID = _designthreadsController.GetNextID(nextID, designchartid);
      _designthreadsController = null;
      return nextID;
    }

#endregion

#region "Specialized Methods"

    /// <summary>
    /// Walks consecutive pairs of DesignCharts attribute names. Each pair marks one attribute
    /// value, bounded by the start of the first name and the start of the next. This relies on
    /// those attributes appearing in the XML in this order, each followed by the next after a
    /// single space.
    /// </summary>
    private string repairXML(string chartXML)
    {
      string _repairedXML = chartXML;

      DesignCharts _designChartsController = new DesignCharts();
      
      // Each call rewrites one value; passing the output of one call into the next lets every
      // value be handled in turn.
      _repairedXML = replaceSpecialCharacters(_repairedXML, _designChartsController.FIELD_DESIGNCHARTNAME, _designChartsController.FIELD_DESIGNCHARTPATTERNNAME);
      _repairedXML = replaceSpecialCharacters(_repairedXML, _designChartsController.FIELD_DESIGNCHARTPATTERNNAME, _designChartsController.FIELD_DESIGNCHARTDESIGNEDBY);
      _repairedXML = replaceSpecialCharacters(_repairedXML, _designChartsController.FIELD_DESIGNCHARTDESIGNEDBY, _designChartsController.FIELD_DESIGNCHARTCOMPANY);
      _repairedXML = replaceSpecialCharacters(_repairedXML, _designChartsController.FIELD_DESIGNCHARTCOMPANY, _designChartsController.FIELD_DESIGNCHARTCOPYRIGHT);
      _repairedXML = replaceSpecialCharacters(_repairedXML, _designChartsController.FIELD_DESIGNCHARTCOPYRIGHT, _designChartsController.FIELD_DESIGNCHARTNOTES);
      _repairedXML = replaceSpecialCharacters(_repairedXML, _designChartsController.FIELD_DESIGNCHARTNOTES, _designChartsController.FIELD_DESIGNCHARTIMAGEFILENAME);
      _repairedXML = replaceSpecialCharacters(_repairedXML, _designChartsController.FIELD_DESIGNCHARTIMAGEFILENAME, _designChartsController.FIELD_DESIGNCHARTEMBEDDEDIMAGE);
      
      _designChartsController = null;

      return _repairedXML;
    }

    /// <summary>
    /// Finds the text between firstFieldName=' and the closing quote before " secondFieldName" and
    /// rewrites apostrophes and ampersands inside it. The old attribute text is replaced by the new
    /// one with a whole-string Replace, so every identical occurrence changes. IndexOf takes the
    /// first occurrence of each name anywhere in the string, including inside other names or
    /// values.
    /// </summary>
    private string replaceSpecialCharacters(string chartXML, string firstFieldName, string secondFieldName)
    {
      string _repairedXML = chartXML;

      DesignCharts _designChartsController = new DesignCharts();

      string _equalsCharacter = "=";
      string _spacesCharacter = " ";
      string _apostropheCharacter = "'";
      string _apos = "apos;";
      string _ampersandAposCharacter = "&amp;";
      string _amp = "amp;";
      string _ampersandCharacter = "&";
      string _amp2 = "amp;";

      int _getName1Index = _repairedXML.IndexOf(firstFieldName);
      if (_getName1Index != -1)
      {
        // Start of the value: the name's index plus the name length, one for "=" and one for the
        // opening apostrophe. Example: in "N='A's' M='x'", N is at 0, so the value starts at 3.
        _getName1Index = _getName1Index + firstFieldName.Length + _equalsCharacter.Length + _apostropheCharacter.Length;
      }

      // In the same example, M is at 8, and subtracting one space and one apostrophe gives 6, so
      // Substring(3, 3) is "A's".
      int _getName2Index = _repairedXML.IndexOf(secondFieldName);
      if (_getName2Index != -1)
      {
        // Minus one space and one closing apostrophe, so the end is just before the closing
        // apostrophe of the first field's value.
        _getName2Index = _getName2Index - _spacesCharacter.Length - _apostropheCharacter.Length;
      }

      // When either field is missing or out of order, the whole document is checked, but the
      // Replace patterns below can then match nothing.
      string _name = _repairedXML;
      if (_getName1Index != -1 && _getName2Index >= _getName1Index)
      {
        _name = _repairedXML.Substring(_getName1Index, _getName2Index - _getName1Index);
      }

      // Each check tests the original value, but the Replace pattern uses the current text, so a
      // pattern changed by an earlier step no longer matches.
      if (_name.IndexOf(_apostropheCharacter) != -1)
      {
        _repairedXML = _repairedXML.Replace(firstFieldName + _equalsCharacter + _apostropheCharacter + _name + _apostropheCharacter, firstFieldName + _equalsCharacter + _apostropheCharacter + _name.Replace(_apostropheCharacter, _apos) + _apostropheCharacter);
      }

      if (_name.IndexOf(_ampersandAposCharacter) != -1)
      {
        _repairedXML = _repairedXML.Replace(firstFieldName + _equalsCharacter + _apostropheCharacter + _name + _apostropheCharacter, firstFieldName + _equalsCharacter + _apostropheCharacter + _name.Replace(_ampersandAposCharacter, _amp) + _apostropheCharacter);
      }

      if (_name.IndexOf(_ampersandCharacter) != -1)
      {
        _repairedXML = _repairedXML.Replace(firstFieldName + _equalsCharacter + _apostropheCharacter + _name + _apostropheCharacter, firstFieldName + _equalsCharacter + _apostropheCharacter + _name.Replace(_ampersandCharacter, _amp2) + _apostropheCharacter);
      }

      return _repairedXML;
    }

    /// <summary>
    /// Returns true when Convert.ToInt32 accepts the text; null also counts, since Convert returns
    /// 0 for it. Example: "42" gives true, while "", "12.5" and "99999999999" give false through
    /// format or overflow exceptions.
    /// </summary>
    public bool isNumber(string numberText)
    {
      try
      {
        int _number = Convert.ToInt32(numberText);
        return true;
      }
      catch
      {
        return false;
      }
    }

#endregion
  }
}
