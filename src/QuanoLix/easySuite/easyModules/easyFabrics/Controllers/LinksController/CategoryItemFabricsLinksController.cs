#region Using Directives
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.easyFabrics;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;
using QuanoLix.easySuite.Controllers.Logger;
#endregion
using QuanoLix.easySuite.DALController;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.LinksController
{
    /// <summary>
    /// The controller class for the fabrics linked to one category item.
    /// </summary>
    public class CategoryItemFabricsLinksController : ILinksController
    {
        #region common variables
        /// <summary>
        /// Constant string used to identify the Category Item Fabrics module name; used for logging.
        /// </summary>
        private const string MODULENAME = "CategoryItemFabricsLinksController.cs";
        #endregion

        /// <summary>
        /// Gets the current display name of the Association.
        /// </summary>
        /// <value>The string value which describes the
        /// Fabric Link Panel.</value>
        public string CurrentAssociationName
        {
            get
            {
                string categoryItemFabricLinkPanelLinksName = "";

                // The panel can be unset before the links view is shown, so a missing panel yields
                // an empty name instead of an exception.
                if (this.CurrentLinkPanel != null)
                {
                    CommonFormatFunctions common = new CommonFormatFunctions();
                    if (this.CurrentLinkPanel != null)
                    {
                        categoryItemFabricLinkPanelLinksName = common.FormatStringForDisplay(this.CurrentLinkPanel.Text);
                    }
                    common = null;
                }

                return categoryItemFabricLinkPanelLinksName;
            }  // property CurrentAssociationName
        }  // CurrentAssociationName


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="suitestatusbar">The Suite Status Bar.</param>
        /// <param name="currentmodule">The current module.</param>
        public CategoryItemFabricsLinksController(SuiteStatusBar suitestatusbar, QuanoLix.easySuite.easyModules.easyModule currentmodule)
        {
            // The delimiter is split into characters once, here, so every later split in this
            // controller uses the same set.
            charDelimiter = this.delimiter.ToCharArray();
            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule; 
            // The module ID is kept because every category item link row is stored with it, next to
            // the fabric ID.
            currentModuleID = currentmodule.currentModuleID;
        }  // Constructor

        /// <summary>
        /// Initializes the variables needed for the controller.
        /// </summary>
        public override void InitializeVariables()
        {
            programDirectory = GetProgramDirectory();
        }  // InitializeVariables

        /// <summary>
        /// Initializes the Data Table.
        /// </summary>
        public override void InitializeDataTable()
        {
            // The links are read anew, the table's unsaved changes kept, so a link a fabric's form
            // stored since is the one Add finds. Add and Delete here use currentDataTable
            // directly, so this must run before them.
            ModuleItemCategoryItems moduleItemCategoryItems = new ModuleItemCategoryItems();
            currentDataTable = DALManager.TakeInStoredRows(currentDataTable, moduleItemCategoryItems.Load(), moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMID, moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMMODULEID,
                moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMMODULEITEMID, moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID, moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMISDELETED);
            moduleItemCategoryItems = null;
        }  // InitializeDataTable


        /// <summary>
        /// Enable the Menu Items for the File.
        /// </summary>
        public override void EnableMenuItems_File()
        {
            bool enableNewButton = true;
            // Save is offered only while there are unsaved link changes.
            bool enableSaveButton = this.IsDirty;
            bool enableRefreshButton = true;
            bool enablePublishButton = false;
            bool enablePrintPreviewButton = true;
            bool enablePrintButton = true;
            bool enableClearTablesButton = false;
            bool enableShowDescriptionButton = true;
            bool enableHideDescriptionButton = false;

            // With no module, the menu cannot be reached, so nothing is changed.
            if (currentModule != null)
            {
                currentModule.EnableMenuItems_File(enableNewButton,
                    enableSaveButton, enableRefreshButton,
                    enablePublishButton,
                    enablePrintPreviewButton, enablePrintButton,
                    enableClearTablesButton, enableShowDescriptionButton,
                    enableHideDescriptionButton);
            }
        }  // EnableMenuItems_File


        /// <summary>
        /// Save the Data to the DataBase.
        /// </summary>
        /// <param name="datatable">The Data Table to Save.</param>
        /// <returns>Whether it was successful.</returns>
        public override bool Save(DataTable datatable)
        {
            bool isSuccessful = false;
            ModuleItemCategoryItems moduleItemCategoryItems = new ModuleItemCategoryItems();
            // This writes the table held in currentDataTable, which this controller gets from
            // InitializeDataTable (or from the first Add). The links saved are accepted, as the DAO
            // leaves that to its caller, so a later Save does not send them again. Each link added
            // here takes its id now, past one a fabric's form stored since the Add.
            InitializeDataTable();
            foreach (DataRow dataRow in currentDataTable.Select("", "", DataViewRowState.Added))
                dataRow[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMID] = moduleItemCategoryItems.GetNextID();
            isSuccessful = moduleItemCategoryItems.Save(currentDataTable);
            currentDataTable.AcceptChanges();
            moduleItemCategoryItems = null;
            return isSuccessful;
        }  // Save


        /// <summary>
        /// Add to the DataBase.
        /// </summary>
        /// <param name="categoryItemID">The category item to link to.</param>
        /// <param name="fabricID">The FabricID to associate.</param>
        /// <returns>Whether it was successful.</returns>
        public override bool Add(int categoryItemID, int fabricID)
        {
            bool isSuccessful = false;
            ModuleItemCategoryItems moduleItemCategoryItems = new ModuleItemCategoryItems();
            // A category item link is keyed by category item, module and fabric, so the same
            // category item can be linked to items in other modules. A fabric the category item has
            // on a live link keeps that one: nothing is added.
            InitializeDataTable();
            if (currentDataTable.Select("Convert(" + moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMMODULEID + ", 'System.Int32') = " + currentModuleID + " and Convert(" + moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMMODULEITEMID + ", 'System.Int32') = " + fabricID
                + " and Convert(" + moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID + ", 'System.Int32') = " + categoryItemID + " and Convert(" + moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMISDELETED + ", 'System.Boolean') = false").Length == 0)
            {
                isSuccessful = moduleItemCategoryItems.Add(currentDataTable, categoryItemID, currentModuleID, fabricID);
            }
            moduleItemCategoryItems = null;
            return isSuccessful;
        }  // Add


        /// <summary>
        /// Delete from the DataBase.
        /// </summary>
        /// <param name="categoryItemID">The category item to unlink from.</param>
        /// <param name="fabricID">The objectID to disassociate to.</param>
        /// <returns>Whether it was successful.</returns>
        public override bool Delete(int categoryItemID, int fabricID)
        {
            bool isSuccessful = false;
            ModuleItemCategoryItems moduleItemCategoryItems = new ModuleItemCategoryItems();
            // The data layer takes module, fabric, then category item, which is the reverse of
            // this method's category-item-then-fabric order; keep them aligned when editing.
            isSuccessful = moduleItemCategoryItems.Remove(currentDataTable, 
                currentModuleID, fabricID, categoryItemID);
            moduleItemCategoryItems = null;
            return isSuccessful;
        }  // Delete


        /// <summary>
        /// Gets the Delete Message.
        /// </summary>
        /// <param name="linkName">The Fabric.</param>
        /// <returns>The confirmation message which should be presented to the user.</returns>
        public override string GetDeleteMessage(string linkName)
        {
            // For a link name of "Batik" this reads "Are you sure you want to delete the Batik
            // link?".
            string deleteMessage = "Are you sure you want to delete the " + linkName + " link?";
            return deleteMessage;
        }  // GetDeleteMessage
    }  // class CategoryItemFabricsLinksController
}
