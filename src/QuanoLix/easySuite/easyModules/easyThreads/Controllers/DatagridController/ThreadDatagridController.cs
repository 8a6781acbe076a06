using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

using System.Drawing;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;

using QuanoLix.easySuite.easyModules;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.DatagridController
{
    /// <summary>
    /// Grid controller for one brand's threads. The brand table is the parent, rows are filtered by
    /// brand, and rows marked deleted stay in the table and are hidden by the filter.
    /// </summary>
    public class ThreadDatagridController:IDatagridController
    {
        #region constants
        const string MODULENAME = "ThreadDatagridController.cs";
        #endregion

        public ThreadDatagridController(string tableName,
                                        QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar,
                                        easyModule currentmodule)
        {
            SystemUserDAO.Brands Brands = new SystemUserDAO.Brands();
            SystemUserDAO.Threads Thread = new SystemUserDAO.Threads();

            // The tableName argument is ignored, and the DAO's own table names are used instead.
            this.TableName = Thread.TABLE_NAME;
            this.ParentTableName = Brands.TABLE_NAME;
            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;

            CurrentChartType = IDatagridController.ChartTypes.Threads;
            SetChartTypeID();

            Brands = null;
            Thread = null;
        }

        #region IDatagridController implementation

        /// <summary>
        /// Loads the thread and brand datatables and returns the DataView
        /// </summary>
        /// <returns>DataView -- The DataView containing the loaded data.</returns>    
        public override DataView Load()
        {
            InitializeVariables();

            // The thread table has to be loaded before the module updates its unsaved-data state
            // and before the view is built over it.
            dataTable = GetDataTable();
            parentDataTable = GetParentDataTable();

            if (currentModule != null)
            {
                currentModule.UpdateUnsavedDataInChart(CurrentChartTypeID);
            }

            CurrentDataView = GetDataView();

            return CurrentDataView;
        }

        /// <summary>
        /// Returns the datatable
        /// </summary>
        /// <returns>DataTable -- The thread table</returns>
        public override DataTable GetDataTable()
        {
            SystemUserDAO.Threads Thread = new SystemUserDAO.Threads();

            dataTable = Thread.Load();
            // The DataTable's own name is set to match TableName so later lookups by name agree.
            dataTable.TableName = Thread.TABLE_NAME;
            TableName = Thread.TABLE_NAME;

            return dataTable;
        }

        /// <summary>
        /// Returns the datatable
        /// </summary>
        /// <returns>DataTable -- The brand table</returns>
        public override DataTable GetParentDataTable()
        {
            SystemUserDAO.Brands Brand = new SystemUserDAO.Brands();

            // The brand table supplies display names, such as the one GetBrandDisplayName reads
            // for the header.
            parentDataTable = Brand.Load(true);
            parentDataTable.TableName = Brand.TABLE_NAME;

            return parentDataTable;
        }

        /// <summary>
        /// Returns the data table as a dataview
        /// </summary>
        /// <returns>DataView -- The thread table as a DataView</returns>
        public override DataView GetDataView()
        {
            sort = "";

            // The filter shows only non-deleted threads of the current brand. Convert makes the
            // comparison work whether the column is stored as text or as a number, for example
            // "Convert(BRANDID, 'System.Int32') = 12".
            rowFilter = "Convert(" + COLUMNNAME_PARENTID + ", 'System.Int32') = " + CurrentParentID +
                        " and Convert(" + COLUMNNAME_ISDELETED + ", 'System.Boolean') = false";

            if (dataTable != null)
            {
                CurrentDataView = new DataView(dataTable, rowFilter, sort, DataViewRowState.CurrentRows);
            }

            return CurrentDataView;
        }

        /// <summary>
        /// Initializes the general variables
        /// </summary>
        public override void InitializeVariables()
        {
            InitializeCategoryInfo();

            SetProgramDirectory();

            SetCurrentEditionType();

            //set the id column names
            SystemUserDAO.Threads Thread = new SystemUserDAO.Threads();

            // The parent and brand id columns are the same field, because a thread's parent is its
            // brand.
            COLUMNNAME_PARENTID = Thread.FIELD_THREADBRANDID;
            COLUMNNAME_BRANDID= Thread.FIELD_THREADBRANDID;
            COLUMNNAME_ID = Thread.FIELD_THREADID;
            COLUMNNAME_ROWID = Thread.FIELD_THREADID;
            COLUMNNAME_THREADCOLORFAMILYID = Thread.FIELD_THREADCOLORFAMILYID;
            COLUMNNAME_NAME = Thread.FIELD_THREADNAME;
            COLUMNNAME_THREADNAME = Thread.FIELD_THREADNAME ;
            COLUMNNAME_THREADCOLOR= Thread.FIELD_THREADCOLOR ;
            COLUMNNAME_THREADRED = Thread.FIELD_RED ;
            COLUMNNAME_THREADGREEN = Thread.FIELD_GREEN ;
            COLUMNNAME_THREADBLUE= Thread.FIELD_BLUE;
            COLUMNNAME_THREADSWATCH= Thread.FIELD_THREADSWATCH;
            COLUMNNAME_THREADISVARIEGATED = Thread.FIELD_THREADISVARIEGATED;
       
            // The is-deleted column must be set here, because GetDataView and ApplyFilter both
            // build filter text from it.
            COLUMNNAME_ISDELETED = Thread.FIELD_THREADISDELETED;


            CurrentIDFieldName = Thread.FIELD_THREADID;
            CurrentParentIDFieldName = Thread.FIELD_THREADBRANDID; 
            CurrentGrandparentIDFieldName = "";

            InitializeColumnWidths();

            Thread = null;
        }

        /// <summary>
        /// Adds a row to a datatable. Used when the user has clicked on the AddRow button on the option panel.
        /// </summary>
        /// <param name="brandid">Int32 -- the id of the new thread's brand</param>
        /// <param name="name">String -- The new thread's name</param>
        /// <param name="color">String -- The new thread's color hex value</param>
        /// <param name="colorfamilyid">Int32 -- The new thread's color family id</param>
        /// <param name="red">Int32 -- Value of red in the RGB</param>
        /// <param name="green">Int32 -- Value of green in the RGB</param>
        /// <param name="blue">Int32 -- Value of blue in the RGB</param>
        /// <param name="swatch">String -- Filename of the new thread's swatch.</param>
        /// <param name="isvariegated">Boolean -- Whether the new thread is variegated</param>
        public override void AddRow(int brandid,
                                    string name,
                                    string color,
                                    int colorfamilyid,
                                    int red, int green, int blue,
                                    string swatch,
                                    bool isvariegated)
        {
            // The view briefly allows new rows while the DAO adds one, and is switched back
            // straight after so the user cannot add rows directly in the grid.
            if (CurrentDataView != null)
            {
                CurrentDataView.AllowNew = true;
            }

            SystemUserDAO.Threads Threads = new SystemUserDAO.Threads();

            bool added = Threads.Add(dataTable, brandid, colorfamilyid, name, color, red, green, blue, isvariegated, swatch);

            if (CurrentDataView != null)
            {
                CurrentDataView.AllowNew = false;
            }
            // The grid is marked dirty even if the DAO reported that nothing was added.
            IsDirty = true;
            EnableMenuItems();

            if (currentModule != null)
            {
                // Other open charts are refreshed so they can show the new thread.
                currentModule.UpdateOpenCharts();
                currentModule.EnableOptionsPanelButtons();
            }

            Threads = null;
        }

        /// <summary>
        /// Updates a row in a datatable. Used when the user is working with the datagrid.
        /// </summary>
        /// <param name="threadid">Int32 -- ID of the thread to update</param>
        /// <param name="name">String -- Name of the thread</param>
        public override void UpdateRow(int threadid,
                                        int brandid, 
                                        string name, 
                                        string color,
                                        int colorfamilyid, 
                                        int red, int green, int blue,
                                        string swatch,
                                        bool isvariegated)
        {
            SystemUserDAO.Threads Threads = new SystemUserDAO.Threads();

            bool changed = Threads.Change(dataTable, threadid, brandid, colorfamilyid, name, color, red, green, blue, isvariegated, swatch);

            IsDirty = true;
            EnableMenuItems();

            Threads = null;
        }

        public override void DeleteRow(int brandid, int threadid, bool isInInventory)
        {
            SystemUserDAO.Threads Thread = new SystemUserDAO.Threads();
            SystemUserDAO.InventoryThreads InventoryThreads = new SystemUserDAO.InventoryThreads();
            // The thread row is removed from the table first. Inventory references are then
            // cleared in the open charts, one call for each inventory row that holds this thread.
            bool found = Thread.Remove(dataTable, threadid);
            int _inventorythreadid = 0;
            int _inventoryid = 0;
            DataRow[] _inventorythreadrows;
            DataRow _datarow;

            //delete all corresponding threads in the inventory
            if (isInInventory)
            {
                _inventorythreadrows = InventoryThreads.FindByThread(threadid, false);

                foreach (DataRow _datarow_loopVariable in _inventorythreadrows) {
                    _datarow = _datarow_loopVariable;

                    _inventorythreadid = Convert.ToInt32(_datarow[InventoryThreads.FIELD_INVENTORYTHREADID].ToString());
                    _inventoryid = Convert.ToInt32(_datarow[InventoryThreads.FIELD_INVENTORYTHREADINVENTORYID].ToString());

                    if (currentModule != null)
                    {
                        // Each call replaces found, so only the last chart deletion's result
                        // remains.
                        found = currentModule.DeleteThreadInOpenCharts(brandid, threadid, isInInventory, _inventorythreadid,_inventoryid);
                    }

                    _inventorythreadid = 0;
                    _inventoryid = 0;
                }
            }

            IsDirty = true;
            // The filter is re-applied with the current brand and the current show-deleted
            // setting, so removed rows drop out of view.
            ApplyFilter(CurrentParentID, CurrentShowDeleted);
            EnableMenuItems();

            if (currentModule != null)
            {
                currentModule.EnableOptionsPanelButtons();
            }
            Thread = null;
            InventoryThreads = null;
        }

        /// <summary>
        /// Sets the header's info
        /// </summary>
        public override void SetHeaderInfo()
        {
            string vBlanks = "";
            string vUnderscores = "_";

            char vcharacter = System.Convert.ToChar(vUnderscores);
            int vpageheadernameindex = 0;
            int vpageheaderfontnameindex = 1;
            int vpageheaderfontsizeindex = 2;
            int vpageheaderfontstyleindex = 3;
            string vfontname = GetDefaultFontName();
            decimal vfontsize = GetDefaultFontSize();

            // There are six header rows, each holding four fields: text, font name, font size and
            // font style. All start blank in the default font.
            pageHeaderRowsCount = 6;
            pageHeaderRows = new string[pageHeaderRowsCount, 4];

            for (int i = 0; i < pageHeaderRowsCount; i++)
            {
                pageHeaderRows[i, vpageheadernameindex] = vBlanks;
                pageHeaderRows[i, vpageheaderfontnameindex] = vfontname;
                pageHeaderRows[i, vpageheaderfontsizeindex] = System.Convert.ToString(vfontsize);
                pageHeaderRows[i, vpageheaderfontstyleindex] = System.Convert.ToString(System.Drawing.FontStyle.Regular);
            }

            int rowIndex = 0;
            // The title sizes are the default size times the large and medium-large multipliers.
            // For example, 10 × 1.5 gives "15.0".
            string largefontsize = System.Convert.ToString((vfontsize) * new decimal(largeMultiplier));
            string mediumlargefontsize = System.Convert.ToString((vfontsize) * new decimal(mediumLargeMultiplier));
            
            pageHeaderRows[rowIndex, vpageheadernameindex] = vBlanks;
            rowIndex = rowIndex + 1;


            //try to build the title from pieces
            pageHeaderRows[rowIndex, vpageheadernameindex] = "Threads";
            pageHeaderRows[rowIndex, vpageheaderfontsizeindex] = largefontsize;
            pageHeaderRows[rowIndex, vpageheaderfontstyleindex] = System.Convert.ToString(System.Drawing.FontStyle.Bold);
            rowIndex = rowIndex + 1;

            // A rule line made of 150 underscores. PadRight pads the single underscore up to that
            // length.
            pageHeaderRows[rowIndex, vpageheadernameindex] = vUnderscores.PadRight(150, vcharacter);
            rowIndex = rowIndex + 1;

            pageHeaderRows[rowIndex, vpageheadernameindex] = "Brand:  " + CurrentParentDisplayName;
            pageHeaderRows[rowIndex, vpageheaderfontsizeindex] = mediumlargefontsize;
            pageHeaderRows[rowIndex, vpageheaderfontstyleindex] = System.Convert.ToString(System.Drawing.FontStyle.Bold);
            rowIndex = rowIndex + 1;

            pageHeaderRows[rowIndex, vpageheadernameindex] = vUnderscores.PadRight(150, vcharacter);
            rowIndex = rowIndex + 1;

            pageHeaderRows[rowIndex, vpageheadernameindex] = vBlanks;
            rowIndex = rowIndex + 1;
        }

        /// <summary>
        /// Applies only the filter
        /// </summary>
        /// <param name="id">Int32 -- ID of the brand whose threads will be displayed.</param>
        /// <param name="showDeleted">Boolean -- Whether the system should show deleted records or not.</param>
        public override void ApplyFilter(int id, bool showDeleted)
        {
            SystemUserDAO.Threads Threads = new SystemUserDAO.Threads();

            //from base class
            CurrentParentID = id;

            // If the brand column is missing, rowFilter keeps its previous value.
            if (CurrentDataView.Table.Columns.Contains(Threads.FIELD_THREADBRANDID))
            {
                rowFilter = "Convert(" + Threads.FIELD_THREADBRANDID + ", 'System.Int32') = " + id;
            }

            CurrentParentDisplayName = GetBrandDisplayName(id);
           
            //this section is for showDeleted
            
            CurrentShowDeleted = showDeleted;

            DataGridColumnStyle dataGridTextBoxColumn;

            //row filter 
            if (showDeleted)
            {
                // With deleted rows shown, only the brand filter is kept, and the deleted column
                // is made visible with a header.
                rowFilter = rowFilter ?? "";

                dataGridTextBoxColumn = GetColumnStyle(COLUMNNAME_ISDELETED);

                if (dataGridTextBoxColumn != null)
                {
                        dataGridTextBoxColumn.HeaderText = "Deleted?";
                        dataGridTextBoxColumn.Width = 75;
                }
            }

            //normal operations
            else
            {
                if (CurrentDataView.Table.Columns.Contains(Threads.FIELD_THREADISDELETED))
                {
                    // In normal mode, deleted rows are hidden and the deleted column is collapsed
                    // to zero width.
                    rowFilter = rowFilter + " and Convert(" + Threads.FIELD_THREADISDELETED + ", 'System.Boolean') = false";
                }

                dataGridTextBoxColumn = GetColumnStyle(COLUMNNAME_ISDELETED);

                if (dataGridTextBoxColumn != null)
                {
                    dataGridTextBoxColumn.HeaderText = "";
                    dataGridTextBoxColumn.Width = 0;
                }
            }
            
            if (CurrentDataView != null)
            {
                CurrentDataView.RowFilter = rowFilter;
            }

            Threads = null;
        }

        /// <summary>
        /// Enables and disables the menu items under the File menu
        /// </summary>
        public override void EnableMenuItems_File(bool isDirty)
        {
            bool newisdirty = true;
            // Save is enabled only when there are unsaved changes.
            bool save = isDirty;
            bool print = true;
            bool preview = false;
            bool exporttoclipboard = true;
            bool exporttofile = true;
            bool close = false;
            bool copy = true;
            bool paste = false;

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
        /// Enable and disable the menu items under the Tools menu
        /// </summary>
        public override void EnableMenuItems_Tools()
        {
            EnableMenuItems_Tools_SystemTables();

            bool columns = false;
            bool imports = true;
            bool calculators = true;
            bool adjustments = false;
            bool viewcolors = false;
            bool filter = true;
            bool viewtype = false;
            bool firsttoolbarsep = false;
            bool topbottombuttons = true;
            bool updownbuttons = true;
            bool refreshbutton = true;

            if (CurrentDataView != null)
            {
                if (CurrentDataView.Count == 0)
                {
                    // With no rows in the current brand, imports, calculators, filter and refresh
                    // are disabled.
                    imports = false;
                    calculators = false;
                    filter = false;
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
        /// Saves the current datatable
        /// </summary>
        public override bool Save()
        {
            bool saved = false;

            SystemUserDAO.Threads Thread = new SystemUserDAO.Threads();

            // Changes are accepted only when the DAO save succeeds, so after a failure the table
            // still marks those rows as changed.
            saved = Thread.Save(dataTable);

            if (saved && dataTable != null)
            {
                dataTable.AcceptChanges();
            }
            
            if (saved)
            {
                // Column layout is saved only after the data has been saved.
                saved = SaveColumnData();
            } 

            Thread = null;

            return saved;
        }
     
        // Gets the name(s) of the thread(s) to delete as displayed in the message window
        public override string GetDeleteMessage()
        {
            SystemUserDAO.Threads Thread = new SystemUserDAO.Threads();
            string _and = " and ";
            string _thethread = " the ";
            string _thethreadname = " Thread";
            int _countofchecked;
            int _lastrowindex;
            int _arrayindex;
            int _rowindex;
            string _message;

            //get the count of the number of currently checked records
            if (CurrentSelectedRowIndexes != null)
            {
                _countofchecked = CurrentSelectedRowIndexes.Length;

                // For three or more selections the message gives a count instead of names. For
                // example: "Are you sure you want to delete these 3 Threads?"
                if (_countofchecked > 2)
                {
                    _thethread = " these " + _countofchecked;
                    _thethreadname = " Threads";
                }
                else
                {
                    //it is easier to do the loop backwards so the last
                    //name gets added on the end without an 'and' clause
                    _lastrowindex = 0;

                    //get the last selected row index
                    if (CurrentSelectedRowIndexes.Length > 0)
                    {
                        _lastrowindex = CurrentSelectedRowIndexes[CurrentSelectedRowIndexes.Length - 1];
                    }

                    _arrayindex = _countofchecked - 1;

                    // Names are added from the last selection to the first. "and" goes before each
                    // name whose index differs from the last selected index, so one thread reads "
                    // the Red" and two read " the and Blue and Red".
                    for (; _arrayindex >= 0; _arrayindex--)
                    {
                        //set the next row index to check
                        _rowindex = System.Convert.ToInt32(CurrentSelectedRowIndexes[_arrayindex]);

                        if (_rowindex != _lastrowindex)
                        {
                            _thethread = _thethread + _and;
                            _thethreadname = " Threads";
                        }

                        if (CurrentDataView != null)
                        {
                            _thethread = _thethread + CurrentDataView[_rowindex][Thread.FIELD_THREADNAME].ToString();
                        }
                    }
                }
            }
         
            _message = "Are you sure you want to delete" + _thethread + _thethreadname + "?";

            //replace double-spaces with single spaces
            _message = _message.Replace("  ", " ");

            Thread = null;

            return _message;
        }

        #endregion
    }
}
