using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;

using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;
using QuanoLix.easySuite.DALController;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.LinksController
{
    #region KeywordSewingPatternsLinksController.cs
    /// -----------------------------------------------------------------------------
    /// Project	 : Sewing - Application  
    /// Class	 : KeywordSewingPatternsLinksController.cs
    /// 
    /// -----------------------------------------------------------------------------
    /// <summary>
    /// A class that controls the application, data source, UI for the links between keywords and sewing patterns
    /// </summary>
    /// -----------------------------------------------------------------------------
    public class KeywordSewingPatternsLinksController : ILinksController
    {
        /// <summary>
        /// Returns an empty string when no link panel is set, otherwise the panel text passed
        /// through FormatStringForDisplay.
        /// </summary>
        public string CurrentAssociationName
        {
            get
            {
                string functionReturnValue = "";
                QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions commonFormatFunctions;

                if (CurrentLinkPanel != null)
                {
                    commonFormatFunctions = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();

                    if (CurrentLinkPanel != null)
                    {
                        functionReturnValue = commonFormatFunctions.FormatStringForDisplay(CurrentLinkPanel.Text);
                    }

                    commonFormatFunctions = null;
                }

                return functionReturnValue;
            }
        }

        private const string MODULENAME = "KeywordSewingPatternsLinksController.cs";

        /// <summary>
        /// The module must not be null, because its currentModuleID is read here.
        /// </summary>
        public KeywordSewingPatternsLinksController(SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            charDelimiter = delimiter.ToCharArray();

            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;
            currentModuleID = currentmodule.currentModuleID;
        }

        #region Purpose: Program initialization
        #region InitializeVariables
        public override void InitializeVariables()
        {
            programDirectory = GetProgramDirectory();
        }
        #endregion 
        #region InitializeDataTable
        /// <summary>
        /// Reads the links anew, keeping the table's unsaved changes, so a link a pattern's form
        /// stored since is the one Add finds. Add and Delete rely on this table having been loaded,
        /// because they take no table argument.
        /// </summary>
        public override void InitializeDataTable()
        {
            ModuleItemKeywords keywordsewingpatterns = new ModuleItemKeywords();
            currentDataTable = DALManager.TakeInStoredRows(currentDataTable, keywordsewingpatterns.Load(), keywordsewingpatterns.FIELD_MODULEITEMKEYWORDID, keywordsewingpatterns.FIELD_MODULEITEMKEYWORDMODULEID,
                keywordsewingpatterns.FIELD_MODULEITEMKEYWORDMODULEITEMID, keywordsewingpatterns.FIELD_MODULEITEMKEYWORDKEYWORDID, keywordsewingpatterns.FIELD_MODULEITEMKEYWORDISDELETED);

            keywordsewingpatterns = null;
        }
        #endregion
        #endregion
        #region Purpose: Menu enablements
        #region EnableMenuItems_File
        /// <summary>
        /// Only Save follows IsDirty. The other File items are fixed.
        /// </summary>
        public override void EnableMenuItems_File()
        {
            bool fileNew = true;
            bool fileSave = IsDirty;
            bool fileSave_All = true;
            bool filePrint = false;
            bool fileExport = true;
            bool fileOpen_Any = true;
            bool fileOpen_Item = false;
            bool fileMove_Down = true;
            bool fileMove_Up = false;

            if (currentModule != null) { currentModule.EnableMenuItems_File(fileNew, fileSave, fileSave_All, filePrint, fileExport, fileOpen_Any, fileOpen_Item, fileMove_Down, fileMove_Up); }
        }
        #endregion
        #endregion
        #region Purpose: Data Source interaction
        #region Save
        /// <summary>
        /// The datatable argument is ignored, and currentDataTable is saved instead.
        /// </summary>
        public override bool Save(DataTable datatable)
        {
            bool ereturn = false;
            ModuleItemKeywords keywordsewingpatterns = new ModuleItemKeywords();

            // Save table using Data Source object
            InitializeDataTable();
            ereturn = keywordsewingpatterns.Save(currentDataTable);

            keywordsewingpatterns = null;

            return ereturn;
        }
        #endregion
        #region Add
        /// <summary>
        /// The link is keyed by keyword, module and pattern. It is added only to the table in
        /// memory; a pattern the keyword has a link of keeps that one, read anew first.
        /// </summary>
        public override bool Add(int keywordID, int sewingPatternID)
        {
            bool ereturn = false;

            // Add the link using Data Source object
            InitializeDataTable();
            ModuleItemKeywords keywordsewingpatterns = new ModuleItemKeywords();
            ereturn = keywordsewingpatterns.Add(currentDataTable, keywordID, currentModuleID, sewingPatternID);

            keywordsewingpatterns = null;

            return ereturn;
        }
        #endregion
        #region Delete
        /// <summary>
        /// Remove takes module, pattern and keyword in that order, which differs from the order of
        /// this method's parameters. Keep the order when editing. The links are read anew first, as
        /// for Add, so one a pattern's form stored since is the one taken away.
        /// </summary>
        public override bool Delete(int keywordID, int sewingPatternID)
        {
            bool ereturn = false;

            // Remove the link using the Data Source object
            InitializeDataTable();
            ModuleItemKeywords keywordsewingpatterns = new ModuleItemKeywords();
            ereturn = keywordsewingpatterns.Remove(currentDataTable, currentModuleID, sewingPatternID, keywordID);

            keywordsewingpatterns = null;

            return ereturn;

        }
        #endregion
        #endregion
        #region Purpose: Other Routines
        #region GetDeleteMessage
        /// <summary>
        /// A null or empty link name still gives the message, just with a blank name.
        /// </summary>
        public override string GetDeleteMessage(string linkName)
        {
            string deleteMessage = "Are you sure you want to delete the " + linkName + " link?";

            return deleteMessage;
        }
        #endregion
        #endregion
    }
    #endregion
}
