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
    /// The controllerclass for the Keyword Fabrics Links.
    /// </summary>
    public class KeywordFabricsLinksController : ILinksController
    {
        #region common variables
        /// <summary>
        /// Constant string used to identify the Keyword Fabrics module name; used for logging.
        /// </summary>
        private const string MODULENAME = "KeywordFabricsLinksController.cs";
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
                string keywordFabricLinkPanelLinksName = "";

                // The panel can be unset before the links view is shown, so a missing panel yields
                // an empty name instead of an exception.
                if (this.CurrentLinkPanel != null)
                {
                    CommonFormatFunctions common = new CommonFormatFunctions();
                    if (this.CurrentLinkPanel != null)
                    {
                        keywordFabricLinkPanelLinksName = common.FormatStringForDisplay(this.CurrentLinkPanel.Text);
                    }
                    common = null;
                }

                return keywordFabricLinkPanelLinksName;
            }  // property CurrentAssociationName
        }  // CurrentAssociationName


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="suitestatusbar">The Suite Status Bar.</param>
        /// <param name="currentmodule">The current module.</param>
        public KeywordFabricsLinksController(SuiteStatusBar suitestatusbar, QuanoLix.easySuite.easyModules.easyModule currentmodule)
        {
            // The delimiter is split into characters once, here, so every later split in this
            // controller uses the same set.
            charDelimiter = this.delimiter.ToCharArray();
            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule; 
            // The module ID is kept because every keyword link row is stored with it, next to the
            // fabric ID.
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
            // The keyword links are read anew, the table's unsaved changes kept, so a link a fabric's
            // form stored since is the one Add finds. Add and Delete here use currentDataTable
            // directly, so this must run before them.
            ModuleItemKeywords moduleItemKeywords = new ModuleItemKeywords();
            currentDataTable = DALManager.TakeInStoredRows(currentDataTable, moduleItemKeywords.Load(), moduleItemKeywords.FIELD_MODULEITEMKEYWORDID, moduleItemKeywords.FIELD_MODULEITEMKEYWORDMODULEID,
                moduleItemKeywords.FIELD_MODULEITEMKEYWORDMODULEITEMID, moduleItemKeywords.FIELD_MODULEITEMKEYWORDKEYWORDID, moduleItemKeywords.FIELD_MODULEITEMKEYWORDISDELETED);
            moduleItemKeywords = null;
        }  // InitializeDataTable


        /// <summary>
        /// Enable the Menu Items for the File.
        /// </summary>
        public override void EnableMenuItems_File()
        {
            bool enableNewButton = true;
            // Save is offered only while there are unsaved keyword changes, unlike the fabrics
            // view where it is always off.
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
            ModuleItemKeywords moduleItemKeywords = new ModuleItemKeywords();
            // This writes the table held in currentDataTable, which this controller only gets from
            // InitializeDataTable. The links saved are accepted, as the DAO leaves that to its
            // caller, so a later Save does not send them again. Each link added here takes its id
            // now, past one a fabric's form stored since the Add.
            InitializeDataTable();
            foreach (DataRow dataRow in currentDataTable.Select("", "", DataViewRowState.Added))
                dataRow[moduleItemKeywords.FIELD_MODULEITEMKEYWORDID] = moduleItemKeywords.GetNextID();
            isSuccessful = moduleItemKeywords.Save(currentDataTable);
            currentDataTable.AcceptChanges();
            moduleItemKeywords = null;
            return isSuccessful;
        }  // Save


        // One for the chart's Adds, as ManufacturerDatagridController keeps one: each new link's id
        // follows the last one it gave out.
        private ModuleItemKeywords addedModuleItemKeywords = new ModuleItemKeywords();

        /// <summary>
        /// Add to the DataBase.
        /// </summary>
        /// <param name="fabricID">The FabricID to associate.</param>
        /// <returns>Whether it was successful.</returns>
        public override bool Add(int keywordID, int fabricID)
        {
            bool isSuccessful = false;
            ModuleItemKeywords moduleItemKeywords = addedModuleItemKeywords;
            // A keyword link is keyed by keyword, module and fabric, so the same keyword can be
            // linked to items in other modules. A fabric the keyword has on a live link keeps that
            // one: nothing is added.
            InitializeDataTable();
            if (currentDataTable.Select("Convert(" + moduleItemKeywords.FIELD_MODULEITEMKEYWORDMODULEID + ", 'System.Int32') = " + currentModuleID + " and Convert(" + moduleItemKeywords.FIELD_MODULEITEMKEYWORDMODULEITEMID + ", 'System.Int32') = " + fabricID
                + " and Convert(" + moduleItemKeywords.FIELD_MODULEITEMKEYWORDKEYWORDID + ", 'System.Int32') = " + keywordID + " and Convert(" + moduleItemKeywords.FIELD_MODULEITEMKEYWORDISDELETED + ", 'System.Boolean') = false").Length == 0)
            {
                isSuccessful = moduleItemKeywords.Add(currentDataTable, keywordID, currentModuleID, fabricID);
            }
            moduleItemKeywords = null;
            return isSuccessful;
        }  // Add


        /// <summary>
        /// Delete from the DataBase.
        /// </summary>
        /// <param name="keywordID">The keywordID to remove.</param>
        /// <param name="fabricID">The objectID to disassociate to.</param>
        /// <returns>Whether it was successful.</returns>
        public override bool Delete(int keywordID, int fabricID)
        {
            bool isSuccessful = false;
            ModuleItemKeywords moduleItemKeywords = new ModuleItemKeywords();
            // The data layer takes module, fabric, then keyword, which is the reverse of this
            // method's keyword-then-fabric order; keep them aligned when editing. The links are read
            // anew first, as for Add, so one a fabric's form stored since is the one taken away.
            InitializeDataTable();
            isSuccessful = moduleItemKeywords.Remove(currentDataTable, 
                currentModuleID, fabricID, keywordID);
            moduleItemKeywords = null;
            return isSuccessful;
        }  // Delete


        /// <summary>
        /// Gets the Delete Message.
        /// </summary>
        /// <param name="linkName">The Fabric.</param>
        /// <returns>The confirmation message which should be presented to the user.</returns>
        public override string GetDeleteMessage(string linkName)
        {
            // For a link name of "Cotton" this reads "Are you sure you want to delete the Cotton
            // link?".
            string deleteMessage = "Are you sure you want to delete the " + linkName + " link?";
            return deleteMessage;
        }  // GetDeleteMessage
    }  // class KeywordFabricsLinksController
}
