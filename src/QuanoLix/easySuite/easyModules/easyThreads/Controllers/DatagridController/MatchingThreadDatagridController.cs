/*
 * Builds a grid view of the threads that match one thread. Load(int) first sets the column-name
 * fields in InitializeVariables and then calls GetDataTable, which goes to SetData. SetData copies
 * the saved convert options into a MatchingThreads query and loads the result table. GetDataView
 * then wraps that table in a DataView sorted by match percentage, highest first. There is no
 * parent table, Save writes nothing and reports success, and the three menu methods turn certain
 * items off while the view holds no rows.
 */
using System;
using System.IO;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;

using QuanoLix.easySuite.easyModules;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.DatagridController
{
    /// <summary>
    /// Read-only controller for the MatchingThread chart type; it shares its fields (dataTable,
    /// sort, rowFilter, CurrentID and the COLUMNNAME_ values) with the base controller.
    /// </summary>
    public class MatchingThreadDatagridController:IDatagridController
    {
        #region constants
        const string MODULENAME = "MatchingThreadDatagridController.cs";
        #endregion

        /// <summary>
        /// Keeps the given table as dataTable until a Load call replaces it, and uses tableName
        /// only until SetData swaps in the DAO's table name.
        /// </summary>
        public MatchingThreadDatagridController(string tableName,
                                                QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar,
                                                easyModule currentmodule, 
                                                DataTable datatable)
		{
			this.TableName = tableName;
			suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;
            dataTable = datatable;

            // The chart type is assigned before SetChartTypeID runs, in the same order Load(int,
            // int) repeats.
            CurrentChartType = IDatagridController.ChartTypes.MatchingThread;
            SetChartTypeID();
        }

        #region IDatagridController implementation

        /// <summary>
        /// Overloaded -- Loads the datatable for a chart and view(s) and returns the DataView
        /// </summary>
        /// <param name="chartid">Int32 -- ID of the chart to load</param>
        /// <param name="chartindex">Int32 -- Index of the chart to load</param>
        /// <returns>DataView -- The DataView containing the loaded data.</returns>    
        public override DataView Load(int chartid, int chartindex)
        {
            // This overload does not call InitializeVariables, so the column names and CurrentID
            // stay as an earlier Load(int) left them.
            SetChartTypeID();

            CurrentChartID = chartid;
            CurrentChartIndex = chartindex;
            // The chart index is stored twice, so chartindex 3 sets both CurrentChartIndex and
            // CurrentGrandparentID to 3.
            CurrentGrandparentID = chartindex;

            // SetData queries by CurrentID, not by chartid, which is kept only in CurrentChartID.
            dataTable = GetDataTable();
            parentDataTable = GetParentDataTable();
            CurrentDataView = GetDataView();

            return CurrentDataView;
        }

		/// <summary>
        /// Overloaded -- Loads the datatable for a view and returns the DataView
		/// </summary>
        /// <param name="currentID">Int32 -- ID of the chart whose data is going to be returned</param>
		/// <returns>DataView -- A DataView containing the data for the given chart</returns> 
        public override DataView Load(int currentID)
        {
            // Must run first because it can set CurrentID, which SetData reads inside
            // GetDataTable.
            InitializeVariables(currentID);

            dataTable = GetDataTable();
            bool rownumbers = AddRowNumbers();

            parentDataTable = GetParentDataTable();
            CurrentDataView = GetDataView();

            return CurrentDataView;
        }

        /// <summary>
        /// Returns the datatable
        /// </summary>
        /// <returns>DataTable -- The matching threads table</returns>
        public override DataTable GetDataTable()
        {
            // SetData also assigns dataTable itself, so the field and the return value are the
            // same table.
            dataTable = SetData();

            return dataTable;
        }

        /// <summary>
        /// Returns the parentDataTable -- not needed for matching threads
        /// </summary>
        /// <returns>Null</returns>
        public override DataTable GetParentDataTable()
        {
            // Matching threads have no parent, so any parent table left from an earlier load is
            // dropped.
            parentDataTable = null;

            return parentDataTable;
        }

        /// <summary>
        /// Returns the data table as a dataview
        /// </summary>
        /// <returns>DataView -- The matching thread table as a DataView</returns>
        public override DataView GetDataView()
        {
            // The DAO instance is used only for its percentage-column name.
            SystemUserDAO.MatchingThreads MatchingThreads = new SystemUserDAO.MatchingThreads();

            if (dataTable != null)
            {
                // When the table lacks the percentage column, sort keeps whatever value the field
                // already held.
                if (dataTable.Columns.Contains(MatchingThreads.FIELD_MATCHINGTHREADPERCENTAGEMATCH))
                {
                    // With a column named P, the sort becomes "P DESC", which lists the closest
                    // matches first.
                    sort = MatchingThreads.FIELD_MATCHINGTHREADPERCENTAGEMATCH + " DESC";
                }
            }

            // An empty filter keeps every current row.
            rowFilter = "";

            // When dataTable is null, CurrentDataView is left unchanged and returned as it is.
            if (dataTable != null)
            {
                CurrentDataView = new DataView(dataTable, rowFilter, sort, DataViewRowState.CurrentRows);
            }

            return CurrentDataView;
        }

        /// <summary>
        /// Initializes the general variables
        /// </summary>
        /// <param name="currentID">Int32 -- ID of the specific datagrid to work with initially</param>
        public override void InitializeVariables(int currentID)
        {
            SystemUserDAO.MatchingThreads MatchingThreads = new SystemUserDAO.MatchingThreads();

            InitializeCategoryInfo();

            SetProgramDirectory();
            SetCurrentEditionType();

            //the parent for matchingthreads is the brand threads table

            COLUMNNAME_PARENTID = MatchingThreads.FIELD_MATCHINGTHREADBRANDID; 
            // Both the ID and the row ID map to the matching-thread ID column, not to the thread
            // ID.
            COLUMNNAME_ID = MatchingThreads.FIELD_MATCHINGTHREADID;
            COLUMNNAME_ROWID = MatchingThreads.FIELD_MATCHINGTHREADID;

            // From here on, the columns get literal names instead of DAO field constants.
            COLUMNNAME_THREADID = "THREADID";
            COLUMNNAME_BRANDID = MatchingThreads.FIELD_MATCHINGTHREADBRANDID;
            // The thread type ID column is mapped to the brand ID column name.
            COLUMNNAME_THREADTYPEID = "MATCHINGTHREADBRANDID";
            COLUMNNAME_THREADBRANDDISPLAYNAME = "BRANDDISPLAYNAME";
            COLUMNNAME_THREADSWATCH = "THREADSWATCH";
            COLUMNNAME_THREADCOLOR = "THREADCOLOR";
            COLUMNNAME_THREADNAME = "THREADNAME";

            COLUMNNAME_THREADRED = "RED";
            COLUMNNAME_THREADGREEN = "GREEN";
            COLUMNNAME_THREADBLUE = "BLUE";

            COLUMNNAME_THREADCOLORFAMILYID = "COLORFAMILYID";
            COLUMNNAME_THREADCOLORFAMILYDISPLAYNAME = "COLORFAMILYDISPLAYNAME";

            COLUMNNAME_ISININVENTORY = "ISININVENTORY";
            COLUMNNAME_INVENTORYAMOUNT = "INVENTORYAMOUNT";
            COLUMNNAME_INVENTORYLOCATION = "INVENTORYLOCATION";
            COLUMNNAME_INVENTORYNOTES = "INVENTORYNOTES";

            // CurrentIDFieldName points at the thread ID field, while COLUMNNAME_ID above points
            // at the matching-thread ID.
            CurrentIDFieldName = MatchingThreads.FIELD_MATCHINGTHREADTHREADID;
            CurrentParentIDFieldName = MatchingThreads.FIELD_MATCHINGTHREADBRANDID;
            CurrentGrandparentIDFieldName = "";

            // Runs after every column name in this method has been assigned.
            InitializeColumnWidths();

            // currentID is stored only when a chart-views controller is attached; otherwise
            // CurrentID keeps its previous value, and SetData may take it from that controller.
            if (currentChartViewsDatagridController != null)
            {
                SystemUserDAO.Threads Thread = new SystemUserDAO.Threads();

                CurrentID = currentID;

                Thread = null;
            }

            MatchingThreads = null;

        }

        /// <summary>
        /// Enables and disables the menu items under the File menu
        /// </summary>
        public override void EnableMenuItems_File(bool isDirty)
        {
            // Save stays off whatever isDirty is, because matching threads are not saved.
            bool newisdirty = true;
            bool save = false;
            bool print = true;
            bool preview = false;
            bool exporttoclipboard = true;
            bool exporttofile = true;
            bool close = false;
            bool copy = true;
            bool paste = false;

            if (CurrentDataView != null)
            {
                // Exports are turned off only for an empty view; a null view leaves them on.
                if (CurrentDataView.Count == 0)
                {
                    exporttoclipboard = false;
                    exporttofile = false;
                }
            }

            if (currentModule != null)
            {
                if (currentModule.fileMenuUtility != null)
                {
                    currentModule.fileMenuUtility.EnableMenuItems(newisdirty, save, print, preview,
                                                                  exporttoclipboard, exporttofile, close, copy, paste);
                }
            }
        }

        /// <summary>
        /// Enables and disables the menu items under the Edit menu
        /// </summary>
        public override void EnableMenuItems_Edit()
        {
            // New and Open record stay on unless the view exists and has zero rows.
            bool undo = true;
            bool cut = true;
            bool copy = false;
            bool paste = false;
            bool delete = false;
            bool selectall = false;
            bool find = false;
            bool replace = false;
            bool recordsmenu = false;
            bool editrecord = false;
            bool removedups = false;
            bool newrecord = true;
            bool openrecord = true;
            bool options = false;

            if (CurrentDataView != null)
            {
                if (CurrentDataView.Count == 0)
                {
                    newrecord = false;
                    openrecord = false;
                }
            }

            if (currentModule != null)
            {
                if (currentModule.editMenuUtility != null)
                {
                    currentModule.editMenuUtility.EnableMenuItems(undo, cut, copy, paste, delete, selectall,
                                                                  find, replace, recordsmenu, editrecord,
                                                                  removedups, newrecord, openrecord, options);
                }
            }
        }

        /// <summary>
        /// Enable and disable the menu items under the Tools menu
        /// </summary>
        public override void EnableMenuItems_Tools()
        {
            // The system-table items are set first, then this chart's own Tools items.
            EnableMenuItems_Tools_SystemTables();

            bool columns = false;
            bool imports = false;
            bool calculators = true;
            bool adjustments = true;
            bool viewcolors = false;
            bool filter = false;
            bool viewtype = false;
            bool firsttoolbarsep = false;
            bool topbottombuttons = true;
            bool updownbuttons = true;
            bool refreshbutton = true;

            if (CurrentDataView != null)
            {
                // An empty view turns off the calculators, adjustments and the refresh button.
                if (CurrentDataView.Count == 0)
                {
                    calculators = false;
                    adjustments = false;
                    refreshbutton = false;
                }
            }

            if (currentModule != null)
            {
                if (currentModule.toolsMenuUtility != null)
                {
                    currentModule.toolsMenuUtility.EnableMenuItems(columns, imports, calculators, adjustments,
                                                                  viewcolors, filter, viewtype, firsttoolbarsep,
                                                                  topbottombuttons, updownbuttons, refreshbutton);
                }
            }
        }

        /// <summary>
        /// Matching threads are not saved
        /// </summary>
        public override bool Save()
        {
            // Reports success without touching any data, so a caller that saves every open chart
            // is not held up by this one.
            bool saved = true;

            return saved;
        }

        /// <summary>
        /// Returns the current dataset as a datatable
        /// </summary>
        /// <returns>DataTable</returns>
        public override DataTable SetData()
        {
            SystemUserDAO.MatchingThreads MatchingThreads = new SystemUserDAO.MatchingThreads();
            bool loaded;

            // A zero CurrentID means no thread has been chosen yet, so the ID is taken from the
            // chart-views controller when one exists; if none exists, the query runs with thread
            // ID 0.
            if (CurrentID == 0)
            {
                if (currentChartViewsDatagridController != null)
                {
                    CurrentID = currentChartViewsDatagridController.CurrentID;
                }
            }

            MatchingThreads.ThreadID = CurrentID;

            // The option selection is created once and kept, but Load is called again on every
            // SetData, so each query uses the options as they stand now.
            if (convertOptionSelection == null)
            {
                convertOptionSelection = new ConfigDAO.ConvertOptionSelection();
            }

            loaded = convertOptionSelection.Load();
            // Each filter criterion is copied directly from the options; for example,
            // ThreadBrandSpoolID goes to BrandSpoolSizeID and the inventory and favorite chart ID
            // lists go to InventoryListIDs and FavoritesListIDs.
            MatchingThreads.BrandID = convertOptionSelection.ThreadBrandID;
            MatchingThreads.BrandTypeID =  convertOptionSelection.ThreadBrandTypeID;
            MatchingThreads.BrandWeightID = convertOptionSelection.ThreadBrandWeightID;
            MatchingThreads.BrandSpoolSizeID = convertOptionSelection.ThreadBrandSpoolID;
            MatchingThreads.ColorFamilyID = convertOptionSelection.ThreadColorFamilyID;
            MatchingThreads.IncludeVariegatedThreads = convertOptionSelection.IncludeVariegatedThread;
            MatchingThreads.ColorFamilyMatch = convertOptionSelection.MatchEachThreadColorFamily;
            MatchingThreads.ShowOnlyInventory = convertOptionSelection.ShowOnlyInventory;
            MatchingThreads.SourceForMatch = convertOptionSelection.SourceForMatch;
            MatchingThreads.InventoryListIDs = convertOptionSelection.InventoryChartIDs;
            // MatchingPercentage, LimitMatches and MaxMatches are handed to the DAO as they are
            // and are not checked here.
            MatchingThreads.MatchingPercentage = convertOptionSelection.MatchingPercentage;
            MatchingThreads.LimitMatches = convertOptionSelection.LimitMatches;
            MatchingThreads.MaxMatches = convertOptionSelection.MaxMatches;
            MatchingThreads.UseMyFavoritesFirst = convertOptionSelection.UseMyFavoritesFirst;
            MatchingThreads.FavoritesListIDs = convertOptionSelection.FavoriteChartIDs;
           
            // The DAO returns a new table that replaces dataTable, and any rows loaded before are
            // discarded.
            dataTable = MatchingThreads.Load();

            // The table name is taken from the DAO after the load and replaces the name given to
            // the constructor.
            TableName = MatchingThreads.TABLE_NAME;

            MatchingThreads = null;

            return dataTable;
        }

        #endregion

    }
}
