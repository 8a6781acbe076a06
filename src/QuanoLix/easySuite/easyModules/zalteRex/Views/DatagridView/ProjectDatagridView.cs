using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.zalteRex.Controllers.DatagridController;


namespace QuanoLix.easySuite.easyModules.zalteRex.Views.DatagridView
{
    /// <summary>
    /// This class extends the IDatagridView class to allow for Datagrid view specific to the Project Datagrid
    /// 
    /// The Datagrid View holds references to the following Classes:
    /// Columns e.g., member variables like TableStyle, and references to the DAOs
    /// </summary>
    public class ProjectDatagridView : IDatagridView
    {
        //Properties
        private const string MODULENAME = "ProjectDatagridView.cs";

        //The display name of the current thread's project
        /// <summary>
        /// Gets String containing the display name for the datagrid row containing the current Thread's Project name
        /// </summary>
        public string CurrentThreadProjectDisplayName
        {
            get
            {
                string displayName = "";

                // A detached row has been removed from its table and can't be read reliably, so it
                // yields the empty name.
                if (CurrentDataRow != null)
                {
                    if (CurrentDataRow.RowState != DataRowState.Detached)
                    {

                        QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions formatter 
                            = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();

                        displayName = formatter.FormatStringForDisplay(CurrentDataRow[COLUMNNAME_NAME].ToString());
                        formatter = null;

                    }

                }

                return displayName;
            }
        }


        /// <summary>
        /// Default Constructor - initializes the Datagrid columns via a call to InitializeDataGrid,
        /// and initializes the ToolTip for display on right mouse click
        /// </summary>
        public ProjectDatagridView(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            InitializeComponent();

            TableName = tableName;

            suiteStatusBar = suitestatusbar;

            currentModule = currentmodule;

            datagridController = new ProjectDatagridController(tableName, suitestatusbar, currentmodule);

            COLUMNNAME_ISDELETED = "PROJECTISDELETED";

            InitializeDataGrid();

            InitializeToolTip();
        }


        /// <summary>
        /// Initializes Member Variables for all Create/Read/Update/Delete (CRUD) Operations
        /// </summary>
        public override void InitializeVariables()
        {

            if (datagridController != null)
            {
                datagridController.InitializeCategoryInfo();
            }
            SetProgramDirectory();

            if (datagridController != null)
            {
                datagridController.SetProgramDirectory();
            }


            SystemUserDAO.Projects projects = new SystemUserDAO.Projects();

            // The ID and the row ID both use the project ID field.
            COLUMNNAME_ID = projects.FIELD_PROJECTID;
            COLUMNNAME_ROWID = projects.FIELD_PROJECTID;
            COLUMNNAME_NAME = projects.FIELD_PROJECTNAME;
            COLUMNNAME_DESCRIPTION = projects.FIELD_PROJECTDESCRIPTION;
            COLUMNNAME_RATINGID = projects.FIELD_PROJECTRATINGID;

            COLUMNNAME_IMAGEFILENAME = projects.FIELD_PROJECTIMAGEFILENAME;
            COLUMNNAME_EMBEDDEDIMAGE = projects.FIELD_PROJECTEMBEDDEDIMAGE;
            COLUMNNAME_LASTUPDATED = projects.FIELD_PROJECTLASTUPDATED;
            COLUMNNAME_ISDELETED = projects.FIELD_PROJECTISDELETED;

            // CurrentEditionTypeName must match an EditionType member name exactly, or Enum.Parse
            // throws.
            CurrentEditionType = (IDatagridView.EditionType)Enum.Parse(typeof(IDatagridView.EditionType), CurrentEditionTypeName);
            CurrentIDFieldName = projects.FIELD_PROJECTID;
            CurrentParentIDFieldName = "";
            CurrentGrandparentIDFieldName = "";

            if (datagridController != null)
            {
                datagridController.initializeColumnWidths();
            }

            // Round-trips the Projects member through its name to get its numeric value as the
            // chart type ID.
            CurrentChartTypeID = (int)Enum.Parse(typeof(IDatagridView.ChartTypes), IDatagridView.ChartTypes.Projects.ToString());


            projects = null;

        }


