/*
 * Drives the sewing-pattern module's data grids, with one controller per table: category items,
 * column definitions, sewing patterns and manufacturers, plus a small column-style class that only
 * makes a hidden text box. Each grid controller records its table name, status bar and owning
 * module in its constructor, picks a chart type, and in InitializeVariables maps the base class's
 * generic COLUMNNAME_* and ID-field names onto its own table's fields. Add, Update and Delete go
 * through a fresh helper object for that table, acting on the shared dataTable, and then refresh
 * the menus from the view that EnableMenuItems_Tools last stored. Save writes the main table first
 * and moves on to column data and linked tables only while each step succeeds. The pattern and
 * manufacturer controllers also keep link and folder tables in step, and copy deleted flags onto
 * those rows just before saving.
 */
namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.DatagridController
{
    using System.Windows.Forms;
    using System;
    using System.Data;
    using System.Drawing;
    using QuanoLix.easySuite.easyModules.easySewingPatterns;
    using QuanoLix.easySuite.Views.StatusBarView;
    using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;

    /// <summary>
    /// Grid controller for category items. It is a flat table: InitializeVariables sets no parent
    /// ID field and clears the grandparent one.
    /// </summary>
    public class CategoryItemDatagridController : IDatagridController
    {
        private const string MODULENAME = "CategoryItemDatagridController.cs";

        /// <summary>
        /// CurrentChartType is set first, and SetChartTypeID comes last, so that call runs with the
        /// CategoryItems chart type already in place.
        /// </summary>
        public CategoryItemDatagridController(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            this.TableName = tableName;
            this.suiteStatusBar = suitestatusbar;
            this.currentModule = currentmodule;
            this.CurrentChartType = IDatagridController.ChartTypes.CategoryItems;
            this.SetChartTypeID();
        }

        /// <summary>
        /// Maps the base class's generic column names onto CategoryItems fields. The item ID serves
        /// as both the record ID and the row ID. The program directory is set before the edition
        /// type is parsed, and column widths are set up once all names are known.
        /// </summary>
        public override void InitializeVariables()
        {
            CategoryItems categoryItems = new CategoryItems();
            this.COLUMNNAME_ID = categoryItems.FIELD_CATEGORYITEMID;
            this.COLUMNNAME_ROWID = categoryItems.FIELD_CATEGORYITEMID;
            this.COLUMNNAME_NAME = categoryItems.FIELD_CATEGORYITEMNAME;
            this.COLUMNNAME_LASTUPDATED = categoryItems.FIELD_CATEGORYITEMLASTUPDATED;
            this.COLUMNNAME_ISDELETED = categoryItems.FIELD_CATEGORYITEMISDELETED;
            this.SetProgramDirectory();
            // Enum.Parse is case-sensitive here. It throws if CurrentEditionTypeName is null or is
            // not the name of an EditionType member.
            this.CurrentEditionType = (IDatagridController.EditionType) Enum.Parse(typeof(IDatagridController.EditionType), this.CurrentEditionTypeName);
            this.CurrentIDFieldName = categoryItems.FIELD_CATEGORYITEMID;
            this.CurrentGrandparentIDFieldName = "";
            this.initializeColumnWidths();
            categoryItems = null;
        }

        /// <summary>
        /// Save is offered only when isDirty is true. Add to grid, reverse select and factory reset
        /// stay off, and load, filter and print stay on.
        /// </summary>
        public override void EnableMenuItems_File(bool isDirty)
        {
            bool showModule = true;
            bool showSave = isDirty;
            bool showLoad = true;
            bool showAddToGrid = false;
            bool showApplyFilter = true;
            bool showClearFilter = true;
            bool showReverseSelect = false;
            bool showPrint = true;
            bool showFactoryReset = false;
            // Without a file menu utility the call is skipped, and the file menu keeps whatever
            // state it had before.
            if (this.currentModule.fileMenuUtility != null)
            {
                this.currentModule.fileMenuUtility.EnableMenuItems(showModule, showSave, showLoad, showAddToGrid, showApplyFilter, showClearFilter, showReverseSelect, showPrint, showFactoryReset);
            }
        }

        /// <summary>
        /// System-table layout: record creation, editing, reordering, deleting and purging are all
        /// off, while selecting, sorting, searching and filtering are on. The view passed in is
        /// stored in CurrentDataView, and Add, Update and Delete later refresh the menus from it.
        /// </summary>
        public override void EnableMenuItems_Tools(DataView currentDataView)
        {
            this.EnableMenuItems_Tools_SystemTables();
            bool showModule = true;
            bool showNew = false;
            bool showRecordNew = false;
            bool showRecordEdit = false;
            bool showReorder = false;
            bool showDelete = false;
            bool showUndelete = false;
            bool showPurgeDeleted = false;
            bool showSelectAll = true;
            bool showSelectNone = true;
            bool showSelectReverse = true;
            bool showSort = true;
            bool showSearch = true;
            bool showFilter = true;
            bool showDetails = false;
            bool showPics = false;
            bool showApplyFilter = false;
            bool showClearFilter = false;
            bool showSkin = false;
            bool showOptions = false;
            this.CurrentDataView = currentDataView;
            // An empty view turns off Select All, None and Reverse. A null view skips this check,
            // so those three stay on.
            if (this.CurrentDataView != null && this.CurrentDataView.Count == 0)
            {
                showSelectAll = false;
                showSelectNone = false;
                showSelectReverse = false;
            }
            if (currentModule != null)
            {
                currentModule.EnableMenuItems_Tools(showModule, showNew, showRecordNew, showRecordEdit, showReorder, showDelete, showUndelete, showPurgeDeleted, showSelectAll, showSelectNone, showSelectReverse, showSort, showSearch, showFilter, showDetails, showPics, showApplyFilter, showClearFilter, showSkin, showOptions);
            }

        }

        /// <summary>
        /// Adds a category item to the shared dataTable through CategoryItems.Add, passing
        /// DateTime.Now along with the caller's values. The menus are then refreshed against the
        /// stored view.
        /// </summary>
        public override void Add(int categoryID, string name, string description, int parentid, string imagefilename, string embeddedimage)
        {
            CategoryItems categoryItems = new CategoryItems();
            bool flag = categoryItems.Add(this.dataTable, categoryID, name, description, parentid, DateTime.Now, imagefilename, embeddedimage);
            DataRow dr = categoryItems.Find(this.dataTable, name);
            // Uses the view that EnableMenuItems_Tools last stored, so the enabled items match the
            // grid's current rows.
            this.EnableMenuItems(this.CurrentDataView);
            categoryItems = null;
        }

        /// <summary>
        /// Changes the item with ID categoryItemID in place and returns the same dataTable
        /// instance, so the caller can rebind to it.
        /// </summary>
        public override DataTable Update(int categoryItemID, int categoryID, string name, string description, int parentid, string imagefilename, string embeddedimage)
        {
            CategoryItems categoryItems = new CategoryItems();
            bool flag = categoryItems.Change(this.dataTable, categoryItemID, categoryID, name, description, parentid, DateTime.Now, imagefilename, embeddedimage);
            this.EnableMenuItems(this.CurrentDataView);
            categoryItems = null;
            return this.dataTable;
        }

        /// <summary>
        /// Removes the item with ID categoryItemID from dataTable through CategoryItems.Remove,
        /// then refreshes the menus.
        /// </summary>
        public override void Delete(int categoryItemID)
        {
            CategoryItems categoryItems = new CategoryItems();
            bool flag = categoryItems.Remove(this.dataTable, categoryItemID);
            this.EnableMenuItems(this.CurrentDataView);
            categoryItems = null;
        }

        /// <summary>
        /// Writes the table, and only if that succeeds writes the column data. The result is false
        /// if either step fails. The module's available panel is refreshed in every case, even
        /// after a failed save.
        /// </summary>
        public override bool Save()
        {
            bool retVal = false;
            CategoryItems categoryItems = new CategoryItems();

            retVal = categoryItems.Save(this.dataTable);
            if (retVal)
            {
                retVal = this.SaveColumnData();
            }
            if (currentModule != null)
            {
                currentModule.UpdateAvailablePanel();
            }

            categoryItems = null;
            return retVal;
        }
    }
    /// <summary>
    /// Grid controller for column definitions. Each row has a mapping name, width and alignment,
    /// and belongs to a chart type through its chart type ID, which serves as the parent ID.
    /// </summary>
    public class ColumnDatagridController : IDatagridController
    {
        private const string MODULENAME = "ColumnDatagridController.cs";

        public ColumnDatagridController(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            this.TableName = tableName;
            this.suiteStatusBar = suitestatusbar;
            this.currentModule = currentmodule;
            this.CurrentChartType = IDatagridController.ChartTypes.Columns;
            this.SetChartTypeID();
        }

        public override void InitializeVariables()
        {
            Columns columns = new Columns();
            // InitializeCategoryInfo runs before any field mapping, unlike in the other
            // controllers here.
            this.InitializeCategoryInfo();
            this.COLUMNNAME_PARENTID = columns.FIELD_COLUMNCHARTTYPEID;
            this.COLUMNNAME_ID = columns.FIELD_COLUMNID;
            this.COLUMNNAME_ROWID = columns.FIELD_COLUMNID;
            this.COLUMNNAME_NAME = columns.FIELD_COLUMNNAME;
            this.COLUMNNAME_MAPPINGNAME = columns.FIELD_COLUMNMAPPINGNAME;
            this.COLUMNNAME_WIDTH = columns.FIELD_COLUMNWIDTH;
            this.COLUMNNAME_ALIGNMENT = columns.FIELD_COLUMNALIGNMENT;
            this.COLUMNNAME_ISDELETED = columns.FIELD_COLUMNISDELETED;
            this.SetProgramDirectory();
            this.CurrentEditionType = (IDatagridController.EditionType)Enum.Parse(typeof(IDatagridController.EditionType), this.CurrentEditionTypeName);
            this.CurrentIDFieldName = columns.FIELD_COLUMNID;
            // Rows are grouped under their chart type: the chart type ID is the parent field, and
            // there is no grandparent.
            this.CurrentParentIDFieldName = columns.FIELD_COLUMNCHARTTYPEID;
            this.CurrentGrandparentIDFieldName = "";
            this.initializeColumnWidths();
            columns = null;
        }

        public override void EnableMenuItems_File(bool isDirty)
        {
            bool showModule = true;
            bool showSave = isDirty;
            bool showLoad = true;
            bool showAddToGrid = false;
            bool showApplyFilter = true;
            bool showClearFilter = true;
            bool showReverseSelect = false;
            bool showPrint = true;
            bool showFactoryReset = false;
            // Both the module and its file menu utility must exist. Otherwise the file menu is
            // left untouched.
            if (this.currentModule != null && this.currentModule.fileMenuUtility != null)
            {
                this.currentModule.fileMenuUtility.EnableMenuItems(showModule, showSave, showLoad, showAddToGrid, showApplyFilter, showClearFilter, showReverseSelect, showPrint, showFactoryReset);
            }
        }

        /// <summary>
        /// Same system-table menu layout as the category item grid: selecting, sorting, searching
        /// and filtering are on, and record editing is off.
        /// </summary>
        public override void EnableMenuItems_Tools(DataView currentDataView)
        {
            this.EnableMenuItems_Tools_SystemTables();
            bool showModule = true;
            bool showNew = false;
            bool showRecordNew = false;
            bool showRecordEdit = false;
            bool showReorder = false;
            bool showDelete = false;
            bool showUndelete = false;
            bool showPurgeDeleted = false;
            bool showSelectAll = true;
            bool showSelectNone = true;
            bool showSelectReverse = true;
            bool showSort = true;
            bool showSearch = true;
            bool showFilter = true;
            bool showDetails = false;
            bool showPics = false;
            bool showApplyFilter = false;
            bool showClearFilter = false;
            bool showSkin = false;
            bool showOptions = false;
            this.CurrentDataView = currentDataView;
            if (this.CurrentDataView != null && this.CurrentDataView.Count == 0)
            {
                showSelectAll = false;
                showSelectNone = false;
                showSelectReverse = false;
            }
            if (currentModule != null)
            {
                currentModule.EnableMenuItems_Tools(showModule, showNew, showRecordNew, showRecordEdit, showReorder, showDelete, showUndelete, showPurgeDeleted, showSelectAll, showSelectNone, showSelectReverse, showSort, showSearch, showFilter, showDetails, showPics, showApplyFilter, showClearFilter, showSkin, showOptions);
            }

        }

        /// <summary>
        /// Appends a column definition, then looks it up by name to read its generated ID. If no
        /// row of that name is found, columnID stays 0.
        /// </summary>
        public override void Add(int charttypeid, string mappingname, string name, int width, string alignment)
        {
            Columns columns = new Columns();
            bool flag = columns.Add(this.dataTable, charttypeid, mappingname, name, width, alignment);
            int columnID = 0;
            DataRow dr = columns.Find(this.dataTable, name);
            if (dr != null)
            {
                // The ID is read through ToString and Convert.ToInt32, so a DBNull value gives an
                // empty string, and Convert.ToInt32 throws FormatException on it.
                columnID = Convert.ToInt32(dr[columns.FIELD_COLUMNID].ToString());
            }
            this.EnableMenuItems(this.CurrentDataView);
            columns = null;
        }

        /// <summary>
        /// Changes the column with ID columnid in place and returns the same dataTable for
        /// rebinding.
        /// </summary>
        public override DataTable Update(int columnid, int charttypeid, string mappingname, string name, int width, string alignment)
        {
            Columns columns = new Columns();
            bool flag = columns.Change(this.dataTable, columnid, charttypeid, mappingname, name, width, alignment);
            this.EnableMenuItems(this.CurrentDataView);
            columns = null;
            return this.dataTable;
        }

        /// <summary>
        /// Removes the column with ID columnID through Columns.Remove, then refreshes the menus
        /// against the stored view.
        /// </summary>
        public override void Delete(int columnID)
        {
            Columns columns = new Columns();
            bool flag = columns.Remove(this.dataTable, columnID);
            this.EnableMenuItems(this.CurrentDataView);
            columns = null;
        }

        /// <summary>
        /// Writes the column table, then the column data only if that succeeded. Unlike the
        /// category item grid, no module panel is refreshed afterwards.
        /// </summary>
        public override bool Save()
        {
            bool retVal = false;
            Columns columns = new Columns();

            retVal = columns.Save(this.dataTable);
            if (retVal)
            {
                retVal = this.SaveColumnData();
            }
            columns = null;
            return retVal;
        }
    }
    /// <summary>
    /// Holds only a hidden TextBox in the base class's _textBox field. It has two constructors: the
    /// second one also sets whether the box can be edited.
    /// </summary>
    public class ColumnStyleController : IDatagridController
    {
        private const string MODULENAME = "ColumnStyleController.cs";
        public ColumnStyleController()
        {
            this._textBox = new TextBox();
            this._textBox.Visible = false;
        }

        public ColumnStyleController(bool readOnly)
        {
            this._textBox = new TextBox();
            this._textBox.Visible = false;
            // With ReadOnly set to true, the user can select text in the box but not change it.
            this._textBox.ReadOnly = readOnly;
        }
    }
    /// <summary>
    /// Grid controller for sewing patterns. Each pattern has its manufacturer as parent. Add also
    /// links a new pattern to its manufacturer's category item, and Save writes the patterns and
    /// then column data, category links, keywords and images, in that order.
    /// </summary>
    public class SewingPatternDatagridController : IDatagridController
    {
        private const string MODULENAME = "SewingPatternDatagridController.cs";

        public SewingPatternDatagridController(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            this.TableName = tableName;
            this.suiteStatusBar = suitestatusbar;
            this.currentModule = currentmodule;
            this.CurrentChartType = IDatagridController.ChartTypes.SewingPatterns;
            this.SetChartTypeID();
        }

        public override void InitializeVariables()
        {
            SewingPatterns sewingPatterns = new SewingPatterns();
            this.COLUMNNAME_ID = sewingPatterns.FIELD_SEWINGPATTERNID;
            this.COLUMNNAME_ROWID = sewingPatterns.FIELD_SEWINGPATTERNID;
            this.COLUMNNAME_NAME = sewingPatterns.FIELD_SEWINGPATTERNNAME;
            this.COLUMNNAME_LASTUPDATED = sewingPatterns.FIELD_SEWINGPATTERNLASTUPDATED;
            this.COLUMNNAME_ISDELETED = sewingPatterns.FIELD_SEWINGPATTERNISDELETED;
            this.SetProgramDirectory();
            this.CurrentEditionType = (IDatagridController.EditionType)Enum.Parse(typeof(IDatagridController.EditionType), this.CurrentEditionTypeName);
            this.CurrentIDFieldName = sewingPatterns.FIELD_SEWINGPATTERNID;
            // The manufacturer ID is the parent field, which ties each pattern row to the
            // manufacturers grid.
            this.CurrentParentIDFieldName = sewingPatterns.FIELD_SEWINGPATTERNMANUFACTURERID;
            this.CurrentGrandparentIDFieldName = "";
            this.initializeColumnWidths();
            sewingPatterns = null;
        }

        /// <summary>
        /// Same file menu rule as the other grids: Save follows isDirty, and load, filter and print
        /// stay on.
        /// </summary>
        public override void EnableMenuItems_File(bool isDirty)
        {
            bool showModule = true;
            bool showSave = isDirty;
            bool showLoad = true;
            bool showAddToGrid = false;
            bool showApplyFilter = true;
            bool showClearFilter = true;
            bool showReverseSelect = false;
            bool showPrint = true;
            bool showFactoryReset = false;
            if (this.currentModule.fileMenuUtility != null)
            {
                this.currentModule.fileMenuUtility.EnableMenuItems(showModule, showSave, showLoad, showAddToGrid, showApplyFilter, showClearFilter, showReverseSelect, showPrint, showFactoryReset);
            }
        }

        /// <summary>
        /// Same system-table tools layout: only selecting, sorting, searching and filtering are
        /// offered.
        /// </summary>
        public override void EnableMenuItems_Tools(DataView currentDataView)
        {
            this.EnableMenuItems_Tools_SystemTables();
            bool showModule = true;
            bool showNew = false;
            bool showRecordNew = false;
            bool showRecordEdit = false;
            bool showReorder = false;
            bool showDelete = false;
            bool showUndelete = false;
            bool showPurgeDeleted = false;
            bool showSelectAll = true;
            bool showSelectNone = true;
            bool showSelectReverse = true;
            bool showSort = true;
            bool showSearch = true;
            bool showFilter = true;
            bool showDetails = false;
            bool showPics = false;
            bool showApplyFilter = false;
            bool showClearFilter = false;
            bool showSkin = false;
            bool showOptions = false;
            this.CurrentDataView = currentDataView;
            if (this.CurrentDataView != null && this.CurrentDataView.Count == 0)
            {
                showSelectAll = false;
                showSelectNone = false;
                showSelectReverse = false;
            }
            if (currentModule != null)
            {
                currentModule.EnableMenuItems_Tools(showModule, showNew, showRecordNew, showRecordEdit, showReorder, showDelete, showUndelete, showPurgeDeleted, showSelectAll, showSelectNone, showSelectReverse, showSort, showSearch, showFilter, showDetails, showPics, showApplyFilter, showClearFilter, showSkin, showOptions);
            }
        }

        /// <summary>
        /// Returns the pattern add's result, or the link result when a category item is found. For
        /// example, if the new pattern gets ID 12 and its manufacturer's category item is 5, the
        /// result of AddModuleItemToCategoryItem(12, 5) is returned. With category item 0, the
        /// result of SewingPatterns.Add is returned unchanged.
        /// </summary>
        public override bool Add(int manufacturerid, string number, string name, string description, int ratingid, string imagefilename, string embeddedimage)
        {
            SewingPatterns sewingPatterns = new SewingPatterns();
            // The add result decides whether the last row of the helper's currentDataTable is read
            // for the new ID.
            bool retVal = sewingPatterns.Add(this.dataTable, manufacturerid,number, name, description, ratingid);
            
            int patternID = 0;
            // The new pattern is the row Add appended, which holds its generated ID (found by name,
            // a pattern of that name added and undone before came first). If the add fails,
            // patternID stays 0.
            DataRow dr = retVal ? sewingPatterns.currentDataTable.Rows[sewingPatterns.currentDataTable.Rows.Count - 1] : null;
            if (dr != null)
            {
                // The ID is read through ToString and Convert.ToInt32, as in the other
                // controllers.
                patternID = Convert.ToInt32(dr[sewingPatterns.FIELD_SEWINGPATTERNID].ToString());
            }
            // The pattern is linked to the category item that has the same name as its
            // manufacturer. This relies on AddRow in the manufacturer grid having created that
            // item; a manufacturer without one gives 0, and no link is added then (a link to
            // folder 0 kept the pattern from opening in its form).
            string manufacturerName = this.GetManufacturerName(manufacturerid);
            int categoryItemID = this.GetCategoryItemID(manufacturerName);
            if (categoryItemID != 0)
            {
                retVal = this.AddModuleItemToCategoryItem(patternID, categoryItemID);
            }
            // Menus are refreshed whether or not the add or the link succeeded.
            this.EnableMenuItems(this.CurrentDataView);
            sewingPatterns = null;
            return retVal;
        }

        /// <summary>
        /// Passes the caller's values to SewingPatterns.Change for the row sewingPatternID, and
        /// returns the same dataTable for rebinding.
        /// </summary>
        public override DataTable Update(int sewingPatternID, int manufacturerid, string name, string url, string description, int ratingid, string imagefilename, string embeddedimage)
        {
            SewingPatterns sewingPatterns = new SewingPatterns();
            bool retVal = sewingPatterns.Change(this.dataTable, sewingPatternID, manufacturerid, name, url, description, ratingid);
            this.EnableMenuItems(this.CurrentDataView);
            sewingPatterns = null;
            return this.dataTable;
        }

        /// <summary>
        /// Removes the pattern with ID sewingPatternID through SewingPatterns.Remove, then
        /// refreshes the menus.
        /// </summary>
        public override void Delete(int sewingPatternID)
        {
            SewingPatterns sewingPatterns = new SewingPatterns();
            bool retVal = sewingPatterns.Remove(this.dataTable, sewingPatternID);
            this.EnableMenuItems(this.CurrentDataView);
            sewingPatterns = null;
        }

        /// <summary>
        /// Each step runs only while every earlier one succeeded, so the first failure skips the
        /// rest and returns false. For example, if the pattern save succeeds but SaveColumnData
        /// fails, the links, keywords and images are not written.
        /// </summary>
        public override bool Save()
        {
            bool retVal = false;
            SewingPatterns sewingPatterns = new SewingPatterns();

            retVal = sewingPatterns.Save(this.dataTable);
            if (retVal)
            {
                retVal = this.SaveColumnData();
            }
            if (retVal)
            {
                // A link added this session takes its pattern's deleted flag, so the link of a
                // pattern whose Add was undone is not stored either (UserModuleItemCategoryItems.SaveData).
                if (this.moduleItemCategoryItemsDataTable != null)
                {
                    ModuleItemCategoryItems moduleItemCategoryItems = new ModuleItemCategoryItems();
                    // An empty filter and sort with DataViewRowState.Added picks only the link
                    // rows added since the table last accepted its changes. The link's module item
                    // ID holds the pattern ID.
                    foreach (DataRow link in this.moduleItemCategoryItemsDataTable.Select("", "", DataViewRowState.Added))
                    {
                        // Finds the pattern by its ID, using the same Convert.ToInt32 of the
                        // string form.
                        DataRow pattern = sewingPatterns.Find(this.dataTable, Convert.ToInt32(link[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMMODULEITEMID].ToString()));
                        if (pattern != null)
                        {
                            // If no matching pattern is found, the link keeps its own deleted
                            // flag.
                            link[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMISDELETED] = pattern[sewingPatterns.FIELD_SEWINGPATTERNISDELETED];
                        }
                    }
                }
                // The link data is saved even when no link table was loaded. In that case only the
                // flag copying above is skipped.
                retVal = this.SaveModuleItemCategoryItemData();
            }
            if (retVal)
            {
                retVal = this.SaveModuleItemKeywordData();
            }
            if (retVal)
            {
                retVal = this.SaveModuleItemImageData();
            }

            sewingPatterns = null;
            return retVal;
        }

        /// <summary>
        /// Looks up a pattern in dataTable by lineID together with its name, and returns the row or
        /// null.
        /// </summary>
        public override DataRow Find(int lineID, string sewingPatternName)
        {
            DataRow dr = null;
            SewingPatterns sewingPatterns = new SewingPatterns();

            dr = sewingPatterns.Find(this.dataTable, lineID, sewingPatternName);

            sewingPatterns = null;
            return dr;
        }
    }
    /// <summary>
    /// Grid controller for manufacturers, the top-level table: it is also its own parent table.
    /// Adding a maker also creates its module link and a category item folder with the same name,
    /// and deleting one removes the link. Save writes all three tables.
    /// </summary>
    public class ManufacturerDatagridController : IDatagridController
    {
        private const string MODULENAME = "ManufacturerDatagridController.cs";
        // The live links DeleteRow removed: each Save gives them their maker's deleted flag, so the link of a
        // maker whose Delete was undone is stored live again (a Save in between accepts the changes).
        private System.Collections.Generic.List<DataRow> removedLinks = new System.Collections.Generic.List<DataRow>();
        public ManufacturerDatagridController(string tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule, Form mdiparent)
        {
            this.TableName = tableName;
            this.ParentTableName = tableName;
            this.suiteStatusBar = suitestatusbar;
            this.currentModule = currentmodule;
            // The MDI parent form is kept only in the base class's mdiParent field.
            this.mdiParent = mdiparent;
            this.CurrentChartType = IDatagridController.ChartTypes.Manufacturers;
            this.SetChartTypeID();
        }

        /// <summary>
        /// Here the program directory and edition type are set before the field mapping. No parent
        /// or grandparent field is used, because manufacturers sit at the top of the hierarchy.
        /// </summary>
        public override void InitializeVariables()
        {
            this.SetProgramDirectory();
            this.SetCurrentEditionType();
            Manufacturers manufacturers = new Manufacturers();
            this.COLUMNNAME_ID = manufacturers.FIELD_MANUFACTURERID;
            this.COLUMNNAME_ROWID = manufacturers.FIELD_MANUFACTURERID;
            this.COLUMNNAME_NAME = manufacturers.FIELD_MANUFACTURERNAME;
            this.COLUMNNAME_DESCRIPTION = manufacturers.FIELD_MANUFACTURERDESCRIPTION;
            this.COLUMNNAME_WEBSITEURL = manufacturers.FIELD_MANUFACTURERWEBSITEURL;
            this.COLUMNNAME_ISDELETED = manufacturers.FIELD_MANUFACTURERISDELETED;
            this.CurrentIDFieldName = manufacturers.FIELD_MANUFACTURERID;
            this.CurrentParentIDFieldName = "";
            this.CurrentGrandparentIDFieldName = "";
            this.InitializeColumnWidths();
            manufacturers = null;
        }

        /// <summary>
        /// Adds a maker, links it to the current module, and creates a category item folder named
        /// after it under the "SewingPatterns" category. The view's AllowNew is switched on for the
        /// add and off again afterwards, and the grid is then marked dirty so it can be saved.
        /// </summary>
        public override void AddRow(string name, string websiteurl, string description)
        {
            if (this.CurrentDataView != null)
            {
                this.CurrentDataView.AllowNew = true;    //so the filter doesn't remove the new record
            }

            Manufacturers manufacturers = new Manufacturers(this.dataTable);
            ModuleManufacturers moduleManufacturers = new ModuleManufacturers();
            CategoryItems categoryItems = new CategoryItems();

            // This Manufacturers helper wraps dataTable, so Add takes no table argument.
            bool retVal = manufacturers.Add(name, websiteurl, description);
            // The maker linked is the row Add appended (found by name, a maker of that name added
            // and undone before came first); if the add fails, nothing is linked.
            DataRow dr = retVal ? manufacturers.currentDataTable.Rows[manufacturers.currentDataTable.Rows.Count - 1] : null;

            if (dr != null)
            {
                int id = Convert.ToInt32(dr[manufacturers.FIELD_MANUFACTURERID].ToString());

                // The module's link table is loaded once, on the first add or delete, and the
                // cached table is reused after that.
                if (this.moduleManufacturersDataTable == null)
                {
                    this.moduleManufacturersDataTable = moduleManufacturers.LoadByModule(currentModule.currentModuleID);
                }
                retVal = moduleManufacturers.Add(moduleManufacturersDataTable, currentModule.currentModuleID, id);
                if (this.categoryItemsDataTable == null)
                {
                    // The category items are also loaded once per controller, and the folder below
                    // is added to this cached table, which Save later writes.
                    this.categoryItemsDataTable = categoryItems.LoadByModule(this.currentModule.currentModuleID);
                }
                int categoryid = this.GetCategoryID("SewingPatterns");
                string xml = "";
                string urlarguments = "";
                // The folder takes the maker's name and parent 0. That name is what the pattern
                // controller's Add later looks up to link a pattern.
                retVal = categoryItems.Add(this.categoryItemsDataTable, categoryid, name, description, 0, DateTime.Now, xml, urlarguments);
            }

            if (this.CurrentDataView != null)
            {
                // AllowNew is turned off again whether or not the add succeeded.
                this.CurrentDataView.AllowNew = false;
            }
            this.IsDirty = true;    //so the save button is enabled

            this.EnableMenuItems(this.CurrentDataView);
            if (currentModule != null)
            {
                currentModule.EnableOptionsPanelButtons();  //this enables the gridview save button
            }
            manufacturers = null;
            moduleManufacturers = null;
            categoryItems = null;
        }

        /// <summary>
        /// Removes the maker, then removes its module link only if the maker removal succeeded. The
        /// link row is recorded in removedLinks first, so Save can give it the maker's deleted
        /// flag. The module is told about unsaved manufacturers for this chart type.
        /// </summary>
        public override void DeleteRow(int id)
        {
            Manufacturers manufacturers = new Manufacturers(this.dataTable);
            ModuleManufacturers moduleManufacturers = new ModuleManufacturers();

            bool retVal = manufacturers.Remove(this.dataTable, id);
            if (this.moduleManufacturersDataTable == null)
            {
                this.moduleManufacturersDataTable = moduleManufacturers.LoadByModule(currentModule.currentModuleID);
            }
            if (retVal)
            {
                // Pointing the helper at the cached table makes Find search the same rows that
                // Remove acts on.
                moduleManufacturers.currentDataTable = this.moduleManufacturersDataTable;
                DataRow link = moduleManufacturers.Find(this.currentModule.currentModuleID, id);
                if (link != null)
                {
                    // The link is recorded before Remove runs, while it is still the live row that
                    // Find returned.
                    this.removedLinks.Add(link);
                }
                moduleManufacturers.Remove(this.moduleManufacturersDataTable, this.currentModule.currentModuleID, id);
            }
            this.IsDirty = true;    //so the save button is enabled
            if (currentModule != null)
            {
                currentModule.UpdateUnsavedManufacturers(this.CurrentChartTypeID);
            }
            this.EnableMenuItems(this.CurrentDataView);
            if (currentModule != null)
            {
                currentModule.EnableOptionsPanelButtons();      //this enables the gridview save button
            }
            manufacturers = null;
            moduleManufacturers = null;
        }

        /// <summary>
        /// Builds five header rows, each with four fields: text, font name, font size and font
        /// style. Every row starts empty in the default font, regular style. Row 1 reads
        /// "Manufacturers", bold, at the default size times largeMultiplier; for example, 10 times
        /// 1.5 gives 15. Row 2 is a rule, and rows 0, 3 and 4 stay empty.
        /// </summary>
        public override void SetHeaderInfo()
        {
            string emptyLine = "";
            string dashes = "_";
            // The separator character is taken from the one-character string, so the rule and its
            // fill character are the same.
            char dash = System.Convert.ToChar(dashes);
            int nameindex = 0;
            int fontnameindex = 1;
            int fontsizeindex = 2;
            int fontstyleindex = 3;
            string defaultFontName = this.GetDefaultFontName();
            decimal defaultFontSize = this.GetDefaultFontSize();
            this.pageHeaderRowsCount = 5;
            this.pageHeaderRows = new string[this.pageHeaderRowsCount, 4];
            for (int i = 0; i < this.pageHeaderRowsCount; i++)
            {
                this.pageHeaderRows[i, nameindex] = emptyLine;
                this.pageHeaderRows[i, fontnameindex] = defaultFontName;
                this.pageHeaderRows[i, fontsizeindex] = Convert.ToString(defaultFontSize);
                this.pageHeaderRows[i, fontstyleindex] = Convert.ToString(FontStyle.Regular);
            }

            int j = 0;
            string fontsize = Convert.ToString(defaultFontSize * (decimal)this.largeMultiplier);
            this.pageHeaderRows[j, nameindex] = emptyLine;
            j++;
            this.pageHeaderRows[j, nameindex] = "Manufacturers";
            this.pageHeaderRows[j, fontsizeindex] = fontsize;
            this.pageHeaderRows[j, fontstyleindex] = Convert.ToString(FontStyle.Bold);
            j++;
            // Padding the one-character string to a total width of 150 gives a line of 150
            // underscores.
            this.pageHeaderRows[j, nameindex] = dashes.PadRight(150, dash);
            j++;
            this.pageHeaderRows[j, nameindex] = emptyLine;
            j++;
            this.pageHeaderRows[j, nameindex] = emptyLine;
            // After the last step j equals 5, which is pageHeaderRowsCount, so each row has been
            // visited once.
            j++;
        }

        /// <summary>
        /// Builds the view's row filter. Rows whose ID is 0 are always hidden, and when showDeleted
        /// is false, deleted rows are hidden too; for example: Convert(id, 'System.Int32') &lt;&gt;
        /// 0 and Convert(isdeleted, 'System.Boolean') = false. The deleted column is shown as
        /// "Deleted?", 75 wide, or hidden with width 0.
        /// </summary>
        public override void ApplyFilter(bool showDeleted)
        {
            Manufacturers manufacturers = new Manufacturers(this.dataTable);

            if (CurrentDataView != null)
            {
                //remove new/incomplete records
                if (this.CurrentDataView.Table.Columns.Contains(this.COLUMNNAME_ID))
                {
                    // Assigning the filter here replaces any earlier filter rather than adding to
                    // it.
                    this.rowFilter = "Convert(" + this.COLUMNNAME_ID + ", 'System.Int32') <> 0";
                }
                if (showDeleted)
                {
                    DataGridColumnStyle colstyle = this.GetColumnStyle(this.COLUMNNAME_ISDELETED);
                    if (colstyle != null)
                    {
                        colstyle.HeaderText = "Deleted?";
                        colstyle.Width = 75;
                    }
                }
                else
                {
                    if (this.CurrentDataView.Table.Columns.Contains(manufacturers.FIELD_MANUFACTURERISDELETED))
                    {
                        // The deleted-rows condition is appended with " and" to the ID condition
                        // built above.
                        this.rowFilter += " and Convert(" + manufacturers.FIELD_MANUFACTURERISDELETED + ", 'System.Boolean') = false";
                    }
                    DataGridColumnStyle colstyle = this.GetColumnStyle(this.COLUMNNAME_ISDELETED);
                    if (colstyle != null)
                    {
                        colstyle.HeaderText = "";
                        colstyle.Width = 0;
                    }
                }
                if (this.CurrentDataView != null)
                {
                    this.CurrentDataView.RowFilter = rowFilter;
                }
                if (currentModule != null)
                {
                    // The module is told to refresh its chart's unsaved data after each change of
                    // filter.
                    currentModule.UpdateUnsavedDataInChart(this.CurrentChartTypeID);
                }
            }
            // The status bar is updated even when there is no view to filter.
            this.SetStatusBar();
            manufacturers = null;
        }

        public override void EnableMenuItems_File(bool isDirty)
        {
            bool showModule = true;
            bool showSave = isDirty;
            bool showLoad = true;
            bool showAddToGrid = false;
            bool showApplyFilter = true;
            bool showClearFilter = true;
            bool showReverseSelect = false;
            bool showPrint = true;
            bool showFactoryReset = false;
            if (this.currentModule != null && this.currentModule.fileMenuUtility != null)
            {
                this.currentModule.fileMenuUtility.EnableMenuItems(showModule, showSave, showLoad, showAddToGrid, showApplyFilter, showClearFilter, showReverseSelect, showPrint, showFactoryReset);
            }
        }

        /// <summary>
        /// Same system-table tools layout as the other grids; an empty view turns off the three
        /// selection commands.
        /// </summary>
        public override void EnableMenuItems_Tools(DataView currentDataView)
        {
            this.EnableMenuItems_Tools_SystemTables();
            bool showModule = true;
            bool showNew = false;
            bool showRecordNew = false;
            bool showRecordEdit = false;
            bool showReorder = false;
            bool showDelete = false;
            bool showUndelete = false;
            bool showPurgeDeleted = false;
            bool showSelectAll = true;
            bool showSelectNone = true;
            bool showSelectReverse = true;
            bool showSort = true;
            bool showSearch = true;
            bool showFilter = true;
            bool showDetails = false;
            bool showPics = false;
            bool showApplyFilter = false;
            bool showClearFilter = false;
            bool showSkin = false;
            bool showOptions = false;
            this.CurrentDataView = currentDataView;
            if (this.CurrentDataView != null && this.CurrentDataView.Count == 0)
            {
                showSelectAll = false;
                showSelectNone = false;
                showSelectReverse = false;
            }
            if (currentModule != null)
            {
                currentModule.EnableMenuItems_Tools(showModule, showNew, showRecordNew, showRecordEdit, showReorder, showDelete, showUndelete, showPurgeDeleted, showSelectAll, showSelectNone, showSelectReverse, showSort, showSearch, showFilter, showDetails, showPics, showApplyFilter, showClearFilter, showSkin, showOptions);
            }
        }

        /// <summary>
        /// First copies deleted flags onto added folders and onto removed links. Then it writes the
        /// makers, the column data, the module-maker links and the category items, in that order,
        /// each step only if the earlier ones succeeded.
        /// </summary>
        public override bool Save()
        {
            bool retVal = false;
            Manufacturers manufacturers = new Manufacturers();

            // A folder added this session takes the deleted flag of the maker AddRow added with it
            // (the added makers and folders stand in the same order), so the folder of a maker whose
            // Add was undone, or that was deleted, is not stored either (UserCategoryItems.SaveData).
            if (this.categoryItemsDataTable != null)
            {
                CategoryItems categoryItems = new CategoryItems();
                // Folders are paired with makers by position. For example, if makers A and B were
                // added and B's add was then undone, the second added folder gets B's deleted
                // flag. The loop stops at the shorter of the two arrays.
                DataRow[] addedManufacturers = this.dataTable.Select("", "", DataViewRowState.Added);
                DataRow[] addedFolders = this.categoryItemsDataTable.Select("", "", DataViewRowState.Added);
                for (int i = 0; i < addedFolders.Length && i < addedManufacturers.Length; i++)
                {
                    addedFolders[i][categoryItems.FIELD_CATEGORYITEMISDELETED] = addedManufacturers[i][manufacturers.FIELD_MANUFACTURERISDELETED];
                }
            }
            ModuleManufacturers moduleManufacturers = new ModuleManufacturers();
            foreach (DataRow link in this.removedLinks)
            {
                // The maker is found by the manufacturer ID that the link holds. If that maker is
                // missing, the link's flag is left as it is.
                DataRow maker = manufacturers.Find(this.dataTable, Convert.ToInt32(link[moduleManufacturers.FIELD_MODULEMANUFACTURERMANUFACTURERID].ToString()));
                if (maker != null)
                {
                    link[moduleManufacturers.FIELD_MODULEMANUFACTURERISDELETED] = maker[manufacturers.FIELD_MANUFACTURERISDELETED];
                }
            }

            // The makers are written only after both flag copies, so the link and folder saves
            // that follow see the updated flags.
            retVal = manufacturers.Save(this.dataTable);
            manufacturers = null;               //done with them here
            if (retVal)
            {
                retVal = this.SaveColumnData();
            }
            if (retVal)
            {
                retVal = this.SaveModuleManufacturerData();
            }
            if (retVal)
            {
                retVal = this.SaveCategoryItemData();
            }
            return retVal;
        }

        /// <summary>
        /// Builds the delete confirmation text. Three or more selected rows give "these N
        /// Manufacturers". One or two rows are listed by name from last to first, with " and "
        /// before any name whose index differs from the last selected index. With no selection, or
        /// a null one, the text becomes "Are you sure you want to delete the Manufacturer?".
        /// </summary>
        public override string GetDeleteMessage()
        {
            Manufacturers manufacturers = new Manufacturers();

            string listsep = " and ";
            string fromline = " the ";
            string manufacturerName = " Manufacturer";
            if (this.CurrentSelectedRowIndexes != null)
            {
                int rowCount = this.CurrentSelectedRowIndexes.Length;
                if (rowCount > 2)
                {
                    fromline = " these " + rowCount;
                    manufacturerName = " Manufacturers";
                }
                else
                {
                    //first, get the index of the last row
                    int lastindex = 0;
                    if (this.CurrentSelectedRowIndexes.Length > 0)
                    {
                        lastindex = this.CurrentSelectedRowIndexes[(this.CurrentSelectedRowIndexes.Length - 1)];
                    }
                    // Example: with indexes [2, 5], lastindex is 5, so name 5 is added first, then
                    // " and " and name 2. The noun becomes plural, giving " the Name5 and Name2
                    // Manufacturers".
                    for (int i = (rowCount - 1); i >= 0; i--)
                    {
                        int rowindex = System.Convert.ToInt32(this.CurrentSelectedRowIndexes[i]);
                        if (rowindex != lastindex)
                        {
                            fromline += listsep;
                            manufacturerName = " Manufacturers";
                        }
                        if (this.CurrentDataView != null)
                        {
                            // The indexes are read as positions in the filtered view, not in the
                            // underlying table.
                            fromline += this.CurrentDataView[rowindex][manufacturers.FIELD_MANUFACTURERNAME].ToString();
                        }
                    }
                }
            }
            string message = "Are you sure you want to delete " + fromline + manufacturerName + "?";
            // Joining "delete " with " the" leaves two spaces; this replaces each pair of spaces
            // with one.
            message = message.Replace("  ", " ");
            manufacturers = null;
            return message;
        }

    }
}
