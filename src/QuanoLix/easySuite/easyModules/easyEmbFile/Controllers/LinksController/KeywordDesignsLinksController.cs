using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.VisualBasic.FileIO;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.LinksController
{
    /// <summary>
    /// Links designs to keywords through the ModuleItemKeywords table, keeping the links in
    /// currentDataTable until Save.
    /// </summary>
    public class KeywordDesignsLinksController : ILinksController
    {
        private const string MODULENAME = "KeywordDesignsLinksController.cs";

        /// <summary>
        /// currentmodule is dereferenced right away, so passing null fails here even though later
        /// menu calls check for null.
        /// </summary>
        public KeywordDesignsLinksController(SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            charDelimiter = delimiter.ToCharArray();
            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;
            currentModuleID = currentmodule.currentModuleID;
        }

        public string CurrentAssociationName
        {
            get
            {
                string tableName = "";
                if (this.CurrentLinkPanel != null)
                {
                    CommonFormatFunctions convert = new CommonFormatFunctions();
                    if (this.CurrentLinkPanel != null)
                    {
                        tableName = convert.FormatStringForDisplay(this.CurrentLinkPanel.Text);
                    }
                    convert = null;
                }
                return tableName;
            }
        }

        public override void InitializeVariables()
        {
            programDirectory = GetProgramDirectory();
        }

        public override void InitializeDataTable()
        {
            // Loads the keyword links anew while none of its rows is changed, so a link stored
            // elsewhere since (by a design's form) is the one Add and Delete find; links added or
            // removed here stay in memory until saved.
            if (currentDataTable == null || currentDataTable.GetChanges() == null)
            {
                QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.ModuleItemKeywords commentsdao = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.ModuleItemKeywords();
                currentDataTable = commentsdao.Load();
                commentsdao = null;
            }
        }

        public override void EnableMenuItems_File()
        {
            bool _new = true;
            bool _open = false;
            bool _save = true;
            bool _saveas = false;
            bool _import = false;
            bool _export = false;
            bool _upload = false;
            bool _pstprint = true;
            bool _exit = false;

            // In the Base Class, check to see if the MainMenuStrip is not null!
            if (currentModule != null)
            {
                currentModule.EnableMenuItems_File(true, _save, _save, _saveas, _pstprint, _pstprint, true, _import, _export);
            }
        }

        public override void EnableMenuItems_Tools()
        {
            // The system table items are set first, and the switches below are applied afterwards.
            EnableMenuItems_Tools_SystemTables();

            bool _categories = true;
            bool _companies = true;
            bool _colorbrands = true;
            bool _formats = true;
            bool _comments = true;
            bool _designs = true;
            bool _designcategories = true;
            bool _designkeywords = true;
            bool _machinetables = true;
            bool _tagsandnames = false;
            bool _createunderlay = false;
            bool _createthumbnail = true;
            bool _createprintpages = false;
            bool _createbackup = true;

            if (currentModule != null)
            {
                // This call passes fourteen switches and leaves out the
                // rename-associated-documents switch that the category item controller sends.
                currentModule.EnableMenuItems_Tools(_categories, _companies, _colorbrands, _formats, _comments, _designs, _designcategories, _designkeywords, _machinetables, _tagsandnames, _createunderlay, _createthumbnail, _createprintpages, _createbackup);
            }
        }

        public override bool Save(DataTable datatable)
        {
            bool result = false;

            QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.ModuleItemKeywords keywordlinksdao = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.ModuleItemKeywords();
            QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.ModuleItemKeywords stored = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.ModuleItemKeywords();
            // Each link added here takes its id as it is stored: that of the stored link of its
            // design and keyword, else the next after those stored, so a link that a design's
            // form has stored since the Add is not written over.
            foreach (DataRow added in currentDataTable.Select("", "", DataViewRowState.Added))
            {
                DataRow[] links = stored.Find(currentModuleID, System.Convert.ToInt32(added[stored.FIELD_MODULEITEMKEYWORDMODULEITEMID]), System.Convert.ToInt32(added[stored.FIELD_MODULEITEMKEYWORDKEYWORDID]));
                added[stored.FIELD_MODULEITEMKEYWORDID] = (links.Length > 0) ? links[0][stored.FIELD_MODULEITEMKEYWORDID] : keywordlinksdao.GetNextID();
            }
            // Only the keyword links in currentDataTable are saved; the datatable argument is
            // ignored and designs are not written here. The links saved are accepted, as the DAO
            // leaves that to its caller, so a later Save does not send them again.
            result = keywordlinksdao.Save(currentDataTable);
            currentDataTable.AcceptChanges();
            keywordlinksdao = null;

            return result;
        }

        /// <summary>
        /// categoryItemID carries the keyword item ID here; the DAO gets it, then the module ID,
        /// then the design ID.
        /// </summary>
        public override bool Add(int categoryItemID, int embroideryDesignID)
        {
            bool result = false;

            InitializeDataTable();
            QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.ModuleItemKeywords detail = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.ModuleItemKeywords();
            // As in the category item controller, the DAO result is returned unchanged, so a
            // failed add reports false.
            result = detail.Add(currentDataTable, categoryItemID, currentModuleID, embroideryDesignID);
            detail = null;

            return result;
        }

        public override bool Delete(int categoryItemID, int embroideryDesignID)
        {
            bool result = false;

            InitializeDataTable();
            QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.ModuleItemKeywords detail = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.ModuleItemKeywords();
            // Argument order is module, design, then keyword item, which differs from this
            // method's own parameter order.
            result = detail.Remove(currentDataTable, currentModuleID, embroideryDesignID, categoryItemID);
            detail = null;

            return result;
        }

        public override string GetDeleteMessage(string linkName)
        {
            string deleteMessage = "Are you sure you want to delete the " + linkName + " link?";
            return deleteMessage;
        }
    }
}