        /// <summary>
        /// Loads the contents of a DataTable for display through the DataGridView
        /// </summary>
        public override void Load()
        {
            InitializeVariables();

            if (datagridController != null)
            {
                datagridController.InitializeVariables();
            }

            // The data table must be loaded before the row filter is built, since GetRowFilter
            // only adds the deleted clause when the table has that column.
            dataTable = GetDataTable();
            parentDataTable = GetParentDataTable();

            // Columns are set before the view is created and bound, so the grid has its table
            // style in place when the data arrives.
            SetColumns();

            CurrentDataView = GetDataView();
            SetDataBinding(CurrentDataView, "");
            SetAllowNew(false);

            AllowNavigation = false;

            //This datagrid view can't be dragged.
            this.AllowDrop = false;
            this.Dock = DockStyle.None;

            HorizScrollBar.Visible = true;
            VertScrollBar.Visible = true;

            //make sure this is after setting the datasource
            EnableMenuItems();

            if (datagridController != null)
            {
                datagridController.EnableMenuItems(CurrentDataView);
            }


            ScrollToRow(0);
        }


        /// <summary>
        /// Gets a DataTable containing the ACTIVE (non-deleted) records of the Projects table
        /// </summary>
        /// <returns>a DataTable containing the contents of the Projects table</returns>
        public override DataTable GetDataTable()
        {
            SystemUserDAO.Projects projects = new SystemUserDAO.Projects();

            if (currentModule != null)
            {
                projects.currentModuleID = currentModule.currentModuleID;
            }

            dataTable = projects.Load();
            // Each project is listed once, in its first row (the one its Find gives), as the other modules' tables list
            // each item once: the load gives a row for each of its category links, whose columns the table does not show.
            System.Collections.Generic.HashSet<string> listedIDs = new System.Collections.Generic.HashSet<string>();
            foreach (DataRow dataRow in dataTable.Select())
            {
                if (!listedIDs.Add(dataRow[projects.FIELD_PROJECTID].ToString()))
                {
                    dataTable.Rows.Remove(dataRow);
                }
            }
            projects.SetForeignKeys();
            dataTable.TableName = projects.TABLE_NAME;
            TableName = projects.TABLE_NAME;
            CurrentChildIDFieldName = projects.FIELD_PROJECTID;
            SetControllerDataTable();

            projects = null;

            return dataTable;
        }


        /// <summary>
        /// Gets a DataTable containing the contents of the user's last viewed table.
        /// This is the Parent Table in this case.  This will be used for navigation between tables.
        /// </summary>
        /// <returns>a DataTable containing the contents of the Parent Table</returns>
        public override DataTable GetParentDataTable()
        {

            //This window doesn't have a parent
            parentDataTable = null;

            return parentDataTable;
        }


        /// <summary>
        /// Gets a DataView for the DataTable using the default sort and filter
        /// </summary>
        /// <returns></returns>
        public override DataView GetDataView()
        {
            sort = GetSort();
            rowFilter = GetRowFilter();

            if (dataTable != null)
            {
                CurrentDataView = new DataView(dataTable, rowFilter, sort, DataViewRowState.CurrentRows);
            }

            return CurrentDataView;
        }


        /// <summary>
        /// Gets the default sort for this Datagrid
        /// This resultant String will be used to sort the datagrid.  The syntax for the String is
        /// ColumnName ASC, ColumnName DESC, etc.
        /// </summary>
        /// <returns>String containing the default sort for this Datagrid</returns>
        public override string GetSort()
        {
            //Datagrid view should be sorted by the column name
            string sort = COLUMNNAME_NAME;

            return sort;
        }


        /// <summary>
        /// Gets the default filter for this Datagrid
        /// This resultant String will be used to filter the datagrid.  The syntax for the String is
        /// ColumnName="string", ColumnName<=integer, etc.
        /// </summary>
        /// <returns>String containing the default filter for this Datagrid</returns>
        public override string GetRowFilter()
        {
            string filter = "";

            SystemUserDAO.Projects projects = new SystemUserDAO.Projects();

            if (dataTable != null)
            {
                if (dataTable.Columns.Contains(COLUMNNAME_ISDELETED) == true)
                {
                    // Converting to Boolean lets the filter work whether the deleted flag is
                    // stored as a boolean, a number or text; the clause is only added when the
                    // column exists, so a table without it shows every row.
                    filter = filter + "Convert(" + COLUMNNAME_ISDELETED + ", 'System.Boolean') = false";
                }
            }

            projects = null;

            return filter;
        }


