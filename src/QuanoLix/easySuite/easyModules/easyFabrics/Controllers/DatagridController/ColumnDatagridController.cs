/*
 * Edits the column definitions of a chart type through a datagrid. InitializeVariables first calls
 * InitializeCategoryInfo, then maps the base column-name slots onto the Columns DAO's field names,
 * including mapping name, width and alignment, and makes the chart type id the parent id field, so
 * each column row belongs to a chart type. Add, Update and Delete each pass the shared dataTable
 * to a fresh Columns DAO and then refresh menus from CurrentDataView, which EnableMenuItems_Tools
 * stores. Save writes the table and then the column data, leaving the module's panel as it is.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.DatagridController;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.DatagridController
{
    public class ColumnDatagridController : IDatagridController
    {
        private const String MODULENAME = "ColumnDatagridController.cs";

        public ColumnDatagridController(String tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            this.TableName = tableName;
            this.suiteStatusBar = suitestatusbar;
            this.currentModule = currentmodule;
            // Columns are handled as their own chart type; it is set before SetChartTypeID runs so
            // that call sees this value.
            this.CurrentChartType = ChartTypes.Columns;
            SetChartTypeID();
        }

        #region Initialization and Enabling MenuItems Methods
        public override void InitializeVariables()
        {
            // The DAO serves only as the source of field names here and is released at the end of
            // the method.
            QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Columns column = new QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Columns();

            // Category information is initialized before any column-name slot is assigned.
            InitializeCategoryInfo();
            
            //==================================================================
            // Note: sets display columns on the datagrid
            //==================================================================
            COLUMNNAME_PARENTID = column.FIELD_COLUMNCHARTTYPEID;
            // Row identity and record identity share the column id field.
            COLUMNNAME_ID = column.FIELD_COLUMNID;
            COLUMNNAME_ROWID = column.FIELD_COLUMNID;
            COLUMNNAME_NAME = column.FIELD_COLUMNNAME;
            // These three slots point at the fields holding each column's mapping name, width and
            // alignment.
            COLUMNNAME_MAPPINGNAME = column.FIELD_COLUMNMAPPINGNAME;
            COLUMNNAME_WIDTH = column.FIELD_COLUMNWIDTH;
            COLUMNNAME_ALIGNMENT = column.FIELD_COLUMNALIGNMENT;
            COLUMNNAME_ISDELETED = column.FIELD_COLUMNISDELETED;


            SetProgramDirectory();
            // Enum.Parse throws ArgumentException when CurrentEditionTypeName is not an
            // EditionType member name, and ArgumentNullException when it is null, so that name
            // must be set beforehand.
            CurrentEditionType = (IDatagridController.EditionType)System.Enum.Parse(typeof(IDatagridController.EditionType), CurrentEditionTypeName);

            //==================================================================
            // Note: sets values for the ID fields and the reference fields
            //==================================================================
            CurrentIDFieldName = column.FIELD_COLUMNID;
            // The chart type id field serves as the parent reference, matching the
            // COLUMNNAME_PARENTID slot set above; there is no grandparent level.
            CurrentParentIDFieldName = column.FIELD_COLUMNCHARTTYPEID;
            CurrentGrandparentIDFieldName = "";

            // Widths are initialized only after the column-name slots and ID fields are set.
            initializeColumnWidths();

            column = null;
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

            // Menus change only when both the module and its file menu utility exist; otherwise
            // the call does nothing.
            if (currentModule != null)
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
                // with 0 rows disables those three, while a null view leaves them enabled.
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
        public override void Add(Int32 charttypeid, String mappingname, String name, Int32 width, String alignment)
        {
            QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Columns column = new QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Columns();
            // The column row is added to the in-memory dataTable under the given chart type id.
            Boolean success = column.Add(dataTable, charttypeid, mappingname, name, width, alignment);
            DataRow currentdatarow = column.Find(dataTable, name);
            // The row is looked up by name after adding; when found, its id text goes through
            // Convert.ToInt32, which throws FormatException for text that is not a number.
            if (currentdatarow != null)
            {
                Int32 curid = Convert.ToInt32(currentdatarow[column.FIELD_COLUMNID].ToString());
            }

            // Menu state is refreshed from the view stored by the last EnableMenuItems_Tools call.
            EnableMenuItems(CurrentDataView);

            column = null;
        }

        public override DataTable Update(Int32 columnid, Int32 charttypeid, String mappingname, String name, Int32 width, String alignment)
        {
            QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Columns column = new QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Columns();
            // Change edits the row with this column id in dataTable; the same table object is
            // returned.
            Boolean success = column.Change(dataTable, columnid, charttypeid, mappingname, name, width, alignment);

            EnableMenuItems(CurrentDataView);

            column = null;
            return dataTable;
        }

        public override void Delete(Int32 columnID)
        {
            QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Columns column = new QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Columns();
            // Remove works on dataTable by column id; Save afterwards passes that table to the
            // DAO.
            Boolean success = column.Remove(dataTable, columnID);

            EnableMenuItems(CurrentDataView);

            column = null;
        }

        public override Boolean Save()
        {
            Boolean success = false;
            QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Columns column = new QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Columns();
            // SaveColumnData runs only when the table save succeeded, so a failed table save
            // returns false without touching column data.
            success = column.Save(dataTable);
            if (success)
                success = SaveColumnData();

            column = null;
            return success;
        }

        #endregion
    }
}
