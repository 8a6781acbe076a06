/*
 * Serves as the base for the controllers behind the fabric links views. Its virtual Add, Delete,
 * Edit, Save and GetDeleteMessage defaults do nothing and return false or an empty string, and
 * derived controllers override the ones they use. The shared Add(categoryItemID, fabricID) copies
 * a fabric into fabricsDataTable and then writes its link row into currentDataTable.
 * EnableMenuItems sets the module's File, Edit and Tools menus from flags such as isDirty and
 * isAPanelSelected. Fabric and category item lookups load their tables once into fields and reuse
 * them, while ratings are reloaded on every call.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.LinksController
{
	/// <summary>
	/// The base of the controllers behind the links views, which show fabrics as picture panels:
	/// adding and removing the links and enabling the module's menus for them.
	/// </summary>
	public class ILinksController
	{
		/// <summary>
		/// Passed to errorLogger as the source name when GetDefaultImage fails to load an image.
		/// </summary>
		private const string MODULENAME = "ILinksController.cs";

		/// <summary>
		/// Assigns nothing, so a derived constructor must set currentModule, currentModuleID,
		/// suiteStatusBar and charDelimiter. While currentModule stays null, every menu method and
		/// preference getter quietly does nothing or returns its default.
		/// </summary>
		public ILinksController()
		{
		}

		/// <summary>
		/// This overload and the other data-taking Add, Edit, Delete and Save defaults all report
		/// failure, so a controller that does not override one gets false back.
		/// </summary>
		public virtual bool Add(DataTable dataTable, int lineID, string name, string url, string description, int colorFamilyID, int ratingID, string imageFileName, string embeddedImage)
		{ return false; }

        /// <summary>
        /// Adds the fabric row to fabricsDataTable and links the fabric to the category item
        /// </summary>
        public virtual bool Add(int categoryItemID, int fabricID)
        {
            bool Success = false;           
            Fabrics oFabrics = new Fabrics();
            // Looks the fabric up by id in the shared data, not in fabricsDataTable. If it is
            // not found, nothing is added and the method returns false.
            DataRow fabricDataRow = oFabrics.Find(fabricID);

            if (fabricDataRow != null)
            {
                if (fabricsDataTable != null)
                {
                    DataRow row = fabricsDataTable.NewRow();
                    row[oFabrics.FIELD_FABRICID] = fabricID;
                    row[oFabrics.FIELD_FABRICNAME] = fabricDataRow[oFabrics.FIELD_FABRICNAME].ToString();
                    row[oFabrics.FIELD_FABRICDESCRIPTION] = fabricDataRow[oFabrics.FIELD_FABRICDESCRIPTION].ToString();
                    row[oFabrics.FIELD_FABRICRATINGID] = 0;
                    // The rating starts at 0 and is replaced only when the source column's text is
                    // not empty, as for a DBNull value. Text that is not an integer makes
                    // Convert.ToInt32 throw here.
                    if (!String.IsNullOrEmpty(fabricDataRow[oFabrics.FIELD_FABRICRATINGID].ToString())) row[oFabrics.FIELD_FABRICRATINGID] = Convert.ToInt32(fabricDataRow[oFabrics.FIELD_FABRICRATINGID].ToString());
                    row[oFabrics.FIELD_FABRICIMAGEFILENAME] = fabricDataRow[oFabrics.FIELD_FABRICIMAGEFILENAME].ToString();
                    row[oFabrics.FIELD_FABRICEMBEDDEDIMAGE] = fabricDataRow[oFabrics.FIELD_FABRICEMBEDDEDIMAGE].ToString();
                    row[oFabrics.FIELD_FABRICISDELETED] = false;
                    row[oFabrics.FIELD_CATEGORYITEMID] = categoryItemID;
                    // This is a placeholder until the link row exists; it is overwritten just
                    // below once the link id is known.
                    row[oFabrics.FIELD_MODULEITEMCATEGORYITEMID] = "0";
                    fabricsDataTable.Rows.Add(row);
                    Success = true;
                }
                if (Success)
                {
                    // The link is added only after the fabric row is in fabricsDataTable. If
                    // fabricsDataTable is null, no row is added, Success stays false, and no link
                    // is written.
                    Success = AddModuleItemCategoryItem(categoryItemID, fabricID);
                    if (Success)
                    {
                        // The id is read from column 0 of the last row of currentDataTable, which
                        // this code takes to be the link row AddModuleItemCategoryItem just
                        // appended.
                        DataRow currentRow = currentDataTable.Rows[currentDataTable.Rows.Count - 1];
                        int moduleItemCategoryItemID = Convert.ToInt32(currentRow[0].ToString());
                        // The fabric row added above is assumed to still be the last row of
                        // fabricsDataTable, so nothing may add to that table between the two
                        // steps. The id is stored back as text so the fabric row can later name
                        // its link record.
                        DataRow fabricRow = fabricsDataTable.Rows[fabricsDataTable.Rows.Count - 1];
                        fabricRow[oFabrics.FIELD_MODULEITEMCATEGORYITEMID] = moduleItemCategoryItemID.ToString();
                    }
                }
            }

            return Success;
        }

		/// <summary>
		/// This is another default that only returns false.
		/// </summary>
		public virtual bool Add(DataTable dataTable, int fabricID, decimal amount, int measurementid, int precutid, int ratingid, string description)
		{ return false; }

        /// <summary>
        /// All three Delete overloads return false unless a derived controller overrides them, and
        /// CategoryItemFabricsLinksController overrides the (categoryItemID, fabricID) one.
        /// </summary>
        public virtual bool Delete(DataTable dataTable, int fabricID)
        {
            bool Success = false;
            return Success;
        }

        public virtual bool Delete(int fabricID)
        {
            bool Success = false;
            return Success;
        }

        public virtual bool Delete(int categoryItemID,int fabricID)
        {
            bool Success = false;
            return Success;
        }

		public virtual bool Edit(DataTable dataTable, int id, int fabricID, decimal amount, int measurementid, int precutid, int ratingid, string description)
		{ return false; }

        /// <summary>
        /// The base File menu enables Save only while isDirty is set. Overrides may pass a
        /// different set of flags to the same module call.
        /// </summary>
        public virtual void EnableMenuItems_File()
        {
            bool newEnabled = true;
            bool saveEnabled = isDirty;
            bool importEnabled = true;
            bool exportEnabled = false;
            bool printEnabled = true;
            bool printPreviewEnabled = true;
            bool pageSetupEnabled = false;
            bool lockEnabled = true;
            bool moduleinfoEnabled = true;

            if (currentModule != null)
            {

                currentModule.EnableMenuItems_File(newEnabled, saveEnabled, importEnabled, exportEnabled, printEnabled, printPreviewEnabled, pageSetupEnabled, lockEnabled, moduleinfoEnabled);
            }
        }

        /// <summary>
        /// The system-table items are set first through a separate three-flag module call, and then
        /// this fourteen-flag call sets the tools themselves. Only Create Colors Lab is always on.
        /// </summary>
        public virtual void EnableMenuItems_Tools()
        {
            // If currentModule is null, both this call and the one below do nothing.
            EnableMenuItems_Tools_SystemTables();

            bool circularEnabled = false;
            bool keepInFlowEnabled = false;
            bool createColors = false;
            bool createColorsLab = true;
            bool extractRGBEnabled = false;
            bool getColorValueEnabled = false;
            bool fabricYardage = false;
            bool yardage = false;
            bool recalculate = false;
            bool makeNew = false;
            bool createEstimates = false;
            bool recreateManepower = false;
            bool calculate = false;
            bool mergeFabrics = false;

            ////////////////////////////////////////////////////////////////////////////////////
            // ENABLE EXTRACT RGB VALUE AND GET COLOR VALUE IF A LINKPANEL IS SELECTED
            ////////////////////////////////////////////////////////////////////////////////////
            if (isAPanelSelected)
            {
                extractRGBEnabled = true;
                getColorValueEnabled = true;
            }

            if (currentModule != null)
            {
                currentModule.EnableMenuItems_Tools(circularEnabled, keepInFlowEnabled, createColors, createColorsLab, extractRGBEnabled, getColorValueEnabled, fabricYardage, yardage, recalculate, makeNew, createEstimates, recreateManepower, calculate, mergeFabrics);
            }
        }

        /// <summary>
        /// The empty default means a controller that does not override this gets no confirmation
        /// text.
        /// </summary>
        public virtual string GetDeleteMessage(string linkName)
        {
            string message = "";            
            return message;
        }        

        /// <summary>
        /// This only guarantees a non-null, empty table and keeps any table already present.
        /// CategoryItemFabricsLinksController replaces it with a reload of the stored links.
        /// </summary>
        public virtual void InitializeDataTable()
        {
            if (currentDataTable == null)
            {
                currentDataTable = new DataTable();
            }
        }

        /// <summary>
        /// programDirectory stays empty when the module or its system config is missing.
        /// </summary>
        public virtual void InitializeVariables()
        {
            programDirectory = GetProgramDirectory();
        }

        /// <summary>
        /// It saves nothing and reports failure, so the caller treats unsaved changes as still
        /// pending.
        /// </summary>
        public virtual bool Save(DataTable datatable)
        {
            bool Success = false;
            return Success;
        }

        /// <summary>
        /// It holds the result of GetProgramDirectory, set by InitializeVariables, and is empty
        /// before that call.
        /// </summary>
        public string programDirectory = "";

        /// <summary>
        /// It holds the link rows that Add, AddModuleItemCategoryItem and Delete work on.
        /// Add(categoryItemID, fabricID) indexes its last row, so it must exist before that call.
        /// </summary>
        public DataTable currentDataTable;

        /// <summary>
        /// It holds the fabric rows shown. It is loaded lazily by GetFabricID and GetFabricName
        /// when null, and the base Add appends to it only when it is already set.
        /// </summary>
        public DataTable fabricsDataTable;

        public easyModule currentModule;

        /// <summary>
        /// This id is written into every link row through ModuleItemCategoryItems.Add.
        /// </summary>
        public int currentModuleID;

        public SuiteStatusBar suiteStatusBar;

        /// <summary>
        /// charDelimiter is built from this in the derived constructor, so changing delimiter
        /// afterwards does not change charDelimiter.
        /// </summary>
        public string delimiter = ",";

        public char[] charDelimiter;

        /// <summary>
        /// It drives the Save menu item in EnableMenuItems_File, read through IsDirty.
        /// </summary>
        private bool isDirty = false;

        /// <summary>
        /// When set, EnableMenuItems_Tools enables Extract RGB and Get Color Value.
        /// </summary>
        public bool isAPanelSelected = false;

        public string COLUMNNAME_ID = "ASSOCIATIONID";

        public int CurrentID
        {
            get { return currentID; }
            set { currentID = value; }
        }

        public int CurrentParentID
        {
            get { return currentParentID; }
            set { currentParentID = value; }
        }

        /// <summary>
        /// The derived CurrentAssociationName formats this panel's Text and returns an empty string
        /// while it is null.
        /// </summary>
        public Panel CurrentLinkPanel
        {
            get
            {
                return currentLinkPanel;
            }
            set
            {
                currentLinkPanel = value;
            }
        }  // End of LinkPanel property

        public bool IsDirty
        {
            get
            {
                return isDirty;
            }
            set
            {
                isDirty = value;
            }
        }

        /// <summary>
        /// The three schema and data comparison items are enabled only when the module's mode
        /// number equals mode_Pro (2). With no module, nothing is sent.
        /// </summary>
        public virtual void EnableMenuItems_Tools_SystemTables()
        {
            bool compareSchemaToDatabaseEnabled = false;
            bool compareConfigSchemaToDatabaseEnabled = false;
            bool compareDataEnabled = false;

            if (currentModule != null)
            {
                if (currentModule.currentModeNumber == mode_Pro)
                {
                    compareSchemaToDatabaseEnabled = true;
                    compareConfigSchemaToDatabaseEnabled = true;
                    compareDataEnabled = true;
                }
                currentModule.EnableMenuItems_Tools(compareSchemaToDatabaseEnabled, compareConfigSchemaToDatabaseEnabled, compareDataEnabled);
            }
        }

        /// <summary>
        /// It reports whether Convert.ToInt32 accepts the text. For example, "42" and " -7 " give
        /// true, while "12.5", "abc" and "3000000000" (overflow) give false. A null string gives
        /// true, since Convert.ToInt32 returns 0 for null.
        /// </summary>
        public bool isNumber(string numberText)
        {
            try
            {
                int checkval = Convert.ToInt32(numberText);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The new link row goes into currentDataTable, which Add(categoryItemID, fabricID) then
        /// reads back from, so it must not be null here.
        /// </summary>
        public virtual bool AddModuleItemCategoryItem(int categoryItemID, int fabricID)
        {
            bool Success = false;
            ModuleItemCategoryItems oModuleItemCategoryItems = new ModuleItemCategoryItems();
            Success = oModuleItemCategoryItems.Add(currentDataTable, categoryItemID, currentModuleID, fabricID); 
            oModuleItemCategoryItems = null;
            return Success;
        }

        /// <summary>
        /// It returns the configured program directory, or an empty string when the module or its
        /// system config is missing.
        /// </summary>
        public string GetProgramDirectory()
        {
            string imageFile = "";

            if (currentModule != null)
            {
                if (currentModule.systemConfig_System != null)
                {
                    imageFile = currentModule.systemConfig_System.Directory_Program;
                }
            }

            return imageFile;
        }

        /// <summary>
        /// This is the mode number that unlocks the system-table tools.
        /// </summary>
        public int mode_Pro = 2;

        private int currentID;

        private int currentParentID;

        private Panel currentLinkPanel;





        public bool ShowDeleted
        {
            get
            {
                return showDeleted;
            }
            set
            {
                showDeleted = value;
            }
        }  // End of ShowDeleted property

        /// <summary>
        /// Gets or sets the data view.
        /// </summary>
        /// <value>The data view.</value>
        public DataView CurrentDataView
        {
            get
            {
                return currentDataView;
            }
            set
            {
                currentDataView = value;
            }
        }  // End of DataView property

        /// <summary>
        /// Only moduleID 13 is handled, and every other id returns null. A failed load also returns
        /// null after being logged.
        /// </summary>
        public virtual Image GetDefaultImage(int moduleID)
        {

            Image currentImage = null;

            string imageFileName = "";

            switch (moduleID)
            {

                case 13:

                    if (currentModule != null)
                    {
                        if (currentModule.moduleConfig_Module != null)
                        {
                            imageFileName = currentModule.moduleConfig_Module.DefaultImage;
                        }
                    }

                    // An empty configured name leaves the image null without touching the file
                    // system.
                    if (imageFileName != "")
                    {
                        string imageFile;

                        imageFile = "";
                        // Only a name starting with "/" gets the program directory as its prefix.
                        // Otherwise imageFile stays empty and nothing is loaded further down.
                        if (imageFileName.StartsWith("/"))
                        {
                            imageFile = GetProgramDirectory();
                        }
                        
                        // The first character is dropped whatever it is, and one more leading
                        // separator is dropped after that. For example, "/images/default.png"
                        // becomes "images\default.png" and is appended straight to the program
                        // directory, so that directory must end with a separator.
                        imageFileName = imageFileName.Replace("/", "\\").Substring(1);

                        if (imageFileName.StartsWith("/") || imageFileName.StartsWith("\\"))
                        {
                            imageFileName = imageFileName.Substring(1);
                        }
                        
                        try
                        {
                            if (!string.IsNullOrEmpty(imageFile))
                            {
                                currentImage = Image.FromFile(imageFile + imageFileName);
                            }
                        }
                        catch (Exception oException)
                        {
                            // The log records the full attempted path together with the stack
                            // trace.
                            errorLogger.LogError(
                                ILinksController.MODULENAME,
                                "GetDefaultImage()",
                                oException.Message,
                                "IMAGE FILE PATH: " + imageFile + imageFileName + System.Environment.NewLine + oException.StackTrace,
                                oException);
                        }
                    }
                    break;
            }

            return currentImage;
        }

        /// <summary>
        /// It returns null unless a module preference gives a size above 0. The style text is
        /// turned into a FontStyle by CFontStyle.
        /// </summary>
        public System.Drawing.Font GetUneditableFont()
        {
            System.Drawing.Font currentFont = null;
            QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions cff = new QuanoLix.easySuite.Controllers.CommonFunctions.CommonFormatFunctions();

            if (currentModule != null)
            {
                if (currentModule.systemPreference != null)
                {
                    if (currentModule.systemPreference.UneditableFontSize > 0)
                    {
                        currentFont = new System.Drawing.Font(currentModule.systemPreference.UneditableFontName, (float)Convert.ToDecimal(currentModule.systemPreference.UneditableFontSize), cff.CFontStyle(currentModule.systemPreference.UneditableFontStyle));
                    }
                }
            }
            cff = null;

            return currentFont;
        }

        /// <summary>
        /// This is the order the three menus are refreshed in. Each step is virtual, so an override
        /// in a derived controller takes effect here.
        /// </summary>
        public virtual void EnableMenuItems()
        {
            EnableMenuItems_File();
            EnableMenuItems_Edit();
            EnableMenuItems_Tools();
        }

        /// <summary>
        /// Returns 0 when the fabric is not found.
        /// </summary>
        public int GetFabricID(string fabricName)
        {
            int fabricID = 0;
       
            Fabrics oFabrics = new Fabrics();
            // Once loaded, the table is reused, so fabrics stored elsewhere later are not seen,
            // while rows the base Add appended are. A name that is not found gives 0.
            if (fabricsDataTable == null)
            {
                fabricsDataTable = oFabrics.Load();
            }
            DataRow fabricRow = oFabrics.Find(fabricsDataTable, fabricName);
            if (fabricRow != null)
            {
                fabricID = Convert.ToInt32(fabricRow[oFabrics.FIELD_FABRICID].ToString());
            }
            oFabrics = null;

            return fabricID;
        }

        public string GetFabricName(int fabricID)
        {
            string fabricName = "";
       
            Fabrics oFabrics = new Fabrics();
            // This uses the same lazily loaded table as GetFabricID. An unknown id gives an empty
            // string.
            if (fabricsDataTable == null)
            {
                fabricsDataTable = oFabrics.Load();
            }
            DataRow fabricRow = oFabrics.Find(fabricsDataTable, fabricID);
            if (fabricRow != null)
            {
                fabricName = fabricRow[oFabrics.FIELD_FABRICNAME].ToString();
            }
            
            oFabrics = null;

            return fabricName;
        }

        /// <summary>
        /// Returns 0 when no rating matches. The ratings are read at each call, as the dialog's list reads them.
        /// </summary>
        public int GetRatingID(string ratingName)
        {
            int ratingID = 0;
         
            Ratings oRatings = new Ratings();
            // Unlike the fabric and category item tables, this field is replaced on every call, so
            // the lookup sees the latest ratings.
            ratingsDataTable = oRatings.Load();
            // The rating is found among those not deleted, the ones the list shows: a deleted rating of the
            // same name would come first.
            DataRow ratingRow = oRatings.Find(new DataView(ratingsDataTable, "Convert(" + oRatings.FIELD_RATINGISDELETED + ", 'System.Boolean') = false", "", DataViewRowState.CurrentRows).ToTable(), ratingName);
            if (ratingRow != null)
            {
                ratingID = Convert.ToInt32(ratingRow[oRatings.FIELD_RATINGID].ToString());
            }
            oRatings = null;

            return ratingID;

        }

        /// <summary>
        /// It returns an empty string when there is no module or system preference.
        /// </summary>
        public string GetDefaultFontName()
        {
            string fontName = "";

            if (currentModule != null)
            {
                if (currentModule.systemPreference != null)
                {
                    fontName = currentModule.systemPreference.DefaultFontName;
                }
            }

            return fontName;
        }

        /// <summary>
        /// It returns 0 when there is no module or system preference, so callers building a font
        /// must check for that.
        /// </summary>
        public decimal GetDefaultFontSize()
        {
            decimal fontSize = 0;

            if (currentModule != null)
            {
                if (currentModule.systemPreference != null)
                {
                    fontSize = Convert.ToDecimal(currentModule.systemPreference.DefaultFontSize);
                }
            }

            return fontSize;
        }

        /// <summary>
        /// It maps the preference to a square pixel size, each step doubling from 32 through 256
        /// except Small at 48. For example, Large gives 128 by 128. None would fall to the default
        /// of 64.
        /// </summary>
        public Size GetImageSize()
        {
            Size imageSize = new Size(0, 0);



            switch (GetImageSizeType())
            {
                case ImageSizeType.XSmall:
                    imageSize = new Size(32, 32);
                    break;
                case ImageSizeType.Small:
                    imageSize = new Size(48, 48);
                    break;
                case ImageSizeType.Medium:
                    imageSize = new Size(64, 64);
                    break;
                case ImageSizeType.Large:
                    imageSize = new Size(128, 128);
                    break;
                case ImageSizeType.XLarge:
                    imageSize = new Size(256, 256);
                    break;
                default:
                    imageSize = new Size(64, 64);
                    break;

            }

            return imageSize;
        }

        /// <summary>
        /// The numbers follow size order. GetImageSizeType never returns None.
        /// </summary>
        public enum ImageSizeType
        {
            None = 0,
            XSmall = 1,
            Small = 2,
            Medium = 3,
            Large = 4,
            XLarge = 5
        }

        /// <summary>
        /// Each controller instance creates its own logger, and GetDefaultImage uses it to record
        /// load failures.
        /// </summary>
        public ErrorLogger errorLogger = new ErrorLogger();

        public DataTable ratingsDataTable;

        private bool showDeleted;

        private DataView currentDataView;

        /// <summary>
        /// Everything on the Edit menu is enabled except Find and Clear 1 Key. Nothing is sent
        /// while currentModule is null.
        /// </summary>
        public virtual void EnableMenuItems_Edit()
        {

            bool undoEnabled = true;
            bool redoEnabled = true;

            bool cutEnabled = true;
            bool copyEnabled = true;

            bool addEnabled = true;
            bool filterEnabled = true;

            bool findEnabled = false;
            bool deleteEnabled = true;
            bool deleteByCategoryTypeEnabled = true;

            bool clearInputFieldsEnabled = true;

            bool liveTestEnabled = true;
            bool liveUndeleteEnabled = true;

            bool clearAllEnabled = true;

            bool clear1keyEnabled = false;

            if (currentModule != null)
            {
                currentModule.EnableMenuItems_Edit(undoEnabled, redoEnabled, cutEnabled, copyEnabled, addEnabled, filterEnabled, findEnabled, deleteEnabled, deleteByCategoryTypeEnabled, clearInputFieldsEnabled, liveTestEnabled, liveUndeleteEnabled, clearAllEnabled, clear1keyEnabled);
            }
        }

        /// <summary>
        /// The preference text is compared in upper case, so "large" gives Large. Unknown text such
        /// as "huge", an empty value or a missing preference all give Medium.
        /// </summary>
        public ImageSizeType GetImageSizeType()
        {
            ImageSizeType imageSizeType = ImageSizeType.Medium;



            if (currentModule != null)
            {
                if (currentModule.modulePreference != null)
                {
                    string value = currentModule.modulePreference.LinkPanelImageSizeType;

                    if (!string.IsNullOrEmpty(value))
                    {
                        switch (value.ToUpper())
                        {
                            case "XSMALL":
                                imageSizeType = ImageSizeType.XSmall;
                                break;
                            case "SMALL":
                                imageSizeType = ImageSizeType.Small;
                                break;
                            case "MEDIUM":
                                imageSizeType = ImageSizeType.Medium;
                                break;
                            case "LARGE":
                                imageSizeType = ImageSizeType.Large;
                                break;
                            case "XLARGE":
                                imageSizeType = ImageSizeType.XLarge;
                                break;
                            default:
                                imageSizeType = ImageSizeType.Medium;
                                break;
                        }
                    }

                }
            }



            return imageSizeType;
        }





        /// <summary>
        /// It caches the category items after the first getCategoryItemID call and is never
        /// reloaded here.
        /// </summary>
        public DataTable categoryItemsDataTable;

        /// <summary>
        /// The id of a measurement (an item of the MEASUREMENTS category) by name; 0 for an
        /// unknown name.
        /// </summary>
        public int GetMeasurementID(string measurementName)
        {
            return getCategoryItemID("MEASUREMENTS", measurementName);
        }

        /// <summary>
        /// The id of a pre-cut (an item of the PRECUTS category) by name; 0 for an unknown name.
        /// </summary>
        public int GetPreCutID(string preCutName)
        {
            return getCategoryItemID("PRECUTS", preCutName);
        }

        /// <summary>
        /// The id of the item of the named category whose name matches; 0 when there is none. The
        /// category items are cached after the first load.
        /// </summary>
        private int getCategoryItemID(string categoryName, string categoryItemName)
        {
            int categoryItemID = 0;

            Categories categories = new Categories();
            CategoryItems categoryItems = new CategoryItems();

            // The category is looked up by name on every call, and only the items table is cached.
            // An unknown category name gives 0 without loading the items.
            DataRow categoryRow = categories.Find(categoryName);
            if (categoryRow != null)
            {
                int categoryID = Convert.ToInt32(categoryRow[categories.FIELD_CATEGORYID].ToString());
                if (categoryItemsDataTable == null)
                {
                    categoryItemsDataTable = categoryItems.Load();
                }
                // The item must belong to the found category, so the same item name under another
                // category does not match.
                DataRow categoryItemRow = categoryItems.Find(categoryItemsDataTable, categoryID, categoryItemName);
                if (categoryItemRow != null)
                {
                    categoryItemID = Convert.ToInt32(categoryItemRow[categoryItems.FIELD_CATEGORYITEMID].ToString());
                }
            }

            categories = null;
            categoryItems = null;

            return categoryItemID;
        }
	}
}