        /// <summary>
        /// Sets the size and location of the datagrid.  Used to make the datagrid "fill" its container.
        /// Used in the IDatagridView.resize() method.
        /// </summary>
        /// <param name="containerWidth"></param>
        /// <param name="containerHeight"></param>
        /// <param name="top"></param>
        public override void resizeGrid(int containerWidth, int containerHeight, int top)
        {
            this.Dock = DockStyle.None;

            Point dataGridViewLocation = new Point(0, top);
            if (this.Location != dataGridViewLocation)
            {
                this.Location = dataGridViewLocation;
            }
            // The 4 pixels are taken off the width after subtracting the current Left, so a grid
            // placed at x=0 in a 600-wide container gets 596 wide; the height is whatever remains
            // below top, so 400 high with top 30 gives 370.
            Size dataGridViewSize = new Size(containerWidth - 4 - this.Left, containerHeight - top);
            if (this.Size != dataGridViewSize)
            {
                this.Size = dataGridViewSize;
            }
        }


        /// <summary>
        /// adds a row to the datagrid view using a DataRow parameter
        /// </summary>
        public override void AddRow(DataRow dataRowNew)
        {
            if (dataRowNew != null)
            {
                SystemUserDAO.Projects projects = new SystemUserDAO.Projects();

                int rowCount = 0;
                if (CurrentDataView != null)
                {
                    rowCount = CurrentDataView.Count;
                }

                //add row
                string name = dataRowNew[projects.FIELD_PROJECTNAME].ToString();
                string description = dataRowNew[projects.FIELD_PROJECTDESCRIPTION].ToString();
                int ratingid = Convert.ToInt32(dataRowNew[projects.FIELD_PROJECTRATINGID].ToString());
                string imagefilename = dataRowNew[projects.FIELD_PROJECTIMAGEFILENAME].ToString();
                string embeddedimage = dataRowNew[projects.FIELD_PROJECTEMBEDDEDIMAGE].ToString();

                AddRow(rowCount, name, description, ratingid, imagefilename, embeddedimage);
            }
        }


        /// <summary>
        /// Add a new row of data to the Projects table
        /// </summary>
        public override bool AddRow(int rowIndex, string name, string description, int ratingid, string imagefilename, string embeddedimage)
        {
            bool success = false;

            if (CurrentDataView != null)
            {
                SystemUserDAO.Projects projects = new SystemUserDAO.Projects();

                // AllowNew is opened only for the duration of the add and closed again below, so
                // the grid itself never offers an in-line new row.
                CurrentDataView.AllowNew = true;

                //make a call to the DAO
                success = datagridController.Add(name, description, ratingid, imagefilename, embeddedimage);

                // With rowIndex -1 the new row is the last row of the table, the one the controller
                // just appended, taken where the sorted view shows it.
                if (rowIndex == -1)
                {
                    rowIndex = CurrentDataView.Count - 1;
                    while (rowIndex > 0 && CurrentDataView[rowIndex].Row != CurrentDataView.Table.Rows[CurrentDataView.Table.Rows.Count - 1])
                    {
                        rowIndex--;
                    }
                }
                else
                {
                    // The new row is appended at the end of the table, so it is moved from the
                    // last table index to the requested position; -1 instead leaves it at the end
                    // and points rowIndex there.
                    MoveRow(CurrentDataView.Table.Rows.Count - 1, rowIndex);
                }

                CurrentDataView.AllowNew = false;

                SetCurrentRow(rowIndex);

                ////this allows us to keep track of whether a datagrid has "unsaved" records, in case adds are allowed in-line

                IsDirty = true;

                datagridController.EnableMenuItems(CurrentDataView);

                resizeHeadingColumn();


                //Add to Undo/Redo Data Structures - stores row index and entire row of data for undo and redo
                string undodata = getUndoMetaData() + getUndoDataForSelectedRows();
                string redodata = undodata;
                AddToUndoRedoList(undoRedo_ActionIndex_AddRow, undodata, redodata);

                //need to check the dataTable for the new addition: the row the controller appended (found by
                //name, a deleted project of that name came first)
                DataRow dataRowNew = CurrentDataView.Table.Rows[CurrentDataView.Table.Rows.Count - 1];
                if (dataRowNew != null)
                {
                    //try to find the new record dataRow and, if it exists, take the ProjectID from it.
                    CurrentID = Convert.ToInt32(dataRowNew[projects.FIELD_PROJECTID].ToString());
                }


                if (currentModule != null)
                {
                    // Open charts are reloaded before the panel is updated, and the panel receives
                    // dataRowNew even when Find returned null.
                    currentModule.ReloadProjectsInOpenCharts(CurrentDataView);

                    //then add that to the availableitems collection
                    currentModule.AddToAvailablePanel(dataRowNew, CurrentChartTypeID, CurrentID);
                }


                projects = null;

            }

            return success;


        }//end function AddRow


