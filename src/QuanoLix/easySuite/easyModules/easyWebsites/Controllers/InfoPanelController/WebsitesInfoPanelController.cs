using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Controllers.InfoPanelController
{
    /// <summary>
    /// For use with the websites information panel
    /// </summary>
    public class WebsitesInfoPanelController : IInfoPanelController
    {
        private const string MODULENAME = "WebsitesInfoPanelController.cs";

        /// <summary>
        /// The constuctor for the information panel - no itemId, no form parent
        /// </summary>
        public WebsitesInfoPanelController(SuiteStatusBar suitestatusbar)
        {
            this.suiteStatusBar = suitestatusbar;
        }

        /// <summary>
        /// Load the categories into the combobox
        /// </summary>
        /// <param name="combobox">The combobox to load</param>
        public override void LoadComboBox(ComboBox combobox)
        {
            if (combobox != null)
            {
                ClearComboBox(combobox);

                CommonFormatFunctions formatFunctions = 
                    new CommonFormatFunctions();
                CategoryItems _categoryItems = new CategoryItems();

                // Categories are loaded once and kept, so later calls reuse the same table and do
                // not see newer changes.
                if (parentDataTable == null)
                {
                    parentDataTable = _categoryItems.Load();
                }

                 // DataTable expression filter that skips the row with ID 0 and any category
                 // flagged as deleted; the Convert calls let it work on columns of any stored
                 // type.
                 string selectString = "Convert(" 
                    + _categoryItems.FIELD_CATEGORYITEMID
                    + @", 'System.Int32') <> 0  and Convert("
                    + _categoryItems.FIELD_CATEGORYITEMISDELETED
                    + ", 'System.Boolean') = false";

                if (parentDataTable != null)
                {
                    DataRow[] parentRows = parentDataTable.Select(selectString);

                    foreach (DataRow row in parentRows)
                    {
                        // Names are formatted for display, so the combo text may differ from the
                        // stored category name.
                        combobox.Items.Add(formatFunctions.FormatStringForDisplay(
                            row[_categoryItems.FIELD_CATEGORYITEMNAME].ToString()));
                    }
                }

                // Sorting is switched on after filling, so the list appears alphabetical and index
                // 0 is the first name in that order.
                combobox.Sorted = true;
                // An empty list keeps no selection, since setting index 0 on an empty combo would
                // throw.
                if (combobox.Items.Count > 0)
                {
                    combobox.SelectedIndex = 0;
                }

                combobox.Visible = true;

                formatFunctions = null;
                _categoryItems = null;
            }

        }

        /// <summary>
        /// Add a new item
        /// </summary>
        /// <param name="categoryItemID">The category item ID</param>
        /// <param name="websiteID">The website linked to the category</param>
        /// <returns>true = object was added</returns>
        public override bool Add(int categoryItemID, int websiteID)
        {
            bool successFlag = false;
            ModuleItemCategoryItems _moduleItemCategoryItems = new ModuleItemCategoryItems();

            // The link ties a category to a website for the current module ID, so the same pair
            // under another module is a separate link.
            successFlag = _moduleItemCategoryItems.Add(this.currentDataTable
                , categoryItemID, this.currentModuleID, websiteID);

            _moduleItemCategoryItems = null;
            return successFlag;
        }

        /// <summary>
        /// Edit a Websites item
        /// </summary>
        /// <param name="id">The unique ID of the Website</param>
        /// <param name="name">The Website's name</param>
        /// <param name="url">The Website's url</param>
        /// <param name="ratingID">The Website's rating Id</param>
        /// <param name="imageFileName">The image file name</param>
        /// <param name="embeddedImage">The base 64 encoded image</param>
        /// <param name="description">The Website's description</param>
        /// <returns>true if object was edited, false otherwise</returns>
        public override bool Edit(int id, string name, string url
            , int ratingID, string imageFileName, string embeddedImage, string description)
        {
            bool successFlag = false;
            Websites _websites = new Websites();
            
            successFlag = _websites.Change(
                this.currentDataTable
                , id
                , name
                , url 
                , ratingID
                , imageFileName
                , embeddedImage
                , description
                );


            _websites = null;
            return successFlag;
        }

        /// <summary>
        /// Remove an item category link 
        /// </summary>
        /// <param name="categoryItemID">The category item ID</param>
        /// <param name="websiteID">The item ID</param>
        /// <returns>true if the link was removed, false otherwise</returns>
        public override bool Delete(int categoryItemID, int websiteID)
        {
            bool successFlag = false;
            ModuleItemCategoryItems _moduleItemCategoryItems = new ModuleItemCategoryItems();

            // Removal needs the same category, module and website triple that was used when the
            // link was added, in the order Remove takes them.
            successFlag = _moduleItemCategoryItems.Remove(this.currentDataTable
                    , this.currentModuleID, websiteID, categoryItemID);
            
            _moduleItemCategoryItems = null;
            return successFlag;
        }

    }

}
