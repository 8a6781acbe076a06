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

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.LinksController
{
    /// <summary>
    /// The controller class for the Fabrics Links.
    /// </summary>
    public class FabricsLinksController : ILinksController
    {
        #region common variables
        /// <summary>
        /// Constant string used to identify the fabrics module name; used for logging.
        /// </summary>
        private const string MODULENAME = "FabricsLinksController.cs";
        #endregion

        /// <summary>
        /// Gets the current display name of the Association.
        /// </summary>
        /// <value>The string value which describes the
        /// Fabrics Link Panel.</value>
        public string CurrentAssociationName
        {
            get
            {
                string myWishListFabricLinksName = "";

                // The panel can be unset before the links view is shown, so a missing panel yields
                // an empty name instead of an exception.
                if (this.CurrentLinkPanel != null)
                {
                    CommonFormatFunctions common = new CommonFormatFunctions();
                    if (this.CurrentLinkPanel != null)
                    {
                        myWishListFabricLinksName = common.FormatStringForDisplay(this.CurrentLinkPanel.Text);
                    }
                    common = null;
                }

                return myWishListFabricLinksName;
            }  // property CurrentAssociationName
        }  // CurrentAssociationName


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="suitestatusbar">The Suite Status Bar.</param>
        /// <param name="currentmodule">The current module.</param>
        public FabricsLinksController(SuiteStatusBar suitestatusbar, QuanoLix.easySuite.easyModules.easyModule currentmodule)
        {
            // The delimiter is split into characters once, here, so every later split in this
            // controller uses the same set.
            charDelimiter = this.delimiter.ToCharArray();
            suiteStatusBar = suitestatusbar;
            currentModule = currentmodule; 
            // The module ID is copied now, so this constructor needs a non-null module; a null one
            // throws before the controller exists.
            currentModuleID = currentmodule.currentModuleID;
        }  // Constructor


        /// <summary>
        /// Initializes the variables needed for the controller.
        /// </summary>
        public override void InitializeVariables()
        {
            // No ID column name is set here, unlike the wish list and inventory controllers.
            programDirectory = GetProgramDirectory();
        }  // InitializeVariables

        /// <summary>
        /// Initializes the Data Table.
        /// </summary>
        public override void InitializeDataTable()
        {
            // The fabric table is loaded only on first use; a table already handed in by Add or
            // Delete is kept.
            if (currentDataTable == null)
            {
                Fabrics fabrics = new Fabrics();
                currentDataTable = fabrics.Load();
                fabrics = null;
            }
        }  // InitializeDataTable


        /// <summary>
        /// Enable the Menu Items for the File.
        /// </summary>
        public override void EnableMenuItems_File()
        {
            bool enableNewButton = true;
            // Save stays disabled in this view whatever the table's state, while New, Refresh,
            // printing and Show Description are offered.
            bool enableSaveButton = false;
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
        /// Enable the Menu Items for the Tools.
        /// </summary>
        public override void EnableMenuItems_Tools()
        {
            // The system table items are set first, so the flags below are applied after them.
            this.EnableMenuItems_Tools_SystemTables();

            bool enableAddButton = true;
            bool enableUpdateButton = true;
            bool enableAddItemToCatalogButton = true;
            bool enableAddItemsToCatalogButton = true;
            bool enableRefreshCollectionsStatisticsButton = true;
            bool enableRefreshItemsToCollectionsCountButton = true;
            bool enableCatalogCollectionsButton = true;
            bool enableUnCatalogCollectionsButton = true;
            bool enableManageModuleItemPicturesButton = true;
            // Keyword management and item description editing are off in the fabrics links view;
            // the other tool items stay on.
            bool enableManageKeywordsButton = false;
            bool enableManageModuleItemDescriptionButton = false;
            bool enableToDoListButton = true;
            bool enableViewItemInformationButton = false;
            bool enableMyLibraryButton = true;

            if (currentModule != null)
            {
                // The flags are positional, so their order must match the module method's
                // parameter list exactly.
                currentModule.EnableMenuItems_Tools(enableAddButton, enableUpdateButton,
                                enableAddItemToCatalogButton, enableAddItemsToCatalogButton,
                                enableRefreshCollectionsStatisticsButton,
                                enableRefreshItemsToCollectionsCountButton,
                                enableCatalogCollectionsButton, 
                                enableUnCatalogCollectionsButton,
                                enableManageModuleItemPicturesButton,
                                enableManageKeywordsButton,
                                enableManageModuleItemDescriptionButton,
                                enableToDoListButton,
                                enableViewItemInformationButton,
                                enableMyLibraryButton);
            }
        }  // EnableMenuItems_Tools


        /// <summary>
        /// Save the Data to the DataBase.
        /// </summary>
        /// <param name="datatable">The Data Table to Save.</param>
        /// <returns>Whether it was successful.</returns>
        public override bool Save(DataTable datatable)
        {
            bool isSuccessful = false;
            Fabrics fabrics = new Fabrics();
            // This writes the table last stored in currentDataTable, so it must come after Add,
            // Delete or InitializeDataTable has set it.
            isSuccessful = fabrics.Save(currentDataTable);
            fabrics = null;
            return isSuccessful;
        }  // Save


        /// <summary>
        /// Add to the DataBase.
        /// </summary>
        /// <param name="lineID">The LineID of the fabric.</param>
        /// <returns>Whether it was successful.</returns>
        public override bool Add(DataTable dataTable,
                int lineID, string name, string url, string description,
                int colorFamilyID, int ratingID, string imageFileName,
                string embeddedImage)
        {
            bool isSuccessful = false;

            // Storing the caller's table first makes the later Save and Delete work on the same
            // rows.
            currentDataTable = dataTable;
            Fabrics fabrics = new Fabrics();
            // The new fabric stays in memory; nothing is saved here, and CurrentID is not updated
            // from the new row.
            isSuccessful = fabrics.Add(currentDataTable, lineID, name, url, description,
                colorFamilyID, ratingID, imageFileName, embeddedImage);
            fabrics = null;
            return isSuccessful;
        }  // Add


        /// <summary>
        /// Delete from the DataBase.
        /// </summary>
        /// <param name="fabricID">The objectID to remove.</param>
        /// <returns>Whether it was successful.</returns>
        public override bool Delete(DataTable dataTable, int fabricID)
        {
            bool isSuccessful = false;
            // The table is stored before the single-argument Delete runs, because that overload
            // removes rows from currentDataTable only.
            currentDataTable = dataTable;
            isSuccessful = this.Delete(fabricID);
            return isSuccessful;
        }  // Delete


        /// <summary>
        /// Delete from the DataBase.
        /// </summary>
        /// <param name="fabricID">The id to remove.</param>
        /// <returns>Whether it was successful.</returns>
        public override bool Delete(int fabricID)
        {
            bool isSuccessful = false;

            Fabrics fabrics = new Fabrics();
            // The row is removed from the in-memory table; the database changes only when Save
            // runs.
            isSuccessful = fabrics.Remove(currentDataTable, fabricID);
            fabrics = null;
            return isSuccessful;
        }  // Delete


        /// <summary>
        /// Gets the Delete Message.
        /// </summary>
        /// <param name="linkName">The Linkname.</param>
        /// <returns>The confirmation message which should be presented to the user.</returns>
        public override string GetDeleteMessage(string linkName)
        {
            // This message says "link", not "fabric": "Red Plaid" gives "Are you sure you want to
            // delete the Red Plaid link?".
            string deleteMessage = "Are you sure you want to delete the " + linkName + " link?";
            return deleteMessage;
        }  // GetDeleteMessage
    }  // class FabricsLinksController
}