        /// <summary>
        /// Update a row of data to the Projects table
        /// </summary>
        public override void UpdateRow(int rowIndex, int projectID, string name, string description)
        {
            // The short overload clears rating, image file name and embedded image to 0 and empty
            // strings rather than keeping the stored values.
            int ratingid = 0;
            string imagefilename = "";
            string embeddedimage = "";

            UpdateRow(rowIndex, projectID, name, description, ratingid, imagefilename, embeddedimage);

        }//end function UpdateRow


        /// <summary>
        /// Update a row of data to the Projects table
        /// </summary>
        public override void UpdateRow(int rowIndex, int projectID, string name, string description, int ratingid, string imagefilename, string embeddedimage)
        {
            SystemUserDAO.Projects projects = new SystemUserDAO.Projects();

            //make a call to the DAO
            dataTable = datagridController.Update(projectID, name, description, ratingid, imagefilename, embeddedimage);

            // Selection is cleared first so that only the updated row is picked up by
            // getUndoDataForSelectedRows.
            unselectAllRows();
            SetCurrentRow(rowIndex);

            //this allows us to keep track of whether a datagrid has "unsaved" records, 
            //in case adds are allowed in-line
            IsDirty = true;

            resizeHeadingColumn();


            //Add to Undo/Redo Data Structures - stores row index and entire row of data for undo and redo
            string undodata = getUndoMetaData() + getUndoDataForSelectedRows();
            string redodata = undodata;
            AddToUndoRedoList(undoRedo_ActionIndex_UpdateRow, undodata, redodata);


            //the row has been updated, now update the AvailablePanel if it exists
            DataRow dataRow = projects.Find(dataTable, name);
            if (dataRow != null && currentModule != null)
            {
                bool success = currentModule.UpdateAvailablePanel(dataRow, CurrentChartTypeID, projectID);
            }


            if (currentModule != null)
            {
                currentModule.ReloadProjectsInOpenCharts(CurrentDataView);
            }


            projects = null;

        }//end function UpdateRow


        /// <summary>
        /// this method adds the underlying tablestyle of the datagrid
        /// </summary>
        public override void AddDefaultColumns()
        {
            //we're adding columns explicitly here, did not want to base on user preferences like category
            //Category is ID instead of ProjectID which we want to be sure of here.
            //no preferences for rating currently at this time

            AddColumn(Type.GetType("System.Int32"), false, COLUMNNAME_ID, "ID", "0", 5, true, true, 30, HorizontalAlignment.Right);
            AddColumn(Type.GetType("System.String"), false, COLUMNNAME_NAME, "Name", "", 100, false, false, 100, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.String"), false, COLUMNNAME_PROJECTURL, "Website Address", "", 100, false, false, 100, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.String"), true, COLUMNNAME_DESCRIPTION, "Description", "", 200, false, false, 200, HorizontalAlignment.Left);

            //Projects Column Style - Additional Columns
            AddColumn(Type.GetType("System.Int32"), true, COLUMNNAME_PROJECTRATINGID, "", "0", 0, false, false, 0, HorizontalAlignment.Right);
            AddColumn(Type.GetType("System.String"), true, COLUMNNAME_RATINGNAME, "Rating", "", 200, true, false, 200, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.String"), true, COLUMNNAME_IMAGEFILENAME, "Image File Name", "", 200, false, false, 200, HorizontalAlignment.Left);
            AddColumn(Type.GetType("System.String"), true, COLUMNNAME_EMBEDDEDIMAGE, "Image", "", 50, false, false, 50, HorizontalAlignment.Left);
            // The deleted flag starts with width 0 and no header, so it is hidden until
            // ApplyFilter shows deleted records.
            AddColumn(Type.GetType("System.Boolean"), true, COLUMNNAME_ISDELETED, "", "false", 1, false, false, 0, HorizontalAlignment.Center);

            AddTableStyle();
        }


