/*
 * Keeps an in-memory table of links between the current module's design items and category items,
 * loaded and written through the ModuleItemCategoryItems DAO. Add and Delete each call
 * InitializeDataTable first, so a fresh table is loaded while nothing is pending and edits then
 * build up in memory until Save. Save writes the datatable argument through the Designs DAO and,
 * only if that succeeds, gives each added link row an id and saves the link table. The controller
 * also sets which File and Tools menu items the module enables.
 */
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.VisualBasic.FileIO;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;


namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.LinksController
{
    public class CategoryItemDesignsLinksController : ILinksController
    {
        private const string MODULENAME = "CategoryItemDesignsLinksController.cs";
        
        /// <summary>
        /// currentmodule is dereferenced here, so a null module throws; its module ID is read once
        /// and used for every later lookup, add and delete.
        /// </summary>
        public CategoryItemDesignsLinksController(SuiteStatusBar suitestatusbar, easyModule currentmodule)
        {
            charDelimiter = delimiter.ToCharArray();
            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule;
            currentModuleID = currentmodule.currentModuleID;
        }

        /// <summary>
        /// Gives an empty string when no link panel is set, otherwise the panel's text as
        /// FormatStringForDisplay renders it.
        /// </summary>
        public string CurrentAssociationName
        {
            get
            {
                string tableName = "";
                if (this.CurrentLinkPanel != null)
                { 
                    CommonFormatFunctions convert = new CommonFormatFunctions();
                    if(this.CurrentLinkPanel != null)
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
            // Loads the link table anew while none of its rows is changed, so a link stored
            // elsewhere since (by a design's form) is the one Add and Delete find; links added or
            // removed here stay in memory until saved.
            if (currentDataTable == null || currentDataTable.GetChanges() == null)
            {
                QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.ModuleItemCategoryItems commentsdao = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.ModuleItemCategoryItems();
                currentDataTable = commentsdao.Load();
                commentsdao = null;
            }
        }

        /// <summary>
        /// Only the declared values are passed on, so changing a local that is not in the call has
        /// no effect on the menu.
        /// </summary>
        public override void EnableMenuItems_File()
        {
	        bool _new= true;
	        bool _open = false;
	        bool _save= true;
	        bool _saveas= false;
	        bool _import= false;
	        bool _export = false;
	        bool _upload= false;
	        bool _pstprint= true;
	        bool _exit = false;

            // In the Base Class, check to see if the MainMenuStrip is not null!
            if (currentModule != null)
            {
                // Positions follow the module's method; here it receives true, true, true, false,
                // true, true, true, false, false.
                currentModule.EnableMenuItems_File(true, _save, _save, _saveas, _pstprint, _pstprint, true, _import, _export);
            }
        }

        public override void EnableMenuItems_Tools()
        {
            // System-table items are set before the module's own Tools items.
            EnableMenuItems_Tools_SystemTables();

            bool _categories = true;
            bool _companies = true;
            bool _colorbrands = true;
            bool _formats = true;
            bool _comments = true;
            bool _designs = false;
            bool _designcategories = true;
            bool _designkeywords = true;
            bool _machinetables = true;
            bool _tagsandnames = true;
            bool _createunderlay = false;
            bool _createthumbnail = false;
            bool _createprintpages = true;
            bool _createbackup = false;
            bool _renameassociateddocs = true;

            if (currentModule != null)
            {
                // Fifteen flags in the order declared above; designs, underlay, thumbnail and
                // backup are the ones switched off.
                currentModule.EnableMenuItems_Tools(_categories, _companies, _colorbrands, _formats, _comments, _designs, _designcategories, _designkeywords, _machinetables, _tagsandnames, _createunderlay, _createthumbnail, _createprintpages, _createbackup, _renameassociateddocs);
            }
        }

        /// <summary>
        /// Returns false when the designs fail to save, and otherwise whatever the link save
        /// returns.
        /// </summary>
        public override bool Save(DataTable datatable)
        {
            bool result = false;
            
            QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Designs designsdao = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Designs();
            result = designsdao.Save(datatable);

            // This is a tricky situation.  We only need to save the master
            // detail DataTable if the Designs saved successfully!
            if (result == true)
            {
                QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.ModuleItemCategoryItems masterdetaildao = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.ModuleItemCategoryItems();
                QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.ModuleItemCategoryItems stored = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.ModuleItemCategoryItems();
                // Each link added here takes its id as it is stored: that of the stored link of its
                // design and category item, else the next after those stored, so a link that a
                // design's form has stored since the Add is not written over.
                stored.Load();
                // An empty filter and sort with DataViewRowState.Added yields only rows added
                // since changes were last accepted; modified and deleted rows keep their ids.
                foreach (DataRow added in currentDataTable.Select("", "", DataViewRowState.Added))
                {
                    // Looks up by module ID, design (module item) ID and category item ID, and
                    // gives null when no such link is stored.
                    DataRow link = stored.Find(currentModuleID, System.Convert.ToInt32(added[stored.FIELD_MODULEITEMCATEGORYITEMMODULEITEMID]), System.Convert.ToInt32(added[stored.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID]));
                    // For example, if a stored link for the same design and category item has id
                    // 7, the added row takes 7; otherwise it takes the DAO's next id.
                    added[stored.FIELD_MODULEITEMCATEGORYITEMID] = (link != null) ? link[stored.FIELD_MODULEITEMCATEGORYITEMID] : masterdetaildao.GetNextID();
                }
                result = masterdetaildao.Save(currentDataTable);
                masterdetaildao = null;
            }
            designsdao = null;
            return result;
        }


        /// <summary>
        /// Passes category item ID, module ID and design ID in that order to the DAO and returns
        /// its result unchanged, so a failed add reports false.
        /// </summary>
        public override bool Add(int categoryItemID, int embroideryDesignID)
        {
            bool result = false;

            InitializeDataTable();
            QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.ModuleItemCategoryItems detail = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.ModuleItemCategoryItems();

            result = detail.Add(currentDataTable, categoryItemID, currentModuleID, embroideryDesignID);
            detail = null;

            return result;
        }

        public override bool Delete(int categoryItemID, int embroideryDesignID)
        {
            bool result = false;

            InitializeDataTable();
            QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.ModuleItemCategoryItems detail = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.ModuleItemCategoryItems();
            // Remove takes module ID, design ID and category item ID, an order that differs from
            // Add's, so the arguments must not be swapped.
            result = detail.Remove(currentDataTable, currentModuleID, embroideryDesignID, categoryItemID);
            detail = null;

            return result;
        }

        public override string GetDeleteMessage(string linkName)
        {
            // The name is inserted as given; "Red" yields "Are you sure you want to delete the Red
            // link?".
            string deleteMessage = "Are you sure you want to delete the " + linkName + " link?";
            return deleteMessage;
        }


    }
}
