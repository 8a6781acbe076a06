/*
 * Backs a thread-conversion options form. It loads the user's stored option selection and a set of
 * lookup tables, fills the brand, type, weight, spool-size and colour-family combo boxes and the
 * inventory and favourites checked lists, pushes stored values into those controls, and narrows
 * the brand-related lists as selections change. Load has to run first: it creates the selection
 * object, sets the loaded flag that the settings properties check, and fills the private
 * DataTables that the loaders and name lookups read. LoadComboBoxes and LoadCheckedListBoxes need
 * to run before SetFormFieldValues, because the setters select combo items by caption and check
 * list entries by text. Most settings properties read from and write to the selection object, and
 * Save persists it; chart and brand ID sets are held as comma-wrapped strings such as ",3,,7,", so
 * membership is a substring test.
 */
using System;
using System.Data;
using System.Windows.Forms;
using QuanoLix.easySuite;
using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.ConfigDAO;
using QuanoLix.easySuite.easyModules.easyThreads.Views.DatagridView;
using QuanoLix.easySuite.easyModules.easyThreads.ConfigDAO;
using QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO;
using Licenses = QuanoLix.easySuite.UpdateDAO.Licenses;
namespace QuanoLix.easySuite.easyModules.easyThreads.Controllers.ConvertController
{
    /// <summary>
    /// Instances carry state between calls: Load fills the selection object and lookup tables, and
    /// the currentSelected IDs and current ID lists hold the brand filter between one selection
    /// change and the next reload.
    /// </summary>
    public class ConvertOptionsController
    {
        /// <summary>
        /// Passed to the error logger as the source name when Load or Save catches an exception.
        /// </summary>
        private const string MODULENAME = "ConvertOptionsController.cs";

        /// <summary>
        /// Replaced by a new instance on every call to Load. Until then it is null, and every
        /// settings property that reads through it returns its default and ignores writes.
        /// </summary>
        public ConvertOptionSelection convertOptionSelection;

        /// <summary>
        /// Receives the exceptions that Load and Save catch; neither method rethrows them, so
        /// callers only see a false result.
        /// </summary>
        public ErrorLogger errorLogger = new ErrorLogger();

        /// <summary>
        /// isBrandEligible reads the current module and its mode through this view for every brand
        /// row that survives the deleted and manufacturer checks in LoadBrands, so it has to be set
        /// before the brands combo box is loaded.
        /// </summary>
        public IDatagridView currentChartsDatagridView;

        public IDatagridView currentDatagridView;

        public DataTable matchingThreadsDataTable;

        /// <summary>
        /// Filled by setManufacturersTable during Load. isManufacturerDeleted looks manufacturers
        /// up here by ID, and a missing row counts as not deleted.
        /// </summary>
        private DataTable manufacturersDataTable;

        /// <summary>
        /// Filled during Load. LoadBrands, the fill*List methods, GetBrandID, GetBrandDataRow and
        /// ThreadBrandDisplayName all read this one cached table rather than querying again.
        /// </summary>
        private DataTable brandsDataTable;

        /// <summary>
        /// LoadCategoryItemComboBox finds a category row here by name (for example "THREADTYPE") to
        /// get the ID it passes to LoadByCategory.
        /// </summary>
        private DataTable categoriesDataTable;

        /// <summary>
        /// Holds items across all categories. GetCategoryItemID and the type, weight, spool and
        /// colour-family name properties resolve names and IDs here, while LoadCategoryItemComboBox
        /// runs its own per-category query for the items it lists.
        /// </summary>
        private DataTable categoryItemsDataTable;

        /// <summary>
        /// Source of the inventory chart captions in LoadInventoryCharts and of the name-to-ID and
        /// ID-to-name lookups used by GetInventoryID and InventoryChartName.
        /// </summary>
        private DataTable inventoriesDataTable;

        /// <summary>
        /// Source of the favourite chart captions in LoadFavoritesCharts and of the lookups used by
        /// GetFavoriteID and FavoriteChartName.
        /// </summary>
        private DataTable favoritesDataTable;

        public Form mdiParent;

        /// <summary>
        /// Backing fields for the settings properties. Most getters overwrite them from
        /// convertOptionSelection on every read, so they hold the last value read or written rather
        /// than an independent copy.
        /// </summary>
        private int threadBrandID;
        private string threadBrandDisplayName;
        private int threadBrandTypeID;
        private string threadBrandTypeName;
        private int threadBrandWeightID;
        private string threadBrandWeightName;
        private int threadBrandSpoolID;
        private string threadBrandSpoolName;
        private int threadColorFamilyID;
        private string threadColorFamilyName;
        private bool matchEachThreadColorFamily;
        private bool includeVariegatedThread;
        private int select;
        private bool showOnlyInventory;
        /// <summary>
        /// Comma-wrapped chart ID list, for example ",3,,7,"; an entry of 0 stands for the "all
        /// inventory charts" entry in SetInventoryLists.
        /// </summary>
        private string inventoryChartIDs;
        /// <summary>
        /// Scratch ID that SetInventoryLists sets for each stored entry before it reads
        /// InventoryChartName, which resolves this ID; it is not persisted.
        /// </summary>
        private int inventoryChartID;
        private string inventoryChartName;
        private bool sourceForMatch;
        private decimal matchingPercentage;
        private bool limitMatches;
        private int maxMatches;
        private bool useMyFavoritesFirst;
        private string favoriteChartIDs;
        /// <summary>
        /// Scratch ID used the same way by SetFavoriteLists to drive FavoriteChartName; it is not
        /// persisted.
        /// </summary>
        private int favoriteChartID;
        private string favoriteChartName;
        private bool rememberSettings;
        private bool advanced;

        /// <summary>
        /// The four currentSelected IDs are the active brand filter, with 0 meaning no restriction.
        /// SetBrandVariables fills the type, weight and spool IDs from a brand row, and the
        /// fill*List methods turn the non-zero ones into DataTable.Select conditions.
        /// </summary>
        public int currentSelectedBrandID = 0;

        public int currentSelectedBrandTypeID = 0;

        public int currentSelectedBrandWeightID = 0;

        public int currentSelectedBrandSpoolSizeID = 0;

        /// <summary>
        /// Comma-wrapped ID lists rebuilt by FillBrandLists and handed by ReloadComboBoxes to the
        /// loaders. An empty string means the loader adds every eligible item; otherwise only IDs
        /// found as ",id," in the list are added.
        /// </summary>
        public string currentBrandIDList = "";

        public string currentBrandTypeIDList = "";

        public string currentBrandWeightIDList = "";

        public string currentBrandSpoolSizeIDList = "";

        public string comboBoxBrandSelectedItem = "";

        public string comboBoxBrandTypeSelectedItem = "";

        public string comboBoxBrandWeightSelectedItem = "";

        public string comboBoxBrandSpoolSelectedItem = "";

        /// <summary>
        /// While one of these flags is true, ReloadComboBoxes leaves that combo box's items and
        /// selection untouched, so the box the user is working in keeps its full list.
        /// </summary>
        public bool comboBoxBrandSelected = false;

        public bool comboBoxBrandTypeSelected = false;

        public bool comboBoxBrandWeightSelected = false;

        public bool comboBoxBrandSpoolSelected = false;

        /// <summary>
        /// Set by the constructor overloads. When true, the select group box, the limit-matches
        /// check box and the max-matches controls are enabled; otherwise they are shown but
        /// disabled.
        /// </summary>
        public bool fromShowMatchesChart = false;

        /// <summary>
        /// The "all" captions are added as the first item of each list and compared with selected
        /// text to map a selection to ID 0; the comparisons use these exact strings, so any change
        /// has to be made here only.
        /// </summary>
        private string allSelection_Brands = "-- All Brands --";

        private string allSelection_BrandTypes = "-- All Brand Types --";

        private string allSelection_BrandWeights = "-- All Brand Weights --";

        private string allSelection_BrandSpoolSizes = "-- All Brand Spool Sizes --";

        private string allSelection_ColorFamilies = "-- All Color Families --";

        private string allSelection_Inventory = "-- All Inventory Charts --";

        private string allSelection_Favorites = "-- All Favorites Charts --";

        /// <summary>
        /// Set while LoadComboBoxes runs. SetSelectedID and ComboBox_SelectedIndexChanged check it
        /// so that the SelectedIndexChanged events raised by adding and selecting items do not
        /// start a reload cascade.
        /// </summary>
        private bool isLoadingComboBoxes = false;

        private bool isLoadingCheckedListBoxes = false;

        /// <summary>
        /// Re-entrancy guard for ReloadComboBoxes. Clearing and refilling items raises
        /// SelectedIndexChanged, and the handler path calls back into ReloadComboBoxes; while this
        /// is true, nested calls return at once.
        /// </summary>
        private bool isReloadingComboBoxes = false;

        /// <summary>
        /// Separator for every comma-wrapped ID list. Each ID is stored as delimiter + id +
        /// delimiter, so adjacent entries look like ",3,,7,".
        /// </summary>
        private string delimiter = ",";

        /// <summary>
        /// The ampersand makes the following letter the button's keyboard access key in Windows
        /// Forms text.
        /// </summary>
        private string buttonText_Less = "&Less<<";

        private string buttonText_More = "&More>>";

        /// <summary>
        /// Guards every settings property. Load sets it to true after attempting to read the stored
        /// selection.
        /// </summary>
        private bool isConvertOptionSelectionLoaded = false;

        public ConvertOptionsController()
        {
        }

        public ConvertOptionsController(IDatagridView currentchartsdatagrid)
        {
            this.currentChartsDatagridView = currentchartsdatagrid;
        }

        public ConvertOptionsController(IDatagridView currentchartsdatagrid, Form mdiparent)
        {
            this.currentChartsDatagridView = currentchartsdatagrid;
            this.mdiParent = mdiparent;
        }

        /// <summary>
        /// The fromShowMatchesChart overloads decide whether the select group and max-matches
        /// controls end up enabled when SetFormFieldValues runs.
        /// </summary>
        public ConvertOptionsController(IDatagridView currentchartsdatagrid, bool fromshowmatcheschart)
        {
            this.currentChartsDatagridView = currentchartsdatagrid;
            this.fromShowMatchesChart = fromshowmatcheschart;
        }

        public ConvertOptionsController(IDatagridView currentchartsdatagrid, bool fromshowmatcheschart, Form mdiparent)
        {
            this.currentChartsDatagridView = currentchartsdatagrid;
            this.fromShowMatchesChart = fromshowmatcheschart;
            this.mdiParent = mdiparent;
        }

        /// <summary>
        /// Load()
        /// 
        /// Method to load my collections.
        /// </summary>
        /// 
        public bool Load()
        {
            // Holds the result of the selection object's Load; it stays false if that call throws,
            // because the exception is logged rather than propagated.
            bool isLoaded = false;

            // create a new instance of my overall easythreads configuration DAO Selection class.
            this.convertOptionSelection = new ConvertOptionSelection();

            // Exceptions from reading stored settings are logged and swallowed so the form can
            // still open with default values.
            try
            {
                // load my modules settings
                isLoaded = this.convertOptionSelection.Load();
            }
            catch (AccessViolationException ex)
            {
                this.errorLogger.LogError(MODULENAME, "Load()", ex.Message, ex.StackTrace, ex);
            }
            catch (Exception ex)
            {
                this.errorLogger.LogError(MODULENAME, "Load()", ex.Message, ex.StackTrace, ex);
            }

            // Set whatever the outcome above, so after a failed load the properties read from the
            // fresh selection object instead of returning their built-in defaults.
            this.IsConvertOptionSelectionLoaded = true;

            //set sub-select lists
            this.setManufacturersTable();
            // The lookup tables are loaded regardless of whether the selection loaded. The combo
            // loaders and name properties depend on them; ThreadBrandDisplayName, for example,
            // cannot resolve a name before brandsDataTable is filled.
            this.setBrandsTable();
            this.setCategoriesTable();
            this.setCategoryItemsTable();
            this.setInventoriesTable();
            this.setFavoritesTable();

            // Reports only whether the stored selection loaded; failures in the table loaders are
            // not reflected here.
            return isLoaded;
        }

        #region SetFormFieldValues*-------------------------------------------
        /// <summary>
        /// SetFormFieldValues()
        /// 
        /// Method to set my form fields
        /// </summary>
        /// 
        public bool SetFormFieldValues(GroupBox groupBoxSelect,
                                        CheckBox checkBoxRememberSettings,
                                        Button buttonMoreOrLess,
                                        ComboBox comboBoxBrands,
                                        ComboBox comboBoxBrandTypes,
                                        ComboBox comboBoxBrandWeights,
                                        ComboBox comboBoxBrandSpools,
                                        ComboBox comboBoxColorFamily,
                                        CheckBox checkBoxMatchEachColorFamily,
                                        CheckBox checkBoxIncludeVariegated,
                                        RadioButton radioButtonSelectAll,
                                        RadioButton radioButtonSelectedItemsOnly,
                                        NumericUpDown numericUpDownPercentageMatch,
                                        CheckBox checkBoxLimitMatches,
                                        NumericUpDown numericUpDownMaxMatches,
                                        Label labelMaxMatches,
                                        CheckBox checkBoxInventoryOnly,
                                        CheckBox checkBoxSOURCEforMATCH,
                                        CheckedListBox checkedListBoxInventories,
                                        CheckBox checkBoxUseMyFavoritesFirst,
                                        CheckedListBox checkedListBoxFavorites)
        {
            // Each group call overwrites isGotten, so the returned value is that of the favourites
            // group. Every setter shown returns true, so in practice the result is true whenever
            // no exception escapes.
            bool isGotten = false;

            // Order matters within groups: SetInventory_SourceForMatch reads ShowOnlyInventory,
            // which SetInventory_ShowOnlyInventory may just have reset to false when settings are
            // not remembered.
            isGotten = this.SetFormGroup(groupBoxSelect,
                                            checkBoxRememberSettings,
                                            buttonMoreOrLess);

            isGotten = this.SetBrandsGroup(comboBoxBrands,
                                            comboBoxBrandTypes,
                                            comboBoxBrandWeights,
                                            comboBoxBrandSpools);

            isGotten = this.SetThreadsGroup(comboBoxColorFamily,
                                            checkBoxMatchEachColorFamily,
                                            checkBoxIncludeVariegated);

            isGotten = this.SetSelectGroup(radioButtonSelectAll,
                                            radioButtonSelectedItemsOnly);

            isGotten = this.SetMatchingGroup(numericUpDownPercentageMatch,
                                            checkBoxLimitMatches,
                                            numericUpDownMaxMatches,
                                            labelMaxMatches);

            // The inventory group needs LoadCheckedListBoxes to have filled the list first,
            // because stored chart IDs are mapped to checked entries by matching captions.
            isGotten = this.SetInventoryGroup(checkBoxInventoryOnly,
                                              checkBoxSOURCEforMATCH, 
                                              checkedListBoxInventories);

            isGotten = this.SetFavoritesGroup(checkBoxUseMyFavoritesFirst,
                                              checkedListBoxFavorites);

            return isGotten;
        }

