/*
 * Manages the list of sewing patterns kept in the inherited currentDataTable, passing each load,
 * add, remove and save to a SewingPatterns object. It also sets which File and Tools menu items
 * the module enables for this view. InitializeDataTable loads the table only once. Add and the
 * two-argument Delete first take over the caller's table, and neither calls Save, so changes stay
 * in the table until Save runs. Unlike the wish-list and inventory controllers, Add passes no
 * CurrentParentID and sets no CurrentID.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;

using QuanoLix.easySuite.easyModules.easySewingPatterns.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.LinksController
{
    #region SewingPatternsLinksController.cs
    /// -----------------------------------------------------------------------------
    /// Project	 : Sewing - Application  
    /// Class	 : SewingPatternsLinksController.cs
    /// 
    /// -----------------------------------------------------------------------------
    /// <summary>
    /// A class that controls the application, data source, UI for the SewingPatterns class
    /// </summary>
    /// -----------------------------------------------------------------------------
    public class SewingPatternsLinksController : ILinksController
    {
        /// <summary>
        /// An empty string comes back when CurrentLinkPanel is null; otherwise its text goes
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

        private const string MODULENAME = "SewingPatternsLinksController.cs";

        /// <summary>
        /// currentmodule is dereferenced for its ID, so a null module throws here even though the
        /// menu methods test currentModule for null.
        /// </summary>
        public SewingPatternsLinksController(SuiteStatusBar suitestatusbar, easyModule currentmodule)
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
        public override void InitializeDataTable()
        {
            // Loading only when the table is null keeps a table already passed in by Add or
            // Delete, along with its unsaved changes.
            if (currentDataTable == null)
            {
                SewingPatterns manufacturers = new SewingPatterns();
                currentDataTable = manufacturers.Load();

                manufacturers = null;
            }
        }
        #endregion
        #endregion
        #region Purpose: Menu enablements
        #region EnableMenuItems_File
        public override void EnableMenuItems_File()
        {
            bool fileNew = true;
            // Save stays disabled in the File menu whatever the table holds, whereas the keyword
            // controller ties it to IsDirty.
            bool fileSave = false;
            bool fileSave_All = true;
            bool filePrint = false;
            bool fileExport = true;
            bool fileOpen_Any = true;
            bool fileOpen_Item = false;
            bool fileMove_Down = true;
            bool fileMove_Up = false;

            // The nine flags go in by position, so their order must match the parameters of
            // EnableMenuItems_File.
            if (currentModule != null) { currentModule.EnableMenuItems_File(fileNew, fileSave, fileSave_All, filePrint, fileExport, fileOpen_Any, fileOpen_Item, fileMove_Down, fileMove_Up); }
        }
        #endregion
        #region EnableMenuItems_Tools
        public override void EnableMenuItems_Tools()
        {
            // The system-table items are set first, then the module's own Tools items below.
            EnableMenuItems_Tools_SystemTables();

            bool toolsModule = true;
            bool toolsMusicallyTagging = true;
            bool toolsManufacturers = true;
            bool toolsMyInventorymanufacturers = true;
            bool toolsMyWishListmanufacturers = true;
            bool toolsMyMachines = true;
            bool toolsMyLocations = true;
            bool toolsOptions = true;
            bool toolsUsers = true;
            bool toolsFilter = false;
            bool toolsSort = false;
            bool toolsFind = true;
            bool toolsFindNext = false;
            bool toolsReplace = true;

            // The fourteen flags are passed by position, with toolsFilter, toolsSort and
            // toolsFindNext off and the rest on. Reordering them would switch the wrong menu
            // items.
            if (currentModule != null) { currentModule.EnableMenuItems_Tools(toolsModule, toolsMusicallyTagging, toolsManufacturers, toolsMyInventorymanufacturers, toolsMyWishListmanufacturers, toolsMyMachines, toolsMyLocations, toolsOptions, toolsUsers, toolsFilter, toolsSort, toolsFind, toolsFindNext, toolsReplace); }
        }
        #endregion
        #endregion
        #region Purpose: Data Source interaction
        #region Save
        /// <summary>
        /// datatable is not read; the table stored is currentDataTable, whatever Add, Delete or
        /// InitializeDataTable left there.
        /// </summary>
        public override bool Save(DataTable datatable)
        {
            bool ereturn = false;
            SewingPatterns manufacturers = new SewingPatterns();

            // Save table using Data Source object
            ereturn = manufacturers.Save(currentDataTable);

            manufacturers = null;

            return ereturn;
        }
        #endregion
        #region Add
        public override bool Add(DataTable dataTable, int manufacturerID, string name, string url, string description, int ratingID)
        {
            bool ereturn = false;
            // The caller's table becomes current, so Save and Delete(int) act on it afterwards.
            currentDataTable = dataTable;

            // Add the link using Data Source object
            SewingPatterns manufacturers = new SewingPatterns();
            // The fields go to the DAO in the order manufacturerID, name, url, description,
            // ratingID. Keep that order when editing, since name, url and description are all
            // strings and a swap would still compile.
            ereturn = manufacturers.Add(currentDataTable, manufacturerID, name, url, description, ratingID);

            manufacturers = null;

            return ereturn;
        }
        #endregion
        #region Delete
        public override bool Delete(DataTable dataTable, int sewingPatternID)
        {
            bool ereturn = false;
            // Sets the table the single-argument Delete removes from.
            currentDataTable = dataTable;

            ereturn = Delete(sewingPatternID);

            return ereturn;
        }

        /// <summary>
        /// Removes from currentDataTable as it stands and does not call Save, so a table must be
        /// loaded or passed in first.
        /// </summary>
        public override bool Delete(int sewingPatternID)
        {
            bool ereturn = false;

            // Remove the link using the Data Source object
            SewingPatterns manufacturers = new SewingPatterns();
            ereturn = manufacturers.Remove(currentDataTable, sewingPatternID);

            manufacturers = null;

            return ereturn;

        }
        #endregion
        #endregion
        #region Purpose: Other Routines
        #region GetDeleteMessage
        /// <summary>
        /// Example: a linkName of "Summer Dress" gives "Are you sure you want to delete the Summer
        /// Dress link?".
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
