/*
 * Connects the fabric grid to the fabric data-access class, mapping its field names onto the
 * grid's column settings and setting which File and Tools menu items are enabled. Each edit method
 * creates a new Fabrics data-access object, applies the change to the shared in-memory dataTable,
 * and then refreshes the menus using the view stored by the last EnableMenuItems_Tools call. Save
 * writes the table first and then the column layout. Find searches the same table.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.DatagridController;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.DatagridController
{
    /// <summary>
    /// Grid controller for fabrics; each fabric row belongs to a fabric line through its parent ID.
    /// </summary>
    public class FabricDatagridController : IDatagridController
    {
        private const String MODULENAME = "FabricDatagridController.cs";

        /// <summary>
        /// CurrentChartType is set before SetChartTypeID runs, so that call sees the Fabrics chart
        /// type rather than an unset value.
        /// </summary>
        public FabricDatagridController(String tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            this.TableName = tableName;
            this.suiteStatusBar = suitestatusbar;
            this.currentModule = currentmodule;
            this.CurrentChartType = ChartTypes.Fabrics;
            SetChartTypeID();
        }

        #region Initialization and Enabling MenuItems Methods
        public override void InitializeVariables()
        {
            QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Fabrics fabric = new QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Fabrics();
            
            COLUMNNAME_ID = fabric.FIELD_FABRICID;
            // The row ID column and the ID column point to the same fabric ID field, so row
            // lookups and ID lookups resolve to the same column.
            COLUMNNAME_ROWID = fabric.FIELD_FABRICID;
            COLUMNNAME_NAME = fabric.FIELD_FABRICNAME;
            COLUMNNAME_LASTUPDATED = fabric.FIELD_FABRICLASTUPDATED;
            COLUMNNAME_ISDELETED = fabric.FIELD_FABRICISDELETED;

            SetProgramDirectory();
            // Enum.Parse matches the stored name against the EditionType member names,
            // case-sensitively. An unknown name throws ArgumentException and a null name throws
            // ArgumentNullException, either of which stops initialization before the parent field
            // and column widths are set.
            CurrentEditionType = (IDatagridController.EditionType)System.Enum.Parse(typeof(IDatagridController.EditionType), CurrentEditionTypeName);

            CurrentIDFieldName = fabric.FIELD_FABRICID;
            // A fabric's parent is its line, which lets fabrics be filtered by line.
            CurrentParentIDFieldName = fabric.FIELD_FABRICLINEID;
            // Fabrics use a single parent level, the line, so no grandparent field is named.
            CurrentGrandparentIDFieldName = "";

            // Column widths are initialized last, after every field name above has been assigned.
            initializeColumnWidths();

            fabric = null;
        }

        public override void EnableMenuItems_File(Boolean isDirty)
        {

            Boolean enableNew = true;
            // Save follows the dirty flag alone. With isDirty false, Save is greyed out while New,
            // Clear, Close, Reload and Send stay enabled.
            Boolean enableSave = isDirty;
            Boolean enableClear = true;
            // Purge, Print and Mail are disabled for this grid no matter what state it is in.
            Boolean enablePurge = false;
            Boolean enableClose = true;
            Boolean enableReload = true;
            Boolean enablePrint = false;
            Boolean enableSend = true;
            Boolean enableMail = false;

            // currentModule is not null-checked here, unlike in EnableMenuItems_Tools.
            if (currentModule.fileMenuUtility!=null)
                currentModule.fileMenuUtility.EnableMenuItems(enableNew, enableSave, enableClear, enablePurge, enableClose, enableReload, enablePrint, enableSend, enableMail);
        }

        public override void EnableMenuItems_Tools(DataView currentDataView)
        {
            // The system-table tool settings are applied first, and then this method makes its own
            // call to the module with the flags below.
            EnableMenuItems_Tools_SystemTables();

            // Of the Edit items, only Find is enabled. Add, Edit, Remove, Sort and the selection
            // commands stay off in every case.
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

            // The view is kept in CurrentDataView so that Add, Update and Delete can later pass it
            // back to EnableMenuItems without receiving it again.
            CurrentDataView = currentDataView;
            // A null view skips the row-count check, so the spelling, text format and inverse
            // selection tools keep their enabled defaults.
            if (CurrentDataView != null)
            {
                // With no rows, the text tools that act on cell contents are turned off.
                if (CurrentDataView.Count == 0)
                {
                    enableToolsSpelling = false;
                    enableToolsTextFormat = false;
                    enableToolsInverseSelection = false;
                }
            }            
            // Without a module, none of the computed flags are applied anywhere.
            if (currentModule != null)
            {
                currentModule.EnableMenuItems_Tools(enableEditCanFind, enableEditCanFindReplace, enableEditAdd, enableEditEdit, enableEditRemove, enableEditSort, enableEditSelectAll, enableEditClearSelection, enableToolsSpelling, enableToolsTextFormat, enableToolsInverseSelection, enableToolsShowSelection, enableToolsPartialSelection, enableToolsFindSelected, enableToolsClearFilters, enableToolsDefineColumns, enableToolsDefineColumnStyles, enableToolsSaveColumns, enableToolsClearColumns, enableToolsColumnChooser, enableToolsPrintReport);
            }
        }
        #endregion

        #region abstract methods from IDatagridController class
        /// <summary>
        /// Unlike the other controllers, Add here returns the data-layer result so the caller can
        /// react to a failed add.
        /// </summary>
        public override Boolean Add(Int32 lineid, String name, String url, String description, Int32 ratingid, Int32 colorfamilyid, String imagefilename, String embeddedimage)
        {
            QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Fabrics fabric = new QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Fabrics();
            // The fabric is added to the in-memory dataTable only. Nothing reaches storage until
            // Save runs.
            Boolean success = fabric.Add(dataTable, lineid, name, url, description, colorfamilyid, ratingid, imagefilename, embeddedimage);
            // The menus are refreshed with the view stored by the last EnableMenuItems_Tools call.
            // If no view has been stored yet, that refresh receives null.
            EnableMenuItems(CurrentDataView);

            fabric = null;
            return success;
        }

        /// <summary>
        /// The data-layer result is dropped; the caller always gets the in-memory table back.
        /// </summary>
        public override DataTable Update(Int32 fabricID, Int32 lineid, String name, String url, String description, Int32 ratingid, Int32 colorfamilyid, String imagefilename, String embeddedimage)
        {
            QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Fabrics fabric = new QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Fabrics();
            Boolean success = fabric.Change(dataTable, fabricID, lineid, name, url, description, colorfamilyid, ratingid, imagefilename, embeddedimage);
            EnableMenuItems(CurrentDataView);

            fabric = null;
            // The same table instance that was just changed is returned, whether or not Change
            // succeeded.
            return dataTable;
        }

        public override void Delete(Int32 fabricID)
        {
            QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Fabrics fabric = new QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Fabrics();
            // The removal is applied to dataTable and the result is not checked, so a failed
            // removal still refreshes the menus as if it had succeeded.
            Boolean success = fabric.Remove(dataTable, fabricID);

            EnableMenuItems(CurrentDataView);

            fabric = null;
        }

        /// <summary>
        /// The layout is saved only after a successful table save.
        /// </summary>
        public override Boolean Save()
        {
            Boolean success = false;
            QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Fabrics fabric = new QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Fabrics();
            // If the table save returns false, success stays false and the column layout is left
            // unsaved. A true result goes on to SaveColumnData, whose own result then becomes the
            // return value.
            success = fabric.Save(dataTable);
            if (success)
                success = SaveColumnData();

            fabric = null;
            return success;
        }

        /// <summary>
        /// Looks up by line and name together, so the same fabric name can exist under different
        /// lines; returns the data-layer result, which may be null.
        /// </summary>
        public override DataRow Find(Int32 lineID, String fabricName)
        {
            DataRow currentdatarow = null;
            QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Fabrics fabric = new QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Fabrics();
            // The search runs over the in-memory dataTable, so rows added since the last Save can
            // also be found.
            currentdatarow = fabric.Find(dataTable, lineID, fabricName);
            fabric = null;

            return currentdatarow;
        }

        #endregion
    }
}
