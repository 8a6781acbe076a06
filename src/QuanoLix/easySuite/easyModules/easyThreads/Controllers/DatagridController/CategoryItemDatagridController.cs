/*
 * Drives a Windows Forms data grid of category items that belong to one selected category, and
 * sits on the data-access classes for category items and categories. Load resets the column-name
 * variables, reads the item table and the parent category table, and builds a DataView that hides
 * other categories' rows and deleted rows. ApplyFilter later changes the category and whether
 * deleted rows show. AddRow and DeleteRow change the in-memory table, mark the grid dirty and
 * refresh the menus. Save writes the table back and then the column data. Further methods build
 * the print header, the menu states and the delete confirmation text.
 */
using System;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.DatagridController
{
    /// <summary>
    /// Grid controller for category items, used through the base type's overridden members, so the
    /// module can treat it like its other grids.
    /// </summary>
    public  class CategoryItemDatagridController  : IDatagridController
	{
        private const string MODULENAME = "CategoryItemDatagridController.cs";
 
        /// <summary>
        /// The chart type is set before SetChartTypeID is called, so the ID that call sets can
        /// follow from it; Load then passes that ID to the module.
        /// </summary>
        public CategoryItemDatagridController(string tableName, QuanoLix.easySuite.Views.StatusBarView.SuiteStatusBar suitestatusbar,
                                easyModule currentmodule)
        {
            TableName = tableName;
            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;
            CurrentChartType = ChartTypes.CategoryItems;

            SetChartTypeID();
        }

        /// <summary>
        /// Order matters here: InitializeVariables fills COLUMNNAME_ISDELETED and the ID field
        /// names, which GetDataView reads when it builds its row filter. Both tables are loaded
        /// before the view, and the module is told about unsaved data in this chart before the view
        /// is built.
        /// </summary>
        public override DataView Load()
        {
            InitializeVariables();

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
        /// Replaces dataTable with a fresh load and resets TableName to the data-access class's
        /// table name, overwriting the name given to the constructor.
        /// </summary>
        public override DataTable GetDataTable()
        {
            easyThreads.SystemUserDAO.CategoryItems categoryitems = new easyThreads.SystemUserDAO.CategoryItems();

            dataTable = categoryitems.Load(true);
            dataTable.TableName = categoryitems.TABLE_NAME;
            TableName = categoryitems.TABLE_NAME;
            // The child ID field is taken from the item's parent-ID column, while
            // InitializeVariables sets the parent ID field to the category-ID column.
            CurrentChildIDFieldName = categoryitems.FIELD_CATEGORYITEMPARENTID;

            return dataTable;
        }

        /// <summary>
        /// Loads the categories; ApplyFilter looks up the current category in this table to find
        /// its display name.
        /// </summary>
        public override DataTable GetParentDataTable()
        {
            easyThreads.SystemUserDAO.Categories categories = new easyThreads.SystemUserDAO.Categories();

            parentDataTable = categories.Load();
            parentDataTable.TableName = categories.TABLE_NAME;

            return parentDataTable;
        }

        /// <summary>
        /// Builds the first view from CurrentParentID. For a parent ID of 4, the filter keeps only
        /// rows whose category-ID column converts to the integer 4 and whose deleted flag converts
        /// to false. Sort is empty, so rows keep table order.
        /// </summary>
        public override DataView GetDataView()
        {
            easyThreads.SystemUserDAO.CategoryItems categoryitems = new easyThreads.SystemUserDAO.CategoryItems();

            sort = "";
            rowFilter = "Convert(" + categoryitems.FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = " + CurrentParentID +
                         " and Convert(" + COLUMNNAME_ISDELETED + ", 'System.Boolean') = false";
            // With no table loaded, no new view is made and whatever CurrentDataView held before
            // is returned.
            if (dataTable != null)
            {
                CurrentDataView = new DataView(this.dataTable, this.rowFilter,
                                         this.sort, DataViewRowState.CurrentRows);
            }

            categoryitems = null;

            return this.CurrentDataView;
        }

        /// <summary>
        /// Shared setup for the base class's column names, which all come from the category-item
        /// data-access class. It must run before GetDataView and before the column widths are set
        /// up.
        /// </summary>
        public override void InitializeVariables()
        {
            InitializeCategoryInfo();
            SetProgramDirectory();
            SetCurrentEditionType();

            easyThreads.SystemUserDAO.CategoryItems categoryitems = new easyThreads.SystemUserDAO.CategoryItems();

            COLUMNNAME_ID = categoryitems.FIELD_CATEGORYITEMID;
            // The row ID and the record ID are the same column for this table.
            COLUMNNAME_ROWID = categoryitems.FIELD_CATEGORYITEMID;
            COLUMNNAME_NAME = categoryitems.FIELD_CATEGORYITEMNAME;
            COLUMNNAME_DESCRIPTION = categoryitems.FIELD_CATEGORYITEMDESCRIPTION;
            COLUMNNAME_PARENTID = categoryitems.FIELD_CATEGORYITEMPARENTID;
            COLUMNNAME_PARENTNAME = categoryitems.FIELD_CATEGORYITEMPARENTNAME;
            COLUMNNAME_IMAGEFILENAME = categoryitems.FIELD_CATEGORYITEMIMAGEFILENAME;
            COLUMNNAME_EMBEDDEDIMAGE = categoryitems.FIELD_CATEGORYITEMEMBEDDEDIMAGE;
            COLUMNNAME_LASTUPDATED = categoryitems.FIELD_CATEGORYITEMLASTUPDATED;
            COLUMNNAME_ISDELETED = categoryitems.FIELD_CATEGORYITEMISDELETED;
            CurrentIDFieldName = categoryitems.FIELD_CATEGORYITEMID;
            CurrentParentIDFieldName = categoryitems.FIELD_CATEGORYITEMCATEGORYID;
            // Category items have no grandparent level, so the field name is left empty.
            CurrentGrandparentIDFieldName = "";

            // Runs after the column names are assigned, since widths are set up for those columns.
            InitializeColumnWidths();

            categoryitems = null;
        }

        /// <summary>
        /// Adds a row to the in-memory table only; nothing reaches storage until Save. AllowNew is
        /// turned on just for the Add call and then turned off again, so the grid itself cannot
        /// start new rows.
        /// </summary>
        public override void AddRow(int categoryid, string name, string description, int parentid, string imagefilename, string embeddedimage)
        {
            easyThreads.SystemUserDAO.CategoryItems categoryitems = new easyThreads.SystemUserDAO.CategoryItems();

            bool isAdded;
            if (CurrentDataView != null)
            {
                CurrentDataView.AllowNew = true;
            }
            isAdded = categoryitems.Add(dataTable, categoryid, name, description, parentid,
                                        DateTime.Now, imagefilename, embeddedimage);
            if (CurrentDataView != null)
            {
                CurrentDataView.AllowNew = false;
            }

            // Marks unsaved changes, then refreshes the menus and the module's option buttons so
            // saving becomes available.
            IsDirty = true;
            EnableMenuItems();
            if (currentModule != null)
            {
                currentModule.EnableOptionsPanelButtons();
            }

            categoryitems = null;
        }

        /// <summary>
        /// Removes the row by ID from the in-memory table and marks the grid dirty in the same way
        /// as AddRow.
        /// </summary>
        public override void DeleteRow(int id)
        {
            easyThreads.SystemUserDAO.CategoryItems categoryitems = new easyThreads.SystemUserDAO.CategoryItems();

            categoryitems.Remove(dataTable, id);

            IsDirty = true;
            EnableMenuItems();
            if (currentModule != null)
            {
                currentModule.EnableOptionsPanelButtons();
            }
            
            categoryitems = null;
        }


        /// <summary>
        /// Builds a seven-row by four-column print header. Each row holds text, font name, font
        /// size and font style. Every row first gets blank text in the default font, regular style;
        /// then the title, the separators and the category line are written over the defaults.
        /// </summary>
        public override void SetHeaderInfo()
        {
            string BlankString = ""; 
            string works = "_";
            char underscorechar = Convert.ToChar(works);
            int fieldnameindex = 0;
            int fontnameindex = 1;
            int fontsizeindex = 2;
            int fontstyleindex  = 3;

            string fontname = GetDefaultFontName();
            decimal fontsize = GetDefaultFontSize();

            pageHeaderRowsCount = 7;
            pageHeaderRows = new string[pageHeaderRowsCount, 4];
            for (int j = 0; j < pageHeaderRowsCount; j++)
            {
                pageHeaderRows[j, fieldnameindex] = BlankString;
                pageHeaderRows[j, fontnameindex] = fontname;
                pageHeaderRows[j, fontsizeindex] = Convert.ToString(fontsize);
                pageHeaderRows[j, fontstyleindex] = Convert.ToString(System.Drawing.FontStyle.Regular);
            }

            int j0 = 0;
            // The title size is the default size times largeMultiplier and the category line uses
            // mediumLargeMultiplier. For example, a default size of 10 and a multiplier of 2 give
            // "20".
            string fontsizestring3 = Convert.ToString((decimal)fontsize * (decimal)largeMultiplier);
            string fontsizestring4 = Convert.ToString((decimal)fontsize * (decimal)mediumLargeMultiplier);

                pageHeaderRows[j0, fieldnameindex] = BlankString;
                j0++;
                pageHeaderRows[j0, fieldnameindex] = "Category Items";
                pageHeaderRows[j0, fontsizeindex] = fontsizestring3;
                pageHeaderRows[j0, fontstyleindex] = Convert.ToString(System.Drawing.FontStyle.Bold);
                j0++;
                // Padding the one-character "_" string with underscores to length 150 gives a line
                // of 150 underscores, used as a separator rule.
                pageHeaderRows[j0, fieldnameindex] = works.PadRight(150, underscorechar);
                j0++;
                pageHeaderRows[j0, fieldnameindex] = "Category:  " + CurrentParentDisplayName;
                pageHeaderRows[j0, fontsizeindex] = fontsizestring4;
                pageHeaderRows[j0, fontstyleindex] = Convert.ToString(System.Drawing.FontStyle.Bold);
                j0++;
                pageHeaderRows[j0, fieldnameindex] = BlankString;
                j0++;
                pageHeaderRows[j0, fieldnameindex] = works.PadRight(150, underscorechar);
                j0++;
                pageHeaderRows[j0, fieldnameindex] = BlankString;
                j0++;
        }

        /// <summary>
        /// Switches the view to another category and turns deleted rows on or off. The display name
        /// is looked up again only when the ID changes; if that category is not found, the previous
        /// name stays in the header.
        /// </summary>
        public override void ApplyFilter(int id, bool showDeleted)
        {
            int[] CurrentSelectedRowIndexesHolder = CurrentSelectedRowIndexes;
            easyThreads.SystemUserDAO.Categories categories = new easyThreads.SystemUserDAO.Categories();
            easyThreads.SystemUserDAO.CategoryItems categoryitems = new easyThreads.SystemUserDAO.CategoryItems();

            if (CurrentParentID != id)
            {
                CurrentParentID = id;
                DataRow dataRow = categories.Find(parentDataTable, CurrentParentID);
                if (dataRow != null)
                {
                    CurrentParentDisplayName = commonFormatFunctions.FormatStringForDisplay(dataRow[categories.FIELD_CATEGORYNAME].ToString());
                }

                dataRow = null;
            }

            // If the view's table lacks the category-ID column, rowFilter keeps its earlier value
            // and only the deleted-row clause below may be added.
            if (CurrentDataView.Table.Columns.Contains(categoryitems.FIELD_CATEGORYITEMCATEGORYID))
            {
                rowFilter = "Convert(" + categoryitems.FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = " + id;
            }

            if (showDeleted == true)
            {
                rowFilter = rowFilter + "";

                DataGridColumnStyle columnStyle = GetColumnStyle(COLUMNNAME_ISDELETED);
                if (columnStyle != null)
                {
                    // When deleted rows are shown, the deleted-flag column becomes visible with a
                    // header and a width of 75.
                    columnStyle.HeaderText = "Deleted?";
                    columnStyle.Width = 75;
                }
            }
            else
            {
                if (CurrentDataView.Table.Columns.Contains(COLUMNNAME_ISDELETED))
                {
                    rowFilter = rowFilter + " and Convert(" + COLUMNNAME_ISDELETED + ", 'System.Boolean') = false";
                }

                DataGridColumnStyle columnStyle = GetColumnStyle(COLUMNNAME_ISDELETED);
                if (columnStyle != null)
                {
                    columnStyle.HeaderText = "";
                    // A width of 0 with an empty header hides the deleted-flag column while
                    // deleted rows are filtered out.
                    columnStyle.Width = 0;
                }
            }

            if (CurrentDataView != null)
            {
                // Setting RowFilter makes the existing view re-filter at once; the view is not
                // rebuilt.
                CurrentDataView.RowFilter = rowFilter;
            }
            categories = null;
            categoryitems = null;
        }

        /// <summary>
        /// Save is on only when the caller says there are unsaved changes. Reload as XML, update
        /// picture and export stay off for this grid; the rest are on.
        /// </summary>
        public override void EnableMenuItems_File(bool isDirty)
        {
            bool isNewable = true;
            bool isSaveable = isDirty;
            bool isReloadable = true;
            bool isReloadableasXML = false;
            bool isPrintable = true;
            bool isPrintPreviewable = true;
            bool isUpdatePictureable = false;
            bool isImportable = true;
            bool isExportable = false;

            if (currentModule != null)
            {
                if (currentModule.fileMenuUtility != null)
                {
                    currentModule.fileMenuUtility.EnableMenuItems(isNewable, isSaveable, isReloadable,
                                                    isReloadableasXML, isPrintable, isPrintPreviewable,
                                                    isUpdatePictureable, isImportable, isExportable);
                }
            }
        }

        /// <summary>
        /// Cut, copy and paste stay off for this grid, while select and find are offered.
        /// </summary>
        public override void EnableMenuItems_Tools()
        {
            EnableMenuItems_Tools_SystemTables();

            //Edit -------------------------------------
            bool isCuttable = false; 
            bool isCopyable = false; 
            bool isCopyableWithHeader = false; 
            bool isPasteable = false; 
            bool isPasteableWithHeader = false;

            //Select -----------------------------------
            bool isSelectAvailable = true;
            bool isSelectAll = false; //To show check mark in select all
            bool isSelectNone = false; //To show check mark in select none
            bool isInvertSelection = true; //To show check mark in invert selection

            //Find -------------------------------------
            bool isFindAvailable = true; //To show check mark in Find menu
            bool isFindNextAvailable = true; //To show check mark in Find Next menu

            if (CurrentDataView != null)
            {
                // An empty view turns off Select and Find Next, since there is no row to act on.
                if (CurrentDataView.Count == 0)
                {
                    isSelectAvailable = false;
                    isFindNextAvailable = false;
                }
            }

            if (currentModule != null)
            {
                if (currentModule.toolsMenuUtility != null)
                {
                    currentModule.toolsMenuUtility.EnableMenuItems(isCuttable, isCopyable, isCopyableWithHeader,
                                                 isPasteable, isPasteableWithHeader,
                                                 isSelectAvailable, isSelectAll, isSelectNone,
                                                 isInvertSelection, isFindAvailable, isFindNextAvailable);
                }
            }
        }

        /// <summary>
        /// Column data is saved only after the table saves. The result is true only when both saves
        /// succeed.
        /// </summary>
        public override bool Save()
        {
            bool isSaved = false;
            easyThreads.SystemUserDAO.CategoryItems categoryitems = new easyThreads.SystemUserDAO.CategoryItems();

            isSaved = categoryitems.Save(dataTable);
            if (isSaved)
            {
                isSaved = SaveColumnData();
            }
            categoryitems = null;

            return isSaved;
        }

        /// <summary>
        /// Builds the confirmation text from the selected view rows. More than two rows give a
        /// count such as " these 3 Category Items". One or two rows are named one by one, and no
        /// selection falls back to the singular wording.
        /// </summary>
        public override string GetDeleteMessage()
        {
            easyThreads.SystemUserDAO.CategoryItems categoryitems = new easyThreads.SystemUserDAO.CategoryItems();
            string and = " and ";
            string rowstring = " the ";
            string itemstring = " Category Item";
            if (CurrentSelectedRowIndexes != null)
            {
                int selectedrowindexescount;

                selectedrowindexescount = CurrentSelectedRowIndexes.Length;
                if (selectedrowindexescount > 2)
                {
                    rowstring = " these " + selectedrowindexescount;
                    itemstring = " Category Items";
                }
                else
                {
                    // Names are added from the last selected index back to the first; " and " goes
                    // before every name except the last selected one. For indexes [3, 5] with
                    // names Alpha and Beta, this gives " the Beta and Alpha Category Items".
                    int lastselectedrow = 0;
                    if (CurrentSelectedRowIndexes.Length > 0)
                    {
                        lastselectedrow = CurrentSelectedRowIndexes[CurrentSelectedRowIndexes.Length - 1];
                    }

                    //Get rows
                    for (int j = selectedrowindexescount - 1; j >= 0; j--)
                    {
                        int CurrentSelectedRowIndex = Convert.ToInt32(CurrentSelectedRowIndexes[j]);
                        if (CurrentSelectedRowIndex != lastselectedrow)
                        {
                            rowstring += and;
                            itemstring = " Category Items";
                        }

                        if (CurrentDataView != null)
                        {
                            rowstring += CurrentDataView[CurrentSelectedRowIndex][categoryitems.FIELD_CATEGORYITEMNAME].ToString();
                        }
                    }
                }
            }

            string deletemessage = "Are you sure you want to delete" + rowstring + itemstring + "?";
            // With no selection, " the " followed by " Category Item" leaves a double space, which
            // this collapses, giving "Are you sure you want to delete the Category Item?".
            deletemessage = deletemessage.Replace("  ", " ");

            categoryitems = null;

            return deletemessage;
        }

	}
}