        /// <summary>
        /// this method gets called once to set the userpreference columns into the class member variable - 
        /// the UserColumns collection.  Called once from the Initialize method.
        /// </summary>  
        public override void SetColumns()
        {
            if (dataTable != null)
            {
                if (columns == null)
                {
                    columns = new SystemUserDAO.Columns();
                }

                // The column preferences are loaded once per chart type and cached; a later change
                // of CurrentChartTypeID won't reload them here.
                if (columnsDataTable == null)
                {
                    columnsDataTable = columns.LoadByChartType(CurrentChartTypeID);
                }


                // Default columns are only added when the table style has none, so repeated loads
                // don't add duplicate column styles.
                if (dgTableStyle.GridColumnStyles.Count == 0)
                {
                    AddDefaultColumns();
                }


                datagridController.SetChartTypeID();

                bool success = datagridController.SetUserColumns();
            }

        }//end function SetColumns


        /// <summary>
        /// Sets the current project title in the StatusBar class instance, if it exists
        /// </summary>
        public override void SetStatusBar()
        {
            string displayName = CurrentThreadProjectDisplayName;

            suiteStatusBar.UpdateCurrentChildPanel(displayName);
        }//end function SetStatusBar


        /// <summary>
        /// Applies a row filter to the Projects table and subsequently, the Datagrid.  This method is called
        /// when toggling the "Show Deleted Records" menu item in the right-mouse click menu.
        /// </summary>
        /// <param name="showDeleted"></param>
        public override void ApplyFilter(bool showDeleted)
        {
            SystemUserDAO.Categories categories = new SystemUserDAO.Categories();
            SystemUserDAO.Projects projects = new SystemUserDAO.Projects();

            if (showDeleted == true)
            {
                //Show Deleted Records
                rowFilter = "";

                if (datagridController != null)
                {
                    //change header to reflect showing of deleted records
                    DataGridColumnStyle isdeleted = datagridController.getColumnStyle(COLUMNNAME_ISDELETED);
                    if (isdeleted != null)
                    {
                        isdeleted.HeaderText = "Deleted?";
                        // The deleted column is given a width and header only while deleted
                        // records are shown; with width 0 and no header it stays hidden otherwise.
                        isdeleted.Width = 75;
                    }
                }
            }
            else
            {
                //Don't Show Deleted Records
                rowFilter = "Convert(" + COLUMNNAME_ISDELETED + ", 'System.Boolean') = false";

                if (datagridController != null)
                {
                    //change header to reflect not showing of deleted records
                    DataGridColumnStyle isdeleted = datagridController.getColumnStyle(COLUMNNAME_ISDELETED);
                    if (isdeleted != null)
                    {
                        isdeleted.HeaderText = "";
                        isdeleted.Width = 0;
                    }
                }
            }

            if (CurrentDataView != null)
            {
                CurrentDataView.RowFilter = rowFilter;

                // On an empty result the current row, scroll position and status bar are left as
                // they were, since there is no row 0 to move to.
                if (CurrentDataView.Count > 0)
                {
                    SetCurrentRow(0);
                    ScrollToRow(0);
                    SetStatusBar();

                    setRowsToMinimumHeight();
                }
            }


            categories = null;
            projects = null;

        }


