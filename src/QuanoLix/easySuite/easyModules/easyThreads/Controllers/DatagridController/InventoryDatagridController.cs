/*
 * Drives the datagrid that lists the threads of one inventory. It loads the inventory-thread rows
 * and the inventory rows through their data-access classes, then builds a filtered, sorted
 * DataView over the thread rows. It also keeps the menus, the print header and the delete prompt
 * in step with that view. Load must run first, since it fills the column-name fields, both tables
 * and the view that the other methods use. CurrentGrandparentID holds the inventory being shown;
 * ApplyFilter changes it, and AddRow, UpdateRow and the print header all look rows up by it. Edits
 * go into the in-memory DataTable and set IsDirty; storage is written only when Save runs.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.DatagridController
{
    /// <summary>
    /// Binds the base datagrid controller to inventory threads, with the inventory as grandparent,
    /// the brand as parent and the thread as the row key.
    /// </summary>
    public class InventoryDatagridController : IDatagridController
    {
        #region Variables

        private const string MODULENAME = "InventoryDatagridController.cs";

        #endregion

        #region Property Set and Get

        #endregion Property Set and Get

        #region Constructor

        /// <summary>
        /// The tableName argument only lasts until Load, because GetDataTable replaces TableName
        /// with the table name the data-access class reports.
        /// </summary>
        public InventoryDatagridController(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            this.TableName = tableName;
            this.suiteStatusBar = suitestatusbar;
            this.currentModule = currentmodule;

            CurrentChartType = IDatagridController.ChartTypes.Inventory;

            SetChartTypeID();
        }

        #endregion Constructor

        #region Initialize

        /// <summary>
        /// Order matters here. InitializeVariables sets the column names that the filter and sort
        /// use, and GetDataView reads the first inventory row for its sort and filter, so both
        /// tables must be loaded before the view is built. The module is told there are zero
        /// unsaved threads for this chart type once the fresh data is in.
        /// </summary>
        public override DataView Load()
        {
            InitializeVariables();

            // Get the data set
            //
            dataTable = GetDataTable();

            parentDataTable = GetParentDataTable();

            if (this.currentModule != null)
                this.currentModule.UpdateUnsavedThreads(CurrentChartTypeID, 0);

            // Create a data view for the datagrid
            //
            CurrentDataView = GetDataView();

            return CurrentDataView;
        }

        #endregion Initialize
      
        #region Get Data Sources

        public override DataTable GetDataTable()
        {
            // Each call reloads the thread rows and replaces the DataTable reference held before;
            // the table and the controller both take the data-access class's table name.
            InventoryThreads inventoryThreads = new InventoryThreads();

            // If the DataTable does not exist try loading it.
            //
            this.dataTable = inventoryThreads.Load();
           
            this.dataTable.TableName = inventoryThreads.TABLE_NAME;
            this.TableName = inventoryThreads.TABLE_NAME;

            return dataTable;
        }

        public override DataTable GetParentDataTable()
        {
            Inventories inventories = new Inventories();

            // If the DataTable does not exist try loading it.
            //
            this.parentDataTable = inventories.Load();

            this.parentDataTable.TableName = inventories.TABLE_NAME;

            // Only the first inventory row is read. Its embedded image text goes into
            // currentEmbeddedImage, which stays as it was when the table is empty.
            if (this.parentDataTable.Rows.Count > 0)
                currentEmbeddedImage = this.parentDataTable.Rows[0][inventories.FIELD_INVENTORYEMBEDDEDIMAGE].ToString();

            return this.parentDataTable;
        }

        #endregion Get Data Sources
        /// <summary>
        /// Builds the sort and the filter from the first inventory row. For example, a first row
        /// with inventory id 7 and an empty stored sort gives the sort "&lt;row number field&gt;
        /// ASC" and a filter matching inventory id 7 with the deleted flag false. When dataTable is
        /// null nothing is built and the view held from before is returned.
        /// </summary>
        public override DataView GetDataView()
        {
            Inventories inventories = new Inventories();
            InventoryThreads inventoryThreads = new InventoryThreads();

            this.sort = "";

            // SORT can be ordered by RowNumber, User Chosen Sort, Thread Name, Thread ID, Color Family, BrandID
            if (this.dataTable != null)
            {
                if (this.parentDataTable.Rows.Count > 0)
                {
                    this.sort = this.parentDataTable.Rows[0][inventories.FIELD_INVENTORYSORT].ToString();
                }
            }

            // An empty stored sort, or no inventory row at all, falls back to ascending row
            // number.
            if (this.sort == "")
                this.sort = inventoryThreads.FIELD_INVENTORYTHREADROWNUMBER + " ASC";

            // With no inventory row the current inventory id is used for the filter, as the sort
            // step above also tolerates none. Converting both
            // columns keeps the comparison working whatever type the stored values have.
            if (this.dataTable != null)
            {
                // Get the rules to filter the datatable by. This removes rows marked isdeleted = true.
                //
                this.rowFilter = "Convert(" + inventoryThreads.FIELD_INVENTORYTHREADINVENTORYID + ", 'System.Int32') = " + (parentDataTable.Rows.Count > 0 ? Convert.ToInt32(parentDataTable.Rows[0][inventories.FIELD_INVENTORYID].ToString()) : CurrentGrandparentID) + " and Convert(" + inventoryThreads.FIELD_INVENTORYTHREADISDELETED + ", 'System.Boolean') = false";
            }

            // Add a new DataView to the data grid
            //
            if (this.dataTable != null)
            {
                // CurrentRows keeps added and modified rows and leaves out rows in the Deleted
                // state, on top of the deleted-flag filter.
                this.CurrentDataView = new DataView(dataTable, rowFilter, sort, DataViewRowState.CurrentRows);
            }

            return CurrentDataView;
        }

        /// <summary>
        /// Maps the base class's generic column-name fields to inventory-thread columns; the
        /// display columns use fixed literal names rather than data-access constants.
        /// </summary>
        public override void InitializeVariables()
        {
            SetProgramDirectory();
            SetCurrentEditionType();

            InventoryThreads inventoryThreads = new InventoryThreads();

            COLUMNNAME_ROWID = inventoryThreads.FIELD_INVENTORYTHREADID;
            COLUMNNAME_ROWNUMBER = inventoryThreads.FIELD_INVENTORYTHREADROWNUMBER;

            COLUMNNAME_PARENTID = inventoryThreads.FIELD_INVENTORYTHREADINVENTORYID;
            COLUMNNAME_THREADID = inventoryThreads.FIELD_INVENTORYTHREADTHREADID;
            // Both the thread-type and the brand column names point at the brand field.
            COLUMNNAME_THREADTYPEID = inventoryThreads.FIELD_INVENTORYTHREADBRANDID;
            COLUMNNAME_BRANDID = inventoryThreads.FIELD_INVENTORYTHREADBRANDID;

            COLUMNNAME_THREADBRANDDISPLAYNAME = "BRANDDISPLAYNAME";
            COLUMNNAME_THREADSWATCH = "THREADSWATCH";
            COLUMNNAME_THREADCOLOR = "THREADCOLOR";
            COLUMNNAME_THREADNAME = "THREADNAME";
            COLUMNNAME_THREADCOLORFAMILYID = "COLORFAMILYID";
            COLUMNNAME_THREADCOLORFAMILYDISPLAYNAME = "COLORFAMILYDISPLAYNAME";
            COLUMNNAME_INVENTORYAMOUNT = "INVENTORYTHREADAMOUNT";
            COLUMNNAME_INVENTORYLOCATION = "INVENTORYTHREADLOCATION";
            COLUMNNAME_INVENTORYNOTES = "INVENTORYTHREADNOTES";
            COLUMNNAME_ISDELETED = inventoryThreads.FIELD_INVENTORYTHREADISDELETED;

            // The ID hierarchy is thread, then brand as parent, then inventory as grandparent, so
            // CurrentGrandparentID is matched against the inventory column.
            CurrentIDFieldName = inventoryThreads.FIELD_INVENTORYTHREADTHREADID;
            CurrentParentIDFieldName = inventoryThreads.FIELD_INVENTORYTHREADBRANDID;
            CurrentGrandparentIDFieldName = inventoryThreads.FIELD_INVENTORYTHREADINVENTORYID;

            // Called last, after every column name above is assigned.
            InitializeColumnWidths();

            inventoryThreads = null;
        }

        /// <summary>
        /// Looks up the thread's brand with GetBrandID before delegating.
        /// </summary>
        public override void AddRow(int threadid)
        {
            int brandid = GetBrandID(threadid);

            AddRow(brandid, threadid);
        }

        /// <summary>
        /// A newly added thread starts with amount "1" and empty location and notes.
        /// </summary>
        public override void AddRow(int brandid, int threadid)
        {
            string amount = "1";
            string location = IDatagridController.EMPTYSTRING;;
            string notes = IDatagridController.EMPTYSTRING;;
            
            AddRow(brandid, threadid, amount, location, notes);
        }

        /// <summary>
        /// Nothing happens, not even IsDirty, when AddRowPermitted refuses under the row limit. A
        /// thread already in the current inventory and not flagged deleted is merged through
        /// UpdateRow instead of added, so this path never creates a second live row for the same
        /// thread in one inventory.
        /// </summary>
        public override void AddRow(int brandid, int threadid, string amount, string location, string notes)
        {
            InventoryThreads inventoryThreads = new InventoryThreads();

            int rowlimit = SetRowLimit();
            bool saved = false;

            if (AddRowPermitted(rowlimit))
            {
                DataRow drFind;

                if (Exists(CurrentGrandparentID, threadid))
                {
                    drFind = Find(CurrentGrandparentID, threadid);

                    if (drFind != null)
                    {
                        // For an existing thread the stored amount is kept, and the new location
                        // and notes are appended to the stored text, separated by a space. For
                        // example, stored location "Box A" plus a new "Shelf 2" gives "Box A Shelf
                        // 2".
                        amount = drFind[inventoryThreads.FIELD_INVENTORYTHREADAMOUNT].ToString();
                        location = AppendText(drFind[inventoryThreads.FIELD_INVENTORYTHREADLOCATION].ToString(), location);
                        notes = AppendText(drFind[inventoryThreads.FIELD_INVENTORYTHREADNOTES].ToString(), notes);
                    }

                    UpdateRow(brandid, threadid, amount, location, notes);
                }
                else
                {
                    string strRowNumber = SetInternalRowNumbers();

                    // AllowNew is opened only around the Add call and closed straight after, so
                    // the view does not accept new rows from the grid on its own.
                    if (CurrentDataView != null)
                        CurrentDataView.AllowNew = true;

                    saved = inventoryThreads.Add(this.dataTable, CurrentGrandparentID, brandid, threadid, amount, location, notes);

                    if (CurrentDataView != null)
                        CurrentDataView.AllowNew = false;
                }

                // IsDirty and the menu state are updated for both the merge branch and the insert
                // branch.
                this.IsDirty = true;

                EnableMenuItems();
            }

            inventoryThreads = null;
        }

        /// <summary>
        /// Joins with a single space only when both parts have text; if either is null or empty the
        /// other comes back alone. For example, "" and "Shelf 2" give "Shelf 2", and two nulls give
        /// an empty string.
        /// </summary>
        private static string AppendText(string stored, string added)
        {
            if (String.IsNullOrEmpty(stored) || String.IsNullOrEmpty(added))
                return stored + added;

            return stored + " " + added;
        }

        /// <summary>
        /// Writes 1, 2, 3, and so on into the row-ID column in the table's own row order, covering
        /// every row including those the filter hides. The column is unlocked for the writes and
        /// locked read-only again afterwards.
        /// </summary>
        public override void SetRowIDs()
        {
            int index;
            DataRow row;

            if (this.dataTable != null)
            {
                this.dataTable.Columns[COLUMNNAME_ROWID].ReadOnly = false;

                for (index = 0; index < this.dataTable.Rows.Count; index++)
                {
                    row = this.dataTable.Rows[index];
                    row[COLUMNNAME_ROWID] = index + 1;
                }

                this.dataTable.Columns[COLUMNNAME_ROWID].ReadOnly = true;
            }
        }

        /// <summary>
        /// Renumbers in view order, so the numbers follow the current sort and cover only the rows
        /// the filter shows. For example, visible numbers 1, 3, 4 become 1, 2, 3.
        /// </summary>
        public override void ResetRowIDs()
        {
            int rownumber, index;
            DataRow row;

            if (CurrentDataView != null)
            {
                CurrentDataView.Table.Columns[COLUMNNAME_ROWNUMBER].ReadOnly = false;
                
                rownumber = 1;

                for (index = 0; index < CurrentDataView.Count; index++)
                {
                    row = CurrentDataView[index].Row;
        
                    if (row.RowState != DataRowState.Deleted)
                    {
                        // Change all the column numbers, starting from 1, that are not marked as deleted
                        //
                        if (Convert.ToInt32(row[COLUMNNAME_ROWNUMBER]) != rownumber)
                            row[COLUMNNAME_ROWNUMBER] = rownumber;
                        
                        rownumber++;
                    }
                }

				CurrentDataView.Table.Columns[COLUMNNAME_ROWNUMBER].ReadOnly = true;

            } // End if
        }

        /// <summary>
        /// Does nothing when no live row matches the current inventory and thread. The row's own
        /// ID, row number and inventory ID are passed back unchanged; only brand, thread, amount,
        /// location and notes take the new values.
        /// </summary>
        public override void UpdateRow(int brandid, int threadid, string amount, string location, string notes)
        {
            InventoryThreads inventoryThreads = new InventoryThreads();
            DataRow drFind;

            drFind = Find(CurrentGrandparentID, threadid);                
                
            if (drFind != null)
            {
                inventoryThreads.Change(dataTable, Convert.ToInt32(drFind[inventoryThreads.FIELD_INVENTORYTHREADID].ToString()), Convert.ToInt32(drFind[inventoryThreads.FIELD_INVENTORYTHREADROWNUMBER].ToString()), Convert.ToInt32(drFind[inventoryThreads.FIELD_INVENTORYTHREADINVENTORYID].ToString()), brandid, threadid, amount, location, notes);
            }

            inventoryThreads = null;
        }

        /// <summary>
        /// IsDirty is set whatever Remove returns, and the options panel buttons are refreshed as
        /// well as the menus.
        /// </summary>
        public override void DeleteRow(int id)
        {
            InventoryThreads inventoryThreads = new InventoryThreads();
            inventoryThreads.Remove(dataTable, id);
            this.IsDirty = true;

            EnableMenuItems();

            if (currentModule != null)
                currentModule.EnableOptionsPanelButtons();

            inventoryThreads = null;
        }

        #region Find, Exists

        /// <summary>
        /// If the table has not been loaded yet it is loaded here as a side effect. Returns false
        /// on a null result or on no match not flagged deleted.
        /// </summary>
        public bool Exists(int inventoryListID, int threadID)
        {
            bool found = false;
            InventoryThreads inventoryThreads = new InventoryThreads();
            DataRow[] drFind;

            if (this.dataTable == null)
                this.dataTable = inventoryThreads.Load();

            if (this.dataTable != null)
            {
                drFind = inventoryThreads.FindByInventory(dataTable, inventoryListID, threadID);

                if (drFind != null)
                {
                    // A row flagged deleted is out of the list, so a thread deleted from it is
                    // added anew.
                    foreach (DataRow row in drFind)
                    {
                        if (!ConvertStringToBoolean(row[inventoryThreads.FIELD_INVENTORYTHREADISDELETED].ToString()))
                            found = true;
                    }
                }
            }

            inventoryThreads = null;

            return found;
        }

        /// <summary>
        /// Returns the first matching row not flagged deleted, or null if there is none; when there
        /// are duplicates only the first is seen.
        /// </summary>
        public DataRow Find(int inventoryListID, int threadID)
        {
            DataRow drFind = null;
            InventoryThreads inventoryThreads = new InventoryThreads();
            DataRow[] drFindArray;

            if (this.dataTable == null)
                this.dataTable = inventoryThreads.Load();

            if (this.dataTable != null)
            {
                drFindArray = inventoryThreads.FindByInventory(dataTable, inventoryListID, threadID);

                if (drFindArray != null)
                {
                    foreach (DataRow row in drFindArray)
                    {
                        if (drFind == null && !ConvertStringToBoolean(row[inventoryThreads.FIELD_INVENTORYTHREADISDELETED].ToString()))
                            drFind = row;
                    }
                }
            }

            inventoryThreads = null;

            return drFind;
        }
        #endregion Find, Exists

        /// <summary>
        /// Fills an 11-by-4 table of print header rows, each holding text, font name, font size and
        /// font style as strings. Six rows carry content: a blank row, the inventory name in large
        /// bold, a 100-character rule, the notes and the last-updated value in medium size, and a
        /// 150-character rule. Rows 6 to 10 stay blank with the default font.
        /// </summary>
        public override void SetHeaderInfo()
        {
            string uselessColumn = IDatagridController.EMPTYSTRING;
            string tab = "\t";
            string strLine = "_";
            char lineCharacter = Convert.ToChar(strLine);
            int columnHeaderText = 0;
            int columnFontName = 1;
            int columnFontSize = 2;
            int columnFontStyle = 3;

            string fontname = GetDefaultFontName();
            decimal fontsize = GetDefaultFontSize();
            
            this.pageHeaderRowsCount = 11;

            this.pageHeaderRows = new string[pageHeaderRowsCount, 4];
            
            for (int rowIndex = 0; rowIndex < pageHeaderRowsCount; rowIndex++)
            {
                this.pageHeaderRows[rowIndex, columnHeaderText] = uselessColumn;
                this.pageHeaderRows[rowIndex, columnFontName] = fontname;
                this.pageHeaderRows[rowIndex, columnFontSize] = Convert.ToString(fontsize);
                this.pageHeaderRows[rowIndex, columnFontStyle] = Convert.ToString(FontStyle.Regular);
            }

            // Title
            //
            int rowIndexOne = 0;
            // Sizes are scaled by the base-class multipliers and stored as strings; for example,
            // size 8 with a multiplier of 2 is stored as 16.
            string fontsizeOne = Convert.ToString(fontsize * (decimal)largeMultiplier);
            string fontsizeTwo = Convert.ToString(fontsize * (decimal)mediumMultiplier);

            Inventories inventories = new Inventories();
            // The inventory is found by CurrentGrandparentID, not taken from the loaded parent
            // table. When none is found, the name, notes and date rows keep empty text but still
            // get their size and style.
            DataRow drInventory = inventories.Find(CurrentGrandparentID);

            this.pageHeaderRows[rowIndexOne, columnHeaderText] = uselessColumn;
            rowIndexOne++;

            if (drInventory != null)
                this.pageHeaderRows[rowIndexOne, columnHeaderText] = drInventory[inventories.FIELD_INVENTORYNAME].ToString();
            
            this.pageHeaderRows[rowIndexOne, columnFontSize] = fontsizeOne;
            this.pageHeaderRows[rowIndexOne, columnFontStyle] = Convert.ToString(FontStyle.Bold);
            rowIndexOne++;

            // Padding the single underscore to length 100 gives a rule of 100 underscores.
            this.pageHeaderRows[rowIndexOne, columnHeaderText] = strLine.PadRight(100, lineCharacter);
            rowIndexOne++;

            this.pageHeaderRows[rowIndexOne, columnHeaderText] = uselessColumn;
            if (drInventory != null)
                this.pageHeaderRows[rowIndexOne, columnHeaderText] = "Notes:" + tab + drInventory[inventories.FIELD_INVENTORYNOTES].ToString();
            this.pageHeaderRows[rowIndexOne, columnFontSize] = fontsizeTwo;
            rowIndexOne++;

            if (drInventory != null)
                this.pageHeaderRows[rowIndexOne, columnHeaderText] = "Last Updated:" + tab + drInventory[inventories.FIELD_INVENTORYLASTUPDATED].ToString();
            this.pageHeaderRows[rowIndexOne, columnFontSize] = fontsizeTwo;
            rowIndexOne++;

            this.pageHeaderRows[rowIndexOne, columnHeaderText] = strLine.PadRight(150, lineCharacter);
            rowIndexOne++;

	        inventories = null;
        }

        /// <summary>
        /// Switches the grid to another inventory. CurrentGrandparentID changes first, so later
        /// adds, lookups and the print header use the new id. If the view's table lacks either
        /// column, the previous filter text is reapplied unchanged.
        /// </summary>
        public override void ApplyFilter(int id)
        {
            InventoryThreads inventoryThreads = new InventoryThreads();

			CurrentGrandparentID = id;

            // Update the filter
            //
			if (CurrentDataView.Table.Columns.Contains(inventoryThreads.FIELD_INVENTORYTHREADINVENTORYID) && CurrentDataView.Table.Columns.Contains(inventoryThreads.FIELD_INVENTORYTHREADISDELETED))
				this.rowFilter = "Convert(" + inventoryThreads.FIELD_INVENTORYTHREADINVENTORYID + ", 'System.Int32') = " + id + 
					" and Convert(" + inventoryThreads.FIELD_INVENTORYTHREADISDELETED + ", 'System.Boolean') = false";

            if (CurrentDataView != null)
                CurrentDataView.RowFilter = rowFilter;

            SetStatusBar();

            inventoryThreads = null;
        }

        /// <summary>
        /// Uses fixed flags for the File menu: Delete is always off and Save follows isDirty.
        /// Nothing is sent when the module or its file menu helper is missing.
        /// </summary>
        public override void EnableMenuItems_File(bool isDirty)
        {
            bool addEnabled = true;
            bool saveEnabled = isDirty;
            bool saveAsEnabled = true;
            bool deleteEnabled = false;
            bool printEnabled = true;
            bool backupEnabled = true;
            bool backupAllEnabled = true;
            bool uploadEnabled = true;
            bool downloadEnabled = true;

            if ( currentModule != null )
            {
                if ( currentModule.fileMenuUtility != null )
                    currentModule.fileMenuUtility.EnableMenuItems(addEnabled, saveEnabled, saveAsEnabled, deleteEnabled, printEnabled, backupEnabled, backupAllEnabled, uploadEnabled, downloadEnabled);
            }
        }

        /// <summary>
        /// Undo, redo and edit-workbench are always off. With an empty view, the remove-all,
        /// preferences, clear-undo, copy-table, copy-selected and go-to-column items are turned off
        /// as well, while copy-all and go-to-row stay on. A null view is treated like a non-empty
        /// one.
        /// </summary>
        public override void EnableMenuItems_Tools()
        {
            EnableMenuItems_Tools_SystemTables();

            bool editWorkbenchEnabled = false;

            bool removeAllEnabled = true;

            bool systemPreferencesEnabled = true;

            bool undoEnabled = false;
            bool redoEnabled = false;
            bool clearUndoRedoEnabled = true;

            bool copyTableEnabled = true; // This is for copying a datagrid table in the view (not the DataTable)
            bool copySelectedEnabled = true;
            bool copyAllEnabled = true;

			bool gotorowEnabled = true;
			bool gotocolumnEnabled = true;

            if (this.CurrentDataView != null)
            {
                if (this.CurrentDataView.Count == 0)
                {
                    removeAllEnabled = false;
                    systemPreferencesEnabled = false;
                    clearUndoRedoEnabled = false;
                    copyTableEnabled = false;
                    copySelectedEnabled = false;
					gotocolumnEnabled = false;
                }
            }

            if (currentModule != null)
            {
                if ( currentModule.toolsMenuUtility != null )
                    currentModule.toolsMenuUtility.EnableMenuItems(editWorkbenchEnabled, removeAllEnabled, systemPreferencesEnabled, undoEnabled, redoEnabled, clearUndoRedoEnabled, copyTableEnabled, copySelectedEnabled, copyAllEnabled, gotorowEnabled, gotocolumnEnabled);
            }
        }

        /// <summary>
        /// Saves the thread rows first; column data is saved only if that succeeds, and false from
        /// either step is returned.
        /// </summary>
        public override bool Save()
        {
            bool success = false;
            InventoryThreads inventoryThreads = new InventoryThreads();

            success = inventoryThreads.Save(this.dataTable);

            if (success == true)
                success = SaveColumnData();

            inventoryThreads = null;

            return success;
         }

		/// <summary>
		/// Forwards to the module's method of the same name and returns false when no module is
		/// set.
		/// </summary>
		public override bool UpdateInventoryInOpenCharts(DataRow dataRow, bool addToInventory)
		{
			bool success = false;

			if (this.currentModule != null)
				success = this.currentModule.UpdateInventoryInOpenCharts(dataRow, addToInventory);

			return success;
		}

        /// <summary>
        /// More than two selected rows give a count, for example "these 3 Inventory Threads". For
        /// one or two rows, names are read from the view at those positions, walking from the last
        /// array entry back to the first, and every entry other than the last gets " and " before
        /// its name. For example, indexes [2, 5] give "delete the &lt;name at 5&gt; and &lt;name at
        /// 2&gt; Inventory Threads?". With no selection the result is "Are you sure you want to
        /// delete the Inventory Thread?".
        /// </summary>
        public override string GetDeleteMessage()
        {
            InventoryThreads inventoryThreads = new InventoryThreads();

            string index = " and ";
            string strCaption = " the ";
            string thread = " Inventory Thread";
            string strDelete;
            int countOfRows, iElements, iCurrent; 
            
            int largestElement;
            
            if (this.CurrentSelectedRowIndexes != null)
            {
                countOfRows = this.CurrentSelectedRowIndexes.Length;

                if (countOfRows > 2)
                {
                    strCaption = " these " + countOfRows;
                    thread = " Inventory Threads";
                }
                else
                {
                    largestElement = 0;

                    if (this.CurrentSelectedRowIndexes.Length > 0)
                        largestElement = this.CurrentSelectedRowIndexes[this.CurrentSelectedRowIndexes.Length - 1];

                    for (iElements = countOfRows - 1; iElements >= 0; iElements--)
                    {
                        iCurrent = Convert.ToInt32(this.CurrentSelectedRowIndexes[iElements]);

                        if (iCurrent != largestElement)
                        {
                            strCaption = strCaption + index;
                            thread = " Inventory Threads";
                        }

                        if (CurrentDataView != null)
                            strCaption = strCaption + CurrentDataView[iCurrent][inventoryThreads.FIELD_THREADNAME].ToString();
                    }
                }
            }
             
            strDelete = "Are you sure you want to delete" + strCaption + thread + "?";
            // Collapses the double space left when no name is added, as when " the " is followed
            // by " Inventory Thread".
            strDelete = strDelete.Replace("  ", " ");

            inventoryThreads  = null;

            return strDelete;
        }
    }
}
