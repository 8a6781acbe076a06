using System;
using System.Collections.Generic;
using System.Data;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.DALController;

namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.LinksController
{
    public class CategoryItemProjectsLinksController : ILinksController
    {
        #region MODULENAME

        private const string MODULENAME = "CategoryItemProjectsLinksController.cs";

        #endregion

        #region PROPERTIES
        /// <summary>
        /// Gets the current name of the association.
        /// </summary>
        /// <value>The name of the current association.</value>
        public string CurrentAssociationName
        {
            get
            {
                // Returns an empty string when no link panel is selected.
                string associationName = "";
                if (CurrentLinkPanel != null)
                {
                    CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

                    // This second null check is always true here, because the outer check already
                    // passed.
                    if (CurrentLinkPanel != null)
                    {
                        associationName = commonFormatFunctions.FormatStringForDisplay(CurrentLinkPanel.Text);
                    }

                    commonFormatFunctions = null;
                }
                return associationName;
            }
        }
        #endregion

        #region CONSTRUCTORS

        public CategoryItemProjectsLinksController(SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            // Splits the delimiter string into characters once, for parsing later.
            charDelimiter = delimiter.ToCharArray();

            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;
            currentModuleID = currentmodule.currentModuleID;
        }

        #endregion

        #region METHODS

        public override void InitializeVariables()
        {
            programDirectory = GetProgramDirectory();
        }

        /// <summary>
        /// Reads the module's links anew, so a link stored elsewhere since (by a project's form) is
        /// the one Add finds; links added or removed here stay in memory until saved.
        /// </summary>
        public override void InitializeDataTable()
        {
            ModuleItemCategoryItems moduleItemCategoryItems = new ModuleItemCategoryItems();
            currentDataTable = DALManager.TakeInStoredRows(currentDataTable, moduleItemCategoryItems.LoadByModule(currentModuleID), moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMID, moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMMODULEID,
                moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMMODULEITEMID, moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID, moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMISDELETED);
            moduleItemCategoryItems = null;
        }

        public override void EnableMenuItems_File()
        {
            // Save and Save As stay enabled even when nothing is dirty. The dirty flag is passed
            // on separately.
            bool isCategorySelected = true;
            bool isFileDirty = this.IsDirty;
            bool isNewEnabled = true;
            bool isSetupNewFileProcessEnabled = false;
            bool isSaveEnabled = true;
            bool isSaveAsEnabled = true;
            bool isDrilldownEnabled = false;
            bool isPrintPreviewEnabled = true;
            bool isPrintEnabled = false;

            if (currentModule != null)
            {
                currentModule.EnableMenuItems_File(isCategorySelected, isFileDirty, isNewEnabled, isSetupNewFileProcessEnabled, isSaveEnabled, isSaveAsEnabled, isDrilldownEnabled, isPrintPreviewEnabled, isPrintEnabled);
            }
        }

        public override void EnableMenuItems_Tools()
        {
            // Sets the system-table tool items before this module's own tool items.
            EnableMenuItems_Tools_SystemTables();

            bool isViewAsCalendarEnabled = false;
            bool isViewTasksByPriorityEnabled = false;
            bool isViewAllProjectsAreEnabled = false;
            bool isViewIncompleteImagesEnabled = true;
            bool isAddCategoryItemEnabled = false;
            bool isRemoveSelectedCategoryItemEnabled = false;
            bool isAddProjectTaskEnabled = false;
            bool isReminderEditingEnabled = false;
            bool isViewAuditTrailForReminder = false;
            bool isViewAuditTrailForTask = false;
            bool isViewAuditTrailForCalendarTask = false;
            bool isViewSelectedProject = false;
            bool isViewSelectedCalendarTask = false;
            bool isViewReminder = false;

            // Removing a category item is offered only while a link panel is selected. Adding one
            // is never enabled here.
            if (isAPanelSelected == true)
            {
                isRemoveSelectedCategoryItemEnabled = true;
            }
            if (currentModule != null)
            {
                currentModule.EnableMenuItems_Tools(isViewAsCalendarEnabled, isViewTasksByPriorityEnabled, isViewAllProjectsAreEnabled, isViewIncompleteImagesEnabled, isAddCategoryItemEnabled, isRemoveSelectedCategoryItemEnabled, isAddProjectTaskEnabled, isReminderEditingEnabled, isViewAuditTrailForReminder, isViewAuditTrailForTask, isViewAuditTrailForCalendarTask, isViewSelectedProject, isViewSelectedCalendarTask, isViewReminder);
            }
        }

        /// <summary>
        /// Saves the category links only: the projects table passed in holds each project as the
        /// chart read it, and the chart edits no project field.
        /// </summary>
        public override bool Save(DataTable datatable)
        {
            bool wasSaved = false;

            ModuleItemCategoryItems moduleItemCategoryItems = new ModuleItemCategoryItems();
            // Saves this controller's own link table, not the table passed in. The links saved are accepted, as
            // the DAO leaves that to its caller, so a later Save does not send them again.
            InitializeDataTable();
            wasSaved = moduleItemCategoryItems.Save(currentDataTable);
            currentDataTable.AcceptChanges();
            moduleItemCategoryItems = null;

            return wasSaved;
        }

        /// <summary>
        /// Looks up the link's module-item ID only after Remove has run, so the Find must still see
        /// the removed row (for example, one marked deleted rather than dropped). If it finds
        /// nothing, the ID stays 0 and the project lookup runs with 0.
        /// </summary>
        public override bool Delete(int moduleItemCategoryItemID)
        {
            bool wasDeleted = false;

            ModuleItemCategoryItems moduleItemCategoryItems = new ModuleItemCategoryItems();
            // The links are read anew first, as for Add, so one a project's form stored since is the one taken away.
            InitializeDataTable();
            wasDeleted = moduleItemCategoryItems.Remove(currentDataTable, moduleItemCategoryItemID);

            // Without a loaded projects table, only the link row is removed and no project row is
            // flagged.
            if (projectsDataTable != null)
            {
                DataRow dataRow = null;

                int moduleitemcategoryitemmoduleitemID = 0;
                if (currentDataTable != null)
                {
                    DataRow dataRow1 = moduleItemCategoryItems.Find(currentDataTable, moduleItemCategoryItemID);
                    if (dataRow1 != null)
                    {
                        moduleitemcategoryitemmoduleitemID = Convert.ToInt32(dataRow1[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMMODULEITEMID].ToString());
                    }
                }

                Projects projects = new Projects();
                // Flags the matching project row as deleted rather than removing it, for the
                // chart's tiles; Save stores the link removed above, not the projects table.
                dataRow = projects.Find(projectsDataTable, moduleitemcategoryitemmoduleitemID, moduleItemCategoryItemID);
                if (dataRow != null)
                {
                    dataRow[projects.FIELD_MODULEITEMCATEGORYITEMISDELETED] = true;
                }

                projects = null;
            }

            moduleItemCategoryItems = null;

            return wasDeleted;
        }

        /// <summary>
        /// Removes the link matched by module, project and category item. This overload does not
        /// flag any project row.
        /// </summary>
        public override bool Delete(int categoryItemID, int projectID)
        {
            bool wasDeleted = false;

            ModuleItemCategoryItems moduleItemCategoryItems = new ModuleItemCategoryItems();
            wasDeleted = moduleItemCategoryItems.Remove(currentDataTable, currentModuleID, projectID, categoryItemID);

            moduleItemCategoryItems = null;

            return wasDeleted;
        }

        public override string GetDeleteMessage(string linkName)
        {
            // Puts the link name into the message exactly as given. A null name leaves a blank in
            // the message.
            string msg = "Are you sure you want to delete the " + linkName + " link?";
            return msg;
        }

        #endregion
    }
}