        /// <summary>
        /// Sets the text to appear at the top of the report - called in the Print method of the SuiteDatagridView class.
        /// All inherited classes should override this method to add appropriate page headers.
        /// </summary>
        public override void setHeaderInfo()
        {
            string emptyString = "";
            string delimiter = "_";
            char delimiterChar = System.Convert.ToChar(delimiter);

            int fontNameColumn = 0;
            int fontSizeColumn = 1;
            int fontWidthMultiplierColumn = 2;
            int fontWeightColumn = 3;

            string fontName = "";
            decimal fontSize = 0;

            if (currentModule != null)
            {
                if (currentModule.systemPreference != null)
                {
                    fontName = currentModule.systemPreference.DefaultFontName;
                    fontSize = Convert.ToDecimal(currentModule.systemPreference.DefaultFontSize);
                }
            }

            // Seven header rows, each holding four columns: text, font name, size and weight.
            pageHeaderRowsCount = 7;
            //changed this column count from 3 to 4 for the new EditorLibrary.dll
            pageHeaderRows = new string[pageHeaderRowsCount, 4];

            //Set Default Font Information
            for (int row = 0; row < pageHeaderRowsCount; row++)
            {
                // Column 0 holds the row text and starts empty; fontSizeColumn holds the font name
                // and fontWidthMultiplierColumn holds the size, as the index names don't match
                // their contents.
                pageHeaderRows[row, fontNameColumn] = emptyString;
                pageHeaderRows[row, fontSizeColumn] = fontName;
                pageHeaderRows[row, fontWidthMultiplierColumn] = Convert.ToString(fontSize);
                pageHeaderRows[row, fontWeightColumn] = Convert.ToString(FontStyle.Regular);
            }


            int _index = 0;
            // With a default size of 10 and a large multiplier of 1.5, the title row is printed at
            // size 15.
            string largeFontSize = Convert.ToString(fontSize * (decimal)(double)largeMultiplier);
            string mediumLargeFontSize = Convert.ToString(fontSize * (decimal)(double)mediumLargeMultiplier);

            pageHeaderRows[_index, fontNameColumn] = emptyString;
            _index++;
            pageHeaderRows[_index, fontNameColumn] = "Category Items";
            pageHeaderRows[_index, fontWidthMultiplierColumn] = largeFontSize;
            pageHeaderRows[_index, fontWeightColumn] = Convert.ToString(FontStyle.Bold);
            _index++;
            // A run of 150 underscores is printed as a horizontal rule across the page.
            pageHeaderRows[_index, fontNameColumn] = delimiter.PadRight(150, delimiterChar);
            _index++;
            pageHeaderRows[_index, fontNameColumn] = "Category:  " + CurrentParentDisplayName;
            pageHeaderRows[_index, fontWidthMultiplierColumn] = mediumLargeFontSize;
            pageHeaderRows[_index, fontWeightColumn] = Convert.ToString(FontStyle.Bold);
            _index++;
            pageHeaderRows[_index, fontNameColumn] = emptyString;
            _index++;
            pageHeaderRows[_index, fontNameColumn] = delimiter.PadRight(150, delimiterChar);
            _index++;
            pageHeaderRows[_index, fontNameColumn] = emptyString;
            _index++;

        }


        /// <summary>
        /// Gets the Delete Message that should appear when deleting a row
        /// </summary>
        /// <returns>a string containing the Sure You Want To Delete message</returns>
        public override string GetDeleteMessage()
        {
            SystemUserDAO.Projects projects = new SystemUserDAO.Projects();
            QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions formatter
                = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();

            string descriptor = " and ";
            string blah = " the ";
            string blah2 = " Project";

            setCurrentSelectedRows();

            if (CurrentSelectedRowIndexes != null)
            {
                int numRows = CurrentSelectedRowIndexes.Length;
                // One or two selected rows are named individually; three or more are reported only
                // by count, such as "these 5 Projects".
                if (numRows <= 2)
                {
                    int lastRowIndex = 0;
                    if (CurrentSelectedRowIndexes.Length > 0)
                    {
                        lastRowIndex = CurrentSelectedRowIndexes[CurrentSelectedRowIndexes.Length - 1];
                    }

                    // Names are added from the last selected row backwards, and " and " goes
                    // before each name other than the last selected row, so two rows read "the and
                    // Alpha" style text in reverse selection order.
                    for (int i = numRows - 1; i >= 0; i--)
                    {
                        int rowIndex = Convert.ToInt32(CurrentSelectedRowIndexes[i]);
                        if (rowIndex != lastRowIndex)
                        {
                            blah = blah + descriptor;
                            blah2 = " Projects";
                        }

                        blah = blah + formatter.FormatStringForDisplay(CurrentDataView[rowIndex][projects.FIELD_PROJECTNAME].ToString());
                    }
                }
                else
                {
                    blah = " these " + numRows;
                    blah2 = " Projects";
                }
            }


            // The name part supplies the article, starting with " the " or " these "; with no
            // rows selected it ends with just " the  Project?".
            string message = "Are you sure you want to delete"
                + blah + blah2 + "?";

            projects = null;
            formatter = null;

            return message;

        }//GetDeleteMessage


    }//end class ProjectDatagridView
}