        /// <summary>
        /// SetFormGroup()
        /// 
        /// Method to set my form group
        /// </summary>
        /// 
        public bool SetFormGroup(GroupBox groupBoxSelect,
                                            CheckBox checkBoxRememberSettings,
                                            Button buttonMoreOrLess)
        {
            bool isGotten = false;

            // Each sub-setter returns true; only the last result survives.
            isGotten = this.SetTitle(groupBoxSelect);

            isGotten = this.SetRememberSettings(checkBoxRememberSettings);

            isGotten = this.SetMoreLessButton(buttonMoreOrLess);

            return isGotten;
        }

        /// <summary>
        /// SetTitle()
        /// 
        /// Method to enable my select group box
        /// </summary>
        /// 
        public bool SetTitle(GroupBox groupBoxSelect)
        {
            bool isGotten = false;

            // The whole select group is usable only when the form was opened from the show-matches
            // chart.
            groupBoxSelect.Enabled = fromShowMatchesChart;

            isGotten = true;

            return isGotten;
        }

        /// <summary>
        /// SetRememberSettings()
        /// 
        /// Method to set the remember settings checkbox
        /// </summary>
        /// 
        public bool SetRememberSettings(CheckBox checkBoxRememberSettings)
        {
            bool isGotten = false;

            // RememberSettings is false until Load has run, and most other setters use it to
            // choose between the stored value and a reset to defaults.
            checkBoxRememberSettings.Checked = this.RememberSettings;

            isGotten = true;

            return isGotten;
        }

        /// <summary>
        /// SetMoreLessButton()
        /// 
        /// Method to set the text of the bottom command button
        /// </summary>
        /// 
        public bool SetMoreLessButton(Button buttonMoreOrLess)
        {
            bool isGotten = false;

            if (this.RememberSettings)
            {
                if (this.Advanced)
                {
                    buttonMoreOrLess.Text = buttonText_More;
                }
                else
                {
                    buttonMoreOrLess.Text = buttonText_Less;
                }
            }
            else
            {
                buttonMoreOrLess.Text = this.buttonText_Less;
            }

            isGotten = true;

            return isGotten;
        }

        #region SetBrandsGroup...
        /// <summary>
        /// SetBrandsGroup()
        /// 
        /// Method to set the brands group
        /// </summary>
        /// 
        public bool SetBrandsGroup(ComboBox comboBoxBrands,
                                    ComboBox comboBoxBrandTypes,
                                    ComboBox comboBoxBrandWeights,
                                    ComboBox comboBoxBrandSpools)
        {
            bool isGotten = false;

            // The combo boxes must already contain their items, because each setter selects by
            // caption rather than by ID.
            isGotten = this.SetBrands(comboBoxBrands);

            isGotten = this.SetBrandTypes(comboBoxBrandTypes);

            isGotten = this.SetBrandWeights(comboBoxBrandWeights);

            isGotten = this.SetBrandSpoolSizes(comboBoxBrandSpools);

            return isGotten;
        }

        /// <summary>
        /// SetBrands()
        /// 
        /// Method to set the threads brand
        /// </summary>
        /// 
        public bool SetBrands(ComboBox comboBoxBrands)
        {
            bool isGotten = false;

            // Selection is by displayed caption. ThreadBrandDisplayName applies the same
            // FormatStringForDisplay formatting that LoadBrands uses for items, so the two texts
            // can match; an ID of 0 gives an empty name.
            if (this.RememberSettings)
            {
                comboBoxBrands.SelectedItem = this.ThreadBrandDisplayName;
            }
            else
            {
                // Without remembered settings the list falls back to its "all" entry, which maps
                // to brand ID 0 when read back.
                comboBoxBrands.SelectedItem = this.allSelection_Brands;
            }

            isGotten = true;

            return isGotten;
        }

        /// <summary>
        /// SetBrandTypes()
        /// 
        /// Method to set the threads brand type
        /// </summary>
        /// 
        public bool SetBrandTypes(ComboBox comboBoxBrandTypes)
        {
            bool isGotten = false;

            if (this.RememberSettings)
            {
                // ThreadBrandTypeName resolves the stored type ID to a formatted caption through
                // categoryItemsDataTable, or to an empty string for 0 or an unknown ID.
                comboBoxBrandTypes.SelectedItem = this.ThreadBrandTypeName;
            }
            else
            {
                comboBoxBrandTypes.SelectedItem = this.allSelection_BrandTypes;
            }

            isGotten = true;

            return isGotten;
        }

        /// <summary>
        /// SetBrandWeights()
        /// 
        /// Method to set the threads brand weight
        /// </summary>
        /// 
        public bool SetBrandWeights(ComboBox comboBoxThreadBrandWeights)
        {
            bool isGotten = false;

            if (this.RememberSettings)
            {
                // Same pattern for weights: the stored weight ID is turned into a formatted
                // caption and selected by text.
                comboBoxThreadBrandWeights.SelectedItem = this.ThreadBrandWeightName;
            }
            else
            {
                comboBoxThreadBrandWeights.SelectedItem = this.allSelection_BrandWeights;
            }

            isGotten = true;

            return isGotten;
        }

        /// <summary>
        /// SetBrandSpoolSizes()
        /// 
        /// Method to set the threads brand spool size
        /// </summary>
        /// 
        public bool SetBrandSpoolSizes(ComboBox comboBoxThreadBrandSpools)
        {
            bool isGotten = false;

            if (this.RememberSettings)
            {
                // Same pattern for spool sizes, using ThreadBrandSpoolName.
                comboBoxThreadBrandSpools.SelectedItem = this.ThreadBrandSpoolName;
            }
            else
            {
                comboBoxThreadBrandSpools.SelectedItem = this.allSelection_BrandSpoolSizes;
            }

            isGotten = true;

            return isGotten;
        }
        #endregion SetBrandsGroup...

        #region SetThreadsGroup...
        /// <summary>
        /// SetThreadsGroup()
        /// 
        /// Method to set the threads group
        /// </summary>
        /// 
        public bool SetThreadsGroup(ComboBox comboBoxColorFamilies,
                                    CheckBox checkBoxMatchEachColorFamily,
                                    CheckBox checkBoxIncludeVariegatedThreads)
        {
            bool isGotten = false;

            isGotten = this.SetColorFamilies(comboBoxColorFamilies);

            isGotten = this.SetMatchEachThreadColorFamily(checkBoxMatchEachColorFamily);

            isGotten = this.SetIncludeVariegatedThreads(checkBoxIncludeVariegatedThreads);

            return isGotten;
        }

        /// <summary>
        /// SetColorFamilies()
        /// 
        /// Method to set the color families
        /// </summary>
        /// 
        public bool SetColorFamilies(ComboBox comboBoxColorFamilies)
        {
            bool isGotten = false;

            if (this.RememberSettings)
            {
                // The colour-family caption comes from ThreadColorFamilyName; the colour-family
                // list is never narrowed by brand filters, so any stored family is present after
                // loading.
                comboBoxColorFamilies.SelectedItem = this.ThreadColorFamilyName;
            }
            else
            {
                comboBoxColorFamilies.SelectedItem = this.allSelection_ColorFamilies;
            }

            isGotten = true;

            return isGotten;
        }

        /// <summary>
        /// SetMatchEachThreadColorFamily()
        /// 
        /// Method to set whether to match each thread color family
        /// </summary>
        /// 
        public bool SetMatchEachThreadColorFamily(CheckBox checkBoxMatchEachColorFamily)
        {
            bool isGotten = false;

            if (this.RememberSettings)
            {
                checkBoxMatchEachColorFamily.Checked = this.MatchEachThreadColorFamily;
            }
            else
            {
                // Only the check box is cleared here; the stored setting itself is left as it is.
                checkBoxMatchEachColorFamily.Checked = false;
            }

            isGotten = true;

            return isGotten;
        }

        /// <summary>
        /// SetIncludeVariegatedThreads()
        /// 
        /// Method to set whether to include variegated threads
        /// </summary>
        /// 
        public bool SetIncludeVariegatedThreads(CheckBox checkBoxIncludeVariegatedThreads)
        {
            bool isGotten = false;

            if (this.RememberSettings)
            {
                checkBoxIncludeVariegatedThreads.Checked = this.IncludeVariegatedThread;
            }
            else
            {
                checkBoxIncludeVariegatedThreads.Checked = false;
                // The stored setting is reset as well as the control, so a later Save persists
                // false.
                this.IncludeVariegatedThread = false;
            }

            isGotten = true;

            return isGotten;
        }
        #endregion SetThreadsGroup...

        #region SetSelectGroup...
        /// <summary>
        /// SetSelectGroup()
        /// 
        /// Method to set the select group
        /// </summary>
        /// 
        public bool SetSelectGroup(RadioButton radioButtonSelectAll,
                                    RadioButton radioButtonSelectedItemsOnly)
        {
            bool isGotten = false;

            isGotten = this.SetSelect(radioButtonSelectAll, radioButtonSelectedItemsOnly);

            return isGotten;
        }

        /// <summary>
        /// SetSelect()
        /// 
        /// Method to set the select radio buttons
        /// </summary>
        /// 
        public bool SetSelect(RadioButton radioButtonSelectAll,
                                    RadioButton radioButtonSelectedItemsOnly)
        {
            bool isGotten = false;

            if (this.RememberSettings)
            {
                // A stored Select of 0 means "select all"; any other value selects the "selected
                // items only" button.
                if (this.Select == 0)
                {
                    radioButtonSelectAll.Checked = true;
                    radioButtonSelectedItemsOnly.Checked = false;
                }
                else
                {
                    radioButtonSelectAll.Checked = false;
                    radioButtonSelectedItemsOnly.Checked = true;
                }
            }
            else
            {
                // With settings not remembered, the default is to select all.
                radioButtonSelectAll.Checked = true;
                radioButtonSelectedItemsOnly.Checked = false;
            }

            isGotten = true;

            return isGotten;
        }
        #endregion SetSelectGroup...

        #region SetMatchingGroup...
        /// <summary>
        /// SetMatchingGroup()
        /// 
        /// Method to set the matching group
        /// </summary>
        /// 
        public bool SetMatchingGroup(NumericUpDown numericUpDownPercentageMatch,
                                    CheckBox checkBoxLimitMatches,
                                    NumericUpDown numericUpDownMaxMatches,
                                    Label labelMaxMatches)
        {
            bool isGotten = false;

            isGotten = this.SetPercentageMatch(numericUpDownPercentageMatch);

            isGotten = this.SetLimitMatches(checkBoxLimitMatches);

            isGotten = this.SetMaxMatches(numericUpDownMaxMatches, 
                                            labelMaxMatches);

            return isGotten;
        }

        /// <summary>
        /// SetPercentageMatch()
        /// 
        /// Method to set the numeric up down
        /// </summary>
        /// 
        public bool SetPercentageMatch(NumericUpDown numericUpDownPercentageMatch)
        {
            bool isGotten = false;

            // The getter turns stored fractions below 1 into percentages, for example 0.85 into
            // 85. The control's Minimum and Maximum must admit the result, because
            // NumericUpDown.Value throws when given a value outside that range.
            numericUpDownPercentageMatch.Value = this.MatchingPercentage;

            isGotten = true;

            return isGotten;
        }

        /// <summary>
        /// SetLimitMatches()
        /// 
        /// Method to set limit matches
        /// </summary>
        /// 
        public bool SetLimitMatches(CheckBox checkBoxLimitMatches)
        {
            bool isGotten = false;

            // The checked state comes from storage only when settings are remembered, but the
            // enabled state depends only on where the form was opened from.
            if (this.RememberSettings)
            {
                checkBoxLimitMatches.Checked = this.LimitMatches;
            }
            else
            {
                checkBoxLimitMatches.Checked = false;
            }

            if (fromShowMatchesChart)
            {
                checkBoxLimitMatches.Enabled = true;
            }
            else
            {
                checkBoxLimitMatches.Enabled = false;
            }

            isGotten = true;

            return isGotten;
        }

        /// <summary>
        /// SetMaxMatches()
        /// 
        /// Method to set max matches
        /// </summary>
        /// 
        public bool SetMaxMatches(NumericUpDown numericUpDownMaxMatches,
                                    Label labelMaxMatches)
        {
            bool isGotten = false;

            // Applied even when settings are not remembered; before Load, MaxMatches reads 0, so
            // the control's Minimum must allow 0 or the assignment throws.
            numericUpDownMaxMatches.Value = this.MaxMatches;

            // The label and the numeric box are enabled together so the caption never looks active
            // while its input is locked.
            if (fromShowMatchesChart)
            {
                labelMaxMatches.Enabled = true;
                numericUpDownMaxMatches.Enabled = true;
            }
            else
            {
                labelMaxMatches.Enabled = false;
                numericUpDownMaxMatches.Enabled = false;
            }

            isGotten = true;

            return isGotten;
        }
        #endregion SetMatchingGroup...

        #region SetInventoryGroup...
        /// <summary>
        /// SetInventoryGroup()
        /// 
        /// Method to set the inventory group
        /// </summary>
        /// 
        public bool SetInventoryGroup(CheckBox checkBoxInventoryOnly, 
                                      CheckBox checkBoxSOURCEforMATCH,
                                      CheckedListBox checkedListBoxInventories)
        {
            bool isGotten = false;

            // ShowOnlyInventory is set before the other two because both of them use it to decide
            // whether their controls are enabled.
            isGotten = this.SetInventory_ShowOnlyInventory(checkBoxInventoryOnly);

            isGotten = this.SetInventory_SourceForMatch(checkBoxSOURCEforMATCH);

            isGotten = this.SetInventoryLists(checkedListBoxInventories);

            return isGotten;
        }

        /// <summary>
        /// SetInventory_ShowOnlyInventory()
        /// 
        /// Method to set show only inventory checkbox
        /// </summary>
        /// 
        public bool SetInventory_ShowOnlyInventory(CheckBox checkBoxInventoryOnly)
        {
            bool isGotten = false;

            if (this.RememberSettings)
            {
                checkBoxInventoryOnly.Checked = this.ShowOnlyInventory;
            }
            else
            {
                // Resets the stored flag too, so the stored and displayed states agree once Save
                // runs.
                checkBoxInventoryOnly.Checked = false;
                this.ShowOnlyInventory = false;
            }

            isGotten = true;

            return isGotten;
        }

        /// <summary>
        /// SetInventory_SourceForMatch()
        /// 
        /// Method to set source for match checkbox
        /// </summary>
        /// 
        public bool SetInventory_SourceForMatch(CheckBox checkBoxSOURCEforMATCH)
        {
            bool isGotten = false;

            if (this.RememberSettings)
            {
                checkBoxSOURCEforMATCH.Checked = this.SourceForMatch;
                // The source-for-match box only becomes usable when the show-only-inventory
                // setting is stored as on.
                checkBoxSOURCEforMATCH.Enabled = this.ShowOnlyInventory;
            }
            else
            {
                checkBoxSOURCEforMATCH.Checked = false;
                // Without remembered settings the box is cleared, locked and its stored value
                // reset to false.
                checkBoxSOURCEforMATCH.Enabled = false;
                this.SourceForMatch = false;
            }

            isGotten = true;

            return isGotten;
        }

