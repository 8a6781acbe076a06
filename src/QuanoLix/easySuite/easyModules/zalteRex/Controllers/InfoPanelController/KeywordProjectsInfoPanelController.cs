using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.InfoPanelController
{
    /// <summary>
    /// Panel controller that links keywords to projects. The keyword names come from
    /// parentDataTable and the links are kept in currentDataTable.
    /// </summary>
    public class KeywordProjectsInfoPanelController : IInfoPanelController
    {
        // Variable
        private const string MODULENAME = "KeywordProjectsInfoPanelController.cs";

        #region Constructors

        /// <summary>
        /// KeywordProjectsInfoPanelController Constructor.
        /// </summary>
        public KeywordProjectsInfoPanelController(SuiteStatusBar suitestatusbar) 
            : base ()
        {
            suiteStatusBar = suitestatusbar;
        }
        /// <summary>
        /// KeywordProjectsInfoPanelController Constructor.
        /// </summary>
        public KeywordProjectsInfoPanelController(SuiteStatusBar suitestatusbar, easyModule currentmodule, int projectcharttypeid, int currentid )
            : base()
        {
            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;
            projectChartTypeID = projectcharttypeid;
            // currentID is the keyword to preselect when the list is filled.
            currentID = currentid;
        }

        #endregion

        #region Methods

        #region Load

        /// <summary>
        /// Load Keyword List ComboBox.
        /// </summary>
        /// <param name="combobox"></param>
        public override void LoadComboBox(ComboBox combobox)
        {
            if (combobox != null)
            {
                ClearComboBox(combobox);

                // initialize variables
                CommonFormatFunctions commonformatfunctions = new CommonFormatFunctions();
                Keywords keywords = new Keywords();
                // The module's own keywords, as the project form lists them (not every module's).
                if (parentDataTable == null)
                {
                    parentDataTable = keywords.LoadByModule(currentModuleID);
                }
                // Unlike the list controllers, this filter keeps the row with ID 0 and drops only
                // the rows flagged as deleted.
                string criteria = "Convert(" + keywords.FIELD_KEYWORDISDELETED + ", 'System.Boolean') = false";

                // Retrieve the matching rows
                DataRow[] rows = parentDataTable.Select(criteria);
                // If no row matches currentID, the selection is set to this empty string, which
                // matches no item.
                string selectedchoice = "";
                foreach (DataRow row in rows)
                {
                    combobox.Items.Add(commonformatfunctions.FormatStringForDisplay(row[keywords.FIELD_KEYWORDNAME].ToString()));
                    // The display name is stored so the item can be selected by text after sorting
                    // changes the order.
                    if (Convert.ToInt32(row[keywords.FIELD_KEYWORDID].ToString()) == currentID)
                    {
                        selectedchoice = (commonformatfunctions.FormatStringForDisplay(row[keywords.FIELD_KEYWORDNAME].ToString()));
                    }
                }

                combobox.Sorted = true;
                if (combobox.Items.Count > 0)
                    combobox.SelectedItem = selectedchoice;
                combobox.Visible = true;

                commonformatfunctions = null;
                keywords = null;
            }
        }

        #endregion

        #region Edit

        #region Add

        /// <summary>
        /// Save keyword information.
        /// </summary>
        /// <returns></returns>
        public override bool Save()
        {
            bool returnObj = false;

            //Initialize objects.
            Keywords keywords = new Keywords();

            // Save writes the keyword table, parentDataTable, then the link table that Add and
            // Delete change.
            if (parentDataTable != null)
            {
                returnObj = keywords.Save(parentDataTable);
            }
            if (returnObj && currentDataTable != null)
            {
                returnObj = new ModuleItemKeywords().Save(currentDataTable);
            }

            keywords = null;

            return returnObj;
        }

        /// <summary>
        /// Add ModuleItemKeyword.
        /// </summary>
        /// <param name="keywordID"></param>
        /// <param name="projectID"></param>
        /// <returns></returns>
        public override bool Add(int keywordID, int projectID)
        {
            bool returnObj = false;

            //Initialize objects.
            ModuleItemKeywords moduleitemkeywords = new ModuleItemKeywords();

            // The link is keyed by keyword, module and project, and Delete must pass the same
            // three values to find it, in the order Remove takes them.
            returnObj = moduleitemkeywords.Add(currentDataTable, keywordID, currentModuleID, projectID );

            moduleitemkeywords = null;

            return returnObj;
        }

        #endregion

        #region Delete

        /// <summary>
        /// Delete a ModuleItemKeyword.
        /// </summary>
        /// <param name="keywordID"></param>
        /// <param name="projectID"></param>
        /// <returns></returns>
        public override bool Delete(int keywordID, int projectID)
        {
            bool returnObj = false;

            //Initialize objects.
            ModuleItemKeywords moduleitemkeywords = new ModuleItemKeywords();

            returnObj = moduleitemkeywords.Remove(currentDataTable, currentModuleID, projectID, keywordID);

            moduleitemkeywords = null;

            return returnObj;
        }

        #endregion

        #endregion

        #endregion
    }
}
