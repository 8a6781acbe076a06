/*
 * Backs the manufacturer grid of the current module. Load runs InitializeVariables, which sets the
 * column names, then reads the module's manufacturers and uses that same table as the parent
 * table. It then builds a view that hides row ID 0 and deleted rows. AddRow and DeleteRow change
 * the in-memory table and mirror each change into moduleManufacturersDataTable, which is loaded on
 * the first add or delete. Save writes the manufacturers first, then the column data, then the
 * link table, with each step depending on the one before. The remaining members set menu states,
 * the printed page header and the delete prompt.
 */
using System;
using System.IO;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;


namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.DatagridController
{
    /// <summary>
    /// Grid controller for fabric manufacturers loaded for the current module; additions and
    /// deletions are mirrored in the module-manufacturer link table.
    /// </summary>
    public class ManufacturerDatagridController : IDatagridController
    {
        #region Variables

        private const string MODULENAME = "ManufacturerDatagridController.cs";
        // One for the grid, as ImportManager keeps one: each new link's id follows the last one it gave out.
        private ModuleManufacturers addedModuleManufacturers = new ModuleManufacturers();

        #endregion

        #region Property Set and Get

        #endregion Property Set and Get

        #region Constructor

        public ManufacturerDatagridController(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule, Form mdiparent)
        {
            this.TableName = tableName;
            // Parent and child names start out equal because GetParentDataTable returns the grid's
            // own table rather than a separate one.
            this.ParentTableName = tableName;
            this.suiteStatusBar = suitestatusbar;
            this.currentModule = currentmodule;
            this.mdiParent = mdiparent;

            CurrentChartType = IDatagridController.ChartTypes.Manufacturers;

            SetChartTypeID();
        }

        #endregion Constructor

        #region Initialize

        /// <summary>
        /// InitializeVariables has to come first, because GetDataView builds its filter from
        /// COLUMNNAME_ID and COLUMNNAME_ISDELETED. GetParentDataTable must follow GetDataTable,
        /// because it only points at the table just loaded.
        /// </summary>
        public override DataView Load()
        {
            InitializeVariables();

            // Get the data set
            //
            dataTable = GetDataTable();

            parentDataTable = GetParentDataTable();

            if (this.currentModule != null)
                this.currentModule.UpdateUnsavedDataInChart(CurrentChartTypeID);
            
            // Create a data view for the datagrid
            //
            CurrentDataView = GetDataView();

            return CurrentDataView;
        }

        public override DataTable GetDataTable()
        {
            Manufacturers manufacturers = new Manufacturers();

            // If the DataTable does not exist try loading it.
            //
            this.dataTable = manufacturers.LoadByModule(currentModule.currentModuleID);
            
            // The table name passed to the constructor is replaced here by the DAO's TABLE_NAME,
            // on both the DataTable and the controller.
            this.dataTable.TableName = manufacturers.TABLE_NAME;
            this.TableName = manufacturers.TABLE_NAME;

            return dataTable;
        }

        public override DataTable GetParentDataTable()
        {
            // The parent and the grid share one DataTable object, so an edit made through either
            // reference shows in both.
            this.parentDataTable = this.dataTable;
            return this.parentDataTable;
        }


        #endregion Initialize

        #region Datagrid Specific Functions

        public override DataView GetDataView()
        {
            this.sort = "";
            // Both values are converted before they are compared. A row with ID "0" is hidden. A
            // row with ID 5 and IsDeleted "False" is shown. A row with ID 5 and IsDeleted "True"
            // is hidden.
            this.rowFilter = "Convert(" + COLUMNNAME_ID + ", 'System.Int32') <> 0 and Convert(" + COLUMNNAME_ISDELETED + ", 'System.Boolean') = false";

            // Add a new DataView to the data grid
            //
            if (this.dataTable != null)
                this.CurrentDataView = new DataView(dataTable, rowFilter, sort, DataViewRowState.CurrentRows);
            
            // When dataTable is null, no new view is built and the view left by an earlier call is
            // returned.
            return CurrentDataView;
        }

        public override void InitializeVariables()
        {
            SetProgramDirectory();
            SetCurrentEditionType();

            Manufacturers manufacturers = new Manufacturers();

            COLUMNNAME_ID = manufacturers.FIELD_MANUFACTURERID;
            COLUMNNAME_ROWID = manufacturers.FIELD_MANUFACTURERID;
            COLUMNNAME_NAME = manufacturers.FIELD_MANUFACTURERNAME;
            COLUMNNAME_DESCRIPTION = manufacturers.FIELD_MANUFACTURERDESCRIPTION;
            COLUMNNAME_WEBSITEURL = manufacturers.FIELD_MANUFACTURERWEBSITEURL;
            COLUMNNAME_ISDELETED = manufacturers.FIELD_MANUFACTURERISDELETED;

            CurrentIDFieldName = manufacturers.FIELD_MANUFACTURERID;
            // Manufacturers here have no parent or grandparent ID field, unlike ratings, which use
            // the module ID as their parent.
            CurrentParentIDFieldName = "";
            CurrentGrandparentIDFieldName = "";

            InitializeColumnWidths();

            manufacturers = null;
        }

        /// <summary>
        /// Adds the manufacturer, then links the row Add appended to the current module. If the add
        /// fails, no link is made.
        /// </summary>
        public override void AddRow(string name, string websiteurl, string description)
        {
            // Wraps the grid's own table, so Add appends to dataTable itself and currentDataTable
            // is that same table.
            Manufacturers manufacturers = new Manufacturers(dataTable);
            // Nulling this local at the end drops only the local reference. The field keeps the
            // same instance, so the next AddRow continues its id sequence.
            ModuleManufacturers moduleManufacturers = addedModuleManufacturers;

            bool success;
            DataRow dataRow;
            int id;

            // The view accepts new rows only for the duration of the Add call, and AllowNew is
            // switched off again right after.
            if (CurrentDataView != null)
                CurrentDataView.AllowNew = true;

            success = manufacturers.Add(name, websiteurl, description);
            // The maker linked is the row Add appended (found by name, a maker of that name added
            // and undone before would come first).
            dataRow = success ? manufacturers.currentDataTable.Rows[manufacturers.currentDataTable.Rows.Count - 1] : null;

            if (dataRow != null)
            {
                // The new maker's id is read back from the appended row so that the link can point
                // at it.
                id = Convert.ToInt32(dataRow[manufacturers.FIELD_MANUFACTURERID].ToString());
            
                // The link table is read once per controller and reused afterwards, so unsaved
                // links from earlier adds or deletes are kept until Save.
                if ( moduleManufacturersDataTable == null )
                    moduleManufacturersDataTable = moduleManufacturers.LoadByModule(currentModule.currentModuleID);

                success = moduleManufacturers.Add(moduleManufacturersDataTable, currentModule.currentModuleID, id);
            }

            if (CurrentDataView != null)
                CurrentDataView.AllowNew = false;

            this.IsDirty = true;

            EnableMenuItems();

            if (currentModule != null)
                currentModule.EnableOptionsPanelButtons();

            manufacturers = null;
            moduleManufacturers = null;
        }

        public override void DeleteRow(int id)
        {
            Manufacturers manufacturers = new Manufacturers(dataTable);
            ModuleManufacturers moduleManufacturers = new ModuleManufacturers();

            // The link table is loaded whether or not the removal succeeds.
            bool success = manufacturers.Remove(dataTable, id);

            if ( moduleManufacturersDataTable == null )
                moduleManufacturersDataTable = moduleManufacturers.LoadByModule(currentModule.currentModuleID);

            // The module link is removed only when the manufacturer itself was removed, so a
            // failed removal leaves its link in place.
            if (success == true )
                moduleManufacturers.Remove(moduleManufacturersDataTable, currentModule.currentModuleID, id);

            this.IsDirty = true;

            // Tells the module that manufacturers now have unsaved changes for this chart type.
            if ( currentModule != null )
                currentModule.UpdateUnsavedManufacturers(CurrentChartTypeID);
            
            EnableMenuItems();

            if (currentModule != null)
                currentModule.EnableOptionsPanelButtons();

            manufacturers = null;
            moduleManufacturers = null;
        }

        #endregion Datagrid Specific Functions

        #region Misc Functions

        public override void SetHeaderInfo()
        {
            string uselessColumn = IDatagridController.EMPTYSTRING;
            string strLine = "_";
            char lineCharacter = Convert.ToChar(strLine);
            int columnHeaderText = 0;
            int columnFontName = 1;
            int columnFontSize = 2;
            int columnFontStyle = 3;

            string fontname = GetDefaultFontName();
            decimal fontsize = GetDefaultFontSize();

            // The header has five rows of four cells each: text, font name, font size and font
            // style, indexed by the column constants above.
            this.pageHeaderRowsCount = 5;

            this.pageHeaderRows = new string[pageHeaderRowsCount, 4];

            // Every row first gets the default font, size and regular style. The rows below then
            // override only what differs.
            for (int rowIndex = 0; rowIndex < this.pageHeaderRowsCount; rowIndex++)
            {
                pageHeaderRows[rowIndex, columnHeaderText] = uselessColumn;
                pageHeaderRows[rowIndex, columnFontName] = fontname;
                pageHeaderRows[rowIndex, columnFontSize] = Convert.ToString(fontsize);
                pageHeaderRows[rowIndex, columnFontStyle] = Convert.ToString(FontStyle.Regular);
            }

            // Title
            //
            int rowIndexOne = 0;
            // The title size is the default size scaled by largeMultiplier. For example, a default
            // of 10 with a multiplier of 1.5 gives "15".
            string fontsizeOne = Convert.ToString(fontsize * (decimal)largeMultiplier);

            // Layout: row 0 is blank, row 1 is the bold title, row 2 is the rule, and rows 3 and 4
            // are blank.
            pageHeaderRows[rowIndexOne, columnHeaderText] = uselessColumn;
            rowIndexOne++;

            pageHeaderRows[rowIndexOne, columnHeaderText] = "Manufacturers";
            pageHeaderRows[rowIndexOne, columnFontSize] = fontsizeOne;
            pageHeaderRows[rowIndexOne, columnFontStyle] = Convert.ToString(FontStyle.Bold);
            rowIndexOne++;

            // PadRight fills "_" out to a total length of 150, giving a rule of 150 underscores.
            pageHeaderRows[rowIndexOne, columnHeaderText] = strLine.PadRight(150, lineCharacter);
            rowIndexOne++;

            pageHeaderRows[rowIndexOne, columnHeaderText] = uselessColumn;
            rowIndexOne++;

            pageHeaderRows[rowIndexOne, columnHeaderText] = uselessColumn;
            rowIndexOne++;
        }

        public override void ApplyFilter(bool showDeleted)
        {
            Manufacturers manufacturers = new Manufacturers(dataTable);
            DataGridColumnStyle dgcsColumn;


			// When the ID column exists, the filter is rebuilt from scratch here. Otherwise the
			// previous rowFilter is kept, and the deleted condition below is appended to it.
			if (CurrentDataView.Table.Columns.Contains(COLUMNNAME_ID))
				this.rowFilter = "Convert(" + COLUMNNAME_ID + ", 'System.Int32') <> 0";

            // If the plan is to show the deleted items the Is Deleted field should be
            // identified the items can be identified as such
            //
            if (showDeleted == true)
            {
                // Deleted rows stay visible, and the IsDeleted column is given a "Deleted?" title
                // and a width of 75 so that they can be told apart.
                dgcsColumn = GetColumnStyle(COLUMNNAME_ISDELETED); 

                if (dgcsColumn != null)
                {
                    dgcsColumn.HeaderText = "Deleted?";
                    dgcsColumn.Width = 75;
                }
            }
            else
            {
                // The deleted condition is added only if the column exists, and the IsDeleted
                // column is then hidden by a blank header and zero width.
                if (CurrentDataView.Table.Columns.Contains(manufacturers.FIELD_MANUFACTURERISDELETED))
                {
                    this.rowFilter = this.rowFilter + " and Convert(" + manufacturers.FIELD_MANUFACTURERISDELETED + ", 'System.Boolean') = false";
                }

                dgcsColumn = GetColumnStyle(COLUMNNAME_ISDELETED); 

                if (dgcsColumn != null)
                {
                    dgcsColumn.HeaderText = "";
                    dgcsColumn.Width = 0;
                }
            }

            // Assigning RowFilter makes the view re-filter its rows at once.
            if (CurrentDataView != null)
                CurrentDataView.RowFilter = rowFilter;

            if ( currentModule != null )
                currentModule.UpdateUnsavedDataInChart(CurrentChartTypeID);

            SetStatusBar();

            manufacturers = null;
        }

        #endregion Misc Functions

        #region Enable Menu Functions (File)

        public override void EnableMenuItems_File(bool isDirty)
        {
            bool addEnabled = true;
            // Save is offered only while there are unsaved changes. Delete, back up all and
            // download are always off for this grid.
            bool saveEnabled = isDirty;
            bool saveAsEnabled = true;
            bool deleteEnabled = false;
            bool printEnabled = true;
            bool backupEnabled = true;
            bool backupAllEnabled = false;
            bool uploadEnabled = true;
            bool downloadEnabled = false;

            if ( currentModule != null )
            {
                if (currentModule.fileMenuUtility != null)
                    currentModule.fileMenuUtility.EnableMenuItems(addEnabled, saveEnabled, saveAsEnabled, deleteEnabled, printEnabled, backupEnabled, backupAllEnabled, uploadEnabled, downloadEnabled);
            }
        }

        public override void EnableMenuItems_Tools()
        {
            EnableMenuItems_Tools_SystemTables();

            bool editWorkbenchEnabled = false;
            bool removeAllEnabled = false;

            bool systemPreferencesEnabled = false;

            bool undoEnabled = false;
            bool redoEnabled = false;
            bool clearUndoRedoEnabled = true;

            bool copyTableEnabled = false;
            bool copySelectedEnabled = false;
            bool copyAllEnabled = true;

            bool gotorowEnabled = true;
            bool gotocolumnEnabled = true;


            // An empty view turns off clearing undo/redo and going to a column. Going to a row
            // stays on.
            if (this.CurrentDataView != null)
            {
                if (this.CurrentDataView.Count == 0)
                {
                    clearUndoRedoEnabled = false;
                    gotocolumnEnabled = false;
                }
            }

            if ( currentModule != null )
            {
                if ( currentModule.toolsMenuUtility != null)
                    currentModule.toolsMenuUtility.EnableMenuItems(editWorkbenchEnabled, removeAllEnabled, systemPreferencesEnabled, undoEnabled, redoEnabled, clearUndoRedoEnabled, copyTableEnabled, copySelectedEnabled, copyAllEnabled, gotorowEnabled, gotocolumnEnabled);
            }
        }

        #endregion Enable Menu Functions (File)

        #region Save Functions

        public override bool Save()
        {
            bool success = false;
            Manufacturers manufacturers = new Manufacturers();

            // Column data and links are saved only if the manufacturers were saved. The links are
            // saved only if the column data was saved too, so the first failure stops the
            // remaining steps.
            success = manufacturers.Save(dataTable);

            ModuleManufacturers moduleManufacturers;
            int moduleid;

            if (success == true)
                success = SaveColumnData();
            
            if (success == true)
            {
                moduleManufacturers = new ModuleManufacturers();

                moduleid = 0;

                if (currentModule != null)
                    moduleid = currentModule.currentModuleID;

                // A link added or removed this session takes its maker's deleted flag, so the link of a
                // maker whose Add was undone is not stored either (UserModuleManufacturers.SaveData), and
                // the link of a maker whose Delete was undone is stored live (one stored deleted before stays so).
                if (moduleManufacturersDataTable != null)
                {
                    // Only links added or changed this session are checked. Unchanged links keep
                    // the flag they were stored with.
                    foreach (DataRow link in moduleManufacturersDataTable.Select("", "", DataViewRowState.Added | DataViewRowState.ModifiedCurrent))
                    {
                        // The maker is looked up by id in the grid's table. A link whose maker is
                        // not found there keeps its own flag.
                        DataRow maker = manufacturers.Find(dataTable, Convert.ToInt32(link[moduleManufacturers.FIELD_MODULEMANUFACTURERMANUFACTURERID].ToString()));
                        // Example: a link changed this session, originally stored with IsDeleted
                        // "False", whose maker's delete was undone, takes the maker's "False"
                        // again.
                        if (maker != null && (link.RowState == DataRowState.Added || link[moduleManufacturers.FIELD_MODULEMANUFACTURERISDELETED, DataRowVersion.Original].ToString().ToLower() != "true"))
                            link[moduleManufacturers.FIELD_MODULEMANUFACTURERISDELETED] = maker[manufacturers.FIELD_MANUFACTURERISDELETED];
                    }
                }

                // The result of saving the links becomes the return value of Save.
                success = moduleManufacturers.Save(moduleManufacturersDataTable);

                moduleManufacturers = null;
            }        

            manufacturers = null;
            return success;
        }
        #endregion Save Functions

        #region Delete Functions

        public override string GetDeleteMessage()
        {
            Manufacturers manufacturers = new Manufacturers();

            string index = " and ";
            string strCaption = " the ";
            string whichmanufacturers = " Manufacturer";
            string strDelete;
            int countOfRows, iElements, iCurrent;

            int largestElement;

            // More than two selected rows give a counted caption. One or two rows are named one by
            // one.
            if (this.CurrentSelectedRowIndexes != null)
            {
                countOfRows = this.CurrentSelectedRowIndexes.Length;

                if (countOfRows > 2)
                {
                    strCaption = " these " + countOfRows;
                    whichmanufacturers = " Manufacturers";
                }
                else
                {
                    largestElement = 0;

                    if (this.CurrentSelectedRowIndexes.Length > 0)
                        largestElement = this.CurrentSelectedRowIndexes[this.CurrentSelectedRowIndexes.Length - 1];

                    // Trace for indexes [2, 5]: row 5 adds " the " + name5, then row 2 adds " and
                    // " + name2, giving "delete the name5 and name2 Manufacturers?".
                    for (iElements = countOfRows - 1; iElements >= 0; iElements--)
                    {
                        iCurrent = this.CurrentSelectedRowIndexes[iElements];

                        if (iCurrent != largestElement)
                        {
                            strCaption = strCaption + index;
                            whichmanufacturers = " Manufacturers";
                        }

                        if (CurrentDataView != null)
                            strCaption = strCaption + CurrentDataView[iCurrent][manufacturers.FIELD_MANUFACTURERNAME].ToString();
                    }
                }
            }

            // With no selection or an empty array, the caption stays " the " and the noun stays
            // singular, e.g. "delete the Manufacturer?" once the spaces are collapsed.
            strDelete = "Are you sure you want to delete" + strCaption + whichmanufacturers + "?";
            // Joining " the " with " Manufacturer" leaves a double space, and this collapses it to
            // one.
            strDelete = strDelete.Replace("  ", " ");

            manufacturers = null;
            return strDelete;
        }
        #endregion Delete Functions
    }
}