        /// <summary>
        /// SetInventoryLists()
        /// 
        /// Method to set gui's inventory lists
        /// </summary>
        /// 
        public bool SetInventoryLists(CheckedListBox checkedListBoxInventories)
        {
            bool isGotten = false;
            // A local comma delimiter that matches the class-level field; Split uses it as a
            // one-character array.
            string delimiter = ",";
            var delimetersIDList = delimiter.ToCharArray();
            QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Inventories inventoriesDao =
                             new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Inventories();

            if (this.RememberSettings)
            {
                // The list is usable only when show-only-inventory is stored as on, but stored
                // entries are checked either way.
                checkedListBoxInventories.Enabled = this.ShowOnlyInventory;

                //add selected items to list
                String[] filterList = this.InventoryChartIDs.Split(delimetersIDList);

                // Splitting ",3,,0," on commas gives "", "3", "", "", "0", "". The empty pieces
                // are skipped, 3 checks the item captioned with inventory 3's formatted name, and
                // 0 checks the "all" entry.
                for (int i = 0; i < filterList.Length; i++)
                {
                    if (filterList[i] != "")
                    {
                        // IsNumber guards Convert.ToInt32 so a malformed stored entry is skipped
                        // instead of throwing.
                        if (IsNumber(filterList[i]))
                        {
                            // InventoryChartName resolves this property, so it has to be assigned
                            // before the name is compared below.
                            this.InventoryChartID = Convert.ToInt32(filterList[i]);

                            if (this.InventoryChartID == 0)
                            {
                                // A stored 0 means "all inventory charts" and checks that entry,
                                // found by its caption wherever sorting placed it.
                                checkedListBoxInventories.SetItemChecked(this.GetCheckedListBoxIndex(checkedListBoxInventories, this.allSelection_Inventory), true);
                            }
                            else
                            {
                                // Checks only the first item whose caption equals the formatted
                                // chart name. A chart that no longer exists yields an empty name
                                // and checks nothing.
                                for (int j = 0; j < checkedListBoxInventories.Items.Count; j++)
                                {
                                    if (checkedListBoxInventories.Items[j].ToString() == this.InventoryChartName)
                                    {
                                        checkedListBoxInventories.SetItemChecked(j, true);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Without remembered settings no stored entry is checked and the list stays
                // locked.
                checkedListBoxInventories.Enabled = false;
            }

            isGotten = true;

            return isGotten;
        }
        #endregion SetInventoryGroup...

        #region SetFavoritesGroup...
        /// <summary>
        /// SetFavoritesGroup()
        /// 
        /// Method to set the favorites group
        /// </summary>
        /// 
        public bool SetFavoritesGroup(CheckBox checkBoxUseMyFavoritesFirst,
                                        CheckedListBox checkedListBoxFavorites)
        {
            bool isGotten = false;

            // UseMyFavoritesFirst is applied before the list because the list's enabled state
            // mirrors it.
            isGotten = this.SetFavorite_UseMyFavoritesFirst(checkBoxUseMyFavoritesFirst);

            isGotten = this.SetFavoriteLists(checkedListBoxFavorites);

            return isGotten;
        }

        public bool SetFavorite_UseMyFavoritesFirst(CheckBox checkBoxUseMyFavoritesFirst)
        {
            bool isGotten = false;

            if (this.RememberSettings)
            {
                checkBoxUseMyFavoritesFirst.Checked = this.UseMyFavoritesFirst;
            }
            else
            {
                // Resets the stored flag along with the control.
                checkBoxUseMyFavoritesFirst.Checked = false;
                this.UseMyFavoritesFirst = false;
            }

            isGotten = true;

            return isGotten;
        }

        /// <summary>
        /// SetFavoriteLists()
        /// 
        /// Method to set gui's favorite lists
        /// </summary>
        /// 
        public bool SetFavoriteLists(CheckedListBox checkedListBoxFavorites)
        {
            bool isGotten = false;
            string delimiter = ",";
            var delimetersIDList = delimiter.ToCharArray();
            QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Favorites favoritesDao =
                             new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Favorites();

            if (this.RememberSettings)
            {
                // The favourites list is usable only when use-my-favourites-first is stored as on.
                checkedListBoxFavorites.Enabled = this.UseMyFavoritesFirst;

                //add selected items to list
                String[] filterList = this.FavoriteChartIDs.Split(delimetersIDList);

                // Parses the stored favourite IDs exactly as SetInventoryLists parses inventory
                // IDs: empty pieces and non-numeric pieces are skipped, 0 checks the "all" entry,
                // and any other ID checks the first item with the matching formatted caption.
                for (int i = 0; i < filterList.Length; i++)
                {
                    if (filterList[i] != "")
                    {
                        if (IsNumber(filterList[i]))
                        {
                            // FavoriteChartName reads this scratch ID, so it is set before the
                            // name comparison.
                            this.FavoriteChartID = Convert.ToInt32(filterList[i]);

                            if (this.FavoriteChartID == 0)
                            {
                                checkedListBoxFavorites.SetItemChecked(this.GetCheckedListBoxIndex(checkedListBoxFavorites, this.allSelection_Favorites), true);
                            }
                            else
                            {
                                for (int j = 0; j < checkedListBoxFavorites.Items.Count; j++)
                                {
                                    if (checkedListBoxFavorites.Items[j].ToString() == this.FavoriteChartName)
                                    {
                                        checkedListBoxFavorites.SetItemChecked(j, true);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                // If no stored entry matched, the entry at index 0 is checked, which is the first
                // item in the list's sorted order. LoadFavoritesCharts always adds the "all"
                // entry, so the list is not empty once it has run.
                if (checkedListBoxFavorites.CheckedItems.Count == 0)
                {
                    checkedListBoxFavorites.SetItemChecked(0, true);
                }
            }
            else
            {
                checkedListBoxFavorites.Enabled = false;
            }

            isGotten = true;

            return isGotten;
        }
        #endregion SetFavoritesGroup...
        #endregion SetFormFieldValues*----------------------------------------

        #region LoadComboBoxes*-----------------------------------------------
        /// <summary>
        /// LoadComboBoxes()
        /// 
        /// Method to load comboxes
        /// </summary>
        /// 
        public bool LoadComboBoxes(ComboBox comboBoxBrand,
                                   ComboBox comboBoxBrandType,
                                   ComboBox comboBoxBrandWeight,
                                   ComboBox comboBoxBrandSpoolSize,
                                   ComboBox comboBoxColorFamily)
        {
            // Returns false only if the brand loader fails, which happens when the brand combo box
            // is null; the other loaders always return true, and the chain stops at the first
            // false.
            bool isLoaded = false;

            // Adding items and setting selections raises SelectedIndexChanged; this flag makes the
            // cascade handlers ignore those events until loading ends.
            this.isLoadingComboBoxes = true;

            // An empty ID list tells every loader to add all eligible items; ReloadComboBoxes
            // passes the narrowed lists instead.
            string allComboBoxBrandIDs = "";
            isLoaded = this.LoadBrands(comboBoxBrand, allComboBoxBrandIDs);

            if (isLoaded)
            {
                isLoaded = this.LoadBrandTypes(comboBoxBrandType, allComboBoxBrandIDs);
            }

            if (isLoaded)
            {
                isLoaded = this.LoadBrandWeights(comboBoxBrandWeight, allComboBoxBrandIDs);
            }

            if (isLoaded)
            {
                isLoaded = this.LoadBrandSpoolSizes(comboBoxBrandSpoolSize, allComboBoxBrandIDs);
            }

            if (isLoaded)
            {
                // Colour families load last and are not narrowed by any ID list.
                isLoaded = this.LoadColorFamilies(comboBoxColorFamily);
            }

            this.isLoadingComboBoxes = false;

            return isLoaded;
        }

        #region manage Brands combobox
        /// <summary>
        /// LoadBrands()
        /// 
        /// Method to load the brands combobox
        /// </summary>
        /// 
        private bool LoadBrands(ComboBox comboBoxBrand, String idList)
        {
            // Returns false only for a null combo box; otherwise it fills the box, selects the
            // stored brand or the "all" entry, and writes the resulting ID back through
            // ThreadBrandID.
            bool isLoaded = false;

            if (comboBoxBrand != null)
            {
                int currentSelectedIndex = 0;
                string currentSelectedItem = "";

                easyThreadsSystemUserDAO_Handler easythreadsDAOHandler = new easyThreadsSystemUserDAO_Handler();
                CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
                QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Brands brandsDao =
                    new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Brands();
                DataRow[] brandsRows;
                DataRow brandsRow;

                if (brandsDataTable != null)
                {
                    // Keeps only rows whose included column converts to true; the column is
                    // converted in the expression, so stored values such as text or numbers still
                    // compare as Boolean.
                    brandsRows = this.brandsDataTable.Select("Convert("
                                                    + brandsDao.FIELD_BRANDISINCLUDED + ", " + "'System.Boolean') = true");

                    // The "all" entry goes in first, before any brands, so it sits at index 0
                    // until sorting is switched on.
                    comboBoxBrand.Items.Add(this.allSelection_Brands);
                    foreach (DataRow dataRowBrands in brandsRows)
                    {
                        brandsRow = (DataRow)dataRowBrands;

                        // A brand is listed only if it is not deleted, its manufacturer is not
                        // deleted, and it is eligible for the current mode, checked in that order.
                        if (!easythreadsDAOHandler.ConvertStringToBoolean(brandsRow[brandsDao.FIELD_BRANDISDELETED].ToString()))
                        {
                            if (!this.isManufacturerDeleted(Convert.ToInt32(brandsRow[brandsDao.FIELD_BRANDMANUFACTURERID].ToString())))
                            {
                                if (this.isBrandEligible(Convert.ToInt32(brandsRow[brandsDao.FIELD_BRANDID].ToString())))
                                {
                                    // With an ID list such as ",4,9,", brand 9 is kept because
                                    // ",9," occurs in it; the commas on both sides stop brand 1
                                    // from matching inside ",11,".
                                    if (idList == "")
                                    {
                                        comboBoxBrand.Items.Add(commonFormatFunctions.FormatStringForDisplay(brandsRow[brandsDao.FIELD_BRANDDISPLAYNAME].ToString()));
                                    }
                                    else
                                    {
                                        if (idList.IndexOf(this.delimiter + brandsRow[brandsDao.FIELD_BRANDID].ToString() + this.delimiter) != -1)
                                        {
                                            comboBoxBrand.Items.Add(commonFormatFunctions.FormatStringForDisplay(brandsRow[brandsDao.FIELD_BRANDDISPLAYNAME].ToString()));
                                        }
                                    }

                                    // Remembers the stored brand's position and its raw,
                                    // unformatted name while the list is still unsorted.
                                    if (Convert.ToInt32(brandsRow[brandsDao.FIELD_BRANDID].ToString()) == this.ThreadBrandID)
                                    {
                                        currentSelectedIndex = comboBoxBrand.Items.Count - 1;
                                        currentSelectedItem = brandsRow[brandsDao.FIELD_BRANDDISPLAYNAME].ToString();
                                    }
                                }
                            }
                        }
                    }
                }
                if (currentSelectedIndex < comboBoxBrand.Items.Count)
                {
                    comboBoxBrand.SelectedIndex = currentSelectedIndex;
                }

                // Turning on Sorted re-sorts the items, so the index chosen above may no longer
                // point at the same caption; the selection is therefore applied again by name.
                comboBoxBrand.Sorted = true;

                comboBoxBrand.SelectedItem = currentSelectedItem;
                // The chosen caption is turned back into an ID: the "all" entry gives 0, and
                // anything else is looked up by name in brandsDataTable. Because the ThreadBrandID
                // setter writes through, loading can change the stored setting.
                if (comboBoxBrand.SelectedItem != null)
                {
                    if (comboBoxBrand.SelectedItem.ToString() == this.allSelection_Brands)
                    {
                        this.ThreadBrandID = 0;
                    }
                    else
                    {
                        int brandID = this.GetBrandID(comboBoxBrand.SelectedItem.ToString());
                        this.ThreadBrandID = brandID;
                    }
                }

                commonFormatFunctions = null;
                easythreadsDAOHandler = null;
                brandsDao = null;

                // Reached for any non-null combo box, even when brandsDataTable is null and only
                // nothing or the "all" entry was added.
                isLoaded = true;
            }

            return isLoaded;
        }

        /// <summary>
        /// ReloadComboBoxes()
        /// 
        /// Method to reload the brand comboboxes
        /// </summary>
        /// 
        public bool ReloadComboBoxes(ComboBox comboBoxBrand,
                                     ComboBox comboBoxBrandType,
                                     ComboBox comboBoxBrandWeight,
                                     ComboBox comboBoxBrandSpoolSize,
                                     ComboBox comboBoxColorFamily)
        {
            bool isReloaded = false;

            // Nested calls triggered by SelectedIndexChanged during the reload fall through and
            // return false.
            if (!this.isReloadingComboBoxes)
            {
                this.isReloadingComboBoxes = true;

                // The four brand-related boxes are disabled while their items are cleared and
                // refilled, then re-enabled once every reload has finished.
                this.enableComboBoxes(comboBoxBrand,
                                        comboBoxBrandType,
                                        comboBoxBrandWeight,
                                        comboBoxBrandSpoolSize,
                                        false);

                // Each reload uses the ID lists most recently built by FillBrandLists and skips a
                // box whose comboBox*Selected flag is set. Only the spool-size reload's result is
                // returned.
                isReloaded = this.reloadBrands(comboBoxBrand, this.currentBrandIDList);

                isReloaded = this.reloadBrandTypes(comboBoxBrandType, this.currentBrandTypeIDList);

                isReloaded = this.reloadBrandWeights(comboBoxBrandWeight, this.currentBrandWeightIDList);

                isReloaded = this.reloadBrandSpoolSizes(comboBoxBrandSpoolSize, this.currentBrandSpoolSizeIDList);

                this.enableComboBoxes(comboBoxBrand,
                                        comboBoxBrandType,
                                        comboBoxBrandWeight,
                                        comboBoxBrandSpoolSize,
                                        true);

                // Cleared only after all four reloads, so events raised during any of them are
                // ignored.
                this.isReloadingComboBoxes = false;
            }

            return isReloaded;
        }

        /// <summary>
        /// reloadBrands()
        /// 
        /// Method to reload the brands combobox
        /// </summary>
        /// 
        private bool reloadBrands(ComboBox comboBoxBrand, string brandIDList)
        {
            bool isReloaded = false;

            //to avoid unnecessary reloading
            if (this.comboBoxBrandSelected)
            {
                // Reports success without touching the box, so its items and selection stay
                // exactly as the user left them.
                isReloaded = true;
            }
            else
            {
                // The caption is captured before Items.Clear, because clearing drops the current
                // selection.
                string currentSelectedItem = "";
                if (comboBoxBrand.SelectedItem != null)
                {
                    currentSelectedItem = comboBoxBrand.SelectedItem.ToString();
                }

                comboBoxBrand.Items.Clear();
                isReloaded = this.LoadBrands(comboBoxBrand, brandIDList);

                // Re-selects the caption the user had, or the "all" entry when nothing was
                // selected; this overrides whatever LoadBrands picked from the stored ID.
                setSelectedItem(currentSelectedItem, comboBoxBrand, this.allSelection_Brands);
            }

            return isReloaded;
        }
        #endregion manage Brands combobox

        #region manage BrandTypes combobox
        /// <summary>
        /// LoadBrandTypes()
        /// 
        /// Method to load combobox
        /// </summary>
        /// 
        private bool LoadBrandTypes(ComboBox comboBoxBrandType, String idList)
        {
            bool isLoaded = false;

            // The shared loader fills the list for the "THREADTYPE" category and returns the raw
            // name of the item matching the stored type ID, or an empty string when that item is
            // not in the list.
            string currentSelectedItem = this.LoadCategoryItemComboBox(comboBoxBrandType,
                                                                        "THREADTYPE",
                                                                        this.allSelection_BrandTypes,
                                                                        idList);

            // An empty name selects the "all" entry instead.
            setSelectedItem(currentSelectedItem, comboBoxBrandType, this.allSelection_BrandTypes);

            // Maps the selection back to an ID and writes it through ThreadBrandTypeID: the "all"
            // caption gives 0, and any other caption is resolved by name in
            // categoryItemsDataTable.
            if (comboBoxBrandType.SelectedItem.ToString() == this.allSelection_BrandTypes)
            {
                this.ThreadBrandTypeID = 0;
            }
            else
            {
                int categoryItemID = this.GetCategoryItemID(comboBoxBrandType.SelectedItem.ToString());
                this.ThreadBrandTypeID = categoryItemID;
            }

            isLoaded = true;

            return isLoaded;
        }

        /// <summary>
        /// reloadBrandTypes()
        /// 
        /// Method to reload the brand types combobox
        /// </summary>
        /// 
        private bool reloadBrandTypes(ComboBox comboBoxBrandType, string brandTypeIDList)
        {
            bool isReloaded = false;

            //to avoid unnecessary reloading
            if (this.comboBoxBrandTypeSelected)
            {
                isReloaded = true;
            }
            else
            {
                // The previous caption is captured before clearing so it can be re-selected after
                // the narrowed reload.
                string currentSelectedItem = "";
                if (comboBoxBrandType.SelectedItem != null)
                {
                    currentSelectedItem = comboBoxBrandType.SelectedItem.ToString();
                }

                comboBoxBrandType.Items.Clear();
                // The loader selects the stored weight or type first; setSelectedItem then puts
                // back what the user had.
                isReloaded = this.LoadBrandTypes(comboBoxBrandType, brandTypeIDList);

                setSelectedItem(currentSelectedItem, comboBoxBrandType, this.allSelection_BrandTypes);
            }

            return isReloaded;
        }
        #endregion manage BrandTypes combobox

        #region manage BrandWeights combobox
        /// <summary>
        /// LoadBrandWeights()
        /// 
        /// Method to load combobox
        /// </summary>
        /// 
        private bool LoadBrandWeights(ComboBox comboBoxBrandWeight, String idList)
        {
            bool isLoaded = false;

            // Loads the "THREADWEIGHT" category through the shared loader, which also returns the
            // raw name of the item matching the stored weight ID.
            string currentSelectedItem = this.LoadCategoryItemComboBox(comboBoxBrandWeight,
                                                                        "THREADWEIGHT",
                                                                        this.allSelection_BrandWeights,
                                                                        idList);

            setSelectedItem(currentSelectedItem, comboBoxBrandWeight, this.allSelection_BrandWeights);

            // The "all" entry maps to weight ID 0; any other caption is resolved by name and
            // written through ThreadBrandWeightID.
            if (comboBoxBrandWeight.SelectedItem.ToString() == this.allSelection_BrandWeights)
            {
                this.ThreadBrandWeightID = 0;
            }
            else
            {
                int categoryItemID = this.GetCategoryItemID(comboBoxBrandWeight.SelectedItem.ToString());
                this.ThreadBrandWeightID = categoryItemID;
            }
            
            isLoaded = true;

            return isLoaded;
        }

        /// <summary>
        /// reloadBrandWeights()
        /// 
        /// Method to reload the brand weights combobox
        /// </summary>
        /// 
        private bool reloadBrandWeights(ComboBox comboBoxBrandWeight, string brandWeightIDList)
        {
            bool isReloaded = false;

            //to avoid unnecessary reloading
            if (this.comboBoxBrandWeightSelected)
            {
                isReloaded = true;
            }
            else
            {
                string currentSelectedItem = "";
                if (comboBoxBrandWeight.SelectedItem != null)
                {
                    currentSelectedItem = comboBoxBrandWeight.SelectedItem.ToString();
                }

                comboBoxBrandWeight.Items.Clear();
                // Reload restores the previously selected weight caption, or the "all" entry if
                // none was selected.
                isReloaded = this.LoadBrandWeights(comboBoxBrandWeight, brandWeightIDList);

                setSelectedItem(currentSelectedItem, comboBoxBrandWeight, this.allSelection_BrandWeights);
            }

            return isReloaded;
        }
        #endregion manage BrandWeights combobox

        #region manage BrandSpool combobox
        /// <summary>
        /// LoadBrandSpoolSizes()
        /// 
        /// Method to load combobox
        /// </summary>
        /// 
        private bool LoadBrandSpoolSizes(ComboBox comboBoxBrandSpoolSize, String idList)
        {
            bool isLoaded = false;

            // Loads the "THREADSPOOL" category through the shared loader and gets back the raw
            // name of the stored spool size, if it is listed.
            string currentSelectedItem = this.LoadCategoryItemComboBox(comboBoxBrandSpoolSize,
                                                                        "THREADSPOOL",
                                                                        this.allSelection_BrandSpoolSizes,
                                                                        idList);

            setSelectedItem(currentSelectedItem, comboBoxBrandSpoolSize, this.allSelection_BrandSpoolSizes);

            // The "all" entry maps to spool ID 0; any other caption is resolved by name and passed
            // to ThreadBrandSpoolID.
            if (comboBoxBrandSpoolSize.SelectedItem.ToString() == this.allSelection_BrandSpoolSizes)
            {
                this.ThreadBrandSpoolID = 0;
            }
            else
            {
                int categoryItemID = this.GetCategoryItemID(comboBoxBrandSpoolSize.SelectedItem.ToString());
                this.ThreadBrandSpoolID = categoryItemID;
            }

            isLoaded = true;

            return isLoaded;
        }

        /// <summary>
        /// reloadBrandSpoolSizes()
        /// 
        /// Method to reload the brand spools combobox
        /// </summary>
        /// 
        private bool reloadBrandSpoolSizes(ComboBox comboBoxBrandSpoolSize, string brandSpoolSizeIDList)
        {
            bool isReloaded = false;

            //to avoid unnecessary reloading
            if (this.comboBoxBrandSpoolSelected)
            {
                isReloaded = true;
            }
            else
            {
                string currentSelectedItem = "";
                if (comboBoxBrandSpoolSize.SelectedItem != null)
                {
                    currentSelectedItem = comboBoxBrandSpoolSize.SelectedItem.ToString();
                }

                comboBoxBrandSpoolSize.Items.Clear();
                // Reload restores the previously selected spool caption, or the "all" entry if
                // none was selected.
                isReloaded = this.LoadBrandSpoolSizes(comboBoxBrandSpoolSize, brandSpoolSizeIDList);

                setSelectedItem(currentSelectedItem, comboBoxBrandSpoolSize, this.allSelection_BrandSpoolSizes);
            }

            return isReloaded;
        }
        #endregion manage BrandSpool combobox

        #region manage ColorFamiliy combobox
        /// <summary>
        /// LoadColorFamilies()
        /// 
        /// Method to load combobox
        /// </summary>
        /// 
        private bool LoadColorFamilies(ComboBox comboBoxColorFamily)
        {
            bool isLoaded = false;

            // The empty ID list means every colour family in the "COLORFAMILY" category is listed,
            // independent of the brand filters.
            string currentSelectedItem = this.LoadCategoryItemComboBox(comboBoxColorFamily,
                                                                        "COLORFAMILY",
                                                                        this.allSelection_ColorFamilies,
                                                                        "");

            setSelectedItem(currentSelectedItem, comboBoxColorFamily, this.allSelection_ColorFamilies);

            // The "all" entry maps to family ID 0; any other caption is resolved by name and
            // written through ThreadColorFamilyID.
            if (comboBoxColorFamily.SelectedItem.ToString() == this.allSelection_ColorFamilies)
            {
                this.ThreadColorFamilyID = 0;
            }
            else
            {
                int categoryItemID = this.GetCategoryItemID(comboBoxColorFamily.SelectedItem.ToString());
                this.ThreadColorFamilyID = categoryItemID;
            }

            isLoaded = true;

            return isLoaded;
        }
        #endregion manage ColorFamiliy combobox

        /// <summary>
        /// Shared filler for the category-based combo boxes. It adds the given "all" caption,
        /// queries the items of the named category, adds their formatted names (restricted by
        /// idList when it is not empty), and returns the raw name of the item whose ID matches the
        /// stored setting for that box.
        /// </summary>
        private string LoadCategoryItemComboBox(ComboBox comboBox, string categoryName, string allSelectionName, String idList)
        {
            string currentSelectedItem = "";
            easyThreadsSystemUserDAO_Handler easythreadsDAOHandler = new easyThreadsSystemUserDAO_Handler();
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
            QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Categories categoriesDao = 
                new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Categories();
            QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.CategoryItems categoryItemsDao =
                new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.CategoryItems();

            // Added before the category lookup, so even a box whose category is missing holds its
            // "all" entry.
            comboBox.Items.Add(allSelectionName);

            DataRow categoryDataRow = categoriesDao.Find(this.categoriesDataTable, categoryName);
            if (categoryDataRow != null)
            {
                int categoryID = Convert.ToInt32(categoryDataRow[categoriesDao.FIELD_CATEGORYID].ToString());
                // Each call issues a fresh per-category query instead of filtering the cached
                // categoryItemsDataTable.
                DataTable categoryItemsDataTable = categoryItemsDao.LoadByCategory(categoryID);

                foreach (DataRow categoryItemRow in categoryItemsDataTable.Rows)
                {
                    // The same comma-wrapped membership test as in LoadBrands: with idList
                    // ",2,5,", item 5 is added and item 15 is not.
                    if (idList == "")
                    {
                        comboBox.Items.Add(commonFormatFunctions.FormatStringForDisplay(categoryItemRow[categoryItemsDao.FIELD_CATEGORYITEMNAME].ToString()));
                    }
                    else
                    {
                        if (idList.IndexOf(this.delimiter + categoryItemRow[categoryItemsDao.FIELD_CATEGORYITEMID].ToString() + this.delimiter) != -1)
                        {
                            comboBox.Items.Add(commonFormatFunctions.FormatStringForDisplay(categoryItemRow[categoryItemsDao.FIELD_CATEGORYITEMNAME].ToString()));
                        }
                    }

                    // The "all" caption passed in decides which stored ID is compared, so the four
                    // "all" captions have to stay distinct from one another.
                    if (allSelectionName == this.allSelection_BrandTypes)
                    {
                        if (this.ThreadBrandTypeID == Convert.ToInt32(categoryItemRow[categoryItemsDao.FIELD_CATEGORYITEMID].ToString()))
                        {
                            currentSelectedItem = categoryItemRow[categoryItemsDao.FIELD_CATEGORYITEMNAME].ToString();
                        }
                    }
                    else
                    {
                        if (allSelectionName == this.allSelection_BrandWeights)
                        {
                            if (this.ThreadBrandWeightID == Convert.ToInt32(categoryItemRow[categoryItemsDao.FIELD_CATEGORYITEMID].ToString()))
                            {
                                currentSelectedItem = categoryItemRow[categoryItemsDao.FIELD_CATEGORYITEMNAME].ToString();
                            }
                        }
                        else
                        {
                            if (allSelectionName == this.allSelection_BrandSpoolSizes)
                            {
                                if (this.ThreadBrandSpoolID == Convert.ToInt32(categoryItemRow[categoryItemsDao.FIELD_CATEGORYITEMID].ToString()))
                                {
                                    currentSelectedItem = categoryItemRow[categoryItemsDao.FIELD_CATEGORYITEMNAME].ToString();
                                }
                            }
                            else
                            {
                                if (allSelectionName == this.allSelection_ColorFamilies)
                                {
                                    if (this.ThreadColorFamilyID == Convert.ToInt32(categoryItemRow[categoryItemsDao.FIELD_CATEGORYITEMID].ToString()))
                                    {
                                        currentSelectedItem = categoryItemRow[categoryItemsDao.FIELD_CATEGORYITEMNAME].ToString();
                                    }
                                }
                            }
                        }
                    }   
                }

                // Sorting is switched on after all items are added, which reorders them including
                // the "all" entry.
                comboBox.Sorted = true;

                categoryItemsDataTable = null;
            }
            else
            {
                // A missing category hides the box rather than leaving an empty list on screen.
                comboBox.Visible = false;
            }

            commonFormatFunctions = null;
            easythreadsDAOHandler = null;
            categoriesDao = null;
            categoryItemsDao = null;

            // A stored item excluded by idList is not in the box, so the name is blanked and the
            // caller falls back to the "all" entry.
            if (!comboBox.Items.Contains(currentSelectedItem))
            {
                currentSelectedItem = "";
            }

            return currentSelectedItem;
        }

        /// <summary>
        /// enableComboBoxes()
        /// 
        /// Method to enable or disable comboboxes
        /// </summary>
        /// 
        private void enableComboBoxes(ComboBox comboBoxBrand,
                                               ComboBox comboBoxBrandType,
                                               ComboBox comboBoxBrandWeight,
                                               ComboBox comboBoxBrandSpoolSize,
                                               bool enabled)
        {
            comboBoxBrand.Enabled = enabled;
            comboBoxBrandType.Enabled = enabled;
            comboBoxBrandWeight.Enabled = enabled;
            comboBoxBrandSpoolSize.Enabled = enabled;
        }

        /// <summary>
        /// Assigns SelectedItem only when the wanted caption differs from the current selection; an
        /// empty caption stands for the box's "all" entry.
        /// </summary>
        private void setSelectedItem(string currentSelectedItem, ComboBox comboBox, string allSelection)
        {
            if (comboBox != null)
            {
                if (currentSelectedItem == "")
                {
                    if (comboBox.SelectedItem != null)
                    {
                        if (comboBox.SelectedItem.ToString() != allSelection)
                        {
                            comboBox.SelectedItem = allSelection;
                        }
                    }
                    else
                    {
                        comboBox.SelectedItem = allSelection;
                    }
                }
                else
                {
                    if (comboBox.SelectedItem != null)
                    {
                        if (comboBox.SelectedItem.ToString() != currentSelectedItem)
                        {
                            comboBox.SelectedItem = currentSelectedItem;
                        }
                    }
                    else
                    {
                        comboBox.SelectedItem = currentSelectedItem;
                    }
                }
            }
        }

        private void setSelectedItem(int currentSelectedIndex, ComboBox comboBox, string allSelection)
        {
            if (comboBox != null)
            {
                if (currentSelectedIndex == 0)
                {
                    if (comboBox.SelectedItem != null)
                    {
                        if (comboBox.SelectedIndex != currentSelectedIndex)
                        {
                            comboBox.SelectedIndex = currentSelectedIndex;
                        }
                    }
                    else
                    {
                        comboBox.SelectedIndex = currentSelectedIndex;
                    }
                }
                else
                {
                    if (comboBox.SelectedItem != null)
                    {
                        if (comboBox.SelectedIndex != currentSelectedIndex)
                        {
                            comboBox.SelectedIndex = currentSelectedIndex;
                        }
                    }
                    else
                    {
                        comboBox.SelectedIndex = currentSelectedIndex;
                    }
                }
            }
        }
        #endregion LoadComboBoxes*---------------------------------------------

        #region LoadCheckedListBoxes*-----------------------------------------
        /// <summary>
        /// LoadCheckedListBoxes()
        /// 
        /// Method to load checkedlistboxes
        /// </summary>
        /// 
        public bool LoadCheckedListBoxes(CheckedListBox checkedListBoxInventories,
                                   CheckedListBox checkedListBoxFavorites)
        {
            bool isLoaded = false;

            // While this flag is set, list population is in progress; it is cleared after both
            // lists are filled.
            this.isLoadingCheckedListBoxes = true;

            isLoaded = this.LoadInventoryCharts(checkedListBoxInventories);

            // Both loaders always return true, and only the favourites result is kept.
            isLoaded = this.LoadFavoritesCharts(checkedListBoxFavorites);

            this.isLoadingCheckedListBoxes = false;

            return isLoaded;
        }

        #region manage Inventory checkedlistbox
        /// <summary>
        /// LoadInventoryCharts()
        /// 
        /// Method to load inventory charts
        /// </summary>
        /// 
        private bool LoadInventoryCharts(CheckedListBox checkedListBoxInventories)
        {
            bool isLoaded = false;
            QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Inventories inventoriesDao = 
                new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Inventories();
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

            // The "all" entry is added before the charts. SetInventoryLists finds that entry by its
            // caption when a stored ID is 0.
            checkedListBoxInventories.Items.Add(this.allSelection_Inventory);

            if (this.inventoriesDataTable != null)
            {
                // Each inventory name is added in its display-formatted form, the same form
                // InventoryChartName produces, so SetInventoryLists can match captions.
                foreach (DataRow inventoryDataRow in this.inventoriesDataTable.Rows)
                {
                    string displayChartName = commonFormatFunctions.FormatStringForDisplay(inventoryDataRow[inventoriesDao.FIELD_INVENTORYNAME].ToString());
                    checkedListBoxInventories.Items.Add(displayChartName);
                }
            }

            // Sorted reorders the items, including the "all" entry, so positions can only be found
            // by caption afterwards.
            checkedListBoxInventories.Sorted = true;

            // Lets a single click toggle an entry's check mark instead of first selecting the row.
            checkedListBoxInventories.CheckOnClick = true;

            // The list starts locked; SetInventoryLists enables it when settings are remembered
            // and show-only-inventory is on.
            checkedListBoxInventories.Enabled = false;

            commonFormatFunctions = null;
            inventoriesDao = null;

            isLoaded = true;

            return isLoaded;
        }
        #endregion manage Inventory checkedlistbox

        #region manage Favorites checkedlistbox
        /// <summary>
        /// LoadFavoritesCharts()
        /// 
        /// Method to load favorites charts
        /// </summary>
        /// 
        private bool LoadFavoritesCharts(CheckedListBox checkedListBoxFavorites)
        {
            bool isLoaded = false;
            QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Favorites favoritesDao = 
                new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Favorites();
            CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

            // The "all" entry is added before the favourite charts, and SetFavoriteLists finds it
            // by its caption when a stored ID is 0.
            checkedListBoxFavorites.Items.Add(this.allSelection_Favorites);

            if (this.favoritesDataTable != null)
            {
                // Favourite names are added display-formatted, matching the form FavoriteChartName
                // returns.
                foreach (DataRow favoriteDataRow in this.favoritesDataTable.Rows)
                {
                    string displayChartName = commonFormatFunctions.FormatStringForDisplay(favoriteDataRow[favoritesDao.FIELD_FAVORITENAME].ToString());
                    checkedListBoxFavorites.Items.Add(displayChartName);
                }
            }

            // As with inventories, sorting moves the "all" entry, and SetFavoriteLists finds
            // entries by caption or falls back to index 0.
            checkedListBoxFavorites.Sorted = true;

            checkedListBoxFavorites.CheckOnClick = true;

            // Starts locked; SetFavoriteLists enables it when settings are remembered and
            // use-my-favourites-first is on.
            checkedListBoxFavorites.Enabled = false;

            commonFormatFunctions = null;
            favoritesDao = null;

            isLoaded = true;

            return isLoaded;
        }
        #endregion manage Favorites checkedlistbox
        #endregion LoadCheckedListBoxes*--------------------------------------

        #region Load supplementary tables*-----------------------------------
        /// <summary>
        /// isBrandEligible()
        /// 
        /// Method to check if the brand is eligible
        /// </summary>
        /// 
        private bool isBrandEligible(int brandID)
        {
            bool isEligible = false;

            // In the special edition, a brand is eligible only when its ID appears in the
            // licence's special-edition ID list. Every other mode accepts all brands.
            if (this.currentChartsDatagridView.currentModule.currentMode == easyModule.Mode.SpecialEdition)
            {
                // A fresh license query is made for every brand checked in this mode, and its
                // first row is read, so at least one row has to exist for the current module.
                Licenses licensesDao = new Licenses();
                DataTable licensesDataTable = licensesDao.Load(this.currentChartsDatagridView.currentModule.currentModuleID);
                // Wrapping the stored list in commas lets a single substring test work at either
                // end: "5,8" becomes ",5,8,", which contains ",8," for brand 8 but not for brand
                // 18.
                string specialEditionIDList = "," + licensesDataTable.Rows[0][licensesDao.FIELD_LICENSESPECIALEDITIONIDLIST].ToString() + ",";
                licensesDataTable = null;
                licensesDao = null;

                if (specialEditionIDList.IndexOf("," + brandID + ",") != -1)
                {
                    isEligible = true;
                }
            }
            else
            {
                // Outside this mode every brand is eligible.
                isEligible = true;
            }

            return isEligible;
        }

        /// <summary>
        /// setManufacturersTable()
        /// 
        /// Method to load a datatable containing manufacturers
        /// </summary>
        /// 
        private bool setManufacturersTable()
        {
            bool isSet = false;
            QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Manufacturers manufacturersDao = 
                new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Manufacturers();
            // The table is cached so isManufacturerDeleted can run once per brand row without
            // repeated queries.
            this.manufacturersDataTable = manufacturersDao.Load();
            manufacturersDao = null;
            isSet = true;

            return isSet;
        }

        private bool isManufacturerDeleted(int manufacturerID)
        {
            bool isDeleted = false;
            easyThreadsConfigDAO_Handler easythreadsConfigDAOHandler = new easyThreadsConfigDAO_Handler();
            QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Manufacturers manufacturersDao =
                new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Manufacturers();

            // A manufacturer not found in the cached table counts as not deleted, so its brands
            // stay listed.
            DataRow manufacturerRow = manufacturersDao.Find(this.manufacturersDataTable, manufacturerID);
            if (manufacturerRow != null)
            {
                // The deleted flag is stored as text and converted through the config handler's
                // string-to-Boolean helper.
                isDeleted = easythreadsConfigDAOHandler.ConvertStringToBoolean(manufacturerRow[manufacturersDao.FIELD_MANUFACTURERISDELETED].ToString());
            }

            manufacturersDao = null;
            easythreadsConfigDAOHandler = null;

            return isDeleted;
        }

        /// <summary>
        /// setBrandsTable()
        /// 
        /// Method to load a datatable containing brands
        /// </summary>
        /// 
        private bool setBrandsTable()
        {
            bool isSet = false;
            QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Brands brandsDao = 
                new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Brands();
            // Cached once per Load; later reloads filter this table in memory instead of querying
            // again.
            this.brandsDataTable = brandsDao.Load(true);
            brandsDao = null;
            isSet = true;

            return isSet;
        }

        /// <summary>
        /// setCategoriesTable()
        /// 
        /// Method to load a datatable containing categories
        /// </summary>
        /// 
        private bool setCategoriesTable()
        {
            bool isSet = false;
            QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Categories categoriesDao = 
                new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Categories();
            // Cached for LoadCategoryItemComboBox, which finds each category by name here.
            this.categoriesDataTable = categoriesDao.Load();
            categoriesDao = null;
            isSet = true;

            return isSet;
        }

        /// <summary>
        /// setCategoryItemsTable()
        /// 
        /// Method to load a datatable containing category items
        /// </summary>
        /// 
        private bool setCategoryItemsTable()
        {
            bool isSet = false;
            QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.CategoryItems categoryItemsDao =
                new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.CategoryItems();
            // Cached across all categories; name lookups here do not restrict to one category.
            this.categoryItemsDataTable = categoryItemsDao.Load();
            categoryItemsDao = null;
            isSet = true;

            return isSet;
        }

        /// <summary>
        /// setInventoriesTable()
        /// 
        /// Method to load a datatable containing inventories
        /// </summary>
        /// 
        private bool setInventoriesTable()
        {
            bool isSet = false;
            QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Inventories inventoriesDao = 
                new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Inventories();
            // Cached for the inventory list and for name and ID lookups.
            this.inventoriesDataTable = inventoriesDao.Load();
            inventoriesDao = null;
            isSet = true;

            return isSet;
        }

        /// <summary>
        /// setFavoritesTable()
        /// 
        /// Method to load a datatable containing favorites
        /// </summary>
        /// 
        private bool setFavoritesTable()
        {
            bool isSet = false;
            QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Favorites favoritesDao = 
                new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Favorites();
            // Cached for the favourites list and for name and ID lookups.
            this.favoritesDataTable = favoritesDao.Load();
            favoritesDao = null;
            isSet = true;

            return isSet;
        }

        #endregion Load supplementary tables*--------------------------------

        /// <summary>
        /// SetSelectedID()
        /// 
        /// Method to set a selected ID
        /// </summary>
        /// 
        public int SetSelectedID(ComboBox comboBox,
                                    string previousSelectedItem,
                                    string allSelection,
                                    int currentSelectedID)
        {
            // Returns currentSelectedID unchanged while reloading or loading, when the box is null
            // or has no selection, or when the caption equals previousSelectedItem. Otherwise it
            // returns 0 for the "all" caption and the category item ID found by name for any other
            // caption.
            int ID = currentSelectedID;

            if (!this.isReloadingComboBoxes)
            {
                if (comboBox != null)
                {
                    if (comboBox.SelectedItem != null)
                    {
                        if (comboBox.SelectedItem.ToString() != previousSelectedItem)
                        {
                            if (!this.isLoadingComboBoxes)
                            {
                                ID = 0;
                                if (comboBox.SelectedItem.ToString() != allSelection)
                                {
                                    ID = this.GetCategoryItemID(comboBox.SelectedItem.ToString());
                                }
                            }
                        }
                    }
                }
            }

            return ID;
        }

        /// <summary>
        /// ComboBox_SelectedIndexChanged()
        /// 
        /// Method to fire when a combobox index changes
        /// </summary>
        public string ComboBox_SelectedIndexChanged(ComboBox currentComboBox,
                                    ComboBox comboBoxBrand,
                                    ComboBox comboBoxBrandType,
                                    ComboBox comboBoxBrandWeight,
                                    ComboBox comboBoxBrandSpoolSize,
                                    ComboBox comboBoxColorFamily,
                                    string previousSelectedItem,
                                    string allSelection)
        {
            // Returns the new caption only when a cascade actually ran; in every skipped case it
            // returns an empty string.
            string currentSelectedItem = "";

            if (!this.isReloadingComboBoxes)
            {
                if (currentComboBox.SelectedItem != null)
                {
                    if (currentComboBox.SelectedItem.ToString() != previousSelectedItem)
                    {
                        if (!this.isLoadingComboBoxes)
                        {
                            // The ID lists are rebuilt from the currentSelected IDs before the
                            // reload, because ReloadComboBoxes only reads the lists and does not
                            // compute them.
                            this.FillBrandLists();
                            this.ReloadComboBoxes(comboBoxBrand,
                                        comboBoxBrandType,
                                        comboBoxBrandWeight,
                                        comboBoxBrandSpoolSize,
                                        comboBoxColorFamily);

                            // Read after the reload so the returned caption reflects the box's
                            // selection once reloading has finished.
                            currentSelectedItem = currentComboBox.SelectedItem.ToString();
                        }
                    }
                }
            }

            return currentSelectedItem;
        }

        /// <summary>
        /// GetCheckedListBoxIndex()
        /// 
        /// Method to get the index of an item in a checkedListBox.
        /// </summary>
        /// 
        public int GetCheckedListBoxIndex(CheckedListBox checkedListBox, string itemName)
        {
            // Linear scan comparing ToString captions. When no item matches, the loop runs to the
            // end and returns Items.Count.
            int currentSelectedIndex = 0;
            for (currentSelectedIndex = 0; currentSelectedIndex < checkedListBox.Items.Count; currentSelectedIndex++)
            {
                if (checkedListBox.Items[currentSelectedIndex].ToString() == itemName)
                {
                    break;
                }
            }

            return currentSelectedIndex;
        }

        /// <summary>
        /// GetBrandID()
        /// 
        /// Method to return a systemuser's brand ID
        /// </summary>
        public int GetBrandID(string name)
        {
            int brandID = 0;
            QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Brands brandsDao = 
                new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Brands();

            // Returns 0 when no brand has that name, which is also the ID the "all" entry stands
            // for.
            DataRow brandRow = brandsDao.Find(this.brandsDataTable, name);
            if (brandRow != null)
            {
                brandID = Convert.ToInt32(brandRow[brandsDao.FIELD_BRANDID].ToString());
            }

            brandsDao = null;

            return brandID;
        }

        /// <summary>
        /// GetBrandDataRow()
        /// 
        /// Method to return a systemuser's brand data row
        /// </summary>
        public DataRow GetBrandDataRow(int brandID)
        {
            DataRow brandRow = null;
            QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Brands brandsDao = new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Brands();
            DataRow[] brandsRows;

            if (brandsDataTable != null)
            {
                // Converts the ID column to Int32 inside the expression so the comparison is
                // numeric whatever the column's stored type; the first matching row is returned,
                // or null.
                brandsRows = brandsDataTable.Select("Convert("
                                                + brandsDao.FIELD_BRANDID + ", " + "'System.Int32') = " + brandID);
                if (brandsRows != null)
                {
                    if (brandsRows.Length > 0)
                    {
                        brandRow = (DataRow)brandsRows[0];
                    }
                }
            }

            brandsDao = null;

            return brandRow;
        }

        /// <summary>
        /// SetBrandVariables()
        /// 
        /// Method to set my brand's type, weight, and spoolsize variables
        /// </summary>
        public bool SetBrandVariables(DataRow brandDataRow)
        {
            bool isSet = false;
            QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Brands brandsDao = 
                new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Brands();

            // Copies the brand's type, weight and spool IDs into the filter fields used by the
            // fill*List methods; currentSelectedBrandID itself is not changed here. A null row
            // leaves the fields as they were and returns false.
            if (brandDataRow != null)
            {
                this.currentSelectedBrandTypeID = Convert.ToInt32(brandDataRow[brandsDao.FIELD_BRANDTYPEID].ToString());
                this.currentSelectedBrandWeightID = Convert.ToInt32(brandDataRow[brandsDao.FIELD_BRANDWEIGHTID].ToString());
                this.currentSelectedBrandSpoolSizeID = Convert.ToInt32(brandDataRow[brandsDao.FIELD_BRANDSPOOLID].ToString());
                isSet = true;
            }

            brandsDao = null;

            return isSet;
        }

        /// <summary>
        /// GetCategoryItemID()
        /// 
        /// Method to return a systemusers's category item ID
        /// </summary>
        public int GetCategoryItemID(string name)
        {
            int categoryItemID = 0;
            QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.CategoryItems categoryItemsDao = 
                new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.CategoryItems();

            // Resolves a name across all categories in the cached table; an unknown name,
            // including an "all" caption, gives 0.
            DataRow categoryItemsRow = categoryItemsDao.Find(this.categoryItemsDataTable, name);
            if (categoryItemsRow != null)
            {
                categoryItemID = Convert.ToInt32(categoryItemsRow[categoryItemsDao.FIELD_CATEGORYITEMID].ToString());
            }

            categoryItemsDao = null;

            return categoryItemID;
        }

        /// <summary>
        /// GetInventoryID()
        /// 
        /// Method to return an systemuser's inventory ID
        /// </summary>
        public int GetInventoryID(string name)
        {
            int inventoryID = 0;
            QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Inventories inventoriesDao = 
                new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Inventories();

            // An unknown name gives 0.
            DataRow inventoryRow = inventoriesDao.Find(this.inventoriesDataTable, name);
            if (inventoryRow != null)
            {
                inventoryID = Convert.ToInt32(inventoryRow[inventoriesDao.FIELD_INVENTORYID].ToString());
            }

            inventoriesDao = null;

            return inventoryID;
        }

        /// <summary>
        /// AddToInventoryChartIDs()
        /// 
        /// Method to add an inventory to the list
        /// </summary>
        public bool AddToInventoryChartIDs(string inventoryName)
        {
            bool isAdded = false;

            // An unknown name, including the "all inventory charts" caption, resolves to 0, which
            // is stored as ",0," and later checks the "all" entry.
            int inventoryID = this.GetInventoryID(inventoryName);

            isAdded = this.AddToInventoryChartIDs(inventoryID);

            return isAdded;
        }

        /// <summary>
        /// AddToInventoryChartIDs()
        /// 
        /// Method to add an inventory to the list
        /// </summary>
        public bool AddToInventoryChartIDs(int inventoryID)
        {
            bool isAdded = false;

            // Appends only if ",id," is absent: from "" adding 3 gives ",3,", then adding 7 gives
            // ",3,,7,". Re-adding 3 leaves the list unchanged, and the method returns true either
            // way.
            if (!this.InventoryChartIDs.Contains(this.delimiter + inventoryID + this.delimiter))
            {
                this.InventoryChartIDs = this.InventoryChartIDs + delimiter + inventoryID + delimiter;
            }

            isAdded = true;

            return isAdded;
        }

        /// <summary>
        /// RemoveFromInventoryChartIDs()
        /// 
        /// Method to remove an inventory from the list
        /// </summary>
        public bool RemoveFromInventoryChartIDs(string inventoryName)
        {
            bool isRemoved = false;

            int inventoryID = this.GetInventoryID(inventoryName);

            isRemoved = this.RemoveFromInventoryChartIDs(inventoryID);

            return isRemoved;
        }

        /// <summary>
        /// RemoveFromInventoryChartIDs()
        /// 
        /// Method to remove an inventory from the list
        /// </summary>
        public bool RemoveFromInventoryChartIDs(int inventoryID)
        {
            bool isRemoved = false;

            // Replace removes every occurrence of ",id,": removing 3 from ",3,,7," leaves ",7,".
            // Removing an absent ID changes nothing and still returns true.
            if (this.InventoryChartIDs.Contains(this.delimiter + inventoryID + this.delimiter))
            {
                this.InventoryChartIDs = this.InventoryChartIDs.Replace(this.delimiter + inventoryID + this.delimiter, "");
            }

            isRemoved = true;

            return isRemoved;
        }

        /// <summary>
        /// GetFavoriteID()
        /// 
        /// Method to return an systemuser's favorite ID
        /// </summary>
        public int GetFavoriteID(string name)
        {
            int favoriteID = 0;
            QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Favorites favoritesDao = 
                new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Favorites();

            DataRow favoriteRow = favoritesDao.Find(this.favoritesDataTable, name);
            if (favoriteRow != null)
            {
                favoriteID = Convert.ToInt32(favoriteRow[favoritesDao.FIELD_FAVORITEID].ToString());
            }

            favoritesDao = null;

            return favoriteID;
        }

        /// <summary>
        /// AddToFavoriteChartIDs()
        /// 
        /// Method to add a favorite to the list
        /// </summary>
        public bool AddToFavoriteChartIDs(int favoriteID)
        {
            bool isAdded = false;

            // Same append rule as the inventory list: an ID is added as ",id," only if it is not
            // already present.
            if (!this.FavoriteChartIDs.Contains(this.delimiter + favoriteID + this.delimiter))
            {
                this.FavoriteChartIDs = this.FavoriteChartIDs + delimiter + favoriteID + delimiter;
            }

            isAdded = true;

            return isAdded;
        }

        /// <summary>
        /// AddToFavoriteChartIDs()
        /// 
        /// Method to add a favorite to the list
        /// </summary>
        public bool AddToFavoriteChartIDs(string favoriteName)
        {
            bool isAdded = false;

            // An unknown name, including the "all favorites charts" caption, resolves to 0, and
            // that is what gets stored.
            int favoriteID = this.GetFavoriteID(favoriteName);

            isAdded = this.AddToFavoriteChartIDs(favoriteID);

            return isAdded;
        }

        /// <summary>
        /// RemoveFromFavoriteChartIDs()
        /// 
        /// Method to remove a favorite from the list
        /// </summary>
        public bool RemoveFromFavoriteChartIDs(string favoriteName)
        {
            bool isRemoved = false;

            int favoriteID = this.GetFavoriteID(favoriteName);

            isRemoved = this.RemoveFromFavoriteChartIDs(favoriteID);

            return isRemoved;
        }

        /// <summary>
        /// RemoveFromFavoriteChartIDs()
        /// 
        /// Method to remove a favorite from the list
        /// </summary>
        public bool RemoveFromFavoriteChartIDs(int favoriteID)
        {
            bool isRemoved = false;

            // Every occurrence of ",id," is removed, so ",4,,9," without 4 becomes ",9,".
            if (this.FavoriteChartIDs.Contains(this.delimiter + favoriteID + this.delimiter))
            {
                this.FavoriteChartIDs = this.FavoriteChartIDs.Replace(this.delimiter
                                                                        + favoriteID
                                                                        + this.delimiter, "");
            }

            isRemoved = true;

            return isRemoved;
        }

        #region FillBrandLists*-----------------------------------------------
        /// <summary>
        /// FillBrandLists()
        /// 
        /// Method to fill my current brand lists.
        /// </summary>
        /// 
        public void FillBrandLists()
        {
            // Each fill*List method reads only the currentSelected IDs and its own list, so after
            // the clear the four fills do not depend on one another's order.
            this.clearBrandLists();
            this.fillBrandList();
            this.fillBrandTypeList();
            this.fillBrandWeightList();
            this.fillBrandSpoolSizeList();
        }

        /// <summary>
        /// FillBrandLists()
        /// 
        /// Method to fill my current brand lists
        /// </summary>
        /// 
        public void FillBrandLists(int instigatingDropDown)
        {
            // instigatingDropDown 0 to 3 stands for brand, type, weight and spool. The matching
            // list is left empty after the clear, and an empty list makes its loader add every
            // eligible item, so the box that started the change keeps its full list.
            this.clearBrandLists();

            if (instigatingDropDown != 0)
            {
                this.fillBrandList();
            }

            if (instigatingDropDown != 1)
            {
                this.fillBrandTypeList();
            }

            if (instigatingDropDown != 2)
            {
                this.fillBrandWeightList();
            }

            if (instigatingDropDown != 3)
            {
                this.fillBrandSpoolSizeList();
            }
        }

        /// <summary>
        /// fillBrandList()
        /// 
        /// Method to fill my brands list.
        /// </summary>
        /// 
        private void fillBrandList()
        {
            QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Brands brandsDao = new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Brands();
            string tempAnd;
            string tempWhere;
            DataRow[] brandsRows;
            DataRow brandRow;

            if (this.brandsDataTable != null)
            {
                // Builds a Select filter from the non-zero type, weight and spool IDs joined by "
                // And ". With type 0, weight 4 and spool 2, the string starts with " And ", which
                // is stripped so only the weight and spool conditions remain.
                tempAnd = " And ";
                tempWhere = "";

                if (this.currentSelectedBrandTypeID != 0)
                {
                    tempWhere = "Convert(" + brandsDao.FIELD_BRANDTYPEID + ", " + "'System.Int32') = " + this.currentSelectedBrandTypeID;
                }
                if (this.currentSelectedBrandWeightID != 0)
                {
                    tempWhere = tempWhere + tempAnd + "Convert(" + brandsDao.FIELD_BRANDWEIGHTID + ", " + "'System.Int32') = " + this.currentSelectedBrandWeightID;
                }
                if (this.currentSelectedBrandSpoolSizeID != 0)
                {
                    tempWhere = tempWhere + tempAnd + "Convert(" + brandsDao.FIELD_BRANDSPOOLID + ", " + "'System.Int32') = " + this.currentSelectedBrandSpoolSizeID;
                }
                if (tempWhere.StartsWith(tempAnd))
                {
                    tempWhere = tempWhere.Substring(tempAnd.Length);
                }

                // An empty filter makes DataTable.Select return every row, so with no filter IDs
                // set every brand ID lands in the list.
                brandsRows = this.brandsDataTable.Select(tempWhere);
                foreach (DataRow dataRowBrands in brandsRows)
                {
                    brandRow = (DataRow)dataRowBrands;

                    // The comma-wrapped test keeps each brand ID once; the included, deleted and
                    // eligibility checks happen later in LoadBrands.
                    if (currentBrandIDList.IndexOf(this.delimiter + brandRow[brandsDao.FIELD_BRANDID] + this.delimiter) == -1)
                    {
                        this.currentBrandIDList = this.currentBrandIDList + this.delimiter + brandRow[brandsDao.FIELD_BRANDID] + this.delimiter;
                    }
                }
            }

            brandsDao = null;
        }

        /// <summary>
        /// fillBrandTypeList()
        /// 
        /// Method to fill my brand type list.
        /// </summary>
        /// 
        private void fillBrandTypeList()
        {
            QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Brands brandsDao = new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Brands();
            string tempAnd;
            string tempWhere;
            DataRow[] brandsRows;
            DataRow brandRow;

            // The selected type is seeded into the list so it stays selectable even if no brand in
            // the filtered set has that type.
            if (this.currentSelectedBrandTypeID != 0)
            {
                this.currentBrandTypeIDList = this.delimiter + this.currentSelectedBrandTypeID.ToString() + this.delimiter;
            }

            if (this.brandsDataTable != null)
            {
                tempAnd = " And ";
                tempWhere = "";

                // Filters brands by the selected brand, weight and spool; the leading " And " is
                // stripped when no brand ID is set.
                if (this.currentSelectedBrandID != 0)
                {
                    tempWhere = "Convert(" + brandsDao.FIELD_BRANDID + ", " + "'System.Int32') = " + this.currentSelectedBrandID;
                }
                if (this.currentSelectedBrandWeightID != 0)
                {
                    tempWhere = tempWhere + " And " + "Convert(" + brandsDao.FIELD_BRANDWEIGHTID + ", " + "'System.Int32') = " + this.currentSelectedBrandWeightID;
                }
                if (this.currentSelectedBrandSpoolSizeID != 0)
                {
                    tempWhere = tempWhere + " And " + "Convert(" + brandsDao.FIELD_BRANDSPOOLID + ", " + "'System.Int32') = " + this.currentSelectedBrandSpoolSizeID;
                }
                if (tempWhere.StartsWith(tempAnd))
                {
                    tempWhere = tempWhere.Substring(tempAnd.Length);
                }

                brandsRows = this.brandsDataTable.Select(tempWhere);
                foreach (DataRow dataRowBrands in brandsRows)
                {
                    brandRow = (DataRow)dataRowBrands;

                    if (!(this.currentSelectedBrandID != 0 && Convert.ToInt32(brandRow[brandsDao.FIELD_BRANDID]) != this.currentSelectedBrandID))
                    {
                        // Collects each distinct type ID of the matching brands. For example,
                        // brands with types 2, 5 and 2 give a list of ",2,,5,", with any seeded
                        // type kept in front.
                        if (currentBrandTypeIDList.IndexOf(this.delimiter + brandRow[brandsDao.FIELD_BRANDTYPEID] + this.delimiter) == -1)
                        {
                            this.currentBrandTypeIDList = this.currentBrandTypeIDList + this.delimiter + brandRow[brandsDao.FIELD_BRANDTYPEID] + this.delimiter;
                        }
                    }
                }
            }

            brandsDao = null;
        }

        /// <summary>
        /// fillBrandWeightList()
        /// 
        /// Method to fill my brand weight list.
        /// </summary>
        /// 
        private void fillBrandWeightList()
        {
            QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Brands brandsDao = new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Brands();
            string tempAnd;
            string tempWhere;
            DataRow[] brandsRows;
            DataRow brandRow;

            // Seeds the selected weight so it remains in the narrowed list.
            if (this.currentSelectedBrandWeightID != 0)
            {
                this.currentBrandWeightIDList = this.delimiter + this.currentSelectedBrandWeightID.ToString() + this.delimiter;
            }

            if (this.brandsDataTable != null)
            {
                tempAnd = " And ";
                tempWhere = "";

                if (this.currentSelectedBrandID != 0)
                {
                    tempWhere = "Convert(" + brandsDao.FIELD_BRANDID + ", " + "'System.Int32') = " + this.currentSelectedBrandID;
                }
                if (this.currentSelectedBrandTypeID != 0)
                {
                    tempWhere = "Convert(" + brandsDao.FIELD_BRANDTYPEID + ", " + "'System.Int32') = " + this.currentSelectedBrandTypeID;
                }
                if (this.currentSelectedBrandSpoolSizeID != 0)
                {
                    tempWhere = tempWhere + " And " + "Convert(" + brandsDao.FIELD_BRANDSPOOLID + ", " + "'System.Int32') = " + this.currentSelectedBrandSpoolSizeID;
                }
                if (tempWhere.StartsWith(tempAnd))
                {
                    tempWhere = tempWhere.Substring(tempAnd.Length);
                }

                brandsRows = this.brandsDataTable.Select(tempWhere);
                foreach (DataRow dataRowBrands in brandsRows)
                {
                    brandRow = (DataRow)dataRowBrands;

                    if (!(this.currentSelectedBrandID != 0 && Convert.ToInt32(brandRow[brandsDao.FIELD_BRANDID]) != this.currentSelectedBrandID))
                    {
                        // Collects each distinct weight ID of the brands that passed the filter,
                        // using the same comma-wrapped duplicate test.
                        if (currentBrandWeightIDList.IndexOf(this.delimiter + brandRow[brandsDao.FIELD_BRANDWEIGHTID] + this.delimiter) == -1)
                        {
                            this.currentBrandWeightIDList = this.currentBrandWeightIDList + this.delimiter + brandRow[brandsDao.FIELD_BRANDWEIGHTID] + this.delimiter;
                        }
                    }
                }
            }

            brandsDao = null;
        }
        /// <summary>
        /// fillBrandSpoolSizeList()
        /// 
        /// Method to fill my brand spool size list.
        /// </summary>
        /// 
        private void fillBrandSpoolSizeList()
        {
            QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Brands brandsDao = new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Brands();
            string tempAnd;
            string tempWhere;
            DataRow[] brandsRows;
            DataRow brandRow;

            // Seeds the selected spool size so it remains in the narrowed list.
            if (this.currentSelectedBrandSpoolSizeID != 0)
            {
                this.currentBrandSpoolSizeIDList = this.delimiter + this.currentSelectedBrandSpoolSizeID.ToString() + this.delimiter;
            }

            if (this.brandsDataTable != null)
            {
                tempAnd = " And ";
                tempWhere = "";

                if (this.currentSelectedBrandID != 0)
                {
                    tempWhere = "Convert(" + brandsDao.FIELD_BRANDID + ", " + "'System.Int32') = " + this.currentSelectedBrandID;
                }
                if (this.currentSelectedBrandTypeID != 0)
                {
                    tempWhere = "Convert(" + brandsDao.FIELD_BRANDTYPEID + ", " + "'System.Int32') = " + this.currentSelectedBrandTypeID;
                }
                if (this.currentSelectedBrandWeightID != 0)
                {
                    tempWhere = tempWhere + " And " + "Convert(" + brandsDao.FIELD_BRANDWEIGHTID + ", " + "'System.Int32') = " + this.currentSelectedBrandWeightID;
                }
                if (tempWhere.StartsWith(tempAnd))
                {
                    tempWhere = tempWhere.Substring(tempAnd.Length);
                }

                brandsRows = this.brandsDataTable.Select(tempWhere);
                foreach (DataRow dataRowBrands in brandsRows)
                {
                    brandRow = (DataRow)dataRowBrands;

                    if (!(this.currentSelectedBrandID != 0 && Convert.ToInt32(brandRow[brandsDao.FIELD_BRANDID]) != this.currentSelectedBrandID))
                    {
                        // Collects each distinct spool ID of the filtered brands, skipping any
                        // already present.
                        if (currentBrandSpoolSizeIDList.IndexOf(this.delimiter + brandRow[brandsDao.FIELD_BRANDSPOOLID] + this.delimiter) == -1)
                        {
                            this.currentBrandSpoolSizeIDList = this.currentBrandSpoolSizeIDList + this.delimiter + brandRow[brandsDao.FIELD_BRANDSPOOLID] + this.delimiter;
                        }
                    }
                }
            }

            brandsDao = null;
        }

        /// <summary>
        /// clearBrandLists()
        /// 
        /// Method to clear my current brand lists.
        /// </summary>
        /// 
        private void clearBrandLists()
        {
            // Empty lists mean "no restriction" to the loaders, so clearing alone restores full
            // lists on the next reload.
            this.currentBrandIDList = "";
            this.currentBrandTypeIDList = "";
            this.currentBrandWeightIDList = "";
            this.currentBrandSpoolSizeIDList = "";
        }
        #endregion FillBrandLists*--------------------------------------------

        /// <summary>
        /// IsNumber()
        /// 
        /// Method to test whether a string is a number
        /// </summary>
        /// 
        public bool IsNumber(string numberText)
        {
                // Convert.ToInt32 throws for text such as "abc" or for values outside the Int32
                // range, like "99999999999", and both give false. A null string converts to 0
                // without throwing and gives true.
                try
                {
                 int i = Convert.ToInt32(numberText);
                }
                catch
                {
                    return false;
                }
            return true;         
        }

        /// <summary>
        /// Save()
        /// 
        /// Method to save my primary collection
        /// </summary>
        /// 
        public bool Save()
        {
            bool isSaved = false;
            // Returns false without logging when Load never ran; an exception from the selection's
            // Save is logged and also gives false.
            if (this.convertOptionSelection != null)
            {
                try
                {
                    //save my systemuser convert option settings
                    isSaved = this.convertOptionSelection.Save();
                }
                catch (AccessViolationException ex)
                {
                    this.errorLogger.LogError(MODULENAME, "Save()", ex.Message, ex.StackTrace, ex);
                }
                catch (Exception ex)
                {
                    this.errorLogger.LogError(MODULENAME, "Save()", ex.Message, ex.StackTrace, ex);
                }
            }

            return isSaved;
        }

        #region currentChartSystemUser Properties*----------------------------
        /// <summary>
        /// Load sets this to true. Setting it to false makes every settings property return its
        /// default and ignore writes.
        /// </summary>
        public bool IsConvertOptionSelectionLoaded
        {
            get
            {
                return this.isConvertOptionSelectionLoaded;
            }
            set
            {
                this.isConvertOptionSelectionLoaded = value;
            }
        }

        /// <summary>
        /// Reads through to the selection object on every get, returning 0 before Load. Writes are
        /// dropped before Load and otherwise go to both the selection and the backing field.
        /// </summary>
        public int ThreadBrandID
        {
            get
            {
                if (this.isConvertOptionSelectionLoaded)
                {
                    if (this.convertOptionSelection != null)
                    {
                        this.threadBrandID = this.convertOptionSelection.ThreadBrandID;
                    }
                    else
                    {
                        this.threadBrandID = 0;
                    }
                }
                else
                {
                    this.threadBrandID = 0;
                }

                return this.threadBrandID;
            }
            set
            {
                if (this.isConvertOptionSelectionLoaded)
                {
                    if (this.convertOptionSelection != null)
                    {
                        this.convertOptionSelection.ThreadBrandID = value;
                        this.threadBrandID = value;
                    }
                }
            }
        }

        /// <summary>
        /// Recomputed on every read from ThreadBrandID and brandsDataTable, formatted for display;
        /// a value assigned through the setter is replaced by the next read when the brand ID is 0
        /// or the brand is found.
        /// </summary>
        public string ThreadBrandDisplayName
        {
            get
            {
                if (ThreadBrandID != 0)
                {
                    QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Brands brandsDao = new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Brands();
                    CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
                    DataRow brandRow = brandsDao.Find(this.brandsDataTable, this.ThreadBrandID);
                    if (brandRow != null)
                    {
                        this.threadBrandDisplayName = commonFormatFunctions.FormatStringForDisplay(brandRow[brandsDao.FIELD_BRANDDISPLAYNAME].ToString());
                    }

                    brandsDao = null;
                    commonFormatFunctions = null;
                }
                else
                {
                    this.threadBrandDisplayName = String.Empty;
                }

                return this.threadBrandDisplayName;
            }
            set
            {
                this.threadBrandDisplayName = value;
            }
        }

        /// <summary>
        /// Same read-through pattern as ThreadBrandID; 0 means all brand types.
        /// </summary>
        public int ThreadBrandTypeID
        {
            get
            {
                if (this.isConvertOptionSelectionLoaded)
                {
                    if (this.convertOptionSelection != null)
                    {
                        this.threadBrandTypeID = this.convertOptionSelection.ThreadBrandTypeID;
                    }
                    else
                    {
                        this.threadBrandTypeID = 0;
                    }
                }
                else
                {
                    this.threadBrandTypeID = 0;
                }

                return this.threadBrandTypeID;
            }
            set
            {
                if (this.isConvertOptionSelectionLoaded)
                {
                    if (this.convertOptionSelection != null)
                    {
                        this.convertOptionSelection.ThreadBrandTypeID = value;
                        this.threadBrandTypeID = value;
                    }
                }
            }
        }

        /// <summary>
        /// Resolves the stored type ID to a formatted name in categoryItemsDataTable, giving an
        /// empty string for 0 or an unknown ID; the setter's value lasts only until the next read.
        /// </summary>
        public string ThreadBrandTypeName
        {
            get
            {
                if (ThreadBrandTypeID != 0)
                {
                    QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.CategoryItems categoryItemsDao = 
                        new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.CategoryItems();
                    CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
                    DataRow categoryItemRow = categoryItemsDao.Find(this.categoryItemsDataTable, this.ThreadBrandTypeID);
                    if (categoryItemRow != null)
                    {
                        this.threadBrandTypeName = commonFormatFunctions.FormatStringForDisplay(categoryItemRow[categoryItemsDao.FIELD_CATEGORYITEMNAME].ToString());
                    }
                    else
                    {
                        this.threadBrandTypeName = String.Empty;
                    }

                    categoryItemsDao = null;
                    commonFormatFunctions = null;
                }
                else
                {
                    this.threadBrandTypeName = String.Empty;
                }

                return this.threadBrandTypeName;
            }
            set
            {
                this.threadBrandTypeName = value;
            }
        }

        /// <summary>
        /// Same read-through pattern; 0 means all brand weights.
        /// </summary>
        public int ThreadBrandWeightID
        {
            get
            {
                if (this.isConvertOptionSelectionLoaded)
                {
                    if (this.convertOptionSelection != null)
                    {
                        this.threadBrandWeightID = this.convertOptionSelection.ThreadBrandWeightID;
                    }
                    else
                    {
                        this.threadBrandWeightID = 0;
                    }
                }
                else
                {
                    this.threadBrandWeightID = 0;
                }

                return this.threadBrandWeightID;
            }
            set
            {
                if (this.isConvertOptionSelectionLoaded)
                {
                    if (this.convertOptionSelection != null)
                    {
                        this.convertOptionSelection.ThreadBrandWeightID = value;
                        this.threadBrandWeightID = value;
                    }
                }
            }
        }

        /// <summary>
        /// Resolves the stored weight ID to a formatted name, or an empty string for 0 or an
        /// unknown ID.
        /// </summary>
        public string ThreadBrandWeightName
        {
            get
            {
                if (ThreadBrandWeightID != 0)
                {
                    QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.CategoryItems categoryItemsDao = 
                        new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.CategoryItems();
                    CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
                    DataRow categoryItemRow = categoryItemsDao.Find(this.categoryItemsDataTable, this.ThreadBrandWeightID);
                    if (categoryItemRow != null)
                    {
                        this.threadBrandWeightName = commonFormatFunctions.FormatStringForDisplay(categoryItemRow[categoryItemsDao.FIELD_CATEGORYITEMNAME].ToString());
                    }
                    else
                    {
                        this.threadBrandWeightName = String.Empty;
                    }

                    categoryItemsDao = null;
                    commonFormatFunctions = null;
                }
                else
                {
                    this.threadBrandWeightName = String.Empty;
                }

                return this.threadBrandWeightName;
            }
            set
            {
                this.threadBrandWeightName = value;
            }
        }

        /// <summary>
        /// Same read-through pattern for the spool size; 0 means all spool sizes. The getter
        /// refreshes the backing field from the selection on every read.
        /// </summary>
        public int ThreadBrandSpoolID
        {
            get
            {
                if (this.isConvertOptionSelectionLoaded)
                {
                    if (this.convertOptionSelection != null)
                    {
                        this.threadBrandSpoolID = this.convertOptionSelection.ThreadBrandSpoolID;
                    }
                    else
                    {
                        this.threadBrandSpoolID = 0;
                    }
                }
                else
                {
                    this.threadBrandSpoolID = 0;
                }

                return this.threadBrandSpoolID;
            }
            set
            {
                if (this.isConvertOptionSelectionLoaded)
                {
                    if (this.convertOptionSelection != null)
                    {
                        this.convertOptionSelection.ThreadBrandSpoolID = value;
                    }
                }
            }
        }

        /// <summary>
        /// Resolves the stored spool ID to a formatted name, or an empty string for 0 or an unknown
        /// ID.
        /// </summary>
        public string ThreadBrandSpoolName
        {
            get
            {
                if (ThreadBrandSpoolID != 0)
                {
                    QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.CategoryItems categoryItemsDao = 
                        new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.CategoryItems();
                    CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
                    DataRow categoryItemRow = categoryItemsDao.Find(this.categoryItemsDataTable, this.ThreadBrandSpoolID);
                    if (categoryItemRow != null)
                    {
                        this.threadBrandSpoolName = commonFormatFunctions.FormatStringForDisplay(categoryItemRow[categoryItemsDao.FIELD_CATEGORYITEMNAME].ToString());
                    }
                    else
                    {
                        this.threadBrandSpoolName = String.Empty;
                    }

                    categoryItemsDao = null;
                    commonFormatFunctions = null;
                }
                else
                {
                    this.threadBrandSpoolName = String.Empty;
                }

                return this.threadBrandSpoolName;
            }
            set
            {
                this.threadBrandSpoolName = value;
            }
        }

        /// <summary>
        /// Same read-through pattern; 0 means all colour families.
        /// </summary>
        public int ThreadColorFamilyID
        {
            get
            {
                if (this.isConvertOptionSelectionLoaded)
                {
                    if (this.convertOptionSelection != null)
                    {
                        this.threadColorFamilyID = this.convertOptionSelection.ThreadColorFamilyID;
                    }
                    else
                    {
                        this.threadColorFamilyID = 0;
                    }
                }
                else
                {
                    this.threadColorFamilyID = 0;
                }

                return this.threadColorFamilyID;
            }
            set
            {
                if (this.isConvertOptionSelectionLoaded)
                {
                    if (this.convertOptionSelection != null)
                    {
                        this.convertOptionSelection.ThreadColorFamilyID = value;
                        this.threadColorFamilyID = value;
                    }
                }
            }
        }

        /// <summary>
        /// Resolves the stored colour-family ID to a formatted name, or an empty string for 0 or an
        /// unknown ID.
        /// </summary>
        public string ThreadColorFamilyName
        {
            get
            {
                if (ThreadColorFamilyID != 0)
                {
                    QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.CategoryItems categoryItemsDao = 
                        new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.CategoryItems();
                    CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
                    DataRow categoryItemRow = categoryItemsDao.Find(this.categoryItemsDataTable, this.ThreadColorFamilyID);
                    if (categoryItemRow != null)
                    {
                        this.threadColorFamilyName = commonFormatFunctions.FormatStringForDisplay(categoryItemRow[categoryItemsDao.FIELD_CATEGORYITEMNAME].ToString());
                    }
                    else
                    {
                        this.threadColorFamilyName = String.Empty;
                    }

                    categoryItemsDao = null;
                    commonFormatFunctions = null;
                }
                else
                {
                    this.threadColorFamilyName = String.Empty;
                }

                return this.threadColorFamilyName;
            }
            set
            {
                this.threadColorFamilyName = value;
            }
        }

        /// <summary>
        /// Read-through flag that defaults to false before Load.
        /// </summary>
        public bool MatchEachThreadColorFamily
        {
            get
            {
                if (this.isConvertOptionSelectionLoaded)
                {
                    if (this.convertOptionSelection != null)
                    {
                        this.matchEachThreadColorFamily = this.convertOptionSelection.MatchEachThreadColorFamily;
                    }
                    else
                    {
                        this.matchEachThreadColorFamily = false;
                    }
                }
                else
                {
                    this.matchEachThreadColorFamily = false;
                }

                return this.matchEachThreadColorFamily;
            }
            set
            {
                if (this.isConvertOptionSelectionLoaded)
                {
                    if (this.convertOptionSelection != null)
                    {
                        this.convertOptionSelection.MatchEachThreadColorFamily = value;
                        this.matchEachThreadColorFamily = value;
                    }
                }
            }
        }

        /// <summary>
        /// Read-through flag that defaults to false before Load; SetIncludeVariegatedThreads resets
        /// it when settings are not remembered.
        /// </summary>
        public bool IncludeVariegatedThread
        {
            get
            {
                if (this.isConvertOptionSelectionLoaded)
                {
                    if (this.convertOptionSelection != null)
                    {
                        this.includeVariegatedThread = this.convertOptionSelection.IncludeVariegatedThread;
                    }
                    else
                    {
                        this.includeVariegatedThread = false;
                    }
                }
                else
                {
                    this.includeVariegatedThread = false;
                }

                return this.includeVariegatedThread;
            }
            set
            {
                if (this.isConvertOptionSelectionLoaded)
                {
                    if (this.convertOptionSelection != null)
                    {
                        this.convertOptionSelection.IncludeVariegatedThread = value;
                        this.includeVariegatedThread = value;
                    }
                }
            }
        }

        /// <summary>
        /// 0 selects all items; any other value means selected items only, as SetSelect interprets
        /// it.
        /// </summary>
        public int Select
        {
            get
            {
                if (this.isConvertOptionSelectionLoaded)
                {
                    if (this.convertOptionSelection != null)
                    {
                        this.select = this.convertOptionSelection.Select;
                    }
                    else
                    {
                        this.select = 0;
                    }
                }
                else
                {
                    this.select = 0;
                }

                return this.select;
            }
            set
            {
                if (this.isConvertOptionSelectionLoaded)
                {
                    if (this.convertOptionSelection != null)
                    {
                        this.convertOptionSelection.Select = value;
                        this.select = value;
                    }
                }
            }
        }

        /// <summary>
        /// Read-through flag; the inventory list and the source-for-match box are enabled only when
        /// it is true and settings are remembered.
        /// </summary>
        public bool ShowOnlyInventory
        {
            get
            {
                if (this.isConvertOptionSelectionLoaded)
                {
                    if (this.convertOptionSelection != null)
                    {
                        this.showOnlyInventory = this.convertOptionSelection.ShowOnlyInventory;
                    }
                    else
                    {
                        this.showOnlyInventory = false;
                    }
                }
                else
                {
                    this.showOnlyInventory = false;
                }

                return this.showOnlyInventory;
            }
            set
            {
                if (this.isConvertOptionSelectionLoaded)
                {
                    if (this.convertOptionSelection != null)
                    {
                        this.convertOptionSelection.ShowOnlyInventory = value;
                        this.showOnlyInventory = value;
                    }
                }
            }
        }

        /// <summary>
        /// Comma-wrapped list of stored inventory chart IDs. It is empty before Load, and Split on
        /// an empty string yields a single empty piece, which SetInventoryLists skips.
        /// </summary>
        public string InventoryChartIDs
        {
            get
            {
                if (this.isConvertOptionSelectionLoaded)
                {
                    if (this.convertOptionSelection != null)
                    {
                        this.inventoryChartIDs = this.convertOptionSelection.InventoryChartIDs;
                    }
                    else
                    {
                        this.inventoryChartIDs = string.Empty;
                    }
                }
                else
                {
                    this.inventoryChartIDs = string.Empty;
                }

                return this.inventoryChartIDs;
            }
            set
            {
                if (this.isConvertOptionSelectionLoaded)
                {
                    if (this.convertOptionSelection != null)
                    {
                        this.convertOptionSelection.InventoryChartIDs = value;
                        this.inventoryChartIDs = value;
                    }
                }
            }
        }

        /// <summary>
        /// Plain field with no read-through and no persistence; only the SetInventoryLists loop
        /// sets it in the shown code.
        /// </summary>
        public int InventoryChartID
        {
            get
            {
                return this.inventoryChartID;
            }
            set
            {
                this.inventoryChartID = value;
            }
        }

        public string InventoryChartName
        {
            get
            {
                // Recomputed from InventoryChartID on each read: the formatted name of the
                // matching inventory, or an empty string for 0 or an unknown ID.
                if (InventoryChartID != 0)
                {
                    QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Inventories inventoriesDao = 
                        new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Inventories();
                    CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
                    DataRow inventoryRow = inventoriesDao.Find(this.inventoriesDataTable, this.InventoryChartID);
                    if (inventoryRow != null)
                    {
                        this.inventoryChartName = commonFormatFunctions.FormatStringForDisplay(inventoryRow[inventoriesDao.FIELD_INVENTORYNAME].ToString());
                    }
                    else
                    {
                        this.inventoryChartName = String.Empty;
                    }

                    inventoriesDao = null;
                    commonFormatFunctions = null;

                    return this.inventoryChartName;
                }
                else
                {
                    this.inventoryChartName = String.Empty;

                   return this.inventoryChartName;
                }
            }
            set
            {
                this.inventoryChartName = value;
            }
        }

        /// <summary>
        /// Read-through flag; only editable when show-only-inventory is on.
        /// </summary>
        public bool SourceForMatch
        {
            get
            {
                if (this.isConvertOptionSelectionLoaded)
                {
                    if (this.convertOptionSelection != null)
                    {
                        this.sourceForMatch = this.convertOptionSelection.SourceForMatch;
                    }
                    else
                    {
                        this.sourceForMatch = false;
                    }
                }
                else
                {
                    this.sourceForMatch = false;
                }

                return this.sourceForMatch;
            }
            set
            {
                if (this.isConvertOptionSelectionLoaded)
                {
                    if (this.convertOptionSelection != null)
                    {
                        this.convertOptionSelection.SourceForMatch = value;
                        this.sourceForMatch = value;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the stored value and scales fractions below 1 by 100, so 0.85 reads as 85 while 85
        /// stays 85. The setter stores the value as given without scaling, so writing 85 stores 85.
        /// </summary>
        public decimal MatchingPercentage
        {
            get
            {
                if (this.isConvertOptionSelectionLoaded)
                {
                    if (this.convertOptionSelection != null)
                    {
                        this.matchingPercentage = this.convertOptionSelection.MatchingPercentage;

                        if (this.matchingPercentage < 1)
                        {
                             this.matchingPercentage = this.matchingPercentage * 100;
                        }
                    }
                    else
                    {
                        this.matchingPercentage = 0;
                    }
                }
                else
                {
                    this.matchingPercentage = 0;
                }

                return this.matchingPercentage;
            }
            set
            {
                if (this.isConvertOptionSelectionLoaded)
                {
                    if (this.convertOptionSelection != null)
                    {
                        this.convertOptionSelection.MatchingPercentage = value;
                        this.matchingPercentage = value;
                    }
                }
            }
        }

        /// <summary>
        /// Read-through flag; its check box is enabled only when the form came from the
        /// show-matches chart.
        /// </summary>
        public bool LimitMatches
        {
            get
            {
                if (this.isConvertOptionSelectionLoaded)
                {
                    if (this.convertOptionSelection != null)
                    {
                        this.limitMatches = this.convertOptionSelection.LimitMatches;
                    }
                    else
                    {
                        this.limitMatches = false;
                    }
                }
                else
                {
                    this.limitMatches = false;
                }

                return this.limitMatches;
            }
            set
            {
                if (this.isConvertOptionSelectionLoaded)
                {
                    if (this.convertOptionSelection != null)
                    {
                        this.convertOptionSelection.LimitMatches = value;
                        this.limitMatches = value;
                    }
                }
            }
        }

        /// <summary>
        /// Read-through count, 0 before Load; the value is pushed into a NumericUpDown, so it has
        /// to fit that control's range.
        /// </summary>
        public int MaxMatches
        {
            get
            {
                if (this.isConvertOptionSelectionLoaded)
                {
                    if (this.convertOptionSelection != null)
                    {
                        this.maxMatches = this.convertOptionSelection.MaxMatches;
                    }
                    else
                    {
                        this.maxMatches = 0;
                    }
                }
                else
                {
                    this.maxMatches = 0;
                }

                return this.maxMatches;
            }
            set
            {
                if (this.isConvertOptionSelectionLoaded)
                {
                    if (this.convertOptionSelection != null)
                    {
                        this.convertOptionSelection.MaxMatches = value;
                        this.maxMatches = value;
                    }
                }
            }
        }

        /// <summary>
        /// Read-through flag; the favourites list is enabled only when it is true and settings are
        /// remembered.
        /// </summary>
        public bool UseMyFavoritesFirst
        {
            get
            {
                if (this.isConvertOptionSelectionLoaded)
                {
                    if (this.convertOptionSelection != null)
                    {
                        this.useMyFavoritesFirst = this.convertOptionSelection.UseMyFavoritesFirst;
                    }
                    else
                    {
                        this.useMyFavoritesFirst = false;
                    }
                }
                else
                {
                    this.useMyFavoritesFirst = false;
                }

                return this.useMyFavoritesFirst;
            }
            set
            {
                if (this.isConvertOptionSelectionLoaded)
                {
                    if (this.convertOptionSelection != null)
                    {
                        this.convertOptionSelection.UseMyFavoritesFirst = value;
                        this.useMyFavoritesFirst = value;
                    }
                }
            }
        }

        /// <summary>
        /// Comma-wrapped list of stored favourite chart IDs, parsed the same way as
        /// InventoryChartIDs.
        /// </summary>
        public string FavoriteChartIDs
        {
            get
            {
                if (this.isConvertOptionSelectionLoaded)
                {
                    if (this.convertOptionSelection != null)
                    {
                        this.favoriteChartIDs = this.convertOptionSelection.FavoriteChartIDs;
                    }
                    else
                    {
                        this.favoriteChartIDs = string.Empty;
                    }
                }
                else
                {
                    this.favoriteChartIDs = string.Empty;
                }

                return this.favoriteChartIDs;
            }
            set
            {
                if (this.isConvertOptionSelectionLoaded)
                {
                    if (this.convertOptionSelection != null)
                    {
                        this.convertOptionSelection.FavoriteChartIDs = value;
                        this.favoriteChartIDs = value;
                    }
                }
            }
        }

        /// <summary>
        /// Plain scratch field set by the SetFavoriteLists loop and read by FavoriteChartName; it
        /// is not persisted.
        /// </summary>
        public int FavoriteChartID
        {
            get
            {
                return this.favoriteChartID;
            }
            set
            {
                this.favoriteChartID = value;
            }
        }

        public string FavoriteChartName
        {
            get
            {
                // Recomputed from FavoriteChartID on each read: the formatted favourite name, or
                // an empty string for 0 or an unknown ID.
                if (FavoriteChartID != 0)
                {
                    QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Favorites favoritesDao =
                        new QuanoLix.easySuite.easyModules.easyThreads.SystemUserDAO.Favorites();
                    CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
                    DataRow favoriteRow = favoritesDao.Find(this.favoritesDataTable, this.FavoriteChartID);
                    if (favoriteRow != null)
                    {
                        this.favoriteChartName = commonFormatFunctions.FormatStringForDisplay(favoriteRow[favoritesDao.FIELD_FAVORITENAME].ToString());
                    }
                    else
                    {
                        this.favoriteChartName = String.Empty;
                    }

                    favoritesDao = null;
                    commonFormatFunctions = null;

                    return this.favoriteChartName;
                }
                else
                {
                    this.favoriteChartName = String.Empty;

                    return this.favoriteChartName;
                }
            }
            set
            {
                this.favoriteChartName = value;
            }
        }

        /// <summary>
        /// Gates nearly every Set* method: when false they show defaults, and several also reset
        /// the stored value so that Save persists the reset.
        /// </summary>
        public bool RememberSettings
        {
            get
            {
                if (this.isConvertOptionSelectionLoaded)
                {
                    if (this.convertOptionSelection != null)
                    {
                        this.rememberSettings = this.convertOptionSelection.RememberSettings;
                    }
                    else
                    {
                        this.rememberSettings = false;
                    }
                }
                else
                {
                    this.rememberSettings = false;
                }

                return this.rememberSettings;
            }
            set
            {
                if (this.isConvertOptionSelectionLoaded)
                {
                    if (this.convertOptionSelection != null)
                    {
                        this.convertOptionSelection.RememberSettings = value;
                        this.rememberSettings = value;
                    }
                }
            }
        }

        /// <summary>
        /// Read-through flag consulted by SetMoreLessButton, and only when settings are remembered.
        /// </summary>
        public bool Advanced
        {
            get
            {
                if (this.isConvertOptionSelectionLoaded)
                {
                    if (this.convertOptionSelection != null)
                    {
                        this.advanced = this.convertOptionSelection.Advanced;
                    }
                    else
                    {
                        this.advanced = false;
                    }
                }
                else
                {
                    this.advanced = false;
                }

                return this.advanced;
            }
            set
            {
                if (this.isConvertOptionSelectionLoaded)
                {
                    if (this.convertOptionSelection != null)
                    {
                        this.convertOptionSelection.Advanced = value;
                        this.advanced = value;
                    }
                }
            }
        }
        #endregion currentChartSystemUser Properties*-------------------------
    }
}
