/*
 * Edits the category items table through a datagrid. The constructor records the table name,
 * status bar and module, fixes the chart type and then calls SetChartTypeID. InitializeVariables
 * must run before the grid relies on the column-name slots, because it fills them from the
 * CategoryItems DAO's field names. Add, Update and Delete each hand the shared dataTable to a
 * fresh CategoryItems DAO and then refresh menu state from CurrentDataView, which
 * EnableMenuItems_Tools stores. Save writes that same table, then the column data, then refreshes
 * the module's available panel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.DatagridController;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.DatagridController
{
    public class CategoryItemDatagridController : IDatagridController
    {
        private const String MODULENAME = "CategoryItemDatagridController.cs";

        public CategoryItemDatagridController(String tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            this.TableName = tableName;
            this.suiteStatusBar = suitestatusbar;
            this.currentModule = currentmodule;
            // The chart type is in place before SetChartTypeID runs, so any lookup made there sees
            // the category items type.
            this.CurrentChartType = ChartTypes.CategoryItems;
            SetChartTypeID();
        }

        #region Initialization and Enabling MenuItems Methods
        public override void InitializeVariables()
        {
            // The DAO is created here only to read its field-name members and is dropped at the
            // end of the method.
            QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.CategoryItems catitem = new QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.CategoryItems();
            
            COLUMNNAME_ID = catitem.FIELD_CATEGORYITEMID;
            // Row identity and record identity both use the category item id column.
            COLUMNNAME_ROWID = catitem.FIELD_CATEGORYITEMID;
            COLUMNNAME_NAME = catitem.FIELD_CATEGORYITEMNAME;
            COLUMNNAME_LASTUPDATED = catitem.FIELD_CATEGORYITEMLASTUPDATED;
            COLUMNNAME_ISDELETED = catitem.FIELD_CATEGORYITEMISDELETED;

            SetProgramDirectory();
            // Enum.Parse throws ArgumentException when CurrentEditionTypeName is not the name of
            // an EditionType member, and ArgumentNullException when it is null, so the name must
            // already be set when this method runs.
            CurrentEditionType = (IDatagridController.EditionType)System.Enum.Parse(typeof(IDatagridController.EditionType), CurrentEditionTypeName);

            CurrentIDFieldName = catitem.FIELD_CATEGORYITEMID;
            // No grandparent reference is used for category items, so its field name is empty;
            // this method sets no parent id field name either.
            CurrentGrandparentIDFieldName = "";

            // Widths are initialized only after every column-name slot above has been filled.
            initializeColumnWidths();

            catitem = null;
        }

        /// <summary>
        /// Only Save depends on isDirty; New, Clear, Close, Reload and Send are always enabled and
        /// Purge, Print and Mail always disabled.
        /// </summary>
        public override void EnableMenuItems_File(Boolean isDirty)
        {

            Boolean enableNew = true;
            Boolean enableSave = isDirty;
            Boolean enableClear = true;
            Boolean enablePurge = false;
            Boolean enableClose = true;
            Boolean enableReload = true;
            Boolean enablePrint = false;
            Boolean enableSend = true;
            Boolean enableMail = false;

            if (currentModule.fileMenuUtility != null)
                currentModule.fileMenuUtility.EnableMenuItems(enableNew, enableSave, enableClear, enablePurge, enableClose, enableReload, enablePrint, enableSend, enableMail);
        }

        public override void EnableMenuItems_Tools(DataView currentDataView)
        {
            // Base handling for system tables runs first, then the flags below are sent to the
            // module.
            EnableMenuItems_Tools_SystemTables();

            Boolean enableEditCanFind = true;
            Boolean enableEditCanFindReplace = false;
            Boolean enableEditAdd = false;
            Boolean enableEditEdit = false;
            Boolean enableEditRemove = false;
            Boolean enableEditSort = false;
            Boolean enableEditSelectAll = false;
            Boolean enableEditClearSelection = false;
            Boolean enableToolsSpelling = true;
            Boolean enableToolsTextFormat = true;
            Boolean enableToolsInverseSelection = true;
            Boolean enableToolsShowSelection = true;
            Boolean enableToolsPartialSelection = true;
            Boolean enableToolsFindSelected = true;
            Boolean enableToolsClearFilters = false;
            Boolean enableToolsDefineColumns = false;
            Boolean enableToolsDefineColumnStyles = false;
            Boolean enableToolsSaveColumns = false;
            Boolean enableToolsClearColumns = false;
            Boolean enableToolsColumnChooser = false;
            Boolean enableToolsPrintReport = false;

            // The view is kept so that Add, Update and Delete can pass it back into
            // EnableMenuItems later.
            CurrentDataView = currentDataView;
            if (CurrentDataView != null)
            {
                // Only an empty view turns off Spelling, Text Format and Inverse Selection: a view
                // with 0 rows disables those three, while a null view leaves them enabled just as
                // a view with rows does.
                if (CurrentDataView.Count == 0)
                {
                    enableToolsSpelling = false;
                    enableToolsTextFormat = false;
                    enableToolsInverseSelection = false;
                }
            }
            // Without a module no menu is changed, but CurrentDataView has still been stored.
            if (currentModule != null)
            {
                currentModule.EnableMenuItems_Tools(enableEditCanFind, enableEditCanFindReplace, enableEditAdd, enableEditEdit, enableEditRemove, enableEditSort, enableEditSelectAll, enableEditClearSelection, enableToolsSpelling, enableToolsTextFormat, enableToolsInverseSelection, enableToolsShowSelection, enableToolsPartialSelection, enableToolsFindSelected, enableToolsClearFilters, enableToolsDefineColumns, enableToolsDefineColumnStyles, enableToolsSaveColumns, enableToolsClearColumns, enableToolsColumnChooser, enableToolsPrintReport);
            }
        }
        #endregion

        #region abstract methods from IDatagridController class
        public override void Add(Int32 categoryID, String name, String description, Int32 parentid, String imagefilename, String embeddedimage)
        {
            QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.CategoryItems catitem = new QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.CategoryItems();
            // The new row goes into the in-memory dataTable with the current time as its
            // timestamp; Save later passes the same table to the DAO.
            Boolean success = catitem.Add(dataTable, categoryID, name, description, parentid, DateTime.Now, imagefilename, embeddedimage);
            DataRow currentdatarow = catitem.Find(dataTable, name);

            // Menu state is refreshed from the view stored by the last EnableMenuItems_Tools call,
            // not from the table itself.
            EnableMenuItems(CurrentDataView);

            catitem = null;
        }

        public override DataTable Update(Int32 categoryItemID, Int32 categoryID, String name, String description, Int32 parentid, String imagefilename, String embeddedimage)
        {
            QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.CategoryItems category = new QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.CategoryItems();
            Boolean success = category.Change(dataTable, categoryItemID, categoryID, name, description, parentid, DateTime.Now, imagefilename, embeddedimage);

            EnableMenuItems(CurrentDataView);

            category = null;
            // The returned table is the controller's own dataTable, the same object Change worked
            // on.
            return dataTable;
        }

        public override void Delete(Int32 categoryItemID)
        {
            QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.CategoryItems category = new QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.CategoryItems();
            // Remove works on dataTable by category item id; Save afterwards passes that table to
            // the DAO.
            Boolean success = category.Remove(dataTable, categoryItemID);

            EnableMenuItems(CurrentDataView);

            category = null;
        }

        public override Boolean Save()
        {
            Boolean success = false;
            QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.CategoryItems category = new QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.CategoryItems();
            // Steps run in order and short-circuit: if the table save fails, SaveColumnData is
            // skipped and false is returned, yet the available panel is still updated.
            success = category.Save(dataTable);
            if (success)
                success = SaveColumnData();
            if (currentModule != null)
                currentModule.UpdateAvailablePanel();

            category = null;
            return success;
        }

        #endregion
    }
}
