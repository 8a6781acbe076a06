/*
 * Edits product lines and keeps a matching category item folder for each line added. Add writes
 * the line to the shared dataTable and then adds a folder under the manufacturer's category item
 * in categoryItemsDataTable, which is loaded from the module on the first such Add and kept for
 * later ones. Save writes the lines and column data, copies each added line's deleted flag onto
 * its folder, then saves the category item data and refreshes the module's panel. Update and
 * Delete change only the line table.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyFabrics.Controllers.DatagridController;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.DatagridController
{
    public class LineDatagridController : IDatagridController
    {
        private const String MODULENAME = "LineDatagridController.cs";

        public LineDatagridController(String tableName, SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            this.TableName = tableName;
            this.suiteStatusBar = suitestatusbar;
            this.currentModule = currentmodule;
            // Lines are handled as their own chart type; it is set before SetChartTypeID runs so
            // that call sees this value.
            this.CurrentChartType = ChartTypes.Lines;
            SetChartTypeID();
        }

        #region Initialization and Enabling MenuItems Methods
        public override void InitializeVariables()
        {
            // The DAO is created here only to read its field-name members and is dropped at the
            // end of the method.
            QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Lines line = new QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Lines();
            
            // Row identity and record identity both use the line id column; no parent id slot is
            // set in this method.
            COLUMNNAME_ID = line.FIELD_LINEID;
            COLUMNNAME_ROWID = line.FIELD_LINEID;
            COLUMNNAME_NAME = line.FIELD_LINENAME;
            COLUMNNAME_LASTUPDATED = line.FIELD_LINELASTUPDATED;
            COLUMNNAME_ISDELETED = line.FIELD_LINEISDELETED;


            SetProgramDirectory();
            // Enum.Parse throws ArgumentException when CurrentEditionTypeName is not an
            // EditionType member name, and ArgumentNullException when it is null.
            CurrentEditionType = (IDatagridController.EditionType)System.Enum.Parse(typeof(IDatagridController.EditionType), CurrentEditionTypeName);

            CurrentIDFieldName = line.FIELD_LINEID;
            // No grandparent reference is used for lines, so its field name is empty.
            CurrentGrandparentIDFieldName = "";

            initializeColumnWidths();

            line = null;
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

            if (currentModule.fileMenuUtility!=null)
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
            if (currentModule != null)
            {
                currentModule.EnableMenuItems_Tools(enableEditCanFind, enableEditCanFindReplace, enableEditAdd, enableEditEdit, enableEditRemove, enableEditSort, enableEditSelectAll, enableEditClearSelection, enableToolsSpelling, enableToolsTextFormat, enableToolsInverseSelection, enableToolsShowSelection, enableToolsPartialSelection, enableToolsFindSelected, enableToolsClearFilters, enableToolsDefineColumns, enableToolsDefineColumnStyles, enableToolsSaveColumns, enableToolsClearColumns, enableToolsColumnChooser, enableToolsPrintReport);
            }
        }
        #endregion

        #region abstract methods from IDatagridController class
        /// <summary>
        /// The category item is added only when the line add succeeds and the new line can be found by name afterwards.
        /// </summary>
        public override void Add(Int32 manufacturerID, String name, String description, Int32 parentID)
        {
            QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Lines line = new QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Lines();
            QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.CategoryItems catitem = new QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.CategoryItems();

            Boolean success = line.Add(dataTable, manufacturerID, name, description, parentID);
            DataRow currentdatarow = line.Find(dataTable, name);

            if (success && currentdatarow != null)
            {
                // The category items table is loaded once, by the current module's id, and reused,
                // so every folder added in this session accumulates in it until Save.
                if (categoryItemsDataTable == null)
                    categoryItemsDataTable = catitem.LoadByModule(currentModule.currentModuleID);

                // Folders go under the category named Fabrics, with the manufacturer's own
                // category item, found by the manufacturer's name, as parent, so the new folder
                // nests beneath its manufacturer.
                Int32 categoryID = GetCategoryID("Fabrics");
                string manufacturerName = GetManufacturerName(manufacturerID);
                Int32 categoryitemparentid = GetCategoryItemID(manufacturerName);
                // The folder gets no image file and no embedded image.
                String imagefilename ="";
                String embeddedimage ="";
                // The folder carries the line's name and description; Save later relies on that
                // name to pair added folders with lines.
                success = catitem.Add(categoryItemsDataTable, categoryID, name, description, categoryitemparentid, DateTime.Now, imagefilename,embeddedimage);
            }
            EnableMenuItems(CurrentDataView);

            line = null;
            catitem = null;
        }

        /// <summary>
        /// Only the line row changes here; no category item is touched.
        /// </summary>
        public override DataTable Update(Int32 lineID, Int32 manufacturerID, String name, String description, Int32 parentID)
        {
            QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Lines line = new QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Lines();
            Boolean success = line.Change(dataTable, lineID, manufacturerID, name, description, parentID);
            EnableMenuItems(CurrentDataView);

            line = null;
            return dataTable;
        }

        public override void Delete(Int32 lineID)
        {
            QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Lines line = new QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Lines();
            // Only the line row is affected; for a folder added this session, Save later copies
            // the line's deleted flag onto it.
            Boolean success = line.Remove(dataTable, lineID);

            EnableMenuItems(CurrentDataView);

            line = null;
        }

        public override Boolean Save()
        {
            Boolean success = false;
            QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Lines line = new QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.Lines();
            // SaveColumnData runs only when the line table save succeeded.
            success = line.Save(dataTable);
            if (success)
                success = SaveColumnData();
            // A folder added this session takes its line's deleted flag, so the folder of a line
            // whose Add was undone is not stored either (UserCategoryItems.SaveData). The folders
            // added under a name go, in order, with the last lines of that name, so a line added
            // again under the name of one undone or deleted before has its folder.
            if (categoryItemsDataTable != null)
            {
                QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.CategoryItems catitem = new QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO.CategoryItems();
                foreach (DataRow folder in categoryItemsDataTable.Select("", "", DataViewRowState.Added))
                {
                    // Single quotes are doubled so the name can sit inside the quoted literal of
                    // both Select filters below; for example Men's becomes Men''s.
                    String name = folder[catitem.FIELD_CATEGORYITEMNAME].ToString().Replace("'", "''");
                    // Only added folders of the same name count, so folders of that name loaded
                    // from storage do not shift the pairing.
                    DataRow[] folders = categoryItemsDataTable.Select(catitem.FIELD_CATEGORYITEMNAME + " = '" + name + "'", "", DataViewRowState.Added);
                    // DataTable.Select with only a filter returns current rows, so a line row
                    // whose row state is Deleted is left out, while one merely flagged in the
                    // deleted column is still included.
                    DataRow[] lines = dataTable.Select(line.FIELD_LINENAME + " = '" + name + "'");
                    // With 3 lines named X and 2 added folders named X, the folder at position 0
                    // gets index 3 - 2 + 0 = 1 and the one at position 1 gets index 2, the last
                    // line.
                    Int32 index = lines.Length - folders.Length + Array.IndexOf(folders, folder);
                    // When a name has fewer lines than added folders, the first folders get a
                    // negative index and keep their own flag; 1 line and 2 folders gives -1 for
                    // the first folder and 0 for the second.
                    if (index >= 0)
                        folder[catitem.FIELD_CATEGORYITEMISDELETED] = lines[index][line.FIELD_LINEISDELETED];
                }
            }
            // Category item data is saved only when the line and column saves both succeeded; the
            // available panel is refreshed either way.
            if (success)
                success = SaveCategoryItemData();
            if (currentModule != null)
                currentModule.UpdateAvailablePanel();

            line = null;
            return success;
        }

        
        #endregion
    }
}
