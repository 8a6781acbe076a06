/*
 * Resolves brand and thread-set display names to numeric IDs and fills Windows Forms combo boxes
 * with either the installed brands or one brand's non-deleted thread sets. Each method builds a
 * fresh Brands or ThreadSets object, loads its table, and hands that table to the matching
 * unsaved-data manager given to the constructor before reading any rows. The thread-set list is
 * filtered by a brand ID, such as the one GetBrandID returns. Both combo-box loaders empty the box
 * through ClearComboBox before adding items.
 */
using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;

using QuanoLix.easySuite.easyModules.easyThreads.Controllers.UnsavedDataController;

namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.ImportThreadSetController {
    public class ImportThreadSetManager {
        private const string MODULENAME = "ImportThreadSetManager.cs";
        // Local Scooped Variables
        public BrandUnsavedDataManager brandUnsavedDataManager;
        public ThreadSetUnsavedDataManager threadSetUnsavedDataManager;
        /// <summary>
        /// Inserted as the first thread-set item and selected again after sorting, so the list
        /// starts with an all-threads choice.
        /// </summary>
        private string allSelection_Threads = "-- All Threads --";
        /// <summary>
        /// Holds the import-into-favorites flag passed to the constructor.
        /// </summary>
        public bool isMyFavoritesOpen = false;

        /// <summary>
        /// Both managers must be non-null before any lookup or load is called, because every one of
        /// them calls UpdateUnsavedData on one of them.
        /// </summary>
        public ImportThreadSetManager(BrandUnsavedDataManager brandunsaveddatamanager,
                                      ThreadSetUnsavedDataManager threadsetunsaveddatamanager,
                                      bool isimportintomyfavorites) {
            brandUnsavedDataManager = brandunsaveddatamanager;
            threadSetUnsavedDataManager = threadsetunsaveddatamanager;
            isMyFavoritesOpen = isimportintomyfavorites;
        }

        // Get BrandID from Display Name
        public int GetBrandID(string brandDisplayName) {
            // Stays 0 when no brand matches, so callers receive 0 for an unknown display name.
            int getBrandID = 0;
            Brands brands = new Brands();

            // Load Brands
            brands.Find(true);
            ((IUnsavedDataManager)brandUnsavedDataManager).UpdateUnsavedData(brands.currentDataTable);

            // Find the userBrand
            DataRow userBrand = brands.Find(brandDisplayName, true);
            if (userBrand != null) {
                // The ID goes through its string form, so a non-numeric field value throws
                // FormatException instead of returning 0.
                getBrandID = Convert.ToInt32(userBrand[brands.FIELD_BRANDID].ToString());
            }
            userBrand = null;
            brands = null;
            return getBrandID;
        }

        // Get Threadset ID for threadSet Name
        public int GetThreadSetID(string threadSetName) {
            // Stays 0 when no thread set has the given name.
            int getThreadSetID = 0;
            ThreadSets threadsets = new ThreadSets();

            // Load Threadsets
            threadsets.Load();
            ((IUnsavedDataManager)threadSetUnsavedDataManager).UpdateUnsavedData(threadsets.currentDataTable);
            // Find the userThreadSet
            DataRow userThreadSet = threadsets.Find(threadSetName);
            if (userThreadSet != null) {
                getThreadSetID = Convert.ToInt32(userThreadSet[threadsets.FIELD_THREADSETID].ToString());
            }
            userThreadSet = null;
            threadsets = null;
            return getThreadSetID;
        }

        // load Brands Combo Box
        public bool LoadBrandsComboBox(ComboBox comboBox) {
            // Becomes false only when comboBox is null; any non-null box ends with true, even if
            // no brands are installed.
            bool loadBrandsComboBox = false;

            if (comboBox != null) {
                Brands brands = new Brands();

                // Load Brands
                DataRow[] installedBrands = brands.Find(true);
                ((IUnsavedDataManager)brandUnsavedDataManager).UpdateUnsavedData(brands.currentDataTable);

                // Local Scooped Variables
                CommonFormatFunctions am_Common = new CommonFormatFunctions();

                // First clear combobox
                loadBrandsComboBox = ClearComboBox(comboBox);

                // Load List with all the installed brands for the current user.
                foreach (DataRow installedBrand in installedBrands) {
                    // Names are passed through FormatStringForDisplay first, so the items can
                    // differ from the raw field values that GetBrandID looks up.
                    comboBox.Items.Add(am_Common.FormatStringForDisplay(installedBrand[brands.FIELD_BRANDDISPLAYNAME].ToString()));
                }

                // Sort Combo Box Items
                comboBox.Sorted = true;

                // Select the first one
                if (comboBox.Items.Count > 0) {
                    // Sorted was set just above, so index 0 is the first brand in sorted order.
                    comboBox.SelectedIndex = 0;
                }

                comboBox.Visible = true;
                am_Common = null;
                loadBrandsComboBox = true;
                installedBrands = null;
                brands = null;
            }

            return loadBrandsComboBox;
        }

        // load ThreadSets Combo Box
        public bool LoadThreadSetsComboBox(ComboBox comboBox, int brandID) {
            bool loadThreadSetsComboBox = false;

            if (comboBox != null) {
                ThreadSets threadsets = new ThreadSets();

                // Load Threadsets
                DataTable threadSetsTable = threadsets.Load();
                ((IUnsavedDataManager)threadSetUnsavedDataManager).UpdateUnsavedData(threadsets.currentDataTable);

                // Local Scooped Variables
                CommonFormatFunctions am_Common = new CommonFormatFunctions();
                string selectStatement;
                // The filter Converts the brand-ID and deleted columns so the comparison works
                // whatever their stored type; for brandID 7 it reads "Convert(brandcol,
                // 'System.Int32') = 7 and Convert(deletedcol, 'System.Boolean') = false".
                DataRow[] mfThreadSet;

                // First clear combobox
                loadThreadSetsComboBox = ClearComboBox(comboBox);

                // Add all threads
                comboBox.Items.Add(allSelection_Threads);

                // Select Select Statement
                selectStatement = "Convert(" + threadsets.FIELD_THREADSETBRANDID + ", 'System.Int32') = " + brandID + " and Convert(" + threadsets.FIELD_THREADSETISDELETED + ", 'System.Boolean') = false";

                // Select the brand's threadsets that are not deleted.
                mfThreadSet = threadSetsTable.Select(selectStatement);

                // Load Combo Box with the selected threadsets
                foreach (DataRow threadSet in mfThreadSet) {
                    // Only rows that pass the brand and not-deleted filter are added, each
                    // formatted for display.
                    comboBox.Items.Add(am_Common.FormatStringForDisplay(threadSet[threadsets.FIELD_THREADSETDISPLAYNAME].ToString()));

                }

                // Sort Combo Box Items
                comboBox.Sorted = true;

                // Select the first one
                if (comboBox.Items.Count > 0) {
                    // There is always at least the all-threads item at this point, so this branch
                    // always runs.
                    comboBox.SelectedIndex = 0;
                }

                comboBox.Visible = true;
                // Selecting by value puts the all-threads entry back as the selection, wherever
                // sorting placed it, and overrides the index-0 choice above.
                comboBox.SelectedItem = allSelection_Threads;

                // Clean up.
                am_Common = null;
                threadSetsTable = null;
                threadsets = null;
                // As with brands, false is returned only for a null box.
                loadThreadSetsComboBox = true;

            }

            return loadThreadSetsComboBox;
        }

        // clears the combobox passed to the method
        public bool ClearComboBox(ComboBox comboBox) {
            bool clearComboBox = false;
            if (comboBox != null) {
                // Clear Combo Box with all items
                for (int i = comboBox.Items.Count - 1; i >= 0; i--) {
                    comboBox.Items.Remove(comboBox.Items[i]);
                }

                clearComboBox = true;
            }

            return clearComboBox;
        }
    }
}
